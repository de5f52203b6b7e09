/*
 * Holds a deductee count with total payment and total tax deducted, and joins them into an
 * asterisk-separated string.
 */
namespace Jalsano.TDS.BusinessObjects
{
    public class EReturnDeducteeCount
    {
        int _DeducteeCount = 0;
        double _TotalTaxDeducted = 0;
        double _TotalPaymentMade = 0;

        public int DeducteeCount
        {
            get { return _DeducteeCount; }
            set { _DeducteeCount = value; }
        }
        public double TotalTaxDeducted
        {
            get { return _TotalTaxDeducted; }
            set { _TotalTaxDeducted = value; }
        }
        public double TotalPaymentMade
        {
            get { return _TotalPaymentMade; }
            set { _TotalPaymentMade = value; }
        }
        public string FormattedString
        {
            get
            {
                // The order is count, payment, then tax, which differs from the order the
                // properties are declared in. The doubles use default formatting, so 3, 1500.5 and
                // 150 give "3*1500.5*150".
                return DeducteeCount + "*" + TotalPaymentMade + "*" + TotalTaxDeducted;
            }
        }
    }
}
