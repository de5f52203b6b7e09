namespace Jalsano.Framework
{
    /// <summary>
    /// Income-tax sections of a salary detail. The values are the SALARYSECTION ids of the
    /// database (SALARYSECTIONID of the section 16, section 10 and Chapter VI-A detail rows):
    /// 1 and 2 are section 16(ii)/(iii), 3 to 23 the Chapter VI-A sections (the same ids as the
    /// Access import's GetSalarySectionID and ChapterVIADet), 26 to 47 the section 10 exemptions
    /// (PDFSigningDAO walks 26..47) and 48, 49 the later sections. 24 and 25 are the 80D sub-rows
    /// ChapterVIADet.PreventiveHealthCheckUp and MedicalExpenditure. The numbers must not change.
    /// </summary>
    public enum ITSection
    {
        EntertainmentAllowance = 1,
        ProfessionalTax = 2,
        InvestmentLifeInsuranceSection80C = 3,
        PensionFundSection80CC = 4,
        DepositUnitAssociationSection80CCD = 5,
        MedicalInsurance80D = 6,
        DependentDisabledSection80DD = 7,
        MedicalTreatmentSection80DDB = 8,
        EducationLoanInterestSection80E = 9,
        DonationSection80G = 10,
        RentedAccommodationSection80GG = 11,
        AmountAssignedSection80QQB = 12,
        RoyaltyPaymentSection80RRB = 13,
        PhysicallyDisabledSection80U = 14,
        SubscriptionToCertainSection80CCF = 15,
        NotSectorSpecificSection80GGA = 16,
        CashContributionPoliticalParty80GGC = 17,
        SavingBankDepositTO10K80TTA = 18,
        InvestmentInAlternativeIncomeSection80CCG = 19,
        EmployeePFSection80CCD1 = 20,
        EmployerPFSection80CCD2 = 21,
        HousingLoanInterest80EE = 22,
        ContriNPSSection80CCD1B = 23,
        ExemptionU10_5 = 26,
        ExemptionU10_6 = 27,
        ExemptionU10_7 = 28,
        ExemptionU10_10 = 29,
        ExemptionU10_10A = 30,
        ExemptionU10_10AA = 31,
        ExemptionU10_10B_i = 32,
        ExemptionU10_10B_ii = 33,
        ExemptionU10_10C = 34,
        ExemptionU10_10CC = 35,
        ExemptionU10_11 = 36,
        ExemptionU10_12 = 37,
        ExemptionU10_13 = 38,
        ExemptionU10_13A = 39,
        ExemptionU10_14_i = 40,
        ExemptionU10_14_ii = 41,
        ExemptionU10_16 = 42,
        ExemptionU10_17 = 43,
        ExemptionU10_17A = 44,
        ExemptionU10_18 = 45,
        ExemptionDMDP = 46,
        ExemptionU10AllOtherTaxableU10 = 47,
        StandardDeductionSection16 = 48,
        SeniorCitizenDeposit80TTB = 49
    }
}
