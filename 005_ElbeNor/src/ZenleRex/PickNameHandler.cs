/*
 * Copies a chosen dependant's details from the "Dependant" table into fields of several tax-form
 * tables when a pick button is pressed, blanks those fields when a clear button is pressed, and
 * re-syncs them after the dependant list changes. HandlePickRequest and HandleClearRequest
 * dispatch on the component's TableName to per-table helpers. Writes go between StartTransaction
 * and CommitTransaction, opened by the helper or its caller, and are followed by RefreshTable on
 * the affected form. DependantsModified looks each stored name up again with FindT778Index and
 * then either re-copies that dependant or blanks the slot, for the current return and, for linked
 * returns, the spouse's.
 */
using System;

using ZenleRex.Graphics;
using ZenleRex.TaxEngine;


namespace ZenleRex
{
	/// <summary>
	/// Holds only static methods and no fields; the engine always comes from
	/// TaxApplication.CurrentEngineManager or, for linked returns, its SpouseEngineMgr.
	/// </summary>
	class PickNameHandler
	{
		/// <summary>
		/// t778idx is a 0-based row of the "Dependant" table, and table names not listed below are
		/// ignored. For the TP_A tables the transaction and refresh are done here because
		/// HandleQCSAPick opens none itself, which lets DependantsChanged call it inside its own
		/// transaction.
		/// </summary>
		public static void HandlePickRequest (TaxFormWinFormComponent cmp, int t778idx)
		{
			TaxEngineManager taxEngine = TaxApplication.CurrentEngineManager;
			switch (cmp.TableName) {
				case "FS5":
					HandleFS5Pick (cmp, t778idx, taxEngine);
					break;
				case "FS5List":
					HandleFS5ListPick (cmp, t778idx, taxEngine);
					break;
				case "SK479A":
					HandleSK479APick (cmp, t778idx, taxEngine);
					break;
				case "PWS":
					HandlePWSPick (t778idx, taxEngine);
					break;
				case "UserFedWorkSheet":
					HandleFWSPick (t778idx, taxEngine);
					break;
				case "TP_P":
					HandleQCSPPick (cmp, t778idx, taxEngine);
					break;
				case "TP_A_A":
				case "TP_A_B":
				case "TP_A_C":
				case "TP_A_D":
					taxEngine.StartTransaction ();
					HandleQCSAPick (cmp.TableName, cmp.RowId, t778idx, taxEngine);
					taxEngine.CommitTransaction ();
					taxEngine.RefreshTable (cmp.TableName);
					break;
				case "TP_H":
					HandleQCSHPick (cmp, t778idx, taxEngine);
					break;
				case "TP_O":
					HandleQCSOPick (cmp, t778idx, taxEngine);
					break;
				case "TP_I":
					HandleQCSIPick (cmp, t778idx, taxEngine);
					break;
			}
		}

		/// <summary>
		/// Copies the dependant's first and last name and three per-dependant worksheet values into
		/// row 0 of UserFedWorkSheet in one transaction, then refreshes that table after the
		/// commit.
		/// </summary>
		static void HandleFWSPick (int t778idx, TaxEngineManager taxEngine)
		{
			taxEngine.StartTransaction ();
			taxEngine.SetData ("UserFedWorkSheet", "Line318_FN", 0, taxEngine.GetData ("Dependant", "fname", t778idx));
			taxEngine.SetData ("UserFedWorkSheet", "Line318_LN", 0, taxEngine.GetData ("Dependant", "lname", t778idx));
			taxEngine.SetData ("UserFedWorkSheet", "Line318_2", 0, taxEngine.GetData ("Dependant", "FWS_2", t778idx));
			taxEngine.SetData ("UserFedWorkSheet", "Line318_4", 0, taxEngine.GetData ("Dependant", "FWS_4", t778idx));
			taxEngine.SetData ("UserFedWorkSheet", "Line318_6", 0, taxEngine.GetData ("Dependant", "FWS_6", t778idx));
			taxEngine.CommitTransaction ();
			taxEngine.RefreshTable ("UserFedWorkSheet");
		}

