/*
 * Supplies the data for PDF certificate signing by forwarding each request to one PDFSigningDAO
 * and returning its typed lists unchanged. Form 16A deduction queries filter by branch, form,
 * quarter, date range, section, challan number, deductee and certificate number. Form 16 queries
 * work by branch and financial year. The bulk methods take comIDs as a single string and pass it
 * to the DAO as is.
 */
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using System;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class PDFSigningFacade
    {
        /// <summary>
        /// Set from DataAccess.PDFSigningDAO at construction. Every method delegates through it.
        /// </summary>
        PDFSigningDAO _pdfSigningDAO = DataAccess.PDFSigningDAO;

        public List<PDFDeductor> GetPdfDeductors(int BranchID)
        {
            return _pdfSigningDAO.GetPdfDeductors(BranchID);
        }

        /// <summary>
        /// fromDate and toDate bound the query together with the other filters. All nine values
        /// reach the DAO unchanged.
        /// </summary>
        public List<PDFDeduction> GetForm16APdfDeduction(int branchID, int formID, int quarter, DateTime fromDate, DateTime toDate,int sectionID,string bankChallanNo, int deducteeID,string tdsCertNo)
        {
            return _pdfSigningDAO.GetForm16APdfDeduction(branchID, formID, quarter, fromDate, toDate, sectionID, bankChallanNo, deducteeID, tdsCertNo);
        }

        public List<Acknowledgement> GetPdfAcknowlegementDetails(int branchID, short formID)
        {
            return _pdfSigningDAO.GetPdfAcknowlegementDetails(branchID, formID);
        }

        /// <summary>
        /// DeducteeID is a string here, unlike the int deducteeID of GetForm16APdfDeduction.
        /// </summary>
        public List<PDFDeduction> GetForm16PdfDeduction(int branchID, int financialYear,string DeducteeID)
        {
            return _pdfSigningDAO.GetForm16PdfDeduction(branchID, financialYear, DeducteeID);
        }

        public List<SalaryDetails> GetForm16PdfSalaryDetail(int branchID)
        {
            return _pdfSigningDAO.GetForm16PdfSalaryDetail(branchID);
        }

        public List<Employee> GetAllPDFEmployeeDetails(int branchID, string comIDs)
        {
            return _pdfSigningDAO.GetAllPDFEmployeeDetails(branchID, comIDs);
        }

        /// <summary>
        /// comIDs is passed as one string, so any splitting into IDs happens in the DAO.
        /// </summary>
        public List<Deduction> GetAllPDFDeductions(string comIDs)
        {
            return _pdfSigningDAO.GetAllPDFDeductions(comIDs);
        }

        public List<Challan> GetAllPDFChallans(string comIDs)
        {
            return _pdfSigningDAO.GetAllPDFChallans(comIDs);
        }

        public List<Allowance> GetPDFSalaryHeads(string comIDs)
        {
            return _pdfSigningDAO.GetPDFSalaryHeads(comIDs);
        }

        public List<SalaryDetails> GetAllPDFSalaryDetails(int branchID, string comIDs)
        {
            return _pdfSigningDAO.GetAllPDFSalaryDetails(branchID, comIDs);
        }

        /// <summary>
        /// The argument order is comIDs then branchID, the reverse of GetAllPDFSalaryDetails and
        /// Get80CPDFDetails. Keep this order when calling by position.
        /// </summary>
        public List<Allowance> GetPDFIncludeUS10Heads(string comIDs, int branchID)
        {
            return _pdfSigningDAO.GetPDFIncludeUS10Heads(comIDs, branchID);
        }

        public List<CVIA80C> Get80CPDFDetails(int branchID, string comIDs)
        {
            return _pdfSigningDAO.Get80CPDFDetails(branchID, comIDs);
        }

        public List<TaxablePerquisite> GetPDFTaxablePerquisites(string comIDs)
        {
            return _pdfSigningDAO.GetPDFTaxablePerquisites(comIDs);
        }

        /// <summary>
        /// Takes no arguments, unlike GetPDFTaxablePerquisites, which is filtered by comIDs.
        /// </summary>
        public List<TaxablePerquisite> GetPDFTaxablePerquisitesData()
        {
            return _pdfSigningDAO.GetPDFTaxablePerquisitesData();
        }
    }
}
