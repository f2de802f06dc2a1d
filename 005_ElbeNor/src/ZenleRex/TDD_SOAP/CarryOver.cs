namespace ZenleRex.TDD_SOAP
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("CarryOver", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public class CarryOverType {
        
        private NonCapitalLossType[] nonCapitalLossesField;
        
        private CapitalGainLossType[] capitalGainLossesField;
        
        private CapitalGainDeductionType[] capitalGainDeductionsField;
        
        private TuitionEducationTextBookAmountType[] federalTuitionEducationTextBookAmountsField;
        
        private TuitionEducationTextBookAmountType[] provincialTuitionEducationTextBookAmountsField;
        
        private decimal unusedCapitalLossFromOtherYearsAmountField;
        
        private bool unusedCapitalLossFromOtherYearsAmountFieldSpecified;
        
        private string remarkField;

        
        [System.Xml.Serialization.XmlArrayItemAttribute("NonCapitalLoss", IsNullable=false)]
        public NonCapitalLossType[] NonCapitalLosses {
            get {
                return this.nonCapitalLossesField;
            }
            set {
                this.nonCapitalLossesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("CapitalGainLoss", IsNullable=false)]
        public CapitalGainLossType[] CapitalGainLosses {
            get {
                return this.capitalGainLossesField;
            }
            set {
                this.capitalGainLossesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("CapitalGainDeduction", IsNullable=false)]
        public CapitalGainDeductionType[] CapitalGainDeductions {
            get {
                return this.capitalGainDeductionsField;
            }
            set {
                this.capitalGainDeductionsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("TuitionEducationTextBookAmount", IsNullable=false)]
        public TuitionEducationTextBookAmountType[] FederalTuitionEducationTextBookAmounts {
            get {
                return this.federalTuitionEducationTextBookAmountsField;
            }
            set {
                this.federalTuitionEducationTextBookAmountsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("TuitionEducationTextBookAmount", IsNullable=false)]
        public TuitionEducationTextBookAmountType[] ProvincialTuitionEducationTextBookAmounts {
            get {
                return this.provincialTuitionEducationTextBookAmountsField;
            }
            set {
                this.provincialTuitionEducationTextBookAmountsField = value;
            }
        }

        public decimal UnusedCapitalLossFromOtherYearsAmount {
            get {
                return this.unusedCapitalLossFromOtherYearsAmountField;
            }
            set {
                this.unusedCapitalLossFromOtherYearsAmountField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnusedCapitalLossFromOtherYearsAmountSpecified {
            get {
                return this.unusedCapitalLossFromOtherYearsAmountFieldSpecified;
            }
            set {
                this.unusedCapitalLossFromOtherYearsAmountFieldSpecified = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    public class NonCapitalLossType {
        
        private string taxYearField;
        
        private decimal currentYearNonCapitalLossAmountField;
        
        private decimal priorYearNonCapitalLossAmountField;
        
        private decimal subsequentYearNonCapitalLossAmountField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="gYear")]
        public string TaxYear {
            get {
                return this.taxYearField;
            }
            set {
                this.taxYearField = value;
            }
        }

        public decimal CurrentYearNonCapitalLossAmount {
            get {
                return this.currentYearNonCapitalLossAmountField;
            }
            set {
                this.currentYearNonCapitalLossAmountField = value;
            }
        }

        public decimal PriorYearNonCapitalLossAmount {
            get {
                return this.priorYearNonCapitalLossAmountField;
            }
            set {
                this.priorYearNonCapitalLossAmountField = value;
            }
        }

        public decimal SubsequentYearNonCapitalLossAmount {
            get {
                return this.subsequentYearNonCapitalLossAmountField;
            }
            set {
                this.subsequentYearNonCapitalLossAmountField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    public class CapitalGainLossType {
        
        private string taxYearField;

        private decimal inclusionRateField;
        
        private bool inclusionRateFieldSpecified;
        
        private decimal taxableCapitalGainAmountField;
        
        private decimal unappliedNetLossAmountField;
        
        private decimal priorYearNetLossAmountField;
        
        private decimal subsequentYearNetLossAmountField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="gYear")]
        public string TaxYear {
            get {
                return this.taxYearField;
            }
            set {
                this.taxYearField = value;
            }
        }

        public decimal InclusionRate {
            get {
                return this.inclusionRateField;
            }
            set {
                this.inclusionRateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InclusionRateSpecified {
            get {
                return this.inclusionRateFieldSpecified;
            }
            set {
                this.inclusionRateFieldSpecified = value;
            }
        }

        public decimal TaxableCapitalGainAmount {
            get {
                return this.taxableCapitalGainAmountField;
            }
            set {
                this.taxableCapitalGainAmountField = value;
            }
        }

        public decimal UnappliedNetLossAmount {
            get {
                return this.unappliedNetLossAmountField;
            }
            set {
                this.unappliedNetLossAmountField = value;
            }
        }

        public decimal PriorYearNetLossAmount {
            get {
                return this.priorYearNetLossAmountField;
            }
            set {
                this.priorYearNetLossAmountField = value;
            }
        }

        public decimal SubsequentYearNetLossAmount {
            get {
                return this.subsequentYearNetLossAmountField;
            }
            set {
                this.subsequentYearNetLossAmountField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    public class CapitalGainDeductionType {
        
        private string taxYearField;
        
        private decimal capitalGainDeductionAmountField;
        
        private decimal netCapitalGainLossAmountField;
        
        private decimal netFarmPropertyDispositionAmountField;
        
        private decimal netSmallBusinessShareDispositionAmountField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="gYear")]
        public string TaxYear {
            get {
                return this.taxYearField;
            }
            set {
                this.taxYearField = value;
            }
        }

        public decimal CapitalGainDeductionAmount {
            get {
                return this.capitalGainDeductionAmountField;
            }
            set {
                this.capitalGainDeductionAmountField = value;
            }
        }

        public decimal NetCapitalGainLossAmount {
            get {
                return this.netCapitalGainLossAmountField;
            }
            set {
                this.netCapitalGainLossAmountField = value;
            }
        }

        public decimal NetFarmPropertyDispositionAmount {
            get {
                return this.netFarmPropertyDispositionAmountField;
            }
            set {
                this.netFarmPropertyDispositionAmountField = value;
            }
        }

        public decimal NetSmallBusinessShareDispositionAmount {
            get {
                return this.netSmallBusinessShareDispositionAmountField;
            }
            set {
                this.netSmallBusinessShareDispositionAmountField = value;
            }
        }
    }
}
