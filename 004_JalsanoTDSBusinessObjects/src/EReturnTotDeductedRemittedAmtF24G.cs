/*
 * Holds deducted and remitted totals as a count and an amount for each, with no arithmetic of its
 * own. Counts are int and amounts are double, so sums built from these amounts can carry binary
 * rounding error, unlike the decimal amounts in IndirectTaxPayment.
 */
namespace Jalsano.TDS.BusinessObjects
{
    public class EReturnTotDeductedRemittedAmtF24G
    {
        #region Private variables

        private int totaldeductedCount;
        private int totalRemittedCount;
        private double totaldeductedAmt;
        private double totalRemittedAmt;

        #endregion Private variables

        #region Public variables


        public int TotaldeductedCount
        {
            get { return totaldeductedCount; }
            set { totaldeductedCount = value; }
        }

        public int TotalRemittedCount
        {
            get { return totalRemittedCount; }
            set { totalRemittedCount = value; }
        }

        public double TotaldeductedAmt
        {
            get { return totaldeductedAmt; }
            set { totaldeductedAmt = value; }
        }

        public double TotalRemittedAmt
        {
            get { return totalRemittedAmt; }
            set { totalRemittedAmt = value; }
        }
        #endregion Public variables
    }
}
