/*
 * Writes imported F004 deductions, challans and salary records to SQL Server through stored
 * procedures, and reads the tax sections for a quarter and branch. Import, SaveChallans and
 * ImportSalary each open the connection from DB.Connection and begin a transaction. They hand that
 * transaction to the delete helpers DeleteExistingRecords and DeleteExistngChallanF004, so the
 * deletes and the saves that follow commit or roll back together. Within a row the writes run
 * parent first: the id each procedure returns as its scalar is written back onto the business
 * object, then passed as a parameter to the next procedure. Date parameters equal to
 * Common.DefaultDate are left out of the call rather than sent. On failure Import rolls back and
 * rethrows, while SaveChallans and ImportSalary roll back and return false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects.Customization;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Holds no fields, so calls on one instance share no state. Every method works only from its
    /// arguments and from the connections and helpers reached through DB.
    /// </summary>
    public class SQLF004_Import : F004_ImportDAO
    {
        #region delete existing records

        /// <summary>
        /// Runs three procedures in order on one command: USP_TDS_DeleteImportF004TextRecords with
        /// no parameters, then USP_TDS_SaveImport_F004Text once per deduction, then
        /// USP_TDS_DeleteExistingRecordsForImport_F004 for the formID and quarter arguments. It
        /// returns true once all three finish; a failing procedure throws instead of returning
        /// false. Import calls it with its own transaction so these steps join the deduction saves.
        /// </summary>
        public override bool DeleteExistingRecords(List<LORVIBEXDeduction> deductions, int formID, int quarter, DbTransaction transaction = null)
        {
            // Given the caller's transaction, this runs on its connection, so the caller's rollback
            // also undoes it; otherwise it opens a connection of its own.
            SqlConnection cn = transaction != null ? (SqlConnection)transaction.Connection : DB.Connection as SqlConnection;
            // Opened only when the connection was taken here; a caller's connection already
            // carries its transaction and is used as it is.
            if (transaction == null)
                cn.Open();

            bool res = false;

            DbCommand cmd = new SqlCommand();
            cmd.Connection = cn;
            cmd.Transaction = transaction;
            // Set once, so the 600 seconds hold for all three procedures that reuse this command,
            // not just the first.
            cmd.CommandTimeout = 600;

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Clear();
            cmd.CommandText = "USP_TDS_DeleteImportF004TextRecords";
            cmd.ExecuteNonQuery();

            int deductionId;

            foreach (LORVIBEXDeduction deduction in deductions)
            {
                cmd.CommandText = "USP_TDS_SaveImport_F004Text";
                // The shared command still holds the previous procedure's parameters; without
                // clearing, each row would add a second set with the same names to the call.
                cmd.Parameters.Clear();

                // Each row sends its own FormType and Quarter, cast to int, and these need not
                // match the formID and quarter arguments that the final delete uses.
                cmd.Parameters.Add(new SqlParameter("@FORMID", (int)deduction.FormType));
                cmd.Parameters.Add(new SqlParameter("@QUARTER", (int)deduction.Quarter));
                cmd.Parameters.Add(new SqlParameter("@SECTIONID", deduction.SectionID));
                cmd.Parameters.Add(new SqlParameter("@CUSTOMERID", deduction.CustomerID));
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", deduction.BranchId));
                cmd.Parameters.Add(new SqlParameter("@NAME", deduction.DeducteeName));
                cmd.Parameters.Add(new SqlParameter("@PAN", deduction.DeducteePAN));
                cmd.Parameters.Add(new SqlParameter("@CODE", deduction.DeducteeCode));
                cmd.Parameters.Add(new SqlParameter("@ADDRESS1", deduction.Address1));

                cmd.Parameters.Add(new SqlParameter("@ADDRESS2", deduction.Address2));
                cmd.Parameters.Add(new SqlParameter("@ADDRESS3", deduction.Address3));
                cmd.Parameters.Add(new SqlParameter("@ADDRESS4", deduction.Address4));
                cmd.Parameters.Add(new SqlParameter("@CITY", deduction.City));
                cmd.Parameters.Add(new SqlParameter("@STATECODE", deduction.StateID));


                cmd.Parameters.Add(new SqlParameter("@PINCODE", deduction.Pincode));
                cmd.Parameters.Add(new SqlParameter("@PAYMENTMADE", deduction.PaymentMade));
                cmd.Parameters.Add(new SqlParameter("@PAYMENTDATE", deduction.PaymentDate));
                cmd.Parameters.Add(new SqlParameter("@NONDEDUCTIONENTRY", deduction.NonDeductionEntry));
                cmd.Parameters.Add(new SqlParameter("@ITRATE", deduction.IncomeTaxRate));
                cmd.Parameters.Add(new SqlParameter("@ITAMOUNT", deduction.IncomeTax));
                cmd.Parameters.Add(new SqlParameter("@SURCHARGERATE", deduction.SurchargeRate));
                cmd.Parameters.Add(new SqlParameter("@SURCHARGEAMOUNT", deduction.Surcharge));
                cmd.Parameters.Add(new SqlParameter("@CESSRATE", deduction.EducationCessRate));
                cmd.Parameters.Add(new SqlParameter("@CESSAMOUNT", deduction.EducationCess));
                cmd.Parameters.Add(new SqlParameter("@TOTALTAXDEDUCTED", deduction.TaxDeducted));

                deductionId = Convert.ToInt32(cmd.ExecuteScalar());
            }

            // Cleared again because the last row's parameters are still attached. With an empty
            // deductions list no row is saved, and this delete runs straight after the first
            // procedure.
            cmd.Parameters.Clear();
            cmd.Parameters.Add(new SqlParameter("@FORMID",formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.CommandText = "USP_TDS_DeleteExistingRecordsForImport_F004";
            cmd.ExecuteNonQuery();
            // Only reached when every procedure has run without throwing, so the value returned is
            // never false.
            res = true;

            // The caller's connection is left open for the caller to finish its transaction.
            if (transaction == null && cn.State != ConnectionState.Closed)
            {
                cn.Close();
            }

            // Disposed only when the connection was opened here, so a caller's connection stays
            // usable for its commit or rollback.
            if (transaction == null)
                cn.Dispose();

            return res;
        }

        #endregion delete existing records

        /// <summary>
        /// Saves each deduction in two steps inside one transaction: first its deductee through the
        /// employee or non-employee procedure, then its deduction detail, which needs the deductee
        /// id the first step returns. With deleteExistingDeduction set, DeleteExistingRecords runs
        /// first on the same transaction. It returns true after the commit; any exception rolls
        /// everything back and is rethrown to the caller.
        /// </summary>
        public override bool Import(List<LORVIBEXDeduction> deductions, int formID, int quarter, List<int> branchIDs, bool deleteExistingDeduction)
        {
            bool res = true;
            SqlConnection cn = DB.Connection as SqlConnection;
            cn.Open();
            // The delete of the existing records and the deductee and deduction saves below run in
            // this transaction, so a failure before the commit leaves none of them committed.
            SqlTransaction tx = cn.BeginTransaction();

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cn;
            cmd.Transaction = tx;

            cmd.CommandType = CommandType.StoredProcedure;

            try
            {
            if (deleteExistingDeduction)
            {
                // Because tx is passed, DeleteExistingRecords neither opens nor closes the
                // connection and runs its procedures on it.
                if (!DeleteExistingRecords(deductions, formID, quarter, tx))
                {
                    tx.Rollback();
                    return false;
                }
            }

            foreach (LORVIBEXDeduction deduction in deductions)
            {
                // The choice follows the formID argument, not each deduction's FormType. formID 1
                // sends every row to USP_TDS_SaveEmployeeFormat4, and any other value, such as 2
                // or 0, sends it to USP_TDS_SaveNonEmployeeFormat4. The two conditions cover all
                // values, so each row gets exactly one deductee save.
                if (formID != 1)
                {
                    cmd.CommandText = "USP_TDS_SaveNonEmployeeFormat4";
                    cmd.Parameters.Clear();

                    cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deduction.DeducteeID));
                    cmd.Parameters.Add(new SqlParameter("@CUSTOMERID", deduction.CustomerID));
                    cmd.Parameters.Add(new SqlParameter("@NONEMPLOYEEID", deduction.NonEmployeeID));
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", deduction.BranchId));
                    // Convert.ToInt16 sends the salutation and the exclusion flag as 16-bit
                    // integers, the same way in both branches.
                    cmd.Parameters.Add(new SqlParameter("@SALUTATION", Convert.ToInt16(deduction.Salutation)));
                    cmd.Parameters.Add(new SqlParameter("@NAME", deduction.DeducteeName));
                    cmd.Parameters.Add(new SqlParameter("@PAN", deduction.DeducteePAN));
                    cmd.Parameters.Add(new SqlParameter("@PANREFERENCE", deduction.DeducteePANReference));

                    cmd.Parameters.Add(new SqlParameter("@ADDRESS1", deduction.Address1));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS2", deduction.Address2));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS3", deduction.Address3));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS4", deduction.Address4));
                    // City is sent as @ADDRESS5; no parameter named for the city is passed.
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS5", deduction.City));
                    cmd.Parameters.Add(new SqlParameter("@STATEID", deduction.StateID));
                    cmd.Parameters.Add(new SqlParameter("@PINCODE", deduction.Pincode));
                    cmd.Parameters.Add(new SqlParameter("@PHONENO", deduction.PhoneNumber));
                    cmd.Parameters.Add(new SqlParameter("@EMAILADDRESS", deduction.EmailAddress));
                    cmd.Parameters.Add(new SqlParameter("@DEDUCTEECODE", deduction.DeducteeCode));
                    // Only the non-employee call carries @ISAPPLICABLE26, @ISAPPLICABLE27,
                    // @ISTRANSPORTER and @DEDUCTEECODE; the employee call instead adds
                    // designation, employment dates, gender and senior-citizen status.
                    cmd.Parameters.Add(new SqlParameter("@ISAPPLICABLE26", deduction.IsApplicable26));
                    cmd.Parameters.Add(new SqlParameter("@ISAPPLICABLE27", deduction.IsApplicable27));
                    cmd.Parameters.Add(new SqlParameter("@ISTRANSPORTER", deduction.IsTransporter));
                    cmd.Parameters.Add(new SqlParameter("@ISEXCLUDED", Convert.ToInt16(deduction.IsExcluded)));

                    // The returned id overwrites DeducteeID on the caller's object, and the detail
                    // save below reads it back as @DEDUCTEEID, so this call must come first. The
                    // value stays on the object even if the transaction is later rolled back.
                    deduction.DeducteeID = Convert.ToInt32(cmd.ExecuteScalar());
                }
                else if (formID == 1)
                {
                    cmd.CommandText = "USP_TDS_SaveEmployeeFormat4";
                    cmd.Parameters.Clear();

                    cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deduction.DeducteeID));
                    cmd.Parameters.Add(new SqlParameter("@CUSTOMERID", deduction.CustomerID));
                    cmd.Parameters.Add(new SqlParameter("@EMPLOYEEID", deduction.EmployeeID));
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", deduction.BranchId));
                    cmd.Parameters.Add(new SqlParameter("@SALUTATION", Convert.ToInt16(deduction.Salutation)));
                    cmd.Parameters.Add(new SqlParameter("@NAME", deduction.DeducteeName));
                    cmd.Parameters.Add(new SqlParameter("@PAN", deduction.DeducteePAN));
                    cmd.Parameters.Add(new SqlParameter("@PANREFERENCE", deduction.DeducteePANReference));

                    cmd.Parameters.Add(new SqlParameter("@ADDRESS1", deduction.Address1));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS2", deduction.Address2));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS3", deduction.Address3));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS4", deduction.Address4));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS5", deduction.City));
                    cmd.Parameters.Add(new SqlParameter("@STATEID", deduction.StateID));
                    cmd.Parameters.Add(new SqlParameter("@PINCODE", deduction.Pincode));
                    cmd.Parameters.Add(new SqlParameter("@PHONENO", deduction.PhoneNumber));
                    cmd.Parameters.Add(new SqlParameter("@EMAILADDRESS", deduction.EmailAddress));
                    cmd.Parameters.Add(new SqlParameter("@ISEXCLUDED", Convert.ToInt16(deduction.IsExcluded)));
                    cmd.Parameters.Add(new SqlParameter("@DESIGNATION", deduction.Designation));
                    // Employment dates are optional: a date equal to Common.DefaultDate adds no
                    // parameter at all. A real date goes in as SmallDateTime, so one outside that
                    // type's range fails the call and, here, the whole import.
                    if (Convert.ToDateTime(deduction.EmployeementFrom) != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@EMPLOYEMENTFROM", SqlDbType.SmallDateTime).Value = deduction.EmployeementFrom;
                    }
                    if (Convert.ToDateTime(deduction.EmployeementTo) != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@EMPLOYEMENTTO", SqlDbType.SmallDateTime).Value = deduction.EmployeementTo;
                    }
                    cmd.Parameters.Add(new SqlParameter("@GENDER", Convert.ToInt16(deduction.Gender)));
                    cmd.Parameters.Add(new SqlParameter("@ISSENIORCITIZEN", Convert.ToInt16(deduction.SeniorCitizen)));

                    deduction.DeducteeID = Convert.ToInt32(cmd.ExecuteScalar());
                }

                cmd.CommandText = "USP_TDS_SaveDeductionDetailFormat4";
                cmd.Parameters.Clear();

                // The current DeductionID goes in and is replaced by the id the procedure returns
                // at the end of this step.
                cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deduction.DeductionID));
                cmd.Parameters.Add(new SqlParameter("@QUARTER", deduction.Quarter));
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", deduction.BranchId));
                // @FORMID comes from the row's FormType, while the deductee procedure above was
                // chosen by the formID argument.
                cmd.Parameters.Add(new SqlParameter("@FORMID", (int)deduction.FormType));
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deduction.DeducteeID));
                cmd.Parameters.Add(new SqlParameter("@ERETURNID", deduction.EReturnID));
                cmd.Parameters.Add(new SqlParameter("@MODE", deduction.Mode));
                cmd.Parameters.Add(new SqlParameter("@INCOMETAX", deduction.IncomeTax));
                cmd.Parameters.Add(new SqlParameter("@SURCHARGE", deduction.Surcharge));
                cmd.Parameters.Add(new SqlParameter("@EDUCATIONCESS", deduction.EducationCess));
                cmd.Parameters.Add(new SqlParameter("@TOTALDEDUCTED", deduction.TaxDeducted));
                cmd.Parameters.Add(new SqlParameter("@PAYMENTMADE", deduction.PaymentMade));
                // Payment and deducted dates follow the same rule as the employment dates: when
                // equal to Common.DefaultDate, the parameter is left off.
                if (deduction.PaymentDate != Common.DefaultDate)
                {
                    cmd.Parameters.Add(new SqlParameter("@PAYMENTDATE", deduction.PaymentDate));
                }
                if (deduction.DeductedDate != Common.DefaultDate)
                {
                    cmd.Parameters.Add(new SqlParameter("@DEDUCTEDDATE", deduction.DeductedDate));
                }
                cmd.Parameters.Add(new SqlParameter("@SECTIONID", deduction.SectionID));
                cmd.Parameters.Add(new SqlParameter("@INCOMETAXRATE", deduction.IncomeTaxRate));
                cmd.Parameters.Add(new SqlParameter("@SURCHARGERATE", deduction.SurchargeRate));
                cmd.Parameters.Add(new SqlParameter("@EDUCATIONCESSRATE", deduction.EducationCessRate));
                cmd.Parameters.Add(new SqlParameter("@TAXRATE", deduction.IncomeTaxRate));
                cmd.Parameters.Add(new SqlParameter("@ISTAXINFOEDITABLE", deduction.IsTaxInfoEditable));
                cmd.Parameters.Add(new SqlParameter("@NONDEDREASON", deduction.NonDeductionReason));
                cmd.Parameters.Add(new SqlParameter("@ISBOOKENTRY", deduction.BookEntry));
                cmd.Parameters.Add(new SqlParameter("@ISGROSSINGUP", deduction.GrossingUp));
                cmd.Parameters.Add(new SqlParameter("@UTN", deduction.UTN));
                cmd.Parameters.Add(new SqlParameter("@ISPANVALIDBYITD", deduction.IsPANValidatedByITD));
                cmd.Parameters.Add(new SqlParameter("@ORGINCOMETAX", deduction.OriginalIncomeTax));
                cmd.Parameters.Add(new SqlParameter("@ORGSURCHARGE", deduction.OriginalSurcharge));
                cmd.Parameters.Add(new SqlParameter("@ORGEDUCATIONCESS", deduction.OriginalEducationCess));
                cmd.Parameters.Add(new SqlParameter("@ORGTOTALDEDUCTED", deduction.OriginalTaxDeducted));
                cmd.Parameters.Add(new SqlParameter("@ORGPAYMENTMADE", deduction.OriginalPaymentMade));
                cmd.Parameters.Add(new SqlParameter("@PARTPAYMENTID", deduction.PartPaymentID));
                cmd.Parameters.Add(new SqlParameter("@ISORIGINALENTRY", deduction.IsOriginalEntry));

                deduction.DeductionID = Convert.ToInt32(cmd.ExecuteScalar());
            }

            // Reached only after the loop ends, so with an empty deductions list the commit covers
            // just the optional delete.
            tx.Commit();
            }
            catch (Exception)
            {
                // A failed row undoes the whole import, the delete of the existing records
                // included, before the exception goes on to the caller.
                tx.Rollback();
                cn.Dispose();
                throw;
            }

            // Reached only after the commit. The catch above disposes the connection itself before
            // rethrowing, so this cleanup runs on the success path alone.
            if (cn.State != ConnectionState.Closed)
            {
                cn.Close();
            }

            cn.Dispose();

            // res is never changed from true; a false result comes only from the early return
            // after a rollback.
            return res;
        }

        #region DeleteChallans

        /// <summary>
        /// Runs USP_TDS_DeleteExistingChallanF004 once per challan, passing branch, quarter,
        /// section, bank challan number, paid date and BSR code. It returns only the last call's
        /// scalar as an int: for three challans returning 5, 6 and 7 it returns 7, and for an empty
        /// list 0. Without a transaction the command has no connection, and each call goes through
        /// DB.ExecuteScalar.
        /// </summary>
        public override int DeleteExistngChallanF004(List<LORVIBEXChallan> challans, DbTransaction transaction = null)
        {
            int challanId = 0;
            SqlCommand cmd;

             cmd = new SqlCommand();
             cmd.CommandType = CommandType.StoredProcedure;
             cmd.CommandText = "USP_TDS_DeleteExistingChallanF004";
             // Given the caller's transaction, the deletes run in it, so the caller's rollback
             // also undoes them.
             cmd.Connection = (SqlConnection)transaction?.Connection;
             cmd.Transaction = (SqlTransaction)transaction;

             foreach (LORVIBEXChallan challan in challans)
             {
                 cmd.Parameters.Clear();
                 cmd.Parameters.Add("@BRANCHCODE", SqlDbType.Int).Value = challan.BranchID;
                 // Sent as TinyInt, so the quarter must lie between 0 and 255.
                 cmd.Parameters.Add("@QUARTER", SqlDbType.TinyInt).Value = (short)challan.Quarter;
                 cmd.Parameters.Add("@SECTION", SqlDbType.Int).Value = challan.SectionID;
                 cmd.Parameters.Add("@BANKCHALLANNO", SqlDbType.Int).Value = challan.BankChallanNumber;
                 cmd.Parameters.Add("@BANKCHALLANDATE", SqlDbType.DateTime).Value = challan.ChallanPaidDate;
                 cmd.Parameters.Add("@BANKBRANCHCODE", SqlDbType.Int).Value = challan.BankBSRCode;

                 // With a transaction the command runs on the transaction's connection; without
                 // one it is handed to DB.ExecuteScalar. A null scalar becomes 0 through
                 // Convert.ToInt32, and a DBNull result throws.
                 challanId =  Convert.ToInt32(transaction != null ? cmd.ExecuteScalar() : DB.ExecuteScalar(cmd));
             }

            return challanId;
        }

        #endregion DeleteChallans

        #region SaveChallans

        /// <summary>
        /// Saves every challan in the list, deleting the matching existing challans first when
        /// overrideChallans is set. It returns false, keeping nothing, when any step throws.
        /// </summary>
        public override bool SaveChallans(List<LORVIBEXChallan> challans,bool overrideChallans)
        {
            // Starts at 0, so an empty challan list commits nothing and still returns true.
            int challanId = 0;

            SqlConnection cn = DB.Connection as SqlConnection;
            cn.Open();
            SqlTransaction tx = cn.BeginTransaction();

            try
            {
                // When overriding, the matching existing challans are deleted before the new ones
                // are saved, in the same transaction, so a failed save keeps them.
                if (overrideChallans)
                    DeleteExistngChallanF004(challans, tx);
                

                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.Transaction = tx;

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "USP_TDS_SaveChallanF004";

                foreach (LORVIBEXChallan challan in challans)
                {
                    // Cleared per challan so that one challan's optional date parameters never
                    // carry over to the next.
                    cmd.Parameters.Clear();

                    // Every challan is sent with @CHALLANID -1; the id the procedure returns comes
                    // back as its scalar result.
                    cmd.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = -1;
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
                    // Paid, last paid, debit and cheque dates are sent as SmallDateTime only when
                    // they differ from Common.DefaultDate; otherwise the parameter is left off.
                    if (challan.ChallanPaidDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.ChallanPaidDate;
                    }
                    if (challan.LastChallanPaidDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.LastChallanPaidDate;
                    }
                    if (challan.DateOfDebit != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@DATEOFDEBIT", SqlDbType.SmallDateTime).Value = challan.DateOfDebit;
                    }
                    cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = challan.SectionID;
                    cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = challan.IncomeTax;
                    cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = challan.Surcharge;
                    cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = challan.EducationCess;
                    cmd.Parameters.Add("@INTEREST", SqlDbType.Decimal).Value = challan.Interest;
                    cmd.Parameters.Add("@PENALTY", SqlDbType.Decimal).Value = challan.Penalty;
                    cmd.Parameters.Add("@OTHERS", SqlDbType.Decimal).Value = challan.Others;
                    cmd.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = challan.TotalChallanAmount;
                    cmd.Parameters.Add("@LASTCHALLANTOTAL", SqlDbType.Decimal).Value = challan.TotalChallanAmount;
                    cmd.Parameters.Add("@ISCOMPANY", SqlDbType.Bit).Value = challan.IsCompany;

                    cmd.Parameters.Add("@CHEQUENO", SqlDbType.VarChar).Value = challan.ChequeNumber;
                    if (challan.ChequeDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@CHEQUEDATE", SqlDbType.SmallDateTime).Value = challan.ChequeDate;
                    }
                    cmd.Parameters.Add("@CHEQUEDRAWNON", SqlDbType.VarChar).Value = challan.ChequeDrawnOn;
                    cmd.Parameters.Add("TVRECEIPTNUMBER", SqlDbType.VarChar).Value = challan.TVReceiptNo;
                    cmd.Parameters.Add("@TRANREFNO", SqlDbType.VarChar).Value = challan.TransactionReferenceNumber;

                    // Each call overwrites challanId, so only the last challan's result reaches
                    // the return value.
                    challanId = Convert.ToInt32(cmd.ExecuteScalar());
                }

                tx.Commit();

                // Evaluated after the commit. Ids 41 and 42 give true, but if the last call
                // returns a negative id, the method returns false with every row already
                // committed.
                return (challanId > -1);
            }
            catch (Exception)
            {
                // The exception is not rethrown, so callers see only false and cannot tell which
                // challan or step failed.
                tx.Rollback();
                return false;
            }
            finally
            {
                // Runs after either return, closing and disposing the connection opened at the
                // start.
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
                cn.Dispose();
            }            
        }

        #endregion SaveChallans

        #region Get tax sections for challan form

        /// <summary>
        /// Runs USP_TDS_GetTaxSectionsForChallan for the quarter and branch and maps each row to a
        /// TaxSections in reader order; no rows give an empty list. The command gets no connection
        /// here and is passed to DB.GetDataReader.
        /// </summary>
        public override List<TaxSections> GetTaxSectionForF004(int quarter, int branchId)
        {
            List<TaxSections> taxsection = new List<TaxSections>();

            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetTaxSectionsForChallan";

            cmd.Parameters.Add("@quarter", SqlDbType.Int).Value = quarter;
            cmd.Parameters.Add("@branchid", SqlDbType.Int).Value = branchId;

            DbDataReader dr = DB.GetDataReader(cmd);

            while (dr.Read())
            {
                // Convert.ToInt32 throws on a DBNull SECTIONID. FORMID is unboxed by a direct
                // cast, so the column must come back as the enum's underlying integer type; any
                // other type, or DBNull, throws InvalidCastException.
                taxsection.Add(new TaxSections
                {
                    SectionId = Convert.ToInt32(dr["SECTIONID"]),
                    TaxName = Convert.ToString(dr["TAXNAME"]),
                    SectionName = Convert.ToString(dr["SECTIONNAME"]),
                    FormType = (FormType)dr["FORMID"]
                });
            }

            // The reader and command are disposed only after the last row is read, and before the
            // list is returned.
            dr.Dispose();
            cmd.Dispose();

            return taxsection;

        }

        #endregion Get tax sections for challan form

        #region importSalaryAdd

        public override bool ImportSalary(List<LORVIBEXDeduction> deductions,string result,bool OverrideExistingRecords)
        {
            bool res = false;

            SqlConnection cn = DB.Connection as SqlConnection;
            cn.Open();
            SqlTransaction tx = cn.BeginTransaction();

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.Transaction = tx;

                cmd.CommandType = CommandType.StoredProcedure;

                if (OverrideExistingRecords)
                {
                    cmd.CommandText = "USP_TDS_DeleteExistingRecordsForSalary";
                    cmd.Parameters.Add(new SqlParameter("@DATA", result));
                    // Set only on this path, but the reused command keeps it: with an override,
                    // every later procedure also gets 300 seconds; without one, they all run with
                    // SqlCommand's default of 30 seconds.
                    cmd.CommandTimeout = 300;
                    cmd.ExecuteScalar();
                }

                foreach (LORVIBEXDeduction deduction in deductions)
                {
                    cmd.CommandText = "USP_TDS_SaveEmployeeFormat4";
                    // The clear also drops @DATA from the delete call, which would otherwise be
                    // sent to the employee procedure.
                    cmd.Parameters.Clear();

                    cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deduction.DeducteeID));
                    cmd.Parameters.Add(new SqlParameter("@CUSTOMERID", deduction.CustomerID));
                    cmd.Parameters.Add(new SqlParameter("@EMPLOYEEID", deduction.EmployeeID));
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", deduction.BranchId));
                    cmd.Parameters.Add(new SqlParameter("@SALUTATION", Convert.ToInt16(deduction.Salutation)));
                    cmd.Parameters.Add(new SqlParameter("@NAME", deduction.DeducteeName));
                    cmd.Parameters.Add(new SqlParameter("@PAN", deduction.DeducteePAN));
                    cmd.Parameters.Add(new SqlParameter("@PANREFERENCE", deduction.DeducteePANReference));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS1", deduction.Address1));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS2", deduction.Address2));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS3", deduction.Address3));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS4", deduction.Address4));
                    cmd.Parameters.Add(new SqlParameter("@ADDRESS5", deduction.City));
                    cmd.Parameters.Add(new SqlParameter("@STATEID", deduction.StateID));
                    cmd.Parameters.Add(new SqlParameter("@PINCODE", deduction.Pincode));
                    cmd.Parameters.Add(new SqlParameter("@PHONENO", deduction.PhoneNumber));
                    cmd.Parameters.Add(new SqlParameter("@EMAILADDRESS", deduction.EmailAddress));
                    cmd.Parameters.Add(new SqlParameter("@ISEXCLUDED", Convert.ToInt16(deduction.IsExcluded)));
                    cmd.Parameters.Add(new SqlParameter("@DESIGNATION", deduction.Designation));
                    if (Convert.ToDateTime(deduction.EmployeementFrom) != Common.DefaultDate)
                    {

                        cmd.Parameters.Add("@EMPLOYEMENTFROM", SqlDbType.SmallDateTime).Value = deduction.EmployeementFrom;
                    }
                    if(Convert.ToDateTime(deduction.EmployeementTo) != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@EMPLOYEMENTTO", SqlDbType.SmallDateTime).Value = deduction.EmployeementTo;
                    }

                    cmd.Parameters.Add(new SqlParameter("@GENDER", Convert.ToInt16(deduction.Gender)));
                    cmd.Parameters.Add(new SqlParameter("@ISSENIORCITIZEN", Convert.ToInt16(deduction.SeniorCitizen)));


                    // The returned id replaces DeducteeID and feeds @DEDUCTEEID of the salary
                    // save, so the deductee must be saved first.
                    deduction.DeducteeID = Convert.ToInt32(cmd.ExecuteScalar());

                    cmd.CommandText = "USP_TDS_SaveSalaryDetailsF004";
                    cmd.Parameters.Clear();

                    // The salary object's current SalaryDetailID goes in and is replaced, once
                    // this procedure returns, by the id it gives back.
                    cmd.Parameters.Add(new SqlParameter("@SALARYDETAILID", deduction.salary.SalaryDetailID));
                    cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deduction.DeducteeID));
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", deduction.BranchId));
                    cmd.Parameters.Add(new SqlParameter("@BASICSALARY", deduction.salary.BasicSalary));
                    cmd.Parameters.Add(new SqlParameter("@TAXABLEALLOWANCE", deduction.salary.TaxableAllowance));
                    cmd.Parameters.Add(new SqlParameter("@PERKACCUNFURNISHED", deduction.salary.PerkWhereAccIsUnfurnished));
                    cmd.Parameters.Add(new SqlParameter("@PERKFURNISHEDVALUE", deduction.salary.PerkFurnishedValue));
                    cmd.Parameters.Add(new SqlParameter("@COSTOFFURNITURE", deduction.salary.CostOfFurniture));
                    cmd.Parameters.Add(new SqlParameter("@FURNITURERENTALS", deduction.salary.FurnitureRentals));
                    cmd.Parameters.Add(new SqlParameter("@PERQVALUEOFFURNITURE", deduction.salary.PerquisiteValueOfFurniture));
                    cmd.Parameters.Add(new SqlParameter("@PERKFURNISHEDTOTAL", deduction.salary.PerkFurnishedTotal));
                    cmd.Parameters.Add(new SqlParameter("@RENTPAIDBYEMP", deduction.salary.RentPaidByEmployee));
                    cmd.Parameters.Add(new SqlParameter("@VALUEOFPERQUISITES", deduction.salary.ValueOfPerquisites));
                    cmd.Parameters.Add(new SqlParameter("@CONVEYANCE", deduction.salary.Conveyance));
                    cmd.Parameters.Add(new SqlParameter("@REMUNERATION", deduction.salary.Remuneration));
                    cmd.Parameters.Add(new SqlParameter("@TAXABLELTC", deduction.salary.TaxableLTC));
                    cmd.Parameters.Add(new SqlParameter("@OTHERBENEFITS", deduction.salary.OtherBenefits));
                    cmd.Parameters.Add(new SqlParameter("@PFINEXCESSOF12PERC", deduction.salary.PFInExcessOf12Perc));
                    cmd.Parameters.Add(new SqlParameter("@EXCESSINTERESTCREDITED", deduction.salary.ExcessInterestCredited));
                    cmd.Parameters.Add(new SqlParameter("@TOTALPERQUISITE", deduction.salary.TotalValueOfPerquisite));
                    cmd.Parameters.Add(new SqlParameter("@TAXABLEPERQUISITES", deduction.salary.TotalTaxablePrequistie));

                    cmd.Parameters.Add(new SqlParameter("@GROSSSALARY", deduction.salary.GrossSalary));
                    cmd.Parameters.Add(new SqlParameter("@DEDUCTIONUS16", deduction.salary.DeductionUS16));
                    cmd.Parameters.Add(new SqlParameter("@INCOMEFROMSALARIES", deduction.salary.IncomeFromSalaries));
                    cmd.Parameters.Add(new SqlParameter("@OTHERINCOME", deduction.salary.OtherIncome));
                    cmd.Parameters.Add(new SqlParameter("@INCOMEFROMHOUSEPROPERTY", deduction.salary.IncomeFromHouseProperty));
                    cmd.Parameters.Add(new SqlParameter("@INCOMEFROMOTHERSOURCES", deduction.salary.IncomeFromOtherSources));
                    cmd.Parameters.Add(new SqlParameter("@GROSSTOTALINCOME", deduction.salary.GrossTotalIncome));
                    cmd.Parameters.Add(new SqlParameter("@TOTALDEDUNDERCHAPTERVIA", deduction.salary.TotalDedUnderChapterVIA));
                    cmd.Parameters.Add(new SqlParameter("@TOTALTAXABLEINCOME", deduction.salary.TotalTaxableIncome));
                    // These tax figures come from the deduction's own IncomeTax, Surcharge,
                    // EducationCess and TaxDeducted rather than from its salary object.
                    cmd.Parameters.Add(new SqlParameter("@TAXONTOTALINCOME", deduction.IncomeTax));
                    cmd.Parameters.Add(new SqlParameter("@SURCHARGE", deduction.Surcharge));
                    cmd.Parameters.Add(new SqlParameter("@EDUCATIONCESS", deduction.EducationCess));

                    cmd.Parameters.Add(new SqlParameter("@TOTALINCOMETAXPAYABLE", deduction.TaxDeducted));
                    cmd.Parameters.Add(new SqlParameter("@RELIEFUS89", deduction.salary.ReliefUS));
                    cmd.Parameters.Add(new SqlParameter("@NETTAXPAYABLE", deduction.salary.NetTaxPayable));
                    cmd.Parameters.Add(new SqlParameter("@TDSITDEDUCTED", deduction.IncomeTax));
                    cmd.Parameters.Add(new SqlParameter("@EDUCESSDEDUCTED", deduction.EducationCess));
                    cmd.Parameters.Add(new SqlParameter("@PREVEMPINCOMETAX", deduction.salary.PrevEmpIncomeTax));
                    cmd.Parameters.Add(new SqlParameter("@PREVEMPCESS", deduction.salary.PrevEmpEduCess));
                    cmd.Parameters.Add(new SqlParameter("@MANUALINCOMETAX", deduction.salary.ManualIncomeTax));
                    cmd.Parameters.Add(new SqlParameter("@MANUALCESS", deduction.salary.ManualEduCess));
                    cmd.Parameters.Add(new SqlParameter("@TOTALTDS", deduction.salary.TotalTDS));
                    cmd.Parameters.Add(new SqlParameter("@TAXPAYABLE", deduction.salary.TaxPayableRefundable));
                    cmd.Parameters.Add(new SqlParameter("@SALARYFROMPREVEMPLOYMENT", deduction.salary.SalaryFromPrevEmployment));
                    cmd.Parameters.Add(new SqlParameter("@INCOMEFROMBUSINESS", deduction.salary.IncomeFromBusiness));
                    cmd.Parameters.Add(new SqlParameter("@CAPITALGAINS", deduction.salary.CapitalGains));
                    cmd.Parameters.Add(new SqlParameter("@PANLL1", deduction.salary.PANLL1));
                    cmd.Parameters.Add(new SqlParameter("@PANLL2", deduction.salary.PANLL2));
                    cmd.Parameters.Add(new SqlParameter("@PANLL3", deduction.salary.PANLL3));
                    cmd.Parameters.Add(new SqlParameter("@PANLL4", deduction.salary.PANLL4));
                    cmd.Parameters.Add(new SqlParameter("@NAMELL1", deduction.salary.NameLL1));
                    cmd.Parameters.Add(new SqlParameter("@NAMELL2", deduction.salary.NameLL2));
                    cmd.Parameters.Add(new SqlParameter("@NAMELL3", deduction.salary.NameLL3));
                    cmd.Parameters.Add(new SqlParameter("@NAMELL4", deduction.salary.NameLL4));
                    cmd.Parameters.Add(new SqlParameter("@PANLEND1", deduction.salary.PANLend1));
                    cmd.Parameters.Add(new SqlParameter("@PANLEND2", deduction.salary.PANLend2));
                    cmd.Parameters.Add(new SqlParameter("@PANLEND3", deduction.salary.PANLend3));
                    cmd.Parameters.Add(new SqlParameter("@PANLEND4", deduction.salary.PANLend4));
                    cmd.Parameters.Add(new SqlParameter("@NAMELEND1", deduction.salary.NameLend1));
                    cmd.Parameters.Add(new SqlParameter("@NAMELEND2", deduction.salary.NameLend2));
                    cmd.Parameters.Add(new SqlParameter("@NAMELEND3", deduction.salary.NameLend3));
                    cmd.Parameters.Add(new SqlParameter("@NAMELEND4", deduction.salary.NameLend4));

                    cmd.Parameters.Add(new SqlParameter("@SAFName", deduction.salary.SAFName));
                    // SAF dates follow the optional-date rule: when equal to Common.DefaultDate,
                    // the parameter is left off.
                    if (Convert.ToDateTime(deduction.salary.SAFFromDate) != Common.DefaultDate)
                        cmd.Parameters.Add("@SAFFromDate", SqlDbType.SmallDateTime).Value = deduction.salary.SAFFromDate;
                    if (Convert.ToDateTime(deduction.salary.SAFToDate) != Common.DefaultDate)
                        cmd.Parameters.Add("@SAFToDate", SqlDbType.SmallDateTime).Value = deduction.salary.SAFToDate;
                    cmd.Parameters.Add(new SqlParameter("@AmtRePaid", deduction.salary.AmtRePaid));
                    cmd.Parameters.Add(new SqlParameter("@SAFTaxRate", deduction.salary.SAFTaxRate));
                    cmd.Parameters.Add(new SqlParameter("@SAFTaxDeducted", deduction.salary.SAFTaxDeducted));

                    deduction.salary.SalaryDetailID = Convert.ToInt32(cmd.ExecuteScalar());


                    // Each child list is written only when it is not null, and an empty list
                    // writes nothing. A deduction with two chapter VIA entries, one section 16
                    // entry and a null section 10 list makes five calls: deductee, salary, two
                    // chapter VIA and one section 16.
                    if (deduction.salary.chapterVIADetails != null)
                    {
                        foreach (var chpVIADt in deduction.salary.chapterVIADetails)
                        {

                            cmd.CommandText = "USP_TDS_SaveChapterVIADetailsF004";
                            cmd.Parameters.Clear();
                            // Each child row takes the SalaryDetailID just returned for its
                            // parent, so these loops must follow the salary save.
                            cmd.Parameters.Add(new SqlParameter("@SALARYDETAILID", deduction.salary.SalaryDetailID));
                            cmd.Parameters.Add(new SqlParameter("@SALARYSECTIONID", chpVIADt.SalarySectionID));
                            cmd.Parameters.Add(new SqlParameter("@GROSSAMOUNT", chpVIADt.GrossAmount));
                            cmd.Parameters.Add(new SqlParameter("@QUALIFYINGAMOUNT", (object)chpVIADt.QualifyingAmount));
                            cmd.Parameters.Add(new SqlParameter("@DEDUCTIBLEAMOUNT", (object)chpVIADt.DeductibleAmount));
                            cmd.Parameters.Add(new SqlParameter("@REMARKS", ""));

                            cmd.ExecuteNonQuery();
                        }
                    }
                    if (deduction.salary.section16ADetails != null)
                    {
                        foreach (var s16Dt in deduction.salary.section16ADetails)
                        {
                            cmd.CommandText = "USP_TDS_SaveSection16DetailsF004";
                            cmd.Parameters.Clear();
                            cmd.Parameters.Add(new SqlParameter("@SALARYDETAILID", deduction.salary.SalaryDetailID));
                            cmd.Parameters.Add(new SqlParameter("@SALARYSECTIONID", s16Dt.SalarySectionID));
                            cmd.Parameters.Add(new SqlParameter("@AMOUNT", s16Dt.Amount));
                            cmd.Parameters.Add(new SqlParameter("@REMARKS", ""));

                            cmd.ExecuteNonQuery();
                        }

                    }
                    if (deduction.salary.Section10Details != null)
                    {
                        foreach (var s10Dt in deduction.salary.Section10Details)
                        {
                            cmd.CommandText = "USP_TDS_SAVESECTION10DETAILSF004";
                            cmd.Parameters.Clear();
                            cmd.Parameters.Add(new SqlParameter("@SALARYDETAILID", deduction.salary.SalaryDetailID));
                            cmd.Parameters.Add(new SqlParameter("@SALARYSECTIONID", s10Dt.SalarySectionID));                            
                            cmd.Parameters.Add(new SqlParameter("@AMOUNT", s10Dt.Amount));
                            cmd.Parameters.Add(new SqlParameter("@REMARKS", (object)s10Dt.Remarks));
                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                // Committed only after every deduction and all its child rows are written; any
                // exception before this also undoes the optional delete.
                tx.Commit();
                res = true;
            }
            catch (Exception)
            {
                // Ids already written back onto the deductions and their salary objects keep their
                // values after this rollback.
                tx.Rollback();
                res = false;
            }
            finally
            {
                // Runs on both paths, so the connection opened above is closed and disposed
                // whether the import committed or not.
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
                cn.Dispose();
            }

            return res;
        }

        #endregion importSalaryAdd

    }
}
