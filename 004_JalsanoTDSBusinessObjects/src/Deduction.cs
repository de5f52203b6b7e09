/*
 * Holds one deduction as a flat set of private fields, each exposed by a property whose getter
 * returns the field and whose setter stores the given value unchanged. No member computes,
 * validates or links one value to another, so the code that fills the object must keep related
 * values consistent, for example totals and their parts, ids and names, or numbers and their
 * printable forms. The class adds these members on top of BaseDeduction. AccessDeduction extends
 * it and can reach these fields only through the public properties, because the fields are
 * private.
 */
using System;
using Jalsano.Framework;


namespace Jalsano.TDS.BusinessObjects
{
    #region Deduction

    /// <summary>
    /// Deduction Business Logic, use Jalsano.TDS.BusinessObjects.Deduction.
    /// </summary>
    public class Deduction : BaseDeduction
    {
        #region variable declarations

        /// <summary>
        /// None of these fields has an initialiser, so until a setter runs the String fields hold
        /// null, the numeric fields 0, the Boolean fields false, the DateTime fields
        /// DateTime.MinValue and the two Nullable&lt;double&gt; fields null; a consumer reading a
        /// fresh object sees these defaults, not an error.
        /// </summary>
        private Audit _DeductionAudit;
        private Int64 _TimeStamp;
        private String _DeducteeBranch;
        private String _BankName;
        private Double _ExtraAmount;
        /// <summary>
        /// Only a stored flag: nothing in this class compares PaymentMade or any other amount with
        /// a limit, so it changes only when it is assigned.
        /// </summary>
        private Boolean _IsThresholdCrossed;
        /// <summary>
        /// The branch and parent-branch ids are kept apart from their names and codes, and setting
        /// an id looks nothing up, so a caller that changes one of the three must set the other two
        /// as well; DeducteeBranch is likewise unrelated to BranchName.
        /// </summary>
        private String _BranchName;
        private String _BranchCode;
        private Int32 _BranchId;
        private String _ParentBranchName;
        private String _ParentBranchCode;
        private Int32 _ParentBranchId;
        /// <summary>
        /// _FormType holds a FormType value while _FormType1 further down holds a String; the two
        /// are independent, so writing one leaves the other as it was.
        /// </summary>
        private FormType _FormType;
        private Int32 _ChallanID;
        private Int32 _ReportPaymentID;
        private Int32 _SerialNo;
        private Int32 _DeducteeID;
        private Int32 _DeducteeSerialNo;
        private Int32 _EReturnID;
        private String _Mode;
        private String _DeducteePAN;
        private String _ReferenceNo;
        /// <summary>
        /// The Last... fields are separate from DeducteePAN and DeducteePANReference, and assigning
        /// a new DeducteePAN does not copy the old value into them, so keeping a previous value is
        /// left to the caller.
        /// </summary>
        private String _LastDeducteePAN;
        private String _DeducteePANReference;
        private String _LastDeducteePANReference;
        private Double _PaymentMade;
        private DateTime _PaymentDate;
        /// <summary>
        /// The four rates are plain Doubles with no range check, so both 10 and 0.10 are accepted
        /// as they stand, and no member multiplies any of them by PaymentMade; a tax amount is
        /// never produced here.
        /// </summary>
        private Double _IncomeTaxRate;
        private Double _SurchargeRate;
        private Double _EducationCessRate;
        private Double _TaxDeductedRate;
        private Int32 _NonDeductionReason;
        private Boolean _BookEntry;
        private Boolean _GrossingUp;
        private String _UTN;
        private Boolean _IsPANValidatedByITD;
        private Boolean _IsTaxInfoEditable;
        private Int32 _DedChallanLinkID;
        /// <summary>
        /// _ChallanSerialNo and _ChallanSrNo below are two distinct fields with their own
        /// properties; writing through one property leaves the other unchanged.
        /// </summary>
        private Int32 _ChallanSerialNo;
        private String _BankChallanNo;
        /// <summary>
        /// Unlike PaymentDate and CertificateDate, the challan paid date is a String, so it is
        /// neither parsed nor checked and keeps whatever format the caller supplied.
        /// </summary>
        private String _ChallanPaidDate;
        private Double _ChallanIncomeTax;
        private Double _ChallanSurcharge;
        private Double _ChallanEduCess;
        /// <summary>
        /// ChallanTotal is stored, not summed: with ChallanIncomeTax 100, ChallanSurcharge 10 and
        /// ChallanEduCess 3 it stays 0 until assigned, and later changes to the parts do not alter
        /// it.
        /// </summary>
        private Double _ChallanTotal;
        private Int32 _ChallanQuarter;
        private Int32 _NonEmployeeCode;
        private Int32 _ChallanCode;
        private String _BSRCode;
        /// <summary>
        /// The integer certificate number, its String counterpart PrintCertNo and the
        /// IsCertificateGiven flag are stored independently; PrintCertNo is not formatted from
        /// CertificateNo, and the flag does not follow either of them.
        /// </summary>
        private Int32 _CertificateNo;
        private String _PrintCertNo;
        private DateTime _CertificateDate;
        private Boolean _IsCertificateGiven;
        /// <summary>
        /// An Int32 rather than a Boolean, so any integer is accepted and this class gives no
        /// meaning to particular values.
        /// </summary>
        private Int32 _HasDeduction;
        private StatusProcess _StatusID;
        private Int32 _ChallanSrNo;
        private DateTime _CreatedOn;
        private PurchaseOrder _purchaseOrder;
        private Boolean _IncludeST;
        /// <summary>
        /// These two amounts are nullable, so unlike the other Double fields they can tell a value
        /// that was never supplied (null) apart from zero; IncludeST is a separate flag and is not
        /// tied to whether either amount has a value.
        /// </summary>
        private Nullable<double> _STAmount1;
        private Nullable<double> _STAmount2;
        private String _InvoiceNo;
        private DateTime _InvoiceDate;
        /// <summary>
        /// _taxRate is separate from _TaxDeductedRate and the other rates above; none of them is
        /// copied into another.
        /// </summary>
        private Double _taxRate;
        private String _NatureOfService;
        private Boolean _IsUsed;
        private Int32 _CertDetailID;
        /// <summary>
        /// The plain cess fields and their sec-prefixed counterparts further down (_secSBCess,
        /// _secKKCess) are independent values, as are _CertificateNo and _secCertNo; setting one of
        /// a pair never changes the other.
        /// </summary>
        private Double _SBCess;
        private Int32 _RTBranchID;
        /// <summary>
        /// No member relates BalanceAmount, Amount and TotalAmount, so each holds exactly what was
        /// last assigned; for instance, setting TotalAmount to 500 and Amount to 200 leaves
        /// BalanceAmount at 0.
        /// </summary>
        private Double _BalanceAmount;
        private Double _Amount;
        private Double _TotalAmount;
        private String _FormType1;
        private String _AccountNo;
        private Boolean _IsMultipleConcession;
        private String _secCertNo;
        private Int32 _secCertDetailID;
        private Boolean _IsSecConLimitCrossed;
        private Double _secSBCess;
        private Double _KKCess;
        private Double _secKKCess;
        private String _emailDed;
        private String _contactNoDed;
        private String _addressDed;
        private String _identNumDed;
        private String _Remarks1;
        private String _Remarks3;
        /// <summary>
        /// Kept on each instance, yet nothing here counts anything; it holds whatever value the
        /// caller stores.
        /// </summary>
        private Int32 _RecordCount;
        private String _TRANSACTIONSEQNO;
        private String _ADDITIONALFIELD2;
        private Double _AmtCashDrawn;



