namespace ZenleRex.TDD_SOAP {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("T4RSPSlip", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public partial class T4RSPSlipType {
        
        private string taxYearField;
        
        private SlipVersionDescriptionType slipVersionDescriptionField;
        
        private NameType payerNameField;
        
        private T4RSPSlipTypeRRSPAnnuityIncomeAmount rRSPAnnuityIncomeAmountField;
        
        private T4RSPSlipTypeRRSPSpouseRefundAmount rRSPSpouseRefundAmountField;
        
        private T4RSPSlipTypeRRSPExcessContributionRefundAmount rRSPExcessContributionRefundAmountField;
        
        private T4RSPSlipTypeRRSPWithdrawalCommutationAmount rRSPWithdrawalCommutationAmountField;
        
        private T4RSPSlipTypeLLPWithdrawalAmount lLPWithdrawalAmountField;
        
        private T4RSPSlipTypeRRSPDeregistrationAmount rRSPDeregistrationAmountField;
        
        private T4RSPSlipTypeHBPWithdrawalAmount hBPWithdrawalAmountField;
        
        private T4RSPSlipTypeOtherIncomeDeductionAmount otherIncomeDeductionAmountField;
        
        private T4RSPSlipTypeIncomeTaxDeductedAmount incomeTaxDeductedAmountField;
        
        private T4RSPSlipTypeDeceasedAnnuitantRRSPAmount deceasedAnnuitantRRSPAmountField;
        
        private T4RSPSlipTypeMarriageBreakdownTransferAmount marriageBreakdownTransferAmountField;
        
        private T4RSPSlipTypeRRSPSpouseContributionIndicator rRSPSpouseContributionIndicatorField;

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
        
        public T4RSPSlipTypeRRSPAnnuityIncomeAmount RRSPAnnuityIncomeAmount {
            get {
                return this.rRSPAnnuityIncomeAmountField;
            }
            set {
                this.rRSPAnnuityIncomeAmountField = value;
            }
        }
        
        public T4RSPSlipTypeRRSPSpouseRefundAmount RRSPSpouseRefundAmount {
            get {
                return this.rRSPSpouseRefundAmountField;
            }
            set {
                this.rRSPSpouseRefundAmountField = value;
            }
        }
        
        public T4RSPSlipTypeRRSPExcessContributionRefundAmount RRSPExcessContributionRefundAmount {
            get {
                return this.rRSPExcessContributionRefundAmountField;
            }
            set {
                this.rRSPExcessContributionRefundAmountField = value;
            }
        }
        
        public T4RSPSlipTypeRRSPWithdrawalCommutationAmount RRSPWithdrawalCommutationAmount {
            get {
                return this.rRSPWithdrawalCommutationAmountField;
            }
            set {
                this.rRSPWithdrawalCommutationAmountField = value;
            }
        }
        
        public T4RSPSlipTypeLLPWithdrawalAmount LLPWithdrawalAmount {
            get {
                return this.lLPWithdrawalAmountField;
            }
            set {
                this.lLPWithdrawalAmountField = value;
            }
        }
        
        public T4RSPSlipTypeRRSPDeregistrationAmount RRSPDeregistrationAmount {
            get {
                return this.rRSPDeregistrationAmountField;
            }
            set {
                this.rRSPDeregistrationAmountField = value;
            }
        }
        
        public T4RSPSlipTypeHBPWithdrawalAmount HBPWithdrawalAmount {
            get {
                return this.hBPWithdrawalAmountField;
            }
            set {
                this.hBPWithdrawalAmountField = value;
            }
        }
        
        public T4RSPSlipTypeOtherIncomeDeductionAmount OtherIncomeDeductionAmount {
            get {
                return this.otherIncomeDeductionAmountField;
            }
            set {
                this.otherIncomeDeductionAmountField = value;
            }
        }
        
        public T4RSPSlipTypeIncomeTaxDeductedAmount IncomeTaxDeductedAmount {
            get {
                return this.incomeTaxDeductedAmountField;
            }
            set {
                this.incomeTaxDeductedAmountField = value;
            }
        }
        
        public T4RSPSlipTypeDeceasedAnnuitantRRSPAmount DeceasedAnnuitantRRSPAmount {
            get {
                return this.deceasedAnnuitantRRSPAmountField;
            }
            set {
                this.deceasedAnnuitantRRSPAmountField = value;
            }
        }
        
        public T4RSPSlipTypeMarriageBreakdownTransferAmount MarriageBreakdownTransferAmount {
            get {
                return this.marriageBreakdownTransferAmountField;
            }
            set {
                this.marriageBreakdownTransferAmountField = value;
            }
        }
        
        public T4RSPSlipTypeRRSPSpouseContributionIndicator RRSPSpouseContributionIndicator {
            get {
                return this.rRSPSpouseContributionIndicatorField;
            }
            set {
                this.rRSPSpouseContributionIndicatorField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("T4RIFSlip", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public partial class T4RIFSlipType {
        
        private string taxYearField;
        
        private SlipVersionDescriptionType slipVersionDescriptionField;
        
        private NameType payerNameField;
        
        private T4RIFSlipTypeRIFTaxablePaymentAmount rIFTaxablePaymentAmountField;
        
        private T4RIFSlipTypeDeceasedAnnuitantRIFAmount deceasedAnnuitantRIFAmountField;
        
        private T4RIFSlipTypeRIFDeregistrationAmount rIFDeregistrationAmountField;

        private T4RIFSlipTypeOtherIncomeDeductionAmount otherIncomeDeductionAmountField;

        private T4RIFSlipTypeRIFExcessPaymentAmount rIFExcessPaymentAmountField;

        private T4RIFSlipTypeRIFSpouseContributionIndicator rIFSpouseContributionIndicatorField;
        
        private T4RIFSlipTypeIncomeTaxDeductedAmount incomeTaxDeductedAmountField;
        
        private T4RIFSlipTypeRIFDeceasedAnnuitantDate rIFDeceasedAnnuitantDateField;
        
        private T4RIFSlipTypeMarriageBreakdownTransferAmount marriageBreakdownTransferAmountField;
        
        private T4RIFSlipTypeRIFTaxPaidAmount rIFTaxPaidAmountField;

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
        
        public T4RIFSlipTypeRIFTaxablePaymentAmount RIFTaxablePaymentAmount {
            get {
                return this.rIFTaxablePaymentAmountField;
            }
            set {
                this.rIFTaxablePaymentAmountField = value;
            }
        }
        
        public T4RIFSlipTypeDeceasedAnnuitantRIFAmount DeceasedAnnuitantRIFAmount {
            get {
                return this.deceasedAnnuitantRIFAmountField;
            }
            set {
                this.deceasedAnnuitantRIFAmountField = value;
            }
        }
        
        public T4RIFSlipTypeRIFDeregistrationAmount RIFDeregistrationAmount {
            get {
                return this.rIFDeregistrationAmountField;
            }
            set {
                this.rIFDeregistrationAmountField = value;
            }
        }
        
        public T4RIFSlipTypeOtherIncomeDeductionAmount OtherIncomeDeductionAmount {
            get {
                return this.otherIncomeDeductionAmountField;
            }
            set {
                this.otherIncomeDeductionAmountField = value;
            }
        }
        
        public T4RIFSlipTypeRIFExcessPaymentAmount RIFExcessPaymentAmount {
            get {
                return this.rIFExcessPaymentAmountField;
            }
            set {
                this.rIFExcessPaymentAmountField = value;
            }
        }
        
        public T4RIFSlipTypeRIFSpouseContributionIndicator RIFSpouseContributionIndicator {
            get {
                return this.rIFSpouseContributionIndicatorField;
            }
            set {
                this.rIFSpouseContributionIndicatorField = value;
            }
        }
        
        public T4RIFSlipTypeIncomeTaxDeductedAmount IncomeTaxDeductedAmount {
            get {
                return this.incomeTaxDeductedAmountField;
            }
            set {
                this.incomeTaxDeductedAmountField = value;
            }
        }
        
        public T4RIFSlipTypeRIFDeceasedAnnuitantDate RIFDeceasedAnnuitantDate {
            get {
                return this.rIFDeceasedAnnuitantDateField;
            }
            set {
                this.rIFDeceasedAnnuitantDateField = value;
            }
        }
        
        public T4RIFSlipTypeMarriageBreakdownTransferAmount MarriageBreakdownTransferAmount {
            get {
                return this.marriageBreakdownTransferAmountField;
            }
            set {
                this.marriageBreakdownTransferAmountField = value;
            }
        }
        
        public T4RIFSlipTypeRIFTaxPaidAmount RIFTaxPaidAmount {
            get {
                return this.rIFTaxPaidAmountField;
            }
            set {
                this.rIFTaxPaidAmountField = value;
            }
        }
    }
}
