/*
 * Exercises the deduction, purchase order and reversal request facades against a real database, in
 * the xunit "db" collection so these tests do not run in parallel with others in that collection.
 * Each test makes its own branch through DeductorJobsTests.NewBranch and its own payees through
 * NewPayee, so counts and serial numbers start from nothing. NewDeduction builds one template row,
 * always on the Paid day with the same section, rates and form, and Save, Page and Count wrap long
 * facade signatures with neutral filter values. Most tests save rows, read them back through
 * several queries, then change or delete them and read again, so the order of steps within a test
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.TDS.BusinessObjects.Users;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The deduction jobs through DeductionFacade, PurchaseOrderFacade and ReversalRequestFacade,
    /// on branches and payees made through CompanyFacade and DeducteeFacade.
    /// </summary>
    [Collection("db")]
    public class DeductionJobsTests
    {
        /// <summary>
        /// One generator shared by every test; Unique draws all its random suffixes from it.
        /// </summary>
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Returns a number of exactly the given count of digits, as text: for digits 5 it calls
        /// Next(10000, 100000), giving 10000 to 99999, since the upper bound of Next is exclusive
        /// and the value never grows a sixth digit.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();
        /// <summary>
        /// Every deduction, order and report payment here uses this one day, so the date and month
        /// filters later in the file are set around it.
        /// </summary>
        private static readonly DateTime Paid = new DateTime(2024, 5, 10);

        /// <summary>A non-employee payee of the branch through DeducteeFacade (the PAN, code and reference given, else new ones); returns its id.</summary>
        internal static int NewPayee(int branch, string pan = null, int deducteeCode = 1, string reference = null)
        {
            // Without a reference a new "P" plus seven digits is made; the reference is what the
            // lookup at the end finds the saved row by.
            reference = reference ?? "P" + Unique(7);
            // DeducteeJobsTests builds the rest of the non-employee; only the code and, when
            // given, the PAN are changed here.
            NonEmployee payee = DeducteeJobsTests.NewNonEmployee(branch, reference);
            payee.DeducteeCode = deducteeCode;
            if (pan != null) payee.PAN = pan;
            // The result of the save is not read, so the new id is fetched by reference in the
            // next step.
            new DeducteeFacade().SaveNonEmployeeDetail(payee, false, false, false, false, false);
            // Single throws unless exactly one payee of the branch has this reference, so passing
            // a reference already used in the branch makes the helper fail.
            return new DeducteeFacade().GetNonEmployees(branch).Single(n => n.ReferenceNumber == reference).DeducteeID;
        }

        /// <summary>
        /// A new row (id -1) of the branch with itself as RT branch, payment and tax copied into
        /// both current and Original fields, both rates at 10, dated Paid, audited as inserted and
        /// to be approved. A partPaymentID of -1 lets the save start a part payment; tests pass a
        /// saved one to add a part. Callers change single fields, such as TaxDeducted or
        /// IsOriginalEntry, after building it.
        /// </summary>
        internal static Deduction NewDeduction(int branch, int deducteeID, double payment, double tax, int partPaymentID = -1) => new Deduction
        {
            DeductionID = -1, BranchId = branch, RTBranchID = branch, FormType = FormType.Form26, Quarter = Quarter.Quarter1,
            DeducteeID = deducteeID, SectionID = 5, Mode = "A", PaymentMade = payment, OriginalPaymentMade = payment, PaymentDate = Paid,
            IncomeTaxRate = 10, IncomeTax = tax, OriginalIncomeTax = tax, TaxDeductedRate = 10, TaxDeducted = tax,
            OriginalTaxDeducted = tax, DeductedDate = Paid, CertDate = Common.DefaultDate, InvoiceDate = Common.DefaultDate,
            TDSRateasPer = 'A', IsOriginalEntry = 1, PartPaymentID = partPaymentID,
            DeductionAudit = new Audit { UserID = 1, TransStatus = (int)TransactionStatus.ToBeApproved, AuditDate = DateTime.Now, AuditType = AuditType.Inserted, AuditRemarks = "test" }
        };

        /// <summary>
        /// Uses the single-deduction overload and returns the id the facade gives back; the tests
        /// expect a positive id for a new row and the same id for an update.
        /// </summary>
        private static int Save(Deduction d) => new DeductionFacade().SaveDeductionDetail(d, false, 2024);

        /// <summary>
        /// First page of ten rows of the branch for Form26 and Quarter1, narrowed by deductee name
        /// and serial number; the tests rely on the zero, empty and default-date values leaving
        /// every other filter open.
        /// </summary>
        private static List<Deduction> Page(int branch, string name, int serialNo = 0) => new DeductionFacade().GetDeductionDetails(
            0, 10, branch, (int)FormType.Form26, (int)Quarter.Quarter1, false, serialNo, name, 0, "", 0, 0, Common.DefaultDate, Common.DefaultDate,
            0, 0, Common.DefaultDate, Common.DefaultDate, false, 0, "", -1, "", false, 0, false, "", "", "");

        /// <summary>
        /// Counts with the same filters as Page so a page and its count can be compared; this
        /// signature has no paging or serial number.
        /// </summary>
        private static int Count(int branch, string name) => new DeductionFacade().GetDeductionsCount(
            branch, (int)FormType.Form26, (int)Quarter.Quarter1, false, 0, name, 0, "", 0, 0, Common.DefaultDate, Common.DefaultDate,
            0, 0, Common.DefaultDate, Common.DefaultDate, false, 0, "", -1, false, 0, false, "");

        // J1: deductions --------------------------------------------------------------------------------

        [Fact]
        public void A_deduction_is_saved_with_its_audit_and_read_back()
        {
            var facade = new DeductionFacade();
            // A fresh branch means the first deduction saved takes serial number one.
            int branch = DeductorJobsTests.NewBranch();
            int payee = NewPayee(branch);
            // Payment 10000 with tax 1000, read back below through three different getters.
            int id = Save(NewDeduction(branch, payee, 10000, 1000));
            Assert.True(id > 0);

            // This getter returns the row with its audit; GetDeductionDetail is used below for
            // amounts.
            Deduction read = facade.GetDeductionDetailOnDeductionID(id);
            Assert.Equal(payee, read.DeducteeID);
            Assert.Equal(1000, read.OriginalTaxDeducted);
            Assert.Equal(1, read.DeductionSerialNo);
            Assert.Equal((int)TransactionStatus.ToBeApproved, read.DeductionAudit.TransStatus);
            Assert.Equal(1000, facade.GetDeductionDetail(id).TaxDeducted);
            // NewDeduction passed -1, yet the row read back carries a part payment id assigned on
            // save, and that id finds this deduction again.
            Assert.Equal(id, facade.GetDeductionDetailOnPartPaymentID(branch, 2, 1, read.PartPaymentID).DeductionID);
            Assert.True(facade.CheckDeductionStatus(id));   // an original entry
            // On a freshly saved row the status check is true for the second argument 1 and false
            // for 2.
            Assert.True(facade.GetDeductionStatus(id, 1));
            Assert.False(facade.GetDeductionStatus(id, 2));

            // Saved again without an audit: updated in place and approved.
            Deduction changed = NewDeduction(branch, payee, 12000, 1200);
            changed.DeductionID = id;
            changed.DeductionAudit = null;
            // Save returns the same id when the row already exists.
            Assert.Equal(id, Save(changed));
            // The tax read back is the new 1200, not the first 1000.
            Assert.Equal(1200, facade.GetDeductionDetail(id).TaxDeducted);
            Assert.Equal((int)TransactionStatus.Approved, facade.GetDeductionDetailOnDeductionID(id).DeductionAudit.TransStatus);

            // A row not marked as an original entry makes CheckDeductionStatus false, the
            // counterpart of the check on the first row.
            Deduction later = NewDeduction(branch, payee, 500, 50);
            later.IsOriginalEntry = 0;
            Assert.False(facade.CheckDeductionStatus(Save(later)));
        }

        /// <summary>
        /// Builds one part payment of two rows plus a separate third row, then checks that the part
        /// payment queries see only the two.
        /// </summary>
        [Fact]
        public void The_parts_of_a_part_payment_share_its_serial_number_and_totals()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            int payee = NewPayee(branch);
            int first = Save(NewDeduction(branch, payee, 10000, 1000));
            // The first save starts the part payment; its id is read back so the second row can
            // join it.
            int pp = facade.GetDeductionDetailOnDeductionID(first).PartPaymentID;
            // With one row the part payment is not reported as having detail; after the second
            // part joins the same call turns true.
            Assert.False(facade.IsPartPaymentDetailAvailable(branch, 2, 1, pp));
            int second = Save(NewDeduction(branch, payee, 5000, 500, pp));
            // Saved with the default -1, this row starts its own part payment and must stay out of
            // the totals below.
            Save(NewDeduction(branch, payee, 3000, 300));

            // The two part ids come back in the order they were saved.
            Assert.Equal(new[] { first, second }, facade.GetDeductionIDsOnPartPaymentID(branch, 2, 1, pp));
            // The second part shares the first part's serial number rather than taking a new one.
            Assert.Equal(1, facade.GetDeductionDetail(second).DeductionSerialNo);
            Assert.True(facade.IsPartPaymentDetailAvailable(branch, 2, 1, pp));
            // Totals over both parts: income tax 1000 + 500 = 1500.
            Assert.Equal(1500, facade.GetPartPaymentAmountTotals(branch, 2, 1, pp).IncomeTax);
            // Given the first part's id, the amount returned is 500, the income tax of the second
            // part.
            Assert.Equal(500, facade.GetPartPaymentAmount(branch, 2, 1, first, pp).IncomeTax);
            Assert.Equal(2, facade.GetPartPaymentDeductionDetails(branch, 2, 1, pp).Count);
            // Returns 2 after the two parts shared serial one and the separate row was saved after
            // them.
            Assert.Equal(2, facade.GetSerialNo(branch, 2, 1));

            // Deleting one part leaves only the first in the part payment; DeleteDeductionDetails
            // then removes that row, after which reading it gives null.
            Assert.True(facade.DeleteDeductionDetail(second, true));
            Assert.Equal(new[] { first }, facade.GetDeductionIDsOnPartPaymentID(branch, 2, 1, pp));
            Assert.True(facade.DeleteDeductionDetails(first, true));
            Assert.Null(facade.GetDeductionDetail(first));
        }

        /// <summary>
        /// The overload with a second set of amounts saves two deductions in one call and returns
        /// both ids, the second larger than the first.
        /// </summary>
        [Fact]
        public void Saving_with_a_second_deduction_stores_both_records()
        {
            int branch = DeductorJobsTests.NewBranch();
            Deduction d = NewDeduction(branch, NewPayee(branch), 10000, 1000);
            // The test relies on the first id holding the template's tax 1000 and the second id
            // holding the 80 passed here as the second row's tax.
            int[] ids = new DeductionFacade().SaveDeductionDetail(d, 4000, 2, 80, 0, 0, 0, Paid, 2024, true, true, 0, 0, 0, 0, 80, 2);
            Assert.True(ids[0] > 0 && ids[1] > ids[0]);
            Assert.Equal(1000, new DeductionFacade().GetDeductionDetail(ids[0]).TaxDeducted);
            Assert.Equal(80, new DeductionFacade().GetDeductionDetail(ids[1]).TaxDeducted);
        }

        [Fact]
        public void The_deduction_list_pages_and_counts_with_the_same_filters()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            int payee = NewPayee(branch);
            // Read while the branch has only its first payee, so Single does not throw; the payee
            // made below has a second name.
            string name = new DeducteeFacade().GetNonEmployees(branch).Single().DeducteeName;
            Save(NewDeduction(branch, payee, 10000, 1000));
            Save(NewDeduction(branch, payee, 20000, 2000));
            // A second payee, so the name filter below should match only the first two rows.
            Save(NewDeduction(branch, NewPayee(branch), 30000, 3000));

            Assert.Equal(3, Page(branch, "").Count);
            Assert.Equal(3, Count(branch, ""));
            // Filtering by the first payee's name gives its two rows, in both the page and the
            // count.
            Assert.Equal(2, Page(branch, name).Count);
            Assert.Equal(2, Count(branch, name));
            // Serial number 2 picks out the second row saved, the one with payment 20000.
            Assert.Equal(20000, Page(branch, "", 2).Single().OriginalPaymentMade);
            Assert.Equal(3, facade.GetDeductionCount(branch));
            Assert.Equal(3, facade.GetAllDeductions(branch, 2, 1, false).Rows.Count);
            Assert.Equal(3, facade.GetDeductionsForBulkDelete(0, 10, branch, 2, 1, 0, false, 0).Count);
            // The last argument 5 is the SectionID NewDeduction sets, so all three rows count;
            // with 6 none of them do.
            Assert.Equal(3, facade.GetDeductionsCount(branch, 2, 1, 0, false, 5));
            Assert.Equal(0, facade.GetDeductionsCount(branch, 2, 1, 0, false, 6));
        }

        [Fact]
        public void Serial_numbers_are_given_per_branch()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            // The branch code, not its id, is the key of several serial number calls below.
            string code = new CompanyFacade().GetCompanyBranch(branch).Code;
            int payee = NewPayee(branch);
            int id = Save(NewDeduction(branch, payee, 1000, 100));
            Save(NewDeduction(branch, payee, 1000, 100));

            // Two rows saved, so the highest serial number is two.
            Assert.Equal(2, facade.GetMaxDeductionSerialNo(code));
            Assert.Equal(2, Convert.ToInt32(facade.GetTextFilesDeductionSerialNo(code, 1).Rows[0]["SERIALNO"]));
            // This call takes the branch id as text.
            Assert.Equal(2, facade.GetDeductionSNo(branch.ToString(), 1).Count);
            Assert.Equal(code, facade.GetRTBranchCode(id));
            // The RT branch can be found by deduction id or by part payment; NewDeduction sets it
            // to the branch itself, so both give the branch code.
            Assert.Equal(code, facade.GetRTBranchCode(branch, 2, 1, facade.GetDeductionDetailOnDeductionID(id).PartPaymentID));
            Assert.Equal(2, Convert.ToInt32(facade.GetDeductionMaxSerialNo(code, 1).Rows[0]["MAXSERIALNO"]));
            // The result is a DataSet; the new id must be among the DEDUCTIONID values of its
            // first table.
            Assert.Contains(id, facade.GetDeductionDetailManualEntered(5, 2).Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["DEDUCTIONID"])));
        }

        [Fact]
        public void Unlinked_deductions_of_a_branch_are_deleted_in_bulk()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            int payee = NewPayee(branch);
            int a = Save(NewDeduction(branch, payee, 1000, 100));
            int b = Save(NewDeduction(branch, payee, 1000, 100));
            // Both rows are seen before the bulk delete; the ids go in as one comma-separated
            // string, such as "12,13", and afterwards the branch has none.
            Assert.Equal(2, facade.GetExistingDeductionCount(branch, 5));
            Assert.True(facade.DeleteUnlinkedDeductions(branch, a + "," + b));
            Assert.Equal(0, facade.GetDeductionCount(branch));
        }

        /// <summary>
        /// A delete call with an audit marks rather than removes: the row stays, its audit turns to
        /// be deleted, and the count with the flag true finds it.
        /// </summary>
        [Fact]
        public void A_deletion_request_only_marks_the_part_payment_with_its_audit()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            int id = Save(NewDeduction(branch, NewPayee(branch), 1000, 100));
            int pp = facade.GetDeductionDetailOnDeductionID(id).PartPaymentID;
            var audit = new Audit { UserID = 1, TransStatus = (int)TransactionStatus.ToBeDeleted, AuditDate = DateTime.Now, AuditType = AuditType.Deleted, AuditRemarks = "delete" };
            Assert.True(facade.DeleteDeductionDetail(branch, 2, 1, pp, true, false, audit));
            Assert.Equal((int)TransactionStatus.ToBeDeleted, facade.GetDeductionDetailOnDeductionID(id).DeductionAudit.TransStatus);
            Assert.Equal(1, facade.GetDeductionsCount(branch, 2, 1, 0, true, 0));

            // DeleteExistingRecords then removes the branch's rows outright.
            facade.DeleteExistingRecords(branch, 5);
            Assert.Equal(0, facade.GetDeductionCount(branch));
        }

        [Fact]
        public void A_deduction_linked_to_a_challan_is_used_and_unlinked_when_deleted()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            int id = Save(NewDeduction(branch, NewPayee(branch), 1000, 100));
            int pp = facade.GetDeductionDetailOnDeductionID(id).PartPaymentID;
            // Before any challan exists the part payment is not in use.
            Assert.False(facade.IsDeductionUsed(pp, branch, 2, 1));
            // A challan of the same branch, form, quarter and section, for 100, matching the
            // deduction's tax, paid twenty days after Paid.
            int challan = new ChallanFacade().SaveChallan(new Challan
            {
                ChallanID = -1, BranchID = branch, FormType = FormType.Form26, Quarter = Quarter.Quarter1, SectionID = 5,
                ModeOfPayment = ModeOfPayment.Cash, BankChallanNumber = Unique(5), ChallanPaidDate = Paid.AddDays(20),
                IncomeTax = 100, TotalChallanAmount = 100, MinorHead = 200, IsNillChallan = "N",
                ChallanAudit = new Audit { UserID = 1, AuditDate = DateTime.Now, AuditType = AuditType.Inserted, AuditRemarks = "test" }
            });
            // Links the deduction to the challan by their ids; DeductionLinkID -1 marks a new
            // link.
            new ChallanDeductionLinkFacade().Link(new ChallanDeductionLink
            {
                BranchID = branch, Challan = new Challan { ChallanID = challan },
                DeductionLinks = new List<DeductionLink> { new DeductionLink { DeductionLinkID = -1, Deduction = new Deduction { DeductionID = id, Quarter = Quarter.Quarter1 } } }
            });

            Assert.True(facade.IsDeductionUsed(pp, branch, 2, 1));
            // The linked tax of the challan sums to the deduction's 100, and the row now carries
            // the challan id.
            Assert.Equal(100, facade.GetLinkedDeductionsAmount(challan).TaxDeducted);
            Assert.Equal(challan, facade.GetDeductionDetailOnDeductionID(id).ChallanID);
            // Once linked, the deduction drops out of the unlinked list.
            Assert.Empty(facade.GetUnlinkedDeductions(branch, 2, 1));
            Assert.True(facade.GetChallanDeductionsMadeforMonth(5) > 0);
            Assert.True(new ReversalRequestFacade().GetDeductionsWithoutChallan(id));

            // Deleting the row also clears it from the challan, so the linked total falls back to
            // zero.
            Assert.True(facade.DeleteDeductionDetails(id, true));
            Assert.Null(facade.GetDeductionDetail(id));
            Assert.Equal(0, facade.GetLinkedDeductionsAmount(challan).TaxDeducted);
        }

        // J1 checks ----------------------------------------------------------------------------------------

        [Fact]
        public void A_15G_declaration_number_belongs_to_one_PAN()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            // Zero tax, with a declaration number stored in CertNo below.
            Deduction d = NewDeduction(branch, NewPayee(branch), 1000, 0);
            d.CertNo = "G" + Unique(6);
            Save(d);
            // GetUIN finds the declaration number by the payee's PAN.
            Assert.Equal(d.CertNo, facade.GetUIN(branch, new DeducteeFacade().GetNonEmployees(branch).Single().PAN, 1));
            // Checked against another PAN, the number already used counts once and a new random
            // one not at all.
            Assert.Equal(1, facade.CheckFor15Gor15HUnique(branch, d.CertNo, "ZZZZZ9999Z", 0, 1));
            Assert.Equal(0, facade.CheckFor15Gor15HUnique(branch, "G" + Unique(6), "ZZZZZ9999Z", 0, 1));
        }

        [Fact]
        public void A_second_deduction_in_the_month_and_one_made_for_another_branch_are_found()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            int payee = NewPayee(branch);
            // The payee's reference is the key of the month check.
            string reference = facade.GetCustReferenceNo(payee);
            // Zero before any deduction exists in the month of Paid.
            Assert.Equal(0, facade.CheckWorkMonth(reference, branch, Paid));
            Deduction d = NewDeduction(branch, payee, 1000, 100);
            // Setting the RT branch to a second new branch makes this a deduction made for another
            // branch.
            d.RTBranchID = DeductorJobsTests.NewBranch();
            int id = Save(d);
            Assert.Equal(1, facade.CheckWorkMonth(reference, branch, Paid));
            // A month later nothing is found, so the check looks at one month only.
            Assert.Equal(0, facade.CheckWorkMonth(reference, branch, Paid.AddMonths(1)));
            // The test expects 1 for this part payment, whose RT branch differs from its branch.
            Assert.Equal(1, facade.CheckForTransfer(branch, 2, 1, facade.GetDeductionDetailOnDeductionID(id).PartPaymentID));
        }

        // J2: unlinked deductions --------------------------------------------------------------------------

        [Fact]
        public void Unlinked_deductions_are_listed_counted_and_summed_for_linking()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            // Two payees with deductee codes 1 and 2, so the isSB sum at the end sees codes that
            // differ.
            int a = Save(NewDeduction(branch, NewPayee(branch, deducteeCode: 1), 1000, 100));
            int b = Save(NewDeduction(branch, NewPayee(branch, deducteeCode: 2), 2000, 200));

            Assert.Equal(2, facade.GetUnlinkedDeductions(branch, 2, 1).Count);
            Assert.Equal(2, facade.GetUnLinkedDeductionsCount(branch, 2, -1, "", 1, Common.DefaultDate, Common.DefaultDate, -1, false, false, 0, 0));
            // With 150 in place of 0 in that argument, only one of the two rows remains in the
            // count.
            Assert.Equal(1, facade.GetUnLinkedDeductionsCount(branch, 2, -1, "", 1, Common.DefaultDate, Common.DefaultDate, -1, false, false, 150, 0));
            List<BaseDeduction> page = facade.GetUnlinkedDeductions(branch, 2, -1, "", 1, Common.DefaultDate, Common.DefaultDate, -1, 0, 10, false, false, 0, 0, 2);
            // The page lists b before a, and each row carries the total of two in RecordCount.
            Assert.Equal(new[] { b, a }, page.Select(d => d.DeductionID));
            Assert.Equal(2, page[0].RecordCount);
            Assert.Equal(2, facade.GetAllUnlinkedDeductionsonSearch(branch, 2, -1, "", 1, Common.DefaultDate, Common.DefaultDate, -1, 0, 0, 0).Count);
            Assert.Equal(2, facade.GetUnLinkedDeds(0, 10, branch, 2, 1, 0, "").Count);
            Assert.Equal(2, facade.GetUnlinkedDedsCount(branch, 2, 1, 0, ""));

            var selected = new List<PartPayment> { new PartPayment { DeductionID = a, Quarter = 1 }, new PartPayment { DeductionID = b, Quarter = 1 } };
            // Without isSB the tax of both selected rows adds up: 100 + 200 = 300.
            Assert.Equal(300, facade.GetSelectedDeductionAmount(selected, branch, 2, false).TaxDeducted);
            // With isSB the deductee codes must agree: the second payee's code stops the sum.
            Assert.Equal("-1", facade.GetSelectedDeductionAmount(selected, branch, 2, true).IsDeducteeCodeSame);
        }

        [Fact]
        public void Parked_amounts_are_kept_per_month_and_account()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            // A deduction saved by hand is not auto-generated, so no tax of the month is unmatched.
            int id = Save(NewDeduction(branch, NewPayee(branch), 1000, 100));
            // The check takes the part payment id read back from the saved row.
            Assert.False(facade.IsAutoGeneratedDeduction(branch, 2, 1, facade.GetDeductionDetailOnDeductionID(id).PartPaymentID));

            // Parking 40 returns 1; the mismatch read then shows no total, amount 40 and balance 0
            // - 40 = -40.
            Assert.Equal(1, facade.UpdateParkedAmount(branch, "26Q", "5", 40, ""));
            Deduction unmatched = facade.GetAutoGeneratedMismatchAmt(branch, "26Q", 5, 2024);
            Assert.Equal(0, unmatched.TotalAmount);
            Assert.Equal(40, unmatched.Amount);
            Assert.Equal(-40, unmatched.BalanceAmount);
            // A second park of 25 replaces the 40 rather than adding to it, so the amount reads
            // 25.
            facade.UpdateParkedAmount(branch, "26Q", "5", 25, "");
            Assert.Equal(25, facade.GetAutoGeneratedMismatchAmt(branch, "26Q", 5, 2024).Amount);
        }

        // J3: report payments -----------------------------------------------------------------------------

        [Fact]
        public void A_report_payment_is_saved_listed_and_deleted_until_a_deduction_takes_it()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            int payee = NewPayee(branch);
            // ReportPaymentID -1 asks for a new report payment; BGLCodeID is set to int.MaxValue.
            var rp = new Deduction { BranchId = branch, DeducteeID = payee, BGLCodeID = int.MaxValue, PaymentMade = 5000, ServiceTax = 700, BillNo = "B1", BillDate = Paid, ReportPaymentID = -1, NatureOfService = "Audit services" };
            Assert.Equal(1, facade.SaveReportPaymentDetails(rp));
            // Saving the same object again adds a second row, as the list of two below shows.
            Assert.Equal(1, facade.SaveReportPaymentDetails(rp));

            List<Deduction> list = facade.GetUpdatedReportPaymentDetails(0, 10, branch, 0, "", "", false);
            Assert.Equal(2, list.Count);
            Assert.Equal(2, facade.GetUpdatedReportPaymentDetailsCount(branch, "", "", true));
            Deduction one = facade.GetReportPaymentDetail(branch, list[0].ReportPaymentID);
            Assert.Equal("Audit services", one.NatureOfService);
            Assert.False(one.IsUsed);
            // A search text of "Aud" returns a single nature of service, the one saved above.
            Assert.Contains("Audit services", Assert.Single(facade.GetSTNatuteofService(branch, "Aud", 5)));

            Deduction taking = NewDeduction(branch, payee, 5000, 500);
            // Once a deduction takes the first report payment it is in use and cannot be deleted;
            // the untouched second one is deleted, leaving one in the list.
            taking.ReportPaymentID = list[0].ReportPaymentID;
            Save(taking);
            Assert.True(facade.CheckReportPaymentID(list[0].ReportPaymentID, 0));
            Assert.False(facade.DeleteReportPaymentDetails(branch, list[0].ReportPaymentID));
            Assert.True(facade.DeleteReportPaymentDetails(branch, list[1].ReportPaymentID));
            Assert.Single(facade.GetUpdatedReportPaymentDetails(0, 10, branch, 0, "", "", false));
        }

        // J4: reports and checks ---------------------------------------------------------------------------

        [Fact]
        public void The_daily_report_and_the_flat_file_follow_the_generated_flag()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            int id = Save(NewDeduction(branch, NewPayee(branch), 1000, 100));

            // Before the flat file is generated the report gives the row for both last arguments,
            // 1 and 2.
            Assert.Equal(1, facade.GetDailyReportOnPayment(branch, 2, 1, Paid, 1).Tables[0].Rows.Count);
            Assert.Equal(1, facade.GetDailyReportOnPayment(branch, 2, 1, Paid, 2).Tables[0].Rows.Count);
            Assert.False(facade.IsFlatFileGenerated(branch, 2, 1, Paid));
            // The id goes in as text; once marked, the flat file check turns true, the report with
            // 2 drops the row and the report with 1 keeps it.
            Assert.True(facade.UpdateGenerateStatus(id.ToString()));
            Assert.True(facade.IsFlatFileGenerated(branch, 2, 1, Paid));
            Assert.Equal(0, facade.GetDailyReportOnPayment(branch, 2, 1, Paid, 2).Tables[0].Rows.Count);
            Assert.Equal(1, facade.GetDailyReportOnPayment(branch, 2, 1, Paid, 1).Tables[0].Rows.Count);
        }

        [Fact]
        public void A_deduction_whose_total_tax_does_not_add_up_is_found_and_mended()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            Deduction d = NewDeduction(branch, NewPayee(branch), 1000, 100);
            // Tax deducted 90 against income tax 100 makes the row disagree.
            d.TaxDeducted = 90;
            int id = Save(d);
            Assert.Equal(id, Convert.ToInt32(facade.GetRecordsHavingMismatchTDSAmount(1, branch).Rows.Cast<DataRow>().Single()["DEDUCTIONID"]));
            // The update brings TaxDeducted back to the income tax, 100, and the row no longer
            // shows as mismatched.
            Assert.True(facade.UpdateRecordsHavingMismatchTDSAmount(1, branch));
            Assert.Equal(0, facade.GetRecordsHavingMismatchTDSAmount(1, branch).Rows.Count);
            Assert.Equal(100, facade.GetDeductionDetail(id).TaxDeducted);
        }

        [Fact]
        public void Branch_reports_list_their_rows()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            // A PAN of five letters, four digits and a letter, given to two payees so the multiple
            // PAN report lists both.
            string pan = "AAACM" + Unique(4) + "M";
            int payee = NewPayee(branch, pan);
            NewPayee(branch, pan);
            Deduction d = NewDeduction(branch, payee, 1000, 100);
            // A cess of 5 puts the row into the cess report.
            d.SBCess = 5;
            Save(d);

            Assert.Equal(2, facade.GetMultiplePAN(branch, false).Rows.Count);
            Assert.Equal(1, facade.GetSBCessReport(branch, 2, 1, 5).Tables[0].Rows.Count);
            // The payment comes back as a decimal, so the expected value is written 1000m.
            Assert.Equal(1000m, facade.GetEarningDeductions(branch).Rows[0]["PAYMENTMADE"]);
            // The date range of one day either side of Paid takes in the row.
            Assert.Equal(1, facade.GetDeductionDetail(branch, 2, Paid.AddDays(-1), Paid.AddDays(1)).Rows.Count);
            Assert.Equal(pan, facade.GetDeducteePanList(branch, 2, 1, false, false).Single().DeducteePAN);
            Assert.NotEmpty(facade.GetRemittances().Rows);
            Assert.NotEmpty(facade.GetCountries().Rows);
            Assert.NotEmpty(facade.GetTaxSections(branch, 2, 1));
            // Every section returned for the argument 3 is of Form27.
            Assert.All(facade.GetTaxSecs(3), t => Assert.Equal(FormType.Form27, t.FormType));
        }

        [Fact]
        public void A_section_takes_the_rate_of_its_newest_BGL_code()
        {
            // Saves a new BGL code for section 6 with Category2 31.2; GetTaxRate for section 6 is
            // expected to return that rate.
            new TDSRateFacade().SaveTDSRateDetail(new TDSRate { BGLCodeID = -1, BGLCode = "G" + Unique(7), Description = "test", SectionID = 6, Category1 = 30, Category2 = 31.2 });
            Assert.Equal(31.2, new DeductionFacade().GetTaxRate(6));
        }

        [Fact]
        public void Unlinked_deductions_for_auto_link_follow_the_month_and_order()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            int payee = NewPayee(branch);
            int small = Save(NewDeduction(branch, payee, 1000, 100));
            int large = Save(NewDeduction(branch, payee, 5000, 500));
            Deduction june = NewDeduction(branch, payee, 2000, 200);
            // Moves this row into the following month so the month filter below leaves it out.
            june.PaymentDate = june.DeductedDate = new DateTime(2024, 6, 3);
            Save(june);

            // With arguments 5 and 2 the two rows of Paid's month come back larger first; with 5,
            // 1 and true smaller first; with zeros all three rows return.
            Assert.Equal(new[] { large, small }, facade.GetUnlinkedDeductionsAutoLink(branch, 2, 1, 5, 2, false).Select(x => x.DeductionID));
            Assert.Equal(new[] { small, large }, facade.GetUnlinkedDeductionsAutoLink(branch, 2, 1, 5, 1, true).Select(x => x.DeductionID));
            Assert.Equal(3, facade.GetUnlinkedDeductionsAutoLink(branch, 2, 1, 0, 0, false).Count);
        }

        [Fact]
        public void Remittances_report_payments_and_deductors_are_reported_per_branch()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            int payee = NewPayee(branch);
            Deduction remittance = NewDeduction(branch, payee, 9000, 900);
            // A Form27 row with remittance and country ids, read back by the IB report over the
            // days around Paid.
            remittance.FormType = FormType.Form27;
            remittance.RemittanceID = 3;
            remittance.CountryID = 44;
            Save(remittance);
            DataRow ib = facade.GetRemittanceDetails_IB(Paid.AddDays(-1), Paid.AddDays(1), branch, false).Rows.Cast<DataRow>().Single();
            Assert.Equal("UNITED KINGDOM", ib["COUNTRYNAME"]);
            Assert.Equal("Interest payment", ib["REMITTANCENAME"]);

            facade.SaveReportPaymentDetails(new Deduction { BranchId = branch, DeducteeID = payee, PaymentMade = 5000, ServiceTax = 700, SBCess = 25, BillNo = "", BillDate = Paid, ReportPaymentID = -1, NatureOfService = "Rent" });
            // Over today's range the report finds the report payment with one flag pair and
            // nothing with the other.
            Assert.Single(facade.GetReportDetails(branch, 0, DateTime.Today, DateTime.Today, false, true, 0).Rows);
            Assert.Empty(facade.GetReportDetails(branch, 0, DateTime.Today, DateTime.Today, true, false, 0).Rows);
            // The 725 expected is the service tax 700 plus the cess 25 of the report payment.
            Assert.Equal(725m, facade.GetMonthlySTInputCredit(branch, 5).Rows[0]["INPUTCREDIT"]);

            // A TAN of four letters, five digits and a letter, saved on a deductor of the branch
            // so the TAN list contains it.
            string tan = "MUME" + Unique(5) + "E";
            new DeductorFacade().SaveDeductor(DeductorJobsTests.NewDeductor(branch, tan), true, "Quarter1");
            Assert.Contains(tan, facade.GetTANList(branch, false).Rows.Cast<DataRow>().Select(r => (string)r["TAN"]));
        }

        [Fact]
        public void A_head_office_gets_its_own_copy_of_a_branch_payee_once()
        {
            var facade = new DeductionFacade();
            int branch = DeductorJobsTests.NewBranch();
            int head = DeductorJobsTests.NewBranch();
            int payee = NewPayee(branch);
            // Copying the payee to the head office returns a new id as text; calling again returns
            // the same id, so the copy is made once.
            string copy = facade.GetNewDeducteeID(branch, payee, 0, head, 2);
            Assert.NotEqual(payee.ToString(), copy);
            Assert.Equal(copy, facade.GetNewDeducteeID(branch, payee, 0, head, 2));
            // The copy keeps the payee's reference number.
            Assert.Equal(facade.GetCustReferenceNo(payee), facade.GetCustReferenceNo(int.Parse(copy)));

            // An employee of the branch is the one row GetEmployeeDetails returns; the
            // non-employee payee is not in it.
            new DeducteeFacade().SaveEmployeeDetail(DeducteeJobsTests.NewEmployee(branch, "E" + Unique(7)), false);
            Assert.Single(facade.GetEmployeeDetails(branch, 0, true).Rows);
        }

        // Purchase orders -----------------------------------------------------------------------------------

        [Fact]
        public void A_purchase_order_is_saved_used_by_a_deduction_and_then_kept()
        {
            var facade = new PurchaseOrderFacade();
            int branch = DeductorJobsTests.NewBranch();
            int payee = NewPayee(branch);
            // An order of 50000 for the payee, at TDS rate 2.
            var order = new PurchaseOrder { OrderID = -1, OrderNo = "PO" + Unique(5), OrderDate = Paid, OrderAmount = 50000, Narration = "Stores", TDSRate = 2, NextAMCDate = Common.DefaultDate };
            order.DeducteeID = payee;
            Assert.True(facade.SavePurchaseOrderDetail(order));
            Assert.False(facade.SavePurchaseOrderDetail(order));   // the same number again

            // The saved order is found by payee to get the id the facade assigned.
            PurchaseOrder saved = facade.GetPurchaseOrderID(payee).Single();
            Assert.Equal(1, facade.GetPurchaseOrderPagedCount(branch, "", 0, 0, Common.DefaultDate, Common.DefaultDate));
            Assert.Equal(order.OrderNo, facade.GetPurchaseOrderPaged(0, 10, branch, "", 0, 0, Common.DefaultDate, Common.DefaultDate).Single().OrderNo);
            Assert.Equal("Stores", facade.GetPurchaseOrder(saved.OrderID).Narration);

            Deduction d = NewDeduction(branch, payee, 20000, 400);
            d.purchaseOrder = saved;
            Save(d);
            // What remains of the order is its amount less the deduction's payment: 50000 - 20000
            // = 30000.
            Assert.Equal(30000, facade.GetPurchaseOrderAvailableAmount(saved.OrderID, payee).Single().AvailOrderAmount);
            Assert.Equal(1, facade.GetPurchaseOrderDetail(payee, Common.DefaultDate, Common.DefaultDate).Rows.Count);
            Assert.True(facade.GetPurchaseOrder(saved.OrderID).IsUsed);
            // An order used by a deduction cannot be deleted.
            Assert.False(facade.DeletePurchaseOrderDetail(saved.OrderID));

            // A new number lets the same object save as a second order, which is unused, can be
            // deleted, and leaves only the first.
            order.OrderNo = "PO" + Unique(5);
            Assert.True(facade.SavePurchaseOrderDetail(order));
            PurchaseOrder unused = facade.GetPurchaseOrderID(payee).Single(o => o.OrderNo == order.OrderNo);
            Assert.True(facade.DeletePurchaseOrderDetail(unused.OrderID));
            Assert.Single(facade.GetPurchaseOrderID(payee));
        }

        // Reversal requests ---------------------------------------------------------------------------------

        [Fact]
        public void A_reversal_request_is_approved_and_written_to_the_text_file_once()
        {
            var facade = new ReversalRequestFacade();
            int branch = DeductorJobsTests.NewBranch();
            int id = Save(NewDeduction(branch, NewPayee(branch), 1000, 100));
            string user = "u" + Unique(6);

            // The detail text starts with the id and a pipe; it is stored as the request data and
            // read back unchanged below.
            string info = facade.GetDeductiondetail(id, "", "");
            Assert.StartsWith(id + "|", info);
            // Flag 1 marks the deduction as requested for reversal; the saved request then gives
            // approval status 1.
            Assert.Equal(1, facade.UpdateIsReversalRequest(1, id, "ACC1"));
            Assert.Equal(1, facade.SaveRevReqData(id, info, "entered twice", user));
            Assert.Equal(1, facade.GetApporvalStatus(id, branch, 2, 1));
            Assert.Single(facade.GetRequestedReversalData("", "", 0, "", "", "", "", "", branch, "2024-04-01", "2025-03-31", "").Rows);
            Assert.Single(facade.SelectApproveReject(id).Rows);
            Assert.Equal(info, facade.GetReversalRequestData(id));

            // Deleting through the reversal facade removes the deduction and leaves a reversal row
            // for the user on today's date.
            Assert.True(facade.DeleteDeductiondetail(id) > 0);
            Assert.Null(new DeductionFacade().GetDeductionDetail(id));
            Assert.Single(facade.GetReversalData(DateTime.Today, user).Rows);
            // Marking the text as generated for that day and user empties the reversal data, so
            // each row is written once.
            facade.UpdateIsTextGenerated(DateTime.Today, user);
            Assert.Empty(facade.GetReversalData(DateTime.Today, user).Rows);
            // The audit of the branch reports status 2 afterwards.
            Assert.Equal(2, Convert.ToInt32(facade.ReversalRequestAudit(1, branch).Rows[0]["STATUS"]));
        }

        [Fact]
        public void Payments_of_the_user_branches_are_found_for_a_reversal_request_in_the_current_month()
        {
            var facade = new ReversalRequestFacade();
            int branch = DeductorJobsTests.NewBranch();
            int payee = NewPayee(branch);
            Save(NewDeduction(branch, payee, 1000, 100));
            string name = new DeducteeFacade().GetNonEmployees(branch).Single().DeducteeName;
            // Part of the payee's name finds it, returned as the name, a dash and the PAN.
            Assert.Equal(new[] { name + " - " + new DeducteeFacade().GetNonEmployees(branch).Single().PAN }, facade.GetNonEmployeeWithPan(name.Substring(0, 8), branch));
            // A negative id has no assigned branches.
            Assert.Equal(0, facade.GetAssignBranchCount(-5));
            // The current month is accepted for a reversal and three months back is not.
            Assert.Equal(1, facade.ValidateReversalDate(DateTime.Today.Month));
            Assert.Equal(0, facade.ValidateReversalDate(DateTime.Today.AddMonths(-3).Month));
        }

        [Fact]
        public void A_user_of_a_branch_that_pays_no_challans_finds_its_payments_for_reversal()
        {
            string code = "X" + Unique(7);
            // A branch saved with ExcludeChallanPay set, which IsExcludeChallan below reports for
            // its user.
            int branch = new CompanyFacade().SaveCompanyBranch(code, new CompanyBranch
            {
                ID = -1, ParentID = -1, Name = "Branch " + code, Code = code, ExcludeChallanPay = true,
                CompanyAudit = new Audit { UserID = 1, AuditDate = DateTime.Now, AuditType = AuditType.Inserted, AuditRemarks = "test" }
            }, "");
            string name = "r" + Unique(7);
            // The user is tied to the branch through UserBranchID and read back by name for its
            // id.
            new UserFacade().SaveUserDetail(new User { UserName = name, Password = "pw", IsActive = true, UserBranchID = branch }, false, true);
            int user = new UserFacade().GetUserDetail(0, name).UserID;
            int id = Save(NewDeduction(branch, NewPayee(branch), 1000, 100));

            Assert.True(new DeductionFacade().IsExcludeChallan(user));
            Assert.True(new ReversalRequestFacade().DisplayReversalRequest(branch));
            // The search by payment "1000" finds the deduction for this user; "999" finds nothing.
            DataTable found = new ReversalRequestFacade().GetPaymentDetails("", "", 5, "1000", "", "", "", user, "2024-04-01", "2025-03-31", "");
            Assert.Equal(id, Convert.ToInt32(found.Rows.Cast<DataRow>().Single()["DEDUCTIONID"]));
            Assert.Empty(new ReversalRequestFacade().GetPaymentDetails("", "", 5, "999", "", "", "", user, "2024-04-01", "2025-03-31", "").Rows);
        }

        [Fact]
        public void A_rejected_reversal_request_keeps_the_deduction()
        {
            var facade = new ReversalRequestFacade();
            int branch = DeductorJobsTests.NewBranch();
            int id = Save(NewDeduction(branch, NewPayee(branch), 1000, 100));
            facade.UpdateIsReversalRequest(1, id, "ACC1");
            facade.SaveRevReqData(id, facade.GetDeductiondetail(id, "", ""), "check", "u1");

            // Flag 0 withdraws the request: status 3, nothing left to approve or reject, and the
            // deduction kept.
            facade.UpdateIsReversalRequest(0, id, "ACC1");
            Assert.Equal(3, facade.GetApporvalStatus(id, branch, 2, 1));
            Assert.Empty(facade.SelectApproveReject(id).Rows);
            Assert.NotNull(new DeductionFacade().GetDeductionDetail(id));

            // A rejected audit makes the transaction status rejected; after it
            // GetDeductionsWithoutChallan and DisplayReversalRequest turn false.
            facade.SaveDeductionAuditDetails(id, 1, (int)AuditType.Updated, (int)TransactionStatus.Rejected, "rejected", 1, "u1");
            Assert.Equal((int)TransactionStatus.Rejected, facade.GetTransactionStatus(branch, id, 2, 1));
            Assert.False(facade.GetDeductionsWithoutChallan(id));
            Assert.False(facade.DisplayReversalRequest(branch));
            // The branch code row matches the code of the branch from CompanyFacade.
            Assert.Equal(new CompanyFacade().GetCompanyBranch(branch).Code, facade.GetBranchCode(branch, id).Rows[0]["BRANCHCODE"]);
        }
    }
}
