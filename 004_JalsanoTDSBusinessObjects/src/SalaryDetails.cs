/*
 * Holds one salary record as a mutable set of values: integer identifiers, money amounts as
 * doubles, free-text landlord, lender and fund entries, and six detail lists. Every property reads
 * and writes its backing field directly, so no total, count or derived amount is computed or
 * checked here, and whoever fills the object must keep related values consistent. A new instance
 * starts with zero for every number, false for the flag, and null for every string and list. The
 * Serializable attribute lets runtime serializers persist or copy the whole object, lists
 * included.
 */
using System;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Serializers that honour this attribute copy every private field below, including the lists.
    /// Any field added later becomes part of the serialized form, and the list element types must
    /// be serializable as well for the graph to serialize.
    /// </summary>
    [Serializable]
    public class SalaryDetails
    {
        #region Fields

        /// <summary>
        /// Identifier fields are plain ints with no range check; zero is the default, so a reader
        /// cannot tell an unset identifier from one explicitly set to zero.
        /// </summary>
        private int _COMID;
        private int _SalaryDetailID;
        private int _DeducteeID;
        private int _BranchID;
        private int _SerialNumber;
        /// <summary>
        /// Money amounts are held as double, so sums built from them can carry binary rounding
        /// error (0.1 + 0.2 gives 0.30000000000000004), and comparing a stored total with a
        /// recomputed one needs rounding first.
        /// </summary>
        private double _BasicSalary;
        private double _TaxableAllowance;
        private double _PerkWhereAccIsUnfurnished;
        private double _PerkFurnishedValue;
        private double _CostOfFurniture;
        private double _FurnitureRentals;
        private double _PerquisiteValueOfFurniture;
        /// <summary>
        /// Stored as given; nothing in this class adds the furnished value, furniture rentals or
        /// perquisite value of furniture into this total.
        /// </summary>
        private double _PerkFurnishedTotal;
        private double _RentPaidByEmployee;
        private double _ValueOfPerquisites;
        private double _Conveyance;
        private double _Remuneration;
        private double _TaxableLTC;
        private double _OtherBenefits;
        private double _PFInExcessOf12Perc;
        private double _ExcessInterestCredited;
        /// <summary>
        /// Not derived from the individual perquisite fields above; changing any of them leaves
        /// this value as it was last set.
        /// </summary>
        private double _TotalValueOfPerquisite;
        private double _TaxablePerquisites;
        private double _ExemptedAllowances;
        /// <summary>
        /// Independent of the components above; setting BasicSalary or any perquisite field does
        /// not update this value.
        /// </summary>
        private double _GrossSalary;
        private double _DeductionUnderSection16;
        /// <summary>
        /// Not computed from GrossSalary and DeductionUnderSection16; it holds whatever a caller
        /// last assigned.
        /// </summary>
        private double _IncomeFromSalaries;
        /// <summary>
        /// Only a stored flag; the income fields that follow keep their values whether it is true
        /// or false, so it is up to readers whether to honour them.
        /// </summary>
        private bool _IsOtherIncomeDetailsOpted;
        private double _SalaryFromPrevEmployment;
        private double _IncomeFromHouseProperty;
        private double _IncomeFromBusiness;
        private double _CapitalGains;
        private double _IncomeFormOtherSources;
        /// <summary>
        /// No relation to the income fields around it is maintained here, so it can disagree with
        /// their sum if a caller changes one without resetting this.
        /// </summary>
        private double _Total;
        private double _OtherIncome;
        private double _GrossTotalIncome;
        private double _TotalDedUnderChapter6A;
        private double _TotalTaxableIncome;
        private double _TaxOnTotalIncome;
        private double _RebateUnderSection88E;
        private double _Surcharge;
        private double _EducationCess;
        private double _TotalITPayable;
        private double _ReliefUnderSection89;
        /// <summary>
        /// Holds whatever was assigned; it is not derived from TotalITPayable and
        /// ReliefUnderSection89 in this class.
        /// </summary>
        private double _NetTaxPayable;
        private double _IncomeTaxDeducted;
        private double _ProjectableIncome;
        private double _SurchargeDeducted;
        private double _EducationCessDeducted;
        private double _PrevEmpIncomeTax;
        private double _PrevEmpSurcharge;
        private double _PrevEmpCess;
        /// <summary>
        /// Not recomputed from the three previous-employer amounts above; with PrevEmpIncomeTax
        /// 1000, PrevEmpSurcharge 100 and PrevEmpCess 44 this stays at its last assigned value
        /// rather than becoming 1144 unless a caller sets it.
        /// </summary>
        private double _PrevEmpTotal;
        private double _ManualIncomeTax;
        private double _ManualSurcharge;
        private double _ManualCess;
        /// <summary>
        /// Like PrevEmpTotal, this is not summed from the manual income tax, surcharge and cess
        /// fields; callers must assign it themselves.
        /// </summary>
        private double _ManualTotal;
        private double _TotalTDS;
        private double _TaxPayable;
        private double _CreditUS87A;

        /// <summary>
        /// Kept as a string rather than a bool, so any text, including null, is accepted and its
        /// meaning is left to the code that reads it.
        /// </summary>
        private string _HRAClaim;
        /// <summary>
        /// Not tied to the four PAN and name pairs below: a count of 2 does not clear pairs 3 and
        /// 4, and a count above 4 has no matching slot.
        /// </summary>
        private int _LandLordCount;
        private string _PANLL1;
        private string _NameLL1;
        private string _PANLL2;
        private string _NameLL2;
        private string _PANLL3;
        private string _NameLL3;
        private string _PANLL4;
        private string _NameLL4;
        /// <summary>
        /// Stored as text, not as a flag or amount, so no format is imposed and null is a valid
        /// value.
        /// </summary>
        private string _InterestPaid;

        /// <summary>
        /// Works like LandLordCount: it is not checked against the four lender PAN and name pairs,
        /// which have fixed slots numbered 1 to 4.
        /// </summary>
        private int _LenderCount;
        private string _PANLend1;
        private string _NameLend1;
        private string _PANLend2;
        private string _NameLend2;
        private string _PANLend3;
        private string _NameLend3;
        private string _PANLend4;
        private string _NameLend4;

        /// <summary>
        /// Text value with no fixed set of allowed contents; the fund fields that follow are kept
        /// whatever it holds.
        /// </summary>
        private string _SuperAnnFund;
        private string _SAFName;
        /// <summary>
        /// Dates are kept as text with no parsing or ordering check, so a from date later than the
        /// to date, or text that is not a date at all, is accepted.
        /// </summary>
        private string _SAFFromDate;
        private string _SAFToDate;
        private double _AmtRePaid;
        /// <summary>
        /// No range is enforced, and whether the rate is a fraction or a percentage is not fixed
        /// here; SAFTaxDeducted is not computed from it.
        /// </summary>
        private double _SAFTaxRate;
        private double _SAFTaxDeducted;
        private double _SAFGross;

        /// <summary>
        /// Separate from GrossSalary; both exist side by side and neither is derived from the
        /// other.
        /// </summary>
        private double _SalaryGross;
        private double _s10LTA;
        private double _s10Gratutiy;
        private double _s10Pension;
        private double _s10LSE;
        private double _s10HRA;
        private double _s10Other;
        /// <summary>
        /// Not summed from the s10 fields above; with s10LTA 5000 and s10HRA 12000 it stays at its
        /// last assigned value rather than 17000 unless a caller sets it.
        /// </summary>
        private double _s10Total;

        private double _ProfitLieu;
        private double _SD;
        private double _PreviousTDS;

        /// <summary>
        /// All six lists start as null; nothing here creates them, so calling Add on a list of a
        /// fresh instance throws NullReferenceException until a list is assigned.
        /// </summary>
        private List<Section16Details> _Section16Details;
        private List<Section10Details> _Section10Details;
        private List<ReliefUS89Details> _ReliefUS89Details;
        private List<ChapterVIADetails> _ChapterVIADetails;
        /// <summary>
        /// Exposed through the property C80CDetails, whose name differs from this field's name.
        /// </summary>
        private List<CVIA80C> _CVIA80C;
        private List<MoreDetails> _MoreDetails;

        #endregion

        #region Properties

        /// <summary>
        /// Each property is a direct pass-through to its backing field with no validation, change
        /// notification or side effect, so the order in which properties are assigned never changes
        /// the result.
        /// </summary>
        public int COMID
        {
            get { return _COMID; }
            set { _COMID = value; }
        }
        public int SalaryDetailID
        {
            get { return _SalaryDetailID; }
            set { _SalaryDetailID = value; }
        }
        public int DeducteeID
        {
            get { return _DeducteeID; }
            set { _DeducteeID = value;}
        }
        public int BranchID
        {
            get { return _BranchID; }
            set { _BranchID = value; }
        }
        public int SerialNumber
        {
            get { return _SerialNumber; }
            set { _SerialNumber = value;}
        }
        public double BasicSalary
        {
            get { return _BasicSalary; }
            set { _BasicSalary = value; }
        }
        public double TaxableAllowance
        {
            get { return _TaxableAllowance; }
            set { _TaxableAllowance = value; }
        }
        public double PerkWhereAccIsUnfurnished
        {
            get { return _PerkWhereAccIsUnfurnished; }
            set { _PerkWhereAccIsUnfurnished = value; }
        }
        public double PerkFurnishedValue
        {
            get { return _PerkFurnishedValue; }
            set { _PerkFurnishedValue = value;}
        }
        public double CostOfFurniture
        {
            get { return _CostOfFurniture; }
            set { _CostOfFurniture = value; }
        }
        public double FurnitureRentals
        {
            get { return _FurnitureRentals; }
            set { _FurnitureRentals = value; }
        }
        public double PerquisiteValueOfFurniture
        {
            get { return _PerquisiteValueOfFurniture; }
            set { _PerquisiteValueOfFurniture = value; }
        }
        public double PerkFurnishedTotal
        {
            get { return _PerkFurnishedTotal; }
            set { _PerkFurnishedTotal = value; }
        }
        public double RentPaidByEmployee
        {
            get { return _RentPaidByEmployee; }
            set { _RentPaidByEmployee = value; }
        }
        public double ValueOfPerquisites
        {
            get { return _ValueOfPerquisites; }
            set { _ValueOfPerquisites = value; }
        }
        public double Conveyance
        {
            get { return _Conveyance; }
            set { _Conveyance = value; }
        }
        public double Remuneration
        {
            get { return _Remuneration; }
            set { _Remuneration = value; }
        }
        public double TaxableLTC
        {
            get { return _TaxableLTC; }
            set { _TaxableLTC = value; }
        }
        public double OtherBenefits
        {
            get { return _OtherBenefits; }
            set { _OtherBenefits = value; }
        }
        public double PFInExcessOf12Perc
        {
            get { return _PFInExcessOf12Perc; }
            set { _PFInExcessOf12Perc = value;}
        }
        public double ExcessInterestCredited
        {
            get { return _ExcessInterestCredited; }
            set { _ExcessInterestCredited = value; }
        }
        public double TotalValueOfPerquisite
        {
            get { return _TotalValueOfPerquisite; }
            set { _TotalValueOfPerquisite = value; }
        }
        public double TaxablePerquisites
        {
            get { return _TaxablePerquisites; }
            set { _TaxablePerquisites = value; }
        }
        public double ExemptedAllowances
        {
            get { return _ExemptedAllowances; }
            set { _ExemptedAllowances = value; }
        }
        public double GrossSalary
        {
            get { return _GrossSalary; }
            set { _GrossSalary = value; }
        }
        public double DeductionUnderSection16
        {
            get { return _DeductionUnderSection16; }
            set { _DeductionUnderSection16 = value; }
        }
        public double IncomeFromSalaries
        {
            get { return _IncomeFromSalaries; }
            set { _IncomeFromSalaries = value; }
        }
        /// <summary>
        /// Reading or setting this flag has no effect on any other property.
        /// </summary>
        public bool IsOtherIncomeDetailsOpted
        {
            get { return _IsOtherIncomeDetailsOpted; }
            set { _IsOtherIncomeDetailsOpted = value; }
        }
        public double SalaryFromPrevEmployment
        {
            get { return _SalaryFromPrevEmployment; }
            set { _SalaryFromPrevEmployment = value; }
        }
        public double IncomeFromHouseProperty
        {
            get { return _IncomeFromHouseProperty; }
            set { _IncomeFromHouseProperty = value; }
        }
        public double IncomeFromBusiness
        {
            get { return _IncomeFromBusiness; }
            set { _IncomeFromBusiness = value; }
        }
        public double CapitalGains
        {
            get { return _CapitalGains; }
            set { _CapitalGains = value; }
        }
        public double IncomeFormOtherSources
        {
            get { return _IncomeFormOtherSources; }
            set { _IncomeFormOtherSources = value; }
        }
        public double Total
        {
            get { return _Total; }
            set { _Total = value; }
        }
        public double OtherIncome
        {
            get { return _OtherIncome; }
            set { _OtherIncome = value; }
        }
        public double GrossTotalIncome
        {
            get { return _GrossTotalIncome; }
            set { _GrossTotalIncome = value; }
        }
        public double TotalDedUnderChapter6A
        {
            get { return _TotalDedUnderChapter6A; }
            set { _TotalDedUnderChapter6A = value;}
        }
        public double TotalTaxableIncome
        {
            get { return _TotalTaxableIncome; }
            set { _TotalTaxableIncome = value; }
        }
        public double TaxOnTotalIncome
        {
            get { return _TaxOnTotalIncome; }
            set { _TaxOnTotalIncome = value; }
        }
        public double RebateUnderSection88E
        {
            get { return _RebateUnderSection88E; }
            set { _RebateUnderSection88E = value;}
        }
        public double Surcharge
        {
            get { return _Surcharge; }
            set { _Surcharge = value; }
        }
        public double EducationCess
        {
            get { return _EducationCess; }
            set { _EducationCess = value; }
        }
        public double TotalITPayable
        {
            get { return _TotalITPayable; }
            set { _TotalITPayable = value;}
        }
        public double ReliefUnderSection89
        {
            get { return _ReliefUnderSection89; }
            set { _ReliefUnderSection89 = value;}
        }
        public double NetTaxPayable
        {
            get { return _NetTaxPayable; }
            set { _NetTaxPayable = value; }
        }
        public double IncomeTaxDeducted
        {
            get { return _IncomeTaxDeducted; }
            set { _IncomeTaxDeducted = value; }
        }
        public double ProjectableIncome
        {
            get { return _ProjectableIncome; }
            set { _ProjectableIncome = value; }
        }
        public double SurchargeDeducted
        {
            get { return _SurchargeDeducted; }
            set { _SurchargeDeducted = value; }
        }
        public double EducationCessDeducted
        {
            get { return _EducationCessDeducted; }
            set { _EducationCessDeducted = value; }
        }
        public double PrevEmpIncomeTax
        {
            get { return _PrevEmpIncomeTax; }
            set { _PrevEmpIncomeTax = value;}
        }
        public double PrevEmpSurcharge
        {
            get { return _PrevEmpSurcharge; }
            set { _PrevEmpSurcharge = value;}
        }
        public double PrevEmpCess
        {
            get { return _PrevEmpCess; }
            set { _PrevEmpCess = value;}
        }
        public double PrevEmpTotal
        {
            get { return _PrevEmpTotal; }
            set { _PrevEmpTotal = value;}
        }
        public double ManualIncomeTax
        {
            get { return _ManualIncomeTax; }
            set { _ManualIncomeTax = value; }
        }
        public double ManualSurcharge
        {
            get { return _ManualSurcharge; }
            set { _ManualSurcharge = value; }
        }
        public double ManualCess
        {
            get { return _ManualCess; }
            set { _ManualCess = value; }
        }
        public double ManualTotal
        {
            get { return _ManualTotal; }
            set { _ManualTotal = value; }
        }
        /// <summary>
        /// Holds the assigned value only; it is not built from the deducted tax, surcharge and cess
        /// fields or the previous-employer amounts.
        /// </summary>
        public double TotalTDS
        {
            get { return _TotalTDS; }
            set { _TotalTDS = value;}
        }
        public double TaxPayable
        {
            get { return _TaxPayable; }
            set { _TaxPayable = value; }
        }
        public double CreditUS87A
        {
            get { return _CreditUS87A; }
            set { _CreditUS87A = value;}
        }

        /// <summary>
        /// Returns exactly the stored text, null included, so readers must handle null before
        /// calling string members on it.
        /// </summary>
        public string HRAClaim
        {
            get { return _HRAClaim; }
            set { _HRAClaim = value; }
        }
        public int LandLordCount
        {
            get { return _LandLordCount; }
            set { _LandLordCount = value; }
        }
        public string PANLL1
        {
            get { return _PANLL1; }
            set { _PANLL1 = value; }
        }
        public string NameLL1
        {
            get { return _NameLL1; }
            set { _NameLL1 = value; }
        }
        public string PANLL2
        {
            get { return _PANLL2; }
            set { _PANLL2 = value; }
        }
        public string NameLL2
        {
            get { return _NameLL2; }
            set { _NameLL2 = value; }
        }
        public string PANLL3
        {
            get { return _PANLL3; }
            set { _PANLL3 = value; }
        }
        public string NameLL3
        {
            get { return _NameLL3; }
            set { _NameLL3 = value; }
        }
        public string PANLL4
        {
            get { return _PANLL4; }
            set { _PANLL4 = value; }
        }
        public string NameLL4
        {
            get { return _NameLL4; }
            set { _NameLL4 = value; }
        }
        public string InterestPaid
        {
            get { return _InterestPaid; }
            set { _InterestPaid = value; }
        }

        public int LenderCount
        {
            get { return _LenderCount; }
            set { _LenderCount = value; }
        }
        /// <summary>
        /// Lender slots are independent properties; clearing one does not shift later slots down,
        /// so a gap at slot 2 with data in slot 3 is possible.
        /// </summary>
        public string PANLend1
        {
            get { return _PANLend1; }
            set { _PANLend1 = value; }
        }
        public string NameLend1
        {
            get { return _NameLend1; }
            set { _NameLend1 = value; }
        }
        public string PANLend2
        {
            get { return _PANLend2; }
            set { _PANLend2 = value; }
        }
        public string NameLend2
        {
            get { return _NameLend2; }
            set { _NameLend2 = value; }
        }
        public string PANLend3
        {
            get { return _PANLend3; }
            set { _PANLend3 = value; }
        }
        public string NameLend3
        {
            get { return _NameLend3; }
            set { _NameLend3 = value; }
        }
        public string PANLend4
        {
            get { return _PANLend4; }
            set { _PANLend4 = value; }
        }
        public string NameLend4
        {
            get { return _NameLend4; }
            set { _NameLend4 = value; }
        }

        public string SuperAnnFund
        {
            get { return _SuperAnnFund; }
            set { _SuperAnnFund = value; }
        }
        public string SAFName
        {
            get { return _SAFName; }
            set { _SAFName = value; }
        }
        /// <summary>
        /// Returns the text unchanged; any date parsing, and handling of unparsable text, is left
        /// to the caller.
        /// </summary>
        public string SAFFromDate
        {
            get { return _SAFFromDate; }
            set { _SAFFromDate = value; }
        }
        public string SAFToDate
        {
            get { return _SAFToDate; }
            set { _SAFToDate = value; }
        }
        public double AmtRePaid
        {
            get { return _AmtRePaid; }
            set { _AmtRePaid = value; }
        }
        public double SAFTaxRate
        {
            get { return _SAFTaxRate; }
            set { _SAFTaxRate = value; }
        }
        public double SAFTaxDeducted
        {
            get { return _SAFTaxDeducted; }
            set { _SAFTaxDeducted = value; }
        }
        public double SAFGross
        {
            get { return _SAFGross; }
            set { _SAFGross = value; }
        }

        public double SalaryGross
        {
            get { return _SalaryGross; }
            set { _SalaryGross = value; }
        }
        public double s10LTA
        {
            get { return _s10LTA; }
            set { _s10LTA = value; }
        }
        public double s10Gratutiy
        {
            get { return _s10Gratutiy; }
            set { _s10Gratutiy = value; }
        }
        public double s10Pension
        {
            get { return _s10Pension; }
            set { _s10Pension = value; }
        }
        public double s10LSE
        {
            get { return _s10LSE; }
            set { _s10LSE = value; }
        }
        public double s10HRA
        {
            get { return _s10HRA; }
            set { _s10HRA = value; }
        }
        public double s10Other
        {
            get { return _s10Other; }
            set { _s10Other = value; }
        }
        public double s10Total
        {
            get { return _s10Total; }
            set { _s10Total = value; }
        }

        public double ProfitLieu
        {
            get { return _ProfitLieu; }
            set { _ProfitLieu = value; }
        }
        public double SD
        {
            get { return _SD; }
            set { _SD = value; }
        }
        /// <summary>
        /// Kept apart from PrevEmpIncomeTax and PrevEmpTotal; the class keeps no link among them.
        /// </summary>
        public double PreviousTDS
        {
            get { return _PreviousTDS; }
            set { _PreviousTDS = value; }
        }

        /// <summary>
        /// The getter returns the stored list itself, not a copy, so changes made through it alter
        /// this object; the setter stores the reference, so two records given the same list share
        /// it.
        /// </summary>
        public List<Section16Details> Section16Details
        {
            get { return _Section16Details; }
            set { _Section16Details = value; }
        }
        public List<Section10Details> Section10Details
        {
            get { return _Section10Details; }
            set { _Section10Details = value; }
        }
        public List<ReliefUS89Details> ReliefUS89Details
        {
            get { return _ReliefUS89Details; }
            set { _ReliefUS89Details = value; }
        }
        public List<ChapterVIADetails> ChapterVIADetails
        {
            get { return _ChapterVIADetails; }
            set { _ChapterVIADetails = value; }
        }
        /// <summary>
        /// Because this property name differs from the backing field name, serializers that work on
        /// fields and those that work on public properties use different member names for this
        /// list.
        /// </summary>
        public List<CVIA80C> C80CDetails
        {
            get { return _CVIA80C; }
            set { _CVIA80C = value; }
        }
        /// <summary>
        /// Like the other list properties, this returns null until a list is assigned, so readers
        /// should check for null before enumerating.
        /// </summary>
        public List<MoreDetails> MoreDetails
        {
            get { return _MoreDetails; }
            set { _MoreDetails = value; }
        }
        #endregion
    }
}
