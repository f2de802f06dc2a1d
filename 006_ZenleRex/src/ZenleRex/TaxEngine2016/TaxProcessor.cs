using System;
using System.Data;
using System.Linq;
using static ZenleRex.TaxEngine.TaxEngineManager;
namespace ZenleRex.TaxEngine
{
	/// <summary>
	/// TaxProcessor is base class to process tax calculation 
	/// </summary>
	abstract public partial class TaxProcessor : T5013ProcessorBase
	{
		private void ProcessNetFederalTax()
		{
			TaxDataRep.UserNetFederalTaxRow row = engMgr.DataCache.UserNetFederalTax.Rows[rowId] as TaxDataRep.UserNetFederalTaxRow;
			// No row at rowId means there is nothing to compute, so nothing else in the method
			// runs.
			if (row == null) return;
			ProcessT1206();
			//We don't deal personals and credits here, rather in Federal
			row.Line424_1 = userFederalTax.Line8 + row.Line424;
			row.Line350 = userFederalTax.Line350;

			double t = 0;


			//Line 425
			row.Line425 = DolMultiply(userIncome.Line180, dividOtherEligPer) + DolMultiply(Sub(userIncome.Line120, userIncome.Line180), dividEligPer);

			//Line427 Investment Tax credit on income earned after 1987
			t = GetValue(engMgr.DataCache.T691, "L124");
			// The flag is forced on for the Line427 write, and the finally block restores the
			// caller's value even if a write throws.
			var origValue = engMgr.EnableInMemDbNotification;
			engMgr.EnableInMemDbNotification = true;
			try
			{
				// With the override checked, a user amount is kept but capped at T691 L124, and
				// the cap is not applied while loading. Without the override, Line427 tracks L124
				// and is written only when the value differs.
				if (IsChecked(row, "L427Over"))
				{
					if (row.Line427 > t && !engMgr.Loading)
					{
						row.Line427 = t;
					}
				}
				else
				{
					if (!DblEqual(row.Line427, t))
						row.Line427 = t;
				}
			}
			finally
			{
				engMgr.EnableInMemDbNotification = origValue;
			}
			//Line428 = 350+425+427
			t = 0;
			t += row.Line350;
			t += row.Line425;
			t += row.Line427;
			row.Line428 = t;
			t = row.Line424_1 - row.Line428;
			row.Line429 = t < 0 ? 0 : t;

			ProcessT2209();
			row.Line405 = row.Line431 < row.Line433_2 ? row.Line431 : row.Line433_2;
			row.Line406 = Sub(row.Line429, row.Line405);

			//Line414 Small Business Investment Tax Credit
			t = DolMultiply(row.Line413, 0.15);
			// Line414 is 15% of Line413, capped at 750. For example, 6000 gives 900, which is
			// capped to 750.
			row.Line414 = t > 750 ? 750 : t;

			//Line 419
			t = Sub(5000, row.Line413);
			if (t > row.Line411)
				t = row.Line411;

			// Line419 is 5% of whichever is smaller: Line411, or 5000 less Line413, capped at 250.
			// For example, Line413 = 1000 and Line411 = 3000 give 4000, then 3000, then 150.
			t = DolMultiply(t, 0.05);
			row.Line419 = t > 250 ? 250 : t;

			if (Nzero(userNetFederalTax.Line409) || Nzero(userNetFederalTax.Line410))
			{
				DoPoliticalContrib();
			}

			ProcessT2038();




			row.Line416 = row.Line410 + row.Line412 + row.Line419 + row.Line414;

			// Outside a Quebec or BC return, both logging lines are cleared, so the checks below
			// find nothing to report.
			if (!this._IsQuebecReturn && ProvSymbol.Equals("BC") == false)
			{
				row.Line406_3 = 0;
				row.Line406_2 = 0;
			}

			// A logging tax with no logging income, or a tax above that income, is cleared and
			// reported as an error before the credit is worked out.
			if (Nzero(row.Line406_3) && Zero(row.Line406_2))
			{
				row.Line406_3 = 0;
				engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.LoggingTaxNotLogInc);
			}
			else if (row.Line406_3 > row.Line406_2)
			{
				row.Line406_2 = row.Line406_3 = 0;
				engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.LoggingTaxGTLogInc);
			}


