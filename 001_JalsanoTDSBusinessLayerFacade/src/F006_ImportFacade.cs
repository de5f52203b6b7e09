/*
 * Offers lookups of branches, deductees, deductors, serial numbers, PAN maps, states, tax sections
 * and deduction counts, plus write-backs of deductee and parked-amount data. Every call goes
 * through one F006_ImportDAO read from DataAccess when the instance is built. The
 * UpdateExistingDeducteesF006, F007 and F011 methods take a source and a destination DataTable.
 * The class keeps no state beyond the DAO reference, so call order is set only by the caller and
 * the DAO.
 */
using System.Collections.Generic;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class F006_ImportFacade
    {
        /// <summary>
        /// Initialized from DataAccess.F006_ImportDAO on each construction, before any constructor
        /// body; every method below goes through this one reference.
        /// </summary>
        private F006_ImportDAO _F006ImportDAO = DataAccess.F006_ImportDAO;

        public DataTable BranchTable()
        {
            return _F006ImportDAO.BranchTable();
        }

        public DataTable DeducteeTable(string branchCode)
        {
            return _F006ImportDAO.DeducteeTable(branchCode);
        }

        public DataTable SerialNoTable(string branchCode)
        {
            return _F006ImportDAO.SerialNoTable(branchCode);
        }

        public DataTable DeductionSrNoTable(string branchCode, short form, short quarter)
        {
            return _F006ImportDAO.DeductionSrNoTable(branchCode, form, quarter);
        }

        public List<string> BranchDeductorList(string branchCode, short quarter)
        {
            return _F006ImportDAO.BranchDeductorList(branchCode, quarter);
        }

        public List<string> GetExistingDeductionCount(string branchCode, int formID, int quarter)
        {
            // Despite its name, this returns a list of strings from the DAO, not a number. It
            // takes formID and quarter as int, where DeductionSrNoTable takes short.
            return _F006ImportDAO.GetExistingDeductionCount(branchCode, formID, quarter);
        }

        public DataTable GetDeductorStateIDTable(string branchCode, short quarter)
        {
            return _F006ImportDAO.GetDeductorStateIDTable(branchCode, quarter);
        }

        public DataTable GetNonEmployeeMaxPanReference()
        {
            return _F006ImportDAO.GetNonEmployeeMaxPanReference();
        }



        /// <summary>
        /// Get Overseas bank country list
        /// </summary>
        public List<CountryCode> GetAllBankCountryCode()
        {
            return _F006ImportDAO.GetAllBankCountryCode();
        }

        public bool UpdateExistingDeducteesF006(DataTable srcTable, DataTable destTable)
        {
            // The caller's own table references are passed, with no copy, so any change the DAO
            // makes to them is visible to the caller. The F007 and F011 variants below work the
            // same way.
            return _F006ImportDAO.UpdateExistingDeducteesF006(srcTable, destTable);
        }

        public void UpdateDeducteeMaster(string textToUpdate)
        {
            // Returns nothing, so success can't be read from a result; a failure can reach the
            // caller only as an exception. TaxComputationFacade has a method of the same name that
            // goes to a different DAO.
            _F006ImportDAO.UpdateDeducteeMaster(textToUpdate);
        }

        public List<string> GetTANAPPLIEDBranchCodes(string branchCodes, int quarter)
        {
            return _F006ImportDAO.GetTANAPPLIEDBranchCodes(branchCodes, quarter);
        }

        public Dictionary<string, string> GetAllPan()
        {
            // The dictionary comes back as the DAO built it. Indexing it with an absent key throws
            // KeyNotFoundException, so use TryGetValue for lookups that may miss.
            return _F006ImportDAO.GetAllPan();
        }

        public Dictionary<string, string> GetAllPANRefNo()
        {
            return _F006ImportDAO.GetAllPANRefNo();
        }

        public DataTable GetEmployeeIDBasedOnReferenceNo(string branchCodes, string referenceNos, bool isEmployee)
        {
            return _F006ImportDAO.GetEmployeeIDBasedOnReferenceNo(branchCodes, referenceNos, isEmployee);
        }

        public List<State> GetStates()
        {
            // Has the same return type as StateFacade.GetStates but is served by F006_ImportDAO
            // rather than StateDAO.
            return _F006ImportDAO.GetStates();
        }

        public DataTable GetEmployeeMaxPanRef()
        {
            return _F006ImportDAO.GetEmployeeMaxPanRef();
        }

        public List<UserBranch> GetAllBranchesForImport()
        {
            return _F006ImportDAO.GetAllBranchesForImport();
        }

        public bool ImportParkedAmount(List<ParkedAmount> parkedAmounts)
        {
            // The list reference goes to the DAO unchanged, and the bool is the DAO's own result.
            return _F006ImportDAO.ImportParkedAmount(parkedAmounts);
        }

        public DefaultSettings GetDefaultSettings()
        {
            return _F006ImportDAO.GetDefaultSettings();
        }

        public List<TaxSections> GetTaxSections()
        {
            return _F006ImportDAO.GetTaxSections();
        }

        public List<CompanyBranch> GetCompanyBranchesDetail()
        {
            return _F006ImportDAO.GetCompanyBranchesDetail();
        }

        public DataTable GetDeducteeIDBasedonReferenceAndBranch(string branchCodes, string referenceNo, bool isDeductee)
        {
            return _F006ImportDAO.GetDeducteeIDBasedonReferenceAndBranch(branchCodes, referenceNo, isDeductee);
        }

        public DataTable GetDeductionCount(string branchCodes, int quarter, bool ISNonTds)
        {
            // GetOTDDeductionCount below has the same signature but calls a different DAO method,
            // so the two are not interchangeable.
            return _F006ImportDAO.GetDeductionCount(branchCodes, quarter, ISNonTds);
        }

        public DataTable GetExistingDeducteesF011(string branchCodes, string refrenceNos)
        {
            return _F006ImportDAO.GetExistingDeducteesF011(branchCodes, refrenceNos);
        }

        public bool UpdateExistingDeducteesF011(DataTable srcTable, DataTable destTable)
        {
            return _F006ImportDAO.UpdateExistingDeducteesF011(srcTable, destTable);
        }

        public DataTable GetEmployeeSerialNo(string branchcodes)
        {
            return _F006ImportDAO.GetEmployeeSerialNo(branchcodes);
        }

        public DataTable GetTextFilesDeductionSerialNo(string branchCodes, int quarter)
        {
            return _F006ImportDAO.GetTextFilesDeductionSerialNo(branchCodes, quarter);
        }

        public bool UpdateExistingDeducteesF007(DataTable srcTable, DataTable destTable)
        {
            return _F006ImportDAO.UpdateExistingDeducteesF007(srcTable, destTable);
        }

        public DataTable GetExistingDeducteesF007(string branchCodes, string refrenceNos)
        {
            return _F006ImportDAO.GetExistingDeducteesF007(branchCodes, refrenceNos);
        }

        public DataTable GetBranchDeductorsList(string branchCodes)
        {
            return _F006ImportDAO.GetBranchDeductorsList(branchCodes);
        }

        public DataTable GetOTDDeductionCount(string branchCodes, int quarter, bool ISNonTds)
        {
            return _F006ImportDAO.GetOTDDeductionCount(branchCodes, quarter, ISNonTds);
        }
     
    }
}
