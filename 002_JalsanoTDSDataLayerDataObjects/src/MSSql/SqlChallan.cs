/*
 * Reads and writes challan data through SQL Server stored procedures. Nearly every method builds a
 * SqlCommand with CommandType.StoredProcedure, fills named SqlParameters from its arguments and
 * passes it to DB.GetDataReader, DB.ExecuteScalar, DB.ExecuteNonQuery or DB.GetDataSet, then turns
 * the result into a list, object, count, flag or DataTable. Reader results are handed to a mapping
 * method of matching name, and the caller then closes and disposes the reader, so mapping must
 * finish before the method returns. The multi-step writes (the SaveChallan overloads,
 * DeleteChallan and the bulk saves) instead open the connection from DB.Connection, begin one
 * SqlTransaction and run several procedures on a single command, committing or rolling back
 * according to the results those steps report. UpdateChallanStatus is the shared last step of the
 * audited writes: it reuses the caller's command, and so its transaction, to write the audit row
 * before the caller chooses between commit and rollback.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;

using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using Jalsano.Utility;
using System.Data;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Declares no fields: each method creates its own command and, for the transactional writes,
    /// its own transaction, so no parameters or results carry over from one call to the next.
    /// Procedure and parameter names must match the database's stored procedures exactly, because
    /// SqlClient binds stored-procedure parameters by name, not by position.
    /// </summary>
    public class SqlChallan : ChallanDAO
    {
        /// <summary>
        /// Gets the challans detail.
        /// </summary>
        /// <returns></returns>
        public override List<BusinessObjects.Challan> GetChallansDetail()
        {
            // Left null and replaced by whatever GetChallansFromReader returns; the method adds no
            // rows or checks of its own.
            List<BusinessObjects.Challan> challans = null;
            // Unlike the other lookups, the procedure name comes from the shared constant in
            // Helper.DataObjects.MSSql.Stored_Procedures rather than a literal, and no filter
            // parameters are sent.
            DbCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = Helper.DataObjects.MSSql.Stored_Procedures.USP_TDS_GetChallansDetail
            };
            // The command is created without a connection or transaction and is passed to
            // DB.GetDataReader as is; the reader stays open until the explicit Close below.
            DbDataReader _reader = DB.GetDataReader(_command);

            // The mapper is called before the null check below, so it receives the reader even
            // when DB.GetDataReader yields null. Whatever it needs from the rows must be read
            // during this call, because the reader is closed right afterwards.
            challans = GetChallansFromReader(_reader);

            // Close then Dispose releases the reader before the command is disposed. The other
            // reader-based lookups in this class repeat the same read, map, close and dispose
            // sequence.
            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return challans;
        }

        /// <summary>
        /// Gets the challans based on section branch.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="sectionID">The section ID.</param>
        /// <returns></returns>
        public override List<BusinessObjects.Challan> GetChallansBasedOnSectionBranchID(int branchID, int formID, int sectionID)
        {
            List<BusinessObjects.Challan> challans = null;
            // Filters challans by the three IDs. All three are sent on every call, so this
            // overload has no sentinel that means "any section".
            DbCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallansBasedOnSectionBranchID"
            };
            // SqlParameter(name, value) infers the SQL type from the CLR value, so these int
            // arguments go as Int. The names must match the procedure's declared parameters
            // because binding is by name.
            SqlParameter[] _parameters = new SqlParameter[]
                {
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@FORMID", formID),
                    new SqlParameter("@SECTIONID", sectionID),
                };
            _command.Parameters.AddRange(_parameters);
            DbDataReader _reader = DB.GetDataReader(_command);

            // Shares GetChallansFromReader with the other list lookups, so this procedure must
            // return the column set that mapper reads.
            challans = GetChallansFromReader(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return challans;
        }

        /// <summary>
        /// Gets the challans based on branch form ID.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <returns></returns>
        public override List<BusinessObjects.Challan> GetChallansBasedonBranchFormID(int branchID, int formID)
        {
            List<BusinessObjects.Challan> challans = null;
            // Same as the section lookup above but without a section filter: only branch and form
            // are sent, to a different procedure.
            DbCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallansBasedOnBranchFormID"
            };
            SqlParameter[] _parameters = new SqlParameter[]
                {
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@FORMID", formID)
                };
            _command.Parameters.AddRange(_parameters);
            DbDataReader _reader = DB.GetDataReader(_command);

            challans = GetChallansFromReader(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return challans;
        }

        /// <summary>
        /// Gets the challans.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public override List<BusinessObjects.Challan> GetChallansDetail(int branchID, int formID, int quarter, bool IsChildBranch)
        {
            List<BusinessObjects.Challan> challans = null;
            // Quarter-level list. All four values are sent together, and IsChildBranch is passed
            // as a bool, so its parameter type is inferred as Bit.
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallans"
            };
            SqlParameter[] _parameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@QUARTER", quarter),
                new SqlParameter("@ISCHILDBRANCH", IsChildBranch)
            };
            _command.Parameters.AddRange(_parameters);
            DbDataReader _reader = DB.GetDataReader(_command);

            challans = GetChallansFromReader(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return challans;
        }

        /// <summary>
        /// Gets the unlinked challans.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public override List<BusinessObjects.Challan> GetUnlinkedChallans(int branchID, int formID, int quarter, bool excludePrevQtr, string ChallanPaidDate, int challanType, bool isCommonCIN)
        {
            List<BusinessObjects.Challan> challans = null;
            // isCommonCIN only switches the procedure, and both procedures receive the same six
            // parameters. Example: isCommonCIN=false and excludePrevQtr=true runs
            // USP_TDS_GetUnlinkedChallans with @EXCLUDEPREVQTR=1.
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = isCommonCIN ? "USP_TDS_GetUnlinkedChallansCommonCIN" : "USP_TDS_GetUnlinkedChallans"
            };
            SqlParameter[] _parameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@QUARTER", quarter),
                new SqlParameter("@EXCLUDEPREVQTR", excludePrevQtr ? 1: 0),
                new SqlParameter("@CHALLANPAIDDATE", ChallanPaidDate),
                new SqlParameter("@CHALLANTYPE", challanType)
            };
            _command.Parameters.AddRange(_parameters);
            DbDataReader _reader = DB.GetDataReader(_command);

            challans = GetChallansFromReader(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return challans;
        }

        /// <summary>
        /// Gets the challan detail.
        /// </summary>
        /// <param name="challanID">The challan ID.</param>
        /// <returns></returns>
        public override BusinessObjects.Challan GetChallanDetail(int challanID)
        {
            Challan _challan = null;
            DbCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallanBasedOnChallanID"
            };
            SqlParameter _parameter = new SqlParameter("@CHALLANID", challanID);
            _command.Parameters.Add(_parameter);
            DbDataReader _reader = DB.GetDataReader(_command);

            // Read() is called before the null check and its result is not tested, so GetCINStatus
            // receives the reader whether or not a row was found. When a row exists the mapper
            // sees the first one, and any further rows are dropped when the reader closes.
            _reader.Read();

            _challan = GetCINStatus(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return _challan;
        }

        /// <summary>
        /// Gets the challan detail.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="sectionID">The section ID.</param>
        /// <param name="challanSlNo">The challan sl no.</param>
        /// <returns></returns>
        public override BusinessObjects.Challan GetChallanDetail(int branchID, int formID, int quarter, int sectionID, int challanSlNo)
        {
            Challan _challan = null;
            DbCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallanDetail"
            };

            // Five-part key. The reader is advanced at most once, so at most the first matching
            // row is mapped.
            SqlParameter[] _parameters = new SqlParameter[]
                {
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@FORMID", formID),
                    new SqlParameter("@QUARTER", quarter),
                    new SqlParameter("@SECTIONID", sectionID),
                    new SqlParameter("@CHALLANSLNO", challanSlNo)
                };
            _command.Parameters.AddRange(_parameters);
            DbDataReader _reader = DB.GetDataReader(_command);

            // The mapper runs only when DB.GetDataReader gave a reader and Read() found a row.
            // Otherwise _challan stays null and null is returned, for example for a serial number
            // that does not exist in that branch, form, quarter and section.
            if (_reader != null && _reader.Read())
            {
                _challan = GetChallanDetailFromReader(_reader);
            }

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return _challan;
        }

        /// <summary>
        /// Saves the challan.
        /// </summary>
        /// <param name="challan">The challan.</param>
        /// <returns></returns>
        public override int SaveChallan(Challan challan)
        {
            // Result: the positive ID returned by the save procedure on success, otherwise -1. A
            // scalar of 0 or below, a failed audit write and any exception inside the try all
            // become -1, so 0 is never returned. An exception from Open or BeginTransaction, which
            // run before the try, reaches the caller instead.
            int _challanID = 0;
            // The cast uses as, so an object from DB.Connection that is not a SqlConnection gives
            // null, and the Open call throws before any transaction exists.
            SqlConnection con = DB.Connection as SqlConnection;
            con.Open();
            SqlCommand _command = new SqlCommand();
            // The transaction is begun before the try so that every failure branch has one to roll
            // back. SqlClient requires a command on a connection with a pending local transaction
            // to carry that transaction, hence the explicit assignment below.
            SqlTransaction trans = con.BeginTransaction();
            _command.Connection = con;
            _command.CommandType = CommandType.StoredProcedure;
            _command.Transaction = trans;
            try
            {
                // The main save. If an audit is attached, UpdateChallanStatus later replaces this
                // command text and clears these parameters on the same command.
                _command.CommandText = "USP_TDS_SaveChallanDetail";

                _command.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = challan.ChallanID;
                _command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = challan.BranchID;
                // Quarter and FormType are cast to short and placed in TinyInt parameters. A value
                // outside 0 to 255 fails conversion at execution, and the catch block turns that
                // into -1.
                _command.Parameters.Add("@QUARTER", SqlDbType.TinyInt).Value = (short)challan.Quarter;
                _command.Parameters.Add("@FORMID", SqlDbType.TinyInt).Value = (short)challan.FormType;
                _command.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = challan.EReturnID;
                _command.Parameters.Add("@LINKDEDCOUNT", SqlDbType.Int).Value = challan.LinkDeductionCount;
                _command.Parameters.Add("@ISNILCHALLAN", SqlDbType.VarChar).Value = challan.IsNillChallan;
                _command.Parameters.Add("@ISUPDATECHALLAN", SqlDbType.TinyInt).Value = challan.IsUpdateChallan;
                _command.Parameters.Add("@MODEOFPAYMENT", SqlDbType.TinyInt).Value = challan.ModeOfPayment;
                _command.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = challan.BankChallanNumber;
                _command.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar).Value = challan.LastBankChallanNumber;
                _command.Parameters.Add("@TRNVOUCHERNO", SqlDbType.VarChar).Value = challan.TransferVoucherNumber;
                _command.Parameters.Add("@LASTTRNVOUCHERNO", SqlDbType.VarChar).Value = challan.LastTransferVoucherNumber;
                _command.Parameters.Add("@BANKID", SqlDbType.Int).Value = challan.BankID;
                _command.Parameters.Add("@LASTBANKID", SqlDbType.Int).Value = challan.BankID;
                // A date equal to Common.DefaultDate is left out rather than sent, so DefaultDate
                // acts as "no date" and the procedure's own default for that parameter applies; if
                // the procedure declares none, execution fails and the method returns -1.
                // SmallDateTime has a narrower range and coarser precision than DateTime, so a
                // valid DateTime can still be rejected or rounded.
                if (challan.ChallanPaidDate != Common.DefaultDate)
                    _command.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.ChallanPaidDate;
                if (challan.LastChallanPaidDate != Common.DefaultDate)
                    _command.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.LastChallanPaidDate;
                if (challan.DateOfDebit != Common.DefaultDate)
                    _command.Parameters.Add("@DATEOFDEBIT", SqlDbType.SmallDateTime).Value = challan.DateOfDebit;
                _command.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = challan.SectionID;
                // Amounts use Decimal parameters with no explicit precision or scale, so SqlClient
                // takes both from each value.
                _command.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = challan.IncomeTax;
                _command.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = challan.Surcharge;
                _command.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = challan.EducationCess;
                _command.Parameters.Add("@INTEREST", SqlDbType.Decimal).Value = challan.Interest;
                _command.Parameters.Add("@PENALTY", SqlDbType.Decimal).Value = challan.Penalty;
                _command.Parameters.Add("@OTHERS", SqlDbType.Decimal).Value = challan.Others;
                _command.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = challan.TotalChallanAmount;
                _command.Parameters.Add("@LASTCHALLANTOTAL", SqlDbType.Decimal).Value = challan.TotalChallanAmount;
                _command.Parameters.Add("@ISCOMPANY", SqlDbType.Bit).Value = challan.IsCompany;
                _command.Parameters.Add("@CHEQUENO", SqlDbType.VarChar).Value = challan.ChequeNumber;
                if (challan.ChequeDate != Common.DefaultDate)
                    _command.Parameters.Add("@CHEQUEDATE", SqlDbType.SmallDateTime).Value = challan.ChequeDate;
                _command.Parameters.Add("@CHEQUEDRAWNON", SqlDbType.VarChar).Value = challan.ChequeDrawnOn;
                _command.Parameters.Add("@TVRECEIPTNUMBER", SqlDbType.VarChar).Value = challan.TVReceiptNo;
                _command.Parameters.Add("@TRANREFNO", SqlDbType.VarChar).Value = challan.TransactionReferenceNumber;
                _command.Parameters.Add("@FEE", SqlDbType.Decimal).Value = challan.Fee;
                _command.Parameters.Add("@MINORHEAD", SqlDbType.Int).Value = challan.MinorHead;

                // @TRANSSTATUS is sent only when an audit object is attached. Without one, the
                // procedure gets its default for that parameter.
                if (challan.ChallanAudit != null)
                    _command.Parameters.Add("@TRANSSTATUS", SqlDbType.Int).Value = challan.ChallanAudit.TransStatus;

                // ExecuteScalar returns the first column of the first row. Traced: a result of 57
                // continues with 57. No row gives null, which Convert.ToInt32 turns into 0, so the
                // else branch rolls back and sets -1. DBNull makes Convert.ToInt32 throw, which
                // also ends as -1 through the catch.
                _challanID = Convert.ToInt32(_command.ExecuteScalar());
                if (_challanID > 0)
                {
                    if (challan.ChallanAudit != null)
                    {
                        // The returned ID is written into the caller's ChallanAudit before the
                        // audit call, so the audit row refers to the ID just returned, including
                        // for a newly created challan. The caller's object keeps this change even
                        // if the transaction is rolled back.
                        challan.ChallanAudit.RecordID = _challanID;
                        // UpdateChallanStatus runs on this same command, connection and
                        // transaction, so the challan write and its audit row are committed
                        // together or rolled back together.
                        if (UpdateChallanStatus(_command, challan.ChallanAudit))
                            trans.Commit();
                        else
                        {
                            _challanID = -1;
                            trans.Rollback();
                        }
                    }
                    else
                    {
                        trans.Commit();
                    }
                }
                else
                {
                    _challanID = -1;
                    trans.Rollback();
                }
            }
            catch (Exception)
            {
                // Any exception raised while adding parameters or executing lands here; the work
                // is rolled back and the method returns -1.
                _challanID = -1;
                trans.Rollback();
            }
            finally
            {
                // The connection is closed only if it is still open. This overload closes it
                // without calling Dispose, while the bulk, delete and link saves further down also
                // dispose it.
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            return _challanID;
        }

        /// <summary>
        /// Saves the challan.
        /// </summary>
        /// <param name="challan">The challan.</param>
        /// <param name="isAuditTrial">if set to <c>true</c> [is audit trial].</param>
        /// <returns></returns>
        public override int SaveChallan(Challan challan, bool isAuditTrial)
        {
            int _challanID = 0;
            SqlConnection con = DB.Connection as SqlConnection;
            con.Open();
            SqlCommand _command = new SqlCommand();
            SqlTransaction trans = con.BeginTransaction();
            _command.Connection = con;
            _command.CommandType = CommandType.StoredProcedure;
            _command.Transaction = trans;
            try
            {
                // Status-only save: a different procedure receives just @CHALLANID and, when an
                // audit is attached, @TRANSSTATUS. The steps that follow (the audit write on the
                // same transaction and the -1 failure code) match SaveChallan(Challan).
                _command.CommandText = "USP_TDS_SaveChallanDetailStatus";
                _command.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = challan.ChallanID;
                if (challan.ChallanAudit != null) _command.Parameters.Add("@TRANSSTATUS", SqlDbType.Int).Value = challan.ChallanAudit.TransStatus;
                // Whatever positive ID the procedure returns, not challan.ChallanID, becomes
                // RecordID and the return value.
                _challanID = Convert.ToInt32(_command.ExecuteScalar());
                if (_challanID > 0)
                {
                    if (challan.ChallanAudit != null)
                    {
                        challan.ChallanAudit.RecordID = _challanID;
                        if (UpdateChallanStatus(_command, challan.ChallanAudit))
                            trans.Commit();
                        else
                        {
                            _challanID = -1;
                            trans.Rollback();
                        }
                    }
                    else
                    {
                        trans.Commit();
                    }
                }
                else
                {
                    _challanID = -1;
                    trans.Rollback();
                }
            }
            catch (Exception)
            {
                _challanID = -1;
                trans.Rollback();
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            return _challanID;
        }

        /// <summary>
        /// Updates the challan status.
        /// </summary>
        /// <param name="cmd">The CMD.</param>
        /// <param name="audit">The audit.</param>
        /// <returns></returns>
        public bool UpdateChallanStatus(SqlCommand cmd, Audit audit)
        {
            // Assumed true but overwritten on every path: by the scalar test on success, or by
            // false on an exception.
            bool _status = true;
            try
            {
                // Reuses the caller's command: its text is replaced and its parameters are
                // cleared, so the caller's earlier parameters are gone after this call. Its
                // connection and transaction are kept, so the audit row joins the caller's
                // transaction. Callers therefore make this the last use of the command, or rebuild
                // its parameters afterwards.
                cmd.CommandText = "USP_TDS_SaveChallanAuditTrail";
                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("@USERID", audit.UserID));
                cmd.Parameters.Add(new SqlParameter("@CHALLANID", audit.RecordID));
                cmd.Parameters.Add(new SqlParameter("@AUDITDATE", audit.AuditDate));
                cmd.Parameters.Add(new SqlParameter("@AUDITREMARKS", audit.AuditRemarks));
                // AuditType is sent as its underlying int. @AUDITDATE carries audit.AuditDate with
                // an inferred type.
                cmd.Parameters.Add(new SqlParameter("@AUDITTYPE", (int)audit.AuditType));
                cmd.Parameters.Add(new SqlParameter("@TRANSSTATUS", audit.TransStatus));
                // Success means Common.ConvertToInt of the scalar is positive. Exceptions are
                // swallowed and reported as false, leaving commit or rollback to the caller.
                _status = (Common.ConvertToInt(cmd.ExecuteScalar()) > 0);
            }
            catch (Exception)
            {
                _status = false;
            }
            return _status;
        }

        /// <summary>
        /// Saves the challan in bulk.
        /// </summary>
        /// <param name="challans">The challans.</param>
        /// <returns></returns>
        public override bool SaveChallanInBulk(List<BusinessObjects.Challan> challans)
        {
            // Starts false, so an empty list skips the loop, rolls back an empty transaction and
            // returns false.
            bool _status = false;
            int ChallanID;
            SqlConnection con = DB.Connection as SqlConnection;
            con.Open();
            // One transaction covers the whole list, so a rollback also undoes every challan saved
            // earlier in the loop.
            SqlTransaction trans = con.BeginTransaction();
            try
            {
                // One command is reused for every challan and for both procedures; its connection
                // and transaction are set once here.
                SqlCommand command = new SqlCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.Connection = con;
                command.Transaction = trans;
                // For each challan: save the detail, then link it through USP_TDS_LinkBulkChallan
                // using the returned ID. The first challan whose save yields a non-positive ID
                // stops the loop and leads to rollback.
                foreach (Challan challan in challans)
                {
                    command.CommandText = "USP_TDS_SaveBulkChallanDetail";
                    // Parameters are cleared first because the previous challan's link step left
                    // its own parameters on the shared command.
                    command.Parameters.Clear();
                    command.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = challan.ChallanID;
                    command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = challan.BranchID;
                    command.Parameters.Add("@QUARTER", SqlDbType.TinyInt).Value = (short)challan.Quarter;
                    command.Parameters.Add("@FORMID", SqlDbType.TinyInt).Value = (short)challan.FormType;
                    command.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = challan.EReturnID;
                    command.Parameters.Add("@LINKDEDCOUNT", SqlDbType.Int).Value = challan.LinkDeductionCount;
                    command.Parameters.Add("@ISNILCHALLAN", SqlDbType.VarChar).Value = challan.IsNillChallan;
                    command.Parameters.Add("@ISUPDATECHALLAN", SqlDbType.TinyInt).Value = challan.IsUpdateChallan;
                    command.Parameters.Add("@MODEOFPAYMENT", SqlDbType.TinyInt).Value = challan.ModeOfPayment;
                    command.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = challan.BankChallanNumber;
                    command.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar).Value = challan.LastBankChallanNumber;
                    command.Parameters.Add("@TRNVOUCHERNO", SqlDbType.VarChar).Value = challan.TransferVoucherNumber;
                    command.Parameters.Add("@LASTTRNVOUCHERNO", SqlDbType.VarChar).Value = challan.LastTransferVoucherNumber;
                    command.Parameters.Add("@BANKID", SqlDbType.Int).Value = challan.BankID;
                    command.Parameters.Add("@LASTBANKID", SqlDbType.Int).Value = challan.BankID;
                    // Optional dates follow the same Common.DefaultDate rule as in
                    // SaveChallan(Challan).
                    if (challan.ChallanPaidDate != Common.DefaultDate)
                    {
                        command.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.ChallanPaidDate;
                    }
                    if (challan.LastChallanPaidDate != Common.DefaultDate)
                    {
                        command.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.LastChallanPaidDate;
                    }
                    if (challan.DateOfDebit != Common.DefaultDate)
                    {
                        command.Parameters.Add("@DATEOFDEBIT", SqlDbType.SmallDateTime).Value = challan.DateOfDebit;
                    }
                    command.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = challan.SectionID;
                    command.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = challan.IncomeTax;
                    command.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = challan.Surcharge;
                    command.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = challan.EducationCess;
                    command.Parameters.Add("@INTEREST", SqlDbType.Decimal).Value = challan.Interest;
                    command.Parameters.Add("@PENALTY", SqlDbType.Decimal).Value = challan.Penalty;
                    command.Parameters.Add("@OTHERS", SqlDbType.Decimal).Value = challan.Others;
                    command.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = challan.TotalChallanAmount;
                    command.Parameters.Add("@LASTCHALLANTOTAL", SqlDbType.Decimal).Value = challan.TotalChallanAmount;
                    command.Parameters.Add("@ISCOMPANY", SqlDbType.Bit).Value = challan.IsCompany;
                    command.Parameters.Add("@CHEQUENO", SqlDbType.VarChar).Value = challan.ChequeNumber;
                    if (challan.ChequeDate != Common.DefaultDate)
                    {
                        command.Parameters.Add("@CHEQUEDATE", SqlDbType.SmallDateTime).Value = challan.ChequeDate;
                    }
                    command.Parameters.Add("@CHEQUEDRAWNON", SqlDbType.VarChar).Value = challan.ChequeDrawnOn;
                    command.Parameters.Add("TVRECEIPTNUMBER", SqlDbType.VarChar).Value = challan.TVReceiptNo;
                    command.Parameters.Add("@TRANREFNO", SqlDbType.VarChar).Value = challan.TransactionReferenceNumber;
                    // The returned ID feeds the link step. This bulk save sends no @FEE,
                    // @MINORHEAD or @TRANSSTATUS.
                    ChallanID = Convert.ToInt32(command.ExecuteScalar());
                    if (ChallanID > 0)
                    {
                        command.CommandText = "USP_TDS_LinkBulkChallan";
                        command.Parameters.Clear();
                        // @DEDUCTEEIDCODE is derived from IsCompany: true sends 1, false sends 2.
                        command.Parameters.Add(new SqlParameter("@DEDUCTEEIDCODE", challan.IsCompany ? 1 : 2));
                        command.Parameters.Add(new SqlParameter("@HASPARTPAYMENT", challan.HasPartPayment));
                        command.Parameters.Add(new SqlParameter("@CHALLANID", ChallanID));
                        command.Parameters.Add(new SqlParameter("@SECTIONID", challan.SectionID));
                        command.Parameters.Add(new SqlParameter("@BRANCHID", challan.BranchID));
                        // Form and quarter are cast to short, so these two parameters are inferred
                        // as SmallInt.
                        command.Parameters.Add(new SqlParameter("@FORMID", (short)challan.FormType));
                        command.Parameters.Add(new SqlParameter("@QUARTER", (short)challan.Quarter));
                        // Success for this challan means ExecuteNonQuery reported at least one
                        // affected row.
                        _status = command.ExecuteNonQuery() > 0;
                    }
                    else
                    {
                        _status = false;
                        break;
                    }
                }
                // Commit depends on _status as it stands when the loop ends.
                if (_status)
                    trans.Commit();

                else
                {
                    trans.Rollback();
                }
            }
            catch (Exception ex)
            {
                // Any exception rolls back the whole batch and returns false.
                _status = false;
                trans.Rollback();
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
                // Dispose follows Close, so the connection object from DB.Connection is disposed
                // at the end of each call that entered the try.
                con.Dispose();
            }
            return _status;
        }

        /// <summary>
        /// Saves the challan in bulk monthwise.
        /// </summary>
        /// <param name="challans">The challans.</param>
        /// <returns></returns>
        public override bool SaveChallanInBulkMonthwise(List<BusinessObjects.Challan> challans)
        {
            bool _status = false;
            int ChallanID;
            SqlConnection con = DB.Connection as SqlConnection;
            con.Open();
            SqlTransaction trans = con.BeginTransaction();
            try
            {
                SqlCommand command = new SqlCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.Connection = con;
                command.Transaction = trans;
                foreach (Challan challan in challans)
                {
                    // Month-based counterpart of SaveChallanInBulk. The save goes to
                    // USP_TDS_SaveBulkChallanDetailMonthwise without @FORMID, and the link goes to
                    // USP_TDS_LinkBulkChallanMonthwise with @MONTH in place of @FORMID and
                    // @QUARTER. Transaction handling and results are the same.
                    command.CommandText = "USP_TDS_SaveBulkChallanDetailMonthwise";
                    command.Parameters.Clear();
                    command.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = challan.ChallanID;
                    command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = challan.BranchID;
                    command.Parameters.Add("@QUARTER", SqlDbType.TinyInt).Value = (short)challan.Quarter;
                    command.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = challan.EReturnID;
                    command.Parameters.Add("@LINKDEDCOUNT", SqlDbType.Int).Value = challan.LinkDeductionCount;
                    command.Parameters.Add("@ISNILCHALLAN", SqlDbType.VarChar).Value = challan.IsNillChallan;
                    command.Parameters.Add("@ISUPDATECHALLAN", SqlDbType.TinyInt).Value = challan.IsUpdateChallan;
                    command.Parameters.Add("@MODEOFPAYMENT", SqlDbType.TinyInt).Value = challan.ModeOfPayment;
                    command.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = challan.BankChallanNumber;
                    command.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar).Value = challan.LastBankChallanNumber;
                    command.Parameters.Add("@TRNVOUCHERNO", SqlDbType.VarChar).Value = challan.TransferVoucherNumber;
                    command.Parameters.Add("@LASTTRNVOUCHERNO", SqlDbType.VarChar).Value = challan.LastTransferVoucherNumber;
                    command.Parameters.Add("@BANKID", SqlDbType.Int).Value = challan.BankID;
                    command.Parameters.Add("@LASTBANKID", SqlDbType.Int).Value = challan.BankID;
                    if (challan.ChallanPaidDate != Common.DefaultDate)
                    {
                        command.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.ChallanPaidDate;
                    }
                    if (challan.LastChallanPaidDate != Common.DefaultDate)
                    {
                        command.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.LastChallanPaidDate;
                    }
                    if (challan.DateOfDebit != Common.DefaultDate)
                    {
                        command.Parameters.Add("@DATEOFDEBIT", SqlDbType.SmallDateTime).Value = challan.DateOfDebit;
                    }
                    command.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = challan.SectionID;
                    command.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = challan.IncomeTax;
                    command.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = challan.Surcharge;
                    command.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = challan.EducationCess;
                    command.Parameters.Add("@INTEREST", SqlDbType.Decimal).Value = challan.Interest;
                    command.Parameters.Add("@PENALTY", SqlDbType.Decimal).Value = challan.Penalty;
                    command.Parameters.Add("@OTHERS", SqlDbType.Decimal).Value = challan.Others;
                    command.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = challan.TotalChallanAmount;
                    command.Parameters.Add("@LASTCHALLANTOTAL", SqlDbType.Decimal).Value = challan.TotalChallanAmount;
                    command.Parameters.Add("@ISCOMPANY", SqlDbType.Bit).Value = challan.IsCompany;
                    command.Parameters.Add("@CHEQUENO", SqlDbType.VarChar).Value = challan.ChequeNumber;
                    if (challan.ChequeDate != Common.DefaultDate)
                    {
                        command.Parameters.Add("@CHEQUEDATE", SqlDbType.SmallDateTime).Value = challan.ChequeDate;
                    }
                    command.Parameters.Add("@CHEQUEDRAWNON", SqlDbType.VarChar).Value = challan.ChequeDrawnOn;
                    command.Parameters.Add("TVRECEIPTNUMBER", SqlDbType.VarChar).Value = challan.TVReceiptNo;
                    command.Parameters.Add("@TRANREFNO", SqlDbType.VarChar).Value = challan.TransactionReferenceNumber;
                    ChallanID = Convert.ToInt32(command.ExecuteScalar());
                    if (ChallanID > 0)
                    {
                        command.CommandText = "USP_TDS_LinkBulkChallanMonthwise";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@DEDUCTEEIDCODE", challan.IsCompany ? 1 : 2));
                        command.Parameters.Add(new SqlParameter("@HASPARTPAYMENT", challan.HasPartPayment));
                        command.Parameters.Add(new SqlParameter("@CHALLANID", ChallanID));
                        command.Parameters.Add(new SqlParameter("@SECTIONID", challan.SectionID));
                        command.Parameters.Add(new SqlParameter("@BRANCHID", challan.BranchID));
                        // Month is cast to short, so it is inferred as SmallInt.
                        command.Parameters.Add(new SqlParameter("@MONTH", (short)challan.Month));
                        _status = command.ExecuteNonQuery() > 0;
                    }
                    else
                    {
                        _status = false;
                        break;
                    }
                }
                if (_status)
                    trans.Commit();

                else
                {
                    trans.Rollback();
                }
            }
            catch (Exception ex)
            {
                _status = false;
                trans.Rollback();
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
                con.Dispose();
            }
            return _status;
        }


        /// <summary>
        /// Locks the unlock.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public override bool LockUnlock(int branchID, int formID, int quarter)
        {
            int _organisations = 0;
            SqlCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_LockUnlock"
            };
            _command.Parameters.AddWithValue("@BRANCHID", branchID);
            _command.Parameters.AddWithValue("@FORMID", formID);
            _command.Parameters.AddWithValue("@QUARTER", quarter);
            // The result is true when the scalar converts to a positive int. Convert.ToInt32 turns
            // a null result into 0, giving false, and throws on DBNull.
            _organisations = Convert.ToInt32(DB.ExecuteScalar(_command));

            _command.Dispose();

            return _organisations > 0;
        }

        /// <summary>
        /// Deletes the challan.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="challanID">The challan ID.</param>
        /// <returns></returns>
        public override bool DeleteChallan(int branchID, int formID, int quarter, int challanID, Audit challanAudit)
        {
            int _status = -1; // denotes invalid
            SqlConnection con = DB.Connection as SqlConnection;
            con.Open();
            SqlTransaction trans = con.BeginTransaction();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = con;
            cmd.Transaction = trans;
            try
            {
                cmd.Parameters.Clear();
                cmd.CommandText = "USP_TDS_DeleteChallanDetail";
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
                cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                cmd.Parameters.Add(new SqlParameter("@CHALLANID", challanID));
                if (challanAudit != null)
                {
                    cmd.Parameters.Add(new SqlParameter("@TRANSSTATUS", challanAudit.TransStatus));
                }
                // The delete procedure's scalar decides the outcome: a positive value continues
                // towards commit, and anything else rolls back and returns false.
                _status = Common.ConvertToInt(cmd.ExecuteScalar());
                if (_status > 0)
                {
                    // Unlike the save paths, challanAudit.RecordID is not assigned here, so the
                    // audit row uses whatever RecordID the caller put on the object.
                    if (challanAudit != null)
                    {
                        // If the audit write fails, the delete is rolled back and the method
                        // returns false.
                        if (UpdateChallanStatus(cmd, challanAudit))
                            trans.Commit();
                        else
                        {
                            _status = -1;
                            trans.Rollback();
                        }
                    }
                    else
                    {
                        trans.Commit();
                    }
                }
                else
                    trans.Rollback();
            }
            catch
            {
                // Any exception, whether from adding parameters or from executing, rolls back and
                // yields false.
                _status = -1;
                trans.Rollback();
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
                con.Dispose();
            }
            // -1 from the failure paths and 0 from the procedure both give false.
            return _status > 0;
        }

        /// <summary>
        /// Gets the tax sections.
        /// </summary>
        /// <param name="formType">Type of the form.</param>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public override List<BusinessObjects.TaxSections> GetTaxSections(int formType, int branchID, int quarter)
        {
            List<TaxSections> taxsections = null;
            DbCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetTaxSections"
            };
            // Parameters are bound by name, so their order here (form, then quarter, then branch)
            // need not match the method's argument order.
            SqlParameter[] _parameters = new SqlParameter[]
                {
                    new SqlParameter("@FORMID", formType),
                    new SqlParameter("@QUARTER", quarter),
                    new SqlParameter("@BRANCHID", branchID)
                };
            _command.Parameters.AddRange(_parameters);
            DbDataReader _reader = DB.GetDataReader(_command);

            taxsections = GetTaxSectionsFromReader(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return taxsections;
        }

        /// <summary>
        /// Determines whether [is deductor available] [the specified branch ID].
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <returns></returns>
        public override List<Deductor> IsDeductorAvailable(int branchID)
        {
            List<Deductor> deductorList = null;
            DbCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_IsDeductorAvailable"
            };
            SqlParameter _parameter = new SqlParameter("@BRANCHID", branchID);
            _command.Parameters.Add(_parameter);
            DbDataReader _reader = DB.GetDataReader(_command);

            // Despite the Is prefix, the result is the list built by GetDeductorsFromDataReader
            // for the branch, not a flag.
            deductorList = GetDeductorsFromDataReader(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return deductorList;
        }

        /// <summary>
        /// Gets the challan I TN S281 report details.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="challanSlNo">The challan sl no.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="toDate">To date.</param>
        /// <returns></returns>
        public override DataTable GetChallanITNS281ReportDetails(int branchID, int formID, int quarter, int challanSlNo, DateTime? fromDate, DateTime? toDate)
        {
            DbCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallanITNS281ReportDetails"
            };

            // fromDate and toDate are nullable. A null DateTime? boxes to a null reference, and a
            // parameter whose Value is null counts as not supplied, so the procedure's default for
            // that bound applies.
            SqlParameter[] _params = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@QUARTER",quarter),
                new SqlParameter("@CHALLANSLNO", challanSlNo),
                new SqlParameter("@FROMCHALLANPAIDDATE",fromDate),
                new SqlParameter("@TOCHALLANPAIDDATE",toDate)
            };
            _command.Parameters.AddRange(_params);
            // Only the first table of the returned set is used; Tables[0] throws if the set holds
            // no table.
            DataTable _table = DB.GetDataSet(_command).Tables[0];
            _command.Dispose();
            return _table;
        }

        /// <summary>
        /// Gets the challans detail.
        /// </summary>
        /// <param name="startRow">The start row.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formType">Type of the form.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="sectionID">The section ID.</param>
        /// <param name="modeofPayment">The modeof payment.</param>
        /// <param name="ITFrom">From it.</param>
        /// <param name="ITTo">To it.</param>
        /// <param name="surchargeFrom">From surcharge.</param>
        /// <param name="surchargeTo">To surcharge.</param>
        /// <param name="eduCessfrm">The edu cessfrm.</param>
        /// <param name="eduCessTo">To edu cess.</param>
        /// <param name="challanDateFrm">From challan date.</param>
        /// <param name="challanDateTo">To challan date.</param>
        /// <param name="IsChecker">if set to <c>true</c> [is checker].</param>
        /// <returns></returns>
        public override List<BusinessObjects.Challan> GetChallansDetail(int startRow, int pageSize, int branchID, int formType,
            int quarter, int sectionID, int modeofPayment, double ITFrom, double ITTo,
            double surchargeFrom, double surchargeTo, double eduCessfrm, double eduCessTo,
            DateTime challanDateFrm, DateTime challanDateTo, bool IsChecker)
        {
            List<BusinessObjects.Challan> challans = null;
            SqlCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallansPaged"
            };
            // Paging works by starting row and page size. GetChallansCount, called with the same
            // filters, supplies the matching total.
            _command.Parameters.Add("@StartRow", SqlDbType.Int).Value = startRow;
            _command.Parameters.Add("@PageSize", SqlDbType.Int).Value = pageSize;
            _command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            _command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formType;
            _command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;

            // Filters use sentinels instead of nulls: -1 leaves out section and payment mode, and
            // 0.00 leaves out each amount bound. Example: sectionID=-1, ITFrom=0, ITTo=5000 sends
            // @ITTO=5000 and neither @SECTIONID nor @ITFRM. A bound of exactly zero cannot be
            // sent, because zero is the "absent" value.
            if (!sectionID.Equals(-1))
                _command.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = sectionID;

            if (!modeofPayment.Equals(-1))
                _command.Parameters.Add("@MODEOFPAYMENT", SqlDbType.Int).Value = modeofPayment;

            // Equals on a double compares exactly, so only exactly 0.0 is treated as absent. The
            // double is stored in a Decimal parameter and converted at execution.
            if (!ITFrom.Equals(0.00))
                _command.Parameters.Add("@ITFRM", SqlDbType.Decimal).Value = ITFrom;

            if (!ITTo.Equals(0.00))
                _command.Parameters.Add("@ITTO", SqlDbType.Decimal).Value = ITTo;

            if (!surchargeFrom.Equals(0.00))
                _command.Parameters.Add("@SURCHARGEFRM", SqlDbType.Decimal).Value = surchargeFrom;

            if (!surchargeTo.Equals(0.00))
                _command.Parameters.Add("@SURCHARGETO", SqlDbType.Decimal).Value = surchargeTo;

            if (!eduCessfrm.Equals(0.00))
                _command.Parameters.Add("@EDUCESSFRM", SqlDbType.Decimal).Value = eduCessfrm;

            if (!eduCessTo.Equals(0.00))
                _command.Parameters.Add("@EDUCESSTO", SqlDbType.Decimal).Value = eduCessTo;

            // Date bounds follow the Common.DefaultDate rule used by the save methods.
            if (challanDateFrm != Common.DefaultDate)
                _command.Parameters.Add("@CHALLANDATEFRM", SqlDbType.SmallDateTime).Value = challanDateFrm;

            if (challanDateTo != Common.DefaultDate)
                _command.Parameters.Add("@CHALLANDATETO", SqlDbType.SmallDateTime).Value = challanDateTo;

            // @ISCHECKER is sent on every call, whatever the other filters are.
            _command.Parameters.Add("@ISCHECKER", SqlDbType.Bit).Value = IsChecker;

            DbDataReader _results = DB.GetDataReader(_command);
            // This search maps through GetCINStatusFromReader, not GetChallansFromReader, so the
            // procedure's columns must suit that mapper.
            challans = GetCINStatusFromReader(_results);

            if (_results != null)
            {
                _results.Close();
                _results.Dispose();
            }

            _command.Dispose();
            return challans;
        }

        /// <summary>
        /// Gets the challans count.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="sectionID">The section ID.</param>
        /// <param name="modeofPayment">The modeof payment.</param>
        /// <param name="ITFrom">From it.</param>
        /// <param name="ITTo">To it.</param>
        /// <param name="surchargeFrom">From surcharge.</param>
        /// <param name="surchargeTo">To surcharge.</param>
        /// <param name="eduCessfrm">The edu cessfrm.</param>
        /// <param name="eduCessTo">To edu cess.</param>
        /// <param name="challanDateFrm">From challan date.</param>
        /// <param name="challanDateTo">To challan date.</param>
        /// <param name="IsChecker">if set to <c>true</c> [is checker].</param>
        /// <returns></returns>
        public override int GetChallansCount(int branchID, int formID, int quarter, int sectionID, int modeofPayment,
            double ITFrom, double ITTo, double surchargeFrom, double surchargeTo, double eduCessfrm, double eduCessTo,
            DateTime challanDateFrm, DateTime challanDateTo, bool IsChecker)
        {
            // Applies the same optional filters and sentinels as the paged GetChallansDetail
            // above, without @StartRow and @PageSize. The two filter blocks must stay in step for
            // the count to match the pages.
            int count = 0;
            SqlCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallanCount"
            };
            _command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            _command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            _command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;

            if (!sectionID.Equals(-1))
                _command.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = sectionID;

            if (!modeofPayment.Equals(-1))
                _command.Parameters.Add("@MODEOFPAYMENT", SqlDbType.Int).Value = modeofPayment;

            if (!ITFrom.Equals(0.00))
                _command.Parameters.Add("@ITFRM", SqlDbType.Decimal).Value = ITFrom;

            if (!ITTo.Equals(0.00))
                _command.Parameters.Add("@ITTO", SqlDbType.Decimal).Value = ITTo;

            if (!surchargeFrom.Equals(0.00))
                _command.Parameters.Add("@SURCHARGEFRM", SqlDbType.Decimal).Value = surchargeFrom;

            if (!surchargeTo.Equals(0.00))
                _command.Parameters.Add("@SURCHARGETO", SqlDbType.Decimal).Value = surchargeTo;

            if (!eduCessfrm.Equals(0.00))
                _command.Parameters.Add("@EDUCESSFRM", SqlDbType.Decimal).Value = eduCessfrm;

            if (!eduCessTo.Equals(0.00))
                _command.Parameters.Add("@EDUCESSTO", SqlDbType.Decimal).Value = eduCessTo;

            if (challanDateFrm != Common.DefaultDate)
                _command.Parameters.Add("@CHALLANDATEFRM", SqlDbType.SmallDateTime).Value = challanDateFrm;

            if (challanDateTo != Common.DefaultDate)
                _command.Parameters.Add("@CHALLANDATETO", SqlDbType.SmallDateTime).Value = challanDateTo;

            _command.Parameters.Add("@ISCHECKER", SqlDbType.Bit).Value = IsChecker;

            // Common.ConvertToInt turns the scalar into the count that is returned.
            count = Common.ConvertToInt(DB.ExecuteScalar(_command));
            _command.Dispose();
            return count;
        }

        /// <summary>
        /// Gets the challans.
        /// </summary>
        /// <param name="startRow">The start row.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="sectionID">The section ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="IsLinked">The is linked.</param>
        /// <returns></returns>
        public override List<BusinessObjects.Challan> GetAllChallans(int startRow, int pageSize, int branchID, int formID, int sectionID, int quarter, int IsLinked)
        {
            // The empty list created here is replaced by the mapper's result.
            List<BusinessObjects.Challan> challans = new List<BusinessObjects.Challan>();
            DbCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetAllChallans"
            };
            // Section and @ISLINKED are always sent, with no sentinel omission as in the search
            // methods; IsLinked is an int, not a bool.
            SqlParameter[] _parameters = new SqlParameter[]
                {
                    new SqlParameter("@StartRow", startRow), new SqlParameter("@PageSize", pageSize),
                    new SqlParameter("@BRANCHID", branchID), 
                    new SqlParameter("@FORMID", formID), 
                    new SqlParameter("@SECTIONID", sectionID),
                    new SqlParameter("@QUARTER", quarter),
                    new SqlParameter("@ISLINKED", IsLinked)
                };
            _command.Parameters.AddRange(_parameters);
            DbDataReader _reader = DB.GetDataReader(_command);

            // GetAllChallansCollection builds the list from this procedure's rows.
            challans = GetAllChallansCollection(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return challans;
        }

        /// <summary>
        /// Gets the all challans count.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="sectionID">The section ID.</param>
        /// <param name="IsLinked">The is linked.</param>
        /// <returns></returns>
        public override int GetAllChallansCount(int branchID, int formID, int quarter, int sectionID, int IsLinked)
        {
            int _challansCount = 0;
            DbCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetAllChallansCount"
            };
            // Count companion of GetAllChallans, with the same filters minus paging. Binding is by
            // name, so the different parameter order does not matter.
            SqlParameter[] _parameters = new SqlParameter[]
                {
                    new SqlParameter("@BRANCHID", branchID), 
                    new SqlParameter("@FORMID", formID), 
                    new SqlParameter("@QUARTER", quarter), 
                    new SqlParameter("@SECTIONID", sectionID),
                    new SqlParameter("@ISLINKED", IsLinked),
                };
            _command.Parameters.AddRange(_parameters);
            _challansCount = Common.ConvertToInt(DB.ExecuteScalar(_command));

            _command.Dispose();

            return _challansCount;
        }

        /// <summary>
        /// Gets the bulk ded details monthwise count.
        /// </summary>
        /// <param name="month">The month.</param>
        /// <returns></returns>
        public override int GetBulkDedDetailsMonthwiseCount(int month)
        {
            int _challansCount = 0;
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetBulkDedDetailsMonthwiseCount"
            };
            // Row total for the same @MONTH filter that GetLockedDedDetailsMonthwise pages through
            // with its own procedure.
            SqlParameter[] _parameters = new SqlParameter[]
                {
                    new SqlParameter("@MONTH",month)
                };
            _command.Parameters.AddRange(_parameters);
            _challansCount = Common.ConvertToInt(DB.ExecuteScalar(_command));

            _command.Dispose();

            return _challansCount;
        }

        /// <summary>
        /// Saves the challan.
        /// </summary>
        /// <param name="challanDeductionLink">The challan deduction link.</param>
        /// <returns></returns>
        public override bool SaveChallan(ChallanDeductionLink challanDeductionLink)
        {
            // Holds the challan ID used for linking: the saved ID when the challan is new, or the
            // caller's ID otherwise.
            int _challanID = 0;
            // Starts true and turns false on a failed link call, a non-positive ID, a failed audit
            // write or an exception. An empty DeductionLinks list therefore leaves it true, and
            // the challan (and its audit) is committed with no link calls.
            bool _status = true;
            SqlConnection con = DB.Connection as SqlConnection;
            con.Open();
            SqlTransaction trans = con.BeginTransaction();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = con;
            cmd.Transaction = trans;
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                // A ChallanID of -1 marks a challan that is not yet stored: it is saved first,
                // with the same parameter set as SaveChallan(Challan), and the scalar becomes the
                // ID to link. Any other ID is used directly, without saving the challan's fields.
                if (challanDeductionLink.Challan.ChallanID == -1)
                {
                    cmd.CommandText = "USP_TDS_SaveChallanDetail";
                    cmd.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = challanDeductionLink.Challan.ChallanID;
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = challanDeductionLink.Challan.BranchID;
                    cmd.Parameters.Add("@QUARTER", SqlDbType.TinyInt).Value = (short)challanDeductionLink.Challan.Quarter;
                    cmd.Parameters.Add("@FORMID", SqlDbType.TinyInt).Value = (short)challanDeductionLink.Challan.FormType;
                    cmd.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = challanDeductionLink.Challan.EReturnID;
                    cmd.Parameters.Add("@LINKDEDCOUNT", SqlDbType.Int).Value = challanDeductionLink.Challan.LinkDeductionCount;
                    cmd.Parameters.Add("@ISNILCHALLAN", SqlDbType.VarChar).Value = challanDeductionLink.Challan.IsNillChallan;
                    cmd.Parameters.Add("@ISUPDATECHALLAN", SqlDbType.TinyInt).Value = challanDeductionLink.Challan.IsUpdateChallan;
                    cmd.Parameters.Add("@MODEOFPAYMENT", SqlDbType.TinyInt).Value = challanDeductionLink.Challan.ModeOfPayment;
                    cmd.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = challanDeductionLink.Challan.BankChallanNumber;
                    cmd.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar).Value = challanDeductionLink.Challan.LastBankChallanNumber;
                    cmd.Parameters.Add("@TRNVOUCHERNO", SqlDbType.VarChar).Value = challanDeductionLink.Challan.TransferVoucherNumber;
                    cmd.Parameters.Add("@LASTTRNVOUCHERNO", SqlDbType.VarChar).Value = challanDeductionLink.Challan.LastTransferVoucherNumber;
                    cmd.Parameters.Add("@BANKID", SqlDbType.Int).Value = challanDeductionLink.Challan.BankID;
                    cmd.Parameters.Add("@LASTBANKID", SqlDbType.Int).Value = challanDeductionLink.Challan.BankID;
                    if (challanDeductionLink.Challan.ChallanPaidDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challanDeductionLink.Challan.ChallanPaidDate;
                    }
                    if (challanDeductionLink.Challan.LastChallanPaidDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challanDeductionLink.Challan.LastChallanPaidDate;
                    }
                    if (challanDeductionLink.Challan.DateOfDebit != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@DATEOFDEBIT", SqlDbType.SmallDateTime).Value = challanDeductionLink.Challan.DateOfDebit;
                    }
                    cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = challanDeductionLink.Challan.SectionID;
                    cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = challanDeductionLink.Challan.IncomeTax;
                    cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = challanDeductionLink.Challan.Surcharge;
                    cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = challanDeductionLink.Challan.EducationCess;
                    cmd.Parameters.Add("@INTEREST", SqlDbType.Decimal).Value = challanDeductionLink.Challan.Interest;
                    cmd.Parameters.Add("@PENALTY", SqlDbType.Decimal).Value = challanDeductionLink.Challan.Penalty;
                    cmd.Parameters.Add("@OTHERS", SqlDbType.Decimal).Value = challanDeductionLink.Challan.Others;
                    cmd.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = challanDeductionLink.Challan.TotalChallanAmount;
                    cmd.Parameters.Add("@LASTCHALLANTOTAL", SqlDbType.Decimal).Value = challanDeductionLink.Challan.TotalChallanAmount;
                    cmd.Parameters.Add("@ISCOMPANY", SqlDbType.Bit).Value = challanDeductionLink.Challan.IsCompany;
                    cmd.Parameters.Add("@CHEQUENO", SqlDbType.VarChar).Value = challanDeductionLink.Challan.ChequeNumber;
                    if (challanDeductionLink.Challan.ChequeDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@CHEQUEDATE", SqlDbType.SmallDateTime).Value = challanDeductionLink.Challan.ChequeDate;
                    }
                    cmd.Parameters.Add("@CHEQUEDRAWNON", SqlDbType.VarChar).Value = challanDeductionLink.Challan.ChequeDrawnOn;
                    cmd.Parameters.Add("TVRECEIPTNUMBER", SqlDbType.VarChar).Value = challanDeductionLink.Challan.TVReceiptNo;
                    cmd.Parameters.Add("@TRANREFNO", SqlDbType.VarChar).Value = challanDeductionLink.Challan.TransactionReferenceNumber;
                    cmd.Parameters.Add("@FEE", SqlDbType.Decimal).Value = challanDeductionLink.Challan.Fee;
                    cmd.Parameters.Add("@MINORHEAD", SqlDbType.Int).Value = challanDeductionLink.Challan.MinorHead;
                    if (challanDeductionLink.Challan.ChallanAudit != null) cmd.Parameters.Add("@TRANSSTATUS", SqlDbType.Int).Value = challanDeductionLink.Challan.ChallanAudit.TransStatus;
                    _challanID = Convert.ToInt32(cmd.ExecuteScalar());
                }
                else
                {
                    _challanID = challanDeductionLink.Challan.ChallanID;
                }
                // A non-positive ID, whether returned by the save or passed in, rolls back in the
                // else branch and returns false.
                if (_challanID > 0)
                {
                    // _dedIds collects the deduction IDs of the current batch as "id," text.
                    // _iterator is the 1-based count of links processed so far, and
                    // _lastIteratorStartRow is how many of them have already been sent.
                    string _dedIds = string.Empty;
                    int _iterator = 0, _lastIteratorStartRow = 0;
                    for (int i = 0; i < challanDeductionLink.DeductionLinks.Count; i++)
                    {
                        // Each link's Deduction is cast to BaseDeduction; an object of another
                        // type throws InvalidCastException, which the catch below turns into a
                        // rollback.
                        int _deductionID = ((BaseDeduction)challanDeductionLink.DeductionLinks[i].Deduction).DeductionID;
                        // A DeductionID of -1 marks a part-payment deduction that is not stored
                        // yet. USP_TDS_SavePartPaymentDeduction creates it on the same
                        // transaction, and its scalar becomes the ID added to the batch. The
                        // branch comes from the link object, the form from the challan and the
                        // quarter from the deduction.
                        if (_deductionID == -1)
                        {
                            cmd.Parameters.Clear();
                            cmd.CommandText = "USP_TDS_SavePartPaymentDeduction";
                            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = challanDeductionLink.BranchID;
                            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = (short)challanDeductionLink.Challan.FormType;
                            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (short)((BaseDeduction)challanDeductionLink.DeductionLinks[i].Deduction).Quarter;
                            cmd.Parameters.Add("@PARTPAYMENTID", SqlDbType.Int).Value = ((BaseDeduction)challanDeductionLink.DeductionLinks[i].Deduction).PartPaymentID;
                            _deductionID = Common.ConvertToInt(cmd.ExecuteScalar());
                        }
                        // Cleared so that the link call below, or the next part-payment save,
                        // starts with no parameters.
                        cmd.Parameters.Clear();
                        // Each ID is appended with a trailing comma, and the Substring calls below
                        // drop the final comma before sending; for example "11,12,13," becomes
                        // "11,12,13".
                        _dedIds = _dedIds + _deductionID.ToString() + ",";
                        _iterator = i + 1;

                        // With fewer than 1000 links there is a single link call, made when
                        // _iterator reaches the count, which is on the last item. Example: three
                        // links with IDs 11, 12 and 13 send "11,12,13" once, at i=2.
                        if (challanDeductionLink.DeductionLinks.Count < 1000)
                        {
                            if (_iterator == challanDeductionLink.DeductionLinks.Count)
                            {
                                cmd.CommandText = "USP_TDS_SaveDeductionChallanLink";
                                // @DEDCHALINKID is taken from the link at the current index, which
                                // is the last link of the batch being sent.
                                cmd.Parameters.Add("@DEDCHALINKID", SqlDbType.Int).Value = challanDeductionLink.DeductionLinks[i].DeductionLinkID;
                                cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.VarChar).Value = _dedIds.Substring(0, _dedIds.Length - 1);
                                cmd.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = _challanID;
                                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = challanDeductionLink.BranchID;
                                if (cmd.ExecuteNonQuery() > 0)
                                    cmd.Parameters.Clear();
                                else
                                {
                                    // Zero affected rows rolls back here and breaks out of the
                                    // loop; _status is then false, so the commit block after the
                                    // loop is skipped.
                                    trans.Rollback();
                                    _status = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // With 1000 links or more, a batch goes out when 1000 IDs are pending
                            // or when fewer than 1000 links remain after this one. Traced for 1500
                            // links: nothing is sent until i=500 (_iterator 501, 999 left), which
                            // sends the first 501 IDs; after that the remaining-count test stays
                            // true, so each later ID goes in its own call. For 2500 links: 1000
                            // IDs at i=999, 501 IDs at i=1500, then single IDs.
                            if (_iterator - _lastIteratorStartRow == 1000 || (challanDeductionLink.DeductionLinks.Count - _iterator) < 1000)
                            {
                                cmd.CommandText = "USP_TDS_SaveDeductionChallanLink";
                                cmd.Parameters.Add("@DEDCHALINKID", SqlDbType.Int).Value = challanDeductionLink.DeductionLinks[i].DeductionLinkID;
                                cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.VarChar).Value = _dedIds.Substring(0, _dedIds.Length - 1);
                                cmd.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = _challanID;
                                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = challanDeductionLink.BranchID;
                                if (cmd.ExecuteNonQuery() > 0)
                                    cmd.Parameters.Clear();
                                else
                                {
                                    trans.Rollback();
                                    _status = false;
                                    break;
                                }
                                // Records how many IDs have been sent, so that _iterator -
                                // _lastIteratorStartRow gives the number pending at the next
                                // check.
                                _lastIteratorStartRow = _iterator;
                                _iterator = 0;
                                _dedIds = string.Empty;
                            }
                        }
                    }
                    // Reached only when every link call that was made succeeded, or when no link
                    // call was made. The audit gets the final challan ID as RecordID and is
                    // written on the same transaction before commit.
                    if (_status)
                    {
                        if (challanDeductionLink.Challan.ChallanAudit != null)
                        {
                            challanDeductionLink.Challan.ChallanAudit.RecordID = _challanID;
                            if (UpdateChallanStatus(cmd, challanDeductionLink.Challan.ChallanAudit))
                                trans.Commit();
                            else
                            {
                                _status = false;
                                trans.Rollback();
                            }
                        }
                        else
                            trans.Commit();
                    }
                }
                else
                {
                    trans.Rollback();
                    _status = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the casts or the part-payment saves, rolls
                // back and returns false.
                trans.Rollback();
                _status = false;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
                con.Dispose();
            }
            return _status;
        }

        /// <summary>
        /// Gets the challan sl nos.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="sectionID">The section ID.</param>
        /// <param name="prefixText">The prefix text.</param>
        /// <param name="count">The count.</param>
        /// <returns></returns>
        public override List<string> GetChallanSlNos(int branchID, int formID, int quarter, int sectionID, string prefixText, int count)
        {
            // Autocomplete lookup: prefixText and count are passed through to the procedure, and
            // GetChallanSlNoCollection turns the rows into strings.
            DbCommand _command = new SqlCommand
            {
                CommandText = "USP_TDS_GetChallanSlNosForAutoComplete",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] _params = new SqlParameter[]
                {
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@FORMID", formID),
                    new SqlParameter("@QUARTER", quarter),
                    new SqlParameter("@SECTIONID", sectionID),
                    new SqlParameter("@PREFIXTEXT", prefixText),
                    new SqlParameter("@COUNT", count)
                };
            _command.Parameters.AddRange(_params);
            DbDataReader _results = DB.GetDataReader(_command);

            List<string> list = GetChallanSlNoCollection(_results);

            if (_results != null)
            {
                _results.Close();
                _results.Dispose();
            }

            _command.Dispose();

            return list;
        }

        /// <summary>
        /// Gets the normal chalan serial no.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public override List<string> GetChallanSlNos(int branchID, int formID, int quarter)
        {
            DbCommand _command = new SqlCommand
            {
                CommandText = "USP_TDS_GetChallanSlNosForReports",
                CommandType = CommandType.StoredProcedure
            };
            // Report variant with no section, prefix or count; the rows are mapped by
            // GetChallanSlNoCollectionForReports.
            SqlParameter[] _params = new SqlParameter[]
                {
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@FORMID", formID),
                    new SqlParameter("@QUARTER", quarter),
                };
            _command.Parameters.AddRange(_params);
            DbDataReader _results = DB.GetDataReader(_command);

            List<string> list = GetChallanSlNoCollectionForReports(_results);

            if (_results != null)
            {
                _results.Close();
                _results.Dispose();
            }

            _command.Dispose();

            return list;
        }

        /// <summary>
        /// Gets the challans for bulk delete.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="section">The section.</param>
        /// <param name="month">The month.</param>
        /// <returns></returns>
        public override List<Challan> GetChallans(int pageIndex, int pageSize, int branchID, int formID, int quarter, int section, int month)
        {
            List<Challan> _challans = null;
            DbCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallansForBulkDelete"
            };
            // Paging here sends @PAGEINDEX rather than a start row, unlike the other paged
            // lookups; the procedure decides how the index maps to rows.
            _command.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
            _command.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            _command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            _command.Parameters.Add(new SqlParameter("@FORMID", formID));
            _command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            // Section and month are always sent, with no sentinel omission.
            _command.Parameters.Add(new SqlParameter("@SECTION", section));
            _command.Parameters.Add(new SqlParameter("@MONTH", month));
            DbDataReader _reader = DB.GetDataReader(_command);
            _challans = GetChallansForBulkDelete(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return _challans;
        }

        /// <summary>
        /// Gets the challans count for bulk delete.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="section">The section.</param>
        /// <param name="month">The month.</param>
        /// <returns></returns>
        public override int GetChallansCount(int branchID, int formID, int quarter, int section, int month)
        {
            int _challansCount = 0;
            DbCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallansCountForBulkDelete"
            };
            // Count companion of GetChallans(pageIndex, ...), using the same branch, form,
            // quarter, section and month filters.
            _command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            _command.Parameters.Add(new SqlParameter("@FORMID", formID));
            _command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            _command.Parameters.Add(new SqlParameter("@SECTION", section));
            _command.Parameters.Add(new SqlParameter("@MONTH", month));
            _challansCount = Common.ConvertToInt(DB.ExecuteScalar(_command));

            _command.Dispose();

            return _challansCount;
        }

        /// <summary>
        /// Determines whether [is transfer voucher exist in challans] [the specified branch ID].
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <returns></returns>
        public override int IsTransferVoucherExistingInChallans(int branchID)
        {
            int _exists = 0;
            DbCommand _command = new SqlCommand
            {
                CommandText = "USP_TDS_IsTransferVoucherExistingInChallans",
                CommandType = CommandType.StoredProcedure
            };
            _command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            // Returns the converted scalar as it is, not as a bool, so values other than 0 and 1
            // reach the caller.
            _exists = Common.ConvertToInt(DB.ExecuteScalar(_command));
            _command.Dispose();
            return _exists;
        }

        /// <summary>
        /// Gets the count of the challan.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <returns></returns>
        public override int GetChallanCount(int branchID)
        {
           
            // The command and its single parameter are built inline. The scalar goes through
            // Convert.ToInt32, so a null result gives 0 and DBNull throws.
            return Convert.ToInt32(DB.ExecuteScalar(new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallanCountBasedOnBranchID",
                Parameters ={new SqlParameter("BRANCHID",  branchID)}                
             }));
        }

        /// <summary>
        /// Gets the challan total.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public override double GetChallanTotal(int branchID, int formID, int quarter)
        {
            SqlCommand _command = new SqlCommand
                  {
                      CommandText = "USP_TDS_GetChallanTotal",
                      CommandType = CommandType.StoredProcedure
                  };
            _command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            _command.Parameters.Add(new SqlParameter("@FORMID", formID));
            _command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            double _total = Convert.ToDouble(DB.ExecuteScalar(_command));
            return _total;
        }

        /// <summary>
        /// Gets the locked ded details.
        /// </summary>
        /// <returns></returns>
        public override List<BusinessObjects.Challan> GetLockedDedDetails(int BranchId, int FormId, int Quarter)
        {
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetLockedDedDeatils"
            };
            _command.Parameters.Add(new SqlParameter("@BRANCHID",BranchId));
            _command.Parameters.Add(new SqlParameter("@FORMID", FormId));
            _command.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            DbDataReader _reader = DB.GetDataReader(_command);
            // This calls the reader overload of the same name; overload resolution picks it from
            // the DbDataReader argument, so this is not a recursive call.
            List<BusinessObjects.Challan> _challanObj = GetLockedDedDetails(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return _challanObj;
        }

        /// <summary>
        /// Saves the lock details.
        /// </summary>
        /// <param name="branchId">The branch id.</param>
        /// <param name="formId">The form id.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="flag">The flag.</param>
        /// <returns></returns>
        public override bool SaveLockDetails(int branchId, int formId, int quarter, int flag)
        {
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_SaveLockedDetails"
            };
            _command.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            _command.Parameters.Add(new SqlParameter("@FORMID", formId));
            _command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            _command.Parameters.Add(new SqlParameter("@FLAG", flag));
            // Only a scalar of exactly 1 counts as success; any other value, including other
            // positive values, gives false. @FLAG is passed through without interpretation here.
            return Common.ConvertToInt(DB.ExecuteScalar(_command)) == 1;
        }

        /// <summary>
        /// Saves the bulk challan.
        /// </summary>
        /// <param name="challanDeductionLink">The challan deduction link.</param>
        /// <returns></returns>
        public override bool SaveBulkChallan(Jalsano.TDS.BusinessObjects.ChallanDeductionLink challanDeductionLink)
        {
            // Starts true. When ChallanID is not -1 nothing is executed and the transaction is
            // neither committed nor rolled back here; closing the connection rolls it back, and
            // true is returned.
            bool _status = true;
            int ChallanID;
            SqlConnection con = DB.Connection as SqlConnection;
            con.Open();
            SqlTransaction trans = con.BeginTransaction();
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = con;
                command.Transaction = trans;
                command.CommandType = CommandType.StoredProcedure;
                // Only a new challan (ID -1) is saved and linked. The save uses the same
                // parameters as the bulk saves, without @FEE, @MINORHEAD or @TRANSSTATUS.
                if (challanDeductionLink.Challan.ChallanID == -1)
                {
                    command.CommandText = "USP_TDS_SaveChallanDetail";
                    command.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = challanDeductionLink.Challan.ChallanID;
                    command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = challanDeductionLink.Challan.BranchID;
                    command.Parameters.Add("@QUARTER", SqlDbType.TinyInt).Value = (short)challanDeductionLink.Challan.Quarter;
                    command.Parameters.Add("@FORMID", SqlDbType.TinyInt).Value = (short)challanDeductionLink.Challan.FormType;
                    command.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = challanDeductionLink.Challan.EReturnID;
                    command.Parameters.Add("@LINKDEDCOUNT", SqlDbType.Int).Value = challanDeductionLink.Challan.LinkDeductionCount;
                    command.Parameters.Add("@ISNILCHALLAN", SqlDbType.VarChar).Value = challanDeductionLink.Challan.IsNillChallan;
                    command.Parameters.Add("@ISUPDATECHALLAN", SqlDbType.TinyInt).Value = challanDeductionLink.Challan.IsUpdateChallan;
                    command.Parameters.Add("@MODEOFPAYMENT", SqlDbType.TinyInt).Value = challanDeductionLink.Challan.ModeOfPayment;
                    command.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = challanDeductionLink.Challan.BankChallanNumber;
                    command.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar).Value = challanDeductionLink.Challan.LastBankChallanNumber;
                    command.Parameters.Add("@TRNVOUCHERNO", SqlDbType.VarChar).Value = challanDeductionLink.Challan.TransferVoucherNumber;
                    command.Parameters.Add("@LASTTRNVOUCHERNO", SqlDbType.VarChar).Value = challanDeductionLink.Challan.LastTransferVoucherNumber;
                    command.Parameters.Add("@BANKID", SqlDbType.Int).Value = challanDeductionLink.Challan.BankID;
                    command.Parameters.Add("@LASTBANKID", SqlDbType.Int).Value = challanDeductionLink.Challan.BankID;
                    if (challanDeductionLink.Challan.ChallanPaidDate != Common.DefaultDate)
                    {
                        command.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challanDeductionLink.Challan.ChallanPaidDate;
                    }
                    if (challanDeductionLink.Challan.LastChallanPaidDate != Common.DefaultDate)
                    {
                        command.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challanDeductionLink.Challan.LastChallanPaidDate;
                    }
                    if (challanDeductionLink.Challan.DateOfDebit != Common.DefaultDate)
                    {
                        command.Parameters.Add("@DATEOFDEBIT", SqlDbType.SmallDateTime).Value = challanDeductionLink.Challan.DateOfDebit;
                    }
                    command.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = challanDeductionLink.Challan.SectionID;
                    command.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = challanDeductionLink.Challan.IncomeTax;
                    command.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = challanDeductionLink.Challan.Surcharge;
                    command.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = challanDeductionLink.Challan.EducationCess;
                    command.Parameters.Add("@INTEREST", SqlDbType.Decimal).Value = challanDeductionLink.Challan.Interest;
                    command.Parameters.Add("@PENALTY", SqlDbType.Decimal).Value = challanDeductionLink.Challan.Penalty;
                    command.Parameters.Add("@OTHERS", SqlDbType.Decimal).Value = challanDeductionLink.Challan.Others;
                    command.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = challanDeductionLink.Challan.TotalChallanAmount;
                    command.Parameters.Add("@LASTCHALLANTOTAL", SqlDbType.Decimal).Value = challanDeductionLink.Challan.TotalChallanAmount;
                    command.Parameters.Add("@ISCOMPANY", SqlDbType.Bit).Value = challanDeductionLink.Challan.IsCompany;
                    command.Parameters.Add("@CHEQUENO", SqlDbType.VarChar).Value = challanDeductionLink.Challan.ChequeNumber;
                    if (challanDeductionLink.Challan.ChequeDate != Common.DefaultDate)
                    {
                        command.Parameters.Add("@CHEQUEDATE", SqlDbType.SmallDateTime).Value = challanDeductionLink.Challan.ChequeDate;
                    }
                    command.Parameters.Add("@CHEQUEDRAWNON", SqlDbType.VarChar).Value = challanDeductionLink.Challan.ChequeDrawnOn;
                    command.Parameters.Add("TVRECEIPTNUMBER", SqlDbType.VarChar).Value = challanDeductionLink.Challan.TVReceiptNo;
                    command.Parameters.Add("@TRANREFNO", SqlDbType.VarChar).Value = challanDeductionLink.Challan.TransactionReferenceNumber;
                    ChallanID = Convert.ToInt32(command.ExecuteScalar());
                    if (ChallanID > 0)
                    {
                        // The link step sends only the challan, section and branch, fewer values
                        // than SaveChallanInBulk sends to the same procedure.
                        command.Parameters.Clear();
                        command.CommandText = "USP_TDS_LinkBulkChallan";
                        command.Parameters.Add(new SqlParameter("@CHALLANID", ChallanID));
                        command.Parameters.Add(new SqlParameter("@SECTIONID", challanDeductionLink.Challan.SectionID));
                        command.Parameters.Add(new SqlParameter("@BRANCHID", challanDeductionLink.Challan.BranchID));
                        // Commit needs at least one affected row from the link. Otherwise, or when
                        // the save ID is non-positive, the transaction rolls back and false is
                        // returned.
                        if (command.ExecuteNonQuery() > 0)
                        {
                            trans.Commit();
                            _status = true;
                        }
                        else
                        {
                            trans.Rollback();
                            _status = false;
                        }
                    }
                    else
                    {
                        trans.Rollback();
                        _status = false;
                    }
                }
            }
            catch
            {
                trans.Rollback();
                _status = false;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
                con.Dispose();
            }
            return _status;
        }

        /// <summary>
        /// Unlinks the block.
        /// </summary>
        /// <param name="challanId">The challan id.</param>
        /// <returns></returns>
        public override int UnlinkBlock(int challanId)
        {
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_UnLinkBlock"
            };
            _command.Parameters.Add(new SqlParameter("@CHALLANID", challanId));
            // Returns the converted scalar as it is.
            return Common.ConvertToInt(DB.ExecuteScalar(_command));
        }

        /// <summary>
        /// Gets the BSR code by autocomplete.
        /// </summary>
        /// <param name="prefixText">The prefix text.</param>
        /// <param name="count">The count.</param>
        /// <returns></returns>
        public override List<string> GetBSRCodeByAutocomplete(string prefixText, int count)
        {
            DbCommand _command = new SqlCommand
            {
                CommandText = "USP_TDS_GetBSRCodeByAutocomplete",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] _params = new SqlParameter[]
                {
                    new SqlParameter("@PREFIXTEXT", prefixText),
                    new SqlParameter("@COUNT", count)
                };
            _command.Parameters.AddRange(_params);
            DbDataReader _results = DB.GetDataReader(_command);

            // Resolves to the reader overload of GetBSRCodeByAutocomplete by argument type;
            // prefixText and count only shape the procedure's result.
            List<string> list = GetBSRCodeByAutocomplete(_results);

            if (_results != null)
            {
                _results.Close();
                _results.Dispose();
            }

            _command.Dispose();

            return list;
        }

        /// <summary>
        /// Gets the locked ded details monthwise.
        /// </summary>
        /// <param name="StartRow">The start row.</param>
        /// <param name="PageSize">Size of the page.</param>
        /// <param name="Month">The month.</param>
        /// <returns></returns>
        public override List<BusinessObjects.Challan> GetLockedDedDetailsMonthwise(int StartRow, int PageSize, int Month)
        {
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetBulkDedDetailsMonthwise"
            };
            _command.Parameters.Add(new SqlParameter("@STARTROW", StartRow));
            _command.Parameters.Add(new SqlParameter("@PAGESIZE", PageSize));
            _command.Parameters.Add(new SqlParameter("@MONTH", Month));
            DbDataReader _reader = DB.GetDataReader(_command);
            // Reader overload of the same name. The total for the same @MONTH comes from
            // GetBulkDedDetailsMonthwiseCount, which calls the procedure with the matching name.
            List<BusinessObjects.Challan> _challanObj = GetLockedDedDetailsMonthwise(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return _challanObj;
        }

        /// <summary>
        /// Gets the temp challan details.
        /// </summary>
        /// <param name="startRow">The start row.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns></returns>
        public override List<BusinessObjects.Challan> GetTempChallanDetails(int startRow, int pageSize)
        {
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetTempChallanDetails"
            };
            _command.Parameters.Add(new SqlParameter("@STARTROW", startRow));
            _command.Parameters.Add(new SqlParameter("@PageSize", pageSize));
            DbDataReader _reader = DB.GetDataReader(_command);
            // Paged by start row and page size; GetTempChallanDetailCount supplies the total. The
            // call resolves to the reader overload of the same name.
            List<BusinessObjects.Challan> _challanObj = GetTempChallanDetails(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return _challanObj;
        }

        /// <summary>
        /// Gets the temp challan detail count.
        /// </summary>
        /// <returns></returns>
        public override int GetTempChallanDetailCount()
        {
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetTempChallanDetailsCount"
            };
            // Convert.ToInt32 gives 0 for a null result and throws for DBNull.
            return Convert.ToInt32(DB.ExecuteScalar(_command));
        }

        /// <summary>
        /// Gets the rt01 data.
        /// </summary>
        /// <param name="month">The month.</param>
        /// <param name="isIncludeTTUM">if set to <c>true</c> [is include ttum].</param>
        /// <param name="isOltasGenerated">if set to <c>true</c> [is oltas generated].</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public override List<BusinessObjects.RT01> GetRT01Data(int month, bool isIncludeTTUM, bool isOltasGenerated, int value, string StaffBranchCode, string OPBranchCode, bool ABConcept, string VendorBranchcode)
        {
            // The AB procedure is chosen for four fixed ClientRegister values, or for a fifth
            // value only when ABConcept is true. Any other client value runs USP_TDS_GetRT01Data,
            // and then @STAFFBRANCHCODE, @OPBRANCHCODE and @VENDORBRANCHCODE are not sent.
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = value == (int)Util.ClientRegister.UNI|| value == (int)Util.ClientRegister.VALLARA || value == (int)Util.ClientRegister.CYMEREL || value == (int)Util.ClientRegister.VISION || (value == (int)Util.ClientRegister.RALNELIA && ABConcept) ? "USP_TDS_GetRT01DataAB" : "USP_TDS_GetRT01Data"
            };
            _command.Parameters.Add(new SqlParameter("@MONTH", month));
            _command.Parameters.Add(new SqlParameter("@ISINCLUDETTUM", isIncludeTTUM));
            _command.Parameters.Add(new SqlParameter("@ISOLTASGENERATED", isOltasGenerated));
            // @CLIENTID is sent to both procedures, along with the month and the two flags.
            _command.Parameters.Add(new SqlParameter("@CLIENTID", value));
            // Repeats the client test from the procedure choice. It must stay identical to that
            // test, or the AB procedure would run without its branch-code parameters, or the other
            // procedure would receive extra ones.
            if (value == (int)Util.ClientRegister.UNI || value == (int)Util.ClientRegister.VALLARA || value == (int)Util.ClientRegister.CYMEREL || value == (int)Util.ClientRegister.VISION || (value == (int)Util.ClientRegister.RALNELIA && ABConcept))
            {
                _command.Parameters.Add(new SqlParameter("@STAFFBRANCHCODE", StaffBranchCode));
                _command.Parameters.Add(new SqlParameter("@OPBRANCHCODE", OPBranchCode));
            }
            // Keyed on the chosen procedure name instead of repeating the client test, so it
            // follows the selection above by itself.
            if (_command.CommandText == "USP_TDS_GetRT01DataAB")
            {
                _command.Parameters.Add(new SqlParameter("@VENDORBRANCHCODE", VendorBranchcode));
            }
            DbDataReader _reader = DB.GetDataReader(_command);
            List<BusinessObjects.RT01> _challanObj = GetRt01List(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return _challanObj;
        }

        /// <summary>
        /// Gets the TTUM data.
        /// </summary>
        /// <param name="month">The month.</param>
        /// <param name="isNull">if set to <c>true</c> [is null].</param>
        /// <param name="finYear">The fin year.</param>
        /// <param name="ABConcept">if set to <c>true</c> [AB concept].</param>
        /// <returns></returns>
        public override List<BusinessObjects.TTUM> GetTTUMData(int month, bool isNull, int finYear, int clientId, bool ABConcept, string VendorBranchcode)
        {
            // ?: binds more loosely than || and &&, so the chain groups as: the first client value
            // picks its own procedure; else the second picks another; else the four-value group,
            // or the fifth value together with ABConcept, picks USP_TDS_GETTTUMData05; any other
            // value gets USP_TDS_GETTTUMData. Only the 05 procedure also receives
            // @VENDORBRANCHCODE.
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = clientId == (int)Util.ClientRegister.FENNORIX ? "USP_TDS_GETTTUMDataFENNORIX" : (clientId == (int)Util.ClientRegister.TTMBMOBILE ? "USP_TDS_GetTTUMDataRALNELIA" : clientId == (int)Util.ClientRegister.UNI || clientId == (int)Util.ClientRegister.VALLARA || clientId == (int)Util.ClientRegister.CYMEREL || clientId == (int)Util.ClientRegister.VISION || (clientId == (int)Util.ClientRegister.RALNELIA && ABConcept) ? "USP_TDS_GETTTUMData05" : "USP_TDS_GETTTUMData")
            };

            _command.Parameters.Add(new SqlParameter("@MONTH", month));
            _command.Parameters.Add(new SqlParameter("@ISNULL", isNull));
            _command.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
            _command.Parameters.Add(new SqlParameter("@CLIENTID", clientId));
            if (_command.CommandText == "USP_TDS_GETTTUMData05")
            {
                _command.Parameters.Add(new SqlParameter("@VENDORBRANCHCODE", VendorBranchcode));
            }

            DbDataReader _reader = DB.GetDataReader(_command);
            List<BusinessObjects.TTUM> _challanObj = GetTTUMList(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return _challanObj;
        }

        /// <summary>
        /// Saves the oltas details.
        /// </summary>
        /// <param name="details">The details.</param>
        /// <returns></returns>
        public override bool SaveOltasDetails(string details)
        {
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_SaveOltasDetails01"
            };

            // The connection's database name is adjusted before it is sent as @DBNAME. When its
            // last four characters equal one of the two suffixes checked, every occurrence of that
            // text in the name, not only the suffix, is replaced by the third value. A name
            // shorter than four characters makes Substring throw ArgumentOutOfRangeException.
            string DataBase = DB.Connection.Database;
            if (DataBase.Substring(DataBase.Length - 4, 4) == "2011")
            {
                DataBase = DataBase.Replace("2011", "2013");
            }
            else if (DataBase.Substring(DataBase.Length - 4, 4) == "2012")
            {
                DataBase = DataBase.Replace("2012", "2013");
            }

            _command.Parameters.Add(new SqlParameter("@DETAILS", details));
            _command.Parameters.Add(new SqlParameter("@DBNAME", DataBase));

            // Success only when the scalar converts to exactly 1.
            return Common.ConvertToInt(DB.ExecuteScalar(_command)) == 1;
        }

        /// <summary>
        /// Determines whether [is auto generated challan] [the specified challan ID].
        /// </summary>
        /// <param name="challanID">The challan ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="branchID">The branch ID.</param>
        /// <returns></returns>
        public override bool IsAutoGeneratedChallan(string challanID, int quarter, int branchID)
        {
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_IsAutoGeneratedChallan"
            };

            // Each filter is optional by sentinel: an empty string leaves out @CHALLANID, quarter
            // 5 leaves out @QUARTER and branch -1 leaves out @BRANCHID. A null challanID is not
            // equal to string.Empty, so it is added with a null Value, which counts as not
            // supplied.
            if (challanID != string.Empty)
                _command.Parameters.Add(new SqlParameter("@CHALLANID", challanID));
            if (quarter != 5)
                _command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            if (branchID != -1)
                _command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            return Common.ConvertToInt(DB.ExecuteScalar(_command)) > 0;
        }

        /// <summary>
        /// Determines whether [is auto generated deduction] [the specified deduction ID].
        /// </summary>
        /// <param name="deductionID">The deduction ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="branchID">The branch ID.</param>
        /// <returns></returns>
        public override bool IsAutoGeneratedDeduction(string deductionID, int quarter, int branchID)
        {
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_ISAutoGeneratedDeduction"
            };

            if (deductionID != string.Empty)
                _command.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
            // Here the quarter sentinel is -1, not 5 as in IsAutoGeneratedChallan, so callers must
            // pass the sentinel that matches each method.
            if (quarter != -1)
                _command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            if (branchID != -1)
                _command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            return Common.ConvertToInt(DB.ExecuteScalar(_command)) > 0;
        }

        /// <summary>
        /// Gets the branches without deductor.
        /// </summary>
        /// <param name="month">The month.</param>
        /// <param name="isNull">if set to <c>true</c> [is null].</param>
        /// <returns></returns>
        public override DataTable GetBranchesWithoutDeductor(int month, bool isNull)
        {
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDeductorList"
            };

            _command.Parameters.Add(new SqlParameter("@MONTH", month));
            _command.Parameters.Add(new SqlParameter("@ISNULL", isNull));

            // Sends @MONTH and @ISNULL to USP_TDS_GetDeductorList and returns the first table of
            // the result.
            return DB.GetDataSet(_command).Tables[0];
        }

        /// <summary>
        /// Gets the payment status.
        /// </summary>
        /// <returns></returns>
        public override bool GetPaymentStatus()
        {
            SqlCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetPaymentStatus"
            };
            return Common.ConvertToBoolean(DB.ExecuteScalar(_command));
        }

        /// <summary>
        /// Nulls the challan no exist.
        /// </summary>
        /// <param name="month">The month.</param>
        /// <returns></returns>
        public override bool NullChallanNoExist(int month)
        {
            int _count = 0;
            SqlCommand _command = new SqlCommand();
            _command.CommandType = CommandType.StoredProcedure;
            _command.CommandText = "USP_TDS_NullChallanExist";
            _command.Parameters.Add(new SqlParameter("@MONTH", month));
            // True when Convert.ToInt32 of the scalar is positive; a null result counts as 0.
            _count = Convert.ToInt32(DB.ExecuteScalar(_command));
            _command.Dispose();
            return _count > 0;
        }

        /// <summary>
        /// Saves the payment status.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        /// <returns></returns>
        public override bool SavePaymentStatus(bool value)
        {
            DbCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_SavePaymentStatus"
            };
            _command.Parameters.Add(new SqlParameter("@VALUE", value));
            // Uses the non-query result run through Common.ConvertToInt: success means a positive
            // affected-row count.
            return Common.ConvertToInt(DB.ExecuteNonQuery(_command)) > 0;
        }

        /// <summary>
        /// Creates the challan for null.
        /// </summary>
        /// <param name="isVALLARA">if set to <c>true</c> [is vallara].</param>
        /// <returns></returns>
        public override string CreateChallanForNull(bool isVALLARA, int clientID)
        {
            // One flag picks the procedure and decides whether @CLIENTID is sent: true runs
            // USP_TDS_CreateChallanForNull with the client ID, and false runs the 02 variant with
            // no parameters. The scalar is returned as a string through Common.ConvertToString.
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = isVALLARA ? "USP_TDS_CreateChallanForNull" : "USP_TDS_CreateChallanForNull02"
            };

            if (isVALLARA) _command.Parameters.Add(new SqlParameter("@CLIENTID", clientID));
            return Common.ConvertToString(DB.ExecuteScalar(_command));
        }

        /// <summary>
        /// Updates the null challan.
        /// </summary>
        /// <param name="transactionNO">The transaction NO.</param>
        /// <param name="transactionDate">The transaction date.</param>
        /// <param name="isVALLARA">if set to <c>true</c> [is vallara].</param>
        /// <returns></returns>
        public override int UpdateNullChallan(string transactionNO, DateTime transactionDate, bool isVALLARA, int clientID)
        {
            int _status = 0;
            SqlCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = isVALLARA ? "USP_TDS_UpdateNullChallan" : "USP_TDS_UpdateNullChallan02"
            };

            // An empty transaction number and a Common.DefaultDate date are left out. A null
            // transactionNO is not equal to "", so it is added with a null Value, which counts as
            // not supplied.
            if (transactionNO != "")
                _command.Parameters.Add("@TRANSACTIONNO", SqlDbType.VarChar).Value = transactionNO;
            if (transactionDate != Common.DefaultDate)
                _command.Parameters.Add("@TRANSACTIONDATE", SqlDbType.SmallDateTime).Value = transactionDate;
            // @CLIENTID goes only to the first procedure, mirroring CreateChallanForNull.
            if (isVALLARA) _command.Parameters.Add("@CLIENTID", SqlDbType.Int).Value = clientID;

            // Returns the affected-row count from the non-query, converted to int.
            _status = Common.ConvertToInt(DB.ExecuteNonQuery(_command));

            _command.Dispose();
            return _status;
        }

        /// <summary>
        /// Clears the TTUM.
        /// </summary>
        /// <param name="month">The month.</param>
        /// <returns></returns>
        public override int ClearTTUM(int month)
        {
            int _status = 0;
            SqlParameter[] _params = new SqlParameter[]
                {
                    new SqlParameter("@MONTH",month)
                };
            SqlCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_ClearTTUM"
            };

            _command.Parameters.AddRange(_params);
            _status = Common.ConvertToInt(DB.ExecuteNonQuery(_command));

            _command.Dispose();
            return _status;
        }

        /// <summary>
        /// Determines whether oltas generation is blocked.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if oltas generation is blocked; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsOltasBlocked()
        {
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_IsOltasBlocked"
            };
            // Blocked when the scalar converts to a positive int.
            return Common.ConvertToInt(DB.ExecuteScalar(_command)) > 0;
        }

        /// <summary>
        /// Gets the TTUM challan count.
        /// </summary>
        /// <returns></returns>
        public override bool GetTTUMChallanCount()
        {
            int _result = 0;
            SqlCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USp_TDS_GetTTUMChallanCount"
            };
            // Returns a bool despite the Count name: true when the scalar is a positive int.
            _result = Convert.ToInt32(DB.ExecuteScalar(_command));
            _command.Dispose();
            return _result > 0;
        }

        /// <summary>
        /// Determines whether [is challan exists] [the specified branch ID].
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="chalSerNo">The chal ser no.</param>
        /// <returns></returns>
        public override bool IsChallanExists(int branchID, short formID, short quarter, int chalSerNo, bool isCorrection)
        {
            bool _status = false;
            DbCommand _command = new SqlCommand()
            {
                CommandText = isCorrection ? "USP_TDS_IsCorrChallanExists" : "USP_TDS_GetChallanIDToVerify",
                CommandType = CommandType.StoredProcedure
            };
            // formID and quarter are short, so these two parameters are inferred as SmallInt.
            // isCorrection switches between two procedures that take the same four values.
            SqlParameter[] _parameters = new SqlParameter[]
            {
              new SqlParameter("@BRANCHID", branchID),
              new SqlParameter("@FORMID", formID),
              new SqlParameter("@QUARTER", quarter),
              new SqlParameter("@SERIALNO", chalSerNo)
            };
            _command.Parameters.AddRange(_parameters);
            // Convert.ToBoolean maps a null result to false and any non-zero number to true; a
            // string result must read True or False, or the conversion throws.
            _status = Convert.ToBoolean(DB.ExecuteScalar(_command));
            _command.Dispose();
            return _status;

        }

        /// <summary>
        /// Updates the CIN status.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="chalSerNo">The chal ser no.</param>
        /// <param name="cinStatus">The cin status.</param>
        /// <returns></returns>
        public override int UpdateCINStatus(int branchID, short formID, short quarter, int chalSerNo, string cinStatus, bool isCorrection)
        {
            int _status = 0;
            // isCorrection switches between the correction and regular procedures, which take the
            // same five parameters; the return value is the affected-row count.
            DbCommand _command = new SqlCommand()
            {
                CommandText = isCorrection ? "USP_TDS_UpdateCorrCINStatus" : "USP_TDS_UpdateCINStatus",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] _parameters = new SqlParameter[]
            {
              new SqlParameter("@BRANCHID", branchID),
              new SqlParameter("@FORMID", formID),
              new SqlParameter("@QUARTER", quarter),
              new SqlParameter("@SERIALNO", chalSerNo),
              new SqlParameter("@CINSTATUS", cinStatus)
            };
            _command.Parameters.AddRange(_parameters);
            _status = DB.ExecuteNonQuery(_command);
            _command.Dispose();
            return _status;
        }

        /// <summary>
        /// Saves the oltas file details.
        /// </summary>
        /// <param name="TTUMFileName">Name of the TTUM file.</param>
        /// <param name="OltasFileName">Name of the oltas fie.</param>
        /// <param name="FileDate">The file date.</param>
        /// <returns></returns>
        public override bool SaveOltasFileDetails(string TTUMFileName, string OltasFileName, DateTime FileDate)
        {
            bool _status = false;
            SqlCommand _command = new SqlCommand()
            {
                CommandText = "USP_TDS_SaveOltasFileDetails",
                CommandType = CommandType.StoredProcedure
            };
            _command.Parameters.Add("@TTUMFILENAME", SqlDbType.VarChar).Value = TTUMFileName;
            _command.Parameters.Add("@OLTASFIENAME", SqlDbType.VarChar).Value = OltasFileName;
            _command.Parameters.Add("@FILEDATE", SqlDbType.SmallDateTime).Value = FileDate;
            // The scalar is converted with Convert.ToBoolean, so a null result gives false.
            _status = Convert.ToBoolean(DB.ExecuteScalar(_command));
            _command.Dispose();
            return _status;
        }

        /// <summary>
        /// Deletes the challan from temp.
        /// </summary>
        /// <param name="ID">The ID.</param>
        /// <returns></returns>
        public override bool DeleteChallanFromTemp(string ID)
        {
            int _status = -1; // denotes invalid
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Clear();
            cmd.CommandText = "USP_TDS_DeleteRecordsChallanMakepayment";
            cmd.Parameters.Add(new SqlParameter("@ID", ID));
            // A positive converted scalar means the delete succeeded; ID is sent as a string.
            _status = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            return _status > 0;
        }

        #region ''NAT''

        /// <summary>
        /// Sets the exclude INAC.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="set">if set to <c>true</c> [set].</param>
        /// <returns></returns>
        public override bool SetExcludeINAC(string id, bool set)
        {
            int _status = -1; // denotes invalid
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Clear();
            cmd.CommandText = "USP_TDS_SetExcludeINAC";
            cmd.Parameters.Add(new SqlParameter("@ID", id));
            cmd.Parameters.Add(new SqlParameter("@SET", set));
            // Uses the non-query result: true when at least one row was affected.
            _status = Common.ConvertToInt(DB.ExecuteNonQuery(cmd));
            return _status > 0;
        }

        /// <summary>
        /// Gets the auto challan count.
        /// </summary>
        /// <param name="month">The month.</param>
        /// <returns></returns>
        public override bool GetAutoChallanCount(int month)
        {

            int _challanscount = 0;
            SqlCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_CheckForAutogenerated"
            };
            _command.Parameters.Add(new SqlParameter("@MONTH", month));
            // True when the scalar converts to a positive int.
            _challanscount = Convert.ToInt32(DB.ExecuteScalar(_command));
            _command.Dispose();
            return _challanscount > 0;

        }

        /// <summary>
        /// Gets the temp challan detailsfor report.
        /// </summary>
        /// <returns></returns>
        public override DataTable GetTempChallanDetailsforReport()
        {
            DataTable _challanList = new DataTable();
            SqlCommand _command = new SqlCommand()
            {
                CommandText = "USP_TDS_GetTempChallanDetailsForReport",
                CommandType = CommandType.StoredProcedure
            };
            // Returns the first table of the result; the empty DataTable created above is
            // replaced.
            _challanList = DB.GetDataSet(_command).Tables[0];
            return _challanList;
        }

        /// <summary>
        /// Deletes the null challan.
        /// </summary>
        /// <returns></returns>
        public override bool DeleteNullChallan()
        {
            int _status = -1; // denotes invalid
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Clear();
            cmd.CommandText = "USP_TDS_ChallanPaymentCancelProcess";
            // Runs with no parameters through the ExecuteNonQuery overload that takes an extra
            // short value, here 180; success means a positive converted result.
            _status = Common.ConvertToInt(DB.ExecuteNonQuery(cmd, (short)180));
            return _status > 0;
        }

        #endregion

        #region ''ttum''
        /// <summary>
        /// Gets the ttum month list.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <returns></returns>
        public override DataTable GetTTUMMonthList(int clientId, bool ABConcept, string StaffBranchcode, string VendorBranchcode)
        {
            DbCommand _command = new SqlCommand()
            {
                CommandText = "USP_TDS_GetTTUMMonthList",
                CommandType = CommandType.StoredProcedure
            };
            // All four values are always sent, including both branch codes, unlike GetRT01Data,
            // which sends branch codes only for the AB clients.
            _command.Parameters.Add(new SqlParameter("@CLIENTID", clientId));
            _command.Parameters.Add(new SqlParameter("@ABCONCEPT", ABConcept));
            _command.Parameters.Add(new SqlParameter("@STAFFBRANCHCODE", StaffBranchcode));
            _command.Parameters.Add(new SqlParameter("@VENDORBRANCHCODE", VendorBranchcode));
            return DB.GetDataSet(_command).Tables[0];
        }

        /// <summary>
        /// Gets the IB oltasfile.
        /// </summary>
        /// <param name="accountNo">The account no.</param>
        /// <param name="isKB">if set to <c>true</c> [is KB].</param>
        /// <returns></returns>
        public override List<BusinessObjects.RT01> GetIBOltasfile(string accountNo, bool isKB)
        {
            // isKB picks the procedure and is also sent as @ISKB to whichever procedure runs.
            // accountNo is not sent to SQL; it goes to GetIBOltasList together with the reader.
            DbCommand _command = new SqlCommand()
            {
                CommandText = isKB ? "USP_TDS_GetChallanFileKB" : "USP_TDS_GetChallanFile",
                CommandType = CommandType.StoredProcedure
            };

            _command.Parameters.Add(new SqlParameter("@ISKB", isKB));
            DbDataReader _reader = DB.GetDataReader(_command);
            List<BusinessObjects.RT01> _rt01List = GetIBOltasList(_reader, accountNo);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();
            return _rt01List;
        }

        /// <summary>
        /// Gets the parent branch ID oltas.
        /// </summary>
        /// <returns></returns>
        public override List<BusinessObjects.Challan> GetParentBranchIDOltas()
        {
            List<BusinessObjects.Challan> challans = null;
            DbCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetParentBranchIDForIB"
            };
            DbDataReader _reader = DB.GetDataReader(_command);

            // No parameters; the rows are mapped by GetParentBranchIDFromReader.
            challans = GetParentBranchIDFromReader(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return challans;
        }
        #endregion

        #region ''AU''

        /// <summary>
        /// Gets the challan sr no.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="sectionID">The section ID.</param>
        /// <returns></returns>
        public override List<BusinessObjects.Challan> GetChallanSrNo(int branchID, int formID, int quarter, int sectionID)
        {
            SqlCommand _cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallanSerialNO"
            };
            // All four filters are explicit Int parameters and are always sent.
            _cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            _cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            _cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            _cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = sectionID;
            DbDataReader _reader = DB.GetDataReader(_cmd);
            List<BusinessObjects.Challan> _challanObj = GetChallanSrNoCollection(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _cmd.Dispose();

            return _challanObj;
        }

        /// <summary>
        /// Gets the challan detail for challan ID.
        /// </summary>
        /// <param name="challanID">The challan ID.</param>
        /// <returns></returns>
        public override BusinessObjects.Challan GetChallanDetailForChallanID(int challanID)
        {
            DbCommand _command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallandetailForChallanID"
            };
            SqlParameter[] _challanParams = new SqlParameter[]
            {
                new SqlParameter("@CHALLANID",challanID)
            };
            _command.Parameters.AddRange(_challanParams);
            DbDataReader _reader = DB.GetDataReader(_command);
            // As in GetChallanDetail(int), Read() runs before the null check and its result is not
            // tested, so the mapper receives the reader whether or not a row exists.
            _reader.Read();
            Challan _challanObj = GetChallanDetailForChallanIDFromReader(_reader);
            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }
            _command.Dispose();
            return _challanObj;
        }

        /// <summary>
        /// Gets the required amount.
        /// </summary>
        /// <param name="monthId">The month id.</param>
        /// <param name="clientId">The client id.</param>
        /// <returns></returns>
        public override DataTable GetRequiredAmount(int monthId, int clientId, bool ABConcept)
        {
            // ?: binds more loosely than || and &&, so the choice reads: the first client value
            // picks its own procedure; else the second picks USP_TDS_GETREQUIREDAMOUNT03; else
            // either of two values with ABConcept, or any of four fixed values regardless of
            // ABConcept, picks USP_TDS_GETREQUIREDAMOUNT05; else one further value picks its own
            // procedure; anything else gets USP_TDS_GETREQUIREDAMOUNT. Each choice receives the
            // same @MONTHID and @CLIENTID.
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = clientId == (int)Util.ClientRegister.FENNORIX ? "USP_TDS_GETREQUIREDAMOUNTCBI" :
                (clientId == (int)Util.ClientRegister.RENREVIO ? "USP_TDS_GETREQUIREDAMOUNT03" :
                ((clientId == (int)Util.ClientRegister.RALNELIA || clientId == (int)Util.ClientRegister.NAT) && ABConcept) || clientId == (int)Util.ClientRegister.UNI || clientId == (int)Util.ClientRegister.VALLARA || clientId == (int)Util.ClientRegister.CYMEREL || clientId == (int)Util.ClientRegister.VISION ? "USP_TDS_GETREQUIREDAMOUNT05" :
                clientId == (int)Util.ClientRegister.TTMBMOBILE ? "USP_TDS_GETREQUIREDAMOUNTTMB" : "USP_TDS_GETREQUIREDAMOUNT")
            };
            _command.Parameters.Add(new SqlParameter("@MONTHID", monthId));
            _command.Parameters.Add(new SqlParameter("@CLIENTID", clientId));
            return DB.GetDataSet(_command).Tables[0];
        }

        /// <summary>
        /// Gets the balance parked amount.
        /// </summary>
        /// <param name="monthId">The month id.</param>
        /// <param name="finYear">The fin year.</param>
        /// <param name="clientId">The client id.</param>
        /// <returns></returns>
        public override DataTable GetBalanceParkedAmount(int monthId, int finYear, int clientId)
        {
            DbCommand _command = new SqlCommand()
            {
                CommandText = "USP_TDS_GETBALANCEPARKEDAMOUNT",
                CommandType = CommandType.StoredProcedure
            };
            _command.Parameters.Add(new SqlParameter("@MONTHID", monthId));
            _command.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
            _command.Parameters.Add(new SqlParameter("@CLIENTID", clientId));

            return DB.GetDataSet(_command).Tables[0];
        }

        /// <summary>
        /// Gets the unliked deductions for auto link.
        /// </summary>
        /// <param name="monthId">The month id.</param>
        /// <returns></returns>
        public override DataTable GetUnlikedDeductionsForAutoLink(int monthId, int branchId)
        {
            // The using block disposes the command after GetDataSet returns, even though the
            // return happens inside it. CommandType is set after the parameters; only its value at
            // execution matters.
            using (DbCommand _command = new SqlCommand("USP_TDS_GetUnlinkedDeductionsForAutoLink"))
            {
                _command.Parameters.Add(new SqlParameter("@MONTHID", monthId));
                // branchId -1 leaves out @BRANCHID, so the procedure's default applies.
                if (branchId != -1)
                    _command.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
                _command.CommandType = CommandType.StoredProcedure;
                return DB.GetDataSet(_command).Tables[0];
            }
        }

        /// <summary>
        /// Gets the partially linked auto challans.
        /// </summary>
        /// <param name="monthId">The month id.</param>
        /// <returns></returns>
        public override DataTable GetPartiallyLinkedAutoChallans(int monthId, int branchId)
        {
            // Same shape as GetUnlikedDeductionsForAutoLink, with its own procedure and the same
            // -1 branch sentinel.
            using (DbCommand _command = new SqlCommand("USP_TDS_GetPartiallyLinkedAutoChallans"))
            {
                _command.Parameters.Add(new SqlParameter("@MONTHID", monthId));
                if (branchId != -1)
                    _command.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
                _command.CommandType = CommandType.StoredProcedure;
                return DB.GetDataSet(_command).Tables[0];
            }
        }

        /// <summary>
        /// Gets the challan BA799 report details.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="ChallanPaidDate">The challan paid date.</param>
        /// <returns></returns>
        public override DataTable GetChallanBA799ReportDetails(int branchID, string ChallanPaidDate)
        {
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallanBA799ReportDetails"
            };

            // The paid date is passed as a string, so its format is the caller's; only branch and
            // date are sent.
            SqlParameter[] _params = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@CHALLANPAIDDATE",ChallanPaidDate)
            };
            _command.Parameters.AddRange(_params);
            DataTable _table = DB.GetDataSet(_command).Tables[0];
            _command.Dispose();
            return _table;
        }

        /// <summary>
        /// Gets the challan BA798 report details.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="ChallanPaidDate">The challan paid date.</param>
        /// <returns></returns>
        public override DataTable GetChallanBA798ReportDetails(int branchID, string ChallanPaidDate)
        {
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallanBA798ReportDetails"
            };

            // Same as the BA799 report, using its own procedure.
            SqlParameter[] _params = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@CHALLANPAIDDATE",ChallanPaidDate)
            };
            _command.Parameters.AddRange(_params);
            DataTable _table = DB.GetDataSet(_command).Tables[0];
            _command.Dispose();
            return _table;
        }

        /// <summary>
        /// Gets the unlinked challan branches.
        /// </summary>
        /// <param name="linkBranchID">The link branch ID.</param>
        /// <param name="linkFormID">The link form ID.</param>
        /// <param name="challanType">Type of the challan.</param>
        /// <param name="linkFormSequence">The link form sequence.</param>
        /// <returns></returns>
        public override DataTable GetUnlinkedChallanBranches(string ChallanPaidDate, int linkBranchID, int linkFormID, int challanType, int linkFormSequence)
        {
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetUnlinkedChallanBranches"
            };

            // The link-prefixed arguments go to the procedure's plain @BRANCHID, @FORMID and
            // @FORMSEQUENCE names; the date is sent as a string.
            SqlParameter[] _params = new SqlParameter[]
            {                
                new SqlParameter("@CHALLANPAIDDATE",ChallanPaidDate),
                new SqlParameter("@BRANCHID",linkBranchID),
                new SqlParameter("@FORMID",linkFormID),
                new SqlParameter("@CHALLANTYPE",challanType),
                new SqlParameter("@FORMSEQUENCE",linkFormSequence)
            };
            _command.Parameters.AddRange(_params);
            DataTable _table = DB.GetDataSet(_command).Tables[0];
            _command.Dispose();
            return _table;
        }
        /// <summary>
        /// Deletes the challans based on date.
        /// </summary>
        /// <param name="ChalGenDate">The chal gen date.</param>
        /// <returns></returns>
        public override int DeleteChallansBasedOnDate(string ChalGenDate)
        {
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_DeleteChallansBasedOnDate"
            };

            _command.Parameters.Add(new SqlParameter("@CHALGENDATE", ChalGenDate));

            // Returns the scalar through Convert.ToInt32: a null result gives 0 and DBNull throws.
            return Convert.ToInt32(DB.ExecuteScalar(_command));
        }

        /// <summary>
        /// Checks the challan status.
        /// </summary>
        /// <param name="challanID">The challan ID.</param>
        /// <returns></returns>
        public override bool CheckChallanStatus(int challanID)
        {

            DbCommand _command = new SqlCommand()
            {
                CommandText = "USP_TDS_GetChallanStatus",
                CommandType = CommandType.StoredProcedure
            };
            _command.Parameters.Add(new SqlParameter("@CHALLANID", challanID));
            // Convert.ToBoolean gives false for a null result and true for any non-zero number.
            return Convert.ToBoolean(DB.ExecuteScalar(_command));

        }


        /// <summary>
        /// Gets the challan total available amount.
        /// </summary>
        /// <param name="challanID">The challan ID.</param>
        /// <returns></returns>
        public override Challan GetChallanTotalAvailableAmount(int challanID)
        {
            Challan _challan = null;
            DbCommand _command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetTotalDeductedBasedOnChallanID"
            };
            SqlParameter _parameter = new SqlParameter("@CHALLANID", challanID);
            _command.Parameters.Add(_parameter);
            DbDataReader _reader = DB.GetDataReader(_command);

            // Read() runs before the null check and its result is not tested, as in
            // GetChallanDetail(int); the mapper then builds the single Challan from the first row.
            _reader.Read();

            _challan = GetChallanTotalAvailableAmountDetails(_reader);

            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }

            _command.Dispose();

            return _challan;
        }

        #endregion
    }
}
