/*
 * Fixes the column layout of two tables: one row per deduction, with the deductee, the address,
 * the amounts and the tax split, and one row per challan payment. Each table has an enum whose
 * implicit values 0, 1, 2 and so on are column positions, and a static array of header texts in
 * the same order, so (int)Column.PAN indexes ColumnNames. The static constructor fills both
 * arrays. The HumanReadable text on each enum member is kept apart from those arrays.
 */
using System;
using Jalsano.Framework.Utils;

namespace Jalsano.Framework
{
    public class Form26ColumnList
    {
        /// <summary>
        /// Header texts of the deduction table, 35 entries, one for each Column member in
        /// declaration order. For example, Column.PAN has value 5 and ColumnNames[5] is "PAN".
        /// Adding, removing or moving a Column member needs the same change here, or every later
        /// index points at the wrong header.
        /// </summary>
        public static string[] ColumnNames;
        /// <summary>
        /// Header texts of the challan table: 18 entries, one for each attributed ChallanColumn
        /// member in order.
        /// </summary>
        public static string[] ChallanColumnNames;

        /// <summary>
        /// Values are implicit, numbered from 0 in declaration order, so a member's place in this
        /// list is its index into ColumnNames. Some HumanReadable texts are not identical to the
        /// array texts: "Acc No." against "AccNo", and "Customer ID (Reference No)" against
        /// "CustomerID". A lookup by one text will not find the other.
        /// </summary>
        public enum Column
        {
            [HumanReadable("Deduction Serial No.")]
            DeductionSerialNo,
            [HumanReadable("Deductee Serial No.")]
            DeducteeSerialNo,
            [HumanReadable("ReferenceNo")]
            ReferenceNo,
            [HumanReadable("Title")]
            Title,
            [HumanReadable("Name")]
            Name,
            [HumanReadable("PAN")]
            PAN,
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
            [HumanReadable("PinCode")]
            PinCode,
            [HumanReadable("Phone")]
            Phone,
            [HumanReadable("Email")]
            Email,
            [HumanReadable("Section")]
            Section,
            [HumanReadable("Amount of Cash Withdrawal in excess of Rs. 1 Crore")]
            AmtCashDrawn,
            [HumanReadable("Amount of Payment")]
            AmountOfPayment,
            [HumanReadable("Amount Paid/Credited Date")]
            AmountPaidCreditedDate,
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
            [HumanReadable("Tax Deducted Date")]
            TaxDeductedDate,
            [HumanReadable("Book Entry")]
            BookEntry,
            [HumanReadable("Non Deduction Reason")]
            NonDeductionReason,
            /// <summary>
            /// IsTransporter, AccNo, CustomerID and UniqueReferenceNo exist only in this enum. From
            /// value 29 on, positions differ from Form27ColumnList.Column, where 29 is
            /// CertificateNo.
            /// </summary>
            [HumanReadable("Is Transporter")]
            IsTransporter,
            [HumanReadable("Certificate No")]
            CertificateNo,
            [HumanReadable("Challan SerialNo")]
            ChallanSerialNo,
            [HumanReadable("Acc No.")]
            AccNo,
            [HumanReadable("Customer ID (Reference No)")]
            CustomerID,
            [HumanReadable("Unique Reference No")]
            UniqueReferenceNo
        }

