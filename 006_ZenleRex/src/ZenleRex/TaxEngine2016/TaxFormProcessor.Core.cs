using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;

namespace ZenleRex.TaxEngine
{
    public abstract partial class TaxFormProcessor : NetfileEfileHandlerInterface
    {
        /// <summary>
        /// Binds the processor to its return: the rows of the single-row tables it reads and writes
        /// all sit at the return's row 0.
        /// </summary>
        protected TaxFormProcessor(TaxEngineManager currentEngineMgr)
        {
            engMgr = currentEngineMgr;
            rowId = 0;
            TaxDataRep db = engMgr.DataCache;
            userNetIncome = (TaxDataRep.UserNetIncomeRow)db.UserNetIncome.Rows[rowId];
            userFederalTax = (TaxDataRep.UserFederalTaxRow)db.UserFederalTax.Rows[rowId];
            userNetFederalTax = (TaxDataRep.UserNetFederalTaxRow)db.UserNetFederalTax.Rows[rowId];
            userTaxResult = (TaxDataRep.UserTaxResultRow)db.UserTaxResult.Rows[rowId];
            userTaxableIncome = (TaxDataRep.UserTaxableIncomeRow)db.UserTaxableIncome.Rows[rowId];
            userInfo = (TaxDataRep.UserInfoRow)db.UserInfo.Rows[rowId];
            userIncome = (TaxDataRep.UserIncomeRow)db.UserIncome.Rows[rowId];
            userSchedule11 = (TaxDataRep.UserSchedule11Row)db.UserSchedule11.Rows[rowId];
            userSchedule2 = FS2 = (TaxDataRep.UserSchedule2Row)db.UserSchedule2.Rows[rowId];
            userFedWorkSheet = FWS = (TaxDataRep.UserFedWorkSheetRow)db.UserFedWorkSheet.Rows[rowId];
            PWS = (TaxDataRep.PWSRow)db.PWS.Rows[rowId];
            P479 = (TaxDataRep.P479Row)db.P479.Rows[rowId];
            P428 = (TaxDataRep.P428Row)db.P428.Rows[rowId];
            PS2 = (TaxDataRep.PS2Row)db.PS2.Rows[rowId];
            Netfile = (TaxDataRep.NETFILERow)db.NETFILE.Rows[rowId];
        }

        /// <summary>
        /// The province of residence on December 31; a province's processor answers its own.
        /// </summary>
        public virtual string ProvSymbol
        {
            get { return engMgr.ProvSymbol; }
        }

        /// <summary>
        /// The province's NETFILE layout file; none outside a province's processor.
        /// </summary>
        protected virtual string ProvNetfile
        {
            get { return ""; }
        }

        /// <summary>
        /// Whether the spouse's UCCB is asked for; only provinces that use it say so.
        /// </summary>
        protected virtual bool PromptForSPUCCB
        {
            get { return false; }
        }

        /// <summary>
        /// Whether to remind that the UCCB goes on RC62: no UCCB is entered while a dependant under
        /// 18 is listed.
        /// </summary>
        protected virtual bool PromptForUCCB
        {
            get
            {
                if (NzeroDol(userIncome.Line117))
                    return false;
                foreach (DataRow dep in engMgr.DataCache.Dependant.Rows)
                {
                    string dob = GetString(dep, "dob");
                    int year;
                    if (dob.Length == 8 && int.TryParse(dob.Substring(0, 4), out year) && TaxEngineManager.TAX_YEAR - year < 18)
                        return true;
                }
                return false;
            }
        }

        protected virtual StringCollection NetfileQCErrors
        {
            get { return new StringCollection(); }
        }

        public virtual StringCollection NetfileQCWarnings
        {
            get { return new StringCollection(); }
        }

        /// <summary>
        /// Processes the form after a change of one column; the form processors that follow single
        /// columns override it, the rest process the whole form.
        /// </summary>
        public virtual string ProcessForm(string tabName, string colName)
        {
            return ProcessForm();
        }

        /// <summary>
        /// Writes the form's SFD transactions to a NETFILE stream; a form without SFD records
        /// writes nothing and gives back the segment count.
        /// </summary>
        public virtual int GenerateNetfileSFD(StreamWriter outStream, int segCount, int nextSFDId)
        {
            return segCount;
        }

