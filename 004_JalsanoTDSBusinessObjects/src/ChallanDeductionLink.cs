/*
 * Groups one Challan with the list of DeductionLink entries tied to it, plus a branch ID. The
 * class is marked Serializable, so its object graph can be handled by serializers that need that
 * attribute.
 */
using System;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessObjects
{
    [Serializable]
    public class ChallanDeductionLink
    {
        /// <summary>
        /// Starts as null rather than an empty list, so a caller must assign a list before adding
        /// links.
        /// </summary>
        List<DeductionLink> _DeductionLinks = null;
        Challan _Challan = null;
        int _BranchID = 0;

        public List<DeductionLink> DeductionLinks
        {
            get { return _DeductionLinks; }
            set { _DeductionLinks = value; }
        }

        public Challan Challan
        {
            get { return _Challan; }
            set { _Challan = value; }
        }

        public int BranchID
        {
            get { return _BranchID; }
            set { _BranchID = value; }
        }

    }
}
