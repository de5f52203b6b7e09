/*
 * Drives the e-return facades end to end on a live database. Each test builds a fresh branch, then
 * saves deductors, deductions, challans and challan links through the other facades. It checks
 * what the statement readers, pre-generation checks, bulk-queue calls and the history, status and
 * data-quality facades return. The private helpers fill every field the readers need, so a test
 * changes only the value it is about: a status, a PAN, a challan number, a mode or an amount.
 * Because reads are limited to the test's own branches, Single() and exact counts are unaffected
 * by other tests' rows.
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
using Jalsano.TDS.BusinessObjects.Users;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The quarterly e-return jobs (EReturnFacade), its history (EreturnHistoryFacade), the
    /// statement status (ReturnStatusFacade) and the data-quality report (DQRFacade). Branches,
    /// deductors, deductees, deductions, challans and links are made through their own facades.
    /// The calls that take a financial year open TDS + year; 2009 is the year DB gives the base
    /// catalog, where the facades without a year save.
    /// </summary>
    [Collection("db")]
    public class EReturnJobsTests
    {
        private const int BaseYear = 2009;
        /// <summary>
        /// The enum values are cast once because most facade calls take plain ints.
        /// </summary>
        private const int Form26 = (int)FormType.Form26, Q1 = (int)Quarter.Quarter1;
        /// <summary>
        /// This is the payment and deduction date of every NewDeduction. Challans use their own
        /// later fixed date.
        /// </summary>
        private static readonly DateTime Paid = new DateTime(2024, 5, 10);
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Same scheme as in DeductorJobsTests: a random number with exactly `digits` digits.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        /// <summary>
        /// TransStatus defaults to 0. One test relies on a challan saved with 0 counting as
        /// approved.
        /// </summary>
        private static Audit NewAudit(AuditType type, int status = 0) =>
            new Audit { UserID = 1, AuditDate = DateTime.Now, AuditType = type, AuditRemarks = "test", TransStatus = status };

        /// <summary>
        /// A ten-character TAN made of "MUMR", five digits and "E".
        /// </summary>
        private static string NewTAN() => "MUMR" + Unique(5) + "E";

        /// <summary>
        /// Each amount is written twice, as the current and the Original value, with both rates at
        /// 1, so 1000 paid with 10 tax is a consistent 1 % entry. Form27 takes section 17 and every
        /// other form section 8. The quarter is always Quarter1.
        /// </summary>
        private static Deduction NewDeduction(int branch, int deductee, double payment, double tax, FormType form = FormType.Form26) => new Deduction
        {
            DeductionID = -1, BranchId = branch, RTBranchID = branch, FormType = form, Quarter = Quarter.Quarter1,
            DeducteeID = deductee, SectionID = form == FormType.Form27 ? 17 : 8, Mode = "A", PaymentMade = payment,
            OriginalPaymentMade = payment, PaymentDate = Paid, IncomeTaxRate = 1, IncomeTax = tax, OriginalIncomeTax = tax,
            TaxDeductedRate = 1, TaxDeducted = tax, OriginalTaxDeducted = tax, DeductedDate = Paid,
            CertDate = Common.DefaultDate, InvoiceDate = Common.DefaultDate, TDSRateasPer = 'A', IsOriginalEntry = 1, UTN = ""
        };

        /// <summary>
        /// Saves with false and year 2024 and returns the new DeductionID, which tests keep to
        /// match rows later.
        /// </summary>
        private static int Save(Deduction d) => new DeductionFacade().SaveDeductionDetail(d, false, 2024);

        /// <summary>
        /// Status defaults to 2 and the mode to Cash. A number of "" or a tax of 0 is how tests
        /// make a challan with no number or no amount.
        /// </summary>
        private static int SaveChallan(int branch, double tax, string challanNo = null, ModeOfPayment mode = ModeOfPayment.Cash, int status = 2) =>
            new ChallanFacade().SaveChallan(new Challan
            {
                ChallanID = -1, BranchID = branch, FormType = FormType.Form26, Quarter = Quarter.Quarter1, SectionID = 8,
                ModeOfPayment = mode, BankChallanNumber = challanNo ?? Unique(5), ChallanPaidDate = new DateTime(2024, 6, 7),
                IncomeTax = tax, TotalChallanAmount = tax, MinorHead = 200, IsNillChallan = "N",
                ChallanAudit = NewAudit(AuditType.Inserted, status)
            });

        /// <summary>
        /// Only ids are filled in: the challan by ChallanID, and each deduction by DeductionID in
        /// Quarter1 under a new link with id -1.
        /// </summary>
        internal static void Link(int branch, int challan, params int[] deductions) =>
            new ChallanDeductionLinkFacade().Link(new ChallanDeductionLink
            {
                BranchID = branch, Challan = new Challan { ChallanID = challan },
                DeductionLinks = deductions.Select(d => new DeductionLink
                {
                    DeductionLinkID = -1, Deduction = new Deduction { DeductionID = d, Quarter = Quarter.Quarter1 }
                }).ToList()
            });

        /// <summary>
        /// Saves the deductor for Quarter1 only and fails the test at once if the save returns 0 or
        /// less.
        /// </summary>
        private static void SaveDeductor(int branch, string tan) =>
            Assert.True(new DeductorFacade().SaveDeductor(DeductorJobsTests.NewDeductor(branch, tan), false, "Quarter1") > 0);

        // J1: the statement's data and its file -----------------------------------------------------

        [Fact]
        public void A_26Q_file_is_built_from_the_rows_the_caller_entered()
        {
            var er = new EReturnFacade();
            int branch = DeductorJobsTests.NewBranch();
            string tan = NewTAN();
            SaveDeductor(branch, tan);
            string pan1 = "AAACP" + Unique(4) + "Q", pan2 = "AAACP" + Unique(4) + "R";
            // One deduction of 25000 with 250 tax is linked to challan "00042" for 250. A second
            // of 8000 with 80 tax stays unlinked, and challan "00043" carries no amount.
            int linked = Save(NewDeduction(branch, DeductionJobsTests.NewPayee(branch, pan1), 25000, 250));
            int unlinked = Save(NewDeduction(branch, DeductionJobsTests.NewPayee(branch, pan2), 8000, 80));
            int challan = SaveChallan(branch, 250, "00042");
            int empty = SaveChallan(branch, 0, "00043");
            Link(branch, challan, linked);

            eReturnBatchHeader header = er.GeteReturnBatchHeader(branch, Form26, Q1, BaseYear);
            Assert.Equal(tan, header.TAN);
            // The deductor type is set by hand before the header line is built.
            header.DeductorType = "K";

            eReturnChallan ch = er.GetEReturnLinkedChallans(branch, Form26, Q1, BaseYear, false).Single();
            Assert.Equal(challan, ch.ChallanID);
            Assert.Equal(1, ch.LinkDeductionCount);
            // The zero-amount challan is the only unlinked challan, and the 8000 deduction the
            // only unlinked deductee.
            Assert.Equal(new[] { empty }, er.GetEReturnUnLinkedChallans(branch, Form26, Q1, BaseYear).Select(c => c.ChallanID));
            eReturnDeductee dd = er.GetEReturnLinkedDeductees(branch, Form26, Q1, challan, false, BaseYear, false).Single();
            Assert.Equal(linked, dd.DeductionID);
            Assert.Equal("01", dd.DeducteeCode);
            Assert.Equal(new[] { unlinked }, er.GetEReturnUnLinkedDeductees(branch, Form26, Q1, false, BaseYear, false, false).Select(d => d.DeductionID));

            // Traced totals: real challans count 1 at 250, and the unlinked 80 of tax shows as one
            // dummy challan. Deductees count 2, with tax 250+80=330 and payments 25000+8000=33000.
            EReturnChallanCount challans = er.GetChallanTotalCountAmount(branch, Form26, Q1, false);
            Assert.Equal((1, 250.0, 250.0), (challans.Count, challans.TotalAmount, challans.TotalChallanAmount));
            EReturnChallanCount dummy = er.GetDummyChallanTotalCountAmount(branch, Form26, Q1, false, false, false);
            Assert.Equal((1, 80.0), (dummy.Count, dummy.TotalAmount));
            EReturnDeducteeCount deductees = er.GetDeducteeTotalCountAmount(branch, Form26, Q1, false, 2024, false, false);
            Assert.Equal((2, 330.0, 33000.0), (deductees.DeducteeCount, deductees.TotalTaxDeducted, deductees.TotalPaymentMade));
            Assert.Equal(1, er.GetEreturnUnlinkedDeductionCount(branch, Form26, Q1, false));

            // The lines of the file, as the generator writes them.
            var fh = new eReturnFileHeader { Filetype = "NS1", UploadType = "R", FileCreatedDate = "15072024", FileNumber = 1, UploaderType = "D", TAN = header.TAN, BatchCount = 1 };
            // The header is filled as the statement needs it. ChallanCount is 1 real plus 1 dummy
            // = 2, and the amount is 250 cast to long; both reappear in the BH line as "2" and
            // "250.00".
            header.BatchNumber = 1; header.FormNumber = FormType.Form26; header.AssesmentYear = 2025; header.FinancialYear = 2024;
            header.ChallanCount = challans.Count + dummy.Count; header.TotalChallanAmount = (long)challans.TotalChallanAmount;
            // The challan and deductee records are tied to batch 1 and challan serial 1 with year
            // 2024, and the deductee's payment is copied from AmountOfPayment.
            ch.BatchNumber = 1; ch.DeducteeCount = ch.LinkDeductionCount; ch.FinancialYear = 2024;
            ch.ChallanDeducteeIncomeTaxAmount = ch.ChallanDeducteeTaxDeductedAmount = dd.TaxDeducted;
            dd.BatchNumber = 1; dd.EreturnChallanNo = 1; dd.FinancialYear = 2024; dd.PaymentMade = dd.AmountOfPayment;
            // Every record is '^'-separated and the asserts pick fields by position. Index 1 holds
            // the record type in each line.
            string[] fhLine = fh.ToString().Split('^'), bh = header.RegularString().Split('^');
            string[] cd = ch.RegularString(2024).Split('^'), de = dd.RegularString(2024).Split('^');

            Assert.Equal(new[] { "FH", tan }, new[] { fhLine[1], fhLine[7] });
            Assert.Equal(new[] { "BH", "26Q", tan, "Q1", "2", "250.00" }, new[] { bh[1], bh[4], bh[12], bh[17], bh[3], bh[46] });
            Assert.Equal(new[] { "CD", "00042", "250.00", "250.00" }, new[] { cd[1], cd[11], cd[21], cd[26] });
            Assert.Equal(new[] { "DD", "01", pan1, "250.00", "25000.00" }, new[] { de[1], de[7], de[9], de[16], de[21] });
        }

        [Fact]
        public void The_statement_takes_its_rows_and_keeps_its_Form27A()
        {
            var er = new EReturnFacade();
            int branch = DeductorJobsTests.NewBranch();
            // Two deductions of 10 and 20 tax are linked to one challan of 30.
            int first = Save(NewDeduction(branch, DeductionJobsTests.NewPayee(branch), 1000, 10));
            int second = Save(NewDeduction(branch, DeductionJobsTests.NewPayee(branch), 2000, 20));
            int challan = SaveChallan(branch, 30);
            Link(branch, challan, first, second);

            // Takes both linked deductions into one e-return and returns its ERETURNID with a
            // DEDUCTIONCOUNT of 2. Each linked deductee then shows that id.
            DataTable taken = er.UpdateDeductionEReturnIDInBulk(branch, Form26, Q1, false, BaseYear);
            int ereturn = Convert.ToInt32(taken.Rows[0]["ERETURNID"]);
            Assert.Equal(2, Convert.ToInt32(taken.Rows[0]["DEDUCTIONCOUNT"]));
            Assert.All(er.GetEReturnLinkedDeductees(branch, Form26, Q1, challan, false, BaseYear, false), d => Assert.Equal(ereturn, d.EReturnID));
            // With true the id given is a deduction, and its EReturnID is set to 0. With false the
            // id is the challan, which gets the e-return id. Both calls return 1.
            Assert.Equal(1, er.SaveEreturnID(true, 0, first, BaseYear));
            Assert.Equal(0, er.GetEReturnLinkedDeductees(branch, Form26, Q1, challan, false, BaseYear, false).Single(d => d.DeductionID == first).EReturnID);
            Assert.Equal(1, er.SaveEreturnID(false, ereturn, challan, BaseYear));

            var form = new Form27A
            {
                BranchID = branch, FormID = FormType.Form26, Quarter = Quarter.Quarter1, DeductionCount = 2, DeductionAmountPaid = 3000,
                DeductionAmount = 30, ChallanCount = 1, ChallanAmount = 30, TotalChallanAmount = 30, MediaUsed = "CD",
                NumberOfMedia = 1, PlaceFiled = "Mumbai", DateFiled = new DateTime(2024, 7, 15)
            };
            // The figures match the rows above: 2 deductions paying 1000+2000=3000 with 10+20=30
            // tax, and one challan of 30.
            Assert.Equal(1, er.SaveForm27A(form));
            Form27A read = er.GetForm27ADetail(branch, Form26, Q1);
            Assert.Equal((2, 3000.0, "Mumbai", new DateTime(2024, 7, 15)), (read.DeductionCount, read.DeductionAmountPaid, read.PlaceFiled, read.DateFiled));
            // The second save changes the place but passes Common.DefaultDate. The report below
            // keeps the first date while showing the new place, so the default date leaves the
            // stored one as it is.
            form.PlaceFiled = "Pune";
            form.DateFiled = Common.DefaultDate;
            er.SaveForm27A(form);
            DataRow report = er.GetForm27ADetaiForReports(branch, Form26, Q1).Rows.Cast<DataRow>().Single();
            Assert.Equal("Pune", report["PLACEFILED"]);
            Assert.Equal(new DateTime(2024, 7, 15), report["DATEFILED"]);
            // The report also carries the ERETURNID assigned earlier in the test.
            Assert.Equal(ereturn, Convert.ToInt32(report["ERETURNID"]));
            // Quarter2 has no Form27A, and the reader returns null rather than an empty object.
            Assert.Null(er.GetForm27ADetail(branch, Form26, (int)Quarter.Quarter2));
        }

        [Fact]
        public void The_24Q_salary_annexure_carries_section_16_chapter_VIA_and_section_10()
        {
            var er = new EReturnFacade();
            // The salary-test helper gives a branch and an employee deductee in it.
            var (branch, deductee) = SalaryJobsTests.NewEmployee();
            // Taxable income is 590000 less 150000 under Chapter VI-A, which gives 440000. The two
            // Section 10 rows add up to 10000+4000 = 14000.
            int id = new SalaryDetailsFacade().SaveSalaryDetail(new SalaryDetails
            {
                SalaryDetailID = -1, DeducteeID = deductee, BranchID = branch, GrossSalary = 650000, DeductionUnderSection16 = 50000,
                IncomeFromSalaries = 590000, GrossTotalIncome = 590000, TotalDedUnderChapter6A = 150000, TotalTaxableIncome = 440000,
                TotalTDS = 9500,
                Section16Details = new List<Section16Details> { new Section16Details { SalarySectionID = 48, Amount = 50000 } },
                Section10Details = new List<Section10Details> { new Section10Details { SalarySectionID = 39, Amount = 10000, Remarks = "HRA" }, new Section10Details { SalarySectionID = 26, Amount = 4000, Remarks = "LTA" } },
                ChapterVIADetails = new List<ChapterVIADetails> { new ChapterVIADetails { SalarySectionID = 3, GrossAmount = 160000, QualifyingAmount = 150000, DeductibleAmount = 150000 } },
                C80CDetails = new List<CVIA80C> { new CVIA80C { CVIA80CID = 1, GrossAmount = 160000, QualifyingAmount = 150000, DeductibleAmount = 150000 } }
            });
            Assert.True(id > 0);

            eReturnSalaryDetail salary = er.GetEReturnSalaryDetails(branch, BaseYear).Single();
            Assert.Equal(id, salary.SalaryDetailID);
            // The test expects the two Section 10 amounts to be reported separately and summed to
            // 14000. VIA80CCE carries the 150000 deductible.
            Assert.Equal((440000.0, 10000.0, 4000.0, 14000.0, 150000.0), (salary.TotalTaxableIncome, salary.s10HRA, salary.s10LTA, salary.s10Total, salary.VIA80CCE));
            Assert.True(salary.IsValidPAN);
            Assert.Equal("N", salary.MoreDetails.Single().HRAClaim);
            // One Section 16 row of 50000, and one Chapter VI-A row with gross 160000 and
            // deductible 150000.
            Assert.Equal(new[] { ("16(ia)", 50000.0) }, er.GetEReturnSection16A(id, BaseYear).Select(s => (s.Section16SectionName, s.DeductionAmount)));
            Assert.Equal(new[] { ("80C", 160000.0, 150000.0) }, er.GetEReturnSectionVIA(id, BaseYear).Select(s => (s.SectionVIASectionName, s.GrossAmount, s.DeductionAmount)));
            // The call returns 1, after which the salary record's ExemptedAllowances holds the
            // Section 10 total of 14000.
            Assert.Equal(1, er.UpdateS10DetailToSalaryDetail(branch, BaseYear));
            Assert.Equal(14000, new SalaryDetailsFacade().GetSalaryDetail(deductee, branch).ExemptedAllowances);
        }

        [Fact]
        public void Dummy_challans_of_a_form_are_deleted_and_the_reference_lists_read()
        {
            var er = new EReturnFacade();
            int branch = DeductorJobsTests.NewBranch();
            // A challan with no number and no amount is the one DeleteDummyRecords removes. The
            // paid challan stays as the only unlinked one.
            int dummy = SaveChallan(branch, 0, "");
            int paid = SaveChallan(branch, 500);
            er.DeleteDummyRecords(branch, Form26);
            Assert.Equal(new[] { paid }, er.GetEReturnUnLinkedChallans(branch, Form26, Q1, BaseYear).Select(c => c.ChallanID));
            Assert.Contains(er.GetDeductorType(BaseYear), t => t.CategoryCode == "K");
            Assert.Contains(er.GetTaxSections(Form26, Q1, branch, BaseYear), s => s.SectionName == "194C");
        }

        // J2: checks before generation ----------------------------------------------------------------

        [Fact]
        public void Status_checks_count_rows_awaiting_approval_and_the_audit_trail_leaves_them_out()
        {
            var er = new EReturnFacade();
            int branch = DeductorJobsTests.NewBranch();
            // One deduction saved without an audit, one marked ToBeApproved, and one challan
            // marked Rejected.
            Save(NewDeduction(branch, DeductionJobsTests.NewPayee(branch), 1000, 10));
            Deduction pending = NewDeduction(branch, DeductionJobsTests.NewPayee(branch), 2000, 20);
            pending.DeductionAudit = NewAudit(AuditType.Inserted, (int)TransactionStatus.ToBeApproved);
            Save(pending);
            SaveChallan(branch, 10, status: (int)TransactionStatus.Rejected);

            // Each invalid-status count sees exactly the one row that is not approved.
            Assert.Equal(1, er.GetInvalidStatusDeductionCount(branch, Form26, Q1));
            Assert.Equal(1, er.GetInvalidStatusChallanCount(branch, Form26, Q1));
            // The deductee count includes the pending row when the last flag is false (2) and
            // drops it when the flag is true (1).
            Assert.Equal(2, er.GetDeducteeTotalCountAmount(branch, Form26, Q1, false, 2024, false, false).DeducteeCount);
            Assert.Equal(1, er.GetDeducteeTotalCountAmount(branch, Form26, Q1, false, 2024, false, true).DeducteeCount);
        }

        [Fact]
        public void A_challan_saved_with_no_status_set_counts_as_approved_and_its_branch_is_initiated()
        {
            var er = new EReturnFacade();
            int parent = DeductorJobsTests.NewBranch();
            int branch = DeductorJobsTests.NewBranch(parentID: parent);
            // Status 0 is passed explicitly, overriding SaveChallan's default of 2.
            SaveChallan(branch, 9500, status: 0);
            // A challan with status 0 is not counted as invalid, so its branch is offered for
            // initiation under the parent.
            Assert.Equal(0, er.GetInvalidStatusChallanCount(branch, Form26, Q1));
            Assert.Equal(new[] { branch }, BranchIDs(er.GetBulkEreturnBranchesInitiate(0, 10, Form26, Q1, 0, true, true, parent)));
        }

        [Fact]
        public void Deduction_checks_find_bad_amounts_rates_certificates_and_zero_TDS()
        {
            var er = new EReturnFacade();
            int branch = DeductorJobsTests.NewBranch();
            int payee = DeductionJobsTests.NewPayee(branch);
            // A clean 1000/10 entry gives no invalid count, no unlinked zero-TDS and no rate or
            // certificate rows.
            Save(NewDeduction(branch, payee, 1000, 10));
            Assert.Equal(0, er.GetInvalidDeductionCount(branch, Form26, Q1));
            Assert.False(er.CheckUnlinkedZeroTDS(branch, Form26, Q1));
            Assert.Empty(er.GetInvalidITRateAndCertNoRecords(branch, Form26, Q1).Tables[0].Rows);

            Save(NewDeduction(branch, payee, 100, 500));                      // tax above the payment, and not 1 %
            Deduction lower = NewDeduction(branch, payee, 5000, 0);           // section 197 with no certificate
            lower.NonDeductionReason = 1; lower.TaxDeductedRate = 0;
            int lowerID = Save(lower);
            Deduction zero = NewDeduction(branch, payee, 3000, 0);            // zero TDS, no reason
            zero.TaxDeductedRate = 0;
            Save(zero);
            // Of the three new rows only the 100/500 one counts as invalid. The two zero-tax rows
            // trip the zero-TDS check, and two rows come back from the rate and certificate check.
            // The certificate check alone names the row with NonDeductionReason 1.
            Assert.Equal(1, er.GetInvalidDeductionCount(branch, Form26, Q1));
            Assert.True(er.CheckUnlinkedZeroTDS(branch, Form26, Q1));
            Assert.Equal(2, er.GetInvalidITRateAndCertNoRecords(branch, Form26, Q1).Tables[0].Rows.Count);
            Assert.Equal(lowerID, Convert.ToInt32(er.ValidateDedCertNo(branch, Form26, Q1).Tables[0].Rows.Cast<DataRow>().Single()["DEDUCTIONID"]));
        }

        [Fact]
        public void Zero_TDS_entries_under_a_GL_code_are_left_out()
        {
            var er = new EReturnFacade();
            int branch = DeductorJobsTests.NewBranch();
            Deduction gl = NewDeduction(branch, DeductionJobsTests.NewPayee(branch), 3000, 0);
            // A zero-tax deduction with a BGLCodeID set.
            gl.BGLCodeID = int.MaxValue;
            int id = Save(gl);
            Save(NewDeduction(branch, DeductionJobsTests.NewPayee(branch), 1000, 10));
            // Run before GetExcludeRecords. Afterwards the GL row is the single excluded row, and
            // the deductee count drops to the one 1000/10 row.
            er.CheckBGLCodeInZeroTDS(branch, Form26, Q1);
            Assert.Equal(id, Convert.ToInt32(er.GetExcludeRecords(branch, Form26, Q1).Tables[0].Rows.Cast<DataRow>().Single()["DEDUCTIONID"]));
            Assert.Equal(1, er.GetDeducteeTotalCountAmount(branch, Form26, Q1, false, 2024, false, false).DeducteeCount);
        }

        [Fact]
        public void Challan_checks_find_missing_numbers_wrong_modes_and_short_payments()
        {
            var er = new EReturnFacade();
            int branch = DeductorJobsTests.NewBranch();
            SaveDeductor(branch, NewTAN());
            // Balanced case: challan "00077" of 100 against a deduction of 100 tax, so all three
            // checks are false.
            int deduction = Save(NewDeduction(branch, DeductionJobsTests.NewPayee(branch), 10000, 100));
            int challan = SaveChallan(branch, 100, "00077");
            Link(branch, challan, deduction);
            Assert.False(er.CheckForChallanNumber(branch, Form26, Q1));
            Assert.False(er.CheckForModeOfPayment(branch, Form26, Q1, true));
            Assert.False(er.IsDeductionGreaterthanChallanTotal(branch, Form26, Q1));

            // A second 100 deduction is linked to a 50 TransferVoucher challan with no number. The
            // totals become 200 deducted against 150 paid.
            int other = Save(NewDeduction(branch, DeductionJobsTests.NewPayee(branch), 10000, 100));
            int voucher = SaveChallan(branch, 50, "", ModeOfPayment.TransferVoucher);   // book entry by a non-government deductor
            Link(branch, voucher, other);
            Assert.True(er.CheckForChallanNumber(branch, Form26, Q1));
            // The mode check flags the voucher only when its last argument is true.
            Assert.True(er.CheckForModeOfPayment(branch, Form26, Q1, true));
            Assert.False(er.CheckForModeOfPayment(branch, Form26, Q1, false));
            Assert.True(er.IsDeductionGreaterthanChallanTotal(branch, Form26, Q1));
        }

        [Fact]
        public void Invalid_PANs_lower_the_valid_share_and_can_be_excluded()
        {
            var er = new EReturnFacade();
            int branch = DeductorJobsTests.NewBranch();
            string tan = NewTAN();
            SaveDeductor(branch, tan);
            Deductor deductor = new DeductorFacade().GetDeductorDetail(branch, Form26, Quarter.Quarter1);
            Save(NewDeduction(branch, DeductionJobsTests.NewPayee(branch), 1000, 10));
            // The three deductions use a normal PAN, "PANNOTAVBL", and the deductor's own PAN read
            // back from the saved deductor.
            Save(NewDeduction(branch, DeductionJobsTests.NewPayee(branch, "PANNOTAVBL"), 2000, 20));
            int bankPan = Save(NewDeduction(branch, DeductionJobsTests.NewPayee(branch, deductor.PAN), 3000, 30));

            // The numbers trace as the total then the valid count: 3 rows of which 2 are valid.
            // After excluding PANNOTAVBL and passing true, the result is 2 of 2.
            Assert.Equal(new[] { 3, 2 }, er.GetValidPanPercentage(branch, (short)Form26, (short)Q1, 2024, false, false));
            // The row using the deductor's PAN is the one reported as a bank PAN.
            Assert.Equal(bankPan, Convert.ToInt32(er.GetDeducteesHavingBankPan(branch, Form26, Q1).Tables[0].Rows.Cast<DataRow>().Single()["DEDUCTIONID"]));
            // With true, PANNOTAVBL becomes the single excluded row. With false the exclusion is
            // cleared and GetExcludeRecords is empty again.
            Assert.True(er.UpdateIsExcludePAN(branch, true));
            Assert.Equal("PANNOTAVBL", er.GetExcludeRecords(branch, Form26, Q1).Tables[0].Rows.Cast<DataRow>().Single()["PAN"]);
            Assert.Equal(new[] { 2, 2 }, er.GetValidPanPercentage(branch, (short)Form26, (short)Q1, 2024, true, false));
            // With exclusion on, the unlinked reader returns the two remaining deductions.
            Assert.Equal(2, er.GetEReturnUnLinkedDeductees(branch, Form26, Q1, true, BaseYear, false, false).Count);
            Assert.True(er.UpdateIsExcludePAN(branch, false));
            Assert.Empty(er.GetExcludeRecords(branch, Form26, Q1).Tables[0].Rows);
        }

        [Fact]
        public void Remittances_tax_payable_and_error_lines_are_checked()
        {
            var er = new EReturnFacade();
            int branch = DeductorJobsTests.NewBranch();
            int payee = DeductionJobsTests.NewPayee(branch, "AAACP" + Unique(4) + "Z");
            Deduction foreign = NewDeduction(branch, payee, 9000, 900, FormType.Form27);
            // The same Form27 object is saved again with RemittanceID 3. Only the id from the
            // first save, made without a remittance, is expected back.
            int noRemittance = Save(foreign);
            foreign.RemittanceID = 3;
            Save(foreign);
            Assert.Equal(noRemittance, Convert.ToInt32(er.GetInvalidRemittanceRecords(branch).Tables[0].Rows.Cast<DataRow>().Single()["DEDUCTIONID"]));

            // There is no salary with tax payable yet. After one with TaxPayable 1200 is saved,
            // the check turns true.
            Assert.False(er.CheckTaxpayableExits(branch));
            var (_, employee) = SalaryJobsTests.NewEmployee(branch: branch);
            new SalaryDetailsFacade().SaveSalaryDetail(new SalaryDetails { SalaryDetailID = -1, DeducteeID = employee, BranchID = branch, TotalTaxableIncome = 900000, TaxPayable = 1200 });
            Assert.True(er.CheckTaxpayableExits(branch));

            int deduction = Save(NewDeduction(branch, payee, 4000, 40));
            int challan = SaveChallan(branch, 40, "00099");
            Link(branch, challan, deduction);
            // Serial numbers start at 1. Challan 1 is "00099", and deductee 1 under challan 1
            // shows its 4000.00 payment. A serial past the end, 9, gives an empty string.
            Assert.StartsWith("Challan Sr. No. 1, Challan No. 00099", er.GetDetailstoIdentifyError("CD", branch, Form26, Q1, 1, 0, "", ""));
            Assert.Contains("Amount Paid 4000.00", er.GetDetailstoIdentifyError("DD", branch, Form26, Q1, 1, 1, "", ""));
            Assert.Equal("", er.GetDetailstoIdentifyError("CD", branch, Form26, Q1, 9, 0, "", ""));
        }

        // J3: TAN-account views -------------------------------------------------------------------------

        [Fact]
        public void TAN_account_views_sum_the_statement_by_section_and_deduction()
        {
            var er = new EReturnFacade();
            int branch = DeductorJobsTests.NewBranch();
            // Deductions of 10 and 20 tax under the same section, of which only the first is
            // linked to a challan of 10.
            int first = Save(NewDeduction(branch, DeductionJobsTests.NewPayee(branch), 1000, 10));
            Save(NewDeduction(branch, DeductionJobsTests.NewPayee(branch), 2000, 20));
            int challan = SaveChallan(branch, 10, "00123");
            Link(branch, challan, first);

            DataRow section = er.GetTdsDetailforTanAccount(branch, Form26, Q1).Rows.Cast<DataRow>().Single();
            // So the section totals 10+20=30 deducted and 10 deposited, read as decimal columns.
            Assert.Equal(("194C", 30m, 10m), ((string)section["SECTIONNAME"], (decimal)section["TOTALDEDUCTED"], (decimal)section["DEPOSITED"]));
            DataTable form16A = er.GetForm16ADetailforTanAccount(branch, Form26, Q1);
            // The linked row carries its challan number and the unlinked row DBNull, in that
            // order.
            Assert.Equal(new object[] { "00123", DBNull.Value }, form16A.Rows.Cast<DataRow>().Select(r => r["BANKCHALLANNO"]).ToArray());

            // A child branch is added, and the parent's Quarter1 rows are taken into an e-return
            // before the detail reads.
            int child = DeductorJobsTests.NewBranch(parentID: branch);
            er.UpdateDeductionEReturnIDInBulk(branch, Form26, Q1, false, BaseYear);
            DataTable all = er.GeteReturnDetail(branch, -1, -1, -1, -1, -1, -1, -1, -1);
            // With every filter at -1 there are 8 rows. Setting the seventh argument to 1 leaves
            // only the parent's quarter 1; with 0 the child still has 4 rows.
            Assert.Equal(8, all.Rows.Count);
            DataRow generated = er.GeteReturnDetail(branch, -1, -1, -1, -1, -1, 1, -1, -1).Rows.Cast<DataRow>().Single();
            Assert.Equal((branch, 1), (Convert.ToInt32(generated["BRANCHID"]), Convert.ToInt32(generated["QUARTER"])));
            Assert.Equal(4, er.GeteReturnDetail(branch, -1, -1, -1, -1, -1, 0, -1, -1).Rows.Cast<DataRow>().Count(r => Convert.ToInt32(r["BRANCHID"]) == child));
        }

        // J4: bulk generation queue -----------------------------------------------------------------------

        [Fact]
        public void The_bulk_queue_lists_the_branches_with_data_and_starts_only_the_valid_ones()
        {
            var er = new EReturnFacade();
            int parent = DeductorJobsTests.NewBranch();
            // Three children: good has an approved deduction, pending has one awaiting approval,
            // and the third has none.
            int good = DeductorJobsTests.NewBranch(parentID: parent), pending = DeductorJobsTests.NewBranch(parentID: parent);
            DeductorJobsTests.NewBranch(parentID: parent);                                                  // no data: not listed
            Save(NewDeduction(good, DeductionJobsTests.NewPayee(good), 1000, 10));
            Deduction waiting = NewDeduction(pending, DeductionJobsTests.NewPayee(pending), 1000, 10);
            waiting.DeductionAudit = NewAudit(AuditType.Inserted, (int)TransactionStatus.ToBeApproved);
            Save(waiting);

            // Two branches are counted. Pages of size 1 at 0 and 1 return one each, compared after
            // sorting because their order is not asserted.
            Assert.Equal(2, er.GetBulkEreturnBranchesCount(Form26, Q1, 0, false, parent));
            int[] pages = BranchIDs(er.GetBulkEreturnBranches(0, 1, Form26, Q1, 0, false, parent))
                .Concat(BranchIDs(er.GetBulkEreturnBranches(1, 1, Form26, Q1, 0, false, parent))).ToArray();
            Assert.Equal(new[] { good, pending }.OrderBy(b => b), pages.OrderBy(b => b));
            // Passing good's id in place of 0 narrows the list to that branch.
            Assert.Equal(new[] { good }, BranchIDs(er.GetBulkEreturnBranches(0, 10, Form26, Q1, good, false, parent)));
            // With the first flag true, pending is left out because its row awaits approval. With
            // false, both branches return.
            Assert.Equal(new[] { good }, BranchIDs(er.GetBulkEreturnBranchesInitiate(0, 10, Form26, Q1, 0, true, true, parent)));
            Assert.Equal(2, er.GetBulkEreturnBranchesInitiate(0, 10, Form26, Q1, 0, false, true, parent).Rows.Count);

            // Saving process id 4711 for good takes it out of the initiate list. The same call
            // with false removes the id again.
            Assert.Equal(1, er.SaveRemoveProcessID(good, Form26, Q1, 4711, BaseYear, true));
            Assert.Equal(4711, Convert.ToInt32(er.GetProcessID(good, Form26, Q1, BaseYear).Rows[0]["PROCESSID"]));
            Assert.Empty(BranchIDs(er.GetBulkEreturnBranchesInitiate(0, 10, Form26, Q1, 0, true, true, parent)));
            Assert.Equal(1, er.SaveRemoveProcessID(good, Form26, Q1, 4711, BaseYear, false));
            Assert.Empty(er.GetProcessID(good, Form26, Q1, BaseYear).Rows);

            // The history lists good only once its rows belong to an e-return. With true it also
            // needs the acknowledgement saved below.
            Assert.Empty(er.GetBulkEreturnHistory(Form26, Q1, parent, false).Rows);
            er.UpdateDeductionEReturnIDInBulk(good, Form26, Q1, false, BaseYear);
            Assert.Equal(new[] { good }, BranchIDs(er.GetBulkEreturnHistory(Form26, Q1, parent, false)));
            Assert.Empty(er.GetBulkEreturnHistory(Form26, Q1, parent, true).Rows);
            new AcknowledgementFacade().SaveAcknowledgementDetail(new Acknowledgement
            {
                AckID = -1, BranchID = good, FormID = Form26, QuarterID = Q1, ReceiptNo = "RCPT" + Unique(6), RRNO = "O1",
                RRDate = new DateTime(2024, 7, 20), EReturnGeneratedDate = new DateTime(2024, 7, 18), IsValid = true, IsRequestActive = true
            });
            Assert.Equal(new[] { good }, BranchIDs(er.GetBulkEreturnHistory(Form26, Q1, parent, true)));
            Assert.Equal(new[] { good }, BranchIDs(er.GetBulkEreturnISREQCheck(true, parent)));
        }

        [Fact]
        public void A_process_marker_is_read_from_the_year_it_was_saved_in()
        {
            var er = new EReturnFacade();
            int branch = DeductorJobsTests.NewBranch();
            // Saved under year 2024 and read back from the same year.
            Assert.Equal(1, er.SaveRemoveProcessID(branch, Form26, Q1, 4712, 2024, true));
            Assert.Equal(4712, Convert.ToInt32(er.GetProcessID(branch, Form26, Q1, 2024).Rows.Cast<DataRow>().Single()["PROCESSID"]));
        }

        /// <summary>
        /// Reads the BRANCHID column of every row as ints, in table order.
        /// </summary>
        private static int[] BranchIDs(DataTable table) => table.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["BRANCHID"])).ToArray();

        // J5: TRACES ----------------------------------------------------------------------------------------

        [Fact]
        public void TRACES_data_comes_from_the_statement_and_its_use_is_audited()
        {
            var er = new EReturnFacade();
            int branch = DeductorJobsTests.NewBranch();
            string tan = NewTAN();
            SaveDeductor(branch, tan);
            string pan = "AAACP" + Unique(4) + "T";
            int deduction = Save(NewDeduction(branch, DeductionJobsTests.NewPayee(branch, pan), 7000, 70));
            int challan = SaveChallan(branch, 70, "00555");
            Link(branch, challan, deduction);

            // The result has three tables: index 1 holds the challans and index 2 the deductees.
            DataSet trace = er.GetTraceValidationData(branch, (short)Form26, (short)Q1);
            Assert.Equal(3, trace.Tables.Count);
            Assert.Equal("00555", trace.Tables[1].Rows[0]["BANKCHALLANNO"]);
            Assert.Equal(pan, trace.Tables[2].Rows.Cast<DataRow>().Single()["PAN"]);
            // The parameter string starts with the TAN and '|', and the direct-login string ends
            // with '|' and the TAN.
            Assert.StartsWith(tan + "|", er.GetTRACESRequiredParameters(branch, Q1));
            Assert.EndsWith("|" + tan, er.GetTRACESDataForDirectLogin(branch, ""));

            Assert.True(er.UpdateTokenNo("123456789012345", branch, Form26, Q1));
            // The token is read from the previous year's database, named from the catalog's "20..";
            // the test catalog (TDS) has none, so the caller's own catch answers empty.
            Assert.Equal("", er.GetTokenNo(branch, Form26, (int)Quarter.Quarter2));

            // After SaveTracesAuditInfo, TracesDataAudit(1, branch) is expected to return 1.
            er.SaveTracesAuditInfo(branch, "auditor", "branch " + branch);
            Assert.Equal(1, er.TracesDataAudit(1, branch));
        }

        // EreturnHistoryFacade, ReturnStatusFacade, DQRFacade ------------------------------------------------

        [Fact]
        public void The_history_finds_the_users_branches_and_the_quarters_TAN()
        {
            var history = new EreturnHistoryFacade();
            int branch = DeductorJobsTests.NewBranch();
            string tan = NewTAN();
            SaveDeductor(branch, tan);
            string name = "eh" + Unique(7);
            // The new user is tied to this branch, and the autocomplete finds the branch by its
            // code.
            int user = new UserFacade().SaveUserDetail(new User { UserName = name, Password = "pw-" + name, IsActive = true, UserBranchID = branch }, false, true);

            CompanyBranch own = new CompanyFacade().GetCompanyBranch(branch);
            Assert.Single(history.GetCompanyBranchesForAutoCompleteEreturnHistory(user, own.Code, 10));
            Assert.Empty(history.GetCompanyBranchesForAutoCompleteEreturnHistory(user, "no such branch", 10));
            // Only Quarter1 has a deductor, so Quarter3 gives "".
            Assert.Equal(tan, history.GetDeductorTanForQuarter(branch, Q1));
            Assert.Equal("", history.GetDeductorTanForQuarter(branch, (int)Quarter.Quarter3));
            // No acknowledgement exists yet, so there are no history rows.
            Assert.Empty(history.GetEreturnHistory(branch, Form26, Q1).Rows);

            var acks = new AcknowledgementFacade();
            int ack = acks.SaveAcknowledgementDetail(new Acknowledgement
            {
                AckID = -1, BranchID = branch, FormID = Form26, QuarterID = Q1, ReceiptNo = "RCPT" + Unique(6), RRNO = "ORG" + Unique(6),
                RRDate = new DateTime(2024, 7, 20), EReturnGeneratedDate = new DateTime(2024, 7, 18), IsRequestActive = true
            });
            // A revision row under the acknowledgement feeds the correction history, read back as
            // REVNUM.
            acks.SaveRevAcknowledgementDetail(new AcknowledgementDetails { RevAckID = -1, AckID = ack, RevRRNO = "REV1", RevRRDate = new DateTime(2024, 9, 1) });
            Assert.Equal(ack, Convert.ToInt32(history.GetEreturnHistory(branch, Form26, Q1).Rows.Cast<DataRow>().Single()["ACKID"]));
            Assert.Equal("REV1", history.GetCorrEreturnHistory(branch, Form26, Q1).Rows.Cast<DataRow>().Single()["REVNUM"]);
            Assert.Empty(history.GetEreturnHistory(branch, Form26, (int)Quarter.Quarter2).Rows);
            // No queue id is stored for this acknowledgement, so "" comes back.
            Assert.Equal("", history.GetQueueId(ack));

            // Request-active receipts: listed for the bulk queue until reset, one or all in reach.
            Assert.Equal(new[] { branch }, BranchIDs(new EReturnFacade().GetBulkEreturnISREQCheck(false, branch)));
            Assert.Empty(new EReturnFacade().GetBulkEreturnISREQCheck(true, branch).Rows);
            // Resetting clears the flag. Re-saving the same AckID with IsRequestActive true sets
            // it again.
            Assert.True(history.ResetIsReqActive(ack));
            Assert.Empty(new EReturnFacade().GetBulkEreturnISREQCheck(false, branch).Rows);
            acks.SaveAcknowledgementDetail(new Acknowledgement
            {
                AckID = ack, BranchID = branch, FormID = Form26, QuarterID = Q1, ReceiptNo = "R2", RRNO = "O2",
                RRDate = new DateTime(2024, 7, 20), EReturnGeneratedDate = new DateTime(2024, 7, 18), IsRequestActive = true
            });
            // A reset on an unrelated new branch leaves this branch listed. A reset on this branch
            // clears it.
            Assert.True(history.ResetAllIsReqActive(DeductorJobsTests.NewBranch(), 0, 1));
            Assert.Single(new EReturnFacade().GetBulkEreturnISREQCheck(false, branch).Rows);
            Assert.True(history.ResetAllIsReqActive(branch, 0, 0));
            Assert.Empty(new EReturnFacade().GetBulkEreturnISREQCheck(false, branch).Rows);
        }

        [Fact]
        public void The_statement_status_is_saved_per_year_and_PANs_are_looked_up()
        {
            var status = new ReturnStatusFacade();
            int branch = DeductorJobsTests.NewBranch();
            // Saving the same branch, form, quarter and year twice returns the same id and keeps
            // the second save's values.
            int id = status.SaveQSSData(branch, Form26, Q1, "2024-25", "QSS first", "PRN1", new DateTime(2024, 8, 1));
            Assert.True(id > 0);
            Assert.Equal(id, status.SaveQSSData(branch, Form26, Q1, "2024-25", "QSS second", "PRN2", new DateTime(2024, 8, 2)));
            QSSData read = status.GetQSSData(branch, Form26, Q1, "2024-25");
            Assert.Equal(("PRN2", "QSS second", new DateTime(2024, 8, 2)), (read.PRN, read.QSSRecord, read.LastReceivedDate));
            // Another year has no row, so the result is null.
            Assert.Null(status.GetQSSData(branch, Form26, Q1, "2023-24"));

            string pan1 = "AAACP" + Unique(4) + "A", pan2 = "AAACP" + Unique(4) + "B";
            DeductionJobsTests.NewPayee(branch, pan1); DeductionJobsTests.NewPayee(branch, pan2); DeductionJobsTests.NewPayee(branch);
            // Of three payees, two PANs are asked for as a comma-separated list. Only those two
            // come back, in the sorted order the assert compares.
            Assert.Equal(new[] { pan1, pan2 }.OrderBy(p => p), status.GetDeducteeDetail(branch, pan1 + "," + pan2).Select(n => n.PAN));
        }

        [Fact]
        public void The_data_quality_report_lists_what_needs_a_look()
        {
            var dqr = new DQRFacade();
            int branch = DeductorJobsTests.NewBranch();
            int company = DeductionJobsTests.NewPayee(branch, "AAACP" + Unique(4) + "D", 1);
            DeductionJobsTests.NewPayee(branch, "AAAPP" + Unique(4) + "D", 1);                 // a person coded as a company
            // The deductions are 1000/10 and 5000/0 for the first payee, then 2000/20 for
            // PANNOTAVBL.
            Save(NewDeduction(branch, company, 1000, 10));
            Save(NewDeduction(branch, company, 5000, 0));
            Save(NewDeduction(branch, DeductionJobsTests.NewPayee(branch, "PANNOTAVBL", 2), 2000, 20));
            int challan = SaveChallan(branch, 30, "00321");

            // Only the zero-tax deduction is listed here, while GetTransRecords returns all three.
            Assert.Equal(new[] { 0.0 }, dqr.GetDQRDeductions(branch, (short)Form26, (short)Q1).Select(d => d.TaxDeducted));
            Assert.Equal(3, dqr.GetTransRecords(branch, (short)Form26, (short)Q1).Count);
            Assert.Equal("00321", dqr.GetChallansForDQR(branch, (short)Form26, (short)Q1).Single().BankChallanNumber);
            Assert.Equal(new[] { "PANNOTAVBL" }, dqr.GetPANpercRecords(branch, (short)Form26, (short)Q1).Select(d => d.DeducteePAN));
            // The payee commented above is the single code mismatch.
            Assert.Single(dqr.GetDeducteeCodeMisMatch(branch));

            var (_, employee) = SalaryJobsTests.NewEmployee(branch: branch);
            // A Form24 deduction with no salary record puts the employee on the no-salary list
            // until a salary record is saved.
            Save(NewDeduction(branch, employee, 50000, 500, FormType.Form24));
            Assert.Single(dqr.GetNoSalaryEmployees(branch));
            new SalaryDetailsFacade().SaveSalaryDetail(new SalaryDetails { SalaryDetailID = -1, DeducteeID = employee, BranchID = branch, TotalTaxableIncome = 800000, NetTaxPayable = 2000 });
            Assert.Empty(dqr.GetNoSalaryEmployees(branch));
            // The Q4 salary row gives back the saved taxable income of 800000.
            DataRow q4 = dqr.GetQ4SalaryDetails(branch).Rows.Cast<DataRow>().Single();
            Assert.Equal(800000.0, Convert.ToDouble(q4["TotalTaxableIncome"]));
        }
    }
}
