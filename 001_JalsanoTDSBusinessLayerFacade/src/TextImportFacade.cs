/*
 * Routes text import, parked-amount, challan and file-generation calls to one TextImportDAO read
 * from DataAccess when the facade is built. Each method forwards its arguments and returns the DAO
 * result, or returns nothing where the DAO call is void. The facade keeps no state beyond that
 * field. A few facade names differ from the DAO methods they call (UpdateTextRecord,
 * GetCountOfErrorText, DeleteTextReocrds), so finding callers takes both names.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class TextImportFacade
    {
        /// <summary>
        /// Has no access modifier, so it is private by C# default. It is assigned once per facade
        /// instance.
        /// </summary>
        TextImportDAO _textimportDAO = DataAccess.TextImportDAO;


        public bool ImportText(int branchID, int month, bool delete194ADeductions, List<NonEmployee> nonEmployees, List<Deduction> deductions)
        {
            // Non-employees and deductions travel together in one call for a branch and month,
            // along with delete194ADeductions. Get194ADeductionsCount takes the same branch and
            // month, so a caller can see how many such deductions exist first.
            return _textimportDAO.ImportText(branchID, month, delete194ADeductions, nonEmployees, deductions);
        }

        public int Get194ADeductionsCount(int branchID, int month)
        {
            return _textimportDAO.Get194ADeductionsCount(branchID, month);
        }

        public bool SaveText(List<BusinessObjects.Customization.VALLARATextDeduction> records, int branchID, int monthID)
        {
            // Saves the list of VALLARATextDeduction records under one branch and month.
            return _textimportDAO.SaveText(records, branchID, monthID);
        }

        public List<BusinessObjects.Customization.VALLARATextDeduction> GetText(int pageIndex, int pageSize, bool? IsCorrect, int branchID, int monthID)
        {
            // IsCorrect is nullable, and null is passed on unchanged; what the DAO selects for
            // null is its own choice. pageIndex and pageSize page the result.
            return _textimportDAO.GetText(pageIndex, pageSize, IsCorrect, monthID, branchID);
        }

        public int GetTextCount(int branchID, bool? IsCorrect, int monthID)
        {
            // Count partner of GetText, taking the same branch, IsCorrect and month without
            // paging.
            return _textimportDAO.GetTextCount(branchID, IsCorrect, monthID);
        }

        public BusinessObjects.Customization.VALLARATextDeduction GetTextOnID(int id, int branchID, int monthID)
        {
            return _textimportDAO.GetTextOnID(id, branchID, monthID);
        }

        public int UpdateTextRecord(int id, string record, bool IsTrue, int branchID, int monthID)
        {
            // Calls the DAO's UpdateRecord, passing the record string and IsTrue together with the
            // branch and month.
            return _textimportDAO.UpdateRecord(id, record, IsTrue, branchID, monthID);
        }

        public int GetCountOfErrorText(int branchID, int monthID)
        {
            // The DAO method is spelled GetCountofErrorText.
            return _textimportDAO.GetCountofErrorText(branchID, monthID);
        }

        public List<BusinessObjects.Customization.VALLARATextDeduction> GetTextOnBranchId(int branchId,int monthID)
        {
            return _textimportDAO.GetTextOnBranchId(branchId, monthID);
        }

        public int DeleteTextReocrds(int branchId,int monthID)
        {
            // Calls the DAO's DeleteTextRecords and returns its int.
            return _textimportDAO.DeleteTextRecords(branchId, monthID);
        }

        public int GetBranchIDforTextImport(string branchCode)
        {
            return _textimportDAO.GetBranchIDforTextImport(branchCode);
        }

        /// <summary>
        /// Three separate import paths (general, CB, VALLARA) take the same list type; the caller
        /// picks the one for its setup.
        /// </summary>
        public bool ImportParkedAmount(List<ParkedAmount> parkedAmounts)
        {
            return _textimportDAO.ImportParkedAmount(parkedAmounts);
        }

        public bool ImportParkedAmountCB(List<ParkedAmount> parkedAmounts)
        {
            return _textimportDAO.ImportParkedAmountCB(parkedAmounts);
        }

        public bool ImportParkedAmountVALLARA(List<ParkedAmount> parkedAmounts)
        {
            return _textimportDAO.ImportParkedAmountVALLARA(parkedAmounts);
        }

        public DataTable GetDifferedAmount(int month, int branchID, int formID,int finYear,int clientId,Boolean ABConcept)
        {
            // ABConcept is declared as Boolean, the same type as bool.
            return _textimportDAO.GetDifferedAmount(month,branchID,formID,finYear, clientId, ABConcept);

        }

        public bool GetTextImportDetail(int month, bool IsParkedAmount)
        {
            return _textimportDAO.GetTextImportDetail(month, IsParkedAmount);
        }

        public bool SaveChallaninSql(int month, int financialYear, bool fromBulkPayment)        
        {
            // fromBulkPayment is forwarded with the month and financial year; the bool result
            // comes from the DAO.
            return _textimportDAO.SaveChallaninSql(month, financialYear, fromBulkPayment);
        }

        public bool SaveChallanForPayment(int month, int financialYear, int value, bool ABConcept, string VendorBranchcode)
        {
            return _textimportDAO.SaveChallanForPayment(month, financialYear, value, ABConcept, VendorBranchcode);
        }

        public int SaveChallaninTemp(int month, int financialYear, int accountType1, int accountType2, int accountType3, int value, bool ABConcept, string VendorBranchcode, string selectedSections26QV)
        {
            // Returns an int, unlike the bool challan saves. The three account types are forwarded
            // in order, with selectedSections26QV last.
            return _textimportDAO.SaveChallaninTemp(month, financialYear, accountType1, accountType2, accountType3, value, ABConcept, VendorBranchcode,selectedSections26QV);
        }

        public int SaveDeletedChallaninTemp(int month)
        {
            return _textimportDAO.SaveDeletedChallaninTemp(month);
        }
        public string GetBranchCodes()
        {
            return _textimportDAO.GetBranchCodes();
        }

        public string GetDeductorBranches()
        {
            return _textimportDAO.GetDeductorBranches();
        }
        public bool SaveChallaninSqlBranchWise(int month, int financialYear, int branchID, string formType)
        {
            return _textimportDAO.SaveChallaninSqlBranchWise(month, financialYear, branchID, formType);
        }

        public void SetOltasStatus(int month, int branchID, int formID, bool oltasStatus, bool ttumStatus, bool isNULL,bool isFromTTUM)
        {
            // Returns nothing, so the caller gets no status back from this call.
            _textimportDAO.SetOltasStatus(month, branchID, formID, oltasStatus, ttumStatus, isNULL, isFromTTUM);
        }
        
        #region Finacle Files generation Related Methods

        public DataTable GetFinacleBranches(int month)
        {
            // Start of the Finacle group; these methods take at most a month or quarter and return
            // DAO data as-is.
            return _textimportDAO.GetFinacleBranches(month);
        }
        public int GetAutoGeneratedChallanCouunt(int month)
        {
           return _textimportDAO.GetAutoGeneratedChallanCouunt(month);

        }

        public DataTable GetAllBranchesNonEmployee()
        {
            return _textimportDAO.GetAllBranchesNonEmployee();
        }

        public DataTable GetAllBranchesPanrefernces()
        {
            return _textimportDAO.GetAllBranchesPanrefernces();
        }

        public DataTable GetAllBranchesSnos()
        {
            return _textimportDAO.GetAllBranchesSnos();
        }
        public DataTable GetAllBranchesDeductionSnos(int quarter)
        {
            return _textimportDAO.GetAllBranchesDeductionSnos(quarter);
        }
        public DataTable GetAllFinacleMonths()
        {
            return _textimportDAO.GetAllFinacleMonths();
        }
        public bool SaveRTFileNo()
        {
            // SaveRTFileNo reports a bool, while UpdateRTFileNo below returns nothing and takes
            // isTTUMGenerated.
            return _textimportDAO.SaveRTFileNo();
        }
        public void UpdateRTFileNo(bool isTTUMGenerated)
        {
            _textimportDAO.UpdateRTFileNo(isTTUMGenerated);
        }
            #endregion

        public bool Import(List<Deductor> deductors, int finYear, int quarter)
        {
            return _textimportDAO.Import(deductors, finYear, quarter);
        }

        public bool ImportGeneral(List<Deductor> deductors, int finYear, int quarter, string deductorName)
        {
            // Same as Import but adds deductorName.
            return _textimportDAO.ImportGeneral(deductors, finYear, quarter, deductorName);
        }
        public List<string> GetTextData(int month)
        {
            return _textimportDAO.GetTextData(month);
        }
        public List<string> GetText26QVSummary(bool IsIB)
        {
            // IsIB is the only input; the strings come back as the DAO builds them.
            return _textimportDAO.GetText26QVSummary(IsIB);
        }
        public void AlterDataBaseLog(bool IsStarted, int finYear)
        {
            // Void; IsStarted and finYear are passed through.
            _textimportDAO.AlterDataBaseLog(IsStarted, finYear);
        }
        public DataTable GetAllBranchesNonEmployee(string branchCodes, bool IsDeductee)
        {
            // Overload of the no-argument GetAllBranchesNonEmployee that adds branchCodes and
            // IsDeductee.
            return _textimportDAO.GetAllBranchesNonEmployee(branchCodes, IsDeductee);
        }

        public DataTable GetParkedAmountDetails(int pageIndex, int pageSize, string monthYear, string branchCode, string formType)
        {
            // Paged DataTable filtered by monthYear, branchCode and formType. GetParkedAmountCount
            // takes the same three filters.
            return _textimportDAO.GetParkedAmountDetails(pageIndex, pageSize, monthYear, branchCode, formType);
        }

        public int GetParkedAmountCount(string monthYear, string branchCode, string formType)
        {
            return _textimportDAO.GetParkedAmountCount(monthYear, branchCode, formType);
        }

        public ParkedAmount GetParkedAmount(int ID)
        {
            return _textimportDAO.GetParkedAmount(ID);
        }

        public bool UpdateParkedAmount(ParkedAmount parkedAmount)
        {
            // Sends the whole ParkedAmount object, as read by GetParkedAmount, back for update.
            return _textimportDAO.UpdateParkedAmount(parkedAmount);
        }

        public DataSet GetDeductionMismatchDetail(int monthID, int finYear, int clientId,bool ABConcept)
        {
            // Returns a DataSet, so the DAO can hand back more than one table.
            return _textimportDAO.GetDeductionMismatchDetail(monthID,finYear,clientId,ABConcept);
        }

        public DataSet GetForm3CDData(int value)
        {
            return _textimportDAO.GetForm3CDData(value);
        }
       
    }
}
