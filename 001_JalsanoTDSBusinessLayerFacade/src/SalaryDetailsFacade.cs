/*
 * Forwards salary operations to one SalaryDetailsDAO read from DataAccess when the facade is
 * created, returning each DAO result unchanged. Besides the salary record itself, it covers its
 * Chapter VIA, section 10 and section 16 lists, 80C entries, section 89 relief and rate slabs. The
 * child-list saves and reads take the parent's salaryDetailsID as a separate argument. The 80C
 * methods are keyed by deducteeID and their own detail id instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System.Data;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// Unlike DeducteeFacade, the class has no DataObject attribute, although its methods carry
    /// DataObjectMethod.
    /// </summary>
    public class SalaryDetailsFacade
    {
        private SalaryDetailsDAO _salaryDetailsDAO = DataAccess.SalaryDetailsDAO;

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveSalaryDetail(SalaryDetails salaryDetails)
        {
            return _salaryDetailsDAO.SaveSalaryDetail(salaryDetails);
        }
        
        [DataObjectMethod(DataObjectMethodType.Select)]
        public SalaryDetails GetSalaryDetail(int deducteeId, int branchID)
        {
            // Needs branchID as well as deducteeId to find the record.
            return _salaryDetailsDAO.GetSalaryDetail(deducteeId, branchID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetSalaryDetails(int startRow, int pageSize, int branchID)
        {
            // Returns a DataTable page, not SalaryDetails objects. GetSalaryDetailsCount with the
            // same branchID gives the total.
            return _salaryDetailsDAO.GetSalaryDetails(startRow, pageSize, branchID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetSalaryDetailsCount(int branchID)
        {
            return _salaryDetailsDAO.GetSalaryDetailsCount(branchID);
        }

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveChapterVIADetails(List<ChapterVIADetails> chapterVIADetails, int salaryDetailsID)
        {
            // The whole list is sent in one call tied to salaryDetailsID. SaveSection16Details and
            // SaveSection10Details follow the same pattern.
            return _salaryDetailsDAO.SaveChapterVIADetails(chapterVIADetails, salaryDetailsID);
        }
        
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveSection16Details(List<Section16Details> section16Details, int salaryDetailsID)
        {
            return _salaryDetailsDAO.SaveSection16Details(section16Details, salaryDetailsID);
        }

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveSection10Details(List<Section10Details> section10Details, int salaryDetailsID)
        {
            return _salaryDetailsDAO.SaveSection10Details(section10Details, salaryDetailsID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Section16Details> GetSection16Details(int salaryDetailsID)
        {
            return _salaryDetailsDAO.GetSection16Details(salaryDetailsID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public Deduction GetTDSDetails(int deducteeID, int formID, bool IsSB)
        {
            // Returns a Deduction rather than salary data. formID and IsSB are forwarded as given.
            return _salaryDetailsDAO.GetTDSDetails(deducteeID, formID, IsSB);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<ChapterVIADetails> GetChapterVIADetails(int salaryDetailsID)
        {
            return _salaryDetailsDAO.GetChapterVIADetails(salaryDetailsID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<SalarySections> GetSalarySections()
        {
            return _salaryDetailsDAO.GetSalarySections();
        }

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public bool SaveAllEmployeeSalaries(int branchID, bool excludeInvalidPAN)
        {
            // Acts on a whole branch rather than one deductee. GetSalaryDetailsCountforEreturn
            // takes the same two arguments.
            return _salaryDetailsDAO.SaveAllEmployeeSalaries(branchID, excludeInvalidPAN);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetSalaryDetailsCountforEreturn(int branchID, bool excludeInvalidPAN)
        {
            return _salaryDetailsDAO.GetSalaryDetailsCountforEreturn(branchID, excludeInvalidPAN);
        }

        public List<SalaryDetails> GetSalaryDetailID(int branchID)
        {
            return _salaryDetailsDAO.GetSalaryDetailID(branchID);
        }

        public List<CVIA80C> Get80CDetails(int deducteeID, int CVIA80CDetID)
        {
            // CVIA80CDetID is passed along with deducteeID; the DAO decides how the two narrow the
            // list.
            return _salaryDetailsDAO.Get80CDetails(deducteeID, CVIA80CDetID);
        }

        public bool Save80CDetails(CVIA80C CVIA80C, int deducteeID)
        {
            // Keyed by deducteeID, not by salaryDetailsID like the other child saves.
            return _salaryDetailsDAO.Save80CDetails(CVIA80C, deducteeID);
        }

        public bool Delete80CDetail(int CVIA80CDetID)
        {
            return _salaryDetailsDAO.Delete80CDetail(CVIA80CDetID);
        }

        public List<Section10Details> GetSection10Names()
        {
            // Takes no arguments, unlike GetSection10Details below, which reads the rows for one
            // salaryDetailsID.
            return _salaryDetailsDAO.GetSection10Names();
        }

        public List<Section10Details> GetSection10Details(int salaryDetailsID)
        {
            return _salaryDetailsDAO.GetSection10Details(salaryDetailsID);
        }

        public List<ReliefUS89FinancialYears> GetReliefUS89FinancialYears()
        {
            // Takes no arguments; the list comes entirely from the DAO.
            return _salaryDetailsDAO.GetReliefUS89FinancialYears();
        }

        public List<ReliefUS89Details> GetReliefUS89Details(int salaryDetailsID)
        {
            return _salaryDetailsDAO.GetReliefUS89Details(salaryDetailsID);
        }

        public List<RateSlab> GetRateSlabDetails(int finYear, int catID)
        {
            // Rates are looked up by financial year and catID together.
            return _salaryDetailsDAO.GetRateSlabDetails(finYear, catID);
        }
    }
}
