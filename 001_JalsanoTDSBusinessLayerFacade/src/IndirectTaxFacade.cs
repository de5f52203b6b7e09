/*
 * Routes indirect-tax customer records, tax payments, their audit trails, lookup lists and reports
 * to an IndirectTaxDAO. It passes every argument through unchanged and returns the DAO's result as
 * is. Each listing screen has a paged method and a count method that share filters. A grid fetches
 * one page and the total separately, so both calls need the same filter values or the page and the
 * total will disagree. The DAO reference taken from DataAccess at construction is the only state
 * the class holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalsano.TDS.BusinessObjects.Customer;
using Jalsano.TDS.DataLayer.DataObjects;
using System.Data;
using System.ComponentModel;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class IndirectTaxFacade
    
    { 


        DataLayer.DataObjects.IndirectTaxDAO _indirecttaxDAO = DataLayer.DataObjects.DataAccess.IndirectTaxDAO;

        /// <summary>
        /// These DataObjectMethod attributes only guide design-time tools. Unlike DeductorFacade,
        /// the class itself carries no DataObject attribute.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveIndirectTaxDetail(IndirectTax Itax)
        {
            return _indirecttaxDAO.SaveIndirectTaxDetail(Itax);
        }

        /// <summary>
        /// Here the filters come after the paging pair and isChecker comes before branchId.
        /// GetCustomersItaxCount instead puts branchID first, so a caller reusing one argument list
        /// must reorder it.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<IndirectTax> GetCustomerITaxPaged(IndirectTax indirectTax, int startRow, int pageSize, bool isChecker, int status, int branchId, int userID, bool showApproved)
        {
            return _indirecttaxDAO.GetCustomerITaxPaged(indirectTax, startRow, pageSize, isChecker, status, branchId, userID, showApproved);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetCustomersItaxCount(IndirectTax indirectTax, int branchID, bool isChecker, int status, int userID, bool showApproved)
        {
            return _indirecttaxDAO.GetCustomersItaxCount(indirectTax, branchID, isChecker, status, userID, showApproved);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public IndirectTax GetCustomerItax(int custItaxID)
        {
            return _indirecttaxDAO.GetCustomerItax(custItaxID);
        }

        public bool SaveCustomerItaxAuditTrail(IndirectTaxAuditTrail indirectTaxAuditTrail)
        {
            return _indirecttaxDAO.SaveCustomerItaxAuditTrail(indirectTaxAuditTrail);
        }

        /// <summary>
        /// Returns an int rather than a bool, passed back from the DAO unchanged.
        /// </summary>
        public int GetIsDuplicateAssesseeCode(string assesseCode)
        {
            return _indirecttaxDAO.GetIsDuplicateAssesseeCode(assesseCode);
        }

        public bool CheckApproval(int iTaxAuditID)
        {
            return _indirecttaxDAO.CheckApproval(iTaxAuditID);  
        }

        /// <summary>
        /// The prefix and the record limit reach the DAO unchanged; this layer does no trimming or
        /// bounds check.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<string> GetItaxCustomers(int branchID, string prefixText, int recordCount)
        {
            return _indirecttaxDAO.GetItaxCustomers(branchID,prefixText,recordCount);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<string> GetItaxCustomerAssesseCodes(int branchID, string prefixText, int recordCount,string name)
        {
            return _indirecttaxDAO.GetItaxCustomerAssesseCodes(branchID, prefixText, recordCount,name);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<string> GetItaxPaymentCodes(string prefixText, int recordCount, string type)
        {
            return _indirecttaxDAO.GetItaxPaymentCodes(prefixText, recordCount, type);
        }       

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveIndirectTaxPayDetail(IndirectTaxPayment ItaxPay)
        {
            return _indirecttaxDAO.SaveIndirectTaxPayDetail(ItaxPay);
        }

        /// <summary>
        /// Arguments run indirectTaxPayment, startRow, pageSize, branchId, isChecker, userID.
        /// GetItaxPayCount drops the paging pair and keeps the rest in the same order.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<IndirectTaxPayment> GetITaxPayPaged(IndirectTaxPayment indirectTaxPayment, int startRow, int pageSize, int branchId, bool isChecker, int userID)
        {
            return _indirecttaxDAO.GetITaxPayPaged(indirectTaxPayment, startRow, pageSize, branchId, isChecker, userID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public IndirectTaxPayment GetItaxPay(int ItaxPayID)
        {
            return _indirecttaxDAO.GetItaxPay(ItaxPayID);
        }

        public bool SaveItaxPayAuditTrail(IndirectTaxPayAuditTrail indirectTaxPayAuditTrail)
        {
            return _indirecttaxDAO.SaveItaxPayAuditTrail(indirectTaxPayAuditTrail);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetItaxPayCount(IndirectTaxPayment indirectTaxPayment, int branchID, bool isChecker, int userID)
        {
            return _indirecttaxDAO.GetItaxPayCount(indirectTaxPayment, branchID, isChecker,userID);
        }
        
        /// <summary>
        /// Takes the payment's own id as well as the transaction id and date. All three reach the
        /// DAO together, and nothing is compared in this layer.
        /// </summary>
        public int GetIsDuplicateFinacleTransID(int itaxPayID, string FinacleTransID, DateTime transDate)
        {
            return _indirecttaxDAO.GetIsDuplicateFinacleTransID(itaxPayID, FinacleTransID, transDate);
        }

        /// <summary>
        /// The report methods here take their date ranges as strings and pass them on unparsed.
        /// Only GetITaxDailyTransactionsBranchWise takes DateTime values.
        /// </summary>
        public DataSet GetITaxMasterData(string fromDate, string toDate, bool isExcel)
        {
            return _indirecttaxDAO.GetITaxMasterData(fromDate, toDate, isExcel);
        }

        public DataTable GetITaxPayData(string fromDate, string toDate, int branchID)
        {
            return _indirecttaxDAO.GetITaxPayData(fromDate, toDate, branchID);
        }

        public DataSet GetITaxDailyTransactions(string fromDate, string toDate, bool isToBeApproved)
        {
            return _indirecttaxDAO.GetITaxDailyTransactions(fromDate, toDate, isToBeApproved);
        }

        /// <summary>
        /// GetITaxPayReport and GetCustomerItaxFile take the same five arguments, but one returns a
        /// DataTable and the other a single IndirectTaxPayment.
        /// </summary>
        public DataTable GetITaxPayReport(int branchID, string customerID, int paymentType, int iTaxPayID, int iTaxID)
        {
            return _indirecttaxDAO.GetITaxPayReport(branchID, customerID, paymentType, iTaxPayID, iTaxID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public IndirectTaxPayment GetCustomerItaxFile(int branchID, string customerID, int paymentType, int iTaxPayID, int iTaxID)
        {
            return _indirecttaxDAO.GetCustomerItaxFile(branchID, customerID, paymentType, iTaxPayID, iTaxID);
        }

        /// <summary>
        /// The count method below lists customerID before name, the reverse of Name then customerID
        /// here. Both are strings, so swapping them still compiles and filters on the wrong field.
        /// </summary>
        public List<IndirectTaxPayment> GetCustomerIAuditListPaged(int pageIndex, int pageSize, bool isMaster, int auditID, string Name, string customerID, int paymentType)
        {
            return _indirecttaxDAO.GetCustomerIAuditListPaged(pageIndex, pageSize, isMaster, auditID, Name, customerID, paymentType);
        }

        public int GetCustomerITaxAuditCount(bool isMaster, int auditID, string customerID, string name, int paymentType)
        {
            return _indirecttaxDAO.GetCustomerITaxAuditCount(isMaster, auditID, customerID, name,paymentType);
        }

       public DataSet GetITaxDailyTransactionsBranchWise(DateTime fromDate, DateTime toDate, int branchID)
        {

            return _indirecttaxDAO.GetITaxDailyTransactionsBranchWise(fromDate, toDate, branchID);
        }
    }
}