        public virtual int GenerateNetfileSFD(StreamWriter outStream, bool isForMRQ, int segCount, int nextSFDId)
        {
            return GenerateNetfileSFD(outStream, segCount, nextSFDId);
        }

        /// <summary>
        /// Fills the form's selected financial data of the XML return; a form without SFD records
        /// adds nothing.
        /// </summary>
        public virtual void GenerateXMLNetfileSFD(CRAXML.SelectedFinancialDataType selectedFinancialData, int id)
        {
        }

        /// <summary>
        /// The NETFILE exclusions that apply to this return (forQC: Quebec's as well), one message
        /// each; an empty list means the return may be filed electronically.
        /// </summary>
        public StringCollection EligibleForNetfile(bool forQC)
        {
            StringCollection exclusions = new StringCollection();
            if (TaxApplication.IsProductVersionNetfile)
            {
                if (engMgr.IsDeceased)
                    exclusions.Add(TaxEngineNLS.ErrorMessage(MSGID.NETFILE_DEAD));
                if (engMgr.IsBankrupt)
                    exclusions.Add(TaxEngineNLS.ErrorMessage(MSGID.NETFILE_BANKRUP));
            }
            else if (engMgr.IsDeceased && engMgr.IsBankrupt)
                exclusions.Add(TaxEngineNLS.ErrorMessage(MSGID.EFILE_DEAD_BANKRUP));
            if (!userInfo.IsDepartureDateNull() && userInfo.DepartureDate.Length == 4)
                exclusions.Add(TaxEngineNLS.ErrorMessage(MSGID.LEFT_CANADA));
            if (forQC && !userInfo.IsEntryDateNull() && userInfo.EntryDate.Length == 4)
                exclusions.Add(TaxEngineNLS.ErrorMessage(MSGID.EMIGRATED));
            int usPlans = (NzeroDol(GetValue("RC267", "L5122")) ? 1 : 0) + (NzeroDol(GetValue("RC268", "L5125")) ? 1 : 0)
                + (NzeroDol(GetValue("RC269", "L5120")) ? 1 : 0);
            if (usPlans > 1)
                exclusions.Add(TaxEngineNLS.ErrorMessage(MSGID.RC267_RC268_RC269));
            return exclusions;
        }

        #region numbers

        /// <summary>
        /// Zero within a tenth of a cent, the tolerance of DblEqual.
        /// </summary>
        protected bool Zero(double val)
        {
            return DblEqual(val, 0.0);
        }

        protected bool Nzero(double val)
        {
            return !Zero(val);
        }

        /// <summary>
        /// Zero as a dollar amount, that is to the cent.
        /// </summary>
        protected bool ZeroDol(double val)
        {
            return Math.Round(val, 2, MidpointRounding.AwayFromZero) == 0.0;
        }

        protected bool NzeroDol(double val)
        {
            return !ZeroDol(val);
        }

        protected bool DblEqual(double val1, double val2)
        {
            return val1 > val2 - 0.001 && val1 < val2 + 0.001;
        }

        protected bool DblEqual(object val1, double val2)
        {
            return DblEqual(ToDbl(val1), val2);
        }

        /// <summary>
        /// Equal within the tighter tolerance used for fractions such as a T5 share.
        /// </summary>
        protected bool DblPercEqual(double val1, double val2)
        {
            return val1 > val2 - 0.00001 && val1 < val2 + 0.00001;
        }

        protected bool DblGreater(double val1, double val2)
        {
            return val1 >= val2 + 0.001;
        }

        protected bool DblLess(double val1, double val2)
        {
            return val1 <= val2 - 0.001;
        }

        protected bool DblGtEq(double val1, double val2)
        {
            return val1 > val2 - 0.001;
        }

        /// <summary>
        /// Greater or equal within a dollar.
        /// </summary>
        protected bool DblGtEq1(double val1, double val2)
        {
            return val1 > val2 - 1.0;
        }

        /// <summary>
        /// The days of the tax year (366 in 2016).
        /// </summary>
        public static int NumberOfDaysInYear
        {
            get
            {
                if (_numberOfDaysInYear == 0)
                    _numberOfDaysInYear = DateTime.IsLeapYear(TaxEngineManager.TAX_YEAR) ? 366 : 365;
                return _numberOfDaysInYear;
            }
        }

