/*
 * Runs the MIS reports: challan, deduction and payment registers, TDS registers and branch
 * summaries. It also produces challan balances, invalid-PAN and missing-salary lists, Form 3CD
 * data, Form 15G/15H exclusions and details, and CBI variants keyed by month and user. Every
 * method forwards its arguments to the DAO from DataAccess and returns the DataTable, DataSet or
 * object it gets back. Filtering, date handling and totals therefore all happen in the data layer.
 */
using System;
using System.Data;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.BusinessObjects;
using System.ComponentModel;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.BusinessObjects.Form15GH;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class MISReportFacade
    {
        /// <summary>
        /// Read from DataAccess when the facade is constructed and used by every report method.
        /// </summary>
        private MISReportDAO _misReportDAO = DataAccess.MISReportDAO;

        #region MIS Reports

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetMISChallansRegisterDetails(int branchID, int formID, int quarter, string sectionNames, DateTime fromDate, DateTime toDate)
        {
            return _misReportDAO.GetMISChallansRegisterDetails(branchID, formID, quarter, sectionNames, fromDate, toDate);
        }

        /// <summary>
        /// All ten arguments are forwarded in declaration order, including showUnlinkedDeduction,
        /// value and isSB. The facade sets no defaults, so the caller supplies every filter.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetMISDeductionRegisterDetails(int branchID, int formID, int quarter, string name, string sectionNames, DateTime fromDate, 
            DateTime toDate, bool showUnlinkedDeduction, int value, bool isSB)
        {
            return _misReportDAO.GetMISDeductionRegisterDetails(branchID, formID, quarter, name, sectionNames, fromDate, toDate,
                showUnlinkedDeduction,value, isSB);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetMISTDSPaymentRegisterDetails(int branchID, int formID, int quarter, string name, string sectionNames, DateTime fromDate, DateTime toDate)
        {
            return _misReportDAO.GetMISTDSPaymentRegisterDetails(branchID, formID, quarter, name, sectionNames, fromDate,toDate);
        }

        /// <summary>
        /// selectionType and deducteeID are passed as plain ints, and what each selection value
        /// means is left to the DAO.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetTDSRegisterDetails(int selectionType, int branchID, int formID, DateTime fromDate, DateTime toDate, 
            string sectionNames, int deducteeID)
        {
            return _misReportDAO.GetTDSRegisterDetails(selectionType, branchID, formID, fromDate, toDate, sectionNames, deducteeID);

        }

        public DataTable GetTDSDeductedRemittedForBranches(int branchID, int month, int formID)
        {
            return _misReportDAO.GetTDSDeductedRemittedForBranches(branchID, month,formID);
        }

        /// <summary>
        /// Unlike the register methods, fromDate and toDate arrive here as strings. Their format is
        /// whatever the DAO expects, and the facade does no conversion to DateTime.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetChallanBalance(int branchID, string fromDate, string toDate)
        {
            return _misReportDAO.GetChallanBalance(branchID, fromDate, toDate);
        }
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetInvalidPANList(int userId)
        {
            return _misReportDAO.GetInvalidPANList(userId);
        }
        /// <summary>
        /// q1 to q4 are four separate int arguments forwarded with branchId. The result is a
        /// DataSet rather than a single table.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataSet GetForm3CDBranchWise(int q1, int q2, int q3, int q4, int branchId)
        {
            return _misReportDAO.GetForm3CDBranchWise(q1, q2, q3, q4, branchId);

        }
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataSet GetSalaryNotFoundList(int branchID)
        {
            return _misReportDAO.GetSalaryNotFoundList(branchID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetInterestPaid(string referenceNo)
        {
            return _misReportDAO.GetInterestPaid(referenceNo);
        }

        /// <summary>
        /// The CBI variants take a month and userId instead of the quarter and date range used by
        /// the plain registers.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetMISDeductionRegisterDetailsCBI(int branchID, int formID, int month, string sectionNames, int userId)
        {
            return _misReportDAO.GetMISDeductionRegisterDetailsCBI(branchID, formID, month, sectionNames, userId);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetMISChallansRegisterDetailsCBI(int branchID, int formID, int monthId, string sectionNames, int userId)
        {
            return _misReportDAO.GetMISChallansRegisterDetailsCBI(branchID, formID, monthId, sectionNames,userId);
        }
        /// <summary>
        /// Keyed by month alone, with no branch or form argument.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataSet GetRequiredAmountForReport(int monthId)
        {
            return _misReportDAO.GetRequiredAmountForReport(monthId);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable Get15GExcludedRecords(int BranchID, int Quarter)
        {
            return _misReportDAO.Get15GExcludedRecords(BranchID, Quarter); 
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable Get15HExcludedRecords(int BranchID, int Quarter)
        {
            return _misReportDAO.Get15HExcludedRecords(BranchID, Quarter); 
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetMISForm15GHDetails(int BranchID, int formID, int Quarter)
        {
            return _misReportDAO.GetMISForm15GHDetails(BranchID, formID, Quarter); 
        }

        /// <summary>
        /// Returns a typed Form15GHDetail rather than a table. It has no DataObjectMethod
        /// attribute, so designers do not list it.
        /// </summary>
        public Form15GHDetail Form15GHDetail(int branchID, int formID, int quarter) 
        {
            return _misReportDAO.Form15GHDetail(branchID, formID, quarter); 
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetChallanDeductioneReturnInfo(int branchID, int formID, int quarter, string name, string pan)
        {
            return _misReportDAO.GetChallanDeductioneReturnInfo(branchID,formID,quarter,name,pan);
        }

        /// <summary>
        /// Dates are strings here too, and refNo, pan and CU_accNo are forwarded exactly as given.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetMISTDSDeductedSummary(int branchID, int formID, string fromDate, string toDate, string refNo, string pan, string CU_accNo)
        {
            return _misReportDAO.GetMISTDSDeductedSummary(branchID,formID,fromDate, toDate, refNo, pan, CU_accNo);
        }

        #endregion
    }
}
