/*
 * SQL Server implementation of the customer data-access operations. Each method builds a
 * stored-procedure command, binds its arguments as named parameters and passes it to DB, reading
 * back a scalar, an affected-row count or a data reader. Reader results become Customer objects,
 * either mapped inline (audit history) or through the reader-mapping helpers
 * GetCustomerDetailPagedFromReader and GetCustomerFromReader. The methods share no state, so each
 * call stands on its own and they can be used in any order.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects.Customer;
namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// <para> Sql Server provider of the DAO. This type supports the application architecture </para>
    /// <para> and can be found under the Source/DataObjects/MSSql directory.  </para>
    /// </summary>
    /// <remarks>
    /// <para> Classname : SqlCustomer  </para>
    /// <para> Strored procedure/SQl queries will be embedded with this class </para>
    /// </remarks>
    public class SqlCustomer : CustomerDAO
    {

        #region "Methods"

        public override List<BusinessObjects.Customer.Customer> GetCustomerAuditDetails(int customerID)
        {
            // Stays null when DB gives no reader, so callers must tell "no reader" (null) apart
            // from "no history rows" (empty list).
            List<BusinessObjects.Customer.Customer> customers = null;
            using (DbCommand cmd = new SqlCommand("USP_CUS_GETCUSTOMERSHISTORY"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@CUSTOMERID", customerID));
                // This braceless using wraps the whole if statement, so the reader stays open
                // through the loop and is disposed only after every row is mapped.
                using (DbDataReader reader = DB.GetDataReader(cmd))
                if (reader != null)
                {
                    customers = new List<BusinessObjects.Customer.Customer>();
                    while (reader.Read())
                    {
                        // Each history row becomes its own Customer holding only Name and one
                        // audit entry. A customer with three history rows therefore comes back as
                        // three Customer objects with the same name.
                        CustomerAuditTrail audit = new CustomerAuditTrail();
                        audit.TransactionDate = Common.ConvertToDateTime(reader["TRANSDATE"]);
                        // The integer is cast straight to TransactionStatus, and a C# enum cast
                        // accepts any int, so an undefined code passes through unchanged.
                        audit.TransStatus = (TransactionStatus)Convert.ToInt32(reader["TRANSTATUS"]);
                        audit.Remarks = reader["REMARKS"].ToString();
                        audit.UserName = reader["EDITEDBY"].ToString();
                        BusinessObjects.Customer.Customer cust = new BusinessObjects.Customer.Customer { Name = reader["NAME"].ToString(), CustomerAuditTrail = audit };
                        customers.Add(cust);
                    }
                }
                // The reader is disposed by its using statement and the command by the outer
                // using block.
                return customers;
            }
        }

        // check duplication of customer TAN.
        public override string CheckDuplicationOfCustomerTAN(string TAN, int branchID, int customerID)
        {
            // The customer ID is sent along with the TAN and branch. Whatever the procedure
            // returns as its first column comes back as text through Common.ConvertToString.
            SqlCommand _command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_CUS_CHECKDUPLICATETANFORCUSTOMER" };
            SqlParameter[] _parameter = new SqlParameter[] { new SqlParameter("@TAN", TAN), new SqlParameter("@BRANCHID", branchID), new SqlParameter("@CUSTOMERID", customerID) };
            _command.Parameters.AddRange(_parameter);

            return Common.ConvertToString(DB.ExecuteScalar(_command));


        }

        public override int GetCustomersCount(int branchId, bool isChecker)
        {
            int count = 0;
            // The count covers one branch, and isChecker is passed through as a bit parameter for
            // the procedure to filter on.
            SqlCommand cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_CUS_GETCUSTOMERSCOUNT" };
            SqlParameter[] proc_parameter = new SqlParameter[] { new SqlParameter("@BRANCHID", branchId), new SqlParameter("@ISCHECKER", isChecker) };
            cmd.Parameters.AddRange(proc_parameter);
            count = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            return count;
        }

        public override BusinessObjects.Customer.Customer GetCustomer(int customerID)
        {
            // A blank Customer is created up front, so the method never returns null. When no row
            // matches, the caller gets this default object instead.
            BusinessObjects.Customer.Customer cusObj = new BusinessObjects.Customer.Customer();
            DbCommand cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_CUS_GETCUSTOMER" };
            SqlParameter[] param = new SqlParameter[] { new SqlParameter("@CUSTOMERID", customerID) };
            cmd.Parameters.AddRange(param);
            DbDataReader reader = DB.GetDataReader(cmd);
            // Only the first row is mapped; any further rows the procedure returns are ignored.
            if (reader != null && reader.Read())
                cusObj = GetCustomerDetailPagedFromReader(reader);
            // This method has no using blocks, so the reader and command are closed and disposed
            // by hand before returning.
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();
            return cusObj;
        }

        
        public override int SaveCustomerDetail(BusinessObjects.Customer.Customer customer)
       {
            
            int result = 0;
            SqlCommand cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_CUS_SAVECUSTOMER" };
            // Every customer field is sent together with CustomerID in one parameter set, so the
            // procedure receives the full record on every save.
            SqlParameter[] param = new SqlParameter[] {
                                new SqlParameter("@CUSTOMERID", customer.CustomerID),
                                new SqlParameter("@BRANCHID", customer.BranchID),
                                new SqlParameter("@NAME", customer.Name), 
                                new SqlParameter("@PAN", customer.PAN), 
                                new SqlParameter("@TAN", customer.TAN), 
                                new SqlParameter("@STREGDNO", customer.STRegdNO),
                                new SqlParameter("@ADDRESS1", customer.Address1), 
                                new SqlParameter("@ADDRESS2", customer.Address2), 
                                new SqlParameter("@ADDRESS3", customer.Address3), 
                                new SqlParameter("@CITY",customer.City), 
                                new SqlParameter("@PINCODE", customer.PinCode),
                                new SqlParameter("@STATEID", customer.StateID)};


            cmd.Parameters.AddRange(param);
            // The procedure's scalar result is converted with Common.ConvertToInt and returned as
            // the save status.
            result = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            return result;
        }

        public override List<BusinessObjects.Customer.Customer> GetCustomerPaged(int startRow, int pageSize, int branchID, bool isChecker)
        {

            List<BusinessObjects.Customer.Customer> customerList = null;
            DbCommand cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_CUS_GETCUSTOMERPAGED" };
            // startRow and pageSize go to the procedure unchanged; the paging arithmetic happens
            // in the database.
            SqlParameter[] param = new SqlParameter[] 
            { 
                new SqlParameter("@STARTROW", startRow), 
                new SqlParameter("@PAGESIZE", pageSize), 
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@ISCHECKER", isChecker)
                
            };
            cmd.Parameters.AddRange(param);
            DbDataReader reader = DB.GetDataReader(cmd);
            // The open reader is passed to GetCustomerFromReader, which turns its rows into the
            // returned list.
            customerList = GetCustomerFromReader(reader);
            return customerList;
        }

        public override int DeleteCustomerDetail(int customerID)
        {

            int rowAffected = 0;
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
            sqlCommand.Parameters.Clear();
            sqlCommand.CommandText = "USP_CUS_DELETECUSTOMER";
            sqlCommand.Parameters.Add(new SqlParameter("@CUSTOMERID", customerID));
            // The return value is the affected-row count reported by ExecuteNonQuery.
            rowAffected = DB.ExecuteNonQuery(sqlCommand);
            sqlCommand.Dispose();
            return rowAffected;
        }
        
        public override bool SaveCustomerAuditTrail(CustomerAuditTrail customerAudit)
        {
            bool isSaved = true;
            using (DbCommand cmd = new SqlCommand())
            {
                try
                {

                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "USP_CUS_SaveCustomerAuditTrail";
                    cmd.Parameters.Add(new SqlParameter("@CUSTOMERID", customerAudit.CustomerID));
                    cmd.Parameters.Add(new SqlParameter("@USERNAME", customerAudit.UserName));
                    cmd.Parameters.Add(new SqlParameter("@TRANSTATUS", (int)customerAudit.TransStatus));
                    cmd.Parameters.Add(new SqlParameter("@REMARKS", customerAudit.Remarks));
                    cmd.Parameters.Add(new SqlParameter("@TRANSACTIONDATE", customerAudit.TransactionDate));
                    // The scalar value is converted but discarded. Success here means only that no
                    // exception was thrown.
                    Convert.ToInt32(DB.ExecuteScalar(cmd));
                    isSaved = true;
                }
                catch
                {
                    isSaved = false;
                }
                return isSaved;
            }
        }
        



        public override int DeleteCustCheck(int custID, CustomerAuditTrail auditTrail)
        {
            int rowCount = 0;
            DbCommand cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_CUS_DELETEUSERCHECK" };
            SqlParameter param = new SqlParameter("@CUSTOMERID", custID);
            cmd.Parameters.Add(param);
            // With a null auditTrail the command is sent with @CUSTOMERID alone, so the user name
            // and transaction date are left out.
            if (auditTrail != null)
            {
                SqlParameter param1 = new SqlParameter("@USERNAME", auditTrail.UserName);
                cmd.Parameters.Add(param1);
                SqlParameter param2 = new SqlParameter("@TRANSACTIONDATE", auditTrail.TransactionDate);
                cmd.Parameters.Add(param2);
            }
            // Convert.ToInt32 turns a null scalar into 0 but throws on DBNull.Value. An empty
            // result therefore reads as 0, while a NULL column value raises an exception.
            rowCount = Convert.ToInt32(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return rowCount;
        }
        #endregion        
    }
}
