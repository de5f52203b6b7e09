/*
 * Holds one audit entry as a serializable, sealed set of get/set properties, plus the enums that
 * classify audit actions, features and log status. GetAuditRemarks is the only logic: it flattens
 * any enumerable into one '^'-separated string, reading no field of the instance and not assigning
 * AuditRemarks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.BusinessObjects
{
    [Serializable]
    public sealed class Audit
    {
        #region members

        /// <summary>
        /// Separator placed between items by GetAuditRemarks; once items are joined, an item whose
        /// own text contains '^' cannot be told apart from two items.
        /// </summary>
        private const char AuditDelimiter = '^';

        private Int64 auditID;
        private int recordID;
        private int userID;
        private string branch;
        private string editedBy;
        private int transStatus;
        private AuditType auditType;
        private DateTime auditDate;
        private string auditRemarks;
        #endregion

        #region properties

        public Int64 AuditID
        {
            get { return auditID; }
            set { auditID = value; }
        }

        public int RecordID
        {
            get { return recordID; }
            set { recordID = value; }
        }

        public int UserID
        {
            get { return userID; }
            set { userID = value; }
        }

        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }

        public string EditedBy
        {
            get { return editedBy; }
            set { editedBy = value; }
        }

        public int TransStatus
        {
            get { return transStatus; }
            set { transStatus = value; }
        }

        public AuditType AuditType
        {
            get { return auditType; }
            set { auditType = value; }
        }

        public DateTime AuditDate
        {
            get { return auditDate; }
            set { auditDate = value; }
        }

        public string AuditRemarks
        {
            get { return auditRemarks; }
            set { auditRemarks = value; }
        }

        #endregion
        #region method
        /// <summary>
        /// The argument must be an IEnumerable or the cast throws InvalidCastException. Each item's
        /// ToString() is followed by '^', then the one trailing '^' is cut: {"A", 5, "B"} builds
        /// "A^5^B^" and returns "A^5^B"; a string is itself enumerable, so "abc" gives "a^b^c"; an
        /// empty sequence returns an empty string.
        /// </summary>
        public string GetAuditRemarks(object objectToString)
        {
            StringBuilder builder = new StringBuilder();
            foreach (object o in ((System.Collections.IEnumerable)objectToString).Cast<Object>())
                builder.Append(o.ToString() + AuditDelimiter);
            string builderString = builder.ToString();
            return builderString.Length > 0 ? builderString.Remove(builderString.Length - 1) : builderString;
        }
        #endregion
    }
   
    /// <summary>
    /// Numbering starts at 1, so default(AuditType), which a new Audit holds in auditType, is 0 and
    /// matches no named member.
    /// </summary>
    public enum AuditType
    {
        Inserted = 1,
        Updated = 2,
        Deleted = 3
    }

    public enum Feature
    {
        FORM24Q = 1,
        FORM26Q = 2,
        FORM27Q = 3,
        IMPORT = 4,
        EXPORT = 5

    }

    /// <summary>
    /// Stored as a byte; Online is 0 and is therefore the default value.
    /// </summary>
    public enum LogStatus : byte
    {
        Online = 0,
        Offline = 1
    }
}
