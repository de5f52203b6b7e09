/*
 * Drives TaxComputationFacade through an employee's tax year, keyed by COMID: masters (salary
 * heads, loans, DTF amounts, tax slabs), monthly salary rows, HRA, other income, Chapter VI-A and
 * 80C, perquisites, pay-file updates, branch transfers and the request queue. Each test makes a
 * fresh COMID and, through SalaryJobsTests.NewEmployee, an employee carrying it. It then saves
 * rows month by month with SaveSalaryDetails. Many checks read the rolled-up figures through
 * SalaryDetailsFacade.GetSalaryDetail, so a save must come before the read that expects its
 * totals. Names and keys are random, so tests sharing the "db" collection are unlikely to collide.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The tax-computation jobs (TaxComputationFacade): masters, an employee's monthly salary and
    /// allowances, Chapter VI-A and perquisites, transfer and pay file, and the request queue. The
    /// employee's figures roll up into the salary detail SalaryDetailsFacade reads.
    /// </summary>
    [Collection("db")]
    public class TaxComputationJobsTests
    {
        /// <summary>
        /// Every save and delete that takes a financial year here passes 2024.
        /// </summary>
        private const int FinYear = 2024;
        private static readonly Random Rnd = new Random();
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();
        /// <summary>
        /// An eight-digit random COMID, 10000000 to 99999999, well inside int range.
        /// </summary>
        private static int NewComID() => int.Parse(Unique(8));

        /// <summary>
        /// Makes an earning or deduction head with a unique name and returns its ID. c80c ties the
        /// head to an 80C item, so a head made with c80c 2 feeds 80C item 2 in the later tests.
        /// </summary>
        private static int NewHead(bool earning, int c80c = 0)
        {
            var facade = new TaxComputationFacade();
            string name = "Head " + Unique(7);
            Assert.True(facade.SaveSalaryHeads(new SalaryHeads { SalaryHeadID = -1, SalaryHead = name, IsEarning = earning, IncludeinTax = true, IsEditable = true, C80CID = c80c }));
            // The save returns only a bool, so the head is found by its unique name. The -1 filter
            // must match deduction heads as well as earning ones for NewHead(false) to find its
            // head.
            return facade.GetSalaryHeads(0, 5, name, -1, 0, 0).Single().SalaryHeadID;
        }

        /// <summary>
        /// Gross and net are equal, so the row carries no exemption; section16 marks a row counted
        /// in DeductionUnderSection16, as the 200 in the roll-up test shows.
        /// </summary>
        private static Allowance Pay(int head, double gross, bool section16 = false) =>
            new Allowance { SalaryHeadID = head, GrossAmount1 = gross, NetAmt = gross, IsSection16 = section16 };

        // J1: masters ------------------------------------------------------------------------------------

        [Fact]
        public void Masters_are_saved_listed_and_deleted()
        {
            var facade = new TaxComputationFacade();
            string name = "Allowance " + Unique(7);
            // StartIndex 10 and FieldLength 8 are the pay-file layout fields checked through
            // GetSalaryHeadsforPayFile below.
            Assert.True(facade.SaveSalaryHeads(new SalaryHeads { SalaryHeadID = -1, SalaryHead = name, IsEarning = true, ExemptAmount = 1600, StartIndex = 10, FieldLength = 8 }));
            SalaryHeads head = facade.GetSalaryHeads(0, 5, name, 1, 1000, 2000).Single();
            // The count with 1 finds this earning head and with 0 finds none, so that argument
            // filters on IsEarning.
            Assert.Equal(1, facade.GetSalaryHeadsCount(name, 1, 0, 0));
            Assert.Equal(0, facade.GetSalaryHeadsCount(name, 0, 0, 0));
            Assert.Equal(name, facade.GetSalaryHead(head.SalaryHeadID).Single().SalaryHead);
            Assert.Contains(facade.GetSalaryHeadsforPayFile(), h => h.SalaryHeadID == head.SalaryHeadID && h.StartIndex == 10);
            // A head with no salary rows gives 0 here.
            Assert.Equal(0, facade.BlockSavingForExemptionAmount(head.SalaryHeadID));
            // DeleteSalaryHead returns 1 when the head is removed, and 0 when salary rows still
            // use it, as the next test shows.
            Assert.Equal(1, facade.DeleteSalaryHead(head.SalaryHeadID));
            Assert.Empty(facade.GetSalaryHead(head.SalaryHeadID));

            // SaveLoan returns the new loan's ID, or 0 when the name is already taken.
            int loan = facade.SaveLoan(new LoanNames { ID = -1, LoanName = "Loan " + name });
            Assert.Equal("Loan " + name, facade.GetLoan(loan).LoanName);
            Assert.Contains(facade.GetAllLoan(), l => l.ID == loan);
            Assert.Equal(1, facade.DeleteLoan(loan));

            // A random seven-digit key, so IsDTFUsed starts false and turns true once an amount is
            // saved under it.
            int scale = int.Parse(Unique(7));
            Assert.False(facade.IsDTFUsed(scale));
            Assert.True(facade.SaveDTFDetails(scale, 750));
            // The amount comes back as a decimal in the AMOUNT column, hence 750m.
            Assert.Equal(750m, facade.GetDTFDetails(scale).Rows[0]["AMOUNT"]);
            Assert.True(facade.IsDTFUsed(scale));
            Assert.True(facade.DeleteDTFDetails(scale));

            int category = int.Parse(Unique(6));
            // The category is random, so GetTaxSlab returns only these two slabs; the second slab
            // is open-ended, with no IncomeTo.
            Assert.True(facade.SaveTaxSlab(new TaxSlab { SINo = -1, CATID = category, IncomeFrom = 0, IncomeTo = 300000, Rate = 0 }));
            Assert.True(facade.SaveTaxSlab(new TaxSlab { SINo = -1, CATID = category, IncomeFrom = 300001, Rate = 5 }));
            Assert.Equal(new[] { 0d, 5d }, facade.GetTaxSlab(category).Select(s => s.Rate));
            Assert.Equal(2, facade.GetTaxSlabs(category, 0).Rows.Count);
        }

        [Fact]
        public void A_name_already_used_is_not_saved_again_and_a_used_head_or_loan_is_not_deleted()
        {
            var facade = new TaxComputationFacade();
            string name = "Head " + Unique(7);
            Assert.True(facade.SaveSalaryHeads(new SalaryHeads { SalaryHeadID = -1, SalaryHead = name, IsEarning = true }));
            // The same name with a different IsEarning is refused, so names are unique across
            // earning and deduction heads.
            Assert.False(facade.SaveSalaryHeads(new SalaryHeads { SalaryHeadID = -1, SalaryHead = name, IsEarning = false }));
            int loan = facade.SaveLoan(new LoanNames { ID = -1, LoanName = "Loan " + name });
            // A duplicate loan name gives 0 instead of an ID.
            Assert.Equal(0, facade.SaveLoan(new LoanNames { ID = -1, LoanName = "Loan " + name }));

            int comID = NewComID();
            var (branch, _) = SalaryJobsTests.NewEmployee(comID);
            int head = facade.GetSalaryHeads(0, 5, name, -1, 0, 0).Single().SalaryHeadID;
            // Putting the head and the loan to use in month 5 is what blocks both deletes below.
            Assert.True(facade.SaveSalaryDetails(new List<Allowance> { Pay(head, 1000) }, comID, 5, branch, false, FinYear));
            Assert.True(facade.SaveLoanDetail(comID, new LoanNames { ID = loan, LoanDetailID = -1, GrossAmount = 500 }, 5, branch));
            Assert.Equal(0, facade.DeleteSalaryHead(head));
            Assert.Equal(0, facade.DeleteLoan(loan));
        }

        // J2: salary and allowances ----------------------------------------------------------------------

        [Fact]
        public void Monthly_salary_HRA_and_other_income_roll_up_into_the_salary_detail()
        {
            var facade = new TaxComputationFacade();
            int comID = NewComID();
            var (branch, deductee) = SalaryJobsTests.NewEmployee(comID);
            // basic is an earning head; tax is a deduction head whose row is marked section 16.
            int basic = NewHead(true), tax = NewHead(false);

            var month = new List<Allowance> { Pay(basic, 50000), Pay(tax, 200, section16: true) };
            // Basic plus DA, 50000 + 10000 = 60000, is the salary the HRA exemption is worked
            // from.
            month[0].Basic = 50000;
            month[0].DA = 10000;
            Assert.True(facade.SaveSalaryDetails(month, comID, 4, branch, false, FinYear));
            // Another head alone (IsOtherHead) keeps the month's other rows; a full save replaces them.
            int bonus = NewHead(true);
            Assert.True(facade.SaveSalaryDetails(new List<Allowance> { Pay(bonus, 7000) }, comID, 5, branch, true, FinYear));
            Assert.True(facade.SaveSalaryDetails(new List<Allowance> { Pay(basic, 50000) }, comID, 5, branch, true, FinYear));
            // Both IsOtherHead saves kept each other's rows, so month 5 holds bonus and basic.
            Assert.Equal(2, facade.GetAllowances(5, comID, branch).Count);
            // The full save drops the bonus, so month 5 adds only basic's 50000 to the gross
            // below.
            Assert.True(facade.SaveSalaryDetails(new List<Allowance> { Pay(basic, 50000) }, comID, 5, branch, false, FinYear));
            // Work months come back in month order; the out flag is false because no transfer has
            // been saved.
            Assert.Equal(new[] { 4, 5 }, facade.GetEmpWorkMonths(comID, branch, out bool transferred));
            Assert.False(transferred);
            // GetAllowances returns a single row for month 4, the basic, although the tax row was
            // saved too.
            Assert.Equal(50000, facade.GetAllowances(4, comID, branch).Single().GrossAmount1);
            Assert.Equal(50000, facade.GetSalaryDetails(4, comID, branch).Single(a => a.SalaryHeadID == basic).GrossAmount1);
            // The same basic row can also be read by head; GetSalaryHeadDetails takes COMID before
            // the month, unlike GetAllowance.
            Assert.Equal(50000, facade.GetAllowance(4, comID, basic).GrossAmount1);
            Assert.Equal(50000, facade.GetSalaryHeadDetails(comID, 4, basic).GrossAmount1);

            // HRA 8000 received, rent 10000 paid, basic + DA 60000: exempt = least of 8000, 10000 - 6000, 40% of 60000.
            Assert.True(facade.SaveHRAExemtionAmount(comID, 4, branch, new Allowance { GrossAmount1 = 8000, RentPaid = 10000 }, FinYear));
            // 40% of 60000 is 24000, so the rent figure of 4000 is the least and becomes the
            // exempt amount.
            Assert.Equal(4000, facade.GetRentDetails(comID, 4).ExemptAmount);
            Assert.Equal(10000, facade.GetHRAAmount(comID, 4, branch).RentPaid);

            // Other income is the 5000 InterestOnSBAccount plus the source's 3000 less its 1000
            // exempt, 7000 in all.
            var other = new TaxComputation { InterestOnSBAccount = 5000, BusinessProfession = 0, OtherIncome = new OtherIncome { SourceID = -1, Amount = 3000, Exempt = 1000 } };
            Assert.True(facade.SaveOtherIncome(other, comID, branch, FinYear));
            Assert.Equal(5000, facade.GetOtherIncome(comID, branch).InterestOnSBAccount);
            // The source's generated ID is needed to delete it at the end.
            OtherIncome source = facade.GetOtherIncomeSources(comID, -1).Single();

            SalaryDetails salary = new SalaryDetailsFacade().GetSalaryDetail(deductee, branch);
            // Gross is 50000 basic in each of months 4 and 5 plus the 8000 HRA, 108000; the tax
            // head's 200 goes to section 16 instead.
            Assert.Equal(108000, salary.GrossSalary);
            Assert.Equal(4000, salary.ExemptedAllowances);
            Assert.Equal(200, salary.DeductionUnderSection16);
            Assert.Equal(7000, salary.OtherIncome);
            // 108000 less the 4000 exemption and the 200 section 16 gives 103800, plus 7000 other
            // income gives 110800. No Chapter VI-A is saved, so taxable income is the same.
            Assert.Equal(110800, facade.GetGrossTotalIncome(comID, branch));
            Assert.Equal(110800, facade.GetTaxableIncome(comID, branch).TotalTaxableIncome);

            Assert.True(facade.SaveTaxableIncome(comID, branch, new SalaryDetails { TotalTaxableIncome = 110800, IncomeTaxDeducted = 0, TaxPayable = 0, CreditUS87A = 0 }));
            Assert.True(facade.DeleteTaxableIncome(comID, branch));
            Assert.True(facade.DeleteOtherIncomeSources(source.SourceID, comID, branch, FinYear));
            Assert.True(facade.DeleteAllowance(branch, 5, comID, basic, FinYear));
            // Deleting month 4's salary also drops its rent, as GetRentDetails then returns null;
            // a second delete finds no rows and returns false.
            Assert.True(facade.DeleteSalaryDetails(comID, 4, branch, FinYear));
            Assert.Null(facade.GetRentDetails(comID, 4));
            Assert.False(facade.DeleteSalaryDetails(comID, 4, branch, FinYear));
            Assert.Empty(facade.GetEmpWorkMonths(comID, branch, out transferred));
            // With the months and the income source gone, only the 5000 InterestOnSBAccount is
            // left in gross total income.
            Assert.Equal(5000, facade.GetGrossTotalIncome(comID, branch));
        }

        [Fact]
        public void A_month_delete_that_fails_keeps_the_months_rent()
        {
            var facade = new TaxComputationFacade();
            int comID = NewComID();
            var (branch, _) = SalaryJobsTests.NewEmployee(comID);
            // Month 4 has salary; the rent below goes to month 5, which has none.
            Assert.True(facade.SaveSalaryDetails(new List<Allowance> { Pay(NewHead(true), 50000) }, comID, 4, branch, false, FinYear));
            Assert.True(facade.SaveHRAExemtionAmount(comID, 5, branch, new Allowance { GrossAmount1 = 8000, RentPaid = 10000 }, FinYear));
            // Month 5 has no salary rows, so the delete fails and nothing of the month goes.
            Assert.False(facade.DeleteSalaryDetails(comID, 5, branch, FinYear));
            Assert.Equal(10000, facade.GetHRAAmount(comID, 5, branch).RentPaid);
        }

        // J3: Chapter VI-A, 80C and perquisites ----------------------------------------------------------

        [Fact]
        public void Chapter_VIA_80C_and_perquisites_are_saved_and_deleted()
        {
            var facade = new TaxComputationFacade();
            int comID = NewComID();
            var (branch, deductee) = SalaryJobsTests.NewEmployee(comID);
            // pf is a deduction head tied to 80C item 2, so its 6000 becomes an 80C entry without
            // a SaveCVIA80 call.
            int basic = NewHead(true), pf = NewHead(false, c80c: 2);
            Assert.True(facade.SaveSalaryDetails(new List<Allowance> { Pay(basic, 90000), Pay(pf, 6000) }, comID, 4, branch, false, FinYear));

            Assert.Contains(facade.GetCVIA80C(), c => c.CVIA80CID == 1 && c.CVIA80CDESC == "Life Insurance Premium");
            Assert.True(facade.SaveChapterVIA(new List<ChapterVIADetails> { new ChapterVIADetails { SalarySectionID = 6, GrossAmount = 20000, QualifyingAmount = 20000, DeductibleAmount = 20000, IsSelf = true } }, comID, FinYear));
            // The -1 asks for a new 80C row for item 1.
            Assert.True(facade.SaveCVIA80(new CVIA80C { CVIA80CID = 1, GrossAmount = 10000, QualifyingAmount = 10000 }, -1, comID, FinYear));
            List<CVIA80C> items = facade.GetCVIA80C(-1, 0, comID, branch);
            // With -1 and 0 the list holds both item 1, saved by hand, and item 2 from the PF
            // head; IsOriginal is true only for the hand-saved entry.
            Assert.Equal(new[] { 1, 2 }, items.Select(i => i.CVIA80CID));
            Assert.Equal(new[] { true, false }, items.Select(i => i.IsOriginal));
            Assert.Equal(new[] { 3, 6 }, facade.GetChapterVIADetails(comID, branch, FinYear).Select(c => c.SalarySectionID));
            // Chapter VI-A total 36000 = 20000 for section 6 + 10000 for item 1 + 6000 from the PF
            // head.
            Assert.Equal(36000, new SalaryDetailsFacade().GetSalaryDetail(deductee, branch).TotalDedUnderChapter6A);

            facade.DeleteCVIA80(-1, 1, comID, branch, FinYear);
            // Removing item 1 takes its 10000 off, leaving 26000.
            Assert.Equal(26000, new SalaryDetailsFacade().GetSalaryDetail(deductee, branch).TotalDedUnderChapter6A);

            Assert.True(facade.SaveTaxablePrequiste(new List<TaxablePerquisite> { new TaxablePerquisite { PerkID = 2, GrossAmount = 3000, ExemptAmount = 1000, TaxableAmount = 2000 } }, comID, 4, branch, FinYear));
            Assert.Equal(2000, facade.GetTaxablePerquisite(comID, 4, branch).Single().TaxableAmount);
            Assert.True(facade.SaveAccomodation(new TaxComputation { PerkWhereAccIsUnfurnished = 12000, ValueOfPerquisites = 12000 }, comID, FinYear));
            Assert.Equal(12000, facade.GetAccomodationDetail(comID).ValueOfPerquisites);
            Assert.True(facade.SaveMedicalReimbursementDetail(new List<MedicalReimbursement> { new MedicalReimbursement { MedicalID = 1, GrossAmount = 1500, TaxableAmount = 1500 } }, comID, 4, branch, FinYear));
            Assert.Equal(1500, facade.GetMedicalReimbursementDetail(comID, 4).Single().TaxableAmount);
            int loan = facade.SaveLoan(new LoanNames { ID = -1, LoanName = "Loan " + Unique(7) });
            Assert.True(facade.SaveLoanDetail(comID, new LoanNames { ID = loan, LoanDetailID = -1, GrossAmount = 900, QualifyingAmount = 400 }, 4, branch));
            LoanNames detail = facade.GetLoanDetails(comID, 0, 4).Single();
            // Taxable perquisites 16000 = 2000 + 12000 + 1500, plus 500 for the loan, its 900
            // gross less 400 qualifying.
            Assert.Equal(16000, new SalaryDetailsFacade().GetSalaryDetail(deductee, branch).TaxablePerquisites);

            Assert.True(facade.DeleteLoanDetail(comID, detail.LoanDetailID, 4));
            Assert.True(facade.DeleteMedicalReimbursementDetail(comID, 4, FinYear));
            Assert.True(facade.DeleteTaxablePerquisite(comID, 4, FinYear));
            // With the loan, medical and other perquisites deleted, only the 12000 accommodation
            // is left.
            Assert.Equal(12000, new SalaryDetailsFacade().GetSalaryDetail(deductee, branch).TaxablePerquisites);
            // Deleting all leaves the 80C row the pay file's PF head makes.
            Assert.True(facade.DeleteChapterVIA(comID, true, FinYear));
            Assert.Equal(new[] { 3 }, facade.GetChapterVIADetails(comID, branch, FinYear).Select(c => c.SalarySectionID));
            // Only the PF head's 6000 is left under Chapter VI-A.
            Assert.Equal(6000, new SalaryDetailsFacade().GetSalaryDetail(deductee, branch).TotalDedUnderChapter6A);
        }

        // J4: transfer and pay file ----------------------------------------------------------------------

        [Fact]
        public void An_employee_is_transferred_and_the_pay_file_updates_the_month()
        {
            var facade = new TaxComputationFacade();
            int comID = NewComID();
            var (branch, deductee) = SalaryJobsTests.NewEmployee(comID);
            // The pay-file and transfer calls are keyed by reference number and branch code, read
            // here, rather than by COMID.
            Employee employee = new DeducteeFacade().GetEmployeeDetail(deductee);
            string code = new CompanyFacade().GetCompanyBranch(branch).Code;
            int basic = NewHead(true);
            Assert.True(facade.SaveSalaryDetails(new List<Allowance> { Pay(basic, 40000) }, comID, 4, branch, false, FinYear));
            Assert.True(facade.GetMaxCOMID() >= comID);
            Assert.Equal(comID, Convert.ToInt32(facade.GetAllEmpCOMID(employee.ReferenceNumber).Rows[0]["COMID"]));
            Assert.Equal(1, facade.GetEmployeeDetail(employee.ReferenceNumber).Rows.Count);
            // The branch's work months hold one row, month 4, in the MONTHID column.
            Assert.Equal(4, Convert.ToInt32(facade.GetAllEmpworkMonths(code).Rows.Cast<DataRow>().Single()["MONTHID"]));

            // The pay file's gross replaces the saved one.
            DataTable saved = facade.GetAllSalDetailsTable(code, 4, employee.ReferenceNumber);
            // saved holds the stored rows and file the same rows as a pay file brings them. Only
            // file is edited, so UpdateSalaryDetails compares the two tables.
            DataTable file = facade.GetAllMonthSalaryDetailsforUpdate(code, 4, employee.ReferenceNumber);
            file.Rows[0]["GROSSAMOUNT1"] = 45000m;
            Assert.True(facade.UpdateSalaryDetails(file, saved));
            // The 45000 gross is read only after UpdateFinalSalaryDetail(4).
            Assert.True(facade.IsDataExists(4) > 0);
            Assert.True(facade.UpdateFinalSalaryDetail(4));
            Assert.Equal(45000, new SalaryDetailsFacade().GetSalaryDetail(deductee, branch).GrossSalary);

            // Transfer: a deductee in the new branch with the same COMID; the old branch's salary
            // becomes salary from the previous employment.
            int newBranch = DeductorJobsTests.NewBranch();
            Assert.True(facade.SaveEmployeeTransfer(deductee, newBranch, FinYear));
            // After the transfer, both lists hold two rows for the reference.
            Assert.Equal(2, facade.GetEmployeeTransferData(employee.ReferenceNumber).Rows.Count);
            Assert.Equal(2, facade.GetComIDData(employee.ReferenceNumber).Rows.Count);
            facade.GetEmpWorkMonths(comID, branch, out bool transferred);
            Assert.True(transferred);
            Assert.True(facade.UpdateSalaryFromPrevEmp(4));
            // Single holds because the new branch had no employees before the transfer created
            // one.
            int newDeductee = new DeducteeFacade().GetEmployeesDetail(newBranch).Single().DeducteeID;
            // UpdateSalaryFromPrevEmp(4) carries the old branch's 45000 gross over as the new
            // deductee's salary from previous employment.
            Assert.Equal(45000, new SalaryDetailsFacade().GetSalaryDetail(newDeductee, newBranch).SalaryFromPrevEmployment);

            // DeleteExistingSalary takes the branch ID, while GetAllSalDetailsTable takes the
            // branch code.
            facade.DeleteExistingSalary(branch, 4, employee.ReferenceNumber);
            Assert.Equal(0, facade.GetAllSalDetailsTable(code, 4, employee.ReferenceNumber).Rows.Count);
        }

        [Fact]
        public void A_pay_file_row_with_no_saved_salary_does_not_stop_the_later_rows()
        {
            var facade = new TaxComputationFacade();
            int comID = NewComID();
            var (branch, deductee) = SalaryJobsTests.NewEmployee(comID);
            string code = new CompanyFacade().GetCompanyBranch(branch).Code;
            string refNo = new DeducteeFacade().GetEmployeeDetail(deductee).ReferenceNumber;
            int basic = NewHead(true);
            Assert.True(facade.SaveSalaryDetails(new List<Allowance> { Pay(basic, 40000) }, comID, 4, branch, false, FinYear));

            DataTable saved = facade.GetAllSalDetailsTable(code, 4, refNo);
            DataTable file = facade.GetAllMonthSalaryDetailsforUpdate(code, 4, refNo);
            // A copy of the basic row gets a head with no saved row and goes in first, so
            // UpdateSalaryDetails meets the unmatched row before the real one.
            DataRow arrears = file.NewRow();
            arrears.ItemArray = file.Rows[0].ItemArray;
            arrears["SALARYHEADID"] = NewHead(true);   // a head the month has no saved row for
            file.Rows.InsertAt(arrears, 0);
            // After the insert the basic row sits at index 1.
            file.Rows[1]["GROSSAMOUNT1"] = 45000m;
            Assert.True(facade.UpdateSalaryDetails(file, saved));
            Assert.Equal(45000, facade.GetAllowance(4, comID, basic).GrossAmount1);
        }

        [Fact]
        public void The_taxable_income_is_read_under_the_new_branch_right_after_a_transfer()
        {
            var facade = new TaxComputationFacade();
            int comID = NewComID();
            var (branch, deductee) = SalaryJobsTests.NewEmployee(comID);
            // 240000 earned in month 4 at the old branch, with 50000 of 80C item 1.
            Assert.True(facade.SaveSalaryDetails(new List<Allowance> { Pay(NewHead(true), 240000) }, comID, 4, branch, false, FinYear));
            Assert.True(facade.SaveCVIA80(new CVIA80C { CVIA80CID = 1, GrossAmount = 50000, QualifyingAmount = 50000 }, -1, comID, FinYear));

            // The old branch's salary counts as salary from the previous employment, less 80C.
            int newBranch = DeductorJobsTests.NewBranch();
            Assert.True(facade.SaveEmployeeTransfer(deductee, newBranch, FinYear));
            // 240000 less the 50000 of 80C gives 190000; the ?. turns a null result into a failed
            // assertion instead of an exception.
            Assert.Equal(190000, facade.GetTaxableIncome(comID, newBranch)?.TotalTaxableIncome);
        }

        [Fact]
        public void The_pay_file_updates_section_16_employees_and_the_derived_figures()
        {
            var facade = new TaxComputationFacade();
            int comID = NewComID();
            var (branch, deductee) = SalaryJobsTests.NewEmployee(comID);
            Employee employee = new DeducteeFacade().GetEmployeeDetail(deductee);
            string code = new CompanyFacade().GetCompanyBranch(branch).Code, refNo = employee.ReferenceNumber;
            // basic is an earning head, pf a deduction head tied to 80C item 2, and tax a section
            // 16 deduction head.
            int basic = NewHead(true), pf = NewHead(false, c80c: 2), tax = NewHead(false);
            var month = new List<Allowance> { Pay(basic, 30000), Pay(pf, 3600), Pay(tax, 200, section16: true) };
            month[0].Basic = 30000;
            Assert.True(facade.SaveSalaryDetails(month, comID, 6, branch, false, FinYear));
            // The HRA exemption is checked only after UpdateHRAExemptionAmount below.
            Assert.True(facade.SaveHRAExemtionAmount(comID, 6, branch, new Allowance { GrossAmount1 = 5000, RentPaid = 6000, IsMetroResident = true }, FinYear));

            DataTable sec16 = facade.GetSection16DetailsTable(code, 6, refNo);
            Assert.Equal(1, facade.GetExistingSection16Details(code, 6, refNo).Rows.Count);
            Assert.Contains(facade.GetSec16Details(code, 6).Rows.Cast<DataRow>(), r => Convert.ToInt32(r["COMID"]) == comID);
            // src is a copy of the stored section 16 rows with a new gross of 300;
            // UpdateSection16Details takes the new table first and the stored one second.
            DataTable src = sec16.Copy();
            src.Rows[0]["GROSSAMT1"] = 300m;
            Assert.True(facade.UpdateSection16Details(src, sec16));
            Assert.Equal(300m, facade.GetSection16DetailsTable(code, 6, refNo).Rows[0]["NETAMT"]);
            // The head IDs go in as one comma-separated string, and both heads' month 6 rows come
            // back.
            DataTable existing = facade.GetExistSalEmpTable(refNo, basic + "," + pf, 6);
            Assert.Equal(2, existing.Rows.Count);
            int basicRow = existing.Rows.Cast<DataRow>().Where(r => Convert.ToInt32(r["SALARYHEADID"]) == basic).Select(r => Convert.ToInt32(r["SALDETAILID"])).Single();
            // XML with one ROW per salary row, keyed by SALDETAILID, sets the basic row to 31000
            // gross with no exemption.
            facade.UpdateExistingSalary("<ROWS><ROW><SALDETAILID>" + basicRow + "</SALDETAILID><GROSSAMT1>31000</GROSSAMT1><EXEMPTAMT>0</EXEMPTAMT><NETAMT>31000</NETAMT></ROW></ROWS>");
            // Deductee rows are matched by BRANCHID and REFERENCENO; the new NAME shows up as
            // DeducteeName.
            facade.UpdateDeducteeMaster("<ROWS><ROW><BRANCHID>" + branch + "</BRANCHID><REFERENCENO>" + refNo + "</REFERENCENO><NAME>Renamed " + refNo + "</NAME><DESIGNATION>Clerk</DESIGNATION></ROW></ROWS>");
            Assert.Equal(31000, facade.GetAllowance(6, comID, basic).GrossAmount1);
            Assert.Equal("Renamed " + refNo, new DeducteeFacade().GetEmployeeDetail(deductee).DeducteeName);

            DataTable employees = facade.GetEmployeesforUpdate(code, refNo);
            // Same pattern as the section 16 update: the changed copy goes first, the original
            // second.
            DataTable changed = employees.Copy();
            changed.Rows[0]["DESIGNATION"] = "Manager";
            Assert.True(facade.UpdateExistingDeductees(changed, employees));
            Assert.Equal("Manager", new DeducteeFacade().GetEmployeeDetail(deductee).Designation);
            string tan = "MUMG" + Unique(5) + "E";
            Assert.True(new DeductorFacade().SaveDeductor(DeductorJobsTests.NewDeductor(branch, tan), true, "Quarter1") > 0);
            // GetDeductorState returns a lookup keyed by branch code.
            Assert.Equal(19, facade.GetDeductorState(code, 1)[code]);

            // COMIDs go in as a string here, as in the later pay-file calls. The exemption becomes
            // 3000: the 6000 rent less 10% of the 30000 basic is below the 5000 received.
            Assert.True(facade.UpdateHRAExemptionAmount(comID.ToString(), 6));
            Assert.Equal(3000, facade.GetRentDetails(comID, 6).ExemptAmount);
            // Together these two calls turn the pf head's 3600 into the single Chapter VI-A row
            // checked below.
            Assert.True(facade.Update80CDetailsPayFile(comID, branch));
            Assert.True(facade.SaveChapterVIADetailsPayFile(6));
            Assert.Equal(3600, facade.GetChapterVIADetails(comID, branch, FinYear).Single().QualifyingAmount);
            Assert.True(facade.SaveAccomodation(new TaxComputation { PerkWhereAccIsUnfurnished = 9000, RentPaidByEmployee = 1000 }, comID, FinYear));
            Assert.True(facade.UpdateAccomodation(comID.ToString()));
            // 8000 is the 9000 unfurnished perquisite less the 1000 rent the employee pays.
            Assert.Equal(8000, facade.GetAccomodationDetail(comID).ValueOfPerquisites);
            // The transfer flag is set here without any move between branches.
            Assert.True(facade.SetEmployeeTransferFlag(branch, comID.ToString()));
            facade.GetEmpWorkMonths(comID, branch, out bool transferred);
            Assert.True(transferred);
            Assert.True(facade.UpdateSalary(comID.ToString(), FinYear));
            SalaryDetails salary = new SalaryDetailsFacade().GetSalaryDetail(deductee, branch);
            // After UpdateSalary, gross is 44000 and Chapter VI-A holds the pf head's 3600.
            Assert.Equal(44000, salary.GrossSalary);
            Assert.Equal(3600, salary.TotalDedUnderChapter6A);
        }

        [Fact]
        public void An_employee_without_COMID_is_linked_to_tax_computation()
        {
            var facade = new TaxComputationFacade();
            // No COMID is passed, so the employee has no tax-computation link yet.
            var (branch, deductee) = SalaryJobsTests.NewEmployee();
            string reference = new DeducteeFacade().GetEmployeeDetail(deductee).ReferenceNumber;
            Assert.Equal(0, facade.GetComIDData(reference).Rows.Count);
            // Linking gives the employee the highest COMID in use, which GetMaxCOMID then returns.
            facade.SaveEmployeeLinkToTc(reference);
            Assert.Equal(facade.GetMaxCOMID(), Convert.ToInt32(facade.GetComIDData(reference).Rows[0]["COMID"]));
        }

        // J5: request queue ------------------------------------------------------------------------------

        [Fact]
        public void Tax_computation_requests_are_queued_and_cleared()
        {
            var facade = new TaxComputationFacade();
            int comID = NewComID();
            // A fresh COMID has no pending request.
            Assert.False(facade.GetTaxComputationRequestStatus(comID));
            Assert.True(facade.UpdateTaxComputationRequest(comID));
            Assert.True(facade.GetTaxComputationRequestStatus(comID));
            Assert.Contains(facade.GetTaxComputationRequestStatusAll().Rows.Cast<DataRow>(), r => Convert.ToInt32(r["COMID"]) == comID);
            // The clear-all call takes COMIDs as a string and clears this one.
            facade.UpdateTaxComputationRequestAll(comID.ToString());
            Assert.False(facade.GetTaxComputationRequestStatus(comID));
        }
    }
}
