using System.Collections.Generic;
using System.Linq;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects.Customization;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Provides methods to perform CRUD operations on branch assignment data
    /// </summary>
    public abstract class AssignBranchCusDAO
    {
        #region DAL Methods

        /// <summary>
        /// Adds or removes the assignment of a user to a branch; isInsert selects which, with the
        /// character values interpreted by the implementation.
        /// </summary>
        public abstract void SaveDeleteAssignData(string userName, int branchID, char isInsert);
        #endregion

        /// <summary>
        /// GetBranchIDs
        /// </summary>
        public abstract List<string> GetBranchIDs(string branchID);

        /// <summary>
        /// Gets user names from the reader
        /// </summary>
        /// <param name="reader">Database reader</param>
        public List<string> GetBranchIDsFromReader(DbDataReader reader)
        {
            // Collects the USERNAME column, so despite the method name the list holds user names
            // rather than branch IDs.
            List<string> user = new List<string>();

            // A null reader yields an empty list rather than null, so callers can enumerate the
            // result without a check.
            if (reader != null)
            {
                while (reader.Read())
                {
                    user.Add(reader["USERNAME"].ToString());
                }
            }
            return user;
        }

        /// <summary>
        /// GetUsersPageWise
        /// </summary>
        public abstract DataTable GetUsersPageWise(int pageIndex, int pageSize, string userName, out int recordCount);

        /// <summary>
        /// SaveDeleteAsgnBranchData
        /// </summary>
        public abstract void SaveDeleteAsgnBranchData(string userInfo);

        /// <summary>
        /// ValidateUserName
        /// </summary>
        public abstract int ValidateUserName(string userName);
    }
}
