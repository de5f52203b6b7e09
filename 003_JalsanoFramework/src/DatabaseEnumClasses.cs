/*
 * Declares the named integer codes used across the framework for tax records, forms, deduction
 * reasons, payments, periods, PDF captions and display layouts, plus one code set placed in the
 * Utils namespace. Many enums tag each member with a HumanReadable attribute whose string is the
 * display text, while the member name and number identify the choice in code. Where values are
 * written out, each member's number does not depend on declaration order. Where they are not, each
 * member takes its position counted from zero, so inserting or reordering members renumbers
 * everything after them. Several enums reuse a member name or number with a different meaning, so
 * a number taken from one enum does not carry the same meaning in another.
 */
using System;
using System.Linq;
using Jalsano.Framework.Utils;

namespace Jalsano.Framework
{
    /// <summary>
    /// No explicit values, so NonIndian is 0 and Indian is 1; swapping the two would change the
    /// number behind each.
    /// </summary>
    public enum ResidentialStatus
    {
        NonIndian, Indian
    }
    /// <summary>
    /// Numbering starts at 1, so default(RecordType), which is 0, matches no member.
    /// </summary>
    public enum RecordType
    {
        [HumanReadable("Employee Master")]
        EmployeeMaster = 1,
        [HumanReadable("NonEmployee Master")]
        NonEmployeeMaster = 2,
        [HumanReadable("Deduction")]
        Deduction = 3,
        [HumanReadable("Challan")]
        Challan = 4,
        [HumanReadable("Salary")]
        Salary = 5
    }
    /// <summary>
    /// Implicit values: Male is 0 and Female is 1, and 0 is also what an unset Gender holds.
    /// </summary>
    public enum Gender
    {
        Male, Female
    }
    /// <summary>
    /// None is 0 with an empty label, so an unset Salutation is None and its display text is empty
    /// rather than a title.
    /// </summary>
    public enum Salutation
    {
        [HumanReadable("")]
        None = 0,
        [HumanReadable("Kum.")]
        Kum = 1,
        [HumanReadable("M/s.")]
        Ms = 2,
        [HumanReadable("Mr.")]
        Mr = 3,
        [HumanReadable("Mrs.")]
        Mrs = 4,
        [HumanReadable("Shri.")]
        Shri = 5,
        [HumanReadable("Smt.")]
        Smt = 6,
        [HumanReadable("Sri.")]
        Sri = 7,
    }
    /// <summary>
    /// Government here is 1, while DeducteeStatus.Government is 7, so the two cannot be matched by
    /// number.
    /// </summary>
    public enum Status
    {
        [HumanReadable("Government")]
        Government = 1,
        [HumanReadable("Others")]
        Others = 2
    }
    public enum PasswordFieldTypes
    {
        Name = 1, PAN = 2
    }
    /// <summary>
    /// Each label is a complete message for its case rather than a short name.
    /// </summary>
    public enum ListOfErrors
    {
        [HumanReadable("Deductor is not available,so redirecting to Home.aspx")]
        DeductorNotAvailable = 1,
        [HumanReadable("Regular e-Return is not done,so redirecting to Home.aspx")]
        EreturnNotDone = 2,
        [HumanReadable(" Regular / Correction return filed .Cannot create Bulk Challan")]
        CorrEreturnDone = 3,
        [HumanReadable("e-Return Generated is not valid")]
        EreturnNotValid = 4,
        [HumanReadable("Server is busy. Please try after some time")]
        ServerBusy = 5,
        [HumanReadable("For financial year 2013-14, correction is not available")]
        NotAvailable = 6
    }
    /// <summary>
    /// The last four members start with an underscore that their labels omit, so ToString gives
    /// "_Section26Alt" while the label reads "Section26Alt"; code that compares text must pick the
    /// matching one of the two.
    /// </summary>
    public enum FormType
    {
        [HumanReadable("Form24")]
        Form24 = 1,
        [HumanReadable("Form26")]
        Form26 = 2,
        [HumanReadable("Form27")]
        Form27 = 3,
        [HumanReadable("Form27E")]
        Form27E = 4,
        [HumanReadable("Form24G")]
        Form24G = 5,
        [HumanReadable("Section26Alt")]
        _Section26Alt = 6,
        [HumanReadable("Section27Alt")]
        _Section27Alt = 7,
        [HumanReadable("Section26G")]
        _Section26G = 8,
        [HumanReadable("Section26GAlt")]
        _Section26GAlt = 9
    }
    public enum ModeOfPayment
    {
        [HumanReadable("Cheque")]
        Cheque = 1,
        [HumanReadable("Cash/ePayment")]
        Cash = 2,
        [HumanReadable("Transfer Voucher")]
        TransferVoucher = 3
    }
    /// <summary>
    /// The number 3 means PAN not available in all four NonDeductionReasonFor sets, but 1 and 2 do
    /// not name the same reason in all of them.
    /// </summary>
    public enum NonDeductionReasonForForm24
    {
        [HumanReadable("")]
        None = 0,
        [HumanReadable("LOWER DEDUCTION U/S 197")]
        LowerDeductionUS197 = 1,
        [HumanReadable("NO DEDUCTION U/S 197")]
        NoDeductionUS197 = 2,
        [HumanReadable("PAN Not available - Higher Rate (20%)")]
        PANNotAvailable = 3
    }

