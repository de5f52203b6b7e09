/*
 * Adds an integer AccSerialNumber to SalaryDetails, stored as given with no checks.
 */
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class AccessSalaryDetails : SalaryDetails
    {
        private int _accSerialNumber;

        public int AccSerialNumber
        {
            get { return _accSerialNumber; }
            set { _accSerialNumber = value; }
        }

    }
}
