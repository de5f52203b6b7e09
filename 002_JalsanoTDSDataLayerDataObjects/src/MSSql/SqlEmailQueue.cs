/*
 * Implements email queue storage on SQL Server. Each method builds a stored-procedure command with
 * named parameters and runs it through the shared DB helper. The reads return either the mapped
 * queue rows or a single count converted from a scalar, and the writes return nothing.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlEmailQueue:EmailQueueDAO
    {
        public override List<EmailQueue> GetEmailQueue()
        {
            DbCommand cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GetEmailQueueRecords" };
            DbDataReader reader = DB.GetDataReader(cmd);
            List<EmailQueue> emailQueueCollection = new List<EmailQueue>();
            // GetEmailQueueCollection turns the reader's rows into the returned list.
            emailQueueCollection = GetEmailQueueCollection(reader);
            return emailQueueCollection;
        }

        public override void SaveEmailStatus(string status,int recordID)
        {
           DbCommand cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_SaveEmailStatus" };
           // The parameter names must match the names the procedure declares, so renaming either
           // side breaks the call.
           cmd.Parameters.Add(new SqlParameter("@RECORDID", recordID));
           cmd.Parameters.Add(new SqlParameter("@STATUS", status));
           DB.ExecuteNonQuery(cmd);
        }

        public override void SaveURLsToQueue(int branchID, int formID, int quarter, string dedcuteePAN, string emailURL,string SMSURL)
        {
            DbCommand cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_SaveURLsToQueue" };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@DEDUCTEEPAN", dedcuteePAN));
            cmd.Parameters.Add(new SqlParameter("@EMAILURL", emailURL));
            // An empty SMSURL leaves @SMSURL off the call entirely. A null SMSURL is not equal to
            // the empty string, so it is still added.
            if(SMSURL != "")
            cmd.Parameters.Add(new SqlParameter("@SMSURL", SMSURL));
            DB.ExecuteNonQuery(cmd);
        }

        public override int GetEmailQueueStatus(int branchID, int formID, int quarter)
        {
            DbCommand cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GetEmailQueueStatus" };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            // The procedure's scalar result is converted with Common.ConvertToInt and returned as
            // the count.
            int recCount = Jalsano.Framework.Common.ConvertToInt(DB.ExecuteScalar(cmd));
            return recCount;
        }
    }
}
