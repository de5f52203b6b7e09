/*
 * Runs SQL Server stored procedures behind the deductee correction screens, grouped into employee,
 * non-employee, deductee-PAN and excluded-deductee operations. Each method builds a SqlCommand of
 * type StoredProcedure, attaches SqlParameters taken from its arguments, and runs it through the
 * shared DB helper. List and single-record reads go through DB.GetDataReader and pass the open
 * reader to a row or collection mapper before the reader is closed. Counts, deletes, saves and PAN
 * updates go through DB.ExecuteScalar and convert the first returned value with
 * Common.ConvertToInt. The paged list methods take startRow and pageSize with branch, form and
 * quarter filters, and each has a count method taking the same filters without the paging pair.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using System.Data.Common;
using System.Data.SqlClient;
namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Data Access Class for SQL Server related operations of Deductee Correction/Updation
    /// </summary>
    public partial class SqlCorrection : CorrectionDAO
    {
        #region Employee

        /// <summary>
        /// Get Employee Deductee Details.
        /// </summary>
        /// <param name="startRow">start row of a newly fetched page</param>
        /// <param name="pageSize">no.of rows to fetch</param>
        /// <returns>Employee objects collection</returns>
        public override List<Employee> GetCorrEmployees(int startRow, int pageSize, int branchID, int formID, int quarter)
        {
            // Starts null and is then replaced by whatever GetCorrEmployeeCollection returns for
            // the reader. There is no separate empty-result branch, so the caller gets that
            // mapper's output even when DB.GetDataReader hands back null.
            List<Employee> employeeList = null;
            // Built as a SqlCommand but held through the DbCommand base type, which is the type
            // handed to DB.GetDataReader and DB.ExecuteScalar throughout this class. No connection
            // is set on the command here, so the DB helper has to attach one before running it.
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetCorrEmployeesPaged",
                CommandType = CommandType.StoredProcedure
            };
            // Names must match those declared by USP_TDS_GetCorrEmployeesPaged. Each
            // SqlParameter(name, value) infers its SQL type from the boxed int, so no types or
            // sizes are set. startRow and pageSize pick the page, and branch, form and quarter
            // pick the batch.
            SqlParameter[] parameters = { new SqlParameter("@StartRow", startRow),
                                          new SqlParameter("@PageSize", pageSize),
                                          new SqlParameter("@BRANCHID", branchID),
                                          new SqlParameter("@FORMID",formID),
                                          new SqlParameter("@QUARTER",quarter)
                                        };
            // SqlClient binds stored procedure parameters by name, so the order inside the array
            // does not matter for binding.
            cmd.Parameters.AddRange(parameters);
            // The null checks below mean DB.GetDataReader may return null rather than a reader.
            // The reader is handed on while still open.
            DbDataReader dr = DB.GetDataReader(cmd);
            // The collection has to be built here, before the reader is closed, because a closed
            // DbDataReader can no longer be read.
            employeeList = GetCorrEmployeeCollection(dr);
            // Guards the cleanup for the case where no reader came back.
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            // Disposed only after the reader is closed, so the command outlives every read from
            // its result set.
            cmd.Dispose();
            return employeeList;
        }

        /// <summary>
        /// Remove an Employee's deductee details from Corr_Form24QTransaction table
        /// </summary>
        /// <param name="branchID">batch branch ID</param>
        /// <param name="formID">batch form ID</param>
        /// <param name="quarter">batch quarter ID</param>
        /// <param name="deducteeSlNo">deductee serial number</param>
        /// <returns>Boolean indication of successful execution</returns>
        public override bool DeleteCorrEmployeeDetail(int branchID, int formID, int quarter, int deducteeSlNo)
        {
            // Stays false unless the procedure's first returned value converts to a positive
            // number.
            bool retStatus = false;
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_RemoveCorrEmployeeDetail",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] parameters = {
                                            new SqlParameter("@BRANCHID",branchID),
                                            new SqlParameter("@FORMID",formID ),
                                            new SqlParameter("@QUARTER",quarter),
                                            new SqlParameter("@DEDUCTEESLNO",deducteeSlNo)
                                        };
            cmd.Parameters.AddRange(parameters);
            // Success is judged from the value the procedure selects, not from a rows-affected
            // count. For example, a returned 1 gives true, and 0 or any negative value gives
            // false.
            retStatus = Common.ConvertToInt(DB.ExecuteScalar(cmd)) > 0;
            cmd.Dispose();
            return retStatus;
        }

        /// <summary>
        /// Fetches existing employees from database.
        /// </summary>
        /// <param name="startRow">start row of a newly fetched page</param>
        /// <param name="pageSize">no.of rows to fetch</param>
        /// <param name="branchID">Branch ID for filter purpose</param>
        /// <param name="formID">Form ID for filter purpose</param>
        /// <param name="quarter">Quarter for filter purpose</param>
        /// <param name="name">Name for filter purpose</param>
        /// <returns>List of Employee Class</returns>
        public override List<Employee> GetExistingEmployees(int startRow, int pageSize, int branchID, int formID, int quarter, string name)
        {
            // Filled from the same employee collection mapper as GetCorrEmployees.
            List<Employee> result = null;
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetExistingEmployees",
                CommandType = CommandType.StoredProcedure
            };
            // Same paging pair and batch filters as GetCorrEmployees, plus name. name is passed
            // through unchanged, so the matching rule (exact, partial, or none for an empty value)
            // is decided inside USP_TDS_GetExistingEmployees.
            SqlParameter[] parameters = { 
                                                new SqlParameter("@STARTROW",startRow),
                                                new SqlParameter("@PAGESIZE",pageSize),
                                                new SqlParameter("@BRANCHID",branchID),
                                                new SqlParameter("@FORMID",formID),
                                                new SqlParameter("@QUARTER",quarter),
                                                new SqlParameter("@NAME",name)
                                        };
            cmd.Parameters.AddRange(parameters);
            DbDataReader dr = DB.GetDataReader(cmd);
            // Because this shares the mapper with GetCorrEmployees and GetUpdatedEmployees, all
            // three procedures must return the columns that mapper reads.
            result = GetCorrEmployeeCollection(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return result;

        }

        /// <summary>
        /// Get Employees Count.
        /// </summary>
        /// <param name="branchID">Branch ID for filter purpose</param>
        /// <param name="formID">Form ID for filter purpose</param>
        /// <param name="quarter">Quarter for filter purpose</param>
        /// <param name="name">Name for filter purpose</param>
        /// <returns>Employees Count</returns>
        public override int GetExistingEmployeesCount(int branchID, int formID, int quarter, string name)
        {
            // Holds the converted scalar. Its initial zero is overwritten by the call below.
            int empCount = 0;
            // Runs USP_TDS_GetExistingDeducteesCount, the same procedure
            // GetExistingNonEmployeesCount calls with the same four parameters. For equal
            // arguments both methods return the same number, and a change to that procedure
            // affects both.
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetExistingDeducteesCount",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] parameters = {
                                                new SqlParameter("@BRANCHID",branchID),
                                                new SqlParameter("@FORMID",formID),
                                                new SqlParameter("@QUARTER",quarter),
                                                new SqlParameter("@NAME",name)

                                        };
            cmd.Parameters.AddRange(parameters);
            // The procedure's single value converted by Common.ConvertToInt. It takes the filters
            // of GetExistingEmployees without startRow and pageSize, so a caller can get a total
            // for that paged list.
            empCount = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return empCount;

        }

        /// <summary>
        /// Fetches Updated Employees from database.
        /// </summary>
        /// <param name="branchid">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">TDS Quarter ID</param>
        /// <param name="panUpdateItems">Serial nos. of Employees against which deductees PAN has been added</param>
        /// <returns>List of Employee Class</returns>
        public override List<Employee> GetUpdatedEmployees(int startRow, int pageSize, int branchID, int formID, int quarter, string panUpdateItems)
        {
            // Filled from the shared employee collection mapper.
            List<Employee> result = null;
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetUpdatedEmployees",
                CommandType = CommandType.StoredProcedure
            };
            // panUpdateItems travels as one string parameter. Any splitting of it into serial
            // numbers happens inside USP_TDS_GetUpdatedEmployees, not here.
            SqlParameter[] parameters = { 
                                                new SqlParameter("@STARTROW",startRow),
                                                new SqlParameter("@PAGESIZE",pageSize),
                                                new SqlParameter("BRANCHID",branchID),
                                                new SqlParameter("@FORMID",formID),
                                                new SqlParameter("@QUARTER",quarter),
                                                new SqlParameter("@PANUPDATEITEMS",panUpdateItems)
                                           };
            cmd.Parameters.AddRange(parameters);
            DbDataReader dr = DB.GetDataReader(cmd);
            // Built before the reader is closed below, as in the other reader-based methods.
            result = GetCorrEmployeeCollection(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return result;

        }

        /// <summary>
        /// Fetches Updated Employees Count.
        /// </summary>
        /// <param name="branchid">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">TDS Quarter ID</param>
        /// <param name="panUpdateItems">Serial nos. of Employees against which deductees PAN has been added</param>
        /// <returns>Updated employees count</returns>
        public override int GetUpdatedEmployeesCount(int branchID, int formID, int quarter, string panUpdateItems)
        {
            // Receives the converted count from the procedure.
            int empCount = 0;
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetUpdatedEmployeesCount",
                CommandType = CommandType.StoredProcedure
            };
            // Same filters as GetUpdatedEmployees without the paging pair, so passing the same
            // panUpdateItems string gives a total for that paged list.
            SqlParameter[] parameters = { 
                                                new SqlParameter("@BRANCHID",branchID),
                                                new SqlParameter("@FORMID",formID),
                                                new SqlParameter("@QUARTER",quarter),
                                                new SqlParameter("@PANUPDATEITEMS",panUpdateItems)
                                           };
            cmd.Parameters.AddRange(parameters);
            // The single value the procedure selects, converted to int.
            empCount = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return empCount;
        }

        /// <summary>
        /// Fetches Updated Employee Serial Nos. separated by |.
        /// </summary>
        /// <param name="branchid">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">TDS Quarter ID</param>
        /// <returns>Updated Employees Serial Nos.</returns>
        public override string GetUpdatedEmployeeSlNos(int branchID, int formID, int quarter)
        {
            // Holds the procedure's value as text.
            string r;
            // Calls USP_TDS_GetUpdatedEmployeeSlNos with the batch filters only. No paging or name
            // filter applies.
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetUpdatedEmployeeSlNos",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] parameters = { 
                                                new SqlParameter("@BRANCHID",branchID),
                                                new SqlParameter("@FORMID",formID),
                                                new SqlParameter("@QUARTER",quarter)
                                           };
            cmd.Parameters.AddRange(parameters);
            // Convert.ToString turns a null or DBNull scalar into an empty string, so callers get
            // an empty string rather than null when the procedure returns no value.
            r = Convert.ToString(DB.ExecuteScalar(cmd));
            return r;
        }

        /// <summary>
        /// Updates Employee PAN
        /// </summary>
        /// <param name="employee">Employee to be saved</param>
        /// <param name="financialYear">financial year for which the data is imported</param>
        /// <param name="checkDulpicatePan">bool whether to check duplicate pan</param>
        /// <returns>Returns result of the update</returns>
        public override int UpdateEmployeePAN(Employee employee, int financialYear, bool checkDulpicatePan)
        {
            // Receives the converted result of the update procedure.
            int n = 0;
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_UpdateCorrEmployeePAN",
                CommandType = CommandType.StoredProcedure
            };
            // Every value except financialYear and the flag is read from employee, so employee
            // must be non-null. Its properties are read while this array is built, before any
            // database work. The bool flag goes to @ISDUPLICATEPAN as a bit inferred from its
            // type.
            SqlParameter[] parameters = { 
                                                new SqlParameter("@BRANCHID",employee.BranchID),
                                                new SqlParameter("@FORMID",employee.FormType),
                                                new SqlParameter("@QUARTER",employee.Quarter),
                                                new SqlParameter("@DEDUCTEESERIALNO",employee.SerialNumber),
                                                new SqlParameter("@NAME",employee.DeducteeName),
                                                new SqlParameter("@PAN",employee.PAN),
                                                new SqlParameter("@PANREFERENCE",employee.PANReference),
                                                new SqlParameter("@UPDATEINDICATOR",employee.UpdateIndicator),
                                                new SqlParameter("@CORRECTIONSTATUS",employee.CorrectionStatus),
                                                new SqlParameter("@FINANCIALYEAR",financialYear),
                                                new SqlParameter("@ISDUPLICATEPAN",checkDulpicatePan)
                                           };
            cmd.Parameters.AddRange(parameters);
            // The result is the procedure's first returned value after Common.ConvertToInt.
            // Whether it is a row count or a status code is set by USP_TDS_UpdateCorrEmployeePAN,
            // so callers must interpret it against that procedure.
            n = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return n;
        }
        #endregion

        #region Non Employees
        /// <summary>
        /// Get Non Employee Corr Details.
        /// </summary>
        /// <param name="branchID">branchID</param>
        /// <param name="formID">formID</param>
        /// <param name="quarter">quarter</param>
        /// <param name="deducteeSlNo">deducteeSlNo</param>
        /// <returns>NonEmployee</returns>
        public override NonEmployee GetCorrNonEmployeDetail(int branchID, int formID, int quarter, int deducteeSlNo)
        {
            // Remains null when no reader comes back or the result set is empty. A null return is
            // therefore how a caller learns that no detail exists for the batch and serial number.
            NonEmployee corrNonEmpDetail = null;
            // Looks up a single non-employee by branch, form, quarter and deductee serial number.
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetCorrNonEmployeeDetail",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] parameters = {
                                            new SqlParameter("@BRANCHID",branchID),
                                            new SqlParameter("@FORMID",formID ),
                                            new SqlParameter("@QUARTER",quarter),
                                            new SqlParameter("@DEDUCTEESLNO",deducteeSlNo)
                                        };
            cmd.Parameters.AddRange(parameters);
            DbDataReader dr = DB.GetDataReader(cmd);
            // The null check must come first so Read is never called on a null reader. Only the
            // first row is mapped, and any further rows are ignored.
            if (dr != null && dr.Read())
            {
                // The mapper is called while the reader is positioned on that first row, so it
                // reads the current row's columns only.
                corrNonEmpDetail = GetCorrNonEmployeeDetailFromReader(dr);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return corrNonEmpDetail;
        }

        /// <summary>
        /// Saves Non Employee Corr Details.
        /// </summary>
        /// <param name="corrNonEmpDetail">corrNonEmpDetail</param>
        /// <returns>Integer indicating whether saving is successful</returns>
        public override int SaveCorrNonEmployeeDetail(NonEmployee corrNonEmpDetail)
        {
            // Receives the converted value returned by the save procedure.
            int result = 0;
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_SaveCorrNonEmployeeDetail",
                CommandType = CommandType.StoredProcedure
            };
            // FormType, Quarter, Salutation and CorrectionStatus are cast to int so those
            // parameters carry integer values. Every other property is sent as stored on the
            // object. corrNonEmpDetail must be non-null because its properties are read here,
            // before the database is reached.
            SqlParameter[] parameters = {
                                            new SqlParameter("@BRANCHID",corrNonEmpDetail.BranchID),
                                            new SqlParameter("@FORMID",(int)corrNonEmpDetail.FormType),
                                            new SqlParameter("@QUARTER",(int)corrNonEmpDetail.Quarter),
                                            new SqlParameter("@DEDUCTEESLNO",corrNonEmpDetail.SerialNumber),
                                            new SqlParameter("@DEDUCTEEID",corrNonEmpDetail.DeducteeID),
                                            new SqlParameter("@SALUTATION",(int)corrNonEmpDetail.Salutation),
                                            new SqlParameter("@NAME",corrNonEmpDetail.DeducteeName),
                                            new SqlParameter("@ADDRESS1",corrNonEmpDetail.Address1),
                                            new SqlParameter("@ADDRESS2",corrNonEmpDetail.Address2),
                                            new SqlParameter("@ADDRESS3",corrNonEmpDetail.Address3),
                                            new SqlParameter("@ADDRESS4",corrNonEmpDetail.Address4),
                                            new SqlParameter("@ADDRESS5",corrNonEmpDetail.Address5),
                                            new SqlParameter("@STATEID",corrNonEmpDetail.StateID),
                                            new SqlParameter("@PINCODE",corrNonEmpDetail.PinCode),
                                            new SqlParameter("@ISAPPLICABLE26",corrNonEmpDetail.IsApplicable26),
                                            new SqlParameter("@ISAPPLICABLE27",corrNonEmpDetail.IsApplicable27),
                                            new SqlParameter("@PHONENO",corrNonEmpDetail.PhoneNumber),
                                            new SqlParameter("@EMAILADDRESS",corrNonEmpDetail.EmailAddress),
                                            new SqlParameter("@PAN",corrNonEmpDetail.PAN),
                                            new SqlParameter("@PANREFERENCE",corrNonEmpDetail.PANReference),
                                            new SqlParameter("@CODE",corrNonEmpDetail.DeducteeCode),
                                            new SqlParameter("@ISTRANSPORTER",corrNonEmpDetail.IsTransporter),
                                            new SqlParameter("@UPDATEINDICATOR",corrNonEmpDetail.UpdateIndicator),
                                            new SqlParameter("@CORRECTIONSTATUS",(int)corrNonEmpDetail.CorrectionStatus)
                                        };
            cmd.Parameters.AddRange(parameters);
            // This method only converts the procedure's first returned value. Which numbers mean
            // success is decided inside USP_TDS_SaveCorrNonEmployeeDetail.
            result = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return result;
        }
        /// <summary>
        /// Get Non Employee Deductee Details.
        /// </summary>
        /// <param name="startRow">start row of a newly fetched page</param>
        /// <param name="pageSize">no.of rows to fetch</param>
        /// <param name="branchID">batch branch id</param>
        /// <param name="formID">batch form id</param>
        /// <param name="quarter">batch quarter</param>
        /// <returns>NonEmployee objects collection</returns>
        public override List<NonEmployee> GetCorrNonEmployees(int startRow, int pageSize, int branchID, int formID, int quarter)
        {
            // Filled from the non-employee collection mapper.
            List<NonEmployee> nonEmployeeList = null;
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetCorrNonEmployeesPaged",
                CommandType = CommandType.StoredProcedure
            };
            // Same parameter set as GetCorrEmployees, sent to the non-employee paged procedure.
            SqlParameter[] parameters = { new SqlParameter("@StartRow", startRow),
                                          new SqlParameter("@PageSize", pageSize),
                                          new SqlParameter("@BRANCHID", branchID),
                                          new SqlParameter("@FORMID",formID),
                                          new SqlParameter("@QUARTER",quarter)
                                        };
            cmd.Parameters.AddRange(parameters);
            DbDataReader dr = DB.GetDataReader(cmd);
            // Uses the non-employee mapper, which GetExistingNonEmployees and
            // GetUpdatedNonEmployees share. All three procedures must therefore return the columns
            // it reads.
            nonEmployeeList = GetCorrNonEmployeeCollection(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return nonEmployeeList;
        }

        /// <summary>
        /// Get No.of Non Employee Deductee Details.
        /// </summary>
        /// <param name="branchID">batch branch id</param>
        /// <param name="formID">batch form id</param>
        /// <param name="quarter">batch quarter</param>
        /// <returns>NonEmployees count</returns>
        public override int GetCorrNonEmployeesCount(int branchID, int formID, int quarter)
        {
            // Receives the converted count.
            int nonEmpCount = 0;
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetCorrNonEmployeesCount",
                CommandType = CommandType.StoredProcedure
            };
            // No startRow or pageSize is sent. The value is a total for the batch that
            // GetCorrNonEmployees pages through with the same branch, form and quarter.
            SqlParameter[] parameters = { 
                                                new SqlParameter("@BRANCHID",branchID),
                                                new SqlParameter("@FORMID",formID),
                                                new SqlParameter("@QUARTER",quarter)
                                           };
            cmd.Parameters.AddRange(parameters);
            // The procedure's single value converted to int.
            nonEmpCount = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return nonEmpCount;
        }

        /// <summary>
        /// Remove a NonEmployee's deductee details from Corr_Form24QTransaction table
        /// </summary>
        /// <param name="branchID">batch branch ID</param>
        /// <param name="formID">batch form ID</param>
        /// <param name="quarter">batch quarter ID</param>
        /// <param name="deducteeSlNo">deductee serial number</param>
        /// <returns>Boolean indication of successful execution</returns>
        public override bool DeleteCorrNonEmployeeDetail(int branchID, int formID, int quarter, int deducteeSlNo)
        {
            // Stays false unless the procedure reports a positive value.
            bool retStatus = false;
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_RemoveCorrNonEmployeeDetail",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] parameters = {
                                            new SqlParameter("@BRANCHID",branchID),
                                            new SqlParameter("@FORMID",formID ),
                                            new SqlParameter("@QUARTER",quarter),
                                            new SqlParameter("@DEDUCTEESLNO",deducteeSlNo)
                                        };
            cmd.Parameters.AddRange(parameters);
            // As in DeleteCorrEmployeeDetail, a returned 1 gives true, and 0 or a negative value
            // gives false. Only the selected value is checked, not affected rows.
            retStatus = Common.ConvertToInt(DB.ExecuteScalar(cmd)) > 0;
            cmd.Dispose();
            return retStatus;
        }

        /// <summary>
        /// Get Non Existing Employee Deductee Details.
        /// </summary>
        /// <param name="startRow">start row of a newly fetched page</param>
        /// <param name="pageSize">no.of rows to fetch</param>
        /// <param name="branchID">batch branch id</param>
        /// <param name="formID">batch form id</param>
        /// <param name="quarter">batch quarter</param>
        /// <param name="name">name for filter purpose</param>
        /// <returns>Non Employees collection</returns>
        public override List<NonEmployee> GetExistingNonEmployees(int startRow, int pageSize, int branchID, int formID, int quarter, string name)
        {
            // Filled from the non-employee collection mapper.
            List<NonEmployee> result = null;
            // Calls USP_TDS_GetExistingDeductees, whose parameters match those
            // GetExistingEmployees sends to its own procedure.
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetExistingDeductees",
                CommandType = CommandType.StoredProcedure
            };
            // name is passed through unchanged, and filtering on it is left to the procedure.
            SqlParameter[] parameters = { 
                                                new SqlParameter("@STARTROW",startRow),
                                                new SqlParameter("@PAGESIZE",pageSize),
                                                new SqlParameter("@BRANCHID",branchID),
                                                new SqlParameter("@FORMID",formID),
                                                new SqlParameter("@QUARTER",quarter),
                                                new SqlParameter("@NAME",name)
                                        };
            cmd.Parameters.AddRange(parameters);
            DbDataReader dr = DB.GetDataReader(cmd);
            // Mapped before the reader is closed.
            result = GetCorrNonEmployeeCollection(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return result;
        }

        /// <summary>
        /// Get No.of Non Existing Employee Deductee Details.
        /// </summary>
        /// <param name="branchID">batch branch id</param>
        /// <param name="formID">batch form id</param>
        /// <param name="quarter">batch quarter</param>
        /// <param name="name">name for filter purpose</param>
        /// <returns>NonEmployees Count</returns>
        public override int GetExistingNonEmployeesCount(int branchID, int formID, int quarter, string name)
        {
            // Receives the converted count.
            int nonEmpCount = 0;
            // The same procedure and four parameters as GetExistingEmployeesCount, so for equal
            // arguments both return the same number.
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetExistingDeducteesCount",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] parameters = { 
                                                new SqlParameter("@BRANCHID",branchID),
                                                new SqlParameter("@FORMID",formID),
                                                new SqlParameter("@QUARTER",quarter),
                                                new SqlParameter("@NAME",name)
                                           };
            cmd.Parameters.AddRange(parameters);
            // Converted from the procedure's single returned value.
            nonEmpCount = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return nonEmpCount;
        }

        /// <summary>
        /// Fetches Updated Non Employees from database.
        /// </summary>
        /// <param name="branchid">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">TDS Quarter ID</param>
        /// <param name="panUpdateItems">Serial nos. of Employees against which deductees PAN has been added</param>
        /// <returns>List of Non Employees Class</returns>
        public override List<NonEmployee> GetUpdatedNonEmployees(int startRow, int pageSize, int branchID, int formID, int quarter, string panUpdateItems)
        {
            // Filled from the non-employee collection mapper.
            List<NonEmployee> result = null;
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetUpdatedNonEmployees",
                CommandType = CommandType.StoredProcedure
            };
            // Same parameter set as GetUpdatedEmployees. panUpdateItems is one string parameter
            // interpreted by the procedure.
            SqlParameter[] parameters = { 
                                                new SqlParameter("@STARTROW",startRow),
                                                new SqlParameter("@PAGESIZE",pageSize),
                                                new SqlParameter("BRANCHID",branchID),
                                                new SqlParameter("@FORMID",formID),
                                                new SqlParameter("@QUARTER",quarter),
                                                new SqlParameter("@PANUPDATEITEMS",panUpdateItems)
                                           };
            cmd.Parameters.AddRange(parameters);
            DbDataReader dr = DB.GetDataReader(cmd);
            // Built while the reader is still open.
            result = GetCorrNonEmployeeCollection(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return result;
        }

        /// <summary>
        /// Fetches Updated Non Employees Count.
        /// </summary>
        /// <param name="branchid">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">TDS Quarter ID</param>
        /// <param name="panUpdateItems">Serial nos. of Employees against which deductees PAN has been added</param>
        /// <returns>Updated non employees count</returns>
        public override int GetUpdatedNonEmployeesCount(int branchID, int formID, int quarter, string panUpdateItems)
        {
            // Receives the converted count.
            int empCount = 0;
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetUpdatedNonEmployeesCount",
                CommandType = CommandType.StoredProcedure
            };
            // Same filters as GetUpdatedNonEmployees without the paging pair, so the same
            // panUpdateItems string gives a total for that paged list.
            SqlParameter[] parameters = { 
                                                new SqlParameter("@BRANCHID",branchID),
                                                new SqlParameter("@FORMID",formID),
                                                new SqlParameter("@QUARTER",quarter),
                                                new SqlParameter("@PANUPDATEITEMS",panUpdateItems)
                                           };
            cmd.Parameters.AddRange(parameters);
            // The procedure's single value converted to int.
            empCount = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return empCount;
        }

        /// <summary>
        /// Updates Non Employee PAN
        /// </summary>
        /// <param name="nonEmployee">NonEmployee to be saved</param>
        /// <param name="financialYear">financial year for which the data is imported</param>
        /// <param name="hasDuplicatePan">bool whether to check pan duplicacy</param>
        /// <returns>Returns updated row count</returns>
        public override int UpdateNonEmployeePAN(NonEmployee nonEmployee, int financialYear, bool hasDuplicatePan)
        {
            // Receives the converted result of the update procedure.
            int n = 0;
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_UpdateCorrNonemployeePAN",
                CommandType = CommandType.StoredProcedure
            };
            // Mirrors UpdateEmployeePAN parameter for parameter and differs only in the procedure
            // it calls. hasDuplicatePan is sent as @ISDUPLICATEPAN, and nonEmployee must be
            // non-null because its properties are read here.
            SqlParameter[] parameters = { 
                                                new SqlParameter("@BRANCHID",nonEmployee.BranchID),
                                                new SqlParameter("@FORMID",nonEmployee.FormType),
                                                new SqlParameter("@QUARTER",nonEmployee.Quarter),
                                                new SqlParameter("@DEDUCTEESERIALNO",nonEmployee.SerialNumber),
                                                new SqlParameter("@NAME",nonEmployee.DeducteeName),
                                                new SqlParameter("@PAN",nonEmployee.PAN),
                                                new SqlParameter("@PANREFERENCE",nonEmployee.PANReference),
                                                new SqlParameter("@UPDATEINDICATOR",nonEmployee.UpdateIndicator),
                                                new SqlParameter("@CORRECTIONSTATUS",nonEmployee.CorrectionStatus),
                                                new SqlParameter("@FINANCIALYEAR",financialYear),
                                                new SqlParameter("@ISDUPLICATEPAN",hasDuplicatePan)
                                           };
            cmd.Parameters.AddRange(parameters);
            // What the returned number means is defined by USP_TDS_UpdateCorrNonemployeePAN. This
            // method only converts it.
            n = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return n;
        }

        /// <summary>
        /// Fetches Updated Non Employee Serial Nos. separated by |.
        /// </summary>
        /// <param name="branchid">Branch ID</param>
        /// <param name="formID">Form ID</param>
        /// <param name="quarter">TDS Quarter ID</param>
        /// <returns>Updated Employees Serial Nos. seprated by '|'</returns>
        public override string GetUpdatedNonEmployeeSlNos(int branchID, int formID, int quarter)
        {
            // Holds the procedure's value as text.
            string r;
            // Calls USP_TDS_GetUpdatedDeducteeSlNos, so a change to that procedure changes what
            // this method returns.
            DbCommand cmd = new SqlCommand()
            {
                CommandText = "USP_TDS_GetUpdatedDeducteeSlNos",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] parameters = { 
                                                new SqlParameter("@BRANCHID",branchID),
                                                new SqlParameter("@FORMID",formID),
                                                new SqlParameter("@QUARTER",quarter)
                                           };
            cmd.Parameters.AddRange(parameters);
            // A null or DBNull scalar becomes an empty string through Convert.ToString, so the
            // result is never null.
            r = Convert.ToString(DB.ExecuteScalar(cmd));
            return r;
        }
        #endregion

        #region Deductee
        /// <summary>
        /// Removes PAN Update done against Employee / Non-Employee Deductee.
        /// </summary>
        /// <param name="branchID">branchID to check in Form24Q</param>
        /// <param name="formID">formID to check in Form24Q</param>
        /// <param name="quarter">quarter to check in Form24Q</param>
        /// <param name="deducteeSlNo">deductee SerialNumber to check in Form24Q</param>
        /// <param name="correctionStatus">CorrectionStatus to check in Corr_Form24QTransaction</param>
        /// <returns>true/false</returns>
        public override bool RemoveDeducteePANUpdate(int branchID, int formID, int quarter, int deducteeSlNo, int correctionStatus)
        {
            // Starts true and is cleared only in the catch. The result therefore reports whether
            // the call threw, not whether any row changed.
            bool retStatus = true;
            // The try covers building the command as well as running it. Any exception along the
            // way, including connection or procedure errors, becomes false, and the exception
            // itself is not passed on.
            try
            {
                DbCommand cmd = new SqlCommand()
                {
                    CommandText = "USP_TDS_RemoveDeducteePANUpdate",
                    CommandType = CommandType.StoredProcedure
                };

                // correctionStatus is sent with the batch keys and the serial number as
                // @CORRECTIONSTATUS, leaving the procedure to select the correction row by status
                // as well.
                SqlParameter[] parameters = { 
                                            new SqlParameter("@BRANCHID",branchID),
                                            new SqlParameter("@FORMID",formID),
                                            new SqlParameter("@QUARTER",quarter),
                                            new SqlParameter("@DEDUCTEESERIALNO",deducteeSlNo),
                                            new SqlParameter("@CORRECTIONSTATUS",correctionStatus)
                                        };
                cmd.Parameters.AddRange(parameters);
                // The rows-affected value from ExecuteNonQuery is not used, so a call that matches
                // no row still returns true.
                DB.ExecuteNonQuery(cmd);
            }
            catch (Exception)
            {
                // Reached on any exception thrown inside the try.
                retStatus = false;
            }
            return retStatus;
        }
        #endregion

        #region Excluded
        /// <summary>
        /// Fetches Excluded NonEmployee from database.
        /// </summary>
        /// <param name="branchID">branchID</param>
        /// <param name="deducteeSlNo">deductee serialnumber</param>
        /// <returns>Excluded NonEmployee</returns>
        public override NonEmployee GetExcludedNonEmployeeDetail(int branchID, int deducteeSlNo)
        {
            // Remains null when no reader or no row comes back, which signals that no excluded
            // record was found.
            NonEmployee retVal = null;
            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetExcludedNonEmployeeDetail"
            };
            // An excluded deductee is looked up by branch and serial number only. Unlike the
            // correction lookups above, no form or quarter is sent.
            SqlParameter[] parameters ={
                                           new SqlParameter("@BRANCHID",branchID),
                                           new SqlParameter("@DEDUCTEESLNO",deducteeSlNo)
                                       };
            cmd.Parameters.AddRange(parameters);
            DbDataReader dr = DB.GetDataReader(cmd);
            // Read is attempted only on a non-null reader, and only the first row is used.
            if (dr != null && dr.Read())
            {
                // The excluded-record mapper reads from the row the reader is positioned on.
                retVal = GetExcludedNonEmployeeDetailFromReader(dr);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();

            return retVal;
        }

        /// <summary>
        /// Returns the PANREFERENCE value from the first row of
        /// USP_TDS_GETPANMAXREFERENCENUMBERFORCB for a branch, with isEmployee sent as a bit
        /// parameter. It reads the column directly instead of using a mapper.
        /// </summary>
        public override string GetMaxPanReferenceForCB(int branchID, bool isEmployee)
        {
            // Returned unchanged when no reader or no row comes back, so callers get an empty
            // string rather than null.
            string pref = "";

            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GETPANMAXREFERENCENUMBERFORCB"
            };
            // Only the branch and the employee flag are sent. No form or quarter narrows the
            // result.
            SqlParameter[] parameters ={new SqlParameter("@branchid",branchID),
                                       new SqlParameter("@ISEMPLOYEE",isEmployee)
                                    };
            cmd.Parameters.AddRange(parameters);
            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null && dr.Read())
            {
                // Read by column name, so the procedure's result must contain a PANREFERENCE
                // column or the reader's indexer throws. A DBNull value becomes an empty string
                // through Convert.ToString.
                pref = Convert.ToString(dr["PANREFERENCE"]);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            // Disposed after the reader is closed, matching the cleanup order used by the other
            // reader-based methods.
            cmd.Dispose();

            return pref;
        }
        #endregion
    }
}
