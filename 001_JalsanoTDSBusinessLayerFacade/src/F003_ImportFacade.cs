using System.Collections.Generic;
using System.Linq;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customization;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// Facade class to enable user to import the valid xml file
    /// </summary>
    public class F003_ImportFacade
    {
        /// <summary>
        /// The DAO comes from the DataAccess property named F_003ImportDAO; the underscore sits in
        /// a different place from the type name.
        /// </summary>
        F003_ImportDAO _importDAO = DataAccess.F_003ImportDAO;

        /// <summary>
        /// Invoke the import to import data in data base from xml file
        /// </summary>
        /// <param name="branchID">BranchId</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="formID">Formid</param>
        /// <param name="delete194ADecductions">true of false</param>
        /// <param name="deductions">list containing imported data</param>
        public bool Import(int branchID, int quarter, int formID, bool delete194ADecductions, List<LORVIBEXDeduction> deductions, List<int> ids)
        {
            // delete194ADecductions and ids are passed through unchanged, so whether existing
            // section 194A deductions are removed before the insert is decided by the data layer.
            return _importDAO.Import(branchID, quarter, formID, delete194ADecductions, deductions, ids);
        }

        /// <summary>
        /// Get the information of TaxSection from the database to compare
        /// </summary>
        /// <param name="branchID">For which branch tax sections are to be loaded</param>
        /// <param name="quarter">quarter</param>
        /// <param name="formID">FormID</param>
        /// <returns>List containing the loaded information from the database</returns>
        public List<TaxSections> GetTaxSection(int branchID, int quarter, int formID)
        {
            // Parameter order here is branch, quarter, form, while EReturnFacade.GetTaxSections
            // expects form, quarter, branch, year; keep the order straight when moving calls
            // between them.
            return _importDAO.GetTaxSections(branchID, quarter, formID);
        }

        /// <summary>
        /// gets the branchid from branch code
        /// </summary>
        public int GetBranchID(string branchCode)
        {
            return _importDAO.GetBranchID(branchCode);
        }

        /// <summary>
        /// Deletes existing records from database for bsr, ddo, challan and deduction
        /// </summary>
        /// <param name="formID">Form id</param>
        /// <param name="quarter">For which quarter</param>
        public bool DeleteExistingRecords(List<LORVIBEXDeduction> deductions, int formID, int quarter)
        {
            // The same deduction list used for Import is passed here so the data layer can find
            // the matching bsr, ddo, challan and deduction rows for the given form and quarter.
            return _importDAO.DeleteExistingRecords(deductions, formID, quarter);
        }

        public List<CountryCode> GetAllBankCountryCode()
        {
            return _importDAO.GetAllBankCountryCode();
        }
    }
}
