using System.Xml.Serialization;

// The T1 return that NETFILE and EFILE send, as built by TaxFormProcessor_Netfile and the form
// processors and serialized by TaxFormProcessor.SerializeObjectCRA with the prefixes declared there.
// Members that the code sets only for some answers and that have no ...Specified flag are nullable
// and written only when set.
namespace ZenleRex.TaxEngine.CRAXML
{
    internal static class XmlNs
    {
        public const string Efile = "http://www.cra-arc.gc.ca/xmlns/efile/2017/1-0-0";
        public const string Ef = "http://www.cra-arc.gc.ca/xmlns/ef/2017/1-0-0";
        public const string Net = "http://www.cra-arc.gc.ca/xmlns/netfile/2017/1-0-0";
        public const string T1 = "http://www.cra-arc.gc.ca/xmlns/t1/2017/1-0-0";
        public const string Tp = "http://www.cra-arc.gc.ca/xmlns/tp/2017/1-0-0";
        public const string Sfd = "http://www.cra-arc.gc.ca/xmlns/sfd/2017/1-0-0";
        public const string Comm = "http://www.cra-arc.gc.ca/xmlns/comm/2017/1-0-0";
        public const string Surv = "http://www.cra-arc.gc.ca/xmlns/surv/1-0-0";
    }

    [XmlType(Namespace = XmlNs.Efile)]
    [XmlRoot("Efile", Namespace = XmlNs.Efile)]
    public class EfileType
    {
        public EfileDataType EfileData;
        public T1ReturnType T1Return;
    }

    [XmlType(Namespace = XmlNs.Ef)]
    public class EfileDataType
    {
        public DocumentControlNumberType DocumentControlNumber;
        public string TaxPreparerAuthorizationIndicator;
        [XmlIgnore] public bool TaxPreparerAuthorizationIndicatorSpecified;
        public string TaxPreparerAuthorizationExpiryDate;
        [XmlIgnore] public bool TaxPreparerAuthorizationExpiryDateSpecified;
        public string EfilerNOARetrievalAuthorizationIndicator;
        [XmlIgnore] public bool EfilerNOARetrievalAuthorizationIndicatorSpecified;
        public TaxPreparerPreAssessmentReviewContactCode? TaxPreparerPreAssessmentReviewContactCode;
        public bool ShouldSerializeTaxPreparerPreAssessmentReviewContactCode() { return TaxPreparerPreAssessmentReviewContactCode.HasValue; }
        public TaxPreparerPostAssessmentReviewContactCode? TaxPreparerPostAssessmentReviewContactCode;
        public bool ShouldSerializeTaxPreparerPostAssessmentReviewContactCode() { return TaxPreparerPostAssessmentReviewContactCode.HasValue; }
        public string DiscounterRegistrationNumber;
        public string PasswordID;
    }

    [XmlType(Namespace = XmlNs.Ef)]
    public class DocumentControlNumberType
    {
        public string TaxPreparerEfilerNumber;
        public string TaxPreparerReturnControlNumber;
    }

