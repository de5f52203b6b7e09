/*
 * Shared enumerations of status codes, payment and tax choices, correction kinds, and field
 * layouts. Many members carry a HumanReadable string from Jalsano.Framework.Utils, which is why
 * that namespace is imported. Values are set explicitly and often have gaps, so code that converts
 * ints to these enums must use these exact numbers rather than declaration order. Several enums
 * have no member at 0, so default(T) or an uninitialised field holds a value that matches none of
 * their names. The Fields enums number their members from 0 with no gaps.
 */
using Jalsano.Framework.Utils;

namespace Jalsano.Framework
{
    /// <summary>
    /// Clients are numbered 1 to 9 and None is 10, not 0, so default(Client) is 0 and is not None.
    /// </summary>
    public enum Client
    {
        MelbeRia = 1,
        WelbeRia = 2,
        WelviTro = 3,
        LORVIBEX = 4,
        ElviZa= 5,
        JalnoTra= 6,
        RalreTia = 7,
        QualaZo =8,
        ForestDept =9,
        None = 10
    }
    /// <summary>
    /// Member names are lower case, so ToString() yields "jpg" or "pdf" as written.
    /// </summary>
    public enum ContentTypeFile
    {
        jpg = 1,
        pdf = 2
    }
    /// <summary>
    /// Values run 1 to 12 with no gaps and no member at 0.
    /// </summary>
    public enum CorrectionStatus
    {
        Insert = 1,
        Update = 2,
        PANUpdate = 3,
        Delete = 4,
        Add =5,
        Cancellation = 6,
        Existing = 7,
        M = 8,
        C = 9,
        ChallanToBeCreated = 10,
        ChallanSerialNoModified = 11,
        AmountMatched = 12
    }
    /// <summary>
    /// Uses the same numbers as CorrectionStatus for the names it shares and skips 3. Casting
    /// between the two enums through int therefore keeps Insert, Update, Delete, Add and
    /// Cancellation aligned.
    /// </summary>
    public enum CorrectionStatusF24G
    {
        Insert = 1,
        Update = 2,
        Delete = 4,
        Add = 5,
        Cancellation = 6
    }
    /// <summary>
    /// Select = 0 is the default and the label for an unchosen entry. The other values are list
    /// positions; the parenthesised numbers in the labels differ from them, so AdvanceTax is 1
    /// while its label begins "(100)".
    /// </summary>
    public enum CustomerPaymentType280
    {
        [HumanReadable("Select")]
        Select = 0,
        [HumanReadable("(100)ADVANCE TAX")]
        AdvanceTax =1,
        [HumanReadable("(102)SURTAX")]
        Surtax =2,
        [HumanReadable("(106)TAX ON DISTRIBUTED PROFITS")]
        DistributedProfitsTax =3,
        [HumanReadable("(107)TAX ON DISTRIBUTED INCOME")]
        DistibutedIncomeTax = 4,
        [HumanReadable("(300)SELF ASSESSMENT TAX")]
        SelfAssesmentTax =5, 
        [HumanReadable("(400)TAX ON REGULAR ASSESSMENT")]
        RegularAssesmentTax =6
    }
    /// <summary>
    /// Same pattern as CustomerPaymentType280: Select at 0, and labels carry their own bracketed
    /// codes independent of the member values.
    /// </summary>
    public enum CustomerPaymentType281
    {
        [HumanReadable("Select")]
        Select = 0,
        [HumanReadable("(200)TDS/TCS Payable by Taxpayer")]
        TDSTCSPayableByTaxPayer =1,
        [HumanReadable("(400)TDS/TCS Regular Assessment (Raised by I.T. Deptt.)")]
        TDSTCSRegularAssesment =2
    }
    /// <summary>
    /// Shares names with CustomerPaymentType280 but not values: SelfAssesmentTax is 2 here and 5
    /// there, so the two enums cannot be cast into each other.
    /// </summary>
    public enum CustomerPaymentType282
    {
        [HumanReadable("Select")]
        Select = 0,
        [HumanReadable("(100)ADVANCE TAX")]
        AdvanceTax =1,        
        [HumanReadable("(300)SELF ASSESSMENT TAX")]
        SelfAssesmentTax =2,
        [HumanReadable("(400)TAX ON REGULAR ASSESSMENT")]
        RegularAssesmentTax =3,
        [HumanReadable("(800)COMMODITIES TRANSACTION TAX")]
        CommoditiesTransactionTax = 4
    }
    /// <summary>
    /// Select at 0 followed by two labelled choices; the four-digit codes exist only in the label
    /// text.
    /// </summary>
    public enum CustomerTaxApplicable280
    {
        [HumanReadable("Select")]      
        Select = 0,
        [HumanReadable("(0020)INCOME-TAX ON COMPANIES(CORPORATION TAX)")]     
        CompaniesIncomeTax = 1,
        [HumanReadable("(0021)INCOME-TAX (OTHER THAN COMPANIES)")]
        OtherThanCompanies =2
       
    }
    /// <summary>
    /// Same numbering as CustomerTaxApplicable280: Select 0, then 1 and 2, with different labels.
    /// </summary>
    public enum CustomerTaxApplicable281
    {
        [HumanReadable("Select")]
        Select = 0,
        [HumanReadable("(0020)COMPANY DEDUCTEES")]       
        CompanyDeductees = 1,
        [HumanReadable("(0021)NON-COMPANY DEDUCTEES")]
        NonCompanyDeductees = 2      
    }
    /// <summary>
    /// Values 1 to 7 follow declaration order, but the codes in the labels do not (HotelTax's label
    /// shows a lower code than EstateDuty's).
    /// </summary>
    public enum CustomerTaxApplicable282
    {
        [HumanReadable("Select")]
        Select =0,
        [HumanReadable("(0031)ESTATE DUTY")] 
        EstateDuty=1, 
        [HumanReadable("(0032)WEALTH TAX")]
        WealthTax =2,
        [HumanReadable("(0033)GIFT TAX")]
        GiftTax =3,
        [HumanReadable("(0034)SECURITIES TRANSACTION TAX")]
        SecuritiesTax =4,
        [HumanReadable("(0023)HOTEL RECIEPTS TAX")]
        HotelTax =5,
        [HumanReadable("(0024)INTEREST TAX")]
        InterestTax =6,
        [HumanReadable("(0028)EXPENDITURE/OTHER TAX")]
        OtherTax =7
    }
    /// <summary>
    /// Labels repeat the member names exactly; numbering starts at 1 with no Select member, so 0 is
    /// not defined here.
    /// </summary>
    public enum CustomerTypeOfPayment
    {
        [HumanReadable("IncomeTax")]
        IncomeTax =1,
        [HumanReadable("TDS")]
        TDS =2,
        [HumanReadable("SecuritiesTransactionTax")]
        SecuritiesTransactionTax =3,
        [HumanReadable("WealthTax")]
        WealthTax =4,
        [HumanReadable("GiftTax")]
        GiftTax =5,
        [HumanReadable("EstateDuty")]
        EstateDuty =6,
        [HumanReadable("InterestTax")]
        InterestTax =7,
        [HumanReadable("HotelReceiptsTax")]
        HotelReceiptsTax =8,
        [HumanReadable("ExpenditureorOtherTax")]
        ExpenditureorOtherTax =9,
        [HumanReadable("FringeBenefitsTax")]
        FringeBenefitsTax =10,
        [HumanReadable("BankingTransactionTax")]
        BankingTransactionTax =11
    }
    /// <summary>
    /// NoChange is 0, so an unset value of this enum reads as NoChange.
    /// </summary>
    public enum DeductorCorrectionType
    {
        NoChange = 0,
        OtherDetails = 1,
        TANUpdate = 2,
    }
    /// <summary>
    /// Values 1 to 6 with labels that spell out the names.
    /// </summary>
    public enum DefaultTypeShortDed
    {
        [HumanReadable("Pending")]
        Pending =1,
        [HumanReadable("Ignore")]
        Ignore =2,     
        [HumanReadable("New Challan on Interest Amount")]
        NewChallanonInterestAmount =3,
        [HumanReadable("Deduction Update")]
        DeductionUpdate = 4,
        [HumanReadable("PAN Update")]
        PANUpdate =5,
        [HumanReadable("Delete")]
        Delete = 6
    }
    /// <summary>
    /// Shares values 1 to 3 with DefaultTypeShortDed, but its DeductionUpdate is 7 and is labelled
    /// "Challan Update". Casting it to DefaultTypeShortDed gives an undefined value.
    /// </summary>
    public enum DefaultTypeShortOthers
    {
        [HumanReadable("Pending")]
        Pending =1,
        [HumanReadable("Ignore")]
        Ignore =2,   
        [HumanReadable("New Challan on Interest Amount")]
        NewChallanonInterestAmount =3,
        [HumanReadable("Challan Update")]
        DeductionUpdate = 7
    }
    /// <summary>
    /// Values 1 to 4 with no member at 0.
    /// </summary>
    public enum EntryType
    {
        ManualEntry = 1,
        FVUTDSImport = 2,
        ExcelImport = 3,
        FinacleImport = 4,
        
    }
    /// <summary>
    /// Values 1 to 29 run in declaration order. PayeeAddress1's label is a single space, so a
    /// displayed label is blank for that entry.
    /// </summary>
    public enum DirectTaxPDF
    {
        [HumanReadable("Bank Name")]
        BankName = 1,
        [HumanReadable("Bank Ref No/Reference No")]
        BankRefNo = 2,
        [HumanReadable("Challan No.")]
        ChallanNo = 3,
        [HumanReadable("Major Head")]
        MajorHead = 4, 
        [HumanReadable("Minor Head")]
        MinorHead = 5,
        [HumanReadable("Nature Of Payment")]
        NatureOfPayment = 6, 
        [HumanReadable("Assessment Year")]
        AssessmentYear = 7, 
        [HumanReadable("Financial Year")]
        FinancialYear = 8, 
        [HumanReadable("Request Date & Time")]
        RequestDateTime = 9, 
        [HumanReadable("Executed Date & Time")]
        ExecutedDateTime = 10, 
        [HumanReadable("TAN")]
        TAN = 11, 
        [HumanReadable("PAN")]
        PAN = 12, 
        [HumanReadable("Payee Name")]
        PayeeName = 13,
        [HumanReadable("Payee Address")]
        PayeeAddress = 14, 
        [HumanReadable(" ")]
        PayeeAddress1 = 15,  
        [HumanReadable("Payee City")]
        PayeeCity = 16, 
        [HumanReadable("State - PinCode")]
        StatePinCode = 17, 
        [HumanReadable("Tax (Rs.)")]
        Tax = 18, 
        [HumanReadable("Surcharge (Rs.)")]
        Surcharge = 19, 
        [HumanReadable("Education cess (Rs.)")]
        EducationCess = 20, 
        [HumanReadable("Interest (Rs.)")]
        Interest = 21, 
        [HumanReadable("Penalty (Rs.)")]
        Penalty = 22,
        [HumanReadable("Others (Rs.)")]
        Others = 23, 
        [HumanReadable("TDS Late Filing Fee (Rs.)")]
        LateFillingFee = 24, 
        [HumanReadable("Total Amount (Rs.)")]
        TotalAmount = 25, 
        [HumanReadable("Penalty Section")]
        PenaltySection = 26, 
        [HumanReadable("Total in Words")]
        TotalInWords = 27, 
        [HumanReadable("CIN")]
        CIN = 28,
        [HumanReadable("CIN - Details")]
        CINDetails = 29
    }
    /// <summary>
    /// C1 to C5 take 1 to 5, C9 takes 9, and 6 to 8 are unused; the remaining members continue from
    /// 10 to 21.
    /// </summary>
    public enum CorrectionType
    {
        C1 = 1,
        C2 = 2,
        C3 = 3,
        C4 = 4,
        C5 = 5,
        C9 = 9,
        Y = 10,
        ReplaceAll = 11,
        ChallanAmount = 12,
        Misc = 13,
        ChallanNumberBSRDateDeducteeAmount = 14,
        ReplaceAllWithChallanDemandNotFound = 15,
        DeducteePANDetails = 16,
        DeducteeDeductionDetails = 17,
        Challan = 18,
        ReportGeneration = 19,
        S = 20,
        D = 21,


    }
    /// <summary>
    /// Each value equals the number in its label, so casting the int 281 gives ITNS281.
    /// </summary>
    public enum ChallanTypes
    {
        [HumanReadable("ITNS 280")]
        ITNS280 = 280,
        [HumanReadable("ITNS 281")]
        ITNS281 = 281,
        [HumanReadable("ITNS 282")]
        ITNS282 = 282,
        [HumanReadable("ITNS 283")]
        ITNS283 = 283
    }
    /// <summary>
    /// Values 1 to 4 in declaration order.
    /// </summary>
    public enum CertificateNumberBasis
    {
        [HumanReadable("Yearly")]
        Yearly = 1,
        [HumanReadable("Quarterly")]
        Quarterly = 2,
        [HumanReadable("Monthly")]
        Monthly = 3,
        [HumanReadable("Different No.")]
        DifferentNo = 4
    }
    /// <summary>
    /// Values are not in declaration order; Total is 0 and therefore the default. Labels contain
    /// HTML markup (&lt;b&gt; tags and &amp;nbsp; padding), so they display as intended only where
    /// HTML is rendered. Self1 (61) and Self (201), and Parents1 (62) and Parents (202), have
    /// near-identical or identical labels, so only the value tells them apart.
    /// </summary>
    public enum ChapterVIADet
    {
        [HumanReadable("Deduction in respect of Investments / Savings <b>[80C]</b>")]
        DeductioninrespectofInvestmentsSavings = 3,
        [HumanReadable("Contribution to Specified Pension Fund <b>[80CCC]</b>")]
        ContributiontoSpecifiedPensionFund = 4,
        [HumanReadable("Contribution to Pension Fund by employee <b>[80CCD]</b>")]
        ContributiontoPensionFundbyemployee = 5,
        [HumanReadable("Total (80C + 80CCC + 80CCD(1))  <b>[80CCE]</b>")]
        Total = 0,
        [HumanReadable("National Pension Scheme  <b>[80CCD(1B)]</b>")]
        NationalPensionScheme = 23,
        [HumanReadable("Investments made under Equity Savings Scheme <b>[80CCG]</b>")]
        InvestmentsmadeunderEquitySavingsScheme = 19,
        [HumanReadable("Medical Insurance Premium <b>[80D]</b>")]
        MedicalInsurancePremium = 6,
        [HumanReadable("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Self&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;")]
        Self1 = 61,
        [HumanReadable("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Parents")]
        Parents1 = 62,
        [HumanReadable("&nbsp;&nbsp;&nbsp;Preventive Health Checkup")]
        PreventiveHealthCheckUp = 24,
        [HumanReadable("&nbsp;&nbsp;&nbsp;Medical Expenditure (Applicable if '60 years or above' is selected)")]
        MedicalExpenditure = 25,
        [HumanReadable("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Self")]
        Self = 201,
        [HumanReadable("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Parents")]
        Parents = 202,
        [HumanReadable("Expenses on Medical Treatment/Maintenance on Handicapped Dependents <b>[80DD]</b>")]
        ExpensesonMedicalTreatmentMaintenanceonHandicappedDependents = 7,
        [HumanReadable("Expenditure for Medical Treatment <b>[80DDB]</b>")]
        ExpenditureforMedicalTreatment = 8,
        [HumanReadable("Repayment of Interest on Higher Education Loans <b>[80E]</b>")]
        RepaymentofInterestonHigherEducationLoans = 9,
        [HumanReadable("Additional Deduction of Interest on First Home Loan <b>[80EE]</b>")]
        AdditionalDeductionofInterestononFirstHomeLoans = 22,
        [HumanReadable("Donations to Specified Funds / Institutions <b>[80G]</b>")]
        DonationstoSpecifiedFundsInstitutions = 10,
        [HumanReadable("Deduction in respect of Rent Paid <b>[80GG]</b>")]
        DeductioninrespectofRentPaid = 11,
        [HumanReadable("Royalty Income <b>[80QQB]</b>")]
        RoyaltyIncome = 12,
        [HumanReadable("Royalty on Patents <b>[80RRB]</b>")]
        RoyaltyonPatents = 13,
        [HumanReadable("Donations for Scientific Research / Rural Development <b>[80GGA]</b>")]
        DonationsforScientificResearchRuralDevelopment = 16,
        [HumanReadable("Contribution given by any person to political parties <b>[80GGC]</b>")]
        Contributiongivenbyanypersontopoliticalparties = 17,
        [HumanReadable("Interest on Savings Account <b>[80TTA]</b>")]
        InterestonSavingsAccount = 18,
        [HumanReadable("Income of Blind or Physically Handicapped Individual <b>[80U]</b>")]
        IncomeofBlindorPhysicallyHandicappedIndividual = 14
    }
    /// <summary>
    /// Positions 0 to 25 with no gaps, 26 in all. The Dummy2, Dummy4 and Dummy6 members fill slots
    /// 19, 21 and 25, so the positions after them stay where they are.
    /// </summary>
    public enum F005_SalaryDedFields
    {
        BranchCode = 0,
        Section = 1,
        DeducteeCode = 2,
        Pan = 3,
        DeducteeName = 4,
        Address1 = 5,
        Address2 = 6,
        Address3 = 7,
        Address4 = 8,
        City = 9,
        StateCode = 10,
        PinCode = 11,
        AmountOfPayment = 12,
        CreditedDate = 13,
        Gender = 14,
        ITRate = 15,
        NonDeductionEntry = 16,
        ITAmount = 17,
        TaxDeductedDate = 18,
        Dummy2 = 19,
        CessAmount = 20,
        Dummy4 = 21,
        ReferenceNo = 22,
        EmploymentFromDate = 23,
        EmploymentToDate = 24,
        Dummy6 = 25
    }
    /// <summary>
    /// Positions 0 to 28. ReferenceNo is 2 here but 22 in F005_SalaryDedFields, so a member of one
    /// layout enum must not index another layout.
    /// </summary>
    public enum F011Fields
    {
        BranchCode = 0,
        Section = 1,
        ReferenceNo = 2,
        DeducteeName = 3,
        Pan = 4,
        DeducteeCode = 5,
        Address1 = 6,
        Address2 = 7,
        Address3 = 8,
        Address4 = 9,
        City = 10,
        StateCode = 11,
        PinCode = 12,
        AmountOfPayment = 13,
        CreditedDate = 14,
        NonDeductionEntry = 15,
        ITRate = 16,
        ITAmount = 17,
        SurchargeRate = 18,
        SurchargeAmount = 19,
        CessRate = 20,
        CessAmount = 21,
        TaxDeductedDate = 22,
        DeductionReason = 23,
        NonDedCertificateNo = 24,
        CountryCode = 25,
        TDSRate = 26,
        AckNo15CA = 27,
        NatureOfRemittance = 28
    }
    /// <summary>
    /// Positions 0 to 22, ending with URN at 22.
    /// </summary>
    public enum F011_2Fields
    {
        BranchCode = 0,
        ReferenceNo = 1,
        DeducteeName = 2,
        Pan = 3,
        Gender = 4,
        IsSeniorCitizen = 5,
        EmploymentFromDate = 6,
        EmploymentToDate = 7,
        Address1 = 8,
        Address2 = 9,
        Address3 = 10,
        Address4 = 11,
        City = 12,
        StateCode = 13,
        PinCode = 14,
        AmountOfPayment = 15,
        CreditedDate = 16,
        NonDeductionEntry = 17,
        ITAmount = 18,
        CessRate = 19,
        CessAmount = 20,
        TaxDeductedDate = 21,
        URN = 22
    }
    /// <summary>
    /// Matches F011_2Fields for positions 0 to 13, but has no PinCode, so AmountOfPayment is 14
    /// here and 15 there. It ends with Totaltax at 18.
    /// </summary>
    public enum F012Fields
    {
        BranchCode = 0,
        ReferenceNo = 1,
        DeducteeName = 2,
        Pan = 3,
        Gender = 4,
        IsSeniorCitizen = 5,
        EmploymentFromDate = 6,
        EmploymentToDate = 7,
        Address1 = 8,
        Address2 = 9,
        Address3 = 10,
        Address4 = 11,
        City = 12,
        StateCode = 13,
        AmountOfPayment = 14,
        CreditedDate = 15,
        ITAmount = 16,
        CessAmount = 17,
        Totaltax = 18
    }
    /// <summary>
    /// Positions 0 to 30, the longest of these layouts; ReferenceNo comes late, at 27.
    /// </summary>
    public enum F012_1Fields
    {
        BranchCode = 0,
        Section = 1,
        DeducteeName = 2,
        Pan = 3,
        DeducteeCode = 4,
        Address1 = 5,
        Address2 = 6,
        Address3 = 7,
        Address4 = 8,
        City = 9,
        StateCode = 10,
        PinCode = 11,
        AmountOfPayment = 12,
        CreditedDate = 13,
        NonDeductionEntry = 14,
        ITRate = 15,
        ITAmount = 16,
        SurchargeRate = 17,
        SurchargeAmount = 18,
        CessRate = 19,
        CessAmount = 20,
        TaxDeductedDate = 21,
        DeductionReason = 22,
        NonDedCertificateNo = 23,
        CountryCode = 24,
        UIN = 25,
        TermDepositACNo = 26,
        ReferenceNo = 27,
        UniqueReferenceNo = 28,
        ZoCode = 29,
        RTBranchID = 30
    }
    /// <summary>
    /// Identical to F011Fields for positions 0 to 28, plus AdditionalField1 at 29, so an F011 value
    /// cast to this enum keeps its name.
    /// </summary>
    public enum F013Fields
    {
        BranchCode = 0,
        Section = 1,
        ReferenceNo = 2,
        DeducteeName = 3,
        Pan = 4,
        DeducteeCode = 5,
        Address1 = 6,
        Address2 = 7,
        Address3 = 8,
        Address4 = 9,
        City = 10,
        StateCode = 11,
        PinCode = 12,
        AmountOfPayment = 13,
        CreditedDate = 14,
        NonDeductionEntry = 15,
        ITRate = 16,
        ITAmount = 17,
        SurchargeRate = 18,
        SurchargeAmount = 19,
        CessRate = 20,
        CessAmount = 21,
        TaxDeductedDate = 22,
        DeductionReason = 23,
        NonDedCertificateNo = 24,
        CountryCode = 25,
        TDSRate = 26,
        AckNo15CA = 27,
        NatureOfRemittance = 28,
        AdditionalField1 = 29
    }
}
