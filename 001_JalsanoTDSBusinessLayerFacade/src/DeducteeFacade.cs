/*
 * Exposes deductee operations for employees, non-employees, certificate numbers and grievances as
 * a flat set of public methods. Each method forwards its arguments to one of two data-access
 * objects and returns that object's result unchanged. The facade adds no checks, caching or
 * transactions of its own. Both objects are read from DataAccess in field initializers, so each
 * facade instance keeps the pair it got at construction. The DataObject and DataObjectMethod
 * attributes let design-time data source tools list the class and sort its methods into select,
 * insert, update and delete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ComponentModel;

using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;


namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// The class declares no constructor, so it has the implicit public parameterless one that
    /// design-time data source tools need to create it.
    /// </summary>
    [DataObject(true)]
    public class DeducteeFacade
    {
        /// <summary>
        /// Set in the field initializer for each facade instance. Besides the employee region, the
        /// grievance methods and three reference lookups in the non-employee region also go through
        /// this field.
        /// </summary>
        private EmployeeDAO _employeeDAO = DataAccess.EmployeeDAO;
        /// <summary>
        /// Serves the non-employee, certificate-number, GSTIN and CB reference methods.
        /// </summary>
        private NonEmployeeDAO _nonEmployeeDAO = DataAccess.NonEmployeeDAO;

        #region Employee
        /// <summary>
        /// branchIDs is optional and defaults to null, so callers passing only branchID send null
        /// for it. How branchID and branchIDs are combined is decided by the DAO.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Employee> GetEmployeesDetail(int branchID, string branchIDs = null)
        {
            return _employeeDAO.GetEmployeesDetail(branchID, branchIDs);
        }

        /// <summary>
        /// Filters by name, PAN, pensioner flag and reference number, with startRow and pageSize
        /// selecting the page. The GetEmployeesCount overload with the same filters gives the total
        /// for a pager.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Employee> GetEmployees(int startRow, int pageSize, int branchID, string name, string PAN, bool IsPensioner, string referenceNo)
        {
            return _employeeDAO.GetEmployees(startRow, pageSize, branchID, name, PAN, IsPensioner, referenceNo);
        }

        /// <summary>
        /// Takes the same filters as the paged GetEmployees overload above, minus startRow and
        /// pageSize, so a data source can fetch the total row count separately from a page.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetEmployeesCount(int branchID, string name, string PAN, bool IsPensioner, string referenceNo)
        {
            return _employeeDAO.GetEmployeesCount(branchID, name, PAN, IsPensioner, referenceNo);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public Employee GetEmployeeDetail(int deducteeID)
        {
            // Returns a single Employee for one deducteeID, as opposed to the list returned by
            // GetEmployeesDetail.
            return _employeeDAO.GetEmployeeDetail(deducteeID);
        }

        /// <summary>
        /// The second argument to the DAO is always true from this entry point, whatever the caller
        /// passes; only isMelriNix is passed through from the caller.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveEmployeeDetail(Employee employee, bool isMelriNix)
        {
            return _employeeDAO.SaveEmployeeDetail(employee, true, isMelriNix);
        }

        /// <summary>
        /// The Audit object travels with the delete to the DAO. The int result is whatever the DAO
        /// reports.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public int DeleteEmployeeDetail(int deducteeID, Audit audit)
        {
            return _employeeDAO.DeleteEmployeeDetail(deducteeID, audit);
        }

        /// <summary>
        /// Returns an int and takes no branch, unlike GetMaxPanReference in the non-employee
        /// region, which returns a string.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetEmployeeMaxPanReference()
        {
            return _employeeDAO.GetEmployeeMaxPanReference();
        }

        /// <summary>
        /// recordCount is forwarded as given. The prefix match and result limit are applied by the
        /// DAO.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<String> GetAutoCompleteEmployees(int branchID, string prefixText, int recordCount)
        {
            return _employeeDAO.GetAutoCompleteEmployees(branchID, prefixText, recordCount);
        }

        /// <summary>
        /// This second paged overload is told apart from the filtered one only by its parameter
        /// list. It takes lockedQuarters and IsQuarterLocked instead of name, PAN and pension
        /// filters, and its first argument is named pageIndex rather than startRow.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Employee> GetEmployees(int pageIndex, int pageSize, int branchID, string lockedQuarters, bool IsQuarterLocked)
        {
            return _employeeDAO.GetEmployees(pageIndex, pageSize, branchID, lockedQuarters, IsQuarterLocked);
        }

        /// <summary>
        /// Count partner of the quarter-lock GetEmployees overload. It takes the same branch and
        /// quarter arguments without paging.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetEmployeesCount(int branchID, string lockedQuaters, bool IsQuarterLocked)
        {
            return _employeeDAO.GetEmployeesCount(branchID, lockedQuaters, IsQuarterLocked);
        }

        /// <summary>
        /// Lives on the employee DAO but takes isEmployee, so one call serves both kinds of
        /// deductee. deducteeID is sent along with the PAN and branch.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetDeducteePANCount(int deducteeID, string pan, int branchID, bool isEmployee)
        {
            return _employeeDAO.GetDeducteePANCount(deducteeID, pan, branchID, isEmployee);
        }

        /// <summary>
        /// Carries no DataObjectMethod attribute, so design-time tools will not offer it; code must
        /// call it directly. deducteeeID and panStatus go through positionally.
        /// </summary>
        public bool UpdatePanStatus(int deducteeeID, string panStatus)
        {
            return _employeeDAO.UpdatePanStatus(deducteeeID, panStatus);
        }

        /// <summary>
        /// Takes branch ids as one string rather than an int branchID; the format of that string is
        /// set by the DAO.
        /// </summary>
        public List<Employee> GetDeducteeDetail(string branchIDs, bool IsValid)
        {
            return _employeeDAO.GetDeducteeDetail(branchIDs, IsValid);
        }

        public List<Employee> GetEmployeeSNo(string branchIDs)
        {
            return _employeeDAO.GetEmployeeSNo(branchIDs);
        }

        /// <summary>
        /// Gets the employee ref no for auto complete.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="prefixText">The prefix text.</param>
        /// <param name="recordCount">The record count.</param>
        public List<string> GetEmployeeRefNoForAutoComplete(int branchID, bool IsPensioner, string prefixText, int recordCount, bool IsFromDeduction)
        {
            // IsPensioner and IsFromDeduction are forwarded in their declared positions together
            // with the documented parameters.
            return _employeeDAO.GetEmployeeRefNoForAutoComplete(branchID, IsPensioner, prefixText, recordCount, IsFromDeduction);
        }

        public List<Employee> GetEmployee(int startIndex, int pageSize, string branch, string name, string pan)
        {
            return _employeeDAO.GetEmployee(startIndex, pageSize, branch, name, pan);
        }

        /// <summary>
        /// Returns a DataTable rather than Employee objects. It pairs with GetAllEmployeeCount on
        /// the same reference number for paging.
        /// </summary>
        public DataTable GetAllEmployeePaged(int startIndex, int pageSize, string referenceno)
        {
            return _employeeDAO.GetAllEmployeePaged(startIndex, pageSize, referenceno);
        }

        public int GetAllEmployeeCount(string referenceNo)
        {
            return _employeeDAO.GetAllEmployeeCount(referenceNo);
        }

        public bool EmployeeTransferToPensioner(int deducteeId) 
        {
            // Returns the DAO's bool outcome; nothing in the facade changes.
            return _employeeDAO.EmployeeTransferToPensioner(deducteeId);
        }

        #endregion

        #region Non Employee

        /// <summary>
        /// The single-argument overload returns the DAO's non-employee list for one branch, with no
        /// paging or filters.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<NonEmployee> GetNonEmployees(int branchID)
        {
            return _nonEmployeeDAO.GetNonEmployees(branchID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public NonEmployee GetNonEmployeeDetail(int deducteeID)
        {
            return _nonEmployeeDAO.GetNonEmployeeDetail(deducteeID);
        }

        /// <summary>
        /// Returns the NonEmployee the DAO hands back rather than an id, unlike SaveEmployeeDetail.
        /// isIB, isSB, isZENVIVO and isCB are forwarded in that order.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public NonEmployee SaveNonEmployeeDetail(NonEmployee nonEmployee, bool checkDuplicate, bool isIB, bool isSB, bool isZENVIVO, bool isCB)
        {
            return _nonEmployeeDAO.SaveNonEmployeeDetail(nonEmployee, false, isIB, isSB, isZENVIVO, isCB);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public int DeleteNonEmployeeDetail(int deducteeID, Audit audit)
        {
            // Same shape as DeleteEmployeeDetail: the id plus an Audit, with the DAO's int passed
            // back.
            return _nonEmployeeDAO.DeleteNonEmployeeDetail(deducteeID, audit);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public string GetMaxPanReference(int branchID, bool isEmployee)
        {
            // The non-employee DAO serves both kinds of deductee here, with isEmployee choosing
            // between them; the result is a string.
            return _nonEmployeeDAO.GetMaxPanReference(branchID, isEmployee);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<NonEmployee> GetNonEmployees(int startRow, int pageSize, int branchID, string name, string pan, string referenceNo)
        {
            // Filtered page of non-employees. It is the same as the employee version but has no
            // pensioner flag.
            return _nonEmployeeDAO.GetNonEmployees(startRow, pageSize, branchID, name, pan, referenceNo);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetNonEmployeesCount(int branchID, string name, string pan, string referenceNo)
        {
            // Count partner of the filtered GetNonEmployees overload, taking the same filters
            // without paging.
            return _nonEmployeeDAO.GetNonEmployeesCount(branchID, name, pan, referenceNo);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<string> GetAutoCompleteNonEmployees(int branchID, int isApplicable, string prefixText, int recordCount)
        {
            // isApplicable is an int here, not a bool, and is passed on as given.
            return _nonEmployeeDAO.GetAutoCompleteNonEmployees(branchID, isApplicable, prefixText, recordCount);
        }

        public List<string> GetAutoCompleteNonEmployeesforReportPayement(int branchID, int IsApplicable, string prefixText, int recordCount)
        {
            return _nonEmployeeDAO.GetAutoCompleteNonEmployeesforReportPayement(branchID, IsApplicable, prefixText, recordCount);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<NonEmployee> GetNonEmployees(int pageIndex, int pageSize, int branchID, string lockedQuarters, bool IsQuarterLocked)
        {
            // Quarter-lock page of non-employees, mirroring the employee overload with pageIndex.
            return _nonEmployeeDAO.GetNonEmployees(pageIndex, pageSize, branchID, lockedQuarters, IsQuarterLocked);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetNonEmployeesCount(int branchID, string lockedQuarters, bool IsQuarterLocked)
        {
            return _nonEmployeeDAO.GetNonEmployeesCount(branchID, lockedQuarters, IsQuarterLocked);
        }

        public int GetMaxSerialNo(string branchCode)
        {
            return _nonEmployeeDAO.GetMaxSerialNo(branchCode);
        }

        /// <summary>
        /// Returns a DataTable whose columns are set by the DAO. branchCodes is a single string.
        /// </summary>
        public DataTable GetDeducteeIDBasedonReference(string branchCodes, bool isDeductee)
        {
            return _nonEmployeeDAO.GetDeducteeIDBasedonReference(branchCodes,isDeductee);
        }

        /// <summary>
        /// Sits in the non-employee region but is served by the employee DAO, as are
        /// GetEmployeeMaxPanRef and GetEmployeeSerialNo below.
        /// </summary>
        public DataTable GetEmployeeIDBasedOnReference(string branchCodes, bool isEmployee)
        {
            return _employeeDAO.GetEmployeeIDBasedOnReference(branchCodes, isEmployee);
        }

        public DataTable GetEmployeeMaxPanRef()
        {
            return _employeeDAO.GetEmployeeMaxPanRef();
        }

        public DataTable GetEmployeeSerialNo(string branchcodes)
        {
            return _employeeDAO.GetEmployeeSerialNo(branchcodes);
        }

        public DataTable GetDeducteeIDBasedonReferenceAndBranch(string branchCodes, string referenceNo, bool isDeductee)
        {
            // Like GetDeducteeIDBasedonReference, but adds referenceNo as a further argument.
            return _nonEmployeeDAO.GetDeducteeIDBasedonReferenceAndBranch(branchCodes, referenceNo, isDeductee);
        }

        public List<string> GetBankNamesAutoComplete(string prefixText, int count)
        {
            return _nonEmployeeDAO.GetBankNamesAutoComplete(prefixText, count);
        }

        public List<NonEmployee> GetDeducteeSerialNo(int branchID, bool IsEmployee)
        {
            return _nonEmployeeDAO.GetDeducteeSerialNo(branchID, IsEmployee);
        }

        public List<string> GetDeducteesForPOAutoComplete(int branchID, string prefixText, int count)
        {
            return _nonEmployeeDAO.GetDeducteesForPOAutoComplete(branchID, prefixText, count);
        }
        public List<NonEmployee> GetAllNonemployee(int branchID, int formID)
        {
            // formID is forwarded together with the branch.
            return _nonEmployeeDAO.GetAllNonemployee(branchID, formID);
        }

        public DataTable GetDeducteeIDBasedonReferenceForForm16A(string branchCodes, bool isDeductee)
        {
            return _nonEmployeeDAO.GetDeducteeIDBasedonReferenceForForm16A(branchCodes, isDeductee);
        }
        public DataTable GetDeducteeIDBasedonNamePan(string branchCodes, bool isDeductee)
        {
            return _nonEmployeeDAO.GetDeducteeIDBasedonNamePan(branchCodes, isDeductee);
        }

        public DataTable GetDeducteeIDBasedonNamePanAndbranch(string branchCodes, string referenceNo, bool isDeductee)
        {
            return _nonEmployeeDAO.GetDeducteeIDBasedonNamePanAndbranch(branchCodes, referenceNo, isDeductee);
        }
        #region Certificate No

        /// <summary>
        /// Lists the certificate entries for one deductee. IsCertNumberExists and IsCertInUse are
        /// separate calls that a caller can make before saving or calling DeleteCertDetails; the
        /// delete itself does no such check here.
        /// </summary>
        public List<CertDetails> GetDeducteeCertDetails(int deducteeID)
        {
            return _nonEmployeeDAO.GetDeducteeCertDetails(deducteeID);
        }

        public int DeleteCertDetails(int certDetailID)
        {
            return _nonEmployeeDAO.DeleteCertDetails(certDetailID);
        }

        public bool IsCertNumberExists(CertDetails certDetail, int branchID)
        {
            // Takes the whole CertDetails object plus a branchID; which fields are compared is up
            // to the DAO.
            return _nonEmployeeDAO.IsCertNumberExists(certDetail, branchID);
        }

        public bool IsCertInUse(int certDetailID)
        {
            return _nonEmployeeDAO.IsCertInUse(certDetailID);
        }
        #endregion
        #region Certificate Detail


        public DataTable GetDeducteeIDBasedonNamePanF005(string branchCodes, bool isDeductee)
        {
            return _nonEmployeeDAO.GetDeducteeIDBasedonNamePanF005(branchCodes, isDeductee);
        }
        #endregion

        [DataObjectMethod(DataObjectMethodType.Select)]
        public string GetMaxPanReferenceForCB(int branchID, bool isEmployee)
        {
            // Takes the same arguments and returns the same string type as GetMaxPanReference, but
            // goes to the DAO's CB variant.
            return _nonEmployeeDAO.GetMaxPanReferenceForCB(branchID, isEmployee);
        }
        [DataObjectMethod(DataObjectMethodType.Update)]
        public int SaveNonEmployeeGSTIN(string GSTIN, int DeducteeID)
        {
            // Marked as Update, so data source tools list it as the update method. The argument
            // order is GSTIN first, then DeducteeID.
            return _nonEmployeeDAO.SaveNonEmployeeGSTIN(GSTIN, DeducteeID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public string GetMaxBranchidsPanReference(string branchIDs)
        {
            return _nonEmployeeDAO.GetMaxBranchidsPanReference(branchIDs);
        }

        public DataTable GetPanListForForm16Generation(int quarter)
        {
            // Returns the DAO's DataTable for one quarter number.
            return _nonEmployeeDAO.GetPanListForForm16Generation(quarter);
        }
        #endregion

        #region Grievance

        /// <summary>
        /// Grievance.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<GrievanceAddressal> GetGrievance(int startRow, int pageSize, 
            string name, string PAN, string referenceNo, int corrTypeID,
            string branchCode, int statusID, int formID, int finYear, bool fromShwNotClosed, string newConstring)
        {
            // Every grievance method is served by the employee DAO and passes newConstring as its
            // last argument. Here the twelve arguments go through in declared order, with
            // fromShwNotClosed just before newConstring.
            return _employeeDAO.GetGrievance(startRow, pageSize, name, PAN,
                referenceNo, corrTypeID, branchCode, statusID, formID, finYear,fromShwNotClosed,newConstring);
        }

        /// <summary>
        /// Gets the grievance detail.
        /// </summary>
        /// <param name="grievanceID">The grievance ID.</param>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public GrievanceAddressal GetGrievanceDetail(int grievanceID, string newConstring)
        {
            // Returns a single GrievanceAddressal, whereas GetGrievance returns a page of them.
            return _employeeDAO.GetGrievanceDetail(grievanceID, newConstring);
        }

        /// <summary>
        /// Deletes the grievance detail.
        /// </summary>
        /// <param name="grievanceID">The grievance ID.</param>
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public int DeleteGrievanceDetail(int grievanceID, string newConstring)
        {
            // The int result comes straight from the DAO.
            return _employeeDAO.DeleteGrievanceDetail(grievanceID, newConstring); 
        }

        /// <summary>
        /// Gets the Designation and Status along with date & time.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<GrievanceAddressal> GetDesDateTime(int grievanceID, string newConstring)
        {
            // Returns a list for one grievanceID, not a single record.
            return _employeeDAO.GetDesDateTime(grievanceID, newConstring); 
        }

        /// <summary>
        /// Gets the type of the corr.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<GrievanceAddressal> GetCorrType(string newConstring)
        {
            // Takes only newConstring, with no filters.
            return _employeeDAO.GetCorrType(newConstring);
        }
        #endregion
    }
}
