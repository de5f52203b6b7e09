/*
 * Passes LORVIBEX deduction imports for one branch and month, and the matching 194A deduction
 * count, to the LORVIBEX import DAO unchanged.
 */
using System.Collections.Generic;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.BusinessObjects.Customization;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class LORVIBEXImportFacade
    {
        private LORVIBEXImportDAO _importDAO = DataAccess.LORVIBEXImportDAO;
        public bool Import(int branchID, int month, bool delete194ADeductions, List<LORVIBEXDeduction> deductions)
        {
            return _importDAO.Import(branchID, month, delete194ADeductions, deductions);
        }

        /// <summary>
        /// Shares Import's branchID and month arguments, and its result comes straight from the
        /// DAO.
        /// </summary>
        public int Get194ADeductionsCount(int branchID, int month)
        {
            return _importDAO.Get194ADeductionsCount(branchID, month);
        }
    }
}
