/*
 * Integration tests that drive the acknowledgement, Form 24G, Form 26QAA and final-update facades
 * against a live database, then check the results through the same facades' read methods. Each
 * test makes its own branches through DeductorJobsTests.NewBranch and draws receipt, RR and
 * account numbers from Unique, so rows left by other tests or earlier runs rarely collide with its
 * lookups. The helpers NewAck, NewDeductor, NewChallan, NewDeposit and LoadConsolidated build the
 * inputs. Several tests rely on a set order of calls: save before update or delete, and load a
 * consolidated file before matching and the final update. The class is in the xUnit "db"
 * collection, so it never runs in parallel with other classes of that collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.TDS.BusinessObjects.EReturn;
using Xunit;
using QAA = Jalsano.TDS.BusinessObjects.Form26QAA.Form26QAA;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// Acknowledgements (AcknowledgementFacade, AcknowledgementFacadeF24G), Form 24G statements
    /// (Form24GFacade, EReturnF24GFacade), Form 26QAA (Form26QAAFacade) and the final update
    /// (FinalUpdateFacade), against the services .ci/services starts.
    /// </summary>
    [Collection("db")]
    public class AcknowledgementJobsTests
    {
        /// <summary>
        /// One generator shared by every test in the class; values drawn from it keep one run's
        /// numbers apart from another's only by chance, which the digit counts make unlikely.
        /// </summary>
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Gives a number with exactly that many digits, because Next's upper bound is exclusive:
        /// for 5 it draws from 10000 up to 99999. The largest count used here is 9, whose bounds
        /// still fit in an int.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();
        /// <summary>
        /// The form as an int, for facade methods that take the form as a number rather than as
        /// FormType.
        /// </summary>
        private const int Form26 = (int)FormType.Form26;

        /// <summary>
        /// A valid first-quarter Form 26 acknowledgement for the given RR number; with no receipt
        /// passed it gets a random "R" one, so only tests that pass a receipt can make two rows
        /// share one.
        /// </summary>
        private static Acknowledgement NewAck(int branch, string orgnum, string receipt = null) => new Acknowledgement
        {
            BranchID = branch, FormID = Form26, QuarterID = 1, RRNO = orgnum, ReceiptNo = receipt ?? "R" + Unique(8),
            RRDate = new DateTime(2024, 7, 20), EReturnGeneratedDate = new DateTime(2024, 7, 15), IsValid = true
        };

        /// <summary>
        /// The patch and 26QAA methods take branches by code, joined into one comma-separated
        /// string, rather than by id.
        /// </summary>
        private static string CodeOf(int branch) => new CompanyFacade().GetCompanyBranch(branch).Code;

        /// <summary>A deductor of the branch for the quarter through DeductorFacade; returns its id.</summary>
        private static int NewDeductor(int branch, Quarter quarter, string tan)
        {
            var deductors = new DeductorFacade();
            // The save only has to report a positive result, because the id is then read back by
            // branch, Form 26 and quarter.
            Assert.True(deductors.SaveDeductor(DeductorJobsTests.NewDeductor(branch, tan, quarter), true, quarter.ToString()) > 0);
            return deductors.GetDeductorDetail(branch, Form26, quarter).DeductorID;
        }

        /// <summary>
        /// The whole amount is income tax, so the total equals the tax with no interest. The
        /// final-update test depends on this: its loaded file splits the same total into tax plus
        /// interest and must still match.
        /// </summary>
        private static Challan NewChallan(int branch, double tax, DateTime paid) => new Challan
        {
            ChallanID = -1, BranchID = branch, FormType = FormType.Form26, Quarter = Quarter.Quarter1, SectionID = 5,
            ModeOfPayment = ModeOfPayment.Cash, BankChallanNumber = Unique(5), ChallanPaidDate = paid, IncomeTax = tax,
            TotalChallanAmount = tax, MinorHead = 200, IsNillChallan = "N",
            ChallanAudit = new Audit { UserID = 1, AuditDate = DateTime.Now, AuditType = AuditType.Inserted, AuditRemarks = "test" }
        };

        // AcknowledgementFacade J1: acknowledgements of original and revised returns -------------------

        [Fact]
        public void Original_and_revised_receipts_are_saved_and_read_back()
        {
            var acks = new AcknowledgementFacade();
            int branch = DeductorJobsTests.NewBranch();
            string orgnum = "O" + Unique(9);
            // The first save of this statement inserts the row and returns its new id.
            int ackID = acks.SaveAcknowledgementDetail(NewAck(branch, orgnum));
            Assert.True(ackID > 0);

            // Saved again for the same statement: the row is updated, not added.
            Acknowledgement again = NewAck(branch, orgnum, "RCPT" + Unique(6));
            // The default date is passed here, yet the read below still finds the first save's RR
            // date, so saving again leaves a stored RR date in place rather than overwriting it
            // with the default.
            again.RRDate = Common.DefaultDate;
            Assert.Equal(ackID, acks.SaveAcknowledgementDetail(again, 2009));
            Acknowledgement read = acks.GetAcknowlegment(branch, Form26, 1);
            Assert.Equal(again.ReceiptNo, read.ReceiptNo);
            Assert.Equal(new DateTime(2024, 7, 20), read.RRDate);
            // Single() confirms that the branch and form hold only one acknowledgement after two
            // saves.
            Assert.Equal(ackID, acks.GetAcknowledgementDetails(branch, Form26).Single().AckID);
            // Quarter 2 has no acknowledgement, and the lookup gives null rather than an empty
            // object.
            Assert.Null(acks.GetAcknowlegment(branch, Form26, 2));

            string revnum = "V" + Unique(9);
            // The revision is tied to its acknowledgement by AckID, and its own id is returned.
            int revID = acks.SaveRevAcknowledgementDetail(new AcknowledgementDetails { AckID = ackID, RevRRNO = revnum, RevRRDate = new DateTime(2024, 9, 1) });
            Assert.Equal(revnum, acks.GetRevisedAckDetail(revID).RevRRNO);
            Assert.Equal(revID, acks.GetRevAcknoledgementDetails(ackID).Single().RevAckID);
            // Once a revision exists, the latest number is the revision's; after that revision is
            // deleted below, the query falls back to the original number.
            Assert.Equal(revnum, acks.GetLatestAckno(branch, Form26, 1).Rows[0]["LATESTACKNO"]);
            // Both the original and the revised number count as existing for the branch.
            Assert.True(acks.CheckAckExist(branch, orgnum));
            Assert.True(acks.CheckAckExist(branch, revnum));

            string newOrgnum = "N" + Unique(9);
            // Replacing the original number through the AckID overload makes the old number
            // unknown, as the check two lines on shows.
            acks.UpdateAcknowledgementDetail(ackID, newOrgnum);
            Assert.Equal(newOrgnum, acks.GetAcknowlegment(branch, Form26, 1).RRNO);
            Assert.False(acks.CheckAckExist(branch, orgnum));

            // Delete reports true only when it removed a row; the same id a second time gives
            // false, and the detail lookup then gives null.
            Assert.True(acks.DeleteRevAcknoledgementDetail(revID));
            Assert.False(acks.DeleteRevAcknoledgementDetail(revID));
            Assert.Null(acks.GetRevisedAckDetail(revID));
            // With no revision left, the latest number is the replacement original set above.
            Assert.Equal(newOrgnum, acks.GetLatestAckno(branch, Form26, 1).Rows[0]["LATESTACKNO"]);
        }

        [Fact]
        public void Form_24G_acknowledgements_are_kept_per_month()
        {
            var acks = new AcknowledgementFacadeF24G();
            int branch = DeductorJobsTests.NewBranch();
            string orgnum = "G" + Unique(9);
            // Form 24G acknowledgements are keyed by branch and month instead of by form and
            // quarter.
            int ackID = acks.SaveAcknowledgementDetailF24G(new AcknowledgementF24G
            {
                BranchID = branch, MonthID = (int)Month.July, RRNO = orgnum, ReceiptNumber = "R" + Unique(6),
                RRDATE = new DateTime(2024, 8, 10), EReturnGeneratedDate = Common.DefaultDate, IsValid = true
            });
            Assert.True(ackID > 0);

            AcknowledgementF24G read = acks.GetAcknowledgementsDetailsF24G(branch, (int)Month.July);
            Assert.Equal(ackID, read.AckID);
            Assert.Equal(orgnum, read.RRNO);
            Assert.Equal(new DateTime(2024, 8, 10), read.RRDATE);
            // A month with no row gives an object whose AckID is 0, not null, unlike the quarterly
            // GetAcknowlegment.
            Assert.Equal(0, acks.GetAcknowledgementsDetailsF24G(branch, (int)Month.August).AckID);
            // Monthly rows stay out of the quarterly lists.
            Assert.Empty(new AcknowledgementFacade().GetAcknowledgementDetails(branch, (int)FormType.Form24G));
        }

        // AcknowledgementFacade J2: fix-FVU checks ------------------------------------------------------

        [Fact]
        public void Fix_FVU_sets_receipt_and_PRN_and_lists_statements_without_an_RR_number()
        {
            var acks = new AcknowledgementFacade();
            int branch = DeductorJobsTests.NewBranch();
            string receipt = "FR" + Unique(8);
            // The branch is new and nothing was saved for it, yet this update by branch, form and
            // quarter reports true and leaves a quarter-2 row, which the next lines read.
            Assert.True(acks.UpdateAcknowledgementDetail(branch, Form26, 2, receipt, "PRN" + Unique(5)));

            // Single(): the branch holds exactly the one row the update produced.
            DataRow row = acks.GetAcknowledgementDetail(branch).Rows.Cast<DataRow>().Single();
            Assert.Equal(receipt, row["RECEIPTNO"]);
            Assert.StartsWith("PRN", (string)row["PRN"]);
            // The row has a receipt but no RR number yet, so it is listed as not set.
            Assert.Equal(receipt, acks.GetRRNoNotSetRecords(branch).Rows.Cast<DataRow>().Single()["RECEIPTNO"]);
            // A queue id that was never stored is reported absent.
            Assert.False(acks.IsQueueIDExist(branch, Form26, 2, "12345", 2009));

            // Giving the row an RR number through the AckID overload removes it from the not-set
            // list.
            acks.UpdateAcknowledgementDetail(acks.GetAcknowlegment(branch, Form26, 2).AckID, "O" + Unique(9));
            Assert.Equal(0, acks.GetRRNoNotSetRecords(branch).Rows.Count);
        }

        [Fact]
        public void A_receipt_number_another_statement_holds_is_a_duplicate()
        {
            var acks = new AcknowledgementFacade();
            int branch = DeductorJobsTests.NewBranch();
            string receipt = "DR" + Unique(8);
            acks.SaveAcknowledgementDetail(NewAck(branch, "O" + Unique(9), receipt));

            // The statement that holds the receipt (same branch, Form 26, quarter 1) is not
            // reported as its own duplicate.
            Assert.Equal(0, acks.CheckDuplicateReceiptNo(branch, Form26, 1, receipt).Rows.Count);
            // Asked for another quarter of the same branch, the check finds the holder and returns
            // its branch in BRANCHID.
            Assert.Equal(branch, acks.CheckDuplicateReceiptNo(branch, Form26, 3, receipt).Rows.Cast<DataRow>().Single()["BRANCHID"]);
            // A different branch also finds it, so receipt numbers are checked across branches.
            Assert.Equal(1, acks.CheckDuplicateReceiptNo(DeductorJobsTests.NewBranch(), Form26, 1, receipt).Rows.Count);
        }

        [Fact]
        public void A_revised_RR_number_another_revision_holds_is_a_duplicate()
        {
            var acks = new AcknowledgementFacade();
            int branch = DeductorJobsTests.NewBranch();
            int ackID = acks.SaveAcknowledgementDetail(NewAck(branch, "O" + Unique(9)));
            string revnum = "V" + Unique(9);
            int revID = acks.SaveRevAcknowledgementDetail(new AcknowledgementDetails { AckID = ackID, RevRRNO = revnum, RevRRDate = Common.DefaultDate });

            // Checked against itself, a revision finds nothing, because a row with its own
            // RevAckID does not count.
            Assert.Equal(0, acks.CheckDuplicateRevRRNo(new AcknowledgementDetails { RevAckID = revID, RevRRNO = revnum }).Rows.Count);
            // With RevAckID 0, as for a revision not yet saved, the saved revision holding the
            // number is found and returned in ACKNOREVID.
            Assert.Equal(revID, acks.CheckDuplicateRevRRNo(new AcknowledgementDetails { RevAckID = 0, RevRRNO = revnum }).Rows.Cast<DataRow>().Single()["ACKNOREVID"]);
        }

        // AcknowledgementFacade J3: acknowledgement patch utilities --------------------------------------

        [Fact]
        public void Existing_receipt_numbers_are_patched_and_listed_across_branches()
        {
            var acks = new AcknowledgementFacade();
            int first = DeductorJobsTests.NewBranch(), second = DeductorJobsTests.NewBranch();
            string firstOrg = "P" + Unique(9), revnum = "V" + Unique(9);
            int ackID = acks.SaveAcknowledgementDetail(NewAck(first, firstOrg));
            acks.SaveRevAcknowledgementDetail(new AcknowledgementDetails { AckID = ackID, RevRRNO = revnum, RevRRDate = Common.DefaultDate });
            Acknowledgement invalid = NewAck(second, "Q" + Unique(9));
            invalid.IsValid = false;
            // The second branch's acknowledgement is saved as invalid, which later splits the two
            // branches in the validity map and in the list of valid e-returns.
            acks.SaveAcknowledgementDetail(invalid);

            // Codes are given as one comma-separated string, with a space after the comma here,
            // and both branches' rows come back.
            DataTable dest = acks.GetExistingAckNo(CodeOf(first) + ", " + CodeOf(second));
            Assert.Equal(2, dest.Rows.Count);
            // Clone copies the columns but not the rows, so src holds only the second branch's
            // row, copied through ItemArray and given a new ORGNUM. The first branch's number must
            // then stay unchanged.
            DataTable src = dest.Clone();
            string patched = "Z" + Unique(9);
            src.Rows.Add(dest.Rows.Cast<DataRow>().Single(r => (int)r["BRANCHID"] == second).ItemArray);
            src.Rows[0]["ORGNUM"] = patched;
            // The patch is given the edited rows and the rows as they stood, and reports true.
            Assert.True(acks.UpdateExistingAckNo(src, dest));
            Assert.Equal(patched, acks.GetAcknowlegment(second, Form26, 1).RRNO);
            Assert.Equal(firstOrg, acks.GetAcknowlegment(first, Form26, 1).RRNO);

            // GetAllAckNo maps each number to its branch id as a string: with 1 it holds original
            // numbers, with 2 revised ones, so the revision is missing from the first map.
            Assert.Equal(first.ToString(), acks.GetAllAckNo(1)[firstOrg]);
            Assert.Equal(first.ToString(), acks.GetAllAckNo(2)[revnum]);
            Assert.False(acks.GetAllAckNo(1).ContainsKey(revnum));
            // Validity comes back as the strings "True" and "False", keyed by branch id as text.
            Assert.Equal("True", acks.GetAllIsValidAckNo()[first.ToString()]);
            Assert.Equal("False", acks.GetAllIsValidAckNo()[second.ToString()]);
            // Only the branch with a valid acknowledgement is listed; the codes are joined without
            // a space here.
            Assert.Equal(new[] { first }, acks.GetBranchesWithValidEreturn(CodeOf(first) + "," + CodeOf(second), Form26, 1)
                .Rows.Cast<DataRow>().Select(r => (int)r["BRANCHID"]));
            // The revised number is a duplicate when asked from the other branch, but not from the
            // branch that owns it.
            Assert.Equal(first, acks.GetDuplicateAckno(revnum, second, Form26).Rows.Cast<DataRow>().Single()["BRANCHID"]);
            Assert.Equal(0, acks.GetDuplicateAckno(revnum, first, Form26).Rows.Count);
        }

        // Form24GFacade J1: DDO lines of a Form 24G statement ------------------------------------------

        [Fact]
        public void DDO_lines_are_saved_listed_and_deleted()
        {
            var form24G = new Form24GFacade();
            // The DDO branch is made a child of the office through parentID; lines are saved under
            // the office but name the DDO branch's deductor.
            int office = DeductorJobsTests.NewBranch(), ddo = DeductorJobsTests.NewBranch(parentID: office);
            string tan = "MUMG" + Unique(5) + "A";
            int ddoDeductor = NewDeductor(ddo, Quarter.Quarter2, tan);
            var line = new Form24G
            {
                Form24GId = 0, MonthId = (int)Month.July, BranchId = office, FormId = 1, DeductorId = ddoDeductor,
                TotalDeducted = 1000, TotalRemitted = 900, CorrType = 'A', CurrentEntry = true
            };
            // Both saves use the same month, form and deductor with Form24GId 0, and each returns
            // 1. The list below then holds a single line with the later remittance, so the second
            // save updates rather than adds.
            Assert.Equal(1, form24G.SaveDDODeductorsDetail(line));
            line.TotalRemitted = 1000;
            Assert.Equal(1, form24G.SaveDDODeductorsDetail(line));

            // The month's list has that one line, carrying the DDO deductor's TAN and the edited
            // amount.
            Form24G listed = form24G.GetForm24GDetail(0, 10, (int)Month.July, office).Single();
            Assert.Equal(tan, listed.TAN);
            Assert.Equal(1000, listed.TotalRemitted);
            Assert.True(listed.CurrentEntry);
            Assert.Equal(1, form24G.GetDDODeductionDetailsCount((int)Month.July, office));
            Assert.Equal(0, form24G.GetDDODeductionDetailsCount((int)Month.August, office));
            Assert.Equal(ddoDeductor, form24G.GetForm24GDDODeductionDetail(listed.Form24GId).DeductorId);
            // Autocomplete results are JSON-like strings whose Second field joins deductor id and
            // DDO branch id with a semicolon: deductor 17 of branch 42 gives "Second":"17;42".
            Assert.Contains(form24G.GetAutoCompleteDeductors(office, "Deductor " + tan, 10, (int)Month.July),
                s => s.Contains("\"Second\":\"" + ddoDeductor + ";" + ddo + "\""));
            // Asked for April instead of July, the same search text gives nothing.
            Assert.Empty(form24G.GetAutoCompleteDeductors(office, "Deductor " + tan, 10, (int)Month.April));

            // Delete returns the number of rows removed: 1 first, and 0 for the same id once it is
            // gone.
            Assert.Equal(1, form24G.DeleteDDODeductionDetail(listed.Form24GId));
            Assert.Null(form24G.GetForm24GDDODeductionDetail(listed.Form24GId));
            Assert.Equal(0, form24G.DeleteDDODeductionDetail(listed.Form24GId));
        }

        [Fact]
        public void DDO_lines_are_filled_from_the_month_s_deductions_and_challans()
        {
            var form24G = new Form24GFacade();
            int office = DeductorJobsTests.NewBranch(), ddo = DeductorJobsTests.NewBranch(parentID: office);
            int ddoDeductor = NewDeductor(ddo, Quarter.Quarter1, "PNEG" + Unique(5) + "B");
            // One deduction of 500 tax on 5000, for a new payee of the DDO branch.
            new DeductionFacade().SaveDeductionDetail(DeductionJobsTests.NewDeduction(ddo, DeductionJobsTests.NewPayee(ddo), 5000, 500), false, 2024);
            // Two DDO challans, 480 paid in May and 999 paid in June; the May line below must take
            // only the first.
            new ChallanFacade().SaveChallan(NewChallan(ddo, 480, new DateTime(2024, 5, 7)));
            new ChallanFacade().SaveChallan(NewChallan(ddo, 999, new DateTime(2024, 6, 7)));

            Assert.True(form24G.SaveDeductionChallanDetails((int)Month.May, 1, office) > 0);
            Form24G line = form24G.GetForm24GDetail(0, 10, (int)Month.May, office).Single();
            // The line's form is taken from the deductions and challans, all Form 26, and is not
            // passed in.
            Assert.Equal((short)FormType.Form26, line.FormId);
            // 500 comes from the deduction and 480 from the May challan alone; the June challan's
            // 999 is left out.
            Assert.Equal(500, line.TotalDeducted);
            Assert.Equal(480, line.TotalRemitted);
            Assert.Equal(ddoDeductor, form24G.GetForm24GDDODeductionDetail(line.Form24GId).DeductorId);
        }

        // EReturnF24GFacade J1: the statement's batch header and DDO lines ------------------------------

        [Fact]
        public void The_24G_statement_lines_carry_the_DDO_figures_entered()
        {
            var form24G = new Form24GFacade();
            int office = DeductorJobsTests.NewBranch(), ddo = DeductorJobsTests.NewBranch(parentID: office);
            string officeTan = "DELO" + Unique(5) + "C", ddoTan = "DELD" + Unique(5) + "D";
            // The office gets its own deductor, whose TAN and responsible person fill the batch
            // header.
            NewDeductor(office, Quarter.Quarter2, officeTan);
            int ddoDeductor = NewDeductor(ddo, Quarter.Quarter2, ddoTan);
            // Two lines name the same DDO deductor: form 1 with 1000 deducted and 1000 remitted,
            // form 2 with 545 and 500.
            form24G.SaveDDODeductorsDetail(new Form24G { MonthId = (int)Month.July, BranchId = office, FormId = 1, DeductorId = ddoDeductor, TotalDeducted = 1000, TotalRemitted = 1000 });
            form24G.SaveDDODeductorsDetail(new Form24G { MonthId = (int)Month.July, BranchId = office, FormId = 2, DeductorId = ddoDeductor, TotalDeducted = 545, TotalRemitted = 500 });

            var ereturn = new EReturnF24GFacade();
            // The statement counts as generated only once a monthly acknowledgement exists, and
            // that is saved at the end of the test.
            Assert.False(ereturn.IsEReturnGenerated(office, (int)Month.July));
            var header = ereturn.GeteReturnBatchHeaderF24G(office, (int)Month.July, 2009);
            Assert.Equal(officeTan, header.TAN);
            Assert.Equal(Quarter.Quarter2, header.Quarter);
            Assert.Equal("Person " + officeTan, header.ResponsiblePersons.PersonName);
            // Header totals sum both lines: deducted 1000 + 545 = 1545 and remitted 1000 + 500 =
            // 1500. The 26Q total is the form-2 line's 545 alone. The distinct DDO TAN count comes
            // as the string "1" because both lines name one deductor.
            Assert.Equal(2, header.NumberOfTransactionsCount);
            Assert.Equal("1", header.CountOfDistinctDDOTAN);
            Assert.Equal(1545, header.TotalAmountOfTaxDeducted);
            Assert.Equal(1500, header.TotalAmountOfTaxRemitted);
            Assert.Equal(545, header.TotTaxDeductdOrCollectdAmtForm26Q);
            Assert.Equal(2, header.CountOfDDORecordsAdded);
            var totals = ereturn.GeteReturnTotDeductdRemitdAmtCount(office, (int)Month.July, 2009);
            Assert.Equal(1545, totals.TotaldeductedAmt);
            Assert.Equal(2, totals.TotalRemittedCount);

            // The TD fields the formatter prints are filled in here before formatting: serial
            // numbers from 1, mode "A", "24Q" for form 1 and "26Q" otherwise, and the deducted and
            // remitted amounts copied over.
            string[] lines = ereturn.GetForm24GDetail((int)Month.July, office, 2009).Select((td, i) =>
            {
                td.TDSerialNo = i + 1;
                td.RevisionMode = "A";
                td.FormType = td.FormId == 1 ? "24Q" : "26Q";
                td.TotalTdsTcsAmtDeducted = td.TotalDeducted;
                td.TotalTdsTcsAmtRemitted = td.TotalRemitted;
                return td.RegularDDOTDString();
            }).ToArray();
            Assert.Equal(2, lines.Length);
            // Lines are caret-separated; the first carries serial 1, mode A, and the DDO
            // deductor's TAN, name and address as NewDeductor set them.
            Assert.StartsWith("^TD^1^A^1^^" + ddoTan + "^Deductor " + ddoTan + "^1 Main Road^", lines[0]);
            Assert.Contains("^19^400001^1000.00^", lines[0]);
            Assert.Contains("^545.00^", lines[1]);
            Assert.Contains("^500.00^26Q^", lines[1]);
            Assert.Contains("^1545.00^", header.RegularString());
            // Stores the formatted line against the office, form 1, month and deductor; the list
            // then returns it unchanged as the form-1 line's TDData.
            Assert.Equal(1, form24G.SaveEReturnTDData(lines[0], office, 1, (int)Month.July, ddoDeductor));
            Assert.Equal(lines[0], form24G.GetForm24GDetail(0, 10, (int)Month.July, office).Single(l => l.FormId == 1).TDData);

            // An acknowledgement with today's generated date and the default RR date is enough for
            // IsEReturnGenerated to report true.
            new AcknowledgementFacadeF24G().SaveAcknowledgementDetailF24G(new AcknowledgementF24G
            {
                BranchID = office, MonthID = (int)Month.July, RRDATE = Common.DefaultDate, EReturnGeneratedDate = DateTime.Today, IsValid = true
            });
            Assert.True(ereturn.IsEReturnGenerated(office, (int)Month.July));
        }

        // Form26QAAFacade J1: time deposits and the 26QAA statement -------------------------------------

        private static QAA NewDeposit(int branch, string account, double amount) => new QAA
        {
            BRANCHID = branch, TDACCNO = account, OPENINGDATE = new DateTime(2024, 4, 15), DEPOSITEDAMOUNT = amount,
            CLOSUREDATE = new DateTime(2025, 4, 15)
        };

        [Fact]
        public void Time_deposits_are_saved_paged_edited_and_deleted()
        {
            var qaa = new Form26QAAFacade();
            int branch = DeductorJobsTests.NewBranch();
            string first = "TD" + Unique(8), second = "TD" + Unique(8);
            // Deposits of 150000 and 20000, so the 100000 threshold in the count checks below
            // keeps only the first.
            Assert.Equal(1, qaa.SaveForm26QAA(NewDeposit(branch, first, 150000)));
            Assert.Equal(1, qaa.SaveForm26QAA(NewDeposit(branch, second, 20000)));

            // The id list ends with a comma: branch 42 gives "42,".
            string ids = qaa.GetForm26QAABranchIds(CodeOf(branch));
            Assert.Equal(branch + ",", ids);
            // Empty strings and zeros leave the filters off, so both deposits come back in the
            // order they were saved. Date filters are given as dd/MM/yyyy text.
            var page = qaa.GetForm26QAADetailPaged(0, 10, ids, "", "", "", 0, 0, "", "");
            Assert.Equal(new[] { first, second }, page.Select(d => d.TDACCNO));
            // Serial numbers follow list position, 1 and 2.
            Assert.Equal(new[] { 1, 2 }, page.Select(d => d.SERIALNO));
            Assert.Equal(2, qaa.GetForm26QAADetailPagedCount(ids, "", "", "", 0, 0, "", ""));
            // 100000 in that position leaves only the 150000 deposit.
            Assert.Equal(1, qaa.GetForm26QAADetailPagedCount(ids, "", "", "", 100000, 0, "", ""));
            // A date one day after both deposits opened, passed in that position, leaves none.
            Assert.Equal(0, qaa.GetForm26QAADetailPagedCount(ids, "", "16/04/2024", "", 0, 0, "", ""));
            // A range around the closure date finds both deposits.
            Assert.Equal(2, qaa.GetForm26QAADetailPagedCount(ids, "", "", "", 0, 0, "01/04/2025", "30/04/2025"));

            QAA read = qaa.GetFrom26QAADetails(page[0].TRANID);
            Assert.Equal(new DateTime(2024, 4, 15), read.OPENINGDATE);
            Assert.Equal(150000, read.DEPOSITEDAMOUNT);
            // An edit names the old account and branch in the OLD fields so the account number
            // itself can change; the count stays 2 afterwards, so the row is updated rather than
            // added.
            read.OLDTDACCNO = first;
            read.OLDBRANCHID = branch;
            read.TDACCNO = first + "X";
            read.DEPOSITEDAMOUNT = 175000;
            Assert.Equal(1, qaa.SaveForm26QAA(read));
            Assert.Equal(175000, qaa.GetFrom26QAADetails(page[0].TRANID).DEPOSITEDAMOUNT);
            Assert.Equal(2, qaa.GetForm26QAADetailPagedCount(ids, "", "", "", 0, 0, "", ""));

            // Delete returns 1, then 0 for the same id; only the edited first deposit is left.
            Assert.Equal(1, qaa.DeleteForm26QAA(page[1].TRANID));
            Assert.Equal(0, qaa.DeleteForm26QAA(page[1].TRANID));
            Assert.Equal(first + "X", qaa.GetForm26QAADetailPaged(0, 10, ids, "", "", "", 0, 0, "", "").Single().TDACCNO);
        }

        [Fact]
        public void A_time_deposit_account_already_saved_is_a_duplicate()
        {
            var qaa = new Form26QAAFacade();
            string account = "TD" + Unique(8);
            // The count covers every branch: 0 before the account is saved and 1 after, though the
            // deposit sits on a branch this check never names.
            Assert.Equal(0, qaa.CheckDuplicateFrom26QAADetails(account));
            qaa.SaveForm26QAA(NewDeposit(DeductorJobsTests.NewBranch(), account, 50000));
            Assert.Equal(1, qaa.CheckDuplicateFrom26QAADetails(account));
        }

        [Fact]
        public void The_26QAA_statement_has_its_summary_header_and_deposit_lines()
        {
            var qaa = new Form26QAAFacade();
            // The deposit branch is a child of the head with its own "K" code; the branch search
            // below uses text beginning "Branch K".
            int head = DeductorJobsTests.NewBranch(), branch = DeductorJobsTests.NewBranch(parentID: head, code: "K" + Unique(7));
            string tan = "MUMQ" + Unique(5) + "E";
            // Only the head has a deductor, and the summary's person name and the header's TAN
            // come from it.
            NewDeductor(head, Quarter.Quarter1, tan);
            string open = "TD" + Unique(8), closed = "TD" + Unique(8), later = "TD" + Unique(8);
            // Three deposits: one at the child branch open during the quarter, one closed before
            // the quarter with amount 0, and one at the head opened after the quarter.
            qaa.SaveForm26QAA(NewDeposit(branch, open, 250000));
            QAA early = NewDeposit(branch, closed, 0);
            early.OPENINGDATE = new DateTime(2023, 1, 1);
            early.CLOSUREDATE = new DateTime(2024, 3, 1);
            qaa.SaveForm26QAA(early);
            QAA next = NewDeposit(head, later, 1000);
            next.OPENINGDATE = new DateTime(2024, 8, 1);
            qaa.SaveForm26QAA(next);

            // The summary at quarter end counts one branch and one deposit, so the closed deposit
            // and the later one are left out.
            QAA summary = qaa.Get26QAASummary("30/06/2024", head).Single();
            Assert.Equal("Person " + tan, summary.PERSONNAME);
            Assert.Equal(1, summary.BRANCH_COUNT);
            Assert.Equal(1, summary.TD_COUNT);
            Assert.StartsWith("^FH^26QAA^", qaa.Get26QAAHeader("30/06/2024", head, "2024-25", "2025-26"));
            Assert.Contains("^" + tan + "^", qaa.Get26QAAHeader("30/06/2024", head, "2024-25", "2025-26"));
            // The TD line holds record type, two serial numbers, branch code, account, opening
            // date as ddMMyyyy, amount with thousands separators and two decimals, and the closure
            // date.
            Assert.Equal("^TD^1^1^" + CodeOf(branch) + "^" + open + "^15042024^250,000.00^15042025^",
                qaa.Get26QAATDDetails("01/04/2024", "30/06/2024", head, 1).Single().TDDetails);

            Assert.Contains(qaa.GetCompanyBranchesForm26QAA(head, "Branch K", 10), s => s.Contains("\"Second\":\"" + branch + "\""));
            // Among the child branch's invalid rows are the zero-amount closed deposit and a row
            // with no account, while no row names the head.
            DataRow[] invalid = qaa.GetNotValid26QAABranch(1).Rows.Cast<DataRow>().Where(r => (int)r["BRANCHID"] == branch).ToArray();
            Assert.Contains(invalid, r => closed.Equals(r["TDACCNO"]));
            Assert.Contains(invalid, r => r["TDACCNO"] == DBNull.Value);
            Assert.DoesNotContain(qaa.GetNotValid26QAABranch(1).Rows.Cast<DataRow>(), r => (int)r["BRANCHID"] == head);
        }

        // FinalUpdateFacade J1/J2: matching the consolidated file and the final update -----------------

        /// <summary>The consolidated file of the branch's 26Q Q1 statement, loaded into the correction
        /// workspace as a caller loads it (CorrectionFacade.SaveFVUFile): one challan paying the deductees.</summary>
        private static bool LoadConsolidated(int branch, string bankChallanNo, DateTime paid, double incomeTax, double interest,
                                             params eReturnDeductee[] deductees)
        {
            string tan = "MUMF" + Unique(5) + "E", receipt = "1" + Unique(8);
            // NewStatement builds the statement with the given deductees; Single() needs it to
            // hold exactly one challan.
            eReturnBatchHeader statement = CorrectionJobsTests.NewStatement(branch, FormType.Form26, Quarter.Quarter1, tan, deductees);
            eReturnChallan challan = statement.LinkedChallans.Single();
            challan.BankChallanNumber = bankChallanNo;
            challan.ChallanPaidDate = paid;
            challan.SectionID = 5;
            challan.IncomeTax = incomeTax;
            challan.Interest = interest;
            // The total is tax plus interest, so it can equal a local challan whose income tax
            // alone makes up that total.
            challan.TotalChallanAmount = incomeTax + interest;
            // The load result is returned so the test can assert that it succeeded.
            return CorrectionJobsTests.Load(statement, receipt);
        }

        [Fact]
        public void A_loaded_consolidated_file_is_matched_to_the_local_records_and_the_final_update_copies_it()
        {
            var final = new FinalUpdateFacade();
            var deductions = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            int one = DeductionJobsTests.NewPayee(branch), two = DeductionJobsTests.NewPayee(branch);
            int dedOne = deductions.SaveDeductionDetail(DeductionJobsTests.NewDeduction(branch, one, 8000, 800), false, 2024);
            int dedTwo = deductions.SaveDeductionDetail(DeductionJobsTests.NewDeduction(branch, two, 3000, 300), false, 2024);
            var paid = new DateTime(2024, 6, 7);
            // The local challan pays 1100 = 800 + 300, the two deductions' tax, all as income tax.
            Challan local = NewChallan(branch, 1100, paid);
            int challanID = new ChallanFacade().SaveChallan(local);
            var payees = new DeducteeFacade().GetNonEmployees(branch);
            NonEmployee payeeOne = payees.Single(p => p.DeducteeID == one), payeeTwo = payees.Single(p => p.DeducteeID == two);

            // TRACES holds the challan with 50 of its 1100 as interest, another PAN for the first
            // payee, the second payee's name misspelt and 350 deducted from him instead of 300.
            string panOne = "AAAPF" + Unique(4) + "F";
            // The file splits the same 1100 as 1050 + 50, and the challan still matches because
            // only its total is compared.
            Assert.True(LoadConsolidated(branch, local.BankChallanNumber, paid, 1050, 50,
                CorrectionJobsTests.NewDeductee(branch, FormType.Form26, Quarter.Quarter1, payeeOne.DeducteeName, panOne, 800, 1),
                CorrectionJobsTests.NewDeductee(branch, FormType.Form26, Quarter.Quarter1, payeeTwo.DeducteeName + "X", payeeTwo.PAN, 350, 2)));

            // The challan is matched by its number, date and total.
            ChallanUpdate challan = final.GetChallansToUpdate(0, 10, branch, Form26, 1, false).Single();
            Assert.Equal(challanID, challan.eReturnChallan.MatchedID);
            Assert.Equal(challanID, challan.Challan.ChallanID);
            Assert.Equal(50, challan.eReturnChallan.Interest);
            Assert.False(final.IsChallanManualMatchingPending(branch, Form26, 1));
            // With true, the count is 0, in line with no manual challan matching pending.
            Assert.Equal(0, final.GetChallansToUpdateCount(branch, Form26, 1, true));
            Assert.Equal(challanID, final.GetChallansToMatch(0, 10, branch, Form26, 1, 0, 1).Single().ChallanID);
            Assert.Equal(0, final.GetChallansToMatchCount(branch, Form26, 1, 5, 2));   // taken by challan 1
            // Marks file challan 1 as online and returns 1; the re-read shows IsOnlineChallan set.
            Assert.Equal(1, final.UpdateOnlineChallanDetails(branch, (short)Form26, 1, 1, true));
            Assert.True(final.GetChallansToUpdate(0, 10, branch, Form26, 1, false).Single().eReturnChallan.IsOnlineChallan);

            // Deduction 1 is matched by its serial number and tax; deduction 2 is not, and the local
            // deductions offered for it leave out the one deduction 1 took.
            Assert.True(final.IsDedManualMatchingPending(branch, Form26, 1));
            // With true, only the unmatched deduction is listed, and its local Deduction has id 0.
            DeductionUpdate unmatched = final.GetDeductionsToUpdate(0, 10, branch, Form26, 1, true).Single();
            Assert.Equal(2, unmatched.eReturnDeductee.DeductionSerialNo);
            Assert.Equal(350, unmatched.eReturnDeductee.TaxDeducted);
            Assert.Equal(0, unmatched.Deduction.DeductionID);
            Assert.Equal(dedOne, final.GetDeductionsToUpdate(0, 10, branch, Form26, 1, false).First().Deduction.DeductionID);
            // With false, both deductions in the file are counted.
            Assert.Equal(2, final.GetDeductionsToUpdateCount(branch, Form26, 1, false));
            // For serial 2 the only candidate is dedTwo, because serial 1 has taken dedOne.
            Assert.Equal(dedTwo, final.GetDeductionsToMatch(0, 10, branch, Form26, 1, 0, 2, 0, "", "", 0, 0, Common.DefaultDate,
                Common.DefaultDate, 0, 0, Common.DefaultDate, Common.DefaultDate, 0).Single().DeductionID);
            Assert.Equal(0, final.GetDeductionsToMatchCount(branch, Form26, 1, 0, 2, 0, "", "", 0, 0, Common.DefaultDate,
                Common.DefaultDate, 900, 0, Common.DefaultDate, Common.DefaultDate, 0));

            // Payee 1 is matched by serial number and name (its PAN is to be updated); payee 2 is not.
            Assert.True(final.IsPANManualMatchingPending(branch, Form26, 1));
            Assert.Equal(2, final.GetPANUpdateCount(branch, Form26, 1));
            PANUpdate panUpdate = final.GetAllPanToUpdate(0, 10, branch, (short)Form26, 1).First();
            Assert.Equal(panOne, panUpdate.eReturnDeductee.DeducteePAN);
            Assert.Equal(payeeOne.PAN, panUpdate.Deduction.DeducteePAN);
            // Payee 2, unmatched because of the misspelt name, is the only candidate offered for
            // serial 2.
            Assert.Equal(two, final.GetNonEmployeePANRecordsToMatch(0, 10, branch, Form26, 1, 2, "", "").Single().DeducteeID);
            Assert.Equal(1, final.GetPANRecordsToMatchCount(branch, Form26, 1, 2, "", ""));

            // While anything is unmatched the final update changes nothing.
            Assert.Equal(0, final.FinalUpdate(branch, (short)Form26, 1));
            // The file's 350 is not applied; deduction 2 keeps its local 300.
            Assert.Equal(300, deductions.GetDeductionDetail(dedTwo).TaxDeducted);

            // Matched by hand, then updated: the local records take the consolidated values.
            Assert.Equal(1, final.UpdateDeduction(branch, Form26, 1, 2, dedTwo));
            Assert.Equal(1, final.UpdatePANRecord(branch, Form26, 1, 2, two));
            Assert.Equal(1, final.UpdateChallan(branch, Form26, 1, 1, challanID));
            Assert.Equal(1, final.GetManuallyMatchedDeductionDetailCount(branch, Form26, 1));
            Assert.Equal(1, final.GetManuallyMatchedChallanDetailCount(branch, Form26, 1));
            Assert.False(final.IsDedManualMatchingPending(branch, Form26, 1));
            Assert.False(final.IsPANManualMatchingPending(branch, Form26, 1));
            // With nothing pending the final update returns 1 and copies the file's values: 350
            // tax for deduction 2, 800 unchanged for deduction 1, interest 50 on the challan, and
            // panOne as payee 1's PAN.
            Assert.Equal(1, final.FinalUpdate(branch, (short)Form26, 1));
            Assert.Equal(350, deductions.GetDeductionDetail(dedTwo).TaxDeducted);
            Assert.Equal(800, deductions.GetDeductionDetail(dedOne).TaxDeducted);
            Assert.Equal(50, new ChallanFacade().GetChallanDetail(challanID).Interest);
            Assert.Equal(panOne, new DeducteeFacade().GetNonEmployees(branch).Single(p => p.DeducteeID == one).PAN);
            // After the update no PAN differences remain to count.
            Assert.Equal(0, final.GetPANUpdateCount(branch, Form26, 1));
        }
    }
}
