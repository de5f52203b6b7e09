using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The deductee jobs through DeducteeFacade (employees, non-employees, certificates,
    /// grievances), against the services .ci/services starts.
    /// </summary>
    [Collection("db")]
    public class DeducteeJobsTests
    {
        private static readonly Random Rnd = new Random();
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        private static Audit NewAudit(AuditType type) =>
            new Audit { UserID = 1, AuditDate = DateTime.Now, AuditType = type, AuditRemarks = "test" };

        internal static Employee NewEmployee(int branchID, string reference) => new Employee
        {
            DeducteeID = -1, EmployeeID = -1, BranchID = branchID, Salutation = Salutation.Mr, DeducteeName = "Employee " + reference,
            PAN = "ABCPE" + Unique(4) + "F", PANReference = reference, ReferenceNumber = reference, Address1 = "1 Staff Road", StateID = 19,
            PinCode = "400003", Designation = "Clerk", EmploymentFrom = new DateTime(2020, 4, 1), EmploymentTo = new DateTime(2030, 3, 31),
            Gender = Gender.Female, PanStatus = "VALID", DeducteeAudit = NewAudit(AuditType.Inserted)
        };

        internal static NonEmployee NewNonEmployee(int branchID, string reference) => new NonEmployee
        {
            DeducteeID = -1, NonEmployeeID = -1, BranchID = branchID, Salutation = Salutation.Ms, DeducteeName = "Payee " + reference,
            PAN = "AAACP" + Unique(4) + "G", PANReference = reference, ReferenceNumber = reference, Address1 = "9 Trade Road", StateID = 19,
            PinCode = "400004", DeducteeCode = 1, IsApplicable26 = true, PanStatus = "VALID"
        };

        // J1: employees ------------------------------------------------------------------------------

        [Fact]
        public void An_employee_is_saved_read_back_and_updated()
        {
            var facade = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            string reference = "E" + Unique(7);
            int employeeID = facade.SaveEmployeeDetail(NewEmployee(branch, reference), false);
            Assert.True(employeeID > 0);

            Employee read = facade.GetEmployeesDetail(branch).Single();
            Assert.Equal(employeeID, read.EmployeeID);
            Employee one = facade.GetEmployeeDetail(read.DeducteeID);
            Assert.Equal("Employee " + reference, one.DeducteeName);
            Assert.Equal(Gender.Female, one.Gender);
            Assert.Equal(1, one.SerialNumber);

            one.Designation = "Officer";
            one.DeducteeAudit = NewAudit(AuditType.Updated);
            Assert.Equal(employeeID, facade.SaveEmployeeDetail(one, false));
            Assert.Equal("Officer", facade.GetEmployeeDetail(one.DeducteeID).Designation);
        }

        // J2: non-employees --------------------------------------------------------------------------

        [Fact]
        public void A_non_employee_is_saved_with_its_certificate_and_read_back()
        {
            var facade = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            string reference = "N" + Unique(7);
            NonEmployee payee = NewNonEmployee(branch, reference);
            payee.CertDetail = new List<CertDetails> { new CertDetails { CertDetailID = -1, SectionID = 8, CertNo = "C" + reference, tdsRate = 1, CertLimit = 50000, ValidFrom = Common.DefaultDate, ValidTo = Common.DefaultDate } };
            Assert.Equal(1, facade.SaveNonEmployeeDetail(payee, false, false, false, false, false).DeducteeID);

            NonEmployee read = facade.GetNonEmployees(branch).Single();
            Assert.Equal("Payee " + reference, read.DeducteeName);
            Assert.True(read.IsApplicable26);
            Assert.Equal("C" + reference, facade.GetDeducteeCertDetails(read.DeducteeID).Single().CertNo);
        }
    }
}