		/// <summary>
		/// Same pattern as HandleFWSPick, but it reads the PWS_ columns of the dependant and writes
		/// the Line5848 fields of row 0 of PWS.
		/// </summary>
		static void HandlePWSPick (int t778idx, TaxEngineManager taxEngine)
		{
			taxEngine.StartTransaction ();
			taxEngine.SetData ("PWS", "Line5848_FN", 0, taxEngine.GetData ("Dependant", "fname", t778idx));
			taxEngine.SetData ("PWS", "Line5848_LN", 0, taxEngine.GetData ("Dependant", "lname", t778idx));
			taxEngine.SetData ("PWS", "Line5848_2", 0, taxEngine.GetData ("Dependant", "PWS_2", t778idx));
			taxEngine.SetData ("PWS", "Line5848_4", 0, taxEngine.GetData ("Dependant", "PWS_4", t778idx));
			taxEngine.SetData ("PWS", "Line5848_6", 0, taxEngine.GetData ("Dependant", "PWS_6", t778idx));
			taxEngine.CommitTransaction ();
			taxEngine.RefreshTable ("PWS");
		}

		/// <summary>
		/// Writes "first last", joined by one space, into the picked column itself, then spreads
		/// the birth date over the matching Y, M and D columns.
		/// </summary>
		static void HandleSK479APick (TaxFormWinFormComponent cmp, int t778idx, TaxEngineManager taxEngine)
		{
			var colName = cmp.ColumnName;
			taxEngine.StartTransaction ();
			taxEngine.SetData ("SK479A", colName, taxEngine.GetData ("Dependant", "fname", t778idx) + " " + taxEngine.GetData ("Dependant", "lname", t778idx));
			var t778Dob = taxEngine.GetString ("Dependant", "dob", t778idx);
			// The date is split only when it is exactly 8 characters long: the first four go to
			// the Y column, the next two to M and the last two to D. With any other length those
			// columns keep their old values.
			if (t778Dob.Length == 8) {
				// The suffix is whatever follows the column name's fourth character. For example,
				// a column with "_3" after its first four characters gives the targets "Y_3",
				// "M_3" and "D_3".
				var dobLineSuffix = colName.Substring (4);
				taxEngine.SetData ("SK479A", "Y" + dobLineSuffix, t778Dob.Substring (0, 4));
				taxEngine.SetData ("SK479A", "M" + dobLineSuffix, t778Dob.Substring (4, 2));
				taxEngine.SetData ("SK479A", "D" + dobLineSuffix, t778Dob.Substring (6, 2));
			}
			taxEngine.CommitTransaction ();
			taxEngine.RefreshTable ("SK479A");
		}

		/// <summary>
		/// Acts only on columns whose name contains "L307", and otherwise opens no transaction. It
		/// fills row r of FS5List and also sets the dependant's CaregiverClm flag to "Yes".
		/// </summary>
		static void HandleFS5ListPick(TaxFormWinFormComponent cmp, int t778idx, TaxEngineManager taxEngine)
		{
			int r = cmp.RowId;
			string targetName = "";
			if (cmp.ColumnName.Contains("L307"))
			{
				targetName = "L307";
				taxEngine.StartTransaction();
				taxEngine.SetData("FS5List", targetName + "FN", r, taxEngine.GetData("Dependant", "fname", t778idx));
				taxEngine.SetData("FS5List", targetName + "LN", r, taxEngine.GetData("Dependant", "lname", t778idx));
				// caregiver claim
				taxEngine.SetData("Dependant", "CaregiverClm", t778idx, "Yes");
				taxEngine.CommitTransaction();
				taxEngine.RefreshTable("FS5");
			}
		}

