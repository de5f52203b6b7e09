using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Define  the Form16AL1  Class that represent Form16A Detail Class.
    /// </summary>
    public class Form16AL1
    {
        /// <summary>
        /// One payment line of a withholding certificate. Nothing checks that serial numbers are
        /// unique or in order.
        /// </summary>
        private int _itemSerialNo;
        private int _certificateCount;
        /// <summary>
        /// Stored as double, so amounts may show binary rounding when summed.
        /// </summary>
        private double _amountOfPayment;
        private string _section;
        /// <summary>
        /// Kept as text; the date format comes from whoever fills the object and is not checked
        /// here.
        /// </summary>
        private string _paidOrCreditedDate;
        /// <summary>
        /// Free text here, while the declaration classes hold their status as an int; values cannot
        /// be compared across the two directly.
        /// </summary>
        private string _status;

        /// <summary>
        /// Declare to record the ItemSerialNo attached to Form16A
        /// </summary>
        public int ItemSerialNo
        {
            get { return _itemSerialNo; }
            set { _itemSerialNo = value; }
        }
        /// <summary>
        /// Declare to record the CertificateCount attached to Form16A
        /// </summary>
        public int CertificateCount
        {
            get { return _certificateCount; }
            set { _certificateCount = value; }
        }

        /// <summary>
        /// Declare to record the AmountOfPayment attached to Form16A
        /// </summary>
        public double AmountOfPayment
        {
            get { return _amountOfPayment; }
            set { _amountOfPayment = value; }
        }

        /// <summary>
        /// Declare to record the Section attached to Form16A
        /// </summary>
        public string Section
        {
            get { return _section; }
            set { _section = value; }
        }

        /// <summary>
        /// Declare to record the PaidOrCreditedDate attached to Form16A
        /// </summary>
        public string PaidOrCreditedDate
        {
            get { return _paidOrCreditedDate; }
            set { _paidOrCreditedDate = value; }
        }
        /// <summary>
        /// Declare to record the Status attached to Form16A
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
