/*
 * Reads and writes customer tax payment records through SQL Server stored procedures, one
 * procedure per method. Most reads walk a data reader into a list or a single CustomerTaxPayment,
 * then close and dispose it, and a null reader gives a null list. The paged list and the count
 * method take the same branch and checker arguments. Saving a payment returns its ID or -1. Audit
 * trail entries are saved separately and read back as history rows, each wrapped in a
 * CustomerTaxPayment with only the name and trail filled.
 */
using System;
using System.Collections.Generic;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects.Customer;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Implements CustomerTaxPaymentDAO for SQL Server. It holds no fields, and each method builds
    /// its own command.
    /// </summary>
    public class SqlCustomerTaxPayment : CustomerTaxPaymentDAO
    {
    
        /// <summary>
        /// Passes branchID, prefixText and recordCount to the autocomplete procedure and returns
        /// one string per row, each built by AutoCompleteItem. The result is null when no reader
        /// comes back and an empty list when no rows come back.
        /// </summary>
        public override List<String> GetCustomers(int branchID ,string prefixText, Int32 recordCount)
        {
            List<string> List = null;
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_CUS_GETALLCUSTOMERAUTOCOMPLETE";
            command.Parameters.Add(new SqlParameter("@BranchID", branchID));
            command.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
            command.Parameters.Add(new SqlParameter("@RECORDCOUNT", recordCount));
            DbDataReader reader = DB.GetDataReader(command);
            // The list is filled completely before the reader is closed below, so the returned
            // strings do not depend on the open reader.
            List = GetEmployeesDetailAutoComplete(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return List;

        }


        /// <summary>
        /// Uses CUSTOMERNAME as the text and CUSTOMERID as the id. A DBNull in either column
        /// becomes an empty string, because DBNull converts to an empty string through both
        /// ToString and Convert.ToString.
        /// </summary>
        List<string> GetEmployeesDetailAutoComplete(DbDataReader reader)
        {
            List<string> List = null;
            if (reader != null)
            {
                List = new List<string>();
                while (reader.Read())
                {
                    List.Add(AutoCompleteItem(reader["CUSTOMERNAME"].ToString(), Convert.ToString(reader["CUSTOMERID"])));
                }
            }
            return List;
        }

        string AutoCompleteItem(string value, string id)
        {
            // Doubled braces emit literal braces, so "Ann" and 7 become
            // {"First":"Ann","Second":"7"}. Both are escaped as JSON string content.
            return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));
        }


        /// <summary>
        /// Sends every field of the payment to the save procedure and returns the scalar result
        /// converted by Common.ConvertToInt. Any exception, whether from setting parameters or from
        /// the call, is swallowed and reported as -1, so callers have to check for -1 rather than
        /// catch.
        /// </summary>
        public override int SaveCustomerTaxPaymentDetail(Jalsano.TDS.BusinessObjects.Customer.CustomerTaxPayment customertaxpayment)
        {
            int taxPaymentID = 0;
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            try
            {
                command.CommandText = "USP_CUS_SAVECUSTOMERTAXPAYMENT";

                command.Parameters.Add("@TAXPAYMENTID", SqlDbType.Int).Value = customertaxpayment.TaxPaymentID;
                command.Parameters.Add("@CUSTOMERID", SqlDbType.Int).Value = customertaxpayment.CustomerID;
                command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = (Int16)customertaxpayment.BranchID;
                command.Parameters.Add("@CHALLANTYPE", SqlDbType.Int).Value = (Int16)customertaxpayment.ChallanType;
                command.Parameters.Add("@TYPEOFPAYMENT", SqlDbType.Int).Value = customertaxpayment.CustomerTypeOfPayment;
                command.Parameters.Add("@AMOUNTPAID", SqlDbType.Decimal).Value = customertaxpayment.AmountPaid;
                // A date equal to Common.DefaultDate counts as not set, and the parameter is then
                // left off the command instead of being sent as that date. A date outside the
                // SmallDateTime range makes the call fail, which surfaces as -1.
                if (customertaxpayment.CustomerPaidDate != Common.DefaultDate)
                    command.Parameters.Add("@CUSTOMERPAIDDATE", SqlDbType.SmallDateTime).Value = customertaxpayment.CustomerPaidDate;
                if (customertaxpayment.TaxRemittedDate != Common.DefaultDate)
                    command.Parameters.Add("@TAXREMITTEDDATE", SqlDbType.SmallDateTime).Value = customertaxpayment.TaxRemittedDate;
                command.Parameters.Add("@ACKNO", SqlDbType.VarChar).Value = customertaxpayment.AckNo;
                command.Parameters.Add("@CONTENTTYPE", SqlDbType.TinyInt).Value = customertaxpayment.ContentType;
                command.Parameters.Add("@REFERENCEDOC", SqlDbType.VarBinary).Value = customertaxpayment.RefDocument;
                command.Parameters.Add("@FILENAME", SqlDbType.VarChar).Value = customertaxpayment.Filename;

                taxPaymentID = Common.ConvertToInt(DB.ExecuteScalar(command));

            }
            catch (Exception)
            {
                taxPaymentID = -1;
            }
            return taxPaymentID;
        }

        /// <summary>
        /// Hands the reader to GetPaymentTypeFromDataReader and only then closes it, so that call
        /// must finish reading before it returns.
        /// </summary>
        public override List<CustomerPaymentType> GetPaymentType()
        {
            List<CustomerPaymentType> customerPayment = null;
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_CUS_GETCUSTOMERPAYMENTTYPE";

            DbDataReader reader = DB.GetDataReader(command);
            customerPayment = GetPaymentTypeFromDataReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();

            return customerPayment;
        }
        /// <summary>
        /// Passes startRow, pageSize, branchID and isChecker unchanged to the paging procedure. The
        /// same branch and checker values also go to GetCustomersTaxCount.
        /// </summary>
        public override List<CustomerTaxPayment> GetCustomerTaxPaymentPaged(int startRow, int pageSize,int branchID,bool isChecker)
        {
            List<CustomerTaxPayment> customerTaxPayments = null;
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_CUS_GetCustomerTaxPaymentPaged";
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@STARTROW",startRow),
            new SqlParameter("@PAGESIZE",pageSize),
            new SqlParameter("@BRANCHID",branchID),
            new SqlParameter("@ISCHECKER",isChecker)};
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);
            customerTaxPayments = GetCustomerTaxPaymentFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            return customerTaxPayments;
        }
        /// <summary>
        /// Maps each row with GetCustomerTaxPaymentDetailPagedFromReader. A null reader gives null,
        /// and a reader with no rows gives an empty list.
        /// </summary>
        protected List<CustomerTaxPayment> GetCustomerTaxPaymentFromReader(DbDataReader reader)
        {
            List<CustomerTaxPayment> customerTaxPayments = null;
            if (reader != null)
            {
                customerTaxPayments = new List<CustomerTaxPayment>();
                while (reader.Read())
                {
                    customerTaxPayments.Add(GetCustomerTaxPaymentDetailPagedFromReader(reader));
                }
            }
            return customerTaxPayments;

        }
        /// <summary>
        /// Builds one payment from the current row, so the caller must already have advanced the
        /// reader with Read. TAXPAYMENTID and TRANSTATUS go through Convert.ToInt32, so a DBNull in
        /// either throws, while the other columns go through the Common helpers. The status is
        /// stored on a new audit trail object that carries nothing else.
        /// </summary>
        protected CustomerTaxPayment GetCustomerTaxPaymentDetailPagedFromReader(DbDataReader reader)
        {
            CustomerTaxPayment customerTaxPayment = new CustomerTaxPayment();
            CustomerTaxPaymentAuditTrail CTP = new CustomerTaxPaymentAuditTrail();
            customerTaxPayment.TaxPaymentID = Convert.ToInt32(reader["TAXPAYMENTID"]);
            customerTaxPayment.CustomerID = Common.ConvertToInt(reader["CUSTOMERID"]);
            customerTaxPayment.Name = Common.ConvertToString(reader["NAME"]);
            customerTaxPayment.PAN = Common.ConvertToString(reader["PAN"]);
            customerTaxPayment.TAN = Common.ConvertToString(reader["TAN"]);
            customerTaxPayment.STRegdNO = Common.ConvertToString(reader["STREGDNO"]);
            customerTaxPayment.ChallanType = Common.ConvertToInt(reader["CHALLANTYPE"]);
            customerTaxPayment.CustomerTypeOfPayment = Common.ConvertToInt(reader["TYPEOFPAYMENT"]);
            customerTaxPayment.AmountPaid = Common.ConvertToDouble(reader["AMOUNTPAID"]);
            customerTaxPayment.CustomerPaidDate = Common.ConvertToDateTime(reader["CUSTOMERPAIDDATE"]);
            customerTaxPayment.TaxRemittedDate = Common.ConvertToDateTime(reader["TAXREMITTEDDATE"]);
            customerTaxPayment.AckNo = Common.ConvertToString(reader["ACKNO"]);
            CTP.TransStatus = (TransactionStatus)Convert.ToInt32(reader["TRANSTATUS"]);
            customerTaxPayment.TaxAuditTrail = CTP;
            return customerTaxPayment;
        }


        /// <summary>
        /// Maps only the first row. When no row or no reader comes back, the result is a new, empty
        /// CustomerTaxPayment rather than null, so a null test cannot detect a missing record.
        /// </summary>
        public override CustomerTaxPayment GetCustomerTax(int taxpaymentID)
        {
            CustomerTaxPayment customerTaxPayment = new CustomerTaxPayment();
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_CUS_GETCUSTOMERTAX";
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@TAXPAYMENTID",taxpaymentID)};
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);
            // The && keeps Read from being called on a null reader, and this single Read positions
            // the reader on the first row.
            if (reader != null && reader.Read())
                customerTaxPayment = GetCustomerTaxDetailPagedFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return customerTaxPayment;

        }

        /// <summary>
        /// Opens a connection itself and returns ExecuteNonQuery's count of affected rows, which
        /// ADO.NET reports as -1 when the procedure returns no count. Exceptions are not caught;
        /// they propagate after the finally block has closed and disposed the connection.
        /// </summary>
        public override int DeleteCustomerTaxDetail(int taxpaymentID)
        {
            int result = 0;
            SqlConnection con = DB.Connection as SqlConnection;
            con.Open();
            try
            {
                SqlCommand command = new SqlCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.Connection = con;
                command.Parameters.Clear();
                command.CommandText = "USP_CUS_DELETECUSTOMERTAX";
                command.Parameters.Add(new SqlParameter("@TAXPAYMENTID", taxpaymentID));
                result = command.ExecuteNonQuery();
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
                con.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Works like GetCustomerTax but calls the upload file procedure and its own mapper. A
        /// missing row again yields an empty object rather than null.
        /// </summary>
        public override CustomerTaxPayment GetCustomerTaxUploadFile(int taxpaymentID)
        {
            CustomerTaxPayment customerTaxPayment = new CustomerTaxPayment();
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_CUS_GETCUSTOMERTAXUPLOADFILE";
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@TAXPAYMENTID",taxpaymentID)};
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);
            if (reader != null && reader.Read())
                customerTaxPayment = GetCustomerTaxUploadFileDetailPagedFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return customerTaxPayment;
        }

        /// <summary>
        /// Returns the total for the same branch and checker arguments that
        /// GetCustomerTaxPaymentPaged takes.
        /// </summary>
        public override int GetCustomersTaxCount(int branchId,bool isChecker)
        {
            int customersTaxCount = 0;
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_CUS_GETCUSTOMERSTAXCOUNT";
            SqlParameter[] cmdParams = new SqlParameter[]{
            new SqlParameter("@BRANCHID",branchId),
            new SqlParameter("@ISCHECKER",isChecker)};
            command.Parameters.AddRange(cmdParams);
            customersTaxCount = Common.ConvertToInt(DB.ExecuteScalar(command));
            return customersTaxCount;
        }

        /// <summary>
        /// Writes one audit entry and reports the outcome as a bool: any exception gives false, and
        /// a completed call gives true.
        /// </summary>
        public override bool SaveTaxAuditTrail(CustomerTaxPaymentAuditTrail taxAudit)
        {
            bool result = true;
            using (DbCommand command = new SqlCommand())
            {
                try
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = "USP_CUS_SAVETAXAUDITTRAIL";
                    command.Parameters.Add(new SqlParameter("@TAXPAYMENTID", taxAudit.CustomerTaxPaymentID));
                    command.Parameters.Add(new SqlParameter("@USERNAME", taxAudit.UserName));
                    command.Parameters.Add(new SqlParameter("@TRANSTATUS", (int)taxAudit.TransStatus));
                    command.Parameters.Add(new SqlParameter("@REMARKS", taxAudit.Remarks));
                    command.Parameters.Add(new SqlParameter("@TRANSACTIONDATE", taxAudit.TransactionDate));
                    // The converted value is discarded, but the conversion still acts as a check.
                    // A DBNull or non-numeric scalar throws here, so the method returns false,
                    // while a null scalar converts to 0 and counts as success.
                    Convert.ToInt32(DB.ExecuteScalar(command));
                    result = true;

                }
                catch
                {
                    result = false;
                }
                return result;
            }
        }

        /// <summary>
        /// Runs the check-delete procedure and returns its scalar as an int. Exceptions are not
        /// caught.
        /// </summary>
        public override int DeleteCustTaxCheck(int taxID,CustomerTaxPaymentAuditTrail cttrail)
        {
            int result = 0;
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_CUS_DELETECUSTTAXCHECK";
            SqlParameter parameter = new SqlParameter("@TAXPAYMENTID", taxID);
            command.Parameters.Add(parameter);

            // With a null trail only the ID is sent, so the procedure receives no user name,
            // remarks or date.
            if (cttrail != null)
            {
                SqlParameter parameter1 = new SqlParameter("@USERNAME", cttrail.UserName);
                command.Parameters.Add(parameter1);
                SqlParameter parameter2 = new SqlParameter("@REMARKS", cttrail.Remarks);
                command.Parameters.Add(parameter2);
                SqlParameter parameter3 = new SqlParameter("@TRANSACTIONDATE", cttrail.TransactionDate);
                command.Parameters.Add(parameter3);
            }
            // Convert.ToInt32 turns a null scalar into 0 but throws on DBNull.
            result = Convert.ToInt32(DB.ExecuteScalar(command));
            command.Dispose();
            return result;

        }

        /// <summary>
        /// Returns the audit history of one payment. Each row becomes a CustomerTaxPayment that
        /// holds only Name and a TaxAuditTrail with the date, status, remarks and editor. A null
        /// reader gives null rather than an empty list.
        /// </summary>
        public override List<CustomerTaxPayment> GetCustomerTaxAuditDetails(int taxpaymentID)
        {
            using (DbCommand command = new SqlCommand("USP_CUS_GETCUSTOMERSTAXHISTORY"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@TAXPAYMENTID", taxpaymentID));
                DbDataReader reader = DB.GetDataReader(command);
                List<CustomerTaxPayment> customers = null;
                if (reader != null)
                {
                    customers = new List<CustomerTaxPayment>();
                    while (reader.Read())
                    {
                        CustomerTaxPaymentAuditTrail audit = new CustomerTaxPaymentAuditTrail();
                        audit.TransactionDate = Common.ConvertToDateTime(reader["TRANSDATE"]);
                        // The number is cast straight to TransactionStatus, so a value outside the
                        // enum still becomes a status that matches no named member.
                        audit.TransStatus = (TransactionStatus)Convert.ToInt32(reader["TRANSTATUS"]);
                        audit.Remarks = reader["REMARKS"].ToString();
                        audit.UserName = reader["EDITEDBY"].ToString();
                        CustomerTaxPayment customer = new CustomerTaxPayment() { Name = reader["NAME"].ToString(), TaxAuditTrail = audit };
                        customers.Add(customer);
                    }
                    reader.Close();
                    reader.Dispose();
                }
                return customers;
            }
        }

        /// <summary>
        /// Returns the branch summary as a DataSet. The using block disposes the command once
        /// DB.GetDataSet has returned.
        /// </summary>
        public override System.Data.DataSet LoadCustomerTaxSummary(int branchID)
        {
            using (DbCommand cmd = new SqlCommand("USP_CUS_GETCUSTTAXSUMMARY"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                return DB.GetDataSet(cmd);
            }
        }

    }
}
