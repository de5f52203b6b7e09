/*
 * Declares the abstract data-access contract for company data: reading and saving the company
 * detail, listing branches, and copying trace details between two DataTables. It also supplies one
 * shared helper that turns the first reader row into a Company and loads the head branch through a
 * separate SqlCompanyBranch lookup.
 */
using System;
using System.Data;
using System.Data.Common;
using Jalsano.TDS.DataLayer.DataObjects.MSSql;
using Jalsano.TDS.BusinessObjects.Company;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    public abstract class CompanyDAO
    {
        public abstract Company GetCompanyDetail();
        public abstract DataTable GetBranchesNotLoggedIn();
        public abstract int SaveCompanyDetail(Company company);
        public abstract bool SaveTracesDetailsInCompany(DataTable srcTable, DataTable destTable);
        public abstract DataTable GETCOMPANYBRANCHESFORTRACES();     

        protected Company GetCompanyFromReader(DbDataReader dataReader)
        {
            Company c = new Company();
            SqlCompanyBranch b = new SqlCompanyBranch();
            // Only the first row is used; a null or empty reader returns a Company with default
            // values and no head branch.
            if (dataReader != null && dataReader.HasRows)
            {
                dataReader.Read();
                c.Name = dataReader["COMPANYNAME"].ToString();
                c.HeadBranch = b.GetCompanyBranchDetail(Convert.ToInt32(dataReader["HEADBRANCHID"]));
            }
            return c;
        }      
    }
}
