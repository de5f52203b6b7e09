/*
 * Holds the figures of one salary and tax computation as a plain mutable object, with three small
 * classes for the per-section detail rows it lists. Salary keeps income heads, perquisite values,
 * tax amounts, up to four landlord and four lender name and identifier pairs, and superannuation
 * details. Every property only stores and returns its field. Totals such as GrossSalary,
 * GrossTotalIncome, TotalTaxableIncome and NetTaxPayable are not derived from their parts here, so
 * whatever fills the object must keep them consistent.
 */
namespace Jalsano.TDS.BusinessObjects.Customization
{
    using System.Collections.Generic;

    /// <summary>
    /// Property names often differ from their fields: TotalDedUnderChapterVIA uses _chapDedAmt,
    /// TaxPayableRefundable uses _taxrefundable, and the Perk and furniture properties use the
    /// _perkWA fields. Trace a value by its property rather than by the field name.
    /// </summary>
    public class Salary
    {
        private int _rowno;
        private int _salaryDetailID;
        private double _basic;
        private double _taxableAllowance;
        private double _gross;
        private double _deduction16;
        private double _incomeFromSalary;
        private double _incomeFromOtherSources;
        private double _incomeFromHouseProperty;
        private double _otherIncome;
        private double _grossTotalIncome;
        /// <summary>
        /// The three list fields have no initializer, so their properties return null until a list
        /// is assigned; callers must assign a list before adding entries.
        /// </summary>
        private List<Section16ADetail> _section16ADetails;
        private List<Section10Detail> _section10Details;
        private List<ChapterVIADetail> _chapterVIADetails;
        private double _chapDedAmt;
        private double _totalTaxableIncome;
        /// <summary>
        /// The = 0 initializers here and below match the default a double or int field gets anyway,
        /// and fields without one, such as _salaryFromPrevEmployment, also start at 0.
        /// </summary>
        private double _prevEmpITax = 0;
        private double _prevEmpECess = 0;
        private double _manualITax = 0;
        private double _manualECess = 0;
        private double _reliefUS = 0;
        private double _netTaxPayable = 0;
        private double _taxrefundable = 0;
        private double _perkWAAUnfurnished = 0;
        private double _perkWAFValue = 0;
        private double _perkWAFCost = 0;
        private double _perkWAFFurnitureRentals = 0;
        private double _perkWAFValueFurniture = 0;
        private double _perkWAFTotal = 0;
        private double _perkWAARent = 0;
        private double _valueofPerq = 0;
        private double _valueofConv = 0;
        private double _valueofRemu = 0;
        private double _valueofLTC = 0;
        private double _valueofOther = 0;
        private double _pfExceeding = 0;
        private double _excessInterestCredited = 0;
        private double _totalvalueofPerq = 0;
        private double _totalTDS = 0;
        private double _totalTaxablePerq = 0;
        // section house property details
        private int _llcount = 0;
        /// <summary>
        /// Each of the four landlord slots is a pair of strings, and _llcount above is a separate
        /// int that nothing here keeps in step with how many slots are filled.
        /// </summary>
        private string _PANLL1;
        private string _nameLL1;
        private string _PANLL2;
        private string _nameLL2;
        private string _PANLL3;

        private string _nameLL3;
        private string _PANLL4;
        private string _nameLL4;
        /// <summary>
        /// Held as a string, unlike the double amounts elsewhere, so no numeric parsing or range
        /// check happens when it is set.
        /// </summary>
        private string _interestPaid;
        /// <summary>
        /// Like _llcount, this counts nothing itself; the four lender slots below are independent
        /// of it.
        /// </summary>
        private int _lendercount = 0;
        private string _PANLend1;
        private string _nameLend1;
        private string _PANLend2;
        private string _nameLend2;
        private string _PANLend3;
        private string _nameLend3;
        private string _PANLend4;
        private string _nameLend4;

        //section other source
        private string _superAnnFund;
        private string _SAFName;
        /// <summary>
        /// The superannuation period dates are strings, so neither a date format nor a
        /// from-before-to order is checked on assignment.
        /// </summary>
        private string _SAFFromDate;
        private string _SAFToDate;
        private double _amtRePaid = 0;
        private double _SAFTaxRate = 0;
        private double _SAFTaxDeducted = 0;
        private double _SAFGross = 0;
        private double _salaryFromPrevEmployment;
        private double _incomeFromBusiness = 0;
        private double _capitalGains = 0;

