/*
 * Pairs a Deduction with a link ID and is Serializable. ChallanDeductionLink holds a list of these
 * objects, one per deduction attached to a challan.
 */
using System;

namespace Jalsano.TDS.BusinessObjects
{
    [Serializable]
    public class DeductionLink
    {
        int _DeductionLinkID = 0;
        /// <summary>
        /// Null until assigned, so readers must check it before use.
        /// </summary>
        Deduction _Deduction = null;

        public int DeductionLinkID
        {
            get { return _DeductionLinkID; }
            set { _DeductionLinkID = value; }
        }
        public Deduction Deduction
        {
            get { return _Deduction; }
            set { _Deduction = value; }
        }
    }
}
