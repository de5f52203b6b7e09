/*
 * Serves customer records by delegating every call to a CustomerDAO from DataAccess: TAN duplicate
 * checks, paged listing, maker/checker audit trails and deletion. The class and most methods carry
 * System.ComponentModel data-object attributes, which let design-time tools such as an
 * ObjectDataSource find them as a data source with Select, Insert and Delete methods.
 */
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects.Customer;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    using System.ComponentModel;
    [DataObjectAttribute(true)]
    public class CustomerFacade
    {
        CustomerDAO _customerDAO = DataLayer.DataObjects.DataAccess.CustomerDAO;

        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public string CheckDuplicationOfCustomerTAN(string TAN, int branchID, int customerID)
        {
            return _customerDAO.CheckDuplicationOfCustomerTAN(TAN, branchID, customerID);
        }

        /// <summary>
        /// isChecker is passed with branchID to the DAO, and GetCustomerPaged takes the same pair,
        /// so the count and the pages can be requested with matching filters.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public int GetCustomersCount(int branchID, bool isChecker)
        {
            return _customerDAO.GetCustomersCount(branchID, isChecker);
        }

        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public Jalsano.TDS.BusinessObjects.Customer.Customer GetCustomer(int customerID)
        {
            return _customerDAO.GetCustomer(customerID);
        }
        [DataObjectMethodAttribute(DataObjectMethodType.Delete)]
        public int DeleteCustomerDetail(int customerID)
        {
            return _customerDAO.DeleteCustomerDetail(customerID);
        }

        [DataObjectMethodAttribute(DataObjectMethodType.Insert)]
        public int SaveCustomerDetail(Jalsano.TDS.BusinessObjects.Customer.Customer customer)
        {
            return _customerDAO.SaveCustomerDetail(customer);
        }

        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public List<Jalsano.TDS.BusinessObjects.Customer.Customer> GetCustomerPaged(
            int startRow, int pageSize,int branchID, bool isChecker)
        {
            return _customerDAO.GetCustomerPaged(startRow, pageSize, branchID, isChecker);
        }

        /// <summary>
        /// This method will save the Audit trail for the customer during checker and maker and maker saving
        /// the details for first time
        /// </summary>
        public bool SaveCustomerAuditTrail(CustomerAuditTrail customerAudit)
        {
            return _customerDAO.SaveCustomerAuditTrail(customerAudit);
        }

        /// <summary>
        /// Tagged as a Delete method like DeleteCustomerDetail, so a data-source designer sees two
        /// delete candidates; this one also hands an audit trail object to the DAO along with the
        /// ID.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Delete)]
        public int DeleteCustCheck(int customerID, CustomerAuditTrail ctrail)
        {
            return _customerDAO.DeleteCustCheck(customerID, ctrail);
        }

        /// <summary>
        /// Carries no DataObjectMethodAttribute, so design-time tools that filter on that attribute
        /// do not offer it, unlike the other list method.
        /// </summary>
        public List<Jalsano.TDS.BusinessObjects.Customer.Customer> GetCustomerAuditDetails(int customerID)
        {
            return _customerDAO.GetCustomerAuditDetails(customerID);
        }
    }
}
