using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;
using ZenleRex.TaxEngine;
using Tests.Engine;
using A;

namespace Tests.Windows
{
    public class PrintTests
    {
        static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);

        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        /// <summary>A Manitoba return, the only one open, with the identity and address its print needs.</summary>
        static TaxEngineManager ManitobaReturnToPrint()
        {
            ReturnTests.CloseReturns();
            TaxEngineManager ret = ReturnTests.ManitobaReturnWithT4(50000, 8000);
            foreach (var (column, value) in new[] { ("SIN", "527000145"), ("Language", "English"), ("StreetNumb", "12"), ("StreetName", "Main St"), ("City", "Winnipeg"), ("ProvTerr", "MB"), ("PostalCode", "R3C1A1") })
                ret.SetData("UserInfo", column, value);
            return ret;
        }

        /// <summary>
        /// The print wizard over the current (Manitoba) return, PDF chosen: the page list its summary
        /// page builds is rendered one Letter page per call, as DoOutput's PDF loop does, into a file
        /// (DoOutput itself stops earlier here: its save dialog refuses the hidden-text filter). The
        /// first page carries the 2D barcode. Under Mono the wizard needs an installed printer.
        /// </summary>
        [Fact]
        public void PdfOfTheCurrentReturn_HasItsPages()
        {
            TaxEngineManager ret = ManitobaReturnToPrint();
            ret.SetData("UserIncome", "ForeignProperty", "ForeignPropNo");
            var processor = (TaxProcessor)ret.NetfileEfileHandler;
            var tabs = new TL(new TabGroupLeaf());
            var federal = new global::A.A(ret, tabs, 850, 1100);
            var manitoba = new OP(ret, tabs, 850, 1100);
            federal.FU();
            manitoba.FU();
            // The main window puts the four T1 pages in the federal list's first slots.
            string[] t1 = { manitoba.KZ, manitoba.EU, manitoba.HU, manitoba.BU };
            for (int i = 0; i < 4; i++)
                federal.GZ[i] = new T(i + 1, "T1", t1[i], "T1", "T1", bIsRealTime: false);
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
            using (var wizard = new TB(ret, processor, federal, manitoba, false, true))
            {
                Call(wizard, "BuildPageList", null, EventArgs.Empty);
                PdfFonts.Use();
                var document = new PdfDocument();
                SC page;
                do
                {
                    PdfPage pdfPage = document.AddPage();
                    pdfPage.Size = PdfSharp.PageSize.Letter;
                    page = new SC(XGraphics.FromPdfPage(pdfPage), pdfPage);
                    Call(wizard, "PrintDocument_PrintPage", wizard, page);
                }
                while (page.O);
                document.Save(file);
            }
            Assert.True(PdfReader.Open(file, PdfDocumentOpenMode.Import).PageCount >= 2);
            File.Delete(file);
        }

        /// <summary>A scale mistyped on the output page leaves the printed pages at full size.</summary>
        [Fact]
        public void MistypedScalePrintsAtFullSize()
        {
            TaxEngineManager ret = ManitobaReturnToPrint();
            var tabs = new TL(new TabGroupLeaf());
            using (var wizard = new TB(ret, (TaxProcessor)ret.NetfileEfileHandler, new global::A.A(ret, tabs, 850, 1100), new OP(ret, tabs, 850, 1100), false, true))
            {
                Field<TextBox>(wizard, "scaleXTextBox").Text = "9o";
                Call(wizard, "OutputPage_Leave", null, EventArgs.Empty);
                Assert.Equal(1f, Field<float>(wizard, "scaleX"));
            }
        }
    }
}
