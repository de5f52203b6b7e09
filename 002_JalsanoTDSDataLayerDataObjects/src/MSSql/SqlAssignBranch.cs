/*
 * Carries out the branch-assignment operations against SQL Server, each by building a
 * stored-procedure command and passing it to the DB helper. The paged user lookup works
 * differently: it binds its command to a connection kept in a field, opens and closes that
 * connection itself, and reads the total row count back through an output parameter. Branch-ID
 * lookups reuse the base class reader helper, then close the reader and command.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using System.Data;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlAssignBranch : AssignBranchDAO
    {
        /// <summary>
        /// Taken once when the object is built and used only by GetUsersPageWise; the other methods
        /// leave connection handling to the DB helper.
        /// </summary>
        SqlConnection conx = (SqlConnection)DB.Connection;

        public override void SaveDeleteAssignData(string userName, int branchID, char isInsert)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_SAVEASSIGNBRANCH";
            cmd.Parameters.Add(new SqlParameter("@USERNAME", userName));
            cmd.Parameters.Add(new SqlParameter("@BRNCHID", branchID));
            // The insert-or-delete choice travels as the single character isInsert; this method
            // passes it on without inspecting it.
            cmd.Parameters.Add(new SqlParameter("@ISINSERT", isInsert));
            DB.ExecuteNonQuery(cmd);
        }
        public override List<string> GetBranchIDs(string userName)
        {
            List<string> coll = new List<string>();
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_USERLIST";
            cmd.Parameters.Add(new SqlParameter("@USRNAME", userName));
            DbDataReader reader = DB.GetDataReader(cmd);
            // Rows come back as strings from the USERNAME column through the base helper; the
            // reader is closed only when one was returned.
            coll = GetBranchIDsFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();
            return coll;
        }
        public override DataTable GetUsersPageWise(int pageIndex, int pageSize, string userName, out int recordCount)
        {
            recordCount = 0;
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GETASSIGNEDBRANCHESPAGEWISE";
            cmd.Connection = this.conx;
            cmd.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
            cmd.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            cmd.Parameters.Add(new SqlParameter("@USERNAME", userName));
            // Declared as a 4-byte int output so the procedure can report the total match count
            // alongside the page of rows.
            cmd.Parameters.Add(new SqlParameter("@RECORDCOUNT", SqlDbType.Int, 4));
            cmd.Parameters["@RECORDCOUNT"].Direction = System.Data.ParameterDirection.Output;

            this.conx.Open();
            DataSet set = DB.GetDataSet(cmd);
            this.conx.Close();

            cmd.Dispose();
            // Read only after execution, because an output parameter's value is filled in once the
            // command has run.
            recordCount = Convert.ToInt32(cmd.Parameters["@RECORDCOUNT"].Value);
            return set.Tables[0];


        }
        public override void SaveDeleteAsgnBranchData(string userInfo)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_SAVEASSIGNEDBRANCHDETAIL";
            cmd.Parameters.Add(new SqlParameter("@USERINFO", userInfo));

            DB.ExecuteNonQuery(cmd);
        }
        public override int ValidateUserName(string userName)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_VALIDATEUSERNAME";
            cmd.Parameters.Add(new SqlParameter("@USERNAME", userName));
            return Common.ConvertToInt(DB.ExecuteScalar(cmd));
        }
    }
}
