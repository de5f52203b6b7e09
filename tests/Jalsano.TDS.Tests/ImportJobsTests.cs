/*
 * Runs the import jobs against the shared database and checks each result through the masters'
 * facades rather than the importers. Statement helpers build a parsed return tree: a batch header
 * holds challans, each challan holds deductee rows tied to it by EReturnID, and the header also
 * holds salary details. ImportFVUFacade writes that tree into deductors, deductees, challans,
 * deductions, links and salaries. Other tests drive the 24G branch builder and the Excel template
 * import and export. Each test uses a new branch, and several import the same data twice to show
 * that a second import replaces rows rather than adding to them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using Jalsano.TDS.BusinessObjects.EReturnF24G;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The import jobs: a regular statement already parsed into an eReturnBatchHeader (ImportFVUFacade),
    /// a Form 24G statement (ImportFVU24GFacade) and the Excel templates (ImportExportFacade). What an
    /// import writes is read back through the masters' facades. The MS-Access import
    /// (ImportAccessDataFacade) needs OleDb, which Mono lacks, so it has no test.
    /// </summary>
    [Collection("db")]
    public class ImportJobsTests
    {
        /// <summary>
        /// Shared by the helpers below to make references, names, TANs and PANs that differ between
        /// tests.
        /// </summary>
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Returns exactly the given count of digits: Next draws from 10^(digits-1) up to but not
        /// including 10^digits.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();
        /// <summary>
        /// Builds a ten-character PAN-shaped string, "ABC", the chosen character, "X", four random
        /// digits and "Z", for example ABCPX1234Z. The tests pass "P" for employees and "C" for
        /// payees.
        /// </summary>
        private static string NewPan(string fourth) => "ABC" + fourth + "X" + Unique(4) + "Z";

        // ImportFVUFacade ------------------------------------------------------------------------------

        private static ResponsiblePerson Person(string name) => new ResponsiblePerson
        {
            PersonName = name, Designation = "Manager", Address1 = "2 Side Road", StateID = 19, PinCode = "400002",
            EmailAddress = "rp@example.com", MobileNumber = "9800000000"
        };

        /// <summary>
        /// A batch header for one quarter with empty challan and salary lists; the TAN also names
        /// the deductor and its responsible person, so the tests can recognise both after import.
        /// </summary>
        private static eReturnBatchHeader NewStatement(int branch, FormType form, Quarter quarter, string tan) => new eReturnBatchHeader
        {
            BranchID = branch, FormNumber = form, Period = quarter, Quarter = quarter, FinancialYear = 2024,
            DeductorName = "Deductor " + tan, TAN = tan, PAN = "AAACD" + Unique(4) + "K", Address1 = "1 Main Road",
            StateID = 19, PinCode = "400001", IsResident = true, StatusID = 2, DeductorTypeID = 14,
            GovtAddStateID = -1, GovtAddMinistry = -1, ResponsiblePersons = Person("Person " + tan),
            LinkedChallans = new List<eReturnChallan>(), SalaryDetails = new List<eReturnSalaryDetail>()
        };

        /// <summary>
        /// The number passed in becomes the challan's EReturnID, which its deductee rows must
        /// carry, and the end of its bank challan number. Form 24 challans take section ID 2 and
        /// the other forms take 8.
        /// </summary>
        private static eReturnChallan NewChallan(eReturnBatchHeader header, int number, double total) => new eReturnChallan
        {
            BranchID = header.BranchID, FormType = header.FormNumber, Quarter = header.Period, EReturnID = number,
            SectionID = header.FormNumber == FormType.Form24 ? 2 : 8, IncomeTax = total, TotalChallanAmount = total,
            ChallanPaidDate = new DateTime(2025, 2, 7), BankChallanNumber = "0000" + number, IsNillChallan = "N",
            LinkedDeductees = new List<eReturnDeductee>()
        };

        /// <summary>A deductee row of the challan; it carries the challan's number in the statement.</summary>
        private static eReturnDeductee NewDeductee(eReturnChallan challan, eReturnBatchHeader header, string name, string pan, double tax) => new eReturnDeductee
        {
            EReturnID = challan.EReturnID, BranchId = header.BranchID, FormType = header.FormNumber, Quarter = header.Period, DeducteeName = name,
            DeducteePAN = pan, DeducteePANReference = "", DeducteeCode = "2", Mode = "A", IncomeTax = tax, TaxDeducted = tax,
            PaymentMade = tax * 10, PaymentDate = new DateTime(2025, 1, 31), TaxDeductedDate = new DateTime(2025, 1, 31)
        };

        /// <summary>A fourth-quarter 24Q of one employee paid twice under one challan, with the year's salary.</summary>
        private static eReturnBatchHeader Form24Q4(int branch, string tan, string name, string pan)
        {
            // The challan total of 3000 equals the two deductions of 1000 and 2000 and the
            // salary's TotalTDS, so the read-backs can check all three against one number.
            eReturnBatchHeader header = NewStatement(branch, FormType.Form24, Quarter.Quarter4, tan);
            eReturnChallan challan = NewChallan(header, 1, 3000);
            challan.LinkedDeductees.Add(NewDeductee(challan, header, name, pan, 1000));
            challan.LinkedDeductees.Add(NewDeductee(challan, header, name, pan, 2000));
            header.LinkedChallans.Add(challan);
            // The gender code "W" is asserted to come back as Gender.Female once imported. The
            // Section 16 and Chapter VI-A amounts are checked again after import.
            header.SalaryDetails.Add(new eReturnSalaryDetail
            {
                BranchID = branch, EmployeeName = name, EmployeePAN = pan, EmployeePANReference = "", EmployeeGender = "W",
                EmploymentFrom = new DateTime(2024, 4, 1), EmploymentTo = new DateTime(2025, 3, 31),
                BasicSalary = 600000, GrossSalary = 650000, TotalTaxableIncome = 440000, TotalTDS = 3000,
                SalarySection16 = new List<eReturnSection16> { new eReturnSection16 { Section16SectionID = 48, DeductionAmount = 50000 } },
                SalarySectionVIA = new List<eReturnChapterVIA> { new eReturnChapterVIA { ChapterVIaSectionID = 3, DeductionAmount = 150000 } }
            });
            return header;
        }

        [Fact]
        public void A_24Q_Q4_statement_is_imported_and_read_back_through_the_masters()
        {
            int branch = DeductorJobsTests.NewBranch();
            string tan = "MUMF" + Unique(5) + "A", name = "Imported " + Unique(6), pan = NewPan("P");
            // ImportFvu returns true when the whole statement is written.
            Assert.True(new ImportFVUFacade().ImportFvu(Form24Q4(branch, tan, name, pan)));

            // The deductor is stored for the statement's branch, form and quarter.
            Deductor deductor = new DeductorFacade().GetDeductorDetail(branch, (int)FormType.Form24, Quarter.Quarter4);
            Assert.Equal(tan, deductor.TAN);
            Assert.Equal("Person " + tan, deductor.ResponsiblePersons.PersonName);

            Employee employee = new DeducteeFacade().GetEmployeesDetail(branch).Single();
            Assert.Equal(pan, employee.PAN);
            Assert.Equal(Gender.Female, employee.Gender);

            Challan challan = new ChallanFacade().GetChallansBasedOnBranchFormID(branch, (int)FormType.Form24).Single();
            Assert.Equal(3000, challan.TotalChallanAmount);
            // TotalDedAmount 3000 shows both deductions were linked to the imported challan.
            Assert.Equal(3000, new ChallanFacade().GetChallanDetail(challan.ChallanID).TotalDedAmount);
            Assert.Equal(2, new DeductionFacade().GetDeductionCount(branch));

            var salaries = new SalaryDetailsFacade();
            SalaryDetails salary = salaries.GetSalaryDetail(employee.DeducteeID, branch);
            Assert.Equal(440000, salary.TotalTaxableIncome);
            Assert.Equal(50000, salaries.GetSection16Details(salary.SalaryDetailID).Single().Amount);
            Assert.Equal(150000, salaries.GetChapterVIADetails(salary.SalaryDetailID).Single().DeductibleAmount);

            // Importing the quarter again replaces what the first import wrote.
            Assert.True(new ImportFVUFacade().ImportFvu(Form24Q4(branch, tan, name, pan)));
            Assert.Equal(2, new DeductionFacade().GetDeductionCount(branch));
            Assert.Single(new ChallanFacade().GetChallansBasedOnBranchFormID(branch, (int)FormType.Form24));
            Assert.Single(new DeducteeFacade().GetEmployeesDetail(branch));
            Assert.Equal(1, salaries.GetSalaryDetailsCount(branch));
        }

        [Fact]
        public void A_26Q_statement_saves_non_employees_and_leaves_the_deductions_of_a_nil_challan_unlinked()
        {
            int branch = DeductorJobsTests.NewBranch();
            eReturnBatchHeader header = NewStatement(branch, FormType.Form26, Quarter.Quarter2, "MUMF" + Unique(5) + "B");
            // The nil challan has a total of 0, and its deductee row has a tax of 0.
            eReturnChallan paid = NewChallan(header, 1, 500), nil = NewChallan(header, 2, 0);
            paid.LinkedDeductees.Add(NewDeductee(paid, header, "Payee " + Unique(6), NewPan("C"), 500));
            nil.LinkedDeductees.Add(NewDeductee(nil, header, "Payee " + Unique(6), NewPan("C"), 0));
            header.LinkedChallans.AddRange(new[] { paid, nil });
            Assert.True(new ImportFVUFacade().ImportFvu(header));

            // Only the challan with a positive total is saved; both deductions are, one of them linked.
            Challan challan = new ChallanFacade().GetChallansBasedOnBranchFormID(branch, (int)FormType.Form26).Single();
            Assert.Equal(500, new ChallanFacade().GetChallanDetail(challan.ChallanID).TotalDedAmount);
            Assert.Equal(2, new DeductionFacade().GetDeductionCount(branch));
            // Both non-employees come back from the import's own deductee lookup, while no
            // employees are created from a 26Q.
            Assert.Equal(2, new ImportFVUFacade().GetDeducteeDetail(branch, true, true).Rows.Count);
            Assert.Empty(new DeducteeFacade().GetEmployeesDetail(branch));
        }

        [Fact]
        public void An_imported_challan_not_for_companies_is_not_stored_as_a_company_challan()
        {
            int branch = DeductorJobsTests.NewBranch();
            eReturnBatchHeader header = NewStatement(branch, FormType.Form26, Quarter.Quarter3, "MUMF" + Unique(5) + "E");
            eReturnChallan paid = NewChallan(header, 1, 700);
            paid.LinkedDeductees.Add(NewDeductee(paid, header, "Payee " + Unique(6), NewPan("C"), 700));
            header.LinkedChallans.Add(paid);
            Assert.True(new ImportFVUFacade().ImportFvu(header));

            Challan challan = new ChallanFacade().GetChallansBasedOnBranchFormID(branch, (int)FormType.Form26).Single();
            // IsCompany reads back false for a challan from a regular statement import.
            Assert.False(new ChallanFacade().GetChallanDetail(challan.ChallanID).IsCompany);
        }

        [Fact]
        public void Importing_only_the_deductor_keeps_its_alternate_contact()
        {
            int branch = DeductorJobsTests.NewBranch();
            eReturnBatchHeader header = NewStatement(branch, FormType.Form26, Quarter.Quarter1, "MUMF" + Unique(5) + "C");
            header.AlternateEmailAddress = "alt@example.com";
            header.GSTIN = "27AAACD1234K1Z5";
            // ImportFvuDeductor writes only the deductor, with its alternate e-mail and GSTIN, so
            // the deduction count stays at 0.
            Assert.True(new ImportFVUFacade().ImportFvuDeductor(header));

            Deductor read = new DeductorFacade().GetDeductorDetail(branch, (int)FormType.Form26, Quarter.Quarter1);
            Assert.Equal(header.TAN, read.TAN);
            Assert.Equal("alt@example.com", read.AlternateEmailAddress);
            Assert.Equal(0, new DeductionFacade().GetDeductionCount(branch));
        }

        [Fact]
        public void The_import_helpers_number_look_up_link_and_default_what_an_import_wrote()
        {
            int branch = DeductorJobsTests.NewBranch();
            string name = "Imported " + Unique(6), pan = NewPan("P");
            var fvu = new ImportFVUFacade();
            Assert.True(fvu.ImportFvu(Form24Q4(branch, "MUMF" + Unique(5) + "D", name, pan)));
            // Integer forms of the form and quarter, for the helper methods that take ints.
            int form = (int)FormType.Form24, q4 = (int)Quarter.Quarter4;

            // After a Form24Q4 import there is one challan and the deduction serial reaches 2. Q1
            // has no deductions, so its lookup returns null rather than an object.
            Assert.Equal(1, fvu.GetChallanSNo(branch, form, q4));
            Assert.Equal(2, fvu.GetDeductionSNo(branch, form, q4).DeductionSerialNo);
            Assert.Null(fvu.GetDeductionSNo(branch, form, (int)Quarter.Quarter1));
            // The false flag counts the one deductee written; the true flag returns 0.
            Assert.Equal(1, fvu.GetSerialNo(branch, false));
            Assert.Equal(0, fvu.GetSerialNo(branch, true));
            // The PAN argument is a quoted string, in the shape of a list of quoted values.
            Assert.Equal(pan, fvu.GetDeducteeID(branch, false, "'" + pan + "'").Rows[0]["PAN"]);
            // A PAN that was never imported returns no row, while the true third flag with an
            // empty PAN returns the imported deductee.
            Assert.Equal(0, fvu.GetDeducteeDetailForTdsImport(branch, false, false, NewPan("Q")).Rows.Count);
            Assert.Equal(1, fvu.GetDeducteeDetailForTdsImport(branch, false, true, "").Rows.Count);
            Assert.Single(fvu.GetSalaryDetailID(branch).Rows);
            // No deductions are left without a challan after this import.
            Assert.Equal(0, fvu.GetNoChallanPay(branch));

            // Unlinked deductions of the listed PANs are linked to the challan of their statement.
            int challan = new ChallanFacade().GetChallansBasedOnBranchFormID(branch, form).Single().ChallanID;
            // Collects the IDs of the deductions linked to the challan and unlinks them through
            // one comma-separated string, which drops the linked total to 0.
            List<int> deductions = new ChallanDeductionLinkFacade().GetChallanDeductionLinkDetail(challan, branch)
                .DeductionLinks.Select(l => l.Deduction.DeductionID).ToList();
            new ImportExportFacade().DeleteDedChalink(string.Join(",", deductions));
            Assert.Equal(0, new ChallanFacade().GetChallanDetail(challan).TotalDedAmount);
            // LinkedDeduction relinks the PAN's unlinked deductions to their statement's challan,
            // which restores the 3000.
            fvu.LinkedDeduction(branch, form, q4, pan);
            Assert.Equal(3000, new ChallanFacade().GetChallanDetail(challan).TotalDedAmount);

            // The challan's own paid date is still read back after SetDefaultValues is passed the
            // year-end date.
            fvu.SetDefaultValues(branch, form, q4, new DateTime(2025, 3, 31));
            Assert.Equal(new DateTime(2025, 2, 7), new ChallanFacade().GetChallanDetail(challan).ChallanPaidDate);

            // The employee's dates, gender and senior-citizen mark are corrected from a table.
            DataTable employees = fvu.GetEmployeeDetail(branch);
            employees.Rows[0]["EMPLOYMENTFROM"] = new DateTime(2024, 6, 1);
            employees.Rows[0]["ISSENIORCITIZEN"] = 1;
            fvu.UpdateEmployeeDetail(employees, branch);
            Employee employee = new DeducteeFacade().GetEmployeesDetail(branch).Single();
            Assert.Equal(new DateTime(2024, 6, 1), employee.EmploymentFrom);
            Assert.Equal(1, (int)fvu.GetEmployeeDetail(branch).Rows[0]["ISSENIORCITIZEN"]);
        }

        // ImportFVU24GFacade ---------------------------------------------------------------------------

        private static eReturnBatchHeaderF24G New24G(int office, string ain) => new eReturnBatchHeaderF24G
        {
            BranchID = office, Quarter = Quarter.Quarter2, FinancialYear = 2024, AIN = ain, DeductorName = "Accounts office " + ain,
            Address1 = "1 Treasury Road", StateID = 19, PinCode = "400005", IsResident = true, StatusID = 1, DeductorTypeID = 1,
            GovtAddStateID = 19, GovtAddMinistry = -1, ResponsiblePersons = Person("Officer " + ain)
        };

        /// <summary>
        /// The DDO gets random code and registration numbers; its TAN is the key the test uses to
        /// find it among the accounts office's child branches.
        /// </summary>
        private static DotTddeductor24G NewDDO(string tan) => new DotTddeductor24G
        {
            DeductorName = "DDO " + tan, TAN = tan, Address1 = "3 Office Road", StateId = 19, PinCode = "400006",
            DDOCode = "D" + Unique(6), DDORegistrationNumber = "R" + Unique(6), EmailAddress = "ddo@example.com"
        };

        [Fact]
        public void A_24G_statement_makes_the_accounts_office_branch_and_its_DDO_branches()
        {
            var import = new ImportFVU24GFacade();
            int office = DeductorJobsTests.NewBranch();
            string ain = Unique(7);
            eReturnBatchHeaderF24G header = New24G(office, ain);

            // CreateParentBranch returns the new branch's ID, which must be positive.
            int parent = import.CreateParentBranch(header);
            Assert.True(parent > 0);
            // The quarter is changed before the lookup, and the branch is still found by its AIN.
            header.Quarter = Quarter.Quarter3;
            Assert.Equal(parent, import.GetExistingBranchId24G(header));
            // The office's deductor reads back under form ID 5 for the third quarter with the
            // header's name and responsible person.
            Deductor officeDeductor = new DeductorFacade().GetDeductorDetail(parent, 5, Quarter.Quarter3);
            Assert.Equal("Accounts office " + ain, officeDeductor.DeductorName);
            Assert.Equal("Officer " + ain, officeDeductor.ResponsiblePersons.PersonName);

            string tan = "MUMG" + Unique(5) + "B";
            var ddos = new List<DotTddeductor24G> { NewDDO(tan) };
            // Each DDO in the list becomes a child branch of the office, found afterwards through
            // the office's deductor table by TAN.
            Assert.True(import.CreateChildBranch(header, ddos, parent));
            DataTable detail = import.GetDeductorDetail((int)Quarter.Quarter3, parent);
            DataRow ddo = detail.Rows.Cast<DataRow>().Single(r => (string)r["TAN"] == tan);
            Assert.Equal(ddos[0].DDOCode, ddo["GOVTADDDDOCODE"]);

            // A DDO already made is updated in place.
            ddos[0].BranchId = (int)ddo["BRANCHID"];
            ddos[0].DeductorName = "Renamed " + tan;
            Assert.True(import.UpdateChildBranch(header, ddos));
            Assert.Equal("Renamed " + tan, new DeductorFacade().GetDeductorDetail(ddos[0].BranchId, 5, Quarter.Quarter3).DeductorName);

            // The accounts office's deductor alone is saved for the statement's quarter.
            header.DeductorName = "Office " + ain;
            header.BranchID = parent;
            Assert.Equal(officeDeductor.DeductorID, import.ImportFvuDeductor(header));
            Assert.Equal("Office " + ain, new DeductorFacade().GetDeductorDetail(parent, 5, Quarter.Quarter3).DeductorName);

            // The DDO lines of a month take the amounts of the statement.
            var form24G = new Form24GFacade();
            // Saves one October line for the DDO's deductor, which then appears in the office's
            // Form 24G details with the DDO's TAN.
            Assert.Equal(1, form24G.SaveDDODeductorsDetail(new Form24G
            {
                Form24GId = 0, MonthId = (int)Month.October, BranchId = parent, FormId = 1, DeductorId = (int)ddo["DEDUCTORID"],
                TotalDeducted = 100, TotalRemitted = 100
            }));
            DataRow line = import.GetForm24GDETAILS((int)Month.October, parent).Rows.Cast<DataRow>().Single();
            Assert.Equal(tan, line["TAN"]);
            // Updates the line by its FORM24GID and returns 1 row changed; the remitted amount
            // reads back as 2400.
            Assert.Equal(1, import.UpdateForm24GDetails((int)line["FORM24GID"], 2500, 2400));
            Assert.Equal(2400, form24G.GetForm24GDDODeductionDetail((int)line["FORM24GID"]).TotalRemitted);
        }

        [Fact]
        public void An_AIN_no_branch_holds_gives_no_branch()
        {
            // An AIN that no branch holds returns 0 instead of failing.
            Assert.Equal(0, new ImportFVU24GFacade().GetExistingBranchId24G(New24G(DeductorJobsTests.NewBranch(), Unique(7))));
        }

        // ImportExportFacade ---------------------------------------------------------------------------

        private static Challan TemplateChallan(int serial, double total) => new Challan
        {
            ChallanSerialNo = serial, SectionID = 8, IsNillChallan = "N", ModeOfPayment = ModeOfPayment.Cash,
            BankChallanNumber = "1" + Unique(4), BankBSRCode = Unique(7), ChallanPaidDate = new DateTime(2024, 7, 7),
            IncomeTax = total, TotalChallanAmount = total
        };

        /// <summary>
        /// The reference goes into CustID and the name; each row gets its own random PAN.
        /// IsTransporter is set so the import can be checked to carry it onto the non-employee.
        /// </summary>
        private static DeductionForm26 TemplateDeduction26(string reference, int serial, double tax, int challanSerial) => new DeductionForm26
        {
            CustID = reference, DeductionSerialNo = serial, Title = Salutation.Ms, DeducteeName = "Payee " + reference,
            PAN = NewPan("C"), DeducteeCode = 2, FlatDoorBlockNo = "9 Trade Road", StateID = 19, Pincode = "400004", SectionID = 8,
            AmountOfPayment = tax * 10, AmountPaidCreditedDate = new DateTime(2024, 6, 30), IncomeTaxRate = 10, IncomeTaxAmount = tax,
            TaxDeductedDate = new DateTime(2024, 6, 30), ChallanSerialNo = challanSerial, IsTransporter = true
        };

        /// <summary>
        /// One challan with serial 1 whose total is the sum of the rows' tax, for example 700 + 300
        /// = 1000, so that every row's ChallanSerialNo of 1 links in full.
        /// </summary>
        private static ImportExportForm26 Template26(int branch, params DeductionForm26[] deductions) => new ImportExportForm26
        {
            BranchID = branch, FormID = (int)FormType.Form26, Quarter = (int)Quarter.Quarter1,
            ChallansForm26 = new List<Challan> { TemplateChallan(1, deductions.Sum(d => d.IncomeTaxAmount)) },
            DeductionsForm26 = deductions.ToList()
        };

        [Fact]
        public void A_Form_26_template_is_imported_linked_and_exported_again()
        {
            int branch = DeductorJobsTests.NewBranch();
            string reference = "X" + Unique(6);
            var facade = new ImportExportFacade();
            // ImportExcel takes the template and four flags; every template test here passes true,
            // true, false, false.
            Assert.True(facade.ImportExcel(Template26(branch, TemplateDeduction26(reference, 1, 700, 1), TemplateDeduction26("X" + Unique(6), 2, 300, 1)),
                true, true, false, false));

            Challan challan = new ChallanFacade().GetChallansBasedOnBranchFormID(branch, (int)FormType.Form26).Single();
            Assert.Equal(1000, new ChallanFacade().GetChallanDetail(challan.ChallanID).TotalDedAmount);
            Assert.Equal(2, new DeductionFacade().GetDeductionCount(branch));
            // GetExistingPanRef finds the payee by reference number; its DEDUCTEEID opens the full
            // non-employee record.
            DataRow payee = facade.GetExistingPanRef(reference, branch).Rows.Cast<DataRow>().Single();
            NonEmployee nonEmployee = new DeducteeFacade().GetNonEmployeeDetail((int)payee["DEDUCTEEID"]);
            Assert.True(nonEmployee.IsApplicable26);
            Assert.True(nonEmployee.IsTransporter);

            // The export matches rows by CustID, keeps the challan serial, and gives the section
            // by name and the challan as linked.
            ImportExportForm26 export = facade.ExportForm26(branch, (int)FormType.Form26, (int)Quarter.Quarter1, false);
            DeductionForm26 exported = export.DeductionsForm26.Single(d => d.CustID == reference);
            Assert.Equal(700, exported.IncomeTaxAmount);
            Assert.Equal(1, exported.ChallanSerialNo);
            Assert.Equal("194C", exported.SectionName);
            Assert.Equal("Yes", export.ChallansForm26.Single().IsLinked);
            Assert.Equal(2, facade.GetMasterDetails(branch, false).Rows.Count);

            // Importing the quarter again with deletion replaces its rows; the deductee is found by reference.
            Assert.True(facade.ImportExcel(Template26(branch, TemplateDeduction26(reference, 1, 900, 1)), true, true, false, false));
            Assert.Equal(1, new DeductionFacade().GetDeductionCount(branch));
            Assert.Equal(2, facade.GetDeducteeDetails(branch).Rows.Count);
            Assert.Equal(new[] { 1 }, facade.GetExistingDeductionSerialNo(branch, 2, 1));
            Assert.Single(facade.GetLinkedDeductions(branch, 2, 1));
            Assert.Single(facade.GetLinkedChallans(branch, 2, 1));
        }

        [Fact]
        public void A_Form_24_template_imports_employees_and_the_pensioner_template_exports_pensioners()
        {
            int branch = DeductorJobsTests.NewBranch();
            var facade = new ImportExportFacade();
            var template = new ImportExportForm24
            {
                BranchID = branch, FormID = (int)FormType.Form24, Quarter = (int)Quarter.Quarter2,
                ChallansForm24 = new List<Challan> { TemplateChallan(1, 500) },
                DeductionsForm24 = new List<DeductionForm24>
                {
                    new DeductionForm24
                    {
                        CustID = "E" + Unique(6), DeductionSerialNo = 1, Title = Salutation.Mr, EmployeeName = "Staff " + Unique(5),
                        PAN = NewPan("P"), Designation = "Clerk", Gender = Gender.Male, EmploymentFrom = new DateTime(2024, 4, 1),
                        EmploymentTo = new DateTime(2025, 3, 31), StateID = 19, SectionID = 2, AmountOfPayment = 50000,
                        AmountPaidCreditedDate = new DateTime(2024, 8, 31), IncomeTaxAmount = 500,
                        TaxDeductedDate = new DateTime(2024, 8, 31), ChallanSerialNo = 1
                    }
                }
            };
            // The challan's section is set to 2 to match the Form 24 deduction, which the
            // template's default of 8 would not.
            template.ChallansForm24[0].SectionID = 2;
            Assert.True(facade.ImportExcel(template, true, true, false, false));
            Employee employee = new DeducteeFacade().GetEmployeesDetail(branch).Single();
            Assert.Equal("Clerk", employee.Designation);
            Assert.Equal(500, facade.ExportForm24(branch, 1, 2, false).DeductionsForm24.Single().IncomeTaxAmount);
            Assert.Empty(facade.ExportForm24Pensioner(branch, 1, 2, false).DeductionsForm24Pensioner);

            // Marked a pensioner, the employee moves to the pensioner template.
            DataTable employees = facade.GetExistingDeducteeDetail(branch, 1, 0);
            Assert.True(facade.UpdateDeducteeDetail(employees, branch, 1, false, true));
            ImportExportForm24Pensioner pensioners = facade.ExportForm24Pensioner(branch, 1, 2, false);
            Assert.Equal(employee.DeducteeName, pensioners.DeductionsForm24Pensioner.Single().EmployeeName);
            Assert.Single(pensioners.ChallansForm24Pensioner);
            Assert.Empty(facade.ExportForm24(branch, 1, 2, false).DeductionsForm24);
            // Deleting the pensioner records for the form and quarter removes the one deduction.
            facade.DeleteExistingRecordsPensioner(branch, 1, 2);
            Assert.Equal(0, new DeductionFacade().GetDeductionCount(branch));
        }

        [Fact]
        public void A_Form_27_template_keeps_the_rate_basis_and_grossing_up_of_a_foreign_payment()
        {
            int branch = DeductorJobsTests.NewBranch();
            var facade = new ImportExportFacade();
            Challan challan = TemplateChallan(1, 100);
            // The challan and the deduction both take section ID 17.
            challan.SectionID = 17;
            var template = new ImportExportForm27
            {
                BranchID = branch, FormID = (int)FormType.Form27, Quarter = (int)Quarter.Quarter1, ChallansForm27 = new List<Challan> { challan },
                DeductionsForm27 = new List<DeductionForm27>
                {
                    new DeductionForm27
                    {
                        CustID = "F" + Unique(6), DeductionSerialNo = 1, DeducteeName = "Foreign " + Unique(5), PAN = "PANNOTAVBL",
                        DeducteeCode = 2, SectionID = 17, AmountOfPayment = 1000, AmountPaidCreditedDate = new DateTime(2024, 6, 1),
                        IncomeTaxAmount = 100, ChallanSerialNo = 1, RateAsPer = 'A', IsGrossingUp = true
                    }
                }
            };
            Assert.True(facade.ImportExcel(template, true, true, false, false));

            // RateAsPer, grossing up and the challan serial come back unchanged in the export, and
            // the deductee is marked for Form 27.
            DeductionForm27 exported = facade.ExportForm27(branch, 3, 1, false).DeductionsForm27.Single();
            Assert.Equal('A', exported.RateAsPer);
            Assert.True(exported.IsGrossingUp);
            Assert.Equal(1, exported.ChallanSerialNo);
            Assert.True(new DeducteeFacade().GetNonEmployeeDetail((int)facade.GetDeducteeDetails(branch).Rows[0]["DEDUCTEEID"]).IsApplicable27);
        }

        [Fact]
        public void A_master_template_saves_the_deductor_of_every_quarter_and_renumbers_the_serials()
        {
            int branch = DeductorJobsTests.NewBranch();
            var facade = new ImportExportFacade();
            var deductor = new DataTable();
            // The master sheet is an all-string DataTable, so the state ID and PIN code go in as
            // text.
            foreach (string column in new[] { "DEDUCTORNAME", "TAN", "PAN", "ADDRESS1", "ADDRESS2", "ADDRESS3", "ADDRESS4", "ADDRESS5", "STATEID", "PINCODE", "EMAILADDRESS", "PHONENO" })
                deductor.Columns.Add(column);
            string tan = "MUMX" + Unique(5) + "A";
            deductor.Rows.Add("Master " + tan, tan, "AAACX" + Unique(4) + "K", "1 Main Road", "", "", "", "", "19", "400001", "m@example.com", "22000000");
            // The last argument is a comma-separated list of IDs the deductor is saved for; the
            // deductor then reads back by TAN under other form IDs too.
            Assert.True(facade.SaveDeductor(deductor, branch, "2,3"));
            Assert.Equal(tan, new DeductorFacade().GetDeductorDetail(branch, 2, Quarter.Quarter3).TAN);
            Assert.Equal(tan, new DeductorFacade().GetDeductorTAN(branch, 4));

            // The rows carry serials 5 and 9; UpdateSerialNo renumbers them to 1 and 2 without
            // leaving gaps.
            Assert.True(facade.ImportExcel(Template26(branch, TemplateDeduction26("X" + Unique(6), 5, 100, 1), TemplateDeduction26("X" + Unique(6), 9, 100, 1)),
                true, true, false, false));
            Assert.True(facade.UpdateSerialNo(branch, "2"));
            Assert.Equal(new[] { 1, 2 }, facade.GetExistingDeductionSerialNo(branch, 2, 1));
        }

        /// <summary>
        /// One salary with one Section 16 line and one Chapter VI-A line; ID -1 marks the salary as
        /// new.
        /// </summary>
        private static ImportExportSalary TemplateSalary(int branch, int deductee) => new ImportExportSalary
        {
            employee = new ImportEmployee { DeducteeID = deductee },
            salaryDetails = new SalaryDetails
            {
                SalaryDetailID = -1, DeducteeID = deductee, BranchID = branch, BasicSalary = 500000, GrossSalary = 520000,
                TotalTaxableIncome = 400000,
                Section16Details = new List<Section16Details> { new Section16Details { SalarySectionID = 48, Amount = 50000 } },
                ChapterVIADetails = new List<ChapterVIADetails>
                {
                    new ChapterVIADetails { SalarySectionID = 3, GrossAmount = 150000, QualifyingAmount = 150000, DeductibleAmount = 150000 }
                }
            }
        };

        [Fact]
        public void A_salary_template_is_imported_corrected_row_by_row_and_exported()
        {
            // Reuses the salary tests' helper, which returns a new branch and an employee in it.
            var (branch, deductee) = SalaryJobsTests.NewEmployee();
            var facade = new ImportExportFacade();
            Assert.True(facade.ImportExcel(new List<ImportExportSalary> { TemplateSalary(branch, deductee) }, true));
            var salaries = new SalaryDetailsFacade();
            SalaryDetails salary = salaries.GetSalaryDetail(deductee, branch);
            Assert.Equal(400000, salary.TotalTaxableIncome);

            DataTable rows = facade.GetSalaryDetailsForImport(branch);
            // Salary and Chapter VI-A rows are edited as DataTable cells in decimals, then written
            // back row by row.
            rows.Rows[0]["BASICSALARY"] = 510000m;
            Assert.True(facade.UpdateSalaryDetail(rows, branch));
            DataTable viA = facade.GetChapterVIADetailsForImport(branch);
            viA.Rows[0]["DEDUCTIBLEAMOUNT"] = 120000m;
            Assert.True(facade.UpdateChapterVIADetail(viA, branch));
            Assert.Equal(510000, salaries.GetSalaryDetail(deductee, branch).BasicSalary);
            Assert.Equal(120000, salaries.GetChapterVIADetails(salary.SalaryDetailID).Single().DeductibleAmount);

            // The export DataSet holds the salaries in table 0 and the Section 16 lines in table
            // 1; the pensioner export holds no rows for this employee.
            DataSet export = facade.GetSalaryDetail(branch, 2024, 1);
            Assert.Equal(deductee, Convert.ToInt32(export.Tables[0].Rows.Cast<DataRow>().Single()["DEDUCTEEID"]));
            Assert.Equal(48, Convert.ToInt32(export.Tables[1].Rows[0]["SALARYSECTIONID"]));
            Assert.Empty(facade.GetSalaryDetailPensioner(branch).Tables[0].Rows.Cast<DataRow>());

            // The employee's tax deducted in the year's deductions becomes the salary's TDS.
            DeducteeJobsTests.SaveDeduction(branch, deductee, FormType.Form24);
            // After one Form 24 deduction is saved, recalculating the TDS changes 1 salary row.
            Assert.Equal(1, facade.UpdateTotalTDSInSalaryDetail(deductee.ToString(), branch));

            // The deductee list names another ID, deductee + 1, so this employee's salary is kept;
            // the later call with true deletes all of the branch's salaries.
            Assert.True(facade.DeleteExistingSalaryDetailsDeducteeWise(branch, false, null, (deductee + 1).ToString()));
            Assert.Equal(1, salaries.GetSalaryDetailsCount(branch));
            Assert.True(facade.DeleteExistingSalaryDetails(branch, true));
            Assert.Equal(0, salaries.GetSalaryDetailsCount(branch));
        }

        [Fact]
        public void Challans_deductions_and_deductees_of_an_import_are_corrected_from_their_tables()
        {
            int branch = DeductorJobsTests.NewBranch();
            var facade = new ImportExportFacade();
            string first = "X" + Unique(6), second = "X" + Unique(6);
            Assert.True(facade.ImportExcel(Template26(branch, TemplateDeduction26(first, 1, 700, 1), TemplateDeduction26(second, 2, 300, 1)),
                true, true, false, false));

            // The challan table is edited in memory and written back; the interest of 25 then
            // reads back through GetChallanID.
            DataTable challans = facade.GetChallanDetail(branch, 2, 1);
            challans.Rows[0]["INTEREST"] = 25m;
            Assert.True(facade.UpdateChallanDetail(challans, branch, 2, 1));
            Assert.Equal(25, facade.GetChallanID(branch, 2).Single().Interest);

            // The first deduction is moved to the second deductee.
            DataTable deductions = facade.GetExistingDeductionDetail(branch, 2, 1);
            DataRow moved = deductions.Rows.Cast<DataRow>().Single(r => (string)r["REFERENCENO"] == first);
            // The first row takes the second deductee's DEDUCTEEID, so after the update both
            // exported rows carry the second reference.
            moved["DEDUCTEEID"] = deductions.Rows.Cast<DataRow>().Single(r => (string)r["REFERENCENO"] == second)["DEDUCTEEID"];
            Assert.True(facade.UpdateDeductionDetail(deductions, branch, 2, 1));
            Assert.All(facade.ExportForm26(branch, 2, 1, false).DeductionsForm26, d => Assert.Equal(second, d.CustID));

            // A deductee matched on its reference number takes the sheet's PAN.
            DataTable sheet = new DataTable();
            // The sheet has the columns that UpdateExistingDeducteesBasedOnRefNo reads; each row
            // is matched to an existing deductee by ReferenceNo.
            foreach (string column in new[] { "ReferenceNo", "PAN", "PanRef", "ADDRESS1", "ADDRESS2", "ADDRESS3", "ADDRESS4", "CITY", "STATEID", "PINCODE", "Name" })
                sheet.Columns.Add(column);
            string pan = NewPan("C");
            sheet.Rows.Add(first, pan, "", "7 New Road", "", "", "", "Pune", "19", "411001", "Payee " + first);
            // The match on the first reference stores the sheet's PAN; the highest serial stays 2,
            // so no deductee was added.
            Assert.True(facade.UpdateExistingDeducteesBasedOnRefNo(branch, false, sheet, facade.GetExistingDeductees(branch, false, 1)));
            Assert.Equal(pan, facade.GetExistingPanRef(first, branch).Rows[0]["PAN"]);
            Assert.Equal(2, facade.GetMaxDeducteeSerialNo(branch, false));

            // DeleteExistingData removes the branch's deductions, challans and deductees.
            Assert.True(facade.DeleteExistingData(branch));
            Assert.Equal(0, new DeductionFacade().GetDeductionCount(branch));
            Assert.Empty(new ChallanFacade().GetChallansBasedOnBranchFormID(branch, 2));
            Assert.Equal(0, facade.GetDeducteeDetails(branch).Rows.Count);
        }

        [Fact]
        public void A_deductee_of_another_name_without_a_reference_number_is_a_new_deductee()
        {
            int branch = DeductorJobsTests.NewBranch();
            var facade = new ImportExportFacade();
            // An empty reference leaves the PAN and name as the only way to match the deductee.
            DeductionForm26 row = TemplateDeduction26("", 1, 100, 1);
            Assert.True(facade.ImportExcel(Template26(branch, row), true, true, false, false));
            // The same PAN and name without a reference number is the same deductee; another name is not.
            Assert.True(facade.ImportExcel(Template26(branch, row), true, true, false, false));
            Assert.Equal(1, facade.GetDeducteeDetails(branch).Rows.Count);
            // The PAN is kept but the name changes, and that is enough to create a second
            // deductee.
            row.DeducteeName = "Other " + Unique(5);
            Assert.True(facade.ImportExcel(Template26(branch, row), true, true, false, false));
            Assert.Equal(2, facade.GetDeducteeDetails(branch).Rows.Count);
        }

        [Fact]
        public void Import_requests_are_tracked_and_PANs_that_differ_are_listed()
        {
            int branch = DeductorJobsTests.NewBranch();
            var facade = new ImportExportFacade();
            // With no request saved, the current import lookup returns null.
            Assert.Null(facade.GetCurImportDetails(branch));
            int id = facade.SaveImportStatusDetail(new ImportStatus { BranchID = branch, MonthId = 2, IsRequestActive = true, QueueId = "Q" + Unique(5) });
            Assert.True(id > 0);
            Assert.Equal(1, facade.UpdateRecCount(branch, 2, 40));
            // Marking the request valid also makes it inactive, and the record count stored before
            // reads back as 40.
            Assert.Equal(1, facade.UpdateImportStatusDetail(branch, 2, true, 3, new DateTime(2024, 7, 1)));
            ImportStatus current = facade.GetCurImportDetails(branch);
            Assert.Equal(40, current.RecCount);
            Assert.True(current.IsValid);
            Assert.False(current.IsRequestActive);
            // UpdateCurReqForNew clears the current request, so the lookup is null again.
            Assert.Equal(1, facade.UpdateCurReqForNew(branch));
            Assert.Null(facade.GetCurImportDetails(branch));

            string reference = "X" + Unique(6);
            DeductionForm26 row = TemplateDeduction26(reference, 1, 100, 1);
            Assert.True(facade.ImportExcel(Template26(branch, row), true, true, false, false));
            // Each entry is a reference joined to a PAN, with entries separated by commas. The
            // first matches what was imported; the second differs and is reported as row 2, with
            // the stored PAN in its description.
            ErrorList mismatch = facade.GetPanMismatchRecords(reference + row.PAN + "," + reference + "ABCDE1234F").Single();
            Assert.Equal(2, mismatch.RowNo);
            Assert.Contains(row.PAN, mismatch.Description);
            // VerifyPAN for the given date lists the imported PAN in its first table.
            Assert.Contains(facade.VerifyPAN(new DateTime(2024, 6, 1)).Tables[0].Rows.Cast<DataRow>(), r => (string)r["PAN"] == row.PAN);
        }
    }
}
