/*
 * Database tests for the 15G and 15H declaration jobs, grouped in the "db" collection so they do
 * not run in parallel with others in it. Every test starts on a fresh branch from
 * DeductorJobsTests.NewBranch and adds declarants with NewDeclarant, which is why branch-scoped
 * numbering starts at G000000001 or H000000001. New15G, New15H and NewIncome fill the fields a
 * save needs. The tests then save records, read them back and check values, paging, filters and
 * DataTable columns. Several steps depend on order: income lines before section and error checks,
 * acknowledgements before the generated flags, and declarations before the import updates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.TDS.BusinessObjects.Form15GH;
using Jalsano.TDS.BusinessObjects.Users;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The Form 15G/15H jobs through Form15GFacade, Form15HFacade and Form15GHImportFacade, on
    /// branches, deductors and declarants made through CompanyFacade, DeductorFacade and
    /// DeducteeFacade.
    /// </summary>
    [Collection("db")]
    public class Form15GHJobsTests
    {
        /// <summary>
        /// One shared Random feeds Unique. Unique returns a number with exactly the requested count
        /// of digits: Unique(7) draws from 1000000 up to 9999999.
        /// </summary>
        private static readonly Random Rnd = new Random();
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();
        /// <summary>
        /// Declarations are saved with this date, and the count test filters from one day after it
        /// to exclude them.
        /// </summary>
        private static readonly DateTime Declared = new DateTime(2024, 4, 15);
        private const int Q1 = 1;

        /// <summary>A non-employee declarant of the branch, saved through DeducteeFacade; returns its id.</summary>
        internal static int NewDeclarant(int branch, string name = null, string pan = null)
        {
            // The "F" reference is how the saved payee is found again, because
            // SaveNonEmployeeDetail's result is not used. Single throws if the branch holds no
            // payee with it, or more than one.
            string reference = "F" + Unique(7);
            NonEmployee payee = DeducteeJobsTests.NewNonEmployee(branch, reference);
            payee.DeducteeCode = 2;
            if (name != null) payee.DeducteeName = name;
            // Unless a PAN is passed, one of the form five letters, four digits, one letter is
            // built; tests pass an odd PAN to trigger the PAN error.
            payee.PAN = pan ?? "ABCPF" + Unique(4) + "G";
            new DeducteeFacade().SaveNonEmployeeDetail(payee, false, false, false, false, false);
            return new DeducteeFacade().GetNonEmployees(branch).Single(n => n.ReferenceNumber == reference).DeducteeID;
        }

        /// <summary>
        /// DetailID 0 makes SaveBasicDetails insert and return a new id. An empty UniqueIDNumber
        /// lets mode 0 issue the next branch number. Unless a date is passed, DateIncPaid gets
        /// Common.DefaultDateF15GH.
        /// </summary>
        internal static BasicDetails New15G(int branch, int deductee, string uin = "", DateTime? incomePaid = null) => new BasicDetails
        {
            DetailID = 0, BranchID = branch, DeducteeID = deductee, Quarter = Q1, Status = 1, ResStatus = "RES",
            TaxAssessedFlag = "N", LatestAsstYR = 2024, EstimatedINC = 50000, EstimatedTotalIncPY = 150000,
            UniqueIDNumber = uin, DeclarationDate = Declared, DateIncPaid = incomePaid ?? Common.DefaultDateF15GH, FinYearTan = "2024"
        };

        internal static Form15HBasic New15H(int branch, int deductee, string uin = "", DateTime? incomePaid = null) => new Form15HBasic
        {
            DetailID = 0, BranchID = branch, DeducteeID = deductee, Quarter = Q1, AssesseeDOB = new DateTime(1950, 1, 1),
            TaxAssessedFlag = "N", LatestAsstYR = 2024, EstimatedINC = 80000, EstimatedTotalIncPY = 200000,
            UniqueIDNumber = uin, DeclarationDate = Declared, DateIncPaid = incomePaid ?? Common.DefaultDateF15GH, FinYearTan = "2024"
        };

        /// <summary>
        /// With updateBasic true, the line's amount is added to the declaration's AmtToIncPaid:
        /// lines of 30000 and 12000 give 42000.
        /// </summary>
        internal static IncomeDetails NewIncome(int detail, string section, int amount, bool updateBasic = false, int incomeID = 0) => new IncomeDetails
        {
            IncomeID = incomeID, DetailID = detail, IdentificationNo = "FD-" + Unique(5), NatureOfInc = "Interest",
            SectionName = section, AmtOfInc = amount, IsUpdateInc = updateBasic
        };

        // Form15GFacade J1: declarations and their income lines ---------------------------------------

        [Fact]
        public void A_15G_declaration_gets_the_next_UIN_and_is_read_paged_counted_and_edited()
        {
            var facade = new Form15GFacade();
            int branch = DeductorJobsTests.NewBranch();
            string name = "Declarant " + Unique(6);
            // In mode 0 an empty UIN gets the branch's next number, so the first save gets
            // G000000001 and the second G000000002. In mode 1 a typed UIN is kept, and an empty
            // one stays empty.
            int first = facade.SaveBasicDetails(New15G(branch, NewDeclarant(branch, name)), 0);
            int second = facade.SaveBasicDetails(New15G(branch, NewDeclarant(branch, name)), 0);

            BasicDetails read = facade.GetBasicDetailsByDetailID(first, branch);
            Assert.Equal("G000000001", read.UniqueIDNumber);
            Assert.Equal("G000000002", facade.GetBasicDetailsByDetailID(second, branch).UniqueIDNumber);
            Assert.Equal(name, read.AssessedName);
            Assert.Equal(Declared, read.DeclarationDate);
            // Reading a DetailID under another branch gives null, so reads are scoped to the
            // branch.
            Assert.Null(facade.GetBasicDetailsByDetailID(first, DeductorJobsTests.NewBranch()));

            DateTime none = Common.DefaultDate;
            // Empty text, zero amounts and Common.DefaultDate dates apply no filter, so both
            // declarations match. An amount of 60000 in the fifth slot filters both out, since
            // each has estimated income 50000. So does a from-date one day after Declared.
            Assert.Equal(2, facade.GetBasicDetailsCounts(branch, Q1, name, "", 0, 0, none, none, ""));
            Assert.Equal(0, facade.GetBasicDetailsCounts(branch, Q1, name, "", 60000, 0, none, none, ""));
            Assert.Equal(0, facade.GetBasicDetailsCounts(branch, Q1, name, "", 0, 0, Declared.AddDays(1), none, ""));
            // The first argument acts as rows skipped: 1 skips the earlier declaration, leaving
            // only second on a page of ten.
            Assert.Equal(new[] { second }, facade.GetBasicDetailsPaged(1, 10, branch, Q1, name, "", 0, 0, none, none, "").Select(b => b.DetailID));

            // Branch and quarter are set again before the save. Saving in mode 0 with the UIN
            // cleared updates the same record and keeps G000000001 rather than issuing a new
            // number.
            read.BranchID = branch;
            read.Quarter = Q1;
            read.UniqueIDNumber = "";
            read.EstimatedINC = 70000;
            Assert.Equal(first, facade.SaveBasicDetails(read, 0));
            BasicDetails edited = facade.GetBasicDetailsByDetailID(first, branch);
            Assert.Equal(70000, edited.EstimatedINC);
            Assert.Equal("G000000001", edited.UniqueIDNumber);
        }

        [Fact]
        public void Income_lines_are_saved_listed_paged_read_and_deleted_and_can_set_the_amount_paid()
        {
            var facade = new Form15GFacade();
            int branch = DeductorJobsTests.NewBranch();
            int detail = facade.SaveBasicDetails(New15G(branch, NewDeclarant(branch)), 0);
            int interest = facade.SaveIncomeDetails(NewIncome(detail, "194A", 30000, true));
            int dividend = facade.SaveIncomeDetails(NewIncome(detail, "194", 12000, true));

            Assert.Equal(42000, facade.GetBasicDetailsByDetailID(detail, branch).AmtToIncPaid);
            Assert.Equal(new[] { interest, dividend }, facade.GetIncomeDetails(branch, Q1, detail).Select(i => i.IncomeID));
            // The section filter "194A" leaves out the "194" line. The last argument, 20000, keeps
            // the 12000 line and drops the 30000 one.
            Assert.Equal(new[] { interest }, facade.GetIncomeDetailsPaged(0, 10, branch, Q1, "", "", "194A", 0, 0).Select(i => i.IncomeID));
            Assert.Equal(new[] { dividend }, facade.GetIncomeDetailsPaged(0, 10, branch, Q1, "", "", "", 0, 20000).Select(i => i.IncomeID));
            IncomeDetails one = facade.GetIncomeDetailsByIncomeID(interest, branch);
            Assert.Equal("194A", one.SectionName);
            // An income line read by id carries its declaration's UIN.
            Assert.Equal("G000000001", one.UniqueIDNumber);

            // CheckIncomeID counts the declaration's income lines: 2, then 1 after a delete.
            Assert.Equal(2, facade.CheckIncomeID(detail));
            Assert.Equal(1, facade.DeleteIncomeDetails(dividend));
            Assert.Equal(1, facade.CheckIncomeID(detail));
            // A deleted 15G income line reads back as an object with IncomeID 0, not as null; the
            // 15H read below returns null.
            Assert.Equal(0, facade.GetIncomeDetailsByIncomeID(dividend, branch).IncomeID);
        }

        [Fact]
        public void A_declaration_is_not_deleted_while_it_has_income_lines()
        {
            var facade = new Form15GFacade();
            int branch = DeductorJobsTests.NewBranch();
            int detail = facade.SaveBasicDetails(New15G(branch, NewDeclarant(branch)), 0);
            int income = facade.SaveIncomeDetails(NewIncome(detail, "194A", 30000));

            // The delete returns 0 and leaves the declaration in place while a line exists. Once
            // the line is removed it returns 1.
            Assert.Equal(0, facade.DeleteBasicDetails(detail));
            Assert.NotNull(facade.GetBasicDetailsByDetailID(detail, branch));
            facade.DeleteIncomeDetails(income);
            Assert.Equal(1, facade.DeleteBasicDetails(detail));
            Assert.Null(facade.GetBasicDetailsByDetailID(detail, branch));
        }

        [Fact]
        public void A_UIN_is_refused_when_another_declarant_or_declaration_of_the_branch_holds_it()
        {
            var facade = new Form15GFacade();
            int branch = DeductorJobsTests.NewBranch();
            int holder = NewDeclarant(branch);
            // "G1" plus eight digits gives a ten-character UIN, the same length as the issued
            // ones.
            string uin = "G1" + Unique(8);
            // Mode 1 keeps the typed UIN instead of issuing one.
            int detail = facade.SaveBasicDetails(New15G(branch, holder, uin), 1);
            Assert.Equal(uin, facade.GetBasicDetailsByDetailID(detail, branch).UniqueIDNumber);

            // CheckUIN returns 1 when a different declarant of the same branch holds the UIN. It
            // returns 0 for the holder itself, or when the branch is different.
            Assert.Equal(1, facade.CheckUIN(NewDeclarant(branch), branch, uin));
            Assert.Equal(0, facade.CheckUIN(holder, branch, uin));
            // CheckUINExist returns 0 when the UIN belongs to the given declaration itself. With
            // DetailID 0 any holder counts, so it returns 1.
            Assert.Equal(0, facade.CheckUINExist(detail, branch, uin));
            Assert.Equal(1, facade.CheckUINExist(0, branch, uin));
            Assert.Equal(0, facade.CheckUIN(NewDeclarant(branch), DeductorJobsTests.NewBranch(), uin));
        }

        [Fact]
        public void The_section_check_counts_the_sections_a_declaration_of_the_branch_covers()
        {
            var facade = new Form15GFacade();
            int branch = DeductorJobsTests.NewBranch();
            int detail = facade.SaveBasicDetails(New15G(branch, NewDeclarant(branch)), 0);
            // CheckSection counts distinct sections, not lines: two 194A lines and one 193 line
            // give 2, and 0 before any line or for another branch.
            Assert.Equal(0, facade.CheckSection(detail, branch));
            facade.SaveIncomeDetails(NewIncome(detail, "194A", 1000));
            facade.SaveIncomeDetails(NewIncome(detail, "194A", 2000));
            facade.SaveIncomeDetails(NewIncome(detail, "193", 3000));
            Assert.Equal(2, facade.CheckSection(detail, branch));
            Assert.Equal(0, facade.CheckSection(detail, DeductorJobsTests.NewBranch()));
        }

        [Fact]
        public void Declarants_TAN_counts_and_missing_UINs_are_looked_up()
        {
            var facade = new Form15GFacade();
            int branch = DeductorJobsTests.NewBranch();
            string name = "Lookup " + Unique(6);
            int declarant = NewDeclarant(branch, name);
            string tan = "MUMF" + Unique(5) + "E";
            // The deductor is saved for "Quarter1", which lets GetDeductorTan find its TAN for Q1.
            Assert.True(new DeductorFacade().SaveDeductor(DeductorJobsTests.NewDeductor(branch, tan), true, "Quarter1") > 0);

            // Autocomplete returns JSON strings with the name as First and the deductee id as
            // Second. "Look" matches the single "Lookup" declarant.
            Assert.Equal(new[] { "{\"First\":\"" + name + "\",\"Second\":\"" + declarant + "\"}" }, facade.GetAutoCompleteAllNonEmployees(branch, "Look", 5));
            Assert.Equal(declarant, Convert.ToInt32(facade.GetNonEmployees(branch).Rows.Cast<DataRow>().Single()["DEDUCTEEID"]));
            Assert.Equal(tan, facade.GetDeductorTan(branch, Q1));

            // Mode 1 with no typed UIN leaves the UIN empty, so GetNullUinCount counts this
            // declaration.
            int detail = facade.SaveBasicDetails(New15G(branch, declarant), 1);   // typed UIN left empty
            facade.SaveIncomeDetails(NewIncome(detail, "194A", 30000));
            facade.SaveIncomeDetails(NewIncome(detail, "193", 5000));
            // The third argument is the form: 1 counts this 15G declaration, 2 finds none.
            Assert.Equal(1, facade.GetNullUinCount(branch, Q1, 1));
            Assert.Equal(0, facade.GetNullUinCount(branch, Q1, 2));
            DataRow counts = facade.GetBasicIncomeAmtCounts(branch, Q1, 1).Rows[0];
            Assert.Equal(1, Convert.ToInt32(counts["BASICCOUNT"]));
            Assert.Equal(2, Convert.ToInt32(counts["INCOMECOUNT"]));
            // INCOMEAMOUNT sums the lines, 30000 + 5000 = 35000, even though neither was saved
            // with IsUpdateInc.
            Assert.Equal(35000m, Convert.ToDecimal(counts["INCOMEAMOUNT"]));
        }

        [Fact]
        public void Deductions_not_made_under_197A_take_the_declarations_UIN_and_give_it_the_amount_paid()
        {
            var facade = new Form15GFacade();
            int branch = DeductorJobsTests.NewBranch();
            int declarant = NewDeclarant(branch);
            int detail = facade.SaveBasicDetails(New15G(branch, declarant), 0);
            Deduction payment = DeductionJobsTests.NewDeduction(branch, declarant, 25000, 0);
            payment.NonDeductionReason = 2;   // NonDeductionReasonForForm26.NoDeductionUS197A
            int deduction = new DeductionFacade().SaveDeductionDetail(payment, false, 2024);
            Assert.True(deduction > 0);

            // UpdateUINAndPaymentmade copies the declaration's UIN into the deduction's CertNo. It
            // also sets AmtToIncPaid and DateIncPaid from the payment: 25000 and its payment date.
            Assert.True(facade.UpdateUINAndPaymentmade(Q1, branch));
            Assert.Equal("G000000001", new DeductionFacade().GetDeductionDetailOnDeductionID(deduction).CertNo);
            BasicDetails paid = facade.GetBasicDetailsByDetailID(detail, branch);
            Assert.Equal(25000, paid.AmtToIncPaid);
            Assert.Equal(payment.PaymentDate, paid.DateIncPaid);
        }

        // Form15GFacade J2: the statement, acknowledgements and bulk e-returns ---------------------------

        [Fact]
        public void The_statement_data_is_numbered_and_its_error_check_names_each_fault()
        {
            var facade = new Form15GFacade();
            int branch = DeductorJobsTests.NewBranch();
            int good = facade.SaveBasicDetails(New15G(branch, NewDeclarant(branch)), 0);
            facade.SaveIncomeDetails(NewIncome(good, "194A", 1000));
            facade.SaveIncomeDetails(NewIncome(good, "193", 2000));
            // A declarant with the PAN "PANNOTAVBL" and no income lines gives this declaration two
            // faults.
            int bad = facade.SaveBasicDetails(New15G(branch, NewDeclarant(branch, pan: "PANNOTAVBL")), 0);

            DataTable basic = facade.GetBasicDetailsForEreturn(branch, Q1);
            // SRLNO numbers the rows from 1, with the good declaration first. The income table
            // holds only its two lines.
            Assert.Equal(new[] { 1, 2 }, basic.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["SRLNO"])));
            Assert.Equal(good, Convert.ToInt32(basic.Rows[0]["DETAILID"]));
            DataTable income = facade.GetIncomeDetailsForEreturn(branch, Q1);
            Assert.Equal(new[] { 1, 2 }, income.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["SRLNO"])));

            // Every error row names the bad declaration, and the good one gives none. The texts
            // are sorted before comparing, so the result order is not relied on. With the last
            // argument 1, the PAN fault is left out and only the missing-income fault is reported.
            DataRow[] errors = facade.CheckError(branch, Q1, 1, 0).Rows.Cast<DataRow>().ToArray();
            Assert.All(errors, e => Assert.Equal(bad, Convert.ToInt32(e["DETAILID"])));
            Assert.Equal(new[] { "No income details", "PAN is missing or invalid" }, errors.Select(e => (string)e["ERRORDESCRIPTION"]).OrderBy(s => s));
            Assert.Equal(new[] { "No income details" }, facade.CheckError(branch, Q1, 1, 1).Rows.Cast<DataRow>().Select(e => (string)e["ERRORDESCRIPTION"]));
        }

        [Fact]
        public void A_statements_acknowledgement_is_saved_read_and_marks_it_generated()
        {
            var facade = new Form15GFacade();
            int branch = DeductorJobsTests.NewBranch();
            // IsEReturnF15GHGenerated is false until an acknowledgement is saved. It is then true
            // for form 1 only.
            Assert.False(facade.IsEReturnF15GHGenerated(branch, 1, Q1));
            string receipt = "R" + Unique(8);
            var ack = new Acknowledgement { FormID = 1, BranchID = branch, QuarterID = Q1, RRNO = "", RRDate = Common.DefaultDate, EReturnGeneratedDate = DateTime.Today, IsValid = false };
            int ackID = facade.SaveForm15GHAcknowledgement(ack);
            Assert.True(facade.IsEReturnF15GHGenerated(branch, 1, Q1));
            Assert.False(facade.IsEReturnF15GHGenerated(branch, 2, Q1));

            // Reusing AckID updates the same record. The generated date passed here is
            // Common.DefaultDate, yet ERETURNGENDATE still reads today's date, so the update keeps
            // the stored generated date.
            ack.AckID = ackID; ack.RRNO = receipt; ack.RRDate = new DateTime(2024, 7, 20); ack.EReturnGeneratedDate = Common.DefaultDate; ack.IsValid = true;
            Assert.Equal(ackID, facade.SaveForm15GHAcknowledgement(ack));
            DataRow row = facade.GetForm15GHAcknowlegment(branch, Q1, 1).Rows.Cast<DataRow>().Single();
            Assert.Equal(receipt, row["ORGNUM"]);
            Assert.Equal(DateTime.Today, Convert.ToDateTime(row["ERETURNGENDATE"]));
            Acknowledgement listed = facade.GetAcknowlegmentDetailF15GH(branch, 1).Single();
            Assert.Equal(new DateTime(2024, 7, 20), listed.RRDate);
            Assert.True(listed.IsValid);

            // ACKCOUNT counts the receipt's use in branches other than the given one: 1 when asked
            // from a new branch, 0 from its own.
            DataRow uses = facade.GetCountofAckno15GH(receipt, DeductorJobsTests.NewBranch(), 1).Rows[0];
            Assert.Equal(1, Convert.ToInt32(uses["ACKCOUNT"]));
            Assert.Equal(0, Convert.ToInt32(facade.GetCountofAckno15GH(receipt, branch, 1).Rows[0]["ACKCOUNT"]));
        }

        [Fact]
        public void Bulk_e_returns_list_the_branches_with_declarations_and_start_the_requested_ones()
        {
            var facade = new Form15GFacade();
            int parent = DeductorJobsTests.NewBranch();
            int sub = DeductorJobsTests.NewBranch(parentID: parent);
            facade.SaveBasicDetails(New15G(parent, NewDeclarant(parent)), 0);
            facade.SaveBasicDetails(New15G(sub, NewDeclarant(sub)), 0);
            facade.SaveBasicDetails(New15G(sub, NewDeclarant(sub)), 0);

            // The count covers the parent and its sub-branch, since each has a 15G declaration, so
            // the result is 2. Form 2 has none, so it is 0.
            Assert.Equal(2, facade.GetBulkEreturnF15GHBranchesCount(1, Q1, parent));
            Assert.Equal(0, facade.GetBulkEreturnF15GHBranchesCount(2, Q1, parent));
            DataTable page = facade.GetBulkEreturnF15GHBranches(0, 10, 1, Q1, parent);
            Assert.Equal(2, Convert.ToInt32(page.Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["BRANCHID"]) == sub)["DECLARATIONCOUNT"]));
            // Skipping one row and taking one leaves a single branch.
            Assert.Single(facade.GetBulkEreturnF15GHBranches(1, 1, 1, Q1, parent).Rows);

            // The initiate list stays empty until an acknowledgement with IsRequestActive is saved
            // for a branch. After that, the sub-branch appears.
            Assert.Empty(facade.GetBulkEreturnF15GHBranchesInitiate(0, 10, 1, Q1, parent).Rows.Cast<DataRow>());
            Assert.True(facade.SaveAcknowledgementDetails(new Acknowledgement { FormID = 1, BranchID = sub, QuarterID = Q1, IsRequestActive = true }) > 0);
            Assert.Equal(sub, Convert.ToInt32(facade.GetBulkEreturnF15GHBranchesInitiate(0, 10, 1, Q1, parent).Rows.Cast<DataRow>().Single()["BRANCHID"]));
            Assert.True(facade.GetAcknowlegmentDetailF15GH(sub, 1).Single().IsRequestActive);
        }

        // Form15HFacade -------------------------------------------------------------------------------

        [Fact]
        public void A_15H_declaration_and_its_incomes_are_kept_like_a_15G_one()
        {
            var facade = new Form15HFacade();
            int branch = DeductorJobsTests.NewBranch();
            string name = "Senior " + Unique(6);
            int declarant = NewDeclarant(branch, name);
            int detail = facade.SaveForm15HBasicDetail(New15H(branch, declarant), 0);

            Form15HBasic read = facade.GetForm15HBasicByDetailID(detail, branch);
            // 15H declarations get their own series with an "H" prefix, starting at H000000001.
            Assert.Equal("H000000001", read.UniqueIDNumber);
            Assert.Equal(new DateTime(1950, 1, 1), read.AssesseeDOB);
            Assert.Equal(new[] { "{\"First\":\"" + name + "\",\"Second\":\"" + declarant + "\"}" }, facade.GetAutoCompleteNonEmployees(branch, "Senior", 5));
            DateTime none = Common.DefaultDate;
            Assert.Equal(1, facade.GetForm15HBasicCounts(branch, Q1, name, "", 0, 0, none, none, ""));
            Assert.Equal(detail, facade.GetForm15HBasicPaged(0, 10, branch, Q1, name, "", 0, 0, none, none, "").Single().DetailID);

            int income = facade.SaveForm15HIncomeDetail(new Form15HIncome { DetailID = detail, IdentificationNo = "FD-1", NatureOfInc = "Interest", SectionName = "194A", AmtOfInc = 40000, IsUpdateInc = true });
            Assert.Equal(40000, facade.GetForm15HBasicByDetailID(detail, branch).AmtToIncPaid);
            Assert.Equal("194A", facade.GetForm15HIncomeByIncomeID(income, branch).SectionName);
            Assert.Equal(income, facade.GetIncomeDetails(branch, Q1, detail).Single().IncomeID);
            // The section filter "194" matches the 194A line here.
            Assert.Equal(income, facade.GetForm15HIncomePaged(0, 10, branch, Q1, name, "", "194", 0, 0).Single().IncomeID);
            Assert.Equal(1, facade.GetBasicDetailsForEreturn(branch, Q1).Rows.Count);
            Assert.Equal(1, facade.GetIncomeDetailsForEreturn(branch, Q1).Rows.Count);
            Assert.Equal("Interest other than interest on securities", facade.GetDescriptionBasedOnSectionName("194A"));

            Assert.Equal(1, facade.GetForm15HCheckIncomeID(detail));
            // As for 15G, the delete is refused with 0 while an income line exists.
            Assert.Equal(0, facade.DeleteForm15HBasic(detail));
            Assert.Equal(1, facade.DeleteForm15HIncome(income));
            // A deleted 15H income line reads back as null.
            Assert.Null(facade.GetForm15HIncomeByIncomeID(income, branch));
            DataTable errors = new Form15GFacade().CheckError(branch, Q1, 2, 0);   // FormID other than 1: the 15H checks
            Assert.Equal("No income details", errors.Rows.Cast<DataRow>().Single()["ERRORDESCRIPTION"]);
            Assert.Equal(1, facade.DeleteForm15HBasic(detail));
            Assert.Null(facade.GetForm15HBasicByDetailID(detail, branch));
        }

        [Fact]
        public void A_15H_UIN_held_elsewhere_in_the_branch_is_refused()
        {
            var facade = new Form15HFacade();
            int branch = DeductorJobsTests.NewBranch();
            string tan = "MUMH" + Unique(5) + "E";
            Assert.True(new DeductorFacade().SaveDeductor(DeductorJobsTests.NewDeductor(branch, tan), true, "Quarter1") > 0);
            int holder = NewDeclarant(branch);
            string uin = "H1" + Unique(8);
            int detail = facade.SaveForm15HBasicDetail(New15H(branch, holder, uin), 1);

            // The same UIN rules as for 15G: refused (1) for another declarant in the branch, and
            // 0 for the holder.
            Assert.Equal(1, facade.GetForm15HCheckUIN(NewDeclarant(branch), branch, uin));
            Assert.Equal(0, facade.GetForm15HCheckUIN(holder, branch, uin));
            Assert.Equal(0, facade.CheckUINExist(detail, branch, uin));
            Assert.Equal(1, facade.CheckUINExist(0, branch, uin));
            Assert.Equal(tan, facade.GetDeductorTan(branch, Q1));
        }

        // Form15GHImportFacade ------------------------------------------------------------------------

        [Fact]
        public void The_import_looks_up_declarations_sections_TANs_and_PANs_and_checks_UINs()
        {
            var import = new Form15GHImportFacade();
            int branch = DeductorJobsTests.NewBranch();
            string tan = "MUMI" + Unique(5) + "E";
            Deductor deductor = DeductorJobsTests.NewDeductor(branch, tan);
            Assert.True(new DeductorFacade().SaveDeductor(deductor, true, "Quarter1") > 0);
            int declarant = NewDeclarant(branch);
            string uin = "G2" + Unique(8);
            int detail = new Form15GFacade().SaveBasicDetails(New15G(branch, declarant, uin), 1);

            // The declarant id is passed as text with a quarter and a form. The 15G declaration is
            // found for form 1, and nothing for form 2.
            Assert.Equal(detail, Convert.ToInt32(import.GetDetailIDBasedonDeducteeID(declarant.ToString(), Q1, 1).Rows.Cast<DataRow>().Single()["DETAILID"]));
            Assert.Empty(import.GetDetailIDBasedonDeducteeID(declarant.ToString(), Q1, 2).Rows.Cast<DataRow>());
            Assert.Equal(7, Convert.ToInt32(import.GetSectionIDBasedonSectionName("194EE").Rows[0]["SECTIONID"]));
            Assert.Equal(tan, import.GetDeductorTan(branch, Q1).Rows[0][0]);
            // GetAllPan is keyed by branch id as text and gives the deductor's PAN.
            Assert.Equal(deductor.PAN, import.GetAllPan()[branch.ToString()]);

            // CheckUniqueIDNumber returns the UIN when a form-1 declaration holds it, and "" for
            // form 2.
            Assert.Equal(uin, import.CheckUniqueIDNumber(uin, 1));
            Assert.Equal("", import.CheckUniqueIDNumber(uin, 2));
            // The result is 1 when the branch has a declaration for the quarter and form, and 0
            // otherwise.
            Assert.Equal(1, import.CheckBasicDetailForImport(branch, Q1, 1));
            Assert.Equal(0, import.CheckBasicDetailForImport(branch, Q1, 2));
        }

        [Fact]
        public void Imported_declarations_get_their_amount_UIN_and_number_of_forms()
        {
            var import = new Form15GHImportFacade();
            var facade = new Form15GFacade();
            int branch = DeductorJobsTests.NewBranch();
            int declarant = NewDeclarant(branch);
            // The earlier declaration is saved in mode 0 and takes G000000001. It is saved before
            // importedAt, so the import steps leave it alone.
            int earlier = facade.SaveBasicDetails(New15G(branch, declarant), 0);
            System.Threading.Thread.Sleep(1100);   // the import's rows are those saved from its second on
            DateTime importedAt = DateTime.Now;
            BasicDetails imported = New15G(branch, declarant);
            imported.Quarter = 2;
            int detail = facade.SaveBasicDetails(imported, 1);   // arrives without a UIN
            facade.SaveIncomeDetails(NewIncome(detail, "194A", 7000));
            facade.SaveIncomeDetails(NewIncome(detail, "193", 3000));

            import.UpdateAmtToIncomeAmt(importedAt, 1);
            import.GenerateUinInImport(importedAt, 1);
            import.UpdateTotalNoOfForm(importedAt, 1);
            // The three import calls above, for form 1 and rows saved from importedAt on, give the
            // imported declaration 7000 + 3000 = 10000 as its amount, the next UIN G000000002, and
            // a form count of 1. The earlier declaration keeps a count of 0.
            BasicDetails read = facade.GetBasicDetailsByDetailID(detail, branch);
            Assert.Equal(10000, read.AmtToIncPaid);
            Assert.Equal("G000000002", read.UniqueIDNumber);
            Assert.Equal(1, read.TotalNoOfForm15G);
            Assert.Equal(0, facade.GetBasicDetailsByDetailID(earlier, branch).TotalNoOfForm15G);
        }

        [Fact]
        public void An_import_run_under_another_culture_still_gets_its_amount()
        {
            var facade = new Form15GFacade();
            int branch = DeductorJobsTests.NewBranch();
            // importedAt is taken before the save, so the new row falls on or after it.
            DateTime importedAt = DateTime.Now;
            int detail = facade.SaveBasicDetails(New15G(branch, NewDeclarant(branch)), 1);
            facade.SaveIncomeDetails(NewIncome(detail, "194A", 4000));

            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // The import runs under a culture whose number and date formats differ. It must still
            // match the row and sum its 4000. The finally block restores the culture so later
            // tests on this thread are unaffected.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
            try { new Form15GHImportFacade().UpdateAmtToIncomeAmt(importedAt, 1); }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
            Assert.Equal(4000, facade.GetBasicDetailsByDetailID(detail, branch).AmtToIncPaid);
        }

        [Fact]
        public void Existing_deductees_are_updated_from_the_imported_rows_in_one_transaction()
        {
            var import = new Form15GHImportFacade();
            int branch = DeductorJobsTests.NewBranch();
            int declarant = NewDeclarant(branch);
            NonEmployee before = new DeducteeFacade().GetNonEmployees(branch).Single();
            // Existing deductees are matched by branch code together with reference number.
            string branchCode = new CompanyFacade().GetCompanyBranch(branch).Code;

            DataTable existing = import.GetExistingDeductees(branchCode, before.ReferenceNumber);
            Assert.Equal(declarant, Convert.ToInt32(existing.Rows.Cast<DataRow>().Single()["DEDUCTEEID"]));

            var source = new DataTable();
            // Every column is added untyped, so it holds strings. The names are those
            // UpdateExistingDeductees reads from the source rows.
            foreach (string column in new[] { "ReferenceNo", "BRANCHID", "Name", "PAN", "PanRef", "ADDRESS1", "ADDRESS2", "ADDRESS3", "ADDRESS4", "CITY", "PINCODE", "STATEID", "EMAILADDRESS", "MOBILENO", "DEDUCTEECODE" })
                source.Columns.Add(column);
            source.Rows.Add(before.ReferenceNumber, branch, "Renamed " + before.ReferenceNumber, "ABCPR1234Q", before.ReferenceNumber,
                            "12 New Road", "", "", "", "Pune", "411001", "19", "a@b.in", "9811111111", "2");
            // After the update, the name and PAN are replaced, and the CITY value lands in
            // Address5.
            Assert.True(import.UpdateExistingDeductees(source, existing));

            NonEmployee after = new DeducteeFacade().GetNonEmployees(branch).Single();
            Assert.Equal("Renamed " + before.ReferenceNumber, after.DeducteeName);
            Assert.Equal("ABCPR1234Q", after.PAN);
            Assert.Equal("Pune", after.Address5);
        }

        // CommonFacade: the dashboard's 15G/15H figures ----------------------------------------------

        [Fact]
        public void The_dashboard_counts_15G_15H_declarations_and_statements()
        {
            var common = new CommonFacade();
            var facade = new Form15GFacade();
            int branch = DeductorJobsTests.NewBranch();
            facade.SaveBasicDetails(New15G(branch, NewDeclarant(branch)), 0);
            new Form15HFacade().SaveForm15HBasicDetail(New15H(branch, NewDeclarant(branch)), 0);
            // The e-return and filed counts cover all data, not just this branch, so the test
            // records them first and expects each to rise by one.
            int generatedBefore = common.GetEReturnCountInfo().Form15GQ1EReturnCount;
            int filedBefore = common.GetFileSummaryInfo(true).EReturnFiledCount;
            facade.SaveForm15GHAcknowledgement(new Acknowledgement { FormID = 1, BranchID = branch, QuarterID = Q1, RRNO = "R" + Unique(8), RRDate = Declared, EReturnGeneratedDate = Declared });

            DataRow q1 = common.GetForm15GHSummary(branch).Rows[0];
            Assert.Equal(1, Convert.ToInt32(q1["FORM15GCOUNT"]));
            Assert.Equal(1, Convert.ToInt32(q1["FORM15HCOUNT"]));
            Assert.Equal(generatedBefore + 1, common.GetEReturnCountInfo().Form15GQ1EReturnCount);
            Assert.Equal(filedBefore + 1, common.GetFileSummaryInfo(true).EReturnFiledCount);
            // The filed summary has 24 rows, the same count as the annexure below.
            Assert.Equal(24, common.GetEReturnFiledSummary(true).Rows.Count);

            // The user is tied to the new branch, so the annexure reports that branch's statuses.
            // 15G for Q1 shows "Filed" after the acknowledgement with a receipt number.
            int user = new UserFacade().SaveUserDetail(new User { UserName = "user15" + Unique(7), Password = "pw", IsActive = true, UserBranchID = branch }, false, true);
            DataRow[] rows = common.GeteReturnAnnexureDetails(user, true).Rows.Cast<DataRow>().ToArray();
            Assert.Equal(24, rows.Length);   // six forms x four quarters
            Assert.Equal("Filed", rows.Single(r => (string)r["FORMNAME"] == "15G" && Convert.ToInt32(r["QUARTER"]) == Q1)["STATUS"]);
            // With false, the annexure returns 16 rows instead of 24.
            Assert.Equal(16, common.GeteReturnAnnexureDetails(user, false).Rows.Count);
        }
    }
}
