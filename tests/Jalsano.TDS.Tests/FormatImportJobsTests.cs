/*
 * Integration tests that push import rows, challans, source tables and XML through the F005, F006,
 * F007 and F011 import facades and then read the stored results back through the deductee,
 * deduction, challan, salary and text-import facades. They run against the database shared by the
 * "db" xUnit collection, so the tests in this class do not run in parallel with each other. Every
 * test creates its own branch with a fresh random numeric code through NewBranch. Payees, staff,
 * challans and rows are tied to that branch, so branch-scoped lookups see only that test's
 * records. The builders Row005, NewChallan, Staff007 and Source supply fixed values that later
 * assertions compare against. Several tests depend on call order, for example importing twice to
 * show that a period is replaced.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.TDS.BusinessObjects.Customization;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The text-format imports 005-013 through F005_ImportFacade, F006_ImportFacade, F007_ImportFacade and
    /// F011_ImportFacade, read back through the deduction, challan, deductee and salary facades.
    /// </summary>
    [Collection("db")]
    public class FormatImportJobsTests
    {
        /// <summary>
        /// One shared generator feeds every random code, reference, PAN fragment and bank code in
        /// the class.
        /// </summary>
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Next has an exclusive upper bound, so the result always has exactly `digits` digits and
        /// never starts with zero. For example, Unique(7) draws from 1000000 to 9999999, giving a
        /// seven-character string such as "4821937".
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();
        /// <summary>
        /// Payment and deduction date for every generated row; NewChallan and Row005 date their
        /// challans seven days later. Its month, 5, is the month the F008 and F011 lookups are
        /// later queried with.
        /// </summary>
        private static readonly DateTime Paid = new DateTime(2024, 5, 10);

        /// <summary>A new branch with a numeric code (the F006 update and the text import read codes as numbers); returns (id, code).</summary>
        internal static (int ID, string Code) NewBranch(string lead = "9")
        {
            // The default lead "9" plus eight random digits gives a nine-digit code such as
            // "912345678". Passing "0" gives a code with a leading zero, which the F006 update
            // test relies on.
            string code = lead + Unique(8);
            // DeductorJobsTests.NewBranch receives the code and returns the new branch's ID, so
            // the tuple pairs the ID with the code the facades look branches up by.
            return (DeductorJobsTests.NewBranch(code: code), code);
        }

        private static NonEmployee NewPayee(int branch, out string reference)
        {
            // "P" plus seven digits makes a reference that is unique in practice, so the Single
            // lookup below finds exactly the payee just saved.
            reference = "P" + Unique(7);
            var deductees = new DeducteeFacade();
            deductees.SaveNonEmployeeDetail(DeducteeJobsTests.NewNonEmployee(branch, reference), false, false, false, false, false);
            // C# does not allow an out parameter inside a lambda, so the reference is copied into
            // a local before the query.
            string r = reference;
            // Reading the payee back returns the stored record with its assigned DeducteeID, which
            // the callers need for later lookups.
            return deductees.GetNonEmployees(branch).Single(d => d.ReferenceNumber == r);
        }

        private static Employee NewStaff(int branch, out string reference)
        {
            reference = "E" + Unique(7);
            var deductees = new DeducteeFacade();
            // SaveEmployeeDetail must return a positive value here; otherwise the Single lookup
            // below would fail with a less clear error.
            Assert.True(deductees.SaveEmployeeDetail(DeducteeJobsTests.NewEmployee(branch, reference), false) > 0);
            string r = reference;
            // Staff are read back by reference just as payees are, and the same out-parameter copy
            // applies.
            return deductees.GetEmployeesDetail(branch).Single(e => e.ReferenceNumber == r);
        }

        /// <summary>One row of a format-005 file: a 194C payment to customer customerID with its challan.</summary>
        private static LORVIBEXDeduction Row005(int branch, string customerID, double tax, string challanNo) => new LORVIBEXDeduction
        {
            DeductionID = -1, DeducteeID = -1, BranchId = branch, CustomerID = customerID, DeducteeName = "Customer " + customerID,
            DeducteePAN = "AAACF" + Unique(4) + "H", Address1 = "5 Port Road", City = "Mumbai", StateID = 19, Pincode = "400001",
            DeducteeCode = 2, IsApplicable26 = true, Salutation = Salutation.Mr, FormType = FormType.Form26, Quarter = Quarter.Quarter1,
            SectionID = 8, Mode = "A", PaymentMade = tax * 100, PaymentDate = Paid, DeductedDate = Paid, IncomeTax = tax,
            TaxDeducted = tax, IncomeTaxRate = 1, TaxDeductedRate = 1, UTN = "",
            challan = new LORVIBEXChallan
            {
                ChallanID = -1, BranchID = branch, FormType = FormType.Form26, Quarter = Quarter.Quarter1, SectionID = 8,
                IsNillChallan = "N", ModeOfPayment = ModeOfPayment.Cash, BankChallanNumber = challanNo, BankBSRCode = "0510308",
                ChallanPaidDate = Paid.AddDays(7), LastChallanPaidDate = Paid.AddDays(7), IsCompany = true
            },
            Form16A = new Form16A { BranchID = branch, CertificateDate = new DateTime(2024, 7, 15) }
        };

        /// <summary>
        /// The amount is used both as income tax and as total, and the paid date is fixed at Paid
        /// plus seven days. Two challans built here with the same number therefore also share the
        /// paid date, which the F008 duplicate test depends on.
        /// </summary>
        private static Challan NewChallan(int branch, double amount, string number) => new Challan
        {
            ChallanID = -1, BranchID = branch, FormType = FormType.Form26, Quarter = Quarter.Quarter1, SectionID = 8,
            ModeOfPayment = ModeOfPayment.Cash, BankChallanNumber = number, ChallanPaidDate = Paid.AddDays(7), IncomeTax = amount,
            TotalChallanAmount = amount, IsNillChallan = "N", IsCompany = true, MinorHead = 200,
            ChallanAudit = new Audit { UserID = 1, AuditDate = DateTime.Now, AuditType = AuditType.Inserted, AuditRemarks = "test" }
        };

        /// <summary>The source table the UpdateExistingDeductees* methods copy from (one row).</summary>
        private static DataTable Source(int branch, int deducteeID, string reference, string name, string pan, string city)
        {
            // Columns.Add with only a name creates string columns, so the IDs, state, dates and
            // flags added below are stored as text.
            var t = new DataTable();
            foreach (string c in new[] { "DEDUCTEEID", "BRANCHID", "BRANCHCODE", "ReferenceNo", "Name", "PAN", "PanRef", "PanReference",
                                          "ADDRESS1", "ADDRESS2", "ADDRESS3", "ADDRESS4", "CITY", "PINCODE", "STATEID", "DEDUCTEECODE",
                                          "EMPLOYMENTFROM", "EMPLOYMENTTO", "GENDER", "ISSENIORCITIZEN" })
                t.Columns.Add(c);
            // The values follow the column order above. BRANCHCODE is left empty and is filled in
            // by the F006 test. The state 21 and the employment start 1 April 2021 are asserted
            // after the updates.
            t.Rows.Add(deducteeID, branch, "", reference, name, pan, "", "", "7 New Road", "", "", "", city, "411001", 21, 1,
                       new DateTime(2021, 4, 1), new DateTime(2031, 3, 31), 1, 0);
            // The table holds one row describing the new values for the deductee with the given
            // ID.
            return t;
        }

        // F005_ImportFacade ------------------------------------------------------------------------------

        [Fact]
        public void Format005_import_saves_deductees_deductions_and_linked_challans_and_replaces_the_period()
        {
            // The first import of the period passes true with the quarter, section 8 and the form
            // type. The test further down passes false instead and gets deductions without
            // challans.
            var import = new F005_ImportFacade();
            var (branch, code) = NewBranch();
            string customer = "K" + Unique(7);
            // GetBranchCode must map the new ID back to the same code NewBranch generated.
            Assert.Equal(code, import.GetBranchCode(branch));

            LORVIBEXDeduction row = Row005(branch, customer, 1000, "11111");
            // Overriding the challan's last paid date, which Row005 sets to Paid plus seven days,
            // shows the import stores this field from the row itself.
            row.challan.LastChallanPaidDate = Paid.AddDays(3);
            Assert.True(import.Import(new List<LORVIBEXDeduction> { row }, true, branch, (int)Quarter.Quarter1, 8, (int)FormType.Form26));
            DataTable first = import.GetDeductionDetailF005(branch, (int)Quarter.Quarter1);
            // Exactly one deduction exists for the new branch and quarter, so Single both checks
            // the count and gives the ID used for the facade reads below.
            int firstID = Convert.ToInt32(first.Rows.Cast<DataRow>().Single()["DEDUCTIONID"]);
            // CERTDATE is the Form16A certificate date Row005 sets, so the import also saved the
            // certificate.
            Assert.Equal(new DateTime(2024, 7, 15), first.Rows[0]["CERTDATE"]);

            Deduction read = new DeductionFacade().GetDeductionDetail(firstID);
            Assert.Equal("Customer " + customer, read.DeducteeName);
            // The challan's total equals the deduction's 1000 because the single row is its only
            // linked deduction, as LinkDeductionCount confirms.
            Assert.Equal(1000, read.TaxDeducted);
            Challan challan = new ChallanFacade().GetChallanDetail(read.ChallanID);
            Assert.Equal("11111", challan.BankChallanNumber);
            Assert.Equal(1000, challan.TotalChallanAmount);
            Assert.Equal(Paid.AddDays(3), challan.LastChallanPaidDate);
            Assert.Equal(1, challan.LinkDeductionCount);

            // The same row again is reported by its serial number as a repeat (same name and PAN: error 1).
            LORVIBEXDeduction again = Row005(branch, customer, 1000, "11111");
            // Copying the stored name and PAN makes this row match the saved deductee exactly,
            // which is the repeat case GetDeductionSerNo reports.
            again.DeducteeName = read.DeducteeName;
            again.DeducteePAN = read.DeducteePAN;
            // Each pair GetDeductionSerNo returns carries a code as Value; 1 is the code for a
            // repeat of the same name and PAN.
            Assert.Equal(1, import.GetDeductionSerNo(new List<LORVIBEXDeduction> { again }).Single().Value);

            // A second file replaces the period: the first deduction and its challan are gone, the deductee is reused.
            Assert.True(import.Import(new List<LORVIBEXDeduction> { Row005(branch, customer, 400, "22222") }, true, branch,
                (int)Quarter.Quarter1, 8, (int)FormType.Form26));
            // After the second file the period holds one deduction, not two, so the earlier import
            // was cleared first.
            DataRow second = import.GetDeductionDetailF005(branch, (int)Quarter.Quarter1).Rows.Cast<DataRow>().Single();
            // The expected value is written as 400m because the cell is boxed and Assert.Equal on
            // objects needs the same type, decimal, to compare equal.
            Assert.Equal(400m, second["TOTALDEDUCTED"]);
            // The same customer maps to the deductee created by the first import instead of a new
            // one.
            Assert.Equal(read.DeducteeID, Convert.ToInt32(second["DEDUCTEEID"]));
            // Only the new challan "22222" remains for the branch, form, quarter and section.
            Assert.Equal("22222", import.GetChallanDetailF005(branch, (int)FormType.Form26, (int)Quarter.Quarter1, 8)
                .Rows.Cast<DataRow>().Single()["BANKCHALLANNO"]);
            // GetDeductionDetail returns null for the first deduction's ID, so it was deleted
            // rather than left orphaned.
            Assert.Null(new DeductionFacade().GetDeductionDetail(firstID));

            // DeleteExistingF005Records takes the branch, form type, quarter and section and
            // empties the same period the imports filled.
            Assert.True(import.DeleteExistingF005Records(branch, (int)FormType.Form26, (int)Quarter.Quarter1, 8));
            Assert.Equal(0, import.GetDeductionDetailF005(branch, (int)Quarter.Quarter1).Rows.Count);
        }

        /// <summary>
        /// This test checks that the import is all-or-nothing. A file whose second row has no
        /// Form16A fails, and neither its good first row nor the clearing of the period is kept.
        /// </summary>
        [Fact]
        public void A_format005_file_with_a_bad_row_is_not_imported_at_all()
        {
            var import = new F005_ImportFacade();
            var (branch, _) = NewBranch();
            // A first file with one 700 row gives the period an earlier record that the failing
            // import must not remove.
            Assert.True(import.Import(new List<LORVIBEXDeduction> { Row005(branch, "X" + Unique(6), 700, "7") }, true, branch, 1, 8, 2));
            LORVIBEXDeduction bad = Row005(branch, "Z" + Unique(6), 300, "2");
            // Removing the certificate from the second row is enough to make the whole Import call
            // return false.
            bad.Form16A = null;
            Assert.False(import.Import(new List<LORVIBEXDeduction> { Row005(branch, "Y" + Unique(6), 100, "1"), bad }, true, branch, 1, 8, 2));
            // The period's earlier record stays: its clearing is undone with the file's rows.
            Assert.Equal(700m, import.GetDeductionDetailF005(branch, 1).Rows.Cast<DataRow>().Single()["TOTALDEDUCTED"]);
            // Only the deductee from the first file exists, so the good row "Y..." of the failed
            // file did not leave a new deductee behind.
            Assert.Single(new DeducteeFacade().GetNonEmployees(branch));
        }

        /// <summary>
        /// With the challan flag false, each import adds its rows instead of replacing the period.
        /// Two files give two deductions, each with a null CHALLANID.
        /// </summary>
        [Fact]
        public void Format005_import_without_challans_keeps_the_existing_records()
        {
            var import = new F005_ImportFacade();
            var (branch, code) = NewBranch();
            Assert.True(import.Import(new List<LORVIBEXDeduction> { Row005(branch, "A" + Unique(6), 100, "1") }, false, branch, 1, 8, 2));
            Assert.True(import.Import(new List<LORVIBEXDeduction> { Row005(branch, "B" + Unique(6), 200, "2") }, false, branch, 1, 8, 2));
            DataTable rows = import.GetDeductionDetailF005(branch, 1);
            Assert.Equal(2, rows.Rows.Count);
            Assert.All(rows.Rows.Cast<DataRow>(), r => Assert.Equal(DBNull.Value, r["CHALLANID"]));
            // The single month reported is 5, the month of Paid; the F008 detail lookup is keyed
            // by branch code and that month.
            Assert.Equal(new List<int> { 5 }, import.GetAllMonthsF008Data(branch));
            Assert.Equal(2, import.GetDeductionDetailF008(code, 5).Rows.Count);

            // DeleteExistingF013Records clears by branch code and month, after which no month
            // remains for the branch.
            Assert.True(import.DeleteExistingF013Records(code, 5));
            Assert.Empty(import.GetAllMonthsF008Data(branch));
        }

        /// <summary>
        /// SaveChallanDetailsF008 merges challans with the same number, BSR code and paid date into
        /// one record. In the same situation SaveChallanDetails keeps them apart.
        /// </summary>
        [Fact]
        public void Format008_challans_of_the_same_number_bank_and_date_are_saved_once()
        {
            var import = new F005_ImportFacade();
            var (branch, code) = NewBranch();
            var challans = new List<Challan> { NewChallan(branch, 300, "33333"), NewChallan(branch, 500, "33333") };
            // Both challans get the same BSR code so that number, bank and date all match;
            // NewChallan already gives them the same paid date.
            challans.ForEach(c => c.BankBSRCode = "0510308");
            Assert.True(import.SaveChallanDetailsF008(challans));
            // The second challan receives the first one's ID, so it was treated as the same
            // challan.
            Assert.Equal(challans[0].ChallanID, challans[1].ChallanID);
            // The one stored row shows 500, the second challan's amount: it is neither the first
            // value, 300, nor the sum, 800.
            Assert.Equal(500m, import.GetChallanDetailF008(code).Rows.Cast<DataRow>().Single()["CHALLANTOTAL"]);

            var f005 = new List<Challan> { NewChallan(branch, 300, "44444"), NewChallan(branch, 300, "44444") };
            // Two identical challans saved this way stay separate: different IDs, and the branch
            // now has three challan rows, one merged F008 challan plus these two.
            Assert.True(import.SaveChallanDetails(f005));
            Assert.NotEqual(f005[0].ChallanID, f005[1].ChallanID);
            Assert.Equal(3, import.GetChallanDetailF008(code).Rows.Count);
        }

        /// <summary>
        /// Existing deductees are found by reference, and then the update methods copy new values
        /// from a Source table. One variant leaves the stored PAN as it is. An XML master update
        /// can change the name.
        /// </summary>
        [Fact]
        public void Existing_deductees_are_matched_by_reference_and_updated_from_the_import()
        {
            var import = new F005_ImportFacade();
            var (branch, code) = NewBranch();
            NonEmployee payee = NewPayee(branch, out string reference);

            // The second reference "X0" matches nothing, so the comma-separated list yields the
            // single payee just created.
            DataTable existing = import.GetExistingDeductees(branch, reference + ",X0");
            Assert.Equal(payee.DeducteeID, Convert.ToInt32(existing.Rows.Cast<DataRow>().Single()["DEDUCTEEID"]));
            Assert.True(import.UpdateExistingDeductees(Source(branch, payee.DeducteeID, reference, "Renamed " + reference, "AAACR1234R", "Pune"), existing));
            NonEmployee read = new DeducteeFacade().GetNonEmployeeDetail(payee.DeducteeID);
            Assert.Equal("Renamed " + reference, read.DeducteeName);
            // The source CITY lands in Address5, and the source STATEID 21 replaces the state the
            // payee was created with.
            Assert.Equal("Pune", read.Address5);
            Assert.Equal(21, read.StateID);

            // The no-PAN-update variant changes the name and keeps the PAN.
            DataTable byCode = import.GetExistingDeducteesF007(code, reference);
            Assert.True(import.UpdateExistingDeducteesNoPanUpdate(Source(branch, payee.DeducteeID, reference, "Again " + reference, "ZZZZZ9999Z", "Nagpur"), byCode));
            read = new DeducteeFacade().GetNonEmployeeDetail(payee.DeducteeID);
            Assert.Equal("Again " + reference, read.DeducteeName);
            // The PAN "ZZZZZ9999Z" in the source is ignored, so the PAN saved by the first update
            // remains.
            Assert.Equal("AAACR1234R", read.PAN);

            // The name and PAN now stored match this lookup, so it finds exactly that one
            // deductee.
            Assert.Single(import.GetExistingDeducteesBasedonNamePan(code, "Again " + reference, "AAACR1234R").Rows);
            import.UpdateDeducteeMaster("<ROOT><ROW><BRANCHCODE>" + code + "</BRANCHCODE><REFERENCENO>" + reference +
                                        "</REFERENCENO><NAME>Xml " + reference + "</NAME></ROW></ROOT>");
            // The XML row names the branch by code and the deductee by reference, and its NAME
            // replaces the stored name.
            Assert.Equal("Xml " + reference, new DeducteeFacade().GetNonEmployeeDetail(payee.DeducteeID).DeducteeName);
        }

        /// <summary>
        /// UpdatePanReference numbers a branch's deductees without a PAN starting at 1. Both payees
        /// are first saved with the PAN "PANNOTAVBL" and an empty PAN reference.
        /// </summary>
        [Fact]
        public void Deductees_without_a_PAN_get_the_next_PAN_reference_of_their_branch()
        {
            var (branch, code) = NewBranch();
            NonEmployee first = NewPayee(branch, out string r1);
            NonEmployee second = NewPayee(branch, out string r2);
            var deductees = new DeducteeFacade();
            foreach (var d in new[] { first, second })
            {
                NonEmployee full = deductees.GetNonEmployeeDetail(d.DeducteeID);
                full.PAN = "PANNOTAVBL";
                full.PANReference = "";
                // An update audit is attached because the record is saved again, not created.
                full.DeducteeAudit = new Audit { UserID = 1, AuditDate = DateTime.Now, AuditType = AuditType.Updated, AuditRemarks = "t" };
                deductees.SaveNonEmployeeDetail(full, false, false, false, false, false);
            }
            new F005_ImportFacade().UpdatePanReference();
            // The references are sorted before comparing, so the test does not depend on which
            // payee gets "1" and which gets "2".
            var refs = new[] { first, second }.Select(d => deductees.GetNonEmployeeDetail(d.DeducteeID).PANReference).OrderBy(r => r).ToArray();
            Assert.Equal(new[] { "1", "2" }, refs);
        }

        /// <summary>
        /// This test follows one import request through its stored status. It is created active for
        /// month 6, then given a record count and a completion status and date. Finally it is
        /// deactivated, and its history stays readable.
        /// </summary>
        [Fact]
        public void An_import_run_is_tracked_from_request_to_completion()
        {
            var import = new F005_ImportFacade();
            var (branch, _) = NewBranch();
            // A new branch has no current import, so the lookup returns null.
            Assert.Null(import.GetCurImportDetails(branch));
            Assert.True(import.SaveImportStatusDetail(new ImportStatus { BranchID = branch, MonthId = 6, IsRequestActive = true, QueueId = "Q1", CurStatus = 1 }) > 0);

            Assert.Equal(6, import.GetActiveMonthId(branch));
            // UpdateRecCount returns the number of status rows changed: 1 here, and 0 further down
            // for month 7, which has no row.
            Assert.Equal(1, import.UpdateRecCount(branch, 6, 42));
            // This call marks the request valid with status 3 and an imported date; the reads
            // below check all three.
            Assert.Equal(1, import.UpdateImportStatusDetail(branch, 6, true, 3, new DateTime(2024, 7, 1, 10, 30, 0)));
            ImportStatus current = import.GetCurImportDetails(branch);
            Assert.Equal(6, current.MonthId);
            Assert.Equal(42, current.RecCount);
            Assert.True(current.IsValid);

            // UpdateCurReq leaves the request in place but makes GetActiveMonthId return 0,
            // meaning no active month.
            Assert.Equal(1, import.UpdateCurReq(branch));
            Assert.Equal(0, import.GetActiveMonthId(branch));
            // After UpdateCurReqForNew there is no current import, yet GetImportStatus still
            // returns the month's row with its status and date.
            Assert.Equal(1, import.UpdateCurReqForNew(branch));
            Assert.Null(import.GetCurImportDetails(branch));
            ImportStatus status = import.GetImportStatus(branch, 6);
            Assert.Equal(3, status.CurStatus);
            Assert.Equal(new DateTime(2024, 7, 1, 10, 30, 0), status.ImportedDate);
            Assert.Equal(0, import.UpdateRecCount(branch, 7, 1));
        }

        // F006_ImportFacade ------------------------------------------------------------------------------

        [Fact]
        public void Format006_lookups_answer_for_the_listed_branches()
        {
            var import = new F006_ImportFacade();
            var (branch, code) = NewBranch();
            NonEmployee payee = NewPayee(branch, out string reference);
            DeducteeJobsTests.SaveDeduction(branch, payee.DeducteeID, FormType.Form26);
            string tan = "MUMT" + Unique(5) + "T";
            Assert.True(new DeductorFacade().SaveDeductor(DeductorJobsTests.NewDeductor(branch, tan), true, "Quarter1") > 0);

            Assert.Contains(import.BranchTable().Rows.Cast<DataRow>(), r => (string)r["BRANCHCODE"] == code);
            Assert.Equal(reference, import.DeducteeTable(code + ",00").Rows.Cast<DataRow>().Single()["REFERENCENO"]);
            Assert.Equal(payee.DeducteeID, Convert.ToInt32(import.GetDeducteeIDBasedonReferenceAndBranch("'" + code + "'", reference, true).Rows.Cast<DataRow>().Single()["DEDUCTEEID"]));
            Assert.Equal(1L, Convert.ToInt64(import.SerialNoTable(code).Rows[0]["MAXSERIALNO"]));
            Assert.Equal(1L, Convert.ToInt64(import.DeductionSrNoTable(code, 2, 1).Rows[0]["MAXSERIALNO"]));
            Assert.Equal(new List<string> { code }, import.BranchDeductorList(code, 1));
            Assert.Equal(new List<string> { code }, import.GetExistingDeductionCount(code, 2, 1));
            Assert.Empty(import.GetExistingDeductionCount(code, 2, 2));
            Assert.Equal(19, Convert.ToInt32(import.GetDeductorStateIDTable(code, 1).Rows[0]["STATEID"]));
            Assert.Empty(import.GetTANAPPLIEDBranchCodes(code, 1));
            Assert.Equal(new DeductorFacade().GetDeductorsDetail(branch, 1).Single().PAN, import.GetAllPan()[branch.ToString()]);
            Assert.Equal(payee.PAN, import.GetAllPANRefNo()[reference]);
            // The deduction has no tax deducted: it counts among the non-TDS entries only.
            Assert.Equal(1L, Convert.ToInt64(import.GetDeductionCount(code, 1, true).Rows[0]["DEDUCTIONCOUNT"]));
            Assert.Equal(0L, Convert.ToInt64(import.GetDeductionCount(code, 1, false).Rows[0]["DEDUCTIONCOUNT"]));
            Assert.Equal(1L, Convert.ToInt64(import.GetOTDDeductionCount(code, 1, true).Rows[0]["DEDUCTIONCOUNT"]));
            Assert.Equal(payee.DeducteeName, import.GetBranchDeductorsList(code).Rows[0]["NAME"]);
            string bankCode = "B" + Unique(6);
            new CountryCodeFacade().SaveBankCountryCode(new CountryCode { CountryID = 65, BankCountryCode = bankCode, BankCountryName = "Singapore" });
            Assert.Contains(import.GetAllBankCountryCode(), c => c.BankCountryCode == bankCode && c.CountryID == 65);
        }

        /// <summary>
        /// The DeducteeFacade and DeductionFacade lookups take a branch list of quoted codes. Both
        /// lookups succeed with Single while the branch holds one payee and one employee, so the
        /// first returns only the non-employee and the second only the employee.
        /// </summary>
        [Fact]
        public void Deductee_and_deduction_lookups_read_quoted_branch_lists()
        {
            var (branch, code) = NewBranch();
            NonEmployee payee = NewPayee(branch, out _);
            Employee staff = NewStaff(branch, out _);
            DeducteeJobsTests.SaveDeduction(branch, payee.DeducteeID, FormType.Form26);
            string quoted = "'" + code + "'";
            var deductees = new DeducteeFacade();

            Assert.Equal(payee.DeducteeID, Convert.ToInt32(deductees.GetDeducteeIDBasedonReference(quoted, true).Rows.Cast<DataRow>().Single()["DEDUCTEEID"]));
            Assert.Equal(staff.DeducteeID, Convert.ToInt32(deductees.GetEmployeeIDBasedOnReference(quoted, true).Rows.Cast<DataRow>().Single()["DEDUCTEEID"]));
            // One deduction was saved, so the highest serial number for the quoted code with
            // argument 1 is 1.
            Assert.Equal(1, Convert.ToInt32(new DeductionFacade().GetDeductionMaxSerialNo(quoted, 1).Rows.Cast<DataRow>().Single()["MAXSERIALNO"]));
        }

        /// <summary>
        /// The F006 update finds deductees by branch code and reference. The XML master update can
        /// change a deductee's reference through OLDREFERENCENO.
        /// </summary>
        [Fact]
        public void Format006_updates_deductees_by_branch_code_and_their_reference_numbers()
        {
            var import = new F006_ImportFacade();
            var (branch, code) = NewBranch("0"); // a code with a leading zero, sent to the update as a number
            NonEmployee payee = NewPayee(branch, out string reference);
            // The destination table is the F006 deductee lookup for the branch code, and the
            // update matches source rows against it.
            DataTable dest = import.DeducteeTable(code);
            DataTable src = Source(branch, payee.DeducteeID, reference, "Six " + reference, "AAACS4321S", "");
            // This update identifies the branch by BRANCHCODE, so the source row needs the
            // leading-zero code that Source leaves empty.
            src.Rows[0]["BRANCHCODE"] = code;
            src.Rows[0]["DEDUCTEECODE"] = 2;
            Assert.True(import.UpdateExistingDeducteesF006(src, dest));
            NonEmployee read = new DeducteeFacade().GetNonEmployeeDetail(payee.DeducteeID);
            Assert.Equal("Six " + reference, read.DeducteeName);
            // Unlike the no-PAN variants, this update writes the source PAN.
            Assert.Equal("AAACS4321S", read.PAN);

            string renamed = "R" + Unique(7);
            import.UpdateDeducteeMaster("<ROOT><ROW><BRANCHCODE>" + code + "</BRANCHCODE><OLDREFERENCENO>" + reference +
                                        "</OLDREFERENCENO><REFERENCENO>" + renamed + "</REFERENCENO></ROW></ROOT>");
            // With OLDREFERENCENO the XML row finds the deductee by its old reference and stores
            // REFERENCENO as the new one.
            Assert.Equal(renamed, new DeducteeFacade().GetNonEmployeeDetail(payee.DeducteeID).ReferenceNumber);
            // The payee is now found under the renamed reference.
            Assert.Equal(payee.DeducteeID, Convert.ToInt32(import.GetEmployeeIDBasedOnReferenceNo(code, renamed, false).Rows[0]["DEDUCTEEID"]));
        }

        /// <summary>
        /// Importing parked amounts twice for the same month, branch and form type leaves one
        /// record, holding the second file's amount.
        /// </summary>
        [Fact]
        public void Parked_amounts_of_a_month_are_replaced_by_the_imported_ones()
        {
            var import = new F006_ImportFacade();
            var (branch, code) = NewBranch();
            // Every parked row built here shares MonthYear, branch, form type and account, so the
            // second import hits the same key as the first.
            ParkedAmount Parked(double amount) => new ParkedAmount { MonthYear = 22025, BranchID = branch, F1FormType = "26Q", F1AccountNumber = "P26", F1Amount = amount };
            Assert.True(import.ImportParkedAmount(new List<ParkedAmount> { Parked(400) }));
            Assert.True(import.ImportParkedAmount(new List<ParkedAmount> { Parked(250) }));

            var text = new TextImportFacade();
            // The text-import facade reads parked amounts by a six-character month string and the
            // branch code and form type, not by branch ID.
            Assert.Equal(1, text.GetParkedAmountCount("022025", code, "26Q"));
            int id = Convert.ToInt32(text.GetParkedAmountDetails(0, 5, "022025", code, "26Q").Rows[0]["ID"]);
            // The remaining record holds 250, the second import's amount: it is neither 400 nor
            // the sum 650.
            Assert.Equal(250, text.GetParkedAmount(id).Amount);
        }

        // F007_ImportFacade ------------------------------------------------------------------------------

        private static ImportDeduction Staff007(int branch, string reference) => new ImportDeduction
        {
            DeducteeID = -1, EmployeeID = -1, BranchId = branch, WorkingBranchID = branch, CustomerID = reference,
            DeducteeName = "Staff " + reference, DeducteePAN = "ABCPS" + Unique(4) + "S", Address1 = "3 Bank Street", City = "Thane",
            StateID = 19, Pincode = "400601", Designation = "Officer", EmployeementFrom = new DateTime(2019, 4, 1),
            EmployeementTo = new DateTime(2035, 3, 31), Gender = 1, SeniorCitizen = 0, Salutation = Salutation.Mr
        };

        /// <summary>
        /// This F007 test imports an employee, then two salary deductions, then the annual salary
        /// details. It then checks that the TDS total recomputed from the deductions is written to
        /// the salary record.
        /// </summary>
        [Fact]
        public void Format007_imports_employees_salary_deductions_and_their_TDS()
        {
            var import = new F007_ImportFacade();
            var (branch, code) = NewBranch();
            string reference = "S" + Unique(7);
            var staff = new List<ImportDeduction> { Staff007(branch, reference) };
            // ImportEmployee writes the new ID back into the passed row, which the assertion below
            // checks against the stored employee.
            Assert.True(import.ImportEmployee(staff));
            Employee employee = import.GetEmployeeRefNumber(branch).Single();
            Assert.Equal(reference, employee.ReferenceNumber);
            Assert.Equal(staff[0].DeducteeID, employee.DeducteeID);

            var salaryRows = new List<ImportDeduction>();
            // Two deductions with different transaction sequence numbers are both kept, each with
            // 2500 of tax.
            foreach (int seq in new[] { 101, 102 })
            {
                ImportDeduction d = Staff007(branch, reference);
                d.DeducteeID = employee.DeducteeID;
                d.Quarter = Quarter.Quarter1;
                d.SectionID = 2;
                d.TransactionSeqNumber = seq.ToString();
                d.PaymentMade = 50000;
                d.PaymentDate = Paid;
                d.DeductedDate = Paid;
                d.IncomeTax = d.TaxDeducted = 2500;
                salaryRows.Add(d);
            }
            Assert.True(import.ImportDeduction(salaryRows));
            // GetTdsMade sums the employee's tax deducted: 2 × 2500 = 5000.
            Assert.Equal(5000, import.GetTdsMade(branch, reference));
            Assert.Equal(2L, Convert.ToInt64(import.GetDeductionCount(code, 1).Rows[0]["DEDUCTIONCOUNT"]));

            var salary = new ImportExportSalary
            {
                employee = new ImportEmployee { DeducteeID = employee.DeducteeID },
                salaryDetails = new SalaryDetails
                {
                    SalaryDetailID = -1, BranchID = branch, BasicSalary = 600000, GrossSalary = 600000, TotalTaxableIncome = 550000,
                    SAFFromDate = "2024-04-01", SAFToDate = "2025-03-31",
                    Section16Details = new List<Section16Details> { new Section16Details { SalarySectionID = 48, Amount = 50000 } },
                    ChapterVIADetails = new List<ChapterVIADetails> { new ChapterVIADetails { SalarySectionID = 3, GrossAmount = 150000, QualifyingAmount = 150000, DeductibleAmount = 150000 } }
                }
            };
            // The salary row links to the employee only through the DeducteeID, and it carries one
            // Section 16 entry and one Chapter VI-A entry.
            Assert.True(import.ImportSalary(new List<ImportExportSalary> { salary }));
            SalaryDetails read = new SalaryDetailsFacade().GetSalaryDetail(employee.DeducteeID, branch);
            Assert.Equal(550000, read.TotalTaxableIncome);
            Assert.Equal(50000, read.Section16Details.Single().Amount);
            // GetSalaryDeductee lists the branch's salary records, and its first row is the record
            // just imported.
            Assert.Equal(read.SalaryDetailID, Convert.ToInt32(import.GetSalaryDeductee(branch).Rows[0]["SALARYDETAILID"]));

            // GetTdsMadeForAll runs before UpdateTDSAmount, and the total TDS that UpdateTDSAmount
            // then stores equals the 5000 from the two deductions.
            Assert.True(import.GetTdsMadeForAll(reference, branch));
            Assert.True(import.UpdateTDSAmount());
            Assert.Equal(5000, new SalaryDetailsFacade().GetSalaryDetail(employee.DeducteeID, branch).TotalTDS);
        }

        /// <summary>
        /// A salary deduction is read back as a table, edited in memory and saved through
        /// UpdateDeductionDetails. It is then deleted through DeleteTdsData.
        /// </summary>
        [Fact]
        public void Format007_salary_deductions_are_corrected_by_transaction_number_and_deleted_by_month()
        {
            var import = new F007_ImportFacade();
            var (branch, code) = NewBranch();
            Employee staff = NewStaff(branch, out string reference);
            ImportDeduction d = Staff007(branch, reference);
            d.DeducteeID = staff.DeducteeID;
            d.Quarter = Quarter.Quarter1;
            d.SectionID = 2;
            d.TransactionSeqNumber = "7";
            d.PaymentMade = 40000;
            d.PaymentDate = d.DeductedDate = Paid;
            d.IncomeTax = d.TaxDeducted = 1000;
            // The deduction is imported with entry type 4.
            d.EntryType = 4;
            Assert.True(import.ImportDeduction(new List<ImportDeduction> { d }));

            // Copy gives a separate table to edit, so the changes reach the database only through
            // UpdateDeductionDetails.
            DataTable corrections = import.GetSalaryDeductionDetails(branch, 1).Copy();
            DataRow row = corrections.Rows[0];
            // TOTALDEDUCTED and INCOMETAX are both raised from 1000 to 1800 before the table is
            // saved.
            row["TOTALDEDUCTED"] = row["INCOMETAX"] = 1800m;
            Assert.True(import.UpdateDeductionDetails(corrections, branch, 1));
            DataRow saved = import.GetSalaryDeductionDetails(branch, 1).Rows[0];
            Assert.Equal(1800, new DeductionFacade().GetDeductionDetail(Convert.ToInt32(saved["DEDUCTIONID"])).TaxDeducted);
            int partPayment = Convert.ToInt32(saved["PARTPAYMENTID"]);
            // CheckEntryType is given the part-payment ID of the saved row. It returns true when
            // its third argument is 1 and false when it is 2.
            Assert.True(new F005_ImportFacade().CheckEntryType(branch, 1, 1, partPayment));
            Assert.False(new F005_ImportFacade().CheckEntryType(branch, 1, 2, partPayment));
            // The employee's TDS now reflects the correction, 1800 instead of 1000.
            Assert.Equal(1800, import.GetTdsMade(branch, reference));

            // The first month value deletes nothing and returns 0; the second removes the
            // deduction and returns a positive count.
            Assert.Equal(0, import.DeleteTdsData(62024, branch.ToString()));
            Assert.True(import.DeleteTdsData(52024, branch.ToString()) > 0);
            Assert.Equal(0, import.GetTdsMade(branch, reference));
        }

        /// <summary>
        /// GetTDS26QVData returns one summed row per section for a branch and month. Two Form26
        /// deductions for one payee fall in the same row.
        /// </summary>
        [Fact]
        public void The_26Q_figures_of_a_month_are_summed_per_section()
        {
            var import = new F007_ImportFacade();
            var (branch, _) = NewBranch();
            NonEmployee payee = NewPayee(branch, out _);
            DeducteeJobsTests.SaveDeduction(branch, payee.DeducteeID, FormType.Form26);
            DeducteeJobsTests.SaveDeduction(branch, payee.DeducteeID, FormType.Form26);

            // Single shows both deductions fall into one 194C row, with PAYMENTMADE summed to
            // 20000.
            DataRow row = import.GetTDS26QVData(2024, 5, branch.ToString()).Rows.Cast<DataRow>().Single();
            Assert.Equal(20000m, row["PAYMENTMADE"]);
            Assert.Equal("194C", row["SECTIONNAME"]);
            // The same row is found when the year is 0 and the month and year are passed together
            // as one number.
            Assert.Single(import.GetTDS26QVData(0, 52024, branch.ToString()).Rows);
            // The year 2023 with month 5 gives no rows.
            Assert.Empty(import.GetTDS26QVData(2023, 5, branch.ToString()).Rows);
        }

        /// <summary>
        /// CIN details are written to challans in three ways: from a TMB-style table, from a
        /// BOM-style table with a journal number and status, and by matching branch, section and
        /// amount.
        /// </summary>
        [Fact]
        public void Challan_CIN_details_from_a_bank_file_are_written_to_the_challans()
        {
            var import = new F007_ImportFacade();
            var (branch, _) = NewBranch();
            var challans = new ChallanFacade();
            // Both challans are saved without a bank challan number, so they are the ones waiting
            // for CIN details.
            int first = challans.SaveChallan(NewChallan(branch, 700, ""));
            int second = challans.SaveChallan(NewChallan(branch, 900, ""));
            int bank = new BankFacade().SaveBankDetail(new Bank { BankName = "CIN Bank", BranchName = "Fort", BankCode = Unique(7) });
            Assert.Contains(first, import.GetAllChallanIDs());
            // The TMB CIN table lists the first challan before it has a number.
            Assert.Contains(import.GetCINTableForTMB().Rows.Cast<DataRow>(), r => Convert.ToInt32(r["CHALLANID"]) == first);

            var cin = new DataTable();
            // The CIN table has string columns like the Source table, and the challan ID list
            // passed with it is a string.
            foreach (string c in new[] { "CHALLANID", "BANKCHALLANNUMBER", "BANKID", "CHALLANPAIDDATE" }) cin.Columns.Add(c);
            cin.Rows.Add(first, "55555", bank, new DateTime(2024, 5, 20));
            Assert.True(import.UpdateCINDetails(cin, first.ToString()));
            Challan read = challans.GetChallanDetail(first);
            Assert.Equal("55555", read.BankChallanNumber);
            Assert.Equal(bank, read.BankID);
            // GetCINTable takes a comma-separated ID list, and its first row shows the number just
            // written.
            Assert.Equal("55555", import.GetCINTable(first + "," + second).Rows[0]["BANKCHALLANNO"]);

            var bom = new DataTable();
            // The BOM table carries a journal number and a status besides the number and date, and
            // the journal number is read back through GetCINTableForBOM.
            foreach (string c in new[] { "CHALLANID", "BANKCHALLANNO", "CHALLANPAIDDATE", "JOURNALNO", "BCINSTATUS" }) bom.Columns.Add(c);
            bom.Rows.Add(second, "66666", new DateTime(2024, 5, 21), "J77", "MATCHED");
            Assert.True(import.UpdateCINDetailsForBOM(bom, second.ToString()));
            DataRow bomRow = import.GetCINTableForBOM(second.ToString(), true).Rows[0];
            Assert.Equal("J77", bomRow["JOURNALNO"]);
            Assert.Equal("66666", challans.GetChallanDetail(second).BankChallanNumber);

            // A CIN named by branch, section and amount goes to the challan of that amount still without a number.
            int third = challans.SaveChallan(NewChallan(branch, 1234, ""));
            Assert.True(import.UpdateCINDetails(new[] { new Challan { BranchID = branch, SectionID = 8, IsCompany = true, TotalChallanAmount = 1234,
                BankChallanNumber = "88888", ChallanPaidDate = new DateTime(2024, 6, 1), BankID = bank } }));
            Assert.Equal("88888", challans.GetChallanDetail(third).BankChallanNumber);
            // GetBSRCodes includes the bank code of the bank created above.
            Assert.Contains(import.GetBSRCodes(), b => b == new BankFacade().GetBankDetail(bank).BankCode);
            // GetCountryCode must include the country with ID 44 named "UNITED KINGDOM".
            Assert.Contains(import.GetCountryCode(), c => c.CountryID == 44 && c.CountryName == "UNITED KINGDOM");
        }

        // F011_ImportFacade ------------------------------------------------------------------------------

        [Fact]
        public void Format011_finds_employees_by_reference_and_updates_them()
        {
            var import = new F011_ImportFacade();
            var (branch, code) = NewBranch();
            Employee staff = NewStaff(branch, out string reference);

            // The F011 lookup takes the branch code and reference and returns the single employee
            // with its ID.
            DataTable existing = import.GetExistingDeducteesF011(code, reference);
            Assert.Equal(staff.DeducteeID, Convert.ToInt32(existing.Rows.Cast<DataRow>().Single()["DEDUCTEEID"]));
            Assert.True(import.UpdateExistingDeducteesF011(Source(branch, staff.DeducteeID, reference, "Eleven " + reference, "ABCPX1111X", "Kolhapur"), existing));
            Employee read = new DeducteeFacade().GetEmployeeDetail(staff.DeducteeID);
            Assert.Equal("Eleven " + reference, read.DeducteeName);
            Assert.Equal("ABCPX1111X", read.PAN);
            // EMPLOYMENTFROM from the source row, 1 April 2021, replaces the employment start the
            // employee was saved with.
            Assert.Equal(new DateTime(2021, 4, 1), read.EmploymentFrom);

            DataTable byNamePan = import.GetExistingDeducteesF011BasedOnNamePan(code, "Eleven " + reference, "ABCPX1111X");
            // The name-and-PAN lookup result drives the no-PAN update, so the name changes and the
            // PAN "ZZZZZ0000Z" is ignored.
            Assert.True(import.UpdateExistingEmployeesNoPanUpdate(Source(branch, staff.DeducteeID, reference, "Twelve " + reference, "ZZZZZ0000Z", "Satara"), byNamePan));
            read = new DeducteeFacade().GetEmployeeDetail(staff.DeducteeID);
            Assert.Equal("Twelve " + reference, read.DeducteeName);
            Assert.Equal("ABCPX1111X", read.PAN);

            // The KB variant also takes the file's reference number.
            string renamed = "K" + Unique(7);
            DataTable kbSource = Source(branch, staff.DeducteeID, renamed, "Twelve " + reference, "ABCPX1111X", "Satara");
            // With the third argument true, the update also writes the source ReferenceNo, "K"
            // plus seven digits, over the old reference.
            Assert.True(import.UpdateExistingDeducteesF011(kbSource, import.GetExistingDeducteesF011(code, reference), true));
            Assert.Equal(renamed, new DeducteeFacade().GetEmployeeDetail(staff.DeducteeID).ReferenceNumber);
            // Later lookups must use the new reference, because the old one no longer matches.
            reference = renamed;

            // GetEmployeeIDBasedOnReference takes only the branch code and finds the branch's
            // single employee.
            Assert.Equal(staff.DeducteeID, Convert.ToInt32(import.GetEmployeeIDBasedOnReference(code, true).Rows.Cast<DataRow>().Single()["DEDUCTEEID"]));
            Assert.Single(import.GetEmployeeIDBasedOnReferenceAndBranch(code, reference, true).Rows);
            // The last argument changes the result for the same code and reference: one row with
            // true, none with false.
            Assert.Empty(import.GetEmployeeIDBasedOnReferenceAndBranch(code, reference, false).Rows);
            // "NONE" matches no employee, so the list lookup returns only the renamed employee.
            Assert.Single(import.GetEmployeeIDBasedOnReferenceNo(code, reference + ",NONE", true).Rows);
            Assert.Contains(import.GetEmployeeMaxPanReference().Rows.Cast<DataRow>(), r => Convert.ToInt32(r["BRANCHID"]) == branch);
        }

        [Fact]
        public void Format011_counts_and_serial_numbers_follow_the_branches_deductions()
        {
            var import = new F011_ImportFacade();
            var (branch, code) = NewBranch();
            Employee staff = NewStaff(branch, out _);
            // Before any deduction, CheckExistingRecords for month 5 returns 0.
            Assert.Equal(0, import.CheckExistingRecords(code, 5));
            // The Form24 deduction is dated in month 5, so the month-5 count becomes 1 and month 6
            // stays 0.
            DeducteeJobsTests.SaveDeduction(branch, staff.DeducteeID, FormType.Form24);

            Assert.Equal(1, import.CheckExistingRecords(code, 5));
            Assert.Equal(0, import.CheckExistingRecords(code, 6));
            Assert.Equal(1L, Convert.ToInt64(import.GetDeductionCount(code, 5).Rows[0]["DEDUCTIONCOUNT"]));
            // The text-file serial number for argument 1 is 1 after this first deduction.
            Assert.Equal(1L, Convert.ToInt64(import.GetTextFilesDeductionSerialNo(code, 1).Rows[0]["SERIALNO"]));

            string receipt = "U" + Unique(8);
            new AcknowledgementFacade().SaveAcknowledgementDetail(new Acknowledgement
            {
                BranchID = branch, FormID = 1, QuarterID = 1, RRNO = "O" + Unique(9), ReceiptNo = receipt,
                RRDate = new DateTime(2024, 7, 20), EReturnGeneratedDate = new DateTime(2024, 7, 15), IsValid = true
            });
            // GetURNDetails is not limited to one branch, so the row is picked by BRANCHID; its
            // URN is the receipt number saved above.
            Assert.Equal(receipt, import.GetURNDetails().Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["BRANCHID"]) == branch)["URN"]);
        }
    }
}
