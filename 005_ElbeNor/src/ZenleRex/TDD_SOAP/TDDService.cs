namespace ZenleRex.TDD_SOAP
{
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0", IsNullable = false)]
    public enum ResultCode
    {
        FOUND, FOUND_INCOMPLETE, NO_DATA, ERROR
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0", IsNullable = false)]
    public enum SubResultCode
    {
        SUMMARY_ERROR, CLIENT_ERROR, SLIPS_ERROR, CARRYOVER_ERROR, CORFILE_RETRIEVAL_ERROR, BNADDRESS_RETRIEVAL_ERROR, T2BALANCES_RETRIEVAL_ERROR, CORPBALANCES_RETRIEVAL_ERROR
    }
}
