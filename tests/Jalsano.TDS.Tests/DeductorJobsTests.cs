/*
 * Exercises DeductorFacade against a live database. Each test makes its own branches through
 * NewBranch and saves deductors built by NewDeductor with random TANs. It then checks what the
 * read, count, duplicate, delete and audit calls return. Exact counts and Single() reads are
 * limited to branches, TANs or audit types the test created itself. Whole-table lists are checked
 * only with Contains, so rows left by other runs don't change any result. The two helpers are
 * internal static so that the e-return tests build their branches and deductors the same way.
 */
using System;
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
    /// The deductor jobs through DeductorFacade (deductors with their responsible persons, the
    /// reference lists, the data-audit log), against the services .ci/services starts.
    /// </summary>
    [Collection("db")]
    public class DeductorJobsTests
    {
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Returns a random number with exactly `digits` digits, since Random.Next excludes its
        /// upper bound: Unique(5) draws from 10000 to 99999. One Random serves every call in the
        /// class. Nothing checks the database for the value, so a repeat is unlikely but possible.
        /// </summary>
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        /// <summary>Saves a new branch (under parentID, with the code given or a new one) through CompanyFacade and returns its id.</summary>
        internal static int NewBranch(bool zonal = false, int parentID = -1, string code = null)
        {
            // With no code given, the code is "D" plus seven digits, e.g. "D1234567". The same
            // string also forms the branch name.
            code = code ?? "D" + Unique(7);
            // parentID stays -1 when no parent is wanted. The zonal and bulk-queue tests pass a
            // saved branch id instead to build a parent-child pair.
            var branch = new CompanyBranch
            {
                ID = -1, ParentID = parentID, Name = "Branch " + code, Code = code, IsZonalOffice = zonal,
                CompanyAudit = new Audit { UserID = 1, AuditDate = DateTime.Now, AuditType = AuditType.Inserted, AuditRemarks = "test" }
            };
            // The code is passed both as the first argument and inside the branch. Every caller
            // uses the returned value as the new branch's id.
            return new CompanyFacade().SaveCompanyBranch(code, branch, "");
        }

        /// <summary>
        /// Only the TAN, the names built from it and the PAN vary. The PAN is "AAACD", four digits
        /// and "K", ten characters. StateID 19 and the -1 government fields are read back by later
        /// asserts: GetDeductorState expects 19, and GetDeductorDetail expects GovtAddMinistry -1.
        /// </summary>
        internal static Deductor NewDeductor(int branchID, string tan, Quarter quarter = Quarter.Quarter1) => new Deductor
        {
            BranchID = branchID, Quarter = quarter, DeductorName = "Deductor " + tan, TAN = tan, PAN = "AAACD" + Unique(4) + "K",
            Address1 = "1 Main Road", StateID = 19, PinCode = "400001", FinancialYear = 2024, DeductorTypeID = 14,
            GovtAddStateID = -1, GovtAddMinistry = -1, GovtAddMainMinistry = -1, IsResident = true, StatusID = 2,
            ResponsiblePersons = new ResponsiblePerson { PersonName = "Person " + tan, Designation = "Manager", Address1 = "2 Side Road", StateID = 19, PinCode = "400002", MobileNumber = "9800000000" }
        };

        // J1: deductors and responsible persons ---------------------------------------------------

        [Fact]
        public void A_deductor_is_saved_for_the_chosen_quarters_and_read_back_with_its_person()
        {
            var facade = new DeductorFacade();
            int branch = NewBranch();
            string tan = "MUMD" + Unique(5) + "E";
            // Saves the Quarter2 deductor with true and the list "Quarter2,Quarter4". The reads
            // below expect a row in quarter 4 as well, and none in quarter 3.
            Assert.True(facade.SaveDeductor(NewDeductor(branch, tan, Quarter.Quarter2), true, "Quarter2,Quarter4") > 0);

            Deductor q2 = facade.GetDeductorDetail(branch, (int)FormType.Form26, Quarter.Quarter2);
            Assert.Equal(tan, q2.TAN);
            // The test expects CategoryCode "K", the unset government field to come back as -1,
            // and the person to come back with the deductor's own id.
            Assert.Equal("K", q2.CategoryCode);
            Assert.Equal(-1, q2.GovtAddMinistry);
            Assert.Equal("Person " + tan, q2.ResponsiblePersons.PersonName);
            Assert.Equal(q2.DeductorID, q2.ResponsiblePersons.DeductorID);
            // With 4 the Quarter4 row is found. With 3, never saved, the call still returns
            // exactly one record, and its DeductorID of 0 is how an empty quarter shows.
            Assert.Equal(tan, facade.GetDeductorsDetail(branch, 4).Single().TAN);
            Assert.Equal(0, facade.GetDeductorsDetail(branch, 3).Single().DeductorID);

            // Saved again: the quarter's own row and person are updated, not duplicated.
            Deductor again = NewDeductor(branch, tan, Quarter.Quarter2);
            again.DeductorName = "Renamed " + tan;
            // The second save uses false and lists only Quarter2.
            Assert.True(facade.SaveDeductor(again, false, "Quarter2") > 0);
            Deductor read = facade.GetDeductorDetail(branch, (int)FormType.Form26, Quarter.Quarter2);
            // Matching DeductorID and PersonID, not just the new name, show that the existing rows
            // were rewritten rather than new ones added.
            Assert.Equal(q2.DeductorID, read.DeductorID);
            Assert.Equal("Renamed " + tan, read.DeductorName);
            Assert.Equal(q2.ResponsiblePersons.PersonID, read.ResponsiblePersons.PersonID);
        }
        [Fact]
        public void TAN_state_counts_and_lists_come_from_the_branch_deductors()
        {
            var facade = new DeductorFacade();
            // The zonal branch gets no deductor, so its count below must be 0.
            int zone = NewBranch(zonal: true);
            int branch = NewBranch();
            string tan = "PNED" + Unique(5) + "F";
            // Saved into Quarter1 and Quarter3. The quarter-based reads below expect the TAN for 3
            // and an empty string, not null, for 2.
            Assert.True(facade.SaveDeductor(NewDeductor(branch, tan, Quarter.Quarter1), true, "Quarter1,Quarter3") > 0);

            Assert.Equal(tan, facade.GetDeductorTAN(branch, 3));
            Assert.Equal("", facade.GetDeductorTAN(branch, 2));
            // The boolean overloads take no quarter. GetDeductorTAN still finds the TAN, and
            // GetDeductorCount gives 1, not 2, though two quarter rows were saved.
            Assert.Equal(tan, facade.GetDeductorTAN(branch, false));
            Assert.Equal(19, facade.GetDeductorState(branch));
            // With a quarter given, the count is per quarter: 1 for quarter 1, and 0 for quarter
            // 2, which was not in the list.
            Assert.Equal(1, facade.GetDeductorCount(branch, 1, false));
            Assert.Equal(0, facade.GetDeductorCount(branch, 2, false));
            Assert.Equal(1, facade.GetDeductorCount(branch, false));
            Assert.Equal(0, facade.GetDeductorCount(zone, false));
            // These lists span every branch, so only the presence of this branch's row is
            // asserted.
            Assert.Contains(facade.GetDeductorDetails(), d => d.BranchID == branch && d.TAN == tan);
            Assert.Contains(facade.GetDeductorTANForCSI().Rows.Cast<DataRow>(), r => (string)r["TAN"] == tan);
            Assert.Contains(facade.GetDeductorContactDetails().Rows.Cast<DataRow>(), r => (string)r["TAN"] == tan && (string)r["PERSONNAME"] == "Person " + tan);
            // The first argument names the field searched. By TAN both quarter rows match, giving
            // 2. By PAN the TAN string matches nothing.
            Assert.Equal(2, facade.GetDeductorInformation("TAN", tan).Rows.Count);
            Assert.Equal(0, facade.GetDeductorInformation("PAN", tan).Rows.Count);

            // Read with form 0 this time. UpdateDeductorFY then moves the Quarter1 row's year from
            // 2024 to 2025.
            int id = facade.GetDeductorDetail(branch, 0, Quarter.Quarter1).DeductorID;
            facade.UpdateDeductorFY(id, 2025);
            Assert.Equal(2025, facade.GetDeductorDetail(branch, 0, Quarter.Quarter1).FinancialYear);
        }

        [Fact]
        public void Under_the_zonal_concept_a_branch_without_a_deductor_takes_its_parent_TAN_and_counts()
        {
            var facade = new DeductorFacade();
            int zone = NewBranch(zonal: true);
            string code = "D" + Unique(7);
            // The child is built with a known code so that the lone branch below can get a
            // different one by putting "L" in front.
            int branch = NewBranch(parentID: zone, code: code);
            string tan = "BLRZ" + Unique(5) + "A";
            facade.SaveDeductor(NewDeductor(zone, tan), false, "Quarter1");
            facade.SaveDeductor(NewDeductor(branch, "BLRB" + Unique(5) + "B"), false, "Quarter1");

            // With false only the zone's own deductor counts (1). With true the child's deductor
            // is added (2), with or without a quarter.
            Assert.Equal(1, facade.GetDeductorCount(zone, 1, false));
            Assert.Equal(2, facade.GetDeductorCount(zone, 1, true));
            Assert.Equal(2, facade.GetDeductorCount(zone, true));
            // A second child with no deductor. Under true it takes the zone's TAN; under false it
            // has none and gets an empty string.
            int lone = NewBranch(parentID: zone, code: "L" + code);
            Assert.Equal(tan, facade.GetDeductorTAN(lone, true));
            Assert.Equal("", facade.GetDeductorTAN(lone, false));
        }

        [Fact]
        public void A_TAN_held_by_another_branch_is_reported_as_a_duplicate()
        {
            var facade = new DeductorFacade();
            int first = NewBranch();
            int second = NewBranch();
            string tan = "DELT" + Unique(5) + "G";
            facade.SaveDeductor(NewDeductor(first, tan), false, "Quarter1");

            // The TAN counts as a duplicate only when another branch holds it. When the holder
            // itself asks, the answer is false.
            Assert.True(facade.IsTANAlreadyExists(tan, second));
            Assert.False(facade.IsTANAlreadyExists(tan, first));
            // CheckDuplicateOfTAN names the holding branch by its code, read back through
            // CompanyFacade. It answers "" when the asking branch is the holder.
            Assert.Equal(new CompanyFacade().GetCompanyBranch(first).Code, facade.CheckDuplicateOfTAN(tan, second));
            Assert.Equal("", facade.CheckDuplicateOfTAN(tan, first));
        }

        [Fact]
        public void A_deductor_is_deleted_with_its_responsible_person()
        {
            var facade = new DeductorFacade();
            int branch = NewBranch();
            facade.SaveDeductor(NewDeductor(branch, "CHNX" + Unique(5) + "H"), false, "Quarter1");
            // The saved row is read back so that DeleteDeductor gets its stored ids.
            Deductor saved = facade.GetDeductorDetail(branch, 0, Quarter.Quarter1);

            // The delete returns 1 for the removed row. Afterwards the read gives a record with
            // DeductorID 0, and deleting the same object again removes nothing and returns 0.
            Assert.Equal(1, facade.DeleteDeductor(saved));
            Assert.Equal(0, facade.GetDeductorDetail(branch, 0, Quarter.Quarter1).DeductorID);
            Assert.Equal(0, facade.DeleteDeductor(saved));
        }

        [Fact]
        public void A_deductor_whose_quarter_has_deductions_is_not_deleted()
        {
            var facade = new DeductorFacade();
            int branch = NewBranch();
            // The deductor is saved in Quarter1 and Quarter2. One non-employee deduction is then
            // saved in Quarter2 only, through the deductee-test helpers.
            facade.SaveDeductor(NewDeductor(branch, "HYDX" + Unique(5) + "J"), true, "Quarter1,Quarter2");
            var deductees = new DeducteeFacade();
            deductees.SaveNonEmployeeDetail(DeducteeJobsTests.NewNonEmployee(branch, "Q" + Unique(7)), false, false, false, false, false);
            DeducteeJobsTests.SaveDeduction(branch, deductees.GetNonEmployees(branch).Single().DeducteeID, FormType.Form26, quarter: Quarter.Quarter2);

            Deductor q2 = facade.GetDeductorDetail(branch, 0, Quarter.Quarter2);
            // The Quarter2 deductor has a deduction, so the delete returns 0 and its person keeps
            // the same PersonID. The Quarter1 deductor has none and still deletes, returning 1.
            Assert.Equal(0, facade.DeleteDeductor(q2));
            Assert.Equal(q2.ResponsiblePersons.PersonID, facade.GetDeductorDetail(branch, 0, Quarter.Quarter2).ResponsiblePersons.PersonID);
            Assert.Equal(1, facade.DeleteDeductor(facade.GetDeductorDetail(branch, 0, Quarter.Quarter1)));
        }

        // J2: reference lists -----------------------------------------------------------------------

        [Fact]
        public void Deductor_types_and_ministries_are_listed()
        {
            var facade = new DeductorFacade();
            // The ids, codes and names checked here belong to reference rows already in the
            // database. The test adds none.
            Assert.Contains(facade.GetDeductorType(), t => t.DeductorTypeID == 6 && t.CategoryCode == "S" && t.IsGovernment);
            Assert.Contains(facade.GetMinistry(), m => m.MinistryID == 11 && m.MinistryCode == "11" && m.MinistryName == "Finance");
            Assert.Contains(facade.GetMainMinistry(), m => m.MinistryID == 2 && m.MinistryName == "Railway");
        }

        // J3: data-audit log ------------------------------------------------------------------------

        [Fact]
        public void Data_audit_entries_are_saved_and_read_by_type_and_date()
        {
            var facade = new DeductorFacade();
            int branch = NewBranch();
            // A random type isolates this entry, so Single() can't pick up entries written by
            // other runs.
            string type = "Type" + Unique(6);
            facade.SaveDataAudit(type, 1, "Deductor changed", branch);

            // Dates are passed as "yyyy-MM-dd" strings, and today as both bounds finds today's
            // entry.
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            DataRow row = facade.GetDataAuditDetails(type, today, today).Rows.Cast<DataRow>().Single();
            Assert.Equal("Deductor changed", row["DESCRIPTION"]);
            Assert.Equal(branch, Convert.ToInt32(row["BRANCHID"]));
            // Empty bounds still return the entry. A start of tomorrow with an empty end returns
            // none, so an empty string leaves only that bound open.
            Assert.Single(facade.GetDataAuditDetails(type, "", "").Rows.Cast<DataRow>());
            Assert.Empty(facade.GetDataAuditDetails(type, DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), "").Rows.Cast<DataRow>());
        }
    }
}
