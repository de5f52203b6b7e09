using System;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Added to hold the DeductionForm26 and Challan records for import and Export
    /// </summary>
    [Serializable]
    public class ImportExportForm26
    {
        /// <summary>
        /// Starts as null and stays null until a caller assigns a list, so readers must check for
        /// null before iterating.
        /// </summary>
        List<DeductionForm26> _deductionsList;
        /// <summary>
        /// List of Deduction records of Form26
        /// </summary>
        public List<DeductionForm26> DeductionsForm26
        {
            get
            {
                return _deductionsList;
            }
            set { _deductionsList = value; }
        }

        /// <summary>
        /// Starts as null like the deduction list; the two lists are separate and nothing here
        /// links a challan to its deductions.
        /// </summary>
        List<Challan> _challansList;
        /// <summary>
        /// List of Challan records
        /// </summary>
        public List<Challan> ChallansForm26
        {
            get
            {
                return _challansList;
            }
            set { _challansList = value; }
        }
        /// <summary>
        /// Plain int fields default to 0 until set, so a record created without them carries
        /// branch, form and quarter 0.
        /// </summary>
        int _BranchID;
        /// <summary>
        /// Branch ID
        /// </summary>
        public int BranchID 
        { 
            get { return _BranchID; }
            set { _BranchID = value; }
        }
        int _formid;
        /// <summary>
        /// Form ID
        /// </summary>
        public int FormID 
        { 
            get { return _formid; }
            set { _formid = value; }
        }
        /// <summary>
        /// Stored as given; no range is enforced on the quarter number here.
        /// </summary>
        int _quarter;
        /// <summary>
        /// Quater
        /// </summary>
        public int Quarter 
        { 
            get { return _quarter; }
            set { _quarter = value; }
        }
    }
}
