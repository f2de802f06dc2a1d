namespace ZenleRex.TDD_SOAP {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("T4APSlip", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public class T4APSlipType {
        
        private string taxYearField;
        
        private SlipVersionDescriptionType slipVersionDescriptionField;
        
        private T4APSlipTypeBenefitEffectiveDate benefitEffectiveDateField;
        
        private T4APSlipTypeCanadaQuebecPensionPlanRetirementBenefitAmount canadaQuebecPensionPlanRetirementBenefitAmountField;
        
        private T4APSlipTypeCanadaQuebecPensionPlanSurvivorBenefitAmount canadaQuebecPensionPlanSurvivorBenefitAmountField;
        
        private T4APSlipTypeCanadaQuebecPensionPlanDisabilityBenefitAmount canadaQuebecPensionPlanDisabilityBenefitAmountField;
        
        private T4APSlipTypeCanadaQuebecPensionPlanChildBenefitAmount canadaQuebecPensionPlanChildBenefitAmountField;
        
        private T4APSlipTypeCanadaQuebecPensionPlanDeathBenefitAmount canadaQuebecPensionPlanDeathBenefitAmountField;
        
        private T4APSlipTypeCanadaQuebecPensionPlanPostRetirementBenefitAmount canadaQuebecPensionPlanPostRetirementBenefitAmountField;
        
        private T4APSlipTypeCanadaQuebecPensionPlanTaxableBenefitAmount canadaQuebecPensionPlanTaxableBenefitAmountField;
        
        private T4APSlipTypeCanadaQuebecPensionPlanDisabilityBenefitMonthCount canadaQuebecPensionPlanDisabilityBenefitMonthCountField;
        
        private T4APSlipTypeIncomeTaxDeductionAmount incomeTaxDeductionAmountField;
        
        private T4APSlipTypeCanadaQuebecPensionPlanRetirementBenefitMonthCount canadaQuebecPensionPlanRetirementBenefitMonthCountField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="gYear")]
        public string TaxYear {
            get {
                return this.taxYearField;
            }
            set {
                this.taxYearField = value;
            }
        }
        
        /// <remarks/>
        public SlipVersionDescriptionType SlipVersionDescription {
            get {
                return this.slipVersionDescriptionField;
            }
            set {
                this.slipVersionDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public T4APSlipTypeBenefitEffectiveDate BenefitEffectiveDate {
            get {
                return this.benefitEffectiveDateField;
            }
            set {
                this.benefitEffectiveDateField = value;
            }
        }
        
        /// <remarks/>
        public T4APSlipTypeCanadaQuebecPensionPlanRetirementBenefitAmount CanadaQuebecPensionPlanRetirementBenefitAmount {
            get {
                return this.canadaQuebecPensionPlanRetirementBenefitAmountField;
            }
            set {
                this.canadaQuebecPensionPlanRetirementBenefitAmountField = value;
            }
        }
        
        /// <remarks/>
        public T4APSlipTypeCanadaQuebecPensionPlanSurvivorBenefitAmount CanadaQuebecPensionPlanSurvivorBenefitAmount {
            get {
                return this.canadaQuebecPensionPlanSurvivorBenefitAmountField;
            }
            set {
                this.canadaQuebecPensionPlanSurvivorBenefitAmountField = value;
            }
        }
        
        /// <remarks/>
        public T4APSlipTypeCanadaQuebecPensionPlanDisabilityBenefitAmount CanadaQuebecPensionPlanDisabilityBenefitAmount {
            get {
                return this.canadaQuebecPensionPlanDisabilityBenefitAmountField;
            }
            set {
                this.canadaQuebecPensionPlanDisabilityBenefitAmountField = value;
            }
        }
        
        /// <remarks/>
        public T4APSlipTypeCanadaQuebecPensionPlanChildBenefitAmount CanadaQuebecPensionPlanChildBenefitAmount {
            get {
                return this.canadaQuebecPensionPlanChildBenefitAmountField;
            }
            set {
                this.canadaQuebecPensionPlanChildBenefitAmountField = value;
            }
        }

        /// <remarks/>
        public T4APSlipTypeCanadaQuebecPensionPlanDeathBenefitAmount CanadaQuebecPensionPlanDeathBenefitAmount {
            get {
                return this.canadaQuebecPensionPlanDeathBenefitAmountField;
            }
            set {
                this.canadaQuebecPensionPlanDeathBenefitAmountField = value;
            }
        }
        
        /// <remarks/>
        public T4APSlipTypeCanadaQuebecPensionPlanPostRetirementBenefitAmount CanadaQuebecPensionPlanPostRetirementBenefitAmount {
            get {
                return this.canadaQuebecPensionPlanPostRetirementBenefitAmountField;
            }
            set {
                this.canadaQuebecPensionPlanPostRetirementBenefitAmountField = value;
            }
        }
        
        /// <remarks/>
        public T4APSlipTypeCanadaQuebecPensionPlanTaxableBenefitAmount CanadaQuebecPensionPlanTaxableBenefitAmount {
            get {
                return this.canadaQuebecPensionPlanTaxableBenefitAmountField;
            }
            set {
                this.canadaQuebecPensionPlanTaxableBenefitAmountField = value;
            }
        }
        
        /// <remarks/>
        public T4APSlipTypeCanadaQuebecPensionPlanDisabilityBenefitMonthCount CanadaQuebecPensionPlanDisabilityBenefitMonthCount {
            get {
                return this.canadaQuebecPensionPlanDisabilityBenefitMonthCountField;
            }
            set {
                this.canadaQuebecPensionPlanDisabilityBenefitMonthCountField = value;
            }
        }
        
        /// <remarks/>
        public T4APSlipTypeIncomeTaxDeductionAmount IncomeTaxDeductionAmount {
            get {
                return this.incomeTaxDeductionAmountField;
            }
            set {
                this.incomeTaxDeductionAmountField = value;
            }
        }
        
        /// <remarks/>
        public T4APSlipTypeCanadaQuebecPensionPlanRetirementBenefitMonthCount CanadaQuebecPensionPlanRetirementBenefitMonthCount {
            get {
                return this.canadaQuebecPensionPlanRetirementBenefitMonthCountField;
            }
            set {
                this.canadaQuebecPensionPlanRetirementBenefitMonthCountField = value;
            }
        }
    }
}
