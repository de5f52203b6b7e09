using Jalsano.TDS.BusinessObjects;
using System.Collections.Generic;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Contains function to connect to database and retrieve data from tables
    /// </summary>
    public abstract class BulkDeleteDAO
    {
        #region Employee Master Bulk Delete
        /// <summary>
        /// Bulk Delete Employee / Non-Employee
        /// </summary>
        /// <param name="employees"></param>
        /// <param name="branchID"></param>
        /// <param name="isDeleteAll"></param>
        public abstract bool EmployeeMasterBulkDelete(List<int> employees, int branchID, bool isDeleteAll, bool IsQuarterLocked, string lockedQuarters,Audit audit);
        #endregion

        #region Non Employee Master Bulk Delete
        /// <summary>
        /// Bulk Delete Employee / Non-Employee
        /// </summary>
        /// <param name="nonEmployees"></param>
        /// <param name="branchID"></param>
        /// <param name="isDeleteAll"></param>
        public abstract int NonEmployeeMasterBulkDelete(List<int> nonEmployees, int branchID, bool isDeleteAll, bool IsQuarterLocked, string lockedQuarters, Audit audit);
        #endregion

        #region Deduction Bulk Delete
        /// <summary>
        /// Bulk Delete Deduction
        /// </summary>
        /// <param name="deductionIDs"></param>
        public abstract bool DeductionBulkDelete(List<int> deductionIDs, int branchID, int formID, int quarter, bool isDeleteAll,bool IsChecker, Audit audit,int section);
        #endregion

        #region Challan Bulk Delete
        /// <summary>
        /// Bulk Delete Challan
        /// </summary>
        /// <param name="challans"></param>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="isDeleteAll"></param>
        public abstract int ChallanBulkDelete(List<int> challans, int branchID, int formID, int quarter, bool isDeleteAll,Audit audit,int section);
        #endregion

        #region Salary Bulk
        /// <summary>
        /// Bulk Delete Salary
        /// </summary>
        /// <param name="deductees"></param>
        /// <param name="branchID"></param>
        /// <param name="isDeleteAll"></param>
        public abstract bool SalaryBulkDelete(List<int> deductees, int branchID, bool isDeleteAll);
        #endregion

        #region Bank Detail Bulk Delete
        /// <summary>
        /// Bulk Delete Bank
        /// </summary>
        public abstract bool BankBulkDelete();
        #endregion

        #region Deductor Bulk Delete
        /// <summary>
        /// Bulk Delete Deductor
        /// </summary>
        /// <param name="branchID"></param>
        public abstract bool DeductorBulkDelete(int branchID);
        #endregion

        #region Block Bulk Delete
        /// <summary>
        /// Bulk Delete Block
        /// </summary>
        /// <param name="branchID"></param>
        public abstract bool BulkDeleteBlock(int branchID, int formID, int quarter);
        /// <summary>
        /// Unlike BulkDeleteBlock, this overload is keyed only on the branch and takes no form or
        /// quarter.
        /// </summary>
        public abstract bool BulkDeleteAutoBlock(int branchID);

        #endregion

        /// <summary>
        /// Updates Deduction Status
        /// </summary>
        /// <param name="deductionAudit"></param>
        /// <param name="recordIDs"></param>
        public abstract bool UpdateDeductionStatus(Audit deductionAudit, List<int> recordIDs);

    }

}
