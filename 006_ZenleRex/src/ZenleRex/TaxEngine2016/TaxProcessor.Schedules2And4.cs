using System;
using System.Data;
using System.Resources;
using System.Text;
using System.Xml.Serialization;
using System.Management;

namespace ZenleRex.TaxEngine {
	public abstract partial class TaxProcessor : T5013ProcessorBase {
		private void InitSchedule2FromSp(TaxDataRep.UserSchedule2Row row, bool setFromSp) {
			if (setFromSp && !IsChecked(row, "Clear")) {
				double num = 1;
				if (this.engMgr.IsBankrupt) {
					float prorateBankRuptFactor = this.ProrateBankRuptFactor;
				} else {
					num = (double)this.ProrateFactor;
				}

				row.Line1 = DolMultiply(this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFedWorkSheet, "Line301_6S"), num);
				row.Line2 = this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line314");
				row.Line3 = this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line316");
				row.L361 = DolMultiply(this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line367"), num);
				if (this.spouseEngMgr.GetString(this.spouseEngMgr.DataCache.UserSchedule11, "Line24_1").Equals("Y")) {
					row.Line4 = this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserSchedule11, "Line24");
				} else {
					row.Line4 = 0;
				}

				double num2 = this.spouseEngMgr.GetValue("UserTaxableIncome", "Line260");
				if (num2 > this.userFederalTax.Line3_2) {
					num2 = DolMultiply(this.spouseEngMgr.GetValue("UserFederalTax", "Line8"), 6.666666666666667);
				}

				row.Line6 = num2;
				row.Line7 = this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line300") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line308") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line310") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line312") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line317") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line362") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line395") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line363") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line364_1") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line369") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line398") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line370") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line313") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserSchedule11, "Line17") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.RC269, "L5120");
				if (this._IsQuebecReturn) {
					row.Line7 += this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line375") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line376") + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line378");
				}
			} else {
				row.Line1 = 0;
				row.Line2 = 0;
				row.Line3 = 0;
				row.Line4 = 0;
				row.Line6 = 0;
				row.Line7 = 0;
				row.L361 = 0;
			}
		}

		/// <summary>
		/// Reads Line9 of the PS2 table for this return; virtual so a derived processor can supply
		/// another source.
		/// </summary>
		protected virtual double L5864 {
			get {
				return this.GetValue(this.engMgr.DataCache.PS2, "Line9");
			}
		}
		/// <summary>
		/// Processes the Schedule 2 row at rowId and does nothing when that row is missing or not a
		/// UserSchedule2Row. Only linked returns are refreshed from the spouse before the checks,
		/// so an unlinked return keeps the entered values.
		/// </summary>
		private void ProcessSchedule2() {
			TaxDataRep.UserSchedule2Row userSchedule2Row = this.engMgr.DataCache.UserSchedule2.Rows[this.rowId] as TaxDataRep.UserSchedule2Row;
			if (userSchedule2Row == null) {
				return;
			}
			if (this.engMgr.IsLinkedReturns) {
				this.InitSchedule2FromSp(userSchedule2Row, true);
			}

			this.DoProcessSchedule2(userSchedule2Row);
		}
		/// <summary>
		/// True when spouse transfers must be blocked: IsMariedNo5522 is false, F5773 is false, and
		/// it is not the case that marital status is "3" with Netfile L5522_1 equal to "Yes".
		/// Status "3" with "Yes" therefore allows transfers.
		/// </summary>
		private bool PreventSpouseTransfers {
			get {
				return !this.IsMariedNo5522 && (!this.userInfo.MaritalStatus.Equals("3") || !this.GetString(this.Netfile, "L5522_1").Equals("Yes")) && !this.F5773;
			}
		}

		private void DoProcessSchedule2(TaxDataRep.UserSchedule2Row row) {
			// Skipped while the engine is loading, so stored values survive a load even when
			// transfers are blocked.
			if (this.PreventSpouseTransfers && !this.engMgr.Loading) {
				this.userInfo.SpouceUCCB = 0;
				this.userInfo.SpouceUCCR = 0;
				if (this.Nzero(row.Line9)) {
					TaxDataRep.UserSchedule2Row userSchedule2Row = row;
					double num = 0;
					row.Line8 = num;
					row.Line9 = num;
					userSchedule2Row.Line5 = num;
				}

				if (this.Nzero(row.Line1 + row.Line2 + row.Line3 + row.Line4) || this.Nzero(row.Line6 + row.Line7)) {
					string msgparm = "federal schedule 2";
					if (TaxEngineNLS.IsFrensh) {
						msgparm = "annexe 2 federale";
					}

					if (this.ProcessingTableName.Equals("UserSchedule2")) {
						this.engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.NotMarried, msgparm);
					}

					// Notification is forced on during the reset so the in-memory database raises
					// these changes, then restored to its earlier setting.
					bool enableInMemDbNotification = this.engMgr.EnableInMemDbNotification;
					this.engMgr.EnableInMemDbNotification = true;
					TaxDataRep.UserSchedule2Row userSchedule2Row2 = row;
					TaxDataRep.UserSchedule2Row userSchedule2Row3 = row;
					TaxDataRep.UserSchedule2Row userSchedule2Row4 = row;
					TaxDataRep.UserSchedule2Row userSchedule2Row5 = row;
					double num = 0;
					row.Line6 = num;
					row.Line7 = num;
					userSchedule2Row5.Line4 = num;
					userSchedule2Row3.Line2 = num;
					userSchedule2Row4.Line3 = num;
					userSchedule2Row2.Line1 = num;
					this.engMgr.EnableInMemDbNotification = enableInMemDbNotification;
				}
			} else {
				if (this.SpouseAge() >= 65 || this.GetString(this.userInfo, "SpouseDOB").Length == 0) {
				// The 0.0001 tolerance lets a value equal to FWSLine301_1 pass despite
				// floating-point rounding. A larger value reports a 0-to-max range error and is
				// reset to 0.
				if (row.Line1 > TaxProcessor.FWSLine301_1 + 0.0001) {
					if (this.ProcessingTableName.Equals("UserSchedule2")) {
						this.engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "0", Convert.ToString((int)TaxProcessor.FWSLine301_1));
					}

					bool enableInMemDbNotification2 = this.engMgr.EnableInMemDbNotification;
					this.engMgr.EnableInMemDbNotification = true;
					row.Line1 = 0;
					this.engMgr.EnableInMemDbNotification = enableInMemDbNotification2;
				}
			} else {
				row.Line1 = 0;
			}

				// Each cap below works the same way: a value above the limit raises Min_To_Max
				// with the limit truncated to an int, only when Schedule 2 is being processed, and
				// the line is set to 0 rather than clamped to the limit.
				if (row.Line2 > TaxProcessor.s1Line314Max) {
					if (this.ProcessingTableName.Equals("UserSchedule2")) {
						this.engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "0", Convert.ToString((int)TaxProcessor.s1Line314Max));
					}

					row.Line2 = 0;
				}

				if (row.Line3 > TaxProcessor.line316Max1 && this.SpouseAge() >= 18) {
					if (this.ProcessingTableName.Equals("UserSchedule2")) {
						this.engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "0", Convert.ToString((int)TaxProcessor.line316Max1));
					}

					row.Line3 = 0;
				} else if (row.Line3 > TaxProcessor.line316Max2 && this.SpouseAge() < 18) {
					if (this.ProcessingTableName.Equals("UserSchedule2")) {
						this.engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "0", Convert.ToString((int)TaxProcessor.line316Max2));
					}

					row.Line3 = 0;
				}

				if (row.Line4 > TaxProcessor.s11MaxTransfer) {
					if (this.ProcessingTableName.Equals("UserSchedule2")) {
						this.engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "0", Convert.ToString((int)TaxProcessor.s11MaxTransfer));
					}

					row.Line4 = 0;
				}

				row.Line5 = row.Line1 + row.Line2 + row.Line3 + row.Line4 + row.L361;
				row.Line8 = Sub(row.Line6, row.Line7);
				row.Line9 = Sub(row.Line5, row.Line8);
			}
		}

		/// <summary>
		/// Totals Sub(Line21, Line20 + Line21_1) over T5008 rows whose CapG contains "Investment"
		/// or "placement" or starts with "N", and returns 0 when the table is absent. Rows with a
		/// null CapG are skipped. A row whose amounts fail to convert is ignored without stopping
		/// the total.
		/// </summary>
		public double GetT5008Amount() {
			double result = 0;
			double num = 0;
			DataTable dataTable = this.engMgr.FindTable("T5008");
			if (dataTable == null) {
				return 0;
			}

			foreach (DataRow dataRow in dataTable.Rows) {
				try {
					if (!dataRow.IsNull("CapG") && (dataRow["CapG"].ToString().Contains("Investment") || dataRow["CapG"].ToString().Contains("placement") || dataRow["CapG"].ToString().StartsWith("N"))) {
						num = Convert.ToDouble(dataRow["Line20"]) + Convert.ToDouble(dataRow["Line21_1"]);
						result += Sub(Convert.ToDouble(dataRow["Line21"]), num);
					}
				} catch (Exception) {
				}
			}

			return result;
		}
		/// <summary>
		/// Fills the Schedule 4 row at rowId from T5, T4PS, T5013 and T3 slips, and copies the
		/// results to userIncome, userNetIncome and Netfile. Returns at once if the row is missing.
		/// </summary>
		private void ProcessSchedule4() {
			TaxDataRep.UserSchedule4Row userSchedule4Row = this.engMgr.DataCache.UserSchedule4.Rows[this.rowId] as TaxDataRep.UserSchedule4Row;
			if (userSchedule4Row == null) {
				return;
			}

			userSchedule4Row.Line120_1 = this.GetT5Value("Line11") + this.GetMultiValue(this.engMgr.DataCache.UserT4PS, "Line25") + this.GetMultiValue(this.engMgr.DataCache.T5013, "Line51") + this.GetT3Value("Line32");
			userSchedule4Row.Line120_5 = this.GetT5Value("Line25") + this.GetMultiValue(this.engMgr.DataCache.UserT4PS, "Line31") + this.GetMultiValue(this.engMgr.DataCache.T5013, "Line52") + this.GetT3Value("Line50");
			userSchedule4Row.Line120_4 = userSchedule4Row.Line120_1 + userSchedule4Row.Line120_2 + userSchedule4Row.Line120_3;
			this.userIncome.Line180 = userSchedule4Row.Line120_4;
			userSchedule4Row.Line120 = userSchedule4Row.Line120_4 + userSchedule4Row.Line120_5 + userSchedule4Row.Line120_6 + userSchedule4Row.Line120_7;
			this.Netfile.L9911 = this.GetT3Value("Line25");
			this.Netfile.L9919 = 0;
			this.Netfile.L9919 = Sub(this.GetMultiValue(this.engMgr.DataCache.UserT3, "Line25"), this.Netfile.L9911);
			double num = this.GetT5Value("Line13") + this.GetT5Value("Line14") + this.GetT5Value("Line17") + this.GetT5Value("Line15");
			this.Netfile.L9919 += Sub(this.GetMultiValue(this.engMgr.DataCache.T5, "Line13") + this.GetMultiValue(this.engMgr.DataCache.T5, "Line14") + this.GetMultiValue(this.engMgr.DataCache.T5, "Line15"), num);
			// Line121_1 combines the T5 interest lines, T3 Line25 and Line25_1, three T5013 lines
			// and the T5008 total. T5 Line19 is added only when ReportOnLine115 is false.
			userSchedule4Row.Line121_1 = num + this.Netfile.L9911 + this.GetT3Value("Line25_1") + this.GetMultiValue(this.engMgr.DataCache.T5013, "Line50") + this.GetMultiValue(this.engMgr.DataCache.T5013, "Line55") + this.GetMultiValue(this.engMgr.DataCache.T5013, "Line58") + this.GetT5008Amount();
			if (!this.ReportOnLine115()) {
				userSchedule4Row.Line121_1 += this.GetT5Value("Line19");
			}

			userSchedule4Row.Line121 = userSchedule4Row.Line121_1 + userSchedule4Row.Line121_2 + userSchedule4Row.Line121_3 + userSchedule4Row.Line121_4 + userSchedule4Row.Line121_5;
			this.userIncome.Line121 = userSchedule4Row.Line121;
			if (!DblEqual(this.Netfile.Old121, userSchedule4Row.Line121)) {
				this.Netfile.L121S = "No";
				this.Netfile.Old121 = userSchedule4Row.Line121;
			}

			userSchedule4Row.Line221_3 = this.GetMultiValue(this.engMgr.DataCache.T5013, "Line57") + this.GetMultiValue(this.engMgr.DataCache.T5013, "Line59");
			userSchedule4Row.Line221_2 = this.GetDetailedAmount(this.engMgr.DataCache.L221_2Details);
			userSchedule4Row.Line221 = userSchedule4Row.Line221_1 + userSchedule4Row.Line221_2 + userSchedule4Row.Line221_3;
			this.userNetIncome.Line221 = userSchedule4Row.Line221;
		}
		/// <summary>
		/// Returns TAX_YEAR minus the first four digits of the dob for the dependant at one-based
		/// index t778Idx. Returns 0 for an index below 1, a null dob, a dob whose length is not
		/// exactly 8, or non-numeric year digits.
		/// </summary>
		private int DependAge(int t778Idx) {
			if (t778Idx < 1) {
				return 0;
			}

			TaxDataRep.DependantRow dependantRow = this.engMgr.DataCache.Dependant.Rows[t778Idx - 1] as TaxDataRep.DependantRow;
			if (!dependantRow.IsdobNull() && dependantRow.dob.Length == 8) {
				try {
					return TaxEngineManager.TAX_YEAR - Convert.ToInt32(dependantRow.dob.Substring(0, 4));
				} catch (Exception) {
				}
			}

			return 0;
		}
		/// <summary>
		/// Copies dob, relat, inc and infdesc of the dependant at one-based t778Idx into FS5 fields
		/// named fs5line plus a code plus fsidx, where fsidx 0 adds no suffix. For example, fs5line
		/// "L1" with fsidx 2 writes "L1DB2".
		/// </summary>
		private void setFS5Line(string fs5line, int fsidx, int t778Idx) {
			int index = t778Idx - 1;
			string text = "";
			if (fsidx > 0) {
				text = Convert.ToString(fsidx);
			}

			this.engMgr.SetData("FS5", fs5line + "DB" + text, 0, this.engMgr.GetData(this.engMgr.DataCache.Dependant, "dob", index));
			this.engMgr.SetData("FS5", fs5line + "RL" + text, 0, this.engMgr.GetData(this.engMgr.DataCache.Dependant, "relat", index));
			this.engMgr.SetData("FS5", fs5line + "NI" + text, 0, this.engMgr.GetData(this.engMgr.DataCache.Dependant, "inc", index));
			this.engMgr.SetData("FS5", fs5line + "IF" + text, 0, this.engMgr.GetData(this.engMgr.DataCache.Dependant, "infdesc", index));
			string text2 = this.engMgr.GetData(this.engMgr.DataCache.Dependant, "addr", index).ToString();
			// An address longer than 25 characters is split at the first space at position 20 or
			// later: AD1 gets the text before it and AD2 the rest, starting with that space.
			// Otherwise the whole address goes to AD1 and AD2 is not written.
			if (text2.Length > 25 && text2.IndexOf(" ", 20, text2.Length - 20) >= 0) {
				int num = text2.IndexOf(" ", 20, text2.Length - 20);
				this.engMgr.SetData("FS5", fs5line + "AD1" + text, 0, text2.Substring(0, num));
				this.engMgr.SetData("FS5", fs5line + "AD2" + text, 0, text2.Substring(num));
				return;
			}

			this.engMgr.SetData("FS5", fs5line + "AD1" + text, 0, text2);
		}
		/// <summary>
		/// Same copy as setFS5Line, but into row fsidx of FS5List with fixed column names, and with
		/// the same address split.
		/// </summary>
		private void setFS5ListLine(int fsidx, int t778Idx) {
			int index = t778Idx - 1;
			this.engMgr.SetData("FS5List", "DB", fsidx, this.engMgr.GetData(this.engMgr.DataCache.Dependant, "dob", index));
			this.engMgr.SetData("FS5List", "RL", fsidx, this.engMgr.GetData(this.engMgr.DataCache.Dependant, "relat", index));
			this.engMgr.SetData("FS5List", "NI", fsidx, this.engMgr.GetData(this.engMgr.DataCache.Dependant, "inc", index));
			this.engMgr.SetData("FS5List", "IF", fsidx, this.engMgr.GetData(this.engMgr.DataCache.Dependant, "infdesc", index));
			string text = this.engMgr.GetData(this.engMgr.DataCache.Dependant, "addr", index).ToString();
			if (text.Length > 25 && text.IndexOf(" ", 20, text.Length - 20) >= 0) {
				int num = text.IndexOf(" ", 20, text.Length - 20);
				this.engMgr.SetData("FS5List", "AD1", fsidx, text.Substring(0, num));
				this.engMgr.SetData("FS5List", "AD2", fsidx, text.Substring(num));
				return;
			}

			this.engMgr.SetData("FS5List", "AD1", fsidx, text);
		}
		/// <summary>
		/// True when ClaimingEligibleDependant holds and either Netfile L5529 is 1 or marital
		/// status is neither "1" nor "2".
		/// </summary>
		protected virtual bool CanClainEligibleDependant {
			get {
				DataRow dataRow = this.engMgr.DataCache.UserFedWorkSheet.Rows[this.rowId];
				return this.ClaimingEligibleDependant && (this.Netfile.L5529 == 1 || (!this.userInfo.MaritalStatus.Equals("1") && !this.userInfo.MaritalStatus.Equals("2")));
			}
		}

		/// <summary>
		/// Linear search that returns true if id occurs anywhere in ids; an empty array gives
		/// false.
		/// </summary>
		private bool IsFound(int[] ids, int id) {
			int[] array = ids;
			for (int i = 0; i < array.Length; i++) {
				if (array[i] == id) {
					return true;
				}
			}

			return false;
		}
	}
}
