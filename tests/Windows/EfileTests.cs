using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Windows
{
    /// <summary>The ReFILE step of the e-file menu, as the main window's handler runs it (XU, then OM).</summary>
    public class EfileTests
    {
        static void Click(Control dialog, string text)
        {
            dialog.Controls.OfType<A.VC>().Single().Controls[0].Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();
        }

        [Fact]
        public void ReFileGoesOnOnlyOnceBothConfirmationsAreTicked()
        {
            Engine.ReturnTests.CloseReturns();
            TaxEngineManager eng = TaxApplication.NewReturn(true);
            eng.SetData("UserInfo", "Confirmation", "AB123456");
            DialogResult withoutTicks = DialogResult.None;
            A.XU confirm = new A.XU();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Click(confirm, "OK");
                withoutTicks = confirm.DialogResult;
                foreach (CheckBox box in confirm.Controls.OfType<CheckBox>())
                    box.Checked = true;
                Click(confirm, "OK");
            };
            timer.Start();

            using (timer)
                Assert.Equal(DialogResult.OK, confirm.ShowDialog());
            Assert.Equal(DialogResult.None, withoutTicks);
            Assert.Equal("AB123456", confirm.GP);

            A.OM netfile = new A.OM { L = true, C = confirm.GP };
            Assert.True(netfile.V());
            Assert.Null(netfile.B);
            TaxApplication.RemoveReturnById(eng.ID);
        }

        /// <summary>
        /// Two returns of one e-file batch get a file each, though their names, read under hidden
        /// names here, start alike: the file name of the first, as the batch keeps it, is not
        /// given to the second.
        /// </summary>
        [Fact]
        public void BatchGivesEachReturnAFileOfItsOwn()
        {
            Engine.ReturnTests.CloseReturns();
            A.WN batch = new A.WN();
            StringDictionary files = new StringDictionary();
            typeof(A.WN).GetField("YP", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(batch, files);
            MethodInfo fileName = typeof(A.WN).GetMethod("NG", BindingFlags.Instance | BindingFlags.NonPublic);
            object[] first = { TaxApplication.NewReturn(true), null };
            object[] second = { TaxApplication.NewReturn(true), null };

            files.Add("first", (string)fileName.Invoke(batch, first));

            Assert.NotEqual(files["first"], (string)fileName.Invoke(batch, second));
        }
    }
}
