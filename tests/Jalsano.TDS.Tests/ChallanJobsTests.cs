/*
 * Tests that run the challan workflows against a real database: saving and reading challans,
 * linking deductions to them, auto-linking, locking deductions for bulk challans, the null-challan
 * payment run with its RT01 and TTUM output, reading across year databases and the OLTAS status
 * list. Each test makes a fresh branch through DeductorJobsTests.NewBranch and payees through
 * DeductionJobsTests.NewPayee, so the shared "db" collection's data is kept apart by branch id.
 * Assertions over company-wide lists filter on that branch or use Contains. The helpers build Form
 * 26, first-quarter challans and deductions of section id 8 by default. Tests that need a year
 * database run inside DbFixture.InCatalog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// Challans, their links to deductions and the OLTAS status list, through ChallanFacade,
    /// ChallanDeductionLinkFacade and OLTASChallanFacade.
    /// </summary>
    [Collection("db")]
    public class ChallanJobsTests
    {
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Random.Next excludes its upper bound, so Unique(5) draws from 10000 to 99999 and always
        /// has exactly the requested number of digits; it is used for bank challan numbers, TAN
        /// digits and receipt numbers.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        /// <summary>
        /// Every audit is stamped as user 1 at the current time; only the audit type changes
        /// between inserts, updates and deletes.
        /// </summary>
        private static Audit NewAudit(AuditType type) =>
            new Audit { UserID = 1, AuditDate = DateTime.Now, AuditType = type, AuditRemarks = "test" };

        /// <summary>A Form 26, first-quarter deduction of section 194C through DeductionFacade; returns its id.</summary>
        private static int SaveDeduction(int branchID, int deducteeID, double tax, DateTime paid, int sectionID = 8)
        {
            // DeductionID -1 asks the facade for a new row. With both rates set to 1, PaymentMade
            // is the tax times 100 (tax 400 gives a payment of 40000), and IncomeTax equals
            // TaxDeducted, so challan totals can be checked against the tax alone.
            var deduction = new Deduction
            {
                DeductionID = -1, BranchId = branchID, FormType = FormType.Form26, Quarter = Quarter.Quarter1,
                DeducteeID = deducteeID, SectionID = sectionID, PaymentMade = tax * 100, PaymentDate = paid,
                DeductedDate = paid, IncomeTax = tax, TaxDeducted = tax, IncomeTaxRate = 1, TaxDeductedRate = 1,
                Mode = "A", UTN = "", TDSRateasPer = 'A'
            };
            // The facade returns the new deduction id, and callers check that it is positive
            // before using it.
            return new DeductionFacade().SaveDeductionDetail(deduction, false, 2024);
        }

        /// <summary>
        /// Builds a new link (id -1) that carries only the deduction id and Q1. Passing -1 as the
        /// deduction id, together with a PartPaymentID, is how the linking test asks for a new part
        /// of a part payment.
        /// </summary>
        private static DeductionLink LinkOf(int deductionID) =>
            new DeductionLink { DeductionLinkID = -1, Deduction = new Deduction { DeductionID = deductionID, Quarter = Quarter.Quarter1 } };

        /// <summary>
        /// Builds a new challan (id -1) whose IncomeTax and TotalChallanAmount are equal, with
        /// minor head 200 and a random five-digit bank challan number; the section defaults to id
        /// 8, which reads back as 194C.
        /// </summary>
        private static Challan NewChallan(int branchID, double incomeTax, DateTime paid, int sectionID = 8) => new Challan
        {
            ChallanID = -1, BranchID = branchID, FormType = FormType.Form26, Quarter = Quarter.Quarter1,
            SectionID = sectionID, ModeOfPayment = ModeOfPayment.Cash, BankChallanNumber = Unique(5),
            ChallanPaidDate = paid, IncomeTax = incomeTax, TotalChallanAmount = incomeTax, MinorHead = 200,
            IsNillChallan = "N", ChallanAudit = NewAudit(AuditType.Inserted)
        };

        // ChallanFacade J1: maintain challans -------------------------------------------------------

        [Fact]
        public void Challans_are_saved_numbered_and_read_back()
        {
            var challans = new ChallanFacade();
            int branch = DeductorJobsTests.NewBranch();
            // In a fresh branch, the first save gets serial number 1, and later saves get larger
            // ids.
            int first = challans.SaveChallan(NewChallan(branch, 1000, new DateTime(2024, 5, 7)));
            Challan paidLater = NewChallan(branch, 250, new DateTime(2024, 6, 7));
            // Only the second challan sets LastChallanPaidDate, so the read-back shows that it is
            // stored apart from ChallanPaidDate.
            paidLater.LastChallanPaidDate = new DateTime(2024, 6, 1);
            int second = challans.SaveChallan(paidLater);
            Assert.True(first > 0 && second > first);

            Challan read = challans.GetChallanDetail(second);
            Assert.Equal(branch, read.BranchID);
            // Serial numbers run per branch, form and quarter in save order, so the second challan
            // of the new branch is number 2.
            Assert.Equal(2, read.ChallanSerialNo);
            Assert.Equal(250, read.TotalChallanAmount);
            Assert.Equal("194C", read.SectionName);
            Assert.Equal(new DateTime(2024, 6, 7), read.ChallanPaidDate);
            Assert.Equal(new DateTime(2024, 6, 1), read.LastChallanPaidDate);

            // The lookup by branch, form, quarter, section and serial number finds serial 1, which
            // is the first challan saved.
            Challan bySerial = challans.GetChallanDetail(branch, (int)FormType.Form26, (int)Quarter.Quarter1, 8, 1);
            Assert.Equal(first, bySerial.ChallanID);

            // Saving the read object again, with its own id and an Updated audit, changes the
            // existing row and returns the same id; it does not insert a copy.
            read.ChallanAudit = NewAudit(AuditType.Updated);
            read.IncomeTax = read.TotalChallanAmount = 300;
            Assert.Equal(second, challans.SaveChallan(read));
            Assert.Equal(300, challans.GetChallanDetail(second).TotalChallanAmount);
            // Only two challans exist, so serial 3 is not found and the lookup returns null.
            Assert.Null(challans.GetChallanDetail(branch, (int)FormType.Form26, (int)Quarter.Quarter1, 8, 3));

            // The maker-checker status is saved on its own; a challan that is not there is not saved.
            Assert.False(challans.CheckChallanStatus(second));
            // A bare challan carries only the id and the audit; passed with true as the second
            // argument, it changes the status that CheckChallanStatus reads from false to true.
            var approved = new Challan { ChallanID = second, ChallanAudit = NewAudit(AuditType.Updated) };
            approved.ChallanAudit.TransStatus = (int)TransactionStatus.Approved;
            Assert.Equal(second, challans.SaveChallan(approved, true));
            Assert.True(challans.CheckChallanStatus(second));
            Challan missing = NewChallan(branch, 1, new DateTime(2024, 6, 7));
            // No row has the id int.MaxValue, so the save reports -1 instead of inserting a new
            // challan.
            missing.ChallanID = int.MaxValue;
            Assert.Equal(-1, challans.SaveChallan(missing));
        }
        [Fact]
        public void A_challan_is_saved_with_its_deductions_linked_and_the_links_are_listed()
        {
            int branch = DeductorJobsTests.NewBranch();
            int deductee = DeductionJobsTests.NewPayee(branch);
            // The deductions of 400 and 100 add up to the 500 of the challan saved with them
            // below.
            int first = SaveDeduction(branch, deductee, 400, new DateTime(2024, 5, 2));
            int second = SaveDeduction(branch, deductee, 100, new DateTime(2024, 5, 3));
            Assert.True(first > 0 && second > 0);

            // A link to deduction -1 saves a new part of the part payment named.
            int partPayment = new DeductionFacade().GetDeductionsForBulkDelete(0, 10, branch, (int)FormType.Form26, (int)Quarter.Quarter1, 0, false, 0)
                .Single(d => d.DeductionID == second).PartPaymentID;
            DeductionLink newPart = LinkOf(-1);
            newPart.Deduction.PartPaymentID = partPayment;
            // The challan inside the link still has id -1, so this single SaveChallan overload
            // saves the challan and all three links together and returns a bool.
            var link = new ChallanDeductionLink
            {
                BranchID = branch, Challan = NewChallan(branch, 500, new DateTime(2024, 6, 7)),
                DeductionLinks = new List<DeductionLink> { LinkOf(first), LinkOf(second), newPart }
            };
            Assert.True(new ChallanFacade().SaveChallan(link));

            var links = new ChallanDeductionLinkFacade();
            // The branch was created in this test, so exactly one challan comes back.
            Challan challan = new ChallanFacade().GetChallansBasedOnBranchFormID(branch, (int)FormType.Form26).Single();
            Assert.Equal(500, new ChallanFacade().GetChallanDetail(challan.ChallanID).TotalDedAmount);
            // An empty last argument counts every link of the challan: the two deductions plus the
            // new part.
            Assert.Equal(3, links.GetDedsCount(branch, (int)FormType.Form26, challan.ChallanID, ""));
            List<Deduction> deds = links.GetDeds(0, 10, branch, (int)FormType.Form26, challan.ChallanID, "Payee");
            // The two deductions come back first, in id order, and the new part comes last;
            // ChallanSrNo numbers the linked rows from 1.
            Assert.Equal(new[] { first, second }, deds.Take(2).Select(d => d.DeductionID));
            Assert.True(deds[2].HasPartPaymentDetail);
            Assert.Equal(1, deds[0].ChallanSrNo);
            // The totals row counts three linked deductions whose tax adds up to 500.
            Deduction totals = links.GetDeductionDetailBasedOnChallanID((int)FormType.Form26, challan.ChallanID, "");
            Assert.Equal(3, totals.Count);
            Assert.Equal(500, totals.TaxDeducted);
            Assert.Equal(3, links.GetChallanDeductionLinkDetail(challan.ChallanID, branch).DeductionLinks.Count);

            // Unlinking by link id removes one row, so the count falls from 3 to 2.
            Assert.True(links.UnLink(deds[0].DedChallanLinkID));
            Assert.Equal(2, links.GetDedsCount(branch, (int)FormType.Form26, challan.ChallanID, ""));
            // Unlinking by deduction id removes the new part, which leaves only the second
            // deduction linked.
            Assert.True(links.UnLinkOnDeductionID(new List<int> { deds[2].DeductionID }, true));
            Assert.Equal(new[] { second }, links.GetDeds(0, 10, branch, (int)FormType.Form26, challan.ChallanID, "").Select(d => d.DeductionID));
            // Unlinking by challan id drops everything that is left. The repeat returns false
            // because no link remains to remove.
            Assert.True(links.UnLinkOnChallanID(challan.ChallanID));
            Assert.Equal(0, links.GetDedsCount(branch, (int)FormType.Form26, challan.ChallanID, ""));
            Assert.False(links.UnLinkOnChallanID(challan.ChallanID));
        }

        [Fact]
        public void A_challan_with_linked_deductions_is_not_deleted_until_it_is_unlinked()
        {
            var challans = new ChallanFacade();
            int branch = DeductorJobsTests.NewBranch();
            int deduction = SaveDeduction(branch, DeductionJobsTests.NewPayee(branch), 100, new DateTime(2024, 5, 2));
            int id = challans.SaveChallan(NewChallan(branch, 100, new DateTime(2024, 6, 7)));
            var links = new ChallanDeductionLinkFacade();
            // The challan already exists, so the link carries only its id.
            links.Link(new ChallanDeductionLink { BranchID = branch, Challan = new Challan { ChallanID = id }, DeductionLinks = new List<DeductionLink> { LinkOf(deduction) } });

            int form = (int)FormType.Form26, quarter = (int)Quarter.Quarter1;
            // The delete is refused while a deduction is linked to the challan.
            Assert.False(challans.DeleteChallan(branch, form, quarter, id, NewAudit(AuditType.Deleted)));
            // This removes the links of the whole branch, form and quarter, not just those of this
            // challan.
            Assert.True(links.UnLink(branch, form, quarter, false));
            // The challan belongs to Q1, so a delete that names Q2 fails even though the id is
            // right; branch, form, quarter and id must all match.
            Assert.False(challans.DeleteChallan(branch, form, (int)Quarter.Quarter2, id, NewAudit(AuditType.Deleted)));
            Assert.True(challans.DeleteChallan(branch, form, quarter, id, NewAudit(AuditType.Deleted)));
            // After the delete, the branch has no challans left.
            Assert.Equal(0, challans.GetChallanCount(branch));
        }

        [Fact]
        public void Challans_are_searched_paged_and_counted_with_the_same_filters()
        {
            var challans = new ChallanFacade();
            int branch = DeductorJobsTests.NewBranch();
            challans.SaveChallan(NewChallan(branch, 1000, new DateTime(2024, 5, 7)));
            challans.SaveChallan(NewChallan(branch, 250, new DateTime(2024, 6, 7)));
            challans.SaveChallan(NewChallan(branch, 300, new DateTime(2024, 6, 9), sectionID: 3));
            int form = (int)FormType.Form26, quarter = (int)Quarter.Quarter1;
            // Common.DefaultDate is passed wherever no date filter is wanted.
            DateTime none = Common.DefaultDate;

            // Section 8 drops the 300 challan of section 3, and the 1 June from-date drops the
            // 1000 paid on 7 May, which leaves only the 250.
            List<Challan> page = challans.GetChallansDetail(0, 10, branch, form, quarter, 8, -1, 200, 0, 0, 0, 0, 0, new DateTime(2024, 6, 1), none);
            Assert.Equal(new[] { 250.0 }, page.Select(c => c.TotalChallanAmount));
            Assert.Equal(1, challans.GetChallansCount(branch, form, quarter, 8, -1, 200, 0, 0, 0, 0, 0, new DateTime(2024, 6, 1), none));
            // Section -1 applies no section filter, so all three challans are counted.
            Assert.Equal(3, challans.GetChallansCount(branch, form, quarter, -1, -1, 0, 0, 0, 0, 0, 0, none, none));
            // The first argument is a row offset: starting at 1 with room for 5 skips serial 1 and
            // returns serials 2 and 3.
            Assert.Equal(new[] { 2, 3 }, challans.GetChallansDetail(1, 5, branch, form, quarter, -1, -1, 0, 0, 0, 0, 0, 0, none, none).Select(c => c.ChallanSerialNo));

            Assert.Equal(2, challans.GetAllChallansCount(branch, form, quarter, 8, 0));
            Assert.Equal(0, challans.GetAllChallansCount(branch, form, quarter, 8, 1));
            // The three serials run across both sections, which confirms that numbering is per
            // branch, form and quarter.
            Assert.Equal(new[] { "1", "2", "3" }, challans.GetChallanSlNos(branch, form, quarter));
            Assert.Single(challans.GetChallanSlNos(branch, form, quarter, 3, "3", 10));
            // The total is 1000 + 250 + 300 = 1550.
            Assert.Equal(1550, challans.GetChallanTotal(branch, form, quarter));
            // Two challans come back with 6 as the last argument, the same count as the two
            // challans paid in June (250 and 300).
            Assert.Equal(2, challans.GetChallans(0, 10, branch, form, quarter, 0, 6).Count);
            Assert.Equal(2, challans.GetChallansCount(branch, form, quarter, 0, 6));
            // Serial 3 exists and serial 4 does not. With true as the last argument, the check
            // reports false even for serial 3.
            Assert.True(challans.IsChallanExists(branch, (short)form, (short)quarter, 3, false));
            Assert.False(challans.IsChallanExists(branch, (short)form, (short)quarter, 4, false));
            Assert.False(challans.IsChallanExists(branch, (short)form, (short)quarter, 3, true));
        }

        // ChallanDeductionLinkFacade J2: auto-link -------------------------------------------------------

        [Fact]
        public void Auto_link_fills_each_challan_first_fit_and_reports_what_is_missing()
        {
            int branch = DeductorJobsTests.NewBranch();
            var links = new ChallanDeductionLinkFacade();
            int form = (int)FormType.Form26, quarter = (int)Quarter.Quarter1;
            // On an empty branch, AutoLink returns 2. With a challan but no deductions it returns
            // 1, and once it has linked it returns 0.
            Assert.Equal(2, links.AutoLink(branch, form, quarter, false, false, true, true));

            int id = new ChallanFacade().SaveChallan(NewChallan(branch, 1000, new DateTime(2024, 6, 7)));
            Assert.Equal(1, links.AutoLink(branch, form, quarter, false, false, true, true));

            int deductee = DeductionJobsTests.NewPayee(branch);
            // The 1000 challan is filled in deduction order. The 600 fits, leaving 400; the 300
            // fits, leaving 100; the 200 does not fit, so it stays unlinked.
            int big = SaveDeduction(branch, deductee, 600, new DateTime(2024, 5, 2));
            int small = SaveDeduction(branch, deductee, 300, new DateTime(2024, 5, 3));
            SaveDeduction(branch, deductee, 200, new DateTime(2024, 5, 4));
            Assert.Equal(0, links.AutoLink(branch, form, quarter, false, false, true, true));
            Assert.Equal(new[] { big, small }, links.GetDeds(0, 10, branch, form, id, "").Select(d => d.DeductionID).OrderBy(x => x));

            // Without retainLink the quarter's links are dropped first and only the deductions
            // that were unlinked when the lists were read are linked again, within what was left of
            // the challan when it was read (100): the 200 does not fit, so nothing is linked.
            Assert.Equal(0, links.AutoLink(branch, form, quarter, false, false, false, true));
            Assert.Empty(links.GetDeds(0, 10, branch, form, id, ""));
        }

        [Fact]
        public void Retained_auto_link_fills_a_partly_linked_challan_only_with_what_is_left()
        {
            int branch = DeductorJobsTests.NewBranch(), deductee = DeductionJobsTests.NewPayee(branch);
            var links = new ChallanDeductionLinkFacade();
            var challans = new ChallanFacade();
            int form = (int)FormType.Form26, quarter = (int)Quarter.Quarter1;
            // The first run fills the 10000 challan with 6000 and 3000, which leaves 1000 of it
            // free.
            int big = challans.SaveChallan(NewChallan(branch, 10000, new DateTime(2024, 6, 7)));
            SaveDeduction(branch, deductee, 6000, new DateTime(2024, 5, 2));
            SaveDeduction(branch, deductee, 3000, new DateTime(2024, 5, 3));
            Assert.Equal(0, links.AutoLink(branch, form, quarter, false, false, true, true));

            int small = challans.SaveChallan(NewChallan(branch, 2000, new DateTime(2024, 6, 8)));
            int over = SaveDeduction(branch, deductee, 2500, new DateTime(2024, 5, 4));
            SaveDeduction(branch, deductee, 900, new DateTime(2024, 5, 5));
            // With the links kept, each deduction takes the first challan with room. The 2500 fits
            // neither the 1000 left on the big challan nor the 2000 challan. The 900 fits into the
            // 1000, so the big challan reaches 9900 and the small one stays empty.
            Assert.Equal(0, links.AutoLink(branch, form, quarter, false, false, true, true));
            Assert.Equal(9900, new DeductionFacade().GetLinkedDeductionsAmount(big).TaxDeducted);
            Assert.Empty(links.GetDeds(0, 10, branch, form, small, ""));
            Assert.Equal(new[] { over }, new DeductionFacade().GetUnlinkedDeductions(branch, form, quarter).Select(d => d.DeductionID));
        }
        // ChallanFacade J2: bulk challans and deduction locking --------------------------------------

        [Fact]
        public void Locked_deductions_are_grouped_and_a_bulk_challan_takes_its_group()
        {
            var challans = new ChallanFacade();
            int branch = DeductorJobsTests.NewBranch();
            int deductee = DeductionJobsTests.NewPayee(branch);
            int first = SaveDeduction(branch, deductee, 120, new DateTime(2024, 5, 2));
            int second = SaveDeduction(branch, deductee, 80, new DateTime(2024, 5, 3));
            int form = (int)FormType.Form26, quarter = (int)Quarter.Quarter1;

            // Before any lock is saved, LockUnlock reports false. A value of 1 passed to
            // SaveLockDetails locks the quarter and a value of 0 unlocks it again.
            Assert.False(challans.LockUnlock(branch, form, quarter));
            Assert.True(challans.SaveLockDetails(branch, form, quarter, 1));
            Assert.True(challans.LockUnlock(branch, form, quarter));
            // The locked deductions form one group for the branch, form and quarter: 120 + 80 =
            // 200, flagged as company and locked.
            Challan group = challans.GetLockedDedDetails(branch, form, quarter).Single();
            Assert.Equal(200, group.TotalDedAmount);
            Assert.True(group.IsCompany);
            Assert.Equal(1, group.IsLocked);
            // Other branches can have locked groups in the monthwise list as well, so only this
            // branch's 200 group is looked for.
            Assert.Contains(challans.GetLockedDedDetailsMonthwise(0, 1000, 5), g => g.BranchID == branch && g.TotalDedAmount == 200);

            Challan bulk = NewChallan(branch, 200, new DateTime(2024, 6, 7));
            // The bulk challan is flagged IsCompany, like the locked group, and saving it links
            // that group's deductions, in id order, to the new challan.
            bulk.IsCompany = true;
            Assert.True(challans.SaveChallanInBulk(new List<Challan> { bulk }));
            int id = challans.GetChallansBasedOnBranchFormID(branch, form).Single().ChallanID;
            Assert.Equal(new[] { first, second }, new ChallanDeductionLinkFacade().GetDeds(0, 10, branch, form, id, "").Select(d => d.DeductionID));
            // Once the bulk challan has taken them, no locked group is left.
            Assert.Empty(challans.GetLockedDedDetails(branch, form, quarter));
            Assert.Equal(0, challans.UnlinkBlock(id));

            Assert.True(challans.SaveLockDetails(branch, form, quarter, 0));
            Assert.False(challans.LockUnlock(branch, form, quarter));
        }

        [Fact]
        public void A_bulk_challan_that_links_no_deduction_is_reported_unsaved()
        {
            var challans = new ChallanFacade();
            int branch = DeductorJobsTests.NewBranch();
            // In a branch with no locked deductions, the bulk challan links nothing, so the save
            // reports false and no challan is kept.
            Assert.False(challans.SaveChallanInBulk(new List<Challan> { NewChallan(branch, 200, new DateTime(2024, 6, 7)) }));
            Assert.Empty(challans.GetChallansBasedOnBranchFormID(branch, (int)FormType.Form26));
        }

        // ChallanFacade J3: unlinked and auto-generated challans ---------------------------------------

        [Fact]
        public void Unlinked_challans_of_earlier_quarters_are_offered_unless_left_out()
        {
            var challans = new ChallanFacade();
            int branch = DeductorJobsTests.NewBranch();
            // The first challan is paid in June for Q1 and the second in September for Q2; neither
            // has a deduction linked.
            int q1 = challans.SaveChallan(NewChallan(branch, 100, new DateTime(2024, 6, 7)));
            Challan second = NewChallan(branch, 100, new DateTime(2024, 9, 7));
            second.Quarter = Quarter.Quarter2;
            int q2 = challans.SaveChallan(second);
            int form = (int)FormType.Form26;

            // Asked for quarter 2, the lookup offers the unlinked Q1 challan as well as the Q2
            // one. The true flag leaves the earlier quarter out, and the date string "2024-07-01"
            // keeps only the challan paid before it (7 June).
            Assert.Equal(new[] { q1, q2 }, challans.GetUnlinkedChallans(branch, form, 2, false, "").Select(c => c.ChallanID));
            Assert.Equal(new[] { q2 }, challans.GetUnlinkedChallans(branch, form, 2, true, "").Select(c => c.ChallanID));
            Assert.Equal(new[] { q1 }, challans.GetUnlinkedChallans(branch, form, 2, false, "2024-07-01").Select(c => c.ChallanID));
            Assert.Empty(challans.GetUnlinkedChallans(branch, form, 2, false, "", 1));
            // CHALLANCOUNT counts both unlinked challans of the branch.
            Assert.Equal(2, Convert.ToInt32(challans.GetUnlinkedChallanBranches("", branch, form, 0, 1).Rows[0]["CHALLANCOUNT"]));
            Assert.False(challans.IsAutoGeneratedChallan(q1 + "," + q2, 1, branch));
        }

        // ChallanFacade J4: reports -----------------------------------------------------------------

        [Fact]
        public void The_ITNS_281_and_bank_reports_list_the_challans_paid()
        {
            var challans = new ChallanFacade();
            int branch = DeductorJobsTests.NewBranch();
            // Four letters, five digits and a letter make the ten-character TAN shape, and the
            // random digits keep it apart from other tests' TANs.
            string tan = "MUMC" + Unique(5) + "E";
            // The deductor gives the branch the TAN that the ITNS 281 report prints.
            Assert.True(new DeductorFacade().SaveDeductor(DeductorJobsTests.NewDeductor(branch, tan), true, "Quarter1") > 0);
            Assert.Equal(tan, challans.IsDeductorAvailable(branch).Single().TAN);
            challans.SaveChallan(NewChallan(branch, 1000, new DateTime(2024, 6, 7)));
            challans.SaveChallan(NewChallan(branch, 250, new DateTime(2024, 6, 7)));
            challans.SaveChallan(NewChallan(branch, 300, new DateTime(2024, 6, 9)));

            // With 2 as the fourth argument the report has a single row carrying the TAN; with 0,
            // as on the next line, it has one row per challan.
            DataTable itns = challans.GetChallanITNS281ReportDetails(branch, (int)FormType.Form26, (int)Quarter.Quarter1, 2, null, null);
            Assert.Equal(tan, itns.Rows.Cast<DataRow>().Single()["TAN"]);
            Assert.Equal(3, challans.GetChallanITNS281ReportDetails(branch, (int)FormType.Form26, (int)Quarter.Quarter1, 0, null, null).Rows.Count);
            // Two challans are paid on 7 June. BA799 lists them, and BA798 totals them: 1000 + 250
            // = 1250.
            Assert.Equal(2, challans.GetChallanBA799ReportDetails(branch, "2024-06-07").Rows.Count);
            Assert.Equal(1250m, challans.GetChallanBA798ReportDetails(branch, "2024-06-07").Rows[0]["CHALLANTOTAL"]);
        }

        // ChallanFacade J5: tax payment to the bank ----------------------------------------------------

        [Fact]
        public void A_month_is_paid_through_null_challans_and_written_to_RT01_and_TTUM_lines()
        {
            // The payment run works in a year database (SaveOltasDetails reads the year off the
            // database name).
            DbFixture.InCatalog("TDS2024", () =>
            {
                var challans = new ChallanFacade();
                int branch = DeductorJobsTests.NewBranch();
                string tan = "MUMP" + Unique(5) + "E";
                new DeductorFacade().SaveDeductor(DeductorJobsTests.NewDeductor(branch, tan), true, "Quarter1");
                int deduction = SaveDeduction(branch, DeductionJobsTests.NewPayee(branch), 700, new DateTime(2024, 5, 2));
                // The Q1 deductions must be locked before the run can take them. The required
                // amount for 5 then shows this branch's 700, formatted with two decimals.
                challans.SaveLockDetails(branch, (int)FormType.Form26, (int)Quarter.Quarter1, 1);
                Assert.Contains(challans.GetRequiredAmount(5, 0, false).Rows.Cast<DataRow>(), r => Convert.ToInt32(r["BRANCHID"]) == branch && r["REQUIREDAMOUNT"].ToString() == "700.00");

                // The run returns a count as a string and builds a temporary challan that holds
                // the locked 700.
                Assert.True(int.Parse(challans.CreateChallanForNull(true, 17)) >= 1);
                Challan temp = challans.GetTempChallanDetails(0, 100000).Single(c => c.BranchID == branch);
                Assert.Equal(700, temp.TotalDedAmount);
                // While the temporary challan waits for its number, NullChallanNoExist(5) and
                // IsOltasBlocked both report true.
                Assert.True(challans.NullChallanNoExist(5));
                Assert.True(challans.IsOltasBlocked());
                int challanID = challans.GetChallansBasedOnBranchFormID(branch, (int)FormType.Form26).Single().ChallanID;
                Assert.True(challans.IsAutoGeneratedChallan(challanID.ToString(), 1, branch));
                Assert.False(challans.IsAutoGeneratedDeduction(deduction.ToString(), 1, branch));

                // Giving the run a challan number and date ("TX" plus six digits) updates at least
                // one row and moves the challan out of the temporary list.
                Assert.True(challans.UpdateNullChallan("TX" + Unique(6), new DateTime(2024, 6, 5), true, 17) >= 1);
                Assert.False(challans.NullChallanNoExist(5) && challans.GetTempChallanDetails(0, 100000).Any(c => c.BranchID == branch));

                // The RT01 slip is '^'-separated: it carries the TAN, the amount without decimals
                // (700) and major head code 0020.
                RT01 slip = challans.GetRT01Data(5, true, false, 0, "", "", false, "").Single(r => r.ChallanID == challanID);
                Assert.Equal(tan, slip.TAN);
                Assert.Equal("0020", slip.MajorHeadCode);
                Assert.Contains("^" + tan + "^", slip.ToString());
                Assert.Contains("^700^", slip.ToString());
                string code = new CompanyFacade().GetCompanyBranch(branch).Code;
                // A TTUM line starts with the branch code padded to 15 characters and shows its
                // amount with two decimals.
                TTUM debit = challans.GetTTUMData(5, false, 2024, 0, false, "").Single(t => t.BranchID == branch);
                Assert.Equal("700.00", debit.Amount);
                Assert.StartsWith(code.PadRight(15), debit.ToString());

                // Once its OLTAS details are saved, the challan drops out of the RT01 data.
                Assert.True(challans.SaveOltasDetails(challanID.ToString()));
                Assert.DoesNotContain(challans.GetRT01Data(5, true, false, 0, "", "", false, ""), r => r.ChallanID == challanID);
                Assert.True(challans.SaveOltasFileDetails("ttum.txt", "oltas.txt", DateTime.Today));
                // ClearTTUM(5) removes the TTUM rows for that run, including this branch's row.
                Assert.True(challans.ClearTTUM(5) >= 1);
                Assert.DoesNotContain(challans.GetTTUMData(5, false, 2024, 0, false, ""), t => t.BranchID == branch);
                // The payment-status flag reads back as it was last saved, first true and then
                // false.
                Assert.True(challans.SavePaymentStatus(true));
                Assert.True(challans.GetPaymentStatus());
                Assert.True(challans.SavePaymentStatus(false));
                Assert.False(challans.GetPaymentStatus());
                // One row is updated, and the challan then reads back with CINStatus "MATCHED".
                Assert.Equal(1, challans.UpdateCINStatus(branch, (short)FormType.Form26, (short)Quarter.Quarter1, 1, "MATCHED", false));
                Assert.Equal("MATCHED", challans.GetChallanDetail(challanID).CINStatus);
            });
        }

        [Fact]
        public void A_payment_run_is_cancelled_and_a_temporary_challan_removed_before_payment()
        {
            var challans = new ChallanFacade();
            int branch = DeductorJobsTests.NewBranch();
            int deductee = DeductionJobsTests.NewPayee(branch);
            SaveDeduction(branch, deductee, 50, new DateTime(2024, 4, 2));
            // The deductions are of sections 8 and 3, so the run makes two temporary challans, one
            // for each section.
            SaveDeduction(branch, deductee, 60, new DateTime(2024, 4, 2), sectionID: 3);
            challans.SaveLockDetails(branch, (int)FormType.Form26, (int)Quarter.Quarter1, 1);
            challans.CreateChallanForNull(false, 0);
            List<Challan> temps = challans.GetTempChallanDetails(0, 100000).Where(c => c.BranchID == branch).ToList();
            Assert.Equal(2, temps.Count);

            Assert.True(challans.SetExcludeINAC(temps[0].ChallanID.ToString(), true));
            // The first delete removes the temporary challan. The second finds nothing and reports
            // false.
            Assert.True(challans.DeleteChallanFromTemp(temps[0].ChallanID.ToString()));
            Assert.False(challans.DeleteChallanFromTemp(temps[0].ChallanID.ToString()));
            Assert.Single(challans.GetTempChallanDetails(0, 100000).Where(c => c.BranchID == branch));
            // DeleteNullChallan removes the remaining temporary challan, and no saved challan is
            // left in the branch.
            Assert.True(challans.DeleteNullChallan());
            Assert.Empty(challans.GetTempChallanDetails(0, 100000).Where(c => c.BranchID == branch));
            Assert.Equal(0, challans.GetChallanCount(branch));
        }

        // ChallanDeductionLinkFacade J3: a challan read from another year's database -------------------

        [Fact]
        public void Challans_of_another_years_database_are_read_by_branch_code()
        {
            // The branch code is captured inside the catalog callback so that the read below, in
            // the default catalog, can use it.
            string code = null;
            DbFixture.InCatalog("TDS2024", () =>
            {
                int branch = DeductorJobsTests.NewBranch();
                code = new CompanyFacade().GetCompanyBranch(branch).Code;
                new ChallanFacade().SaveChallan(NewChallan(branch, 640, new DateTime(2024, 6, 7)));
            });

            // The challan is found by branch code and a paid-date range. Its 7 June 2024 date
            // reads back as financial year 2024-2025, quarter Q1, and a 2020 range finds nothing.
            Challan read = new ChallanDeductionLinkFacade().ChallanGetInfoAcrossDB(code, "2024-06-01", "2024-06-30").Single();
            Assert.Equal("2024-2025", read.FY);
            Assert.Equal("Q1", read.QTR);
            Assert.Equal(640, read.IncomeTax);
            Assert.Empty(new ChallanDeductionLinkFacade().ChallanGetInfoAcrossDB(code, "2020-06-01", "2020-06-30"));
        }

        // OLTASChallanFacade: the status list is replaced as a whole -------------------------------------

        [Fact]
        public void The_OLTAS_status_list_of_a_branch_is_replaced()
        {
            var oltas = new OLTASChallanFacade();
            int branch = DeductorJobsTests.NewBranch();
            // Records are separated by CRLF, and each record becomes one row.
            Assert.True(oltas.SaveOLTASChallanList(branch, "2024", "0510032|150624|00042|1000\r\n0510032|160624|00043|250", new DateTime(2024, 7, 1)));
            Assert.Equal(2, oltas.GetOLTASChallanList(branch).Rows.Count);

            // A second save for the same branch and year replaces the list, so one row remains,
            // numbered from 1 again.
            Assert.True(oltas.SaveOLTASChallanList(branch, "2024", "0510032|170624|00044|300", new DateTime(2024, 7, 2)));
            DataRow row = oltas.GetOLTASChallanList(branch).Rows.Cast<DataRow>().Single();
            Assert.Equal("0510032|170624|00044|300", row["RECORD"]);
            Assert.Equal(1, Convert.ToInt32(row["SERIALNO"]));
            // Deleting the list for the branch and year "2024" leaves the branch with no rows.
            Assert.True(oltas.DeleteExistingOLTASChallanList(branch, "2024"));
            Assert.Equal(0, oltas.GetOLTASChallanList(branch).Rows.Count);
        }

        [Fact]
        public void A_failed_OLTAS_save_keeps_the_branchs_list()
        {
            var oltas = new OLTASChallanFacade();
            int branch = DeductorJobsTests.NewBranch();
            Assert.True(oltas.SaveOLTASChallanList(branch, "2024", "0510032|150624|00042|1000", new DateTime(2024, 7, 1)));
            // No as-on date given: the save fails and the list stays as it was.
            Assert.False(oltas.SaveOLTASChallanList(branch, "2024", "0510032|170624|00044|300", default(DateTime)));
            // The record from the first save is still the only row.
            Assert.Equal("0510032|150624|00042|1000", oltas.GetOLTASChallanList(branch).Rows.Cast<DataRow>().Single()["RECORD"]);
        }
    }
}
