/*
 * Drives the user, role, login log, branch assignment and audit facades end to end against the
 * running databases and checks what each one reads back. Every test makes its own rows under
 * random names, so runs and tests don't see each other's data. NewUser and SaveBranch go through
 * UserFacade.SaveUserDetail and CompanyFacade.SaveCompanyBranch, so most tests rely on those saves
 * working first. Results are read back through the facades; the only direct SQL is the licence
 * test's single LICENCE row, which it inserts and then deletes. The "db" collection keeps these
 * tests from running in parallel with other tests in that collection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessLayer.Facade;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.TDS.BusinessObjects.Users;
using MySqlConnector;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// The users, roles, login log, branch assignment and audit jobs through their facades, against
    /// the services .ci/services starts (the base database TDS and the year databases TDS2024, TDS2025).
    /// </summary>
    [Collection("db")]
    public class UserJobsTests
    {
        /// <summary>
        /// One generator shared by every helper call, so names made in the same run keep drawing
        /// fresh numbers instead of repeating a seed.
        /// </summary>
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Draws from 10^(digits-1) up to, but not including, 10^digits, so the result always has
        /// exactly that many digits; Unique(6) gives 100000 to 999999. The calls here use 5, 6 or 7
        /// digits.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        // Branch ids no branch row needs to exist for: the user procedures keep them as given.
        private static int SomeBranch() => 800000 + int.Parse(Unique(5));

        /// <summary>
        /// Every audit built here carries Branch "HO" and the current time; the user audit test
        /// later reads "HO" back as the row's Branch. RecordID stays 0 unless a record is given, as
        /// the delete in the first test does.
        /// </summary>
        private static Audit AuditOf(AuditType type, int editor, string remarks, int record = 0) =>
            new Audit { UserID = editor, RecordID = record, Branch = "HO", AuditDate = DateTime.Now, AuditType = type, AuditRemarks = remarks };

        /// <summary>
        /// Password is "pw-" plus the name, and the two flags false, true are passed as they stand.
        /// The returned id is positive for a new user, 0 when the name already exists and -2 when
        /// the audit cannot be written, as the tests below show.
        /// </summary>
        private static int NewUser(string name, int branch, bool checker = false, Audit audit = null) =>
            new UserFacade().SaveUserDetail(new User { UserName = name, Password = "pw-" + name, IsActive = true, UserBranchID = branch, IsChecker = checker, UserAudit = audit }, false, true);

        /// <summary>
        /// ID -1 asks for a new branch; a parent of -1 is how these tests make a branch with no
        /// parent. The name is always "Branch " plus the code, which later assertions compare
        /// against.
        /// </summary>
        private static int SaveBranch(string code, int parent, bool zonal) =>
            new CompanyFacade().SaveCompanyBranch(code, new CompanyBranch { ID = -1, ParentID = parent, Name = "Branch " + code, Code = code, IsZonalOffice = zonal, CompanyAudit = AuditOf(AuditType.Inserted, 0, code) }, "");

        // UserFacade ------------------------------------------------------------------------------

        [Fact]
        public void Users_are_saved_read_paged_changed_and_deleted_with_their_audit()
        {
            var users = new UserFacade();
            string name = "user" + Unique(6);
            int branch = SomeBranch();
            // The remarks are caret-separated fields, the same shape the export test splits into
            // columns.
            int id = NewUser(name, branch, audit: AuditOf(AuditType.Inserted, 0, name + "^pw^0^0^1"));
            Assert.True(id > 0);

            User read = users.GetUserDetail(id, "");
            Assert.Equal(name, read.UserName);
            Assert.Equal(branch, read.UserBranchID);
            // The save sets a password change date itself; the User object sent had none.
            Assert.NotEqual(DateTime.MinValue, read.PwdChgDate);
            // With id 0 the lookup goes by user name instead.
            Assert.Equal(id, users.GetUserDetail(0, name).UserID);

            // Both names start with name, so the name filter below matches both users on this
            // branch.
            NewUser(name + "b", branch);
            Assert.Equal(2, users.GetBranchUsersCount(0, branch, false, name, ""));
            // The first argument 1 skips the first of the two matching users, leaving only
            // name+"b" in a page of up to 5.
            Assert.Equal(new[] { name + "b" }, users.GetBranchUsersPaged(1, 5, 0, branch, false, name, "").Select(u => u.UserName));

            // Each write here returns 1, the number of rows it changed.
            Assert.Equal(1, users.ChangePassword(id, "new-pw"));
            Assert.Equal("new-pw", users.GetUserDetail(id, "").Password);

            Assert.Equal(1, users.DeleteUserDetail(id, AuditOf(AuditType.Deleted, id, name + "^pw^0^0^1", id)));
            // A deleted user still comes back as a User object, with UserID 0.
            Assert.Equal(0, users.GetUserDetail(id, "").UserID);
            // The audit rows keep the branch of the user they tell of.
            Assert.Equal(new[] { AuditType.Deleted, AuditType.Inserted },
                         new AuditFacade().GetUserAuditPaged(0, 10, branch, "", "", "", "").Select(a => a.AuditType).ToArray());
        }

        [Fact]
        public void A_users_branches_are_its_own_and_its_assigned_ones_and_its_zone_is_the_parent()
        {
            // One 7-digit code, prefixed Z, B and O, keeps the three branches of this test apart
            // from every other test's.
            string code = "U" + Unique(7);
            // The zone has no parent; the user's own branch is placed under it, and the third
            // branch stands alone.
            int zone = SaveBranch("Z" + code, -1, true);
            int own = SaveBranch("B" + code, zone, false);
            int other = SaveBranch("O" + code, -1, false);
            string name = "ub" + Unique(6);
            int user = NewUser(name, own);
            // 'Y' adds the assignment; the assign test shows that 'N' removes one.
            new AssignBranchFacade().SaveDeleteAssignData(name, other, 'Y');

            var users = new UserFacade();
            var branches = users.GetUserBranches(user);
            // The user's branches are the one it was saved with plus the one assigned; the order
            // is not relied on, so the ids are sorted first.
            Assert.Equal(new[] { own, other }, branches.Select(b => b.ID).OrderBy(i => i));
            Assert.Equal(zone, branches.Single(b => b.ID == own).ParentID);
            // Each suggestion is a JSON string with the branch name as First and its id as Second,
            // filtered by the typed code.
            Assert.Equal(new[] { "{\"First\":\"Branch O" + code + "\",\"Second\":\"" + other + "\"}" },
                         users.GetUserBranchesForAutoComplete(user, "O" + code, 10));
            // Gives the own branch's name and code, then the parent zone's id and name, all as
            // strings.
            Assert.Equal(new[] { "Branch B" + code, "B" + code, zone.ToString(), "Branch Z" + code }, users.GetUserBranchandZO(name, 0));
            // Looking up by the zone's code returns the zone followed by the branch under it.
            Assert.Equal(new[] { zone, own }, users.GetAutoLoginBranches("Z" + code).Select(b => b.ID));

            // With the third argument true the user on a branch under the zone counts; with false
            // only users saved directly on the zone would, and there are none.
            Assert.Equal(1, users.GetBranchUsersCount(0, zone, true, name, ""));
            Assert.Equal(0, users.GetBranchUsersCount(0, zone, false, name, ""));
            // With branch 0 and no name filter, the last argument narrows the list by branch code.
            Assert.Equal(name, users.GetBranchUsersPaged(0, 5, 0, 0, false, "", "B" + code).Single().UserName);
        }

        [Fact]
        public void A_user_name_already_saved_is_not_saved_again_and_a_missing_user_is_not_deleted()
        {
            string name = "dup" + Unique(6);
            Assert.True(NewUser(name, SomeBranch()) > 0);
            // A second save with the same name returns 0, even on a different branch.
            Assert.Equal(0, NewUser(name, SomeBranch()));
            // An id no user can have gives 0 rows deleted, and no audit is passed.
            Assert.Equal(0, new UserFacade().DeleteUserDetail(int.MaxValue, null));
        }

        [Fact]
        public void A_user_whose_audit_cannot_be_written_is_not_saved()
        {
            string name = "na" + Unique(6);
            Audit undated = AuditOf(AuditType.Inserted, 0, name);
            // An audit dated DateTime.MinValue cannot be written, and the save then returns -2.
            undated.AuditDate = DateTime.MinValue;
            Assert.Equal(-2, NewUser(name, SomeBranch(), audit: undated));
            // The failed audit leaves no user behind: the name lookup finds id 0.
            Assert.Equal(0, new UserFacade().GetUserDetail(0, name).UserID);
        }

        [Fact]
        public void Only_a_checker_is_a_checker()
        {
            var users = new UserFacade();
            Assert.True(users.IsChecker(NewUser("chk" + Unique(6), SomeBranch(), checker: true)));
            Assert.False(users.IsChecker(NewUser("mkr" + Unique(6), SomeBranch(), checker: false)));
        }

        [Fact]
        public void Users_are_saved_in_bulk_from_an_import()
        {
            var users = new UserFacade();
            string name = "xl" + Unique(6);
            int branch = SomeBranch();
            // The bulk save reports success as a bool, not as ids.
            Assert.True(users.SaveUserDetails(new List<User>
            {
                new User { UserName = name + "a", Password = "a", IsBranchAdmin = true, IsSuperAdmin = true, UserBranchID = branch },
                new User { UserName = name + "b", Password = "b", UserBranchID = branch },
            }));

            // GetUserDetails returns every user, so the test picks its own by name.
            User a = users.GetUserDetails().Single(u => u.UserName == name + "a");
            Assert.True(a.IsBranchAdmin);
            Assert.Equal(branch, a.UserBranchID);
            // The bulk save keeps IsBranchAdmin but the user reads back with IsSuperAdmin false,
            // even though it was set.
            Assert.False(users.GetUserDetail(0, name + "a").IsSuperAdmin);
            Assert.Equal(2, users.GetBranchUsersCount(0, branch, false, name, ""));
        }

        [Fact]
        public void A_user_is_updated_in_the_year_databases_named_and_a_year_without_one_fails()
        {
            var users = new UserFacade();
            string name = "yr" + Unique(6);
            // The same user name is saved once under each year catalog, so both have a row to
            // update.
            DbFixture.InCatalog("TDS2024", () => NewUser(name, SomeBranch()));
            DbFixture.InCatalog("TDS2025", () => NewUser(name, SomeBranch()));

            // Each flag starts at the opposite of its expected value, so the asserts fail if the
            // lambda never ran.
            bool updated = false, missingYear = true;
            DbFixture.InCatalog("TDS2025", () =>
            {
                // The years come as one comma-separated string; each names a year database to
                // update.
                updated = users.UpdateUserDetail(new User { UserName = name, Password = "yr-pw" }, "2024,2025");
                // No database exists for 2019, so the update reports false.
                missingYear = users.UpdateUserDetail(new User { UserName = name, Password = "yr-pw" }, "2019");
            });
            Assert.True(updated);
            Assert.False(missingYear);
            DbFixture.InCatalog("TDS2024", () => Assert.Equal("yr-pw", users.GetUserDetail(0, name).Password));
            DbFixture.InCatalog("TDS2025", () => Assert.Equal("yr-pw", users.GetUserDetail(0, name).Password));
        }

        [Fact]
        public void A_renamed_user_is_carried_to_the_other_year_databases()
        {
            var users = new UserFacade();
            string name = "mv" + Unique(6);
            DbFixture.InCatalog("TDS2024", () => NewUser(name, SomeBranch()));
            DbFixture.InCatalog("TDS2025", () => NewUser(name, SomeBranch()));

            // Arguments are the new name, the new password, then the old name.
            users.UpdataUserInOtherDB(name + "n", "mv-pw", name);

            foreach (string year in new[] { "TDS2024", "TDS2025" })
                DbFixture.InCatalog(year, () =>
                {
                    Assert.Equal("mv-pw", users.GetUserDetail(0, name + "n").Password);
                    // After the rename the old name is gone from each year database.
                    Assert.Equal(0, users.GetUserDetail(0, name).UserID);
                });
        }

        [Fact]
        public void A_database_is_probed_with_the_callers_connection_string()
        {
            var users = new UserFacade();
            // The connection string the fixture stored under "conStr".
            string conStr = AppDomain.CurrentDomain.GetData("conStr").ToString();
            Assert.True(users.GetDataBaseExist(conStr, "TDS"));
            // Port 1 on the loopback address, with a 3-second timeout, makes the connection fail
            // fast; the probe returns false instead of throwing.
            Assert.False(users.GetDataBaseExist("Data Source=127.0.0.1,1;User ID=tds;Password=tds;Initial Catalog=TDS;Connect Timeout=3", "TDS"));
        }

        // UserRolesFacade -------------------------------------------------------------------------

        [Fact]
        public void Roles_get_features_and_users()
        {
            var roles = new UserRolesFacade();
            string roleName = "Role " + Unique(6);
            // Role id 0 saves a new role and returns its id.
            int role = roles.SaveRole(0, roleName);
            Assert.True(role > 0);
            Assert.Equal(roleName, roles.GetRoleName(role));
            Assert.Contains(roles.LoadAllRoles(), r => r.RoleID == role);
            // The feature list holds five features, whichever role is asked about.
            Assert.Equal(5, roles.GetAccessFeatures().AccessFeatures.Count);

            // Each dictionary entry maps a feature id to its name; the save returns 1 for the
            // whole set.
            Assert.Equal(1, roles.SaveRoleFeatures(new UserRoles { RoleID = role, AccessFeatures = new Dictionary<int, string> { { 1, "FORM24Q" }, { 4, "IMPORT" } } }));
            Assert.Equal(new int?[] { 1, 4 }, roles.GetAccessFeaturesOfRole(role).Features.Where(f => f.IsAssigned).Select(f => f.FeatureID));

            string userName = "ru" + Unique(6);
            int user = NewUser(userName, SomeBranch());
            // The same dictionary here maps a user id to a user name; true gives the role to the
            // listed users.
            Assert.Equal(1, roles.SaveUserRoles(new UserRoles { RoleID = role, AccessFeatures = new Dictionary<int, string> { { user, userName } } }, true));
            // Users are listed with a flag telling whether they hold the role, along with the role
            // name.
            UserRoles listed = roles.GetAllUsers(0, 10, role, userName, 0).Single();
            Assert.True(listed.UserHasRole);
            Assert.Equal(roleName, listed.RoleName);
            Assert.Equal(1, roles.GetAllUsersCount(role, userName, 3));
            Assert.Equal(0, roles.GetAllUsersCount(role, userName, 1));

            // false takes the role away again; the user is still listed, but with UserHasRole
            // false.
            Assert.Equal(1, roles.SaveUserRoles(new UserRoles { RoleID = role, AccessFeatures = new Dictionary<int, string> { { user, userName } } }, false));
            Assert.False(roles.GetAllUsers(0, 10, role, userName, 0).Single().UserHasRole);
            Assert.Equal(1, roles.DeleteRole(role));
            // A role that no longer exists has an empty name, not null.
            Assert.Equal("", roles.GetRoleName(role));
        }

        [Fact]
        public void A_role_a_user_holds_is_not_deleted()
        {
            var roles = new UserRolesFacade();
            int role = roles.SaveRole(0, "Held " + Unique(6));
            int user = NewUser("hr" + Unique(6), SomeBranch());
            // Only the key, the user id, matters here; the user name is left empty.
            roles.SaveUserRoles(new UserRoles { RoleID = role, AccessFeatures = new Dictionary<int, string> { { user, "" } } }, true);
            // Deleting a role a user still holds returns 0 and leaves the role in place.
            Assert.Equal(0, roles.DeleteRole(role));
            Assert.Contains(roles.LoadAllRoles(), r => r.RoleID == role);
        }

        [Fact]
        public void A_users_features_answer_no_licence_until_a_licence_row_is_valid()
        {
            var roles = new UserRolesFacade();
            int role = roles.SaveRole(0, "Lic " + Unique(6));
            roles.SaveRoleFeatures(new UserRoles { RoleID = role, AccessFeatures = new Dictionary<int, string> { { 2, "FORM26Q" } } });
            int user = NewUser("lic" + Unique(6), SomeBranch());
            roles.SaveUserRoles(new UserRoles { RoleID = role, AccessFeatures = new Dictionary<int, string> { { user, "" } } }, true);

            // The user gets feature 2 through the role, but without a licence row it reads as not
            // assigned.
            Features feature = roles.GetLicences(user).Features.Single();
            Assert.Equal("FORM26Q", feature.FeatureName);
            Assert.False(feature.IsAssigned);

            // Nothing in the project adds a licence: only this test's own call does, straight into
            // the MariaDB database behind the stand-in, and takes it away again.
            string port = Environment.GetEnvironmentVariable("MARIADB_PORT") ?? "13306";
            using (var db = new MySqlConnection($"Server=127.0.0.1;Port={port};User ID=tds;Password=tds;Database=TDS"))
            {
                db.Open();
                // Nothing else in the project inserts licence rows, so this one is written with
                // SQL directly.
                var add = new MySqlCommand("INSERT INTO LICENCE (FEATUREID, VALIDFROM, VALIDTO) VALUES (2, @from, @to)", db);
                // Valid from yesterday until tomorrow, so today falls inside the range.
                add.Parameters.AddWithValue("@from", DateTime.Today.AddDays(-1));
                add.Parameters.AddWithValue("@to", DateTime.Today.AddDays(1));
                add.ExecuteNonQuery();
                // The finally removes the row even if the assertion fails, so other tests never
                // see a licence.
                try { Assert.True(roles.GetLicences(user).Features.Single().IsAssigned); }
                finally
                {
                    var remove = new MySqlCommand("DELETE FROM LICENCE WHERE LICENCEID = @id", db);
                    // LastInsertedId of the insert command gives the LICENCEID the delete needs.
                    remove.Parameters.AddWithValue("@id", add.LastInsertedId);
                    remove.ExecuteNonQuery();
                }
            }
        }

        // UserLogFacade ---------------------------------------------------------------------------

        [Fact]
        public void Logins_and_logouts_are_logged_and_listed_by_status()
        {
            var log = new UserLogFacade();
            string name = "log" + Unique(6);
            int user = NewUser(name, SomeBranch());
            // The login is dated a minute back so that the logout written next is the newer entry.
            Assert.True(log.CreateLog(new UserLogDetail { UserID = user, SessionID = "s-" + name, LogTime = DateTime.Now.AddMinutes(-1), OnlineStatus = LogStatus.Online }));
            Assert.Contains(log.GetUsersLog(LogStatus.Online), l => l.UserID == user && l.UserName == name && l.SessionID == "s-" + name);

            Assert.True(log.CreateLog(new UserLogDetail { UserID = user, SessionID = "s-" + name, LogTime = DateTime.Now, OnlineStatus = LogStatus.Offline }));
            // Once a logout is logged, the user no longer counts as online.
            Assert.DoesNotContain(log.GetUsersLog(LogStatus.Online), l => l.UserID == user);
            Assert.Contains(log.GetUsersLog(LogStatus.Offline), l => l.UserID == user);
            // With no status given, every entry comes back: here one login and one logout.
            Assert.Equal(2, log.GetUsersLog().Count(l => l.UserID == user));
        }

        [Fact]
        public void A_user_logs_in_for_the_first_time_until_a_login_is_logged()
        {
            var log = new UserLogFacade();
            int user = NewUser("ft" + Unique(6), SomeBranch());
            Assert.True(log.IsFirstTimeLogin(user));
            log.CreateLog(new UserLogDetail { UserID = user, SessionID = "s", LogTime = DateTime.Now, OnlineStatus = LogStatus.Online });
            // Any logged login ends the first-time state.
            Assert.False(log.IsFirstTimeLogin(user));
        }

        // AssignBranchFacade ----------------------------------------------------------------------

        [Fact]
        public void Branches_are_assigned_to_users_one_by_one_and_in_bulk()
        {
            var assign = new AssignBranchFacade();
            string name = "as" + Unique(6);
            NewUser(name, SomeBranch());
            // Three consecutive ids; as with SomeBranch, no branch rows need to exist.
            int b1 = SomeBranch(), b2 = b1 + 1, b3 = b1 + 2;
            // Returns 1 for a name that exists and 0 for one that doesn't.
            Assert.Equal(1, assign.ValidateUserName(name));
            Assert.Equal(0, assign.ValidateUserName(name + "x"));

            assign.SaveDeleteAssignData(name, b1, 'Y');
            assign.SaveDeleteAssignData(name, b2, 'Y');
            assign.SaveDeleteAssignData(name, b1, 'N');
            // b1 was added and then removed, so only b2 is left; ids come back as strings.
            Assert.Equal(new[] { b2.ToString() }, assign.GetBranchIDs(name));

            // Each entry is "user,branch,flag", separated by ';': b1 and b3 are added and b2 is
            // removed in one call.
            assign.SaveDeleteAsgnBranchData(name + "," + b1 + ",Y;" + name + "," + b3 + ",Y;" + name + "," + b2 + ",N");
            Assert.Equal(new[] { b1.ToString(), b3.ToString() }, assign.GetBranchIDs(name));

            DataTable page = assign.GetUsersPageWise(1, 10, name, out int count);
            Assert.Equal(1, count);
            // The page shows a user's assigned branch ids joined by commas, b1 before b3.
            Assert.Equal(b1 + "," + b3, page.Rows.Cast<DataRow>().Single()["ASSIGNEDBRANCHIDS"]);
        }

        // AuditFacade -----------------------------------------------------------------------------

        [Fact]
        public void Audit_trails_are_paged_and_counted_per_entity()
        {
            var audits = new AuditFacade();
            string name = "au" + Unique(6);
            int editorBranch = SomeBranch();
            // The first user is its own editor's record, written with editor 0; the second is
            // inserted with the first user as editor.
            int editor = NewUser(name, editorBranch, audit: AuditOf(AuditType.Inserted, 0, name + "^pw^1^0^1"));
            NewUser(name + "b", SomeBranch(), audit: AuditOf(AuditType.Inserted, editor, name + "b^pw^0^1^1"));
            Assert.Equal(2, audits.GetUserAuditPagedCount(0, "", "", name, ""));
            Assert.Equal(2, audits.GetUserAuditPagedCount(0, "", "", name, "3"));
            Assert.Equal(0, audits.GetUserAuditPagedCount(0, "", "", name, "1"));
            // The newest row is the second user's insert; EditedBy names the editor, and Branch is
            // the "HO" set in AuditOf.
            Audit newest = audits.GetUserAuditPaged(0, 1, 0, "", "", name, "").Single();
            Assert.Equal(name, newest.EditedBy);
            Assert.Equal("HO", newest.Branch);

            var banks = new BankFacade();
            string bank = "Audit bank " + Unique(6);
            // A random 7-digit bank code keeps this bank apart from others.
            int bankId = banks.SaveBankDetail(new Bank { BankName = bank, BranchName = "Fort", BankCode = Unique(7) });
            banks.DeleteBankDetail(bankId, AuditOf(AuditType.Deleted, editor, bank + "^Fort^1234567"));
            // A bank audit row belongs to the branch of the user who made the change.
            Assert.Equal(1, audits.GetBankAuditPagedCount(editorBranch, "", "", "", ""));
            // Only the delete was audited, since the bank was saved without an audit.
            Assert.Equal(AuditType.Deleted, audits.GetBankAuditPaged(0, 10, editorBranch, "", "", "", "").Single().AuditType);

            // The other kinds are written by the other areas' saves with their audits: a branch, a payee
            // of it, a deduction to the payee and a challan of the branch.
            int branch = SaveBranch(name, -1, false);
            var deductees = new DeducteeFacade();
            // The payee is built by the deductee tests' helper for this branch.
            NonEmployee payee = DeducteeJobsTests.NewNonEmployee(branch, name);
            payee.DeducteeAudit = AuditOf(AuditType.Inserted, editor, name);
            // The five flags are passed as false, as they stand.
            deductees.SaveNonEmployeeDetail(payee, false, false, false, false, false);
            // The save doesn't return the payee's id, so it is read back from the branch's only
            // non-employee.
            int payeeID = deductees.GetNonEmployees(branch).Single().DeducteeID;
            // Saves a deduction for the payee, with amounts 10000 and 1000, for year 2024.
            Assert.True(new DeductionFacade().SaveDeductionDetail(DeductionJobsTests.NewDeduction(branch, payeeID, 10000, 1000), false, 2024) > 0);
            Assert.True(new ChallanFacade().SaveChallan(new Challan
            {
                ChallanID = -1, BranchID = branch, FormType = FormType.Form26, Quarter = Quarter.Quarter1, SectionID = 8,
                ModeOfPayment = ModeOfPayment.Cash, BankChallanNumber = Unique(5), ChallanPaidDate = new DateTime(2024, 6, 7),
                IncomeTax = 100, TotalChallanAmount = 100, MinorHead = 200, IsNillChallan = "N", ChallanAudit = AuditOf(AuditType.Inserted, editor, name)
            }) > 0);
            // DateTime.MinValue is passed for each of the four date filters.
            DateTime none = DateTime.MinValue;
            // The deduction's audit row reads back with the branch's name, "Branch " plus the
            // code.
            Assert.Equal("Branch " + name, audits.GetDeductionAuditPaged(0, 10, 0, "", "", 2, 1, name, "", 0, 0, 0, 0, none, none, none, none, 0).Single().Branch);
            Assert.Equal(1, audits.GetDeductionAuditPagedCount(0, "", "", 2, 1, name, "", 0, 0, 0, 0, none, none, none, none, 0));
            Assert.Equal(name, audits.GetChallanAuditPaged(0, 10, branch, "", "", 2, 1, 0, 0, none, none, 0, "").Single().EditedBy);
            Assert.Equal(1, audits.GetChallanPagedCount(branch, "", "", 2, 1, 0, 0, none, none, 0, ""));
            // The branch audit, written by SaveBranch, is found by code and counted once.
            Assert.Equal(AuditType.Inserted, audits.GetBranchAuditPaged(0, 10, 0, name, "").Single().AuditType);
            Assert.Equal(1, audits.GetBranchAuditPagedCount(0, name, ""));
            Assert.Equal(name, audits.GetDeducteeAuditPaged(0, 10, 0, "", "", name, "").Single().EditedBy);
            Assert.Equal(1, audits.GetDeducteeAuditPagedCount(0, "", "", name, ""));
        }

        [Fact]
        public void Audit_trails_are_exported_with_their_remarks_in_columns()
        {
            string name = "ex" + Unique(6);
            // The remark fields 1, 0, 1 are the ones that should come back as Yes, No, Yes.
            NewUser(name, SomeBranch(), audit: AuditOf(AuditType.Inserted, 0, name + "^pw^1^0^1"));

            // Only the user-name filter is set, so this user's single insert is the one line
            // returned.
            string line = new AuditFacade().GetAuditExportData(6, 0, 0, 0, "", "", null, null, name, "", null, null, null, null, null, null, null, null, null, "").Single();
            // Each exported line is one audit row, with its columns separated by '^'.
            string[] columns = line.Split('^');
            Assert.Equal("HO", columns[0]);
            Assert.Equal("Inserted", columns[1]);
            // From the fifth column on come the remark's name and then its three flags as Yes/No;
            // the pw field is not among them.
            Assert.Equal(new[] { name, "Yes", "No", "Yes" }, columns.Skip(4));
        }
    }
}
