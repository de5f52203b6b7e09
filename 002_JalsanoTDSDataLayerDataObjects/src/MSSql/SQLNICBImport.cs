/*
 * Writes a batch of imported deductions for one branch in a single SQL transaction. Import can
 * first remove the month's 194A deductions, then for every item saves the deductee, then its
 * deduction, and for items that are not non-deduction entries and have a challan, saves the
 * remitting bank, the challan and the deduction–challan link. The ID each procedure returns is
 * stored back on the item and fed to the next call, so the steps must stay in this order. When any
 * challan was saved, the distinct challan IDs go to one final update before the commit.
 * Get194ADeductionsCount is a separate single call through the DB helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customization;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Provides methods to perform CRUD operations on NIC deductions data
    /// </summary>
    public class SQLNICBImport : LORVIBEXImportDAO
    {
        /// <summary>
        /// Imports the specified NIC deductions.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="deductions">The list of deductions.</param>
        public override bool Import(int branchID, int month, bool delete194ADeductions, List<LORVIBEXDeduction> deductions)
        {
            // The method opens and owns this connection; the finally block closes and disposes it
            // on every path, including the early return after a failed delete.
            SqlConnection objConnection = DB.Connection as SqlConnection;
            objConnection.Open();
            // Every command below runs in this transaction, so nothing is kept unless the whole
            // batch reaches the Commit; a rollback undoes every save made so far in this call.
            SqlTransaction objTransaction = objConnection.BeginTransaction();
            bool boolResult = false;
            try
            {
                // One command object is reused for every procedure; each later step replaces
                // CommandText and clears Parameters first, so values from the previous call do not
                // carry over.
                SqlCommand objCommand = new SqlCommand();
                objCommand.Connection = objConnection;
                objCommand.Transaction = objTransaction;
                objCommand.CommandType = CommandType.StoredProcedure;
                if (delete194ADeductions)
                {
                    objCommand.CommandText = "USP_TDS_DELETE194ADEDUCTIONS";
                    objCommand.Parameters.Add(new SqlParameter("@BRANCHID", SqlDbType.Int) { Value = branchID });
                    objCommand.Parameters.Add(new SqlParameter("@MONTH", SqlDbType.Int) { Value = month });
                    // A negative result from the delete aborts the whole import with false before
                    // any item is saved; zero or a positive value continues, and a null scalar
                    // also counts as 0 because Convert.ToInt32 maps null to 0.
                    int intResult = Convert.ToInt32(objCommand.ExecuteScalar());
                    if (intResult < 0)
                    {
                        objTransaction.Rollback();
                        return false;
                    }
                }
                // Counts items for which a challan was saved; it only decides whether the final
                // challan update runs.
                int iCnt = 0;
                foreach (LORVIBEXDeduction obj in deductions)
                {
                    objCommand.CommandText = "USP_TDS_SaveNonEmployeeFormat3";
                    objCommand.Parameters.Clear();
                    objCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", obj.DeducteeID));
                    objCommand.Parameters.Add(new SqlParameter("@NONEMPLOYEEID", obj.NonEmployeeID));
                    objCommand.Parameters.Add(new SqlParameter("@BRANCHID", obj.BranchId));
                    // Salutation here and IsExcluded below are converted to Int16 before being
                    // sent; City is sent as @ADDRESS5.
                    objCommand.Parameters.Add(new SqlParameter("@SALUTATION", Convert.ToInt16(obj.Salutation)));
                    objCommand.Parameters.Add(new SqlParameter("@NAME", obj.DeducteeName));
                    objCommand.Parameters.Add(new SqlParameter("@PAN", obj.DeducteePAN));
                    objCommand.Parameters.Add(new SqlParameter("@PANREFERENCE", obj.DeducteePANReference));
                    objCommand.Parameters.Add(new SqlParameter("@ADDRESS1", obj.Address1));
                    objCommand.Parameters.Add(new SqlParameter("@ADDRESS2", obj.Address2));
                    objCommand.Parameters.Add(new SqlParameter("@ADDRESS3", obj.Address3));
                    objCommand.Parameters.Add(new SqlParameter("@ADDRESS4", obj.Address4));
                    objCommand.Parameters.Add(new SqlParameter("@ADDRESS5", obj.City));
                    objCommand.Parameters.Add(new SqlParameter("@STATEID", obj.StateID));
                    objCommand.Parameters.Add(new SqlParameter("@PINCODE", obj.Pincode));
                    objCommand.Parameters.Add(new SqlParameter("@PHONENO", obj.PhoneNumber));
                    objCommand.Parameters.Add(new SqlParameter("@EMAILADDRESS", obj.EmailAddress));
                    objCommand.Parameters.Add(new SqlParameter("@DEDUCTEECODE", obj.DeducteeCode));
                    objCommand.Parameters.Add(new SqlParameter("@ISAPPLICABLE26", obj.IsApplicable26));
                    objCommand.Parameters.Add(new SqlParameter("@ISAPPLICABLE27", obj.IsApplicable27));
                    objCommand.Parameters.Add(new SqlParameter("@ISTRANSPORTER", obj.IsTransporter));
                    objCommand.Parameters.Add(new SqlParameter("@ISEXCLUDED", Convert.ToInt16(obj.IsExcluded)));

                    // The returned ID replaces DeducteeID on the caller's object so the deduction
                    // saved next points at this deductee; these write-backs to the caller's list
                    // remain even if the transaction is later rolled back.
                    obj.DeducteeID = Convert.ToInt32(objCommand.ExecuteScalar());

                    objCommand.CommandText = "USP_TDS_SaveDeductionDetailFormat3";
                    objCommand.Parameters.Clear();
                    objCommand.Parameters.Add(new SqlParameter("@DEDUCTIONID", obj.DeductionID));
                    objCommand.Parameters.Add(new SqlParameter("@QUARTER", obj.Quarter));
                    objCommand.Parameters.Add(new SqlParameter("@BRANCHID", obj.BranchId));
                    objCommand.Parameters.Add(new SqlParameter("@FORMID", (int)obj.FormType));
                    objCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", obj.DeducteeID));
                    objCommand.Parameters.Add(new SqlParameter("@ERETURNID", obj.EReturnID));
                    objCommand.Parameters.Add(new SqlParameter("@MODE", obj.Mode));
                    objCommand.Parameters.Add(new SqlParameter("@INCOMETAX", obj.IncomeTax));
                    objCommand.Parameters.Add(new SqlParameter("@SURCHARGE", obj.Surcharge));
                    objCommand.Parameters.Add(new SqlParameter("@EDUCATIONCESS", obj.EducationCess));
                    objCommand.Parameters.Add(new SqlParameter("@TOTALDEDUCTED", obj.TaxDeducted));
                    objCommand.Parameters.Add(new SqlParameter("@PAYMENTMADE", obj.PaymentMade));

                    // When a date equals Common.DefaultDate the parameter is left out of the call
                    // instead of being sent, here for PaymentDate and below for DeductedDate and
                    // ChallanPaidDate.
                    if (obj.PaymentDate != Common.DefaultDate)
                    {
                        objCommand.Parameters.Add(new SqlParameter("@PAYMENTDATE", obj.PaymentDate));
                    }

                    if (obj.DeductedDate != Common.DefaultDate)
                    {
                        objCommand.Parameters.Add(new SqlParameter("@DEDUCTEDDATE", obj.DeductedDate));
                    }

                    objCommand.Parameters.Add(new SqlParameter("@SECTIONID", obj.SectionID));
                    objCommand.Parameters.Add(new SqlParameter("@INCOMETAXRATE", obj.IncomeTaxRate));
                    objCommand.Parameters.Add(new SqlParameter("@SURCHARGERATE", obj.SurchargeRate));
                    objCommand.Parameters.Add(new SqlParameter("@EDUCATIONCESSRATE", obj.EducationCessRate));
                    objCommand.Parameters.Add(new SqlParameter("@TAXRATE", obj.IncomeTaxRate));
                    objCommand.Parameters.Add(new SqlParameter("@ISTAXINFOEDITABLE", obj.IsTaxInfoEditable));
                    objCommand.Parameters.Add(new SqlParameter("@NONDEDREASON", obj.NonDeductionReason));
                    objCommand.Parameters.Add(new SqlParameter("@ISBOOKENTRY", obj.BookEntry));
                    objCommand.Parameters.Add(new SqlParameter("@ISGROSSINGUP", obj.GrossingUp));
                    objCommand.Parameters.Add(new SqlParameter("@UTN", obj.UTN));
                    objCommand.Parameters.Add(new SqlParameter("@ISPANVALIDBYITD", obj.IsPANValidatedByITD));
                    objCommand.Parameters.Add(new SqlParameter("@ORGINCOMETAX", obj.OriginalIncomeTax));
                    objCommand.Parameters.Add(new SqlParameter("@ORGSURCHARGE", obj.OriginalSurcharge));
                    objCommand.Parameters.Add(new SqlParameter("@ORGEDUCATIONCESS", obj.OriginalEducationCess));
                    objCommand.Parameters.Add(new SqlParameter("@ORGTOTALDEDUCTED", obj.OriginalTaxDeducted));
                    objCommand.Parameters.Add(new SqlParameter("@ORGPAYMENTMADE", obj.OriginalPaymentMade));
                    objCommand.Parameters.Add(new SqlParameter("@PARTPAYMENTID", obj.PartPaymentID));
                    objCommand.Parameters.Add(new SqlParameter("@ISORIGINALENTRY", obj.IsOriginalEntry));

                    // DeductionID is written back so the deduction–challan link saved below can
                    // reference the saved deduction.
                    obj.DeductionID = Convert.ToInt32(objCommand.ExecuteScalar());

                    // Only items that are not non-deduction entries and have challan data reach
                    // the bank, challan and link steps; the others stop after their deduction is
                    // saved.
                    if (obj.NonDeductionEntry == false)
                    {
                        if (obj.IsChallanAvailable)
                        {
                            iCnt++;
                            objCommand.CommandText = "USP_TDS_SaveRemittingBankFormat3";
                            objCommand.Parameters.Clear();
                            objCommand.Parameters.Add(new SqlParameter("@BSRCODE", obj.BSRCode));
                            // The bank is saved from its BSR code alone, and the returned ID
                            // becomes the @BANKID of the challan.
                            obj.BankID = Convert.ToInt32(objCommand.ExecuteScalar());

                            objCommand.CommandText = "USP_TDS_SaveChallanDetailFormat3";
                            objCommand.Parameters.Clear();
                            objCommand.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = -1;
                            objCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = obj.BranchId;
                            // Quarter and FormType are cast to short to fill TinyInt parameters;
                            // the challan amounts reuse this item's IncomeTax, Surcharge,
                            // EducationCess and TaxDeducted, so each challan is saved with the
                            // amounts of the one deduction it is linked to.
                            objCommand.Parameters.Add("@QUARTER", SqlDbType.TinyInt).Value = (short)obj.Quarter;
                            objCommand.Parameters.Add("@FORMID", SqlDbType.TinyInt).Value = (short)obj.FormType;
                            objCommand.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = obj.BankChallanNo;
                            objCommand.Parameters.Add("@BANKID", SqlDbType.Int).Value = obj.BankID;

                            if (Convert.ToDateTime(obj.ChallanPaidDate) != Common.DefaultDate)
                            {
                                objCommand.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = obj.ChallanPaidDate;
                            }

                            objCommand.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = obj.SectionID;
                            objCommand.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = obj.IncomeTax;
                            objCommand.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = obj.Surcharge;
                            objCommand.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = obj.EducationCess;
                            objCommand.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = obj.TaxDeducted;
                            // @ISCOMPANY is set to true for every challan this import saves.
                            objCommand.Parameters.Add("@ISCOMPANY", SqlDbType.Bit).Value = true;

                            // The returned ChallanID is kept on the item both for the link below
                            // and for the distinct-ID collection after the loop.
                            obj.ChallanID = Convert.ToInt32(objCommand.ExecuteScalar());

                            objCommand.CommandText = "USP_TDS_SaveDeductionChallanLink";
                            objCommand.Parameters.Clear();
                            objCommand.Parameters.Add("@DEDCHALINKID", SqlDbType.Int).Value = -1;
                            objCommand.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = obj.DeductionID;
                            objCommand.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = obj.ChallanID;
                            // The link uses the method's branchID argument, whereas the other
                            // saves take BranchId from each item.
                            objCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                            objCommand.ExecuteNonQuery();
                        }
                    }
                }

                if (iCnt > 0)
                {
                    // Collects every positive ChallanID in the batch, which also includes items
                    // that came in with a ChallanID already set; for saved challans 12, 12 and 15
                    // the list is [12, 15].
                    List<int> challanIDs = deductions.Where(item => item.ChallanID > 0).Select(item => item.ChallanID).Distinct().ToList();
                    if (challanIDs.Count > 0)
                    {
                        string strChallanIDs = string.Empty;
                        foreach (int challanID in challanIDs)
                        {
                            if (challanID > 0)
                            {
                                // Appends each ID followed by a comma, giving "12,15," for the
                                // example above.
                                strChallanIDs = string.Format("{0}{1}{2}", strChallanIDs, challanID, ",");
                            }
                        }
                        // Drops the trailing comma, so "12,15," becomes "12,15"; the list is
                        // non-empty and every entry is positive, so the string always has a
                        // trailing comma to remove.
                        strChallanIDs = strChallanIDs.Substring(0, strChallanIDs.Length - 1);
                        objCommand.CommandText = "USP_TDS_UpdateChallanFormat3";
                        objCommand.Parameters.Clear();
                        objCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                        objCommand.Parameters.Add("@CHALLANIDS", SqlDbType.VarChar).Value = strChallanIDs;
                        objCommand.ExecuteNonQuery();
                    }
                }

                // Commit runs only after every item and the challan update have succeeded;
                // boolResult becomes true only here.
                objTransaction.Commit();
                boolResult = true;
            }
            catch
            {
                // An exception from any step rolls back the whole batch and is reported only as
                // false; the exception itself is not rethrown or logged here.
                objTransaction.Rollback();
                boolResult = false;
            }
            finally
            {
                // Close only when the connection is not already closed, then dispose it in every
                // case.
                if (!(objConnection.State == ConnectionState.Closed))
                {
                    objConnection.Close();
                }
                objConnection.Dispose();
            }
            return boolResult;
        }

        /// <summary>
        /// Gets the deductions count.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <returns>count of deductions</returns>
        public override int Get194ADeductionsCount(int branchID, int month)
        {
            // Counts 194A deductions for the branch and month in one stored-procedure call through
            // the DB helper, which supplies the connection; a null scalar converts to 0, and the
            // command is disposed after use.
            SqlCommand objCommand = new SqlCommand();
            objCommand.CommandType = CommandType.StoredProcedure;
            objCommand.CommandText = "USP_TDS_Get194aDeductionsCount";
            objCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            objCommand.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;
            int returnValue = Convert.ToInt32(DB.ExecuteScalar(objCommand));
            objCommand.Dispose();
            return returnValue;
        }
    }
}
