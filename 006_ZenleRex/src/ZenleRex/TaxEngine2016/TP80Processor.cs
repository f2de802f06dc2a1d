/*
 * Works out a Quebec TP-80 business, professional or commission income statement for one activity
 * row and turns it into Netfile output. The constructor finds that row's four TP80 page rows and
 * its two TP1086 rows by Seq. LocalProcessForm first copies the mapped T2124/T2125 values once; it
 * then computes, in a fixed order, the CCA, vehicle, home-office and income totals, pushing totals
 * into TP_L. GenerateNetfileSFD writes star-delimited text segments and returns the updated
 * segment count. GenerateQCXMLNetfileSFD fills an XML-serializable form object instead. The static
 * helpers work on the provincial dataset of the current engine manager, without an instance.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Specialized;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Reflection;

namespace ZenleRex.TaxEngine
{
	public class TP80Processor : TaxFormT2124Processor
	{
		/// <summary>
		/// Provincial dataset taken from the engine manager's ProvincialDb; every row lookup here,
		/// plus TP_L and KEY80, goes through it.
		/// </summary>
		private TaxQCDataRep _qcDataRep;
        /// <summary>
        /// Page rows whose Seq equals the constructor's row. If no row matches, the lookup loop
        /// leaves the table's last row here; with an empty table the field stays null.
        /// </summary>
        private TaxQCDataRep.TP80P1Row row1;
        private TaxQCDataRep.TP80P2Row row2;
        private TaxQCDataRep.TP80P3Row row3;
        private TaxQCDataRep.TP80P4Row row4;
        /// <summary>
        /// TP1086 rows found the same way as the page rows; they are null only when their table has
        /// no rows, which is why later code tests them for null.
        /// </summary>
        private TaxQCDataRep.TP1086_23_12_pRow tp1086_23_12row;
        private TaxQCDataRep.TP1086_23_12A_pRow TP1086_23_12Arow;

		/// <summary>
		/// Carriage return (code 13) that ends every segment written to the Netfile stream.
		/// </summary>
		private static char cr = Convert.ToChar(13);
		/// <summary>
		/// Cache shared by all instances; the T2125TP80map getter fills it on first use and returns
		/// it after that.
		/// </summary>
		private static DataTable _tp80map = null;
		/// <summary>
		/// False means the next LocalProcessForm must first recopy every mapped value from the
		/// T2124/T2125 tables.
		/// </summary>
		private bool _initialized;

		/// <summary>
		/// Loads the embedded resource assemblyName + ".Provinces.Quebec.TP80map.xml" once. Each
		/// row of its TP80map table maps a source table/column (Ftab, Fcol) to a destination (Ttab,
		/// Tcol).
		/// </summary>
		private static DataTable T2125TP80map
		{
			get
			{
				if (_tp80map != null)
					return _tp80map;

				// we have not reach this point, load the xml data
				System.IO.Stream manifeststream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
					TaxFormProcessor.assemblyName +
					".Provinces.Quebec.TP80map.xml");

				DataSet dsmap = new DataSet();
				dsmap.ReadXml(manifeststream);
				// Copy gives a table that no longer belongs to the temporary DataSet, so the cache
				// can keep it alone.
				_tp80map = dsmap.Tables["TP80map"].Copy();

				return _tp80map;
			}
		}

		public TP80Processor(TaxEngineManager currentEngineMgr, int row)
			: base(currentEngineMgr, row)
		{
			_qcDataRep = (TaxQCDataRep)currentEngineMgr.ProvincialDb;
			// Each loop stops at the row whose Seq matches; otherwise its variable ends on the
			// last row seen.
			foreach (DataRow dr in _qcDataRep.TP80P1.Rows)
			{
				row1 = (TaxQCDataRep.TP80P1Row)dr;
				if (row1.Seq == row)
					break;
			}
			foreach (DataRow dr in _qcDataRep.TP80P2.Rows)
			{
				row2 = (TaxQCDataRep.TP80P2Row)dr;
				if (row2.Seq == row)
					break;
			}
			foreach (DataRow dr in _qcDataRep.TP80P3.Rows)
			{
				row3 = (TaxQCDataRep.TP80P3Row)dr;
				if (row3.Seq == row)
					break;
			}
			foreach (DataRow dr in _qcDataRep.TP80P4.Rows)
			{
				row4 = (TaxQCDataRep.TP80P4Row)dr;
				if (row4.Seq == row)
					break;
			}
			foreach (DataRow dr in _qcDataRep.TP1086_23_12_p.Rows)
			{
				tp1086_23_12row = (TaxQCDataRep.TP1086_23_12_pRow)dr;
				if (tp1086_23_12row.Seq == row)
					break;
			}
			foreach (DataRow dr in _qcDataRep.TP1086_23_12A_p.Rows)
			{
				TP1086_23_12Arow = (TaxQCDataRep.TP1086_23_12A_pRow)dr;
				if (TP1086_23_12Arow.Seq == row)
					break;
			}
			// Exactly one of L6, L7 or L8 gets "Yes" according to the activity type; if none of
			// the three flags is set, the lines keep their stored values.
			if (this.IsBusiness)
			{
				row1.L6 = "Yes";
				row1.L7 = "";
				row1.L8 = "";
			}
			else if (this.IsProfessional)
			{
				row1.L6 = "";
				row1.L7 = "Yes";
				row1.L8 = "";
			}
			else if (this.IsCommission)
			{
				row1.L6 = "";
				row1.L7 = "";
				row1.L8 = "Yes";
			}
			// Makes sure the first LocalProcessForm copies the mapped source data before it
			// computes anything.
			_initialized = false;
		}

		public override bool HasSFDRecords
		{
			get 
			{
				// There is something to file when either gross income L130 or net income L264 is
				// nonzero.
				return (!Zero(row2.L130) || !Zero(row2.L264));
			}
		}

		/// <summary>
		/// Copies every map entry for this row, then recomputes the car expense lines from T2124P4.
		/// LocalProcessForm calls it whenever _initialized is false.
		/// </summary>
		private void CopyT2125Content()
		{
			DataTable t2125TP80map = T2125TP80map;
			string srcTab, srcCol, destTab, destCol;

			srcTab = "";
			srcCol = "";
			destTab = "";
			destCol = "";

			foreach (DataRow dr in t2125TP80map.Rows)
			{
				srcTab = (string)dr["Ftab"];
				srcCol = (string)dr["Fcol"];
				destTab = (string)dr["Ttab"];
				destCol = (string)dr["Tcol"];

				// A "Prod" source that is empty is skipped, so an empty source never blanks a
				// destination value already entered.
				if (srcCol.Equals("Prod") &&
					engMgr.GetString(srcTab, srcCol, row).Length == 0)
					continue;

				engMgr.SetData(destTab, destCol, row, engMgr.GetData(srcTab, srcCol, row));
			}

			CopyCarsExpneses();
		}

		/// <summary>
		/// Each TP80P3 line is the sum of matching T2124P4 columns, for example L314 = La81 + La82.
		/// L315 adds four columns (La61, La62, La51, La52).
		/// </summary>
		private void CopyCarsExpneses()
		{
			engMgr.SetData("TP80P3", "L314", row,
							engMgr.GetValue("T2124P4", "La81", row) +
							engMgr.GetValue("T2124P4", "La82", row));
			engMgr.SetData("TP80P3", "L315", row,
							engMgr.GetValue("T2124P4", "La61", row) +
							engMgr.GetValue("T2124P4", "La62", row) +
							engMgr.GetValue("T2124P4", "La51", row) +
							engMgr.GetValue("T2124P4", "La52", row));
			engMgr.SetData("TP80P3", "L317_1", row,
							engMgr.GetValue("T2124P4", "La31", row) +
							engMgr.GetValue("T2124P4", "La32", row));
			engMgr.SetData("TP80P3", "L317_2", row,
							engMgr.GetValue("T2124P4", "La71", row) +
							engMgr.GetValue("T2124P4", "La72", row));
			engMgr.SetData("TP80P3", "L319", row,
							engMgr.GetValue("T2124P4", "La131", row) +
							engMgr.GetValue("T2124P4", "La132", row));
		}

		/// <summary>
		/// Handles a single field change. Base processing runs first. A change in any T2124 table
		/// clears _initialized, so the LocalProcessForm call at the end recopies the whole map
		/// anyway.
		/// </summary>
		public override string ProcessForm(string tabName, string colName)
		{
			string msg = base.ProcessForm();
			if (tabName.StartsWith("T2124"))
				_initialized = false;

			// Columns starting with "La" or "Lc" feed only the car expense sums, whatever the
			// table. For other columns, only the first map entry with the same table and column is
			// copied, because of the break.
			if (colName.StartsWith("La") || colName.StartsWith("Lc"))
				CopyCarsExpneses();
			else
			{
				DataTable t2125TP80map = T2125TP80map;
				string srcTab, srcCol, destTab, destCol;
				srcTab = "";
				srcCol = "";
				destTab = "";
				destCol = "";

				foreach (DataRow dr in t2125TP80map.Rows)
				{
					srcTab = (string)dr["Ftab"];
					srcCol = (string)dr["Fcol"];

					if (srcCol.Equals(colName) && srcTab.Equals(tabName))
					{
						destTab = (string)dr["Ttab"];
						destCol = (string)dr["Tcol"];
						engMgr.SetData(destTab, destCol, row, engMgr.GetData(srcTab, srcCol, row));
						break;
					}
				}
			}
			LocalProcessForm();
			return msg;
		}

		/// <summary>
		/// Full recalculation: base processing, then the TP-80 computations with the same one-time
		/// copy rule.
		/// </summary>
		public override string ProcessForm()
		{
			string msg = base.ProcessForm();
			LocalProcessForm();
			return msg;
		}
    
		/// <summary>
		/// Runs nine CCA classes. For each: _5 = _2 + _3 - _4; _6 is half the net additions when
		/// Is50PercentApply allows it; _7 = _5 - _6; the claim _9 is at most _7 times rate _8; _10
		/// = _5 - _9. Afterwards it sets the totals on pages 2 to 4 and the TP1086 total.
		/// </summary>
		private void ComputeCCA()
		{
			double db;
			bool isLoading;
			// OER
		    for (int iclass = 1; iclass < 90; iclass += 10)
			{
				// iclass takes the values 1, 11, ..., 81. That gives "L411_" through "L481_";
				// iclass 1 needs the extra zero to make "L401_" instead of "L41_".
				string targName = "L4" + iclass + "_";
				if (iclass == 1)
					targName = "L40" + iclass + "_";

				double v10 = (double)row3[targName + "1"];

                // Column _8 always holds the rate percentForClass gives for the class value in _1;
                // the user cannot set it.
                row3[targName + "8"] = percentForClass(v10);

				row3[targName + "5"] = (double)row3[targName + "2"] +
									(double)row3[targName + "3"] -
									(double)row3[targName + "4"];

				double v90 = Sub((double)row3[targName + "3"], 
									(double)row3[targName + "4"]);
				// Only the net additions (_3 minus _4, through Sub) are halved, and only when
				// Is50PercentApply accepts the class and that amount.
				if (Is50PercentApply(v10, v90)) 
					row3[targName + "6"] = v90/2;
				else
					row3[targName + "6"] = 0.00D;

				row3[targName + "7"] = Sub((double)row3[targName + "5"], 
											(double)row3[targName + "6"]);

				// For example, _7 = 10000 and _8 = 30 gives DolMultiply(10000, 0.30), i.e. a
				// maximum claim of 3000.
				double amortAmount = DolMultiply((double)row3[targName + "7"], 
                                (double)row3[targName + "8"] / 100);

                 // When L409 is unchecked, the claim _9 is replaced by the maximum, with in-memory
                 // notification on for that write; the DblEqual test skips the write when the
                 // value is already equal. The earlier notification setting is then restored.
                 if (!IsChecked(row3, "L409"))
                 {
                     bool bSaveNotifie = engMgr.EnableInMemDbNotification;
                     engMgr.EnableInMemDbNotification = true;
                    if (!DblEqual(row3[targName + "9"], amortAmount))
                           row3[targName + "9"] = amortAmount;
                    engMgr.EnableInMemDbNotification = bSaveNotifie;
                 }

				// A checked L409 keeps the user's claim, but only up to the maximum just computed.
				if (amortAmount < (double)row3[targName + "9"])
					row3[targName + "9"] = amortAmount;

				row3[targName + "10"] = (double)row3[targName + "5"] - 
									(double)row3[targName + "9"];
			}

			// L457 totals the nine classes' _9 claims; L460 is that total less L458, through Sub.
			row3.L457 = row3.L401_9 + row3.L411_9 + row3.L421_9 + row3.L431_9 +
						row3.L441_9 + row3.L451_9 + row3.L461_9 + row3.L471_9 +
						row3.L481_9;
            row3.L460 = Sub(row3.L457, row3.L458);

            // Get work
            db = row3.L460;

            // Allow 'L524 is equal to work
            isLoading = engMgr.Loading;
            // L524 (page 4) may not exceed the remaining CCA in db. The cap is skipped while the
            // engine is loading so stored values come back unchanged. db then drops by L524, and
            // the rest becomes row2.L240.
            if (row4.L524 > db && !isLoading)
                row4.L524 = db;


            // Update work
            db = Sub(db, row4.L524);

			// L490 is the sum of L485 to L487 and is carried to row2.L255, which LocalProcessForm
			// later subtracts from L254.
			row3.L490 = row3.L485 + row3.L486 + row3.L487;

            row2.L255 = row3.L490;
			row2.L240 = db; // For TP-80P3 (doc line 269-258)

            // Amt_T is the sum of Amt_1 to Amt_8 on the TP1086 row.
            if (tp1086_23_12row != null)
            {
                tp1086_23_12row.Amt_T =
                    tp1086_23_12row.Amt_1 +
                    tp1086_23_12row.Amt_2 +
                    tp1086_23_12row.Amt_3 +
                    tp1086_23_12row.Amt_4 +
                    tp1086_23_12row.Amt_5 +
                    tp1086_23_12row.Amt_6 +
                    tp1086_23_12row.Amt_7 +
                    tp1086_23_12row.Amt_8;
            }

            // Amt_3 to Amt_7 from the A row are added into the same Amt_T on the main TP1086 row.
            if (TP1086_23_12Arow != null)
            {
                tp1086_23_12row.Amt_T +=
                    TP1086_23_12Arow.Amt_3 +
                    TP1086_23_12Arow.Amt_4 +
                    TP1086_23_12Arow.Amt_5 +
                    TP1086_23_12Arow.Amt_6 +
                    TP1086_23_12Arow.Amt_7;
            }

			// L38 is used as a percentage elsewhere, so values above 100 are clamped to 100.
			if (row1.L38 > 100)
				row1.L38 = 100;
		}

		/// <summary>
		/// Computes the vehicle lines and ends with the total in row2.L220. L301 is L300_1 as a
		/// percentage of L300_2; for example 15000 of 20000 gives 75. L301 is 0 when L300_2 is
		/// zero.
		/// </summary>
		private void ComputerVehicleExpeses()
		{
			if (Nzero(row3.L300_2))
				row3.L301 = DolMultiply(row3.L300_1, 1.0D/row3.L300_2 * 100.0);
			else
				row3.L301 = 0;

			// L303 = L303_1 * L303_2 only when L303_1 is at most NumberOfDaysInYear and the rate
			// is 8.33 or 10; for example 365 * 10 gives 3650. Any other input gives 0.
			if (row3.L303_1 <= TaxFormProcessor.NumberOfDaysInYear &&
				(DblEqual(row3.L303_2, 8.33) || 
				 DblEqual(row3.L303_2, 10))
				)
				row3.L303 = DolMultiply(row3.L303_1, row3.L303_2);
			else
				row3.L303 = 0;

			// L304 is the smaller of L302 and L303.
			row3.L304 = row3.L302;
			if (row3.L304 > row3.L303)
				row3.L304 = row3.L303;

			row3.L306 = row3.L304 + row3.L305;
			row3.L316 = row3.L306;

			row3.L317 = row3.L317_1 + row3.L317_2;
			row3.L318_1 = row3.L314 + row3.L315 + row3.L316 + row3.L317;
			// The 100.001 bound accepts exactly 100 despite floating-point error. A share above
			// that zeroes L318 rather than scaling the costs.
			if (row3.L301 < 100.001)
				row3.L318 = DolMultiply(row3.L318_1, row3.L301 / 100);
			else
				row3.L318 = 0;

			row3.L330 = row3.L318 + row3.L319;
			row2.L220 = row3.L330;    // for TP-80p2.L220
		}

		/// <summary>
		/// Order matters here. ComputeCCA must run before the L248 sum because it sets L240 and
		/// L255. ComputerVehicleExpeses supplies L220. HomeExpenses must follow L256 because it
		/// caps the home deduction at a positive L256 and returns L258.
		/// </summary>
		public void LocalProcessForm()
		{
			if (_initialized == false)
			{
				CopyT2125Content();
				_initialized = true;
			}

			// Business and commission income come from T2124P1.La, Lb1 and Lb2. L114 keeps a
			// manual value when L114_1 is checked. L116 is set only in the professional branch.
			if (IsBusiness || IsCommission)
			{
        row1.L110 = T2124P1.La;
        if (!IsChecked(row1, "L114_1"))
          row1.L114 = T2124P1.Lb1;
				row1.L113 = T2124P1.Lb2;
			}
			else if (IsProfessional)
			{
				row1.L110 = T2124P1.LD;
				row1.L114 = T2124P1.LE1;
				row1.L116 = T2124P1.LE2;

				// Only the professional branch fills L122; for other types it keeps whatever was
				// copied or entered.
				row2.L122 = T2124P1.LF2;    // From T2124P1.LF = 100
			}

			// L118 adds the three deductions, and L120 is L110 less them, through Sub.
			row1.L118 = row1.L113 + row1.L114 + row1.L116;
			row1.L120 = Sub(row1.L110, row1.L118);

			ComputeCCA();

			row2.L130 = row1.L120 + row2.L122 + row2.L124 + row2.L126 + row2.L128;

			row2.L142 = row2.L132 + row2.L134 + row2.L136 + row2.L138 + row2.L140;
			row2.L146 = Sub(row2.L142, row2.L144);
			row2.L148 = row2.L130 - row2.L146;
			// L218 starts from T2124P1.L8523. When that is nonzero, L218 is capped by gross income
			// L130: 2% below 32500, a flat 650 from 32500 up to 52000, and 1.25% above that. For
			// example 20000 gives 400, 40000 gives 650 and 80000 gives 1000. Both boundaries meet
			// at 650.
			row2.L218 = T2124P1.L8523;

			// Schedule 8 is already copied (line 61)
			if (Nzero(T2124P1.L8523))
			{
				double dol1 = 0;
				if(row2.L130 < 32500)
					dol1 = DolMultiply(row2.L130, 0.02);
				else if (row2.L130 < 52000)
					dol1 = 650;
				else
					dol1 = DolMultiply(row2.L130, 0.0125);

				if (row2.L218 > dol1)
					row2.L218 = dol1;
			}

			ComputerVehicleExpeses();

			// Total expenses: the 24 page-2 lines from L200 to L246, including L218, L220 and L240
			// computed above.
			row2.L248 = row2.L200 + row2.L202 + row2.L204 + row2.L206 +
						row2.L208 + row2.L210 + row2.L212 + row2.L214 +
						row2.L216 + row2.L218 + row2.L220 + row2.L222 +
						row2.L224 + row2.L226 + row2.L228 + row2.L230 + 
						row2.L232 + row2.L234 + row2.L236 + row2.L238 +
						row2.L240 + row2.L242 + row2.L244 + row2.L246;

			row2.L250 = row2.L148 - row2.L248;

			// A nonzero L38 keeps only that percentage of net income; for example L250 = 12000 and
			// L38 = 50 give 6000. Zero means the whole amount.
			if (Nzero(row1.L38))
				row2.L252 = DolMultiply(row2.L250, row1.L38 / 100.0);
			else
				row2.L252 = row2.L250;

			row2.L254 = row2.L252 + row2.L253;
			row2.L256 = row2.L254 - row2.L255;

			HomeExpenses();
			// L264 is net income after the home expenses carried back in L258.
			row2.L264 = row2.L256 - row2.L258;

			// The first TP_L row gets totals over the TP80P2 rows; GetValues is called with offset
			// 0, 6 or 12 by activity type. NetfileErrors numbers commission rows from 6 and
			// professional rows from 12 in the same way.
			TaxQCDataRep.TP_LRow dr = (TaxQCDataRep.TP_LRow)_qcDataRep.TP_L.Rows[0];

			if (this.IsBusiness)
			{
				dr.Line12_1 = GetValues(0, _qcDataRep.TP80P2.Rows, "L130");
				dr.Line22_1 = GetValues(0, _qcDataRep.TP80P2.Rows, "L264");
			}
			else if (this.IsCommission)
			{
				dr.Line16 = GetValues(6, _qcDataRep.TP80P2.Rows, "L130");
				dr.Line26 = GetValues(6, _qcDataRep.TP80P2.Rows, "L264");
			}
			else if (this.IsProfessional)
			{
				dr.Line15_1 = GetValues(12, _qcDataRep.TP80P2.Rows, "L130");
				dr.Line25_1 = GetValues(12, _qcDataRep.TP80P2.Rows, "L264");
			}

			// The four partner slots get a share of L250 equal to their percentage; for example
			// L250 = 10000 and L471 = 25 give L470 = 2500.
			row3.L470 = DolMultiply(row2.L250, (row3.L471 / 100));
			row3.L472 = DolMultiply(row2.L250, (row3.L473 / 100));
			row3.L474 = DolMultiply(row2.L250, (row3.L475 / 100));
			row3.L476 = DolMultiply(row2.L250, (row3.L477 / 100));
		}

		private void HomeExpenses()
		{
			// L500 comes from HeatElec; L502 subtracts L501 from it through Sub.
			row4.L500 = HeatElec;

			double homePerc = HomePerc;

			row4.L502 = Sub(row4.L500, row4.L501);

			row4.L514 = row4.L505 + row4.L506 + row4.L508 + 
						row4.L510 + row4.L512;

			row4.L518 = Sub(row4.L514, row4.L516);

			// The other home costs (L518) count at half. They count in full when L517 is checked.
			double temp = DolMultiply(row4.L518, 0.50);

			if (IsChecked(row4, "L517"))
				temp = row4.L518;

			// L522 follows that amount unless L522_1 marks a manual value. Outside loading it is
			// still capped at that amount.
			if (!IsChecked(row4, "L522_1"))
				row4.L522 = temp;

			if (row4.L522 > temp && !engMgr.Loading)
				row4.L522 = temp;

			// L530 is total home expenses, including the L524 amount already capped by ComputeCCA.
			row4.L530 = row4.L502 + row4.L522 + row4.L524 + row4.L526 + row4.L528;

			// The deduction limit L532 is L256 when positive, else 0. L536 is the smaller of L530
			// and L532 and becomes row2.L258; L534 is the excess. For example L530 = 5000 and L256
			// = 3000 give L536 = 3000.
			if (row2.L256 > 0)
				row4.L532 = row2.L256;
			else
				row4.L532 = 0;

			row4.L534 = Sub(row4.L530, row4.L532);
			row4.L536 = row4.L530;

			if (row4.L536 > row4.L532)
				row4.L536 = row4.L532;

			row2.L258 = row4.L536;
		}

		/// <summary>
		/// Activity code written to the TIA*BTC segment and to U5 in the XML form. 0 means none of
		/// the three types, and GenerateNetfileSFD then writes nothing for this form.
		/// </summary>
		private int QcSfdId
		{
			get 
			{
				if (IsBusiness)
					return 2;
				else if (IsCommission)
					return 6;
				else if (IsProfessional)
					return 3;
				else
					return 0;
			}
		}

		/// <summary>
		/// Writes this form as text segments, each ending in cr, and returns segCount raised by one
		/// per segment. Fishing activities and non-MRQ output go to the base class instead.
		/// </summary>
		public override int GenerateNetfileSFD(StreamWriter outStream, bool isForMRQ, int segCount, int nextSFDId)
		{
			if (IsFishing || isForMRQ == false)
				return base.GenerateNetfileSFD(outStream, segCount, nextSFDId);

			if (QcSfdId == 0)
				return segCount;

			// The form is recomputed with notifications turned off, so the write-out does not
			// trigger change events; the previous setting is restored afterwards.
			bool b = engMgr.DisableNotification;
			engMgr.DisableNotification = true;
			ProcessForm();
			engMgr.DisableNotification = b;

			// SFD header
			string sfdId = System.Convert.ToString(nextSFDId);
			outStream.Write("TFS*T3*FXB*55*" + sfdId + cr);
			segCount++;
			outStream.Write("FGS*FF" + cr);
			segCount++;

			string value;
			// The REF*GT segment is written only when both parts are present; they are joined with
			// "TQ".
			if (!row1.IsL22_1Null() && !row1.IsL22_2Null() &&
				row1.L22_1.Length != 0 && row1.L22_2.Length != 0)
			{
				value = GetString(row1, "L22_1") + "TQ" +
						GetString(row1, "L22_2");
				outStream.Write("REF*GT*" + value + cr);
				segCount++;
			}
			outStream.Write("REF*IJ*" + row1.L34 + cr);
			segCount++;

			if (!row1.IsL24_1Null() && !row1.IsL24_2Null() &&
				row1.L24_1.Length != 0 && row1.L24_2.Length != 0)
			{
				value = GetString(row1, "L24_1") + "SP" +
						GetString(row1, "L24_2");
				outStream.Write("REF*M8*" + value + cr);
				segCount++;
			}

			// The TSid from the T2125 row is written only when it is exactly 8 characters long.
			string TSid = GetString(T2125Row1, "TSid");
			if (TSid.Length == 8)
			{
				outStream.Write("REF*M9*" + TSid + cr);
				segCount++;
			}

            value = GetString(row1, "L12");
            if (value.Length != 0)
            {
                outStream.Write("REF*PG**" + value + cr);
                segCount++;
            }

			outStream.Write("DTM*193*" + row1.L28 + cr);
			segCount++;
			outStream.Write("DTM*194*" + row1.L30 + cr);
			segCount++;

			// The name is cleaned by MakeValidName, falls back to the user's last name when empty,
			// and is cut to 50 characters.
			value = MakeValidName(GetString(row1, "L14"));
            if (value.Length == 0)
                value = userInfo.LastName;
            else if (value.Length > 50)
                value = value.Substring(0, 50);

            outStream.Write("N1*DH*" + value + cr);
			segCount++;

			value = GetString(row1, "L16_2");
			string value2 = GetString(row1, "L16_3");

			// The N3 segment is written only when both L16_2 and L16_3 are non-empty; L16_3 is cut
			// to 30 characters, and L16_1 is added as one more element when present.
			if (value.Length != 0 && value2.Length != 0)
			{
				if (value2.Length > 30)
					value2 = value2.Substring(0, 30);

				outStream.Write("N3*" + value + " " + value2);

				value = GetString(row1, "L16_1");
				if (value.Length != 0)
					outStream.Write("*" + value);

				outStream.Write(cr);
				segCount++;
			}

			// The N4 segment is always written, even with empty fields; for example all three
			// empty gives "N4**".
			value = GetString(row1, "L18");
			outStream.Write("N4*" + value);

			value = GetString(row1, "L18_1");
			outStream.Write("*" + value);
			value = GetString(row1, "L20");
			outStream.Write("*" + value);
			outStream.Write(cr);
			segCount++;

			// L38 is written in hundredths, zero-padded to four digits: 7.5 becomes "0750". A
			// value of 100 gives five digits and is not written.
			if (Nzero(row1.L38))
			{
				string s = System.Convert.ToString((int)(row1.L38 * 100));
				while (s.Length < 4)
					s = ("0" + s);

				if (s.Length == 4)
				{
					outStream.Write("TIA*PSB*****" + s + cr);
					segCount++;
				}
			}

			outStream.Write("TIA*BTC**" + Convert.ToString(QcSfdId) + cr);
			segCount++;

			if (IsChecked(row1, "L32"))
			{
				outStream.Write("TIA*FYB**1" + cr);
				segCount++;
			}

			// The count starts at 1 and adds each partner slot whose amount and percentage are
			// both nonzero. The same tests below number the partner segments 1, 2, ... without
			// gaps.
			int numPartner = 1;
			if (Nzero(row3.L470) && Nzero(row3.L471))
				numPartner++;
			if (Nzero(row3.L472) && Nzero(row3.L473))
				numPartner++;
			if (Nzero(row3.L474) && Nzero(row3.L475))
				numPartner++;
			if (Nzero(row3.L476) && Nzero(row3.L477))
				numPartner++;

			outStream.Write("TIA*TPL*" + numPartner + cr);
			segCount++;

			int j = 1;
			if (Nzero(row3.L470) && Nzero(row3.L471))
				segCount = AddPartner(outStream, segCount, j++, row3.L470, row3.L471);
			if (Nzero(row3.L472) && Nzero(row3.L473))
				segCount = AddPartner(outStream, segCount, j++, row3.L472, row3.L473);
			if (Nzero(row3.L474) && Nzero(row3.L475))
				segCount = AddPartner(outStream, segCount, j++, row3.L474, row3.L475);
			if (Nzero(row3.L476) && Nzero(row3.L477))
				segCount = AddPartner(outStream, segCount, j++, row3.L476, row3.L477);

			outStream.Write("FGS*FXB" + cr);
			segCount++;

			QCNetfileDS ds = QuebecTaxProcessor.DS;
			GenTable(ds.TP80, outStream, ref segCount);

			return segCount;
		}

		/// <summary>
		/// Writes one partner. NA has a fixed eight-zero identifier, PA is the amount in cents
		/// truncated to int (1500.5 becomes 150050), and QP is the percentage in hundredths padded
		/// to six digits (25 becomes "002500"). QP is left out when the percentage rounds down to
		/// 0.
		/// </summary>
		private int AddPartner(StreamWriter outStream, int segCount, int id, double row3_L470, double row3_L471)
		{
			string tempStr = "00000000";
			outStream.Write("TIA*NA" + id + "**" + tempStr + cr);
			segCount++;

			int amt = (int)(row3_L470 * 100);
			outStream.Write("TIA*PA" + id + "*" + amt + cr);
			segCount++;

			int percAmt = (int)(row3_L471 * 100);
			if (percAmt != 0)
			{
				string percStr = Convert.ToString(percAmt);
				while (percStr.Length < 6)
					percStr = "0" + percStr;

				percStr = percStr.Substring(0, 6);

				outStream.Write("TIA*QP" + id + "*" + percStr + cr);
				segCount++;
			}
			return segCount;
		}

		/// <summary>
		/// Writes one TIA segment per usable row of the Netfile map table. The format code comes
		/// from TIA02, with a "*" separator, or else from TIA03, with "**". A row's value is read
		/// at its own "row" column, not at this processor's row.
		/// </summary>
		private void GenTable(DataTable dt, StreamWriter outStream, ref int segCount)
		{
			double dtmp = 0;
			int itmp = 0;
			string strTmp = "";

			// get tableName and column from TP80.xml
			foreach (DataRow dr in dt.Rows)
			{
				if (dr.IsNull("Table") || dr.IsNull("Col") ||
					dr["Table"].ToString().Length == 0 ||
					dr["Col"].ToString().Length == 0)
					continue;

				string st1 = "";
				string typeFmt = "";
				if (!dr.IsNull("TIA02") && dr["TIA02"].ToString().Length != 0)
				{
					st1 = "*";
					typeFmt = dr["TIA02"].ToString();
				}
				else if (!dr.IsNull("TIA03") && dr["TIA03"].ToString().Length != 0)
				{
					st1 = "**";
					typeFmt = dr["TIA03"].ToString();
				}
				else
					continue;

				switch (typeFmt)
				{
					case "B3":
					case "N" :
					case "A15":
						itmp = GetInt((string)dr["Table"], (string)dr["Col"], (int)dr["row"]);
						if (itmp == 0)
							continue;

						outStream.Write("TIA*" + dr["TIA01"] + st1 +
							Convert.ToString(itmp) + cr);
						segCount++;
						break;
					case "$" :
					case "B2":
						// An IsMultiple value of "true" makes GetMultiValue read the column across
						// rows instead of a single row.
						if (dr["IsMultiple"].Equals("true"))
							dtmp = GetMultiValue((string)dr["Table"], (string)dr["Col"]);
						else
							dtmp = GetValue((string)dr["Table"], (string)dr["Col"], (int)dr["row"]);

						dtmp = Math.Round(dtmp, 2);

						// Amounts are rounded to cents and left out when within 0.02 of zero; 0.02
						// is skipped and 0.03 is written.
						if (!Nzero(dtmp) || (dtmp <= 0.02 && dtmp >= -0.02))
							continue;

						strTmp = TaxFormProcessor.ToDolCents(dtmp);
						outStream.Write("TIA*" + dr["TIA01"] + st1 + strTmp + cr);
						segCount++;
						break;
					case "1":
						// Flag codes write "1" only when the cell is checked; unchecked flags
						// write no segment.
						if (!IsChecked((string)dr["Table"], (string)dr["Col"]))
							continue;

						outStream.Write("TIA*" + dr["TIA01"] + st1 + "1" + cr);
						segCount++;
						break;
					case "T":
					case "A11":
					case "C13":
					case "C9":
					case "C10":
					case "C2":
						strTmp = GetString((string)dr["Table"], (string)dr["Col"], (int)dr["row"]);
						if (strTmp.Length == 0)
							continue;

						outStream.Write("TIA*" + dr["TIA01"] + st1 + strTmp + cr);
						segCount++;
						break;
					// Unknown format codes produce no segment.
					default:
						continue;
				}
			}
		}

		/// <summary>
		/// Fills the given XML form object from the computed rows and returns it. Unlike
		/// GenerateNetfileSFD it does not run ProcessForm first, so it relies on values computed
		/// earlier. It also writes V900 and TVQ_n into the TP1086 rows.
		/// </summary>
		public MRQXML.TP1DDeclarationFormulaire_TP1DTP_80 GenerateQCXMLNetfileSFD(
            MRQXML.TP1DDeclarationFormulaire_TP1DTP_80 tp80_in, byte nextSFDId )
		{
            MRQXML.TP1DDeclarationFormulaire_TP1DTP_80 tp80 = tp80_in;

			tp80.UG = nextSFDId;
			// With XmlSerializer, a value-type member is written only when its matching
			// ...Specified flag is true, so each such value here is paired with its flag.
			tp80.UGSpecified = true;

			if (!row1.IsAbriNull() && row1.Abri.Length != 0)
				tp80.U4 = row1.Abri;

			tp80.U5 = Convert.ToString(QcSfdId);

			string j = GetString(row1, "L12");
			if (j.Length != 0)
				tp80.U121 = j;

			j = MakeValidName(GetString(row1, "L14"));

			if (j.Length == 0)
				j = userInfo.LastName;
            else if (j.Length > 50)
                j = j.Substring(0, 50);

			tp80.U14 = j;


			j = GetString(row1, "L16_2");
			string soustitre = GetString(row1, "L16_3");

			// U16 joins L16_2 and L16_3 with a space when both exist; L16_3 alone is used as is,
			// and L16_2 alone is dropped.
			if (j.Length != 0 && soustitre.Length != 0)
				tp80.U16 = j + " " + soustitre;
			else if (soustitre.Length != 0)
				tp80.U16 = soustitre;

			tp80.U18 = GetString(row1, "L18");

			j = GetString(row1, "L16_1");
			if (j.Length != 0)
				tp80.U181 = j;

			// The province text in L18_1 goes through ProvForQC before it is stored in U19.
			tp80.U19 = ProvForQC(GetString(row1, "L18_1"));
			tp80.U20 = row1.L20;

			if (!row1.IsL22_1Null() && !row1.IsL22_2Null() &&
				row1.L22_1.Length != 0 && row1.L22_2.Length != 0)
                tp80.U22 = GetString(row1, "L22_1") + "TQ" +
				             GetString(row1, "L22_2");

			if (!row1.IsL24_1Null() && !row1.IsL24_2Null() &&
				row1.L24_1.Length != 0 && row1.L24_2.Length != 0)
				tp80.U24 = GetString(row1, "L24_1") + "SP" +
							GetString(row1, "L24_2");

			tp80.U28 = ToQCDate(row1.L28);
			tp80.U30 = ToQCDate(row1.L30);

			if (IsChecked(row1, "L32"))
				tp80.U32 = MRQXML.indicateur.Item1;

			uint ntmp = 0;
			// U34 is set only when L34 parses as an unsigned integer; otherwise it keeps the value
			// passed in.
			if ( uint.TryParse(GetString(row1, "L34"), out ntmp))
				tp80.U34 = ntmp;

            if (Nzero(row1.L38))
            {
                // AddNode's result is cast back to the form type before the flag is set.
                tp80 = AddNode(tp80, "U38", row1.L38) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                tp80.U38Specified = true;
            }

            int numPartner = 1;
            if (Nzero(row3.L470) && Nzero(row3.L471) )
            {
                // A partner identifier is copied only when it is nonzero and exactly nine digits
                // long.
                if ( row3.U46A != 0 && Convert.ToString(row3.U46A).Length == 9 )
                    tp80.U46A = Convert.ToString(row3.U46A);

                tp80 = AddNode(tp80, "U470", row3.L470) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                tp80 = AddNode(tp80, "U471", row3.L471) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                ++numPartner;

                tp80.U470Specified = true;
                tp80.U471Specified = true;
            }

            if (Nzero(row3.L472) && Nzero(row3.L473)) 
            {
                if ( row3.U46B != 0 && Convert.ToString(row3.U46B).Length == 9 )
                    tp80.U46B = Convert.ToString(row3.U46B);

                tp80 = AddNode(tp80, "U472", row3.L472) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                tp80 = AddNode(tp80, "U473", row3.L473) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                tp80.U472Specified = true;
                tp80.U473Specified = true;
                ++numPartner;
            }

            if (Nzero(row3.L474) && Nzero(row3.L475))
            {
                if ( row3.U46C != 0 && Convert.ToString(row3.U46C).Length == 9 )
                    tp80.U46C = Convert.ToString(row3.U46C);

                tp80 = AddNode(tp80, "U474", row3.L474) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                tp80 = AddNode(tp80, "U475", row3.L475) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                tp80.U474Specified = true;
                tp80.U475Specified = true;
                ++numPartner;
            }

            if (Nzero(row3.L476) && Nzero(row3.L477)) 
            {
                if ( row3.U46D != 0 && Convert.ToString(row3.U46D).Length == 9 )
                    tp80.U46D = Convert.ToString(row3.U46D);

                tp80 = AddNode(tp80, "U476", row3.L476) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                tp80 = AddNode(tp80, "U477", row3.L477) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_80;
                tp80.U476Specified = true;
                tp80.U477Specified = true;
                ++numPartner;
            }

            // The TP1086 details are filled only when Amt_T is nonzero. V900 takes code 1 to 6
            // from the first checked box in the order Sole, Co_Par, Part, Coop, Corp, Trust. With
            // none checked, V900 is left unchanged.
            if (tp1086_23_12row != null && Nzero( tp1086_23_12row.Amt_T ) )
            {
                if (IsChecked(tp1086_23_12row, "Sole"))
                {
                    tp1086_23_12row.V900 = 1;
                }
                else if (IsChecked(tp1086_23_12row, "Co_Par"))
                {
                    tp1086_23_12row.V900 = 2;
                }
                else if (IsChecked(tp1086_23_12row, "Part"))
                {
                    tp1086_23_12row.V900 = 3;
                }
                else if (IsChecked(tp1086_23_12row, "Coop"))
                {
                    tp1086_23_12row.V900 = 4;
                }
                else if (IsChecked(tp1086_23_12row, "Corp"))
                {
                    tp1086_23_12row.V900 = 5;
                }
                else if (IsChecked(tp1086_23_12row, "Trust"))
                {
                    tp1086_23_12row.V900 = 6;
                }

                // Each TVQ_n joins its two parts with "TQ" when neither part is null. The result
                // is blanked unless it is exactly 16 characters long including the "TQ".
                if ( !tp1086_23_12row.IsTVQ1_1Null() && !tp1086_23_12row.IsTVQ2_1Null() )
                {
                    tp1086_23_12row.TVQ_1 = tp1086_23_12row.TVQ1_1 + "TQ" + tp1086_23_12row.TVQ2_1;

                    // Validation
                    if (tp1086_23_12row.TVQ_1.Length != 16)
                        tp1086_23_12row.TVQ_1 = "";
                }

                if ( !tp1086_23_12row.IsTVQ1_2Null() && !tp1086_23_12row.IsTVQ2_2Null() )
                {
                    tp1086_23_12row.TVQ_2 = tp1086_23_12row.TVQ1_2 + "TQ" + tp1086_23_12row.TVQ2_2;

                    // Validation
                    if (tp1086_23_12row.TVQ_2.Length != 16)
                        tp1086_23_12row.TVQ_2 = "";
                }

                if ( !tp1086_23_12row.IsTVQ1_3Null() && !tp1086_23_12row.IsTVQ2_3Null() )
                {
                    tp1086_23_12row.TVQ_3 = tp1086_23_12row.TVQ1_3 + "TQ" + tp1086_23_12row.TVQ2_3;

                    // Validation
                    if (tp1086_23_12row.TVQ_3.Length != 16)
                        tp1086_23_12row.TVQ_3 = "";
                }

                if (!tp1086_23_12row.IsTVQ1_4Null() && !tp1086_23_12row.IsTVQ2_4Null())
                {
                    tp1086_23_12row.TVQ_4 = tp1086_23_12row.TVQ1_4 + "TQ" + tp1086_23_12row.TVQ2_4;

                    // Validation
                    if (tp1086_23_12row.TVQ_4.Length != 16)
                        tp1086_23_12row.TVQ_4 = "";
                }

                if (!tp1086_23_12row.IsTVQ1_5Null() && !tp1086_23_12row.IsTVQ2_5Null())
                {
                    tp1086_23_12row.TVQ_5 = tp1086_23_12row.TVQ1_5 + "TQ" + tp1086_23_12row.TVQ2_5;

                    // Validation
                    if (tp1086_23_12row.TVQ_5.Length != 16)
                        tp1086_23_12row.TVQ_5 = "";
                }

                if (!tp1086_23_12row.IsTVQ1_6Null() && !tp1086_23_12row.IsTVQ2_6Null())
                {
                    tp1086_23_12row.TVQ_6 = tp1086_23_12row.TVQ1_6 + "TQ" + tp1086_23_12row.TVQ2_6;

                    // Validation
                    if (tp1086_23_12row.TVQ_6.Length != 16)
                        tp1086_23_12row.TVQ_6 = "";
                }

                if (!tp1086_23_12row.IsTVQ1_7Null() && !tp1086_23_12row.IsTVQ2_7Null())
                {
                    tp1086_23_12row.TVQ_7 = tp1086_23_12row.TVQ1_7 + "TQ" + tp1086_23_12row.TVQ2_7;

                    // Validation
                    if (tp1086_23_12row.TVQ_7.Length != 16)
                        tp1086_23_12row.TVQ_7 = "";
                }

                if (!tp1086_23_12row.IsTVQ1_8Null() && !tp1086_23_12row.IsTVQ2_8Null())
                {
                    tp1086_23_12row.TVQ_8 = tp1086_23_12row.TVQ1_8 + "TQ" + tp1086_23_12row.TVQ2_8;

                    // Validation
                    if (tp1086_23_12row.TVQ_8.Length != 16)
                        tp1086_23_12row.TVQ_8 = "";
                }
            }

            // The A row builds pairs 3 to 7 the same way, but only when the main row's Amt_T is
            // nonzero.
            if (TP1086_23_12Arow != null && Nzero(tp1086_23_12row.Amt_T))
            {
                if (!TP1086_23_12Arow.IsTVQ1_3Null() && !TP1086_23_12Arow.IsTVQ2_3Null())
                {
                    TP1086_23_12Arow.TVQ_3 = TP1086_23_12Arow.TVQ1_3 + "TQ" + TP1086_23_12Arow.TVQ2_3;

                    // Validation
                    if (TP1086_23_12Arow.TVQ_3.Length != 16)
                        TP1086_23_12Arow.TVQ_3 = "";
                }

                if (!TP1086_23_12Arow.IsTVQ1_4Null() && !TP1086_23_12Arow.IsTVQ2_4Null())
                {
                    TP1086_23_12Arow.TVQ_4 = TP1086_23_12Arow.TVQ1_4 + "TQ" + TP1086_23_12Arow.TVQ2_4;

                    // Validation
                    if (TP1086_23_12Arow.TVQ_4.Length != 16)
                        TP1086_23_12Arow.TVQ_4 = "";
                }

                if (!TP1086_23_12Arow.IsTVQ1_5Null() && !TP1086_23_12Arow.IsTVQ2_5Null())
                {
                    TP1086_23_12Arow.TVQ_5 = TP1086_23_12Arow.TVQ1_5 + "TQ" + TP1086_23_12Arow.TVQ2_5;

                    // Validation
                    if (TP1086_23_12Arow.TVQ_5.Length != 16)
                        TP1086_23_12Arow.TVQ_5 = "";
                }

                if (!TP1086_23_12Arow.IsTVQ1_6Null() && !TP1086_23_12Arow.IsTVQ2_6Null())
                {
                    TP1086_23_12Arow.TVQ_6 = TP1086_23_12Arow.TVQ1_6 + "TQ" + TP1086_23_12Arow.TVQ2_6;

                    // Validation
                    if (TP1086_23_12Arow.TVQ_6.Length != 16)
                        TP1086_23_12Arow.TVQ_6 = "";
                }

                if (!TP1086_23_12Arow.IsTVQ1_7Null() && !TP1086_23_12Arow.IsTVQ2_7Null())
                {
                    TP1086_23_12Arow.TVQ_7 = TP1086_23_12Arow.TVQ1_7 + "TQ" + TP1086_23_12Arow.TVQ2_7;

                    // Validation
                    if (TP1086_23_12Arow.TVQ_7.Length != 16)
                        TP1086_23_12Arow.TVQ_7 = "";
                }
            }

            // U50 is "2" when the share L38 is strictly between 0 and 100; otherwise it is "1".
            int proc_method = 1;
            if (row1.L38 > 0.0 && row1.L38 < 100.0)
                proc_method = 2;

            tp80.U50 = Convert.ToString(proc_method);

			// The financial block starts as a new empty object. It is serialized to an
			// XmlDocument, one element named by TIA01 is appended per map row, and the document is
			// deserialized back into a new object that replaces it.
			MRQXML.TP1DDeclarationFormulaire_TP1DTP_80Informations_financieres infoFinancieres = new MRQXML.TP1DDeclarationFormulaire_TP1DTP_80Informations_financieres();
			tp80.Informations_financieres = infoFinancieres;

			QCNetfileDS ds = QuebecTaxProcessor.DS;

			XmlDocument doc = XmlDoc(SerializeObject(tp80.Informations_financieres));
			XmlElement ele = doc.DocumentElement;

			double dolAmt = 0.0D;
			int intAmt = 0;

			// get tableName and column from TP80.xml
			foreach (DataRow dr in ds.TP80.Rows)
			{
				if (dr.IsNull("Table") || dr.IsNull("Col") ||
					dr["Table"].ToString().Length == 0 ||
					dr["Col"].ToString().Length == 0)
					continue;

				string typeFmt = "";
				if (!dr.IsNull("TIA02") && dr["TIA02"].ToString().Length != 0)
				{
					typeFmt = dr["TIA02"].ToString();
				}
				else if (!dr.IsNull("TIA03") && dr["TIA03"].ToString().Length != 0)
				{
					typeFmt = dr["TIA03"].ToString();
				}
				else
					continue;

				switch (typeFmt)
				{
					case "B3":
					case "N":
					case "A15":

						// This loop reads values at this processor's row, not at the map's "row"
						// column as GenTable does.
						intAmt = GetInt((string)dr["Table"], (string)dr["Col"], row);
						if (intAmt == 0)
							continue;

						XmlNode n2 = doc.CreateElement((string)dr["TIA01"]);
						n2.InnerText = Convert.ToString(intAmt);
						ele.AppendChild(n2);
						break;
					case "NN":
						dolAmt = GetValue((string)dr["Table"], (string)dr["Col"], row);
						// "NN" values are normally truncated to an int. 10.1 and 8.1 are turned
						// into 101 and 81 instead of 10 and 8.
						if (DblEqual(dolAmt, 10.1))
							intAmt = 101;
						else if (DblEqual(dolAmt, 8.1))
							intAmt = 81;
						else
							intAmt = (int)dolAmt;

						if (intAmt == 0)
							continue;

						XmlNode n3 = doc.CreateElement((string)dr["TIA01"]);
						n3.InnerText = Convert.ToString(intAmt);
						ele.AppendChild(n3);
						break;

					case "$":
					case "B2":
						dolAmt = GetValue((string)dr["Table"], (string)dr["Col"], row);
						dolAmt = Math.Round(dolAmt, 2);

						if (!Nzero(dolAmt) || (dolAmt <= 0.02 && dolAmt >= -0.02))
							continue;

						XmlNode n4 = doc.CreateElement((string)dr["TIA01"]);
						// Amounts are written with two decimals; for example 1234.5 becomes
						// "1234.50".
						n4.InnerText = string.Format("{0:0.00}", dolAmt);
						ele.AppendChild(n4);
						break;

					case "1":
						if (!IsChecked((string)dr["Table"], (string)dr["Col"], row))
							continue;

						XmlNode n1 = doc.CreateElement((string)dr["TIA01"]);
						n1.InnerText = "1";
						ele.AppendChild(n1);
						break;

					case "T":
					case "A11":
					case "C13":
					case "C10":
					case "C9":
					case "C2":
						string strTmp = GetString((string)dr["Table"], (string)dr["Col"], row);
						if (strTmp.Length == 0)
							continue;

						XmlNode n = doc.CreateElement((string)dr["TIA01"]);
						// Text values are trimmed here; GenTable writes them untrimmed.
						n.InnerText = strTmp.Trim();
						ele.AppendChild(n);
						break;
					default:
						continue;
				}
			}

			tp80.Informations_financieres = DeserializeObject(doc, new XmlSerializer(typeof(MRQXML.TP1DDeclarationFormulaire_TP1DTP_80Informations_financieres))) as MRQXML.TP1DDeclarationFormulaire_TP1DTP_80Informations_financieres;
			return tp80;
		}
		
		/// <summary>
		/// Adds this form's checks to the base error list. jobStr numbers activities from 1 within
		/// each type: commission row 7 becomes COMM[2] and professional row 12 becomes PROF[1].
		/// </summary>
		protected override StringCollection NetfileErrors
		{
			get
			{
				StringCollection list = base.NetfileErrors;

				string jobStr = "";
				if (this.IsBusiness)
					jobStr = "BUS[" + (row + 1) + "]";
				else if (this.IsCommission)
					jobStr = "COMM[" + (row - 6 + 1) + "]";
				else if (this.IsProfessional)
					jobStr = "PROF[" + (row - 12 + 1) + "]";

				// The home expense errors apply only when an amount is entered without its
				// matching deduction and HomePerc is not exactly 1.
				if (Nzero(row4.L500) && Zero(row4.L501) && !DblEqual(HomePerc, 1.0D))
				{
					list.Add(TaxEngineNLS.ErrorMessage(MSGID.PROF_HM1));
				}

				if (Nzero(row4.L514) && Zero(row4.L516) && !DblEqual(HomePerc, 1.0D))
				{
					list.Add(TaxEngineNLS.ErrorMessage(MSGID.PROF_HM2));
				}

				if (GetString(row1, "L12").Length == 0)
					list.Add(TaxEngineNLS.ErrorMessage(MSGID.PROF_PROD));

				// Only 8-character L28 or L30 values are checked; the error is added when the
				// first four characters differ from TAX_YEARST. Values of any other length pass.
				if ((!row1.IsL28Null() && row1.L28.Length == 8 &&
					!row1.L28.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST)) ||
					(!row1.IsL30Null() && row1.L30.Length == 8 &&
					 !row1.L30.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST)))
				{
					list.Add(TaxEngineNLS.ErrorMessage(MSGID.PROF_FISCAL));
				}

				if (GetString(row1, "L16_3").Length == 0)
					list.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR1, "TP-80(" + jobStr + ")"));
				
				if (GetString(row1, "L18").Length == 0)
					list.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR2, "TP-80(" + jobStr + ")"));
				
				// Province L18_1 must be exactly 2 characters and postal code L20 exactly 6; any
				// other length is reported.
				if (GetString(row1, "L18_1").Length != 2)
					list.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR3, "TP-80(" + jobStr + ")"));

				if (GetString(row1, "L20").Length != 6)
					list.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR4, "TP-80(" + jobStr + ")"));

				return list;
			}
		}

        /// <summary>
        /// Resets every KEY80 row; a double column is set to 0.0, an int column to 0 and any other
        /// column to an empty string.
        /// </summary>
        static public void ClearKeyingSummaryData()
        {
            // Static, so it uses the current engine manager from TaxApplication rather than a
            // processor instance.
            TaxEngineManager engMgr = TaxApplication.CurrentEngineManager;
            TaxQCDataRep qcDataRep = (TaxQCDataRep)TaxApplication.CurrentEngineManager.ProvincialDb;

            for (int i = 0; i < qcDataRep.KEY80.Rows.Count; i++)
            {
                TaxQCDataRep.KEY80Row r = (TaxQCDataRep.KEY80Row)qcDataRep.KEY80.Rows[i];
                r.Seq = 0;
                r.L21 = 0;

                // Every column is then reset through engMgr.SetData by table and row index,
                // including Seq and L21.
                foreach (DataColumn dc in qcDataRep.KEY80.Columns)
                {
                    if (dc.DataType == typeof(double))
                        engMgr.SetData(qcDataRep.KEY80, dc.ColumnName, i, 0.0);

                    else if (dc.DataType == typeof(int))
                        engMgr.SetData(qcDataRep.KEY80, dc.ColumnName, i, 0);
                    else
                        engMgr.SetData(qcDataRep.KEY80, dc.ColumnName, i, "");
                }
            }
        }

        /// <summary>
        /// Finds the TP1086 row whose Seq equals idx, or the last row if none matches. It returns
        /// true when that row's Amt_T is at least 0.0001 from zero; an empty table gives false.
        /// </summary>
        static public bool HasTP1086_23_12(int idx)
        {
            TaxQCDataRep qcDataRep = (TaxQCDataRep)TaxApplication.CurrentEngineManager.ProvincialDb;

            TaxQCDataRep.TP1086_23_12_pRow r = null;
            foreach( DataRow dr in qcDataRep.TP1086_23_12_p.Rows )
            {
                r = (TaxQCDataRep.TP1086_23_12_pRow)dr;
                if ( r.Seq == idx )
                    break;
            }

            return r != null && ( r.Amt_T <= -0.0001 || r.Amt_T >= 0.0001 );
        }
        /// <summary>
        /// Same lookup as HasTP1086_23_12, but it tests the sum of Amt_3 to Amt_7 on the A row; a
        /// missing row counts as 0, which gives false.
        /// </summary>
        static public bool HasTP1086_23_12A(int idx)
        {
            TaxQCDataRep qcDataRep = (TaxQCDataRep)TaxApplication.CurrentEngineManager.ProvincialDb;

            TaxQCDataRep.TP1086_23_12A_pRow r = null;
            foreach (DataRow dr in qcDataRep.TP1086_23_12A_p.Rows)
            {
                r = (TaxQCDataRep.TP1086_23_12A_pRow)dr;
                if (r.Seq == idx)
                    break;
            }

            double dAmt = 0.0;
            if (r != null)
                dAmt = r.Amt_3 + r.Amt_4 + r.Amt_5 + r.Amt_6 + r.Amt_7;

            return dAmt <= -0.0001 || dAmt >= 0.0001;
        }
 
        static public bool HasTP80_1(int idx)
        {
            // Always false, whatever idx is.
            return false;
        } 

        /// <summary>
        /// Fills KEY80 row idx, which must already exist. It sets Seq to idx and L21 to row1.SIN,
        /// then copies each other column by name from the first page row that has it, checking row1
        /// first and row4 last.
        /// </summary>
        public void SetKeyingSummaryData(int idx)
        {
            engMgr.SetData(_qcDataRep.KEY80, "Seq", idx, idx);
            engMgr.SetData(_qcDataRep.KEY80, "L21", idx, row1.SIN);
            TaxQCDataRep.KEY80Row r = (TaxQCDataRep.KEY80Row)_qcDataRep.KEY80.Rows[idx];

            foreach (DataColumn dc in _qcDataRep.KEY80.Columns)
            {
                if (dc.ColumnName.Equals("Seq") || dc.ColumnName.Equals("SIN") || dc.ColumnName.Equals("L21"))
                    continue;

                DataRow dr = null;
                if (row1.Table.Columns.Contains(dc.ColumnName))
                    dr = row1;
                else if (row2.Table.Columns.Contains(dc.ColumnName))
                    dr = row2;
                else if (row3.Table.Columns.Contains(dc.ColumnName))
                    dr = row3;
                else if (row4.Table.Columns.Contains(dc.ColumnName))
                    dr = row4;

                // Columns that no page row has keep their current KEY80 value.
                if (dr == null)
                    continue;

                if (!dr.IsNull(dc.ColumnName))
                    engMgr.SetData(_qcDataRep.KEY80, dc.ColumnName, idx, dr[dc.ColumnName]);
                else
                {
                    // A null source value is stored as 0.0, 0 or an empty string according to the
                    // KEY80 column's type.
                    if (dc.DataType == typeof(double))
                        engMgr.SetData(_qcDataRep.KEY80, dc.ColumnName, idx, 0.0);

                    else if (dc.DataType == typeof(int))
                        engMgr.SetData(_qcDataRep.KEY80, dc.ColumnName, idx, 0);
                    else
                        engMgr.SetData(_qcDataRep.KEY80, dc.ColumnName, idx, "");
                }
            }
        }
	}
}
