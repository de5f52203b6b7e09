/*
 * Handles direct-tax customers and their payments. It covers master records and their audits,
 * payment entries and payment audits, and duplicate checks on PAN/TAN, customer ID and transaction
 * ID. It also serves report datasets and audit listings. Every method forwards its arguments
 * unchanged to a DirectTaxDAO obtained from DataAccess and returns its result, so paging,
 * filtering, approval rules and errors are all decided below this class. Listing methods come in
 * pairs with a count method that takes the same filter arguments, which a pager needs to show rows
 * and a total together.
 */
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects.Customer;
using Jalsano.TDS.DataLayer.DataObjects;
using System.Collections.Generic;
using System.Data;
using Jalsano.TDS.DataLayer;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class DirectTaxFacade
    {
        /// <summary>
        /// Obtained from DataAccess when the facade is created and shared by all methods of the
        /// instance.
        /// </summary>
        DataLayer.DataObjects.GenericDAO.DirectTaxDAO _directTaxDAO = DataLayer.DataObjects.DataAccess.DirectTaxDAO;

        /// <summary>
        /// used for adding new customer details
        /// </summary>
        /// <param name="customer">customer Object containing customer details</param>
        /// <returns>No. of rows affected - successful (>=0)</returns>
        public int SaveDTaxCustomerDetail(CustomerDTaxMaster customer)
        {
            return _directTaxDAO.SaveDTaxCustomerDetail(customer);
        }

        /// <summary>
        /// This method will save the Audit trail for the customer during checker and maker and 
        /// maker saving
        /// the details for first time
        /// </summary>
        public bool SaveDTaxCustomerAudit(CustomerDTaxAudit audit)
        {
            return _directTaxDAO.SaveDTaxCustomerAudit(audit);
        }

        /// <summary>
        /// Used to get customer detailss by paging
        /// </summary>
        public List<CustomerDTaxMaster> GetCustomerDTaxPaged(CustomerDTaxMaster customerMaster,
            int pageIndex, int pageSize, int branchID, bool isChecker, int status, int userID, bool showApproved)
        {
            return _directTaxDAO.GetCustomerDTaxPaged(customerMaster, pageIndex, pageSize, branchID,
                isChecker, status, userID, showApproved);
        }

        /// <summary>
        /// Takes the same filter arguments as GetCustomerDTaxPaged, without pageIndex and pageSize;
        /// keep the two signatures aligned when changing either one.
        /// </summary>
        public int GetCustomersCount(CustomerDTaxMaster customerMaster, int branchID, bool isChecker, int status, int userID, bool showApproved)
        {
            return _directTaxDAO.GetCustomersCount(customerMaster, branchID, isChecker, status, userID, showApproved);
        }

        /// <summary>
        /// Method to check whether the user is already assigned to a customer
        /// </summary>
        public bool UserISAssigned(int userID)
        {
            return _directTaxDAO.UserISAssigned(userID);
        }

        public List<string> GetDirectTaxCustomer(string customerID, int branchID)
        {
            return _directTaxDAO.GetDirectTaxCustomer(customerID, branchID);
        }

        /// <summary>
        /// Saves a payment entry and returns the DAO's int unchanged; its meaning is set by the
        /// DAO.
        /// </summary>
        public int SaveCustomerDTaxPayment(CustomerDTaxPayment payment)
        {
           return _directTaxDAO.SaveCustomerDTaxPayment(payment);
        }

        /// <summary>
        /// Unlike SaveDTaxCustomerAudit, which returns bool, this payment audit save returns an int
        /// and also takes isChecker; both are forwarded unchanged.
        /// </summary>
        public int SaveCustomerDTaxPayAudit(CustomerDTaxPayAudit audit, bool isChecker)
        {
            return _directTaxDAO.SaveCustomerDTaxPayAudit(audit, isChecker);
        }

        public List<CustomerDTaxPayment> GetCustomerDTaxPayDetailsPaged(CustomerDTaxPayment customerPayment,
            int pageIndex, int pageSize, int branchID, bool isChecker, int userID)
        {
            return _directTaxDAO.GetCustomerDTaxPayDetailsPaged(customerPayment, pageIndex, pageSize, branchID, isChecker, userID);
        }

        public CustomerDTaxPayment GetCustomerDTaxPayDetails(int branchID, string customerID, int payAuditID, int custDtaxID)
        {
            return _directTaxDAO.GetCustomerDTaxPayDetails(branchID, customerID, payAuditID, custDtaxID);
        }

        public CustomerDTaxMaster GetCustomerDTaxMasterDetails(int branchID, string customerID, int dTaxAuditID)
        {
            return _directTaxDAO.GetCustomerDTaxMasterDetails(branchID, customerID, dTaxAuditID);
        }

        /// <summary>
        /// Count counterpart of GetCustomerDTaxPayDetailsPaged, taking the same filters minus
        /// pageIndex and pageSize.
        /// </summary>
        public int GetNumberOfPaymentsMade(CustomerDTaxPayment customerPayment, int branchID, bool isChecker, int userID)
        {
            return _directTaxDAO.GetNumberOfPaymentsMade(customerPayment, branchID, isChecker, userID);
        }

        /// <summary>
        /// dtaxID is passed alongside the keys being checked; the returned int is the DAO's answer
        /// and is not interpreted here.
        /// </summary>
        public int GetIsDuplicatePANTAN(string PAN, string TAN, int dtaxID)
        {
            return _directTaxDAO.GetIsDuplicatePANTAN(PAN, TAN, dtaxID);
        }

        public int GetIsDuplicateCustomerID(string customerID, int dtaxID)
        {
            return _directTaxDAO.GetIsDuplicateCustomerID(customerID, dtaxID);
        }

        /// <summary>
        /// The dates arrive as strings and are passed on unparsed.
        /// GetDTaxDailyTransactionsBranchWise and GetIsDuplicateFinacleTransID take DateTime
        /// instead, so any format rule for these strings lives in the DAO.
        /// </summary>
        public DataSet GetDTaxMasterData(string fromDate, string toDate, bool isExcel)
        {
            return _directTaxDAO.GetDTaxMasterData(fromDate, toDate, isExcel);
        }

        public List<TaxSections> GetDTaxSections()
        {
            return _directTaxDAO.GetDTaxSections();
        }

        public DataTable GetDTaxPayData(string fromDate, string toDate, int branchID, int formType)
        {
            return _directTaxDAO.GetDTaxPayData(fromDate, toDate, branchID, formType);
        }

        /// <summary>
        /// Returns the DAO's bool for the given audit ID; nothing is cached here, so each call
        /// reaches the DAO.
        /// </summary>
        public bool CheckApproval(int dTaxAuditID)
        {
            return _directTaxDAO.CheckApproval(dTaxAuditID);
        }

        /// <summary>
        /// GetDTaxPayReport and GetCustomerDtaxFile take the same six identifiers in the same
        /// order; one yields report rows, the other a payment object.
        /// </summary>
        public DataTable GetDTaxPayReport(int branchID, string customerID, int challanType, int dTaxPayID, int dTaxID, int dTaxPayAuditID)
        {
            return _directTaxDAO.GetDTaxPayReport(branchID, customerID, challanType, dTaxPayID, dTaxID, dTaxPayAuditID);
        }

        public CustomerDTaxPayment GetCustomerDtaxFile(int branchID, string customerID, int challanType, int dTaxPayID, int dTaxID, int dTaxPayAuditID)
        {
            return _directTaxDAO.GetCustomerDtaxFile(branchID, customerID, challanType, dTaxPayID, dTaxID, dTaxPayAuditID);
        }

        /// <summary>
        /// Name comes before customerID here, while GetCustomerDTaxAuditCount takes customerID
        /// before name; both are strings, so swapped arguments compile without error.
        /// </summary>
        public List<CustomerDTaxPayment> GetCustomerAuditListPaged(
            int pageIndex, int pageSize, bool isMaster, int auditID, string Name, string customerID, int challanType)
        {
            return _directTaxDAO.GetCustomerAuditListPaged(pageIndex , pageSize, isMaster, auditID, Name, customerID, challanType);
        }

        public int GetCustomerDTaxAuditCount(bool isMaster,
            int auditID, string customerID, string name, int challanType)
        {
            return _directTaxDAO.GetCustomerDTaxAuditCount(isMaster, auditID, customerID, name, challanType);
        }

        public DataSet GetDTaxDailyTransactions(string fromDate, string toDate, bool isToBeApproved)
        {
            return _directTaxDAO.GetDTaxDailyTransactions(fromDate, toDate, isToBeApproved);
        }

        /// <summary>
        /// transDate is a DateTime and is forwarded as given, including its time part.
        /// </summary>
        public int GetIsDuplicateFinacleTransID(int dtaxPayID, string FinacleTransID, DateTime transDate)
        {
            return _directTaxDAO.GetIsDuplicateFinacleTransID(dtaxPayID, FinacleTransID, transDate);
        }

        public DataSet GetDTaxDailyTransactionsBranchWise(DateTime fromDate, DateTime toDate, int branchID)
        {
            return _directTaxDAO.GetDTaxDailyTransactionsBranchWise(fromDate, toDate, branchID);
        }

    }
}
