/*
 * Groups a deductor, acknowledgement and deduction lists, and a CITTDSAddress into one object; the
 * lists stay null until a caller assigns them.
 */
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessObjects
{
    public class PDFForm16A
    {
        public PDFDeductor PDFDeductor { get; set; }
        public List<Acknowledgement> PDFAcknowledgement { get; set; }
        public List<PDFDeduction> PDFDeductions { get; set; }
        public CITTDSAddress CITTDSAddress { get; set; }  
    }
}
