namespace ZenleRex.TDD_SOAP
{
    using System.Xml.Serialization;
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.cra-arc.gc.ca/xmlns/ccms/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.cra-arc.gc.ca/xmlns/ccms/1-0-0", IsNullable = false)]
    public enum TaxationCentreCode
    {
        [System.Xml.Serialization.XmlEnumAttribute("92")]
        Item92,
        [System.Xml.Serialization.XmlEnumAttribute("94")]
        Item94,
        [System.Xml.Serialization.XmlEnumAttribute("95")]
        Item95,
        [System.Xml.Serialization.XmlEnumAttribute("96")]
        Item96,
        [System.Xml.Serialization.XmlEnumAttribute("97")]
        Item97,
        [System.Xml.Serialization.XmlEnumAttribute("98")]
        Item98,
        [System.Xml.Serialization.XmlEnumAttribute("99")]
        Item99,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cra-arc.gc.ca/xmlns/ccms/1-0-0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.cra-arc.gc.ca/xmlns/ccms/1-0-0", IsNullable = false)]
    public enum ProvinceTerritoryCode
    {
        ON, on, On, NS, ns, Ns, PE, pe, Pe, NB, nb, Nb, QC, qc, Qc, MB, mb, Mb, MA, ma, Ma, SK, sk, Sk, SA, sa, Sa, AB, ab, Ab, AL, al, Al, BC, bc, Bc, NT, nt, Nt, YT, yt, Yt, NL, nl, Nl, NF, nf, Nf, LB, lb, Lb, PQ, pq, Pq, QU, qu, Qu, NU, nu, Nu, NN, nn, Nn, US, us, Us, ZZ, zz, Zz
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("RefundSetoffCode", Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable = false)]
    public enum RefundSetoffCodeType
    {
        INTERNAL, EXTERNAL, BOTH
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    public enum SlipVersionDescriptionType
    {
        Original, Amended
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    public enum BooleanCodeType
    {
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("DisabilityAmountEligibilityCode", Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable = false)]
    public enum DisabilityAmountEligibilityCodeType
    {
        SELF, [System.Xml.Serialization.XmlEnumAttribute("SPOUSE-COMMON-LAW")] SPOUSECOMMONLAW, DEPENDENTS
    }
}
