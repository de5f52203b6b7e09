/*
 * Reads and writes company branches, and the user and import rows tied to them, on SQL Server by
 * building stored-procedure commands and passing them to DB's GetDataReader, ExecuteScalar,
 * ExecuteNonQuery or GetDataSet calls, or by running them on the connection taken from
 * DB.Connection. Read methods create a command, fetch a reader, map rows into CompanyBranch,
 * UserBranch, GrievanceAddressal or string lists, and close the reader where they do so
 * explicitly. Multi-step writes open DB.Connection themselves, begin one SqlTransaction, run each
 * procedure on a single reused command, and commit when their steps finish without failing,
 * otherwise roll back. SaveCompanyBranch and UpdateCompanyBranchDetail derive per-year database
 * names from the current database name and a list of years, so a changed branch code is sent to
 * each of those databases.
 */
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.TDS.BusinessObjects;
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Holds no fields, so every call builds its own commands and nothing is shared between calls
    /// except what DB provides.
    /// </summary>
    public class SqlCompanyBranch : CompanyBranchDAO
    {
        #region Public_Methods

        /// <summary>
        /// Lists the branches returned by USP_TDS_GetCompanyBranch; mapping is left to
        /// GetCompanyBranchesFromReader, and the reader is closed and disposed only after the list
        /// is built because the mapping reads from it.
        /// </summary>
        public override List<CompanyBranch> GetCompanyBranchesDetail()
        {
            List<CompanyBranch> lstCompanyBranch = null;
            
            DbCommand dcmdCompanyBranch = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetCompanyBranch" 
            };
            DbDataReader drdrCompanyBranch = DB.GetDataReader(dcmdCompanyBranch);

            lstCompanyBranch = GetCompanyBranchesFromReader(drdrCompanyBranch);

            // The null check covers the case where no reader comes back; Close runs before
            // Dispose.
            if (drdrCompanyBranch != null)
            {
                drdrCompanyBranch.Close();
                drdrCompanyBranch.Dispose();
            }
            dcmdCompanyBranch.Dispose();

            return lstCompanyBranch;
        }

        /// <summary>
        /// Returns one page of branches; startRow and pageSize are passed through as given, so no
        /// paging arithmetic or bounds check is done here. branchID is always sent, while a name or
        /// code filter equal to the empty string is left out of the parameter list.
        /// </summary>
        public override List<CompanyBranch> GetCompanyBranchesDetailPaged(int startRow, int pageSize, int branchID, string branchName, string branchCode)
        {
            List<CompanyBranch> lstCompanyBranch = null;
            
            SqlCommand sqlCommany = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetCompanyBranchPaged"
            };
            sqlCommany.Parameters.Add("@StartRow", SqlDbType.Int).Value = startRow;
            sqlCommany.Parameters.Add("@pageSize", SqlDbType.Int).Value = pageSize;
            sqlCommany.Parameters.Add("@BRANCHID",SqlDbType.Int).Value = branchID;
            // Keep these two conditions in step with GetCompanyBranchesDetailCount so the total is
            // counted under the same filters as the page.
            if (branchName != "")
                sqlCommany.Parameters.Add("@BRANCHNAME", SqlDbType.VarChar).Value = branchName;
            if (branchCode != "")
                sqlCommany.Parameters.Add("@BRANCHCODE",SqlDbType.VarChar ).Value = branchCode;

            DbDataReader drdrCompanyBranch = DB.GetDataReader(sqlCommany);

            lstCompanyBranch = GetCompanyBranchesFromReader(drdrCompanyBranch);

            if (drdrCompanyBranch != null)
            {
                drdrCompanyBranch.Close();
                drdrCompanyBranch.Dispose();
            }
            sqlCommany.Dispose();

            return lstCompanyBranch;
        }

        public override int GetCompanyBranchesDetailCount(int branchID, string branchName, string branchCode)
        {
            SqlCommand sqlCommany = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetCompanyBranchCount"
            };

            sqlCommany.Parameters.Add("@BRANCHID",SqlDbType.Int).Value = branchID;
            if (branchName != "")
                sqlCommany.Parameters.Add("@BRANCHNAME", SqlDbType.VarChar).Value = branchName;
            if (branchCode != "")
                sqlCommany.Parameters.Add("@BRANCHCODE", SqlDbType.VarChar).Value = branchCode;
            
            // A null scalar converts to 0, so a missing result reads the same as a count of zero.
            int count = Convert.ToInt32(DB.ExecuteScalar(sqlCommany));

            return count;
        }

        /// <summary>
        /// Fetches a single branch by numeric ID, maps the reader through
        /// GetCompanyBranchFromReader, then closes and disposes the reader and command.
        /// </summary>
        public override CompanyBranch GetCompanyBranchDetail(int branchID)
        {
            CompanyBranch  companyBranch = new CompanyBranch();

            DbCommand dcmdCompanyBranch = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetCompanyBranchByID"
            };
            dcmdCompanyBranch.Parameters.Add(new SqlParameter("@BranchID", branchID));
            DbDataReader drdrCompanyBranch = DB.GetDataReader(dcmdCompanyBranch);

            companyBranch = GetCompanyBranchFromReader(drdrCompanyBranch);

            if (drdrCompanyBranch != null)
            {
                drdrCompanyBranch.Close();
                drdrCompanyBranch.Dispose();
            }
            dcmdCompanyBranch.Dispose();

            return companyBranch;
        }

        /// <summary>
        /// Same lookup keyed by branch code instead of ID; both overloads share the reader mapping
        /// and the close sequence.
        /// </summary>
        public override CompanyBranch GetCompanyBranchDetail(string branchCode)
        {
            CompanyBranch companyBranch = new CompanyBranch();

            DbCommand dcmdCompanyBranch = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetCompanyBranchByCode"
            };
            dcmdCompanyBranch.Parameters.Add(new SqlParameter("@BRANCHCODE", branchCode));
            DbDataReader drdrCompanyBranch = DB.GetDataReader(dcmdCompanyBranch);

            companyBranch = GetCompanyBranchFromReader(drdrCompanyBranch);

            if (drdrCompanyBranch != null)
            {
                drdrCompanyBranch.Close();
                drdrCompanyBranch.Dispose();
            }
            dcmdCompanyBranch.Dispose();

            return companyBranch;
        }

        /// <summary>
        /// Asks USP_TDS_CheckDataBaseExists about a database name; only a scalar of exactly 1 gives
        /// true, so 0, null (converted to 0) or any other number gives false. No connection or
        /// transaction is set on this command here.
        /// </summary>
        public bool IsDataBaseExist(string dataBase)
        {
            DbCommand dcmdDataBase = new SqlCommand() { CommandText = "USP_TDS_CheckDataBaseExists", CommandType=CommandType.StoredProcedure};
            dcmdDataBase.Parameters.Add(new SqlParameter("@DATABASE", dataBase));

            return Convert.ToInt32(DB.ExecuteScalar(dcmdDataBase)) == 1;
        }

        /// <summary>
        /// Saves one branch and, when an existing branch's code changes, sends the new code and
        /// name to each listed year's database, then writes the audit row, all in one transaction
        /// on DB.Connection. Returns the ID from USP_TDS_SaveCompanyBranch on success, -5 when a
        /// year's update does not return 1, 0 when auditing fails or any exception occurs, and
        /// otherwise the non-positive ID the save itself returned. Every non-positive result goes
        /// with a rollback.
        /// </summary>
        public override int SaveCompanyBranch(string oldBranchCode, CompanyBranch companyBranch, string finYears)
        {
            int branchID = 0;

            // Open throws if the connection is already open, and the as-cast yields null when
            // DB.Connection is not a SqlConnection; finally closes and disposes it on every path.
            SqlConnection connection = DB.Connection as SqlConnection;

            connection.Open();

            SqlTransaction transaction = connection.BeginTransaction();

            // One command object carries every step; later steps clear its parameters and swap
            // CommandText, so the connection and transaction set here stay attached throughout.
            SqlCommand sqlCommany = new SqlCommand();
            sqlCommany.CommandType = System.Data.CommandType.StoredProcedure;
            sqlCommany.Connection = connection;
            sqlCommany.Transaction = transaction;

            bool isDataSaved = false;
            // Keeps the ID returned by the save so it can be used as the audit record's RecordID.
            int branch = -1;

            string[] strFinYears;

            // Splits on commas when there is one, otherwise on spaces: "2010,2011" and "2010 2011"
            // both give ["2010","2011"], while "2010, 2011" keeps a leading space on the second
            // entry. Consecutive or trailing separators yield empty entries, which the loop below
            // skips.
            if (finYears.Contains(","))
                strFinYears = finYears.Split(',');
            else
                strFinYears = finYears.Split(' ');

            try
            {
                //CompanyBranch Creation
                sqlCommany.CommandText = "USP_TDS_SaveCompanyBranch";
                sqlCommany.Parameters.Add(new SqlParameter("@BRANCHID", companyBranch.ID));
                sqlCommany.Parameters.Add(new SqlParameter("@PARENTBRANCHID",companyBranch.ParentID));
                sqlCommany.Parameters.Add(new SqlParameter("@BRANCHNAME", companyBranch.Name));
                sqlCommany.Parameters.Add(new SqlParameter("@BRANCHCODE", companyBranch.Code));
                sqlCommany.Parameters.Add(new SqlParameter("@ISZORO", companyBranch.IsZonalOffice));
                sqlCommany.Parameters.Add(new SqlParameter("@EXCLUDECHALLANPAY", companyBranch.ExcludeChallanPay));
                // Email and AdditionalField1 are added only when non-null, so a null leaves the
                // parameter out of the call.
                if (companyBranch.EmailAddress != null)
                    sqlCommany.Parameters.Add(new SqlParameter("@EMAILADDRESS", companyBranch.EmailAddress));

                if (companyBranch.AdditionalField1 != null)
                    sqlCommany.Parameters.Add(new SqlParameter("@ADDITIONALFIELD1", companyBranch.AdditionalField1));

                sqlCommany.Parameters.Add(new SqlParameter("@ISOPTION1", companyBranch.IsOption1));
                // The first column of the first row is taken as the saved branch ID; only a
                // positive value counts as success.
                branchID = Convert.ToInt32(sqlCommany.ExecuteScalar());
                branch = branchID;

                if (branchID > 0)
                    isDataSaved = true;

                if (isDataSaved)
                {
                    // When ID is -1 the per-year update is skipped; otherwise it runs only when
                    // the code differs from oldBranchCode.
                    if (companyBranch.ID != -1)
                    {
                        if (companyBranch.Code != oldBranchCode)
                        {
                            foreach (string strFinYear in strFinYears)
                            {
                                if (strFinYear != "")
                                {
                                    // The name is rebuilt from the connection's current database
                                    // for each year: if it contains "20" anywhere, its last four
                                    // characters are dropped, and every year except "2009" is then
                                    // appended. For example "TDSDB2011" with year "2012" gives
                                    // "TDSDB2012", and with "2009" gives "TDSDB".
                                    string dataBase = DB.Connection.Database;

                                    if (dataBase.IndexOf("20") != -1)
                                        dataBase = dataBase.Substring(0, dataBase.Length - 4);

                                    // The save's parameters are still on the shared command and
                                    // must be cleared before the update's are added.
                                    sqlCommany.Parameters.Clear();
                                    sqlCommany.CommandText = "USP_TDS_UpdateCompanyBranchDetails";
                                    if (strFinYear != "2009")
                                        dataBase = dataBase + strFinYear;

                                    sqlCommany.Parameters.Add(new SqlParameter("@OLDBRANCHCODE", oldBranchCode));
                                    sqlCommany.Parameters.Add(new SqlParameter("@NEWBRANCHCODE", companyBranch.Code));
                                    sqlCommany.Parameters.Add(new SqlParameter("@BRANCHNAME", companyBranch.Name));
                                    sqlCommany.Parameters.Add(new SqlParameter("@DATABASE", dataBase));

                                    // A year whose database does not exist is skipped without
                                    // failing the save.
                                    if (IsDataBaseExist(dataBase))
                                    {
                                        // The update must return exactly 1; any other value stops
                                        // the loop, marks the save failed and sets the -5 result,
                                        // which leads to rollback.
                                        if (Convert.ToInt32(sqlCommany.ExecuteScalar()) != 1)
                                        {
                                            isDataSaved = false;
                                            branchID = -5;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //Audit Triail Creation
                if (isDataSaved)
                {
                    // With no CompanyAudit the commit decision rests on the save and updates
                    // alone.
                    if (companyBranch.CompanyAudit != null)
                    {
                        // RecordID is set on the caller's audit object, so that object is changed
                        // by this call.
                        companyBranch.CompanyAudit.RecordID = branch;
                        // UpdateCompanyBranchStatus catches its own exceptions and returns false,
                        // which here resets the result to 0 and forces a rollback.
                        if (!UpdateCompanyBranchStatus(sqlCommany, companyBranch.CompanyAudit))
                        {
                            branchID = 0;
                            isDataSaved = false;
                        }
                    }
                }

                // Commits only when the save, any per-year updates and any audit all succeeded.
                if (isDataSaved)
                    transaction.Commit();
                else
                    transaction.Rollback();
            }
            catch
            {
                // Any exception in the steps above rolls back and reports 0, the same value an
                // audit failure gives.
                transaction.Rollback();
                branchID = 0;
            }
            finally
            {
                // Runs whether the try completed or threw, so the connection is closed and
                // disposed on every path.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();

                }

                connection.Dispose();
            }
            return branchID;
        }

        /// <summary>
        /// Writes an audit row for a branch by reusing the caller's command, so it runs on whatever
        /// connection and transaction that command already carries. It clears the command's
        /// parameters and replaces its CommandText, leaving the command set up for this procedure
        /// afterwards. Success needs a positive scalar; any exception, including a null audit, is
        /// caught and reported as false.
        /// </summary>
        public bool UpdateCompanyBranchStatus(SqlCommand cmd, Audit audit)
        {
            bool success = true;
            try
            {
                cmd.Parameters.Clear();
                cmd.CommandText = "USP_TDS_UpdateCompanyBranchStatus";
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", audit.RecordID));
                cmd.Parameters.Add(new SqlParameter("@USERID", audit.UserID));
                // AuditType is sent as its integer value.
                cmd.Parameters.Add(new SqlParameter("@AUDITTYPE", (int)audit.AuditType));
                cmd.Parameters.Add(new SqlParameter("@AUDITDATE", audit.AuditDate));
                cmd.Parameters.Add(new SqlParameter("@AUDITREMARKS", audit.AuditRemarks));

                success = (Convert.ToInt32(cmd.ExecuteScalar()) > 0);
            }
            catch (Exception)
            {

                success = false;
            }
            return success;
        }

        /// <summary>
        /// Deletes a branch, optionally writing an audit row first in the same transaction so both
        /// commit or neither does. Returns the procedure's scalar as a string, or "-2" when the
        /// audit fails or any exception occurs.
        /// </summary>
        public override string DeleteCompanyBranch(int companyBranchID, Audit audit)
        {
            string status = "";
            SqlConnection connection = DB.Connection as SqlConnection;
            connection.Open();

            SqlTransaction transaction = connection.BeginTransaction();

            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
            sqlCommand.Connection = connection;
            sqlCommand.Transaction = transaction;

            try
            {
                // Without an audit the delete runs alone.
                if (audit != null)
                {
                    if (!UpdateCompanyBranchStatus(sqlCommand, audit))
                    {
                        // Returning from inside try still runs finally, so the connection is
                        // closed after this early rollback.
                        transaction.Rollback();
                        return "-2";
                    }
                }

                // Clearing removes the audit parameters left on the shared command.
                sqlCommand.Parameters.Clear();
                sqlCommand.CommandText = "USP_TDS_DeleteCompanyBranch";
                sqlCommand.Parameters.Add(new SqlParameter("@BRANCHID", companyBranchID));

                // Convert.ToString turns a null or DBNull scalar into an empty string, so the
                // status is then "".
                status = Convert.ToString(sqlCommand.ExecuteScalar());

                transaction.Commit();
            }
            catch (Exception)
            {
                status = "-2";
                transaction.Rollback();
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {

                    connection.Close();
                }
                connection.Dispose();
            }

            return status;
        }

        /// <summary>
        /// To Retreive Company Child Branches For AutoComplete
        /// </summary>
        /// <returns>Branch Collection</returns>
        public override List<string> GetCompanyBranchesForAutoComplete(int branchID, string prefixText, int recordCount, bool IsIB, int finYear, bool IsSB)
        {
            // All six values go straight to USP_TDS_GetCompanyChildBranchesDetail; prefix matching
            // and the recordCount limit are not applied in this code, and the rows become strings
            // through GetCompanyChildBranchesDetailFromReader.
            List<string> companyBranches = new List<string>();

            //Get DataReader
            DbCommand cmdCompanyBranch = new SqlCommand();
            cmdCompanyBranch.CommandType = CommandType.StoredProcedure;
            cmdCompanyBranch.CommandText = "USP_TDS_GetCompanyChildBranchesDetail";

            cmdCompanyBranch.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmdCompanyBranch.Parameters.Add(new SqlParameter("@PREFIXTEXT",prefixText));
            cmdCompanyBranch.Parameters.Add(new SqlParameter("@RECORDCOUNT",recordCount));

            cmdCompanyBranch.Parameters.Add(new SqlParameter("@ISIB", IsIB));
            cmdCompanyBranch.Parameters.Add(new SqlParameter("@ISSB", IsSB));
            cmdCompanyBranch.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
            
            

            DbDataReader drdrCompanyBranches = DB.GetDataReader(cmdCompanyBranch);

            //Fill Collection
            companyBranches = GetCompanyChildBranchesDetailFromReader(drdrCompanyBranches);

            //Close Connection if Opened
            if (drdrCompanyBranches != null)
            {
                drdrCompanyBranches.Close();
                drdrCompanyBranches.Dispose();
            }
            cmdCompanyBranch.Dispose();

            return companyBranches;
        }

        /// <summary>
        /// Saves each branch with its own command and opens no transaction here, so nothing in this
        /// method rolls back rows saved before a failure. The first exception stops the loop and
        /// returns false; an empty list returns true.
        /// </summary>
        public override bool SaveCompaniesBranches(List<CompanyBranch> companyBranches)
        {
            try
            {
                foreach (var item in companyBranches)
                {

                    DbCommand cmdCompanyBranch = new SqlCommand()
                    {
                        CommandType = CommandType.StoredProcedure,
                        CommandText = "USP_TDS_SaveCompanyBranch"
                    };

                    cmdCompanyBranch.Parameters.Add(new SqlParameter("@BRANCHID", item.ID));
                    cmdCompanyBranch.Parameters.Add(new SqlParameter("@PARENTBRANCHID", item.ParentBranchCode));
                    cmdCompanyBranch.Parameters.Add(new SqlParameter("@BRANCHNAME", item.Name));
                    cmdCompanyBranch.Parameters.Add(new SqlParameter("@BRANCHCODE", item.Code));

                    // The scalar result is not checked; only an exception counts as failure.
                    DB.ExecuteScalar(cmdCompanyBranch);
                }

                return true;
            }
            catch 
            {

                return false;
            }

        }

        public override int GetBranchesCountForImport(bool IsSB, bool IsBranch)
        {
            SqlCommand cmdCount = new SqlCommand();
            cmdCount.CommandType = CommandType.StoredProcedure;
            cmdCount.CommandText = "USP_TDS_GetBranchesCount";

            if(IsSB)
                cmdCount.Parameters.Add(new SqlParameter("@ISBRANCH", IsBranch));

            cmdCount.Dispose();
            return Convert.ToInt32(DB.ExecuteScalar(cmdCount));
        }

        /// <summary>
        /// Saves imported branches and, for rows with a user name, their users in one transaction,
        /// counting successes in the out parameters, which start at 0. Each branch's returned ID is
        /// written back into item.BranchID before the user is saved, so the user is linked to that
        /// ID and the caller's items carry it afterwards. Unlike the overload below, an exception
        /// is rethrown after rollback instead of being reported as false.
        /// </summary>
        public override bool SaveUserBranch(List<UserBranch> userBranch,out int branchCounter,out int userCounter)
        {
            branchCounter = 0; userCounter = 0;
            SqlConnection connection = DB.Connection as SqlConnection;
            connection.Open();

            SqlTransaction transaction = connection.BeginTransaction();

            bool isAdded = false;
            try
            {
            DbCommand dcmdCommand = new SqlCommand();
            dcmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            dcmdCommand.Connection = connection;
            dcmdCommand.Transaction = transaction;

            foreach (var item in userBranch)
            {
               
                    dcmdCommand.CommandText = "USP_TDS_SaveCompanyBranches";
                    dcmdCommand.Parameters.Clear();

                    dcmdCommand.Parameters.Add(new SqlParameter("@BRANCHID", item.BranchID));
                    dcmdCommand.Parameters.Add(new SqlParameter("@PARENTBRANCHNAME", item.ParentBranchName));
                    dcmdCommand.Parameters.Add(new SqlParameter("@BRANCHNAME", item.BranchName));
                    dcmdCommand.Parameters.Add(new SqlParameter("@BRANCHCODE", item.BranchCode));

                    dcmdCommand.Parameters.Add(new SqlParameter("@ISZORO", item.IsZonalOffice));

                    // A non-positive ID skips the user for that row and leaves the branch
                    // uncounted, without stopping the loop or rolling back.
                    item.BranchID = Convert.ToInt32(dcmdCommand.ExecuteScalar());
                    if (item.BranchID > 0)
                    {
                        branchCounter++;
                        // Users are saved only where a user name is present; null or empty names
                        // skip this step.
                        if (!String.IsNullOrEmpty(item.UserName))
                        {
                            dcmdCommand.Parameters.Clear();
                            dcmdCommand.CommandText = "USP_TDS_SaveUsers";

                            dcmdCommand.Parameters.Add(new SqlParameter("@USERID", item.UserID));
                            dcmdCommand.Parameters.Add(new SqlParameter("@USERNAME", item.UserName));
                            dcmdCommand.Parameters.Add(new SqlParameter("@PASSWORD", item.Password));
                            dcmdCommand.Parameters.Add(new SqlParameter("@ISSUPERADMIN", item.IsSuperAdmin));
                            dcmdCommand.Parameters.Add(new SqlParameter("@ISBRANCHADMIN", item.IsBranchAdmin));
                            dcmdCommand.Parameters.Add(new SqlParameter("@ISCHECKER", item.IsCheker));
                            dcmdCommand.Parameters.Add(new SqlParameter("@ISACTIVE", true));
                            dcmdCommand.Parameters.Add(new SqlParameter("@BRANCHID", item.BranchID));
                            // userCounter counts only users whose save affected at least one row.
                            if (dcmdCommand.ExecuteNonQuery() > 0)
                                userCounter++;
                        }

                    }
            }

            transaction.Commit();
            isAdded = true;
            }
            catch
            {
                transaction.Rollback();
                // throw; keeps the original stack trace, and finally still closes the connection.
                throw;
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                    connection.Close();

                connection.Dispose();
            }
            return isAdded;
        }

        /// <summary>
        /// Runs one of two imports in a single transaction: with isBranchList true it saves each
        /// row as a branch, otherwise it saves only rows with a user name as users, using each
        /// item's existing BranchID. Any exception rolls back and returns false; an empty list
        /// commits and returns true.
        /// </summary>
        public override bool SaveUserBranch(List<UserBranch> userBranch, bool isBranchList)
        {
           
            SqlConnection connection = DB.Connection as SqlConnection;
            connection.Open();

            SqlTransaction transaction = connection.BeginTransaction();

            bool isAdded = false;

            try
            {
               
                DbCommand dcmdCommand = new SqlCommand();
                dcmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                dcmdCommand.Connection = connection;
                dcmdCommand.Transaction = transaction;
                if (isBranchList)
                {
                    foreach (var item in userBranch)
                    {
                        dcmdCommand.CommandText = "USP_TDS_SaveCompanyBranches";
                        dcmdCommand.Parameters.Clear();

                        dcmdCommand.Parameters.Add(new SqlParameter("@BRANCHID", item.BranchID));
                        dcmdCommand.Parameters.Add(new SqlParameter("@PARENTBRANCHNAME", item.ParentBranchName));
                        dcmdCommand.Parameters.Add(new SqlParameter("@BRANCHNAME", item.BranchName));
                        dcmdCommand.Parameters.Add(new SqlParameter("@BRANCHCODE", item.BranchCode));
                        dcmdCommand.Parameters.Add(new SqlParameter("@EMAIL", item.Email));

                        Convert.ToInt32(dcmdCommand.ExecuteScalar());
                        
                    }
                }
                else
                {
                    foreach (var item in userBranch)
                    {
                        if (!String.IsNullOrEmpty(item.UserName))
                        {
                            dcmdCommand.Parameters.Clear();
                            dcmdCommand.CommandText = "USP_TDS_SaveUsers";

                            dcmdCommand.Parameters.Add(new SqlParameter("@USERID", item.UserID));
                            dcmdCommand.Parameters.Add(new SqlParameter("@USERNAME", item.UserName));
                            dcmdCommand.Parameters.Add(new SqlParameter("@PASSWORD", item.Password));
                            dcmdCommand.Parameters.Add(new SqlParameter("@ISSUPERADMIN", item.IsSuperAdmin));
                            dcmdCommand.Parameters.Add(new SqlParameter("@ISBRANCHADMIN", item.IsBranchAdmin));
                            dcmdCommand.Parameters.Add(new SqlParameter("@ISCHECKER", item.IsCheker));
                            dcmdCommand.Parameters.Add(new SqlParameter("@ISACTIVE", true));
                            dcmdCommand.Parameters.Add(new SqlParameter("@BRANCHID", item.BranchID));
                            dcmdCommand.ExecuteNonQuery();
                        }
                    }
                }

                transaction.Commit();
                isAdded = true;
            }
            catch (Exception)
            {

                transaction.Rollback();
                isAdded = false;
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                    connection.Close();

                connection.Dispose();
            }
            return isAdded;
        }

        /// <summary>
        /// Reads rows from USP_TDS_GetExcelUserBranch into UserBranch items, one per row in reader
        /// order.
        /// </summary>
        public override List<UserBranch> GetUserBranch()
        {
            List<UserBranch> userBranch = new List<UserBranch>();

            //Get DataReader
            DbCommand cmdUser = new SqlCommand();
            cmdUser.CommandText = "USP_TDS_GetExcelUserBranch";
            cmdUser.CommandType = CommandType.StoredProcedure;

            DbDataReader drdrUser = DB.GetDataReader(cmdUser);
            // Convert.ToInt32 and Convert.ToBoolean throw on DBNull, so ROWNO, ISBRANCHADMIN and
            // TREELEVEL must be non-null; the string columns become "" when DBNull.
            while (drdrUser.Read())
            {


                userBranch.Add(new UserBranch()
                {
                    Rowno = Convert.ToInt32(drdrUser["ROWNO"]),
                    BranchName = drdrUser["BRANCHNAME"].ToString(),
                    ParentBranchName = drdrUser["PBRANCHNAME"].ToString(),
                    BranchCode=Convert.ToString(drdrUser["BRANCHCODE"]),
                    ParentBranchCode = Convert.ToString(drdrUser["PBRANCHCODE"]),
                    UserName = Convert.ToString(drdrUser["USERNAME"]),
                    Password = Convert.ToString(drdrUser["PASSWORD"]),
                    IsBranchAdmin = Convert.ToBoolean(drdrUser["ISBRANCHADMIN"]),
                    TreeLevel=Convert.ToInt32(drdrUser["TREELEVEL"])
                });
            }
            return userBranch;
        }

        /// <summary>
        /// Writes each row through USP_TDS_SaveExcelUserBranch in one transaction, so either all
        /// rows are stored or, on any exception, none are; it returns true only after the commit.
        /// </summary>
        public override bool SaveExcelUserBranch(List<UserBranch> userbranchs)
        {
            bool success = false;

            SqlConnection connection = DB.Connection as SqlConnection;
            connection.Open();

            SqlTransaction transaction = connection.BeginTransaction();
            try
            {

                DbCommand cmd = new SqlCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                // The command is run on the opened connection within this transaction.
                cmd.Connection = connection;
                cmd.Transaction = transaction;

                foreach (var item in userbranchs)
                {
                    cmd.CommandText = "USP_TDS_SaveExcelUserBranch";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("ROWNO", item.Rowno));
                    cmd.Parameters.Add(new SqlParameter("BRANCHNAME", item.BranchName));
                    cmd.Parameters.Add(new SqlParameter("BRANCHCODE", item.BranchCode));
                    cmd.Parameters.Add(new SqlParameter("PBRANCHNAME", item.ParentBranchName));
                    cmd.Parameters.Add(new SqlParameter("PBRANCHCODE", item.ParentBranchCode));
                    cmd.Parameters.Add(new SqlParameter("USERNAME", item.UserName));
                    cmd.Parameters.Add(new SqlParameter("PASSWORD", item.Password));
                    cmd.Parameters.Add(new SqlParameter("ISBRANCHADMIN", item.IsBranchAdmin));
                    cmd.ExecuteNonQuery();
                }
                transaction.Commit();
                success = true;

            }
            catch 
            {
                transaction.Rollback();
                success = false;
            }

            finally
            {
                if (connection.State != ConnectionState.Closed)
                    connection.Close();

                connection.Dispose();
            }
            return success;


        }

        /// <summary>
        /// True only when the value from DB.ExecuteNonQuery is positive; zero affected rows gives
        /// false.
        /// </summary>
        public override bool DeleteExcelUserBranch()
        {
            DbCommand dcCommand = new SqlCommand();
            dcCommand.CommandType = System.Data.CommandType.StoredProcedure;
            dcCommand.CommandText = "USP_TDS_DelteExcelUserBranch";

            return Convert.ToInt32(DB.ExecuteNonQuery(dcCommand)) > 0;
        }

        /// <summary>
        /// Maps USP_TDS_GetErrorList rows with the same columns as GetUserBranch except TREELEVEL;
        /// ROWNO and ISBRANCHADMIN must be non-null for the conversions to succeed.
        /// </summary>
        public override List<UserBranch> GetErrorList()
        {
            List<UserBranch> lstUserBranch = new List<UserBranch>();
            SqlCommand sqlCommand = new SqlCommand()
            {
                CommandType=System.Data.CommandType.StoredProcedure,
                CommandText="USP_TDS_GetErrorList"
            };
            DbDataReader drdr = DB.GetDataReader(sqlCommand);
            while (drdr.Read())
            {
                lstUserBranch.Add(new UserBranch
                {
                    Rowno = Convert.ToInt32(drdr["ROWNO"]),
                    BranchName = drdr["BRANCHNAME"].ToString(),
                    ParentBranchName = drdr["PBRANCHNAME"].ToString(),
                    BranchCode = Convert.ToString(drdr["BRANCHCODE"]),
                    ParentBranchCode = Convert.ToString(drdr["PBRANCHCODE"]),
                    UserName = Convert.ToString(drdr["USERNAME"]),
                    Password = Convert.ToString(drdr["PASSWORD"]),
                    IsBranchAdmin = Convert.ToBoolean(drdr["ISBRANCHADMIN"])
                });
            }
            return lstUserBranch;

        }

        /// <summary>
        /// A null parent ID is read as 0, so top-level branches read back with
        /// ParentBranchID 0.
        /// </summary>
        public override List<UserBranch> GetAllBranchesForImport()
        {
            // BRANCHID and ISZORO go through Convert without a DBNull check, so only
            // PARENTBRANCHID may be null.
            List<UserBranch> lstUserBranch = new List<UserBranch>();
            SqlCommand sqlCommand = new SqlCommand()
            {
                CommandType=System.Data.CommandType.StoredProcedure,
                CommandText="USP_TDS_GetCompanyBranchforExcel"
            };
            DbDataReader drdr = DB.GetDataReader(sqlCommand);
            while (drdr.Read())
            {
                lstUserBranch.Add(new UserBranch
                {
                    BranchID=Convert.ToInt32(drdr["BRANCHID"]),
                    BranchName=Convert.ToString(drdr["BRANCHNAME"]),
                    BranchCode=Convert.ToString(drdr["BRANCHCODE"]),
                    ParentBranchID=drdr["PARENTBRANCHID"] == DBNull.Value ? 0 : Convert.ToInt32(drdr["PARENTBRANCHID"]),
                    IsZonalOffice=Convert.ToBoolean(drdr["ISZORO"])

                });
            }

            return lstUserBranch;
        }

        /// <summary>
        /// Returns ROWNO, name and code for each row from USP_TDS_GetDuplicateRecords; other
        /// UserBranch fields keep their defaults.
        /// </summary>
        public override List<UserBranch> GetDuplicateBranches()
        {
            List<UserBranch> lstUserBranch = new List<UserBranch>();
            SqlCommand sqlCommand = new SqlCommand()
            {
                CommandType = System.Data.CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDuplicateRecords"
            };
            DbDataReader drdr = DB.GetDataReader(sqlCommand);
            while (drdr.Read())
            {
                lstUserBranch.Add(new UserBranch
                {
                    Rowno = Convert.ToInt32(drdr["ROWNO"]),
                    BranchName = Convert.ToString(drdr["BRANCHNAME"]),
                    BranchCode = Convert.ToString(drdr["BRANCHCODE"])

                });
            }

            return lstUserBranch;
        }

        /// <summary>
        /// Returns ROWNO, name, code and parent name for each row from USP_TDS_GetWrongEntry; other
        /// fields keep their defaults.
        /// </summary>
        public override List<UserBranch> GetWrongEntries()
        {
            List<UserBranch> lstUserBranch = new List<UserBranch>();
            SqlCommand sqlCommand = new SqlCommand()
            {
                CommandType = System.Data.CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetWrongEntry"
            };
            DbDataReader drdr = DB.GetDataReader(sqlCommand);
            while (drdr.Read())
            {
                lstUserBranch.Add(new UserBranch
                {
                    Rowno = Convert.ToInt32(drdr["ROWNO"]),
                    BranchName = Convert.ToString(drdr["BRANCHNAME"]),
                    BranchCode = Convert.ToString(drdr["BRANCHCODE"]),
                    ParentBranchName = Convert.ToString(drdr["PBRANCHNAME"])

                });
            }

            return lstUserBranch;
        }

        /// <summary>
        /// To Update Oldr Branch Details of Each Financial Year
        /// </summary>
        public override bool UpdateCompanyBranchDetail(string oldBranchCode, CompanyBranch companyBranch, string finYears)
        {
            // Starts true and becomes false on the first failing year. The base name is the
            // current database name minus its last four characters, with no check for "20" as in
            // SaveCompanyBranch; "2009" uses the base alone and other years are appended, so
            // "TDSDB2011" with "2012" gives "TDSDB2012". An empty entry is not skipped and yields
            // the base name. No transaction is opened here.
            bool isUpdated = true;

            string[] strFinYears;

            if (finYears.Contains(","))
                strFinYears = finYears.Split(',');
            else
                strFinYears = finYears.Split(' ');

            
            try
            {
                foreach (var strFinYear in strFinYears)
                {
                    string database = DB.Connection.Database;

                    string branch = database.Substring(0, database.Length - 4);

                    DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_UpdateCompanyBranchDetails", CommandType = System.Data.CommandType.StoredProcedure };
                    cmd.Parameters.Add(new SqlParameter("@OLDBRANCHCODE", oldBranchCode));
                    cmd.Parameters.Add(new SqlParameter("@NEWBRANCHCODE", companyBranch.Code));
                    cmd.Parameters.Add(new SqlParameter("@BRANCHNAME", companyBranch.Name));
                    if (strFinYear != "2009")
                        cmd.Parameters.Add(new SqlParameter("@DATABASE", branch + strFinYear));
                    else
                        cmd.Parameters.Add(new SqlParameter("@DATABASE", branch));

                    // Stops at the first year whose update does not return exactly 1; exceptions,
                    // such as a database name shorter than four characters in Substring, also give
                    // false.
                    if (Convert.ToInt32(DB.ExecuteScalar(cmd)) != 1)
                    {
                        isUpdated = false;
                        break;
                    }

                }
            }
            catch
            {
                isUpdated = false;
            }
            return isUpdated;
        }

        /// <summary>
        /// Fills from GetBranchCollectionFromReader only when a reader came back; otherwise the
        /// empty list is returned.
        /// </summary>
        public override List<CompanyBranch> GetChildBranches(int branchID)
        {
            List<CompanyBranch> lstCompanyBranch = new List<CompanyBranch>();

            DbCommand dcmdCompanyBranch = new SqlCommand() { CommandText = "USP_TDS_GetChildBranches", CommandType = CommandType.StoredProcedure };
            dcmdCompanyBranch.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            DbDataReader drdrCompanyBranch = DB.GetDataReader(dcmdCompanyBranch);

            if (drdrCompanyBranch != null)
            {
                //Fill Collection
                lstCompanyBranch = GetBranchCollectionFromReader(drdrCompanyBranch);
            }

            //Close Connection if Opened
            if (drdrCompanyBranch != null)
            {
                dcmdCompanyBranch.Dispose();
                drdrCompanyBranch.Close();
            }

            return lstCompanyBranch;
        }

        /// <summary>
        /// Returns the scalar as an int; a null result converts to 0.
        /// </summary>
        public override int GetParentBranchID(int branchID)
        {
            DbCommand dcmdCompanyBranch = new SqlCommand()
            {
                CommandText = "USP_TDS_GetParentBranchID",
                CommandType = CommandType.StoredProcedure
            };
            dcmdCompanyBranch.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            return Convert.ToInt32(DB.ExecuteScalar(dcmdCompanyBranch));
        }

        /// <summary>
        /// Any positive scalar gives true; zero, a negative number or null (converted to 0) gives
        /// false.
        /// </summary>
        public override bool IsBranchZORO(int branchID)
        {
            DbCommand dcmdCompanyBranch = new SqlCommand()
            {
                CommandText = "USP_TDS_CheckBranchIsZORO",
                CommandType = CommandType.StoredProcedure
            };
            dcmdCompanyBranch.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            return Convert.ToInt32(DB.ExecuteScalar(dcmdCompanyBranch)) > 0;
        }

        /// <summary>
        /// Convert.ToBoolean maps a null scalar to false and a nonzero number to true, but throws
        /// on DBNull or a string other than "true" or "false".
        /// </summary>
        public override bool IsExcludeChallanBranch(int branchID)
        {
            DbCommand dcommand = new SqlCommand()
            {
                CommandText = "USP_TDS_ExcludeChallan",
                CommandType = CommandType.StoredProcedure
            };

            dcommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            return Convert.ToBoolean(DB.ExecuteScalar(dcommand));
        }

        /// <summary>
        /// A null scalar becomes 0, so 0 is what callers see when the procedure returns nothing.
        /// </summary>
        public override int GetBranchID(string branchCode)
        {
            DbCommand dcmdCompanyBranch = new SqlCommand()
            {
                CommandText = "USP_TDS_GetBranchID",
                CommandType = CommandType.StoredProcedure
            };
            dcmdCompanyBranch.Parameters.Add(new SqlParameter("@BRANCHCODE", branchCode));

            return Convert.ToInt32(DB.ExecuteScalar(dcmdCompanyBranch));
        }

        /// <summary>
        /// Only ID and Name are filled, from the BRANCHID and BRANCH columns through Common's
        /// converters.
        /// </summary>
        public override List<CompanyBranch> GetAllBranches()
        {
            List<CompanyBranch> lstCompanyBranch = new List<CompanyBranch>();

            DbCommand dcmdCompanyBranch = new SqlCommand() { CommandText = "USP_TDS_GetAllBranches", CommandType = CommandType.StoredProcedure };
            DbDataReader drdrCompanyBranch = DB.GetDataReader(dcmdCompanyBranch);

            if (drdrCompanyBranch != null)
            {
                while (drdrCompanyBranch.Read())
                {
                    lstCompanyBranch.Add(new CompanyBranch()
                    {
                        ID = Common.ConvertToInt(drdrCompanyBranch["BRANCHID"]),
                        Name = Common.ConvertToString(drdrCompanyBranch["BRANCH"])

                    });
                }
            }

            if (drdrCompanyBranch != null)
            {
                drdrCompanyBranch.Close();
                drdrCompanyBranch.Dispose();
            }


            return lstCompanyBranch;
        }

        /// <summary>
        /// The scalar is returned as an int, 0 when null.
        /// </summary>
        public override int GetParentChildBranchesCount(int branchID)
        {
            DbCommand dcmdCompanyBranch = new SqlCommand() { CommandText = "USP_TDS_GetParentChildBranchesCount", CommandType=CommandType.StoredProcedure };
            dcmdCompanyBranch.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            return Convert.ToInt32(DB.ExecuteScalar(dcmdCompanyBranch));
        }


        /// <summary>
        /// Returns the first table of the DataSet; Tables[0] throws if the procedure returns no
        /// result set.
        /// </summary>
        public override DataTable GetAllBranchCodesHavingDeductors()
        {
            SqlCommand cmd = new SqlCommand() {  CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GetAllBranchCodesHavingDeductors" };
            
            DataTable dtr = DB.GetDataSet(cmd).Tables[0];
            cmd.Dispose();
            return dtr;
            
        }

        /// <summary>
        /// To Retreive Only ZORO Branches For AutoComplete
        /// </summary>
        /// <returns>Branch Collection</returns>
        public override List<string> GetZOBranchesForAutoComplete(string prefixText, int recordCount)
        {
            // Shares GetCompanyChildBranchesDetailFromReader with
            // GetCompanyBranchesForAutoComplete, so both produce strings the same way; only the
            // prefix and record count are sent here.
            List<string> companyBranches = new List<string>();

            //Get DataReader
            DbCommand cmdCompanyBranch = new SqlCommand();
            cmdCompanyBranch.CommandType = CommandType.StoredProcedure;
            cmdCompanyBranch.CommandText = "USP_TDS_GETZOBRANCHESFORAUTOCOMPLETE";
      
            cmdCompanyBranch.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
            cmdCompanyBranch.Parameters.Add(new SqlParameter("@RECORDCOUNT", recordCount));

            DbDataReader drdrCompanyBranches = DB.GetDataReader(cmdCompanyBranch);

            //Fill Collection
            companyBranches = GetCompanyChildBranchesDetailFromReader(drdrCompanyBranches);

            //Close Connection if Opened
            if (drdrCompanyBranches != null)
            {
                drdrCompanyBranches.Close();
                drdrCompanyBranches.Dispose();
            }
            cmdCompanyBranch.Dispose();

            return companyBranches;
        }

        /// <summary>
        /// Maps through GetCompanyBranchesFromReader like the detail queries; with no reader the
        /// empty list is returned.
        /// </summary>
        public override List<CompanyBranch> GetChildBranchesForTransfer(int branchId)
        {
            List<CompanyBranch> lstCompanyBranch = new List<CompanyBranch>();

            DbCommand dcmdCompanyBranch = new SqlCommand() { CommandText = "USP_TDS_GETCHILDBRANCHESFORTRANSFER", CommandType = CommandType.StoredProcedure };
            dcmdCompanyBranch.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            DbDataReader drdrCompanyBranch = DB.GetDataReader(dcmdCompanyBranch);

            if (drdrCompanyBranch != null)
            {
                lstCompanyBranch = GetCompanyBranchesFromReader(drdrCompanyBranch);
            }

            if (drdrCompanyBranch != null)
            {
                dcmdCompanyBranch.Dispose();
                drdrCompanyBranch.Close();
            }

            return lstCompanyBranch;
        }

        /// <summary>
        /// Moves each listed branch between srcBranchId and destBranchId with one call per ID and
        /// no transaction opened here. success is overwritten on every pass, so the result reflects
        /// the last ID only, and an empty list returns false.
        /// </summary>
        public override bool TransferBranch(int srcBranchId, int destBranchId,List<int> branchIds)
        {
            bool success = false;

            foreach (var item in branchIds)
            {
                DbCommand dcmdCompanyBranch = new SqlCommand() { CommandText = "USP_TDS_TRANSFERBRANCH", CommandType = CommandType.StoredProcedure };
                dcmdCompanyBranch.Parameters.Add(new SqlParameter("@SRCZOBRANCHID", srcBranchId));
                dcmdCompanyBranch.Parameters.Add(new SqlParameter("@DESTZOBRANCHID", destBranchId));
                dcmdCompanyBranch.Parameters.Add(new SqlParameter("@BRANCHID",item));
                success = (DB.ExecuteNonQuery(dcmdCompanyBranch) > 0);
            }

            return success;
        }

        public override int GetZoneBranchID(int branchID , int formID , int quarter , int fileType)
        {
            DbCommand dcmdCompanyBranch = new SqlCommand()
            {
                CommandText = "USP_TDS_GetZoneBranchID",
                CommandType = CommandType.StoredProcedure
            };
            dcmdCompanyBranch.Parameters.Add(new SqlParameter("@RTBRANCHID", branchID));
            dcmdCompanyBranch.Parameters.Add(new SqlParameter("@FORMID", formID));
            dcmdCompanyBranch.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            dcmdCompanyBranch.Parameters.Add(new SqlParameter("@FILETYPE", fileType));
            return Convert.ToInt32(DB.ExecuteScalar(dcmdCompanyBranch));
        }

        /// <summary>
        /// Collects the branch codes under a parent as GrievanceAddressal items with only
        /// BranchCode set, in reader order.
        /// </summary>
        public override List<GrievanceAddressal> GetAllBranchCodes(int parentID)
        {
            List<GrievanceAddressal> alSelectedGrievance = new List<GrievanceAddressal>();
            SqlCommand sqlCommand = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetAllBranchCodeByParentBranchID"
            };


            sqlCommand.Parameters.Add(new SqlParameter("@PARENTBRANCHID", parentID));

            DbDataReader dreader = DB.GetDataReader(sqlCommand);

            while (dreader.Read())
            {
                alSelectedGrievance.Add(new GrievanceAddressal
                {
                    BranchCode = Convert.ToString(dreader["BRANCHCODE"]),

                });
            }
            sqlCommand.Dispose();

            return alSelectedGrievance;
        }




        #endregion Public_Methods
    }
}
