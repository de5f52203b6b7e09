#region NameSpaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.TDS.DataLayer.DataObjects;

#endregion

namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// Provides the functionalities related to Branch and Company.
    /// </summary>
    [DataObject(true)]
    public class CompanyFacade
    {
        /// <summary>
        /// The DAO instances come from the shared DataAccess registry when the facade is
        /// constructed, so every facade instance uses whatever object that registry hands out
        /// rather than creating its own.
        /// </summary>
        private CompanyDAO _companyDAO = DataAccess.CompanyDAO;
        private CompanyBranchDAO _companyBranchDAO = DataAccess.CompanyBranchDAO;

        /// <summary>
        /// Gets the details of the company.
        /// </summary>
        /// <returns>Object of Company Object.</returns>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public Company GetCompany()
        {           
            // No parameters are taken, so this returns the single company record held by the data
            // layer.
            return _companyDAO.GetCompanyDetail();
        }

        /// <summary>
        /// Gets details of branch.
        /// </summary>
        /// <param name="branchID">ID of the Branch selected.</param>
        /// <returns>Object of CompanyBranch type.</returns>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public CompanyBranch GetCompanyBranch(int branchID)
        {
            return _companyBranchDAO.GetCompanyBranchDetail(branchID);
        }

        /// <summary>
        /// Give the list of all branches with detailed information.
        /// </summary>
        /// <returns>List of Branches (CompanyBranch Object)</returns>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<CompanyBranch> GetCompanyBranchesDetail()
        {
            return _companyBranchDAO.GetCompanyBranchesDetail();
        }

        /// <summary>
        /// Gets a particular number of records for Paging.
        /// </summary>
        /// <param name="startRow">Starting row number.</param>
        /// <param name="pageSize">Number of rows to be fetched.</param>
        /// <returns>List of Branches (CompanyBranch Object).</returns>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<CompanyBranch> GetCompanyBranchesDetailPaged(int startRow, int pageSize, int branchID, string branchName, string branchCode)
        {
            // startRow and pageSize are passed through unchanged, and the same filter values must
            // also go to GetCompanyBranchesCount so the pager's total matches the rows shown.
            return _companyBranchDAO.GetCompanyBranchesDetailPaged(startRow, pageSize, branchID, branchName, branchCode);            
        }

        /// <summary>
        /// Returns the Count of Branches
        /// </summary>
        /// <returns>Count of Branches.</returns>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetCompanyBranchesCount(int branchID, string branchName, string branchCode)
        {
            // Takes the same three filters as the paged query; if the filter arguments differ, the
            // page count and the rows shown will disagree.
            return _companyBranchDAO.GetCompanyBranchesDetailCount(branchID, branchName, branchCode);
        }

        /// <summary>
        /// Saves a Branch.
        /// </summary>
        /// <param name="companyBranch">Branch object containing Branch details.</param>
        /// <returns>Status returned by the data layer.</returns>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveCompanyBranch(string oldBranchCode, CompanyBranch companyBranch, string finYears)
        {   
            // oldBranchCode is passed alongside the edited branch so the data layer can find the
            // record under its previous code when the code itself is being changed.
            return _companyBranchDAO.SaveCompanyBranch(oldBranchCode, companyBranch, finYears);
        }

        /// <summary>
        /// Deletes a Branch.
        /// </summary>
        /// <param name="companyBranchID">ID of the Branch to be Deleted.</param>
        /// <returns>Status message returned by the data layer.</returns>
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public string DeleteCompanyBranch(int companyBranchID, Audit audit)
        {
            // The audit object goes with the delete, and the caller gets back the data layer's
            // status message rather than a flag, so any display or check must work on that string.
            return _companyBranchDAO.DeleteCompanyBranch(companyBranchID, audit);
        }

        /// <summary>
        /// Loads the list of Branches for a given Character to be used by the Autocomplete Ajax control.
        /// </summary>
        /// <returns>List of Branches.</returns>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<String> GetCompanyBranchesForAutoComplete(int branchID, String prefixText, int recordCount, bool IsIB, int finYear, bool IsSB)
        {
            // All filtering by prefix, record limit, financial year and the IsIB and IsSB flags
            // happens in the data layer; this method only forwards the arguments.
            return _companyBranchDAO.GetCompanyBranchesForAutoComplete(branchID, prefixText, recordCount, IsIB, finYear, IsSB);
        }

        /// <summary>
        /// Save the Companies branches imported through excel sheet
        /// </summary>
        /// <param name="companyBranch"> list of companies branches</param>
        public bool SaveCompaniesBranches(List<CompanyBranch> companyBranch)
        {
            // The whole imported list goes to the data layer in one call, and the only result the
            // caller gets back is a single true or false for the batch.
            return _companyBranchDAO.SaveCompaniesBranches(companyBranch);
        }

        /// <summary>
        /// The two flags choose which set of imported rows is counted; both are passed on
        /// unchanged.
        /// </summary>
        public int GetBranchesCountForImport(bool IsSB, bool IsBranch)
        {
            return _companyBranchDAO.GetBranchesCountForImport(IsSB, IsBranch);
        }
        /// <summary>
        /// save th eImported Data in list to DataBase
        /// </summary>
        public bool SaveUserBranch(List<UserBranch> userBranch, out int branchCounter, out int userCounter)
        {
            // This overload returns how many branches and users were saved through its out
            // parameters; both are assigned by the data layer call.
            return _companyBranchDAO.SaveUserBranch(userBranch, out branchCounter, out userCounter);
        }

        /// <summary>
        /// Save the Data Fetched from importted file in Branch Table 
        /// </summary>
        public bool SaveUserBranch(List<UserBranch> userBranch, bool isBranchList)
        {
            // Overload without counters; isBranchList is forwarded to the data layer to choose how
            // the list is saved.
            return _companyBranchDAO.SaveUserBranch(userBranch, isBranchList);
        }

        /// <summary>
        /// Gets the branchUser login Information
        /// </summary>
        public List<UserBranch> GetUserBranch()
        {
            return _companyBranchDAO.GetUserBranch();
        }

        /// <summary>
        /// saves the list in the Excel User Branch table
        /// </summary>
        public bool SaveExcelUserBranch(List<UserBranch> userbranch)
        {
            // Together with DeletExcelUserBranch, GetErrorList, GetDuplicateBranches and
            // GetWrongEntries this forms the staging-table side of the user-branch import.
            return _companyBranchDAO.SaveExcelUserBranch(userbranch);
        }

        /// <summary>
        /// Deletes the Exel User Branch records
        /// </summary>
        public bool DeletExcelUserBranch()
        {
            // Clears the Excel user-branch rows as a whole; no filter is passed, so it affects
            // every staged record.
            return _companyBranchDAO.DeleteExcelUserBranch();
        }

        /// <summary>
        /// Fetch the List of Error
        /// </summary>
        public List<UserBranch> GetErrorList()
        {
            return _companyBranchDAO.GetErrorList();
        }

        /// <summary>
        /// Gets the information from User branch table for import
        /// </summary>
        public List<UserBranch> GetAllBranchesForImport()
        {
            return _companyBranchDAO.GetAllBranchesForImport();
        }

        /// <summary>
        /// Gets Duplicate Branches
        /// </summary>
        public List<UserBranch> GetDuplicateBranches()
        {
            return _companyBranchDAO.GetDuplicateBranches();
        }

        /// <summary>
        /// Gets Branches having Wrong Entries
        /// </summary>
        public List<UserBranch> GetWrongEntries()
        {
            return _companyBranchDAO.GetWrongEntries();
        }

        /// <summary>
        /// Update the Informationfor BranchID
        /// </summary>
        public bool UpdateCompanyBranchDetail(string oldBranchCode, CompanyBranch companyBranch, string finYears)
        {
            // Same argument set as SaveCompanyBranch, but the result is a true or false flag
            // instead of an integer status.
            return _companyBranchDAO.UpdateCompanyBranchDetail(oldBranchCode, companyBranch, finYears);
        }

        /// <summary>
        /// Returns the child branch list based on parentid branchid passed.
        /// </summary>
        /// <param name="branchID">Parent branch id. If passed as zero would return all the child branches.</param>
        public List<CompanyBranch> GetChildBranches(int branchID)
        {
            // A branchID of zero returns every child branch, as the parameter note states, so do
            // not use zero as a "no branch" value here.
            return _companyBranchDAO.GetChildBranches(branchID);
        }

        /// <summary>
        /// gets the parent branch id from the passed branchid
        /// </summary>
        public int GetParentBranchID(int branchID)
        {
            return _companyBranchDAO.GetParentBranchID(branchID);
        }

        /// <summary>
        /// Checks whether the passed branchid is ZORO branch or not
        /// </summary>
        public bool IsBranchZORO(int branchID)
        {
            return _companyBranchDAO.IsBranchZORO(branchID);
        }

        /// <summary>
        /// Checks whether the passed branchid is a exlude challan branch or not
        /// </summary>
        public bool IsExcludeChallanBranch(int branchID)
        {
            return _companyBranchDAO.IsExcludeChallanBranch(branchID);
        }

        /// <summary>
        /// Looks up a branch ID from its code; F003_ImportFacade also has a GetBranchID method,
        /// which calls its own DAO instead.
        /// </summary>
        public int GetBranchID(string branchCode)
        {
            return _companyBranchDAO.GetBranchID(branchCode);
        }

        public List<CompanyBranch> GetAllBranches()
        {
            return _companyBranchDAO.GetAllBranches();
        }

        /// <summary>
        /// Returns the count of both childs and parent branches.
        /// </summary>
        public int GetParentChildBranchesCount(int branchID)
        {
            return _companyBranchDAO.GetParentChildBranchesCount(branchID);
        }

        /// <summary>
        /// Gets the all branch codes having deductors
        /// </summary>
        public DataTable GetAllBranchCodesHavingDeductors()
        {
            return _companyBranchDAO.GetAllBranchCodesHavingDeductors();
        }

        /// <summary>
        /// This goes to the company DAO, not the branch DAO, even though it returns branch rows.
        /// </summary>
        public DataTable GetBranchesNotLoggedIn()
        {
            return _companyDAO.GetBranchesNotLoggedIn();
        }

        public List<String> GetZOBranchesForAutoComplete(String prefixText, int recordCount)
        {
            return _companyBranchDAO.GetZOBranchesForAutoComplete(prefixText, recordCount);
        }

        public List<CompanyBranch> GetChildBranchesForTransfer(int branchId)
        {
            return _companyBranchDAO.GetChildBranchesForTransfer(branchId);
        }

        /// <summary>
        /// All branch IDs in the list are sent to the data layer in one call, together with the
        /// source and destination branches, and a single flag reports the outcome.
        /// </summary>
        public bool TransferBranch(int srcBranchId, int destBranchId, List<int> branchIds)
        {
            return _companyBranchDAO.TransferBranch(srcBranchId, destBranchId, branchIds);
        }

        /// <summary>
        /// Gets the zone branch id.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <returns>Zone branch id.</returns>
        public int GetZoneBranchID(int branchID, int formID, int quarter, int fileType)
        {
            // The zone branch depends on the form, quarter and file type as well as the branch, so
            // the same branch can resolve differently per return.
            return _companyBranchDAO.GetZoneBranchID(branchID, formID, quarter, fileType);
        }

        /// <summary>
        /// Saves the source traces login information in destinaltion table.
        /// </summary>
        /// <param name="srcTable">Source table containing login info.</param>
        /// <param name="destTable">Destination table where the information to be saved.</param>
        /// <returns>True/False depending on the status</returns>
        public bool SaveTracesDetailsInCompany(DataTable srcTable, DataTable destTable)
        {
            // Both tables are handed to the company DAO; the direction is source to destination,
            // so swapping the arguments reverses the copy.
            return _companyDAO.SaveTracesDetailsInCompany(srcTable, destTable);
        }
        public DataTable GETCOMPANYBRANCHESFORTRACES()
        {
            // Reads branch data from the company DAO for the TRACES login screens.
            return _companyDAO.GETCOMPANYBRANCHESFORTRACES();
        }


        /// <summary>
        /// Function calls the getAllBranchCodes to get the branchCode
        /// </summary>
        public List<GrievanceAddressal> GetAllBranchCodes(int parentID)
        {
            // parentID selects whose branch codes are returned, and each code comes back wrapped
            // in a GrievanceAddressal object rather than as a string.
            return _companyBranchDAO.GetAllBranchCodes(parentID);
        }        
    }
}
