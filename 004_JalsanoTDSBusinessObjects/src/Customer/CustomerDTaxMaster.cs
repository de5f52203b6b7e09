/*
 * Carries a customer's tax identity and contact details as plain properties over private fields:
 * ids, name, address lines, city, state, pin code, email, phone, branch code and the last editing
 * user. It also holds an optional CustomerDTaxAudit reference. No property validates or transforms
 * its input. Strings stay null and ints stay 0 until they are assigned.
 */
namespace Jalsano.TDS.BusinessObjects.Customer
{
    public class CustomerDTaxMaster
    {
        private int _id;

        public int dTaxID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// PAN and TAN are stored as given; no format or length check is made here.
        /// </summary>
        private string _PAN;

        public string PAN
        {
            get { return _PAN; }
            set { _PAN = value; }
        }

        private string _TAN;

        public string TAN
        {
            get { return _TAN; }
            set { _TAN = value; }
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _city;

        public string City
        {
            get { return _city; }
            set { _city = value; }
        }

        /// <summary>
        /// The pin code is kept as a string, so leading zeros survive and any text is accepted.
        /// </summary>
        private string _pincode;

        public string PinCode
        {
            get { return _pincode; }
            set { _pincode = value; }
        }

        /// <summary>
        /// StateID and State are separate fields; setting one never updates the other, so callers
        /// must keep them consistent.
        /// </summary>
        private int _stateId;

        public int StateID
        {
            get { return _stateId; }
            set { _stateId = value; }
        }

        private string _state;

        public string State
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// The four address lines are independent and may be null individually.
        /// </summary>
        private string _address1;

        public string Address1
        {
            get { return _address1; }
            set { _address1 = value; }
        }

        private string _address2;

        public string Address2
        {
            get { return _address2; }
            set { _address2 = value; }
        }

        private string _address3;

        public string Address3
        {
            get { return _address3; }
            set { _address3 = value; }
        }

        private string _address4;

        public string Address4
        {
            get { return _address4; }
            set { _address4 = value; }
        }

        /// <summary>
        /// CustomerID here is a string, while CustomerTaxPayment.CustomerID is an int, so
        /// converting between them is up to the caller.
        /// </summary>
        private string _custmrID;

        public string CustomerID
        {
            get { return _custmrID; }
            set { _custmrID = value; }
        }

        private string _email;

        public string EmailID
        {
            get { return _email; }
            set { _email = value; }
        }

        private string _phoneors;

        public string PhoneNumber
        {
            get { return _phoneors; }
            set { _phoneors = value; }
        }

        private string _branchCode;

        public string BranchCode
        {
            get { return _branchCode; }
            set { _branchCode = value; }
        }

        private string _lastUser;

        public string LastEditUser
        {
            get { return _lastUser; }
            set { _lastUser = value; }
        }

        /// <summary>
        /// The getter returns the stored audit object itself, so changes made through it show in
        /// this master; it is null until set.
        /// </summary>
        private CustomerDTaxAudit _custDTaxAudit;

        public CustomerDTaxAudit customerDTaxAudit
        {
            get { return _custDTaxAudit; }
            set { _custDTaxAudit = value; }
        }

    }
}
