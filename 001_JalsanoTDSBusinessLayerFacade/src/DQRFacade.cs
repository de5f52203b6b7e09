/*
 * Reads deductions, challans, deductees, employees and salary data for a branch through one DQRDAO
 * captured from DataAccess when the facade is constructed. Most calls also filter by form and
 * quarter. Every method forwards its arguments in order and returns the DAO's list or table
 * itself, with no copying, validation or caching.
 */
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;
using System.Data;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class DQRFacade
    {
        private DQRDAO _dqrDAO = DataAccess.DQRDAO;

        public List<Deduction> GetDQRDeductions(int branchID, short form, short quarter)
        {
            return _dqrDAO.GetDQRDeductions(branchID, form, quarter);
        }

        public List<Challan> GetChallansForDQR(int branchID, short form, short quarter)
        {
            return _dqrDAO.GetChallansForDQR(branchID, form, quarter);
        }

        public List<NonEmployee> GetDeducteeCodeMisMatch(int branchID)
        {
            return _dqrDAO.GetDeducteeCodeMisMatch(branchID);
        }

        public List<Deduction> GetPANpercRecords(int branchID, short form, short quarter)
        {
            return _dqrDAO.GetPANpercRecords(branchID, form, quarter);
        }
        public List<Deduction> GetTransRecords(int branchID, short form, short quarter)
        {
            return _dqrDAO.GetTransRecords(branchID, form, quarter);
        }
        /// <summary>
        /// Unlike the typed queries around it, this returns a DataTable, so callers read columns by
        /// the names the DAO gives them.
        /// </summary>
        public DataTable GetQ4SalaryDetails(int branchID)
        {
            return _dqrDAO.GetQ4SalaryDetails(branchID);
        }
        public List<Employee> GetNoSalaryEmployees(int branchID)
        {
            return _dqrDAO.GetNoSalaryEmployees(branchID);
        }
    }
}
