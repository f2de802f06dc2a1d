/*
 * Builds the length-prefixed text records that feed a return's barcodes, validates one T1135 row
 * and loads a set of embedded XML schemas. GenBarCodeData joins fixed-width header fields taken
 * from userInfo and related rows. It then adds dash-separated optional items and the federal and
 * provincial table data, ends with "-EOD", and puts a four-digit total length in front.
 * GenBarCodeDataForSFD picks one supporting-form processor or a TL2 row and wraps its text the
 * same way. All methods read state shared through engMgr, rowId and the typed row fields, so these
 * must be populated before any of them is called.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Management;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;

namespace ZenleRex.TaxEngine
{
    public abstract partial class TaxFormProcessor : NetfileEfileHandlerInterface {

        /// <summary>
        /// Shared entry point used to look up other form processors, find tables, read the data
        /// cache, write values back and toggle the notification and status flags.
        /// </summary>
        protected TaxEngineManager engMgr;
        /// <summary>
        /// Index of this processor's row in the per-form cache tables; TL2, T1170 and T1135 rows
        /// are all fetched with it.
        /// </summary>
        protected int rowId;
        protected TaxDataRep.UserNetIncomeRow userNetIncome;
        protected TaxDataRep.UserFederalTaxRow userFederalTax;
        protected TaxDataRep.UserNetFederalTaxRow userNetFederalTax;
        protected TaxDataRep.UserTaxResultRow userTaxResult;
        protected TaxDataRep.UserTaxableIncomeRow userTaxableIncome;
        /// <summary>
        /// Main source of identity, address, spouse and flag fields for the record; every access
        /// assumes it is not null.
        /// </summary>
        protected TaxDataRep.UserInfoRow userInfo;
        protected TaxDataRep.UserIncomeRow userIncome;

        protected TaxDataRep.UserSchedule11Row userSchedule11;
        protected TaxDataRep.UserSchedule2Row userSchedule2;
        protected TaxDataRep.UserFedWorkSheetRow userFedWorkSheet;
        protected TaxDataRep.PWSRow PWS;
        protected TaxDataRep.P479Row P479;
        protected TaxDataRep.P428Row P428;
        protected TaxDataRep.PS2Row PS2;
        protected TaxDataRep.UserSchedule2Row FS2;
        /// <summary>
        /// Holds the yes/no and amount lines (L5522_1, L5522_2, L487, L9906, L9905, L371, L5032)
        /// that switch optional record items on or off.
        /// </summary>
        protected TaxDataRep.NETFILERow Netfile;
        protected TaxDataRep.UserFedWorkSheetRow FWS;
        protected TaxDataRep.UserFederalTaxRow spUserFederalTax;

        private short[] _fields;
        private short[] _fieldsIndex;
        private short[] _supportField;
        private bool[] _supportFieldSet;

        private bool _isMaried;
        private bool _isMariedNo5522;

        private static DataSet NAICS_ds;

        /// <summary>
        /// Each concrete form supplies its own processing and returns its result as a string.
        /// </summary>
        public abstract string ProcessForm();

        /// <summary>
        /// Returns false if the residence province symbol is non-empty and differs from ProvSymbol,
        /// or if EligibleForNetfile(false) reports any message. A blank residence symbol does not
        /// block the result.
        /// </summary>
        public bool canGenBarCode()
        {
            string provInRes = ProvicialSymbol(GetString(userInfo, "ResCur")).Trim();
            if (provInRes.Length != 0 && !provInRes.Equals(ProvSymbol))
            {
                return false;
            }
            StringCollection arrayList = EligibleForNetfile(false);

            if (arrayList.Count > 0)
            {
                return false;
            }

            return true;
        }
        public int SFDBarCodeCount
        {
            get
            {
                // The count is adjusted and then limited, so the property only ever yields 0, 1 or
                // 2. For example, SFDCount 3 with T1163 records gives 2, while SFDCount 3 without
                // them gives 0.
                int count = SFDCount;
                if (count == 0)
                    return 0;
                // Only the T1163P1 instance at index 0 is checked; if it has supporting records,
                // they are not counted toward the barcode slots.
                TaxFormProcessor t1163P1 = engMgr.GetProcessor("T1163P1", 0);
                if (t1163P1 != null && t1163P1.HasSFDRecords)
                {
                    count--;
                }
                if (count == 1 || count == 2)
                {
                    return count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Default body yields an empty string; forms that take part in supporting barcodes
        /// override it, and GetBarCodeForSFD calls it on the processor it selects.
        /// </summary>
        public virtual string GetBarCode()
        {
            return "";
        }

        private string GetBarCodeForSFD(bool first)
        {

            // The candidate slots are filled in a fixed scan order: T5013 rows, T2124P1 instances
            // 0–23, T2042P1 0–5, T776P1 up to T776COUNT, then T777 0–2. The type code 1–5 records
            // which source each slot came from.
            TaxFormProcessor[] validProcessors = new TaxFormProcessor[2];
            int[] validType = new int[2];
            int[] intB = new int[2];
            int validCount = 0;

            DataTable t5013 = engMgr.FindTable("T5013");
            for (int i = 0; i < t5013.Rows.Count; i++)
            {
                if (T5013HasSFDRecords(i))
                {
                    // A T5013 candidate stores its row index in intB instead of a processor,
                    // because its text is built from the row through GenerateT5013BarCode.
                    validType[validCount] = 1;
                    intB[validCount] = i;
                    validCount++;
                }
            }

            for (int i = 0; i < 24; i++)
            {
                TaxFormProcessor t2124p1 = engMgr.GetProcessor("T2124P1", i);

                if (t2124p1 != null && t2124p1.HasSFDRecords)
                {
                    validType[validCount] = 2;
                    validProcessors[validCount] = t2124p1;
                    validCount++;
                }
            }

            for (int x = 0; x < 6; x++)
            {
                TaxFormProcessor t2042p1 = engMgr.GetProcessor("T2042P1", x);
                if (t2042p1 != null && t2042p1.HasSFDRecords)
                {
                    validType[validCount] = 3;
                    validProcessors[validCount] = t2042p1;
                    validCount++;
                }
            }


            for (int i = 0; i < TaxFormT776Processor.T776COUNT; i++)
            {
                TaxFormProcessor t776p1 =
                    engMgr.GetProcessor("T776P1", i);
                if (t776p1 != null && t776p1.HasSFDRecords)
                {

                    validType[validCount] = 4;
                    validProcessors[validCount] = t776p1;
                    validCount++;
                }
            }

            for (int i = 0; i < 3; i++)
            {
                TaxFormProcessor t777p1 =
                    engMgr.GetProcessor("T777", i);
                if (t777p1 != null && t777p1.HasSFDRecords)
                {

                    validType[validCount] = 5;
                    validProcessors[validCount] = t777p1;
                    validCount++;
                }
            }

            int use = -1;

            // The first call takes slot 0 whenever any candidate exists. The second call takes
            // slot 1 only when exactly two were found, so a single candidate with first=false
            // leaves use at -1.
            if (validCount > 0 && first)
            {
                use = 0;
            }

            if (validCount == 2 && !first)
            {
                use = 1;
            }

            if (use != -1)
            {
                if (validType[use] == 1)
                {
                    return GenerateT5013BarCode(intB[use]);
                }
                return validProcessors[use].GetBarCode();
            }
            else
            {
                // When no candidate is chosen, the TL2 row for this processor decides the result:
                // style-8 text if any of L8523, L9200 or L8528 is non-zero, otherwise an empty
                // string.
                TaxDataRep.TL2Row tl2 =
                    engMgr.DataCache.TL2.Rows[rowId] as TaxDataRep.TL2Row;

                if (Nzero(tl2.L8523) || Nzero(tl2.L9200) || Nzero(tl2.L8528))
                    return GenBarCodeForTL2();
                return "";
            }

        }

        /*
         * Style 8 barcode
         */
        private string GenBarCodeForTL2()
        {

            // Produces a fixed-layout record starting with "8", made of blank and zero placeholder
            // fields around the SIN. It is followed by the non-zero TL2 line entries and "-EOD".
            // Only the SIN and the three line amounts come from data.
            TaxDataRep.TL2Row tl2 =
                engMgr.DataCache.TL2.Rows[rowId] as TaxDataRep.TL2Row;

            string barcode = "8";

            barcode = barcode + "  ";

            barcode = barcode + "0";

            //SIN 
            barcode = barcode + "000000";
            // The SIN text goes in as ToString produces it, after a six-zero pad, with no width
            // check.
            barcode = barcode + userInfo.SIN.ToString();

            barcode = barcode + FixStrSize(" ", 30);
            barcode = barcode + FixStrSize(" ", 30);

            barcode = barcode + "      ";

            barcode = barcode + "00000000";

            barcode = barcode + "00000000";

            barcode = barcode + "000000000";

            barcode = barcode + "0000";

            barcode = barcode + "        ";

            barcode = barcode + "0";

            barcode = barcode + FixStrSize(" ", 15);

            barcode = barcode + "    ";

            barcode = barcode + FixStrSize(" ", 96);

            barcode = barcode + FixStrSize(" ", 96);

            barcode = barcode + "   ";

            // Each of the three identical blocks adds 30 + 30 spaces plus 8 and 6 zeros, 74
            // characters in all.
            for (int i = 0; i < 3; i++)
            {
                barcode = barcode + FixStrSize(" ", 30);
                barcode = barcode + FixStrSize(" ", 30);
                barcode = barcode + "00000000";
                barcode = barcode + "000000";
            }

            // ok, append the three lines

            bool firstLine = true;
            // Entries are written as code followed by amount, in the order 8523, 8528, 9200.
            // firstLine puts a "-" only between entries. For example, L8523=0, L8528=120.4 and
            // L9200=50 give "8528120-920050".
            if (Nzero(tl2.L8523))
            {
                // Math.Round to two places followed by the int cast drops the cents: 120.456
                // becomes 120.46, then 120.
                string strNum =
                    Convert.ToString((int)Math.Round(tl2.L8523, 2));
                barcode = barcode + "8523" + strNum;
                firstLine = false;
            }

            if (Nzero(tl2.L8528))
            {
                string strNum =
                    Convert.ToString((int)Math.Round(tl2.L8528, 2));
                if (!firstLine)
                {
                    barcode = barcode + "-";
                }
                barcode = barcode + "8528" + strNum;
                firstLine = false;
            }

            if (Nzero(tl2.L9200))
            {
                string strNum =
                    Convert.ToString((int)Math.Round(tl2.L9200, 2));

                if (!firstLine)
                {
                    barcode = barcode + "-";
                }
                barcode = barcode + "9200" + strNum;
            }

            //append bar code generate end maker
            barcode = barcode + "-EOD";

            return barcode;
        }

        public string GenBarCodeDataForSFD(bool first)
        {
            try
            {
                // The header is "03" plus "01" for the first supporting record or "02" for the
                // second, followed by the body from GetBarCodeForSFD.
                string barCode = "03";

                if (first) barCode += "01";
                else barCode += "02";

                barCode += GetBarCodeForSFD(first);

                // The four-digit prefix counts its own four characters. A 96-character record gets
                // "0100", and an empty body still gives "00080301". PadLeft never shortens, so a
                // length of 10000 or more gives a five-digit prefix.
                string s = Convert.ToString((barCode.Length) + 4);

                s = s.PadLeft(4, '0');

                barCode = barCode.Insert(0, s);

                return barCode;
            }
            catch (Exception ex)
            {
                // Before the exception is rethrown, notification suppression is cleared so a
                // failure does not leave the manager silent.
                engMgr.DisableNotification = false;
                throw ex;
            }
        }

        public string GenBarCodeData()
        {
            try
            {
                // Fixed-width header fields come first, in a set order. After that come optional
                // "-" items, the federal table data, the optional provincial table data and
                // "-EOD". The length prefix is inserted last, so field positions depend on every
                // width below staying as written.
                string barCode = "";

                //Record Type
                string str = "106";

                //Return Type
                string RetTypeG = "G";
                string Year = TaxEngineManager.TAX_YEARST;

                string SIN = userInfo.SIN.ToString();

                string prov = ProvicialSymbol(GetString(userInfo, "ResCur")).Trim();

                string discounterNum = "00000000";

                // For the Mac client, the version value written near the end of the header
                // changes.
                if (_isMac) str = "111";  //for MAC client, still has 111
                bool nzeroL6507 = false;

                // Only the non-free product switches the return type to "F" and checks RC71 L6507.
                // When L6507 is non-zero, the discounter number replaces the zeros. nzeroL6507 is
                // kept for the sender-type item further down.
                if (TaxApplication.ProductVersion != ProductVersionType.FreeZenleRex)
                {
                    RetTypeG = "F";

                    nzeroL6507 = Nzero(GetValue("RC71", "L6507"));

                    if (nzeroL6507)
                    {
                        discounterNum = FixStrSize(TaxApplication.EfileSettings.DiscounterNumber, 8);
                    }
                }


                // For MB, any "*" is removed from MBT1005 L6084N and written back, so generating
                // the record changes stored data. Notifications are off during the write, and the
                // previous flag is restored in finally even if the write throws.
                if (ProvSymbol.Equals("MB"))
                {
                    bool savedflag = engMgr.DisableNotification;
                    try
                    {
                        engMgr.DisableNotification = true;
                        string name
                                    = GetString("MBT1005", "L6084N");
                        //remove the "*""
                        if (name.Contains("*"))
                        {
                            engMgr.SetData("MBT1005", "L6084N", name.Replace("*", ""));
                        }

                    }
                    finally
                    {
                        engMgr.DisableNotification = savedflag;
                    }
                }

                barCode = barCode + "01";

                //Year
                barCode = barCode + Year;

                //Disconnt No
                barCode = barCode + discounterNum;

                //Sin
                barCode = barCode + SIN;

                //DOB
                barCode = barCode + userInfo.DateOfBirth;

                //Province of Res
                barCode = barCode + ProvSymbol;

                //Province of Employ
                barCode = barCode + ProvSymbol;

                //Marital status
                barCode = barCode + userInfo.MaritalStatus;

                //Spouse SIN

                string tmpStr = "000000000";
                // Spouse SIN and name stay as zeros and four spaces unless marital status is "1"
                // or "2", or "3" with Netfile L5522_2 "Yes". A SIN that is not nine characters
                // falls back to zeros, and the name is fixed to four characters by FixStrSize.
                string spouseName = "    ";

                if (userInfo.MaritalStatus.Equals("1") || userInfo.MaritalStatus.Equals("2") ||
                    ((userInfo.MaritalStatus.Equals("3")) &&
                        GetString(Netfile, "L5522_2").Equals("Yes")))
                {
                    tmpStr = Convert.ToString(userInfo.SpouseSIN);
                    if (tmpStr.Length != 9) tmpStr = "000000000";

                    spouseName = GetString(userInfo, "SpouseFirstName");
                    if (spouseName.Length == 0) spouseName = "    ";
                    else spouseName = FixStrSize(spouseName, 4);
                }
                barCode = barCode + tmpStr;
                // first 4 characters of the spouse's first name
                barCode = barCode + spouseName;

                //FirstN+ " "+ initial
                string initial = "";

                if (!userInfo.IsInitialNull())
                {
                    initial = userInfo.Initial;
                }

                // When there is no initial, the name still carries a trailing space before
                // FixStrSize brings it to 30 characters.
                barCode = barCode + FixStrSize(userInfo.FirstName + " " + initial, 30);

                //lastname
                barCode = barCode + FixStrSize(userInfo.LastName, 30);

                //careof
                string care = "";
                if (!userInfo.IsCareOfNull() && userInfo.CareOf.Length != 0)
                {
                    care = userInfo.CareOf;
                }

                barCode = barCode + FixStrSize(care, 26);

                //mailing adr
                tmpStr = "";
                // The mailing line is built in order: rural route, post office box, then
                // apartment, street number and street name, joined by spaces. "RR" is added when
                // missing (case-insensitive). A box without "BOX" or "CP" gets "CP " in French and
                // "PO Box " otherwise. Example: RR "5", box "12", street "10 Main" gives "RR5 PO
                // Box 12 10 Main".
                if (!userInfo.IsRRNull() && userInfo.RR.Length != 0)
                {
                    if (!userInfo.RR.ToUpper().Contains("RR"))
                    {
                        tmpStr = "RR" + userInfo.RR;
                    }
                    else
                    {
                        tmpStr = userInfo.RR;
                    }
                }

                string tmpStr1 = "";
                if (!userInfo.IsPoBoxNull() && userInfo.PoBox.Length != 0)
                {
                    tmpStr1 = MakeValidAddress(userInfo.PoBox);
                    if (!tmpStr1.ToUpper().Contains("BOX") && !tmpStr1.ToUpper().Contains("CP"))
                    {
                        if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH)
                            tmpStr1 = "CP " + tmpStr1;
                        else
                            tmpStr1 = "PO Box " + tmpStr1;
                    }

                    tmpStr = tmpStr + " " + tmpStr1;
                }

                tmpStr1 = "";
                if (!userInfo.IsAptNumbNull() && userInfo.AptNumb.Length > 0)
                {
                    tmpStr1 = tmpStr1 + userInfo.AptNumb + " ";
                }

                if (!userInfo.IsStreetNumbNull() && userInfo.StreetNumb.Length > 0)
                {
                    tmpStr1 = tmpStr1 + userInfo.StreetNumb + " ";
                }

                if (!userInfo.IsStreetNameNull() && userInfo.StreetName.Length > 0)
                {
                    tmpStr1 += userInfo.StreetName;
                }

                if (tmpStr1.Length != 0)
                {
                    tmpStr = tmpStr + " " + tmpStr1;
                }

                // The leading space left when no rural route exists is removed by Trim before
                // MakeValidAddress and the 60-character fit.
                barCode = barCode + FixStrSize(MakeValidAddress(tmpStr.Trim()), 60);


                //City
                barCode = barCode + FixStrSize(MakeValidAddress(userInfo.City), 50);

                //Province
                barCode = barCode + userInfo.ProvTerr;

                //Postal Code
                barCode = barCode + userInfo.PostalCode;

                //Email
                barCode = barCode + FixStrSize(userInfo.IsEmailNull() ? " " : userInfo.Email, 75);

                //mov out of date
                tmpStr = "00000000";
                // The move date is used only when it is exactly eight characters; any other length
                // writes eight zeros.
                if (!userInfo.IsMovDtNull() && userInfo.MovDt.Length == 8)
                {
                    tmpStr = userInfo.MovDt;
                }

                barCode = barCode + tmpStr;

                //Address change
                tmpStr = "0";
                // Yes/No fields map to "1"/"2", with "0" for null or any other text; the same
                // three-way pattern is used for citizenship and the two-digit field that follows
                // it.
                if (!userInfo.IsAdrChNull())
                {
                    if (string.Equals(userInfo.AdrCh, "Yes"))
                    {
                        tmpStr = "1";
                    }
                    else if (string.Equals(userInfo.AdrCh, "No"))
                    {
                        tmpStr = "2";
                    }
                }

                barCode = barCode + tmpStr;


                //Phone Number
                tmpStr = GetString(userInfo, "PhoneHome");
                if (tmpStr.Length != 10)
                {
                    tmpStr = GetString(userInfo, "PhoneWork");
                }

                if (tmpStr.Length != 10)
                {
                    tmpStr = "0000000000";
                }

                barCode = barCode + tmpStr;

                //Language
                barCode = barCode + (userInfo.Language.Equals("English") ? "1" : "2");

                // The support-field flags must be cleared and then marked from both tables before
                // GenIfSupportField and the two GenTableBarCodeData calls below read them, so
                // these calls must stay ahead of those.
                ResetSupportFieldSet();

                DataTable fedTabel = GetFedNetFileTable();
                DataTable provTable = GetProvNetFileTable();

                SetSupportFieldForTable(fedTabel);
                SetSupportFieldForTable(provTable);

                //Spouse's net income
                string snincome = "";
                string succbc = "";
                string succrc = "";

                // Spouse amounts are written only for a married return. Each is truncated to an
                // integer, cut to its first nine digits if longer, and then zero-padded to nine.
                // For example, 45678.9 becomes "000045678", and a zero or skipped amount becomes
                // nine zeros.
                if (IsNetfileMaried)
                {
                    if (!GetString(userInfo, "SpouseNoInc").Equals("Yes") &&
                        !Zero(userInfo.SpouceNetIncome))
                    {
                        snincome = Convert.ToString((int)userInfo.SpouceNetIncome);
                    }

                    if (!Zero(userInfo.SpouceUCCB))
                    {
                        succbc = Convert.ToString((int)userInfo.SpouceUCCB);
                    }

                    if (!Zero(userInfo.SpouceUCCR))
                    {
                        succrc = Convert.ToString((int)userInfo.SpouceUCCR);
                    }
                }
                if (snincome.Length > 9)
                {
                    snincome = snincome.Substring(0, 9);
                }
                snincome = snincome.PadLeft(9, '0');

                barCode = barCode + snincome;

                if (succbc.Length > 9)
                {
                    succbc = succbc.Substring(0, 9);
                }

                succbc = succbc.PadLeft(9, '0');
                barCode = barCode + succbc;

                if (succrc.Length > 9)
                {
                    succrc = succrc.Substring(0, 9);
                }
                succrc = succrc.PadLeft(9, '0');
                barCode = barCode + succrc;
                // Death and bankruptcy data are only written by the non-free product; otherwise
                // they are filled with flag "0" and zeros of the same width.
                if (engMgr.IsDead && TaxApplication.ProductVersion != ProductVersionType.FreeZenleRex)
                {
                    barCode = barCode + "1";
                    barCode = barCode + userInfo.DateOfDeath;
                }
                else
                {
                    barCode = barCode + "0";
                    barCode = barCode + "00000000";
                }

                if (engMgr.IsBankrupt && TaxApplication.ProductVersion != ProductVersionType.FreeZenleRex)
                {
                    barCode = barCode + "1";
                    string pbi9 = "000000000";
                    // Post-bankruptcy income fills the first nine-digit slot. The second slot
                    // repeats it only for MB and is zeros elsewhere.
                    if ((int)userInfo.PostBankruptInc != 0)
                    {
                        pbi9 = Convert.ToString((int)userInfo.PostBankruptInc);
                    }

                    barCode = barCode + pbi9.PadLeft(9, '0');
                    if (ProvSymbol.Equals("MB"))
                    {
                        barCode = barCode + pbi9.PadLeft(9, '0');
                    }
                    else
                    {
                        barCode = barCode + "000000000";
                    }
                }
                else
                {
                    barCode = barCode + "0";
                    barCode = barCode + "000000000";
                    barCode = barCode + "000000000";
                }

                //Number of supporting forms
                string tmpStr2 = "00";
                // SFDBarCodeCount only returns 0, 1 or 2, so in practice the bankruptcy flag
                // decides this. The value written is SFDCount padded to two digits, not the
                // adjusted count.
                int baseSFDCount = SFDBarCodeCount;
                if (baseSFDCount <= 2 && !engMgr.IsBankrupt)
                {
                    tmpStr2 = Convert.ToString(SFDCount);
                    tmpStr2 = tmpStr2.PadLeft(2, '0');
                }

                barCode = barCode + tmpStr2;

                //barcode version
                barCode = barCode + str;

                //barcode type
                barCode = barCode + RetTypeG;


                if (TaxApplication.ProductVersion != ProductVersionType.FreeZenleRex)
                {
                    // The stored license key is used when present and non-empty, and "Freeversion"
                    // otherwise. The free product writes 37 spaces instead.
                    string largeKey = ApplicationStorage.GetProperty("LicKey");
                    string providerInfo = (largeKey != null && !largeKey.Equals(string.Empty))
                                            ? largeKey : "Freeversion";

                    barCode = barCode + FixStrSize(providerInfo, 37);
                }
                else
                {
                    barCode = barCode + FixStrSize(" ", 37);
                }

                //Record Version Date
                barCode = barCode + ReleaseDate;

                // The column is tested for null through the table schema before the typed property
                // is read; only "SpouseSelfEmpl" gives "1".
                if (!userInfo.IsNull(userInfo.Table.Columns["SpouseSelfEmployed"]))
                {
                    barCode = barCode + (userInfo.SpouseSelfEmployed.Equals("SpouseSelfEmpl") ? "1" : "0");
                }
                else
                {
                    barCode = barCode + "0";
                }

                //Citizenship
                tmpStr2 = "0";
                if (GetString(userInfo, "Citizen").Equals("CitNo"))
                {
                    tmpStr2 = "2";
                }
                else if (GetString(userInfo, "Citizen").Equals("CitYes"))
                {
                    tmpStr2 = "1";
                }

                barCode = barCode + tmpStr2;

                //Elections Canada
                tmpStr2 = "00";
                if (GetString(userInfo, "ElectionsCanada").Equals("ElectNo"))
                {
                    tmpStr2 = "02";
                }
                else if (GetString(userInfo, "ElectionsCanada").Equals("ElectYes"))
                {
                    tmpStr2 = "01";
                }

                barCode = barCode + tmpStr2;

                // The province-specific fields default to "0", "00000", "0", "0" and "0" and are
                // written in a fixed order of nine characters in total. YT and BC fill the
                // five-character ID and both yes/no flags. NL fills only the first flag. NT reads
                // FirstNationId as Yes/No, accepts a Tlicho value of 1 through 5, and treats any
                // Tlicho2 text starting with "Y" as yes.
                string tmpStr3 = "00000";
                tmpStr2 = "0";
                tmpStr = "0";
                string b112tmpStr4 = "0";
                string b112tmpStr5 = "0";

                if (ProvSymbol.Equals("YT") ||
                    ProvSymbol.Equals("BC"))
                {
                    var tlicho = GetString("UserInfo", "Tlicho");

                    tmpStr3 = GetString(userInfo, "FirstNationId");
                    if (tmpStr3.Length != 5)
                    {
                        tmpStr3 = "00000";
                    }
                    if (tlicho.Equals("Yes"))
                    {
                        tmpStr2 = "1";
                    }
                    else if (tlicho.Equals("No"))
                    {
                        tmpStr2 = "2";
                    }

                    if (!userInfo.IsTlicho2Null())
                    {
                        if (userInfo.Tlicho2.Equals("Yes"))
                        {
                            tmpStr = "1";
                        }
                        else if (userInfo.Tlicho2.Equals("No"))
                        {
                            tmpStr = "2";
                        }
                    }
                }
                else
                if (ProvSymbol.Equals("NL"))
                {
                    var tlicho = GetString("UserInfo", "Tlicho");

                    if (tlicho.Equals("Yes"))
                    {
                        tmpStr2 = "1";
                    }
                    else if (tlicho.Equals("No"))
                    {
                        tmpStr2 = "2";
                    }
                }
                else
                if (ProvSymbol.Equals("NT"))
                {
                    string ntHasFirstNationId = GetString("UserInfo", "FirstNationId");
                    if (ntHasFirstNationId.Equals("Yes"))
                    {
                        tmpStr2 = "1";
                    }
                    else if (ntHasFirstNationId.Equals("No"))
                    {
                        tmpStr2 = "2";
                    }

                    string tlicho = GetString("UserInfo", "Tlicho").Trim();
                    int tlichoNum = 0;
                    if (int.TryParse(tlicho, out tlichoNum) && tlichoNum >= 1 && tlichoNum <= 5)
                    {
                        b112tmpStr4 = tlicho;
                    }

                    string tlicho2 = GetString("UserInfo", "Tlicho2").Trim();
                    if (tlicho2.StartsWith("Y"))
                    {
                        b112tmpStr5 = "1";
                    }else if (tlicho2.Equals("No"))
                    {
                        b112tmpStr5 = "2";
                    }
                }

                barCode = barCode + tmpStr2; //fn
                barCode = barCode + b112tmpStr4;
                barCode = barCode + b112tmpStr5;
                barCode = barCode + tmpStr3; //fnid
                barCode = barCode + tmpStr; //yfn

                // The residence province is written only when it is two characters and differs
                // from the mailing province; otherwise two spaces keep the width.
                if (prov.Length == 2 && !prov.Equals(userInfo.ProvTerr))
                {
                    barCode = barCode + prov;
                }
                else
                {
                    barCode = barCode + "  ";
                }

                barCode = barCode + "266";

                // has foreign property
                if (userIncome.ForeignProperty.Equals("ForeignPropYes"))
                {
                    barCode = barCode + "1";
                }
                else
                {
                    barCode = barCode + "2";
                }

                // The sender-type item depends on the product and on whether a discount amount
                // exists. The filer number is added only when it is five characters, starts with a
                // letter and the rest parses as an integer; for example, "A1234" gives
                // "-489A1234". Any exception is swallowed, so the item is simply left out.
                if (TaxApplication.IsProductVersionNetfile)
                {
                    barCode += "-4902"; //CE-B61-Record Sender Type
                }
                else
                {
                    if (nzeroL6507)
                    {
                        barCode += "-4903"; //CE-B61-Record Sender Type
                    }
                    else
                    {
                        barCode += "-4901"; //CE-B61-Record Sender Type
                    }

                    string efilerno = TaxApplication.eFilerNumber;
                    if (efilerno.Length == 5)
                    {
                        try
                        {
                            int tmp;
                            if (char.IsLetter((efilerno.Substring(0, 1)).ToCharArray()[0]) &&
                                Int32.TryParse(efilerno.Substring(1), out tmp))
                            {

                                barCode = barCode
                                    + "-489" + efilerno;
                            }
                        }
                        catch (Exception)
                        {
                            //just fail on generating the record
                        }
                    }
                }


                // From here on, each optional item is added as "-" followed by its code and value,
                // and only when its condition holds.
                string li487 = GetString(Netfile, "L487");
                if (li487.Equals("Yes"))
                {
                    barCode = barCode + "-4871";
                }

                string li9906 = GetString(Netfile, "L9906");
                if (li9906.Equals("Yes"))
                {
                    barCode = barCode + "-99067";
                }

                string li9905 = GetString(Netfile, "L9905");
                if (li9905.Equals("Yes"))
                {
                    barCode = barCode + "-99057";
                }

                if (NoIncome)
                {
                    barCode += "-99157";
                }

                // The spouse-no-income item needs a married status, SpouseNoInc "Yes" and zero
                // spouse net income. With Netfile L5522_1 "Yes", GenIfSupportField(5522) decides,
                // but marital status "1" or "2" always lets it through.
                if (IsMaried)
                {
                    tmpStr = GetString(userInfo, "SpouseNoInc");
                    if (tmpStr.Equals("Yes") && Zero(userInfo.SpouceNetIncome))
                    {
                        bool funcb21 = true;
                        if (GetString(Netfile, "L5522_1").Equals("Yes"))
                        {
                            funcb21 = GenIfSupportField(5522);
                        }
                        if (userInfo.MaritalStatus.Equals("1") || userInfo.MaritalStatus.Equals("2"))
                        {
                            funcb21 = true;
                        }

                        if (funcb21)
                        {
                            barCode += "-99187";
                        }
                    }
                }

                // The federal table data comes after a separator even when it is empty.
                barCode = barCode + "-";
                barCode = barCode + GenTableBarCodeData(fedTabel);

                // A non-zero T4 Line81 with a zero L371 adds the fixed "-3711". Otherwise, for QC
                // with L5032 zero and L371 non-zero, the truncated L371 amount is used instead.
                if (Nzero(GetMultiValue("T4", "Line81")) &&
                    Zero(Netfile.L371))
                {
                    barCode = barCode + "-3711";
                }
                else
                if (ProvSymbol.Equals("QC") && Zero(Netfile.L5032)
                    && Nzero(Netfile.L371))
                {
                    barCode = barCode +
                        "-371" + Convert.ToString((int)Netfile.L371);
                }

                // Sums are taken across all T2124P4 and T2042P4 instances; each total is truncated
                // to an integer and added only when NzeroDol accepts it.
                double employerCode =
                    GetMultiValue("T2124P4", "LineG") +
                        GetMultiValue("T2042P4", "LineG");

                double employerAmount =
                    GetMultiValue("T2124P4", "LineI") +
                        GetMultiValue("T2042P4", "LineI");

                if (NzeroDol(employerCode))
                {
                    barCode = barCode +
                        "-9900" + Convert.ToString((int)employerCode);
                }

                if (NzeroDol(employerAmount))
                {
                    barCode = barCode +
                        "-9901" + Convert.ToString((int)employerAmount);
                }


                // Each paired item is added when the T1170 amount is non-zero but the matching
                // capital-gain or Schedule 3 line is still zero.
                TaxDataRep.T1170Row t1170 = engMgr.DataCache.T1170.Rows[rowId] as TaxDataRep.T1170Row;
                if (Nzero(t1170.L6822) &&
                    Zero(GetValue("UserCapitalGain", "Line132")))
                {
                    barCode = barCode + "-1321-1311";
                }

                if (Nzero(t1170.L6824) &&
                    Zero(GetValue("UserSchedule3", "Line153")))
                {
                    barCode = barCode + "-1531-1511";
                }

                // Branch, institution and account numbers are each added only when non-empty, so a
                // partly filled deposit record yields only some of the three.
                if (HasDirectDeposit())
                {
                    tmpStr = GetString("T1DD", "DD_BrNu");
                    if (tmpStr.Length != 0)
                    {
                        barCode = barCode + "-460" + tmpStr;
                    }

                    tmpStr = GetString("T1DD", "DD_InNu");
                    if (tmpStr.Length != 0)
                    {
                        barCode = barCode + "-461" + tmpStr;
                    }

                    tmpStr = GetString("T1DD", "DD_AcNu");
                    if (tmpStr.Length != 0)
                    {
                        barCode = barCode + "-462" + tmpStr;
                    }
                }

                if (TaxApplication.ProductVersion != ProductVersionType.FreeZenleRex)
                {
                    // discount key process
                    if (Nzero(GetValue("RC71", "L6507")))
                    {
                        barCode = barCode + "-6505" + ToDolCents(userTaxResult.Line484);
                        barCode = barCode + "-6507" + ToDolCents(GetValue("RC71", "L6507"));
                        barCode = barCode + "-6509" + GetString("RC71", "L6509Y") +
                            GetString("RC71", "L6509M") +
                            GetString("RC71", "L6509D");
                    }
                }

                // The provincial table data, unlike the federal part, gets a separator only when
                // it produced text.
                string anoherPartOfBarCode = GenTableBarCodeData(provTable);
                if (anoherPartOfBarCode.Length != 0)
                {
                    barCode = barCode + "-";
                    barCode = barCode + anoherPartOfBarCode;
                }

                //append bar code generate end maker
                barCode = barCode + "-EOD";

                // The same self-counting four-digit length prefix as the supporting record is
                // used; for example, a 996-character body gets "1000".
                string lenCode = Convert.ToString(barCode.Length + 4);
                lenCode = lenCode.PadLeft(4, '0');
                barCode = barCode.Insert(0, lenCode);


                return barCode;
            }
            catch (Exception ex)
            {
                engMgr.DisableNotification = false;
                throw ex;
            }
        }

        public static XmlSchemaSet T1135_XSD
        {
            get
            {
                // A new schema set is built on every get from six embedded resources named after
                // assemblyName. Each is added with a null target namespace, so the namespace
                // declared inside each schema is used. A missing resource makes the stream null,
                // and the reader constructor fails.
                System.Reflection.Assembly myAssembly
                    = System.Reflection.Assembly.GetExecutingAssembly();

                XmlSchemaSet xs = new XmlSchemaSet();

                XmlTextReader reader = new XmlTextReader(
                    myAssembly.GetManifestResourceStream(assemblyName + ".XML.ForeignIncomeVerificationStatement.xsd"));
                xs.Add(null, reader);
                reader = new XmlTextReader(
                    myAssembly.GetManifestResourceStream(assemblyName + ".XML.electronicfilingcommon.xsd"));
                xs.Add(null, reader);
                reader = new XmlTextReader(
                    myAssembly.GetManifestResourceStream(assemblyName + ".XML.cracommonstructures.xsd"));
                xs.Add(null, reader);

                reader = new XmlTextReader(
                    myAssembly.GetManifestResourceStream(assemblyName + ".XML.standarddatatypes.xsd"));
                xs.Add(null, reader);
                reader = new XmlTextReader(
                    myAssembly.GetManifestResourceStream(assemblyName + ".XML.xml.xsd"));
                xs.Add(null, reader);
                reader = new XmlTextReader(
                    myAssembly.GetManifestResourceStream(assemblyName + ".XML.survey.xsd"));
                xs.Add(null, reader);

                return xs;
            }
        }

        public StringCollection ValidateT1135()
        {
            // Errors are collected as localized messages instead of being thrown; an empty
            // collection means the row passed every check.
            StringCollection validatekErr = new StringCollection();

            TaxDataRep.T1135Row t1135 = this.engMgr.DataCache.T1135.Rows[this.rowId] as TaxDataRep.T1135Row;
            if (t1135.IsAorBNull() || !(t1135.AorB.Equals("A") || t1135.AorB.Equals("B")))
            {
                validatekErr.Add(TaxEngineNLS.ErrorMessage(MSGID.T1135_AorB_notSet));
            }

            if (!t1135.IsAorBNull() && t1135.AorB.Equals("A"))
            {
                if (!Zero(t1135.L1_4_5) ||
                    !Zero(t1135.L2_4_5) ||
                    !Zero(t1135.L3_4_5) ||
                    !Zero(t1135.L4_4_5) ||
                    !Zero(t1135.L5_4_5) ||
                    !Zero(t1135.L6_4_5) ||
                    !Zero(t1135.L7_4_5))
                {
                    if (Nzero(t1135.Revenu))
                    {
                        validatekErr.Add(TaxEngineNLS.ErrorMessage(MSGID.T1135_A_B_Filled));
                    }
                }
                else
                {
                    // A zero or null income or gain is accepted only when its matching nil flag
                    // starts with "Y".
                    if (t1135.IsRevenuNull() || Zero(t1135.Revenu))
                    {
                        if (t1135.IsIncNilNull() || !t1135.IncNil.StartsWith("Y"))
                        {
                            validatekErr.Add(TaxEngineNLS.ErrorMessage(MSGID.T1135_A_Income));
                        }
                    }
                    if (t1135.IsGorPNull() || Zero(t1135.GorP))
                    {
                        if (t1135.IsGPNilNull() || !t1135.GPNil.StartsWith("Y"))
                        {
                            validatekErr.Add(TaxEngineNLS.ErrorMessage(MSGID.T1135_A_GorP));
                        }
                    }
                    // The 250000 income limit is checked only in the branch where no part B
                    // amounts exist.
                    if (t1135.Revenu > 250000)
                    {
                        validatekErr.Add(TaxEngineNLS.ErrorMessage(MSGID.T1135_A_IncomeGT250K));
                    }
                    // The nested tests add one error only when none of A1 through A7 starts with
                    // "Y".
                    if (t1135.IsA1Null() || !t1135.A1.StartsWith("Y"))
                    {
                        if (t1135.IsA2Null() || !t1135.A2.StartsWith("Y"))
                        {
                            if (t1135.IsA3Null() || !t1135.A3.StartsWith("Y"))
                            {
                                if (t1135.IsA4Null() || !t1135.A4.StartsWith("Y"))
                                {
                                    if (t1135.IsA5Null() || !t1135.A5.StartsWith("Y"))
                                    {
                                        if (t1135.IsA6Null() || !t1135.A6.StartsWith("Y"))
                                        {
                                            if (t1135.IsA7Null() || !t1135.A7.StartsWith("Y"))
                                            {
                                                validatekErr.Add(TaxEngineNLS.ErrorMessage(MSGID.T1135_A_TypeProperty));
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                    // 至少填写一个国家代码
                    if (t1135.IsCnt1Null() || t1135.Cnt1.Length != 3)
                    {
                        // The error is added only if none of the three country codes is exactly
                        // three characters long.
                        if (t1135.IsCnt2Null() || t1135.Cnt2.Length != 3)
                        {
                            if (t1135.IsCnt3Null() || t1135.Cnt3.Length != 3)
                            {
                                validatekErr.Add(TaxEngineNLS.ErrorMessage(MSGID.T1135_A_CountryCode));
                            }
                        }

                    }
                }
            }
            if (!t1135.IsAorBNull() && t1135.AorB.Equals("B"))
            {

                if (Zero(t1135.L1_4_5) &&
                    Zero(t1135.L2_4_5) &&
                    Zero(t1135.L3_4_5) &&
                    Zero(t1135.L4_4_5) &&
                    Zero(t1135.L5_4_5) &&
                    Zero(t1135.L6_4_5) &&
                    Zero(t1135.L7_4_5))
                {
                    validatekErr.Add(TaxEngineNLS.ErrorMessage(MSGID.T1135_B_Not_Filled));
                }

                if (Nzero(t1135.Revenu) || Nzero(t1135.GorP))
                {
                    validatekErr.Add(TaxEngineNLS.ErrorMessage(MSGID.T1135_B_A_Filled));
                }

                if (!IsSectionValid("L1") ||
                    !IsSectionValid(engMgr.DataCache.T1135_AT1))
                {
                    validatekErr.Add(TaxEngineNLS.ErrorMessage1(MSGID.T1135_B_IncompleteLine, "1"));
                }

                if (!IsSectionValid("L2") ||
                    !IsSectionValid(engMgr.DataCache.T1135_AT2))
                {
                    validatekErr.Add(TaxEngineNLS.ErrorMessage1(MSGID.T1135_B_IncompleteLine, "2"));
                }

                if (!IsSectionValid("L3") ||
                    !IsSectionValid(engMgr.DataCache.T1135_AT3))
                {
                    validatekErr.Add(TaxEngineNLS.ErrorMessage1(MSGID.T1135_B_IncompleteLine, "3"));
                }

                if (!IsSectionValid("L4") ||
                    !IsSectionValid(engMgr.DataCache.T1135_AT4))
                {
                    validatekErr.Add(TaxEngineNLS.ErrorMessage1(MSGID.T1135_B_IncompleteLine, "4"));
                }

                if (!IsSectionValid("L5") ||
                    !IsSectionValid(engMgr.DataCache.T1135_AT5))
                {
                    validatekErr.Add(TaxEngineNLS.ErrorMessage1(MSGID.T1135_B_IncompleteLine, "5"));
                }

                if (!IsSectionValid("L6") ||
                    !IsSectionValid(engMgr.DataCache.T1135_AT6))
                {
                    validatekErr.Add(TaxEngineNLS.ErrorMessage1(MSGID.T1135_B_IncompleteLine, "6"));
                }

                if (!IsSectionValid("L7") ||
                    !IsSectionValid(engMgr.DataCache.T1135_AT7))
                {
                    validatekErr.Add(TaxEngineNLS.ErrorMessage1(MSGID.T1135_B_IncompleteLine, "7"));
                }

            }

            // Certification
            if (t1135.Isc_pnameNull() || t1135.c_pname.Length==0)
            {
                // The certification name is required for every row, whatever part was chosen.
                validatekErr.Add(TaxEngineNLS.ErrorMessage(MSGID.T1135_CertNameRequire));
            }
            return validatekErr;

        }

        private bool IsSectionValid(string tabeid)
        {
            // For each of columns 1–4, a column counts as filled when any cell from row 3 to
            // maxRow is non-zero after int truncation. A filled column needs both row 1 and row 2
            // text, and an unfilled one must have neither. For example, L2_4_3 = 100 requires both
            // L2_1_3 and L2_2_3.
            int maxRow = 6;
            int maxCol = 4;

            if (tabeid.Equals("L1"))
                maxRow = 5;

            for (int i = 1; i <= maxCol; i++)
            {
                // scan each row
                bool filled = false;
                for (int j = 3; j <= maxRow; j++)
                {
                    string keyname = string.Format("_{0}_{1}", j, i);

                    // The cast truncates, so a value such as 0.5 counts as empty.
                    if ((int)GetValue(engMgr.DataCache.T1135, tabeid + keyname) != 0)
                    {
                        filled = true;
                        break;
                    }
                }
                string attr = GetString("T1135", tabeid + "_1_" + Convert.ToString(i));
                string amount = GetString("T1135", tabeid + "_2_" + Convert.ToString(i));

                if (filled)
                {
                    if (attr.Length == 0 || amount.Length == 0)
                    {
                        return false;
                    }
                }

                if (!filled)
                {
                    if (attr.Length != 0 || amount.Length != 0)
                    {
                        return false;
                    }
                }
            }
            return true;

        }

        private bool IsSectionValid(DataTable tab)
        {
            // Each attached row follows the same rule: a non-zero Col1, Col2 or Col3 requires both
            // Desc and Code, and an all-empty row must have neither. A table with no rows is
            // valid.
            foreach (DataRow currRow in tab.Rows)
            {
                // Null cells are skipped before the cast, and the cast expects the amount columns
                // to hold double values.
                bool filled = (!currRow.IsNull("Col1") && NzeroDol((double)currRow["Col1"])) ||
                              (!currRow.IsNull("Col2") && NzeroDol((double)currRow["Col2"])) ||
                              (!currRow.IsNull("Col3") && NzeroDol((double)currRow["Col3"]));

                string attr = "";
                string amount = "";

                if (!currRow.IsNull("Desc"))
                {
                    attr = currRow["Desc"].ToString();
                }

                if (!currRow.IsNull("Code"))
                {
                    amount = currRow["Code"].ToString();
                }

                if (filled)
                {
                    if (attr.Length == 0 || amount.Length == 0)
                    {
                        return false;
                    }
                }

                if (!filled)
                {
                    if (attr.Length != 0 || amount.Length != 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

    }
}
