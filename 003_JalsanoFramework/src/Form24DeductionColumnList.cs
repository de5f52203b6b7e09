// Simple enumeration of column names in Form24 Coloumn list  

namespace Jalsano.Framework
{
    /// <summary>
    /// Holds a column enumeration and a header string array for a deduction column list; both are
    /// static and are used without an instance.
    /// </summary>
    public class Form24DeductionColumnList
    {
        /// <summary>
        /// Values run 0 through 11 as column positions, each tagged with a HumanReadable label.
        /// </summary>
        public enum Column
        {
            [Jalsano.Framework.Utils.HumanReadable("Employee Reference Number")]
            EmployeeReferenceNumber = 0,
            [Jalsano.Framework.Utils.HumanReadable("Transaction Sequence Number")]
            TransactionSequenceNumber = 1,
            [Jalsano.Framework.Utils.HumanReadable("Amount of Payment")]
            AmountOfPayment = 2,
            [Jalsano.Framework.Utils.HumanReadable("Amount Paid/Credited Date")]
            AmountPaidCreditedDate = 3,
            /// <summary>
            /// Non Deduction Entry is position 4, between the paid or credited date and the income
            /// tax amount.
            /// </summary>
            [Jalsano.Framework.Utils.HumanReadable("Non Deduction Entry")]
            NonDeductionEntry = 4,
            [Jalsano.Framework.Utils.HumanReadable("Income Tax Amount")]
            IncomeTaxAmount = 5,
            [Jalsano.Framework.Utils.HumanReadable("Surcharge Rate")]
            SurchargeRate = 6,
            [Jalsano.Framework.Utils.HumanReadable("Surcharge Amount")]
            SurchargeAmount = 7,
            [Jalsano.Framework.Utils.HumanReadable("Cess Rate")]
            CessRate = 8,
            [Jalsano.Framework.Utils.HumanReadable("Cess Amount")]
            CessAmount = 9,
            [Jalsano.Framework.Utils.HumanReadable("Tax Deducted Date")]
            TaxDeductedDate = 10,
            [Jalsano.Framework.Utils.HumanReadable("Non Deduction Reason")]
            NonDeductionReason = 11,
        }
        /// <summary>
        /// Holds eleven header strings, grouped by the comments into positions 0 to 3 and 4 to 10.
        /// The field is public, static and not readonly, so callers can reassign it or its entries.
        /// Nothing ties it to the enum or its attribute text, so a change to one must be made to
        /// the other by hand.
        /// </summary>
        public static string[] ColumnNames = new string[]
        {
            //0 - 3
            "Employee Reference Number",
            "Transaction Sequence Number",
            "Amount of Payment",
            "Amount Paid/Credited Date",

            //4 - 10
            "Income Tax Amount",
            "Surcharge Rate",
            "Surcharge Amount",
            "Cess Rate",
            "Cess Amount",
            "Tax Deducted Date",
            "Non Deduction Reason"
        };
    }
}
