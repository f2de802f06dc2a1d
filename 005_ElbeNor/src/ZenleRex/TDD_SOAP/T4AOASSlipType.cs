namespace ZenleRex.TDD_SOAP {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("T4AOASSlip", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public class T4AOASSlipType {
        
        private string taxYearField;
        
        private SlipVersionDescriptionType slipVersionDescriptionField;
        
        private T4AOASSlipTypeNetOldAgeSecurityPensionPaymentAmount netOldAgeSecurityPensionPaymentAmountField;
        
        private T4AOASSlipTypeGrossOldAgeSecurityPensionPaymentAmount grossOldAgeSecurityPensionPaymentAmountField;
        
        private T4AOASSlipTypeOldAgeSecurityOverpaymentRepaymentAmount oldAgeSecurityOverpaymentRepaymentAmountField;
        
        private T4AOASSlipTypeOldAgeSecurityNetSupplementAmount oldAgeSecurityNetSupplementAmountField;
        
        private T4AOASSlipTypeIncomeTaxDeductedAmount incomeTaxDeductedAmountField;
        
        private T4AOASSlipTypeQuebecIncomeTaxDeductedAmount quebecIncomeTaxDeductedAmountField;
        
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
        public T4AOASSlipTypeNetOldAgeSecurityPensionPaymentAmount NetOldAgeSecurityPensionPaymentAmount {
            get {
                return this.netOldAgeSecurityPensionPaymentAmountField;
            }
            set {
                this.netOldAgeSecurityPensionPaymentAmountField = value;
            }
        }
        
        /// <remarks/>
        public T4AOASSlipTypeGrossOldAgeSecurityPensionPaymentAmount GrossOldAgeSecurityPensionPaymentAmount {
            get {
                return this.grossOldAgeSecurityPensionPaymentAmountField;
            }
            set {
                this.grossOldAgeSecurityPensionPaymentAmountField = value;
            }
        }
        
        /// <remarks/>
        public T4AOASSlipTypeOldAgeSecurityOverpaymentRepaymentAmount OldAgeSecurityOverpaymentRepaymentAmount {
            get {
                return this.oldAgeSecurityOverpaymentRepaymentAmountField;
            }
            set {
                this.oldAgeSecurityOverpaymentRepaymentAmountField = value;
            }
        }
        
        /// <remarks/>
        public T4AOASSlipTypeOldAgeSecurityNetSupplementAmount OldAgeSecurityNetSupplementAmount {
            get {
                return this.oldAgeSecurityNetSupplementAmountField;
            }
            set {
                this.oldAgeSecurityNetSupplementAmountField = value;
            }
        }
        
        /// <remarks/>
        public T4AOASSlipTypeIncomeTaxDeductedAmount IncomeTaxDeductedAmount {
            get {
                return this.incomeTaxDeductedAmountField;
            }
            set {
                this.incomeTaxDeductedAmountField = value;
            }
        }
        
        /// <remarks/>
        public T4AOASSlipTypeQuebecIncomeTaxDeductedAmount QuebecIncomeTaxDeductedAmount {
            get {
                return this.quebecIncomeTaxDeductedAmountField;
            }
            set {
                this.quebecIncomeTaxDeductedAmountField = value;
            }
        }
    }
}
