/*
 * Ties a part payment, identified by its own ID and a serial number, to a deduction by ID and to a
 * quarter.
 */
namespace Jalsano.TDS.BusinessObjects
{
    public class PartPayment
    {
        int _PartPaymentID = 0;
        /// <summary>
        /// Links the part payment to a deduction only by ID; no Deduction object is held.
        /// </summary>
        int _DeductionID = 0;
        /// <summary>
        /// Held as an int, unlike the string Quarter in Form16AFH, so callers converting between
        /// the two must translate the value.
        /// </summary>
        int _Quarter = 0;
        int _SerialNo = 0;
        
        public int PartPaymentID
        {
            get { return _PartPaymentID; }
            set { _PartPaymentID = value; }
        }
        public int DeductionID
        {
            get { return _DeductionID; }
            set { _DeductionID = value; }
        }
        public int Quarter
        {
            get { return _Quarter; }
            set { _Quarter = value; }
        }
        public int SerialNo
        {
            get { return _SerialNo; }
            set { _SerialNo = value; }
        }
    }
}
