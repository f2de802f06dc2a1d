namespace ZenleRex.TDD_SOAP {
using System.Xml.Serialization;
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
[System.Xml.Serialization.XmlRootAttribute("T4ESlip", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
public partial class T4ESlipType {
    
    private string taxYearField;
    
    private SlipVersionDescriptionType slipVersionDescriptionField;
    
    private T4ESlipTypeEmploymentInsuranceBenefitRepaymentRate employmentInsuranceBenefitRepaymentRateField;
    
    private T4ESlipTypeEmploymentInsuranceBenefitPaymentAmount employmentInsuranceBenefitPaymentAmountField;
    
    private T4ESlipTypeRegularEmploymentInsuranceBenefitPaymentAmount regularEmploymentInsuranceBenefitPaymentAmountField;
    
    private T4ESlipTypeEmploymentInsuranceSupportPaymentAmount employmentInsuranceSupportPaymentAmountField;
    
    private T4ESlipTypeTaxableTuitionAssistanceAmount taxableTuitionAssistanceAmountField;
    
    private T4ESlipTypeNonTaxableTuitionAssistanceAmount nonTaxableTuitionAssistanceAmountField;
    
    private T4ESlipTypeIncomeTaxDeductedAmount incomeTaxDeductedAmountField;
    
    private T4ESlipTypeQuebecIncomeTaxDeductedAmount quebecIncomeTaxDeductedAmountField;
    
    private T4ESlipTypeTaxExemptEmploymentInsuranceBenefitAmount taxExemptEmploymentInsuranceBenefitAmountField;
    
    private T4ESlipTypeNonResidentIncomeTaxDeductedAmount nonResidentIncomeTaxDeductedAmountField;
    
    private T4ESlipTypeEmploymentInsuranceOverpaymentRepaymentAmount employmentInsuranceOverpaymentRepaymentAmountField;
    
    private T4ESlipTypeIncomeTaxDeductedReversalAmount incomeTaxDeductedReversalAmountField;
    
    private T4ESlipTypeEmploymentInsuranceBenefitRepaymentAmount employmentInsuranceBenefitRepaymentAmountField;
    
    private T4ESlipTypeConsolidatedRevenueFundPaymentAmount consolidatedRevenueFundPaymentAmountField;
    
    private T4ESlipTypeProvincialParentalInsurancePlanBenefitAmount provincialParentalInsurancePlanBenefitAmountField;
    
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
    public T4ESlipTypeEmploymentInsuranceBenefitRepaymentRate EmploymentInsuranceBenefitRepaymentRate {
        get {
            return this.employmentInsuranceBenefitRepaymentRateField;
        }
        set {
            this.employmentInsuranceBenefitRepaymentRateField = value;
        }
    }
    
    /// <remarks/>
    public T4ESlipTypeEmploymentInsuranceBenefitPaymentAmount EmploymentInsuranceBenefitPaymentAmount {
        get {
            return this.employmentInsuranceBenefitPaymentAmountField;
        }
        set {
            this.employmentInsuranceBenefitPaymentAmountField = value;
        }
    }
    
    /// <remarks/>
    public T4ESlipTypeRegularEmploymentInsuranceBenefitPaymentAmount RegularEmploymentInsuranceBenefitPaymentAmount {
        get {
            return this.regularEmploymentInsuranceBenefitPaymentAmountField;
        }
        set {
            this.regularEmploymentInsuranceBenefitPaymentAmountField = value;
        }
    }
    
    /// <remarks/>
    public T4ESlipTypeEmploymentInsuranceSupportPaymentAmount EmploymentInsuranceSupportPaymentAmount {
        get {
            return this.employmentInsuranceSupportPaymentAmountField;
        }
        set {
            this.employmentInsuranceSupportPaymentAmountField = value;
        }
    }
    
    /// <remarks/>
    public T4ESlipTypeTaxableTuitionAssistanceAmount TaxableTuitionAssistanceAmount {
        get {
            return this.taxableTuitionAssistanceAmountField;
        }
        set {
            this.taxableTuitionAssistanceAmountField = value;
        }
    }
    
    /// <remarks/>
    public T4ESlipTypeNonTaxableTuitionAssistanceAmount NonTaxableTuitionAssistanceAmount {
        get {
            return this.nonTaxableTuitionAssistanceAmountField;
        }
        set {
            this.nonTaxableTuitionAssistanceAmountField = value;
        }
    }
    
    /// <remarks/>
    public T4ESlipTypeIncomeTaxDeductedAmount IncomeTaxDeductedAmount {
        get {
            return this.incomeTaxDeductedAmountField;
        }
        set {
            this.incomeTaxDeductedAmountField = value;
        }
    }
    
    /// <remarks/>
    public T4ESlipTypeQuebecIncomeTaxDeductedAmount QuebecIncomeTaxDeductedAmount {
        get {
            return this.quebecIncomeTaxDeductedAmountField;
        }
        set {
            this.quebecIncomeTaxDeductedAmountField = value;
        }
    }
    
    /// <remarks/>
    public T4ESlipTypeTaxExemptEmploymentInsuranceBenefitAmount TaxExemptEmploymentInsuranceBenefitAmount {
        get {
            return this.taxExemptEmploymentInsuranceBenefitAmountField;
        }
        set {
            this.taxExemptEmploymentInsuranceBenefitAmountField = value;
        }
    }
    
    /// <remarks/>
    public T4ESlipTypeNonResidentIncomeTaxDeductedAmount NonResidentIncomeTaxDeductedAmount {
        get {
            return this.nonResidentIncomeTaxDeductedAmountField;
        }
        set {
            this.nonResidentIncomeTaxDeductedAmountField = value;
        }
    }
    
    /// <remarks/>
    public T4ESlipTypeEmploymentInsuranceOverpaymentRepaymentAmount EmploymentInsuranceOverpaymentRepaymentAmount {
        get {
            return this.employmentInsuranceOverpaymentRepaymentAmountField;
        }
        set {
            this.employmentInsuranceOverpaymentRepaymentAmountField = value;
        }
    }
    
    /// <remarks/>
    public T4ESlipTypeIncomeTaxDeductedReversalAmount IncomeTaxDeductedReversalAmount {
        get {
            return this.incomeTaxDeductedReversalAmountField;
        }
        set {
            this.incomeTaxDeductedReversalAmountField = value;
        }
    }
    
    /// <remarks/>
    public T4ESlipTypeEmploymentInsuranceBenefitRepaymentAmount EmploymentInsuranceBenefitRepaymentAmount {
        get {
            return this.employmentInsuranceBenefitRepaymentAmountField;
        }
        set {
            this.employmentInsuranceBenefitRepaymentAmountField = value;
        }
    }
    
    /// <remarks/>
    public T4ESlipTypeConsolidatedRevenueFundPaymentAmount ConsolidatedRevenueFundPaymentAmount {
        get {
            return this.consolidatedRevenueFundPaymentAmountField;
        }
        set {
            this.consolidatedRevenueFundPaymentAmountField = value;
        }
    }
    
    /// <remarks/>
    public T4ESlipTypeProvincialParentalInsurancePlanBenefitAmount ProvincialParentalInsurancePlanBenefitAmount {
        get {
            return this.provincialParentalInsurancePlanBenefitAmountField;
        }
        set {
            this.provincialParentalInsurancePlanBenefitAmountField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
[System.Xml.Serialization.XmlRootAttribute("RC210Slip", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
public partial class RC210SlipType {
    
    private string taxYearField;
    
    private SlipVersionDescriptionType slipVersionDescriptionField;
    
    private RC210SlipTypeWorkingIncomeTaxBenefitAdvancePaymentAmount workingIncomeTaxBenefitAdvancePaymentAmountField;
    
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
    public RC210SlipTypeWorkingIncomeTaxBenefitAdvancePaymentAmount WorkingIncomeTaxBenefitAdvancePaymentAmount {
        get {
            return this.workingIncomeTaxBenefitAdvancePaymentAmountField;
        }
        set {
            this.workingIncomeTaxBenefitAdvancePaymentAmountField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
[System.Xml.Serialization.XmlRootAttribute("RC62Slip", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
public partial class RC62SlipType {
    
    private string taxYearField;
    
    private SlipVersionDescriptionType slipVersionDescriptionField;
    
    private RC62SlipTypeUniversalChildCareBenefitPaymentAmount universalChildCareBenefitPaymentAmountField;
    
    private RC62SlipTypeUniversalChildCareBenefitRepaymentAmount universalChildCareBenefitRepaymentAmountField;
    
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
    public RC62SlipTypeUniversalChildCareBenefitPaymentAmount UniversalChildCareBenefitPaymentAmount {
        get {
            return this.universalChildCareBenefitPaymentAmountField;
        }
        set {
            this.universalChildCareBenefitPaymentAmountField = value;
        }
    }
    
    /// <remarks/>
    public RC62SlipTypeUniversalChildCareBenefitRepaymentAmount UniversalChildCareBenefitRepaymentAmount {
        get {
            return this.universalChildCareBenefitRepaymentAmountField;
        }
        set {
            this.universalChildCareBenefitRepaymentAmountField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
[System.Xml.Serialization.XmlRootAttribute("T5Slip", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
public partial class T5SlipType {
    
    private string taxYearField;
    
    private SlipVersionDescriptionType slipVersionDescriptionField;
    
    private NameType payerNameField;
    
    private T5SlipTypeActualNonEligibleDividendAmount actualNonEligibleDividendAmountField;
    
    private T5SlipTypeTaxableNonEligibleDividendAmount taxableNonEligibleDividendAmountField;
    
    private T5SlipTypeNonEligibleDividendTaxCreditAmount nonEligibleDividendTaxCreditAmountField;
    
    private T5SlipTypeCanadianInterestAmount canadianInterestAmountField;
    
    private T5SlipTypeCapitalGainDividendAmount capitalGainDividendAmountField;
    
    private T5SlipTypeReportedSlipRecipientTypeCode reportedSlipRecipientTypeCodeField;
    
    private T5SlipTypeActualEligibleDividendAmount actualEligibleDividendAmountField;
    
    private T5SlipTypeTaxableEligibleDividendAmount taxableEligibleDividendAmountField;
    
    private T5SlipTypeEligibleDividentTaxCreditAmount eligibleDividentTaxCreditAmountField;
    
    private T5SlipTypeCurrencyTypeCode currencyTypeCodeField;
    
    private T5SlipTypeCanadianSourceOtherIncomeAmount canadianSourceOtherIncomeAmountField;
    
    private T5SlipTypeForeignIncomeTaxPaidAmount foreignIncomeTaxPaidAmountField;
    
    private T5SlipTypeForeignSourceIncomeAmount foreignSourceIncomeAmountField;
    
    private T5SlipTypeCanadianSourceRoyaltyAmount canadianSourceRoyaltyAmountField;
    
    private T5SlipTypeAnnuityAccruedIncomeAmount annuityAccruedIncomeAmountField;
    
    private T5SlipTypeLinkedNoteAccruedInterestAmount linkedNoteAccruedInterestAmountField;
    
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
    public T5SlipTypeActualNonEligibleDividendAmount ActualNonEligibleDividendAmount {
        get {
            return this.actualNonEligibleDividendAmountField;
        }
        set {
            this.actualNonEligibleDividendAmountField = value;
        }
    }
    
    /// <remarks/>
    public T5SlipTypeTaxableNonEligibleDividendAmount TaxableNonEligibleDividendAmount {
        get {
            return this.taxableNonEligibleDividendAmountField;
        }
        set {
            this.taxableNonEligibleDividendAmountField = value;
        }
    }
    
    /// <remarks/>
    public T5SlipTypeNonEligibleDividendTaxCreditAmount NonEligibleDividendTaxCreditAmount {
        get {
            return this.nonEligibleDividendTaxCreditAmountField;
        }
        set {
            this.nonEligibleDividendTaxCreditAmountField = value;
        }
    }
    
    /// <remarks/>
    public T5SlipTypeCanadianInterestAmount CanadianInterestAmount {
        get {
            return this.canadianInterestAmountField;
        }
        set {
            this.canadianInterestAmountField = value;
        }
    }
    
    /// <remarks/>
    public T5SlipTypeCapitalGainDividendAmount CapitalGainDividendAmount {
        get {
            return this.capitalGainDividendAmountField;
        }
        set {
            this.capitalGainDividendAmountField = value;
        }
    }
    
    /// <remarks/>
    public T5SlipTypeReportedSlipRecipientTypeCode ReportedSlipRecipientTypeCode {
        get {
            return this.reportedSlipRecipientTypeCodeField;
        }
        set {
            this.reportedSlipRecipientTypeCodeField = value;
        }
    }
    
    /// <remarks/>
    public T5SlipTypeActualEligibleDividendAmount ActualEligibleDividendAmount {
        get {
            return this.actualEligibleDividendAmountField;
        }
        set {
            this.actualEligibleDividendAmountField = value;
        }
    }
    
    /// <remarks/>
    public T5SlipTypeTaxableEligibleDividendAmount TaxableEligibleDividendAmount {
        get {
            return this.taxableEligibleDividendAmountField;
        }
        set {
            this.taxableEligibleDividendAmountField = value;
        }
    }
    
    /// <remarks/>
    public T5SlipTypeEligibleDividentTaxCreditAmount EligibleDividentTaxCreditAmount {
        get {
            return this.eligibleDividentTaxCreditAmountField;
        }
        set {
            this.eligibleDividentTaxCreditAmountField = value;
        }
    }
    
    /// <remarks/>
    public T5SlipTypeCurrencyTypeCode CurrencyTypeCode {
        get {
            return this.currencyTypeCodeField;
        }
        set {
            this.currencyTypeCodeField = value;
        }
    }
    
    /// <remarks/>
    public T5SlipTypeCanadianSourceOtherIncomeAmount CanadianSourceOtherIncomeAmount {
        get {
            return this.canadianSourceOtherIncomeAmountField;
        }
        set {
            this.canadianSourceOtherIncomeAmountField = value;
        }
    }
    
    /// <remarks/>
    public T5SlipTypeForeignIncomeTaxPaidAmount ForeignIncomeTaxPaidAmount {
        get {
            return this.foreignIncomeTaxPaidAmountField;
        }
        set {
            this.foreignIncomeTaxPaidAmountField = value;
        }
    }
    
    /// <remarks/>
    public T5SlipTypeForeignSourceIncomeAmount ForeignSourceIncomeAmount {
        get {
            return this.foreignSourceIncomeAmountField;
        }
        set {
            this.foreignSourceIncomeAmountField = value;
        }
    }
    
    /// <remarks/>
    public T5SlipTypeCanadianSourceRoyaltyAmount CanadianSourceRoyaltyAmount {
        get {
            return this.canadianSourceRoyaltyAmountField;
        }
        set {
            this.canadianSourceRoyaltyAmountField = value;
        }
    }
    
    /// <remarks/>
    public T5SlipTypeAnnuityAccruedIncomeAmount AnnuityAccruedIncomeAmount {
        get {
            return this.annuityAccruedIncomeAmountField;
        }
        set {
            this.annuityAccruedIncomeAmountField = value;
        }
    }
    
    /// <remarks/>
    public T5SlipTypeLinkedNoteAccruedInterestAmount LinkedNoteAccruedInterestAmount {
        get {
            return this.linkedNoteAccruedInterestAmountField;
        }
        set {
            this.linkedNoteAccruedInterestAmountField = value;
        }
    }
}
}
