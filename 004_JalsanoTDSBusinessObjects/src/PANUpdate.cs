/*
 * Has the same two members as DeductionUpdate, an eReturnDeductee and a Deduction, under a
 * separate type; both accept null.
 */
using Jalsano.TDS.BusinessObjects.EReturn;

namespace Jalsano.TDS.BusinessObjects
{
    public class PANUpdate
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
