using System;

namespace ZenleRex.TDD_SOAP
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("StageTDDNetfile", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public class StageTDDType {
        
        private string taxYearField;
        
        private string[] sinField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="gYear")]
        public string TaxYear {
            get {
                return this.taxYearField;
            }
            set {
                this.taxYearField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Sin")]
        public string[] Sin {
            get {
                return this.sinField;
            }
            set {
                this.sinField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("StageTDDNetfileResponse", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public class StageTDDResponseType {
        
        private int returnCodeField;
        
        private string tokenIdentifierField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0")]
        public int ReturnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }

        public string TokenIdentifier {
            get {
                return this.tokenIdentifierField;
            }
            set {
                this.tokenIdentifierField = value;
            }
        }
    }
}
