/*
 * Backs the final-update steps for a branch, form and quarter. It passes each call, with arguments
 * unchanged, to one FinalUpdateDAO and returns its result. Challans, deductions and PANs each have
 * a paged list of records to update with its count, a paged search for candidates to match with
 * its count, a method that records one match, and a pending check. FinalUpdate then runs the
 * update itself. The facade does not call the pending checks before FinalUpdate, so any order
 * between them must be kept by callers.
 */
using System;
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;


namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class FinalUpdateFacade
    {
        /// <summary>
        /// Set from DataAccess.FinalUpdateDAO at construction; every method in the class shares
        /// this one reference.
        /// </summary>
        FinalUpdateDAO _finalUpdateDAO = DataAccess.FinalUpdateDAO;

        #region Challan details matching...

        /// <summary>
        /// The first page of challan rows to update. Use the same branchID, formID, quarter and
        /// showOnlyUnmatchedDetails with GetChallansToUpdateCount so the page count and the rows
        /// agree.
        /// </summary>
        public List<ChallanUpdate> GetChallansToUpdate(
            int pageIndex,
            int pageSize,
            int branchID,
            int formID,
            int quarter,
            bool showOnlyUnmatchedDetails)
        {
            return _finalUpdateDAO.GetChallansToUpdate(
                pageIndex,
                pageSize,
                branchID,
                formID,
                quarter,
                showOnlyUnmatchedDetails);
        }


        /// <summary>
        /// Takes the filters of GetChallansToUpdate, without pageIndex and pageSize.
        /// </summary>
        public int GetChallansToUpdateCount(int branchID, int formID, int quarter, bool showOnlyUnmatchedDetails)
        {
            return _finalUpdateDAO.GetChallansToUpdateCount(
                branchID,
                formID,
                quarter,
                showOnlyUnmatchedDetails);
        }

        /// <summary>
        /// The candidate challans for one challan serial number, within a section. sectionID and
        /// challanSlNo follow quarter in this order, and GetChallansToMatchCount expects them in
        /// the same order.
        /// </summary>
        public List<Challan> GetChallansToMatch(int pageIndex, int pageSize,
                                                int branchID,
                                                int formID,
                                                int quarter,
                                                int sectionID,
                                                int challanSlNo)
        {
            return _finalUpdateDAO.GetChallansToMatch(
                pageIndex,
                pageSize,
                branchID,
                formID,
                quarter,
                sectionID,
                challanSlNo);
        }

        public int GetChallansToMatchCount(int branchID,
                                           int formID,
                                           int quarter,
                                           int sectionID,
                                           int challanSlNo)
        {
            return _finalUpdateDAO.GetChallansToMatchCount(
                branchID,
                formID,
                quarter,
                sectionID,
                challanSlNo);
        }

        /// <summary>
        /// Records a match by sending the challan serial number and the chosen challanID; both are
        /// plain ints, so swapping them compiles without error. The int comes straight from the
        /// DAO.
        /// </summary>
        public int UpdateChallan(int branchID, int formID, int quarter, int challanSlNo, int challanID)
        {
            return _finalUpdateDAO.UpdateChallan(
                branchID,
                formID,
                quarter,
                challanSlNo,
                challanID);
        }

        public int GetManuallyMatchedChallanDetailCount(int branchID, int formID, int quarter)
        {
            return _finalUpdateDAO.GetManuallyMatchedChallanDetailCount(branchID, formID, quarter);
        }

        /// <summary>
        /// Returns the DAO's bool as is; the facade does no checking or caching of its own.
        /// </summary>
        public bool IsChallanManualMatchingPending(int branchID, int formID, int quarter)
        {
            return _finalUpdateDAO.IsChallanManualMatchingPending(branchID, formID, quarter);
        }

        #endregion

        #region Deduction details matching...

        /// <summary>
        /// The deduction counterpart of GetChallansToUpdate. It takes the same six parameters in
        /// the same order and returns DeductionUpdate rows.
        /// </summary>
        public List<DeductionUpdate> GetDeductionsToUpdate(
            int pageIndex,
            int pageSize,
            int branchID,
            int formID,
            int quarter,
            bool showOnlyUnmatchedDetails)
        {
            return _finalUpdateDAO.GetDeductionsToUpdate(
                pageIndex,
                pageSize,
                branchID,
                formID,
                quarter,
                showOnlyUnmatchedDetails);
        }

        public int GetDeductionsToUpdateCount(int branchID, int formID, int quarter, bool showOnlyUnmatchedDetails)
        {
            return _finalUpdateDAO.GetDeductionsToUpdateCount(
                branchID,
                formID,
                quarter,
                showOnlyUnmatchedDetails);
        }
                
        /// <summary>
        /// Every argument is forwarded by position. Several neighbours share a type (the four
        /// double bounds and the four DateTime bounds), so a reordering here or in the DAO would
        /// still compile but would send values to the wrong filters. Keep this order the same as
        /// GetDeductionsToMatchCount and the DAO.
        /// </summary>
        public List<Deduction> GetDeductionsToMatch(int pageIndex, int pageSize, 
                                                    int branchID, 
                                                    int formID, 
                                                    int quarter, 
                                                    int sectionID, 
                                                    int deductionSlNo,
                                                    int orgDeductionSNo,
                                                    string name,
                                                    string pan,
                                                    double amtFrom,
                                                    double amtTo,
                                                    DateTime paidDateFrom,
                                                    DateTime paidDateTo,
                                                    double taxFrom,
                                                    double taxTo,
                                                    DateTime dateFrom,
                                                    DateTime dateTo,
                                                    int nonDedReason)
        {
            return _finalUpdateDAO.GetDeductionsToMatch(
                pageIndex,
                pageSize,
                branchID,
                formID,
                quarter,
                sectionID,
                deductionSlNo,
                orgDeductionSNo,
                name,
                pan,
                amtFrom,
                amtTo,
                paidDateFrom,
                paidDateTo,
                taxFrom,
                taxTo,
                dateFrom,
                dateTo,
                nonDedReason);
        }


        /// <summary>
        /// Takes the same filters as GetDeductionsToMatch, minus pageIndex and pageSize. The two
        /// must be sent the same values, or the count will not describe the pages.
        /// </summary>
        public int GetDeductionsToMatchCount(int branchID,
                                             int formID,
                                             int quarter,
                                             int sectionID,
                                             int deductionSlNo,
                                             int orgDeductionSNo,
                                             string name,
                                             string pan,
                                             double amtFrom,
                                             double amtTo,
                                             DateTime paidDateFrom,
                                             DateTime paidDateTo,
                                             double taxFrom,
                                             double taxTo,
                                             DateTime dateFrom,
                                             DateTime dateTo,
                                             int nonDedReason)
        {
            return _finalUpdateDAO.GetDeductionsToMatchCount(
                branchID,
                formID,
                quarter,
                sectionID,
                deductionSlNo,
                orgDeductionSNo,
                name,
                pan,
                amtFrom,
                amtTo,
                paidDateFrom,
                paidDateTo,
                taxFrom,
                taxTo,
                dateFrom,
                dateTo,
                nonDedReason);
        }

        /// <summary>
        /// deductionSlNo identifies the row being matched and deductionID the chosen candidate;
        /// both are ints, and their order must match the DAO's.
        /// </summary>
        public int UpdateDeduction(int branchID, int formID, int quarter, int deductionSlNo, int deductionID)
        {
            return _finalUpdateDAO.UpdateDeduction(
                branchID,
                formID,
                quarter,
                deductionSlNo,
                deductionID);
        }

        public int GetManuallyMatchedDeductionDetailCount(int branchID, int formID, int quarter)
        {
            return _finalUpdateDAO.GetManuallyMatchedDeductionDetailCount(branchID, formID, quarter);
        }

        /// <summary>
        /// The deduction counterpart of IsChallanManualMatchingPending; it returns the DAO's bool
        /// unchanged.
        /// </summary>
        public bool IsDedManualMatchingPending(int branchID, int formID, int quarter)
        {
            return _finalUpdateDAO.IsDedManualMatchingPending(branchID, formID, quarter);
        }
        #endregion

        #region PAN details matching...

        /// <summary>
        /// formID and quarter are short here, but int in GetPANUpdateCount. Callers holding int
        /// values must cast them, and a value outside -32768 to 32767 will not fit.
        /// </summary>
        public List<PANUpdate> GetAllPanToUpdate(int pageIndex, int pageSize, int branchID, short formID, short quarter)
        {
            return _finalUpdateDAO.GetAllPanToUpdate(pageIndex, pageSize, branchID, formID, quarter);
        }

        /// <summary>
        /// Uses int for formID and quarter; only branchID, formID and quarter are sent, with no
        /// paging.
        /// </summary>
        public int GetPANUpdateCount(int branchID, int formID, int quarter)
        {
            return _finalUpdateDAO.GetPANUpdateCount(branchID, formID, quarter);
        }

        /// <summary>
        /// This method and GetEmployeePANRecordsToMatch take identical parameters and differ only
        /// in which DAO method they call and whether they return NonEmployee or Employee.
        /// </summary>
        public List<NonEmployee> GetNonEmployeePANRecordsToMatch(
            int pageIndex,
            int pageSize,
            int branchID,
            int formID,
            int quarter,
            int deducteeSlNo,
            string name,
            string pan)
        {
            return _finalUpdateDAO.GetNonEmployeePANRecordsToMatch(
                pageIndex,
                pageSize,
                branchID,
                formID,
                quarter,
                deducteeSlNo,
                name,
                pan);
        }

        public List<Employee> GetEmployeePANRecordsToMatch(
            int pageIndex,
            int pageSize,
            int branchID,
            int formID,
            int quarter,
            int deducteeSlNo,
            string name,
            string pan)
        {
            return _finalUpdateDAO.GetEmployeePANRecordsToMatch(
                pageIndex,
                pageSize,
                branchID,
                formID,
                quarter,
                deducteeSlNo,
                name,
                pan);
        }


        /// <summary>
        /// There is one count for both the employee and non-employee PAN searches; it takes their
        /// filters without the paging values.
        /// </summary>
        public int GetPANRecordsToMatchCount(
            int branchID,
            int formID,
            int quarter,
            int deducteeSlNo,
            string name,
            string pan)
        {
            return _finalUpdateDAO.GetPANRecordsToMatchCount(
                branchID,
                formID,
                quarter,
                deducteeSlNo,
                name,
                pan);
        }

        /// <summary>
        /// deducteeSlNo is the record being matched and deducteeID the chosen deductee, forwarded
        /// in that order.
        /// </summary>
        public int UpdatePANRecord(int branchID, int formID, int quarter, int deducteeSlNo, int deducteeID)
        {
            return _finalUpdateDAO.UpdatePANRecord(
                branchID,
                formID,
                quarter,
                deducteeSlNo,
                deducteeID);
        }

        public bool IsPANManualMatchingPending(int branchID, int formID, int quarter)
        {
            return _finalUpdateDAO.IsPANManualMatchingPending(branchID, formID, quarter);
        }
        #endregion

        #region FinalUpdate...
        /// <summary>
        /// Takes short formID and quarter, like GetAllPanToUpdate. It returns the DAO's int without
        /// checking whether challan, deduction or PAN matching is still pending.
        /// </summary>
        public int FinalUpdate(int branchID, short formID, short quarter)
        {
            return _finalUpdateDAO.FinalUpdate(branchID, formID, quarter);
        }
        #endregion
        #region Update Online Challan..
        /// <summary>
        /// This method updates the Is_Online_Challan flag for the given challan serial no
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="challanSerialNo"></param>
        /// <param name="IsOnlineChallan"></param>
        /// <returns></returns>
        public int UpdateOnlineChallanDetails(int branchID, short formID, short quarter,int challanSerialNo,bool IsOnlineChallan)
        {
            // The bool is forwarded unchanged, so true and false are both passed on to set the
            // flag, and the DAO's int result is returned.
            return _finalUpdateDAO.UpdateOnlineChallanDetails(branchID, formID, quarter, challanSerialNo, IsOnlineChallan);
        }
        #endregion
    }

}
