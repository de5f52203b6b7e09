/*
 * Holds one company branch record as plain get/set properties over private fields, with no
 * validation or logic of its own. A branch points to its parent through ParentID and also carries
 * the parent's base ID, name and code as separate values, which nothing here keeps in step with
 * ParentID. Until assigned, ints read 0, bools false, and strings and CompanyAudit null.
 */
#region Using Directives ...
#endregion

namespace Jalsano.TDS.BusinessObjects.Company
{
    /// <summary>
    /// This is business object class for CompanyBranch
    /// </summary>
    public class CompanyBranch
    {
        #region Private Variables for CompanyBranch
        private int m_ID;
        /// <summary>
        /// Parent branch ID as an int; ParentBaseID, ParentBranchName and ParentBranchCode are set
        /// independently, so a caller changing this must update them too or they will describe a
        /// different parent.
        /// </summary>
        private int m_ParentID;
        private string m_Name;
        private string m_Code;
        private int m_BaseID;
        /// <summary>
        /// Held as a string even though BaseID is an int, so comparing it with another branch's
        /// BaseID needs a conversion first.
        /// </summary>
        private string m_ParentBaseID;
        private string m_ParentBranchName;
        private string m_ParentBranchCode;
        private bool m_IsZonalOffice;
        private bool m_ExcludeChallanPay;
        /// <summary>
        /// Reference to an Audit object; it is null until assigned, so callers reading its members
        /// must check first.
        /// </summary>
        private Audit m_CompanyAudit;
        private string m_EmailAddress;
        private string m_Tan;
        /// <summary>
        /// Accepts any int with no range check; it reads 0 until set.
        /// </summary>
        private int m_quarter;
        private string m_AdditionalField1;
        private bool m_IsOption1;
        #endregion
        #region Public Properties for CompanyBranch

        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public int ParentID
        {
            get { return m_ParentID; }
            set { m_ParentID = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Code
        {
            get { return m_Code; }
            set { m_Code = value; }
        }

        public int BaseID
        {
            get { return m_BaseID; }
            set { m_BaseID = value; }
        }

        public string ParentBaseID
        {
            get { return m_ParentBaseID; }
            set { m_ParentBaseID = value; }
        }

        public string ParentBranchName
        {
            get { return m_ParentBranchName; }
            set { m_ParentBranchName = value; }
        }
        public string ParentBranchCode
        {
            get { return m_ParentBranchCode; }
            set { m_ParentBranchCode = value; }
        }

        public bool IsZonalOffice
        {
            get { return m_IsZonalOffice; }
            set { m_IsZonalOffice = value; }
        }

        public bool ExcludeChallanPay
        {
            get { return m_ExcludeChallanPay; }
            set { m_ExcludeChallanPay = value; }
        }

        public Audit CompanyAudit
        {
            get { return m_CompanyAudit; }
            set { m_CompanyAudit = value; }
        }

        public string EmailAddress
        {
            get { return m_EmailAddress; }
            set { m_EmailAddress = value; }
        }
        public string Tan
        {
            get { return m_Tan; }
            set { m_Tan = value; }
        }

        public int quarter
        {
            get { return m_quarter; }
            set { m_quarter = value; }
        }
        
        public string AdditionalField1
        {
            get { return m_AdditionalField1; }
            set { m_AdditionalField1 = value; }
        }

        public bool IsOption1
        {
            get { return m_IsOption1; }
            set { m_IsOption1 = value; }
        }
        #endregion
    }
}
