/*
 * Gives the UI layer access to customer tax payments by passing each call, with its arguments
 * unchanged, to one CustomerTaxPaymentDAO and returning that DAO's result directly. It covers
 * customer lookup by prefix, saving and deleting payments, paged listing with a separate count,
 * uploaded files, audit trails and a branch summary. Most methods carry DataObjectMethod
 * attributes for design-time data-source tools; SaveTaxAuditTrail, GetCustomerTaxAuditDetails and
 * LoadCustomerTaxSummary carry none, so those tools do not classify them.
 */
using System.Collections.Generic;
using System.Linq;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customer;
using Jalsano.TDS.DataLayer.DataObjects;
using System.ComponentModel;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System.Data;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    [DataObject(true)]
    public class CustomerTaxPaymentFacade
    {
        /// <summary>
        /// Set from DataAccess.CustomerTaxPaymentDAO at construction; every method in the class
        /// calls through this reference.
        /// </summary>
        CustomerTaxPaymentDAO _CustomerTaxPaymentDAO = DataAccess.CustomerTaxPaymentDAO;

        /// <summary>
        /// Passes branchID, the typed prefixText and the recordCount cap to the DAO in that order,
        /// returning the matching customer strings as a list.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<string> GetCustomers(int branchID,
                                       string prefixText,
                                       int recordCount)
        {
            return _CustomerTaxPaymentDAO.GetCustomers(branchID, prefixText, recordCount);
        }

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveCustomerTaxPaymentDetail(CustomerTaxPayment customertaxpayment)
        {
            return _CustomerTaxPaymentDAO.SaveCustomerTaxPaymentDetail(customertaxpayment);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<CustomerPaymentType> GetPaymentType()
        {
            return _CustomerTaxPaymentDAO.GetPaymentType();
        }

        /// <summary>
        /// The isChecker flag is forwarded as is. For paging, call GetCustomersTaxCount with the
        /// same branchID and isChecker.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<CustomerTaxPayment> GetCustomerTaxPaymentPaged(int startRow, int pageSize, int branchID, bool isChecker)
        {
            return _CustomerTaxPaymentDAO.GetCustomerTaxPaymentPaged(startRow, pageSize, branchID, isChecker);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public CustomerTaxPayment GetCustomerTax(int taxpaymentID)
        {
            return _CustomerTaxPaymentDAO.GetCustomerTax(taxpaymentID);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public int DeleteCustomerTaxDetail(int taxpaymentID)
        {
            return _CustomerTaxPaymentDAO.DeleteCustomerTaxDetail(taxpaymentID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public CustomerTaxPayment GetCustomerTaxUploadFile(int taxpaymentID)
        {
            return _CustomerTaxPaymentDAO.GetCustomerTaxUploadFile(taxpaymentID);
        }

        /// <summary>
        /// Counterpart of GetCustomerTaxPaymentPaged; it takes the same branchID and isChecker
        /// values, without the row window.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetCustomersTaxCount(int branchID, bool isChecker)
        {
            return _CustomerTaxPaymentDAO.GetCustomersTaxCount(branchID, isChecker);
        }

        public bool SaveTaxAuditTrail(CustomerTaxPaymentAuditTrail taxAudit)
        {
            return _CustomerTaxPaymentDAO.SaveTaxAuditTrail(taxAudit);
        }

        /// <summary>
        /// Unlike DeleteCustomerTaxDetail, which takes only the ID, this delete also passes an
        /// audit-trail object to the DAO together with the ID.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public int DeleteCustTaxCheck(int taxpaymentID, CustomerTaxPaymentAuditTrail cttrail)
        {
            return _CustomerTaxPaymentDAO.DeleteCustTaxCheck(taxpaymentID, cttrail);
        }

        public List<CustomerTaxPayment> GetCustomerTaxAuditDetails(int taxpaymentID)
        {
            return _CustomerTaxPaymentDAO.GetCustomerTaxAuditDetails(taxpaymentID);
        }

        /// <summary>
        /// Returns an untyped DataSet rather than business objects, so callers read its tables and
        /// columns by name.
        /// </summary>
        public DataSet LoadCustomerTaxSummary(int branchID)
        {
            return _CustomerTaxPaymentDAO.LoadCustomerTaxSummary(branchID);
        }


    }
}
