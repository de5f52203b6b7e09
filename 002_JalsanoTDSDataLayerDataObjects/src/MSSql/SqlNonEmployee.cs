/*
 * Reads and writes non-employee deductee records and their certificate details in SQL Server,
 * always through stored procedures. Most read methods build a command, run it through the shared
 * DB helper as a reader, scalar or DataSet, and map rows either inline or through reader helpers
 * inherited from NonEmployeeDAO. SaveNonEmployeeDetail and DeleteNonEmployeeDetail instead open
 * their own connection and transaction and reuse one SqlCommand across several procedures.
 * UpdateDeducteeStatus runs on that same command, so its audit row commits or rolls back together
 * with the deductee changes.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using System.Data;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Sql Server implementation of <see cref="NonEmployeeDAO"/>.
    /// </summary>
    public class SqlNonEmployee : NonEmployeeDAO
    {
        /// <summary>
        /// Lists the non-employees of one branch. Row mapping is left to the inherited reader
        /// overload of the same name.
        /// </summary>
        public override List<NonEmployee> GetNonEmployees(int branchID)
        {
            List<NonEmployee> nonEmployeeCollection = null;

            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetNonEmployee";

            SqlParameter spBranchId = new SqlParameter("@BranchID", branchID);
            cmd.Parameters.Add(spBranchId);

            // The reader comes from DB.GetDataReader and is mapped before it is closed, so the
            // mapping helper must consume it fully; the null check guards only the cleanup, not
            // the mapping call.
            DbDataReader reader = DB.GetDataReader(cmd);
            nonEmployeeCollection = GetNonEmployees(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return nonEmployeeCollection;
        }

        /// <summary>
        /// Returns up to recordCount suggestion strings that match prefixText for a branch,
        /// filtered by the ISAPPLICABLE flag. The strings are produced by the inherited
        /// GetNonEmployeesDetailAutoComplete helper.
        /// </summary>
        public override List<string> GetAutoCompleteNonEmployees(int branchID, int ISAPPLICABLE, string prefixText, int recordCount)
        {
            List<string> nonEmployeeCollection = null;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetAllNonEmpAutoComplete";

            cmd.Parameters.Add(new SqlParameter("@BranchID", branchID));
            cmd.Parameters.Add(new SqlParameter("@ISAPPLICABLE", ISAPPLICABLE));
            cmd.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
            cmd.Parameters.Add(new SqlParameter("@RECORDCOUNT", recordCount));

            DbDataReader reader = DB.GetDataReader(cmd);
            nonEmployeeCollection = GetNonEmployeesDetailAutoComplete(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return nonEmployeeCollection;
        }

        /// <summary>
        /// Same four parameters as GetAutoCompleteNonEmployees, but it calls a different procedure
        /// and a different inherited mapping helper, so the two suggestion lists can differ in
        /// content and format.
        /// </summary>
        public override List<string> GetAutoCompleteNonEmployeesforReportPayement(int branchID, int ISAPPLICABLE, string prefixText, int recordCount)
        {
            List<string> nonEmployeeCollection = null;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetNonEmpAutoComplete";

            cmd.Parameters.Add(new SqlParameter("@BranchID", branchID));
            cmd.Parameters.Add(new SqlParameter("@ISAPPLICABLE", ISAPPLICABLE));
            cmd.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
            cmd.Parameters.Add(new SqlParameter("@RECORDCOUNT", recordCount));

            DbDataReader reader = DB.GetDataReader(cmd);
            nonEmployeeCollection = GetAutoCompleteNonEmployeesforReportPayement(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return nonEmployeeCollection;
        }

        /// <summary>
        /// Loads one non-employee by deductee ID. It returns null when the reader is null or the
        /// procedure returns no rows.
        /// </summary>
        public override NonEmployee GetNonEmployeeDetail(int deducteeID)
        {
            NonEmployee nonEmployee = null;

            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetNonEmployeeByDeducteeID";

            SqlParameter spBranchId = new SqlParameter("@DeducteeID", deducteeID);
            cmd.Parameters.Add(spBranchId);

            DbDataReader reader = DB.GetDataReader(cmd);
            // Only the first row is read; any further rows are ignored.
            if (reader != null)
                if (reader.Read())
                    nonEmployee = this.GetNonEmployeeDetailFromReader(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return nonEmployee;
        }       

        /// <summary>
        /// Saves a deductee and its non-employee details in one transaction. The first procedure
        /// returns a deductee ID in status, which then keys the non-employee row, the certificate
        /// rows and the audit record. The flags only decide which extra parameters are sent. The
        /// returned object carries a code in DeducteeID, plus the output name and serial number
        /// when isIB is set.
        /// </summary>
        public override NonEmployee SaveNonEmployeeDetail(NonEmployee nonEmployeeDetail, bool isDeducteeAnEmployee, bool isIB, bool isSB, bool isOBC,bool isCB)
        {
            // status holds the deductee ID returned by the first procedure (zero or less means
            // failure). result holds the row count of the second procedure, or -5 when the audit
            // update fails.
            int status = 0;
            int result = 0;
            // A new object is returned rather than the input, so the caller only sees the fields
            // set below.
            NonEmployee _nonEmployee = new NonEmployee();
            // The connection from DB.Connection is opened here and closed and disposed in the
            // finally block, so it must arrive closed and must not be used by the caller
            // afterwards.
            SqlConnection cnn = DB.Connection as SqlConnection;
            cnn.Open();
            SqlTransaction transaction = cnn.BeginTransaction(); //Start transaction
            try
            {

            // One command is bound to the connection and transaction and reused for every
            // procedure in this method. Each reuse clears the parameters first, so values from an
            // earlier call are never sent again.
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = cnn;
            cmd.Transaction = transaction;

            cmd.Parameters.Clear();
            cmd.CommandText = "USP_TDS_SaveDeducteeDetail";
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", nonEmployeeDetail.BranchID));
            cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", nonEmployeeDetail.DeducteeID));
            cmd.Parameters.Add(new SqlParameter("@ISDEDUCTEEANEMPLOYEE", isDeducteeAnEmployee));
            // Salutation is sent as its underlying int value.
            cmd.Parameters.Add(new SqlParameter("@SALUTATION", (int)nonEmployeeDetail.Salutation));
            cmd.Parameters.Add(new SqlParameter("@NAME", nonEmployeeDetail.DeducteeName));
            cmd.Parameters.Add(new SqlParameter("@PAN", nonEmployeeDetail.PAN));
            cmd.Parameters.Add(new SqlParameter("@PANREFERENCE", nonEmployeeDetail.PANReference));
            cmd.Parameters.Add(new SqlParameter("@ADDRESS1", nonEmployeeDetail.Address1));
            cmd.Parameters.Add(new SqlParameter("@ADDRESS2", nonEmployeeDetail.Address2));
            cmd.Parameters.Add(new SqlParameter("@ADDRESS3", nonEmployeeDetail.Address3));
            cmd.Parameters.Add(new SqlParameter("@ADDRESS4", nonEmployeeDetail.Address4));
            cmd.Parameters.Add(new SqlParameter("@ADDRESS5", nonEmployeeDetail.Address5));
            cmd.Parameters.Add(new SqlParameter("@STATEID", nonEmployeeDetail.StateID));
            cmd.Parameters.Add(new SqlParameter("@PINCODE", nonEmployeeDetail.PinCode));
            cmd.Parameters.Add(new SqlParameter("@PHONENO", nonEmployeeDetail.PhoneNumber));
            cmd.Parameters.Add(new SqlParameter("@EMAILADDRESS", nonEmployeeDetail.EmailAddress));
            cmd.Parameters.Add(new SqlParameter("@REFERENCENO", nonEmployeeDetail.ReferenceNumber));
            cmd.Parameters.Add(new SqlParameter("@PANSTATUS", nonEmployeeDetail.PanStatus));
            cmd.Parameters.Add(new SqlParameter("@ISOBC", isOBC));
            // Only when isIB is set are the entry branch and date sent and the two output
            // parameters declared. Their values are read back after execution, further down.
            if (isIB)
            {
                cmd.Parameters.Add(new SqlParameter("@ENTRYBRANCHID", nonEmployeeDetail.EntryBranchID));
                cmd.Parameters.Add(new SqlParameter("@ENTRYDATE", nonEmployeeDetail.EntryDate));
                cmd.Parameters.Add(new SqlParameter("@ISPANEXIXTS", isIB));
                cmd.Parameters.Add(new SqlParameter("@OUTSRNO", SqlDbType.BigInt));
                cmd.Parameters["@OUTSRNO"].Direction = ParameterDirection.Output;
                cmd.Parameters.Add(new SqlParameter("@OUTNAME", ""));
                cmd.Parameters["@OUTNAME"].Direction = ParameterDirection.Output;
                // Sizes are set on the output parameters so SQL Server has a buffer length to
                // return into; @OUTNAME can hold up to 75 characters.
                cmd.Parameters["@OUTNAME"].Size = 75;
                cmd.Parameters["@OUTSRNO"].Size = 20;

            }

            // @ISSB is sent only when true, so when it is false the procedure falls back to its
            // own default for that parameter.
            if (isSB)
                cmd.Parameters.Add(new SqlParameter("@ISSB", isSB));

            cmd.Parameters.Add(new SqlParameter("@MOBILENO", nonEmployeeDetail.MobileNo));

            // ExecuteScalar takes the first column of the first row as the deductee ID.
            // Common.ConvertToInt turns the object into an int before the status check.
            status = Common.ConvertToInt(cmd.ExecuteScalar());
            if (isIB)
            {
                // Output parameter values are only filled in after execution, which is why they
                // are read here and not where they are declared.
                _nonEmployee.DeducteeName = cmd.Parameters["@OUTNAME"].Value.ToString();
                _nonEmployee.NonEmployeeID = Common.ConvertToInt(cmd.Parameters["@OUTSRNO"].Value);

            }

            // For example, status 42 saves the non-employee row with DEDUCTEEID 42. A status of 0
            // or -1 skips everything below and rolls back.
            if (status > 0) //if data saved in Deductee table save these detail
            {
                cmd.Parameters.Clear();
                cmd.CommandText = "USP_TDS_SaveNonEmployeeDetail";
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", nonEmployeeDetail.BranchID));
                cmd.Parameters.Add(new SqlParameter("@NONEMPLOYEEID", nonEmployeeDetail.NonEmployeeID));
                // The ID from the first procedure is used here, not nonEmployeeDetail.DeducteeID,
                // so a newly created deductee is linked correctly.
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", status));
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEECODE", nonEmployeeDetail.DeducteeCode));
                cmd.Parameters.Add(new SqlParameter("@ISAPPLICABLE26", nonEmployeeDetail.IsApplicable26));
                cmd.Parameters.Add(new SqlParameter("@ISAPPLICABLE27", nonEmployeeDetail.IsApplicable27));
                cmd.Parameters.Add(new SqlParameter("@ISAPPLICABLE27E", nonEmployeeDetail.IsApplicable27E));
                cmd.Parameters.Add(new SqlParameter("@ISTRANSPORTER", nonEmployeeDetail.IsTransporter));
                cmd.Parameters.Add(new SqlParameter("@REFERENCENO", nonEmployeeDetail.ReferenceNumber));
                cmd.Parameters.Add(new SqlParameter("@MOBILENO", nonEmployeeDetail.MobileNo));
                // isIB is checked before isSB, so when both are true only the isIB parameter set
                // is sent.
                if (isIB)
                {
                    // When isCB is set, the bank, status, tax registration and GSTIN fields are
                    // left out, even though isIB is true.
                    if (!isCB)
                    {
                        cmd.Parameters.Add(new SqlParameter("@ACCOUNTNUMBER", nonEmployeeDetail.BenificiaryAccNo));
                        cmd.Parameters.Add(new SqlParameter("@IFSCCODE", nonEmployeeDetail.IFSCCode));
                        cmd.Parameters.Add(new SqlParameter("@MAKETDSFROMFIRSTPAY", nonEmployeeDetail.MakeTDSFromFirstPay));
                        // Status is sent as a short, which matches a smallint-sized procedure
                        // parameter.
                        cmd.Parameters.Add(new SqlParameter("@STATUS", (short)nonEmployeeDetail.Status));
                        cmd.Parameters.Add(new SqlParameter("@BANKNAME", nonEmployeeDetail.BankName));
                        cmd.Parameters.Add(new SqlParameter("@BRANCHNAME", nonEmployeeDetail.BranchName));
                        cmd.Parameters.Add(new SqlParameter("@STREGNO", nonEmployeeDetail.STRegNo));
                        cmd.Parameters.Add(new SqlParameter("@GSTIN", nonEmployeeDetail.GSTIN));
                    }
                    // A flat tax rate and limit are sent only when there is no certificate list.
                    // With certificates, rates are saved per certificate further down.
                    if (nonEmployeeDetail.CertDetail == null)
                    {
                        cmd.Parameters.Add(new SqlParameter("@CONTAXRATE", nonEmployeeDetail.TaxRate));
                        cmd.Parameters.Add(new SqlParameter("@CONLIMIT", nonEmployeeDetail.TaxRateLimit));
                    }
                }
                else if (isSB)
                {
                    cmd.Parameters.Add(new SqlParameter("@ACCOUNTNUMBER", nonEmployeeDetail.BenificiaryAccNo));
                    cmd.Parameters.Add(new SqlParameter("@IFSCCODE", nonEmployeeDetail.IFSCCode));
                    cmd.Parameters.Add(new SqlParameter("@MAKETDSFROMFIRSTPAY", nonEmployeeDetail.MakeTDSFromFirstPay));
                    cmd.Parameters.Add(new SqlParameter("@FAX", nonEmployeeDetail.FAX));
                    cmd.Parameters.Add(new SqlParameter("@PERSONDESIGNATION", nonEmployeeDetail.PersonDesignation));
                    cmd.Parameters.Add(new SqlParameter("@CONTACTPERSONNAME", nonEmployeeDetail.ContactPersonName));
                }
                // result is the number of rows affected. Any value of 0 or less is treated as
                // failure and rolled back.
                result = cmd.ExecuteNonQuery();

                if (result > 0)
                {
                    // When an audit is supplied, only the audit update follows and the certificate
                    // list is not saved on this path.
                    if (nonEmployeeDetail.DeducteeAudit != null)
                    {
                        // The audit record is pointed at the deductee ID from the first procedure
                        // before it is written.
                        nonEmployeeDetail.DeducteeAudit.RecordID = status;

                        bool success = UpdateDeducteeStatus(cmd, nonEmployeeDetail.DeducteeAudit);

                        if (success)
                            transaction.Commit();
                        else
                        {
                            // -5 is what the caller sees in DeducteeID when the audit update fails
                            // after both saves succeeded.
                            result = -5;
                            transaction.Rollback();
                        }
                    }
                    else
                    {
                        if (nonEmployeeDetail.CertDetail != null)
                        {
                            // Each certificate is saved with the shared command, all inside the
                            // same transaction. An exception in any of them stops the loop before
                            // Commit is reached.
                            foreach (CertDetails certDetail in nonEmployeeDetail.CertDetail)
                            {
                                cmd.Parameters.Clear();
                                cmd.CommandText = "USP_TDS_SaveCertDetail";
                                cmd.Parameters.Add(new SqlParameter("@CERTDETAILID", certDetail.CertDetailID));
                                cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", status));
                                cmd.Parameters.Add(new SqlParameter("@SECTIONID", certDetail.SectionID));
                                cmd.Parameters.Add(new SqlParameter("@CERTNO", certDetail.CertNo));
                                cmd.Parameters.Add(new SqlParameter("@RATE", certDetail.tdsRate));
                                cmd.Parameters.Add(new SqlParameter("@CERTLIMIT", certDetail.CertLimit));

                                // Common.DefaultDate marks an unset date, so it is sent as a null
                                // value rather than as that placeholder date; the same applies to
                                // ValidTo.
                                if (certDetail.ValidFrom == Common.DefaultDate)
                                    cmd.Parameters.Add(new SqlParameter("@VALIDFROM", null));
                                else
                                    cmd.Parameters.Add(new SqlParameter("@VALIDFROM", certDetail.ValidFrom));

                                if (certDetail.ValidTo == Common.DefaultDate)
                                    cmd.Parameters.Add(new SqlParameter("@VALIDTO", null));
                                else
                                    cmd.Parameters.Add(new SqlParameter("@VALIDTO", certDetail.ValidTo));
                                cmd.ExecuteNonQuery();
                            }
                        }
                        // Commit happens only after every certificate is saved, so the deductee,
                        // non-employee and certificate rows become visible together.
                        transaction.Commit();
                    }
                }
                else
                    transaction.Rollback();

                // On this path DeducteeID holds the row count or -5, not the deductee ID. For
                // example, one updated row returns 1, and a failed second save returns 0.
                _nonEmployee.DeducteeID = result;
                
            }
            else
            {
                transaction.Rollback(); //rollback transaction
                // The failure status from the first procedure is passed back unchanged.
                _nonEmployee.DeducteeID = status;
                
            }
            }
            finally
            {
            // The transaction and connection are released on every path. An exception from any
            // call in the try block still reaches the caller after this cleanup.
            transaction.Dispose();
            if (!(cnn.State == ConnectionState.Closed))
            {
                cnn.Close();
            }
            cnn.Dispose();
            }
            return _nonEmployee;
        }

        /// <summary>
        /// Writes an audit entry for a deductee, using the caller's command so it joins the
        /// caller's connection and transaction. The command must already be bound to both. The
        /// method returns true only when the procedure's scalar result is greater than zero.
        /// </summary>
        public bool UpdateDeducteeStatus(SqlCommand cmd, Audit audit)
        {
            bool success = true;

            try
            {
                // Clearing removes the caller's previous parameters before this procedure's set is
                // added; the caller must also re-set the command text before reusing the command.
                cmd.Parameters.Clear();
                cmd.CommandText = "USP_TDS_UpdateDeducteeStatus";
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", audit.RecordID));
                cmd.Parameters.Add(new SqlParameter("@USERID", audit.UserID));
                // @ISEMPLOYEE is always false, so every audit entry written here is recorded
                // against a non-employee.
                cmd.Parameters.Add(new SqlParameter("@ISEMPLOYEE", false));
                cmd.Parameters.Add(new SqlParameter("@AUDITTYPE", (int)audit.AuditType));
                cmd.Parameters.Add(new SqlParameter("@AUDITDATE", audit.AuditDate));
                cmd.Parameters.Add(new SqlParameter("@AUDITREMARKS", audit.AuditRemarks));

                // Convert.ToInt32 is used here rather than Common.ConvertToInt, so a result that
                // cannot be converted throws and is turned into false by the catch below.
                success = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
            catch (Exception)
            {
                // Any exception, including a database error, becomes false, so callers only see a
                // success flag and must roll back themselves.
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Counts the non-employees of a branch that match the name, PAN and reference filters,
        /// using the same filters as the paged GetNonEmployees overload.
        /// </summary>
        public override int GetNonEmployeesCount(int branchID, string name, string pan, string referenceNo)
        {
            int count = 0;

            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetNonEmployeeCount";
            SqlParameter[] par ={
                                    new SqlParameter("@BranchID", branchID),
                                    new SqlParameter("@NAME",name),
                                    new SqlParameter("@PAN",pan),
                                    new SqlParameter("@REFERENCENO",referenceNo)
                                };
            cmd.Parameters.AddRange(par);
            count = Convert.ToInt32(DB.ExecuteScalar(cmd));
            cmd.Dispose();

            return count;
        }

        /// <summary>
        /// Deletes a non-employee and its deductee record in one transaction, after an optional
        /// audit update. It returns 1 on success, -1 when the non-employee delete reports nothing
        /// done, and -2 when the audit update fails or any exception is thrown.
        /// </summary>
        public override int DeleteNonEmployeeDetail(int deducteeID, Audit audit)
        {
            int result = -2;
            SqlConnection cnn = DB.Connection as SqlConnection;
            cnn.Open();
            SqlTransaction transaction = cnn.BeginTransaction();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = cnn;
            cmd.Transaction = transaction;

            try
            {
                // The audit entry is written before the delete, using audit.RecordID rather than
                // deducteeID, so the caller must set RecordID.
                if (audit != null)
                {
                    bool isSuccess = UpdateDeducteeStatus(cmd, audit);
                    if (!isSuccess)
                    {
                        transaction.Rollback();
                        // Returning from inside the try still runs the finally block, so the
                        // connection is closed on this path too.
                        return -2;
                    }
                }

                cmd.Parameters.Clear();
                cmd.CommandText = "USP_TDS_DeleteNonEmployee";
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
                // Only a positive scalar from the non-employee delete lets the deductee delete
                // run.
                result = Common.ConvertToInt(cmd.ExecuteScalar());
                if (result > 0)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "USP_TDS_DeleteDeducteeDetail";
                    cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
                    // The row count of the deductee delete is not checked; only an exception would
                    // stop the commit.
                    cmd.ExecuteNonQuery();
                    transaction.Commit();
                    return 1;
                }
                else
                {
                    transaction.Rollback();
                    return -1;
                }
            }
            catch (Exception)
            {
                // The rollback runs on the same transaction the failed command used, so the audit
                // and delete changes are undone together.
                transaction.Rollback();
                return -2;
            }
            finally
            {
                // Unlike SaveNonEmployeeDetail, the transaction itself is not disposed here; only
                // the connection is closed and disposed.
                if (!(cnn.State == ConnectionState.Closed))
                {
                    cnn.Close();
                }
                cnn.Dispose();
            }            
        }

        /// <summary>
        /// Returns the PANREFERENCE column of the first row for a branch and employee flag. It
        /// returns an empty string when there is no reader or no row; Convert.ToString also turns a
        /// database null into an empty string.
        /// </summary>
        public override string GetMaxPanReference(int branchID, bool isEmployee)
        {
            string panReference = "";

            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetPanMaxReferenceNumber";
            SqlParameter[] par={
                                  new SqlParameter("@branchid",branchID),
                                  new SqlParameter("@ISEMPLOYEE",isEmployee)
                              };
            cmd.Parameters.AddRange(par);

            DbDataReader reader = DB.GetDataReader(cmd);
            if (reader != null)
            {
                if (reader.Read())
                    panReference = Convert.ToString(reader["PANREFERENCE"]);
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return panReference;
        }

        /// <summary>
        /// Same shape and empty-string fallback as GetMaxPanReference, but it calls the CB-specific
        /// procedure.
        /// </summary>
        public override string GetMaxPanReferenceForCB(int branchID, bool isEmployee)
        {
            string panReference = "";

            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GETPANMAXREFERENCENUMBERFORCB";
            SqlParameter[] par={
                                  new SqlParameter("@branchid",branchID),
                                  new SqlParameter("@ISEMPLOYEE",isEmployee)
                              };
            cmd.Parameters.AddRange(par);

            DbDataReader reader = DB.GetDataReader(cmd);
            if (reader != null)
            {
                if (reader.Read())
                    panReference = Convert.ToString(reader["PANREFERENCE"]);
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return panReference;
        }

        /// <summary>
        /// Returns one page of the filtered non-employee list, starting at startRow with pageSize
        /// rows. It pairs with the four-argument GetNonEmployeesCount for the total.
        /// </summary>
        public override List<NonEmployee> GetNonEmployees(int startRow, int pageSize, int branchID, string name, string pan, string referenceNo)
        {
            List<NonEmployee> nonEmployeeCollection = null;

            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetNonEmployeesPaged";

            SqlParameter[] par ={
                                    new SqlParameter("@StartRow",startRow),
                                    new SqlParameter("@PageSize",pageSize),
                                    new SqlParameter("@BranchID", branchID),
                                    new SqlParameter("@NAME",name),
                                    new SqlParameter("@PAN",pan),
                                    new SqlParameter("@REFERENCENO",referenceNo)
                                };
            cmd.Parameters.AddRange(par);

            DbDataReader reader = DB.GetDataReader(cmd);
            nonEmployeeCollection = GetNonEmployees(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return nonEmployeeCollection;
        }

        /// <summary>
        /// Returns one page of non-employees for bulk deletion, filtered by the lockedQuarters
        /// string and the IsQuarterLocked flag. This overload pages by page index rather than by
        /// start row, and it maps rows with a different inherited helper.
        /// </summary>
        public override List<NonEmployee> GetNonEmployees(int pageIndex, int pageSize, int branchID, string lockedQuarters, bool IsQuarterLocked)
        {
            List<NonEmployee> nonEmployeeCollection = null;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetNonEmployeesForBulkDelete";

            cmd.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
            cmd.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@LOCKEDQUARTERS", lockedQuarters));
            cmd.Parameters.Add(new SqlParameter("@ISQUARTERLOCKED",  IsQuarterLocked));

            DbDataReader reader = DB.GetDataReader(cmd);
            nonEmployeeCollection = GetNonEmployeeCollectionBulkDelete(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return nonEmployeeCollection;
        }

        /// <summary>
        /// Total count that matches the bulk-delete paging overload, with the same branch and
        /// quarter filters.
        /// </summary>
        public override int GetNonEmployeesCount(int branchID, string lockedQuarters, bool IsQuarterLocked)
        {
            int count = 0;

            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetNonEmployeesCountForBulkDelete";

            cmd.Parameters.Add(new SqlParameter("@BranchID", branchID));
            cmd.Parameters.Add(new SqlParameter("@LOCKEDQUARTERS", lockedQuarters));
            cmd.Parameters.Add(new SqlParameter("@ISQUARTERLOCKED", IsQuarterLocked));

            count = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();

            return count;
        }

        /// <summary>
        /// Returns the procedure's scalar for a branch code as an int.
        /// </summary>
        public override int GetMaxSerialNo(string branchCode)
        {
            DbCommand Cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetMaxSerialNo",
                CommandType = CommandType.StoredProcedure
            };
            Cmd.Parameters.Add(new SqlParameter("@BRANCHCODE", branchCode));
            int maxSerialNo = Convert.ToInt32(DB.ExecuteScalar(Cmd));
            return maxSerialNo;
        }

        /// <summary>
        /// Returns the first table of the DataSet built for the branch codes and deductee flag.
        /// Tables[0] requires the procedure to return at least one result set.
        /// </summary>
        public override DataTable GetDeducteeIDBasedonReference(string branchCodes, bool isDeductee)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetDeducteeIDBasedonReference"))
            {
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                cmd.Parameters.Add(new SqlParameter("@ISDEDUCTEE", isDeductee));
                // CommandType is set after the parameters and before execution; only its value at
                // execution time matters.
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = DB.GetDataSet(cmd);
                return ds.Tables[0];
            }
        }
        /// <summary>
        /// Same as GetDeducteeIDBasedonReference, narrowed by a reference number.
        /// </summary>
        public override DataTable GetDeducteeIDBasedonReferenceAndBranch(string branchCodes, string referenceNo, bool isDeductee)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetDeducteeIDBasedonReferenceAndBranch"))
            {
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                cmd.Parameters.Add(new SqlParameter("@REFERENCENO", referenceNo));
                cmd.Parameters.Add(new SqlParameter("@ISDEDUCTEE", isDeductee));
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = DB.GetDataSet(cmd);
                return ds.Tables[0];
            }
        }

        /// <summary>
        /// Returns up to count bank-name suggestions that start from prefixText, mapped by the
        /// inherited reader overload.
        /// </summary>
        public override List<string> GetBankNamesAutoComplete(string prefixText, int count)
        {
            List<string> BankNamesCollection = null;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetBankNamesAutoComplete";

            cmd.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
            cmd.Parameters.Add(new SqlParameter("@RECORDCOUNT", count));

            DbDataReader reader = DB.GetDataReader(cmd);
            BankNamesCollection = GetBankNamesAutoComplete(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return BankNamesCollection;
        }

        /// <summary>
        /// Builds lightweight NonEmployee objects that carry only DeducteeID and SerialNumber. An
        /// empty list, never null, is returned when there is no reader or no rows.
        /// </summary>
        public override List<NonEmployee> GetDeducteeSerialNo(int branchID, bool IsEmployee)
        {
            List<NonEmployee> nonEmployee = new List<NonEmployee>();
            DbCommand Cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetDeducteeSerialNo",
                CommandType = CommandType.StoredProcedure
            };
            Cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            Cmd.Parameters.Add(new SqlParameter("@ISEMPLOYEE", IsEmployee));
            DbDataReader reader = DB.GetDataReader(Cmd);
            if (reader != null)
            {
                while (reader.Read())
                {
                    // Convert.ToInt32 throws on a database null, so both columns must be non-null
                    // in every row.
                    nonEmployee.Add(new NonEmployee()
                    {

                        DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]),
                        SerialNumber = Convert.ToInt32(reader["SERIALNO"])
                    });
                }
            }
            if (reader != null)
                reader.Close();
            return nonEmployee;
        }


        /// <summary>
        /// Returns deductee suggestions for a branch and prefix. The using block disposes the
        /// command on return, after the reader has been mapped and closed.
        /// </summary>
        public override List<string> GetDeducteesForPOAutoComplete(int branchID, string prefixText, int count)
        {
            List<string> deducteeList = new List<string>();
            using (DbCommand cmd = new SqlCommand())
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "USP_TDS_GetDeducteesForPOAutoComplete";

                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cmd.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
                cmd.Parameters.Add(new SqlParameter("@RECORDCOUNT", count));
                DbDataReader reader =DB.GetDataReader(cmd);
                deducteeList = GetDeducteesForPOAutoComplete(reader);
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                return deducteeList;
            }
        }

        //NAME AND DEDUCTEEID
        public override List<NonEmployee> GetAllNonemployee(int branchID,int formID)
        {
            // Each item carries only DeducteeID and DeducteeName; a null NAME becomes an empty
            // string through Convert.ToString.
            List<NonEmployee> NonEmployeeList = new List<NonEmployee>();
            DbCommand Cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetAllNonemployee"               
            };
            Cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            Cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            DbDataReader reader = DB.GetDataReader(Cmd);
            if (reader != null)
            {
                while (reader.Read())
                {
                    NonEmployeeList.Add(new NonEmployee
                    {
                        DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]),
                        DeducteeName = Convert.ToString(reader["NAME"])
                    });
                }
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            return NonEmployeeList;
        }

        /// <summary>
        /// Form 16A variant of GetDeducteeIDBasedonReference; it returns the first table of its own
        /// procedure.
        /// </summary>
        public override DataTable GetDeducteeIDBasedonReferenceForForm16A(string branchCodes, bool isDeductee)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetDeducteeIDBasedonReferenceForForm16A"))
            {
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                cmd.Parameters.Add(new SqlParameter("@ISDEDUCTEE", isDeductee));
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = DB.GetDataSet(cmd);
                return ds.Tables[0];
            }
        }

        /// <summary>
        /// Looks up deductee IDs by name and PAN for the given branch codes and returns the first
        /// result table.
        /// </summary>
        public override DataTable GetDeducteeIDBasedonNamePan(string branchCodes, bool isDeductee)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetDeducteeIDBasedonNamePan"))
            {
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                cmd.Parameters.Add(new SqlParameter("@ISDEDUCTEE", isDeductee));
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = DB.GetDataSet(cmd);
                return ds.Tables[0];
            }
        }

        /// <summary>
        /// Same parameters as GetDeducteeIDBasedonNamePan, but it calls
        /// USP_TDS_GETEMPLOYEEDEDUCTEEIDBASEDONNAMEPAN.
        /// </summary>
        public override DataTable GetDeducteeIDBasedonNamePanF005(string branchCodes, bool isDeductee)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GETEMPLOYEEDEDUCTEEIDBASEDONNAMEPAN"))
            {
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                cmd.Parameters.Add(new SqlParameter("@ISDEDUCTEE", isDeductee));
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = DB.GetDataSet(cmd);
                return ds.Tables[0];
            }
        }

        /// <summary>
        /// Name-and-PAN lookup narrowed by a reference number; it returns the first result table.
        /// </summary>
        public override DataTable GetDeducteeIDBasedonNamePanAndbranch(string branchCodes, string referenceNo, bool isDeductee)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetDeducteeIDBasedonNamePanAndbranch"))
            {
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                cmd.Parameters.Add(new SqlParameter("@REFERENCENO", referenceNo));
                cmd.Parameters.Add(new SqlParameter("@ISDEDUCTEE", isDeductee));
                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = DB.GetDataSet(cmd);
                return ds.Tables[0];
            }
        }

        /// <summary>
        /// Loads every certificate of a deductee into a list, which is empty when there is no
        /// reader or no rows.
        /// </summary>
        public override List<CertDetails> GetDeducteeCertDetails(int deducteeID)
        {
            List<CertDetails> certDetails = new List<CertDetails>();
            DbCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetCertDetail",
                CommandType = CommandType.StoredProcedure
            };
            cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));

            DbDataReader reader = DB.GetDataReader(cmd);
            if (reader != null)
            {
                while (reader.Read())
                {
                    // The Common conversion helpers are used for every column here, unlike the
                    // inline mapping in GetDeducteeSerialNo.
                    certDetails.Add(new CertDetails()
                    {
                        CertDetailID = Common.ConvertToInt(reader["CERTDETAILID"]),
                        CertNo = Common.ConvertToString(reader["CERTNO"]),
                        CertLimit = Common.ConvertToDouble(reader["CERTLIMIT"]),
                        tdsRate = Common.ConvertToDouble(reader["RATE"]),
                        ValidFrom = Common.ConvertToDateTime(reader["VALIDFROM"]),
                        ValidTo = Common.ConvertToDateTime(reader["VALIDTO"]),
                        SectionName = Common.ConvertToString(reader["SECTIONNAME"])
                    });
                }
            }

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return certDetails;
        }

        /// <summary>
        /// Deletes one certificate and returns the procedure's scalar converted with
        /// Common.ConvertToInt.
        /// </summary>
        public override int DeleteCertDetails(int certDetailID)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_DeleteCertDetails",
                CommandType = CommandType.StoredProcedure
            };
            cmd.Parameters.Add(new SqlParameter("@CERTDETAILID", certDetailID));

            return Common.ConvertToInt(DB.ExecuteScalar(cmd));
        }

        /// <summary>
        /// Returns true when the scalar is greater than zero. CertDetailID is sent alongside the
        /// number, so the procedure can tell the certificate being edited apart from others.
        /// </summary>
        public override bool IsCertNumberExists(CertDetails certDetail, int branchID)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_IsCertNumberExists",
                CommandType = CommandType.StoredProcedure
            };
            cmd.Parameters.Add(new SqlParameter("@CERTNO", certDetail.CertNo));
            cmd.Parameters.Add(new SqlParameter("@CERTDETAILID", certDetail.CertDetailID));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            return Common.ConvertToInt(DB.ExecuteScalar(cmd)) > 0;
        }

        /// <summary>
        /// Returns true only when the scalar is negative; for example -1 gives true, and 0 or 1
        /// give false.
        /// </summary>
        public override bool IsCertInUse(int certDetailID)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_IsCertInUse",
                CommandType = CommandType.StoredProcedure
            };
            cmd.Parameters.Add(new SqlParameter("@CERTDETAILID", certDetailID));

            return Common.ConvertToInt(DB.ExecuteScalar(cmd)) < 0;
        }

        /// <summary>
        /// Saves a GSTIN for a deductee and returns the result of DB.ExecuteNonQuery as an int.
        /// </summary>
        public override int SaveNonEmployeeGSTIN(string GSTIN, int DeducteeID)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_SaveNonEmployeeGSTIN",
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.Add(new SqlParameter("@GSTIN", GSTIN));
            cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", DeducteeID));

            int result = Common.ConvertToInt(DB.ExecuteNonQuery(cmd));
            return result;
        }

        /// <summary>
        /// Takes a list of branch IDs as a single string and returns the first row's PANREFERENCE,
        /// or an empty string when there is no row.
        /// </summary>
        public override string GetMaxBranchidsPanReference(string branchIDs)
        {
            string panReference = "";
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetMaxBranchidsPanReference";
            cmd.Parameters.Add(new SqlParameter("@BRANCHIDS", branchIDs));
            DbDataReader reader = DB.GetDataReader(cmd);
            if (reader != null)
            {
                if (reader.Read())
                    panReference = Convert.ToString(reader["PANREFERENCE"]);
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return panReference;
        }

        /// <summary>
        /// Returns the first table of the PAN list for one quarter; the quarter value is passed to
        /// the procedure unchanged.
        /// </summary>
        public override DataTable GetPanListForForm16Generation(int quarter)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetPanListForForm16Generation",
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));


            DataSet ds = DB.GetDataSet(cmd);
            return ds.Tables[0];

        }

    }
}
