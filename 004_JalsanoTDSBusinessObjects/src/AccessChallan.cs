/*
 * Adds an integer AccSerialNumber to Challan; the inherited Equals ignores this field, so two
 * instances that differ only here compare equal.
 */
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class AccessChallan : Challan
    {
        private int _accSerialNumber;

        public int AccSerialNumber
        {
            get { return _accSerialNumber; }
            set { _accSerialNumber = value; }
        }

    }
}
