using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The company, branch and common (dashboard, annexure, branch name, PAN) jobs through
    /// CompanyFacade and CommonFacade, against the services .ci/services starts.
    /// </summary>
    [Collection("db")]
    public class CompanyJobsTests
    {
        private static readonly Random Rnd = new Random();
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        private static Audit NewAudit(AuditType type) =>
            new Audit { UserID = 1, AuditDate = DateTime.Now, AuditType = type, AuditRemarks = "test" };

        /// <summary>Saves a new branch through the facade and returns its id.</summary>
        private static int SaveBranch(string code, int parentID = -1, bool zonal = false, string name = null)
        {
            var branch = new CompanyBranch
            {
                ID = -1, ParentID = parentID, Name = name ?? "Branch " + code, Code = code, IsZonalOffice = zonal,
                EmailAddress = code + "@example.com", CompanyAudit = NewAudit(AuditType.Inserted)
            };
            return new CompanyFacade().SaveCompanyBranch(code, branch, "");
        }

        // J2: maintain branches ------------------------------------------------------------------

        [Fact]
        public void Branches_are_saved_read_back_and_updated()
        {
            var company = new CompanyFacade();
            string code = "C" + Unique(7);
            int parent = SaveBranch("P" + code, zonal: true);
            int id = SaveBranch(code, parent);
            Assert.True(parent > 0 && id > 0);

            CompanyBranch read = company.GetCompanyBranch(id);
            Assert.Equal(code, read.Code);
            Assert.Equal(parent, read.ParentID);
            Assert.Equal("P" + code, read.ParentBranchCode);
            Assert.Equal(-1, company.GetCompanyBranch(parent).ParentID);
            Assert.Equal(id, company.GetBranchID(code));
            Assert.Contains(company.GetCompanyBranchesDetail(), b => b.ID == id && b.EmailAddress == code + "@example.com");

            read.Name = "Renamed " + code;
            read.CompanyAudit = NewAudit(AuditType.Updated);
            Assert.Equal(id, company.SaveCompanyBranch(code, read, ""));
            Assert.Equal("Renamed " + code, company.GetCompanyBranch(id).Name);
        }

        [Fact]
        public void A_branch_code_already_saved_is_not_saved_again()
        {
            string code = "D" + Unique(7);
            Assert.True(SaveBranch(code) > 0);
            Assert.True(SaveBranch(code) <= 0);
            Assert.Null(new CompanyFacade().GetCompanyBranch(-1));
            Assert.Equal(0, new CompanyFacade().GetBranchID("none" + code));
        }
    }
}
