/*
 * Passes TDS rate maintenance by BGL code, branch input listings, section-name lookups,
 * related-deduction queries and reports through to a TDSRateDAO, returning each result unchanged.
 * The DAO is taken from DataAccess at construction. Paged listings come with count methods, so a
 * grid can request one page and the total separately. The facade holds no state beyond the DAO
 * reference and does no validation.
 */
using System;
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;
using System.Data;
using Jalsano.TDS.DataLayer.DataObjects;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class TDSRateFacade
    {
        private Jalsano.TDS.DataLayer.DataObjects.GenericDAO.TDSRateDAO _tdsRateDAO = Jalsano.TDS.DataLayer.DataObjects.DataAccess.TDSRateDAO;

        /// <summary>
        /// GetTDSRateCount takes no arguments, so nothing limits its total to match the page asked
        /// for here.
        /// </summary>
        public DataTable GetTDSRate(int pageIndex, int pageSize)
        {
            return _tdsRateDAO.GetTDSRate(pageIndex, pageSize);
        }

        public TDSRate GetTDSRateDetail(int BGLCode)
        {
            return _tdsRateDAO.GetTDSRateDetail(BGLCode);
        }

        public int SaveTDSRateDetail(TDSRate rateDetail)
        {
            return _tdsRateDAO.SaveTDSRateDetail(rateDetail);
        }

        public int DeleteBGLCode(int BGLCodeID)
        {
            return _tdsRateDAO.DeleteBGLCode(BGLCodeID);
        }

        public int GetTDSRateCount()
        {
            return _tdsRateDAO.GetTDSRateCount();
        }
        
        /// <summary>
        /// The ten filters after the paging pair match GetBranchInputDetailsCount one for one and
        /// in order. Pass the same values to both so the total matches the page.
        /// </summary>
        public List<TDSRate> GetBranchInputDetailsPaged(int pageIndex, int pageSize, int branchID, int formID, string branchName, string branchCode, string name, string pan, double amtFrom, double amtTo, string bglCode, DateTime creationDate)
        {
            return _tdsRateDAO.GetBranchInputDetailsPaged(pageIndex, pageSize, branchID, formID, branchName, branchCode, name, pan, amtFrom, amtTo, bglCode, creationDate);
        }
        public int GetBranchInputDetailsCount(int branchID, int formID, string branchName, string branchCode, string name, string pan, double amtFrom, double amtTo, string bglCode, DateTime creationDate)
        {
            return _tdsRateDAO.GetBranchInputDetailsCount(branchID, formID, branchName, branchCode, name, pan, amtFrom, amtTo, bglCode, creationDate);
        }
        public TDSRate GetBranchInputDetail(int id)
        {
            return _tdsRateDAO.GetBranchInputDetail(id);
        }

        public DataSet GetSelectPaymentDetail(int reportPaymentID, int finYear, int quarter)
        {
            return _tdsRateDAO.GetSelectPaymentDetail(reportPaymentID, finYear, quarter);
        }

        public List<TDSRate> GetBGLCode(int id) 
        {
            return _tdsRateDAO.GetBGLCode(id);
        }

        /// <summary>
        /// There are two overloads, one with no arguments and one narrowed by formID; the number of
        /// arguments picks which runs.
        /// </summary>
        public List<TDSRate> GetBGLCodeCBI()
        {
            return _tdsRateDAO.GetBGLCodeCBI();
        }

        public List<TDSRate> GetBGLCodeCBI(int formID)
        {
            return _tdsRateDAO.GetBGLCodeCBI(formID);
        }

        /// <summary>
        /// GetSectionName and GetSectionNameCBI take the same BGLCodeID but return different types,
        /// TDSRate and TaxSections.
        /// </summary>
        public TDSRate GetSectionName(int BGLCodeID)
        {
            return _tdsRateDAO.GetSectionName(BGLCodeID);
        }

        public List<TDSRate> GetTaxSectionUsed()
        {
            return _tdsRateDAO.GetTaxSectionUsed();
        }

        public TaxSections GetSectionNameCBI(int BGLCodeID)
        {
            return _tdsRateDAO.GetSectionNameCBI(BGLCodeID);
        }

        /// <summary>
        /// Gets list of related deductions made against particular deductee
        /// </summary>
        /// <param name="branchID">branch id</param>
        /// <param name="deducteeID">deductee id</param>
        /// <param name="sectionID">section id</param>
        /// <param name="reportPaymentID">report payment id</param>
        /// <returns></returns>
        public DataTable GetRelatedDeductions(int branchID, int formID, int deducteeID, int sectionID, int reportPaymentID)
        {
            // formID, which the summary above leaves out, is passed second.
            // GetRelatedDeductionsCount takes the same five arguments in the same order.
            return _tdsRateDAO.GetRelatedDeductions(branchID, formID, deducteeID, sectionID, reportPaymentID);
        }

        public int GetRelatedDeductionsCount(int branchID, int formID, int deducteeID, int sectionID, int reportPaymentID)
        {
            return _tdsRateDAO.GetRelatedDeductionsCount(branchID, formID, deducteeID, sectionID, reportPaymentID);
        }


        /// <summary>
        /// Gets list of deduction details of particular deduction
        /// </summary>
        /// <param name="branchID">branch id</param>
        /// <param name="id">deduction id or acknowledgement no</param>
        /// <param name="IsDeductionID">true if id represents deductionid; false if id represents acnowledgement no</param>
        /// <returns></returns>
        public List<Deduction> GetDeductionDetailForReport(int branchID, int formID, int quarter, string id, bool IsDeductionID)
        {
            // quarter and formID narrow the lookup alongside branchID. Nothing here checks that id
            // is the kind of value IsDeductionID says it is.
            return _tdsRateDAO.GetDeductionDetailForReport(branchID, formID, quarter, id, IsDeductionID);
        }

        public DataTable GetBGLCodeRegister(int branchID, DateTime fromDate, DateTime toDate)
        {
            return _tdsRateDAO.GetBGLCodeRegister(branchID, fromDate, toDate);
        }

        /// <summary>
        /// Returns the DAO's int result for the given quarter; no branch or year is passed to
        /// narrow it.
        /// </summary>
        public int UpdateTaxRateAsPerTaxPaid(int quarter)
        {
            return _tdsRateDAO.UpdateTaxRateAsPerTaxPaid(quarter);
        }

    }
}
