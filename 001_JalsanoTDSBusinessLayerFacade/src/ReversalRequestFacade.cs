/*
 * Supports reversal requests on deductions: searching payments and requested reversals, flagging
 * deductions, and saving request data and audit entries. It also checks approval and transaction
 * status and produces daily reversal data. Every method forwards its arguments unchanged to a
 * ReversalRequestDAO from DataAccess and returns its result, with no validation, so all rules live
 * in the DAO.
 */
using Jalsano.Framework;
using Jalsano.TDS.DataLayer.DataObjects;
using System.Collections.Generic;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using System;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class ReversalRequestFacade
    {
        /// <summary>
        /// Taken from DataAccess when the facade is constructed; every method uses this same
        /// reference.
        /// </summary>
        DataLayer.DataObjects.GenericDAO.ReversalRequestDAO _reversalRequestDAO = DataLayer.DataObjects.DataAccess.ReversalRequestDAO;

        /// <summary>
        /// retrieves list of non empoyee name with pan
        /// </summary>
        public List<string> GetNonEmployeeWithPan(string nonEmpName, int branchID)
        {
            return _reversalRequestDAO.GetNonEmployeeWithPan(nonEmpName, branchID);
        }

      
        /// <summary>
        /// Retrieves the paymentdetails based on the search criteria
        /// </summary>
        public DataTable GetPaymentDetails(string name, string pan, int sectionID, string amountPaid, string taxRate,
            string tdsAmount, string deductedDate, int userID, string startDate, string endDate, string depositeACNo)
        {
            // Eleven arguments, most of them strings, are forwarded in order; amounts, rates and
            // dates stay as text and are not parsed here.
            return _reversalRequestDAO.GetPaymentDetails(name, pan, sectionID, amountPaid, taxRate, tdsAmount, deductedDate,
                userID, startDate, endDate, depositeACNo);
        }

        /// <summary>
        /// retrieves the reversal requested data from database
        /// </summary>
        public DataTable GetRequestedReversalData(string name, string pan, int sectionID, string amountPaid, string paidDate, string taxRate,
            string tdsAmount, string deductedDate, int userID, string startDate, string endDate, string depositeACNo)
        {
            // Takes the same arguments as GetPaymentDetails plus paidDate, inserted after
            // amountPaid, so every later argument sits one position further along than in that
            // method.
            return _reversalRequestDAO.GetRequestedReversalData(name, pan, sectionID, amountPaid, paidDate, taxRate, tdsAmount,
                deductedDate, userID, startDate, endDate, depositeACNo);
        }

        /// <summary>
        /// update isReversal field to 1 for a given deduction id
        /// </summary>
        public int UpdateIsReversalRequest(int isReversal, int deductionID, string operatingAccNO)
        {
            // isReversal is an int rather than a bool and is forwarded as given, along with the
            // deduction ID and account number.
            return _reversalRequestDAO.UpdateIsReversalRequest(isReversal, deductionID, operatingAccNO);
        }

        /// <summary>
        /// display reversal request text file and send status to close button if trans is full then 2 else 1
        /// </summary>
        public int GetTransactionStatus(int branchID, int deductionID, int formID, int quarter)
        {
            return _reversalRequestDAO.GetTransactionStatus(branchID, deductionID, formID, quarter);
        }

        /// <summary>
        /// retrieves the audit trail for a given branch and user id
        /// </summary>
        public DataTable ReversalRequestAudit(int userID, int branchID)
        {
            return _reversalRequestDAO.ReversalRequestAudit(userID, branchID);
        }

        /// <summary>
        /// returns wheather already approved for dedcution for upadate for a given deductid,branchid.formid and quarter
        /// </summary>
        public int GetApporvalStatus(int deductionID, int branchID, int formID, int quarter)
        {
            // Takes deductionID first, while GetTransactionStatus takes branchID first; all four
            // are ints, so swapped arguments compile without error.
            return _reversalRequestDAO.GetApporvalStatus(deductionID, branchID, formID, quarter);
        }

        /// <summary>
        /// retrieves the deductionamount, amountpaid and ticds
        /// </summary>
        public string GetDeductiondetail(int deductionID, string name, string pan)
        {
            return _reversalRequestDAO.GetDeductiondetail(deductionID, name, pan);
        }

        /// <summary>
        /// deductionInfo and revRemark are separate strings forwarded as given; the int result is
        /// the DAO's.
        /// </summary>
        public int SaveRevReqData(int deductionID, string deductionInfo, string revRemark, string userName)
        {
            return _reversalRequestDAO.SaveRevReqData(deductionID, deductionInfo, revRemark, userName);
        }

        public int DeleteDeductiondetail(int deductionID)
        {
            return _reversalRequestDAO.DeleteDeductiondetail(deductionID);
        }

        public int GetAssignBranchCount(int userID)
        {
            return _reversalRequestDAO.GetAssignBranchCount(userID);
        }

        /// <summary>
        /// monthID is forwarded as given; the int result is the DAO's answer.
        /// </summary>
        public int ValidateReversalDate(int monthID)
        {
            return _reversalRequestDAO.ValidateReversalDate(monthID);
        }

        /// <summary>
        /// Void, so the caller gets no confirmation; isInsert is an int flag, and auditType and
        /// transStatus are ints forwarded without checks.
        /// </summary>
        public void SaveDeductionAuditDetails(int deductionID, int userID, int auditType, int transStatus, string auditRemarks, int isInsert, string userName)
        {
            _reversalRequestDAO.SaveDeductionAuditDetails(deductionID, userID, auditType, transStatus, auditRemarks, isInsert, userName);
        }

        public bool GetDeductionsWithoutChallan(int deductionID)
        {
            return _reversalRequestDAO.GetDeductionsWithoutChallan(deductionID);
        }

        /// <summary>
        /// Returns a DataTable for a branch and deduction, unlike the import facade's
        /// GetBranchCode, which returns a string for a branch alone.
        /// </summary>
        public DataTable GetBranchCode(int branchID, int deductionID)
        {
            return _reversalRequestDAO.GetBranchCode(branchID, deductionID);
        }

        public string GetReversalRequestData(int deductionID)
        {
            return _reversalRequestDAO.GetReversalRequestData(deductionID);
        }

        /// <summary>
        /// GetReversalData and UpdateIsTextGenerated take the same date and user name. The facade
        /// does not link them, so calling them in turn is up to the caller.
        /// </summary>
        public DataTable GetReversalData(DateTime reversalDate, string userName)
        {
            return _reversalRequestDAO.GetReversalData(reversalDate, userName);
        }

        public void UpdateIsTextGenerated(DateTime reversalDate, string userName)
        {
             _reversalRequestDAO.UpdateIsTextGenerated(reversalDate, userName);
        }

        public bool DisplayReversalRequest(int branchID)
        {
            return _reversalRequestDAO.DisplayReversalRequest(branchID);
        }

        public DataTable SelectApproveReject(int deductionID)
        {
            return _reversalRequestDAO.SelectApproveReject(deductionID);
        }

        /// <summary>
        /// Returns the DAO's bool for the branch unchanged; DisplayReversalRequest takes the same
        /// single argument.
        /// </summary>
        public bool ShowHideReversalOptions(int branchID)
        {
            return _reversalRequestDAO.ShowHideReversalOptions(branchID);
        }
    }
}
