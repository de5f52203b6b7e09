/*
 * Integration tests that drive the admin facades against a live database and check what each job
 * saved, refused or removed. Each test builds its own branch, payees, deductions, challans, BGL
 * codes or salaries through small builder helpers, calls one facade job, then reads the records
 * back through the same or another facade. Codes, references and some branch ids come from Unique,
 * so data from earlier runs on the same database rarely matches. Several tests also reuse builders
 * from the deductor, deductee, salary and e-return test classes. The xUnit collection attribute
 * runs these tests one at a time with that collection, which matters where a test compares a
 * global count before and after a change.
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
    /// The admin jobs (bulk delete, TRACES defaults, data transfer, e-mail queue, PDF signing data,
    /// TDS rates, branch input and audit pages) through their facades, against the services
    /// .ci/services starts.
    /// </summary>
    [Collection("db")]
    public class AdminJobsTests
    {
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Returns a random number with exactly the given digit count, as text. Random.Next
        /// excludes its upper bound, so Unique(5) draws from 10^4 = 10000 up to 99999. Ids are made
        /// by parsing the text back to int, and 10^9 still fits an int.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        /// <summary>
        /// Every audit made here is by user 1, dated now, with fixed remarks. Only the type varies,
        /// and the audit tests at the end read that type back or filter on it.
        /// </summary>
        private static Audit NewAudit(AuditType type) =>
            new Audit { UserID = 1, AuditDate = DateTime.Now, AuditType = type, AuditRemarks = "test" };

        /// <summary>
        /// Saves a non-employee payee built by the deductee tests and returns its database id.
        /// </summary>
        private static int NewNonEmployee(int branchID, string reference)
        {
            var facade = new DeducteeFacade();
            var payee = DeducteeJobsTests.NewNonEmployee(branchID, reference);
            // The save's result carries 1 in DeducteeID rather than the new id, so the id is
            // looked up instead.
            Assert.Equal(1, facade.SaveNonEmployeeDetail(payee, false, false, false, false, false).DeducteeID);
            // Single throws if the reference appears twice in the branch, which is why every
            // caller passes a fresh "N" + Unique(7) reference.
            return facade.GetNonEmployees(branchID).Single(n => n.ReferenceNumber == reference).DeducteeID;
        }

        /// <summary>A Form 26, quarter 1 deduction saved without audit (so approved); returns its id.</summary>
        private static int NewDeduction(int branchID, int deducteeID, double payment, int bglCodeID = 0, int reportPaymentID = 0,
                                        FormType form = FormType.Form26, int sectionID = 8, byte originalEntry = 0, double? tax = null)
        {
            // -1 is the id given to every new record in these helpers. When no tax is passed, both
            // the income tax and the tax deducted are 1% of the payment, matching the rates of 1.
            // For example, 1000 gives 10.
            var deduction = new Deduction
            {
                DeductionID = -1, BranchId = branchID, FormType = form, Quarter = Quarter.Quarter1, DeducteeID = deducteeID,
                SectionID = sectionID, PaymentMade = payment, PaymentDate = new DateTime(2024, 5, 10), IncomeTaxRate = 1,
                IncomeTax = tax ?? payment / 100, TaxDeductedRate = 1, TaxDeducted = tax ?? payment / 100,
                DeductedDate = new DateTime(2024, 5, 10), BGLCodeID = bglCodeID, ReportPaymentID = reportPaymentID,
                IsOriginalEntry = originalEntry
            };
            // The false flag is the "without audit" of the summary above; 2024 is the year the
            // save is made for.
            int id = new DeductionFacade().SaveDeductionDetail(deduction, false, 2024);
            Assert.True(id > 0);
            return id;
        }

        /// <summary>
        /// Saves a Form 26, quarter 1, section 8 cash challan and returns its id. The income tax
        /// and the total are both the given amount, and the bank challan number is a fresh
        /// five-digit value. Unlike NewDeduction, this save carries an Inserted audit, which the
        /// last test counts.
        /// </summary>
        private static int NewChallan(int branchID, double amount, int bankID = 0)
        {
            var challan = new Challan
            {
                ChallanID = -1, BranchID = branchID, FormType = FormType.Form26, Quarter = Quarter.Quarter1, SectionID = 8,
                ModeOfPayment = ModeOfPayment.Cash, BankChallanNumber = Unique(5), BankID = bankID,
                ChallanPaidDate = new DateTime(2024, 6, 7), IncomeTax = amount, TotalChallanAmount = amount, MinorHead = 200,
                IsNillChallan = "N", ChallanAudit = NewAudit(AuditType.Inserted)
            };
            // A positive id means the challan was saved; the same check follows every builder
            // here.
            int id = new ChallanFacade().SaveChallan(challan);
            Assert.True(id > 0);
            return id;
        }

        /// <summary>
        /// Returns the facade's result directly. That is the new id for a fresh code and 0 when the
        /// code is already held, as the duplicate test shows, so callers check it themselves.
        /// </summary>
        private static int NewBGLCode(string code, int sectionID = 8, double threshold = 30000) =>
            new TDSRateFacade().SaveTDSRateDetail(new TDSRate
            {
                BGLCodeID = -1, BGLCode = code, Description = "GL " + code, SectionID = sectionID,
                ThresholdLimit = threshold, Category1 = 2, Category2 = 1
            });

        // EmailQueueFacade J1 ----------------------------------------------------------------------

        [Fact]
        public void Queued_certificate_links_stay_queued_until_a_status_is_saved()
        {
            // The branch here is a random eight-digit number, not a created branch. Queue rows are
            // only grouped by it, which keeps this test's rows apart from any others in the global
            // queue.
            var queue = new EmailQueueFacade();
            int branch = int.Parse(Unique(8));
            // Two links are queued for the same branch and the same pair of values 2 and 1. The
            // status query below counts by that same triple.
            queue.SaveURLsToQueue(branch, 2, 1, "AAACP1234G", @"http:\\host\a.pdf", "");
            queue.SaveURLsToQueue(branch, 2, 1, "AAACP5678G", "http://host/b.pdf", "http://sms/b");
            // Both queued rows are counted as pending until a status is saved on them.
            Assert.Equal(2, queue.GetEmailQueueStatus(branch, 2, 1));

            // GetEmailQueue returns the whole queue, so the result is filtered down to this
            // branch. The order checked next is the order in which the rows were queued.
            List<EmailQueue> mine = queue.GetEmailQueue().Where(q => q.BranchID == branch).ToList();
            Assert.Equal(new[] { "AAACP1234G", "AAACP5678G" }, mine.Select(q => q.DeducteePAN));
            Assert.Equal("http://sms/b", mine[1].SMSURL);

            // Saving any status against a record id takes that row out of the pending count and
            // out of the queue listing. The second row stays.
            queue.SaveEmailStatus("Sent", mine[0].RecordID);
            Assert.Equal(1, queue.GetEmailQueueStatus(branch, 2, 1));
            Assert.Equal(new[] { mine[1].RecordID }, queue.GetEmailQueue().Where(q => q.BranchID == branch).Select(q => q.RecordID));
        }

        // DefaultFacade J1 -------------------------------------------------------------------------

        private static Defaults NewDefaults(int branchID, string receipt, double interest) => new Defaults
        {
            BranchID = branchID, TAN = "MUMU" + Unique(5) + "E", DeductorName = "Deductor", DeductorCategory = "K", ReceiptNo = receipt,
            Quarter = "1", FormNo = "2", ShortDeductionCount = 1, ShortPaymentCount = 1, LatePaymentCount = 1, InterestAmount = interest,
            CorrReciptDetails = new List<CorrectionReceiptDetails> { new CorrectionReceiptDetails { Sno = 1, ReceiptNo = receipt, ReceiptDate = new DateTime(2024, 7, 31) } },
            ShortDedutionDetails = new List<ShortDeductionDetail> { new ShortDeductionDetail { SerialNo = 1, PAN = "AAACP1234G", Name = "Payee", SectionCode = "94C", AmountPaid = 50000, ShortDeductionAmount = 500, DepositDate = new DateTime(2024, 6, 7), PaymentDate = new DateTime(2024, 5, 10), DeductionDate = new DateTime(2024, 5, 10) } },
            ShortPaymentDetails = new List<ShortPaymentDetail> { new ShortPaymentDetail { SerialNo = 1, Section = "94C", ChallanAmount = 1000, ShortPaymentAmount = 200, ChallanDate = new DateTime(2024, 6, 7) } },
            LatePaymentDetails = new List<LatePaymentDetail> { new LatePaymentDetail { SerialNo = 1, DeducteePAN = "AAACP1234G", MonthofDefault = 2, LatePaymentIntersetA = 30, PaymentDate = new DateTime(2024, 5, 10), DeductionDate = new DateTime(2024, 5, 10), DepositDate = new DateTime(2024, 8, 1), DueDate = new DateTime(2024, 6, 7) } }
        };

        /// <summary>
        /// Three saves share one branch and receipt. The second save replaces the first in place,
        /// and the third is rejected part way. The load then must show the second save's interest
        /// of 150 and a single row in each table, not duplicates.
        /// </summary>
        [Fact]
        public void Traces_defaults_are_saved_into_the_statement_and_saved_again_in_place()
        {
            var defaults = new DefaultFacade();
            int branch = int.Parse(Unique(8));
            string receipt = "R" + Unique(8);
            Assert.True(defaults.SaveCorrectionDefalut(NewDefaults(branch, receipt, 130)));
            Assert.True(defaults.SaveCorrectionDefalut(NewDefaults(branch, receipt, 150)));
            // A save that fails part way (a late payment with no due date) leaves the saved default as it was.
            Defaults broken = NewDefaults(branch, receipt, 170);
            // An unset DueDate on the late-payment row makes the whole save throw. The assertions
            // below check that nothing from this third save, such as its interest of 170, replaced
            // the second one.
            broken.LatePaymentDetails[0].DueDate = default(DateTime);
            Assert.ThrowsAny<Exception>(() => defaults.SaveCorrectionDefalut(broken));

            // The load for form 2, quarter 1 returns five tables in a fixed order. They are the
            // header, the correction receipts, the short deductions, the short payments and the
            // late payments, matching the four detail lists NewDefaults fills after the header
            // values.
            DataSet loaded = defaults.LoadDefaults(branch, 2, 1);
            Assert.Equal(5, loaded.Tables.Count);
            DataRow header = loaded.Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(receipt, header["RECEIPTNO"]);
            // Money columns come back as decimal, hence the m suffix. The interest saved as
            // InterestAmount is read from the header's AMOUNT column.
            Assert.Equal(150m, header["AMOUNT"]);
            Assert.Equal(receipt, loaded.Tables[1].Rows.Cast<DataRow>().Single()["PRNNO"]);
            Assert.Equal(500m, loaded.Tables[2].Rows.Cast<DataRow>().Single()["SHORTDEDUCTIONAMOUNT"]);
            Assert.Equal(200m, loaded.Tables[3].Rows.Cast<DataRow>().Single()["SHORTPAYMENTAMT"]);
            Assert.Equal(2, loaded.Tables[4].Rows.Cast<DataRow>().Single()["MONTHSOFDEFAULT"]);
            // Quarter 2 was never saved for this branch, so its header table is empty rather than
            // missing.
            Assert.Equal(0, defaults.LoadDefaults(branch, 2, 2).Tables[0].Rows.Count);
        }

        // TDSRateFacade J1 -------------------------------------------------------------------------

        [Fact]
        public void Tds_rates_are_saved_listed_and_deleted_per_BGL_code()
        {
            var rates = new TDSRateFacade();
            string code = "B" + Unique(8);
            // A BGL code on section 16. The lookups below resolve that section to 194J, and the
            // code appears under Form 26 but not under Form 27.
            int id = NewBGLCode(code, 16);
            Assert.True(id > 0);

            TDSRate read = rates.GetTDSRateDetail(id);
            Assert.Equal(code, read.BGLCode);
            Assert.Equal(30000, read.ThresholdLimit);
            // A code no deduction refers to yet is reported as not used. The next test shows the
            // flag turning on.
            Assert.False(read.IsUsed);
            Assert.Equal("194J", rates.GetSectionName(id).SectionName);
            Assert.Equal(16, rates.GetSectionNameCBI(id).SectionId);
            Assert.Contains(rates.GetBGLCodeCBI((int)FormType.Form26), b => b.BGLCodeID == id);
            Assert.DoesNotContain(rates.GetBGLCodeCBI((int)FormType.Form27), b => b.BGLCodeID == id);
            Assert.Contains(rates.GetTaxSectionUsed(), s => s.SectionID == 16 && s.SectionName == "194J");

            // The total count equals the number of codes GetBGLCodeCBI lists with no form given.
            // Asking for a page from 0 of exactly that size therefore returns every rate, and the
            // new code must be among them.
            int count = rates.GetTDSRateCount();
            Assert.Equal(count, rates.GetBGLCodeCBI().Count);
            DataTable all = rates.GetTDSRate(0, count);
            Assert.Contains(all.Rows.Cast<DataRow>(), r => (string)r["BGLCODE"] == code);

            read.Category1 = 5;
            // Saving a record that already has an id updates it in place and returns the same id,
            // not a new one.
            Assert.Equal(id, rates.SaveTDSRateDetail(read));
            Assert.Equal(5, rates.GetTDSRateDetail(id).Category1);
            // An unused code is deleted with a result of 1, and the total count drops by exactly
            // one. This relies on no other test adding codes meanwhile, which the collection
            // attribute ensures within this class.
            Assert.Equal(1, rates.DeleteBGLCode(id));
            Assert.Equal(count - 1, rates.GetTDSRateCount());
        }

        [Fact]
        public void A_BGL_code_already_held_is_not_saved_again_and_a_used_one_is_not_deleted()
        {
            var rates = new TDSRateFacade();
            string code = "B" + Unique(8);
            int id = NewBGLCode(code);
            // The same code saved again, even on another section, is refused with 0 rather than an
            // id.
            Assert.Equal(0, NewBGLCode(code, 16));

            int branch = DeductorJobsTests.NewBranch();
            int payee = NewNonEmployee(branch, "N" + Unique(7));
            // A deduction tagged with the BGL code turns on IsUsed for it. From then on,
            // DeleteBGLCode returns 0 and the code stays readable, unchanged.
            NewDeduction(branch, payee, 1000, id);
            Assert.True(rates.GetTDSRateDetail(id).IsUsed);
            Assert.Equal(0, rates.DeleteBGLCode(id));
            Assert.Equal(code, rates.GetTDSRateDetail(id).BGLCode);
            // GetBGLCode takes a payee id and lists the codes that payee's deductions use.
            Assert.Contains(rates.GetBGLCode(payee), b => b.BGLCodeID == id);
        }

        // TDSRateFacade J2 -------------------------------------------------------------------------

        [Fact]
        public void Branch_input_payments_are_paged_and_detailed_with_their_related_deductions()
        {
            var rates = new TDSRateFacade();
            string code = "B" + Unique(8);
            // Section 8 with a threshold of 30000. The earlier payment of 25000 below the
            // threshold plus the reported 10000 makes 35000, which crosses it.
            int bgl = NewBGLCode(code, 8, 30000);
            int branch = DeductorJobsTests.NewBranch();
            int payee = NewNonEmployee(branch, "N" + Unique(7));
            int earlier = NewDeduction(branch, payee, 25000, bgl);

            // A branch input payment is a report payment, kept apart from the deductions.
            // ReportPaymentID -1 saves it as new.
            var report = new Deduction { BranchId = branch, DeducteeID = payee, BGLCodeID = bgl, PaymentMade = 10000, BillNo = "BILL1", ReportPaymentID = -1 };
            Assert.True(new DeductionFacade().SaveReportPaymentDetails(report) > 0);

            // The count takes the BGL code text as a filter and finds the one report payment. With
            // 20000 in the seventh argument instead of -1, the 10000 payment drops out.
            Assert.Equal(1, rates.GetBranchInputDetailsCount(branch, 0, "", "", "", "", -1, -1, code, Common.DefaultDate));
            Assert.Equal(0, rates.GetBranchInputDetailsCount(branch, 0, "", "", "", "", 20000, -1, code, Common.DefaultDate));
            // An empty code with the form id given instead also finds only this payment. Its
            // section name comes from the BGL code's section 8, which is 194C.
            TDSRate row = rates.GetBranchInputDetailsPaged(0, 10, branch, (int)FormType.Form26, "", "", "", "", -1, -1, "", Common.DefaultDate).Single();
            Assert.Equal(10000, row.PaymentAmount);
            Assert.Equal("194C", row.SectionName);

            // The detail splits the payee's amount so far, 25000 from the earlier deduction, from
            // the current payment of 10000. Since 25000 + 10000 = 35000 exceeds 30000, the
            // threshold is marked as crossed.
            TDSRate detail = rates.GetBranchInputDetail(row.ID);
            Assert.Equal(payee, detail.DeducteeID);
            Assert.Equal(25000, detail.PaymentAmount);
            Assert.Equal(10000, detail.CurrentPaymentMade);
            Assert.True(detail.IsThresholdCrossed);
            Assert.Equal(2, detail.ITRate);

            // Taxed 200 on 10000 at a rate of 1: the rate as per the tax paid is 2.
            int made = NewDeduction(branch, payee, 10000, bgl, row.ID, tax: 200);
            // The update is run for the value 1 and only has to touch at least one row, since
            // other data may also qualify.
            Assert.True(rates.UpdateTaxRateAsPerTaxPaid(1) >= 1);
            // Related deductions are the payee's other deductions on the section. They leave out
            // the one tied to this report payment, so only the earlier deduction is found.
            Assert.Equal(1, rates.GetRelatedDeductionsCount(branch, (int)FormType.Form26, payee, 8, row.ID));
            Assert.Equal(earlier, rates.GetRelatedDeductions(branch, (int)FormType.Form26, payee, 8, row.ID).Rows[0]["DEDUCTIONID"]);
            // Table 1 of the payment detail holds the deduction tied to this report payment, which
            // is the reverse of the related list above.
            Assert.Equal(made, rates.GetSelectPaymentDetail(row.ID, 2024, 1).Tables[1].Rows.Cast<DataRow>().Single()["DEDUCTIONID"]);

            // The payment advice for the deduction shows the BGL code text as its description. It
            // recomputes the rate as 200 / 10000 = 2%, and it pays out 10000 - 200 = 9800.
            Deduction advice = rates.GetDeductionDetailForReport(branch, (int)FormType.Form26, 1, made.ToString(), true).Single();
            Assert.Equal(code, advice.Description);
            Assert.Equal(2, advice.TaxDeductedRate);
            Assert.Equal(9800, advice.TotalAmount);
            // The register sums the branch's payments per code over the first quarter. The two
            // deductions with this code give 25000 + 10000 = 35000.
            DataRow register = rates.GetBGLCodeRegister(branch, new DateTime(2024, 4, 1), new DateTime(2024, 6, 30)).Rows.Cast<DataRow>().Single();
            Assert.Equal(35000m, register["PAYMENTMADE"]);
        }

        // BulkDeleteFacade J1 ----------------------------------------------------------------------

        [Fact]
        public void Employees_are_bulk_deleted_one_by_one_or_branch_wide()
        {
            var bulk = new BulkDeleteFacade();
            var deductees = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            int first = SalaryJobsTests.NewEmployee(branch: branch).Deductee;
            int second = SalaryJobsTests.NewEmployee(branch: branch).Deductee;
            // The first employee gets a Form 24, section 2 deduction. The single delete below
            // still removes that employee, unlike the non-employee case in the next test.
            NewDeduction(branch, first, 40000, form: FormType.Form24, sectionID: 2);

            // A list of ids deletes just those employees, and the branch flag is false.
            Assert.True(bulk.EmployeeMasterBulkDelete(new List<int> { first }, branch, false, false, "", NewAudit(AuditType.Deleted)));
            Assert.Equal(new[] { second }, deductees.GetEmployeesDetail(branch).Select(e => e.DeducteeID));
            // With the branch flag true, the empty list and null audit are ignored and every
            // remaining employee in the branch goes.
            Assert.True(bulk.EmployeeMasterBulkDelete(new List<int>(), branch, true, false, "", null));
            Assert.Empty(deductees.GetEmployeesDetail(branch));
        }

        [Fact]
        public void Non_employees_with_approved_deductions_are_not_bulk_deleted()
        {
            var bulk = new BulkDeleteFacade();
            var deductees = new DeducteeFacade();
            int branch = DeductorJobsTests.NewBranch();
            int payee = NewNonEmployee(branch, "N" + Unique(7));
            // NewDeduction saves without audit, so this deduction is already approved. That
            // approval is what blocks the delete below.
            int deduction = NewDeduction(branch, payee, 1000);

            // -2 is the refusal: the payee has an approved deduction and stays in the branch.
            Assert.Equal(-2, bulk.NonEmployeeMasterBulkDelete(new List<int> { payee }, branch, false, false, "", NewAudit(AuditType.Deleted)));
            Assert.Single(deductees.GetNonEmployees(branch));

            // Without the approval check, a locked quarter still keeps the payees with deductions in it.
            int other = NewNonEmployee(branch, "N" + Unique(7));
            // A branch-wide call with an empty list returns 0 and removes only the payee with no
            // deductions.
            Assert.Equal(0, bulk.NonEmployeeMasterBulkDelete(new List<int>(), branch, true, true, "1", null));
            Assert.Equal(new[] { payee }, deductees.GetNonEmployees(branch).Select(n => n.DeducteeID));

            // The same call as the first one, but with a null audit, returns 0. It deletes the
            // payee together with its deduction.
            Assert.Equal(0, bulk.NonEmployeeMasterBulkDelete(new List<int> { payee }, branch, false, false, "", null));
            Assert.Empty(deductees.GetNonEmployees(branch));
            Assert.Null(new DeductionFacade().GetDeductionDetail(deduction));
        }

        [Fact]
        public void Deductions_are_bulk_deleted_and_their_status_updated()
        {
            var bulk = new BulkDeleteFacade();
            var deductions = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            int payee = NewNonEmployee(branch, "N" + Unique(7));
            // Only the first deduction is an original entry, which decides how the maker and
            // checker deletes below treat it. The second is an ordinary entry.
            int first = NewDeduction(branch, payee, 1000, originalEntry: 1);
            int second = NewDeduction(branch, payee, 2000);

            // The second deduction is marked ToBeDeleted by a status update. The branch-wide
            // delete below then removes it outright.
            Assert.True(bulk.UpdateDeductionStatus(new Audit { UserID = 1, AuditDate = DateTime.Now, AuditType = AuditType.Updated, TransStatus = (int)TransactionStatus.ToBeDeleted, AuditRemarks = "test" }, new List<int> { second }));
            // A maker's delete of an original entry (first) only marks it for a checker, one by one
            // and branch-wide; a checker's deletes it.
            Assert.True(bulk.DeductionBulkDelete(new List<int> { first }, branch, (int)FormType.Form26, 1, false, false, NewAudit(AuditType.Deleted), 0));
            Assert.NotNull(deductions.GetDeductionDetail(first));
            // A null list with the branch flag true covers every deduction of the form and quarter
            // in the branch.
            Assert.True(bulk.DeductionBulkDelete(null, branch, (int)FormType.Form26, 1, true, false, NewAudit(AuditType.Deleted), 0));
            Assert.NotNull(deductions.GetDeductionDetail(first));
            Assert.Null(deductions.GetDeductionDetail(second));

            // The sixth argument set to true makes this the checker's call, which removes the
            // original entry.
            Assert.True(bulk.DeductionBulkDelete(new List<int> { first }, branch, (int)FormType.Form26, 1, false, true, NewAudit(AuditType.Deleted), 0));
            Assert.Null(deductions.GetDeductionDetail(first));
        }

        [Fact]
        public void A_challan_that_pays_a_deduction_is_not_bulk_deleted()
        {
            var bulk = new BulkDeleteFacade();
            var challans = new ChallanFacade();
            int branch = DeductorJobsTests.NewBranch();
            int payee = NewNonEmployee(branch, "N" + Unique(7));
            // Two challans of 10 and 20. Only the first is linked to a deduction, using the
            // e-return tests' link helper.
            int linked = NewChallan(branch, 10);
            int free = NewChallan(branch, 20);
            EReturnJobsTests.Link(branch, linked, NewDeduction(branch, payee, 1000));

            // One linked challan makes the whole branch-wide delete return -2, so the free challan
            // survives it too, as the next lookup shows.
            Assert.Equal(-2, bulk.ChallanBulkDelete(null, branch, (int)FormType.Form26, 1, true, NewAudit(AuditType.Deleted), 0));
            // Naming the linked challan on its own is refused with the same -2.
            Assert.Equal(-2, bulk.ChallanBulkDelete(new List<int> { linked }, branch, (int)FormType.Form26, 1, false, null, 0));
            // This lookup is for the form, quarter and section 8, with a last argument of 2. It
            // returns the free challan here, while a last argument of 1 returns the linked one.
            Assert.Equal(free, challans.GetChallanDetail(branch, (int)FormType.Form26, 1, 8, 2).ChallanID);

            // Deleting the free challan alone succeeds with a result of 1. The linked challan is
            // still returned afterwards.
            Assert.Equal(1, bulk.ChallanBulkDelete(new List<int> { free }, branch, (int)FormType.Form26, 1, false, NewAudit(AuditType.Deleted), 0));
            Assert.Null(challans.GetChallanDetail(branch, (int)FormType.Form26, 1, 8, 2));
            Assert.Equal(linked, challans.GetChallanDetail(branch, (int)FormType.Form26, 1, 8, 1).ChallanID);
        }

        /// <summary>An annual salary with a section 16, a section 10 and an 80C row; returns its id.</summary>
        private static int NewSalary(int branchID, int deducteeID)
        {
            // The summary's 80C row is a Chapter VI-A row. The C80C and relief lists are given as
            // empty lists rather than left unset. Gross 650000 with a section 16 deduction of
            // 50000 and TDS of 9500 are the values the certificate test reads back.
            int id = new SalaryDetailsFacade().SaveSalaryDetail(new SalaryDetails
            {
                SalaryDetailID = -1, DeducteeID = deducteeID, BranchID = branchID, BasicSalary = 600000, GrossSalary = 650000,
                DeductionUnderSection16 = 50000, TotalTDS = 9500,
                Section16Details = new List<Section16Details> { new Section16Details { SalarySectionID = 48, Amount = 50000 } },
                Section10Details = new List<Section10Details> { new Section10Details { SalarySectionID = 39, Amount = 10000, Remarks = "HRA" } },
                ChapterVIADetails = new List<ChapterVIADetails> { new ChapterVIADetails { SalarySectionID = 3, GrossAmount = 160000, QualifyingAmount = 150000, DeductibleAmount = 150000 } },
                C80CDetails = new List<CVIA80C>(), ReliefUS89Details = new List<ReliefUS89Details>()
            });
            Assert.True(id > 0);
            return id;
        }

        [Fact]
        public void Salary_details_are_bulk_deleted_per_employee_or_branch_wide()
        {
            var bulk = new BulkDeleteFacade();
            var salaries = new SalaryDetailsFacade();
            int branch = DeductorJobsTests.NewBranch();
            int first = SalaryJobsTests.NewEmployee(branch: branch).Deductee;
            int second = SalaryJobsTests.NewEmployee(branch: branch).Deductee;
            NewSalary(branch, first);
            NewSalary(branch, second);

            // A list of deductee ids removes only those employees' salary rows; the second
            // employee's salary is kept.
            Assert.True(bulk.SalaryBulkDelete(new List<int> { first }, branch, false));
            Assert.Null(salaries.GetSalaryDetail(first, branch));
            Assert.NotNull(salaries.GetSalaryDetail(second, branch));
            // With the branch flag true, the list may be null and every salary row in the branch
            // is removed.
            Assert.True(bulk.SalaryBulkDelete(null, branch, true));
            Assert.Null(salaries.GetSalaryDetail(second, branch));
        }

        [Fact]
        public void Unused_banks_and_the_branch_deductors_are_bulk_deleted()
        {
            var bulk = new BulkDeleteFacade();
            var banks = new BankFacade();
            // Bank names and codes carry fresh numbers, so each run adds two distinct banks.
            int unused = banks.SaveBankDetail(new Bank { BankName = "Unused " + Unique(6), BranchName = "Fort", BankCode = Unique(7) });
            int used = banks.SaveBankDetail(new Bank { BankName = "Used " + Unique(6), BranchName = "Fort", BankCode = Unique(7) });
            int branch = DeductorJobsTests.NewBranch();
            // A challan that names the second bank makes it a used bank.
            NewChallan(branch, 10, used);

            // The bank delete takes no branch or ids. It removes banks no challan refers to and
            // leaves the used one.
            Assert.True(bulk.BankBulkDelete());
            Assert.Null(banks.GetBankDetail(unused));
            Assert.NotNull(banks.GetBankDetail(used));

            var deductors = new DeductorFacade();
            // A deductor is saved for the branch, with the flag true, for Quarter1, before the
            // branch-wide deductor delete.
            Assert.True(deductors.SaveDeductor(DeductorJobsTests.NewDeductor(branch, "MUMU" + Unique(5) + "E"), true, "Quarter1") > 0);
            Assert.True(bulk.DeductorBulkDelete(branch));
            // After the delete the detail query still returns a single row for the branch, but its
            // DeductorID is 0.
            Assert.Equal(0, deductors.GetDeductorsDetail(branch, 1).Single().DeductorID);
        }

        [Fact]
        public void Bulk_delete_is_blocked_once_a_statement_is_filed()
        {
            var bulk = new BulkDeleteFacade();
            int branch = DeductorJobsTests.NewBranch();
            // A new branch has nothing filed, so neither the per-quarter block nor the branch-wide
            // block is on.
            Assert.False(bulk.BulkDeleteBlock(branch, (int)FormType.Form26, 1));
            Assert.False(bulk.BulkDeleteAutoBlock(branch));

            // Filed: the acknowledgement of the Form 26 quarter 1 statement, with its receipt number.
            Assert.True(new AcknowledgementFacade().SaveAcknowledgementDetail(new Acknowledgement
            {
                BranchID = branch, FormID = (int)FormType.Form26, QuarterID = 1, RRNO = "O" + Unique(9), ReceiptNo = "R" + Unique(8),
                RRDate = new DateTime(2024, 7, 20), EReturnGeneratedDate = new DateTime(2024, 7, 15), IsValid = true
            }) > 0);
            // An acknowledgement blocks bulk delete only for its own form and quarter. Quarter 2
            // stays open, while the branch-wide check reports the block.
            Assert.True(bulk.BulkDeleteBlock(branch, (int)FormType.Form26, 1));
            Assert.False(bulk.BulkDeleteBlock(branch, (int)FormType.Form26, 2));
            Assert.True(bulk.BulkDeleteAutoBlock(branch));
        }

        // DataTransferFacade J1 --------------------------------------------------------------------

        [Fact]
        public void Branch_masters_are_carried_into_the_next_year_database()
        {
            // The same branch code is used in two yearly catalogs, so the 2024 branch has a
            // matching branch in the 2025 database to import into.
            string code = "T" + Unique(7);
            string reference = "E" + Unique(7);
            var transfer = new DataTransferFacade();
            int target = 0;
            // InCatalog runs the action against the named catalog. The target branch id is
            // captured out of the lambda for the checks made after the import.
            DbFixture.InCatalog("TDS2025", () => target = DeductorJobsTests.NewBranch(code: code));
            DbFixture.InCatalog("TDS2024", () =>
            {
                int source = DeductorJobsTests.NewBranch(code: code);
                SalaryJobsTests.NewEmployee(branch: source, reference: reference);
                NewNonEmployee(source, "N" + Unique(7));

                // The year given selects the catalog to check. 2025 was just used above, while
                // 2041 is taken as a year with no database.
                Assert.True(transfer.IsDataBaseExists(2025));
                Assert.False(transfer.IsDataBaseExists(2041));
                // The source branch exists in 2025 through its shared code. A branch made with a
                // fresh code does not.
                Assert.True(transfer.IsBranchExists(source, 2025));
                Assert.False(transfer.IsBranchExists(DeductorJobsTests.NewBranch(), 2025));
                // The source holds one employee and one non-employee. With the flags true and
                // false the count is 1, and with both true it is 2.
                Assert.Equal(1, transfer.GetRecordCount(source, true, false));
                Assert.Equal(2, transfer.GetRecordCount(source, true, true));
                Assert.True(transfer.IsRecordExists(source, false, true));

                // The import uses the same flags that counted only the employee. Running it twice
                // still leaves exactly one employee in the target, as the Single below requires.
                Assert.True(transfer.ImportData(source, 2025, true, false));
                Assert.True(transfer.ImportData(source, 2025, true, false));
            });
            DbFixture.InCatalog("TDS2025", () =>
            {
                Assert.Equal(reference, new DeducteeFacade().GetEmployeesDetail(target).Single().ReferenceNumber);
                // No non-employee was carried into the target by that import.
                Assert.Equal(0, transfer.GetRecordCount(target, false, true));
            });
        }

        // PDFSigningFacade J1 ----------------------------------------------------------------------

        [Fact]
        public void Certificate_data_is_read_for_the_branch_deductors_deductions_and_employees()
        {
            var pdf = new PDFSigningFacade();
            int branch = DeductorJobsTests.NewBranch();
            string tan = "MUMU" + Unique(5) + "E";
            Assert.True(new DeductorFacade().SaveDeductor(DeductorJobsTests.NewDeductor(branch, tan), true, "Quarter1") > 0);
            int payee = NewNonEmployee(branch, "N" + Unique(7));
            int deduction = NewDeduction(branch, payee, 1000);
            int challan = NewChallan(branch, 10);
            // The challan is linked to the non-employee's deduction, so the Form 16A row can
            // report its challan id.
            EReturnJobsTests.Link(branch, challan, deduction);
            // A random COMID identifies the employee in the salary and PDF queries that take a
            // COMID as text.
            int comID = int.Parse(Unique(7));
            int employee = SalaryJobsTests.NewEmployee(comID, branch).Deductee;
            NewDeduction(branch, employee, 40000, form: FormType.Form24, sectionID: 2);

            Assert.Equal(tan, pdf.GetPdfDeductors(branch).Single().TAN);
            // With default dates and zero or empty filters, the query returns every Form 26,
            // quarter 1 deduction of the branch, which here is just the one.
            PDFDeduction row = pdf.GetForm16APdfDeduction(branch, (int)FormType.Form26, 1, Common.DefaultDate, Common.DefaultDate, 0, "", 0, "").Single();
            Assert.Equal(deduction, row.DeductionID);
            Assert.Equal(challan, row.ChallanID);
            Assert.Equal("194C", row.SectionName);
            // A section filter of 16 excludes the section 8 deduction, leaving nothing.
            Assert.Empty(pdf.GetForm16APdfDeduction(branch, (int)FormType.Form26, 1, Common.DefaultDate, Common.DefaultDate, 16, "", 0, ""));
            Assert.Empty(pdf.GetPdfAcknowlegementDetails(branch, (short)FormType.Form26));
            Assert.Equal(employee, pdf.GetForm16PdfDeduction(branch, 2024, employee.ToString()).Single().DeducteeID);

            Assert.Equal(comID, pdf.GetAllPDFEmployeeDetails(branch, comID.ToString()).Single().COMID);
            Assert.Equal(40000, pdf.GetAllPDFDeductions(comID.ToString()).Single().PaymentMade);
            // The employee's Form 24 deduction has no challan linked to it, so the challan list
            // for the COMID is empty.
            Assert.Empty(pdf.GetAllPDFChallans(comID.ToString()));

            // The salary, the tax computation's months, heads, 80C items and perquisites.
            NewSalary(branch, employee);
            // The certificate salary carries the Section 16, Section 10 and Chapter VI-A rows
            // saved by NewSalary, as well as the COMID of the employee.
            SalaryDetails salary = pdf.GetForm16PdfSalaryDetail(branch).Single();
            Assert.Equal(comID, salary.COMID);
            Assert.Equal(650000, salary.GrossSalary);
            Assert.Equal(50000, salary.Section16Details.Single(d => d.SalarySectionID == 48).Amount);
            Assert.Equal(10000, salary.Section10Details.Single(d => d.SalarySectionID == 39).Amount);
            Assert.Equal(150000, salary.ChapterVIADetails.Single().QualifyingAmount);
            Assert.Equal(salary.SalaryDetailID, pdf.GetAllPDFSalaryDetails(branch, comID.ToString()).Single().SalaryDetailID);

            var tax = new TaxComputationFacade();
            string head = "Head " + Unique(7);
            Assert.True(tax.SaveSalaryHeads(new SalaryHeads { SalaryHeadID = -1, SalaryHead = head, IsEarning = true, IncludeinTax = true, IsEditable = true }));
            int headID = tax.GetSalaryHeads(0, 5, head, -1, 0, 0).Single().SalaryHeadID;
            // The same head of 30000 is saved for 4 and 5. The PDF query sums them into one row:
            // 30000 + 30000 = 60000.
            Assert.True(tax.SaveSalaryDetails(new List<Allowance> { new Allowance { SalaryHeadID = headID, GrossAmount1 = 30000, NetAmt = 30000 } }, comID, 4, branch, false, 2024));
            Assert.True(tax.SaveSalaryDetails(new List<Allowance> { new Allowance { SalaryHeadID = headID, GrossAmount1 = 30000, NetAmt = 30000 } }, comID, 5, branch, false, 2024));
            Allowance paid = pdf.GetPDFSalaryHeads(comID.ToString()).Single();
            Assert.Equal(head, paid.SalaryHead);
            Assert.Equal(60000, paid.NetAmt);
            // The head was saved with no section 10 setting, and nothing comes back from the
            // section 10 head query.
            Assert.Empty(pdf.GetPDFIncludeUS10Heads(comID.ToString(), branch));

            // 80C item id 1 reads back with the description Life Insurance Premium.
            Assert.True(tax.SaveCVIA80(new CVIA80C { CVIA80CID = 1, GrossAmount = 10000, QualifyingAmount = 10000 }, -1, comID, 2024));
            CVIA80C item = pdf.Get80CPDFDetails(branch, comID.ToString()).Single();
            Assert.Equal("Life Insurance Premium", item.CVIA80CDESC);
            Assert.Equal(10000, item.GrossAmount);

            // Perquisite 3 is saved with a gross of 3000 and 1000 exempt, so 3000 - 1000 = 2000 is
            // taxable.
            Assert.True(tax.SaveTaxablePrequiste(new List<TaxablePerquisite> { new TaxablePerquisite { PerkID = 3, GrossAmount = 3000, ExemptAmount = 1000, TaxableAmount = 2000 } }, comID, 4, branch, 2024));
            Assert.Equal(2000, pdf.GetPDFTaxablePerquisites(comID.ToString()).Single().TaxableAmount);
            // The perquisites query without a COMID lists every employee's perquisites, so it is
            // narrowed to this test's COMID.
            Assert.Equal(3, pdf.GetPDFTaxablePerquisitesData().Single(p => p.COMID == comID).PerkID);
        }

        [Fact]
        public void The_certificate_shows_the_deductible_80CCD2_amount()
        {
            // NewEmployee returns a branch and deductee pair, which is deconstructed here.
            var (branch, employee) = SalaryJobsTests.NewEmployee();
            // A section 21 row on the Chapter VI-A list with gross and qualifying amounts of 90000
            // and a deductible amount of 60000.
            Assert.True(new SalaryDetailsFacade().SaveSalaryDetail(new SalaryDetails
            {
                SalaryDetailID = -1, DeducteeID = employee, BranchID = branch, BasicSalary = 600000, GrossSalary = 600000,
                Section16Details = new List<Section16Details>(), Section10Details = new List<Section10Details>(),
                ChapterVIADetails = new List<ChapterVIADetails> { new ChapterVIADetails { SalarySectionID = 21, GrossAmount = 90000, QualifyingAmount = 90000, DeductibleAmount = 60000 } },
                C80CDetails = new List<CVIA80C>(), ReliefUS89Details = new List<ReliefUS89Details>()
            }) > 0);
            // The certificate reports the deductible 60000, not the 90000 gross or qualifying
            // amount.
            Assert.Equal(60000, new PDFSigningFacade().GetForm16PdfSalaryDetail(branch).Single().ChapterVIADetails.Single().DeductibleAmount);
        }

        // AuditFacade -----------------------------------------------------------------------------

        [Fact]
        public void A_new_banks_insert_audit_is_found_by_its_BSR_code()
        {
            string code = Unique(7);
            // Passing BankAudit on the save records an Inserted audit for the new bank. The bank
            // code is the BSR code searched on below.
            Assert.True(new BankFacade().SaveBankDetail(new Bank { BankName = "Audited " + code, BranchName = "Fort", BankCode = code, BankAudit = NewAudit(AuditType.Inserted) }) > 0);
            Assert.Equal(AuditType.Inserted, new AuditFacade().GetBankAuditPaged(0, 10, 0, "", "", "", code).Single().AuditType);
        }

        [Fact]
        public void A_deleted_users_audit_is_found_by_the_users_name()
        {
            string name = "gone" + Unique(6);
            var users = new UserFacade();
            // The user is saved and then deleted, so the audit search by name has a deletion to
            // find.
            int id = users.SaveUserDetail(new User { UserName = name, Password = "pw", IsActive = true, UserBranchID = 1 }, false, true);
            Audit audit = NewAudit(AuditType.Deleted);
            // The audit is pointed at the user's id so the deletion is recorded against that
            // record.
            audit.RecordID = id;
            Assert.Equal(1, users.DeleteUserDetail(id, audit));
            Assert.Equal(1, new AuditFacade().GetUserAuditPagedCount(0, "", "", name, ""));
            // Leaving the last filter empty or setting it to "3" both find the one audit.
            Assert.Equal(1, new AuditFacade().GetUserAuditPagedCount(0, "", "", name, "3"));
        }

        [Fact]
        public void A_deleted_challans_audits_are_found_by_its_number_section_and_branch()
        {
            int branch = DeductorJobsTests.NewBranch();
            int id = NewChallan(branch, 10);
            var challans = new ChallanFacade();
            // The bank challan number is read back from the saved challan, since NewChallan
            // generates it without returning it.
            string number = challans.GetChallanDetail(id).BankChallanNumber;
            Audit audit = NewAudit(AuditType.Deleted);
            audit.RecordID = id;
            Assert.True(challans.DeleteChallan(branch, (int)FormType.Form26, (int)Quarter.Quarter1, id, audit));
            var audits = new AuditFacade();
            DateTime none = Common.DefaultDate;
            // Each count is 2: the Inserted audit NewChallan saves and the Deleted audit from this
            // delete. Filtering by the number, by section 8 or by nothing gives the same count, as
            // the new branch holds no other challan.
            Assert.Equal(2, audits.GetChallanPagedCount(branch, "", "", 0, 0, 0, 0, none, none, 0, number));
            Assert.Equal(2, audits.GetChallanPagedCount(branch, "", "", 0, 0, 0, 0, none, none, 8, ""));
            Assert.Equal(2, audits.GetChallanPagedCount(branch, "", "", 0, 0, 0, 0, none, none, 0, ""));
        }
    }
}