        /// <summary>
        /// Implicit values from 0, indexing ChallanColumnNames. The first 18 members follow the
        /// array's order.
        /// </summary>
        public enum ChallanColumn
        {
            [HumanReadable("Challan Serial No.")]
            ChallanSerialNo,
            [HumanReadable("Section")]
            Section,
            [HumanReadable("Income Tax")]
            IncomeTax,
            [HumanReadable("Fee u/s 234E")]
            Fee,
            [HumanReadable("Surcharge")]
            Surcharge,
            [HumanReadable("Education Cess")]
            EducationCess,
            [HumanReadable("Interest")]
            Interest,
            [HumanReadable("Penalty")]
            Penalty,
            [HumanReadable("Other Amount")]
            OtherAmount,
            [HumanReadable("Amount of Tax Paid")]
            AmountofTaxPaid,
            [HumanReadable("Type of Payment")]
            TypeofPayment,
            [HumanReadable("Bank Challan No./Transfer voucher No.")]
            BankChallanNoTransfervoucherNo,
            [HumanReadable("Date of Bank Challan/Transfer Voucher")]
            DateofBankChallanTransferVoucher,
            [HumanReadable("Bank Branch Code")]
            BankBranchCode,
            [HumanReadable("Payment Mode")]
            PaymentMode,
            [HumanReadable("Cheque / DD No.")]
            ChequeDDNo,
            /// <summary>
            /// The trailing space in this text is also in ChallanColumnNames, so an exact string
            /// match against either must include it.
            /// </summary>
            [HumanReadable("Cheque / DD Date ")]
            ChequeDDDate,
            [HumanReadable("Cheque / DD Drawn Bank branch Name")]
            ChequeDDDrawnBankbranchName,
            /// <summary>
            /// HiddenSection (18) and HiddenPaymentMode (19) carry no HumanReadable text and lie
            /// past the end of the 18-entry ChallanColumnNames, so they cannot index it. Declaring
            /// them last keeps the visible members at 0 to 17.
            /// </summary>
            HiddenSection,
            HiddenPaymentMode
        }


        /// <summary>
        /// The runtime runs this once, before the first access to ColumnNames or
        /// ChallanColumnNames, so those fields are filled when first read. Using only the nested
        /// enums does not run it.
        /// </summary>
        static Form26ColumnList()
        {
            // Entries are in Column order, 35 in all, ending with UniqueReferenceNo at index 34.
            // Texts are matched as written, so the two spaces in the second entry are part of that
            // header.
            ColumnNames = new string[]{"Deduction Serial No."
                                       ,
                                       "Deductee  Serial No."
                                       ,
                                       "ReferenceNo"
                                       ,
                                       "Title",
                                       "Name"
                                       ,
                                       "PAN"
                                       ,
                                       "Code"
                                       , 
                                       "Flat/Door/Block No."
                                       ,
                                       "Name of Building"
                                       ,
                                       "Street/Road Name"
                                       ,"Area"
                                       ,
                                       "City"
                                       ,
                                       "State"
                                       ,"PinCode"
                                       ,"Phone"
                                       ,"Email"
                                       ,
                                       "Section"
                                       ,"Amount of Cash Withdrawal in excess of Rs. 1 Crore"
                                       ,"Amount of Payment"
                                       ,"Amount Paid/Credited Date"
                                       ,"Income Tax Rate"
                                       ,"Income Tax Amount"
                                       ,"Surcharge Rate"
                                       ,"Surcharge Amount"
                                       ,"Cess Rate"
                                       ,"Cess Amount"
                                       ,"Tax Deducted Date"
                                       ,"Book Entry"
                                       ,"Non Deduction Reason"
                                       ,"Is Transporter"
                                       ,"Certificate No."
                                       ,"Challan SerialNo"
                                       ,"AccNo"
                                       ,"CustomerID"
                                       ,"UniqueReferenceNo"
                                        
                                        };


            // Entries follow ChallanColumn order, from ChallanSerialNo at 0 to
            // ChequeDDDrawnBankbranchName at 17.
            ChallanColumnNames = new string[]{
                                "Challan Serial No."
                                ,"Section"
                                ,"Income Tax"
                                ,"Fee u/s 234E"
                                ,"Surcharge"
                                ,"Education Cess"
                                ,"Interest"
                                ,"Penalty"
                                ,"Other Amount"
                                ,"Amount of Tax Paid"
                                ,"Type of Payment"
                                ,"Bank Challan No./Transfer voucher No."
                                ,"Date of Bank Challan/Transfer Voucher"
                                ,"Bank Branch Code"
                                ,"Payment Mode"
                                ,"Cheque / DD No."
                                ,"Cheque / DD Date "
                                ,"Cheque / DD Drawn Bank branch Name"};

       
        }
    }
}
