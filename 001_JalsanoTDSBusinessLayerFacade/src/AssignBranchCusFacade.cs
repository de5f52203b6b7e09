/*
 * Forwards branch-assignment and user-lookup requests to an AssignBranchCusDAO obtained from
 * DataAccess at construction, passing arguments and results through unchanged.
 */
using Jalsano.Framework;
using Jalsano.TDS.DataLayer.DataObjects;
using System.Collections.Generic;
using System.Data;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class AssignBranchCusFacade
    {
        DataLayer.DataObjects.GenericDAO.AssignBranchCusDAO _assignBranchCusDAO = DataLayer.DataObjects.DataAccess.AssignBranchCusDAO;

        /// <summary>
        /// isInsert is a char flag handed straight to the DAO; this layer does not check its value.
        /// </summary>
        public void SaveDeleteAssignData(string userName, int branchID, char isInsert)
        {
            _assignBranchCusDAO.SaveDeleteAssignData(userName, branchID, isInsert);
        }

        public List<string> GetBranchIDs(string userName)
        {
            return _assignBranchCusDAO.GetBranchIDs(userName);
        }

        /// <summary>
        /// recordCount is an out parameter, so the DAO must assign it before returning, and the
        /// caller receives that total alongside the page.
        /// </summary>
        public DataTable GetUsersPageWise(int pageIndex, int pageSize, string userName, out int recordCount)
        {
            return _assignBranchCusDAO.GetUsersPageWise(pageIndex, pageSize, userName, out recordCount);
        }

        public void SaveDeleteAsgnBranchData(string userInfo)
        {
            _assignBranchCusDAO.SaveDeleteAsgnBranchData(userInfo);
        }

        public int ValidateUserName(string userName)
        {
            return _assignBranchCusDAO.ValidateUserName(userName);
        }
    }
}
