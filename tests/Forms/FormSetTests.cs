using System.Collections.Specialized;
using System.Linq;
using Xunit;
using ZenleRex.Forms;
using ZenleRex.TaxEngine;
using Tests.Engine;

namespace Tests.Forms
{
    /// <summary>
    /// The form catalogs of a return: which forms its data asks for, and the pages that the print
    /// list takes from them.
    /// </summary>
    public class FormSetTests
    {
        static string[] Names(StringCollection col) => col.Cast<string>().ToArray();

        /// <summary>The page files that the print queue takes from the named forms, as 005's printing does.</summary>
        static string[] PrintList(ZenleRexForms forms, StringCollection names)
        {
            var pages = new StringCollection();
            foreach (string name in names)
                forms.FindForm(name)?.AddPrintForms(pages);
            return Names(pages);
        }

        [Fact]
        public void ManitobaReturn_ListsTheFormsItsAmountsNeed()
        {
            TaxEngineManager eng = ReturnTests.NewReturn("Manitoba");
            eng.Loading = true;
            TaxProcessor processor = new ManitobaTaxProcessor(eng, eng.ID);
            eng.Loading = false;
            eng.SetData("T4", "Line14", 50000.0);
            var fed = new ZenleRexFedForms(eng, null, 850, 1100);
            var prov = new ZenleRexMBForms(eng, null, 850, 1100);

            Assert.Contains("FS1", Names(fed.GetNonCondensedPrintForms(processor)));
            Assert.DoesNotContain("FS4", Names(fed.GetNonCondensedPrintForms(processor)));
            Assert.Equal(new[] { "PF428", "PF479" }, Names(prov.PrintForms));
            Assert.Equal("MB428: Impôt du Manitoba", prov.FindForm("PF428").frDesc);

            eng.SetData("UserSchedule4", "Line121_2", 800.0);
            eng.SetData("MBT1256_2", "Line3", 1000.0);

            Assert.Equal(1000, eng.GetValue("MBT1256_2", "L6094"), 2);
            Assert.Contains("FS4", Names(fed.GetNonCondensedPrintForms(processor)));
            Assert.Equal(new[] { "PF428", "PF479", "MBT1256_2" }, Names(prov.PrintForms));
            Assert.Equal(new[] { "MBT1256_2" }, Names(prov.GetNonCondensedPrintForms(processor)));
            Assert.Equal(new[] { "Manitoba\\5007-c-p1.tfd", "Manitoba\\5007-c-p2.tfd", "Manitoba\\5007-tc-p1.tfd", "Manitoba\\5007-tc-p2.tfd",
                "Manitoba\\5007-tc-p3.tfd", "Manitoba\\5007-tc-p4.tfd", "Manitoba\\T1256_2.tfd" }, PrintList(prov, prov.PrintForms));
            Assert.Contains("Federal\\5000-s4.tfd", PrintList(fed, fed.GetNonCondensedPrintForms(processor)));
        }

        [Fact]
        public void QuebecReturn_ListsTheQuebecFormsItsAmountsNeed()
        {
            TaxEngineManager eng = ReturnTests.NewReturn("Quebec");
            eng.Loading = true;
            var processor = new QuebecTaxProcessor(eng, eng.ID, true);
            eng.Loading = false;
            eng.SetData("T4", "Line14", 50000.0);
            var fed = new ZenleRexFedForms(eng, null, 850, 1100);
            var prov = new ZenleRexQCForms(eng, null, 850, 1100);

            string[] forms = Names(prov.GetPrintForms(processor));
            Assert.Equal("TPFW", forms[0]);
            Assert.Contains("TP1D", forms);
            Assert.DoesNotContain("TP274", forms);
            Assert.Equal(new[] { "Quebec\\5005-s1-p1.tfd", "Quebec\\5005-s1-p2.tfd" }, PrintList(fed, fed.GetNonCondensedPrintForms(processor)).Take(2));

            // A principal residence disposed of brings TP-274 and the special schedules page; TP-274
            // prints its three pages without the attachment.
            eng.SetData("UserSchedule3", "Line182_1", 20000.0);

            forms = Names(prov.GetPrintForms(processor));
            Assert.Contains("TPFX1_4", forms);
            Assert.Contains("TP274", forms);
            string[] pages = PrintList(prov, prov.GetPrintForms(processor));
            Assert.Equal(new[] { "Quebec\\TP274_p1.tfd", "Quebec\\TP274_p2.tfd", "Quebec\\TP274_p3.tfd" }, pages.Where(p => p.Contains("TP274")));
        }

        [Fact]
        public void NewBrunswickCredit_PrintsItsT1258()
        {
            TaxEngineManager eng = ReturnTests.NewReturn("New Brunswick");
            eng.Loading = true;
            TaxProcessor processor = new NewBrunswickTaxProcessor(eng, eng.ID);
            eng.Loading = false;
            eng.SetData("T4", "Line14", 50000.0);
            eng.SetData("NBT1258", "Line1", 1000.0);
            var prov = new ZenleRexNBForms(eng, null, 850, 1100);

            Assert.Contains("NewBrunswick\\T1258.tfd", PrintList(prov, prov.PrintForms));
            Assert.Contains("NewBrunswick\\T1258.tfd", PrintList(prov, prov.GetNonCondensedPrintForms(processor)));
        }

        [Fact]
        public void Schedule12Rows_PastTheFirst15_PrintOnAttachmentSheetsOf46()
        {
            TaxEngineManager eng = ReturnTests.NewReturn("Manitoba");
            eng.Loading = true;
            new ManitobaTaxProcessor(eng, eng.ID);
            eng.Loading = false;
            while (eng.RowCount("FS12Att") < 92)
                eng.NewRow("FS12Att");
            var fed = new ZenleRexFedForms(eng, null, 850, 1100);

            Assert.Equal(2, PrintList(fed, new StringCollection { "FS12Att" }).Length);
        }
    }
}
