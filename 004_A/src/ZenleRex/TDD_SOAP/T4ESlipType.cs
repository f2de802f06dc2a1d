using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace ZenleRex.TDD_SOAP
{
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
public class T4ESlipType
{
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

    [XmlElement(DataType = "gYear")]
    public string TaxYear
    {
        get
        {
            return this.taxYearField;
        }
        set
        {
            this.taxYearField = value;
        }
    }

    public SlipVersionDescriptionType SlipVersionDescription
    {
        get
        {
            return this.slipVersionDescriptionField;
        }
        set
        {
            this.slipVersionDescriptionField = value;
        }
    }

    public T4ESlipTypeEmploymentInsuranceBenefitRepaymentRate EmploymentInsuranceBenefitRepaymentRate
    {
        get
        {
            return this.employmentInsuranceBenefitRepaymentRateField;
        }
        set
        {
            this.employmentInsuranceBenefitRepaymentRateField = value;
        }
    }

    public T4ESlipTypeEmploymentInsuranceBenefitPaymentAmount EmploymentInsuranceBenefitPaymentAmount
    {
        get
        {
            return this.employmentInsuranceBenefitPaymentAmountField;
        }
        set
        {
            this.employmentInsuranceBenefitPaymentAmountField = value;
        }
    }

    public T4ESlipTypeRegularEmploymentInsuranceBenefitPaymentAmount RegularEmploymentInsuranceBenefitPaymentAmount
    {
        get
        {
            return this.regularEmploymentInsuranceBenefitPaymentAmountField;
        }
        set
        {
            this.regularEmploymentInsuranceBenefitPaymentAmountField = value;
        }
    }

    public T4ESlipTypeEmploymentInsuranceSupportPaymentAmount EmploymentInsuranceSupportPaymentAmount
    {
        get
        {
            return this.employmentInsuranceSupportPaymentAmountField;
        }
        set
        {
            this.employmentInsuranceSupportPaymentAmountField = value;
        }
    }

    public T4ESlipTypeTaxableTuitionAssistanceAmount TaxableTuitionAssistanceAmount
    {
        get
        {
            return this.taxableTuitionAssistanceAmountField;
        }
        set
        {
            this.taxableTuitionAssistanceAmountField = value;
        }
    }

    public T4ESlipTypeNonTaxableTuitionAssistanceAmount NonTaxableTuitionAssistanceAmount
    {
        get
        {
            return this.nonTaxableTuitionAssistanceAmountField;
        }
        set
        {
            this.nonTaxableTuitionAssistanceAmountField = value;
        }
    }

    public T4ESlipTypeIncomeTaxDeductedAmount IncomeTaxDeductedAmount
    {
        get
        {
            return this.incomeTaxDeductedAmountField;
        }
        set
        {
            this.incomeTaxDeductedAmountField = value;
        }
    }

    public T4ESlipTypeQuebecIncomeTaxDeductedAmount QuebecIncomeTaxDeductedAmount
    {
        get
        {
            return this.quebecIncomeTaxDeductedAmountField;
        }
        set
        {
            this.quebecIncomeTaxDeductedAmountField = value;
        }
    }

    public T4ESlipTypeTaxExemptEmploymentInsuranceBenefitAmount TaxExemptEmploymentInsuranceBenefitAmount
    {
        get
        {
            return this.taxExemptEmploymentInsuranceBenefitAmountField;
        }
        set
        {
            this.taxExemptEmploymentInsuranceBenefitAmountField = value;
        }
    }

    public T4ESlipTypeNonResidentIncomeTaxDeductedAmount NonResidentIncomeTaxDeductedAmount
    {
        get
        {
            return this.nonResidentIncomeTaxDeductedAmountField;
        }
        set
        {
            this.nonResidentIncomeTaxDeductedAmountField = value;
        }
    }

    public T4ESlipTypeEmploymentInsuranceOverpaymentRepaymentAmount EmploymentInsuranceOverpaymentRepaymentAmount
    {
        get
        {
            return this.employmentInsuranceOverpaymentRepaymentAmountField;
        }
        set
        {
            this.employmentInsuranceOverpaymentRepaymentAmountField = value;
        }
    }

    public T4ESlipTypeIncomeTaxDeductedReversalAmount IncomeTaxDeductedReversalAmount
    {
        get
        {
            return this.incomeTaxDeductedReversalAmountField;
        }
        set
        {
            this.incomeTaxDeductedReversalAmountField = value;
        }
    }

    public T4ESlipTypeEmploymentInsuranceBenefitRepaymentAmount EmploymentInsuranceBenefitRepaymentAmount
    {
        get
        {
            return this.employmentInsuranceBenefitRepaymentAmountField;
        }
        set
        {
            this.employmentInsuranceBenefitRepaymentAmountField = value;
        }
    }

    public T4ESlipTypeConsolidatedRevenueFundPaymentAmount ConsolidatedRevenueFundPaymentAmount
    {
        get
        {
            return this.consolidatedRevenueFundPaymentAmountField;
        }
        set
        {
            this.consolidatedRevenueFundPaymentAmountField = value;
        }
    }

    public T4ESlipTypeProvincialParentalInsurancePlanBenefitAmount ProvincialParentalInsurancePlanBenefitAmount
    {
        get
        {
            return this.provincialParentalInsurancePlanBenefitAmountField;
        }
        set
        {
            this.provincialParentalInsurancePlanBenefitAmountField = value;
        }
    }
}
}
