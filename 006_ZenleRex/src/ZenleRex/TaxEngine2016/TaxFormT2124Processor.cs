/*
 * Computes one business, commission, professional or fishing income statement kept in four T2124
 * rows that share a Seq value, plus an FCCA1972 row for fishing, and exports the results as a
 * Netfile text transaction, CRAXML and MRQXML objects or a bar-code string. The constructor binds
 * the rows and picks the export map from the Seq range. ProcessForm must run before any export
 * because it fills the computed lines the exports read; GenerateNetfileSFD reruns it itself. The
 * CCA chart feeds L9936, MotorVehicle feeds L9281, the income and expense routines give L9369, and
 * Part 2 with BusinessUseOfHome turns that into L9946. Two static helpers copy a statement to a
 * linked spouse return or clear it.
 */
namespace ZenleRex.TaxEngine
{
using System;
using System.Data;
using System.Collections.Specialized;
using System.IO;

    /// <summary>
    /// Summary description for TaxFormT2124Processor.
    /// </summary>
    public class TaxFormT2124Processor : T5013ProcessorBase
    {
        /// <summary>
        /// Each constant is the first Seq index of a block of six statements, as the Is* properties
        /// test: 0–5 business, 6–11 commission, 12–17 professional and 18–23 fishing. Subtracting
        /// the block start and adding 1 gives the statement number used in CCRAForm.
        /// </summary>
        public const int BUSINESS = 0;
        public const int COMMISSION = 6;
        public const int PROFESSIONAL = 12;
        public const int FISHING =18;
        
        // CCA numbers
        private static double[] ClsNumbers = new double[] {1, 2, 3, 4, 5, 6, 7, 8, 9,10,10.1, 11,12,13,14,16,17,18,20,21,22,23,
                                                        25,26,27,28,29,30,31,32,33,34,35,37,38,39,40,41,42,43,43.1,43.2,44,
                                                        45, 46,50,52,53};

        /// <summary>
        /// Number of class columns in the CCA chart. A column's fields are named by appending its
        /// number to a row prefix, so the class of column 3 is A13 and the class of column 10 is
        /// A110. A class counts only if it exactly equals a ClsNumbers entry, such as 10.1 or 43.2.
        /// </summary>
        private static int CCA_AREA_COL_CNT = 10;

        /// <summary>
        /// Export map for business and commission statements. Each entry is {line code, column
        /// name, source}, where source 1 reads row1, 2 reads row2, 3 reads row3 and any other value
        /// reads row4. The Netfile, CRAXML, bar-code and MRQXML exports walk the entries in this
        /// order, so reordering entries reorders the output.
        /// </summary>
        private static string[,] BusNetTable = new string[,] {
            {"8000", "L8000", "1"}, {"8290", "L8290", "1"}, {"8230", "L8230_2", "1"}, {"8299", "L8299N", "1"},
            {"8300", "L8300", "1"}, {"8320", "L8320", "1"}, {"8360", "L8360", "1"}, {"8340", "L8340", "1"},
            {"8450", "L8450", "1"}, {"8500", "L8500", "1"}, {"8518", "L8518", "1"}, {"8519", "L8519", "1"},
            {"8521", "L8521", "1"}, {"8590", "L8590", "1"}, {"8760", "L8760", "1"}, {"9275", "L9275", "1"},
            {"9224", "L9224", "1"}, {"8690", "L8690", "1"}, {"8710", "L8710", "1"}, {"8960", "L8960", "1"},
            {"8871", "L8871", "1"}, {"8523", "L8523", "1"}, {"9281", "L9281", "1"}, {"8810", "L8810", "1"},
            {"8811", "L8811", "1"}, {"8860", "L8860", "1"}, {"9180", "L9180", "1"}, {"8910", "L8910", "1"},
            {"9060", "L9060", "1"}, {"9200", "L9200", "1"}, {"9220", "L9220", "1"}, {"9270", "L9270", "1"},
            {"9935", "L9935", "1"}, {"9936", "L9936", "1"}, {"9368", "L9368", "1"}, {"9369", "L9369N", "1"},
            {"9974", "L9974", "2"}, {"9943", "L9943", "2"}, {"9945", "L9945", "2"}, {"9946", "L9946N", "2"},
            {"9931", "L9931", "2"}, {"9932", "L9932", "2"}, {"9933", "L9933", "2"},
            {"9925", "L9925", "3"}, {"9927", "L9927", "3"}, {"9926", "L9926", "3"}, {"9928", "L9928", "3"},
            {"9923", "L9923", "3"}, {"9924", "L9924", "3"} };

        /// <summary>
        /// Same layout as BusNetTable, used for professional statements. It leaves out the 8300 to
        /// 8519 entries and otherwise has the same entries in the same order.
        /// </summary>
        private static string[,] ProfNetTable = new string[,] {
            {"8000", "L8000", "1"}, {"8290", "L8290", "1"}, {"8230", "L8230_2", "1"}, {"8299", "L8299N", "1"},
            {"8521", "L8521", "1"}, {"8590", "L8590", "1"}, {"8760", "L8760", "1"}, {"9275", "L9275", "1"},
            {"9224", "L9224", "1"}, {"8690", "L8690", "1"}, {"8710", "L8710", "1"}, {"8960", "L8960", "1"},
            {"8871", "L8871", "1"}, {"8523", "L8523", "1"}, {"9281", "L9281", "1"}, {"8810", "L8810", "1"},
            {"8811", "L8811", "1"}, {"8860", "L8860", "1"}, {"9180", "L9180", "1"}, {"8910", "L8910", "1"},
            {"9060", "L9060", "1"}, {"9200", "L9200", "1"}, {"9220", "L9220", "1"}, {"9270", "L9270", "1"},
            {"9935", "L9935", "1"}, {"9936", "L9936", "1"}, {"9368", "L9368", "1"}, {"9369", "L9369N", "1"},
            {"9974", "L9974", "2"}, {"9943", "L9943", "2"}, {"9945", "L9945", "2"}, {"9946", "L9946N", "2"},
            {"9931", "L9931", "2"}, {"9932", "L9932", "2"}, {"9933", "L9933", "2"},
            {"9925", "L9925", "3"}, {"9927", "L9927", "3"}, {"9926", "L9926", "3"}, {"9928", "L9928", "3"},
            {"9923", "L9923", "3"}, {"9924", "L9924", "3"} };

        /// <summary>
        /// Fishing export map in the same layout. It sends OInc2 under code 9600, and its expense
        /// entries are exactly the fifteen fields that DoFishingExpense sums into L9270T.
        /// </summary>
        private static string[,] FishNetTable = new string[,] {
            {"9600", "OInc2", "1"}, {"8299", "L8299N", "1"}, {"9138", "L9138", "1"}, {"9062", "L9062", "1"},
            {"9224", "L9224", "1"}, {"9136", "L9136", "1"}, {"8690", "L8690", "1"}, {"8710", "L8710", "1"},
            {"8523", "L8523", "1"}, {"8760", "L8760", "1"}, {"9281", "L9281", "1"}, {"8810", "L8810", "1"},
            {"9137", "L9137", "1"}, {"8860", "L8860", "1"}, {"9060", "L9060", "1"}, {"8963", "L8963", "1"},
            {"9270", "L9270", "1"}, {"9936", "L9936", "1"}, {"9935", "L9935", "1"}, {"9368", "L9368", "1"},
            {"9369", "L9369N", "1"},
            {"9943", "L9943", "2"}, {"9945", "L9945", "2"}, {"9946", "L9946N", "2"},
            {"9931", "L9931", "2"}, {"9932", "L9932", "2"}, {"9933", "L9933", "2"},
            {"9925", "L9925", "3"}, {"9927", "L9927", "3"}, {"9926", "L9926", "3"}, {"9928", "L9928", "3"},
            {"9923", "L9923", "3"}, {"9924", "L9924", "3"} };

        /// <summary>
        /// The constructor locates these four rows by the same Seq. Every calculation and export in
        /// this class reads and writes them directly.
        /// </summary>
        TaxDataRep.T2124P1Row row1;                    // Business or Professional Income - form 3
        TaxDataRep.T2124P2Row row2;                    // --
        TaxDataRep.T2124P3Row row3;                    // --
        TaxDataRep.T2124P4Row row4;                    // --
        /// <summary>
        /// Stays null except on fishing statements. ProcessForm uses it only when it is set and
        /// IsFishing holds.
        /// </summary>
        TaxDataRep.FCCA1972Row fishCCA1972;                     // Special CCA fishing - form 3

        /// <summary>
        /// CCRAForm labels this statement in error messages, and NetfileErrors tests its prefix.
        /// netFileTable is the export map chosen for the statement's kind. Both stay null when Seq
        /// is outside 0 to 23.
        /// </summary>
        string CCRAForm = null;
        string[,] netFileTable = null;

        /// <summary>
        /// Constructor of the data processor
        /// </summary>
        public TaxFormT2124Processor(TaxEngineManager currentEngineMgr, int row) : base(currentEngineMgr)
        {
            // Each loop walks its table until a row's Seq equals the requested index and keeps
            // that row. The four searches are independent, so each table must hold a row with this
            // Seq for the fields to belong to one statement.
            foreach (DataRow rec in engMgr.DataCache.T2124P1.Rows)
            {
                row1 = rec as TaxDataRep.T2124P1Row; 
                if (row1.Seq == row)
                    break;
            }

            foreach (DataRow rec in engMgr.DataCache.T2124P2.Rows)
            {
                row2 = rec as TaxDataRep.T2124P2Row;
                if (row2.Seq == row)
                    break;
            }

            foreach (DataRow rec in engMgr.DataCache.T2124P3.Rows)
            {
                row3 = rec as TaxDataRep.T2124P3Row;
                if (row3.Seq == row)
                    break;
            }

            foreach (DataRow rec in engMgr.DataCache.T2124P4.Rows)
            {
                row4 = rec as TaxDataRep.T2124P4Row;
                if (row4.Seq == row)
                    break;
            }

            // The protected fields refer to the same row objects as the private ones.
            T2124P1 = row1;
            T2124P2 = row2;
            T2124P3 = row3;
            T2124P4 = row4;

            fishCCA1972 = null;

            // row must be stored before the Is* tests below because they read it.
            this.row = row;
            // Picks the export map and the form label by Seq range and presets which of Part1 and
            // Part2 is marked. Example: Seq 14 is professional, so the label is T2125[PROF](3),
            // Part2 is "Yes" and Part1 is "###".
            if (IsBusiness)
            {
                netFileTable = BusNetTable;
                CCRAForm = "T2125[BUS](" + (row + 1) + ")";

                row1.Part1 = "Yes";
                row1.Part2 = "###";
            }
            else if (IsCommission)
            {
                netFileTable = BusNetTable;
                CCRAForm = "T2125[COMMISSION](" + (row - COMMISSION + 1) + ")";

                row1.Part1 = "Yes";
                row1.Part2 = "###";
            }
            else if (IsProfessional)
            {
                netFileTable = ProfNetTable;
                CCRAForm = "T2125[PROF](" + (row - PROFESSIONAL + 1) + ")";

                row1.Part2 = "Yes";
                row1.Part1 = "###";
            }
            else if (IsFishing)
            {
                netFileTable = FishNetTable;
                CCRAForm = "T2121(" + (row - FISHING + 1) + ")";

                row1.Part2 = "###";
                row1.Part1 = "###";

                // Fishing statements also bind the FCCA1972 row with the same Seq. fishCCA1972 was
                // reset to null above, so other kinds never carry one.
                foreach (DataRow rec in engMgr.DataCache.FCCA1972.Rows)
                {
                    fishCCA1972 = rec as TaxDataRep.FCCA1972Row;
                    if (fishCCA1972.Seq == row)
                    {
                        break;
                    }
                }
            }
        }

        protected TaxDataRep.T2124P1Row T2124P1;
        protected TaxDataRep.T2124P2Row T2124P2;
        protected TaxDataRep.T2124P3Row T2124P3;
        protected TaxDataRep.T2124P4Row T2124P4;

        protected int row;
        
        protected TaxDataRep.T2124P1Row T2125Row1 { get {  return row1; } }

        protected bool IsBusiness
        {
            get
            {
                return row < COMMISSION;
            }
        }

        protected bool IsCommission
        {
            get
            {
                return (row >= COMMISSION) && (row < PROFESSIONAL);
            }
        }

        protected bool IsProfessional
        {
            get
            {
                return (row >= PROFESSIONAL) && (row < FISHING);
            }
        }

        protected bool IsFishing
        {
            get
            {
                // The upper bound 24 closes the fishing block. A Seq of 24 or more matches none of
                // the four kind properties.
                return (row >= FISHING) && (row < 18 + 6);
            }
        }

        /// <summary>
        /// Reads the class entered in CCA column i (field A1i) and passes it to the class-based
        /// overload.
        /// </summary>
        private bool Is50PercentApply(int i, double amount)
        {
            double cls = toDbl(row3["A1" + i]);
            return Is50PercentApply(cls, amount);
        }


        /// <summary>
        /// Returns false only when the class truncates to 52, so class 52 columns get no half
        /// reduction in ProcessForm. Every other class, including fractional and unlisted ones,
        /// returns true.
        /// </summary>
        protected bool Is50PercentApply(double cls, double amount)
        {
            int cc = (int)cls;
            
            if (cc == 52)
            {
                return (false);
            }
            else
            {
                return (true);
            }
        }

