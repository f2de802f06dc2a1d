/*
 * Computes one farming-income statement held at a single row index across five cached tables, then
 * checks it and exports it. The constructor binds the typed row at that index from each table, and
 * every other instance method reads and writes those five rows. ProcessForm fills the derived
 * values in a fixed order: part totals, the six capital-cost rows, gross income, expenses, net
 * income, the home-office claim, the fiscal-period adjustment and then the loss limit.
 * NetfileErrors, the two XML generators and GetBarCode read those results, and the farm-form XML
 * generator runs ProcessForm first. FarmNetTable decides which values each export writes and in
 * what order, while the static CopyToSpouceReturn and ClearForm work on a row index directly.
 */
using System;
using System.Data;
using System.Xml;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Specialized;
using ZenleRex.TaxEngine.MRQXML;
using ZenleRex.TaxEngine.CRAXML;

namespace ZenleRex.TaxEngine
{
  /// <summary>
  /// One instance serves one row index; create a new processor to work on another row.
  /// </summary>
  public class TaxFormT2042Processor : T5013ProcessorBase
  {
    /// <summary>
    /// Typed rows at index _rowId in the five part tables; the `as` casts leave a field null when
    /// the cached row is not of the typed kind, and ProcessForm returns early when any of row1 to
    /// row4 is null.
    /// </summary>
    TaxDataRep.T2042P1Row row1;
    TaxDataRep.T2042P2Row row2;
    TaxDataRep.T2042P3Row row3;
    TaxDataRep.T2042P4Row row4;
    TaxDataRep.T2042P5Row row5;

    /// <summary>
    /// Row index shared by all five rows; LocalGetValue and LocalSetValue use it to address the
    /// numbered E-columns of the capital-cost table by name.
    /// </summary>
    int _rowId;

    /// <summary>
    /// Class numbers accepted in the E1 columns, fractional ones included; ProcessForm compares an
    /// entered class against these with exact double equality, so a value such as 10.10000001
    /// matches nothing and its row is not initialized.
    /// </summary>
    static double[] ClsNumbers = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 10.1, 11, 12, 13, 14, 16, 17, 18, 20, 21, 22, 
                       23, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 37, 38, 39, 40, 41, 42, 43, 43.1, 43.2, 44, 45, 46, 50, 53};

    /// <summary>
    /// Each entry holds the exported line code, the column that supplies its value and a selector
    /// for the source row: "1" is row1, "2" is row2, "3" is row3 and any other value is row4. All
    /// three exports walk the table top to bottom, so entry order is output order. The code 9659
    /// reads L9659N, which ProcessForm sets to 1 when gross income is zero but net income is not.
    /// </summary>
    static string[,] FarmNetTable = {
								{"9370","L9370", "1"},
								{"9371","L9371", "1"},
								{"9372","L9372", "1"},
								{"9373","L9373", "1"},
								{"9374","L9374", "1"},
								{"9375","L9375", "1"},
								{"9376","L9376", "1"},
								{"9377","L9377", "1"},
								{"9378","L9378", "1"},
								{"9421","L9421", "1"},
								{"9422","L9422", "1"},
								{"9423","L9423", "1"},
								{"9424","L9424", "1"},
								{"9420","L9420", "1"},
								{"9425","L9425", "1"},
								{"9426","L9426", "1"},
								{"9471","L9471", "1"},
								{"9472","L9472", "1"},
								{"9473","L9473", "1"},
								{"9474","L9474", "1"},
								{"9470","L9470", "1"},
								{"9476","L9476", "1"},
								{"9477","L9477", "1"},
								{"9520","L9520", "1"},
								{"9541","L9541", "1"},
								{"9542","L9542", "1"},
								{"9540","L9540", "1"},
								{"9570","L9570", "1"},
								{"9601","L9601", "1"},
								{"9604","L9604", "1"},
								{"9605","L9605", "1"},
								{"9600","L9600", "1"},
								{"9659","L9659N", "1"},
								{"9661","L9661", "2"},
								{"9662","L9662", "2"},
								{"9663","L9663", "2"},
								{"9664","L9664", "2"},
								{"9711","L9711", "2"},
								{"9712","L9712", "2"},
								{"9713","L9713", "2"},
								{"9760","L9760", "2"},
								{"9764","L9764", "2"},
								{"9795","L9795", "2"},
								{"9796","L9796", "2"},
								{"9797","L9797", "2"},
								{"9798","L9798", "2"},
								{"9799","L9799", "2"},
								{"9802","L9802", "2"},
								{"9803","L9803", "2"},
								{"9804","L9804", "2"},
								{"9805","L9805", "2"},
								{"9808","L9808", "2"},
								{"9809","L9809", "2"},
								{"9810","L9810", "2"},
								{"9811","L9811", "2"},
								{"9814","L9814", "2"},
								{"9819","L9819", "2"},
								{"9820","L9820", "2"},
								{"9937","L9937", "2"},
								{"9938","L9938", "2"},
								{"9790","L9790", "2"},
								{"9935","L9935", "2"},
								{"9936","L9936", "2"},
								{"9898","L9898", "2"},
								{"9899","L9899N", "2"},
								{"9941","L9941", "2"},
								{"9942","L9942", "2"},
								{"9974","L9974", "2"},
								{"9943","L9943", "2"},
								{"9945","L9945", "2"},
								{"9946","L9946N", "2"},
								{"9925","L9925", "2"},
								{"9927","L9927", "3"},	
								{"9926","L9926", "3"},	
								{"9928","L9928", "3"},	
								{"9923","L9923", "4"},	
								{"9924","L9924", "4"},	
								{"9929","L9929", "4"},	
								{"9930","L9930", "4"},	
								{"9931","L9931", "4"},	
								{"9932","L9932", "4"},
                {"9933","L9933", "4"}
							};

    /// <summary>
    /// DataRowCollection's indexer throws when row_id is past the end, so all five tables must
    /// already hold a row at this index before construction.
    /// </summary>
    public TaxFormT2042Processor(TaxEngineManager currentEngineMgr, int row_id)
      : base(currentEngineMgr)
    {
      row1 = engMgr.DataCache.T2042P1.Rows[row_id] as TaxDataRep.T2042P1Row;
      row2 = engMgr.DataCache.T2042P2.Rows[row_id] as TaxDataRep.T2042P2Row;
      row3 = engMgr.DataCache.T2042P3.Rows[row_id] as TaxDataRep.T2042P3Row;
      row4 = engMgr.DataCache.T2042P4.Rows[row_id] as TaxDataRep.T2042P4Row;
      row5 = engMgr.DataCache.T2042P5.Rows[row_id] as TaxDataRep.T2042P5Row;
      _rowId = row_id;
    }

    /// <summary>
    /// Wrapper that pins writes to this instance's row, so callers only build the column name, e.g.
    /// "E3" + 2 gives E32.
    /// </summary>
    void LocalSetValue(String tableName, String colName, double val)
    {
      SetValue(tableName, colName, _rowId, val);
    }

    /// <summary>
    /// Read counterpart of LocalSetValue, bound to the same row index.
    /// </summary>
    double LocalGetValue(String tableName, String colName)
    {
      return GetValue(tableName, colName, _rowId);
    }
    /// <summary>
    /// Turns DBNull, non-numeric strings and any other failed conversion into 0 instead of
    /// throwing, so the summing loops in MotorVehicle treat unset columns as zero.
    /// </summary>
    double toDbl(Object obj)
    {
      try
      {
        return Convert.ToDouble(obj);
      }
      catch (Exception)
      {
        return 0;
      }

    }

    /// <summary>
    /// The class is read from E1&lt;i&gt; and truncated to int, so 43.1 and 43.2 are treated as 43.
    /// Classes 12 through 14, 27 and 34 return false, and every other value returns true, including
    /// 0 for an empty row. For example, E11 = 13 gives false and E11 = 8 gives true.
    /// </summary>
    bool Is50PercentApply(int i, double amount)
    {
      int cls = (int)toDbl(row3["E1" + i]);

      if (cls >= 12 && cls <= 14)
        return false;

      if (cls == 27 || cls == 34)
        return false;

      return true;
    }