		/// <summary>
		/// The column name encodes the target: its first four characters pick the line, and its
		/// last character, if it is a digit, picks the numbered slot.
		/// </summary>
		static void HandleFS5Pick (TaxFormWinFormComponent cmp, int t778idx, TaxEngineManager taxEngine)
		{
			string t = cmp.ColumnName;
			int n = 0;
			string targetName = "";
			// Example: for a column whose last character is "3", targetName keeps the first four
			// characters and t becomes "3", so n is 3. The name must have at least four characters
			// for this Substring to succeed.
			targetName = t.Substring (0, 4);
			t = t.Substring (t.Length - 1, 1);
			// t always has length 1 at this point. A non-digit throws FormatException in
			// Convert.ToInt32, which is swallowed, so n stays 0.
			try {
				if (t.Length == 1)
					n = Convert.ToInt32 (t);
			} catch (Exception) {
			}
			// The code goes on only for a slot digit 1 to 9, or for L305, which has a single
			// unnumbered slot. A final "0" gives n = 0 and is rejected unless the line is L305.
			if (n > 0 || targetName.Equals ("L305")) {
				string key = "";
				double inc = taxEngine.GetValue ("Dependant", "inc", t778idx);
				// Income between -0.001 and 0.01 counts as zero. Such a dependant is accepted only
				// when IncNil is "Yes"; otherwise eEleven is reported and the method returns
				// before any write.
				if ((inc < 0.01) && (inc > -0.001)) {
					var inilNil = taxEngine.GetString ("Dependant", "IncNil", t778idx);
					if (!inilNil.Equals ("Yes")) {
						taxEngine.ReportError (TaxEngineSeverity.Error, MSGID.eEleven);
						return;
					}
				}

				// 'The dependant eligible for the Canada caregiver amount' checkbox must be marked if claimant that is a single, widowed, divorced or >D is claiming anyone on FS5
				var maritalstatus = taxEngine.GetString ("UserInfo", "MaritalStatus");
				int Eligible_L5529 = taxEngine.GetInt ("NETFILE", "L5529");
				// eThirteen is reported for status "1" or "2" without L5529 equal to 1, but the
				// pick still goes ahead.
				if (((maritalstatus.Equals ("1")) || (maritalstatus.Equals ("2"))) && (Eligible_L5529 != 1))
					taxEngine.ReportError (TaxEngineSeverity.Error, MSGID.eThirteen);

				// check if a dependant is 18 years of age or over at the end of the year
				// check if a dependant does not have an infirmity
				// and prompt a message if needed (claimant may still proceed if dependant has low-income criteria)
				string dob = taxEngine.GetString ("Dependant", "dob", t778idx);
				// year ends as age at TAX_YEAR: a birth year 18 below TAX_YEAR gives 18. A date
				// that is not 8 characters leaves -1, and a failed TryParse sets it to 0, so the
				// age test below is false in both cases.
				int year = -1;
				if (dob.Length == 8 && int.TryParse(dob.Substring (0, 4), out year))
					year = TaxEngineManager.TAX_YEAR - year;

				string disabled = taxEngine.GetString ("Dependant", "infirm", t778idx);
				string firstName = taxEngine.GetString ("Dependant", "fname", t778idx);
				// eFourteen needs all three conditions to hold and, like eThirteen, does not stop
				// the write.
				if ((year >= 18) && (disabled.Equals ("0")) && !TaxProcessor.EligibleDepend (taxEngine, firstName))
					taxEngine.ReportError (TaxEngineSeverity.Error, MSGID.eFourteen);

				taxEngine.StartTransaction ();
				// key is the slot digit, so the fields written are targetName+"FN"+key and
				// targetName+"LN"+key. For L305, n is 0 and key stays empty.
				if (n > 0)
					key = System.Convert.ToString (n);
				taxEngine.SetData ("FS5", targetName + "FN" + key, 0, firstName );
				taxEngine.SetData ("FS5", targetName + "LN" + key, 0, taxEngine.GetData ("Dependant", "lname", t778idx));
				// Marks the dependant as claimed. The FS5 branch of HandleClearRequest finds the
				// dependant by name and blanks this flag again.
				taxEngine.SetData ("Dependant", "DependClm", t778idx, "Yes");
				taxEngine.CommitTransaction ();
				taxEngine.RefreshTable ("FS5");
			}
		}

		/// <summary>
		/// Opens no transaction, so the caller must wrap it. It copies five common fields into row
		/// rowId, then one table-specific amount. Any table name outside the four cases gets only
		/// the common fields.
		/// </summary>
		static void HandleQCSAPick(string tableName, int rowId, int t778idx, TaxEngineManager taxEngine)
		{
			taxEngine.SetData(tableName, "Fname", rowId, taxEngine.GetData("Dependant", "fname", t778idx));
			taxEngine.SetData(tableName, "Lname", rowId, taxEngine.GetData("Dependant", "lname", t778idx));
			taxEngine.SetData(tableName, "Csin", rowId, taxEngine.GetData("Dependant", "sin_d", t778idx));
			taxEngine.SetData(tableName, "Dob", rowId, taxEngine.GetData("Dependant", "dob", t778idx));
			taxEngine.SetData(tableName, "Rel", rowId, taxEngine.GetData("Dependant", "relat", t778idx));
			switch (tableName)
			{
				case "TP_A_A":
					taxEngine.SetData(tableName, "Line10", rowId, taxEngine.GetData("Dependant", "QC275", t778idx));
					break;
				case "TP_A_B":
					taxEngine.SetData(tableName, "Line28", rowId, taxEngine.GetData("Dependant", "TuiTr_p", t778idx));
					break;
				case "TP_A_C":
					taxEngine.SetData(tableName, "Line42", rowId, taxEngine.GetData("Dependant", "QC275", t778idx));
					break;
				case "TP_A_D":
					taxEngine.SetData(tableName, "Line65", rowId, taxEngine.GetData("Dependant", "TuiTr_p2", t778idx));
					break;
			}
		}

