/*
 * Groups pensioner deduction rows and challans with the branch, form and quarter they belong to,
 * marked serializable so the whole set can be written and read as one object.
 */
using System;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessObjects
{
    [Serializable]
    public class ImportExportForm24Pensioner
    {
        #region member variables
        /// <summary>
        /// Both lists are null until assigned. Nothing here checks that each row's BranchID, FormID
        /// or Quarter matches the values held on this container.
        /// </summary>
        List<DeductionForm24Pensioner> deductionsForm24Pensioner;
        List<Challan> challansForm24Pensioner;
        int branchID;
        int formID;
        int quarter;
        #endregion

        #region Properties

        public List<DeductionForm24Pensioner> DeductionsForm24Pensioner
        {
            get { return deductionsForm24Pensioner; }
            set { deductionsForm24Pensioner = value; }
        }

        public List<Challan> ChallansForm24Pensioner
        {
            get { return challansForm24Pensioner; }
            set { challansForm24Pensioner = value; }
        }
        public int BranchID
        {
            get { return branchID; }
            set { branchID = value; }
        }
        public int FormID
        {
            get { return formID; }
            set { formID = value; }
        }
        public int Quarter
        {
            get { return quarter; }
            set { quarter = value; }
        }

        #endregion
    }
}
