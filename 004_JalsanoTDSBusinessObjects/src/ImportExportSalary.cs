/*
 * Pairs one ImportEmployee with its SalaryDetails so both can be passed or serialized as one
 * object; the lowercase properties only store the two references, and both are null until
 * assigned.
 */
using System;

namespace Jalsano.TDS.BusinessObjects
{
     [Serializable]
    public class ImportExportSalary
    {
        #region Member Variables
        private ImportEmployee importEmployee;
        private SalaryDetails salaryDetail;
        #endregion Member Variables

        #region Properties
        public ImportEmployee employee
        {
            get { return importEmployee; }
            set { importEmployee = value; }
        }
        public SalaryDetails salaryDetails
        {
            get { return salaryDetail; }
            set { salaryDetail = value; }
        }
        #endregion Properties
         
    }
}
