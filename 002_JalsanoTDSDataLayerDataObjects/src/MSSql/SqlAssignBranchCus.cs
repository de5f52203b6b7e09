/*
 * Implements branch-assignment data access for SQL Server, with each operation making one
 * stored-procedure call through the shared DB helper. Saves and deletes go through
 * DB.ExecuteNonQuery, and branch lists come from a reader mapped by GetBranchIDsFromReader. Paging
 * returns a DataTable plus a total count from an output parameter, and user-name validation reads
 * a single scalar. Only the paging method uses the conx field, opening and closing that connection
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlAssignBranchCus : AssignBranchCusDAO
    {
        /// <summary>
        /// Captured from DB.Connection when the object is built. The as-cast leaves it null if that
        /// connection is not a SqlConnection, and GetUsersPageWise then throws
        /// NullReferenceException at conx.Open.
        /// </summary>
        private SqlConnection conx = DB.Connection as SqlConnection;
        #region Implimentation of inherited abstract Methods

        /// <summary>
        /// Saves / Deletes the Assigned Branches
        /// </summary>
        public override void SaveDeleteAssignData(string userName, int branchID, char isInsert)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_CUS_SAVEASSIGNBRANCHCUS"
            };
            cmd.Parameters.Add(new SqlParameter("@USERNAME", userName));
            cmd.Parameters.Add(new SqlParameter("@BRNCHID", branchID));
            // isInsert is handed to the procedure unchanged; which values mean insert and which
            // mean delete is decided by USP_CUS_SAVEASSIGNBRANCHCUS.
            cmd.Parameters.Add(new SqlParameter("@ISINSERT", isInsert));
            DB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Gets All The Assigned Branches for the User
        /// </summary>
        public override List<string> GetBranchIDs(string userName)
        {
            // This empty list is replaced by the mapper's result, so the return value is whatever
            // GetBranchIDsFromReader gives for the reader, including when the reader is null.
            List<string> branchIDs = new List<string>();
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_USERLIST"
            };
            cmd.Parameters.Add(new SqlParameter("@USRNAME", userName));
            DbDataReader reader = DB.GetDataReader(cmd);
            branchIDs = GetBranchIDsFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();
            return branchIDs;
        }

        /// <summary>
        /// Gets the User Data Page Wise
        /// </summary>
        public override System.Data.DataTable GetUsersPageWise(int pageIndex, int pageSize, string userName, out int recordCount)
        {
            recordCount = 0;
            SqlCommand sqlcmd = new SqlCommand
            {
                CommandType = System.Data.CommandType.StoredProcedure,
                CommandText = "USP_CUS_GETASSIGNEDBRANCHESCUSPAGEWISE"
            };
            sqlcmd.Connection = conx;
            sqlcmd.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
            sqlcmd.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            sqlcmd.Parameters.Add(new SqlParameter("@USERNAME", userName));
            sqlcmd.Parameters.Add(new SqlParameter("@RECORDCOUNT", System.Data.SqlDbType.Int, 4));
            sqlcmd.Parameters["@RECORDCOUNT"].Direction = ParameterDirection.Output;
            // The command is bound to conx and the connection is opened here, before DB.GetDataSet
            // runs it, and closed right after.
            conx.Open();
            DataSet ds = DB.GetDataSet(sqlcmd);
            conx.Close();
            sqlcmd.Dispose();
            // @RECORDCOUNT is read only after the procedure has run, because SQL Server fills
            // output parameters once execution completes.
            recordCount = Convert.ToInt32(sqlcmd.Parameters["@RECORDCOUNT"].Value);
            // Only the first result set is returned; a procedure that returns no result set makes
            // Tables[0] throw.
            return ds.Tables[0];
        }

        /// <summary>
        /// save /Delete Assigned Branches(Bulk)
        /// </summary>
        public override void SaveDeleteAsgnBranchData(string userInfo)
        {
            DbCommand cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_CUS_SAVEASSIGNEDBRANCHCUSDETAIL" };
            // The whole bulk batch travels as one string parameter, and its layout is whatever
            // USP_CUS_SAVEASSIGNEDBRANCHCUSDETAIL parses.
            cmd.Parameters.Add(new SqlParameter("@USERINFO", userInfo));
            DB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Validates the UserName
        /// </summary>
        public override int ValidateUserName(string userName)
        {
            int result = 0;
            DbCommand cmd = new SqlCommand
            {
                CommandType = System.Data.CommandType.StoredProcedure,
                CommandText = "USP_TDS_VALIDATEUSERNAME"
            };
            cmd.Parameters.Add(new SqlParameter("@USERNAME", userName));
            // The scalar is converted with Common.ConvertToInt and returned unchanged; its meaning
            // is set by USP_TDS_VALIDATEUSERNAME.
            result = Framework.Common.ConvertToInt(DB.ExecuteScalar(cmd));
            return result;
        }
        #endregion
    }
}
