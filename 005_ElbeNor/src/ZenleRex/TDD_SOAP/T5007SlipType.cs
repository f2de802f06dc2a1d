namespace ZenleRex.TDD_SOAP {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("T5007Slip", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public partial class T5007SlipType {
        
        private string taxYearField;
        
        private SlipVersionDescriptionType slipVersionDescriptionField;
        
        private NameType payerNameField;
        
        private T5007SlipTypeWorkerCompensationBenefitAmount workerCompensationBenefitAmountField;
        
        private T5007SlipTypeSocialAssistanceBenefitAmount socialAssistanceBenefitAmountField;
        
        private T5007SlipTypeManitobaSocialAssistanceBenefitPercent manitobaSocialAssistanceBenefitPercentField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="gYear")]
        public string TaxYear {
            get {
                return this.taxYearField;
            }
            set {
                this.taxYearField = value;
            }
        }
        
        public SlipVersionDescriptionType SlipVersionDescription {
            get {
                return this.slipVersionDescriptionField;
            }
            set {
                this.slipVersionDescriptionField = value;
            }
        }
        
        public NameType PayerName {
            get {
                return this.payerNameField;
            }
            set {
                this.payerNameField = value;
            }
        }
        
        public T5007SlipTypeWorkerCompensationBenefitAmount WorkerCompensationBenefitAmount {
            get {
                return this.workerCompensationBenefitAmountField;
            }
            set {
                this.workerCompensationBenefitAmountField = value;
            }
        }
        
        public T5007SlipTypeSocialAssistanceBenefitAmount SocialAssistanceBenefitAmount {
            get {
                return this.socialAssistanceBenefitAmountField;
            }
            set {
                this.socialAssistanceBenefitAmountField = value;
            }
        }
        
        public T5007SlipTypeManitobaSocialAssistanceBenefitPercent ManitobaSocialAssistanceBenefitPercent {
            get {
                return this.manitobaSocialAssistanceBenefitPercentField;
            }
            set {
                this.manitobaSocialAssistanceBenefitPercentField = value;
            }
        }
    }
}
