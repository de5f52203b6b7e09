/*
 * Extends Acknowledgement with one more integer, AccUniqueID, which is stored as given with no
 * checks.
 */
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class AccessAcknowledgement : Acknowledgement
    {
        private int _accUniqueID;

        public int AccUniqueID
        {
            get { return _accUniqueID; }
            set { _accUniqueID = value; }
        }
    }
}
