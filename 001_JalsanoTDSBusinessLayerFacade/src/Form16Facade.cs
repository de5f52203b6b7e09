/*
 * Exposes Form 16 certificate work for a branch. It covers paged employee and deduction lists with
 * matching counts, deductee pick lists and auto-complete, and generating, clearing and editing
 * certificate numbers. It also covers TIN data extracts and a separate family of SB methods. Every
 * method forwards its arguments unchanged to one DAO and returns that DAO's result, so paging,
 * filtering and numbering are all done in the data layer. Paged lists come in list/count pairs so
 * a grid can fetch one page and the total with separate calls.
 */
using System.Collections.Generic;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.BusinessObjects;
using System.ComponentModel;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System.Data;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class Form16Facade
    {
        /// <summary>
        /// Read from DataAccess when the facade is constructed; every method in the class uses this
        /// field.
        /// </summary>
        private Form16DAO _form16DAO = DataAccess.Form16DAO;

        /// <summary>
        /// checkedIDs is a single string passed through without parsing or validation, so its
        /// format is whatever the DAO expects.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetForm16Details(int branchID, string checkedIDs, bool isRevisedForm16, int finYear)
        {
            return _form16DAO.GetForm16Details(branchID, checkedIDs, isRevisedForm16, finYear);
        }

        /// <summary>
        /// Paired with GetEmployeesCount: a grid asks this method for one page starting at startRow
        /// and asks the count method for the total. Both methods receive the branchID and
        /// includeSalaryDetail filters.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Employee> GetEmployees(int startRow, int pageSize, int branchID, bool includeSalaryDetail, bool IsSB)
        {
            return _form16DAO.GetEmployees(startRow, pageSize, branchID, includeSalaryDetail,IsSB);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetEmployeesCount(int branchID, bool includeSalaryDetail)
        {
            return _form16DAO.GetEmployeesCount(branchID, includeSalaryDetail);
        }

        /// <summary>
        /// GetForm16DeductionDetailsCount takes the same five filter arguments in the same order,
        /// without pageIndex and pageSize, so it can supply the total for this paged list.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Deduction> GetForm16DeductionDetails(int pageIndex, int pageSize, int branchID, int formID, int deducteeSlNo, string printCertificateNo, bool IsAuditTrial)
        {
            return _form16DAO.GetForm16DeductionDetails(pageIndex, pageSize, branchID, formID, deducteeSlNo, printCertificateNo, IsAuditTrial);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetForm16DeductionDetailsCount(int branchID, int formID, int deducteeSlNo, string printCertificateNo, bool IsAuditTrial)
        {
            return _form16DAO.GetForm16DeductionDetailsCount(branchID, formID, deducteeSlNo, printCertificateNo, IsAuditTrial);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public Dictionary<int, string> GetForm16Deductees(int branchID, int formID, bool IsAuditTrial)
        {
            return _form16DAO.GetForm16Deductees(branchID, formID, IsAuditTrial);
        }

        /// <summary>
        /// The deducteeSlNos string and the four flags are forwarded unchanged with no defaults
        /// applied here, so every caller decides them; the int returned is the DAO's.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int GenerateForm16CertificateNos(int branchID, int formID, string deducteeSlNos, bool includeCertGiven, bool orderByDeducteeID, bool inlcudeNonDedReason, bool IsAuditTrial)
        {
            return _form16DAO.GenerateForm16CertificateNos(branchID, formID, deducteeSlNos, includeCertGiven, orderByDeducteeID, inlcudeNonDedReason, IsAuditTrial);
        }

        /// <summary>
        /// Clears numbers for a single deductee serial number. ClearForm16CertificateNosSB takes a
        /// string of serial numbers instead.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public bool ClearForm16CertificateNos(int branchID, int formID, int deducteeSlNo)
        {
            return _form16DAO.ClearForm16CertificateNos(branchID, formID, deducteeSlNo);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<string> GetDeductees(int branchID, int formID, int sectionID, string prefixText, int recordCount, bool IsAuditTrial)
        {
            return _form16DAO.GetDeductees(branchID, formID, sectionID, prefixText, recordCount, IsAuditTrial);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public Form16 GetForm16CertificateNoDetail(int branchID, int deductionID, bool HasDeduction)
        {
            return _form16DAO.GetForm16CertificateNoDetail(branchID, deductionID, HasDeduction);
        }


        [DataObjectMethod(DataObjectMethodType.Insert)]
        public bool SaveForm16CertificateNoDetail(Form16 form16CertificateNoDetail, bool HasDeduction)
        {
            return _form16DAO.SaveForm16CertificateNoDetail(form16CertificateNoDetail, HasDeduction);
        }


        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Form16> GetForm16PrintCertificateNos(int branchID, int formID, int deducteeSlNo)
        {
            return _form16DAO.GetForm16PrintCertificateNos(branchID, formID, deducteeSlNo);
        }

        /// <summary>
        /// Neither this method nor the TIN methods below carry a DataObjectMethod attribute, so
        /// designers do not list them as data-source operations. startRow and pageIndex are
        /// forwarded positionally as given.
        /// </summary>
        public DataTable GetForm16TinDetails(int startRow, int pageIndex, int branchID, bool isPensioner)
        {
            return _form16DAO.GetForm16TinDetails(startRow, pageIndex, branchID, isPensioner); 
        }

        public DataTable GetForm16TinDeduction(int branchID, int certCount)
        {
            return _form16DAO.GetForm16TinDeduction(branchID, certCount);
        }

        public int DeleteForm16TinDetails(int branchID)
        {
            return _form16DAO.DeleteForm16TinDetails(branchID);
        }
         
        /// <summary>
        /// certCounts here, and deducteeIDs in GetForm16TinSalaryDetails, are single strings handed
        /// to the DAO unparsed.
        /// </summary>
        public DataTable GetForm16TinL2Data(int branchID, string certCounts)
        {
            return _form16DAO.GetForm16TinL2Data(branchID, certCounts);
        }

        public DataTable GetForm16TinL4Data(int branchID, string certCounts)
        {
            return _form16DAO.GetForm16TinL4Data(branchID, certCounts);
        }

        public DataTable GetForm16TinSalaryDetails(int branchID, string deducteeIDs)
        {
            return _form16DAO.GetForm16TinSalaryDetails(branchID, deducteeIDs);
        }

        public int GetTinDeducteesCount(int branchID)
        {
            return _form16DAO.GetTinDeducteesCount(branchID);
        }

        public DataTable GetForm16TinDetailsInExcel(int branchID, int finYear, bool isPensioner)
        {
            return _form16DAO.GetForm16TinDetailsInExcel(branchID, finYear, isPensioner);
        }

        /// <summary>
        /// The SB methods form their own set. They give a list and count filtered by deductee
        /// serial number and certificate number, a deductee pick list, generation and clearing
        /// driven by a serial-number string, and two auto-complete sources.
        /// </summary>
        public List<Deduction> GetForm16DetailsforSB(int startPage, int pageSize, int branchID, int deducteeSrno, string certNo)
        {
            return _form16DAO.GetForm16DetailsforSB(startPage, pageSize, branchID, deducteeSrno, certNo);
        }

        public int GetForm16DetailsCountforSB(int branchID, int deducteeSrno, string certNo)
        {
            return _form16DAO.GetForm16DetailsCountforSB(branchID, deducteeSrno, certNo);
        }

        public List<Deduction> GetForm16DetailOnCOMID(int comID)
        {
            return _form16DAO.GetForm16DetailOnCOMID(comID);
        }

        public Dictionary<int, string> GetForm16DeducteesforSB(int branchID)
        {
            return _form16DAO.GetForm16DeducteesforSB(branchID);
        }

        public bool GenerateForm16forSB(int branchID, string dedSrNos)
        {
            return _form16DAO.GenerateForm16forSB(branchID, dedSrNos);
        }

        public bool ClearForm16CertificateNosSB(int branchID, string dedSrnos)
        {
            return _form16DAO.ClearForm16CertificateNosSB(branchID, dedSrnos);
        }

        public List<string> GetForm16AutoCompleteDeducteeForSB(int branchID, string prefixText, int count)
        {
            return _form16DAO.GetForm16AutoCompleteDeducteeForSB(branchID, prefixText, count);
        }

        public List<string> GetCertAutoCompleteforSB(int branchID, string prefixText, int count)
        {
            return _form16DAO.GetCertAutoCompleteforSB(branchID, prefixText, count);
        }


        /// <summary>
        /// GetForm16ReportDeducteesCount takes the same branchID and supplies the total for paging
        /// this list.
        /// </summary>
        public List<Employee> GetForm16ReportDeductees(int startPage, int pageSize, int branchID)
        {
            return _form16DAO.GetForm16ReportDeductees(startPage, pageSize, branchID);
        }

        public int GetForm16ReportDeducteesCount(int branchID)
        {
            return _form16DAO.GetForm16ReportDeducteesCount(branchID);
        }
    }
}