        public int RowNo
        {
            get { return _rowno; }
            set { _rowno = value; }
        }

        public int SalaryDetailID
        {
            get { return _salaryDetailID; }
            set { _salaryDetailID = value; }
        }

        /// <summary>
        /// The salary amounts are doubles with no lower bound, so negative values are stored as
        /// given.
        /// </summary>
        public double BasicSalary
        {
            get { return _basic; }
            set { _basic = value; }
        }

        public double TaxableAllowance
        {
            get { return _taxableAllowance; }
            set { _taxableAllowance = value; }
        }

        /// <summary>
        /// Stored as given; it is not summed from BasicSalary and TaxableAllowance.
        /// </summary>
        public double GrossSalary
        {
            get { return _gross; }
            set { _gross = value; }
        }

        /// <summary>
        /// Stored as given. GrossSalary is not reduced by it here, and IncomeFromSalaries is also a
        /// separate stored number.
        /// </summary>
        public double DeductionUS16
        {
            get { return _deduction16; }
            set { _deduction16 = value; }
        }

        public double IncomeFromSalaries
        {
            get { return _incomeFromSalary; }
            set { _incomeFromSalary = value; }
        }

        public double IncomeFromOtherSources
        {
            get { return _incomeFromOtherSources; }
            set { _incomeFromOtherSources = value; }
        }

        public double IncomeFromHouseProperty
        {
            get { return _incomeFromHouseProperty; }
            set { _incomeFromHouseProperty = value; }
        }

        public double OtherIncome
        {
            get { return _otherIncome; }
            set { _otherIncome = value; }
        }

        /// <summary>
        /// Stored as given; the income-head properties around it are not added up into this value.
        /// </summary>
        public double GrossTotalIncome
        {
            get { return _grossTotalIncome; }
            set { _grossTotalIncome = value; }
        }

        /// <summary>
        /// Lower-case first letter, unlike Section10Details. The getter hands back the stored list
        /// itself, so adding to that list changes this object's contents.
        /// </summary>
        public List<Section16ADetail> section16ADetails
        {
            get { return _section16ADetails; }
            set { _section16ADetails = value; }
        }

        public List<Section10Detail> Section10Details
        {
            get { return _section10Details; }
            set { _section10Details = value; }
        }

        /// <summary>
        /// Same casing and sharing as section16ADetails. TotalDedUnderChapterVIA is a separate
        /// stored number, not a sum over this list.
        /// </summary>
        public List<ChapterVIADetail> chapterVIADetails
        {
            get { return _chapterVIADetails; }
            set { _chapterVIADetails = value; }
        }

        public double TotalDedUnderChapterVIA
        {
            get { return _chapDedAmt; }
            set { _chapDedAmt = value; }
        }

        /// <summary>
        /// Not computed from GrossTotalIncome and TotalDedUnderChapterVIA; the caller sets it.
        /// </summary>
        public double TotalTaxableIncome
        {
            get { return _totalTaxableIncome; }
            set { _totalTaxableIncome = value; }
        }

        /// <summary>
        /// Previous-employer tax and cess are held apart from ManualIncomeTax and ManualEduCess,
        /// and nothing here combines them.
        /// </summary>
        public double PrevEmpIncomeTax
        {
            get { return _prevEmpITax; }
            set { _prevEmpITax = value; }
        }

        public double PrevEmpEduCess
        {
            get { return _prevEmpECess; }
            set { _prevEmpECess = value; }
        }

        public double ManualIncomeTax
        {
            get { return _manualITax; }
            set { _manualITax = value; }
        }

        public double ManualEduCess
        {
            get { return _manualECess; }
            set { _manualECess = value; }
        }

        public double ReliefUS
        {
            get { return _reliefUS; }
            set { _reliefUS = value; }
        }

        /// <summary>
        /// Stored as given; no relation to the tax, cess and relief properties above is enforced.
        /// </summary>
        public double NetTaxPayable
        {
            get { return _netTaxPayable; }
            set { _netTaxPayable = value; }
        }

        public double TaxPayableRefundable
        {
            get { return _taxrefundable; }
            set { _taxrefundable = value; }
        }