        /// <summary>
        /// Returns the rate in percent written to column A8. The fractional classes 10.1, 43.1,
        /// 43.2 and 8.1 are matched first with DblEqual because the switch truncates to an integer.
        /// Any other value is truncated, so 43.7 is treated as 43 and gets 30. Classes missing from
        /// the switch, such as 15, return 0, which gives an allowance of 0.
        /// </summary>
        protected double percentForClass(double classNumber)
        {

            if ( DblEqual(classNumber,10.1 ) || DblEqual(classNumber, 43.1))
            {
                return (30.0);
            }
            else if (DblEqual(classNumber, 43.2))
            {
                return (50.0);
            }
            else if (DblEqual(classNumber, 8.1))
            {
                return 33.333;
            }
            else
            {
                switch ((int)classNumber)
                {
                    case 1: return (4.0);
                    case 2:
                    case 4: return (6.0);
                    case 3:
                    case 26: return (5);
                    case 5:
                    case 6: return (10);
                    case 7: return (15);
                    case 8: return (20);
                    case 9:
                    case 39:
                    case 41:
                    case 44: return (25);
                    case 10:
                    case 28:
                    case 38:
                    case 40:
                    case 43:
                    case 46: return (30);
                    case 11: return (35);
                    case 12:
                    case 13:
                    case 14:
                    case 23:
                    case 25:
                    case 27:
                    case 34:
                    case 52: return (100);
                    case 16: return (40);
                    case 17: return (8);
                    case 18: return (60);
                    case 20: return (20);
                    case 21:
                    case 22:
                    case 29:
                    case 53: return (50);
                    case 50: return (55);
                    case 30: return (40);
                    case 31: return (5);
                    case 32: return (10);
                    case 42: return (12);
                    case 33:
                    case 37: return (15);
                    case 35: return (7);
                    case 45: return (45);
                    default: return (0);
                }
            }

        }

        /// <summary>
        /// Fishing statements are checked against the fishing code set and all others against the
        /// business/professional set. NetfileErrors applies this to the IC field.
        /// </summary>
        private bool validCode(string codeStr)
        {
            if (IsFishing)
            {
                return ValidFishingCode(codeStr);
            }
            else
            {
                return ValidBusProfCode(codeStr);
            }
        }

        /// <summary>
        /// Adds into A3 of the given column every net amount from charts B and C whose class field
        /// equals cls. Chart B has six rows (class B1x, net B5x) and chart C has four (C1x, C5x),
        /// so ProcessForm must compute the B5x and C5x nets before calling this. Example: if B11
        /// and C13 are both class 8 with nets 500 and 200, the class 8 column gets A3 = 700.
        /// </summary>
        private void InitCCAAdditions(double cls, int ccaRowIdx)
        {
            double tmp = 0;

            // 10%
            if (row3.B11 == cls)
            {
                tmp += row3.B51;
            }
            if (row3.B12 == cls)
            {
                tmp += row3.B52;
            }
            if (row3.B13 == cls)
            {
                tmp += row3.B53;
            }
            if (row3.B14 == cls)
            {
                tmp += row3.B54;
            }
            if (row3.B15 == cls)
            {
                tmp += row3.B55;
            }
            if (row3.B16 == cls)
            {
                tmp += row3.B56;
            }
            // 30%
            if (row3.C11 == cls)
            {
                tmp += row3.C51;
            }
            if (row3.C12 == cls)
            {
                tmp += row3.C52;
            }
            if (row3.C13 == cls)
            {
                tmp += row3.C53;
            }
            if (row3.C14 == cls)
            {
                tmp += row3.C54;
            }

            // Written even when no row matched, so a column's A3 is reset to 0 each time its class
            // is processed.
            row3["A3" + ccaRowIdx] = tmp;
        }


        /// <summary>
        /// Uses the same pattern for dispositions. Nets D51–D53 and E51–E53 whose class fields D1x
        /// or E1x equal cls are added into A4 of the column, and A4 becomes 0 when none match.
        /// </summary>
        private void InitCCADispositions(double cls, int ccaRowIdx)
        {
            double tmp = 0;

            if (row3.D11 == cls)
            {
                tmp += row3.D51;
            }
            if (row3.D12 == cls)
            {
                tmp += row3.D52;
            }
            if (row3.D13 == cls)
            {
                tmp += row3.D53;
            }

            if (row3.E11 == cls)
            {
                tmp += row3.E51;
            }
            if (row3.E12 == cls)
            {
                tmp += row3.E52;
            }
            if (row3.E13 == cls)
            {
                tmp += row3.E53;
            }

            row3["A4" + ccaRowIdx] = tmp;
        }

        // handle first form on screen (the motor vihecle)
        private void MotorVehicle()
        {
            double tmp = 0;

            // Vehicle 1: Lbb1 is the product Lbi1 × Lbii1, and LbT1 is Lba1 capped at that
            // product. The capped value becomes La41. Example: Lba1 900, Lbi1 12 and Lbii1 50 give
            // Lbb1 600 and La41 600.
            row4.Lbb1 = row4.Lbi1 * row4.Lbii1;
            row4.LbT1 = row4.Lba1;
            if (row4.LbT1 > row4.Lbb1)
            {
                row4.LbT1 = row4.Lbb1;
            }
            row4.La41 = row4.LbT1;

            // Applies the same cap to the second vehicle, into La42.
            row4.Lbb2 = row4.Lbi2 * row4.Lbii2;
            row4.LbT2 = row4.Lba2;
            if (row4.LbT2 > row4.Lbb2)
            {
                row4.LbT2 = row4.Lbb2;
            }
            row4.La42 = row4.LbT2;

            // Lc51 takes 85% of Lci1. Lc61 is Lcii1 − Lc21, capped at Lc71 to give La81. Example:
            // Lcii1 5,000, Lc21 1,000 and Lc71 3,000 give Lc61 4,000 and La81 3,000.
            row4.Lc51 = row4.Lci1 * 0.85;

            row4.Lc61 = row4.Lcii1 - row4.Lc21;
            row4.LcT1 = row4.Lc61;
            if (row4.LcT1 > row4.Lc71)
            {
                row4.LcT1 = row4.Lc71;
            }
            row4.La81 = row4.LcT1;

            // Repeats the same steps for the second vehicle, into Lc52, Lc62 and La82.
            row4.Lc52 = row4.Lci2 * 0.85;
            row4.Lc62 = row4.Lcii2 - row4.Lc22;
            row4.LcT2 = row4.Lc62;
            if (row4.LcT2 > row4.Lc72)
            {
                row4.LcT2 = row4.Lc72;
            }
            row4.La82 = row4.LcT2;

            tmp = 0;
            // Sums La31 through La101 (j from 3 to 10 builds names such as La31 and La101). The
            // range includes La41 and La81 set above, so those caps must run first.
            for (int j= 3; j<11;j++)
            {
                tmp += toDbl(row4["La" + j + "1"]);
            }
            row4.La111 = tmp;

            // The ratio La11 / La21, capped at 1 and left at 0 when La21 is zero, scales the
            // vehicle-1 total. Example: La11 15,000, La21 20,000 and La111 8,000 give a ratio of
            // 0.75 and La121 of 6,000. La151 then adds La131 and La141.
            tmp = 0;
            if (Nzero(row4.La21))
            {
                tmp = ((double)row4.La11 / (double)row4.La21);
                if (tmp > 1)
                {
                    tmp = 1;
                }
            }

            row4.La121 = row4.La111 * tmp;
            row4.La151 = row4.La121 + row4.La131 + row4.La141;

            // Repeats the sum and the ratio for vehicle 2, using the fields that end in 2.
            tmp = 0;
            for (int j = 3; j < 11; j++)
            {
                tmp += toDbl(row4["La" + j + "2"]);
            }
            row4.La112 = tmp;

            tmp = 0;
            if (Nzero(row4.La22))
            {
                tmp = ((double)row4.La12 / (double)row4.La22);
                if (tmp > 1)
                {
                    tmp = 1;
                }
            }

            row4.La122 = row4.La112 * tmp;
            row4.La152 = row4.La122 + row4.La132 + row4.La142;

            // The two vehicle totals become row1.L9281, which every expense routine sums. For that
            // reason ProcessForm calls MotorVehicle before the expense routines.
            row4.LaT = row4.La151 + row4.La152;
            row1.L9281 = row4.LaT;
        }


        protected double HeatElec
        {
            get
            {
                // Sum of the row2 Heat and Elec fields.
                return row2.Heat + row2.Elec;
            }
        }

        /// <summary>
        /// Ratio of Sub2 to Pers, or 1 when either is zero. Example: Sub2 1,200 and Pers 4,800 give
        /// 0.25.
        /// </summary>
        protected double HomePerc
        {
            get
            {
                if (Nzero(row2.Sub2) && Nzero(row2.Pers))
                {
                    return (row2.Sub2 / row2.Pers);
                }
                else
                {
                    return (1);
                }
            }
        }

        /// <summary>
        /// Computes L9945 from row2. Sub1 sums the seven expense fields, Sub2 applies Sub to Sub1
        /// and Pers, and Sub3 adds Capit and Carried. Total is Sub3 capped at Lj, with Lj floored
        /// at zero, so Lj must already be set by ProcessForm. Example: Sub3 3,000 with Lj 2,000
        /// gives Total 2,000; with Lj −500, Ninc is 0 and so is Total.
        /// </summary>
        private void BusinessUseOfHome()
        {
            row2.Sub1 = row2.Heat + row2.Elec + row2.Ins + row2.Maint + row2.Morg + row2.Prop + row2.Other;

            row2.Sub2 = Sub(row2.Sub1, row2.Pers);

            row2.Sub3 = row2.Sub2 + row2.Capit + row2.Carried;

            if (row2.Lj < 0)
            {
                row2.Ninc = 0;
            }
            else
            {
                row2.Ninc = row2.Lj;
            }

            row2.BusUse = Sub(row2.Sub3, row2.Ninc);

            if (row2.Sub3 < row2.Ninc)
            {
                row2.Total = row2.Sub3;
            }
            else
            {
                row2.Total = row2.Ninc;
            }
            row2.L9945 = row2.Total;
        }

        private double toDbl(object obj)
        {
            try
            {
                return (Convert.ToDouble(obj));
            }
            catch (Exception)
            {
                return (0);
            }
        }

        // T2124 Chart on page 1
        private void DoBusinessIncome()
        {
            // Clears the professional-side fields (OIncP1, OIncP2, LD, the LE and LF parts, Ldii,
            // Ldiii and L8000P) before the business chain runs. OInc1 also starts at 0.
            row1.OInc1 = 0;

            row1.OIncP1 = 0;
            row1.OIncP2 = 0;
            row1.LD = 0;
            row1.LE1 = 0;
            row1.LE2 = 0;
            row1.Ldii = 0;
            row1.Ldiii = 0;
            row1.LE = 0;
            row1.LF1 = 0;
            row1.LF2 = 0;
            row1.L8000P = 0;
            row1.LF = 0;


            // Only the first commission statement (Seq 6) pulls UserT4A Line20, and only the first
            // business statement (Seq 0) pulls Line48. Every other statement in these blocks keeps
            // OInc1 at 0.
            if ( IsCommission )
            {
                if (row == COMMISSION)
                {
                    row1.OInc1 = GetMultiValue("UserT4A", "Line20");
                }
            }
            else if ( IsBusiness && row == BUSINESS)
            {
                row1.OInc1 = GetMultiValue("UserT4A", "Line48");
            }

            // The chain is La = OInc1 + OInc2, Lc1 = Sub(La, Lb), L8000 = Lc1 + Lciv, and L8299 =
            // L8000 + L8290 + L8230_2. Example: OInc1 10,000, OInc2 2,000, Lb 1,000 with Sub
            // giving 11,000, Lciv 0, L8290 300 and both L8230 parts 0 give L8000 11,000 and L8299
            // 11,300.
            row1.La = row1.OInc1 + row1.OInc2;

            row1.Lb = row1.Lb1 + row1.Lb2;
            row1.Lc1 = Sub(row1.La, row1.Lb);

            row1.Lciv = Sub(row1.Lcii, row1.Lciii);

            row1.L8000 = row1.Lc1 + row1.Lciv;
            row1.L8000B = row1.L8000;

            row1.L8230_2 = row1.L8230 + row1.L8230_1;
            row1.LH = row1.L8290 + row1.L8230_2;

            row1.L8299 = row1.LH + row1.L8000;
            // L8450T sums the five inputs from 8300 to 8450. L8518 is Sub of L8450T and L8500.
            // L8519 = L8299 − L8518 is the figure DoBusinessExpense subtracts expenses from.
            row1.L8450T = row1.L8300 + row1.L8320 + row1.L8360 + row1.L8340 + row1.L8450;

            row1.L8518 = Sub(row1.L8450T, row1.L8500);
            row1.L8519 = row1.L8299 - row1.L8518;
        }

        private void DoProfessionalIncome()
        {

            // Clears the business-side inputs OInc1, OInc2, La, L8000B, Lcii and Lciii before the
            // professional chain.
            row1.OInc1 = row1.OInc2 = 0;
            row1.La = 0;
            row1.L8000B = 0;
            row1.Lcii = 0;
            row1.Lciii = 0;

            // Only Seq 12 pulls UserT4A Line48P into OIncP1. Other professional statements keep
            // the OIncP1 they already hold.
            if (row == PROFESSIONAL)
            {
                row1.OIncP1 = GetMultiValue("UserT4A", "Line48P");
            }

            // LF1 = (OIncP1 + OIncP2) − (LE1 + LE2), and L8000 = LF1 + LF2 + (Ldii − Ldiii). A
            // negative result sets both L8000 and L8000P to 0. Example: LF1 −500 with LF2 and Ldiv
            // at 0 leaves L8000 at 0, so L8299 equals LH alone.
            row1.LD = row1.OIncP1 + row1.OIncP2;
            row1.LE = row1.LE1 + row1.LE2;
            row1.LF1 = row1.LD - row1.LE;

            row1.Ldiv = row1.Ldii - row1.Ldiii;

            row1.L8000 = row1.LF1 + row1.LF2 + row1.Ldiv;
            row1.L8000P = row1.L8000;
            if (row1.L8000 < 0)
            {
                row1.L8000 = row1.L8000P = 0;
            }

            row1.L8230_2 = row1.L8230 + row1.L8230_1;
            row1.LH = row1.L8290 + row1.L8230_2;

            row1.L8299 = row1.LH + row1.L8000;
        }

