/*
 * Lays out a flat 24-column table in which each row holds the section, the deductee's name, PAN
 * and code, a four-line address, the amounts and the tax split. ColumnNames gives the header texts
 * and Column gives their positions, so Column value i names ColumnNames[i]. Each HumanReadable
 * text equals the array entry at the same position.
 */
using Jalsano.Framework.Utils;

namespace Jalsano.Framework
{
    /// <summary>
    /// Column layout for the LORVIBEX import format. Each row carries the deductee, the amounts and the
    /// deposit details together as BSR Code, Challan No and Challan Date, with no link to a
    /// separate challan row.
    /// </summary>
    public class LORVIBEXColumnList
    {
        /// <summary>
        /// Set by a field initializer rather than a static constructor, so it is filled before any
        /// use of the class's statics. It has 24 entries, from "Section" at 0 to "Challan Date" at
        /// 23.
        /// </summary>
        public static string[] ColumnNames = new[]{
                                  "Section",
                                  "Customer Name",
                                  "PAN",
                                  "Deductee Code",
                                  "Address1",
                                  "Address2",
                                  "Address3",
                                  "Address4",
                                  "City",
                                  "State Code",
                                  "Pin Code",
                                  "Amount of Payment",
                                  "Amount Paid/Credited Date",
                                  "Non-Deduction Entry",
                                  "IT Rate",
                                  "IT Amount",
                                  "Surcharge Rate",
                                  "Surcharge Amount",
                                  "Cess Rate",
                                  "Cess Amount",
                                  "Tax Deducted Date",
                                  "BSR Code",
                                  "Challan No",
                                  "Challan Date" };

        /// <summary>
        /// Implicit values run 0 to 23 and are also written as trailing comments. Inserting a
        /// member shifts every later value, so those comments and ColumnNames must change with it.
        /// Section comes first here, at 0, unlike Form26ColumnList and Form27ColumnList, where it
        /// is 16.
        /// </summary>
        public enum Column
        {
            [HumanReadable("Section")]
            Section,                    //0
            [HumanReadable("Customer Name")]
            Name,                       //1
            [HumanReadable("PAN")]
            PAN,                        //2
            [HumanReadable("Deductee Code")]
            DeducteeCode,               //3
            /// <summary>
            /// Address1 to Address4 take positions 4 to 7 as free lines, while the Form26 and
            /// Form27 layouts split the address into named parts.
            /// </summary>
            [HumanReadable("Address1")]
            Address1,                   //4
            [HumanReadable("Address2")]
            Address2,                   //5
            [HumanReadable("Address3")]
            Address3,                   //6
            [HumanReadable("Address4")]
            Address4,                   //7
            [HumanReadable("City")]
            City,                       //8
            /// <summary>
            /// Holds a state code header at position 9, where the other layouts have a State column
            /// at 12.
            /// </summary>
            [HumanReadable("State Code")]
            StateCode,                  //9
            [HumanReadable("Pin Code")]
            PinCode,                    //10
            [HumanReadable("Amount of Payment")]
            AmountOfPayment,            //11
            [HumanReadable("Amount Paid/Credited Date")]
            AmountPaidCreditedDate,     //12
            [HumanReadable("Non-Deduction Entry")]
            NonDeductionEntry,          //13
            [HumanReadable("IT Rate")]
            ITRate,                     //14
            [HumanReadable("IT Amount")]
            ITAmount,                   //15
            [HumanReadable("Surcharge Rate")]
            SurchargeRate,              //16
            [HumanReadable("Surcharge Amount")]
            SurchargeAmount,            //17
            [HumanReadable("Cess Rate")]
            CessRate,                   //18
            [HumanReadable("Cess Amount")]
            CessAmount,                 //19
            [HumanReadable("Tax Deducted Date")]
            TaxDeductedDate,            //20
            [HumanReadable("BSR Code")]
            BSRCode,                    //21
            [HumanReadable("Challan No")]
            ChallanNo,                  //22
            [HumanReadable("Challan Date")]
            ChallanDate                 //23
        }
    }
}