        #endregion

        #region properties

        /// <summary>
        /// Standard property DeductionAudit
        /// </summary>

        public Audit DeductionAudit
        {
            get { return this._DeductionAudit; }
            set { this._DeductionAudit = value; }
        }

        /// <summary>
        /// Standard Record Timestamp
        /// </summary>
        public Int64 TimeStamp
        {
            // The class neither generates nor compares this Int64; it changes only when assigned.
            get { return this._TimeStamp; }
            set { this._TimeStamp = value; }

        }
        public String DeducteeBranch
        {
            get { return _DeducteeBranch; }
            set { _DeducteeBranch = value; }
        }
        public String BankName
        {
            get { return _BankName; }
            set { _BankName = value; }
        }
        public Double ExtraAmount
        {
            get { return _ExtraAmount; }
            set { _ExtraAmount = value; }
        }
        public Boolean IsThresholdCrossed
        {
            get { return _IsThresholdCrossed; }
            set { _IsThresholdCrossed = value; }
        }
        public String BranchName
        {
            get { return _BranchName; }
            set { _BranchName = value; }
        }
        public String BranchCode
        {
            get { return _BranchCode; }
            set { _BranchCode = value; }
        }
        public Int32 BranchId
        {
            get { return _BranchId; }
            set { _BranchId = value; }
        }
        public String ParentBranchName
        {
            get { return _ParentBranchName; }
            set { _ParentBranchName = value; }
        }
        public String ParentBranchCode
        {
            get { return _ParentBranchCode; }
            set { _ParentBranchCode = value; }
        }
        public Int32 ParentBranchId
        {
            get { return _ParentBranchId; }
            set { _ParentBranchId = value; }
        }
        /// <summary>
        /// The property shares its name with its type FormType; C# resolves such a name to the
        /// property or the type from context, and here the getter and setter simply read and write
        /// _FormType.
        /// </summary>
        public FormType FormType
        {
            get { return _FormType; }
            set { _FormType = value; }
        }
        public Int32 ChallanID
        {
            get { return _ChallanID; }
            set { _ChallanID = value; }
        }
        public Int32 ReportPaymentID
        {
            get { return _ReportPaymentID; }
            set { _ReportPaymentID = value; }
        }
        public Int32 SerialNo
        {
            get { return _SerialNo; }
            set { _SerialNo = value; }
        }
        public Int32 DeducteeID
        {
            get { return _DeducteeID; }
            set { _DeducteeID = value; }
        }
        public Int32 DeducteeSerialNo
        {
            get { return _DeducteeSerialNo; }
            set { _DeducteeSerialNo = value; }
        }
        public Int32 EReturnID
        {
            get { return _EReturnID; }
            set { _EReturnID = value; }
        }
        public String Mode
        {
            get { return _Mode; }
            set { _Mode = value; }
        }
        /// <summary>
        /// No format or length check is made on the PAN text, and IsPANValidatedByITD is a separate
        /// flag that is not reset when this value changes.
        /// </summary>
        public String DeducteePAN
        {
            get { return _DeducteePAN; }
            set { _DeducteePAN = value; }
        }
        public String ReferenceNo
        {
            get { return _ReferenceNo; }
            set { _ReferenceNo = value; }
        }
        public String LastDeducteePAN
        {
            get { return _LastDeducteePAN; }
            set { _LastDeducteePAN = value; }
        }
        public String DeducteePANReference
        {
            get { return _DeducteePANReference; }
            set { _DeducteePANReference = value; }
        }
        public String LastDeducteePANReference
        {
            get { return _LastDeducteePANReference; }
            set { _LastDeducteePANReference = value; }
        }
        public Double PaymentMade
        {
            get { return _PaymentMade; }
            set { _PaymentMade = value; }
        }
        public DateTime PaymentDate
        {
            get { return _PaymentDate; }
            set { _PaymentDate = value; }
        }
        public Double IncomeTaxRate
        {
            get { return _IncomeTaxRate; }
            set { _IncomeTaxRate = value; }
        }
        public Double SurchargeRate
        {
            get { return _SurchargeRate; }
            set { _SurchargeRate = value; }
        }
        public Double EducationCessRate
        {
            get { return _EducationCessRate; }
            set { _EducationCessRate = value; }
        }
        public Double TaxDeductedRate
        {
            get { return _TaxDeductedRate; }
            set { _TaxDeductedRate = value; }
        }
        public Int32 NonDeductionReason
        {
            get { return _NonDeductionReason; }
            set { _NonDeductionReason = value; }
        }
        public Boolean BookEntry
        {
            get { return _BookEntry; }
            set { _BookEntry = value; }
        }
        public Boolean GrossingUp
        {
            get { return _GrossingUp; }
            set { _GrossingUp = value; }
        }
        public String UTN
        {
            get { return _UTN; }
            set { _UTN = value; }
        }
        public Boolean IsPANValidatedByITD
        {
            get { return _IsPANValidatedByITD; }
            set { _IsPANValidatedByITD = value; }
        }
        public Boolean IsTaxInfoEditable
        {
            get { return _IsTaxInfoEditable; }
            set { _IsTaxInfoEditable = value; }
        }
        public Int32 DedChallanLinkID
        {
            get { return _DedChallanLinkID; }
            set { _DedChallanLinkID = value; }
        }
        public Int32 ChallanSerialNo
        {
            get { return _ChallanSerialNo; }
            set { _ChallanSerialNo = value; }
        }
        public String BankChallanNo
        {
            get { return _BankChallanNo; }
            set { _BankChallanNo = value; }
        }
        /// <summary>
        /// Returns the string exactly as stored; a caller that needs a date must parse it and
        /// handle text that does not parse.
        /// </summary>
        public String ChallanPaidDate
        {
            get { return _ChallanPaidDate; }
            set { _ChallanPaidDate = value; }
        }
        public Double ChallanIncomeTax
        {
            get { return _ChallanIncomeTax; }
            set { _ChallanIncomeTax = value; }
        }
        public Double ChallanSurcharge
        {
            get { return _ChallanSurcharge; }
            set { _ChallanSurcharge = value; }
        }
        public Double ChallanEduCess
        {
            get { return _ChallanEduCess; }
            set { _ChallanEduCess = value; }
        }
        /// <summary>
        /// Reading this gives only the last assigned total, never a sum of ChallanIncomeTax,
        /// ChallanSurcharge and ChallanEduCess.
        /// </summary>
        public Double ChallanTotal
        {
            get { return _ChallanTotal; }
            set { _ChallanTotal = value; }
        }
        public Int32 ChallanQuarter
        {
            get { return _ChallanQuarter; }
            set { _ChallanQuarter = value; }
        }
        public Int32 NonEmployeeCode
        {
            get { return _NonEmployeeCode; }
            set { _NonEmployeeCode = value; }
        }
        public Int32 ChallanCode
        {
            get { return _ChallanCode; }
            set { _ChallanCode = value; }
        }
        public String BSRCode
        {
            get { return _BSRCode; }
            set { _BSRCode = value; }
        }
        public Int32 CertificateNo
        {
            get { return _CertificateNo; }
            set { _CertificateNo = value; }
        }
        public String PrintCertNo
        {
            get { return _PrintCertNo; }
            set { _PrintCertNo = value; }
        }
        /// <summary>
        /// Holds DateTime.MinValue until set, so a stored MinValue cannot be told apart from a date
        /// that was never recorded.
        /// </summary>
        public DateTime CertificateDate
        {
            get { return _CertificateDate; }
            set { _CertificateDate = value; }
        }
        public Boolean IsCertificateGiven
        {
            get { return _IsCertificateGiven; }
            set { _IsCertificateGiven = value; }
        }
        public Int32 HasDeduction
        {
            get { return _HasDeduction; }
            set { _HasDeduction = value; }
        }
        public StatusProcess StatusID
        {
            get { return _StatusID; }
            set { _StatusID = value; }
        }
        public Int32 ChallanSrNo
        {
            get { return _ChallanSrNo; }
            set { _ChallanSrNo = value; }
        }
        public DateTime CreatedOn
        {
            get { return _CreatedOn; }
            set { _CreatedOn = value; }
        }
        public PurchaseOrder purchaseOrder
        {
            get { return _purchaseOrder; }
            set { _purchaseOrder = value; }
        }
        public Boolean IncludeST
        {
            get { return _IncludeST; }
            set { _IncludeST = value; }
        }
        /// <summary>
        /// Assigning a plain double wraps it in the Nullable; reading .Value while it is null
        /// throws InvalidOperationException, whereas GetValueOrDefault returns 0.
        /// </summary>
        public Nullable<double> STAmount1
        {
            get { return _STAmount1; }
            set { _STAmount1 = value; }
        }
        public Nullable<double> STAmount2
        {
            get { return _STAmount2; }
            set { _STAmount2 = value; }
        }
        public String InvoiceNo
        {
            get { return _InvoiceNo; }
            set { _InvoiceNo = value; }
        }
        public DateTime InvoiceDate
        {
            get { return _InvoiceDate; }
            set { _InvoiceDate = value; }
        }
        public Double taxRate
        {
            get { return _taxRate; }
            set { _taxRate = value; }
        }
        public String NatureOfService
        {
            get { return _NatureOfService; }
            set { _NatureOfService = value; }
        }
        public Boolean IsUsed
        {
            get { return _IsUsed; }
            set { _IsUsed = value; }
        }
        public Int32 CertDetailID
        {
            get { return _CertDetailID; }
            set { _CertDetailID = value; }
        }
        public Double SBCess
        {
            get { return _SBCess; }
            set { _SBCess = value; }
        }
        public Int32 RTBranchID
        {
            get { return _RTBranchID; }
            set { _RTBranchID = value; }
        }
        public Double BalanceAmount
        {
            get { return _BalanceAmount; }
            set { _BalanceAmount = value; }
        }
        public Double Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }
        public Double TotalAmount
        {
            get { return _TotalAmount; }
            set { _TotalAmount = value; }
        }
        /// <summary>
        /// Independent of the FormType property above; setting either leaves the other untouched.
        /// </summary>
        public String FormType1
        {
            get { return _FormType1; }
            set { _FormType1 = value; }
        }
        public String AccountNo
        {
            get { return _AccountNo; }
            set { _AccountNo = value; }
        }
        public Boolean IsMultipleConcession
        {
            get { return _IsMultipleConcession; }
            set { _IsMultipleConcession = value; }
        }
        public String secCertNo
        {
            get { return _secCertNo; }
            set { _secCertNo = value; }
        }
        public Int32 secCertDetailID
        {
            get { return _secCertDetailID; }
            set { _secCertDetailID = value; }
        }
        public Boolean IsSecConLimitCrossed
        {
            get { return _IsSecConLimitCrossed; }
            set { _IsSecConLimitCrossed = value; }
        }
        public Double secSBCess
        {
            get { return _secSBCess; }
            set { _secSBCess = value; }
        }
        public Double KKCess
        {
            get { return _KKCess; }
            set { _KKCess = value; }
        }
        public Double secKKCess
        {
            get { return _secKKCess; }
            set { _secKKCess = value; }
        }
        public String emailDed
        {
            get { return _emailDed; }
            set { _emailDed = value; }
        }
        public String contactNoDed
        {
            get { return _contactNoDed; }
            set { _contactNoDed = value; }
        }
        public String addressDed
        {
            get { return _addressDed; }
            set { _addressDed = value; }
        }
        public String identNumDed
        {
            get { return _identNumDed; }
            set { _identNumDed = value; }
        }
        public String Remarks1
        {
            get { return _Remarks1; }
            set { _Remarks1 = value; }
        }
        public String Remarks3
        {
            get { return _Remarks3; }
            set { _Remarks3 = value; }
        }
        public Int32 RecordCount
        {
            get { return _RecordCount; }
            set { _RecordCount = value; }
        }
        /// <summary>
        /// Held as a String, so no ordering or increment is applied here and two objects can carry
        /// the same sequence text.
        /// </summary>
        public String TRANSACTIONSEQNO
        {
            get { return _TRANSACTIONSEQNO; }
            set { _TRANSACTIONSEQNO = value; }
        }
        public String ADDITIONALFIELD2
        {
            get { return _ADDITIONALFIELD2; }
            set { _ADDITIONALFIELD2 = value; }
        }
        /// <summary>
        /// Like the other amounts it accepts negatives, and it is not added into TotalAmount or any
        /// other total.
        /// </summary>
        public Double AmtCashDrawn
        {
            get { return _AmtCashDrawn; }
            set { _AmtCashDrawn = value; }
        }
        #endregion

    }
    #endregion

}
