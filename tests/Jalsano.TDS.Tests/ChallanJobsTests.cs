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
        private static string Unique(int digits) => Rnd.Next((int)Math.Pow(10, digits - 1), (int)Math.Pow(10, digits)).ToString();

        private static Audit NewAudit(AuditType type) =>
            new Audit { UserID = 1, AuditDate = DateTime.Now, AuditType = type, AuditRemarks = "test" };

        /// <summary>A new branch through CompanyFacade; returns its id.</summary>
        private static int SaveBranch()
        {
            string code = "F" + Unique(6);
            var branch = new CompanyBranch
            {
                ID = -1, ParentID = -1, Name = "Branch " + code, Code = code,
                EmailAddress = code + "@example.com", CompanyAudit = NewAudit(AuditType.Inserted)
            };
            return new CompanyFacade().SaveCompanyBranch(code, branch, "");
        }

        /// <summary>A non-employee deductee of the branch through DeducteeFacade; returns its id.</summary>
        private static int SaveDeductee(int branchID)
        {
            var deductees = new DeducteeFacade();
            string reference = "C" + Unique(7);
            deductees.SaveNonEmployeeDetail(DeducteeJobsTests.NewNonEmployee(branchID, reference), false, false, false, false, false);
            return deductees.GetNonEmployees(branchID).Single(d => d.DeducteeName == "Payee " + reference).DeducteeID;
        }

        /// <summary>A Form 26, first-quarter deduction of section 194C through DeductionFacade; returns its id.</summary>
        private static int SaveDeduction(int branchID, int deducteeID, double tax, DateTime paid, int sectionID = 8)
        {
            var deduction = new Deduction
            {
                DeductionID = -1, BranchId = branchID, FormType = FormType.Form26, Quarter = Quarter.Quarter1,
                DeducteeID = deducteeID, SectionID = sectionID, PaymentMade = tax * 100, PaymentDate = paid,
                DeductedDate = paid, IncomeTax = tax, TaxDeducted = tax, IncomeTaxRate = 1, TaxDeductedRate = 1,
                Mode = "A", UTN = "", TDSRateasPer = 'A'
            };
            return new DeductionFacade().SaveDeductionDetail(deduction, false, 2024);
        }

        private static DeductionLink LinkOf(int deductionID) =>
            new DeductionLink { DeductionLinkID = -1, Deduction = new Deduction { DeductionID = deductionID, Quarter = Quarter.Quarter1 } };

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
            int branch = SaveBranch();
            int first = challans.SaveChallan(NewChallan(branch, 1000, new DateTime(2024, 5, 7)));
            int second = challans.SaveChallan(NewChallan(branch, 250, new DateTime(2024, 6, 7)));
            Assert.True(first > 0 && second > first);

            Challan read = challans.GetChallanDetail(second);
            Assert.Equal(branch, read.BranchID);
            Assert.Equal(2, read.ChallanSerialNo);
            Assert.Equal(250, read.TotalChallanAmount);
            Assert.Equal("194C", read.SectionName);
            Assert.Equal(new DateTime(2024, 6, 7), read.ChallanPaidDate);

            Challan bySerial = challans.GetChallanDetail(branch, (int)FormType.Form26, (int)Quarter.Quarter1, 8, 1);
            Assert.Equal(first, bySerial.ChallanID);

            read.ChallanAudit = NewAudit(AuditType.Updated);
            read.IncomeTax = read.TotalChallanAmount = 300;
            Assert.Equal(second, challans.SaveChallan(read));
            Assert.Equal(300, challans.GetChallanDetail(second).TotalChallanAmount);
            Assert.Null(challans.GetChallanDetail(branch, (int)FormType.Form26, (int)Quarter.Quarter1, 8, 3));
        }
        [Fact]
        public void A_challan_is_saved_with_its_deductions_linked_and_the_links_are_listed()
        {
            int branch = SaveBranch();
            int deductee = SaveDeductee(branch);
            int first = SaveDeduction(branch, deductee, 400, new DateTime(2024, 5, 2));
            int second = SaveDeduction(branch, deductee, 100, new DateTime(2024, 5, 3));
            Assert.True(first > 0 && second > 0);

            var link = new ChallanDeductionLink
            {
                BranchID = branch, Challan = NewChallan(branch, 500, new DateTime(2024, 6, 7)),
                DeductionLinks = new List<DeductionLink> { LinkOf(first), LinkOf(second) }
            };
            Assert.True(new ChallanFacade().SaveChallan(link));

            var links = new ChallanDeductionLinkFacade();
            Challan challan = new ChallanFacade().GetChallansBasedOnBranchFormID(branch, (int)FormType.Form26).Single();
            Assert.Equal(500, new ChallanFacade().GetChallanDetail(challan.ChallanID).TotalDedAmount);
            Assert.Equal(2, links.GetDedsCount(branch, (int)FormType.Form26, challan.ChallanID, ""));
            List<Deduction> deds = links.GetDeds(0, 10, branch, (int)FormType.Form26, challan.ChallanID, "Payee");
            Assert.Equal(new[] { first, second }, deds.Select(d => d.DeductionID));
            Assert.Equal(1, deds[0].ChallanSrNo);
            Deduction totals = links.GetDeductionDetailBasedOnChallanID((int)FormType.Form26, challan.ChallanID, "");
            Assert.Equal(2, totals.Count);
            Assert.Equal(500, totals.TaxDeducted);
            Assert.Equal(2, links.GetChallanDeductionLinkDetail(challan.ChallanID, branch).DeductionLinks.Count);

            Assert.True(links.UnLink(deds[0].DedChallanLinkID));
            Assert.Equal(new[] { second }, links.GetDeds(0, 10, branch, (int)FormType.Form26, challan.ChallanID, "").Select(d => d.DeductionID));
            Assert.True(links.UnLinkOnChallanID(challan.ChallanID));
            Assert.Equal(0, links.GetDedsCount(branch, (int)FormType.Form26, challan.ChallanID, ""));
            Assert.False(links.UnLinkOnChallanID(challan.ChallanID));
        }

        [Fact]
        public void A_challan_with_linked_deductions_is_not_deleted_until_it_is_unlinked()
        {
            var challans = new ChallanFacade();
            int branch = SaveBranch();
            int deduction = SaveDeduction(branch, SaveDeductee(branch), 100, new DateTime(2024, 5, 2));
            int id = challans.SaveChallan(NewChallan(branch, 100, new DateTime(2024, 6, 7)));
            var links = new ChallanDeductionLinkFacade();
            links.Link(new ChallanDeductionLink { BranchID = branch, Challan = new Challan { ChallanID = id }, DeductionLinks = new List<DeductionLink> { LinkOf(deduction) } });

            int form = (int)FormType.Form26, quarter = (int)Quarter.Quarter1;
            Assert.False(challans.DeleteChallan(branch, form, quarter, id, NewAudit(AuditType.Deleted)));
            Assert.True(links.UnLink(branch, form, quarter, false));
            Assert.False(challans.DeleteChallan(branch, form, (int)Quarter.Quarter2, id, NewAudit(AuditType.Deleted)));
            Assert.True(challans.DeleteChallan(branch, form, quarter, id, NewAudit(AuditType.Deleted)));
            Assert.Equal(0, challans.GetChallanCount(branch));
        }

        [Fact]
        public void Challans_are_searched_paged_and_counted_with_the_same_filters()
        {
            var challans = new ChallanFacade();
            int branch = SaveBranch();
            challans.SaveChallan(NewChallan(branch, 1000, new DateTime(2024, 5, 7)));
            challans.SaveChallan(NewChallan(branch, 250, new DateTime(2024, 6, 7)));
            challans.SaveChallan(NewChallan(branch, 300, new DateTime(2024, 6, 9), sectionID: 3));
            int form = (int)FormType.Form26, quarter = (int)Quarter.Quarter1;
            DateTime none = Common.DefaultDate;

            List<Challan> page = challans.GetChallansDetail(0, 10, branch, form, quarter, 8, -1, 200, 0, 0, 0, 0, 0, new DateTime(2024, 6, 1), none);
            Assert.Equal(new[] { 250.0 }, page.Select(c => c.TotalChallanAmount));
            Assert.Equal(1, challans.GetChallansCount(branch, form, quarter, 8, -1, 200, 0, 0, 0, 0, 0, new DateTime(2024, 6, 1), none));
            Assert.Equal(3, challans.GetChallansCount(branch, form, quarter, -1, -1, 0, 0, 0, 0, 0, 0, none, none));
            Assert.Equal(new[] { 2, 3 }, challans.GetChallansDetail(1, 5, branch, form, quarter, -1, -1, 0, 0, 0, 0, 0, 0, none, none).Select(c => c.ChallanSerialNo));

            Assert.Equal(2, challans.GetAllChallansCount(branch, form, quarter, 8, 0));
            Assert.Equal(0, challans.GetAllChallansCount(branch, form, quarter, 8, 1));
            Assert.Equal(new[] { "1", "2", "3" }, challans.GetChallanSlNos(branch, form, quarter));
            Assert.Single(challans.GetChallanSlNos(branch, form, quarter, 3, "3", 10));
            Assert.Equal(1550, challans.GetChallanTotal(branch, form, quarter));
            Assert.Equal(2, challans.GetChallans(0, 10, branch, form, quarter, 0, 6).Count);
            Assert.Equal(2, challans.GetChallansCount(branch, form, quarter, 0, 6));
            Assert.True(challans.IsChallanExists(branch, (short)form, (short)quarter, 3, false));
            Assert.False(challans.IsChallanExists(branch, (short)form, (short)quarter, 4, false));
        }

        // ChallanDeductionLinkFacade J2: auto-link -------------------------------------------------------

        [Fact]
        public void Auto_link_fills_each_challan_first_fit_and_reports_what_is_missing()
        {
            int branch = SaveBranch();
            var links = new ChallanDeductionLinkFacade();
            int form = (int)FormType.Form26, quarter = (int)Quarter.Quarter1;
            Assert.Equal(2, links.AutoLink(branch, form, quarter, false, false, true, true));

            int id = new ChallanFacade().SaveChallan(NewChallan(branch, 1000, new DateTime(2024, 6, 7)));
            Assert.Equal(1, links.AutoLink(branch, form, quarter, false, false, true, true));

            int deductee = SaveDeductee(branch);
            int big = SaveDeduction(branch, deductee, 600, new DateTime(2024, 5, 2));
            int small = SaveDeduction(branch, deductee, 300, new DateTime(2024, 5, 3));
            int left = SaveDeduction(branch, deductee, 200, new DateTime(2024, 5, 4));
            Assert.Equal(0, links.AutoLink(branch, form, quarter, false, false, true, true));
            Assert.Equal(new[] { big, small }, links.GetDeds(0, 10, branch, form, id, "").Select(d => d.DeductionID).OrderBy(x => x));

            // Without retainLink the quarter's links are dropped first and only the deductions
            // that were unlinked when the lists were read are linked again.
            Assert.Equal(0, links.AutoLink(branch, form, quarter, false, false, false, true));
            Assert.Equal(new[] { left }, links.GetDeds(0, 10, branch, form, id, "").Select(d => d.DeductionID));
        }
    }
}
