using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppKit;
using ElbeNor;
using Foundation;
using Xunit;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace Tests.Mac
{
    /// <summary>The forms explorer, the forms dialog, and the T-slips of the Mac program's editor.</summary>
    public class FormsTests : MacTest
    {
        static FormsExplorer Explorer => Member<FormsExplorer>(Window, "_formExplorer");

        /// <summary>Double-clicks the explorer's row of the form named name.</summary>
        static void OpenInExplorer(string name)
        {
            NSOutlineView tree = Member<NSOutlineView>(Window, "taxExplorerFormsTree");
            int row = 0;
            while (((ElbeNor.Form)tree.ItemAtRow(row)).FormName != name)
                row++;
            tree.SelectRow(row, false);
            tree.PerformClick(null);
        }

        [Fact]
        public void Explorer_ShowsTheFormChosenInItsTree()
        {
            NewReturn();
            NSTabView main = Member<NSTabView>(Window, "_mainTabGroup"), t1 = Member<NSTabView>(Window, "_t1GeneralTabGroup");

            OpenInExplorer("T1 Page 3");
            Assert.Same(Member<NSTabViewItem>(Window, "_t1TabView"), main.Selected);
            Assert.Same(t1.Items[2], t1.Selected);
            OpenInExplorer("T5");
            Assert.Same(Member<NSTabViewItem>(Window, "_tslipTabView"), main.Selected);
        }

        /// <summary>The first optional federal form is added through the forms dialog, then removed through it.</summary>
        [Fact]
        public void FormsDialog_AddsAFormToTheExplorerAndRemovesIt()
        {
            NewReturn();
            string form = null;
            Modal = w =>
            {
                if (!(w.WindowController is TaxForms dialog))
                    return;
                NSArrayController list = Member<NSArrayController>(dialog, form == null ? "_fedAvailArrayControler" : "_fedAddedArrayControler");
                int row = form == null ? 0 : Array.FindIndex(list.ArrangedObjects(), o => ((NSDictionary)o)["Form"].ToString() == form);
                form = ((NSDictionary)list.ArrangedObjects()[row])["Form"].ToString();
                list.SelectionIndex = row;
                Act(dialog, Explorer.Forms[0].Children.Any(f => f.DisplayName == form) ? "FedRemove:" : "FedAdd:");
                Act(dialog, "OKBnt:");
            };

            Act(Window, "ToolBarForms:");
            Assert.Contains(Explorer.Forms[0].Children, f => f.DisplayName == form);
            Act(Window, "ToolBarForms:");
            Assert.DoesNotContain(Explorer.Forms[0].Children, f => f.DisplayName == form);
        }
            /// <summary>
        /// The slips' display template (CNDP4.tfd), which this repository has not: titles, and for
        /// the slip lines a box number, a description and a button for the box's value. While it
        /// is in the install folder, act runs.
        /// </summary>
        static void WithSlipTemplate(Action act)
        {
            var page = new TaxComponentWinCollection(true, 1275, 1650);
            foreach (var lg in new[] { TaxFormLanguage.English, TaxFormLanguage.French })
            {
                page.Add(new TaxFormLabel(new STPointF(50, 150), "TITLE1", true, lg));
                page.Add(new TaxFormLabel(new STPointF(50, 175), "TITLE2", false, lg));
            }
            foreach (string template in new[] { "TSLIP", "TSLIP_BNT" })
            {
                var box = new TaxFormLabel(new STPointF(60, 200), "[XX]", false, TaxFormLanguage.Both);
                var desc = new TaxFormLabel(new STPointF(100, 200), "DESC", false, TaxFormLanguage.Both);
                var value = new TaxFormButton(new STPoint(600, 200), new STPoint(800, 222), template, "", "") { FunctionName = "BNT:", LinkedForm = "TSLIP" };
                foreach (TaxFormComponent c in new TaxFormComponent[] { box, desc, value, new TaxFormCRAPrintElm(new TaxComponentWinCollection { box, desc, value }) { TableName = template } })
                    page.Add(c);
            }
            string support = Path.Combine(ApplicationStorage.InstallDir, "Support"), dir = Path.Combine(support, "Forms", "Federal");
            bool made = !Directory.Exists(support);
            Directory.CreateDirectory(dir);
            try
            {
                page.SaveToFile(Path.Combine(dir, "CNDP4.tfd"));
                act();
            }
            finally
            {
                File.Delete(Path.Combine(dir, "CNDP4.tfd"));
                if (made)
                    Directory.Delete(support, true);
            }
        }

        static IEnumerable<NSView> Views(NSView view) =>
            new[] { view }.Concat((view is NSScrollView scroll ? new NSView[] { scroll.ContentView } : view.Subviews).SelectMany(Views));

        [Fact]
        public void TSlip_ShowsTheT4WhoseProvinceButtonStoresTheProvince()
        {
            TaxEngineManager eng = NewReturn();
            Modal = w =>
            {
                Member<NSPopUpButton>(Window, "_tslipT4ProvList").SelectItem("Ontario");
                Act(Window, "TslipT4ProvOKPressed:");
            };
            WithSlipTemplate(() =>
            {
                Act(Window, "TslipButton:", new NSButton { Tag = 2 });
                Assert.Equal(20, (int)Member<NSPopUpButton>(Window, "_tslipIdList").IndexOfItem("T4[20]") + 1);
                NSButton province = Views(Member<NSView>(Window, "_fedTslipView")).OfType<NSButton>().First();
                Assert.Equal("Manitoba", province.Title);
                province.PerformClick(null);
                Assert.Equal("Ontario", province.Title);
            });
            Assert.Equal("Ontario", eng.GetString("T4", "Line10"));
        }
    
        [Fact]
        public void Releve_ShowsTheRL1ChosenInItsList()
        {
            NewReturn();
            WithSlipTemplate(() =>
            {
                Act(Window, "ReleveButton:", new NSButton { Tag = 1 });
                NSPopUpButton list = Member<NSPopUpButton>(Window, "_qcReleveList");
                Assert.Equal(19, (int)list.IndexOfItem("RL1[20]"));
                list.SelectItem(2);
                Act(Window, "ReleveIdList:", list);
            });
            TaxFormPage page = Member<TaxFormPage[]>(Member<TaxFormScrollableCanves>(Window, "_lastQCView"), "_tfps")[0];
            TaxComponentCollection boxes = Member<TaxComponentWinCollection>(page, "displayList");
            Assert.Contains(boxes.OfType<TaxFormLabel>(), l => l.Label == "RL1[3]");
            Assert.NotEmpty(boxes.OfType<TaxFormButton>());
            Assert.All(boxes.OfType<TaxFormButton>(), b => Assert.Equal(("RL1", 2), (b.TableName, b.Row)));
        }
    }
}
