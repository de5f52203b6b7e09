/*
 * Holds the headings of two Form 27E tables: collectee rows and challan rows. Each table is
 * declared twice, once as a string array and once as an enum whose members carry their headings
 * through HumanReadable attributes. Enum ordinals start at 0 and follow declaration order, so
 * casting a member to int gives its index in the matching array. For example, (int)Column.PAN is 4
 * and ColumnNames[4] is "PAN". Both tables carry a challan serial number column.
 */
using System;
using Jalsano.Framework.Utils;

namespace Jalsano.Framework
{
    public class Form27EColumnList
    {
        /// <summary>
        /// 31 collectee headings, indexed 0 to 30 by Column. The last one repeats the challan
        /// serial number that heads ChallanColumnNames.
        /// </summary>
        public static string[] ColumnNames = {
                                   "Collection Serial No.",
                                    "Collectee Serial No.",  
                                    "Title",
                                    "Name",
                                    "PAN",
                                    "Code",
                                    "Flat/Door/Block No.",
                                    "Name of Building",
                                    "Street/Road Name",
                                    "Area",
                                    "City",
                                    "State",
                                    "Pincode",
                                    "Phone",
                                    "Email",
                                    "Section",
                                    "Value of Purchase",
                                    "Amount of Payment",
                                    "Received/Debited Date",
                                    "Income Tax Rate",
                                    "Income Tax Amount",
                                    "Surcharge Rate",
                                    "Surcharge Amount",
                                    "Cess Rate",
                                    "Cess Amount",
                                    "Tax Collected Date",
                                    "Tax Collection Certi. Date",
                                    "Book Entry",
                                    "Remarks for Collection",
                                    "Certificate No.",
                                    "Challan SerialNo"
                                            };
        /// <summary>
        /// 18 challan headings, indexed 0 to 17 by ChallanColumn. For example,
        /// (int)ChallanColumn.PaymentMode is 14, which picks "Payment Mode".
        /// </summary>
        public static string[] ChallanColumnNames = {"Challan Serial No.",
"Section",
"Income Tax",
"Fee u/s 234E",
"Surcharge",
"Education Cess",
"Interest",
"Penalty",
"Other Amount",
"Amount of Tax Paid",
"Type of Payment",
"Bank Challan No./Transfer voucher No.",
"Date of Bank Challan/Transfer Voucher",
"Bank Branch Code",
"Payment Mode",
"Cheque / DD No.",
"Cheque / DD Date ",
"Cheque / DD Drawn Bank branch Name"};

        #region Enums

        /// <summary>
        /// Declaration order must match ChallanColumnNames. A member added without a heading at the
        /// same position would shift every later ordinal onto the wrong heading or past the array's
        /// last index, 17.
        /// </summary>
        public enum ChallanColumn
        {
            [HumanReadable("Challan Serial No.")]
            ChallanSerialNo,
            [HumanReadable("Section")]
            Section ,
            [HumanReadable("Income Tax")]
            IncomeTax ,
            /// <summary>
            /// Named Fee but labelled as the section 234E fee. It sits at ordinal 3, between
            /// IncomeTax at 2 and Surcharge at 4.
            /// </summary>
            [HumanReadable("Fee u/s 234E")]
            Fee ,
            [HumanReadable("Surcharge")]
            Surcharge ,
            [HumanReadable("Education Cess")]
            EducationCess ,
            [HumanReadable("Interest")]
            Interest ,
            [HumanReadable("Penalty")]
            Penalty ,
            [HumanReadable("Other Amount")]
            OtherAmount ,
            /// <summary>
            /// Ordinal 9 follows the five amount components from Interest through OtherAmount. The
            /// payment description fields start at ordinal 10.
            /// </summary>
            [HumanReadable("Amount of Tax Paid")]
            AmountofTaxPaid ,
            [HumanReadable("Type of Payment")]
            TypeofPayment ,
            [HumanReadable("Bank Challan No./Transfer voucher No.")]
            BankChallanNoTransfervoucherNo ,
            [HumanReadable("Date of Bank Challan/Transfer Voucher")]
            DateofBankChallanTransferVoucher ,
            [HumanReadable("Bank Branch Code/ Form 24G Receipt No")]
            BankBranchCode ,
            [HumanReadable("Payment Mode")]
            PaymentMode ,
            [HumanReadable("Cheque / DD No.")]
            ChequeDDNo ,
            [HumanReadable("Cheque / DD Date ")]
            ChequeDDDate ,
            [HumanReadable("Cheque / DD Drawn Bank branch Name")]
            ChequeDDDrawnBankbranchName
        }


