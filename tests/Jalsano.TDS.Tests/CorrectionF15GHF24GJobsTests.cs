/*
 * Tests correction workflows end to end against the shared database collection. For Form 15G/15H,
 * declarations are filed through Form15GFacade or Form15HFacade, and opening a correction with
 * SaveCorrectionDetails makes correction copies of them. The copies are then edited, added to or
 * deleted, checked, and written back by FinalUpdate. For Form 24G, a correction is seeded from an
 * FVU header and DDO lines saved through CorrectionFacadeF24G, then changed, stated as e-return
 * lines and final-updated or cancelled. Each test creates its own branch through
 * DeductorJobsTests.NewBranch and random identifiers from Unique. The declarant and declaration
 * builders come from Form15GHJobsTests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using Jalsano.TDS.BusinessObjects.EReturnF24G;
using Jalsano.TDS.BusinessObjects.Form15GH;
using MySqlConnector;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The corrections of Form 15G/15H statements (CorrectionFacadeF15G, CorrectionFacadeF15H) and of
    /// Form 24G statements (CorrectionFacadeF24G). Branches, declarants, filed declarations and the
    /// statements' receipts are made through CompanyFacade, DeducteeFacade and Form15GFacade /
    /// Form15HFacade; the 24G file is the object graph a loaded FVU file gives.
    /// </summary>
    [Collection("db")]
    public class CorrectionF15GHF24GJobsTests
    {
        /// <summary>
        /// Q1 and the form IDs are passed as the quarter and form arguments of every 15G/15H facade
        /// call. BaseYear is passed as the year argument of the 24G statement and receipt reads.
        /// </summary>
        private const int Q1 = 1, F15G = 1, F15H = 2, BaseYear = 2009;
        /// <summary>
        /// Delete and Undo go in the same status argument of the delete methods. With Delete the
        /// record is removed from the correction. With Undo (0) DeleteCorrBasicBetails restores the
        /// filed values, as the undo test shows.
        /// </summary>
        private const int Delete = (int)CorrectionStatus.Delete, Undo = 0;
        /// <summary>
        /// None is passed for the date bounds of the count and paged queries, and the tests expect
        /// unfiltered totals with it. Declared is the declaration date given to every built
        /// declaration.
        /// </summary>
        private static readonly DateTime Declared = new DateTime(2024, 4, 15), None = Common.DefaultDate;
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Produces a number with exactly `digits` digits: Next's lower bound is inclusive and its
        /// upper bound exclusive, so digits 9 gives 100000000 to 999999999. Callers pass at most 9,
        /// because 10^10 does not fit an int.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        /// <summary>
        /// Builds the correction summary for quarter Q1. Saving it opens the correction for that
        /// branch and form, and revision 1 is what CheckIsValidCorreReturn is later asked about.
        /// </summary>
        private static CorrectionSummaryF15GH NewCorrection(int branch, int form, int revise = 1) =>
            new CorrectionSummaryF15GH { BranchID = branch, FormID = form, Quarter = Q1, ReviseNumber = revise };

        /// <summary>A filed 15G declaration (manual UIN) with one income line, through Form15GFacade.</summary>
        private static int File15G(int branch, string uin, int amount)
        {
            // Saving through Form15GFacade puts the declaration in the filed statement rather than
            // in a correction, so opening a correction afterwards copies it.
            var form = new Form15GFacade();
            // SaveBasicDetails returns the new detail ID, and the income line below is attached to
            // it.
            int detail = form.SaveBasicDetails(Form15GHJobsTests.New15G(branch, Form15GHJobsTests.NewDeclarant(branch), uin, Declared), 1);
            form.SaveIncomeDetails(Form15GHJobsTests.NewIncome(detail, "194A", amount, true));
            // The returned ID is the filed one. GetDetailIDBasedOnUIN finds it, while the
            // correction copy gets a different ID.
            return detail;
        }

        // CorrectionFacadeF15G J1: the correction, its receipts, checks and final update -------------------

        [Fact]
        public void A_15G_correction_starts_from_the_filed_statement_and_its_final_update_writes_it_back()
        {
            // Two filed declarations are copied into the correction. One is edited and one
            // deleted, so FinalUpdate has exactly two changes to apply.
            var corr = new CorrectionFacadeF15G();
            int branch = DeductorJobsTests.NewBranch();
            string kept = "G" + Unique(9), dropped = "G" + Unique(9);
            int filedKept = File15G(branch, kept, 30000);
            File15G(branch, dropped, 20000);

            Assert.True(corr.SaveCorrectionDetails(NewCorrection(branch, F15G)) > 0);
            // The filed ID and the copy's ID are read through separate lookups:
            // GetDetailIDBasedOnUIN reads the filed statement and GetCorDetailIDBasedOnUIN reads
            // the correction.
            Assert.Equal(filedKept, Convert.ToInt32(corr.GetDetailIDBasedOnUIN(kept, Q1, F15G).Rows[0]["DETAILID"]));
            int corrKept = Convert.ToInt32(corr.GetCorDetailIDBasedOnUIN(kept, Q1, F15G).Rows[0]["DETAILID"]);
            int corrDropped = Convert.ToInt32(corr.GetCorDetailIDBasedOnUIN(dropped, Q1, F15G).Rows[0]["DETAILID"]);
            // A copied declaration reads back with status 7. CheckSection gives 1 for it, against
            // 2 for a declaration added inside the correction.
            Assert.Equal(7, corr.GetBasicDetailsByDetailID(corrKept, branch).CorrStatus);
            Assert.Equal(1, corr.CheckSection(corrKept, branch));

            // The income lookup takes the detail ID as a string.
            int income = Convert.ToInt32(corr.GetCorIncomeIDBasedOnDetailID(corrKept.ToString(), Q1, F15G).Rows[0]["INCOMEID"]);
            // Passing the existing income ID as the last argument makes this save update the
            // copied line to 35000 instead of adding a second line.
            corr.SaveIncomeDetails(Form15GHJobsTests.NewIncome(corrKept, "194A", 35000, true, income));
            Assert.Equal(1, corr.DeleteCorrBasicBetails(corrDropped, Delete));
            // The summary counts reflect the two changes above: one updated declaration and one
            // deleted.
            DataRow counts = corr.GetCorrBasicInfoCount(branch, F15G, Q1).Rows[0];
            Assert.Equal(1, Convert.ToInt32(counts["UPDATEDCOUNT"]));
            Assert.Equal(1, Convert.ToInt32(counts["DELETEDCOUNT"]));
            // The e-return rows list the edited copy with status 2 and the deleted one with status
            // 4, in that order.
            Assert.Equal(new[] { 2, 4 }, corr.GetBasicDetailsForEreturn(branch, Q1).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["CORRSTATUS"])));

            // FinalUpdate returns the two changed records. The asserts below show the edit written
            // into the filed declaration and its income line, the deleted one removed from the
            // filed statement, and the correction copies emptied.
            Assert.Equal(2, corr.FinalUpdate(branch, Q1));
            var form = new Form15GFacade();
            Assert.Equal(35000, form.GetBasicDetailsByDetailID(filedKept, branch).AmtToIncPaid);
            Assert.Equal(35000, form.GetIncomeDetails(branch, Q1, filedKept).Single().AmtOfInc);
            Assert.Empty(corr.GetDetailIDBasedOnUIN(dropped, Q1, F15G).Rows);
            Assert.Empty(corr.GetCorDetailIDBasedOnUIN(kept, Q1, F15G).Rows);
            // After the final update no open correction remains for revision 1.
            Assert.Equal(0, corr.CheckIsValidCorreReturn(branch, Q1, F15G, 1));
        }

        /// <summary>
        /// Covers the open-correction check per revision number, the valid e-return flag, and
        /// dropping a whole correction.
        /// </summary>
        [Fact]
        public void An_open_correction_and_its_e_return_flag_are_checked_per_revision_and_dropped_as_a_whole()
        {
            var corr = new CorrectionFacadeF15G();
            int branch = DeductorJobsTests.NewBranch();
            File15G(branch, "G" + Unique(9), 10000);
            // A filed statement alone does not count as an open correction.
            Assert.Equal(0, corr.CheckIsValidCorreReturn(branch, Q1, F15G, 1));

            CorrectionSummaryF15GH correction = NewCorrection(branch, F15G);
            int id = corr.SaveCorrectionDetails(correction);
            // The check is per revision: revision 1 was opened, so revision 2 reports 0.
            Assert.Equal(1, corr.CheckIsValidCorreReturn(branch, Q1, F15G, 1));
            Assert.Equal(0, corr.CheckIsValidCorreReturn(branch, Q1, F15G, 2));
            Assert.Equal(0, corr.GetIsValidCorreReturn(branch, Q1, F15G, 1));
            correction.IsValidCorrEReturn = true;
            // Saving the same summary again returns the same ID, so it updates the row instead of
            // inserting, and the flag now reads 1.
            Assert.Equal(id, corr.SaveCorrectionDetails(correction));
            Assert.Equal(1, corr.GetIsValidCorreReturn(branch, Q1, F15G, 1));

            // DeleteAllCorrDetail removes the correction for the branch, quarter and form; the
            // totals and the open-correction check then read 0.
            Assert.Equal(1, corr.DeleteAllCorrDetail(branch, Q1, F15G));
            Assert.Equal(0, Convert.ToInt32(corr.GetCorrBasicInfoCount(branch, F15G, Q1).Rows[0]["TOTALCOUNT"]));
            Assert.Equal(0, corr.CheckIsValidCorreReturn(branch, Q1, F15G, 1));
        }

        /// <summary>
        /// Covers the CheckError report for a declaration whose income lines are missing or
        /// disagree with its declared amount.
        /// </summary>
        [Fact]
        public void A_declaration_without_matching_income_lines_is_reported_before_the_correction_return()
        {
            var corr = new CorrectionFacadeF15G();
            int branch = DeductorJobsTests.NewBranch();
            // The correction is opened on a branch with nothing filed, so the declaration below
            // exists only in the correction.
            corr.SaveCorrectionDetails(NewCorrection(branch, F15G));
            BasicDetails added = Form15GHJobsTests.New15G(branch, Form15GHJobsTests.NewDeclarant(branch), "G" + Unique(9), Declared);
            // The declaration claims 5000 paid but has no income line yet, which is what the first
            // CheckError row reports.
            added.AmtToIncPaid = 5000;
            int detail = corr.SaveBasicDetails(added);

            Assert.Equal("No income details", corr.CheckError(branch, Q1, F15G).Rows[0]["ERRORDESCRIPTION"]);
            int income = corr.SaveIncomeDetails(Form15GHJobsTests.NewIncome(detail, "194A", 4000, true));
            // This save brings the declaration's AmtToIncPaid to 4000 from its income line, so
            // CheckError has nothing to report.
            Assert.Equal(4000, corr.GetBasicDetailsByDetailID(detail, branch).AmtToIncPaid);
            Assert.Empty(corr.CheckError(branch, Q1, F15G).Rows);

            IncomeDetails line = corr.GetIncomeDetailsByIncomeID(income, branch);
            // With IsUpdateInc false the income line changes to 4500 while the declared 4000
            // stays, so CheckError reports the mismatch.
            line.IsUpdateInc = false;
            line.AmtOfInc = 4500;
            corr.SaveIncomeDetails(line);
            Assert.Equal("Amount of income paid differs from the income details", corr.CheckError(branch, Q1, F15G).Rows[0]["ERRORDESCRIPTION"]);
        }

        [Fact]
        public void The_receipts_of_a_15G_correction_are_saved_listed_and_follow_the_original()
        {
            var corr = new CorrectionFacadeF15G();
            int branch = DeductorJobsTests.NewBranch();
            // Without an original receipt for the statement, the check reports 0 and
            // SaveAcknowlegmentDetail returns 0 rather than a new ID.
            Assert.Equal(0, corr.CheckAcknowlegmentDetail(branch, Q1, F15G));
            Assert.Equal(0, corr.SaveAcknowlegmentDetail(0, branch, Q1, F15G, "X1", DateTime.Today));

            string original = "O" + Unique(8), first = "V" + Unique(8);
            // The original receipt is saved through Form15GFacade for 15G only, so the same check
            // for 15H still reports 0.
            new Form15GFacade().SaveForm15GHAcknowledgement(new Acknowledgement
            {
                FormID = F15G, BranchID = branch, QuarterID = Q1, RRNO = original, RRDate = new DateTime(2024, 7, 20),
                EReturnGeneratedDate = None, IsValid = true
            });
            Assert.Equal(1, corr.CheckAcknowlegmentDetail(branch, Q1, F15G));
            Assert.Equal(0, corr.CheckAcknowlegmentDetail(branch, Q1, F15H));

            // The first save with ID 0 inserts the revised receipt. Saving again with the returned
            // ID updates that row, and the later date is read back.
            int rev = corr.SaveAcknowlegmentDetail(0, branch, Q1, F15G, first, new DateTime(2024, 9, 1));
            Assert.Equal(rev, corr.SaveAcknowlegmentDetail(rev, branch, Q1, F15G, first, new DateTime(2024, 9, 2)));
            CorrectionSummaryF15GH saved = corr.GetAcknowlegmentDetail(0, branch, Q1, F15G).Single();
            Assert.Equal(first, saved.RevNum);
            Assert.Equal(new DateTime(2024, 9, 2), saved.RevFiledDate);
            Assert.Equal(1, saved.ReviseNumber);

            // GetForm15GHAcknowlegment gives, for each revision, the receipt it corrects: revision
            // 1 points to the original, revision 2 to the first revised receipt.
            Assert.Equal(original, corr.GetForm15GHAcknowlegment(branch, Q1, F15G, 1).Rows[0]["PREVNUM"]);
            Assert.Equal(first, corr.GetForm15GHAcknowlegment(branch, Q1, F15G, 2).Rows[0]["PREVNUM"]);

            // Removes the correction's own receipts; the original saved through Form15GFacade is
            // not listed by GetAcknowlegmentDetail.
            corr.DeleteDorrAcknowlegmentDetail(branch, Q1, F15G);
            Assert.Empty(corr.GetAcknowlegmentDetail(0, branch, Q1, F15G));
        }

        // CorrectionFacadeF15G J2: 15G correction records --------------------------------------------------

        [Fact]
        public void Declarations_added_in_a_15G_correction_are_paged_read_found_by_UIN_and_PAN_and_deleted()
        {
            // Covers declarations added directly in a 15G correction: paging, filtering by PAN,
            // lookup by PAN and branch code, and deletion by ID and by UIN.
            var corr = new CorrectionFacadeF15G();
            int branch = DeductorJobsTests.NewBranch();
            // The PAN is built as five letters, four random digits and a letter, so the PAN filter
            // below matches only this declarant.
            string pan = "ABCPK" + Unique(4) + "Q", uin = "G" + Unique(9);
            int deductee = Form15GHJobsTests.NewDeclarant(branch, pan: pan);
            corr.SaveCorrectionDetails(NewCorrection(branch, F15G));
            int detail = corr.SaveBasicDetails(Form15GHJobsTests.New15G(branch, deductee, uin, Declared));
            int other = corr.SaveBasicDetails(Form15GHJobsTests.New15G(branch, Form15GHJobsTests.NewDeclarant(branch), "G" + Unique(9), Declared));
            int income = corr.SaveIncomeDetails(Form15GHJobsTests.NewIncome(detail, "194A", 1000, true));

            BasicDetails read = corr.GetBasicDetailsByDetailID(detail, branch);
            // A declaration added in the correction reads back with status 5, and CheckSection
            // gives 2 for it.
            Assert.Equal(5, read.CorrStatus);
            Assert.Equal(2, corr.CheckSection(detail, branch));
            // Both added declarations count without filters. The PAN narrows the count to one, and
            // 60000 in the amount slot matches neither.
            Assert.Equal(2, corr.GetBasicDetailsCounts(branch, Q1, "", "", 0, 0, None, None, ""));
            Assert.Equal(1, corr.GetBasicDetailsCounts(branch, Q1, "", pan, 0, 0, None, None, ""));
            Assert.Equal(0, corr.GetBasicDetailsCounts(branch, Q1, "", "", 60000, 0, None, None, ""));
            Assert.Equal(2, corr.GetBasicDetailsPaged(0, 10, branch, Q1, "", "", 0, 0, None, None, "").Count);
            // With two rows, a first argument of 1 returns one row, so the first argument acts as
            // a row offset.
            Assert.Single(corr.GetBasicDetailsPaged(1, 10, branch, Q1, "", "", 0, 0, None, None, ""));
            Assert.Equal(deductee, Convert.ToInt32(corr.GetDeducteeIDBasedonBranchIDAndPan(branch, pan, true).Rows[0]["DEDUCTEEID"]));
            // The boolean selects the source: true finds the declarant, and false finds no row for
            // the same branch and PAN.
            Assert.Empty(corr.GetDeducteeIDBasedonBranchIDAndPan(branch, pan, false).Rows);
            string code = new CompanyFacade().GetCompanyBranch(branch).Code;
            // The cross-form lookup takes the branch code from CompanyFacade rather than the
            // branch ID, and returns the single income line of this PAN.
            Assert.Equal(income, Convert.ToInt32(corr.GetAllDeducteeIDsCorF15GH(code, pan).Rows.Cast<DataRow>().Single()["INCOMEID"]));

            Assert.Equal(1, corr.CheckIncomeID(detail));
            Assert.Equal(income, corr.GetIncomeDetails(branch, Q1, detail, 0).Single().IncomeID);
            // The last argument filters by status; the added line matches 0 but not 2.
            Assert.Empty(corr.GetIncomeDetails(branch, Q1, detail, 2));
            DataRow amounts = corr.GetBasicIncomeAmtCounts(branch, Q1, F15G).Rows[0];
            Assert.Equal(2, Convert.ToInt32(amounts["BASICCOUNT"]));
            // Only one declaration has an income line, so BASICCOUNT is 2 while INCOMEAMOUNT is
            // the single 1000.
            Assert.Equal(1000m, Convert.ToDecimal(amounts["INCOMEAMOUNT"]));
            Assert.Equal(uin, corr.GetIncomeDetailsForEreturn(branch, Q1).Rows[0]["UNIQUEIDNUMBER"]);

            Assert.Equal(1, corr.DeleteIncomeDetails(income, Delete));
            Assert.Equal(0, corr.CheckIncomeID(detail));
            // After deletion the lookup returns an empty IncomeDetails with IncomeID 0 rather than
            // null, while a deleted declaration reads back as null below.
            Assert.Equal(0, corr.GetIncomeDetailsByIncomeID(income, branch).IncomeID);
            Assert.Equal(1, corr.DeleteCorrBasicBetails(detail, Delete));
            Assert.Null(corr.GetBasicDetailsByDetailID(detail, branch));
            // A second delete of the same ID affects no row and returns 0.
            Assert.Equal(0, corr.DeleteCorrBasicBetails(detail, Delete));
            // Deletion by UIN clears the remaining added declaration, so the unfiltered count
            // drops to 0.
            corr.DeleteBasicDetailBasedOnUIN(corr.GetBasicDetailsByDetailID(other, branch).UniqueIDNumber, branch, Q1, F15G);
            Assert.Equal(0, corr.GetBasicDetailsCounts(branch, Q1, "", "", 0, 0, None, None, ""));
        }

        /// <summary>
        /// Covers undoing an edit to a filed declaration's copy.
        /// </summary>
        [Fact]
        public void Undoing_a_change_to_a_filed_declaration_gives_back_its_filed_values()
        {
            var corr = new CorrectionFacadeF15G();
            int branch = DeductorJobsTests.NewBranch();
            string uin = "G" + Unique(9);
            File15G(branch, uin, 30000);
            corr.SaveCorrectionDetails(NewCorrection(branch, F15G));
            int detail = Convert.ToInt32(corr.GetCorDetailIDBasedOnUIN(uin, Q1, F15G).Rows[0]["DETAILID"]);

            BasicDetails changed = corr.GetBasicDetailsByDetailID(detail, branch);
            // Branch, quarter and FinYearTan are set on the read-back object before saving,
            // alongside the changed EstimatedINC of 99000.
            changed.BranchID = branch; changed.Quarter = Q1; changed.EstimatedINC = 99000; changed.FinYearTan = "2024";
            Assert.Equal(detail, corr.SaveBasicDetails(changed));
            // Editing the copied declaration changes its status from 7 to 2.
            Assert.Equal(2, corr.GetBasicDetailsByDetailID(detail, branch).CorrStatus);

            // Undo brings back the filed EstimatedINC of 50000 and status 7, and the copied income
            // line keeps its filed 30000.
            Assert.Equal(1, corr.DeleteCorrBasicBetails(detail, Undo));
            BasicDetails back = corr.GetBasicDetailsByDetailID(detail, branch);
            Assert.Equal(50000, back.EstimatedINC);
            Assert.Equal(7, back.CorrStatus);
            Assert.Equal(30000, corr.GetIncomeDetails(branch, Q1, detail, 7).Single().AmtOfInc);
        }

        // CorrectionFacadeF15H J1: 15H correction records ----------------------------------------------------

        [Fact]
        public void A_15H_correction_edits_adds_and_deletes_declarations_and_its_final_update_writes_them_back()
        {
            // Covers a 15H correction: the copied declaration is edited, one declaration is added
            // with its income, one is added and deleted, and FinalUpdate writes the changes back.
            var corr = new CorrectionFacadeF15H();
            var form = new Form15HFacade();
            int branch = DeductorJobsTests.NewBranch();
            string uin = "H" + Unique(9);
            int filed = form.SaveForm15HBasicDetail(Form15GHJobsTests.New15H(branch, Form15GHJobsTests.NewDeclarant(branch), uin, Declared), 1);
            form.SaveForm15HIncomeDetail(new Form15HIncome { DetailID = filed, IdentificationNo = "FD1", NatureOfInc = "Interest", SectionName = "194A", AmtOfInc = 40000 });
            // A 15H correction is opened through CorrectionFacadeF15G with form 2, and its
            // correction IDs are looked up through that same facade.
            new CorrectionFacadeF15G().SaveCorrectionDetails(NewCorrection(branch, F15H));

            int detail = Convert.ToInt32(new CorrectionFacadeF15G().GetCorDetailIDBasedOnUIN(uin, Q1, F15H).Rows[0]["DETAILID"]);
            Form15HBasic read = corr.GetForm15HBasicByDetailID(detail, branch);
            // The copy keeps the date of birth set on the filed 15H declaration.
            Assert.Equal(new DateTime(1950, 1, 1), read.AssesseeDOB);
            Assert.Equal(7, read.CorrStatus);
            Assert.Equal(1, corr.GetForm15HCheckIncomeID(detail));
            Form15HIncome line = corr.GetIncomeDetails(branch, Q1, detail, 0).Single();
            // With IsUpdateInc true, saving an existing line returns its own income ID, and the
            // declaration's AmtToIncPaid follows it to 45000 after the final update.
            line.AmtOfInc = 45000; line.IsUpdateInc = true;
            Assert.Equal(line.IncomeID, corr.SaveForm15HIncomeDetail(line));
            Assert.Equal(45000, corr.GetForm15HIncomeByIncomeID(line.IncomeID, branch).AmtOfInc);

            string addedUin = "H" + Unique(9);
            int added = corr.SaveForm15HBasicDetail(Form15GHJobsTests.New15H(branch, Form15GHJobsTests.NewDeclarant(branch), addedUin, Declared));
            int addedIncome = corr.SaveForm15HIncomeDetail(new Form15HIncome { DetailID = added, IdentificationNo = "FD2", NatureOfInc = "Interest", SectionName = "194A", AmtOfInc = 7000, IsUpdateInc = true });
            int gone = corr.SaveForm15HBasicDetail(Form15GHJobsTests.New15H(branch, Form15GHJobsTests.NewDeclarant(branch), "H" + Unique(9), Declared));
            // The declaration added and then deleted is left out of the counts, leaving the edited
            // copy (status 2) and the added one (status 5).
            Assert.Equal(1, corr.DeleteForm15HBasic(gone, Delete));
            Assert.Equal(2, corr.GetForm15HBasicCounts(branch, Q1, "", "", 0, 0, None, None, ""));
            Assert.Equal(new[] { 2, 5 }, corr.GetForm15HBasicPaged(0, 10, branch, Q1, "", "", 0, 0, None, None, "").Select(b => b.CorrStatus).OrderBy(s => s));
            Assert.Equal(2, corr.GetBasicDetailsForEreturn(branch, Q1).Rows.Count);
            Assert.Equal(2, corr.GetIncomeDetailsForEreturn(branch, Q1).Rows.Count);
            // The added declaration's first income line is deleted and replaced, so only the 8000
            // line reaches the filed statement.
            Assert.Equal(1, corr.DeleteForm15HIncome(addedIncome, Delete));
            corr.SaveForm15HIncomeDetail(new Form15HIncome { DetailID = added, IdentificationNo = "FD3", NatureOfInc = "Interest", SectionName = "194A", AmtOfInc = 8000, IsUpdateInc = true });

            // FinalUpdate counts the two changed declarations and leaves no correction records
            // behind.
            Assert.Equal(2, corr.FinalUpdate(branch, Q1));
            Assert.Equal(45000, form.GetForm15HBasicByDetailID(filed, branch).AmtToIncPaid);
            // The added declaration now exists in the filed statement, found by its UIN.
            int addedFiled = Convert.ToInt32(new CorrectionFacadeF15G().GetDetailIDBasedOnUIN(addedUin, Q1, F15H).Rows[0]["DETAILID"]);
            Assert.Equal(8000, form.GetIncomeDetails(branch, Q1, addedFiled).Single().AmtOfInc);
            Assert.Equal(0, corr.GetForm15HBasicCounts(branch, Q1, "", "", 0, 0, None, None, ""));
        }

        // CorrectionFacadeF24G ------------------------------------------------------------------------------

        private const int Month = 5;

        /// <summary>
        /// Builds a loaded FVU header with the deductor, address and responsible-person fields it
        /// carries; the deductor name is the value the deductor tests change.
        /// </summary>
        private static eReturnBatchHeaderF24G NewHeader(int branch, string name) => new eReturnBatchHeaderF24G
        {
            BranchID = branch, MonthOfTransferVoucher = Month.ToString(), DeductorID = 0, DeductorName = name,
            TransactionType = "", AIN = "123456", LastAIN = "", Address1 = "1 Treasury Road", StateID = 19, PinCode = "400001",
            EmailAddress = "pao@example.com", FinancialYear = 2024, StatusID = 1, LastAOCategory = "",
            ResponsiblePersons = new ResponsiblePerson { PersonName = "R Officer", Designation = "PAO", StateID = 19, PinCode = "400001", MobileNumber = "9800000000" },
            GovtAddStateID = 19, GovtAddMainMinistry = -1, GovtAddMinistry = -1
        };

        /// <summary>
        /// The line object has both BranchID/BranchId and DeductorID/DeductorId, and both spellings
        /// are filled. Deducted equals remitted, and each line gets a random TAN.
        /// </summary>
        private static eReturnDDOTDF24G NewLine(int branch, int ddo, string form, int serial, int deducted) => new eReturnDDOTDF24G
        {
            BranchID = branch, BranchId = branch, MonthId = Month, DeductorID = ddo, DeductorId = ddo, DeductorName = "DDO " + ddo,
            TDSerialNo = serial, TAN = "MUMD" + Unique(5) + "E", Address1 = "2 Office Lane", StateID = 19, PinCode = "400002",
            TotalTdsTcsAmtDeducted = deducted, TotalTdsTcsAmtRemitted = deducted, FormType = form, EmailAddress = "ddo@example.com"
        };

        /// <summary>A branch with a loaded 24G file of two DDO lines (24Q of DDO 11, 26Q of DDO 12).</summary>
        private static int Load24G(string name)
        {
            // The DDO 11 line gets serial 1 and 1500; the DDO 12 line gets serial 2 and 700. Later
            // tests address lines by these serials and DDO numbers.
            var corr = new CorrectionFacadeF24G();
            int branch = DeductorJobsTests.NewBranch();
            Assert.True(corr.SaveFVUDeductor(NewHeader(branch, name)));
            Assert.True(corr.SaveFVUDDODetails(NewLine(branch, 11, "24Q", 1, 1500)));
            Assert.True(corr.SaveFVUDDODetails(NewLine(branch, 12, "26Q", 2, 700)));
            return branch;
        }

        /// <summary>
        /// Covers reading a loaded 24G file in pages, setting its receipt numbers, and the two
        /// kinds of ClearAndStartAgain.
        /// </summary>
        [Fact]
        public void A_24G_file_is_loaded_into_the_correction_with_its_receipt_numbers_and_cleared()
        {
            var corr = new CorrectionFacadeF24G();
            int branch = Load24G("PAO " + Unique(6));

            // The loaded lines come back in serial order; a start of 1 with size 10 returns only
            // the second line.
            List<eReturnDDOTDF24G> lines = corr.GetDDODetailsFrmCorrDDODTLS(0, 10, Month, branch);
            Assert.Equal(new[] { 1, 2 }, lines.Select(l => l.TDSerialNo));
            Assert.Equal("26Q", lines[1].FormType);
            Assert.Equal(1500, lines[0].TotalTdsTcsAmtDeducted);
            Assert.Single(corr.GetDDODetailsFrmCorrDDODTLS(1, 10, Month, branch));
            Assert.Equal(1, corr.UpdateFVRReceiptNoOfOrgPrvStatement(branch, Month, "ORG123", "PRV456"));

            // Changing the fetched line's deducted amount and saving it creates a correction
            // statement for the branch and month.
            eReturnDDOTDF24G changed = corr.GetCorrDDOTransactionDetRec(branch, Month, 11, 1, 1);
            changed.BranchId = branch; changed.MonthId = Month; changed.TotalTdsTcsAmtDeducted = 1600;
            Assert.True(corr.SaveCorrUpdatedDDOTransactionDetail(changed) > 0);
            Assert.True(corr.CheckForCorrectionStatementsF24G(branch, Month));
            // With false, only the correction's changes are cleared and both loaded lines remain.
            // With true, the loaded lines and the header are cleared as well.
            corr.ClearAndStartAgain(branch, Month, false);
            Assert.False(corr.CheckForCorrectionStatementsF24G(branch, Month));
            Assert.Equal(2, corr.GetDDODetailsFrmCorrDDODTLS(0, 10, Month, branch).Count);
            corr.ClearAndStartAgain(branch, Month, true);
            Assert.Empty(corr.GetDDODetailsFrmCorrDDODTLS(0, 10, Month, branch));
            Assert.Empty(corr.GetCorrDeductorDetailsF24G(branch, Month));
        }

        /// <summary>
        /// Checks that the header totals, counts and receipt of a loaded 24G file are stored as
        /// given.
        /// </summary>
        [Fact]
        public void A_loaded_24G_header_is_stored_with_its_own_totals_counts_and_receipt()
        {
            int branch = DeductorJobsTests.NewBranch();
            eReturnBatchHeaderF24G header = NewHeader(branch, "PAO " + Unique(6));
            header.TotTaxDeductdOrCollectdAmtForm24Q = 40000; header.TotTaxRemittedAmtForm24Q = 39000;
            header.Form27QDDOTransactionsCount = 2; header.Form27EQDDOTransactionsCount = 3;
            header.PAORegistrationNumber = "PAO77"; header.CountOfDistinctDDOTAN = "4"; header.ReceiptNo = "R" + Unique(8);
            Assert.True(new CorrectionFacadeF24G().SaveFVUDeductor(header));

            // The loaded header's totals are read by no call; the row is read from MariaDB.
            using (var db = DbFixture.MariaDb())
            {
                // Only some of the set fields are selected. The amounts read as decimal, the count
                // as int, and the distinct-TAN count as the string it was given.
                var read = new MySqlCommand("SELECT TOTTAXDEDUCTDORCOLLECTDAMTFORM24Q, TOTTAXREMITTEDAMTFORM24Q, FORM27QDDOTRANSACTIONSCOUNT," +
                    " COUNTOFDISTINCTDDOTAN, RECEIPTNO FROM CORRF24GBATCHHEADER WHERE BRANCHID = @b", db);
                read.Parameters.AddWithValue("@b", branch);
                using (var row = read.ExecuteReader())
                {
                    Assert.True(row.Read());
                    Assert.Equal(new object[] { 40000m, 39000m, 2, "4", header.ReceiptNo },
                        new object[] { row.GetDecimal(0), row.GetDecimal(1), row.GetInt32(2), row.GetString(3), row.GetString(4) });
                }
            }
        }

        /// <summary>
        /// Covers a deductor-name change in a 24G correction: it is counted, reported as a C1
        /// statement, and undone.
        /// </summary>
        [Fact]
        public void Deductor_changes_in_a_24G_correction_are_counted_stated_and_undone()
        {
            var corr = new CorrectionFacadeF24G();
            string name = "PAO " + Unique(6);
            int branch = Load24G(name);
            Assert.Equal(0, corr.GetDeductorChangesCount(branch, Month));
            // A freshly loaded file has no deductor changes, so no C1/Y statement exists yet.
            Assert.Null(corr.GetC1YStatement(branch, Month));

            eReturnBatchHeaderF24G deductor = corr.GetCorrDeductorDetailsF24G(branch, Month).Single();
            Assert.Equal(name, deductor.DeductorName);
            deductor.DeductorName = name + " NEW";
            // Marking the header Update before saving is what makes it count as one deductor
            // change and yields the C1 statement with status Update.
            deductor.CorrectionStatus = CorrectionStatusF24G.Update;
            Assert.True(corr.SaveCorrDeductorDetail(deductor) > 0);
            Assert.Equal(1, corr.GetDeductorChangesCount(branch, Month));
            Assert.Equal(name + " NEW", corr.GetCorrDeductorDetailsF24G(branch, Month).Single().DeductorName);
            CorrectionSummaryF24G c1 = corr.GetC1YStatement(branch, Month);
            Assert.Equal("C1", c1.TransactionType);
            Assert.Equal(CorrectionStatusF24G.Update, c1.CorrectionStatus);
            Assert.True(corr.CheckForCorrectionStatementsF24G(branch, Month));

            // The first undo restores the loaded name and returns true; a second finds nothing to
            // undo and returns false.
            Assert.True(corr.UndoF24GCorrDeductorChanges(branch, Month));
            Assert.False(corr.UndoF24GCorrDeductorChanges(branch, Month));
            Assert.Equal(name, corr.GetCorrDeductorDetailsF24G(branch, Month).Single().DeductorName);
        }

        /// <summary>
        /// Covers updating, adding and deleting DDO lines in a 24G correction and the e-return
        /// lines they produce.
        /// </summary>
        [Fact]
        public void DDO_lines_are_updated_added_and_deleted_in_a_24G_correction_and_give_its_statement_lines()
        {
            var corr = new CorrectionFacadeF24G();
            int branch = Load24G("PAO " + Unique(6));

            eReturnDDOTDF24G first = corr.GetCorrDDOTransactionDetRec(branch, Month, 11, 1, 1);
            // The loaded 24Q line reads back with FormId 1; the added 27Q line below is given
            // FormId 3.
            Assert.Equal(1, first.FormId);
            first.BranchId = branch; first.MonthId = Month; first.FormType = "24Q";
            first.TotalTdsTcsAmtDeducted = 1800; first.TotalTdsTcsAmtRemitted = 1800;
            first.CorectionStatus = (int)CorrectionStatusF24G.Update;
            Assert.True(corr.SaveCorrUpdatedDDOTransactionDetail(first) > 0);
            // The updated serial numbers come back as a text list; with one update it is just "1".
            Assert.Equal("1", corr.GetUpdatedCorrDDODetailsSlNos(branch, Month));

            // The added line is built with serial 0, and the correction gives it serial 3 after
            // the two loaded lines.
            eReturnDDOTDF24G added = NewLine(branch, 13, "27Q", 0, 300);
            added.FormId = 3;
            added.CorectionStatus = (int)CorrectionStatusF24G.Add;
            Assert.True(corr.SaveCorrUpdatedDDOTransactionDetail(added) > 0);
            // The arguments are branch, month, serial 2, DDO 12, status Delete and 2; the delete
            // becomes a correction record in its own right.
            Assert.True(corr.RemoveCorrTransactionDetail(branch, Month, 2, 12, (int)CorrectionStatusF24G.Delete, 2) > 0);

            Assert.Equal(3, corr.GetCorrDDOTransactionDetCount(branch, Month, "", ""));
            // With the two filter strings "1" and "2", one of the three correction lines is
            // counted.
            Assert.Equal(1, corr.GetCorrDDOTransactionDetCount(branch, Month, "1", "2"));
            List<eReturnDDOTDF24G> page = corr.GetCorrTransactionDetAddedRecords(0, 10, branch, Month, "", "");
            // The correction lines come back by serial: the update on 1, the delete on 2, the add
            // on 3.
            Assert.Equal(new[] { (int)CorrectionStatusF24G.Update, (int)CorrectionStatusF24G.Delete, (int)CorrectionStatusF24G.Add }, page.Select(p => (int)p.CorrectionStatus));
            Assert.Equal(1800, page[0].TotalDeducted);
            Assert.Equal(3, page[2].TDSerialNo);
            Assert.Equal(new[] { 1, 2, 3 }, corr.GetTransactionDetailsStatement(branch, Month).Select(s => s.SerialNo));

            List<eReturnDDOTDF24G> statement = corr.GetF24GCorrDDODetails(Month, branch, BaseYear);
            // The e-return lines give revision modes "2", "4" and "5" for the update, delete and
            // add. The update line's string carries ^U^ and the amount with two decimals.
            Assert.Equal(new[] { "2", "4", "5" }, statement.Select(s => s.RevisionMode));
            string updateLine = statement[0].CorrectionDDOString();
            Assert.Contains("^U^", updateLine);
            Assert.Contains("1800.00", updateLine);

            // Removing the line with status Update drops that change: the updated-serial list
            // becomes empty and the line reads its loaded 1500 again.
            Assert.True(corr.RemoveCorrTransactionDetail(branch, Month, 1, 11, (int)CorrectionStatusF24G.Update, 1) > 0);
            Assert.Equal("", corr.GetUpdatedCorrDDODetailsSlNos(branch, Month));
            Assert.Equal(1500, corr.GetCorrDDOTransactionDetRec(branch, Month, 11, 1, 1).TotalDeducted);
        }

        /// <summary>
        /// Covers the 24G correction header and its receipts, the e-return batch header, final
        /// update, and cancellation.
        /// </summary>
        [Fact]
        public void The_24G_correction_header_is_saved_with_its_receipts_stated_final_updated_and_cancelled()
        {
            var corr = new CorrectionFacadeF24G();
            string name = "PAO " + Unique(6);
            int branch = Load24G(name);
            string original = "O" + Unique(8), revised = "V" + Unique(8);
            var correction = new CorrectionDetailsF24G
            {
                BranchID = branch, MonthID = Month, ReviseNumber = 1, AcknowledgementNo = revised, ReviseRRNo = original,
                AcknowledgeFiledDate = new DateTime(2024, 9, 1), FiledDate = new DateTime(2024, 8, 25)
            };
            var ack = new AcknowledgementF24G { BranchID = branch, MonthID = Month, RRNO = original, RRDATE = new DateTime(2024, 6, 15), IsUploaded = true };
            // One call saves both the original receipt and the correction's revised receipt.
            // GetAcknowledgementReviseNumber then gives the original for revision 1 and the
            // revised receipt for revision 2.
            Assert.True(corr.UpdateAcknowledgementDetails(ack, correction));

            AcknowledgementF24G read = corr.GetAcknowledgementNoForCorr(branch, Month, BaseYear);
            Assert.Equal(original, read.RRNO);
            Assert.True(read.IsUploaded);
            Assert.Equal(original, corr.GetAcknowledgementReviseNumber(branch, Month, 1, BaseYear).RevRRNO);
            Assert.Equal(revised, corr.GetAcknowledgementReviseNumber(branch, Month, 2, BaseYear).RevRRNO);
            Assert.Equal(1, corr.GetCorrectionDetails(branch, Month).ReviseNumber);

            correction.IsValidCorrEReturn = true;
            // The valid e-return flag is saved and then updated together with ReviseNumber 2, and
            // it reads back as true.
            Assert.True(corr.SaveCorrectionDetails(correction) > 0);
            correction.ReviseNumber = 2;
            Assert.True(corr.UpdateCorrectionDetails(correction));
            Assert.True(corr.GetCorrectionDetails(branch, Month).IsValidCorrEReturn);

            eReturnBatchHeaderF24G deductor = corr.GetCorrDeductorDetailsF24G(branch, Month).Single();
            deductor.DeductorName = name + " NEW";
            corr.SaveCorrDeductorDetail(deductor);
            // DDO 12's line (serial 2) is raised from 700 to 900.
            eReturnDDOTDF24G line = corr.GetCorrDDOTransactionDetRec(branch, Month, 12, 2, 2);
            line.BranchId = branch; line.MonthId = Month; line.FormType = "26Q"; line.TotalTdsTcsAmtDeducted = 900; line.TotalTdsTcsAmtRemitted = 900;
            corr.SaveCorrUpdatedDDOTransactionDetail(line);
            // For month 5 the batch header reports Quarter1. One DDO line counts as updated, and
            // the total deducted is 1500 + 900 = 2400, with 900 under 26Q.
            eReturnBatchHeaderF24G header = corr.GetCorrectionEReturnBatchHeaderF24G(branch, Month.ToString(), BaseYear);
            Assert.Equal(Quarter.Quarter1, header.Quarter);
            Assert.Equal(1, header.CountOfDDORecordsUpdated);
            Assert.Equal(2400, header.TotalAmountOfTaxDeducted);
            Assert.Equal(900, header.TotTaxDeductdOrCollectdAmtForm26Q);
            // Both the modify and cancel strings carry the new deductor name between ^ separators.
            Assert.Contains("^" + name + " NEW^", header.CorrectionString_Modify());
            Assert.Contains("^" + name + " NEW^", header.CorrectionString_Cancel());

            // FinalUpdate returns 3. The asserts below show the correction marked final, no
            // correction statements left, the loaded line now at 900, and the new name kept.
            Assert.Equal(3, corr.FinalUpdate(branch, Month, 1));
            Assert.True(corr.GetCorrectionDetails(branch, Month).IsFinalUpdate);
            Assert.False(corr.CheckForCorrectionStatementsF24G(branch, Month));
            Assert.Equal(900, corr.GetDDODetailsFrmCorrDDODTLS(0, 10, Month, branch)[1].TotalTdsTcsAmtDeducted);
            Assert.Equal(name + " NEW", corr.GetCorrDeductorDetailsF24G(branch, Month).Single().DeductorName);

            // Cancellation needs only branch and month on the line object. It marks the correction
            // cancelled, and the C1/Y statement then has transaction type "Y".
            corr.UpdateCorrectionCancel(new eReturnDDOTDF24G { BranchId = branch, MonthId = Month });
            Assert.True(corr.GetCorrectionDetails(branch, Month).IsCancelled);
            Assert.Equal("Y", corr.GetC1YStatement(branch, Month).TransactionType);
        }
    }
}
