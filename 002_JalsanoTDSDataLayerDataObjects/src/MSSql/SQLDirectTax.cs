/*
 * Implements the direct-tax customer data calls against SQL Server. It saves and reads customer
 * master records, their audit entries, tax payments and payment audits, and it also produces
 * report data. Each method builds a SqlCommand for a named stored procedure, adds its parameters,
 * and hands the command to the shared DB helper. It reads back in one of three ways: a scalar
 * converted to int, a DbDataReader mapped by a helper such as GetCustomersList or ItemsCount, or a
 * DataSet. Methods do not depend on one another's call order. Several of them write their result
 * into the instance field retVal before returning it.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;

using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.BusinessObjects.Customer;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Overrides the DirectTaxDAO members for SQL Server. Every command is created as a SqlCommand
    /// but held as a DbCommand, so DB only sees the provider-neutral type.
    /// </summary>
    public class SqlDirectTax : DirectTaxDAO
    {
        /// <summary>
        /// Holds the result of the count, duplicate-check and save methods. Each of those methods
        /// assigns it before returning, so its value lasts only until the next such call on the
        /// same instance.
        /// </summary>
        int retVal = 0;

        /// <summary>
        /// Saving Customer's Master Data
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        public override int SaveDTaxCustomerDetail(CustomerDTaxMaster customer)
        {
            // The command is disposed when the using block ends, which happens even on the early
            // return below.
            using (DbCommand command = new SqlCommand())
            {
                // CommandType.StoredProcedure makes CommandText a procedure name, so each
                // SqlParameter name must match a parameter that the procedure declares.
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_SaveDTaxCustomerMaster";
                // The key and every master field go out on one call, so the whole record is sent
                // each time, not only the fields that changed.
                command.Parameters.Add(new SqlParameter("@DTAXID", customer.dTaxID));

                command.Parameters.Add(new SqlParameter("@PAN", customer.PAN));
                command.Parameters.Add(new SqlParameter("@TAN", customer.TAN));
                command.Parameters.Add(new SqlParameter("@NAME", customer.Name));
                command.Parameters.Add(new SqlParameter("@CITY", customer.City));
                command.Parameters.Add(new SqlParameter("@PINCODE", customer.PinCode));
                command.Parameters.Add(new SqlParameter("@STATEID", customer.StateID));
                command.Parameters.Add(new SqlParameter("@ADDRESS1", customer.Address1));
                command.Parameters.Add(new SqlParameter("@ADDRESS2", customer.Address2));
                command.Parameters.Add(new SqlParameter("@ADDRESS3", customer.Address3));
                command.Parameters.Add(new SqlParameter("@ADDRESS4", customer.Address4));
                command.Parameters.Add(new SqlParameter("@CUSTOMERID", customer.CustomerID));
                command.Parameters.Add(new SqlParameter("@EMAILID", customer.EmailID));
                command.Parameters.Add(new SqlParameter("@PHONENUMBER", customer.PhoneNumber));

                // Whatever DB.ExecuteScalar yields is passed through Common.ConvertToInt, and that
                // int is the method's result. No try block surrounds it, so any exception reaches
                // the caller.
                return Jalsano.Framework.Common.ConvertToInt(DB.ExecuteScalar(command));
            }
        }

        /// <summary>
        /// Saving Customer Audit Details
        /// </summary>
        /// <param name="audit"></param>
        /// <returns></returns>
        public override bool SaveDTaxCustomerAudit(CustomerDTaxAudit audit)
        {
            // This local has the same name as the field and hides it, so nothing this method does
            // changes the shared retVal.
            bool retVal = true;
            using (DbCommand command = new SqlCommand())
            {
                // Any exception from building or running the command is caught, and the method
                // reports it only as false.
                try
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = "USP_CUS_SaveDTaxCustomerAudit";

                    command.Parameters.Add(new SqlParameter("@DTAXAUDITID", audit.dTaxAuditID));
                    command.Parameters.Add(new SqlParameter("@DTAXID", audit.dTaxID));
                    command.Parameters.Add(new SqlParameter("@STATUS", audit.Status));
                    command.Parameters.Add(new SqlParameter("@REMARKS", audit.Remarks));
                    command.Parameters.Add(new SqlParameter("@USERNAME", audit.UserName));
                    command.Parameters.Add(new SqlParameter("@ISDELETED", audit.isDeleted));
                    command.Parameters.Add(new SqlParameter("@BRANCHID", audit.BranchID));

                    // The converted value is not kept. The result depends only on whether
                    // execution completes without throwing.
                    Common.ConvertToInt(DB.ExecuteNonQuery(command));
                }
                catch
                {
                    // Reached for any exception type. The exception itself is dropped, so the
                    // caller cannot tell why the save failed.
                    retVal = false;
                }
            }
            return retVal;
        }


        /// <summary>
        /// Getting Customer list data for paging
        /// </summary>
        /// <param name="customerMaster"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="branchID"></param>
        /// <param name="isChecker"></param>
        /// <param name="status"></param>
        /// <param name="userID"></param>
        /// <param name="showApproved"></param>
        /// <returns></returns>
        public override List<CustomerDTaxMaster> GetCustomerDTaxPaged(CustomerDTaxMaster customerMaster, int pageIndex, int pageSize, int branchID, bool isChecker, int status, int userID, bool showApproved)
        {
            // Starts as an empty list. It is replaced by the mapped list, so an empty result set
            // should yield whatever GetCustomersList builds for zero rows.
            List<CustomerDTaxMaster> list = new List<CustomerDTaxMaster>();
            using (DbCommand command = new SqlCommand())
            {
                // A failure anywhere in the query or mapping is passed on to the caller.
                try
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = "USP_CUS_GetDTaxCustomerDetailsPaged";

                    command.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
                    command.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
                    command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

                    // The checker flag, user ID and showApproved go to the procedure alongside the
                    // search fields. The procedure decides which rows this user may see; no
                    // filtering happens here.
                    command.Parameters.Add(new SqlParameter("@isChecker", isChecker));
                    command.Parameters.Add(new SqlParameter("@NAME", customerMaster.Name));
                    command.Parameters.Add(new SqlParameter("@customerID", customerMaster.CustomerID));
                    command.Parameters.Add(new SqlParameter("@PAN", customerMaster.PAN));
                    command.Parameters.Add(new SqlParameter("@TAN", customerMaster.TAN));
                    command.Parameters.Add(new SqlParameter("@STATUS", status));
                    command.Parameters.Add(new SqlParameter("@userID", userID));
                    command.Parameters.Add(new SqlParameter("@showApproved", showApproved));
                    // The reader is mapped to a List before it is released, so every row has been
                    // read into memory by the time the reader closes.
                    DbDataReader dr = DB.GetDataReader(command);
                    list = GetCustomersList(dr);
                    // The reader is obtained outside a using block, so it is released by hand
                    // here. The null check covers DB returning no reader.
                    if (dr != null)
                    {
                        dr.Dispose();
                        dr.Close();
                    }

                }
                catch (Exception)
                {
                    throw;
                }

            }

            return list;

        }

        /// <summary>
        /// Getting Customer List Count for paging
        /// </summary>
        /// <param name="customerMaster"></param>
        /// <param name="branchID"></param>
        /// <param name="isChecker"></param>
        /// <param name="status"></param>
        /// <param name="userID"></param>
        /// <param name="showApproved"></param>
        /// <returns></returns>
        public override int GetCustomersCount(CustomerDTaxMaster customerMaster, int branchID, bool isChecker, int status, int userID, bool showApproved)
        {
            // Clearing the shared field first means an exception thrown by DB.GetDataReader leaves
            // it at 0 rather than at a previous call's value.
            retVal = 0;
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetDTaxCount";

                // The same filter set as GetCustomerDTaxPaged, minus the page index and size, so
                // that the count and the page describe the same rows.
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@isChecker", isChecker));
                command.Parameters.Add(new SqlParameter("@NAME", customerMaster.Name));
                command.Parameters.Add(new SqlParameter("@customerID", customerMaster.CustomerID));
                command.Parameters.Add(new SqlParameter("@PAN", customerMaster.PAN));
                command.Parameters.Add(new SqlParameter("@TAN", customerMaster.TAN));
                command.Parameters.Add(new SqlParameter("@STATUS", status));
                command.Parameters.Add(new SqlParameter("@userID", userID));
                command.Parameters.Add(new SqlParameter("@showApproved", showApproved));

                DbDataReader dr = DB.GetDataReader(command);
                // ItemsCount reads the count from the reader. As in the paged list, an exception
                // here is passed on to the caller.
                retVal = ItemsCount(dr);

                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Checks whether user is assigned to any customer.
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public override bool UserISAssigned(int userID)
        {
            // Stays false unless the count check below succeeds.
            bool isDTaxUser = false;
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_UserIsAssigned";
                command.Parameters.Add(new SqlParameter("@USERID", userID));

                DbDataReader dr = DB.GetDataReader(command);

                // Any count above zero means assigned. For example, a count of 1 or 5 gives true,
                // while 0 or a negative value gives false.
                if (ItemsCount(dr) > 0)
                    isDTaxUser = true;

                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }
            return isDTaxUser;
        }

        /// <summary>
        /// Returns the customer ID of the selected customer ID for the selected Branch
        /// </summary>
        /// <param name="customerID"></param>
        /// <param name="branchID"></param>
        /// <returns></returns>
        public override List<string> GetDirectTaxCustomer(string customerID, int branchID)
        {
            // The empty list is replaced by whatever GetCustomerArray builds from the reader.
            List<string> income = new List<string>();
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetDirectTaxCustomer";
                command.Parameters.Add(new SqlParameter("@customerID", customerID));
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));


                DbDataReader dr = DB.GetDataReader(command);
                // The rows are mapped to a list of strings before the reader is released.
                income = GetCustomerArray(dr);

                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }
            return income;
        }

        /// <summary>
        /// Gets the Direct Tax Master Details By passing BranchID,CustomerID, DTaxAuditID
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="customerID"></param>
        /// <returns></returns>
        public override CustomerDTaxMaster GetCustomerDTaxMasterDetails(int branchID, string customerID, int dTaxAuditID)
        {
            // The new instance is overwritten by the mapped result, so the return value is
            // whatever GetCustomerMaster produces, including when no row comes back.
            CustomerDTaxMaster dTaxList = new CustomerDTaxMaster();
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetCustomerDTaxMasterDetails";

                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@customerID", customerID));
                // The audit ID is sent with the branch and customer, so the procedure can pick the
                // record version tied to that audit entry.
                command.Parameters.Add(new SqlParameter("@dTaxAuditID", dTaxAuditID));

                DbDataReader dr = DB.GetDataReader(command);
                dTaxList = GetCustomerMaster(dr);

                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }
            return dTaxList;
        }

        /// <summary>
        /// Checks whether PAN & TAN already existed or not
        /// </summary>
        /// <param name="PAN"></param>
        /// <param name="TAN"></param>
        /// <returns></returns>
        public override int GetIsDuplicatePANTAN(string PAN, string TAN, int dtaxID)
        {
            // Reset so that a failure before the assignment below leaves 0 in the field.
            retVal = 0;
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetIsDuplicatePANTAN";

                command.Parameters.Add(new SqlParameter("@PAN", PAN));
                command.Parameters.Add(new SqlParameter("@TAN", TAN));
                // The record's own DTAXID is passed with PAN and TAN, so the procedure can tell
                // the record being edited apart from others with the same values.
                command.Parameters.Add(new SqlParameter("@DTAXID", dtaxID));

                DbDataReader dr = DB.GetDataReader(command);

                // The raw count is returned, not a bool, so each caller decides which counts mean
                // a duplicate.
                retVal = ItemsCount(dr);

                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Checks whether customerID already existed or not
        /// </summary>
        /// <param name="customerID"></param>
        /// <param name="dtaxID"></param>
        /// <returns></returns>
        public override int GetIsDuplicateCustomerID(string customerID, int dtaxID)
        {
            // Same pattern as the PAN/TAN check: clear the field, run the procedure, and return
            // the count.
            retVal = 0;
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetDuplicateCustomerID";

                command.Parameters.Add(new SqlParameter("@customerID", customerID));
                command.Parameters.Add(new SqlParameter("@DTAXID", dtaxID));

                DbDataReader dr = DB.GetDataReader(command);

                // The count comes from the reader through ItemsCount, unlike the transaction-ID
                // check further down, which uses ExecuteScalar.
                retVal = ItemsCount(dr);

                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Check whether the transaction is initiated or not
        /// </summary>
        /// <param name="dTaxAuditID"></param>
        /// <returns></returns>
        public override bool CheckApproval(int dTaxAuditID)
        {
            // The default of false is replaced by GetApporval's reading of the first result.
            bool isManipulated = false;

            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_CheckApproval";
                command.Parameters.Add(new SqlParameter("@dTaxAuditID", dTaxAuditID));

                DbDataReader dr = DB.GetDataReader(command);

                // GetApporval turns the reader into the bool that is returned.
                isManipulated = GetApporval(dr);

                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }
            return isManipulated;
        }

        /// <summary>
        /// Saves payment details
        /// </summary>
        /// <param name="payment"></param>
        /// <returns></returns>
        public override int SaveCustomerDTaxPayment(CustomerDTaxPayment payment)
        {
            // Reset before running the command.
            retVal = 0;
            // These fully qualified type names refer to the same DbCommand and SqlCommand as
            // elsewhere, so behaviour is unchanged.
            using (System.Data.Common.DbCommand command = new System.Data.SqlClient.SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_SaveDTaxPayment";

                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@DTAXPAYID", payment.DTaxPayID));
                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CHALLANTYPE", payment.ChallanType));
                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TAXAPPLICABLE", payment.TaxApplicable));
                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@PAYMENTTYPE", payment.PaymentType));

                // The payment is linked to its customer master record through DTAXID.
                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@DTAXID", payment.DTaxID));
                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@NATOFPAY", payment.NatureOFPay));
                // Each tax component is sent separately: income tax, surcharge, cess, interest,
                // penalty, others and late fee. Any total is left to the procedure or the caller.
                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@INCOMETAX", payment.IncomeTax));
                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SURCHARGE", payment.Surcharge));
                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@EDUCESS", payment.Cess));

                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@INTEREST", payment.Interest));
                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@PENALTY", payment.Penalty));
                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OTHERS", payment.Others));
                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@LATEFEE", payment.LateFee));

                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@FINACLETRANSID", payment.FinacleTransID));
                // The transaction date is taken from payment.date and sent with the transaction ID
                // and the assessment year.
                command.Parameters.Add(new SqlParameter("@TRANSDATE", payment.date));
                command.Parameters.Add(new SqlParameter("@AssessmentYear", payment.AssessmentYear));

                // The scalar from the save procedure is converted to int and is both stored in the
                // field and returned.
                retVal = Jalsano.Framework.Common.ConvertToInt(DB.ExecuteScalar(command));
            }


            return retVal;
        }

        /// <summary>
        /// Saves the payment data made to DTAX customers
        /// </summary>
        /// <param name="audit"></param>
        /// <param name="isChecker"></param>
        /// <returns></returns>
        public override int SaveCustomerDTaxPayAudit(CustomerDTaxPayAudit audit, bool isChecker)
        {
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_SaveDTaxPayAudit";

                // The audit key, branch, payment key, status and deleted flag come from the audit
                // object. The checker flag comes from the separate argument.
                command.Parameters.Add(new SqlParameter("@DTAXPAYAUDITID", audit.DTaxPayAuditID));
                command.Parameters.Add(new SqlParameter("@BRANCHID", audit.BranchID));
                command.Parameters.Add(new SqlParameter("@DTAXPAYID", audit.DTaxPayID));
                command.Parameters.Add(new SqlParameter("@STATUS", audit.Status));

                command.Parameters.Add(new SqlParameter("@ISDELETED", audit.isDeleted));
                command.Parameters.Add(new SqlParameter("@USERNAME", audit.UserName));
                command.Parameters.Add(new SqlParameter("@REMARKS", audit.Remarks));
                // isChecker comes from the method argument, not from the audit object, so the same
                // audit data can be saved under either role.
                command.Parameters.Add(new SqlParameter("@ISCHECKER", isChecker));

                // The field is not cleared first here, but this assignment replaces it whenever
                // the scalar call succeeds.
                retVal = Jalsano.Framework.Common.ConvertToInt(DB.ExecuteScalar(command));
            }
            return retVal;
        }

        /// <summary>
        /// Gets the Payed DTax Customers
        /// </summary>
        /// <param name="customerPayment"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="branchID"></param>
        /// <param name="isChecker"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public override List<CustomerDTaxPayment> GetCustomerDTaxPayDetailsPaged(CustomerDTaxPayment customerPayment, int pageIndex, int pageSize, int branchID, bool isChecker, int userID)
        {
            List<CustomerDTaxPayment> list = new List<CustomerDTaxPayment>();
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetCustomerDTaxPayDetailsPaged";
                // Paging and branch parameters use camel-case names here, while the filter names
                // follow.
                command.Parameters.Add(new SqlParameter("@pageIndex", pageIndex));
                command.Parameters.Add(new SqlParameter("@pageSize", pageSize));
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@ISCHECKER", isChecker));

                // CustomerMaster must be non-null; each of these four reads throws
                // NullReferenceException otherwise.
                command.Parameters.Add(new SqlParameter("@NAME", customerPayment.CustomerMaster.Name));
                command.Parameters.Add(new SqlParameter("@customerID", customerPayment.CustomerMaster.CustomerID));
                command.Parameters.Add(new SqlParameter("@PAN", customerPayment.CustomerMaster.PAN));
                command.Parameters.Add(new SqlParameter("@TAN", customerPayment.CustomerMaster.TAN));
                command.Parameters.Add(new SqlParameter("@challanType", customerPayment.ChallanType));
                command.Parameters.Add(new SqlParameter("@finacleTransID", customerPayment.FinacleTransID));

                // PaymentRange must also be non-null. Each amount range goes out as a pair of from
                // and to parameters.
                command.Parameters.Add(new SqlParameter("@totalFrom", customerPayment.PaymentRange.TotalFrom));
                command.Parameters.Add(new SqlParameter("@totalTo", customerPayment.PaymentRange.TotalTo));
                command.Parameters.Add(new SqlParameter("@incomeTaxFrom", customerPayment.PaymentRange.IncomeTaxFrom));
                command.Parameters.Add(new SqlParameter("@incomeTaxTo", customerPayment.PaymentRange.IncomeTaxTo));
                command.Parameters.Add(new SqlParameter("@interestFrom", customerPayment.PaymentRange.InterestFrom));
                command.Parameters.Add(new SqlParameter("@interestTo", customerPayment.PaymentRange.InterestTo));
                // A date equal to Common.DefaultDate is left out entirely. For example, a range
                // with only TransDateTo set sends @transDateTo but not @transDateFrom.
                if (customerPayment.PaymentRange.TransDateFrom != Common.DefaultDate)
                {
                    command.Parameters.Add(new SqlParameter("@transDateFrom", customerPayment.PaymentRange.TransDateFrom));
                }
                if (customerPayment.PaymentRange.TransDateTo != Common.DefaultDate)
                {
                    command.Parameters.Add(new SqlParameter("@transDateTo", customerPayment.PaymentRange.TransDateTo));

                }
                // The user ID is added last, after the optional dates. Order does not matter,
                // because parameters are matched by name.
                command.Parameters.Add(new SqlParameter("@USERID", userID));

                DbDataReader dr = DB.GetDataReader(command);
                // The payment rows are mapped by GetCustomersPaymentList before the reader is
                // released.
                list = GetCustomersPaymentList(dr);
                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }
            return list;

        }

        /// <summary>
        /// Gets the Selected customer Tax Details.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="customerID"></param>
        /// <returns></returns>
        public override CustomerDTaxPayment GetCustomerDTaxPayDetails(int branchID, string customerID, int payAuditID, int custDtaxID)
        {
            // Replaced by the mapped payment from GetCustomerPayment.
            CustomerDTaxPayment cDTax = new CustomerDTaxPayment();
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetCustomerDTaxPayDetails";

                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@customerID", customerID));
                command.Parameters.Add(new SqlParameter("@payAuditID", payAuditID));
                // The customer's direct-tax ID and the pay audit ID go with the branch and
                // customer ID, so the procedure can narrow the result to a single payment version.
                command.Parameters.Add(new SqlParameter("@custdTaxID", custDtaxID));

                DbDataReader dr = DB.GetDataReader(command);
                cDTax = GetCustomerPayment(dr);

                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }
            return cDTax;
        }


        /// <summary>
        /// Gets the number of DTax customers who payment has been made
        /// </summary>
        /// <param name="customerPayment"></param>
        /// <param name="branchID"></param>
        /// <param name="isChecker"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public override int GetNumberOfPaymentsMade(CustomerDTaxPayment customerPayment, int branchID, bool isChecker, int userID)
        {
            // Reset so that a failure before ItemsCount leaves 0 in the field.
            retVal = 0;
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetNumberOfPayments";

                // These filters mirror GetCustomerDTaxPayDetailsPaged without paging, so the count
                // matches the paged payment list.
                command.Parameters.Add(new SqlParameter("@BranchID", branchID));
                command.Parameters.Add(new SqlParameter("@isChecker", isChecker));

                command.Parameters.Add(new SqlParameter("@NAME", customerPayment.CustomerMaster.Name));
                command.Parameters.Add(new SqlParameter("@customerID", customerPayment.CustomerMaster.CustomerID));
                command.Parameters.Add(new SqlParameter("@PAN", customerPayment.CustomerMaster.PAN));
                command.Parameters.Add(new SqlParameter("@TAN", customerPayment.CustomerMaster.TAN));
                command.Parameters.Add(new SqlParameter("@challanType", customerPayment.ChallanType));
                command.Parameters.Add(new SqlParameter("@finacleTransID", customerPayment.FinacleTransID));

                command.Parameters.Add(new SqlParameter("@totalFrom", customerPayment.PaymentRange.TotalFrom));
                command.Parameters.Add(new SqlParameter("@totalTo", customerPayment.PaymentRange.TotalTo));
                command.Parameters.Add(new SqlParameter("@incomeTaxFrom", customerPayment.PaymentRange.IncomeTaxFrom));
                command.Parameters.Add(new SqlParameter("@incomeTaxTo", customerPayment.PaymentRange.IncomeTaxTo));
                command.Parameters.Add(new SqlParameter("@interestFrom", customerPayment.PaymentRange.InterestFrom));
                command.Parameters.Add(new SqlParameter("@interestTo", customerPayment.PaymentRange.InterestTo));
                // Same rule as the paged query: a bound equal to Common.DefaultDate is not sent.
                // Here the names are spelled @transdateFrom and @transdateTo.
                if (customerPayment.PaymentRange.TransDateFrom != Common.DefaultDate)
                {
                    command.Parameters.Add(new SqlParameter("@transdateFrom", customerPayment.PaymentRange.TransDateFrom));
                }
                if (customerPayment.PaymentRange.TransDateTo != Common.DefaultDate)
                {
                    command.Parameters.Add(new SqlParameter("@transdateTo", customerPayment.PaymentRange.TransDateTo));
                }
                command.Parameters.Add(new SqlParameter("@USERID", userID));

                DbDataReader dr = DB.GetDataReader(command);
                // ItemsCount reads the count from the reader, and the field takes that value.
                retVal = ItemsCount(dr);

                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gets the direct Tax Master data from Repository
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="isExcel"></param>
        /// <returns></returns>
        public override DataSet GetDTaxMasterData(string fromDate, string toDate, bool isExcel)
        {
            // Replaced by the DataSet that DB.GetDataSet returns.
            DataSet dSet = new DataSet();
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetDTaxMasterData";

                command.Parameters.Add(new SqlParameter("@fromDate", fromDate));
                command.Parameters.Add(new SqlParameter("@toDate", toDate));
                // isExcel is passed straight to the procedure, and the same method serves both
                // uses of the data.
                command.Parameters.Add(new SqlParameter("@isExcel",isExcel));

                // All result sets from the procedure are returned as they come, with no mapping to
                // objects.
                dSet = DB.GetDataSet(command);
            }
            return dSet;
        }

        /// <summary>
        /// Reads the full list of tax sections. It sends no parameters and maps the rows with
        /// GetTaxSectionDetailFromReader.
        /// </summary>
        public override List<TaxSections> GetDTaxSections()
        {
            List<TaxSections> taxSec = new List<TaxSections>();
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetDTaxSections";
                // The command carries only the procedure name, since no filter is sent.
                DbDataReader dr = DB.GetDataReader(command);
                taxSec = GetTaxSectionDetailFromReader(dr);

                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }
            return taxSec;
        }

        /// <summary>
        /// Gets the Direct Tax DataTable Data
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="branchID"></param>
        /// <param name="formType"></param>
        /// <returns></returns>
        public override DataTable GetDTaxPayData(string fromDate, string toDate,int branchID,int formType)
        {
            // Replaced by the first table of the returned DataSet.
            DataTable dTable = new DataTable();
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetDTaxPayData";

                // The date bounds go out as strings, so their format must be one the procedure
                // accepts.
                command.Parameters.Add(new SqlParameter("@fromDate", fromDate));
                command.Parameters.Add(new SqlParameter("@toDate", toDate));
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@formType", formType));

                // Only Tables[0] is kept. The procedure must return at least one result set, or
                // the index throws.
                dTable = DB.GetDataSet(command).Tables[0];
            }
            return dTable;
        }

        /// <summary>
        /// Returns datatable which contains dtax Pay details for excel purpose.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="customerID"></param>
        /// <param name="challanType"></param>
        /// <param name="dTaxPayID"></param>
        /// <param name="dTaxID"></param>
        /// <returns></returns>
        public override DataTable GetDTaxPayReport(int branchID, string customerID, int challanType, int dTaxPayID, int dTaxID,int dTaxPayAuditID)
        {
            // Replaced by the first table of the report procedure's DataSet.
            DataTable dt = new DataTable();
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetCustomerDTaxPayReport";
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@customerID", customerID));
                command.Parameters.Add(new SqlParameter("@challanType", challanType));
                command.Parameters.Add(new SqlParameter("@dTaxPayID", dTaxPayID));
                command.Parameters.Add(new SqlParameter("@dTaxID", dTaxID));
                command.Parameters.Add(new SqlParameter("@dTaxPayAuditID", dTaxPayAuditID));

                // As in GetDTaxPayData, only the first table is used, and at least one result set
                // is required.
                dt = DB.GetDataSet(command).Tables[0];
            }
            return dt;
        }

        /// <summary>
        /// Returns the dtax payment details for file generation
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="customerID"></param>
        /// <param name="challanType"></param>
        /// <param name="dTaxPayID"></param>
        /// <param name="dTaxID"></param>
        /// <returns></returns>
        public override CustomerDTaxPayment GetCustomerDtaxFile(int branchID, string customerID, int challanType, int dTaxPayID, int dTaxID, int dTaxPayAuditID)
        {
            // Replaced by the payment that GetCustomerPayment maps from the reader.
            CustomerDTaxPayment dTaxPaymentDetails = new CustomerDTaxPayment();

            // This command is not in a using block; it is disposed explicitly just before the
            // method returns.
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            // Uses the same procedure as GetDTaxPayReport but reads it through a reader, giving
            // one payment object instead of a DataTable.
            command.CommandText = "USP_CUS_GetCustomerDTaxPayReport";
            SqlParameter[] parameters = {
                                            new SqlParameter("@BRANCHID",branchID),
                                            new SqlParameter("@CUSTOMERID",customerID),
                                            new SqlParameter("@CHALLANTYPE",challanType),
                                            new SqlParameter("@DTAXPAYID",dTaxPayID) ,
                                            new SqlParameter("@DTAXID",dTaxID),
                                            new SqlParameter("@dTaxPayAuditID",dTaxPayAuditID)                            
                                        };

            // AddRange adds the whole array in the order written. The procedure still binds the
            // parameters by name.
            command.Parameters.AddRange(parameters);

            DbDataReader dr = DB.GetDataReader(command);
            // Mapping must finish before the reader is closed below.
            dTaxPaymentDetails = GetCustomerPayment(dr);

            if (dr != null)
            {
                // Here the reader is closed before it is disposed, the reverse of the other
                // methods.
                dr.Close();
                dr.Dispose();
            }
            // Disposed only on the normal path. If an earlier call throws, this line is never
            // reached.
            command.Dispose();
            return dTaxPaymentDetails;
        }

        /// <summary>
        /// Get Customer Audit List Paged
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="isMaster"></param>
        /// <param name="auditID"></param>
        /// <param name="Name"></param>
        /// <param name="customerID"></param>
        /// <param name="challanType"></param>
        /// <returns></returns>
        public override List<CustomerDTaxPayment> GetCustomerAuditListPaged(int pageIndex, int pageSize, bool isMaster, int auditID, string Name, string customerID, int challanType)
        {
            // The empty list is replaced by whichever audit mapper runs below.
            List<CustomerDTaxPayment> list = new List<CustomerDTaxPayment>();
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_DirectTaxAudit";
                // Paging values and the search fields go together in one array. Name and
                // customerID may be empty or null strings, depending on what the caller passes.
                SqlParameter[] parameters = {
                                                new SqlParameter("@pageIndex",pageIndex),
                                                new SqlParameter("@pageSize",pageSize),
                                                new SqlParameter("@isMaster",isMaster),
                                                new SqlParameter("@auditID",auditID),
                                                new SqlParameter("@Name",Name),
                                                new SqlParameter("@customerID",customerID),
                                                new SqlParameter("@challanType",challanType)
                                            };
                command.Parameters.AddRange(parameters);

                DbDataReader dr = DB.GetDataReader(command);

                // isMaster picks the mapper. With true the rows are read by
                // CustomerDTaxMasterAudit, with false by CustomerDTaxPayAudit. Both give a List of
                // CustomerDTaxPayment, and the same flag is also sent to the procedure.
                if (isMaster)
                    list = CustomerDTaxMasterAudit(dr);
                else
                    list = CustomerDTaxPayAudit(dr);

                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }
            return list;
        }

        /// <summary>
        /// Gets the customer Audit Count
        /// </summary>
        /// <param name="isMaster"></param>
        /// <param name="auditID"></param>
        /// <param name="customerID"></param>
        /// <param name="name"></param>
        /// <param name="challanType"></param>
        /// <returns></returns>
        public override int GetCustomerDTaxAuditCount(bool isMaster, int auditID, string customerID, string name, int challanType)
        {
            // Reset before counting.
            retVal = 0;

            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_DirectTaxAuditCount";

                // This uses the same isMaster, auditID, customerID, name and challanType filters
                // as GetCustomerAuditListPaged, so the count matches the paged audit list.
                SqlParameter[] parameters = {
                                                new SqlParameter("@isMaster",isMaster),
                                                new SqlParameter("@auditID",auditID),
                                                new SqlParameter("@customerID",customerID),
                                                new SqlParameter("@Name",name),
                                                new SqlParameter("@challanType",challanType)
                                            };
                command.Parameters.AddRange(parameters);

                DbDataReader dr = DB.GetDataReader(command);

                // The audit row count is read from the reader through ItemsCount.
                retVal = ItemsCount(dr);

                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gets the dtax Daily transactions according to finacle trans
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="isToBeApproved"></param>
        /// <returns></returns>
        public override DataSet GetDTaxDailyTransactions(string fromDate, string toDate, bool isToBeApproved)
        {
            // Replaced by the DataSet from DB.GetDataSet.
            DataSet dSet = new DataSet();
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetDTaxDailyTransaction";

                command.Parameters.Add(new SqlParameter("@fromDate", fromDate));
                command.Parameters.Add(new SqlParameter("@toDate", toDate));
                // isToBeApproved is forwarded to the procedure, which selects the transactions.
                command.Parameters.Add(new SqlParameter("@isToBeApproved", isToBeApproved));

                dSet = DB.GetDataSet(command);
            }
            return dSet;
        }

        /// <summary>
        /// Check whether finacletransID already existed or not
        /// </summary>
        /// <param name="dtaxPayID"></param>
        /// <param name="FinacleTransID"></param>
        /// <param name="transDate"></param>
        /// <returns></returns>
        public override int GetIsDuplicateFinacleTransID(int dtaxPayID, string FinacleTransID, DateTime transDate)
        {
            // Reset before the scalar call.
            retVal = 0;
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GETDTAXTRANSACTIONID";

                // The payment's own ID is sent with the transaction ID and date, so the procedure
                // can tell the current payment apart from others with the same values.
                command.Parameters.Add(new SqlParameter("@DTAXPAYID", dtaxPayID));
                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@FINACLETRANSID", FinacleTransID));
                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TRANSDATE", transDate));

                // Unlike the other duplicate checks, the result comes from ExecuteScalar converted
                // to int, not from ItemsCount over a reader.
                retVal = Jalsano.Framework.Common.ConvertToInt(DB.ExecuteScalar(command));
            }
            return retVal;
        }

        /// <summary>
        /// Gets the DTax DailyTransactions Branch wise
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="branchID"></param>
        /// <returns></returns>
        public override DataSet GetDTaxDailyTransactionsBranchWise(DateTime fromDate, DateTime toDate, int branchID)
        {
            // Replaced by the DataSet from DB.GetDataSet.
            DataSet dSet = new DataSet();
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetDTaxDailyTransactionBranchWise";

                // The dates go out as DateTime values here, unlike the string dates in the other
                // report methods, so SQL Server receives typed date parameters.
                command.Parameters.Add(new SqlParameter("@fromDate", fromDate));
                command.Parameters.Add(new SqlParameter("@toDate", toDate));
                command.Parameters.Add(new SqlParameter("@BranchID", branchID));

                dSet = DB.GetDataSet(command);
            }
            return dSet;
        }
    }
}
