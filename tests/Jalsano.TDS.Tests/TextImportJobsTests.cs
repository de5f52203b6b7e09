/*
 * Runs the bank text import jobs end to end against the shared test database. Each test makes
 * fresh branches and feeds payees, deductions, staged text lines, parked amounts, deductors or
 * challans into one import facade. It then reads the stored rows back through the other facades
 * or, where none reads them, straight from MariaDB. Helpers build the inputs with fixed rates and
 * fields, and random digits in names, PANs and codes keep one test's rows apart from another's.
 * Many checks depend on the import writing the IDs it assigns back onto the passed objects, so the
 * tests keep those objects and read them after each import.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.TDS.BusinessObjects.Customization;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The bank text import jobs (TextImportFacade, LORVIBEXImportFacade, F003_ImportFacade,
    /// F004_ImportFacade), on branches made through CompanyFacade, with the imported rows read back
    /// through DeductionFacade, ChallanFacade, DeducteeFacade and SalaryDetailsFacade.
    /// </summary>
    [Collection("db")]
    public class TextImportJobsTests
    {
        /// <summary>
        /// Shared by every helper below. The digits it draws only have to keep the names, PANs and
        /// codes of separate tests apart in the one database.
        /// </summary>
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Returns a number with exactly the given count of digits: the lower bound is
        /// 10^(digits-1) and Next excludes the upper bound 10^digits. So Unique(4) gives 1000 to
        /// 9999 and never a leading zero. The values are random rather than unique, so a clash is
        /// unlikely but not ruled out.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        /// <summary>
        /// Reads the branch back for its code, which summary lines, parked amount queries and
        /// branch lists key on instead of the numeric ID.
        /// </summary>
        private static string CodeOf(int branch) => new CompanyFacade().GetCompanyBranch(branch).Code;

        /// <summary>
        /// A Form 26 payee whose PAN is five letters, four random digits and one letter, ten
        /// characters in all. Each call draws new digits, so a test that needs the same payee
        /// matched again must copy the PAN of the saved one.
        /// </summary>
        private static NonEmployee Payee(int branch, string name) => new NonEmployee
        {
            NonEmployeeID = -1, BranchID = branch, Salutation = Salutation.Mr, DeducteeName = name,
            PAN = "AAAPI" + Unique(4) + "B", Address1 = "1 Bank Road", StateID = 19, PinCode = "400001", DeducteeCode = 2, IsApplicable26 = true
        };

        /// <summary>
        /// A deduction taxed at a rate of 10, where callers pass tax as a tenth of the interest
        /// (10000 gives 1000), with every original field equal to the current one. It is paid and
        /// deducted on the same day and sits in quarter 1 unless the test moves it. Section 5 is
        /// what the report later names 194A.
        /// </summary>
        private static Deduction Interest(int branch, DateTime paid, double interest, double tax) => new Deduction
        {
            DeductionID = -1, BranchId = branch, FormType = FormType.Form26, Quarter = Quarter.Quarter1, SectionID = 5, Mode = "A",
            PaymentMade = interest, OriginalPaymentMade = interest, PaymentDate = paid, DeductedDate = paid, IncomeTaxRate = 10,
            IncomeTax = tax, TaxDeductedRate = 10, TaxDeducted = tax, OriginalIncomeTax = tax, OriginalTaxDeducted = tax, IsOriginalEntry = 1
        };

        /// <summary>
        /// One row type serves the LORVIBEX, format 003 and format 004 imports, with payee and
        /// deduction in one object: Form 26, section 5 and quarter 1 by default, paid and deducted
        /// on one fixed day of that quarter. The import writes DeducteeID, DeductionID and
        /// ChallanID back onto the row. Employment dates start at the default date, so rows that
        /// are not salary carry none.
        /// </summary>
        private static LORVIBEXDeduction Row(int branch, string name, double payment, double tax, FormType form = FormType.Form26,
                                             int section = 5, string customerID = null) => new LORVIBEXDeduction
        {
            BranchId = branch, FormType = form, Quarter = Quarter.Quarter1, SectionID = section, Mode = "A", DeducteeName = name,
            DeducteePAN = "AAAPL" + Unique(4) + "C", Address1 = "2 Market Road", City = "Mumbai", StateID = 19, Pincode = "400002",
            DeducteeCode = 2, IsApplicable26 = true, Salutation = Salutation.Ms, CustomerID = customerID,
            PaymentMade = payment, OriginalPaymentMade = payment, PaymentDate = new DateTime(2024, 6, 10),
            DeductedDate = new DateTime(2024, 6, 10), IncomeTaxRate = 10, IncomeTax = tax, TaxDeducted = tax,
            OriginalIncomeTax = tax, OriginalTaxDeducted = tax, IsOriginalEntry = 1, IsTaxInfoEditable = true,
            EmployeementFrom = Common.DefaultDate, EmployeementTo = Common.DefaultDate
        };

        /// <summary>
        /// The deduction report for one form over the April to March year of the test data, as an
        /// array so tests can filter it with LINQ. Here each name gives one row, and TOTALDEDUCTED
        /// is read as a decimal.
        /// </summary>
        private static DataRow[] ReportRows(int branch, FormType form = FormType.Form26) =>
            new DeductionFacade().GetDeductionDetail(branch, (int)form, new DateTime(2024, 4, 1), new DateTime(2025, 3, 31)).Rows.Cast<DataRow>().ToArray();

        // TextImportFacade J1: 194A deductions and staged text lines ------------------------------------

        [Fact]
        public void A_bank_interest_file_is_imported_and_replaces_the_months_194A_deductions()
        {
            var facade = new TextImportFacade();
            int branch = DeductorJobsTests.NewBranch();
            var may = new DateTime(2024, 5, 15);
            string first = "Saver " + Unique(6), second = "Saver " + Unique(6);

            // Two payees against two deductions in list order: the counts match, so the first
            // payee gets the 1000 tax and the second the 600, both in month 5.
            Assert.True(facade.ImportText(branch, 5, false, new List<NonEmployee> { Payee(branch, first), Payee(branch, second) },
                new List<Deduction> { Interest(branch, may, 10000, 1000), Interest(branch, may, 6000, 600) }));
            // The count is per branch and month, so deductions made by other tests do not enter
            // it.
            Assert.Equal(2, facade.Get194ADeductionsCount(branch, 5));
            NonEmployee payee = new DeducteeFacade().GetNonEmployees(branch).Single(n => n.DeducteeName == first);
            DataRow row = ReportRows(branch).Single(r => (string)r["NAME"] == first);
            Assert.Equal(1000m, (decimal)row["TOTALDEDUCTED"]);
            Assert.Equal("194A", row["SECTIONNAME"]);
            // The 26Q summary covers all branches and holds a line for this branch that starts
            // with its code, section 194A and 2, the number of deductions just imported.
            Assert.Contains(facade.GetText26QVSummary(false), line => line.StartsWith(CodeOf(branch) + "|194A|2|"));

            // With the delete flag the month's 194A deductions give way to the new file; the same
            // payee (PAN and name) is found again, not saved twice.
            NonEmployee again = Payee(branch, first);
            // Without the saved PAN the payee would carry new random digits and no longer match on
            // PAN and name.
            again.PAN = payee.PAN;
            Assert.True(facade.ImportText(branch, 5, true, new List<NonEmployee> { again }, new List<Deduction> { Interest(branch, may, 8000, 800) }));
            // The earlier two deductions are gone and only the new 800 remains, both in the
            // month's count and in the report.
            Assert.Equal(1, facade.Get194ADeductionsCount(branch, 5));
            Assert.Equal(800m, (decimal)ReportRows(branch).Single()["TOTALDEDUCTED"]);
            // Only one payee has that name, so the match reused the saved record instead of adding
            // one.
            Assert.Single(new DeducteeFacade().GetNonEmployees(branch), n => n.DeducteeName == first);
        }

        [Fact]
        public void Payees_and_deductions_that_do_not_pair_up_are_not_imported_and_nothing_is_deleted()
        {
            var facade = new TextImportFacade();
            int branch = DeductorJobsTests.NewBranch();
            var may = new DateTime(2024, 5, 15);
            // A valid pair goes in first so that a delete would have something to remove.
            Assert.True(facade.ImportText(branch, 5, false, new List<NonEmployee> { Payee(branch, "P" + Unique(6)) },
                new List<Deduction> { Interest(branch, may, 1000, 100) }));

            // One payee against two deductions: the call still returns true, but neither the
            // delete nor the new rows take effect.
            Assert.True(facade.ImportText(branch, 5, true, new List<NonEmployee> { Payee(branch, "P" + Unique(6)) },
                new List<Deduction> { Interest(branch, may, 2000, 200), Interest(branch, may, 3000, 300) }));
            // Still the first file's 100, so the month's deductions were kept.
            Assert.Equal(100m, (decimal)ReportRows(branch).Single()["TOTALDEDUCTED"]);
        }

        [Fact]
        public void A_bank_file_is_staged_line_by_line_corrected_and_exported()
        {
            var facade = new TextImportFacade();
            var (branch, code) = FormatImportJobsTests.NewBranch("");   // a numeric code: the text import looks branches up by number
            // The code is found as written; "0" matches no branch and gives 0.
            Assert.Equal(branch, facade.GetBranchIDforTextImport(code));
            Assert.Equal(0, facade.GetBranchIDforTextImport("0"));
            string tag = Unique(6);
            // Three lines share one random tag. The middle line (index 1) is marked wrong and the
            // other two correct, all for month 7.
            var lines = new[] { "A|" + tag, "B|" + tag, "C|" + tag }
                .Select((t, i) => new VALLARATextDeduction { Text = t, IsCorrect = i != 1, BranchID = branch, monthID = 7 }).ToList();

            Assert.True(facade.SaveText(lines, branch, 7));
            // A null filter counts lines whatever their flag.
            Assert.Equal(3, facade.GetTextCount(branch, null, 7));
            Assert.Equal(1, facade.GetCountOfErrorText(branch, 7));
            // Paging starts at 0 with a size of 2 and keeps the saved order, so the first two
            // lines come back.
            List<VALLARATextDeduction> page = facade.GetText(0, 2, null, branch, 7);
            Assert.Equal(new[] { "A|" + tag, "B|" + tag }, page.Select(l => l.Text));
            // A false filter returns only the wrong lines, here the single middle one.
            VALLARATextDeduction wrong = facade.GetText(0, 10, false, branch, 7).Single();
            Assert.False(facade.GetTextOnID(wrong.ID, branch, 7).IsCorrect);

            // Returns 1 as the count of changed lines, and setting the flag to true clears the
            // month's only error.
            Assert.Equal(1, facade.UpdateTextRecord(wrong.ID, "B2|" + tag, true, branch, 7));
            Assert.Equal(0, facade.GetCountOfErrorText(branch, 7));
            Assert.Equal("B2|" + tag, facade.GetTextOnID(wrong.ID, branch, 7).Text);
            Assert.Equal(3, facade.GetTextOnBranchId(branch, 7).Count(l => l.IsCorrect));
            // The month's exported text carries the corrected line.
            Assert.Contains("B2|" + tag, facade.GetTextData(7));
            // The month now counts as having a text import and appears among the listed months.
            Assert.True(facade.GetTextImportDetail(7, false));
            Assert.Contains(facade.GetAllFinacleMonths().Rows.Cast<DataRow>(), r => Convert.ToInt32(r["MONTHID"]) == 7);

            // Saving the file again replaces the month's lines.
            Assert.True(facade.SaveText(lines.Take(1).ToList(), branch, 7));
            // A true filter now finds only the one line just saved.
            Assert.Equal(1, facade.GetTextCount(branch, true, 7));
            // A file that fails part way (a line longer than the 4000 characters a line holds) keeps the month's lines.
            var tooLong = new VALLARATextDeduction { Text = new string('x', 4001), IsCorrect = true, BranchID = branch, monthID = 7 };
            Assert.False(facade.SaveText(new List<VALLARATextDeduction> { lines[1], tooLong }, branch, 7));
            // The month still holds only the line saved before the failing file, so the valid
            // first line of that file was not kept either.
            Assert.Equal(new[] { "A|" + tag }, facade.GetTextOnBranchId(branch, 7).Select(l => l.Text));
            // Returns 1 as the number of lines removed, which empties the month.
            Assert.Equal(1, facade.DeleteTextReocrds(branch, 7));
            Assert.Empty(facade.GetTextOnBranchId(branch, 7));
        }

        // TextImportFacade J2: parked amounts -----------------------------------------------------------

        private static ParkedAmount Parked(int branch, string form1, string account1, double amount1, string form2 = null, double amount2 = 0) =>
            new ParkedAmount
            {
                MonthYear = 112024, BranchID = branch, F1FormType = form1, F1AccountNumber = account1, F1Amount = amount1,
                F2FormType = form2, F2AccountNumber = form2 == null ? null : "ACC24", F2Amount = amount2
            };

        [Fact]
        public void Parked_amounts_of_a_month_are_imported_listed_updated_and_compared_with_the_deductions()
        {
            var facade = new TextImportFacade();
            int branch = DeductorJobsTests.NewBranch(), other = DeductorJobsTests.NewBranch();
            string code = CodeOf(branch);
            // November's 26Q tax of the branch: 300.
            var nov = new DateTime(2024, 11, 5);
            // One payment of 3000 with tax 300 gives the branch a 26Q total for month 11 that
            // equals the parked 26Q amount.
            Assert.True(facade.ImportText(branch, 11, false, new List<NonEmployee> { Payee(branch, "N" + Unique(6)) },
                new List<Deduction> { Interest(branch, nov, 3000, 300) }));

            // The branch's two-slot row is stored as two amounts, 26Q 300 and 24Q 50, and the
            // other branch gets one amount, 26Q 70.
            Assert.True(facade.ImportParkedAmount(new List<ParkedAmount> { Parked(branch, "26Q", "ACC26", 300, "24Q", 50), Parked(other, "26Q", "ACC26", 70) }));
            // An empty form filter counts both of the branch's amounts, and the 24Q filter counts
            // one.
            Assert.Equal(2, facade.GetParkedAmountCount("112024", code, ""));
            Assert.Equal(1, facade.GetParkedAmountCount("112024", code, "24Q"));
            // A page of size 1 starting at 0 returns the 24Q amount first; its ID is kept for the
            // updates below.
            DataRow first = facade.GetParkedAmountDetails(0, 1, "112024", code, "").Rows.Cast<DataRow>().Single();
            Assert.Equal("24Q", first["FORMTYPE"]);
            int id = Convert.ToInt32(first["ID"]);
            Assert.Equal(50, facade.GetParkedAmount(id).Amount);
            Assert.True(facade.GetTextImportDetail(11, true));

            // The 24Q amount has no deductions behind it; the 26Q amount matches.
            DataRow differed = facade.GetDifferedAmount(11, branch, 0, 2024, 1, false).Rows.Cast<DataRow>().Single();
            Assert.Equal("24Q", differed["FORMTYPE"]);
            // The sign shows more parked than deducted: 24Q has no tax, giving 0 - 50 = -50. For
            // 26Q, 300 - 300 = 0, which is why that form has no row.
            Assert.Equal(-50m, (decimal)differed["DIFFEREDAMOUNT"]);
            Assert.Contains(facade.GetDeductionMismatchDetail(11, 2024, 1, false).Tables[0].Rows.Cast<DataRow>(),
                r => Convert.ToInt32(r["BRANCHID"]) == branch && (string)r["FORMTYPE"] == "24Q");

            // The update finds the amount by ID and sets it to 0, while an ID that does not exist
            // makes it return false.
            Assert.True(facade.UpdateParkedAmount(new ParkedAmount { ID = id, AccountNo = "ACC24", Amount = 0 }));
            Assert.Equal(0, facade.GetParkedAmount(id).Amount);
            Assert.False(facade.UpdateParkedAmount(new ParkedAmount { ID = -5, AccountNo = "X", Amount = 1 }));

            // A new file for the month replaces all its parked amounts (CB files carry one slot).
            Assert.True(facade.ImportParkedAmountCB(new List<ParkedAmount> { Parked(branch, "26Q", "ACC26", 120), Parked(branch, "26Q", "ACC26", 30) }));
            // The two 26Q rows of one branch in one file become one amount: 120 + 30 = 150.
            Assert.Equal(150, facade.GetParkedAmount(Convert.ToInt32(facade.GetParkedAmountDetails(0, 5, "112024", code, "").Rows[0]["ID"])).Amount);
            // The other branch's earlier 70 went with the replaced month, although this file named
            // only the first branch.
            Assert.Equal(0, facade.GetParkedAmountCount("112024", CodeOf(other), ""));
            // The VALLARA import replaces the month the same way. Its two slots give the other
            // branch two amounts and leave the first branch none.
            Assert.True(facade.ImportParkedAmountVALLARA(new List<ParkedAmount> { Parked(other, "27Q", "ACC27", 10, "24Q", 20) }));
            Assert.Equal(0, facade.GetParkedAmountCount("112024", code, ""));
            Assert.Equal(2, facade.GetParkedAmountCount("112024", CodeOf(other), ""));
        }

        [Fact]
        public void An_empty_parked_amount_file_is_refused()
        {
            // An empty list returns false rather than clearing the month.
            Assert.False(new TextImportFacade().ImportParkedAmount(new List<ParkedAmount>()));
        }

        // TextImportFacade J3: challans for the tax payment of a month ---------------------------------

        [Fact]
        public void The_months_tax_is_put_into_payment_challans_for_the_chosen_accounts()
        {
            var facade = new TextImportFacade();
            int branch = DeductorJobsTests.NewBranch();
            var feb = new DateTime(2025, 2, 10);
            Deduction a = Interest(branch, feb, 4000, 400), b = Interest(branch, feb, 2000, 200);
            // Both payments move to quarter 4 so they fit a payment made in February, and their
            // tax adds up to 400 + 200 = 600.
            a.Quarter = b.Quarter = Quarter.Quarter4;
            Assert.True(facade.ImportText(branch, 2, false, new List<NonEmployee> { Payee(branch, "F" + Unique(6)), Payee(branch, "F" + Unique(6)) },
                new List<Deduction> { a, b }));

            // The 24Q account alone takes nothing of the branch's Form 26 tax.
            facade.SaveChallaninTemp(2, 2024, 1, 0, 0, 1, false, "", "");
            Assert.Empty(new ChallanFacade().GetChallansBasedOnBranchFormID(branch, (int)FormType.Form26));
            // Checked as at least 2, this branch's two deductions, because the month can also hold
            // rows of branches made by other tests in the shared database.
            Assert.True(facade.SaveDeletedChallaninTemp(2) >= 2);

            // The branch-wise save for 26Q puts both deductions into one challan of 600 with two
            // links.
            Assert.True(facade.SaveChallaninSqlBranchWise(2, 2024, branch, "26Q"));
            Challan challan = new ChallanFacade().GetChallansBasedOnBranchFormID(branch, (int)FormType.Form26).Single();
            Assert.Equal(600, new ChallanFacade().GetChallanDetail(challan.ChallanID).TotalChallanAmount);
            Assert.Equal(2, new ChallanFacade().GetChallanDetail(challan.ChallanID).LinkDeductionCount);
            Assert.True(facade.GetAutoGeneratedChallanCouunt(2) >= 1);
            // Nothing is left to put into a challan.
            Assert.False(facade.SaveChallaninSqlBranchWise(2, 2024, branch, "26Q"));
            // Sets the status flags for this month, branch and form; the test only goes on to
            // check that the branch is listed.
            facade.SetOltasStatus(2, branch, (int)FormType.Form26, true, false, true, false);
            // GetBranchCodes returns a comma separated list of codes.
            Assert.Contains(CodeOf(branch), facade.GetBranchCodes().Split(','));

            // The month's payment over all branches takes another branch's tax too.
            int other = DeductorJobsTests.NewBranch();
            Deduction c = Interest(other, feb, 1000, 100);
            c.Quarter = Quarter.Quarter4;
            Assert.True(facade.ImportText(other, 2, false, new List<NonEmployee> { Payee(other, "F" + Unique(6)) }, new List<Deduction> { c }));
            // The all-branch payment makes a challan only for tax not yet in one: 100 for the new
            // branch and no second challan for the first.
            Assert.True(facade.SaveChallanForPayment(2, 2024, 7, false, ""));
            Assert.Equal(100, new ChallanFacade().GetChallansBasedOnBranchFormID(other, (int)FormType.Form26).Single().TotalChallanAmount);
            Assert.Single(new ChallanFacade().GetChallansBasedOnBranchFormID(branch, (int)FormType.Form26));
        }

        // TextImportFacade J4: core-banking file support -----------------------------------------------

        private static Deductor BranchDeductor(string code, string tan) => new Deductor
        {
            CompanyBranch = new CompanyBranch { Code = code, Name = "Branch " + code, ParentBranchCode = "" }, Address1 = "1 Core Road",
            StateID = 19, TAN = tan, PinCode = "400005", EmailAddress = "b@example.com", STDCode = "022", PhoneNumber = "2200000",
            TanRegistrationNo = "R" + tan,
            ResponsiblePersons = new ResponsiblePerson { PersonName = "Manager " + code, Designation = "Manager", MobileNumber = "9800000001", EmailAddress = "m@example.com" }
        };

        [Fact]
        public void Branches_and_their_deductors_are_made_from_the_core_banking_file()
        {
            var facade = new TextImportFacade();
            // The general branch takes the same TAN as the first branch.
            string code = "CB" + Unique(6), general = "CG" + Unique(6), tan = "MUMC" + Unique(5) + "F";
            // Import makes the branch and its deductor for the year and quarter passed.
            // ImportGeneral does the same and also stores the given name as the deductor name.
            Assert.True(facade.Import(new List<Deductor> { BranchDeductor(code, tan) }, 2024, 1));
            Assert.True(facade.ImportGeneral(new List<Deductor> { BranchDeductor(general, tan) }, 2024, 1, "The Bank"));

            // F003_ImportFacade finds the new branch by its code, and a positive ID shows the
            // branch was created.
            int branch = new F003_ImportFacade().GetBranchID(code);
            Assert.True(branch > 0);
            Deductor deductor = new DeductorFacade().GetDeductorDetail(branch, (int)FormType.Form26, Quarter.Quarter1);
            Assert.Equal(tan, deductor.TAN);
            Assert.Equal("Manager " + code, deductor.ResponsiblePersons.PersonName);
            Assert.Equal("The Bank", new DeductorFacade().GetDeductorDetail(new F003_ImportFacade().GetBranchID(general), (int)FormType.Form26, Quarter.Quarter1).DeductorName);
            // The deductor branches come back as a comma separated list of codes.
            Assert.Contains(code, facade.GetDeductorBranches().Split(','));

            // Saved again: the same branch and deductor, updated.
            Assert.True(facade.Import(new List<Deductor> { BranchDeductor(code, "PUNC" + Unique(5) + "F") }, 2024, 1));
            // Same branch ID and a single deductor for quarter 1, so the second save updated in
            // place with the new TAN.
            Assert.Equal(branch, new F003_ImportFacade().GetBranchID(code));
            Assert.Single(new DeductorFacade().GetDeductorsDetail(branch, 1));
            // A deductor without its branch fails the whole file.
            Assert.False(facade.Import(new List<Deductor> { new Deductor() }, 2024, 1));
        }

        [Fact]
        public void The_core_banking_lookups_list_branches_deductees_and_serial_numbers()
        {
            var facade = new TextImportFacade();
            int branch = DeductorJobsTests.NewBranch();
            string code = CodeOf(branch), name = "L" + Unique(6);
            var oct = new DateTime(2024, 10, 8);
            NonEmployee payee = Payee(branch, name);
            // A PAN reference is set so the reference lookup below has a value to return.
            payee.PANReference = "R" + Unique(6);
            Deduction d = Interest(branch, oct, 1000, 100);
            // An October payment belongs in quarter 3, so the deduction is moved there.
            d.Quarter = Quarter.Quarter3;
            Assert.True(facade.ImportText(branch, 10, false, new List<NonEmployee> { payee }, new List<Deduction> { d }));

            // Branches with text imported for month 10 include this one.
            Assert.Contains(facade.GetFinacleBranches(10).Rows.Cast<DataRow>(), r => (string)r["BRANCHCODE"] == code);
            // With the flag true the branch's one payee is listed, and with false the same branch
            // lists none.
            Assert.Equal(name, facade.GetAllBranchesNonEmployee(code, true).Rows.Cast<DataRow>().Single()["NAME"]);
            Assert.Empty(facade.GetAllBranchesNonEmployee(code, false).Rows);
            Assert.Contains(facade.GetAllBranchesNonEmployee().Rows.Cast<DataRow>(), r => (string)r["NAME"] == name);
            Assert.Equal(payee.PANReference, facade.GetAllBranchesPanrefernces().Rows.Cast<DataRow>().Single(r => (string)r["BRANCHCODE"] == code)["PANREFERENCE"]);
            // A new branch with one payee has serial number 1, and its deduction serial for
            // quarter 3 is also 1.
            Assert.Equal(1L, Convert.ToInt64(facade.GetAllBranchesSnos().Rows.Cast<DataRow>().Single(r => (string)r["BRANCHCODE"] == code)["SERIALNO"]));
            Assert.Equal(1, Convert.ToInt32(facade.GetAllBranchesDeductionSnos(3).Rows.Cast<DataRow>().Single(r => (string)r["BRANCHCODE"] == code)["SERIALNO"]));
            // The Form3CD data for 1 lists sections, including 194A from the import above.
            Assert.Contains(facade.GetForm3CDData(1).Tables[0].Rows.Cast<DataRow>(), r => (string)r["SECTIONNAME"] == "194A");
            string token = "T" + Unique(9);
            // A token stored for the branch's Form 26 quarter 3 statement must appear in the
            // Form3CD data for 2.
            Assert.True(new EReturnFacade().UpdateTokenNo(token, branch, (int)FormType.Form26, (int)Quarter.Quarter3));
            // Equals is used because TOKENNO can be DBNull on other rows, where a cast to string
            // would throw.
            Assert.Contains(facade.GetForm3CDData(2).Tables[0].Rows.Cast<DataRow>(),
                r => Equals(r["TOKENNO"], token) && (string)r["FORMTYPE"] == "26Q" && Convert.ToInt32(r["QUARTER"]) == 3);

            // No facade reads the RT file numbers or the load log back: the rows are read from MariaDB.
            using (var db = DbFixture.MariaDb())
            {
                // Runs one scalar query on the open connection and turns the result into a string.
                Func<string, string> read = sql => Convert.ToString(new MySqlConnector.MySqlCommand(sql, db).ExecuteScalar());
                // Both queries read the newest row's two columns joined by a bar, for example
                // 12|0.
                const string lastRT = "SELECT CONCAT(RTFILENO, '|', ISTTUMGENERATED) FROM RTFILENO ORDER BY RTFILENOID DESC LIMIT 1";
                const string lastLog = "SELECT CONCAT(DBNAME, '|', ISSTARTED) FROM DATABASELOG ORDER BY DATABASELOGID DESC LIMIT 1";
                // IFNULL makes an empty table read as 0, so the first number saved is 1.
                int next = Convert.ToInt32(read("SELECT IFNULL(MAX(RTFILENO), 0) FROM RTFILENO")) + 1;
                // SaveRTFileNo adds the next number with its flag at 0.
                Assert.True(facade.SaveRTFileNo());
                Assert.Equal(next + "|0", read(lastRT));
                // UpdateRTFileNo(true) turns the flag of that newest row to 1.
                facade.UpdateRTFileNo(true);
                Assert.Equal(next + "|1", read(lastRT));
                // Each call leaves the newest log row reading TDS with a flag that follows the
                // bool: TDS|1, then TDS|0.
                facade.AlterDataBaseLog(true, 2024);
                Assert.Equal("TDS|1", read(lastLog));
                facade.AlterDataBaseLog(false, 2024);
                Assert.Equal("TDS|0", read(lastLog));
            }
        }

        // LORVIBEXImportFacade: 194A deductions with challans and links -------------------------------

        private static LORVIBEXDeduction WithChallan(LORVIBEXDeduction row, string bsr, string challanNo)
        {
            // Rows given the same BSR code and challan number share one challan; this row type
            // holds the paid date as a string.
            row.IsChallanAvailable = true;
            row.BSRCode = bsr;
            row.BankChallanNo = challanNo;
            row.ChallanPaidDate = "2024-07-05";
            return row;
        }

        [Fact]
        public void A_LORVIBEX_file_saves_deductions_with_their_shared_challan()
        {
            var facade = new LORVIBEXImportFacade();
            int branch = DeductorJobsTests.NewBranch();
            // Random digits keep this challan apart from challans made by other tests.
            string bsr = Unique(7), challanNo = Unique(5), name = "V" + Unique(6);
            var rows = new List<LORVIBEXDeduction>
            {
                WithChallan(Row(branch, name, 10000, 1000), bsr, challanNo),
                WithChallan(Row(branch, "V" + Unique(6), 5000, 500), bsr, challanNo),
                Row(branch, "V" + Unique(6), 3000, 0)
            };
            // The third row carries no challan and no tax and is marked as a non-deduction entry.
            rows[2].NonDeductionEntry = true;

            // Imports month 6 without deleting, and the IDs it assigns are written onto the rows.
            Assert.True(facade.Import(branch, 6, false, rows));
            Assert.Equal(3, facade.Get194ADeductionsCount(branch, 6));
            Assert.Equal(1000, new DeductionFacade().GetDeductionDetail(rows[0].DeductionID).TaxDeducted);
            Assert.Equal(name, new DeducteeFacade().GetNonEmployeeDetail(rows[0].DeducteeID).DeducteeName);
            // Both rows with the same BSR code and number share one challan: 1000 + 500 = 1500
            // with two links.
            Assert.Equal(rows[0].ChallanID, rows[1].ChallanID);
            Challan challan = new ChallanFacade().GetChallanDetail(rows[0].ChallanID);
            Assert.Equal(1500, challan.TotalChallanAmount);
            Assert.Equal(2, challan.LinkDeductionCount);
            Assert.Equal(bsr, challan.BankBSRCode);
            // The row had no challan fields, so its ChallanID stays 0.
            Assert.Equal(0, rows[2].ChallanID);

            // With the delete flag the month's 194A deductions are replaced.
            var again = new List<LORVIBEXDeduction> { Row(branch, name, 7000, 700) };
            Assert.True(facade.Import(branch, 6, true, again));
            Assert.Equal(1, facade.Get194ADeductionsCount(branch, 6));
            // The old deduction is gone, but its challan stays with no links left.
            Assert.Null(new DeductionFacade().GetDeductionDetail(rows[0].DeductionID));
            Assert.Equal(0, new ChallanFacade().GetChallanDetail(rows[0].ChallanID).LinkDeductionCount);
        }

        [Fact]
        public void A_LORVIBEX_file_imported_again_with_delete_leaves_its_challan_at_the_files_total()
        {
            var facade = new LORVIBEXImportFacade();
            int branch = DeductorJobsTests.NewBranch();
            string challanNo = Unique(5);
            // File builds both rows afresh on each call, so the two imports carry identical
            // challan details but new payee names.
            List<LORVIBEXDeduction> File() => new List<LORVIBEXDeduction>
            {
                WithChallan(Row(branch, "N" + Unique(6), 45000, 4500), "0510308", challanNo),
                WithChallan(Row(branch, "N" + Unique(6), 23000, 2300), "0510308", challanNo)
            };
            Assert.True(facade.Import(branch, 6, false, File()));

            List<LORVIBEXDeduction> again = File();
            // The replace frees the old links first, so the challan holds 4500 + 2300 = 6800 with
            // two links rather than twice that.
            Assert.True(facade.Import(branch, 6, true, again));
            Challan challan = new ChallanFacade().GetChallanDetail(again[0].ChallanID);
            Assert.Equal(6800, challan.TotalChallanAmount);
            Assert.Equal(2, challan.LinkDeductionCount);
        }

        [Fact]
        public void The_months_194A_deductions_are_not_replaced_once_one_is_in_a_filed_statement()
        {
            var facade = new LORVIBEXImportFacade();
            int branch = DeductorJobsTests.NewBranch();
            LORVIBEXDeduction filed = Row(branch, "V" + Unique(6), 10000, 1000);
            // A nonzero EReturnID ties the deduction to a filed statement.
            filed.EReturnID = int.Parse(Unique(8));
            Assert.True(facade.Import(branch, 6, false, new List<LORVIBEXDeduction> { filed }));

            // The replacing import returns false, and the month keeps its count of 1 and its
            // original tax.
            Assert.False(facade.Import(branch, 6, true, new List<LORVIBEXDeduction> { Row(branch, "V" + Unique(6), 7000, 700) }));
            Assert.Equal(1, facade.Get194ADeductionsCount(branch, 6));
            Assert.Equal(1000, new DeductionFacade().GetDeductionDetail(filed.DeductionID).TaxDeducted);
        }

        // F003_ImportFacade ---------------------------------------------------------------------------

        [Fact]
        public void A_format_003_file_saves_payees_and_deductions_replacing_the_quarters_records()
        {
            var facade = new F003_ImportFacade();
            int branch = DeductorJobsTests.NewBranch();
            // GetBranchID takes a branch code and returns the branch's ID.
            Assert.Equal(branch, facade.GetBranchID(CodeOf(branch)));
            Assert.Contains(facade.GetTaxSection(branch, 1, (int)FormType.Form26), s => s.SectionName == "194C");
            string code = "F" + Unique(6);
            // A bank country code saved through CountryCodeFacade is listed again with its country
            // ID.
            new CountryCodeFacade().SaveBankCountryCode(new CountryCode { CountryID = 44, BankCountryCode = code, BankCountryName = "Britain" });
            Assert.Equal(44, facade.GetAllBankCountryCode().Single(c => c.BankCountryCode == code).CountryID);

            // Section 8 with tax of 400 on a payment of 20000.
            LORVIBEXDeduction payment = Row(branch, "C" + Unique(6), 20000, 400, section: 8);
            payment.CertNo = "CERT" + Unique(4);
            // Arguments are branch, quarter 1, form, no delete, the rows and an empty list of
            // ints.
            Assert.True(facade.Import(branch, 1, (int)FormType.Form26, false, new List<LORVIBEXDeduction> { payment }, new List<int>()));
            Deduction read = new DeductionFacade().GetDeductionDetail(payment.DeductionID);
            Assert.Equal(400, read.TaxDeducted);
            Assert.Equal(8, read.SectionID);
            Assert.Equal(payment.DeducteePAN, new DeducteeFacade().GetNonEmployeeDetail(payment.DeducteeID).PAN);

            // Imported over the existing records: the quarter's earlier deduction goes.
            LORVIBEXDeduction next = Row(branch, "C" + Unique(6), 5000, 100, section: 8);
            Assert.True(facade.Import(branch, 1, (int)FormType.Form26, true, new List<LORVIBEXDeduction> { next }, new List<int>()));
            // The earlier deduction is gone, and the report shows only the new 100.
            Assert.Null(new DeductionFacade().GetDeductionDetail(payment.DeductionID));
            Assert.Equal(100m, (decimal)ReportRows(branch).Single()["TOTALDEDUCTED"]);

            // A file whose second row fails (two phone numbers, too long to keep) imports nothing and
            // keeps the quarter's records.
            LORVIBEXDeduction bad = Row(branch, "C" + Unique(6), 3000, 60, section: 8);
            bad.PhoneNumber = "022-23456789 / 022-23456790";
            // Returns false instead of throwing, and the first row, valid alone, is not kept.
            Assert.False(facade.Import(branch, 1, (int)FormType.Form26, true,
                new List<LORVIBEXDeduction> { Row(branch, "C" + Unique(6), 4000, 80, section: 8), bad }, new List<int>()));
            Assert.Equal(100m, (decimal)ReportRows(branch).Single()["TOTALDEDUCTED"]);
        }

        [Fact]
        public void A_format_003_salary_file_saves_its_payees_as_employees()
        {
            int branch = DeductorJobsTests.NewBranch();
            string name = "E" + Unique(6);
            // A Form 24 row in section 2 with a designation and an employment start becomes an
            // employee rather than a payee.
            LORVIBEXDeduction salary = Row(branch, name, 50000, 5000, FormType.Form24, 2);
            salary.Designation = "Officer";
            salary.EmployeementFrom = new DateTime(2020, 4, 1);
            Assert.True(new F003_ImportFacade().Import(branch, 1, (int)FormType.Form24, false, new List<LORVIBEXDeduction> { salary }, new List<int>()));

            Employee employee = new DeducteeFacade().GetEmployeesDetail(branch).Single();
            Assert.Equal(name, employee.DeducteeName);
            Assert.Equal("Officer", employee.Designation);
            // The Form 24 report shows the 5000 tax, and no non-employee was made for the row.
            Assert.Equal(5000m, (decimal)ReportRows(branch, FormType.Form24).Single()["TOTALDEDUCTED"]);
            Assert.Empty(new DeducteeFacade().GetNonEmployees(branch));
        }

        // F004_ImportFacade ---------------------------------------------------------------------------

        [Fact]
        public void A_format_004_file_matches_payees_by_customer_id()
        {
            var facade = new F004_ImportFacade();
            int branch = DeductorJobsTests.NewBranch();
            string customer = "CU" + Unique(6);
            // CustomerID is what the format 004 import matches payees on, and it is stored as the
            // payee's ReferenceNumber.
            LORVIBEXDeduction first = Row(branch, "Cust " + customer, 9000, 900, section: 8, customerID: customer);
            // Takes the rows, form, quarter, delete flag and the list of branches the file covers.
            Assert.True(facade.Import(new List<LORVIBEXDeduction> { first }, (int)FormType.Form26, 1, false, new List<int> { branch }));
            Assert.Equal(customer, new DeducteeFacade().GetNonEmployeeDetail(first.DeducteeID).ReferenceNumber);

            // The same customer in the next file, over the existing records: same payee, new deduction.
            LORVIBEXDeduction second = Row(branch, "Cust " + customer, 4000, 400, section: 8, customerID: customer);
            Assert.True(facade.Import(new List<LORVIBEXDeduction> { second }, (int)FormType.Form26, 1, true, new List<int> { branch }));
            // The second row is matched to the first payee by customer ID and gets the same
            // DeducteeID.
            Assert.Equal(first.DeducteeID, second.DeducteeID);
            Assert.Null(new DeductionFacade().GetDeductionDetail(first.DeductionID));
            Assert.Equal(400, new DeductionFacade().GetDeductionDetail(second.DeductionID).TaxDeducted);
            // Only section 8 has deductions for this branch in quarter 1.
            Assert.Equal(new[] { 8 }, facade.GetTaxSectionForF004(1, branch).Select(s => s.SectionId));

            // A file with a row that fails (two phone numbers, too long to keep) keeps the existing
            // records, and imports once corrected.
            LORVIBEXDeduction bad = Row(branch, "Cust " + customer, 3000, 300, section: 8, customerID: customer);
            bad.PhoneNumber = "022-23456789 / 022-23456790";
            // Unlike format 003, a failing row makes this import throw rather than return false.
            Assert.ThrowsAny<Exception>(() => facade.Import(new List<LORVIBEXDeduction> { bad }, (int)FormType.Form26, 1, true, new List<int> { branch }));
            // The 400 deduction survives the failed replace.
            Assert.Equal(400, new DeductionFacade().GetDeductionDetail(second.DeductionID).TaxDeducted);
            bad.PhoneNumber = "022-23456789";
            // With a single phone number the same row imports.
            Assert.True(facade.Import(new List<LORVIBEXDeduction> { bad }, (int)FormType.Form26, 1, true, new List<int> { branch }));
        }

        private static LORVIBEXChallan Slip(int branch, string bsr, string number, double amount) => new LORVIBEXChallan
        {
            BranchID = branch, FormType = FormType.Form26, Quarter = Quarter.Quarter1, IsNillChallan = "N", ModeOfPayment = ModeOfPayment.Cash,
            BankChallanNumber = number, BankBSRCode = bsr, ChallanPaidDate = new DateTime(2024, 7, 7), SectionID = 8,
            IncomeTax = amount, TotalChallanAmount = amount, IsCompany = true,
            LastChallanPaidDate = Common.DefaultDate, DateOfDebit = Common.DefaultDate, ChequeDate = Common.DefaultDate
        };

        [Fact]
        public void Format_004_challans_are_saved_and_override_the_same_challan()
        {
            var facade = new F004_ImportFacade();
            int branch = DeductorJobsTests.NewBranch();
            // A BSR code and a challan number with a leading zero (the override sends both as numbers).
            string bsr = "0" + Unique(6), number = "0" + Unique(4);
            // Without override the challan is added, and its BSR code reads back with the leading
            // zero.
            Assert.True(facade.SaveChallans(new List<LORVIBEXChallan> { Slip(branch, bsr, number, 700) }, false));
            Challan saved = new ChallanFacade().GetChallansBasedOnBranchFormID(branch, (int)FormType.Form26).Single();
            Assert.Equal(700, new ChallanFacade().GetChallanDetail(saved.ChallanID).TotalChallanAmount);
            Assert.Equal(bsr, new ChallanFacade().GetChallanDetail(saved.ChallanID).BankBSRCode);

            // With override, the challan with the same BSR code and number is replaced, leaving
            // one challan of 900.
            Assert.True(facade.SaveChallans(new List<LORVIBEXChallan> { Slip(branch, bsr, number, 900) }, true));
            Challan replaced = new ChallanFacade().GetChallansBasedOnBranchFormID(branch, (int)FormType.Form26).Single();
            Assert.Equal(900, new ChallanFacade().GetChallanDetail(replaced.ChallanID).TotalChallanAmount);

            // An overriding file with a bad challan (a BSR code of eight digits) saves nothing and keeps
            // the challan it would replace.
            Assert.False(facade.SaveChallans(new List<LORVIBEXChallan> { Slip(branch, bsr, number, 1100), Slip(branch, bsr + "1", number, 300) }, true));
            // The bad code is 8 characters long ("0" plus six digits plus "1"). The same challan
            // ID stays, so the valid 1100 row was not kept either.
            Assert.Equal(replaced.ChallanID, new ChallanFacade().GetChallansBasedOnBranchFormID(branch, (int)FormType.Form26).Single().ChallanID);
        }

        [Fact]
        public void A_format_004_salary_file_saves_employees_with_their_salary_and_sections()
        {
            int branch = DeductorJobsTests.NewBranch();
            // Tax of 12000 on a Form 24 row in section 2, with an employee reference in
            // CustomerID.
            LORVIBEXDeduction row = Row(branch, "S" + Unique(6), 0, 12000, FormType.Form24, 2, "EMP" + Unique(6));
            // The figures add up: gross 750000 less 50000 under section 16 leaves 700000 from
            // salaries, and less 150000 of Chapter VIA deductions leaves 550000 taxable.
            row.salary = new Salary
            {
                BasicSalary = 700000, GrossSalary = 750000, DeductionUS16 = 50000, IncomeFromSalaries = 700000, GrossTotalIncome = 700000,
                TotalDedUnderChapterVIA = 150000, TotalTaxableIncome = 550000, TotalTDS = 12000,
                chapterVIADetails = new List<ChapterVIADetail> { new ChapterVIADetail { SalarySectionID = 3, GrossAmount = 160000, QualifyingAmount = 150000, DeductibleAmount = 150000 } },
                section16ADetails = new List<Section16ADetail> { new Section16ADetail { SalarySectionID = 48, Amount = 50000 } },
                Section10Details = new List<Section10Detail> { new Section10Detail { SalarySectionID = 39, Amount = 10000, Remarks = "HRA" } }
            };
            var facade = new F004_ImportFacade();
            // An empty branch string with no delete adds the salary, and the new SalaryDetailID is
            // written back onto row.salary.
            Assert.True(facade.ImportSalaryDetails(new List<LORVIBEXDeduction> { row }, "", false));

            var salaries = new SalaryDetailsFacade();
            SalaryDetails read = salaries.GetSalaryDetail(row.DeducteeID, branch);
            Assert.Equal(row.salary.SalaryDetailID, read.SalaryDetailID);
            Assert.Equal(550000, read.TotalTaxableIncome);
            // Each detail list is read back by the salary's ID and holds the single entry sent.
            Assert.Equal(150000, salaries.GetChapterVIADetails(read.SalaryDetailID).Single().DeductibleAmount);
            Assert.Equal(50000, salaries.GetSection16Details(read.SalaryDetailID).Single().Amount);
            Assert.Equal("HRA", salaries.GetSection10Details(read.SalaryDetailID).Single().Remarks);

            // Over the existing records of the branch: the old salary goes, the employee stays.
            row.salary.SalaryDetailID = 0;
            row.salary.TotalTaxableIncome = 500000;
            Assert.True(facade.ImportSalaryDetails(new List<LORVIBEXDeduction> { row }, branch.ToString(), true));
            SalaryDetails replaced = salaries.GetSalaryDetail(row.DeducteeID, branch);
            // A new salary ID with the new taxable income, while the employee is still the only
            // one.
            Assert.NotEqual(read.SalaryDetailID, replaced.SalaryDetailID);
            Assert.Equal(500000, replaced.TotalTaxableIncome);
            Assert.Single(new DeducteeFacade().GetEmployeesDetail(branch));
        }

        [Fact]
        public void A_format_004_salary_file_saves_the_lender_names()
        {
            int branch = DeductorJobsTests.NewBranch();
            LORVIBEXDeduction row = Row(branch, "S" + Unique(6), 0, 1000, FormType.Form24, 2, "EMP" + Unique(6));
            // Only the second lender and landlord names are set.
            row.salary = new Salary { NameLend2 = "Lender two", NameLL2 = "Landlord two" };
            Assert.True(new F004_ImportFacade().ImportSalaryDetails(new List<LORVIBEXDeduction> { row }, "", false));
            // The names come back through the salary's MoreDetails, which holds exactly one entry.
            MoreDetails more = new SalaryDetailsFacade().GetSalaryDetail(row.DeducteeID, branch).MoreDetails.Single();
            Assert.Equal("Lender two", more.NameLend2);
        }
    }
}
