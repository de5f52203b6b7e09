/*
 * Reads and writes employee and deductee records through SQL Server stored procedures. It also
 * reads and deletes grievance records, using a connection string the caller supplies. Most read
 * methods follow one pattern: build a stored-procedure command, add named parameters, pass it to
 * DB for a reader, data set or scalar, map the result with an EmployeeDAO method, then close the
 * reader and dispose the command. SaveEmployeeDetail and DeleteEmployeeDetail instead open
 * DB.Connection themselves and run several procedures on one SqlCommand inside a single
 * SqlTransaction. Both share UpdateDeducteeStatus, which reuses that same command so the audit
 * write joins the transaction. Inside their try blocks, these two write paths report failure
 * through integer return codes rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
   /// <summary>
   /// SQL Server version of EmployeeDAO. Each override maps one operation onto one stored
   /// procedure, except the save and delete paths, which chain several procedures in one
   /// transaction.
   /// </summary>
   public class SqlEmployee : EmployeeDAO
    {
       
       /// <summary>
       /// GetEmployeesDetail
       /// </summary>
       /// <param name="branchID"></param>
       /// <param name="branchIDs"></param>
       /// <returns></returns>
       public override List<Employee> GetEmployeesDetail(int branchID, string branchIDs = null)
       {
           List<Employee> employees = null;
           DbCommand dbCommand = new SqlCommand
           {
               CommandType = CommandType.StoredProcedure,
               CommandText = "USP_TDS_GetAllEmployee"
           };
           // branchIDs defaults to null. A SqlParameter whose Value is null, unlike DBNull.Value,
           // is not sent to the server, so in that case the procedure works with its own default
           // for @BRANCHIDS.
           dbCommand.Parameters.Add(new SqlParameter("@BranchID", branchID));
           dbCommand.Parameters.Add(new SqlParameter("@BRANCHIDS", branchIDs));
           DbDataReader dbDataReader =  DB.GetDataReader(dbCommand);
           // The inherited mapper reads rows while the reader is still open. The reader is closed
           // only afterwards, so mapping must stay before the cleanup block.
           employees = GetEmployees(dbDataReader);
           // The null check guards only the reader cleanup. The reader is closed before it is
           // disposed, and the command is disposed in either case.
           if (dbDataReader != null)
           {
               dbDataReader.Close();
               dbDataReader.Dispose();
           }
           dbCommand.Dispose();
           return employees;
       }

       /// <summary>
       /// AutoComplete for Employees
       /// </summary>
       /// <param name="branchID"></param>
       /// <param name="prefixText"></param>
       /// <param name="recordCount"></param>
       /// <returns></returns>
       public override List<string> GetAutoCompleteEmployees(int branchID, string prefixText, int recordCount)
       {
           List<string> employees = null;
           DbCommand dbCommand = new SqlCommand()
           {
               CommandType = CommandType.StoredProcedure,
               CommandText = "USP_TDS_GetAllEmpAutoComplete"
           };
           dbCommand.Parameters.Add(new SqlParameter("@BranchID", branchID));
           // prefixText and recordCount are passed through unchanged. Any prefix matching or row
           // limit is applied inside the procedure, not here.
           dbCommand.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
           dbCommand.Parameters.Add(new SqlParameter("@RECORDCOUNT", recordCount));
           DbDataReader dbDataReader = DB.GetDataReader(dbCommand);
           // The strings come from GetEmployeesDetailAutoComplete, which must read the reader
           // before the cleanup below closes it.
           employees = GetEmployeesDetailAutoComplete(dbDataReader);

           if (dbDataReader != null)
           {
               dbDataReader.Close();
               dbDataReader.Dispose();
           }
           dbCommand.Dispose();
        return employees;
       }

       /// <summary>
       /// GetEmployees
       /// </summary>
       /// <param name="startRow"></param>
       /// <param name="pageSize"></param>
       /// <param name="branchID"></param>
       /// <param name="name"></param>
       /// <param name="PAN"></param>
       /// <returns></returns>
       public override List<Employee> GetEmployees(int startRow, int pageSize, int branchID, string name, string PAN,bool IsPensioner, string referenceNo)
       {
           List<Employee> employees = null;
           DbCommand dbCommand = new SqlCommand()
           {
               CommandType = CommandType.StoredProcedure,
               CommandText = "USP_TDS_GetEmployeePaged"
           };
           // startRow and pageSize are sent as given, with no paging arithmetic or bounds check
           // here. For example, startRow 21 with pageSize 10 reaches the procedure exactly as 21
           // and 10.
           dbCommand.Parameters.Add(new SqlParameter("@StartRow", startRow));
           dbCommand.Parameters.Add(new SqlParameter("@PageSize", pageSize));
           dbCommand.Parameters.Add(new SqlParameter("@BranchID", branchID));
           dbCommand.Parameters.Add(new SqlParameter("@NAME", name));
           dbCommand.Parameters.Add(new SqlParameter("@PAN", PAN));
           // The pensioner flag goes out as @EMPTYPE here, while the count method below sends the
           // same flag as @ISPENSIONER. Each name must match its own procedure's declaration, so
           // the two are not interchangeable.
           dbCommand.Parameters.Add(new SqlParameter("@EMPTYPE", IsPensioner));
           dbCommand.Parameters.Add(new SqlParameter("@REFERENCENO", referenceNo));
           DbDataReader dbDataReader = DB.GetDataReader(dbCommand);
           // Uses the same GetEmployees(DbDataReader) mapper as GetEmployeesDetail, so both
           // procedures must return the columns that mapper reads.
           employees = GetEmployees(dbDataReader);

           if (dbDataReader != null)
           {
               dbDataReader.Close();
               dbDataReader.Dispose();
           }
           dbCommand.Dispose();
           return employees;
       }

       /// <summary>
       /// GetEmployeesCount
       /// </summary>
       /// <returns></returns>
       public override int GetEmployeesCount(int branchID, string name, string PAN, bool IsPensioner, string referenceNo)
       {
           // Takes the same filters as the paged GetEmployees above, minus startRow and pageSize,
           // so the two calls can describe one result set and its total size.
           int employeesCount = 0;
           DbCommand dbCommand = new SqlCommand()
           {
               CommandType = CommandType.StoredProcedure,
               CommandText = "USP_TDS_GetEmployeeCount"
           };

           dbCommand.Parameters.Add(new SqlParameter("@BranchID", branchID));
           dbCommand.Parameters.Add(new SqlParameter("@NAME", name));
           dbCommand.Parameters.Add(new SqlParameter("@PAN", PAN));
           dbCommand.Parameters.Add(new SqlParameter("@ISPENSIONER", IsPensioner));
           dbCommand.Parameters.Add(new SqlParameter("@REFERENCENO", referenceNo));
           // The procedure's single scalar result is turned into an int by Common.ConvertToInt.
           employeesCount = Common.ConvertToInt(DB.ExecuteScalar(dbCommand));
           dbCommand.Dispose();
           return employeesCount;
       }

       /// <summary>
       /// GetEmployeeDetail
       /// </summary>
       /// <param name="deducteeID"></param>
       /// <returns></returns>
       public override Employee GetEmployeeDetail(int deducteeID)
       {
           Employee employee = null;
           DbCommand dbCommand = new SqlCommand()
           {
               CommandType = CommandType.StoredProcedure,
               CommandText = "USP_TDS_GetEmployeeOnDeducteeID"
           };

           dbCommand.Parameters.Add(new SqlParameter("@DeducteeID", deducteeID));
           DbDataReader dbDataReader = DB.GetDataReader(dbCommand);

           // Read() is called only once, so only the first row is mapped and any further rows are
           // ignored. An empty result leaves employee null, and null is what the caller receives.
           if (dbDataReader != null && dbDataReader.Read())
           {
               employee = GetEmployeeDetailFromReader(dbDataReader);
           }

           if (dbDataReader != null)
           {
               dbDataReader.Close();
               dbDataReader.Dispose();
           }
           dbCommand.Dispose();
           return employee;
       }

       /// <summary>
       /// SaveEmployeeDetail
       /// </summary>
       /// <param name="employee"></param>
       /// <param name="isDeducteeAnEmployee"></param>
       /// <returns></returns>
       /// <remarks>
       /// Returns
       /// the saved employee ID -- Record Saved
       /// 0 -- Duplicate Record
       /// -5 -- Error on Saving Deductee Audit
       /// </remarks>
       public override int SaveEmployeeDetail(Employee employee, bool isDeducteeAnEmployee,bool isMelriNix)
       {
           // The connection comes from DB.Connection and is opened here, outside the try. A
           // failure to open therefore reaches the caller as an exception, not a return code. The
           // finally block closes and disposes this connection.
           SqlConnection dbConnection = (SqlConnection)DB.Connection;
           dbConnection.Open();
           SqlTransaction  dbTransaction = dbConnection.BeginTransaction();
           
           // One command bound to the connection and transaction is reused for every procedure in
           // the save. Each step clears Parameters and swaps CommandText, so no parameter from a
           // previous procedure is carried into the next.
           SqlCommand dbCommand = new SqlCommand();
           dbCommand.CommandType = CommandType.StoredProcedure;
           dbCommand.Connection = dbConnection;
           dbCommand.Transaction = dbTransaction;
           
           // Holds the caller's result. It stays 0 when the deductee step yields no positive ID.
           // It takes the employee procedure's result as-is when that result is not positive, and
           // becomes -5 when the audit update fails.
           int returnValue = 0;
           // -1 marks "not produced yet" for both IDs. They change only when a procedure returns a
           // value.
           int deducteeID = -1;
           int employeeID = -1;
         
           try
           {
               //USP_TDS_SaveDeducteeDetail
               dbCommand.Parameters.Clear();
               dbCommand.CommandText = "USP_TDS_SaveDeducteeDetail";
                
               dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", employee.BranchID));
               // employee.DeducteeID is sent as supplied. The COM ID step further down treats -1
               // as a deductee being created.
               dbCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", employee.DeducteeID));
               dbCommand.Parameters.Add(new SqlParameter("@ISDEDUCTEEANEMPLOYEE", isDeducteeAnEmployee));
               // Salutation is an enum and travels as its numeric value.
               dbCommand.Parameters.Add(new SqlParameter("@SALUTATION", (int)employee.Salutation));
               dbCommand.Parameters.Add(new SqlParameter("@NAME", employee.DeducteeName));
               dbCommand.Parameters.Add(new SqlParameter("@PAN", employee.PAN));
               dbCommand.Parameters.Add(new SqlParameter("@PANREFERENCE", employee.PANReference));
               dbCommand.Parameters.Add(new SqlParameter("@ADDRESS1", employee.Address1));
               dbCommand.Parameters.Add(new SqlParameter("@ADDRESS2", employee.Address2));
               dbCommand.Parameters.Add(new SqlParameter("@ADDRESS3", employee.Address3));
               dbCommand.Parameters.Add(new SqlParameter("@ADDRESS4", employee.Address4));
               dbCommand.Parameters.Add(new SqlParameter("@ADDRESS5", employee.Address5));
               dbCommand.Parameters.Add(new SqlParameter("@STATEID", employee.StateID));
               dbCommand.Parameters.Add(new SqlParameter("@PINCODE", employee.PinCode));
               dbCommand.Parameters.Add(new SqlParameter("@REFERENCENO", employee.ReferenceNumber));
               dbCommand.Parameters.Add(new SqlParameter("@PHONENO", employee.PhoneNumber));
               dbCommand.Parameters.Add(new SqlParameter("@EMAILADDRESS", employee.EmailAddress));
               dbCommand.Parameters.Add(new SqlParameter("@PANSTATUS", employee.PanStatus));
               dbCommand.Parameters.Add(new SqlParameter("@EMPTYPE", employee.IsPensioner));
               // The isMelriNix argument is sent under the name @ISSB.
               dbCommand.Parameters.Add(new SqlParameter("@ISSB", isMelriNix));
               // The scalar is taken as the deductee ID. Any result not above 0 skips every later
               // procedure and rolls back, with returnValue still 0.
               deducteeID = Common.ConvertToInt(dbCommand.ExecuteScalar());

               if (deducteeID > 0)
               {
                   // USP_TDS_SaveEmployeeDetail
                   dbCommand.Parameters.Clear();
                   dbCommand.CommandText = "USP_TDS_SaveEmployeeDetail";
                   
                   dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", employee.BranchID)); 
                   dbCommand.Parameters.Add(new SqlParameter("@EMPLOYEEID", employee.EmployeeID));
                   // Links the employee row to the ID the deductee procedure just returned, not to
                   // employee.DeducteeID. A deductee sent as -1 is therefore joined by its real
                   // new ID.
                   dbCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
                   dbCommand.Parameters.Add(new SqlParameter("@DESIGNATION", employee.Designation));
                   dbCommand.Parameters.Add(new SqlParameter("@EMPLOYMENTFROM", employee.EmploymentFrom));
                   dbCommand.Parameters.Add(new SqlParameter("@EMPLOYMENTTO", employee.EmploymentTo));
                   dbCommand.Parameters.Add(new SqlParameter("@GENDER", employee.Gender));
                   dbCommand.Parameters.Add(new SqlParameter("@ISSENIORCITIZEN", employee.SeniorCitizen));
                   dbCommand.Parameters.Add(new SqlParameter("@REFERENCENO", employee.ReferenceNumber));
                   
                   // Account number and PPO number are sent only for pensioners. For other
                   // employees the procedure receives neither parameter.
                   if (employee.IsPensioner)
                   {
                       dbCommand.Parameters.Add(new SqlParameter("@ACCOUNTNO", employee.AccountNo));
                       dbCommand.Parameters.Add(new SqlParameter("@PPONUMBER",employee.PPONumber));
                   }
                   // Date of birth is passed only when isMelriNix is set; without the flag the
                   // procedure gets no @DATEOFBIRTH parameter.
                   if (isMelriNix)
                   dbCommand.Parameters.Add(new SqlParameter("@DATEOFBIRTH", employee.DateofBirth));
                   // Convert.ToInt32 turns a null scalar into 0 but throws InvalidCastException on
                   // DBNull. That exception is handled by the catch block below, which rolls back.
                   employeeID = Convert.ToInt32(dbCommand.ExecuteScalar());
                   returnValue = employeeID; ;
                   // Only a positive employee ID moves on to the audit steps. Otherwise the
                   // deductee insert is rolled back and the non-positive value itself is returned.
                   if (employeeID > 0)
                   {
                       // Save Audit for the Deductee
                       if (employee.DeducteeAudit != null)
                       {
                           //Update COM ID
                           if (employee.DeducteeID == -1 || (isMelriNix && employee.COMID == null))
                           {
                               // Runs only inside the audit branch, so it is skipped when
                               // DeducteeAudit is null. It fires for a deductee sent as -1 or,
                               // when isMelriNix is set, for one with no COMID. @EMPLOYEEID is the
                               // ID just returned. @COMID is added only when COMID is non-null, so
                               // in the isMelriNix case the procedure gets no @COMID parameter at
                               // all.
                               dbCommand.Parameters.Clear();
                               dbCommand.CommandText = "USP_TDS_SaveEmployeeCOMID";

                               dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", employee.BranchID));
                               dbCommand.Parameters.Add(new SqlParameter("@EMPLOYEEID", returnValue));
                               if (employee.COMID != null)
                               dbCommand.Parameters.Add(new SqlParameter("@COMID", employee.COMID));
                               // The affected row count is not inspected. Only an exception from
                               // this procedure would stop the save.
                               dbCommand.ExecuteNonQuery();
                               
                           }
                           // Points the audit at the deductee ID from the first procedure,
                           // overwriting any RecordID on the caller's Audit object. The caller
                           // sees this change after the method returns.
                           employee.DeducteeAudit.RecordID = deducteeID;
                           // UpdateDeducteeStatus runs on the same command and transaction. Its
                           // write is therefore committed or rolled back together with the
                           // deductee and employee rows. A false result undoes all of them and
                           // turns the return into -5.
                           if (UpdateDeducteeStatus(dbCommand, employee.DeducteeAudit))
                           {
                               dbTransaction.Commit();
                               return returnValue;
                           }
                           returnValue = -5;
                           dbTransaction.Rollback();
                           return returnValue;
                       }
                       else
                       {
                           // Without an audit object, neither the COM ID step nor the status
                           // update runs, and the deductee and employee rows are committed as they
                           // are.
                           dbTransaction.Commit();
                           return returnValue;
                       }
                   }
                   else
                   {
                       dbTransaction.Rollback();
                       return returnValue;
                   }
               }
               else
               {
                   // Reached when the deductee procedure gave 0 or less. Nothing is kept, and 0 is
                   // returned.
                   dbTransaction.Rollback();
                   return returnValue;
               }
           }
           catch(Exception)
           {
               // Any exception from the procedures rolls everything back. The caller then gets
               // 0 when returnValue held a saved employee ID, since nothing was kept, or else
               // whatever returnValue held at that point.
               dbTransaction.Rollback();
               return returnValue > 0 ? 0 : returnValue;
           }
           finally
           {
               // The finally block also runs after every early return inside the try. The
               // connection is closed and disposed on each path through the method.
               if (dbConnection.State != ConnectionState.Closed)
               {
                   dbConnection.Close();
               }
               dbConnection.Dispose();
           }
           
       }

       /// <summary>
       /// Update Deductee Status
       /// </summary>
       /// <param name="cmd"></param>
       /// <param name="audit"></param>
       /// <returns></returns>
       public bool UpdateDeducteeStatus(SqlCommand cmd, Audit audit)
       {
           // Expects cmd to be bound already to an open connection; both callers here also attach
           // their transaction. The method clears cmd's parameters and overwrites its CommandText,
           // so a caller issuing another procedure afterwards must reset both, as
           // DeleteEmployeeDetail does.
           bool success = true;
           try
           {
               cmd.Parameters.Clear();
               cmd.CommandText = "USP_TDS_UpdateDeducteeStatus";
               cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", audit.RecordID));
               cmd.Parameters.Add(new SqlParameter("@USERID", audit.UserID));
               // @ISEMPLOYEE is fixed to true for every call made through this method.
               cmd.Parameters.Add(new SqlParameter("@ISEMPLOYEE", true));
               // AuditType is an enum and is sent as its numeric value.
               cmd.Parameters.Add(new SqlParameter("@AUDITTYPE", (int)audit.AuditType));
               cmd.Parameters.Add(new SqlParameter("@AUDITDATE", audit.AuditDate));
               cmd.Parameters.Add(new SqlParameter("@AUDITREMARKS", audit.AuditRemarks));
               // Success means the scalar converts to more than 0. A null scalar converts to 0 and
               // counts as failure.
               success =  Convert.ToInt32(cmd.ExecuteScalar()) > 0;
           }
           catch (Exception)
           {
               // Any exception, including a SqlException from the procedure, is swallowed and
               // reported as false. The caller decides whether to roll back.
               success = false;
           }
           return success;
       }
      

       /// <summary>
       /// DeleteEmployeeDetail
       /// </summary>
       /// <param name="deducteeID"></param>
       /// <returns></returns>
       /// <remarks>
       /// Returns 
       /// 1 -- On Success
       /// -3 -- On Failure
       /// </remarks>
       public override int DeleteEmployeeDetail(int deducteeID, Audit audit)
       {
           // Stays -3 unless the delete procedure returns a value. An audit failure, or an
           // exception thrown before that assignment, therefore yields -3.
           int returnValue = -3;
           
           SqlConnection dbConnection = (SqlConnection)DB.Connection;
           dbConnection.Open();
           SqlTransaction dbTransaction = dbConnection.BeginTransaction();

           SqlCommand dbCommand = new SqlCommand();
           dbCommand.CommandType = CommandType.StoredProcedure;
           dbCommand.Connection = dbConnection;
           dbCommand.Transaction = dbTransaction;

           try
           {
               // The audit update runs first, on the same transaction. A failed audit prevents the
               // delete, and a failed delete undoes the audit.
               if (audit != null)
               {
                   if (!UpdateDeducteeStatus(dbCommand, audit))
                   {
                       dbTransaction.Rollback();
                       return -3;
                   }
               }

               // UpdateDeducteeStatus leaves its own parameters on the command, including
               // @DEDUCTEEID. Clearing first avoids sending that name twice.
               dbCommand.Parameters.Clear();
               dbCommand.CommandText = "USP_TDS_DeleteEmployee";
               dbCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
               returnValue = Common.ConvertToInt(dbCommand.ExecuteScalar());
               // A positive result is normalised to 1; for example, a result of 3 returns 1. On
               // the other branch the procedure's own value is kept, so a result of 0 is returned
               // as 0.
               if (returnValue > 0)
               {
                   dbTransaction.Commit();
                   returnValue = 1;
               }
               else
               {
                   dbTransaction.Rollback();
               }
           }
           catch (Exception)
           {
               // An exception from the delete procedure rolls back the audit update too. The
               // caller gets -3 if ExecuteScalar threw before assigning, or otherwise the value
               // already stored.
               dbTransaction.Rollback();
               return returnValue;
           }
           finally
           {
               if (dbConnection.State != ConnectionState.Closed)
               {
                   dbConnection.Close();
               }
               dbConnection.Dispose();
           }
           return returnValue;
       }

       /// <summary>
       /// Get Employee Max PAN Reference For AutoNumber generation
       /// </summary>
       /// <returns></returns>
       /// <remarks>
       /// Returns the max pan reference if in numeric.
       /// </remarks>
       public override int GetEmployeeMaxPanReference()
       {
           int maxRefernce = 0;
           DbCommand dbCommand = new SqlCommand
          {
              CommandType = CommandType.StoredProcedure,
              CommandText = "USP_TDS_GetPanMaxReferenceNumber"
          };
           // The value is the string "1", so SqlParameter infers a string type for @IsNumeric
           // rather than a bit or int type.
           SqlParameter prmIsNumeric = new SqlParameter("@IsNumeric", "1");
           dbCommand.Parameters.Add(prmIsNumeric);
           DbDataReader dbDataReader = DB.GetDataReader(dbCommand);
           // Starts at 0 and is then replaced by whatever GetEmployeeMaxReferenceFromReader
           // derives from the reader.
           maxRefernce = GetEmployeeMaxReferenceFromReader(dbDataReader);


           if (dbDataReader != null)
           {
               dbDataReader.Close();
               dbDataReader.Dispose();
           }
           dbCommand.Dispose();
           return maxRefernce;
       }
       /// <summary>
       ///Get Employee 
       /// </summary>
       /// <returns></returns>
       public override List<Employee> GetEmployees(int pageIndex, int pageSize, int branchID, string lockedQuarters, bool IsQuarterLocked)
       {
           List<Employee> employees = null;
           DbCommand dbCommand = new SqlCommand()
           {
               CommandType = CommandType.StoredProcedure,
               CommandText = "USP_TDS_GetEmployeesForBulkDelete"
           };
           // This overload sends @PAGEINDEX rather than @StartRow, and it maps rows with
           // GetEmployeeCollectionBulkDelete, a different mapper from the paged search.
           dbCommand.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
           dbCommand.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
           dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
           // lockedQuarters is passed as a single string. Its format is interpreted only by the
           // procedure.
           dbCommand.Parameters.Add(new SqlParameter("@LOCKEDQUARTERS", lockedQuarters));
           dbCommand.Parameters.Add(new SqlParameter("@ISQUARTERLOCKED", IsQuarterLocked));
           DbDataReader dbDataReader = DB.GetDataReader(dbCommand);
           employees = GetEmployeeCollectionBulkDelete(dbDataReader);

           if (dbDataReader != null)
           {
               dbDataReader.Close();
               dbDataReader.Dispose();
           }
           dbCommand.Dispose();
           return employees;
       }

       /// <summary>
       /// GetEmployeesCount
       /// </summary>
       /// <returns></returns>
       public override int GetEmployeesCount(int branchID, string lockedQuaters, bool IsQuarterLocked)
       {
           // Takes the same branch and locked-quarter filters as the bulk-delete listing above,
           // minus the paging values. The argument spelled lockedQuaters goes out as
           // @LOCKEDQUARTERS.
           int employeesCount = 0;
           DbCommand dbCommand = new SqlCommand()
           {
               CommandType = CommandType.StoredProcedure,
               CommandText = "USP_TDS_GetEmployeesCountForBulkDelete"
           };

           dbCommand.Parameters.Add(new SqlParameter("@BranchID", branchID));
           dbCommand.Parameters.Add(new SqlParameter("@LOCKEDQUARTERS", lockedQuaters));
           dbCommand.Parameters.Add(new SqlParameter("@ISQUARTERLOCKED", IsQuarterLocked));
           employeesCount = Common.ConvertToInt(DB.ExecuteScalar(dbCommand));
           dbCommand.Dispose();
           return employeesCount;
       }

       public override int GetDeducteePANCount(int deducteeID, string pan, int branchID, bool isEmployee)
       {
           int count =0;
           DbCommand dbCommand = new SqlCommand()
           {
               CommandType = CommandType.StoredProcedure,
               CommandText = "USP_TDS_GetDeducteePANCount"
           };

           dbCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
           dbCommand.Parameters.Add(new SqlParameter("@PAN", pan));
           dbCommand.Parameters.Add(new SqlParameter("@BranchID", branchID));
           dbCommand.Parameters.Add(new SqlParameter("@ISEMPLOYEE", isEmployee));
           // The count procedure's scalar is converted with Common.ConvertToInt. deducteeID, pan,
           // branchID and isEmployee are all sent unchanged.
           count = Common.ConvertToInt(DB.ExecuteScalar(dbCommand));
           dbCommand.Dispose();
           return count;
       }

       public override bool UpdatePanStatus(int deducteeeID, string panStatus)
       {
           bool success = false;
           DbCommand dbCommand = new SqlCommand()
           {
               CommandType = CommandType.StoredProcedure,
               CommandText = "USP_TDS_UpdatePanStatus"
           };
           dbCommand.Parameters.Add(new SqlParameter("@DEUCTEEID", deducteeeID));
           dbCommand.Parameters.Add(new SqlParameter("@PANSTATUS", panStatus));
           // Returns true only when DB.ExecuteNonQuery reports more than zero affected rows.
           success = (DB.ExecuteNonQuery(dbCommand) > 0);
           dbCommand.Dispose();
           return success;
       }


       public override List<Employee> GetDeducteeDetail(string branchIDs, bool IsValid)
       {
           // Starts as an empty list, so a null reader gives the caller an empty list rather than
           // null, unlike GetEmployeesDetail.
           List<Employee> colEmployee = new List<Employee>();
           DbCommand dbCommand = new SqlCommand()
           {
               CommandText = "USP_TDS_GetDeducteeIDs",
               CommandType = CommandType.StoredProcedure
           };
           // The comma-style branchIDs string travels under the singular name @BRANCHID.
           dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchIDs));
           dbCommand.Parameters.Add(new SqlParameter("@ISVALID", IsValid));
           DbDataReader dbDataReader = DB.GetDataReader(dbCommand);
           if (dbDataReader != null)
           {
               colEmployee = GetDeducteeCollectionFromReader(dbDataReader);
           }
           if (dbDataReader != null)
           {
               dbDataReader.Close();

               dbCommand.Dispose();
           }
           return colEmployee;
       }


       public override List<Employee> GetEmployeeSNo(string branchIDs)
       {
           // Starts empty for the same reason as in GetDeducteeDetail: a null reader still returns
           // a list.
           List<Employee> colEmployee = new List<Employee>();
           DbCommand dbCommand = new SqlCommand()
           {
               CommandText = "USP_TDS_GetEmpSNos",
               CommandType = CommandType.StoredProcedure
           };
           dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchIDs));
           DbDataReader dbDataReader = DB.GetDataReader(dbCommand);
           if (dbDataReader != null)
           {
               colEmployee = GetEmployeeSNoCollectionFromReader(dbDataReader);
           }
           if (dbDataReader != null)
           {
               dbDataReader.Close();

               dbCommand.Dispose();
           }
           return colEmployee;
       }

       public override List<string> GetEmployeeRefNoForAutoComplete(int branchID, bool IsPensioner, string prefixText, int recordCount, bool IsFromDeduction)
       {
           // Starts empty, so a result with no rows gives an empty list.
           List<string> employeeRefNos = new List<string>();
           DbCommand dbCommand = new SqlCommand()
           {
               CommandType = CommandType.StoredProcedure,
               CommandText = "USP_TDS_GetAllEmpRefNoAutoComplete"
           };

           dbCommand.Parameters.Add(new SqlParameter("@BranchID", branchID));
           dbCommand.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
           dbCommand.Parameters.Add(new SqlParameter("@RECORDCOUNT", recordCount));
           dbCommand.Parameters.Add(new SqlParameter("@ISPENSIONER", IsPensioner));
           dbCommand.Parameters.Add(new SqlParameter("@ISFROMDEDUCTION", IsFromDeduction));

           DbDataReader dbDataReader = DB.GetDataReader(dbCommand);
           // Each row becomes one JSON-style string from AutoCompleteItem, with the reference
           // number as First and the deductee name as Second.
           while (dbDataReader.Read())
           {
               // For a DBNull column, ToString() and Convert.ToString both yield an empty string,
               // so a missing name or reference still produces an entry.
               employeeRefNos.Add(AutoCompleteItem(dbDataReader["REFERENCENO"].ToString(), Convert.ToString(dbDataReader["DEDUCTEENAME"])));
           }

           if (dbDataReader != null)
           {
               dbDataReader.Close();
               dbDataReader.Dispose();
           }

           dbCommand.Dispose();
           return employeeRefNos;
       }

       /// <summary>
       /// Builds {"First":"&lt;value&gt;","Second":"&lt;id&gt;"} with the values escaped
       /// as JSON string content. For example, value "E12" and id "Ram" give
       /// {"First":"E12","Second":"Ram"}.
       /// </summary>
       private string AutoCompleteItem(string value, string id)
       {
           // Doubled braces in the format string produce literal { and }. JavaScriptStringEncode
           // escapes quotes and control characters without adding outer quotes, which the format
           // supplies. For example, A"B becomes A\"B.
           return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));
       }

       /// <summary>Gets the salary employee ids based on its reference number.</summary>
       /// <param name="branchCodes">The branch codes.</param>
       /// <param name="isEmployee">if set to <c>true</c> [is employee].</param>
       /// <returns></returns>
       public override DataTable  GetEmployeeIDBasedOnReference(string branchCodes, bool isEmployee)
       {
           // The using block disposes the command once the data set has been fetched, and only the
           // first table is handed back.
           using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetEmployeeIDBasedonReference"))
           {
               dbCommand.CommandType = CommandType.StoredProcedure;
               dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
               dbCommand.Parameters.Add(new SqlParameter("@ISEMPLOYEE", isEmployee));

               return DB.GetDataSet(dbCommand).Tables[0];
           }
       }

       /// <summary>Gets the max employee pan in string format.</summary>
       /// <returns></returns>
       public override DataTable GetEmployeeMaxPanRef()
       {
           // Takes no parameters and returns the first table from the procedure's data set.
           using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetAllEmployeePanReference"))
           {
               dbCommand.CommandType = CommandType.StoredProcedure;
               return DB.GetDataSet(dbCommand).Tables[0];
           }
       }

       /// <summary>
       /// Gets the employee maximum serial no.
       /// </summary>
       /// <returns></returns>
       public override DataTable GetEmployeeSerialNo(string branchcodes)
       {
           using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetEmpMaxSrNo"))
           {
               dbCommand.CommandType = CommandType.StoredProcedure;
               // branchcodes is sent as one string under @BRANCHCODES, and the first table is
               // returned.
               dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchcodes));

               return DB.GetDataSet(dbCommand).Tables[0];
           }
       }

       public override DataTable GetAllEmployeePaged(int startIndex, int pageSize, string referenceno)
       {
           DbCommand dbCommand = new SqlCommand()
           {
               CommandText = "USP_TDS_GetAllEmployeePaged",
               CommandType = CommandType.StoredProcedure
           };
           // startIndex is sent as @PAGEINDEX, so whether it counts rows or pages is settled by
           // the procedure.
           dbCommand.Parameters.Add(new SqlParameter("@PAGEINDEX", startIndex));
           dbCommand.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
           dbCommand.Parameters.Add(new SqlParameter("@REFERENCENO", referenceno));
           return DB.GetDataSet(dbCommand).Tables[0];
       }

       public override int GetAllEmployeeCount(string referenceNo)
       {
           DbCommand cmd = new SqlCommand()
           {
               CommandText = "USP_TDS_GetAllEmployeeCount",
               CommandType = CommandType.StoredProcedure
           };
           cmd.Parameters.Add(new SqlParameter("@REFERENCENO", referenceNo));
           // The count procedure takes the same reference filter as GetAllEmployeePaged, and its
           // scalar is converted with Common.ConvertToInt.
           return Common.ConvertToInt(DB.ExecuteScalar(cmd));
       }

       public override List<Employee> GetEmployee(int startIndex, int pageSize, string branch, string name, string pan)
       {
           List<Employee> colitems = new List<Employee>();
           DbCommand cmd = new SqlCommand()
           {
               CommandText = "USP_TDS_GetDeducteeForTransfer",
               CommandType = CommandType.StoredProcedure
           };
           cmd.Parameters.Add(new SqlParameter("@PAGEINDEX", startIndex));
           cmd.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
           cmd.Parameters.Add(new SqlParameter("@BRANCH", branch));
           cmd.Parameters.Add(new SqlParameter("@NAME", name));
           cmd.Parameters.Add(new SqlParameter("@PAN", pan));
           DbDataReader objdr = DB.GetDataReader(cmd);
           if (objdr != null)
           {
               while (objdr.Read())
               {
                   // Only branch, deductee ID, name and PAN are filled in; every other Employee
                   // property keeps its default. The NAME column maps to DeducteeName.
                   colitems.Add(new Employee()
                   {
                        BranchID = Common.ConvertToInt(objdr["BRANCHID"]),
                         Branch = Common.ConvertToString(objdr["BRANCH"]),
                        DeducteeID = Common.ConvertToInt(objdr["DEDUCTEEID"]),
                        DeducteeName = Common.ConvertToString(objdr["NAME"]),
                        PAN = Common.ConvertToString(objdr["PAN"])
                   });
               }
           }
           if (objdr != null)
           {
               objdr.Close();
               objdr.Dispose();
           }
           cmd.Dispose();
           return colitems;
       }

       public override bool EmployeeTransferToPensioner(int deducteeId)
       {
           // The initial true is always replaced, either by the row-count test or by the catch.
           bool success = true;
           try
           {
               SqlCommand cmd = new SqlCommand()
               {
                   CommandText = "USP_TDS_EMPLOYEETRANSFERTOPENSIONER",
                   CommandType = CommandType.StoredProcedure
               };
               cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeId));
               // Runs outside any transaction. The result is true only if more than zero rows were
               // affected, and any exception becomes false.
               success = (DB.ExecuteNonQuery(cmd) > 0);
           }
           catch (Exception)
           {
               success = false;
           }
           return success;
       }

       public override List<GrievanceAddressal> GetGrievance(int startRow, int pageSize, string name, string PAN, string referenceNo, int corrTypeID, string branchCode, int statusID, int formID, int finYear, bool fromShwNotClosed, string newConstring)
       {
           List<GrievanceAddressal> grievances = null;
           DbCommand dbCommand = new SqlCommand()
           {
               CommandType = CommandType.StoredProcedure,
               CommandText = "USP_TDS_GetGrievancePaged"
           };
           dbCommand.Parameters.Add(new SqlParameter("@StartRow", startRow));
           dbCommand.Parameters.Add(new SqlParameter("@PageSize", pageSize));
           dbCommand.Parameters.Add(new SqlParameter("@NAME", name));
           dbCommand.Parameters.Add(new SqlParameter("@PAN", PAN));
           dbCommand.Parameters.Add(new SqlParameter("@REFERENCENO", referenceNo));
           dbCommand.Parameters.Add(new SqlParameter("@CORRECTIONTYPEID", corrTypeID));
           dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODE", branchCode));
           dbCommand.Parameters.Add(new SqlParameter("@STATUS", statusID));
           dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
           dbCommand.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
           // fromShwNotClosed is sent under the name @ISCLOSEDCLK.
           dbCommand.Parameters.Add(new SqlParameter("@ISCLOSEDCLK", fromShwNotClosed));

           // Each grievance method passes the caller's newConstring to DB together with its
           // command.
           DbDataReader dbDataReader = DB.GetDataReader(dbCommand, newConstring);
           grievances = GetCorrectionPaged(dbDataReader);

           if (dbDataReader != null)
           {
               dbDataReader.Close();
               dbDataReader.Dispose();
           }
           dbCommand.Dispose();
           return grievances;
       }

       public override GrievanceAddressal GetGrievanceDetail(int grievanceID, string newConstring)
       {
           GrievanceAddressal grievance = null;
           DbCommand dbCommand = new SqlCommand()
           {
               CommandType = CommandType.StoredProcedure,
               CommandText = "USP_TDS_GetGrievanceOnGrievanceID"
           };

           dbCommand.Parameters.Add(new SqlParameter("@CORRECTIONID", grievanceID));
           DbDataReader dbDataReader = DB.GetDataReader(dbCommand, newConstring);

           // Like GetEmployeeDetail, maps only the first row. grievanceID goes out as
           // @CORRECTIONID, and an empty result returns null.
           if (dbDataReader != null && dbDataReader.Read())
           {
               grievance = GetGrievanceDetailFromReader(dbDataReader);
           }

           if (dbDataReader != null)
           {
               dbDataReader.Close();
               dbDataReader.Dispose();
           }
           dbCommand.Dispose();
           return grievance;
       }

       public override int DeleteGrievanceDetail(int grievanceID, string newConstring)
       {
           int returnValue = -3;

           try
           {
               DbCommand dbCommand = new SqlCommand()
               {
                   CommandType = CommandType.StoredProcedure,
                   CommandText = "USP_TDS_DELETEGRIEVANCE"
               };
               dbCommand.Parameters.Add(new SqlParameter("@CORRECTIONID", grievanceID));
               // Runs without a transaction. A positive result becomes 1; for example, 2 returns
               // 1. A zero or negative result is returned as-is.
               returnValue = Common.ConvertToInt(DB.ExecuteScalar(dbCommand, newConstring));
               if (returnValue > 0)
               {
                   returnValue = 1;
               }
           }
           catch (Exception)
           {
               // An exception before the assignment returns -3; otherwise the value already stored
               // is returned.
               return returnValue;
           }
           return returnValue;
       }

       public override List<GrievanceAddressal> GetDesDateTime(int grievanceID, string newConstring)
       {
           List<GrievanceAddressal> DesItems = null;
           DbCommand dbCommand = new SqlCommand()
           {
               CommandType = CommandType.StoredProcedure,
               CommandText = "USP_TDS_GetDesDateTime"
           };

           dbCommand.Parameters.Add(new SqlParameter("@CORRECTIONID", grievanceID));
           DbDataReader dbDataReader = DB.GetDataReader(dbCommand, newConstring);
           // GetCorrDesDateTime maps the reader into the list before the cleanup below closes it.
           DesItems = GetCorrDesDateTime(dbDataReader);

           if (dbDataReader != null)
           {
               dbDataReader.Close();
               dbDataReader.Dispose();
           }
           dbCommand.Dispose();
           return DesItems;
       }

       public override List<GrievanceAddressal> GetCorrType(string newConstring)
       {
           List<GrievanceAddressal> returnValue = null;
           DbCommand dbCommand = new SqlCommand()
           {
               CommandType = CommandType.StoredProcedure,
               CommandText = "USP_TDS_GetCorrType"
           };

           DbDataReader dbDataReader = DB.GetDataReader(dbCommand, newConstring);
           // Calls the GetCorrType(DbDataReader) overload, a different method from this
           // string-parameter one, so this is not recursion.
           returnValue = GetCorrType(dbDataReader);

           if (dbDataReader != null)
           {
               dbDataReader.Close();
               dbDataReader.Dispose();
           }
           dbCommand.Dispose();
           return returnValue;
       }

    }

}
