/*
 * Holds a taxpayer's identity, contact, address and e-file confirmation data in UserId, along with
 * a return status and the database driver tied to that taxpayer. SchemaVersion.VersionCheck
 * decides whether a driver's file can be opened. It checks the schema version numbers first, then
 * the product type string, and reports any failure as a plain Exception whose message names the
 * mismatch.
 */
using System;
namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// UserId class for taxpayer identification
    /// </summary>
    public class UserId
    {
        /// <summary>
        /// Only names, SIN, province and driver come from the caller. Status is reset to OK, and
        /// the confirmation, phone and status-info fields are cleared. Every other field keeps its
        /// initializer, so LinkedSIN starts at 0.
        /// </summary>
        public UserId(string fname, string lname, int sin, string prov, DbDriverInterface driver)
        {
            this.FirstName = fname;
            this.LastName = lname;
            this.SIN = sin;
            this.DbDriver = driver;
            this.Province = prov;
            Status = ReturnStatus.OK;
            EFILEConfirmation = "";
            PhoneNumber = "";
            StatusInfo = null;
            StatusInfo2 = null;
        }
        public string FirstName;
        public string LastName;
        public string PhoneNumber = "";
        public string Province;
        public int    SIN;
        public int LinkedSIN;
        public string EFILEConfirmation = "";
        public string FileTime = "";
        public string EFILEConfirmationQC = "";
        public string FileTimeQC = "";
        public string HrwrID = "";
        // ABM items
        public string Desc = "";
        public string Ad_AptNumb = "";
        public string Ad_StreetNumb = "";
        public string Ad_StreetName = "";
        public string Ad_PoBox = "";
        public string Ad_CareOf = "";
        public string Ad_RR = "";
        public string Ad_City = "";
        public string Ad_ProvTerr = "";
        public string Ad_PostalCode = "";
        public string W_PhoneNumber = "";
        public string W_PhoneExt = "";
        public string Email = "";
        public object StatusInfo;
        public object StatusInfo2;

        public ReturnStatus Status;
        public DbDriverInterface DbDriver;
    }

    /// <summary>
    /// A static class to hold supported schema versions
    /// </summary>
    public static class SchemaVersion
    {
        /// <summary>
        /// These are the schema version numbers the driver must report. They are public mutable
        /// statics, so any assignment changes what VersionCheck accepts.
        /// </summary>
        public static int MajorVersion = 7;
        public static int MinorVersion = 0;
        public static void VersionCheck(DbDriverInterface driver, ProductVersionType expectedType)
        {
            // Major and minor must both match exactly. A driver at 7.1 is rejected with "Ver7.1"
            // against "Ver7.0", before the product type is read.
            if (driver.MajorVersion != MajorVersion || driver.MinorVersion != MinorVersion)
            {
                string fileVersion = String.Format("Ver{0}.{1}", driver.MajorVersion, driver.MinorVersion);
                string supportedVersion = String.Format("Ver{0}.{1}", MajorVersion, MinorVersion);
                throw new Exception("The ZenleRex file version(" + fileVersion + ") is not compatible with the file version(" + supportedVersion + ") supported ZenleRex Enterprise " + TaxEngineManager.TAX_YEARST);
            }
            string message = "";
            try
            {
                // A null ProductType throws here and lands in the catch below.
                string fileType = driver.ProductType;
                if (fileType.Contains("DEMO"))
                {
                    message = "This is a demo database that is not compatible with the current production version of ZenleRex";
                }
                else if (!fileType.Substring(0,1).Equals(TaxFormProcessor.CurrentVersion.Substring(0,1)))
                {
                    message = "This version of the Tax file is not compatible with the current version of ZenleRex";
                }
                else
                {
                    // The last character encodes the product type. If expectedType casts to 3,
                    // ProductType must end in "3" to pass.
                    string check = fileType.Substring(fileType.Length - 1, 1);
                    string expected = Convert.ToString((int)expectedType);
                    if (!check.Equals(expected))
                    {
                        // On a mismatch, a backup file gets its own message first. Otherwise the
                        // message is chosen by which product was expected.
                        if (check.Equals(Convert.ToString((int)ProductVersionType.ENTERPRISE_BACKUP)))
                        {
                            message = "This is a ZenleRex Enterprise backup return. Please import this return using Zenlerex Enterprise return manager(Recover return from backup... button).";
                        }
                        else if (expectedType == ProductVersionType.PERSONAL)
                        {
                            message = "This is a ZenleRex Enterprise return. Please try to open a ZenleRex personal tax file.";
                        }
                        else
                        {
                            message = "This is a ZenleRex personal tax file. Please try to open this return using  ZenleRex Enterprise.";
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception during the type checks ends with the generic message unless a
                // specific one was already chosen.
                if (message.Length == 0)
                {
                    message = "Unrecognized tax file format";
                }
            }
            // Every type mismatch leaves its message for this single throw, so a clean check
            // returns normally.
            if (message.Length > 0)
            {
                throw new Exception(message);
            }
        }

    }
}
