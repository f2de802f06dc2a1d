using System.Xml.Serialization;

// The T1135 foreign income verification statement built by TaxFormProcessor.GenT1135XMLNetFile
// and serialized by SerializeT1135Object with the prefixes declared there.
namespace ZenleRex.TaxEngine.T1135XML
{
    internal static class XmlNs
    {
        public const string T1135 = "http://www.cra-arc.gc.ca/xmlns/t1135/2017/1-0-0";
        public const string Ccms = "http://www.cra-arc.gc.ca/xmlns/ccms/1-1-0";
    }

    [XmlType(Namespace = XmlNs.T1135)]
    [XmlRoot("ForeignIncomeVerificationStatement", Namespace = XmlNs.T1135)]
    public class ForeignIncomeVerificationStatementType
    {
        // In the common namespace: the statement sent to the CRA starts at <comm:SoftwareID>.
        [XmlElement(Namespace = "http://www.cra-arc.gc.ca/xmlns/comm/2017/1-0-0")] public string SoftwareID;
        public string SoftwareRevisionDate;
        [XmlIgnore] public bool SoftwareRevisionDateSpecified;
        public string AmendedReturnIndicator;
        [XmlIgnore] public bool AmendedReturnIndicatorSpecified;
        public TaxpayerIdentificationType TaxpayerIdentification;
        public TaxpayerAddressType TaxpayerAddress;
        public TaxationYearDataType TaxationYearData;
        public ForeignPropertyIdentificationType ForeignPropertyIdentification;
        public CertificationDetailType CertificationDetail;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class TaxpayerIdentificationType
    {
        [XmlElement("IndividualTaxpayer")] public IndividualTaxpayerType Item;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class IndividualTaxpayerType
    {
        public CompleteIndividualNameType TaxpayerName;
        public string SocialInsuranceNumber;
        public IndividualSelfEmploymentCode IndividualSelfEmploymentCode;
        [XmlIgnore] public bool IndividualSelfEmploymentCodeSpecified;
    }

    public enum IndividualSelfEmploymentCode { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    [XmlType(Namespace = XmlNs.Ccms)]
    public class CompleteIndividualNameType
    {
        public FamilyName1 FamilyName;
        public GivenName1 GivenName;
    }

    public class FamilyName1 { [XmlText] public string Value; }

    public class GivenName1 { [XmlText] public string Value; }

    public class NameDescription { [XmlText] public string Value; }

    public class AddressStreetText { [XmlText] public string Value; }

    public class AddressMunicipalityName { [XmlText] public string Value; }

    [XmlType(Namespace = XmlNs.T1135)]
    public class TaxpayerAddressType
    {
        public AddressStreetText AddressStreetText;
        public AddressMunicipalityName AddressMunicipalityName;
        public string GlobalProvinceTerritoryStateCode;
        public string CountryCode;
        public string GlobalPostalZipCode;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class TaxationYearDataType
    {
        public string TaxationYearStartDate;
        [XmlIgnore] public bool TaxationYearStartDateSpecified;
        public string TaxationYearEndDate;
        [XmlIgnore] public bool TaxationYearEndDateSpecified;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class ForeignPropertyIdentificationType
    {
        [XmlElement("ForeignPropertyCostCategoryOne", typeof(ForeignPropertyCostCategoryOneType))]
        [XmlElement("ForeignPropertyCostCategoryTwo", typeof(ForeignPropertyCostCategoryTwoType))]
        public object Item;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class ForeignPropertyCostCategoryOneType
    {
        [XmlElement("ForeignPropertySimplifiedData")] public ForeignPropertySimplifiedDataType Item;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class ForeignPropertySimplifiedDataType
    {
        public ForeignPropertyIndicatorType ForeignPropertyIndicator;
        [XmlArrayItem("CountryCode")] public string[] ForeignPropertyCountryCodes;
        public string AllForeignPropertyIncomeAmount;
        public string AllForeignPropertyDispositionGainLossAmount;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class ForeignPropertyIndicatorType
    {
        public string ForeignFundsIndicator;
        [XmlIgnore] public bool ForeignFundsIndicatorSpecified;
        public string NonResidentCorporationShareIndicator;
        [XmlIgnore] public bool NonResidentCorporationShareIndicatorSpecified;
        public string NonResidentIndebtednessIndicator;
        [XmlIgnore] public bool NonResidentIndebtednessIndicatorSpecified;
        public string NonResidentTrustInterestIndicator;
        [XmlIgnore] public bool NonResidentTrustInterestIndicatorSpecified;
        public string ForeignRealPropertyIndicator;
        [XmlIgnore] public bool ForeignRealPropertyIndicatorSpecified;
        public string OtherForeignPropertyIndicator;
        [XmlIgnore] public bool OtherForeignPropertyIndicatorSpecified;
        public string CanadianHeldForeignPropertyIndicator;
        [XmlIgnore] public bool CanadianHeldForeignPropertyIndicatorSpecified;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class ForeignPropertyCostCategoryTwoType
    {
        public ForeignPropertyDetailedDataType ForeignPropertyDetailedData;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class ForeignPropertyDetailedDataType
    {
        public ForeignFundsType ForeignFunds;
        public NonResidentCorporationShareType NonResidentCorporationShare;
        public NonResidentIndebtednessType NonResidentIndebtedness;
        public NonResidentTrustInterestType NonResidentTrustInterest;
        public ForeignRealPropertyType ForeignRealProperty;
        public OtherForeignPropertyType OtherForeignProperty;
        public CanadianHeldForeignPropertyType CanadianHeldForeignProperty;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class ForeignFundsType
    {
        [XmlElement("ForeignFundsRecord")] public ForeignFundsRecordType[] ForeignFundsRecord;
        public string ForeignFundsTotalHeldYearEndAmount;
        public string ForeignFundsTotalIncomeAmount;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class ForeignFundsRecordType
    {
        public NameDescription ForeignFundsBankEntityName;
        public string ForeignFundsCountryCode;
        public string ForeignFundsMaximumYearlyHeldAmount;
        public string ForeignFundsHeldYearEndAmount;
        public string ForeignFundsIncomeAmount;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class NonResidentCorporationShareType
    {
        [XmlElement("NonResidentCorporationShareRecord")] public NonResidentCorporationShareRecordType[] NonResidentCorporationShareRecord;
        public string NonResidentCorporationShareTotalYearEndCostAmount;
        public string NonResidentCorporationShareTotalIncomeAmount;
        public string NonResidentCorporationShareTotalDispositionGainLossAmount;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class NonResidentCorporationShareRecordType
    {
        public NameDescription NonResidentCorporationName;
        public string NonResidentCorporationCountryCode;
        public string NonResidentCorporationShareMaximumYearlyCostAmount;
        public string NonResidentCorporationShareYearEndCostAmount;
        public string NonResidentCorporationShareIncomeAmount;
        public string NonResidentCorporationShareDispositionGainLossAmount;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class NonResidentIndebtednessType
    {
        [XmlElement("NonResidentIndebtednessRecord")] public NonResidentIndebtednessRecordType[] NonResidentIndebtednessRecord;
        public string NonResidentIndebtednessTotalYearEndCostAmount;
        public string NonResidentIndebtednessTotalIncomeAmount;
        public string NonResidentIndebtednessTotalDispositionGainLossAmount;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class NonResidentIndebtednessRecordType
    {
        public NameDescription NonResidentIndebtednessDescription;
        public string NonResidentIndebtednessCountryCode;
        public string NonResidentIndebtednessMaximumYearlyCostAmount;
        public string NonResidentIndebtednessYearEndCostAmount;
        public string NonResidentIndebtednessIncomeAmount;
        public string NonResidentIndebtednessDispositionGainLossAmount;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class NonResidentTrustInterestType
    {
        [XmlElement("NonResidentTrustInterestRecord")] public NonResidentTrustInterestRecordType[] NonResidentTrustInterestRecord;
        public string NonResidentTrustInterestTotalYearEndCostAmount;
        public string NonResidentTrustInterestTotalIncomeReceivedAmount;
        public string NonResidentTrustInterestTotalCapitalReceivedAmount;
        public string NonResidentTrustInterestTotalDispositionGainLossAmount;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class NonResidentTrustInterestRecordType
    {
        public NameDescription NonResidentTrustInterestName;
        public string NonResidentTrustInterestCountryCode;
        public string NonResidentTrustInterestMaximumYearlyCostAmount;
        public string NonResidentTrustInterestYearEndCostAmount;
        public string NonResidentTrustInterestIncomeReceivedAmount;
        public string NonResidentTrustInterestCapitalReceivedAmount;
        public string NonResidentTrustInterestDispositionGainLossAmount;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class ForeignRealPropertyType
    {
        [XmlElement("ForeignRealPropertyRecord")] public ForeignRealPropertyRecordType[] ForeignRealPropertyRecord;
        public string ForeignRealPropertyTotalYearEndCostAmount;
        public string ForeignRealPropertyTotalIncomeAmount;
        public string ForeignRealPropertyTotalDispositionGainLossAmount;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class ForeignRealPropertyRecordType
    {
        public NameDescription ForeignRealPropertyDescription;
        public string ForeignRealPropertyCountryCode;
        public string ForeignRealPropertyMaximumYearlyCostAmount;
        public string ForeignRealPropertyYearEndCostAmount;
        public string ForeignRealPropertyIncomeAmount;
        public string ForeignRealPropertyDispositionGainLossAmount;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class OtherForeignPropertyType
    {
        [XmlElement("OtherForeignPropertyRecord")] public OtherForeignPropertyRecordType[] OtherForeignPropertyRecord;
        public string OtherForeignPropertyTotalYearEndCostAmount;
        public string OtherForeignPropertyTotalIncomeAmount;
        public string OtherForeignPropertyTotalDispositionGainLossAmount;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class OtherForeignPropertyRecordType
    {
        public NameDescription OtherForeignPropertyDescription;
        public string OtherForeignPropertyCountryCode;
        public string OtherForeignPropertyMaximumYearlyCostAmount;
        public string OtherForeignPropertyYearEndCostAmount;
        public string OtherForeignPropertyIncomeAmount;
        public string OtherForeignPropertyDispositionGainLossAmount;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class CanadianHeldForeignPropertyType
    {
        [XmlElement("CanadianHeldForeignPropertyRecord")] public CanadianHeldForeignPropertyRecordType[] CanadianHeldForeignPropertyRecord;
        public string CanadianHeldForeignPropertyTotalYearEndFairMarketValueAmount;
        public string CanadianHeldForeignPropertyTotalIncomeAmount;
        public string CanadianHeldForeignPropertyTotalDispositionGainLossAmount;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class CanadianHeldForeignPropertyRecordType
    {
        public NameDescription CanadianHeldForeignPropertySecurityDealerTrustCompanyName;
        public string CanadianHeldForeignPropertyCountryCode;
        public string CanadianHeldForeignPropertyMaximumYearlyFairMarketValueAmount;
        public string CanadianHeldForeignPropertyYearEndFairMarketValueAmount;
        public string CanadianHeldForeignPropertyIncomeAmount;
        public string CanadianHeldForeignPropertyDispositionGainLossAmount;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class CertificationDetailType
    {
        public CertifierNameType CertifierName;
        public string CertifierPhoneNumber;
        public string CertificationDate;
        [XmlIgnore] public bool CertificationDateSpecified;
        public NameDescription PreparerName;
        public PreparerAddressType PreparerAddress;
        public string PreparerPhoneNumber;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class CertifierNameType
    {
        public CompleteIndividualNameType TaxpayerName;
    }

    [XmlType(Namespace = XmlNs.T1135)]
    public class PreparerAddressType
    {
        public NameDescription GlobalAddress;
        public string GlobalPostalZipCode;
    }
}
