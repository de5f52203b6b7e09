/*
 * Describes the defaults found for one statement: a header keyed by branch with deductor, receipt,
 * quarter, form and year text, summary counts and an interest total, plus four lists of detail
 * rows. Each row type is a plain property bag, and the three kinds of default rows share serial,
 * challan, correction-type and reason fields through CommonFields. Nothing here computes, checks
 * or links values: the counts, the interest total and the list contents are each set independently
 * by the caller. Fresh objects carry zero numbers, null strings and lists, and DateTime.MinValue
 * dates until filled.
 */
using System;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Root object of the graph; callers read the header fields and walk the four lists to reach
    /// individual default rows.
    /// </summary>
    public class Defaults
    {
        int _DefaultID;
        int _BranchID;
        string _TAN;
        string _DeductorName;
        string _DeductorCategory;
        string _ReceiptNo;
        string _Quarter;
        string _FormNo;
        string _FinancialYear;
        /// <summary>
        /// These counts are plain stored numbers; no code keeps them equal to the lengths of the
        /// matching lists below, so a reader comparing them must not assume they agree.
        /// </summary>
        int _ShortDeductionCount;
        int _ShortPaymentCount;
        int _LatePaymentCount;
        /// <summary>
        /// Held as double, the same type as the row amounts below; no code here relates it to the
        /// per-row interest values.
        /// </summary>
        double _InterestAmount;

        /// <summary>
        /// None of the four lists is created here, so each starts as null until a caller assigns
        /// one; code that adds rows must assign a list first, and readers should treat null as no
        /// rows.
        /// </summary>
        List<CorrectionReceiptDetails> _CorrReciptDetailsList; 

        List<ShortDeductionDetail> _ShortDedutionDetailsList;
        List<ShortPaymentDetail> _ShortPaymentDetailssList;
        List<LatePaymentDetail> _LatePaymentDetailssList;


        public int DefaultID
        {
            get { return _DefaultID; }
            set { _DefaultID = value; }
        }
        public int BranchID
        {
            get { return _BranchID; }
            set { _BranchID = value; }
        }
        public string TAN
        {
            get { return _TAN; }
            set { _TAN = value; }
        }
        public string DeductorName
        {
            get { return _DeductorName; }
            set { _DeductorName = value; }
        }
        public string DeductorCategory
        {
            get { return _DeductorCategory; }
            set { _DeductorCategory = value; }
        }
        public string ReceiptNo
        {
            get { return _ReceiptNo; }
            set { _ReceiptNo = value; }
        }
        public string Quarter
        {
            get { return _Quarter; }
            set { _Quarter = value; }
        }
        public string FormNo
        {
            get { return _FormNo; }
            set { _FormNo = value; }
        }
        public string FinancialYear
        {
            get { return _FinancialYear; }
            set { _FinancialYear = value; }
        }
        public int ShortDeductionCount
        {
            get { return _ShortDeductionCount; }
            set { _ShortDeductionCount = value; }
        }
        public int ShortPaymentCount
        {
            get { return _ShortPaymentCount; }
            set { _ShortPaymentCount = value; }
        }
        public int LatePaymentCount
        {
            get { return _LatePaymentCount; }
            set { _LatePaymentCount = value; }
        }
        public double InterestAmount
        {
            get { return _InterestAmount; }
            set { _InterestAmount = value; }
        }



        /// <summary>
        /// The setter stores the caller's list reference as is, so later changes the caller makes
        /// to that same list show through this property too.
        /// </summary>
        public List<CorrectionReceiptDetails> CorrReciptDetails
        {
            get { return _CorrReciptDetailsList; }
            set { _CorrReciptDetailsList = value; }
        }

        public List<ShortDeductionDetail> ShortDedutionDetails
        {
            get { return _ShortDedutionDetailsList; }
            set { _ShortDedutionDetailsList = value; }
        }

        public List<ShortPaymentDetail> ShortPaymentDetails
        {
            get { return _ShortPaymentDetailssList; }
            set { _ShortPaymentDetailssList = value; }
        }

        public List<LatePaymentDetail> LatePaymentDetails
        {
            get { return _LatePaymentDetailssList; }
            set { _LatePaymentDetailssList = value; }
        }
    }

    /// <summary>
    /// One receipt entry for the correction list; Sno is a plain number with no uniqueness or
    /// ordering enforced here, and ReceiptDate reads DateTime.MinValue if never set.
    /// </summary>
    public class CorrectionReceiptDetails
    {
        int _Sno;
        string _ReceiptNo;
        DateTime _ReceiptDate;
        public int Sno
        {
            get { return _Sno; }
            set { _Sno = value; }
        }
        public string ReceiptNo
        {
            get { return _ReceiptNo; }
            set { _ReceiptNo = value; }
        }
        public DateTime ReceiptDate
        {
            get { return _ReceiptDate; }
            set { _ReceiptDate = value; }
        }
    }
    /// <summary>
    /// Base for the three default row types, carrying the fields every kind of default row has;
    /// CorrectionType and Reason are free values with no range or content checked here.
    /// </summary>
    public class CommonFields
    {
        int _SerialNo;
        int _ChallanRecordNo;
        int _ChallanNo;
        int _CorrectionType;
        string _Reason;

        public int SerialNo
        {
            get { return _SerialNo; }
            set { _SerialNo = value; }
        }
        public int ChallanRecordNo
        {
            get { return _ChallanRecordNo; }
            set { _ChallanRecordNo = value; }
        }
        public int ChallanNo
        {
            get { return _ChallanNo; }
            set { _ChallanNo = value; }
        }
        public int CorrectionType
        {
            get { return _CorrectionType; }
            set { _CorrectionType = value; }
        }  
        public string Reason
        {
            get { return _Reason; }
            set { _Reason = value; }
        }
    }
    /// <summary>
    /// A short-deduction row: deductee identity, section and reason codes, rate, the amounts paid,
    /// deductible and deducted, and the shortfall with its interest. ShortDeductionAmount is
    /// stored, not derived from AmountDeductible minus AmountDeducted, so the caller keeps them
    /// consistent: deductible 1000 and deducted 800 leave ShortDeductionAmount at 0 here unless 200
    /// is set.
    /// </summary>
    public class ShortDeductionDetail : CommonFields
    {
        DateTime _DepositDate;
        int _DeducteeSerialno;
        string _PAN;
        string _Name;
        string _Category;
        string _SectionCode;
        string _ReasonCode;
        /// <summary>
        /// TaxRateFlag is a separate string beside the numeric TaxRate; this class does not tie the
        /// two together.
        /// </summary>
        string _TaxRateFlag;
        double _TaxRate;
        DateTime _PaymentDate;
        double _AmountPaid;
        double _AmountDeductible;
        double _AmountDeducted;
        double _ShortDeductionAmount;
        double _ShortDeductionInterest;
        /// <summary>
        /// DeductionDate and PaymentDate are independent; an unset one reads as DateTime.MinValue,
        /// which callers can test to spot a missing date.
        /// </summary>
        DateTime _DeductionDate;
        string _Remarks;

        public DateTime DepositDate
        {
            get { return _DepositDate; }
            set { _DepositDate = value; }
        }
        public int DeducteeSerialno
        {
            get { return _DeducteeSerialno; }
            set { _DeducteeSerialno = value; }
        }
        public string PAN
        {
            get { return _PAN; }
            set { _PAN = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string Category
        {
            get { return _Category; }
            set { _Category = value; }
        }
        public string SectionCode
        {
            get { return _SectionCode; }
            set { _SectionCode = value; }
        }
        public string ReasonCode
        {
            get { return _ReasonCode; }
            set { _ReasonCode = value; }
        }
        public string TaxRateFlag
        {
            get { return _TaxRateFlag; }
            set { _TaxRateFlag = value; }
        }
        public double TaxRate
        {
            get { return _TaxRate; }
            set { _TaxRate = value; }
        }
        public DateTime PaymentDate
        {
            get { return _PaymentDate; }
            set { _PaymentDate = value; }
        }
        public double AmountPaid
        {
            get { return _AmountPaid; }
            set { _AmountPaid = value; }
        }
        public double AmountDeductible
        {
            get { return _AmountDeductible; }
            set { _AmountDeductible = value; }
        }
        public double AmountDeducted
        {
            get { return _AmountDeducted; }
            set { _AmountDeducted = value; }
        }
        public double ShortDeductionAmount
        {
            get { return _ShortDeductionAmount; }
            set { _ShortDeductionAmount = value; }
        }
        public double ShortDeductionInterest
        {
            get { return _ShortDeductionInterest; }
            set { _ShortDeductionInterest = value; }
        }
        public DateTime DeductionDate
        {
            get { return _DeductionDate; }
            set { _DeductionDate = value; }
        }
        public string Remarks
        {
            get { return _Remarks; }
            set { _Remarks = value; }
        }
    }
    /// <summary>
    /// A short-payment row comparing a challan's amount with the TDS mapped to it and the TDS
    /// deposited; the shortfall and its interest are stored values, not computed from the others.
    /// </summary>
    public class ShortPaymentDetail : CommonFields
    {
        /// <summary>
        /// This ChallanRecordNo hides the one inherited from CommonFields, so the object holds two
        /// separate values: code typed as ShortPaymentDetail sees this one, while code working
        /// through a CommonFields reference reads and writes the base field.
        /// </summary>
        int _ChallanRecordNo;
        int _ChallanVoucherNo;
        string _BsrCode;
        DateTime _ChallanDate;
        DateTime _DepositDate;
        string _Section;
        double _ChallanAmount;
        double _TDSMapped;
        double _TDSDeposited;
        double _ShortPaymentAmount;
        double _ShortPaymentInterest;

        public int ChallanRecordNo
        {
            get { return _ChallanRecordNo; }
            set { _ChallanRecordNo = value; }
        }
        public int ChallanVoucherNo
        {
            get { return _ChallanVoucherNo; }
            set { _ChallanVoucherNo = value; }
        }
        public string BsrCode
        {
            get { return _BsrCode; }
            set { _BsrCode = value; }
        }
        public DateTime ChallanDate
        {
            get { return _ChallanDate; }
            set { _ChallanDate = value; }
        }
        public DateTime DepositDate
        {
            get { return _DepositDate; }
            set { _DepositDate = value; }
        }
        public string Section
        {
            get { return _Section; }
            set { _Section = value; }
        }
        public double ChallanAmount
        {
            get { return _ChallanAmount; }
            set { _ChallanAmount = value; }
        }
        public double TDSMapped
        {
            get { return _TDSMapped; }
            set { _TDSMapped = value; }
        }
        public double TDSDeposited
        {
            get { return _TDSDeposited; }
            set { _TDSDeposited = value; }
        }
        public double ShortPaymentAmount
        {
            get { return _ShortPaymentAmount; }
            set { _ShortPaymentAmount = value; }
        }
        public double ShortPaymentInterest
        {
            get { return _ShortPaymentInterest; }
            set { _ShortPaymentInterest = value; }
        }
    }
    /// <summary>
    /// A late-payment row for one deductee: payment, deduction, deposit and due dates, the tax
    /// deposited, a month count and two interest figures.
    /// </summary>
    public class LatePaymentDetail : CommonFields
    {
        int _DeducteeSerialNo;
        string _DeducteePAN;
        string _DeducteeName;
        DateTime _PaymentDate;
        DateTime _DeductionDate;
        /// <summary>
        /// BookCashFlag is free text; no set of allowed values is enforced here.
        /// </summary>
        string _BookCashFlag;
        double _TaxDeopsited;
        DateTime _DepositDate;
        DateTime _DueDate;
        /// <summary>
        /// MonthofDefault is a stored count, not computed here from DueDate and DepositDate.
        /// </summary>
        int _MonthofDefault;
        /// <summary>
        /// The two interest values are kept side by side; this class neither sums them nor ties
        /// either one to InterestAmount on Defaults.
        /// </summary>
        double _LatePaymentIntersetA;
        double _LatePaymentIntersetC;

        public int DeducteeSerialNo
        {
            get { return _DeducteeSerialNo; }
            set { _DeducteeSerialNo = value; }
        }
        public string DeducteePAN
        {
            get { return _DeducteePAN; }
            set { _DeducteePAN = value; }
        }
        public string DeducteeName
        {
            get { return _DeducteeName; }
            set { _DeducteeName = value; }
        }
        public DateTime PaymentDate
        {
            get { return _PaymentDate; }
            set { _PaymentDate = value; }
        }
        public DateTime DeductionDate
        {
            get { return _DeductionDate; }
            set { _DeductionDate = value; }
        }
        public string BookCashFlag
        {
            get { return _BookCashFlag; }
            set { _BookCashFlag = value; }
        }
        public double TaxDeopsited
        {
            get { return _TaxDeopsited; }
            set { _TaxDeopsited = value; }
        }
        public DateTime DepositDate
        {
            get { return _DepositDate; }
            set { _DepositDate = value; }
        }
        public DateTime DueDate
        {
            get { return _DueDate; }
            set { _DueDate = value; }
        }
        public int MonthofDefault
        {
            get { return _MonthofDefault; }
            set { _MonthofDefault = value; }
        }
        public double LatePaymentIntersetA
        {
            get { return _LatePaymentIntersetA; }
            set { _LatePaymentIntersetA = value; }
        }
        public double LatePaymentIntersetC
        {
            get { return _LatePaymentIntersetC; }
            set { _LatePaymentIntersetC = value; }
        }
    }

}
