namespace ZenleRex.TDD_SOAP {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("ReassessmentInProgress", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public class ReassessmentInProgressType {
        
        private bool reassessmentInProgressIndicatorField;
        
        private bool reassessmentInProgressIndicatorFieldSpecified;
        
        private string reassessmentTaxYearField;
        
        public bool ReassessmentInProgressIndicator {
            get {
                return this.reassessmentInProgressIndicatorField;
            }
            set {
                this.reassessmentInProgressIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReassessmentInProgressIndicatorSpecified {
            get {
                return this.reassessmentInProgressIndicatorFieldSpecified;
            }
            set {
                this.reassessmentInProgressIndicatorFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="gYear")]
        public string ReassessmentTaxYear {
            get {
                return this.reassessmentTaxYearField;
            }
            set {
                this.reassessmentTaxYearField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("Client", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public class ClientType {
        
        private System.DateTime immigrationDateField;
        
        private bool immigrationDateFieldSpecified;
        
        private System.DateTime emigrationDateField;
        
        private bool emigrationDateFieldSpecified;
        
        private bool recentClientEnquiryIndicatorField;
        
        private bool recentClientEnquiryIndicatorFieldSpecified;
        
        private bool efileIneligibleIndicatorField;
        
        private bool efileIneligibleIndicatorFieldSpecified;
        
        private bool bankruptIndicatorField;
        
        private bool bankruptIndicatorFieldSpecified;
        
        private bool insolventIndicatorField;
        
        private bool insolventIndicatorFieldSpecified;
        
        private bool refundExaminationIndicatorField;
        
        private bool refundExaminationIndicatorFieldSpecified;
        
        private bool gSTHSTReturnIndicatorField;
        
        private bool gSTHSTReturnIndicatorFieldSpecified;
        
        private bool workingIncomeTaxBenefitIndicatorField;
        
        private bool workingIncomeTaxBenefitIndicatorFieldSpecified;
        
        private bool currentYearReturnIndicatorField;
        
        private bool currentYearReturnIndicatorFieldSpecified;
        
        private DisabilityAmountEligibilityCodeType[] disabilityEligibilitiesField;
        
        private bool collectibleDebtIndicatorField;
        
        private bool collectibleDebtIndicatorFieldSpecified;
        
        private bool noDebtIndicatorField;
        
        private bool noDebtIndicatorFieldSpecified;
        
        private bool balancingOwingIndicatorField;
        
        private bool balancingOwingIndicatorFieldSpecified;
        
        private decimal balancingOwingAmountField;
        
        private bool balancingOwingAmountFieldSpecified;
        
        private ReassessmentInProgressType reassessmentInProgressField;
        
        private ReassessmentType[] reassessmentsField;
        
        private RefundSetoffCodeType refundSetoffCodeField;
        
        private bool refundSetoffCodeFieldSpecified;
        
        private RefundSetoffType[] refundSetOffsField;
        
        private string[] unfiledReturnField;
        
        private string remarkField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime ImmigrationDate {
            get {
                return this.immigrationDateField;
            }
            set {
                this.immigrationDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImmigrationDateSpecified {
            get {
                return this.immigrationDateFieldSpecified;
            }
            set {
                this.immigrationDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime EmigrationDate {
            get {
                return this.emigrationDateField;
            }
            set {
                this.emigrationDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmigrationDateSpecified {
            get {
                return this.emigrationDateFieldSpecified;
            }
            set {
                this.emigrationDateFieldSpecified = value;
            }
        }
        
        public bool RecentClientEnquiryIndicator {
            get {
                return this.recentClientEnquiryIndicatorField;
            }
            set {
                this.recentClientEnquiryIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RecentClientEnquiryIndicatorSpecified {
            get {
                return this.recentClientEnquiryIndicatorFieldSpecified;
            }
            set {
                this.recentClientEnquiryIndicatorFieldSpecified = value;
            }
        }
        
        public bool EfileIneligibleIndicator {
            get {
                return this.efileIneligibleIndicatorField;
            }
            set {
                this.efileIneligibleIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EfileIneligibleIndicatorSpecified {
            get {
                return this.efileIneligibleIndicatorFieldSpecified;
            }
            set {
                this.efileIneligibleIndicatorFieldSpecified = value;
            }
        }
        
        public bool BankruptIndicator {
            get {
                return this.bankruptIndicatorField;
            }
            set {
                this.bankruptIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BankruptIndicatorSpecified {
            get {
                return this.bankruptIndicatorFieldSpecified;
            }
            set {
                this.bankruptIndicatorFieldSpecified = value;
            }
        }
        
        public bool InsolventIndicator {
            get {
                return this.insolventIndicatorField;
            }
            set {
                this.insolventIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InsolventIndicatorSpecified {
            get {
                return this.insolventIndicatorFieldSpecified;
            }
            set {
                this.insolventIndicatorFieldSpecified = value;
            }
        }
        
        public bool RefundExaminationIndicator {
            get {
                return this.refundExaminationIndicatorField;
            }
            set {
                this.refundExaminationIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RefundExaminationIndicatorSpecified {
            get {
                return this.refundExaminationIndicatorFieldSpecified;
            }
            set {
                this.refundExaminationIndicatorFieldSpecified = value;
            }
        }
        
        public bool GSTHSTReturnIndicator {
            get {
                return this.gSTHSTReturnIndicatorField;
            }
            set {
                this.gSTHSTReturnIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GSTHSTReturnIndicatorSpecified {
            get {
                return this.gSTHSTReturnIndicatorFieldSpecified;
            }
            set {
                this.gSTHSTReturnIndicatorFieldSpecified = value;
            }
        }
        
        public bool WorkingIncomeTaxBenefitIndicator {
            get {
                return this.workingIncomeTaxBenefitIndicatorField;
            }
            set {
                this.workingIncomeTaxBenefitIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WorkingIncomeTaxBenefitIndicatorSpecified {
            get {
                return this.workingIncomeTaxBenefitIndicatorFieldSpecified;
            }
            set {
                this.workingIncomeTaxBenefitIndicatorFieldSpecified = value;
            }
        }
        
        public bool CurrentYearReturnIndicator {
            get {
                return this.currentYearReturnIndicatorField;
            }
            set {
                this.currentYearReturnIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CurrentYearReturnIndicatorSpecified {
            get {
                return this.currentYearReturnIndicatorFieldSpecified;
            }
            set {
                this.currentYearReturnIndicatorFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("DisabilityAmountEligibilityCode", IsNullable=false)]
        public DisabilityAmountEligibilityCodeType[] DisabilityEligibilities {
            get {
                return this.disabilityEligibilitiesField;
            }
            set {
                this.disabilityEligibilitiesField = value;
            }
        }
        
        public bool CollectibleDebtIndicator {
            get {
                return this.collectibleDebtIndicatorField;
            }
            set {
                this.collectibleDebtIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CollectibleDebtIndicatorSpecified {
            get {
                return this.collectibleDebtIndicatorFieldSpecified;
            }
            set {
                this.collectibleDebtIndicatorFieldSpecified = value;
            }
        }
        
        public bool NoDebtIndicator {
            get {
                return this.noDebtIndicatorField;
            }
            set {
                this.noDebtIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NoDebtIndicatorSpecified {
            get {
                return this.noDebtIndicatorFieldSpecified;
            }
            set {
                this.noDebtIndicatorFieldSpecified = value;
            }
        }
        
        public bool BalancingOwingIndicator {
            get {
                return this.balancingOwingIndicatorField;
            }
            set {
                this.balancingOwingIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BalancingOwingIndicatorSpecified {
            get {
                return this.balancingOwingIndicatorFieldSpecified;
            }
            set {
                this.balancingOwingIndicatorFieldSpecified = value;
            }
        }
        
        public decimal BalancingOwingAmount {
            get {
                return this.balancingOwingAmountField;
            }
            set {
                this.balancingOwingAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BalancingOwingAmountSpecified {
            get {
                return this.balancingOwingAmountFieldSpecified;
            }
            set {
                this.balancingOwingAmountFieldSpecified = value;
            }
        }
        
        public ReassessmentInProgressType ReassessmentInProgress {
            get {
                return this.reassessmentInProgressField;
            }
            set {
                this.reassessmentInProgressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Reassessment", IsNullable=false)]
        public ReassessmentType[] Reassessments {
            get {
                return this.reassessmentsField;
            }
            set {
                this.reassessmentsField = value;
            }
        }
        
        public RefundSetoffCodeType RefundSetoffCode {
            get {
                return this.refundSetoffCodeField;
            }
            set {
                this.refundSetoffCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RefundSetoffCodeSpecified {
            get {
                return this.refundSetoffCodeFieldSpecified;
            }
            set {
                this.refundSetoffCodeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("RefundSetoff", IsNullable=false)]
        public RefundSetoffType[] RefundSetOffs {
            get {
                return this.refundSetOffsField;
            }
            set {
                this.refundSetOffsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("TaxYear", DataType="gYear", IsNullable=false)]
        public string[] UnfiledReturn {
            get {
                return this.unfiledReturnField;
            }
            set {
                this.unfiledReturnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute]
        public string remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
    }
}
