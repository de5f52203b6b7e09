/*
 * Defines the data-access contract for customer records and maps database rows into Customer
 * objects. Derived classes implement the abstract fetch, paging, count, duplicate-TAN check, save,
 * delete and audit methods. The two protected helpers turn an already executed DbDataReader into
 * customers. GetCustomerFromReader drives the loop and calls GetCustomerDetailPagedFromReader once
 * per row.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customer;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Summary description for CustomerDAO.
    /// </summary>
    public abstract class CustomerDAO
    {
        public abstract List<Customer> GetCustomerAuditDetails(int customerID);

        public abstract string CheckDuplicationOfCustomerTAN(string TAN, int branchID, int customerID);

        public abstract int GetCustomersCount(int branchId, bool isChecker);

        public abstract Customer GetCustomer(int customerID);

        public abstract int DeleteCustomerDetail(int customerID);

        public abstract int SaveCustomerDetail(Customer customer);

        public abstract List<Customer> GetCustomerPaged(int startRow, int pageSize, int branchID, bool isChecker);

        public abstract bool SaveCustomerAuditTrail(CustomerAuditTrail customerAudit);
        public abstract int DeleteCustCheck(int custID, CustomerAuditTrail auditTrail);

        /// <summary>
        /// Returns null when reader is null and an empty list when it has no rows. The reader must
        /// not yet be advanced, because each Read moves past a row; it is left open for the caller
        /// to dispose.
        /// </summary>
        protected List<Customer> GetCustomerFromReader(DbDataReader reader)
        {
            List<Customer> customerCollection = null;

            if (reader != null)
            {
                customerCollection = new List<Customer>();
                while (reader.Read())
                {
                    customerCollection.Add(GetCustomerDetailPagedFromReader(reader));
                }
            }

            return customerCollection;
        }

        /// <summary>
        /// Maps the current row only and does not call Read. The result set must contain every
        /// column named below, or the indexer throws.
        /// </summary>
        protected Customer GetCustomerDetailPagedFromReader(DbDataReader reader)
        {
            Customer customer = new Customer();
            CustomerAuditTrail customerAudit = new CustomerAuditTrail();

            // Convert.ToInt32 throws on DBNull, so CUSTOMERID must be non-null, while the text
            // columns go through Common.ConvertToString.
            customer.CustomerID = Convert.ToInt32(reader["CUSTOMERID"]);
            customer.Name = Common.ConvertToString(reader["NAME"]);
            customer.PAN = Common.ConvertToString(reader["PAN"]);
            customer.STRegdNO = Common.ConvertToString(reader["STREGDNO"]);
            customer.TAN = Common.ConvertToString(reader["TAN"]);
            customer.Address1 = Common.ConvertToString(reader["ADDRESS1"]);
            customer.Address2 = Common.ConvertToString(reader["ADDRESS2"]);
            customer.Address3 = Common.ConvertToString(reader["ADDRESS3"]);
            customer.City = Common.ConvertToString(reader["CITY"]);
            customer.PinCode = Common.ConvertToString(reader["PINCODE"]);
            customer.StateName = Common.ConvertToString(reader["STATENAME"]);
            // The integer is cast to TransactionStatus without a range check. The attached audit
            // trail carries only this status.
            customerAudit.TransStatus = (TransactionStatus)Convert.ToInt32(reader["TRANSTATUS"]);
            customer.CustomerAuditTrail = customerAudit;

            return customer;
        }

    }
}
