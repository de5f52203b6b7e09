/*
 * Extends AcknowledgementDetails with an integer AccSerialNumber; the setter stores any value,
 * including zero or negatives, without checks.
 */
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class AccessAcknowledgementDetails : AcknowledgementDetails
    {
        private int _accSerialNumber;

        public int AccSerialNumber
        {
            get { return _accSerialNumber; }
            set { _accSerialNumber = value; }
        }

    }
}
