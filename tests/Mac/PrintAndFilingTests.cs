using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppKit;
using CoreGraphics;
using ElbeNor;
using Xunit;
using ZenleRex.TaxEngine;
using ZXing;
using ZXing.Common;
using ZXing.PDF417;

namespace Tests.Mac
{
    /// <summary>Printing with the 2D barcode, and the CRA filings (NETFILE, ReFILE, T1135) to the CRA's stand-in on this machine.</summary>
    public class PrintAndFilingTests : MacTest
    {
        /// <summary>
        /// Answers the save prompt with Yes and the save panel with a file, and pages through
        /// the print or NETFILE wizard with Next, answering its prompts Yes, until the page named stop.
        /// </summary>
        void Answers(string stop, Action<NetfileWizard> atStop, Action<NetfileWizard, string> onPage = null)
        {
            string file = Path.Combine(Folder, "JaneDoe.17t");
            Modal = w =>
            {
                if (w is NSSavePanel panel)
                    Choose(w, panel.AllowedFileTypes[0] == "TAX" ? Path.Combine(Folder, "JANEDOE_2016.TAX") : file);
                else if (w.WindowController is NetfileWizard wizard)
                {
                    List<NSView> pages = Member<List<NSView>>(wizard, "_pages");
                    for (NSView page = pages[0]; page.ToolTip != stop; page = pages[Member<int>(wizard, "_currentVcIndex")])
                    {
                        if (page.ToolTip == "Prompts")
                            Act(wizard, "PrmtYes:", new NSMatrix { SelectedCell = new NSButtonCell { Tag = 1, State = NSCellStateValue.On } });
                        onPage?.Invoke(wizard, page.ToolTip);
                        Assert.True(Member<NSButton>(wizard, "_nextButton").Enabled, page.ToolTip);
                        Act(wizard, "NextClicked:");
                    }
                    atStop(wizard);
                }
                else if (w.WindowController == null && w.ContentView.Subviews.OfType<NSButton>().Any(b => b.Title == "Yes"))
                    Press(w, "Yes");
            };
        }

        /// <summary>
        /// Reads the bars of one stroked path back as an image, as a scanner would, and decodes its symbols: a return
        /// too long for one symbol is drawn as the segments of a macro PDF417, read in their order.
        /// </summary>
        static string Scan(CGPoint[][] bars)
        {
            double[] xs = bars.Select(l => Math.Round((double)l[0].X, 3)).Distinct().OrderBy(x => x).ToArray();
            double[] ys = bars.Select(l => Math.Round((double)l[0].Y, 3)).Distinct().OrderBy(y => y).ToArray();
            double dx = xs.Skip(1).Select((x, i) => x - xs[i]).Min(), dy = ys.Skip(1).Select((y, i) => y - ys[i]).Min();
            // The module width over the whole path, so that the columns of a second symbol stay on the grid.
            dx = (xs.Last() - xs[0]) / Math.Round((xs.Last() - xs[0]) / dx);
            var modules = bars.Select(l => (col: (int)Math.Round((l[0].X - xs[0]) / dx), row: (int)Math.Round((ys.Last() - l[0].Y) / dy))).ToList();
            const int scaleX = 3, scaleY = 9, quiet = 30;
            int width = (modules.Max(m => m.col) + 1) * scaleX + 2 * quiet, height = (modules.Max(m => m.row) + 1) * scaleY + 2 * quiet;
            byte[] gray = Enumerable.Repeat((byte)255, width * height).ToArray();
            foreach (var (col, row) in modules)
                for (int y = 0; y < scaleY; y++)
                    for (int x = 0; x < scaleX; x++)
                        gray[(quiet + row * scaleY + y) * width + quiet + col * scaleX + x] = 0;
            var source = new RGBLuminanceSource(gray, width, height, RGBLuminanceSource.BitmapFormat.Gray8);
            Result[] symbols = new PDF417Reader().decodeMultiple(new BinaryBitmap(new HybridBinarizer(source)));
            return string.Concat(symbols.OrderBy(r => r.ResultMetadata.TryGetValue(ResultMetadataType.PDF417_EXTRA_METADATA,
                out object macro) ? ((PDF417ResultMetadata)macro).SegmentIndex : 0).Select(r => r.Text));
        }

        [Fact]
        public void Print_DrawsTheReturnsBarcodeOnItsFirstPage()
        {
            NewReturn();
            Answers("Payment", wizard => Act(wizard, "FinishClicked:"));
            Act(Window, "ToolBarPrint:");

            PrintHelperView printer = Member<PrintHelperView>(Window, "_printHelperView");
            CGContext paper = Member<ZenleRex.Graphics.TaxFormPage>(printer, "_currentForm")._printCtxt.context;
            string code = Scan(paper.Strokes[0]);
            Assert.Contains("046454286", code);
            Assert.Contains("-15050000-", code);
            Assert.Contains("-4284002-", code);
        }

        /// <summary>
        /// A form's print link prints that form's own pages: each page's footer is read from its
        /// own page, so none of them runs past the form and fails into an error report.
        /// </summary>
        [Fact]
        public void PrintLink_PrintsEachPageOfTheSummary()
        {
            TaxEngineManager eng = NewReturn();
            DateTime start = DateTime.Now.AddSeconds(-1);
            eng.GotoForm(new ZenleRex.Graphics.TaxFormButton { TableName = "Summery", ColumnName = "" }, "PRNT");

            Assert.Empty(Directory.GetFiles(TaxApplication.UserDocumentsFilePath, "ZenleRexPrintReport*").Where(f => File.GetLastWriteTime(f) >= start));
        }

