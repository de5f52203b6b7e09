/*
 * Declares the data-access contract for importing deduction and challan records for several forms
 * (F005, F007, F008, F010, F013) and for tracking per-branch, per-month import status, leaving
 * every query and update to concrete subclasses. Subclasses also inherit one shared helper that
 * turns the current row of a data reader into an ImportStatus, so status lookups can share one
 * column mapping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customization;
using Jalsano.Framework;
using Jalsano.TDS.DataLayer;
using Jalsano.TDS.DataLayer.DataObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Description: F005_ImportDAO.
    /// </summary>
    public abstract class F005_ImportDAO
    {

        /// <summary>
        /// Takes the whole list of deductions for one branch, quarter, section and form in a single
        /// call, with a flag that decides whether existing deductions and challans are overridden,
        /// and reports success as a bool.
        /// </summary>
        public abstract bool Import(List<LORVIBEXDeduction> deduction, bool overrideDedChall, int branchID, int quarter,
                                    int sectionID, int formID);
        /// <summary>
        /// The transaction parameter defaults to null, so callers can leave it out, or pass a
        /// transaction they already hold so this delete can run in the same unit of work as other
        /// steps.
        /// </summary>
        public abstract bool DeleteDedChallans(List<LORVIBEXDeduction> deductions, int branchID, int quarter, int sectionID,
                                               int formID, DbTransaction transaction = null);
        public abstract Dictionary<string, int> GetDeductionSerNo(List<LORVIBEXDeduction> deductions);
        public abstract string GetBranchCode(int branchID);
        /// <summary>
        /// Overload of the F005 delete further down: this one targets a single branch ID, form and
        /// section, while the other takes a string of branch codes and a quarter only.
        /// </summary>
        public abstract bool DeleteExistingF005Records(int branchID, int formID, int quarter, int sectionID);
        public abstract bool SaveChallanDetails(List<Challan> challan);
        public abstract DataTable GetDeductionDetailF005(int branchID, int quarter);
        public abstract DataTable GetChallanDetailF005(int branchID, int formID, int quarter, int sectionID);
        /// <summary>
        /// Overload of the string-based lookup further down: both take the reference numbers as one
        /// string, but this one filters by a single numeric branch ID instead of a branch-code
        /// string.
        /// </summary>
        public abstract DataTable GetExistingDeductees(int branchID, string refNos);
        /// <summary>
        /// Each update variant takes a source and a destination DataTable and returns success, so
        /// callers can choose the matching rule (plain, KB, F007 or no PAN update) without changing
        /// the call shape.
        /// </summary>
        public abstract bool UpdateExistingDeductees(DataTable srcTable, DataTable destTable);
        public abstract bool UpdateExistingDeducteesKB(DataTable srcTable, DataTable destTable);
        public abstract DataTable GetDeductionDetailF008(string branchCodes, int month);
        public abstract DataTable GetChallanDetailF008(string branchCodes);
        public abstract List<int> GetAllMonthsF008Data(int branchID);
        public abstract bool SaveChallanDetailsF008(List<Challan> challan);
        public abstract bool SaveDeductionDetailF008(string branchCodes, int userID, short month);
        public abstract DataTable GetExistingDeducteesF007(string branchCodes,string refrenceNos);
        public abstract bool UpdateExistingDeducteesF007(DataTable srcTable, DataTable destTable);
        public abstract bool UpdateExistingDeducteesNoPanUpdate(DataTable srcTable, DataTable destTable);
        public abstract DataTable GetExistingBranches(int monthID);
        public abstract void UpdateDeducteeMaster(string textToUpdate);
        public abstract void UpdatePanReference();
        public abstract void UpdateDeducteeMasterSBP(string textToUpdate);
        public abstract int SaveImportStatusDetail(ImportStatus ImportStatus);
        /// <summary>
        /// Status updates return an int rather than a bool, unlike the import and delete members
        /// above.
        /// </summary>
        public abstract int UpdateImportStatusDetail(int branchID, int monthID, bool isValid, int CurStatus, DateTime importedDate);
        public abstract ImportStatus GetImportStatus(int branchID, int monthID);
        public abstract int GetActiveMonthId(int branchID);
        public abstract ImportStatus GetCurImportDetails(int branchID);
        public abstract int UpdateCurReq(int branchID);
        public abstract int UpdateCurReqForNew(int branchID);
        public abstract int UpdateRecCount(int branchID, int monthID, int recCount);
        public abstract DataTable GetExistingDeductees(string branchCodes, string refNos);
        public abstract bool DeleteExistingF010Records(string branchCodes, int month, bool isNonTds);
        public abstract bool DeleteExistingF013Records(string branchCodes, int month);
        public abstract DataTable GetExistingDeducteesBasedonNamePan(string branchCodes, string names, string pans);
        public abstract bool DeleteExistingF005Records(string branchCodes, int quarter);
        public abstract bool CheckEntryType(int branchId, int formId, int quarter, int partpaymentId);

        /// <summary>
        /// Virtual, so a subclass can override it when its status columns differ. The reader must
        /// already be positioned on a row, because every field is read by a fixed upper-case column
        /// name.
        /// </summary>
        protected virtual ImportStatus GetImportStatusDetailFromReader(DbDataReader reader)
        {
            ImportStatus aRImportStatus = new ImportStatus();

            // Each column goes through a Common conversion helper matched to the property type,
            // rather than a direct cast from the raw reader value.
            aRImportStatus.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
            aRImportStatus.MonthId = Common.ConvertToInt(reader["MONTHID"]);
            aRImportStatus.IsValid = Common.ConvertToBoolean(reader["ISVALID"]);
            aRImportStatus.IsRequestActive = Common.ConvertToBoolean(reader["ISREQACTIVE"]);
            aRImportStatus.QueueId = Common.ConvertToString(reader["QUEUEID"]);
            aRImportStatus.CurReq = Common.ConvertToBoolean(reader["CURREQ"]);
            aRImportStatus.CurStatus = Common.ConvertToInt(reader["CURSTATUS"]);
            aRImportStatus.RecCount = Common.ConvertToInt(reader["RECCOUNT"]);
            aRImportStatus.ImportedDate = Common.ConvertToDateTime(reader["IMPORTEDDATE"]);
            return aRImportStatus;
        }
    }
}
