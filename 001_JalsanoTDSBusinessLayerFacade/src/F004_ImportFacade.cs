/*
 * Hands imported LORVIBEXDeduction and LORVIBEXChallan lists, along with the F004 tax-section
 * lookup, to the F004 import DAO and returns its results unchanged.
 */
using System.Collections.Generic;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.BusinessObjects.Customization;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class F004_ImportFacade
    {
        private F004_ImportDAO _F004ImportDAO = DataAccess.F004_ImportDAO;
        public bool Import(List<LORVIBEXDeduction> deductions, int formID, int quarter, bool deleteExistingRecords, List<int> branchIDs)
        {
            // The DAO takes branchIDs before the delete flag, the reverse of this method's order,
            // so keep the arguments aligned when either signature changes.
            return _F004ImportDAO.Import(deductions,formID,quarter,branchIDs,deleteExistingRecords);
        }

        public bool SaveChallans(List<LORVIBEXChallan> challans, bool OverridingExistingRecords)
        {
            return _F004ImportDAO.SaveChallans(challans, OverridingExistingRecords);
        }

        public List<TaxSections> GetTaxSectionForF004(int quarter, int branchId)
        {
            return _F004ImportDAO.GetTaxSectionForF004(quarter, branchId);
        }

        /// <summary>
        /// Forwards to the DAO's ImportSalary method, passing result along as given.
        /// </summary>
        public bool ImportSalaryDetails(List<LORVIBEXDeduction> deductions, string result, bool OverridingExistingRecords)
        {
            return _F004ImportDAO.ImportSalary(deductions, result, OverridingExistingRecords);
        }
    }
}
