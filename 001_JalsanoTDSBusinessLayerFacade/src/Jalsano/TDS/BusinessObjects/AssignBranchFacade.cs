using System.Collections.Generic;
using Jalsano.TDS.DataLayer.DataObjects;
using System.Data;

namespace Jalsano.TDS.BusinessObjects
{
    public class AssignBranchFacade
    {
        global::Jalsano.TDS.DataLayer.DataObjects.GenericDAO.AssignBranchDAO _assignBranchDAO = DataAccess.AssignBranchDAO;
        /// <summary>
        /// To Save / Delete Branches assigned to the User
        /// </summary>
        public void SaveDeleteAssignData(string userName, int branchID, char isInsert)
        {
            // isInsert is a char flag that picks save or delete in the DAO; any other value is
            // passed through unchecked.
            _assignBranchDAO.SaveDeleteAssignData(userName, branchID, isInsert);
        }

        /// <summary>
        /// To Get BranchIDs mapped to the User with UserName
        /// </summary>
        public List<string> GetBranchIDs(string userName)
        {
            return _assignBranchDAO.GetBranchIDs(userName);
        }

        /// <summary>
        /// To Get Branches mapped to the user With PageWise
        /// </summary>
        public DataTable GetUsersPageWise(int pageIndex, int pageSize, string userName, out int recordCount)
        {
            // recordCount is set by the DAO through the out parameter, alongside the returned
            // page.
            return _assignBranchDAO.GetUsersPageWise(pageIndex, pageSize, userName, out recordCount);
        }

        /// <summary>
        /// To Save Delete User Branches
        /// </summary>
        /// <param name="userInfo"></param>
        public void SaveDeleteAsgnBranchData(string userInfo)
        {
            // userInfo is one packed string for the whole batch; its layout is defined by the DAO.
            _assignBranchDAO.SaveDeleteAsgnBranchData(userInfo);
        }

        /// <summary>
        /// Validate the UserName
        /// </summary>
        public int ValidateUserName(string userName)
        {
            // Returns an int rather than a bool, so its meaning comes from the DAO's return codes.
            return _assignBranchDAO.ValidateUserName(userName);
        }
    }
}
