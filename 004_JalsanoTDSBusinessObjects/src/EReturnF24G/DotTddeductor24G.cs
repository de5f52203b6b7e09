/*
 * Holds one deductor's name, TAN, five address lines, state, pin code, DDO registration number and
 * code, email and branch as settable properties. Nothing is validated; unset numeric ids stay 0.
 */
using System;

namespace Jalsano.TDS.BusinessObjects.EReturnF24G
{
    public class DotTddeductor24G
    {
        public String DeductorName { get; set; }
        public String TAN { get; set; }
        public String Address1 { get; set; }
        public String Address2 { get; set; }
        public String Address3 { get; set; }
        public String Address4 { get; set; }
        public String Address5 { get; set; }
        public Int32 StateId { get; set; }
        public String PinCode { get; set; }
        public String DDORegistrationNumber { get; set; }
        public String DDOCode { get; set; }
        public String EmailAddress  { get; set; }
        public Int32 BranchId { get; set; }
    }
}