    /// <summary>
    /// Unlike the Form24, Form27 and Form27E sets, this one has no None member at 0, so an unset
    /// value of this type matches no member.
    /// </summary>
    public enum NonDeductionReasonForForm26
    {
        [HumanReadable("LOWER DEDUCTION/NO DEDUCTION U/S 197")]
        LowerDeductionNoDeductionUS197 = 1,
        [HumanReadable("NO DEDUCTION U/S 197A")]
        NoDeductionUS197A = 2,
        [HumanReadable("PAN Not available - Higher Rate (20%)")]
        PANNotAvailable = 3,
        [HumanReadable("Transporter with valid PAN (0%)")]
        Transporter = 4,
        [HumanReadable("Amount Paid/Credited is Under Threshold")]
        AmountPaidCreditedisUnderThreshold = 5,
        [HumanReadable("Software Vendor Transaction")]
        SoftwareVendorTransaction = 6,
        [HumanReadable("NO DEDUCTION U/S 197A(1F)")]
        NODEDUCTIONUS197A1F = 7,
        [HumanReadable("Deduction on Interest Income for Senior Citizens")]
        DeductionInterestIncomeForSeniorCitizen = 8,
        [HumanReadable("No deduction on account of Section 194N clause (iii) or (iv) or (v)")]
        NoDeductionUS194N = 9
    }
    /// <summary>
    /// Values skip 4, 5, 7 and 8. The members at 6 and 9 name the same reasons as 6 and 9 in the
    /// Form26 set, so those two numbers agree between the sets.
    /// </summary>
    public enum NonDeductionReasonForForm27
    {
        [HumanReadable("")]
        None = 0,
        [HumanReadable("LOWER DEDUCTION/NO DEDUCTION U/S 195/197")]
        LowerDeductionNoDeductionUS195197 = 1,
        [HumanReadable("NO DEDUCTION U/S 197A")]
        NoDeductionUS197A = 2,
        [HumanReadable("PAN Not available - Higher Rate (20%)")]
        PANNotAvailable = 3,
        [HumanReadable("Software Vendor Transaction")]
        SoftwareVendorTransaction = 6,
        [HumanReadable("No deduction on account of Section 194N clause (iii) or (iv) or (v)")]
        NoDeductionUS194N = 9
    }

