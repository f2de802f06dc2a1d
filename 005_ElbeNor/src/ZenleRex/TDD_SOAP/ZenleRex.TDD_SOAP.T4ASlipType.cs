namespace ZenleRex.TDD_SOAP {
    using System.Xml.Serialization;


    ///<remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0")]
    [System.Xml.Serialization.XmlRootAttribute("T4ASlip", Namespace="http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0", IsNullable=false)]
    public partial class T4ASlipType {
        
        private string taxYearField;
        
        private SlipVersionDescriptionType slipVersionDescriptionField;
        
        private NameType payerNameField;

        private T4ASlipTypePensionSuperannuationPaymentAmount pensionSuperannuationPaymentAmountField;

        private T4ASlipTypeLumpSumPaymentAmount lumpSumPaymentAmountField;

        private T4ASlipTypeSelfEmploymentCommissionIncomeAmount selfEmploymentCommissionIncomeAmountField;

        private T4ASlipTypeIncomeTaxDeductedAmount incomeTaxDeductedAmountField;

        private T4ASlipTypeAnnuityIncomeAmount annuityIncomeAmountField;

        private T4ASlipTypeServiceFeeIncomeAmount serviceFeeIncomeAmountField;

        private T4ASlipTypeEmployerSponsoredPensionRecipientNumber employerSponsoredPensionRecipientNumberField;

        private T4ASlipTypeEligibleRetirementAllowanceAmount eligibleRetirementAllowanceAmountField;

        private T4ASlipTypeNonEligibleRetirementAllowanceAmount nonEligibleRetirementAllowanceAmountField;

        private T4ASlipTypeOtherIncomeAmount otherIncomeAmountField;

        private T4ASlipTypePatronageAllocationIncomeAmount patronageAllocationIncomeAmountField;

        private T4ASlipTypePastServicePensionPlanContributionAmount pastServicePensionPlanContributionAmountField;

        private T4ASlipTypePensionAdjustmentAmount pensionAdjustmentAmountField;

        private T4ASlipTypeEmployerSponsoredPlanRegistrationNumber employerSponsoredPlanRegistrationNumberField;

        private T4ASlipTypeRESPAccumulatedIncomePaymentAmount rESPAccumulatedIncomePaymentAmountField;

        private T4ASlipTypeRESPEducationalAssistancePaymentAmount rESPEducationalAssistancePaymentAmountField;
        
        private T4ASlipTypeCharitableDonationAmount charitableDonationAmountField;

        private T4ASlipTypeNonResidentLumpSumTransferredAmount nonResidentLumpSumTransferredAmountField;

        private T4ASlipTypeResearchGrantAmount researchGrantAmountField;

        private T4ASlipTypeScholarshipBursaryIncomeAmount scholarshipBursaryIncomeAmountField;

        private T4ASlipTypeDeathBenefitAmount deathBenefitAmountField;

        private T4ASlipTypeWageLossReplacementPlanPaymentAmount wageLossReplacementPlanPaymentAmountField;

        private T4ASlipTypeEligibleRegisteredPensionPlanLumpSumPaymentAmount eligibleRegisteredPensionPlanLumpSumPaymentAmountField;

        private T4ASlipTypeUnregisteredPensionPlanBenefitAmount unregisteredPensionPlanBenefitAmountField;

        private T4ASlipTypePriorAccruedPensionLumpSumPaymentAmount priorAccruedPensionLumpSumPaymentAmountField;

        private T4ASlipTypeIncomeAveragingAnnuityContractPaymentAmount incomeAveragingAnnuityContractPaymentAmountField;

        private T4ASlipTypeDeferredProfitSharingPlanInstalmentAnnuityAmount deferredProfitSharingPlanInstalmentAnnuityAmountField;

        private T4ASlipTypeMedicalTravelAssistanceAmount medicalTravelAssistanceAmountField;

        private T4ASlipTypeShareholderLoanBenefitAmount shareholderLoanBenefitAmountField;

        private T4ASlipTypeMedicalInsurancePremiumBenefitAmount medicalInsurancePremiumBenefitAmountField;

        private T4ASlipTypeGroupTermLifeInsuranceBenefitAmount groupTermLifeInsuranceBenefitAmountField;

        private T4ASlipTypeNonSubscriberRESPAccumulatedIncomePaymentAmount nonSubscriberRESPAccumulatedIncomePaymentAmountField;

        private T4ASlipTypeRevokedDeferredProfitSharingPlanPaymentAmount revokedDeferredProfitSharingPlanPaymentAmountField;

        private T4ASlipTypeSpecialWorkSiteBoardLodgingBenefitAmount specialWorkSiteBoardLodgingBenefitAmountField;

        private T4ASlipTypePensionSuperannuationDisabilityBenefitAmount pensionSuperannuationDisabilityBenefitAmountField;

        private T4ASlipTypePriorPastServiceRegisteredPensionPlanContributorAmount priorPastServiceRegisteredPensionPlanContributorAmountField;

        private T4ASlipTypeVeteranBenefitAmount veteranBenefitAmountField;

        private T4ASlipTypeAgriculturalTaxDeferredPatronageDividendAmount agriculturalTaxDeferredPatronageDividendAmountField;

        private T4ASlipTypeApprenticeshipIncentiveCompletionGrantAmount apprenticeshipIncentiveCompletionGrantAmountField;

        private T4ASlipTypeRegisteredDisabilitySavingsPlanPaymentAmount registeredDisabilitySavingsPlanPaymentAmountField;

        private T4ASlipTypeWageEarnerProtectionProgramPaymentAmount wageEarnerProtectionProgramPaymentAmountField;

        private T4ASlipTypeVariablePensionBenefitAmount variablePensionBenefitAmountField;

        private T4ASlipTypeTaxableTaxFreeSavingsAccountPaymentAmount taxableTaxFreeSavingsAccountPaymentAmountField;

        private T4ASlipTypeRecipientPaidPrivateHealthServicePlanPremiumAmount recipientPaidPrivateHealthServicePlanPremiumAmountField;

        private T4ASlipTypeParentOfMurderedMissingChildIncomeSupportAmount parentOfMurderedMissingChildIncomeSupportAmountField;

        private T4ASlipTypeIndianTaxExemptEligibleRetiringAllowanceAmount indianTaxExemptEligibleRetiringAllowanceAmountField;

        private T4ASlipTypeIndianTaxExemptNonEligibleRetiringAllowanceAmount indianTaxExemptNonEligibleRetiringAllowanceAmountField;

        private T4ASlipTypeIndianTaxExemptOtherIncomeAmount indianTaxExemptOtherIncomeAmountField;

        private T4ASlipTypeIndianTaxExemptPensionSuperannuationPaymentAmount indianTaxExemptPensionSuperannuationPaymentAmountField;

        private T4ASlipTypeIndianTaxExemptLumpSumIncomeAmount indianTaxExemptLumpSumIncomeAmountField;

        private T4ASlipTypeLabourAdjustmentBenefitActAppropriationActPaymentAmount labourAdjustmentBenefitActAppropriationActPaymentAmountField;

        private T4ASlipTypeSupplementaryUnemploymentBenefitPlanPaymentAmount supplementaryUnemploymentBenefitPlanPaymentAmountField;

        private T4ASlipTypeEmploymentCashAwardPrizeAmount employmentCashAwardPrizeAmountField;

        private T4ASlipTypeBankruptcyWageSettlementPaymentAmount bankruptcyWageSettlementPaymentAmountField;

        private T4ASlipTypeNonEligibleLumpSumPaymentAmount nonEligibleLumpSumPaymentAmountField;

        private T4ASlipTypePriorPastServiceRegisteredPensionPlanNonContributorAmount priorPastServiceRegisteredPensionPlanNonContributorAmountField;

        private T4ASlipTypeNonEligibleDeferreProfitSharingPlanLumpSumPaymentAmount nonEligibleDeferreProfitSharingPlanLumpSumPaymentAmountField;

        private T4ASlipTypeUnregisteredPensionPlanLumpSumPaymentAmount unregisteredPensionPlanLumpSumPaymentAmountField;

        private T4ASlipTypePooledRegisteredPensionPlanTaxableIncomePaymentAmount pooledRegisteredPensionPlanTaxableIncomePaymentAmountField;

        private T4ASlipTypePooledRegisteredPensionPlanTaxExemptIncomePaymentAmount pooledRegisteredPensionPlanTaxExemptIncomePaymentAmountField;

        private T4ASlipTypeAdultBasicEducationTuitionAssistanceAmount adultBasicEducationTuitionAssistanceAmountField;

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
        public T4ASlipTypePensionSuperannuationPaymentAmount PensionSuperannuationPaymentAmount {
            get {
                return this.pensionSuperannuationPaymentAmountField;
            }
            set {
                this.pensionSuperannuationPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeLumpSumPaymentAmount LumpSumPaymentAmount {
            get {
                return this.lumpSumPaymentAmountField;
            }
            set {
                this.lumpSumPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeSelfEmploymentCommissionIncomeAmount SelfEmploymentCommissionIncomeAmount {
            get {
                return this.selfEmploymentCommissionIncomeAmountField;
            }
            set {
                this.selfEmploymentCommissionIncomeAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeIncomeTaxDeductedAmount IncomeTaxDeductedAmount {
            get {
                return this.incomeTaxDeductedAmountField;
            }
            set {
                this.incomeTaxDeductedAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeAnnuityIncomeAmount AnnuityIncomeAmount {
            get {
                return this.annuityIncomeAmountField;
            }
            set {
                this.annuityIncomeAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeServiceFeeIncomeAmount ServiceFeeIncomeAmount {
            get {
                return this.serviceFeeIncomeAmountField;
            }
            set {
                this.serviceFeeIncomeAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeEmployerSponsoredPensionRecipientNumber EmployerSponsoredPensionRecipientNumber {
            get {
                return this.employerSponsoredPensionRecipientNumberField;
            }
            set {
                this.employerSponsoredPensionRecipientNumberField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeEligibleRetirementAllowanceAmount EligibleRetirementAllowanceAmount {
            get {
                return this.eligibleRetirementAllowanceAmountField;
            }
            set {
                this.eligibleRetirementAllowanceAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeNonEligibleRetirementAllowanceAmount NonEligibleRetirementAllowanceAmount {
            get {
                return this.nonEligibleRetirementAllowanceAmountField;
            }
            set {
                this.nonEligibleRetirementAllowanceAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeOtherIncomeAmount OtherIncomeAmount {
            get {
                return this.otherIncomeAmountField;
            }
            set {
                this.otherIncomeAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypePatronageAllocationIncomeAmount PatronageAllocationIncomeAmount {
            get {
                return this.patronageAllocationIncomeAmountField;
            }
            set {
                this.patronageAllocationIncomeAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypePastServicePensionPlanContributionAmount PastServicePensionPlanContributionAmount {
            get {
                return this.pastServicePensionPlanContributionAmountField;
            }
            set {
                this.pastServicePensionPlanContributionAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypePensionAdjustmentAmount PensionAdjustmentAmount {
            get {
                return this.pensionAdjustmentAmountField;
            }
            set {
                this.pensionAdjustmentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeEmployerSponsoredPlanRegistrationNumber EmployerSponsoredPlanRegistrationNumber {
            get {
                return this.employerSponsoredPlanRegistrationNumberField;
            }
            set {
                this.employerSponsoredPlanRegistrationNumberField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeRESPAccumulatedIncomePaymentAmount RESPAccumulatedIncomePaymentAmount {
            get {
                return this.rESPAccumulatedIncomePaymentAmountField;
            }
            set {
                this.rESPAccumulatedIncomePaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeRESPEducationalAssistancePaymentAmount RESPEducationalAssistancePaymentAmount {
            get {
                return this.rESPEducationalAssistancePaymentAmountField;
            }
            set {
                this.rESPEducationalAssistancePaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeCharitableDonationAmount CharitableDonationAmount {
            get {
                return this.charitableDonationAmountField;
            }
            set {
                this.charitableDonationAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeNonResidentLumpSumTransferredAmount NonResidentLumpSumTransferredAmount {
            get {
                return this.nonResidentLumpSumTransferredAmountField;
            }
            set {
                this.nonResidentLumpSumTransferredAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeResearchGrantAmount ResearchGrantAmount {
            get {
                return this.researchGrantAmountField;
            }
            set {
                this.researchGrantAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeScholarshipBursaryIncomeAmount ScholarshipBursaryIncomeAmount {
            get {
                return this.scholarshipBursaryIncomeAmountField;
            }
            set {
                this.scholarshipBursaryIncomeAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeDeathBenefitAmount DeathBenefitAmount {
            get {
                return this.deathBenefitAmountField;
            }
            set {
                this.deathBenefitAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeWageLossReplacementPlanPaymentAmount WageLossReplacementPlanPaymentAmount {
            get {
                return this.wageLossReplacementPlanPaymentAmountField;
            }
            set {
                this.wageLossReplacementPlanPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeEligibleRegisteredPensionPlanLumpSumPaymentAmount EligibleRegisteredPensionPlanLumpSumPaymentAmount {
            get {
                return this.eligibleRegisteredPensionPlanLumpSumPaymentAmountField;
            }
            set {
                this.eligibleRegisteredPensionPlanLumpSumPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeUnregisteredPensionPlanBenefitAmount UnregisteredPensionPlanBenefitAmount {
            get {
                return this.unregisteredPensionPlanBenefitAmountField;
            }
            set {
                this.unregisteredPensionPlanBenefitAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypePriorAccruedPensionLumpSumPaymentAmount PriorAccruedPensionLumpSumPaymentAmount {
            get {
                return this.priorAccruedPensionLumpSumPaymentAmountField;
            }
            set {
                this.priorAccruedPensionLumpSumPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeIncomeAveragingAnnuityContractPaymentAmount IncomeAveragingAnnuityContractPaymentAmount {
            get {
                return this.incomeAveragingAnnuityContractPaymentAmountField;
            }
            set {
                this.incomeAveragingAnnuityContractPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeDeferredProfitSharingPlanInstalmentAnnuityAmount DeferredProfitSharingPlanInstalmentAnnuityAmount {
            get {
                return this.deferredProfitSharingPlanInstalmentAnnuityAmountField;
            }
            set {
                this.deferredProfitSharingPlanInstalmentAnnuityAmountField = value;
            }
        }
        
        /// <remarks/>
        public T4ASlipTypeMedicalTravelAssistanceAmount MedicalTravelAssistanceAmount {
            get {
                return this.medicalTravelAssistanceAmountField;
            }
            set {
                this.medicalTravelAssistanceAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeShareholderLoanBenefitAmount ShareholderLoanBenefitAmount {
            get {
                return this.shareholderLoanBenefitAmountField;
            }
            set {
                this.shareholderLoanBenefitAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeMedicalInsurancePremiumBenefitAmount MedicalInsurancePremiumBenefitAmount {
            get {
                return this.medicalInsurancePremiumBenefitAmountField;
            }
            set {
                this.medicalInsurancePremiumBenefitAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeGroupTermLifeInsuranceBenefitAmount GroupTermLifeInsuranceBenefitAmount {
            get {
                return this.groupTermLifeInsuranceBenefitAmountField;
            }
            set {
                this.groupTermLifeInsuranceBenefitAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeNonSubscriberRESPAccumulatedIncomePaymentAmount NonSubscriberRESPAccumulatedIncomePaymentAmount {
            get {
                return this.nonSubscriberRESPAccumulatedIncomePaymentAmountField;
            }
            set {
                this.nonSubscriberRESPAccumulatedIncomePaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeRevokedDeferredProfitSharingPlanPaymentAmount RevokedDeferredProfitSharingPlanPaymentAmount {
            get {
                return this.revokedDeferredProfitSharingPlanPaymentAmountField;
            }
            set {
                this.revokedDeferredProfitSharingPlanPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeSpecialWorkSiteBoardLodgingBenefitAmount SpecialWorkSiteBoardLodgingBenefitAmount {
            get {
                return this.specialWorkSiteBoardLodgingBenefitAmountField;
            }
            set {
                this.specialWorkSiteBoardLodgingBenefitAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypePensionSuperannuationDisabilityBenefitAmount PensionSuperannuationDisabilityBenefitAmount {
            get {
                return this.pensionSuperannuationDisabilityBenefitAmountField;
            }
            set {
                this.pensionSuperannuationDisabilityBenefitAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypePriorPastServiceRegisteredPensionPlanContributorAmount PriorPastServiceRegisteredPensionPlanContributorAmount {
            get {
                return this.priorPastServiceRegisteredPensionPlanContributorAmountField;
            }
            set {
                this.priorPastServiceRegisteredPensionPlanContributorAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeVeteranBenefitAmount VeteranBenefitAmount {
            get {
                return this.veteranBenefitAmountField;
            }
            set {
                this.veteranBenefitAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeAgriculturalTaxDeferredPatronageDividendAmount AgriculturalTaxDeferredPatronageDividendAmount {
            get {
                return this.agriculturalTaxDeferredPatronageDividendAmountField;
            }
            set {
                this.agriculturalTaxDeferredPatronageDividendAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeApprenticeshipIncentiveCompletionGrantAmount ApprenticeshipIncentiveCompletionGrantAmount {
            get {
                return this.apprenticeshipIncentiveCompletionGrantAmountField;
            }
            set {
                this.apprenticeshipIncentiveCompletionGrantAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeRegisteredDisabilitySavingsPlanPaymentAmount RegisteredDisabilitySavingsPlanPaymentAmount {
            get {
                return this.registeredDisabilitySavingsPlanPaymentAmountField;
            }
            set {
                this.registeredDisabilitySavingsPlanPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeWageEarnerProtectionProgramPaymentAmount WageEarnerProtectionProgramPaymentAmount {
            get {
                return this.wageEarnerProtectionProgramPaymentAmountField;
            }
            set {
                this.wageEarnerProtectionProgramPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeVariablePensionBenefitAmount VariablePensionBenefitAmount {
            get {
                return this.variablePensionBenefitAmountField;
            }
            set {
                this.variablePensionBenefitAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeTaxableTaxFreeSavingsAccountPaymentAmount TaxableTaxFreeSavingsAccountPaymentAmount {
            get {
                return this.taxableTaxFreeSavingsAccountPaymentAmountField;
            }
            set {
                this.taxableTaxFreeSavingsAccountPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeRecipientPaidPrivateHealthServicePlanPremiumAmount RecipientPaidPrivateHealthServicePlanPremiumAmount {
            get {
                return this.recipientPaidPrivateHealthServicePlanPremiumAmountField;
            }
            set {
                this.recipientPaidPrivateHealthServicePlanPremiumAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeParentOfMurderedMissingChildIncomeSupportAmount ParentOfMurderedMissingChildIncomeSupportAmount {
            get {
                return this.parentOfMurderedMissingChildIncomeSupportAmountField;
            }
            set {
                this.parentOfMurderedMissingChildIncomeSupportAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeIndianTaxExemptEligibleRetiringAllowanceAmount IndianTaxExemptEligibleRetiringAllowanceAmount {
            get {
                return this.indianTaxExemptEligibleRetiringAllowanceAmountField;
            }
            set {
                this.indianTaxExemptEligibleRetiringAllowanceAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeIndianTaxExemptNonEligibleRetiringAllowanceAmount IndianTaxExemptNonEligibleRetiringAllowanceAmount {
            get {
                return this.indianTaxExemptNonEligibleRetiringAllowanceAmountField;
            }
            set {
                this.indianTaxExemptNonEligibleRetiringAllowanceAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeIndianTaxExemptOtherIncomeAmount IndianTaxExemptOtherIncomeAmount {
            get {
                return this.indianTaxExemptOtherIncomeAmountField;
            }
            set {
                this.indianTaxExemptOtherIncomeAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeIndianTaxExemptPensionSuperannuationPaymentAmount IndianTaxExemptPensionSuperannuationPaymentAmount {
            get {
                return this.indianTaxExemptPensionSuperannuationPaymentAmountField;
            }
            set {
                this.indianTaxExemptPensionSuperannuationPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeIndianTaxExemptLumpSumIncomeAmount IndianTaxExemptLumpSumIncomeAmount {
            get {
                return this.indianTaxExemptLumpSumIncomeAmountField;
            }
            set {
                this.indianTaxExemptLumpSumIncomeAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeLabourAdjustmentBenefitActAppropriationActPaymentAmount LabourAdjustmentBenefitActAppropriationActPaymentAmount {
            get {
                return this.labourAdjustmentBenefitActAppropriationActPaymentAmountField;
            }
            set {
                this.labourAdjustmentBenefitActAppropriationActPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeSupplementaryUnemploymentBenefitPlanPaymentAmount SupplementaryUnemploymentBenefitPlanPaymentAmount {
            get {
                return this.supplementaryUnemploymentBenefitPlanPaymentAmountField;
            }
            set {
                this.supplementaryUnemploymentBenefitPlanPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeEmploymentCashAwardPrizeAmount EmploymentCashAwardPrizeAmount {
            get {
                return this.employmentCashAwardPrizeAmountField;
            }
            set {
                this.employmentCashAwardPrizeAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeBankruptcyWageSettlementPaymentAmount BankruptcyWageSettlementPaymentAmount {
            get {
                return this.bankruptcyWageSettlementPaymentAmountField;
            }
            set {
                this.bankruptcyWageSettlementPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeNonEligibleLumpSumPaymentAmount NonEligibleLumpSumPaymentAmount {
            get {
                return this.nonEligibleLumpSumPaymentAmountField;
            }
            set {
                this.nonEligibleLumpSumPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypePriorPastServiceRegisteredPensionPlanNonContributorAmount PriorPastServiceRegisteredPensionPlanNonContributorAmount {
            get {
                return this.priorPastServiceRegisteredPensionPlanNonContributorAmountField;
            }
            set {
                this.priorPastServiceRegisteredPensionPlanNonContributorAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeNonEligibleDeferreProfitSharingPlanLumpSumPaymentAmount NonEligibleDeferreProfitSharingPlanLumpSumPaymentAmount {
            get {
                return this.nonEligibleDeferreProfitSharingPlanLumpSumPaymentAmountField;
            }
            set {
                this.nonEligibleDeferreProfitSharingPlanLumpSumPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeUnregisteredPensionPlanLumpSumPaymentAmount UnregisteredPensionPlanLumpSumPaymentAmount {
            get {
                return this.unregisteredPensionPlanLumpSumPaymentAmountField;
            }
            set {
                this.unregisteredPensionPlanLumpSumPaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypePooledRegisteredPensionPlanTaxableIncomePaymentAmount PooledRegisteredPensionPlanTaxableIncomePaymentAmount {
            get {
                return this.pooledRegisteredPensionPlanTaxableIncomePaymentAmountField;
            }
            set {
                this.pooledRegisteredPensionPlanTaxableIncomePaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypePooledRegisteredPensionPlanTaxExemptIncomePaymentAmount PooledRegisteredPensionPlanTaxExemptIncomePaymentAmount {
            get {
                return this.pooledRegisteredPensionPlanTaxExemptIncomePaymentAmountField;
            }
            set {
                this.pooledRegisteredPensionPlanTaxExemptIncomePaymentAmountField = value;
            }
        }

        /// <remarks/>
        public T4ASlipTypeAdultBasicEducationTuitionAssistanceAmount AdultBasicEducationTuitionAssistanceAmount {
            get {
                return this.adultBasicEducationTuitionAssistanceAmountField;
            }
            set {
                this.adultBasicEducationTuitionAssistanceAmountField = value;
            }
        }
    }
}
