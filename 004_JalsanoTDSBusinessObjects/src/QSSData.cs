/*
 * Keeps one QSS record with its PRN and last received date for a branch, form and quarter.
 */
using System;

namespace Jalsano.TDS.BusinessObjects
{
    public class QSSData
    {
        int _BranchID;
        /// <summary>
        /// formID and quarter have lower-case property names, unlike the other members, so callers
        /// and any name-based mapping must use that exact casing.
        /// </summary>
        int _formID;
        int _quarter;

        string _PRN;
        /// <summary>
        /// A DateTime field defaults to DateTime.MinValue, so an unset date reads as that value
        /// rather than null.
        /// </summary>
        DateTime _LastReceivedDate;
        /// <summary>
        /// The record is kept as one string and is not parsed or split here.
        /// </summary>
        string _QSSRecord;

        public int BranchID
        {
            get { return _BranchID; }
            set { _BranchID = value; }
        }

        public int formID
        {
            get { return _formID; }
            set { _formID = value; }
        }

        public int quarter
        {
            get { return _quarter; }
            set { _quarter = value; }
        }

        public string PRN
        {
            get { return _PRN; }
            set { _PRN = value; }
        }

        public DateTime LastReceivedDate
        {
            get { return _LastReceivedDate; }
            set { _LastReceivedDate = value; }
        }

        public string QSSRecord
        {
            get { return _QSSRecord; }
            set { _QSSRecord = value; }
        }
    }
}
