using System.IO;
using System.Linq;
using Xunit;
using ZenleRex.Forms;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;
using Tests.Engine;

namespace Tests.Forms
{
    public class CondensedPrintTests
    {
        static readonly string[] Templates = { "Three", "Four", "ThreeDot", "FourDot", "Date", "ThreeInt", "FourInt" };

        /// <summary>
        /// The condensed print layout that the manager reads its templates from: the titles, and for
        /// each template a line number placeholder and a value field, told apart by the field's X.
        /// </summary>
        static TaxComponentWinCollection Layout()
        {
            var page = new TaxComponentWinCollection(true, 1275, 1650);
            foreach (var lg in new[] { TaxFormLanguage.English, TaxFormLanguage.French })
            {
                page.Add(new TaxFormLabel(new STPointF(50, 150), "TITLE1", true, lg));
                page.Add(new TaxFormLabel(new STPointF(50, 175), "TITLE2", false, lg));
            }
            for (int i = 0; i < Templates.Length; i++)
            {
                var number = new TaxFormLabel(new STPointF(100, 200 + 30 * i), "[XXX]", false, TaxFormLanguage.Both);
                var value = new TaxFormButton(new STPoint(300 + 10 * i, 200 + 30 * i), new STPoint(400, 212 + 30 * i), "V" + i, "", "");
                var elm = new TaxFormCRAPrintElm(new TaxComponentWinCollection { number, value }) { TableName = Templates[i] };
                page.Add(number);
                page.Add(value);
                page.Add(elm);
            }
            return page;
        }

        [Fact]
        public void AddFormFromDT_LaysTheRowsWithAValueOutAsBoundLines()
        {
            TaxEngineManager eng = ReturnTests.NewReturn("Manitoba");
            eng.Loading = true;
            new ManitobaTaxProcessor(eng, eng.ID);
            eng.Loading = false;
            eng.SetData("T4", "Line14", 50000.0);
            eng.SetData("UserSchedule4", "Line121_2", 800.0);
            eng.SetData("UserInfo", "Citizen", "Yes");

            string dir = Path.Combine(ApplicationStorage.InstallDir, "Support", "Forms", "Federal");
            bool made = !Directory.Exists(dir);
            Directory.CreateDirectory(dir);
            try
            {
                Layout().SaveToFile(Path.Combine(dir, "CNDP0.tfd"));
                new TaxComponentWinCollection(true, 1275, 1650).SaveToFile(Path.Combine(dir, "T1RC2.tfd"));
                var mgr = new ZenleRexDynamicFormMgr(eng);

                var dt = mgr.EmptyTable("Schedule 1");
                mgr.AddRow(dt, "101", "T4", "Line14", "$/c");
                mgr.AddRow(dt, "5912", "PS2", "Line1", "$");
                mgr.AddRow(dt, "1210", "UserSchedule4", "Line121_2", "$");
                mgr.AddRow(dt, "5000", "UserInfo", "MaritalStatus", "N");
                mgr.AddRow(dt, "420", "UserInfo", "Citizen", "B");
                mgr.AddRow(dt, "387", "", "", "$");
                mgr.AddFormFromDT(dt, "Federal Schedules", "Schedule 1");

                var page = (TaxComponentCollection)mgr.FormList.Cast<object>().Single();
                var labels = page.OfType<TaxFormLabel>().Select(l => l.Label).ToArray();
                Assert.Equal(new[] { "Federal Schedules", "Federal Schedules", "Schedule 1", "Schedule 1", "101", "1210", "5000", "420", "387" }, labels);
                // Each line is bound to its row's table and column and made from the template its
                // type and line number call for; the line with no value (5912) is left out.
                var lines = page.OfType<TaxFormButton>().Select(t =>
                {
                    STPoint p1 = default, p2 = default;
                    t.Bbox(ref p1, ref p2);
                    return (t.TableName, t.ColumnName, Templates[(p1.X - 300) / 10], p1.Y);
                }).ToArray();
                Assert.Equal(new[] { ("T4", "Line14", "ThreeDot"), ("UserSchedule4", "Line121_2", "Four"), ("UserInfo", "MaritalStatus", "FourInt"),
                    ("UserInfo", "Citizen", "Date"), ("", "", "Three") }, lines.Select(l => (l.Item1, l.Item2, l.Item3)));
                Assert.Equal(new[] { 25, 25, 25, 25 }, lines.Skip(1).Select((l, i) => l.Item4 - lines[i].Item4));
                Assert.Equal(5, page.OfType<TaxFormCRAPrintElm>().Count());
            }
            finally
            {
                File.Delete(Path.Combine(dir, "CNDP0.tfd"));
                File.Delete(Path.Combine(dir, "T1RC2.tfd"));
                if (made)
                    Directory.Delete(Path.Combine(ApplicationStorage.InstallDir, "Support"), true);
            }
        }
    }
}
