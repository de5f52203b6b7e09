/*
 * Defines the column layouts of two tables, challan records and per-pensioner deduction records,
 * as enums whose members carry display labels through HumanReadableAttribute. String arrays hold
 * the same labels in the same order. As a result, an enum member cast to int indexes its own
 * label: (int)Column.PAN is 5, and ColumnNames[5] is "PAN". Nothing here ties the two copies
 * together, so adding, removing or reordering a member needs the same edit in both the attribute
 * and the array.
 */
using System;
using System.Linq;
using Jalsano.Framework.Utils;

namespace Jalsano.Framework
{
    public class Form24ColumnListPensioner
    {
        /// <summary>
        /// Challan columns: 18 members whose labels match ChallanColumnNames position by position.
        /// EnumToHumanReadable.ValueFor maps a label back to its member by exact text.
        /// </summary>
        public enum ChallanColumn
        {
            [HumanReadable("Challan Serial No.")]
            ChallanSerialNo,
            [HumanReadable("Section")]
            Section,
            [HumanReadable("Income Tax")]
            IncomeTax,
            /// <summary>
            /// The member is named Fee but its label is "Fee u/s 234E", so label lookups must use
            /// the full text.
            /// </summary>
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
            /// This label ends with a space, and ChallanColumnNames repeats it. A trimmed header
            /// would not match it in an exact-text lookup such as ValueFor.
            /// </summary>
            [HumanReadable("Cheque / DD Date " )]
            ChequeDDDate,
            [HumanReadable("Cheque / DD Drawn Bank branch Name")]
            ChequeDDDrawnBankbranchName
           
        };
        /// <summary>
        /// Deduction columns: 30 members, in the same order as ColumnNames.
        /// </summary>
        public enum Column
        {
            [HumanReadable("Deduction Serial No.")]
            DeductionSerialNo,
            [HumanReadable("Employee No.")]
            EmployeeNo,
            [HumanReadable("PPO Number")]
            PPONumber,
            [HumanReadable("Account Number")]
            AccountNumber,
            [HumanReadable("Name")]
            Name,
            [HumanReadable("PAN")]
            PAN,
            [HumanReadable("Designation of Pensioner")]
            Designation,
            [HumanReadable("Gender")] 
            Gender,
            [HumanReadable("Senior Citizen / Very Senior Citizen")]
            SeniorCitizen,
            [HumanReadable("Employment From Date")]
            EmploymentFromDate,
            [HumanReadable("Employment To Date")]
            EmploymentToDate,
            [HumanReadable("Flat/Door/Block No.")]
            FlatDoorBlockNo,
            [HumanReadable("Name of Building")]
            NameOfBuilding,
            /// <summary>
            /// The member is named StreetRoadNo but its label is "Street/Road Name"; code that
            /// matches on labels sees only the label.
            /// </summary>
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
            [HumanReadable("Phone")]
            PhoneNumber,
            [HumanReadable("Email")]
            Email,
            /// <summary>
            /// The label "Section" also appears in ChallanColumn. The two enums are separate types,
            /// so lookups stay distinct as long as the right enum type is passed.
            /// </summary>
            [HumanReadable("Section")]
            Section,
            [HumanReadable("Amount of Payment")]
            AmountOfPayment,
            [HumanReadable("Amount Paid/Credited Date")]
            AmountPaidCreditedDate,
            [HumanReadable("Income Tax Amount")]
            IncomeTaxAmount,
            [HumanReadable("Cess Rate")]
            CessRate,
            [HumanReadable("Cess Amount")]
            CessAmount,
            [HumanReadable("Tax Deducted Date")]
            TaxDeductedDate,
            [HumanReadable("Non Deduction Reason")]
            NonDeductionReason,
            [HumanReadable("Certificate No.")]
            CertificateNo,
            /// <summary>
            /// This label has no trailing period, unlike ChallanColumn.ChallanSerialNo ("Challan
            /// Serial No."), so the two tables' serial-number headers differ in text.
            /// </summary>
            [HumanReadable("Challan Serial No")]
            ChallanSerialNo,
        };
        #region Column Names
        /// <summary>
        /// Copies the tokens from enum Form24ColumnListPensioner.Column
        /// </summary>
        public static string[] ColumnNames = new string[]{
            "Deduction Serial No.",
            "Employee No.",
            "PPO Number",
            "Account Number",
            "Name",
            "PAN",
            "Designation of Pensioner",
            "Gender",
            "Senior Citizen / Very Senior Citizen",
            "Employment From Date",
            "Employment To Date",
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
            "Amount of Payment",
            "Amount Paid/Credited Date",
            "Income Tax Amount",
            "Cess Rate",
            "Cess Amount",
            "Tax Deducted Date",
            "Non Deduction Reason",
            "Certificate No.",
            "Challan Serial No"

        };
      
       


       /// <summary>
       /// Indexed by (int)ChallanColumn. For example, (int)ChallanColumn.Fee is 3, and
       /// ChallanColumnNames[3] is "Fee u/s 234E".
       /// </summary>
       public static string[] ChallanColumnNames = new string[] {
            "Challan Serial No.",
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
            "Cheque / DD Drawn Bank branch Name"
       };

        #endregion
    }
}