		/// <summary>
		/// Fills the single row of TP_P: first name into Line50_2, last name into Line50_1 and SIN
		/// into Line51.
		/// </summary>
		static void HandleQCSPPick (TaxFormWinFormComponent cmp, int t778idx, TaxEngineManager taxEngine)
		{
			taxEngine.StartTransaction ();
			taxEngine.SetData (cmp.TableName, "Line50_2", 0, taxEngine.GetData ("Dependant", "fname", t778idx));
			taxEngine.SetData (cmp.TableName, "Line50_1", 0, taxEngine.GetData ("Dependant", "lname", t778idx));
			taxEngine.SetData (cmp.TableName, "Line51", 0, taxEngine.GetData ("Dependant", "sin_d", t778idx));
			taxEngine.CommitTransaction ();
			taxEngine.RefreshTable (cmp.TableName);
		}

		/// <summary>
		/// True only when the birth date is 8 characters with a numeric year, withTP is "Yes", and
		/// the age at TAX_YEAR is at least 70, or at least 18 with infirm equal to "2". Example: a
		/// birth year 70 below TAX_YEAR gives relYear 70 and passes whatever the infirm value is.
		/// </summary>
		static bool DependEligiblefor_SH(TaxEngineManager taxEngine, int t778idx)
		{
			string dob = taxEngine.GetData("Dependant", "dob", t778idx).ToString();
			if (dob.Length != 8)
				return false;
			int year = 0;
			if (!int.TryParse(dob.Substring(0, 4), out year))
				return false;
			if (!taxEngine.GetData("Dependant", "withTP", t778idx).Equals("Yes"))
				return false;// not living with
			int relYear = TaxEngineManager.TAX_YEAR - year;
			// 70+ or 18+ and infirm
			if (relYear >= 70 || (relYear >= 18 && taxEngine.GetData("Dependant", "infirm", t778idx).Equals("2"))) {
				return true;
			}
			return false;
		}

		static void HandleQCSHPick(TaxFormWinFormComponent cmp, int t778idx, TaxEngineManager taxEngine)
		{
			// The early return for an ineligible dependant comes before StartTransaction, so no
			// transaction is left open here.
			if (!DependEligiblefor_SH(taxEngine, t778idx))
				return;
			taxEngine.StartTransaction();
			InitSH(cmp.ColumnName, t778idx, taxEngine);
			taxEngine.CommitTransaction();
			taxEngine.RefreshTable(cmp.TableName);
		}

		/// <summary>
		/// Chooses the slot 2 field names only for "L10_2". Any other col uses the slot 1 names but
		/// still receives the last name itself. Opens no transaction; HandleQCSHPick and
		/// DependantsChanged wrap it.
		/// </summary>
		static void InitSH(string col, int t778idx, TaxEngineManager taxEngine)
		{
			string rel = "L8_1";
			string first = "L12_1";
			string sin = "L14_1";
			string dob = "L18_1";
			string qpp25 = "Line42_1";
			if (col.Equals("L10_2"))
			{
				rel = "L8_2";
				first = "L12_2";
				sin = "L14_2";
				dob = "L18_2";
				qpp25 = "Line42_2";
			}
			taxEngine.SetData("TP_H", rel, 0, taxEngine.GetData("Dependant", "relat", t778idx));
			taxEngine.SetData("TP_H", first, 0, taxEngine.GetData("Dependant", "fname", t778idx));
			taxEngine.SetData("TP_H", col, 0, taxEngine.GetData("Dependant", "lname", t778idx));
			taxEngine.SetData("TP_H", sin, 0, taxEngine.GetData("Dependant", "sin_d", t778idx));
			taxEngine.SetData("TP_H", dob, 0, taxEngine.GetData("Dependant", "dob", t778idx));
			// QC275 is read with GetValue as a number, unlike the other fields, which are copied
			// as raw data.
			taxEngine.SetData("TP_H", qpp25, 0, taxEngine.GetValue("Dependant", "QC275", t778idx));
		}

