/*
 * Holds one deductor's name, address, registration numbers and responsible-person contact details
 * as independent get/set properties, each backed by a private field. None of the properties is
 * validated or derived from another. BranchID and Quarter are stored in the same object as the
 * other values, and nothing here checks them. Members that are never set keep their defaults: null
 * for strings, zero for integers and the zero value of the Quarter enum.
 */
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class PDFDeductor
    {
        #region PRIVATE FIELDS

        /// <summary>
        /// These fields have no access modifier, so they are private and can only be reached
        /// through the properties below.
        /// </summary>
        int _branchID;
        Quarter _quarter;
        string _name;
        string _address1;
        string _address2;
        string _address3;
        string _address4;
        string _address5;
        string _stateName;
        string _tAN;
        string _pAN;
        string _pinCode;
        /// <summary>
        /// FinancialYear is a single int with no range check, so whatever year value the caller
        /// uses is stored unchanged.
        /// </summary>
        int _financialYear;
        string _receiptNumber;
        string _rPName;
        string _rPFatherName;
        string _designation;
        string _emailAddress;
        string _mobileNo;

        #endregion

        #region PUBLIC PROPERTIES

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

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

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

        /// <summary>
        /// TAN, PAN and PinCode are kept as strings with no format or length check, so any leading
        /// zeros or letters passed in are preserved.
        /// </summary>
        public string TAN
        {
            get { return _tAN; }
            set { _tAN = value; }
        }

        public string PAN
        {
            get { return _pAN; }
            set { _pAN = value; }
        }

        public string PinCode
        {
            get { return _pinCode; }
            set { _pinCode = value; }
        }

        public int FinancialYear
        {
            get { return _financialYear; }
            set { _financialYear = value; }
        }

        public string ReceiptNumber
        {
            get { return _receiptNumber; }
            set { _receiptNumber = value; }
        }

        public string RPName
        {
            get { return _rPName; }
            set { _rPName = value; }
        }

        public string RPFatherName
        {
            get { return _rPFatherName; }
            set { _rPFatherName = value; }
        }

        public string Designation
        {
            get { return _designation; }
            set { _designation = value; }
        }

        /// <summary>
        /// EmailAddress and MobileNo are stored exactly as given, with no format check.
        /// </summary>
        public string EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; }
        }

        public string MobileNo
        {
            get { return _mobileNo; }
            set { _mobileNo = value; }
        }

        #endregion
    }
}
