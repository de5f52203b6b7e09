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
    }
}
