/*
 * Sends bulk deletes for employees, non-employees, deductions, challans, salary, banks, deductors
 * and blocks to one BulkDeleteDAO, passing the arguments through unchanged. The class and all its
 * delete methods carry System.ComponentModel data-object attributes, so design-time data-source
 * tooling such as ObjectDataSource can list them. None of those methods is marked as the default
 * delete. Most methods return bool, but the non-employee and challan deletes return an int from
 * the DAO.
 */
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System.Collections.Generic;
using System.ComponentModel;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    [DataObject(true)]
    public class BulkDeleteFacade
    {
        /// <summary>
        /// Taken from DataAccess.BulkDeleteDAO at construction. Every method delegates through this
        /// field.
        /// </summary>
        BulkDeleteDAO _bulkDeleteDAO = DataAccess.BulkDeleteDAO;

        [DataObjectMethod(DataObjectMethodType.Delete, false)]
        public bool EmployeeMasterBulkDelete(List<int> employees, int branchID, bool isDeleteAll,bool IsQuarterLocked,string lockedQuarters,Audit audit)
        {
            return _bulkDeleteDAO.EmployeeMasterBulkDelete(employees, branchID, isDeleteAll, IsQuarterLocked, lockedQuarters, audit);
        }

        /// <summary>
        /// Returns an int rather than the bool returned by the employee delete, so callers must
        /// read the value by what the DAO returns, not as plain success or failure.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete, false)]
        public int NonEmployeeMasterBulkDelete(List<int> nonEmployees, int branchID, bool isDeleteAll, bool IsQuarterLocked, string lockedQuarters, Audit audit)
        {
            return _bulkDeleteDAO.NonEmployeeMasterBulkDelete(nonEmployees, branchID, isDeleteAll, IsQuarterLocked, lockedQuarters, audit);
        }

        /// <summary>
        /// Takes IsChecker and section on top of the branch, form and quarter scope. deductionsIDs
        /// and isDeleteAll are both passed on, and how they combine is decided in the DAO.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete, false)]
        public bool DeductionBulkDelete(List<int> deductionsIDs, int branchID, int formID, int quarter, bool isDeleteAll, bool IsChecker, Audit audit, int section)
        {
            return _bulkDeleteDAO.DeductionBulkDelete(deductionsIDs, branchID, formID, quarter, isDeleteAll, IsChecker, audit, section);
        }

        /// <summary>
        /// Returns an int like NonEmployeeMasterBulkDelete, and takes the same scope as
        /// DeductionBulkDelete but without IsChecker.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete, false)]
        public int ChallanBulkDelete(List<int> challans, int branchID, int formID, int quarter, bool isDeleteAll, Audit audit, int section)
        {
            return _bulkDeleteDAO.ChallanBulkDelete(challans, branchID, formID, quarter, isDeleteAll, audit, section);
        }

        [DataObjectMethod(DataObjectMethodType.Delete, false)]
        public bool SalaryBulkDelete(List<int> dedutees, int branchID, bool isDeleteAll)
        {
            return _bulkDeleteDAO.SalaryBulkDelete(dedutees, branchID, isDeleteAll);
        }

        [DataObjectMethod(DataObjectMethodType.Delete, false)]
        public bool BankBulkDelete()
        {
            return _bulkDeleteDAO.BankBulkDelete();
        }

        [DataObjectMethod(DataObjectMethodType.Delete, false)]
        public bool DeductorBulkDelete(int branchID)
        {
            return _bulkDeleteDAO.DeductorBulkDelete(branchID);
        }

        [DataObjectMethod(DataObjectMethodType.Delete, false)]
        public bool BulkDeleteBlock(int branchID, int formID, int quarter)
        {
            return _bulkDeleteDAO.BulkDeleteBlock(branchID, formID, quarter);
        }

        [DataObjectMethod(DataObjectMethodType.Delete, false)]
        public bool BulkDeleteAutoBlock(int branchID)
        {
            return _bulkDeleteDAO.BulkDeleteAutoBlock(branchID);
        }

        /// <summary>
        /// Has no DataObjectMethod attribute, so design-time tooling does not offer it as a delete
        /// operation, even though it goes through the same DAO.
        /// </summary>
        public bool UpdateDeductionStatus(Audit deductionAudit, List<int> recordIDs)
        {
            return _bulkDeleteDAO.UpdateDeductionStatus(deductionAudit, recordIDs);
        }
    }
}
