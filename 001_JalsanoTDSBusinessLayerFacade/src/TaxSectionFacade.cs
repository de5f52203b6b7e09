/*
 * Reads tax-section lists through one TaxSectionDAO, passing arguments unchanged. The lists are
 * either unfiltered or scoped to a branch and form for Form 16A use.
 */
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using System;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class TaxSectionFacade
    {
        TaxSectionDAO _taxSectionDAO = DataAccess.TaxSectionDAO;
        public List<TaxSections> GetTaxSections()
        {
            return _taxSectionDAO.GetTaxSections();
        }

        public List<TaxSections> GetForm16ATaxSections(int branchID, int formID, bool IsAuditTrial)
        {
            return _taxSectionDAO.GetForm16ATaxSections(branchID, formID, IsAuditTrial);
        }

        /// <summary>
        /// typeValue and inputValue are ints passed through with the date range. How they select
        /// sections is decided in the DAO.
        /// </summary>
        public List<TaxSections> GetForm16ATaxSectionsForReports(int branchID, int formID, int typeValue, int inputValue, DateTime fromdate, DateTime toDate)
        {
            return _taxSectionDAO.GetForm16ATaxSectionsForReports(branchID, formID, typeValue, inputValue, fromdate, toDate);
        }

    }
}
