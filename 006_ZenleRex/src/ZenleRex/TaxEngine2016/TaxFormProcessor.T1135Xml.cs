/*
 * Builds the T1135 foreign income verification statement as an XML string from the current T1135
 * data row, the attachment tables T1135_AT1 to T1135_AT7 and the taxpayer's userInfo.
 * GenT1135XMLNetFile fills a T1135XML object tree in a fixed order: header and amendment flag,
 * taxpayer identity and address, the tax year, then either the simplified property block or the
 * detailed per-category block, and last the certification and preparer details. The finished tree
 * goes to SerializeT1135Object, which writes it with fixed namespace prefixes. The text is then
 * validated before it is returned. Per-record helpers such as CanadianHeldForeignPropertyRecord
 * turn one numbered slot of the main row, or one attachment row, into one XML record.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using System.Security.Cryptography;

namespace ZenleRex.TaxEngine
{
    public abstract partial class TaxFormProcessor : NetfileEfileHandlerInterface
    {
        ///*=============================================================
        // * T1135 XML File 
        // *=============================================================*/
        public string GenT1135XMLNetFile()
        {
            // Everything below reads this one row, picked from the cached T1135 table by rowId;
            // some per-record amounts are instead read through GetValue on the same table.
            TaxDataRep.T1135Row row = (TaxDataRep.T1135Row)engMgr.DataCache.T1135.Rows[rowId];
            var formLanguage = TaxApplication.taxFormLanguage;

            // The software ID is decided in order: the default, then a Mac override, then the
            // Standard edition override, so a Standard build reports its own ID even on Mac.
            string m_software_id = "106M";
            if (_isMac)
            {
                m_software_id = "111M";
            }
            if (TaxApplication.ProductVersion == ProductVersionType.Standard)
            {
                m_software_id = "106K";
            }
            // An eight-character SIN that begins with 1 or 3 gets a leading zero so nine
            // characters are sent, e.g. an eight-digit value beginning with 1 becomes 0 followed
            // by those eight digits; other lengths and first digits pass through unchanged.
            string m_SIN = this.userInfo.SIN.ToString();
            if (m_SIN.Length == 8)
            {
                if (m_SIN.StartsWith("1") || m_SIN.StartsWith("3"))
                    m_SIN = "0" + m_SIN;
            }
            var prodDate = DateTime.Now.ToString("yyyy-MM-dd");
            var prodTime = DateTime.Now.ToString("HHmm");
            T1135XML.ForeignIncomeVerificationStatementType T1135_ROOT = new T1135XML.ForeignIncomeVerificationStatementType();
            T1135_ROOT.SoftwareID = m_software_id;
            T1135_ROOT.SoftwareRevisionDate = "2017-02-18";
            // Each optional XML value is paired with a Specified flag; XmlSerializer writes the
            // value only when that flag is true, which is why the flags are set next to their
            // values throughout.
            T1135_ROOT.SoftwareRevisionDateSpecified = true;
            // Only the exact text "Yes" marks an amended return; null or any other value sends 0,
            // and the flag is set in both branches so the element is always written.
            if (!row.IsamendNull() && row.amend.Equals("Yes"))
            { T1135_ROOT.AmendedReturnIndicator = "1"; T1135_ROOT.AmendedReturnIndicatorSpecified = true; }
            else
            { T1135_ROOT.AmendedReturnIndicator = "0"; T1135_ROOT.AmendedReturnIndicatorSpecified = true;  }

            // The individual taxpayer object is attached to TaxpayerIdentification before its
            // fields are filled; it is held by reference, so the later assignments still reach the
            // serialized tree.
            T1135_ROOT.TaxpayerIdentification = new T1135XML.TaxpayerIdentificationType();
            T1135XML.IndividualTaxpayerType IT = new T1135XML.IndividualTaxpayerType();
            T1135_ROOT.TaxpayerIdentification.Item = IT;
            IT.TaxpayerName = new T1135XML.CompleteIndividualNameType();
            IT.TaxpayerName.GivenName = new T1135XML.GivenName1();
            IT.TaxpayerName.GivenName.Value = this.userInfo.FirstName;
            IT.TaxpayerName.FamilyName = new T1135XML.FamilyName1();
            IT.TaxpayerName.FamilyName.Value = this.userInfo.LastName;
            
            IT.SocialInsuranceNumber = m_SIN;
            // Code Item1 is chosen when the taxpayer has self-employment or the spouse flag holds
            // exactly SpouseSelfEmpl; every other case, including a null spouse flag, gets Item2.
            if (HasSelfEmployment || (!this.userInfo.IsSpouseSelfEmployedNull() && userInfo.SpouseSelfEmployed.Equals("SpouseSelfEmpl")))
            IT.IndividualSelfEmploymentCode = T1135XML.IndividualSelfEmploymentCode.Item1;
            else
            IT.IndividualSelfEmploymentCode = T1135XML.IndividualSelfEmploymentCode.Item2;
            IT.IndividualSelfEmploymentCodeSpecified = true;
            // The street text comes from this class's TaxpayerAddress property, while postal code,
            // province and city come straight from userInfo; the country is always sent as CAN.
            T1135_ROOT.TaxpayerAddress = new T1135XML.TaxpayerAddressType();
            T1135_ROOT.TaxpayerAddress.AddressStreetText = new T1135XML.AddressStreetText();
            T1135_ROOT.TaxpayerAddress.AddressStreetText.Value = this.TaxpayerAddress;
            T1135_ROOT.TaxpayerAddress.GlobalPostalZipCode = this.userInfo.PostalCode;
            T1135_ROOT.TaxpayerAddress.GlobalProvinceTerritoryStateCode = this.userInfo.ProvTerr;
            T1135_ROOT.TaxpayerAddress.AddressMunicipalityName = new T1135XML.AddressMunicipalityName();
            T1135_ROOT.TaxpayerAddress.AddressMunicipalityName.Value = this.userInfo.City;
            T1135_ROOT.TaxpayerAddress.CountryCode = "CAN";
            T1135_ROOT.TaxationYearData = new T1135XML.TaxationYearDataType();
            // The taxation year is the whole calendar year of TAX_YEARST, built by appending
            // month-day text, so start and end always share the same year.
            T1135_ROOT.TaxationYearData.TaxationYearStartDate = TaxEngineManager.TAX_YEARST + "-01-01";
            T1135_ROOT.TaxationYearData.TaxationYearStartDateSpecified = true;
            T1135_ROOT.TaxationYearData.TaxationYearEndDate = TaxEngineManager.TAX_YEARST + "-12-31";
            T1135_ROOT.TaxationYearData.TaxationYearEndDateSpecified = true;

            // isZero ends up true when the simplified branch found at least one country code, or a
            // gain or income amount that Nzero accepts. If it stays false, which includes every
            // case where AorB is not A, the detailed block below is built and replaces
            // ForeignPropertyIdentification.
            bool isZero = false;
            if (!row.IsAorBNull() && row.AorB.Equals("A"))
            {
                T1135XML.ForeignPropertySimplifiedDataType fpsim = new T1135XML.ForeignPropertySimplifiedDataType();
                T1135XML.ForeignPropertyCostCategoryOneType fpsimone = new T1135XML.ForeignPropertyCostCategoryOneType();
                fpsimone.Item = fpsim;
                T1135_ROOT.ForeignPropertyIdentification = new T1135XML.ForeignPropertyIdentificationType();
                T1135_ROOT.ForeignPropertyIdentification.Item = fpsimone;
                // Country codes are gathered in two passes because the array must be sized before
                // it is filled: the first pass counts the slots holding exactly three characters,
                // and the second copies them in order. For example, Cnt1 and Cnt3 valid with Cnt2
                // null gives a two-element array holding Cnt1 then Cnt3; values of any other
                // length are skipped.
                int i = 0;
                if (!row.IsCnt1Null() && row.Cnt1.Length == 3)
                        i++;
                if (!row.IsCnt2Null() && row.Cnt2.Length == 3)
                        i++;
                if (!row.IsCnt3Null() && row.Cnt3.Length == 3)
                        i++;
                // A single valid country code is already enough to keep the simplified block.
                isZero = (i != 0);
                fpsim.ForeignPropertyCountryCodes = new string[i];
                i=0;
                if (!row.IsCnt1Null() && row.Cnt1.Length == 3)
                {
                    fpsim.ForeignPropertyCountryCodes[i] = row.Cnt1;
                    i++;
                }
                if (!row.IsCnt2Null() && row.Cnt2.Length == 3)
                {
                    fpsim.ForeignPropertyCountryCodes[i] = row.Cnt2;
                    i++;
                }
                if (!row.IsCnt3Null() && row.Cnt3.Length == 3)
                {
                    fpsim.ForeignPropertyCountryCodes[i] = row.Cnt3;
                }

                // Each indicator is written as 1 only when its answer starts with Y; for any other
                // answer or null it stays unspecified and is left out of the XML rather than sent
                // as 0.
                fpsim.ForeignPropertyIndicator = new T1135XML.ForeignPropertyIndicatorType();
                if (!row.IsA1Null() && row.A1.StartsWith("Y"))
                {
                    fpsim.ForeignPropertyIndicator.ForeignFundsIndicator = "1";
                    fpsim.ForeignPropertyIndicator.ForeignFundsIndicatorSpecified = true;
                }

                if (!row.IsA2Null() && row.A2.StartsWith("Y"))
                {
                    fpsim.ForeignPropertyIndicator.NonResidentCorporationShareIndicator = "1";
                    fpsim.ForeignPropertyIndicator.NonResidentCorporationShareIndicatorSpecified = true;
                }
                if (!row.IsA3Null() && row.A3.StartsWith("Y"))
                {
                    fpsim.ForeignPropertyIndicator.NonResidentIndebtednessIndicator = "1";
                    fpsim.ForeignPropertyIndicator.NonResidentIndebtednessIndicatorSpecified = true;
                }
                if (!row.IsA4Null() && row.A4.StartsWith("Y"))
                {
                    fpsim.ForeignPropertyIndicator.NonResidentTrustInterestIndicator = "1";
                    fpsim.ForeignPropertyIndicator.NonResidentTrustInterestIndicatorSpecified = true;
                }
                if (!row.IsA5Null() && row.A5.StartsWith("Y"))
                {
                    fpsim.ForeignPropertyIndicator.OtherForeignPropertyIndicator = "1";
                    fpsim.ForeignPropertyIndicator.OtherForeignPropertyIndicatorSpecified = true;
                }
                if (!row.IsA6Null() && row.A6.StartsWith("Y"))
                {
                    fpsim.ForeignPropertyIndicator.ForeignRealPropertyIndicator = "1";
                    fpsim.ForeignPropertyIndicator.ForeignRealPropertyIndicatorSpecified = true;
                }
                if (!row.IsA7Null() && row.A7.StartsWith("Y"))
                {
                    fpsim.ForeignPropertyIndicator.CanadianHeldForeignPropertyIndicator = "1";
                    fpsim.ForeignPropertyIndicator.CanadianHeldForeignPropertyIndicatorSpecified = true;
                }
                // Gain or loss and income are cast to int before conversion, so any fractional
                // part is dropped; either one being accepted by Nzero also keeps the simplified
                // block.
                if (Nzero(row.GorP))
                {
                    fpsim.AllForeignPropertyDispositionGainLossAmount = Convert.ToString((int)row.GorP);
                    isZero = true;
                }
                if (Nzero(row.Revenu))
                {
                    fpsim.AllForeignPropertyIncomeAmount = Convert.ToString((int)row.Revenu);
                    isZero = true;
                }
            }

            if (!isZero)
            {
                // The detailed block has seven categories, each built the same way: a record
                // count, optional totals, a record array of that size, then up to four slots from
                // the main row followed by rows from that category's attachment table.
                T1135XML.ForeignPropertyDetailedDataType fpdet = new T1135XML.ForeignPropertyDetailedDataType();
                T1135XML.ForeignPropertyCostCategoryTwoType fpdetone = new T1135XML.ForeignPropertyCostCategoryTwoType();
                fpdetone.ForeignPropertyDetailedData = fpdet;
                T1135_ROOT.ForeignPropertyIdentification = new T1135XML.ForeignPropertyIdentificationType();
                T1135_ROOT.ForeignPropertyIdentification.Item = fpdetone;
                // ForeignFunds
                int rowCount = RowCount(row, "L1") + RowCount(row.L1Att, engMgr.DataCache.T1135_AT1);
                // The record array is sized from RowCount for the main row plus the attachment
                // table, so RowCount must count exactly the slots and attachment rows that the
                // fill tests below accept. A smaller count throws IndexOutOfRangeException, and a
                // larger one leaves null entries at the end. A category whose count is zero is
                // left out entirely.
                if (rowCount != 0)
                {
                    fpdet.ForeignFunds = new T1135XML.ForeignFundsType();
                    // The year-end total is sent only when above 1, while income and gain totals
                    // are sent when their size exceeds 1 in either direction; 1, 0 and -1 are
                    // omitted. Values are cast to int, so -1.5 passes the test and is written as
                    // -1.
                    if (row.L1_4_5 > 1) fpdet.ForeignFunds.ForeignFundsTotalHeldYearEndAmount = Convert.ToString((int)row.L1_4_5);
                    if (row.L1_5_5 > 1 || row.L1_5_5 < -1) fpdet.ForeignFunds.ForeignFundsTotalIncomeAmount = Convert.ToString((int)row.L1_5_5);
                    fpdet.ForeignFunds.ForeignFundsRecord = new T1135XML.ForeignFundsRecordType[rowCount];
                    int i = 0;
                    // Main-row slots 1 to 4 are used when their L1_3_n value, cast to int, is
                    // non-zero. i advances only for used slots, so records stay packed without
                    // gaps; for example, slots 1 and 3 filled give records at positions 0 and 1.
                    if ((int)row.L1_3_1 != 0) fpdet.ForeignFunds.ForeignFundsRecord[i++] = ForeignFundsRecord(row, "1");
                    if ((int)row.L1_3_2 != 0) fpdet.ForeignFunds.ForeignFundsRecord[i++] = ForeignFundsRecord(row, "2");
                    if ((int)row.L1_3_3 != 0) fpdet.ForeignFunds.ForeignFundsRecord[i++] = ForeignFundsRecord(row, "3");
                    if ((int)row.L1_3_4 != 0) fpdet.ForeignFunds.ForeignFundsRecord[i++] = ForeignFundsRecord(row, "4");
                    // Attachment rows are read only when L1Att equals 1, and then only those whose
                    // Col1 is non-null and accepted by NzeroDol; they are appended after the
                    // main-row slots.
                    if (row.L1Att == 1)
                    {
                        foreach (TaxDataRep.T1135_AT1Row attrow in engMgr.DataCache.T1135_AT1.Rows)
                        {
                            if (!attrow.IsCol1Null() && NzeroDol(attrow.Col1))
                                fpdet.ForeignFunds.ForeignFundsRecord[i++] = ForeignFundsRecord(attrow);
                        }
                    }
                }
                // NonResidentCorporationShare
                rowCount = RowCount(row, "L2") + RowCount(row.L2Att, engMgr.DataCache.T1135_AT2);
                // Same pattern as ForeignFunds, with an extra gain or loss total from L2_6_5;
                // records come from main-row slots whose L2_3_n is non-zero, then from T1135_AT2
                // when L2Att is 1.
                if (rowCount != 0)
                {
                    fpdet.NonResidentCorporationShare = new T1135XML.NonResidentCorporationShareType();
                    if (row.L2_4_5 > 1) fpdet.NonResidentCorporationShare.NonResidentCorporationShareTotalYearEndCostAmount = Convert.ToString((int)row.L2_4_5);
                    if (row.L2_5_5 > 1 || row.L2_5_5 < -1) fpdet.NonResidentCorporationShare.NonResidentCorporationShareTotalIncomeAmount = Convert.ToString((int)row.L2_5_5);
                    if (row.L2_6_5 > 1 || row.L2_6_5 < -1) fpdet.NonResidentCorporationShare.NonResidentCorporationShareTotalDispositionGainLossAmount = Convert.ToString((int)row.L2_6_5);
                    fpdet.NonResidentCorporationShare.NonResidentCorporationShareRecord = new T1135XML.NonResidentCorporationShareRecordType[rowCount];
                    int i = 0;
                    if ((int)row.L2_3_1 != 0) fpdet.NonResidentCorporationShare.NonResidentCorporationShareRecord[i++] = NonResidentCorporationShare(row, "1");
                    if ((int)row.L2_3_2 != 0) fpdet.NonResidentCorporationShare.NonResidentCorporationShareRecord[i++] = NonResidentCorporationShare(row, "2");
                    if ((int)row.L2_3_3 != 0) fpdet.NonResidentCorporationShare.NonResidentCorporationShareRecord[i++] = NonResidentCorporationShare(row, "3");
                    if ((int)row.L2_3_4 != 0) fpdet.NonResidentCorporationShare.NonResidentCorporationShareRecord[i++] = NonResidentCorporationShare(row, "4");
                    if (row.L2Att == 1)
                    {
                        foreach (TaxDataRep.T1135_AT2Row attrow in engMgr.DataCache.T1135_AT2.Rows)
                        {
                            if (!attrow.IsCol1Null() && NzeroDol(attrow.Col1))
                                fpdet.NonResidentCorporationShare.NonResidentCorporationShareRecord[i++] = NonResidentCorporationShare(attrow);
                        }
                    }
                }
                // NonResidentIndebtedness
                rowCount = RowCount(row, "L3") + RowCount(row.L3Att, engMgr.DataCache.T1135_AT3);
                // Same pattern again for the L3 columns and T1135_AT3, with year-end cost, income
                // and gain or loss totals.
                if (rowCount != 0)
                {
                    fpdet.NonResidentIndebtedness = new T1135XML.NonResidentIndebtednessType();
                    if (row.L3_4_5 > 1) fpdet.NonResidentIndebtedness.NonResidentIndebtednessTotalYearEndCostAmount = Convert.ToString((int)row.L3_4_5);
                    if (row.L3_5_5 > 1 || row.L3_5_5 < -1) fpdet.NonResidentIndebtedness.NonResidentIndebtednessTotalIncomeAmount = Convert.ToString((int)row.L3_5_5);
                    if (row.L3_6_5 > 1 || row.L3_6_5 < -1) fpdet.NonResidentIndebtedness.NonResidentIndebtednessTotalDispositionGainLossAmount = Convert.ToString((int)row.L3_6_5);
                    fpdet.NonResidentIndebtedness.NonResidentIndebtednessRecord = new T1135XML.NonResidentIndebtednessRecordType[rowCount];
                    int i = 0;
                    if ((int)row.L3_3_1 != 0) fpdet.NonResidentIndebtedness.NonResidentIndebtednessRecord[i++] = NonResidentIndebtednessRecord(row, "1");
                    if ((int)row.L3_3_2 != 0) fpdet.NonResidentIndebtedness.NonResidentIndebtednessRecord[i++] = NonResidentIndebtednessRecord(row, "2");
                    if ((int)row.L3_3_3 != 0) fpdet.NonResidentIndebtedness.NonResidentIndebtednessRecord[i++] = NonResidentIndebtednessRecord(row, "3");
                    if ((int)row.L3_3_4 != 0) fpdet.NonResidentIndebtedness.NonResidentIndebtednessRecord[i++] = NonResidentIndebtednessRecord(row, "4");
                    if (row.L3Att == 1)
                    {
                        foreach (TaxDataRep.T1135_AT3Row attrow in engMgr.DataCache.T1135_AT3.Rows)
                        {
                            if (!attrow.IsCol1Null() && NzeroDol(attrow.Col1))
                                fpdet.NonResidentIndebtedness.NonResidentIndebtednessRecord[i++] = NonResidentIndebtednessRecord(attrow);
                        }
                    }
                }
                // NonResidentTrustInterest
                rowCount = RowCount(row, "L4") + RowCount(row.L4Att, engMgr.DataCache.T1135_AT4);
                // This category has three magnitude-tested totals: income received from L4_5_5,
                // capital received from L4_6_5 and gain or loss from L4_7_5. The year-end cost
                // total still needs a value above 1.
                if (rowCount != 0)
                {
                    fpdet.NonResidentTrustInterest = new T1135XML.NonResidentTrustInterestType();
                    if (row.L4_4_5 > 1) fpdet.NonResidentTrustInterest.NonResidentTrustInterestTotalYearEndCostAmount = Convert.ToString((int)row.L4_4_5);
                    if (row.L4_5_5 > 1 || row.L4_5_5 < -1) fpdet.NonResidentTrustInterest.NonResidentTrustInterestTotalIncomeReceivedAmount = Convert.ToString((int)row.L4_5_5);
                    if (row.L4_6_5 > 1 || row.L4_6_5 < -1) fpdet.NonResidentTrustInterest.NonResidentTrustInterestTotalCapitalReceivedAmount = Convert.ToString((int)row.L4_6_5);
                    if (row.L4_7_5 > 1 || row.L4_7_5 < -1) fpdet.NonResidentTrustInterest.NonResidentTrustInterestTotalDispositionGainLossAmount = Convert.ToString((int)row.L4_7_5);
                    fpdet.NonResidentTrustInterest.NonResidentTrustInterestRecord = new T1135XML.NonResidentTrustInterestRecordType[rowCount];
                    int i = 0;
                    if ((int)row.L4_3_1 != 0) fpdet.NonResidentTrustInterest.NonResidentTrustInterestRecord[i++] = NonResidentTrustInterestRecord(row, "1");
                    if ((int)row.L4_3_2 != 0) fpdet.NonResidentTrustInterest.NonResidentTrustInterestRecord[i++] = NonResidentTrustInterestRecord(row, "2");
                    if ((int)row.L4_3_3 != 0) fpdet.NonResidentTrustInterest.NonResidentTrustInterestRecord[i++] = NonResidentTrustInterestRecord(row, "3");
                    if ((int)row.L4_3_4 != 0) fpdet.NonResidentTrustInterest.NonResidentTrustInterestRecord[i++] = NonResidentTrustInterestRecord(row, "4");
                    if (row.L4Att == 1)
                    {
                        foreach (TaxDataRep.T1135_AT4Row attrow in engMgr.DataCache.T1135_AT4.Rows)
                        {
                            if (!attrow.IsCol1Null() && NzeroDol(attrow.Col1))
                                fpdet.NonResidentTrustInterest.NonResidentTrustInterestRecord[i++] = NonResidentTrustInterestRecord(attrow);
                        }
                    }
                }
                // ForeignRealProperty
                rowCount = RowCount(row, "L5") + RowCount(row.L5Att, engMgr.DataCache.T1135_AT5);
                // Same pattern for the L5 columns and T1135_AT5.
                if (rowCount != 0)
                {
                    fpdet.ForeignRealProperty = new T1135XML.ForeignRealPropertyType();
                    if (row.L5_4_5 > 1) fpdet.ForeignRealProperty.ForeignRealPropertyTotalYearEndCostAmount = Convert.ToString((int)row.L5_4_5);
                    if (row.L5_5_5 > 1 || row.L5_5_5 < -1) fpdet.ForeignRealProperty.ForeignRealPropertyTotalIncomeAmount = Convert.ToString((int)row.L5_5_5);
                    if (row.L5_6_5 > 1 || row.L5_6_5 < -1) fpdet.ForeignRealProperty.ForeignRealPropertyTotalDispositionGainLossAmount = Convert.ToString((int)row.L5_6_5);
                    fpdet.ForeignRealProperty.ForeignRealPropertyRecord = new T1135XML.ForeignRealPropertyRecordType[rowCount];
                    int i = 0;
                    if ((int)row.L5_3_1 != 0) fpdet.ForeignRealProperty.ForeignRealPropertyRecord[i++] = ForeignRealPropertyRecord(row, "1");
                    if ((int)row.L5_3_2 != 0) fpdet.ForeignRealProperty.ForeignRealPropertyRecord[i++] = ForeignRealPropertyRecord(row, "2");
                    if ((int)row.L5_3_3 != 0) fpdet.ForeignRealProperty.ForeignRealPropertyRecord[i++] = ForeignRealPropertyRecord(row, "3");
                    if ((int)row.L5_3_4 != 0) fpdet.ForeignRealProperty.ForeignRealPropertyRecord[i++] = ForeignRealPropertyRecord(row, "4");
                    if (row.L5Att == 1)
                    {
                        foreach (TaxDataRep.T1135_AT5Row attrow in engMgr.DataCache.T1135_AT5.Rows)
                        {
                            if (!attrow.IsCol1Null() && NzeroDol(attrow.Col1))
                                fpdet.ForeignRealProperty.ForeignRealPropertyRecord[i++] = ForeignRealPropertyRecord(attrow);
                        }
                    }
                }
                // OtherForeignProperty
                rowCount = RowCount(row, "L6") + RowCount(row.L6Att, engMgr.DataCache.T1135_AT6);
                // Same pattern for the L6 columns and T1135_AT6.
                if (rowCount != 0)
                {
                    fpdet.OtherForeignProperty = new T1135XML.OtherForeignPropertyType();
                    if (row.L6_4_5 > 1) fpdet.OtherForeignProperty.OtherForeignPropertyTotalYearEndCostAmount = Convert.ToString((int)row.L6_4_5);
                    if (row.L6_5_5 > 1 || row.L6_5_5 < -1) fpdet.OtherForeignProperty.OtherForeignPropertyTotalIncomeAmount = Convert.ToString((int)row.L6_5_5);
                    if (row.L6_6_5 > 1 || row.L6_6_5 < -1) fpdet.OtherForeignProperty.OtherForeignPropertyTotalDispositionGainLossAmount = Convert.ToString((int)row.L6_6_5);
                    fpdet.OtherForeignProperty.OtherForeignPropertyRecord = new T1135XML.OtherForeignPropertyRecordType[rowCount];
                    int i = 0;
                    if ((int)row.L6_3_1 != 0) fpdet.OtherForeignProperty.OtherForeignPropertyRecord[i++] = OtherForeignPropertyRecord(row, "1");
                    if ((int)row.L6_3_2 != 0) fpdet.OtherForeignProperty.OtherForeignPropertyRecord[i++] = OtherForeignPropertyRecord(row, "2");
                    if ((int)row.L6_3_3 != 0) fpdet.OtherForeignProperty.OtherForeignPropertyRecord[i++] = OtherForeignPropertyRecord(row, "3");
                    if ((int)row.L6_3_4 != 0) fpdet.OtherForeignProperty.OtherForeignPropertyRecord[i++] = OtherForeignPropertyRecord(row, "4");
                    if (row.L6Att == 1)
                    {
                        foreach (TaxDataRep.T1135_AT6Row attrow in engMgr.DataCache.T1135_AT6.Rows)
                        {
                            if (!attrow.IsCol1Null() && NzeroDol(attrow.Col1))
                                fpdet.OtherForeignProperty.OtherForeignPropertyRecord[i++] = OtherForeignPropertyRecord(attrow);
                        }
                    }
                }
                // CanadianHeldForeignProperty
                rowCount = RowCount(row, "L7") + RowCount(row.L7Att, engMgr.DataCache.T1135_AT7);
                // Here the year-end total from L7_4_5 is a fair market value rather than a cost,
                // and each record is built by CanadianHeldForeignPropertyRecord.
                if (rowCount != 0)
                {
                    fpdet.CanadianHeldForeignProperty = new T1135XML.CanadianHeldForeignPropertyType();
                    if (row.L7_4_5 > 1) fpdet.CanadianHeldForeignProperty.CanadianHeldForeignPropertyTotalYearEndFairMarketValueAmount = Convert.ToString((int)row.L7_4_5);
                    if (row.L7_5_5 > 1 || row.L7_5_5 < -1) fpdet.CanadianHeldForeignProperty.CanadianHeldForeignPropertyTotalIncomeAmount = Convert.ToString((int)row.L7_5_5);
                    if (row.L7_6_5 > 1 || row.L7_6_5 < -1) fpdet.CanadianHeldForeignProperty.CanadianHeldForeignPropertyTotalDispositionGainLossAmount = Convert.ToString((int)row.L7_6_5);
                    fpdet.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord = new T1135XML.CanadianHeldForeignPropertyRecordType[rowCount];
                    int i = 0;
                    if ((int)row.L7_3_1 != 0) fpdet.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord[i++] = CanadianHeldForeignPropertyRecord(row, "1");
                    if ((int)row.L7_3_2 != 0) fpdet.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord[i++] = CanadianHeldForeignPropertyRecord(row, "2");
                    if ((int)row.L7_3_3 != 0) fpdet.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord[i++] = CanadianHeldForeignPropertyRecord(row, "3");
                    if ((int)row.L7_3_4 != 0) fpdet.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord[i++] = CanadianHeldForeignPropertyRecord(row, "4");
                    if (row.L7Att == 1)
                    {
                        foreach (TaxDataRep.T1135_AT7Row attrow in engMgr.DataCache.T1135_AT7.Rows)
                        {
                            if (!attrow.IsCol1Null() && NzeroDol(attrow.Col1))
                                fpdet.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord[i++] = CanadianHeldForeignPropertyRecord(attrow);
                        }
                    }
                }
            }

            // The certification block is always created; its date, phone numbers and preparer
            // fields are added only when their source columns pass the checks below.
            T1135_ROOT.CertificationDetail = new T1135XML.CertificationDetailType();


            // The certification date is converted by ToXmlDate only when c_date has exactly eight
            // characters; any other length leaves the date unspecified.
            if (!row.Isc_dateNull() && row.c_date.Length == 8)
                { T1135_ROOT.CertificationDetail.CertificationDate = ToXmlDate(row.c_date); T1135_ROOT.CertificationDetail.CertificationDateSpecified = true;  }
            // The certifier is always named as the taxpayer from userInfo; the c_name column is
            // sent separately as the preparer name.
            T1135_ROOT.CertificationDetail.CertifierName = new T1135XML.CertifierNameType();
            T1135_ROOT.CertificationDetail.CertifierName.TaxpayerName = new T1135XML.CompleteIndividualNameType();
            T1135_ROOT.CertificationDetail.CertifierName.TaxpayerName.FamilyName = new T1135XML.FamilyName1();
            T1135_ROOT.CertificationDetail.CertifierName.TaxpayerName.FamilyName.Value = this.userInfo.LastName;
            T1135_ROOT.CertificationDetail.CertifierName.TaxpayerName.GivenName = new T1135XML.GivenName1();
            T1135_ROOT.CertificationDetail.CertifierName.TaxpayerName.GivenName.Value = this.userInfo.FirstName;

            if (!row.Isc_nameNull() && row.c_name.Length > 0)
            {
                T1135_ROOT.CertificationDetail.PreparerName = new T1135XML.NameDescription();
                T1135_ROOT.CertificationDetail.PreparerName.Value = row.c_name;

            }
            // c_tel2 becomes the certifier phone after parentheses, hyphens, dots and spaces are
            // removed, and it is kept only if at least ten characters remain. For example, (123)
            // 456-7890 becomes 1234567890, ten characters, and is sent, while a seven-digit local
            // number is dropped.
            if (!row.Isc_tel2Null() && row.c_tel2.Length > 0)
            {
                string c_tel = row.c_tel2;
                c_tel = c_tel.Replace("(", "");
                c_tel = c_tel.Replace(")", "");
                c_tel = c_tel.Replace("-", "");
                c_tel = c_tel.Replace(".", "");
                c_tel = c_tel.Replace(" ", "");
                if (c_tel.Length >= 10)
                    T1135_ROOT.CertificationDetail.CertifierPhoneNumber = c_tel;
            }

            // The preparer address joins c_addr1 and c_addr2 with a space; if both are null or
            // empty, no PreparerAddress element is created at all.
            string sAdd = "";
            if (!row.Isc_addr1Null() && row.c_addr1.Length > 0)
            {
                sAdd += row.c_addr1;
            }
            if (!row.Isc_addr2Null() && row.c_addr2.Length > 0)
            {
                sAdd = sAdd + " " + row.c_addr2;
            }

            if (sAdd.Length > 0)
            {
                T1135_ROOT.CertificationDetail.PreparerAddress = new T1135XML.PreparerAddressType();
                T1135_ROOT.CertificationDetail.PreparerAddress.GlobalAddress = new T1135XML.NameDescription();
                T1135_ROOT.CertificationDetail.PreparerAddress.GlobalAddress.Value = sAdd;

                // The preparer postal code is attached only inside an existing address, with all
                // spaces removed; a code made only of spaces is dropped.
                if (!row.Isc_pcNull() && row.c_pc.Length > 0)
                {
                    string cpc = row.c_pc;
                    cpc = cpc.Replace(" ", "");
                    if (cpc.Length > 0)
                        T1135_ROOT.CertificationDetail.PreparerAddress.GlobalPostalZipCode = cpc;
                }
            }

            // c_tel is cleaned the same way as c_tel2 above, but it fills PreparerPhoneNumber,
            // again only when ten or more characters remain.
            if (!row.Isc_telNull() && row.c_tel.Length > 0)
            {
                string c_tel = row.c_tel;
                c_tel = c_tel.Replace("(", "");
                c_tel = c_tel.Replace(")", "");
                c_tel = c_tel.Replace("-", "");
                c_tel = c_tel.Replace(".", "");
                c_tel = c_tel.Replace(" ", "");
                if (c_tel.Length >= 10)
                    T1135_ROOT.CertificationDetail.PreparerPhoneNumber = c_tel;
            }

            try
            {
                // The tree is serialized as UTF-8, then parsed by XmlDoc and checked by
                // ValidateT1135 before the text is returned. If that check throws, no text is
                // handed back.
                string ACSII = "utf-8";
                string Return;
                Return = SerializeT1135Object(T1135_ROOT, Encoding.GetEncoding(ACSII));

                ValidateT1135(XmlDoc(Return));
                return Return;
            }
            catch (Exception e)
            {
                // Any failure from serializing or validating is rethrown as a plain Exception
                // whose message is XMLERROR: followed by the original message; the original
                // exception is not attached as an inner exception.
                throw new Exception("XMLERROR:" + e.Message);
            }  
        }

        /// <summary>
        /// Serializes any object with XmlSerializer into an indented string in the given encoding,
        /// writing through CustomXmlTextWriter into a memory buffer. The registered prefixes make
        /// the serializer use those short names for the namespaces instead of generated ones.
        /// </summary>
        public static string SerializeT1135Object(object pObject, Encoding encode)
        {
            try
            {
                XmlSerializerNamespaces xmlNameSpace = new XmlSerializerNamespaces();
                xmlNameSpace.Add("ccms", "http://www.cra-arc.gc.ca/xmlns/ccms/1-1-0");
                xmlNameSpace.Add("comm", "http://www.cra-arc.gc.ca/xmlns/comm/2017/1-0-0");
                xmlNameSpace.Add("sdt", "http://www.cra-arc.gc.ca/xmlns/sdt/2-2-0");
                xmlNameSpace.Add("t1135", "http://www.cra-arc.gc.ca/xmlns/t1135/2017/1-0-0");
                xmlNameSpace.Add("xml", "http://www.w3.org/XML/1998/namespace");
                xmlNameSpace.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");


                MemoryStream memoryStream = new MemoryStream();
                // The serializer is built on each call from the runtime type of pObject, so a null
                // pObject throws here.
                XmlSerializer xs = new XmlSerializer(pObject.GetType());
                CustomXmlTextWriter XmlTextWriter = new CustomXmlTextWriter(memoryStream, encode);
                XmlTextWriter.Formatting = Formatting.Indented;
                // Indented output uses eight indentation characters per nesting level.
                XmlTextWriter.Indentation = 8;

                xs.Serialize(XmlTextWriter, pObject, xmlNameSpace);

                // The bytes are read back from the writer's base stream and decoded with the same
                // encoding that wrote them.
                memoryStream = (MemoryStream)XmlTextWriter.BaseStream;
                return encode.GetString(memoryStream.ToArray());
            }
            catch (Exception)
            {
                // Exceptions are rethrown unchanged, keeping their stack trace.
                throw;
            }
        }
        /// <summary>
        /// Builds one Canadian-held foreign property record for slot idx, 1 to 4 from the caller,
        /// using the L7 columns: column 1 is the dealer or trust company name, column 2 the country
        /// code, and columns 3 to 6 the amounts.
        /// </summary>
        private T1135XML.CanadianHeldForeignPropertyRecordType CanadianHeldForeignPropertyRecord(TaxDataRep.T1135Row row, string idx)
        {
            T1135XML.CanadianHeldForeignPropertyRecordType rec = new T1135XML.CanadianHeldForeignPropertyRecordType();

            // Text fields come from row through GetString and are set only when non-empty.
            string s = GetString(row, "L7_1_" + idx);
            if (s.Length > 0)
            {
                rec.CanadianHeldForeignPropertySecurityDealerTrustCompanyName = new T1135XML.NameDescription();
                rec.CanadianHeldForeignPropertySecurityDealerTrustCompanyName.Value = s;

            }
            s = GetString(row, "L7_2_" + idx);
            if (s.Length > 0)
            { rec.CanadianHeldForeignPropertyCountryCode = s; }

            // The maximum fair market value is always written; the caller reaches here only when
            // that value, cast to int, is non-zero. Amounts are read by GetValue from the T1135
            // table rather than from row, and are cast to int.
            rec.CanadianHeldForeignPropertyMaximumYearlyFairMarketValueAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, "L7_3_" + idx));
            // The year-end value, income and gain or loss are each written only when non-zero
            // after the int cast, so an amount whose size is under 1 is omitted.
            int m = (int)GetValue(engMgr.DataCache.T1135, "L7_4_" + idx);
            if (m != 0)
                rec.CanadianHeldForeignPropertyYearEndFairMarketValueAmount = Convert.ToString(m);
            m = (int)GetValue(engMgr.DataCache.T1135, "L7_5_" + idx);
            if (m != 0)
                rec.CanadianHeldForeignPropertyIncomeAmount = Convert.ToString(m);
            m = (int)GetValue(engMgr.DataCache.T1135, "L7_6_" + idx);
            if (m != 0)
                rec.CanadianHeldForeignPropertyDispositionGainLossAmount = Convert.ToString(m);
            return rec;
        }

    }

}
