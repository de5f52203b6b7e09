/*
 * Exposes Form 16A certificate work by forwarding each call, with its arguments unchanged, to a
 * single Form16ADAO. This covers paged deduction and certificate-number listings, generating and
 * clearing certificate numbers, autocomplete lists, report tables, contact lookups and file
 * download status. The only state kept is that DAO reference, and results, including bool flags
 * and int values, come back exactly as the DAO returns them. The paged selects pair with count
 * methods that take the same filters without startRow and pageSize, which a paging data source
 * calls to size its pager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class Form16AFacade
    {
        /// <summary>
        /// Obtained from DataAccess when the facade is constructed; every method below delegates to
        /// it.
        /// </summary>
        private Form16ADAO _form16ADAO = DataAccess.Form16ADAO;
        /// <summary>
        /// Pair with GetForm16ADeductionsCount, passing the same branch, form, section, deductee,
        /// certificate and IsAuditTrial values, so the total matches the rows being paged.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Deduction> GetForm16ADeductionDetails(int startRow, int pageSize, int branchID, int formID, int sectionID, int deducteeSlNo, string printCertificateNo,bool IsAuditTrial)
        {
            return _form16ADAO.GetForm16ADeductionDetails(startRow, pageSize, branchID, formID, sectionID, deducteeSlNo, printCertificateNo, IsAuditTrial);
        }
        
        /// <summary>
        /// Paged counterpart of GetForm16ACertificateNoDetailsCount, which takes the same branch,
        /// form and section filters.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Form16A> GetForm16ACertificateNoDetails(int startRow, int pageSize, int branchID, int formID, int sectionID)
        {
            return _form16ADAO.GetForm16ACertificateNoDetails(startRow, pageSize, branchID, formID, sectionID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public Form16A GetForm16ADetail(int branchID, int deductionID)
        {
            return _form16ADAO.GetForm16ADetail(branchID, deductionID);
        }

        /// <summary>
        /// Takes the sections as one string, sectionIDs, while ClearCertificateNos takes a single
        /// sectionID. The flags for basis, certificates already given, ordering, non-deduction
        /// reasons and audit trail are handed on unchanged, and the bool is the DAO's result.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public bool GenerateCertificateNos(int branchID, int formID,int deducteeID, string sectionIDs, 
                                           int certificateNoBasis, bool includeCertGiven, 
                                           bool orderByDeducteeID, bool inlcudeNonDedReason,bool IsAuditTrail)
        {
            return _form16ADAO.GenerateCertificateNos(branchID, formID, deducteeID, sectionIDs, certificateNoBasis, 
                                                      includeCertGiven, orderByDeducteeID, inlcudeNonDedReason, IsAuditTrail);
        }

        /// <summary>
        /// Registered as the data source Delete method; its scope is one branch, form, section and
        /// deductee slot number.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public bool ClearCertificateNos(int branchID, int formID, int sectionID, int deducteeSlNo)
        {
            return _form16ADAO.ClearCertificateNos(branchID, formID, sectionID, deducteeSlNo);
        }

        /// <summary>
        /// Saves the detail together with a print certificate number passed separately; the int
        /// result is whatever the DAO returns.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveForm16ADetail(Form16A form16ADetail,string printCertNo)
        {
            return _form16ADAO.SaveForm16ADetail(form16ADetail,printCertNo);
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public int UpdatePrintCertificateNos(string printCertificateNo,int deductionID,bool isCertGiven)
        {
            return _form16ADAO.UpdatePrintCertificateNos(printCertificateNo,deductionID,isCertGiven);
        }

        /// <summary>
        /// Both dates are forwarded with typeValue and inputValue; what those two values select is
        /// decided by the DAO.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<string> GetBankChallanNos(int branchID, int formID, int typeValue, int inputValue, DateTime fromDate, DateTime toDate)
        {
            return _form16ADAO.GetBankChallanNos(branchID, formID, typeValue, inputValue,fromDate, toDate);
        }


        /// <summary>
        /// prefixText and recordCount go to the DAO as given; this method does not trim, check or
        /// cap them.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<string> GetPrintCertificateNosForAutoComplete(int branchID, int formID, int typeValue, int inputValue, string prefixText,int recordCount)
        {
            return _form16ADAO.GetPrintCertificateNosForAutoComplete(branchID, formID, typeValue, inputValue, prefixText,recordCount);
        }


        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<string> GetDeducteesForAutoComplete(int branchID, int formID, int typeValue, int inputValue, string prefixText, int recordCount)
        {
            return _form16ADAO.GetDeducteesForAutoComplete(branchID, formID, typeValue, inputValue, prefixText, recordCount);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetMonths(int branchID, int formID)
        {
            return _form16ADAO.GetMonths(branchID, formID);
        }
        
        /// <summary>
        /// Unlike GetDeducteesForAutoComplete, this filters by a section instead of typeValue and
        /// inputValue.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<string> GetDeductees(int branchID, int formID, int section, string prefixText, int recordCount)
        {
            return _form16ADAO.GetDeductees(branchID, formID, section, prefixText, recordCount);
        }
        
        /// <summary>
        /// Returns the report rows as an untyped DataTable, with every filter forwarded as given.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetForm16ADetailsForReports(int branchID, int formID, int quarter, int sectionID, string bankChallanNo, int deducteeID,
                                                    string tdsCertNo, DateTime fromDate, DateTime toDate)
        {
            return _form16ADAO.GetForm16ADetailsForReports(branchID, formID, quarter, sectionID, bankChallanNo, deducteeID, 
                                                            tdsCertNo, fromDate, toDate);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetForm16ADeductionsCount(int branchID, int formID, int sectionID, int deducteeSlNo, string printCertificateNo, bool IsAuditTrial)
        {
            return _form16ADAO.GetForm16ADeductionsCount(branchID, formID, sectionID, deducteeSlNo, printCertificateNo, IsAuditTrial);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetForm16ACertificateNoDetailsCount(int branchID, int formID, int sectionID)
        {
            return _form16ADAO.GetForm16ACertificateNoDetailsCount(branchID, formID, sectionID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public string GetTanRegistration(int branchID, int quarter)
        {
            return _form16ADAO.GetTanRegistration(branchID, quarter);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public Dictionary<string, int> GetDeductorBranchIDForForm16A()
        {
            return _form16ADAO.GetDeductorBranchIDForForm16A();
        }

        /// <summary>
        /// The email and phone lookups take the same branchID and isSB pair and return
        /// string-to-string dictionaries from the DAO.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public Dictionary<string, string> GetEmailForForm16A(int branchID, bool isSB)
        {
            return _form16ADAO.GetEmailForForm16A(branchID, isSB);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public Dictionary<string, string> GetPhoneNoForForm16A(int branchID, bool isSB)
        {
            return _form16ADAO.GetPhoneNoForForm16A(branchID, isSB);
        }
        
        /// <summary>
        /// Forwards fdID together with the branch, form, quarter, active flag, path and financial
        /// year; GetFileDownloadStatus reads with the same branch, form, quarter and year plus a
        /// fileType.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public int UpdateFileDownloadStatus(int fdID, int branchID, int formid, int quarter,int isreqactive, string filePath, int financialYear)
        {
            return _form16ADAO.UpdateFileDownloadStatus(fdID,branchID, formid, quarter, isreqactive, filePath, financialYear);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetFileDownloadStatus(int branchID, int formid, int quarter, int financialYear, int fileType)
        {
            return _form16ADAO.GetFileDownloadStatus(branchID, formid, quarter, financialYear, fileType);
        }

    }
}
