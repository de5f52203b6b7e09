/*
 * Exposes the tax-computation data operations as one-line calls into a TaxComputationDAO obtained
 * from DataAccess when the facade is constructed. These cover salary heads, loans, DTF scales, tax
 * slabs, monthly allowances and salary, HRA and rent, other income, Chapter VIA and 80C entries,
 * perquisites, medical reimbursement, employee transfers and bulk pay-file updates. No method
 * validates, combines or caches. Arguments reach the DAO in the order received, and lists, tables
 * and flags come back as produced. Per-employee calls are keyed by comID with month, branch or
 * finYear in varying combinations, so related save and delete calls need matching keys.
 */
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;
using System.Data;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class TaxComputationFacade
    {
        /// <summary>
        /// The field initializer reads DataAccess.TaxComputationDAO on each construction, before
        /// any constructor body, and this reference then serves every call on the instance.
        /// </summary>
        private TaxComputationDAO _taxComputationDAO = DataAccess.TaxComputationDAO;

        public List<SalaryHeads> GetSalaryHeads(int pageIndex, int pageSize, string salaryHead,
            int earning, double exemptAmountFrom, double exemptAmountTo)
        {
            // pageIndex and pageSize come first. The other four filters match GetSalaryHeadsCount,
            // so both calls need the same values for a page and its total to describe the same
            // set.
            return _taxComputationDAO.GetSalaryHeads(pageIndex, pageSize, salaryHead, earning, exemptAmountFrom, exemptAmountTo);
        }

        public List<SalaryHeads> GetSalaryHeadsforPayFile()
        {
            return _taxComputationDAO.GetSalaryHeadsforPayFile();
        }

        public int GetSalaryHeadsCount(string salaryHead, int earning, double exemptAmountFrom, double exemptAmountTo)
        {
            return _taxComputationDAO.GetSalaryHeadsCount(salaryHead, earning, exemptAmountFrom, exemptAmountTo);
        }

        public bool SaveSalaryHeads(SalaryHeads salaryHeads)
        {
            return _taxComputationDAO.SaveSalaryHeads(salaryHeads);
        }

        public List<SalaryHeads> GetSalaryHead(int salaryHeadID)
        {
            return _taxComputationDAO.GetSalaryHead(salaryHeadID);
        }

        public int DeleteSalaryHead(int salaryHeadID)
        {
            // The DAO's int is passed back without interpretation; callers must know what the DAO
            // means by it.
            return _taxComputationDAO.DeleteSalaryHead(salaryHeadID);
        }

        public int BlockSavingForExemptionAmount(int salaryHeadID)
        {
            return _taxComputationDAO.BlockSavingForExemptionAmount(salaryHeadID);
        }

        public int SaveLoan(LoanNames loan)
        {
            // SaveLoan returns an int, while SaveLoanDetail further down returns a bool; each
            // comes straight from the DAO.
            return _taxComputationDAO.SaveLoan(loan);
        }

        public List<LoanNames> GetAllLoan()
        {
            return _taxComputationDAO.GetAllLoan();
        }

        public LoanNames GetLoan(int ID)
        {
            return _taxComputationDAO.GetLoan(ID);
        }

        public int DeleteLoan(int loanID)
        {
            return _taxComputationDAO.DeleteLoan(loanID);
        }

        public DataTable GetDTFDetails(int scale)
        {
            return _taxComputationDAO.GetDTFDetails(scale);
        }

        public bool SaveDTFDetails(int scale, double amount)
        {
            return _taxComputationDAO.SaveDTFDetails(scale, amount);
        }

        public bool IsDTFUsed(int scale)
        {
            // All four DTF methods key on the same scale integer. IsDTFUsed lets a caller check
            // before DeleteDTFDetails, but this facade does not enforce that order.
            return _taxComputationDAO.IsDTFUsed(scale);
        }

        public bool DeleteDTFDetails(int scale)
        {
            return _taxComputationDAO.DeleteDTFDetails(scale);
        }

        public DataTable GetTaxSlabs(int categoryID, int slabID)
        {
            // Returns a DataTable filtered by both category and slab, whereas GetTaxSlab below
            // returns typed TaxSlab objects for a whole category.
            return _taxComputationDAO.GetTaxSlabs(categoryID, slabID);
        }

        public bool SaveTaxSlab(TaxSlab taxSlab)
        {
            return _taxComputationDAO.SaveTaxSlab(taxSlab);
        }

        public List<TaxSlab> GetTaxSlab(int categoryID)
        {
            return _taxComputationDAO.GetTaxSlab(categoryID);
        }

        public List<int> GetEmpWorkMonths(int comID, int branchID, out bool IsTransferred)
        {
            // IsTransferred is passed straight through as out. C# requires the DAO to assign it
            // before returning normally, so the caller always has a value unless an exception is
            // thrown.
            return _taxComputationDAO.GetEmpWorkMonths(comID, branchID, out IsTransferred);
        }

        public SalaryDetails GetTaxableIncome(int comID, int branchID)
        {
            // Taxable income is keyed by comID and branchID only, with no month or finYear, and
            // the save and delete below use the same pair.
            return _taxComputationDAO.GetTaxableIncome(comID, branchID);
        }

        public bool SaveTaxableIncome(int comID, int branchID, SalaryDetails salaryDetails)
        {
            return _taxComputationDAO.SaveTaxableIncome(comID, branchID, salaryDetails);
        }

        public bool DeleteTaxableIncome(int comID, int branchID)
        {
            return _taxComputationDAO.DeleteTaxableIncome(comID, branchID);
        }

        public List<Allowance> GetSalaryDetails(int month, int comID, int branchID)
        {
            // The order here is month, comID, branchID; GetTaxablePerquisite takes comID, monthID,
            // branchID. Since all are ints, a mismatch compiles without warning.
            return _taxComputationDAO.GetSalaryDetails(month, comID, branchID);
        }

        public List<Allowance> GetAllowances(int month, int comID, int branchID)
        {
            return _taxComputationDAO.GetAllowances(month, comID, branchID);
        }

        public Allowance GetSalaryHeadDetails(int comID, int month, int salaryHeadID)
        {
            // This takes comID before month, while GetAllowance below takes month before comID,
            // although both pass salaryHeadID last.
            return _taxComputationDAO.GetSalaryHeadDetails(comID, month, salaryHeadID);
        }

        public Allowance GetAllowance(int month, int comID, int salaryHeadID)
        {
            return _taxComputationDAO.GetAllowance(month, comID, salaryHeadID);
        }

        public bool DeleteAllowance(int branchID, int month, int comID, int salaryHeadID, int finYear)
        {
            // branchID comes first here, unlike the other allowance calls. All five are ints, so a
            // wrong order compiles and reaches the DAO unnoticed.
            return _taxComputationDAO.DeleteAllowance(branchID, month, comID, salaryHeadID, finYear);
        }

        public bool SaveSalaryDetails(List<Allowance> allowances, int comID, 
            int month, int branchID, bool IsOtherHead, int finYear)
        {
            // The same list instance goes to the DAO, so any change it makes to the items is
            // visible to the caller afterwards.
            return _taxComputationDAO.SaveSalaryDetails(allowances, comID, month, branchID, IsOtherHead, finYear);
        }

        public bool DeleteSalaryDetails(int comID, int month, int branchID, int finYear)
        {
            return _taxComputationDAO.DeleteSalaryDetails(comID, month, branchID, finYear);
        }

        public Allowance GetHRAAmount(int comID, int month, int branchID)
        {
            // Reading the HRA amount needs no finYear, but saving it below does.
            return _taxComputationDAO.GetHRAAmount(comID, month, branchID);
        }

        public bool SaveHRAExemtionAmount(int comID, int month, int branchID,
            Allowance allowance, int finYear)
        {
            return _taxComputationDAO.SaveHRAExemtionAmount(comID, month, branchID, allowance, finYear);
        }

        public Allowance GetRentDetails(int comID, int month)
        {
            // Rent details are keyed by comID and month only, with no branch or finYear, for both
            // the read and the delete.
            return _taxComputationDAO.GetRentDetails(comID, month);
        }

        public bool DeleteRentDetails(int comID, int month)
        {
            return _taxComputationDAO.DeleteRentDetails(comID, month);
        }

        public bool SaveOtherIncome(TaxComputation taxComputation, int comID, int branchID, int finYear)
        {
            return _taxComputationDAO.SaveOtherIncome(taxComputation, comID, branchID, finYear);
        }

        public TaxComputation GetOtherIncome(int comID, int branchID)
        {
            return _taxComputationDAO.GetOtherIncome(comID, branchID);
        }

        public List<OtherIncome> GetOtherIncomeSources(int otherIncomeID, int sourceID)
        {
            // Sources are looked up by otherIncomeID and sourceID, not by comID. The delete below
            // takes sourceID together with comID, branchID and finYear.
            return _taxComputationDAO.GetOtherIncomeSources(otherIncomeID, sourceID);
        }

        public bool DeleteOtherIncomeSources(int sourceID, int comID, int branchID, int finYear)
        {
            return _taxComputationDAO.DeleteOtherIncomeSources(sourceID, comID, branchID, finYear);
        }

        public List<CVIA80C> GetCVIA80C()
        {
            // The parameterless overload has no employee or branch filter; the four-argument
            // overload below narrows by chapterVIAID, C80CID, comID and branchID.
            return _taxComputationDAO.GetCVIA80C();
        }

        public List<CVIA80C> GetCVIA80C(int chapterVIAID, int C80CID, int comID, int branchID)
        {
            return _taxComputationDAO.GetCVIA80C(chapterVIAID, C80CID, comID, branchID);
        }

        public bool DeleteChapterVIA(int comID, bool deleteAll, int finYear)
        {
            // deleteAll is forwarded as given; what it changes in the delete is decided by the
            // DAO.
            return _taxComputationDAO.DeleteChapterVIA(comID, deleteAll, finYear);
        }

        public bool SaveChapterVIA(List<ChapterVIADetails> chapterVIADetails, int comID, int finYear)
        {
            return _taxComputationDAO.SaveChapterVIA(chapterVIADetails, comID, finYear);
        }

        public bool SaveCVIA80(CVIA80C CVIA80C, int chapterVIAID, int comID, int finYear)
        {
            return _taxComputationDAO.SaveCVIA80(CVIA80C, chapterVIAID, comID, finYear);
        }

        public void DeleteCVIA80(int chapterVIAID, int C80CID, int comID, int branchID, int finYear)
        {
            // Returns nothing, so a caller can't learn from this call whether a row was removed;
            // any failure can reach it only as an exception.
            _taxComputationDAO.DeleteCVIA80(chapterVIAID, C80CID, comID, branchID, finYear);
        }

        public List<ChapterVIADetails> GetChapterVIADetails(int comID, int branchID, int finYear)
        {
            return _taxComputationDAO.GetChapterVIADetails(comID, branchID, finYear);
        }

        public int GetGrossTotalIncome(int comID, int branchID)
        {
            return _taxComputationDAO.GetGrossTotalIncome(comID, branchID);
        }

        public List<TaxablePerquisite> GetTaxablePerquisite(int comID, int monthID,int branchID)
        {
            return _taxComputationDAO.GetTaxablePerquisite(comID, monthID, branchID);
        }

        public TaxComputation GetAccomodationDetail(int comID)
        {
            return _taxComputationDAO.GetAccomodationDetail(comID);
        }

        public List<MedicalReimbursement> GetMedicalReimbursementDetail(int comID, int monthID)
        {
            return _taxComputationDAO.GetMedicalReimbursementDetail(comID, monthID);
        }

        public bool SaveMedicalReimbursementDetail(List<MedicalReimbursement> medicalReimbursement,
            int comID, int monthID, int branchID, int finYear)
        {
            // Both list saves here and below need comID, monthID, branchID and finYear. Their
            // matching deletes take no branchID.
            return _taxComputationDAO.SaveMedicalReimbursementDetail(medicalReimbursement, comID, monthID, branchID, finYear);
        }

        public bool SaveAccomodation(TaxComputation taxComputation, int comID, int finYear)
        {
            return _taxComputationDAO.SaveAccomodation(taxComputation, comID, finYear);
        }

        public bool SaveTaxablePrequiste(List<TaxablePerquisite> taxablePrequiste,
            int comID, int monthID, int branchID, int finYear)
        {
            return _taxComputationDAO.SaveTaxablePrequiste(taxablePrequiste, comID, monthID, branchID, finYear);
        }

        public bool DeleteMedicalReimbursementDetail(int comID, int monthID, int finYear)
        {
            return _taxComputationDAO.DeleteMedicalReimbursementDetail(comID, monthID, finYear);
        }

        public bool DeleteTaxablePerquisite(int comID, int monthID, int finYear)
        {
            return _taxComputationDAO.DeleteTaxablePerquisite(comID, monthID, finYear);
        }

        public List<LoanNames> GetLoanDetails(int comID, int loanID, int monthID)
        {
            return _taxComputationDAO.GetLoanDetails(comID, loanID, monthID);
        }

        public bool SaveLoanDetail(int comID, LoanNames loanName, int monthID, int branchID)
        {
            // Saving a loan detail takes branchID, but GetLoanDetails and DeleteLoanDetail key
            // only on comID, loanID and monthID.
            return _taxComputationDAO.SaveLoanDetail(comID, loanName, monthID, branchID);
        }

        public bool DeleteLoanDetail(int comID, int loanID, int monthID)
        {
            return _taxComputationDAO.DeleteLoanDetail(comID, loanID, monthID);
        }

        public bool SaveEmployeeTransfer(int deducteeID, int branchID, int finYear)
        {
            return _taxComputationDAO.SaveEmployeeTransfer(deducteeID, branchID, finYear);
        }

        /// <summary>
        /// referenceNos arrives as one string and is passed unchanged; any splitting into separate
        /// numbers is left to the DAO.
        /// </summary>
        public bool SaveEmployeeLinkToTc(string referenceNos)
        {
            return _taxComputationDAO.SaveEmployeeLinkToTc(referenceNos);
        }

        public DataTable GetAllEmpworkMonths(string branchcodes)
        {
            return _taxComputationDAO.GetAllEmpworkMonths(branchcodes);
        }

        public DataTable GetAllMonthSalaryDetailsforUpdate(string branchcodes,int monthID, string empNos)
        {
            // branchcodes and empNos are single strings passed unchanged, so their format must
            // match what the DAO expects. The same holds for refNos, comIDs and selectedItems
            // below.
            return _taxComputationDAO.GetAllMonthSalaryDetailsforUpdate(branchcodes, monthID, empNos);
        }

        public DataTable GetAllSalDetailsTable(string branchcodes, int monthID, string empNos)
        {
            return _taxComputationDAO.GetAllSalDetailsTable(branchcodes, monthID, empNos);
        }

        public int GetMaxCOMID()
        {
            return _taxComputationDAO.GetMaxCOMID();
        }

        public bool UpdateSalaryDetails(DataTable srcTable, DataTable destTable)
        {
            // The caller's own table references go to the DAO with no copy. Any change the DAO
            // makes is visible to the caller, as with UpdateSection16Details and
            // UpdateExistingDeductees.
            return _taxComputationDAO.UpdateSalaryDetails(srcTable, destTable);
        }

        public bool UpdateFinalSalaryDetail(int monthID)
        {
            // Takes only monthID, with no branch or employee filter, so the rows touched are
            // whatever the DAO selects for that month.
            return _taxComputationDAO.UpdateFinalSalaryDetail(monthID);
        }

        public DataTable GetSection16DetailsTable(string branchcodes, int monthID, string refNos)
        {
            return _taxComputationDAO.GetSection16DetailsTable(branchcodes, monthID, refNos);
        }

        public DataTable GetSec16Details(string branchcodes, int month)
        {
            return _taxComputationDAO.GetSec16Details(branchcodes, month);
        }

        public bool UpdateSection16Details(DataTable srcTable, DataTable destTable)
        {
            return _taxComputationDAO.UpdateSection16Details(srcTable, destTable);
        }

        public DataTable GetExistingSection16Details(string branchcodes, int monthID, string refNos)
        {
            return _taxComputationDAO.GetExistingSection16Details(branchcodes, monthID, refNos);
        }

        public DataTable GetEmployeeTransferData(string refNos)
        {
            return _taxComputationDAO.GetEmployeeTransferData(refNos);
        }

        public DataTable GetComIDData(string refNos)
        {
            return _taxComputationDAO.GetComIDData(refNos);
        }

        public Dictionary<string, int> GetDeductorState(string branchcodes, short quarter)
        {
            // The dictionary comes back as the DAO built it. Indexing with an absent key throws
            // KeyNotFoundException, so use TryGetValue where a key may be missing.
            return _taxComputationDAO.GetDeductorState(branchcodes, quarter);
        }

        public DataTable GetAllEmpCOMID(string refNos)
        {
            return _taxComputationDAO.GetAllEmpCOMID(refNos);
        }

        public DataTable GetEmployeeDetail(string refNos)
        {
            return _taxComputationDAO.GetEmployeeDetail(refNos);
        }

        public DataTable GetExistSalEmpTable(string refNos, string salHeadIDs, int monthID)
        {
            return _taxComputationDAO.GetExistSalEmpTable(refNos, salHeadIDs, monthID);
        }

        public bool UpdateHRAExemptionAmount(string comIDs, int monthID)
        {
            return _taxComputationDAO.UpdateHRAExemptionAmount(comIDs, monthID);
        }

        public bool SetEmployeeTransferFlag(int branchID, string comIDs)
        {
            return _taxComputationDAO.SetEmployeeTransferFlag(branchID, comIDs);
        }

        public bool Update80CDetailsPayFile(int comID, int branchID)
        {
            return _taxComputationDAO.Update80CDetailsPayFile(comID, branchID);
        }

        public bool SaveChapterVIADetailsPayFile(int monthID)
        {
            return _taxComputationDAO.SaveChapterVIADetailsPayFile(monthID);
        }

        public DataTable GetEmployeesforUpdate(string branchCodes, string referenceNos)
        {
            return _taxComputationDAO.GetEmployeesforUpdate(branchCodes, referenceNos);
        }

        public bool UpdateExistingDeductees(DataTable srcTable, DataTable destTable)
        {
            return _taxComputationDAO.UpdateExistingDeductees(srcTable, destTable);
        }

        public bool UpdateSalaryFromPrevEmp(int monthID)
        {
            return _taxComputationDAO.UpdateSalaryFromPrevEmp(monthID);
        }

        public void DeleteExistingSalary(int branchID, int monthID, string refNos)
        {
            // Returns nothing, so callers can't check how many salary rows were removed.
            _taxComputationDAO.DeleteExistingSalary(branchID, monthID, refNos);
        }

        public int IsDataExists(int monthID)
        {
            // The DAO's int is returned as is; it is not turned into a bool here, so callers
            // compare it themselves.
            return _taxComputationDAO.IsDataExists(monthID);
        }

        public void UpdateDeducteeMaster(string textToUpdate)
        {
            // Shares its name with F006_ImportFacade.UpdateDeducteeMaster but goes to
            // TaxComputationDAO, so the two calls are not interchangeable.
            _taxComputationDAO.UpdateDeducteeMaster(textToUpdate);
        }

        public void UpdateExistingSalary(string textToUpdate)
        {
            _taxComputationDAO.UpdateExistingSalary(textToUpdate);
        }

        public bool UpdateAccomodation(string selectedItems)
        {
            return _taxComputationDAO.UpdateAccomodation(selectedItems);
        }

        public bool UpdateSalary(string selectedItems,int finYear)
        {
            return _taxComputationDAO.UpdateSalary(selectedItems, finYear);
        }


        public bool UpdateTaxComputationRequest(int comID)
        {
            // These two methods take a single comID. The All variants below take one combined
            // comIDs string or no filter at all.
            return _taxComputationDAO.UpdateTaxComputationRequest(comID);
        }

        public bool GetTaxComputationRequestStatus(int comID)
        {
            return _taxComputationDAO.GetTaxComputationRequestStatus(comID);
        }

        public DataTable GetTaxComputationRequestStatusAll()
        {
            return _taxComputationDAO.GetTaxComputationRequestStatusAll();
        }

        public void UpdateTaxComputationRequestAll(string comIDs)
        {
            _taxComputationDAO.UpdateTaxComputationRequestAll(comIDs);
        }
    }
}
