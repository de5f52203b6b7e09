/*
 * Implements the bank contract against SQL Server stored procedures. Reads build a command, read
 * the returned rows through the base-class mappers, then close the reader and dispose the command.
 * Single save and delete open their own connection and transaction and run the bank procedure and
 * the audit procedure on one shared SqlCommand. Either both are committed or both are rolled back.
 * SaveBankAudit is the link between them: it rewrites the command's text and parameters, so each
 * caller must set CommandType beforehand and reset its parameters afterwards. Batch save runs each
 * bank as an independent call, with no transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Transactions;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;


namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlBank : BankDAO
    {
        public override List<Bank> GetBanksDetail()
        {

            List<Bank> banksList = new List<Bank>();
            DbCommand com = new SqlCommand();

            com.CommandType = CommandType.StoredProcedure;
            com.CommandText = "USP_TDS_GetRemittingBank";

            // The list is fully built before the reader is closed below; closing first would leave
            // nothing to read.
            DbDataReader reader = DB.GetDataReader(com);
            banksList = GetBanksDetailFromReader(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }

            com.Dispose();

            return banksList;
        }

        public override List<Bank> GetBankDetailsPaged(int startRow, int pageSize, string bankName, string bsrCode)
        {
            List<Bank> banksList = new List<Bank>();
            DbCommand com = new SqlCommand();

            com.CommandType = CommandType.StoredProcedure;
            com.CommandText = "USP_TDS_GetRemittingBankPaged";

            SqlParameter[] paramList = new SqlParameter[] { new SqlParameter("@StartRow", startRow),
                                                            new SqlParameter("@PageSize", pageSize),
                                                            new SqlParameter("@BANKNAME", bankName),
                                                            new SqlParameter("@BSRCODE", bsrCode) };
            com.Parameters.AddRange(paramList);

            DbDataReader reader = DB.GetDataReader(com);
            banksList = GetBanksDetailFromReader(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }

            com.Dispose();

            return banksList;
        }

        /// <summary>
        /// Returns null when the procedure yields no row; if several rows come back, only the first
        /// is mapped.
        /// </summary>
        public override Bank GetBankDetail(int bankID)
        {
            Bank bank = null;

            DbCommand com = new SqlCommand();

            com.CommandType = CommandType.StoredProcedure;
            com.CommandText = "USP_TDS_GetSpecificRemittingBank";

            SqlParameter[] paramList = new SqlParameter[] {     new SqlParameter("@BANKID", bankID)  };

            com.Parameters.AddRange(paramList);

            DbDataReader reader = DB.GetDataReader(com);
            if (reader != null)
            {
                if (reader.Read())
                {
                    bank = GetBankDetailFromReader(reader);
                }
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            com.Dispose();

            return bank;
        }

        public override int SaveBankDetail(Bank bankDetail)
        {
            int result = 0;

            SqlConnection conn = (SqlConnection)DB.Connection;
            conn.Open();

            SqlCommand cmd = new SqlCommand();
            SqlTransaction trans = conn.BeginTransaction();

            cmd.Connection = conn;
            cmd.Transaction = trans;

            try
            {
                // CommandType is set before the audit call because SaveBankAudit changes only the
                // text and parameters and relies on this setting.
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "USP_TDS_SaveRemittingBank";

                SqlParameter[] paramList = new SqlParameter[] {
                                                                new SqlParameter("@BANKID", bankDetail.BankId),
                                                                new SqlParameter("@BANKNAME", bankDetail.BankName),
                                                                new SqlParameter("@BRANCHNAME", bankDetail.BranchName),
                                                                new SqlParameter("@BSRCODE", bankDetail.BankCode),
                                                                new SqlParameter("@ISFROMIMPORT", false) };

                cmd.Parameters.AddRange(paramList);

                result = Convert.ToInt32(cmd.ExecuteScalar());

                // With a zero or negative result, or no audit attached, the save is committed
                // without an audit row.
                if ((result > 0) && (bankDetail.BankAudit != null))
                {
                    bankDetail.BankAudit.RecordID = result;
                    // The audit reuses the same command and transaction, so a failed audit rolls
                    // back the bank save too. A rollback returns 0.
                    if (SaveBankAudit(cmd, bankDetail.BankAudit) == true)
                    {
                        trans.Commit();
                    }
                    else
                    {
                        trans.Rollback();
                        result = 0;
                    }
                }
                else
                {
                    trans.Commit();
                }

            }
            catch
            {
                trans.Rollback();
            }
            finally
            {
                cmd.Dispose();
                conn.Close();
            }

            return result;
        }
     

        /// <summary>
        /// Audits first, then deletes, inside one transaction. The delete's scalar result decides
        /// the commit: for example, a result of 1 commits both the audit and the delete, while 0
        /// rolls both back. The audit's RecordID is sent as given, since this method does not set
        /// it from bankID.
        /// </summary>
        public override int DeleteBankDetail(int bankID, Audit bankAudit)
        {
            int result = 0;
            bool isExecute = true;
            SqlConnection conn = (SqlConnection)DB.Connection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            SqlTransaction trans = conn.BeginTransaction();
            cmd.Connection = conn;
            cmd.Transaction = trans;
            // Set once up front, so the audit procedure and the delete procedure both run as
            // stored procedures on this one command.
            cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                #region Perform Audit at first.
                if (bankAudit != null)
                {
                    if (SaveBankAudit(cmd, bankAudit) == false)
                    {
                        isExecute = false;
                    }
                }
                #endregion Audit Ends here

                if (isExecute == true)
                {
                    // Clearing is required because SaveBankAudit left its six audit parameters on
                    // the command, and the delete procedure would receive them too.
                    cmd.Parameters.Clear();

                    cmd.CommandText = "USP_TDS_DeleteRemittingBank";
                    SqlParameter bankId = new SqlParameter("@BANKID", bankID);

                    cmd.Parameters.Add(bankId);

                    result = Convert.ToInt32(cmd.ExecuteScalar());

                    if (result > 0)
                    {
                        trans.Commit();
                    }
                    else
                    {
                        trans.Rollback();
                    }
                }
                else
                {
                    trans.Rollback();
                }
            }
            catch (Exception)
            {
                trans.Rollback();
            }
            finally
            {
                cmd.Dispose();
                conn.Close();
            }

            return result;
        }

        /// <summary>
        /// Uses the same name and BSR filters as GetBankDetailsPaged, so the count matches the
        /// paged list. A null scalar converts to 0.
        /// </summary>
        public override int GetBankDetailsCount(string bankName, string bsrCode)
        {
            DbCommand Com = new SqlCommand();

            Com.CommandType = CommandType.StoredProcedure;
            Com.CommandText = "USP_TDS_GetRemittingBankCount";

            SqlParameter[] paramList = new SqlParameter[] { new SqlParameter("@BANKNAME", bankName),
                                                            new SqlParameter("@BSRCODE", bsrCode) };
            Com.Parameters.AddRange(paramList);
            return Convert.ToInt32(DB.ExecuteScalar(Com));
        }

        /// <summary>
        /// Each bank is saved by a separate call with no shared transaction, so a failure partway
        /// leaves earlier banks saved. The result is overwritten on every pass, which means only
        /// the last bank's value is returned; an empty list returns 0.
        /// </summary>
        public override int SaveBankDetails(List<Bank> bankDetails)
        {
            int result = 0;
            for (int iCount = 0; iCount < bankDetails.Count; iCount++)
            {
                DbCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "USP_TDS_SaveRemittingBank";
                SqlParameter[] paramList = new SqlParameter[] {
                                                                    new SqlParameter("@BANKID", bankDetails[iCount].BankId),
                                                                    new SqlParameter("@BANKNAME", bankDetails[iCount].BankName),
                                                                    new SqlParameter("@BRANCHNAME", bankDetails[iCount].BranchName),
                                                                    new SqlParameter("@BSRCODE", bankDetails[iCount].BankCode) };

                cmd.Parameters.AddRange(paramList);
                result = Common.ConvertToInt(DB.ExecuteNonQuery(cmd));

            }



            return result;
        }

        /// <summary>
        /// Runs on the caller's command, and therefore on its connection and transaction. Success
        /// means a scalar greater than 0. Any exception is turned into false, which leaves rollback
        /// to the caller. Afterwards the command still holds the audit procedure name and
        /// parameters.
        /// </summary>
        public bool SaveBankAudit(SqlCommand cmd, Audit audit)
        {
            bool result = true;

            try
            {
                cmd.CommandText = "USP_TDS_SaveBankAuditTrail";
                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("@USERID", audit.UserID));
                cmd.Parameters.Add(new SqlParameter("@AUDITDATE", audit.AuditDate));
                cmd.Parameters.Add(new SqlParameter("@BANKID", audit.RecordID));
                cmd.Parameters.Add(new SqlParameter("@BRANCH", audit.Branch));
                cmd.Parameters.Add(new SqlParameter("@AUDITREMARKS", audit.AuditRemarks));
                cmd.Parameters.Add(new SqlParameter("@AUDITTYPE", (int)audit.AuditType));

                // The AuditType enum is sent as its integer value; the audit's RecordID goes to
                // the procedure as @BANKID.
                result = Common.ConvertToInt(cmd.ExecuteScalar()) > 0;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }
    }
}