			double lft, rt;
			lft = DolMultiply(row.Line406_3, .666667);
			rt = DolMultiply(row.Line406_2, 0.066667);
			// Line406_1 is the smaller of the two products, so it is bounded by both the tax and
			// the income.
			row.Line406_1 = lft < rt ? lft : rt;



			// The amount before Line417 is Line406 less Line416 and Line406_1. When Line424 is
			// nonzero, T1206 Line18 replaces it.
			t = row.Line406 - row.Line416 - row.Line406_1;
			ProcessT1206();
			if (Nzero(row.Line424))
			{
				//If we have any foreign tax then
				//Total BC Tax (line 428) is less of Line 1206 Line 18
				t = GetValue(engMgr.DataCache.T1206, "Line18");
			}
			// T691 is processed before L95 is read. Line417 is written, floored at zero, only when
			// L95 is zero; otherwise it keeps its previous value.
			var processor = engMgr.GetProcessor("T691", 0);
			processor.ProcessForm();
			if (Zero(GetValue(engMgr.DataCache.T691, "L95")))
				row.Line417 = t < 0 ? 0 : t;

			if (this._IsQuebecReturn)
			{
				// Only a Quebec return takes T5006 Line11 into Line418_3; other returns get zero.
				// Line11_1 is added in both cases.
				row.Line418_3 = GetMultiValue(engMgr.DataCache.UserT5006, "Line11");
			}
			else
			{
				row.Line418_3 = 0.0;
			}




			row.Line418 = row.Line418_1 + row.Line418_2 + row.Line418_3 + GetMultiValue(engMgr.DataCache.UserT5006, "Line11_1");


