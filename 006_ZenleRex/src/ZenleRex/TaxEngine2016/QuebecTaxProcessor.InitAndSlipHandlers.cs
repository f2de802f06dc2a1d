/*
 * Maps federal slip tables onto the Quebec relevé tables and fills Quebec-only return fields. Init
 * resets two result lines, clears T1163, then runs each slip handler in turn, with SetLine95 last.
 * Each handler returns at once while engMgr.Loading is set. Most handlers first zero the non-null
 * target cells on rows not marked "Unlnk", then copy source values row by row through
 * engMgr.GetData or GetValue and SetData, so row i of a slip always feeds row i of its relevé. The
 * Netfile error and warning properties add Quebec cross-checks to the base lists, and several
 * federal-only overrides return 0 or do nothing.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using ZenleRex.TaxEngine;


namespace ZenleRex.TaxEngine
{
	public partial class QuebecTaxProcessor : ProvincialTaxProcessor
	{
		/// <summary>
		///   Set _spDataRep when QCLinked.
		/// </summary>
		private void SetSPObjects()
		{
			// Exits when the spouse repository is already cached or the returns are not linked.
			// Only the unlinked case resets _isQcLinked, so a cached spouse keeps the flag as it
			// was last set.
			if (_spDataRep != null || !engMgr.IsLinkedReturns)
			{
				if (!engMgr.IsLinkedReturns)
				{
					_isQcLinked = false;
				}
				return;
			}

			// The `as` cast yields null when the spouse's provincial database is of another type;
			// the method then leaves SP_D and _isQcLinked unchanged.
			_spDataRep = engMgr.SpouseEngineMgr.ProvincialDb as TaxQCDataRep;

			if (_spDataRep == null)
			{
				return;
			}

			// The spouse row is taken at the same rowId as this return's row.
			SP_D = _spDataRep.TP_D.Rows[rowId] as TaxQCDataRep.TP_DRow;

			_isQcLinked = true;

			// L33_1 is set on this return only when neither spouse has it checked, so after
			// linking at least one side carries the mark.
			if (!IsChecked(TP_B, "L33_1") && !IsChecked(_spDataRep.TP_B, "L33_1"))
			{
				// Notification is forced on just for this write and restored in finally, even if
				// the assignment throws.
				var old = engMgr.EnableInMemDbNotification;
				engMgr.EnableInMemDbNotification = true;
				try
				{
					TP_B.L33_1 = "Y";
				}
				finally
				{
					engMgr.EnableInMemDbNotification = old;
				}
			}
		}

		protected override void ComputeAlimony()
		{
			// The alimony values are reassigned on every call, so earlier results on these lines
			// are overwritten rather than added to.
			userNetIncome.Line230 = GetMultiValue(engMgr.DataCache.Alimony, "Line1");
			userNetIncome.Line220 = GetMultiValue(engMgr.DataCache.Alimony, "Line2");
			TP_D.Line224 = GetInt(engMgr.DataCache.Alimony, "Psin", 0);
		}

		protected override void processUserInfo(string colName)
		{
			// The base handling runs first, so InitQCFields reads userInfo after the base has
			// processed the column.
			base.processUserInfo(colName);
			InitQCFields();
		}

		public override string ProvSymbol
		{
			get { return "QC"; }
		}

		/// <summary>
		///   Generate a 13 digit Serial Number.
		///   It consists of {hash code of SIN + HHmm} + {hash code of yyyyMMdd},
		///   cut or padded to 13 digits.
		/// </summary>
		private string SerialNumber
		{
			get
			{
				// The number is generated once and stored in ApplicationStorage. Later reads
				// return the stored string, so the SIN and the clock at the first read fix it.
				var sn = ApplicationStorage.GetProperty("SerialNumber");

				if (string.IsNullOrEmpty(sn))
				{
					// Example: the SIN plus the "HHmm" time is hashed, and -123456789 becomes
					// 123456789. A date hash of 987654321 is then appended, giving 18 digits,
					// which are cut to "1234567899876". A shorter join is padded with '0' on the
					// right to 13 characters.
					var s = Convert.ToString(TP_D.SIN);
					var hh = DateTime.Now.ToString("HHmm");
					s += hh;
					var hashCode = s.GetHashCode();
					if (hashCode < 0)
					{
						hashCode *= -1;
					}
					s = Convert.ToString(hashCode);
					hashCode = DateTime.Now.ToString("yyyyMMdd").GetHashCode();
					if (hashCode < 0)
					{
						hashCode *= -1;
					}
					s += Convert.ToString(hashCode);

					if (s.Length > 13)
					{
						s = s.Substring(0, 13);
					}
					else
					{
						s = s.PadRight(13, '0');
					}

					ApplicationStorage.SetProperty("SerialNumber", s);
					sn = s;
				}

				return sn;
			}
		}

		protected override double MarginalRate(double netinc)
		{
			// The provincial part is picked from TP_GR.L401_1, not from netinc, and is added to
			// the base rate. For example, a value above VAL_L401_3c but not above VAL_L401_3d adds
			// VAL_L401_5cPer*100. The checks run from the highest threshold down, so the first one
			// exceeded wins.
			double rate = base.MarginalRate(netinc);

			double basicRate = 0;
			if (TP_GR.L401_1 > VAL_L401_3d)
			{
				basicRate = VAL_L401_5dPer*100;
			}
			else if (TP_GR.L401_1 > VAL_L401_3c)
			{
				basicRate = VAL_L401_5cPer*100;
			}
			else if (TP_GR.L401_1 > VAL_L401_3b)
			{
				basicRate = VAL_L401_5bPer*100;
			}
			else
			{
				basicRate = VAL_L401_5aPer*100;
			}

			return basicRate + rate;
		}

		private void InitQCFields()
		{
			// Only "English" and "Francais" are mapped; any other language leaves Lg as it was.
			if (!userInfo.IsLanguageNull())
			{
				if (userInfo.Language.Equals("English"))
				{
					TP_D.Lg = "2";
				}
				else if (userInfo.Language.Equals("Francais"))
				{
					TP_D.Lg = "1";
				}
			}

			// The name is written as "Last, First" only when both parts are present; otherwise
			// Line31 keeps its previous value.
			if (!userInfo.IsSpouseFirstNameNull() && !userInfo.IsSpouseLastNameNull())
			{
				TP_D.Line31 = userInfo.SpouseLastName + ", " + userInfo.SpouseFirstName;
			}

			if (IsQcMaried)
			{
				TP_D.SP = "2";
			}
			else
			{
				TP_D.SP = "1";
			}

			// Reading SerialNumber here may generate and persist the number on first use.
			TP_D.SN = SerialNumber;

			// The authorization string depends only on the product version.
			if (TaxApplication.ProductVersion == ProductVersionType.Tax)
			{
				TP_D.AuthNum = "RQ16-TP20";
			}
			else
			{
				TP_D.AuthNum = "RQ16-TP19";
			}

			// Only a four-character entry date is kept, prefixed with TAX_YEARST; for example,
			// "0315" becomes TAX_YEARST + "0315". Any other length clears the line, and a null
			// date leaves it untouched.
			if (!userInfo.IsEntryDateNull())
			{
				string s = GetString(userInfo, "EntryDate");

				if (s.Length == 4)
				{
					TP_D.Line18_1 = TaxEngineManager.TAX_YEARST + s;
				}
				else
				{
					TP_D.Line18_1 = "";
				}
			}

			if (!userInfo.IsDepartureDateNull())
			{
				// This follows the same rule as the entry date: exactly four characters are
				// prefixed, any other length clears, and null is left as it was.
				string s = GetString(userInfo, "DepartureDate");

				if (s.Length == 4)
				{
					TP_D.Line18_2 = TaxEngineManager.TAX_YEARST + s;
				}
				else
				{
					TP_D.Line18_2 = "";
				}
			}
		}

		private void Init()
		{
			// These two result lines are zeroed before the relevés are rebuilt, so the
			// recomputation starts from zero.
			userTaxResult.Line428 = 0;
			userTaxResult.Line479 = 0;

			ClearT1163();

			// The T4A handler also refreshes RL2. SetLine95 runs after every handler, so it sees
			// the relevés as they were just filled.
			HandleT4EChange();
			HandleT4PSChange();
			HandleT4AChange();
			HandleT3Change();
			HandleT5Change();
			HandleT5007Change();
			HandleT5008Change();
			HandleT5013Change();

			SetLine95();
		}

		/// <summary>
		/// This override does nothing for Quebec, and the base behaviour does not run.
		/// </summary>
		public override void ClearInputFields()
		{
		}

		public override double Line5860
		{
			// The getter always returns -1, and assignments are discarded.
			get { return -1; }
			set { }
		}

		protected override double PoliticalContribution
		{
			// These federal-schedule values are fixed at 0 for this processor, and the T1206
			// column 3 setter discards what it is given.
			get { return 0; }
		}

		protected override double T1206LineCol2
		{
			get { return 0; }
		}

		protected override double T1206LineCol3
		{
			set { }
		}

		protected override double T1206LineCol4
		{
			get { return 0; }
		}

		protected override double T1206LineCol5
		{
			get { return 0; }
		}

		protected override double T1206LineCol6
		{
			get { return 0; }
		}

		protected override double T1206LineCol7
		{
			get { return 0; }
		}

		protected override double RC359_PROV_PER
		{
			// The RC359 provincial percentage is a fixed 33.
			get { return 33; }
		}

		protected override String ProvNetfile
		{
			get { return "QCNetFile.xml"; }
		}

		protected override double SpS2Line1()
		{
			// These spouse Schedule 2 and Schedule 11 hooks all return 0 here.
			return 0;
		}

		protected override double SpS2Line3()
		{
			return 0;
		}

		protected override double SpS2Line6()
		{
			return 0;
		}

		protected override double SpS2Line7()
		{
			return 0;
		}

		protected override double S11Line8()
		{
			return 0;
		}

		protected override double S11TaxOnTaxableIncome
		{
			get { return 0; }
		}


		protected override StringCollection NetfileWarnings
		{
			get
			{
				// Starts from NetfileQCWarnings. Each check acts as an exclusive-or, adding a
				// warning when the T5 box is non-zero but the matching RL3 box is zero, or the
				// reverse. Example: T5 Line25 = 500 with an empty RL3 A1 adds the "25"/"A1"
				// mismatch.
				var errors = NetfileQCWarnings;

				var ChkT5Line_25 = Nzero(GetMultiValue(engMgr.DataCache.T5, "Line25"));
				var ChkT5Line_11 = Nzero(GetMultiValue(engMgr.DataCache.T5, "Line11"));
				var ChkT5LineB = Nzero(GetMultiValue(_qcDataRep.RL3, "LineB"));
				var ChkT5LineA1 = Nzero(GetMultiValue(_qcDataRep.RL3, "LineA1"));
				var ChkT5LineA2 = Nzero(GetMultiValue(_qcDataRep.RL3, "LineA2"));
				var ChkT5LineC = Nzero(GetMultiValue(_qcDataRep.RL3, "LineC"));

				if ((ChkT5Line_25 && !ChkT5LineA1) || (!ChkT5Line_25 && ChkT5LineA1))
				{
					errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.QC_T5_RL3_MISSMATCH, "25", "A1"));
				}

				if ((ChkT5Line_11 && !ChkT5LineA2) || (!ChkT5Line_11 && ChkT5LineA2))
				{
					errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.QC_T5_RL3_MISSMATCH, "11", "A2"));
				}

				// RL3 boxes B and C must be non-zero exactly when T5 Line25 or Line11 is non-zero.
				if (((ChkT5Line_25 || ChkT5Line_11) && !ChkT5LineB) ||
				    (!(ChkT5Line_25 || ChkT5Line_11) && ChkT5LineB))
				{
					errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.QC_T5_RL3_MISSMATCH, "25,11", "B"));
				}

				if (((ChkT5Line_25 || ChkT5Line_11) && !ChkT5LineC) ||
				    (!(ChkT5Line_25 || ChkT5Line_11) && ChkT5LineC))
				{
					errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.QC_T5_RL3_MISSMATCH, "25,11", "C"));
				}

				return errors;
			}
		}

		protected override StringCollection NetfileErrors
		{
			get
			{
				// Starts from the base list and adds FS10 cross-checks; each failed rule appends
				// one message.
				var errors = base.NetfileErrors;

				if (Nzero(userFederalTax.Line375) && Zero(GetValue("FS10", "L3")))
				{
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_PPIP_375_380));
				}

				// An error is added when FS10 L1 exceeds the sum of Line101, Line104 and
				// Netfile.L5363.
				if (GetValue("FS10", "L1") > (userIncome.Line101 + userIncome.Line104 + Netfile.L5363))
				{
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.S10_LINE377));
				}

				if (Nzero(GetValue("FS10", "L380")) && Zero(userIncome.Line101) && Zero(Netfile.L5363))
				{
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.S10_LINE380_101));
				}

				// An error is added when FS10 L380 is over 2000 while Line375 is zero.
				if (GetValue("FS10", "L380") > 2000 && Zero(userFederalTax.Line375))
				{
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.S10_LINE380_375));
				}

				// A loss counts as present when any of the five loss lines is non-zero.
				var haveFarmLoss = Nzero(userIncome.Line135N) || Nzero(userIncome.Line137N) || Nzero(userIncome.Line139N) ||
				                   Nzero(userIncome.Line141N) || Nzero(userIncome.Line143N);

				// With a loss present, an error is added if L379 is zero and TP_L Line27 is at
				// least 2000. Without a loss, an error is added if L379 is non-zero at the dollar
				// level.
				if (haveFarmLoss && Zero(GetValue("FS10", "L379")) && (GetValue("TP_L", "Line27") >= 2000))
				{
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.S10_LINE379));
				}

				if (!haveFarmLoss && NzeroDol(GetValue("FS10", "L379")))
				{
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.S10_LINE379_2));
				}

				return errors;
			}
		}

		protected override StringCollection NetfileQCErrors
		{
			get
			{
				// Builds on NetfileErrors, which already holds the base errors. An exception in
				// SetQCNetfileErrors becomes an "Internal error" entry, and the list is still
				// returned with the entries added before the throw.
				var errors = NetfileErrors;

				try
				{
					SetQCNetfileErrors(errors);
				}
				catch (Exception ex)
				{
					errors.Add("Internal error: " + ex.Message);
				}

				return errors;
			}
		}

		public override void ClaimProvSpousalCredits(bool claim)
		{
		}

		private double Line105Amount
		{
			get
			{
				// The getter writes three TP_GR fields as a side effect. It stores RL22 LineA and
				// RL1 LineP, then the difference, which it returns. For example, 1200 and 300 give
				// 900; the result can be negative.
				TP_GR.L105_1 = GetMultiValue(_qcDataRep.RL22, "LineA");
				TP_GR.L105_2 = GetMultiValue(engMgr.DataCache.RL1, "LineP");
				TP_GR.L105_3 = TP_GR.L105_1 - TP_GR.L105_2;
				return TP_GR.L105_3; // Line105Result
			}
		}

		// Line440 Calc
		protected override double Line440NoMinimumTax
		{
			get
			{
				// T691 is processed first so that its L95 is current before it is read.
				engMgr.GetProcessor("T691", 0).ProcessForm();

				if (Zero(GetValue("T691", "L95")))
				{
					return userTaxResult.Line440;
				}
					// On Page 1 of the Alternative Minimum Tax Form, Line 95
				else
				{
					// Example: Line429 = 10000 gives 1650.
					return DolMultiplyQC(userNetFederalTax.Line429, 0.165);
				}
				// Limits: DollarResults = 16.5% of Line 429 (round to dollars)
			}
		}

		protected override void HandleT4EChange()
		{
			//Line 36 goes onto T4E in Webfile
			if (engMgr.Loading)
			{
				return;
			}

			// Every non-null RL6 LineA is zeroed first, so RL6 rows beyond the current T4E count
			// don't keep old amounts. Row i of UserT4E then feeds row i of RL6. A null source
			// value is skipped and leaves the zeroed target in place.
			var srcTable = engMgr.FindTable("UserT4E");
			var dstTable = _qcDataRep.RL6;
			for (var i = 0; i < dstTable.Rows.Count; i++)
			{
				if (!dstTable.Rows[i].IsNull(dstTable.Columns["LineA"]))
				{
					dstTable.Rows[i]["LineA"] = 0.0;
				}
			}
			for (var i = 0; i < srcTable.Rows.Count; i++)
			{
				var v = engMgr.GetData("UserT4E", "Line36", i);
				if (v != null)
				{
					engMgr.SetData("RL6", "LineA", i, v);
				}
				v = engMgr.GetData("UserT4E", "Desc", i);
				if (v != null)
				{
					engMgr.SetData("RL6", "Desc", i, v);
				}
			}
		}

		protected override void HandleT4PSChange()
		{
			//Line 35 goes onto T4PS in Webfile
			if (engMgr.Loading)
			{
				return;
			}

			var srcTable = engMgr.FindTable("UserT4PS");
			var dstTable = _qcDataRep.RL25;
			// Rows marked Unlnk are left alone in both passes. Source rows past the end of RL25
			// are still passed to SetData. The mapping is Line34→B, Line35→D, Line37→D3, Line36→E
			// and Line39→H, plus the description.
			for (var i = 0; i < dstTable.Rows.Count; i++)
			{
				if (i < dstTable.Rows.Count && !IsChecked(dstTable.Rows[i], "Unlnk"))
				{
					foreach (var name in new[] {"LineB", "LineD", "LineD3", "LineE", "LineH"})
					{
						if (!dstTable.Rows[i].IsNull(dstTable.Columns[name]))
						{
							dstTable.Rows[i][name] = 0.0;
						}
					}
				}
			}

			for (var i = 0; i < srcTable.Rows.Count; i++)
			{
				if (i >= dstTable.Rows.Count || !IsChecked(dstTable.Rows[i], "Unlnk"))
				{
					var v = engMgr.GetData("UserT4PS", "Line34", i);
					if (v != null)
					{
						engMgr.SetData("RL25", "LineB", i, v);
					}
					v = engMgr.GetData("UserT4PS", "Line35", i);
					if (v != null)
					{
						engMgr.SetData("RL25", "LineD", i, v);
					}
					v = engMgr.GetData("UserT4PS", "Line37", i);
					if (v != null)
					{
						engMgr.SetData("RL25", "LineD3", i, v);
					}
					v = engMgr.GetData("UserT4PS", "Line36", i);
					if (v != null)
					{
						engMgr.SetData("RL25", "LineE", i, v);
					}
					v = engMgr.GetData("UserT4PS", "Line39", i);
					if (v != null)
					{
						engMgr.SetData("RL25", "LineH", i, v);
					}
					v = engMgr.GetData("UserT4PS", "Desc", i);
					if (v != null)
					{
						engMgr.SetData("RL25", "Desc", i, v);
					}
				}
			}
		}

		protected override void HandleT5Change()
		{
			if (engMgr.Loading)
			{
				return;
			}

			var srcTable = engMgr.FindTable("T5");
			var dstTable = _qcDataRep.RL3;
			for (var i = 0; i < dstTable.Rows.Count; i++)
			{
				if (!IsChecked(dstTable.Rows[i], "Unlnk"))
				{
					foreach (var name in new[]
					                     {
					                     	"LineD", "LineI", "LineE", "LineF", "LineG", "LineH",
					                     	"LineJ"
					                     })
					{
						if (!dstTable.Rows[i].IsNull(dstTable.Columns[name]))
						{
							dstTable.Rows[i][name] = 0.0;
						}
					}
				}
			}
			for (var i = 0; i < srcTable.Rows.Count; i++)
			{
				if (i >= dstTable.Rows.Count || !IsChecked(dstTable.Rows[i], "Unlnk"))
				{
					// Perc is a percentage share. A negative value becomes 0, so zeros are
					// written; zero or anything above 100 becomes the full amount. Example: Perc
					// 50 with Line13 = 800 gives LineD = 400. Unlike the null-checked handlers,
					// every box is written, even when it is zero.
					double per = engMgr.GetValue("T5", "Perc", i) / 100.0;
					if (per < 0)
					{
						per = 0.0;
					}
					else if (DblEqual(per, 0.0) || (per > 1))
					{
						per = 1.0;
					}

					var v = engMgr.GetValue("T5", "Line13", i)*per;
					engMgr.SetData("RL3", "LineD", i, v);
					v = engMgr.GetValue("T5", "Line18", i)*per;
					engMgr.SetData("RL3", "LineI", i, v);
					v = engMgr.GetValue("T5", "Line14", i)*per;
					engMgr.SetData("RL3", "LineE", i, v);
					v = engMgr.GetValue("T5", "Line15", i)*per;
					engMgr.SetData("RL3", "LineF", i, v);
					v = engMgr.GetValue("T5", "Line16", i)*per;
					engMgr.SetData("RL3", "LineG", i, v);
					// RL3 LineH takes Line17 and Line17_1 together, scaled by the same share.
					v = (engMgr.GetValue("T5", "Line17", i) + engMgr.GetValue("T5", "Line17_1", i))*per;
					engMgr.SetData("RL3", "LineH", i, v);
					v = engMgr.GetValue("T5", "Line19", i)*per;
					engMgr.SetData("RL3", "LineJ", i, v);
					engMgr.SetData("RL3", "Desc", i, engMgr.GetString("T5", "Desc", i));
				}
			}
		}

		/// <summary>
		///   Sorts out which T3 tab items need to go onto RL-16
		/// </summary>
		protected override void HandleT3Change()
		{
			if (engMgr.Loading)
				return;

			var srcTable = engMgr.FindTable("UserT3");
			var dstTable = _qcDataRep.RL16;

			for (var i = 0; i < dstTable.Rows.Count; i++)
			{
				if (!IsChecked(dstTable.Rows[i], "Unlnk"))
				{
					foreach (var name in new[]
					                     {
					                     	"LineA", "LineB", "LineC1", "LineC2", "LineE", "LineF", "LineD", "LineH", "LineI",
					                     	"LineJ", "LineK", "LineL"
					                     })
					{
						if (!dstTable.Rows[i].IsNull(dstTable.Columns[name]))
						{
							dstTable.Rows[i][name] = 0.0;
						}
					}
				}
			}

			for (var i = 0; i < srcTable.Rows.Count; i++)
			{
				if (i >= dstTable.Rows.Count || !IsChecked(dstTable.Rows[i], "Unlnk"))
				{
					// Uses the same share rule as T5, except that a negative percentage is not
					// clamped.
					double per = engMgr.GetValue("UserT3", "Perc", i)/100.0;
					if (DblEqual(per, 0.0) || (per > 1))
					{
						per = 1.0;
					}

					var v = engMgr.GetValue("UserT3", "Line50", i)*per;
					var p = engMgr.GetValue("UserT3", "Line32", i)*per;
					// LineI takes both scaled amounts. C1 and C2 divide them by dividDeterm and
					// dividOrdin. LineJ applies L166CreditPerc and L167CreditPerc to those
					// results. Example: v = 200 with dividDeterm = 2 gives C1 = 100 and adds
					// 100*L166CreditPerc to J.
					engMgr.SetData("RL16", "LineI", i, v + p);
					engMgr.SetData("RL16", "LineC1", i, v/dividDeterm);
					engMgr.SetData("RL16", "LineC2", i, p/dividOrdin);
					engMgr.SetData("RL16", "LineJ", i, v/dividDeterm*L166CreditPerc + p/dividOrdin*L167CreditPerc);
					// LineA is Line21 minus Line37, and LineH and LineF each add a pair of T3
					// boxes; all are scaled by the share.
					v = (engMgr.GetValue("UserT3", "Line21", i) - engMgr.GetValue("UserT3", "Line37", i))*per;
					engMgr.SetData("RL16", "LineA", i, v);
					v = (engMgr.GetValue("UserT3", "Line30", i) + engMgr.GetValue("UserT3", "Line30_1", i))*per;
					engMgr.SetData("RL16", "LineH", i, v);
					v = engMgr.GetValue("UserT3", "Line22", i)*per;
					engMgr.SetData("RL16", "LineB", i, v);
					v = engMgr.GetValue("UserT3", "Line24", i)*per;
					engMgr.SetData("RL16", "LineE", i, v);
					v = (engMgr.GetValue("UserT3", "Line25", i)*per) + (engMgr.GetValue("UserT3", "Line25_1", i)*per);
					engMgr.SetData("RL16", "LineF", i, v);
					v = engMgr.GetValue("UserT3", "Line31", i)*per;
					engMgr.SetData("RL16", "LineD", i, v);
					v = engMgr.GetValue("UserT3", "Line33", i)*per;
					engMgr.SetData("RL16", "LineK", i, v);
					v = engMgr.GetValue("UserT3", "Line34", i)*per;
					engMgr.SetData("RL16", "LineL", i, v);
					engMgr.SetData("RL16", "Desc", i, engMgr.GetString("UserT3", "Desc", i));
				}
			}
		}

		protected override void HandleT5007Change()
		{
			if (engMgr.Loading)
			{
				return;
			}

			var srcTable = engMgr.FindTable("UserT5007");
			var dstTable = _qcDataRep.RL5;
			// Linked RL5 rows have Desc and LineA zeroed, then T5007 Line11 and Desc are copied
			// when not null.
			for (var i = 0; i < dstTable.Rows.Count; i++)
			{
				if (!IsChecked(dstTable.Rows[i], "Unlnk"))
				{
					foreach (var name in new[] {"Desc", "LineA"})
					{
						if (!dstTable.Rows[i].IsNull(dstTable.Columns[name]))
						{
							dstTable.Rows[i][name] = 0.0;
						}
					}
				}
			}
			for (var i = 0; i < srcTable.Rows.Count; i++)
			{
				if (i >= dstTable.Rows.Count || !IsChecked(dstTable.Rows[i], "Unlnk"))
				{
					var v = engMgr.GetData("UserT5007", "Line11", i);
					if (v != null)
					{
						engMgr.SetData("RL5", "LineA", i, v);
					}
					v = engMgr.GetData("UserT5007", "Desc", i);
					if (v != null)
					{
						engMgr.SetData("RL5", "Desc", i, v);
					}
				}
			}
		}

		protected override void HandleT5008Change()
		{
			if (engMgr.Loading)
			{
				return;
			}

			var srcTable = engMgr.FindTable("T5008");
			var dstTable = _qcDataRep.RL18;

			// Same-named columns are copied for every T5008 row. There is no clearing pass or
			// Unlnk check, so a target cell whose source is null keeps its earlier value.
			var cols = new[] {"Desc", "CapG", "Line14", "Line16", "Line17", "Line20", "Line21", "Line21_1"};
			for (var i = 0; i < srcTable.Rows.Count; i++)
			{
				foreach (var t in cols)
				{
					var v = engMgr.GetData("T5008", t, i);
					if (v != null)
					{
						engMgr.SetData("RL18", t, i, v);
					}
				}
			}
		}

		protected override void HandleT5013Change()
		{
			if (engMgr.Loading)
			{
				return;
			}

			var srcTable = engMgr.FindTable("T5013");
			var dstTable = _qcDataRep.RL15;
			// The two arrays are paired by index, mapping Desc→Desc and Line59→Line15, so they
			// must stay the same length.
			string[] srcCols = {"Desc", "Line59"};
			string[] dstCols = {"Desc", "Line15"};

			for (var i = 0; i < srcTable.Rows.Count; i++)
			{
				for (var j = 0; j < srcCols.Length; j++)
				{
					var v = engMgr.GetData("T5013", srcCols[j], i);
					if (v != null)
					{
						engMgr.SetData("RL15", dstCols[j], i, v);
					}
				}
			}
		}

		protected override void HandleT4AChange()
		{
			if (engMgr.Loading)
			{
				return;
			}

			// RL1 is rebuilt before RL2, and HandleRL2Update checks Loading again itself.
			InitRL1FromT4A();
			HandleRL2Update();
		}

		protected override void HandleRL2Update()
		{
			if (engMgr.Loading)
			{
				return;
			}

			InitRL2();
		}

		private void InitRL1FromT4A()
		{
			// Both RL1 tables are needed; if either is missing, nothing is cleared or written.
			if (_QcdtRL1 == null || _QcdtRL1_O == null)
			{
				return;
			}

			// clean RL1 and RL1_O
			for (var r = 0; r < _QcdtRL1.Rows.Count; r++)
			{
				foreach (var name in new[] {"LineD", "LineN", "LineO"})
				{
					if (_QcdtRL1.Columns[name] != null && !_QcdtRL1.Rows[r].IsNull(_QcdtRL1.Columns[name]))
					{
						_QcdtRL1.Rows[r][name] = 0.0;
					}
				}
			}

			for (var r = 0; r < _QcdtRL1_O.Rows.Count; r++)
			{
				foreach (var name in new[]
				                     {
				                     	"LineCA", "LineCC", "LineRN", "LineRC", "LineRB", "LineRU", "LineRV", "LineRK", "LineRX", "LineRQ",
				                     	"LineRD"
				                     })
				{
					if (_QcdtRL1_O.Columns[name] != null && !_QcdtRL1_O.Rows[r].IsNull(_QcdtRL1_O.Columns[name]))
					{
						_QcdtRL1_O.Rows[r][name] = 0.0;
					}
				}
			}

			// total rows
			var rows = _dt4A.Rows.Count;
			// The row count is the largest of the four source tables, so a slip with more rows
			// than the others is not cut off. For example, counts of 2, 1, 3 and 0 give 3.
			if (rows < _dt4A28.Rows.Count)
			{
				rows = _dt4A28.Rows.Count;
			}
			if (rows < _dt4.Rows.Count)
			{
				rows = _dt4.Rows.Count;
			}
			if (rows < engMgr.DataCache.T4ARCA.Rows.Count)
			{
				rows = engMgr.DataCache.T4ARCA.Rows.Count;
			}

			double val = 0;
			// for each row
			for (var r = 0; r < rows; r++)
			{
				// Values are written only when non-zero, so cells cleared above stay at 0. LineD
				// combines T4A Line32 with T4 Line20 from the same row index.
				val = engMgr.GetValue("UserT4A", "Line32", r) + engMgr.GetValue("T4", "Line20", r);
				if (Nzero(val))
				{
					engMgr.SetData("RL1", "LineD", r, val);
				}

				val = engMgr.GetValue("UserT4A", "Line46", r);
				if (Nzero(val))
				{
					engMgr.SetData("RL1", "LineN", r, val);
				}

				val = engMgr.GetValue(engMgr.DataCache.UserT4A, "Line132", r);
				if (Nzero(val))
				{
					engMgr.SetData("RL1O", "LineCA", r, val);
				}

				val = engMgr.GetValue("UserT4A", "Line131", r);
				if (Nzero(val))
				{
					engMgr.SetData("RL1O", "LineCC", r, val);
				}

				val = engMgr.GetValue(engMgr.DataCache.UserT4A, "Line107", r);
				if (Nzero(val))
				{
					engMgr.SetData("RL1O", "LineRN", r, val);
				}

				val = engMgr.GetValue(engMgr.DataCache.UserT4A, "Line48", r) +
				      engMgr.GetValue(engMgr.DataCache.UserT4A, "Line48P", r);
				if (Nzero(val))
				{
					engMgr.SetData("RL1O", "LineRD", r, val);
				}

				val = engMgr.GetValue(engMgr.DataCache.UserT4A, "Line104", r);
				if (Nzero(val))
				{
					engMgr.SetData("RL1O", "LineRC", r, val);
				}

				val = engMgr.GetValue(engMgr.DataCache.UserT4A, "Line105", r);
				if (Nzero(val))
				{
					engMgr.SetData("RL1O", "LineRB", r, val);
				}

				val = engMgr.GetValue("UserT4A", "Line42", r);
				if (Nzero(val))
				{
					engMgr.SetData("RL1O", "LineRU", r, val);
				}

				val = engMgr.GetValue("UserT4A", "Line40", r);
				if (Nzero(val))
				{
					engMgr.SetData("RL1O", "LineRV", r, val);
				}

				val = engMgr.GetValue(engMgr.DataCache.UserT4A, "Line106", r);
				if (Nzero(val))
				{
					engMgr.SetData("RL1O", "LineRK", r, val);
				}

				val = engMgr.GetValue(engMgr.DataCache.UserT4A, "Line130", r);
				if (Nzero(val))
				{
					engMgr.SetData("RL1O", "LineRX", r, val);
				}

				// RL1O LineRQ is the sum of four T4ARCA boxes on row r.
				val = engMgr.GetValue(engMgr.DataCache.T4ARCA, "Line14", r) +
				      engMgr.GetValue(engMgr.DataCache.T4ARCA, "Line16", r) +
				      engMgr.GetValue(engMgr.DataCache.T4ARCA, "Line18", r) +
				      engMgr.GetValue(engMgr.DataCache.T4ARCA, "Line20", r);

				if (Nzero(val))
				{
					engMgr.SetData("RL1O", "LineRQ", r, val);
				}

			}

			for (var r = 0; r < _QcdtRL1_O.Rows.Count; r++)
			{
				// RL1 LineO for each RL1O row is the sum of these boxes, skipping nulls, and it
				// includes the values just written above. Example: RB 100 and RU 50 give LineO
				// 150.
				string[] sLines = {
				                  	"LineRA", "LineRB", "LineRC", "LineRD", "LineRG", "LineRH", "LineRI", "LineRJ",
				                  	"LineRK", "LineRL", "LineRM", "LineRN", "LineRO", "LineRP", "LineRQ", "LineRR",
				                  	"LineRS", "LineRT", "LineRU", "LineRV", "LineRX", "LineRZ"
				                  };

				double val2 = 0;
				foreach (var line in sLines)
				{
					if (_QcdtRL1_O.Rows[r].IsNull(line))
					{
						continue;
					}
					val2 += engMgr.GetValue("RL1O", line, r);
				}

				if (Nzero(val2))
				{
					engMgr.SetData("RL1", "LineO", r, val2);
				}
			}
		}

		/// <summary>
		///   Copies the RL-1 boxes G-1 and I-1 onto the matching T4 slip boxes 28.
		/// </summary>
		private void HandleRL1Change()
		{
			var srcTable = engMgr.FindTable("T4");
			var dstTable = engMgr.FindTable("RL1");

			// Missing tables end the copy. Otherwise only the rows both tables have are visited.
			if (srcTable == null || dstTable == null)
			{
				return;
			}

			var max1 = dstTable.Rows.Count;
			var max = srcTable.Rows.Count;
			for (var i = 0; i < max1 && i < max; i++)
			{
				var srcRow = srcTable.Rows[i] as TaxDataRep.T4Row;
				var dstRow = dstTable.Rows[i] as TaxDataRep.RL1Row;
				// 26
				if (!dstRow.IsLineG_1Null() && dstRow.LineG_1.Length > 0)
				{
					// A T4 box is overwritten only when it is null or starts with "N", so any
					// other value already entered is kept.
					if (srcRow.IsLine28_1Null() || srcRow.Line28_1.StartsWith("N"))
					{
						srcRow.Line28_1 = dstRow.LineG_1;
					}
				}
				// 28
				if (!dstRow.IsLineI_1Null() && dstRow.LineI_1.Length > 0)
				{
					if (srcRow.IsLine28_3Null() || srcRow.Line28_3.StartsWith("N"))
					{
						srcRow.Line28_3 = dstRow.LineI_1;
					}
				}
			}
		}

		private void InitRL2()
		{
			// Without the RL2 table nothing happens; otherwise linked rows are cleared before the
			// copy.
			if (_QcdtRL2 == null)
			{
				return;
			}

			// clean RL2
			for (var i = 0; i < _QcdtRL2.Rows.Count; i++)
			{
				if (!IsChecked(_QcdtRL2.Rows[i], "Unlnk"))
				{
					foreach (
						var name in
							new[]
							{
								"LineA", "LineB1", "LineB2", "LineC1", "LineC2", "LineD", "LineE", "LineF", "LineG",
								"LineH", "LineL", "LineO", "Line235"
							})
					{
						if (!_QcdtRL2.Rows[i].IsNull(_QcdtRL2.Columns[name]))
						{
							_QcdtRL2.Rows[i][name] = 0.0;
						}
					}
				}
			}

			// total rows
			var rows = _dt4A.Rows.Count;
			// The row count is the largest of the five T4A, T4AP, T4RSP and T4RIF tables.
			if (rows < _dt4A28.Rows.Count)
			{
				rows = _dt4A28.Rows.Count;
			}
			if (rows < _dt4AP.Rows.Count)
			{
				rows = _dt4AP.Rows.Count;
			}
			if (rows < _dt4RSP.Rows.Count)
			{
				rows = _dt4RSP.Rows.Count;
			}
			if (rows < _dt4RIF.Rows.Count)
			{
				rows = _dt4RIF.Rows.Count;
			}

			double val = 0;
			// for each row
			for (var i = 0; i < rows; i++)
			{
				// Unlnk rows are skipped, and each box is written only when its computed sum is
				// non-zero.
				if (i >= _QcdtRL2.Rows.Count || !IsChecked(_QcdtRL2.Rows[i], "Unlnk"))
				{
					val = engMgr.GetValue("UserT4A", "Line16", i) +
					      engMgr.GetValue(engMgr.DataCache.UserT4A, "Line133", i);
					if (Nzero(val))
					{
						engMgr.SetData("RL2", "LineA", i, val);
					}

					// Box B1 sums T4A Line123 with Line16 from both the RSP and the RIF slips.
					val = engMgr.GetValue(engMgr.DataCache.UserT4A, "Line123", i) + engMgr.GetValue("UserT4RSP", "Line16", i) +
					      engMgr.GetValue("UserT4RIF", "Line16", i);
					if (Nzero(val))
					{
						engMgr.SetData("RL2", "LineB1", i, val);
					}

					val = engMgr.GetValue("UserT4A", "Line24", i);
					if (Nzero(val))
					{
						engMgr.SetData("RL2", "LineB2", i, val);
					}

					val = engMgr.GetValue("UserT4A", "Line135", i);
					if (Nzero(val))
					{
						engMgr.SetData("RL2", "Line235", i, val);
					}

					// C1 sums T4AP boxes 14 to 17. C2 draws on four boxes across T4AP, T4RSP and
					// T4A.
					val = engMgr.GetValue("UserT4AP", "Line14", i) + engMgr.GetValue("UserT4AP", "Line15", i) +
					      engMgr.GetValue("UserT4AP", "Line16", i) + engMgr.GetValue("UserT4AP", "Line17", i);
					if (Nzero(val))
					{
						engMgr.SetData("RL2", "LineC1", i, val);
					}

					val = engMgr.GetValue("UserT4AP", "Line18", i) + engMgr.GetValue("UserT4RSP", "Line22", i) +
					      engMgr.GetValue("UserT4A", "Line18", i) + engMgr.GetValue("UserT4A", "Line109", i);
					if (Nzero(val))
					{
						engMgr.SetData("RL2", "LineC2", i, val);
					}

					val = engMgr.GetValue("UserT4RSP", "Line18", i);
					if (Nzero(val))
					{
						engMgr.SetData("RL2", "LineD", i, val);
					}

					val = engMgr.GetValue("UserT4RSP", "Line20", i);
					if (Nzero(val))
					{
						engMgr.SetData("RL2", "LineF", i, val);
					}

					val = engMgr.GetValue("UserT4RSP", "Line25", i);
					if (Nzero(val))
					{
						engMgr.SetData("RL2", "LineL", i, val);
					}

					// Boxes G, H and E each add one RSP box to one RIF box on the same row.
					val = engMgr.GetValue("UserT4RSP", "Line26", i) + engMgr.GetValue("UserT4RIF", "Line20", i);
					if (Nzero(val))
					{
						engMgr.SetData("RL2", "LineG", i, val);
					}

					val = engMgr.GetValue("UserT4RSP", "Line28", i) + engMgr.GetValue("UserT4RIF", "Line22", i);
					if (Nzero(val))
					{
						engMgr.SetData("RL2", "LineH", i, val);
					}

					val = engMgr.GetValue("UserT4RSP", "Line34", i) + engMgr.GetValue("UserT4RIF", "Line18", i);
					if (Nzero(val))
					{
						engMgr.SetData("RL2", "LineE", i, val);
					}

					val = engMgr.GetValue("UserT4RSP", "Line27", i);
					if (Nzero(val))
					{
						engMgr.SetData("RL2", "LineO", i, val);
					}
				}
			}
		}
	}
}
