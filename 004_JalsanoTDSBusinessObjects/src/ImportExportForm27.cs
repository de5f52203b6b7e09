using System;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessObjects
{
    [Serializable]
    /// <summary>
    /// This class represents the deductions/challans for a specific Branch/Form/Quarter.
    /// </summary>
    public class ImportExportForm27 
    {
        private List<DeductionForm27> _deductionsForm27;

        public List<DeductionForm27> DeductionsForm27
        {
            get { return this._deductionsForm27; }
            set { this._deductionsForm27 = value; }
        }

        private List<Challan> _challansForm27;

        public List<Challan>ChallansForm27
        {
            get { return this._challansForm27; }
            set { this._challansForm27 = value; }
        }

        private int _branchID;
        /// <summary>
        /// Identifies the Branch by it's unique Id.
        /// </summary>
        public int BranchID
        {
            get { return _branchID; }
            set { _branchID = value; }
        }

        private int _formID;
        /// <summary>
        /// Identifies the form type.
        /// </summary>
        public int FormID
        {
            get { return this._formID; }
            set { this._formID = value; }
        }

        private int _quarter;
        /// <summary>
        /// Identifies the quarter selected for upload/download.
        /// </summary>
        public int Quarter
        {
            get { return this._quarter; }
            set { this._quarter = value; }
        }
    }
}
