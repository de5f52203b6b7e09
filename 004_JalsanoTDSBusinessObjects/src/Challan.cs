using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// A class to represent Challan details of a tds object 
    /// </summary>
    [Serializable]
    public class Challan
    {
        private int _rowNo;
        private int _challanID;
        private int _branchID;
        private FormType _formType;
        private Quarter _quarter;
        private int _eReturnID;
        private Audit _challanAudit;
        private int _linkDeductionCount;
        private string _isNillChallan;
        private CorrectionStatus _correctionStatus;
        private Int16 _isUpdateChallan;
        private int _challanSerialNo;
        private int _sectionID;
        private string _sectionName;
        private double _incomeTax;
        private double _fee;
        private double _surcharge;
        private double _educationCess;
        private double _interest;
        private double _penalty;
        private double _others;
        private double _totalChallanAmount;
        private double _lastTotalChallanAmount;
        private int _minorHead;
        private string _bankChallanNumber;
        private string _lastBankChallanNumber;
        private string _transferVoucherNumber;
        private string _lastTransferVoucherNumber;
        private DateTime _challanPaidDate;
        private DateTime _lastChallanPaidDate;
        private int _bankID;
        private string _bankBSRCode;
        private int _lastBankID;
        private string _lastBankBSRCode;
        private ModeOfPayment _modeOfPayment;
        private string _chequeNumber;
        private DateTime _chequeDate;
        private string _chequeDrawnOn;
        private string _transactionReferenceNumber;
        private string _isLinked;
        private bool _isCompany;
        private double _totalDedAmount;
        private DateTime _dateOfDebit;
        private string _tvReceiptNo;
        private bool _isInvolvedInPartPayment;
        private int _hasPartPayment;
        private int _isLocked;
        private string _branchName;
        private int _month;
        private string _cinStatus;
        private int _comID;
        private double _excludedAmount;
        private string _fy;
        private string _qtr;

        /// <summary>
        /// Row Number of the Challan (<see cref="System.Int32"/>)
        /// </summary>
        public int RowNo
        {
            get { return _rowNo; }
            set { _rowNo = value; }
        }

        /// <summary>
        /// Unique Id of the challan (<see cref="System.Int32"/>)
        /// </summary>
        public int ChallanID
        {
            get { return _challanID; }
            set { _challanID = value; }
        }

        /// <summary>
        /// Unique Id of the Branch (<see cref="System.Int32"/>)
        /// </summary>
        public int BranchID
        {
            get { return _branchID; }
            set { _branchID = value; }
        }

        /// <summary>
        /// Form Type (<see cref="FormType"/> enum)
        /// </summary>
        public FormType FormType
        {
            get { return _formType; }
            set { _formType = value; }
        }

        /// <summary>
        /// Quarter (<see cref="Framework.Quarter"/> enum)
        /// </summary>
        public Quarter Quarter
        {
            get { return _quarter; }
            set { _quarter = value; }
        }

        /// <summary>
        /// Id of the Return (<see cref="System.Int32"/>)
        /// </summary>
        public int EReturnID
        {
            get { return _eReturnID; }
            set { _eReturnID = value; }
        }

        /// <summary>
        /// Number of deductions linked to the challan
        /// </summary>
        public int LinkDeductionCount
        {
            get { return _linkDeductionCount; }
            set { _linkDeductionCount = value; }
        }

        /// <summary>
        /// Information about challan status (Y,N)  (<see cref="System.String"/> enum)
        /// </summary>
        public string IsNillChallan
        {
            get { return _isNillChallan; }
            set { _isNillChallan = value; }
        }

        /// <summary>
        /// NORM, REGULAR, CORR (<see cref="CorrectionStatus"/> enum)
        /// </summary>
        public CorrectionStatus CorrectionStatus
        {
            get { return _correctionStatus; }
            set { _correctionStatus = value; }
        }

        /// <summary>
        /// Indicates whether it is updated challan or not
        /// </summary>
        public Int16 IsUpdateChallan
        {
            get { return _isUpdateChallan; }
            set { _isUpdateChallan = value; }
        }

        /// <summary>
        /// Challan  Serial Number (<see cref="System.Int32"/>)
        /// </summary>
        public int ChallanSerialNo
        {
            get { return _challanSerialNo; }
            set { _challanSerialNo = value; }
        }

        /// <summary>
        /// ID of the selected section under which challan is deposited(<see cref="System.Int32"/>)
        /// </summary>
        public int SectionID
        {
            get { return _sectionID; }
            set { _sectionID = value; }
        }

        /// <summary>
        /// Section Name from Section List (<see cref="System.String"/>)
        /// </summary>
        public string SectionName
        {
            get { return _sectionName; }
            set { _sectionName = value; }
        }

        /// <summary>
        /// IncomeTax amount  (<see cref="System.Double"/>)
        /// </summary>
        public double IncomeTax
        {
            get { return _incomeTax; }
            set { _incomeTax = value; }
        }

        public string IncomeTaxExport
        {
            get { return IncomeTax == 0 ? "" : IncomeTax.ToString("0"); }
            set { IncomeTax = value == "" ? 0 : Convert.ToDouble(value); }
        }

        /// <summary>
        /// Fee Amount  (<see cref="System.Double"/>)
        /// </summary>
        public double Fee
        {
            get { return _fee; }
            set { _fee = value; }
        }

        /// <summary>
        /// Same export rules as IncomeTaxExport: zero is exported as empty text and an empty string
        /// reads back as 0.
        /// </summary>
        public string FeeExport
        {
            get { return Fee == 0 ? "" : Fee.ToString("0"); }
            set { Fee = value == "" ? 0 : Convert.ToDouble(value); }
        }

        /// <summary>
        /// Surcharge Amount  (<see cref="System.Double"/>)
        /// </summary>
        public double Surcharge
        {
            get { return _surcharge; }
            set { _surcharge = value; }
        }

        /// <summary>
        /// Same export rules as IncomeTaxExport, applied to Surcharge.
        /// </summary>
        public string SurchargeExport
        {
            get { return Surcharge == 0 ? "" : Surcharge.ToString("0"); }
            set { Surcharge = value == "" ? 0 : Convert.ToDouble(value); }
        }

        /// <summary>
        /// Education Cess Amount  (<see cref="System.Double"/>)
        /// </summary>
        public double EducationCess
        {
            get { return _educationCess; }
            set { _educationCess = value; }
        }

        /// <summary>
        /// Same export rules as IncomeTaxExport, applied to EducationCess.
        /// </summary>
        public string EducationCessExport
        {
            get { return EducationCess == 0 ? "" : EducationCess.ToString("0"); }
            set { EducationCess = value == "" ? 0 : Convert.ToDouble(value); }
        }

        /// <summary>
        /// Interest Amount  (<see cref="System.Double"/>)
        /// </summary>
        public double Interest
        {
            get { return _interest; }
            set { _interest = value; }
        }

        /// <summary>
        /// Same export rules as IncomeTaxExport, applied to Interest.
        /// </summary>
        public string InterestExport
        {
            get { return Interest == 0 ? "" : Interest.ToString("0"); }
            set { Interest = value == "" ? 0 : Convert.ToDouble(value); }
        }

        /// <summary>
        /// Penalty Amount  (<see cref="System.Double"/>)
        /// </summary>
        public double Penalty
        {
            get { return _penalty; }
            set { _penalty = value; }
        }

        /// <summary>
        /// Same export rules as IncomeTaxExport, applied to Penalty.
        /// </summary>
        public string PenaltyExport
        {
            get { return Penalty == 0 ? "" : Penalty.ToString("0"); }
            set { Penalty = value == "" ? 0 : Convert.ToDouble(value); }
        }

        /// <summary>
        /// Other Amount  (<see cref="System.Double"/>)
        /// </summary>
        public double Others
        {
            get { return _others; }
            set { _others = value; }
        }

        /// <summary>
        /// Same export rules as IncomeTaxExport, applied to Others.
        /// </summary>
        public string OthersExport
        {
            get { return Others == 0 ? "" : Others.ToString("0"); }
            set { Others = value == "" ? 0 : Convert.ToDouble(value); }
        }

        /// <summary>
        /// Total Amount of Challan  (<see cref="System.Double"/>)
        /// </summary>
        public double TotalChallanAmount
        {
            get { return _totalChallanAmount; }
            set { _totalChallanAmount = value; }
        }

        /// <summary>
        /// Total Amount of Challan before updation  (<see cref="System.Double"/>)
        /// </summary>
        public double LastTotalChallanAmount
        {
            get { return _lastTotalChallanAmount; }
            set { _lastTotalChallanAmount = value; }
        }

        /// <summary>
        /// Minor Head Value (<see cref="System.Int32"/>)
        /// </summary>
        public int MinorHead
        {
            get { return _minorHead; }
            set { _minorHead = value; }
        }

        /// <summary>
        /// Maps MinorHead to and from its export label. Only 200 and 400 have labels; any other
        /// code exports as an empty string.
        /// </summary>
        public string MinorHeadExport
        {
            get
            {
                switch (MinorHead)
                {
                    case 200:
                        return "200-Payable by Taxpayer";
                    case 400:
                        return "400-Regular Assessment (Raised by I. T. Dept.)";
                    default:
                        return "";
                }
            }
            set
            {
                // The match is exact and case-sensitive, so any other text, including an empty
                // string, sets MinorHead to 0.
                switch (value)
                {
                    case "200-Payable by Taxpayer":
                        MinorHead = 200;
                        break;
                    case "400-Regular Assessment (Raised by I. T. Dept.)":
                        MinorHead = 400;
                        break;
                    default:
                        MinorHead = 0;
                        break;
                }
            }
        }

        /// <summary>
        /// Challan Number as received from Bank (<see cref="System.String"/>)
        /// </summary>
        public string BankChallanNumber
        {
            get { return _bankChallanNumber; }
            set { _bankChallanNumber = value; }
        }

        /// <summary>
        /// Challan Number as received from Bank, (before updation) (<see cref="System.String"/>)
        /// </summary>
        public string LastBankChallanNumber
        {
            get { return _lastBankChallanNumber; }
            set { _lastBankChallanNumber = value; }
        }

        /// <summary>
        /// Transfer Voucher Number (<see cref="System.String"/>)
        /// </summary>
        public string TransferVoucherNumber
        {
            get { return _transferVoucherNumber; }
            set { _transferVoucherNumber = value; }
        }

        /// <summary>
        /// Transfer Voucher Number (before updation) (<see cref="System.String"/>)
        /// </summary>
        public string LastTransferVoucherNumber
        {
            get { return _lastTransferVoucherNumber; }
            set { _lastTransferVoucherNumber = value; }
        }

        /// <summary>
        /// Challan Date  (<see cref="System.DateTime"/>)
        /// </summary>
        public DateTime ChallanPaidDate
        {
            get
            { 
                return _challanPaidDate; 
            }
            set { _challanPaidDate = value; }
        }

        /// <summary>
        /// Challan Date before updation  (<see cref="System.DateTime"/>)
        /// </summary>
        public DateTime LastChallanPaidDate
        {
            get
            { 
                return _lastChallanPaidDate; 
            }
            set { _lastChallanPaidDate = value; }
        }

        /// <summary>
        /// Bank ID  (<see cref="System.Int32"/>)
        /// </summary>
        public int BankID
        {
            get { return _bankID; }
            set { _bankID = value; }
        }

        /// <summary>
        /// Bank BSR Code (<see cref="System.String"/>)
        /// </summary>
        public string BankBSRCode
        {
            get { return _bankBSRCode; }
            set { _bankBSRCode = value; }
        }

        /// <summary>
        /// Bank ID (before updation) (<see cref="System.Int32"/>)
        /// </summary>
        public int LastBankID
        {
            get { return _lastBankID; }
            set { _lastBankID = value; }
        }

        /// <summary>
        /// Bank BSR Code (before updation) (<see cref="System.String"/>)
        /// </summary>
        public string LastBankBSRCode
        {
            get { return _lastBankBSRCode; }
            set { _lastBankBSRCode = value; }
        }

        /// <summary>
        /// Mode of Payment Cheque, Cash, TransferVoucher (<see cref="Jalsano.Framework.ModeOfPayment"/>) ENUM
        /// </summary>
        public ModeOfPayment ModeOfPayment
        {
            get { return _modeOfPayment; }
            set { _modeOfPayment = value; }
        }

        /// <summary>
        /// Text form of ModeOfPayment for export, compared by numeric value.
        /// </summary>
        public string ModeOfPaymentExport
        {
            get 
            {
                // Only 1 maps to "Cheque" and 2 to "Cash"; every other value, including 0, exports
                // as "Transfer Voucher".
                return Convert.ToInt16(ModeOfPayment) == 1 ? "Cheque" : (Convert.ToInt16(ModeOfPayment) == 2 ? "Cash" : "Transfer Voucher");
            }
            set
            {
                // Any text other than exactly "Cheque" or "Cash" is read as TransferVoucher, so an
                // empty string or null does not give an unset mode.
                ModeOfPayment = value == "Cheque" ? ModeOfPayment.Cheque : (value == "Cash" ? ModeOfPayment.Cash : ModeOfPayment.TransferVoucher); 
            }
        }

        /// <summary>
        /// Cheque Number (<see cref="System.String"/>)
        /// </summary>
        public string ChequeNumber
        {
            get { return _chequeNumber; }
            set { _chequeNumber = value; }
        }


        /// <summary>
        /// Cheque Date (<see cref="System.DateTime"/>)
        /// </summary>
        public DateTime ChequeDate
        {
            get 
            { 
                return _chequeDate; 
            }
            set { _chequeDate = value; }
        }

        /// <summary>
        /// Cheque Drawn On (<see cref="System.String"/>)
        /// </summary>
        public string ChequeDrawnOn
        {
            get { return _chequeDrawnOn; }
            set { _chequeDrawnOn = value; }
        }

        /// <summary>
        /// Transaction Reference Number (<see cref="System.String"/>)
        /// </summary>
        public string TransactionReferenceNumber
        {
            get { return _transactionReferenceNumber; }
            set { _transactionReferenceNumber = value; }
        }

        /// <summary>
        /// Constant Y or N ((<see cref="System.String"/>)) to Indicate whether the Challan is linked
        /// to a deduction dispoes or not
        /// </summary>
        public string IsLinked
        {
            get { return _isLinked; }
            set { _isLinked = value; }
        }

        /// <summary>
        /// Indicates whether challan is a company approved challan (<see cref="System.Boolean"/>)
        /// </summary>
        public bool IsCompany
        {
            get { return _isCompany; }
            set { _isCompany = value; }
        }


        /// <summary>
        /// For Display
        /// </summary>
        public double TotalDedAmount
        {
            get { return _totalDedAmount; }
            set { _totalDedAmount = value; }
        }

        /// <summary>
        /// For Display
        /// </summary>
        public DateTime DateOfDebit
        {
            get { return _dateOfDebit; }
            set { _dateOfDebit = value; }
        }

        /// <summary>
        /// For Display
        /// </summary>
        public string TVReceiptNo
        {
            get { return _tvReceiptNo; }
            set { _tvReceiptNo = value; }
        }

        /// <summary>
        /// Challan Details which are Formatted to Populate an IN parameter for a Stored Procedure.
        /// ChallanID
        /// '*'
        /// ChallanSerialNo
        /// '*'
        /// dd/MM/yyyy
        /// '*'
        /// IncomeTax;
        /// '*'
        /// Surcharge;
        /// '*'
        /// EducationCess;
        /// '*'
        /// TotalAmount;
        /// '*'
        /// 1 for company, otherwise 2;
        /// '*'
        /// BankChallanNumber;
        /// </summary>
        public string FormattedDetails
        {
            // Fields are joined with '*' and no escaping, so a BankChallanNumber that contains '*'
            // adds an extra field for the reader. The amounts use the current culture's default
            // double formatting, so decimals and separators follow the machine's culture settings.
            get
            {
                return 
                    this.ChallanID + "*" + this.ChallanSerialNo + "*" + this.ChallanPaidDate.ToString("dd/MM/yyyy") 
                    + "*" + this.IncomeTax + "*" + this.Surcharge + "*" + this.EducationCess + "*" + this.TotalChallanAmount 
                    + "*" + (this.IsCompany == true ? 1 : 2) + "*" + this.BankChallanNumber;

            }
        }


        /// <summary>
        /// Challan is involved in part payment (<see cref="System.Boolean"/>)
        /// </summary>
        public bool IsInvolvedInPartPayment
        {
            get { return _isInvolvedInPartPayment; }
            set { _isInvolvedInPartPayment = value; }
        }

        public int HasPartPayment
        {
            get { return _hasPartPayment; }
            set { _hasPartPayment = value; }
        }

        public int IsLocked
        {
            get { return _isLocked; }
            set { _isLocked = value; }
        }

        /// <summary>
        /// DBNAME
        /// </summary>
        public string BranchName
        {
            get { return _branchName; }
            set { _branchName = value; }
        }

        /// <summary>
        /// Derived From Challan Date (<see cref="System.Int32"/>)
        /// </summary>
        public int Month
        {
            get { return _month; }
            set { _month = value; }
        }
        /// <summary>
        /// ECS/UNPD/SUBMITTED (<see cref="System.String"/>)
        /// </summary>
        public string CINStatus
        {
            get { return _cinStatus; }
            set { _cinStatus = value; }
        }


        /// <summary>
        /// Returns the Challan Audit
        /// </summary>
        public Audit ChallanAudit
        {
            get
            {
                return _challanAudit;
            }
            set { _challanAudit = value; }
        }

        /// <summary>
        /// The CompanyID for which the report is to be generated
        /// </summary>
        public int COMID
        {
            get
            {
                return _comID;
            }
            set { _comID = value; }
        }

        public double ExcludedAmount
        {
            get
            {
                return _excludedAmount;
            }
            set { _excludedAmount = value; }
        }

        public string FY
        {
            get
            {
                return _fy;
            }
            set { _fy = value; }
        }

        public string QTR
        {
            get
            {
                return _qtr;
            }
            set { _qtr = value; }
        }


        
        /// <summary>
        /// Equals function
        /// Required to override behaviour when 
        /// the class is used as a member of collection
        /// </summary>
        /// <param name="challan">object to be compared for equality.</param>
        /// <returns>Equality Result</returns>
        public bool Equals(Challan challan)
        {
            if (null == challan)
                return false;

            if (ReferenceEquals(this, challan))
                return true;

            // Equality checks only these fields. Amounts, bank details, dates and serial numbers
            // are ignored, so two challans that differ only in amount compare equal.
            // IsNillChallan, ChallanAudit and CINStatus are compared null-safely, so two null
            // values compare equal.
            if (RowNo.Equals(challan.RowNo)
             && ChallanID.Equals(challan.ChallanID)
             && BranchID.Equals(challan.BranchID)
             && FormType.Equals(challan.FormType)
             && Quarter.Equals(challan.Quarter)
             && EReturnID.Equals(challan.EReturnID)
             && LinkDeductionCount.Equals(challan.LinkDeductionCount)
             && object.Equals(IsNillChallan, challan.IsNillChallan)
             && CorrectionStatus.Equals(challan.CorrectionStatus)
             && object.Equals(ChallanAudit, challan.ChallanAudit)
             && object.Equals(CINStatus, challan.CINStatus)
             && Month.Equals(challan.Month)
            )
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// A constant hash keeps equal objects in the same bucket whatever the fields, but every
        /// challan then collides in hashed collections, making lookups linear.
        /// </summary>
        public override int GetHashCode()
        {
            // Any change here must still return equal hashes for objects that Equals(Challan)
            // treats as equal.
            return 1;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Challan);
        }

    }
}
