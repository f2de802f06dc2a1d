/*
 * Validates and fills the Quebec Annexe D row, computes the TP350_1 and VD358 worksheets, and
 * answers presence checks for TP59 and TP64_3 rows. Each routine works on the first row of its
 * table in _qcDataRep and shares TP_D, userInfo and engMgr with the rest of the partial class.
 * ProcessTP350_1 first fills day counts, either by copying from the federal T2222 rows through
 * CopyFedData or by counting dates through ComputeNumberOfDays, and only then runs its arithmetic.
 * Its result goes to TP_D.Line236 and to RL1 boxes L2366 and L2367. ProcessVD358 writes
 * TP_D.Line459, and the RequireTP350_1 and RequireVD358 properties read those two lines back.
 */
using System;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine
{
	public partial class QuebecTaxProcessor : ProvincialTaxProcessor
	{
		#region S1 Validation

		/// <summary>
		/// Qc.S1-F1-Annexe_D_RQ - Validate Annexe D - Residence des conjoints
		/// </summary>
		/// <param name="errors"></param>
		private void ErrorSD(StringCollection errors)
		{
			// Only the first TP_SD row is validated, so the table must already hold a row. Errors
			// are appended to the caller's collection and nothing on the row is changed.
			var annexeD = _qcDataRep.TP_SD.Rows[0] as TaxQCDataRep.TP_SDRow;
			// Line 32, must be 15 hexadecimal chars
			int l32_a = 0;
			int l32_b = 0;
			int l32_c = 0;
			var l32 = "";
			var is_valid_l32 = false;
			if (!annexeD.IsLine32_1Null())
			{
				l32_a = annexeD.Line32_1.Length;
				l32 += annexeD.Line32_1;
			}
			if (!annexeD.IsLine32_2Null())
			{
				l32_b = annexeD.Line32_2.Length;
				l32 += annexeD.Line32_2;
			}
			if (!annexeD.IsLine32_3Null())
			{
				l32_c = annexeD.Line32_3.Length;
				l32 += annexeD.Line32_3;
			}
			int total = l32_a + l32_b + l32_c;
			// A total of 0 (nothing entered) or exactly 15 is accepted. Any other total, such as
			// 5+5+4=14, adds AnnexeD_L32.
			switch (total)
			{
				case 0:
					break;
				case 15:
					break;
				default:
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.AnnexeD_L32));
					break;
			}
			// is_valid_l32 depends only on the 15-character length. The hexadecimal scan below
			// adds AnnexeD_L32_2 for a bad character but leaves the flag set, so the later
			// cross-checks still treat the line as present.
			if (l32.Length == 15)
			{
				is_valid_l32 = true;
				char[] arrl32 = l32.ToCharArray();
				foreach (char c in arrl32)
				{
					if (c >= '0' && c <= '9')
						continue;
					if (c >= 'a' && c <= 'f')
						continue;
					if (c >= 'A' && c <= 'F')
						continue;
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.AnnexeD_L32_2));
					// Stops at the first non-hex character, so at most one AnnexeD_L32_2 is added
					// however many characters are bad.
					break;
				} // endfor
			} // endif

			// Line 44, must be 15 hexadecimal chars
			int l44_a = 0;
			int l44_b = 0;
			int l44_c = 0;
			string l44 = "";
			bool is_valid_l44 = false;
			if (!annexeD.IsLine44_1Null())
			{
				l44_a = annexeD.Line44_1.Length;
				l44 += annexeD.Line44_1;
			}
			if (!annexeD.IsLine44_2Null())
			{
				l44_b = annexeD.Line44_2.Length;
				l44 += annexeD.Line44_2;
			}
			if (!annexeD.IsLine44_3Null())
			{
				l44_c = annexeD.Line44_3.Length;
				l44 += annexeD.Line44_3;
			}
			total = l44_a + l44_b + l44_c;
			switch (total)
			{
				case 0:
					break;
				case 15:
					break;
				default:
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.AnnexeD_L44));
					break;
			}
			if (l44.Length == 15)
			{
				is_valid_l44 = true;
				char[] arrl44 = l44.ToCharArray();
				foreach (char c in arrl44)
				{
					if (c >= '0' && c <= '9')
						continue;
					if (c >= 'a' && c <= 'f')
						continue;
					if (c >= 'A' && c <= 'F')
						continue;
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.AnnexeD_L44_2));
					break;
				} // endfor
			} // endif

			// Check line 33
			int l33_amount = 0;
			if (!annexeD.IsLine33Null() && annexeD.Line33.Length > 0)
				Int32.TryParse(annexeD.Line33, out l33_amount);

			// Check line 36
			int l36_amount = 0;
			if (!annexeD.IsLine36Null() && annexeD.Line36.Length > 0)
				Int32.TryParse(annexeD.Line36, out l36_amount);

			if ((annexeD.IsLine12Null()) || (!annexeD.Line12.StartsWith("Y") && !annexeD.Line12.StartsWith("N")))
				errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H00D12));

			bool is_valid_address;
			// The address counts as complete only when it passes a gate and then has all its
			// parts. The gate is either a 6-character postal code that equals "G4T1Z1" or has '0'
			// as its second character, or a non-empty Line14_2. The required parts are Line14_3,
			// Line15, a 2-character Line15_1 and a 6-character Line16.
			if ((!annexeD.IsLine16Null() && annexeD.Line16.Length == 6 && (annexeD.Line16.Equals("G4T1Z1") || annexeD.Line16.Substring(1, 1).Equals("0"))) ||
				(!annexeD.IsLine14_2Null() && annexeD.Line14_2.Length > 0))
			{
				is_valid_address = !annexeD.IsLine14_3Null() && annexeD.Line14_3.Length > 0 &&
								   !annexeD.IsLine15Null() && annexeD.Line15.Length > 0 &&
								   !annexeD.IsLine15_1Null() && annexeD.Line15_1.Length == 2 &&
								   (!annexeD.IsLine16Null() && annexeD.Line16.Length == 6);
			}
			else
			{
				is_valid_address = false;
			}

			// Validate Postal code - QC
			if (is_valid_address)
			{
				// The Quebec postal-code rules are applied only to a complete address, so an
				// incomplete one never produces A00D16.
				if (!ValidPostalCodeQC(annexeD.Line16))
				{
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.A00D16));
				}
			}

			if ((annexeD.IsLine13Null()) || (!annexeD.Line13.StartsWith("Y") && !annexeD.Line13.StartsWith("N")))
			{
				errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H00D13));
			}
			else
			{
				if (annexeD.Line13.StartsWith("N") && !is_valid_address)
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H00D13A));
			}

			if (is_valid_l32)
			{
				if (annexeD.IsLine33Null() || (annexeD.Line33.Length == 0) || (annexeD.Line33.Equals("00")))
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H0D32A));
			}
			else
			{
				if (!annexeD.IsLine33Null() && (annexeD.Line33.Length > 0) && (!annexeD.Line33.Equals("00")))
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H0D32A));
			}

			var has_l35 = !annexeD.IsLine35Null() && annexeD.Line35.Length > 0;
			if (has_l35)
			{
				if (annexeD.IsLine36Null() || (annexeD.Line36.Length == 0) || (annexeD.Line36.Equals("00")))
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H0D35A));
			}
			else
			{
				if (!annexeD.IsLine36Null() && (annexeD.Line36.Length > 0) && (!annexeD.Line36.Equals("00")))
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H0D35A));
			}

			if (is_valid_l44)
			{
				if (annexeD.IsLine46Null() || (annexeD.Line46.Length == 0) || (annexeD.Line46.Equals("00")))
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H00D44));
			}
			else
			{
				if (!annexeD.IsLine46Null() && (annexeD.Line46.Length > 0) && (!annexeD.Line46.Equals("00")))
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H00D44));
			}

			var has_l50 = !annexeD.IsLine50Null() && annexeD.Line50.Length > 0;
			if (has_l50)
			{
				if (annexeD.IsLine52Null() || (annexeD.Line52.Length == 0) || (annexeD.Line52.Equals("00")))
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H00D50));
			}
			else
			{
				if (!annexeD.IsLine52Null() && (annexeD.Line52.Length > 0) && (!annexeD.Line52.Equals("00")))
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H00D50));
			}

			// These checks tie Line40 = "Y" to matching values in the two blocks. Differing
			// numbers with "Y" add H0D40A, and equal numbers without "Y" add H0D40B. The pairs
			// 33/46, 35/50 and 36/52 repeat this with messages C to H.
			if (is_valid_l32 && is_valid_l44 && !annexeD.IsLine40Null() && annexeD.Line40.StartsWith("Y") && (!l44.Equals(l32)))
				errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H0D40A));
			if (is_valid_l32 && is_valid_l44 && (l44.Equals(l32)))
			{
				if (annexeD.IsLine40Null() || (!annexeD.Line40.StartsWith("Y")))
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H0D40B));
			}

			// Amounts are compared as raw strings, not parsed numbers, so "1" and "01" count as
			// different.
			if ((!annexeD.IsLine33Null()) &&
					(annexeD.Line33.Length > 0) &&
					(!annexeD.IsLine46Null()) &&
					(annexeD.Line46.Length > 0) &&
					(!annexeD.IsLine40Null()) &&
					(annexeD.Line40.StartsWith("Y")) &&
					(!annexeD.Line33.Equals(annexeD.Line46)))
				errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H0D40C));
			if ((!annexeD.IsLine33Null()) &&
					(annexeD.Line33.Length > 0) &&
					(!annexeD.IsLine46Null()) &&
					(annexeD.Line46.Length > 0) &&
					(annexeD.Line33.Equals(annexeD.Line46)))
			{
				if (annexeD.IsLine40Null() || (!annexeD.Line40.StartsWith("Y")))
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H0D40D));
			}
			if ((has_l35) && (has_l50) &&
					(!annexeD.IsLine40Null()) &&
					(annexeD.Line40.StartsWith("Y")) &&
					(!annexeD.Line35.Equals(annexeD.Line50)))
				errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H0D40E));
			if ((has_l35) && (has_l50) && (annexeD.Line35.Equals(annexeD.Line50)))
			{
				if (annexeD.IsLine40Null() || (!annexeD.Line40.StartsWith("Y")))
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H0D40F));
			}
			if ((!annexeD.IsLine36Null()) &&
					(annexeD.Line36.Length > 0) &&
					(!annexeD.IsLine52Null()) &&
					(annexeD.Line52.Length > 0) &&
					(!annexeD.IsLine40Null()) &&
					(annexeD.Line40.StartsWith("Y")) &&
					(!annexeD.Line36.Equals(annexeD.Line52)))
				errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H0D40G));
			if ((!annexeD.IsLine36Null()) &&
					(annexeD.Line36.Length > 0) &&
					(!annexeD.IsLine52Null()) &&
					(annexeD.Line52.Length > 0) &&
					(annexeD.Line36.Equals(annexeD.Line52)))
			{
				if (annexeD.IsLine40Null() || (!annexeD.Line40.StartsWith("Y")))
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H0D40H));
			}
			if (is_valid_l32 && has_l35)  // Both has L.32 and L.35
				errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H0D32B));

			if (is_valid_l44 && has_l50) // Both has L.44 and L.50
				errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H0D44A));

			// Additonal validation
			bool is_us_address = false;
			// This is true for a 6-character postal code that is neither "G4T1Z1" nor has '0' as
			// its second character. Such an address must carry a street number in Line14_2.
			if (!annexeD.IsLine16Null() && annexeD.Line16.Length == 6 && (!annexeD.Line16.Equals("G4T1Z1") && !annexeD.Line16.Substring(1, 1).Equals("0")))
			{
				is_us_address = true;
			}

			if (is_us_address == true)
			{
				if (annexeD.IsLine14_2Null() || annexeD.Line14_2.Length == 0)
				{
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.AnnexeD_Line14_2Missing));
				}
			}

		}

		/// <summary>
		/// Checks the validity Canadian Postal Code for Quebec
		/// </summary>
		/// <param name="pc"></param>
		/// <returns></returns>
		private bool ValidPostalCodeQC(string pc)
		{
			// The general postal-code check runs first. Then the code is uppercased, its first
			// character must be G, H or J, and the characters at indexes 2 and 4 must not be D, F,
			// I, O, Q or U. For example, "h2x1y4" passes, while "H2D1Y4" fails on the D at index
			// 2.
			if (!ValidPostalCode(pc))
				return false;

			string[] excludeLetters = { "D", "F", "I", "O", "Q", "U" };

			string firstLetter = pc.Substring(0, 1).ToUpper();
			string thirdLetter = pc.Substring(2, 1).ToUpper();
			string sixthLetter = pc.Substring(4, 1).ToUpper();
			if (!firstLetter.Equals("G") && !firstLetter.Equals("H") && !firstLetter.Equals("J"))
				return false;
			foreach (string ex in excludeLetters)
			{
				if (thirdLetter.Equals(ex) || sixthLetter.Equals(ex))
					return false;
			}
			return true;
		}
		#endregion

		#region Stage 2

		private void ProcessSD()
		{
			var T1_SD = _qcDataRep.TP_SD.Rows[0] as TaxQCDataRep.TP_SDRow;

			T1_SD.Line1 = userInfo.LastName;
			T1_SD.Line2 = userInfo.FirstName;
			T1_SD.Line6 = userInfo.DateOfBirth;
			T1_SD.Line11 = userInfo.SIN;

			// Reset to empty before appending so that running this again does not double the
			// number.
			T1_SD.Line32 = "";
			if (!T1_SD.IsLine32_1Null() && T1_SD.Line32_1.Length > 0)
			{
				T1_SD.Line32 += T1_SD.Line32_1;
			}
			if (!T1_SD.IsLine32_2Null() && T1_SD.Line32_2.Length > 0)
			{
				T1_SD.Line32 += T1_SD.Line32_2;
			}
			if (!T1_SD.IsLine32_3Null() && T1_SD.Line32_3.Length > 0)
			{
				T1_SD.Line32 += T1_SD.Line32_3;
			}

			T1_SD.Line44 = "";
			if (!IsQcMaried)
			{
				if (!T1_SD.IsLine44_1Null() && T1_SD.Line44_1.Length > 0)
				{
					T1_SD.Line44_1 = ""; 
				}
				if (!T1_SD.IsLine44_2Null() && T1_SD.Line44_2.Length > 0)
				{
					T1_SD.Line44_2 = ""; 
				}
				if (!T1_SD.IsLine44_3Null() && T1_SD.Line44_3.Length > 0)
				{
					T1_SD.Line44_3 = ""; 
				}
				// Clear line40, 46, 50, 52
				if (!T1_SD.IsLine40Null() && T1_SD.Line40.Length > 0)
				{
					T1_SD.Line40 = "";
				}
				if (!T1_SD.IsLine46Null() && T1_SD.Line46.Length > 0)
				{
					T1_SD.Line46 = "";
				}
				if (!T1_SD.IsLine52Null() && T1_SD.Line52.Length > 0)
				{
					T1_SD.Line52 = "";
				}
				if (!T1_SD.IsLine50Null() && T1_SD.Line50.Length > 0)
				{
					T1_SD.Line50 = "";
				}
			}
			else
			{
				if (!T1_SD.IsLine44_1Null() && T1_SD.Line44_1.Length > 0)
				{
					T1_SD.Line44 += T1_SD.Line44_1;
				}
				if (!T1_SD.IsLine44_2Null() && T1_SD.Line44_2.Length > 0)
				{
					T1_SD.Line44 += T1_SD.Line44_2;
				}
				if (!T1_SD.IsLine44_3Null() && T1_SD.Line44_3.Length > 0)
				{
					T1_SD.Line44 += T1_SD.Line44_3;
				}
			}

			if (!T1_SD.IsLine13Null() && IsChecked(T1_SD.Line13)) // lived in qc for entire year
			{
				processUserInfo("");
				T1_SD.Line14_1 = !userInfo.IsAptNumbNull() ? userInfo.AptNumb : "";
				if (!userInfo.IsStreetNumbNull())
				{
					if (userInfo.StreetNumb.Length > 6)
						T1_SD.Line14_2 = userInfo.StreetNumb.Substring(0, 6); // 6 char max
					else
						T1_SD.Line14_2 = userInfo.StreetNumb;
				}
				else
				{
					T1_SD.Line14_2 = "";
				}
				T1_SD.Line14_3 = !TP_D.IsStCpRRNull() ? TP_D.StCpRR : "";
				T1_SD.Line15 = !userInfo.IsCityNull() ? userInfo.City : "";
				T1_SD.Line15_1 = !userInfo.IsProvTerrNull() ? userInfo.ProvTerr : "";
				T1_SD.Line16 = !userInfo.IsPostalCodeNull() ? userInfo.PostalCode : "";
			}
			// Province and postal code are uppercased whether they were typed or copied, so
			// "h2x1y4" is stored as "H2X1Y4".
			if (!T1_SD.IsLine15_1Null() && T1_SD.Line15_1.Length > 0)
				T1_SD.Line15_1 = T1_SD.Line15_1.ToUpper();
			if (!T1_SD.IsLine16Null() && T1_SD.Line16.Length > 0)
				T1_SD.Line16 = T1_SD.Line16.ToUpper();
		}

		// We check line 236 here to make sure TP350_1 is processed.
		public bool RequireTP350_1
		{
			// Reads TP_D.Line236, which ProcessTP350_1 sets from its Line23.
			get { return Nzero(TP_D.Line236); }
		}

		/// <summary>
		/// Process Qc T350_1-Allowed oeper derductible- S10
		/// </summary>
		private void ProcessTP350_1()
		{
			// Both the RL1 row and the TP350_1 row are taken at index 0.
			var RL1Row = engMgr.DataCache.RL1.Rows[0] as TaxDataRep.RL1Row;
			var TP_350 = _qcDataRep.TP350_1.Rows[0] as TaxQCDataRep.TP350_1Row;
			if (ProcessingTableName.Equals("TP350_1") || ProcessingTableName.Equals("T2222") || ProcessingTableName.Equals("T2222Att"))
			{
				// With "Fed" unchecked, values are copied from the federal form. The in-memory
				// notification flag is turned on for the copy and then restored to its old value.
				if (!IsChecked(TP_350, "Fed"))
				{
					var _oldValue = engMgr.EnableInMemDbNotification;
					engMgr.EnableInMemDbNotification = true;
					CopyFedData(TP_350);
					engMgr.EnableInMemDbNotification = _oldValue;
				}
				else
				{
					// With "Fed" checked, Line1_1 is recounted from the From/To dates. Line2_1 is
					// left as entered.
					ComputeNumberOfDays(TP_350);
				}
				// Percentage of the year = (Line1_1 + Line2_1) / 365 × 100, capped at 100. For
				// example, 73 days gives 20, and 400 days is capped at 100.
				TP_350.L2362 = DolMultiply((TP_350.Line1_1 + TP_350.Line2_1) / 365.0, 100);
				if ((TP_350.L2362) > 100.0)
				{
					TP_350.L2362 = 100.0;
				}
				TP_350.Line1 = TP_350.Line1_1 * 11.00;
				TP_350.Line2 = TP_350.Line2_1 * 11.00;
				TP_350.Line3 = TP_350.Line1 + TP_350.Line2;
				TP_350.Line5 = Sub(TP_350.Line3, TP_350.Line4);
				TP_350.Line6 = TP_350.Line6_1 * 11.00;
				TP_350.Line7 = TP_350.Line7_1 * 11.00;
				TP_350.Line8 = TP_350.Line6 + TP_350.Line7;
				TP_350.Line9 = TP_350.Line8 * 0.5;
				TP_350.Line11 = Sub(TP_350.Line9, TP_350.Line10);
				TP_350.Line14 = TP_350.Line5 + TP_350.Line11;
			}
			// Line16 is 20% of TP_D.Line275, and Line17 is that amount capped at Line14. For
			// example, Line275 of 10000 gives 2000, and a Line14 of 1500 lowers Line17 to 1500.
			TP_350.Line15 = TP_D.Line275;
			TP_350.Line16 = DolMultiply(TP_350.Line15, 0.20);
			TP_350.Line17 = TP_350.Line16;
			if (TP_350.Line17 > TP_350.Line14)
			{
				TP_350.Line17 = TP_350.Line14;
			}

			// Both RL1 boxes are zeroed and rebuilt from the four slots on every run, so older
			// amounts never accumulate.
			RL1Row.L2366 = 0;
			RL1Row.L2367 = 0;

			// For each of the four slots, the amount is the smallest of C, D and E. For example,
			// C=500, D=300 and E=400 give 300. A checked G checkbox puts it in G and zeroes F,
			// otherwise it goes to F and G is zeroed. A checked B sends the amount to L2367,
			// otherwise to L2366.
			if (IsChecked(TP_350, "LG1_1"))
			{
				TP_350.LF1 = 0.0;
				TP_350.LG1 = TP_350.LC1;
				if (TP_350.LG1 > TP_350.LD1)
				{
					TP_350.LG1 = TP_350.LD1;
				}
				if (TP_350.LG1 > TP_350.LE1)
				{
					TP_350.LG1 = TP_350.LE1;
				}
				if (IsChecked(TP_350, "LB1"))
				{
					RL1Row.L2367 += TP_350.LG1;
				}
				else
				{
					RL1Row.L2366 += TP_350.LG1;
				}
			}
			else
			{
				TP_350.LG1 = 0.0;
				TP_350.LF1 = TP_350.LC1;
				if (TP_350.LF1 > TP_350.LD1)
				{
					TP_350.LF1 = TP_350.LD1;
				}
				if (TP_350.LF1 > TP_350.LE1)
				{
					TP_350.LF1 = TP_350.LE1;
				}
				if (IsChecked(TP_350, "LB1"))
				{
					RL1Row.L2367 += TP_350.LF1;
				}
				else
				{
					RL1Row.L2366 += TP_350.LF1;
				}
			}
			// Slots 2 to 4 repeat the slot 1 logic with their own fields.
			if (IsChecked(TP_350, "LG2_1"))
			{
				TP_350.LF2 = 0.0;
				TP_350.LG2 = TP_350.LC2;
				if (TP_350.LG2 > TP_350.LD2)
				{
					TP_350.LG2 = TP_350.LD2;
				}
				if (TP_350.LG2 > TP_350.LE2)
				{
					TP_350.LG2 = TP_350.LE2;
				}
				if (IsChecked(TP_350, "LB2"))
				{
					RL1Row.L2367 += TP_350.LG2;
				}
				else
				{
					RL1Row.L2366 += TP_350.LG2;
				}
			}
			else
			{
				TP_350.LG2 = 0.0;
				TP_350.LF2 = TP_350.LC2;
				if (TP_350.LF2 > TP_350.LD2)
				{
					TP_350.LF2 = TP_350.LD2;
				}
				if (TP_350.LF2 > TP_350.LE2)
				{
					TP_350.LF2 = TP_350.LE2;
				}
				if (IsChecked(TP_350, "LB2"))
				{
					RL1Row.L2367 += TP_350.LF2;
				}
				else
				{
					RL1Row.L2366 += TP_350.LF2;
				}
			}
			if (IsChecked(TP_350, "LG3_1"))
			{
				TP_350.LF3 = 0.0;
				TP_350.LG3 = TP_350.LC3;
				if (TP_350.LG3 > TP_350.LD3)
				{
					TP_350.LG3 = TP_350.LD3;
				}
				if (TP_350.LG3 > TP_350.LE3)
				{
					TP_350.LG3 = TP_350.LE3;
				}
				if (IsChecked(TP_350, "LB3"))
				{
					RL1Row.L2367 += TP_350.LG3;
				}
				else
				{
					RL1Row.L2366 += TP_350.LG3;
				}
			}
			else
			{
				TP_350.LG3 = 0.0;
				TP_350.LF3 = TP_350.LC3;
				if (TP_350.LF3 > TP_350.LD3)
				{
					TP_350.LF3 = TP_350.LD3;
				}
				if (TP_350.LF3 > TP_350.LE3)
				{
					TP_350.LF3 = TP_350.LE3;
				}
				if (IsChecked(TP_350, "LB3"))
				{
					RL1Row.L2367 += TP_350.LF3;
				}
				else
				{
					RL1Row.L2366 += TP_350.LF3;
				}
			}
			if (IsChecked(TP_350, "LG4_1"))
			{
				TP_350.LF4 = 0.0;
				TP_350.LG4 = TP_350.LC4;
				if (TP_350.LG4 > TP_350.LD4)
				{
					TP_350.LG4 = TP_350.LD4;
				}
				if (TP_350.LG4 > TP_350.LE4)
				{
					TP_350.LG4 = TP_350.LE4;
				}
				if (IsChecked(TP_350, "LB4"))
				{
					RL1Row.L2367 += TP_350.LG4;
				}
				else
				{
					RL1Row.L2366 += TP_350.LG4;
				}
			}
			else
			{
				TP_350.LG4 = 0.0;
				TP_350.LF4 = TP_350.LC4;
				if (TP_350.LF4 > TP_350.LD4)
				{
					TP_350.LF4 = TP_350.LD4;
				}
				if (TP_350.LF4 > TP_350.LE4)
				{
					TP_350.LF4 = TP_350.LE4;
				}
				if (IsChecked(TP_350, "LB4"))
				{
					RL1Row.L2367 += TP_350.LF4;
				}
				else
				{
					RL1Row.L2366 += TP_350.LF4;
				}
			}

			// Line23 = Line17 + the F total + half the G total. For example, F total 300 and G
			// total 400 give Line17 + 300 + 200. The result goes to TP_D.Line236.
			TP_350.Line19 = TP_350.Line17;

			TP_350.L18F = TP_350.LF1 + TP_350.LF2 + TP_350.LF3 + TP_350.LF4;
			TP_350.L18G = TP_350.LG1 + TP_350.LG2 + TP_350.LG3 + TP_350.LG4;
			TP_350.Line20 = TP_350.L18F;
			TP_350.Line21 = TP_350.L18G;
			TP_350.Line22 = DolMultiply(TP_350.Line21, 0.50);

			TP_350.Line23 = TP_350.Line22 + TP_350.Line20 + TP_350.Line19;
			// Set Line 236.
			TP_D.Line236 = TP_350.Line23;
		}

		private void CopyFedData(TaxQCDataRep.TP350_1Row TP_350)
		{
			// Copies from the T2222 row at rowId. The From/To dates are copied only when present,
			// so missing federal dates keep the existing values.
			var T2222 = engMgr.DataCache.T2222.Rows[rowId] as TaxDataRep.T2222Row;
			if (!T2222.IsFDate1Null())
				TP_350.From = T2222.FDate1;
			if (!T2222.IsTDate1Null())
				TP_350.To = T2222.TDate1;
			TP_350.Line1_1 = T2222.Line5_1;
			TP_350.Line2_1 = T2222.Line6_1;
			TP_350.Line6_1 = T2222.Line10_1;
			TP_350.Line7_1 = T2222.Line11_1;

			// If no T2222Att table is found, slots C to G keep their previous values. Otherwise
			// all four slots are cleared before the rows are mapped.
			System.Data.DataTable T2222Att = engMgr.FindTable("T2222Att");
			var counter = 0;
			if (T2222Att != null)
			{
				try
				{
					TP_350.LC1 = 0.0;
					TP_350.LD1 = 0.0;
					TP_350.LE1 = 0.0;
					TP_350.LB1 = "";
					TP_350.LG1_1 = "";
					TP_350.LC2 = 0.0;
					TP_350.LD2 = 0.0;
					TP_350.LE2 = 0.0;
					TP_350.LB2 = "";
					TP_350.LG2_1 = "";
					TP_350.LC3 = 0.0;
					TP_350.LD3 = 0.0;
					TP_350.LE3 = 0.0;
					TP_350.LB3 = "";
					TP_350.LG3_1 = "";
					TP_350.LC4 = 0.0;
					TP_350.LD4 = 0.0;
					TP_350.LE4 = 0.0;
					TP_350.LB4 = "";
					TP_350.LG4_1 = "";
					for (int i = 0; i < T2222Att.Rows.Count; i++)
					{
						// The loop bound comes from the table returned by FindTable, but each row
						// is read from engMgr.DataCache.T2222Att. Only rows passing Nzero(Col4)
						// take a slot, and counter advances only for those. For example,
						// qualifying rows 0 and 3 fill slots 1 and 2.
						var T2222AttRow = engMgr.DataCache.T2222Att.Rows[i] as TaxDataRep.T2222AttRow;
						if (T2222AttRow!=null && Nzero(T2222AttRow.Col4))
						{
							switch (counter)
							{
								case 0:
									TP_350.LC1 = T2222AttRow.Col3;
									TP_350.LD1 = T2222AttRow.Col4;
									TP_350.LE1 = T2222AttRow.Col5;
									// B becomes "Yes" when the source row index is 8 or more,
									// otherwise "No". G_1 becomes "Yes" only for Zone "B" and
									// otherwise stays "" from the reset.
									if (i > 7)
										TP_350.LB1 = "Yes";
									else
										TP_350.LB1 = "No";
									if (!T2222AttRow.IsZoneNull() && T2222AttRow.Zone.Equals("B"))
										TP_350.LG1_1 = "Yes";
									break;
								case 1:
									TP_350.LC2 = T2222AttRow.Col3;
									TP_350.LD2 = T2222AttRow.Col4;
									TP_350.LE2 = T2222AttRow.Col5;
									if (i > 7)
										TP_350.LB2 = "Yes";
									else
										TP_350.LB2 = "No";
									if (!T2222AttRow.IsZoneNull() && T2222AttRow.Zone.Equals("B"))
										TP_350.LG2_1 = "Yes";
									break;
								case 2:
									TP_350.LC3 = T2222AttRow.Col3;
									TP_350.LD3 = T2222AttRow.Col4;
									TP_350.LE3 = T2222AttRow.Col5;
									if (i > 7)
										TP_350.LB3 = "Yes";
									else
										TP_350.LB3 = "No";
									if (!T2222AttRow.IsZoneNull() && T2222AttRow.Zone.Equals("B"))
										TP_350.LG3_1 = "Yes";
									break;
								case 3:
									TP_350.LC4 = T2222AttRow.Col3;
									TP_350.LD4 = T2222AttRow.Col4;
									TP_350.LE4 = T2222AttRow.Col5;
									if (i > 7)
										TP_350.LB4 = "Yes";
									else
										TP_350.LB4 = "No";
									if (!T2222AttRow.IsZoneNull() && T2222AttRow.Zone.Equals("B"))
										TP_350.LG4_1 = "Yes";
									break;
								// A fifth qualifying row reports TP350_1_COPY_ERROR and sets Fed
								// to "Yes", so later runs count dates instead of copying. It
								// returns with the first four slots already filled.
								default:
									engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.TP350_1_COPY_ERROR);
									TP_350.Fed = "Yes";
									return;
							}
							counter++;
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}

		//For QC S10-F1
		/// <summary>
		/// Compute number of days between two dates
		/// </summary>
		/// <param name="row"></param>
		private void ComputeNumberOfDays(TaxQCDataRep.TP350_1Row row)
		{
			// Zeroed first, so a missing date or one not 8 characters long (yyyymmdd) leaves 0
			// days.
			row.Line1_1 = 0;
			if (row.IsFromNull() || row.IsToNull() || row.From.Length != 8 || row.To.Length != 8)
				return;
			string from = row.From; // must be date: yyymmdd
			string to = row.To; // must be date: yyymmdd

			int year = TaxEngineManager.TAX_YEAR;
			// The counting window ends on December 31 of the tax year, or at the pre-bankruptcy
			// date for a bankrupt filer.
			DateTime eop = new DateTime(year, 12, 31); // last day of tax year
			if (engMgr.IsBankrupt)
				eop = engMgr.PreBankruptDate;
			int daysInterval = 0;
			DateTime fromDate = DateTime.Now;
			DateTime toDate = DateTime.Now;

			try
			{
				int m, s, d;
				int adjMonth = 0;
				// convert from date 
				if (!from.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))
				{
					// A start outside the tax year is moved to January 1, and adjMonth records the
					// months before it. A start in month 10 of the previous year gives 12-10+1 =
					// 3, and anything older gives 12.
					if (Convert.ToInt32(from.Substring(0, 4)) < TaxEngineManager.TAX_YEAR - 1)
						adjMonth = 12;
					else
						adjMonth = 12 - Convert.ToInt32(from.Substring(4, 2)) + 1;
					from = TaxEngineManager.TAX_YEARST + "0101";
				}
				if (!to.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))
				{
					// An end in the following year adds its month to adjMonth and is clamped to
					// December 31.
					if (Convert.ToInt32(to.Substring(0, 4)) == TaxEngineManager.TAX_YEAR + 1)
					{
						adjMonth += Convert.ToInt32(to.Substring(4, 2));
						to = TaxEngineManager.TAX_YEARST + "1231";
					}
				}

				// Both dates are rebuilt in the tax year from the string's month and day. A
				// non-numeric or impossible month or day throws and is caught below.
				m = Convert.ToInt32(from.Substring(4, 2));
				d = Convert.ToInt32(from.Substring(6, 2));
				fromDate = new DateTime(year, m, d);
				try
				{
					s = Convert.ToInt32(to.Substring(4, 2));
					d = Convert.ToInt32(to.Substring(6, 2));
					toDate = new DateTime(year, s, d);
					// Days are counted only when both the end date and the window end fall after
					// the start. The end is clamped to the window, and both days are included, so
					// March 1 to March 31 gives 30+1 = 31.
					if (eop > fromDate && toDate > fromDate)
					{
						if (toDate > eop)
							toDate = eop;
						daysInterval = toDate.Subtract(fromDate).Days + 1;
						// The span in months is s - m + 1 + adjMonth, and under 6 months gives 0
						// days and an error. For example, months 3 to 7 give 5. October of the
						// previous year to February also gives 2-1+1+3 = 5. From is cleared only
						// when To is set.
						if ((s - m + 1 + adjMonth) < 6)
						{
							daysInterval = 0;
							engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.T2222_SPAN_LESS6Months);
							var _oldValue = engMgr.EnableInMemDbNotification;
							engMgr.EnableInMemDbNotification = true;
							if (!row.IsToNull() && !row.To.Equals(""))
								row.From = "";
							engMgr.EnableInMemDbNotification = _oldValue;
						}
					}
				}
				catch (Exception)
				{
					// An invalid end date clears To. The outer handler clears From instead when
					// the start date is invalid.
					daysInterval = 0;
					row.To = "";
					engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
				}
			}
			catch (Exception)
			{
				daysInterval = 0;
				row.From = "";
				engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
			}
			// Line1_1 is written even after an error, in which case it is 0.
			row.Line1_1 = daysInterval;
		}
		#endregion


		#region S29
		/// <summary>
		/// We check line 459 here to make sure VD358 is processed.
		/// </summary>
		public bool RequireVD358
		{
			// Reads TP_D.Line459, which ProcessVD358 sets from its Line7.
			get { return Nzero(TP_D.Line459); }
		}

		/// <summary>
		/// Process Qc VD358-Calcul de la subvention salariale PME- S29
		/// </summary>
		private void ProcessVD358()
		{
			// Runs only while VD358 is the table being processed, so Line459 keeps its stored
			// value otherwise.
			if (!ProcessingTableName.Equals("VD358"))
				return;

			var VD358 = _qcDataRep.VD358.Rows[0] as TaxQCDataRep.VD358Row;

			// Line 01
			if (!VD358.IsEmpANull())
			{
				// The address is the employer address plus a space and the postal code when
				// present. It must stay under 69 characters: 68 characters pass unchanged, and 69
				// or more are cut to the first 68.
				string address = VD358.EmpA;
				if (!VD358.IsPCNull())
				{
					address = address + " " + VD358.PC;
				}
				if (address.Length<69)
				{
					VD358.Addr = address;
				}
				else
				{
					VD358.Addr = address.Substring(0, 68);
				}
				
			}

			// Line 02
			if (!VD358.IsGst1Null() && !VD358.IsGst2Null())
			{
				// Gst1 and Gst2 are joined with "TQ" only when both are present. Otherwise Gst
				// keeps its previous value.
				VD358.Gst = VD358.Gst1 + "TQ" + VD358.Gst2;
			}

			// Each column C is column A minus column B through Sub. L32 sums exactly the C columns
			// computed here.
			VD358.L10_C = Sub(VD358.L10_A, VD358.L10_B);
			VD358.L11_C = Sub(VD358.L11_A, VD358.L11_B);
			VD358.L12_C = Sub(VD358.L12_A, VD358.L12_B);
			VD358.L13_C = Sub(VD358.L13_A, VD358.L13_B);
			VD358.L14_C = Sub(VD358.L14_A, VD358.L14_B);
			VD358.L15_C = Sub(VD358.L15_A, VD358.L15_B);
			VD358.L16_C = Sub(VD358.L16_A, VD358.L16_B);
			VD358.L17_C = Sub(VD358.L17_A, VD358.L17_B);
			VD358.L18_C = Sub(VD358.L18_A, VD358.L18_B);
			VD358.L19_C = Sub(VD358.L19_A, VD358.L19_B);
			VD358.L20_C = Sub(VD358.L20_A, VD358.L20_B);
			VD358.L21_C = Sub(VD358.L21_A, VD358.L21_B);
			VD358.L23_C = Sub(VD358.L23_A, VD358.L23_B);
			VD358.L24_C = Sub(VD358.L24_A, VD358.L24_B);
			VD358.L26_C = Sub(VD358.L26_A, VD358.L26_B);
			VD358.L27_C = Sub(VD358.L27_A, VD358.L27_B);
			VD358.L30_C = Sub(VD358.L30_A, VD358.L30_B);

			VD358.L32 = VD358.L10_C + VD358.L11_C + VD358.L12_C + VD358.L13_C + VD358.L14_C + VD358.L15_C + VD358.L16_C + VD358.L17_C + VD358.L18_C + VD358.L19_C + VD358.L20_C + VD358.L21_C + VD358.L23_C + VD358.L24_C + VD358.L26_C + VD358.L27_C + VD358.L30_C;
			VD358.L33_C = Sub(VD358.L33_A, VD358.L33_B);

			VD358.Line2 = VD358.L32;
			VD358.Line5 = VD358.L33_C;
			VD358.Line3 = VD358.Line1 + VD358.Line2;
			// Both totals are multiplied by 0.0907. For example, a Line3 of 10000 gives 907. Their
			// sum on Line7 becomes TP_D.Line459.
			VD358.Line4 = DolMultiply(VD358.Line3, 0.0907);
			VD358.Line6 = DolMultiply(VD358.Line5, 0.0907);
			VD358.Line7 = VD358.Line4 + VD358.Line6;

			// Set Line 459
			TP_D.Line459 = VD358.Line7;
		}
		#endregion

		#region S4
		public bool RequireTP59(int index)
		{
			// An index past the last row returns false instead of reading a missing row.
			if (_qcDataRep.TP59.Rows.Count <= index)
				return false;
			var TP59 = _qcDataRep.TP59.Rows[index] as TaxQCDataRep.TP59Row;
			return Nzero(TP59.Line16);
		}
		#endregion

		#region S6

		/// <summary>
		/// Check to see if Row(index) has an employer name, address and postal code.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public bool HasTP64_3(int index)
		{
			if (_qcDataRep.TP64_3.Rows.Count <= index)
			{
				return false;
			}

			var row = _qcDataRep.TP64_3.Rows[index] as TaxQCDataRep.TP64_3Row;
			// Requires a non-empty employer name and address, and a postal code of exactly 6
			// characters. Only the postal code's length is checked, not its format.
			if (row.IsEmpNNull() || row.EmpN.Length == 0 ||
				row.IsEmpANull() || row.EmpA.Length == 0 ||
				row.IsPCNull() || row.PC.Length != 6)
			{
				return false;
			}

			return true;
		}
		#endregion
	}
}
