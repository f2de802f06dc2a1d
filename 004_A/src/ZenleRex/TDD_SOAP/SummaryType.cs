namespace ZenleRex.TDD_SOAP {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    public partial class SummaryType {
        
        private decimal instalmentAmountField;
        
        private bool instalmentAmountFieldSpecified;
        
        private SummaryTypeRegisteredRetirementSavingsPlan registeredRetirementSavingsPlanField;
        
        private HomeBuyerPlanType homeBuyerPlanField;
        
        private LifeLongLearningPlanType lifeLongLearningPlanField;
        
        private bool manageOnlineMailIndicatorField;
        
        private bool manageOnlineMailIndicatorFieldSpecified;
        
        private bool directDepositIndicatorField;
        
        private bool directDepositIndicatorFieldSpecified;
        
        private bool foreignPropertyDeclaredIndicatorField;
        
        private bool foreignPropertyDeclaredIndicatorFieldSpecified;
        
        private bool returnedMailIndicatorField;
        
        private bool returnedMailIndicatorFieldSpecified;
        
        private string remarkField;
        
        public decimal InstalmentAmount {
            get {
                return this.instalmentAmountField;
            }
            set {
                this.instalmentAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstalmentAmountSpecified {
            get {
                return this.instalmentAmountFieldSpecified;
            }
            set {
                this.instalmentAmountFieldSpecified = value;
            }
        }
        
        public SummaryTypeRegisteredRetirementSavingsPlan RegisteredRetirementSavingsPlan {
            get {
                return this.registeredRetirementSavingsPlanField;
            }
            set {
                this.registeredRetirementSavingsPlanField = value;
            }
        }
        
        public HomeBuyerPlanType HomeBuyerPlan {
            get {
                return this.homeBuyerPlanField;
            }
            set {
                this.homeBuyerPlanField = value;
            }
        }
        
        public LifeLongLearningPlanType LifeLongLearningPlan {
            get {
                return this.lifeLongLearningPlanField;
            }
            set {
                this.lifeLongLearningPlanField = value;
            }
        }
        
        public bool ManageOnlineMailIndicator {
            get {
                return this.manageOnlineMailIndicatorField;
            }
            set {
                this.manageOnlineMailIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ManageOnlineMailIndicatorSpecified {
            get {
                return this.manageOnlineMailIndicatorFieldSpecified;
            }
            set {
                this.manageOnlineMailIndicatorFieldSpecified = value;
            }
        }
        
        public bool DirectDepositIndicator {
            get {
                return this.directDepositIndicatorField;
            }
            set {
                this.directDepositIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DirectDepositIndicatorSpecified {
            get {
                return this.directDepositIndicatorFieldSpecified;
            }
            set {
                this.directDepositIndicatorFieldSpecified = value;
            }
        }
        
        public bool ForeignPropertyDeclaredIndicator {
            get {
                return this.foreignPropertyDeclaredIndicatorField;
            }
            set {
                this.foreignPropertyDeclaredIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForeignPropertyDeclaredIndicatorSpecified {
            get {
                return this.foreignPropertyDeclaredIndicatorFieldSpecified;
            }
            set {
                this.foreignPropertyDeclaredIndicatorFieldSpecified = value;
            }
        }
        
        public bool ReturnedMailIndicator {
            get {
                return this.returnedMailIndicatorField;
            }
            set {
                this.returnedMailIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReturnedMailIndicatorSpecified {
            get {
                return this.returnedMailIndicatorFieldSpecified;
            }
            set {
                this.returnedMailIndicatorFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", AnonymousType=true)]
    public partial class SummaryTypeRegisteredRetirementSavingsPlan {
        
        private decimal deductionLimitAmountField;
        
        private bool deductionLimitAmountFieldSpecified;
        
        private decimal unusedContributionAmountField;
        
        private bool unusedContributionAmountFieldSpecified;
        
        private System.DateTime updatedDateField;
        
        public decimal DeductionLimitAmount {
            get {
                return this.deductionLimitAmountField;
            }
            set {
                this.deductionLimitAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeductionLimitAmountSpecified {
            get {
                return this.deductionLimitAmountFieldSpecified;
            }
            set {
                this.deductionLimitAmountFieldSpecified = value;
            }
        }
        
        public decimal UnusedContributionAmount {
            get {
                return this.unusedContributionAmountField;
            }
            set {
                this.unusedContributionAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnusedContributionAmountSpecified {
            get {
                return this.unusedContributionAmountFieldSpecified;
            }
            set {
                this.unusedContributionAmountFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime updatedDate {
            get {
                return this.updatedDateField;
            }
            set {
                this.updatedDateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    public partial class HomeBuyerPlanType {
        
        private System.DateTime updateDateField;
        
        private bool updateDateFieldSpecified;
        
        private decimal homeBuyerPlanRequiredRepaymentAmountField;
        
        private bool homeBuyerPlanRequiredRepaymentAmountFieldSpecified;
        
        private decimal homeBuyerPlanOutstandingBalanceAmountField;
        
        private bool homeBuyerPlanOutstandingBalanceAmountFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime UpdateDate {
            get {
                return this.updateDateField;
            }
            set {
                this.updateDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UpdateDateSpecified {
            get {
                return this.updateDateFieldSpecified;
            }
            set {
                this.updateDateFieldSpecified = value;
            }
        }
        
        public decimal HomeBuyerPlanRequiredRepaymentAmount {
            get {
                return this.homeBuyerPlanRequiredRepaymentAmountField;
            }
            set {
                this.homeBuyerPlanRequiredRepaymentAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HomeBuyerPlanRequiredRepaymentAmountSpecified {
            get {
                return this.homeBuyerPlanRequiredRepaymentAmountFieldSpecified;
            }
            set {
                this.homeBuyerPlanRequiredRepaymentAmountFieldSpecified = value;
            }
        }
        
        public decimal HomeBuyerPlanOutstandingBalanceAmount {
            get {
                return this.homeBuyerPlanOutstandingBalanceAmountField;
            }
            set {
                this.homeBuyerPlanOutstandingBalanceAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HomeBuyerPlanOutstandingBalanceAmountSpecified {
            get {
                return this.homeBuyerPlanOutstandingBalanceAmountFieldSpecified;
            }
            set {
                this.homeBuyerPlanOutstandingBalanceAmountFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    public partial class LifeLongLearningPlanType {
        
        private System.DateTime updateDateField;
        
        private bool updateDateFieldSpecified;
        
        private decimal lifeLongLearningPlanRequiredRepaymentAmountField;
        
        private bool lifeLongLearningPlanRequiredRepaymentAmountFieldSpecified;
        
        private decimal lifeLongLearningPlanOutstandingBalanceAmountField;
        
        private bool lifeLongLearningPlanOutstandingBalanceAmountFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime UpdateDate {
            get {
                return this.updateDateField;
            }
            set {
                this.updateDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UpdateDateSpecified {
            get {
                return this.updateDateFieldSpecified;
            }
            set {
                this.updateDateFieldSpecified = value;
            }
        }
        
        public decimal LifeLongLearningPlanRequiredRepaymentAmount {
            get {
                return this.lifeLongLearningPlanRequiredRepaymentAmountField;
            }
            set {
                this.lifeLongLearningPlanRequiredRepaymentAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LifeLongLearningPlanRequiredRepaymentAmountSpecified {
            get {
                return this.lifeLongLearningPlanRequiredRepaymentAmountFieldSpecified;
            }
            set {
                this.lifeLongLearningPlanRequiredRepaymentAmountFieldSpecified = value;
            }
        }
        
        public decimal LifeLongLearningPlanOutstandingBalanceAmount {
            get {
                return this.lifeLongLearningPlanOutstandingBalanceAmountField;
            }
            set {
                this.lifeLongLearningPlanOutstandingBalanceAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LifeLongLearningPlanOutstandingBalanceAmountSpecified {
            get {
                return this.lifeLongLearningPlanOutstandingBalanceAmountFieldSpecified;
            }
            set {
                this.lifeLongLearningPlanOutstandingBalanceAmountFieldSpecified = value;
            }
        }
    }
}
