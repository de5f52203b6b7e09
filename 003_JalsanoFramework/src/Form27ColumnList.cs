/*
 * Fixes the column layout of two tables: one row per deduction, carrying the deductee, the
 * address, the amounts, the tax split and the remittance details, and one row per challan payment.
 * Each table has an enum whose implicit values 0, 1, 2 and so on are column positions, and a
 * static array of header texts in the same order, so (int)Column.Section indexes ColumnNames. The
 * static constructor fills both arrays. The HumanReadable text on each enum member is kept apart
 * from those arrays.
 */
using System;
using Jalsano.Framework.Utils;

namespace Jalsano.Framework
{
    public class Form27ColumnList
    {
        /// <summary>
        /// Header texts of the deduction table, 36 entries, one for each Column member in order.
        /// For example, Column.Section is 16 and ColumnNames[16] is "Section". Any change to the
        /// enum's order needs the same change here.
        /// </summary>
        public static string[] ColumnNames;
        /// <summary>
        /// Header texts of the challan table: 18 entries, one for each ChallanColumn member, with
        /// no hidden members after them.
        /// </summary>
        public static string[] ChallanColumnNames;

        /// <summary>
        /// Positions match Form26ColumnList.Column up to NonDeductionReason (28), then diverge.
        /// CertificateNo is 29 here and 30 there, and ChallanSerialNo is 35 here and 31 there, so
        /// values of one enum cannot index the other's arrays.
        /// </summary>
        public enum Column
        {
            [HumanReadable("Deduction Serial No.")]
            DeductionSerialNo,
            [HumanReadable("Deductee  Serial No.")]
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
            [HumanReadable("Pincode")]
            PinCode,
            /// <summary>
            /// Named PhoneNumber here but Phone in Form26ColumnList.Column; both sit at position
            /// 14.
            /// </summary>
            [HumanReadable("Phone")]
            PhoneNumber,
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
            [HumanReadable("Certificate No.")]
            CertificateNo,
            /// <summary>
            /// Positions 30 to 34, GrossingUpIndicator to CountryRemittedto, hold remittance
            /// columns that the other layouts shown here lack.
            /// </summary>
            [HumanReadable("Grossing up Indicator")]
            GrossingUpIndicator,
            [HumanReadable("TDS Rate as per")]
            TDSRateasper,
            [HumanReadable("15CA Ack.No.")]
            AckNo,
            [HumanReadable("Nature of Remittance")]
            NatureofRemittance,
            [HumanReadable("Country Remitted to")]
            CountryRemittedto,
            [HumanReadable("Challan SerialNo")]
            ChallanSerialNo
        }

        /// <summary>
        /// Challan positions 0 to 17 have the same order and texts as
        /// Form26ColumnList.ChallanColumn, which adds two hidden members after them.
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
            EducationCess ,
            [HumanReadable("Interest")]
            Interest ,
            [HumanReadable("Penalty")]
            Penalty,
            [HumanReadable("Other Amount")]
            OtherAmount ,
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
            /// The trailing space is also in ChallanColumnNames, so exact string matches must
            /// include it.
            /// </summary>
            [HumanReadable("Cheque / DD Date ")]
            ChequeDDDate,
            [HumanReadable("Cheque / DD Drawn Bank branch Name")]
            ChequeDDDrawnBankbranchName };

        /// <summary>
        /// Runs once, before the first read of either static array. Referring only to the nested
        /// enums does not trigger it. The fields have no initializers, so they stay null until this
        /// runs.
        /// </summary>
        static Form27ColumnList()
        {




            // Entries are in Column order, 36 in all, ending with "Challan SerialNo" at 35. Texts
            // are matched as written, so spacing and case are part of each header. Examples are
            // the two spaces in the second entry, and "Grossing Up" here against "Grossing up" on
            // the enum attribute.
            ColumnNames = new string[]{
                                       "Deduction Serial No."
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
                                       ,"Pincode"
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
                                       ,"Certificate No."
                                       ,"Grossing Up Indicator"
                                       ,"TDS Rate as per"
                                       ,"15CA Ack.No."
                                       ,"Nature of Remittance"
                                       ,"Country Remitted to"
                                       ,"Challan SerialNo"};

            // The same 18 texts in the same order as Form26ColumnList.ChallanColumnNames, indexed
            // by ChallanColumn from 0 to 17.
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
