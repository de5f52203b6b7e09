/*
 * Declares the contract for moving data in: it checks that a financial year's database and a
 * branch exist, counts or detects employee and non-employee records, and imports a branch's data.
 */
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class DataTransferDAO
    {
        public abstract bool IsDataBaseExists(int finYear );
        public abstract bool IsBranchExists(int branchID, int finYear);
        public abstract bool IsRecordExists(int branchID, bool IsEmployee, bool IsNonEmployee);
        public abstract int GetRecordCount(int branchID, bool IsEmployee, bool IsNonemployee);
        public abstract bool ImportData(int branchID, int finYear, bool IsEmployee, bool IsNonEmployee);
    }
}
