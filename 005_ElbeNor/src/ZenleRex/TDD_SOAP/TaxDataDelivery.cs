using System.Xml.Serialization;

namespace ZenleRex.TDD_SOAP
{
    /// <summary>
    /// The tax data reply for an individual online filing: the manifest and one data block per
    /// taxpayer listed in it.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [XmlRoot(Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable = false)]
    public class TaxDataDelivery
    {
        [XmlElement(Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0")]
        public Manifest Manifest { get; set; }

        [XmlElement("TaxData")]
        public IndividualIncomeTaxDataType[] TaxData { get; set; }
    }

    /// <summary>
    /// The tax data reply for an e-filer; each taxpayer's block also carries the client status.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [XmlRoot(Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable = false)]
    public class EFileTaxDataDelivery
    {
        [XmlElement(Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0")]
        public Manifest Manifest { get; set; }

        [XmlElement("EFileTaxData")]
        public EFileIndividualIncomeTaxDataType[] EFileTaxData { get; set; }
    }

    [XmlType(Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    public class IndividualIncomeTaxDataType
    {
        public string IndividualTaxpayerIdentifier { get; set; }

        public SummaryType Summary { get; set; }

        public CarryOverType CarryOver { get; set; }

        public Slips Slips { get; set; }
    }

    [XmlType(Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    public class TuitionEducationTextBookAmountType
    {
        [XmlElement(DataType = "gYear")]
        public string TaxYear { get; set; }

        public decimal CarryForwardAvailableAmount { get; set; }
    }

    [XmlType(Namespace = "http://www.cra-arc.gc.ca/xmlns/sdt/2-2-0")]
    public class TextType
    {
        [XmlText]
        public string Value { get; set; }
    }

    [XmlType(Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0")]
    public class RefreshTokenType
    {
    }

    // The name lengths that NameType admits through xsi:type.
    [XmlType(Namespace = "http://www.cra-arc.gc.ca/xmlns/sdt/2-2-0")] public class Name30CharacterType : NameType { }
    [XmlType(Namespace = "http://www.cra-arc.gc.ca/xmlns/sdt/2-2-0")] public class Name35CharacterType : NameType { }
    [XmlType(Namespace = "http://www.cra-arc.gc.ca/xmlns/sdt/2-2-0")] public class Name50CharacterType : NameType { }
    [XmlType(Namespace = "http://www.cra-arc.gc.ca/xmlns/sdt/2-2-0")] public class Name60CharacterType : NameType { }
    [XmlType(Namespace = "http://www.cra-arc.gc.ca/xmlns/sdt/2-2-0")] public class Name150CharacterType : NameType { }
    [XmlType(Namespace = "http://www.cra-arc.gc.ca/xmlns/sdt/2-2-0")] public class Name175CharacterType : NameType { }
    [XmlType(Namespace = "http://www.cra-arc.gc.ca/xmlns/sdt/2-2-0")] public class FamilyNameType : NameType { }
    [XmlType(Namespace = "http://www.cra-arc.gc.ca/xmlns/sdt/2-2-0")] public class GivenNameType : NameType { }
}
