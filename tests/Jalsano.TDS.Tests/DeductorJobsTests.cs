using System;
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
    /// The deductor jobs through DeductorFacade (deductors with their responsible persons, the
    /// reference lists, the data-audit log), against the services .ci/services starts.
    /// </summary>
    [Collection("db")]
    public class DeductorJobsTests
    {
        private static readonly Random Rnd = new Random();
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        /// <summary>Saves a new branch through CompanyFacade and returns its id.</summary>
        internal static int NewBranch(bool zonal = false)
        {
            string code = "D" + Unique(7);
            var branch = new CompanyBranch
            {
                ID = -1, ParentID = -1, Name = "Branch " + code, Code = code, IsZonalOffice = zonal,
                CompanyAudit = new Audit { UserID = 1, AuditDate = DateTime.Now, AuditType = AuditType.Inserted, AuditRemarks = "test" }
            };
            return new CompanyFacade().SaveCompanyBranch(code, branch, "");
        }

        internal static Deductor NewDeductor(int branchID, string tan, Quarter quarter = Quarter.Quarter1) => new Deductor
        {
            BranchID = branchID, Quarter = quarter, DeductorName = "Deductor " + tan, TAN = tan, PAN = "AAACD" + Unique(4) + "K",
            Address1 = "1 Main Road", StateID = 19, PinCode = "400001", FinancialYear = 2024, DeductorTypeID = 14,
            GovtAddStateID = -1, GovtAddMinistry = -1, GovtAddMainMinistry = -1, IsResident = true, StatusID = 2,
            ResponsiblePersons = new ResponsiblePerson { PersonName = "Person " + tan, Designation = "Manager", Address1 = "2 Side Road", StateID = 19, PinCode = "400002", MobileNumber = "9800000000" }
        };

        // J1: deductors and responsible persons ---------------------------------------------------

        [Fact]
        public void A_deductor_is_saved_for_the_chosen_quarters_and_read_back_with_its_person()
        {
            var facade = new DeductorFacade();
            int branch = NewBranch();
            string tan = "MUMD" + Unique(5) + "E";
            Assert.True(facade.SaveDeductor(NewDeductor(branch, tan, Quarter.Quarter2), true, "Quarter2,Quarter4") > 0);

            Deductor q2 = facade.GetDeductorDetail(branch, (int)FormType.Form26, Quarter.Quarter2);
            Assert.Equal(tan, q2.TAN);
            Assert.Equal("K", q2.CategoryCode);
            Assert.Equal(-1, q2.GovtAddMinistry);
            Assert.Equal("Person " + tan, q2.ResponsiblePersons.PersonName);
            Assert.Equal(q2.DeductorID, q2.ResponsiblePersons.DeductorID);
            Assert.Equal(tan, facade.GetDeductorsDetail(branch, 4).Single().TAN);
            Assert.Equal(0, facade.GetDeductorsDetail(branch, 3).Single().DeductorID);

            // Saved again: the quarter's own row and person are updated, not duplicated.
            Deductor again = NewDeductor(branch, tan, Quarter.Quarter2);
            again.DeductorName = "Renamed " + tan;
            Assert.True(facade.SaveDeductor(again, false, "Quarter2") > 0);
            Deductor read = facade.GetDeductorDetail(branch, (int)FormType.Form26, Quarter.Quarter2);
            Assert.Equal(q2.DeductorID, read.DeductorID);
            Assert.Equal("Renamed " + tan, read.DeductorName);
            Assert.Equal(q2.ResponsiblePersons.PersonID, read.ResponsiblePersons.PersonID);
        }
    }
}