        public double PerkWhereAccIsUnfurnished
        {
            get { return _perkWAAUnfurnished; }
            set { _perkWAAUnfurnished = value; }
        }

        public double PerkFurnishedValue
        {
            get { return _perkWAFValue; }
            set { _perkWAFValue = value; }
        }

        public double CostOfFurniture
        {
            get { return _perkWAFCost; }
            set { _perkWAFCost = value; }
        }

        public double FurnitureRentals
        {
            get { return _perkWAFFurnitureRentals; }
            set { _perkWAFFurnitureRentals = value; }
        }

        public double PerquisiteValueOfFurniture
        {
            get { return _perkWAFValueFurniture; }
            set { _perkWAFValueFurniture = value; }
        }

        /// <summary>
        /// Not computed from the furnished-accommodation values before it; the caller supplies the
        /// total.
        /// </summary>
        public double PerkFurnishedTotal
        {
            get { return _perkWAFTotal; }
            set { _perkWAFTotal = value; }
        }

        public double RentPaidByEmployee
        {
            get { return _perkWAARent; }
            set {  _perkWAARent = value; }
        }

        public double ValueOfPerquisites
        {
            get { return _valueofPerq; }
            set { _valueofPerq = value; }
        }

        public double Conveyance
        {
            get { return _valueofConv; }
            set { _valueofConv = value; }
        }

        public double Remuneration
        {
            get { return _valueofRemu; }
            set { _valueofRemu = value; }
        }
        
        public double TaxableLTC
        {
            get { return _valueofLTC; }
            set { _valueofLTC = value; }
        }

        public double OtherBenefits
        {
            get { return _valueofOther; }
            set { _valueofOther = value; }
        }

        public double PFInExcessOf12Perc
        {
            get { return _pfExceeding; }
            set { _pfExceeding = value; }
        }

        public double ExcessInterestCredited
        {
            get { return _excessInterestCredited; }
            set { _excessInterestCredited = value; }
        }

        /// <summary>
        /// A stored figure, independent of the individual perquisite values above.
        /// </summary>
        public double TotalValueOfPerquisite
        {
            get { return _totalvalueofPerq; }
            set { _totalvalueofPerq = value; }
        }

        public double TotalTDS
        {
            get { return _totalTDS; }
            set { _totalTDS = value; }
        }

        public double TotalTaxablePrequistie
        {
            get { return _totalTaxablePerq; }
            set { _totalTaxablePerq = value; }
        }


        /// <summary>
        /// Settable to any int, including values above four or below zero; the landlord slot
        /// properties do not read it.
        /// </summary>
        public int LandLordCount
        {
            get { return _llcount; }
            set { _llcount = value; }
        }

        /// <summary>
        /// Identifier and name slots are independent strings, so a name may be set without its
        /// identifier or the reverse.
        /// </summary>
        public string PANLL1
        {
            get { return _PANLL1; }
            set { _PANLL1 = value; }
        }

        public string NameLL1
        {
            get { return _nameLL1; }
            set { _nameLL1 = value; }
        }

        public string PANLL2
        {
            get { return _PANLL2; }
            set { _PANLL2 = value; }
        }

        public string NameLL2
        {
            get { return _nameLL2; }
            set { _nameLL2 = value; }
        }

        public string PANLL3
        {
            get { return _PANLL3; }
            set { _PANLL3 = value; }
        }

        public string NameLL3
        {
            get { return _nameLL3; }
            set { _nameLL3 = value; }
        }

        public string PANLL4
        {
            get { return _PANLL4; }
            set { _PANLL4 = value; }
        }

        public string NameLL4
        {
            get { return _nameLL4; }
            set { _nameLL4 = value; }
        }

        public string InterestPaid
        {
            get { return _interestPaid; }
            set { _interestPaid = value; }
        }

        /// <summary>
        /// As with LandLordCount, any int is accepted, and the lender slot properties ignore it.
        /// </summary>
        public int LenderCount
        {
            get { return _lendercount; }
            set { _lendercount = value; }
        }

        /// <summary>
        /// As with the landlord slots, each lender identifier and name is set on its own, with no
        /// pairing check.
        /// </summary>
        public string PANLend1
        {
            get { return _PANLend1; }
            set { _PANLend1 = value; }
        }