		/// <summary>
		/// Uses the same slot choice as InitSH and blanks exactly the fields InitSH fills: text
		/// fields become "" and Line42 becomes 0.0.
		/// </summary>
		static void HandleQCSHClear(TaxFormWinFormComponent cmp, TaxEngineManager taxEngine)
		{
			taxEngine.StartTransaction();
			string rel = "L8_1";
			string first = "L12_1";
			string sin = "L14_1";
			string dob = "L18_1";
			string qpp25 = "Line42_1";
			if (cmp.ColumnName.Equals("L10_2"))
			{
				rel = "L8_2";
				first = "L12_2";
				sin = "L14_2";
				dob = "L18_2";
				qpp25 = "Line42_2";
			}
			taxEngine.SetData(cmp.TableName, rel, 0, "");
			taxEngine.SetData(cmp.TableName, first, 0, "");
			taxEngine.SetData(cmp.TableName, cmp.ColumnName, 0, "");
			taxEngine.SetData(cmp.TableName, sin, 0, "");
			taxEngine.SetData(cmp.TableName, dob, 0, "");
			taxEngine.SetData(cmp.TableName, qpp25, 0, 0.0);
			taxEngine.CommitTransaction();
			taxEngine.RefreshTable(cmp.TableName);
		}

		/// <summary>
		/// The base column "Line10" maps to the unsuffixed field names. Any other column's suffix
		/// is appended to each field name.
		/// </summary>
		static void HandleQCSOPick(TaxFormWinFormComponent cmp, int t778idx, TaxEngineManager taxEngine)
		{
			taxEngine.StartTransaction();
			string rel = "Line10";
			string first = "Line14";
			string last = "Line12";
			string sin = "Line16";
			string dob = "Line18";
			if (!cmp.ColumnName.Equals("Line10"))
			{
				// Substring(6) removes the six characters of "Line10". For example, "Line10_2"
				// gives "_2", so the first name goes to "Line14_2" and the last name to
				// "Line12_2".
				string rowIndex = cmp.ColumnName.Substring(6);
				rel = "Line10" + rowIndex;
				first = "Line14" + rowIndex;
				last = "Line12" + rowIndex;
				sin = "Line16" + rowIndex;
				dob = "Line18" + rowIndex;
			}
			taxEngine.SetData(cmp.TableName, rel, 0, taxEngine.GetData("Dependant", "relat", t778idx));
			taxEngine.SetData(cmp.TableName, first, 0, taxEngine.GetData("Dependant", "fname", t778idx));
			taxEngine.SetData(cmp.TableName, last, 0, taxEngine.GetData("Dependant", "lname", t778idx));
			taxEngine.SetData(cmp.TableName, sin, 0, taxEngine.GetData("Dependant", "sin_d", t778idx));
			taxEngine.SetData(cmp.TableName, dob, 0, taxEngine.GetData("Dependant", "dob", t778idx));
			taxEngine.CommitTransaction();
			taxEngine.RefreshTable(cmp.TableName);
		}

		/// <summary>
		/// Derives the field names exactly as HandleQCSOPick does and writes "" to each of them.
		/// </summary>
		static void HandleQCSOClear(TaxFormWinFormComponent cmp, TaxEngineManager taxEngine)
		{
			taxEngine.StartTransaction();
			string rel = "Line10";
			string first = "Line14";
			string last = "Line12";
			string sin = "Line16";
			string dob = "Line18";
			if (!cmp.ColumnName.Equals("Line10"))
			{
				string rowIndex = cmp.ColumnName.Substring(6);
				rel = "Line10" + rowIndex;
				first = "Line14" + rowIndex;
				last = "Line12" + rowIndex;
				sin = "Line16" + rowIndex;
				dob = "Line18" + rowIndex;
			}
			taxEngine.SetData(cmp.TableName, rel, 0, "");
			taxEngine.SetData(cmp.TableName, first, 0, "");
			taxEngine.SetData(cmp.TableName, last, 0, "");
			taxEngine.SetData(cmp.TableName, sin, 0, "");
			taxEngine.SetData(cmp.TableName, dob, 0, "");
			taxEngine.CommitTransaction();
			taxEngine.RefreshTable(cmp.TableName);
		}

