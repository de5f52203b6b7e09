/*
 * Adds an integer AccSerialNumber to the Form16A fields, stored as given with no checks.
 */
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class AccessForm16A : Form16A
    {
        private int _accSerialNumber;

        public int AccSerialNumber
        {
            get { return _accSerialNumber; }
            set { _accSerialNumber = value; }
        }

    }
}
