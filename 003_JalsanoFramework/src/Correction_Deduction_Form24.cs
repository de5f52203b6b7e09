// Simple enumeration of column names in Form24 Form List (Correction + Deduction)

namespace Jalsano.Framework
{
    /// <summary>
    /// Groups a column enumeration with a parallel array of header strings for a
    /// correction-and-deduction grid. Both members are static, so callers use them without creating
    /// an instance.
    /// </summary>
    public class Correction_Deduction_Form24
    {
        /// <summary>
        /// Each value is a zero-based column position, running 0 through 19 with no gaps. Each
        /// carries a HumanReadable attribute whose text matches the ColumnNames entry at the same
        /// index, so casting a value to int gives the index of its header.
        /// </summary>
        public enum Column
        {
            [Jalsano.Framework.Utils.HumanReadable("Correction")]
            Correction = 0,
            [Jalsano.Framework.Utils.HumanReadable("Sl.No.")]
            SlNo = 1,

            [Jalsano.Framework.Utils.HumanReadable("Name (ID)")]
            Name_ID = 2,
            [Jalsano.Framework.Utils.HumanReadable("PAN")]
            PAN = 3,
            [Jalsano.Framework.Utils.HumanReadable("Section")]
            Section = 4,
            [Jalsano.Framework.Utils.HumanReadable("Amount of Payment")]
            Amount_of_Payment = 5,
            [Jalsano.Framework.Utils.HumanReadable("Paid/Credited Date")]
            Paid_Credited_Date = 6,
            [Jalsano.Framework.Utils.HumanReadable("Tax Rate")]
            Tax_Rate = 7,
            [Jalsano.Framework.Utils.HumanReadable("Tax Deducted")]
            Tax_Deducted = 8,
            [Jalsano.Framework.Utils.HumanReadable("Tax Deducted Date")]
            Tax_Deducted_Date = 9,
            [Jalsano.Framework.Utils.HumanReadable("Income Tax Rate")]
            Income_Tax_Rate = 10,
            [Jalsano.Framework.Utils.HumanReadable("Income Tax")]
            Income_Tax = 11,
            [Jalsano.Framework.Utils.HumanReadable("Surcharge Rate")]
            Surcharge_Rate = 12,
            [Jalsano.Framework.Utils.HumanReadable("Surcharge")]
            Surcharge = 13,
            [Jalsano.Framework.Utils.HumanReadable("Cess Rate")]
            Cess_Rate = 14,
            [Jalsano.Framework.Utils.HumanReadable("Cess")]
            Cess = 15,
            [Jalsano.Framework.Utils.HumanReadable("Remarks for Deduction")]
            Remarks_for_Deduction = 16,
            [Jalsano.Framework.Utils.HumanReadable("Book Entry")]
            Book_Entry = 17,
            [Jalsano.Framework.Utils.HumanReadable("U/S 197 cert. No. OR 15G/15H UIN")]
            Certficate_No = 18,
            [Jalsano.Framework.Utils.HumanReadable("Challan No.")]
            Challan_No = 19,
        }

        /// <summary>
        /// Holds twenty headers in enum order; for example, ColumnNames[(int)Column.Tax_Deducted]
        /// is index 8, "Tax Deducted". The field is public, static and not readonly, so any caller
        /// can replace the array or change an entry, and the enum's attribute text would then no
        /// longer agree with it. Nothing links the two, so adding a column means editing the enum
        /// and this array at the same position.
        /// </summary>
        public static string[] ColumnNames = new string[]
        {
            "Correction",
            "Sl.No.",
            "Name (ID)",
            "PAN",
            "Section",
            "Amount of Payment",
            "Paid/Credited Date",
            "Tax Rate",
            "Tax Deducted",
            "Tax Deducted Date",
            "Income Tax Rate",
            "Income Tax",
            "Surcharge Rate",
            "Surcharge",
            "Cess Rate",
            "Cess",
            "Remarks for Deduction",
            "Book Entry",
            "U/S 197 cert. No. OR 15G/15H UIN",
            "Challan No."
        };


    }
}
