/*
 * Integration tests that drive the customer tax facades against a shared database: customers and
 * their tax payments, direct and indirect tax customers and payments, accounting heads, branch
 * assignment and CIN update. Each test makes its own rows from random branch ids, types and codes,
 * so that counts and pages filtered by branch, type or customer id find only that test's rows.
 * Helpers save a record and then its first audit row as maker with status ToBeApproved. The tests
 * then read the data back through count, paged, detail, duplicate-check, report and delete calls.
 * A later audit row, such as an approval, changes which pending counts include the record.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customer;
using Jalsano.TDS.BusinessObjects.Users;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The customer tax module's jobs (customers and their tax payments, direct and indirect tax,
    /// accounting heads, CIN update) through their facades. Branch ids are made up per test: the
    /// module reads branch rows only for their codes.
    /// </summary>
    [Collection("db")]
    public class CustomerTaxJobsTests
    {
        /// <summary>
        /// Shared by every test. The class sits in the xUnit "db" collection, whose tests run one
        /// after another, so this Random is never used from two threads at once.
        /// </summary>
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Draws a number with exactly the given number of digits, because Next excludes its upper
        /// bound: Unique(4) draws from 1000 to 9999. The largest size used here is 9, which gives
        /// 100000000 to 999999999 and still fits in an int.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();
        /// <summary>
        /// Next(1, 99999) gives 1 to 99998, so branch ids fall between 900001 and 999998.
        /// </summary>
        private static int NewBranch() => 900000 + Rnd.Next(1, 99999);
        // The tax-payment save narrows the branch id to Int16.
        private static int NewSmallBranch() => Rnd.Next(20000, 32768);
        /// <summary>
        /// Today's date as two-digit day, two-digit month and four-digit year, independent of the
        /// machine culture. It is used by the report calls that take string dates, while other
        /// calls take DateTime.Today directly.
        /// </summary>
        private static string Today => DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

        // Customers and their tax payments ----------------------------------------------------

        private static int NewCustomer(CustomerFacade customers, int branch, string name, string tan)
        {
            // The PAN is 5 letters, 4 digits and 1 letter, 10 characters in all. StateID 19 is
            // expected to read back with the state name asserted in the first test.
            int id = customers.SaveCustomerDetail(new Customer { BranchID = branch, Name = name, PAN = "AAAPA" + Unique(4) + "A", TAN = tan, City = "Pune", StateID = 19 });
            // This maker row with ToBeApproved is what makes the customer count as pending until a
            // later row records a decision.
            Assert.True(customers.SaveCustomerAuditTrail(new CustomerAuditTrail { CustomerID = id, UserName = "maker", TransStatus = TransactionStatus.ToBeApproved, Remarks = "new", TransactionDate = DateTime.Now }));
            return id;
        }

        /// <summary>
        /// Saves a challan-type-281 payment dated today, with a three-byte reference document that
        /// the tests read back. No audit row is written, so callers add one when a test needs it.
        /// </summary>
        private static int NewTaxPayment(CustomerTaxPaymentFacade payments, int branch, int customerID, double amount, TypeOfPayment type = TypeOfPayment.PayablebyTaxpayer)
        {
            int id = payments.SaveCustomerTaxPaymentDetail(new CustomerTaxPayment { CustomerID = customerID, BranchID = branch, ChallanType = 281, CustomerTypeOfPayment = (int)type, AmountPaid = amount, CustomerPaidDate = DateTime.Today, TaxRemittedDate = DateTime.Today, AckNo = "ACK" + Unique(5), RefDocument = new byte[] { 1, 2, 3 }, ContentType = 1, Filename = "challan.pdf" });
            Assert.True(id > 0);
            return id;
        }

        /// <summary>
        /// Checks the maker and checker life cycle of an ordinary customer: read back, pending and
        /// total counts, paging, and audit history.
        /// </summary>
        [Fact]
        public void Customers_are_saved_audited_paged_and_read()
        {
            var customers = new CustomerFacade();
            int branch = NewBranch();
            string name = "Customer " + Unique(6);
            int id = NewCustomer(customers, branch, name, "PNEC" + Unique(5) + "C");

            Customer read = customers.GetCustomer(id);
            Assert.Equal(name, read.Name);
            Assert.Equal("MAHARASHTRA", read.StateName);
            // The false flag counts every customer of the branch, and the true flag counts only
            // those still pending. Both are 1 here because the only customer has only its maker
            // row.
            Assert.Equal(1, customers.GetCustomersCount(branch, false));
            Assert.Equal(1, customers.GetCustomersCount(branch, true));

            // Once a checker row with Approved is written, the customer leaves the pending count,
            // and the page shows that latest status.
            Assert.True(customers.SaveCustomerAuditTrail(new CustomerAuditTrail { CustomerID = id, UserName = "checker", TransStatus = TransactionStatus.Approved, Remarks = "ok", TransactionDate = DateTime.Now }));
            Assert.Equal(0, customers.GetCustomersCount(branch, true));
            // This facade's paging starts at index 0. The direct tax lists and the audit lists
            // below start at 1.
            var page = customers.GetCustomerPaged(0, 10, branch, false);
            Assert.Equal(TransactionStatus.Approved, page.Single().CustomerAuditTrail.TransStatus);

            var history = customers.GetCustomerAuditDetails(id);
            // The history returns the audit rows in the order they were written: maker first, then
            // checker.
            Assert.Equal(new[] { "maker", "checker" }, history.Select(h => h.CustomerAuditTrail.UserName));
        }

        /// <summary>
        /// The TAN check returns the name of the customer who holds the TAN, or an empty string
        /// when there is none.
        /// </summary>
        [Fact]
        public void A_TAN_held_by_another_customer_of_the_branch_is_reported()
        {
            var customers = new CustomerFacade();
            int branch = NewBranch();
            string tan = "PNED" + Unique(5) + "D";
            string name = "Holder " + Unique(6);
            int first = NewCustomer(customers, branch, name, tan);

            // Id 0 means a customer not yet saved, so the existing holder is reported. Passing the
            // holder's own id (an edit) or a different branch gives an empty string.
            Assert.Equal(name, customers.CheckDuplicationOfCustomerTAN(tan, branch, 0));
            Assert.Equal("", customers.CheckDuplicationOfCustomerTAN(tan, branch, first));
            Assert.Equal("", customers.CheckDuplicationOfCustomerTAN(tan, NewBranch(), 0));
        }

        /// <summary>
        /// A delete request is refused for a customer who has tax payments and accepted for one who
        /// has none.
        /// </summary>
        [Fact]
        public void A_customer_with_tax_payments_is_not_deleted()
        {
            var customers = new CustomerFacade();
            int branch = NewBranch();
            int paid = NewCustomer(customers, branch, "Paid " + Unique(6), "");
            int unpaid = NewCustomer(customers, branch, "Unpaid " + Unique(6), "");
            NewTaxPayment(new CustomerTaxPaymentFacade(), branch, paid, 500);
            // The trail carries no customer id or status. DeleteCustTaxCheck takes the id as its
            // own argument, and the status it records is checked below.
            var trail = new CustomerAuditTrail { UserName = "maker", TransactionDate = DateTime.Now };

            // A result of 1 means the customer has payments. The delete that follows then removes
            // nothing (returns 0), and the customer is still readable.
            Assert.Equal(1, customers.DeleteCustCheck(paid, trail));
            Assert.Equal(0, customers.DeleteCustomerDetail(paid));
            Assert.Equal(paid, customers.GetCustomer(paid).CustomerID);

            // A result of 0 marks the customer ToBeDeleted. The delete then returns 1, and reading
            // the removed id gives an object with CustomerID 0 rather than null.
            Assert.Equal(0, customers.DeleteCustCheck(unpaid, trail));
            Assert.Equal(TransactionStatus.ToBeDeleted, customers.GetCustomer(unpaid).CustomerAuditTrail.TransStatus);
            Assert.Equal(1, customers.DeleteCustomerDetail(unpaid));
            Assert.Equal(0, customers.GetCustomer(unpaid).CustomerID);
        }

        /// <summary>
        /// Covers a customer's tax payments: customer lookup, payment types, save, read, file,
        /// count, page, audit and the per-challan summary.
        /// </summary>
        [Fact]
        public void Tax_payments_are_saved_paged_read_audited_and_summed()
        {
            var customers = new CustomerFacade();
            var payments = new CustomerTaxPaymentFacade();
            // The small range, 20000 to 32767, stays within the Int16 limit of 32767 mentioned
            // above.
            int branch = NewSmallBranch();
            string name = "Payer " + Unique(6);
            int customer = NewCustomer(customers, branch, name, "");

            // Lookup by the first 8 characters of the name ("Payer " plus two digits). Each match
            // comes back as a JSON string with the name as First and the id, as a string, as
            // Second.
            Assert.Contains(payments.GetCustomers(branch, name.Substring(0, 8), 10), s => s == "{\"First\":\"" + name + "\",\"Second\":\"" + customer + "\"}");
            var types = payments.GetPaymentType();
            // In the payment type list, 281 is flagged as a challan type and 200 is not.
            Assert.Contains(types, t => t.CustomerPaymentID == 281 && t.IsChallanType == 1);
            Assert.Contains(types, t => t.CustomerPaymentID == 200 && t.IsChallanType == 0);

            int id = NewTaxPayment(payments, branch, customer, 1250.50);
            // The second payment uses the assessment type. It is stored as its int value, which
            // reads back as 400 below.
            int assessed = NewTaxPayment(payments, branch, customer, 100, TypeOfPayment.RegularAssessmentRaisedbyITDept);
            // Only the first payment gets an audit row. The count and page below still include
            // both payments.
            Assert.True(payments.SaveTaxAuditTrail(new CustomerTaxPaymentAuditTrail { CustomerTaxPaymentID = id, UserName = "maker", TransStatus = TransactionStatus.ToBeApproved, Remarks = "new", TransactionDate = DateTime.Now }));

            CustomerTaxPayment read = payments.GetCustomerTax(id);
            Assert.Equal(name, read.Name);
            Assert.Equal(1250.50, read.AmountPaid);
            Assert.Equal(400, payments.GetCustomerTax(assessed).CustomerTypeOfPayment);
            Assert.Equal(new byte[] { 1, 2, 3 }, read.RefDocument);
            Assert.Equal("challan.pdf", payments.GetCustomerTaxUploadFile(id).Filename);

            Assert.Equal(2, payments.GetCustomersTaxCount(branch, false));
            Assert.Equal(2, payments.GetCustomerTaxPaymentPaged(0, 10, branch, false).Count);
            Assert.Equal(new[] { "maker" }, payments.GetCustomerTaxAuditDetails(id).Select(a => a.TaxAuditTrail.UserName));

            // Both payments are challan 281, so the summary has a single row summing 1250.50 and
            // 100 to 1350.50.
            DataRow sum = payments.LoadCustomerTaxSummary(branch).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(281, Convert.ToInt32(sum["CHALLANTYPE"]));
            Assert.Equal(1350.50m, Convert.ToDecimal(sum["AMOUNTPAID"]));
        }

        /// <summary>
        /// A payment with no decision can be deleted at once. An approved one is instead sent back
        /// to pending for a checker.
        /// </summary>
        [Fact]
        public void An_approved_tax_payment_goes_to_the_checker_before_it_is_deleted()
        {
            var payments = new CustomerTaxPaymentFacade();
            int branch = NewSmallBranch();
            int customer = NewCustomer(new CustomerFacade(), branch, "Deleting " + Unique(6), "");
            // Neither helper call writes an audit row. Only the second payment gets one, and it
            // records approval.
            int fresh = NewTaxPayment(payments, branch, customer, 10);
            int approved = NewTaxPayment(payments, branch, customer, 20);
            payments.SaveTaxAuditTrail(new CustomerTaxPaymentAuditTrail { CustomerTaxPaymentID = approved, UserName = "checker", TransStatus = TransactionStatus.Approved, TransactionDate = DateTime.Now });
            var trail = new CustomerTaxPaymentAuditTrail { UserName = "maker", Remarks = "wrong", TransactionDate = DateTime.Now };

            // A result of 0 allows a direct delete. That delete returns 1, and the removed payment
            // then reads back with TaxPaymentID 0.
            Assert.Equal(0, payments.DeleteCustTaxCheck(fresh, trail));
            Assert.Equal(1, payments.DeleteCustomerTaxDetail(fresh));
            Assert.Equal(0, payments.GetCustomerTax(fresh).TaxPaymentID);

            // A result of 1 means the approved payment is queued for deletion. It becomes the
            // branch's only pending payment, because the fresh one is already gone.
            Assert.Equal(1, payments.DeleteCustTaxCheck(approved, trail));
            Assert.Equal(1, payments.GetCustomersTaxCount(branch, true));
        }

        // Direct tax ----------------------------------------------------------------------------

        private static CustomerDTaxMaster NewDTaxCustomer(DirectTaxFacade dtax, int branch)
        {
            // CustomerID is a text key ("D" plus 8 digits), separate from the numeric dTaxID that
            // the save returns.
            var customer = new CustomerDTaxMaster { Name = "Direct " + Unique(6), PAN = "AABCD" + Unique(4) + "E", TAN = "MUMD" + Unique(5) + "E", CustomerID = "D" + Unique(8), City = "Mumbai", StateID = 19, PinCode = "400001" };
            // The returned id is stored on the object, because the audit row and the payment
            // helper below both refer to it.
            customer.dTaxID = dtax.SaveDTaxCustomerDetail(customer);
            Assert.True(customer.dTaxID > 0);
            // The master carries no branch; the branch is recorded on this audit row, and the
            // branch filters below read it from there.
            Assert.True(dtax.SaveDTaxCustomerAudit(new CustomerDTaxAudit { dTaxID = customer.dTaxID, Status = TransactionStatus.ToBeApproved, UserName = "maker", Remarks = "new", BranchID = branch }));
            return customer;
        }

        /// <summary>
        /// Income tax 1000, surcharge 0, cess 30 and interest 12 add up to 1042, the TOTAL that the
        /// report tests expect. Section 8 is expected to read back as "194C".
        /// </summary>
        private static CustomerDTaxPayment NewDTaxPayment(DirectTaxFacade dtax, int branch, CustomerDTaxMaster customer, string finacle)
        {
            var payment = new CustomerDTaxPayment { ChallanType = 281, TaxApplicable = 20, PaymentType = 200, DTaxID = customer.dTaxID, NatureOFPay = 8, IncomeTax = 1000, Surcharge = 0, Cess = 30, Interest = 12, FinacleTransID = finacle, date = DateTime.Today, AssessmentYear = "2025-26" };
            payment.DTaxPayID = dtax.SaveCustomerDTaxPayment(payment);
            Assert.True(payment.DTaxPayID > 0);
            // The branch again goes on the audit row. This save returns an int, which must be
            // positive.
            Assert.True(dtax.SaveCustomerDTaxPayAudit(new CustomerDTaxPayAudit { DTaxPayID = payment.DTaxPayID, BranchID = branch, Status = TransactionStatus.ToBeApproved, UserName = "maker", Remarks = "new" }, false) > 0);
            return payment;
        }

        /// <summary>
        /// A filter set only by customer id. Both dates are Common.DefaultDate, which the count and
        /// paged calls accept without excluding today's payment.
        /// </summary>
        private static CustomerDTaxPayment DTaxFilter(string customerID) =>
            new CustomerDTaxPayment { CustomerMaster = new CustomerDTaxMaster { CustomerID = customerID }, PaymentRange = new CustomerPaymentAmount { TransDateFrom = Common.DefaultDate, TransDateTo = Common.DefaultDate } };

        /// <summary>
        /// Covers direct tax customers: count, paging, detail read, lookup and master data.
        /// </summary>
        [Fact]
        public void Direct_tax_customers_are_saved_audited_paged_and_read()
        {
            var dtax = new DirectTaxFacade();
            int branch = NewBranch();
            CustomerDTaxMaster customer = NewDTaxCustomer(dtax, branch);
            var filter = new CustomerDTaxMaster { CustomerID = customer.CustomerID };

            // Branch 0 combined with the pending flag still counts the customer, so branch 0 does
            // not limit the count to one branch.
            Assert.Equal(1, dtax.GetCustomersCount(filter, branch, false, 0, 0, false));
            Assert.Equal(1, dtax.GetCustomersCount(filter, 0, true, 0, 0, false));
            // Paging for direct tax starts at 1. The listed row carries the audit row's branch and
            // status.
            CustomerDTaxMaster listed = dtax.GetCustomerDTaxPaged(filter, 1, 10, branch, false, 0, 0, false).Single();
            Assert.Equal(customer.Name, listed.Name);
            Assert.Equal(branch, listed.customerDTaxAudit.BranchID);
            Assert.Equal(TransactionStatus.ToBeApproved, listed.customerDTaxAudit.Status);

            // Reads by branch and text customer id. LastEditUser comes from the maker audit row.
            CustomerDTaxMaster read = dtax.GetCustomerDTaxMasterDetails(branch, customer.CustomerID, 0);
            Assert.Equal(customer.PAN, read.PAN);
            Assert.Equal("maker", read.LastEditUser);
            // Lookup results are JSON strings whose First value starts with the customer id, a
            // hyphen and the name.
            Assert.Contains(dtax.GetDirectTaxCustomer(customer.CustomerID, branch), s => s.StartsWith("{\"First\":\"" + customer.CustomerID + "-" + customer.Name));

            // Master data is selected by today's string date range and includes the new customer.
            DataTable master = dtax.GetDTaxMasterData(Today, Today, false).Tables[0];
            Assert.Contains(master.Rows.Cast<DataRow>(), r => (string)r["CUSTOMERID"] == customer.CustomerID);
        }

        /// <summary>
        /// The duplicate checks return 1 when another record holds the value and 0 otherwise. The
        /// id argument excludes the record being edited.
        /// </summary>
        [Fact]
        public void A_direct_tax_customer_is_checked_for_duplicate_PAN_TAN_and_customer_id()
        {
            var dtax = new DirectTaxFacade();
            CustomerDTaxMaster customer = NewDTaxCustomer(dtax, NewBranch());

            Assert.Equal(1, dtax.GetIsDuplicatePANTAN(customer.PAN, customer.TAN, 0));
            Assert.Equal(0, dtax.GetIsDuplicatePANTAN(customer.PAN, customer.TAN, customer.dTaxID));
            // The same PAN with a different TAN gives 0, so the PAN and TAN are checked as a pair.
            Assert.Equal(0, dtax.GetIsDuplicatePANTAN(customer.PAN, "MUMX" + Unique(5) + "X", 0));
            Assert.Equal(1, dtax.GetIsDuplicateCustomerID(customer.CustomerID, 0));
            Assert.Equal(0, dtax.GetIsDuplicateCustomerID(customer.CustomerID, customer.dTaxID));
        }

        /// <summary>
        /// CheckApproval stays false while the audit row has no decision, and turns true after an
        /// approval is saved with that row.
        /// </summary>
        [Fact]
        public void A_direct_tax_audit_row_once_approved_is_reported_as_acted_on()
        {
            var dtax = new DirectTaxFacade();
            int branch = NewBranch();
            CustomerDTaxMaster customer = NewDTaxCustomer(dtax, branch);
            // The audit row is taken from the detail read, and its id is what CheckApproval takes.
            CustomerDTaxAudit audit = dtax.GetCustomerDTaxMasterDetails(branch, customer.CustomerID, 0).customerDTaxAudit;

            Assert.False(dtax.CheckApproval(audit.dTaxAuditID));
            // The detail read supplies the audit row; the customer's dTaxID, status and user are
            // set on it before it is saved again.
            audit.dTaxID = customer.dTaxID;
            audit.Status = TransactionStatus.Approved;
            audit.UserName = "checker";
            Assert.True(dtax.SaveDTaxCustomerAudit(audit));
            Assert.True(dtax.CheckApproval(audit.dTaxAuditID));
            // The last flag true counts the now-approved customer.
            Assert.Equal(1, dtax.GetCustomersCount(new CustomerDTaxMaster { CustomerID = customer.CustomerID }, branch, false, 0, 0, true));
        }

        /// <summary>
        /// Covers direct tax payments: filtered count and page, detail read, sections, and form
        /// data.
        /// </summary>
        [Fact]
        public void Direct_tax_payments_are_saved_audited_paged_and_read()
        {
            var dtax = new DirectTaxFacade();
            int branch = NewBranch();
            CustomerDTaxMaster customer = NewDTaxCustomer(dtax, branch);
            CustomerDTaxPayment payment = NewDTaxPayment(dtax, branch, customer, "F" + Unique(9));

            Assert.Equal(1, dtax.GetNumberOfPaymentsMade(DTaxFilter(customer.CustomerID), branch, false, 0));
            CustomerDTaxPayment listed = dtax.GetCustomerDTaxPayDetailsPaged(DTaxFilter(customer.CustomerID), 1, 10, branch, false, 0).Single();
            // The count takes the transaction id and total range as the paged list does (the total is 1042).
            CustomerDTaxPayment other = DTaxFilter(customer.CustomerID); other.FinacleTransID = "X" + Unique(9);
            // A lower total bound of 1100 is above 1042, so neither the count nor the page returns
            // the payment.
            CustomerDTaxPayment above = DTaxFilter(customer.CustomerID); above.PaymentRange.TotalFrom = 1100;
            Assert.Equal((0, 0), (dtax.GetNumberOfPaymentsMade(other, branch, false, 0), dtax.GetCustomerDTaxPayDetailsPaged(other, 1, 10, branch, false, 0).Count));
            Assert.Equal((0, 0), (dtax.GetNumberOfPaymentsMade(above, branch, false, 0), dtax.GetCustomerDTaxPayDetailsPaged(above, 1, 10, branch, false, 0).Count));
            Assert.Equal(1000m, listed.IncomeTax);
            Assert.Equal(customer.Name, listed.CustomerMaster.Name);

            // The detail read is keyed by branch, text customer id and the audit id taken from the
            // paged row.
            CustomerDTaxPayment read = dtax.GetCustomerDTaxPayDetails(branch, customer.CustomerID, listed.audit.DTaxPayAuditID, 0);
            Assert.Equal(payment.FinacleTransID, read.FinacleTransID);
            Assert.Equal("maker", read.CustomerMaster.LastEditUser);

            Assert.Contains(dtax.GetDTaxSections(), s => s.SectionId == 8 && s.SectionName == "194C");
            // The payment's data shows up under Form26 with total 1042, and nothing shows up under
            // Form27 for this branch and day.
            DataTable data = dtax.GetDTaxPayData(Today, Today, branch, (int)FormType.Form26);
            Assert.Equal(1042m, Convert.ToDecimal(data.Rows.Cast<DataRow>().Single()["TOTAL"]));
            Assert.Empty(dtax.GetDTaxPayData(Today, Today, branch, (int)FormType.Form27).Rows);
        }

        /// <summary>
        /// The transaction id check returns 1 when another payment uses the id on the given day.
        /// </summary>
        [Fact]
        public void A_core_banking_transaction_id_is_used_once_a_day_for_direct_tax()
        {
            var dtax = new DirectTaxFacade();
            string finacle = "F" + Unique(9);
            CustomerDTaxPayment payment = NewDTaxPayment(dtax, NewBranch(), NewDTaxCustomer(dtax, NewBranch()), finacle);

            Assert.Equal(1, dtax.GetIsDuplicateFinacleTransID(0, finacle, DateTime.Today));
            // Passing the payment's own id excludes it, giving 0. A different day also gives 0, so
            // the check applies per day.
            Assert.Equal(0, dtax.GetIsDuplicateFinacleTransID(payment.DTaxPayID, finacle, DateTime.Today));
            Assert.Equal(0, dtax.GetIsDuplicateFinacleTransID(0, finacle, DateTime.Today.AddDays(1)));
        }

        /// <summary>
        /// Covers direct tax reports: the payment report and file, customer and payment audit
        /// lists, and daily transactions.
        /// </summary>
        [Fact]
        public void Direct_tax_reports_show_payments_audit_rows_and_daily_transactions()
        {
            var dtax = new DirectTaxFacade();
            int branch = NewBranch();
            CustomerDTaxMaster customer = NewDTaxCustomer(dtax, branch);
            CustomerDTaxPayment payment = NewDTaxPayment(dtax, branch, customer, "F" + Unique(9));

            // The report is filtered by branch, customer id, challan 281 and dTaxID, and returns
            // just this payment.
            DataTable report = dtax.GetDTaxPayReport(branch, customer.CustomerID, 281, 0, customer.dTaxID, 0);
            Assert.Equal(payment.DTaxPayID, Convert.ToInt32(report.Rows.Cast<DataRow>().Single()["DTAXPAYID"]));
            Assert.Equal(payment.FinacleTransID, dtax.GetCustomerDtaxFile(branch, customer.CustomerID, 281, payment.DTaxPayID, 0, 0).FinacleTransID);

            // With true, the audit count and list are for customers, keyed by dTaxID with challan
            // 0. With false, they are for payments, keyed by DTaxPayID with challan 281.
            Assert.Equal(1, dtax.GetCustomerDTaxAuditCount(true, customer.dTaxID, "", "", 0));
            Assert.Equal("maker", dtax.GetCustomerAuditListPaged(1, 10, true, customer.dTaxID, "", "", 0).Single().CustomerMaster.customerDTaxAudit.UserName);
            Assert.Equal(1, dtax.GetCustomerDTaxAuditCount(false, payment.DTaxPayID, "", "", 281));
            Assert.Equal(1000m, dtax.GetCustomerAuditListPaged(1, 10, false, payment.DTaxPayID, "", "", 281).Single().IncomeTax);

            DataTable daily = dtax.GetDTaxDailyTransactions(Today, Today, true).Tables[0];
            Assert.Contains(daily.Rows.Cast<DataRow>(), r => (string)r["FINACLETRANSID"] == payment.FinacleTransID);
            // The branch-wise daily total for this branch is the one payment's 1042.
            DataRow byBranch = dtax.GetDTaxDailyTransactionsBranchWise(DateTime.Today, DateTime.Today, branch).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(1042m, Convert.ToDecimal(byBranch["TOTAL"]));
        }

        // Indirect tax --------------------------------------------------------------------------

        private static IndirectTax NewITaxCustomer(IndirectTaxFacade itax, int branch)
        {
            // Unlike the direct tax master, this master carries its own BranchID, which the
            // read-back test checks.
            var customer = new IndirectTax { AssesseeCode = "AAACI" + Unique(4) + "EM001", ComName = "Pune-I", ComCode = "P1", DivCode = "D2", RangeCode = "R3", Name = "Indirect " + Unique(6), City = "Pune", StateID = 19, CustomerID = "I" + Unique(8), BranchID = branch };
            customer.ItaxID = itax.SaveIndirectTaxDetail(customer);
            Assert.True(customer.ItaxID > 0);
            // The audit row also records the customer id and the branch.
            Assert.True(itax.SaveCustomerItaxAuditTrail(new IndirectTaxAuditTrail { ItaxID = customer.ItaxID, Status = TransactionStatus.ToBeApproved, UserName = "maker", Remarks = "new", CustomerID = customer.CustomerID, BranchID = branch }));
            return customer;
        }

        /// <summary>
        /// AmtPay1 700 plus AmtPay2 50 gives the total of 750 that the tests expect. The
        /// accounting-head test passes its own type and tax code here so that its head counts as
        /// used.
        /// </summary>
        private static IndirectTaxPayment NewITaxPayment(IndirectTaxFacade itax, int branch, IndirectTax customer, int paymentType, string code, string finacle)
        {
            var payment = new IndirectTaxPayment { BranchID = branch, PaymentType = paymentType, ItaxID = customer.ItaxID, AccCode1 = code, AmtPay1 = 700, AmtPay2 = 50, FinacleTransID = finacle, date = DateTime.Today };
            payment.ItaxPayID = itax.SaveIndirectTaxPayDetail(payment);
            Assert.True(payment.ItaxPayID > 0);
            Assert.True(itax.SaveItaxPayAuditTrail(new IndirectTaxPayAuditTrail { ItaxPayID = payment.ItaxPayID, BranchID = branch, Status = TransactionStatus.ToBeApproved, UserName = "maker", Remarks = "new" }));
            return payment;
        }

        /// <summary>
        /// The dates sit on the payment itself rather than in a nested range, and both are
        /// Common.DefaultDate, as in the direct tax filter.
        /// </summary>
        private static IndirectTaxPayment ITaxFilter(string customerID) =>
            new IndirectTaxPayment { IndirectTaxMaster = new IndirectTax { CustomerID = customerID }, TransDateFrom = Common.DefaultDate, TransDateTo = Common.DefaultDate };

        [Fact]
        public void Indirect_tax_customers_are_saved_audited_paged_and_looked_up()
        {
            var itax = new IndirectTaxFacade();
            int branch = NewBranch();
            IndirectTax customer = NewITaxCustomer(itax, branch);
            // The customer id is nested in IndirectCustomerMaster, unlike the direct tax filter.
            var filter = new IndirectTax { IndirectCustomerMaster = new IndirectTax { CustomerID = customer.CustomerID } };

            Assert.Equal(1, itax.GetCustomersItaxCount(filter, branch, false, 0, 0, false));
            // Starts at index 0, with the pending flag set and branch 0, and still finds the new
            // customer. The state name is expected as in the customer test.
            IndirectTax listed = itax.GetCustomerITaxPaged(filter, 0, 10, true, 0, 0, 0, false).Single();
            Assert.Equal(customer.AssesseeCode, listed.AssesseeCode);
            Assert.Equal("MAHARASHTRA", listed.StateName);
            Assert.Equal(TransactionStatus.ToBeApproved, listed.IndirectTaxAuditTrail.Status);

            IndirectTax read = itax.GetCustomerItax(customer.ItaxID);
            Assert.Equal(customer.Name, read.Name);
            Assert.Equal(branch, read.BranchID);

            Assert.Contains(itax.GetItaxCustomers(branch, customer.Name, 10), s => s.StartsWith("{\"First\":\"" + customer.Name + "\""));
            // The assessee-code lookup returns exactly one JSON string, with the code as First and
            // ComName as Second.
            Assert.Equal(new[] { "{\"First\":\"" + customer.AssesseeCode + "\",\"Second\":\"Pune-I\"}" }, itax.GetItaxCustomerAssesseCodes(branch, customer.AssesseeCode, 10, customer.Name));
            Assert.Contains(itax.GetITaxMasterData(Today, Today, false).Tables[0].Rows.Cast<DataRow>(), r => (string)r["CUSTOMERID"] == customer.CustomerID);
        }

        [Fact]
        public void An_assessee_code_already_held_is_reported()
        {
            var itax = new IndirectTaxFacade();
            IndirectTax customer = NewITaxCustomer(itax, NewBranch());

            // This check takes no id to exclude, so it reports 1 even when asked about the
            // holder's own code.
            Assert.Equal(1, itax.GetIsDuplicateAssesseeCode(customer.AssesseeCode));
            Assert.Equal(0, itax.GetIsDuplicateAssesseeCode("ZZZZZ" + Unique(4) + "EM001"));
        }

        /// <summary>
        /// An audit row counts as acted on once a later audit row with a decision exists for the
        /// same customer.
        /// </summary>
        [Fact]
        public void An_indirect_tax_audit_row_followed_by_a_decision_is_reported_as_acted_on()
        {
            var itax = new IndirectTaxFacade();
            int branch = NewBranch();
            IndirectTax customer = NewITaxCustomer(itax, branch);
            // The id of the maker's row is taken before the decision, and that same id is checked
            // again afterwards.
            int auditID = itax.GetCustomerItax(customer.ItaxID).IndirectTaxAuditTrail.ItaxAuditID;

            Assert.False(itax.CheckApproval(auditID));
            itax.SaveCustomerItaxAuditTrail(new IndirectTaxAuditTrail { ItaxID = customer.ItaxID, Status = TransactionStatus.Approved, UserName = "checker", CustomerID = customer.CustomerID, BranchID = branch });
            Assert.True(itax.CheckApproval(auditID));
        }

        [Fact]
        public void Indirect_tax_payments_are_saved_audited_paged_and_read()
        {
            var itax = new IndirectTaxFacade();
            int branch = NewBranch();
            IndirectTax customer = NewITaxCustomer(itax, branch);
            IndirectTaxPayment payment = NewITaxPayment(itax, branch, customer, 1, "0038", "F" + Unique(9));

            Assert.Equal(1, itax.GetItaxPayCount(ITaxFilter(customer.CustomerID), branch, false, 0));
            IndirectTaxPayment listed = itax.GetITaxPayPaged(ITaxFilter(customer.CustomerID), 0, 10, branch, false, 0).Single();
            // The count takes the transaction id and total range as the paged list does (the total is 750).
            IndirectTaxPayment other = ITaxFilter(customer.CustomerID); other.FinacleTransID = "X" + Unique(9);
            // A lower total bound of 800 is above the 750 total, so nothing matches.
            IndirectTaxPayment above = ITaxFilter(customer.CustomerID); above.ItaxTotalFrom = 800;
            Assert.Equal((0, 0), (itax.GetItaxPayCount(other, branch, false, 0), itax.GetITaxPayPaged(other, 0, 10, branch, false, 0).Count));
            Assert.Equal((0, 0), (itax.GetItaxPayCount(above, branch, false, 0), itax.GetITaxPayPaged(above, 0, 10, branch, false, 0).Count));
            Assert.Equal("0038", listed.AccCode1);
            Assert.Equal(700m, listed.AmtPay1);

            // The single-payment read brings in the customer's assessee code and takes the maker
            // from the audit trail.
            IndirectTaxPayment read = itax.GetItaxPay(payment.ItaxPayID);
            Assert.Equal(customer.AssesseeCode, read.AssesseeCode);
            Assert.Equal("maker", read.LastEditUser);
            DataTable data = itax.GetITaxPayData(Today, Today, branch);
            Assert.Equal(750m, Convert.ToDecimal(data.Rows.Cast<DataRow>().Single()["TOTAL"]));
        }

        [Fact]
        public void A_core_banking_transaction_id_is_used_once_a_day_for_indirect_tax()
        {
            var itax = new IndirectTaxFacade();
            int branch = NewBranch();
            string finacle = "F" + Unique(9);
            IndirectTaxPayment payment = NewITaxPayment(itax, branch, NewITaxCustomer(itax, branch), 1, "0038", finacle);

            // Same rule as for direct tax: 1 for a new payment reusing the id today, and 0 when
            // the id passed is the payment that holds it.
            Assert.Equal(1, itax.GetIsDuplicateFinacleTransID(0, finacle, DateTime.Today));
            Assert.Equal(0, itax.GetIsDuplicateFinacleTransID(payment.ItaxPayID, finacle, DateTime.Today));
        }

        [Fact]
        public void Indirect_tax_reports_show_payments_audit_rows_and_daily_transactions()
        {
            var itax = new IndirectTaxFacade();
            int branch = NewBranch();
            IndirectTax customer = NewITaxCustomer(itax, branch);
            // Payment type 2 with code 0039. The report and the payment audit calls below filter
            // on type 2.
            IndirectTaxPayment payment = NewITaxPayment(itax, branch, customer, 2, "0039", "F" + Unique(9));

            DataTable report = itax.GetITaxPayReport(branch, customer.CustomerID, 2, 0, customer.ItaxID);
            Assert.Equal(payment.ItaxPayID, Convert.ToInt32(report.Rows.Cast<DataRow>().Single()["ITAXPAYID"]));
            Assert.Equal(payment.FinacleTransID, itax.GetCustomerItaxFile(branch, customer.CustomerID, 2, payment.ItaxPayID, 0).FinacleTransID);

            // The true lists are keyed by ItaxID; the false lists are keyed by ItaxPayID and
            // payment type.
            Assert.Equal(1, itax.GetCustomerITaxAuditCount(true, customer.ItaxID, "", "", 0));
            Assert.Equal(customer.AssesseeCode, itax.GetCustomerIAuditListPaged(1, 10, true, customer.ItaxID, "", "", 0).Single().IndirectTaxMaster.AssesseeCode);
            Assert.Equal(1, itax.GetCustomerITaxAuditCount(false, payment.ItaxPayID, "", "", 2));
            Assert.Equal("0039", itax.GetCustomerIAuditListPaged(1, 10, false, payment.ItaxPayID, "", "", 2).Single().AccCode1);

            Assert.Contains(itax.GetITaxDailyTransactions(Today, Today, true).Tables[0].Rows.Cast<DataRow>(), r => (string)r["FINACLETRANSID"] == payment.FinacleTransID);
            DataRow byBranch = itax.GetITaxDailyTransactionsBranchWise(DateTime.Today, DateTime.Today, branch).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(750m, Convert.ToDecimal(byBranch["TOTAL"]));
        }

        // Accounting heads ----------------------------------------------------------------------

        [Fact]
        public void Accounting_heads_are_saved_paged_read_and_offered_as_payment_codes()
        {
            var heads = new AccountingHeadsFacade();
            // A made-up type from 100001 to 199999, so that counts and pages by type see only this
            // test's head.
            int type = 100000 + Rnd.Next(1, 99999);
            string code = Unique(6);
            int id = heads.SaveAccountingHeads(new AccountingHeads { PaymentType = type, PaymentName = "Excise " + code, TaxCode = "T" + code, InterestCode = "I" + code, PenaltyCode = "P" + code });

            Assert.Equal("I" + code, heads.GetAccountingHeadsByPayCode(id).InterestCode);
            Assert.Equal(1, heads.GetAccountingHeadsCounts(type));
            Assert.Equal("P" + code, heads.GetAccountingHeadsPaged(0, 10, type).Single().PenaltyCode);
            // Payment codes come back as one JSON string: the name, tax, interest and penalty
            // codes joined by hyphens. The type is passed as a string.
            Assert.Equal(new[] { "{\"First\":\"Excise " + code + "-T" + code + "-I" + code + "-P" + code + "\"}" },
                         new IndirectTaxFacade().GetItaxPaymentCodes("Excise " + code, 10, type.ToString()));
        }

        [Fact]
        public void A_payment_code_held_by_another_head_of_the_type_is_reported()
        {
            var heads = new AccountingHeadsFacade();
            int type = 100000 + Rnd.Next(1, 99999);
            string code = Unique(6);
            int id = heads.SaveAccountingHeads(new AccountingHeads { PaymentType = type, PaymentName = "Service", TaxCode = "T" + code, InterestCode = "I" + code, PenaltyCode = "P" + code });

            // Returns 1 when another head of the same type holds the code, which here is the
            // interest code. Returns 0 when the head's own id is passed or the type differs.
            Assert.Equal(1, heads.CheckDuplicatePaymentCode(0, type, "I" + code));
            Assert.Equal(0, heads.CheckDuplicatePaymentCode(id, type, "I" + code));
            Assert.Equal(0, heads.CheckDuplicatePaymentCode(0, type + 1, "I" + code));
        }

        /// <summary>
        /// A head whose tax code is used by a payment is kept; an unused head is deleted, after
        /// which its read gives null.
        /// </summary>
        [Fact]
        public void An_accounting_head_named_by_a_payment_is_not_deleted()
        {
            var heads = new AccountingHeadsFacade();
            int type = 100000 + Rnd.Next(1, 99999);
            string code = Unique(6);
            int used = heads.SaveAccountingHeads(new AccountingHeads { PaymentType = type, PaymentName = "Used", TaxCode = "T" + code, InterestCode = "I" + code, PenaltyCode = "P" + code });
            // This head has only a tax code, so its interest and penalty codes are passed as empty
            // strings to the delete.
            int free = heads.SaveAccountingHeads(new AccountingHeads { PaymentType = type, PaymentName = "Free", TaxCode = "X" + code });
            var itax = new IndirectTaxFacade();
            int branch = NewBranch();
            // The payment's type and code are the head's type and tax code, which is what marks
            // the head as used.
            NewITaxPayment(itax, branch, NewITaxCustomer(itax, branch), type, "T" + code, "F" + Unique(9));

            Assert.Equal(0, heads.DeleteAccountingHeads(used, type, "T" + code, "I" + code, "P" + code));
            Assert.NotNull(heads.GetAccountingHeadsByPayCode(used));
            Assert.Equal(1, heads.DeleteAccountingHeads(free, type, "X" + code, "", ""));
            Assert.Null(heads.GetAccountingHeadsByPayCode(free));
        }

        // Branches assigned for the module ------------------------------------------------------

        private static int NewUser(string name) =>
            new UserFacade().SaveUserDetail(new User { UserName = name, Password = "pw-" + name, IsActive = true, UserBranchID = NewBranch(), IsChecker = true }, false, true);

        /// <summary>
        /// Assigns branches to a user one at a time and in a batch, then reads them back page by
        /// page.
        /// </summary>
        [Fact]
        public void Branches_are_assigned_to_users_for_the_module()
        {
            var assign = new AssignBranchCusFacade();
            string name = "cus" + Unique(7);
            int user = NewUser(name);
            int first = NewBranch(), second = NewBranch();
            // The user name is found, and before any assignment the user is reported as
            // unassigned.
            Assert.Equal(1, assign.ValidateUserName(name));
            Assert.False(new DirectTaxFacade().UserISAssigned(user));

            // 'Y' assigns the branch. GetBranchIDs returns the ids as strings.
            assign.SaveDeleteAssignData(name, first, 'Y');
            Assert.Equal(new[] { first.ToString() }, assign.GetBranchIDs(name));
            // The batch is entries separated by semicolons, each holding user, branch and flag.
            // Here it adds the second branch and, with 'N', removes the first.
            assign.SaveDeleteAsgnBranchData(name + "," + second + ",Y;" + name + "," + first + ",N");

            int count;
            // The out count is the number of matching users. BRANCHIDS holds the one branch that
            // is left.
            DataTable users = assign.GetUsersPageWise(1, 10, name, out count);
            Assert.Equal(1, count);
            Assert.Equal(second.ToString(), users.Rows.Cast<DataRow>().Single()["BRANCHIDS"]);
            Assert.True(new DirectTaxFacade().UserISAssigned(user));
        }

        /// <summary>
        /// With branch 0, the pending flag and a user id, the count includes only customers whose
        /// audit branch is assigned to that user.
        /// </summary>
        [Fact]
        public void A_checker_sees_the_waiting_direct_tax_customers_of_his_assigned_branches_only()
        {
            var dtax = new DirectTaxFacade();
            string name = "chk" + Unique(7);
            int user = NewUser(name);
            int mine = NewBranch(), other = NewBranch();
            // Only the branch "mine" is assigned. The customer saved under the other branch must
            // not be counted.
            new AssignBranchCusFacade().SaveDeleteAssignData(name, mine, 'Y');
            CustomerDTaxMaster inMine = NewDTaxCustomer(dtax, mine);
            CustomerDTaxMaster inOther = NewDTaxCustomer(dtax, other);

            Assert.Equal(1, dtax.GetCustomersCount(new CustomerDTaxMaster { CustomerID = inMine.CustomerID }, 0, true, 0, user, false));
            Assert.Equal(0, dtax.GetCustomersCount(new CustomerDTaxMaster { CustomerID = inOther.CustomerID }, 0, true, 0, user, false));
        }

        // CIN update ----------------------------------------------------------------------------

        [Fact]
        public void The_CIN_of_direct_and_indirect_tax_payments_is_updated()
        {
            // The CIN update lists today's payments of each kind and stores a challan reference,
            // code and file for each.
            var cin = new CinUpdateFacade();
            var dtax = new DirectTaxFacade();
            var itax = new IndirectTaxFacade();
            int branch = NewBranch();
            CustomerDTaxPayment dpay = NewDTaxPayment(dtax, branch, NewDTaxCustomer(dtax, branch), "F" + Unique(9));
            IndirectTaxPayment ipay = NewITaxPayment(itax, branch, NewITaxCustomer(itax, branch), 1, "0038", "F" + Unique(9));
            string challan = "C" + Unique(6);

            // Today's direct tax list includes the new payment.
            Assert.Contains(cin.GetCustomerDtaxCinUpdate(DateTime.Today).Rows.Cast<DataRow>(), r => Convert.ToInt32(r["DTAXPAYID"]) == dpay.DTaxPayID);
            // The stored reference reads back as CharRefNO. The file read is called with an empty
            // customer id and zero filters.
            Assert.True(cin.CustomerDtaxCinUpdate(dpay.DTaxPayID, challan, "B1", new byte[] { 9 }, "d.pdf"));
            Assert.Equal(challan, dtax.GetCustomerDtaxFile(branch, "", 0, dpay.DTaxPayID, 0, 0).CharRefNO);

            Assert.Contains(cin.GetCustomerItaxCinUpdate(DateTime.Today).Rows.Cast<DataRow>(), r => Convert.ToInt32(r["ITAXPAYID"]) == ipay.ItaxPayID);
            // For indirect tax, the stored file name reads back on the payment.
            Assert.True(cin.CustomerItaxCinUpdate(ipay.ItaxPayID, challan, "B2", new byte[] { 8 }, "i.pdf"));
            Assert.Equal("i.pdf", itax.GetItaxPay(ipay.ItaxPayID).FileName);
            // Id 0 matches no payment, so the update returns false.
            Assert.False(cin.CustomerItaxCinUpdate(0, challan, "B2", new byte[] { 8 }, "i.pdf"));
        }
    }
}