			//Line 420 = 415 + 417 + 418
			row.Line420 = row.Line415 + row.Line417 + row.Line418;
			// Line420 is copied to the tax result before SetLine459, provincial tax and the tax
			// result run, so they see the current total.
			userTaxResult.Line420 = row.Line420;
			SetLine459();
			ProcessProvincialTax();
			ProcessTaxResult();
		}
		double s1SpouseBaseAmnt
		{
			get
			{
				// In bankruptcy the base amount is never prorated. Otherwise it is prorated only
				// for a new immigrant. Reading ProrateFactor still runs GetProrateFactor, which
				// may reset _isNewEmmigrant.
				if (engMgr.IsBankrupt)
					return _s1SpouseBaseAmnt;
				double p = ProrateFactor;
				return DolMultiply(_s1SpouseBaseAmnt, _isNewEmmigrant ? p : 1);

			}
		}

		private void EvaluateLine303()
		{
			TaxDataRep.FS5Row row = engMgr.DataCache.FS5.Rows[rowId] as TaxDataRep.FS5Row;
			// ClaimSpouseAmount starts true and is cleared on each path that zeroes Line303.
			ClaimSpouseAmount = true;
			bool bankrupt = engMgr.IsBankrupt;
			// Only one factor is real: bankruptP when bankrupt, p otherwise. The other stays 1, so
			// the two multiplications never compound.
			double p = 1, bankruptP = 1;
			if (bankrupt)
				bankruptP = ProrateBankRuptFactor;
			else
				p = ProrateFactor;
			row.L303L1 = _s1SpouseBaseAmnt;
			if (IsMaried && CanClainEligibleDependant == false)
			{
				// Without the L5109 override, L5109 becomes familyCA if the linked spouse's
				// worksheet has Line316 checked or Schedule 2 Line3 is nonzero; otherwise it
				// becomes zero.
				if (IsChecked(row, "L5109ov") == false)
				{

					if (engMgr.IsLinkedReturns && IsChecked(spouseEngMgr.DataCache.UserFedWorkSheet, "Line316"))
						row.L5109 = familyCA;
					else if (Zero(engMgr.GetValue(engMgr.DataCache.UserSchedule2, "Line3")) == false)
						row.L5109 = familyCA;
					else
						row.L5109 = 0;
				}
				else
				{
					// Under the override only two values are accepted, familyCA or zero; any other
					// entry is reset to zero.
					if (!DblEqual(row.L5109, familyCA) && !DblEqual(row.L5109, 0))
						row.L5109 = 0;
				}
				row.L303L3 = DolMultiply(row.L5109 + row.L303L1, _isNewEmmigrant ? p : 1);
				userFederalTax.Line303_4 = Sub(userInfo.SpouceNetIncome, _isNewEmmigrant ? userIncome.L5267 : 0);
				// Line303 is the prorated base plus L5109, less the spouse's net income. For a new
				// immigrant, L5267 is taken off that income first.
				userFederalTax.Line303 = Sub(row.L303L3, userFederalTax.Line303_4);

				userFederalTax.Line303 = DolMultiply(userFederalTax.Line303, bankruptP);
				// On linked returns, the spouse with the lower or equal net income gets zero
				// unless the other return has Line303Over checked.
				if (engMgr.IsLinkedReturns && !MyIncMoreSpInc && !IsChecked(spouseEngMgr.DataCache.UserFederalTax, "Line303Over"))
				{
					ClaimSpouseAmount = false;
					userFederalTax.Line303 = 0;
				}

				if (IsChecked(userFederalTax, "Line303Over"))
				{
					ClaimSpouseAmount = false;
					userFederalTax.Line303 = 0;
					return;
				}

			}
			else
			{
				ClaimSpouseAmount = false;
				userFederalTax.Line303 = 0;
			}
		}


		protected bool HasChildrens
		{
			get
			{
				DataTable dtDependant = engMgr.DataCache.Dependant;
				foreach (var row in dtDependant.Rows)
				{
					TaxDataRep.DependantRow depRow = row as TaxDataRep.DependantRow;

					// A child counts if born fewer than 6 years before TAX_YEAR and no address is
					// entered. A dob whose first four characters are not digits throws from
					// Convert.ToInt32.
					if (!depRow.IsdobNull() && depRow.dob.Length == 8)
					{
						int yr = Convert.ToInt32(depRow.dob.Substring(0, 4));
						if (TAX_YEAR - yr < 6)
						{
							if (depRow.IsaddrNull() || depRow.addr.Length == 0)
							{
								return true;
							}
						}
					}
				}
				return false;
			}
		}

		virtual protected int DependantLTE18Count
		{
			get
			{
				double myNetIncome = userNetIncome.Line236;
				double spouceNetIncome = userInfo.SpouceNetIncome;

				// The result is -1 when married, unless the returns are linked and this return has
				// the higher net income. The caller must treat -1 as "not applicable", not as a
				// count.
				if (!IsMaried || (engMgr.IsLinkedReturns && myNetIncome > spouceNetIncome))
				{
					int count = 0;
					string childFN = GetString("FS5", "L305FN");
					string childLN = GetString("FS5", "L305LN");

					DataTable dtDependant = engMgr.DataCache.Dependant;
					foreach (var row in dtDependant.Rows)
					{
						TaxDataRep.DependantRow depRow = row as TaxDataRep.DependantRow;

						if (!depRow.IsdobNull() && depRow.dob.Length == 8)
						{

							int yr = Convert.ToInt32(depRow.dob.Substring(0, 4));
							if (TAX_YEAR - yr <= 18)
							{
								// A dependant aged 18 or under by year difference counts unless
								// both names match the FS5 L305 child. A null name always counts.
								if (depRow.IsfnameNull() || depRow.IslnameNull() || !depRow.fname.Equals(childFN) || !(depRow.lname.Equals(childLN)))
								{
									count++;
								}
							}
						}
					}
					return count;
				}
				return -1;
			}
		}

		virtual protected int Line366Count
		{
			get
			{
				TaxDataRep.FS5Row row;

				double myNetIncome = userNetIncome.Line236;
				double spouceNetIncome = userInfo.SpouceNetIncome;
				row = engMgr.DataCache.FS5.Rows[rowId] as TaxDataRep.FS5Row;

				// Unlike DependantLTE18Count, this test ignores IsMaried. Unlinked returns always
				// count, and linked returns count only for the higher net income.
				if (!engMgr.IsLinkedReturns || (engMgr.IsLinkedReturns && myNetIncome > spouceNetIncome))
				{
					int count = 0;
					DataTable dtDependant = engMgr.DataCache.Dependant;
					foreach (var _row in dtDependant.Rows)
					{
						TaxDataRep.DependantRow depRow = _row as TaxDataRep.DependantRow;
						if (!depRow.IsdobNull() && depRow.dob.Length == 8)
						{
							int yr = Convert.ToInt32(depRow.dob.Substring(0, 4));
							bool column305Matched = false;
							// The L305 match uses the first name only and needs a nonzero L5110.
							if (Nzero(row.L5110) && !row.IsL305FNNull() && !depRow.IsfnameNull() && depRow.fname.Equals(row.L305FN))
								column305Matched = true;

							if (TAX_YEAR - yr < 18)
							{
								// Under-18 dependants count when not marked infirm "1" or "2", or
								// when they match L305. They must also have a null or ValidChild2
								// relationship and no address.
								if (column305Matched || depRow.IsinfirmNull() || (!depRow.infirm.Equals("2") && !depRow.infirm.Equals("1")))
								{
									if (depRow.IsrelatNull() || ValidChild2(depRow.relat))
									{
										if (depRow.IsaddrNull() || depRow.addr.Length == 0)
										{
											count++;
										}
									}
								}
							}
						}
					}
					return count;
				}
				return -1;
			}
		}

		virtual protected int Line352Count
		{
			get
			{
				double myNetIncome = userNetIncome.Line236;
				double spouceNetIncome = userInfo.SpouceNetIncome;
				TaxDataRep.FS5Row row = engMgr.DataCache.FS5.Rows[rowId] as TaxDataRep.FS5Row;
				if (!engMgr.IsLinkedReturns || (engMgr.IsLinkedReturns && myNetIncome > spouceNetIncome))
				{
					int count = 0;
					DataTable dtDependant = engMgr.DataCache.Dependant;
					foreach (var _row in dtDependant.Rows)
					{
						TaxDataRep.DependantRow depRow = _row as TaxDataRep.DependantRow;
						if (!depRow.IsdobNull() && depRow.dob.Length == 8)
						{

							int yr = Convert.ToInt32(depRow.dob.Substring(0, 4));
							//Immediate family member or Infirm dependants
							if (TAX_YEAR - yr < 18 && !depRow.IsinfirmNull() && (depRow.infirm.Equals("2") || depRow.infirm.Equals("1")))
							{
								if (depRow.IsrelatNull() || ValidChild2(depRow.relat))
								{
									if (depRow.IsaddrNull() || depRow.addr.Length == 0)
									{
										bool c305Matched = false;
										if (Nzero(row.L5110) && !row.IsL305FNNull() && !depRow.IsfnameNull() && depRow.fname.Equals(row.L305FN))
											c305Matched = true;
										if (!c305Matched)
											count++;
									}
								}

							}
						}
					}
					return count;
				}
				return -1;
			}
		}


		void SetLine459()
		{
			// Fitness500LimitAmount is reset on every call, so it stays zero when the override is
			// checked.
			Fitness500LimitAmount = 0;
			if (IsChecked(userTaxResult, "Line458_1"))
			{
				if (userTaxResult.Line458 > 22000)
					userTaxResult.Line458 = 22000;
				// The info message is raised only while Line458 is the column being edited.
				// ProcessingColName is then cleared so later passes do not repeat it.
				if (this.ProcessingColName.Equals("Line458"))
				{
					engMgr.ReportError2(TaxEngineSeverity.INFO, MSGID.FitnessArtMaxClaimed, "500", "16");
					this.ProcessingColName = "";
				}

				userTaxResult.Line459 = DolMultiply(userTaxResult.Line458, 0.15);
			}
			else
			{
				var spouceNetIncome = userInfo.SpouceNetIncome;
				// Only the spouse with the higher net income on linked married returns, or any
				// unmarried or unlinked filer, gets the computed amount; otherwise Line458 is
				// zeroed.
				bool bRet = !IsMaried || !engMgr.IsLinkedReturns || (engMgr.IsLinkedReturns && (userNetIncome.Line236 > spouceNetIncome));
				double line458 = 0;
				foreach (var row in engMgr.DataCache.Dependant.Rows)
				{
					TaxDataRep.DependantRow _row = row as TaxDataRep.DependantRow;
					if (_row.IsdobNull() || _row.dob.Length != 8)
						continue;
					int yr = Convert.ToInt32(_row.dob.Substring(0, 4));
					// An infirm "2" dependant aged 18 or under adds the fitness amount capped at
					// 500, plus another 500 when the amount is at least 100. For example, 300
					// gives 800. Other dependants aged 16 or under add only the capped amount.
					if (_row.IsinfirmNull() == false && _row.infirm.Equals("2") && (TAX_YEAR - yr <= 18))
					{
						if (_row.IsFitnNull() == false)
						{
							if (_row.Fitn <= 500)
								line458 += _row.Fitn;
							else
								line458 += 500;

							//Has the dependent attained the age of 18 in the taxation year?
							//Is the dependant’s fitness amount > $99?
							//see page 9 of 2014 T2 instrunction here -http://www.cra-arc.gc.ca/E/pub/tg/t4011/t4011-14e.pdf?wbdisable=true
							if (_row.Fitn >= 100)
								line458 += 500;

							/*New limits in 2014 - these new limits allow individuals to claim a greater amount of 
							 * their children’s fitness amounts if they are claiming the separate amounts for each 
							 * child for the costs of the fitness activities.
							 */
							if (_row.Fitn <= 500)
								Fitness500LimitAmount += _row.Fitn;
							else
								Fitness500LimitAmount += 500;

							if (_row.Fitn >= 100)
								Fitness500LimitAmount += 500;
						}
					}
					else if (TAX_YEAR - yr <= 16)
					{
						if (_row.IsFitnNull() == false)
						{
							if (_row.Fitn <= 500)
								line458 += _row.Fitn;
							else
								line458 += 500;

							if (_row.Fitn <= 500)
								Fitness500LimitAmount += _row.Fitn;
							else
								Fitness500LimitAmount += 500;
						}
					}
				}


				// Line458 is written only when it differs, with notifications forced on. Line459
				// is then 15% of the final Line458.
				var origValue = engMgr.EnableInMemDbNotification;
				engMgr.EnableInMemDbNotification = true;
				if (bRet)
				{
					if (!DblEqual(userTaxResult.Line458, line458))
						userTaxResult.Line458 = line458;
				}
				else
				{
					if (!DblEqual(userTaxResult.Line458, 0))
						userTaxResult.Line458 = 0;
				}
				engMgr.EnableInMemDbNotification = origValue;
				userTaxResult.Line459 = DolMultiply(userTaxResult.Line458, 0.15);
			}
		}

		void SetLine370()
		{

			// While loading, or with Line370_1 checked, the entered Line370 is only capped at
			// 22000 and Art500LimitAmount is left unchanged.
			if (IsChecked(userFederalTax, "Line370_1") || engMgr.Loading)
			{
				if (userFederalTax.Line370 > 22000)
					userFederalTax.Line370 = 22000;
				if (ProcessingColName.Equals("Line370"))
				{
					engMgr.ReportError2(TaxEngineSeverity.INFO, MSGID.FitnessArtMaxClaimed, "250", "16");
					this.ProcessingColName = "";
				}
			}
			else
			{
				var spouceNetIncome = userInfo.SpouceNetIncome;
				bool bRet = !IsMaried || !engMgr.IsLinkedReturns || (engMgr.IsLinkedReturns && (userNetIncome.Line236 > spouceNetIncome));
				double line370 = 0;
				Art500LimitAmount = 0;
				foreach (var row in engMgr.DataCache.Dependant.Rows)
				{
					TaxDataRep.DependantRow _row = row as TaxDataRep.DependantRow;
					if (_row.IsdobNull() || _row.dob.Length != 8)
						continue;
					int yr = Convert.ToInt32(_row.dob.Substring(0, 4));
					// An infirm "2" dependant aged 18 or under adds the arts amount capped at 250
					// to Line370, and capped at 500 to Art500LimitAmount. Each gets another 500
					// when the amount is at least 100. For example, 400 gives 750 and 900.
					if (_row.IsinfirmNull() == false && _row.infirm.Equals("2") && (TAX_YEAR - yr <= 18))
					{
						if (_row.IsArtNull() == false)
						{
							if (_row.Art <= 250)
								line370 += _row.Art;
							else
								line370 += 250;

							if (_row.Art <= 500)
								Art500LimitAmount += _row.Art;
							else if (_row.Art > 500)
								Art500LimitAmount += 500;

							//see page 9 of 2014 T2 instrunction here -http://www.cra-arc.gc.ca/E/pub/tg/t4011/t4011-14e.pdf?wbdisable=true
							if (_row.Art >= 100)
							{
								line370 += 500;
								Art500LimitAmount += 500;
							}

						}
					}
					else if (TAX_YEAR - yr <= 16)
					{
						if (_row.IsArtNull() == false)
						{
							if (_row.Art <= 250)
								line370 += _row.Art;
							else
								line370 += 250;
							
							
							if (_row.Art <= 500)
								Art500LimitAmount += _row.Art;
							else if (_row.Art > 500)
								Art500LimitAmount += 500;
						}
					}
				}

				var origValue = engMgr.EnableInMemDbNotification;
				engMgr.EnableInMemDbNotification = true;
				if (bRet)
				{
					if (!DblEqual(userFederalTax.Line370, line370))
						userFederalTax.Line370 = line370;
				}
				else
				{
					if (!DblEqual(userFederalTax.Line370, 0))
						userFederalTax.Line370 = 0;
				}
				engMgr.EnableInMemDbNotification = origValue;
			}
		}

		void SetLine324(double prorate)
		{
			TaxDataRep.DependantRow _row;
			// bRet is never cleared in this method, so each branch taken below is the true branch.
			bool bRet = true;
			double line324 = 0;
			double line5860 = 0;

			foreach (var row in engMgr.DataCache.Dependant.Rows)
			{
				_row = row as TaxDataRep.DependantRow;
				bool bIs5860 = true;

				if (_row.IsTuiTr_pClNull() == false && _row.TuiTr_pCl.Equals("No"))
					bIs5860 = false;

				// A tuition transfer counts unless TuiTrCl is "No", and is capped per dependant at
				// s11MaxTransfer. TuiTr_p is handled separately, gated by TuiTr_pCl and capped at
				// Line5860Max.
				if (_row.IsTuiTrClNull() || _row.TuiTrCl.Equals("No") == false)
				{
					if (bRet && _row.IsTuiTrNull() == false)
					{
						if (_row.TuiTr <= s11MaxTransfer)
							line324 += _row.TuiTr;
						else
							line324 += s11MaxTransfer;
					}
				}
				if (bIs5860 && _row.IsTuiTr_pNull() == false)
				{
					if (_row.TuiTr_p <= Line5860Max)
						line5860 += _row.TuiTr_p;
					else
						line5860 += Line5860Max;
				}
			}
			var origValue = engMgr.EnableInMemDbNotification;
			engMgr.EnableInMemDbNotification = true;
			if (bRet)
			{
				// Line324 keeps the unprorated total, and Line324_1 and the 5860 amount carry it
				// scaled by the caller's prorate.
				userFederalTax.Line324 = line324;
				userFederalTax.Line324_1 = DolMultiply(line324, prorate);
			}
			else
			{
				userFederalTax.Line324 = 0;
				userFederalTax.Line324_1 = 0;
			}

			if (bRet)
			{
				line5860 = DolMultiply(line5860, prorate);
				Line5860 = line5860;
				P428.L5860_1 = line5860;
			}
			else
			{
				Line5860 = 0;
				P428.L5860_1 = 0;
			}

			engMgr.EnableInMemDbNotification = origValue;
		}

		protected float ProrateBankRuptFactor
		{
			get
			{
				// Both factor properties recompute or reuse the cached factor on every read, and
				// each read also resets _isNewEmmigrant.
				return GetProrateFactor(true);
			}
		}
		protected float ProrateFactor
		{
			get
			{
				return GetProrateFactor(false);
			}
		}

		protected bool IsNewImmigrant
		{
			get
			{
				return _isNewEmmigrant;
			}
		}


		float GetProrateFactor(bool bBankruptOnly)
		{
			try
			{
				string strT1S8 = "";//entry string
				string strStatusInCanada = "";//departure string


				bool IsT1_274 = false; //over 90%?

				// Entry defaults to January 1. EntryDate's first two digits become the month and
				// the next two the day.
				DateTime entryDate = new DateTime(TAX_YEAR, 1, 1);
				this._isNewEmmigrant = false;

				if (!bBankruptOnly)
				{
					if (!userInfo.IsEntryDateNull())
					{
						strT1S8 = GetString(userInfo, "EntryDate");

						if (strT1S8.Length >= 4)
						{
							int yy = Convert.ToInt32(strT1S8.Substring(0, 2));
							int mm = Convert.ToInt32(strT1S8.Substring(2, 2));
							entryDate = new DateTime(TAX_YEAR, yy, mm);
							double line11 = userIncome.L5292N = userIncome.L5292;
							double line14 = userIncome.L5293N = userIncome.L5293;
							double m = 100;
							if (Nzero(line14))
							{
								// m is Line11's share of Line11 plus Line14, in percent. For
								// example, 95000 and 5000 give 95, which is at least 90, so the
								// 90% rule applies. A zero Line14 leaves m at 100.
								m = line11 * 100 / (line11 + line14);
							}

							if (m >= 90.0)
							{
								IsT1_274 = true;
								Netfile.RL90P = "Y";
							}
							else
							{
								_isNewEmmigrant = true;
							}

							// The N copies are checked after truncating to int, so values below 1,
							// such as 0.5, are also replaced by 1.0.
							if ((int)userIncome.L5292N == 0)
								userIncome.L5292N = 1.0;
							if ((int)userIncome.L5293N == 0)
								userIncome.L5293N = 1.0;

							if (IsMaried)
							{
								userIncome.L5263N = userIncome.L5263;
								userIncome.L5267N = userIncome.L5267;
								if ((int)userIncome.L5263N == 0)
									userIncome.L5263N = 1.0;
								if ((int)userIncome.L5267N == 0)
									userIncome.L5267N = 1.0;
							}
							else
							{
								userIncome.L5263N = 0;
								userIncome.L5267N = 0;
							}
						}
						else
						{
							userIncome.L5292N = userIncome.L5292 = 0;
							userIncome.L5293N = userIncome.L5293 = 0;
							userIncome.L5263N = userIncome.L5263 = 0;
							userIncome.L5267N = userIncome.L5267 = 0;
						}

					}
					else
					{
						userIncome.L5292N = userIncome.L5292 = 0;
						userIncome.L5293N = userIncome.L5293 = 0;
						userIncome.L5263N = userIncome.L5263 = 0;
						userIncome.L5267N = userIncome.L5267 = 0;
					}

					//S8-2-3
					if (!userInfo.IsDepartureDateNull())
					{
						strStatusInCanada = GetString(userInfo, "DepartureDate");
					}
				}

				//we dont need to p rorate if reside for FULL TAX YEAR
				//We cant pro rate from Bank rupt when T1S8 is not entered/departure date not entered

				if (strT1S8.Length == 0 | IsT1_274 && strStatusInCanada.Length == 0 && !engMgr.IsBankrupt)
				{
					return 1.0f;
				}

				string strBankruptEnd = GetString(userInfo, "DateOfBankrupt");


				if (strStatusInCanada.Length > 0 && (strT1S8 == null || strT1S8.Length == 0) && strBankruptEnd.Length == 0)
				{
					_isNewEmmigrant = true;
				}

				// The cached ratio is reused only while the entry, departure and bankruptcy
				// strings all match the ones used to compute it.
				if (_prorateFactor > 0 && _startStr.Equals(strT1S8) == true && _departStr.Equals(strStatusInCanada) && _bankruptStr.Equals(strBankruptEnd))
					return (float)_prorateFactor;

				{

					_startStr = strT1S8;

					DateTime depDate = new DateTime(TAX_YEAR, 12, 31);

					if (strStatusInCanada.Length > 0)
					{
						int mm = Convert.ToInt32(strStatusInCanada.Substring(0, 2));
						int dd = Convert.ToInt32(strStatusInCanada.Substring(2, 2));
						depDate = new DateTime(TAX_YEAR, mm, dd);
					}

					DateTime bankruptEndDate = new DateTime(TAX_YEAR, 12, 31);

					if (engMgr.IsBankrupt)
					{
						bankruptEndDate = engMgr.PreBankruptDate;
					}

					TimeSpan ts = depDate.Subtract(entryDate);

					if (bankruptEndDate < depDate && bankruptEndDate > entryDate)
					{
						ts = bankruptEndDate.Subtract(entryDate);
					}

					float days = TaxFormProcessor.NumberOfDaysInYear;
					// Both ends are counted. For example, July 1 to December 31 is 183 days plus
					// 1, so 184/365, about 0.504, in a 365-day year. A ratio outside 0 to 1 falls
					// back to 1.
					float ratio = (float)(ts.Days + 1) / days;
					if (ratio < 0 || ratio > 1.0)
						ratio = 1.0f;
					_prorateFactor = ratio;

					_departStr = strStatusInCanada;
					_bankruptStr = strBankruptEnd;


					if (_departStr.Length > 0 && (strT1S8 == null || strT1S8.Length == 0) && _bankruptStr.Length == 0)
					{
						_isNewEmmigrant = true;
					}


					return ratio;
				}
			}
			catch (Exception)
			{
				// Any failure here, such as a malformed date string or an impossible month or day,
				// yields a factor of 1, meaning no proration.
				return 1.0f;
			}
		}
	}
}
