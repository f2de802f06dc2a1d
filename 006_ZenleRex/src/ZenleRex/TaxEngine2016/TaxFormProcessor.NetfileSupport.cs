using System;
using System.Data;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// The formatting, checking and line helpers of NETFILE/EFILE, the barcodes and the filed-lines
    /// snapshot.
    /// </summary>
    public abstract partial class TaxFormProcessor : NetfileEfileHandlerInterface
    {
        /// <summary>
        /// The slip (for example "T5(2)") whose foreign tax has no foreign income; set by the
        /// T2209 processing, reported by the NETFILE validation.
        /// </summary>
        protected string T2209_TslipInError = "";

        #region versions and amounts

        /// <summary>
        /// Major.minor.revision of this release; the NETFILE and the EFILE editions have their own
        /// minor numbers.
        /// </summary>
        public static string CurrentVersion
        {
            get
            {
                if (TaxApplication.IsProductVersionNetfile)
                    return string.Format("{0}.{1}.{2}", _currentMajorVersion, _currentNEMinorVersion, _currentNEMinorMinorVersion);
                return string.Format("{0}.{1}.{2}", _currentMajorVersion, _currentEFMinorVersion, _currentEFtMinorMinorVersion);
            }
        }

        /// <summary>
        /// An amount in cents without a decimal point: 512.34 gives "51234".
        /// </summary>
        protected static string ToDolCents(double val)
        {
            return Convert.ToString((long)Math.Round(val * 100, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// A filed amount: whole dollars as an integer, otherwise with two decimals.
        /// </summary>
        private static string FieldAmount(double val)
        {
            val = Math.Round(val, 2);
            return val == Math.Truncate(val) ? Convert.ToString((long)val) : val.ToString("0.00", CultureInfo.InvariantCulture);
        }

        #endregion

        #region fixed-width text

        /// <summary>
        /// Left-justified text of exactly size characters: cut, or padded with spaces.
        /// </summary>
        protected string FixStrSize(string str, int size)
        {
            return FixStrSizeRight(str, size, ' ');
        }

        /// <summary>
        /// Right-justified text of exactly size characters: cut, or padded on the left with pad
        /// ("42" at 9 with '0' gives "000000042").
        /// </summary>
        protected string FixStrSize(string str, int size, char pad)
        {
            return str.Length > size ? str.Substring(0, size) : str.PadLeft(size, pad);
        }

        protected string FixStrSizeRight(string str, int size, char pad)
        {
            return str.Length > size ? str.Substring(0, size) : str.PadRight(size, pad);
        }

        protected string MaxStrSize(string str, int size)
        {
            return str.Length > size ? str.Substring(0, size) : str;
        }

        /// <summary>
        /// Keeps the letters and digits of the filing's character set (ISO-8859-1) and the given
        /// punctuation; anything else becomes a space, and runs of spaces become one.
        /// </summary>
        private static string ValidChars(string str, string punctuation)
        {
            char[] chars = str.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (!(char.IsLetterOrDigit(chars[i]) && chars[i] <= '\u00FF') && punctuation.IndexOf(chars[i]) < 0)
                    chars[i] = ' ';
            }
            return string.Join(" ", new string(chars).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        protected string MakeValidName(string str)
        {
            return ValidChars(str, "-'.&");
        }

        protected string MakeValidName(string str, int maxSize)
        {
            return MaxStrSize(MakeValidName(str), maxSize);
        }

        protected string MakeValidAddress(string str)
        {
            return ValidChars(str, "-'.,/#&");
        }

        protected string MakeValidAddress(string str, int maxSize)
        {
            return MaxStrSize(MakeValidAddress(str), maxSize);
        }

        /// <summary>
        /// Names for Revenu Québec: letters, digits, spaces, hyphens, apostrophes and periods.
        /// </summary>
        protected string MakeQCValidName(string str)
        {
            return ValidChars(str, "-'.");
        }

        protected string MakeQCValidName(string str, int maxSize)
        {
            return MaxStrSize(MakeQCValidName(str), maxSize);
        }

        /// <summary>
        /// A name between minSize and maxSize characters; a shorter one is padded with spaces.
        /// </summary>
        protected string MakeQCValidName(string str, int minSize, int maxSize)
        {
            return MakeQCValidName(str, maxSize).PadRight(minSize);
        }

        #endregion

        #region checks

        /// <summary>
        /// A Canadian postal code without space: letter, digit, letter, digit, letter, digit.
        /// </summary>
        protected bool ValidPostalCode(string pc)
        {
            if (pc.Length != 6)
                return false;
            string upper = pc.ToUpper();
            for (int i = 0; i < 6; i++)
            {
                bool letter = upper[i] >= 'A' && upper[i] <= 'Z';
                if (letter != (i % 2 == 0) || (!letter && !char.IsDigit(upper[i])))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Whether the first letter of the postal code is one that Canada Post gives the province
        /// or territory.
        /// </summary>
        protected bool ValidPCForProv(string prov, string pc)
        {
            string letters;
            switch (prov)
            {
                case "NL": letters = "A"; break;
                case "NS": letters = "B"; break;
                case "PE": letters = "C"; break;
                case "NB": letters = "E"; break;
                case "QC": letters = "GHJ"; break;
                case "ON": letters = "KLMNP"; break;
                case "MB": letters = "R"; break;
                case "SK": letters = "S"; break;
                case "AB": letters = "T"; break;
                case "BC": letters = "V"; break;
                case "NT":
                case "NU": letters = "X"; break;
                case "YT": letters = "Y"; break;
                default: return false;
            }
            return pc.Length != 0 && letters.IndexOf(char.ToUpper(pc[0])) >= 0;
        }

        /// <summary>
        /// Checks a postal code against the province or territory of residence.
        /// </summary>
        protected bool ValidPCForProv(string pc)
        {
            return ValidPCForProv(ProvSymbol, pc);
        }

        /// <summary>
        /// A partnership (nine digits) or tax shelter number (two letters and six digits, as in
        /// TS123456): letters or digits in the first two places, digits after.
        /// </summary>
        protected static bool ValidPartNumber(string number)
        {
            for (int i = 0; i < number.Length; i++)
            {
                if (i < 2 ? !char.IsLetterOrDigit(number[i]) : !char.IsDigit(number[i]))
                    return false;
            }
            return number.Length > 2;
        }

        /// <summary>
        /// A six-digit NAICS code.
        /// </summary>
        private static bool IsNAICSCode(string code)
        {
            return code.Length == 6 && Array.TrueForAll(code.ToCharArray(), char.IsDigit);
        }

        /// <summary>
        /// Farming codes are those of crop (111) and animal (112) production.
        /// </summary>
        protected bool ValidFarmingCode(string code)
        {
            return IsNAICSCode(code) && (code.StartsWith("111") || code.StartsWith("112"));
        }

        protected bool ValidFishingCode(string code)
        {
            return IsNAICSCode(code) && code.StartsWith("1141");
        }

        /// <summary>
        /// A business or professional code: a NAICS sector other than farming and fishing.
        /// </summary>
        protected bool ValidBusProfCode(string code)
        {
            string[] sectors = { "11", "21", "22", "23", "31", "32", "33", "41", "44", "45", "48", "49", "51", "52",
                                 "53", "54", "55", "56", "61", "62", "71", "72", "81", "91" };
            return IsNAICSCode(code) && Array.IndexOf(sectors, code.Substring(0, 2)) >= 0 &&
                !ValidFarmingCode(code) && !ValidFishingCode(code);
        }

        /// <summary>
        /// Direct deposit is asked for when any of branch, institution or account is entered.
        /// </summary>
        protected bool HasDirectDeposit()
        {
            return GetString("T1DD", "DD_BrNu").Length != 0 || GetString("T1DD", "DD_InNu").Length != 0 ||
                GetString("T1DD", "DD_AcNu").Length != 0;
        }

        /// <summary>
        /// Married or common-law, or widowed with the spouse's information given (NETFILE L5522_2):
        /// the cases where the spouse's data is filed.
        /// </summary>
        protected bool IsNetfileMaried
        {
            get
            {
                return userInfo.MaritalStatus.Equals("1") || userInfo.MaritalStatus.Equals("2") ||
                    (userInfo.MaritalStatus.Equals("3") && GetString(Netfile, "L5522_2").Equals("Yes"));
            }
        }

        /// <summary>
        /// The marital status code (1 married ... 6 single) as stored.
        /// </summary>
        protected string XmlMaritalStatus
        {
            get { return GetString(userInfo, "MaritalStatus"); }
        }

        /// <summary>
        /// The street line of the mailing address: rural route, PO box, apartment, street number
        /// and street name.
        /// </summary>
        protected string TaxpayerAddress
        {
            get
            {
                string address = GetString(userInfo, "RR");
                if (address.Length != 0 && !address.ToUpper().Contains("RR"))
                    address = "RR" + address;
                string box = MakeValidAddress(GetString(userInfo, "PoBox"));
                if (box.Length != 0 && !box.ToUpper().Contains("BOX") && !box.ToUpper().Contains("CP"))
                    box = (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH ? "CP " : "PO Box ") + box;
                address += " " + box + " " + GetString(userInfo, "AptNumb") + " " + GetString(userInfo, "StreetNumb") +
                    " " + GetString(userInfo, "StreetName");
                return MakeValidAddress(address, 50);
            }
        }

        /// <summary>
        /// The income and tax of the slips of one country (index 0 to 2 for CN1 to CN3; a slip
        /// without country is the first): income when kind is "", tax when it is "T". T3 and T5
        /// amounts are taken at the slip's share; only slips with a dollar of income count.
        /// </summary>
        protected double GetValueForCountry(DataTable dt, string incCol, string taxCol, string kind, int country)
        {
            double total = 0;
            bool usePerc = !dt.TableName.Equals("UserT4PS") && !dt.TableName.Equals("T5013");
            foreach (DataRow dr in dt.Rows)
            {
                string cname = dr.IsNull("Cname") ? "" : dr["Cname"].ToString();
                if ((cname.Equals("CN2") ? 1 : cname.Equals("CN3") ? 2 : 0) != country)
                    continue;
                double percent = 1.0;
                if (usePerc && !dr.IsNull("Perc"))
                {
                    percent = ToDbl(dr["Perc"]) / 100.0;
                    if (percent < 0.0)
                        percent = 0.0;
                    else if (DblPercEqual(percent, 0.0) || percent > 1.0)
                        percent = 1.0;
                }
                double income = ToDbl(dr[incCol]) * percent;
                if (income >= 1.0)
                    total += kind.Equals("T") ? ToDbl(dr[taxCol]) * percent : income;
            }
            return total;
        }

        #endregion

        #region validation

        /// <summary>
        /// Collects the schema errors of a document into ErrorMessage and ErrorsCount.
        /// </summary>
        private static void ValidationHandler(object sender, ValidationEventArgs args)
        {
            if (args.Severity != XmlSeverityType.Error)
                return;
            ErrorsCount++;
            ErrorMessage += args.Message + "\r\n";
        }

        /// <summary>
        /// Validates a T1 return against the CRA schemas (TED_XSD) the way ValidateT1135 validates
        /// a T1135: all schema errors are thrown together.
        /// </summary>
        protected static void Validate(XmlDocument xdoc)
        {
            ErrorMessage = "";
            ErrorsCount = 0;
            try
            {
                xdoc.Schemas.Add(TED_XSD);
                xdoc.Validate(ValidationHandler);
            }
            catch (Exception)
            {
            }
            if (ErrorsCount > 0)
                throw new Exception(ErrorMessage);
        }

        #endregion
    }
}
