/*
 * Records and queries user login activity on SQL Server through stored procedures. Writes go
 * through DB.ExecuteScalar, and the single value it returns is converted into the method's boolean
 * result. Reads go through DB.GetDataReader, and rows are mapped by GetAllOnlineUsersLog from
 * UserLogDAO. That helper always returns a new list, empty when the reader is null or has no rows.
 */
using System;
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using Jalsano.TDS.DataLayer.DataObjects.MSSql;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlUserLog : UserLogDAO
    {
        #region Public methods

        /// <summary>
        /// Creates a new log data with the specified log details.
        /// </summary>
        /// <param name="userLogDetail">User to update the log details</param>
        /// <returns>True on success else false</returns>
        public override bool CreateLog(UserLogDetail userLogDetail)
        {
            int _logId = 0;
            DbCommand command = new SqlCommand();
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_TDS_CreateUserLog";
                SqlParameter[] parameters = new SqlParameter[] 
                                                        { 
                                                            new SqlParameter("@USERID", userLogDetail.UserID),
                                                            new SqlParameter("@SESSIONID", userLogDetail.SessionID),
                                                            new SqlParameter("@LOGDATETIME", userLogDetail.LogTime),
                                                            new SqlParameter("@LOGSTATUS", userLogDetail.OnlineStatus),
                                                        };
                command.Parameters.AddRange(parameters);
                // The scalar is converted to int, and only a value above zero counts as success. A
                // null scalar converts to 0 and so gives false.
                _logId = Convert.ToInt32(DB.ExecuteScalar(command));
                command.Dispose();
            }
            return _logId > 0;
        }

        /// <summary>
        /// Loads users log
        /// </summary>
        /// <returns></returns>
        public override List<UserLogDetail> GetUsersLog()
        {
            // Never comes back as null, because GetAllOnlineUsersLog builds a fresh list even for
            // a null reader.
            List<UserLogDetail> _userLogDetail = null;

            DbCommand command = new SqlCommand();

            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetUserLog";

            DbDataReader _dbReader = DB.GetDataReader(command);
            _userLogDetail = GetAllOnlineUsersLog(_dbReader);
            // The reader is closed and disposed only after the list is built, since mapping reads
            // it row by row. The command is disposed on every path that reaches the end.
            if (_dbReader != null)
            {
                _dbReader.Close();
                _dbReader.Dispose();
            }

            command.Dispose();
            return _userLogDetail;
        }

        /// <summary>
        /// Loads users log of a particual (online or offline) status
        /// </summary>
        /// <returns></returns>
        public override List<UserLogDetail> GetUsersLog(LogStatus logStatus)
        {
            List<UserLogDetail> _userLogDetail = null;


            DbCommand command = new SqlCommand();

            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetUserLog";
            // Calls the same procedure as the parameterless overload, and @LOGSTATUS is the only
            // difference. The enum is sent as its integer value, so a member with value 1 goes as
            // 1.
            command.Parameters.Add(new SqlParameter("@LOGSTATUS", (int)logStatus));

            DbDataReader _dbReader = DB.GetDataReader(command);

            _userLogDetail = GetAllOnlineUsersLog(_dbReader);
            if (_dbReader != null)
            {
                _dbReader.Close();
                _dbReader.Dispose();
            }

            command.Dispose();
            return _userLogDetail;
        }

        public override bool IsFirstTimeLogin(int userid)
        {
            DbCommand command = new SqlCommand();
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "FirstTimeUserLogin";
                command.Parameters.Add(new SqlParameter("@USERID", userid));
                // The scalar goes through Convert.ToBoolean, so a null result gives false, a
                // nonzero number gives true and zero gives false.
                bool result = Convert.ToBoolean(DB.ExecuteScalar(command));
                command.Dispose();
                return result;
            }
        }
        #endregion
    }
}