		static void HandleQCSIPick(TaxFormWinFormComponent cmp, int t778idx, TaxEngineManager taxEngine)
		{
			taxEngine.StartTransaction();
			if (!cmp.ColumnName.StartsWith("Line31_"))
				return;
			// Substring(7) removes "Line31_". For example, "Line31_3" gives "3", and the targets
			// become Line31_3, Line32_3 and Line34_3.
			string rowIndex = cmp.ColumnName.Substring(7);
			string rel = "Line31_" + rowIndex;
			string first = "Line32_" + rowIndex;
			string dob = "Line34_" + rowIndex;
			taxEngine.SetData(cmp.TableName, first, 0, taxEngine.GetData("Dependant", "fname", t778idx));
			taxEngine.SetData(cmp.TableName, rel, 0, taxEngine.GetData("Dependant", "lname", t778idx));
			taxEngine.SetData(cmp.TableName, dob, 0, taxEngine.GetData("Dependant", "dob", t778idx));
			taxEngine.CommitTransaction();
			taxEngine.RefreshTable(cmp.TableName);
		}

		/// <summary>
		/// Uses the same "Line31_" parsing as HandleQCSIPick and blanks the three fields of that
		/// row.
		/// </summary>
		static void HandleQCSIClear(TaxFormWinFormComponent cmp, TaxEngineManager taxEngine)
		{
			taxEngine.StartTransaction();
			if (!cmp.ColumnName.StartsWith("Line31_"))
				return;
			string rowIndex = cmp.ColumnName.Substring(7);
			string rel = "Line31_" + rowIndex;
			string first = "Line32_" + rowIndex;
			string dob = "Line34_" + rowIndex;
			taxEngine.SetData(cmp.TableName, rel, 0, "");
			taxEngine.SetData(cmp.TableName, first, 0, "");
			taxEngine.SetData(cmp.TableName, dob, 0, "");
			taxEngine.CommitTransaction();
			taxEngine.RefreshTable(cmp.TableName);
		}

		/// <summary>
		/// Dispatches on the clear button's table name. Tables that match no branch are left
		/// untouched.
		/// </summary>
		public static void HandleClearRequest (TaxFormWinFormComponent cmpBnt)
		{
			TaxEngineManager taxEngine = TaxApplication.CurrentEngineManager;

			if (cmpBnt.TableName.Equals ("FS5")) {
				string colName = cmpBnt.ColumnName;
				// L305 has a single slot, so its suffix is empty. Other lines use the last
				// character as the slot digit, which rebuilds the same field names HandleFS5Pick
				// wrote.
				string sub = colName.Substring (0, 4);
				if (sub.Equals ("L305"))
					colName = "";
				else
					colName = colName.Substring (colName.Length - 1, 1);

				try {
					// The dependant is looked up before the fields are blanked, because the stored
					// name is the only link back to the "Dependant" row.
					int t778idx = taxEngine.FindT778Index (taxEngine.GetString ("FS5", sub + "FN" + colName), taxEngine.GetString ("FS5", sub + "LN" + colName));
					taxEngine.StartTransaction ();
					taxEngine.SetData ("FS5", sub + "FN" + colName, 0, "");
					taxEngine.SetData ("FS5", sub + "LN" + colName, 0, "");
					// FindT778Index returns a 1-based position with 0 for no match, so the
					// dependant row is index minus one. The lookup uses the name in the column
					// whose clear button was pressed.
					taxEngine.SetData ("Dependant", "DependClm", t778idx - 1, "");
					taxEngine.CommitTransaction ();
					taxEngine.RefreshTable ("FS5");
				} catch (Exception) {
					// Any exception in the block still reaches CommitTransaction, which closes the
					// transaction opened above; FS5 is not refreshed on this path.
					taxEngine.CommitTransaction ();
				}
			}

			else if (cmpBnt.TableName.Equals ("FS5List")) {
				// Acts only on L307 columns. It blanks the first and last name in row RowId of
				// FS5List and refreshes the FS5 form.
				int r = cmpBnt.RowId;
				string targetName = "";
				if (cmpBnt.ColumnName.Contains("L307"))
				{
					targetName = "L307";
					taxEngine.StartTransaction();
					taxEngine.SetData("FS5List", targetName + "FN", r, "");
					taxEngine.SetData("FS5List", targetName + "LN", r, "");
					taxEngine.CommitTransaction();
					taxEngine.RefreshTable("FS5");
				}
			}

			else if (cmpBnt.TableName.StartsWith ("TP_A_")) {
				// Covers every table starting with "TP_A_". Csin is reset to the integer 0, and
				// the amount column is reset to 0.0 only for the four known tables.
				taxEngine.StartTransaction ();
				taxEngine.SetData (cmpBnt.TableName, "Fname", cmpBnt.RowId, "");
				taxEngine.SetData (cmpBnt.TableName, "Lname", cmpBnt.RowId, "");
				taxEngine.SetData (cmpBnt.TableName, "Csin", cmpBnt.RowId, 0);
				taxEngine.SetData (cmpBnt.TableName, "Dob", cmpBnt.RowId, "");
				taxEngine.SetData (cmpBnt.TableName, "Rel", cmpBnt.RowId, "");
				switch (cmpBnt.TableName) {
					case "TP_A_A":
						taxEngine.SetData ("TP_A_A", "Line10", cmpBnt.RowId, 0.0);
						break;
					case "TP_A_B":
						taxEngine.SetData ("TP_A_B", "Line28", cmpBnt.RowId, 0.0);
						break;
					case "TP_A_C":
						taxEngine.SetData ("TP_A_C", "Line42", cmpBnt.RowId, 0.0);
						break;
					case "TP_A_D":
						taxEngine.SetData ("TP_A_D", "Line65", cmpBnt.RowId, 0.0);
						break;
				}
				taxEngine.CommitTransaction ();
				taxEngine.RefreshTable (cmpBnt.TableName);
			}

			else if (cmpBnt.TableName.Equals ("TP_P")) {
				// Mirrors HandleQCSPPick: both names become "" and the SIN becomes 0.
				taxEngine.StartTransaction ();
				taxEngine.SetData (cmpBnt.TableName, "Line50_2", 0, "");
				taxEngine.SetData (cmpBnt.TableName, "Line50_1", 0, "");
				taxEngine.SetData (cmpBnt.TableName, "Line51", 0, 0);
				taxEngine.CommitTransaction ();
				taxEngine.RefreshTable (cmpBnt.TableName);
			}

			else if (cmpBnt.TableName.Equals ("TP_H"))
				HandleQCSHClear(cmpBnt, taxEngine);

			else if (cmpBnt.TableName.Equals ("TP_O"))
				HandleQCSOClear(cmpBnt, taxEngine);

			else if (cmpBnt.TableName.Equals ("TP_I"))
				HandleQCSIClear(cmpBnt, taxEngine);
		
		}

