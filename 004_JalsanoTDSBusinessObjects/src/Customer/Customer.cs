/*
 * Carries one customer record as plain settable properties: identity numbers, tax identifiers, a
 * three-line address, state details and an attached CustomerAuditTrail object. No property
 * validates, trims or formats its value, so whatever a caller assigns is returned unchanged.
 */
namespace Jalsano.TDS.BusinessObjects.Customer
{
    public class Customer
    {
        #region Member Variable(private)
        /// <summary>
        /// CustomerID, BranchID and SerialNumber are ints that default to 0 on a new instance, so
        /// an unassigned key reads as 0.
        /// </summary>
        private int customerID;
        private int branchID;
        private int serialNumber;
        private string name;
        private string pAN;
        private string tAN;
        private string pANReference;
        private string sTRegdNO;
        private string address1;
        private string address2;
        private string address3;
        private string city;
        /// <summary>
        /// PinCode is kept as a string, so a code with leading zeros such as "012345" survives
        /// intact, which an int would not.
        /// </summary>
        private string pinCode;
        /// <summary>
        /// StateID and StateName are separate fields; assigning one never looks up or changes the
        /// other, so callers must set both to keep them consistent.
        /// </summary>
        private int stateID;
        private string stateName;
        /// <summary>
        /// The audit trail is held by reference: the getter returns the same instance, so changes
        /// made through it show on this customer too, and it stays null until assigned.
        /// </summary>
        private CustomerAuditTrail customerAuditTrail;
        #endregion

        #region Properties
        public int CustomerID
        {
            get{return customerID;}
            set{customerID = value;}
        }
        public int BranchID
        {
            get{return branchID;}
            set{branchID = value;}
        }
        public int SerialNumber
        {
            get{return serialNumber;}
            set{serialNumber = value;}
        }
        public string Name
        {
            get{return name;}
            set{name = value;}
        }
        public string PAN
        {
            get{return pAN;}
            set{pAN = value;}
        }
        public string TAN
        {
            get{return tAN;}
            set{tAN = value;}
        }
        public string PANReference
        {
            get{return pANReference;}
            set{pANReference = value;}
        }
        public string STRegdNO
        {
            get{return sTRegdNO;}
            set{sTRegdNO = value;}
        }
        public string Address1
        {
            get{return address1;}
            set{address1 = value;}
        }
        public string Address2
        {
            get{return address2;}
            set{address2 = value;}
        }
        public string Address3
        {
            get{return address3;}
            set{address3 = value;}
        }
        public string City
        {
            get{return city;}
            set{city = value;}
        }
        public string PinCode
        {
            get{return pinCode;}
            set{pinCode = value;}
        }
        public int StateID
        {
            get{return stateID;}
            set{stateID = value;}
        }
        public string StateName
        {
            get{return stateName;}
            set{stateName = value;}
        }
        public CustomerAuditTrail CustomerAuditTrail
        {
            get { return customerAuditTrail; }
            set { customerAuditTrail = value; }
        }
        #endregion Properties
    }
}
