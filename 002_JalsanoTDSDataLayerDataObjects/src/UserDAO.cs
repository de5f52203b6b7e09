/*
 * Declares the abstract data access contract for users: paged branch user lists, single user
 * lookup, saving, deleting, password changes, branch lists and a database existence check. The
 * protected helpers turn reader rows into User and CompanyBranch objects or autocomplete strings.
 * Three User mappers read different column sets. Each list helper must therefore be paired with a
 * query that returns the columns its mapper expects.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Users;
using Jalsano.TDS.BusinessObjects.Company;
namespace Jalsano.TDS.DataLayer.DataObjects
{
    public abstract class UserDAO
    {
        public abstract bool GetDataBaseExist(string connectionStr, string databaseName);

        /// <summary>
        /// The paged list and the count take the same filters, including whether child branches are
        /// included. Both must receive matching values for the count to describe the pages.
        /// </summary>
        public abstract List<User> GetBranchUsersPaged(int startRow, int pageSize, int userID, int branchID, bool includeChildBranch, string userName, string branchNameCode);

        public abstract int GetBranchUsersCount(int userID, int branchID, bool includeChildBranch, string userName, string branchNameCode);
        
        public abstract User GetUserDetail(int userID, string userName);

        public abstract int SaveUserDetail(User userDetail, bool IsRoleRequired,bool IsPasswordTrack);

        public abstract int DeleteUserDetail(Int32 userID,Audit usrAudit);

        public abstract List<CompanyBranch> GetUserBranchesDetail(int userID);

        public abstract List<String> GetUserBranchesForAutoComplete(int userID, string prefixText, int recordCount);

        public abstract List<User> GetUserDetails();

        public abstract bool SaveUserDetails(List<User> details);

        public abstract List<CompanyBranch> GetAutoLoginBranches(string branchCode);

        public abstract bool UpdateUserDetail(User userDetail, string finYear);

        public abstract bool IsChecker(int userID);

        public abstract int ChangePassword(int userID, string password);

        public abstract void UpdataUserInOtherDB(string userName, string password,string oldUserName);

        public abstract List<string> GetUserBranchandZO(string userName, int userID);

        #region DataReader Functions
        /// <summary>
        /// Returns null, not an empty list, when the reader is null, and an empty list when it has
        /// no rows. The branch, paged and all-user list helpers behave the same way.
        /// </summary>
        protected List<User> GetUsersDetailFromReader(DbDataReader reader)
        {
            List<User> users = null;
            if (reader != null)
            {
                users = new List<User>();
                while (reader.Read())
                {
                    users.Add(GetUserDetailFromReader(reader));
                }
            }
            return users;
        }

        /// <summary>
        /// Reads the full user row, including the password and login tracking columns. The boolean
        /// and integer columns use Convert and throw on DBNull, while the last login, password
        /// change and wrong password count columns go through Common helpers. The branch name and
        /// ID come from columns named UserBranch and UserBranchID.
        /// </summary>
        protected User GetUserDetailFromReader(DbDataReader reader)
        {
            User user = new User()
            {
                UserID = Convert.ToInt32(reader["USERID"]),
                UserName = reader["USERNAME"].ToString(),
                Password = reader["PASSWORD"].ToString(),
                IsSuperAdmin = Convert.ToBoolean(reader["ISSUPERADMIN"]),
                IsBranchAdmin = Convert.ToBoolean(reader["ISBRANCHADMIN"]),
                IsActive = Convert.ToBoolean(reader["ISACTIVE"]),
                IsChecker = Convert.ToBoolean(reader["ISCHECKER"]),
                IsAuditor = Convert.ToBoolean(reader["ISAUDITOR"]),
                UserBranch = Convert.ToString(reader["UserBranch"]),
                UserBranchID = Convert.ToInt32(reader["UserBranchID"]),
                UserBranchCode = Convert.ToString(reader["BRANCHCODE"]),
                LastLoginTime = Common.ConvertToDateTime(reader["LastLoginTime"]),
                PwdChgDate = Common.ConvertToDateTime(reader["PWDCHGDATE"]),
                WrongPwdCount = Common.ConvertToInt(reader["WRONGPWDCOUNT"])
            };
            return user;
        }

        protected List<CompanyBranch> GetUserBranchesFromReader(DbDataReader reader)
        {
            List<CompanyBranch> branches = null;
            if (reader != null)
            {
                branches = new List<CompanyBranch>();
                while (reader.Read())
                {
                    CompanyBranch branch = new CompanyBranch();
                    branch.ID = Convert.ToInt32(reader["BRANCHID"]);
                    branch.Name = reader["BRANCHNAME"].ToString();
                    branch.Code = reader["BRANCHCODE"].ToString();
                    // A DBNull parent is stored as -1, so a top-level branch gets ParentID -1
                    // rather than throwing. No other column in this loop is null-checked.
                    branch.ParentID = reader["PARENTBRANCHID"] != DBNull.Value ? Convert.ToInt32(reader["PARENTBRANCHID"]) : -1;
                    branch.Tan = reader["TAN"].ToString();
                    branches.Add(branch);
                }
            }
            return branches;
        }

        protected List<User> GetUsersDetailPagedFromReader(DbDataReader reader)
        {
            List<User> users = null;
            if (reader != null)
            {
                users = new List<User>();
                while (reader.Read())
                {
                    users.Add(GetUserDetailPagedFromReader(reader));
                }
            }
            return users;
        }

        /// <summary>
        /// Expects a different column set from the full mapper. The branch ID and name come from
        /// BRANCHID and BRANCHNAME, and the last login, password change and wrong password count
        /// fields are left at their defaults.
        /// </summary>
        protected User GetUserDetailPagedFromReader(DbDataReader reader)
        {
            User user = new User()
            {
                UserID = Convert.ToInt32(reader["USERID"]),
                UserBranchID = Convert.ToInt32(reader["BRANCHID"]),
                UserName = reader["USERNAME"].ToString(),
                Password = reader["PASSWORD"].ToString(),
                IsSuperAdmin = Convert.ToBoolean(reader["ISSUPERADMIN"]),
                IsBranchAdmin = Convert.ToBoolean(reader["ISBRANCHADMIN"]),
                IsActive = Convert.ToBoolean(reader["ISACTIVE"]),
                UserBranch = Convert.ToString(reader["BRANCHNAME"]),
                UserBranchCode = Convert.ToString(reader["BRANCHCODE"]),
                IsChecker = Convert.ToBoolean(reader["ISCHECKER"]),
                IsAuditor = Convert.ToBoolean(reader["ISAUDITOR"])
            };
            return user;
        }
        protected List<User> GetUsersDetailsFromReader(DbDataReader reader)
        {
            List<User> users = null;
            if (reader != null)
            {
                users = new List<User>();
                while (reader.Read())
                {
                    users.Add(GetAllUserFromReader(reader));
                }
            }
            return users;
        }

        /// <summary>
        /// Fills only the user name, password, branch admin flag and branch ID; every other User
        /// property keeps its default.
        /// </summary>
        protected User GetAllUserFromReader(DbDataReader reader)
        {
            User user = new User()
            {
                UserName = reader["USERNAME"].ToString(),
                Password = reader["PASSWORD"].ToString(),                
                IsBranchAdmin = Convert.ToBoolean(reader["ISBRANCHADMIN"]),
                UserBranchID = Convert.ToInt32(reader["BRANCHID"])
            };
            return user;
        }
        /// <summary>
        /// Unlike the other list helpers in this class, returns an empty list rather than null when
        /// the reader is null.
        /// </summary>
        protected List<String> GetUserBranchesDetailFromReader(DbDataReader reader)
        {
            List<String> branches = new List<String>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    // The branch name is escaped as JSON string content. A branch named Main
                    // with ID 5 gives {"First":"Main","Second":"5"}.
                    branches.Add(AutoCompleteItem(reader["BRANCHNAME"].ToString(), Convert.ToString(reader["BRANCHID"])));
                }
            }
            return branches;
        }

        /// <summary>
        /// Unlike the Form 15G helper of the same name, quotes are not stripped from the value
        /// first. JavaScriptStringEncode escapes them instead, so A"B becomes A\"B inside the First
        /// field.
        /// </summary>
        private String AutoCompleteItem(String value, String id)
        {
            String item = String.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));
            return item;
        }

        #endregion
    }
}
