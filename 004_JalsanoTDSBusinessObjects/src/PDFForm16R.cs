/*
 * Gathers an employee with deductions, challans, salary details, allowances, 80C details and
 * taxable perquisites into one object; each list stays null until assigned.
 */
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessObjects
{
    public class PDFForm16R
    {
        public Employee Employee { get; set; }
        public List<Deduction> Deductions { get; set; }
        public List<Challan> Challans { get; set; }
        public SalaryDetails SalaryDetail { get; set; }
        public List<Allowance> Allowances { get; set; }
        /// <summary>
        /// Shares the Allowance type with Allowances, so only which list holds an item tells them
        /// apart.
        /// </summary>
        public List<Allowance> AllowanceUS10 { get; set; }
        public List<CVIA80C> CVIA80CDetail { get; set; }
        public List<TaxablePerquisite> TaxablePerquisites { get; set; }
    }
}
