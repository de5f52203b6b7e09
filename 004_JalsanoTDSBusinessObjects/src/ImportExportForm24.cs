/*
 * Groups the deduction rows and challans for one branch, form and quarter into a single
 * serializable object.
 */
using System;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessObjects
{
    [Serializable]
    public class ImportExportForm24
    {
        /// <summary>
        /// Both lists stay null until they are assigned, so callers must set them before adding
        /// items.
        /// </summary>
        private List<DeductionForm24> _deductionForm24;
        private List<Challan> _challansForm24;
        /// <summary>
        /// Each DeductionForm24 carries its own BranchID, FormID and Quarter, and nothing here
        /// checks that they match these values.
        /// </summary>
        private int _branchID;
        private int _formID;
        private int _quarter;

        public List<DeductionForm24> DeductionsForm24
        {
            get { return _deductionForm24; }
            set { _deductionForm24 = value; }
        }

        public List<Challan> ChallansForm24
        {
            get { return _challansForm24; }
            set { _challansForm24 = value; }
        }

        public int BranchID
        {
            get { return _branchID; }
            set { _branchID = value; }
        }

        public int FormID
        {
            get { return _formID; }
            set { _formID = value; }
        }
        public int Quarter
        {
            get { return _quarter; }
            set { _quarter = value; }
        }
    }   
}
