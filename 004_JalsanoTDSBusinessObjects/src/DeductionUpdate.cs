/*
 * Pairs an eReturnDeductee with a Deduction so both can be passed as one object; each property
 * stores whatever is assigned, null included.
 */
using Jalsano.TDS.BusinessObjects.EReturn;

namespace Jalsano.TDS.BusinessObjects
{
    public class DeductionUpdate
    {
        private eReturnDeductee eReturndeductee;
        private Deduction deduction;

        public eReturnDeductee eReturnDeductee
        {
            get { return this.eReturndeductee; }
            set { this.eReturndeductee = value; }
        }

        public Deduction Deduction
        {
            get { return this.deduction; }
            set { this.deduction = value; }
        }
    }
}