        private void DoFishingIncome()
        {
            // Only the first fishing statement (Seq 18) adds UserT4F Line14 and T4 Line78 into
            // OInc1, and later fishing statements set OInc1 to 0. L8299 is the sum of the eight
            // fishing income fields, which include OInc.
            if (row == FISHING)
            {
                row1.OInc1 = GetMultiValue("UserT4F", "Line14") + GetMultiValue("T4", "Line78");
            }
            else
            {
                row1.OInc1 = 0;
            }

            row1.OInc = row1.OInc1 + row1.OInc2;

            row1.L8299 = row1.FishPr + row1.OMarPr + row1.Grant + row1.Subs + row1.Comp + row1.OInc + row1.Sharinc1 + row1.Sharinc2;
        }

        private void DoBusinessExpense()
        {
            // L9270T sums twenty expense fields, including L9281 from MotorVehicle. L9368 then
            // adds L9935 and L9936, and L9936 is set from the CCA total before this method runs.
            row1.L9270T =
                row1.L8521 + row1.L8590 + row1.L8760 + row1.L9275 + row1.L9224 + row1.L8690 + row1.L8710 + row1.L8960 +
                row1.L8871 + row1.L8523 + row1.L9281 + row1.L8810 + row1.L8811 + row1.L8860 + row1.L9180 + row1.L8910 +
                row1.L9060 + row1.L9200 + row1.L9220 + row1.L9270;


            row1.L9368 = row1.L9270T + row1.L9935 + row1.L9936;
            // The net starts from L8519, so DoBusinessIncome must run first.
            row1.L9369 = row1.L8519 - row1.L9368;

            // L9369N is the value exported for code 9369. Any L9369 whose integer part is 0, that
            // is from −0.99 to 0.99, becomes 1; otherwise L9369 is copied. Example: 0.4 gives 1,
            // and −2.5 gives −2.5.
            if ((int)row1.L9369 == 0)
            {
                row1.L9369N = 1;
            }
            else
            {
                row1.L9369N = row1.L9369;
            }

            // L8299I keeps a copy of the gross L8299, and L8299K keeps a copy of L8519.
            row1.L8299I = row1.L8299;

            row1.L8299K = row1.L8519;

        }

        /// <summary>
        /// Sums the same twenty expense fields as the business routine but nets L9369 against
        /// L8299, because professional statements have no L8519 step. L8299I stays 0 and L8299K
        /// copies L8299.
        /// </summary>
        private void DoProfessionalExpense()
        {
            row1.L8299I = 0;

            row1.L9270T =
                row1.L8521 + row1.L8590 + row1.L8760 + row1.L9275 + row1.L9224 + row1.L8690 + row1.L8710 + row1.L8960 +
                row1.L8871 + row1.L8523 + row1.L9281 + row1.L8810 + row1.L8811 + row1.L8860 + row1.L9180 + row1.L8910 +
                row1.L9060 + row1.L9200 + row1.L9220 + row1.L9270;

            row1.L9368 = row1.L9270T + row1.L9935 + row1.L9936;
            row1.L9369 = row1.L8299 - row1.L9368;

            if ((int)row1.L9369 == 0)
            {
                row1.L9369N = 1;
            }
            else
            {
                row1.L9369N = row1.L9369;
            }

            row1.L8299I = 0;

            row1.L8299K = row1.L8299;
        }

        private void DoFishingExpense()
        {
            // RTot adds the three repair fields, and L8963 is that total less RIns. L8963 must be
            // set first because it is one of the fifteen fields summed into L9270T. L9369 and
            // L9369N follow the same rules as for the other kinds.
            row1.RTot = row1.Rboat + row1.REng + row1.RElec;

            row1.L8963 = row1.RTot - row1.RIns;

            row1.L9270T = row1.L9138 + row1.L9062 + row1.L9224 + row1.L9136 +

                row1.L8690 + row1.L8710 + row1.L8523 + row1.L8760 + row1.L9281 + row1.L8810 + row1.L9137 + row1.L8860 +
                row1.L9060 + row1.L8963 + row1.L9270;

            row1.L9368 = row1.L9270T + row1.L9935 + row1.L9936;
            row1.L9369 = row1.L8299 - row1.L9368;

            if ((int)row1.L9369 == 0)
            {
                row1.L9369N = 1;
            }
            else
            {
                row1.L9369N = row1.L9369;
            }
        }
        
        #region Main Processing Logic

        /// <summary>
        /// Recomputes the whole statement in a fixed order and returns "UserIncome", or "" when a
        /// date fails. The CCA chart fills L9936, MotorVehicle fills L9281, the income routine
        /// fills L8299 and L8519, and the expense routine combines them into L9369. Part 2 then
        /// derives Lj before BusinessUseOfHome reads it. The Set*Fields call for the statement's
        /// kind runs near the end, just before the partner shares.
        /// </summary>
        public override string  ProcessForm()
        {

            // Handle invalid dates
            string tmp = GetString(row1, "Fdate");

            // A date must be empty or exactly eight characters. Anything else, such as seven
            // digits, reports DateNotValid, clears that date and returns before any calculation,
            // so the computed fields keep their previous values.
            if ( tmp.Length != 8  &&  tmp.Length != 0 )
            {
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
                row1.Fdate = "";
                return "";
            }

            tmp = GetString(row1, "Tdate");
            
            if ( tmp.Length != 8 && tmp.Length != 0)
            {
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
                row1.Tdate = "";
                return ("");
            }

            // Business and commission statements must have Part1 marked, and professional ones
            // Part2. A wrong box reports an error and resets both marks as the constructor does,
            // and processing then continues.
            if ( IsBusiness || IsCommission )
            {
                if ( IsChecked(row1, "Part2") )
                {
                    engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.UseT2125Professional);
                    row1.Part1 = "Yes";
                    row1.Part2 = "###";
                }
            }
            else if ( IsProfessional && IsChecked(row1, "Part1") )
            {
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.UseT2125Business);
                row1.Part2 = "Yes";
                row1.Part1 = "###";
            }

