/*
 * Integration tests for the MIS and TDS data report facades. Each test writes its own branches,
 * payees, deductions and challans through the business facades, then checks only the report rows
 * that carry its branch code or ids. The setup helpers assert that every save returned a positive
 * id, so a failed insert stops a test before any report is read. The Books fixture gives most
 * tests one shape: 250 of tax deducted in two rows and a 300 challan linked to the 200 row only.
 * That leaves 100 of challan balance and 50 of tax unpaid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.TDS.BusinessObjects.Form15GH;
using Jalsano.TDS.BusinessObjects.Users;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The MIS registers and reports (MISReportFacade) and the TDS data reports (TdsDataFacade), on
    /// deductions, challans, salaries and declarations the tests enter through their facades.
    /// </summary>
    [Collection("db")]
    public class ReportJobsTests
    {
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Yields a number with exactly the requested digit count; for 7 the range is 1000000 to
        /// 9999999, because the upper bound of Random.Next is exclusive. Prefixed codes built from
        /// it make clashes with rows left by other tests unlikely.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();
        /// <summary>
        /// Cast once because the report facades take the form as an int, while the entity builders
        /// take a FormType.
        /// </summary>
        private const int Form26 = (int)FormType.Form26;
        private static readonly DateTime Paid = new DateTime(2024, 5, 10);
        private static readonly DateTime Remitted = new DateTime(2024, 5, 20);
        /// <summary>
        /// Passed wherever a date bound should not apply: the challan register call with None
        /// returns the row that a later from-date drops.
        /// </summary>
        private static readonly DateTime None = Common.DefaultDate;

        /// <summary>
        /// Audits are stamped with user 1 and the current time unless a date is given. The SB test
        /// passes a fixed date so it can assert the formatted audit date.
        /// </summary>
        private static Audit NewAudit(AuditType type, DateTime? on = null) =>
            new Audit { UserID = 1, AuditDate = on ?? DateTime.Now, AuditType = type, AuditRemarks = "test" };

        /// <summary>
        /// Returns the code along with the id because most reports identify a branch only by
        /// BRANCHCODE. -1 is passed when no parent is wanted.
        /// </summary>
        private static (int ID, string Code) NewBranch(int parent = -1, bool zonal = false)
        {
            string code = "R" + Unique(7);
            int id = DeductorJobsTests.NewBranch(zonal, parentID: parent, code: code);
            Assert.True(id > 0);
            return (id, code);
        }

        /// <summary>
        /// The reference is returned so that reports keyed by customer reference, such as the
        /// interest and summary reports, can be queried for this payee.
        /// </summary>
        private static (int ID, string Reference) NewPayee(int branch, string pan = null)
        {
            string reference = "P" + Unique(7);
            return (DeductionJobsTests.NewPayee(branch, pan, reference: reference), reference);
        }

        /// <summary>
        /// Inserts a new deduction (id -1) with the same date for payment and deduction and the
        /// same rate in both rate fields. At the default rate 1, the Books payment of 20000 carries
        /// 200 of tax. The defaults give a form 26, first-quarter, section 8 row dated Paid.
        /// </summary>
        private static int NewDeduction(int branch, int deductee, double payment, double tax, double rate = 1, int section = 8,
            FormType form = FormType.Form26, Quarter quarter = Quarter.Quarter1, DateTime? on = null, Audit audit = null, char ratePer = 'A')
        {
            DateTime date = on ?? Paid;
            int id = new DeductionFacade().SaveDeductionDetail(new Deduction
            {
                DeductionID = -1, BranchId = branch, FormType = form, Quarter = quarter, DeducteeID = deductee, SectionID = section,
                PaymentMade = payment, PaymentDate = date, DeductedDate = date, IncomeTaxRate = rate, TaxDeductedRate = rate,
                IncomeTax = tax, TaxDeducted = tax, Mode = "A", UTN = "", TDSRateasPer = ratePer, DeductionAudit = audit
            }, false, 2024);
            Assert.True(id > 0);
            return id;
        }

        /// <summary>
        /// A new challan is dated Remitted unless another date is given, and is paid in cash. The
        /// whole amount goes into both IncomeTax and the total, and it gets a fresh five-digit bank
        /// number. The nil flag stays "N" except for the zero-TDS test's nil challan.
        /// </summary>
        private static int NewChallan(int branch, double amount, DateTime? paid = null, int section = 8,
            Quarter quarter = Quarter.Quarter1, string nil = "N")
        {
            int id = new ChallanFacade().SaveChallan(new Challan
            {
                ChallanID = -1, BranchID = branch, FormType = FormType.Form26, Quarter = quarter, SectionID = section,
                ModeOfPayment = ModeOfPayment.Cash, BankChallanNumber = Unique(5), ChallanPaidDate = paid ?? Remitted,
                IncomeTax = amount, TotalChallanAmount = amount, MinorHead = 200, IsNillChallan = nil,
                ChallanAudit = NewAudit(AuditType.Inserted)
            });
            Assert.True(id > 0);
            return id;
        }

        /// <summary>
        /// A branch with one payee and two 194C deductions paid on 10 May 2024: 200 of tax on 20000,
        /// paid by a challan of 300 (20 May) that it is linked to, and 50 on 5000 that no challan pays.
        /// </summary>
        private sealed class Books
        {
            public int Branch, Payee, Linked, Unlinked, Challan;
            public string Code, Reference;

            /// <summary>
            /// Both deductions and the challan must exist before Link ties the challan to the 200
            /// deduction only. That leaves 300 - 200 = 100 of the challan unused and the 50
            /// deduction unpaid, the figures the reports are checked against.
            /// </summary>
            public Books(Audit linkedAudit = null)
            {
                (Branch, Code) = NewBranch();
                (Payee, Reference) = NewPayee(Branch);
                // Only this deduction gets the caller's audit, so the SB audit report has a known
                // date to show for it.
                Linked = NewDeduction(Branch, Payee, 20000, 200, audit: linkedAudit);
                Unlinked = NewDeduction(Branch, Payee, 5000, 50);
                Challan = NewChallan(Branch, 300);
                EReturnJobsTests.Link(Branch, Challan, Linked);
            }

            /// <summary>
            /// Narrows an all-branch report to this fixture's rows. The table needs a BRANCHCODE
            /// column, or the DataRow indexer throws.
            /// </summary>
            public List<DataRow> Of(DataTable table) =>
                table.Rows.Cast<DataRow>().Where(r => Convert.ToString(r["BRANCHCODE"]) == Code).ToList();
        }

        /// <summary>
        /// These helpers go through Convert, so integer, decimal and double columns all compare the
        /// same way against decimal and int expectations.
        /// </summary>
        private static decimal Sum(IEnumerable<DataRow> rows, string column) => rows.Sum(r => Convert.ToDecimal(r[column]));
        private static List<int> Ids(IEnumerable<DataRow> rows) => rows.Select(r => Convert.ToInt32(r["DEDUCTIONID"])).ToList();
        private static List<DataRow> RowsOf(DataTable table) => table.Rows.Cast<DataRow>().ToList();

        // MISReportFacade: registers ---------------------------------------------------------------

        [Fact]
        public void The_challan_deduction_and_payment_registers_show_the_entered_figures()
        {
            var mis = new MISReportFacade();
            var b = new Books();

            // The one challan shows its 300 total, the 200 linked to it and the 100 left.
            DataRow challan = RowsOf(mis.GetMISChallansRegisterDetails(b.Branch, Form26, 1, "194C", None, None)).Single();
            Assert.Equal((300m, 200m, 100m), (Convert.ToDecimal(challan["CHALLANTOTAL"]), Convert.ToDecimal(challan["LINKEDAMOUNT"]), Convert.ToDecimal(challan["BALANCE"])));
            // A from-date after the challan drops the row, and so does a different section, so
            // both filters are applied.
            Assert.Empty(RowsOf(mis.GetMISChallansRegisterDetails(b.Branch, Form26, 1, "194C", new DateTime(2024, 6, 1), None)));
            Assert.Empty(RowsOf(mis.GetMISChallansRegisterDetails(b.Branch, Form26, 1, "194A", None, None)));
            // The CBI variant takes a month (5) instead of a quarter and finds the same challan.
            Assert.Equal(b.Challan, Convert.ToInt32(RowsOf(mis.GetMISChallansRegisterDetailsCBI(b.Branch, Form26, 5, "", 1)).Single()["CHALLANID"]));

            // Each value picks its own procedure (generic, CBI, IB, AB); all take the same filters.
            foreach (int value in new[] { 0, 1, 2, 3 })
            {
                List<DataRow> all = RowsOf(mis.GetMISDeductionRegisterDetails(b.Branch, Form26, 1, "", "194C", None, None, false, value, false));
                // Rows come back in insertion order, Linked before Unlinked, and add up to 200 +
                // 50 = 250.
                Assert.Equal(new[] { b.Linked, b.Unlinked }, Ids(all));
                Assert.Equal(250m, Sum(all, "TOTALDEDUCTED"));
                // With the unlinked flag set and Remitted as the upper bound, only the 50
                // deduction remains, because the challan pays the 200 one.
                Assert.Equal(new[] { b.Unlinked }, Ids(RowsOf(mis.GetMISDeductionRegisterDetails(b.Branch, Form26, 1, "", "", None, Remitted, true, value, false))));
                Assert.Empty(RowsOf(mis.GetMISDeductionRegisterDetails(b.Branch, Form26, 1, "", "", None, None, false, value, true)));
            }

            // Form 26 reads the 26Q month register, any other form the 24Q one.
            Assert.Equal(new[] { b.Linked, b.Unlinked }, Ids(RowsOf(mis.GetMISDeductionRegisterDetailsCBI(b.Branch, Form26, 5, "", 1))));
            // A Form 24 salary deduction for an employee fills the 24Q register. Its row carries
            // the designation the employee builder gave.
            var (_, employee) = SalaryJobsTests.NewEmployee(branch: b.Branch);
            int salary = NewDeduction(b.Branch, employee, 50000, 5000, 10, section: 2, form: FormType.Form24);
            DataRow salaryRow = RowsOf(mis.GetMISDeductionRegisterDetailsCBI(b.Branch, (int)FormType.Form24, 5, "", 1)).Single();
            Assert.Equal((salary, "Clerk"), (Convert.ToInt32(salaryRow["DEDUCTIONID"]), Convert.ToString(salaryRow["DESIGNATION"])));

            // Between Paid and Remitted, only the linked deduction appears in the payment
            // register, joined to its challan's 300 total.
            DataRow payment = RowsOf(mis.GetMISTDSPaymentRegisterDetails(b.Branch, Form26, 1, "", "", Paid, Remitted)).Single();
            Assert.Equal((b.Linked, 200m, 300m), (Convert.ToInt32(payment["DEDUCTIONID"]), Convert.ToDecimal(payment["TOTALDEDUCTED"]), Convert.ToDecimal(payment["CHALLANTOTAL"])));
        }

        [Fact]
        public void The_TDS_register_selection_picks_furnished_unfurnished_or_all_deductions()
        {
            var mis = new MISReportFacade();
            var b = new Books();
            // Type 1 lists furnished deductions, 2 unfurnished ones and 3 all of them, as the
            // counts before and after the bulk update show. The last argument filters by deductee,
            // and 0 applies no filter.
            Func<int, List<int>> register = type => Ids(RowsOf(mis.GetTDSRegisterDetails(type, b.Branch, Form26, None, None, "", 0)));
            Assert.Equal((0, 2, 2), (register(1).Count, register(2).Count, register(3).Count));

            // Stamping every quarter-one deduction of the branch with an e-return id moves both
            // deductions from unfurnished to furnished.
            new EReturnFacade().UpdateDeductionEReturnIDInBulk(b.Branch, Form26, 1, false, 2009);
            Assert.Equal((2, 0, 2), (register(1).Count, register(2).Count, register(3).Count));
            // A deductee id other than the payee's yields no rows.
            Assert.Empty(RowsOf(mis.GetTDSRegisterDetails(3, b.Branch, Form26, None, None, "", b.Payee + 1)));
        }

        // MISReportFacade: branch and statement reports ------------------------------------------------

        [Fact]
        public void Branch_reports_give_the_tax_deducted_remitted_and_still_required()
        {
            var mis = new MISReportFacade();
            var b = new Books();

            // The branch shows 250 deducted against the full 300 challan remitted, counted whether
            // or not the challan is linked.
            DataRow branch = RowsOf(mis.GetTDSDeductedRemittedForBranches(b.Branch, 5, Form26)).Single();
            Assert.Equal((250m, 300m), (Convert.ToDecimal(branch["TDSDEDUCTED"]), Convert.ToDecimal(branch["TDSREMITTED"])));
            // The balance is the 100 that the linked deduction leaves on the challan. A from-date
            // after the challan excludes it.
            Assert.Equal(100m, Convert.ToDecimal(RowsOf(mis.GetChallanBalance(b.Branch, "", "")).Single()["BALANCEAMOUNT"]));
            Assert.Empty(RowsOf(mis.GetChallanBalance(b.Branch, "2024-06-01", "")));

            List<DataRow> info = RowsOf(mis.GetChallanDeductioneReturnInfo(b.Branch, Form26, 1, "", ""));
            // Each deduction appears once: the linked one with its challan id and the unlinked one
            // with a null challan.
            Assert.Equal(b.Challan, Convert.ToInt32(info.Single(r => Convert.ToInt32(r["DEDUCTIONID"]) == b.Linked)["CHALLANID"]));
            Assert.Equal(DBNull.Value, info.Single(r => Convert.ToInt32(r["DEDUCTIONID"]) == b.Unlinked)["CHALLANID"]);

            // Filtering by the payee's reference gives one summary row that counts both
            // deductions.
            DataRow summary = RowsOf(mis.GetMISTDSDeductedSummary(b.Branch, Form26, "", "", b.Reference, "", "")).Single();
            Assert.Equal((2, 250m), (Convert.ToInt32(summary["DEDUCTIONCOUNT"]), Convert.ToDecimal(summary["TOTALDEDUCTED"])));

            DataRow required = b.Of(mis.GetRequiredAmountForReport(5).Tables[0]).Single();
            // The required amount is the deducted tax that no linked challan covers: 250 - 200 =
            // 50.
            Assert.Equal((250m, 50m), (Convert.ToDecimal(required["TDSDEDUCTED"]), Convert.ToDecimal(required["REQUIREDAMOUNT"])));

            // Form 3CD of the quarters chosen: clause 34(a) per section, 34(b) the statements.
            DataSet form3cd = mis.GetForm3CDBranchWise(1, 0, 0, 0, b.Branch);
            DataRow clause = b.Of(form3cd.Tables[0]).Single();
            // The clause row holds 20000 + 5000 paid and 250 deducted, and counts only the linked
            // 200 as deposited.
            Assert.Equal((25000m, 250m, 200m), (Convert.ToDecimal(clause["TOTALAMOUNTPAID"]), Convert.ToDecimal(clause["TAXDEDUCTED"]), Convert.ToDecimal(clause["TAXDEPOSITED"])));
            Assert.Equal(2, form3cd.Tables.Count);
            // Leaving the first quarter out of the selection drops the fixture's rows.
            Assert.Empty(b.Of(mis.GetForm3CDBranchWise(0, 1, 1, 1, b.Branch).Tables[0]));
        }

        [Fact]
        public void Deductees_with_an_invalid_PAN_are_listed_for_the_users_branches()
        {
            var (branch, code) = NewBranch();
            // PANNOTAVBL marks a payee without a PAN. The second payee keeps the builder's default
            // PAN and must not be listed.
            var (invalid, _) = NewPayee(branch, "PANNOTAVBL");
            NewPayee(branch);
            // The invalid-PAN list is read per user, through the user's branch, so the user is
            // created on the test branch.
            int user = new UserFacade().SaveUserDetail(new User { UserName = "rep" + Unique(7), Password = "pw", IsActive = true, UserBranchID = branch }, false, true);
            Assert.True(user > 0);

            List<DataRow> listed = RowsOf(new MISReportFacade().GetInvalidPANList(user)).Where(r => Convert.ToString(r["BRANCHCODE"]) == code).ToList();
            Assert.Equal(new[] { invalid }, listed.Select(r => Convert.ToInt32(r["DEDUCTEEID"])));
            // A user id that matches no user lists nothing for the branch.
            Assert.Empty(RowsOf(new MISReportFacade().GetInvalidPANList(int.MaxValue)).Where(r => Convert.ToString(r["BRANCHCODE"]) == code));

            var tds = new TdsDataFacade();
            Assert.Contains(invalid, RowsOf(tds.GetDeducteeWithInvalidPAN(false)).Select(r => Convert.ToInt32(r["DEDUCTEEID"])));
            // The deductee is included when the flag is false and excluded when it is true.
            Assert.DoesNotContain(invalid, RowsOf(tds.GetDeducteeWithInvalidPAN(true)).Select(r => Convert.ToInt32(r["DEDUCTEEID"])));
            // A rate-20 deduction for the payee without a PAN is the one row the no-PAN report
            // gives for the branch code. A code that matches no branch returns nothing.
            int noPAN = NewDeduction(branch, invalid, 1000, 200, 20);
            Assert.Equal(new[] { noPAN }, Ids(RowsOf(tds.GetNoPANInDeductions(code, "")).Where(r => Convert.ToString(r["BRANCHCODE"]) == code)));
            Assert.Empty(RowsOf(tds.GetNoPANInDeductions(code + "X", "")).Where(r => Convert.ToString(r["BRANCHCODE"]) == code));
        }

        [Fact]
        public void An_employee_with_salary_deductions_is_listed_until_a_salary_is_entered()
        {
            var mis = new MISReportFacade();
            var (branch, employee) = SalaryJobsTests.NewEmployee();
            // The employee has a form 24 deduction but no salary record, so the employee is listed
            // with 5000 deducted.
            NewDeduction(branch, employee, 50000, 5000, 10, section: 2, form: FormType.Form24);
            DataRow row = RowsOf(mis.GetSalaryNotFoundList(branch).Tables[0]).Single();
            Assert.Equal((employee, 5000m), (Convert.ToInt32(row["DEDUCTEEID"]), Convert.ToDecimal(row["TOTALDEDUCTED"])));

            // Saving a salary detail, with empty lists for every sub-detail collection, removes
            // the employee from the report.
            Assert.True(new SalaryDetailsFacade().SaveSalaryDetail(new SalaryDetails
            {
                SalaryDetailID = -1, DeducteeID = employee, BranchID = branch, BasicSalary = 600000, GrossSalary = 600000,
                IncomeFromSalaries = 600000, GrossTotalIncome = 600000, TotalTaxableIncome = 600000, TotalTDS = 5000,
                Section16Details = new List<Section16Details>(), Section10Details = new List<Section10Details>(),
                ChapterVIADetails = new List<ChapterVIADetails>(), C80CDetails = new List<CVIA80C>(),
                ReliefUS89Details = new List<ReliefUS89Details>()
            }) > 0);
            Assert.Empty(RowsOf(mis.GetSalaryNotFoundList(branch).Tables[0]));
        }

        [Fact]
        public void Interest_paid_to_a_customer_is_reported_by_reference_and_month()
        {
            var (branch, code) = NewBranch();
            var (payee, reference) = NewPayee(branch);
            // Only the section 5 deduction is reported as interest paid, and the section 8
            // deduction of 3000 and 30 is left out.
            NewDeduction(branch, payee, 8000, 800, 10, section: 5);
            NewDeduction(branch, payee, 3000, 30, section: 8);

            DataRow paid = RowsOf(new MISReportFacade().GetInterestPaid(reference)).Single();
            Assert.Equal((8000m, 800m), (Convert.ToDecimal(paid["INTERESTPAID"]), Convert.ToDecimal(paid["TOTALDEDUCTED"])));

            var tds = new TdsDataFacade();
            // Month 5 finds the interest and month 6 does not.
            DataRow month = RowsOf(tds.GetCustomerWiseIntPaidDetails(5, reference)).Single();
            Assert.Equal((8000m, 800m), (Convert.ToDecimal(month["INTERESTPAID"]), Convert.ToDecimal(month["TOTALDEDUCTED"])));
            Assert.Empty(RowsOf(tds.GetCustomerWiseIntPaidDetails(6, reference)));
            // Identification over the single day Paid picks up this branch's interest row.
            DataRow identified = RowsOf(tds.DeductionIndentification194A(Paid, Paid)).Single(r => Convert.ToString(r["BRANCHCODE"]) == code);
            Assert.Equal(8000m, Convert.ToDecimal(identified["INTERESTPAID"]));
        }

        // MISReportFacade: Forms 15G and 15H -------------------------------------------------------------

        [Fact]
        public void Declarations_are_reported_by_form_and_those_without_a_valid_PAN_excluded()
        {
            var mis = new MISReportFacade();
            var (branch, _) = NewBranch();
            var g = new Form15GFacade();
            var h = new Form15HFacade();
            var (valid, _) = NewPayee(branch);
            var (invalid, _) = NewPayee(branch, "PANNOTAVBL");
            DateTime declared = new DateTime(2024, 4, 15);   // Form15GHJobsTests.New15G's declaration date

            // Saved with the builder's defaults for the payee with a PAN; this declaration is
            // kept.
            int kept = g.SaveBasicDetails(Form15GHJobsTests.New15G(branch, valid), 0);
            // Built by the same builder for the payee without a PAN, with changed estimates and
            // its PAN set to PANNOTAVBL. That makes it an excluded record.
            BasicDetails noPAN = Form15GHJobsTests.New15G(branch, invalid);
            noPAN.EstimatedINC = 20000;
            noPAN.EstimatedTotalIncPY = 60000;
            noPAN.PAN = "PANNOTAVBL";
            int excluded = g.SaveBasicDetails(noPAN, 0);
            g.SaveIncomeDetails(new IncomeDetails { IncomeID = 0, DetailID = kept, IdentificationNo = "FD-1", NatureOfInc = "Interest", SectionName = "194A", AmtOfInc = 30000 });
            // The 15H declaration of the payee without a PAN is excluded as well.
            int senior = h.SaveForm15HBasicDetail(Form15GHJobsTests.New15H(branch, invalid), 0);
            h.SaveForm15HIncomeDetail(new Form15HIncome { DetailID = senior, IdentificationNo = "FD-2", NatureOfInc = "Interest", SectionName = "194A", AmtOfInc = 40000 });

            // The quarter-1 excluded lists hold exactly the PAN-less declarations, and quarter 2
            // holds none.
            Assert.Equal(new[] { excluded }, RowsOf(mis.Get15GExcludedRecords(branch, 1)).Select(r => Convert.ToInt32(r["DETAILID"])));
            Assert.Equal(new[] { senior }, RowsOf(mis.Get15HExcludedRecords(branch, 1)).Select(r => Convert.ToInt32(r["DETAILID"])));
            Assert.Empty(RowsOf(mis.Get15GExcludedRecords(branch, 2)));

            // Form 1 reads the 15G tables, any other the 15H ones.
            Assert.Equal(new[] { 30000m, 0m }, RowsOf(mis.GetMISForm15GHDetails(branch, 1, 1)).Select(r => Convert.ToDecimal(r["TOTALINCOME"])));
            // Form 1 totals 30000 for the kept declaration and 0 for the one without income rows.
            // Form 2 gives the 40000 of the single 15H income row.
            Assert.Equal(new[] { 40000m }, RowsOf(mis.GetMISForm15GHDetails(branch, 2, 1)).Select(r => Convert.ToDecimal(r["TOTALINCOME"])));

            // Basic details come back in saving order. The kept one still holds the builder's
            // 50000 estimate, because only the excluded one's estimate was changed.
            Form15GHDetail detail15G = mis.Form15GHDetail(branch, 1, 1);
            Assert.Equal(new[] { valid, invalid }, detail15G.BasicDetails.Select(d => d.DeducteeID));
            Assert.Equal(50000, detail15G.BasicDetails[0].EstimatedINC);
            Assert.Equal(declared, detail15G.BasicDetails[1].DeclarationDate);
            // Income rows get a text serial number that starts at "1".
            Assert.Equal(("1", "194A", 30000), (detail15G.IncomeDetails.Single().SerialNo, detail15G.IncomeDetails.Single().SectionName, detail15G.IncomeDetails.Single().AmtOfInc));
            Form15GHDetail detail15H = mis.Form15GHDetail(branch, 2, 1);
            Assert.Equal(new DateTime(1950, 1, 1), detail15H.BasicDetails.Single().AssesseeDOB);
            Assert.Equal(40000, detail15H.IncomeDetails.Single().AmtOfInc);
            // A filled detail can be kept in out-of-process session state (binary serialized).
            var stored = new MemoryStream();
            // A BinaryFormatter round trip only succeeds if every type reachable from the detail
            // is marked serializable.
            new BinaryFormatter().Serialize(stored, detail15G);
            stored.Position = 0;
            Assert.Equal(valid, ((Form15GHDetail)new BinaryFormatter().Deserialize(stored)).BasicDetails[0].DeducteeID);

            // Tax deducted from a declarant for the quarter is reported by PAN.
            string pan = new DeducteeFacade().GetNonEmployees(branch).Single(n => n.DeducteeID == valid).PAN;
            int taxed = NewDeduction(branch, valid, 30000, 3000, 10, section: 5);
            // A section 5 deduction of 3000 on 30000 for the declarant is the quarter-one record
            // listed under that PAN.
            Assert.Equal(new[] { taxed }, Ids(RowsOf(new TdsDataFacade().GetTdsRecordsHaving15GHBasedonPAN(1, pan))));
        }

        // TdsDataFacade J1: exception and compliance reports ---------------------------------------------

        [Fact]
        public void Rate_and_payment_exceptions_each_take_their_own_procedure()
        {
            var tds = new TdsDataFacade();
            var (branch, code) = NewBranch();
            var (payee, _) = NewPayee(branch);
            // Rate 1 on 10000 gives 100, so 150 is over, 50 is short and 0 comes at rate 0. Only
            // the 150 deduction is paid by a challan.
            int more = NewDeduction(branch, payee, 10000, 150);
            int less = NewDeduction(branch, payee, 10000, 50);
            int zero = NewDeduction(branch, payee, 10000, 0, 0);
            EReturnJobsTests.Link(branch, NewChallan(branch, 150), more);
            Func<DataTable, List<int>> mine = t => Ids(RowsOf(t).Where(r => Convert.ToString(r["BRANCHCODE"]) == code));

            // Selections 1, 2 and 0 return the over, short and zero deductions. With the last flag
            // set, selection 1 returns nothing for the branch.
            Assert.Equal(new[] { more }, mine(tds.GetDeductionDetail(Paid, Paid, 1, false)));
            Assert.Equal(new[] { less }, mine(tds.GetDeductionDetail(Paid, Paid, 2, false)));
            Assert.Equal(new[] { zero }, mine(tds.GetDeductionDetail(Paid, Paid, 0, false)));
            Assert.Empty(mine(tds.GetDeductionDetail(Paid, Paid, 1, true)));

            // Payment selection 3 lists the deductions no challan pays, and 0 lists the paid one.
            // The pending report agrees with selection 3.
            Assert.Equal(new[] { less, zero }, mine(tds.GetPaymentDetails(Paid, Paid, 3, false)));
            Assert.Equal(new[] { more }, mine(tds.GetPaymentDetails(Paid, Paid, 0, false)));
            Assert.Equal(new[] { less, zero }, Ids(RowsOf(tds.GetPendingPaymentRecords(branch, Form26))));
            // Only the 50 deduction counts as short; the zero one at rate 0 does not.
            Assert.Equal(new[] { less }, mine(tds.GetShortDeductionDetails(Paid, Paid, code, "")));

            // Quarter 2: a higher rate for a valid PAN, tax above the payment, a treaty rate.
            DateTime august = new DateTime(2024, 8, 10);
            // Rate 20 on 10000 gives 2000. The 150 on a payment of 100 makes the tax exceed the
            // payment. ratePer B marks the treaty row.
            int higher = NewDeduction(branch, payee, 10000, 2000, 20, quarter: Quarter.Quarter2, on: august);
            int above = NewDeduction(branch, payee, 100, 150, 150, quarter: Quarter.Quarter2, on: august);
            int treaty = NewDeduction(branch, payee, 10000, 1000, 10, quarter: Quarter.Quarter2, on: august, ratePer: 'B');
            // Both rows at rate 20 and above count as a wrongly selected higher rate. Only the row
            // whose tax exceeds its payment is in the TDS detail, and only the B row is in the
            // treaty list.
            Assert.Equal(new[] { higher, above }, mine(tds.HigherRateWronglySelected(2)));
            Assert.Equal(new[] { above }, mine(tds.GetTDSDetail(2, false)));
            Assert.Equal(new[] { treaty }, mine(tds.DeductionsWithDTAAFlag(2)));
        }

        [Fact]
        public void Branch_lists_tell_TAN_applied_non_deductor_zonal_and_parent_branches()
        {
            var tds = new TdsDataFacade();
            // A zonal parent gets two children: one with a deductor whose TAN is APPLIEDFOR, the
            // other with no deductor.
            var (parent, parentCode) = NewBranch(zonal: true);
            var (applied, _) = NewBranch(parent);
            var (nonDeductor, _) = NewBranch(parent);
            Assert.True(new DeductorFacade().SaveDeductor(DeductorJobsTests.NewDeductor(applied, "APPLIEDFOR"), true, "Quarter1") > 0);

            // TanApplied picks the TAN-applied list, any other value the branches without a deductor.
            Assert.Equal(new[] { applied }, RowsOf(tds.GetBranchesDetail(4, parent)).Select(r => Convert.ToInt32(r["BRANCHID"])));
            // Both calls are scoped to the parent, so each returns exactly one child id.
            Assert.Equal(new[] { nonDeductor }, RowsOf(tds.GetBranchesDetail(0, parent)).Select(r => Convert.ToInt32(r["BRANCHID"])));

            // GetZOROBranches includes the zonal parent but not its ordinary child.
            Assert.Contains(tds.GetZOROBranches(), z => z.ID == parent);
            Assert.DoesNotContain(tds.GetZOROBranches(), z => z.ID == applied);
            // A child's hierarchy row names its parent's code.
            Assert.Equal(parentCode, RowsOf(tds.GetBranchHierarchy()).Single(r => Convert.ToInt32(r["BRANCHID"]) == applied)["PARENTBRANCHCODE"]);
            Assert.Contains(nonDeductor, RowsOf(tds.GetBranchesDetailBasedOnMonth(Paid, Paid)).Select(r => Convert.ToInt32(r["BRANCHID"])));
            string appliedCode = new CompanyFacade().GetCompanyBranch(applied).Code;
            // The child's code is read back from the company facade, because the TAN report is
            // keyed by branch code.
            Assert.Equal("APPLIEDFOR", RowsOf(tds.TanInformation(1)).Single(r => Convert.ToString(r["BRANCHCODE"]) == appliedCode)["TAN"]);
        }

        [Fact]
        public void Statements_are_reported_as_not_generated_generated_and_filed_or_not_filed()
        {
            var tds = new TdsDataFacade();
            var notGenerated = NewBranch();
            var filed = NewBranch();
            var notFiled = NewBranch();
            // Each branch gets one quarter-3 deduction, so each has something to report.
            foreach (var b in new[] { notGenerated, filed, notFiled })
                NewDeduction(b.ID, NewPayee(b.ID).ID, 1000, 10, quarter: Quarter.Quarter3, on: new DateTime(2024, 10, 10));
            // Two branches get e-return ids, and only one of those gets an acknowledgement, which
            // puts one branch in each state.
            new EReturnFacade().UpdateDeductionEReturnIDInBulk(filed.ID, Form26, 3, false, 2009);
            new EReturnFacade().UpdateDeductionEReturnIDInBulk(notFiled.ID, Form26, 3, false, 2009);
            Assert.True(new AcknowledgementFacade().SaveAcknowledgementDetail(new Acknowledgement
            {
                BranchID = filed.ID, FormID = Form26, QuarterID = 3, RRNO = "O" + Unique(9), ReceiptNo = "R" + Unique(8),
                RRDate = new DateTime(2025, 1, 20), EReturnGeneratedDate = new DateTime(2025, 1, 15), IsValid = true
            }) > 0);

            string[] codes = { notGenerated.Code, filed.Code, notFiled.Code };
            // Report types 5, 6 and 7 must each list exactly one of the three branches: not
            // generated, filed and not filed. Rows of other branches are filtered out by code.
            foreach (var (reportType, expected) in new[] { (5, notGenerated.Code), (6, filed.Code), (7, notFiled.Code) })
                Assert.Equal(new[] { expected }, RowsOf(tds.eReturnInfo(3, reportType)).Select(r => Convert.ToString(r["BRANCHCODE"])).Where(codes.Contains));
        }

        [Fact]
        public void Month_and_date_reports_carry_the_branch_figures()
        {
            var tds = new TdsDataFacade();
            var b = new Books();
            // Month 5 returns both deductions in insertion order.
            Assert.Equal(new[] { b.Linked, b.Unlinked }, Ids(RowsOf(tds.GetTdsData(b.Branch, 5))));
            // The direct-tax reports sum the 300 challan whether it is chosen by the month start,
            // by month and year, or by the challan date. The previous year gives nothing.
            Assert.Equal(300m, Sum(b.Of(tds.DirectTaxes(new DateTime(2024, 5, 1))), "CHALLANTOTAL"));
            Assert.Equal(300m, Sum(b.Of(tds.GetDirectTax(None, 5, 2024, true)), "CHALLANTOTAL"));
            Assert.Equal(300m, Sum(b.Of(tds.GetDirectTax(Remitted, 0, 0, false)), "CHALLANTOTAL"));
            Assert.Empty(b.Of(tds.GetDirectTax(None, 5, 2023, true)));
            // The remittance, month-wise and date-wise reports repeat the same totals: 300
            // remitted and 250 deducted in two rows.
            Assert.Equal(300m, Sum(b.Of(tds.GetRemittanceDetail(Remitted, Remitted)), "AMOUNTREMITTED"));
            Assert.Equal(250m, Sum(RowsOf(tds.GetTDSMonthWise(Paid, Remitted, false, b.Branch)), "TOTALDEDUCTED"));
            Assert.Equal(2, RowsOf(tds.GetDateWiseTDSDeducted(Paid, b.Branch, Form26)).Count);
            // Unlike the branch report, this one counts only linked tax as remitted, which gives
            // 200 of the 250.
            DataRow deductedRemitted = RowsOf(tds.GetTDSDeductedRemitted(b.Branch, 5, Form26)).Single();
            Assert.Equal((250m, 200m), (Convert.ToDecimal(deductedRemitted["TDSDEDUCTED"]), Convert.ToDecimal(deductedRemitted["TDSREMITTED"])));
            Assert.Equal(b.Challan, Convert.ToInt32(b.Of(tds.GetChallanTransactionDetail(Remitted)).Single()["CHALLANID"]));
            Assert.Equal(250m, Sum(b.Of(tds.DeductedAmountOnGiveDate(Paid)), "TOTALDEDUCTED"));
            // URN selection 8 gives one row per branch with a count of 2, and selection 9 gives
            // the two deduction rows.
            Assert.Equal(2, Convert.ToInt32(b.Of(tds.URNInformation(8, Paid)).Single()["DEDUCTIONCOUNT"]));
            Assert.Equal(new[] { b.Linked, b.Unlinked }, Ids(b.Of(tds.URNInformation(9, Paid))));
            // The daily import report is read for today, because the deductions were entered
            // during the test.
            Assert.Equal(250m, Sum(b.Of(tds.DailyImportReport(DateTime.Today)), "TOTALDEDUCTED"));
            Assert.Equal(b.Challan, Convert.ToInt32(b.Of(tds.GetChallanReport("194C", Paid, Remitted)).Single()["CHALLANID"]));
            Assert.Empty(b.Of(tds.GetChallanReport("194A", None, None)));
            // Vendor payments total 20000 + 5000 = 25000. The branch is left out of the no-vendor
            // list for month 5 and included for month 6.
            Assert.Equal(25000m, Sum(b.Of(tds.BranchesWithVendorPayment(5)), "PAYMENTMADE"));
            Assert.DoesNotContain(b.Code, RowsOf(tds.BranchesWithNoVendorPayment(5)).Select(r => Convert.ToString(r["BRANCHCODE"])));
            Assert.Contains(b.Code, RowsOf(tds.BranchesWithNoVendorPayment(6)).Select(r => Convert.ToString(r["BRANCHCODE"])));
            // Only the 50 deduction lacks a challan. The branch itself has one, so the
            // branch-level list leaves it out.
            Assert.Equal(new[] { b.Unlinked }, Ids(b.Of(tds.ChallanNotCreatedForDeduction(5))));
            Assert.Empty(b.Of(tds.ChallanNotCreatedForBranch(5)));
            Assert.Equal(25000m, Sum(b.Of(tds.PaymentandTDSReport(5)), "PAYMENTMADE"));
            DataSet remittance = tds.RemittanceDetail(5, 2024);
            Assert.Equal(b.Challan, Convert.ToInt32(b.Of(remittance.Tables[0]).Single()["CHALLANID"]));
            Assert.Equal(2, remittance.Tables.Count);
            // The unutilised amount and the reconciliation difference are both 300 - 200 = 100.
            // Per branch, 200 is linked and 50 unlinked.
            Assert.Equal(100m, Convert.ToDecimal(RowsOf(tds.GetChallanUnutilised(b.Code, 0)).Single()["UNUTILISEDAMOUNT"]));
            DataRow reconciled = b.Of(tds.GetReconcilDeductions(5)).Single();
            Assert.Equal((200m, 50m), (Convert.ToDecimal(reconciled["LINKEDAMOUNT"]), Convert.ToDecimal(reconciled["UNLINKEDAMOUNT"])));
            Assert.Equal(100m, Convert.ToDecimal(b.Of(tds.GetChallanReconcil(1)).Single()["DIFFERENCE"]));
            Assert.Equal(new[] { b.Unlinked }, Ids(b.Of(tds.GetManualDedChalNotPaid(1))));
            // The month given as the text "5" yields 250 deducted and 300 remitted.
            DataRow months = b.Of(tds.GetTDSReconciliationReport("5")).Single();
            Assert.Equal((250m, 300m), (Convert.ToDecimal(months["TDSDEDUCTED"]), Convert.ToDecimal(months["TDSREMITTED"])));
            Assert.Equal(2, b.Of(tds.GetCDandDDInformation(b.Reference, "", Form26, 1)).Count);
            Assert.Equal(2, b.Of(tds.GetForm27QDeductionDetails(1, 0, 1, Form26)).Count);
            // Neither fixture deduction has zero tax, so the 194C defaults report has nothing for
            // this branch.
            Assert.Empty(b.Of(tds.GetDeductionfor194CDefaults(Paid, Paid)));
        }

        [Fact]
        public void Certificates_and_correction_requests_are_reported_by_their_lists()
        {
            var tds = new TdsDataFacade();
            var facade = new DeducteeFacade();
            var (branch, code) = NewBranch();
            string reference = "C" + Unique(7);
            NonEmployee payee = DeducteeJobsTests.NewNonEmployee(branch, reference);
            // Certificate A has a rate, a 1000 limit and a validity range. B has zero rate, zero
            // limit and default dates, and it is the one the incomplete-certificate report lists.
            payee.CertDetail = new List<CertDetails>
            {
                new CertDetails { CertDetailID = -1, SectionID = 8, CertNo = "A" + reference, tdsRate = 1, CertLimit = 1000, ValidFrom = new DateTime(2024, 4, 1), ValidTo = new DateTime(2025, 3, 31) },
                new CertDetails { CertDetailID = -1, SectionID = 5, CertNo = "B" + reference, tdsRate = 0, CertLimit = 0, ValidFrom = Common.DefaultDate, ValidTo = Common.DefaultDate }
            };
            facade.SaveNonEmployeeDetail(payee, false, false, false, false, false);
            int deductee = facade.GetNonEmployees(branch).Single().DeducteeID;
            // The deduction uses the first certificate read back. The limit report is expected to
            // show a total of 10000 against A and flag it as exceeded.
            int certified = DeducteeJobsTests.SaveDeduction(branch, deductee, FormType.Form26, facade.GetDeducteeCertDetails(deductee)[0].CertDetailID);

            Assert.Equal(new[] { "B" + reference }, RowsOf(tds.Get197CertificateIncomplete(code, "")).Select(r => Convert.ToString(r["CERTNO"])));
            DataRow limit = RowsOf(tds.GetTotalAmountVSCertificateLimit(code, "A" + reference)).Single();
            Assert.Equal((10000m, 1), (Convert.ToDecimal(limit["TOTALAMOUNT"]), Convert.ToInt32(limit["EXCEEDED"])));
            Assert.Equal(new[] { certified }, Ids(RowsOf(tds.RecordsWith197Certificates()).Where(r => Convert.ToString(r["BRANCHCODE"]) == code)));

            // The connection string comes from AppDomain data, and both grievance calls take it
            // explicitly.
            string conStr = (string)AppDomain.CurrentDomain.GetData("conStr");
            string customer = "G" + Unique(7);
            int grievance = new DeductorFacade().SaveGrievanceAddresal(new GrievanceAddressal
            {
                GrievanceID = -1, CorrectionTypeID = 1, Finyear = 2024, FormID = 2, CustomerID = customer, CustomerName = "Customer " + customer,
                Quarter = 2, PAN = "AAAPG" + Unique(4) + "H", DeductionSlNO = "7", Status = 1, Description = "Opened", BranchCode = code,
                CorrFileReff = "F1", UserName = "admin", CBSUpdate = true, CBSTranID = "T1"
            }, conStr);
            // The request is found by customer id, form 2, year 2024 and branch code. Changing the
            // argument from 1 to 3 finds nothing.
            DataRow request = RowsOf(tds.GetCorrReqDet("", "", customer, 0, 2, 2024, 1, code, conStr)).Single();
            Assert.Equal((grievance, "Opened"), (Convert.ToInt32(request["CORRECTIONID"]), Convert.ToString(request["DESCRIPTION"])));
            Assert.Empty(RowsOf(tds.GetCorrReqDet("", "", customer, 0, 2, 2024, 3, code, conStr)));
        }

        [Fact]
        public void Late_paid_challans_are_listed_and_their_interest_recalculated_once()
        {
            var tds = new TdsDataFacade();
            var (branch, code) = NewBranch();
            // A fourth-quarter deduction of 1000 tax is paid by a challan dated well after it.
            int deduction = NewDeduction(branch, NewPayee(branch).ID, 100000, 1000, quarter: Quarter.Quarter4, on: new DateTime(2025, 1, 10));
            int challan = NewChallan(branch, 1000, new DateTime(2025, 3, 15), quarter: Quarter.Quarter4);
            EReturnJobsTests.Link(branch, challan, deduction);

            // The branch appears under selection 1 but not under selection 3.
            Assert.Contains(code, RowsOf(tds.ChallanNotCreatedForBranch(1)).Select(r => Convert.ToString(r["BRANCHCODE"])));
            Assert.DoesNotContain(code, RowsOf(tds.ChallanNotCreatedForBranch(3)).Select(r => Convert.ToString(r["BRANCHCODE"])));
            DataRow late = RowsOf(tds.GetListForInterestRecalculation(4)).Single(r => Convert.ToString(r["BRANCHCODE"]) == code);
            // The listed interest on the 1000 challan is 45, and recalculation writes that 45 onto
            // the challan.
            Assert.Equal(45m, Convert.ToDecimal(late["CALCULATEDINTEREST"]));
            Assert.True(tds.InterestAmountRecalculation(4));
            Assert.Equal(45, new ChallanFacade().GetChallanDetail(challan).Interest);
            // After recalculation the branch drops off the list, and a second run returns false.
            Assert.DoesNotContain(code, RowsOf(tds.GetListForInterestRecalculation(4)).Select(r => Convert.ToString(r["BRANCHCODE"])));
            Assert.False(tds.InterestAmountRecalculation(4));
        }

        // TdsDataFacade J2: text report lines ------------------------------------------------------------

        [Fact]
        public void Text_report_lines_give_each_branch_its_deducted_and_remitted_amounts()
        {
            var tds = new TdsDataFacade();
            var b = new Books();
            // Lines are pipe-separated: branch code, month and year as MMyyyy, row count, then the
            // amount with two decimals.
            Assert.Contains(b.Code + "|052024|2|250.00", tds.GetTextReportData((short)5, 2024));
            // Read by date, the line holds the challan date as ddMMyyyy, one challan and 300.
            Assert.Contains(b.Code + "|20052024|1|300.00", tds.GetTextReportData(Remitted));
            // A date range gives the deducted amount, then the remitted amount.
            Assert.Contains(b.Code + "|250.00|300.00", tds.GetTextReportData(Paid, Remitted));
            // Paid has deductions but no challan, and the single-date report has no line for the
            // branch.
            Assert.DoesNotContain(tds.GetTextReportData(Paid), line => line.StartsWith(b.Code + "|"));
        }

        // TdsDataFacade J3: zero-TDS linking fixes -------------------------------------------------------

        [Fact]
        public void Zero_TDS_deductions_are_linked_to_a_challan_and_given_a_BGL_code()
        {
            var tds = new TdsDataFacade();
            var (branch, code) = NewBranch();
            int payee = NewPayee(branch).ID;
            // A zero-tax deduction, a taxed one, and a nil challan of 0 that the zero deduction
            // can be linked to.
            int zero = NewDeduction(branch, payee, 1000, 0, 0);
            int taxed = NewDeduction(branch, payee, 1000, 10);
            int nil = NewChallan(branch, 0, nil: "Y");
            // A BGL code for section 8 gives the BGL linking step a code to attach.
            int bgl = new TDSRateFacade().SaveTDSRateDetail(new TDSRate
            {
                BGLCodeID = -1, BGLCode = "Z" + Unique(7), Description = "GL", SectionID = 8, ThresholdLimit = 30000, Category1 = 2, Category2 = 1
            });
            Assert.True(bgl > 0);

            // Before linking, the zero deduction is the one the 194C defaults report lists.
            Assert.Equal(new[] { zero }, Ids(RowsOf(tds.GetDeductionfor194CDefaults(Paid, Paid)).Where(r => Convert.ToString(r["BRANCHCODE"]) == code)));

            // After linking, only the taxed deduction is still unlinked, and the zero one carries
            // the nil challan's id.
            Assert.True(tds.LinkingUnlinkedZeroTDS(1, branch));
            List<DataRow> unlinked = RowsOf(new MISReportFacade().GetMISDeductionRegisterDetails(branch, Form26, 1, "", "", None, None, true, 0, false));
            Assert.Equal(new[] { taxed }, Ids(unlinked));
            Assert.Equal(nil, Convert.ToInt32(RowsOf(new MISReportFacade().GetMISDeductionRegisterDetails(branch, Form26, 1, "", "", None, None, false, 0, false))
                .Single(r => Convert.ToInt32(r["DEDUCTIONID"]) == zero)["CHALLANID"]));

            // The AB register shows each deduction's BGL code.
            Assert.True(tds.LinkingBGLCodetoZeroTDS(1, branch));
            Dictionary<int, object> codes = RowsOf(new MISReportFacade().GetMISDeductionRegisterDetails(branch, Form26, 1, "", "", None, None, false, 3, false))
                .ToDictionary(r => Convert.ToInt32(r["DEDUCTIONID"]), r => r["ADDITIONALINFO"]);
            // The zero deduction gets a non-empty code, while the taxed one keeps a null.
            Assert.NotEqual("", Convert.ToString(codes[zero]));
            Assert.Equal(DBNull.Value, codes[taxed]);
        }

        // TdsDataFacade J4: 'SB' audit and mismatch reports ----------------------------------------------

        [Fact]
        public void SB_reports_show_the_mismatch_the_remittance_and_the_audit_remarks_split_on_carets()
        {
            var tds = new TdsDataFacade();
            // The linked deduction's audit is dated Remitted, so the formatted audit date is
            // predictable.
            var b = new Books(NewAudit(AuditType.Inserted, Remitted));

            // Table 0 has the branch's 250 deducted and 300 remitted, and table 1 has the unpaid
            // 50 deduction. Month 6 has nothing.
            DataSet mismatch = tds.GetMismatchDetailsSB(false, false, 5, b.Branch);
            DataRow branch = b.Of(mismatch.Tables[0]).Single();
            Assert.Equal((250m, 300m), (Convert.ToDecimal(branch["TDSDEDUCTED"]), Convert.ToDecimal(branch["TDSREMITTED"])));
            Assert.Equal(new[] { b.Unlinked }, Ids(b.Of(mismatch.Tables[1])));
            Assert.Empty(b.Of(tds.GetMismatchDetailsSB(false, false, 6, b.Branch).Tables[0]));

            // Table 0 lists the challan and table 1 its 300 total.
            DataSet remitted = tds.GetChallanRemitanceSB(false, 5, b.Branch);
            Assert.Equal(b.Challan, Convert.ToInt32(b.Of(remitted.Tables[0]).Single()["CHALLANID"]));
            Assert.Equal(300m, Convert.ToDecimal(b.Of(remitted.Tables[1]).Single()["CHALLANTOTAL"]));

            // The single row belongs to the linked deduction, the only one saved with an audit.
            // Dates read as day/month/year, amounts are text with two decimals, and the customer
            // name is "Payee " plus the reference.
            AuditTrailSB audit = tds.GetAuditDetailSB(5, b.Branch, false, -1).Single();
            Assert.Equal((b.Code, "Inserted", "20/05/2024", "26Q", "194C"), (audit.BranchCode, audit.AuditStatus, audit.LastAuditDate, audit.Form, audit.LastModifiedSection));
            Assert.Equal(("20000.00", "200.00"), (audit.LastModifiedPaymentMade, audit.LastModifiedTDSAmount));
            Assert.Equal("Payee " + b.Reference, audit.CustomerName);
            // A last argument other than -1 filters by branch, so a different branch id gives
            // nothing. Month 6 is empty as well.
            Assert.Empty(tds.GetAuditDetailSB(5, b.Branch, false, b.Branch + 1));
            Assert.Empty(tds.GetAuditDetailSB(6, b.Branch, false, -1));

            // Once the deduction is deleted its audit reads what the audit row keeps.
            Assert.True(new DeductionFacade().DeleteDeductionDetail(b.Linked, true));
            audit = tds.GetAuditDetailSB(5, b.Branch, false, -1).Single();
            Assert.Equal((b.Code, "Payee " + b.Reference, "194C", "20000.00", "200.00", ""),
                (audit.BranchCode, audit.CustomerName, audit.LastModifiedSection, audit.LastModifiedPaymentMade, audit.LastModifiedTDSAmount, audit.LastModifiedTDSRate));
        }
    }
}
