/*
 * Saves and reads TDS import data through SQL Server stored procedures: deductees, deductions,
 * challans, the links between deductions and challans, Form 16A details, and an import status
 * record kept per branch and month. Import is the main write path. For each deduction it saves the
 * deductee, then the deduction under the new deductee ID, and, when challans are present, the
 * challan, the deduction-challan link and the Form 16A row, passing each generated ID on to the
 * next call. All of it runs in one transaction, which DeleteDedChallans joins first when challans
 * are present. The deductee update methods copy new values from a source DataTable into matching
 * rows of a destination DataTable, then let a SqlDataAdapter send each changed row through an
 * update procedure inside a transaction. Most of the remaining methods build one stored-procedure
 * command and pass it to DB.
 */
#region Using Directives

using System;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.Common;
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects.Customization;

#endregion

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// System.Data.SqlClient.SqlF005_Import_DAO.
    /// </summary>
    public class SQLF005_Import : GenericDAO.F005_ImportDAO
    {


        /// <summary>
        /// Runs two stored procedures in one transaction. First, USP_TDS_SaveRecordsF005 runs once
        /// per deduction. Then USP_TDS_DeleteExistingRecords_F005 runs once for the branch,
        /// quarter, form and section. Either both steps commit or neither does. Returns false after
        /// a rollback and never rethrows. Given the caller's transaction, both steps run in it and
        /// commit or roll back with the caller's work.
        /// </summary>
        public override bool DeleteDedChallans(List<LORVIBEXDeduction> deductions, int branchID, int quarter, int sectionID, int formID, DbTransaction transaction = null)
        {
            // Result starts true and only the catch clears it, so an empty deductions list skips
            // the loop, still runs the second procedure once, and returns true.
            Boolean Result = true;
            // With a caller's transaction, the connection is taken from that transaction so every
            // command here runs on the caller's session. Both casts require SqlClient types, and
            // they run before the try, so an InvalidCastException reaches the caller instead of
            // turning into a false result.
            SqlConnection Conn = transaction != null ? (SqlConnection)transaction.Connection : DB.Connection as SqlConnection;

            // The connection is opened only when this method owns the work. A caller passing its
            // transaction has already opened the connection, and opening it again would throw.
            if (transaction == null)
                Conn.Open();
            // Uses the caller's transaction as is, or begins a new one on the connection just
            // opened. Commit and rollback below both act on this one object.
            SqlTransaction Transaction = transaction != null ? (SqlTransaction)transaction : Conn.BeginTransaction();
            // One command object serves every call in the method. Its connection, transaction and
            // command type are set once, and each call below changes only the text and the
            // parameters.
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = Conn;
            cmd.Transaction = Transaction;
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                // One call per deduction, in list order. If any row throws, the loop stops there
                // and none of the later rows are sent.
                foreach (LORVIBEXDeduction deduction in deductions)
                {                    
                    cmd.CommandText = "USP_TDS_SaveRecordsF005";
                    // The command is reused, so the previous row's parameters must be dropped
                    // first. Without this, each call would also carry every earlier row's
                    // parameters.
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@NAME", deduction.DeducteeName));
                    cmd.Parameters.Add(new SqlParameter("@PAN", deduction.DeducteePAN));
                    cmd.Parameters.Add(new SqlParameter("@CUSTOMERID", deduction.CustomerID));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS1", deduction.Address1));
                    cmd.Parameters.Add(new SqlParameter("@PAYMENTMADE", deduction.PaymentMade));
                    cmd.Parameters.Add(new SqlParameter("@PAYMENTDATE", deduction.PaymentDate));
                    // Dereferences deduction.challan, so every deduction passed in must have a
                    // challan object. A null challan throws here and ends in the rollback.
                    cmd.Parameters.Add("@CHALLANNO", SqlDbType.VarChar).Value = deduction.challan.BankChallanNumber;
                    // Sent as SmallDateTime whatever its value, unlike Import, which leaves a
                    // Common.DefaultDate value out. A date outside the SmallDateTime range
                    // (1900-01-01 to 2079-06-06) makes this call fail and lands in the rollback.
                    cmd.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = deduction.challan.ChallanPaidDate;
                    cmd.Parameters.Add("@BSRCODE", SqlDbType.VarChar).Value = deduction.challan.BankBSRCode;
                    // The affected-row count is not read; only an exception counts as a failure.
                    cmd.ExecuteNonQuery();
                }

                // Runs once after the loop, keyed only by the method's branch, quarter, form and
                // section arguments, not by any deduction's own values.
                cmd.CommandText = "USP_TDS_DeleteExistingRecords_F005";
                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
                cmd.Parameters.Add(new SqlParameter("@SECTIONID", sectionID));
                cmd.ExecuteNonQuery();
                
                // Commit is reached only if every call above succeeded. Any exception falls
                // through to the rollback and a false result. The caller's transaction is left to
                // the caller to commit.
                if (transaction == null)
                    Transaction.Commit();

            }
            catch (Exception)
            {
                // Rolls back whichever transaction is in use, including a caller's one. The
                // exception is discarded, so the caller learns only that something failed, not
                // which deduction or call caused it.
                Transaction.Rollback();
                Result = false;
            }
            finally
            {
                // Only the command is disposed here; this method does not close the connection.
                cmd.Dispose();
            }

            // True only if every call above ran without throwing.
            return Result;

        }// End Method DeleteDedChallans



        /// <summary>
        /// Import Deduction and Challan Detail
        /// </summary>
        /// <param name="deduction"></param>
        /// <returns></returns>
        public override bool Import(List<LORVIBEXDeduction> deduction, bool hasChallan, int branchID, int quarter, int sectionID, int formID)
        {
            // Stays false unless the commit below is reached, so every exit other than the normal
            // end returns false.
            Boolean Result = false;
            // Always opens its own connection and transaction; unlike DeleteDedChallans, it takes
            // no transaction from a caller.
            SqlConnection Conn = DB.Connection as SqlConnection;

            // Open and BeginTransaction run before the try, so a failure here reaches the caller
            // as an exception rather than a false result, and the finally block does not run for
            // it.
            Conn.Open();
            SqlTransaction Transaction = Conn.BeginTransaction();
            // One command is shared by every stored procedure call in the import, each step
            // swapping the text and clearing the parameters before setting its own.
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = Conn;
            cmd.Transaction = Transaction;
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                // With hasChallan set, DeleteDedChallans runs first on this same transaction. If
                // it reports false, the method returns straight away and the finally block closes
                // the connection.
                if (hasChallan)
                {
                    // The clearing runs in this import's transaction, so a row that fails below
                    // rolls it back too and the period's records stay.
                    if (!DeleteDedChallans( deduction,  branchID,  quarter,  sectionID,  formID, Transaction))
                        return false;
                }
                // Within one deduction the order is fixed by the IDs: the deductee's ID feeds the
                // deduction, and the deduction and challan IDs feed the link and Form 16A calls.
                // Reordering these blocks would send stale or zero IDs.
                foreach (LORVIBEXDeduction deduction1 in deduction)
                {
                    #region Deductee
                    // Saves the deductee and reads back its ID as a scalar. The incoming
                    // DeducteeID is sent as well, so the procedure receives both the current ID
                    // and the new data.
                    cmd.CommandText = "USP_TDS_SaveNonEmployeeF005";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deduction1.DeducteeID));
                    cmd.Parameters.Add(new SqlParameter("@CUSTOMERID", deduction1.CustomerID));
                    cmd.Parameters.Add(new SqlParameter("@NONEMPLOYEEID", deduction1.NonEmployeeID));
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", deduction1.BranchId));
                    // Salutation is sent as a 16-bit integer through Convert.ToInt16, rather than
                    // as the property's own type.
                    cmd.Parameters.Add(new SqlParameter("@SALUTATION", Convert.ToInt16(deduction1.Salutation)));
                    cmd.Parameters.Add(new SqlParameter("@NAME", deduction1.DeducteeName));
                    cmd.Parameters.Add(new SqlParameter("@PAN", deduction1.DeducteePAN));
                    cmd.Parameters.Add(new SqlParameter("@PANREFERENCE", deduction1.DeducteePANReference));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS1", deduction1.Address1));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS2", deduction1.Address2));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS3", deduction1.Address3));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS4", deduction1.Address4));
                    // City is sent as @ADDRESS5. The UpdateExisting methods below use the same
                    // mapping, copying the CITY column into ADDRESS5.
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS5", deduction1.City));
                    cmd.Parameters.Add(new SqlParameter("@STATEID", deduction1.StateID));
                    cmd.Parameters.Add(new SqlParameter("@PINCODE", deduction1.Pincode));
                    cmd.Parameters.Add(new SqlParameter("@PHONENO", deduction1.PhoneNumber));
                    cmd.Parameters.Add(new SqlParameter("@EMAILADDRESS", deduction1.EmailAddress));
                    cmd.Parameters.Add(new SqlParameter("@DEDUCTEECODE", deduction1.DeducteeCode));
                    cmd.Parameters.Add(new SqlParameter("@ISAPPLICABLE26", deduction1.IsApplicable26));
                    cmd.Parameters.Add(new SqlParameter("@ISAPPLICABLE27", deduction1.IsApplicable27));
                    cmd.Parameters.Add(new SqlParameter("@ISTRANSPORTER", deduction1.IsTransporter));
                    // IsExcluded also goes through Convert.ToInt16, so the procedure receives a
                    // number rather than the property's own type.
                    cmd.Parameters.Add(new SqlParameter("@ISEXCLUDED", Convert.ToInt16(deduction1.IsExcluded)));
                    // Overwrites the caller's DeducteeID with the value returned by the procedure.
                    // With no row returned, ExecuteScalar gives null and Convert.ToInt32 turns it
                    // into 0; a DBNull makes Convert.ToInt32 throw, which rolls back the whole
                    // import.
                    deduction1.DeducteeID = Convert.ToInt32(cmd.ExecuteScalar());
                    #endregion

                    #region Deduction
                    // The deduction block runs for every row, with or without challans.
                    cmd.CommandText = "USP_TDS_SaveDeductionDetailsF005";

                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deduction1.DeductionID));
                    // Quarter and FormType are cast to int before sending, so the procedure
                    // receives their numeric values.
                    cmd.Parameters.Add(new SqlParameter("@QUARTER", (int)deduction1.Quarter));
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", deduction1.BranchId));
                    cmd.Parameters.Add(new SqlParameter("@FORMID", (int)deduction1.FormType));
                    // This is the DeducteeID just written back from the deductee call, so a newly
                    // created deductee is linked to this deduction at once.
                    cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deduction1.DeducteeID));
                    cmd.Parameters.Add(new SqlParameter("@ERETURNID", deduction1.EReturnID));
                    cmd.Parameters.Add(new SqlParameter("@MODE", deduction1.Mode));
                    cmd.Parameters.Add(new SqlParameter("@INCOMETAX", deduction1.IncomeTax));
                    cmd.Parameters.Add(new SqlParameter("@SURCHARGE", deduction1.Surcharge));
                    cmd.Parameters.Add(new SqlParameter("@EDUCATIONCESS", deduction1.EducationCess));
                    cmd.Parameters.Add(new SqlParameter("@TOTALDEDUCTED", deduction1.TaxDeducted));
                    cmd.Parameters.Add(new SqlParameter("@PAYMENTMADE", deduction1.PaymentMade));
                    // A PaymentDate equal to Common.DefaultDate is not sent at all, so the
                    // procedure's own handling of a missing @PAYMENTDATE applies. DeductedDate
                    // below follows the same rule.
                    if (deduction1.PaymentDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add(new SqlParameter("@PAYMENTDATE", deduction1.PaymentDate));
                    }
                    if (deduction1.DeductedDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add(new SqlParameter("@DEDUCTEDDATE", deduction1.DeductedDate));
                    }
                    cmd.Parameters.Add(new SqlParameter("@SECTIONID", deduction1.SectionID));
                    cmd.Parameters.Add(new SqlParameter("@INCOMETAXRATE", deduction1.IncomeTaxRate));
                    cmd.Parameters.Add(new SqlParameter("@SURCHARGERATE", deduction1.SurchargeRate));
                    cmd.Parameters.Add(new SqlParameter("@EDUCATIONCESSRATE", deduction1.EducationCessRate));
                    cmd.Parameters.Add(new SqlParameter("@TAXRATE", deduction1.TaxDeductedRate));
                    cmd.Parameters.Add(new SqlParameter("@ISTAXINFOEDITABLE", deduction1.IsTaxInfoEditable));
                    cmd.Parameters.Add(new SqlParameter("@NONDEDREASON", deduction1.NonDeductionReason));
                    cmd.Parameters.Add(new SqlParameter("@ISBOOKENTRY", deduction1.BookEntry));
                    cmd.Parameters.Add(new SqlParameter("@ISGROSSINGUP", deduction1.GrossingUp));
                    cmd.Parameters.Add(new SqlParameter("@UTN", deduction1.UTN));
                    cmd.Parameters.Add(new SqlParameter("@ISPANVALIDBYITD", deduction1.IsPANValidatedByITD));
                    // The ORG parameters reuse the same properties as the current amounts. An
                    // imported deduction therefore starts with its original and current tax,
                    // surcharge, cess, total and payment equal; for example, IncomeTax 1200 goes
                    // to both @INCOMETAX and @ORGINCOMETAX.
                    cmd.Parameters.Add(new SqlParameter("@ORGINCOMETAX", deduction1.IncomeTax));
                    cmd.Parameters.Add(new SqlParameter("@ORGSURCHARGE", deduction1.Surcharge));
                    cmd.Parameters.Add(new SqlParameter("@ORGEDUCATIONCESS", deduction1.EducationCess));
                    cmd.Parameters.Add(new SqlParameter("@ORGTOTALDEDUCTED", deduction1.TaxDeducted));
                    cmd.Parameters.Add(new SqlParameter("@ORGPAYMENTMADE", deduction1.PaymentMade));
                    cmd.Parameters.Add(new SqlParameter("@PARTPAYMENTID", deduction1.PartPaymentID));
                    cmd.Parameters.Add(new SqlParameter("@ISORIGINALENTRY", deduction1.IsOriginalEntry));
                    // DeductionID is written back to the caller's object and is then used by the
                    // link and Form 16A calls for this row.
                    deduction1.DeductionID = Convert.ToInt32(cmd.ExecuteScalar());
                    #endregion

                    // The challan, link and Form 16A steps run only in challan imports. Without
                    // them, only the deductee and deduction are saved per row.
                    if (hasChallan)
                    {
                        #region Challan
                        cmd.CommandText = "USP_TDS_SaveChallanDetail_F005";
                        cmd.Parameters.Clear();
                        // Fields here are typed explicitly with SqlDbType, unlike the deductee and
                        // deduction blocks, which let SqlParameter infer the type from the value.
                        cmd.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = deduction1.challan.ChallanID;
                        cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = deduction1.challan.BranchID;
                        cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (int)deduction1.challan.Quarter;
                        cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = (int)deduction1.challan.FormType;
                        cmd.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = deduction1.challan.EReturnID;
                        cmd.Parameters.Add("@LINKDEDCOUNT", SqlDbType.Int).Value = deduction1.challan.LinkDeductionCount;
                        cmd.Parameters.Add("@ISNILCHALLAN", SqlDbType.VarChar).Value = deduction1.challan.IsNillChallan;
                        cmd.Parameters.Add("@ISUPDATECHALLAN", SqlDbType.Int).Value = deduction1.challan.IsUpdateChallan;
                        cmd.Parameters.Add("@MODEOFPAYMENT", SqlDbType.Int).Value = (int)deduction1.challan.ModeOfPayment;
                        cmd.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = deduction1.challan.BankChallanNumber;
                        cmd.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar).Value = deduction1.challan.LastBankChallanNumber;
                        cmd.Parameters.Add("@TRNVOUCHERNO", SqlDbType.VarChar).Value = deduction1.challan.TransferVoucherNumber;
                        cmd.Parameters.Add("@LASTTRNVOUCHERNO", SqlDbType.VarChar).Value = deduction1.challan.LastTransferVoucherNumber;
                        cmd.Parameters.Add("@BSRCODE", SqlDbType.VarChar).Value = deduction1.challan.BankBSRCode;
                        // Paid dates equal to Common.DefaultDate are left out, as in the deduction
                        // block. Any other value must fit SmallDateTime, or the call fails and
                        // rolls back the import.
                        if (deduction1.challan.ChallanPaidDate != Common.DefaultDate)
                        {
                            cmd.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = deduction1.challan.ChallanPaidDate;
                        }
                        if (deduction1.challan.LastChallanPaidDate != Common.DefaultDate)
                        {
                            cmd.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = deduction1.challan.LastChallanPaidDate;
                        }
                        cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = deduction1.challan.SectionID;
                        // The tax amounts come from the deduction, not from the challan object, so
                        // each challan call carries only this deduction's figures.
                        // SaveChallanDetails instead sends the challan's own amounts.
                        cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = deduction1.IncomeTax;
                        cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = deduction1.Surcharge;
                        cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = deduction1.EducationCess;
                        cmd.Parameters.Add("@INTEREST", SqlDbType.Decimal).Value = deduction1.challan.Interest;
                        cmd.Parameters.Add("@PENALTY", SqlDbType.Decimal).Value = deduction1.challan.Penalty;
                        cmd.Parameters.Add("@OTHERS", SqlDbType.Decimal).Value = deduction1.challan.Others;
                        // Both totals take TaxDeducted. For a deduction with TaxDeducted 1500,
                        // @CHALLANTOTAL and @LASTCHALLANTOTAL are both 1500, whatever the
                        // challan's Interest, Penalty or Others hold.
                        cmd.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = deduction1.TaxDeducted;
                        cmd.Parameters.Add("@LASTCHALLANTOTAL", SqlDbType.Decimal).Value = deduction1.TaxDeducted;
                        cmd.Parameters.Add("@ISCOMPANY", SqlDbType.Bit).Value = deduction1.challan.IsCompany;
                        cmd.Parameters.Add("@TVRECEIPTNUMBER", SqlDbType.VarChar).Value = deduction1.challan.TVReceiptNo;
                        cmd.Parameters.Add("@TRANREFNO", SqlDbType.VarChar).Value = deduction1.challan.TransactionReferenceNumber;
                        // The returned ID replaces challan.ChallanID and is sent as @CHALLANID in
                        // the link call that follows.
                        deduction1.challan.ChallanID = Convert.ToInt32(cmd.ExecuteScalar());
                        #endregion

                        #region Deduction_Challan_Link
                        // Links the IDs produced in this pass: the deduction from the deduction
                        // call and the challan from the challan call.
                        cmd.CommandText = "USP_TDS_DEDCHALLANLINK_F005";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = deduction1.BranchId;
                        cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = deduction1.DeductionID;
                        cmd.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = deduction1.challan.ChallanID;
                        cmd.ExecuteNonQuery();
                        #endregion

                        #region Form 16 A
                        // Reads deduction1.Form16A, so a challan import requires a Form16A object
                        // on every deduction. Its branch comes from that object, not from the
                        // deduction.
                        cmd.CommandText = "USP_TDS_SaveForm16ADetailF005";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = deduction1.Form16A.BranchID;
                        // The certificate date is sent as DateTime with no Common.DefaultDate
                        // check, unlike the challan and deduction dates.
                        cmd.Parameters.Add("@TDSCERTDATE", SqlDbType.DateTime).Value = deduction1.Form16A.CertificateDate;
                        cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = deduction1.DeductionID;
                        cmd.ExecuteNonQuery();
                        #endregion
                    }
                }

                // Runs once after all rows, keyed only by the method's branchID and formID;
                // quarter and section are not passed.
                cmd.CommandText = "usp_tds_updateChallanDetail";
                cmd.Parameters.Clear();
                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
                cmd.ExecuteNonQuery();

                // Commit is reached only after every row and the final update succeeded; Result
                // turns true only after it returns.
                Transaction.Commit();
                Result = true;
            }
            catch (Exception)
            {
                // Any exception in any row, or in the final update, rolls back every row saved so
                // far, together with the clearing done by DeleteDedChallans on the same
                // transaction. The exception is discarded.
                Transaction.Rollback();
                return false;
            }
            finally
            {
                // Runs on every exit from the try, including the early return after
                // DeleteDedChallans and the return inside the catch.
                if (Conn.State != ConnectionState.Closed)
                {
                    Conn.Close();
                }
                Conn.Dispose();
            }

            // Reached only on the normal path, where Result was set true after the commit.
            return Result;
        }// End Method Import


        /// <summary>
        /// Looks up serial numbers and error IDs for each deduction and merges every result row
        /// into one dictionary keyed by SERIALNO.
        /// </summary>
        public override Dictionary<string, int> GetDeductionSerNo(List<LORVIBEXDeduction> deductions)
        {
            // Keys are the SERIALNO values as strings. A serial number repeated within a result
            // set, or across deductions, makes Dictionary.Add throw ArgumentException, and this
            // method does not catch it.
            Dictionary<string, int> errdetails = new Dictionary<string, int>();

            // The command gets no connection or transaction here; it is passed to DB.GetDataReader
            // on each pass.
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDeductionSerialNo_F005"
            };

            // One procedure call per deduction. An empty list returns an empty dictionary without
            // calling the database.
            foreach (LORVIBEXDeduction deduction in deductions)
            {
                cmd.Parameters.Clear();
                cmd.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = deduction.PaymentMade;
                // PaymentDate is sent as DateTime for every deduction, with no Common.DefaultDate
                // check.
                cmd.Parameters.Add("@PAYMENTDATE", SqlDbType.DateTime).Value = deduction.PaymentDate;
                cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (int)deduction.Quarter;
                cmd.Parameters.Add("@CUSTID", SqlDbType.VarChar).Value = deduction.CustomerID;
                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = deduction.BranchId;
                cmd.Parameters.Add("@NAME", SqlDbType.VarChar).Value = deduction.DeducteeName;
                cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = deduction.DeducteePAN;
                cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = deduction.Address1;
                DbDataReader reader = DB.GetDataReader(cmd);
                while (reader.Read())
                {
                    // Every row read adds one entry. A DBNull in ERRORID makes Convert.ToInt32
                    // throw, which leaves this method.
                    errdetails.Add(reader["SERIALNO"].ToString(), Convert.ToInt32(reader["ERRORID"]));
                }
                // The reader is closed and disposed on each pass before the command's parameters
                // are cleared and sent again.
                reader.Close();
                reader.Dispose();
            }

            // Disposed only after the loop, because the same command serves every deduction.
            cmd.Dispose();

            return errdetails;
        }

        /// <summary>
        /// Returns the branch code for one branch ID as a string.
        /// </summary>
        public override string GetBranchCode(int branchID)
        {
            string code = "";
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetBranchCode_F005"
            };
            cmd.Parameters.AddWithValue("@BRANCHID", branchID);
            // The scalar is turned into text with ToString; if it is DBNull, the result is an
            // empty string.
            code = DB.ExecuteScalar(cmd).ToString();
            cmd.Dispose();
            return code;
        }



        /// <summary>
        /// Delete the existing Deduction and Challan Detail
        /// </summary>
        /// <returns></returns>
        public override Boolean DeleteExistingF005Records(int branchID, int formID, int quarter, int sectionID)
        {
            // Result stays true unless the delete throws; the bare catch below turns any exception
            // into false.
            Boolean Result = true;
            // Runs the same delete procedure as the second step of DeleteDedChallans, but alone
            // and through DB.ExecuteNonQuery, with no transaction set on the command.
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "USP_TDS_DeleteExistingRecords_F005";
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                    cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                    cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
                    cmd.Parameters.Add(new SqlParameter("@SECTIONID", sectionID));
                    DB.ExecuteNonQuery(cmd);
                }
                catch
                {
                    // Every exception type is swallowed here, so a caller sees false with no
                    // detail about the cause.
                    Result = false;
                }
            }

            return Result;

        }// End Member Function DeleteExistingF005Records

        /// <summary>
        /// Save the Challan Details
        /// </summary>
        /// <param name="challanList"></param>
        /// <returns></returns>
        public override Boolean SaveChallanDetails(List<Challan> challanList)
        {
            // Saves each challan through USP_TDS_SaveChallanDetail_F005 in one transaction and
            // writes the returned ID back into each Challan object.
            Boolean Result = true;
            SqlConnection Conn = DB.Connection as SqlConnection;

            // Open and BeginTransaction run outside the try, so a failure there reaches the caller
            // as an exception, not as false.
            Conn.Open();
            SqlTransaction Transaction = Conn.BeginTransaction();
            // The command text is fixed once; only the parameters change per challan.
            SqlCommand cmd = new SqlCommand()
             {
                 Connection = Conn,
                 Transaction = Transaction,
                 CommandType = CommandType.StoredProcedure,
                 CommandText = "USP_TDS_SaveChallanDetail_F005"
             };

            try
            {
                foreach (Challan challan in challanList)
                {
                    // Clears the previous challan's parameters before adding this one's, since the
                    // same command is reused.
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = challan.ChallanID;
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = challan.BranchID;
                    cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (int)challan.Quarter;
                    cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = (int)challan.FormType;
                    cmd.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = challan.EReturnID;
                    cmd.Parameters.Add("@LINKDEDCOUNT", SqlDbType.Int).Value = challan.LinkDeductionCount;
                    cmd.Parameters.Add("@ISNILCHALLAN", SqlDbType.VarChar).Value = challan.IsNillChallan;                    
                    cmd.Parameters.Add("@ISUPDATECHALLAN", SqlDbType.Int).Value = challan.IsUpdateChallan;
                    cmd.Parameters.Add("@MODEOFPAYMENT", SqlDbType.Int).Value = (int)challan.ModeOfPayment;
                    cmd.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = challan.BankChallanNumber;
                    cmd.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar).Value = challan.LastBankChallanNumber;
                    cmd.Parameters.Add("@TRNVOUCHERNO", SqlDbType.VarChar).Value = challan.TransferVoucherNumber;
                    cmd.Parameters.Add("@LASTTRNVOUCHERNO", SqlDbType.VarChar).Value = challan.LastTransferVoucherNumber;
                    cmd.Parameters.Add("@BSRCODE", SqlDbType.VarChar).Value = challan.BankBSRCode;
                    // Paid dates equal to Common.DefaultDate are left out; other values must fit
                    // SmallDateTime or the batch rolls back.
                    if (challan.ChallanPaidDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.ChallanPaidDate;
                    }
                    if (challan.LastChallanPaidDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.LastChallanPaidDate;
                    }
                    cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = challan.SectionID;
                    // Unlike Import, the amounts here come from the challan itself, including its
                    // own IncomeTax, Surcharge and EducationCess.
                    cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = challan.IncomeTax;
                    cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = challan.Surcharge;
                    cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = challan.EducationCess;
                    cmd.Parameters.Add("@INTEREST", SqlDbType.Decimal).Value = challan.Interest;
                    cmd.Parameters.Add("@PENALTY", SqlDbType.Decimal).Value = challan.Penalty;
                    cmd.Parameters.Add("@OTHERS", SqlDbType.Decimal).Value = challan.Others;
                    // TotalChallanAmount fills both the current and the last total, so a challan
                    // with TotalChallanAmount 2500 sends 2500 for each.
                    cmd.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = challan.TotalChallanAmount;
                    cmd.Parameters.Add("@LASTCHALLANTOTAL", SqlDbType.Decimal).Value = challan.TotalChallanAmount;
                    cmd.Parameters.Add("@ISCOMPANY", SqlDbType.Bit).Value = challan.IsCompany;
                    cmd.Parameters.Add("@TVRECEIPTNUMBER", SqlDbType.VarChar).Value = challan.TVReceiptNo;
                    cmd.Parameters.Add("@TRANREFNO", SqlDbType.VarChar).Value = challan.TransactionReferenceNumber;

                    // The returned ID replaces challan.ChallanID at once. After a rollback, the
                    // challans handled before the failure keep these new IDs, although their rows
                    // were not committed.
                    challan.ChallanID = Convert.ToInt32(cmd.ExecuteScalar());
                }

                // All challans commit together; one failing challan means none of them are saved.
                Transaction.Commit();
            }
            catch (Exception)
            {
                Result = false;
                Transaction.Rollback();
            }
            finally
            {
                // Disposes the transaction before closing and disposing the connection, on success
                // and on failure alike.
                if (Conn != null)
                {
                    Transaction.Dispose();
                    Conn.Close();
                    Conn.Dispose();
                }
            }
            return Result;
        }


        /// <summary>
        /// Follows the same steps and sends the same parameters as SaveChallanDetails, but calls
        /// USP_TDS_SaveChallanDetail_F008 for each challan; the two parameter lists are identical
        /// here.
        /// </summary>
        public override Boolean SaveChallanDetailsF008(List<Challan> challanList)
        {
            Boolean Result = true;
            SqlConnection Conn = DB.Connection as SqlConnection;

            Conn.Open();
            SqlTransaction Transaction = Conn.BeginTransaction();
            SqlCommand cmd = new SqlCommand()
            {
                Connection = Conn,
                Transaction = Transaction,
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_SaveChallanDetail_F008"
            };

            try
            {
                foreach (Challan challan in challanList)
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = challan.ChallanID;
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = challan.BranchID;
                    cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (int)challan.Quarter;
                    cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = (int)challan.FormType;
                    cmd.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = challan.EReturnID;
                    cmd.Parameters.Add("@LINKDEDCOUNT", SqlDbType.Int).Value = challan.LinkDeductionCount;
                    cmd.Parameters.Add("@ISNILCHALLAN", SqlDbType.VarChar).Value = challan.IsNillChallan;
                    cmd.Parameters.Add("@ISUPDATECHALLAN", SqlDbType.Int).Value = challan.IsUpdateChallan;
                    cmd.Parameters.Add("@MODEOFPAYMENT", SqlDbType.Int).Value = (int)challan.ModeOfPayment;
                    cmd.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = challan.BankChallanNumber;
                    cmd.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar).Value = challan.LastBankChallanNumber;
                    cmd.Parameters.Add("@TRNVOUCHERNO", SqlDbType.VarChar).Value = challan.TransferVoucherNumber;
                    cmd.Parameters.Add("@LASTTRNVOUCHERNO", SqlDbType.VarChar).Value = challan.LastTransferVoucherNumber;
                    cmd.Parameters.Add("@BSRCODE", SqlDbType.VarChar).Value = challan.BankBSRCode;
                    // Same rule as the F005 version: a paid date equal to Common.DefaultDate is
                    // not sent.
                    if (challan.ChallanPaidDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.ChallanPaidDate;
                    }
                    if (challan.LastChallanPaidDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.LastChallanPaidDate;
                    }
                    cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = challan.SectionID;
                    cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = challan.IncomeTax;
                    cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = challan.Surcharge;
                    cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = challan.EducationCess;
                    cmd.Parameters.Add("@INTEREST", SqlDbType.Decimal).Value = challan.Interest;
                    cmd.Parameters.Add("@PENALTY", SqlDbType.Decimal).Value = challan.Penalty;
                    cmd.Parameters.Add("@OTHERS", SqlDbType.Decimal).Value = challan.Others;
                    // As in SaveChallanDetails, TotalChallanAmount fills both @CHALLANTOTAL and
                    // @LASTCHALLANTOTAL.
                    cmd.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = challan.TotalChallanAmount;
                    cmd.Parameters.Add("@LASTCHALLANTOTAL", SqlDbType.Decimal).Value = challan.TotalChallanAmount;
                    cmd.Parameters.Add("@ISCOMPANY", SqlDbType.Bit).Value = challan.IsCompany;
                    cmd.Parameters.Add("@TVRECEIPTNUMBER", SqlDbType.VarChar).Value = challan.TVReceiptNo;
                    cmd.Parameters.Add("@TRANREFNO", SqlDbType.VarChar).Value = challan.TransactionReferenceNumber;
                    // Each returned ID is written back to its challan before the next one is sent,
                    // and it stays there even if a later challan causes a rollback.
                    challan.ChallanID = Convert.ToInt32(cmd.ExecuteScalar());
                }

                Transaction.Commit();
            }
            catch (Exception)
            {
                Result = false;
                Transaction.Rollback();
            }
            finally
            {
                if (Conn != null)
                {
                    Transaction.Dispose();
                    Conn.Close();
                    Conn.Dispose();
                }
            }
            return Result;
        }

       


        /// <summary>
        /// Returns the F005 deduction rows for one branch and quarter.
        /// </summary>
        public override DataTable GetDeductionDetailF005(int branchID, int quarter)
        {
            using (DbCommand Cmd = new SqlCommand("USP_TDS_GetDeductionDetailsF005"))
            {
                Cmd.CommandType = CommandType.StoredProcedure;
                Cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                Cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                // Only the first table of the returned DataSet is used; any further result sets
                // are dropped, and a DataSet with no tables makes the indexer throw.
                return DB.GetDataSet(Cmd).Tables[0];
            }
        }

        /// <summary>
        /// Returns the F005 challan rows filtered by branch, form, quarter and section.
        /// </summary>
        public override DataTable GetChallanDetailF005(int branchID, int formID, int quarter, int sectionID)
        {
            using (DbCommand Cmd = new SqlCommand("USP_TDS_GetChallanDetailF005"))
            {
                Cmd.CommandType = CommandType.StoredProcedure;
                // Stored-procedure parameters are bound by name in SqlClient, so adding formID
                // before quarter here, unlike the signature's order, does not matter.
                Cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                Cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
                Cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                Cmd.Parameters.Add(new SqlParameter("@SECTIONID", sectionID));
                return DB.GetDataSet(Cmd).Tables[0];
            }
        }

        public override DataTable GetExistingDeductees(int branchID, string refNos)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllDeducteeIDsF005"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                // refNos is sent as one value; how it is split into reference numbers is left to
                // the procedure.
                cmd.Parameters.Add(new SqlParameter("@REFERENCENOS", refNos));
                return DB.GetDataSet(cmd).Tables[0];
            }
        }

        /// <summary>
        /// Returns F008 deduction rows for a set of branch codes, given as one string, and a month
        /// number.
        /// </summary>
        public override DataTable GetDeductionDetailF008(string branchCodes, int month)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetDeductionDetailsF008"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                cmd.Parameters.Add(new SqlParameter("@MONTH", month));
                return DB.GetDataSet(cmd).Tables[0];
            }
        }

        /// <summary>
        /// Returns F008 challan rows for the branch codes passed as one string.
        /// </summary>
        public override DataTable GetChallanDetailF008(string branchCodes)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetChallanDetailF008"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                return DB.GetDataSet(cmd).Tables[0];
            }
        }

        /// <summary>
        /// Collects the MONTH values of every row the procedure returns, in reader order.
        /// </summary>
        public override List<int> GetAllMonthsF008Data(int branchID)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllMonthsF008Data"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                DbDataReader rd = DB.GetDataReader(cmd);
                List<int> Months = new List<int>();
                // A null reader yields an empty list rather than an exception.
                while (rd != null && rd.Read())
                {
                    // Each MONTH must convert to int; a DBNull makes Convert.ToInt32 throw out of
                    // this method.
                    Months.Add(Convert.ToInt32(rd["MONTH"]));
                }
                return Months;
            }
        }

        /// <summary>
        /// Copies new deductee details from srcTable into the matching rows of destTable, then lets
        /// a SqlDataAdapter send every changed destTable row through
        /// USP_TDS_UpdateExistingDeducteesF005 in one transaction. Rows are matched on ReferenceNo
        /// and BRANCHID.
        /// </summary>
        public override bool UpdateExistingDeductees(DataTable srcTable, DataTable destTable)
        {
            Boolean Result = true;
            SqlTransaction Transaction;

            SqlConnection Conn = DB.Connection as SqlConnection;
            Conn.Open();
            Transaction = Conn.BeginTransaction();


            try
            {
                // The adapter has only an UpdateCommand, so destTable must contain no Added or
                // Deleted rows; the adapter throws on those, and that ends in the rollback.
                SqlDataAdapter da = new SqlDataAdapter();
                da.UpdateCommand = new SqlCommand("USP_TDS_UpdateExistingDeducteesF005", Conn);
                da.UpdateCommand.Transaction = Transaction;
                da.UpdateCommand.CommandType = CommandType.StoredProcedure;

                // Each parameter is bound to a destTable column through SourceColumn, so the
                // adapter fills it from each row as it sends that row.
                SqlParameter parameter = da.UpdateCommand.Parameters.Add("@BRANCHID", SqlDbType.Int);
                parameter.SourceColumn = "BRANCHID";
                SqlParameter parameter1 = da.UpdateCommand.Parameters.Add("@REFNO", SqlDbType.VarChar);
                // The parameter maps to REFERENCENO while the loop below reads ReferenceNo. Both
                // name the same column, because DataTable column lookup ignores case when no
                // column matches exactly.
                parameter1.SourceColumn = "REFERENCENO";
                SqlParameter parameter2 = da.UpdateCommand.Parameters.Add("@NAME", SqlDbType.VarChar);
                parameter2.SourceColumn = "NAME";
                SqlParameter parameter3 = da.UpdateCommand.Parameters.Add("@PAN", SqlDbType.VarChar);
                parameter3.SourceColumn = "PAN";
                SqlParameter parameter4 = da.UpdateCommand.Parameters.Add("@PANREFERENCE", SqlDbType.VarChar);
                parameter4.SourceColumn = "PANREFERENCE";
                SqlParameter parameter5 = da.UpdateCommand.Parameters.Add("@ADDRESS1", SqlDbType.VarChar);
                parameter5.SourceColumn = "ADDRESS1";
                SqlParameter parameter6 = da.UpdateCommand.Parameters.Add("@ADDRESS2", SqlDbType.VarChar);
                parameter6.SourceColumn = "ADDRESS2";
                SqlParameter parameter7 = da.UpdateCommand.Parameters.Add("@ADDRESS3", SqlDbType.VarChar);
                parameter7.SourceColumn = "ADDRESS3";
                SqlParameter parameter8 = da.UpdateCommand.Parameters.Add("@ADDRESS4", SqlDbType.VarChar);
                parameter8.SourceColumn = "ADDRESS4";
                SqlParameter parameter9 = da.UpdateCommand.Parameters.Add("@ADDRESS5", SqlDbType.VarChar);
                parameter9.SourceColumn = "ADDRESS5";
                SqlParameter parameter10 = da.UpdateCommand.Parameters.Add("@PINCODE", SqlDbType.VarChar);
                parameter10.SourceColumn = "PINCODE";
                SqlParameter parameter11 = da.UpdateCommand.Parameters.Add("@STATEID", SqlDbType.Int);
                parameter11.SourceColumn = "STATEID";
                SqlParameter parameter12 = da.UpdateCommand.Parameters.Add("@CODE", SqlDbType.TinyInt);
                parameter12.SourceColumn = "DEDUCTEECODE";
                // BRANCHID and REFERENCENO are sent with their original values, so the procedure
                // receives the key as it was loaded, even if a row's current values differ.
                parameter.SourceVersion = DataRowVersion.Original;
                parameter1.SourceVersion = DataRowVersion.Original;
                // Nested scan: each source row checks destination rows in order until the first
                // match, so the work grows with the product of the two row counts.
                foreach (DataRow dr in srcTable.Rows)
                {
                    foreach (DataRow dr2 in destTable.Rows)
                    {
                        // Reference numbers are compared as strings and branch IDs as integers.
                        // Example: a source row with ReferenceNo R7 and BRANCHID 3 updates only a
                        // destination row whose ReferenceNo is R7 and whose BRANCHID converts to
                        // 3.
                        if (dr2["ReferenceNo"].ToString() == dr["ReferenceNo"].ToString() &&
                            Convert.ToInt32(dr2["BRANCHID"]) == Convert.ToInt32(dr["BRANCHID"]))
                        {
                            dr2["NAME"] = dr["Name"].ToString();
                            dr2["PAN"] = dr["PAN"].ToString();
                            // The source columns PanRef and CITY differ from the destination
                            // columns PANREFERENCE and ADDRESS5; the other fields keep their
                            // names.
                            dr2["PANREFERENCE"] = dr["PanRef"].ToString();
                            dr2["ADDRESS1"] = dr["ADDRESS1"].ToString();
                            dr2["ADDRESS2"] = dr["ADDRESS2"].ToString();
                            dr2["ADDRESS3"] = dr["ADDRESS3"].ToString();
                            dr2["ADDRESS4"] = dr["ADDRESS4"].ToString();
                            dr2["ADDRESS5"] = dr["CITY"].ToString();
                            dr2["PINCODE"] = dr["PINCODE"].ToString();
                            // STATEID and DEDUCTEECODE pass through Convert.ToInt32. A DBNull or
                            // non-numeric source value throws, and the whole update rolls back.
                            dr2["STATEID"] = Convert.ToInt32(dr["STATEID"]);
                            dr2["DEDUCTEECODE"] = Convert.ToInt32(dr["DEDUCTEECODE"]);
                            // Stops at the first matching destination row, so a second row with
                            // the same key is left unchanged.
                            break;
                        }
                    }
                }

                // Sends one UpdateCommand call for each row whose state is Modified; destination
                // rows with no match stay Unchanged and are not sent.
                da.Update(destTable);
                destTable = null;
                srcTable = null;
                // Every changed row commits together; a failure on any row rolls back all of them.
                Transaction.Commit();
            }
            catch (Exception)
            {
                Result = false;
                Transaction.Rollback();
            }
            finally
            {
                // Closes and disposes the connection only if it is still open.
                if ((Conn != null) && (Conn.State == ConnectionState.Open))
                {
                    Conn.Close();
                    Conn.Dispose();
                }
            }

            return Result;

        }// End Member Function UpdateExistingDeductees 

        public override bool UpdateExistingDeducteesKB(DataTable srcTable, DataTable destTable)
        {
            Boolean Result = true;
            SqlTransaction Transaction;

            SqlConnection Conn = DB.Connection as SqlConnection;
            Conn.Open();
            Transaction = Conn.BeginTransaction();


            try
            {
                SqlDataAdapter da = new SqlDataAdapter();
                da.UpdateCommand = new SqlCommand("USP_TDS_UpdateExistingDeducteesF005Others", Conn);
                da.UpdateCommand.Transaction = Transaction;
                da.UpdateCommand.CommandType = CommandType.StoredProcedure;

                // DEDUCTEEID is sent with its current value, while BRANCHID and REFERENCENO are
                // taken from each row's original version below.
                SqlParameter parameter = da.UpdateCommand.Parameters.Add("@DEDUCTEEID", SqlDbType.Int);
                parameter.SourceColumn = "DEDUCTEEID";
                SqlParameter parameter0 = da.UpdateCommand.Parameters.Add("@BRANCHID", SqlDbType.Int);
                parameter0.SourceColumn = "BRANCHID";
                SqlParameter parameter1 = da.UpdateCommand.Parameters.Add("@REFNO", SqlDbType.VarChar);
                parameter1.SourceColumn = "REFERENCENO";
                SqlParameter parameter2 = da.UpdateCommand.Parameters.Add("@NAME", SqlDbType.VarChar);
                parameter2.SourceColumn = "NAME";
                SqlParameter parameter3 = da.UpdateCommand.Parameters.Add("@PAN", SqlDbType.VarChar);
                parameter3.SourceColumn = "PAN";
                SqlParameter parameter4 = da.UpdateCommand.Parameters.Add("@PANREFERENCE", SqlDbType.VarChar);
                parameter4.SourceColumn = "PANREFERENCE";
                SqlParameter parameter5 = da.UpdateCommand.Parameters.Add("@ADDRESS1", SqlDbType.VarChar);
                parameter5.SourceColumn = "ADDRESS1";
                SqlParameter parameter6 = da.UpdateCommand.Parameters.Add("@ADDRESS2", SqlDbType.VarChar);
                parameter6.SourceColumn = "ADDRESS2";
                SqlParameter parameter7 = da.UpdateCommand.Parameters.Add("@ADDRESS3", SqlDbType.VarChar);
                parameter7.SourceColumn = "ADDRESS3";
                SqlParameter parameter8 = da.UpdateCommand.Parameters.Add("@ADDRESS4", SqlDbType.VarChar);
                parameter8.SourceColumn = "ADDRESS4";
                SqlParameter parameter9 = da.UpdateCommand.Parameters.Add("@ADDRESS5", SqlDbType.VarChar);
                parameter9.SourceColumn = "ADDRESS5";
                SqlParameter parameter10 = da.UpdateCommand.Parameters.Add("@PINCODE", SqlDbType.VarChar);
                parameter10.SourceColumn = "PINCODE";
                SqlParameter parameter11 = da.UpdateCommand.Parameters.Add("@STATEID", SqlDbType.Int);
                parameter11.SourceColumn = "STATEID";
                SqlParameter parameter12 = da.UpdateCommand.Parameters.Add("@CODE", SqlDbType.TinyInt);
                parameter12.SourceColumn = "DEDUCTEECODE";
                parameter0.SourceVersion = DataRowVersion.Original;
                parameter1.SourceVersion = DataRowVersion.Original;
                foreach (DataRow dr in srcTable.Rows)
                {
                    foreach (DataRow dr2 in destTable.Rows)
                    {
                        // Matching is by integer DEDUCTEEID only. Example: source DEDUCTEEID 42
                        // updates the first destination row whose DEDUCTEEID converts to 42,
                        // whatever its branch or reference number.
                        if ((Convert.ToInt32(dr2["DEDUCTEEID"]) == Convert.ToInt32(dr["DEDUCTEEID"])))
                        {
                            dr2["NAME"] = dr["Name"].ToString();
                            dr2["PAN"] = dr["PAN"].ToString();
                            dr2["PANREFERENCE"] = dr["PanRef"].ToString();
                            dr2["ADDRESS1"] = dr["ADDRESS1"].ToString();
                            dr2["ADDRESS2"] = dr["ADDRESS2"].ToString();
                            dr2["ADDRESS3"] = dr["ADDRESS3"].ToString();
                            dr2["ADDRESS4"] = dr["ADDRESS4"].ToString();
                            dr2["ADDRESS5"] = dr["CITY"].ToString();
                            dr2["PINCODE"] = dr["PINCODE"].ToString();
                            dr2["STATEID"] = Convert.ToInt32(dr["STATEID"]);
                            dr2["DEDUCTEECODE"] = Convert.ToInt32(dr["DEDUCTEECODE"]);
                            break;
                        }
                    }
                }

                // Only the destination rows changed by the loop are sent; each one runs the update
                // procedure once.
                da.Update(destTable);
                destTable = null;
                srcTable = null;
                Transaction.Commit();
            }
            catch (Exception)
            {
                Result = false;
                Transaction.Rollback();
            }
            finally
            {
                if ((Conn != null) && (Conn.State == ConnectionState.Open))
                {
                    Conn.Close();
                    Conn.Dispose();
                }
            }

            return Result;

        }// End Method UpdateExistingDeducteesKB

        public override bool SaveDeductionDetailF008(string branchCodes, int userID, short month)
        {
            bool Result = true;

            using (DbCommand command = new SqlCommand("USP_TDS_SaveDeductionChallanDetailAuditF008"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                command.Parameters.Add(new SqlParameter("@USERID", userID));
                command.Parameters.Add(new SqlParameter("@MONTH", month));
                DB.ExecuteNonQuery(command);
            }

            return Result;
        }


        public override DataTable GetExistingDeducteesF007(string branchCodes, string refrenceNos)
        {
            using (DbCommand Cmd = new SqlCommand("USP_TDS_GetAllDeducteeIDsF007"))
            {
                Cmd.CommandType = CommandType.StoredProcedure;
                Cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                Cmd.Parameters.Add(new SqlParameter("@REFERENCENOS", refrenceNos));
                return DB.GetDataSet(Cmd).Tables[0];
            }
        }

        /// <summary>
        /// Same flow again, matched on DEDUCTEEID and sent to USP_TDS_UpdateExistingDeducteesF007.
        /// This command has no branch or reference-number parameters.
        /// </summary>
        public override bool UpdateExistingDeducteesF007(DataTable srcTable, DataTable destTable)
        {
            Boolean Result = true;
            SqlTransaction Transaction;

            SqlConnection Conn = DB.Connection as SqlConnection;
            Conn.Open();
            Transaction = Conn.BeginTransaction();


            try
            {
                SqlDataAdapter da = new SqlDataAdapter();
                da.UpdateCommand = new SqlCommand("USP_TDS_UpdateExistingDeducteesF007", Conn);
                da.UpdateCommand.Transaction = Transaction;
                da.UpdateCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter parameter = da.UpdateCommand.Parameters.Add("@DEDUCTEEID", SqlDbType.Int);
                parameter.SourceColumn = "DEDUCTEEID";
                SqlParameter parameter2 = da.UpdateCommand.Parameters.Add("@NAME", SqlDbType.VarChar);
                parameter2.SourceColumn = "NAME";
                SqlParameter parameter3 = da.UpdateCommand.Parameters.Add("@PAN", SqlDbType.VarChar);
                parameter3.SourceColumn = "PAN";
                SqlParameter parameter4 = da.UpdateCommand.Parameters.Add("@PANREFERENCE", SqlDbType.VarChar);
                parameter4.SourceColumn = "PANREFERENCE";
                SqlParameter parameter5 = da.UpdateCommand.Parameters.Add("@ADDRESS1", SqlDbType.VarChar);
                parameter5.SourceColumn = "ADDRESS1";
                SqlParameter parameter6 = da.UpdateCommand.Parameters.Add("@ADDRESS2", SqlDbType.VarChar);
                parameter6.SourceColumn = "ADDRESS2";
                SqlParameter parameter7 = da.UpdateCommand.Parameters.Add("@ADDRESS3", SqlDbType.VarChar);
                parameter7.SourceColumn = "ADDRESS3";
                SqlParameter parameter8 = da.UpdateCommand.Parameters.Add("@ADDRESS4", SqlDbType.VarChar);
                parameter8.SourceColumn = "ADDRESS4";
                SqlParameter parameter9 = da.UpdateCommand.Parameters.Add("@ADDRESS5", SqlDbType.VarChar);
                parameter9.SourceColumn = "ADDRESS5";
                SqlParameter parameter10 = da.UpdateCommand.Parameters.Add("@PINCODE", SqlDbType.VarChar);
                parameter10.SourceColumn = "PINCODE";
                SqlParameter parameter11 = da.UpdateCommand.Parameters.Add("@STATEID", SqlDbType.Int);
                parameter11.SourceColumn = "STATEID";
                SqlParameter parameter12 = da.UpdateCommand.Parameters.Add("@CODE", SqlDbType.TinyInt);
                parameter12.SourceColumn = "DEDUCTEECODE";
                // Only DEDUCTEEID is read from the original row version; every other parameter
                // takes the row's current value.
                parameter.SourceVersion = DataRowVersion.Original;
                  
                foreach (DataRow dr in srcTable.Rows)
                {
                    foreach (DataRow dr2 in destTable.Rows)
                    {
                        if ((Convert.ToInt32(dr2["DEDUCTEEID"]) == Convert.ToInt32(dr["DEDUCTEEID"])))
                        {
                            dr2["NAME"] = dr["Name"].ToString();
                            dr2["PAN"] = dr["PAN"].ToString();
                            dr2["PANREFERENCE"] = dr["PanRef"].ToString();
                            dr2["ADDRESS1"] = dr["ADDRESS1"].ToString();
                            dr2["ADDRESS2"] = dr["ADDRESS2"].ToString();
                            dr2["ADDRESS3"] = dr["ADDRESS3"].ToString();
                            dr2["ADDRESS4"] = dr["ADDRESS4"].ToString();
                            dr2["ADDRESS5"] = dr["CITY"].ToString();
                            dr2["PINCODE"] = dr["PINCODE"].ToString();
                            dr2["STATEID"] = Convert.ToInt32(dr["STATEID"]);
                            dr2["DEDUCTEECODE"] = Convert.ToInt32(dr["DEDUCTEECODE"]);
                            break;
                        }
                    }
                }

                // Each Modified row calls the F007 update procedure once, inside the transaction
                // begun above.
                da.Update(destTable);
                destTable = null;
                srcTable = null;
                Transaction.Commit();
            }
            catch (Exception)
            {
                Result = false;
                Transaction.Rollback();
            }
            finally
            {
                if ((Conn != null) && (Conn.State == ConnectionState.Open))
                {
                    Conn.Close();
                    Conn.Dispose();
                }
            }

            return Result;

        }// End Member Function UpdateExistingDeducteesF007

        /// <summary>
        /// Matched on DEDUCTEEID like the F007 version, but PAN and PANREFERENCE are neither copied
        /// nor sent, so those columns stay as they were loaded.
        /// </summary>
        public override bool UpdateExistingDeducteesNoPanUpdate(DataTable srcTable, DataTable destTable)
        {
            Boolean Result = true;
            SqlTransaction Transaction;

            SqlConnection Conn = DB.Connection as SqlConnection;
            Conn.Open();
            Transaction = Conn.BeginTransaction();


            try
            {
                SqlDataAdapter da = new SqlDataAdapter();
                da.UpdateCommand = new SqlCommand("USP_TDS_UpdateExistingDeducteesNOPanUpdate", Conn);
                da.UpdateCommand.Transaction = Transaction;
                da.UpdateCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter parameter = da.UpdateCommand.Parameters.Add("@DEDUCTEEID", SqlDbType.Int);
                parameter.SourceColumn = "DEDUCTEEID";
                SqlParameter parameter2 = da.UpdateCommand.Parameters.Add("@NAME", SqlDbType.VarChar);
                parameter2.SourceColumn = "NAME";                
                SqlParameter parameter5 = da.UpdateCommand.Parameters.Add("@ADDRESS1", SqlDbType.VarChar);
                parameter5.SourceColumn = "ADDRESS1";
                SqlParameter parameter6 = da.UpdateCommand.Parameters.Add("@ADDRESS2", SqlDbType.VarChar);
                parameter6.SourceColumn = "ADDRESS2";
                SqlParameter parameter7 = da.UpdateCommand.Parameters.Add("@ADDRESS3", SqlDbType.VarChar);
                parameter7.SourceColumn = "ADDRESS3";
                SqlParameter parameter8 = da.UpdateCommand.Parameters.Add("@ADDRESS4", SqlDbType.VarChar);
                parameter8.SourceColumn = "ADDRESS4";
                SqlParameter parameter9 = da.UpdateCommand.Parameters.Add("@ADDRESS5", SqlDbType.VarChar);
                parameter9.SourceColumn = "ADDRESS5";
                SqlParameter parameter10 = da.UpdateCommand.Parameters.Add("@PINCODE", SqlDbType.VarChar);
                parameter10.SourceColumn = "PINCODE";
                SqlParameter parameter11 = da.UpdateCommand.Parameters.Add("@STATEID", SqlDbType.Int);
                parameter11.SourceColumn = "STATEID";
                SqlParameter parameter12 = da.UpdateCommand.Parameters.Add("@CODE", SqlDbType.TinyInt);
                parameter12.SourceColumn = "DEDUCTEECODE";
                // As in the F007 version, DEDUCTEEID is read from the original row version.
                parameter.SourceVersion = DataRowVersion.Original;
                
                foreach (DataRow dr in srcTable.Rows)
                {
                    foreach (DataRow dr2 in destTable.Rows)
                    {
                        if ((Convert.ToInt32(dr2["DEDUCTEEID"]) == Convert.ToInt32(dr["DEDUCTEEID"])))
                        {
                            // Copies the name, the address lines with CITY into ADDRESS5, the pin
                            // code, the state and the deductee code; nothing else changes in the
                            // destination row.
                            dr2["NAME"] = dr["Name"].ToString();
                            dr2["ADDRESS1"] = dr["ADDRESS1"].ToString();
                            dr2["ADDRESS2"] = dr["ADDRESS2"].ToString();
                            dr2["ADDRESS3"] = dr["ADDRESS3"].ToString();
                            dr2["ADDRESS4"] = dr["ADDRESS4"].ToString();
                            dr2["ADDRESS5"] = dr["CITY"].ToString();
                            dr2["PINCODE"] = dr["PINCODE"].ToString();
                            dr2["STATEID"] = Convert.ToInt32(dr["STATEID"]);
                            dr2["DEDUCTEECODE"] = Convert.ToInt32(dr["DEDUCTEECODE"]);
                            break;
                        }
                    }
                }

                // Sends the changed rows through USP_TDS_UpdateExistingDeducteesNOPanUpdate in one
                // transaction.
                da.Update(destTable);
                destTable = null;
                srcTable = null;
                Transaction.Commit();
            }
            catch (Exception)
            {
                Result = false;
                Transaction.Rollback();
            }
            finally
            {
                if ((Conn != null) && (Conn.State == ConnectionState.Open))
                {
                    Conn.Close();
                    Conn.Dispose();
                }
            }

            return Result;
        }

        /// <summary>
        /// Returns the first result table of branches listed for one month ID.
        /// </summary>
        public override DataTable GetExistingBranches(int monthID)
        {
            DbCommand Cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetExistingBranchesHavingDeductions",
                CommandType = CommandType.StoredProcedure
            };

            Cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
            return DB.GetDataSet(Cmd).Tables[0];
        }

        public override void UpdateDeducteeMaster(string textToUpdate)
        {
            DbCommand Cmd = new SqlCommand();
            Cmd.CommandType = CommandType.StoredProcedure;
            Cmd.CommandText = "USP_TDS_UPDATEXML";
            Cmd.Parameters.Add(new SqlParameter("@EMPDATA", textToUpdate));
            DB.ExecuteNonQuery(Cmd);
        }


        /// <summary>
        /// Runs USP_TDS_UPDATEPANREFERENCE with no parameters, so what it updates depends entirely
        /// on the procedure.
        /// </summary>
        public override void UpdatePanReference()
        {
            DbCommand Cmd = new SqlCommand();
            Cmd.CommandType = CommandType.StoredProcedure;
            Cmd.CommandText = "USP_TDS_UPDATEPANREFERENCE";
            DB.ExecuteNonQuery(Cmd);
        }

        /// <summary>
        /// Same call shape as UpdateDeducteeMaster, but against USP_TDS_UPDATEXMLSBP.
        /// </summary>
        public override void UpdateDeducteeMasterSBP(string textToUpdate)
        {
            DbCommand Cmd = new SqlCommand();
            Cmd.CommandType = CommandType.StoredProcedure;
            Cmd.CommandText = "USP_TDS_UPDATEXMLSBP";
            Cmd.Parameters.Add(new SqlParameter("@EMPDATA", textToUpdate));
            DB.ExecuteNonQuery(Cmd);
        }


        /// <summary>
        /// Saves one ImportStatus record's fields and returns the procedure's scalar, converted
        /// with Common.ConvertToInt.
        /// </summary>
        public override int SaveImportStatusDetail(ImportStatus ImportStatus)
        {
            int returnValue = 0;
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_SaveImportStatusDetail"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = ImportStatus.BranchID;
            cmd.Parameters.Add("@MONTHID", SqlDbType.Int).Value = ImportStatus.MonthId;
            cmd.Parameters.Add("@ISVALID", SqlDbType.Bit).Value = ImportStatus.IsValid;
            cmd.Parameters.Add("@ISREQACTIVE", SqlDbType.Bit).Value = ImportStatus.IsRequestActive;
            // QueueId is the only text field of the status record; the rest are sent as Int or
            // Bit.
            cmd.Parameters.Add("@QUEUEID", SqlDbType.VarChar).Value = ImportStatus.QueueId;
            cmd.Parameters.Add("@CURSTATUS", SqlDbType.Int).Value = ImportStatus.CurStatus;
            returnValue = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return returnValue;
        }

        /// <summary>
        /// Updates the status for one branch and month and returns the scalar converted with
        /// Common.ConvertToInt.
        /// </summary>
        public override int UpdateImportStatusDetail(int branchID, int monthID, bool isValid, int CurStatus, DateTime importedDate)
        {
            int returnValue = 0;
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_UpdateImportStatusDetail"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@MONTHID", SqlDbType.Int).Value = monthID;
            cmd.Parameters.Add("@ISVALID", SqlDbType.Bit).Value = isValid;
            cmd.Parameters.Add("@CURSTATUS", SqlDbType.Int).Value = CurStatus;
            // importedDate is sent as SmallDateTime, so it must fall between 1900-01-01 and
            // 2079-06-06, and it is rounded to the minute.
            cmd.Parameters.Add("@IMPORTEDDATE", SqlDbType.SmallDateTime).Value = importedDate;
            returnValue = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return returnValue;
        }

        /// <summary>
        /// Returns the status for one branch and month, built from the first result row, or null
        /// when there is no row or no reader; callers must check for null.
        /// </summary>
        public override ImportStatus GetImportStatus(int branchID, int monthID)
        {
            ImportStatus ImportStatus = null;
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetImportStatus",
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));

            DbDataReader reader = DB.GetDataReader(cmd);
            // Only the first row is read; any later rows are ignored.
            if (reader != null && reader.Read())
            {
                ImportStatus = GetImportStatusDetailFromReader(reader);
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();
            return ImportStatus;
        }

        /// <summary>
        /// Returns the scalar from USP_TDS_GetActiveMonthId for the branch, converted with
        /// Common.ConvertToInt.
        /// </summary>
        public override int GetActiveMonthId(int branchID)
        {
            int monthId = 0;
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetActiveMonthId"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            monthId = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return monthId;
        }

        /// <summary>
        /// Same read pattern as GetImportStatus, keyed by branch only, and it can likewise return
        /// null.
        /// </summary>
        public override ImportStatus GetCurImportDetails(int branchID)
        {
            ImportStatus ImportStatus = null;
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetCurImportDetails",
                CommandType = CommandType.StoredProcedure
            };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            DbDataReader reader = DB.GetDataReader(cmd);
            if (reader != null && reader.Read())
            {
                ImportStatus = GetImportStatusDetailFromReader(reader);
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();
            return ImportStatus;
        }

        /// <summary>
        /// Calls USP_TDS_UpdateCurReq for one branch and returns its scalar, converted with
        /// Common.ConvertToInt.
        /// </summary>
        public override int UpdateCurReq(int branchID)
        {
            int returnValue = 0;
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_UpdateCurReq"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            returnValue = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return returnValue;
        }

        /// <summary>
        /// Same call shape as UpdateCurReq, against USP_TDS_UpdateCurReqForNew.
        /// </summary>
        public override int UpdateCurReqForNew(int branchID)
        {
            int returnValue = 0;
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_UpdateCurReqForNew"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            returnValue = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return returnValue;
        }


        /// <summary>
        /// Records a row count for one branch and month and returns the procedure's scalar.
        /// </summary>
        public override int UpdateRecCount(int branchID, int monthID, int recCount)
        {
            int returnValue = 0;
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_UpdateRecCount"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@MONTHID", SqlDbType.Int).Value = monthID;
            cmd.Parameters.Add("@RECCOUNT", SqlDbType.Int).Value = recCount;
            returnValue = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return returnValue;
        }

        /// <summary>
        /// This overload takes branch codes as one string and uses the F008 lookup procedure; the
        /// int-branch overload above uses the F005 one.
        /// </summary>
        public override DataTable GetExistingDeductees(string branchCodes, string refNos)
        {
            DbCommand Cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetAllDeducteeIDsF008",
                CommandType = CommandType.StoredProcedure
            };

            Cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
            Cmd.Parameters.Add(new SqlParameter("@REFERENCENOS", refNos));
            return DB.GetDataSet(Cmd).Tables[0];
        }


        /// <summary>
        /// Deletes F010 records for the branch codes and month. The isNonTds flag is sent as is,
        /// and any exception becomes false.
        /// </summary>
        public override bool DeleteExistingF010Records(string branchCodes, int month, bool isNonTds)
        {
            Boolean Result = true;
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "USP_TDS_DeleteExistingF010Records";
                    cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                    cmd.Parameters.Add(new SqlParameter("@MONTH", month));
                    cmd.Parameters.Add(new SqlParameter("@ISNONTDS", isNonTds));
                    DB.ExecuteNonQuery(cmd);
                }
                catch
                {
                    Result = false;
                }
            }

            return Result;

        }

        /// <summary>
        /// Same pattern as the F010 delete, for F013 records, with no flag parameter.
        /// </summary>
        public override bool DeleteExistingF013Records(string branchCodes, int month)
        {
            Boolean Result = true;
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "USP_TDS_DeleteExistingF013Records";
                    cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                    cmd.Parameters.Add(new SqlParameter("@MONTH", month));
                    DB.ExecuteNonQuery(cmd);
                }
                catch
                {
                    Result = false;
                }
            }

            return Result;

        }

        /// <summary>
        /// Looks up deductees by branch codes, names and PANs, each sent as one string parameter.
        /// </summary>
        public override DataTable GetExistingDeducteesBasedonNamePan(string branchCodes, string names, string pans)
        {
            using (DbCommand Cmd = new SqlCommand("USP_TDS_GetAllDeducteeIDsBasedonNamePan"))
            {
                Cmd.CommandType = CommandType.StoredProcedure;
                Cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                Cmd.Parameters.Add(new SqlParameter("@NAMES", names));
                Cmd.Parameters.Add(new SqlParameter("@PANS", pans));
                return DB.GetDataSet(Cmd).Tables[0];
            }
        }

        /// <summary>
        /// This overload deletes by branch codes and quarter through
        /// USP_TDS_DeleteExistingF005Records, a different procedure from the branch-ID overload;
        /// any exception becomes false.
        /// </summary>
        public override Boolean DeleteExistingF005Records(string branchCodes, int quarter)
        {
            Boolean Result = true;
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "USP_TDS_DeleteExistingF005Records";
                    cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                    cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                    DB.ExecuteNonQuery(cmd);
                }
                catch
                {
                    Result = false;
                }
            };

            return Result;

        }

        /// <summary>
        /// Returns true only when the procedure's scalar converts to exactly 4.
        /// </summary>
        public override Boolean CheckEntryType(int branchId, int formId, int quarter, int partpaymentId)
        {
            Boolean isExists = false;
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "USP_TDS_CHECKENTRYTYPE";
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
                cmd.Parameters.Add(new SqlParameter("@FORMID", formId));
                cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                cmd.Parameters.Add(new SqlParameter("@PARTPAYMENTID", partpaymentId));
                // Example: a scalar of 4 gives true, while 3 or 5 gives false; Common.ConvertToInt
                // does the conversion before the comparison.
                isExists = (Common.ConvertToInt(DB.ExecuteScalar(cmd)) == 4);
            }

            return isExists;
        }
    }
}
