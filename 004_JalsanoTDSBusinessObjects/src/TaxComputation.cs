/*
 * Data shapes for an income-tax computation, with no calculation logic. TaxComputation extends
 * SalaryDetails and gathers income figures, the employee, and lists of allowances, other incomes
 * and taxable perquisites for one computation. The remaining classes are records for deductions,
 * perquisites, medical reimbursements, salary heads, loans and tax slabs. Allowance derives from
 * SalaryHeads, so each allowance carries both its head's configuration and its own amounts. The
 * only derived values are the two FormattedValue getters, which join fields with "|" separators.
 * No type checks ranges or relationships between its amounts, so callers must keep them
 * consistent.
 */
using System;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Adds other-income, house-property, capital-gains and business figures on top of the salary
    /// members it inherits. It also gathers the related collections, so one object can carry
    /// everything a computation needs.
    /// </summary>
    public class TaxComputation:SalaryDetails
    {
        private int otherIncomeId;
        public  int OtherIncomeID
        {
            get { return otherIncomeId; }
            set { otherIncomeId = value; }
        }
        private double incomeFromHousePropertyLetOut;
        public double IncomeFromHousePropertyLetOut
        {
            get { return incomeFromHousePropertyLetOut; }
            set { incomeFromHousePropertyLetOut = value; }
        }
        private double incomeFromHousePropertySelf;
        public double IncomeFromHousePropertySelf
        {
            get { return incomeFromHousePropertySelf; }
            set { incomeFromHousePropertySelf = value; }
        }
       
        private double interestOnSBAccount;
        public double InterestOnSBAccount
        {
            get { return interestOnSBAccount; }
            set { interestOnSBAccount = value; }
        }
        private double longTermCapitalGains;
        public double LongTermCapitalGains
        {
            get { return longTermCapitalGains; }
            set { longTermCapitalGains = value; }
        }
        private double shortTermCapitalGains;
        public double ShortTermCapitalGains
        {
            get { return shortTermCapitalGains; }
            set { shortTermCapitalGains = value; }
        }
        /// <summary>
        /// This is nullable, unlike the other income figures, so "not supplied" (null) stays
        /// distinct from an actual zero.
        /// </summary>
        private double? businessProfession;
        public double? BusinessProfession
        {
            get { return businessProfession; }
            set { businessProfession = value; }
        }
        /// <summary>
        /// This single OtherIncome is stored apart from the OtherIncomes list. Setting one does not
        /// update the other.
        /// </summary>
        private OtherIncome otherIncome;
        public OtherIncome OtherIncome
        {
            get { return otherIncome; }
            set { otherIncome = value; }
        }
        /// <summary>
        /// Like the other list fields here, this has no initializer, so the getter returns null
        /// until a caller assigns a list. Callers must check for null before iterating or adding.
        /// </summary>
        private List<OtherIncome> otherIncomeS;
        public List<OtherIncome> OtherIncomes
        {
            get { return otherIncomeS; }
            set { otherIncomeS = value; }
        }
        /// <summary>
        /// The property has the same name as its element type. Inside this class, a bare
        /// TaxablePerquisite in an expression resolves through C#'s same-name member/type rule, so
        /// qualify it when the type is meant.
        /// </summary>
        private List<TaxablePerquisite> taxablePeruisite;
        public List<TaxablePerquisite> TaxablePerquisite
        {
            get { return taxablePeruisite; }
            set { taxablePeruisite = value; }
        }
        /// <summary>
        /// This builds the string on every read, from eight members inherited from SalaryDetails,
        /// joined in a fixed order with seven "|" separators. Any consumer that splits the string
        /// depends on that order. A null reference or null nullable value contributes an empty
        /// segment. Numbers are formatted with the current culture, so the decimal separator can
        /// change between machines.
        /// </summary>
        public string FormattedValue
        {
            get {
                return PerkWhereAccIsUnfurnished + "|" +
                PerkFurnishedValue + "|" + CostOfFurniture + "|" + FurnitureRentals + "|" +
                PerquisiteValueOfFurniture + "|" + PerkFurnishedTotal + "|" + RentPaidByEmployee + "|" +
                ValueOfPerquisites;
            }
        }
        
        private Employee employee;
        public Employee Employee
        {
            get { return employee; }
            set { employee = value; }
        }
        private List<Allowance> allowances;
        public List<Allowance> Allowances
        {
            get { return allowances; }
            set { allowances = value; }
        }
        /// <summary>
        /// This is a plain double that defaults to 0 when never set.
        /// </summary>
        private double ptAmount;
        public double PTAmount
        {
            get { return ptAmount; }
            set { ptAmount = value; }
        }
    }

    /// <summary>
    /// Represents one other-income entry, keyed by SourceID. Amount and Exempt are stored
    /// independently. Nothing derives a taxable figure from them or checks that Exempt does not
    /// exceed Amount.
    /// </summary>
    public class OtherIncome
    {
        private int sourceID;
        public int SourceID
        {
            get { return sourceID; }
            set { sourceID = value; }
        }
        private double amnt;
        public double Amount
        {
            get { return amnt; }
            set { amnt = value; }
        }
        private double exempt;
        public double Exempt
        {
            get { return exempt; }
            set { exempt = value; }
        }
    }
    /// <summary>
    /// This is the only class in this file marked Serializable. Field-based serializers such as
    /// BinaryFormatter write the private i-prefixed fields, so renaming those fields changes the
    /// serialized form.
    /// </summary>
    [Serializable]
    public class CVIA80C
    {
        private int iCOMID;
        public int COMID
        {
            get { return iCOMID; }
            set { iCOMID = value; }
        }
        private int iCVIA80CID;
        public int CVIA80CID
        {
            get { return iCVIA80CID; }
            set { iCVIA80CID = value; }
        }
        private int iCVIA80CDetID;
        public int CVIA80CDetID
        {
            get { return iCVIA80CDetID; }
            set { iCVIA80CDetID = value; }
        }
        private string iCVIA80CDESC;
        public string CVIA80CDESC
        {
            get { return iCVIA80CDESC; }
            set { iCVIA80CDESC = value; }
        }
        /// <summary>
        /// Gross, qualifying and deductible amounts are three independent values. No relation
        /// between them, such as deductible not exceeding qualifying, is enforced here.
        /// </summary>
        private double iGrossAmount;
        public double GrossAmount
        {
            get { return iGrossAmount; }
            set { iGrossAmount = value; }
        }
        private double iQualifyingAmount;
        public double QualifyingAmount
        {
            get { return iQualifyingAmount; }
            set { iQualifyingAmount = value; }
        }
        private double iDeductibleAmount;
        public double DeductibleAmount
        {
            get { return iDeductibleAmount; }
            set { iDeductibleAmount = value; }
        }
        /// <summary>
        /// This defaults to false for every newly constructed instance until set.
        /// </summary>
        private bool iIsOriginal;
        public bool IsOriginal
        {
            get { return iIsOriginal; }
            set { iIsOriginal = value; }
        }
    }

    /// <summary>
    /// Unlike CVIA80C, this class holds GrossAmount and QualifyingAmount as strings. Callers must
    /// parse them before doing arithmetic, and must handle null or non-numeric text.
    /// </summary>
    public class ChapterVIADetailforComputation
    {
        private int chapterVIADetailID;
        public int ChapterVIADetailID
        {
            get { return chapterVIADetailID; }
            set { chapterVIADetailID = value; }
        }
        private int salarySectionID;
        public int SalarySectionID
        {
            get { return salarySectionID; }
            set { salarySectionID = value; }
        }
        private string salarySectionName;
        public string SalarySectionName
        {
            get { return salarySectionName; }
            set { salarySectionName = value; }
        }
        private string grossAmount;
        public string GrossAmount
        {
            get { return grossAmount; }
            set { grossAmount = value; }
        }
        private string qualifyingAmount;
        public string QualifyingAmount
        {
            get { return qualifyingAmount; }
            set { qualifyingAmount = value; }
        }
        /// <summary>
        /// Condi1 and Condi2 are independent flags that default to false.
        /// </summary>
        private bool condi1;
        public bool Condi1
        {
            get { return condi1; }
            set { condi1 = value; }
        }
        private bool condi2;
        public bool Condi2
        {
            get { return condi2; }
            set { condi2 = value; }
        }
    }

    /// <summary>
    /// Holds one perquisite row, identified by COMID, PerkID and MonthID. TaxableAmount is stored,
    /// not computed, so setting GrossAmount or ExemptAmount does not update it.
    /// </summary>
    public class TaxablePerquisite
    {
        private int cOMID;
        public int COMID
        {
            get { return cOMID; }
            set { cOMID = value; }
        }
        private int perkID;
        public int PerkID
        {
            get { return perkID; }
            set { perkID = value; }
        }
        /// <summary>
        /// No range is enforced on MonthID. Any int, including 0 by default, is accepted.
        /// </summary>
        private int monthID;
        public int MonthID
        {
            get { return monthID; }
            set { monthID = value; }
        }
        private string taxablePerquisiteName;
        public string TaxablePerquisiteName
        {
            get { return taxablePerquisiteName; }
            set { taxablePerquisiteName = value; }
        }
        private double grossAmount;
        public double GrossAmount
        {
            get { return grossAmount; }
            set { grossAmount = value; }
        }
        private double exemptAmount;
        public double ExemptAmount
        {
            get { return exemptAmount; }
            set { exemptAmount = value; }
        }
        private double taxableAmount;
        public double TaxableAmount
        {
            get { return taxableAmount; }
            set { taxableAmount = value; }
        }
    }
    /// <summary>
    /// As with TaxablePerquisite, the three amounts are set separately. TaxableAmount does not
    /// follow from GrossAmount and ExemptAmount.
    /// </summary>
    public class MedicalReimbursement
    {
        private int medicalID;
        public int MedicalID
        {
            get { return medicalID; }
            set { medicalID = value; }
        }
        private double grossAmount;
        public double GrossAmount
        {
            get { return grossAmount; }
            set { grossAmount = value; }
        }
        private double exemptAmount;
        public double ExemptAmount
        {
            get { return exemptAmount; }
            set { exemptAmount = value; }
        }
        private double taxableAmount;
        public double TaxableAmount
        {
            get { return taxableAmount; }
            set { taxableAmount = value; }
        }
    }

    /// <summary>
    /// Describes a salary head and its tax treatment. Allowance inherits all of these members, so
    /// any change here also changes every Allowance.
    /// </summary>
    public class SalaryHeads
    {
        private int salaryHeadID;
        public int SalaryHeadID
        {
            get { return salaryHeadID; }
            set { salaryHeadID = value; }
        }
        private string salaryHead;
        public string SalaryHead
        {
            get { return salaryHead; }
            set { salaryHead = value; }
        }
        private string salaryAbbrevation; 
        public string SalaryAbbrevation
        {
            get { return salaryAbbrevation; }
            set { salaryAbbrevation = value; }
        }
        private double exemptAmount;
        public double ExemptAmount
        {
            get { return exemptAmount; }
            set { exemptAmount = value; }
        }
        private bool isEarning;
        public bool IsEarning
        {
            get { return isEarning; }
            set { isEarning = value; }
        }
        private bool includeus10;
        public bool Includeus10
        {
            get { return includeus10; }
            set { includeus10 = value; }
        }
        /// <summary>
        /// The four percentage fields accept any double. Whether a value such as 40 or 0.4 is meant
        /// is decided by the callers, not here.
        /// </summary>
        private double basicPer;
        public double BasicPer
        {
            get { return basicPer; }
            set { basicPer = value; }
        }
        private double daPer;
        public double DAPer
        {
            get { return daPer; }
            set { daPer = value; }
        }
        private double hraPer;
        public double HRAPer
        {
            get { return hraPer; }
            set { hraPer = value; }
        }
        private double epfPer;
        public double EPFPer
        {
            get { return epfPer; }
            set { epfPer = value; }
        }
        private bool includeinTax;
        public bool IncludeinTax
        {
            get { return includeinTax; }
            set { includeinTax = value; }
        }
        private int c80CID;
        public int C80CID
        {
            get { return c80CID; }
            set { c80CID = value; }
        }
        /// <summary>
        /// StartIndex and FieldLength are unchecked ints. Nothing prevents negative values or
        /// overlapping ranges between heads.
        /// </summary>
        private int startindex;
        public int StartIndex
        {
            get { return startindex; }
            set { startindex = value; }
        }
        private int fieldlength;
        public int FieldLength
        {
            get { return fieldlength; }
            set { fieldlength = value; }
        }
        private bool isEditable;
        public bool IsEditable
        {
            get { return isEditable; }
            set { isEditable = value; }
        }
    }

    /// <summary>
    /// Extends SalaryHeads with per-branch, per-month amounts and HRA inputs. One object therefore
    /// holds both a head's configuration and its figures for a period.
    /// </summary>
    public class Allowance :SalaryHeads
    {
        private int branchId;
        public int BranchID
        {
            get { return branchId; }
            set { branchId = value; }
        }

        private int rowNo;
        public int RowNo
        {
            get { return rowNo; }
            set { rowNo = value; }
        }
        private int salDetailID;
        public int SalDetailID
        {
            get { return salDetailID; }
            set { salDetailID = value; }
        }

        private int monthId;
        public int MonthID
        {
            get { return monthId; }
            set { monthId = value; }
        }
        private int comID;
        public int COMID
        {
            get { return comID; }
            set { comID = value; }
        }
        private string refNo;
        public string RefNo
        {
            get { return refNo; }
            set { refNo = value; }
        }
        private bool isSec16;
        public bool IsSection16
        {
            get { return isSec16; }
            set { isSec16 = value; }
        }
        
        /// <summary>
        /// The three gross amounts are separate stored values. Nothing totals them.
        /// </summary>
        private double grossAmt1;
        public double GrossAmount1
        {
            get { return grossAmt1; }
            set { grossAmt1 = value; }
        }
        private double grossAmt2;
        public double GrossAmount2
        {
            get { return grossAmt2; }
            set { grossAmt2 = value; }
        }
        private double grossAmt3;
        public double GrossAmount3
        {
            get { return grossAmt3; }
            set { grossAmt3 = value; }
        }
        
        
        private double recoveryAmount;
        public double RecoveryAmount
        {
            get { return recoveryAmount; }
            set { recoveryAmount = value; }
        }
        private double netAmt;
        public double NetAmt
        {
            get { return netAmt; }
            set { netAmt = value; }
        }
        private double basic;
        public double Basic
        {
            get { return basic; }
            set { basic = value; }
        }
        private double da;
        public double DA
        {
            get { return da; }
            set { da = value; }
        }
        private double hra;
        public double HRA
        {
            get { return hra; }
            set { hra = value; }
        }
        private double epf;
        public double EPF
        {
            get { return epf; }
            set { epf = value; }
        }
        /// <summary>
        /// ExemptedAmount is separate from ExemptAmount inherited from SalaryHeads. FormattedValue
        /// below reads ExemptAmount, so setting only ExemptedAmount leaves that segment at its
        /// default of 0.
        /// </summary>
        private double exemptedAmount;
        public double ExemptedAmount
        {
            get { return exemptedAmount; }
            set { exemptedAmount = value; }
        }
        private bool isMetroResident;
        public bool IsMetroResident
        {
            get { return isMetroResident; }
            set { isMetroResident = value; }
        }
        private double rentPaid;
        public double RentPaid
        {
            get { return rentPaid; }
            set { rentPaid = value; }
        }
        private int scale;
        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }
        /// <summary>
        /// The property HRAIndi is backed by the int field temphraindi. It defaults to 0.
        /// </summary>
        private int temphraindi;
        public int HRAIndi
        {
            get { return temphraindi; }
            set { temphraindi = value; }
        }
        /// <summary>
        /// This joins five values in a fixed order. For example, GrossAmount1=1000,
        /// GrossAmount2=500, IsMetroResident=true, RentPaid=2000 and ExemptAmount=0 give
        /// "1000|500|True|2000|0". The bool prints as True or False, and doubles use the current
        /// culture, so 1500.5 may print as "1500,5".
        /// </summary>
        public string FormattedValue
        {
            get
            {
                return GrossAmount1 +"|"+
                GrossAmount2 +"|"+IsMetroResident+"|"+
                RentPaid+"|"+ExemptAmount;
            }
        }
    }

    /// <summary>
    /// Holds one loan line. GrossAmount, QualifyingAmount and NetAmount are all stored
    /// independently. NetAmount is not derived from the other two.
    /// </summary>
    public class LoanNames
    {
        private int id;
        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        private int loanDetailId;
        public int LoanDetailID
        {
            get { return loanDetailId; }
            set { loanDetailId = value; }
        }
        private int serialNo;
        public int SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; }
        }
        private string loanName;
        public string LoanName
        {
            get { return loanName; }
            set { loanName = value; }
        }
        private double grossAmount;
        public double GrossAmount
        {
            get { return grossAmount; }
            set { grossAmount = value; }
        }
        private double qualifyingAmount;
        public double QualifyingAmount
        {
            get { return qualifyingAmount; }
            set { qualifyingAmount = value; }
        }
        private double netAmount;
        public double NetAmount
        {
            get { return netAmount; }
            set { netAmount = value; }
        }
    }

    /// <summary>
    /// Holds one tax-slab row: an income band bounded by IncomeFrom and IncomeTo, with a Rate,
    /// grouped by CATID. Nothing checks that IncomeFrom is below IncomeTo or that slabs do not
    /// overlap. Callers must supply well-formed, ordered slabs.
    /// </summary>
    public class TaxSlab
    {
        private int sINo;
        public int SINo
        {
            get { return sINo; }
            set { sINo = value; }
        }
        private int cATID;
        public int CATID
        {
            get { return cATID; }
            set { cATID = value; }
        }
        private double incomeFrom;
        public double IncomeFrom
        {
            get { return incomeFrom; }
            set { incomeFrom = value; }
        }
        private double incomeTo;
        public double IncomeTo
        {
            get { return incomeTo; }
            set { incomeTo = value; }
        }
        private double rate;
        public double Rate
        {
            get { return rate; }
            set { rate = value; }
        }
    }
}
