/*
 * Tests of the deductee jobs in DeducteeFacade, run against a live database. Each test creates a
 * fresh branch through DeductorJobsTests.NewBranch, so a branch-scoped read such as Single() sees
 * only that test's rows. Random digits in names, references and PANs keep rows apart across test
 * runs. The builders below create entities with ids of -1, and each save-then-read pair is
 * asserted as a round trip. Membership in the "db" collection makes DbFixture set the AppDomain
 * "conStr" before any facade call; the grievance test also reads that string back and passes it
 * explicitly.
 */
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
        /// <summary>
        /// One Random shared by every helper call in this class. It is static so that values drawn
        /// in quick succession come from one sequence.
        /// </summary>
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Returns a random number with exactly `digits` digits. The lower bound of Next is
        /// inclusive and the upper bound exclusive, so Unique(4) gives 1000 to 9999 and Unique(7)
        /// gives 1000000 to 9999999. The callers use 4 and 7, and both bounds fit in an int.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        /// <summary>
        /// RecordID defaults to 0 for inserts and updates. The delete tests pass the deductee id so
        /// the audit names the removed row.
        /// </summary>
        private static Audit NewAudit(AuditType type, int recordID = 0) =>
            new Audit { UserID = 1, RecordID = recordID, AuditDate = DateTime.Now, AuditType = type, AuditRemarks = "test" };

        /// <summary>
        /// Builds an unsaved employee in the given branch. The reference fills both PANReference
        /// and ReferenceNumber and is part of the name, so lookups by reference, PAN reference or
        /// name all find it. The PAN is five letters, four random digits and a letter.
        /// </summary>
        internal static Employee NewEmployee(int branchID, string reference) => new Employee
        {
            DeducteeID = -1, EmployeeID = -1, BranchID = branchID, Salutation = Salutation.Mr, DeducteeName = "Employee " + reference,
            PAN = "ABCPE" + Unique(4) + "F", PANReference = reference, ReferenceNumber = reference, Address1 = "1 Staff Road", StateID = 19,
            PinCode = "400003", Designation = "Clerk", EmploymentFrom = new DateTime(2020, 4, 1), EmploymentTo = new DateTime(2030, 3, 31),
            Gender = Gender.Female, PanStatus = "VALID", DeducteeAudit = NewAudit(AuditType.Inserted)
        };

        /// <summary>
        /// Builds an unsaved non-employee, marked applicable to Form 26 and carrying no audit. The
        /// paging test changes IsApplicable26 and IsApplicable27 on one payee to separate the Form
        /// 26 and Form 27 lists.
        /// </summary>
        internal static NonEmployee NewNonEmployee(int branchID, string reference) => new NonEmployee
        {
            DeducteeID = -1, NonEmployeeID = -1, BranchID = branchID, Salutation = Salutation.Ms, DeducteeName = "Payee " + reference,
            PAN = "AAACP" + Unique(4) + "G", PANReference = reference, ReferenceNumber = reference, Address1 = "9 Trade Road", StateID = 19,
            PinCode = "400004", DeducteeCode = 1, IsApplicable26 = true, PanStatus = "VALID"
        };

        /// <summary>Saves a deduction for the deductee through DeductionFacade and returns its id.</summary>
        internal static int SaveDeduction(int branchID, int deducteeID, FormType form, int certDetailID = 0, Quarter quarter = Quarter.Quarter1)
        {
            // Form24 deductions get section 2 and all other forms get section 8. Section 8 is the
            // section the certificate test gives its first certificate, so that certificate can be
            // attached through certDetailID. The default of 0 attaches no certificate.
            var deduction = new Deduction
            {
                DeductionID = -1, BranchId = branchID, FormType = form, Quarter = quarter, DeducteeID = deducteeID,
                SectionID = form == FormType.Form24 ? 2 : 8, PaymentMade = 10000, PaymentDate = new DateTime(2024, 5, 10),
                Mode = "A", CertDetailID = certDetailID
            };
            int id = new DeductionFacade().SaveDeductionDetail(deduction, false, 2024);
            // The id must be positive, so a failed save stops the calling test here instead of
            // letting it go on to assertions about deletion or certificate use.
            Assert.True(id > 0);
            return id;
        }

        // J1: employees ------------------------------------------------------------------------------

        [Fact]
        public void An_employee_is_saved_read_back_and_updated()
        {
            var facade = new DeducteeFacade();
            // A fresh branch starts with no employees, which the Single() and the serial number of
            // 1 below rely on.
            int branch = DeductorJobsTests.NewBranch();
            string reference = "E" + Unique(7);
            int employeeID = facade.SaveEmployeeDetail(NewEmployee(branch, reference), false);
            Assert.True(employeeID > 0);

            // The branch-wide list yields the one employee just saved, and its DeducteeID is used
            // for the single-record read.
            Employee read = facade.GetEmployeesDetail(branch).Single();
            Assert.Equal(employeeID, read.EmployeeID);
            Employee one = facade.GetEmployeeDetail(read.DeducteeID);
            Assert.Equal("Employee " + reference, one.DeducteeName);
            Assert.Equal(Gender.Female, one.Gender);
            // The first employee saved in a new branch gets serial number 1.
            Assert.Equal(1, one.SerialNumber);

            one.Designation = "Officer";
            // The object read back keeps its real ids, so this save takes the update path and
            // returns the same EmployeeID. A fresh Updated audit replaces the Inserted one it came
            // with.
            one.DeducteeAudit = NewAudit(AuditType.Updated);
            Assert.Equal(employeeID, facade.SaveEmployeeDetail(one, false));
            Assert.Equal("Officer", facade.GetEmployeeDetail(one.DeducteeID).Designation);
        }

        [Fact]
        public void Employees_are_paged_counted_and_found_by_reference_and_PAN()
        {
            var facade = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            // The branch code is what the code-keyed lookups further down (GetEmployee,
            // GetEmployeeIDBasedOnReference, GetEmployeeSerialNo) take instead of the numeric id.
            string code = new CompanyFacade().GetCompanyBranch(branch).Code;
            string reference = "R" + Unique(7);
            // Both references share one random prefix, so a reference filter on the prefix matches
            // both employees, while the A and B suffixes tell them apart.
            Employee first = NewEmployee(branch, reference + "A");
            Employee second = NewEmployee(branch, reference + "B");
            second.IsPensioner = true;
            second.AccountNo = "AC1";
            second.PPONumber = "PPO1";
            Assert.True(facade.SaveEmployeeDetail(first, false) > 0);
            Assert.True(facade.SaveEmployeeDetail(second, false) > 0);

            // With the pensioner flag false and the prefix as filter, only the first employee is
            // counted, because the second is a pensioner.
            Assert.Equal(1, facade.GetEmployeesCount(branch, "", "", false, reference));
            // The pensioner page returns the second employee, whose serial number is 2 because it
            // was saved second.
            Employee pensioner = facade.GetEmployees(0, 10, branch, "", "", true, reference).Single();
            Assert.Equal("PPO1", pensioner.PPONumber);
            Assert.Equal(2, pensioner.SerialNumber);
            // Starting at 1 instead of 0 skips the single pensioner match, so the result is empty.
            Assert.Empty(facade.GetEmployees(1, 10, branch, "", "", true, reference));
            // The all-branch count and paged table ignore the pensioner split and see both
            // employees.
            Assert.Equal(2, facade.GetAllEmployeeCount(reference));
            Assert.Equal(2, facade.GetAllEmployeePaged(0, 10, reference).Rows.Count);
            Assert.Equal(2, facade.GetEmployeesCount(branch, "", false));
            Assert.Equal(2, facade.GetEmployees(0, 10, branch, "", false).Count);
            // Each autocomplete entry is a string whose fourth field, when split on double quotes,
            // is the name. Only the A employee's name starts with the search text.
            Assert.Equal(new[] { "Employee " + reference + "A" }, facade.GetAutoCompleteEmployees(branch, "Employee " + reference + "A", 5).Select(a => a.Split('"')[3]));
            Assert.Single(facade.GetEmployeeRefNoForAutoComplete(branch, false, reference, 5, false));
            // The lookup by branch code and PAN finds exactly the second employee.
            Assert.Single(facade.GetEmployee(0, 10, code, "", second.PAN));

            Assert.Equal(2, facade.GetEmployeeIDBasedOnReference(code, true).Rows.Count);
            Assert.Equal(2, facade.GetDeducteeDetail(branch.ToString(), false).Count);
            Assert.Equal(2, facade.GetEmployeeSNo(branch.ToString()).Single().SerialNumber);
            Assert.Equal(2, Convert.ToInt32(facade.GetEmployeeSerialNo(code).Rows[0]["MAXSERIALNO"]));
            // Of the references R…A and R…B, the larger, R…B, is returned as the maximum PAN
            // reference.
            Assert.Equal(reference + "B", facade.GetMaxPanReference(branch, true));
            // Passing -1 as the deductee id counts the existing holder of the PAN, giving 1.
            Assert.Equal(1, facade.GetDeducteePANCount(-1, first.PAN, branch, true));
            // Passing the holder's own id excludes it, giving 0. This lets an edited record keep
            // its own PAN without being counted as a duplicate.
            Assert.Equal(0, facade.GetDeducteePANCount(facade.GetEmployeesDetail(branch).First(e => e.PAN == first.PAN).DeducteeID, first.PAN, branch, true));
        }

        [Fact]
        public void The_SB_save_keeps_the_date_of_birth()
        {
            var facade = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            Employee employee = NewEmployee(branch, "S" + Unique(7));
            employee.DateofBirth = new DateTime(1960, 7, 15);
            // With the second argument true, the date of birth is stored and read back unchanged.
            Assert.True(facade.SaveEmployeeDetail(employee, true) > 0);
            Assert.Equal(new DateTime(1960, 7, 15), facade.GetEmployeesDetail(branch).Single().DateofBirth);

            Employee plain = NewEmployee(branch, "S" + Unique(7));
            plain.DateofBirth = new DateTime(1970, 1, 1);
            Assert.True(facade.SaveEmployeeDetail(plain, false) > 0);
            // With false, the date of birth is not kept and reads back as Common.DefaultDate. The
            // filter by PAN is needed because the branch now holds two employees.
            Assert.Equal(Common.DefaultDate, facade.GetEmployeesDetail(branch).Single(e => e.PAN == plain.PAN).DateofBirth);
        }

        [Fact]
        public void Numeric_PAN_references_give_the_next_number()
        {
            var facade = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            // GetEmployeeMaxPanReference takes no branch, so this is the numeric maximum over all
            // branches. One more than it becomes the new maximum once saved.
            int next = facade.GetEmployeeMaxPanReference() + 1;
            Employee employee = NewEmployee(branch, "E" + Unique(7));
            employee.PANReference = next.ToString();
            Assert.True(facade.SaveEmployeeDetail(employee, false) > 0);
            Assert.Equal(next, facade.GetEmployeeMaxPanReference());
            // The per-branch table has a row for this branch whose MAXPANREFERENCE equals the
            // number just saved.
            Assert.Contains(facade.GetEmployeeMaxPanRef().Rows.Cast<DataRow>(), r => Convert.ToInt32(r["BRANCHID"]) == branch && Convert.ToInt64(r["MAXPANREFERENCE"]) == next);
        }

        [Fact]
        public void PAN_status_and_pensioner_transfer_are_updated()
        {
            var facade = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            facade.SaveEmployeeDetail(NewEmployee(branch, "T" + Unique(7)), false);
            int deducteeID = facade.GetEmployeesDetail(branch).Single().DeducteeID;

            // The status change is seen on the next single-record read.
            Assert.True(facade.UpdatePanStatus(deducteeID, "INVALID"));
            Assert.Equal("INVALID", facade.GetEmployeeDetail(deducteeID).PanStatus);
            // The transfer succeeds once and moves the employee into the pensioner count. A second
            // transfer of the same employee returns false.
            Assert.True(facade.EmployeeTransferToPensioner(deducteeID));
            Assert.Equal(1, facade.GetEmployeesCount(branch, "", "", true, ""));
            Assert.False(facade.EmployeeTransferToPensioner(deducteeID));
            // An id with no row gives false rather than an exception.
            Assert.False(facade.UpdatePanStatus(-1, "VALID"));
        }

        [Fact]
        public void An_employee_with_a_reference_already_in_the_branch_is_not_saved()
        {
            var facade = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            string reference = "D" + Unique(7);
            Assert.True(facade.SaveEmployeeDetail(NewEmployee(branch, reference), false) > 0);
            // A second employee with the same reference in the same branch is refused: the save
            // returns 0 and no row is added.
            Assert.Equal(0, facade.SaveEmployeeDetail(NewEmployee(branch, reference), false));
            Assert.Single(facade.GetEmployeesDetail(branch));
            // The same reference is accepted in another branch, so the duplicate check is per
            // branch.
            Assert.True(facade.SaveEmployeeDetail(NewEmployee(DeductorJobsTests.NewBranch(), reference), false) > 0);
        }

        [Fact]
        public void An_employee_is_deleted_unless_a_deduction_names_it()
        {
            var facade = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            facade.SaveEmployeeDetail(NewEmployee(branch, "X" + Unique(7)), false);
            facade.SaveEmployeeDetail(NewEmployee(branch, "Y" + Unique(7)), false);
            int[] ids = facade.GetEmployeesDetail(branch).Select(e => e.DeducteeID).ToArray();
            // Only the second employee gets a deduction. That deduction is what blocks its
            // deletion below.
            SaveDeduction(branch, ids[1], FormType.Form24);

            // The employee delete returns 1 when the row is removed, 0 when a deduction still
            // names it, and -3 when the id is already gone.
            Assert.Equal(1, facade.DeleteEmployeeDetail(ids[0], NewAudit(AuditType.Deleted, ids[0])));
            Assert.Null(facade.GetEmployeeDetail(ids[0]));
            Assert.Equal(0, facade.DeleteEmployeeDetail(ids[1], NewAudit(AuditType.Deleted, ids[1])));
            Assert.NotNull(facade.GetEmployeeDetail(ids[1]));
            Assert.Equal(-3, facade.DeleteEmployeeDetail(ids[0], NewAudit(AuditType.Deleted, ids[0])));
            // After the delete, search text "1" matches no employee and "2" matches the one that
            // remains.
            Assert.Equal(0, facade.GetEmployeesCount(branch, "1", true));
            Assert.Equal(1, facade.GetEmployeesCount(branch, "2", true));
        }

        // J2: non-employees --------------------------------------------------------------------------

        [Fact]
        public void A_non_employee_is_saved_with_its_certificate_and_read_back()
        {
            var facade = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            string reference = "N" + Unique(7);
            NonEmployee payee = NewNonEmployee(branch, reference);
            // The payee is saved together with one certificate whose dates are left at
            // Common.DefaultDate.
            payee.CertDetail = new List<CertDetails> { new CertDetails { CertDetailID = -1, SectionID = 8, CertNo = "C" + reference, tdsRate = 1, CertLimit = 50000, ValidFrom = Common.DefaultDate, ValidTo = Common.DefaultDate } };
            // The returned DeducteeID is 1 here, for the first payee in a fresh branch. The id
            // used for later reads is taken from GetNonEmployees instead.
            Assert.Equal(1, facade.SaveNonEmployeeDetail(payee, false, false, false, false, false).DeducteeID);

            NonEmployee read = facade.GetNonEmployees(branch).Single();
            Assert.Equal("Payee " + reference, read.DeducteeName);
            Assert.True(read.IsApplicable26);
            Assert.Equal("C" + reference, facade.GetDeducteeCertDetails(read.DeducteeID).Single().CertNo);
        }
        [Fact]
        public void Non_employees_are_paged_counted_and_looked_up()
        {
            var facade = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            string code = new CompanyFacade().GetCompanyBranch(branch).Code;
            string reference = "P" + Unique(7);
            NonEmployee first = NewNonEmployee(branch, reference + "A");
            NonEmployee second = NewNonEmployee(branch, reference + "B");
            // The second payee applies to Form 27 and not Form 26. The Form27 autocomplete then
            // finds only it, and the Form26 list only the first payee.
            second.IsApplicable26 = false;
            second.IsApplicable27 = true;
            facade.SaveNonEmployeeDetail(first, false, false, false, false, false);
            facade.SaveNonEmployeeDetail(second, false, false, false, false, false);

            Assert.Equal(2, facade.GetNonEmployeesCount(branch, "Payee " + reference, "", ""));
            // The first argument is a starting row: starting at 1 with room for 5 returns only the
            // B payee. RecordCount still reports 2, the total number of matches.
            NonEmployee page = facade.GetNonEmployees(1, 5, branch, "", "", reference).Single();
            Assert.Equal(reference + "B", page.ReferenceNumber);
            Assert.Equal(2, page.RecordCount);
            Assert.Equal(2, facade.GetNonEmployeesCount(branch, "", false));
            Assert.Equal(2, facade.GetNonEmployees(0, 5, branch, "", false).Count);
            Assert.Single(facade.GetAutoCompleteNonEmployees(branch, (int)FormType.Form27, "Payee", 5));
            // With form 0, the payment autocomplete returns both payees regardless of form.
            Assert.Equal(2, facade.GetAutoCompleteNonEmployeesforReportPayement(branch, 0, "Payee", 5).Count);
            Assert.Equal(2, facade.GetDeducteesForPOAutoComplete(branch, "Payee", 5).Count);
            Assert.Equal(new[] { "Payee " + reference + "A" }, facade.GetAllNonemployee(branch, (int)FormType.Form26).Select(n => n.DeducteeName));
            // Serial numbers follow save order: 1 for the A payee and 2 for the B payee.
            Assert.Equal(new[] { 1, 2 }, facade.GetDeducteeSerialNo(branch, false).Select(n => n.SerialNumber));
            Assert.Equal(2, facade.GetMaxSerialNo(code));
            Assert.Equal(reference + "B", facade.GetMaxPanReference(branch, false));
            Assert.Equal(reference + "B", facade.GetMaxBranchidsPanReference(branch.ToString()));
            Assert.NotEqual("", facade.GetMaxPanReferenceForCB(branch, false));
            Assert.Equal(2, facade.GetDeducteeIDBasedonReference(code, true).Rows.Count);
            // In this branch, the reference lookup returns both payees with true and none with
            // false.
            Assert.Equal(0, facade.GetDeducteeIDBasedonReference(code, false).Rows.Count);
            DataRow byRef = facade.GetDeducteeIDBasedonReferenceAndBranch(code, reference + "A", true).Rows.Cast<DataRow>().Single();
            Assert.Equal(first.PAN, byRef["PAN"]);
            Assert.Equal(2, facade.GetDeducteeIDBasedonNamePan(code, true).Rows.Count);
            Assert.Single(facade.GetDeducteeIDBasedonNamePanAndbranch(code, reference + "B", true).Rows.Cast<DataRow>());
            // Before any deduction, neither the F005 lookup nor the Form 16A lookup returns a row.
            Assert.Empty(facade.GetDeducteeIDBasedonNamePanF005(code, true).Rows.Cast<DataRow>());
            Assert.Empty(facade.GetDeducteeIDBasedonReferenceForForm16A(code, true).Rows.Cast<DataRow>());

            int deducteeID = Convert.ToInt32(byRef["DEDUCTEEID"]);
            // A Form 26 deduction in quarter 3 makes the payee appear in the Form 16A lookup and
            // in the quarter 3 PAN list for Form 16 generation.
            SaveDeduction(branch, deducteeID, FormType.Form26, quarter: Quarter.Quarter3);
            Assert.Single(facade.GetDeducteeIDBasedonReferenceForForm16A(code, true).Rows.Cast<DataRow>());
            Assert.Contains(facade.GetPanListForForm16Generation(3).Rows.Cast<DataRow>(), r => Convert.ToInt32(r["DEDUCTEEID"]) == deducteeID);
            Assert.Equal(1, facade.GetNonEmployeesCount(branch, "3", true));
        }

        [Fact]
        public void The_IB_save_returns_serial_number_and_name_and_GSTIN_is_saved_alone()
        {
            var facade = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            NonEmployee payee = NewNonEmployee(branch, "I" + Unique(7));
            payee.EntryBranchID = branch;
            payee.EntryDate = DateTime.Today;
            payee.BenificiaryAccNo = "00112233";
            payee.GSTIN = "27AAACP1234G1Z5";
            payee.TaxRate = 2;
            payee.TaxRateLimit = 100000;
            // With the second flag true, the save returns the payee's serial number and
            // NonEmployeeID (both 1 in a fresh branch) and its name.
            NonEmployee saved = facade.SaveNonEmployeeDetail(payee, false, true, false, false, false);
            Assert.Equal(1, saved.DeducteeID);
            Assert.Equal(1, saved.NonEmployeeID);
            Assert.Equal(payee.DeducteeName, saved.DeducteeName);

            NonEmployee read = facade.GetNonEmployees(branch).Single();
            // The fields set only for this save (account number, tax rate, entry date) are read
            // back as stored.
            Assert.Equal("00112233", read.BenificiaryAccNo);
            Assert.Equal(2, read.TaxRate);
            Assert.Equal(DateTime.Today, read.EntryDate);
            // The GSTIN is updated on its own by deductee id. The call returns 1 for an existing
            // row and 0 for an unknown id.
            Assert.Equal(1, facade.SaveNonEmployeeGSTIN("29AAACP1234G1Z1", read.DeducteeID));
            Assert.Equal("29AAACP1234G1Z1", facade.GetNonEmployeeDetail(read.DeducteeID).GSTIN);
            Assert.Equal(0, facade.SaveNonEmployeeGSTIN("29AAACP1234G1Z1", -1));
        }

        [Fact]
        public void The_SB_save_keeps_contact_person_and_fax()
        {
            var facade = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            NonEmployee payee = NewNonEmployee(branch, "S" + Unique(7));
            payee.FAX = "022-5555";
            payee.ContactPersonName = "Contact";
            payee.PersonDesignation = "Accountant";
            payee.MakeTDSFromFirstPay = true;
            // With the fourth flag true, the fax, the contact person and MakeTDSFromFirstPay are
            // kept.
            Assert.Equal(1, facade.SaveNonEmployeeDetail(payee, false, false, true, false, false).DeducteeID);

            NonEmployee read = facade.GetNonEmployees(branch).Single();
            Assert.Equal("022-5555", read.FAX);
            Assert.Equal("Contact", read.ContactPersonName);
            Assert.True(read.MakeTDSFromFirstPay);
        }

        [Fact]
        public void Bank_names_are_offered_by_prefix()
        {
            string name = "Bank " + Unique(7);
            new BankFacade().SaveBankDetail(new Bank { BankName = name, BranchName = "Fort", BankCode = Unique(7) });
            // A bank saved through BankFacade is offered when its full name is typed. The name
            // sits at index 3 after splitting on double quotes, as in the employee autocomplete.
            Assert.Equal(new[] { name }, new DeducteeFacade().GetBankNamesAutoComplete(name, 5).Select(a => a.Split('"')[3]));
        }

        [Fact]
        public void A_non_employee_is_deleted_unless_a_deduction_names_it()
        {
            var facade = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            facade.SaveNonEmployeeDetail(NewNonEmployee(branch, "X" + Unique(7)), false, false, false, false, false);
            facade.SaveNonEmployeeDetail(NewNonEmployee(branch, "Y" + Unique(7)), false, false, false, false, false);
            int[] ids = facade.GetNonEmployees(branch).Select(e => e.DeducteeID).ToArray();
            // Only the second payee gets a deduction, which is what blocks its deletion below.
            SaveDeduction(branch, ids[1], FormType.Form26);

            // The non-employee delete returns 1 when the row is removed, -1 when a deduction names
            // it, and -2 when the id is already gone. These codes differ from the 0 and -3 of
            // DeleteEmployeeDetail.
            Assert.Equal(1, facade.DeleteNonEmployeeDetail(ids[0], NewAudit(AuditType.Deleted, ids[0])));
            Assert.Null(facade.GetNonEmployeeDetail(ids[0]));
            Assert.Equal(-1, facade.DeleteNonEmployeeDetail(ids[1], NewAudit(AuditType.Deleted, ids[1])));
            Assert.NotNull(facade.GetNonEmployeeDetail(ids[1]));
            Assert.Equal(-2, facade.DeleteNonEmployeeDetail(ids[0], NewAudit(AuditType.Deleted, ids[0])));
        }

        // J3: certificates ---------------------------------------------------------------------------

        [Fact]
        public void Certificates_are_checked_for_duplicate_numbers_and_use_before_delete()
        {
            var facade = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            string reference = "C" + Unique(7);
            NonEmployee payee = NewNonEmployee(branch, reference);
            payee.CertDetail = new List<CertDetails>
            {
                new CertDetails { CertDetailID = -1, SectionID = 8, CertNo = "A" + reference, tdsRate = 1, CertLimit = 1000, ValidFrom = new DateTime(2024, 4, 1), ValidTo = new DateTime(2025, 3, 31) },
                new CertDetails { CertDetailID = -1, SectionID = 5, CertNo = "B" + reference, tdsRate = 0, CertLimit = 2000, ValidFrom = Common.DefaultDate, ValidTo = Common.DefaultDate }
            };
            facade.SaveNonEmployeeDetail(payee, false, false, false, false, false);
            int deducteeID = facade.GetNonEmployees(branch).Single().DeducteeID;
            List<CertDetails> certs = facade.GetDeducteeCertDetails(deducteeID);
            // The certificates come back in save order, with the section ids turned into section
            // names. The validity dates of the first certificate are kept.
            Assert.Equal(new[] { "194C", "194A" }, certs.Select(c => c.SectionName));
            Assert.Equal(new DateTime(2025, 3, 31), certs[0].ValidTo);

            // A new certificate (id -1) with a number already used in the branch counts as a
            // duplicate.
            Assert.True(facade.IsCertNumberExists(new CertDetails { CertDetailID = -1, CertNo = "A" + reference }, branch));
            // The existing certificate checked against itself is not a duplicate.
            Assert.False(facade.IsCertNumberExists(certs[0], branch));
            // The same number in another branch is not a duplicate, so the check is per branch.
            Assert.False(facade.IsCertNumberExists(new CertDetails { CertDetailID = -1, CertNo = "A" + reference }, DeductorJobsTests.NewBranch()));

            // The deduction attaches the first certificate by id, which puts it in use.
            SaveDeduction(branch, deducteeID, FormType.Form26, certs[0].CertDetailID);
            Assert.True(facade.IsCertInUse(certs[0].CertDetailID));
            Assert.False(facade.IsCertInUse(certs[1].CertDetailID));
            // Deleting a certificate in use returns a negative value and keeps it, while the
            // unused one is deleted with result 1. The final list confirms that only the first
            // certificate remains.
            Assert.True(facade.DeleteCertDetails(certs[0].CertDetailID) < 0);
            Assert.Equal(1, facade.DeleteCertDetails(certs[1].CertDetailID));
            Assert.Equal(new[] { certs[0].CertDetailID }, facade.GetDeducteeCertDetails(deducteeID).Select(c => c.CertDetailID));
        }

        // J4: grievances -----------------------------------------------------------------------------

        [Fact]
        public void Grievances_are_saved_listed_described_and_deleted()
        {
            var facade = new DeducteeFacade();
            // The grievance calls take the connection string as an argument. This reads the one
            // DbFixture placed in AppDomain data, so these calls use the same database as the
            // rest.
            string conStr = (string)AppDomain.CurrentDomain.GetData("conStr");
            string customer = "G" + Unique(7);
            var grievance = new GrievanceAddressal
            {
                GrievanceID = -1, CorrectionTypeID = 1, Finyear = 2024, FormID = 2, CustomerID = customer, CustomerName = "Customer " + customer,
                Quarter = 2, PAN = "AAAPG" + Unique(4) + "H", DeductionSlNO = "7", Status = 1, Description = "Opened", BranchCode = "B1",
                CorrFileReff = "F1", UserName = "admin", CBSUpdate = true, CBSTranID = "T1"
            };
            int id = new DeductorFacade().SaveGrievanceAddresal(grievance, conStr);
            Assert.True(id > 0);
            // Saving again with the returned id updates the grievance and returns the same id. Its
            // description history then holds both the opening and the closing text, in order.
            grievance.GrievanceID = id;
            grievance.Status = 3;
            grievance.Description = "Closed";
            Assert.Equal(id, new DeductorFacade().SaveGrievanceAddresal(grievance, conStr));

            GrievanceAddressal read = facade.GetGrievanceDetail(id, conStr);
            Assert.Equal("Customer " + customer, read.CustomerName);
            Assert.True(read.CBSUpdate);
            Assert.Equal(new[] { "Opened", "Closed" }, facade.GetDesDateTime(id, conStr).Select(d => d.Description));
            // The filtered list finds the one grievance and reports a RecordCount of 1. Changing
            // the filter arguments at the end, including setting the last flag to true, returns
            // nothing.
            GrievanceAddressal listed = facade.GetGrievance(0, 10, "", "", customer, 0, "", 3, 2, 2024, false, conStr).Single();
            Assert.Equal(1, listed.RecordCount);
            Assert.Empty(facade.GetGrievance(0, 10, "", "", customer, 0, "", 3, 0, 0, true, conStr));
            Assert.NotNull(facade.GetCorrType(conStr));

            // The delete returns 1 when it removes the row. After that the detail read returns
            // null, and a second delete returns 0.
            Assert.Equal(1, facade.DeleteGrievanceDetail(id, conStr));
            Assert.Null(facade.GetGrievanceDetail(id, conStr));
            Assert.Equal(0, facade.DeleteGrievanceDetail(id, conStr));
        }
    }
}
