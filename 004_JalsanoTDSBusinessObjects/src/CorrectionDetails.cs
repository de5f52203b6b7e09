/*
 * Plain data holder for one correction record: branch, form, quarter and revision numbers, three
 * status flags, and acknowledgement and filing details, with no logic of its own.
 */
using System;

namespace Jalsano.TDS.BusinessObjects
{
    public class CorrectionDetails
    {
        private int branchId;
	    private int formId;
	    private int quarter;
	    private int reviseNumber;
        /// <summary>
        /// The three flags start false, and the four counters above start at zero, until a caller
        /// assigns them.
        /// </summary>
        private bool isValidCorrEReturn;
        private bool isFinalUpdate;
        private bool isCancelled;
	    /// <summary>
	    /// The two string fields stay null until assigned.
	    /// </summary>
	    private string acknowledgementNo;
	    /// <summary>
	    /// Both date fields hold DateTime.MinValue until set, so an unset date can only be told
	    /// from a real one by comparing against that value.
	    /// </summary>
	    private DateTime acknowledgeFiledDate;
	    private string reviseRRNo;
        private DateTime filedDate;

        public int BranchID
        {
            get { return this.branchId; }
            set { this.branchId = value; }
        }

        public int FormID
        {
            get { return this.formId; }
            set { this.formId = value; }
        }

        /// <summary>
        /// Quarter is a plain int with no range check; any value is stored as given.
        /// </summary>
        public int Quarter
        {
            get { return this.quarter; }
            set { this.quarter = value; }
        }

        public int ReviseNumber
        {
            get { return this.reviseNumber; }
            set { this.reviseNumber = value; }
        }

        public bool IsValidCorrEReturn
        {
            get { return this.isValidCorrEReturn; }
            set { this.isValidCorrEReturn = value; }
        }

        public bool IsFinalUpdate
        {
            get { return this.isFinalUpdate; }
            set { this.isFinalUpdate = value; }
        }

        public bool IsCancelled
        {
            get { return this.isCancelled; }
            set { this.isCancelled = value; }
        }

        public string AcknowledgementNo
        {
            get { return this.acknowledgementNo; }
            set { this.acknowledgementNo = value; }
        }

        public DateTime AcknowledgeFiledDate
        {
            get { return this.acknowledgeFiledDate; }
            set { this.acknowledgeFiledDate = value; }
        }

        public string ReviseRRNo
        {
            get { return this.reviseRRNo; }
            set { this.reviseRRNo = value; }
        }

        public DateTime FiledDate
        {
            get { return this.filedDate; }
            set { this.filedDate = value; }
        }
    }
}
