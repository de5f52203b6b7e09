/*
 * Tests that cover branch maintenance, the branch hierarchy and transfers, Traces accounts, import
 * from the Excel staging table, the common dashboard and e-return annexure queries, and PAN
 * verification. They run against the shared "db" collection. Each test makes its own branches
 * through SaveBranch, with codes built from a letter and random digits, so filters by code prefix
 * or by name pick up only that test's rows. Renames across year databases and saves made in a year
 * catalog go through DbFixture.InCatalog. PanServiceProcess starts the local PAN service before a
 * test and kills it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.TDS.BusinessObjects.Users;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The company, branch and common (dashboard, annexure, branch name, PAN) jobs through
    /// CompanyFacade and CommonFacade, against the services .ci/services starts.
    /// </summary>
    [Collection("db")]
    public class CompanyJobsTests
    {
        private static readonly Random Rnd = new Random();
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        /// <summary>
        /// The record id lets the delete test point the audit at a branch; an id with no branch
        /// behind it makes the audit write fail.
        /// </summary>
        private static Audit NewAudit(AuditType type, int recordID = 0) =>
            new Audit { UserID = 1, RecordID = recordID, AuditDate = DateTime.Now, AuditType = type, AuditRemarks = "test" };

        /// <summary>Saves a new branch through the facade and returns its id.</summary>
        private static int SaveBranch(string code, int parentID = -1, bool zonal = false, string name = null)
        {
            // ID -1 asks for a new branch, and ParentID -1 makes it top-level; the parent reads
            // back with ParentID -1.
            var branch = new CompanyBranch
            {
                ID = -1, ParentID = parentID, Name = name ?? "Branch " + code, Code = code, IsZonalOffice = zonal,
                EmailAddress = code + "@example.com", CompanyAudit = NewAudit(AuditType.Inserted)
            };
            // The first argument is the branch's code before this save, and the last is a
            // comma-separated list of years to rename in. It is empty here, so no year database is
            // touched.
            return new CompanyFacade().SaveCompanyBranch(code, branch, "");
        }

        /// <summary>The year argument of the e-return facade that opens the base catalog.</summary>
        private const int BaseYear = 2009;

        /// <summary>
        /// Each acknowledgement gets a random "O" plus nine-digit receipt-request number and starts
        /// out valid.
        /// </summary>
        private static Acknowledgement NewAck(int branch, int form, int quarter) => new Acknowledgement
        {
            BranchID = branch, FormID = form, QuarterID = quarter, RRNO = "O" + Unique(9), RRDate = new DateTime(2024, 7, 20),
            EReturnGeneratedDate = new DateTime(2024, 7, 15), IsValid = true
        };

        /// <summary>
        /// Single fails unless the user's annexure has exactly one row for that branch code, form
        /// and quarter.
        /// </summary>
        private static string StatusOf(CommonFacade common, int user, string code, int form, int quarter) =>
            (string)common.GeteReturnAnnexureDetails(user, false).Rows.Cast<DataRow>().Single(r =>
                (string)r["BRANCHCODE"] == code && Convert.ToInt32(r["FORMID"]) == form && Convert.ToInt32(r["QUARTER"]) == quarter)["STATUS"];

        /// <summary>The one row of an annexure summary: form, quarter and branch count.</summary>
        private static (int, int, int) SummaryRow(DataTable summary)
        {
            DataRow r = summary.Rows.Cast<DataRow>().Single();
            return (Convert.ToInt32(r["FORMID"]), Convert.ToInt32(r["QUARTER"]), Convert.ToInt32(r["BRANCHCOUNT"]));
        }

        /// <summary>
        /// Reads BRANCHCOUNT from the not-generated summary row of one form and quarter.
        /// </summary>
        private static int NotGenerated(CommonFacade common, int user, int form, int quarter) =>
            Convert.ToInt32(common.GetEReturnAnnexureNotGeneratedSummaryDetails(user, false).Rows.Cast<DataRow>()
                .Single(r => Convert.ToInt32(r["FORMID"]) == form && Convert.ToInt32(r["QUARTER"]) == quarter)["BRANCHCOUNT"]);

        // J2: maintain branches ------------------------------------------------------------------

        [Fact]
        public void Branches_are_saved_read_back_and_updated()
        {
            var company = new CompanyFacade();
            string code = "C" + Unique(7);
            // The parent is a zonal office; its code is the child's code with "P" in front.
            int parent = SaveBranch("P" + code, zonal: true);
            int id = SaveBranch(code, parent);
            Assert.True(parent > 0 && id > 0);

            CompanyBranch read = company.GetCompanyBranch(id);
            Assert.Equal(code, read.Code);
            Assert.Equal(parent, read.ParentID);
            // The read fills ParentBranchCode from the parent's row.
            Assert.Equal("P" + code, read.ParentBranchCode);
            Assert.Equal(-1, company.GetCompanyBranch(parent).ParentID);
            Assert.Equal(id, company.GetBranchID(code));
            Assert.Contains(company.GetCompanyBranchesDetail(), b => b.ID == id && b.EmailAddress == code + "@example.com");

            read.Name = "Renamed " + code;
            read.CompanyAudit = NewAudit(AuditType.Updated);
            // Saving a read branch again with its own code updates it and returns the same id.
            Assert.Equal(id, company.SaveCompanyBranch(code, read, ""));
            Assert.Equal("Renamed " + code, company.GetCompanyBranch(id).Name);
        }

        [Fact]
        public void A_branch_code_already_saved_is_not_saved_again()
        {
            string code = "D" + Unique(7);
            Assert.True(SaveBranch(code) > 0);
            // A second branch with a code already in use is refused with an id of zero or less.
            Assert.True(SaveBranch(code) <= 0);
            Assert.Null(new CompanyFacade().GetCompanyBranch(-1));
            // Unknown ids read back as null, and unknown codes as 0.
            Assert.Equal(0, new CompanyFacade().GetBranchID("none" + code));
        }
        [Fact]
        public void Branches_are_paged_and_counted_with_the_same_filters()
        {
            var company = new CompanyFacade();
            string code = "G" + Unique(7);
            // The layout is A at the top, B under A, C under B, and D at the top on its own.
            int top = SaveBranch(code + "A");
            int child = SaveBranch(code + "B", top);
            SaveBranch(code + "C", child);
            SaveBranch(code + "D");

            Assert.Equal(4, company.GetCompanyBranchesCount(0, "", code));
            // Counting under A includes A itself and its descendants B and C, down through
            // grandchildren, which makes 3.
            Assert.Equal(3, company.GetCompanyBranchesCount(top, "", code));
            // Offset 2 skips two of the three branches under A and leaves C.
            Assert.Equal(new[] { code + "C" }, company.GetCompanyBranchesDetailPaged(2, 5, top, "", code).Select(b => b.Code));
            // The name filter matches only branch B, with no code filter.
            Assert.Equal(new[] { code + "B" }, company.GetCompanyBranchesDetailPaged(0, 5, 0, "Branch " + code + "B", "").Select(b => b.Code));
        }

        [Fact]
        public void A_branch_is_deleted_unless_a_branch_hangs_on_it()
        {
            var company = new CompanyFacade();
            string code = "E" + Unique(7);
            int parent = SaveBranch(code + "P");
            int child = SaveBranch(code + "C", parent);

            // "-1" means a child still hangs on the parent, so the delete is refused and the
            // parent stays.
            Assert.Equal("-1", company.DeleteCompanyBranch(parent, NewAudit(AuditType.Deleted, parent)));
            Assert.NotNull(company.GetCompanyBranch(parent));
            // An audit row that can't be written (no branch -1) stops the delete.
            Assert.Equal("-2", company.DeleteCompanyBranch(child, NewAudit(AuditType.Deleted, -1)));
            Assert.NotNull(company.GetCompanyBranch(child));
            // "1" means the branch was deleted. Deleting it again returns "0", even with a null
            // audit.
            Assert.Equal("1", company.DeleteCompanyBranch(child, NewAudit(AuditType.Deleted, child)));
            Assert.Null(company.GetCompanyBranch(child));
            Assert.Equal("0", company.DeleteCompanyBranch(child, null));
        }

        [Fact]
        public void Branches_are_offered_for_autocomplete_under_a_branch_and_among_zonal_offices()
        {
            var company = new CompanyFacade();
            string code = "A" + Unique(7);
            int zone = SaveBranch(code + "Z", zonal: true, name: "Zone" + code);
            int branch = SaveBranch(code + "B", zone, name: "Zone" + code + " branch");
            SaveBranch(code + "X", name: "Zone" + code + " other");

            // Under the zone, with a name prefix and a limit of 10, the list offers the zone and
            // its child but not the top-level "other" branch. Each item is a JSON object whose
            // First is the name and whose Second is the id.
            var under = company.GetCompanyBranchesForAutoComplete(zone, "Zone" + code, 10, false, 2024, false);
            Assert.Equal(new[] { "{\"First\":\"Zone" + code + "\",\"Second\":\"" + zone + "\"}",
                                 "{\"First\":\"Zone" + code + " branch\",\"Second\":\"" + branch + "\"}" }, under);
            // A limit of 1 cuts the list to one item.
            Assert.Single(company.GetCompanyBranchesForAutoComplete(zone, "Zone" + code, 1, false, 2024, false));
            // The zonal-office list offers only the zone, not the branches with the same name
            // prefix.
            Assert.Equal(new[] { "{\"First\":\"Zone" + code + "\",\"Second\":\"" + zone + "\"}" },
                         company.GetZOBranchesForAutoComplete("Zone" + code, 10));
        }

        [Fact]
        public void A_quote_in_a_branch_name_is_escaped_in_the_autocomplete_item()
        {
            string code = "Q" + Unique(7);
            int zone = SaveBranch(code, zonal: true, name: "O\"Neil " + code);
            // The quote in the name comes back escaped as \" inside the JSON item.
            Assert.Equal(new[] { "{\"First\":\"O\\\"Neil " + code + "\",\"Second\":\"" + zone + "\"}" },
                         new CompanyFacade().GetZOBranchesForAutoComplete("O\"Neil " + code, 10));
        }

        [Fact]
        public void A_changed_code_is_renamed_in_the_year_databases()
        {
            // UpdateCompanyBranchDetail cuts a four-digit year off the catalog, so it runs on a
            // year database's connection (TDS2024; year 2025 -> TDS2025, 2009 -> TDS).
            string code = "R" + Unique(7);
            DbFixture.InCatalog("TDS2024", () =>
            {
                var company = new CompanyFacade();
                int id = SaveBranch(code);
                Assert.True(id > 0);
                var renamed = new CompanyBranch { Code = code + "N", Name = "Renamed " + code };
                // The old code, the new code and name, and the year "2024" rename the branch in
                // place. The old code then finds no branch, and the new code finds the same id.
                Assert.True(company.UpdateCompanyBranchDetail(code, renamed, "2024"));
                Assert.Equal("Renamed " + code, company.GetCompanyBranch(id).Name);
                Assert.Equal(0, company.GetBranchID(code));
                Assert.Equal(id, company.GetBranchID(code + "N"));

                // A code another branch holds in that database stops the rename.
                SaveBranch(code + "T");
                Assert.False(company.UpdateCompanyBranchDetail(code + "N", new CompanyBranch { Code = code + "T", Name = "x" }, "2024"));
                // After the refused rename the branch still holds its earlier code.
                Assert.Equal(id, company.GetBranchID(code + "N"));
            });
        }

        [Fact]
        public void A_branch_saved_with_a_new_code_is_renamed_in_the_listed_years()
        {
            // The base catalog TDS and the year database TDS2025 hold the same branch code; the
            // save in TDS renames it in TDS2025 too (2009 is the base catalog, 2030 has no database).
            string code = "Y" + Unique(7);
            int inYear = 0;
            // The same code is saved in TDS2025 first, under that database's own id.
            DbFixture.InCatalog("TDS2025", () => inYear = SaveBranch(code));

            var company = new CompanyFacade();
            int id = SaveBranch(code);
            CompanyBranch branch = company.GetCompanyBranch(id);
            branch.Code = code + "N";
            branch.CompanyAudit = NewAudit(AuditType.Updated);
            // The save renames the branch in the base catalog and in TDS2025 and still returns the
            // branch id.
            Assert.Equal(id, company.SaveCompanyBranch(code, branch, "2009,2025,2030"));
            Assert.Equal(id, company.GetBranchID(code + "N"));

            DbFixture.InCatalog("TDS2025", () =>
            {
                // In TDS2025 the new code finds that database's branch, and the old code finds
                // none.
                Assert.Equal(inYear, company.GetBranchID(code + "N"));
                Assert.Equal(0, company.GetBranchID(code));
                SaveBranch(code + "T");   // TDS2025 holds the code the next save wants
            });

            // The rename would clash in TDS2025: -5, and the save is undone.
            branch.Code = code + "T";
            Assert.Equal(-5, company.SaveCompanyBranch(code + "N", branch, "2025"));
            // The code in the base catalog is back to the one it had before the failed save.
            Assert.Equal(code + "N", company.GetCompanyBranch(id).Code);
        }

        // J3: hierarchy and transfer -------------------------------------------------------------

        [Fact]
        public void The_branch_hierarchy_is_read_from_parents_and_zonal_offices()
        {
            var company = new CompanyFacade();
            string code = "H" + Unique(7);
            int zone = SaveBranch(code + "Z", zonal: true);
            int branch = SaveBranch(code + "B", zone);
            // Only the leaf sets ExcludeChallanPay.
            var leaf = new CompanyBranch
            {
                ID = -1, ParentID = branch, Name = "Leaf " + code, Code = code + "L", ExcludeChallanPay = true,
                CompanyAudit = NewAudit(AuditType.Inserted)
            };
            int leafID = company.SaveCompanyBranch(leaf.Code, leaf, "");

            // Child branches include descendants: the branch directly under the zone and the leaf
            // under it.
            Assert.Equal(new[] { branch, leafID }, company.GetChildBranches(zone).Select(b => b.ID).OrderBy(i => i));
            Assert.Equal(branch, company.GetParentBranchID(leafID));
            // A top-level branch reads back a parent id of 0.
            Assert.Equal(0, company.GetParentBranchID(zone));
            Assert.True(company.IsBranchZORO(zone));
            Assert.False(company.IsBranchZORO(branch));
            Assert.True(company.IsExcludeChallanBranch(leafID));
            Assert.False(company.IsExcludeChallanBranch(branch));
            // The count includes the branch itself: the zone with its two descendants makes 3, and
            // the leaf alone makes 1.
            Assert.Equal(3, company.GetParentChildBranchesCount(zone));
            Assert.Equal(1, company.GetParentChildBranchesCount(leafID));
            // GetAllBranches names each branch as "name-code".
            Assert.Contains(company.GetAllBranches(), b => b.ID == leafID && b.Name == "Leaf " + code + "-" + code + "L");
            // Only the direct child's code comes back, not the leaf's.
            Assert.Equal(new[] { code + "B" }, company.GetAllBranchCodes(zone).Select(g => g.BranchCode));
            // The lookup climbs from the leaf through its parent to the zonal office. The unknown
            // id -1 gives 0.
            Assert.Equal(zone, company.GetZoneBranchID(leafID, 1, 1, 0));
            Assert.Equal(0, company.GetZoneBranchID(-1, 1, 1, 0));
        }

        [Fact]
        public void Branches_with_a_deductor_are_listed()
        {
            string code = "K" + Unique(7);
            int with = SaveBranch(code + "W");
            SaveBranch(code + "O");
            string tan = "MUMK" + Unique(5) + "K";
            Assert.True(new DeductorFacade().SaveDeductor(DeductorJobsTests.NewDeductor(with, tan), true, "Quarter1") > 0);

            // The branch codes come from a company-wide table, so the test checks that its own two
            // codes are in or out of it.
            var codes = new CompanyFacade().GetAllBranchCodesHavingDeductors().Rows.Cast<DataRow>().Select(r => (string)r["BRANCHCODE"]).ToList();
            Assert.Contains(code + "W", codes);
            Assert.DoesNotContain(code + "O", codes);
        }

        [Fact]
        public void Branches_are_transferred_between_zonal_offices()
        {
            var company = new CompanyFacade();
            string code = "T" + Unique(7);
            int from = SaveBranch(code + "F", zonal: true);
            int to = SaveBranch(code + "T", zonal: true);
            int branch = SaveBranch(code + "B", from);

            // Only the branch under the source office is offered for transfer.
            Assert.Equal(new[] { branch }, company.GetChildBranchesForTransfer(from).Select(b => b.ID));
            Assert.True(company.TransferBranch(from, to, new List<int> { branch }));
            // After the move, the branch's parent is the target office, and nothing remains to
            // transfer from the source.
            Assert.Equal(to, company.GetParentBranchID(branch));
            Assert.Empty(company.GetChildBranchesForTransfer(from));
            // Not under the source office any more: nothing moves.
            Assert.False(company.TransferBranch(from, to, new List<int> { branch }));
        }

        // J1: company record and Traces details -------------------------------------------------

        [Fact]
        public void The_company_is_read_with_its_head_office()
        {
            // No facade saves the company record; the test saves it through USP_TDS_SaveCompany.
            string code = "O" + Unique(7);
            int head = SaveBranch(code);
            // The chain is head, then the zonal office Z under it, then the leaf L under Z.
            int leaf = SaveBranch(code + "L", SaveBranch(code + "Z", head, zonal: true));
            // The connection string comes from the "conStr" entry of the AppDomain data. One
            // affected row confirms that the company record was written.
            using (var connection = new System.Data.SqlClient.SqlConnection((string)AppDomain.CurrentDomain.GetData("conStr")))
            using (var command = new System.Data.SqlClient.SqlCommand("USP_TDS_SaveCompany", connection) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.AddWithValue("@COMPANYNAME", "Company " + code);
                command.Parameters.AddWithValue("@HEADBRANCHID", head);
                connection.Open();
                Assert.Equal(1, command.ExecuteNonQuery());
            }

            var company = new CompanyFacade();
            Company read = company.GetCompany();
            Assert.Equal("Company " + code, read.Name);
            Assert.Equal(code, read.HeadBranch.Code);
            // Form 26Q statements refer to the head office, the others to the nearest zonal office.
            Assert.Equal(head, company.GetZoneBranchID(leaf, 2, 1, 0));
            // For form 3 the zone lookup returns the leaf's parent, the zonal office Z.
            Assert.Equal(company.GetParentBranchID(leaf), company.GetZoneBranchID(leaf, 3, 1, 0));
        }

        [Fact]
        public void Traces_accounts_are_saved_for_the_branch_codes_given()
        {
            var company = new CompanyFacade();
            string code = "S" + Unique(7);
            SaveBranch(code);
            var src = new DataTable();
            src.Columns.Add("BRANCHCODE"); src.Columns.Add("TRACESACNAME"); src.Columns.Add("TRACESACPWD");
            // The code is padded with spaces, and the account still lands on the branch, so codes
            // are matched after trimming.
            src.Rows.Add(" " + code + " ", "acct" + code, "pwd" + code);

            // The second argument is the current branch table that the save compares against.
            Assert.True(company.SaveTracesDetailsInCompany(src, company.GETCOMPANYBRANCHESFORTRACES()));
            DataRow row = company.GETCOMPANYBRANCHESFORTRACES().Rows.Cast<DataRow>().Single(r => (string)r["BRANCHCODE"] == code);
            Assert.Equal("acct" + code, row["TRACESACNAME"]);
            Assert.Equal("pwd" + code, row["TRACESACPWD"]);
            Assert.Contains(company.GetBranchesNotLoggedIn().Rows.Cast<DataRow>(), r => (string)r["BRANCHCODE"] == code);

            // A branch code that is not saved updates no row, and nothing is saved.
            DataTable dest = company.GETCOMPANYBRANCHESFORTRACES();
            // The added row carries the unknown code with all other columns DBNull. AcceptChanges
            // marks it unchanged, like the rows that were read.
            dest.Rows.Add(dest.NewRow().ItemArray.Select((v, i) => dest.Columns[i].ColumnName == "BRANCHCODE" ? (object)("none" + code) : DBNull.Value).ToArray());
            dest.AcceptChanges();
            src.Rows.Add("none" + code, "x", "y");
            src.Rows[0]["TRACESACNAME"] = "changed" + code;
            Assert.False(company.SaveTracesDetailsInCompany(src, dest));
            // The real branch's account name is unchanged, so the change made to it in the same
            // call was not kept either.
            Assert.Equal("acct" + code, company.GETCOMPANYBRANCHESFORTRACES().Rows.Cast<DataRow>().Single(r => (string)r["BRANCHCODE"] == code)["TRACESACNAME"]);
        }

        // J4: import from the Excel staging table ------------------------------------------------

        private static UserBranch Staged(int row, string name, string code, string parentName, string parentCode, string user = null) =>
            new UserBranch { Rowno = row, BranchName = name, BranchCode = code, ParentBranchName = parentName, ParentBranchCode = parentCode, UserName = user, Password = user == null ? null : "pw" };

        [Fact]
        public void Staged_rows_are_listed_with_their_level_and_their_mistakes()
        {
            var company = new CompanyFacade();
            string c = "X" + Unique(6);
            // The staging table is shared, so it is cleared before this test's rows are staged.
            company.DeletExcelUserBranch();
            // Row 2 sits under 1, and row 3 under 2. Row 4 names parent code 1 with the wrong
            // parent name, row 5 names a parent code that is not staged, and rows 6 and 7 share
            // one code.
            Assert.True(company.SaveExcelUserBranch(new List<UserBranch>
            {
                Staged(1, "Top " + c, c + "1", "", ""),
                Staged(2, "Mid " + c, c + "2", "Top " + c, c + "1", "user" + c),
                Staged(3, "Low " + c, c + "3", "Mid " + c, c + "2"),
                Staged(4, "Wrong " + c, c + "4", "Not top " + c, c + "1"),
                Staged(5, "Orphan " + c, c + "5", "Nobody", c + "9"),
                Staged(6, "Twin " + c, c + "6", "", ""),
                Staged(7, "Other twin " + c, c + "6", "", ""),
            }));

            var staged = company.GetUserBranch();
            // Row 3 is on level 3 of the chain 1, 2, 3.
            Assert.Equal(3, staged.Single(u => u.Rowno == 3).TreeLevel);
            Assert.Equal("user" + c, staged.Single(u => u.Rowno == 2).UserName);
            // Only the row whose parent code is not staged is an error. The two rows sharing a
            // code are duplicates, and the row whose parent name does not fit its code is a wrong
            // entry.
            Assert.Equal(new[] { 5 }, company.GetErrorList().Select(u => u.Rowno));
            Assert.Equal(new[] { 6, 7 }, company.GetDuplicateBranches().Select(u => u.Rowno));
            Assert.Equal(new[] { 4 }, company.GetWrongEntries().Select(u => u.Rowno));
            // Depending on the two flags, the count is 6, 1 or 7 of the 7 staged rows.
            Assert.Equal(6, company.GetBranchesCountForImport(true, true));
            Assert.Equal(1, company.GetBranchesCountForImport(true, false));
            Assert.Equal(7, company.GetBranchesCountForImport(false, false));

            Assert.True(company.DeletExcelUserBranch());
            Assert.Empty(company.GetUserBranch());
            // Deleting an empty staging table reports false.
            Assert.False(company.DeletExcelUserBranch());
        }

        [Fact]
        public void Imported_branches_and_users_are_saved_under_their_parents()
        {
            var company = new CompanyFacade();
            string c = "I" + Unique(6);
            var rows = new List<UserBranch>
            {
                new UserBranch { BranchName = "Top " + c, BranchCode = c + "1", ParentBranchName = "", IsZonalOffice = true },
                new UserBranch { BranchName = "Mid " + c, BranchCode = c + "2", ParentBranchName = "Top " + c, UserName = "u" + c, Password = "pw" },
                new UserBranch { BranchName = "Twin " + c, BranchCode = c + "3", ParentBranchName = "Top " + c, UserName = "u" + c, Password = "pw" },
            };
            // Parents are found by ParentBranchName. Three branches are saved, and the user count
            // shows that a second user with the same name is skipped.
            Assert.True(company.SaveUserBranch(rows, out int branches, out int users));
            Assert.Equal(3, branches);
            Assert.Equal(1, users);   // the second user of the same name is not saved
            int top = company.GetBranchID(c + "1");
            Assert.True(company.IsBranchZORO(top));
            Assert.Equal(top, company.GetParentBranchID(company.GetBranchID(c + "2")));
            Assert.Contains(company.GetAllBranchesForImport(), u => u.BranchCode == c + "2" && u.ParentBranchID == top);

            // With true, the new branch is placed under the parent named by ParentBranchName and
            // keeps its e-mail address.
            Assert.True(company.SaveUserBranch(new List<UserBranch>
            {
                new UserBranch { BranchName = "Low " + c, BranchCode = c + "4", ParentBranchName = "Mid " + c, Email = c + "@example.com" }
            }, true));
            int low = company.GetBranchID(c + "4");
            Assert.Equal(c + "@example.com", company.GetCompanyBranch(low).EmailAddress);
            // With false, a row carrying only an existing BranchID, a user name and a password is
            // accepted.
            Assert.True(company.SaveUserBranch(new List<UserBranch>
            {
                new UserBranch { BranchID = low, UserName = "v" + c, Password = "pw" }
            }, false));

            // Here the parent is given by code through ParentBranchCode, and the branch lands
            // under the one saved just above.
            Assert.True(company.SaveCompaniesBranches(new List<CompanyBranch>
            {
                new CompanyBranch { Name = "Side " + c, Code = c + "5", ParentBranchCode = c + "4" }
            }));
            Assert.Equal(low, company.GetParentBranchID(company.GetBranchID(c + "5")));
        }
        // CommonFacade J3: branch name lookups -------------------------------------------------

        [Fact]
        public void Branch_names_are_looked_up_with_their_codes()
        {
            var common = new CommonFacade();
            string code = "N" + Unique(7);
            int parent = SaveBranch(code + "P", name: "Parent" + code);
            int child = SaveBranch(code + "C", parent, name: "Child" + code);

            // Names are written as "name-code"; a top-level branch has an empty parent name.
            Assert.Equal("Child" + code + "-" + code + "C", common.GetBranchNameWithCode(child));
            Assert.Equal("Parent" + code + "-" + code + "P", common.GetParentBranchName(child));
            Assert.Equal("", common.GetParentBranchName(parent));
            // The lookup by name prefix returns the parent in the same "name-code" form.
            Assert.Equal(new[] { "Parent" + code + "-" + code + "P" }, common.GetParentBranchNameWithIDs("Parent" + code));
        }

        // CommonFacade J1, J2: dashboard and e-return status of a branch ------------------------

        [Fact]
        public void The_dashboard_sums_the_deductions_and_challans_of_a_branch_and_the_branches_under_it()
        {
            var common = new CommonFacade();
            // BranchCount covers the whole company, so the test compares it with the count taken
            // before its two saves.
            int before = common.GetFileSummaryInfo(false).BranchCount;
            string code = "F" + Unique(7);
            int parent = SaveBranch(code + "P");
            int child = SaveBranch(code + "C", parent);
            Assert.Equal(before + 2, common.GetFileSummaryInfo(false).BranchCount);

            var challans = new ChallanFacade();
            // The parent pays a 1000 challan and the child a 250 challan, both on 7 May.
            foreach (var (branch, amount) in new[] { (parent, 1000.0), (child, 250.0) })
                Assert.True(challans.SaveChallan(new Challan
                {
                    ChallanID = -1, BranchID = branch, FormType = FormType.Form26, Quarter = Quarter.Quarter1, SectionID = 8,
                    ModeOfPayment = ModeOfPayment.Cash, BankChallanNumber = Unique(5), ChallanPaidDate = new DateTime(2024, 5, 7),
                    IncomeTax = amount, TotalChallanAmount = amount, MinorHead = 200, IsNillChallan = "N",
                    ChallanAudit = NewAudit(AuditType.Inserted)
                }) > 0);
            // A 26Q deduction of Q1, paid in May, in each branch.
            foreach (var (branch, payment) in new[] { (parent, 20000.0), (child, 5000.0) })
                Assert.True(new DeductionFacade().SaveDeductionDetail(DeductionJobsTests.NewDeduction(branch, DeductionJobsTests.NewPayee(branch), payment, payment / 10), false, 2024) > 0);

            // The parent's figures include the child's: 2 challans of 1000 + 250, and 2 deductions
            // with 25000 paid and 2000 + 500 tax.
            DataRow q1 = common.GetDeductionChallanSummary(parent, 2, false).Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["QUARTER"]) == 1);
            Assert.Equal((2, 1250m), (Convert.ToInt32(q1["CHALLANCOUNT"]), Convert.ToDecimal(q1["CHALLANAMOUNT"])));
            Assert.Equal((2, 25000m, 2500m), (Convert.ToInt32(q1["DEDUCTIONCOUNT"]), Convert.ToDecimal(q1["AMOUNTPAID"]), Convert.ToDecimal(q1["TDSAMOUNT"])));
            // Form 1 has neither challans nor deductions for the parent.
            DataRow parentQ1Of24Q = common.GetDeductionChallanSummary(parent, 1, false).Rows[0];
            Assert.Equal((0, 0), (Convert.ToInt32(parentQ1Of24Q["CHALLANCOUNT"]), Convert.ToInt32(parentQ1Of24Q["DEDUCTIONCOUNT"])));
            // The child's own row counts only its own challan and deduction.
            DataRow childQ1 = common.GetDeductionChallanSummary(child, 2, false).Rows[0];
            Assert.Equal((1, 1, 500m), (Convert.ToInt32(childQ1["CHALLANCOUNT"]), Convert.ToInt32(childQ1["DEDUCTIONCOUNT"]), Convert.ToDecimal(childQ1["TDSAMOUNT"])));

            // The month summary has a row for each of the 12 months, and May holds both challans
            // and both deductions.
            DataTable months = common.GetDedChallanMonthSummary(parent, false);
            Assert.Equal(12, months.Rows.Count);
            DataRow may = months.Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["MONTHID"]) == 5);
            Assert.Equal((2, 2, 2500m), (Convert.ToInt32(may["CHALLANCOUNT"]), Convert.ToInt32(may["DEDUCTIONCOUNT"]), Convert.ToDecimal(may["TDSAMOUNT"])));
            // Every month in the F24G summary shows no challans.
            Assert.All(common.GetDedChallanMonthSummaryF24G(parent, false).Rows.Cast<DataRow>(), r => Assert.Equal(0, Convert.ToInt32(r["CHALLANCOUNT"])));
        }

        [Fact]
        public void A_statement_is_generated_once_made_and_invalid_while_its_receipt_is_not_valid()
        {
            var common = new CommonFacade();
            var ereturn = new EReturnFacade();
            string code = "V" + Unique(7);
            int id = SaveBranch(code);
            Assert.False(common.IsEReturnGenerated(id, 2, 1));
            // Queued for bulk generation: the statement's row is made, but nothing is generated yet.
            ereturn.SaveRemoveProcessID(id, 2, 1, 7, BaseYear, true);
            Assert.False(common.IsEReturnGenerated(id, 2, 1));
            // Marking the form 2, Q1 statement as generated makes IsEReturnGenerated true for that
            // quarter only.
            ereturn.UpdateDeductionEReturnIDInBulk(id, 2, 1, false, BaseYear);
            Assert.True(common.IsEReturnGenerated(id, 2, 1));
            Assert.False(common.IsEReturnGenerated(id, 2, 2));
            Assert.Equal(0, common.GetInValidEReturnBranchesCount(2, 1, code, id));

            Acknowledgement ack = NewAck(id, 2, 1);
            ack.IsValid = false;
            int ackID = new AcknowledgementFacade().SaveAcknowledgementDetail(ack);
            // An acknowledgement saved as not valid makes the branch count as invalid, and the
            // listing shows that acknowledgement's id.
            Assert.Equal(1, common.GetInValidEReturnBranchesCount(2, 1, code, id));
            Assert.Equal(ackID, Convert.ToInt32(common.GetInValidEReturnBranches(0, 10, 2, 1, "", code, id).Rows.Cast<DataRow>().Single()["ACKID"]));
            ack.IsValid = true;
            // Saving the same acknowledgement again as valid brings the invalid count back to 0.
            new AcknowledgementFacade().SaveAcknowledgementDetail(ack);
            Assert.Equal(0, common.GetInValidEReturnBranchesCount(2, 1, code, id));
        }

        [Fact]
        public void The_e_return_annexure_puts_each_branch_of_the_user_in_the_list_of_its_state()
        {
            var common = new CommonFacade();
            string code = "U" + Unique(7);
            int parent = SaveBranch(code + "P");
            int child = SaveBranch(code + "C", parent);
            SaveBranch(code + "O");
            // The user is attached to the parent, so the annexure covers the parent and its child
            // but not the third branch.
            int user = new UserFacade().SaveUserDetail(new User { UserName = "user" + code, Password = "pw", IsActive = true, UserBranchID = parent }, false, true);
            Assert.True(user > 0);

            DataRow[] rows = common.GeteReturnAnnexureDetails(user, false).Rows.Cast<DataRow>().ToArray();
            Assert.Equal(32, rows.Length);   // two branches x four forms x four quarters
            Assert.Equal(new[] { code + "C", code + "P" }, rows.Select(r => (string)r["BRANCHCODE"]).Distinct().OrderBy(c => c));
            Assert.All(rows, r => Assert.Equal("Not Generated", r["STATUS"]));
            DataTable notGenerated = common.GetEReturnAnnexureNotGeneratedSummaryDetails(user, false);
            // That makes 16 form-and-quarter rows, each counting the user's 2 branches.
            Assert.Equal(16, notGenerated.Rows.Count);
            Assert.All(notGenerated.Rows.Cast<DataRow>(), r => Assert.Equal(2, Convert.ToInt32(r["BRANCHCOUNT"])));

            // The parent's 26Q statement of Q1 is generated: "Generated", in the not-filed list.
            new EReturnFacade().UpdateDeductionEReturnIDInBulk(parent, 2, 1, false, BaseYear);
            Assert.Equal("Generated", StatusOf(common, user, code + "P", 2, 1));
            Assert.Equal((2, 1, 1), SummaryRow(common.GetEReturnAnnexureFiledSummaryDetails(user, false)));   // the not-filed list
            Assert.Equal(0, common.GetEReturnAnnexureGeneratedAndFiledSummaryDetails(user, false).Rows.Count);
            // Once the parent's statement is generated, one branch is left not generated for form
            // 2, Q1.
            Assert.Equal(1, NotGenerated(common, user, 2, 1));
            Assert.Equal("Generated", common.GetEReturnDetailedSummary(user, 2, 1).Rows.Cast<DataRow>().Single()["STATUS"]);

            // Then filed with its receipt number: "Filed", in the filed list.
            string receipt = "R" + Unique(8);
            Acknowledgement filed = NewAck(parent, 2, 1);
            filed.ReceiptNo = receipt;
            Assert.True(new AcknowledgementFacade().SaveAcknowledgementDetail(filed) > 0);
            // With a receipt number, the parent's status becomes Filed, and the detailed summary
            // carries that receipt.
            Assert.Equal("Filed", StatusOf(common, user, code + "P", 2, 1));
            Assert.Equal((2, 1, 1), SummaryRow(common.GetEReturnAnnexureGeneratedAndFiledSummaryDetails(user, false)));
            Assert.Equal(0, common.GetEReturnAnnexureFiledSummaryDetails(user, false).Rows.Count);
            DataRow detail = common.GetEReturnDetailedSummary(user, 2, 1).Rows.Cast<DataRow>().Single();
            Assert.Equal(("Filed", receipt), ((string)detail["STATUS"], (string)detail["RECEIPTNO"]));

            // The child files a nil 26Q statement for Q2: "Nil Return Filed", in the nil list.
            Acknowledgement nil = NewAck(child, 2, 2);
            nil.IsNillReturn = true;
            new AcknowledgementFacade().SaveAcknowledgementDetail(nil);
            Assert.Equal("Nil Return Filed", StatusOf(common, user, code + "C", 2, 2));
            Assert.Equal((2, 2, 1), SummaryRow(common.GetEReturnAnnexureNilReturnFiledSummaryDetails(user)));
            Assert.Equal(code + "C", common.GetNilReturnSummary(user, 2, 2).Rows.Cast<DataRow>().Single()["BRANCHCODE"]);
            // The nil filing does not take the child out of the not-generated count; the parent
            // still counts for Q2.
            Assert.Equal(1, NotGenerated(common, user, 2, 2));

            DataRow[] sub = common.GetEReturnAnnexureSubReportDetails(user, false).Rows.Cast<DataRow>().Where(r => Convert.ToInt32(r["FORMID"]) == 2).ToArray();
            // For form 2 the Q1 row has 1 filed and the child not generated, and the Q2 row has
            // the child's nil return and the parent not generated.
            Assert.Equal(new[] { 1, 0, 0, 1 }, new[] { "FILEDCOUNT", "NOTFILEDCOUNT", "NILRETURNCOUNT", "NOTGENERATEDCOUNT" }.Select(c => Convert.ToInt32(sub[0][c])));
            Assert.Equal(new[] { 0, 0, 1, 1 }, new[] { "FILEDCOUNT", "NOTFILEDCOUNT", "NILRETURNCOUNT", "NOTGENERATEDCOUNT" }.Select(c => Convert.ToInt32(sub[1][c])));
        }

        [Fact]
        public void Company_wide_e_return_figures_are_given_per_form_and_quarter()
        {
            var common = new CommonFacade();
            Assert.NotNull(common.GetEReturnCountInfo());
            DataTable filed = common.GetEReturnFiledSummary(false);
            // The filed summary has one row for each of four forms times four quarters, and the
            // last row is form 27EQ.
            Assert.Equal(16, filed.Rows.Count);
            Assert.Equal("27EQ", filed.Rows[15]["FORMNAME"]);
            // A new branch gets 4 rows in its Form 15G/H summary.
            Assert.Equal(4, common.GetForm15GHSummary(SaveBranch("Q" + Unique(7))).Rows.Count);
        }

        // CommonFacade J4: PAN verification against the stand-in (stubs/PanService) -------------

        [Fact]
        public void A_PAN_is_verified_by_the_PAN_service()
        {
            // Dispose kills the service on port 18082 when the block ends, even if an assertion
            // fails.
            using (var service = PanServiceProcess.Start(18082))
            {
                var common = new CommonFacade();
                // The fourth character P is a valid PAN holder type, so the PAN is reported VALID.
                Assert.Equal("VALID", common.VerifyPANFromNSDL("ABCPE1234F"));
                // The facade leaves each response open, and a process gets two connections to a
                // host, so a test makes two calls: X is no holder type.
                Assert.Equal("INVALID", common.VerifyPANFromNSDL("ABCXE1234F"));
            }
        }

        [Fact]
        public void An_unreachable_PAN_service_gives_NOINTERNET()
        {
            // With no service started, the call cannot connect and the facade reports NOINTERNET.
            Assert.Equal("NOINTERNET", new CommonFacade().VerifyPANFromNSDL("ABCPE1234F"));
        }

        /// <summary>Runs stubs/PanService (built by the solution) on 127.0.0.1 for one test.</summary>
        private sealed class PanServiceProcess : IDisposable
        {
            private readonly System.Diagnostics.Process _process;

            private PanServiceProcess(System.Diagnostics.Process process) { _process = process; }

            public static PanServiceProcess Start(int port)
            {
                // The search climbs from the test binaries' folder until it finds the folder that
                // holds the solution file. If it reaches the root without finding it, dir is null
                // and the assertion fails.
                var dir = new System.IO.DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (dir != null && !System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "JalsanoTDS.slnx"))) dir = dir.Parent;
                Assert.NotNull(dir);
                // The search covers every build configuration under stubs/PanService/bin and takes
                // the most recently written PanService.dll.
                string dll = System.IO.Directory.GetFiles(System.IO.Path.Combine(dir.FullName, "stubs", "PanService", "bin"), "PanService.dll", System.IO.SearchOption.AllDirectories)
                    .OrderByDescending(System.IO.File.GetLastWriteTimeUtc).First();
                // The dll path is quoted so that spaces survive. Standard output is redirected so
                // the ready line can be read.
                var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + port)
                {
                    UseShellExecute = false, RedirectStandardOutput = true
                });
                // ReadLine blocks until the service prints its first line. That line must announce
                // the expected address before any request is sent.
                string line = process.StandardOutput.ReadLine();
                Assert.Equal("listening on 127.0.0.1:" + port, line);
                return new PanServiceProcess(process);
            }

            public void Dispose()
            {
                // Kill is called only if the process is still running. The wait is capped at five
                // seconds before the handle is released.
                if (!_process.HasExited) _process.Kill();
                _process.WaitForExit(5000);
                _process.Dispose();
            }
        }
    }
}
