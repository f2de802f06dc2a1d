/*
 * Builds the record objects for the foreign-property form's XML from two kinds of input: numbered
 * fields on the main form, keyed like "L5_3_" + idx, and rows of attachment tables with Desc, Code
 * and Col1 to Col5 columns. Each record type has a builder for each source; in every builder, text
 * values are set only when non-empty, the maximum amount is always written, and later amounts are
 * set only when nonzero. Two RowCount overloads count entries whose first amount is nonzero,
 * either over four fixed slots of the main form or across an attachment table. ValidateT1135
 * checks a finished XmlDocument against a schema and throws with the collected messages.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Data;
using ZenleRex.TaxEngine.T1135XML;
using static ZenleRex.TaxEngine.TaxDataRep;

namespace ZenleRex.TaxEngine
{
	public abstract partial class TaxFormProcessor : NetfileEfileHandlerInterface
    {
        /// <summary>
        /// Converts one attachment row into a Canadian-held record. Desc fills the dealer or trust
        /// company name wrapper and Code the country code. A null column is read as an empty
        /// string, so null and "" give the same result: the property stays unset. Col2, Col3 and
        /// Col4 map to year-end fair market value, income, and gain or loss in that order. A null
        /// amount is read as 0, and a 0 leaves the property unset.
        /// </summary>
        private CanadianHeldForeignPropertyRecordType CanadianHeldForeignPropertyRecord(TaxDataRep.T1135_AT7Row T1135_att )
        {
            CanadianHeldForeignPropertyRecordType ret_t1135Canad = new CanadianHeldForeignPropertyRecordType();

            // The NameDescription wrapper is created only inside the length check, so a blank
            // description leaves the whole name element null rather than holding an empty value.
            string desc = T1135_att.IsDescNull() ? "" : T1135_att.Desc;
            if (desc.Length > 0)
            {   // desc input was provided
                ret_t1135Canad.CanadianHeldForeignPropertySecurityDealerTrustCompanyName = new NameDescription();
                ret_t1135Canad.CanadianHeldForeignPropertySecurityDealerTrustCompanyName.Value = desc;
            }
            string code = T1135_att.IsCodeNull() ? "" : T1135_att.Code;
            if (code.Length > 0)
            {   // country code was provided 
                ret_t1135Canad.CanadianHeldForeignPropertyCountryCode = code;
            }
            // The maximum value is written even when it is 0, unlike the amounts below, so every
            // record carries it. The (int) cast drops any fraction, so 2500.75 becomes "2500".
            ret_t1135Canad.CanadianHeldForeignPropertyMaximumYearlyFairMarketValueAmount = Convert.ToString((int)T1135_att.Col1);

            // From here on, null and zero are treated the same way: the ternary turns null into 0,
            // and the check below skips both.
            int val = T1135_att.IsCol2Null() ? 0 : (int)T1135_att.Col2;
            if (val != 0)
            {   // year-end amount was entered
                ret_t1135Canad.CanadianHeldForeignPropertyYearEndFairMarketValueAmount = Convert.ToString(val);
            }
            val = T1135_att.IsCol3Null() ? 0 : (int)T1135_att.Col3;
            if (val != 0)
            {   // annual income amount was entered
                ret_t1135Canad.CanadianHeldForeignPropertyIncomeAmount = Convert.ToString(val);
            }

            val = T1135_att.IsCol4Null() ? 0 : (int)T1135_att.Col4;
            if (val != 0)
            {   // disposition amount was entered
                ret_t1135Canad.CanadianHeldForeignPropertyDispositionGainLossAmount = Convert.ToString(val);
            }
            return ret_t1135Canad;
        }

        /// <summary>
        /// Builds an other-foreign-property record from slot idx of the main form. Keys are
        /// composed as "L6_&lt;field&gt;_" + idx, so idx "3" reads L6_1_3 for the description
        /// through L6_6_3 for gain or loss. Text fields come from the passed row via GetString,
        /// while amounts come from GetValue on engMgr.DataCache.T1135. So the numbers always come
        /// from the cached table, whatever row is passed in.
        /// </summary>
        private OtherForeignPropertyRecordType OtherForeignPropertyRecord(TaxDataRep.T1135Row row, string idx)
        {
            OtherForeignPropertyRecordType ret_t1135Other = new OtherForeignPropertyRecordType();

            string desc = GetString(row, "L6_1_" + idx);
            if (desc.Length > 0)
            {   // desc input was provided
                ret_t1135Other.OtherForeignPropertyDescription = new NameDescription();
                ret_t1135Other.OtherForeignPropertyDescription.Value = desc;
            }
            string code = GetString(row, "L6_2_" + idx);
            if (code.Length > 0)
            {   // country code was provided 
                ret_t1135Other.OtherForeignPropertyCountryCode = code;
            }

            // Field 3 is the maximum cost. It is always written, with any fraction cut off by the
            // cast, so 150000.6 gives "150000".
            ret_t1135Other.OtherForeignPropertyMaximumYearlyCostAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, "L6_3_" + idx));

            // Fields 4, 5 and 6 are optional. A zero leaves the matching property null, so nothing
            // is emitted for it.
            int val = (int)GetValue(engMgr.DataCache.T1135, "L6_4_" + idx);
            if (val != 0)
            {   // year-end amount was entered
                ret_t1135Other.OtherForeignPropertyYearEndCostAmount = Convert.ToString(val);
            }
            val = (int)GetValue(engMgr.DataCache.T1135, "L6_5_" + idx);
            if (val != 0)
            {   // annual income amount was entered
                ret_t1135Other.OtherForeignPropertyIncomeAmount = Convert.ToString(val);
            }

            val = (int)GetValue(engMgr.DataCache.T1135, "L6_6_" + idx);
            if (val != 0)
            {   // disposition amount was entered
                ret_t1135Other.OtherForeignPropertyDispositionGainLossAmount = Convert.ToString(val);
            }
            return ret_t1135Other;
        }


        /// <summary>
        /// Attachment form of the other-property builder. It produces the same record type as the
        /// slot-based overload, and its columns match the slot fields one to one. Col1 is the
        /// maximum cost, Col2 the year-end cost, Col3 the income and Col4 the gain or loss.
        /// </summary>
        private OtherForeignPropertyRecordType OtherForeignPropertyRecord(TaxDataRep.T1135_AT6Row T1135_att)
        {
            OtherForeignPropertyRecordType ret_t1135Other = new OtherForeignPropertyRecordType();

            string desc = T1135_att.IsDescNull() ? "" : T1135_att.Desc;
            if (desc.Length > 0)
            {   // desc input was provided
                ret_t1135Other.OtherForeignPropertyDescription = new NameDescription();
                ret_t1135Other.OtherForeignPropertyDescription.Value = desc;
            }
            string code = T1135_att.IsCodeNull() ? "" : T1135_att.Code;
            if (code.Length > 0)
            {   // country code was provided 
                ret_t1135Other.OtherForeignPropertyCountryCode = code;
            }

            // Always written, even as "0". Only Col2 to Col4 are skipped when zero or null.
            ret_t1135Other.OtherForeignPropertyMaximumYearlyCostAmount = Convert.ToString((int)T1135_att.Col1);

            int val = T1135_att.IsCol2Null() ? 0 : (int)T1135_att.Col2;
            if (val != 0)
            {   // year-end amount was entered
                ret_t1135Other.OtherForeignPropertyYearEndCostAmount = Convert.ToString(val);
            }
            val = T1135_att.IsCol3Null() ? 0 : (int)T1135_att.Col3;
            if (val != 0)
            {   // annual income amount was entered
                ret_t1135Other.OtherForeignPropertyIncomeAmount = Convert.ToString(val);
            }

            val = T1135_att.IsCol4Null() ? 0 : (int)T1135_att.Col4;
            if (val != 0)
            {   // disposition amount was entered
                ret_t1135Other.OtherForeignPropertyDispositionGainLossAmount = Convert.ToString(val);
            }
            return ret_t1135Other;
        }


        /// <summary>
        /// Builds a foreign real property record from slot idx, using the "L5_" key prefix. Worked
        /// case with idx "2": L5_1_2 = "Cottage" sets the description, and a blank L5_2_2 leaves
        /// the country code unset. L5_3_2 = 150000.6 writes "150000". L5_4_2 = 0 leaves the
        /// year-end cost unset, while a nonzero L5_5_2 or L5_6_2 fills income or gain/loss.
        /// </summary>
        private ForeignRealPropertyRecordType ForeignRealPropertyRecord(TaxDataRep.T1135Row row, string idx)
        {
            ForeignRealPropertyRecordType ret_t1135Real = new ForeignRealPropertyRecordType();

            string desc = GetString(row, "L5_1_" + idx);
            if (desc.Length > 0)
            {   // desc input was provided
                ret_t1135Real.ForeignRealPropertyDescription = new NameDescription();
                ret_t1135Real.ForeignRealPropertyDescription.Value = desc;
            }
            string code = GetString(row, "L5_2_" + idx);
            if (code.Length > 0)
            {   // country code was provided 
                ret_t1135Real.ForeignRealPropertyCountryCode = code;
            }

            // The maximum cost is written unconditionally, so an empty slot still yields "0" here
            // if this builder is called for it.
            ret_t1135Real.ForeignRealPropertyMaximumYearlyCostAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, "L5_3_" + idx));

            int val = (int)GetValue(engMgr.DataCache.T1135, "L5_4_" + idx);
            if (val != 0)
            {   // year-end amount was entered
                ret_t1135Real.ForeignRealPropertyYearEndCostAmount = Convert.ToString(val);
            }
            val = (int)GetValue(engMgr.DataCache.T1135, "L5_5_" + idx);
            if (val != 0)
            {   // annual income amount was entered
                ret_t1135Real.ForeignRealPropertyIncomeAmount = Convert.ToString(val);
            }

            val = (int)GetValue(engMgr.DataCache.T1135, "L5_6_" + idx);
            if (val != 0)
            {   // disposition amount was entered
                ret_t1135Real.ForeignRealPropertyDispositionGainLossAmount = Convert.ToString(val);
            }
            return ret_t1135Real;
        }

        /// <summary>
        /// Attachment form for real property. The layout is the same as the other-property
        /// attachment builder: Col1 is the maximum cost, then Col2 year-end, Col3 income and Col4
        /// gain or loss, each optional except Col1.
        /// </summary>
        private ForeignRealPropertyRecordType ForeignRealPropertyRecord(TaxDataRep.T1135_AT5Row T1135_att)
        {
            ForeignRealPropertyRecordType ret_t1135Real = new ForeignRealPropertyRecordType();

            string desc = T1135_att.IsDescNull() ? "" : T1135_att.Desc;
            if (desc.Length > 0)
            {   // desc input was provided
                ret_t1135Real.ForeignRealPropertyDescription = new NameDescription();
                ret_t1135Real.ForeignRealPropertyDescription.Value = desc;
            }
            string code = T1135_att.IsCodeNull() ? "" : T1135_att.Code;
            if (code.Length > 0)
            {   // country code was provided 
                ret_t1135Real.ForeignRealPropertyCountryCode = code;
            }

            ret_t1135Real.ForeignRealPropertyMaximumYearlyCostAmount = Convert.ToString((int)T1135_att.Col1);

            int val = T1135_att.IsCol2Null() ? 0 : (int)T1135_att.Col2;
            if (val != 0)
            {   // year-end amount was entered
                ret_t1135Real.ForeignRealPropertyYearEndCostAmount = Convert.ToString(val);
            }
            val = T1135_att.IsCol3Null() ? 0 : (int)T1135_att.Col3;
            if (val != 0)
            {   // annual income amount was entered
                ret_t1135Real.ForeignRealPropertyIncomeAmount = Convert.ToString(val);
            }

            val = T1135_att.IsCol4Null() ? 0 : (int)T1135_att.Col4;
            if (val != 0)
            {   // disposition amount was entered
                ret_t1135Real.ForeignRealPropertyDispositionGainLossAmount = Convert.ToString(val);
            }
            return ret_t1135Real;
        }

        /// <summary>
        /// Builds a non-resident trust record from slot idx, using the "L4_" prefix. This section
        /// has seven fields rather than six: L4_6 is capital received and L4_7 the gain or loss.
        /// Field numbers after 5 therefore mean something different here than in the other
        /// sections.
        /// </summary>
        private NonResidentTrustInterestRecordType NonResidentTrustInterestRecord(TaxDataRep.T1135Row row, string idx)
        {
            NonResidentTrustInterestRecordType ret_t1135Trust = new NonResidentTrustInterestRecordType();

            string name = GetString(row, "L4_1_" + idx);
            if (name.Length > 0)
            {   // name input was provided
                ret_t1135Trust.NonResidentTrustInterestName = new NameDescription();
                ret_t1135Trust.NonResidentTrustInterestName.Value = name;
            }
            string code = GetString(row, "L4_2_" + idx);
            if (code.Length > 0)
            {   // country code was provided 
                ret_t1135Trust.NonResidentTrustInterestCountryCode = code;
            }

            // Field 3 is the maximum cost and is always written after truncation to an integer.
            ret_t1135Trust.NonResidentTrustInterestMaximumYearlyCostAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, "L4_3_" + idx));

            int val = (int)GetValue(engMgr.DataCache.T1135, "L4_4_" + idx);
            if (val != 0)
            {   // year-end amount was entered
                ret_t1135Trust.NonResidentTrustInterestYearEndCostAmount = Convert.ToString(val);
            }
            val = (int)GetValue(engMgr.DataCache.T1135, "L4_5_" + idx);
            if (val != 0)
            {   // annual income amount was entered
                ret_t1135Trust.NonResidentTrustInterestIncomeReceivedAmount = Convert.ToString(val);
            }

            // The extra capital-received field sits between income and disposition. Keeping field
            // 6 here and field 7 below matches the slot layout this section reads.
            val = (int)GetValue(engMgr.DataCache.T1135, "L4_6_" + idx);
            if (val != 0)
            {   // capital received amount was entered
                ret_t1135Trust.NonResidentTrustInterestCapitalReceivedAmount = Convert.ToString(val);
            }
            val = (int)GetValue(engMgr.DataCache.T1135, "L4_7_" + idx);
            if (val != 0)
            {   // disposition amount was entered
                ret_t1135Trust.NonResidentTrustInterestDispositionGainLossAmount = Convert.ToString(val);
            }
            return ret_t1135Trust;
        }

        /// <summary>
        /// Attachment form for trusts. The columns shift by one compared with the other attachment
        /// builders: Col4 is capital received and Col5 the gain or loss. So copying code from
        /// another builder must keep Col5 for disposition.
        /// </summary>
        private NonResidentTrustInterestRecordType NonResidentTrustInterestRecord(TaxDataRep.T1135_AT4Row T1135_att)
        {
            NonResidentTrustInterestRecordType ret_t1135Trust = new NonResidentTrustInterestRecordType();

            string name = T1135_att.IsDescNull() ? "" : T1135_att.Desc;
            if (name.Length > 0)
            {   // name input was provided
                ret_t1135Trust.NonResidentTrustInterestName = new NameDescription();
                ret_t1135Trust.NonResidentTrustInterestName.Value = name;
            }
            string code = T1135_att.IsCodeNull() ? "" : T1135_att.Code;
            if (code.Length > 0)
            {   // country code was provided 
                ret_t1135Trust.NonResidentTrustInterestCountryCode = code;
            }

            // Col1 holds the maximum cost and is always emitted.
            ret_t1135Trust.NonResidentTrustInterestMaximumYearlyCostAmount = Convert.ToString((int)T1135_att.Col1);

            int val = T1135_att.IsCol2Null() ? 0 : (int)T1135_att.Col2;
            if (val != 0)
            {   // year-end amount was entered
                ret_t1135Trust.NonResidentTrustInterestYearEndCostAmount = Convert.ToString(val);
            }
            val = T1135_att.IsCol3Null() ? 0 : (int)T1135_att.Col3;
            if (val != 0)
            {   // annual income amount was entered
                ret_t1135Trust.NonResidentTrustInterestIncomeReceivedAmount = Convert.ToString(val);
            }

            val = T1135_att.IsCol4Null() ? 0 : (int)T1135_att.Col4;
            if (val != 0)
            {   // capital received amount was entered
                ret_t1135Trust.NonResidentTrustInterestCapitalReceivedAmount = Convert.ToString(val);
            }
            // Col5 is read only by this builder. A null is read as 0, and the disposition element
            // is then omitted.
            val = T1135_att.IsCol5Null() ? 0 : (int)T1135_att.Col5;
            if (val != 0)
            {   // disposition amount was entered
                ret_t1135Trust.NonResidentTrustInterestDispositionGainLossAmount = Convert.ToString(val);
            }
            return ret_t1135Trust;
        }

        /// <summary>
        /// Builds a non-resident indebtedness record from slot idx, using the "L3_" prefix. Field 1
        /// is the description, 2 the country code, 3 the maximum cost (always written), and 4 to 6
        /// the optional year-end cost, income and gain or loss.
        /// </summary>
        private NonResidentIndebtednessRecordType NonResidentIndebtednessRecord(TaxDataRep.T1135Row row, string idx)
        {
            NonResidentIndebtednessRecordType ret_t1135Ind = new NonResidentIndebtednessRecordType();

            string desc = GetString(row, "L3_1_" + idx);
            if (desc.Length > 0)
            {   // desc input was provided
                ret_t1135Ind.NonResidentIndebtednessDescription = new NameDescription();
                ret_t1135Ind.NonResidentIndebtednessDescription.Value = desc;
            }
            string code = GetString(row, "L3_2_" + idx);
            if (code.Length > 0)
            {   // country code was provided 
                ret_t1135Ind.NonResidentIndebtednessCountryCode = code;
            }

            ret_t1135Ind.NonResidentIndebtednessMaximumYearlyCostAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, "L3_3_" + idx));

            int val = (int)GetValue(engMgr.DataCache.T1135, "L3_4_" + idx);
            if (val != 0)
            {   // year-end amount was entered
                ret_t1135Ind.NonResidentIndebtednessYearEndCostAmount = Convert.ToString(val);
            }
            val = (int)GetValue(engMgr.DataCache.T1135, "L3_5_" + idx);
            if (val != 0)
            {   // annual income amount was entered
                ret_t1135Ind.NonResidentIndebtednessIncomeAmount = Convert.ToString(val);
            }

            val = (int)GetValue(engMgr.DataCache.T1135, "L3_6_" + idx);
            if (val != 0)
            {   // disposition amount was entered
                ret_t1135Ind.NonResidentIndebtednessDispositionGainLossAmount = Convert.ToString(val);
            }
            return ret_t1135Ind;
        }

        /// <summary>
        /// Attachment form for indebtedness. It uses the same four-column layout as the
        /// real-property and other-property attachments.
        /// </summary>
        private NonResidentIndebtednessRecordType NonResidentIndebtednessRecord(TaxDataRep.T1135_AT3Row T1135_att)
        {
            NonResidentIndebtednessRecordType ret_t1135Ind = new NonResidentIndebtednessRecordType();

            string desc = T1135_att.IsDescNull() ? "" : T1135_att.Desc;
            if (desc.Length > 0)
            {   // desc input was provided
                ret_t1135Ind.NonResidentIndebtednessDescription = new NameDescription();
                ret_t1135Ind.NonResidentIndebtednessDescription.Value = desc;
            }
            string code = T1135_att.IsCodeNull() ? "" : T1135_att.Code;
            if (code.Length > 0)
            {   // country code was provided 
                ret_t1135Ind.NonResidentIndebtednessCountryCode = code;
            }

            ret_t1135Ind.NonResidentIndebtednessMaximumYearlyCostAmount = Convert.ToString((int)T1135_att.Col1);

            int val = T1135_att.IsCol2Null() ? 0 : (int)T1135_att.Col2;
            if (val != 0)
            {   // year-end amount was entered
                ret_t1135Ind.NonResidentIndebtednessYearEndCostAmount = Convert.ToString(val);
            }
            val = T1135_att.IsCol3Null() ? 0 : (int)T1135_att.Col3;
            if (val != 0)
            {   // annual income amount was entered
                ret_t1135Ind.NonResidentIndebtednessIncomeAmount = Convert.ToString(val);
            }

            val = T1135_att.IsCol4Null() ? 0 : (int)T1135_att.Col4;
            if (val != 0)
            {   // disposition amount was entered
                ret_t1135Ind.NonResidentIndebtednessDispositionGainLossAmount = Convert.ToString(val);
            }
            return ret_t1135Ind;
        }

        /// <summary>
        /// Builds a non-resident corporation share record from slot idx, using the "L2_" prefix.
        /// Field 1 is stored as the corporation name, not a description. Fields 3 to 6 follow the
        /// usual order of maximum, year-end, income and gain/loss.
        /// </summary>
        private NonResidentCorporationShareRecordType NonResidentCorporationShare(TaxDataRep.T1135Row row, string idx)
        {
            NonResidentCorporationShareRecordType ret_t1135Corp = new NonResidentCorporationShareRecordType();

            string name = GetString(row, "L2_1_" + idx);
            if (name.Length > 0)
            {   // name input was provided
                ret_t1135Corp.NonResidentCorporationName = new NameDescription();
                ret_t1135Corp.NonResidentCorporationName.Value = name;
            }
            string code = GetString(row, "L2_2_" + idx);
            if (code.Length > 0)
            {   // country code was provided 
                ret_t1135Corp.NonResidentCorporationCountryCode = code;
            }

            ret_t1135Corp.NonResidentCorporationShareMaximumYearlyCostAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, "L2_3_" + idx));

            int val = (int)GetValue(engMgr.DataCache.T1135, "L2_4_" + idx);
            if (val != 0)
            {   // year-end amount was entered
                ret_t1135Corp.NonResidentCorporationShareYearEndCostAmount = Convert.ToString(val);
            }
            val = (int)GetValue(engMgr.DataCache.T1135, "L2_5_" + idx);
            if (val != 0)
            {   // annual income amount was entered
                ret_t1135Corp.NonResidentCorporationShareIncomeAmount = Convert.ToString(val);
            }

            val = (int)GetValue(engMgr.DataCache.T1135, "L2_6_" + idx);
            if (val != 0)
            {   // disposition amount was entered
                ret_t1135Corp.NonResidentCorporationShareDispositionGainLossAmount = Convert.ToString(val);
            }
            return ret_t1135Corp;
        }

        /// <summary>
        /// Attachment form for corporation shares. Desc becomes the corporation name, and Col1 to
        /// Col4 map to maximum, year-end, income and gain/loss.
        /// </summary>
        private NonResidentCorporationShareRecordType NonResidentCorporationShare(TaxDataRep.T1135_AT2Row T1135_att)
        {
            NonResidentCorporationShareRecordType ret_t1135Corp = new NonResidentCorporationShareRecordType();

            string name = T1135_att.IsDescNull() ? "" : T1135_att.Desc;
            if (name.Length > 0)
            {   // name input was provided
                ret_t1135Corp.NonResidentCorporationName = new NameDescription();
                ret_t1135Corp.NonResidentCorporationName.Value = name;
            }
            string code = T1135_att.IsCodeNull() ? "" : T1135_att.Code;
            if (code.Length > 0)
            {   // country code was provided 
                ret_t1135Corp.NonResidentCorporationCountryCode = code;
            }

            ret_t1135Corp.NonResidentCorporationShareMaximumYearlyCostAmount = Convert.ToString((int)T1135_att.Col1);

            int val = T1135_att.IsCol2Null() ? 0 : (int)T1135_att.Col2;
            if (val != 0)
            {   // year-end amount was entered
                ret_t1135Corp.NonResidentCorporationShareYearEndCostAmount = Convert.ToString(val);
            }
            val = T1135_att.IsCol3Null() ? 0 : (int)T1135_att.Col3;
            if (val != 0)
            {   // annual income amount was entered
                ret_t1135Corp.NonResidentCorporationShareIncomeAmount = Convert.ToString(val);
            }

            val = T1135_att.IsCol4Null() ? 0 : (int)T1135_att.Col4;
            if (val != 0)
            {   // disposition amount was entered
                ret_t1135Corp.NonResidentCorporationShareDispositionGainLossAmount = Convert.ToString(val);
            }
            return ret_t1135Corp;
        }

        /// <summary>
        /// Builds a foreign funds record from slot idx, using the "L1_" prefix. This section has
        /// only five fields and no gain/loss amount: L1_3 is the maximum held, always written,
        /// while L1_4 (year-end) and L1_5 (income) are optional.
        /// </summary>
        private ForeignFundsRecordType ForeignFundsRecord(TaxDataRep.T1135Row row, string idx)
        {
            ForeignFundsRecordType ret_t1135Fund = new ForeignFundsRecordType();

            string name = GetString(row, "L1_1_" + idx);
            if (name.Length > 0)
            {   // name input was provided
                ret_t1135Fund.ForeignFundsBankEntityName = new NameDescription();
                ret_t1135Fund.ForeignFundsBankEntityName.Value = name;
            }
            string code = GetString(row, "L1_2_" + idx);
            if (code.Length > 0)
            {   // country code was provided 
                ret_t1135Fund.ForeignFundsCountryCode = code;
            }

            // The funds section uses "Held" amounts rather than cost. The value is still truncated
            // to an integer string, so 980.4 gives "980".
            ret_t1135Fund.ForeignFundsMaximumYearlyHeldAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, "L1_3_" + idx));

            int val = (int)GetValue(engMgr.DataCache.T1135, "L1_4_" + idx);
            if (val != 0)
            {   // year-end amount was entered
                ret_t1135Fund.ForeignFundsHeldYearEndAmount = Convert.ToString(val);
            }
            val = (int)GetValue(engMgr.DataCache.T1135, "L1_5_" + idx);
            if (val != 0)
            {   // annual income amount was entered
                ret_t1135Fund.ForeignFundsIncomeAmount = Convert.ToString(val);
            }
            return ret_t1135Fund;
        }

        /// <summary>
        /// Attachment form for funds. Only Desc, Code and Col1 to Col3 are read, since this record
        /// type has no disposition amount.
        /// </summary>
        private ForeignFundsRecordType ForeignFundsRecord(TaxDataRep.T1135_AT1Row T1135_att)
        {
            ForeignFundsRecordType ret_t1135Fund = new ForeignFundsRecordType();

            string name = T1135_att.IsDescNull() ? "" : T1135_att.Desc;
            if (name.Length > 0)
            {   // name input was provided
                ret_t1135Fund.ForeignFundsBankEntityName = new NameDescription();
                ret_t1135Fund.ForeignFundsBankEntityName.Value = name;
            }
            string code = T1135_att.IsCodeNull() ? "" : T1135_att.Code;
            if (code.Length > 0)
            {   // country code was provided 
                ret_t1135Fund.ForeignFundsCountryCode = code;
            }

            ret_t1135Fund.ForeignFundsMaximumYearlyHeldAmount = Convert.ToString((int)T1135_att.Col1);

            int val = T1135_att.IsCol2Null() ? 0 : (int)T1135_att.Col2;
            if (val != 0)
            {   // year-end amount was entered
                ret_t1135Fund.ForeignFundsHeldYearEndAmount = Convert.ToString(val);
            }
            val = T1135_att.IsCol3Null() ? 0 : (int)T1135_att.Col3;
            if (val != 0)
            {   // annual income amount was entered
                ret_t1135Fund.ForeignFundsIncomeAmount = Convert.ToString(val);
            }
            return ret_t1135Fund;
        }


        // count of rows with data in T1135 table
        private int RowCount(TaxDataRep.T1135Row row, string tabeid)
        {
            // Checks the field-3 amount (the maximum) of slots 1 to 4 for the given prefix. With
            // tabeid "L2", for example, it tests L2_3_1 through L2_3_4. If L2_3_1 = 800 and L2_3_3
            // = 50 while the others are 0, the result is 2. Only the number of nonzero slots is
            // counted, not which slots they are, so a gap between filled slots still counts.
            int count = 0;

            // Values come from engMgr.DataCache.T1135 through GetValue, the same source the slot
            // builders use for their amounts. The row argument is not read.
            if ((int)GetValue(engMgr.DataCache.T1135, tabeid + "_3_1") != 0)
                count++;
            if ((int)GetValue(engMgr.DataCache.T1135, tabeid + "_3_2") != 0)
                count++;
            if ((int)GetValue(engMgr.DataCache.T1135, tabeid + "_3_3") != 0)
                count++;
            if ((int)GetValue(engMgr.DataCache.T1135, tabeid + "_3_4") != 0)
                count++;
            return count;
        }

        // count of rows with data in T1135 attachment
        private int RowCount(int hasEntries, DataTable tab)
        {
            int count = 0;

            // A hasEntries of 0 returns 0 at once without touching tab. Any other value, including
            // a negative one, leads to a full scan.
            if (hasEntries == 0)
                return (count);

            // Every row in the table is examined. Only Col1, the maximum amount, decides whether a
            // row counts, whatever the other columns hold.
            foreach (System.Data.DataRow row in tab.Rows)
            {
                double c1 = 0;
                // A null Col1 stays at 0. The unboxing cast requires the column to hold a double;
                // a boxed value of another numeric type would throw InvalidCastException.
                if (!row.IsNull("Col1"))
                    c1 = (double)row["Col1"];

                // A row is counted only when NzeroDol returns true for its Col1 value, and a null
                // Col1 is tested as 0.
                if (NzeroDol(c1))
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Validates a built XML document against the T1135 schema. It reports failure by throwing,
        /// with the accumulated ErrorMessage as the text, and returns normally otherwise.
        /// </summary>
        public static void ValidateT1135(XmlDocument xdoc)
        {
            // ErrorMessage and ErrorsCount are shared static members. They are reset on every call
            // so that the count checked at the end reflects only this validation.
            ErrorMessage = "";
            ErrorsCount = 0;
            try
            {
                // T1135_XSD is added to the document's own schema set before Validate runs.
                // Problems found are passed to ValidationHandler.
                xdoc.Schemas.Add(T1135_XSD);
                xdoc.Validate(ValidationHandler);
            }
            catch (System.Exception)
            {
            }
            // Any exception from adding the schema or validating is caught and discarded by the
            // empty handler above. So whether this method throws depends only on ErrorsCount being
            // positive.
            if (ErrorsCount > 0)
                throw new System.Exception(ErrorMessage);
        }

	}
}