    public enum TaxPreparerPreAssessmentReviewContactCode
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2,
        [XmlEnum("3")] Item3,
    }

    public enum TaxPreparerPostAssessmentReviewContactCode
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2,
        [XmlEnum("3")] Item3,
    }

    [XmlType(Namespace = XmlNs.Net)]
    [XmlRoot("Netfile", Namespace = XmlNs.Net)]
    public class NetfileType
    {
        [XmlElement(Namespace = XmlNs.T1)] public T1ReturnType T1Return;
    }

    // The return sent to the CRA is its content from <comm:SoftwareID> up to </t1:T1Return>, put
    // in a request that declares the t1, tp, comm and sfd prefixes (and surv unless it is a first
    // filer's): names, addresses and telephone numbers are in the common namespace.
    [XmlType(Namespace = XmlNs.T1)]
    public class T1ReturnType
    {
        [XmlElement(Namespace = XmlNs.Comm)] public string SoftwareID;
        public string SoftwareRevisionDate;
        public string AmendedTaxReturnIndicator;
        [XmlIgnore] public bool AmendedTaxReturnIndicatorSpecified;
        public string MultipleTaxYearReturnIndicator;
        [XmlIgnore] public bool MultipleTaxYearReturnIndicatorSpecified;
        public TaxpayerDataType TaxpayerData;
        public RelatedProgramDataType RelatedProgramData;
        public BankruptcyDataType BankruptcyData;
        public DeceasedDataType DeceasedData;
        [XmlElement("ReturnLine")] public GenericReturnLineType[] ReturnLine;
        public string SelectedFinancialDataRecordCount;
        [XmlElement("SelectedFinancialData")] public SelectedFinancialDataType[] SelectedFinancialData;
        [XmlElement("SurveyData")] public SurveyType[] SurveyData;
    }

    [XmlType(Namespace = XmlNs.Comm)]
    public class GenericReturnLineType
    {
        public string FieldCode;
        public string FieldValue;
    }

    [XmlType(Namespace = XmlNs.Surv)]
    public class SurveyType
    {
        public string SurveyQuestionNumber;
        public string SurveyAnswerCode;
    }

    [XmlType(Namespace = XmlNs.T1)]
    public class RelatedProgramDataType
    {
        public CanadianCitizenshipIndicator? CanadianCitizenshipIndicator;
        public bool ShouldSerializeCanadianCitizenshipIndicator() { return CanadianCitizenshipIndicator.HasValue; }
        public ElectionsCanadaAuthorizationIndicator ElectionsCanadaAuthorizationIndicator;
        [XmlIgnore] public bool ElectionsCanadaAuthorizationIndicatorSpecified;
    }

    public enum CanadianCitizenshipIndicator { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    public enum ElectionsCanadaAuthorizationIndicator { [XmlEnum("01")] Item01, [XmlEnum("02")] Item02 }

    [XmlType(Namespace = XmlNs.T1)]
    public class BankruptcyDataType
    {
        public int BankruptcyIndicator;
        public string PostBankruptcyNetIncomeAmount;
        public string PostBankruptcyAdjustedNetIncomeAmount;
    }

    [XmlType(Namespace = XmlNs.T1)]
    public class DeceasedDataType
    {
        public int DeceasedIndicator;
        public string DeathDate;
        [XmlIgnore] public bool DeathDateSpecified;
    }

    [XmlType(Namespace = XmlNs.Tp)]
    public class TaxpayerDataType
    {
        public IndividualBasicDataType TaxpayerBasicData;
        public IndividualContactDataType TaxpayerContactData;
        public IndividualResidenceDataType TaxpayerResidenceData;
        public IndividualSpouseDataType TaxpayerSpouseData;
    }

    [XmlType(Namespace = XmlNs.Tp)]
    public class IndividualBasicDataType
    {
        public string TaxYear;
        public string TaxpayerSocialInsuranceNumber;
        public string TaxpayerBirthDate;
        public string TaxpayerMaritalStatusCode;
        public int SelfEmployedSpouseDeadlineIndicator;
    }

    [XmlType(Namespace = XmlNs.Tp)]
    public class IndividualContactDataType
    {
        public CompleteIndividualNameType TaxpayerName;
        public MailingAddressType TaxpayerMailingAddress;
        public NorthAmericanTelephoneNumberType TaxpayerHomeTelephoneNumber;
        public string TaxpayerEmailAddress;
        public CorrespondenceLanguageCode CorrespondenceLanguageCode;
        public AlternateAddressAuthorizationCode AlternateAddressAuthorizationCode;
        public NameChangeIndicator NameChangeIndicator;
        [XmlIgnore] public bool NameChangeIndicatorSpecified;
    }

    public enum CorrespondenceLanguageCode { E, F }

    public enum AlternateAddressAuthorizationCode { [XmlEnum("00")] Item00 }

    public enum NameChangeIndicator { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    [XmlType(Namespace = XmlNs.Tp)]
    public class IndividualResidenceDataType
    {
        public AddressProvinceCode TaxpayerYearEndResidenceProvinceCode;
        public AddressProvinceCode TaxpayerCurrentResidenceProvinceCode;
        [XmlIgnore] public bool TaxpayerCurrentResidenceProvinceCodeSpecified;
        public string ProvinceOfResidenceEffectiveDate;
        [XmlIgnore] public bool ProvinceOfResidenceEffectiveDateSpecified;
        public string ImmigrantEntryDate;
        [XmlIgnore] public bool ImmigrantEntryDateSpecified;
        public AboriginalLandResidenceIndicator AboriginalLandResidenceIndicator;
        [XmlIgnore] public bool AboriginalLandResidenceIndicatorSpecified;
        public TlichoLandResidenceIndicator TlichoLandResidenceIndicator;
        [XmlIgnore] public bool TlichoLandResidenceIndicatorSpecified;
        public DelineLandResidenceIndicator DelineLandResidenceIndicator;
        [XmlIgnore] public bool DelineLandResidenceIndicatorSpecified;
        public FirstNationIdentificationIndicator FirstNationIdentificationIndicator;
        [XmlIgnore] public bool FirstNationIdentificationIndicatorSpecified;
        public YukonFirstNationsSettlementNumber YukonFirstNationsSettlementNumber;
        [XmlIgnore] public bool YukonFirstNationsSettlementNumberSpecified;
    }

    public enum AboriginalLandResidenceIndicator { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    public enum TlichoLandResidenceIndicator { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    public enum DelineLandResidenceIndicator { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    public enum FirstNationIdentificationIndicator { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    public enum YukonFirstNationsSettlementNumber
    {
        [XmlEnum("11001")] Item11001,
        [XmlEnum("11002")] Item11002,
        [XmlEnum("11003")] Item11003,
        [XmlEnum("11004")] Item11004,
        [XmlEnum("11006")] Item11006,
        [XmlEnum("11007")] Item11007,
        [XmlEnum("11009")] Item11009,
        [XmlEnum("11010")] Item11010,
        [XmlEnum("11011")] Item11011,
        [XmlEnum("11012")] Item11012,
        [XmlEnum("11013")] Item11013,
    }

    [XmlType(Namespace = XmlNs.Tp)]
    public class IndividualSpouseDataType
    {
        public string SpouseSocialInsuranceNumber;
        public SpouseGivenName SpouseGivenName;
        public string SpouseNetIncomeAmount;
        public string SpouseUniversalChildCareBenefitAmount;
        public string SpouseUniversalChildCareRepaymentAmount;
    }

    public class SpouseGivenName { [XmlText] public string Value; }

    [XmlType(Namespace = XmlNs.Comm)]
    public class CompleteIndividualNameType
    {
        public FamilyName1 FamilyName;
        public GivenName1 GivenName;
    }

    [XmlType(Namespace = XmlNs.Comm)]
    public class IndividualNameType
    {
        public FamilyName1 FamilyName;
        public GivenName1 GivenName;
    }

    public class FamilyName1 { [XmlText] public string Value; }

    public class GivenName1 { [XmlText] public string Value; }

    [XmlType(Namespace = XmlNs.Comm)]
    public class MailingAddressType
    {
        public AddressCareOfLineText AddressCareOfLineText;
        public CanadianMailingAddressType CanadianMailingAddress;
        public string HomeAddressSameAsMailingAddressIndicator;
    }

    [XmlType(Namespace = XmlNs.Comm)]
    public class CanadianMailingAddressType
    {
        public AddressStreetText AddressStreetText;
        public AddressMunicipalityName AddressMunicipalityName;
        public AddressProvinceCode AddressProvinceCode;
        public string AddressPostalCode;
    }

    public class AddressCareOfLineText { [XmlText] public string Value; }

    public class AddressStreetText { [XmlText] public string Value; }

    public class AddressMunicipalityName { [XmlText] public string Value; }

    public enum AddressProvinceCode { AB, BC, MB, NB, NL, NS, NT, NU, ON, PE, QC, SK, YT }

    [XmlType(Namespace = XmlNs.Comm)]
    public class NorthAmericanTelephoneNumberType
    {
        public string TelephoneAreaCode;
        public string TelephoneLocalNumber;
    }

    [XmlType(Namespace = XmlNs.Sfd)]
    public class SelectedFinancialDataType
    {
        [XmlElement("AgriStabilityAgriInvestProgramFarmingData", typeof(AgriStabilityAgriInvestProgramFarmingDataType))]
        [XmlElement("BusinessActivityData", typeof(BusinessActivityDataType))]
        [XmlElement("FarmingActivityData", typeof(FarmingActivityDataType))]
        [XmlElement("FishingActivityData", typeof(FishingActivityDataType))]
        [XmlElement("MealLodgingExpenseData", typeof(MealLodgingExpenseDataType))]
        [XmlElement("ProfessionalActivityData", typeof(ProfessionalActivityDataType))]
        [XmlElement("RealEstateRentalData", typeof(RealEstateRentalDataType))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item;
        [XmlIgnore] public ItemChoiceType ItemElementName;
    }

    [XmlType(Namespace = XmlNs.Sfd, IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        AgriStabilityAgriInvestProgramFarmingData,
        BusinessActivityData,
        FarmingActivityData,
        FishingActivityData,
        MealLodgingExpenseData,
        ProfessionalActivityData,
        RealEstateRentalData,
    }

    [XmlType(Namespace = XmlNs.Sfd)]
    public class BusinessActivityDataType
    {
        public string BusinessNumber;
        public string NAICSCode;
        public string PartnershipNumber;
        public string TaxShelterNumber;
        public string FiscalPeriodStartDate;
        public string FiscalPeriodEndDate;
        public BusinessName BusinessName;
        public BusinessAddressType BusinessAddress;
        public FinalBusinessYearIndicator FinalBusinessYearIndicator;
        [XmlIgnore] public bool FinalBusinessYearIndicatorSpecified;
        public string BusinessOwnershipPercent;
        [XmlIgnore] public bool BusinessOwnershipPercentSpecified;
        public string IncomeEarnedWebPageCount;
        public string InternetGrossIncomePercentage;
        [XmlIgnore] public bool InternetGrossIncomePercentageSpecified;
        [XmlElement("WebPageAddressText")] public WebPageAddressText[] WebPageAddressText;
        [XmlElement("PartnerCoOwnerData")] public PartnerCoOwnerDataType[] PartnerCoOwnerData;
        [XmlElement("ReturnLine")] public GenericReturnLineType[] ReturnLine;
    }

    [XmlType(Namespace = XmlNs.Sfd)]
    public class ProfessionalActivityDataType
    {
        public string BusinessNumber;
        public string NAICSCode;
        public string PartnershipNumber;
        public string TaxShelterNumber;
        public string FiscalPeriodStartDate;
        public string FiscalPeriodEndDate;
        public BusinessName BusinessName;
        public BusinessAddressType BusinessAddress;
        public FinalBusinessYearIndicator FinalBusinessYearIndicator;
        [XmlIgnore] public bool FinalBusinessYearIndicatorSpecified;
        public string BusinessOwnershipPercent;
        [XmlIgnore] public bool BusinessOwnershipPercentSpecified;
        public string IncomeEarnedWebPageCount;
        public string InternetGrossIncomePercentage;
        [XmlIgnore] public bool InternetGrossIncomePercentageSpecified;
        [XmlElement("WebPageAddressText")] public WebPageAddressText[] WebPageAddressText;
        [XmlElement("PartnerCoOwnerData")] public PartnerCoOwnerDataType[] PartnerCoOwnerData;
        [XmlElement("ReturnLine")] public GenericReturnLineType[] ReturnLine;
    }

    [XmlType(Namespace = XmlNs.Sfd)]
    public class FishingActivityDataType
    {
        public string BusinessNumber;
        public string NAICSCode;
        public string PartnershipNumber;
        public string TaxShelterNumber;
        public string FiscalPeriodStartDate;
        public string FiscalPeriodEndDate;
        public BoatName BoatName;
        public AccountingMethodCode AccountingMethodCode;
        public FinalBusinessYearIndicator FinalBusinessYearIndicator;
        [XmlIgnore] public bool FinalBusinessYearIndicatorSpecified;
        public string BusinessOwnershipPercent;
        [XmlIgnore] public bool BusinessOwnershipPercentSpecified;
        public string IncomeEarnedWebPageCount;
        public string InternetGrossIncomePercentage;
        [XmlIgnore] public bool InternetGrossIncomePercentageSpecified;
        [XmlElement("WebPageAddressText")] public WebPageAddressText[] WebPageAddressText;
        [XmlElement("PartnerCoOwnerData")] public PartnerCoOwnerDataType[] PartnerCoOwnerData;
        [XmlElement("ReturnLine")] public GenericReturnLineType[] ReturnLine;
    }

    [XmlType(Namespace = XmlNs.Sfd)]
    public class FarmingActivityDataType
    {
        public string BusinessNumber;
        public string NAICSCode;
        public string PartnershipNumber;
        public string TaxShelterNumber;
        public string FiscalPeriodStartDate;
        public string FiscalPeriodEndDate;
        public FarmName FarmName;
        public BusinessAddressType FarmAddress;
        public AccountingMethodCode AccountingMethodCode;
        public FinalBusinessYearIndicator FinalBusinessYearIndicator;
        [XmlIgnore] public bool FinalBusinessYearIndicatorSpecified;
        public string BusinessOwnershipPercent;
        [XmlIgnore] public bool BusinessOwnershipPercentSpecified;
        public string IncomeEarnedWebPageCount;
        public string InternetGrossIncomePercentage;
        [XmlIgnore] public bool InternetGrossIncomePercentageSpecified;
        [XmlElement("WebPageAddressText")] public WebPageAddressText[] WebPageAddressText;
        [XmlElement("PartnerCoOwnerData")] public PartnerCoOwnerDataType[] PartnerCoOwnerData;
        [XmlElement("ReturnLine")] public GenericReturnLineType[] ReturnLine;
    }

    [XmlType(Namespace = XmlNs.Sfd)]
    public class RealEstateRentalDataType
    {
        public string BusinessNumber;
        public string NAICSCode;
        public string PartnershipNumber;
        public string TaxShelterNumber;
        public string FiscalPeriodStartDate;
        public string FiscalPeriodEndDate;
        public BusinessAddressType BusinessAddress;
        public FinalBusinessYearIndicator FinalBusinessYearIndicator;
        [XmlIgnore] public bool FinalBusinessYearIndicatorSpecified;
        public string BusinessOwnershipPercent;
        [XmlIgnore] public bool BusinessOwnershipPercentSpecified;
        [XmlElement("PartnerCoOwnerData")] public PartnerCoOwnerDataType[] PartnerCoOwnerData;
        [XmlElement("ReturnLine")] public GenericReturnLineType[] ReturnLine;
    }

    [XmlType(Namespace = XmlNs.Sfd)]
    public class AgriStabilityAgriInvestProgramFarmingDataType
    {
        public string AgriStabilityAgriInvestProgramParticipantIDNumber;
        public AgriStabilityAgriInvestProgramBusinessTypeCode AgriStabilityAgriInvestProgramBusinessTypeCode;
        public string NAICSCode;
        public string PartnershipNumber;
        public string FiscalPeriodStartDate;
        public string FiscalPeriodEndDate;
        public FarmName FarmName;
        public BusinessAddressType FarmAddress;
        public AddressProvinceCode MainFarmsteadProvinceCode;
        public AccountingMethodCode AccountingMethodCode;
        public FinalBusinessYearIndicator FinalBusinessYearIndicator;
        [XmlIgnore] public bool FinalBusinessYearIndicatorSpecified;
        public string BusinessOwnershipPercent;
        [XmlIgnore] public bool BusinessOwnershipPercentSpecified;
        public string FarmedYearCount;
        public int FeederAssociationMemberIndicator;
        public int LandlordCropShareIndicator;
        public int TenantCropShareIndicator;
        public ProductionCycleCompletionIndicator ProductionCycleCompletionIndicator;
        public ProductionCycleDisasterIndicator ProductionCycleDisasterIndicator;
        [XmlIgnore] public bool ProductionCycleDisasterIndicatorSpecified;
        public PublicOfficeAAFCEmployeeIndicator PublicOfficeAAFCEmployeeIndicator;
        public CombinedFarmOperationDataType CombinedFarmOperationData;
        public ContactDataType ContactData;
        [XmlElement("PartnerCoOwnerData")] public PartnerCoOwnerDataType[] PartnerCoOwnerData;
        [XmlElement("CommodityTotalReturnLine")] public CommodityTotalReturnLineType[] CommodityTotalReturnLine;
        [XmlElement("ReturnLine")] public GenericReturnLineType[] ReturnLine;
    }

    [XmlType(Namespace = XmlNs.Sfd)]
    public class MealLodgingExpenseDataType
    {
        [XmlElement("ReturnLine")] public GenericReturnLineType[] ReturnLine;
    }

    [XmlType(Namespace = XmlNs.Sfd)]
    public class BusinessAddressType
    {
        public BusinessAddressStreetText BusinessAddressStreetText;
        public string AddressPostalCode;
    }

    [XmlType(Namespace = XmlNs.Sfd)]
    public class PartnerCoOwnerDataType
    {
        public IndividualNameType PartnerName;
        public string PartnerPIN;
        public string PartnerBusinessOwnershipPercent;
    }

    [XmlType(Namespace = XmlNs.Sfd)]
    public class ContactDataType
    {
        public IndividualNameType ContactName;
        public ContactBusinessName ContactBusinessName;
        public ContactAddressType ContactAddress;
        public NorthAmericanTelephoneNumberType ContactTelephoneNumber;
        public NorthAmericanTelephoneNumberType ContactFaxNumber;
        public ContactPersonIndicator ContactPersonIndicator;
        [XmlIgnore] public bool ContactPersonIndicatorSpecified;
    }

    [XmlType(Namespace = XmlNs.Sfd)]
    public class ContactAddressType
    {
        public BusinessAddressStreetText BusinessAddressStreetText;
        public AddressMunicipalityName AddressMunicipalityName;
        public AddressProvinceCode AddressProvinceCode;
        public string AddressPostalCode;
    }

    [XmlType(Namespace = XmlNs.Sfd)]
    public class CombinedFarmOperationDataType
    {
        public CombinedFarmOperationIndicator CombinedFarmOperationIndicator;
    }

    [XmlType(Namespace = XmlNs.Sfd)]
    public class CommodityTotalReturnLineType
    {
        public CommodityTotalFieldCode CommodityTotalFieldCode;
        public string FieldAmount;
        [XmlElement("Commodity")] public CommodityType[] Commodity;
    }

    [XmlType(Namespace = XmlNs.Sfd)]
    public class CommodityType
    {
        public string CommodityCode;
        public string CommodityAmount;
    }

    public class BusinessName { [XmlText] public string Value; }

    public class BoatName { [XmlText] public string Value; }

    public class FarmName { [XmlText] public string Value; }

    public class ContactBusinessName { [XmlText] public string Value; }

    public class BusinessAddressStreetText { [XmlText] public string Value; }

    public class WebPageAddressText { [XmlText] public string Value; }

    public enum FinalBusinessYearIndicator { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    public enum AccountingMethodCode { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    public enum AgriStabilityAgriInvestProgramBusinessTypeCode { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    public enum ProductionCycleCompletionIndicator { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    public enum ProductionCycleDisasterIndicator { [XmlEnum("1")] Item1 }

    public enum PublicOfficeAAFCEmployeeIndicator { [XmlEnum("1")] Item1, [XmlEnum("2")] Item2 }

    public enum CombinedFarmOperationIndicator { [XmlEnum("2")] Item2 }

    public enum ContactPersonIndicator { [XmlEnum("1")] Item1 }

    public enum CommodityTotalFieldCode { [XmlEnum("9950")] Item9950, [XmlEnum("9960")] Item9960 }
}