        public string NameLend1
        {
            get { return _nameLend1; }
            set { _nameLend1 = value; }
        }

        public string PANLend2
        {
            get { return _PANLend2; }
            set { _PANLend2 = value; }
        }

        public string NameLend2
        {
            get { return _nameLend2; }
            set { _nameLend2 = value; }
        }

        public string PANLend3
        {
            get { return _PANLend3; }
            set { _PANLend3 = value; }
        }

        public string NameLend3
        {
            get { return _nameLend3; }
            set { _nameLend3 = value; }
        }

        public string PANLend4
        {
            get { return _PANLend4; }
            set { _PANLend4 = value; }
        }

        public string NameLend4
        {
            get { return _nameLend4; }
            set { _nameLend4 = value; }
        }

        /// <summary>
        /// A string, so whatever is stored here is taken as text without checks.
        /// </summary>
        public string SuperAnnFund
        {
            get { return _superAnnFund; }
            set { _superAnnFund = value; }
        }

        public string SAFName
        {
            get { return _SAFName; }
            set { _SAFName = value; }
        }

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
            get { return _amtRePaid; }
            set { _amtRePaid = value; }
        }

        /// <summary>
        /// A double with no range check; nothing here applies it to SAFGross to produce
        /// SAFTaxDeducted.
        /// </summary>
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

        public double SalaryFromPrevEmployment
        {
            get { return _salaryFromPrevEmployment; }
            set { _salaryFromPrevEmployment = value; }
        }

        public double IncomeFromBusiness
        {
            get { return _incomeFromBusiness; }
            set { _incomeFromBusiness = value; }
        }

        public double CapitalGains
        {
            get { return _capitalGains; }
            set { _capitalGains = value; }
        }
    }

    /// <summary>
    /// One deduction row: a section identifier and name with gross, deductible and qualifying
    /// amounts, plus three ints whose use lies with the code that fills them.
    /// </summary>
    public class ChapterVIADetail
    {
        private int _grossIndex;
        private int _deductibeIndex;
        private string _salarysecname;
        private int _salarysecid;
        private double _grossAmt;
        private double _deductibeAmt;
        private double _qualifyAmt;
        private int _secColumnNo;

        /// <summary>
        /// A plain int with no range check, like deductibeIndex and SectionColNo below.
        /// </summary>
        public int grossIndex
        {
            get { return _grossIndex; }
            set { _grossIndex = value; }
        }

        public int deductibeIndex
        {
            get { return _deductibeIndex; }
            set { _deductibeIndex = value; }
        }

        public string SalarySectionName
        {
            get { return _salarysecname; }
            set { _salarysecname = value; }
        }

        public int SalarySectionID
        {
            get { return _salarysecid; }
            set { _salarysecid = value; }
        }

        /// <summary>
        /// QualifyingAmount below is stored on its own, not worked out from GrossAmount and
        /// DeductibleAmount.
        /// </summary>
        public double GrossAmount
        {
            get { return _grossAmt; }
            set { _grossAmt = value; }
        }

        public double DeductibleAmount
        {
            get { return _deductibeAmt; }
            set { _deductibeAmt = value; }
        }

        public double QualifyingAmount
        {
            get { return _qualifyAmt; }
            set { _qualifyAmt = value; }
        }

        public int SectionColNo
        {
            get { return _secColumnNo; }
            set { _secColumnNo = value; }
        }
    }

    /// <summary>
    /// Pairs a salary section identifier with one amount; nothing prevents two entries in a list
    /// from sharing an identifier.
    /// </summary>
    public class Section16ADetail
    {
        private int _salarysecid;
        private double _amount;

        public int SalarySectionID
        {
            get { return _salarysecid; }
            set { _salarysecid = value; }
        }

        public double Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }
    }

    /// <summary>
    /// Like Section16ADetail, but also carries the section name and free-text remarks. The name is
    /// held apart from the identifier, so the two can disagree.
    /// </summary>
    public class Section10Detail
    {
        private string _salarysecname;
        private int _salarysecid;
        private double _amount;
        private string _remarks;

        public string SalarySectionName
        {
            get { return _salarysecname; }
            set { _salarysecname = value; }
        }

        public int SalarySectionID
        {
            get { return _salarysecid; }
            set { _salarysecid = value; }
        }

        public double Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        public string Remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }
    }
}
