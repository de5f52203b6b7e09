/*
 * Handles users: a database-existence check, paged branch user lists with counts, and user read,
 * save, bulk save, update and delete. It also covers branch lists and auto-complete, a checker
 * test, password change and a user update in another database. Each method forwards its arguments
 * to the DAO from DataAccess and returns its result unchanged, and no validation is done here.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Users;
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.TDS.DataLayer.DataObjects;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    [DataObject(true)]
    public class UserFacade
    {
        private UserDAO _userDAO = DataAccess.UserDAO;

         /// <summary>
         /// connectionStr and databaseName go straight to the DAO; the facade opens no connection
         /// itself.
         /// </summary>
         public bool GetDataBaseExist(string connectionStr, string databaseName)
        {
            return _userDAO.GetDataBaseExist(connectionStr, databaseName);
        }

        /// <summary>
        /// Paired with GetBranchUsersCount, which takes the same five filters in the same order
        /// without pageIndex and pageSize.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<User> GetBranchUsersPaged(int pageIndex, int pageSize, int userID, int branchID, bool includeChildBranch, string userName, string branchNameCode)
        {
            return _userDAO.GetBranchUsersPaged(pageIndex, pageSize, userID, branchID, includeChildBranch, userName, branchNameCode);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetBranchUsersCount(int userID, int branchID, bool includeChildBranch, string userName, string branchNameCode)
        {
            return _userDAO.GetBranchUsersCount(userID, branchID, includeChildBranch,userName,branchNameCode);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public User GetUserDetail(int userID, string userName)
        {
            return _userDAO.GetUserDetail(userID, userName);
        }

        /// <summary>
        /// IsRoleRequired and isPasswordTrack are forwarded as given, and the int returned is the
        /// DAO's.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveUserDetail(User user, bool IsRoleRequired, bool isPasswordTrack)
        {
            return _userDAO.SaveUserDetail(user, IsRoleRequired, isPasswordTrack);
        }

        /// <summary>
        /// The Audit object goes to the DAO along with the user id; the facade neither fills nor
        /// checks it.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public int DeleteUserDetail(int userID, Audit usrAudit)
        {
            return _userDAO.DeleteUserDetail(userID, usrAudit);
        }

        /// <summary>
        /// Calls the DAO's GetUserBranchesDetail, so the facade name and the DAO name differ here.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<CompanyBranch> GetUserBranches(int userID)
        {
            return _userDAO.GetUserBranchesDetail(userID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<string> GetUserBranchesForAutoComplete(int userID, string prefixText, int recordCount)
        {
            return _userDAO.GetUserBranchesForAutoComplete(userID, prefixText, recordCount);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<User> GetUserDetails()
        {
            return _userDAO.GetUserDetails();
        }

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public bool SaveUserDetails(List<User> userDetails)
        {
            return _userDAO.SaveUserDetails(userDetails);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<CompanyBranch> GetAutoLoginBranches(string branchCode)
        {
            return _userDAO.GetAutoLoginBranches(branchCode);
        }

        /// <summary>
        /// finYears is one string passed on without parsing.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public bool UpdateUserDetail(User userDetail, string finYears)
        {
            return _userDAO.UpdateUserDetail(userDetail, finYears);
        }

        public bool IsChecker(int userID)
        {
            return _userDAO.IsChecker(userID);
        }

        /// <summary>
        /// The password is handed to the DAO exactly as received, with no hashing or checks in the
        /// facade.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int ChangePassword(int userID, string password)
        {
            return _userDAO.ChangePassword(userID, password);
        }

        /// <summary>
        /// Returns nothing, so a caller gets no result from the other database's update through
        /// this method.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public void UpdataUserInOtherDB(string userName, string password, string oldUserName)
        {
            _userDAO.UpdataUserInOtherDB(userName, password, oldUserName);
        }

        public List<string> GetUserBranchandZO(string userName, int userID)
        {
            return _userDAO.GetUserBranchandZO(userName, userID); 

        }
    }
}
