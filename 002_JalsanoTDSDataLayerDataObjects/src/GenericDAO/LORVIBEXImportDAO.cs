using System.Collections.Generic;

using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customization;
using Jalsano.Framework;
using System.Data.Common;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Provides methods to perform CRUD operations on NIC deductions data
    /// </summary>
    public abstract class LORVIBEXImportDAO
    {
        /// <summary>
        /// Imports the specified NIC deductions.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="lstDeduction">The list of deductions.</param>
        public abstract bool Import(int branchID, int month, bool delete194ADeductions, List<LORVIBEXDeduction> lstDeduction);

        /// <summary>
        /// Gets the deductions count.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <returns>count of deductions</returns>
        public abstract int Get194ADeductionsCount(int branchID, int month);
    }
}
