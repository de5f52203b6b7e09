/*
 * Reads and writes users through SQL Server stored procedures: single users, user lists, paged and
 * counted branch users, and branch lookups, plus save, delete, password change and bulk import.
 * Most read methods build a SqlCommand, pass it to the shared DB helper for a reader, scalar or
 * data set, map the rows with inherited FromReader helpers, then close the reader and dispose the
 * command. SaveUserDetail and DeleteUserDetail instead open DB.Connection themselves. Each runs
 * its main procedure and its audit procedure on one command inside one transaction, so the audit
 * helpers rely on getting that already-bound command. Two methods copy credentials into other
 * databases: one derives database names from year tokens, the other walks a database list returned
 * by a procedure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects.Users;
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// SQL Server implementation of UserDAO; every call maps to one named stored procedure, and the
    /// class holds no fields of its own beyond what DB provides.
    /// </summary>
    public class SqlUser : UserDAO
    {
        #region DataBestConnection
        //to check whether the data base connection can be opened
        public override bool GetDataBaseExist(string connectionStr, string databaseName)
        {
            bool success = false;
            // The given connection string is assigned to the connection object returned by
            // DB.Connection, not to a new connection, so the probe changes that object's settings.
            SqlConnection conn = DB.Connection as SqlConnection;
            // Success means only that Open did not throw; any exception, whether from a bad
            // string, an unreachable server or a login failure, gives false.
            try
            {
                conn.ConnectionString = connectionStr;
                conn.Open();
                success = true;
                conn.Close();
            }
            catch (Exception)
            {
                success = false;
            }

            return success;
        }
        #endregion

        #region Select
        //to get specific user detail
        public override User GetUserDetail(int userID, string userName)
        {
            // A fresh empty User is returned when the procedure yields no row, so callers get a
            // non-null object and must check its fields to tell "not found".
            User userDetail = new User();

            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetSpecificUser"
            };

            cmd.Parameters.AddRange(new SqlParameter[]{
                                                        new SqlParameter("@USERID",userID),
                                                        new SqlParameter("@USERNAME",userName)});
            DbDataReader rdr = DB.GetDataReader(cmd);

            // Only the first row is mapped; any further rows with the same id or name are ignored.
            if (rdr != null && rdr.Read())
                userDetail = GetUserDetailFromReader(rdr);

            if (rdr != null)
            {
                // The reader is closed before the command is disposed; the null check covers
                // DB.GetDataReader returning no reader.
                rdr.Close(); rdr.Dispose();
            }
            cmd.Dispose();

            return userDetail;
        }

        //to get all user branches
        public override List<CompanyBranch> GetUserBranchesDetail(int userID)
        {
            List<CompanyBranch> branches = null;
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetUserBranches"
            };

            SqlParameter para = new SqlParameter("@USERID", userID);
            cmd.Parameters.Add(para);
            DbDataReader rdr = DB.GetDataReader(cmd);
            // The reader is passed on even when null, so the mapping helper decides what a missing
            // reader yields.
            branches = GetUserBranchesFromReader(rdr);

            if (rdr != null)
            {
                rdr.Close(); rdr.Dispose();
            }
            cmd.Dispose();

            return branches;
        }

        //to get all users
        public override List<User> GetUserDetails()
        {
            List<User> users = null;
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetAllUsers"
            };

            // The procedure takes no parameters, so every row it returns becomes a User in the
            // list.
            DbDataReader rdr = DB.GetDataReader(cmd);
            users = GetUsersDetailsFromReader(rdr);

            if (rdr != null)
            {
                rdr.Close();
                rdr.Dispose();
            }
            cmd.Dispose();
            return users;
        }
        #endregion

        # region Insert
        //save user detail
        public override int SaveUserDetail(User userDetail, bool IsRoleRequired, bool isPasswordTrack)
        {
            // Return codes: the id from USP_TDS_SaveUser when positive, -2 when the audit write
            // fails after a successful save, and the procedure's own value (0 or less) when the
            // save is refused.
            int userID = 0;
            SqlConnection conn = DB.Connection as SqlConnection;


            //make the connection open
            conn.Open();

            //initialize the command object
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = conn;

            // The save and the later audit share this transaction, so the user row is kept only if
            // both succeed.
            SqlTransaction trans = conn.BeginTransaction();
            cmd.Transaction = trans;
            try
            {

            cmd.Parameters.Clear();
            cmd.CommandText = "USP_TDS_SaveUser";

            #region Add Parameters to Cmd

            cmd.Parameters.AddWithValue("@USERID", userDetail.UserID);
            cmd.Parameters.AddWithValue("@USERNAME", userDetail.UserName);
            cmd.Parameters.AddWithValue("@PASSWORD", userDetail.Password);
            cmd.Parameters.AddWithValue("@ISSUPERADMIN", userDetail.IsSuperAdmin);
            cmd.Parameters.AddWithValue("@ISBRANCHADMIN", userDetail.IsBranchAdmin);
            cmd.Parameters.AddWithValue("@ISACTIVE", userDetail.IsActive);
            cmd.Parameters.AddWithValue("@BRANCHID", userDetail.UserBranchID);
            cmd.Parameters.AddWithValue("@ISCHECKER", userDetail.IsChecker);
            cmd.Parameters.AddWithValue("@ISAUDITOR", userDetail.IsAuditor);
            cmd.Parameters.AddWithValue("@ISROLEREQUIRED", IsRoleRequired);
            cmd.Parameters.AddWithValue("@ISPASSWORDTRACK", isPasswordTrack);

            // Dates still equal to Jalsano.Framework.Common.DefaultDate are left out rather than
            // sent, so the procedure receives no value for them.
            if (userDetail.LastLoginTime != Jalsano.Framework.Common.DefaultDate)
                cmd.Parameters.AddWithValue("@LASTLOGINTIME", userDetail.LastLoginTime);

            if (userDetail.PwdChgDate != Jalsano.Framework.Common.DefaultDate)
                cmd.Parameters.AddWithValue("@PWDCHGDATE", userDetail.PwdChgDate);

            cmd.Parameters.AddWithValue("@WRONGPWDCOUNT", userDetail.WrongPwdCount);

            #endregion

            //execute the query
            userID = Convert.ToInt32(cmd.ExecuteScalar());

            // The audit record is stamped with the saved id before it is written, so a new user's
            // audit points at the id just created.
            if (userDetail.UserAudit != null)
                userDetail.UserAudit.RecordID = userID;

            if (userID > 0)
            {
                #region Audit
                if (userDetail.UserAudit != null)
                {
                    // UpdateUserStatus reuses this same command, clearing its parameters and
                    // changing its text, which is why the command keeps its connection and
                    // transaction.
                    if (!UpdateUserStatus(cmd, userDetail.UserAudit))
                    {
                        userID = -2;
                        trans.Rollback();
                    }
                    else
                        trans.Commit();
                }
                else
                {
                    trans.Commit();
                }
                #endregion
            }
            else
                trans.Rollback();
            }
            catch
            {
                // Unlike DeleteUserDetail, exceptions here are rethrown after the rollback, so
                // callers see the failure instead of a return code.
                trans.Rollback();
                throw;
            }
            finally
            {
                // The finally block runs on every path, so the connection is closed even after a
                // rethrow.
                cmd.Dispose();
                conn.Close();
            }
            return userID;
        }
        #endregion

        #region Store Access
        /// <summary>
        /// Writes the audit row on the caller's command and transaction; success needs the
        /// procedure to return a count above zero, and any exception becomes false so the caller
        /// can roll back.
        /// </summary>
        private bool UpdateUserStatus(SqlCommand cmd, Audit audit)
        {
            bool success = true;
            try
            {
                cmd.CommandText = "USP_TDS_UpdateUserAudit";

                // Clearing is required because the command still carries the parameters of the
                // user save that ran before it.
                cmd.Parameters.Clear();

                cmd.Parameters.Add(new SqlParameter("@BRANCH", audit.Branch));
                cmd.Parameters.Add(new SqlParameter("@RECORDID", audit.RecordID));
                cmd.Parameters.Add(new SqlParameter("@USERID", audit.UserID));
                // The audit type enum is sent as its integer value.
                cmd.Parameters.Add(new SqlParameter("@AUDITTYPE", (int)audit.AuditType));
                cmd.Parameters.Add(new SqlParameter("@AUDITDATE", audit.AuditDate));
                cmd.Parameters.Add(new SqlParameter("@AUDITREMARKS", audit.AuditRemarks));

                int count = Convert.ToInt32(cmd.ExecuteScalar());
                success = count > 0 ? true : false;
            }
            catch (Exception)
            {
                success = false;
            }
            return success;
        }
        #endregion

        //to get branch users detail
        public override List<User> GetBranchUsersPaged(int startRow, int pageSize,int userID,int branchID, bool includeChildBranch, string userName,
            string branchNameCode)
        {
            // Paging is done by the procedure: startRow and pageSize go through unchanged, for
            // example startRow 21 and pageSize 10 as the procedure defines them.
            List<User> users = null;
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetUsersPaged"
            };

            cmd.Parameters.Add("@StartRow", SqlDbType.Int).Value = startRow;
            cmd.Parameters.Add("@PageSize", SqlDbType.Int).Value = pageSize;

            cmd.Parameters.Add("@USERID", SqlDbType.Int).Value = userID;
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;

            cmd.Parameters.Add("@IncludeChild", SqlDbType.Bit).Value = includeChildBranch;

            // An empty string means "no filter": the parameter is not added at all. A non-empty
            // name such as "ab" is sent as VarChar for the procedure to match.
            if (userName != "")
                cmd.Parameters.Add("@USERNAME", SqlDbType.VarChar).Value = userName;

            if (branchNameCode != "")
                cmd.Parameters.Add("@BRANCHNAMECODE", SqlDbType.VarChar).Value = branchNameCode;


            DbDataReader rdr = DB.GetDataReader(cmd);
            users = GetUsersDetailPagedFromReader(rdr);

            if (rdr != null)
            {
                rdr.Close();
                rdr.Dispose();
            }
            cmd.Dispose();

            return users;
        }

        //to get branch users count
        public override int GetBranchUsersCount(int userID, int branchID, bool includeChildBranch, string userName, string branchNameCode)
        {
            // Builds the same filter parameters as GetBranchUsersPaged but without @StartRow and
            // @PageSize, so the same inputs describe the same set of users.
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetBranchUsersCount"
            };

            cmd.Parameters.Add("@USERID", SqlDbType.Int).Value = userID;
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@IncludeChild", SqlDbType.Bit).Value = includeChildBranch;

            if (userName != "")
                cmd.Parameters.Add("@USERNAME", SqlDbType.VarChar).Value = userName;

            if (branchNameCode != "")
                cmd.Parameters.Add("@BRANCHNAMECODE", SqlDbType.VarChar).Value = branchNameCode;

            // DB.ExecuteScalar runs the command; Convert.ToInt32 throws if the procedure returns
            // DBNull.
            int count = Convert.ToInt32(DB.ExecuteScalar(cmd));
            return count;
        }

        //to delete the user detail
        public override int DeleteUserDetail(int userID, Jalsano.TDS.BusinessObjects.Audit usrAudit)
        {
            // Returns the count from USP_TDS_DeleteUser when the delete commits, otherwise 0 in
            // the normal failure paths.
            int count = 0;

            bool success = true;

            SqlConnection conn = DB.Connection as SqlConnection;

            //make the connection open
            conn.Open();

            //initialize the command object
            SqlCommand cmd = new SqlCommand();
            // Unlike the save, this transaction is started before parameters are set, and the
            // command is bound to it before the audit runs.
            SqlTransaction trans = conn.BeginTransaction();
            cmd.Connection = conn;
            cmd.Transaction = trans;
            cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                // The audit is written first, inside the transaction, so a failed audit rolls back
                // before any delete is tried.
                if (usrAudit != null)
                {
                    #region Audit
                    // SaveUserAudit clears and replaces the command's parameters; the delete
                    // afterwards clears them again for its own single parameter.
                    if (!SaveUserAudit(cmd, usrAudit))
                    {
                        success = false;
                        trans.Rollback();
                    }
                    #endregion
                }
                if (success)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "USP_TDS_DeleteUser";
                    SqlParameter para = new SqlParameter("@USERID", userID);
                    cmd.Parameters.Add(para);
                    // The scalar is converted to a 16-bit integer, so the procedure's result must
                    // fit in that range or Convert throws.
                    count = Convert.ToInt16(cmd.ExecuteScalar());
                    cmd.Dispose();
                    // Commit only when the procedure reports at least one affected row; 0 or a
                    // negative result rolls back and is returned as is.
                    if (count > 0)
                    {
                        if (count > 0)
                            trans.Commit();
                        else
                            trans.Rollback();
                    }
                    else
                        trans.Rollback();
                }
            }
            catch (Exception)
            {
                // Exceptions are swallowed after rollback, so callers learn of failure only from
                // the returned count.
                trans.Rollback();
            }

            finally
            {
                cmd.Dispose();
                conn.Close();
            }

            return count;
        }

        /// <summary>
        /// Sends the same procedure and fields as UpdateUserStatus, in a different parameter order;
        /// SqlClient binds stored-procedure parameters by name, so the order does not change the
        /// call.
        /// </summary>
        private bool SaveUserAudit(SqlCommand cmd, Audit audit)
        {
            bool success = true;
            try
            {
                cmd.CommandText = "USP_TDS_UpdateUserAudit";

                cmd.Parameters.Clear();

                cmd.Parameters.Add(new SqlParameter("@RECORDID", audit.RecordID));
                cmd.Parameters.Add(new SqlParameter("@USERID", audit.UserID));
                cmd.Parameters.Add(new SqlParameter("@BRANCH", audit.Branch));
                cmd.Parameters.Add(new SqlParameter("@AUDITDATE", audit.AuditDate));
                cmd.Parameters.Add(new SqlParameter("@AUDITREMARKS", audit.AuditRemarks));
                cmd.Parameters.Add(new SqlParameter("@AUDITTYPE", (int)audit.AuditType));
                int count = Convert.ToInt32(cmd.ExecuteScalar());
                success = count > 0 ? true : false;
            }
            catch (Exception)
            {
                success = false;
            }
            return success;
        }

        public override List<string> GetUserBranchesForAutoComplete(int userID, string prefixText, int recordCount)
        {
            // The list starts empty and is then replaced by the helper's result for the reader.
            List<string> branches = new List<string>();

            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetUserBranchesForAutoComplete"
            };

            // recordCount goes to the procedure, which limits how many branch entries come back
            // for the prefix.
            cmd.Parameters.Add(new SqlParameter("@USERID", userID));
            cmd.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
            cmd.Parameters.Add(new SqlParameter("@RECORDCOUNT", recordCount));

            DbDataReader rdr = DB.GetDataReader(cmd);
            branches = GetUserBranchesDetailFromReader(rdr);

            if (rdr != null)
            {
                rdr.Close();
                rdr.Dispose();
            }
            cmd.Dispose();

            return branches;
        }

        /// <summary>
        /// Each user is saved with its own command and no shared transaction. If the third of five
        /// fails, the first two stay saved, the rest are skipped, and false is returned.
        /// </summary>
        public override bool SaveUserDetails(List<User> userDetail)
        {
            try
            {
                SqlCommand cmd;
                foreach (User usr in userDetail)
                {
                    cmd = new SqlCommand()
                    {
                        CommandType = CommandType.StoredProcedure,
                        CommandText = "USP_TDS_SaveUserFromExcel"
                    };

                    cmd.Parameters.AddWithValue("@USERNAME", usr.UserName);
                    cmd.Parameters.AddWithValue("@PASSWORD", usr.Password);
                    // Imported users are always saved with super-admin off and active on, whatever
                    // the User objects hold.
                    cmd.Parameters.AddWithValue("@ISSUPERADMIN", false);
                    cmd.Parameters.AddWithValue("@ISBRANCHADMIN", usr.IsBranchAdmin);
                    cmd.Parameters.AddWithValue("@ISACTIVE", true);
                    cmd.Parameters.AddWithValue("@BRANCHID", usr.UserBranchID);
                    DB.ExecuteScalar(cmd);

                }
                return true;
            }
            catch
            {
                return false;
            }
            
        }

        //to get auto login branches
        public override List<CompanyBranch> GetAutoLoginBranches(string branchCode)
        {
            List<CompanyBranch> userBranches = null;
            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetAutoLoginBranches"
            };

            SqlParameter para = new SqlParameter("@BRANCHCODE", branchCode);
            cmd.Parameters.Add(para);
            DbDataReader rdr = DB.GetDataReader(cmd);
            // Reuses the same row mapper as GetUserBranchesDetail, so both return CompanyBranch
            // lists with the same shape.
            userBranches = GetUserBranchesFromReader(rdr);

            if (rdr != null)
            {
                rdr.Close();
                rdr.Dispose();
            }
            cmd.Dispose();

            return userBranches;
        }

        public override bool UpdateUserDetail(User userDetail, string finYears)
        {
            bool Success = true;
            string[] values;

            // The year list is split on commas when one is present, otherwise on spaces. For
            // example, "2010,2011" gives two tokens, and "2010" alone gives one.
            if (finYears.Contains(","))
                values = finYears.Split(',');
            else
                values = finYears.Split(' ');
            try
            {
                foreach (string ye in values)
                {
                    // The current database name minus its last four characters forms the base
                    // name. With a database "Data2011" and token "2012", DB4 is "Data" and the
                    // target becomes "Data2012".
                    string CurDb = DB.Connection.Database;
                    string DB4 = CurDb.Substring(0, CurDb.Length - 4);
                    DbCommand cmd = new SqlCommand()
                    {
                        CommandText = "USP_TDS_UpdateUserDetails",
                        CommandType = CommandType.StoredProcedure
                    };
                    cmd.Parameters.Add(new SqlParameter("@USERNAME", userDetail.UserName));
                    cmd.Parameters.Add(new SqlParameter("@PASSWORD", userDetail.Password));
                    // The token "2009" maps to the base name with no suffix; every other token is
                    // appended to it.
                    if (ye != "2009")
                        cmd.Parameters.Add(new SqlParameter("@DATABASE", DB4 + ye));
                    else
                        cmd.Parameters.Add(new SqlParameter("@DATABASE", DB4));
                    // Any exception ends the loop and returns false, so the years before the
                    // failing one keep their update.
                    Convert.ToInt32(DB.ExecuteNonQuery(cmd));
                }
            }
            catch
            {
                Success = false;
            }
            return Success;
        }

        public override bool IsChecker(int userID)
        {
            DbCommand dbCmd = new SqlCommand()
            {
                CommandText = "USP_TDS_IsChecker",
                CommandType = CommandType.StoredProcedure
            };
            dbCmd.Parameters.Add(new SqlParameter("@USERID", userID));

            // Any positive scalar counts as checker; zero or negative gives false, and DBNull
            // makes Convert throw.
            return Convert.ToInt32(DB.ExecuteScalar(dbCmd))>0?true:false;
        }

        public override int ChangePassword(int userID, string password)
        {
            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_ChangePassword"
            };

            cmd.Parameters.Add(new SqlParameter("@USERID", userID));
            cmd.Parameters.Add(new SqlParameter("@PASSWORD", password));

            // The procedure's scalar is returned unchanged as the count, so its meaning is set by
            // USP_TDS_ChangePassword.
            int count = Convert.ToInt32(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return count;
        }

        #region DatabasesList
        private DataTable DatabasesList(string dbName)
        {
            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDBList"
            };

            cmd.Parameters.Add(new SqlParameter("@dbName", dbName));

            // Only the first table of the returned data set is used; its "DBName" column drives
            // UpdataUserInOtherDB.
            return DB.GetDataSet(cmd).Tables[0];
        }
        #endregion

        #region Update User in Other Databases
        public override void UpdataUserInOtherDB(string userName, string password, string oldUserName)
        {
            // The base connection string comes from the configuration entry named
            // "System.Data.SqlClient", not from DB.Connection.
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["System.Data.SqlClient"].ConnectionString;
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(connectionString);
            if (System.Configuration.ConfigurationManager.AppSettings["ConnectionStringEncrypted"] != null)
            {
                string value = System.Configuration.ConfigurationManager.AppSettings["ConnectionStringEncrypted"];
                // When the app setting is "1", the stored password is Base64-decoded as ASCII, and
                // the string is rebuilt with that password and MultipleActiveResultSets enabled.
                if (value == "1")
                {
                    byte[] decodedBytes = Convert.FromBase64String(sb.Password);
                    sb.Password = System.Text.Encoding.ASCII.GetString(decodedBytes);
                    connectionString = "Data Source=" + sb.DataSource + ";Max Pool Size=" + sb.MaxPoolSize + ";User Id=" + sb.UserID +
                                    ";Pwd=" + sb.Password + ";MultipleActiveResultSets=TRUE;initial catalog=" + sb.InitialCatalog;
                }
            }
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
            csb.ConnectionString = connectionString;
            // The starting catalog is passed to USP_TDS_GetDBList, which returns the databases to
            // update.
            string SrcDB = csb.InitialCatalog;

            DataTable dt = DatabasesList(SrcDB);
            foreach (DataRow dr in dt.Rows)
            {
                // Only the catalog changes per row, so every target database is reached with the
                // same server and credentials.
                csb.InitialCatalog = dr["DBName"].ToString();
                // Each database gets its own connection, disposed by the using block. An exception
                // stops the loop and propagates, leaving earlier databases updated.
                using (SqlConnection conn = new SqlConnection(csb.ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand()
                    {
                        CommandType = CommandType.StoredProcedure,
                        CommandText = "USP_TDS_UpdateUserDetails",
                        Connection = conn
                    };


                    // @oldUserName lets the procedure find the user under its previous name when
                    // the name itself is changing.
                    cmd.Parameters.Add(new SqlParameter("@userName", userName));
                    cmd.Parameters.Add(new SqlParameter("@password", password));
                    cmd.Parameters.Add(new SqlParameter("@oldUserName", oldUserName));
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    conn.Close();
                    cmd.Parameters.Clear();
                }
            }
        }
        #endregion

        public override List<string> GetUserBranchandZO(string userName, int userID)
        {
            List<string> retValues = new List<string>();
            DbCommand dbCmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetUserBranchandZO"
            };

            dbCmd.Parameters.Add(new SqlParameter("@USERNAME", userName));
            dbCmd.Parameters.Add(new SqlParameter("@USERID", userID));
            DbDataReader dr = DB.GetDataReader(dbCmd);
            // Each row adds four strings in fixed order: branch name, code, parent id, parent
            // name. Two rows give eight entries, and callers read them by position.
            while (dr.Read())
            {
                retValues.Add(Convert.ToString(dr["BRANCHNAME"]));
                retValues.Add(Convert.ToString(dr["BRANCHCODE"]));
                retValues.Add(Convert.ToString(dr["PARENTBRANCHID"]));
                retValues.Add(Convert.ToString(dr["PARENTBRANCHNAME"]));
            }
            dr.Close();
            dr.Dispose();
            return retValues;
        }
    }
}
