/*
 * Exercises the Form 16 and Form 16A certificate jobs end to end against a shared database. Each
 * test makes a fresh branch, then enters payees or employees, deductions, challans and salaries
 * through the ordinary facades using the private helpers. It then drives Form16AFacade or
 * Form16Facade to generate, renumber, print, report and clear certificate numbers, and reads the
 * results back. Helpers must run in order: a deductee must exist before its deductions, and
 * deductions must exist before a challan links them. Certificate generation is what fills the
 * certificate fields that the later asserts read.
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
    /// Form 16 (salary) and Form 16A certificates through Form16Facade and Form16AFacade, on
    /// deductions, challans and salaries entered through DeductionFacade, ChallanFacade and
    /// SalaryDetailsFacade.
    /// </summary>
    [Collection("db")]
    public class Form16JobsTests
    {
        /// <summary>
        /// One shared generator for every helper in the class; values drawn from it keep
        /// references, names and challan numbers distinct between tests that share one database.
        /// </summary>
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Returns a random number with exactly the given count of digits, as text: the lower bound
        /// is 10^(digits-1) and Next excludes its upper bound 10^digits, so Unique(5) falls between
        /// 10000 and 99999.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        /// <summary>
        /// Integer forms of the two form types, for the facade methods that take a form ID as an
        /// int rather than a FormType.
        /// </summary>
        private const int Form26 = (int)FormType.Form26, Form24 = (int)FormType.Form24;
        /// <summary>
        /// Section IDs passed to deductions, challans and filters; they are raw IDs, and each test
        /// uses them only through these names.
        /// </summary>
        private const int S194C = 8, S194J = 16, S192 = 2;

        /// <summary>
        /// Builds the audit record that ChallanFacade.SaveChallan expects on a new challan; the
        /// user ID and remarks are fixed values.
        /// </summary>
        private static Audit NewAudit(AuditType type) =>
            new Audit { UserID = 1, AuditDate = DateTime.Now, AuditType = type, AuditRemarks = "test" };

        /// <summary>A non-employee of the branch (with e-mail and mobile) through DeducteeFacade.</summary>
        private static NonEmployee NewPayee(int branch)
        {
            // The deductee is saved and then read back, so the returned object carries the
            // DeducteeID and SerialNumber that the database assigned.
            var facade = new DeducteeFacade();
            // The random reference ties together the name, e-mail and read-back lookup for this
            // payee.
            string reference = "P" + Unique(7);
            NonEmployee payee = DeducteeJobsTests.NewNonEmployee(branch, reference);
            payee.EmailAddress = reference + "@example.com";
            // Gives a ten-digit mobile number: the two fixed digits plus eight random ones.
            payee.MobileNo = "98" + Unique(8);
            facade.SaveNonEmployeeDetail(payee, false, false, false, false, false);
            // Finds the payee by the name "Payee " plus its reference; Single throws if the save
            // wrote no matching row or more than one.
            return facade.GetNonEmployees(branch).Single(d => d.DeducteeName == "Payee " + reference);
        }

        /// <summary>An employee of the branch through DeducteeFacade (SB with a COMID when comID is given).</summary>
        private static Employee NewEmployee(int branch, int? comID = null, bool pensioner = false)
        {
            // Like NewPayee, saves first and reads back by reference number to obtain the assigned
            // DeducteeID and SerialNumber.
            var facade = new DeducteeFacade();
            string reference = "E" + Unique(7);
            Employee employee = DeducteeJobsTests.NewEmployee(branch, reference);
            // A non-null COMID makes the employee an SB employee; the same condition is passed as
            // the second argument of SaveEmployeeDetail.
            employee.COMID = comID;
            employee.DateofBirth = new DateTime(1980, 1, 1);
            employee.IsPensioner = pensioner;
            // Only pensioners get an account number and PPO number, both derived from the
            // reference so they stay unique.
            if (pensioner) { employee.AccountNo = "AC" + reference; employee.PPONumber = "PPO" + reference; }
            // SaveEmployeeDetail returns a positive ID on success; anything else fails the test
            // here rather than at the lookup below.
            Assert.True(facade.SaveEmployeeDetail(employee, comID != null) > 0);
            return facade.GetEmployeesDetail(branch).Single(e => e.ReferenceNumber == reference);
        }

        /// <summary>
        /// Saves one deduction and returns its new ID. The payment is ten times the tax at a rate
        /// of 10, so a tax of 100 records a payment of 1000; the reports test asserts exactly these
        /// two figures.
        /// </summary>
        private static int SaveDeduction(int branch, int deductee, FormType form, int section, Quarter quarter, DateTime paid, double tax)
        {
            // DeductionID -1 marks a new row. The payment date and deducted date are both set to
            // the paid date, so the month of that date decides which monthly certificate or report
            // month the deduction lands in.
            var deduction = new Deduction
            {
                DeductionID = -1, BranchId = branch, FormType = form, Quarter = quarter, DeducteeID = deductee,
                SectionID = section, PaymentMade = tax * 10, PaymentDate = paid, DeductedDate = paid, IncomeTax = tax,
                TaxDeducted = tax, IncomeTaxRate = 10, TaxDeductedRate = 10, Mode = "A", UTN = "", TDSRateasPer = 'A'
            };
            // The last argument is the financial year the deduction is saved under; every test
            // here works in the same year.
            int id = new DeductionFacade().SaveDeductionDetail(deduction, false, 2024);
            Assert.True(id > 0);
            return id;
        }

        /// <summary>A challan through ChallanFacade paying the deductions; returns its bank challan number.</summary>
        private static string PayByChallan(int branch, FormType form, int section, Quarter quarter, DateTime paid, double amount, params int[] deductions)
        {
            // Five random digits used as the bank challan number; the tests compare certificate
            // and report fields against this value.
            string number = Unique(5);
            var challan = new Challan
            {
                ChallanID = -1, BranchID = branch, FormType = form, Quarter = quarter, SectionID = section,
                ModeOfPayment = ModeOfPayment.Cash, BankChallanNumber = number, ChallanPaidDate = paid,
                IncomeTax = amount, TotalChallanAmount = amount, MinorHead = 200, IsNillChallan = "N",
                ChallanAudit = NewAudit(AuditType.Inserted)
            };
            // Each deduction is linked by a stub that carries only its ID and quarter, and
            // DeductionLinkID -1 marks every link as new.
            var link = new ChallanDeductionLink
            {
                BranchID = branch, Challan = challan,
                DeductionLinks = deductions.Select(d => new DeductionLink
                    { DeductionLinkID = -1, Deduction = new Deduction { DeductionID = d, Quarter = quarter } }).ToList()
            };
            Assert.True(new ChallanFacade().SaveChallan(link));
            return number;
        }

        /// <summary>
        /// One gross figure fills the basic, gross, income, gross-total and taxable fields alike,
        /// so reports can be checked against a single number.
        /// </summary>
        private static void SaveSalary(int branch, int deductee, double gross, double tds)
        {
            var salary = new SalaryDetails
            {
                SalaryDetailID = -1, DeducteeID = deductee, BranchID = branch, BasicSalary = gross, GrossSalary = gross,
                IncomeFromSalaries = gross, GrossTotalIncome = gross, TotalTaxableIncome = gross, TotalTDS = tds
            };
            Assert.True(new SalaryDetailsFacade().SaveSalaryDetail(salary) > 0);
        }

        // Form16AFacade J1: certificates of the non-salary forms ------------------------------------

        [Fact]
        public void Form16A_certificates_are_generated_listed_renumbered_printed_and_cleared()
        {
            // One payee gets two 194C deductions in Q1 (May and June) and one 194J deduction in
            // June.
            var facade = new Form16AFacade();
            int branch = DeductorJobsTests.NewBranch();
            NonEmployee payee = NewPayee(branch);
            int may = SaveDeduction(branch, payee.DeducteeID, FormType.Form26, S194C, Quarter.Quarter1, new DateTime(2024, 5, 6), 100);
            int june = SaveDeduction(branch, payee.DeducteeID, FormType.Form26, S194C, Quarter.Quarter1, new DateTime(2024, 6, 6), 200);
            int fees = SaveDeduction(branch, payee.DeducteeID, FormType.Form26, S194J, Quarter.Quarter1, new DateTime(2024, 6, 9), 300);
            // The challan pays only the two 194C deductions, 100 + 200 = 300; the 194J deduction
            // stays unpaid.
            string challanNo = PayByChallan(branch, FormType.Form26, S194C, Quarter.Quarter1, new DateTime(2024, 7, 5), 300, may, june);

            // One number per PAN and section: the two 194C deductions share one.
            Assert.True(facade.GenerateCertificateNos(branch, Form26, 0, "", 0, false, false, false, false));
            Assert.Equal(2, facade.GetForm16ACertificateNoDetailsCount(branch, Form26, 0));
            // The certificates come back ordered by section, so the 194C certificate is listed
            // before the 194J one.
            Assert.Equal(new[] { "194C", "194J" }, facade.GetForm16ACertificateNoDetails(0, 10, branch, Form26, 0).Select(c => c.SectionName));
            // Reads the first page of up to 10 deduction rows, with section 0 and an empty
            // certificate filter meaning all rows.
            List<Deduction> deds = facade.GetForm16ADeductionDetails(0, 10, branch, Form26, 0, 0, "", false);
            Assert.Equal(3, facade.GetForm16ADeductionsCount(branch, Form26, 0, 0, "", false));
            Deduction first = deds.Single(d => d.DeductionID == may);
            Assert.Equal(first.PrintCertNo, deds.Single(d => d.DeductionID == june).PrintCertNo);
            Assert.NotEqual(first.PrintCertNo, deds.Single(d => d.DeductionID == fees).PrintCertNo);
            // Certificate rows carry the bank challan number of the challan that paid the
            // deduction.
            Assert.Equal(challanNo, first.BankChallanNo);
            Assert.Equal(100, first.TaxDeducted);
            Assert.Equal(payee.SerialNumber, first.DeducteeSerialNo);
            // Filtering by section S194J leaves only the one 194J deduction.
            Assert.Single(facade.GetForm16ADeductionDetails(0, 10, branch, Form26, S194J, 0, "", false));

            // Renumbering a certificate renumbers every deduction on it.
            Form16A detail = facade.GetForm16ADetail(branch, may);
            Assert.Equal(first.CertificateNo, detail.TDSCertificateNo);
            // The old user certificate number is passed to the save so it can find every deduction
            // that carries it.
            string old = detail.TDSUserCertNo;
            detail.TDSCertificateNo = 70; detail.TDSUserCertNo = "A-70"; detail.CertificateDate = new DateTime(2024, 8, 1);
            // SaveForm16ADetail returns the count of deduction rows changed: 2 here, since the May
            // and June deductions share the certificate.
            Assert.Equal(2, facade.SaveForm16ADetail(detail, old));
            Assert.Equal(2, facade.GetForm16ADeductionsCount(branch, Form26, 0, 0, "A-70", false));
            // The new certificate date also reads back through the June deduction, which shows the
            // save reached both rows.
            Assert.Equal(new DateTime(2024, 8, 1), facade.GetForm16ADetail(branch, june).CertificateDate);

            // A certificate marked given keeps its number when the others are generated again.
            Assert.Equal(1, facade.UpdatePrintCertificateNos("A-99", fees, true));
            // A deduction ID that matches no row changes nothing and returns 0 rather than
            // failing.
            Assert.Equal(0, facade.UpdatePrintCertificateNos("A-99", int.MaxValue, true));
            // Regenerates for this one deductee; the given certificate must keep its number
            // through this run.
            Assert.True(facade.GenerateCertificateNos(branch, Form26, payee.DeducteeID, "", 0, false, false, false, false));
            Assert.Equal("A-99", facade.GetForm16ADetail(branch, fees).TDSUserCertNo);
            Assert.True(facade.GetForm16ADetail(branch, fees).IsCertGiven);
            // The autocomplete matches printed numbers that start with "A-" and returns at most 10
            // of them.
            Assert.Equal(new[] { "A-99" }, facade.GetPrintCertificateNosForAutoComplete(branch, Form26, 1, 1, "A-", 10));

            // Clears only the 194C certificate numbers, so the 194J certificate is the one left.
            Assert.True(facade.ClearCertificateNos(branch, Form26, S194C, 0));
            Assert.Equal(1, facade.GetForm16ACertificateNoDetailsCount(branch, Form26, 0));
            // With nothing left to clear for this deductee in 194C, the clear returns false.
            Assert.False(facade.ClearCertificateNos(branch, Form26, S194C, payee.SerialNumber));
        }

        /// <summary>
        /// Deductions: a = 194C in May (Q1), b = 194C in July (Q2), c = 194J in August (Q2). Each basis
        /// runs its own procedure and puts them on its own certificates.
        /// </summary>
        [Theory]
        [InlineData(1, 1, true, true)]    // yearly: one certificate for the deductee
        [InlineData(2, 2, false, true)]   // quarterly: Q1 | Q2
        [InlineData(3, 3, false, false)]  // monthly: May | July | August
        [InlineData(4, 2, true, false)]   // different: one per PAN and section
        public void Form16A_certificate_numbers_follow_the_basis_chosen(int basis, int certificates, bool aWithB, bool bWithC)
        {
            // Each run of the theory uses a new branch and payee, so certificate numbering starts
            // again from 1.
            var facade = new Form16AFacade();
            int branch = DeductorJobsTests.NewBranch();
            int payee = NewPayee(branch).DeducteeID;
            int a = SaveDeduction(branch, payee, FormType.Form26, S194C, Quarter.Quarter1, new DateTime(2024, 5, 6), 10);
            int b = SaveDeduction(branch, payee, FormType.Form26, S194C, Quarter.Quarter2, new DateTime(2024, 7, 6), 20);
            // For basis 3 (monthly) the three months May, July and August give three certificates.
            // For basis 4 (per PAN and section) a and b share the 194C certificate and c gets the
            // 194J one, which makes two.
            int c = SaveDeduction(branch, payee, FormType.Form26, S194J, Quarter.Quarter2, new DateTime(2024, 8, 6), 30);

            // Both sections are passed as a comma-separated list of IDs, and the basis is the
            // theory's parameter.
            Assert.True(facade.GenerateCertificateNos(branch, Form26, 0, S194C + "," + S194J, basis, false, true, false, false));
            Assert.Equal(certificates, facade.GetForm16ACertificateNoDetailsCount(branch, Form26, 0));
            // Reads a deduction's certificate number through its Form 16A detail.
            Func<int, int> no = id => facade.GetForm16ADetail(branch, id).TDSCertificateNo;
            // The earliest deduction gets certificate 1 under every basis.
            Assert.Equal(1, no(a));
            Assert.Equal(aWithB, no(a) == no(b));
            Assert.Equal(bWithC, no(b) == no(c));
        }

        [Fact]
        public void Form16A_reports_and_lookups_read_back_the_deductions_and_challans_entered()
        {
            // Sets up one paid 194C deduction in May and one unpaid 194J deduction in August, plus
            // a saved deductor so its registration number and TAN can be read back.
            var facade = new Form16AFacade();
            int branch = DeductorJobsTests.NewBranch();
            string tan = "MUMF" + Unique(5) + "A";
            Deductor deductor = DeductorJobsTests.NewDeductor(branch, tan);
            deductor.TanRegistrationNo = "REG" + Unique(5);
            // The deductor is saved for the first quarter; the TAN-to-branch lookup below depends
            // on this save.
            Assert.True(new DeductorFacade().SaveDeductor(deductor, false, "Quarter1") > 0);
            NonEmployee payee = NewPayee(branch);
            int may = SaveDeduction(branch, payee.DeducteeID, FormType.Form26, S194C, Quarter.Quarter1, new DateTime(2024, 5, 6), 100);
            int aug = SaveDeduction(branch, payee.DeducteeID, FormType.Form26, S194J, Quarter.Quarter2, new DateTime(2024, 8, 6), 40);
            string challanNo = PayByChallan(branch, FormType.Form26, S194C, Quarter.Quarter1, new DateTime(2024, 6, 5), 100, may);
            // Basis 1 gives the payee one yearly certificate over both deductions.
            Assert.True(facade.GenerateCertificateNos(branch, Form26, 0, "", 1, false, false, false, false));
            // DefaultDate is passed for both date bounds wherever the report should not filter by
            // date.
            DateTime none = Common.DefaultDate;

            // With report type 1 and no filters only one row comes back, the paid May deduction.
            // Its figures follow SaveDeduction: a payment of 1000 and a deduction of 100, returned
            // as decimals.
            DataRow q1 = facade.GetForm16ADetailsForReports(branch, Form26, 1, 0, "", 0, "", none, none).Rows.Cast<DataRow>().Single();
            Assert.Equal(1000m, q1["PAYMENTMADE"]);
            Assert.Equal(100m, q1["TOTALDEDUCTED"]);
            Assert.Equal(challanNo, q1["BANKCHALLANNO"]);
            // Report type 5 restricted to the payee, with a date range from the start of April to
            // the end of August, returns both deductions.
            Assert.Equal(2, facade.GetForm16ADetailsForReports(branch, Form26, 5, 0, "", payee.DeducteeID, "", new DateTime(2024, 4, 1), new DateTime(2024, 8, 31)).Rows.Count);
            // Section 194J with dates from the start of August picks out the August deduction
            // alone.
            Assert.Equal(aug, facade.GetForm16ADetailsForReports(branch, Form26, 5, S194J, "", 0, "", new DateTime(2024, 8, 1), none).Rows.Cast<DataRow>().Single()["DEDUCTIONID"]);
            // Report type 2 filtered by this challan number returns no rows.
            Assert.Empty(facade.GetForm16ADetailsForReports(branch, Form26, 2, 0, challanNo, 0, "", none, none).Rows);

            // Only the challan number of the paid deduction is listed for these arguments; the
            // second call, with other values, lists none.
            Assert.Equal(new[] { challanNo }, facade.GetBankChallanNos(branch, Form26, 1, 1, none, none));
            Assert.Empty(facade.GetBankChallanNos(branch, Form26, 2, 5, none, none));
            // GetMonths lists the month numbers that hold deductions, May (5) and August (8), in
            // ascending order.
            Assert.Equal(new[] { 5, 8 }, facade.GetMonths(branch, Form26).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["MONTHID"])));
            // Autocomplete entries are JSON pairs: the deductee name as First and its DeducteeID
            // as Second.
            Assert.Equal(new[] { $"{{\"First\":\"{payee.DeducteeName}\",\"Second\":\"{payee.DeducteeID}\"}}" },
                         facade.GetDeducteesForAutoComplete(branch, Form26, 2, 8, "Payee", 10));
            // GetDeductees uses the same JSON shape but puts the SerialNumber in Second, and a
            // name prefix that matches nothing returns an empty list.
            Assert.Equal(new[] { $"{{\"First\":\"{payee.DeducteeName}\",\"Second\":\"{payee.SerialNumber}\"}}" },
                         facade.GetDeductees(branch, Form26, S194J, "Payee", 10));
            Assert.Empty(facade.GetDeductees(branch, Form26, S194J, "Nobody", 10));
            Assert.Equal(deductor.TanRegistrationNo, facade.GetTanRegistration(branch, 1));
            // GetDeductorBranchIDForForm16A maps each saved TAN to its branch ID.
            Assert.Equal(branch, facade.GetDeductorBranchIDForForm16A()[tan]);
        }

        // Form16AFacade J2: distribution -------------------------------------------------------------

        [Fact]
        public void Form16A_distribution_reads_contacts_and_keeps_the_download_status()
        {
            // Only the first payee gets a deduction and a certificate; the second exists to show
            // that payees without a certificate are left out.
            var facade = new Form16AFacade();
            int branch = DeductorJobsTests.NewBranch();
            NonEmployee payee = NewPayee(branch);
            NewPayee(branch);   // no certificate: not listed
            SaveDeduction(branch, payee.DeducteeID, FormType.Form26, S194C, Quarter.Quarter1, new DateTime(2024, 5, 6), 100);
            // Basis 2 is used to generate the certificates that make the payee eligible for
            // distribution.
            Assert.True(facade.GenerateCertificateNos(branch, Form26, 0, "", 2, false, false, false, false));

            // E-mails come back as pairs keyed by PAN.
            Assert.Equal(payee.EmailAddress, facade.GetEmailForForm16A(branch, false).Single(e => e.Key == payee.PAN).Value);
            Assert.Equal(payee.MobileNo, facade.GetPhoneNoForForm16A(branch, false).Single().Value);
            // With the flag set to true the e-mail lookup returns nothing for this branch.
            Assert.Empty(facade.GetEmailForForm16A(branch, true));

            // An ID of 0 creates a new download request, which reads back as active.
            Assert.Equal(1, facade.UpdateFileDownloadStatus(0, branch, Form26, 1, 1, "", 2024));
            DataRow request = facade.GetFileDownloadStatus(branch, Form26, 1, 2024, 1).Rows.Cast<DataRow>().Single();
            Assert.Equal(1, Convert.ToInt32(request["ISREQACTIVE"]));
            // Passing the FDID of that request updates it in place: it is marked inactive and
            // stores the file path.
            Assert.Equal(1, facade.UpdateFileDownloadStatus(Convert.ToInt32(request["FDID"]), branch, Form26, 1, 0, "files/16A.zip", 2024));
            request = facade.GetFileDownloadStatus(branch, Form26, 1, 2024, 1).Rows.Cast<DataRow>().Single();
            Assert.Equal(0, Convert.ToInt32(request["ISREQACTIVE"]));
            Assert.Equal("files/16A.zip", request["FILEPATH"]);
            // The lookup with 2 in place of 1 finds no request.
            Assert.Empty(facade.GetFileDownloadStatus(branch, Form26, 2, 2024, 1).Rows);
        }

        // Form16Facade J1: salary certificates -------------------------------------------------------

        [Fact]
        public void Form16_certificates_are_generated_per_employee_saved_printed_and_cleared()
        {
            var facade = new Form16Facade();
            int branch = DeductorJobsTests.NewBranch();
            // Employees one and two get Q1 deductions, and one also gets a Q2 deduction;
            // salaryOnly has a salary but no deduction.
            Employee one = NewEmployee(branch), two = NewEmployee(branch), salaryOnly = NewEmployee(branch);
            int oneQ1 = SaveDeduction(branch, one.DeducteeID, FormType.Form24, S192, Quarter.Quarter1, new DateTime(2024, 5, 31), 1000);
            SaveDeduction(branch, one.DeducteeID, FormType.Form24, S192, Quarter.Quarter2, new DateTime(2024, 8, 31), 1500);
            SaveDeduction(branch, two.DeducteeID, FormType.Form24, S192, Quarter.Quarter1, new DateTime(2024, 5, 31), 700);
            SaveSalary(branch, one.DeducteeID, 900000, 2500);
            SaveSalary(branch, salaryOnly.DeducteeID, 300000, 0);

            // The count leaves out salaryOnly unless the flag asks to include salary-only
            // employees.
            Assert.Equal(2, facade.GetEmployeesCount(branch, false));
            Assert.Equal(3, facade.GetEmployeesCount(branch, true));
            // Employees are listed in the order they were created.
            Assert.Equal(new[] { one.DeducteeID, two.DeducteeID, salaryOnly.DeducteeID }, facade.GetEmployees(0, 10, branch, true, false).Select(e => e.DeducteeID));
            Assert.Equal(3, facade.GetForm16Deductees(branch, Form24, false).Count);
            Assert.Equal(new[] { $"{{\"First\":\"{two.DeducteeName}\",\"Second\":\"{two.SerialNumber}\"}}" },
                         facade.GetDeductees(branch, Form24, S192, two.DeducteeName, 10, false));

            // One number per employee, on each of its deductions; the salary-only employee has one row.
            Assert.Equal(4, facade.GenerateForm16CertificateNos(branch, Form24, "", false, false, false, false));
            List<Deduction> rows = facade.GetForm16DeductionDetails(0, 10, branch, Form24, 0, "", false);
            Assert.Equal(4, facade.GetForm16DeductionDetailsCount(branch, Form24, 0, "", false));
            Assert.Equal(new[] { 1, 1, 2, 3 }, rows.Select(r => r.CertificateNo));
            Deduction noDeduction = rows.Single(r => r.HasDeduction == 0);
            Assert.Equal(salaryOnly.DeducteeID, noDeduction.DeducteeID);
            Assert.Equal("3", facade.GetForm16CertificateNoDetail(branch, salaryOnly.DeducteeID, false).PrintCertificateNo);
            Assert.Equal(new[] { "1", "2", "3" }, facade.GetForm16PrintCertificateNos(branch, Form24, 0).Select(c => c.PrintCertificateNo));

            // Saving the certificate of an employee changes it on all its rows.
            Form16 cert = facade.GetForm16CertificateNoDetail(branch, oneQ1, true);
            Assert.Equal(one.SerialNumber, cert.DeducteeSlNo);
            // The save finds the employee's rows by DeducteeSlNo, so both of employee one's
            // deductions take F16-41 and its date.
            Assert.True(facade.SaveForm16CertificateNoDetail(new Form16
            {
                BranchID = branch, CertificateNo = 41, PrintCertificateNo = "F16-41", CertificateDate = new DateTime(2025, 6, 1),
                IsCertificateGiven = true, DeducteeSlNo = one.SerialNumber
            }, true));
            Assert.Equal(2, facade.GetForm16DeductionDetailsCount(branch, Form24, 0, "F16-41", false));
            Assert.True(facade.GetForm16CertificateNoDetail(branch, oneQ1, true).IsCertificateGiven);
            Assert.Equal(3, facade.GetForm16ReportDeducteesCount(branch));
            // The report list returns the printed certificate number in the PPONumber field of its
            // rows.
            Assert.Equal("F16-41", facade.GetForm16ReportDeductees(0, 10, branch).First().PPONumber);

            // Form 16 data reads back the tax entered per quarter and the salary.
            DataRow form16 = facade.GetForm16Details(branch, one.DeducteeID + "|" + two.DeducteeID, false, 2024).Rows[0];
            Assert.Equal(1000m, form16["Q1TAXDEDUCTED"]);
            Assert.Equal(1500m, form16["Q2TAXDEDUCTED"]);
            Assert.Equal(900000m, form16["GROSSSALARY"]);
            Assert.Equal("F16-41", form16["PRINTCERTIFICATENO"]);
            // With the flag true, two rows come back for the two employees' certificates.
            Assert.Equal(2, facade.GetForm16Details(branch, one.DeducteeID + "|" + two.DeducteeID, true, 2024).Rows.Count);

            // Clearing two's numbers succeeds once; a second clear finds nothing and returns
            // false.
            Assert.True(facade.ClearForm16CertificateNos(branch, Form24, two.SerialNumber));
            Assert.False(facade.ClearForm16CertificateNos(branch, Form24, two.SerialNumber));
            // After the clear, two's data still reads back with the flag false, but with the flag
            // true it returns no row.
            Assert.Equal(1, facade.GetForm16Details(branch, two.DeducteeID.ToString(), false, 2024).Rows.Count);
            Assert.Empty(facade.GetForm16Details(branch, two.DeducteeID.ToString(), true, 2024).Rows);
            Assert.Equal(2, facade.GetForm16ReportDeducteesCount(branch));
        }

        // Form16Facade J2: the TIN (Part A) file ---------------------------------------------------

        [Fact]
        public void Form16_TIN_data_lists_each_certificate_with_its_quarters_challans_and_salary()
        {
            // The staff member has deductions in Q1 and Q2 and a salary, but only the Q1 deduction
            // is paid by challan; the pensioner has one Q1 deduction.
            var facade = new Form16Facade();
            int branch = DeductorJobsTests.NewBranch();
            Employee staff = NewEmployee(branch), pensioner = NewEmployee(branch, pensioner: true);
            int q1 = SaveDeduction(branch, staff.DeducteeID, FormType.Form24, S192, Quarter.Quarter1, new DateTime(2024, 5, 31), 1000);
            SaveDeduction(branch, staff.DeducteeID, FormType.Form24, S192, Quarter.Quarter2, new DateTime(2024, 8, 31), 1500);
            SaveDeduction(branch, pensioner.DeducteeID, FormType.Form24, S192, Quarter.Quarter1, new DateTime(2024, 5, 31), 300);
            string challanNo = PayByChallan(branch, FormType.Form24, S192, Quarter.Quarter1, new DateTime(2024, 6, 7), 1000, q1);
            SaveSalary(branch, staff.DeducteeID, 800000, 2500);

            // Both employees with deductions count as TIN deductees.
            Assert.Equal(2, facade.GetTinDeducteesCount(branch));
            // The flag false lists non-pensioners only, so a single row comes back for the staff
            // member.
            DataRow row = facade.GetForm16TinDetails(0, 10, branch, false).Rows.Cast<DataRow>().Single();
            Assert.Equal(staff.DeducteeID, row["DEDUCTEEID"]);
            // The total deducted adds the quarters, 1000 + 1500 = 2500, while the total deposited
            // counts only the challan-paid 1000.
            Assert.Equal(2500m, row["TOTALDEDUCTED"]);
            Assert.Equal(1000m, row["TOTALDEPOSITED"]);
            // CERTCOUNT is the key the L2, L4 and deduction lookups below take for this
            // certificate.
            int cert = Convert.ToInt32(row["CERTCOUNT"]);
            Assert.Equal(pensioner.DeducteeID, facade.GetForm16TinDetails(0, 10, branch, true).Rows[0]["DEDUCTEEID"]);

            Assert.Equal(2, facade.GetForm16TinDeduction(branch, cert).Rows.Count);
            DataTable l2 = facade.GetForm16TinL2Data(branch, cert.ToString());
            // L2 gives one row per quarter with the tax deposited: 1000 for Q1 and 0 for the
            // unpaid Q2.
            Assert.Equal(new[] { 1000m, 0m }, l2.Rows.Cast<DataRow>().Select(r => (decimal)r["TAXDEPOSITED"]));
            // L4 lists the challans behind the certificate; only the Q1 challan exists here.
            DataRow l4 = facade.GetForm16TinL4Data(branch, cert.ToString()).Rows.Cast<DataRow>().Single();
            Assert.Equal(challanNo, l4["BANKCHALLANNO"]);
            Assert.Equal(1000m, l4["TAXDEPOSITED"]);
            Assert.Equal(800000m, facade.GetForm16TinSalaryDetails(branch, staff.DeducteeID.ToString()).Rows[0]["GROSSSALARY"]);
            DataRow excel = facade.GetForm16TinDetailsInExcel(branch, 2024, false).Rows.Cast<DataRow>().Single();
            Assert.Equal(2500m, excel["TOTALDEDUCTED"]);

            // The list stays as built until it is deleted; then it is built again from the data.
            NewEmployee(branch);
            SaveSalary(branch, NewEmployee(branch).DeducteeID, 100000, 0);
            // The count stays at 2 because it reads the list as already built.
            Assert.Equal(2, facade.GetTinDeducteesCount(branch));
            // Deleting returns the 2 rows removed. The rebuilt count of 3 takes in the new
            // salaried employee but not the one with neither salary nor deduction.
            Assert.Equal(2, facade.DeleteForm16TinDetails(branch));
            Assert.Equal(3, facade.GetTinDeducteesCount(branch));
        }

        // Form16Facade J3: the SB variant -------------------------------------------------------------

        [Fact]
        public void Form16_for_SB_employees_generates_lists_and_clears_their_certificates()
        {
            var facade = new Form16Facade();
            int branch = DeductorJobsTests.NewBranch();
            string tan = "MUMS" + Unique(5) + "B";
            Assert.True(new DeductorFacade().SaveDeductor(DeductorJobsTests.NewDeductor(branch, tan), false, "Quarter1") > 0);
            // A seven-digit COMID that starts with 7, parsed to an int for SaveEmployeeDetail.
            int comID = int.Parse("7" + Unique(6));
            Employee sb = NewEmployee(branch, comID), other = NewEmployee(branch);
            int ded = SaveDeduction(branch, sb.DeducteeID, FormType.Form24, S192, Quarter.Quarter1, new DateTime(2024, 5, 31), 800);
            SaveDeduction(branch, other.DeducteeID, FormType.Form24, S192, Quarter.Quarter1, new DateTime(2024, 5, 31), 500);
            // Only the SB employee's deduction is paid by challan.
            string challanNo = PayByChallan(branch, FormType.Form24, S192, Quarter.Quarter1, new DateTime(2024, 6, 7), 800, ded);

            // Only the employee with a COMID is listed for SB, keyed by its serial number.
            Assert.Equal(new[] { sb.SerialNumber }, facade.GetForm16DeducteesforSB(branch).Keys);
            // An empty deductee list asks for generation over all SB employees.
            Assert.True(facade.GenerateForm16forSB(branch, ""));
            Deduction row = facade.GetForm16DetailsforSB(0, 10, branch, 0, "").Single();
            // SB rows return the COMID in the PartPaymentID field, and numbering starts at 1.
            Assert.Equal(comID, row.PartPaymentID);
            Assert.Equal(1, row.CertificateNo);
            Assert.Equal(1, facade.GetForm16DetailsCountforSB(branch, sb.SerialNumber, "1"));
            // Certificate autocomplete returns JSON pairs, here certificate 1 in both fields.
            Assert.Equal(new[] { "{\"First\":\"1\",\"Second\":\"1\"}" }, facade.GetCertAutoCompleteforSB(branch, "", 10));
            Assert.Single(facade.GetForm16AutoCompleteDeducteeForSB(branch, "Employee", 10));

            // Looks up by COMID alone, without a branch; the row carries the tax, the challan
            // number and the deductor's TAN in DeducteeBranch.
            Deduction paid = facade.GetForm16DetailOnCOMID(comID).Single();
            Assert.Equal(800, paid.TaxDeducted);
            Assert.Equal(challanNo, paid.BankChallanNo);
            Assert.Equal(tan, paid.DeducteeBranch);

            // Clearing by serial number resets the certificate number to 0 while the row stays
            // listed.
            Assert.True(facade.ClearForm16CertificateNosSB(branch, sb.SerialNumber.ToString()));
            Assert.Equal(0, facade.GetForm16DetailsforSB(0, 10, branch, 0, "").Single().CertificateNo);
            // The non-SB employee has no COMID, so generating for it alone returns false.
            Assert.False(facade.GenerateForm16forSB(branch, other.SerialNumber.ToString()));
        }
    }
}
