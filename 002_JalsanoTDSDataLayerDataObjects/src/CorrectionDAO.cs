/*
 * Declares the abstract data-access contract for correction statements and supplies the row
 * mappers that concrete subclasses reuse to turn DbDataReader rows into business objects. The
 * abstract members cover deductor headers, employees, non-employees, deductions, challans, salary
 * details, acknowledgements, correction summaries and bulk import and export. Most are keyed by
 * branch, form and quarter. A subclass runs its own queries and hands each open reader to the
 * matching helper below. The list builders call reader.Read() in a loop and pass each row to a
 * single-row mapper. The single-row mappers read only the current row and never advance, and no
 * helper here closes or disposes the reader, so the caller owns its lifetime. The column names in
 * the indexers are the contract with those queries: a renamed or missing column fails at runtime
 * when the row is mapped.
 */
#region References

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Jalsano.Framework;
using static Jalsano.Framework.Common;

using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;

#endregion

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Holds no fields or state. Concrete subclasses must implement every abstract member and may
    /// override the virtual mappers. Most list builders call their single-row mapper through a
    /// virtual call, so overriding one mapper changes every list built from it. The private bulk
    /// Form24/26/27 row mappers sit behind non-virtual list builders, and AutoCompleteItem is
    /// private, so a subclass cannot change their output by overriding them.
    /// </summary>
    public abstract class CorrectionDAO
    {
        #region  Methods

        /// <summary>
        /// Takes the batch header, the acknowledgement and the correction details in one call,
        /// together with an isDelete flag, and reports success as a bool. What the flag removes is
        /// decided by the implementation.
        /// </summary>
        public abstract bool SaveFVUFile(eReturnBatchHeader batchHeader, Acknowledgement acknowledgement, CorrectionDetails correctionDetails, bool isDelete);
        /// <summary>
        /// Most members below are keyed by the triple branchID, formID and quarter. Some declare
        /// formID and quarter as Int16 instead of int, so a caller holding int values must cast
        /// them to the narrower type.
        /// </summary>
        public abstract Correction GetCorrectionDetail(int branchID, int formID, int quarter);
        public abstract void DeleteCorrectionRecords(int branchID, int formID, int quarter);
        public abstract bool SaveFVUDeductor(eReturnBatchHeader batchHeader, bool isDelete);
        /// <summary>
        /// allPan, like updateItems, deleteItems, excludedItems, panUpdateItems and eReturnIDs
        /// elsewhere, packs several identifiers into one string. The delimiter and format are set
        /// by the implementing subclass and the queries it runs, not by this class.
        /// </summary>
        public abstract DataTable GetCorrDeductee(int branchID, int formID, int quarter, bool IsNonEmployee, string allPan);
        public abstract DataTable GetCorrNonemployee(int branchID, int formID, int quarter, bool IsNonEmployee, bool IsTrue, string allPan, bool isOBC);
        /// <summary>
        /// GetDeductionDetail and GetRemainingDeductionDetail share the same parameters and return
        /// type, so a caller can swap one for the other. Which rows each returns depends on the
        /// implementation.
        /// </summary>
        public abstract List<Deduction> GetDeductionDetail(int branchID, int formID, int quarter, string allPan);
        public abstract List<Deduction> GetRemainingDeductionDetail(int branchID, int formID, int quarter, string allPan);
        public abstract DataTable GetCorrDeducteeDetail(int branchID, int formID, int quarter, bool IsNonemployee, bool IsTrue, string allPan);
        public abstract List<Challan> GetCorrChallansDetail(int branchID, int formID, int quarter, string eReturnIDs);
        /// <summary>
        /// Returns plain serial numbers as List&lt;int&gt; rather than mapped objects, so no reader
        /// mapper from this class is involved in its result shape.
        /// </summary>
        public abstract List<int> GetCorrNonemployeeSNo(int branchID, int formID, int quarter, bool IsNonEmployee);
        public abstract DataTable GetCorrChallans(int branchID, int formID, int quarter);
        public abstract List<Challan> GetChallansDetail(int branchID, int formID, int quarter);
        public abstract List<Deduction> GetDeductionSerialNo(int branchID, int formID, int quarter);
        public abstract int GetCorrChallanSNo(int branchID, int formID, int quarter);
        public abstract int GetCorrDeductionSNo(int branchID, int formID, int quarter);
        /// <summary>
        /// Receives the date to apply as currentDate instead of reading the clock itself. This lets
        /// callers pass one timestamp to several updates in the same operation.
        /// </summary>
        public abstract void UpdateCorrDeductionDetail(int branchID, int formID, int quarter, DateTime currentDate);
        public abstract bool UpdateAcknowledgementDetails(Acknowledgement acknowledgement, CorrectionDetails correctionDetails);
        /// <summary>
        /// Takes two DataTables, a source and a destination, and reports success as a bool. How
        /// rows are matched between them is left to the implementation.
        /// </summary>
        public abstract bool UpdateCorrDeducteeDetail(DataTable sourceTable, DataTable destTable);
        public abstract List<eReturnBatchHeader> GetCorrDeductorDetails(int branchID, int formID, int quarter);
        public abstract int SaveCorrDeductorDetail(eReturnBatchHeader deductorCorrectionDetail);
        public abstract bool UndoCorrDeductorChanges(int branchID, int formID, int quarter);
        /// <summary>
        /// UpdateTAN and several other members return an int, not a bool. Callers should check the
        /// implementation to learn whether the value is a row count, an identifier or a status
        /// code.
        /// </summary>
        public abstract int UpdateTAN(int branchID, int formID, int quarter, string tan);
        public abstract int GetDeductorChangesCount(int branchID, int formID, int quarter);
        public abstract eReturnBatchHeader GetC1YBatchHeader(int branchID, Int16 formID, Int16 quarter, int financialYear);
        public abstract string GetCategoryCode(int branchID, int qurater);
        public abstract bool GetCorrDeductorStatus(int branchID, int formID, int quarter);
        public abstract string GetCorrDeductorTAN(int branchID, int formID, int quarter);
        public abstract Employee GetCorrEmployeeDetail(int branchID, int formID, int quarter, int deducteeSlNo);
        public abstract int SaveCorrEmployeeDetail(Employee corrEmpDetail);
        /// <summary>
        /// Paged readers take startRow and pageSize and have a Count partner with the same filters,
        /// here GetCorrEmployeesCount. Keep the filters identical between the list and its count,
        /// or page totals will not match the rows returned.
        /// </summary>
        public abstract List<Employee> GetCorrEmployees(int startRow, int pageSize, int branchID, int formID, int quarter);
        public abstract int GetCorrEmployeesCount(int branchID, int formID, int quarter);
        public abstract bool DeleteCorrEmployeeDetail(int branchID, int formID, int quarter, int deducteeSlNo);
        /// <summary>
        /// The name argument filters existing non-employees. GetExistingNonEmployeesCount must be
        /// given the same name, or the paging count will differ from the listed rows.
        /// </summary>
        public abstract List<NonEmployee> GetExistingNonEmployees(int startRow, int pageSize, int branchID, int formID, int quarter, string name);
        public abstract int GetExistingNonEmployeesCount(int branchID, int formID, int quarter, string name);
        /// <summary>
        /// The Updated lists filter by panUpdateItems, a packed string of identifiers. The matching
        /// Count method takes the same string.
        /// </summary>
        public abstract List<NonEmployee> GetUpdatedNonEmployees(int startRow, int pageSize, int branchID, int formID, int quarter, string panUpdateItems);
        public abstract int GetUpdatedNonEmployeesCount(int branchID, int formID, int quarter, string panUpdateItems);

        public abstract List<Employee> GetExistingEmployees(int startRow, int pageSize, int branchID, int formID, int quarter, string name);
        public abstract int GetExistingEmployeesCount(int branchID, int formID, int quarter, string name);
        public abstract int GetUpdatedEmployeesCount(int branchID, int formID, int quarter, string panUpdateItems);
        public abstract List<Employee> GetUpdatedEmployees(int startRow, int pageSize, int branchID, int formID, int quarter, string panUpdateItems);

        /// <summary>
        /// Returns a single NonEmployee for one deducteeSlNo. The protected
        /// GetCorrNonEmployeeDetailFromReader mapper below produces the same type from a row.
        /// </summary>
        public abstract NonEmployee GetCorrNonEmployeDetail(int branchID, int formID, int quarter, int deducteeSlNo);
        public abstract int SaveCorrNonEmployeeDetail(NonEmployee corrNonEmpDetail);
        public abstract List<NonEmployee> GetCorrNonEmployees(int startRow, int pageSize, int branchID, int formID, int quarter);
        public abstract int GetCorrNonEmployeesCount(int branchID, int formID, int quarter);
        public abstract bool DeleteCorrNonEmployeeDetail(int branchID, int formID, int quarter, int deducteeSlNo);
        /// <summary>
        /// Takes the financialYear and a hasDuplicatePan flag alongside the entity.
        /// UpdateEmployeePAN mirrors it for employees with checkDulpicatePan.
        /// </summary>
        public abstract int UpdateNonEmployeePAN(NonEmployee nonEmployee, int financialYear, bool hasDuplicatePan);
        /// <summary>
        /// GetUpdatedNonEmployeeSlNos and GetUpdatedEmployeeSlNos return one string.
        /// GetUpdatedDeductionSlNosList and GetUpdatedCorrEmployeeSlnoList return List&lt;int&gt;,
        /// the shape produced by the int-list builders further down.
        /// </summary>
        public abstract string GetUpdatedNonEmployeeSlNos(int branchID, int formID, int quarter);
        public abstract string GetUpdatedEmployeeSlNos(int branchID, int formID, int quarter);
        public abstract int UpdateEmployeePAN(Employee employee, int financialYear, bool checkDulpicatePan);
        /// <summary>
        /// correctionStatus is passed as int here, while RemoveChallanDetail and
        /// RemoveSalaryCorrUpdatedDetail take Int16. A CorrectionStatus value must be cast to the
        /// width each method declares.
        /// </summary>
        public abstract bool RemoveDeducteePANUpdate(int branchID, int formID, int quarter, int deducteeSlNo, int correctionStatus);
        public abstract NonEmployee GetExcludedNonEmployeeDetail(int branchID, int deducteeSlNo);
        public abstract string GetMaxPanReferenceForCB(int branchID, bool isEmployee);
        /// <summary>
        /// GetExistingDedsCount takes the same filters without paging. showExcludedDedDetails and
        /// challanSerialNo must be passed identically to both methods to keep the counts
        /// consistent.
        /// </summary>
        public abstract List<eReturnDeductee> GetExistingDeductions(int startRow, int pageSize, int branchID, int formID, int quarter, int sectionID, string name, bool showExcludedDedDetails, int challanSerialNo);
        public abstract int GetExistingDedsCount(int branchID, int formID, int quarter, int sectionID, string name, bool showExcludedDedDetails, int challanSerialNo);
        /// <summary>
        /// Shares its whole filter list, in the same order, with GetUpdatedDedsCount, minus
        /// startRow and pageSize. A filter added to one must be added to the other, or the count
        /// and the page contents will disagree.
        /// </summary>
        public abstract List<eReturnDeductee> GetUpdatedDeductionDetails(int startRow, int pageSize, int branchID, int formID, int quarter, string updateItems, string deleteItems, string excludedItems, string unlinkedDedItems, int serialNo, string name, int pan, string sectionID, double amtFrom, double amtTo, DateTime paidDateFrom, DateTime paidDateTo, double taxAmtFrom, double taxAmtTo, DateTime taxDateFrom, DateTime taxDateTo, int nonDedReason);
        public abstract string GetUpdatedDeductionSlNos(int branchID, int formID, int quarter);
        public abstract List<eReturnDeductee> GetUpdatedPanDeducteeSlNos(int branchID, int formID, int quarter);
        public abstract List<eReturnDeductee> GetUpdatedC3DeducteeSlNos(int branchID, int formID, int quarter);
        /// <summary>
        /// This overload returns one eReturnDeductee for a deduction serial number. Another
        /// overload returns List&lt;Deduction&gt; for an allPan filter, and the protected virtual
        /// GetDeductionDetail(DbDataReader) maps a single reader row. The compiler picks among them
        /// by parameter list.
        /// </summary>
        public abstract eReturnDeductee GetDeductionDetail(int branchID, int formID, int quarter, int deductionSlNo);
        public abstract List<eReturnChallan> GetChallanSlNos(int branchID, int formID, int quarter, int sectionID);
        public abstract DataTable GetChallanDetail(int branchID, int formID, int quarter, int sectionID);
        public abstract int SaveCorrDeductionDetail(eReturnDeductee deductionDetail);
        /// <summary>
        /// These overloads of GetCorrNonEmployees and GetCorrEmployees return strings for a prefix
        /// and a maximum count. That is the List&lt;string&gt; shape produced by
        /// GetNonEmployeeCollection and GetEmployeesCollection below.
        /// </summary>
        public abstract List<string> GetCorrNonEmployees(int branchID, int formID, int quarter, string perfixText, int count);
        public abstract List<string> GetCorrEmployees( int branchID, int formID, int quarter, string perfixText, int count);
        public abstract int GetUpdatedDedsCount(int branchID, int formID, int quarter, string updateItems, string deleteItems, string excludedItems, string unlinkeddedItems, int serialNo, string name, int pan, string sectionID, double amtFrom, double amtTo, DateTime paidDateFrom, DateTime paidDateTo, double taxAmtFrom, double taxAmtTo, DateTime taxDateFrom, DateTime taxDateTo, int nonDedReason);
        public abstract int RemoveCorrDeductionDetail(int branchID, int formID, int quarter, int deductionSlNo, int challanSlNo, int correctionStatus);
        /// <summary>
        /// The C-prefixed members for deductions, challans and salary each take a financialYear and
        /// return a list per prefix. The statement members further down take no financialYear.
        /// </summary>
        public abstract List<eReturnDeductee> GetC3DedcuctionDetails(int branchID, Int16 formID, Int16 quarter, int financialYear);
        public abstract List<eReturnDeductee> GetC5DeductionDetails(int branchID, Int16 formID, Int16 quarter, int financialYear);
        public abstract List<eReturnDeductee> GetC9DedcuctionDetails(int branchID, Int16 formID, Int16 quarter, int financialYear);
        /// <summary>
        /// Takes pageIndex where the other paged members take startRow. Callers must pass whichever
        /// the implementation expects, and GetExcludedDeductionDetailsCount takes the same section
        /// and name filters.
        /// </summary>
        public abstract List<Deduction> ShowExcludedDeductionDetails(int pageIndex, int pageSize, int branchID, int formID, int quarter, int sectionID, string name);
        public abstract List<Deduction> ShowUnlinkedDeductionDetails(int branchID, int formID, int quarter);
        public abstract int GetExcludedDeductionDetailsCount(int branchID, int formID, int quarter, int sectionID, string name);
        public abstract eReturnDeductee GetExcludedDeductionDetail(int branchID, int formID, int quarter, int deductionSlNo);
        public abstract eReturnDeductee GetUnlinkedDeductions(int branchID, int formID, int quarter, int deductionSlNo);
        /// <summary>
        /// The bulk update list and its count take both updateItems and deleteItems. The bulk
        /// delete list takes only deleteItems.
        /// </summary>
        public abstract List<eReturnDeductee> GetUpdatedDeductionDetailsBulkUpdate(int startRow, int pageSize, int branchID, int formID, int quarter, string updateItems, string deleteItems);
        public abstract int GetUpdatedDeductionDetailsBulkUpdateCount(int branchID, int formID, int quarter, string updateItems, string deleteItems);
        public abstract List<eReturnDeductee> GetUpdatedDeductionDetailsBulkDelete(int startRow, int pageSize, int branchID, int formID, int quarter, string deleteItems);
        public abstract List<Challan> GetBulkCorrChallanExportDetails(int branchID, int formID, int quarter, string updateItems);
        /// <summary>
        /// CreateAllExistingRecords needs finYear, while CreateAllExistingChallanRecords does not.
        /// Both report success as a bool.
        /// </summary>
        public abstract bool CreateAllExistingRecords(int branchID, int formID, int quarter, int finYear);
        public abstract DataTable GetAllExistingDeductionsinCorr(int startIndex, int pageSize, int branchID, int formID, int quarter);
        public abstract bool CreateExcludeDeductions(int branchID, int formID, int quarter, string deductionSNo);
        public abstract List<eReturnChallan> GetCorrChallanSlNos(int branchID, int formID, int quarter);
        public abstract DataTable GetExistingDedSerNos(int branchID, int formID, int quarter, int sectionID, string name, int SerialNo_From);
        public abstract string GetRTBranchCodeForCorrection(int branchID, int formID, int quarter, int dedeReturnID, int chaeReturnID);
        /// <summary>
        /// bankID and showAll are filters here and must be repeated in GetCorrChallanDetailsCount
        /// for consistent paging.
        /// </summary>
        public abstract List<eReturnChallan> GetCorrChallanDetails(int startRow, int pageSize, int branchID, int formID, int quarter, int sectionID, int bankID, bool showAll);
        public abstract int GetCorrChallanDetailsCount(int branchID, int formID, int quarter, int sectionID, int bankID, bool showAll);
        public abstract List<eReturnChallan> GetUpdatedChallanDetails(int startRow, int pageSize, int branchID, int formID, int quarter, string selectedItems);
        public abstract int GetUpdatedChallanDetailsCount(int branchID, int formID, int quarter, string selectedItems);
        public abstract eReturnChallan GetUpdatedChallanDetail(int branchID, int formID, int quarter, int challanSerialNo);
        public abstract string GetUpdatedChallanSerialNo(int branchID, Int16 formID, Int16 quarter);
        public abstract int SaveChallanDetail(eReturnChallan challan);
        /// <summary>
        /// correctionStatus is Int16 here, while the deduction removal members take int. Cast
        /// CorrectionStatus to the declared width.
        /// </summary>
        public abstract int RemoveChallanDetail(int branchID, Int16 formID, Int16 quarter, int challanSerialNo, Int16 correctionStatus);
        public abstract List<eReturnChallan> GetC2ChallanDetails(int branchID, Int16 formID, Int16 quarter, int financialYear);
        public abstract List<eReturnChallan> GetC3ChallanDetails(int branchID, Int16 formID, Int16 quarter, int financialYear);
        public abstract List<eReturnChallan> GetC5ChallanDetails(int branchID, Int16 formID, Int16 quarter, int financialYear);
        public abstract List<eReturnChallan> GetC9ChallanDetails(int branchID, Int16 formID, Int16 quarter, int financialYear);
        /// <summary>
        /// Answers a yes-or-no question about the branch, form and quarter as a bool, with no
        /// paging or filters.
        /// </summary>
        public abstract bool IsNilReturn(int branchID, int formID, int quarter);
        public abstract DataTable GetAllExistingChallansinCorr(int startIndex, int pageSize, int branchID, int formID, int quarter);
        public abstract bool CreateAllExistingChallanRecords(int branchID, int formID, int quarter);
        public abstract List<string> GetCorrChallanSerialNo(int branchID, int formID, int quarter, int sectionID, string prefixText, int count);
        /// <summary>
        /// Lets a caller ask whether the given pan was already applied to deducteeSNo before it
        /// saves the PAN again.
        /// </summary>
        public abstract bool IsPanAlreadyUpdated(int branchID, int formID, int quarter, int deducteeSNo, string pan);
        /// <summary>
        /// The display-linked readers page by startIndex and pageSize. GetDisplayLinkedChallanCount
        /// and GetDisplayLinkedDeductionCount give their totals with the same filters.
        /// </summary>
        public abstract List<eReturnChallan> GetCorrDisplayLinkedChallanDetails(int startIndex, int pageSize, int branchID, int formID, int quarter, int sectionID);
        public abstract eReturnChallan GetCorrDisplayLinkedChallanDetail(int branchID, int formID, int quarter, int ChallaneReturnID);
        public abstract List<eReturnDeductee> GetCorrDeductionDetail(int startIndex, int pageSize, int branchID, int formID, int quarter, int challanEReturnID);
        public abstract int GetDisplayLinkedChallanCount(int branchID, int formID, int quarter, int sectionID);
        public abstract int GetDisplayLinkedDeductionCount(int branchID, int formID, int quarter, int challanEReturnID);
        public abstract List<string> GetCorrEmployeeAutocompleteForSalary(int branchID, string perfixText, int count);
        /// <summary>
        /// Salary correction readers are keyed by branchID alone, without form or quarter. Only the
        /// list takes finYear, while GetCorrSalaryDetailsCount does not.
        /// </summary>
        public abstract List<eReturnSalaryDetail> GetCorrSalaryDetails(int startRow, int pageSize, int branchID, string name, int finYear, bool showAll);
        public abstract int GetCorrSalaryDetailsCount(int branchID, string name, bool showAll);
        public abstract List<eReturnSalaryDetail> GetUpdatedCorrSalaryDetails(int startRow, int pageSize, int branchID, string updateItems, string deleteItems, string name, string pan);
        public abstract int GetUpdatedCorrSalaryDetailsCount(int branchID, string updateItems, string deleteItems, string name, string pan);
        public abstract eReturnSalaryDetail GetUpdatedCorrSalaryDetail(int branchID, int employeeSerialNo);
        public abstract string GetUpdatedSalarySerialNo(int branchID);
        public abstract bool SaveCorrSalaryDetail(eReturnSalaryDetail salaryDetail);
        public abstract bool RemoveSalaryCorrUpdatedDetail(int branchID, int employeeSerialNo, Int16 correctionStatus);
        public abstract List<eReturnSalaryDetail> GetC4SalaryDetails(int branchID, int financialYear);
        public abstract List<eReturnSalaryDetail> GetC5SalaryDetails(int branchID, int financialYear);
        public abstract bool CreateAllSalaryDetail(int branchID, int finYear);
        /// <summary>
        /// GetC1YStatement returns a single CorrectionSummary, while the other statement members
        /// return lists built the way GetCorrectionSummaryListFromReader builds them.
        /// </summary>
        public abstract CorrectionSummary GetC1YStatement(int branchID, Int16 formID, Int16 quarter);
        public abstract List<CorrectionSummary> GetC2Statement(int branchID, Int16 formID, Int16 quarter);
        public abstract List<CorrectionSummary> GetC3Statement(int branchID, Int16 formID, Int16 quarter);
        public abstract List<CorrectionSummary> GetC9Statement(int branchID, Int16 formID, Int16 quarter);
        public abstract List<CorrectionSummary> GetC4Statement(int branchID);
        public abstract List<CorrectionSummary> GetC5Statement(int branchID, Int16 formID, Int16 quarter);
        /// <summary>
        /// correctionType is a string here. The valid values are fixed by the implementation.
        /// </summary>
        public abstract int GetCorrDeductionValidPanPercentage(int branchID, Int16 formID, Int16 quarter, string correctionType, int financialYear);
        public abstract bool CheckForCorrectionStatements(int branchID, int formID, int quarter);
        public abstract Acknowledgement GetAcknowledgementNoForCorr(int branchID, Int16 formID, Int16 quarter, int financialYear);
        public abstract bool SaveAcknowlegement(Acknowledgement acknowledgement);
        /// <summary>
        /// Reads one revision by reviseNumber. GetReviseAcknowlegementNumber returns every revision
        /// row for the branch, form and quarter as a list.
        /// </summary>
        public abstract AcknowledgementDetails GetAcknowledgementReviseNumber(int branchID, Int16 formID, Int16 quarter, int reviseNumber, int financialYear);
        public abstract List<AcknowledgementDetails> GetReviseAcknowlegementNumber(int branchID, int formID, int quarter);
        public abstract CorrectionDetails GetCorrectionDetails(int branchID, Int16 formID, Int16 quarter);
        /// <summary>
        /// SaveCorrectionDetails returns an int, while UpdateCorrectionDetails returns a bool.
        /// Callers must treat the two results differently.
        /// </summary>
        public abstract int SaveCorrectionDetails(CorrectionDetails correctionDetails);
        public abstract bool UpdateCorrectionDetails(CorrectionDetails correctionDetails);
        public abstract void ClearAndStartAgain(int branchID, Int16 formID, Int16 quarter);
        public abstract List<TaxSections> GetCorrTaxSections(int branchID, Int16 formID, Int16 quarter);
        public abstract int CheckChallanAmount(int branchID, int formID, int quarter);
        public abstract bool UpdateCorrectionRecords(int branchID, int formID, int quarter);
        public abstract DataTable GetForm27ADetails(int branchID, int formID, int quarter);
        public abstract int UpdateForm27ADetail(Form27A form27ADetail);
        public abstract void UpddbSequenceDeductionEreturnId(int branchID, int formID, int quarter);

        public abstract void UpddbRemovingJunkChallans(int branchID, int formID, int quarter);
        public abstract void SetCorrDeductorName(int branchID, int formID, int quarter, string deductorName);
        public abstract List<int> GetUpdatedDeductionSlNosList(int branchID, int formID, int quarter);
        public abstract List<int> GetUpdatedCorrEmployeeSlnoList(int branchID, int formID, int quarter);
        public abstract void SerialNumberResequencingInMaster(int branchID, int formID, int quarter);
        public abstract void CorrUpdateTOTALTDS(int branchID, string defaultPANList);

        /// <summary>
        /// The _Correction export variants take a correctionStatus. GetBulkForm24CorrExportDetails
        /// and ExportForm24 further down take only updateItems.
        /// </summary>
        public abstract List<DeductionForm24> GetBulkCorrExportDetails24_Correction(int branchID, int formID, int quarter, string updateItems, int correctionStatus);
        public abstract List<DeductionForm27> GetBulkCorrExportDetails27_Correction(int branchID, int formID, int quarter, string updateItems, int correctionStatus);
        public abstract ImportExportForm24 ExportForm24_Correction(int branchID, int formID, int quarter, string updateItems, int correctionStatus);
        public abstract ImportExportForm27 ExportForm27_Correction(int branchID, int formID, int quarter, string updateItems, int correctionStatus);

        /// <summary>
        /// Selects a window by startRow and lastRow rather than startRow and pageSize, so the
        /// second argument is an end position, not a length.
        /// </summary>
        public abstract DataTable GetCorrDeductionsDetailsForGrid(int branchID, int formID, int quarter, bool blnUpdate, int startRow, int lastRow);

        public abstract DataTable GetCorrChallanDetailsForLookUp(int branchId, int formId, int quater);
        
        /// <summary>
        /// pancommaseperated and deductionserialnoseperated carry several values in one string, in
        /// the format the implementation parses.
        /// </summary>
        public abstract DataTable GetCorrDeductee_For_Deduction(int branchID, int formID, int quarter, bool IsNonEmployee, bool AllEmployee, string pancommaseperated);
        public abstract DataTable GetDeductioneReturnID(int branchID, int formID, int quarter, int correctionStatus, string deductionserialnoseperated);
        public abstract DataTable GetChallaneReturnID(int branchID, int formID, int quarter, int correctionStatus, string deductionserialnoseperated);
        /// <summary>
        /// Looks up a code from a country name. Whether a missing name raises or returns a sentinel
        /// is decided by the implementation.
        /// </summary>
        public abstract int Get_Country_Code(string Country_Name);


        public abstract DataTable GetCorrDedFor15G15HCertNo(int branchId, int formId, int quarter);


        public abstract DataTable GetCorrNonEmployees_Simple(int branchID, int formID, int quarter, string perfixText, int count);

        public abstract List<DeductionForm24> GetBulkForm24CorrExportDetails(int branchID, int formID, int quarter, string updateItems);
        public abstract ImportExportForm24 ExportForm24(int branchID, int formID, int quarter, string updateItems);

        /// <summary>
        /// shouldLink is passed through with the imported list. The implementation decides what
        /// gets linked when it is true.
        /// </summary>
        public abstract bool CorrImportExcel(ImportExportForm26 importExcelList, bool shouldLink);
        /// <summary>
        /// Returns DeductionForm26 rows, the type that GetBulkCorrExportFromReader builds through
        /// GetBulkCorrFromReader below.
        /// </summary>
        public abstract List<DeductionForm26> GetBulkCorrExportDetails(int branchID, int formID, int quarter, string updateItems, int correctionStatus);

        public abstract ImportExportForm26 ExportForm26(int branchID, int formID, int quarter, string updateItems, int correctionStatus);
        /// <summary>
        /// Salary bulk export and deletion are keyed by branchId and packed serial-number strings,
        /// not by form or quarter.
        /// </summary>
        public abstract DataTable GetSalaryCorrBulkExport(int branchId, string updateItems);
        public abstract bool DeleteExistingCorrsalaryDetail(int branchId, string existingSerialNos);
        public abstract DataTable GetcorrSalaryDetail(int branchId, string ExistingSlNo, string DeducteIds);
        public abstract int GetMaxCorrDeducteeSlno(int branchId);



        /// <summary>
        /// Has the same parameters as GetCorrDeducteeDetail and also returns a DataTable, so
        /// callers can switch between them without other changes.
        /// </summary>
        public abstract DataTable GetNewCorrDeducteeDetail(int branchID, int formID, int quarter, bool IsNonemployee, bool IsTrue, string allPan);
        public abstract DataTable GetExistingCorrEmpDedSerNos(int branchID, int formID, int quarter, int SerialNo_From);
        #endregion

        #region Protected Methods
        /// <summary>
        /// Maps the reader's current row without calling Read, so the caller must already have
        /// advanced onto a row. All seven columns go through the Common ConvertTo helpers rather
        /// than System.Convert.
        /// </summary>
        protected virtual Correction GetCorrectionDetailFromReader(DbDataReader reader)
        {
            Correction correction = new Correction();

            correction.FileCreationDate = ConvertToDateTime(reader["FILECREATIONDATE"]);
            correction.OriginalRRNo = ConvertToString(reader["ORIGINALRRNO"]);
            correction.ReviseRRNo = ConvertToString(reader["REVISERRNO"]);
            correction.TAN = ConvertToString(reader["TAN"]);
            correction.TotalChallanCount = ConvertToInt(reader["TOTALCHALLANCOUNT"]);
            correction.TotalDeductionCount = ConvertToInt(reader["TOTALDEDUCTIONCOUNT"]);
            correction.FiledDate = ConvertToDateTime(reader["FILEDDATE"]);
            return correction;
        }

        /// <summary>
        /// This overload shares its name with the eReturnChallan mapper
        /// GetChallanDetailFromReader(reader, bool). It differs by parameters and return type and
        /// yields List&lt;Challan&gt;. It calls reader.Read() with no null check, so it needs a
        /// non-null reader, and it returns an empty list when there are no rows.
        /// </summary>
        public virtual List<Challan> GetChallanDetailFromReader(DbDataReader reader)
        {
            List<Challan> challanList = new List<Challan>();
            while (reader.Read())
            {
                challanList.Add(GetChallanDetail(reader));
            }
            return challanList;
        }
        public virtual Challan GetChallanDetail(DbDataReader reader)
        {
            // Only TVReceiptNo goes through ConvertToString. Note the mixed-case SectionID column
            // beside upper-case names; the lookup relies on the provider's name matching.
            return new Challan()
            {
                EReturnID = Convert.ToInt32(reader["ERETURNID"]),
                ChallanID = Convert.ToInt32(reader["CHALLANID"]),
                ChallanSerialNo = Convert.ToInt32(reader["SERIALNO"]),
                SectionID = Convert.ToInt32(reader["SectionID"]),
                IncomeTax = Convert.ToDouble(reader["INCOMETAX"]),
                Surcharge = Convert.ToDouble(reader["SURCHARGE"]),
                EducationCess = Convert.ToDouble(reader["EDUCATIONCESS"]),
                Interest = Convert.ToDouble(reader["INTEREST"]),
                Penalty = Convert.ToDouble(reader["PENALTY"]),
                Others = Convert.ToDouble(reader["OTHERS"]),
                TotalChallanAmount = Convert.ToDouble(reader["CHALLANTOTAL"]),
                BankChallanNumber = Convert.ToString(reader["BANKCHALLANNO"]),
                TransferVoucherNumber = Convert.ToString(reader["TRNVOUCHERNO"]),
                ChallanPaidDate = Convert.ToDateTime(reader["CHALLANPAIDDATE"]),
                TVReceiptNo = ConvertToString(reader["TVRECEIPTNUMBER"])
            };

        }

        /// <summary>
        /// Calls reader.Read() without a null check, so the reader must not be null. No rows gives
        /// an empty list. Each row goes through the virtual GetDeductionFromReader.
        /// </summary>
        public virtual List<Deduction> GetDeductionDetailsFromReader(DbDataReader reader)
        {
            List<Deduction> deductionList = new List<Deduction>();
            while (reader.Read())
            {
                deductionList.Add(GetDeductionFromReader(reader));
            }
            return deductionList;
        }
        /// <summary>
        /// Mixes helpers: name, PAN, code and PAN reference use the ConvertTo helpers, while the
        /// IDs, amounts and dates use System.Convert, which throws on DBNull. Rows with a null
        /// amount or date therefore fail here.
        /// </summary>
        public virtual Deduction GetDeductionFromReader(DbDataReader reader)
        {
            return new Deduction()
            {
                DeducteeName = ConvertToString(reader["NAME"]),
                DeducteePAN = ConvertToString(reader["PAN"]),
                DeducteeCode = ConvertToInt(reader["DEDUCTEECODE"]),
                DeducteePANReference = ConvertToString(reader["PANREFERENCE"]),
                EReturnID = Convert.ToInt32(reader["EReturnID"]),
                IncomeTax = Convert.ToDouble(reader["INCOMETAX"]),
                Surcharge = Convert.ToDouble(reader["SURCHARGE"]),
                EducationCess = Convert.ToDouble(reader["EDUCATIONCESS"]),
                TaxDeducted = Convert.ToDouble(reader["TOTALDEDUCTED"]),
                SectionID = Convert.ToInt32(reader["SECTIONID"]),
                PaymentMade = Convert.ToDouble(reader["PAYMENTMADE"]),
                PaymentDate = Convert.ToDateTime(reader["PAYMENTDATE"]),
                DeductionID = Convert.ToInt32(reader["DEDUCTIONID"]),
                DeductionSerialNo = Convert.ToInt32(reader["SERIALNO"]),
                ChallanSrNo= Convert.ToInt32(reader["CHALLANERETURNID"])
            };
        }


        /// <summary>
        /// Same loop shape as GetDeductionDetailsFromReader, but each row goes through the lighter
        /// GetDeductionSerialNo mapper. The reader must be non-null.
        /// </summary>
        public virtual List<Deduction> GetDeductionSerialNoFromReader(DbDataReader reader)
        {
            List<Deduction> deductionList = new List<Deduction>();
            while (reader.Read())
            {
                deductionList.Add(GetDeductionSerialNo(reader));
            }
            return deductionList;
        }
        /// <summary>
        /// Fills nine identifier, amount and date fields only. Deductee name, PAN and challan
        /// fields stay at their defaults, so callers should not read them from these objects.
        /// </summary>
        public virtual Deduction GetDeductionSerialNo(DbDataReader reader)
        {
            return new Deduction()
            {
                DeductionID = Convert.ToInt32(reader["DEDUCTIONID"]),
                DeductionSerialNo = Convert.ToInt32(reader["SERIALNO"]),
                IncomeTax = Convert.ToDouble(reader["INCOMETAX"]),
                Surcharge = Convert.ToDouble(reader["SURCHARGE"]),
                EducationCess = Convert.ToDouble(reader["EDUCATIONCESS"]),
                TaxDeducted = Convert.ToDouble(reader["TOTALDEDUCTED"]),
                SectionID = Convert.ToInt32(reader["SECTIONID"]),
                PaymentMade = Convert.ToDouble(reader["PAYMENTMADE"]),
                PaymentDate = Convert.ToDateTime(reader["PAYMENTDATE"])
            };
        }


        /// <summary>
        /// Returns null when reader is null and an empty list when the reader has no rows. Callers
        /// must tell the two apart before iterating.
        /// </summary>
        protected virtual List<eReturnBatchHeader> GetCorrDeductorCollection(DbDataReader reader)
        {
            List<eReturnBatchHeader> corrDeductorCollection = null;
            if (reader != null)
            {
                corrDeductorCollection = new List<eReturnBatchHeader>();
                while (reader.Read())
                {
                    corrDeductorCollection.Add(GetCorrDeductorDetailFromReader(reader));
                }
            }
            return corrDeductorCollection;
        }
        /// <summary>
        /// Maps one deductor header row, including the nested responsible-person block and the
        /// correction status. It reads more than fifty columns, so the query must return all of
        /// them even when they are empty.
        /// </summary>
        protected virtual eReturnBatchHeader GetCorrDeductorDetailFromReader(DbDataReader reader)
        {
            eReturnBatchHeader deductorDetail = new eReturnBatchHeader();
            // Must run before any RP* column is read. Without it the first ResponsiblePersons
            // assignment below would throw NullReferenceException.
            deductorDetail.ResponsiblePersons = new ResponsiblePerson();

            deductorDetail.BranchID = ConvertToInt(reader["BRANCHID"]);
            // Enum casts in C# do not validate. An integer with no matching FormType or Quarter
            // member is kept as that raw numeric value.
            deductorDetail.FormNumber = (FormType)ConvertToInt(reader["FORMID"]);
            deductorDetail.Quarter = (Quarter)ConvertToInt(reader["QUARTER"]);

            deductorDetail.DeductorID = ConvertToInt(reader["DEDUCTORID"]);
            deductorDetail.DeductorName = ConvertToString(reader["DEDUCTORNAME"]);
            deductorDetail.Address1 = ConvertToString(reader["ADDRESS1"]);
            deductorDetail.Address2 = ConvertToString(reader["ADDRESS2"]);
            deductorDetail.Address3 = ConvertToString(reader["ADDRESS3"]);
            deductorDetail.Address4 = ConvertToString(reader["ADDRESS4"]);
            deductorDetail.Address5 = ConvertToString(reader["ADDRESS5"]);
            deductorDetail.PinCode = ConvertToString(reader["PINCODE"]);
            deductorDetail.StateID = ConvertToInt(reader["STATEID"]);
            // Address-change flags come through ConvertToBoolean, so the column type must be one
            // that helper accepts.
            deductorDetail.AddressChange = ConvertToBoolean(reader["ISADDRCHANGED"]);
            deductorDetail.STDCode = ConvertToString(reader["STDCODE"]);
            deductorDetail.PhoneNumber = ConvertToString(reader["PHONENO"]);
            deductorDetail.EmailAddress = ConvertToString(reader["EMAILADDRESS"]);
            deductorDetail.PAN = ConvertToString(reader["PAN"]);
            deductorDetail.TAN = ConvertToString(reader["TAN"]);
            deductorDetail.FinancialYear = ConvertToInt(reader["FINANCIALYEAR"]);
            deductorDetail.StatusID = ConvertToInt(reader["STATUSID"]);
            deductorDetail.DeductorTypeID = ConvertToInt(reader["DEDUCTORTYPEID"]);
            deductorDetail.CategoryCode = ConvertToString(reader["CATEGORYCODE"]);
            deductorDetail.LastDeductorTypeID = ConvertToInt(reader["LASTDEDUCTORTYPEID"]);
            deductorDetail.GovtAddStateID = ConvertToInt(reader["GOVTADDSTATEID"]);
            deductorDetail.GovtAddPAOCode = ConvertToString(reader["GOVTADDPAOCODE"]);
            deductorDetail.GovtAddPAORegnNo = ConvertToString(reader["GOVTADDPAOREGNNO"]);
            deductorDetail.GovtAddDDOCode = ConvertToString(reader["GOVTADDDDOCODE"]);
            deductorDetail.GovtAddDDORegnNo = ConvertToString(reader["GOVTADDDDOREGNNO"]);
            deductorDetail.GovtAddMinistry = ConvertToInt(reader["GOVTADDMINISTRY"]);
            deductorDetail.GovtAddOtherName = ConvertToString(reader["GOVTADDOTHERNAME"]);
            deductorDetail.GSTIN = ConvertToString(reader["GSTIN"]);

            deductorDetail.ResponsiblePersons.PersonName = ConvertToString(reader["RPNAME"]);
            deductorDetail.ResponsiblePersons.Designation = ConvertToString(reader["RPDESIGNATION"]);
            deductorDetail.ResponsiblePersons.Address1 = ConvertToString(reader["RPADDRESS1"]);
            deductorDetail.ResponsiblePersons.Address2 = ConvertToString(reader["RPADDRESS2"]);
            deductorDetail.ResponsiblePersons.Address3 = ConvertToString(reader["RPADDRESS3"]);
            deductorDetail.ResponsiblePersons.Address4 = ConvertToString(reader["RPADDRESS4"]);
            deductorDetail.ResponsiblePersons.Address5 = ConvertToString(reader["RPADDRESS5"]);
            deductorDetail.ResponsiblePersons.StateID = ConvertToInt(reader["RPSTATEID"]);
            deductorDetail.ResponsiblePersons.PinCode = ConvertToString(reader["RPPINCODE"]);
            deductorDetail.ResponsiblePersons.AddressChange = ConvertToBoolean(reader["RPISADDRCHANGED"]);
            deductorDetail.ResponsiblePersons.STDCode = ConvertToString(reader["RPSTDCODE"]);
            deductorDetail.ResponsiblePersons.PhoneNumber = ConvertToString(reader["RPPHONENO"]);
            deductorDetail.ResponsiblePersons.MobileNumber = ConvertToString(reader["RPMOBILENO"]);
            deductorDetail.ResponsiblePersons.EmailAddress = ConvertToString(reader["RPEMAILADDRESS"]);
            // Like the other enum casts here, an unknown status integer becomes an unnamed
            // CorrectionStatus value rather than an error.
            deductorDetail.CorrectionStatus = (CorrectionStatus)ConvertToInt(reader["CORRECTIONSTATUS"]);
            deductorDetail.DeductorBranch = ConvertToString(reader["BRANCHNAME"]);
            // Filler2 carries the TANREGISTRATION column, so code reading Filler2 on a deductor
            // header gets that value.
            deductorDetail.Filler2 = ConvertToString(reader["TANREGISTRATION"]);
            deductorDetail.GovtAddAIN = ConvertToString(reader["GOVTADDAIN"]);
            deductorDetail.AlternateSTDCode = ConvertToString(reader["ALTERNATESTD"]);
            deductorDetail.AlternatePhoneNumber = ConvertToString(reader["ALTERNATEPHONE"]);
            deductorDetail.AlternateEmailAddress = ConvertToString(reader["ALTERNATEEMAIL"]);
            deductorDetail.ResponsiblePersons.AlternateSTDCode = ConvertToString(reader["RPALTERNATESTD"]);
            deductorDetail.ResponsiblePersons.AlternatePhoneNumber = ConvertToString(reader["RPALTERNATEPHONE"]);
            deductorDetail.ResponsiblePersons.AlternateEmailAddress = ConvertToString(reader["RPALTERNATEEMAIL"]);

            return deductorDetail;
        }
        /// <summary>
        /// Returns null for a null reader and an empty list for an empty one. Each row goes through
        /// the virtual GetCorrEmployeeDetailFromReader.
        /// </summary>
        protected virtual List<Employee> GetCorrEmployeeCollection(DbDataReader reader)
        {
            List<Employee> corrEmployeeCollection = null;
            if (reader != null)
            {
                corrEmployeeCollection = new List<Employee>();
                while (reader.Read())
                {
                    corrEmployeeCollection.Add(GetCorrEmployeeDetailFromReader(reader));
                }
            }
            return corrEmployeeCollection;
        }
        /// <summary>
        /// Text columns use Convert.ToString, which yields an empty string for DBNull. Integer and
        /// date columns use the ConvertTo helpers. Gender, Salutation, FormType and Quarter are
        /// unchecked enum casts.
        /// </summary>
        protected virtual Employee GetCorrEmployeeDetailFromReader(DbDataReader reader)
        {
            Employee employeeDetail = new Employee();

            employeeDetail.BranchID = ConvertToInt(reader["BRANCHID"]);
            employeeDetail.FormType = (FormType)ConvertToInt(reader["FORMID"]);
            employeeDetail.Quarter = (Quarter)ConvertToInt(reader["QUARTER"]);
            employeeDetail.SerialNumber = ConvertToInt(reader["DEDUCTEESERIALNO"]);
            employeeDetail.Salutation = (Salutation)ConvertToInt(reader["SALUTATION"]);
            employeeDetail.DeducteeName = Convert.ToString(reader["NAME"]);
            employeeDetail.Gender = (Gender)ConvertToInt(reader["GENDER"]);
            employeeDetail.Address1 = Convert.ToString(reader["ADDRESS1"]);
            employeeDetail.Address2 = Convert.ToString(reader["ADDRESS2"]);
            employeeDetail.Address3 = Convert.ToString(reader["ADDRESS3"]);
            employeeDetail.Address4 = Convert.ToString(reader["ADDRESS4"]);
            employeeDetail.Address5 = Convert.ToString(reader["ADDRESS5"]);
            employeeDetail.StateID = ConvertToInt(reader["STATEID"]);
            employeeDetail.StateName = Convert.ToString(reader["STATENAME"]);
            employeeDetail.PinCode = Convert.ToString(reader["PINCODE"]);            
            // Convert.ToInt16 throws InvalidCastException on DBNull and OverflowException outside
            // -32768 to 32767, so ISSENIORCITIZEN must be a small non-null number.
            employeeDetail.SeniorCitizen = Convert.ToInt16(reader["ISSENIORCITIZEN"]);
            employeeDetail.Designation = Convert.ToString(reader["DESIGNATION"]);
            employeeDetail.EmploymentFrom = ConvertToDateTime(reader["EMPLOYMENTFROM"]);
            employeeDetail.EmploymentTo = ConvertToDateTime(reader["EMPLOYMENTTO"]);
            employeeDetail.PhoneNumber = Convert.ToString(reader["PHONENO"]);
            employeeDetail.EmailAddress = Convert.ToString(reader["EMAILADDRESS"]);
            employeeDetail.PAN = Convert.ToString(reader["PAN"]);
            employeeDetail.PANReference = Convert.ToString(reader["PANREFERENCE"]);
            employeeDetail.LastPAN = Convert.ToString(reader["LASTPAN"]);
            // UpdateIndicator and CorrectionStatus are the last two columns read. Both are
            // required in any employee correction query mapped here.
            employeeDetail.UpdateIndicator = ConvertToInt(reader["UPDATEINDICATOR"]);
            employeeDetail.CorrectionStatus = (CorrectionStatus)ConvertToInt(reader["CORRECTIONSTATUS"]);

            return employeeDetail;
        }

        /// <summary>
        /// Same null-versus-empty rule as the employee builder: a null reader gives null, and no
        /// rows gives an empty list.
        /// </summary>
        protected virtual List<NonEmployee> GetCorrNonEmployeeCollection(DbDataReader reader)
        {
            List<NonEmployee> corrEmployeeCollection = null;
            if (reader != null)
            {
                corrEmployeeCollection = new List<NonEmployee>();
                while (reader.Read())
                {
                    corrEmployeeCollection.Add(GetCorrNonEmployeeDetailFromReader(reader));
                }
            }
            return corrEmployeeCollection;
        }
        /// <summary>
        /// Differs from the employee mapper in its columns: no gender, senior-citizen, designation
        /// or employment dates, plus ISAPPLICABLE26, ISAPPLICABLE27, CODE and ISTRANSPORTER. An
        /// employee query cannot be fed through it.
        /// </summary>
        protected virtual NonEmployee GetCorrNonEmployeeDetailFromReader(DbDataReader reader)
        {
            NonEmployee nonEmployeeDetail = new NonEmployee();

            nonEmployeeDetail.BranchID = ConvertToInt(reader["BRANCHID"]);
            nonEmployeeDetail.FormType = (FormType)ConvertToInt(reader["FORMID"]);
            nonEmployeeDetail.Quarter = (Quarter)ConvertToInt(reader["QUARTER"]);
            nonEmployeeDetail.SerialNumber = ConvertToInt(reader["DEDUCTEESERIALNO"]);
            nonEmployeeDetail.Salutation = (Salutation)ConvertToInt(reader["SALUTATION"]);
            nonEmployeeDetail.DeducteeName = Convert.ToString(reader["NAME"]);
            nonEmployeeDetail.Address1 = Convert.ToString(reader["ADDRESS1"]);
            nonEmployeeDetail.Address2 = Convert.ToString(reader["ADDRESS2"]);
            nonEmployeeDetail.Address3 = Convert.ToString(reader["ADDRESS3"]);
            nonEmployeeDetail.Address4 = Convert.ToString(reader["ADDRESS4"]);
            nonEmployeeDetail.Address5 = Convert.ToString(reader["ADDRESS5"]);
            nonEmployeeDetail.StateID = ConvertToInt(reader["STATEID"]);
            nonEmployeeDetail.StateName = Convert.ToString(reader["STATENAME"]);
            nonEmployeeDetail.PinCode = Convert.ToString(reader["PINCODE"]);
            // The applicability flags and ISTRANSPORTER go through ConvertToBoolean, while the
            // text columns use Convert.ToString.
            nonEmployeeDetail.IsApplicable26 = ConvertToBoolean(reader["ISAPPLICABLE26"]);
            nonEmployeeDetail.IsApplicable27 = ConvertToBoolean(reader["ISAPPLICABLE27"]);
            nonEmployeeDetail.PhoneNumber = Convert.ToString(reader["PHONENO"]);
            nonEmployeeDetail.EmailAddress = Convert.ToString(reader["EMAILADDRESS"]);
            nonEmployeeDetail.PAN = Convert.ToString(reader["PAN"]);
            nonEmployeeDetail.PANReference = Convert.ToString(reader["PANREFERENCE"]);
            nonEmployeeDetail.LastPAN = Convert.ToString(reader["PAN"]);
            nonEmployeeDetail.DeducteeCode = ConvertToInt(reader["CODE"]);
            nonEmployeeDetail.IsTransporter = ConvertToBoolean(reader["ISTRANSPORTER"]);
            nonEmployeeDetail.CorrectionStatus = (CorrectionStatus)ConvertToInt(reader["CORRECTIONSTATUS"]);
            return nonEmployeeDetail;
        }

        /// <summary>
        /// Expects a different result shape from GetCorrNonEmployeeDetailFromReader, with
        /// mixed-case aliases such as DeducteeName and Pan instead of NAME and PAN. The
        /// ReferencrNumber alias must match the query exactly as spelled. It sets DeducteeID and
        /// NonEmployeeID, but not CorrectionStatus or LastPAN.
        /// </summary>
        protected virtual NonEmployee GetExcludedNonEmployeeDetailFromReader(DbDataReader reader)
        {
            NonEmployee nonEmployeeDetail = new NonEmployee();

            nonEmployeeDetail.DeducteeID = ConvertToInt(reader["DEDUCTEEID"]);
            nonEmployeeDetail.NonEmployeeID = ConvertToInt(reader["NonEmployeeID"]);
            nonEmployeeDetail.BranchID = ConvertToInt(reader["BranchID"]);
            nonEmployeeDetail.Salutation = (Salutation)ConvertToInt(reader["Salutation"]);
            nonEmployeeDetail.DeducteeName = ConvertToString(reader["DeducteeName"]);
            nonEmployeeDetail.PAN = ConvertToString(reader["Pan"]);
            nonEmployeeDetail.PANReference = ConvertToString(reader["PanReference"]);
            nonEmployeeDetail.Address1 = ConvertToString(reader["Address1"]);
            nonEmployeeDetail.Address2 = ConvertToString(reader["Address2"]);
            nonEmployeeDetail.Address3 = ConvertToString(reader["Address3"]);
            nonEmployeeDetail.Address4 = ConvertToString(reader["Address4"]);
            nonEmployeeDetail.Address5 = ConvertToString(reader["Address5"]);
            nonEmployeeDetail.StateID = ConvertToInt(reader["StateID"]);
            // PinCode is read with Convert.ToString rather than ConvertToString like the
            // neighbouring columns, so DBNull becomes an empty string.
            nonEmployeeDetail.PinCode = Convert.ToString(reader["PinCode"]);
            nonEmployeeDetail.ReferenceNumber = ConvertToString(reader["ReferencrNumber"]);
            nonEmployeeDetail.PhoneNumber = ConvertToString(reader["PhoneNumber"]);
            nonEmployeeDetail.EmailAddress = ConvertToString(reader["EmailAddress"]);
            nonEmployeeDetail.DeducteeCode = ConvertToInt(reader["DeducteeCode"]);
            nonEmployeeDetail.IsApplicable26 = ConvertToBoolean(reader["IsApplicable26"]);
            nonEmployeeDetail.IsApplicable27 = ConvertToBoolean(reader["IsApplicable27"]);
            nonEmployeeDetail.StateName = ConvertToString(reader["StateName"]);
            nonEmployeeDetail.SerialNumber = ConvertToInt(reader["SerialNumber"]);
            nonEmployeeDetail.IsTransporter = ConvertToBoolean(reader["IsTransporter"]);
            return nonEmployeeDetail;
        }

        /// <summary>
        /// Unlike most builders here, it returns an empty list even when reader is null, so its
        /// result can be iterated without a null check.
        /// </summary>
        protected virtual List<Deduction> GetDeductionsCollection(DbDataReader reader)
        {
            List<Deduction> deductionsCollection = new List<Deduction>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    deductionsCollection.Add(GetDeductionDetailFromReader(reader));
                }
            }
            return deductionsCollection;
        }

        /// <summary>
        /// Same empty-list-on-null rule as GetDeductionsCollection. Each row goes through
        /// GetUnlinkDeductionDetailFromReader, which reads no challan serial column.
        /// </summary>
        protected virtual List<Deduction> GetUnlinkDeductionsCollection(DbDataReader reader)
        {
            List<Deduction> deductionsCollection = new List<Deduction>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    deductionsCollection.Add(GetUnlinkDeductionDetailFromReader(reader));
                }
            }
            return deductionsCollection;
        }
        /// <summary>
        /// Expects DEDSERIALNO, not the SERIALNO column used by GetDeductionFromReader. It also
        /// needs CHALLANSLNO for ChallanSerialNo, so the linked and unlinked queries must alias
        /// these columns differently.
        /// </summary>
        protected virtual Deduction GetDeductionDetailFromReader(DbDataReader reader)
        {
            // FORMID is read through ConvertToShort before the enum cast, while QUARTER uses
            // ConvertToInt. Amounts and rates go through Common.ConvertToDouble. NonEmployeeCode
            // is filled from DEDUCTEECODE.
            return new Deduction()
            {
                BranchId = Common.ConvertToInt(reader["BRANCHID"]),
                FormType = (FormType)Common.ConvertToShort(reader["FORMID"]),
                Quarter = (Quarter)Common.ConvertToInt(reader["QUARTER"]),
                DeductionSerialNo = ConvertToInt(reader["DEDSERIALNO"]),
                DeductionID = ConvertToInt(reader["DEDUCTIONID"]),
                DeducteeID = ConvertToInt(reader["DEDUCTEEID"]),
                DeducteeName = Convert.ToString(reader["NAME"]),
                EReturnID = ConvertToInt(reader["ERETURNID"]),
                Mode = ConvertToString(reader["MODE"]),
                NonEmployeeCode = ConvertToInt(reader["DEDUCTEECODE"]),
                DeducteePAN = ConvertToString(reader["PAN"]),
                DeducteePANReference = ConvertToString(reader["PANREFERENCE"]),
                IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]),
                Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]),
                EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]),
                TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]),
                PaymentMade = Common.ConvertToDouble(reader["PAYMENTMADE"]),
                PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]),
                DeductedDate = Common.ConvertToDateTime(reader["DEDUCTEDDATE"]),
                SectionID = ConvertToInt(reader["SECTIONID"]),
                SectionName = Convert.ToString(reader["SECTIONNAME"]),
                IncomeTaxRate = Common.ConvertToDouble(reader["INCOMETAXRATE"]),
                SurchargeRate = Common.ConvertToDouble(reader["SURCHARGERATE"]),
                EducationCessRate = Common.ConvertToDouble(reader["EDUCATIONCESSRATE"]),
                TaxDeductedRate = Common.ConvertToDouble(reader["TAXRATE"]),
                IsTaxInfoEditable = ConvertToBoolean(reader["ISTAXINFOEDITABLE"]),
                NonDeductionReason = ConvertToInt(reader["NONDEDREASON"]),
                BookEntry = ConvertToBoolean(reader["ISBOOKENTRY"]),
                GrossingUp = ConvertToBoolean(reader["ISGROSSINGUP"]),
                UTN = ConvertToString(reader["UTN"]),
                IsPANValidatedByITD = ConvertToBoolean(reader["ISPANVALIDBYITD"]),
                ChallanSerialNo=ConvertToInt(reader["CHALLANSLNO"])
            };
        }
        /// <summary>
        /// Same column set as GetDeductionDetailFromReader minus CHALLANSLNO, so ChallanSerialNo
        /// stays at its default. Queries for deductions with no challan can omit that column.
        /// </summary>
        protected virtual Deduction GetUnlinkDeductionDetailFromReader(DbDataReader reader)
        {
            return new Deduction()
            {
                BranchId = Common.ConvertToInt(reader["BRANCHID"]),
                FormType = (FormType)Common.ConvertToShort(reader["FORMID"]),
                Quarter = (Quarter)Common.ConvertToInt(reader["QUARTER"]),
                DeductionSerialNo = ConvertToInt(reader["DEDSERIALNO"]),
                DeductionID = ConvertToInt(reader["DEDUCTIONID"]),
                DeducteeID = ConvertToInt(reader["DEDUCTEEID"]),
                DeducteeName = Convert.ToString(reader["NAME"]),
                EReturnID = ConvertToInt(reader["ERETURNID"]),
                Mode = ConvertToString(reader["MODE"]),
                NonEmployeeCode = ConvertToInt(reader["DEDUCTEECODE"]),
                DeducteePAN = ConvertToString(reader["PAN"]),
                DeducteePANReference = ConvertToString(reader["PANREFERENCE"]),
                IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]),
                Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]),
                EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]),
                TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]),
                PaymentMade = Common.ConvertToDouble(reader["PAYMENTMADE"]),
                PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]),
                DeductedDate = Common.ConvertToDateTime(reader["DEDUCTEDDATE"]),
                SectionID = ConvertToInt(reader["SECTIONID"]),
                SectionName = Convert.ToString(reader["SECTIONNAME"]),
                IncomeTaxRate = Common.ConvertToDouble(reader["INCOMETAXRATE"]),
                SurchargeRate = Common.ConvertToDouble(reader["SURCHARGERATE"]),
                EducationCessRate = Common.ConvertToDouble(reader["EDUCATIONCESSRATE"]),
                TaxDeductedRate = Common.ConvertToDouble(reader["TAXRATE"]),
                IsTaxInfoEditable = ConvertToBoolean(reader["ISTAXINFOEDITABLE"]),
                NonDeductionReason = ConvertToInt(reader["NONDEDREASON"]),
                BookEntry = ConvertToBoolean(reader["ISBOOKENTRY"]),
                GrossingUp = ConvertToBoolean(reader["ISGROSSINGUP"]),
                UTN = ConvertToString(reader["UTN"]),
                IsPANValidatedByITD = ConvertToBoolean(reader["ISPANVALIDBYITD"])
            };
        }
        /// <summary>
        /// Null reader gives null and no rows gives an empty list. Each row goes through the
        /// reader-based GetDeductionDetail overload, not the abstract int-keyed ones.
        /// </summary>
        protected virtual List<eReturnDeductee> GetDeductionCollection(DbDataReader reader)
        {
            List<eReturnDeductee> deductionCollection = null;
            if (reader != null)
            {
                deductionCollection = new List<eReturnDeductee>();
                while (reader.Read())
                {
                    deductionCollection.Add(GetDeductionDetail(reader));
                }
            }
            return deductionCollection;
        }

        /// <summary>
        /// Not virtual and reads mixed-case aliases such as ChallanID and ModeOfPayment. Quarter,
        /// FormType, IsUpdateChallan and ModeOfPayment use Convert.ToInt16, which throws on DBNull
        /// or on values outside the Int16 range.
        /// </summary>
        protected Challan GetBulkCorrChallanFromReader(DbDataReader reader)
        {
            #region Bulk Correction

            Challan challan = new Challan();

            challan.ChallanID = ConvertToInt(reader["ChallanID"]);
            challan.BranchID = ConvertToInt(reader["BranchID"]);
            challan.Quarter = (Quarter)Convert.ToInt16(reader["Quarter"]);
            challan.FormType = (FormType)Convert.ToInt16(reader["FormType"]);
            challan.LinkDeductionCount = ConvertToInt(reader["LinkDeductionCount"]);
            challan.IsNillChallan = Convert.ToString(reader["IsNillChallan"]);
            challan.IsUpdateChallan = Convert.ToInt16(reader["IsUpdateChallan"]);
            // ModeOfPayment is set here, before the branch below tests it, so moving this line
            // after the branch would make every row take the non-voucher path.
            challan.ModeOfPayment = (ModeOfPayment)Convert.ToInt16(reader["ModeOfPayment"]);
            challan.BankID = ConvertToInt(reader["BankID"]);
            challan.LastBankID = ConvertToInt(reader["LastBankID"]);
            challan.ChallanPaidDate = ConvertToDateTime(reader["ChallanPaidDate"]);
            challan.LastChallanPaidDate = ConvertToDateTime(reader["LastChallanPaidDate"]);
            challan.DateOfDebit = ConvertToDateTime(reader["DateOfDebit"]);
            challan.SectionID = ConvertToInt(reader["SectionID"]);
            challan.SectionName = Convert.ToString(reader["SectionName"]);
            challan.IncomeTax = ConvertToDouble(reader["IncomeTax"]);
            challan.Surcharge = ConvertToDouble(reader["Surcharge"]);
            challan.EducationCess = ConvertToDouble(reader["EducationCess"]);
            challan.Interest = ConvertToDouble(reader["Interest"]);
            challan.Penalty = ConvertToDouble(reader["Penalty"]);
            challan.Others = ConvertToDouble(reader["Others"]);
            challan.TotalChallanAmount = ConvertToDouble(reader["ChallanTotalAmount"]);
            challan.LastTotalChallanAmount = ConvertToDouble(reader["LastChallanTotalAmount"]);
            challan.IsCompany = ConvertToBoolean(reader["IsCompany"]);
            challan.ChequeNumber = Convert.ToString(reader["ChequeNumber"]);
            challan.ChequeDate = ConvertToDateTime(reader["ChequeDate"]);
            challan.ChequeDrawnOn = Convert.ToString(reader["ChequeDrawnOn"]);
            challan.TransactionReferenceNumber = Convert.ToString(reader["TransferReferenceNumber"]);
            // ChallanSerialNo comes from the SerialNumber alias. This differs from the
            // CHALLANSERIALNO column used by the eReturnChallan mappers.
            challan.ChallanSerialNo = ConvertToInt(reader["SerialNumber"]);

            // For the TransferVoucher mode of payment, the bank-side fields are filled from the
            // voucher-side columns. BankBSRCode is copied from TVReceiptNo, and BankChallanNumber
            // and LastBankChallanNumber are copied from the transfer voucher numbers. Code that
            // reads BankBSRCode or BankChallanNumber therefore sees voucher values for these rows.
            if (challan.ModeOfPayment == ModeOfPayment.TransferVoucher)
            {
                challan.TVReceiptNo = Convert.ToString(reader["TVRECEIPTNUMBER"]);
                challan.BankBSRCode = challan.TVReceiptNo;
                challan.TransferVoucherNumber = Convert.ToString(reader["TransferVoucherNumber"]);
                challan.LastTransferVoucherNumber = Convert.ToString(reader["LastTransferVoucherNumber"]);
                challan.BankChallanNumber = challan.TransferVoucherNumber;
                challan.LastBankChallanNumber = challan.LastTransferVoucherNumber;
            }
            else
            {
                // Non-voucher rows never read TVRECEIPTNUMBER, TransferVoucherNumber or
                // LastTransferVoucherNumber, so those properties keep their defaults and the query
                // may leave those columns null.
                challan.BankBSRCode = Convert.ToString(reader["BankBsrCode"]);
                challan.BankChallanNumber = Convert.ToString(reader["BankChallanNumber"]);
                challan.LastBankChallanNumber = Convert.ToString(reader["LastBankChallanNumber"]);
            }
            // IsLinked is read after the branch for both payment modes, so the column is required
            // in every row.
            challan.IsLinked = Convert.ToString(reader["IsLinked"]);

            #endregion

            return challan;
        }

        /// <summary>
        /// Maps the full eReturnDeductee row, including current and Last* values for PAN, tax and
        /// amounts. SeniorCitizen, Gender, the serials, the challan IDs, CorrectionStatus and
        /// TDSRATEASPER use System.Convert, which throws on DBNull. Those columns must be non-null
        /// in every row.
        /// </summary>
        protected virtual eReturnDeductee GetDeductionDetail(DbDataReader reader)
        {
            eReturnDeductee deductionDetail = new eReturnDeductee();
            deductionDetail.BranchId = ConvertToInt(reader["BRANCHID"]);
            deductionDetail.FormType = (FormType)Common.ConvertToShort(reader["FORMID"]);
            deductionDetail.Quarter = (Quarter)ConvertToInt(reader["QUARTER"]);
            deductionDetail.DeductionSerialNo = ConvertToInt(reader["DEDUCTIONSERIALNO"]);
            deductionDetail.DeducteeSerialNo = Convert.ToInt32(reader["DEDUCTEESERIALNO"]);
            // EReturnID comes from DEDUCTIONERETURNID and EreturnChallanNo from CHALLANERETURNID,
            // so the query must return both IDs under these distinct aliases.
            deductionDetail.EReturnID = Convert.ToInt32(reader["DEDUCTIONERETURNID"]);
            deductionDetail.DeducteeName = Convert.ToString(reader["NAME"]);
            deductionDetail.SeniorCitizen = Convert.ToInt32(reader["ISSENIORCITIZEN"]);
            deductionDetail.Gender = Convert.ToInt32(reader["GENDER"]);
            deductionDetail.DeducteeCode = Convert.ToString(reader["CODE"]);
            deductionDetail.DeducteePAN = Convert.ToString(reader["PAN"]);
            deductionDetail.LastDeducteePAN = Convert.ToString(reader["LASTPAN"]);
            deductionDetail.DeducteePANReference = Convert.ToString(reader["PANREFERENCE"]);
            deductionDetail.LastDeducteePANReference = Convert.ToString(reader["LASTPANREFERENCE"]);
            deductionDetail.SectionID = ConvertToInt(reader["SECTIONID"]);
            deductionDetail.SectionName = Convert.ToString(reader["SECTIONNAME"]);
            deductionDetail.AmtCashDrawn = Common.ConvertToDouble(reader["AMTCASHDRAWN"]);
            deductionDetail.PaymentMade = Common.ConvertToDouble(reader["PAYMENTMADE"]);
            deductionDetail.PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]);
            deductionDetail.TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
            deductionDetail.LastTaxDeducted = Common.ConvertToDouble(reader["LASTTOTALDEDUCTED"]);
            deductionDetail.TaxDeductedRate = Common.ConvertToDouble(reader["TAXRATE"]);
            deductionDetail.IsTaxInfoEditable = ConvertToBoolean(reader["ISTAXINFOEDITABLE"]);
            deductionDetail.TaxDeductedDate = Common.ConvertToDateTime(reader["DEDUCTEDDATE"]);
            deductionDetail.IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]);
            deductionDetail.LastIncomeTax = Common.ConvertToDouble(reader["LASTINCOMETAX"]);
            deductionDetail.IncomeTaxRate = Common.ConvertToDouble(reader["INCOMETAXRATE"]);
            deductionDetail.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
            deductionDetail.LastSurcharge = Common.ConvertToDouble(reader["LASTSURCHARGE"]);
            deductionDetail.SurchargeRate = Common.ConvertToDouble(reader["SURCHARGERATE"]);
            deductionDetail.EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
            deductionDetail.LastEducationCess = Common.ConvertToDouble(reader["LASTEDUCATIONCESS"]);
            deductionDetail.EducationCessRate = Common.ConvertToDouble(reader["EDUCATIONCESSRATE"]);
            deductionDetail.NonDeductionReason = ConvertToInt(reader["NONDEDREASON"]);
            deductionDetail.EreturnChallanNo = Convert.ToInt32(reader["CHALLANERETURNID"]);
            deductionDetail.ChallanSerialNo = Convert.ToInt32(reader["CHALLANSERIALNO"]);
            deductionDetail.ChallanTotal = Common.ConvertToDouble(reader["CHALLANTOTAL"]);
            deductionDetail.ChallanSectionID = Convert.ToInt32(reader["CHALLANSECTION"]);
            deductionDetail.BookEntry = ConvertToBoolean(reader["ISBOOKENTRY"]);
            // GrossingUpIndicator keeps the raw text of ISGROSSINGUP via Convert.ToString, whereas
            // BookEntry is converted to a bool.
            deductionDetail.GrossingUpIndicator = Convert.ToString(reader["ISGROSSINGUP"]);
            deductionDetail.CorrectionStatus = (CorrectionStatus)Convert.ToInt32(reader["CORRECTIONSTATUS"]);
            deductionDetail.CertNo = ConvertToString(reader["CERTNO"]);
            deductionDetail.AckNo = ConvertToString(reader["ACKNO"]);
            // Convert.ToChar on a string throws FormatException unless it has exactly one
            // character, and throws on DBNull, so TDSRATEASPER must hold a single character.
            deductionDetail.TDSRateasPer = Convert.ToChar(reader["TDSRATEASPER"]);
            deductionDetail.RemittanceID = ConvertToInt(reader["REMITTANCEID"]);
            deductionDetail.CountryID = ConvertToInt(reader["COUNTRYID"]);
            // Read only when FORMID maps to Form27, so queries for other forms may omit these four
            // columns, but a Form27 query without them fails here.
            if (deductionDetail.FormType == FormType.Form27)
            {
                deductionDetail.emailDed = ConvertToString(reader["EMAILDED"]);
                deductionDetail.contactNoDed = ConvertToString(reader["CONTACTNODED"]);
                deductionDetail.addressDed = ConvertToString(reader["ADDRESSDED"]);
                deductionDetail.identNumDed = ConvertToString(reader["IDENTNUMDED"]);
            }
            // Form24 rows also need REMARKS1 and REMARKS3, read with Convert.ToString, so DBNull
            // becomes an empty string.
            if (deductionDetail.FormType == FormType.Form24)
            {
                deductionDetail.Remarks1 = Convert.ToString(reader["REMARKS1"]);
                deductionDetail.Remarks3 = Convert.ToString(reader["REMARKS3"]);
            }


            // RECORDCOUNT is optional. If the lookup or the conversion throws, for example because
            // the column is absent or DBNull, the empty catch swallows it and RecordCount keeps
            // its default. Any other failure inside is also hidden.
            try
            {
                deductionDetail.RecordCount = Convert.ToInt32(reader["RECORDCOUNT"]);
            }
            catch { }


            return deductionDetail;
        }

        /// <summary>
        /// Same as GetDeductionDetail without the challan columns (CHALLANERETURNID,
        /// CHALLANSERIALNO, CHALLANTOTAL, CHALLANSECTION), the Form24 remarks and RECORDCOUNT. The
        /// matching properties keep their defaults.
        /// </summary>
        protected virtual eReturnDeductee GetDeductionDetailUnlinked(DbDataReader reader)
        {
            eReturnDeductee deductionDetail = new eReturnDeductee();
            deductionDetail.BranchId = ConvertToInt(reader["BRANCHID"]);
            deductionDetail.FormType = (FormType)Common.ConvertToShort(reader["FORMID"]);
            deductionDetail.Quarter = (Quarter)ConvertToInt(reader["QUARTER"]);
            deductionDetail.DeductionSerialNo = ConvertToInt(reader["DEDUCTIONSERIALNO"]);
            deductionDetail.DeducteeSerialNo = Convert.ToInt32(reader["DEDUCTEESERIALNO"]);
            deductionDetail.EReturnID = Convert.ToInt32(reader["DEDUCTIONERETURNID"]);
            deductionDetail.DeducteeName = Convert.ToString(reader["NAME"]);
            deductionDetail.DeducteeCode = Convert.ToString(reader["CODE"]);
            deductionDetail.DeducteePAN = Convert.ToString(reader["PAN"]);
            deductionDetail.LastDeducteePAN = Convert.ToString(reader["LASTPAN"]);
            deductionDetail.DeducteePANReference = Convert.ToString(reader["PANREFERENCE"]);
            deductionDetail.LastDeducteePANReference = Convert.ToString(reader["LASTPANREFERENCE"]);
            deductionDetail.SectionID = ConvertToInt(reader["SECTIONID"]);
            deductionDetail.SectionName = Convert.ToString(reader["SECTIONNAME"]);
            deductionDetail.AmtCashDrawn = Common.ConvertToDouble(reader["AMTCASHDRAWN"]);
            deductionDetail.PaymentMade = Common.ConvertToDouble(reader["PAYMENTMADE"]);
            deductionDetail.PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]);
            deductionDetail.TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
            deductionDetail.LastTaxDeducted = Common.ConvertToDouble(reader["LASTTOTALDEDUCTED"]);
            deductionDetail.TaxDeductedRate = Common.ConvertToDouble(reader["TAXRATE"]);
            deductionDetail.IsTaxInfoEditable = ConvertToBoolean(reader["ISTAXINFOEDITABLE"]);
            deductionDetail.TaxDeductedDate = Common.ConvertToDateTime(reader["DEDUCTEDDATE"]);
            deductionDetail.IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]);
            deductionDetail.LastIncomeTax = Common.ConvertToDouble(reader["LASTINCOMETAX"]);
            deductionDetail.IncomeTaxRate = Common.ConvertToDouble(reader["INCOMETAXRATE"]);
            deductionDetail.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
            deductionDetail.LastSurcharge = Common.ConvertToDouble(reader["LASTSURCHARGE"]);
            deductionDetail.SurchargeRate = Common.ConvertToDouble(reader["SURCHARGERATE"]);
            deductionDetail.EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
            deductionDetail.LastEducationCess = Common.ConvertToDouble(reader["LASTEDUCATIONCESS"]);
            deductionDetail.EducationCessRate = Common.ConvertToDouble(reader["EDUCATIONCESSRATE"]);
            deductionDetail.SeniorCitizen = Convert.ToInt32(reader["ISSENIORCITIZEN"]);
            deductionDetail.Gender = Convert.ToInt32(reader["GENDER"]);
            deductionDetail.NonDeductionReason = ConvertToInt(reader["NONDEDREASON"]);
            deductionDetail.BookEntry = ConvertToBoolean(reader["ISBOOKENTRY"]);
            deductionDetail.GrossingUpIndicator = Convert.ToString(reader["ISGROSSINGUP"]);
            deductionDetail.CorrectionStatus = (CorrectionStatus)Convert.ToInt32(reader["CORRECTIONSTATUS"]);
            deductionDetail.CertNo = ConvertToString(reader["CERTNO"]);
            deductionDetail.AckNo = ConvertToString(reader["ACKNO"]);
            deductionDetail.TDSRateasPer = Convert.ToChar(reader["TDSRATEASPER"]);
            deductionDetail.RemittanceID = ConvertToInt(reader["REMITTANCEID"]);
            deductionDetail.CountryID = ConvertToInt(reader["COUNTRYID"]);
            if (deductionDetail.FormType == FormType.Form27)
            {
                deductionDetail.emailDed = ConvertToString(reader["EMAILDED"]);
                deductionDetail.contactNoDed = ConvertToString(reader["CONTACTNODED"]);
                deductionDetail.addressDed = ConvertToString(reader["ADDRESSDED"]);
                deductionDetail.identNumDed = ConvertToString(reader["IDENTNUMDED"]);
            }

            return deductionDetail;
        }


        /// <summary>
        /// Builds eReturnDeductee objects with only DeducteeSerialNo set. Every other property
        /// stays at its default, so these items serve as serial-number carriers only.
        /// </summary>
        protected virtual List<eReturnDeductee> GetDeducteeSlNo(DbDataReader reader)
        {
            List<eReturnDeductee> deductionCollection = null;
            if (reader != null)
            {
                deductionCollection = new List<eReturnDeductee>();
                while (reader.Read())
                {
                    eReturnDeductee DeducteeDetail = new eReturnDeductee();
                    DeducteeDetail.DeducteeSerialNo = ConvertToInt(reader["DEDUCTEESERIALNO"]);
                    deductionCollection.Add(DeducteeDetail);
                }
            }
            return deductionCollection;
        }


        /// <summary>
        /// Builds autocomplete strings whose display text is the name and whose id packs four
        /// values. Null reader gives null and no rows gives an empty list.
        /// </summary>
        protected virtual List<string> GetNonEmployeeCollection(DbDataReader reader)
        {
            List<string> nonEmployeeList = null;
            if (reader != null)
            {
                nonEmployeeList = new List<string>();
                while (reader.Read())
                {
                    // The id joins serial, PAN, PAN reference and transporter flag with ';'. For
                    // serial 7, PAN P1, empty reference and a True flag it is "7;P1;;True". A ';'
                    // inside any value would shift the parts for a consumer that splits on it.
                    nonEmployeeList.Add(AutoCompleteItem(Convert.ToString(reader["NAME"]),

                                                Convert.ToString(reader["DEDUCTEESERIALNO"]) + ";" +
                                                Convert.ToString(reader["PAN"]) + ";" +                                                
                                                Convert.ToString(reader["PANREFERENCE"]) + ";" +
                                                Convert.ToString(reader["ISTRANSPORTER"]))
                                       );
                }
            }
            return nonEmployeeList;
        }
        /// <summary>
        /// Carries only the deductee serial as the id, unlike the non-employee list, so consumers
        /// cannot read PAN or transporter data from these items.
        /// </summary>
        protected virtual List<string> GetEmployeesCollection(DbDataReader reader)
        {
            List<string> employeeList = null;
            if (reader != null)
            {
                employeeList = new List<string>();
                while (reader.Read())
                {
                    employeeList.Add(AutoCompleteItem(Convert.ToString(reader["NAME"]),
                                                Convert.ToString(reader["DEDUCTEESERIALNO"])
                                                ));
                }
            }
            return employeeList;
        }


        /// <summary>
        /// Display text is serial, bank challan number, BSR code and paid date joined by '-'. The
        /// id is the challan total as text. Null reader gives null.
        /// </summary>
        protected virtual List<string> GetCorrChallanCollection(DbDataReader reader)
        {
            List<string> challanNoList = null;
            if (reader != null)
            {
                challanNoList = new List<string>();
                while (reader.Read())
                {
                    // In the custom format "dd/MM/yyyy", '/' is replaced by the current culture's
                    // date separator, so the text may use '.' or '-' under some cultures. A '-'
                    // inside the bank challan number or BSR code also blurs the field boundaries.
                    challanNoList.Add(AutoCompleteItem(Convert.ToString(reader["CHALLANSERIALNO"]) + "-" +
                        ConvertToString(reader["BANKCHALLANNO"]) + "-" +
                        ConvertToString(reader["BSRCODE"]) + "-" +
                        ConvertToDateTime(reader["CHALLANPAIDDATE"]).ToString("dd/MM/yyyy"),
                                                Convert.ToString(reader["CHALLANTOTAL"])

                        ));
                }
            }
            return challanNoList;
        }



        /// <summary>
        /// This builds a JSON-like pair of the form {"First":value,"Second":id} for the
        /// autocomplete lists. The values are escaped as JSON string content.
        /// </summary>
        private string AutoCompleteItem(string value, string id)
        {
            // The doubled braces escape string.Format, and JavaScriptStringEncode escapes quotes
            // and backslashes. A value of A"B with id 12 gives {"First":"A\"B","Second":"12"}. The
            // result stays parseable even when names contain quotes.
            string item = string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));

            return item;
        }

        /// <summary>
        /// Passes false for WithChallanEditMode. Null reader gives null and no rows gives an empty
        /// list.
        /// </summary>
        protected virtual List<eReturnChallan> GetChallanDetailsFromReader(DbDataReader reader)
        {
            List<eReturnChallan> challanCollection = null;
            if (reader != null)
            {
                challanCollection = new List<eReturnChallan>();
                while (reader.Read())
                {
                    challanCollection.Add(GetChallanDetailFromReader(reader, false));
                }
            }
            return challanCollection;
        }
        /// <summary>
        /// Maps a challan row with current and Last* bank, voucher, date and amount values.
        /// CURRENTCORRSTATUS and CORRECTIONSTATUS are both cast to CorrectionStatus without
        /// validation.
        /// </summary>
        protected virtual eReturnChallan GetChallanDetailFromReader(DbDataReader reader, bool WithChallanEditMode)
        {
            eReturnChallan challanDetail = new eReturnChallan();
            challanDetail.CurrentCorrectionStatus = (CorrectionStatus)ConvertToShort(reader["CURRENTCORRSTATUS"]);
            challanDetail.ChallanSerialNo = ConvertToInt(reader["CHALLANSERIALNO"]);
            challanDetail.BranchID = ConvertToInt(reader["BRANCHID"]);
            challanDetail.FormType = (FormType)Common.ConvertToShort(reader["FORMID"]);
            challanDetail.Quarter = (Quarter)Common.ConvertToShort(reader["QUARTER"]);
            challanDetail.ChallanID = ConvertToInt(reader["CHALLANID"]);
            challanDetail.EReturnID = ConvertToInt(reader["CHALLANERETURNID"]);
            challanDetail.LinkDeductionCount = ConvertToInt(reader["LINKDEDCOUNT"]);
            challanDetail.IsNillChallan = ConvertToString(reader["ISNILCHALLAN"]);
            challanDetail.IsUpdateChallan = ConvertToShort(reader["ISUPDATECHALLAN"]);
            challanDetail.ModeOfPayment = (ModeOfPayment)Common.ConvertToShort(reader["MODEOFPAYMENT"]);
            // The bank and voucher text columns use Convert.ToString, so DBNull becomes an empty
            // string. Other text columns here use ConvertToString.
            challanDetail.BankChallanNumber = Convert.ToString(reader["BANKCHALLANNO"]);
            challanDetail.LastBankChallanNumber = Convert.ToString(reader["LASTBANKCHALLANNO"]);
            challanDetail.TransferVoucherNumber = Convert.ToString(reader["TRNVOUCHERNO"]);
            challanDetail.LastTransferVoucherNumber = Convert.ToString(reader["LASTTRNVOUCHERNO"]);
            challanDetail.BankID = ConvertToInt(reader["BANKID"]);
            challanDetail.LastBankID = ConvertToInt(reader["LASTBANKID"]);
            challanDetail.ChallanPaidDate = ConvertToDateTime(reader["CHALLANPAIDDATE"]);
            challanDetail.LastChallanPaidDate = ConvertToDateTime(reader["LASTCHALLANPAIDDATE"]);
            challanDetail.DateOfDebit = ConvertToDateTime(reader["DATEOFDEBIT"]);
            challanDetail.SectionID = ConvertToInt(reader["SECTIONID"]);
            challanDetail.IncomeTax = ConvertToDouble(reader["INCOMETAX"]);
            challanDetail.Surcharge = ConvertToDouble(reader["SURCHARGE"]);
            challanDetail.EducationCess = ConvertToDouble(reader["EDUCATIONCESS"]);
            challanDetail.Interest = ConvertToDouble(reader["INTEREST"]);
            challanDetail.Penalty = ConvertToDouble(reader["PENALTY"]);
            challanDetail.Others = ConvertToDouble(reader["OTHERS"]);
            challanDetail.TotalChallanAmount = ConvertToDouble(reader["CHALLANTOTAL"]);
            challanDetail.LastTotalChallanAmount = ConvertToDouble(reader["LASTCHALLANTOTAL"]);
            challanDetail.IsCompany = ConvertToBoolean(reader["ISCOMPANY"]);
            challanDetail.ChequeNumber = ConvertToString(reader["CHEQUENO"]);
            challanDetail.ChequeDate = ConvertToDateTime(reader["CHEQUEDATE"]);
            challanDetail.ChequeDrawnOn = ConvertToString(reader["CHEQUEDRAWNON"]);
            challanDetail.TransactionReferenceNumber = ConvertToString(reader["TRANREFNO"]);
            challanDetail.CorrectionStatus = (CorrectionStatus)ConvertToShort(reader["CORRECTIONSTATUS"]);
            challanDetail.SectionName = ConvertToString(reader["SECTIONNAME"]);
            challanDetail.BankBSRCode = ConvertToString(reader["BSRCODE"]);
            challanDetail.LastBankBSRCode = ConvertToString(reader["LASTBSRCODE"]);
            challanDetail.IsLinked = ConvertToString(reader["ISLINKED"]);
            challanDetail.TVReceiptNo = ConvertToString(reader["TVRECEIPTNUMBER"]);
            // Filler4 takes CHALLANEDITMODE unconditionally, so every result set passed here must
            // include that column, whatever WithChallanEditMode says.
            challanDetail.Filler4 = ConvertToString(reader["CHALLANEDITMODE"]);

            // EXPECTEDDID is read only when the result set has exactly 42 columns. Adding or
            // removing any column in that query changes FieldCount and silently skips or enables
            // this read.
            if (reader.FieldCount == 42)
                challanDetail.ExpectedDID = ConvertToInt(reader["EXPECTEDDID"]);


            if (WithChallanEditMode) challanDetail.Filler4 = ConvertToString(reader["CHALLANEDITMODE"]);

            // Fee and MinorHead are read for every row after the optional fields, so queries
            // feeding this mapper must always return FEE and MINORHEAD.
            challanDetail.Fee = ConvertToDouble(reader["FEE"]);
            challanDetail.MinorHead = ConvertToInt(reader["MINORHEAD"]);

            return challanDetail;
        }

        /// <summary>
        /// Same null-versus-empty rule as the other challan builders. Each row goes through
        /// GetDisplayLinkedChallanDetailFromReader with false.
        /// </summary>
        protected virtual List<eReturnChallan> GetDisplayLinkdedChallanDetailsFromReader(DbDataReader reader)
        {
            List<eReturnChallan> challanCollection = null;
            if (reader != null)
            {
                challanCollection = new List<eReturnChallan>();
                while (reader.Read())
                {
                    challanCollection.Add(GetDisplayLinkedChallanDetailFromReader(reader, false));
                }
            }
            return challanCollection;
        }
        /// <summary>
        /// Reads a smaller challan shape plus TOTALDEDUCTED and PENDINGAMOUNT into TotalDedAmount
        /// and PendingAmount. Last* values, payment mode and edit mode are not read.
        /// </summary>
        protected virtual eReturnChallan GetDisplayLinkedChallanDetailFromReader(DbDataReader reader, bool WithChallanEditMode)
        {
            eReturnChallan challanDetail = new eReturnChallan();
            challanDetail.ChallanSerialNo = ConvertToInt(reader["CHALLANSERIALNO"]);
            challanDetail.ChallanID = ConvertToInt(reader["CHALLANID"]);
            challanDetail.EReturnID = ConvertToInt(reader["CHALLANERETURNID"]);
            challanDetail.BankChallanNumber = ConvertToString(reader["BANKCHALLANNO"]);
            challanDetail.TransferVoucherNumber = ConvertToString(reader["TRNVOUCHERNO"]);
            challanDetail.ChallanPaidDate = ConvertToDateTime(reader["CHALLANPAIDDATE"]);
            challanDetail.SectionID = ConvertToInt(reader["SECTIONID"]);
            challanDetail.IncomeTax = ConvertToDouble(reader["INCOMETAX"]);
            challanDetail.Surcharge = ConvertToDouble(reader["SURCHARGE"]);
            challanDetail.EducationCess = ConvertToDouble(reader["EDUCATIONCESS"]);
            challanDetail.TotalChallanAmount = ConvertToDouble(reader["CHALLANTOTAL"]);
            challanDetail.IsCompany = ConvertToBoolean(reader["ISCOMPANY"]);
            challanDetail.ChequeNumber = ConvertToString(reader["CHEQUENO"]);
            challanDetail.ChequeDate = ConvertToDateTime(reader["CHEQUEDATE"]);
            challanDetail.ChequeDrawnOn = ConvertToString(reader["CHEQUEDRAWNON"]);
            challanDetail.CorrectionStatus = (CorrectionStatus)ConvertToShort(reader["CORRECTIONSTATUS"]);
            challanDetail.SectionName = ConvertToString(reader["SECTIONNAME"]);
            challanDetail.BankBSRCode = ConvertToString(reader["BSRCODE"]);
            challanDetail.TotalDedAmount = ConvertToDouble(reader["TOTALDEDUCTED"]);
            challanDetail.PendingAmount = ConvertToDouble(reader["PENDINGAMOUNT"]);
            challanDetail.IsLinked = ConvertToString(reader["ISLINKED"]);
            return challanDetail;
        }

        /// <summary>
        /// Sets only TotalChallanAmount and ChallanAmountToLink, from CHALLANTOTAL and
        /// AMOUNTAVAILTOLINK. All other properties keep their defaults.
        /// </summary>
        protected virtual eReturnChallan GetCorrChallanDetailFromReader(DbDataReader dr)
        {
            eReturnChallan challanDetail = new eReturnChallan();
            challanDetail.TotalChallanAmount = ConvertToDouble(dr["CHALLANTOTAL"]);
            challanDetail.ChallanAmountToLink = ConvertToDouble(dr["AMOUNTAVAILTOLINK"]);
            return challanDetail;
        }
        /// <summary>
        /// Calls dr.Read() without a null check, so dr must be non-null. No rows gives an empty
        /// list.
        /// </summary>
        protected virtual List<eReturnDeductee> GetCorrDisplayLinkedDeductionsFromReader(DbDataReader dr)
        {
            List<eReturnDeductee> challanCollection = new List<eReturnDeductee>();
            while (dr.Read())
            {
                challanCollection.Add(GetCorrDisplayLinkedDeductionFromReader(dr));
            }
            return challanCollection;
        }
        /// <summary>
        /// Fills AmountOfPayment and AmountCreditedDate from PAYMENTMADE and PAYMENTDATE, not
        /// PaymentMade and PaymentDate like the other deduction mappers. Callers must read those
        /// properties.
        /// </summary>
        protected virtual eReturnDeductee GetCorrDisplayLinkedDeductionFromReader(DbDataReader dr)
        {
            eReturnDeductee deductionDetail = new eReturnDeductee();
            deductionDetail.CorrectionStatus = (CorrectionStatus)ConvertToInt(dr["CORRECTIONSTATUS"]);
            deductionDetail.DeductionSerialNo = ConvertToInt(dr["DEDUCTIONSERIALNO"]);
            deductionDetail.DeducteeName = ConvertToString(dr["NAME"]);
            deductionDetail.DeducteePAN = ConvertToString(dr["PAN"]);
            deductionDetail.AmountOfPayment = ConvertToDouble(dr["PAYMENTMADE"]);
            deductionDetail.AmountCreditedDate = ConvertToDateTime(dr["PAYMENTDATE"]);
            deductionDetail.IncomeTax = ConvertToDouble(dr["INCOMETAX"]);
            deductionDetail.Surcharge = ConvertToDouble(dr["SURCHARGE"]);
            deductionDetail.EducationCess = ConvertToDouble(dr["EDUCATIONCESS"]);
            deductionDetail.TaxDeducted = ConvertToDouble(dr["TOTALDEDUCTED"]);
            deductionDetail.TaxDeductedRate = ConvertToDouble(dr["TAXRATE"]);
            deductionDetail.DeductedDate = ConvertToDateTime(dr["DEDUCTEDDATE"]);
            return deductionDetail;
        }

        /// <summary>
        /// Not virtual, but it calls the virtual GetSalaryDetailFromReader. Null reader gives null
        /// and no rows gives an empty list.
        /// </summary>
        protected List<eReturnSalaryDetail> GetSalaryDetailsFromReader(DbDataReader reader)
        {
            List<eReturnSalaryDetail> returnSalaryDeductionDetailsCollection = null;
            if (reader != null)
            {
                returnSalaryDeductionDetailsCollection = new List<eReturnSalaryDetail>();
                while (reader.Read())
                {
                    returnSalaryDeductionDetailsCollection.Add(GetSalaryDetailFromReader(reader));
                }
            }
            return returnSalaryDeductionDetailsCollection;
        }

        /// <summary>
        /// Maps a salary row in three stages: required base columns, an optional block of breakdown
        /// columns inside a try, then a required MoreDetails block whose flags and counts are
        /// derived from the landlord, lender and fund columns.
        /// </summary>
        protected virtual eReturnSalaryDetail GetSalaryDetailFromReader(DbDataReader reader)
        {
            eReturnSalaryDetail returnSalaryDeductionDetail = new eReturnSalaryDetail();
            returnSalaryDeductionDetail.BranchID = ConvertToInt(reader["BRANCHID"]);
            returnSalaryDeductionDetail.EmployeeSerialNo = ConvertToInt(reader["DEDUCTEESERIALNO"]);
            returnSalaryDeductionDetail.CorrEmployeeSerialNo = ConvertToInt(reader["CORRDEDUCTEESERIALNO"]);
            returnSalaryDeductionDetail.EmployeeName = ConvertToString(reader["NAME"]);
            returnSalaryDeductionDetail.EmployeeGender = ConvertToString(reader["GENDER"]);
            returnSalaryDeductionDetail.IsSeniorCitizen = ConvertToInt(reader["ISSENIORCITIZEN"]);
            returnSalaryDeductionDetail.EmployeePAN = ConvertToString(reader["PAN"]);
            returnSalaryDeductionDetail.EmploymentFrom = ConvertToDateTime(reader["EMPLOYMENTFROM"]);
            returnSalaryDeductionDetail.EmploymentTo = ConvertToDateTime(reader["EMPLOYMENTTO"]);
            returnSalaryDeductionDetail.GrossSalary = ConvertToDouble(reader["GROSSSALARY"]);
            returnSalaryDeductionDetail.TotalDeductionSection16 = ConvertToDouble(reader["DEDUCTIONUS16"]);
            returnSalaryDeductionDetail.IncomeFromSalary = ConvertToDouble(reader["INCOMEFROMSALARIES"]);
            returnSalaryDeductionDetail.OtherIncome = ConvertToDouble(reader["OTHERINCOME"]);
            returnSalaryDeductionDetail.GrossTotalIncome = ConvertToDouble(reader["GROSSTOTALINCOME"]);
            returnSalaryDeductionDetail.LastGrossTotalIncome = ConvertToDouble(reader["LASTGROSSTOTALINCOME"]);
            returnSalaryDeductionDetail.TotalDeductionVIA = ConvertToDouble(reader["TOTALDEDUNDERCHAPTERVIA"]);
            returnSalaryDeductionDetail.TotalTaxableIncome = ConvertToDouble(reader["TOTALTAXABLEINCOME"]);
            returnSalaryDeductionDetail.IncomeTaxOnTotalAmount = ConvertToDouble(reader["TAXONTOTALINCOME"]);
            returnSalaryDeductionDetail.Surcharge = ConvertToDouble(reader["SURCHARGE"]);
            returnSalaryDeductionDetail.EducationCess = ConvertToDouble(reader["EDUCATIONCESS"]);
            returnSalaryDeductionDetail.TotalUS89Relief = ConvertToDouble(reader["RELIEFUS89"]);
            returnSalaryDeductionDetail.NetIncomeTaxPayable = ConvertToDouble(reader["NETTAXPAYABLE"]);
            returnSalaryDeductionDetail.TotalTDS = ConvertToDouble(reader["TOTALTDS"]);
            // ShortFall is filled from the TAXPAYABLE column, while NetIncomeTaxPayable comes from
            // NETTAXPAYABLE.
            returnSalaryDeductionDetail.ShortFall = ConvertToDouble(reader["TAXPAYABLE"]);
            returnSalaryDeductionDetail.ET = ConvertToDouble(reader["ET"]);
            returnSalaryDeductionDetail.PT = ConvertToDouble(reader["PT"]);
            returnSalaryDeductionDetail.VIA80CCE = ConvertToDouble(reader["VIA80CCE"]);
            returnSalaryDeductionDetail.VIA80CCF = ConvertToDouble(reader["VIA80CCF"]);
            returnSalaryDeductionDetail.VIA80CCG = ConvertToDouble(reader["VIA80CCG"]);  
            returnSalaryDeductionDetail.VIA80OTHERS = ConvertToDouble(reader["VIAOTHERS"]);
            returnSalaryDeductionDetail.CurrentCorrectionStatus = (CorrectionStatus)(ConvertToShort(reader["CURRENTCORRSTATUS"]));
            returnSalaryDeductionDetail.CorrectionStatus = (CorrectionStatus)(ConvertToShort(reader["CORRECTIONSTATUS"]));
            // RecordStatus is stored as a short, while the two status columns before it are cast
            // to CorrectionStatus.
            returnSalaryDeductionDetail.RecordStatus = ConvertToShort(reader["RECORDSTATUS"]);

            returnSalaryDeductionDetail.CurrentTaxableIncome = ConvertToDouble(reader["CURRENTTAXABLEINCOME"]);
            returnSalaryDeductionDetail.PrevTaxableIncome = ConvertToDouble(reader["PREVTAXABLEINCOME"]);
            returnSalaryDeductionDetail.CurrentTDS = ConvertToDouble(reader["CURRENTTDS"]);
            returnSalaryDeductionDetail.PrevTDS = ConvertToDouble(reader["PREVTDS"]);
            returnSalaryDeductionDetail.IsTDSAtHigherRate = ConvertToBoolean(reader["ISTDSATHIGHERRATE"]);

            // The breakdown columns are optional. Any exception inside, from a missing column or a
            // failed conversion, is swallowed. Fields assigned before the failing line keep their
            // values, and the rest keep their defaults.
            try
            {
                // A DBNull value is not null, so this test passes whenever the lookup returns. It
                // only decides nothing when the lookup itself throws, which the catch then
                // absorbs.
                if (reader["SALARYGROSS"] != null)
                {
                    returnSalaryDeductionDetail.SALARYGROSS = ConvertToDouble(reader["SALARYGROSS"]);
                    returnSalaryDeductionDetail.VALOFPERQ = ConvertToDouble(reader["VALOFPERQ"]);
                    returnSalaryDeductionDetail.PROFITSALARY = ConvertToDouble(reader["PROFITSALARY"]);
                    returnSalaryDeductionDetail.S10LTA = ConvertToDouble(reader["S10LTA"]);
                    returnSalaryDeductionDetail.S10GRATUITY = ConvertToDouble(reader["S10GRATUITY"]);
                    returnSalaryDeductionDetail.S10PENSION = ConvertToDouble(reader["S10PENSION"]);
                    returnSalaryDeductionDetail.S10LSE = ConvertToDouble(reader["S10LSE"]);
                    returnSalaryDeductionDetail.S10HRA = ConvertToDouble(reader["S10HRA"]);
                    returnSalaryDeductionDetail.S10OTHER = ConvertToDouble(reader["S10OTH"]);
                    returnSalaryDeductionDetail.OTHINCSRC = ConvertToDouble(reader["OTHINCSRC"]);
                    returnSalaryDeductionDetail.CREDIT87A = ConvertToDouble(reader["CREDIT87A"]);
                    returnSalaryDeductionDetail.STDDED = ConvertToDouble(reader["STDDED"]);
                    returnSalaryDeductionDetail.VIA80C = ConvertToDouble(reader["VIA80C"]);
                    returnSalaryDeductionDetail.VIA80CCC = ConvertToDouble(reader["VIA80CCC"]);
                    returnSalaryDeductionDetail.VIA80CCD_1 = ConvertToDouble(reader["VIA80CCD_1"]);
                    returnSalaryDeductionDetail.VIA80CCD_1B = ConvertToDouble(reader["VIA80CCD_1B"]);
                    returnSalaryDeductionDetail.VIA80CCD_2 = ConvertToDouble(reader["VIA80CCD_2"]);                    
                    returnSalaryDeductionDetail.VIA80D = ConvertToDouble(reader["VIA80D"]);
                    returnSalaryDeductionDetail.VIA80E = ConvertToDouble(reader["VIA80E"]);
                    returnSalaryDeductionDetail.VIA80G = ConvertToDouble(reader["VIA80G"]);
                    returnSalaryDeductionDetail.VIA80TTA = ConvertToDouble(reader["VIA80TTA"]);
                }

            }
            catch
            {

            }
            
            // The MoreDetails columns are read outside the try block, so a salary query missing
            // any landlord, lender or superannuation column throws here.
            MoreDetails moreDeduction = new MoreDetails();
             
            moreDeduction.PANLL1 = ConvertToString(reader["PANLL1"]);
            moreDeduction.PANLL2 = ConvertToString(reader["PANLL2"]);
            moreDeduction.PANLL3 = ConvertToString(reader["PANLL3"]);
            moreDeduction.PANLL4 = ConvertToString(reader["PANLL4"]);
            moreDeduction.NameLL1 = ConvertToString(reader["NAMELL1"]);
            moreDeduction.NameLL2 = ConvertToString(reader["NAMELL2"]);
            moreDeduction.NameLL3 = ConvertToString(reader["NAMELL3"]);
            moreDeduction.NameLL4 = ConvertToString(reader["NAMELL4"]);
            moreDeduction.PANLend1 = ConvertToString(reader["PANLEND1"]);
            moreDeduction.PANLend2 = ConvertToString(reader["PANLEND2"]);
            moreDeduction.PANLend3 = ConvertToString(reader["PANLEND3"]);
            moreDeduction.PANLend4 = ConvertToString(reader["PANLEND4"]);
            moreDeduction.NameLend1 = ConvertToString(reader["NAMELEND1"]);
            moreDeduction.NameLend2 = ConvertToString(reader["NAMELEND2"]);
            moreDeduction.NameLend3 = ConvertToString(reader["NAMELEND3"]);
            moreDeduction.NameLend4 = ConvertToString(reader["NAMELEND4"]);

            moreDeduction.superannuationName = ConvertToString(reader["SAFNAME"]);
            moreDeduction.ContributionFrom = ConvertToDateTime(reader["SAFFROMDATE"]);
            moreDeduction.ContributionTo = ConvertToDateTime(reader["SAFTODATE"]);
            moreDeduction.ContributionRepaid = ConvertToDouble(reader["AMTREPAID"]);
            moreDeduction.AverageTaxRate = ConvertToDouble(reader["SAFTAXRATE"]);
            moreDeduction.TaxDeducted = ConvertToDouble(reader["SAFTAXDEDUCTED"]);

            // Counts only the leading run of non-empty landlord PANs. With PANLL1 set, PANLL2 set
            // and PANLL3 empty, limit is 2, and PANLL4 is ignored even if filled.
            int limit = 0;

            if (moreDeduction.PANLL1 != "")
            {
                limit++;
                if (moreDeduction.PANLL2 != "")
                {
                    limit++;
                    if (moreDeduction.PANLL3 != "")
                    {
                        limit++;
                        if (moreDeduction.PANLL4 != "")
                        {
                            limit++;
                        }
                    }
                }
            }

            // Any landlord gives HRAClaim "Y" with the count. None gives "N" and a count of 0.
            // Both branches assign LandLordCount from limit.
            if (limit > 0)
            {
                moreDeduction.HRAClaim = "Y";
                moreDeduction.LandLordCount = limit;
            }
            else
            {
                moreDeduction.HRAClaim = "N";
                moreDeduction.LandLordCount = limit;
            }

            // Reset so the lender count does not add onto the landlord count.
            limit = 0;

            // Same leading-run rule for lenders. PANLend1 empty gives 0 even when PANLend2 through
            // PANLend4 are filled.
            if (moreDeduction.PANLend1 != "")
            {
                limit++;
                if (moreDeduction.PANLend2 != "")
                {
                    limit++;
                    if (moreDeduction.PANLend3 != "")
                    {
                        limit++;
                        if (moreDeduction.PANLend4 != "")
                        {
                            limit++;
                        }
                    }
                }
            }

            if (limit > 0)
            {
                moreDeduction.InterestPaid = "Y";
                moreDeduction.LenderCount = limit;
            }
            else
            {
                moreDeduction.InterestPaid = "N";
                moreDeduction.LenderCount = limit;
            }
            // A non-empty fund name marks SuperAnnFund "Y". The fund gross is derived only in that
            // case, and otherwise it is 0.0.
            if (moreDeduction.superannuationName.Length > 0)
            {
                moreDeduction.SuperAnnFund = "Y";
                // The fund gross is GrossTotalIncome plus ContributionRepaid. For example, 500000
                // plus 20000 gives 520000.
                moreDeduction.SAFGross = returnSalaryDeductionDetail.GrossTotalIncome + moreDeduction.ContributionRepaid;
            }
            else
            {
                moreDeduction.SuperAnnFund = "N";
                moreDeduction.SAFGross = 0.0;
            }

            // MoreDetails is always a one-item list for each salary row built here.
            List<MoreDetails> moreDeductionList = new List<MoreDetails>();

            moreDeductionList.Add(moreDeduction);

            returnSalaryDeductionDetail.MoreDetails = moreDeductionList;

            return returnSalaryDeductionDetail;
        }

        /// <summary>
        /// Not virtual, but it calls the virtual GetCorrectionSummaryFromReader. Null reader gives
        /// null and no rows gives an empty list.
        /// </summary>
        protected List<CorrectionSummary> GetCorrectionSummaryListFromReader(DbDataReader reader)
        {
            List<CorrectionSummary> corrdectionSummaryList = null;
            if (reader != null)
            {
                corrdectionSummaryList = new List<CorrectionSummary>();
                while (reader.Read())
                {
                    corrdectionSummaryList.Add(GetCorrectionSummaryFromReader(reader));
                }
            }
            return corrdectionSummaryList;
        }

        protected virtual CorrectionSummary GetCorrectionSummaryFromReader(DbDataReader reader)
        {
            // The STATUS column, not CORRECTIONSTATUS, supplies CorrectionStatus for summaries.
            return new CorrectionSummary()
            {
                SerialNo = ConvertToInt(reader["SERIALNO"]),
                TransactionType = ConvertToString(reader["TRANSACTIONTYPE"]),
                CorrectionStatus = (CorrectionStatus)ConvertToInt(reader["STATUS"])
            };
            
        }

        /// <summary>
        /// RRNO and RRDate come from ORGNUM and ORGFILEDDATE, so the acknowledgement query must
        /// alias the filing number and date with those names.
        /// </summary>
        protected Acknowledgement GetAcknowledgementFromReader(DbDataReader reader)
        {
            return new Acknowledgement()
            {
                AckID = ConvertToInt(reader["ACKID"]),
                RRNO = ConvertToString(reader["ORGNUM"]),
                RRDate = ConvertToDateTime(reader["ORGFILEDDATE"]),
                IsValid = ConvertToBoolean(reader["ISVALID"]),
                IsUploaded = ConvertToBoolean(reader["ISUPLOADED"])
            };
        }

        /// <summary>
        /// Calls reader.Read() without a null check, so the reader must not be null. No rows gives
        /// an empty list.
        /// </summary>
        protected virtual List<AcknowledgementDetails> GetReviseAcknowlegementCollection(DbDataReader reader)
        {
            List<AcknowledgementDetails> acknowledgementList = new List<AcknowledgementDetails>();
            while (reader.Read())
            {
                acknowledgementList.Add(GetAcknowledgementReviseNumberFromReader(reader));
            }
            return acknowledgementList;
        }

        protected AcknowledgementDetails GetAcknowledgementReviseNumberFromReader(DbDataReader reader)
        {
            // Revision rows carry both AckID and ACKNOREVID, tying each revision to its parent
            // acknowledgement through AckID.
            return new AcknowledgementDetails()
            {
                AckID = ConvertToInt(reader["ACKID"]),
                RevAckID = ConvertToInt(reader["ACKNOREVID"]),
                RevRRNO = ConvertToString(reader["REVNUM"]),
                RevRRDate = ConvertToDateTime(reader["REVFILEDDATE"])
            };
        }

        protected virtual CorrectionDetails GetCorrectionDetailsFromReader(DbDataReader reader)
        {
            // FormID and Quarter stay plain ints here rather than enums, unlike the other mappers.
            return new CorrectionDetails()
            {
                BranchID = Common.ConvertToInt(reader["BRANCHID"]),
                FormID = Common.ConvertToInt(reader["FORMID"]),
                Quarter = Common.ConvertToInt(reader["QUARTER"]),
                ReviseNumber = Common.ConvertToInt(reader["REVISENUMBER"]),
                IsValidCorrEReturn = ConvertToBoolean(reader["ISVALIDCORRERETURN"]),
                IsFinalUpdate = ConvertToBoolean(reader["ISFINALUPDATE"]),
                IsCancelled = ConvertToBoolean(reader["ISCANCELLED"])
            };
        }

        /// <summary>
        /// SECTIONID and FORMID use Convert.ToInt16, which throws on DBNull or on values outside
        /// the Int16 range. FORMID is widened to int before the unchecked FormType cast.
        /// </summary>
        protected virtual List<TaxSections> GetCorrTaxSectionsFromReader(DbDataReader reader)
        {
            List<TaxSections> returnTaxSectionsList = null;
            if (reader != null)
            {
                returnTaxSectionsList = new List<TaxSections>();
                while (reader.Read())
                {
                    TaxSections TaxSection = new TaxSections();

                    TaxSection.SectionId = Convert.ToInt16(reader["SECTIONID"]);
                    TaxSection.SectionName = Convert.ToString(reader["SECTIONNAME"]);
                    TaxSection.TaxName = Convert.ToString(reader["TAXNAME"]);
                    TaxSection.FormType = (FormType)(int)Convert.ToInt16(reader["FORMID"]);
                    TaxSection.Description = Convert.ToString(reader["DESCRIPTION"]);
                    TaxSection.ShortDesc = Convert.ToString(reader["SHORTDESC"]);

                    returnTaxSectionsList.Add(TaxSection);
                }
            }
            return returnTaxSectionsList;
        }

        /// <summary>
        /// Convert.ToInt32 throws on DBNull, so every DEDUCTIONSERIALNO must be non-null. Null
        /// reader gives null.
        /// </summary>
        protected List<int> GetUpdatedDeductionSlNosListFromReader(DbDataReader reader)
        {
            List<int> deductionSlNosList = null;
            if (reader != null)
            {
                deductionSlNosList = new List<int>();
                while (reader.Read())
                {
                    deductionSlNosList.Add(Convert.ToInt32(reader["DEDUCTIONSERIALNO"]));
                }
            }
            return deductionSlNosList;
        }

        /// <summary>
        /// Same shape as the deduction serial list, reading DEDUCTEESERIALNO. Null reader gives
        /// null.
        /// </summary>
        protected List<int> GetUpdatedCorrEmployeeSlnoListFromReader(DbDataReader reader)
        {
            List<int> corrempSlNoList = null;
            if (reader != null)
            {
                corrempSlNoList = new List<int>();
                while (reader.Read())
                {
                    corrempSlNoList.Add(Convert.ToInt32(reader["DEDUCTEESERIALNO"]));
                }
            }
            return corrempSlNoList;
        }
       
        /// <summary>
        /// Not virtual, and its row mapper is private, so a subclass cannot change how Form26 bulk
        /// rows are built. Null reader gives null.
        /// </summary>
        protected List<DeductionForm26> GetBulkCorrExportFromReader(DbDataReader reader)
        {
            #region BulkCorrForm26

            List<DeductionForm26> deduction26List = null;

            if (reader != null)
            {
                deduction26List = new List<DeductionForm26>();
                while (reader.Read())
                {
                    deduction26List.Add(GetBulkCorrFromReader(reader));
                }
            }

            #endregion

            return deduction26List;
        }
        /// <summary>
        /// Form24 counterpart, with the same null-versus-empty rule, built through
        /// GetBulkForm24CorrFromReader.
        /// </summary>
        protected List<DeductionForm24> GetBulkForm24CorrExportFromReader(DbDataReader reader)
        {
            #region BulkCorrForm24

            List<DeductionForm24> deduction24List = null;

            if (reader != null)
            {
                deduction24List = new List<DeductionForm24>();
                while (reader.Read())
                {
                    deduction24List.Add(GetBulkForm24CorrFromReader(reader));
                }
            }

            #endregion

            return deduction24List;
        }
        /// <summary>
        /// Form27 counterpart, built through GetBulkForm27CorrFromReader.
        /// </summary>
        protected List<DeductionForm27> GetBulkForm27CorrExportFromReader(DbDataReader reader)
        {
            #region BulkCorrForm27

            List<DeductionForm27> deduction27List = null;

            if (reader != null)
            {
                deduction27List = new List<DeductionForm27>();
                while (reader.Read())
                {
                    deduction27List.Add(GetBulkForm27CorrFromReader(reader));
                }
            }

            #endregion

            return deduction27List;
        }

        /// <summary>
        /// Builds Challan objects through GetBulkCorrChallanFromReader, so the voucher-field
        /// copying in that mapper applies to each row.
        /// </summary>
        protected List<Challan> GetBulkCorrChallanExportFromReader(DbDataReader reader)
        {
            #region Bulk Correction

            List<Challan> challanList = null;

            if (reader != null)
            {
                challanList = new List<Challan>();
                while (reader.Read())
                {
                    challanList.Add(GetBulkCorrChallanFromReader(reader));
                }
            }

            #endregion

            return challanList;
        }


        /// <summary>
        /// Returns names only, with no id, unlike the JSON-style autocomplete lists. Null reader
        /// gives null.
        /// </summary>
        protected List<string> GetNonEmployeeCollection_Simple(DbDataReader reader)
        {
            List<string> nonEmployeeList = null;
            if (reader != null)
            {
                nonEmployeeList = new List<string>();
                while (reader.Read())
                {
                    nonEmployeeList.Add(Convert.ToString(reader["NAME"]));
                }
            }
            return nonEmployeeList;
        }


        /// <summary>
        /// Returns its argument unchanged, so every value wrapped by it in the bulk mappers reaches
        /// its target exactly as read, and the comparisons there act on the raw text.
        /// </summary>
        public static string Remove_invalid_Strings(string inputstr)
        {
            return inputstr;
           
        }



        private DeductionForm26 GetBulkCorrFromReader(DbDataReader reader)
        {
            // Empty CERTNO becomes "0" and empty CORRECTIONTYPE "N". Empty PAN, and address, email
            // or contact columns equal to "NA" exactly, are replaced by fixed literals. PINCODE ""
            // or "0" gives "", and any other value is kept. SectionName is id then name, so 5 and
            // "X" give "5X". ADDRESS5 is "IT Act" when TDSRATEASPER is 'A' and "DTAA" otherwise,
            // while City takes the ADDRESS5 column.
            return new DeductionForm26
            {
                #region Common For 24/26/27
                CertNo = (Remove_invalid_Strings(reader["CERTNO"].ToString()) == "" ? "0" : Remove_invalid_Strings(reader["CERTNO"].ToString())),
                TaxDeductedRate = Convert.ToDouble(Remove_invalid_Strings(reader["TAXRATE"].ToString())),
                CorrectionType = (Remove_invalid_Strings(reader["CORRECTIONTYPE"].ToString()) == "" ? "N" : Remove_invalid_Strings(reader["CORRECTIONTYPE"].ToString())),
                DeductionSerialNo = Convert.ToInt32(Remove_invalid_Strings(reader["DEDUCTIONSERIALNO"].ToString())),
                DeducteeSerialNo = Convert.ToInt32(Remove_invalid_Strings(reader["DEDUCTEESERIALNO"].ToString())),
                Title = (Salutation)Convert.ToInt16(Remove_invalid_Strings(reader["SALUTATION"].ToString())),    
                DeducteeName = Convert.ToString(Remove_invalid_Strings(reader["NAME"].ToString())),
                PAN = (Remove_invalid_Strings(Convert.ToString(reader["PAN"])) == "" ? "AAAAA7777A" : Remove_invalid_Strings(Convert.ToString(reader["PAN"]))),
                FlatDoorBlockNo = (Remove_invalid_Strings(Convert.ToString(reader["ADDRESS1"])) == "NA" ? "23,branch10" : Remove_invalid_Strings(Convert.ToString(reader["ADDRESS1"]))),
                NameOfBuilding = (Remove_invalid_Strings(Convert.ToString(reader["ADDRESS2"])) == "NA" ? "BURMA POST OFFIC" : Remove_invalid_Strings(Convert.ToString(reader["ADDRESS2"]))),
                StreetRoadName = (Remove_invalid_Strings(Convert.ToString(reader["ADDRESS3"])) == "NA" ? "12124" : Remove_invalid_Strings(Convert.ToString(reader["ADDRESS3"]))),
                Area = (Remove_invalid_Strings(Convert.ToString(reader["ADDRESS4"])) == "NA" ? "msh" : Remove_invalid_Strings(Convert.ToString(reader["ADDRESS4"]))),
                City = (Remove_invalid_Strings(Convert.ToString(reader["ADDRESS5"])) == "NA" ? "chennai" : Remove_invalid_Strings(Convert.ToString(reader["ADDRESS5"]))),
                StateID = Convert.ToInt32(Remove_invalid_Strings(reader["STATEID"].ToString())),
                StateName = Remove_invalid_Strings(Convert.ToString(reader["STATENAME"])),
                Pincode = (Remove_invalid_Strings(Convert.ToString(reader["PINCODE"])) == "" ? "" : Remove_invalid_Strings(Convert.ToString(reader["PINCODE"])) != "0" ? Convert.ToString(reader["PINCODE"]) : ""),
                Phone = Remove_invalid_Strings(Convert.ToString(reader["PHONENO"])),
                Email = Remove_invalid_Strings(Convert.ToString(reader["EMAILADDRESS"])),
                SectionID = Convert.ToInt32(Remove_invalid_Strings(reader["SECTIONID"].ToString())),
                SectionName = Convert.ToString(Remove_invalid_Strings(reader["SECTIONID"].ToString())) + Remove_invalid_Strings(Convert.ToString(reader["SECTIONNAME"])),
                AmountOfPayment = Convert.ToDouble(Remove_invalid_Strings(reader["PAYMENTMADE"].ToString())),
                AmountPaidCreditedDate = Convert.ToDateTime(Remove_invalid_Strings(reader["PAYMENTDATE"].ToString())),
                IncomeTaxRate = Convert.ToDouble(Remove_invalid_Strings(reader["INCOMETAXRATE"].ToString())),
                IncomeTaxAmount = Convert.ToDouble(Remove_invalid_Strings(reader["INCOMETAX"].ToString())),
                SurchargeRate = Convert.ToDouble(Remove_invalid_Strings(reader["SURCHARGERATE"].ToString())),
                SurchargeAmount = Convert.ToDouble(Remove_invalid_Strings(reader["SURCHARGE"].ToString())),
                CessRate = Convert.ToDouble(Remove_invalid_Strings(reader["EDUCATIONCESSRATE"].ToString())),
                CessAmount = Convert.ToDouble(Remove_invalid_Strings(reader["EDUCATIONCESS"].ToString())),
                TaxDeductedDate = Common.ConvertToDateTime(Remove_invalid_Strings(reader["DEDUCTEDDATE"].ToString())),
                IsBookEntry = Convert.ToBoolean(Remove_invalid_Strings(reader["ISBOOKENTRY"].ToString())),
                NonDeductionReason = (NonDeductionReasonForForm26)Convert.ToInt32(Remove_invalid_Strings(reader["NONDEDREASON"].ToString())),
                ChallanSerialNo = Convert.ToInt32(Remove_invalid_Strings(reader["ChallanSerialNo"].ToString())),
                IsGrossingUp = Convert.ToBoolean(reader["ISGROSSINGUP"].ToString()),
                EMAILDED = (Remove_invalid_Strings(Convert.ToString(reader["EMAILDED"])) == "NA" ? "deductee@mail.example" : Remove_invalid_Strings(Convert.ToString(reader["EMAILDED"]))),
                CONTACTNODED = (Remove_invalid_Strings(Convert.ToString(reader["CONTACTNODED"])) == "NA" ? "9000000000" : Remove_invalid_Strings(Convert.ToString(reader["CONTACTNODED"]))),
                ADDRESSDED = Remove_invalid_Strings(Convert.ToString(reader["ADDRESSDED"])),
                Particulars = Remove_invalid_Strings(Convert.ToString(reader["Particulars"])),
                ADDRESS5 = (Convert.ToChar(reader["TDSRATEASPER"]) == 'A' ? "IT Act" : "DTAA"),
                CountryName = Remove_invalid_Strings(Convert.ToString(reader["CountryName"])),
                TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]),
                IsTransporter=false,
                #endregion
            };
        }
   
        /// <summary>
        /// Follows the same replacement rules as the Form26 mapper for certificate, correction
        /// type, PAN, address, pincode, email and contact fields, with the same culture and
        /// empty-string failure modes for numeric and date columns.
        /// </summary>
        private DeductionForm24 GetBulkForm24CorrFromReader(DbDataReader reader)
        {
            // SectionName is name then tax name in parentheses, so "X" with "T" gives "X(T)".
            // ISGROSSINGUP text "True" gives "Yes", empty gives "", and anything else gives "No".
            // IsTransporter is not set. NonDeductionReason is cast to the Form24 enum.
            return new DeductionForm24
            {
                #region Common For 24/26/27
                CertNo = (Remove_invalid_Strings(reader["CERTNO"].ToString()) == "" ? "0" : Remove_invalid_Strings(reader["CERTNO"].ToString())),
                TaxDeductedRate = Convert.ToDouble(Remove_invalid_Strings(reader["TAXRATE"].ToString())),
                CorrectionType = (Remove_invalid_Strings(reader["CORRECTIONTYPE"].ToString()) == "" ? "N" : Remove_invalid_Strings(reader["CORRECTIONTYPE"].ToString())),
                DeductionSerialNo = Convert.ToInt32(Remove_invalid_Strings(reader["DEDUCTIONSERIALNO"].ToString())),
                DeducteeSerialNo = Convert.ToInt32(Remove_invalid_Strings(reader["DEDUCTEESERIALNO"].ToString())),
                Title = (Salutation)Convert.ToInt16(Remove_invalid_Strings(reader["SALUTATION"].ToString())),    
                DeducteeName = Convert.ToString(Remove_invalid_Strings(reader["NAME"].ToString())),
                PAN = (Remove_invalid_Strings(Convert.ToString(reader["PAN"])) == "" ? "AAAAA7777A" : Remove_invalid_Strings(Convert.ToString(reader["PAN"]))),
                FlatDoorBlockNo = (Remove_invalid_Strings(Convert.ToString(reader["ADDRESS1"])) == "NA" ? "23,branch10" : Remove_invalid_Strings(Convert.ToString(reader["ADDRESS1"]))),
                NameOfBuilding = (Remove_invalid_Strings(Convert.ToString(reader["ADDRESS2"])) == "NA" ? "BURMA POST OFFIC" : Remove_invalid_Strings(Convert.ToString(reader["ADDRESS2"]))),
                StreetRoadName = (Remove_invalid_Strings(Convert.ToString(reader["ADDRESS3"])) == "NA" ? "12124" : Remove_invalid_Strings(Convert.ToString(reader["ADDRESS3"]))),
                Area = (Remove_invalid_Strings(Convert.ToString(reader["ADDRESS4"])) == "NA" ? "msh" : Remove_invalid_Strings(Convert.ToString(reader["ADDRESS4"]))),
                City = (Remove_invalid_Strings(Convert.ToString(reader["ADDRESS5"])) == "NA" ? "chennai" : Remove_invalid_Strings(Convert.ToString(reader["ADDRESS5"]))),
                StateID = Convert.ToInt32(Remove_invalid_Strings(reader["STATEID"].ToString())),
                StateName = Remove_invalid_Strings(Convert.ToString(reader["STATENAME"])),
                Pincode = (Remove_invalid_Strings(Convert.ToString(reader["PINCODE"])) == "" ? "" : Remove_invalid_Strings(Convert.ToString(reader["PINCODE"])) != "0" ? Convert.ToString(reader["PINCODE"]) : ""),
                Phone = Remove_invalid_Strings(Convert.ToString(reader["PHONENO"])),
                Email = Remove_invalid_Strings(Convert.ToString(reader["EMAILADDRESS"])),
                SectionID = Convert.ToInt32(Remove_invalid_Strings(reader["SECTIONID"].ToString())),
                SectionName = Remove_invalid_Strings(Convert.ToString(reader["SECTIONNAME"]) + "(" + Convert.ToString(reader["TAXNAME"]) + ")"),  
                AmountOfPayment = Convert.ToDouble(Remove_invalid_Strings(reader["PAYMENTMADE"].ToString())),
                AmountPaidCreditedDate = Convert.ToDateTime(Remove_invalid_Strings(reader["PAYMENTDATE"].ToString())),
                IncomeTaxRate = Convert.ToDouble(Remove_invalid_Strings(reader["INCOMETAXRATE"].ToString())),
                IncomeTaxAmount = Convert.ToDouble(Remove_invalid_Strings(reader["INCOMETAX"].ToString())),
                SurchargeRate = Convert.ToDouble(Remove_invalid_Strings(reader["SURCHARGERATE"].ToString())),
                SurchargeAmount = Convert.ToDouble(Remove_invalid_Strings(reader["SURCHARGE"].ToString())),
                CessRate = Convert.ToDouble(Remove_invalid_Strings(reader["EDUCATIONCESSRATE"].ToString())),
                CessAmount = Convert.ToDouble(Remove_invalid_Strings(reader["EDUCATIONCESS"].ToString())),
                TaxDeductedDate = Common.ConvertToDateTime(Remove_invalid_Strings(reader["DEDUCTEDDATE"].ToString())),
                IsBookEntry = Convert.ToBoolean(Remove_invalid_Strings(reader["ISBOOKENTRY"].ToString())),
                NonDeductionReason = (NonDeductionReasonForForm24)Convert.ToInt32(Remove_invalid_Strings(reader["NONDEDREASON"].ToString())),
                ChallanSerialNo = Convert.ToInt32(Remove_invalid_Strings(reader["ChallanSerialNo"].ToString())),
                ISGROSSINGUP = (reader["ISGROSSINGUP"].ToString() == "True" ? "Yes" : reader["ISGROSSINGUP"].ToString() == "" ? "" : "No"),
                EMAILDED = (Remove_invalid_Strings(Convert.ToString(reader["EMAILDED"])) == "NA" ? "deductee@mail.example" : Remove_invalid_Strings(Convert.ToString(reader["EMAILDED"]))),
                CONTACTNODED = (Remove_invalid_Strings(Convert.ToString(reader["CONTACTNODED"])) == "NA" ? "9000000000" : Remove_invalid_Strings(Convert.ToString(reader["CONTACTNODED"]))),
                ADDRESSDED = Remove_invalid_Strings(Convert.ToString(reader["ADDRESSDED"])),
                Particulars = Remove_invalid_Strings(Convert.ToString(reader["Particulars"])),
                ADDRESS5 = (Convert.ToChar(reader["TDSRATEASPER"]) == 'A' ? "IT Act" : "DTAA"),
                CountryName = Remove_invalid_Strings(Convert.ToString(reader["CountryName"])),
                TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]),
                #endregion
            };
        }

        /// <summary>
        /// Same replacement rules as the Form26 mapper, with the Form27 reason enum and
        /// IsTransporter fixed to false.
        /// </summary>
        private DeductionForm27 GetBulkForm27CorrFromReader(DbDataReader reader)
        {
            // Differs from Form26 only in SectionName, built as name then tax name in parentheses
            // like Form24. IsGrossingUp uses Convert.ToBoolean on the text, which accepts "True"
            // or "False" and throws on an empty string.
            return new DeductionForm27
            {
                #region Common For 24/26/27

                CertNo = (Remove_invalid_Strings(reader["CERTNO"].ToString()) == "" ? "0" : Remove_invalid_Strings(reader["CERTNO"].ToString())),
                TaxDeductedRate = Convert.ToDouble(Remove_invalid_Strings(reader["TAXRATE"].ToString())),
                CorrectionType = (Remove_invalid_Strings(reader["CORRECTIONTYPE"].ToString()) == "" ? "N" : Remove_invalid_Strings(reader["CORRECTIONTYPE"].ToString())),
                DeductionSerialNo = Convert.ToInt32(Remove_invalid_Strings(reader["DEDUCTIONSERIALNO"].ToString())),
                DeducteeSerialNo = Convert.ToInt32(Remove_invalid_Strings(reader["DEDUCTEESERIALNO"].ToString())),
                Title = (Salutation)Convert.ToInt16(Remove_invalid_Strings(reader["SALUTATION"].ToString())),    
                DeducteeName = Convert.ToString(Remove_invalid_Strings(reader["NAME"].ToString())),
                PAN = (Remove_invalid_Strings(Convert.ToString(reader["PAN"])) == "" ? "AAAAA7777A" : Remove_invalid_Strings(Convert.ToString(reader["PAN"]))),
                FlatDoorBlockNo = (Remove_invalid_Strings(Convert.ToString(reader["ADDRESS1"])) == "NA" ? "23,branch10" : Remove_invalid_Strings(Convert.ToString(reader["ADDRESS1"]))),
                NameOfBuilding = (Remove_invalid_Strings(Convert.ToString(reader["ADDRESS2"])) == "NA" ? "BURMA POST OFFIC" : Remove_invalid_Strings(Convert.ToString(reader["ADDRESS2"]))),
                StreetRoadName = (Remove_invalid_Strings(Convert.ToString(reader["ADDRESS3"])) == "NA" ? "12124" : Remove_invalid_Strings(Convert.ToString(reader["ADDRESS3"]))),
                Area = (Remove_invalid_Strings(Convert.ToString(reader["ADDRESS4"])) == "NA" ? "msh" : Remove_invalid_Strings(Convert.ToString(reader["ADDRESS4"]))),
                City = (Remove_invalid_Strings(Convert.ToString(reader["ADDRESS5"])) == "NA" ? "chennai" : Remove_invalid_Strings(Convert.ToString(reader["ADDRESS5"]))),
                StateID = Convert.ToInt32(Remove_invalid_Strings(reader["STATEID"].ToString())),
                StateName = Remove_invalid_Strings(Convert.ToString(reader["STATENAME"])),
                Pincode = (Remove_invalid_Strings(Convert.ToString(reader["PINCODE"])) == "" ? "" : Remove_invalid_Strings(Convert.ToString(reader["PINCODE"])) != "0" ? Convert.ToString(reader["PINCODE"]) : ""),
                Phone = Remove_invalid_Strings(Convert.ToString(reader["PHONENO"])),
                Email = Remove_invalid_Strings(Convert.ToString(reader["EMAILADDRESS"])),
                SectionID = Convert.ToInt32(Remove_invalid_Strings(reader["SECTIONID"].ToString())),
                SectionName = Remove_invalid_Strings(Convert.ToString(reader["SECTIONNAME"]) + "(" + Convert.ToString(reader["TAXNAME"]) + ")"),  
                AmountOfPayment = Convert.ToDouble(Remove_invalid_Strings(reader["PAYMENTMADE"].ToString())),
                AmountPaidCreditedDate = Convert.ToDateTime(Remove_invalid_Strings(reader["PAYMENTDATE"].ToString())),
                IncomeTaxRate = Convert.ToDouble(Remove_invalid_Strings(reader["INCOMETAXRATE"].ToString())),
                IncomeTaxAmount = Convert.ToDouble(Remove_invalid_Strings(reader["INCOMETAX"].ToString())),
                SurchargeRate = Convert.ToDouble(Remove_invalid_Strings(reader["SURCHARGERATE"].ToString())),
                SurchargeAmount = Convert.ToDouble(Remove_invalid_Strings(reader["SURCHARGE"].ToString())),
                CessRate = Convert.ToDouble(Remove_invalid_Strings(reader["EDUCATIONCESSRATE"].ToString())),
                CessAmount = Convert.ToDouble(Remove_invalid_Strings(reader["EDUCATIONCESS"].ToString())),
                TaxDeductedDate = Common.ConvertToDateTime(Remove_invalid_Strings(reader["DEDUCTEDDATE"].ToString())),
                IsBookEntry = Convert.ToBoolean(Remove_invalid_Strings(reader["ISBOOKENTRY"].ToString())),
                NonDeductionReason = (NonDeductionReasonForForm27)Convert.ToInt32(Remove_invalid_Strings(reader["NONDEDREASON"].ToString())),
                ChallanSerialNo = Convert.ToInt32(Remove_invalid_Strings(reader["ChallanSerialNo"].ToString())),
                IsGrossingUp = Convert.ToBoolean(reader["ISGROSSINGUP"].ToString()),
                EMAILDED = (Remove_invalid_Strings(Convert.ToString(reader["EMAILDED"])) == "NA" ? "deductee@mail.example" : Remove_invalid_Strings(Convert.ToString(reader["EMAILDED"]))),
                CONTACTNODED = (Remove_invalid_Strings(Convert.ToString(reader["CONTACTNODED"])) == "NA" ? "9000000000" : Remove_invalid_Strings(Convert.ToString(reader["CONTACTNODED"]))),
                ADDRESSDED = Remove_invalid_Strings(Convert.ToString(reader["ADDRESSDED"])),
                Particulars = Remove_invalid_Strings(Convert.ToString(reader["Particulars"])),
                ADDRESS5 = (Convert.ToChar(reader["TDSRATEASPER"]) == 'A' ? "IT Act" : "DTAA"),
                CountryName = Remove_invalid_Strings(Convert.ToString(reader["CountryName"])),
                TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]),
                IsTransporter = false,
                #endregion
            };
        }
  
      
        /// <summary>
        /// Passes false for WithChallanEditMode. Null reader gives null, and each row yields a
        /// challan carrying only its serial number.
        /// </summary>
        protected virtual List<eReturnChallan> GetCorrChallanDetailsFromReader(DbDataReader reader)
        {
            List<eReturnChallan> challanCollection = null;
            if (reader != null)
            {
                challanCollection = new List<eReturnChallan>();
                while (reader.Read())
                {
                    challanCollection.Add(GetCorrChallanSlNoDetailsFromReader(reader, false));
                }
            }
            return challanCollection;
        }
        /// <summary>
        /// Reads only CHALLANSERIALNO. Every other property of the returned challan keeps its
        /// default.
        /// </summary>
        protected virtual eReturnChallan GetCorrChallanSlNoDetailsFromReader(DbDataReader reader, bool WithChallanEditMode)
        {
            eReturnChallan challanDetail = new eReturnChallan();            
            challanDetail.ChallanSerialNo = ConvertToInt(reader["CHALLANSERIALNO"]);
            
            return challanDetail;
        }
        #endregion
    }
}
