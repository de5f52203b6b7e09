/*
 * Holds one branch's address as plain settable fields and joins them into a single
 * asterisk-separated string through FormattedString.
 */
namespace Jalsano.TDS.BusinessObjects
{
    public class CITTDSAddress
    {
        int _BranchId = 0;
        string _Address1;
        string _Address2;
        string _Address3;
        string _City;
        string _Pincode;

        public int BranchId
        {
            get { return _BranchId; }
            set { _BranchId = value; }
        }
        public string Address1
        {
            get { return _Address1; }
            set { _Address1 = value; }
        }
        public string Address2
        {
            get { return _Address2; }
            set { _Address2 = value; }
        }
        public string Address3
        {
            get { return _Address3; }
            set { _Address3 = value; }
        }
        public string City
        {
            get { return _City; }
            set { _City = value; }
        }
        public string Pincode
        {
            get { return _Pincode; }
            set { _Pincode = value; }
        }
        /// <summary>
        /// The five parts are joined with "*" in fixed order, and BranchId is left out. A null part
        /// becomes empty, so the result always has four asterisks; for example "A", null, "C",
        /// "Pune", "411001" gives "A**C*Pune*411001".
        /// </summary>
        public string FormattedString
        {
            get
            {
                return Address1 + "*" + Address2 + "*" + Address3 + "*" + City + "*" + Pincode;
            }
        }
    }
}
