/*
 * Implements the e-return history queries on SQL Server, with each method calling one stored
 * procedure through the shared DB helper. Branch autocomplete rows go through the base-class
 * mapper. The history lookups return the first table of a data set, and the reset methods run
 * without reading any results. The queue id and the deductor TAN come back as single scalars
 * converted to strings.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlEreturnHistory : EreturnHistoryDAO
    {
        #region Methods
        public override List<string> GetCompanyBranchesForAutoCompleteEreturnHistory(int userID, string prefixText, int recordCount)
        {
            List<string> branches = new List<string>();

            DbCommand cmd = (DbCommand)new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GetCompanyBranchesDetailForEreturnHistory" };

            cmd.Parameters.Add(new SqlParameter("@USERID", userID));
            cmd.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
            cmd.Parameters.Add(new SqlParameter("@RECORDCOUNT", recordCount));

            // The mapper reads every row before the reader is closed and disposed below, and the
            // command is disposed after that.
            DbDataReader reader = DB.GetDataReader(cmd);
            branches = GetCompanyBranchesDetailFromReader(reader);
            if (reader != null)
            {
                reader.Close(); reader.Dispose();
            }

            cmd.Dispose();
            return branches;
        }


        public override DataTable GetEreturnHistory(int branchid, int formid, int quarter)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetEreturnHistory";
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchid));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formid));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            // Only the first result table is returned. If the procedure yields no result set,
            // Tables[0] throws IndexOutOfRangeException.
            return (DB.GetDataSet(cmd)).Tables[0];
        }

        public override DataTable GetCorrEreturnHistory(int branchid, int formid, int quarter)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetCorrEreturnHistory";
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchid));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formid));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            // Has the same shape as GetEreturnHistory but calls the correction-history procedure,
            // and the same first-table rule applies.
            return (DB.GetDataSet(cmd)).Tables[0];
        }

        public override bool ResetAllIsReqActive(int parentbranchid, int issuperadmin, int isbranchadmin)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_ResetAllIsReqActive";
            cmd.Parameters.Add(new SqlParameter("@PARENTBRANCHID", parentbranchid));
            cmd.Parameters.Add(new SqlParameter("@ISSUPERADMIN", issuperadmin));
            cmd.Parameters.Add(new SqlParameter("@ISBRANCHADMIN", isbranchadmin));
            DB.ExecuteNonQuery(cmd);
            // Returns true whenever ExecuteNonQuery returns. The affected row count is not
            // checked, so a call that changes zero rows still reports success.
            return true;
        }

        public override bool ResetIsReqActive(int ackid)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Clear();
            cmd.CommandText = "USP_TDS_ResetIsReqActive";
            cmd.Parameters.Add(new SqlParameter("@ACKID", ackid));
            DB.ExecuteNonQuery(cmd);

            // As in ResetAllIsReqActive, true is returned without checking how many rows changed.
            return true;
        }

        public override string GetQueueId(int ackid)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetQueueId";
            cmd.Parameters.Add(new SqlParameter("@ACKID", ackid));
            // The scalar for the given acknowledgement id is converted to a string with
            // Common.ConvertToString.
            return Jalsano.Framework.Common.ConvertToString(DB.ExecuteScalar(cmd));
        }

        public override string GetDeductorTanForQuarter(int branchID, int quarter)
        {
            string DeductorTanNumber = string.Empty;
            SqlCommand cmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GetDeductorTanForQuarter" };
            // These parameters are typed explicitly as Int, whereas the other methods let
            // SqlParameter infer the type from the value.
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;

            DeductorTanNumber = Jalsano.Framework.Common.ConvertToString(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return DeductorTanNumber;
        }

        #endregion
    }
} // end namespace
