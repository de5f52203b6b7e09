using System;
using System.Collections.Generic;
using System.Linq;
using Jalsano.TDS.BusinessObjects;
using System.Data.Common;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Base class for user login activity logs. It provides mapping from a data reader to
    /// UserLogDetail objects.
    /// </summary>
    public abstract class UserLogDAO
    {
        #region Public methods

        /// <summary>
        /// Creates a new log data with the specified log details.
        /// </summary>
        /// <param name="userLogDetail">User to update the log details</param>
        /// <returns>True on success else false</returns>
        public abstract bool CreateLog(UserLogDetail userLogDetail);

        /// <summary>
        /// Loads users log
        /// </summary>
        /// <returns></returns>
        public abstract List<UserLogDetail> GetUsersLog();

        /// <summary>
        /// Loads users log of a particual (online or offline) status
        /// </summary>
        /// <returns></returns>
        public abstract List<UserLogDetail> GetUsersLog(LogStatus logStatus);

        public abstract bool IsFirstTimeLogin(int userid);
        #endregion

        #region Protected methods

        /// <summary>
        /// Gets all the user log details from an open data reader.
        /// </summary>
        /// <param name="reader">An open data reader.</param>
        /// <returns>All the user log details from the reader.</returns>
        protected List<UserLogDetail> GetAllOnlineUsersLog(DbDataReader reader)
        {
            List<UserLogDetail> _userLogDetail = new List<UserLogDetail>();
            if (null != reader)
            {
                while (reader.Read())
                {
                    _userLogDetail.Add(GetUserLogDetailFromReader(reader));
                }
            }
            return _userLogDetail;
        }

        /// <summary>
        /// Coverts data from reader to list
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected UserLogDetail GetUserLogDetailFromReader(DbDataReader reader)
        {
            UserLogDetail _lastWorkingStatus = new UserLogDetail();
            _lastWorkingStatus.ID = Convert.ToInt32(reader["LOGID"]);
            _lastWorkingStatus.UserID = Convert.ToInt32(reader["USERID"]);
            _lastWorkingStatus.UserName = Convert.ToString(reader["USERNAME"]);
            _lastWorkingStatus.BranchName = Convert.ToString(reader["BRANCHNAME"]);
            _lastWorkingStatus.LogTime = Convert.ToDateTime(reader["LOGDATETIME"]);
            // The status is narrowed to byte before the enum cast, so values above 255 wrap
            // instead of failing. For example, 257 becomes 1.
            _lastWorkingStatus.OnlineStatus = (LogStatus)(byte)Convert.ToInt32(reader["LOGSTATUS"]);
            _lastWorkingStatus.SessionID = Convert.ToString(reader["SESSIONID"]);

            return _lastWorkingStatus;
        }
        #endregion
    }
}
