/*
 * Plain mutable holder pairing an exemption amount with remarks; setters store values unchecked,
 * so negative amounts and null remarks pass through.
 */
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class ExemptedAllowancesDetails
    {
        private double _exemptionAmount;
        private string _remarks;

        public double ExemptionAmount
        {
            get { return _exemptionAmount; }
            set { _exemptionAmount = value; }
        }

        public string Remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }
    }
}
