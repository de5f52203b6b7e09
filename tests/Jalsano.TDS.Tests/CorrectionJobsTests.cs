/*
 * Integration tests that drive CorrectionFacade against the shared database. Each test builds a
 * filed statement in memory with NewStatement and NewDeductee and pushes it through Load into the
 * correction workspace of a fresh branch. It then corrects one part of that statement and reads
 * back the facade's counts, serial lists and C-lines. Load26Q gives most tests the same starting
 * point: a 26Q Q1 statement with two deductions under one challan of 800. Many tests also take
 * their corrections back to show that the workspace returns to the filed values. The xUnit "db"
 * collection keeps these tests from running in parallel with the other tests of that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The correction jobs of 24Q/26Q/27Q through CorrectionFacade: a filed statement is loaded into
    /// the correction workspace (SaveFVUFile with the object graph a parsed statement gives), its
    /// deductor, deductees, deductions, challans and salary details are corrected, and the
    /// correction lines are built from what the facade reads back. The year-database reads get
    /// financial year 2009, which DB maps to the base catalog the tests' connection names.
    /// </summary>
    [Collection("db")]
    public class CorrectionJobsTests
    {
        /// <summary>
        /// One generator serves every helper, so successive calls within a run draw from a single
        /// sequence.
        /// </summary>
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Gives a number with exactly the requested count of digits, because Next includes its
        /// lower bound and excludes its upper one. Unique(4) gives 1000 to 9999 and Unique(8) gives
        /// 10000000 to 99999999, which still fits in an int. The fixed letters placed around it
        /// keep PANs and TANs at ten characters, e.g. "MUMC" plus five digits plus "E".
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();
        /// <summary>
        /// Passed only to the reads that take a year argument (acknowledgement, C1 batch header and
        /// C-line details). It is never used as the deductees' own financial year.
        /// </summary>
        private const int BaseYear = 2009;
        /// <summary>
        /// The payment and deduction date of every deductee, so repeated runs load identical dates.
        /// </summary>
        private static readonly DateTime Paid = new DateTime(2024, 5, 10);
        /// <summary>
        /// Serves as the challan's paid date, the receipt date and both filing dates of a loaded
        /// statement.
        /// </summary>
        private static readonly DateTime Deposited = new DateTime(2024, 6, 7);

        /// <summary>
        /// Builds one deduction the way the parser gives it. EReturnID is its record number in the
        /// statement, and EreturnChallanNo 1 ties it to the single challan of NewStatement. The
        /// payment is ten times the tax at rate 10, so a tax of 100 means a payment of 1000.
        /// DeducteeCode has to parse as a number: the rollback test sets it to "X" to make the save
        /// fail. DeducteeID and DeductionID stay 0 because nothing is stored yet.
        /// </summary>
        internal static eReturnDeductee NewDeductee(int branch, FormType form, Quarter quarter, string name, string pan,
                                                   double tax, int record) => new eReturnDeductee
        {
            BranchId = branch, FormType = form, Quarter = quarter, DeducteeID = 0, DeducteeName = name, DeducteePAN = pan,
            DeducteePANReference = "", DeducteeCode = "2", PanFlag = 'V', DeductionID = 0, EReturnID = record,
            EreturnChallanNo = 1, Mode = "O", IncomeTax = tax, TaxDeducted = tax, PaymentMade = tax * 10,
            PaymentDate = Paid, TaxDeductedDate = Paid, TaxDeductedRate = 10, FinancialYear = 2024
        };

        /// <summary>A filed statement as the statement parser gives it: one challan (record 1) paying
        /// the deductees' tax; for 24Q Q4 also the salary details.</summary>
        internal static eReturnBatchHeader NewStatement(int branch, FormType form, Quarter quarter, string tan,
                                                       params eReturnDeductee[] deductees)
        {
            // The single challan carries the deductees' total tax plus 500. So deductees of 100
            // and 200 give IncomeTax 300 and TotalChallanAmount 800, the figures the challan tests
            // check. SectionID is 2 for 24Q and 8 otherwise. With no deductees, as in the
            // deductor-only test, the challan holds 0 of tax and 500 in all.
            var challan = new eReturnChallan
            {
                ChallanID = 0, ChallanSerialNo = 1, BranchID = branch, Quarter = quarter, FormType = form, EReturnID = 1,
                DeducteeCount = deductees.Length, IsNillChallan = "N", ModeOfPayment = ModeOfPayment.Cash,
                BankChallanNumber = "0" + Unique(4), ChallanPaidDate = Deposited, SectionID = form == FormType.Form24 ? 2 : 8,
                IncomeTax = deductees.Sum(d => d.TaxDeducted), TotalChallanAmount = deductees.Sum(d => d.TaxDeducted) + 500,
                Filler3 = deductees.Length.ToString(), Filler4 = "", LinkedDeductees = deductees.ToList()
            };
            // Period and Quarter both get the same quarter, and PAN is new on each call. The
            // salary list starts empty; the Q4 test fills it before loading. DeductorType "K" is
            // what the deductor test later reads back as CategoryCode.
            return new eReturnBatchHeader
            {
                BranchID = branch, FormNumber = form, Period = quarter, Quarter = quarter, DeductorID = 0,
                DeductorName = "Deductor " + tan, Address1 = "1 Main Road", StateID = 19, PinCode = "400001",
                FinancialYear = 2024, AssesmentYear = 2025, TAN = tan, PAN = "AAACD" + Unique(4) + "K", StatusID = 2,
                DeductorTypeID = 14, DeductorType = "K", GovtAddStateID = -1, GovtAddMinistry = -1, Filler1 = "1",
                ResponsiblePersons = new ResponsiblePerson { PersonName = "Person " + tan, Designation = "Manager", StateID = 19 },
                LinkedChallans = new List<eReturnChallan> { challan }, SalaryDetails = new List<eReturnSalaryDetail>(),
                BatchNumber = 1
            };
        }

        /// <summary>
        /// Loads the statement into the workspace of its own branch, form and quarter, with
        /// revision number 1. The same receipt serves as the original receipt and as the revision's
        /// receipt. It returns the facade's result, which is false when any part of the save fails.
        /// </summary>
        internal static bool Load(eReturnBatchHeader statement, string receipt)
        {
            // The enums go in as ints. After loading, the tests address 24Q, 26Q and 27Q as forms
            // 1, 2 and 3, and each quarter by its number.
            int form = (int)statement.FormNumber, quarter = (int)statement.Period;
            // The acknowledgement and the correction details both take branch, form and quarter
            // from the statement itself, so they always describe the same workspace as the
            // statement.
            var ack = new Acknowledgement { BranchID = statement.BranchID, FormID = form, QuarterID = quarter, RRNO = receipt, RRDate = Deposited };
            var details = new CorrectionDetails
            {
                BranchID = statement.BranchID, FormID = form, Quarter = quarter, ReviseNumber = 1, ReviseRRNo = receipt,
                AcknowledgeFiledDate = Deposited, FiledDate = Deposited
            };
            return new CorrectionFacade().SaveFVUFile(statement, ack, details, true);
        }

        /// <summary>A 26Q Q1 statement of a new branch with two deductees (100 and 200 of tax).</summary>
        private static int Load26Q(out string tan)
        {
            // A new branch per call, so tests that share one database never see one another's
            // workspaces.
            int branch = DeductorJobsTests.NewBranch();
            // The random TAN is handed back through tan so that tests can tell which statement's
            // header the workspace holds.
            tan = "MUMC" + Unique(5) + "E";
            // Records 1 and 2 carry 100 and 200 of tax, so the challan totals 800, of which 300 is
            // linked to deductions.
            var statement = NewStatement(branch, FormType.Form26, Quarter.Quarter1, tan,
                NewDeductee(branch, FormType.Form26, Quarter.Quarter1, "Payee One", "AAAPA" + Unique(4) + "A", 100, 1),
                NewDeductee(branch, FormType.Form26, Quarter.Quarter1, "Payee Two", "AAAPB" + Unique(4) + "B", 200, 2));
            // A failed load stops the test here, so any later failure points at the correction
            // step rather than the setup.
            Assert.True(Load(statement, "1" + Unique(8)));
            return branch;
        }

        // J1: loading the statement, the correction header and statements -----------------------

        [Fact]
        public void A_filed_statement_is_loaded_into_the_workspace_with_its_receipt()
        {
            var facade = new CorrectionFacade();
            int branch = DeductorJobsTests.NewBranch();
            string tan = "MUMC" + Unique(5) + "E", receipt = "1" + Unique(8);
            var statement = NewStatement(branch, FormType.Form26, Quarter.Quarter1, tan,
                NewDeductee(branch, FormType.Form26, Quarter.Quarter1, "Payee One", "AAAPA" + Unique(4) + "A", 100, 1));
            Assert.True(Load(statement, receipt));

            // Form 2, quarter 1 addresses the 26Q Q1 workspace that Load just filled. One challan
            // and one deduction match the statement.
            Correction summary = facade.GetCorrectionDetail(branch, 2, 1);
            Assert.Equal(tan, summary.TAN);
            Assert.Equal(receipt, summary.OriginalRRNo);
            Assert.Equal(1, summary.TotalChallanCount);
            Assert.Equal(1, summary.TotalDeductionCount);
            // The acknowledgement read takes BaseYear and returns the receipt that Load saved.
            Assert.Equal(receipt, facade.GetAcknowledgementNoForCorr(branch, 2, 1, BaseYear).RRNO);
            Assert.Equal(1, facade.GetCorrectionDetails(branch, 2, 1).ReviseNumber);
            Assert.False(facade.IsNilReturn(branch, 2, 1));
            // Nothing is corrected yet, so there are no correction statements and the C1/Y header
            // reports "Y". After a deductor change it reports "C1" instead.
            Assert.False(facade.CheckForCorrectionStatements(branch, 2, 1));
            Assert.Equal("Y", facade.GetC1YStatement(branch, 2, 1).TransactionType);
            // Both serial reads give 1 here. In the fix-up test the challan read moves to 2 once a
            // second challan is added.
            Assert.Equal(1, facade.GetCorrChallanSNo(branch, 2, 1));
            Assert.Equal(1, facade.GetCorrDeductionSNo(branch, 2, 1));

            // Loading it again replaces the workspace; clearing empties it and keeps the revision.
            Assert.True(Load(statement, receipt));
            // A second load of the same statement still leaves one deduction, not two.
            Assert.Equal(1, facade.GetCorrectionDetail(branch, 2, 1).TotalDeductionCount);
            facade.ClearAndStartAgain(branch, 2, 1);
            Assert.Equal(0, facade.GetCorrectionDetail(branch, 2, 1).TotalDeductionCount);
            // After clearing, the empty workspace counts as a nil return.
            Assert.True(facade.IsNilReturn(branch, 2, 1));
            Assert.Equal(1, facade.GetCorrectionDetails(branch, 2, 1).ReviseNumber);
        }

        [Fact]
        public void A_statement_that_fails_part_way_leaves_the_workspace_as_it_was()
        {
            var facade = new CorrectionFacade();
            int branch = Load26Q(out string tan);
            // The second deductee's code is no number, so its save fails after the header, the
            // challan and the first deductee were sent: all of it is rolled back.
            var bad = NewDeductee(branch, FormType.Form26, Quarter.Quarter1, "Payee Bad", "AAAPD" + Unique(4) + "D", 10, 2);
            bad.DeducteeCode = "X";
            // This statement uses its own TAN, so the TAN check below shows that the header still
            // comes from Load26Q's statement.
            var statement = NewStatement(branch, FormType.Form26, Quarter.Quarter1, "MUMY" + Unique(5) + "E",
                NewDeductee(branch, FormType.Form26, Quarter.Quarter1, "Payee Good", "AAAPG" + Unique(4) + "G", 10, 1), bad);
            Assert.False(Load(statement, "5" + Unique(8)));
            Assert.Equal(tan, facade.GetCorrDeductorTAN(branch, 2, 1));
            // Two deductions remain from the first load; the good deductee of the failed statement
            // was not kept.
            Assert.Equal(2, facade.GetCorrectionDetail(branch, 2, 1).TotalDeductionCount);
        }

        [Fact]
        public void A_changed_deductee_and_deduction_come_back_as_C3_and_C5_lines()
        {
            var facade = new CorrectionFacade();
            int branch = Load26Q(out string tan);

            // The caller corrects the first deductee's PAN and the second deduction's tax.
            NonEmployee payee = facade.GetCorrNonEmployeeDetail(branch, 2, 1, 1);
            // The old PAN is kept so it can be compared with the C5 line's last PAN.
            string newPan = "AAAPZ" + Unique(4) + "Z", oldPan = payee.PAN;
            payee.PAN = newPan;
            // PANUpdate marks the change. The duplicate test passes the same true argument and
            // gets -1 when the PAN belongs to another deductee.
            payee.CorrectionStatus = CorrectionStatus.PANUpdate;
            Assert.Equal(1, facade.UpdateNonEmployeePAN(payee, 2024, true));
            eReturnDeductee deduction = facade.GetDeductionDetail(branch, 2, 1, 2);
            // Record 2 holds the 200 of tax that Load26Q gave it.
            Assert.Equal(200, deduction.TaxDeducted);
            // Both tax fields are set so that IncomeTax and TaxDeducted agree.
            deduction.IncomeTax = deduction.TaxDeducted = 250;
            deduction.CorrectionStatus = CorrectionStatus.Update;
            deduction.FinancialYear = 2024;
            Assert.Equal(1, facade.SaveCorrDeductionDetail(deduction));

            // Both saves returned 1, and now the workspace has correction statements.
            Assert.True(facade.CheckForCorrectionStatements(branch, 2, 1));
            Assert.Equal(1, facade.GetC3Statement(branch, 2, 1).Single().SerialNo);
            Assert.Equal(1, facade.GetC5Statement(branch, 2, 1).Single().SerialNo);
            // The serial list comes back as comma-separated text, here just the second deduction.
            Assert.Equal("2", facade.GetUpdatedDeductionSlNos(branch, 2, 1));

            eReturnBatchHeader header = facade.GetC1YBatchHeader(branch, 2, 1, BaseYear);
            // These header fields are set by the test before the line is built.
            header.BatchNumber = 1; header.AssesmentYear = 2025; header.DeductorType = "K";
            // Both deductions share the one challan, so the C3 challans count 1.
            header.ChallanCount = facade.GetC3ChallanDetails(branch, 2, 1, BaseYear).Count;
            string c3Header = header.CorrectionString(CorrectionType.C3);
            // The line is caret-delimited. It must name 26Q and C3 near its start and carry the
            // TAN as a field of its own.
            Assert.StartsWith("^BH^1^1^26Q^C3^", c3Header);
            Assert.Contains("^" + tan + "^", c3Header);
            Assert.Equal(1, header.ChallanCount);

            eReturnDeductee changed = facade.GetC3DedcuctionDetails(branch, 2, 1, BaseYear).Single();
            changed.BatchNumber = 1; changed.FinancialYear = 2024;
            string c3Line = changed.CorrectionString(CorrectionType.DeducteePANDetails);
            // "^U^" marks an update. The tax appears as the new value 250.00, then the filed
            // 200.00, each with two decimals.
            Assert.Contains("^U^", c3Line);
            Assert.Contains("^250.00^200.00^", c3Line);

            eReturnDeductee panLine = facade.GetC5DedcuctionDetails(branch, 2, 1, BaseYear).Single();
            // LastDeducteePAN keeps the PAN that was filed, while the line below carries the new
            // PAN.
            Assert.Equal(oldPan, panLine.LastDeducteePAN);
            panLine.BatchNumber = 1; panLine.FinancialYear = 2024;
            Assert.Contains("^" + newPan + "^", panLine.CorrectionString(CorrectionType.DeducteeDeductionDetails));
            // Every PAN of the C3 deductions counts as valid, so the percentage is 100.
            Assert.Equal(100, facade.GetCorrDeductionValidPanPercentage(branch, 2, 1, "C3", 2024));
        }

        [Fact]
        public void Filing_the_correction_folds_it_into_the_workspace_and_the_fix_ups_renumber()
        {
            var facade = new CorrectionFacade();
            int branch = Load26Q(out _);
            // Deduction record 1 goes from 100 to 150 of tax.
            eReturnDeductee deduction = facade.GetDeductionDetail(branch, 2, 1, 1);
            deduction.TaxDeducted = 150;
            deduction.CorrectionStatus = CorrectionStatus.Update;
            Assert.Equal(1, facade.SaveCorrDeductionDetail(deduction));
            // Called for deduction 2 with Update even though only deduction 1 changed. Filing
            // below still picks up deduction 1's change.
            facade.RemoveCorrDeductionDetail(branch, 2, 1, 2, 1, (int)CorrectionStatus.Update);

            // Folds the corrections into the workspace. Afterwards no correction statements
            // remain, and 150 is read back as the filed LastTaxDeducted.
            Assert.True(facade.UpdateCorrectionRecords(branch, 2, 1));
            Assert.False(facade.CheckForCorrectionStatements(branch, 2, 1));
            Assert.Equal(150, facade.GetDeductionDetail(branch, 2, 1, 1).LastTaxDeducted);

            // A challan with no amount and no deduction is junk; serials are renumbered from 1.
            var junk = facade.GetUpdatedChallanDetail(branch, 2, 1, 1);
            // Serial -1 with Add makes a new challan. With amount 0 and no deduction linked, it is
            // the junk the fix-up removes.
            junk.ChallanSerialNo = -1; junk.TotalChallanAmount = 0; junk.CorrectionStatus = CorrectionStatus.Add;
            Assert.Equal(1, facade.SaveChallanDetail(junk));
            // The new challan took serial 2.
            Assert.Equal(2, facade.GetCorrChallanSNo(branch, 2, 1));
            facade.UpddbRemovingJunkChallans(branch, 2, 1);
            // With the junk challan gone, the highest serial is back to 1.
            Assert.Equal(1, facade.GetCorrChallanSNo(branch, 2, 1));
            facade.UpddbSequenceDeductionEreturnId(branch, 2, 1);
            facade.SerialNumberResequencingInMaster(branch, 2, 1);
            // After renumbering, the deductions' record ids read 1 and 2.
            Assert.Equal(new[] { 1, 2 }, facade.GetExistingDeductions(0, 10, branch, 2, 1, 0, "", true, 0)
                                               .Select(d => d.EReturnID).ToArray());
            // The challan paid 800 and its deductions carry 150 + 200, so 800 − 350 = 450 is left.
            Assert.Equal(450, facade.CheckChallanAmount(branch, 2, 1));
        }

        [Fact]
        public void The_deductor_header_alone_is_loaded_and_receipts_are_saved()
        {
            var facade = new CorrectionFacade();
            int branch = DeductorJobsTests.NewBranch();
            string tan = "MUMC" + Unique(5) + "E";
            // With no deductees passed, only the header and an empty challan of 500 are built. The
            // 27Q Q2 statement is then read as form 3, quarter 2.
            Assert.True(facade.SaveFVUDeductor(NewStatement(branch, FormType.Form27, Quarter.Quarter2, tan), true));
            Assert.Equal(tan, facade.GetCorrDeductorTAN(branch, 3, 2));
            facade.DeleteCorrectionRecords(branch, 3, 2);
            // After deletion the TAN read gives an empty string, not null.
            Assert.Equal("", facade.GetCorrDeductorTAN(branch, 3, 2));

            var ack = new Acknowledgement { BranchID = branch, FormID = 3, QuarterID = 2, RRNO = "2" + Unique(8), RRDate = Deposited };
            Assert.True(facade.SaveAcknowlegement(ack));
            // Revision number 2 here, against the 1 that Load uses.
            var details = new CorrectionDetails { BranchID = branch, FormID = 3, Quarter = 2, ReviseNumber = 2, AcknowledgeFiledDate = Deposited, FiledDate = Deposited };
            Assert.True(facade.UpdateAcknowledgementDetails(ack, details));
            Assert.Equal(ack.RRNO, facade.GetAcknowledgementNoForCorr(branch, 3, 2, BaseYear).RRNO);
            // A positive result marks a stored row.
            Assert.True(facade.SaveCorrectionDetails(details) > 0);
            details.IsFinalUpdate = true;
            Assert.True(facade.UpdateCorrectionDetails(details));
            Assert.True(facade.GetCorrectionDetails(branch, 3, 2).IsFinalUpdate);
            // No revise receipts exist for this workspace.
            Assert.Empty(facade.GetReviseAcknowlegementNumber(branch, 3, 2));
        }

        // J2: the deductor (C1) ------------------------------------------------------------------

        [Fact]
        public void A_corrected_deductor_is_a_C1_and_can_be_undone()
        {
            var facade = new CorrectionFacade();
            int branch = Load26Q(out string tan);
            // One deductor header row per workspace.
            eReturnBatchHeader deductor = facade.GetCorrDeductorDetails(branch, 2, 1).Single();
            Assert.Equal("K", deductor.CategoryCode);
            deductor.Address2 = "New Wing";
            deductor.CorrectionStatus = CorrectionStatus.Update;
            // Changing Address2 with Update status is enough to count as one deductor change.
            Assert.Equal(1, facade.SaveCorrDeductorDetail(deductor));
            Assert.Equal(1, facade.GetDeductorChangesCount(branch, 2, 1));
            Assert.True(facade.GetCorrDeductorStatus(branch, 2, 1));
            Assert.Equal("C1", facade.GetC1YStatement(branch, 2, 1).TransactionType);
            // Swaps the first four letters and keeps the rest, e.g. "MUMC12345E" becomes
            // "MUMX12345E". It returns 1 for the row changed.
            Assert.Equal(1, facade.UpdateTAN(branch, 2, 1, "MUMX" + tan.Substring(4)));
            Assert.Equal("MUMX" + tan.Substring(4), facade.GetCorrDeductorTAN(branch, 2, 1));

            // Undo drops both the address change and the TAN change: the status turns false and
            // the original TAN comes back.
            Assert.True(facade.UndoCorrDeductorChanges(branch, 2, 1));
            Assert.False(facade.GetCorrDeductorStatus(branch, 2, 1));
            Assert.Equal(tan, facade.GetCorrDeductorTAN(branch, 2, 1));
            // Renaming takes effect outside the undo and is read straight back.
            facade.SetCorrDeductorName(branch, 2, 1, "Renamed " + tan);
            Assert.Equal("Renamed " + tan, facade.GetCorrDeductorDetails(branch, 2, 1).Single().DeductorName);

            // Form27A takes the enum types rather than ints and returns 1.
            Assert.Equal(1, facade.UpdateForm27ADetail(new Form27A { BranchID = branch, FormID = FormType.Form26, Quarter = Quarter.Quarter1, MediaUsed = "CD", NumberOfMedia = 1, PlaceFiled = "Mumbai", DateFiled = Deposited }));
            var form27A = facade.GetForm27ADetails(branch, 2, 1).Rows[0];
            // The DataTable columns are upper case.
            Assert.Equal("Mumbai", form27A["PLACEFILED"]);
            // DEDCOUNT counts the two deductions. Convert.ToInt64 makes the check work whatever
            // integer type the column carries.
            Assert.Equal(2L, Convert.ToInt64(form27A["DEDCOUNT"]));
        }

        // J3: deductees and PAN updates ----------------------------------------------------------

        [Fact]
        public void A_PAN_update_is_listed_checked_and_taken_back()
        {
            var facade = new CorrectionFacade();
            int branch = Load26Q(out _);
            // Both names contain "Payee", so the filter counts both deductees.
            Assert.Equal(2, facade.GetExistingNonEmployeesCount(branch, 2, 1, "Payee"));
            // "One" matches only the first deductee.
            NonEmployee first = facade.GetExistingNonEmployees(0, 10, branch, 2, 1, "One").Single();
            NonEmployee second = facade.GetCorrNonEmployeeDetail(branch, 2, 1, 2);

            // The PAN of another deductee of the statement is refused when duplicates are checked.
            first.PAN = second.PAN;
            first.CorrectionStatus = CorrectionStatus.PANUpdate;
            // The PAN already belongs to deductee 2, so -1 comes back and nothing is saved.
            Assert.Equal(-1, facade.UpdateNonEmployeePAN(first, 2024, true));
            first.PAN = "AAAPQ" + Unique(4) + "Q";
            // A fresh PAN is accepted with 1.
            Assert.Equal(1, facade.UpdateNonEmployeePAN(first, 2024, true));
            Assert.True(facade.IsPanAlreadyUpdated(branch, 2, 1, first.SerialNumber, first.PAN));
            Assert.Equal(1, facade.GetUpdatedNonEmployeesCount(branch, 2, 1, ""));
            Assert.Equal(first.SerialNumber.ToString(), facade.GetUpdatedNonEmployeeSlNos(branch, 2, 1));
            // The PAN update shows up in every list of updated deductees: by PAN, by count and by
            // serial.
            Assert.Single(facade.GetUpdatedPanDeducteeSlNos(branch, 2, 1));

            // Taking the PAN update back clears all of these reads again.
            Assert.True(facade.RemoveDeducteePANUpdate(branch, 2, 1, first.SerialNumber, (int)CorrectionStatus.PANUpdate));
            Assert.False(facade.IsPanAlreadyUpdated(branch, 2, 1, first.SerialNumber, first.PAN));
            Assert.Equal(0, facade.GetUpdatedNonEmployeesCount(branch, 2, 1, ""));
        }

        [Fact]
        public void A_deductee_is_added_to_the_correction_and_removed_again()
        {
            var facade = new CorrectionFacade();
            int branch = Load26Q(out _);
            // SerialNumber 0 with Add asks for a new deductee.
            var added = new NonEmployee
            {
                BranchID = branch, FormType = FormType.Form26, Quarter = Quarter.Quarter1, SerialNumber = 0, DeducteeName = "Payee Three",
                PAN = "AAAPC" + Unique(4) + "C", DeducteeCode = 2, IsApplicable26 = true, StateID = 19, CorrectionStatus = CorrectionStatus.Add
            };
            int serial = facade.SaveCorrNonEmployeeDetail(added);
            // The new deductee gets serial 3, after the two filed deductees.
            Assert.Equal(3, serial);
            Assert.Equal("Payee Three", facade.GetCorrNonEmployeeDetail(branch, 2, 1, serial).DeducteeName);
            // Only the added deductee is listed, as only it has a correction status.
            Assert.Equal(CorrectionStatus.Add, facade.GetCorrNonEmployees(0, 10, branch, 2, 1).Single().CorrectionStatus);
            Assert.Contains(facade.GetCorrNonEmployees(branch, 2, 1, "Payee T", 10), s => s.Contains("Payee Three"));
            // The deductees offered for a deduction are the two filed ones plus the added one.
            Assert.Equal(3, facade.GetCorrDeductee_For_Deduction(branch, 2, 1, true, false, "").Rows.Count);

            Assert.True(facade.DeleteCorrNonEmployeeDetail(branch, 2, 1, serial));
            Assert.Null(facade.GetCorrNonEmployeeDetail(branch, 2, 1, serial));
            // Once deleted, the deductee can't be deleted a second time.
            Assert.False(facade.DeleteCorrNonEmployeeDetail(branch, 2, 1, serial));
        }

        [Fact]
        public void Employees_of_a_24Q_statement_are_corrected()
        {
            var facade = new CorrectionFacade();
            int branch = DeductorJobsTests.NewBranch();
            string pan = "ABCPE" + Unique(4) + "F";
            // A 24Q Q2 statement is read as form 1, quarter 2.
            Assert.True(Load(NewStatement(branch, FormType.Form24, Quarter.Quarter2, "MUMC" + Unique(5) + "E",
                NewDeductee(branch, FormType.Form24, Quarter.Quarter2, "Employee One", pan, 500, 1)), "3" + Unique(8)));
            Assert.Equal(1, facade.GetUpdatedDeductionDetailsBulkUpdateCount(branch, 1, 2, "1", ""));   // the 24Q bulk screen

            Employee employee = facade.GetCorrEmployeeDetail(branch, 1, 2, 1);
            Assert.Equal(pan, employee.PAN);
            employee.Designation = "Officer";
            employee.EmploymentFrom = new DateTime(2024, 4, 1); employee.EmploymentTo = new DateTime(2025, 3, 31);
            employee.CorrectionStatus = CorrectionStatus.Update;
            Assert.Equal(1, facade.SaveCorrEmployeeDetail(employee));
            Assert.Equal("Officer", facade.GetCorrEmployeeDetail(branch, 1, 2, 1).Designation);
            Assert.Equal(1, facade.GetCorrEmployeesCount(branch, 1, 2));
            Assert.Equal("1", facade.GetUpdatedEmployeeSlNos(branch, 1, 2));
            Assert.Equal(new List<int> { 1 }, facade.GetUpdatedCorrEmployeeSlnoList(branch, 1, 2));
            Assert.Contains(facade.GetCorrEmployees(branch, 1, 2, "Employee", 5), s => s.Contains("Employee One"));
            // While the employee is under correction, the existing-employee count is 0.
            Assert.Equal(0, facade.GetExistingEmployeesCount(branch, 1, 2, ""));

            Assert.True(facade.DeleteCorrEmployeeDetail(branch, 1, 2, 1));
            // Deleting the correction brings the employee back among the existing ones.
            Assert.Equal(1, facade.GetExistingEmployeesCount(branch, 1, 2, ""));
            Assert.Single(facade.GetExistingEmployees(0, 10, branch, 1, 2, "One"));
        }

        // J4: deductions -------------------------------------------------------------------------

        [Fact]
        public void Deductions_are_updated_deleted_added_and_listed()
        {
            var facade = new CorrectionFacade();
            int branch = Load26Q(out _);
            // Section 8 is the 26Q challan's section, so both deductions match.
            Assert.Equal(2, facade.GetExistingDedsCount(branch, 2, 1, 8, "Payee", false, 1));

            eReturnDeductee first = facade.GetDeductionDetail(branch, 2, 1, 1);
            // Marks deduction 1 for deletion.
            first.CorrectionStatus = CorrectionStatus.Delete;
            Assert.Equal(1, facade.SaveCorrDeductionDetail(first));
            eReturnDeductee added = facade.GetDeductionDetail(branch, 2, 1, 2);
            // Zeroed serials make the save create a new deduction, which gets serial 3, as the
            // list below shows.
            added.DeductionSerialNo = 0; added.DeducteeSerialNo = 0; added.DeducteeName = "Payee New";
            added.DeducteePAN = "AAAPN" + Unique(4) + "N"; added.TaxDeducted = 50; added.CorrectionStatus = CorrectionStatus.Add;
            Assert.Equal(1, facade.SaveCorrDeductionDetail(added));

            Assert.Equal(2, facade.GetUpdatedDedsCount(branch, 2, 1, "", "", "", "", 0, "", 0, "", 0, 0, Common.DefaultDate, Common.DefaultDate, 0, 0, Common.DefaultDate, Common.DefaultDate, 0));
            var updated = facade.GetUpdatedDeductionDetails(0, 10, branch, 2, 1, "", "", "", "", 0, "", 0, "", 0, 0, Common.DefaultDate, Common.DefaultDate, 0, 0, Common.DefaultDate, Common.DefaultDate, 0);
            // Corrections come back in serial order: the Delete on 1, then the Add on 3.
            Assert.Equal(new[] { CorrectionStatus.Delete, CorrectionStatus.Add }, updated.Select(d => d.CorrectionStatus).ToArray());
            // RecordCount on a row holds the total of corrected deductions, 2.
            Assert.Equal(2, updated[0].RecordCount);
            Assert.Equal(new List<int> { 1, 3 }, facade.GetUpdatedDeductionSlNosList(branch, 2, 1));
            Assert.Equal(2, facade.GetC3DedcuctionDetails(branch, 2, 1, BaseYear).Count);
            Assert.Single(facade.GetUpdatedDeductionDetailsBulkUpdate(0, 10, branch, 2, 1, "2", ""));
            Assert.Equal(2, facade.GetUpdatedDeductionDetailsBulkUpdateCount(branch, 2, 1, "2", "1"));
            Assert.Single(facade.GetUpdatedDeductionDetailsBulkDelete(0, 10, branch, 2, 1, "1"));

            // Taking a correction back: the added deduction goes, the deleted one is filed again.
            Assert.Equal(1, facade.RemoveCorrDeductionDetail(branch, 2, 1, 3, 1, (int)CorrectionStatus.Add));
            // Taking the Delete on deduction 1 back files it again.
            Assert.Equal(1, facade.RemoveCorrDeductionDetail(branch, 2, 1, 1, 1, (int)CorrectionStatus.Delete));
            // Nothing is left to take back, so -1.
            Assert.Equal(-1, facade.RemoveCorrDeductionDetail(branch, 2, 1, 1, 1, (int)CorrectionStatus.Delete));
            Assert.Empty(facade.GetUpdatedDeductionSlNosList(branch, 2, 1));

            Assert.True(facade.CreateAllExistingRecords(branch, 2, 1, 2024));
            Assert.Equal(2, facade.GetAllExistingDeductionsinCorr(0, 10, branch, 2, 1).Rows.Count);
            // The statement's section 8 reads back as 194C.
            Assert.Equal("194C", facade.GetCorrTaxSections(branch, 2, 1).Single().SectionName);
        }

        [Fact]
        public void A_deduction_whose_tax_exceeds_its_challan_is_refused()
        {
            var facade = new CorrectionFacade();
            int branch = Load26Q(out _);
            eReturnDeductee deduction = facade.GetDeductionDetail(branch, 2, 1, 1);
            // The challan paid 800: 300 of tax plus 500. Moving 1000 onto it leaves it short.
            deduction.TaxDeducted = 1000;
            deduction.CorrectionStatus = CorrectionStatus.ChallanSerialNoModified;
            // The save is refused with -2, and the stored tax stays 100.
            Assert.Equal(-2, facade.SaveCorrDeductionDetail(deduction));
            Assert.Equal(100, facade.GetDeductionDetail(branch, 2, 1, 1).TaxDeducted);
            deduction.TaxDeducted = 600;
            // 600 plus deduction 2's 200 equals the 800 paid exactly, so the save goes through.
            Assert.Equal(1, facade.SaveCorrDeductionDetail(deduction));
            Assert.Equal(600, facade.GetDeductionDetail(branch, 2, 1, 1).TaxDeducted);
        }

        [Fact]
        public void A_deduction_the_statement_left_out_is_added_to_the_correction()
        {
            var correction = new CorrectionFacade();
            int branch = Load26Q(out _);
            var payee = DeducteeJobsTests.NewNonEmployee(branch, "N" + Unique(7));
            new DeducteeFacade().SaveNonEmployeeDetail(payee, false, false, false, false, false);
            int deducteeID = new DeducteeFacade().GetNonEmployees(branch).Single().DeducteeID;
            int deductionID = DeducteeJobsTests.SaveDeduction(branch, deducteeID, FormType.Form26);

            Deduction unlinked = correction.ShowUnlinkedDeductionDetails(branch, 2, 1).Single();
            Assert.Equal(deductionID, unlinked.DeductionID);
            Assert.Equal(0, correction.GetExcludedDeductionDetailsCount(branch, 2, 1, 0, ""));
            eReturnDeductee asAdded = correction.GetUnlinkedDeductions(branch, 2, 1, unlinked.DeductionSerialNo);
            Assert.Equal(CorrectionStatus.Add, asAdded.CorrectionStatus);

            Assert.True(correction.CreateExcludeDeductions(branch, 2, 1, unlinked.DeductionSerialNo.ToString()));
            Assert.Empty(correction.ShowUnlinkedDeductionDetails(branch, 2, 1));
            eReturnDeductee added = correction.GetDeductionDetail(branch, 2, 1, 3);
            Assert.Equal(CorrectionStatus.Add, added.CorrectionStatus);
            Assert.Equal(payee.PAN, added.DeducteePAN);
        }

        // J5: challans and the linked views ------------------------------------------------------

        [Fact]
        public void Challans_are_updated_added_and_their_links_shown()
        {
            var facade = new CorrectionFacade();
            int branch = Load26Q(out _);
            eReturnChallan filed = facade.GetUpdatedChallanDetail(branch, 2, 1, 1);
            // The filed challan reads 800 and is linked to deductions.
            Assert.Equal(800, filed.TotalChallanAmount);
            Assert.Equal("Y", filed.IsLinked);

            // Cutting the challan below the tax it carries (300) is refused.
            filed.TotalChallanAmount = 200;
            filed.CorrectionStatus = CorrectionStatus.AmountMatched;
            Assert.Equal(-2, facade.SaveChallanDetail(filed));
            filed.TotalChallanAmount = 900;
            filed.CorrectionStatus = CorrectionStatus.Update;
            // Raising the challan to 900 is accepted.
            Assert.Equal(1, facade.SaveChallanDetail(filed));
            Assert.Equal(1, facade.GetC2Statement(branch, 2, 1).Single().SerialNo);
            // The C2 line keeps the filed amount 800 as its last amount.
            Assert.Equal(800, facade.GetC2ChallanDetails(branch, 2, 1, BaseYear).Single().LastTotalChallanAmount);

            eReturnChallan added = facade.GetUpdatedChallanDetail(branch, 2, 1, 1);
            // Serial -1 with Add makes a second challan of 400.
            added.ChallanSerialNo = -1; added.TotalChallanAmount = 400; added.CorrectionStatus = CorrectionStatus.Add;
            Assert.Equal(1, facade.SaveChallanDetail(added));
            // A new challan is reported as C9 under serial 2.
            Assert.Equal(2, facade.GetC9Statement(branch, 2, 1).Single().SerialNo);
            Assert.Single(facade.GetC9ChallanDetails(branch, 2, 1, BaseYear));
            Assert.Equal("1,2", facade.GetUpdatedChallanSerialNo(branch, 2, 1));
            Assert.Equal(2, facade.GetUpdatedChallanDetailsCount(branch, 2, 1, ""));

            // 900 paid minus 300 linked leaves 600 to link.
            Assert.Equal(600, facade.GetCorrDisplayLinkedChallanDetail(branch, 2, 1, 1).ChallanAmountToLink);
            Assert.Equal(2, facade.GetDisplayLinkedDeductionCount(branch, 2, 1, 1));
            Assert.Equal(new[] { 1, 2 }, facade.GetCorrDeductionDetail(0, 10, branch, 2, 1, 1).Select(d => d.DeductionSerialNo).ToArray());
            // Both challans use section 8.
            Assert.Equal(2, facade.GetDisplayLinkedChallanCount(branch, 2, 1, 8));
            // The first challan carries the 300 of tax of its two deductions.
            Assert.Equal(300, facade.GetCorrDisplayLinkedChallanDetails(0, 10, branch, 2, 1, 8).First().TotalDedAmount);

            Assert.Equal(1, facade.RemoveChallanDetail(branch, 2, 1, 2, (short)CorrectionStatus.Add));
            Assert.Equal(1, facade.RemoveChallanDetail(branch, 2, 1, 1, (short)CorrectionStatus.Update));
            // With both corrections taken back, the challan reads 800 again.
            Assert.Equal(800, facade.GetUpdatedChallanDetail(branch, 2, 1, 1).TotalChallanAmount);
            Assert.Equal(0, facade.GetUpdatedChallanDetailsCount(branch, 2, 1, ""));
            Assert.True(facade.CreateAllExistingChallanRecords(branch, 2, 1));
            Assert.Single(facade.GetAllExistingChallansinCorr(0, 10, branch, 2, 1).Rows.Cast<System.Data.DataRow>());
        }

        // J6: salary details (24Q Q4) ------------------------------------------------------------

        [Fact]
        public void Salary_details_of_a_24Q_Q4_statement_are_corrected()
        {
            var facade = new CorrectionFacade();
            int branch = DeductorJobsTests.NewBranch();
            string pan = "ABCPS" + Unique(4) + "F";
            var statement = NewStatement(branch, FormType.Form24, Quarter.Quarter4, "MUMC" + Unique(5) + "E",
                NewDeductee(branch, FormType.Form24, Quarter.Quarter4, "Employee Four", pan, 500, 1));
            // The salary row of the one employee uses correction serial 1 and empty section lists.
            statement.SalaryDetails.Add(new eReturnSalaryDetail
            {
                BranchID = branch, EmployeeName = "Employee Four", EmployeePAN = pan, EmployeeGender = "W", CorrEmployeeSerialNo = 1,
                EmploymentFrom = new DateTime(2024, 4, 1), EmploymentTo = new DateTime(2025, 3, 31), GrossSalary = 600000,
                GrossTotalIncome = 600000, TotalTaxableIncome = 550000, NetIncomeTaxPayable = 20000, TotalTDS = 20000,
                SalarySection16 = new List<eReturnSection16>(), SalarySectionVIA = new List<eReturnChapterVIA>()
            });
            Assert.True(Load(statement, "4" + Unique(8)));

            // Salary reads take the branch and no form or quarter.
            eReturnSalaryDetail salary = facade.GetCorrSalaryDetails(0, 10, branch, "", 2024, false).Single();
            Assert.Equal(600000, salary.GrossSalary);
            Assert.Equal(1, facade.GetCorrSalaryDetailsCount(branch, "Four", false));
            salary.GrossSalary = salary.GrossTotalIncome = 650000;
            salary.CorrectionStatus = CorrectionStatus.Update;
            Assert.True(facade.SaveCorrSalaryDetail(salary));
            // The salary change is reported as C4 under serial 1.
            Assert.Equal(1, facade.GetC4Statement(branch).Single().SerialNo);
            eReturnSalaryDetail c4 = facade.GetC4SalaryDetails(branch, BaseYear).Single();
            Assert.Equal(650000, c4.GrossTotalIncome);
            // The C4 line keeps the filed 600000 as the last value.
            Assert.Equal(600000, c4.LastGrossTotalIncome);
            Assert.Equal("1", facade.GetUpdatedSalarySerialNo(branch));
            Assert.Equal(1, facade.GetUpdatedCorrSalaryDetailsCount(branch, "", "", "", pan));

            facade.CorrUpdateTOTALTDS(branch, pan);
            // TotalTDS is rebuilt from the PAN's deductions: the filed 20000 becomes 500, the tax
            // of its one deduction.
            Assert.Equal(500, facade.GetUpdatedCorrSalaryDetail(branch, 1).TotalTDS);
            Assert.True(facade.RemoveSalaryCorrUpdatedDetail(branch, 1, (short)CorrectionStatus.Update));
            // Once the update is taken back, no C4 line remains.
            Assert.Empty(facade.GetC4Statement(branch));
            Assert.True(facade.CreateAllSalaryDetail(branch, 2024));
            Assert.Equal(1, facade.GetCorrSalaryDetailsCount(branch, "", false));
            Assert.True(facade.DeleteExistingCorrsalaryDetail(branch, "1"));
            // Deleting salary serial 1 leaves a single C4 line marked Delete.
            Assert.Equal(CorrectionStatus.Delete, facade.GetC4SalaryDetails(branch, BaseYear).Single().CorrectionStatus);
        }

        // J7: the bulk correction export and the import of corrected rows -------------------------

        [Fact]
        public void The_bulk_export_carries_the_marks_and_the_import_saves_the_corrected_rows()
        {
            var facade = new CorrectionFacade();
            int branch = Load26Q(out _);
            // One export row per deduction.
            List<DeductionForm26> rows = facade.GetBulkCorrExportDetails(branch, 1, 2, "", 0);
            Assert.Equal(2, rows.Count);
            // "N" marks a row with no correction.
            Assert.Equal("N", rows[0].CorrectionType);
            Assert.Single(facade.GetBulkCorrChallanExportDetails(branch, 2, 1, ""));

            DeductionForm26 row = rows[1];
            // The row is given branch, form and quarter before import.
            row.BranchID = branch; row.FormID = 2; row.Quarter = 1; row.FormType = FormType.Form26;
            row.DeductionSerialNo = 2; row.TaxDeducted = 220; row.IncomeTaxAmount = 220;
            row.CorrectionStatus = CorrectionStatus.Update; row.FinancialYear = 2024;
            Assert.True(facade.CorrImportExcel(new ImportExportForm26 { DeductionsForm26 = new List<DeductionForm26> { row } }, false));
            // The imported tax of 220 is saved onto deduction 2.
            Assert.Equal(220, facade.GetDeductionDetail(branch, 2, 1, 2).TaxDeducted);
            // Filtered by serial 2 and Update status, the row now exports as "U".
            Assert.Equal("U", facade.GetBulkCorrExportDetails(branch, 1, 2, "2", (int)CorrectionStatus.Update).Single().CorrectionType);
        }
    }
}
