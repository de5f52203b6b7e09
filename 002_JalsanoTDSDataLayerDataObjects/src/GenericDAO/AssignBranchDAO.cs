/*
 * Declares the branch-assignment data operations that a database-specific subclass must supply. It
 * also holds one shared helper that turns a reader's rows into a list of strings for subclasses to
 * reuse.
 */
using System.Data;
using System.Data.Common;
using System.Collections.Generic;


namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class AssignBranchDAO
    {
        public abstract void SaveDeleteAssignData(string userName, int branchID, char isInsert);
        public abstract List<string> GetBranchIDs(string branchID);
        public abstract DataTable GetUsersPageWise(int pageIndex, int pageSize, string userName, out int recordCount);
        public abstract void SaveDeleteAsgnBranchData(string userInfo);
        public abstract int ValidateUserName(string userName);
        public List<string> GetBranchIDsFromReader(DbDataReader reader)
        {
            List<string> coll = new List<string>();

            // A null reader yields an empty list, not null; only the USERNAME column of each row
            // is collected.
            if (reader != null)
            {
                while (reader.Read())
                {
                    coll.Add(reader["USERNAME"].ToString());
                }
            }

            return coll;
        }
    }
}
