/*
 * Stores roles, role features, user-role links and licence flags on SQL Server through stored
 * procedures. Single-value calls go through DB.ExecuteScalar, and list calls read a DbDataReader
 * from DB.GetDataReader into UserRoles or Features objects. SaveRoleFeatures and SaveUserRoles
 * open a connection from DB.Connection and run several procedure calls in one transaction,
 * returning 1 on commit and 0 after any failure. Both methods read the ids to write from the keys
 * of UserRoles.AccessFeatures: feature ids in one case and user ids in the other.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Class for RoleDAO
    /// </summary>
    public class SqlUserRoles : UserRolesDAO
    {
        public override int SaveRole(int roleID, string roleName)
        {
            int result = 0;
            using (DbCommand sqlCommand = new SqlCommand("USP_TDS_SaveRole"))
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.Add(new SqlParameter("@ROLENAME", roleName));
                sqlCommand.Parameters.Add(new SqlParameter("@ROLEID", roleID));
                // Convert.ToInt32 turns a null scalar into 0, but throws on DBNull.
                result = System.Convert.ToInt32(DB.ExecuteScalar(sqlCommand));
            }
            return result;
        }

        /// <summary>
        /// LoadAllRoles
        /// </summary>
        /// <returns></returns>
        public override List<UserRoles> LoadAllRoles()
        {
            List<UserRoles> roles = new List<UserRoles>();

            using (DbCommand sqlCommand = new SqlCommand("USP_TDS_GetAllRoles"))
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                // This using has no braces, so it covers the if block that follows and disposes
                // the reader after the loop. A null reader is allowed and simply skips the loop.
                using (DbDataReader dataReader = DB.GetDataReader(sqlCommand))

                if (dataReader != null)
                {
                    while (dataReader.Read())
                    {
                        // RoleID must be non-null. A DBNull RoleName becomes an empty string.
                        roles.Add(new UserRoles { RoleID = System.Convert.ToInt32(dataReader["RoleID"]), RoleName = dataReader["RoleName"].ToString() });
                    }
                }
            }
            return roles;
        }

        /// <summary>
        /// GetRoleName
        /// </summary>
        /// <param name="roleID"></param>
        /// <returns></returns>
        public override string GetRoleName(int roleID)
        {
            string result = string.Empty;
            using (DbCommand sqlCommand = new SqlCommand("USP_TDS_GetRoleNameBasedOnID"))
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.Add(new SqlParameter("@ROLEID", roleID));
                // If the scalar comes back null, ToString throws NullReferenceException. A DBNull
                // gives an empty string.
                result = DB.ExecuteScalar(sqlCommand).ToString();
            }
            return result;
        }

        /// <summary>
        /// DeleteRole
        /// </summary>
        /// <param name="roleID"></param>
        /// <returns></returns>
        public override int DeleteRole(int roleID)
        {
            int result = 0;
            using (DbCommand sqlCommand = new SqlCommand("USP_TDS_DeleteRoleBasedOnID"))
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.Add(new SqlParameter("@ROLEID", roleID));
                // The procedure's scalar result is returned as an int, with a null scalar giving
                // 0.
                result = System.Convert.ToInt32(DB.ExecuteScalar(sqlCommand));
            }
            return result;
        }

        /// <summary>
        /// GetAccessFeatures
        /// </summary>
        /// <returns>object of UserRoles</returns>
        public override UserRoles GetAccessFeatures()
        {
            UserRoles accessFeatures = new UserRoles();
            // FeatureID is the dictionary key, so a duplicate FeatureID from the procedure makes
            // Add throw ArgumentException.
            accessFeatures.AccessFeatures = new Dictionary<int, string>();
            using (DbCommand sqlCommand = new SqlCommand("USP_TDS_GetAccessFeatures"))
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                // Same brace-less using as in LoadAllRoles: it covers the if block and disposes
                // the reader afterward.
                using (DbDataReader dataReader = DB.GetDataReader(sqlCommand))

                if (dataReader != null)
                {
                    while (dataReader.Read())
                    {
                        accessFeatures.AccessFeatures.Add(System.Convert.ToInt32(dataReader["FeatureID"]), dataReader["FeatureName"].ToString());
                    }
                }
            }
            return accessFeatures;
        }

        /// <summary>
        /// SaveRoleFeatures
        /// </summary>
        /// <param name="userRoleFeatures"></param>
        /// <returns></returns>
        public override int SaveRoleFeatures(UserRoles userRoleFeatures)
        {
            int result = 0;
            // The using disposes the connection when the method leaves, whether after a commit or
            // a rollback.
            using (SqlConnection sqlConnection = DB.Connection as SqlConnection)
            {
                SqlTransaction sqlTransaction = null;
                try
                {
                    // Open sits inside the try, so a failed open also returns 0. sqlTransaction is
                    // then still null, and no rollback is attempted.
                    sqlConnection.Open();
                    sqlTransaction = sqlConnection.BeginTransaction();
                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "USP_TDS_DeleteFeaturesofRole";
                    cmd.Connection = sqlConnection;
                    cmd.Transaction = sqlTransaction;
                    cmd.Parameters.Add(new SqlParameter("@ROLEID", userRoleFeatures.RoleID));
                    // All of the role's current features are removed first and then re-added
                    // below. Because both steps share the transaction, a failure midway keeps the
                    // old set.
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "USP_TDS_SaveRoleFeatures";
                    // Only the dictionary keys are written, as feature ids; the names are ignored.
                    // An empty dictionary leaves the role with no features once committed, and a
                    // null AccessFeatures throws, which leads to a rollback.
                    foreach (KeyValuePair<int, string> accessFeature in userRoleFeatures.AccessFeatures)
                    {
                        // Parameters are cleared on each pass because the same command is reused
                        // for every feature.
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@ROLEID", userRoleFeatures.RoleID));
                        cmd.Parameters.Add(new SqlParameter("@FEATUREID", accessFeature.Key));
                        cmd.ExecuteNonQuery();
                    }
                    sqlTransaction.Commit();
                    // 1 means the delete and every insert committed together.
                    result = 1;
                }
                catch (System.Exception)
                {
                    result = 0;
                    if (sqlTransaction != null)
                    {
                        // The exception is swallowed, so callers see only the 0.
                        sqlTransaction.Rollback();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// GetAccessFeaturesOfRole
        /// </summary>
        /// <param name="roleID"></param>
        /// <returns></returns>
        public override UserRoles GetAccessFeaturesOfRole(int roleID)
        {
            UserRoles accessFeatures = new UserRoles();
            accessFeatures.Features = new List<Features>();
            using (DbCommand sqlCommand = new SqlCommand("USP_TDS_GetFeaturesofRole"))
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                // Convert.ToBoolean below accepts bit values or the strings True and False, and
                // throws on DBNull.
                sqlCommand.Parameters.Add(new SqlParameter("@ROLEID", roleID));

                using (DbDataReader dataReader = DB.GetDataReader(sqlCommand))

                if (dataReader != null)
                {
                    while (dataReader.Read())
                    {
                        accessFeatures.Features.Add(new Features
                        {
                            FeatureID = System.Convert.ToInt32(dataReader["FeatureID"]),
                            FeatureName = dataReader["FeatureName"].ToString(),
                            IsAssigned = System.Convert.ToBoolean(dataReader["ASSIGNED"])
                        });
                    }
                }
            }
            return accessFeatures;
        }

        /// <summary>
        /// GetAllUsers
        /// </summary>
        /// <returns></returns>
        public override List<UserRoles> GetAllUsers(int pageIndex, int pageSize, int roleID, string userName, int userType)
        {
            List<UserRoles> users = new List<UserRoles>();

            using (DbCommand sqlCommand = new SqlCommand("USP_TDS_GetAllUsersForRole"))
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                // pageIndex is bound to @STARTROW as given, without any conversion here.
                sqlCommand.Parameters.Add(new SqlParameter("@STARTROW", pageIndex));
                sqlCommand.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
                sqlCommand.Parameters.Add(new SqlParameter("@ROLEID", roleID));
                // A null userName leaves @USERNAME not supplied to SqlClient, rather than sending
                // SQL NULL.
                sqlCommand.Parameters.Add(new SqlParameter("@USERNAME", userName));
                sqlCommand.Parameters.Add(new SqlParameter("@USERTYPE", userType));
                // Same brace-less using as above. The flags ISSUPERADMIN, ISBRANCHADMIN and
                // ISASSIGNED must be non-null for Convert.ToBoolean.
                using (DbDataReader dataReader = DB.GetDataReader(sqlCommand))

                if (dataReader != null)
                {
                    while (dataReader.Read())
                    {
                        users.Add(new UserRoles
                        {
                            UserID = System.Convert.ToInt32(dataReader["USERID"]),
                            UserName = dataReader["USERNAME"].ToString(),
                            IsSuperAdmin = System.Convert.ToBoolean(dataReader["ISSUPERADMIN"]),
                            IsBranchAdmin = System.Convert.ToBoolean(dataReader["ISBRANCHADMIN"]),
                            RoleName = dataReader["ROLENAME"].ToString(),
                            UserHasRole = System.Convert.ToBoolean(dataReader["ISASSIGNED"])
                        });
                    }
                }
            }
            return users;
        }

        /// <summary>
        /// SaveUserRoles
        /// </summary>
        /// <param name="userRoles"></param>
        /// <param name="assignRole"></param>
        /// <returns></returns>
        public override int SaveUserRoles(UserRoles userRoles, bool assignRole)
        {
            int result = 0;
            using (SqlConnection sqlConnection = DB.Connection as SqlConnection)
            {
                SqlTransaction sqlTransaction = null;
                try
                {
                    // Open is inside the try, so a failed open returns 0 with no rollback attempt.
                    sqlConnection.Open();
                    sqlTransaction = sqlConnection.BeginTransaction();

                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandType = CommandType.StoredProcedure;
                    // assignRole chooses which of the two procedures runs for every user id in the
                    // loop.
                    cmd.CommandText = assignRole ? "USP_TDS_SaveRoleUsers" : "USP_TDS_DeleteRoleUsers";
                    cmd.Connection = sqlConnection;
                    cmd.Transaction = sqlTransaction;
                    // Here AccessFeatures carries user ids as its keys, and each key becomes
                    // @USERID. An empty dictionary commits nothing and still returns 1.
                    foreach (KeyValuePair<int, string> accessFeature in userRoles.AccessFeatures)
                    {
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@ROLEID", userRoles.RoleID));
                        cmd.Parameters.Add(new SqlParameter("@USERID", accessFeature.Key));
                        cmd.ExecuteNonQuery();
                    }
                    // All user links commit together, or none do after a rollback.
                    sqlTransaction.Commit();
                    result = 1;
                }
                catch (System.Exception)
                {
                    result = 0;
                    if (sqlTransaction != null)
                    {
                        sqlTransaction.Rollback();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// GetAllUsersCount
        /// </summary>
        /// <returns></returns>
        public override int GetAllUsersCount(int roleID, string userName, int userType)
        {
            int usersCount = 0;
            using (DbCommand sqlCommand = new SqlCommand("USP_TDS_GetAllUsersCounts"))
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.Add(new SqlParameter("@ROLEID", roleID));
                sqlCommand.Parameters.Add(new SqlParameter("@USERNAME", userName));
                sqlCommand.Parameters.Add(new SqlParameter("@USERTYPE", userType));
                // Uses the same filters as GetAllUsers minus paging. A null scalar converts to 0.
                usersCount = System.Convert.ToInt32(DB.ExecuteScalar(sqlCommand));
            }
            return usersCount;
        }

        /// <summary>
        /// Function for Check user Licences
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public override UserRoles GetLicences(int userID)
        {
            UserRoles access = new UserRoles();
            access.Features = new List<Features>();
            using (DbCommand sqlCommand = new SqlCommand("USP_TDS_CheckLicence"))
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.Add(new SqlParameter("@USERID", userID));

                // Each row fills only FeatureName and IsAssigned; FeatureID is not set. HASLICENCE
                // must be non-null for Convert.ToBoolean.
                DbDataReader dataReader = DB.GetDataReader(sqlCommand);

                if (dataReader != null)
                {
                    while (dataReader.Read())
                    {
                        access.Features.Add(new Features
                        {
                            FeatureName = dataReader["FEATURENAME"].ToString(),
                            IsAssigned = System.Convert.ToBoolean(dataReader["HASLICENCE"])
                        });
                    }
                }
            }
            return access;
        }
    }
}