    /// <summary>
    /// Returns a percent that ProcessForm divides by 100. The fractional classes are tested first
    /// because the int switch would truncate them: 43.2 would fall into case 43 and give 30 instead
    /// of 50. A class not listed returns 0, which makes the computed limit 0.
    /// </summary>
    double percentForClass(double classNumber)
    {
      if (DblEqual(classNumber, 10.1) || DblEqual(classNumber, 43.1))
        return 30;

      if (DblEqual(classNumber, 43.2))
        return 50;

      switch ((int)classNumber)
      {
        case 1:
          return 4;
        case 2:
        case 4:
          return 6;
        case 3:
        case 26:
          return 5;
        case 5:
        case 6:
          return 10;
        case 7:
          return 15;
        case 8:
          return 20;
        case 9:
        case 39:
        case 41:
        case 44:
          return 25;
        case 10:
        case 28:
        case 38:
        case 40:
        case 43:
        case 46:
          return 30;
        case 11:
          return 35;
        case 12:
        case 13:
        case 14:
        case 23:
        case 25:
        case 27:
        case 34:
          return 100;
        case 16:
          return 40;
        case 17:
          return 8;
        case 18:
          return 60;
        case 20:
          return 20;
        case 21:
        case 22:
        case 29:
        case 53:
          return 50;
        case 30: 
          return 40;
        case 31:
          return 5;
        case 32:
          return 10;
        case 42:
          return 12;
        case 33:
        case 37:
          return 15;
        case 35:
          return 7;
        case 45:
          return 45;
        case 50:
          return 55;
        default:
          return 0;
      }
    }

    /// <summary>
    /// Adds up the net amounts already computed in ProcessForm (A51 to A54 and B51, B52) whose
    /// class column equals cls, and stores the sum in E3&lt;ccaRowIdx&gt;. For example, A11 = 8
    /// with A51 = 1200, and B12 = 8 with B52 = 300, give E3 = 1500. Those net amounts must be
    /// computed before this is called.
    /// </summary>
    void InitCCAAdditions(double cls, int ccaRowIdx)
    {
      double sum = 0;
      if (row2.A11 == cls) sum = sum + row2.A51;
      if (row2.A12 == cls) sum = sum + row2.A52;
      if (row2.A13 == cls) sum = sum + row2.A53;
      if (row2.A14 == cls) sum = sum + row2.A54;
      if (row3.B11 == cls) sum = sum + row3.B51;
      if (row3.B12 == cls) sum = sum + row3.B52;
      LocalSetValue("T2042P3", "E3" + ccaRowIdx, sum);
    }

    /// <summary>
    /// Same pattern as InitCCAAdditions for the C and D groups, writing E4&lt;ccaRowIdx&gt;. A
    /// class that appears in no group column gives 0.
    /// </summary>
    void InitCCADispositions(double cls, int ccaRowIdx)
    {
      double sum = 0;
      if (row3.C11 == cls) sum = sum + row3.C51;
      if (row3.C12 == cls) sum = sum + row3.C52;
      if (row3.D11 == cls) sum = sum + row3.D51;
      if (row3.D12 == cls) sum = sum + row3.D52;
      LocalSetValue("T2042P3", "E4" + ccaRowIdx, sum);
    }

    /// <summary>
    /// Sub1 totals the home costs, Sub2 removes the personal portion, and Sub3 adds the capital
    /// amount and the amount carried forward. The claim is the smaller of Sub3 and the income
    /// before this deduction, with a loss counted as 0. For example, Sub3 = 2000 and L9943f = 1500
    /// give Claim = 1500, while L9943f = -300 gives Claim = 0. The method relies on L9943f already
    /// being set, and ProcessForm reads L9945 right after it.
    /// </summary>
    void BusinessUseOfHome()
    {
      row4.Sub1 = row4.Heat + row4.Elec + row4.Insu + row4.Maint + row4.Mort + row4.PropTax + row4.Oexp;
      row4.Sub2 = row4.Sub1 - row4.Pers;
      row4.Sub3 = row4.Sub2 + row4.Capit + row4.carried;

      if (row2.L9943f < 0)
        row4.IncLoss = 0;
      else
        row4.IncLoss = row2.L9943f;

      row4.Business = Sub(row4.Sub3, row4.IncLoss);
      if (row4.Sub3 < row4.IncLoss)
        row4.Claim = row4.Sub3;
      else
        row4.Claim = row4.IncLoss;
      row2.L9945 = row4.Claim;
    }

