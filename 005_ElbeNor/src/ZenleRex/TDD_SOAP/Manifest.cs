namespace ZenleRex.TDD_SOAP
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0")]
    [System.Xml.Serialization.XmlRootAttribute("ManifestLine", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0", IsNullable=false)]
    public class ManifestType {
        
        private string referencedIndividualTaxpayerIdentifierField;
        
        private string referencedIdentificationNumberField;
        
        private System.DateTime timestampField;
        
        private bool timestampFieldSpecified;
        
        private ResultCode resultCodeField;
        
        private SubResultCode[] subResultCodeField;

        
        public string ReferencedIndividualTaxpayerIdentifier {
            get {
                return this.referencedIndividualTaxpayerIdentifierField;
            }
            set {
                this.referencedIndividualTaxpayerIdentifierField = value;
            }
        }

        
        public string ReferencedIdentificationNumber {
            get {
                return this.referencedIdentificationNumberField;
            }
            set {
                this.referencedIdentificationNumberField = value;
            }
        }

        
        public System.DateTime Timestamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
            }
        }

        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimestampSpecified {
            get {
                return this.timestampFieldSpecified;
            }
            set {
                this.timestampFieldSpecified = value;
            }
        }

        
        public ResultCode ResultCode {
            get {
                return this.resultCodeField;
            }
            set {
                this.resultCodeField = value;
            }
        }

        
        [System.Xml.Serialization.XmlElementAttribute("SubResultCode")]
        public SubResultCode[] SubResultCode {
            get {
                return this.subResultCodeField;
            }
            set {
                this.subResultCodeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0", IsNullable=false)]
    public class Manifest {
        
        private string taxYearField;
        
        private System.DateTime timestampField;
        
        private ManifestType[] manifestLineField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="gYear")]
        public string TaxYear {
            get {
                return this.taxYearField;
            }
            set {
                this.taxYearField = value;
            }
        }

        public System.DateTime Timestamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ManifestLine")]
        public ManifestType[] ManifestLine {
            get {
                return this.manifestLineField;
            }
            set {
                this.manifestLineField = value;
            }
        }
    }
}
