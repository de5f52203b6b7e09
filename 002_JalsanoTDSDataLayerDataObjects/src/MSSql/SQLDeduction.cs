/*
 * Reads and writes deduction records in SQL Server by running one stored procedure per method and
 * binding the caller's arguments as parameters. Single-step calls hand the command to DB and turn
 * the reader, scalar or DataSet it returns into business objects through the inherited
 * reader-mapping methods. Multi-step writes open a connection from DB.Connection, start a
 * SqlTransaction and run every step on one command, so all steps commit or roll back together. The
 * audit step shares that command and transaction. Sentinel arguments (-1, an empty string, zero
 * amounts, Common.DefaultDate) mean "leave this parameter out", so the procedure gets no value for
 * it.
 */
#region Imports
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
#endregion

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Overrides the DeductionDAO members with SQL Server commands and keeps no state of its own
    /// between calls: every method builds, runs and releases its own command, so calls may come in
    /// any order.
    /// </summary>
    public class SQLDeduction : DeductionDAO
    {
        #region Public Methods
        /// <summary>
        /// Saves one deduction as two rows by calling the single-row SaveDeductionDetail twice on
        /// the same object. The first pass saves the deduction exactly as the caller built it. The
        /// second pass overwrites its amounts, rates, dates and flags with the second-deduction
        /// arguments and saves again. The caller's object is changed in place and keeps the
        /// second-pass values afterwards.
        /// </summary>
        public override int[] SaveDeductionDetail(Deduction deduction, double paymentMade, double itRate, double totalTDS, double rpAmount1, double rpAmount2, int nonDedReason, DateTime currentDate, int finYear, bool IsSecondDeductionIncluded, bool IsThresholdCrossed, double SecDedSurRate, double SecDedSurAmt, double SecEduCessRate, double SecEduCessAmt, double SecDedDeductedAmt, double SecDedTaxDeductedRate)
        {
            // Slot 0 receives the result of the first save and slot 1 the result of the second.
            // Each slot holds whatever the single-row save returned: a scalar converted to int, -1
            // when the audit step failed, or 1 when no save procedure ran.
            int[] returnVal = new int[2];

            // Exactly two passes are made. Pass 0 has no field changes, so the first row is stored
            // from the values the caller already set on the deduction.
            for (int i = 0; i < 2; i++)
            {
                // Only the second pass rewrites the object. Because these assignments happen after
                // the first save has returned, the first row is never affected by them.
                if (i == 1)
                {
                    // PaymentMade and OriginalPaymentMade both receive paymentMade, so the second
                    // row starts with no difference between the current and original payment.
                    deduction.PaymentMade = paymentMade;
                    deduction.IncomeTaxRate = itRate;
                    deduction.IncomeTax = totalTDS;
                    deduction.OriginalPaymentMade = paymentMade;
                    deduction.OriginalIncomeTax = totalTDS;
                    // TaxDeducted, OriginalTaxDeducted and TaxDeductedRate are set here from
                    // totalTDS and itRate and set again further down from the Sec* arguments. The
                    // later assignments are the ones the second save sends.
                    deduction.OriginalTaxDeducted = totalTDS;
                    deduction.TaxDeductedRate = itRate;
                    deduction.TaxDeducted = totalTDS;
                    deduction.ExcludeST = rpAmount1;
                    deduction.ServiceTax = rpAmount2;
                    // The cess values for the second row are copied from the object's own
                    // secSBCess and secKKCess fields, not from the method's arguments, so the
                    // caller must fill those fields before calling.
                    deduction.SBCess = deduction.secSBCess;
                    deduction.KKCess = deduction.secKKCess;
                    // When IsSecConLimitCrossed is true the second row is stored with
                    // non-deduction reason 0. Otherwise it takes nonDedReason. For example,
                    // IsSecConLimitCrossed = false and nonDedReason = 3 gives 3.
                    deduction.NonDeductionReason = deduction.IsSecConLimitCrossed ? 0 : nonDedReason;
                    // The date is currentDate unless the limit is not crossed and
                    // IsMultipleConcession is true. In that case it becomes Common.DefaultDate,
                    // and the save below then leaves @DEDUCTEDDATE out entirely.
                    deduction.DeductedDate = deduction.IsSecConLimitCrossed ? currentDate : (deduction.IsMultipleConcession ? Common.DefaultDate : currentDate);
                    // CertDetailID and CertNo follow the same branching as the date. The second
                    // row carries the sec certificate values only when the limit is not crossed
                    // and IsMultipleConcession is true. Otherwise it gets -1 and an empty
                    // certificate number.
                    deduction.CertDetailID = deduction.IsSecConLimitCrossed ? -1 : (deduction.IsMultipleConcession ? deduction.secCertDetailID : -1);
                    deduction.CertNo = deduction.IsSecConLimitCrossed ? string.Empty : (deduction.IsMultipleConcession ? deduction.secCertNo : string.Empty);
                    // IsThresholdCrossed becomes false only for a multiple concession whose limit
                    // is not crossed. In every other case it copies IsSecondDeductionIncluded.
                    deduction.IsThresholdCrossed = deduction.IsSecConLimitCrossed ? IsSecondDeductionIncluded : (deduction.IsMultipleConcession ? false : IsSecondDeductionIncluded);
                    // Checked case by case, this expression always evaluates to
                    // IsSecondDeductionIncluded. When that value is true the first branch returns
                    // true. When it is false, both remaining branches give false.
                    deduction.IsIncludedDeduction = IsSecondDeductionIncluded ? IsSecondDeductionIncluded : (deduction.IsMultipleConcession ? false : IsSecondDeductionIncluded);
                    deduction.SurchargeRate = SecDedSurRate;
                    deduction.Surcharge = SecDedSurAmt;
                    deduction.EducationCessRate = SecEduCessRate;
                    deduction.EducationCess = SecEduCessAmt;
                    // This assignment replaces the totalTDS value set above, so the second row's
                    // tax deducted is SecDedDeductedAmt. OriginalTaxDeducted and TaxDeductedRate
                    // are replaced the same way just below.
                    deduction.TaxDeducted = SecDedDeductedAmt;
                    deduction.OriginalSurcharge = SecDedSurAmt;
                    deduction.OriginalEducationCess = SecEduCessAmt;
                    deduction.OriginalTaxDeducted = SecDedDeductedAmt;
                    deduction.TaxDeductedRate = SecDedTaxDeductedRate;
                }
                // Neither pass is marked as an audit trail, so each pass runs the full save
                // procedure in its own transaction. If the second pass throws, the first row is
                // already committed and is not undone. If deduction.DeductionAudit is set, each
                // pass also writes an audit row, and its RecordID ends up holding the second
                // result.
                returnVal[i] = SaveDeductionDetail(deduction, false, finYear);
            }
            // The array is returned even when an element is -1 or not positive, so callers must
            // check each slot themselves.
            return returnVal;

        }
        /// <summary>
        /// Saves the deduction detail
        /// </summary>
        /// <param name="deduction">Deduction</param>
        /// <param name="IsAuditTrail">Is Audit Trail</param>
        /// <param name="finYear">Fin Year</param>
        /// <returns>Success status</returns>
        public override int SaveDeductionDetail(Deduction deduction, bool IsAuditTrail, int finYear)
        {
            // This value is returned unchanged when IsAuditTrail is true and no save procedure
            // runs. In that case the audit step below runs because 1 > 0.
            int retVal = 1;
            // The connection from DB.Connection is opened, used for one transaction, then closed
            // and disposed in the finally block. So each call has exclusive use of it.
            SqlConnection sqlConnection = (SqlConnection)DB.Connection;
            sqlConnection.Open();
            SqlCommand command = new SqlCommand();
            // The transaction covers the save procedure and the audit-trail procedure. The
            // deduction row and its audit row are therefore committed or rolled back together.
            SqlTransaction sqlTransaction = sqlConnection.BeginTransaction();
            try
            {
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = sqlConnection;
            command.Transaction = sqlTransaction;
            command.Parameters.Clear();
            // With IsAuditTrail true the whole parameter block is skipped and only the audit step
            // runs. It uses the RecordID the caller already placed on deduction.DeductionAudit.
            if (!IsAuditTrail)
            {
                command.CommandText = "USP_TDS_SaveDeductionDetails";
                command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = deduction.BranchId;
                command.Parameters.Add("@RTBRANCHID", SqlDbType.Int).Value = deduction.RTBranchID;
                // FormType and Quarter are cast to short before being bound to Int parameters. The
                // widening is lossless, so the procedure receives their numeric values.
                command.Parameters.Add("@FORMID", SqlDbType.Int).Value = (short)deduction.FormType;
                command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (short)deduction.Quarter;
                command.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = deduction.DeductionID;
                command.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = deduction.DeducteeID;
                command.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = deduction.EReturnID;
                command.Parameters.Add("@MODE", SqlDbType.Char).Value = deduction.Mode;
                command.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = deduction.SectionID;
                command.Parameters.Add("@AMTCASHDRAWN", SqlDbType.Decimal).Value = deduction.AmtCashDrawn;
                command.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = deduction.PaymentMade;
                command.Parameters.Add("@PAYMENTDATE", SqlDbType.SmallDateTime).Value = deduction.PaymentDate;
                command.Parameters.Add("@INCOMETAXRATE", SqlDbType.Decimal).Value = deduction.IncomeTaxRate;
                command.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = deduction.IncomeTax;
                command.Parameters.Add("@SURCHARGERATE", SqlDbType.Decimal).Value = deduction.SurchargeRate;
                command.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = deduction.Surcharge;
                command.Parameters.Add("@EDUCATIONCESSRATE", SqlDbType.Decimal).Value = deduction.EducationCessRate;
                command.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = deduction.EducationCess;
                command.Parameters.Add("@TAXRATE", SqlDbType.Decimal).Value = deduction.TaxDeductedRate;
                command.Parameters.Add("@TOTALDEDUCTED", SqlDbType.Decimal).Value = deduction.TaxDeducted;
                command.Parameters.Add("@ISTAXINFOEDITABLE", SqlDbType.Bit).Value = deduction.IsTaxInfoEditable;
                // Common.DefaultDate marks an unset date. The parameter is then left out rather
                // than sent, so no placeholder date reaches the procedure. CertDate and
                // InvoiceDate below follow the same rule.
                if (deduction.DeductedDate != Common.DefaultDate)
                    command.Parameters.Add("@DEDUCTEDDATE", SqlDbType.SmallDateTime).Value = deduction.DeductedDate;
                // NonDeductionReason is bound as TinyInt, so its value must fit SQL Server's 0 to
                // 255 range for the command to run.
                command.Parameters.Add("@NONDEDREASON", SqlDbType.TinyInt).Value = (short)deduction.NonDeductionReason;
                command.Parameters.Add("@REMARKS1", SqlDbType.VarChar).Value = deduction.Remarks1;
                command.Parameters.Add("@REMARKS3", SqlDbType.VarChar).Value = deduction.Remarks3;
                command.Parameters.Add("@ISBOOKENTRY", SqlDbType.Bit).Value = deduction.BookEntry;
                command.Parameters.Add("@ISGROSSINGUP", SqlDbType.Bit).Value = deduction.GrossingUp;
                command.Parameters.Add("@UTN", SqlDbType.Char).Value = deduction.UTN;
                command.Parameters.Add("@ISPANVALIDBYITD", SqlDbType.Bit).Value = deduction.IsPANValidatedByITD;
                command.Parameters.Add("@ORGINCOMETAX", SqlDbType.Decimal).Value = deduction.OriginalIncomeTax;
                command.Parameters.Add("@ORGSURCHARGE", SqlDbType.Decimal).Value = deduction.OriginalSurcharge;
                command.Parameters.Add("@ORGEDUCATIONCESS", SqlDbType.Decimal).Value = deduction.OriginalEducationCess;
                command.Parameters.Add("@ORGTOTALDEDUCTED", SqlDbType.Decimal).Value = deduction.OriginalTaxDeducted;
                command.Parameters.Add("@ORGPAYMENTMADE", SqlDbType.Decimal).Value = deduction.OriginalPaymentMade;
                command.Parameters.Add("@ADDITIONALFIELD1", SqlDbType.VarChar).Value = deduction.AdditionalField1;
                command.Parameters.Add("@PARTPAYMENTID", SqlDbType.Int).Value = deduction.PartPaymentID;
                command.Parameters.Add("@ISORIGINALENTRY", SqlDbType.TinyInt).Value = deduction.IsOriginalEntry;
                command.Parameters.Add("@ENTRYTYPE", SqlDbType.TinyInt).Value = deduction.EntryType;
                command.Parameters.Add("@BGLCODEID", SqlDbType.Int).Value = deduction.BGLCodeID;

                command.Parameters.Add("@REPORTPAYMENTID", SqlDbType.Int).Value = deduction.ReportPaymentID;
                command.Parameters.Add("@ISINCLUDEDDEDUCTION", SqlDbType.Bit).Value = deduction.IsIncludedDeduction;
                command.Parameters.Add("@EXCLUDEST", SqlDbType.Decimal).Value = deduction.ExcludeST;
                command.Parameters.Add("@SERVICETAX", SqlDbType.Decimal).Value = deduction.ServiceTax;
                command.Parameters.Add("@SBCESS", SqlDbType.Decimal).Value = deduction.SBCess;
                command.Parameters.Add("@KKCESS", SqlDbType.Decimal).Value = deduction.KKCess;
                command.Parameters.Add("@VALUEOFPURCHASE", SqlDbType.Decimal).Value = deduction.ValueOfPurchase;
                if (deduction.CertDate != Common.DefaultDate)
                    command.Parameters.Add("@CERTDATE", SqlDbType.SmallDateTime).Value = deduction.CertDate;
                // @ORDERID is sent only when a purchase order object is attached. Otherwise the
                // parameter is omitted rather than sent as null.
                if (deduction.purchaseOrder != null)
                    command.Parameters.Add("@ORDERID", SqlDbType.Int).Value = deduction.purchaseOrder.OrderID;
                command.Parameters.Add("@INCLUDEST", SqlDbType.Bit).Value = deduction.IncludeST;
                // The nullable amounts are bound only when they carry a value, so an empty
                // STAmount1 or STAmount2 leaves its parameter out.
                if (deduction.STAmount1.HasValue)
                    command.Parameters.Add("@ADDLAMOUNT1", SqlDbType.Decimal).Value = deduction.STAmount1;
                if (deduction.STAmount2.HasValue)
                    command.Parameters.Add("@ADDLAMOUNT2", SqlDbType.Decimal).Value = deduction.STAmount2;
                if (deduction.InvoiceDate != Common.DefaultDate)
                    command.Parameters.Add("@INVOICEDATE", SqlDbType.DateTime).Value = deduction.InvoiceDate;
                command.Parameters.Add("@INVOICENO", SqlDbType.VarChar).Value = deduction.InvoiceNo;
                command.Parameters.Add("@CERTNO", SqlDbType.VarChar).Value = deduction.CertNo;
                command.Parameters.Add("@TDSRATEASPER", SqlDbType.Char).Value = deduction.TDSRateasPer;
                command.Parameters.Add("@ACKNO", SqlDbType.VarChar).Value = deduction.AckNo;
                command.Parameters.Add("@REMITTANCEID", SqlDbType.Int).Value = deduction.RemittanceID;
                command.Parameters.Add("@COUNTRYID", SqlDbType.Int).Value = deduction.CountryID;
                command.Parameters.Add("@CERTDETAILID", SqlDbType.Int).Value = deduction.CertDetailID;
                command.Parameters.Add("@FINYEAR", SqlDbType.Int).Value = finYear;
                command.Parameters.Add("@ISTHRESHOLDCROSSED", SqlDbType.Bit).Value = deduction.IsThresholdCrossed;
                // @TRANSSTATUS is fixed at 2 only when there is no audit object. When an audit is
                // attached, the status is instead recorded by the audit procedure after the save.
                if (deduction.DeductionAudit == null)
                {
                    command.Parameters.Add("@TRANSSTATUS", SqlDbType.Int).Value = 2;
                }
                command.Parameters.Add("@EMAILDED", SqlDbType.VarChar).Value = deduction.emailDed;
                command.Parameters.Add("@CONTACTNODED", SqlDbType.VarChar).Value = deduction.contactNoDed;
                command.Parameters.Add("@ADDRESSDED", SqlDbType.VarChar).Value = deduction.addressDed;
                command.Parameters.Add("@IDENTNUMDED", SqlDbType.VarChar).Value = deduction.identNumDed;
                // The procedure's single scalar result, converted to int, becomes the method's
                // result. It is also used as the audit RecordID, so a value of 0 or less means no
                // audit row is written.
                retVal = Common.ConvertToInt(command.ExecuteScalar());
                // The audit row is tied to the row just saved by copying the returned value into
                // RecordID before the audit procedure runs.
                if (deduction.DeductionAudit != null)
                    deduction.DeductionAudit.RecordID = retVal;
                
            }// end IsAuditTrail
            // The audit procedure runs only for a positive result with an audit attached. When it
            // reports failure, both the save and the audit are rolled back and -1 is returned. In
            // all other cases, including a result of 0 or less, the transaction is committed.
            if (retVal > 0 
                && deduction.DeductionAudit != null)// Audit Trail to track the status of the deduction
            {

                // UpdateDeductionStatus reuses this command, so it runs on the same connection and
                // inside the same transaction as the save.
                if (UpdateDeductionStatus(command, deduction.DeductionAudit))
                {
                    sqlTransaction.Commit();
                }
                else
                {
                    // -1 tells the caller that the row was not kept, because the rollback below
                    // also discards the saved deduction.
                    retVal = -1;
                    sqlTransaction.Rollback();
                }
            }//end audit transaction update
            else
                sqlTransaction.Commit();
            }
            catch
            {
                // Any exception from either procedure rolls back both. The exception is then
                // rethrown, so the caller sees the failure instead of a return code.
                sqlTransaction.Rollback();
                throw;
            }
            finally
            {
                // The command, connection and transaction are all released here whether the work
                // committed, rolled back or threw.
                command.Dispose();
                if (sqlConnection.State != ConnectionState.Closed)
                {
                    sqlConnection.Close();
                }
                sqlConnection.Dispose();
            }
            return retVal;
        }// end SaveDeductionDetail

        /// <summary>
        /// Updates the Deduction Status by using the audit class
        /// </summary>
        /// <param name="cmd">SqlCommand</param>
        /// <param name="audit">Object of Audit class</param>
        /// <returns>status</returns>
        private bool UpdateDeductionStatus(SqlCommand cmd, Audit audit)
        {
            // Runs the audit-trail procedure on the caller's command and reports success as true
            // only when the procedure's scalar, converted to int, is greater than 0.
            bool retVal = true;
            try
            {
                // The command text and parameters are replaced on the shared command. A caller
                // that needs the previous parameters after this call must rebuild them.
                cmd.CommandText = "USP_TDS_SaveDeductionAuditTrail";
                // Clearing is required because the shared command still holds the save procedure's
                // parameters. Leftover names would otherwise be sent to the audit procedure.
                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("@USERID", audit.UserID));
                cmd.Parameters.Add(new SqlParameter("@TRANSSTATUS", audit.TransStatus));
                cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", audit.RecordID));
                cmd.Parameters.Add(new SqlParameter("@AUDITDATE", audit.AuditDate));
                cmd.Parameters.Add(new SqlParameter("@AUDITREMARKS", audit.AuditRemarks));
                cmd.Parameters.Add(new SqlParameter("@AUDITTYPE", (int)audit.AuditType));
                // A scalar of 0, or one that converts to 0, counts as failure. That makes the
                // calling method roll back the whole transaction.
                retVal = Common.ConvertToInt(cmd.ExecuteScalar()) > 0;
            }// end try for saving the audit trail
            catch (Exception)
            {
                // Exceptions are swallowed and turned into false. The caller's transaction then
                // rolls back through its normal failure branch, not through its catch block.
                retVal = false;
            }
            return retVal;
        }//end UpdateDeductionStatus

        /// <summary>
        /// Saves the Unpaid Report Payment Details
        /// </summary>
        /// <param name="deduction">Deduction</param>
        /// <returns>Success status</returns>
        public override int SaveReportPaymentDetails(Deduction deduction)
        {
            // Returns the DB.ExecuteNonQuery result converted to int. This is the value the call
            // reports after running the report payment save procedure.
            int retVal = 0;
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_SaveReportPaymentDetails"
            };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", deduction.BranchId));
            dbCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", deduction.DeducteeID));
            // BGLCodeID is cast to short before binding, so its value must fit in a 16-bit signed
            // integer (up to 32767).
            dbCommand.Parameters.Add(new SqlParameter("@BGLCODEID", (short)deduction.BGLCodeID));
            dbCommand.Parameters.Add(new SqlParameter("@PAYMENTAMOUNT", deduction.PaymentMade));
            dbCommand.Parameters.Add(new SqlParameter("@EXCLUDESERVICETAX", deduction.ExcludeST));
            dbCommand.Parameters.Add(new SqlParameter("@SERVICETAX", deduction.ServiceTax));
			dbCommand.Parameters.Add(new SqlParameter("@PARENTBRANCHID", deduction.ParentBranchId));
			dbCommand.Parameters.Add(new SqlParameter("@SBCESS", deduction.SBCess));
			dbCommand.Parameters.Add(new SqlParameter("@KKCESS", deduction.KKCess));
			// An empty BillNo leaves @BILLNUM out, and a Common.DefaultDate BillDate leaves
			// @BILLDATE out.
			if (deduction.BillNo != "")
                dbCommand.Parameters.Add(new SqlParameter("@BILLNUM", deduction.BillNo));
            if (deduction.BillDate != Common.DefaultDate)
                dbCommand.Parameters.Add(new SqlParameter("@BILLDATE", deduction.BillDate));
            // Both branches end up sending the report payment ID's value, so @REPORTID is always
            // present. It carries -1 when no report payment ID is set.
            if (deduction.ReportPaymentID != -1)
            {
                dbCommand.Parameters.Add(new SqlParameter("@REPORTID", deduction.ReportPaymentID));
            }
            else
            {
                dbCommand.Parameters.Add(new SqlParameter("@REPORTID", -1));
            }

			// @NATOFSERVICE is sent only for a non-empty value. Both null and "" leave it out.
			if (!string.IsNullOrEmpty(deduction.NatureOfService))
				dbCommand.Parameters.Add(new SqlParameter("@NATOFSERVICE", deduction.NatureOfService));
			retVal = Common.ConvertToInt(DB.ExecuteNonQuery(dbCommand));
            dbCommand.Dispose();
            return retVal;
        }

        /// <summary>
        /// Updates the Parked Amount
        /// </summary>
        /// <param name="branchID">BranchID</param>
        /// <param name="formType">Form Tape</param>
        /// <param name="month">Month</param>
        /// <param name="editParkAmt">Eitted Park amount</param>
        /// <param name="accountNO">Account No</param>
        /// <returns>Success Status</returns>
        public override int UpdateParkedAmount(int branchID, string formType, string month, double editParkAmt, string accountNO)
        {
            // Returns the DB.ExecuteNonQuery result for the parked-amount update, converted to
            // int.
            int retVal = 0;
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_UpdateParkedUnmatchedAmt"
            };
            // All five values are always sent. There are no sentinel checks here, so the caller
            // must supply every argument.
            SqlParameter[] sqlParams = {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMTYPE", formType),
                new SqlParameter("@MONTH", month),
                new SqlParameter("@EDITAMOUNT", editParkAmt),
                new SqlParameter("@ACCOUNTNO", accountNO)                           
            };
            dbCommand.Parameters.AddRange(sqlParams);
            retVal = Common.ConvertToInt(DB.ExecuteNonQuery(dbCommand));
            dbCommand.Dispose();
            return retVal;
        }

        #region Deduction Details

        /// <summary>
        /// Gets all the Deduction Details
        /// </summary>
        /// <param name="startRow">StartRow</param>
        /// <param name="pageSize">PageSize</param>
        /// <param name="branchID">BranchID</param>
        /// <param name="formID">FormID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="IsSuperAdmin">If True it will check super admin privilege</param>
        /// <param name="name">Deductee Name</param>
        /// <param name="pan">Deductee's PAN Avaialbe</param>
        /// <param name="sectionID">Section ID</param>
        /// <param name="amtFrom">Amount From</param>
        /// <param name="amtTo">Amount To</param>
        /// <param name="paidDateFrom">Paid date from</param>
        /// <param name="paidDateTo">Paid date to</param>
        /// <param name="taxAmtFrom">Tax amount from</param>
        /// <param name="taxAmtTo">Tax amount to</param>
        /// <param name="taxDateFrom">Tax date From</param>
        /// <param name="taxDateTo">Tax date to</param>
        /// <param name="IsChecker">If True is Checker</param>
        /// <param name="nonDedReason">Reason for non-deduction</param>
        /// <param name="referenceNo">Reference number</param>
        /// <param name="transactionStatus">Transaction Status</param>
        /// <returns>List of Deductions</returns>
        public override List<Deduction> GetDeductionDetails(int startRow, int pageSize, int branchID, 
            int formID, int quarter, bool IsSuperAdmin, int serialNo, string name, int pan, 
            string sectionID, double amtFrom, double amtTo, DateTime paidDateFrom, 
            DateTime paidDateTo, double taxAmtFrom,double taxAmtTo , DateTime taxDateFrom, 
            DateTime taxDateTo, bool IsChecker, int nonDedReason, string referenceNo,
            int transactionStatus, string orderBy, bool isABConcept, int hoBranchID, bool isZoClick, string branchCode, string AccNo, string uniqueRefNo,
            string panRefNo = null)
        {
            
            // isABConcept chooses between the two paged procedures. GetDeductionsCount uses the
            // same switch to choose its matching count procedure.
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = isABConcept ? "USP_TDS_GetAllDeductionDetailsPaged05" : "USP_TDS_GetAllDeductionDetailsPaged"
            };

            // The page is selected by @StartRow and @PageSize. The grid layer computes these from
            // its page index.
            dbCommand.Parameters.Add("@StartRow", SqlDbType.Int).Value = startRow;
            dbCommand.Parameters.Add("@PageSize", SqlDbType.Int).Value = pageSize;
            dbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            dbCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            dbCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            dbCommand.Parameters.Add("@ISSUPERADMIN", SqlDbType.Bit).Value = IsSuperAdmin;
            dbCommand.Parameters.Add("@SERIALNO", SqlDbType.Int).Value = serialNo;
            dbCommand.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            dbCommand.Parameters.Add("@SECTIONID", SqlDbType.VarChar).Value = sectionID;
            dbCommand.Parameters.Add("@AMTFROM", SqlDbType.Decimal).Value = amtFrom;
            dbCommand.Parameters.Add("@AMTTO", SqlDbType.Decimal).Value = amtTo;
            dbCommand.Parameters.Add("@PAN", SqlDbType.Int).Value = pan;
            dbCommand.Parameters.Add("@ISCHECKER", SqlDbType.Bit).Value = IsChecker;
            dbCommand.Parameters.Add("@NONDEDREASON", SqlDbType.Int).Value = nonDedReason;
            // The four date filters are optional. Common.DefaultDate leaves a bound out, so a
            // search with only a start date sends only @PAIDDATEFROM.
            if (paidDateFrom != Common.DefaultDate)
                dbCommand.Parameters.Add("@PAIDDATEFROM", SqlDbType.SmallDateTime).Value = paidDateFrom;
            if (paidDateTo != Common.DefaultDate)
                dbCommand.Parameters.Add("@PAIDDATETO", SqlDbType.SmallDateTime).Value = paidDateTo;
            dbCommand.Parameters.Add("@TAXAMTFROM", SqlDbType.Decimal).Value = taxAmtFrom;
            dbCommand.Parameters.Add("@TAXAMTTO", SqlDbType.Decimal).Value = taxAmtTo;
            if (taxDateFrom != Common.DefaultDate)
                dbCommand.Parameters.Add("@TAXDATEFROM", SqlDbType.SmallDateTime).Value = taxDateFrom;
            if (taxDateTo != Common.DefaultDate)
                dbCommand.Parameters.Add("@TAXDATETO", SqlDbType.SmallDateTime).Value = taxDateTo;
            dbCommand.Parameters.Add("@REFERENCENO", SqlDbType.VarChar).Value = referenceNo;
            // -1 means "any transaction status", so the parameter is omitted.
            if (transactionStatus != -1)
                dbCommand.Parameters.Add("@TRANSACTIONSTATUS", SqlDbType.Int).Value = transactionStatus;
            dbCommand.Parameters.Add("@ORDERBY", SqlDbType.VarChar).Value = orderBy;
            // Only the isABConcept procedure receives @HOBRANCHID and @ISZOCLICK. isZoClick is a
            // bool bound to an Int parameter, so the procedure receives 1 or 0.
            if (isABConcept)
            {
                dbCommand.Parameters.Add("@HOBRANCHID", SqlDbType.Int).Value = hoBranchID;
                dbCommand.Parameters.Add("@ISZOCLICK", SqlDbType.Int).Value = isZoClick;
            }
            dbCommand.Parameters.Add("@BRANCHCODE", SqlDbType.VarChar).Value = branchCode;
            dbCommand.Parameters.Add("@ACCNO", SqlDbType.VarChar).Value = AccNo;
			dbCommand.Parameters.Add("@UNIQUEREFNO", SqlDbType.VarChar).Value = uniqueRefNo;
            // A null panRefNo is sent as an empty string, so @PANREFNO is always present.
            dbCommand.Parameters.Add("@PANREFNO", SqlDbType.VarChar).Value = panRefNo == null ? "" : panRefNo.ToString();

            // The reader must be fully consumed by the mapping call before it is closed below. The
            // mapped list is the only thing kept.
            DbDataReader reader = DB.GetDataReader(dbCommand);
            List<Deduction> deductions = GetDeductionsCollectionForGrid(reader);

            // The null check keeps cleanup from throwing when no reader comes back. The method
            // then returns whatever the mapping method produced from a null reader.
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();
                
            return deductions;
        }

        /// <summary>
        /// Gets the updated report payment details
        /// </summary>
        /// <param name="startRow">Start Row</param>
        /// <param name="pageSize">Page Size</param>
        /// <param name="branchID">Branch ID</param>
        /// <param name="parentBranchID">Parent branch id</param>
        /// <param name="name">Deductee Name</param>
        /// <param name="bglCode">BGL Code</param>
        /// <param name="isST">Is ST</param>
        /// <returns>Updated report payment details list</returns>
        public override List<Deduction> GetUpdatedReportPaymentDetails(int startRow, int pageSize, int branchID, int parentBranchID, string name, string bglCode, bool isST)
        {

            // Runs the paged report-payment procedure. Name and BGL code filters are optional;
            // branch, parent branch and the ST flag are always sent.
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetUpdatedReportPaymentDetails"
            };

            dbCommand.Parameters.Add(new SqlParameter("@STARTROW", startRow));
            dbCommand.Parameters.Add(new SqlParameter("@PageSize", pageSize));
            dbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            dbCommand.Parameters.Add("@PARENTBRANCHID", SqlDbType.Int).Value = parentBranchID;

            // Only exactly string.Empty skips the filter. A null name is still added as a
            // parameter with a null value.
            if (name != string.Empty)
                dbCommand.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            if (bglCode != string.Empty)
                dbCommand.Parameters.Add("@BGLCODE", SqlDbType.VarChar).Value = bglCode;

            dbCommand.Parameters.Add("@ISST", SqlDbType.Bit).Value = isST;

            DbDataReader reader = DB.GetDataReader(dbCommand);
            List<Deduction> deductions = GetUpdatedReportPaymentDetailsForGrid(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();
            
            return deductions;
        }

        
        /// <summary>
        /// Deletes the unpaid Report Payment Details
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="ID">ID</param>
        /// <returns>Success status</returns>
        public override bool DeleteReportPaymentDetails(int branchID, int ID)
        {
            // True when the delete procedure affects at least one row, according to the
            // DB.ExecuteNonQuery result converted to int. A delete that matches nothing returns
            // false.
            bool retval;
            DbCommand dbCmd = new SqlCommand
            {
                CommandText = "USP_TDS_DeleteReportPaymentDetails",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] sqlParams = {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@ID", ID)
            };
            dbCmd.Parameters.AddRange(sqlParams);
            // Zero affected rows converts to false, so deleting an ID that does not exist reports
            // failure.
            retval = Common.ConvertToInt(DB.ExecuteNonQuery(dbCmd)) > 0;
            dbCmd.Dispose();
            return retval;
        }
        /// <summary>
        /// Gets the updated Report Payment Details Count
        /// </summary>
        /// <param name="branchID">BranchID</param>
        /// <param name="name">Deductee Name</param>
        /// <param name="bglCode">BGL Code</param>
        /// <param name="isST">Is ST</param>
        /// <returns>Updated report payment details count</returns>
        public override int GetUpdatedReportPaymentDetailsCount(int branchID, string name, string bglCode, bool isST)
        {
            // Counts report payments for the same filters as GetUpdatedReportPaymentDetails, minus
            // the paging and parent-branch values.
            int retVal = 0;
            SqlCommand dbCommand = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetUpdatedReportPaymentDetailsCount"
            };

            dbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;

            // The empty-string checks match the paged query, so a count and its page list are
            // computed with the same filters.
            if (name != string.Empty)
                dbCommand.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            if (bglCode != string.Empty)
                dbCommand.Parameters.Add("@BGLCODE", SqlDbType.VarChar).Value = bglCode;

            dbCommand.Parameters.Add("@ISST", SqlDbType.Bit).Value = isST;

            // Convert.ToInt32 gives 0 for a null scalar but throws InvalidCastException if DBNull
            // comes back.
            retVal = Convert.ToInt32(DB.ExecuteScalar(dbCommand));
            return retVal;
        }

        /// <summary>
        /// Checks whether the report paymen ID exist in Deduction or not
        /// </summary>
        /// <param name="ReportPaymentID">Report Payment ID</param>
        /// <param name="BGLCodeID">BGL Code ID</param>
        /// <returns>Success Status</returns>
        public override bool CheckReportPaymentID(int ReportPaymentID, int BGLCodeID)
        {
            bool retVal;
            DbCommand dbCmd = new SqlCommand
            {
                CommandText = "USP_TDS_CheckReportPaymentIDInDeduction",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] sqlParams = {
                                           new SqlParameter("@REPORTPAYMENTID", ReportPaymentID),
                                           new SqlParameter("@BGLCODEID", BGLCodeID)
                                       };
            dbCmd.Parameters.AddRange(sqlParams);
            // True when the procedure's scalar is greater than zero, meaning the report payment ID
            // is found for that BGL code.
            retVal = Common.ConvertToInt(DB.ExecuteScalar(dbCmd)) > 0;
            dbCmd.Dispose();
            return retVal;
        }
        /// <summary>
        /// Gets all the Part Payment Deduction details
        /// </summary>
        /// <param name="branchID">branch id</param>
        /// <param name="formID">Form id</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="partPaymentID">Part Payment ID</param>
        /// <returns>List of Deductions</returns>
        public override List<Deduction> GetPartPaymentDeductionDetails(int branchID, int formID, int quarter, int partPaymentID)
        {
            

            // Lists the deductions behind one part payment, filtered by branch, form and quarter.
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetAllPartPaymentDeductionDetails"
            };
            dbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
           dbCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            dbCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            dbCommand.Parameters.Add("@PARTPAYMENTID", SqlDbType.Int).Value = partPaymentID;

            DbDataReader reader = DB.GetDataReader(dbCommand);
            // These rows are mapped with GetDeductionDetailFromReaderForGrid, not the collection
            // mapper used by GetDeductionDetails.
            List<Deduction> deductions = GetDeductionDetailFromReaderForGrid(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();
            return deductions;
        }






        /// <summary>
        /// Gets the count of all the Deduction Details
        /// </summary>
        /// <param name="branchID">BranchID</param>
        /// <param name="formID">FormID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="IsSuperAdmin">If True it will check super admin privilege</param>
        /// <param name="name">Deductee Name</param>
        /// <param name="pan">Deductee's PAN Avaialbe</param>
        /// <param name="sectionID">Section ID</param>
        /// <param name="amtFrom">Amount From</param>
        /// <param name="amtTo">Amount To</param>
        /// <param name="paidDateFrom">Paid date from</param>
        /// <param name="paidDateTo">Paid date to</param>
        /// <param name="taxAmtFrom">Tax amount from</param>
        /// <param name="taxAmtTo">Tax amount to</param>
        /// <param name="taxDateFrom">Tax date From</param>
        /// <param name="taxDateTo">Tax date to</param>
        /// <param name="IsChecker">If True is Checker</param>
        /// <param name="nonDedReason">Reason for non-deduction</param>
        /// <param name="referenceNo">Reference number</param>
        /// <param name="transactionStatus">Transaction Status</param>
        /// <returns>Count of Deductions</returns>
        public override int GetDeductionsCount(int branchID, int formID, int quarter, bool IsSuperAdmin,
            int serialNo, string name, int pan, string sectionID, double amtFrom, double amtTo,
            DateTime paidDateFrom, DateTime paidDateTo, double taxAmtFrom, double taxAmtTo,
            DateTime taxDateFrom, DateTime taxDateTo, bool IsChecker, int nonDedReason, string referenceNo,
            int transactionStatus, bool isABConcept, int hoBranchID, bool isZoClick, string branchCode)
        {
            // Returns the total row count for the same search as GetDeductionDetails, so that the
            // grid can compute its page count.
            int count = 0;
            
            // The AB-concept switch must stay aligned with GetDeductionDetails. Otherwise the
            // count and the pages would come from different procedures.
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = isABConcept ? "USP_TDS_GetAllDeductionDetailsCount05" : "USP_TDS_GetAllDeductionDetailsCount"
            };
            dbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            dbCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            dbCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            dbCommand.Parameters.Add("@ISSUPERADMIN", SqlDbType.Bit).Value = IsSuperAdmin;            
            dbCommand.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            dbCommand.Parameters.Add("@SECTIONID", SqlDbType.VarChar).Value = sectionID;
            // serialNo is bound here as VarChar, so the integer is sent as its text form.
            dbCommand.Parameters.Add("@SERIALNO", SqlDbType.VarChar).Value = serialNo;
            dbCommand.Parameters.Add("@AMTFROM", SqlDbType.Decimal).Value = amtFrom;
            dbCommand.Parameters.Add("@AMTTO", SqlDbType.Decimal).Value = amtTo;
            dbCommand.Parameters.Add("@PAN", SqlDbType.Int).Value = pan;
            dbCommand.Parameters.Add("@ISCHECKER", SqlDbType.Bit).Value = IsChecker;
            dbCommand.Parameters.Add("@NONDEDREASON", SqlDbType.Int).Value = nonDedReason;
            if (paidDateFrom != Common.DefaultDate)
                dbCommand.Parameters.Add("@PAIDDATEFROM", SqlDbType.SmallDateTime).Value = paidDateFrom;
            if (paidDateTo != Common.DefaultDate)
                dbCommand.Parameters.Add("@PAIDDATETO", SqlDbType.SmallDateTime).Value = paidDateTo;
            dbCommand.Parameters.Add("@TAXAMTFROM", SqlDbType.Decimal).Value = taxAmtFrom;
            dbCommand.Parameters.Add("@TAXAMTTO", SqlDbType.Decimal).Value = taxAmtTo;
            if (taxDateFrom != Common.DefaultDate)
                dbCommand.Parameters.Add("@TAXDATEFROM", SqlDbType.SmallDateTime).Value = taxDateFrom;
            if (taxDateTo != Common.DefaultDate)
                dbCommand.Parameters.Add("@TAXDATETO", SqlDbType.SmallDateTime).Value = taxDateTo;
            dbCommand.Parameters.Add("@REFERENCENO", SqlDbType.VarChar).Value = referenceNo;
            // As in the paged query, -1 means no transaction status filter.
            if (transactionStatus != -1)
                dbCommand.Parameters.Add("@TRANSACTIONSTATUS", SqlDbType.Int).Value = transactionStatus;

            // In the count path @BRANCHCODE is sent only for the AB-concept procedure. The paged
            // query sends it in both cases.
            if (isABConcept)
            {
                dbCommand.Parameters.Add("@HOBRANCHID", SqlDbType.Int).Value = hoBranchID;
                dbCommand.Parameters.Add("@ISZOCLICK", SqlDbType.Int).Value = isZoClick;
                dbCommand.Parameters.Add("@BRANCHCODE", SqlDbType.VarChar).Value = branchCode;
            }

            // A null scalar converts to 0 here, while DBNull would make Convert.ToInt32 throw.
            count = Convert.ToInt32(DB.ExecuteScalar(dbCommand));
            dbCommand.Dispose();
           return count;
        }
        #endregion

        #region Manage Deduction
        /// <summary>
        /// Gets the Linked Deduction Amounts of the challan
        /// </summary>
        /// <param name="challanID">Challan ID</param>
        /// <returns>DeductionAmount</returns>
        public override DeductionAmount GetLinkedDeductionsAmount(int challanID)
        {
            // Reads the totals of the deductions linked to one challan into a single
            // DeductionAmount.
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetLinkedDeductionsAmount"
            };
            SqlParameter[] parameters = { new SqlParameter("@CHALLANID", challanID) };
            dbCommand.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(dbCommand);
            DeductionAmount deductionAmount = GetDeductionAmountFromReader(reader);
            if (deductionAmount != null)
            {
                // IsSectionSame is filled with the section ID as text. It is only set when the
                // mapper returned an object.
                deductionAmount.IsSectionSame = deductionAmount.SectionID.ToString();
            }

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();
            return deductionAmount;
        }

        /// <summary>
        /// Gets the unlinked Deduction based on the date range
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <returns>List of Unlinked Deductions</returns>
        public override List<Deduction> GetUnlinkedDeductions(int branchID, int formID, int quarter)
        {

            // Runs the unlinked-deduction procedure with only branch, form and quarter.
            // GetUnlinkedDeductionsAutoLink runs the same procedure with three more parameters.
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetUnlinkedDeductionsOnQuarter"
            };

            SqlParameter[] parameters = { new SqlParameter("@BRANCHID", branchID),
                                      new SqlParameter("@FORMID", formID),
                                      new SqlParameter("@QUARTER", quarter)};
            dbCommand.Parameters.AddRange(parameters);

            DbDataReader reader = DB.GetDataReader(dbCommand);
            List<Deduction> deductions = GetUnlinkedDeductionsCollection(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();
              
            return deductions;
        }
        /// <summary>
        /// Gets the unlinked Deduction based on the date range
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="monthID">Challan Month ID</param>
        /// <param name="deductionOrder">Assending or Descending(0 or 1)</param>
        /// <returns>List of Unlinked Deductions</returns>
        public override List<Deduction> GetUnlinkedDeductionsAutoLink(int branchID, int formID, int quarter, int monthID, int deductionOrder, bool checkEntryTypeSection)
        {

            // Uses the same procedure as GetUnlinkedDeductions and adds the month, the sort order
            // and the entry-type check. The procedure therefore receives these extra values only
            // on the auto-link path.
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetUnlinkedDeductionsOnQuarter"
            };

            // Per its parameter documentation, deductionOrder is 0 or 1 and is passed to the
            // procedure as @DEDUCTIONORDER.
            SqlParameter[] parameters = { new SqlParameter("@BRANCHID", branchID),
                                      new SqlParameter("@FORMID", formID),
                                      new SqlParameter("@QUARTER", quarter),
                                      new SqlParameter("@MONTHID", monthID),
                                      new SqlParameter("@DEDUCTIONORDER", deductionOrder),
                                      new SqlParameter("@CHECKENTRYTYPESECTION", checkEntryTypeSection)
                                  };
            dbCommand.Parameters.AddRange(parameters);

            DbDataReader reader = DB.GetDataReader(dbCommand);
            List<Deduction> deductions = GetUnlinkedDeductionsCollection(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();

            return deductions;
        }

        /// <summary>
        /// Gets the unliked deductions count
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="sectionID">Section ID</param>
        /// <param name="name">Deductee Name</param>
        /// <param name="quarter">Quarter Available</param>
        /// <param name="fromDate">From Date</param>
        /// <param name="toDate">To Date</param>
        /// <returns>Count of Unliked Deductions</returns>
        public override int GetUnLinkedDeductionsCount(int branchID, int formID, int sectionID, string name, int quarter, DateTime fromDate, DateTime toDate, int deducteeCode, bool isSuperAdmin, bool IsAuditTrial,double fromAmount,double toAmount)
        {
            // Counts unlinked deductions for the search screen. The optional filters follow the
            // same sentinels as the paged search below, so both queries see the same rows.
            int count = 0;
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetUnLinkedDeductionsOnSearchCount"
            };
            dbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            dbCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            // Each optional filter has its own "not set" value: -1 for section, quarter and
            // deductee code, "" for name, Common.DefaultDate for dates, and 0 for amounts.
            if (sectionID != -1)
                dbCommand.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = sectionID;
            if (name != "")
                dbCommand.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            if (quarter != -1)
                dbCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            if (fromDate != Common.DefaultDate)
                dbCommand.Parameters.Add("@FROMDATE", SqlDbType.SmallDateTime).Value = fromDate;
            if (toDate != Common.DefaultDate)
                dbCommand.Parameters.Add("@TODATE", SqlDbType.SmallDateTime).Value = toDate;
            if (deducteeCode != -1)
                dbCommand.Parameters.Add("@DEDUCTEECODE", SqlDbType.Int).Value = deducteeCode;
            dbCommand.Parameters.Add("@ISSUPERADMIN", SqlDbType.Bit).Value = isSuperAdmin;
            dbCommand.Parameters.Add("@ISAUDITTRIAL", SqlDbType.Bit).Value = IsAuditTrial;
            // Because 0 means "not set", an amount bound of exactly zero cannot be sent as a
            // filter. For example, fromAmount = 0 with toAmount = 500 sends only @TOAMOUNT.
            if (fromAmount != 0)
                dbCommand.Parameters.Add("@FROMAMOUNT", SqlDbType.Decimal).Value = fromAmount;
            if (toAmount != 0)
                dbCommand.Parameters.Add("@TOAMOUNT", SqlDbType.Decimal).Value = toAmount;

            count = Convert.ToInt32(DB.ExecuteScalar(dbCommand));
            dbCommand.Dispose();
            return count;
        }
        /// <summary>
        /// Gets the unliked deductions
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="sectionID">Section ID</param>
        /// <param name="name">Deductee Name</param>
        /// <param name="quarter">Quarter Available</param>
        /// <param name="fromDate">From Date</param>
        /// <param name="toDate">To Date</param>
        /// <returns>List of Unliked Deductions</returns>
        public override List<BaseDeduction> GetUnlinkedDeductions(int branchID, int formID, int sectionID, string name, int quarter, DateTime fromDate, DateTime toDate, int deducteeCode, int StartRow, int PageSize, bool isSuperAdmin, bool IsAuditTrial, double fromAmount, double toAmount, int taxOrder)
        {
            // Runs the paged unlinked-deduction search and maps its rows to BaseDeduction objects.
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetUnLinkedDeductionsOnSearch"
            };
            dbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            dbCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            if (sectionID != -1)
                dbCommand.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = sectionID;
            if (name != "")
                dbCommand.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            if (quarter != -1)
                dbCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            if (fromDate != Common.DefaultDate)
                dbCommand.Parameters.Add("@FROMDATE", SqlDbType.DateTime).Value = fromDate;
            if (toDate != Common.DefaultDate)
                dbCommand.Parameters.Add("@TODATE", SqlDbType.DateTime).Value = toDate;
            if (deducteeCode != -1)
                dbCommand.Parameters.Add("@DEDUCTEECODE", SqlDbType.Int).Value = deducteeCode;
            // Paging values and the role flags are always sent, while the search filters above are
            // optional.
            dbCommand.Parameters.Add("@StartRow", SqlDbType.Int).Value = StartRow;
            dbCommand.Parameters.Add("@PageSize", SqlDbType.Int).Value = PageSize;
            dbCommand.Parameters.Add("@ISSUPERADMIN", SqlDbType.Bit).Value = isSuperAdmin;
            dbCommand.Parameters.Add("@ISAUDITTRIAL", SqlDbType.Bit).Value = IsAuditTrial;
            if (fromAmount != 0)
                dbCommand.Parameters.Add("@FROMAMOUNT", SqlDbType.Decimal).Value = fromAmount;
            if (toAmount != 0)
                dbCommand.Parameters.Add("@TOAMOUNT", SqlDbType.Decimal).Value = toAmount;
            dbCommand.Parameters.Add("@ORDER", SqlDbType.Int).Value = taxOrder;

            DbDataReader reader = DB.GetDataReader(dbCommand);
            List<BaseDeduction> deductions = GetBaseDeductions(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();
              
            return deductions;
        }

        /// <summary>
        /// Deletes Deduction Details
        /// </summary>
        /// <param name="deductionID">Deduction ID</param>
        /// <param name="IsDeduction">If deduction delete additional charges also</param>
        /// <returns>Success status</returns>
        public override bool DeleteDeductionDetails(int deductionID,bool IsDeduction)
        {
            // Deletes one deduction and its dependent records in a single transaction. It returns
            // true after commit, and false after any failure has been rolled back.
            SqlConnection sqlConnection = (SqlConnection)DB.Connection;
            sqlConnection.Open();
            // The transaction groups all four procedures. A failure in the last one also undoes
            // the earlier link and certificate deletions.
            SqlTransaction sqlTransaction = sqlConnection.BeginTransaction();

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Connection = sqlConnection;
                sqlCommand.Transaction = sqlTransaction;
                sqlCommand.Parameters.Clear();

                // The challan link is removed first, with IsDeduction passed through. The
                // dependent rows go before the deduction row itself.
                sqlCommand.CommandText = "USP_TDS_DeleteChallanLinkOnDeductionID";
                sqlCommand.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
                sqlCommand.Parameters.Add(new SqlParameter("@ISDEDUCTION", IsDeduction));
                sqlCommand.ExecuteNonQuery();

                // Delete the Form 16 Certificate Nos of the Deduction
                sqlCommand.Parameters.Clear();
                // Parameters are cleared before each step because the same command object runs all
                // four procedures in sequence.
                sqlCommand.CommandText = "USP_TDS_DeleteForm16CertificateNos";
                sqlCommand.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
                sqlCommand.ExecuteNonQuery();

                // Delete the Certificate Nos of the Deduction
                sqlCommand.Parameters.Clear();
                sqlCommand.CommandText = "USP_TDS_DeleteCertificateNos";
                sqlCommand.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
                sqlCommand.ExecuteNonQuery();
                
                sqlCommand.Parameters.Clear();
                // The deduction row itself is deleted last, after its links and certificate
                // numbers are gone.
                sqlCommand.CommandText = "USP_TDS_DeleteDeductionDetail";
                sqlCommand.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
                sqlCommand.ExecuteNonQuery();

                // Commit happens only when all four procedures have run without throwing.
                sqlTransaction.Commit();
                return true;
            }
            catch (Exception)
            {
                // The exception is swallowed after rollback, so the caller learns of the failure
                // only from the false result.
                sqlTransaction.Rollback();
                return false;
            }
            finally
            {
                if (sqlConnection.State != ConnectionState.Closed)
                {
                    sqlConnection.Close();
                }
                sqlConnection.Dispose();
            }
        }//end DeleteDeductionDetails

        /// <summary>
        /// Records the audit trail for the deduction of the given part payment
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="partPaymentID">Part payment ID</param>
        /// <param name="IsDeduction">Is from Deduction or Part payment</param>
        /// <param name="IsUsed">If True it is Used</param>
        /// <param name="audit">Audit details</param>
        /// <returns>success status</returns>
        public override bool DeleteDeductionDetail(int branchID, int formID, int quarter, int partPaymentID, bool IsDeduction, bool IsUsed, Audit audit)
        {
            // Writes an audit row for the first deduction of a part payment. No deduction data is
            // deleted in this method.
            bool retVal = true;
            // The ID lookup runs on its own connection and finishes before this method opens its
            // connection, so the two never overlap. The lookup returns an empty list if it fails.
            List<int> deductionIDs = GetDeductionIDsOnPartPaymentID(branchID, formID, quarter, partPaymentID, IsUsed);
            SqlConnection sqlConnection = (SqlConnection)DB.Connection;
            sqlConnection.Open();
            SqlTransaction sqlTransaction = sqlConnection.BeginTransaction();
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Connection = sqlConnection;
            sqlCommand.Transaction = sqlTransaction;
            try
            {                
                // With no audit object, the empty transaction is committed and true is returned.
                if (audit != null)
                {
                    // Only the first ID is audited. If the list is empty, the index throws inside
                    // the try, so the method rolls back and returns false.
                    audit.RecordID = deductionIDs[0];
                    if (UpdateDeductionStatus(sqlCommand, audit))
                    {
                        // UpdateDeductionStatus runs on this method's command and transaction, so
                        // its true or false decides between commit and rollback.
                        sqlTransaction.Commit();
                    }
                    else
                    {
                        retVal = false;
                        sqlTransaction.Rollback();
                    }
                }
                else
                    sqlTransaction.Commit();
            }
            catch (Exception)
            {
                // Any exception, including an empty ID list, leads here and gives false after
                // rollback.
                retVal = false;
                sqlTransaction.Rollback();
            }
            finally
            {
                if (sqlConnection.State != ConnectionState.Closed)
                {
                    sqlConnection.Close();
                }
                sqlConnection.Dispose();
            }
            return retVal;
        }
        /// <summary>
        /// Deletes the Deduction Details for the Deduction ID
        /// </summary>
        /// <param name="deductionID">Deduction ID</param>
        /// <returns>Success Status</returns>
        public override bool DeleteDeductionDetail(int deductionID, bool isPartPaymentDetail)
        {
            // Deletes a part-payment deduction and its certificate numbers in one transaction.
            // Unlike DeleteDeductionDetails, it does not remove any challan link first.
            SqlConnection sqlConnection = (SqlConnection)DB.Connection;
            sqlConnection.Open();
            SqlTransaction sqlTransaction = sqlConnection.BeginTransaction();
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Connection = sqlConnection;
                sqlCommand.Transaction = sqlTransaction;
                sqlCommand.Parameters.Clear();

                // The dependent certificate rows are deleted before the part-payment deduction
                // row, as in DeleteDeductionDetails.
                sqlCommand.CommandText = "USP_TDS_DeleteForm16CertificateNos";
                sqlCommand.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
                sqlCommand.ExecuteNonQuery();

                // Delete the Certificate Nos of the Deduction
                sqlCommand.Parameters.Clear();
                sqlCommand.CommandText = "USP_TDS_DeleteCertificateNos";
                sqlCommand.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
                sqlCommand.ExecuteNonQuery();

                sqlCommand.Parameters.Clear();
                // The deduction row itself is removed last, by the part-payment delete procedure.
                sqlCommand.CommandText = "USP_TDS_DeletePPDeductionDetail";
                sqlCommand.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
                sqlCommand.ExecuteNonQuery();

                sqlTransaction.Commit();
                return true;
            }
            catch
            {
                sqlTransaction.Rollback();
                return false;
            }
            finally
            {
                if (sqlConnection.State != ConnectionState.Closed)
                {
                    sqlConnection.Close();
                }
                sqlConnection.Dispose();
            }
        }
        /// <summary>
        /// Gets the Deduction IDs on the Part Payment ID
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="partPaymentID">Part Payment ID</param>
        /// <returns>List of Deduction IDs</returns>
        public override List<int> GetDeductionIDsOnPartPaymentID(int branchID, int formID, int quarter, int partPaymentID, bool IsUsed)
        {
            // Reads the deduction IDs of a part payment inside a transaction on a dedicated
            // connection. It returns an empty list when the lookup throws.
            SqlConnection sqlConnection = (SqlConnection)DB.Connection;
            sqlConnection.Open();
            SqlTransaction sqlTransaction = sqlConnection.BeginTransaction();
            SqlCommand sqlCommand = new SqlCommand
            {
                Connection = sqlConnection,
                Transaction = sqlTransaction
            };
            DbDataReader dataReader = null;
            List<int> deductionIDs = new List<int>();
            try
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_GetDeductionIDsOnPartPaymentID";
                sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
                sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
                sqlCommand.Parameters.Add("@PARTPAYMENTID", SqlDbType.Int).Value = partPaymentID;
                sqlCommand.Parameters.Add("@ISUSED", SqlDbType.Int).Value = IsUsed;
                // The reader is run directly on this command, so it uses this method's connection
                // and transaction.
                dataReader = sqlCommand.ExecuteReader();
                deductionIDs = GetDeductionIDsCollection(dataReader);
                if (dataReader != null)
                {
                    dataReader.Close();
                    dataReader.Dispose();
                }
                // Commit comes after the reader is closed. A connection cannot complete a
                // transaction while a reader is still open on it.
                sqlTransaction.Commit();

            }
            catch (Exception)
            {
                // The exception is swallowed, so a failed lookup looks to callers the same as a
                // part payment with no deductions.
                sqlTransaction.Rollback();
            }
            finally
            {
                sqlCommand.Dispose();
                if (sqlConnection.State != ConnectionState.Closed)
                {
                    sqlConnection.Close();
                }
                sqlConnection.Dispose();
            }
            // The list is returned in reader order, which is what DeleteDeductionDetail and
            // GetRTBranchCode rely on when they take the first or last ID.
            return deductionIDs;
        }
        /// <summary>
        /// Gets the Deduction Details 
        /// </summary>
        /// <param name="deductionID">Deduction ID</param>
        /// <returns>Deduction.</returns>
        public override Deduction GetDeductionDetail(int deductionID)
        {
            Deduction deduction = null;
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDeductionDetails"
            };
            SqlParameter param = new SqlParameter("@DEDUCTIONID", deductionID);
            dbCommand.Parameters.Add(param);
            DbDataReader dataReader = DB.GetDataReader(dbCommand);
            // Only the first row is read. The result stays null when there is no reader or no row.
            if (dataReader != null && dataReader.Read())
            {
                deduction = GetDeductionDetailOnDeductionIDFromReader(dataReader);
            }
            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            dbCommand.Dispose();
            return deduction;
        }

        /// <summary>
        /// Gets Updated Report Payment Detail
        /// </summary>
        /// <param name="branchID">BranchID</param>
        /// <param name="ID">ID</param>
        /// <returns>Deduction</returns>
        public override Deduction GetReportPaymentDetail(int branchID, int ID)
        {
            Deduction deduction = null;

            DbCommand dbCommand = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetUpdatedReportPaymentDetailsForEdit"
            };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@ID", ID));

            DbDataReader dataReader = DB.GetDataReader(dbCommand);
            // Like GetDeductionDetail, this reads a single row and returns null when nothing comes
            // back.
            if (dataReader != null && dataReader.Read())
            {
                deduction = GetReportPaymentDetailFromReader(dataReader);
            }
            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            dbCommand.Dispose();
            return deduction;
        }
        /// <summary>
        /// Gets the Deduction Details on the Part Payment ID
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="partPaymentID">Part Payment ID</param>       
        /// <returns>First Deduction Detail</returns>
        public override Deduction GetDeductionDetailOnPartPaymentID(int branchID, int formID, int quarter, int partPaymentID)
        {
           
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDeductionDetailsOnPartPaymentID"
            };
            SqlParameter[] parameters = { new SqlParameter("@BRANCHID", branchID),
                                        new SqlParameter("@FORMID", formID),
                                        new SqlParameter("@QUARTER", quarter),
                                        new SqlParameter("@PARTPAYMENTID", partPaymentID)
                                        };
            dbCommand.Parameters.AddRange(parameters);

            DbDataReader reader = DB.GetDataReader(dbCommand);

            // The whole result is mapped, but only its first deduction is returned.
            List<Deduction> deductions = GetDeductionsCollection(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();

            // An empty result gives null instead of throwing, so callers must null-check.
            if (deductions.Count > 0)
            {
                return deductions[0];
            }
            else
                return null;

        }
        /// <summary>
        /// Gets Deduction Detail on the DeductionID
        /// </summary>
        /// <param name="deductionID">Deduction ID</param>
        /// <returns>Deduction</returns>
        public override Deduction GetDeductionDetailOnDeductionID(int deductionID)
        {
          
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDeductionDetailsOnDeductionID"
            };
            SqlParameter[] parameters = { new SqlParameter("@DEDUCTIONID", deductionID) };
            dbCommand.Parameters.AddRange(parameters);

            DbDataReader reader = DB.GetDataReader(dbCommand);

            // Like the part-payment version, this maps every row and returns only the first one,
            // or null when there are none.
            List<Deduction> deductions = GetDeductionsCollection(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();
            if (deductions.Count > 0)
            {
                return deductions[0];
            }
            else
              return null;

        }

        #endregion
        /// <summary>
        /// Gets The Aggregate sum of Deduction Amounts based the selectedDeduction Amounts.
        /// </summary>
        /// <param name="selectedDeductions">Selected Deduction IDs</param>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="isSB">If True it is from SB</param>
        /// <returns>Deduction Amount</returns>
        public override DeductionAmount GetSelectedDeductionAmount(List<PartPayment> selectedDeductions, int branchID, int formID, bool isSB)
        {
            // Totals the amounts of the selected deductions by running one procedure call per
            // selection and adding each result into this object.
            DeductionAmount deductionAmount = new DeductionAmount();
            DbDataReader reader = null;

            SqlCommand sqlCommand = null;

            // sectionID and deducteeCode are taken from the first selection only, and later rows
            // are compared against them.
            int sectionID = 0;
            int deducteeCode = 0;
            // One command and one reader are created per selection. A list of n deductions
            // therefore makes n round trips.
            for (int i = 0; i < selectedDeductions.Count; i++)
            {
                // A new command per pass means each selection is sent with its own Quarter and
                // PartPaymentID.
                sqlCommand = new SqlCommand
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_GetSelectedUnLinkedDeductionAmount"
                };
                sqlCommand.Parameters.Clear();
                sqlCommand.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = selectedDeductions[i].DeductionID;
                sqlCommand.Parameters.Add("@PARTPAYMENTID", SqlDbType.Int).Value = selectedDeductions[i].PartPaymentID;
                sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
                sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = selectedDeductions[i].Quarter;
                reader = DB.GetDataReader(sqlCommand);
                DeductionAmount dedAmount = GetDeductionAmountFromReader(reader);
                // A selection whose procedure returns no row is skipped, without adding to the
                // totals.
                if (dedAmount != null)
                {
                    // The reference deductee code is set only when the selection at index 0
                    // returns a row. If it does not, the code stays 0 and later rows are compared
                    // against 0.
                    if (i == 0)
                    {
                        sectionID = dedAmount.SectionID;
                        deducteeCode = dedAmount.DeducteeCode;
                    }
                    // Only IncomeTax is rounded to two places after every addition. For example,
                    // 10.333 + 5.111 gives 15.44. Surcharge, cess and tax deducted are added
                    // without rounding.
                    deductionAmount.IncomeTax = Math.Round(deductionAmount.IncomeTax + dedAmount.IncomeTax, 2);
                    deductionAmount.Surcharge = deductionAmount.Surcharge + dedAmount.Surcharge;
                    deductionAmount.EducationCess = deductionAmount.EducationCess + dedAmount.EducationCess;
                    deductionAmount.TaxDeducted = deductionAmount.TaxDeducted + dedAmount.TaxDeducted;

                    // The same-deductee check applies only when isSB is true. Otherwise rows from
                    // different deductees are summed without any check.
                    if (isSB)
                    {                   
                        // The totals are updated before this check, so the returned amounts
                        // include the first mismatching row. With codes 5, 5, 7, the third row is
                        // added and then "-1" is returned.
                        if (deducteeCode != dedAmount.DeducteeCode)
                        {
                            deductionAmount.IsDeducteeCodeSame = "-1";
                            return deductionAmount;
                        }
                        else
                        {
                            deductionAmount.IsDeducteeCodeSame = deducteeCode.ToString();
                        }
                    }
            
                }
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                sqlCommand.Dispose();
            }
            // When every code matches, IsDeducteeCodeSame holds that code as text. It stays unset
            // when isSB is false.
            return deductionAmount;
        }

        /// <summary>
        /// Gets the Tax Sections
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <returns>List of Tax Sections</returns>
        public override List<TaxSections> GetTaxSections(int branchID, int formID, int quarter)
        {
            
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetTaxSections"
            };
            SqlParameter[] parameters = { new SqlParameter("@BRANCHID", branchID),
                                      new SqlParameter("@FORMID", formID),
                                      new SqlParameter("@QUARTER", quarter)
                                        };
            dbCommand.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(dbCommand);
            // GetTaxSecs uses the same mapper, so both methods return the same TaxSections shape.
            List<TaxSections> taxSections = GetTaxSectionsCollection(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();
            return taxSections;
            
        }
        /// <summary>
        /// Gets Unliked deductions based on SectionID or Name or both
        /// </summary>
        /// <param name="startRow">Start Row</param>
        /// <param name="pageSize">Page Size</param>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="sectionID">Section ID</param>
        /// <param name="dedName">Deductee Name</param>
        /// <returns>List of Unlinked Deductions</returns>
        public override List<Deduction> GetUnLinkedDeds(int startRow, int pageSize, int branchID, int formID, int quarter, int sectionID, string dedName)
        {
          
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetUnlinkedDeds"
            };
            // Every filter is always sent here, with no sentinel checks, so the procedure itself
            // must handle values meaning "no filter".
            SqlParameter[] parameters = { new SqlParameter("@StartRow", startRow),
                                      new SqlParameter("@PageSize", pageSize),
                                      new SqlParameter("@BRANCHID", branchID),
                                      new SqlParameter("@FORMID", formID),
                                      new SqlParameter("@QUARTER", quarter),
                                      new SqlParameter("@SECTIONID", sectionID),
                                      new SqlParameter("@DEDNAME", dedName)
                                        };
            dbCommand.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(dbCommand);
            List<Deduction> deductions = GetAllUnlinkedDedsCollection(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();
             
            return deductions;
        }
        /// <summary>
        /// Gets the tax section based on form ID
        /// </summary>
        /// <param name="formID">Form ID</param>
        /// <returns>Tax Sections</returns>
        public override List<TaxSections> GetTaxSecs(int formID)
        {
            
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetTaxSecs"
            };
            dbCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            DbDataReader reader = DB.GetDataReader(dbCommand);
            // GetTaxSectionsCollection maps these rows, as in GetTaxSections, and only the form
            // filter differs.
            List<TaxSections> taxSections = GetTaxSectionsCollection(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();
          
            return taxSections;
        }
        /// <summary>
        /// Gets the total Unlinked Deduction count
        /// </summary>
        /// <param name="branchID">BranchID</param>
        /// <param name="formID">FormID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="sectionID">SectionID</param>
        /// <param name="dedName">Deductee Name</param>
        /// <returns>Unlinked Deduction Count</returns>
        public override int GetUnlinkedDedsCount(int branchID, int formID, int quarter, int sectionID, string dedName)
        {
            int count = 0;
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetAllUnlinkedDedsCount"
            };
            SqlParameter[] parameters = { new SqlParameter("@BRANCHID", branchID),
                                      new SqlParameter("@FORMID", formID),
                                      new SqlParameter("@QUARTER", quarter),
                                      new SqlParameter("@SECTIONID", sectionID),
                                      new SqlParameter("@DEDNAME", dedName)
                                        };
            dbCommand.Parameters.AddRange(parameters);
            // The count takes the same filters as GetUnLinkedDeds without paging, so it gives the
            // total behind those pages.
            count = Convert.ToInt32(DB.ExecuteScalar(dbCommand));
           
            dbCommand.Dispose();
          
            return count;
        }

        /// <summary>
        /// Gets the Part Payment Deduction amount based on the Deduction ID 
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="deductionID">Deduction ID</param>
        /// <param name="partPaymentID">PArt Payment ID</param>
        /// <returns>Part Payment Amount</returns>
        public override PartPaymentAmount GetPartPaymentAmount(int branchID, int formID, int quarter, int deductionID, int partPaymentID)
        {
            
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetPPRemainingDeductionAmounts"
            };
            SqlParameter[] parameters = { new SqlParameter("@BRANCHID", branchID),
                                      new SqlParameter("@FORMID", formID),
                                      new SqlParameter("@QUARTER", quarter),
                                      new SqlParameter("@DEDUCTIONID", deductionID),
                                      new SqlParameter("@PARTPAYMENTID", partPaymentID)
                                        };
            dbCommand.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(dbCommand);
            // GetPartPaymentAmountFromReader maps the remaining amounts.
            // GetPartPaymentAmountTotals uses the same mapper for its totals.
            PartPaymentAmount partPaymentAmount = GetPartPaymentAmountFromReader(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();
           
            return partPaymentAmount;
        }
        /// <summary>
        /// Gets the total part payment amounts 
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="partPaymentID">Part Payment ID</param>
        /// <returns>Part Overall Part Payment Amount</returns>
        public override PartPaymentAmount GetPartPaymentAmountTotals(int branchID, int formID, int quarter, int partPaymentID)
        {

            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetPartPaymentAmountTotals"
            };
            SqlParameter[] parameters = { new SqlParameter("@BRANCHID", branchID),
                                      new SqlParameter("@FORMID", formID),
                                      new SqlParameter("@QUARTER", quarter),
                                      new SqlParameter("@PARTPAYMENTID", partPaymentID)
                                        };
            dbCommand.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(dbCommand);
            // The same mapper as GetPartPaymentAmount is used, so both return the same
            // PartPaymentAmount fields.
            PartPaymentAmount partPaymentAmount = GetPartPaymentAmountFromReader(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();
            
            return partPaymentAmount;
        }
        /// <summary>
        /// Checks the part payment detail availability
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="partPaymentID">PartPayment ID</param>
        /// <returns>Part Pament Status</returns>
        public override bool IsPartPaymentDetailAvailable(int branchID, int formID, int quarter, int partPaymentID)
        {
            bool retVal;
            DbCommand dbCmd = new SqlCommand
            {
                CommandText = "USP_TDS_IsPartPaymentDetailAvailable",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] sqlParams = {
                                            new SqlParameter("@BRANCHID", branchID),
                                            new SqlParameter("@FORMID", formID),
                                            new SqlParameter("@QUARTER", quarter),
                                            new SqlParameter("@PARTPAYMENTID", partPaymentID)
                                       };
            dbCmd.Parameters.AddRange(sqlParams);
            // Available means the procedure's scalar, converted to int, is greater than zero.
            retVal = Common.ConvertToInt(DB.ExecuteScalar(dbCmd)) > 0;
            dbCmd.Dispose();
            return retVal;
        }

        /// <summary>
        /// Gets the Deductions For Bulk Delete
        /// </summary>
        /// <param name="pageIndex">Page Index</param>
        /// <param name="pageSize">Page Size</param>
        /// <param name="branchID">BranchID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="section">Section ID</param>
        /// <param name="IsChecker">Is Checker</param>
        /// <param name="month">Month ID</param>
        /// <returns>Deductions for bulk delete</returns>
        public override List<Deduction> GetDeductionsForBulkDelete(int pageIndex, int pageSize, int branchID, int formID, int quarter, int section, bool IsChecker,int month)
        {

            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetDeductionsForBulkDelete",
                CommandType = CommandType.StoredProcedure
            };
            dbCommand.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
            dbCommand.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            dbCommand.Parameters.Add(new SqlParameter("@ISCHECKER", IsChecker));
            dbCommand.Parameters.Add(new SqlParameter("@SECTION", section));
            dbCommand.Parameters.Add(new SqlParameter("@MONTH", month));

            DbDataReader reader = DB.GetDataReader(dbCommand);

            // This call resolves to the reader-mapping overload of GetDeductionsForBulkDelete, not
            // to this method, because its argument is a DbDataReader.
            List<Deduction> deductions = GetDeductionsForBulkDelete(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();

            return deductions;
        }
        /// <summary>
        /// Gets the count of deduction records in the selected branch
        /// </summary>
        /// <param name="branchID">BranchID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="section">Section ID</param>
        /// <param name="IsChecker">Is Checker</param>
        /// <param name="month">Month ID</param>
        /// <returns>Deduction count</returns>
        public override int GetDeductionsCount(int branchID, int formID, int quarter, int section, bool IsChecker, int month)
        {
            int count = 0;
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDeductionsCountForBulkDelete"
            };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            dbCommand.Parameters.Add(new SqlParameter("@ISCHECKER", IsChecker));
            dbCommand.Parameters.Add(new SqlParameter("@SECTION", section));
            dbCommand.Parameters.Add(new SqlParameter("@MONTH", month));
            // Counts the rows the bulk-delete page query covers, using the same six filters
            // without paging.
            count = Common.ConvertToInt(DB.ExecuteScalar(dbCommand));
           
            dbCommand.Dispose();
            return count;
        }
        /// <summary>
        /// Gets all Unlinked Deductions on the search criteria
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="sectionID">Section ID </param>
        /// <param name="name">Deductee Name</param>
        /// <param name="quarter">Quarter (-1)</param>
        /// <param name="fromDate">From Date</param>
        /// <param name="toDate">To Date</param>
        /// <returns>List of Unlinked Deductions</returns>
        public override List<PartPayment> GetAllUnlinkedDeductionsonSearch(int branchID, int formID, int sectionID, string name, int quarter, DateTime fromDate, DateTime toDate, int deducteeCode, double fromAmount, double toAmount, int taxDedOrder)
        {
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetAllUnlinkedDedsOnSearch"
            };
            dbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            dbCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            // The optional filters follow the same sentinels as the unlinked search methods, with
            // -1, "", Common.DefaultDate and 0 meaning "not set".
            if (sectionID != -1)
                dbCommand.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = sectionID;
            if (name != "")
                dbCommand.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            if (quarter != -1)
                dbCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            if (fromDate != Common.DefaultDate)
                dbCommand.Parameters.Add("@FROMDATE", SqlDbType.DateTime).Value = fromDate;
            if (toDate != Common.DefaultDate)
                dbCommand.Parameters.Add("@TODATE", SqlDbType.DateTime).Value = toDate;
            if (deducteeCode != -1)
                dbCommand.Parameters.Add("@DEDUCTEECODE", SqlDbType.Int).Value = deducteeCode;
            // A zero amount bound is treated as "no bound", so it is never sent.
            if (fromAmount != 0)
                dbCommand.Parameters.Add("@FROMAMOUNT", SqlDbType.Decimal).Value = fromAmount;
            if (toAmount != 0)
                dbCommand.Parameters.Add("@TOAMOUNT", SqlDbType.Decimal).Value = toAmount;
            dbCommand.Parameters.Add("@ORDER", SqlDbType.Decimal).Value = taxDedOrder;
            DbDataReader reader = DB.GetDataReader(dbCommand);
            List<PartPayment> partPayments = GetPartPaymentDeductions(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();
          
            return partPayments;
        }

        /// <summary>
        /// Gets the deduction count
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <returns>Deduction Count</returns>
        public override int GetDeductionCount(int branchID)
        {
            // Counts the branch's deductions from the procedure's scalar result.
            DbCommand dbCommand = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDeductionCount",
                Parameters = { new SqlParameter("BRANCHID", branchID) }
            };
            return Convert.ToInt32(DB.ExecuteScalar(dbCommand));
        }

        /// <summary>
        /// Gets the Deduction Status based on the DeductionID and Quarter
        /// </summary>
        /// <param name="deductionID">Deduction ID</param>
        /// <param name="quarter">Quarter</param>
        /// <returns>Boolean</returns>
        public override bool GetDeductionStatus(int deductionID, int quarter)
        {
            DbCommand dbCommand = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDeductionCount",
                Parameters = { new SqlParameter("@DEDUCTIONID", deductionID), new SqlParameter("@QUARTER", quarter) }
            };
            // True when the procedure's scalar, read as an int, is greater than zero.
            return Convert.ToInt32(DB.ExecuteScalar(dbCommand)) > 0;
        }
        /// <summary>
        /// Gets the Deduction Status based on the Branch, Form, Quarter and Part Payment ID
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="partpaymentID">Part Payment ID</param>
        /// <returns>Boolean</returns>
        public override bool GetDeductionStatus(int branchID, int formID, int quarter, int partpaymentID)
        {
            // Sends the same procedure and parameters as IsAutoGeneratedDeduction. Here the scalar
            // is read with Convert.ToInt32, which throws on DBNull.
            DbCommand dbCommand = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_IsDeductionAutoGen",
                Parameters = { new SqlParameter("@BRANCHID", branchID), new SqlParameter("@FORMID", formID),
                new SqlParameter("@QUARTER", quarter), new SqlParameter("@PARTPAYMENTID", partpaymentID) }
            };
            return Convert.ToInt32(DB.ExecuteScalar(dbCommand)) > 0;
        }
        /// <summary>
        /// Gets the value, whether the deduction transaction is auto generated
        /// </summary>
        /// <param name="branchID">Branch Id</param>
        /// <param name="formID">Form Id</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="partPaymentID">Part Payment Id</param>
        /// <returns>Boolean value</returns>
        public override bool IsAutoGeneratedDeduction(int branchID, int formID, int quarter, int partPaymentID)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_IsDeductionAutoGen"
            };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            dbCommand.Parameters.Add(new SqlParameter("@PARTPAYMENTID", partPaymentID));
            // True when the scalar converted with Common.ConvertToInt is greater than zero.
            return Common.ConvertToInt(DB.ExecuteScalar(dbCommand)) > 0;
        }
        /// <summary>
        /// Gets all the Deductions present in the selected branch
        /// </summary>
        /// <param name="branchID">BranchID</param>
        /// <param name="formID">FormID</param>
        /// <param name="quarter">Quarter</param>
        /// <returns>DataTable</returns>
        public override DataTable GetAllDeductions(int branchID, int formID, int quarter,bool isFromEreturn)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetAllDeductions"
            };
            // Passing -1 for branchID leaves @BRANCHID out of the call.
            if(branchID!=-1)
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            dbCommand.Parameters.Add(new SqlParameter("@ISFROMERETURN", isFromEreturn));
            // Only the first table of the DataSet is returned, so any further result sets are
            // dropped.
            DataTable retval = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return retval;
        }

        /// <summary>
        /// Gets the maximum serial number of the deduction
        /// </summary>
        /// <param name="branchCode">Branch Code</param>
        /// <returns>Integer</returns>
        public override int GetMaxDeductionSerialNo(string branchCode)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetMaxSerialNoForDeduction",
                CommandType = CommandType.StoredProcedure
            };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODE", branchCode));
            // The highest serial number for the branch code, read as an int.
            int retVal = Convert.ToInt32(DB.ExecuteScalar(dbCommand));
            return retVal;
        }

        /// <summary>
        /// Gets the Serial Number and Deduction ID based on the Branch ID and Quarter selected
        /// </summary>
        /// <param name="branchIDs">Branch IDs</param>
        /// <param name="quarter">Quarter</param>
        /// <returns>Deduction List</returns>
        public override List<Deduction> GetDeductionSNo(string branchIDs, int quarter)
        {
            List<Deduction> deductions = new List<Deduction>();
            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetDeductionSNoandID",
                CommandType = CommandType.StoredProcedure
            };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchIDs));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            // branchIDs is a single string sent as one parameter. Any list format inside it is for
            // the procedure to parse.
            DbDataReader reader = DB.GetDataReader(dbCommand);
            //To fill the deduction object
            if (reader != null)
            {
                // A null reader leaves the initial empty list, so callers always get a list, never
                // null.
                deductions = GetDeductionCollectionFromReader(reader);
            }
            if (reader != null)
            {
                reader.Close();
                dbCommand.Dispose();
            }
            return deductions;
        }
        /// <summary>
        /// Gets the count of a deduction record
        /// </summary>
        /// <param name="branchID">BranchID</param>
        /// <param name="month">Month ID</param>
        /// <returns>Deduction count</returns>
        public override int GetExistingDeductionCount(int branchID, int month)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetExistingDeductionCount",
                CommandType = CommandType.StoredProcedure
            };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@MONTH", month));

            // The count of existing deductions for the branch and month, read as an int.
            int retVal = Convert.ToInt32(DB.ExecuteScalar(dbCommand));
            return retVal;
        }
        /// <summary>
        /// Gets the maximum of the deduction serial number of the selected branch
        /// </summary>
        /// <param name="branchCodes">Branch Codes</param>
        /// <param name="quarter">Quarter</param>
        /// <returns>DataTable</returns>
        public override DataTable GetTextFilesDeductionSerialNo(string branchCodes, int quarter)
        {
            DataTable retval;
            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetTextFilesDeductionSerialNo",
                CommandType = CommandType.StoredProcedure
            };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            // Returns the first table only.
            retval = DB.GetDataSet(dbCommand).Tables[0];
            return retval;
        }

        /// <summary>
        /// Gets the value, whether the deduction is used or not based on the Branch, DeductionID and Quarter
        /// </summary>
        /// <param name="deductionID">Deduction ID</param>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <returns>Boolean</returns>
        public override bool IsDeductionUsed(int deductionID, int branchID, int formID, int quarter)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_IsDeductionUsed",
                CommandType = CommandType.StoredProcedure
            };           
            // The deductionID argument is bound to the procedure's @PARTPAYMENTID parameter. The
            // result is true when the returned count is above zero.
            dbCommand.Parameters.Add(new SqlParameter("@PARTPAYMENTID", deductionID));
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return Convert.ToInt32(DB.ExecuteScalar(dbCommand)) > 0;
        }
        /// <summary>
        /// Gets the Deduction Update Employee rights
        /// </summary>
        /// <param name="userID">User ID</param>
        /// <returns>Employee rights</returns>
        public override bool IsExcludeChallan(int userID)
        {
            DbCommand dbCommand = new SqlCommand()
            {
                CommandText = "USP_TDS_IsExcludeChallan",
                CommandType = CommandType.StoredProcedure,
            };
            dbCommand.Parameters.Add(new SqlParameter("@USERID", userID));
            // Convert.ToBoolean turns a numeric 1 into true and 0 into false. A null scalar gives
            // false.
            return Convert.ToBoolean(DB.ExecuteScalar(dbCommand));
        }
        /// <summary>
        /// Gets the Deduction Details from DataBase
        /// </summary>
        /// <param name="branchID">BranchID</param>
        /// <param name="formID">FormID</param>
        /// <param name="fromDate">Start Date</param>
        /// <param name="toDate">End Date</param>
        /// <returns>DataTable of Deduction Details</returns>
        public override DataTable GetDeductionDetail(int branchID, int formID, DateTime fromDate, DateTime toDate)
        {
            DataTable deductions = new DataTable();
            DbCommand dbCommand = new SqlCommand()
            {
                CommandText = "USP_TDS_GetDeductionDetailsForReport",
                CommandType = CommandType.StoredProcedure
            };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@FROMDATE", fromDate));
            // toDate is bound to @TODATETIME, while fromDate goes to @FROMDATE.
            dbCommand.Parameters.Add(new SqlParameter("@TODATETIME", toDate));
            deductions = DB.GetDataSet(dbCommand).Tables[0];
            return deductions;
        }


        /// <summary>
        /// Gets the Report Payment Updated Details
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="parentBranchID">Parent Branch ID</param>
        /// <param name="fromDate">From Date</param>
        /// <param name="toDate">To Date</param>
        /// <param name="paid">Paid</param>
        /// <param name="unPaid">Unpaid</param>
        /// <param name="userType">User Type</param>
        /// <returns>Data table of report payments</returns>
        public override DataTable GetReportDetails(int branchID, int parentBranchID, DateTime fromDate, DateTime toDate,
            bool paid, bool unPaid, short userType)
        {
            DataTable reportPaymentDetails = new DataTable();
            DbCommand dbCommand = new SqlCommand()
            {
                CommandText = "USP_TDS_GetReportDetails",
                CommandType = CommandType.StoredProcedure
            };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@PARENTBRANCHID", parentBranchID));
            dbCommand.Parameters.Add(new SqlParameter("@STARTDATE", fromDate));
            dbCommand.Parameters.Add(new SqlParameter("@ENDDATE", toDate));
            dbCommand.Parameters.Add(new SqlParameter("@PAID", paid));
            dbCommand.Parameters.Add(new SqlParameter("@UNPAID", unPaid));
            dbCommand.Parameters.Add(new SqlParameter("@USERTYPE", userType));
            reportPaymentDetails = DB.GetDataSet(dbCommand).Tables[0];
            return reportPaymentDetails;
        }

        /// <summary>
        /// Gets the daily report of the selected date
        /// </summary>
        /// <param name="branchID">BranchID</param>
        /// <param name="formID">FormID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="paymentDate">Payment Date</param>
        /// <param name="reportType">Report Type</param>
        /// <returns>DataSet</returns>
        public override DataSet GetDailyReportOnPayment(int branchID, int formID, int quarter, DateTime paymentDate, short reportType)
        {
            DataTable reportPaymentDetails = new DataTable();
            DbCommand dbCommand = new SqlCommand()
            {
                CommandText = reportType == (short)ReportType.DailyReport ? "USP_TDS_GetDailyReport" : "USP_TDS_GetFlatFileReport",
                CommandType = CommandType.StoredProcedure
            };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@PAYMENTDATE", paymentDate));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return DB.GetDataSet(dbCommand);

        }

        /// <summary>
        /// Checks the status of the deduction details
        /// </summary>
        /// <param name="deductionID">Deduction ID</param>
        /// <returns>Boolean status based on creation status of the deduction</returns>
        public override bool CheckDeductionStatus(int deductionID)
        {
            DbCommand dbCommand = new SqlCommand()
            {
                CommandText = "USP_TDS_GetDeductionStatus",
                CommandType = CommandType.StoredProcedure,
            };
            dbCommand.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
            // The procedure's scalar is read as a boolean. A null scalar gives false.
            return Convert.ToBoolean(DB.ExecuteScalar(dbCommand));
        }

        /// <summary>
        /// Gets the Deduction on the Challan Balance Section wise total mismatch
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formType">Form Type ID</param>
        /// <param name="month">Month ID</param>
        /// <param name="finYear">Fin year the Deduction</param>
        /// <returns>Deductions</returns>
        public override Deduction GetAutoGeneratedMismatchAmt(int branchID, string formType, int month, int finYear)
        {
            DbCommand dbCmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetUnmatchedRecord",
                CommandType = CommandType.StoredProcedure
            };
            dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCmd.Parameters.Add(new SqlParameter("@FORMTYPE", formType));
            dbCmd.Parameters.Add(new SqlParameter("@MONTH", month));
            dbCmd.Parameters.Add(new SqlParameter("@FINYEAR", finYear));

            DbDataReader dbReader = DB.GetDataReader(dbCmd);

            // GetAutoGeneratedMismatch maps the unmatched record from the reader into one
            // Deduction.
            Deduction deduction = GetAutoGeneratedMismatch(dbReader);

            if (dbReader != null)
            {
                dbReader.Close();
                dbReader.Dispose();
            }
            dbCmd.Dispose();

            return deduction;
        }

        /// <summary>
        /// Gets Deductions having TDS amount mismatch
        /// </summary>
        /// <param name="quarter">Quarter ID</param>
        /// <param name="value">TRUE/FALSE(Show Code or not)</param>
        /// <returns>Datatable depending on the branch selection</returns>
        public override DataTable GetRecordsHavingMismatchTDSAmount(int quarter, int value)
        {
            DbCommand dbCmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetRecordsHavingMismatchTDSAmount",
                CommandType = CommandType.StoredProcedure,
            };
            dbCmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            dbCmd.Parameters.Add(new SqlParameter("@VALUE", value));
            // Only the first result table is returned.
            return DB.GetDataSet(dbCmd).Tables[0];
        }

        /// <summary>
        /// Update Deductions having TDS amount mismatch
        /// </summary>
        /// <param name="quarter">Quarter ID</param>
        /// <param name="value">TRUE/FALSE(Show Code or not)</param>
        /// <returns>Boolean</returns>
        public override bool UpdateRecordsHavingMismatchTDSAmount(int quarter, int value)
        {
            bool boolValue = true;
            try
            {
                DbCommand dbCmd = new SqlCommand
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_UpdateRecordsHavingMismatchTDSAmount",
                };
                dbCmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                dbCmd.Parameters.Add(new SqlParameter("@VALUE", value));
                // The procedure is run for its updates, and its scalar result is ignored.
                DB.ExecuteScalar(dbCmd);
            }
            catch (Exception)
            {
                // Any failure is swallowed and reported only as false.
                boolValue = false;
            }
            return boolValue;
        }
         /// <summary>
        /// Generates remittance certificate data on Import Bill No
        /// </summary>
        /// <param name="fromDate">From Date</param>
        /// <param name="toDate">To Date</param>
        /// <param name="branchID">BranchID</param>
        /// <param name="value">Boolean value</param>
        /// <returns>Datatable</returns>
        public override DataTable GetRemittanceDetails_IB(DateTime fromDate, DateTime toDate, int branchID, bool value)
        {
            DataTable retVal = new DataTable();
            DbCommand dbCmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetRemittanceDetails_IB",
                CommandType = CommandType.StoredProcedure,
            };
            dbCmd.Parameters.Add(new SqlParameter("@FROMDATE", fromDate));
            dbCmd.Parameters.Add(new SqlParameter("@ENDDATE", toDate));
            dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCmd.Parameters.Add(new SqlParameter("@VALUE", value));
            retVal = DB.GetDataSet(dbCmd).Tables[0];
            return retVal;
        }
        /// <summary>
        /// Gets List of TAN
        /// </summary>
        /// <param name="branchID">BranchId</param>
        /// <param name="value">Boolean Value</param>
        /// <returns>Datatable based on branch selection</returns>
        public override DataTable GetTANList(int branchID, bool value)
        {
            DataTable retVal = new DataTable();
            DbCommand dbCmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetTANList",
                CommandType = CommandType.StoredProcedure,
            };
            dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCmd.Parameters.Add(new SqlParameter("@VALUE", value));
            // Returns the first table of the TAN list.
            retVal = DB.GetDataSet(dbCmd).Tables[0];
            return retVal;
        }

        /// <summary>
        /// Gets PAN with multiple tax deducted amount 
        /// </summary>
        /// <param name="branchID">BranchId</param>
        /// <param name="value">Boolean Value</param>
        /// <returns>Datatable based on branch selection</returns>
        public override DataTable GetMultiplePAN(int branchID, bool value)
        {
            DataTable retVal = new DataTable();
            DbCommand dbCmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetDuplicatePAN",
                CommandType = CommandType.StoredProcedure,
            };
            dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCmd.Parameters.Add(new SqlParameter("@VALUE", value));
            // Returns the first table of the procedure's result.
            retVal = DB.GetDataSet(dbCmd).Tables[0];
            return retVal;
        }
        /// <summary>
        /// Gets Default tax rate based on section
        /// </summary>
        /// <param name="sectionID">SectionId</param>
        /// <returns>Rate</returns>
        public override double GetTaxRate(short sectionID)
        {
            DbCommand dbCmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetTaxRate",
                CommandType = CommandType.StoredProcedure,
            };
            dbCmd.Parameters.Add(new SqlParameter("@SECTIONID", sectionID));
            // The section's default rate, read as a double. A null scalar converts to 0.
            return Convert.ToDouble(DB.ExecuteScalar(dbCmd));
        }

        /// <summary>
        /// Deletes the unlinked deductions
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="deductionIDs">DeductionIDs</param>
        /// <returns>Success status</returns>
        public override bool DeleteUnlinkedDeductions(int branchID, string deductionIDs)
        {
            bool retVal = true;
            // Runs a single delete procedure on an explicitly opened connection, without a
            // transaction. Any failure is reported as false.
            SqlConnection sqlConnection = (SqlConnection)DB.Connection;
            sqlConnection.Open();
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Connection = sqlConnection;
            try
            {
                sqlCommand.CommandText = "USP_TDS_DeleteUnlinkedDeductions";
                sqlCommand.Parameters.Clear();
                sqlCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                sqlCommand.Parameters.Add(new SqlParameter("@DEDUCTIONIDS", deductionIDs));
                // All IDs travel in one string parameter, so one procedure call deletes the whole
                // set.
                sqlCommand.ExecuteNonQuery();
            }
            catch (Exception)
            {
                // The exception is swallowed, and the caller sees only false.
                retVal = false;
            }
            finally
            {
                // The connection is closed if it is still open, whether or not the delete
                // succeeded.
                if (sqlConnection.State != ConnectionState.Closed)
                {
                    sqlConnection.Close();
                }
            }
            return retVal;
        }
        /// <summary>
        /// Gets category list for list based seaarch.
        /// </summary>
        /// <param name="branchID">BranchID</param>
        /// <param name="prefixText">Prefix text to be used in the search text entered</param>
        /// <param name="count">Max. no of records to be fetched</param>
        /// <returns>Collection of strings</returns>
        public override List<string> GetSTNatuteofService(int branchID, string prefixText, int count)
        {
            // The using block disposes the command once the mapped list has been built and
            // returned.
            using (DbCommand dbCmd = new SqlCommand("USP_TDS_GetRPNatOfService"))
            {
                dbCmd.CommandType = CommandType.StoredProcedure;
                dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                dbCmd.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
                dbCmd.Parameters.Add(new SqlParameter("@COUNT", count));
                DbDataReader dr = DB.GetDataReader(dbCmd);
                // The reader is passed to GetSTNatureofServiceAutoComplete, which turns its rows
                // into the returned strings.
                return GetSTNatureofServiceAutoComplete(dr);
            }        
        }
        /// <summary>
        /// Monthly input credit data
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="month">Month ID</param>
        /// <returns>Monthly input credit data</returns>
        public override DataTable GetMonthlySTInputCredit(int branchID, int month)
        {
            using (DbCommand dbCmd = new SqlCommand())
            {
                dbCmd.CommandText = "USP_TDS_GetMonthlySTInputCredit";
                dbCmd.CommandType = CommandType.StoredProcedure;
                dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                dbCmd.Parameters.Add(new SqlParameter("@MONTHID", month));
                // The first table is returned before the using block disposes the command.
                return DB.GetDataSet(dbCmd).Tables[0];
            }
        }
        /// <summary>
        /// Gets the earning deductions PAN for E-Return report
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <returns>Earning deductions</returns>
        public override DataTable GetEarningDeductions(int branchID)
        {
            using (DbCommand dbCmd = new SqlCommand())
            {
                dbCmd.CommandText = "USP_TDS_GetEarningDeductions";
                dbCmd.CommandType = CommandType.StoredProcedure;
                dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                return DB.GetDataSet(dbCmd).Tables[0];
            }
        }

        /// <summary>
        /// Gets a boolean, value whether the flat file has been generated for the particular SB/CB
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="paymentDate">Payment Date</param>
        /// <returns>Generation status</returns>
        public override bool IsFlatFileGenerated(int branchID, int formID, int quarter, DateTime paymentDate)
        {
            using (DbCommand dbCmd = new SqlCommand())
            {
                dbCmd.CommandText = "USP_TDS_IsFlatFileGenerated";
                dbCmd.CommandType = CommandType.StoredProcedure;
                dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                dbCmd.Parameters.Add(new SqlParameter("@FORMID", formID));
                dbCmd.Parameters.Add(new SqlParameter("@PAYMENTDATE", paymentDate));
                dbCmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                // True when the procedure reports that the flat file has already been generated,
                // read with Convert.ToBoolean.
                return Convert.ToBoolean(DB.ExecuteScalar(dbCmd));
            }
        }

        /// <summary>
        /// Updates the generation status on flat file generation
        /// </summary>
        /// <param name="deductionIDs">Deduction IDs</param>
        /// <returns>Success status</returns>
        public override bool UpdateGenerateStatus(string deductionIDs)
        {
            bool retVal = true;
            // Any exception from the update is caught and turned into false. The using block still
            // disposes the command.
            using (DbCommand dbCmd = new SqlCommand())
            {
                try
                {
                    dbCmd.CommandText = "USP_TDS_UpdateIsGenerated";
                    dbCmd.CommandType = CommandType.StoredProcedure;
                    // All deduction IDs are sent as one string parameter, so the procedure updates
                    // the whole set in one call.
                    dbCmd.Parameters.Add(new SqlParameter("@DEDEUCTIONIDS", deductionIDs));
                    DB.ExecuteNonQuery(dbCmd);
                }
                catch
                {
                    // A failure is reported only as false, and the exception itself is discarded.
                    retVal = false;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gets all the remittance details
        /// </summary>
        /// <returns>Remittance details</returns>
        public override DataTable GetRemittances()
        {
            DbCommand dbCmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetRemittances",
                CommandType = CommandType.StoredProcedure,
            };
            // Returns the first table of remittance details.
            return DB.GetDataSet(dbCmd).Tables[0];
        }
        /// <summary>
        /// Gets all country details
        /// </summary>
        /// <returns>Country details</returns>
        public override DataTable GetCountries()
        {
            DbCommand dbCmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetCountries",
                CommandType = CommandType.StoredProcedure,
            };
            return DB.GetDataSet(dbCmd).Tables[0];
        }

        /// <summary>
        /// Deletes the Deduction records of the given month
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="month">Month ID</param>
        public override void DeleteExistingRecords(int branchID, int month)
        {
            DbCommand dbCmd = new SqlCommand()
            {
                CommandText = "USP_TDS_DeleteDeductionDetails",
                CommandType = CommandType.StoredProcedure,
            };
            dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCmd.Parameters.Add(new SqlParameter("@MONTHID", month));
            // ExecuteScalar is used here only to run the delete. Its result is not read.
            DB.ExecuteScalar(dbCmd);
        }
        /// <summary>
        /// Gets the maximum serial number for he deduction
        /// </summary>
        /// <param name="branchCodes">BranchCode</param>
        /// <param name="quarter">Quarter</param>
        /// <returns>Maximum serial numbers</returns>
        public override DataTable GetDeductionMaxSerialNo(string branchCodes, int quarter)
        {
            DbCommand dbCmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetDeductionMaxSerialNo",
                CommandType = CommandType.StoredProcedure
            };
            dbCmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
            dbCmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            // Returns the first table of maximum serial numbers per branch code.
            return DB.GetDataSet(dbCmd).Tables[0];
        }
        /// <summary>
        /// Method to Check whether work month is exceeding while saving the details
        /// </summary>
        /// <param name="referenceNo">Reference No of a Deductee </param>
        /// <returns>work month</returns>
        public override int CheckWorkMonth(string referenceNo,int branchId,DateTime deducteddate)
        {
            using (SqlCommand dbCmd = new SqlCommand())
            {
                dbCmd.CommandText = "USP_TDS_CHECKWORKMONTHTOSAVE";
                dbCmd.CommandType = CommandType.StoredProcedure;
                dbCmd.Parameters.Add(new SqlParameter("@REFERENCENO", referenceNo));
                dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
                dbCmd.Parameters.Add(new SqlParameter("@DEDUCTEDDATE", deducteddate));
                // The work-month value is returned as an int after Common.ConvertToInt.
                return Common.ConvertToInt(DB.ExecuteScalar(dbCmd));
            }
        }


        /// <summary>
        /// Method to Check whether there is any 26Q or 27Q record to transfer during Transfer for the consolidated branch
        /// </summary>
        /// <param name="branchId">BranchID</param>
        /// <param name="formId">FormID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="partpaymentId">Part Payment ID</param>
        /// <returns>Count</returns>
        public override int CheckForTransfer(int branchId, int formId, int quarter,int partpaymentId)
        {
            using (SqlCommand dbCmd = new SqlCommand())
            {
                dbCmd.CommandText = "USP_TDS_CHECKFORTRANSFER";
                dbCmd.CommandType = CommandType.StoredProcedure;
                dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
                dbCmd.Parameters.Add(new SqlParameter("@FORMID", formId));
                dbCmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                dbCmd.Parameters.Add(new SqlParameter("@PARTPAYMENTID", partpaymentId));
                // Returns the transfer-check count as an int.
                return Common.ConvertToInt(DB.ExecuteScalar(dbCmd));
            }
        }
        /// <summary>
        /// Method to Check whether there is any record having CertNo but not having PAN and SerialNo for new records in 15G/H
        /// </summary>
        /// <param name="branchId">BranchID</param>
        /// <param name="CertNo">CertNo</param>
        /// <param name="Pan">Pan</param>
        /// <param name="SerialNo">SerialNo</param>
        /// <returns>Count</returns>
        public override int CheckFor15Gor15HUnique(int branchId,string CertNo, string Pan, int SerialNo,int quarter)
        {
            using (SqlCommand dbCmd = new SqlCommand())
            {
                dbCmd.CommandText = "USP_TDS_CHECKFOR15GOR15HUNIQUE";
                dbCmd.CommandType = CommandType.StoredProcedure;
                dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
                dbCmd.Parameters.Add(new SqlParameter("@CERTNO", CertNo));
                dbCmd.Parameters.Add(new SqlParameter("@PAN", Pan));
                dbCmd.Parameters.Add(new SqlParameter("@SERIALNO", SerialNo));
                dbCmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                // Returns the uniqueness-check count as an int.
                return Common.ConvertToInt(DB.ExecuteScalar(dbCmd));
            }
        }
        /// <summary>
        /// Method to get earlier UIN used for same PAN
        /// </summary>
        /// <param name="branchId">BranchID</param>
        /// <param name="Pan">PAN</param>
        /// <param name="quarter">Quarter</param>
        /// <returns>UIN</returns>
        public override string GetUIN(int branchId, string Pan, int quarter)
        {
            using (SqlCommand dbCmd = new SqlCommand())
            {
                dbCmd.CommandText = "USP_TDS_GETUIN";
                dbCmd.CommandType = CommandType.StoredProcedure;
                dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
                dbCmd.Parameters.Add(new SqlParameter("@PAN", Pan));
                dbCmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                // The UIN comes back as a string after Common.ConvertToString.
                return Common.ConvertToString(DB.ExecuteScalar(dbCmd));
            }
        }
        /// <summary>
        /// Method to get Deduction count for a given month.
        /// </summary>
        /// <param name="PAYMENTDATEMONTH">PAYMENT DATE MONTH </param>
        /// <returns>Deduction count</returns>
        public override int GetChallanDeductionsMadeforMonth(int PAYMENTDATEMONTH)
        {
            int ChallanDeductionCount = 0;
            using (DbCommand dbCmd = new SqlCommand())
            {
                dbCmd.CommandType = CommandType.StoredProcedure;
                dbCmd.CommandText = "USP_TDS_DEDUCTIONBLOCKCHAPAYMENT";

                dbCmd.Parameters.Add(new SqlParameter("@PAYMENTDATEMONTH", PAYMENTDATEMONTH));

                DbDataReader dr = DB.GetDataReader(dbCmd);


                // ItemsCount derives the count from the reader's rows. The reader is then released
                // inside the using block.
                ChallanDeductionCount = ItemsCount(dr);
                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }

            return ChallanDeductionCount;
        }

        
        /// <summary>
        /// Gets the SB Cess report
        /// </summary>
        /// <param name="branchId">Branch ID</param>
        /// <param name="formId">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="month">Month ID</param>
        /// <returns>SB Cess report data</returns>
        public override DataSet GetSBCessReport(Int32 branchId, Int32 formId, Int32 quarter, Int32 month)
        {
            DataTable deduction = new DataTable();
            DbCommand dbCmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetSBCessReport",
                CommandType = CommandType.StoredProcedure
            };
            dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            dbCmd.Parameters.Add(new SqlParameter("@FORMID", formId));
            dbCmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            dbCmd.Parameters.Add(new SqlParameter("@MONTH", month));
            return DB.GetDataSet(dbCmd);
        }

        /// <summary>
        /// Method to get serial no of the deduction to make Deduction audit ID
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <returns>Serial no</returns>
        public override int GetSerialNo(int branchID, int formID, int quarter)
        {
            int retVal = 0;
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetSerialNoDedcutionAudit"
            };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            // The serial number, converted with Common.ConvertToInt.
            retVal = Common.ConvertToInt(DB.ExecuteScalar(dbCommand));
            dbCommand.Dispose();
            return retVal;
        }



        /// <summary>
        /// Gets the Manual Entered Deduction Detail
        /// </summary>
        /// <param name="monthId">Month ID</param>
        /// <param name="formId">formId</param>
        /// <returns>Manually entered deduction details</returns>
        public override DataSet GetDeductionDetailManualEntered(int monthId, int formId)
        {
            Deduction deduction = null;
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDeductionDetailManualEntered"
            };
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formId));
            dbCommand.Parameters.Add(new SqlParameter("@MONTHID", monthId));
            // Returns the whole DataSet, so callers receive every result table the procedure
            // produces.
            return DB.GetDataSet(dbCommand);
        }
 
        /// <summary>
        /// Get new Deductee Id while uploading records from deductee raw data to Deductee table and also update deduction table for new assigned deductee ID
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="deducteeID">deducteeId of the currection deductions</param>
        /// <param name="deductionID">deduction ID</param>
        /// <returns>new Deducteed ID </returns>
        public override string GetNewDeducteeID(int branchID, int deducteeID, int deductionID,int hobranchID,int formID)
        {
            using (SqlCommand dbCmd = new SqlCommand())
            {
                dbCmd.CommandText = "USP_TDS_CreateDeducteeForAB";
                dbCmd.CommandType = CommandType.StoredProcedure;
                dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                dbCmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
                dbCmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
                dbCmd.Parameters.Add(new SqlParameter("@HOBRANCHID", hobranchID));
                dbCmd.Parameters.Add(new SqlParameter("@FORMID", formID));
                // The procedure's scalar, converted to a string, is returned as the new deductee
                // ID.
                return Common.ConvertToString(DB.ExecuteScalar(dbCmd));
            }
        }
        /// <summary>
        /// Used to get RTBranchCode (User Branch) on the Part Payment ID
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="partPaymentID">Part Payment ID</param>
        /// <returns>User Branch code</returns>
        public override string GetRTBranchCode(int branchID, int formID, int quarter, int partPaymentID)
        {
            // The part payment's deduction IDs are looked up without the used filter (false is
            // passed for IsUsed).
            List<int> deductionIDs =GetDeductionIDsOnPartPaymentID(branchID, formID, quarter, partPaymentID, false);
            int DeductionID=0;
            // The loop leaves the last ID in the list. If the list is empty, for example because
            // the lookup failed, 0 is sent to the procedure.
            foreach (int item in deductionIDs)
            {
                DeductionID = item;
            }
            using (SqlCommand dbCmd = new SqlCommand())
            {
                dbCmd.CommandText = "USP_TDS_GETRTBRANCHCODE";
                dbCmd.CommandType = CommandType.StoredProcedure;
                dbCmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", DeductionID));
                // The branch code comes back as a string after Common.ConvertToString.
                return Common.ConvertToString(DB.ExecuteScalar(dbCmd));
            }
        }
        /// <summary>
        /// Used to get RTBranchCode (User Branch) on the Deduction ID
        /// </summary>
        /// <param name="deductionID">Deduction ID</param>
        /// <returns>User Branch code</returns>
        public override string GetRTBranchCode(int deductionID)
        {
            using (SqlCommand dbCmd = new SqlCommand())
            {
                dbCmd.CommandText = "USP_TDS_GETRTBRANCHCODE";
                dbCmd.CommandType = CommandType.StoredProcedure;
                dbCmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
                return Common.ConvertToString(DB.ExecuteScalar(dbCmd));
            }
        }

		/// <summary>
		/// Gets the deductee PAN list
		/// </summary>
		/// <param name="branchID">Branch ID</param>
		/// <returns>Deductee PAN list</returns>
		public override List<Deduction> GetDeducteePanList(int branchID,int formID,int quarter,bool isSB,bool isZone)
		{
			List<Deduction> deductions = new List<Deduction>();
			DbCommand dbCmd = new SqlCommand()
			{
				CommandText = "USP_TDS_GetDeducteePanList",
				CommandType = CommandType.StoredProcedure
			};
			// branchID is bound to @RTBRANCHID here, not to @BRANCHID.
			dbCmd.Parameters.Add(new SqlParameter("@RTBRANCHID",branchID));
			dbCmd.Parameters.Add(new SqlParameter("@FORMID",formID));
			dbCmd.Parameters.Add(new SqlParameter("@QUARTER",quarter));
			dbCmd.Parameters.Add(new SqlParameter("@ISSB",isSB));
			dbCmd.Parameters.Add(new SqlParameter("@ISZONE",isZone));
			DbDataReader reader = DB.GetDataReader(dbCmd);
			//To fill the deduction object
			if (reader != null)
			{
				// A null reader leaves the empty list, so the method never returns null.
				deductions = GetDeducteePanListCollectionFromReader(reader);
			}
			if (reader != null)
			{
				reader.Close();
				dbCmd.Dispose();
			}
			return deductions;
		}
		/// <summary>
		/// Gets employee details
		/// </summary>
		/// <param name="branchID">Branch ID</param>
		/// <returns>employee details</returns>
		public override DataTable GetEmployeeDetails(int branchID, int deducteeID, bool value)
		{
			DataTable retVal = new DataTable();
			DbCommand dbCmd = new SqlCommand
			{
				CommandText = "USP_TDS_GetEmployeeDetails",
				CommandType = CommandType.StoredProcedure,
			};
			dbCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
			dbCmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
			dbCmd.Parameters.Add(new SqlParameter("@VALUE", value));
			// Returns the first table of employee details.
			retVal = DB.GetDataSet(dbCmd).Tables[0];
			return retVal;
		}
		/// <summary>
		/// to get custReferenceNo on the deducteeID
		/// </summary>
		/// <param name="deducteeID">Deductee ID</param>
		/// <returns>custReferenceNo</returns>
		public override string GetCustReferenceNo(int deducteeID)
		{
			using (SqlCommand dbCmd = new SqlCommand())
			{
				dbCmd.CommandText = "USP_TDS_GetCustReferenceNo";
				dbCmd.CommandType = CommandType.StoredProcedure;
				dbCmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
				// The reference number is converted to a string with Common.ConvertToString.
				return Common.ConvertToString(DB.ExecuteScalar(dbCmd));
			}
		}

        #endregion
    }
}
