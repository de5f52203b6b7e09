/*
 * Drives the import of deduction and challan data for several form types, named F005, F007, F008,
 * F010 and F013 in the method names. It reads existing rows, deletes records that are to be
 * replaced, saves deductions and challans, and matches and updates deductees. It also tracks
 * import status per branch and month. Each method hands its arguments unchanged to an
 * F005_ImportDAO from DataAccess and returns its result, so the order of deletes, saves and status
 * updates is left to the caller and the DAO.
 */
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects.Customer;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System.Collections.Generic;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customization;
using System;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class F005_ImportFacade
    {
        /// <summary>
        /// Fetched from DataAccess at construction and shared by all methods of the instance.
        /// </summary>
        DataLayer.DataObjects.GenericDAO.F005_ImportDAO _F005ImportDAO = DataLayer.DataObjects.DataAccess.F005_ImportDAO;

        /// <summary>
        /// Import takes quarter, sectionID, formID in that order, whereas DeleteExistingF005Records
        /// and GetChallanDetailF005 take formID, quarter, sectionID; all are ints, so a mix-up
        /// compiles silently.
        /// </summary>
        public bool Import(List<LORVIBEXDeduction> dedList, bool OverrideDedChallan, int branchID,
            int quarter, int sectionID, int formID)
        {
            return _F005ImportDAO.Import(dedList, OverrideDedChallan, branchID, quarter, sectionID, formID);
        }

        /// <summary>
        /// Returns the DAO's string-keyed dictionary as-is; the list is passed on without copying.
        /// </summary>
        public Dictionary<string, int> GetDeductionSerNo(List<LORVIBEXDeduction> deductions){
            return _F005ImportDAO.GetDeductionSerNo(deductions);
        }

        public string GetBranchCode(int branchID)
        {
            return _F005ImportDAO.GetBranchCode(branchID);
        }
                
        /// <summary>
        /// Overloaded: this version selects by a single branchID plus form, quarter and section,
        /// while the other selects by a branch code string and quarter; the compiler picks by
        /// argument types.
        /// </summary>
        public bool DeleteExistingF005Records(int branchID, int formID, int quarter, int sectionID)
        {
            return _F005ImportDAO.DeleteExistingF005Records(branchID, formID, quarter, sectionID); 
        }

        public bool SaveChallanDetails(List<Challan> challanList)
        {
            return _F005ImportDAO.SaveChallanDetails(challanList);
        }

        public DataTable GetDeductionDetailF005(int branchID, int quarter)
        {
            return _F005ImportDAO.GetDeductionDetailF005(branchID, quarter);
        }

        public DataTable GetChallanDetailF005(int branchID, int formID, int quarter, int sectionID)
        {
            return _F005ImportDAO.GetChallanDetailF005(branchID, formID, quarter, sectionID);
        }

        public DataTable GetExistingDeductees(int branchID, string refNos)
        {
            return _F005ImportDAO.GetExistingDeductees(branchID, refNos);
        }

        /// <summary>
        /// Both tables are handed to the DAO; the facade itself neither reads nor changes them. The
        /// KB, F007 and NoPanUpdate variants have the same shape.
        /// </summary>
        public bool UpdateExistingDeductees(DataTable srcTable, DataTable destTable)
        {
            return _F005ImportDAO.UpdateExistingDeductees(srcTable, destTable);
        }

        public bool UpdateExistingDeducteesKB(DataTable srcTable, DataTable destTable){
            return _F005ImportDAO.UpdateExistingDeducteesKB(srcTable, destTable);
        }

        public DataTable GetDeductionDetailF008(string branchCodes, int month)
        {
            return _F005ImportDAO.GetDeductionDetailF008(branchCodes, month);
        }

        public DataTable GetChallanDetailF008(string branchCodes)
        {
            return _F005ImportDAO.GetChallanDetailF008(branchCodes);
        }

        /// <summary>
        /// Returns the DAO's int list unchanged; no sorting or de-duplication happens here.
        /// </summary>
        public List<int> GetAllMonthsF008Data(int branchID)
        {
            return _F005ImportDAO.GetAllMonthsF008Data(branchID);
        }

        public bool SaveChallanDetailsF008(List<Challan> challanList)
        {
            return _F005ImportDAO.SaveChallanDetailsF008(challanList);
        }

        /// <summary>
        /// month is Int16 here while other month parameters are int, so callers holding an int must
        /// cast it.
        /// </summary>
        public bool SaveDeductionDetailF008(string branchCodes, int userID, Int16 month)
        {
            return _F005ImportDAO.SaveDeductionDetailF008(branchCodes, userID, month);
        }

        public DataTable GetExistingDeducteesF007(string branchCodes, string referenceNos)
        {
            return _F005ImportDAO.GetExistingDeducteesF007(branchCodes, referenceNos);
        }

        public bool UpdateExistingDeducteesF007(DataTable srcTable, DataTable destTable)
        {
            return _F005ImportDAO.UpdateExistingDeducteesF007(srcTable, destTable);
        }

        public bool UpdateExistingDeducteesNoPanUpdate(DataTable srcTable, DataTable destTable)
        {
            return _F005ImportDAO.UpdateExistingDeducteesNoPanUpdate(srcTable, destTable);
        }

        public DataTable GetExistingBranches(int monthID)
        {
            return _F005ImportDAO.GetExistingBranches(monthID);
        }

        /// <summary>
        /// Void methods return no result, so failures can only show up as exceptions from the DAO.
        /// </summary>
        public void UpdateDeducteeMaster(string textToUpdate)
        {
            _F005ImportDAO.UpdateDeducteeMaster(textToUpdate);
        }

        public void UpdatePanReference()
        {
            _F005ImportDAO.UpdatePanReference();
        }
        
        public void UpdateDeducteeMasterSBP(string textToUpdate)
        {
            _F005ImportDAO.UpdateDeducteeMasterSBP(textToUpdate);
        }

        public int SaveImportStatusDetail(ImportStatus ImportStatus)
        {
            return _F005ImportDAO.SaveImportStatusDetail(ImportStatus);
        }

        /// <summary>
        /// Several int arguments in a row; branchID and monthID come first, as in GetImportStatus
        /// and UpdateRecCount.
        /// </summary>
        public int UpdateImportStatusDetail(int branchID, int monthID, bool isValid, int CurStatus, DateTime importedDate)
        {
            return _F005ImportDAO.UpdateImportStatusDetail(branchID, monthID, isValid, CurStatus, importedDate);
        }

        public ImportStatus GetImportStatus(int branchID, int monthID)
        {
            return _F005ImportDAO.GetImportStatus(branchID, monthID);
        }

        public int GetActiveMonthId(int branchID)
        {
            return _F005ImportDAO.GetActiveMonthId(branchID);
        }

        public ImportStatus GetCurImportDetails(int branchID)
        {
            return _F005ImportDAO.GetCurImportDetails(branchID);
        }

        /// <summary>
        /// UpdateCurReq and UpdateCurReqForNew both take only branchID and return the DAO's int
        /// unchanged.
        /// </summary>
        public int UpdateCurReq(int branchID)
        {
            return _F005ImportDAO.UpdateCurReq(branchID);
        }

        public int UpdateCurReqForNew(int branchID)
        {
            return _F005ImportDAO.UpdateCurReqForNew(branchID);
        }

        public int UpdateRecCount(int branchID, int monthID, int recCount)
        {
            return _F005ImportDAO.UpdateRecCount(branchID, monthID, recCount);
        }

        /// <summary>
        /// Overload of GetExistingDeductees that takes branch codes as a string instead of a single
        /// branchID.
        /// </summary>
        public DataTable GetExistingDeductees(string branchCodes, string refNos)
        {
            return _F005ImportDAO.GetExistingDeductees(branchCodes, refNos);
        }

        /// <summary>
        /// isNonTds is forwarded as given; DeleteExistingF013Records has no such flag.
        /// </summary>
        public bool DeleteExistingF010Records(string branchCodes, int month, bool isNonTds)
        {
            return _F005ImportDAO.DeleteExistingF010Records(branchCodes, month, isNonTds);
        }

        public bool DeleteExistingF013Records(string branchCodes, int month)
        {
            return _F005ImportDAO.DeleteExistingF013Records(branchCodes, month);
        }

        /// <summary>
        /// names and pans are single strings, so any list of values must already be joined in the
        /// form the DAO expects.
        /// </summary>
        public DataTable GetExistingDeducteesBasedonNamePan(string branchCodes, string names, string pans)
        {
            return _F005ImportDAO.GetExistingDeducteesBasedonNamePan(branchCodes, names, pans);
        }

        public bool DeleteExistingF005Records(string branchCodes, int quarter)
        {
            return _F005ImportDAO.DeleteExistingF005Records(branchCodes, quarter);
        }

        public bool CheckEntryType(int branchId, int formId, int quarter, int partpaymentId)
        {
            return _F005ImportDAO.CheckEntryType(branchId, formId, quarter, partpaymentId);
        }
    }
}
