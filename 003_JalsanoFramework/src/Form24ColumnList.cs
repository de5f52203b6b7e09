/*
 * Holds two column layouts for deduction data. The Column enum describes deductee rows and the
 * ChallanColumn enum describes challan rows, and each is paired with a static string array of
 * header texts in the same order. Members take implicit values from zero. So (int)Column.PAN is 5
 * and indexes "PAN" in ColumnNames, and (int)ChallanColumn.Fee is 3 and indexes "Fee u/s 234E" in
 * ChallanColumnNames. The HumanReadable attribute on each member repeats the same text for code
 * that reads it by reflection. Changing a column therefore means changing the attribute and the
 * array together.
 */
using System;
using Jalsano.Framework.Utils;

namespace Jalsano.Framework
{
    /// <summary>
    /// Has no instance members. Both arrays are public static fields that are not readonly, so an
    /// edit made by one caller is shared with all others.
    /// </summary>
    public class Form24ColumnList
    {
        /// <summary>
        /// The deductee row layout has 30 members, numbered from 0 (DeductionSerialNo) to 29
        /// (ChallanSerialNo). ColumnNames has 30 entries in the same order.
        /// </summary>
        public enum Column
        {
            [HumanReadable("Deduction Serial No.")]
            DeductionSerialNo,
            [HumanReadable("Employee Serial No.")]
            EmployeeSerialNo,
            [HumanReadable("ReferenceNo")]
            ReferenceNo,
            [HumanReadable("Title")]
            Title,
            [HumanReadable("Name")]
            Name,
            [HumanReadable("PAN")]
            PAN,
            [HumanReadable("Designation of Employee")]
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
            /// This enum and ChallanColumn both declare a member named ChallanSerialNo, valued 29
            /// here and 0 there. They are separate types, so code must qualify which one it means,
            /// and one cannot stand for the other without a cast.
            /// </summary>
            [HumanReadable("Challan Serial No")]
            ChallanSerialNo
        };

        public static string[] ColumnNames =  { "Deduction Serial No.", "Employee Serial No.", "ReferenceNo", "Title",
	                                               "Name", "PAN", 
	                                               "Designation of Employee", "Gender", 
	                                               "Senior Citizen / Very Senior Citizen", "Employment From Date", 
	                                               "Employment To Date", "Flat/Door/Block No.", "Name of Building", 
	                                               "Street/Road Name", "Area", "City", "State", "Pincode", "Phone", "Email","Section",
	                                               "Amount of Payment", "Amount Paid/Credited Date", "Income Tax Amount",
	                                               "Cess Rate", "Cess Amount", "Tax Deducted Date", "Non Deduction Reason", 
                                                    "Certificate No.", "Challan Serial No"};

         /// <summary>
         /// The challan row layout has 18 members, numbered from 0 (ChallanSerialNo) to 17
         /// (ChequeDDDrawnBankbranchName). They line up with the 18 entries of ChallanColumnNames.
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
            /// This header text ends in a space, both here and in ChallanColumnNames. Code that
            /// trims headers before comparing them exactly will not match this column.
            /// </summary>
            [HumanReadable("Cheque / DD Date ")]
            ChequeDDDate,
            [HumanReadable("Cheque / DD Drawn Bank branch Name")]
            ChequeDDDrawnBankbranchName,
        };

        public static string[] ChallanColumnNames = { "Challan Serial No.",
"Section",
"Income Tax",
"Fee u/s 234E",
"Surcharge",
"Education Cess",	
"Interest","Penalty",	
"Other Amount",	
"Amount of Tax Paid", "Type of Payment",
"Bank Challan No./Transfer voucher No.","Date of Bank Challan/Transfer Voucher",
"Bank Branch Code",	"Payment Mode",	"Cheque / DD No.",	"Cheque / DD Date ",	"Cheque / DD Drawn Bank branch Name" 
                                             };
	

    }
}