		/// <summary>
		/// Runs the re-sync on the current return and, when IsLinkedReturns is set, on the spouse's
		/// engine as well.
		/// </summary>
		public static void DependantsModified ()
		{
			TaxEngineManager taxEngine = TaxApplication.CurrentEngineManager;
			DependantsChanged (taxEngine);
			if (taxEngine.IsLinkedReturns)
				DependantsChanged (taxEngine.SpouseEngineMgr);
		}

		/// <summary>
		/// Each filled slot is checked against the current dependant list by name. A slot that
		/// still matches is re-copied, which picks up edits to the dependant, and a slot with no
		/// match is blanked. Every slot gets its own transaction and refresh.
		/// </summary>
		static void DependantsChanged (TaxEngineManager taxEngine)
		{
			string fname = "";
			string lname = "";

			// QCS

			string[] TP_A_Tables = { "TP_A_A", "TP_A_B", "TP_A_C", "TP_A_D" };
			foreach (string tableName in TP_A_Tables) {
				// The row count is read once, before the loop starts.
				for (int i = 0, count = taxEngine.RowCount (tableName); i < count; i++) {

					fname = taxEngine.GetString (tableName, "Fname", i);
					lname = taxEngine.GetString (tableName, "Lname", i);
					// Rows where either name is empty are skipped without opening a transaction.
					if ((fname.Length != 0) && (lname.Length != 0)) {
						taxEngine.StartTransaction ();
						int index = taxEngine.FindT778Index (fname, lname);
						// FindT778Index is 1-based, so index - 1 is the 0-based dependant row
						// HandleQCSAPick expects. With no match, the else branch blanks the row
						// the same way HandleClearRequest does.
						if (index != 0)
							HandleQCSAPick (tableName, i, index - 1, taxEngine);
						else {
							taxEngine.SetData (tableName, "Fname", i, "");
							taxEngine.SetData (tableName, "Lname", i, "");
							taxEngine.SetData (tableName, "Csin", i, 0);
							taxEngine.SetData (tableName, "Dob", i, "");
							taxEngine.SetData (tableName, "Rel", i, "");
							switch (tableName) {
							case "TP_A_A":
								taxEngine.SetData (tableName, "Line10", i, 0.0);
								break;
							case "TP_A_B":
								taxEngine.SetData (tableName, "Line28", i, 0.0);
								break;
							case "TP_A_C":
								taxEngine.SetData (tableName, "Line42", i, 0.0);
								break;
							case "TP_A_D":
								taxEngine.SetData (tableName, "Line65", i, 0.0);
								break;
							}
						}
						taxEngine.CommitTransaction ();
						taxEngine.RefreshTable (tableName);
					}
				}
			}

			fname = taxEngine.GetString ("TP_P", "Line50_2");
			lname = taxEngine.GetString ("TP_P", "Line50_1");
			if ((fname.Length != 0) && (lname.Length != 0)) {
				// TP_P is only blanked when the name no longer matches; a matched name is not
				// re-copied. This lookup runs outside any transaction.
				int index = taxEngine.FindT778Index (fname, lname);
				if (index == 0) {
					taxEngine.StartTransaction ();
					taxEngine.SetData ("TP_P", "Line50_2", 0, "");
					taxEngine.SetData ("TP_P", "Line50_1", 0, "");
					taxEngine.SetData ("TP_P", "Line51", 0, 0);
					taxEngine.CommitTransaction ();
					taxEngine.RefreshTable ("TP_P");
				}
			}

			// Slot 1 keeps the first name in L12_1 and the last name in L10_1, the column InitSH
			// writes it to.
			fname = taxEngine.GetString ("TP_H", "L12_1");
			lname = taxEngine.GetString ("TP_H", "L10_1");
			if ((fname.Length != 0) && (lname.Length != 0)) {
				taxEngine.StartTransaction ();
				int index = taxEngine.FindT778Index (fname, lname);
				// The slot is kept only if the name still matches and DependEligiblefor_SH still
				// holds. Otherwise this branch blanks the slot, including the L24, L26 and L28 F/T
				// columns.
				if ((index != 0) && DependEligiblefor_SH (taxEngine, index - 1))
					InitSH ("L10_1", index - 1, taxEngine);
				else {
					taxEngine.SetData ("TP_H", "L8_1", 0, "");
					taxEngine.SetData ("TP_H", "L10_1", 0, "");
					taxEngine.SetData ("TP_H", "L12_1", 0, "");
					taxEngine.SetData ("TP_H", "L14_1", 0, 0);
					taxEngine.SetData ("TP_H", "L18_1", 0, "");
					taxEngine.SetData ("TP_H", "L24F_1", 0, "");
					taxEngine.SetData ("TP_H", "L24T_1", 0, "");
					taxEngine.SetData ("TP_H", "L26F_1", 0, "");
					taxEngine.SetData ("TP_H", "L26T_1", 0, "");
					taxEngine.SetData ("TP_H", "L28F_1", 0, "");
					taxEngine.SetData ("TP_H", "L28T_1", 0, "");
					taxEngine.SetData ("TP_H", "Line42_1", 0, 0.0);
				}
				taxEngine.CommitTransaction ();
				taxEngine.RefreshTable ("TP_H");
			}

			// Same check for slot 2, using the _2 columns and InitSH with "L10_2".
			fname = taxEngine.GetString ("TP_H", "L12_2");
			lname = taxEngine.GetString ("TP_H", "L10_2");
			if ((fname.Length != 0) && (lname.Length != 0)) {
				taxEngine.StartTransaction ();
				int index = taxEngine.FindT778Index (fname, lname);
				if ((index != 0) && DependEligiblefor_SH (taxEngine, index - 1))
					InitSH ("L10_2", index - 1, taxEngine);
				else {
					taxEngine.SetData ("TP_H", "L8_2", 0, "");
					taxEngine.SetData ("TP_H", "L10_2", 0, "");
					taxEngine.SetData ("TP_H", "L12_2", 0, "");
					taxEngine.SetData ("TP_H", "L14_2", 0, 0);
					taxEngine.SetData ("TP_H", "L18_2", 0, "");
					taxEngine.SetData ("TP_H", "L24F_2", 0, "");
					taxEngine.SetData ("TP_H", "L24T_2", 0, "");
					taxEngine.SetData ("TP_H", "L26F_2", 0, "");
					taxEngine.SetData ("TP_H", "L26T_2", 0, "");
					taxEngine.SetData ("TP_H", "L28F_2", 0, "");
					taxEngine.SetData ("TP_H", "L28T_2", 0, "");
					taxEngine.SetData ("TP_H", "Line42_2", 0, 0.0);
				}
				taxEngine.CommitTransaction ();
				taxEngine.RefreshTable ("TP_H");
			}
		}
	}
}
