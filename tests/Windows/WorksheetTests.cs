using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Windows
{
    /// <summary>
    /// The worksheet dialogs that the main window's form links open, on a new return: a user types
    /// in the boxes (each under its engine column's name) and clicks OK.
    /// </summary>
    public class WorksheetTests : IDisposable
    {
        readonly TaxEngineManager eng;

        public WorksheetTests()
        {
            Engine.ReturnTests.CloseReturns();
            eng = TaxApplication.NewReturn(true);
        }

        public void Dispose()
        {
            TaxApplication.RemoveReturnById(eng.ID);
        }

        static TextBox Box(Control dialog, string caption)
        {
            TableLayoutPanel fields = dialog.Controls.OfType<TableLayoutPanel>().Single();
            Label label = fields.Controls.OfType<Label>().Single(l => l.Text == caption);
            return (TextBox)fields.GetControlFromPosition(1, fields.GetRow(label));
        }

        /// <summary>Shows the dialog, fills it and clicks OK; returns its result, Abort when OK left it open.</summary>
        static DialogResult Answer(Form dialog, Action fill)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                fill();
                dialog.Controls.OfType<A.VC>().Single().Controls[0].Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                if (dialog.DialogResult == DialogResult.None)
                    dialog.DialogResult = DialogResult.Abort;
            };
            timer.Start();
            using (timer)
                return dialog.ShowDialog();
        }

        [Fact]
        public void Line104WorksheetWritesItsAmountsAndTotal()
        {
            string shown = null;
            using (A.FB sheet = new A.FB(eng))
            {
                Answer(sheet, () =>
                {
                    Box(sheet, "Line01").Text = "1000";
                    Box(sheet, "Foreign").Text = "250.50";
                    shown = Box(sheet, "Line104").Text;
                });
            }
            Assert.Equal("1250.5", shown);
            Assert.Equal(1000, eng.GetValue("UserT1Line104", "Line01"));
            Assert.Equal(250.5, eng.GetValue("UserT1Line104", "Foreign"));
            Assert.Equal(1250.5, eng.GetValue("UserIncome", "Line104"));
        }

        /// <summary>Closes the message box that the dialog raises on OK, and tells whether there was one.</summary>
        static Func<bool> CloseMessage(Form dialog)
        {
            bool seen = false;
            Timer close = new Timer { Interval = 300 };
            close.Tick += (s, e) =>
            {
                close.Stop();
                Form message = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != dialog && f.Modal);
                if (message != null)
                {
                    seen = true;
                    message.DialogResult = DialogResult.OK;
                }
            };
            close.Start();
            return () => seen;
        }

        [Fact]
        public void Line130WorksheetStaysOpenWhenRecoveriesExceedTheIncome()
        {
            Func<bool> refused = null;
            using (A.QB sheet = new A.QB(eng))
            {
                Assert.Equal(DialogResult.Abort, Answer(sheet, () =>
                {
                    Box(sheet, "Line02").Text = "100";
                    Box(sheet, "L6811").Text = "300";
                    refused = CloseMessage(sheet);
                }));
            }
            Assert.True(refused());
            Assert.Equal(300, eng.GetValue("UserT1Line130", "L6811"));
            Assert.Equal(100, eng.GetValue("UserIncome", "Line130"));
        }

        [Fact]
        public void ManitobaFractionOutsideZeroToOneIsRefused()
        {
            Func<bool> refused = null;
            using (A.LX dialog = new A.LX(eng))
            {
                Assert.Equal(DialogResult.Abort, Answer(dialog, () =>
                {
                    Box(dialog, "Line40MB0").Text = "25";
                    refused = CloseMessage(dialog);
                }));
            }
            Assert.True(refused());
            Assert.Equal("", eng.GetString("P479", "Line40MBS"));

            using (A.LX dialog = new A.LX(eng))
            {
                Assert.Equal(DialogResult.OK, Answer(dialog, () => Box(dialog, "Line40MB0").Text = "0.25"));
            }
            Assert.Equal(0.25, eng.GetValue("P479", "Line40MB0"));
            Assert.Equal("Y", eng.GetString("P479", "Line40MBS"));
        }

        [Fact]
        public void DonationsCarriedForwardAreCutToWhatIsAvailable()
        {
            eng.SetData("UserSchedule9", "FromLastY", 400.0);
            string carried = null, claimed = null;
            using (A.GG dialog = new A.GG())
            {
                Answer(dialog, () =>
                {
                    Box(dialog, "ToNextY").Text = "1000";
                    carried = Box(dialog, "ToNextY").Text;
                    claimed = Box(dialog, "Claim").Text;
                });
            }
            Assert.Equal("400", carried);
            Assert.Equal("", claimed);
            Assert.Equal(400, eng.GetValue("UserSchedule9", "ToNextY"));
        }

        /// <summary>Without the pension split elected, line 6802's boxes are blank and OK keeps the stored parts.</summary>
        [Fact]
        public void Line6802WithoutTheSplitKeepsTheStoredParts()
        {
            eng.SetData("T1032", "L6802_6", 0, 1500.0);
            using (A.ZN dialog = new A.ZN(eng))
            {
                Answer(dialog, () => { });
            }
            Assert.Equal(1500, eng.GetValue("T1032", "L6802_6"));
        }

        [Fact]
        public void Line207AddsTheAmountTypedToTheSlips()
        {
            eng.SetData("UserNetIncome", "Line207_1", 0, 300.0);
            using (A.PN dialog = new A.PN(eng))
            {
                Assert.Equal(DialogResult.OK, Answer(dialog, () => Box(dialog, "Line207_O").Text = "120"));
            }
            Assert.Equal(120, eng.GetValue("UserNetIncome", "Line207_O"));
            Assert.Equal(420, eng.GetValue("UserNetIncome", "Line207"));
        }

        [Fact]
        public void RrspClaimIsCutToTheDeductionLimit()
        {
            string claimed = null;
            using (A.KC dialog = new A.KC())
            {
                Answer(dialog, () =>
                {
                    Box(dialog, "Limit").Text = "2000";
                    Box(dialog, "Line1").Text = "3000";
                    claimed = Box(dialog, "Line10").Text;
                });
            }
            Assert.Equal("2000.00", claimed);
            Assert.Equal(2000, eng.GetValue("UserSchedule7", "Line10"));
            Assert.Equal("Yes", eng.GetString("UserSchedule7", "MaxIt"));
        }

        [Fact]
        public void NorthwestTerritoriesAnswersGoIntoTheReturn()
        {
            using (A.OC questions = new A.OC())
            {
                questions.U();
                Panel row = questions.Controls.OfType<Panel>().Single(p => p.Controls.OfType<Label>().Single().Text == "Tlicho2");
                row.Controls.OfType<RadioButton>().Single(b => b.Text == "No").Checked = true;
            }
            Assert.Equal("No", eng.GetString("UserInfo", "Tlicho2"));
        }

        [Fact]
        public void MedicalAttendantCareCountsToItsLimitButIsStoredAsTyped()
        {
            string federal = null;
            using (A.XX dialog = new A.XX(eng))
            {
                Answer(dialog, () =>
                {
                    Box(dialog, "Line330_A").Text = "15000";
                    federal = Box(dialog, "Line330 fed").Text;
                });
            }
            Assert.Equal(TaxGlobalContants.MedicalExpAtt.ToString("#.00"), federal);
            Assert.Equal(15000, eng.GetValue("UserFederalTax", "Line330_A"));
        }
    }
}
