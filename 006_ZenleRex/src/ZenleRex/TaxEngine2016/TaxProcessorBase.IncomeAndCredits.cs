/*
 * Computes the income section of the return row selected by rowId, and then the federal worksheet
 * amounts, from the slip and schedule tables in engMgr.DataCache. ProcessIncome runs helper
 * processors (T1212, Schedule 4, Schedule 7, Schedule 3, T1032) before reading their results, then
 * totals Line150; when processAll is set it goes on to net income and the Netfile fields. On
 * linked returns it reads the spouse's engine manager and writes Spouce* values into the spouse's
 * UserInfo, which DoMedicalClaim reads back as userInfo.Spouce*. ProcessWorkSheet fills the top
 * worksheet lines and then runs each Do* credit calculation on the same UserFedWorkSheet row.
 */
using System;
using System.Data;
using ZenleRex;

namespace ZenleRex.TaxEngine {
	public abstract partial class TaxProcessor : T5013ProcessorBase {
		/// <summary>
		/// Fills the UserIncome row in place; when processAll is false it stops after Line150, so
		/// net income and Netfile values are left as they were.
		/// </summary>
		protected virtual void ProcessIncome(bool processAll) {
			TaxDataRep.UserIncomeRow income = engMgr.DataCache.UserIncome.Rows[rowId] as TaxDataRep.UserIncomeRow;
			// A missing income row for rowId ends processing with nothing changed.
			if(income == null)
				return;
			// Runs before Line101 because Line101 reads T1212 Line4, which this step produces.
			ProcessT1212();
			income.Line101 = GetMultiValue(engMgr.DataCache.T4, "Line14") +
				GetValue(engMgr.DataCache.T1212, "Line4") - GetMultiValue(engMgr.DataCache.UserT1Line104, "Line06");
			// T4 Line87 amounts count toward Line101 only when federal Line362 or Line395 is
			// positive.
			if(userFederalTax.Line362 > 0 || userFederalTax.Line395 > 0) {
				income.Line101 += GetMultiValue(engMgr.DataCache.T4, "Line87");
			}
			income.Line102 = GetMultiValue(engMgr.DataCache.T4, "Line42");
			income.Line104 = Line104Amount();
			// The two age gates differ: Line113 needs age 65 or more, while Line146 needs only 60.
			if(UserAge() >= 65) {
				income.Line113 = GetMultiValue(engMgr.DataCache.UserT4AOAS, "Line18");
			} else {
				income.Line113 = 0;
			}
			if(UserAge() >= 60) {
				income.Line146 = GetMultiValue(engMgr.DataCache.UserT4AOAS, "Line21");
			} else {
				income.Line146 = 0;
			}
			income.Line114 = GetMultiValue(engMgr.DataCache.UserT4AP, "Line20");
			income.Line115 = Line115Amount();
			income.Line152 = GetMultiValue(engMgr.DataCache.UserT4AP, "Line16");
			income.Line119 = Sub(GetMultiValue(engMgr.DataCache.UserT4E, "Line14"), GetMultiValue(engMgr.DataCache.UserT4E, "Line18"));
			// Schedule 4 is processed first so that Line120 and Line121 read current values.
			ProcessSchedule4();
			income.Line120 = GetValue(engMgr.DataCache.UserSchedule4, "Line120");
			income.Line121 = GetValue(engMgr.DataCache.UserSchedule4, "Line121");
			income.Line122 = GetMultiValue(engMgr.DataCache.T5013, "Line22");
			income.Line125 = GetMultiValue(engMgr.DataCache.UserT4A, "Line131");
			ProcessSchedule7();
			income.Line129_1 = GetMultiValue(engMgr.DataCache.UserT4RSP, "Line16");
			income.Line129_1 += GetMultiValue(engMgr.DataCache.UserT4RSP, "Line18");
			income.Line129_1 += GetMultiValue(engMgr.DataCache.UserT4RSP, "Line28");
			income.Line129_1 += GetMultiValue(engMgr.DataCache.UserT4RSP, "Line34");
			income.Line129_1 += GetMultiValue(engMgr.DataCache.UserT4RSP, "Line20");
			income.Line129_1 += GetMultiValue(engMgr.DataCache.UserT4RSP, "Line22");
			income.Line129_1 += GetMultiValue(engMgr.DataCache.UserT4RSP, "Line26");
			// Line129_2 to Line129_4 are not set here, so whatever they already hold is added to
			// the slip total.
			income.Line129 = income.Line129_1 + income.Line129_2 + income.Line129_3 + income.Line129_4;
			income.Line130 = Line130Amount();
			income.Line144 = 0;
			// Each T5007 Line10 amount goes to Line144 unless the row's IsInd box is checked, in
			// which case it goes to the L144Ind field; both restart from zero on every run.
			L144Ind = 0;
			DataTable findTable = engMgr.DataCache.UserT5007;
			if (findTable != null) {
				for (int i = 0; i < findTable.Rows.Count; i++) {
					DataRow row = findTable.Rows[i];
					try {
						if (!row.IsNull(findTable.Columns["Line10"])) {
							if (!IsChecked(row, "IsInd")) {
								income.Line144 += (double)row["Line10"];
							} else {
								L144Ind += (double)row["Line10"];
							}
						}
					} catch (Exception) { }
				}
			}
			// Keeps Line236 as it stood before this pass recomputes net income further down.
			_usedNetIncome = userNetIncome.Line236;
			double social = GetMultiValue(engMgr.DataCache.UserT5007, "Line11");
			if (!engMgr.IsLinkedReturns) {
				income.Line145 = social;
			} else {
				double spouseSocial = spouseEngMgr.GetMultiValue(spouseEngMgr.DataCache.UserT5007, "Line11");
				// On linked returns the combined social amounts go to one spouse: the one with the
				// higher net income after removing their own Line214 minus Line235 and Line145
				// gets both, the lower gets 0, and a tie keeps their own amount.
				bool upLimit = Nzero(social) || Nzero(spouseSocial);
				if(upLimit) {
					double otherInc = Sub(spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserNetIncome, "Line214"), spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserNetIncome, "Line235")) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserIncome, "Line145");
					// income.Line145 here still holds the value stored on the previous run,
					// because it is only assigned below.
					double theOtherInc = Sub(userNetIncome.Line214, userNetIncome.Line235) + income.Line145;
					double myAft = userNetIncome.Line236 - theOtherInc;
					double spouseAft = userInfo.SpouceNetIncome - otherInc;

