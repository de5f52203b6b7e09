/*
 * Extends Acknowledgement with details of an import run: month, queue ID, a current request flag,
 * a current status code, a record count and the import date. It adds no behaviour, so any logic
 * comes from the base class or from callers.
 */
using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class ImportStatus : Acknowledgement
    {
        private int monthId;
        private string queueId;
        private bool curReq;
        /// <summary>
        /// CurStatus is a raw int with no range check.
        /// </summary>
        private int curStatus;
        private int recCount;
        private DateTime importedDate;

        public int MonthId
        {
            get { return this.monthId; }
            set { this.monthId = value; }
        }

        public string QueueId
        {
            get { return this.queueId; }
            set { this.queueId = value; }
        }

        public bool CurReq
        {
            get { return this.curReq; }
            set { this.curReq = value; }
        }

        public int CurStatus
        {
            get { return this.curStatus; }
            set { this.curStatus = value; }
        }

        public int RecCount
        {
            get { return this.recCount; }
            set { this.recCount = value; }
        }

        public DateTime ImportedDate
        {
            get { return this.importedDate; }
            set { this.importedDate = value; }
        }
    }
}
