using System.Collections.Generic;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customization;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Contract for importing bank deductions, challans and salary data for form F004 per quarter
    /// and branch.
    /// </summary>
    public abstract class F004_ImportDAO
    {
        /// <summary>
        /// Removes stored deductions matching the given list for one form and quarter; returns
        /// whether it succeeded. Given a transaction, it runs in it.
        /// </summary>
        public abstract bool DeleteExistingRecords(List<LORVIBEXDeduction> deductions, int formID, int quarter, DbTransaction transaction = null);
        /// <summary>
        /// When deleteExistingDeduction is true, existing deductions for the given branches are to
        /// be replaced rather than kept alongside the new ones.
        /// </summary>
        public abstract bool Import(List<LORVIBEXDeduction> deductions,int formID, int quarter, List<int> branchIDs,bool deleteExistingDeduction); 
         /// <summary>
        /// Saves Challan Details into Database
        /// </summary>
        /// <param name="challans">List of Challans</param>
        /// <param name="overrideChallans">True - Override existing challans with same Bsrcode and Challanno if any else False</param>
        /// <returns></returns>
        public abstract bool SaveChallans(List<LORVIBEXChallan> challans, bool overrideChallans);
         /// <summary>
        /// Deletes existing Challans
        /// </summary>
        /// <param name="challans">list of challans</param>
        /// <returns>Count of deleted challans</returns>
        public abstract int DeleteExistngChallanF004(List<LORVIBEXChallan> challans, DbTransaction transaction = null);
         /// <summary>
        /// Get TaxSection For F004
        /// </summary>
        /// <returns>List of TaxSection</returns>
        public abstract List<TaxSections> GetTaxSectionForF004(int quarter, int branchId);
         /// <summary>
        /// Import Salary
        /// </summary>
        /// <param name="deduction">List of deductions</param>
        /// <param name="result">Result</param>
        /// <param name="OverrideExistingRecords">Override Existing Records</param>
        /// <returns>True if imported else False</returns>
        public abstract bool ImportSalary(List<LORVIBEXDeduction> deduction, string result, bool OverrideExistingRecords);
    }
}
