/*
 * Holds a customer payment type: its numeric ID, a category name and a challan-type marker.
 */
namespace Jalsano.TDS.BusinessObjects
{
    public class CustomerPaymentType
    {
        private int customerpaymentid;
        private string paymentcategory;
        private int ischallantype;

        public int CustomerPaymentID
        {
            get { return this.customerpaymentid; }
            set { this.customerpaymentid = value; }
        }

        public string PaymentCategory
        {
            get { return this.paymentcategory; }
            set { this.paymentcategory = value; }
        }

        /// <summary>
        /// IsChallanType is an int rather than a bool, and the setter stores any value without a
        /// range check.
        /// </summary>
        public int IsChallanType
        {
            get { return this.ischallantype; }
            set { this.ischallantype = value; }
        }

    }
}
