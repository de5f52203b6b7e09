/*
 * Carries a count and two totals, and can render all three as one star-separated string.
 */
namespace Jalsano.TDS.BusinessObjects
{
    public class EReturnChallanCount
    {
        private int count;
        private double totalAmount;
        private double totalChallanAmount;
        public int Count
        {
            get { return this.count; }
            set { this.count = value; }
        }
        public double TotalAmount
        {
            get { return this.totalAmount; }
            set { this.totalAmount = value; }
        }
        public double TotalChallanAmount
        {
            get { return this.totalChallanAmount; }
            set { this.totalChallanAmount = value; }
        }
        /// <summary>
        /// Joins the three values with "*" using current-culture number formatting, e.g. 3, 1500.5
        /// and 1600 give "3*1500.5*1600".
        /// </summary>
        public string FormattedString
        {
            get { return Count.ToString() + "*" + TotalAmount.ToString() + "*" + TotalChallanAmount.ToString(); }
        }
    }
}
