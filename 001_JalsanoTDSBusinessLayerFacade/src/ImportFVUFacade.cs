/*
 * Forwards FVU import work to one ImportFVUDAO. This covers importing a batch header and its
 * deductor, reading deductee, employee, salary and serial-number data for a branch, linking
 * deductions, setting default values and updating employee rows. Each method hands its arguments
 * to the DAO method of the same name and returns its result unchanged; the void methods return
 * nothing to check.
 */
using System;
using System.Data;

using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using Jalsano.TDS.DataLayer.DataObjects;


namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class ImportFVUFacade
    {
        /// <summary>
        /// Taken from DataAccess when the facade is constructed and shared by every call on that
        /// instance.
        /// </summary>
        private ImportFVUDAO _importFVUDAO = DataAccess.ImportFVUDAO;

        public bool ImportFvu(eReturnBatchHeader batchHeader)
        {
            return _importFVUDAO.ImportFvu(batchHeader);
        }

        public bool ImportFvuDeductor(eReturnBatchHeader batchHeader)
        {
            return _importFVUDAO.ImportFvuDeductor(batchHeader);
        }

        /// <summary>
        /// branchIDs defaults to null and is passed on as null when omitted.
        /// </summary>
        public DataTable GetDeducteeDetail(int branchID, bool IsNonEmployee, bool IsTrue, string branchIDs = null)
        {
            return _importFVUDAO.GetDeducteeDetail(branchID, IsNonEmployee, IsTrue, branchIDs);
        }
        /// <summary>
        /// allPan is forwarded as one string, as in LinkedDeduction and GetDeducteeID.
        /// </summary>
        public DataTable GetDeducteeDetailForTdsImport(int branchID, bool IsNonEmployee, bool IsTrue, string allPan)
        {
            return _importFVUDAO.GetDeducteeDetailForTdsImport(branchID, IsNonEmployee, IsTrue,allPan);
        }
        public int GetChallanSNo(int branchID, int formID,int quarter)
        {
            return _importFVUDAO.GetChallanSNo(branchID, formID, quarter);
        }

        public Deduction GetDeductionSNo(int branchID, int formID, int quarter)
        {
            return _importFVUDAO.GetDeductionSNo(branchID, formID, quarter);
        }


        public void LinkedDeduction(int branchID, int formID, int quarter, string allPan)
        {
            _importFVUDAO.LinkedDeduction(branchID, formID, quarter, allPan);
        }

        /// <summary>
        /// defaultDate is handed to the DAO together with the branch, form and quarter scope.
        /// </summary>
        public void SetDefaultValues(int branchID, int formID, int quarter, DateTime defaultDate)
        {
            _importFVUDAO.SetDefaultValues(branchID, formID, quarter, defaultDate);
        }

        public int GetSerialNo(int branchID, bool IsNonEmployee)
        {
            return _importFVUDAO.GetSerialNo(branchID, IsNonEmployee);
        }

        public DataTable GetSalaryDetailID(int branchID)
        {
            return _importFVUDAO.GetSalaryDetailID(branchID);
        }

        public DataTable GetDeducteeID(int branchID, bool IsNonemployee, string allPan)
        {
            return _importFVUDAO.GetDeducteeID(branchID, IsNonemployee, allPan);
        }

        public bool IsSequenceCorrect()
        {
            return _importFVUDAO.IsSequenceCorrect();
        }

        public DataTable GetEmployeeDetail(int branchID)
        {
            return _importFVUDAO.GetEmployeeDetail(branchID);
        }

        /// <summary>
        /// Passes the caller's DataTable and branch straight to the DAO, with no checks here.
        /// </summary>
        public void UpdateEmployeeDetail(DataTable table, int branchID)
        {
            _importFVUDAO.UpdateEmployeeDetail(table, branchID);
        }

        public int GetNoChallanPay(int branchID)
        {
            return _importFVUDAO.GetNoChallanPay(branchID);	
        }
    }
}
