/*
 * Passes data-transfer checks and imports through to a DataTransferDAO, giving it every argument
 * unchanged and returning its result as is. The existence and count checks take the same branch,
 * year and employee flags that ImportData uses, so a caller can query them before importing.
 */
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class DataTransferFacade
    {        
        /// <summary>
        /// Read from DataAccess once per facade instance, when the field initializer runs.
        /// </summary>
        private DataTransferDAO _dataTransferDAO = DataAccess.DataTransferDAO;

        public bool IsDataBaseExists(int finYear)
        {
            return _dataTransferDAO.IsDataBaseExists(finYear);
            
        }

        public int GetRecordCount(int branchID, bool IsEmployee, bool IsNonemployee)
        {
            return _dataTransferDAO.GetRecordCount(branchID, IsEmployee, IsNonemployee);
        }

        public bool ImportData(int branchID,int finYear, bool IsEmployee, bool IsNonEmployee)
        {
            return _dataTransferDAO.ImportData(branchID, finYear, IsEmployee, IsNonEmployee);
        }

        public bool IsRecordExists(int branchID, bool IsEmployee, bool IsNonEmployee)
        { 
            return _dataTransferDAO.IsRecordExists(branchID, IsEmployee, IsNonEmployee);
        }

        public bool IsBranchExists(int branchID, int finYear)
        {
            return _dataTransferDAO.IsBranchExists(branchID, finYear);
        }

    }
}
