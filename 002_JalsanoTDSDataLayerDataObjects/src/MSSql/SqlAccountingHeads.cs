/*
 * Implements accounting-heads data access for SQL Server, building one stored-procedure command
 * per method and binding each argument as a named parameter. The scalar methods convert the single
 * value from DB.ExecuteScalar to an int. The two read methods take a reader from DB.GetDataReader
 * and hand it to the mapping helpers, then close the reader and dispose the command. The class has
 * no fields, so calls carry nothing between them and can come in any order.
 */
using Jalsano.TDS.BusinessObjects.Customer;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlAccountingHeads:AccountingHeadsDAO
    {
        /// <summary>
        /// Sends all six fields of Aheads and returns the proc's scalar after
        /// Framework.Common.ConvertToInt. What that number means is set by
        /// USP_CUS_SaveAccountingHeads.
        /// </summary>
        public override int SaveAccountingHeads(AccountingHeads Aheads)
        {
            int intDeductionID = 0;
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_CUS_SaveAccountingHeads";
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@PAYCODEID",Aheads.PayCodeID),
                new SqlParameter("@PAYMENTTYPE",Aheads.PaymentType),
                new SqlParameter("@PAYMENTNAME",Aheads.PaymentName),
                new SqlParameter("@TAXCODE",Aheads.TaxCode),
                new SqlParameter("@INTERESTCODE",Aheads.InterestCode),
                new SqlParameter("@PENALTYCODE",Aheads.PenaltyCode)
            };
            cmd.Parameters.AddRange(parameters);
            intDeductionID = Framework.Common.ConvertToInt(DB.ExecuteScalar(cmd));
            return intDeductionID;
        }
        public override int GetAccountingHeadsCounts(int PaymentType)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_CUS_GetAccountingHeadsCounts";
            cmd.Parameters.Add(new SqlParameter("@PAYMENTTYPE", PaymentType));
            return System.Convert.ToInt32(DB.ExecuteScalar(cmd));
        }
        /// <summary>
        /// StartRow and PageSize go to the proc unchanged; how rows are counted from StartRow is
        /// decided inside USP_CUS_GetAccountingHeadsPaged.
        /// </summary>
        public override List<AccountingHeads> GetAccountingHeadsPaged(int StartRow, int PageSize,int PaymentType)
        {
            List<AccountingHeads> objListParameters = new List<AccountingHeads>();
            System.Data.Common.DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_CUS_GetAccountingHeadsPaged";
            SqlParameter[] parameter =
            {
                new SqlParameter("@STARTROW", StartRow), new SqlParameter("@PAGESIZE", PageSize),
                new SqlParameter("@PAYMENTTYPE", PaymentType)
            };
            cmd.Parameters.AddRange(parameter);
            System.Data.Common.DbDataReader dr = DB.GetDataReader(cmd);

            // The mapping helper must read every row it needs here, because the reader is closed
            // right after; the command is disposed only once the reader is done.
            objListParameters = GetAccountingHeadsFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return objListParameters;
        }

        /// <summary>
        /// Maps only the first row, since Read() is called once. It returns null when the reader is
        /// null or the proc yields no rows, so callers must check for null.
        /// </summary>
        public override AccountingHeads GetAccountingHeadsByPayCode(int PaycodeID)
        {
            AccountingHeads objAheads = null;
            System.Data.Common.DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_CUS_GetAccountingHeadsByPayCode";
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@PAYCODEID", PaycodeID)
            };
            cmd.Parameters.AddRange(parameters);
            System.Data.Common.DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null && dr.Read())
            {
                objAheads = GetAccountingHeadFromReader(dr);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return objAheads;
        }
        public override int DeleteAccountingHeads(int PayCodeID, int PaymentType
            , string TaxCode,string IPCode,string PCode)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_CUS_DeleteAccountingheads";
            cmd.Parameters.Add(new SqlParameter("@PAYCODEID", PayCodeID));
            cmd.Parameters.Add(new SqlParameter("@PAYMENTTYPE", PaymentType));
            cmd.Parameters.Add(new SqlParameter("@TAXCODE", TaxCode));
            cmd.Parameters.Add(new SqlParameter("@INTERESTCODE", IPCode));
            cmd.Parameters.Add(new SqlParameter("@PENALTYCODE", PCode));
            return System.Convert.ToInt32(DB.ExecuteScalar(cmd));
        }
        public override int CheckDuplicatePaymentCode(int PayCodeID, int PaymentType, string Codes)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_CUS_CheckDuplicatePaymentCode";
            cmd.Parameters.Add(new SqlParameter("@PAYCODEID", PayCodeID));
            cmd.Parameters.Add(new SqlParameter("@PAYMENTTYPE", PaymentType));
            cmd.Parameters.Add(new SqlParameter("@CODES", Codes));
            return System.Convert.ToInt32(DB.ExecuteScalar(cmd));
        }
    }
}
