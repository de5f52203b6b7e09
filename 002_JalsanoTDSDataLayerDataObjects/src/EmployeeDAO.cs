using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Represents the base class for performing employee operations in the data store.
    /// </summary>
    public abstract class EmployeeDAO
    {
        /// <summary>
        /// Gets the employees details for sending letter in bulk.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="branchIDs">The branch IDs.</param>
        /// <returns></returns>
        public abstract List<Employee> GetEmployeesDetail(int branchID, string branchIDs = null);

        /// <summary>
        /// Gets the employees detail for autocomplete.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="prefixText">The prefix text.</param>
        /// <param name="recordCount">The record count.</param>
        /// <returns></returns>
        public abstract List<string> GetAutoCompleteEmployees(int branchID, string prefixText, int recordCount);

        /// <summary>
        /// Gets all employees matching the specified criteria.
        /// </summary>
        /// <param name="startRow">The starting row index to retrieve data from.</param>
        /// <param name="pageSize">The number of rows to retrieve.</param>
        /// <param name="branchID">The ID of the branch to fetch employees for.</param>
        /// <param name="name">The (search) name of the employee. When null, name is ignored as a criteria.</param>
        /// <param name="PAN">The (search) PAN number of the employee. When null, PAN is ignored as a criteria.</param>
        /// <param name="IsPensioner">if set to <c>true</c> [is pensioner].</param>
        /// <param name="referenceNo">The (search) reference no of the deductee. When null,Reference No is ignored as a criteria.</param>
        /// <returns></returns>
        public abstract List<Employee> GetEmployees(int startRow, int pageSize, int branchID, string name, string PAN, bool IsPensioner, string referenceNo);

        /// <summary>
        /// Gets all employees matching the specified criteria.
        /// </summary>
        /// <param name="branchID">The ID of the branch to fetch employees for.</param>
        /// <param name="name">The (search) name of the employee. When null, name is ignored as a criteria.</param>
        /// <param name="PAN">The (search) PAN number of the employee. When null, PAN is ignored as a criteria.</param>
        /// <param name="IsPensioner">if set to <c>true</c> [is pensioner].</param>
        /// <param name="referenceno">The (search) reference no of the deductee. When null,Reference No is ignored as a criteria.</param>
        /// <returns></returns>
        public abstract int GetEmployeesCount(int branchID, string name, string PAN, bool IsPensioner, string referenceno);

        /// <summary>
        /// Saves the employee details.
        /// </summary>
        /// <param name="employeeDetail">The employee detail object.</param>
        /// <param name="isDeducteeAnEmployee">if set to <c>true</c>, [is deductee an employee].</param>
        /// <param name="isSyndBank">if set to <c>true</c>, [is synd bank].</param>
        /// <returns></returns>
        public abstract int SaveEmployeeDetail(Employee employeeDetail, bool isDeducteeAnEmployee, bool isSyndBank);

        /// <summary>
        /// Deletes the employee detail.
        /// </summary>
        /// <param name="deducteeID">The deductee ID of the employee.</param>
        /// <param name="audit">The audit.</param>
        /// <returns></returns>
        public abstract int DeleteEmployeeDetail(int deducteeID, Audit audit);

        /// <summary>
        /// Gets the employee detail.
        /// </summary>
        /// <param name="deducteeID">The deductee ID.</param>
        /// <returns></returns>
        public abstract Employee GetEmployeeDetail(int deducteeID);

        /// <summary>
        /// Returns the highest PAN reference as a number, while GetEmployeeMaxPanRef returns the
        /// same kind of data as a table.
        /// </summary>
        public abstract int GetEmployeeMaxPanReference();

        /// <summary>
        /// Gets all employees matching the specified criteria.
        /// </summary>
        /// <param name="pageIndex">Starting point for paging data.</param>
        /// <param name="pageSize">The page size for paging data.</param>
        /// <param name="branchID">The ID of the branch to fetch employees for.</param>
        /// <param name="lockedQuarters">The locked quarters.</param>
        /// <param name="IsQuarterLocked">if set to <c>true</c> [is quarter locked].</param>
        /// <returns>An array list of Employee objects which match specified criteria.</returns>
        public abstract List<Employee> GetEmployees(int pageIndex, int pageSize, int branchID, string lockedQuarters, bool IsQuarterLocked);

        /// <summary>
        /// Gets the employees count.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="lockedQuaters">The locked quarters.</param>
        /// <param name="IsQuarterLocked">if set to <c>true</c> [is quarter locked].</param>
        /// <returns>employee count</returns>
        public abstract int GetEmployeesCount(int branchID, string lockedQuaters, bool IsQuarterLocked);

        /// <summary>
        /// Returns how many deductees in the branch share the given PAN. The deductee ID and the
        /// employee flag scope the count.
        /// </summary>
        public abstract int GetDeducteePANCount(int deducteeID, string pan, int branchID, bool isEmployee);

        /// <summary>
        ///Updates the PAN Status value into the database.
        /// </summary>
        /// <param name="deducteeeID">The deductee ID.</param>
        /// <param name="panStatus">The pan status.</param>
        public abstract bool UpdatePanStatus(int deducteeeID, string panStatus);

        /// <summary>
        /// Gets the deductee detail.
        /// </summary>
        /// <param name="branchIDs">The branch IDs.</param>
        /// <param name="IsValid">if set to <c>true</c> [is valid].</param>
        /// <returns></returns>
        public abstract List<Employee> GetDeducteeDetail(string branchIDs, bool IsValid);

        /// <summary>
        /// Returns branch and serial number pairs for the given branch IDs, mapped by
        /// GetEmployeeSNoFromReader.
        /// </summary>
        public abstract List<Employee> GetEmployeeSNo(string branchIDs);

        /// <summary>
        /// Gets the employee reference from database for autocomplete.
        /// </summary>
        /// <param name="branchID">The branch id.</param>
        /// <param name="IsPensioner">if set to <c>true</c> [is pensioner].</param>
        /// <param name="prefixText">The prefix text.</param>
        /// <param name="recordCount">The record count.</param>
        /// <param name="IsFromDeduction">if set to <c>true</c> [is from deduction].</param>
        /// <returns></returns>
        public abstract List<string> GetEmployeeRefNoForAutoComplete(int branchID, bool IsPensioner, string prefixText, int recordCount, bool IsFromDeduction);

        /// <summary>
        /// Gets the employee IDs based on reference for the given branches.
        /// </summary>
        /// <param name="branchCodes">The branch codes.</param>
        /// <param name="isEmployee">if set to <c>true</c> [is employee].</param>
        /// <returns></returns>
        public abstract DataTable GetEmployeeIDBasedOnReference(string branchCodes, bool isEmployee);

        /// <summary>
        /// Gets the employee max pan reference number from database.        
        /// </summary>
        /// <returns>employee pan reference number</returns>
        public abstract DataTable GetEmployeeMaxPanRef();

        /// <summary>
        /// Gets the employee serial no.
        /// </summary>
        /// <param name="branchcodes"></param>
        /// <returns></returns>
        public abstract DataTable GetEmployeeSerialNo(string branchcodes);

        /// <summary>
        /// Gets all employee paged.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="pageSize">The page size.</param>
        /// <param name="referenceno">The reference no.</param>
        /// <returns></returns>
        public abstract DataTable GetAllEmployeePaged(int startIndex, int pageSize, string referenceno);

        /// <summary>
        /// Gets all employee count.
        /// </summary>
        /// <param name="referenceNo">The reference no.</param>
        /// <returns></returns>
        public abstract int GetAllEmployeeCount(string referenceNo);

        /// <summary>
        /// Gets all grievance addressal.
        /// </summary>
        /// <param name="startRow">The start row.</param>
        /// <param name="pageSize">The page size.</param>
        /// <param name="name">The name.</param>
        /// <param name="PAN">The pan.</param>
        /// <param name="referenceNo">The reference no.</param>
        /// <param name="corrTypeID">The correction type id.</param>
        /// <param name="branchCode">The branch code.</param>
        /// <param name="statusID">The status id.</param>
        /// <param name="formID">The form id.</param>
        /// <param name="finYear">The fin year.</param>
        /// <param name="fromShwNotClosed">if set to <c>true</c> [is from show not closed].</param>
        /// <param name="newConstring">The new connection string.</param>
        /// <returns></returns>
        public abstract List<GrievanceAddressal> GetGrievance(int startRow, int pageSize, string name, string PAN, string referenceNo, int corrTypeID, string branchCode, int statusID, int formID, int finYear, bool fromShwNotClosed, string newConstring);

        /// <summary>
        /// Gets the grievance detail.
        /// </summary>
        /// <param name="grievanceID">The grievance ID.</param>
        /// <param name="newConstring">The new connection string.</param>
        /// <returns></returns>
        public abstract GrievanceAddressal GetGrievanceDetail(int grievanceID, string newConstring);

        /// <summary>
        /// Deletes the grievance detail.
        /// </summary>
        /// <param name="grievanceID">The grievance ID.</param>
        /// <param name="newConstring">The new connection string.</param>
        /// <returns></returns>
        public abstract int DeleteGrievanceDetail(int grievanceID, string newConstring);

        /// <summary>
        /// Gets the grievance description date and time.
        /// </summary>
        /// <param name="grievanceID">The grievance ID.</param>
        /// <param name="newConstring">The new connection string.</param>
        /// <returns></returns>
        public abstract List<GrievanceAddressal> GetDesDateTime(int grievanceID, string newConstring);

        /// <summary>
        /// Gets the correction type.
        /// </summary>
        /// <param name="newConstring">The new connection string.</param>
        /// <returns></returns>
        public abstract List<GrievanceAddressal> GetCorrType(string newConstring);

        /// <summary>
        /// Gets the employee.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="pageSize">The page size.</param>
        /// <param name="branch">The branch.</param>
        /// <param name="name">The name.</param>
        /// <param name="pan">The pan.</param>
        /// <returns></returns>
        public abstract List<Employee> GetEmployee(int startIndex, int pageSize, string branch, string name, string pan);

        /// <summary>
        /// Employees the transfer to pensioner.
        /// </summary>
        /// <param name="deducteeId">The deductee id.</param>
        /// <returns></returns>
        public abstract bool EmployeeTransferToPensioner(int deducteeId);

        /// <summary>
        /// Gets the employees from reader.
        /// </summary>
        /// <param name="reader">The (database) reader from which to retrieve the information.</param>
        /// <returns>List of all employees in the specified branch.</returns>
        protected List<Employee> GetEmployees(DbDataReader reader)
        {
            // The result is empty, never null, when the reader is null or has no rows.
            List<Employee> employees = new List<Employee>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    // Every column read by GetEmployeeDetailFromReader must be present in the
                    // result set, including the correction, PAN status, account, PPO and
                    // birth-date columns.
                    employees.Add(GetEmployeeDetailFromReader(reader));
                }
            }

            return employees;
        }

        /// <summary>
        /// Gets the employee detail from the given reader.
        /// </summary>
        /// <param name="reader">The reader from which to retreive the information.</param>
        /// <returns></returns>
        protected virtual Employee GetEmployeeDetailFromReader(DbDataReader reader)
        {
            Employee employee = new Employee();
            // Convert.ToInt32 and Convert.ToInt16 throw on DBNull. DEDUCTEEID, EMPLOYEEID,
            // BRANCHID, ISSENIORCITIZEN and SERIALNO must therefore never be NULL in the result
            // set.
            employee.DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]);
            employee.EmployeeID = Convert.ToInt32(reader["EMPLOYEEID"]);
            employee.BranchID = Convert.ToInt32(reader["BRANCHID"]);
            employee.Salutation = (Salutation)Common.ConvertToInt(reader["SALUTATION"]);
            // Convert.ToString turns a DBNull column into an empty string, so NULL text columns
            // come back as "" rather than null.
            employee.DeducteeName = Convert.ToString(reader["NAME"]);
            employee.PAN = Convert.ToString(reader["PAN"]);
            employee.PANReference = Convert.ToString(reader["PANREFERENCE"]);
            employee.Address1 = Convert.ToString(reader["ADDRESS1"]);
            employee.Address2 = Convert.ToString(reader["ADDRESS2"]);
            employee.Address3 = Convert.ToString(reader["ADDRESS3"]);
            employee.Address4 = Convert.ToString(reader["ADDRESS4"]);
            employee.Address5 = Convert.ToString(reader["ADDRESS5"]);
            employee.StateID = Common.ConvertToInt(reader["STATEID"]);
            employee.StateName = Convert.ToString(reader["STATENAME"]);
            employee.PinCode = Convert.ToString(reader["PINCODE"]);
            employee.ReferenceNumber = Convert.ToString(reader["REFERENCENO"]);
            employee.PhoneNumber = Convert.ToString(reader["PHONENO"]);
            employee.EmailAddress = Convert.ToString(reader["EMAILADDRESS"]);
            employee.Designation = Convert.ToString(reader["DESIGNATION"]);
            employee.EmploymentFrom = Common.ConvertToDateTime(reader["EMPLOYMENTFROM"]);
            employee.EmploymentTo = Common.ConvertToDateTime(reader["EMPLOYMENTTO"]);
            // GENDER is read as a short and widened to int before the enum cast, so the stored
            // number must match a Gender value.
            employee.Gender = (Gender)(int)Common.ConvertToShort(reader["GENDER"]);
            employee.SeniorCitizen = Convert.ToInt16(reader["ISSENIORCITIZEN"]);
            employee.SerialNumber = Convert.ToInt32(reader["SERIALNO"]);
            // Any positive count marks the employee as used in a correction; zero means it is not.
            employee.IsUsedInCorrection = Common.ConvertToInt(reader["ISDEDUCTEEUSEDINCORRECTION"]) > 0;
            // ToString on a DBNull value also gives an empty string, the same as Convert.ToString
            // above.
            employee.PanStatus = reader["PANSTATUS"].ToString();
            employee.AccountNo = reader["ACCOUNTNO"].ToString();
            employee.PPONumber = reader["PPONUMBER"].ToString();
            employee.DateofBirth = Common.ConvertToDateTime(reader["DATEOFBIRTH"]);            

            return employee;
        }

        /// <summary>
        /// Gets the employee max PAN reference from reader.
        /// </summary>
        /// <param name="reader">The (database) reader from which to retrieve the information.</param>
        /// <returns>The max PAN reference of the last row read.</returns>
        protected int GetEmployeeMaxReferenceFromReader(DbDataReader reader)
        {
            // Zero is the fallback when no row is read.
            int maxPanReference = 0;

            if (reader != null)
            {
                while (reader.Read())
                {
                    // Each row overwrites the last, so the result is the value from the final row
                    // read. It is 0 when the reader is null or returns no rows, so the query
                    // should return a single row or be ordered to put the wanted value last.
                    maxPanReference = Convert.ToInt32(reader["MaxPanReference"]);
                }
            }

            return maxPanReference;
        }

        /// <summary>
        /// Gets the employees details auto complete.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        protected List<string> GetEmployeesDetailAutoComplete(DbDataReader reader)
        {
            // This method returns null for a null reader, whereas the other list builders in this
            // class return an empty list. Callers must handle null here.
            List<string> employees = null;
            if (reader != null)
            {
                employees = new List<string>();
                while (reader.Read())
                {
                    // This reads DEDUCTEENAME, not the NAME column used by the full employee
                    // mapping, so the autocomplete query has to expose that alias.
                    employees.Add(AutoCompleteItem(reader["DEDUCTEENAME"].ToString(), Convert.ToString(reader["DEDUCTEEID"])));
                }
            }
            return employees;
        }

        /// <summary>
        /// Gets all employees detail complete for bulk delete.
        /// </summary>
        /// <param name="reader">The (database) reader from which to retrieve the information.</param>
        /// <returns>List of all employees in the specified branch.</returns>
        protected virtual List<Employee> GetEmployeeCollectionBulkDelete(DbDataReader reader)
        {
            // The result is an empty list when the reader is null or has no rows.
            List<Employee> employees = new List<Employee>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    employees.Add(GetEmployeeDetailForBulkDelete(reader));
                }

            }
            return employees;
        }

        /// <summary>
        /// Gets the employee detail complete for bulk delete.
        /// </summary>
        /// <param name="reader">The (database) reader from which to retrieve the information.</param>
        /// <returns>The employee object</returns>
        protected virtual Employee GetEmployeeDetailForBulkDelete(DbDataReader reader)
        {
            Employee employee = new Employee();
            employee.DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]);
            employee.EmployeeID = Convert.ToInt32(reader["EMPLOYEEID"]);
            employee.BranchID = Convert.ToInt32(reader["BRANCHID"]);
            employee.Salutation = (Salutation)Common.ConvertToInt(reader["SALUTATION"]);
            employee.DeducteeName = Convert.ToString(reader["NAME"]);
            employee.PAN = Convert.ToString(reader["PAN"]);
            employee.PANReference = Convert.ToString(reader["PANREFERENCE"]);
            employee.Address1 = Convert.ToString(reader["ADDRESS1"]);
            employee.Address2 = Convert.ToString(reader["ADDRESS2"]);
            employee.Address3 = Convert.ToString(reader["ADDRESS3"]);
            employee.Address4 = Convert.ToString(reader["ADDRESS4"]);
            employee.Address5 = Convert.ToString(reader["ADDRESS5"]);
            employee.StateID = Common.ConvertToInt(reader["STATEID"]);
            employee.StateName = Convert.ToString(reader["STATENAME"]);
            employee.PinCode = Convert.ToString(reader["PINCODE"]);
            employee.ReferenceNumber = Convert.ToString(reader["REFERENCENO"]);
            employee.PhoneNumber = Convert.ToString(reader["PHONENO"]);
            employee.EmailAddress = Convert.ToString(reader["EMAILADDRESS"]);
            employee.Designation = Convert.ToString(reader["DESIGNATION"]);
            employee.EmploymentFrom = Common.ConvertToDateTime(reader["EMPLOYMENTFROM"]);
            employee.EmploymentTo = Common.ConvertToDateTime(reader["EMPLOYMENTTO"]);
            employee.Gender = (Gender)(int)Common.ConvertToShort(reader["GENDER"]);
            employee.SeniorCitizen = Convert.ToInt16(reader["ISSENIORCITIZEN"]);
            employee.SerialNumber = Convert.ToInt32(reader["SERIALNO"]);
            // Any positive value marks the employee as having part-payment detail.
            employee.HasPartPaymentDetail = Common.ConvertToInt(reader["HASPARTPAYMENTDETAIL"]) > 0;
            return employee;
        }

        /// <summary>
        /// Gets the deductee collection from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        protected virtual List<Employee> GetDeducteeCollectionFromReader(DbDataReader reader)
        {
            List<Employee> deductees = new List<Employee>();
            // Unlike the other list builders, this method has no null check. The reader must not
            // be null.
            while (reader.Read())
            {
                deductees.Add(GetDeducteeDetailFromReader(reader));
            }
            return deductees;
        }

        /// <summary>
        /// Gets the deductee detail from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        protected virtual Employee GetDeducteeDetailFromReader(DbDataReader reader)
        {
            Employee employee = new Employee();
            employee.BranchID = Convert.ToInt32(reader["BRANCHID"]);
            employee.DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]);
            employee.ReferenceNumber = Convert.ToString(reader["REFERENCENO"]);
            return employee;
        }

        /// <summary>
        /// Gets the employee SNo collection from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        protected virtual List<Employee> GetEmployeeSNoCollectionFromReader(DbDataReader reader)
        {
            List<Employee> employees = new List<Employee>();
            // The reader must not be null here either, since it is read without a check.
            while (reader.Read())
            {
                employees.Add(GetEmployeeSNoFromReader(reader));
            }
            return employees;
        }

        /// <summary>
        /// Gets the employee serial no from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        protected virtual Employee GetEmployeeSNoFromReader(DbDataReader reader)
        {
            Employee employee = new Employee();
            employee.BranchID = Convert.ToInt32(reader["BRANCHID"]);
            employee.SerialNumber = Convert.ToInt32(reader["SERIALNO"]);
            return employee;
        }

        /// <summary>
        /// Autocompletes the item.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        private string AutoCompleteItem(string value, string id)
        {
            // Doubled braces are literal braces in string.Format. For example, value "ABC" and id
            // "12" give {"First":"ABC","Second":"12"}. Both values are escaped as JSON
            // string content.
            return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));
        }

        /// <summary>
        /// Gets the grievance.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        protected List<GrievanceAddressal> GetGrievance(DbDataReader reader)
        {
            // The result is an empty list when the reader is null or has no rows.
            List<GrievanceAddressal> grievanceAddressals = new List<GrievanceAddressal>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    grievanceAddressals.Add(GetGrievanceDetailFromReader(reader));
                }
            }

            return grievanceAddressals;
        }

        /// <summary>
        /// Gets the grievance detail from the given reader.
        /// </summary>
        /// <param name="reader">The reader from which to retreive the information.</param>
        /// <returns></returns>
        protected virtual GrievanceAddressal GetGrievanceDetailFromReader(DbDataReader reader)
        {
            GrievanceAddressal grievanceAddressal = new GrievanceAddressal();
            grievanceAddressal.BranchCode = Convert.ToString(reader["BRANCHCODE"]);
            // The grievance ID is taken from the CORRECTIONID column.
            grievanceAddressal.GrievanceID = Convert.ToInt32(reader["CORRECTIONID"]);
            grievanceAddressal.CustomerID = Convert.ToString(reader["CUSTID"]);
            grievanceAddressal.CustomerName = Convert.ToString(reader["CUSTNAME"]);
            grievanceAddressal.PAN = Convert.ToString(reader["PAN"]);
            grievanceAddressal.FormID = Convert.ToInt32(reader["FORMID"]);
            grievanceAddressal.Quarter = Convert.ToInt32(reader["QUARTER"]);
            grievanceAddressal.DeductionSlNO = Convert.ToString(reader["TRANSLNO"]);
            grievanceAddressal.GrievanceName = Convert.ToString(reader["CORRECTIONNAME"]);
            grievanceAddressal.Finyear = Convert.ToInt32(reader["FINYEAR"]);
            // Convert.ToBoolean throws on DBNull, so the IsDBNull check has to run first; a NULL
            // CBSUPDATE becomes false rather than an error.
            grievanceAddressal.CBSUpdate = (!Convert.IsDBNull(reader["CBSUPDATE"]) && Convert.ToBoolean(reader["CBSUPDATE"]));
            grievanceAddressal.CBSTranID = Convert.ToString(reader["CBSTRANSACTIONID"]);
            return grievanceAddressal;
        }

        /// <summary>
        /// Gets the correction type.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        protected List<GrievanceAddressal> GetCorrType(DbDataReader reader)
        {
            // The result is an empty list when the reader is null or has no rows.
            List<GrievanceAddressal> grievanceAddressals = new List<GrievanceAddressal>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    grievanceAddressals.Add(GetCorrTypeFromReader(reader));
                }
            }

            return grievanceAddressals;
        }

        /// <summary>
        /// Gets the corrections paged.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        protected List<GrievanceAddressal> GetCorrectionPaged(DbDataReader reader)
        {
            // The result is an empty list when the reader is null or has no rows.
            List<GrievanceAddressal> grievanceAddressals = new List<GrievanceAddressal>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    grievanceAddressals.Add(GetCorrPagedFromReader(reader));
                }
            }

            return grievanceAddressals;
        }

        /// <summary>
        /// Gets the grievance des date time.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        protected List<GrievanceAddressal> GetCorrDesDateTime(DbDataReader reader)
        {
            // The result is an empty list when the reader is null or has no rows.
            List<GrievanceAddressal> grievanceAddressals = new List<GrievanceAddressal>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    grievanceAddressals.Add(GetCorrDesDateTimeFromReader(reader));
                }
            }

            return grievanceAddressals;
        }

        /// <summary>
        /// Gets the correction type from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        protected virtual GrievanceAddressal GetCorrTypeFromReader(DbDataReader reader)
        {
            GrievanceAddressal grievanceAddressal = new GrievanceAddressal();
            grievanceAddressal.CorrectionTypeID = Convert.ToInt32(reader["CORRECTIONTYPEID"]);
            grievanceAddressal.GrievanceName = Convert.ToString(reader["CORRECTIONNAME"]);
            return grievanceAddressal;
        }

        /// <summary>
        /// Gets the correction paged from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        protected virtual GrievanceAddressal GetCorrPagedFromReader(DbDataReader reader)
        {
            GrievanceAddressal grievanceAddressal = new GrievanceAddressal();
            grievanceAddressal.RowNum = Convert.ToInt32(reader["RowNum"]);
            grievanceAddressal.BranchCode = Convert.ToString(reader["BRANCHCODE"]);
            grievanceAddressal.GrievanceID = Convert.ToInt32(reader["CORRECTIONID"]);
            grievanceAddressal.CustomerID = Convert.ToString(reader["CUSTID"]);
            grievanceAddressal.CustomerName = Convert.ToString(reader["CUSTNAME"]);
            grievanceAddressal.PAN = Convert.ToString(reader["PAN"]);
            grievanceAddressal.FormID = Convert.ToInt32(reader["FORMID"]);
            grievanceAddressal.Quarter = Convert.ToInt32(reader["QUARTER"]);
            grievanceAddressal.DeductionSlNO = Convert.ToString(reader["TRANSLNO"]);
            grievanceAddressal.GrievanceName = Convert.ToString(reader["CORRECTIONNAME"]);
            // Callers can read the total match count from any row of the page, so no separate
            // count query is needed.
            grievanceAddressal.RecordCount = Convert.ToInt32(reader["RECORDCOUNT"]);
            grievanceAddressal.Status = Convert.ToInt32(reader["STATUS"]);
            grievanceAddressal.Finyear=Convert.ToInt32(reader["FINYEAR"]);

            return grievanceAddressal;
        }

        /// <summary>
        /// Gets the corr date time from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        protected virtual GrievanceAddressal GetCorrDesDateTimeFromReader(DbDataReader reader)
        {
            GrievanceAddressal grievanceAddressal = new GrievanceAddressal();
            grievanceAddressal.GrievanceDesID = Convert.ToInt32(reader["CORRECTIONDESCID"]);
            grievanceAddressal.Description = Convert.ToString(reader["DESCRIPTION"]);
            grievanceAddressal.Status = Convert.ToInt32(reader["STATUS"]);
            grievanceAddressal.DesDateTime = Convert.ToDateTime(reader["DESDATETIME"]);
            grievanceAddressal.CorrFileReff = Convert.ToString(reader["FILEREF"]);
            grievanceAddressal.UserName = Convert.ToString(reader["USERNAME"]);

            return grievanceAddressal;
        }

    }
}
