/*
 * Runs the SQL Server stored procedures that bulk-delete employee and non-employee deductees,
 * deductions, challans and salary details, delete bank and deductor data, and block bulk deletion
 * for a branch. Most delete methods open DB.Connection, start one SqlTransaction and build one
 * stored-procedure command bound to it. That same command is passed to helpers such as
 * UpdateDeducteeStatus, DeleteDeduction and the audit-trail writers, which clear its parameters
 * and replace its CommandText before each call, so their writes join the caller's transaction.
 * Helpers report failure by returning false instead of throwing, and the caller then rolls back
 * instead of committing. When an Audit is supplied, status and audit rows are written before the
 * rows themselves are removed. The bank, deductor and block methods run a single command through
 * DB without a local transaction.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using System.Data;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.Framework;

#endregion
namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Overrides the BulkDeleteDAO operations with SqlClient calls and holds no fields. All state
    /// lives in the connection, transaction and command that each method creates, plus the Audit
    /// object the caller passes in, which several methods change.
    /// </summary>
    public class SqlBulkDelete : BulkDeleteDAO
    {
        /// <summary>
        /// This function handles the deletion of employee related data, in respective ids
        /// </summary>
        public override bool EmployeeMasterBulkDelete(List<int> employees, int branchID, bool isDeleteAll, bool IsQuarterLocked, string lockedQuarters, Audit audit)
        {
            // Stays true unless an audit status update fails. A false value rolls back the whole
            // batch at the end, including deletes that already ran for earlier ids.
            bool status = true;
            // The connection from DB.Connection is opened here and is closed and disposed in the
            // finally block on every path.
            SqlConnection strcon = (SqlConnection)DB.Connection;
            strcon.Open();
            // Every command below, including the ones the helpers run on sqlcom, runs inside this
            // transaction. Either all employee deletes and status updates commit together or none
            // do.
            SqlTransaction sqltran = strcon.BeginTransaction();
            try
            {
                SqlCommand sqlcom = new SqlCommand();
                sqlcom.CommandType = CommandType.StoredProcedure;
                sqlcom.Connection = strcon;
                sqlcom.Transaction = sqltran;
                // CommandTimeout is in seconds, so each procedure call here may run up to 900
                // seconds (fifteen minutes), three times the 300 used for non-employees.
                sqlcom.CommandTimeout = 900;
                // Delete-all ignores the employees list and sends only @BRANCHID, so the procedure
                // works on the whole branch.
                if (isDeleteAll)
                {
                    if (audit != null)
                    {
                        // RecordID is not changed on this path, so UpdateDeducteeStatus takes its
                        // branch-wide path only when the caller left it at 0. Passing true selects
                        // employees.
                        if (UpdateDeducteeStatus(sqlcom, audit, branchID, true))
                        {
                            // UpdateDeducteeStatus leaves its own parameters on the shared
                            // command, so they are cleared before the delete procedure is set up.
                            sqlcom.Parameters.Clear();
                            sqlcom.CommandText = "USP_TDS_EmployeeBulkDelete";
                            sqlcom.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                            sqlcom.ExecuteNonQuery();
                        }
                        else
                        {
                            // A failed status update skips the delete and leads to the rollback
                            // below.
                            status = false;
                        }
                    }
                    else
                    {
                        // Without an audit, no status or audit rows are written; the branch's
                        // employees are deleted directly.
                        sqlcom.Parameters.Clear();
                        sqlcom.CommandText = "USP_TDS_EmployeeBulkDelete";
                        sqlcom.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                        sqlcom.ExecuteNonQuery();
                    }
                }
                else
                {
                    // An empty list runs nothing, commits an empty transaction and returns true.
                    if (employees.Count > 0)
                    {
                        sqlcom.Parameters.Clear();
                        foreach (int deducteeID in employees)
                        {
                            if (audit != null)
                            {
                                // RecordID is set for each deductee so the helper updates and
                                // audits only that one. After the loop, the caller's Audit object
                                // still holds the last id processed.
                                audit.RecordID = deducteeID;
                                if (!UpdateDeducteeStatus(sqlcom, audit, branchID, true))
                                {
                                    status = false;
                                    // Breaking here leaves earlier deductees deleted inside the
                                    // transaction, and the rollback below undoes them.
                                    break;
                                }
                            }
                            sqlcom.Parameters.Clear();
                            sqlcom.CommandText = "USP_TDS_EmployeeBulkDelete";
                            sqlcom.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                            // @DEDUCTEEID narrows the same procedure used for delete-all to a
                            // single deductee.
                            sqlcom.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = deducteeID;
                            sqlcom.ExecuteNonQuery();
                        }
                    }

                }
                // Commits only when every status update succeeded; otherwise all deletes run so
                // far are undone.
                if (status)
                    sqltran.Commit();
                else
                    sqltran.Rollback();
            }
            catch (Exception ex)
            {
                // Any exception from a procedure call returns false and undoes all work in the
                // transaction.
                status = false;
                sqltran.Rollback();
            }
            finally
            {
                // Runs whether the batch committed, rolled back or threw, so the connection never
                // outlives the call.
                if (strcon.State != ConnectionState.Closed)
                {
                    strcon.Close();
                }
                strcon.Dispose();
            }
            return status;

        }

        /// <summary>
        /// This function handles the deletion of nonemployee related data, in respective ids
        /// </summary>
        public override int NonEmployeeMasterBulkDelete(List<int> nonEmployees, int branchID, bool isDeleteAll, bool IsQuarterLocked, string lockedQuarters, Audit audit)
        {
            // Result codes are 0 when deletion ran and committed, and -2 when
            // USP_TDS_GetApprovedDeductions returned 1 or a delete-all status update failed. It is
            // -1 when a per-deductee status update failed or an exception was thrown. Any other
            // value from USP_TDS_GetApprovedDeductions is returned as it is, with nothing deleted.
            int status = 0;
            // Holds the comma-separated ids sent to the approved-deductions check.
            string strDeducteeIDs = string.Empty;

            SqlConnection strcon = (SqlConnection)DB.Connection;
            strcon.Open();
            SqlTransaction sqltran = strcon.BeginTransaction();
            try
            {
                SqlCommand sqlcom = new SqlCommand();
                sqlcom.CommandType = CommandType.StoredProcedure;
                sqlcom.Connection = strcon;
                sqlcom.Transaction = sqltran;
                sqlcom.CommandTimeout = 300;
                if (nonEmployees.Count > 0)
                {
                    // Each id is put in front, so the text ends up reversed with a trailing comma.
                    // For [4, 7], the loop builds "4," and then "7,4,".
                    foreach (int ID in nonEmployees)
                    {
                        int value;
                        value = ID;
                        strDeducteeIDs = value + "," + strDeducteeIDs;
                    }
                    // Cutting at the last comma drops the trailing one, giving "7,4". A single id
                    // 4 gives "4". This runs only for a non-empty list; an empty string has no
                    // comma, LastIndexOf would return -1, and Substring would throw.
                    strDeducteeIDs = strDeducteeIDs.Substring(0, strDeducteeIDs.LastIndexOf(','));
                }
                // The approved-deductions check runs only when auditing. Without an audit, status
                // stays 0 and deletion goes ahead directly.
                if (audit != null)
                {
                    sqlcom.Parameters.Clear();
                    sqlcom.CommandText = "USP_TDS_GetApprovedDeductions";
                    sqlcom.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                    // On delete-all the id list is not sent, so the check covers the whole branch.
                    if (!isDeleteAll)
                        sqlcom.Parameters.Add("@DEDUCTEEIDS", SqlDbType.VarChar).Value = strDeducteeIDs;

                    // Convert.ToInt32 turns a null scalar into 0, which lets deletion go ahead.
                    status = Convert.ToInt32(sqlcom.ExecuteScalar());
                    // A result of 1 becomes -2, which skips deletion and rolls back. Other nonzero
                    // results also skip deletion, but they are not negative, so the transaction
                    // still commits.
                    if (status == 1)
                        status = -2;
                }
                // Only a 0 from the check, or no check at all, reaches the deletes.
                if (status == 0)
                {
                    if (isDeleteAll)
                    {
                        if (audit != null)
                        {
                            // Passing false selects non-employees. As in the employee path, the
                            // branch-wide update happens only when audit.RecordID is 0.
                            if (UpdateDeducteeStatus(sqlcom, audit, branchID, false))
                            {
                                sqlcom.Parameters.Clear();
                                sqlcom.CommandText = "USP_TDS_NonEmployeeBulkDelete";

                                sqlcom.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                                // The quarter lock flag and locked-quarters text go to the
                                // procedure unchanged; this method does not read them.
                                sqlcom.Parameters.Add("@ISQUARTERLOCKED", SqlDbType.Bit).Value = IsQuarterLocked;
                                sqlcom.Parameters.Add("@LOCKEDQUARTERS", SqlDbType.VarChar).Value = lockedQuarters;
                                sqlcom.ExecuteNonQuery();
                            }
                            else
                            {
                                // A negative status makes the check below roll back.
                                status = -2;
                            }
                        }
                        else
                        {
                            sqlcom.Parameters.Clear();
                            sqlcom.CommandText = "USP_TDS_NonEmployeeBulkDelete";

                            sqlcom.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                            sqlcom.Parameters.Add("@ISQUARTERLOCKED", SqlDbType.Bit).Value = IsQuarterLocked;
                            sqlcom.Parameters.Add("@LOCKEDQUARTERS", SqlDbType.VarChar).Value = lockedQuarters;
                            sqlcom.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        // An empty list deletes nothing and commits with status 0.
                        if (nonEmployees.Count > 0)
                        {
                            sqlcom.Parameters.Clear();
                            foreach (int deducteeID in nonEmployees)
                            {
                                int temp;
                                temp = deducteeID;
                                if (audit != null)
                                {
                                    // Scopes the status update and audit to this one deductee. The
                                    // caller's Audit keeps the last id afterwards.
                                    audit.RecordID = temp;
                                    if (!UpdateDeducteeStatus(sqlcom, audit, branchID, false))
                                    {
                                        // -1 causes the rollback below, which undoes deletes
                                        // already done earlier in this loop.
                                        status = -1;
                                        break;
                                    }
                                }
                                // Clears the parameters the helper left on the shared command
                                // before the delete procedure is set up.
                                sqlcom.Parameters.Clear();
                                sqlcom.CommandText = "USP_TDS_NonEmployeeBulkDelete";

                                sqlcom.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                                sqlcom.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = temp;
                                sqlcom.Parameters.Add("@ISQUARTERLOCKED", SqlDbType.Bit).Value = IsQuarterLocked;
                                sqlcom.Parameters.Add("@LOCKEDQUARTERS", SqlDbType.VarChar).Value = lockedQuarters;
                                sqlcom.ExecuteNonQuery();
                            }

                        }
                    }
                }
                // Zero or positive commits, including a positive value from the approved check
                // where nothing was deleted.
                if (status >= 0)
                    sqltran.Commit();
                else
                    sqltran.Rollback();
            }
            catch (Exception ex)
            {
                // Any exception returns -1 after undoing all work in the transaction.
                status = -1;
                sqltran.Rollback();
            }
            finally
            {
                if (strcon.State != ConnectionState.Closed)
                {
                    strcon.Close();
                }
                strcon.Dispose();
            }
            return status;

        }

        /// <summary>
        /// This function marks the employee or non employee deductees as deleted and updates the status of their deductions
        /// </summary>
        public bool UpdateDeducteeStatus(SqlCommand cmd, Audit audit, int branchID, bool IsEmployee)
        {
            // Collects the deduction ids of one deductee so their audit rows can be written after
            // the reader is closed.
            List<int> deductionIds = new List<int>();
            bool status = true;
            int count = 0;
            try
            {
                // The caller's command and transaction are reused, so parameters left from earlier
                // calls must be cleared first.
                cmd.Parameters.Clear();
                cmd.CommandText = "USP_TDS_UpdateDeducteeStatus";
                // With RecordID 0, no @DEDUCTEEID is sent and the procedure works on every
                // deductee of the branch of the given kind. Any other value limits it to that one
                // deductee.
                if (audit.RecordID != 0)
                    cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", audit.RecordID));

                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cmd.Parameters.Add(new SqlParameter("@USERID", audit.UserID));
                cmd.Parameters.Add(new SqlParameter("@ISEMPLOYEE", IsEmployee));
                cmd.Parameters.Add(new SqlParameter("@AUDITTYPE", (int)AuditType.Deleted));
                cmd.Parameters.Add(new SqlParameter("@AUDITDATE", audit.AuditDate));
                cmd.Parameters.Add(new SqlParameter("@AUDITREMARKS", audit.AuditRemarks));

                // The scalar is read as a count. Zero, or a null result converted to 0, makes the
                // method return false without touching deductions.
                count = Convert.ToInt32(cmd.ExecuteScalar());

                status = count > 0;
                // The per-deductee path looks up that deductee's deductions and writes one audit
                // row for each of them.
                if (status && (audit.RecordID != 0))
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "USP_TDS_GetDeductionID";
                    cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", audit.RecordID));
                    // The reader must be closed before the same command runs anything else. So the
                    // ids are collected into a list first, and the audit writes happen only after
                    // Close.
                    var dr = cmd.ExecuteReader();
                    if (dr != null)
                    {
                        while (dr.Read())
                        {
                            deductionIds.Add(Convert.ToInt32(dr["DEDUCTIONID"]));
                        }
                    }
                    if (dr != null)
                    {
                        dr.Close();
                        dr.Dispose();
                    }

                    // A deductee with no deductions keeps status true.
                    if (deductionIds.Count > 0)
                    {
                        // Sets the shared Audit to Deleted before the list writer reads
                        // TransStatus and AuditType. These values stay on the caller's object
                        // after the method returns.
                        audit.AuditType = AuditType.Deleted;
                        audit.TransStatus  = (int)TransactionStatus.Deleted;
                        // The list writer stops at the first id whose audit write returns a
                        // non-positive value and reports false.
                        status = UpdateDeductionStatus(cmd, audit, deductionIds);

                    }
                }
                else if (status && (audit.RecordID == 0))
                {
                    // The branch-wide path marks the deductions Deleted with a Delete audit, as
                    // the per-deductee path does.
                    audit.AuditType = AuditType.Deleted;
                    audit.TransStatus = (int)TransactionStatus.Deleted;
                    // The branch-wide path updates every deduction of the branch's employees or
                    // non-employees in one procedure call instead of looping over ids.
                    status = UpdateAllDeductionStatus(cmd, audit, branchID, IsEmployee);
                }

            }
            catch (Exception ex)
            {
                // Exceptions are caught and reported as false, so the caller decides whether to
                // roll back.
                status = false;
            }
            return status;
        }

        /// <summary>
        /// This function updates the transaction status of all deductions of the branch's employees or non employees.
        /// </summary>
        private bool UpdateAllDeductionStatus(SqlCommand cmd, Audit audit, int branchID, bool IsEmployee)
        {
            bool status = true;
            try
            {
                // Sets the procedure before clearing parameters; both must be reset because the
                // command still carries the deductee-status parameters.
                cmd.CommandText = "USP_TDS_UpdateDeductionStatus";
                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("@USERID", audit.UserID));
                cmd.Parameters.Add(new SqlParameter("@TRANSSTATUS", audit.TransStatus));
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                // @FORMID carries 1 for employees and -1 otherwise; no form number from the caller
                // reaches this call.
                cmd.Parameters.Add(new SqlParameter("@FORMID", IsEmployee ? 1 : -1));
                cmd.Parameters.Add(new SqlParameter("@AUDITDATE", audit.AuditDate));
                cmd.Parameters.Add(new SqlParameter("@AUDITREMARKS", audit.AuditRemarks));
                cmd.Parameters.Add(new SqlParameter("@AUDITTYPE", (int)audit.AuditType));
                // True only when the procedure returns a positive value.
                status = Common.ConvertToInt(cmd.ExecuteScalar()) > 0;
            }
            catch (Exception ex)
            {
                // Any exception is reported as false and left for the caller's rollback.
                status = false;
            }
            return status;
        }

        /// <summary>
        /// This function handles the updation of deduction tables with the transaction status
        /// </summary>
        private bool UpdateDeductionStatus(SqlCommand cmd, Audit audit)
        {
            bool status = true;
            try
            {
                // Writes one audit row for the deduction in audit.RecordID, with the status in
                // audit.TransStatus. DeductionBulkDelete sets both fields before each call.
                cmd.CommandText = "USP_TDS_SaveDeductionAuditTrail";
                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("@USERID", audit.UserID));
                cmd.Parameters.Add(new SqlParameter("@TRANSSTATUS", audit.TransStatus));
                cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", audit.RecordID));
                cmd.Parameters.Add(new SqlParameter("@AUDITDATE", audit.AuditDate));
                cmd.Parameters.Add(new SqlParameter("@AUDITREMARKS", audit.AuditRemarks));
                cmd.Parameters.Add(new SqlParameter("@AUDITTYPE", (int)audit.AuditType));
                // True only when the procedure returns a positive value; the caller stops its loop
                // on false.
                status = Common.ConvertToInt(cmd.ExecuteScalar()) > 0;
            }
            catch (Exception ex)
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// This function handles the deletion of deduction related data, in respective ids
        /// </summary>
        public override bool DeductionBulkDelete(List<int> deductionIDs, int branchID, int formID, int quarter, bool isDeleteAll, bool IsChecker, Audit deductionAudit, int section)
        {
            // Stays true unless an audit write or a single delete fails; false rolls back every
            // deduction processed in this call.
            bool status = true;
            // Set only for a maker with an audit. For a checker it keeps its initial false, so
            // every deduction is marked Deleted and removed.
            bool addStatus = false;
            SqlConnection strcon = (SqlConnection)DB.Connection;
            strcon.Open();
            SqlTransaction sqltran = strcon.BeginTransaction();
            try
            {
                SqlCommand sqlcom = new SqlCommand();
                sqlcom.CommandType = CommandType.StoredProcedure;
                sqlcom.Connection = strcon;
                sqlcom.Transaction = sqltran;
                // Delete-all sends branch, form, quarter, checker flag and section to one
                // procedure call and ignores deductionIDs.
                if (isDeleteAll)
                {
                    sqlcom.Parameters.Clear();
                    sqlcom.CommandText = "USP_TDS_DeductionBulkDelete";
                    sqlcom.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                    sqlcom.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
                    sqlcom.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
                    // @ISAUDITTRIAL tells the procedure whether an audit applies. Without an
                    // audit, @USERID and @AUDITDATE are not sent at all.
                    sqlcom.Parameters.Add("@ISAUDITTRIAL", SqlDbType.Bit).Value = deductionAudit != null;

                    if (deductionAudit != null)
                    {
                        sqlcom.Parameters.Add("@USERID", SqlDbType.Int).Value = deductionAudit.UserID;
                        sqlcom.Parameters.Add("@AUDITDATE", SqlDbType.DateTime).Value = deductionAudit.AuditDate;
                    }

                    sqlcom.Parameters.Add("@ISCHECKER", SqlDbType.Bit).Value = IsChecker;
                    sqlcom.Parameters.Add("@SECTION", SqlDbType.Int).Value = section;
                    sqlcom.ExecuteNonQuery();
                }
                else
                {
                    // Each deduction is handled in turn on the shared command; the first failure
                    // breaks the loop.
                    foreach (int deductionID in deductionIDs)
                    {
                        // With an audit, each deduction first gets a status row and then may be
                        // deleted. For a maker, CheckDeductionStatus decides this per row. For
                        // example, if a maker deletes ids 10 and 11 and the check returns true for
                        // 10 and false for 11, then 10 is kept as ToBeDeleted and 11 is removed.
                        if (deductionAudit != null)
                        {
                            //if current user is maker
                            if (!IsChecker)
                                addStatus = CheckDeductionStatus(sqlcom, deductionID);

                            // A true result from CheckDeductionStatus keeps the row and marks it
                            // ToBeDeleted for a checker to approve.
                            if (!addStatus)
                                deductionAudit.TransStatus = (int)TransactionStatus.Deleted;
                            else
                                deductionAudit.TransStatus = (int)TransactionStatus.ToBeDeleted;

                            // The single-row audit writer reads the id from RecordID, so it is set
                            // before each call.
                            deductionAudit.RecordID = deductionID;

                            // Writing the audit row before DeleteDeduction keeps the status record
                            // and the delete in the same transaction.
                            if (!UpdateDeductionStatus(sqlcom, deductionAudit))
                            {
                                status = false;
                                break;
                            }

                            // Rows flagged ToBeDeleted are kept. Only rows marked Deleted are
                            // removed.
                            if (!addStatus)
                            {
                                // Reuses the delete-all procedure, narrowed by @DEDUCTIONID.
                                if (!DeleteDeduction(sqlcom, branchID, formID, quarter, deductionID))
                                {
                                    status = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Without an audit, every listed deduction is deleted with no status
                            // or audit row.
                            if (!DeleteDeduction(sqlcom, branchID, formID, quarter, deductionID))
                            {
                                status = false;
                                break;
                            }
                        }
                    }


                }
                // Commits only if every step succeeded.
                if (status)
                    sqltran.Commit();
                else
                    sqltran.Rollback();
            }
            catch (Exception ex)
            {
                status = false;
                sqltran.Rollback();
            }
            finally
            {
                if (strcon.State != ConnectionState.Closed)
                {
                    strcon.Close();
                }
                strcon.Dispose();
            }
            return status;

        }

        /// <summary>
        /// This function handles the deletion of challan related data, in respective ids
        /// </summary>
        public override int ChallanBulkDelete(List<int> challans, int branchID, int formID, int quarter, bool isDeleteAll, Audit challanAudit, int section)
        {
            // Returns 1 after a commit, -2 when the procedure returned a negative value and the
            // transaction was rolled back, and -1 on an exception.
            int status = -1;
            SqlConnection strcon = (SqlConnection)DB.Connection;
            strcon.Open();
            SqlTransaction sqltran = strcon.BeginTransaction();
            try
            {
                SqlCommand sqlcom = new SqlCommand();
                sqlcom.CommandType = CommandType.StoredProcedure;
                sqlcom.Connection = strcon;
                sqlcom.Transaction = sqltran;
                if (isDeleteAll)
                {
                    sqlcom.Parameters.Clear();
                    sqlcom.CommandText = "USP_TDS_ChallanBulkDelete";
                    sqlcom.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                    sqlcom.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
                    sqlcom.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
                    // Without an audit, @ISAUDITTRIAL, @USERID and @AUDITDATE are all left off.
                    if (challanAudit != null)
                    {
                        sqlcom.Parameters.Add("@ISAUDITTRIAL", SqlDbType.Bit).Value = true;
                        sqlcom.Parameters.Add("@USERID", SqlDbType.Int).Value = challanAudit.UserID;
                        sqlcom.Parameters.Add("@AUDITDATE", SqlDbType.DateTime).Value = challanAudit.AuditDate;
                    }
                    sqlcom.Parameters.Add("@SECTION", SqlDbType.Int).Value = section;
                    // A negative scalar means the procedure refused the delete. The rollback
                    // happens right here, and -2 keeps the commit below from running.
                    status = Common.ConvertToInt(sqlcom.ExecuteScalar());
                    if (status < 0)
                    {
                        sqltran.Rollback();
                        status = -2;
                    }
                }
                else
                {
                    // Each challan goes through the same procedure with @CHALLANID added. The
                    // first negative result rolls back all challans already deleted in this call
                    // and ends the loop.
                    foreach (int challanID in challans)
                    {
                        sqlcom.Parameters.Clear();
                        sqlcom.CommandText = "USP_TDS_ChallanBulkDelete";
                        sqlcom.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                        sqlcom.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
                        sqlcom.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
                        sqlcom.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = challanID;
                        if (challanAudit != null)
                        {
                            sqlcom.Parameters.Add("@ISAUDITTRIAL", SqlDbType.Bit).Value = true;
                            sqlcom.Parameters.Add("@USERID", SqlDbType.Int).Value = challanAudit.UserID;
                            sqlcom.Parameters.Add("@AUDITDATE", SqlDbType.DateTime).Value = challanAudit.AuditDate;
                        }
                        sqlcom.Parameters.Add("@SECTION", SqlDbType.Int).Value = section;
                        status = Common.ConvertToInt(sqlcom.ExecuteScalar());

                        if (status < 0)
                        {
                            sqltran.Rollback();
                            status = -2;
                            break;
                        }
                    }
                }
                // Any status other than -2 commits and is replaced by 1, so the procedure's own
                // non-negative values are never returned. An empty list runs nothing, commits and
                // still returns 1.
                if (status != -2)
                {
                    sqltran.Commit();
                    status = 1;
                }
            }
            catch
            {
                // An exception returns -1 after rolling back.
                status = -1;
                sqltran.Rollback();
            }
            finally
            {
                if (strcon.State != ConnectionState.Closed)
                {
                    strcon.Close();
                }
                strcon.Dispose();
            }
            return status;

        }

        /// <summary>
        /// This function handles the deletion of deductee salary related data, in respective ids
        /// </summary>
        public override bool SalaryBulkDelete(List<int> deductees, int branchID, bool isDeleteAll)
        {
            // Starts false and becomes true only after Commit; any exception rolls back and leaves
            // it false.
            bool status = false;
            SqlConnection strcon = (SqlConnection)DB.Connection;
            strcon.Open();
            SqlTransaction sqltran = strcon.BeginTransaction();
            try
            {
                SqlCommand sqlcom = new SqlCommand();
                sqlcom.CommandType = CommandType.StoredProcedure;
                sqlcom.Connection = strcon;
                sqlcom.Transaction = sqltran;
                // Delete-all sends only @BRANCHID; otherwise the same procedure is called once per
                // deductee with @DEDUCTEEID added.
                if (isDeleteAll)
                {
                    sqlcom.Parameters.Clear();
                    sqlcom.CommandText = "USP_TDS_SalaryDetailBulkDelete";
                    sqlcom.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                    sqlcom.ExecuteNonQuery();
                }
                else
                {
                    foreach (int deducteeID in deductees)
                    {
                        sqlcom.Parameters.Clear();

                        sqlcom.CommandText = "USP_TDS_SalaryDetailBulkDelete";
                        sqlcom.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                        sqlcom.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = deducteeID;
                        sqlcom.ExecuteNonQuery();
                    }
                }
                // No result is read from the procedure, so success means only that no call threw.
                sqltran.Commit();
                status = true;
            }
            catch
            {
                sqltran.Rollback();
            }
            finally
            {
                if (strcon.State != ConnectionState.Closed)
                {
                    strcon.Close();
                }
                strcon.Dispose();
            }
            return status;

        }

        /// <summary>
        /// This function handles the deletion of bank master data
        /// </summary>
        public override bool BankBulkDelete()
        {

            // Runs through DB.ExecuteNonQuery with no local connection or transaction and no
            // parameters. The method returns true whenever that call does not throw.
            SqlCommand sqlCmd = new SqlCommand();
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.CommandText = "USP_TDS_BankBulkDelete";
            DB.ExecuteNonQuery(sqlCmd);
            return true;
        }

        /// <summary>
        /// This function handles the deletion of deductor master data
        /// </summary>
        public override bool DeductorBulkDelete(int branchID)
        {

            // Same pattern as BankBulkDelete, scoped by @BRANCHID, and likewise returns true
            // whenever the call does not throw.
            SqlCommand sqlCmd = new SqlCommand();
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.CommandText = "USP_TDS_DeductorBulkDelete";
            SqlParameter sqlpara = new SqlParameter("@BRANCHID", branchID);
            sqlCmd.Parameters.Add(sqlpara);
            DB.ExecuteNonQuery(sqlCmd);
            return true;
        }

        /// <summary>
        /// This function handles the blocking of records
        /// </summary>
        public override bool BulkDeleteBlock(int branchID, int formID, int quarter)
        {
            int status = 0;

            SqlCommand sqlCmd = new SqlCommand();
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.CommandText = "USP_TDS_BulkDeleteBlock";
            sqlCmd.Parameters.AddWithValue("@BRANCHID", branchID);
            sqlCmd.Parameters.AddWithValue("@FORMID", formID);
            sqlCmd.Parameters.AddWithValue("@QUARTER", quarter);
            // Convert.ToInt32 maps a null scalar to 0, so a procedure that returns no row gives
            // false.
            status = Convert.ToInt32(DB.ExecuteScalar(sqlCmd));
            sqlCmd.Dispose();
            return status > 0;
        }

        /// <summary>
        /// Same pattern as BulkDeleteBlock but scoped only by branch: returns true when
        /// USP_TDS_BulkDeleteAutoBlock returns a positive number.
        /// </summary>
        public override bool BulkDeleteAutoBlock(int branchID)
        {
            int status = 0;

            SqlCommand sqlCmd = new SqlCommand();
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.CommandText = "USP_TDS_BulkDeleteAutoBlock";
            sqlCmd.Parameters.AddWithValue("@BRANCHID", branchID);
            status = Convert.ToInt32(DB.ExecuteScalar(sqlCmd));
            sqlCmd.Dispose();
            return status > 0;
        }

        /// <summary>
        /// This function handles the DELETION of deductions and its child records.
        /// </summary>
        public bool DeleteDeduction(SqlCommand cmd, int branchID, int formID, int quarter, int deductionID)
        {
            // Runs on the caller's command and transaction, so a false result relies on the caller
            // rolling back.
            bool status = true;
            try
            {
                cmd.Parameters.Clear();
                cmd.CommandText = "USP_TDS_DeductionBulkDelete";
                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
                cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
                cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = deductionID;

                // The scalar is converted but discarded; success means only that no exception was
                // thrown.
                Common.ConvertToInt(cmd.ExecuteScalar());
            }
            catch (Exception ex)
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Checks the status of the Deduction record.
        /// </summary>
        /// <returns>Returns true if the deduction is to be marked for pending deletion instead of being deleted</returns>
        public bool CheckDeductionStatus(SqlCommand cmd, int deductionID)
        {
            // Clears the parameters from the previous deduction's calls before asking for this
            // deduction's status.
            cmd.Parameters.Clear();
            cmd.CommandText = "USP_TDS_GetDeductionStatus";
            cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
            // Convert.ToBoolean turns a null scalar into false, which DeductionBulkDelete treats
            // as delete now. A bit 1 or any nonzero integer gives true, which marks the row
            // ToBeDeleted.
            return Convert.ToBoolean(cmd.ExecuteScalar());
        }

        /// <summary>
        /// Opens its own connection and transaction, hands them to the private list writer, and
        /// commits only when every id got a positive result.
        /// </summary>
        public override bool UpdateDeductionStatus(Audit deductionAudit, List<int> recordIDs)
        {
            bool status = true;

            SqlConnection strcon = (SqlConnection)DB.Connection;
            strcon.Open();
            SqlCommand sqlcom = new SqlCommand();
            SqlTransaction sqltran = strcon.BeginTransaction();
            sqlcom.Connection = strcon;
            sqlcom.Transaction = sqltran;
            sqlcom.CommandType = CommandType.StoredProcedure;
            try
            {
                // The private overload is picked because three arguments are passed, with the
                // command first.
                status = UpdateDeductionStatus(sqlcom, deductionAudit, recordIDs);
                if (status)
                    sqltran.Commit();
                else
                    sqltran.Rollback();
            }
            catch (Exception ex)
            {
                // An exception undoes every audit row written so far and returns false.
                sqltran.Rollback();
                status = false;
            }
            finally
            {
                if (strcon.State != ConnectionState.Closed)
                    strcon.Close();
            }

            return status;
        }

        /// <summary>
        /// Writes a deduction audit row for each id on the caller's command and transaction.
        /// </summary>
        private bool UpdateDeductionStatus(SqlCommand sqlcom, Audit deductionAudit, List<int> recordIDs)
        {
            // An empty list returns true with no call made. Otherwise the last write decides the
            // result, and the first non-positive result stops the loop.
            bool status = true;
            foreach (int id in recordIDs)
            {
                // CommandText and parameters are reset on each pass because the command is shared
                // with the caller.
                sqlcom.CommandText = "USP_TDS_SaveDeductionAuditTrail";
                sqlcom.Parameters.Clear();
                sqlcom.Parameters.Add(new SqlParameter("@USERID", deductionAudit.UserID));
                sqlcom.Parameters.Add(new SqlParameter("@TRANSSTATUS", deductionAudit.TransStatus));
                sqlcom.Parameters.Add(new SqlParameter("@DEDUCTIONID", id));
                sqlcom.Parameters.Add(new SqlParameter("@AUDITDATE", deductionAudit.AuditDate));
                sqlcom.Parameters.Add(new SqlParameter("@AUDITREMARKS", deductionAudit.AuditRemarks));
                sqlcom.Parameters.Add(new SqlParameter("@AUDITTYPE", (int)deductionAudit.AuditType));
                // Every id gets the same user, status, date, remarks and audit type from the one
                // Audit object.
                status = Common.ConvertToInt(sqlcom.ExecuteScalar()) > 0;
                if (!status)
                {
                    break;
                }
            }
            return status;
        }

    }
}