    /// <summary>
    /// PAN not available is 3 here as in the other sets, but its label states a different rate.
    /// </summary>
    public enum NonDeductionReasonForForm27E
    {
        [HumanReadable("")]
        None = 0,
        [HumanReadable("AS PER SECTION 206C(9)")]
        ASPERSECTION206C9 = 1,
        [HumanReadable("AS PER SECTION 206C(1A)")]
        ASPERSECTION206C1A = 2,
        [HumanReadable("PAN Not available - Higher Rate (5%)")]
        PANNotAvailable = 3
    }
    /// <summary>
    /// Values here run 1 to 6, while IndirectTaxPDF numbers its MinorHeadCode1 to MinorHeadCode6
    /// entries 23 to 28. So MinorHeadCode3 is 3 here and 25 there.
    /// </summary>
    public enum IndirectTaxMinorCode
    {
        [HumanReadable("Minor Head Code1")]
        MinorHeadCode1 = 1,
        [HumanReadable("Minor Head Code2")]
        MinorHeadCode2 = 2,
        [HumanReadable("Minor Head Code3")]
        MinorHeadCode3 = 3,
        [HumanReadable("Minor Head Code4")]
        MinorHeadCode4 = 4,
        [HumanReadable("Minor Head Code5")]
        MinorHeadCode5 = 5,
        [HumanReadable("Minor Head Code6")]
        MinorHeadCode6 = 6
    }
    public enum ReturnType
    {
        [HumanReadable("Digital")]
        Digital = 1,
        [HumanReadable("Electronic")]
        Electronic = 2
    }
    /// <summary>
    /// All fourteen states have explicit values 1 to 14, so new states can be appended without
    /// renumbering, and 0 matches no state.
    /// </summary>
    public enum TransactionStatus
    {
        ToBeApproved = 1, Approved = 2, Rejected = 3, ToBeDeleted = 4, Deleted = 5, DeletionRejected = 6, ApprovedByBranch = 7, TakenForPayment = 8, Completed = 9, ModifiedByTaxCell = 10, RejectedByBranch = 11, RejectedByTaxCell = 12, ApprovedByTaxCell = 13, EditedByAdmin = 14
    };

