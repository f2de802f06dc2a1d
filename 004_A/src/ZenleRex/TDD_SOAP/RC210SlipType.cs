using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace ZenleRex.TDD_SOAP
{
    [Serializable]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    [XmlType(Namespace = "http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
public class RC210SlipType
{
    private string taxYearField;

    private SlipVersionDescriptionType slipVersionDescriptionField;

    private RC210SlipTypeWorkingIncomeTaxBenefitAdvancePaymentAmount workingIncomeTaxBenefitAdvancePaymentAmountField;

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

    public RC210SlipTypeWorkingIncomeTaxBenefitAdvancePaymentAmount WorkingIncomeTaxBenefitAdvancePaymentAmount
    {
        get
        {
            return this.workingIncomeTaxBenefitAdvancePaymentAmountField;
        }
        set
        {
            this.workingIncomeTaxBenefitAdvancePaymentAmountField = value;
        }
    }
}
}
