/*
 * Holds one indirect-tax customer record as plain state: each private field sits behind a property
 * that reads and writes it directly, with no validation, conversion or change tracking. Unset
 * values keep their C# defaults, so ints read 0, strings null and IsDeleted false. Two members
 * hold related objects rather than values: the public IndirectTaxAuditTrail field, and the
 * IndirectCustomerMaster property, which points to another IndirectTax. The class never creates
 * either one, so both stay null until a caller assigns them.
 */
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.BusinessObjects.Customer
{
    public class IndirectTax
    {
        /// <summary>
        /// This is a public field, not a property, so it cannot carry accessor logic. The audit
        /// object keeps its own ItaxID, CustomerID and BranchID, and nothing here copies this
        /// record's values into it, so callers must keep the two matching.
        /// </summary>
        public IndirectTaxAuditTrail IndirectTaxAuditTrail;
        #region Private Variables
        /// <summary>
        /// Stays 0 until assigned; IndirectTaxAuditTrail has a field with the same name and type.
        /// </summary>
        private int _ItaxID;
        private string _AssesseeCode;
        private string _ComName;
        private string _ComCode;
        private string _DivCode;
        private string _RangeCode;
        private string _Name;
        private string _City;
        private string _PinCode;
        /// <summary>
        /// StateID and StateName are stored independently, and setting one does not update the
        /// other, so callers must set both to keep them consistent.
        /// </summary>
        private int _StateID;
        private string _StateName;
        private string _CustomerID;
        private string _Address1;
        private string _Address2;
        private string _Address3;
        private string _Address4;
        private string _PhoneNo;
        private string _EmailID;
        /// <summary>
        /// BranchID, CustBranch and BranchCode are three separate fields with no link between them
        /// in this class.
        /// </summary>
        private int _BranchID;
        /// <summary>
        /// Kept as a string, so whatever text is assigned is stored as is, with no format or length
        /// check.
        /// </summary>
        private bool _IsDeleted;
        private string _CustBranch;
        private string _BranchCode;
        private string _LastEditUser;
        /// <summary>
        /// Refers to another instance of the same type, so chains of records can form. Nothing
        /// prevents an instance from pointing at itself, and the class never follows the reference.
        /// </summary>
        private IndirectTax _IndirectCustomerMaster;
        #endregion

        #region Public Properties
        public int ItaxID
        {
            get { return this._ItaxID; }
            set { this._ItaxID = value; }
        }
        public string AssesseeCode
        {
            get { return this._AssesseeCode; }
            set { this._AssesseeCode = value; }
        }
        public string ComName
        {
            get { return this._ComName; }
            set { this._ComName = value; }
        }
        public string ComCode
        {
            get { return this._ComCode; }
            set { this._ComCode = value; }
        }
        public string DivCode
        {
            get { return this._DivCode; }
            set { this._DivCode = value; }
        }
        public string RangeCode
        {
            get { return this._RangeCode; }
            set { this._RangeCode = value; }
        }
        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }
        public string City
        {
            get { return this._City; }
            set { this._City = value; }
        }
        public string PinCode
        {
            get { return this._PinCode; }
            set { this._PinCode = value; }
        }
        public int StateID
        {
            get { return this._StateID; }
            set { this._StateID = value; }
        }
        public string StateName
        {
            get { return this._StateName; }
            set { this._StateName = value; }
        }
        public string CustomerID
        {
            get { return this._CustomerID; }
            set { this._CustomerID = value; }
        }
        public string Address1
        {
            get { return this._Address1; }
            set { this._Address1 = value; }
        }
        public string Address2
        {
            get { return this._Address2; }
            set { this._Address2 = value; }
        }
        public string Address3
        {
            get { return this._Address3; }
            set { this._Address3 = value; }
        }
        public string Address4
        {
            get { return this._Address4; }
            set { this._Address4 = value; }
        }
        public string PhoneNo
        {
            get { return this._PhoneNo; }
            set { this._PhoneNo = value; }
        }
        public string EmailID
        {
            get { return this._EmailID; }
            set { this._EmailID = value; }
        }
        public int BranchID
        {
            get { return this._BranchID; }
            set { this._BranchID = value; }
        }
        public bool IsDeleted
        {
            get { return this._IsDeleted; }
            set { this._IsDeleted = value; }
        }
        public string CustBranch
        {
            get { return this._CustBranch; }
            set { this._CustBranch = value; }
        }
        public string BranchCode
        {
            get { return this._BranchCode; }
            set { this._BranchCode = value; }
        }

        public string LastEditUser
        {
            get { return this._LastEditUser; }
            set { this._LastEditUser = value; }
        }

        public IndirectTax IndirectCustomerMaster
        {
            get { return this._IndirectCustomerMaster; }
            set { this._IndirectCustomerMaster = value; }
        }

        #endregion
    }
}