    /// <summary>
    /// Values skip 2, 19 and 20 and end at 21, so the range is not contiguous. A loop over 1 to 21
    /// would meet three numbers with no member.
    /// </summary>
    public enum TaxablePerquisites
    {
        [HumanReadable("Accomodation")]
        Accomodation = 1,
        [HumanReadable("Cars/Other Automotive")]
        CarsOtherAutomotive = 3,
        [HumanReadable("Sweeper, gardener, watchman or personal attendant")]
        SweeperGardnerWatchmanorPersonalAttendant = 4,
        [HumanReadable("Gas, Electricity, Water")]
        GasElectricityWater = 5,
        [HumanReadable("Interest Free or Concessional Loans")]
        InterestFreeorConcessionalLoans = 6,
        [HumanReadable("Holiday Expenses")]
        HolidayExpenses = 7,
        [HumanReadable("Free or Concessional Travel")]
        FreeorConcessionalTravel = 8,
        [HumanReadable("Free Meals")]
        FreeMeals = 9,
        [HumanReadable("Free Education")]
        FreeEducation = 10,
        [HumanReadable("Gifts, Vouchers, etc.,")]
        GiftsVouchers = 11,
        [HumanReadable("Credit Card Expenses")]
        CreditCardExpenses = 12,
        [HumanReadable("Club Expenses")]
        ClubExpenses = 13,
        [HumanReadable("Use of Movable Assets by Employees")]
        UseofMovableAssetsbyEmployees = 14,
        [HumanReadable("Transfer of Assets to Employees")]
        TransferofAssetstoEmployees = 15,
        [HumanReadable("Value of any other benefit/amenity/service/privilege")]
        Valueofanyotherbenefitamenityserviceprivilege = 16,
        [HumanReadable("Stock Options (Non-Qualified Options)")]
        StockOptionsNonQualifiedOptions = 17,
        [HumanReadable("Other Benefits or Amenities")]
        OtherBenefitsorAmenities = 18,
        [HumanReadable("Profits in lieu of salary under section 17(3)")]
        ProfitsInLieu = 21
    }
    /// <summary>
    /// Each value equals the number at the front of its label, 200 and 400.
    /// </summary>
    public enum TypeOfPayment
    {
        [HumanReadable("200-Payable by Taxpayer")]
        PayablebyTaxpayer = 200,
        [HumanReadable("400-Regular Assessment (Raised by I. T. Dept.)")]
        RegularAssessmentRaisedbyITDept = 400
    }
    /// <summary>
    /// Value 11 has no member, so the numbers run 1 to 10 and then 12 to 18.
    /// </summary>
    public enum OtherIncomeSources
    {
        [HumanReadable("Interest on Bank Deposits")]
        InterestonBankDeposits = 1,
        [HumanReadable("Interest on NSC")]
        InterestonNSC = 2,
        [HumanReadable("Other Incomes")]
        OtherIncomes = 3,
        [HumanReadable("Interest on Government Securities")]
        InterestonGovernmentSecurities = 4,
        [HumanReadable("Family Pension")]
        FamilyPension = 5,
        [HumanReadable("Unexempted Dividends")]
        UnexemptedDividends = 6,
        [HumanReadable("Rental income from machinery, plant etc")]
        RetailIncomefrommachineryplantetc = 7,
        [HumanReadable("Commission")]
        Commission = 8,
        [HumanReadable("Dividends from companies")]
        Dividendsfromcompanies = 9,
        [HumanReadable("Income from units")]
        Incomefromunits = 10,
        [HumanReadable("Interest on Securities")]
        InterestonSecurities = 12,
        [HumanReadable("More Recurring Incomes")]
        MoreRecurringIncomes = 13,
        [HumanReadable("Gift/Other Credit as per 2(24)(xiii)")]
        GiftOtherCredit = 14,
        [HumanReadable("Deductions U/s 57")]
        DeductionsUs57 = 15,
        [HumanReadable("Deemed Income U/s 59")]
        DeemedIncomeUs59 = 16,
        [HumanReadable("Income from Owning & Maintaining race horses")]
        IncomefromOwningMaintaingracehorses = 17,
        [HumanReadable("Non Recurring/Casual Incomes")]
        NonRecurringCasualIncomes = 18
    }
    /// <summary>
    /// Neither this nor the next three field enums sets values, so each member's number is its
    /// position from 0: BranchCode is 0, Section is 1, and ZoBranchCode lands at 33 here. This set
    /// has 40 members, ending with NonDeductionReason at 39, and adding or moving a member shifts
    /// every number after it.
    /// </summary>
    public enum F018Fields
    {
        BranchCode, Section, ReferenceNo, DeducteeName, Pan, DeducteeCode, Address1, Address2, Address3, Address4, City, StateCode, PinCode, AmountOfPayment, CreditedDate, NonDeductionEntry, ITRate, ITAmount, SurchargeRate, SurchargeAmount, CessRate, CessAmount, TaxDeductedDate, DeductionReason, NonDedCertificateNo, CountryCode, TDSRate, AckNo15CA, NatureOfRemittance, EmailAddress, ContactNumber, AddressofCountryResiding, IdentificationNumber, ZoBranchCode, RTBranchID, FormID, SectionID, BankCountryID, AmountofPaymentFinalValue, NonDeductionReason
    }
    /// <summary>
    /// Shares its first 33 members, 0 to 32, with F018Fields, then adds challan fields starting
    /// with ChallanSerialNo at 33. That puts ZoBranchCode at 42 rather than 33, and the last member
    /// is named NonDedReason, not NonDeductionReason.
    /// </summary>
    public enum F019Fields
    {
        BranchCode, Section, ReferenceNo, DeducteeName, Pan, DeducteeCode, Address1, Address2, Address3, Address4, City, StateCode, PinCode, AmountOfPayment, CreditedDate, NonDeductionEntry, ITRate, ITAmount, SurchargeRate, SurchargeAmount, CessRate, CessAmount, TaxDeductedDate, DeductionReason, NonDedCertificateNo, CountryCode, TDSRate, AckNo15CA, NatureOfRemittance, EmailAddress, ContactNumber, AddressofCountryResiding, IdentificationNumber, ChallanSerialNo, ChallanDate, BSRCode, ChallanPaidSection, ChallanIncomeTaxTotal, ChallanSurchargeTotal, ChallanCessTotal, TAN, RefCode, ZoBranchCode, RTBranchID, FormID, SectionID, ChaSectionID, ChaTotal, ZOBranchID, BankCountryID, NonDedReason
    }
    /// <summary>
    /// Also matches F018Fields up to IdentificationNumber at 32. It then inserts TdsBGLCode at 33
    /// and TransactionseqNo at 34, which moves ZoBranchCode to 35.
    /// </summary>
    public enum F014_1Fields
    {
        BranchCode, Section, ReferenceNo, DeducteeName, Pan, DeducteeCode, Address1, Address2, Address3, Address4, City, StateCode, PinCode, AmountOfPayment, CreditedDate, NonDeductionEntry, ITRate, ITAmount, SurchargeRate, SurchargeAmount, CessRate, CessAmount, TaxDeductedDate, DeductionReason, NonDedCertificateNo, CountryCode, TDSRate, AckNo15CA, NatureOfRemittance, EmailAddress, ContactNumber, AddressofCountryResiding, IdentificationNumber, TdsBGLCode, TransactionseqNo, ZoBranchCode, RTBranchID, FormID, SectionID, BankCountryID, AmountofPaymentFinalValue, uniqueLineNo

    }
    /// <summary>
    /// Omits DeducteeCode, Address2 to Address4, City and TDSRate, and places NonDeductionEntry
    /// last. Positions therefore differ from the other field sets from Address1 on: Address1 is 5
    /// here but 6 in F018Fields, and NonDeductionEntry is 33 instead of 15.
    /// </summary>
    public enum F017Fields
    {
        BranchCode, Section, ReferenceNo, DeducteeName, Pan, Address1, StateCode, PinCode, AmountOfPayment, CreditedDate, ITRate, ITAmount, SurchargeRate, SurchargeAmount, CessRate, CessAmount, TaxDeductedDate, DeductionReason, NonDedCertificateNo, CountryCode, AckNo15CA, NatureOfRemittance, EmailAddress, ContactNumber, AddressofCountryResiding, IdentificationNumber, ZoBranchCode, RTBranchID, FormID, SectionID, BankCountryID, AmountofPaymentFinalValue, NonDeductionReason, NonDeductionEntry
    }
    /// <summary>
    /// Each value is a distinct power of two, so permissions combine with | and are tested with
    /// &amp;; for example, Print | Comment is 17. There is no Flags attribute, so ToString on such
    /// a combination returns the number rather than member names.
    /// </summary>
    public enum PDFPermissions
    {
        Print = 1, FillFields = 2, Extract = 4, ExtractForAccessibility = 8, Comment = 16, Modify = 32, Assemble = 64
    }
    /// <summary>
    /// Numbering starts at 1, so None is 1 and an unset RoundOff, which holds 0, is not None.
    /// </summary>
    public enum RoundOff
    {
        None = 1, HigherRupee = 2
    }
    /// <summary>
    /// PreviousYear takes 5, following the four quarters.
    /// </summary>
    public enum Quarter
    {
        [HumanReadable("Quarter1")]
        Quarter1 = 1,
        [HumanReadable("Quarter2")]
        Quarter2 = 2,
        [HumanReadable("Quarter3")]
        Quarter3 = 3,
        [HumanReadable("Quarter4")]
        Quarter4 = 4,
        [HumanReadable("PreviousYear")]
        PreviousYear = 5
    }
    /// <summary>
    /// Declared April to March, but each value is the calendar month number, so January is 1.
    /// Enum.GetValues sorts by value and therefore lists January first, not April.
    /// </summary>
    public enum Month
    {
        [HumanReadable("April")]
        April = 4,
        [HumanReadable("May")]
        May = 5,
        [HumanReadable("June")]
        June = 6,
        [HumanReadable("July")]
        July = 7,
        [HumanReadable("August")]
        August = 8,
        [HumanReadable("September")]
        September = 9,
        [HumanReadable("October")]
        October = 10,
        [HumanReadable("November")]
        November = 11,
        [HumanReadable("December")]
        December = 12,
        [HumanReadable("January")]
        January = 1,
        [HumanReadable("February")]
        February = 2,
        [HumanReadable("March")]
        March = 3
    }
    public enum ThemeTypes
    {
        Format1 = 1, Format2 = 2, Format3 = 3
    }

