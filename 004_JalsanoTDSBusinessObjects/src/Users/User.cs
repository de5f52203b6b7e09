/*
 * Holds one user's account record: identity, password text, role flags, branch ID, name and code,
 * login and password-change times, an Audit reference and a wrong-password count. Every property
 * is a direct get/set over its field with no checks. The role flags are therefore independent
 * (IsSuperAdmin and IsBranchAdmin can both be true), and the branch ID, name and code are not kept
 * in step.
 */
using System;

namespace Jalsano.TDS.BusinessObjects.Users
{
    /// <summary>
    /// Has no Serializable attribute, unlike ChapterVIADetails.
    /// </summary>
    public class User
    {
        #region Variables
        private Int32 _UserID;
        private string _UserName;
        private string _Password;
        private bool _IsSuperAdmin;
        private bool _IsBranchAdmin;
        private bool _IsActive;
        private bool _IsChecker;
        private bool _IsAuditor;
        private Int32 _UserBranchID;
        private string _UserBranch;
        private string _UserBranchCode;
        /// <summary>
        /// DateTime defaults to DateTime.MinValue, so LastLoginTime and PwdChgDate read that value,
        /// not null, until assigned; compare against it to detect a time that was never set.
        /// </summary>
        private DateTime _LastLoginTime;
        /// <summary>
        /// Null until assigned; nothing here creates an Audit instance.
        /// </summary>
        private Audit _UserAudit;
        private DateTime _PwdChgDate;
        /// <summary>
        /// Starts at 0 and changes only through the setter; this class neither increments nor
        /// resets it.
        /// </summary>
        private Int32 _WrongPwdCount;
        #endregion Variables

        #region Public Properties
        public Int32 UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
        public bool IsSuperAdmin
        {
            get { return _IsSuperAdmin; }
            set { _IsSuperAdmin = value; }
        }
        public bool IsBranchAdmin
        {
            get { return _IsBranchAdmin; }
            set { _IsBranchAdmin = value; }
        }
        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }
        public bool IsChecker
        {
            get { return _IsChecker; }
            set { _IsChecker = value; }
        }
        public bool IsAuditor
        {
            get { return _IsAuditor; }
            set { _IsAuditor = value; }
        }
        public Int32 UserBranchID
        {
            get { return _UserBranchID; }
            set { _UserBranchID = value; }
        }
        public string UserBranch
        {
            get { return _UserBranch; }
            set { _UserBranch = value; }
        }
        public string UserBranchCode
        {
            get { return _UserBranchCode; }
            set { _UserBranchCode = value; }
        }
        public DateTime LastLoginTime
        {
            get { return _LastLoginTime; }
            set { _LastLoginTime = value; }
        }
        public Audit UserAudit
        {
            get { return _UserAudit; }
            set { _UserAudit = value; }
        }
        public DateTime PwdChgDate
        {
            get { return _PwdChgDate; }
            set { _PwdChgDate = value; }
        }
        public Int32 WrongPwdCount
        {
            get { return _WrongPwdCount; }
            set { _WrongPwdCount = value; }
        }
        #endregion Public Properties

    }
}
