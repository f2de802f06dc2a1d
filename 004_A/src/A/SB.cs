/*
 * A WinForms user control that compares two linked tax returns, a current one and its partner, and
 * searches for the amount in the current T1032 row that gives the largest combined result. On load
 * it caches both managers and their rows, and derives balances, deductions and senior caps before
 * showing the starting values. The slider and MZ each write a trial amount into currentIdv.MP,
 * recalculate both managers through RecalculatedResult, and read back the UserTaxResult rows.
 * ShowCalculatedValues displays each trial and then puts the load-time description and amount
 * back, so the row keeps a new value only through DZ or KZ. Every public method relies on fields
 * that HandleLoad fills, and MZ reports its progress through event O.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenleRex.TaxEngine;

namespace A
{
	public class SB : UserControl, KM
	{
		/// <summary>
		/// Raised by RaiseProgress with the sender and a step index that starts at 0 and grows by
		/// one for each candidate MZ tries.
		/// </summary>
		public event TM O;

		public SB()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Runs on the Load event attached in InitializeComponent; the other methods read the
		/// fields filled here, so they only work after the control has loaded.
		/// </summary>
		private void HandleLoad(object sender, EventArgs e)
		{
			TaxEngineManager current = YFI.NV;
			TaxEngineManager partner = YFI.MV(current.QV);
			this.currentData = current;
			this.partnerData = partner;
			// Only row 0 of each table is read; a table with no rows makes Rows[0] throw.
			this.currentIdv = (current.SZ["T1032"].Rows[0] as TaxDataRep.T1032Row);
			this.partnerIdv = (partner.SZ["T1032"].Rows[0] as TaxDataRep.T1032Row);
			// Resets the shared static count to 20 for the coarse pass of the next MZ run; MZ
			// itself lowers it to 10.
			SB.stepCount = 20;
			// When the LSp flag is set on the current return, the partner becomes first and the
			// current return second; otherwise the reverse.
			if (current.FV("T1032", "LSp"))
			{
				this.firstData = partner;
				this.secondData = current;
			}
			else
			{
				this.firstData = current;
				this.secondData = partner;
			}
			this.firstAkv = (this.firstData.SZ["UserNetIncome"].Rows[0] as TaxDataRep.UserNetIncomeRow);
			this.secondAkv = (this.secondData.SZ["UserNetIncome"].Rows[0] as TaxDataRep.UserNetIncomeRow);
			// Each flag is set when YI() of that return is at least 65.
			this.firstIsSenior = (this.firstData.YI() >= 65);
			this.secondIsSenior = (this.secondData.YI() >= 65);
			// Both flags pick DV and one flag picks TV; with neither, seniorLimit keeps its
			// previous value (0.0 on a new control), and CalculatedResult reads it only for a
			// flagged return.
			if (this.firstIsSenior && this.secondIsSenior)
			{
				this.seniorLimit = TaxProcessor.DV;
			}
			else if (this.firstIsSenior || this.secondIsSenior)
			{
				this.seniorLimit = TaxProcessor.TV;
			}
			// Stored divided by 0.15 so that excess * 0.15 in CalculatedResult never takes off
			// more than the TaxProcessor value: a cap of 900 is stored as 6000, and 6000 * 0.15
			// gives 900 back.
			this.seniorLimit /= 0.15;
			// Computed once here and reused in every recalculation: K + FP less UserIncome Line117
			// and Line125, so K 1000, FP 200, Line117 300 and Line125 100 give 800.
			this.secondDeduction = this.secondAkv.K + this.secondAkv.FP - this.secondData.MU("UserIncome", "Line117") - this.secondData.MU("UserIncome", "Line125");
			this.firstDeduction = this.firstAkv.K + this.firstAkv.FP - this.firstData.MU("UserIncome", "Line117") - this.firstData.MU("UserIncome", "Line125");
			this.currentFrv = (current.SZ["UserTaxResult"].Rows[0] as TaxDataRep.UserTaxResultRow);
			this.partnerFrv = (partner.SZ["UserTaxResult"].Rows[0] as TaxDataRep.UserTaxResultRow);
			// For French these captions are overwritten by LocalizeTexts further down.
			this.gbLev.Text = current.RU("UserInfo", "FirstName") + " - " + current.RU("UserInfo", "LastName");
			this.gbVAT.Text = partner.RU("UserInfo", "FirstName") + " - " + partner.RU("UserInfo", "LastName");
			// Kept so the row can be restored after each trial; it stays empty when FZ() on the
			// row is true.
			this.originalDescription = "";
			if (!this.currentIdv.FZ())
			{
				this.originalDescription = this.currentIdv.DP;
			}
			// Both start at the stored amount; lastAmount later follows the last amount shown,
			// while originalAmount changes only in KZ.
			this.lastAmount = (this.originalAmount = this.currentIdv.MP);
			// The checkbox is usable only when the LSplit flag is set, and the slider and group
			// boxes follow its checked state, as in cbZZD_CheckedChanged.
			this.cbZZD.Enabled = current.FV("T1032", "LSplit");
			this.trDebit.Enabled = this.cbZZD.Checked;
			this.gbLev.Enabled = this.cbZZD.Checked;
			this.gbVAT.Enabled = this.cbZZD.Checked;
			// Each balance is KP minus TP as loaded, before any trial; ShowCalculatedValues
			// measures the new results against these.
			this.currentBalance = this.currentFrv.KP;
			this.currentBalance -= this.currentFrv.TP;
			this.partnerBalance = this.partnerFrv.KP;
			this.partnerBalance -= this.partnerFrv.TP;
			if (YFI.B == TaxFormLanguage.French)
			{
				this.LocalizeTexts();
			}
			// Must come last because it reads the rows and fields set above.
			this.ShowInitialValues();
		}

		/// <summary>
		/// Fills the first column of figures and the trZZD slider from stored values, then blanks
		/// every box that ShowCalculatedValues fills, so old trial figures disappear after load or
		/// KZ.
		/// </summary>
		private void ShowInitialValues()
		{
			this.txtAkt2.Text = this.FormatNumber(this.currentIdv.MP);
			this.txtLev1.Text = this.FormatNumber(this.currentFrv.KP);
			this.txtRLevD.Text = this.FormatNumber(this.currentFrv.TP);
			this.txtAkt.Text = this.FormatNumber(this.partnerIdv.MP);
			this.txtVAT1.Text = this.FormatNumber(this.partnerFrv.KP);
			this.txtRVATD.Text = this.FormatNumber(this.partnerFrv.TP);
			double percent = 0.0;
			// MP / XP as a percent, skipped when XP truncates to zero (0.4 counts as zero) and
			// capped at 50 to fit the slider; MP 300 with XP 1000 gives 30.
			if ((int)this.currentIdv.XP != 0)
			{
				percent = this.currentIdv.MP / this.currentIdv.XP * 100.0;
			}
			if (percent > 50.0)
			{
				percent = 50.0;
			}
			this.trZZD.Value = (int)percent;
			this.lblIn.Text = this.FormatNumber(percent) + "%";
			double total = this.CurrentNetAmount + this.PartnerNetAmount;
			bool localized = YFI.B == TaxFormLanguage.French;
			// A negative total picks the other label text and is shown as its absolute value, so
			// -250 shows as 250.
			if (total < 0.0)
			{
				this.lblAmntDiv.Text = localized ? OJ.V(8252) : OJ.V(8207);
				total *= -1.0;
			}
			else
			{
				this.lblAmntDiv.Text = localized ? OJ.V(8316) : OJ.V(8285);
			}
			this.txtAmntDiv.Text = this.FormatNumber(total);
			this.txtDebit1.Text = "";
			this.txtOLev.Text = "";
			this.txtLev.Text = "";
			this.txtDebit.Text = "";
			this.txtOVAT.Text = "";
			this.txtVAT.Text = "";
			this.txtDDSP.Text = "";
			this.txtAmount.Text = "";
		}

		/// <summary>
		/// Reads RecalculatedResult only for its side effect: both managers recalculate with the
		/// trial amount now in currentIdv.MP, so the result rows hold fresh values before they are
		/// shown. lastAmount records that trial for DZ and KZ.
		/// </summary>
		private void ShowCalculatedValues()
		{
			this.lastAmount = this.currentIdv.MP;
			double total = this.RecalculatedResult;
			this.txtDebit1.Text = this.FormatNumber(this.currentIdv.MP);
			this.txtOLev.Text = this.FormatNumber(this.currentFrv.KP);
			this.txtLev.Text = this.FormatNumber(this.currentFrv.TP);
			this.txtDebit.Text = this.FormatNumber(this.partnerIdv.MP);
			this.txtOVAT.Text = this.FormatNumber(this.partnerFrv.KP);
			this.txtVAT.Text = this.FormatNumber(this.partnerFrv.TP);
			total = this.CurrentNetAmount + this.PartnerNetAmount;
			if (total < 0.0)
			{
				this.lblDDSP.Text = OJ.V(8349);
				total *= -1.0;
			}
			else
			{
				this.lblDDSP.Text = OJ.V(8390);
			}
			this.txtDDSP.Text = this.FormatNumber(total);
			// Negated difference between the loaded balances and the new net amounts: balances 100
			// and -50 with nets 120 and -40 give -(50 - 80) = 30.
			this.txtAmount.Text = this.FormatNumber(-1.0 * (this.currentBalance + this.partnerBalance - (this.CurrentNetAmount + this.PartnerNetAmount)));
			this.txtDiffLev.Text = this.FormatNumber(this.CurrentNetAmount - this.currentBalance);
			this.txtDiffVAT.Text = this.FormatNumber(this.PartnerNetAmount - this.partnerBalance);
			// Puts the load-time description and amount back after display; the managers are not
			// recalculated here, so the result rows still hold the trial figures.
			this.currentIdv.DP = this.originalDescription;
			this.currentIdv.MP = this.originalAmount;
		}

		/// <summary>
		/// 50 before any load, 20 after HandleLoad, 10 once MZ has run.
		/// </summary>
		public int CZ
		{
			get
			{
				return SB.stepCount;
			}
		}

		public bool GZ
		{
			get
			{
				return this.cbZZD.Checked;
			}
			// The value assigned is ignored: any assignment checks and hides the checkbox, which
			// fires cbZZD_CheckedChanged if it was unchecked.
			set
			{
				this.cbZZD.Checked = true;
				this.cbZZD.Visible = false;
			}
		}

		/// <summary>
		/// KP when it exceeds TP, otherwise -TP: KP 100 and TP 40 give 100, KP 30 and TP 50 give
		/// -50, and equal values give -TP.
		/// </summary>
		private double CurrentNetAmount
		{
			get
			{
				double result = 0.0;
				if (this.currentFrv.KP > this.currentFrv.TP)
				{
					result += this.currentFrv.KP;
				}
				else
				{
					result -= this.currentFrv.TP;
				}
				return result;
			}
		}

		private double PartnerNetAmount
		{
			get
			{
				double result = 0.0;
				if (this.partnerFrv.KP > this.partnerFrv.TP)
				{
					result += this.partnerFrv.KP;
				}
				else
				{
					result -= this.partnerFrv.TP;
				}
				return result;
			}
		}

		/// <summary>
		/// A getter with side effects: each read runs JZ on T1032 and UserIncome for both managers
		/// before computing, so every access is a full recalculation.
		/// </summary>
		private double RecalculatedResult
		{
			get
			{
				this.currentData.JZ("T1032");
				this.partnerData.JZ("T1032");
				this.currentData.JZ("UserIncome");
				this.partnerData.JZ("UserIncome");
				return this.CalculatedResult;
			}
		}

		/// <summary>
		/// Identical to RecalculatedResult; MZ reads it for the values before and after the search.
		/// </summary>
		private double CurrentResult
		{
			get
			{
				return this.RecalculatedResult;
			}
		}

		/// <summary>
		/// Adds the two net amounts as the properties above do, then lowers the sum for each
		/// flagged return whose PV less its deduction exceeds GV. It reads the rows without
		/// recalculating, so straight after RecalculatedResult it returns the same number.
		/// </summary>
		private double CalculatedResult
		{
			get
			{
				double result = 0.0;
				if (this.currentFrv.KP > this.currentFrv.TP)
				{
					result += this.currentFrv.KP;
				}
				else
				{
					result -= this.currentFrv.TP;
				}
				if (this.partnerFrv.KP > this.partnerFrv.TP)
				{
					result += this.partnerFrv.KP;
				}
				else
				{
					result -= this.partnerFrv.TP;
				}
				double income = this.secondAkv.PV - this.secondDeduction;
				if (this.secondIsSenior && income > TaxProcessor.GV)
				{
					// The excess over GV counts up to seniorLimit, and above MV the full limit
					// applies at once. If GV were 30000, income 32000 with a stored limit of 6000
					// gives excess 2000 and lowers the result by 300.
					double excess = income - TaxProcessor.GV;
					if (income > TaxProcessor.MV)
					{
						excess = this.seniorLimit;
					}
					if (excess > this.seniorLimit)
					{
						excess = this.seniorLimit;
					}
					result -= excess * 0.15;
				}
				// Same rule for the first return, using its own income row, deduction and flag.
				income = this.firstAkv.PV - this.firstDeduction;
				if (this.firstIsSenior && income > TaxProcessor.GV)
				{
					double excess = income - TaxProcessor.GV;
					if (income > TaxProcessor.MV)
					{
						excess = this.seniorLimit;
					}
					if (excess > this.seniorLimit)
					{
						excess = this.seniorLimit;
					}
					result -= excess * 0.15;
				}
				return result;
			}
		}

		private void RaiseProgress(int step)
		{
			// Invokes O only when a handler is attached.
			if (this.O != null)
			{
				this.O(this, step);
			}
		}

		/// <summary>
		/// Searches ratios of MP to XP, starting no higher than 0.5, for the largest result,
		/// narrowing the step tenfold each pass, then tunes the amount itself in 0.1 and 0.01
		/// steps. A candidate replaces the best only when strictly greater, so ties keep the
		/// earlier, higher candidate.
		/// </summary>
		public void MZ()
		{
			double ratio = 0.5;
			try
			{
				// Paired with the TZ calls in the finally block, which run even when a
				// recalculation throws.
				this.currentData.DZ();
				this.partnerData.DZ();
				int step = 0;
				base.Cursor = Cursors.WaitCursor;
				// Result at the stored amount, kept to decide at the end whether the search result
				// is used.
				double initialResult = this.CurrentResult;
				double initialAmount = this.currentIdv.MP;
				string initialDescription = this.currentIdv.FZ() ? "" : this.currentIdv.DP;
				this.currentIdv.DP = "Автоматично определяне";
				this.currentIdv.MP = this.currentIdv.XP * ratio;
				double bestResult = this.RecalculatedResult;
				double bestRatio = ratio;
				this.RaiseProgress(step++);
				// Coarse pass: with stepCount 20 the increment is 0.025 and candidates run 0.5,
				// 0.475 down to 0.025.
				double increment = ratio / (double)SB.stepCount;
				for (int i = 0; i < SB.stepCount; i++)
				{
					double candidate = ratio - increment * (double)i;
					this.currentIdv.MP = this.currentIdv.XP * candidate;
					if (bestResult < this.RecalculatedResult)
					{
						bestResult = this.CalculatedResult;
						bestRatio = candidate;
					}
					this.RaiseProgress(step++);
				}
				// Changes the static count for the remaining passes, for CZ and for later runs
				// until HandleLoad sets it back to 20.
				SB.stepCount = 10;
				// Ten candidates 0.01 apart, starting 0.05 above the best ratio and capped at 0.5:
				// best 0.3 tries 0.35, 0.34 down to 0.26.
				ratio = bestRatio + 0.05;
				if (ratio > 0.5)
				{
					ratio = 0.5;
				}
				increment = 0.1 / (double)SB.stepCount;
				for (int j = 0; j < SB.stepCount; j++)
				{
					double candidate = ratio - increment * (double)j;
					// Ends the pass as soon as a candidate falls below zero.
					if (candidate < 0.0)
					{
						break;
					}
					this.currentIdv.MP = this.currentIdv.XP * candidate;
					if (bestResult < this.RecalculatedResult)
					{
						bestResult = this.CalculatedResult;
						bestRatio = candidate;
					}
					this.RaiseProgress(step++);
				}
				int count = SB.stepCount;
				// Each later pass cuts offset and step tenfold: 0.005 and 0.001 here, then 0.0005
				// and 0.0001, then 0.00005 and 0.00001.
				ratio = bestRatio + 0.005;
				if (ratio > 0.5)
				{
					ratio = 0.5;
				}
				increment = 0.01 / (double)count;
				for (int k = 0; k < count; k++)
				{
					double candidate = ratio - increment * (double)k;
					if (candidate < 0.0)
					{
						break;
					}
					this.currentIdv.MP = this.currentIdv.XP * candidate;
					if (bestResult < this.RecalculatedResult)
					{
						bestResult = this.CalculatedResult;
						bestRatio = candidate;
					}
					this.RaiseProgress(step++);
				}
				count = SB.stepCount;
				ratio = bestRatio + 0.0005;
				if (ratio > 0.5)
				{
					ratio = 0.5;
				}
				increment = 0.001 / (double)count;
				for (int l = 0; l < count; l++)
				{
					double candidate = ratio - increment * (double)l;
					if (candidate < 0.0)
					{
						break;
					}
					this.currentIdv.MP = this.currentIdv.XP * candidate;
					if (bestResult < this.RecalculatedResult)
					{
						bestResult = this.CalculatedResult;
						bestRatio = candidate;
					}
					this.RaiseProgress(step++);
				}
				count = SB.stepCount;
				ratio = bestRatio + 5E-05;
				if (ratio > 0.5)
				{
					ratio = 0.5;
				}
				increment = 0.0001 / (double)count;
				for (int m = 0; m < count; m++)
				{
					double candidate = ratio - increment * (double)m;
					if (candidate < 0.0)
					{
						break;
					}
					this.currentIdv.MP = this.currentIdv.XP * candidate;
					if (bestResult < this.RecalculatedResult)
					{
						bestResult = this.CalculatedResult;
						bestRatio = candidate;
					}
					this.RaiseProgress(step++);
				}
				count = SB.stepCount;
				ratio = bestRatio + 5E-06;
				if (ratio > 0.5)
				{
					ratio = 0.5;
				}
				increment = 1E-05 / (double)count;
				for (int n = 0; n < count; n++)
				{
					double candidate = ratio - increment * (double)n;
					if (candidate < 0.0)
					{
						break;
					}
					this.currentIdv.MP = this.currentIdv.XP * candidate;
					if (bestResult < this.RecalculatedResult)
					{
						bestResult = this.CalculatedResult;
						bestRatio = candidate;
					}
					this.RaiseProgress(step++);
				}
				double bestAmount = this.currentIdv.MP;
				// From here the amount moves directly: truncated toward zero, then raised by 0.1
				// per step for count steps, so 123.45 becomes 123 and tries 123.1 to 124.0.
				this.currentIdv.MP = (double)((int)this.currentIdv.MP);
				for (int i = 0; i < count; i++)
				{
					this.currentIdv.MP += 0.1;
					if (bestResult < this.RecalculatedResult)
					{
						bestResult = this.CalculatedResult;
						bestAmount = this.currentIdv.MP;
					}
					this.RaiseProgress(step++);
				}
				this.currentIdv.MP = bestAmount;
				bestAmount = this.currentIdv.MP;
				// Final pass of count * 2 steps of 0.01 starting 0.1 below the best amount: best
				// 123.5 tries 123.41 to 123.60.
				this.currentIdv.MP = this.currentIdv.MP - 0.1;
				for (int j = 0; j < count * 2; j++)
				{
					this.currentIdv.MP += 0.01;
					if (bestResult < this.RecalculatedResult)
					{
						bestResult = this.CalculatedResult;
						bestAmount = this.currentIdv.MP;
					}
					this.RaiseProgress(step++);
				}
				this.currentIdv.MP = bestAmount;
				bestRatio = bestAmount / this.currentIdv.XP;
				// Recalculates at the chosen amount so the comparison below uses fresh rows.
				bestResult = this.CurrentResult;
				// The search result stays only if it beats the starting result by at least 0.05;
				// starting 1000.00 against 1000.03 brings back the stored amount and description.
				if (initialResult > bestResult - 0.05)
				{
					this.currentIdv.MP = initialAmount;
					this.currentIdv.DP = initialDescription;
					bestRatio = initialAmount / this.currentIdv.XP;
				}
				// Recalculates and displays at the chosen amount, records it in lastAmount, then
				// restores the load-time values in the row.
				this.ShowCalculatedValues();
				// The slider is held to its Maximum of 50 and truncated, while the label shows the
				// unrounded percent.
				this.trDebit.Value = (int)Math.Min(bestRatio * 100.0, this.trDebit.Maximum);
				this.lblAccum.Text = this.FormatNumber(bestRatio * 100.0) + "%";
			}
			finally
			{
				this.currentData.TZ();
				this.partnerData.TZ();
				base.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Writes lastAmount and the fixed description into both T1032 rows; TZ puts the load-time
		/// values back.
		/// </summary>
		public void DZ()
		{
			this.currentIdv.DP = "Автоматично определяне";
			this.currentIdv.MP = this.lastAmount;
			this.partnerIdv.DP = "Автоматично определяне";
			this.partnerIdv.MP = this.lastAmount;
		}

		public void TZ()
		{
			this.currentIdv.DP = this.originalDescription;
			this.currentIdv.MP = this.originalAmount;
			this.partnerIdv.DP = this.originalDescription;
			this.partnerIdv.MP = this.originalAmount;
		}

		/// <summary>
		/// Makes lastAmount the new baseline in both rows and in the original fields, so later
		/// restores return to it, then resets the display.
		/// </summary>
		public void KZ()
		{
			this.currentIdv.DP = (this.partnerIdv.DP = "Автоматично определяне");
			this.originalDescription = "Автоматично определяне";
			this.currentIdv.MP = (this.partnerIdv.MP = this.lastAmount);
			this.originalAmount = this.lastAmount;
			this.ShowInitialValues();
		}

		/// <summary>
		/// Zero shows as a dash; otherwise up to five decimals without grouping and with trailing
		/// zeros dropped, in the current culture, so 0.123456 gives 0.12346.
		/// </summary>
		private string FormatNumber(double value)
		{
			if (value == 0.0)
			{
				return "-";
			}
			return string.Format("{0:####0.#####}", value);
		}

		private void cbZZD_CheckedChanged(object sender, EventArgs e)
		{
			this.trDebit.Enabled = this.cbZZD.Checked;
			this.gbLev.Enabled = this.cbZZD.Checked;
			this.gbVAT.Enabled = this.cbZZD.Checked;
			// The message box appears only when WP truncates to zero, as 0.7 does.
			if ((int)this.currentIdv.WP != (int)this.currentIdv.WP || (int)this.currentIdv.WP == 0)
			{
				MessageBox.Show(TaxEngineNLS.L(MSGID.PP), "СТУДИО Счетоводна къща" + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Refreshes the amount boxes and trDebit from the current rows; when XP truncates to zero
		/// the slider goes to 50.
		/// </summary>
		private void ShowValues()
		{
			this.txtDebit1.Text = this.FormatNumber(this.currentIdv.MP);
			this.txtLev1.Text = this.FormatNumber(this.currentFrv.KP);
			this.txtRLevD.Text = this.FormatNumber(this.currentFrv.TP);
			this.txtDebit.Text = this.FormatNumber(this.partnerIdv.MP);
			this.txtVAT1.Text = this.FormatNumber(this.partnerFrv.KP);
			this.txtRVATD.Text = this.FormatNumber(this.partnerFrv.TP);
			double value = 50.0;
			if ((int)this.currentIdv.XP != 0)
			{
				value = this.currentIdv.MP / this.currentIdv.XP * 100.0;
			}
			this.trDebit.Value = (int)value;
		}

		/// <summary>
		/// On release, turns the slider percent into a trial amount (30 with XP 2000 gives 600) and
		/// shows its recalculated effect; the row returns to its load-time amount inside
		/// ShowCalculatedValues.
		/// </summary>
		private void trDebit_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				base.Cursor = Cursors.WaitCursor;
				this.lblAccum.Text = Convert.ToString(this.trDebit.Value) + "%";
				this.currentIdv.DP = "Автоматично определяне";
				this.currentIdv.MP = this.currentIdv.XP * ((double)this.trDebit.Value / 100.0);
				this.ShowCalculatedValues();
			}
			finally
			{
				base.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Replaces captions with fixed texts, including gbLev and gbVAT, so the names set in
		/// HandleLoad do not remain for French.
		/// </summary>
		private void LocalizeTexts()
		{
			this.gbBase.Text = "Лихви по ЗЗД";
			this.lblRate.Text = "Лихвен процент";
			this.lblAmount.Text = "Междинно данъчно основание";
			this.lblDDSP.Text = "Преизчислен данък";
			this.lblAmntDiv.Text = "Данъчно основание за данък дивидент";
			this.lblDiv.Text = "Преизчислен данък за данък дивидент";
			this.gbVAT.Text = "Във валута";
			this.lblDiffLev.Text = (this.lblDiffVAT.Text = "Разлика за прилагане на лихва");
			this.lblRLev.Text = (this.lblRVAT.Text = "Оборот без ДДС");
			this.lblLev1.Text = (this.lblVAT1.Text = "ДДС");
			this.lblDebit1.Text = (this.lblDebit.Text = "Оборот за облагане");
			this.lblAkt2.Text = (this.lblAkt.Text = "Оборот за облагане след разделяне");
			this.lblAkt1.Text = (this.lblAkt1Vat.Text = "Лихва по ЗЗД");
			this.lblDebitPerc.Text = "Междинна лихва по ЗЗД";
			this.gbLev.Text = "В лева";
			this.cbZZD.Text = "Разделяне на задълженията";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Both sliders run to 50 and start at 50, trZZD stays disabled, and the Load, trDebit
		/// MouseUp and cbZZD CheckedChanged handlers are attached here.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbBase = new GroupBox();
			this.lblIn = new Label();
			this.lblRate = new Label();
			this.txtAmount = new TextBox();
			this.lblAmount = new Label();
			this.txtDDSP = new TextBox();
			this.lblDDSP = new Label();
			this.txtAmntDiv = new TextBox();
			this.lblAmntDiv = new Label();
			this.lblDiv = new Label();
			this.gbVAT = new GroupBox();
			this.lblDiffVAT = new Label();
			this.txtDiffVAT = new TextBox();
			this.txtVAT = new TextBox();
			this.txtRVATD = new TextBox();
			this.lblRVAT = new Label();
			this.txtOVAT = new TextBox();
			this.txtVAT1 = new TextBox();
			this.lblVAT1 = new Label();
			this.lblDebit = new Label();
			this.lblAkt = new Label();
			this.txtDebit = new TextBox();
			this.txtAkt = new TextBox();
			this.lblAkt1Vat = new Label();
			this.lblAccum = new Label();
			this.lblDebitPerc = new Label();
			this.trDebit = new TrackBar();
			this.gbLev = new GroupBox();
			this.txtDiffLev = new TextBox();
			this.lblDiffLev = new Label();
			this.txtLev = new TextBox();
			this.txtRLevD = new TextBox();
			this.lblRLev = new Label();
			this.txtOLev = new TextBox();
			this.txtLev1 = new TextBox();
			this.lblLev1 = new Label();
			this.lblDebit1 = new Label();
			this.lblAkt2 = new Label();
			this.txtDebit1 = new TextBox();
			this.txtAkt2 = new TextBox();
			this.lblAkt1 = new Label();
			this.trZZD = new TrackBar();
			this.cbZZD = new CheckBox();
			this.gbBase.SuspendLayout();
			this.gbVAT.SuspendLayout();
			this.trDebit.BeginInit();
			this.gbLev.SuspendLayout();
			this.trZZD.BeginInit();
			base.SuspendLayout();
			this.gbBase.Controls.Add(this.lblIn);
			this.gbBase.Controls.Add(this.lblRate);
			this.gbBase.Controls.Add(this.txtAmount);
			this.gbBase.Controls.Add(this.lblAmount);
			this.gbBase.Controls.Add(this.txtDDSP);
			this.gbBase.Controls.Add(this.lblDDSP);
			this.gbBase.Controls.Add(this.txtAmntDiv);
			this.gbBase.Controls.Add(this.lblAmntDiv);
			this.gbBase.Controls.Add(this.lblDiv);
			this.gbBase.Controls.Add(this.gbVAT);
			this.gbBase.Controls.Add(this.lblAccum);
			this.gbBase.Controls.Add(this.lblDebitPerc);
			this.gbBase.Controls.Add(this.trDebit);
			this.gbBase.Controls.Add(this.gbLev);
			this.gbBase.Controls.Add(this.trZZD);
			this.gbBase.Controls.Add(this.cbZZD);
			this.gbBase.FlatStyle = FlatStyle.System;
			this.gbBase.ForeColor = SystemColors.WindowText;
			this.gbBase.Location = new Point(3, 3);
			this.gbBase.Name = "gbBase";
			this.gbBase.Size = new Size(404, 319);
			this.gbBase.TabIndex = 0;
			this.gbBase.TabStop = false;
			this.gbBase.Text = "Âëèÿíèå íà ëèõâèòå ïî ×ÇÇ";
			this.lblIn.AutoSize = true;
			this.lblIn.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblIn.Location = new Point(6, 52);
			this.lblIn.Name = "lblIn";
			this.lblIn.Size = new Size(34, 13);
			this.lblIn.TabIndex = 7;
			this.lblIn.Text = "label1";
			this.lblRate.AutoSize = true;
			this.lblRate.Location = new Point(5, 39);
			this.lblRate.Name = "lblRate";
			this.lblRate.Size = new Size(41, 13);
			this.lblRate.TabIndex = 5;
			this.lblRate.Text = "lblRate";
			this.txtAmount.BackColor = SystemColors.Window;
			this.txtAmount.BorderStyle = BorderStyle.FixedSingle;
			this.txtAmount.Location = new Point(303, 291);
			this.txtAmount.Name = "txtAmount";
			this.txtAmount.ReadOnly = true;
			this.txtAmount.Size = new Size(95, 20);
			this.txtAmount.TabIndex = 27;
			this.txtAmount.TextAlign = HorizontalAlignment.Right;
			this.lblAmount.Location = new Point(147, 294);
			this.lblAmount.Name = "lblAmount";
			this.lblAmount.Size = new Size(153, 13);
			this.lblAmount.TabIndex = 26;
			this.lblAmount.Text = "label1";
			this.lblAmount.TextAlign = ContentAlignment.MiddleRight;
			this.txtDDSP.BackColor = SystemColors.Window;
			this.txtDDSP.BorderStyle = BorderStyle.FixedSingle;
			this.txtDDSP.Location = new Point(303, 269);
			this.txtDDSP.Name = "txtDDSP";
			this.txtDDSP.ReadOnly = true;
			this.txtDDSP.Size = new Size(95, 20);
			this.txtDDSP.TabIndex = 25;
			this.txtDDSP.TextAlign = HorizontalAlignment.Right;
			this.lblDDSP.Location = new Point(147, 272);
			this.lblDDSP.Name = "lblDDSP";
			this.lblDDSP.Size = new Size(153, 13);
			this.lblDDSP.TabIndex = 24;
			this.lblDDSP.Text = "label1";
			this.lblDDSP.TextAlign = ContentAlignment.MiddleRight;
			this.txtAmntDiv.BackColor = SystemColors.Window;
			this.txtAmntDiv.BorderStyle = BorderStyle.FixedSingle;
			this.txtAmntDiv.Location = new Point(303, 246);
			this.txtAmntDiv.Name = "txtAmntDiv";
			this.txtAmntDiv.ReadOnly = true;
			this.txtAmntDiv.Size = new Size(95, 20);
			this.txtAmntDiv.TabIndex = 23;
			this.txtAmntDiv.TextAlign = HorizontalAlignment.Right;
			this.lblAmntDiv.Location = new Point(158, 249);
			this.lblAmntDiv.Name = "lblAmntDiv";
			this.lblAmntDiv.Size = new Size(142, 13);
			this.lblAmntDiv.TabIndex = 22;
			this.lblAmntDiv.Text = "label1";
			this.lblAmntDiv.TextAlign = ContentAlignment.MiddleRight;
			this.lblDiv.AutoSize = true;
			this.lblDiv.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblDiv.Location = new Point(6, 249);
			this.lblDiv.Name = "lblDiv";
			this.lblDiv.Size = new Size(143, 13);
			this.lblDiv.TabIndex = 21;
			this.lblDiv.Text = "Дивидент при разделяне";
			this.gbVAT.Controls.Add(this.lblDiffVAT);
			this.gbVAT.Controls.Add(this.txtDiffVAT);
			this.gbVAT.Controls.Add(this.txtVAT);
			this.gbVAT.Controls.Add(this.txtRVATD);
			this.gbVAT.Controls.Add(this.lblRVAT);
			this.gbVAT.Controls.Add(this.txtOVAT);
			this.gbVAT.Controls.Add(this.txtVAT1);
			this.gbVAT.Controls.Add(this.lblVAT1);
			this.gbVAT.Controls.Add(this.lblDebit);
			this.gbVAT.Controls.Add(this.lblAkt);
			this.gbVAT.Controls.Add(this.txtDebit);
			this.gbVAT.Controls.Add(this.txtAkt);
			this.gbVAT.Controls.Add(this.lblAkt1Vat);
			this.gbVAT.Location = new Point(203, 116);
			this.gbVAT.Name = "gbVAT";
			this.gbVAT.Size = new Size(195, 130);
			this.gbVAT.TabIndex = 20;
			this.gbVAT.TabStop = false;
			this.gbVAT.Text = "boxVAT";
			this.lblDiffVAT.Location = new Point(6, 106);
			this.lblDiffVAT.Name = "lblDiffVAT";
			this.lblDiffVAT.Size = new Size(108, 13);
			this.lblDiffVAT.TabIndex = 20;
			this.lblDiffVAT.Text = "label1";
			this.lblDiffVAT.TextAlign = ContentAlignment.MiddleRight;
			this.txtDiffVAT.BackColor = SystemColors.Window;
			this.txtDiffVAT.BorderStyle = BorderStyle.FixedSingle;
			this.txtDiffVAT.Location = new Point(120, 103);
			this.txtDiffVAT.Name = "txtDiffVAT";
			this.txtDiffVAT.ReadOnly = true;
			this.txtDiffVAT.Size = new Size(68, 20);
			this.txtDiffVAT.TabIndex = 19;
			this.txtDiffVAT.TextAlign = HorizontalAlignment.Right;
			this.txtVAT.BackColor = SystemColors.Window;
			this.txtVAT.BorderStyle = BorderStyle.FixedSingle;
			this.txtVAT.Location = new Point(121, 82);
			this.txtVAT.Name = "txtVAT";
			this.txtVAT.ReadOnly = true;
			this.txtVAT.Size = new Size(68, 20);
			this.txtVAT.TabIndex = 16;
			this.txtVAT.TextAlign = HorizontalAlignment.Right;
			this.txtRVATD.BackColor = SystemColors.Window;
			this.txtRVATD.BorderStyle = BorderStyle.FixedSingle;
			this.txtRVATD.Location = new Point(52, 82);
			this.txtRVATD.Name = "txtRVATD";
			this.txtRVATD.ReadOnly = true;
			this.txtRVATD.Size = new Size(68, 20);
			this.txtRVATD.TabIndex = 15;
			this.txtRVATD.TextAlign = HorizontalAlignment.Right;
			this.lblRVAT.AutoSize = true;
			this.lblRVAT.Location = new Point(6, 84);
			this.lblRVAT.Name = "lblRVAT";
			this.lblRVAT.Size = new Size(40, 13);
			this.lblRVAT.TabIndex = 14;
			this.lblRVAT.Text = "label1";
			this.txtOVAT.BackColor = SystemColors.Window;
			this.txtOVAT.BorderStyle = BorderStyle.FixedSingle;
			this.txtOVAT.Location = new Point(121, 61);
			this.txtOVAT.Name = "txtOVAT";
			this.txtOVAT.ReadOnly = true;
			this.txtOVAT.Size = new Size(68, 20);
			this.txtOVAT.TabIndex = 13;
			this.txtOVAT.TextAlign = HorizontalAlignment.Right;
			this.txtVAT1.BackColor = SystemColors.Window;
			this.txtVAT1.BorderStyle = BorderStyle.FixedSingle;
			this.txtVAT1.Location = new Point(52, 61);
			this.txtVAT1.Name = "txtVAT1";
			this.txtVAT1.ReadOnly = true;
			this.txtVAT1.Size = new Size(68, 20);
			this.txtVAT1.TabIndex = 12;
			this.txtVAT1.TextAlign = HorizontalAlignment.Right;
			this.lblVAT1.AutoSize = true;
			this.lblVAT1.Location = new Point(6, 64);
			this.lblVAT1.Name = "lblVAT1";
			this.lblVAT1.Size = new Size(45, 13);
			this.lblVAT1.TabIndex = 11;
			this.lblVAT1.Text = "VAT 1:";
			this.lblDebit.AutoSize = true;
			this.lblDebit.Location = new Point(138, 16);
			this.lblDebit.Name = "lblDebit";
			this.lblDebit.Size = new Size(42, 13);
			this.lblDebit.TabIndex = 10;
			this.lblDebit.Text = "Debit";
			this.lblAkt.AutoSize = true;
			this.lblAkt.Location = new Point(60, 16);
			this.lblAkt.Name = "lblAkt";
			this.lblAkt.Size = new Size(50, 13);
			this.lblAkt.TabIndex = 9;
			this.lblAkt.Text = "Акт.";
			this.txtDebit.BackColor = SystemColors.Window;
			this.txtDebit.BorderStyle = BorderStyle.FixedSingle;
			this.txtDebit.Location = new Point(121, 38);
			this.txtDebit.Name = "txtDebit";
			this.txtDebit.ReadOnly = true;
			this.txtDebit.Size = new Size(68, 20);
			this.txtDebit.TabIndex = 8;
			this.txtDebit.TextAlign = HorizontalAlignment.Right;
			this.txtAkt.BackColor = SystemColors.Window;
			this.txtAkt.BorderStyle = BorderStyle.FixedSingle;
			this.txtAkt.Location = new Point(52, 38);
			this.txtAkt.Name = "txtAkt";
			this.txtAkt.ReadOnly = true;
			this.txtAkt.Size = new Size(68, 20);
			this.txtAkt.TabIndex = 7;
			this.txtAkt.TextAlign = HorizontalAlignment.Right;
			this.lblAkt1Vat.AutoSize = true;
			this.lblAkt1Vat.Location = new Point(6, 41);
			this.lblAkt1Vat.Name = "lblAkt1";
			this.lblAkt1Vat.Size = new Size(40, 13);
			this.lblAkt1Vat.TabIndex = 6;
			this.lblAkt1Vat.Text = "Акт. 1:";
			this.lblAccum.AutoSize = true;
			this.lblAccum.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblAccum.Location = new Point(6, 92);
			this.lblAccum.Name = "lblAccum";
			this.lblAccum.Size = new Size(34, 13);
			this.lblAccum.TabIndex = 8;
			this.lblAccum.Text = "label1";
			this.lblDebitPerc.AutoSize = true;
			this.lblDebitPerc.Location = new Point(3, 79);
			this.lblDebitPerc.Name = "lblDebitPerc";
			this.lblDebitPerc.Size = new Size(32, 13);
			this.lblDebitPerc.TabIndex = 6;
			this.lblDebitPerc.Text = "label1";
			this.trDebit.AutoSize = false;
			this.trDebit.BackColor = SystemColors.InactiveCaptionText;
			this.trDebit.Location = new Point(52, 79);
			this.trDebit.Maximum = 50;
			this.trDebit.Name = "trDebit";
			this.trDebit.Size = new Size(346, 31);
			this.trDebit.TabIndex = 4;
			this.trDebit.TickStyle = TickStyle.TopLeft;
			this.trDebit.Value = 50;
			this.trDebit.MouseUp += this.trDebit_MouseUp;
			this.gbLev.Controls.Add(this.txtDiffLev);
			this.gbLev.Controls.Add(this.lblDiffLev);
			this.gbLev.Controls.Add(this.txtLev);
			this.gbLev.Controls.Add(this.txtRLevD);
			this.gbLev.Controls.Add(this.lblRLev);
			this.gbLev.Controls.Add(this.txtOLev);
			this.gbLev.Controls.Add(this.txtLev1);
			this.gbLev.Controls.Add(this.lblLev1);
			this.gbLev.Controls.Add(this.lblDebit1);
			this.gbLev.Controls.Add(this.lblAkt2);
			this.gbLev.Controls.Add(this.txtDebit1);
			this.gbLev.Controls.Add(this.txtAkt2);
			this.gbLev.Controls.Add(this.lblAkt1);
			this.gbLev.Location = new Point(6, 116);
			this.gbLev.Name = "gbLev";
			this.gbLev.Size = new Size(195, 130);
			this.gbLev.TabIndex = 3;
			this.gbLev.TabStop = false;
			this.gbLev.Text = "boxLev";
			this.txtDiffLev.BackColor = SystemColors.Window;
			this.txtDiffLev.BorderStyle = BorderStyle.FixedSingle;
			this.txtDiffLev.Location = new Point(120, 103);
			this.txtDiffLev.Name = "txtDiffLev";
			this.txtDiffLev.ReadOnly = true;
			this.txtDiffLev.Size = new Size(68, 20);
			this.txtDiffLev.TabIndex = 19;
			this.txtDiffLev.TextAlign = HorizontalAlignment.Right;
			this.lblDiffLev.Location = new Point(6, 106);
			this.lblDiffLev.Name = "lblDiffLev";
			this.lblDiffLev.Size = new Size(108, 13);
			this.lblDiffLev.TabIndex = 17;
			this.lblDiffLev.Text = "label1";
			this.lblDiffLev.TextAlign = ContentAlignment.MiddleRight;
			this.txtLev.BackColor = SystemColors.Window;
			this.txtLev.BorderStyle = BorderStyle.FixedSingle;
			this.txtLev.Location = new Point(121, 82);
			this.txtLev.Name = "txtLev";
			this.txtLev.ReadOnly = true;
			this.txtLev.Size = new Size(68, 20);
			this.txtLev.TabIndex = 16;
			this.txtLev.TextAlign = HorizontalAlignment.Right;
			this.txtRLevD.BackColor = SystemColors.Window;
			this.txtRLevD.BorderStyle = BorderStyle.FixedSingle;
			this.txtRLevD.Location = new Point(52, 82);
			this.txtRLevD.Name = "txtRLevD";
			this.txtRLevD.ReadOnly = true;
			this.txtRLevD.Size = new Size(68, 20);
			this.txtRLevD.TabIndex = 15;
			this.txtRLevD.TextAlign = HorizontalAlignment.Right;
			this.lblRLev.AutoSize = true;
			this.lblRLev.Location = new Point(6, 84);
			this.lblRLev.Name = "lblRLev";
			this.lblRLev.Size = new Size(40, 13);
			this.lblRLev.TabIndex = 14;
			this.lblRLev.Text = "label1";
			this.txtOLev.BackColor = SystemColors.Window;
			this.txtOLev.BorderStyle = BorderStyle.FixedSingle;
			this.txtOLev.Location = new Point(121, 61);
			this.txtOLev.Name = "txtOLev";
			this.txtOLev.ReadOnly = true;
			this.txtOLev.Size = new Size(68, 20);
			this.txtOLev.TabIndex = 13;
			this.txtOLev.TextAlign = HorizontalAlignment.Right;
			this.txtLev1.BackColor = SystemColors.Window;
			this.txtLev1.BorderStyle = BorderStyle.FixedSingle;
			this.txtLev1.Location = new Point(52, 61);
			this.txtLev1.Name = "txtLev1";
			this.txtLev1.ReadOnly = true;
			this.txtLev1.Size = new Size(68, 20);
			this.txtLev1.TabIndex = 12;
			this.txtLev1.TextAlign = HorizontalAlignment.Right;
			this.lblLev1.AutoSize = true;
			this.lblLev1.Location = new Point(6, 64);
			this.lblLev1.Name = "lblLev1";
			this.lblLev1.Size = new Size(45, 13);
			this.lblLev1.TabIndex = 11;
			this.lblLev1.Text = "VAT 1:";
			this.lblDebit1.AutoSize = true;
			this.lblDebit1.Location = new Point(138, 16);
			this.lblDebit1.Name = "lblDebit1";
			this.lblDebit1.Size = new Size(42, 13);
			this.lblDebit1.TabIndex = 10;
			this.lblDebit1.Text = "Debit";
			this.lblAkt2.AutoSize = true;
			this.lblAkt2.Location = new Point(60, 16);
			this.lblAkt2.Name = "lblAkt2";
			this.lblAkt2.Size = new Size(50, 13);
			this.lblAkt2.TabIndex = 9;
			this.lblAkt2.Text = "Акт.";
			this.txtDebit1.BackColor = SystemColors.Window;
			this.txtDebit1.BorderStyle = BorderStyle.FixedSingle;
			this.txtDebit1.Location = new Point(121, 38);
			this.txtDebit1.Name = "txtDebit1";
			this.txtDebit1.ReadOnly = true;
			this.txtDebit1.Size = new Size(68, 20);
			this.txtDebit1.TabIndex = 8;
			this.txtDebit1.TextAlign = HorizontalAlignment.Right;
			this.txtAkt2.BackColor = SystemColors.Window;
			this.txtAkt2.BorderStyle = BorderStyle.FixedSingle;
			this.txtAkt2.Location = new Point(52, 38);
			this.txtAkt2.Name = "txtAkt2";
			this.txtAkt2.ReadOnly = true;
			this.txtAkt2.Size = new Size(68, 20);
			this.txtAkt2.TabIndex = 7;
			this.txtAkt2.TextAlign = HorizontalAlignment.Right;
			this.lblAkt1.AutoSize = true;
			this.lblAkt1.Location = new Point(6, 41);
			this.lblAkt1.Name = "lblAkt1";
			this.lblAkt1.Size = new Size(40, 13);
			this.lblAkt1.TabIndex = 6;
			this.lblAkt1.Text = "Акт. 1:";
			this.trZZD.AutoSize = false;
			this.trZZD.BackColor = SystemColors.InactiveCaptionText;
			this.trZZD.Enabled = false;
			this.trZZD.Location = new Point(52, 42);
			this.trZZD.Maximum = 50;
			this.trZZD.Name = "trZZD";
			this.trZZD.Size = new Size(346, 31);
			this.trZZD.TabIndex = 2;
			this.trZZD.TickStyle = TickStyle.TopLeft;
			this.trZZD.Value = 50;
			this.cbZZD.AutoSize = true;
			this.cbZZD.BackColor = Color.FromArgb(255, 247, 135);
			this.cbZZD.ForeColor = SystemColors.WindowText;
			this.cbZZD.Location = new Point(6, 19);
			this.cbZZD.Name = "cbZZD";
			this.cbZZD.Size = new Size(374, 17);
			this.cbZZD.TabIndex = 0;
			this.cbZZD.Text = "Разделяне на задълженията към получателя на дохода";
			this.cbZZD.UseVisualStyleBackColor = false;
			this.cbZZD.CheckedChanged += this.cbZZD_CheckedChanged;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.gbBase);
			base.Name = "ucivZZD";
			base.Size = new Size(410, 330);
			base.Load += this.HandleLoad;
			this.gbBase.ResumeLayout(false);
			this.gbBase.PerformLayout();
			this.gbVAT.ResumeLayout(false);
			this.gbVAT.PerformLayout();
			this.trDebit.EndInit();
			this.gbLev.ResumeLayout(false);
			this.gbLev.PerformLayout();
			this.trZZD.EndInit();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Row 0 of the current return's T1032 table; its MP and DP are overwritten by every trial
		/// and restored afterwards.
		/// </summary>
		private TaxDataRep.T1032Row currentIdv;

		private TaxDataRep.T1032Row partnerIdv;

		private TaxDataRep.UserTaxResultRow currentFrv;

		private TaxDataRep.UserTaxResultRow partnerFrv;

		/// <summary>
		/// KP minus TP captured at load, never updated by trials.
		/// </summary>
		private double currentBalance;

		private double partnerBalance;

		private string originalDescription;

		private double originalAmount;

		/// <summary>
		/// Last amount shown by ShowCalculatedValues, used by DZ and KZ.
		/// </summary>
		private double lastAmount;

		private TaxEngineManager currentData;

		private TaxEngineManager partnerData;

		/// <summary>
		/// Which return is first or second follows the LSp flag read in HandleLoad.
		/// </summary>
		private TaxEngineManager firstData;

		private TaxEngineManager secondData;

		private TaxDataRep.UserNetIncomeRow firstAkv;

		private TaxDataRep.UserNetIncomeRow secondAkv;

		private double secondDeduction;

		private double firstDeduction;

		private bool firstIsSenior;

		private bool secondIsSenior;

		/// <summary>
		/// Held already divided by 0.15; see HandleLoad.
		/// </summary>
		private double seniorLimit;

		private IContainer components;

		private GroupBox gbBase;

		private CheckBox cbZZD;

		private TrackBar trZZD;

		private GroupBox gbLev;

		private Label lblAccum;

		private Label lblDebitPerc;

		private Label lblRate;

		private TrackBar trDebit;

		private Label lblIn;

		private TextBox txtDebit1;

		private TextBox txtAkt2;

		private Label lblAkt1;

		private Label lblRLev;

		private TextBox txtOLev;

		private TextBox txtLev1;

		private Label lblLev1;

		private Label lblDebit1;

		private Label lblAkt2;

		private GroupBox gbVAT;

		private TextBox txtDiffVAT;

		private TextBox txtVAT;

		private TextBox txtRVATD;

		private Label lblRVAT;

		private TextBox txtOVAT;

		private TextBox txtVAT1;

		private Label lblVAT1;

		private Label lblDebit;

		private Label lblAkt;

		private TextBox txtDebit;

		private TextBox txtAkt;

		private Label lblAkt1Vat;

		private TextBox txtDiffLev;

		private Label lblDiffLev;

		private TextBox txtLev;

		private TextBox txtRLevD;

		private Label lblAmntDiv;

		private Label lblDiv;

		private TextBox txtAmount;

		private Label lblAmount;

		private TextBox txtDDSP;

		private Label lblDDSP;

		private TextBox txtAmntDiv;

		private Label lblDiffVAT;

		/// <summary>
		/// Static, so shared by every instance of the control: 50 at start, 20 after each load, 10
		/// after MZ.
		/// </summary>
		private static int stepCount = 50;
	}
}
