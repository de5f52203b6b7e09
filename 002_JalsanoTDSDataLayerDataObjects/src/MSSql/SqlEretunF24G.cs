/*
 * Implements the Form 24G e-return queries for SQL Server on top of the mappers in EReturnF24GDAO.
 * Each reader-based method builds a stored-procedure command and passes branch and month as
 * parameters, while the financial year goes to DB.GetDataReader rather than to the procedure. It
 * then maps the reader, closes and disposes it, and disposes the command. The batch-header and
 * totals queries call the same procedure, USP_F24G_GetDeductorAndResponsiblePerson, and differ
 * only in which mapper reads its result. That result set must therefore carry the columns both
 * mappers expect.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using Jalsano.TDS.BusinessObjects.EReturnF24G;
using Jalsano.Framework;
using System.Data.Common;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlEretunF24G : EReturnF24GDAO
    {
        public override bool IsEReturnGenerated(int branchID, int monthID)
        {
            int Count = 0;
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_F24G_IsEReturnGenerated";
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter[] arrPara ={ 
                                       new SqlParameter("@BRANCHID", branchID),
                                        new SqlParameter("@MONTHID", monthID)
                                   };
            cmd.Parameters.AddRange(arrPara);
            // Unlike the reader-based queries here, this calls DB.ExecuteScalar with no financial
            // year. Any count above zero reports the e-return as generated, and zero or less
            // reports it as not generated.
            Count = Framework.Common.ConvertToInt(DB.ExecuteScalar(cmd));
            return Count > 0;
        }

        #region Generic Methods
        public override eReturnBatchHeaderF24G GetEReturnBatchHeaderF24G(int branchID, int MonthID, int financialYear)
        {            
            // This placeholder is replaced by the mapper's result, which is null when
            // DB.GetDataReader returns null.
            Jalsano.TDS.BusinessObjects.EReturn.eReturnBatchHeaderF24G eReturnBatchHeader = new eReturnBatchHeaderF24G();
            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F24G_GetDeductorAndResponsiblePerson"
            };
            SqlParameter[] arrPara ={ 
                                       new SqlParameter("@BranchID", branchID),new SqlParameter("@MONTHID", MonthID)
                                    };
            cmd.Parameters.AddRange(arrPara);
            DbDataReader reader = DB.GetDataReader(cmd, financialYear);
            // The mapper consumes every row before the reader is closed, so the header holds the
            // last row's values.
            eReturnBatchHeader = GeteReturnBathchHeaderFromReaderF24G(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();
            return eReturnBatchHeader;
        }

        public override List<eReturnDDOTDF24G> fn_GetForm24GDDODedcutorDetails(int month, int branchID, int FinancialYear)
        {
            // Ends up null when DB.GetDataReader returns null, and as an empty list when the
            // procedure returns no rows.
            List<eReturnDDOTDF24G> Deductors = null;
            DbCommand cmd = new SqlCommand()
                                {
                                    CommandText = "USP_F24G_GetDDOTransactionDetails",
                                    CommandType = CommandType.StoredProcedure
                                };
            cmd.Parameters.Add(new SqlParameter("@MONTHID", month));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            DbDataReader reader = DB.GetDataReader(cmd, FinancialYear);
            Deductors = GetDeductorsFromDataReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();
            return Deductors;
        }
        /// <summary>
        /// Reuses the header procedure but keeps only its TOTDEDUCTED, TOTREM, TOTDEDUCTEDCOUNT and
        /// TOTREMTDAMTCOUNT columns, so renaming any of them breaks both this query and the header
        /// mapper's totals.
        /// </summary>
        public override EReturnTotDeductedRemittedAmtF24G GeteReturnTotDeductdRemitdAmtCount(int branchId, int MonthId, int financialYear)
        {
            EReturnTotDeductedRemittedAmtF24G returnTotDedRemittedAmtCount = new EReturnTotDeductedRemittedAmtF24G();
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F24G_GetDeductorAndResponsiblePerson"
            };
            SqlParameter[] arrPara = { 
                                       new SqlParameter("@BranchID", branchId), new SqlParameter("@MONTHID", MonthId)
                                    };
            cmd.Parameters.AddRange(arrPara);
            DbDataReader reader = DB.GetDataReader(cmd, financialYear);
            // The returned object is null if the reader is null, and otherwise carries the last
            // row's totals and counts.
            returnTotDedRemittedAmtCount = GetTotalDeductedRemittedAmountCountFrmReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();
            return returnTotDedRemittedAmtCount;
        }
        #endregion

 #region Helper/Common Methods

        /// <summary>
        /// Gets the Deductor Details from SQLDataReader
        /// </summary>
        protected List<eReturnDDOTDF24G> GetDeductorsFromDataReader(DbDataReader reader)
        {
            // Builds one eReturnDDOTDF24G per row through GetDeductorFromReader. It advances the
            // reader itself so that the base mapper sees each row exactly once, in result-set
            // order.
            List<eReturnDDOTDF24G> oDeductors = null;
            if (reader != null)
            {
                oDeductors = new List<eReturnDDOTDF24G>();
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        oDeductors.Add(GetDeductorFromReader(reader));
                    }
                }
            }
            return oDeductors;
        }
        #endregion

    }
}
