/*
 * Sets out a data-access contract for a queue of email and SMS links, which concrete subclasses
 * implement. They can pass a query's DbDataReader to GetEmailQueueCollection, which calls
 * GetDeductionDetailFromReader once per row to build the EmailQueue list.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class EmailQueueDAO
    {
        #region Methods

        public abstract List<EmailQueue> GetEmailQueue();

        public abstract void SaveEmailStatus(String status, Int32 recordID);

        public abstract void SaveURLsToQueue(int branchID, int formID, int quarter, String dedcuteePAN, String emailURL, String SMSURL);

        public abstract Int32 GetEmailQueueStatus(Int32 branchID, Int32 formID, Int32 quarter);
        #endregion

        #region Helper Methods

        /// <summary>
        /// This reads the reader through to its end, so the reader cannot be read again afterwards.
        /// A null reader and a result with zero rows both give an empty list, never null.
        /// </summary>
        protected virtual List<EmailQueue> GetEmailQueueCollection(DbDataReader reader)
        {
            List<EmailQueue> queue = new List<EmailQueue>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    queue.Add(GetDeductionDetailFromReader(reader));
                }
            }
            return queue;
        }

        protected virtual EmailQueue GetDeductionDetailFromReader(DbDataReader reader)
        {
            // A DBNull in any Int32 column makes Convert.ToInt32 throw, while null text columns
            // become empty strings. Each backslash in the two URLs is doubled, so a\b becomes
            // a\\b.
            return new EmailQueue()
            {
                BranchID = Convert.ToInt32(reader["BRANCHID"]),
                Quarter = Convert.ToInt32(reader["QUARTER"]),
                FormID = Convert.ToInt32(reader["FORMID"]),
                DeducteePAN = Convert.ToString(reader["DEDUCTEEPAN"]),
                EmailURL = reader["EMAILURL"].ToString().Replace("\\", "\\\\"),
                SMSURL = reader["SMSURL"].ToString().Replace("\\", "\\\\"),
                RecordID = Convert.ToInt32(reader["RECORDID"])
            };
        }
        #endregion
    }
}
