/*
 * Plain mutable holder for one numbered text record and the date it is valid as of; setters store
 * values unchecked and nothing links the fields.
 */
using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class OLTASChallan
    {
        private int _serialNo;
        private string _record;
        /// <summary>
        /// Stays DateTime.MinValue until AsOnDate is assigned.
        /// </summary>
        private DateTime _asOnDate;

        public int SerialNo
        {
            get { return _serialNo; }
            set { _serialNo = value; }
        }

        public string Record
        {
            get { return _record; }
            set { _record = value; }
        }

        public DateTime AsOnDate
        {
            get { return _asOnDate; }
            set { _asOnDate = value; }
        }
    }
}