            // An ownership percent above 100 is reported and reset to 0. Part 2 below treats 0 as
            // owning the whole amount.
            if (row1.perc > 100)
            {
                engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.InvaliPerValue, CCRAForm);
                row1.perc = 0;
            }

            #region handle SINs
            // SIN is copied from userInfo only while the name is missing or empty. The name is
            // rebuilt from userInfo's first and last names on every run, with a space between
            // them, so it is never empty afterwards.
            if (row1.IsnameNull() || row1.name.Length == 0)
            {
                row1.SIN = 0;
                row1.SIN = userInfo.SIN;
            }
            row1.name = GetString(userInfo, "FirstName") + " " + GetString(userInfo, "LastName");
            #endregion handle SINs


            // CCA calculations
            row3.B51 = Sub(row3.B31, row3.B41);
            // Each chart row's net in column 5 is Sub of its column 3 and column 4 amounts. Chart
            // B's six rows total into L9925, C's four into L9927, D's three into L9926 and E's
            // three into L9928. These nets must exist before the class loop below, which regroups
            // them by class.
            row3.B52 = Sub(row3.B32, row3.B42);
            row3.B53 = Sub(row3.B33, row3.B43);
            row3.B54 = Sub(row3.B34, row3.B44);
            row3.B55 = Sub(row3.B35, row3.B45);
            row3.B56 = Sub(row3.B36, row3.B46);
            row3.L9925 = row3.B51 + row3.B52 + row3.B53 + row3.B54 + row3.B55 + row3.B56;


            row3.C51 = Sub(row3.C31, row3.C41);
            row3.C52 = Sub(row3.C32, row3.C42);
            row3.C53 = Sub(row3.C33, row3.C43);
            row3.C54 = Sub(row3.C34, row3.C44);
            row3.L9927 = row3.C51 + row3.C52 + row3.C53 + row3.C54;

            row3.D51 = Sub(row3.D31, row3.D41);
            row3.D52 = Sub(row3.D32, row3.D42);
            row3.D53 = Sub(row3.D33, row3.D43);
            row3.L9926 = row3.D51 + row3.D52 + row3.D53;

            row3.E51 = Sub(row3.E31, row3.E41);
            row3.E52 = Sub(row3.E32, row3.E42);
            row3.E53 = Sub(row3.E33, row3.E43);
            row3.L9928 = row3.E51 + row3.E52 + row3.E53;

            // One flag per ClsNumbers entry, set when a column first claims that class. A later
            // column with the same class counts as a duplicate.
            bool[] clEntered = new bool[ ClsNumbers.Length];

            for (int i = 0; i < ClsNumbers.Length; i++)
            {
                clEntered[i] = false;
            }

            double toCheck ;

            // For each of the ten columns, A8 is cleared. A nonzero class that exactly matches a
            // ClsNumbers entry then gets its additions, dispositions and rate filled. A class that
            // matches no entry keeps A8 at 0, so its allowance computes as 0.
            for (int i = 1; i <= CCA_AREA_COL_CNT; i++)
            {
                // Form 2125
                toCheck = toDbl(row3["A1" + i]);
                row3["A8" + i] = 0;
                if (Nzero(toCheck))
                {
                    for (int j = 0; j < ClsNumbers.Length; j++)
                    {

                        // Example: columns 1 and 4 are both class 8. Column 1 claims the flag and
                        // is filled. Column 4 reaches the else branch, which reports CCA_CLASS_DUP
                        // with "8", sets its class field to 0 and stops the inner loop.
                        if (!clEntered[j] && (toCheck == ClsNumbers[j]))
                        {
                            clEntered[j] = true;
                            InitCCAAdditions(toCheck, i);
                            InitCCADispositions(toCheck, i);
                            row3["A8" + i] = percentForClass(toCheck);
                        }
                        else if (clEntered[j] && (toCheck == ClsNumbers[j]))
                        {
                            engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.CCA_CLASS_DUP, Convert.ToString(toCheck));
                            row3["A1" + i] = 0;
                            break;
                        }

                    }
                }
            }

            // For each column, A5 = A2 + A3 − A4; A6 is half of Sub(A3, A4) unless the class is
            // 52; A7 = Sub(A5, A6); and the allowance is A7 × A8 / 100. Example: class 8 at rate
            // 20 with A2 10,000, A3 2,000 and A4 0 gives A5 12,000, A6 1,000, A7 11,000, an
            // allowance of 2,200 and A10 of 9,800.
            for (int i = 1; i <= CCA_AREA_COL_CNT; i++)
            {
                double couple = toDbl(row3["A2" + i]);
                double additions = toDbl(row3["A3" + i]);
                double disp = toDbl(row3["A4" + i]);
                row3["A5" + i] = couple + additions - disp;
                double calc50 = Sub(additions, disp);

                // Select class if any amounts were entered then check if 50% of the net amount shoud be used

                if (Is50PercentApply(i, calc50))
                {
                    row3["A6" + i] = calc50 / 2;
                }
                else
                {
                    row3["A6" + i] = 0;
                }


                row3["A7" + i] = Sub(toDbl(row3["A5" + i]), toDbl(row3["A6" + i]));
                double calc = ((toDbl(row3["A7" + i]) * toDbl(row3["A8" + i])) / 100);

                // Without the A9Over override, A9 is set to the computed allowance. It is written
                // only when it differs, with EnableInMemDbNotification forced on for the write,
                // and the previous setting is restored afterwards.
                if ( !IsChecked( row3, "A9Over" ) )
                {
                    bool updtOn = engMgr.EnableInMemDbNotification;
               
                    engMgr.EnableInMemDbNotification = true;
                    if ( !DblEqual(row3["A9" + i], calc ) )
                    {
                        row3["A9" + i] = calc;
                    }

                    engMgr.EnableInMemDbNotification = updtOn;
                }


                // With or without the override, A9 never stays above the computed allowance: a
                // user entry of 3,000 against 2,200 is cut to 2,200, while 1,500 is kept. A10 is
                // then A5 less the final A9.
                if (calc < toDbl(row3["A9" + i]))
                {
                    row3["A9" + i] = calc;
                }
                row3["A10" + i] = toDbl(row3["A5" + i]) - toDbl(row3["A9" + i]);
            }

                // A9T totals the ten A9 values. Plus any fishing amount, it becomes L9936 below.
                double total = 0;
                for (int i = 1; i <= CCA_AREA_COL_CNT; i++)
                {
                    total += toDbl(row3["A9" + i]);
                }

                // The column total replaces A9T unless A9T is overridden. When it is overridden,
                // A9T is only replaced if the total falls below it.
                if (  !IsChecked(row3, "A9TOver") && !DblEqual(row3.A9T, total) )
                {
                    bool updtOn = engMgr.EnableInMemDbNotification;
               
                    engMgr.EnableInMemDbNotification = true;

                    if (!DblEqual(row3.A9T, total))
                    {
                        row3.A9T = total;
                    }

                    engMgr.EnableInMemDbNotification = updtOn;

                } else if (DblLess(total, row3.A9T))
                {
                    row3.A9T = total;
                }

            // sub5031x stays 0 unless a fishing statement has its FCCA1972 row.
            double sub5031x = 0; /* sum of 50% rule for line 3x on chart1 (A,B,C,D,E)*/

            if ((fishCCA1972 != null) && IsFishing)
            {
                // Line51 and Line52 are percentages: Line61 = Line41 × Line51 / 100, and Line62 is
                // computed the same way. Line6T sums them, and Line71 and Line72 hold Sub of each
                // base and its share. Example: Line41 10,000 with Line51 10 gives Line61 1,000.
                double ratio1 = (fishCCA1972.Line51) / 100;
                double ratio2 = (fishCCA1972.Line52) / 100;

                fishCCA1972.Line61 = fishCCA1972.Line41 * ratio1;
                fishCCA1972.Line62 = fishCCA1972.Line42 * ratio2;
                fishCCA1972.Line6T = fishCCA1972.Line61 + fishCCA1972.Line62;
                fishCCA1972.Line71 = Sub(fishCCA1972.Line41, fishCCA1972.Line61);
                fishCCA1972.Line72 = Sub(fishCCA1972.Line42, fishCCA1972.Line62);

                // add fishing CCA to depreciation logic
                sub5031x = fishCCA1972.Line6T;
            }
            // L9936 must be set here, before the expense routines, because each of them adds it
            // into L9368.
            row1.L9936 = row3.A9T + sub5031x;

            // The three income routines are mutually exclusive by Seq range.
            if (IsBusiness || IsCommission)             // Type T2124(I) - form 3
            {
                DoBusinessIncome( );
            }
            else if(IsProfessional )                   // Type T2124(P1) - form 3
            {
                DoProfessionalIncome( );
            }
            else if (IsFishing)                 // Type T2124(S1) - form 3
            {
                DoFishingIncome( );
            }

            // MotorVehicle runs for every kind and sits between income and expense, so L9281 is
            // current when the expense routines sum it.
            MotorVehicle( );     // Form 4

            if (IsBusiness || IsCommission)          // Type T2124(I) - form 3-4
            {
                DoBusinessExpense( );
            }
            else if (IsProfessional)               // Type T2124(P1) - form 3
            {
                DoProfessionalExpense( );
            }
            else if (IsFishing)                     // Type T2124(S1)   - form 3
            {
                DoFishingExpense( );
            }

            // In Part 2, Lg is the net L9369, and Lh is its share at row1.perc percent, or all of
            // it when perc is 0. Example: Lg 10,000 with perc 40 gives Lh 4,000. Lh1 adds L9974,
            // L9943 totals the five Li fields, and Lj = Lh1 − L9943 caps the home deduction.
            row2.Lg = row1.L9369;

            if (row1.perc == 0)
            {
                row2.Lh = row2.Lg;
            }
            else
            {
                row2.Lh = row2.Lg * row1.perc / 100;
            }

            row2.Lh1 = row2.Lh + row2.L9974;

            row2.LiT = row2.Li1 + row2.Li2 + row2.Li3 + row2.Li4 + row2.Li5;
            row2.L9943 = row2.LiT;

            row2.Lj = row2.Lh1 - row2.L9943;

            // Needs Lj from the line above. It sets L9945, which the next line subtracts to give
            // L9946.
            BusinessUseOfHome( );

            row2.L9946 = row2.Lj - row2.L9945;

            // L8299N is the exported gross. It becomes 1 when L9946 has a nonzero dollar amount
            // but L8299 does not; otherwise it copies L8299.
            if (NzeroDol(row2.L9946) && ZeroDol(row1.L8299))
            {
                row1.L8299N = 1;
            }
            else
            {
                row1.L8299N = row1.L8299;
            }

            // Fills the row4 fiscal-period lines from L9946 before L9946N is settled.
            HandleFiscalYearChange(row2.L9946);

            // L9946N applies the same rule the other way: a zero net with a nonzero gross exports
            // 1.
            if (ZeroDol(row2.L9946) && NzeroDol(row1.L8299))
            {
                row2.L9946N = 1;
            }
            else
            {
                row2.L9946N = row2.L9946;
            }

            // The two amount should be either zero or non-zero at the same time
            if ( !Zero(row1.L8299) || !Zero(row2.L9946) )
            {
                // In that case, whichever of the two has a zero dollar amount exports 1, so the
                // exported values for 8299 and 9946 are both nonzero.
                if ( ZeroDol(row1.L8299))
                {
                    row1.L8299N = 1;
                }

                if ( ZeroDol(row2.L9946))
                {
                    row2.L9946N = 1;
                }
            }

            // The kind-specific Set*Fields call runs after all lines of the statement are final.
            if (IsBusiness)
            {
                SetBusinessFields();
            }
            else if (IsCommission)
            {
                SetCommisionFields();
            }
            else if (IsProfessional )
            {
                SetProfessionalFields();
            }
            else if (IsFishing)
            {
                SetFishingFields();
            }


            // Each of the first three partners' shares is L9369 times that partner's percent
            // divided by 100. Example: L9369 8,000 with P1per 25 gives P1shr 2,000.
            row2.P1shr = row1.L9369  * row2.P1per / 100;
            row2.P2shr = row1.L9369 * row2.P2per / 100;
            row2.P3shr = row1.L9369 * row2.P3per / 100;

            return ("UserIncome");
        }

        /// <summary>
        /// Fills the row4 fiscal-period section from the net L9946. Both dates must be
        /// eight-character strings, read as a four-digit year, a two-digit month and a two-digit
        /// day. With Elec1 checked, LineG prorates L9946 over the days from the fiscal end to 31
        /// December of TAX_YEAR. With Elec2 checked, LineC and LineE come from LineA, LineB and
        /// LineD.
        /// </summary>
        private void HandleFiscalYearChange(double l9946)
        {
            // Handle fiscal year if not 365 days
            string fDate = GetString(row1, "Fdate") ;
            string tDate = GetString(row1, "Tdate");

            // LineG and LineF start at 0 and at L9946, so later steps always see set values.
            row4.LineG = 0;
            row4.LineF = l9946;

            // Prepare the NetFile record for T2124
            if (!row1.Isbn1Null() && !row1.Isbn2Null() && !row1.Isbn3Null())
            {
                // The business number is joined from its three parts only when none of them is
                // null; otherwise BN keeps its earlier value.
                row4.BN = row1.bn1 + row1.bn2 + row1.bn3;
            }

            bool part4calculated = false;

            if (fDate.Length == 8 && tDate.Length == 8 && IsChecked(row4, "Elec1"))
            {
                int fYear = -1, fMonth = -1, fDay = -1;
                int tYear = -1, tMonth = -1, tDay = -1;

                try
                {
                    fYear = Convert.ToInt32(fDate.Substring(0, 4));
                    fMonth = Convert.ToInt32(fDate.Substring(4, 2));
                    fDay = Convert.ToInt32(fDate.Substring(6, 2));

                    tYear = Convert.ToInt32(tDate.Substring(0, 4));
                    tMonth = Convert.ToInt32(tDate.Substring(4, 2));
                    tDay = Convert.ToInt32(tDate.Substring(6, 2));

                    DateTime fiscalDate = new DateTime(fYear, fMonth, fDay);
                    DateTime fiscalEnd = new DateTime(tYear, tMonth, tDay);
                    DateTime taxStart = new DateTime(TaxEngineManager.TAX_YEAR, 1, 1);
                    DateTime taxEnd = new DateTime(TaxEngineManager.TAX_YEAR, 12, 31);
                    // Proration applies only when the fiscal period ends before the tax year's
                    // end. Example: 1 January to 30 September of a non-leap year spans 273 days,
                    // counting both ends. With 92 days left to 31 December, the ratio is 92 / 273
                    // ≈ 0.337, and LineG is DolMultiply of L9946 and that ratio, floored at 0.
                    if (fiscalEnd < taxEnd)
                    {
                        int diynNumber = TaxFormProcessor.NumberOfDaysInYear;
                        diynNumber = (int)(fiscalEnd - fiscalDate).TotalDays + 1;

                        TimeSpan remainingtDays = (taxEnd - fiscalEnd);


                        double remainingRatio = (int)remainingtDays.TotalDays / (double)diynNumber;

                        row4.LineG = DolMultiply(l9946 , remainingRatio);

                        if (row4.LineG < 0)
                        {
                            row4.LineG = 0;
                        }



                    }
                    else
                    {
                        row4.LineI = 0;
                    }
                }
                catch (Exception)
                {

                }

                // Reached even after a parse failure, such as month 13, in which case LineG is
                // still 0 and LineH equals L9946. LineJ subtracts LineI, which this branch zeroes
                // only when the period does not end early.
                row4.LineF = l9946;

                row4.LineH = row4.LineG + row4.LineF;

                row4.LineJ = row4.LineH - row4.LineI;

                part4calculated = true;
            }
            else
            {
                // Without Elec1 or two eight-character dates, the LineF to LineJ lines are zeroed.
                row4.LineI = 0;
                row4.LineF = 0;
                row4.LineH = 0;
                row4.LineJ = 0;
            }

            // Elec2 path: LineC = LineA + LineB and LineE = LineC − LineD. Without it, both are
            // zeroed.
            if ( fDate.Length == 8 && tDate.Length == 8 && IsChecked(row4, "Elec2"))
            {
                row4.LineC = row4.LineA + row4.LineB;

                row4.LineE = row4.LineC - row4.LineD;

                part4calculated = true;
            }
            else
            {
                row4.LineC = 0;
                row4.LineE = 0;
            }

            // Result is LineE + LineJ, or L9946 unchanged when neither box applies. Example: Elec1
            // only, with LineG 3,000, L9946 9,000 and LineI 0, gives 12,000.
            row4.Result = row4.LineE + row4.LineJ;

            if (!part4calculated)
            {
                row4.Result = l9946;
            }
        }
        #endregion Main Processing Logic

        #region NetFile Routines

        bool ValidNetfile()
        {
            // True when IC is exactly six characters and both dates are eight characters.
            return row1.IC.Length == 6 && row1.Fdate.Length == 8 && row1.Tdate.Length == 8;
        }

        /// <summary>
        /// Export identifier by kind: 2 for business and commission, 3 for professional and 4 for
        /// fishing. It is 0 when both L8299 and L9946 are zero or when the Seq fits no kind.
        /// HasSFDRecords, NetfileErrors and GenerateNetfileSFD all treat 0 as having nothing to
        /// file.
        /// </summary>
        private int SfdId
        {
            get
            {
                if (IsBusiness || IsCommission)
                {
                   if (!Zero(row1.L8299) || !Zero(row2.L9946))
                    {
                        return (2);
                    }
                }
                else if (IsProfessional)
                {
                    if (!Zero(row1.L8299) || !Zero(row2.L9946))
                    {
                        return (3);
                    }
                }
                else if (IsFishing)
                {
                    if (!Zero(row1.L8299) || !Zero(row2.L9946))
                    {
                        return (4);
                    }
                }

                return (0);
            }


        }
        public override bool HasSFDRecords { get { return SfdId != 0; } }
        #region Netfile 

        /// <summary>
        /// Collects validation messages for the Netfile export. It returns an empty collection when
        /// SfdId is 0, so statements with nothing to file are never checked. Every message is built
        /// with CCRAForm so it names its statement.
        /// </summary>
        protected override StringCollection NetfileErrors
        {
            get
            {
                StringCollection errors = new StringCollection();

                int id = SfdId;

                if (id == 0)
                {
                    return (errors);
                }

                // FiscalDateCheck receives both dates, the Last flag and the label, and adds any
                // date messages to errors.
                this.FiscalDateCheck(errors, GetString(row1, "Fdate"), GetString(row1, "Tdate"), IsChecked(row1, "Last"), CCRAForm);

                // An empty or rejected IC adds NAICS_Not_Valid with a guide title chosen by the
                // kind and by the TaxEngineNLS.IsFrensh flag.
                if (GetString(row1, "IC").Length == 0 || !validCode(row1.IC))
                {
                    string desc;
                    if (TaxEngineNLS.IsFrensh)
                    {
                      desc  = IsFishing ? "Guide d'imp�t suppl�mentaire des revenus de p�che" : "Guide d'imp�t suppl�mentaire des revenus d�entreprise ou de profession lib�rale";
                    }
                    else
                    {
                        desc = IsFishing ? "Fishing Supplementary Income Tax Guide" :"Business and Professional Supplementary Income Tax Guide";

                    }


                    errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.NAICS_Not_Valid, CCRAForm, desc));
                }

                // Fishing statements, whose label starts with T2121, skip the name and address
                // checks. The address checks stop at the first failure: an empty address or a
                // postal code that is not six characters, then ValidPostalCode, then
                // ValidPCForProv.
                if (!CCRAForm.StartsWith("T2121"))
                {
                    if (MakeValidName(GetString(row1, "Bname")).Length == 0)
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDBusinessNameMissing, CCRAForm));
                    }

                    if ((GetString(row1, "Baddr").Length == 0) || (GetString(row1, "PC").Length != 6))
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDAddressMissing, CCRAForm));
                    }
                    else if (ValidPostalCode(GetString(row1, "PC")) == false)
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDInvalidPostalCode, CCRAForm));
                   
                    }
                    else if (! ValidPCForProv( GetString(row1, "PC")) ) 
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDInvalidPCForProv, CCRAForm));
                    }
                    
                }

                string tmp;

                // A non-blank partnership number must be nine characters that Int32.TryParse
                // accepts, so 12345678A fails. A blank one passes.
                tmp = GetString(row1, "Pid").Trim();
                if (tmp.Length != 0)
                {
                    int ival = 0;

                    if ( tmp.Length != 9 || ! Int32.TryParse(tmp, out ival) )
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage1( MSGID.PartNumberError , CCRAForm));
                    }
                }

                // A non-blank tax shelter id must be eight characters and pass ValidPartNumber.
                tmp = GetString(row1, "TSid").Trim();
                if (tmp.Length != 0)
                {
                    if (tmp.Length != 8 || ! TaxFormProcessor.ValidPartNumber(tmp))
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage1( MSGID.TaxShelterNumberError , CCRAForm));
                    }
                }


                // total starts from the owner's percent and adds the five partner percents. A
                // named partner needs a last name. A partner percent of 100 or more, or a named
                // partner at 0, is an error. Example: an owner at 60 with partners at 30 and 20
                // totals 110 and adds TotPercError.
                double total = row1.perc;

                for (int i = 1; i <= 5; i++)
                {
                    string suffix = Convert.ToString(i);

                    string p1Name = "P" + suffix + "name";
                    string p1LName = "P" + suffix + "Lname";


                    if (!row2.IsNull(p1Name) && row2[p1Name].ToString().Length != 0)
                    {

                        if (row2.IsNull(p1LName) || row2[p1LName].ToString().Length == 0)
                        {
                            errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartNameError, CCRAForm));
                        }
                    }

                    double tmpPerc = ToDbl(row2["P" + suffix + "per"]);
                    total += tmpPerc;

                    int tmpPercInt = (int)tmpPerc;

                    if ((tmpPercInt >= 100) ||
                        ( tmpPercInt == 0 && !row2.IsNull(p1Name) && row2[p1Name].ToString().Length != 0  ))
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartPercError, CCRAForm));
                    }
                }

                if (total > 100)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.TotPercError, CCRAForm));
                }

                // On business and commission statements, L8500 may not exceed L8450T.
                if ( IsBusiness || IsCommission )
                {
                    if ( row1.L8500 > row1.L8450T)
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage1( MSGID.ClosInvNoOpenInv, CCRAForm));
                    }
                }

                // When La21 is nonzero, La11 may not exceed it. MotorVehicle caps that ratio at 1,
                // but this check still reports the entry.
                if ( Nzero( row4.La21 ) )
                {
                    if ( row4.La11 > row4.La21 )
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.T2125ChartA, CCRAForm));
                    }
                }

                return (errors);
            }

        }


        /// <summary>
        /// Passes the call on to the three-argument overload.
        /// </summary>
        public override  int GenerateNetfileSFD(StreamWriter outStream, bool isForMRQ, int segCount, int nextSFDId)
        {
            return GenerateNetfileSFD( outStream, segCount, nextSFDId);
        }



        /// <summary>
        /// Writes one SFD transaction for this statement and returns segCount plus the number of
        /// segments written. When SfdId is 0 it writes nothing and returns segCount unchanged.
        /// Every segment ends with a carriage return (character 13) and is followed by a segCount
        /// increment, so any added segment needs its own increment.
        /// </summary>
        public override int GenerateNetfileSFD(StreamWriter outStream, int segCount, int nextSFDId)
        {
            string inpStr;
            char newLine = Convert.ToChar(13);
            bool oldNotification;
            int id = SfdId;

            if (id == 0)
            {
                return (segCount);
            }

            // ProcessForm reruns with DisableNotification set to true, and the setting is restored
            // afterwards, so the exported lines match the current inputs.
            oldNotification = engMgr.DisableNotification;
            engMgr.DisableNotification = true;
            this.ProcessForm();
            engMgr.DisableNotification = oldNotification;

            string sfdId = Convert.ToString(nextSFDId);
            /********************  Netfile Transaction *****************/
            outStream.Write("TFS*1Z*SFD*55*" + sfdId + newLine);
            segCount++;

            // Form code
            outStream.Write("FGS*X2" + newLine);
            segCount++;

            // Business number
            string bn = GetString(row1, "bn1") + GetString(row1, "bn2") + GetString(row1, "bn3");
            // The business-number segment is written only when the three parts joined are
            // non-empty.
            if (bn.Length != 0)
            {
                outStream.Write("REF*GT*" + bn + newLine);
                segCount++;
            }

            outStream.Write("REF*IJ*" + row1.IC + newLine);
            segCount++;

            // Partnership number
            inpStr = GetString(row1, "Pid");
            // Optional ids are written only at their exact lengths, nine for Pid and eight for
            // TSid. Other lengths are dropped here, and NetfileErrors reports any that are
            // non-blank.
            if (inpStr.Length == 9)
            {
                outStream.Write("REF*M8*" + inpStr + newLine);
                segCount++;
            }

            // Tax shelter number
            inpStr = GetString(row1, "TSid");
            if (inpStr.Length == 8)
            {
                outStream.Write("REF*M9*" + inpStr + newLine);
                segCount++;
            }

            // Dates
            outStream.Write("DTM*193*" + row1.Fdate + newLine);
            segCount++;

            outStream.Write("DTM*194*" + row1.Tdate + newLine);
            segCount++;

            // The business name is cleaned by MakeValidName and cut to 30 characters. An empty
            // name is sent as a single space, because the N1 segment is always written.
            inpStr = MakeValidName(GetString(row1, "Bname"));
            if (inpStr.Length == 0)
            {
                inpStr = " ";
            }
            else if (inpStr.Length > 30)
            {
                inpStr = inpStr.Substring(0, 30);
            }

            outStream.Write("N1*DH*" + inpStr + newLine);
            segCount++;

            inpStr = MakeValidAddress(GetString(row1, "Baddr"));
            string pc = GetString(row1, "PC");
            // The address segment needs both a non-empty cleaned address and a postal code. The
            // address is cut to 30 characters.
            if (inpStr.Length != 0 && pc.Length != 0)
            {
                if (inpStr.Length > 30)
                {
                    inpStr = inpStr.Substring(0, 30);
                }
                outStream.Write("N3*" + inpStr + "*" + pc + newLine);
                segCount++;
            }

            // The SfdId value (2, 3 or 4) identifies the statement kind in the TIA*BTC segment.
            outStream.Write("TIA*BTC**" + Convert.ToString(id) + newLine);
            segCount++;

            // Final year indicator
            if (IsChecked(row1, "Last"))
            {
                outStream.Write("TIA*FYB**1" + newLine);
                segCount++;
            }

            // total percent
            if (Nzero(row1.perc))
            {
                // The percent is sent as hundredths in four digits: 37.5 becomes 3750, and 5
                // becomes 0500. A value that needs five digits, such as 100 (10000), fails the
                // length test, and no segment is written.
                string percs = Convert.ToString((int)(row1.perc * 100));

                for (; percs.Length < 4; percs = "0" + percs);

                if (percs.Length == 4)
                {
                    outStream.Write("TIA*PSB*****" + percs + newLine);
                    segCount++;
                }
            }

            // Partners/co owners
            const string partSIN = "00000000";

            // Partners are numbered consecutively over the slots that have a name: if slots 1 and
            // 3 are filled, they are sent as P1 and P2. Each partner gets the fixed all-zero
            // partSIN, first and last names of up to 30 characters (a single space when missing)
            // and an optional percent.
            int currPartner = 1;
            for (int i = 1; i <= 5; i++)
            {
                string suffix = Convert.ToString(i);

                string p1Name = "P" + suffix + "name";
                string p1LName = "P" + suffix + "Lname";

                string first = " ";
                string last = " ";

                if (!row2.IsNull(p1Name) && row2[p1Name].ToString().Length != 0)
                {
                    first = row2[p1Name].ToString();
                }

                if (!row2.IsNull(p1LName) && row2[p1LName].ToString().Length != 0)
                {
                    last = row2[p1LName].ToString();
                }

                // A slot with neither name is skipped without advancing currPartner.
                if (first.Equals(" ") && last.Equals(" "))
                {
                    continue;
                }

                // Only send partners/co-owner records with a name

                outStream.Write("FGS*P" + Convert.ToString(currPartner) + newLine);
                segCount++;

                outStream.Write("N1*2K**50*" + partSIN + newLine);
                segCount++;

                outStream.Write("IN2*02*" + MaxStrSize(first, 30) + newLine);
                segCount++;

                outStream.Write("IN2*05*" + MaxStrSize(last, 30) + newLine);
                segCount++;

            
                // The partner percent is sent in ten-thousandths, zero-padded and cut to six
                // digits: 12.5 becomes 125000 and 2 becomes 020000. 100 gives 1000000, which the
                // cut turns into 100000. A percent of 0 writes no segment.
                int percInt = (int) (ToDbl(row2["P" + suffix + "per"]) * 10000 );
                if ( percInt != 0 )
                {

                    string percs = Convert.ToString(percInt);

                    for (; percs.Length < 6; percs = "0" + percs) ;

                    percs = percs.Substring(0, 6);

                    outStream.Write("TIA*POP*****" + percs + newLine);
                    segCount++;

                }

                currPartner++;
            }

            // Fiscal Period
            outStream.Write("FGS*F2" + newLine);
            segCount++;

            /********** General information and Business and professional income schedule *****/
            for (int i = 0; i < netFileTable.GetLength(0); i++)
            {
                DataRow tab;
                // The table's third column picks the row that holds the field: 1 means row1, 2
                // row2, 3 row3, and anything else row4.
                switch (netFileTable[i,2])
                {
                    case "1":
                        tab = row1;
                       break;
                    case "2":
                        tab = row2;
                        break;
                    case "3":
                        tab = row3;
                        break;
                    default:
                        tab = row4;
                        break;
                }

                // Amounts whose integer part is 0 are skipped, so 0.75 and −0.4 send nothing.
                // Other amounts are rounded to cents and sent as their truncated integer: 1234.567
                // becomes 1234.57 and then 1234, and −56.9 becomes −56.
                double tmp = ToDbl(tab[netFileTable[i,1]]);
                if ((int)tmp == 0)
                {
                    continue;
                }

                tmp = Math.Round(tmp, 2);

                string s = Convert.ToString((int)tmp);
                outStream.Write("TIA*" + netFileTable[i, 0] + "*" + s + newLine);
                segCount++;
            }

            return (segCount);
        }
        #endregion Netfile




        /// <summary>
        /// Builds the business activity element from row1 and row2. Identifiers are set only when
        /// their lengths fit: a business number of 1 to 15 characters, Pid of nine and TSid of
        /// eight. The name and street are cut to 30 characters, and the address is sent only with a
        /// six-character postal code. GenerateXMLNetfileSFD attaches the return lines afterwards.
        /// </summary>
        private CRAXML.BusinessActivityDataType GenXMLBusiness()
        {
            CRAXML.BusinessActivityDataType b = new CRAXML.BusinessActivityDataType();

            string s = GetString(row1, "bn1") + GetString(row1, "bn2") + GetString(row1, "bn3");
            if (s.Length != 0 && s.Length <= 15)
            {
                b.BusinessNumber = s;
            }

            b.NAICSCode = row1.IC;

            s = GetString(row1, "Pid");
            if (s.Length == 9)
            {
                b.PartnershipNumber = s;
            }
            s = GetString(row1, "TSid");
            if (s.Length == 8)
            {
                b.TaxShelterNumber = s;
            }

            b.FiscalPeriodStartDate = ToXmlDate(row1.Fdate);
            b.FiscalPeriodEndDate = ToXmlDate(row1.Tdate);

            s = MakeValidName(GetString(row1, "Bname"));
            if (s.Length > 30)
            {
                s = s.Substring(0, 30);
            }

            if (s.Length != 0)
            {
                b.BusinessName = new CRAXML.BusinessName();
                b.BusinessName.Value = s;
            }

            s = MakeValidAddress(GetString(row1, "Baddr"));
            string pc = GetString(row1, "PC");

            if (s.Length != 0 && pc.Length == 6)
            {
                if (s.Length > 30)
                {
                    s = s.Substring(0, 30);
                }

                b.BusinessAddress = new CRAXML.BusinessAddressType();
                b.BusinessAddress.AddressPostalCode = pc;
                b.BusinessAddress.BusinessAddressStreetText = new CRAXML.BusinessAddressStreetText();
                b.BusinessAddress.BusinessAddressStreetText.Value = s;
            }

            // Apply this
            if (IsChecked(row1, "Last"))
            {
                // A checked Last sends Item1. An unchecked Last whose stored value is "sn" sends
                // Item2. Otherwise the indicator is left unspecified.
                b.FinalBusinessYearIndicator = CRAXML.FinalBusinessYearIndicator.Item1;
                b.FinalBusinessYearIndicatorSpecified = true;
            }
            else if (!row1.IsLastNull() && row1.Last.Equals("sn"))
            {
                b.FinalBusinessYearIndicator = CRAXML.FinalBusinessYearIndicator.Item2;
                b.FinalBusinessYearIndicatorSpecified = true;
            }


            // total percent
            if (Nzero(row1.perc))
            {
                // Uses the same four-digit hundredths rule as the Netfile segment: 37.5 gives
                // 3750, and 100 is not sent.
                string percs = Convert.ToString((int)(row1.perc * 100));

                for (; percs.Length < 4; percs = "0" + percs) ;

                if (percs.Length == 4)
                {
                    b.BusinessOwnershipPercent = percs;
                    b.BusinessOwnershipPercentSpecified = true;
                }
            }

            // The web-page count is sent only when WbC parses as a nonzero integer. The internet
            // income percent also needs a positive WbPerc, which is capped at 100, truncated and
            // zero-padded to three digits, so 7.8 becomes 007.
            int val = 0;
            if (!row1.IsWbCNull() && row1.WbC.Length != 0 && int.TryParse(row1.WbC, out val) && val != 0)
            {
                b.IncomeEarnedWebPageCount = row1.WbC;

                double val2 = 0;
                if ( !row1.IsWbPercNull() && row1.WbPerc.Length > 0 && double.TryParse(row1.WbPerc, out val2) && val2 > 0.0 )
                {
                    if ( val2 > 100 )
                    {
                        val2 = 100;
                    }
                    string s2 = Convert.ToString((int)val2);
                    for (; s2.Length < 3; s2 = "0" + s2) ;
                    b.InternetGrossIncomePercentage = s2;
                    b.InternetGrossIncomePercentageSpecified = true;
                }
            }

            // Two passes over WbSt1–WbSt5: the first counts addresses longer than five characters
            // to size the array, and the second fills it in order. Both passes must use the same
            // test, or the array is sized wrongly. Here the array is built even when the count is
            // zero or WbC is empty.
            int c = 0;
            if ( !row1.IsWbSt1Null() && row1.WbSt1.Length > 5 )
            {
                c++;
            }

            if (!row1.IsWbSt2Null() && row1.WbSt2.Length > 5)
            {
                c++;
            }

            if (!row1.IsWbSt3Null() && row1.WbSt3.Length > 5)
            {
                c++;
            }

            if (!row1.IsWbSt4Null() && row1.WbSt4.Length > 5)
            {
                c++;
            }

            if (!row1.IsWbSt5Null() && row1.WbSt5.Length > 5)
            {
                c++;
            }


            b.WebPageAddressText = new CRAXML.WebPageAddressText[c];
            int j = 0;
            if (!row1.IsWbSt1Null() && row1.WbSt1.Length > 5)
            {
                b.WebPageAddressText[j] = new CRAXML.WebPageAddressText();
                b.WebPageAddressText[j].Value = row1.WbSt1;
                j++;
            }

            if (!row1.IsWbSt2Null() && row1.WbSt2.Length > 5)
            {
                b.WebPageAddressText[j] = new CRAXML.WebPageAddressText();
                b.WebPageAddressText[j].Value = row1.WbSt2;
                j++;
            }

            if (!row1.IsWbSt3Null() && row1.WbSt3.Length > 5)
            {
                b.WebPageAddressText[j] = new CRAXML.WebPageAddressText();
                b.WebPageAddressText[j].Value = row1.WbSt3;
                j++;
            }
            if (!row1.IsWbSt4Null() && row1.WbSt4.Length > 5)
            {
                b.WebPageAddressText[j] = new CRAXML.WebPageAddressText();
                b.WebPageAddressText[j].Value = row1.WbSt4;
                j++;
            }
            if (!row1.IsWbSt5Null() && row1.WbSt5.Length > 5)
            {
                b.WebPageAddressText[j] = new CRAXML.WebPageAddressText();
                b.WebPageAddressText[j].Value = row1.WbSt5;
            }

            // Partners are counted and then filled in two passes, and a slot qualifies when it has
            // a first or a last name. Names are limited to 30 characters by MaxStrSize, and a
            // family name alone still creates PartnerName. The percent is in ten-thousandths,
            // padded to at least six digits without the Netfile cut, so 100 gives 1000000.
            int cnt = 0;
            for (int i = 1; i <= 5; i++)
            {
                string suffix = Convert.ToString(i);

                string p1Name = "P" + suffix + "name";
                string p1LName = "P" + suffix + "Lname";
                
                if (!row2.IsNull(p1Name) && row2[p1Name].ToString().Length != 0 ||
                    !row2.IsNull(p1LName) && row2[p1LName].ToString().Length  != 0)
                {
                    cnt++;
                }
            }

            if (cnt != 0)
            {
                b.PartnerCoOwnerData = new CRAXML.PartnerCoOwnerDataType[cnt];
                int currIndex = 0;
                for (int i = 1; i <= 5; i++)
                {
                    string suffix = Convert.ToString(i);

                    string p1Name = "P" + suffix + "name";
                    string p1LName = "P" + suffix + "Lname";

                    if (
                        (!row2.IsNull(p1Name) && row2[p1Name].ToString().Length != 0)  ||
                        (!row2.IsNull(p1LName) && row2[p1LName].ToString().Length != 0 )
                      )
                    {
                        CRAXML.PartnerCoOwnerDataType partner = new CRAXML.PartnerCoOwnerDataType();
                        b.PartnerCoOwnerData[currIndex++] = partner;

                        if (!row2.IsNull(p1Name) && row2[p1Name].ToString().Length != 0)
                        {
                            partner.PartnerName = new CRAXML.IndividualNameType();
                            partner.PartnerName.GivenName = new CRAXML.GivenName1();
                            partner.PartnerName.GivenName.Value = MaxStrSize(row2[p1Name].ToString(), 30);
                        }

                        if (!row2.IsNull(p1LName) && row2[p1LName].ToString().Length != 0)
                        {
                            if (partner.PartnerName == null)
                            {
                                partner.PartnerName = new CRAXML.IndividualNameType();
                            }
                            partner.PartnerName.FamilyName = new CRAXML.FamilyName1();
                            partner.PartnerName.FamilyName.Value = MaxStrSize(row2[p1LName].ToString(), 30);
                        }

                        int percInt = (int)(ToDbl(row2["P" + suffix + "per"]) * 10000);
                        if (percInt != 0)
                        {

                            string percs = Convert.ToString(percInt);

                            for (; percs.Length < 6; percs = "0" + percs) ;

                            partner.PartnerBusinessOwnershipPercent = percs;
                        }
                    }
                }
            }

            return (b);
        }

        /// <summary>
        /// Builds the professional activity element with the same rules as GenXMLBusiness. The one
        /// difference is that web-page addresses are attached only inside the branch that requires
        /// a nonzero WbC.
        /// </summary>
        private CRAXML.ProfessionalActivityDataType GenXMLProf()
        {
            CRAXML.ProfessionalActivityDataType b = new CRAXML.ProfessionalActivityDataType();

            string s = GetString(row1, "bn1") + GetString(row1, "bn2") + GetString(row1, "bn3");
            if (s.Length != 0 && s.Length <= 15)
            {
                b.BusinessNumber = s;
            }

            b.NAICSCode = row1.IC;

            s = GetString(row1, "Pid");
            if (s.Length == 9)
            {
                b.PartnershipNumber = s;
            }
            s = GetString(row1, "TSid");
            if (s.Length == 8)
            {
                b.TaxShelterNumber = s;
            }

            b.FiscalPeriodStartDate = ToXmlDate(row1.Fdate);
            b.FiscalPeriodEndDate = ToXmlDate(row1.Tdate);

            s = MakeValidName(GetString(row1, "Bname"));
            if (s.Length > 30)
            {
                s = s.Substring(0, 30);
            }

            if (s.Length != 0)
            {
                b.BusinessName = new CRAXML.BusinessName();
                b.BusinessName.Value = s;
            }

            s = MakeValidAddress(GetString(row1, "Baddr"));
            string pc = GetString(row1, "PC");

            if (s.Length != 0 && pc.Length == 6)
            {
                if (s.Length > 30)
                {
                    s = s.Substring(0, 30);
                }

                b.BusinessAddress = new CRAXML.BusinessAddressType();
                b.BusinessAddress.AddressPostalCode = pc;
                b.BusinessAddress.BusinessAddressStreetText = new CRAXML.BusinessAddressStreetText();
                b.BusinessAddress.BusinessAddressStreetText.Value = s;
            }

            // Apply this
            if (IsChecked(row1, "Last"))
            {
                b.FinalBusinessYearIndicator = CRAXML.FinalBusinessYearIndicator.Item1;
                b.FinalBusinessYearIndicatorSpecified = true;
            }
            else if (!row1.IsLastNull() && row1.Last.Equals("sn"))
            {
                b.FinalBusinessYearIndicator = CRAXML.FinalBusinessYearIndicator.Item2;
                b.FinalBusinessYearIndicatorSpecified = true;
            }


            // percent
            if (Nzero(row1.perc))
            {
                string percs = Convert.ToString((int)(row1.perc * 100));

                for (; percs.Length < 4; percs = "0" + percs) ;

                if (percs.Length == 4)
                {
                    b.BusinessOwnershipPercent = percs;
                    b.BusinessOwnershipPercentSpecified = true;
                }
            }

            // Inside this branch, the address array follows the count-then-fill pattern. Without a
            // nonzero WbC, no address array is set.
            int val = 0;
            if (!row1.IsWbCNull() && row1.WbC.Length != 0 && int.TryParse(row1.WbC, out val) && val != 0)
            {
                b.IncomeEarnedWebPageCount = row1.WbC;


                double val2 = 0;
                if (!row1.IsWbPercNull() && row1.WbPerc.Length > 0 && double.TryParse(row1.WbPerc, out val2) && val2 > 0.0)
                {
                    if (val2 > 100)
                    {
                        val2 = 100;
                    }
                    string s2 = Convert.ToString((int)val2);
                    for (; s2.Length < 3; s2 = "0" + s2) ;
                    b.InternetGrossIncomePercentage = s2;
                    b.InternetGrossIncomePercentageSpecified = true;
                }

                int c = 0;
                if (!row1.IsWbSt1Null() && row1.WbSt1.Length > 5)
                {
                    c++;
                }

                if (!row1.IsWbSt2Null() && row1.WbSt2.Length > 5)
                {
                    c++;
                }

                if (!row1.IsWbSt3Null() && row1.WbSt3.Length > 5)
                {
                    c++;
                }

                if (!row1.IsWbSt4Null() && row1.WbSt4.Length > 5)
                {
                    c++;
                }

                if (!row1.IsWbSt5Null() && row1.WbSt5.Length > 5)
                {
                    c++;
                }


                b.WebPageAddressText = new CRAXML.WebPageAddressText[c];
                int j = 0;
                if (!row1.IsWbSt1Null() && row1.WbSt1.Length > 5)
                {
                    b.WebPageAddressText[j] = new CRAXML.WebPageAddressText();
                    b.WebPageAddressText[j].Value = row1.WbSt1;
                    j++;
                }

                if (!row1.IsWbSt2Null() && row1.WbSt2.Length > 5)
                {
                    b.WebPageAddressText[j] = new CRAXML.WebPageAddressText();
                    b.WebPageAddressText[j].Value = row1.WbSt2;
                    j++;
                }

                if (!row1.IsWbSt3Null() && row1.WbSt3.Length > 5)
                {
                    b.WebPageAddressText[j] = new CRAXML.WebPageAddressText();
                    b.WebPageAddressText[j].Value = row1.WbSt3;
                    j++;
                }
                if (!row1.IsWbSt4Null() && row1.WbSt4.Length > 5)
                {
                    b.WebPageAddressText[j] = new CRAXML.WebPageAddressText();
                    b.WebPageAddressText[j].Value = row1.WbSt4;
                    j++;
                }
                if (!row1.IsWbSt5Null() && row1.WbSt5.Length > 5)
                {
                    b.WebPageAddressText[j] = new CRAXML.WebPageAddressText();
                    b.WebPageAddressText[j].Value = row1.WbSt5;
                }


            }

       
            int cnt = 0;
            for (int i = 1; i <= 5; i++)
            {
                string suffix = Convert.ToString(i);

                string p1Name = "P" + suffix + "name";
                string p1LName = "P" + suffix + "Lname";

                if (!row2.IsNull(p1Name) && row2[p1Name].ToString().Length != 0 ||
                    !row2.IsNull(p1LName) && row2[p1LName].ToString().Length != 0)
                {
                    cnt++;
                }
            }

            if (cnt != 0)
            {
                b.PartnerCoOwnerData = new CRAXML.PartnerCoOwnerDataType[cnt];
                int currIndex = 0;
                for (int i = 1; i <= 5; i++)
                {
                    string suffix = Convert.ToString(i);

                    string p1Name = "P" + suffix + "name";
                    string p1LName = "P" + suffix + "Lname";

                    if (
                        (!row2.IsNull(p1Name) && row2[p1Name].ToString().Length != 0) ||
                        (!row2.IsNull(p1LName) && row2[p1LName].ToString().Length != 0)
                      )
                    {
                        CRAXML.PartnerCoOwnerDataType partner = new CRAXML.PartnerCoOwnerDataType();
                        b.PartnerCoOwnerData[currIndex++] = partner;

                        if (!row2.IsNull(p1Name) && row2[p1Name].ToString().Length != 0)
                        {
                            partner.PartnerName = new CRAXML.IndividualNameType();
                            partner.PartnerName.GivenName = new CRAXML.GivenName1();
                            partner.PartnerName.GivenName.Value = MaxStrSize(row2[p1Name].ToString(), 30);
                        }

                        if (!row2.IsNull(p1LName) && row2[p1LName].ToString().Length != 0)
                        {
                            if (partner.PartnerName == null)
                            {
                                partner.PartnerName = new CRAXML.IndividualNameType();
                            }
                            partner.PartnerName.FamilyName = new CRAXML.FamilyName1();
                            partner.PartnerName.FamilyName.Value = MaxStrSize(row2[p1LName].ToString(), 30);
                        }

                        int percInt = (int)(ToDbl(row2["P" + suffix + "per"]) * 10000);
                        if (percInt != 0)
                        {

                            string percs = Convert.ToString(percInt);

                            for (; percs.Length < 6; percs = "0" + percs) ;

                            partner.PartnerBusinessOwnershipPercent = percs;
                        }
                    }
                }
            }

            return (b);
        }


        /// <summary>
        /// Builds the fishing activity element. The business number must be exactly 15 characters,
        /// the accounting method is fixed at Item2, the name goes to BoatName, and no address is
        /// sent. As for professional statements, web addresses are attached only with a nonzero
        /// WbC.
        /// </summary>
        private CRAXML.FishingActivityDataType GenXMLFishing()
        {
            CRAXML.FishingActivityDataType b = new CRAXML.FishingActivityDataType();
   
            string s = GetString(row1, "bn1") + GetString(row1, "bn2") + GetString(row1, "bn3");
            if (s.Length == 15)
            {
                b.BusinessNumber = s;
            }

            b.NAICSCode = row1.IC;

            b.AccountingMethodCode = CRAXML.AccountingMethodCode.Item2;

            s = GetString(row1, "Pid");
            if (s.Length == 9)
            {
                b.PartnershipNumber = s;
            }

            s = GetString(row1, "TSid");
            if (s.Length == 8)
            {
                b.TaxShelterNumber = s;
            }

            b.FiscalPeriodStartDate = ToXmlDate(row1.Fdate);
            b.FiscalPeriodEndDate = ToXmlDate(row1.Tdate);

            s = MakeValidName(GetString(row1, "Bname"));
            if (s.Length > 30)
            {
                s = s.Substring(0, 30);
            }

            if (s.Length != 0)
            {
                b.BoatName = new CRAXML.BoatName();
                b.BoatName.Value = s;
            }

            // Apply this
            if (IsChecked(row1, "Last"))
            {
                b.FinalBusinessYearIndicator = CRAXML.FinalBusinessYearIndicator.Item1;
                b.FinalBusinessYearIndicatorSpecified = true;
            }
            else if (!row1.IsLastNull() && row1.Last.Equals("sn"))
            {
                b.FinalBusinessYearIndicator = CRAXML.FinalBusinessYearIndicator.Item2;
                b.FinalBusinessYearIndicatorSpecified = true;
            }


            if (Nzero(row1.perc))
            {
                string percs = Convert.ToString((int)(row1.perc * 100));
                for (; percs.Length < 4; percs = "0" + percs) ;

                if (percs.Length == 4)
                {
                    b.BusinessOwnershipPercent = percs;
                    b.BusinessOwnershipPercentSpecified = true;
                }
            }

            int val = 0;
            if (!row1.IsWbCNull() && row1.WbC.Length != 0 && int.TryParse(row1.WbC, out val) && val != 0)
            {
                b.IncomeEarnedWebPageCount = row1.WbC;

                double val2 = 0;
                if (!row1.IsWbPercNull() && row1.WbPerc.Length > 0 && double.TryParse(row1.WbPerc, out val2) && val2 > 0.0)
                {
                    if (val2 > 100)
                    {
                        val2 = 100;
                    }
                    string s2 = Convert.ToString((int)val2);
                    for (; s2.Length < 3; s2 = "0" + s2) ;
                    b.InternetGrossIncomePercentage = s2;
                    b.InternetGrossIncomePercentageSpecified = true;
                }

                int count = 0;

              
                if (!row1.IsWbSt1Null() && row1.WbSt1.Length > 5)
                {
                    count++;
                }

                if (!row1.IsWbSt2Null() && row1.WbSt2.Length > 5)
                {
                    count++;
                }

                if (!row1.IsWbSt3Null() && row1.WbSt3.Length > 5)
                {
                    count++;
                }

                if (!row1.IsWbSt4Null() && row1.WbSt4.Length > 5)
                {
                    count++;
                }

                if (!row1.IsWbSt5Null() && row1.WbSt5.Length > 5)
                {
                    count++;
                }

                b.WebPageAddressText = new CRAXML.WebPageAddressText[count];
                count = 0;

                if (!row1.IsWbSt1Null() && row1.WbSt1.Length > 5)
                {
                    b.WebPageAddressText[count] = new CRAXML.WebPageAddressText();
                    b.WebPageAddressText[count].Value = row1.WbSt1;
                    count++;
                }

                if (!row1.IsWbSt2Null() && row1.WbSt2.Length > 5)
                {
                    b.WebPageAddressText[count] = new CRAXML.WebPageAddressText();
                    b.WebPageAddressText[count].Value = row1.WbSt2;
                    count++;
                }

                if (!row1.IsWbSt3Null() && row1.WbSt3.Length > 5)
                {
                    b.WebPageAddressText[count] = new CRAXML.WebPageAddressText();
                    b.WebPageAddressText[count].Value = row1.WbSt3;
                    count++;
                }
                if (!row1.IsWbSt4Null() && row1.WbSt4.Length > 5)
                {
                    b.WebPageAddressText[count] = new CRAXML.WebPageAddressText();
                    b.WebPageAddressText[count].Value = row1.WbSt4;
                    count++;
                }
                if (!row1.IsWbSt5Null() && row1.WbSt5.Length > 5)
                {
                    b.WebPageAddressText[count] = new CRAXML.WebPageAddressText();
                    b.WebPageAddressText[count].Value = row1.WbSt5;
                }
            }

            // A fishing partner qualifies only when its ten-thousandths percent is from 1 to
            // 999999 and it has a first or a last name. A named partner at 0 or at 100 percent is
            // left out, while 99.99 (999900) qualifies. The fill pass repeats both tests so that
            // it matches the count.
            int cnt = 0;
            for (int i = 1; i <= 5; i++)
            {
                string suffix = Convert.ToString(i);

                int percInt = (int)(ToDbl(row2["P" + suffix + "per"]) * 10000);
                if ( percInt > 0 && percInt < 999999.99 )
                {
                    string p1Name = "P" + suffix + "name";
                    string p1LName = "P" + suffix + "Lname";

                    if (!row2.IsNull(p1Name) && row2[p1Name].ToString().Length != 0 ||
                        !row2.IsNull(p1LName) && row2[p1LName].ToString().Length != 0)
                    {
                        cnt++;
                    }
                }
            }

            if (cnt != 0)
            {
                b.PartnerCoOwnerData = new CRAXML.PartnerCoOwnerDataType[cnt];
                int currIndex = 0;
                for (int i = 1; i <= 5; i++)
                {
                    string suffix = Convert.ToString(i);

                    int percInt = (int)(ToDbl(row2["P" + suffix + "per"]) * 10000);
                    if (percInt > 0 && percInt < 999999.99)
                    {
                        string p1Name = "P" + suffix + "name";
                        string p1LName = "P" + suffix + "Lname";

                        if (!row2.IsNull(p1Name) && row2[p1Name].ToString().Length != 0 ||
                            !row2.IsNull(p1LName) && row2[p1LName].ToString().Length != 0)
                        {

                            CRAXML.PartnerCoOwnerDataType partner = new CRAXML.PartnerCoOwnerDataType();
                            b.PartnerCoOwnerData[currIndex++] = partner;

                            if (!row2.IsNull(p1Name) && row2[p1Name].ToString().Length != 0)
                            {
                                partner.PartnerName = new CRAXML.IndividualNameType();
                                partner.PartnerName.GivenName = new CRAXML.GivenName1();
                                partner.PartnerName.GivenName.Value = MaxStrSize(row2[p1Name].ToString(), 30);
                            }

                            if (!row2.IsNull(p1LName) && row2[p1LName].ToString().Length != 0)
                            {
                                if (partner.PartnerName == null)
                                {
                                    partner.PartnerName = new CRAXML.IndividualNameType();
                                }
                                partner.PartnerName.FamilyName = new CRAXML.FamilyName1();
                                partner.PartnerName.FamilyName.Value = MaxStrSize(row2[p1LName].ToString(), 30);
                            }

                            // The percent is always written here because percInt is positive; 25
                            // gives 250000.
                            string percs = Convert.ToString(percInt);
                            for (; percs.Length < 6; percs = "0" + percs) ;

                            partner.PartnerBusinessOwnershipPercent = percs;
                        }
                    }
                }
            }

            return (b);
        }



        /// <summary>
        /// Builds the return lines from netFileTable in two passes. The first counts fields whose
        /// integer part is nonzero, and the second rounds them to cents and adds RTLineTR entries
        /// labelled T2125 with this statement's Seq. The two tests must stay identical so the array
        /// is exactly full. The activity element is attached only when L8299 or L9946 is nonzero;
        /// otherwise selectedFinancialData is left as it was.
        /// </summary>
        public override void GenerateXMLNetfileSFD(CRAXML.SelectedFinancialDataType selectedFinancialData, int id)
        {
            int rtCnt = 0;
            DataRow tab;

            double tmp;
            for (int i = 0; i < netFileTable.GetLength(0); i++)
            {

                switch (netFileTable[i, 2])
                {
                    case "1":
                        tab = row1;
                        break;

                    case "2":
                        tab = row2;
                        break;

                    case "3":
                        tab = row3;
                        break;
                    default:
                        tab = row4;
                        break;
                }
                tmp= ToDbl(tab[netFileTable[i, 1]]);
                if ((int)tmp == 0)
                {
                    continue;
                }
                rtCnt++;
            }

            CRAXML.GenericReturnLineType[] rt = new CRAXML.GenericReturnLineType[rtCnt];
            int j = 0;
            for (int i = 0; i < netFileTable.GetLength(0); i++)
            {

                switch (netFileTable[i, 2])
                {
                    case "1":
                        tab = row1;
                        break;
                    case "2":
                        tab = row2;
                        break;
                    case "3":
                        tab = row3;
                        break;
                    default:
                        tab = row4;
                        break;
                }
                tmp = ToDbl(tab[netFileTable[i, 1]]);
                if ((int)tmp == 0)
                {
                    continue;
                }

                tmp = Math.Round(tmp, 2);
                rt[j++] = RTLineTR(netFileTable[i, 0], tmp, "T2125", row1.Seq);
            }

            // The element type follows the kind, and business and commission statements share
            // BusinessActivityData.
            if (IsBusiness || IsCommission)
            {
                if (!Zero(row1.L8299) || !Zero(row2.L9946))
                {
                    CRAXML.BusinessActivityDataType dt = GenXMLBusiness();
                    dt.ReturnLine = rt;
                    selectedFinancialData.Item = dt;
                    selectedFinancialData.ItemElementName = CRAXML.ItemChoiceType.BusinessActivityData;
                }
            }
            else if (IsProfessional)
            {
                if (!Zero(row1.L8299) || !Zero(row2.L9946))
                {
                    CRAXML.ProfessionalActivityDataType dt = GenXMLProf();
                    dt.ReturnLine = rt;
                    selectedFinancialData.Item = dt;
                    selectedFinancialData.ItemElementName = CRAXML.ItemChoiceType.ProfessionalActivityData;
                }
            }
            else if (IsFishing)
            {
                if (!Zero(row1.L8299) || !Zero(row2.L9946))
                {
                    CRAXML.FishingActivityDataType dt = GenXMLFishing();
                    dt.ReturnLine = rt;
                    selectedFinancialData.Item = dt;
                    selectedFinancialData.ItemElementName = CRAXML.ItemChoiceType.FishingActivityData;
                }
            }
        }

        /// <summary>
        /// Builds a fixed-layout text: the SfdId, two spaces, then 2 for fishing or 0 otherwise,
        /// followed by fixed-width fields such as IC (six wide, padded with 0), name and address
        /// (30), dates (eight) and Pid (nine). Then come the percent, tax shelter id, a 1 or 2 Last
        /// flag, business number, web fields, three partners, and the export lines ending in -EOD.
        /// Each width is part of the layout, so changing one shifts every later field.
        /// </summary>
        public override string GetBarCode()
        {
            string barCode = Convert.ToString(this.SfdId);

            barCode += "  ";
            barCode += IsFishing ? "2" : "0";
            barCode += FixStrSize( row1.IC , 6, '0');
            barCode += userInfo.SIN.ToString();
            barCode += FixStrSize(this.MakeValidName(GetString(row1, "Bname")), 30);
            barCode += FixStrSize(this.MakeValidAddress(GetString(row1, "Baddr")), 30);
            barCode += FixStrSize(GetString(row1, "PC"), 6, ' ');
            barCode += FixStrSize(GetString(row1, "Fdate"), 8, ' ');
            barCode += FixStrSize(GetString(row1, "Tdate"), 8, ' ');
            barCode += FixStrSize(GetString(row1, "Pid"), 9, '0');
            
            // The percent is sent as four-digit hundredths only when it is above 0 and below 100;
            // otherwise it is sent as 0000. Example: 12.5 gives 1250.
            string perc = "0000";
            if (Nzero(row1.perc) && row1.perc < 100)
            {
                perc = Convert.ToString((int)(row1.perc * 100));
            }
            barCode += FixStrSize(perc, 4, '0');
            barCode += FixStrSize(GetString(row1, "TSid"), 8, ' ');
            barCode += IsChecked(row1, "Last") ? "1" : "2";

            string bn = GetString(row1, "bn1") + GetString(row1, "bn2") + GetString(row1, "bn3");
            barCode += FixStrSize(bn, 15);

            if (!row1.IsWbCNull() && row1.WbC.Length > 0)
            {
                barCode += FixStrSizeRight(row1.WbC, 4, ' ');
            }
            else
            {
                barCode += "    ";
            }

            barCode += FixStrSizeRight(GetString(row1, "WbSt1"), 96, ' ');
            barCode += FixStrSizeRight(GetString(row1, "WbSt2"), 96, ' ');

            // WbPerc is capped at 100 and truncated. Any parsed value is written, including zero.
            double val2 = 0;
            if (!row1.IsWbPercNull() && row1.WbPerc.Length > 0 && double.TryParse(row1.WbPerc, out val2) )
            {
                if (val2 > 100)
                {
                    val2 = 100;
                }
                string s2 = Convert.ToString((int)val2);
                barCode += FixStrSize(s2, 3, ' '); 
            }
            else
            {
                barCode += "   ";
            }

            // Only partners 1 to 3 appear. Each takes a first name and a last name (30 wide, blank
            // when missing), eight zeros and a six-digit percent, which is 000000 when zero.
            for (int i = 1; i <= 3; i++)
            {
                string suffix = Convert.ToString(i);

                string p1Name = "P" + suffix + "name";
                string p1LName = "P" + suffix + "Lname";

                if (!row2.IsNull(p1Name) && row2[p1Name].ToString().Length != 0)
                {
                    barCode += FixStrSize(row2[p1Name].ToString(), 30);
                }
                else
                {
                    barCode += FixStrSize(" ", 30);
                }


                if (!row2.IsNull(p1LName) && row2[p1LName].ToString().Length != 0)
                {
                    barCode += FixStrSize(row2[p1LName].ToString(),30);
                }
                else
                {
                    barCode += FixStrSize(" ",30);
                }

                barCode += "00000000";

                string perc2 = "000000";

                int percInt = (int)(ToDbl(row2["P" + suffix + "per"]) * 10000);
                if (percInt != 0)
                {

                    perc2 = Convert.ToString(percInt);

                    for (; perc2.Length < 6; perc2 = "0" + perc2) ;

                    perc2 = perc2.Substring(0, 6);
                }
                barCode += perc2;
            }

            // Export lines are joined as code plus amount, separated by dashes, and a negative
            // amount puts & between code and digits. Example: 8000 at 1500.4 and 9369 at −200.7
            // give 80001500-9369&200, followed by -EOD.
            bool first = true;
            for (int i = 0; i < netFileTable.GetLength(0); i++)
            {
                DataRow tab;
                switch (netFileTable[i,2])
                {
                    case "1":
                        tab = row1;
                       break;
                    case "2":
                        tab = row2;
                        break;
                    case "3":
                        tab = row3;
                        break;
                    default:
                        tab = row4;
                        break;
                }

                double tmp = ToDbl(tab[netFileTable[i,1]]);
                // Values that are zero, or whose rounded size is below 1, are skipped without
                // affecting the separator.
                if (Nzero(tmp))
                {
                    tmp = Math.Round(tmp, 2);
                    if ((int)tmp == 0)
                        continue;

                    if (!first)
                        barCode += "-";
					 else
                    {
                        first = false;
                    }

                    string s = Convert.ToString((int)Math.Abs( tmp));

                    barCode += netFileTable[i,0] + (tmp < 0 ? "&" : "" ) + s;
                }
            }

            barCode += "-EOD";

            return (barCode);
        }

		  /// <summary>
		  /// Fills an MRQXML TP1D form object from row1 and the export map. Identifying fields are
		  /// copied when present or when their length fits: postal code six, TSid eight, TVQ
		  /// sixteen. IC is sent only if it parses as an unsigned integer. The business name is
		  /// sent as stored, while the address passes MakeValidAddress and is cut to 30 characters.
		  /// </summary>
		  public void GenerateQCXMLNetfileSFD(MRQXML.TP1DDeclarationFormulaire_TP1DFederales t2121, byte nextSFDId)
        {
            t2121.DF9002 = nextSFDId;
            t2121.DF9002Specified = true;
            t2121.DF9006 = "4";

            uint val = 0;
            if (UInt32.TryParse(GetString(row1, "IC"), out val) )
            {
                t2121.DF9007 = val;
            }

            string tmp = GetString(row1, "Bname");
            if (tmp.Length != 0)
            {
                t2121.DF9008 = tmp;
            }

            tmp = MakeValidAddress(GetString(row1, "Baddr"));
            if (tmp.Length != 0)
            {
                if (tmp.Length > 30)
                {
                    tmp = tmp.Substring(0, 30);
                }

                t2121.DF9009 = tmp;
            }

            string tmp2 = GetString(row1, "Prov");
            tmp = GetString(row1, "cityProv");

            if (tmp.Length > 30)
            {
                tmp = tmp.Substring(0, 30);
            }

            t2121.DF900A =  tmp;
            t2121.DF900B = ProvForQC(tmp2);

            tmp = GetString(row1, "PC");
            if (tmp.Length == 6)
            {
                t2121.DF9010 = tmp;
            }

            tmp = ToQCDate(GetString(row1, "Fdate"));
            t2121.DF9011 = tmp;
            tmp = ToQCDate(GetString(row1, "Tdate"));
            t2121.DF9012 = tmp;

            t2121.DF9015 = "1";

            tmp = GetString(row1, "TSid");
            if (tmp.Length == 8)
            {
                t2121.DF9018 = tmp;
            }

            // The percent is formatted with two decimals, so 37.5 becomes 37.50.
            if (!row1.IspercNull() && Nzero(row1.perc))
            {
                t2121.DF9017Specified = true;
                t2121.DF9017 = string.Format("{0:#.00}", row1.perc);
            }

            if (IsChecked(row1, "Last"))
            {
                t2121.DF9019 = MRQXML.indicateur.Item1;
            }

            tmp = GetString(row1, "TVQ");
            if (tmp.Length == 16)
            {
                t2121.DF9020 = tmp;
            }

            MRQXML.TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres info =
                new MRQXML.TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres();
            t2121.Informations_financieres = info;


            DataRow tab;

            // The financial block is serialized to XML, one element per export line is appended
            // (DF plus the line code), and the result is deserialized back into the typed object.
            // Amounts within 0.02 of zero are skipped. The rest use the #.00 format, so 1234.5
            // gives 1234.50 and 0.5 gives .50.
            System.Xml.XmlDocument custDoc = XmlDoc(SerializeObject(info));
            System.Xml.XmlElement document = custDoc.DocumentElement;

            double amount;
            for (int i = 0; i < netFileTable.GetLength(0); i++)
            {
                switch (netFileTable[i,2])
                {
                    case "1":
                        tab = row1;
                       break;
                    case "2":
                        tab = row2;
                        break;
                    case "3":
                        tab = row3;
                        break;
                    default:
                        tab = row4;
                        break;
                }
                amount = ToDbl(tab[netFileTable[i, 1]]);
                if (amount <= 0.02 && amount >= -0.02)
                    continue;

                System.Xml.XmlNode custRoot = custDoc.CreateElement("DF" + netFileTable[i,0]);
                custRoot.InnerText = string.Format("{0:#.00}", amount);
                document.AppendChild(custRoot);
            }

            t2121.Informations_financieres = DeserializeObject(custDoc, new System.Xml.Serialization.XmlSerializer(typeof(MRQXML.TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres))) as MRQXML.TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres;
        }
        #endregion NetFile

        #region Public Methods

        /// <summary>
        /// Copies this statement to the linked spouse return at the same Seq. It fails with
        /// FormCopyLinkError when the returns are not linked. It fails with FormCopyPartError
        /// unless partner slot 1, 2 or 3 equals the spouse's first name ignoring case, or contains
        /// it exactly. The spouse's percent comes from the matching slot, which is rewritten with
        /// this return's user and percent.
        /// </summary>
        public static bool CopyToSpouceReturn(TaxEngineManager engMgr, int row)
        {
            // These row1 columns are not copied. perc is then set from the matching partner slot.
            string[] skipCols = new string[] { "SIN", "name", "bn1", "bn2", "bn3", "perc" };
            if (!engMgr.IsLinkedReturns)
            {
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.FormCopyLinkError);
                return (false);
            }

            TaxDataRep.T2124P1Row  row1 = null;                    // Business or Professional Income - form 3 Type 1
            TaxDataRep.T2124P2Row  row2 = null;                    // Part 2 Type 1
            TaxDataRep.T2124P3Row row3 = null;                   // CCA schedule Type 1
            TaxDataRep.T2124P4Row row4 = null;                   // Motor vehicle expenses Type 1

            TaxEngineManager sp = TaxApplication.EngineForId(engMgr.SpouseReturnId);
     
            // Finds the four rows by the same Seq search the constructor uses.
            foreach (DataRow rec in engMgr.DataCache.T2124P1.Rows)
            {
                row1 = rec as TaxDataRep.T2124P1Row;
                if (row1.Seq == row)
                    break;
            }

            foreach (DataRow rec in engMgr.DataCache.T2124P2.Rows)
            {
                row2 = rec as TaxDataRep.T2124P2Row;
                if (row2.Seq == row)
                    break;
            }

            foreach (DataRow rec in engMgr.DataCache.T2124P3.Rows)
            {
                row3 = rec as TaxDataRep.T2124P3Row;
                if (row3.Seq == row)
                    break;
            }

            foreach (DataRow rec in engMgr.DataCache.T2124P4.Rows)
            {
                row4 = rec as TaxDataRep.T2124P4Row;
                if (row4.Seq == row)
                    break;
            }

            string userFirstName = sp.GetString("UserInfo", "FirstName");

            string usedPartners = "";
            // Slots are tried in the order 1, 2, 3, and the first match wins. Because
            // String.Contains accepts an empty string, an empty first name matches the first
            // non-null slot.
            if ( ! row2.IsP1nameNull() && (row2.P1name.Equals(userFirstName, StringComparison.OrdinalIgnoreCase) ||
                                              row2.P1name.Contains(userFirstName)) )
            {
                usedPartners = "1";
            }
            // Check if Name - User to T2124P2
            else if (!row2.IsP2nameNull() && (row2.P2name.Equals(userFirstName, StringComparison.OrdinalIgnoreCase) ||
                                              row2.P2name.Contains(userFirstName)))
            {
                usedPartners = "2";
            }
            // Check if Name - User to T2124P3
            else if (!row2.IsP3nameNull() && (row2.P3name.Equals(userFirstName, StringComparison.OrdinalIgnoreCase) ||
                                              row2.P3name.Contains(userFirstName)))
            {
                usedPartners = "3";
            }

            if ( usedPartners.Length == 0 )
            {
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.FormCopyPartError);
                return (false);
            }
                
            // Processing on each spouse table is suspended before its columns are written. Whether
            // or not the copy succeeds, the finally block resumes T2124P1, clears the spouse's
            // EnableInMemDbNotification and refreshes the IC cell with this return's value. Any
            // exception during copying returns false after that cleanup.
            try
            {
                sp.SuspendProcessing("T2124P1");

                // form 3 type 1
                foreach (DataColumn col in row1.Table.Columns)
                {
                    bool found = false;
                    foreach (string name in skipCols)
                    {
                        if (name.Equals(col.ColumnName))
                        {
                            found = true;
                        }
                    }

                    if (!found)
                    {
                        sp.SetData("T2124P1", col.ColumnName, row, engMgr.GetData("T2124P1", col.ColumnName, row));
                    }
                }

                sp.SetData("T2124P1", "perc", row , engMgr.GetValue("T2124P2", "P" + usedPartners + "per" , row));

                // Part 2
                sp.SuspendProcessing("T2124P2");
                // The Part 2, CCA and vehicle tables copy every column except SIN and Seq.
                foreach (DataColumn col in row2.Table.Columns)
                {
                    if (!col.ColumnName.Equals("SIN") && 
                        !col.ColumnName.Equals("Seq"))
                    {
                        sp.SetData("T2124P2", col.ColumnName, row, engMgr.GetData("T2124P2", col.ColumnName, row));
                    }
                }
                // The matched slot now describes this return's user: first and last names come
                // from UserInfo, and the percent comes from row1. The Addr written is that slot's
                // current value in this return.
                sp.SetData("T2124P2", "P" + usedPartners + "name", row, engMgr.GetString("UserInfo", "FirstName"));
                sp.SetData("T2124P2", "P" + usedPartners + "Lname", row, engMgr.GetString("UserInfo", "LastName"));
                sp.SetData("T2124P2", "P" + usedPartners + "per", row, row1.perc);
                sp.SetData("T2124P2", "P" + usedPartners + "Addr", row, engMgr.GetString("T2124P2", "P" + usedPartners + "Addr", row));

                // form 
                sp.SuspendProcessing("T2124P3");
                foreach (DataColumn col in row3.Table.Columns)
                {
                    if (!col.ColumnName.Equals("SIN") &&
                        !col.ColumnName.Equals("Seq"))
                    {
                        sp.SetData("T2124P3", col.ColumnName, row, engMgr.GetData("T2124P3", col.ColumnName, row));

                    }
                }

                // form 4
                sp.SuspendProcessing("T2124P4");
                foreach (DataColumn col in row4.Table.Columns)
                {
                    if (!col.ColumnName.Equals("SIN") &&
                        !col.ColumnName.Equals("Seq"))
                    {
                        sp.SetData("T2124P4", col.ColumnName, row, engMgr.GetData("T2124P4", col.ColumnName, row));
                    }
                }
                return (true);
            }
            catch (Exception)
            {
                return (false);
            }
            finally
            {
                sp.ResumeProcessing("T2124P1");
                sp.EnableInMemDbNotification = false;
                // If the IC code has been changed, the user might want to refresh the related cells
                sp.RefreshTable("T2124P1", "IC", row, engMgr.GetString("T2124P1", "IC", row));
                }

        }

        /// <summary>
        /// Empties every column except SIN and Seq in the four tables for one Seq, writing ""
        /// through SetData, with processing suspended on each table first. It returns true when all
        /// writes finish and false on any exception. In both cases the finally block resumes
        /// T2124P1, sets EnableInMemDbNotification to false and refreshes IC with an empty value.
        /// </summary>
        public static bool ClearForm(TaxEngineManager engMgr, int row)
        {
            TaxDataRep.T2124P1Row  row1 = null;                    // Business or Professional Income - form 3 Type 1
            TaxDataRep.T2124P2Row  row2 = null;                    // Part 2 Type 1
            TaxDataRep.T2124P3Row row3 = null;                  // CCA schedule
            TaxDataRep.T2124P4Row row4 = null;                  // Motor vehicle expenses Type 1

            // Finds the four rows by the same Seq search the constructor uses.
            foreach (DataRow rec in engMgr.DataCache.T2124P1.Rows)
            {
                row1 = rec as TaxDataRep.T2124P1Row;
                if (row1.Seq == row)
                    break;
            }

            foreach (DataRow rec in engMgr.DataCache.T2124P2.Rows)
            {
                row2 = rec as TaxDataRep.T2124P2Row;
                if (row2.Seq == row)
                    break;
            }

            foreach (DataRow rec in engMgr.DataCache.T2124P3.Rows)
            {
                row3 = rec as TaxDataRep.T2124P3Row;
                if (row3.Seq == row)
                    break;
            }

            foreach (DataRow rec in engMgr.DataCache.T2124P4.Rows)
            {
                row4 = rec as TaxDataRep.T2124P4Row;
                if (row4.Seq == row)
                    break;
            }
           
            try
            {

                // form 3 type 1
                engMgr.SuspendProcessing("T2124P1");

                foreach (DataColumn col in row1.Table.Columns)
                {
                    if (!col.ColumnName.Equals("SIN") &&
                        !col.ColumnName.Equals("Seq"))

                    {
                        engMgr.SetData("T2124P1", col.ColumnName, row, "");
                    }
                }

                // Part 2

                engMgr.SuspendProcessing("T2124P2");
                foreach (DataColumn col in row2.Table.Columns)
                {
                    if (!col.ColumnName.Equals("SIN") && 
                        !col.ColumnName.Equals("Seq"))
                    {
                        engMgr.SetData("T2124P2", col.ColumnName, row, "");
                    }
                }

                // form 
                engMgr.SuspendProcessing("T2124P3");
                foreach (DataColumn col in row3.Table.Columns)
                {
                    if (!col.ColumnName.Equals("SIN") &&
                        !col.ColumnName.Equals("Seq"))
                    {
                        engMgr.SetData("T2124P3", col.ColumnName, row, "");
                    }
                }


                // form 4
                engMgr.SuspendProcessing("T2124P4");
                foreach (DataColumn col in row4.Table.Columns)
                {
                    if (!col.ColumnName.Equals("SIN") &&
                        !col.ColumnName.Equals("Seq"))
                    {
                        engMgr.SetData("T2124P4", col.ColumnName, row, "");
                    }
                }
                
                return (true);
            }
            catch (Exception)
            {
                return (false);
            }
            finally
            {
                engMgr.ResumeProcessing("T2124P1");
                engMgr.EnableInMemDbNotification = false;

                // If the IC code has been changed, the user might want to refresh the related cells
                engMgr.RefreshTable("T2124P1", "IC", row, "");

            }

        }

        #endregion Public Methods

    }
}