        /// <summary>
        /// Whether a NETFILE field (its line number) may hold a negative amount.
        /// </summary>
        protected bool CanBeNegative(string field)
        {
            return Array.IndexOf(negFields, field) >= 0;
        }

        #endregion

        #region data

        protected double GetValue(string tableName, string columnName)
        {
            return engMgr.GetValue(tableName, columnName);
        }

        protected double GetValue(DataTable dt, string columnName)
        {
            return engMgr.GetValue(dt, columnName);
        }

        protected double GetValue(string tableName, string columnName, int row)
        {
            return engMgr.GetValue(tableName, columnName, row);
        }

        protected double GetValue(DataTable dt, string columnName, int row)
        {
            return engMgr.GetValue(dt, columnName, row);
        }

        protected double GetValue(int retId, string tableName, string columnName)
        {
            return engMgr.GetValue(retId, tableName, columnName);
        }

        /// <summary>
        /// The sum of one column over the six rows of an income type that start at start (the
        /// business, commission and professional statements start at 0, 6 and 12).
        /// </summary>
        protected double GetValues(int start, DataRowCollection rows, string columnName)
        {
            double total = 0.0;
            for (int i = start; i < start + 6 && i < rows.Count; i++)
            {
                if (!rows[i].IsNull(columnName))
                    total += Convert.ToDouble(rows[i][columnName]);
            }
            return total;
        }

        protected string GetString(string tableName, string columnName)
        {
            return engMgr.GetString(tableName, columnName);
        }

        protected string GetString(DataTable dt, string columnName)
        {
            return engMgr.GetString(dt, columnName);
        }

        protected string GetString(string tableName, string columnName, int row)
        {
            return engMgr.GetString(tableName, columnName, row);
        }

        protected string GetString(DataTable dt, string columnName, int row)
        {
            return engMgr.GetString(dt, columnName, row);
        }

        /// <summary>
        /// The text of a cell of a row, or "" when it is null.
        /// </summary>
        protected string GetString(DataRow row, string columnName)
        {
            return row == null || row.IsNull(columnName) ? "" : row[columnName].ToString();
        }

        protected int GetInt(string tableName, string columnName)
        {
            return engMgr.GetInt(tableName, columnName);
        }

        protected int GetInt(DataTable dt, string columnName)
        {
            return engMgr.GetInt(dt, columnName);
        }

        protected int GetInt(string tableName, string columnName, int row)
        {
            return engMgr.GetInt(tableName, columnName, row);
        }

        protected int GetInt(DataTable dt, string columnName, int row)
        {
            return (int)ToDbl(engMgr.GetData(dt, columnName, row));
        }

        /// <summary>
        /// A T3 amount taken at the beneficiary's share, as GetT5Value does for T5 slips.
        /// </summary>
        protected double GetT3Value(string colName)
        {
            double amount = 0.0;
            foreach (DataRow dr in engMgr.DataCache.UserT3.Rows)
            {
                double perc = dr.IsNull("Perc") ? 1.0 : (double)dr["Perc"] / 100.0;
                if (perc < 0.0)
                    perc = 0.0;
                else if (DblPercEqual(perc, 0.0) || perc > 1.0)
                    perc = 1.0;
                if (!dr.IsNull(colName))
                    amount += (double)dr[colName] * perc;
            }
            return amount;
        }

        protected double GetT5Value(string colName)
        {
            return engMgr.GetT5Value(colName);
        }

        protected int UserAge()
        {
            return engMgr.UserAge();
        }

        /// <summary>
        /// The spouse's age at the end of the tax year from the spouse's date of birth (yyyymmdd);
        /// 0 when it is not known.
        /// </summary>
        protected int SpouseAge()
        {
            string dob = GetString(userInfo, "SpouseDOB");
            int year;
            if (dob.Length < 4 || !int.TryParse(dob.Substring(0, 4), out year) || year > TaxEngineManager.TAX_YEAR)
                return 0;
            return TaxEngineManager.TAX_YEAR - year;
        }

        protected int FindT778Index(string fname, string lname)
        {
            return engMgr.FindT778Index(fname, lname);
        }

        #endregion
    }
}
