/*
 * Declares the abstract data-access contract for importing FVU return data: importing a batch
 * header, looking up deductees, employees and serial numbers for a branch, linking deductions and
 * setting default values. One virtual helper turns the current reader row into a Deduction that
 * carries only its serial number and part-payment ID.
 */
using System;
using System.Data.Common;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using System.Transactions;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    public abstract class ImportFVUDAO
    {
        public abstract bool ImportFvu(eReturnBatchHeader batchHeader);
        public abstract bool ImportFvuDeductor(eReturnBatchHeader batchHeader);
        /// <summary>
        /// branchIDs is optional and defaults to null, so callers may pass only the single
        /// branchID.
        /// </summary>
        public abstract DataTable GetDeducteeDetail(int branchID, bool IsNonEmployee, bool IsTrue, string branchIDs = null);
        public abstract DataTable GetDeducteeDetailForTdsImport(int branchID, bool IsNonEmployee, bool IsTrue, string allPan);
        public abstract int GetChallanSNo(int branchID, int formID, int quarter);        
        public abstract Deduction GetDeductionSNo(int branchID, int formID, int quarter);
        public abstract void LinkedDeduction(int branchID, int formID, int quarter, string allPan);
        public abstract void SetDefaultValues(int branchID, int formID, int quarter, DateTime defaultDate);
        public abstract int GetSerialNo(int branchID, bool IsNonEmployee);
        public abstract DataTable GetSalaryDetailID(int branchID);
        public abstract DataTable GetDeducteeID(int branchID, bool IsNonemployee, string allPan);
        public abstract bool IsSequenceCorrect();        
        public abstract DataTable GetEmployeeDetail(int branchID);
        public abstract void UpdateEmployeeDetail(DataTable empTable, int branchID);

        public abstract int GetNoChallanPay(int branchID);

        /// <summary>
        /// Reads the current row without calling Read, so the caller must first position the reader
        /// on a row. SERIALNO goes into DeductionSerialNo, not SerialNo, and both columns throw on
        /// DBNull.
        /// </summary>
        public virtual Deduction GetDetail(DbDataReader reader)
        {
            Deduction deduction = new Deduction();

            deduction.DeductionSerialNo = Convert.ToInt32(reader["SERIALNO"]);
            deduction.PartPaymentID  = Convert.ToInt32(reader["PARTPAYMENTID"]);

            return deduction;
        }
    }
}
