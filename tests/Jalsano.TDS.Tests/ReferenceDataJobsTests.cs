/*
 * Exercises the reference-data facades and the `DB` bulk-insert helper against a live database,
 * one xUnit fact per job. Tests in the "db" collection share one fixture, so they don't run in
 * parallel with each other. Most tests write rows keyed by random values from `Unique`, so reruns
 * don't collide with rows left behind earlier. The states, tax-section and country lookups are
 * read, not written, so those tests depend on seeded reference rows.
 */
using System;
using System.Data;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The reference-data jobs through their facades, against the services .ci/services starts.
    /// </summary>
    [Collection("db")]
    public class ReferenceDataJobsTests
    {
        /// <summary>
        /// One generator is shared by every test, so successive `Unique` calls draw from a single
        /// sequence.
        /// </summary>
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Returns a number with exactly `digits` digits, because the upper bound of `Next` is
        /// exclusive: `Unique(6)` falls in 100000..999999. Callers here pass 5 to 7.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        [Fact]
        public void States_are_listed_with_return_file_codes()
        {
            var states = new StateFacade().GetStates();
            // The seeded state list is expected to hold 38 rows, with `EPayStateName` in mixed
            // case beside the upper-case `StateName`.
            Assert.Equal(38, states.Count);
            Assert.Contains(states, s => s.StateID == 19 && s.StateName == "MAHARASHTRA" && s.EPayStateName == "Maharashtra");
        }

        [Fact]
        public void Remitting_banks_are_saved_paged_and_deleted()
        {
            var banks = new BankFacade();
            string name = "Bank " + Unique(6);
            // Both banks share one name but get distinct BSR codes, so neither is rejected by the
            // duplicate-code rule tested below.
            int first = banks.SaveBankDetail(new Bank { BankName = name, BranchName = "Fort", BankCode = Unique(7) });
            int second = banks.SaveBankDetail(new Bank { BankName = name, BranchName = "Andheri", BankCode = Unique(7) });

            Assert.Equal("Fort", banks.GetBankDetail(first).BranchName);
            // An empty BSR code leaves only the name filter, which matches both rows.
            Assert.Equal(2, banks.GetRemittingBankCount(name, ""));
            // The first argument behaves as a row offset, not a page number. Offset 1 skips "Fort"
            // and returns only the second bank, while offset 0 further down returns both.
            Assert.Equal(new[] { second }, banks.GetBankDetailsPaged(1, 5, name, "").Select(b => b.BankId));

            var audit = new Audit { UserID = 1, RecordID = second, Branch = "HO", AuditDate = DateTime.Now, AuditType = AuditType.Deleted, AuditRemarks = "test" };
            // Deleting takes an audit record and is expected to report one affected row.
            Assert.Equal(1, banks.DeleteBankDetail(second, audit));
            Assert.Null(banks.GetBankDetail(second));
            // The full unfiltered list must still hold the first bank under this name.
            Assert.Equal(1, banks.GetBanksDetail().Count(b => b.BankName == name));
        }

        [Fact]
        public void A_bank_with_a_BSR_code_already_saved_is_not_saved_again()
        {
            var banks = new BankFacade();
            string bsr = Unique(7);
            Assert.True(banks.SaveBankDetail(new Bank { BankName = "First " + bsr, BranchName = "A", BankCode = bsr }) > 0);
            // A second save with the same BSR code returns 0 instead of a new id.
            Assert.Equal(0, banks.SaveBankDetail(new Bank { BankName = "Second " + bsr, BranchName = "B", BankCode = bsr }));
            // Here the name filter is empty, so the count filters on the BSR code alone.
            Assert.Equal(1, banks.GetRemittingBankCount("", bsr));
        }

        [Fact]
        public void Banks_bulk_inserted_from_a_table_are_found()
        {
            string name = "Bulk " + Unique(6);
            DataTable table = RemittingBanks("RemittingBank");
            // Values are positional, so they must follow the column order built in
            // `RemittingBanks`.
            table.Rows.Add(0, name, "Fort", Unique(7), true);
            table.Rows.Add(0, name, "Andheri", Unique(7), true);

            Assert.True(DB.BulkInsert(table, "RemittingBank"));
            var banks = new BankFacade();
            Assert.Equal(2, banks.GetRemittingBankCount(name, ""));
            // Offset 0 returns both rows in insertion order.
            Assert.Equal(new[] { "Fort", "Andheri" }, banks.GetBankDetailsPaged(0, 5, name, "").Select(b => b.BranchName));
        }

        [Fact]
        public void A_bulk_insert_of_tables_whose_second_table_does_not_exist_loads_none()
        {
            string name = "Bulk " + Unique(6);
            var dataset = new DataSet();
            // The upper-case table name is still expected to reach the RemittingBank table.
            dataset.Tables.Add(RemittingBanks("REMITTINGBANK"));
            dataset.Tables[0].Rows.Add(0, name, "Fort", Unique(7), true);
            dataset.Tables.Add(RemittingBanks("NOSUCHTABLE"));
            dataset.Tables[1].Rows.Add(0, name, "Fort", Unique(7), true);

            // The call fails because the second target table does not exist, and the first table's
            // row must not persist either, so the data set loads all or nothing.
            Assert.False(DB.BulkInsert(dataset));
            Assert.Equal(0, new BankFacade().GetRemittingBankCount(name, ""));

            dataset.Tables.RemoveAt(1);
            // With the bad table removed, the same data set loads its single row.
            Assert.True(DB.BulkInsert(dataset));
            Assert.Equal(1, new BankFacade().GetRemittingBankCount(name, ""));
        }

        /// <summary>
        /// Builds an empty table with the RemittingBank column names, named after the destination
        /// table that `BulkInsert` loads.
        /// </summary>
        private static DataTable RemittingBanks(string tableName)
        {
            var table = new DataTable(tableName);
            table.Columns.Add("BANKID", typeof(int));
            table.Columns.Add("BANKNAME", typeof(string));
            table.Columns.Add("BRANCHNAME", typeof(string));
            table.Columns.Add("BSRCODE", typeof(string));
            table.Columns.Add("ISFROMIMPORT", typeof(bool));
            return table;
        }

        [Fact]
        public void Bank_country_codes_are_saved_paged_and_deleted()
        {
            var codes = new CountryCodeFacade();
            string code = "C" + Unique(6);
            int id = codes.SaveBankCountryCode(new CountryCode { CountryID = 44, BankCountryCode = code, BankCountryName = "Britain" });

            Assert.Equal(44, codes.GetBankCountryCodeDetail(id).CountryID);
            Assert.Equal(1, codes.GetCountryCodeDetailsCount(code, ""));
            DataTable page = codes.GetCountryCodeDetails(0, 10, code, "");
            // The paged table joins in the country name, so CountryID 44 must resolve to "UNITED
            // KINGDOM" in the seeded countries.
            Assert.Equal("UNITED KINGDOM", page.Rows.Cast<DataRow>().Single()["COUNTRYNAME"]);

            Assert.Equal(1, codes.DeleteBankCountryCodeDetail(id, true));
            Assert.Null(codes.GetBankCountryCodeDetail(id));
        }

        [Fact]
        public void Tax_sections_carry_their_return_form()
        {
            var sections = new TaxSectionFacade().GetTaxSections();
            // Each section carries the return form it is filed under: 194C on Form26, 195 on
            // Form27.
            Assert.Contains(sections, s => s.SectionId == 8 && s.SectionName == "194C" && s.FormType == FormType.Form26);
            Assert.Contains(sections, s => s.SectionId == 17 && s.SectionName == "195" && s.FormType == FormType.Form27);
        }

        [Fact]
        public void CIT_TDS_address_is_saved_per_branch()
        {
            var facade = new CITTDSAddressFacade();
            // Branch ids fall in 910000..999999, since `Unique(5)` yields 10000..99999.
            int branch = 900000 + int.Parse(Unique(5));
            Assert.Equal(0, facade.GetCITTDSAdressCount(branch));
            facade.SaveCITTDSAddress(new CITTDSAddress { BranchId = branch, Address1 = "Aayakar Bhavan", City = "Mumbai", Pincode = "400020" });

            Assert.Equal(1, facade.GetCITTDSAdressCount(branch));
            // `FormattedString` joins the address parts with '*'. The two unset parts between
            // Address1 and City leave the run of three asterisks.
            Assert.Equal("Aayakar Bhavan***Mumbai*400020", facade.GetCITTDSAddress(branch).FormattedString);
            Assert.Equal("Mumbai", facade.GetCITTDSAddress(branch, "Mumbai").City);
        }

        [Fact]
        public void Default_settings_are_one_record_saved_and_read_back()
        {
            var facade = new DefaultSettingsFacade();
            int id = facade.SaveDefaultSettings(new DefaultSettings { Pan = "AAAPA1234A", Status = Status.Others, RoundOff = RoundOff.HigherRupee, LockQ2 = true, IdleTimeOut = 20, LockedMonths = "4,5" });
            Assert.True(id > 0);
            // The second save returns the same id, so there is only ever one settings record.
            Assert.Equal(id, facade.SaveDefaultSettings(new DefaultSettings { Pan = "BBBPB1234B", Status = Status.Government, IdleTimeOut = 30 }));

            DefaultSettings read = facade.GetDefaultSettings();
            Assert.Equal("BBBPB1234B", read.Pan);
            Assert.Equal(Status.Government, read.Status);
            // `LockQ2` was set on the first save but not the second, so the save replaces the
            // whole record rather than merging it.
            Assert.False(read.LockQ2);
            Assert.Equal(30, read.IdleTimeOut);
        }

        [Fact]
        public void PDF_settings_are_saved_per_branch_and_sent_offline()
        {
            var facade = new PDFSettingsFacade();
            int branch = 900000 + int.Parse(Unique(5));
            // An unsaved branch reads back as null rather than as defaults.
            Assert.Null(facade.GetPDFSettings(branch));
            Assert.Equal(1, facade.SavePDFSettings(new PDFSettings { BranchID = branch, IsUserPwdApplicable = true, IsFirstFieldSelected = true, FirstFieldSelected = PasswordFieldTypes.PAN, FirstFieldLength = 5, ReasonForSigning = "Certificate" }));

            PDFSettings read = facade.GetPDFSettings(branch);
            Assert.Equal(PasswordFieldTypes.PAN, read.FirstFieldSelected);
            Assert.Equal(5, read.FirstFieldLength);
            Assert.Equal("Certificate", read.ReasonForSigning);
            // The offline copy is a data set whose first table holds this branch's row.
            Assert.Equal(branch, facade.GetOfflineSettings(branch).Tables[0].Rows[0]["BRANCHID"]);
        }
    }
}