        /// <summary>
        /// NETFILE writes the return's file where chosen and sends it to the CRA's server of the
        /// settings, the stand-in on this machine, whose confirmation number the return keeps; a
        /// ReFILE, once its changes are confirmed, sends the amended return, which gets a number of its own.
        /// </summary>
        [Fact]
        public void Netfile_FilesTheReturnThenRefilesIt()
        {
            File.WriteAllLines(Path.Combine(Data, "terms.txt"), new[] { "I agree to the NETFILE terms.", "NETFILE terms", Services + "terms.html" });
            ApplicationStorage.SetProperty("NetfileServer", Services + "netfile");
            TaxEngineManager eng = NewReturn(sin: "130692544");
            string netfile = null, confirmation = null;
            Action transmit = () => Answers("CRA Web service", wizard =>
            {
                netfile = Member<NSTextField>(wizard, "_craWebServFileText").StringValue;
                Act(wizard, "CRAWebServTransmitBnt:");
                confirmation = Member<NSTextField>(wizard, "_craWebServConfirmText").StringValue;
                Act(wizard, "FinishClicked:");
            }, NetfilePages);
            transmit();
            Act(Window, "ToolBarNetfile:");

            Assert.Equal(Path.Combine(Folder, "JANEDOE_2016.TAX"), netfile);
            Assert.Matches("^[A-Z]{2}[0-9]{6}$", confirmation);
            Assert.Equal(confirmation, eng.GetString("UserInfo", "Confirmation"));

            string filed = confirmation;
            eng.SetData("T4", "Line14", 52000.0);
            transmit();
            Action<NSWindow> wizardAnswers = Modal;
            Modal = w =>
            {
                if (w.WeakDelegate is WizardFinishPage exclusions)
                    Act(exclusions, "DisclaimerOK:");
                else if (w == Member<NSPanel>(Window, "_ReFilePanel"))
                {
                    Member<NSButton>(Window, "_RefileConfBox1").State = Member<NSButton>(Window, "_RefileConfBox2").State = NSCellStateValue.On;
                    Act(Window, "RefileConfBoxChecked:");
                    Assert.True(Member<NSButton>(Window, "_RefileOKbnt").Enabled);
                    Act(Window, "ReFileOK:");
                }
                else
                    wizardAnswers(w);
            };
            Menu("MenuCRA:", 5);

            Assert.Matches(@"AmendedTaxReturnIndicator>1<", File.ReadAllText(netfile));
            Assert.NotEqual(filed, confirmation);
            Assert.Equal(confirmation, eng.GetString("UserInfo", "Confirmation"));
        }

        /// <summary>
        /// The T1135 goes to the CRA's T1135 server of the settings, the stand-in on this machine,
        /// whose confirmation number the return keeps. The terms' link opens a browser, which this
        /// machine has not.
        /// </summary>
        [Fact]
        public void T1135_SendsTheStatementToTheCRA()
        {
            TaxEngineManager eng = NewReturn(sin: "130692544");
            foreach (var (col, val) in new (string, object)[] { ("AorB", "B"), ("L1_1_1", "Bank of X"), ("L1_2_1", "USA"), ("L1_3_1", 150000.0),
                ("L1_4_1", 140000.0), ("L1_5_1", 2000.0), ("c_date", "20170301"), ("c_pname", "Jane Doe") })
                eng.SetData("T1135", col, val);
            ApplicationStorage.SetProperty("T1135Server", Services + "t1135");
            Modal = w =>
            {
                if (w.WindowController is File1035 t1135)
                {
                    Member<NSButton>(t1135, "_confirmCheck").State = NSCellStateValue.On;
                    Act(t1135, "ConfirmCheck:");
                    Act(t1135, "TransmitClick:");
                    Act(t1135, "ClosePress:");
                }
            };
            Menu("MenuCRA:", 3);

            Assert.Matches("^[A-Z]{2}[0-9]{6}$", eng.GetString("T1135", "Confirmation"));
        }

        static void NetfilePages(NetfileWizard wizard, string page)
        {
            switch (page)
            {
            case "Information changes":
                Member<NSButton>(wizard, "_infoChgConfirmCheck").State = NSCellStateValue.On;
                Act(wizard, "InfoChgConfirmCheck:");
                break;
            case "File path and name":
                Member<NSButton>(wizard, "emailRadioNo").State = NSCellStateValue.On;
                Act(wizard, "EmailRadioChange:");
                Act(wizard, "_fileBrowse:");
                break;
            case "CRA Terms and Conditions":
                Act(wizard, "TermAndCondClicked:");
                Member<NSButton>(wizard, "_termCondAckCheck").State = NSCellStateValue.On;
                Act(wizard, "TermCndCheck:");
                break;
            }
        }

        [Fact]
        public void Netfile_InstalmentAnswerSendsTheRefundToNextYearsInstalments()
        {
            TaxEngineManager eng = NewReturn();
            eng.SetData("T4", "Line22", 20000.0);
            Answers("Transmission Options", wizard =>
            {
                NSButton yes = Member<NSButton>(wizard, "_radioInstalmentYes");
                Assert.False(Member<NSButton>(wizard, "_nextButton").Enabled);
                yes.State = NSCellStateValue.On;
                Act(wizard, "RadioInstalment:", yes);
                Assert.True(Member<NSButton>(wizard, "_nextButton").Enabled);
                Act(wizard, "CancelClicked:");
            });
            Act(Window, "ToolBarNetfile:");

            Assert.Equal("Yes", eng.GetString("NETFILE", "L488"));
        }
    }
}
