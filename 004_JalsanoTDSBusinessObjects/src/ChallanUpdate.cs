/*
 * Pairs an eReturnChallan with a Challan so both can be passed as one object; each property stores
 * whatever is assigned, null included, with no checks and no link between the two.
 */
using Jalsano.TDS.BusinessObjects.EReturn;

namespace Jalsano.TDS.BusinessObjects
{
    public class ChallanUpdate
    {
        private eReturnChallan eReturnchallan;
        private Challan challan;

        public eReturnChallan eReturnChallan
        {
            get { return this.eReturnchallan; }
            set { this.eReturnchallan = value; }
        }

        public Challan Challan
        {
            get { return this.challan; }
            set { this.challan = value; }
        }
    }
}
