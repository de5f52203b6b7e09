/*
 * Carries one record's deductee identity and address, period, section, payment and tax figures and
 * challan reference as a flat set of get/set properties. Each property reads and writes its own
 * field with no validation, conversion or link to any other property, so an instance holds exactly
 * what the code filling it assigned. Members that are never set keep their defaults: zero for
 * numbers, null for strings, DateTime's default for dates and the zero value of each enum.
 */
using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class PDFDeduction
    {
        #region PRIVATE FIELDS
        /// <summary>
        /// These fields have no access modifier, so they are private and the properties below are
        /// the only way in or out.
        /// </summary>
        int _deducteeID;
        int _deductionID;
        int _branchID;
        Quarter _quarter;
        Salutation _salutation;
        string _deducteeName;
        string _deducteeDesignation;
        string _address1;
        string _address2;
        string _address3;
        string _address4;
        string _address5;
        string _stateName;
        string _pinCode;
        string _pAN;
        string _referenceNo;
        /// <summary>
        /// FromDate and ToDate are stored as given, and nothing checks that FromDate is not after
        /// ToDate.
        /// </summary>
        DateTime _fromDate;
        DateTime _toDate;
        string _sectionName;
        ModeOfPayment _modeOfPayment;
        double _paymentMade;
        DateTime _paymentDate;
        double _taxDeducted;
        DateTime _taxDeductedDate;
        string _bSRCodeOrReceiptNo;
        string _challanNumber;
        DateTime _challanPaidDate;
        string _printCertificateNo;
        int _challanId;
        #endregion

        #region PUBLIC PROPERTIES

        /// <summary>
        /// DeducteeID, DeductionID, BranchID and ChallanID are plain integers. Nothing here checks
        /// that they point to existing records or agree with each other.
        /// </summary>
        public int DeducteeID
        {
            get { return _deducteeID; }
            set { _deducteeID = value; }
        }

        public int DeductionID
        {
            get { return _deductionID; }
            set { _deductionID = value; }
        }

        public int BranchID
        {
            get { return _branchID; }
            set { _branchID = value; }
        }

        public Quarter Quarter
        {
            get { return _quarter; }
            set { _quarter = value; }
        }

        public Salutation Salutation
        {
            get { return _salutation; }
            set { _salutation = value; }
        }

        public string DeducteeName
        {
            get { return _deducteeName; }
            set { _deducteeName = value; }
        }

        public string DeducteeDesignation
        {
            get { return _deducteeDesignation; }
            set { _deducteeDesignation = value; }
        }

        /// <summary>
        /// The five address lines are independent strings. Any of them may be null or empty, and
        /// none is moved up to fill a gap.
        /// </summary>
        public string Address1
        {
            get { return _address1; }
            set { _address1 = value; }
        }

        public string Address2
        {
            get { return _address2; }
            set { _address2 = value; }
        }

        public string Address3
        {
            get { return _address3; }
            set { _address3 = value; }
        }

        public string Address4
        {
            get { return _address4; }
            set { _address4 = value; }
        }

        public string Address5
        {
            get { return _address5; }
            set { _address5 = value; }
        }

        public string StateName
        {
            get { return _stateName; }
            set { _stateName = value; }
        }

        public string PinCode
        {
            get { return _pinCode; }
            set { _pinCode = value; }
        }

        public string PAN
        {
            get { return _pAN; }
            set { _pAN = value; }
        }

        public string ReferenceNo
        {
            get { return _referenceNo; }
            set { _referenceNo = value; }
        }

        public DateTime FromDate
        {
            get { return _fromDate; }
            set { _fromDate = value; }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set { _toDate = value; }
        }

        public string SectionName
        {
            get { return _sectionName; }
            set { _sectionName = value; }
        }

        public ModeOfPayment ModeOfPayment
        {
            get { return _modeOfPayment; }
            set { _modeOfPayment = value; }
        }

        /// <summary>
        /// PaymentMade and TaxDeducted are doubles with no rounding, sign or range check, so
        /// whatever value the caller computed is kept as it is.
        /// </summary>
        public double PaymentMade
        {
            get { return _paymentMade; }
            set { _paymentMade = value; }
        }

        public DateTime PaymentDate
        {
            get { return _paymentDate; }
            set { _paymentDate = value; }
        }

        public double TaxDeducted
        {
            get { return _taxDeducted; }
            set { _taxDeducted = value; }
        }

        public DateTime TaxDeductedDate
        {
            get { return _taxDeductedDate; }
            set { _taxDeductedDate = value; }
        }

        public string BSRCodeOrReceiptNo
        {
            get { return _bSRCodeOrReceiptNo; }
            set { _bSRCodeOrReceiptNo = value; }
        }

        /// <summary>
        /// Declaring set before get, here and in the next two properties, does not change
        /// behaviour; these properties work the same as the others.
        /// </summary>
        public string ChallanNumber
        {
            set { _challanNumber = value; }
            get { return _challanNumber; }
        }

        public DateTime ChallanPaidDate
        {
            set { _challanPaidDate = value; }
            get { return _challanPaidDate; }
        }

        public string PrintCertificateNo
        {
            set { _printCertificateNo = value; }
            get { return _printCertificateNo; }
        }

        public int ChallanID
        {
            get { return _challanId; }
            set { _challanId = value; }
        }

        #endregion
    }
}