					if (myAft > spouseAft) {
						income.Line145 = social + spouseSocial;
					} else if(myAft < spouseAft) {
						income.Line145 = 0;
					} else {
						income.Line145 = social;
					}
				} else {
					// When neither spouse has a social amount, Line145 is zero.
					income.Line145 = 0;
				}
			}
			// The Schedule 3 processor is looked up by name and may be absent; T936 is processed
			// only when it is present.
			var ts3 = engMgr.GetProcessor("UserSchedule3", 0) as TaxFormS3Processor;
			if (ts3 != null) {
				ts3.ProcessForm(true);
				ProcessT936();
			}
			income.Line117_1 = GetMultiValue(engMgr.DataCache.RC62, "Line10");
			// Line117_1 is cleared if both this return and the spouse report UCCB, and an error is
			// logged.
			if (Nzero(income.Line117_1) && Nzero(userInfo.SpouceUCCB)) {
				engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.UCCBError);
				// Notification is switched on only around the write to RC62 and then restored, so
				// callers keep their own setting.
				bool isNotify = engMgr.EnableInMemDbNotification;
				engMgr.EnableInMemDbNotification = true;
				if (!DblEqual(income.Line117_1, 0))
					income.Line117_1 = 0;
				SetValue("RC62", "Line10", 0);
				engMgr.EnableInMemDbNotification = isNotify;
			}

			// These writes put this return's UCCB, UCCR and RDSP amounts into the spouse's
			// UserInfo, where the spouse's own calculations read them as Spouce* fields.
			if (engMgr.IsLinkedReturns) {
				spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, "SpouceUCCB", income.Line117_1);
				spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, "SpouceUCCR", userNetIncome.Line213);
				spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, "SpouceRDSPR", userNetIncome.Line232_9);
				spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, "SpouceRDSPI", userIncome.Line125);
			}

			income.Line117 = Sub(income.Line117_1, income.Line185);

			double line147 = 0;
			line147 += income.Line144;
			line147 += income.Line145;
			line147 += income.Line146;

			// T1032 is processed only when its LSplit box is checked.
			if (IsChecked("T1032", "LSplit")) {
				ProcessT1032();
			}
			userIncome.Line141 = GetMultiValue(engMgr.DataCache.T2042P2, "L9946_1") + (_useT1163 ? GetInt(engMgr.DataCache.T1163P1, "L9946_1") : 0) + userIncome.T5013FN;
			// With Sec31 checked, a loss is limited: maxP is the loss capped at 32500, and the
			// limit is 2500 plus half of what exceeds 2500. For a loss of 10000, if Sub(10000,
			// 2500) yields 7500, the limit is 6250 and Line141 becomes -6250.
			if (userIncome.Line141 < 0 && IsChecked(userIncome, "Sec31")) {
				double maxP = -userIncome.Line141;
				if (maxP > 32500)
					maxP = 32500;
				double max = 2500 + Sub(maxP, 2500) * 0.5;
				if (maxP > max) {
					userIncome.Line141 = -max;
				}
				userIncome.Line141_1 = -(GetMultiValue(engMgr.DataCache.T2042P2, "L9946") + (_useT1163 ? GetInt(engMgr.DataCache.T1163P1, "L9946") : 0) + userIncome.T5013FN);
				// Line141_1 never stays negative; it is floored at 0.
				if (userIncome.Line141_1 < 0)
					userIncome.Line141_1 = 0;
			}
			// Line141N is set to 1 when Line168 has an amount but Line141 is zero, and otherwise
			// copies Line141.
			if (NzeroDol(userIncome.Line168) && ZeroDol(userIncome.Line141)) {
				userIncome.Line141N = 1;
			} else {
				userIncome.Line141N = userIncome.Line141;
			}

			double line150 = 0;
			line150 += income.Line101;
			line150 += income.Line104;
			line150 += income.Line113;
			line150 += income.Line114;
			line150 += income.Line115;
			line150 += income.Line116;
			line150 += income.Line117;
			line150 += income.Line119;
			line150 += income.Line120;
			line150 += income.Line121;
			line150 += income.Line122;
			line150 += income.Line125;
			line150 += income.Line126;
			line150 += income.Line127;
			line150 += income.Line128;
			line150 += income.Line129;
			line150 += income.Line130;
			line150 += income.Line135;
			line150 += income.Line137;
			line150 += income.Line139;
			line150 += income.Line141;
			line150 += income.Line143;
			line150 += line147;
			// LineSE totals the same five lines, 135 to 143, that are also added into line150
			// above.
			income.LineSE = income.Line135 + income.Line137 + income.Line139 + income.Line141 + income.Line143;
			income.Line147 = line147;
			// Line150Changed runs only when the new total differs from the stored one, so the
			// comparison must come before Line150 is overwritten.
			if (!DblEqual(income.Line150, line150)) {
				Line150Changed();
			}
			income.Line150 = line150;
			if(!processAll)
				return;
			ProcessNETFILE();
			double preAmount = userNetIncome.Line232_2_1;
			// Dependant expenses trigger an extra net income pass; a further pass runs if
			// Line232_2_1 moved during the first false pass, because other values depend on it.
			if (engMgr.DataCache.DependExp.Rows.Count > 0) {
				ProcessNetIncome(true);
			}
			ProcessNetIncome(false);
			if (!DblEqual(preAmount, userNetIncome.Line232_2_1)) {
				ProcessNetIncome(false);
			}
			// The T4 totals are cut to whole units by the int cast.
			double L5363_1 = (int)GetMultiValue(engMgr.DataCache.T4, "Line71");
			double L5347_1 = (int)GetMultiValue(engMgr.DataCache.T4, "Line81");
			// When T4 Line81 has any total, it is rebuilt from only the T4 rows whose Line29 text
			// is "11".
			if (Nzero(L5347_1)) {
				L5347_1 = 0;
				DataTable T04 = engMgr.FindTable("T4");
				for (int i = 0; T04 != null && i < T04.Rows.Count; i++) {
					try {
						if (!T04.Rows[i].IsNull(T04.Columns["Line29"]) && T04.Rows[i]["Line29"].ToString().Equals("11"))
							L5347_1 += GetValue(engMgr.DataCache.T4, "Line81", i);
					} catch (Exception) { }
				}
			}
			if (Nzero(L5363_1) || Nzero(L5347_1)) {
				Netfile.L5363_1 = L5363_1;
				// Netfile L5347_1 gets the L5363_1 amount only when Line150 is nonzero and differs
				// from Line101; the filtered Line81 sum is always added.
				if (Nzero(userIncome.Line150) && userIncome.Line150 != userIncome.Line101) {
					Netfile.L5347_1 = L5363_1;
				} else {
					Netfile.L5347_1 = 0;
				}
				Netfile.L5347_1 += L5347_1;
			} else {
				Netfile.L5363_1 = 0;
				Netfile.L5347_1 = 0;
			}
			// L5363_2 is taken from RC383 only while it is zero, so a value already there is kept.
			if(Zero(Netfile.L5363_2)) {
				Netfile.L5363_2 = GetValue(engMgr.DataCache.RC383, "L5881");
			}
			Netfile.L5363 = Netfile.L5363_1 + Netfile.L5363_2;
			Netfile.L5347 = Netfile.L5347_1 + Netfile.L5347_2;
			// L5347 is floored at 0 after the two parts are summed.
			if(Netfile.L5347 < 0)
				Netfile.L5347 = 0;
		}
		/// <summary>
		/// Returns half the positive parts of Schedule 3 Line124 and Line155, capped at Line127 and
		/// zero when Line127 is zero. For example, 1000 and -200 give 500; with Line127 at 300 the
		/// result is 300.
		/// </summary>
		protected double S3Line124Offset {
			get {
				double result = 0;
				double v = GetValue(engMgr.DataCache.UserSchedule3, "Line124");
				if (v > 0)
					result += v;
				v = GetValue(engMgr.DataCache.UserSchedule3, "Line155");
				if (v > 0)
					result += v;
				result = result * 0.5;
				double line127 = userIncome.Line127;
				if (Zero(line127) || result < 0)
					return 0;
				if (line127 < result)
					return line127;
				return result;
			}
		}

		/// <summary>
		/// Totals, in row.Line318_9, the transferable amount over every claimed dependant with both
		/// names set and infirm "2". The per-step cells Line318_2 to Line318_8 keep the values of
		/// the last such dependant.
		/// </summary>
		private void ProcessDisabilityTransfer(TaxDataRep.UserFedWorkSheetRow row) {
			TaxDataRep.UserT778Row t778Row = engMgr.DataCache.UserT778.Rows[rowId] as TaxDataRep.UserT778Row;
			// Proration follows the bankruptcy flag: bankrupt returns scale each dependant's
			// result, and new immigrants scale the base amount instead.
			double proValue = 1;
			double proBank = 1;
			if (engMgr.IsBankrupt) {
				proBank = ProrateBankRuptFactor;
			} else {
				proValue = ProrateFactor;
			}
			row.Line318_9 = 0;
			row.Line318_1 = DolMultiply(FWSLine318_1, IsNewImmigrant ? proValue : 1);
			foreach (object o in engMgr.DataCache.Dependant.Rows) {
				TaxDataRep.DependantRow dependantRow = (o as DataRow) as TaxDataRep.DependantRow;
				if(dependantRow != null && !dependantRow.IslnameNull() && !dependantRow.IsfnameNull() && !dependantRow.IsinfirmNull() && dependantRow.infirm.Equals("2") && !dependantRow.IsclaimNull() && dependantRow.claim.Equals("Yes")) {
					double line318_2 = dependantRow.FWS_2;
					// Line318_2 is zeroed when the dependant is 18 or older in TAX_YEAR, judged
					// from the first four characters of dob.
					if(!dependantRow.IsdobNull() && dependantRow.dob.Length > 4) {
						int dBirth = Convert.ToInt32(dependantRow.dob.Substring(0, 4));
						if(TaxEngineManager.TAX_YEAR - dBirth >= 18) {
							line318_2 = 0;
						}
					}
					double line318_3 = row.Line318_1 + line318_2;
					double line318_4 = dependantRow.FWS_4;
					double line318_6 = dependantRow.FWS_6;
					// Worked case: base 8000 and FWS_2 4700 give line318_3 12700; FWS_4 2000 gives
					// 14700; minus FWS_6 5000 gives 9700; the smaller of 12700 and 9700, that is
					// 9700, is added before bankruptcy proration.
					double line318_5 = line318_3 + line318_4;
					double line318_7_1 = line318_5 - line318_6;
					double line318_7 = line318_7_1 > 0 ? line318_7_1 : 0;
					double line318_8 = line318_3 < line318_7 ? line318_3 : line318_7;
					row.Line318_9 += DolMultiply(line318_8, proBank);
					row.Line318_2 = line318_2;
					row.Line318_3 = line318_3;
					row.Line318_4 = line318_4;
					row.Line318_5 = line318_5;
					row.Line318_6 = line318_6;
					row.Line318_7 = line318_7;
					row.Line318_8 = line318_8;
				}
			}
		}

		private void DoAgeAmount() {
			TaxDataRep.UserFedWorkSheetRow row = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
			int age = UserAge();
			if (age >= 65) {
				// A return that is deceased at exactly age 65 gets no age amount.
				if (age == 65 && engMgr.IsDeceased) {
					row.Line301_2 = row.Line301_4 = row.Line301_5 = row.Line301_6 = row.Line301_6S = 0;
					return;
				}
				// Computes the same offset as S3Line124Offset.
				double s3Line124 = 0;
				double v = GetValue(engMgr.DataCache.UserSchedule3, "Line124");
				if (v > 0)
					s3Line124 += v;
				v = GetValue(engMgr.DataCache.UserSchedule3, "Line155");
				if (v > 0)
					s3Line124 += v;
				s3Line124 = s3Line124 * 0.5;
				double line127 = userIncome.Line127;
				if (Zero(line127) || s3Line124 < 0)
					s3Line124 = 0;
				if (line127 < s3Line124)
					s3Line124 = line127;
				double proValue = 1;
				double proBank = 1;
				// Bankrupt returns keep the unprorated base and threshold and prorate only the
				// final amount; others prorate base and threshold for new immigrants.
				if (engMgr.IsBankrupt) {
					proBank = ProrateBankRuptFactor;
					row.Line301_1 = FWSLine301_1;
					row.Line301_3 = FWSLine301_3;
				} else {
					proValue = ProrateFactor;
					row.Line301_1 = DolMultiply(FWSLine301_1, IsNewImmigrant ? proValue : 1);
					row.Line301_3 = DolMultiply(FWSLine301_3, IsNewImmigrant ? proValue : 1);
				}
				ComputeWSLine301_6(row, s3Line124, proBank);
				row.Line301_6S = row.Line301_6;
				return;
			}
			row.Line301_2 = row.Line301_4 = row.Line301_5 = row.Line301_6 = row.Line301_6S = 0;
		}

		/// <summary>
		/// Income above the Line301_3 threshold reduces the base by 15 percent. If Sub gives plain
		/// differences, base 7000, threshold 36000 and income 46000 give 10000 over, 1500 reduction
		/// and 5500 before proration.
		/// </summary>
		private void ComputeWSLine301_6(TaxDataRep.UserFedWorkSheetRow row, double s3Line124, double proBank) {
			row.Line301_2 = Sub(userNetIncome.Line236 + userInfo.PostBankruptInc, s3Line124);
			row.Line301_4 = Sub(row.Line301_2, row.Line301_3);
			row.Line301_5 = row.Line301_4 * 0.15;
			row.Line301_6 = Sub(row.Line301_1, row.Line301_5);
			row.Line301_6 = DolMultiply(row.Line301_6, proBank);
		}

		private void DoPensionIncome() {
			TaxDataRep.UserFedWorkSheetRow row = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
			// The Line16_1 flag is read from the first T4RSP row only, or is empty when there are
			// no rows.
			string line16_1 = engMgr.FindTable("UserT4RSP").Rows.Count > 0 ? engMgr.FindTable("UserT4RSP").Rows[0]["Line16_1"].ToString() : "";
			try {
				if(engMgr.FindTable("UserT4RSP").Rows.Count > 1) {
					string line16_12 = engMgr.FindTable("UserT4RSP").Rows[1]["Line16_1"].ToString();
				}
			} catch(Exception) {
			}
			row.Line314_1 = GetValue(engMgr.DataCache.UserIncome, "Line115");
			row.Line314_2 = GetValue(engMgr.DataCache.UserT1Line115, "Line05") * 0.15 + GetValue(engMgr.DataCache.UserT1Line115, "Line05_1") * 0.5 + GetValue(engMgr.DataCache.UserTaxableIncome, "Line256_7");
			row.Line314_7 = 0;
			try {
				// Under 65, Line314_7 takes a single Line16 value: from the first row when its
				// flag is "Y", otherwise from the second row if there is one. Any parse failure
				// sets it to 0.
				if(UserAge() < 65) {
					try {
						string line16 = "";
						if(line16_1.Equals("Y")) {
							line16 = engMgr.FindTable("UserT4RSP").Rows[0]["Line16"].ToString();
						} else if(engMgr.FindTable("UserT4RSP").Rows.Count > 1) {
							line16 = engMgr.FindTable("UserT4RSP").Rows[1]["Line16"].ToString();
						}
						if(line16.Length != 0) {
							row.Line314_7 = Convert.ToDouble(line16);
						}
					} catch(Exception) {
						row.Line314_7 = 0;
					}
				} else {
					// At 65 or over, Line16 is summed across all T4RSP rows.
					row.Line314_7 = GetMultiValue(engMgr.DataCache.UserT4RSP, "Line16");
				}
				row.Line314_5 = row.Line314_2 + row.Line314_3 + row.Line314_4;
				row.Line314_6 = Sub(row.Line314_1, row.Line314_5);
				// Line314_8 is Line314_1 less the sum of Line314_2 to Line314_4, plus Line314_7.
				row.Line314_8 = row.Line314_6 + row.Line314_7;
			} catch(Exception) {
			}
		}

		private void DoDisability() {
			TaxDataRep.UserFedWorkSheetRow row = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
			try {
				// The worksheet is filled only when Line316 is "Y"; otherwise its derived cells
				// are zeroed.
				if(!row.IsLine316Null() && row.Line316.Equals("Y")) {
					double v;
					if(UserAge() < 18) {
						// Under 18, the supplement is line316Max1 plus Line316_1 less the excess
						// of Line316_2 over Line316_3, with each difference floored at 0 and the
						// sum capped at line316Max2.
						v = row.Line316_2 - row.Line316_3;
						row.Line316_4 = v > 0 ? v : 0;
						v = row.Line316_1 - row.Line316_4;
						row.Line316_5 = v > 0 ? v : 0;
						v = row.Line316_5 + line316Max1;
						row.Line316_6 = v > line316Max2 ? line316Max2 : v;
					} else {
						row.Line316_2 = row.Line316_4 = row.Line316_5 = 0;
						row.Line316_6 = line316Max1;
					}
					// The bankruptcy factor is applied here whether or not the return is bankrupt.
					row.Line316_6 = DolMultiply(row.Line316_6, ProrateBankRuptFactor);
				} else {
					row.Line316_2 = row.Line316_4 = row.Line316_5 = row.Line316_6 = 0;
				}
			} catch(Exception) {
			}
		}

		private void DoBenefitRepayment() {
			TaxDataRep.UserFedWorkSheetRow row = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
			double line7 = 0;
			DataTable dt = engMgr.DataCache.UserT4E;
			// Stops at the first T4E row whose Line7 is 30; null rows keep the previous line7
			// value.
			for(int i = 0; i < dt.Rows.Count; ++i) {
				try {
					if(!dt.Rows[i].IsNull(dt.Columns["Line7"])) {
						line7 = (double)dt.Rows[i]["Line7"];
					}
					if(DblEqual(line7, 30)) {
						break;
					}
				} catch(Exception) {
				}
			}

			if (DblEqual(line7, 30) && Nzero(GetMultiValue(engMgr.DataCache.UserT4E, "Line15"))) {
				// The T4E repayment is computed only when the income test exceeds line235Max; it
				// is then 30 percent of the smaller of the Line15-minus-Line30 slip amount and the
				// excess income.
				if(userNetIncome.Line234 - userIncome.Line117 - userIncome.Line125 + userNetIncome.Line213 + userNetIncome.Line232_9 > line235Max) {
					row.Line235_1_1 = Sub(GetMultiValue(engMgr.DataCache.UserT4E,"Line15"), GetMultiValue(engMgr.DataCache.UserT4E, "Line30"));
					row.Line235_1_2 = Sub(userNetIncome.Line234, line235Max);
					row.Line235_1_2 = Sub(row.Line235_1_2, userIncome.Line117);
					row.Line235_1_2 = Sub(row.Line235_1_2, userIncome.Line125);
					row.Line235_1_3 = row.Line235_1_1;
					if(row.Line235_1_3 > row.Line235_1_2)
						row.Line235_1_3 = row.Line235_1_2;
					row.Line235_1_4 = row.Line235_1_3 * 0.3;
				} else {
					row.Line235_1_3 = row.Line235_1_2 = row.Line235_1_1 = row.Line235_1_4 = 0;
				}
			} else {
				row.Line235_1_3 = row.Line235_1_2 = row.Line235_1_1 = row.Line235_1_4 = 0;
			}
			row.Line235_1 = userIncome.Line113;
			row.Line235_2 = userIncome.Line146;
			row.Line235_3 = row.Line235_1 + row.Line235_2;
			row.Line235_4 = GetMultiValue(engMgr.DataCache.UserT4AOAS, "Line20") + userNetIncome.Line232_7;
			row.Line235_5 = Sub(row.Line235_3, row.Line235_4);
			// Line235_6 removes the Schedule 3 offset from Line234 before the chain of adjustments
			// that follows.
			row.Line235_6 = Sub(userNetIncome.Line234, S3Line124Offset);
			row.Line235_7 = row.Line235_1_4;
			row.Line235_8 = userIncome.Line117;
			row.Line235_9 = userIncome.Line125;
			row.Line235_10 = row.Line235_7 + row.Line235_8 + row.Line235_9;
			row.Line235_11 = Sub(row.Line235_6, row.Line235_10);
			row.Line235_12 = userNetIncome.Line213;
			row.Line235_13 = userNetIncome.Line232_9;
			row.Line235_14 = row.Line235_12 + row.Line235_13;
			row.Line235_15 = row.Line235_11 + row.Line235_14;
			row.Line235_17 = Sub(row.Line235_15, row.Line235_16);
			row.Line235_18 = DolMultiply(row.Line235_17, 0.15);
			// The repayment is 15 percent of the amount over Line235_16, capped at Line235_5, plus
			// the T4E part from Line235_7.
			row.Line235_19 = row.Line235_18 > row.Line235_5 ? row.Line235_5 : row.Line235_18;
			row.Line235_20 = row.Line235_7;
			row.Line235_21 = row.Line235_19 + row.Line235_20;
		}

		private void DoPoliticalContrib() {
			TaxDataRep.UserFedWorkSheetRow row = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
			// Clears columns 1 to 7 of the three brackets, skipping column 4; the bracket limits
			// are set again just after.
			for(int i = 1; i < 4; ++i) {
				for(int j = 1; j < 8; ++j) {
					if(j == 4)
						continue;
					row["Line410_" + i + "_" + j] = 0;
				}
			}
			row.Line410_2_2 = 400;
			row.Line410_2_6 = 300;
			row.Line410_3_2 = 750;
			row.Line410_3_6 = 475;
			double fedTax = GetValue(engMgr.DataCache.UserNetFederalTax, "Line409");

			// The credit is picked by bracket of Line409. For 300 it is 225; for 600 it is (600 -
			// 400) * 0.5 + 300 = 400; for 1000 it is about 250 * 0.3333 + 475, or 558.33. From
			// 1275 up it is a flat 650, and it is 0 when Line409 is zero or less.
			if(fedTax > 0 && fedTax < 1275) {
				if(fedTax <= row.Line410_2_2) {
					row.Line410_1_1 = row.Line410_1_3 = fedTax;
					row.Line410_1_5 = row.Line410_1_7 = row.Line410_1_3 * 0.75;
					SetValue("UserNetFederalTax", "Line410", row.Line410_1_7);
				} else if(fedTax > row.Line410_2_2 && fedTax <= row.Line410_3_2) {
					row.Line410_2_1 = fedTax;
					row.Line410_2_3 = row.Line410_2_1 - row.Line410_2_2;
					row.Line410_2_5 = row.Line410_2_3 * 0.5;
					row.Line410_2_7 = row.Line410_2_5 + row.Line410_2_6;
					SetValue("UserNetFederalTax", "Line410", row.Line410_2_7);
				} else {
					row.Line410_3_1 = fedTax;
					row.Line410_3_3 = row.Line410_3_1 - row.Line410_3_2;
					row.Line410_3_5 = DolMultiply(row.Line410_3_3, 0.3333);
					row.Line410_3_7 = row.Line410_3_5 + row.Line410_3_6;
					SetValue("UserNetFederalTax", "Line410", row.Line410_3_7);
				}
			} else if(fedTax >= 1275) {
				SetValue("UserNetFederalTax", "Line410", 650);
			} else {
				SetValue("UserNetFederalTax", "Line410", 0);
			}
		}

		private void DoMedicalClaim() {
			TaxDataRep.UserFedWorkSheetRow row = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
			double otherIncome = userIncome.Line101 + userIncome.Line104 - GetMultiValue(engMgr.DataCache.UserT4A, "Line107") - userNetIncome.Line207 - userNetIncome.Line212 - userNetIncome.Line229 - userNetIncome.Line231;
			if (otherIncome < 0)
				otherIncome = 0;
			if(userIncome.Line135 > 0) {
				otherIncome += userIncome.Line135;
			}
			if(userIncome.Line137 > 0) {
				otherIncome += userIncome.Line137;
			}
			if(userIncome.Line139 > 0) {
				otherIncome += userIncome.Line139;
			}
			if(userIncome.Line141 > 0) {
				otherIncome += userIncome.Line141;
			}
			if(userIncome.Line143 > 0) {
				otherIncome += userIncome.Line143;
			}
			bool isArt = !Netfile.IsL9905Null() && IsChecked(Netfile.L9905);
			if (userNetIncome.Line215 + userFederalTax.Line332 > 0 || userNetIncome.Line215 > 0) {
				// The credit needs age 18 or more, otherIncome of at least line452_IncMax and
				// L9905 left unchecked.
				if (UserAge() >= 18 && otherIncome >= line452_IncMax && !isArt) {
					row.Line452_1 = Sub(userNetIncome.Line236, S3Line124Offset);
					if (IsChecked(Netfile, "L5522_3")) {
						row.Line452_2 = 0;
					} else {
						row.Line452_2 = Sub(userInfo.SpouceNetIncome, Netfile.L5230);
					}
					row.Line452_3 = row.Line452_1 + row.Line452_2;
					double line452_4 = userIncome.Line117;
					if (row.Line452_1 < userIncome.Line117) {
						line452_4 = row.Line452_1;
					}
					// With no UCCB of one's own, the spouse's UCCB is used instead, capped at the
					// spouse income in Line452_2.
					if (Zero(userIncome.Line117)) {
						line452_4 = userInfo.SpouceUCCB;
						if (row.Line452_2 < line452_4)
							line452_4 = row.Line452_2;
					}
					row.Line452_4 = line452_4;
					row.Line452_5 = userIncome.Line125 + userInfo.SpouceRDSPI;
					row.Line452_6 = row.Line452_4 + row.Line452_5;
					row.Line452_7 = Sub(row.Line452_3, row.Line452_6);
					row.Line452_8 = userInfo.SpouceUCCR + userNetIncome.Line213;
					row.Line452_9 = userInfo.SpouceRDSPR + userNetIncome.Line232_9;
					row.Line452_10 = row.Line452_8 + row.Line452_9;
					row.Line452_11 = row.Line452_7 + row.Line452_10;
					row.Line452_13 = Sub(row.Line452_11, row.Line452_12);
					// Line452_16 is 25 percent of the claim, capped at line452_14Max, less 5
					// percent of adjusted family income above Line452_12.
					row.Line452_14 = DolMultiply(userNetIncome.Line215 + userFederalTax.Line332, 0.25);
					if (row.Line452_14 > line452_14Max)
						row.Line452_14 = line452_14Max;
					row.Line452_15 = DolMultiply(row.Line452_13, 0.05);
					row.Line452_16 = Sub(row.Line452_14, row.Line452_15);
				} else {
					row.Line452_1 = row.Line452_2 = row.Line452_3 = row.Line452_4 = row.Line452_5 = row.Line452_7 = row.Line452_9 = row.Line452_10 = row.Line452_11 = row.Line452_13 = row.Line452_14 = row.Line452_15 = row.Line452_16 = 0;
				}
			} else {
				row.Line452_1 = row.Line452_2 = row.Line452_3 = row.Line452_4 = row.Line452_5 = row.Line452_7 = row.Line452_9 = row.Line452_10 = row.Line452_11 = row.Line452_13 = row.Line452_14 = row.Line452_15 = row.Line452_16 = 0;
			}
		}

		private void ProcessWorkSheet() {
			TaxDataRep.UserFedWorkSheetRow row = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
			if (row == null)
				return;
			double v = 0;
			row.Line1 = userTaxResult.Line435;
			row.Line2 = userTaxResult.Line482;
			row.Line3 = userTaxResult.Line448 + userTaxResult.Line450 + userTaxResult.Line457 + userTaxResult.Line476;
			v = row.Line2 - row.Line3;
			// Line4 and Line5 are floored at 0: Line4 is Line482 less the four credit lines, and
			// Line5 is Line435 less Line4.
			row.Line4 = v > 0 ? v : 0;
			v = row.Line1 - row.Line4;
			row.Line5 = v > 0 ? v : 0;
			DoBenefitRepayment();
			DoAgeAmount();
			DoPensionIncome();
			ProcessDisabilityTransfer(row);
			DoDisability();
			DoPoliticalContrib();
			DoMedicalClaim();
		}

	}//TaxProcessor

}
