using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// The worksheet of line 104, other employment income (005's T1Line104): the amounts from the
    /// slips and other sources, the research grants and wage-loss plan benefits of the T4A slips
    /// less their expenses, and their total. OK writes the amounts typed (a blank one is left as
    /// it was), then the total into line 104.
    /// </summary>
    public class FB : ReturnDialog
    {
        private const string Table = "UserT1Line104";
        private static readonly string[] Summed = { "Line01", "Line02", "Line03", "Line04", "Line05", "Line06", "Foreign" };
        private readonly Dictionary<string, TextBox> lines;
        private readonly TextBox grant, grantNet, wlpp, wlppNet, total;

        public FB(TaxEngineManager data) : base(data)
        {
            ClientSize = new Size(480, 520);
            lines = AddFields(Table, "Line01", "Line02", "Line03", "Line04", "Line05", "Line06", "Foreign", "GrantExp", "WLPPExp");
            AddDetails(new ZL("L104Details"), lines["Line05"]);
            grant = AddField("UserT4A.Line104", data.GetMultiValue("UserT4A", "Line104").ToString(), false);
            grantNet = AddField("UserT4A.Line104 - GrantExp", "", false);
            wlpp = AddField("UserT4A.Line107", data.GetMultiValue("UserT4A", "Line107").ToString(), false);
            wlppNet = AddField("UserT4A.Line107 - WLPPExp", "", false);
            total = AddField("Line104", "", false);
            foreach (TextBox box in lines.Values)
            {
                box.TextChanged += (s, e) => Compute();
            }
            Compute();
            Buttons.A += (s, e) => Save();
        }

        /// <summary>A net amount is never below zero.</summary>
        private void Compute()
        {
            double grantAmount = Math.Max(Amount(grant) - Amount(lines["GrantExp"]), 0);
            double wlppAmount = Math.Max(Amount(wlpp) - Amount(lines["WLPPExp"]), 0);
            grantNet.Text = TotalText(grantAmount);
            wlppNet.Text = TotalText(wlppAmount);
            double sum = grantAmount + wlppAmount;
            foreach (string column in Summed)
            {
                sum += Amount(lines[column]);
            }
            total.Text = TotalText(sum);
        }

        private void Save()
        {
            try
            {
                Compute();
                Data.SuspendProcessing(true);
                foreach (KeyValuePair<string, TextBox> line in lines)
                {
                    if (line.Value.Text.Length > 0)
                    {
                        Data.SetData(Table, line.Key, 0, Amount(line.Value));
                    }
                }
                Data.ResumeProcessing();
                Data.SetData("UserIncome", "Line104", 0, Amount(total));
            }
            catch (Exception)
            {
                Data.ResumeProcessing();
            }
        }
    }

    /// <summary>
    /// The worksheet of line 130, other income (005's T1Line130): the slip amounts (the T4A one
    /// less the part of line 105 carried to it, L105_T), the other income and the split of line
    /// 105 (L105_1 = L105 - L105_2, L105_T = what is left), and the total. OK writes them and the
    /// total into line 130; when the recoveries (L6810, L6811) exceed that total it says so and
    /// stays open.
    /// </summary>
    public class QB : ReturnDialog
    {
        private const string Table = "UserT1Line130";
        private readonly Dictionary<string, TextBox> lines;
        private readonly TextBox total;

        public QB(TaxEngineManager data) : base(data)
        {
            ClientSize = new Size(480, 480);
            Buttons.R = false;
            lines = AddFields(Table, "Line01", "Line02", "Line03", "L6811", "L6810", "Line04", "L105", "L105_1", "L105_2", "L105_T");
            lines["Line01"].Text = AmountText(data.GetValue(Table, "Line01") - data.GetValue(Table, "L105_T"));
            lines["L105_1"].ReadOnly = lines["L105_T"].ReadOnly = true;
            AddDetails(new ZL("L130Details"), lines["Line04"]);
            total = AddField("Line130", "", false);
            foreach (string column in new[] { "Line01", "Line02", "Line03", "Line04", "L105", "L105_2" })
            {
                lines[column].TextChanged += (s, e) => Compute();
            }
            Compute();
            Buttons.A += (s, e) => Save();
            Buttons.W += (s, e) => DialogResult = DialogResult.Cancel;
        }

        private void Compute()
        {
            double sum = Amount(lines["L105"]);
            double kept = Math.Max(sum - Amount(lines["L105_2"]), 0);
            lines["L105_1"].Text = AmountText(kept);
            sum = Math.Max(sum - kept, 0);
            lines["L105_T"].Text = AmountText(sum);
            sum += Amount(lines["Line01"]) + Amount(lines["Line02"]) + Amount(lines["Line03"]) + Amount(lines["Line04"]);
            total.Text = TotalText(sum);
        }

        private void Save()
        {
            try
            {
                Compute();
                Data.SuspendProcessing(true);
                foreach (string column in new[] { "Line01", "Line02", "Line03" })
                {
                    if (lines[column].Text.Length > 0)
                    {
                        Data.SetData(Table, column, 0, Amount(lines[column]) + (column == "Line01" ? Amount(lines["L105_T"]) : 0));
                    }
                }
                Data.ResumeProcessing();
                foreach (string column in new[] { "L105_2", "L6811", "L6810" })
                {
                    Data.SetData(Table, column, 0, Amount(lines[column]));
                }
                double income = Amount(total);
                Data.SetData("UserIncome", "Line130", 0, income);
                double recovery = Amount(lines["L6811"]) + Amount(lines["L6810"]);
                if (recovery != 0 && recovery > income)
                {
                    MessageBox.Show(this, TaxEngineNLS.C(MSGID.MSGID_RECOVERY_EXCEEDS_INCOME, Convert.ToString(income)), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            catch (Exception)
            {
                Data.ResumeProcessing();
            }
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// The worksheet of line 115, other pensions (005's T1Line115): the amounts by source and their
    /// total. OK writes every amount and the total into line 115.
    /// </summary>
    public class WB : ReturnDialog
    {
        private const string Table = "UserT1Line115";
        private readonly Dictionary<string, TextBox> lines;
        private readonly TextBox total;

        public WB(TaxEngineManager data) : base(data)
        {
            ClientSize = new Size(480, 400);
            lines = AddFields(Table, "Line01", "Line02", "Line03", "Line04", "Line05", "Line05_1", "Line07", "Line06");
            total = AddField("Line115", "", false);
            foreach (TextBox box in lines.Values)
            {
                box.TextChanged += (s, e) => Compute();
            }
            Compute();
            Buttons.A += (s, e) => Save();
        }

        private void Compute()
        {
            double sum = 0;
            foreach (TextBox box in lines.Values)
            {
                sum += Amount(box);
            }
            total.Text = TotalText(sum);
        }

        private void Save()
        {
            try
            {
                Compute();
                Data.SuspendProcessing(true);
                foreach (KeyValuePair<string, TextBox> line in lines)
                {
                    Data.SetData(Table, line.Key, 0, Amount(line.Value));
                }
                Data.ResumeProcessing();
                Data.SetData("UserIncome", "Line115", 0, Amount(total));
            }
            catch (Exception)
            {
                Data.ResumeProcessing();
            }
        }
    }

    /// <summary>
    /// Line 6802 of the pension split (T1032, 005's T1Lin6802): the amount and its parts by slip.
    /// They show only while the split is elected (LSplit); they are read-only, the last part
    /// excepted, on linked returns or when LSp is not checked. OK writes the seven amounts while the
    /// split is elected.
    /// </summary>
    public class ZN : ReturnDialog
    {
        private const string Table = "T1032";
        private readonly Dictionary<string, TextBox> lines;

        public ZN(TaxEngineManager data) : base(data)
        {
            lines = AddFields(Table, "L6802", "L6802_1", "L6802_2", "L6802_3", "L6802_4", "L6802_5", "L6802_6");
            if (!data.IsChecked(Table, "LSplit"))
            {
                foreach (TextBox box in lines.Values)
                {
                    box.Text = "";
                }
            }
            else if (data.IsLinkedReturns | !data.IsChecked(Table, "LSp"))
            {
                foreach (KeyValuePair<string, TextBox> line in lines)
                {
                    line.Value.ReadOnly = line.Key != "L6802_6";
                }
            }
            Buttons.A += (s, e) => Save();
        }

        private void Save()
        {
            if (!Data.IsChecked(Table, "LSplit"))
                return;
            try
            {
                Data.SuspendProcessing(true);
                foreach (KeyValuePair<string, TextBox> line in lines)
                {
                    Data.SetData(Table, line.Key, 0, Amount(line.Value));
                }
                Data.ResumeProcessing();
                Data.RefreshTable(Table);
            }
            catch (Exception)
            {
                Data.ResumeProcessing();
            }
        }
    }

    /// <summary>
    /// The part of the year spent outside Manitoba (P479 line 40, 005's MBL6130Info), 0 to 1: all of
    /// it (code "1", 1.0), none (code "2", 0.0) or a fraction typed. With no answer the part is 1.0
    /// and the line is marked unanswered (Line40MBS empty). A fraction out of range is refused.
    /// </summary>
    public class LX : ReturnDialog
    {
        private const string Table = "P479";
        private readonly RadioButton notManitoba = new RadioButton { Text = "1.0", Location = new Point(12, 6), AutoSize = true };
        private readonly RadioButton fullYear = new RadioButton { Text = "0.0", Location = new Point(12, 30), AutoSize = true };
        private readonly TextBox fraction;

        public LX(TaxEngineManager data) : base(data)
        {
            ClientSize = new Size(360, 160);
            Buttons.R = false;
            Panel choices = new Panel { Dock = DockStyle.Top, Height = 56 };
            choices.Controls.AddRange(new Control[] { notManitoba, fullYear });
            Controls.Add(choices);
            fraction = AddField("Line40MB0", "");
            string code = data.GetString(Table, "Line40MB1");
            string part = data.GetString(Table, "Line40MB0");
            if (code.Equals("1"))
                notManitoba.Checked = true;
            else if (code.Equals("2"))
                fullYear.Checked = true;
            else if (!part.Equals("1.0") && !part.Equals("1"))
                fraction.Text = part;
            notManitoba.CheckedChanged += (s, e) => { if (notManitoba.Checked) fraction.Text = "1.0"; };
            fullYear.CheckedChanged += (s, e) => { if (fullYear.Checked) fraction.Text = "0.0"; };
            fraction.TextChanged += (s, e) =>
            {
                if (!fraction.Text.Equals("1.0") && !fraction.Text.Equals("0.0"))
                    notManitoba.Checked = fullYear.Checked = false;
            };
            Buttons.A += (s, e) => Save();
            Buttons.W += (s, e) => DialogResult = DialogResult.Cancel;
        }

        private void Save()
        {
            double part = Amount(fraction);
            if (fraction.Text.Length != 0 && (part < 0.0 || part > 1.0))
            {
                MessageBox.Show(this, TaxEngineNLS.ErrorMessage2(MSGID.EXC_FieldValue, "0", "1.0"), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            Data.SetData(Table, "Line40MBS", "Y");
            if (notManitoba.Checked)
            {
                Data.SetData(Table, "Line40MB1", "1");
                Data.SetData(Table, "Line40MB0", 1.0);
            }
            else if (fullYear.Checked)
            {
                Data.SetData(Table, "Line40MB1", "2");
                Data.SetData(Table, "Line40MB0", 0.0);
            }
            else if (fraction.Text.Length > 0)
            {
                Data.SetData(Table, "Line40MB1", "");
                Data.SetData(Table, "Line40MB0", part);
            }
            else
            {
                Data.SetData(Table, "Line40MB1", "");
                Data.SetData(Table, "Line40MB0", 1.0);
                Data.SetData(Table, "Line40MBS", "");
            }
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Charitable donations (Schedule 9, 005's CharitableDonations), of the current return: those of
    /// the slips, from the spouse (linked returns only), carried from last year and the others
    /// listed (S9Details); what is available is given to the spouse first, then carried forward, and
    /// the rest is claimed. OK writes the listed donations, the amounts carried and the spouse's
    /// part, which the spouse's return receives as well.
    /// </summary>
    public class GG : ReturnDialog
    {
        private const string Table = "UserSchedule9";
        private readonly ZL detail = new ZL("S9Details", false);
        private readonly TextBox fromSpouse, toSpouse, carried, other, available, claim, toNextYear;
        private bool calculating;

        public GG() : base(YFI.NV)
        {
            ClientSize = new Size(480, 400);
            Buttons.R = false;
            AddField("T4.Line46 + UserT4A.Line46 + T5013.Line103", string.Format("{0:#.##}", Data.GetMultiValue("T4", "Line46") + Data.GetMultiValue("UserT4A", "Line46") + Data.GetMultiValue("T5013", "Line103")), false);
            bool linked = Data.IsLinkedReturns;
            fromSpouse = linked ? AddField("FromSp", string.Format("{0:#.##}", Data.GetValue(Table, "FromSp"))) : new TextBox { Text = "0.0" };
            toSpouse = linked ? AddField("ToSp", string.Format("{0:#.##}", Data.GetValue(Table, "ToSp"))) : new TextBox { Text = "0.0" };
            carried = AddField("FromLastY", string.Format("{0:#.##}", Data.GetValue(Table, "FromLastY")));
            double listed = 0;
            for (int row = 0; row < Data.RowCount("S9Details"); row++)
            {
                double amount = Data.GetValue("S9Details", "Amount", row);
                if (amount >= 0.0001 || amount <= -0.0001)
                    listed += amount;
            }
            other = AddField("S9Details", AmountText(listed), false);
            AddDetails(detail, other);
            available = AddField("FromSp + S9Details + FromLastY + Line1_1", "", false);
            toNextYear = AddField("ToNextY", string.Format("{0:#.##}", Data.GetValue(Table, "ToNextY")));
            claim = AddField("Claim", string.Format("{0:#.##}", Data.GetValue(Table, "Claim")), false);
            foreach (TextBox box in new[] { fromSpouse, toSpouse, carried, other, toNextYear })
            {
                box.TextChanged += (s, e) => Calculate();
            }
            Calculate();
            Buttons.A += (s, e) => Save();
            Buttons.W += (s, e) => DialogResult = DialogResult.Cancel;
        }

        /// <summary>The spouse's part and the part carried forward are cut to what is available.</summary>
        private void Calculate()
        {
            if (calculating)
                return;
            calculating = true;
            double sum = Amount(fromSpouse) + Amount(other) + Amount(carried) + Data.GetValue(Table, "Line1_1");
            available.Text = string.Format("{0:#.##}", sum);
            foreach (TextBox given in new[] { toSpouse, toNextYear })
            {
                double amount = Amount(given);
                if (amount < sum)
                {
                    sum -= amount;
                }
                else
                {
                    given.Text = string.Format("{0:#.##}", sum);
                    sum = 0;
                }
            }
            claim.Text = string.Format("{0:#.##}", sum);
            calculating = false;
        }

        private void Save()
        {
            try
            {
                Data.StartTransaction();
                if (detail.DialogResult == DialogResult.OK)
                    detail.Commit();
                Data.SetData(Table, "FromLastY", Amount(carried));
                if (Data.IsLinkedReturns)
                    Data.SetData(Data.SpouseReturnId, Table, "FromSp", Amount(toSpouse));
                Data.SetData(Table, "ToSp", Amount(toSpouse));
                Data.SetData(Table, "ToNextY", Amount(toNextYear));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            finally
            {
                Data.CommitTransaction();
            }
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// A line of the return and the amounts that make it (005's T1AdditionalInputManager tables):
    /// those the engine computes shown, the others typed, and their total. OK writes the amounts
    /// typed, refusing a negative one where the engine does not allow it, then the total.
    /// </summary>
    public class LinesDialog : ReturnDialog
    {
        private readonly string table, line;
        private readonly List<TextBox> amounts = new List<TextBox>();
        private readonly Dictionary<string, TextBox> typed = new Dictionary<string, TextBox>();
        private readonly TextBox total;

        public LinesDialog(TaxEngineManager data, string table, string[] computed, string[] typedColumns, string line) : base(data)
        {
            this.table = table;
            this.line = line;
            Buttons.R = false;
            foreach (string column in computed)
            {
                amounts.Add(AddField(column, Shown(data.GetString(table, column, 0)), false));
            }
            foreach (string column in typedColumns)
            {
                TextBox box = AddField(column, Shown(data.GetString(table, column, 0)));
                box.TextChanged += (s, e) => Compute();
                amounts.Add(box);
                typed.Add(column, box);
            }
            total = AddField(line, "", false);
            Compute();
            Buttons.A += (s, e) => Save();
            Buttons.W += (s, e) => DialogResult = DialogResult.Cancel;
        }

        /// <summary>An amount with at least one decimal and at most two.</summary>
        private static string Shown(string amount)
        {
            if (amount.Length == 0)
                return "0.0";
            int point = amount.IndexOf(".");
            return point == -1 ? amount + ".0" : amount.Substring(0, Math.Min(amount.Length, point + 3));
        }

        private void Compute()
        {
            double sum = 0;
            foreach (TextBox box in amounts)
            {
                sum += Amount(box);
            }
            total.Text = Shown(sum.ToString());
        }

        private void Save()
        {
            try
            {
                Data.SuspendProcessing(true);
                foreach (KeyValuePair<string, TextBox> amount in typed)
                {
                    if (amount.Value.Text.Length == 0)
                        continue;
                    double value = Amount(amount.Value);
                    if (value < 0 && !Data.CanBeNegative(table, amount.Key))
                    {
                        MessageBox.Show(this, TaxEngineNLS.L(MSGID.MsgNeg), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        amount.Value.Text = "";
                        return;
                    }
                    Data.SetData(table, amount.Key, 0, value);
                }
                Data.ResumeProcessing();
                Data.SetData(table, line, 0, Amount(total));
                Data.RefreshTable(table);
            }
            catch (Exception)
            {
            }
            finally
            {
                Data.ResumeProcessing();
            }
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>Line 207, the registered pension plan deduction: from the slips and other.</summary>
    public class PN : LinesDialog
    {
        public PN(TaxEngineManager data) : base(data, "UserNetIncome", new[] { "Line207_1" }, new[] { "Line207_O" }, "Line207") { }
    }

    /// <summary>Line 256, additional deductions: those of the slips and those typed.</summary>
    public class IN : LinesDialog
    {
        public IN(TaxEngineManager data) : base(data, "UserTaxableIncome", new[] { "Line256_1", "Line256_2", "Line256_8" },
            new[] { "Line256_7", "Line256_3", "Line256_4", "Line256_5", "Line256_6" }, "Line256") { }
    }

    /// <summary>
    /// RRSP contributions and their deduction (Schedule 7, 005's RRSPWindow), of the current return:
    /// the deduction limit (plus this year's pension adjustment reversals of the T10 slips, less
    /// line 205), the unused contributions carried, those of the year in two periods (each listed
    /// in its details), the HBP and LLP repayments and the transfers. The claim is worked out from
    /// them: all that can be claimed when Maximize is checked, else what is typed, never more than
    /// is available or than the limit. OK writes them; when there is neither limit nor transfer
    /// but contributions other than repayments, it warns that the claim may be wrong.
    /// </summary>
    public class KC : ReturnDialog
    {
        private const string Table = "UserSchedule7";
        private readonly CheckBox maximize = new CheckBox { Text = "MaxIt", Dock = DockStyle.Top };
        private readonly TextBox line205, limit, unused, periodOne, periodTwo, claim, hbpRepaid, llpRepaid, hbpMinimum, llpMinimum, transfers;
        private double reversals;

        public KC() : base(YFI.NV)
        {
            ClientSize = new Size(480, 480);
            Controls.Add(maximize);
            string maximum = Data.GetString(Table, "MaxIt");
            maximize.Checked = maximum.Length == 0 || maximum.Equals("Yes");
            line205 = AddField("UserNetIncome.Line205", AmountText(Data.GetValue("UserNetIncome", "Line205")));
            limit = AddField("Limit", AmountText(Data.GetValue(Table, "Limit")));
            unused = AddField("Line1", AmountText(Data.GetValue(Table, "Line1")));
            periodOne = AddField("Line2", AmountText(Data.GetValue(Table, "Line2")), false);
            AddDetails(new ZL("RRSP1Details"), periodOne);
            periodTwo = AddField("Line3", AmountText(Data.GetValue(Table, "Line3")), false);
            AddDetails(new ZL("RRSP2Details"), periodTwo);
            claim = AddField("Line10", AmountText(Data.GetValue(Table, "Line10")));
            hbpRepaid = AddField("Line6", AmountText(Data.GetValue(Table, "Line6")));
            llpRepaid = AddField("Line7", AmountText(Data.GetValue(Table, "Line7")));
            hbpMinimum = AddField("HBPmin", AmountText(Data.GetValue(Table, "HBPmin")));
            llpMinimum = AddField("LLPmin", AmountText(Data.GetValue(Table, "LLPmin")));
            transfers = AddField("Line11", AmountText(Data.GetValue(Table, "Line11")));
            ComputeClaim();
            foreach (TextBox box in new[] { limit, unused, periodOne, periodTwo, transfers, hbpRepaid, hbpMinimum, llpRepaid, llpMinimum })
            {
                box.TextChanged += (s, e) => ComputeClaim();
            }
            maximize.CheckedChanged += (s, e) => ComputeClaim();
            reversals = Reversals();
            Buttons.A += (s, e) => Commit();
        }

        /// <summary>Line 2 of this year's T10 slips.</summary>
        private double Reversals()
        {
            double sum = 0;
            System.Data.DataTable slips = Data.FindTable("UserT10");
            if (slips == null)
                return 0;
            foreach (System.Data.DataRow slip in slips.Rows)
            {
                try
                {
                    if (!slip.IsNull("Line1") && slip["Line1"].ToString().Equals(TaxEngineManager.TAX_YEARST) && !slip.IsNull("Line2"))
                        sum += Convert.ToDouble(slip["Line2"]);
                }
                catch (Exception)
                {
                }
            }
            return sum;
        }

        private void ComputeClaim()
        {
            double room = Amount(limit) + reversals - Amount(line205);
            if (room <= 0.0)
            {
                claim.Text = "0.0";
                return;
            }
            double available = Math.Max(Amount(unused) + Amount(periodOne) + Amount(periodTwo) - Amount(hbpRepaid) - Amount(llpRepaid) - Amount(transfers), 0.0);
            double toClaim = available;
            double claimed = 0.0;
            if (!maximize.Checked)
            {
                toClaim = Math.Min(Amount(claim), available);
                claimed = toClaim;
            }
            if (room > toClaim)
            {
                if (maximize.Checked)
                    claimed = toClaim;
            }
            else
            {
                claimed = room;
            }
            claim.Text = AmountText(claimed);
        }

        private void Commit()
        {
            Data.SetData(Table, "Limit", 0, Amount(limit));
            Data.SetData("UserNetIncome", "Line205", 0, Amount(line205));
            Data.SetData(Table, "Line1", 0, Amount(unused));
            Data.SetData(Table, "HBPmin", 0, Amount(hbpMinimum));
            Data.SetData(Table, "LLPmin", 0, Amount(llpMinimum));
            Data.SetData(Table, "Line11", 0, Amount(transfers));
            Data.SetData(Table, "Line6", Amount(hbpRepaid));
            Data.SetData(Table, "Line7", Amount(llpRepaid));
            Data.SetData(Table, "Line10", 0, Amount(claim));
            Data.SetData(Table, "MaxIt", 0, maximize.Checked ? "Yes" : "No");
            double contributions = Amount(unused) + Amount(periodOne) + Amount(periodTwo);
            if (Amount(limit) + Amount(transfers) == 0.0 && contributions > 0.0 && (int)contributions != (int)(Amount(hbpRepaid) + Amount(llpRepaid)))
            {
                MessageBox.Show(this, TaxEngineNLS.L(MSGID.RRSP_CLAIM_MIGHT_BE_INCORRECT), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            }
        }
    }

    /// <summary>
    /// Medical expenses with limits (005's MedicalExpense): part-time attendant care, van
    /// adaptation and moving, for two persons, each to its federal limit and, for a resident of
    /// Ontario, to Ontario's (attendant care in full when its box is ticked); other expenses; those
    /// of the T4 and T4A slips; and the transfers with the spouse, one given never above the total.
    /// Only Ontario and Québec take provincial transfers of their own, elsewhere they follow the
    /// federal ones. OK writes what is typed.
    /// </summary>
    public class XX : ReturnDialog
    {
        private const string Table = "UserFederalTax";
        private static readonly string[] AmountColumns = { "Line330_A", "Line330_A2", "Line330_V", "Line330_V2", "Line330_M", "Line330_M2", "Line330_O" };
        private static readonly string[] Transfers = { "Line330_TF", "Line330_TP", "Line330_FS", "Line330_PS" };
        private readonly bool ontario, ownProvincialTransfers;
        private readonly Dictionary<string, TextBox> lines;
        private readonly CheckBox wholeFirst, wholeSecond;
        private readonly TextBox careFed, careProv, vanFed, vanProv, movingFed, movingProv, otherFed, otherProv, slips, totalFed, totalProv;
        private bool calculating;

        public XX(TaxEngineManager data) : base(data)
        {
            ClientSize = new Size(520, 640);
            ontario = data.GetString("UserInfo", "ResDec31").Equals("Ontario");
            ownProvincialTransfers = ontario || data.ProvSymbol.Equals("QC");
            lines = AddFields(Table, "L330_N", "L330_N2");
            foreach (KeyValuePair<string, TextBox> line in AddFields(Table, AmountColumns))
                lines.Add(line.Key, line.Value);
            wholeFirst = AddCheck("L330_AO", data.GetString(Table, "L330_AO").Equals("Yes"));
            wholeSecond = AddCheck("L330_AO2", data.GetString(Table, "L330_AO2").Equals("Yes"));
            careFed = AddField("Line330_A + A2 fed", "", false);
            careProv = AddField("Line330_A + A2 prov", "", false);
            vanFed = AddField("Line330_V + V2 fed", "", false);
            vanProv = AddField("Line330_V + V2 prov", "", false);
            movingFed = AddField("Line330_M + M2 fed", "", false);
            movingProv = AddField("Line330_M + M2 prov", "", false);
            otherFed = AddField("Line330_O fed", "", false);
            otherProv = AddField("Line330_O prov", "", false);
            slips = AddField("T4.Line85 + UserT4A.Line135", AmountText(data.GetMultiValue("T4", "Line85") + data.GetMultiValue("UserT4A", "Line135")), false);
            foreach (string column in Transfers)
                lines.Add(column, AddField(column, AmountText(data.GetValue(Table, column))));
            totalFed = AddField("Line330 fed", "", false);
            totalProv = AddField("Line330 prov", "", false);
            if (!ownProvincialTransfers)
                lines["Line330_TP"].ReadOnly = lines["Line330_PS"].ReadOnly = true;
            if (data.IsLinkedReturns)
                lines["Line330_FS"].ReadOnly = lines["Line330_PS"].ReadOnly = true;
            Recalc();
            foreach (KeyValuePair<string, TextBox> line in lines)
            {
                if (line.Key.StartsWith("Line330"))
                    line.Value.TextChanged += (s, e) => Recalc();
            }
            wholeFirst.CheckedChanged += (s, e) => Recalc();
            wholeSecond.CheckedChanged += (s, e) => Recalc();
            Buttons.A += (s, e) => Commit();
        }

        /// <summary>One kind of expense of the two persons, each to its limit unless it counts in full.</summary>
        private void Section(string first, bool wholeOfFirst, string second, bool wholeOfSecond, double limit, double ontarioLimit, TextBox fedShown, TextBox provShown, ref double fed, ref double prov)
        {
            double sectionFed = 0.0, sectionProv = 0.0;
            foreach (KeyValuePair<TextBox, bool> expense in new[] { new KeyValuePair<TextBox, bool>(lines[first], wholeOfFirst), new KeyValuePair<TextBox, bool>(lines[second], wholeOfSecond) })
            {
                if (expense.Key.Text.Length == 0)
                    continue;
                double amount = Amount(expense.Key);
                double federal = expense.Value ? amount : Math.Min(amount, limit);
                sectionFed += federal;
                sectionProv += ontario ? (expense.Value ? amount : Math.Min(amount, ontarioLimit)) : federal;
            }
            fedShown.Text = AmountText(sectionFed);
            provShown.Text = AmountText(sectionProv);
            fed += sectionFed;
            prov += sectionProv;
        }

        /// <summary>What is left of a total after the transfer given, which is cut to the total.</summary>
        private static double Given(TextBox transfer, double total)
        {
            if (transfer.Text.Length == 0)
                return total;
            double amount = Amount(transfer);
            if (amount > total)
            {
                transfer.Text = AmountText(total);
                amount = total;
            }
            return Math.Max(total - amount, 0);
        }

        private void Recalc()
        {
            if (calculating)
                return;
            calculating = true;
            double fed = 0.0, prov = 0.0;
            Section("Line330_A", wholeFirst.Checked, "Line330_A2", wholeSecond.Checked, TaxGlobalContants.MedicalExpAtt, TaxGlobalContants.MedicalExpONAtt, careFed, careProv, ref fed, ref prov);
            Section("Line330_V", false, "Line330_V2", false, TaxGlobalContants.MedicalExpVan, TaxGlobalContants.MedicalExpONVan, vanFed, vanProv, ref fed, ref prov);
            Section("Line330_M", false, "Line330_M2", false, TaxGlobalContants.MedicalExpMov, TaxGlobalContants.MedicalExpONMov, movingFed, movingProv, ref fed, ref prov);
            if (lines["Line330_O"].Text.Length > 0)
            {
                double amount = Amount(lines["Line330_O"]);
                fed += amount;
                prov += amount;
                otherFed.Text = otherProv.Text = AmountText(amount);
            }
            fed += Amount(slips);
            prov += Amount(slips);
            if (!ownProvincialTransfers)
            {
                lines["Line330_TP"].Text = lines["Line330_TF"].Text;
                lines["Line330_PS"].Text = lines["Line330_FS"].Text;
            }
            fed = Given(lines["Line330_TF"], fed + Amount(lines["Line330_FS"]));
            prov = Given(lines["Line330_TP"], prov + Amount(lines["Line330_PS"]));
            totalFed.Text = AmountText(fed);
            totalProv.Text = AmountText(prov);
            calculating = false;
        }

        private void Commit()
        {
            try
            {
                Data.SuspendProcessing(true);
                foreach (string column in AmountColumns)
                    Data.SetData(Table, column, 0, Amount(lines[column]));
                Data.SetData(Table, "L330_AO", 0, wholeFirst.Checked ? "Yes" : "No");
                Data.SetData(Table, "L330_AO2", 0, wholeSecond.Checked ? "Yes" : "No");
                Data.SetData(Table, "L330_N", 0, lines["L330_N"].Text);
                Data.SetData(Table, "L330_N2", 0, lines["L330_N2"].Text);
                foreach (string column in Transfers)
                    Data.SetData(Table, column, 0, Amount(lines[column]));
                Data.ResumeProcessing();
                Data.RefreshTable(Table);
                if (Data.IsLinkedReturns)
                    Data.SpouseEngineMgr.RefreshTable(Table);
            }
            catch (Exception)
            {
                Data.ResumeProcessing();
            }
        }
    }
}