    /// <summary>
    /// Values run 1 to 35 without gaps, and a label can differ from its member name; for example,
    /// efocalBranch shows as "e- Focal Branch".
    /// </summary>
    public enum IndirectTaxPDF
    {
        [HumanReadable("Bank Name / Reference No")]
        ReferenceNo = 1,
        [HumanReadable("e- Focal Branch")]
        efocalBranch = 2,
        [HumanReadable("Major Head Code")]
        MajorHeadCode = 3,
        [HumanReadable("Location Code")]
        LocationCode = 4,
        [HumanReadable("Commissionerate Code& Name")]
        ComCodeandName = 5,
        [HumanReadable("Division / Range Code")]
        DivRangeCode = 6,
        [HumanReadable("Assessee Code")]
        AssesseeCode = 7,
        [HumanReadable("Name of The Assessee")]
        NameoftheAssessee = 8,
        [HumanReadable("Address1")]
        Address1 = 9,
        [HumanReadable("Address2")]
        Address2 = 10,
        [HumanReadable("Address3")]
        Address3 = 11,
        [HumanReadable("Address4")]
        Address4 = 12,
        [HumanReadable("Address5")]
        Address5 = 13,
        [HumanReadable("City / State")]
        CityState = 14,
        [HumanReadable("PIN")]
        PIN = 15,
        [HumanReadable("CIN")]
        CIN = 16,
        [HumanReadable("CIN - Details")]
        CinDetails = 17,
        [HumanReadable("Scheduled Date")]
        ScheduledDate = 18,
        [HumanReadable("Realization Date & Time")]
        ReferenceDateandTime = 19,
        [HumanReadable("Status & Reason")]
        StatusReason = 20,
        [HumanReadable("Challan Ref No.")]
        ChallanRefNo = 21,
        [HumanReadable("Accounting Head")]
        AccountingHead = 22,
        [HumanReadable("Minor Head Code1")]
        MinorHeadCode1 = 23,
        [HumanReadable("Minor Head Code2")]
        MinorHeadCode2 = 24,
        [HumanReadable("Minor Head Code3")]
        MinorHeadCode3 = 25,
        [HumanReadable("Minor Head Code4")]
        MinorHeadCode4 = 26,
        [HumanReadable("Minor Head Code5")]
        MinorHeadCode5 = 27,
        [HumanReadable("Minor Head Code6")]
        MinorHeadCode6 = 28,
        [HumanReadable("Accounting Head Description")]
        AccountingHeadDescription = 29,
        [HumanReadable("Amount Tendered (Rs.)")]
        AmountTendered = 30,
        [HumanReadable("Total Amount (Rs.)")]
        TotalAmount = 31,
        [HumanReadable("Total Amount in Words")]
        TotalAmountinWords = 32,
        [HumanReadable("Debit Branch Name")]
        DebitBranchName = 33,
        [HumanReadable("Account Number")]
        AccountNumber = 34,
        [HumanReadable("Remarks")]
        Remarks = 35
    }
    /// <summary>
    /// UnderProcess is 1 and Paid is 2, so 0 matches neither.
    /// </summary>
    public enum StatusProcess
    {
        [HumanReadable("UnderProcess")]
        UnderProcess = 1,
        [HumanReadable("Paid")]
        Paid = 2
    }
}

namespace Jalsano.Framework.Utils
{
    /// <summary>
    /// Declared in the Utils namespace, so code in Jalsano.Framework needs a using of
    /// Jalsano.Framework.Utils, as this file has, to name it. Government here is 7.
    /// </summary>
    public enum DeducteeStatus
    {
        [HumanReadable("Company")]
        Company = 1,
        [HumanReadable("Firm")]
        Firm = 2,
        [HumanReadable("Co-Operative Society")]
        CoOperativeSociety = 3,
        [HumanReadable("Local Authority")]
        LocalAuthority = 4,
        [HumanReadable("Individual")]
        Individual = 5,
        [HumanReadable("HUF")]
        HUF = 6,
        [HumanReadable("Government")]
        Government = 7,
        [HumanReadable("Trust")]
        Trust = 8,
        [HumanReadable("Association of Persons")]
        AssociationofPersons = 9,
        [HumanReadable("Body of Individuals")]
        BodyofIndividuals = 10,
        [HumanReadable("Artificial Judicial")]
        ArtificialJudicial = 11,
    }
}
