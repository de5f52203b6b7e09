/*
 * Exercises SalaryDetailsFacade against the shared "db" test collection. Each salary test first
 * makes a branch and an employee through NewEmployee. It then saves an annual salary, either fully
 * built by NewSalary or as separate parts, and reads the figures back through the facade's
 * getters. The tests check that a resave under the same SalaryDetailID replaces the row and its
 * part lists, that 80C items are kept per deductee, that e-return counts can leave out an employee
 * saved with an invalid PAN, that form tax is summed across deductions, and that the reference
 * lists hold the expected IDs and rates. The tax-computation tests also call NewEmployee to get an
 * employee carrying a chosen COMID.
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
    /// The salary-details jobs (SalaryDetailsFacade): an employee's annual salary with its parts, and
    /// the salary reference lists. Branches and employees are made through CompanyFacade and
    /// DeducteeFacade.
    /// </summary>
    [Collection("db")]
    public class SalaryJobsTests
    {
        /// <summary>
        /// Shared by every test in the class; Unique draws from it so each test gets random
        /// references.
        /// </summary>
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Returns a random number with exactly the given count of digits: for 7, Rnd.Next(1000000,
        /// 10000000) yields 1000000 through 9999999, since the upper bound is exclusive.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        /// <summary>A new branch (or the branch given) with one employee (of the reference given, else a new one); returns (branch, deductee).</summary>
        internal static (int Branch, int Deductee) NewEmployee(int? comID = null, int branch = 0, string reference = null)
        {
            // A branch of 0 means none was given, so a fresh one is made through
            // DeductorJobsTests.NewBranch.
            if (branch == 0)
                branch = DeductorJobsTests.NewBranch();
            // Without a reference the employee gets S plus seven random digits, for example
            // S4821937, which the lookup at the end searches for.
            reference = reference ?? "S" + Unique(7);
            Employee employee = DeducteeJobsTests.NewEmployee(branch, reference);
            // A null COMID leaves the employee without a tax-computation link. The tax-computation
            // tests pass a fresh COMID here so their salary rows attach to this employee.
            employee.COMID = comID;
            var facade = new DeducteeFacade();
            // Only a positive return is taken as a successful save.
            Assert.True(facade.SaveEmployeeDetail(employee, false) > 0);
            // The deductee ID is found by looking up the employee by reference among the branch's
            // employees; Single fails if the reference matched none or more than one.
            return (branch, facade.GetEmployeesDetail(branch).Single(e => e.ReferenceNumber == reference).DeducteeID);
        }

        /// <summary>
        /// Builds an annual salary whose totals agree: gross 650000 less the 50000 section 16
        /// deduction gives 590000 income from salaries, and less 150000 under Chapter VI-A gives
        /// the 440000 taxable income. A SalaryDetailID of -1 asks for a new row, as the first
        /// test's save returns a fresh positive ID. Each call builds new lists, so a test may trim
        /// them without touching another salary.
        /// </summary>
        private static SalaryDetails NewSalary(int branch, int deductee) => new SalaryDetails
        {
            SalaryDetailID = -1, DeducteeID = deductee, BranchID = branch, BasicSalary = 600000, GrossSalary = 650000,
            DeductionUnderSection16 = 50000, IncomeFromSalaries = 590000, GrossTotalIncome = 590000,
            TotalDedUnderChapter6A = 150000, TotalTaxableIncome = 440000, TotalTDS = 9500,
            Section16Details = new List<Section16Details> { new Section16Details { SalarySectionID = 48, Amount = 50000 } },
            Section10Details = new List<Section10Details> { new Section10Details { SalarySectionID = 39, Amount = 10000, Remarks = "HRA" } },
            ChapterVIADetails = new List<ChapterVIADetails>
            {
                new ChapterVIADetails { SalarySectionID = 3, GrossAmount = 160000, QualifyingAmount = 150000, DeductibleAmount = 150000 },
                new ChapterVIADetails { SalarySectionID = 6, GrossAmount = 20000, QualifyingAmount = 20000, DeductibleAmount = 20000 }
            },
            C80CDetails = new List<CVIA80C>
            {
                new CVIA80C { CVIA80CID = 1, GrossAmount = 100000, QualifyingAmount = 100000, DeductibleAmount = 100000 },
                new CVIA80C { CVIA80CID = 3, GrossAmount = 60000, QualifyingAmount = 50000, DeductibleAmount = 50000 }
            },
            ReliefUS89Details = new List<ReliefUS89Details> { new ReliefUS89Details { FinYear = 2021, TaxableIncome = 400000, ArrearReceived = 30000, ReliefAmount = 1500 } }
        };

        // J1: annual salary ----------------------------------------------------------------------------

        [Fact]
        public void A_salary_is_saved_with_its_parts_in_one_go_and_read_back()
        {
            var (branch, deductee) = NewEmployee();
            var facade = new SalaryDetailsFacade();
            // Saves the salary and all five part lists in one call; the returned ID keys the part
            // getters below.
            int id = facade.SaveSalaryDetail(NewSalary(branch, deductee));
            Assert.True(id > 0);

            // Read by deductee and branch rather than by ID; the ID it carries must match the
            // saved one.
            SalaryDetails read = facade.GetSalaryDetail(deductee, branch);
            Assert.Equal(id, read.SalaryDetailID);
            Assert.Equal(440000, read.TotalTaxableIncome);
            Assert.Equal(50000, read.Section16Details.Single(s => s.SalarySectionID == 48).Amount);
            // Section 10 parts are read by salary ID and come back with the name from the
            // reference list, so section 39 reads as 10(13A).
            Assert.Equal("10(13A)", facade.GetSection10Details(id).Single().SalarySectionName);
            Assert.Equal(new[] { 3, 6 }, read.ChapterVIADetails.Select(c => c.SalarySectionID));
            // 80C items are read by deductee, not by salary. A second argument of 0 returns all of
            // them, expected in the order 1 then 3.
            Assert.Equal(new[] { 1, 3 }, facade.Get80CDetails(deductee, 0).Select(c => c.CVIA80CID));
            ReliefUS89Details relief = facade.GetReliefUS89Details(id).Single();
            // The relief's numeric FinYear 2021 comes back as the display year 2021-22.
            Assert.Equal("2021-22", relief.FinancialYear);
            Assert.Equal(1500m, relief.ReliefAmount);

            Assert.Equal(1, facade.GetSalaryDetailsCount(branch));
            // The list comes back as a DataTable whose one row must name this deductee in the
            // DEDUCTEEID column.
            Assert.Equal(deductee, facade.GetSalaryDetails(0, 10, branch).Rows.Cast<DataRow>().Single()["DEDUCTEEID"]);
            Assert.Equal(id, facade.GetSalaryDetailID(branch).Single().SalaryDetailID);

            // Saving again replaces the same row and its parts.
            SalaryDetails again = NewSalary(branch, deductee);
            // Reusing the saved ID turns the save into a replacement. Dropping the second Chapter
            // VI-A and 80C entries checks that parts left out of a resave are removed, not kept.
            again.SalaryDetailID = id;
            again.ChapterVIADetails.RemoveAt(1);
            again.C80CDetails.RemoveAt(1);
            Assert.Equal(id, facade.SaveSalaryDetail(again));
            // Still one salary for the branch, so the resave added no row.
            Assert.Equal(1, facade.GetSalaryDetailsCount(branch));
            Assert.Equal(new[] { 3 }, facade.GetChapterVIADetails(id).Select(c => c.SalarySectionID));
            // The dropped 80C item is gone, even though 80C items are keyed by deductee.
            Assert.Single(facade.Get80CDetails(deductee, 0));
        }

        [Fact]
        public void Salary_parts_are_saved_one_by_one_and_80C_items_kept_per_deductee()
        {
            var (branch, deductee) = NewEmployee();
            var facade = new SalaryDetailsFacade();
            SalaryDetails bare = NewSalary(branch, deductee);
            // Four part lists are nulled so the salary row is saved without them. Those parts are
            // then saved one at a time against the returned ID.
            bare.Section16Details = null; bare.Section10Details = null; bare.ChapterVIADetails = null; bare.ReliefUS89Details = null;
            int id = facade.SaveSalaryDetail(bare);

            // Each part carries an ID of -1 for a new row and is tied to the salary by the id
            // argument.
            facade.SaveSection16Details(new List<Section16Details> { new Section16Details { Section16DetailID = -1, SalarySectionID = 2, Amount = 2500, Remarks = "PT" } }, id);
            facade.SaveSection10Details(new List<Section10Details> { new Section10Details { Section10DetailID = -1, SalarySectionID = 40, Amount = 1600, Remarks = "Transport" } }, id);
            facade.SaveChapterVIADetails(new List<ChapterVIADetails> { new ChapterVIADetails { ChapterVIADetailID = -1, SalarySectionID = 3, GrossAmount = 90000, QualifyingAmount = 90000, DeductibleAmount = 90000, Remarks = "" } }, id);
            Assert.Equal(2500, facade.GetSection16Details(id).Single().Amount);
            Assert.Equal(1600, facade.GetSection10Details(id).Single().Amount);
            // Section 3 comes back named 80C, the same pairing the reference-list test checks.
            Assert.Equal("80C", facade.GetChapterVIADetails(id).Single().SalarySectionName);

            // A single 80C item is saved straight against the deductee; its description comes from
            // the item list by CVIA80CID 6.
            Assert.True(facade.Save80CDetails(new CVIA80C { CVIA80CDetID = -1, CVIA80CID = 6, GrossAmount = 90000, QualifyingAmount = 90000, DeductibleAmount = 90000 }, deductee));
            // Reading the item back gives its generated CVIA80CDetID, which the update and delete
            // below reuse.
            CVIA80C item = facade.Get80CDetails(deductee, 0).Single();
            Assert.Equal("Tuition Fees", item.CVIA80CDESC);
            item.GrossAmount = 95000;
            // Saving the read item again, with its real CVIA80CDetID, updates it rather than
            // adding a second item.
            Assert.True(facade.Save80CDetails(item, deductee));
            // Passing the item's ID instead of 0 narrows the read to that item.
            Assert.Equal(95000, facade.Get80CDetails(deductee, item.CVIA80CDetID).Single().GrossAmount);
            facade.Delete80CDetail(item.CVIA80CDetID);
            Assert.Empty(facade.Get80CDetails(deductee, 0));
        }

        [Fact]
        public void Every_employee_gets_a_salary_and_invalid_PANs_can_be_left_out()
        {
            // One employee keeps the PAN the shared builder gives; the second is saved with
            // PANNOTAVBL, the case the e-return count below can leave out.
            var (branch, withPan) = NewEmployee();
            string reference = "N" + Unique(7);
            Employee noPan = DeducteeJobsTests.NewEmployee(branch, reference);
            noPan.PAN = "PANNOTAVBL";
            Assert.True(new DeducteeFacade().SaveEmployeeDetail(noPan, false) > 0);

            var facade = new SalaryDetailsFacade();
            // The first call reports true. The second call, with both salaries already in place,
            // reports false.
            Assert.True(facade.SaveAllEmployeeSalaries(branch, false));
            Assert.False(facade.SaveAllEmployeeSalaries(branch, false));
            // With false both salaries count; with true the PANNOTAVBL employee is left out,
            // leaving 1.
            Assert.Equal(2, facade.GetSalaryDetailsCountforEreturn(branch, false));
            Assert.Equal(1, facade.GetSalaryDetailsCountforEreturn(branch, true));
            Assert.NotNull(facade.GetSalaryDetail(withPan, branch));
        }

        [Fact]
        public void Tax_deducted_from_the_employee_is_summed_per_form()
        {
            var (branch, deductee) = NewEmployee();
            // Two Form 24 deductions under section 2, each on 50000, with 5000 and 3000 tax.
            foreach (double tax in new[] { 5000d, 3000d })
            {
                Deduction d = DeductionJobsTests.NewDeduction(branch, deductee, 50000, tax);
                d.FormType = FormType.Form24;
                d.SectionID = 2;
                Assert.True(new DeductionFacade().SaveDeductionDetail(d, false, 2024) > 0);
            }
            var facade = new SalaryDetailsFacade();
            // The totals come back as a Deduction: 5000 + 3000 gives 8000 in both IncomeTax and
            // TaxDeducted.
            Deduction total = facade.GetTDSDetails(deductee, (int)FormType.Form24, false);
            Assert.Equal(8000, total.IncomeTax);
            Assert.Equal(8000, total.TaxDeducted);
            // Nothing was saved under Form 26, and the true flag also yields 0 here, so the sum
            // depends on both the form and that flag.
            Assert.Equal(0, facade.GetTDSDetails(deductee, (int)FormType.Form26, false).TaxDeducted);
            Assert.Equal(0, facade.GetTDSDetails(deductee, (int)FormType.Form24, true).TaxDeducted);
        }

        // J2: reference lists ----------------------------------------------------------------------------

        [Fact]
        public void Salary_reference_lists_are_read()
        {
            var facade = new SalaryDetailsFacade();
            // Section 3 is 80C with category 3, the section the Chapter VI-A parts above use.
            Assert.Contains(facade.GetSalarySections(), s => s.SectionID == 3 && s.SectionName == "80C" && s.Category == 3);
            List<Section10Details> section10 = facade.GetSection10Names();
            // Enumerable.Range(26, 22) is IDs 26 through 47, in order, with no gaps.
            Assert.Equal(Enumerable.Range(26, 22), section10.Select(s => s.SalarySectionID));
            Assert.Contains(section10, s => s.SalarySectionID == 39 && s.SalarySectionName == "10(13A)");
            // Relief years pair the stored year 2020 with the display year 2020-21.
            Assert.Contains(facade.GetReliefUS89FinancialYears(), y => y.FinYear == "2020" && y.DisplayFinYear == "2020-21");
            List<RateSlab> slabs = facade.GetRateSlabDetails(2024, 1);
            // For the arguments 2024 and 1 the slabs carry rates 0, 5, 20 and 30, in that order,
            // as decimals.
            Assert.Equal(new[] { 0m, 5m, 20m, 30m }, slabs.Select(s => s.RATE));
        }
    }
}
