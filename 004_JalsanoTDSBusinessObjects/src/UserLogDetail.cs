/*
 * Holds one user's log entry with ids, user and branch names, session id, time and online status;
 * an unset LogTime is DateTime.MinValue.
 */
using System;

namespace Jalsano.TDS.BusinessObjects
{
    public class UserLogDetail
    {
        public int ID { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string BranchName { get; set; }
        public string SessionID { get; set; }
        public DateTime LogTime { get; set; }
        public LogStatus OnlineStatus{ get; set; }
    }
}