        /// <summary>
        /// Same ordering rule as ChallanColumn, here against ColumnNames: 31 members, from
        /// CollectionSerialNo at 0 through ChallanSerialNo at 30.
        /// </summary>
        public enum Column
        {
            [HumanReadable("Collection Serial No.")]
            CollectionSerialNo,
            [HumanReadable("Collectee  Serial No.")]
            CollecteeSerialNo,
            [HumanReadable("Title")]
            Title,
            [HumanReadable("Name")]
            Name,
            [HumanReadable("PAN")]
            PAN,
            /// <summary>
            /// Code sits at ordinal 5, between PAN at 4 and the address fields that start with
            /// FlatDoorBlockNo at 6.
            /// </summary>
            [HumanReadable("Code")]
            Code,
            [HumanReadable("Flat/Door/Block No.")]
            FlatDoorBlockNo,
            [HumanReadable("Name of Building")]
            NameOfBuilding,
            [HumanReadable("Street/Road Name")]
            StreetRoadNo,
            [HumanReadable("Area")]
            Area,
            [HumanReadable("City")]
            City,
            [HumanReadable("State")]
            State, 
            /// <summary>
            /// The address block runs from FlatDoorBlockNo at 6 through PinCode at 12. Phone and
            /// email follow at 13 and 14.
            /// </summary>
            [HumanReadable("Pincode")]
            PinCode,
            [HumanReadable("Phone")]
            PhoneNumber,
            [HumanReadable("Email")]
            Email,
            [HumanReadable("Section")]
            Section,
            /// <summary>
            /// The transaction values start here at 16 and 17. The date they were received or
            /// debited follows at 18.
            /// </summary>
            [HumanReadable("Value of Purchase")]
            ValueofPurchase,
            [HumanReadable("Amount of Payment")]
            AmountOfPayment,
            [HumanReadable("Received/Debited Date")]
            ReceivedDebitedDate,
            /// <summary>
            /// Each tax component is a rate followed by its amount: income tax at 19 and 20,
            /// surcharge at 21 and 22, cess at 23 and 24.
            /// </summary>
            [HumanReadable("Income Tax Rate")]
            IncomeTaxRate,
            [HumanReadable("Income Tax Amount")] 
            IncomeTaxAmount,
            [HumanReadable("Surcharge Rate")] 
            SurchargeRate,
            [HumanReadable("Surcharge Amount")] 
            SurchargeAmount,
            [HumanReadable("Cess Rate")]
            CessRate,
            [HumanReadable("Cess Amount")]
            CessAmount,
            /// <summary>
            /// The two dates follow the tax components at ordinals 25 and 26.
            /// </summary>
            [HumanReadable("Tax Collected Date")]
            TaxCollectedDate,
             [HumanReadable("Tax Collection Certi. Date")]
            TaxCollectionCertiDate,
             [HumanReadable("Book Entry")]
            BookEntry,
              [HumanReadable("Remarks for Collection")]
            RemarksforCollection,
              [HumanReadable("Certificate No.")]
              CertificateNo,
              /// <summary>
              /// Last member, ordinal 30, which is the highest valid index into ColumnNames.
              /// </summary>
              [HumanReadable("Challan SerialNo")]
              ChallanSerialNo
        }

        #endregion
    }
}