    /// <summary>
    /// Returns "UserIncome" both after a full computation and when a row is missing, and returns ""
    /// after a date error, which stops all later computation.
    /// </summary>
    public override string ProcessForm()
    {
      // row5 is not part of this check, but MotorVehicle reads it further down.
      if (row1 == null || row2 == null || row3 == null || row4 == null)
        return "UserIncome";

      // The SIN is copied from the user profile only while the statement has no name; the name
      // itself is overwritten on every run.
      if (row1.IsnameNull() || row1.name.Length == 0)
      {
        row1.SIN = 0;
        row1.SIN = userInfo.SIN;
      }

      row1.name = userInfo.FirstName + " " + userInfo.LastName;

      // Accepted values are empty or exactly 8 characters whose first four equal TAX_YEARST. A
      // 6-character entry reports DateNotValid, and a wrong year reports FromDateYearError; either
      // way the field is cleared. Only the year prefix is checked here.
      String from = GetString(row1, "from");
      if(from.Length == 8)
      {
        if (!from.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))
        {
          engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.FromDateYearError, "T2042(" + _rowId + ")");
          row1.from = "";
          return "";
        }
      }
      else if (from.Length != 0)
      {
        engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
        row1.from = "";
        return "";
      }

      // Same rule for the period end date, reporting FiscalYearEndError for a year mismatch.
      String to = GetString(row1, "to");
      if (to.Length == 8)
      {
        if (!to.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))
        {
          engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.FiscalYearEndError, "T2042(" + _rowId + ")");
          row1.to = "";
          return "";
        }
      }
      else if (to.Length != 0)
      {
        engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
        row1.to = "";
        return "";
      }


      // Part1

      // Lines 9371, 9372, 9373, 9374
      row2.A51 = Sub(row2.A31, row2.A41);

      // Lines 9421, 9422, 9423, 9424
      row2.A52 = Sub(row2.A32, row2.A42);

      // Lines 9471, 9472, 9473, 9474
      row2.A53 = Sub(row2.A33, row2.A43);

      // lines 9521, 9522, 9523, 9524
      row2.A54 = Sub(row2.A34, row2.A44);

      // add together Lines 5.1, 5.2, 5.3, and 5.4
      // Can be negative in case of farming loss since it used for G farming loss calculation
      row2.L9925 = row2.A51 + row2.A52 + row2.A53 + row2.A54;

      // Lines 12.1 AND 12.2
      row3.B51 = Sub(row3.B31, row3.B41);

      // Lines 13.1 AND 13.2
      row3.B52 = Sub(row3.B32, row3.B42);

      // The B, C and D net amounts must all be computed before the class loop below, because
      // InitCCAAdditions and InitCCADispositions read them.
      row3.L9927 = row3.B51 + row3.B52;

      // Lines 15.1 AND 15.2
      row3.C51 = Sub(row3.C31, row3.C41);

      // Lines 16.1 AND 16.2
      row3.C52 = Sub(row3.C32, row3.C42);

      // add together Lines 15.1, 15.2, 16.1, and 16.2
      row3.L9926 = row3.C51 + row3.C52;

      // Lines 18.1 AND 18.2
      row3.D51 = Sub(row3.D31, row3.D41);

      // Lines 19.1 AND 19.2
      row3.D52 = Sub(row3.D32, row3.D42);
      // add together Lines 18.1, 18.2, 19.1, and 19.2
      row3.L9928 = row3.D51 + row3.D52;

      //////////////// Update "Part III - Capital Cost Allowance"

      Boolean[] filled = new Boolean[ClsNumbers.Length];
      for (int i = 0; i < ClsNumbers.Length; i++)
      {
        filled[i] = false;
      }
      // The six capital-cost rows use column suffixes 1 to 6. A row with class 0 is skipped and
      // keeps its stored E3, E4 and E8 values. Otherwise the first matching class fills the
      // additions, dispositions and rate.
      for (int i = 1; i < 7; i++)
      {
        double val = LocalGetValue("T2042P3", "E1" + i);

        if (Nzero(val))
        {
          for (int j = 0; j < ClsNumbers.Length; j++)
          {
            // The filled flags let each class initialize at most one row. If E11 and E12 both hold
            // 8, only row 1 gets fresh E3, E4 and E8 values, and row 2 keeps whatever it had.
            if (!filled[j] && val == ClsNumbers[j])
            {
              filled[j] = true;
              InitCCAAdditions(val, i);
              InitCCADispositions(val, i);
              LocalSetValue("T2042P3", "E8" + i, percentForClass(val));
            }
          }
        }
      }
      // The table lookup only gates the E9 limit below; when it returns null, E9 keeps its entered
      // value.
      DataTable localT2042P3 = engMgr.FindTable("T2042P3");

      // For each row: E5 = E2 + E3 - E4; E6 is half of Sub(E3, E4) when the class allows it; E7 =
      // Sub(E5, E6); the limit is E7 * E8 / 100. Worked example: E2 = 10000, E3 = 2000, E4 = 0 and
      // class 8 give E5 = 12000, E6 = 1000, E7 = 11000 and limit 2200.
      for (int i = 1; i < 7; i++)
      {
        double E2 = LocalGetValue("T2042P3", "E2" + i);
        double E3 = LocalGetValue("T2042P3", "E3" + i);
        double E4 = LocalGetValue("T2042P3", "E4" + i);
        LocalSetValue("T2042P3", "E5" + i, E2 + E3 - E4);
        double addition_minus_disposition = Sub(E3, E4);

        //50% Rule is determined by the addition minus disposition values 
        
        if (Is50PercentApply(i, addition_minus_disposition))
          LocalSetValue("T2042P3", "E6" + i, addition_minus_disposition / 2);
        else
          LocalSetValue("T2042P3", "E6" + i, 0);

        LocalSetValue("T2042P3", "E7" + i, Sub(LocalGetValue("T2042P3", "E5" + i), LocalGetValue("T2042P3", "E6" + i)));
        double cca_rate = ((LocalGetValue("T2042P3", "E7" + i) * LocalGetValue("T2042P3", "E8" + i)) / 100);
        if (localT2042P3 != null)
        {
          // E9 is the amount the user entered, and it is only lowered, never raised. In the
          // example, an entered 5000 becomes 2200, an entered 1000 stays 1000 (so E10 = 11000),
          // and 0 stays 0.
          if (cca_rate < LocalGetValue("T2042P3", "E9" + i))
            LocalSetValue("T2042P3", "E9" + i, cca_rate);
        }
        LocalSetValue("T2042P3", "E10" + i, LocalGetValue("T2042P3", "E5" + i) - LocalGetValue("T2042P3", "E9" + i));
      }

      // The six E9 amounts are summed into E9i, which feeds L9936 together with the Pii amounts.
      double total = 0;
      for (int i = 1; i < 7; i++)
      {
        total += LocalGetValue("T2042P3", "E9" + i);
      }
      row3.E9i = total;

      // multiply 167.1 and 168.1 together
      row3.P61 = row3.P41 * row3.P51 / 100;

      // multiply 175.1 and 176.1 together
      row3.P62 = row3.P42 * row3.P52 / 100;

      // add together Lines 17.1 and 17.2
      row3.Pii = row3.P61 + row3.P62;

      // add together Lines 17.1, 17.2, Part III, and Line 20
      row2.L9936 = row3.Pii + row3.E9i;

      // add together Lines 21.2, 22.2, and 23.2
      row4.O40 = row4.O12 + row4.O22 + row4.O32;

      // add together line 27.1
      row2.L9943 = row4.O40;

      //Part 2 -- Use for tax and other calculations

      row1.L9659 = row1.L9371 + row1.L9372 +row1.L9373 + row1.L9374 +row1.L9375 + row1.L9376 +
        row1.L9377 + row1.L9378 +row1.L9370 + row1.L9421 +row1.L9422 + row1.L9423 + row1.L9424 +
        row1.L9420 + row1.L9425 +row1.L9426 + row1.L9471 +row1.L9472 + row1.L9473 + row1.L9474 +
        row1.L9470 + row1.L9476 +row1.L9477 + row1.L9520 +row1.L9541 + row1.L9542 + row1.L9540 +
        row1.L9570 + row1.L9601 +row1.L9604 + row1.L9605 +row1.L9600;

      // Gross income goes into the return's income line, so that value is updated each time this
      // runs.
      userIncome.Line168 = row1.L9659;

      // MotorVehicle writes L9819, which the expense subtotal below includes, so it must run
      // first.
      MotorVehicle();

      // L9790 is one of the terms of the subTotal that follows.
      row2.L9790 = row2.Other12 + row2.Other22;

      row2.subTotal = row2.L9661 + row2.L9662 +row2.L9663 + row2.L9664 +row2.L9711 + row2.L9712 + row2.L9713 +
        row2.L9760 +row2.L9764 + row2.L9795 +row2.L9796 + row2.L9797 + row2.L9798 +
        row2.L9799 +row2.L9802 + row2.L9803 +row2.L9804 + row2.L9805 +row2.L9808 + row2.L9809 + row2.L9810 +
        row2.L9811 +row2.L9814 + row2.L9819 +row2.L9820 + row2.L9937 +row2.L9938 +
        row2.L9790;

      // Total expenses include L9936, which combines the capital-cost total computed above.
      row2.L9898 = row2.subTotal + row2.L9935 + row2.L9936;

      // Net income before adjustments: for example, gross 50000 and expenses 42000 give 8000.
      row2.L9899 = row1.L9659 - row2.L9898;

      // The int cast truncates, so any net strictly between -1 and 1, such as 0.75, sets L9899N to
      // 1 rather than the actual amount.
      if ((int)row2.L9899 == 0)
      {
        row2.L9899N = 1;
      }
      else
      {
        row2.L9899N = row2.L9899;
      }

      // A partperc of 0 means the whole amount is kept. Otherwise it is a percent share: L9942C =
      // 10000 with partperc = 40 gives 4000.
      row2.L9942C = row2.L9899 + row2.L9941 + row2.L9942;

      if (Zero(row1.partperc))
        row2.L9942d = row2.L9942C;
      else
        row2.L9942d = (row2.L9942C * row1.partperc) / 100;

      // L9943f subtracts L9943, the O40 total, and is the income figure BusinessUseOfHome caps its
      // claim against.
      row2.L9974e = row2.L9942d + row2.L9974;
      row2.L9943f = row2.L9974e - row2.L9943;


      // BusinessUseOfHome needs L9943f and produces L9945, which the next line subtracts to give
      // the net L9946.
      BusinessUseOfHome();
      row2.L9946 = row2.L9943f - row2.L9945;

      // L9659N is set to 1 when there is a net amount but no gross, so the exported gross line is
      // never zero next to a nonzero net.
      if (NzeroDol(row2.L9946) && ZeroDol(row1.L9659))
        row1.L9659N = 1;
      else
        row1.L9659N = row1.L9659;

      // Fiscal year change impacts the gross farm income output number 
      HandleFiscalYearChange(row2.L9946);

      // Mirrors the L9659N rule for the net value: a zero net next to a nonzero gross exports as
      // 1.
      if (ZeroDol(row2.L9946) && NzeroDol(row1.L9659) )
        row2.L9946N = 1;
      else
        row2.L9946N = row2.L9946;

      // row4.Result is set by HandleFiscalYearChange, so this read must stay after that call.
      row2.L9946_1 = row4.Result;

      row2.L9946_2 = 0;


      //for potential loss calc
      if (row2.L9946_1 < 0 && IsChecked(row2, "Sec31") && !IsChecked(userIncome, "Sec31"))
      {
        // Applies only when this statement's Sec31 box is checked and the return's Sec31 box is
        // not. The loss magnitude is capped at 32500, then limited to 2500 plus half of the
        // excess. A loss of 10000 becomes 6250, a loss of 50000 becomes 17500, and a loss of 2000
        // stays 2000 because the limit is not below it. L9946_2 then holds L9946 with its sign
        // flipped.
        double x = -row2.L9946_1;
        double max_loss = 32500;
        double limitedLoss;
        if (x > max_loss)
          x = max_loss;
        limitedLoss = 2500 + Sub(x, 2500) * 0.50;
        if (x > limitedLoss)
          row2.L9946_1 = -limitedLoss;

        row2.L9946_2 = -row2.L9946;
      }

      // Partner shares are taken from L9942C, the amount before this filer's own partperc share is
      // applied.
      row4.P1Share = row2.L9942C * row4.P1Perc / 100;
      row4.P2Share = row2.L9942C * row4.P2Perc / 100;
      row4.P3Share = row2.L9942C * row4.P3Perc / 100;

      SetFarmingFields();

      return "UserIncome";
    }

    //Procedure for the Motor vehicle calculations
    void MotorVehicle()
    {
      // Two vehicles, in columns 1 and 2. The computed Lb and Lc amounts become La4x and La8x,
      // which the La3x to La10x sums then include. Those sums are prorated by La1x / La2x, capped
      // at 1 and 0 when La2x is 0. For example, La11 = 15000, La21 = 20000 and La111 = 4000 give
      // La121 = 3000. The two column totals end up in L9819.
      double total = 0;
      // Lines 204.1 and 205.1
      row5.Lbb1 = (row5.Lbi1 * row5.Lbii1);

      // Line 209.2
      row5.LbT1 = row5.Lba1;
      // LbT1 is the smaller of Lba1 and the product Lbb1; for example, Lba1 = 900 and Lbb1 = 600
      // give 600.
      if (row5.LbT1 > row5.Lbb1) row5.LbT1 = row5.Lbb1;

      // Line 41
      row5.La41 = row5.LbT1;

      // Lines 204.2 and 205.2
      row5.Lbb2 = (row5.Lbi2 * row5.Lbii2);

      // Line 209.4
      row5.LbT2 = row5.Lba2;
      // Same minimum for the second vehicle.
      if (row5.LbT2 > row5.Lbb2) row5.LbT2 = row5.Lbb2;

      // Line 42
      row5.La42 = row5.LbT2;

      // Line 212.1
      row5.Lc51 = row5.Lci1 * 0.85;

      // Line 216.1
      row5.Lc61 = row5.Lcii1 - row5.Lc21;

      // Line 217.2
      row5.LcT1 = row5.Lc61;
      // LcT1 is the smaller of Lc61 (Lcii1 minus Lc21) and Lc71.
      if (row5.LcT1 > row5.Lc71) row5.LcT1 = row5.Lc71;

      // Line 81
      row5.La81 = row5.LcT1;

      // Line 212.2
      row5.Lc52 = row5.Lci2 * 0.85;



      // Line 216.2
      row5.Lc62 = row5.Lcii2 - row5.Lc22;

      // Line 217.4
      row5.LcT2 = row5.Lc62;
      // Same minimum for the second vehicle.
      if (row5.LcT2 > row5.Lc72) row5.LcT2 = row5.Lc72;

      // Line 82
      row5.La82 = row5.LcT2;



      // Lines 18.1 to 110.1
      // Add together figures on column 1 for lines 18 to 110
      total = 0;
      // Builds column names La31 to La101. The values go through toDbl, so a null column adds 0,
      // and La41 and La81 set above are part of the sum.
      for (int i = 3; i <= 10; i++)
      {
        total += toDbl(row5["La" + i + "1"]);
      }
      row5.La111 = total;

      total = 0;
      // The ratio is capped at 1, so La11 greater than La21 never inflates the total. An La21 of 0
      // makes La121 zero.
      if (Nzero(row5.La21)) total = row5.La11 / row5.La21;
      if (total > 1) total = 1;

      row5.La121 = row5.La111 * total;

      // Add Lines 112, 113, 114
      row5.La151 = row5.La121 + row5.La131 + row5.La141;

      // Lines 18.2 to 110.2
      // Add together figures on column 2 for lines 18 to 110
      total = 0;
      // Column-2 counterpart, summing La32 to La102.
      for (int i = 3; i <= 10; i++)
      {
        total += toDbl(row5["La" + i + "2"]);
      }

      row5.La112 = total;

      total = 0;
      // Same capped ratio for the second vehicle.
      if (Nzero(row5.La22)) total = row5.La12 / row5.La22;
      if (total > 1) total = 1;

      row5.La122 = row5.La112 * total;

      // Add Lines 122, 123, 124
      row5.La152 = row5.La122 + row5.La132 + row5.La142;

      // add lines 115 and 125
      row5.LaT = row5.La151 + row5.La152;
      // ProcessForm adds this total into the expense subTotal.
      row2.L9819 = row5.LaT;
    }


    // Gross farm income is adjusted when the fiscal period 
    // ends before the end of the tax year
    void HandleFiscalYearChange(double l9946)
    {
      // Builds the row4 lines A to J and Result from the net amount passed in. LineG is an
      // adjustment added only when Elec1 is checked, both dates have 8 characters and the period
      // ends before December 31 of the tax year. In every other case LineG stays 0.
      String from = GetString(row1, "from");
      String to = GetString(row1, "to");

      row4.LineG = 0;
      row4.LineF = l9946;

      // BN is only updated when all three business-number parts are present.
      if(!row1.IsBN1Null() && !row1.IsBN2Null() && !row1.IsBN3Null())
        row4.BN = row1.BN1 + row1.BN2 + row1.BN3;

      // In any other case LineG stays 0 and LineI is set to 0.
      if (from.Length == 8 && to.Length == 8 && IsChecked(row4, "Elec1"))
      {
        int f_year = -1;
        int f_month = -1;
        int f_day = -1;
        int t_year = -1;
        int t_month = -1;
        int t_day = -1;
        // A date part that is not a number, or an invalid date such as month 13, throws here. The
        // empty catch then leaves LineG at 0 and LineI unchanged, and the totals below still run.
        try
        {
          f_year = System.Convert.ToInt32(from.Substring(0, 4));
          f_month = System.Convert.ToInt32(from.Substring(4, 2));
          f_day = System.Convert.ToInt32(from.Substring(6, 2));
          t_year = System.Convert.ToInt32(to.Substring(0, 4));
          t_month = System.Convert.ToInt32(to.Substring(4, 2));
          t_day = System.Convert.ToInt32(to.Substring(6, 2));

          DateTime date_f = new DateTime(f_year, f_month, f_day);
          DateTime date_t = new DateTime(t_year, t_month, t_day);

          DateTime date_yearStart = new DateTime(TaxEngineManager.TAX_YEAR, 1, 1);
          DateTime date_yearEnd = new DateTime(TaxEngineManager.TAX_YEAR, 12, 31);

          // This applies only when the period ends before December 31 of the tax year. Example: a
          // period from Jan 1 to Sep 30, 2016 gives 92/274 of the net as LineG. A negative result
          // is clamped to 0.
          if (date_t < date_yearEnd)
          {
            // The divisor is this default for a period that starts before January 1. For example,
            // a period from 20150701 to 20160630 with TAX_YEAR 2016 gives 184 days /
            // NumberOfDaysInYear.
            int numberOfDaysInYear = TaxFormProcessor.NumberOfDaysInYear;

            //calculated the number of days in the fiscal period
            if (date_f >= date_yearStart)
            {
              TimeSpan span1 = date_t - date_f;
              // For a period that starts in the tax year, the divisor is the number of days in
              // the period, both ends counted.
              numberOfDaysInYear = (int)span1.TotalDays + 1;
            }

            if (date_t < date_yearEnd)
            {
              //calculated the number of days outside the current tax year
              TimeSpan span2 = date_yearEnd - date_t;
              double correctionRatio = (int)span2.TotalDays / ((double)numberOfDaysInYear);

              row4.LineG = DolMultiply(l9946, correctionRatio);

              // A loss yields a negative product, which is clamped so that no adjustment is added.
              if (row4.LineG < 0) row4.LineG = 0;
            }
          }
          else
          {
            // A period that reaches December 31 gets no adjustment, and LineI is set to 0.
            row4.LineI = 0;
          }
        }
        catch (Exception)
        {
        }

      }
      else
      {
        row4.LineI = 0;
      }

      // Finally calculating the net farm income!
      row4.LineF = l9946;
      // Net side: H = G + F and J = H - I; gross side: C = A + B and E = C - D. Result combines E
      // and J, and ProcessForm copies it into L9946_1.
      row4.LineH = row4.LineG + row4.LineF;
      row4.LineJ = row4.LineH - row4.LineI;
      row4.LineC = row4.LineA + row4.LineB;

      //gross farm income!
      row4.LineE = row4.LineC - row4.LineD;

      row4.Result = row4.LineE + row4.LineJ;
    }

    /// <summary>
    /// Both the Netfile checks and the export depend on this. A statement with both gross and net
    /// at zero produces no records and no error messages.
    /// </summary>
    public override bool HasSFDRecords
    {
      get { return !Zero(row1.L9659) || !Zero(row2.L9946); }
    }

    protected override StringCollection NetfileErrors
    {
      get
      {
        // The checks run one after another, and each failing one appends its own message; none of
        // them stops the rest.
        StringCollection strs = new StringCollection();
        if (HasSFDRecords != true) return strs;

        FiscalDateCheck(strs, GetString(row1, "from"), GetString(row1, "to"), IsChecked(row1, "final"), "T2042");

        // A missing code and an invalid code give the same message, worded in French or English to
        // match the interface language.
        if (GetString(row1, "IndCode").Length == 0 || !ValidFarmingCode(GetString(row1, "IndCode")))
        {
          var language = TaxEngineNLS.IsFrensh ? "d'impôt supplémentaire des revenus d'agriculture" : "Farming Income";
          strs.Add(TaxEngineNLS.ErrorMessage2(MSGID.NAICS_Not_Valid, "T2042", language));
        }

        // The postal-code checks form a chain: a missing address or a code not exactly 6
        // characters long stops it there. Only a well-formed code goes on to the province check.
        if (GetString(row1, "Faddress").Length == 0 || GetString(row1, "FPC").Length != 6)
          strs.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDAddressMissing, "T2042"));
        else
          if (!ValidPostalCode(GetString(row1, "FPC")))
            strs.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDInvalidPostalCode, "T2042"));
          else
            if (!ValidPCForProv(GetString(row1, "FPC")))
              strs.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDInvalidPCForProv, "T2042"));

        // When the method is anything other than "cash", a nonzero value on any of L9937, L9938,
        // L9941 or L9942 adds SeAccountMethodCash.
        if (row1.IsAccMethodNull())
          strs.Add(TaxEngineNLS.ErrorMessage1(MSGID.AccountMethodMissing, "T2042"));
        else
          if (!row1.AccMethod.Equals("cash"))
            if (Nzero(row2.L9937) || Nzero(row2.L9938) || Nzero(row2.L9941) || Nzero(row2.L9942))
              strs.Add(TaxEngineNLS.ErrorMessage1(MSGID.SeAccountMethodCash, "T2042"));

        // The partnership filer id is optional, but when present it must be 9 characters that
        // parse as a long.
        String value = GetString(row1, "PartFilerId");
        if (value.Length != 0)
        {
          long i = 0;
          if (value.Length != 9 || !long.TryParse(value, out i))
            strs.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartNumberError, "T2042"));
        }

        // The tax shelter id is optional, but when present it must be 8 characters accepted by
        // ValidPartNumber.
        value = GetString(row1, "TShId");
        if (value.Length != 0)
        {
          if (value.Length != 8 || !TaxFormProcessor.ValidPartNumber(value))
            strs.Add(TaxEngineNLS.ErrorMessage1(MSGID.TaxShelterNumberError, "T2042"));
        }

        //QC electronic filing exceptions begin
        if (engMgr.ProvSymbol.Equals("QC"))
        {
          //QC: MAIN PRODUCT must be filled 
          value = GetString(row1, "Product");
          // For the QC province only, the main product, the farm province and the farm name are
          // each required and each reported separately.
          if (value.Length == 0)
            strs.Add(TaxEngineNLS.ErrorMessage1(MSGID.QC_FARM_MAIN_PRUDUCT, "T2042"));

          //QC: PROVINCE must be filled 
          value = GetString(row1, "FProv");

          if (value.Length == 0)
            strs.Add(TaxEngineNLS.ErrorMessage1(MSGID.QC_FARM_MAIN_PROV, "T2042"));

          //QC: Name of the farm MUST BE SET  
          value = GetString(row1, "Fname");
          if (value.Length == 0)
            strs.Add(TaxEngineNLS.ErrorMessage1(MSGID.QC_FARM_NAME_PROV, "T2042"));
        }

        //PARTNERSHIP PART MUST BE LESS THAN 100  
        for (int i = 1; i <= 3; i++)
        {
          // The percentage is truncated before the comparison, so 99.9 passes and 100 fails. A
          // given name without a family name adds PartNameError, but a family name alone is not
          // flagged.
          String pnumber = Convert.ToString(i);
          if ((int)ToDbl(row4["P" + pnumber + "Perc"]) >= 100)
            strs.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartPercError, "T2042"));

          String nameColumn = "P" + pnumber + "Name";
          String nameLColumn = "P" + pnumber + "Lname";
          if (!row4.IsNull(nameColumn) && row4[nameColumn].ToString().Length != 0)
          {
            if (row4.IsNull(nameLColumn) || row4[nameLColumn].ToString().Length == 0)
              strs.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartNameError, "T2042"));
          }
        }

        return strs;
      }
    }

    /// <summary>
    /// Fills a FarmingActivityDataType from the freshly processed rows and attaches it to
    /// selectedFinancialData as the farming choice.
    /// </summary>
    public override void GenerateXMLNetfileSFD(SelectedFinancialDataType selectedFinancialData, int id)
    {
      FarmingActivityDataType fads = new FarmingActivityDataType();
      // Notifications are switched off only for the ProcessForm run and then set back to their
      // earlier value.
      bool disableNotification = engMgr.DisableNotification;
      engMgr.DisableNotification = true;

      ProcessForm(); // Always process Form to update values to latest

      engMgr.DisableNotification = disableNotification;

      String value;

      // The business number is emitted only when the three parts together are exactly 15
      // characters.
      value = GetString(row1, "BN1") + GetString(row1, "BN2") + GetString(row1, "BN3");
      if (value.Length == 15) fads.BusinessNumber = value;

      fads.NAICSCode = GetString(row1, "IndCode");
      value = GetString(row1, "PartFilerId");
      if (value.Length == 9) fads.PartnershipNumber = value;
      value = GetString(row1, "TShId");
      if (value.Length == 8) fads.TaxShelterNumber = value;

      fads.FiscalPeriodStartDate = ToXmlDate(GetString(row1, "from"));
      fads.FiscalPeriodEndDate = ToXmlDate(GetString(row1, "to"));

      // The farm name is cut to 30 characters, and an empty name becomes a single space so that a
      // FarmName element is always present.
      value = MakeValidName(GetString(row1, "Fname"));
      if (value.Length > 30) value = value.Substring(0, 30);
      if (value.Length == 0) value = " ";

      fads.FarmName = new FarmName();
      fads.FarmName.Value = value;

      // The street, city and 2-letter province are joined with ", " first and then cut to 30
      // characters. A 20-character street with a 10-character city yields 36 characters, so the
      // province is dropped. The address is written only when the postal code has 6 characters.
      value = MakeValidAddress(GetString(row1, "Faddress"));
      String faddr = value;
      String prov = GetString(row1, "FProv");
      String city = GetString(row1, "FCity");
      if (city.Length > 0) value = value + ", " + city;
      if (prov.Length == 2) value = value + ", " + prov;

      String postalCode = GetString(row1, "FPC");

      if (value.Length != 0 && postalCode.Length == 6)
      {
        if (value.Length > 30) value = value.Substring(0, 30);
        fads.FarmAddress = new BusinessAddressType();
        fads.FarmAddress.AddressPostalCode = postalCode;
        fads.FarmAddress.BusinessAddressStreetText = new BusinessAddressStreetText();
        fads.FarmAddress.BusinessAddressStreetText.Value = value;
      }

      // MOU-679 Xsd Validation Error on Gross Farm Income (T1-T2042, T1-T2121) - XML File
      if (row1.AccMethod.Equals("cash"))
        fads.AccountingMethodCode = AccountingMethodCode.Item2;
      else
        fads.AccountingMethodCode = AccountingMethodCode.Item1;

      // The final-year indicator is written only when the box is checked; the Specified flag must
      // be set too, or the serializer leaves the field out.
      if (IsChecked(row1, "final"))
      {
        fads.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item1;
        fads.FinalBusinessYearIndicatorSpecified = true;
      }

      // The percent times 100 is truncated and zero-padded to 4 digits. For example, 45.5 gives
      // "4550" and 5 gives "0500". A value of 100 is skipped, and 150 gives "15000", which is 5
      // characters and is dropped.
      if (!row1.IspartpercNull() && Nzero(row1.partperc) && !DblEqual(row1.partperc, 100))
      {
        String str = Convert.ToString((int)(row1.partperc * 100));
        while (str.Length < 4)
          str = "0" + str;
        if (str.Length == 4)
        {
          fads.BusinessOwnershipPercent = str;
          fads.BusinessOwnershipPercentSpecified = true;
        }
      }

      // Part III - Internet web site(s) used to earn income
      int total_sites = 0;
      int num_of_sites;

      // The percentage is only considered when WbC parses to a nonzero int. It is capped at 100,
      // truncated and padded to 3 digits, so 7.9 gives "007".
      if (!row1.IsWbCNull() && row1.WbC.Length != 0 && int.TryParse(row1.WbC, out num_of_sites) && num_of_sites != 0)
      {
        fads.IncomeEarnedWebPageCount = row1.WbC;
        double perc = 0;
        if (!row1.IsWbPercNull() && row1.WbPerc.Length > 0 && Double.TryParse(row1.WbPerc, out perc) && perc > 0)
        {
          if (perc > 100)
            perc = 100;
          String str = Convert.ToString((int)perc);
          while (str.Length < 3)
            str = "0" + str;
          fads.InternetGrossIncomePercentage = str;
          fads.InternetGrossIncomePercentageSpecified = true;
        }
      }

      // The first pass counts the addresses and the second fills them. An address counts only when
      // it is longer than 5 characters, and both passes must use the same test, or the array is
      // sized wrong for the fill.
      total_sites = 0;
      if (!row1.IsWbSt1Null() && row1.WbSt1.Length > 5)
        total_sites++;
      if (!row1.IsWbSt2Null() && row1.WbSt2.Length > 5)
        total_sites++;
      if (!row1.IsWbSt3Null() && row1.WbSt3.Length > 5)
        total_sites++;
      if (!row1.IsWbSt4Null() && row1.WbSt4.Length > 5)
        total_sites++;
      if (!row1.IsWbSt5Null() && row1.WbSt5.Length > 5)
        total_sites++;

      fads.WebPageAddressText = new WebPageAddressText[total_sites];

      total_sites = 0;
      if (!row1.IsWbSt1Null() && row1.WbSt1.Length > 5)
      {
        fads.WebPageAddressText[total_sites] = new WebPageAddressText();
        fads.WebPageAddressText[total_sites].Value = row1.WbSt1;
        total_sites++;
      }
      if (!row1.IsWbSt2Null() && row1.WbSt2.Length > 5)
      {
        fads.WebPageAddressText[total_sites] = new WebPageAddressText();
        fads.WebPageAddressText[total_sites].Value = row1.WbSt2;
        total_sites++;
      }
      if (!row1.IsWbSt3Null() && row1.WbSt3.Length > 5)
      {
        fads.WebPageAddressText[total_sites] = new WebPageAddressText();
        fads.WebPageAddressText[total_sites].Value = row1.WbSt3;
        total_sites++;
      }
      if (!row1.IsWbSt4Null() && row1.WbSt4.Length > 5)
      {
        fads.WebPageAddressText[total_sites] = new WebPageAddressText();
        fads.WebPageAddressText[total_sites].Value = row1.WbSt4;
        total_sites++;
      }
      if (!row1.IsWbSt5Null() && row1.WbSt5.Length > 5)
      {
        fads.WebPageAddressText[total_sites] = new WebPageAddressText();
        fads.WebPageAddressText[total_sites].Value = row1.WbSt5;
      }

      // Counts the entries whose value truncates to a nonzero int, for example 0.75 does not
      // count. The same test in the fill loop keeps the array exactly full.
      total_sites = 0;
      for (int i = 0; i < FarmNetTable.GetLength(0); i++)
      {
        DataRow drow;
        switch (FarmNetTable[i, 2])
        {
          case "1":
            drow = row1;
            break;
          case "2":
            drow = row2;
            break;
          case "3":
            drow = row3;
            break;
          default:
            drow = row4;
            break;
        }
        if ((int)ToDbl(drow[FarmNetTable[i, 1]]) != 0)
          total_sites++;
      }

      GenericReturnLineType[] ret_lines = new GenericReturnLineType[total_sites];

      total_sites = 0;
      for (int i = 0; i < FarmNetTable.GetLength(0); i++)
      {
        DataRow drow;
        switch (FarmNetTable[i, 2])
        {
          case "1":
            drow = row1;
            break;
          case "2":
            drow = row2;
            break;
          case "3":
            drow = row3;
            break;
          default:
            drow = row4;
            break;
        }

        double val = ToDbl(drow[FarmNetTable[i, 1]]);

        if ((int)val != 0)
        {
          // The value is rounded to cents before RTLineTR builds the line, which is tagged with
          // the form name and the statement's Seq.
          val = Math.Round(val, 2);
          ret_lines[total_sites++] = RTLineTR(FarmNetTable[i, 0], val, "T2042", row1.Seq);
        }
      }

      fads.ReturnLine = ret_lines;

      // The percent is scaled by 10000 and truncated, for example 25.5 gives 255000. A value of 0
      // or less, or 100 or more, is skipped. A partner is counted when it has a given name or a
      // family name, and the second pass applies the same tests so the array fills exactly.
      int num_partners = 0;
      for (int part = 1; part <= 3; part++)
      {
        String pn = Convert.ToString(part);

        String nameColumn = "P" + pn + "Name";
        String nameLColumn = "P" + pn + "Lname";

        int percent = (int)(ToDbl(row4["P" + pn + "Perc"]) * 10000);
        if (percent <= 0 || percent >= 999999.99)
          continue; //bad numbers
        if ((!row4.IsNull(nameColumn) && row4[nameColumn].ToString().Length != 0) ||
           (!row4.IsNull(nameLColumn) && row4[nameLColumn].ToString().Length != 0)
           )
          num_partners++;
      }
      if (num_partners != 0)
      {
        fads.PartnerCoOwnerData = new PartnerCoOwnerDataType[num_partners];
        int ndx = 0;
        for (int part = 1; part <= 3; part++)
        {
          String pn = Convert.ToString(part);
          int percent = (int)(ToDbl(row4["P" + pn + "Perc"]) * 10000);
          if (percent <= 0 || percent >= 999999.99)
            continue; //bad numbers
          String nameColumn = "P" + pn + "Name";
          String nameLColumn = "P" + pn + "Lname";

          if ((!row4.IsNull(nameColumn) && row4[nameColumn].ToString().Length != 0) ||
             (!row4.IsNull(nameLColumn) && row4[nameLColumn].ToString().Length != 0))
          {
            PartnerCoOwnerDataType pcdt = new PartnerCoOwnerDataType();


            // The object is placed in the array before its fields are set; it is the same
            // instance, so the later assignments still reach the output.
            fads.PartnerCoOwnerData[ndx] = pcdt;
            ndx++;
            if (!row4.IsNull(nameColumn) && row4[nameColumn].ToString().Length != 0)
            {
              pcdt.PartnerName = new IndividualNameType();
              pcdt.PartnerName.GivenName = new GivenName1();
              pcdt.PartnerName.GivenName.Value = MaxStrSize(row4[nameColumn].ToString(), 30);
            }
            if (!row4.IsNull(nameLColumn) && row4[nameLColumn].ToString().Length != 0)
            {
              // A partner with only a family name still gets a PartnerName holding that name.
              if (pcdt.PartnerName == null)
                pcdt.PartnerName = new IndividualNameType();
              pcdt.PartnerName.FamilyName = new FamilyName1();
              pcdt.PartnerName.FamilyName.Value = MaxStrSize(row4[nameLColumn].ToString(), 30);
            }
            // The percent is padded to 6 digits, so 3.25 gives 32500 and then "032500".
            String str = Convert.ToString(percent);
            while (str.Length < 6)
              str = "0" + str;
            pcdt.PartnerBusinessOwnershipPercent = str;
          }

        }
      }

      selectedFinancialData.Item = fads;
      selectedFinancialData.ItemElementName = ItemChoiceType.FarmingActivityData;
    }

    /// <summary>
    /// Builds a fixed-layout string. The header holds the accounting method, industry code, SIN,
    /// farm name, address, postal code, dates, partnership id, percent, shelter id, last-year flag,
    /// business number and web fields. Three blank partner blocks follow, then the financial lines
    /// joined by "-" and ending with "-EOD". Each line is its code followed by the whole-dollar
    /// amount, with "&amp;" marking a negative. For example, code 9946 with -50.4 gives
    /// "9946&amp;50".
    /// </summary>
    public override String GetBarCode()
    {
      String bc = "5";
      bc += "  ";
      if (GetString(row1, "AccMethod").Equals("cash"))
        bc += "2";
      else
        bc += "1";
      bc += FixStrSize(GetString(row1, "IndCode"), 6, '0');
      bc += userInfo.SIN.ToString();
      bc += FixStrSize(MakeValidName(GetString(row1, "Fname")), 30);

      String value = MakeValidAddress(GetString(row1, "Faddress"));
      String prov = GetString(row1, "FProv");
      String city = GetString(row1, "FCity");
      if (city.Length > 0) value = value + ", " + city;
      if (prov.Length == 2) value = value + ", " + prov;

      bc += FixStrSize(value, 30);
      bc += FixStrSize(GetString(row1, "FPC"), 6, ' ');
      bc += FixStrSize(GetString(row1, "from"), 8, ' ');
      bc += FixStrSize(GetString(row1, "to"), 8, ' ');
      bc += FixStrSize(GetString(row1, "PartFilerId"), 9, '0');
      String str;
      str = "0000";
      // Uses the same percent times 100 truncation as the XML export, and stays "0000" for empty,
      // zero or 100.
      if (!row1.IspartpercNull() && Nzero(row1.partperc) && !DblEqual(row1.partperc, 100))
        str = Convert.ToString((int)(row1.partperc * 100));

      bc += FixStrSize(str, 4, '0');
      bc += FixStrSize(GetString(row1, "TShId"), 8, ' ');
      // The "Last" box gives "1", and anything else gives "2".
      if (IsChecked(row1, "Last"))
        bc += "1";
      else
        bc += "2";

      String bn = GetString(row1, "BN1") + GetString(row1, "BN2") + GetString(row1, "BN3");
      bc += FixStrSize(bn, 15);
      if (!row1.IsWbCNull() && row1.WbC.Length > 0)
        bc += FixStrSizeRight(row1.WbC, 4, ' ');
      else
        bc += "    ";
      bc += FixStrSizeRight(GetString(row1, "WbSt1"), 96, ' ');
      bc += FixStrSizeRight(GetString(row1, "WbSt2"), 96, ' ');


      // percentage of gross income earned on the internet
      double perc = 0;
      // The percentage is capped at 100 and truncated. When WbPerc is absent or not numeric, the
      // field is three spaces.
      if (!row1.IsWbPercNull() && row1.WbPerc.Length > 0 && Double.TryParse(row1.WbPerc, out perc))
      {
        if (perc > 100)
          perc = 100;
        str = Convert.ToString((int)perc);
        bc += FixStrSize(str, 3, ' ');
      }
      else
        bc += "   ";

      // Filling the 3 partner's name, number and percentage
      for (int i = 0; i < 3; i++)
      {
        // The three partner blocks are always blanks and zeros, whatever row4 holds.
        bc += FixStrSize(" ", 30);
        bc += FixStrSize(" ", 30);
        bc += "00000000";
        bc += "000000";
      }

      bool first = true;
      for (int i = 0; i < FarmNetTable.GetLength(0); i++)
      {
        DataRow drow;
        switch (FarmNetTable[i, 2])
        {
          case "1":
            drow = row1;
            break;
          case "2":
            drow = row2;
            break;
          case "3":
            drow = row3;
            break;
          default:
            drow = row4;
            break;


        }

        double val = ToDbl(drow[FarmNetTable[i, 1]]);

        if (!Nzero(val))
          continue;

        val = Math.Round(val, 2);
        // Checked after rounding: 0.999 rounds to 1.00 and is written, while 0.6 is skipped.
        if ((int)val == 0)
          continue;

        if (!first) bc += "-";
        else first = false;

        // Only whole dollars are written; the sign is carried by the "&" marker, not by the
        // number.
        value = Convert.ToString((int)Math.Abs(val));

        bc = bc + FarmNetTable[i, 0] + ((val < 0) ? "&" : "") + value;
      }

      bc += "-EOD";
      return bc;
    }

    /// <summary>
    /// Fills the Quebec declaration section for this statement; nextSFDId numbers the section
    /// within the declaration.
    /// </summary>
    public void GenerateQCXMLNetfileSFD(TP1DDeclarationFormulaire_TP1DFederales t2042, byte nextSFDId)
    {
      t2042.DF9002 = nextSFDId;   //2 secteurs d'activité maximum
      t2042.DF9002Specified = true;
      t2042.DF9006 = "5"; //code pour Business-Source = Farming Income

      uint naics;
      // The industry code is set only when it parses as an unsigned integer; otherwise DF9007 is
      // left unset.
      if (uint.TryParse(GetString(row1, "IndCode"), out naics))
        t2042.DF9007 = naics;

      String str;
      str = GetString(row1, "Fname");
      // The farm name is cut to 30 characters and left unset when empty.
      if (str.Length > 30) str = str.Substring(0, 30);
      if (str.Length != 0)
        t2042.DF9008 = str;

      str = MakeValidAddress(GetString(row1, "Faddress"));
      if (str.Length != 0)
      {
        if (str.Length > 30) str = str.Substring(0, 30);
        t2042.DF9009 = str;
      }

      String prov = GetString(row1, "FProv");
      // The city is always assigned, so an empty city yields an empty DF900A rather than an unset
      // field.
      str = MakeQCValidName(GetString(row1, "FCity"));
      if (str.Length > 30) str = str.Substring(0, 30);
      t2042.DF900A = str;

      t2042.DF900B = ProvForQC(prov);

      str = GetString(row1, "FPC");
      if (str.Length == 6)
        t2042.DF9010 = str;

      t2042.DF9011 = ToQCDate(GetString(row1, "from"));
      t2042.DF9012 = ToQCDate(GetString(row1, "to"));

      // "cash" maps to "2", and any other method maps to "1".
      if (row1.AccMethod.Equals("cash"))
        t2042.DF9015 = "2";
      else
        t2042.DF9015 = "1";

      str = GetString(row1, "PartFilerId");
      if (str.Length != 0)
      {
        long i = 0;
        // The partnership id is copied only when it is 9 characters that parse as a long, matching
        // the NetfileErrors rule.
        if (str.Length == 9 && long.TryParse(str, out i))
          t2042.DF9016 = str;
      }

      str = GetString(row1, "TShId");
      if (str.Length == 8)
        t2042.DF9018 = str;

      // The "#.00" format gives 50 as "50.00" and 0.5 as ".50". Unlike the federal XML, 100 is not
      // excluded here.
      if (!row1.IspartpercNull() && Nzero(row1.partperc))
      {
        t2042.DF9017 = String.Format("{0:#.00}", row1.partperc);
        t2042.DF9017Specified = true;
      }

      if (IsChecked(row1, "final"))
        t2042.DF9019 = indicateur.Item1;

      str = GetString(row1, "TVQ");
      // The TVQ number is copied only when it is exactly 16 characters.
      if (str.Length == 16)
        t2042.DF9020 = str;

      TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres t2042fi = new TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres();
      t2042.Informations_financieres = t2042fi;

      DataRow drow;
      // The empty financial section is serialized, one element "DF" + code is appended per line,
      // and the XML is deserialized back into the object. The serializer matches the element names
      // to the type's fields, so a code the type does not define does not reach the result. Values
      // are formatted "#.00", for example -1234.5 gives "-1234.50".
      XmlDocument doc = TaxFormProcessor.XmlDoc(SerializeObject(t2042.Informations_financieres));
      XmlElement nd = doc.DocumentElement;

      for (int i = 0; i < FarmNetTable.GetLength(0); i++)
      {
        switch (FarmNetTable[i, 2])
        {
          case "1":
            drow = row1;
            break;
          case "2":
            drow = row2;
            break;
          case "3":
            drow = row3;
            break;
          default:
            drow = row4;
            break;
        }
        double val = ToDbl(drow[FarmNetTable[i, 1]]);
        if (val <= 0.02 && val >= -0.02) //Even cents won't be accepted just round them!
          continue;

        XmlNode ne = doc.CreateElement("DF" + FarmNetTable[i, 0]);
        ne.InnerText = String.Format("{0:#.00}", val);
        nd.AppendChild(ne);
      }
      t2042.Informations_financieres =
         DeserializeObject(doc, new
         XmlSerializer(typeof(TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres)))
         as TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres;
    }

    /// <summary>
    /// Copies this statement to the same row index in the linked spouse return. The spouse is found
    /// among partners 1 to 3 by first name. Shares and names are then set so each return records
    /// the other filer as a partner. Returns false on an unlinked return, an unmatched name or any
    /// exception.
    /// </summary>
    public static Boolean CopyToSpouceReturn(TaxEngineManager engMgr, int row)
    {
      // These P1 columns are left as the spouse return has them, except partperc, which is then
      // set from the matched partner slot.
      String[] distinctLines = { "SIN", "name", "BN1", "BN2", "BN3", "partperc" };

      if (!engMgr.IsLinkedReturns)
      {
        engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.FormCopyLinkError);
        return false;
      }
      TaxDataRep.T2042P1Row row1;
      TaxDataRep.T2042P2Row row2;
      TaxDataRep.T2042P3Row row3;
      TaxDataRep.T2042P4Row row4;
      TaxDataRep.T2042P5Row row5;

      // Looks up the spouse's engine by the linked return id.
      TaxEngineManager emgr = TaxApplication.EngineForId(engMgr.SpouseReturnId);
      row1 = engMgr.DataCache.T2042P1.Rows[row] as TaxDataRep.T2042P1Row;
      row2 = engMgr.DataCache.T2042P2.Rows[row] as TaxDataRep.T2042P2Row;
      row3 = engMgr.DataCache.T2042P3.Rows[row] as TaxDataRep.T2042P3Row;
      row4 = engMgr.DataCache.T2042P4.Rows[row] as TaxDataRep.T2042P4Row;
      row5 = engMgr.DataCache.T2042P5.Rows[row] as TaxDataRep.T2042P5Row;

      String name = emgr.GetString("UserInfo", "FirstName");

      String partner = "";
      // The first match wins: an exact match ignoring case, or a case-sensitive containment. An
      // empty spouse first name is contained in any P1Name that is not null, so it selects partner
      // 1.
      if (!row4.IsP1NameNull() &&
          (row4.P1Name.Equals(name, StringComparison.OrdinalIgnoreCase) || row4.P1Name.Contains(name)))
      {
        partner = "1";
      }
      else if (!row4.IsP2NameNull() &&
          (row4.P2Name.Equals(name, StringComparison.OrdinalIgnoreCase) || row4.P2Name.Contains(name)))
      {
        partner = "2";
      }
      else if (!row4.IsP3NameNull() &&
          (row4.P3Name.Equals(name, StringComparison.OrdinalIgnoreCase) || row4.P3Name.Contains(name)))
      {
        partner = "3";
      }

      if (partner.Length == 0)
      {
        engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.FormCopyPartError);
        return false;
      }

      //Copy from current return to spouce
      try
      {
        // Processing is suspended per table before that table is copied. The finally block resumes
        // T2042P1, turns off in-memory notification and refreshes IndCode even after a failure.
        emgr.SuspendProcessing("T2042P1");

        foreach (DataColumn col in row1.Table.Columns)
        {
          Boolean skip = false;
          foreach (String key in distinctLines)
            if (key.Equals(col.ColumnName)) skip = true;
          if (skip) continue;
          emgr.SetData("T2042P1", col.ColumnName, row, engMgr.GetData("T2042P1", col.ColumnName, row));
        }
        // The spouse's own share becomes the percent this return lists for the matched partner.
        emgr.SetData("T2042P1", "partperc", row, engMgr.GetValue("T2042P4", "P" + partner + "Perc", row));
        emgr.SuspendProcessing("T2042P2");

        foreach (DataColumn col in row2.Table.Columns)
        {
          if (col.ColumnName.Equals("SIN") || col.ColumnName.Equals("Seq")) continue;
          emgr.SetData("T2042P2", col.ColumnName, row, engMgr.GetData("T2042P2", col.ColumnName, row));
        }
        emgr.SuspendProcessing("T2042P3");

        foreach (DataColumn col in row3.Table.Columns)
        {
          if (col.ColumnName.Equals("SIN") || col.ColumnName.Equals("Seq")) continue;
          emgr.SetData("T2042P3", col.ColumnName, row, engMgr.GetData("T2042P3", col.ColumnName, row));
        }
        emgr.SuspendProcessing("T2042P4");

        foreach (DataColumn col in row4.Table.Columns)
        {
          if (col.ColumnName.Equals("SIN") || col.ColumnName.Equals("Seq")) continue;
          emgr.SetData("T2042P4", col.ColumnName, row, engMgr.GetData("T2042P4", col.ColumnName, row));
        }

        // After the bulk copy, the matched slot is overwritten with this filer's names and share.
        // The address comes from the matching column of the T2124P2 table at the same row.
        emgr.SetData("T2042P4", "P" + partner + "name", row, engMgr.GetString("UserInfo", "FirstName"));
        emgr.SetData("T2042P4", "P" + partner + "Lname", row, engMgr.GetString("UserInfo", "LastName"));
        emgr.SetData("T2042P4", "P" + partner + "Perc", row, row1.partperc);
        emgr.SetData("T2042P4", "P" + partner + "Addr", row, engMgr.GetString("T2124P2", "P" + partner + "Addr", row));

        emgr.SuspendProcessing("T2042P5");
        foreach (DataColumn col in row5.Table.Columns)
        {
          if (col.ColumnName.Equals("SIN") || col.ColumnName.Equals("Seq")) continue;
          emgr.SetData("T2042P5", col.ColumnName, row, engMgr.GetData("T2042P5", col.ColumnName, row));
        }
      }
      catch (Exception)
      {
        // Any exception here returns false, and the finally block still runs first.
        return false;
      }
      finally
      {
        emgr.ResumeProcessing("T2042P1");
        emgr.EnableInMemDbNotification = false;
        emgr.RefreshTable("T2042P1", "IndCode", row, engMgr.GetString("T2042P1", "IndCode", row));
      }

      return true;
    }

    /// <summary>
    /// Blanks every column except SIN and Seq in all five tables at this row. It uses the same
    /// suspend, refresh and finally pattern as CopyToSpouceReturn, and returns false on any
    /// exception.
    /// </summary>
    public static Boolean ClearForm(TaxEngineManager engMgr, int row)
    {
      TaxDataRep.T2042P1Row row1 = engMgr.DataCache.T2042P1.Rows[row] as TaxDataRep.T2042P1Row;
      TaxDataRep.T2042P2Row row2 = engMgr.DataCache.T2042P2.Rows[row] as TaxDataRep.T2042P2Row;
      TaxDataRep.T2042P3Row row3 = engMgr.DataCache.T2042P3.Rows[row] as TaxDataRep.T2042P3Row;
      TaxDataRep.T2042P4Row row4 = engMgr.DataCache.T2042P4.Rows[row] as TaxDataRep.T2042P4Row;
      TaxDataRep.T2042P5Row row5 = engMgr.DataCache.T2042P5.Rows[row] as TaxDataRep.T2042P5Row;

      try
      {
        engMgr.SuspendProcessing("T2042P1");
        foreach (DataColumn col in row1.Table.Columns)
        {
          if (col.ColumnName.Equals("SIN") || col.ColumnName.Equals("Seq")) continue;
          engMgr.SetData("T2042P1", col.ColumnName, row, "");
        }
        engMgr.SuspendProcessing("T2042P2");

        foreach (DataColumn col in row2.Table.Columns)
        {
          if (col.ColumnName.Equals("SIN") || col.ColumnName.Equals("Seq")) continue;
          engMgr.SetData("T2042P2", col.ColumnName, row, "");
        }
        engMgr.SuspendProcessing("T2042P3");

        foreach (DataColumn col in row3.Table.Columns)
        {
          if (col.ColumnName.Equals("SIN") || col.ColumnName.Equals("Seq")) continue;
          engMgr.SetData("T2042P3", col.ColumnName, row, "");
        }
        engMgr.SuspendProcessing("T2042P4");

        foreach (DataColumn col in row4.Table.Columns)
        {
          if (col.ColumnName.Equals("SIN") || col.ColumnName.Equals("Seq")) continue;
          engMgr.SetData("T2042P4", col.ColumnName, row, "");
        }

        engMgr.SuspendProcessing("T2042P5");
        foreach (DataColumn col in row5.Table.Columns)
        {
          if (col.ColumnName.Equals("SIN") || col.ColumnName.Equals("Seq")) continue;
          engMgr.SetData("T2042P5", col.ColumnName, row, "");
        }
      }
      catch (Exception)
      {
        return false;
      }
      finally
      {
        engMgr.ResumeProcessing("T2042P1");
        engMgr.EnableInMemDbNotification = false;
        engMgr.RefreshTable("T2042P1", "IndCode", row, "");
      }

      return true;
    }
  }
}
