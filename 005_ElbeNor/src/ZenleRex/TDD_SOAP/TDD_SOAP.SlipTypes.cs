namespace ZenleRex.TDD_SOAP {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("T5008Slip", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public class T5008SlipType {
        
        private string taxYearField;
        
        private SlipVersionDescriptionType slipVersionDescriptionField;
        
        private NameType issuerNameField;
        
        private T5008SlipTypeCurrencyTypeCode currencyTypeCodeField;
        
        private T5008SlipTypeSecuritySettlementAmount securitySettlementAmountField;
        
        private T5008SlipTypeSecurityFaceValueAmount securityFaceValueAmountField;
        
        private T5008SlipTypeSecurityBookValueAmount securityBookValueAmountField;
        
        private T5008SlipTypeDisposedSecurityQuantity disposedSecurityQuantityField;
        
        private T5008SlipTypeDisposedSecurityDescription disposedSecurityDescriptionField;
        
        private T5008SlipTypeDisposedSecurityTypeCode disposedSecurityTypeCodeField;
        
        private T5008SlipTypeDisposedSecurityIdentificationNumber disposedSecurityIdentificationNumberField;
        
        private T5008SlipTypeReceivedSecurityQuantity receivedSecurityQuantityField;
        
        private T5008SlipTypeReceivedSecurityTypeCode receivedSecurityTypeCodeField;
        
        private T5008SlipTypeReceivedSecurityIdentificationNumber receivedSecurityIdentificationNumberField;
        
        private T5008SlipTypeReceivedSecurityDescription receivedSecurityDescriptionField;
        
        private T5008SlipTypeReceivedSecurityIdentificationNumberTypeCode receivedSecurityIdentificationNumberTypeCodeField;
        
        private T5008SlipTypeReportedSlipRecipientTypeCode reportedSlipRecipientTypeCodeField;
        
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
        public NameType IssuerName {
            get {
                return this.issuerNameField;
            }
            set {
                this.issuerNameField = value;
            }
        }
        
        /// <remarks/>
        public T5008SlipTypeCurrencyTypeCode CurrencyTypeCode {
            get {
                return this.currencyTypeCodeField;
            }
            set {
                this.currencyTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        public T5008SlipTypeSecuritySettlementAmount SecuritySettlementAmount {
            get {
                return this.securitySettlementAmountField;
            }
            set {
                this.securitySettlementAmountField = value;
            }
        }
        
        /// <remarks/>
        public T5008SlipTypeSecurityFaceValueAmount SecurityFaceValueAmount {
            get {
                return this.securityFaceValueAmountField;
            }
            set {
                this.securityFaceValueAmountField = value;
            }
        }
        
        /// <remarks/>
        public T5008SlipTypeSecurityBookValueAmount SecurityBookValueAmount {
            get {
                return this.securityBookValueAmountField;
            }
            set {
                this.securityBookValueAmountField = value;
            }
        }
        
        /// <remarks/>
        public T5008SlipTypeDisposedSecurityQuantity DisposedSecurityQuantity {
            get {
                return this.disposedSecurityQuantityField;
            }
            set {
                this.disposedSecurityQuantityField = value;
            }
        }
        
        /// <remarks/>
        public T5008SlipTypeDisposedSecurityDescription DisposedSecurityDescription {
            get {
                return this.disposedSecurityDescriptionField;
            }
            set {
                this.disposedSecurityDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public T5008SlipTypeDisposedSecurityTypeCode DisposedSecurityTypeCode {
            get {
                return this.disposedSecurityTypeCodeField;
            }
            set {
                this.disposedSecurityTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        public T5008SlipTypeDisposedSecurityIdentificationNumber DisposedSecurityIdentificationNumber {
            get {
                return this.disposedSecurityIdentificationNumberField;
            }
            set {
                this.disposedSecurityIdentificationNumberField = value;
            }
        }
        
        /// <remarks/>
        public T5008SlipTypeReceivedSecurityQuantity ReceivedSecurityQuantity {
            get {
                return this.receivedSecurityQuantityField;
            }
            set {
                this.receivedSecurityQuantityField = value;
            }
        }
        
        /// <remarks/>
        public T5008SlipTypeReceivedSecurityTypeCode ReceivedSecurityTypeCode {
            get {
                return this.receivedSecurityTypeCodeField;
            }
            set {
                this.receivedSecurityTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        public T5008SlipTypeReceivedSecurityIdentificationNumber ReceivedSecurityIdentificationNumber {
            get {
                return this.receivedSecurityIdentificationNumberField;
            }
            set {
                this.receivedSecurityIdentificationNumberField = value;
            }
        }
        
        /// <remarks/>
        public T5008SlipTypeReceivedSecurityDescription ReceivedSecurityDescription {
            get {
                return this.receivedSecurityDescriptionField;
            }
            set {
                this.receivedSecurityDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public T5008SlipTypeReceivedSecurityIdentificationNumberTypeCode ReceivedSecurityIdentificationNumberTypeCode {
            get {
                return this.receivedSecurityIdentificationNumberTypeCodeField;
            }
            set {
                this.receivedSecurityIdentificationNumberTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        public T5008SlipTypeReportedSlipRecipientTypeCode ReportedSlipRecipientTypeCode {
            get {
                return this.reportedSlipRecipientTypeCodeField;
            }
            set {
                this.reportedSlipRecipientTypeCodeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("RRSPContributionReceiptSlip", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public class RRSPContributionReceiptSlipType {
        
        private string taxYearField;
        
        private SlipVersionDescriptionType slipVersionDescriptionField;
        
        private NameType issuerNameField;
        
        private string rRSPNumberField;
        
        private string rRSPContractNumberField;
        
        private string rRSPSpouseContributionIndicatorField;
        
        private decimal priorYearRRSPContributionAmountField;
        
        private decimal currentYearRRSPContributionAmountField;
        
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
        public NameType IssuerName {
            get {
                return this.issuerNameField;
            }
            set {
                this.issuerNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string RRSPNumber {
            get {
                return this.rRSPNumberField;
            }
            set {
                this.rRSPNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string RRSPContractNumber {
            get {
                return this.rRSPContractNumberField;
            }
            set {
                this.rRSPContractNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string RRSPSpouseContributionIndicator {
            get {
                return this.rRSPSpouseContributionIndicatorField;
            }
            set {
                this.rRSPSpouseContributionIndicatorField = value;
            }
        }
        
        /// <remarks/>
        public decimal PriorYearRRSPContributionAmount {
            get {
                return this.priorYearRRSPContributionAmountField;
            }
            set {
                this.priorYearRRSPContributionAmountField = value;
            }
        }
        
        /// <remarks/>
        public decimal CurrentYearRRSPContributionAmount {
            get {
                return this.currentYearRRSPContributionAmountField;
            }
            set {
                this.currentYearRRSPContributionAmountField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("ManitobaRentAssistSlip", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public class ManitobaRentAssistSlipType {
        
        private string taxYearField;
        
        private NameType payerNameField;
        
        private SlipVersionDescriptionType slipVersionDescriptionField;
        
        private decimal manitobaShelterBenefitAmountField;
        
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
        public NameType PayerName {
            get {
                return this.payerNameField;
            }
            set {
                this.payerNameField = value;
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
        public decimal ManitobaShelterBenefitAmount {
            get {
                return this.manitobaShelterBenefitAmountField;
            }
            set {
                this.manitobaShelterBenefitAmountField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("PRPPSlip", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public class PRPPSlipType {
        
        private string taxYearField;
        
        private SlipVersionDescriptionType slipVersionDescriptionField;
        
        private NameType issuerNameField;
        
        private string pooledRegisteredPensionPlanContractNumberField;
        
        private decimal employeePriorYearPooledRegisteredPensionPlanContributionAmountField;
        
        private bool employeePriorYearPooledRegisteredPensionPlanContributionAmountFieldSpecified;
        
        private decimal employeeCurrentYearPooledRegisteredPensionPlanContributionAmountField;
        
        private bool employeeCurrentYearPooledRegisteredPensionPlanContributionAmountFieldSpecified;
        
        private decimal employeeCurrentYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountField;
        
        private bool employeeCurrentYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountFieldSpecified;
        
        private decimal employeePriorYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountField;
        
        private bool employeePriorYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountFieldSpecified;
        
        private decimal employerPooledRegisteredPensionPlanContributionAmountField;
        
        private bool employerPooledRegisteredPensionPlanContributionAmountFieldSpecified;
        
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
        public NameType IssuerName {
            get {
                return this.issuerNameField;
            }
            set {
                this.issuerNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string PooledRegisteredPensionPlanContractNumber {
            get {
                return this.pooledRegisteredPensionPlanContractNumberField;
            }
            set {
                this.pooledRegisteredPensionPlanContractNumberField = value;
            }
        }
        
        /// <remarks/>
        public decimal EmployeePriorYearPooledRegisteredPensionPlanContributionAmount {
            get {
                return this.employeePriorYearPooledRegisteredPensionPlanContributionAmountField;
            }
            set {
                this.employeePriorYearPooledRegisteredPensionPlanContributionAmountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmployeePriorYearPooledRegisteredPensionPlanContributionAmountSpecified {
            get {
                return this.employeePriorYearPooledRegisteredPensionPlanContributionAmountFieldSpecified;
            }
            set {
                this.employeePriorYearPooledRegisteredPensionPlanContributionAmountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal EmployeeCurrentYearPooledRegisteredPensionPlanContributionAmount {
            get {
                return this.employeeCurrentYearPooledRegisteredPensionPlanContributionAmountField;
            }
            set {
                this.employeeCurrentYearPooledRegisteredPensionPlanContributionAmountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmployeeCurrentYearPooledRegisteredPensionPlanContributionAmountSpecified {
            get {
                return this.employeeCurrentYearPooledRegisteredPensionPlanContributionAmountFieldSpecified;
            }
            set {
                this.employeeCurrentYearPooledRegisteredPensionPlanContributionAmountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal EmployeeCurrentYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmount {
            get {
                return this.employeeCurrentYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountField;
            }
            set {
                this.employeeCurrentYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmployeeCurrentYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountSpecified {
            get {
                return this.employeeCurrentYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountFieldSpecified;
            }
            set {
                this.employeeCurrentYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal EmployeePriorYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmount {
            get {
                return this.employeePriorYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountField;
            }
            set {
                this.employeePriorYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmployeePriorYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountSpecified {
            get {
                return this.employeePriorYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountFieldSpecified;
            }
            set {
                this.employeePriorYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal EmployerPooledRegisteredPensionPlanContributionAmount {
            get {
                return this.employerPooledRegisteredPensionPlanContributionAmountField;
            }
            set {
                this.employerPooledRegisteredPensionPlanContributionAmountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmployerPooledRegisteredPensionPlanContributionAmountSpecified {
            get {
                return this.employerPooledRegisteredPensionPlanContributionAmountFieldSpecified;
            }
            set {
                this.employerPooledRegisteredPensionPlanContributionAmountFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("T1204Slip", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public class T1204SlipType {
        
        private string taxYearField;
        
        private SlipVersionDescriptionType slipVersionDescriptionField;
        
        private NameType payerNameField;
        
        private T1204SlipTypeServicePaymentAmount servicePaymentAmountField;
        
        private T1204SlipTypeMixedServiceGoodsPaymentAmount mixedServiceGoodsPaymentAmountField;
        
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
        public NameType PayerName {
            get {
                return this.payerNameField;
            }
            set {
                this.payerNameField = value;
            }
        }
        
        /// <remarks/>
        public T1204SlipTypeServicePaymentAmount ServicePaymentAmount {
            get {
                return this.servicePaymentAmountField;
            }
            set {
                this.servicePaymentAmountField = value;
            }
        }
        
        /// <remarks/>
        public T1204SlipTypeMixedServiceGoodsPaymentAmount MixedServiceGoodsPaymentAmount {
            get {
                return this.mixedServiceGoodsPaymentAmountField;
            }
            set {
                this.mixedServiceGoodsPaymentAmountField = value;
            }
        }
    }
}
