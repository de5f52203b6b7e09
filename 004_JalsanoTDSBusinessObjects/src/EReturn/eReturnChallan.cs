using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects.EReturn
{
    public class eReturnChallan : Challan
    {
        /// <summary>
        /// Caret used both before the first field and after each field.
        /// </summary>
        private string Delimiter = "^";

        #region [ Poperties ]

        /// <summary>
        /// Needed for grid display, shouldn't be saved in db
        /// </summary>
        public int MatchedID { get; set; }

        /// <summary>
        /// 'CD'.Constant - 2 Length
        /// </summary>
        public string RecordType
        {
            // Constant record type written first in every challan record.
            get
            {
                return "CD";
            }
        }

        /// <summary>
        /// Batch Number(Primary Key). Global sequence per financial year.
        /// <para>Created During FVU Generation</para>
        /// </summary>
        public int BatchNumber { get; set; }

        /// <summary>
        /// Number of deductee/payee records against that challan. 
        /// (BSR Code, Date, Challan No combination shouldn't be same)
        /// <para>Created During FVU Generation</para>
        /// </summary>
        public int DeducteeCount { get; set; }

        /// <summary>
        /// CinNo Consists of its own BSR_Code(bank bsr code + position :7), Date(dd-MM-yyyy replace:-) + Position:9, Challan No + Position: 10 followed by Deductee Count To ensure that 
        /// Challan is unique. This is followed by the WAC for display purpose.
        /// <para>Created During BatchNo Generation</para>
        /// </summary>
        public string Filler3 { get; set; }

        /// <summary>
        /// BANK BSR CODE
        /// <para>BSR Code supplied and verifed by the bank</para>
        /// </summary>
        public string Filler4 { get; set; }

        /// <summary>
        /// Corporate Ministry code in case of Government office
        /// Ministry Code (Valid Ministry_Code from the table as on data Extraction: Union/ State), Department Type code (1: Ministry or Central GOV Department, 2: Central(UT) GOV Dept, 3: STATE GOV Department, 9: Not Applicable) Can N(1) or Can N(1)	Concatenation Ministry code + Department Type code (Device Code Type) For Exact Match will be used for FORM 24AQ filers only.11-P(State Specific) -> RULE: IF this field is NOT BLANK and Filled by Another PAO Only (if Payment by Book Adjustment = Y) then Validate Component 4.7 Char(11) < 11 Pos : State Specific Bank (M)	999 = State Specific Banks, (O)	Mandatory If Placeholder 3 has value 999  else optional 
        /// <para>?Not supplied in excel template, not mandatory</para>
        /// <para>MinistryCode : Union/ State in database</para>
        /// <para>Department Type code : (1: Ministry or Central GOV Department, 2: Central(UT) GOV Dept, 3: STATE GOV Department, 9: Not Applicable)</para>
        /// </summary>
        public string Filler5 { get; set; }

        /// <summary>
        /// BSR Code (must be valid and Linked to orgnaization) Should contain BSR Code supplied and varified by the bank. This BSR Code must be linked to organization in TAN Dataase is case of difference than BSR Code to be populated in Component 4.13
        /// <para>?Not supplied in excel template, not mandatory</para>
        /// </summary>
        public string Filler6 { get; set; }

        /// <summary>
        /// Transfer Voucher Receipt No
        /// Data from Excel file : STRING(20) STRING(20) Structure="XXXXXXXXXXXXXXXYYYYY" where XXXXXXXXXXXXXXX= unique id followed by concatenator followed by unique part of combination(scroll no, challan no..)Created from Data from Excel file: Structure="XXXXXXXXXXXXXXXYYYYY" where XXXXXXXXXXXXXXX= unique id(sequential number(1, 2, 3 )followed by concatenator followed by unique part of combination(scroll no, challan no).. e.g. 1-AAA-23123 e.g. 1-AAA-23123
        /// </summary>
        public string Filler7 { get; set; }

        /// <summary>
        /// Financial Year
        /// Mandatory 4 0 Placeholder is mandatory and should have value greater than or equal to 2002
        /// </summary>
        public int FinancialYear { get; set; }

        /// <summary>
        /// Deductee Tax Deducted At Source Amount
        /// From form 26
        /// Mandatory and Cannot be less than Deductee Income Tax Amount, -9999999999.99 9999999999.99 Positive sign required 15 Placeholder is monetary and mandatory Optional from 2009 if multiple rows exist for the same combination
        /// </summary>
        public double ChallanDeducteeTaxDeductedAmount { get; set; }

        /// <summary>
        /// ChallanDeducteeIncomeTaxAmount
        /// Mandatory and AsAmount in Placeholder 39 If <= -9999999999 then "-" in front else " " in front 9999999999 or 0.00 Placeholder is monetary and mandatory
        /// <para>Deductee income tax deducted at source</para>
        /// </summary>
        public double ChallanDeducteeIncomeTaxAmount { get; set; }

        /// <summary>
        /// Deductee Surcharge Amount
        /// <para>Surcharge on Deductee income tax</para>
        /// </summary>
        public double ChallanDeducteeSurchargeAmount { get; set; }

        /// <summary>
        /// Deductee Cess Amount
        /// If <= -9999999999 then "-" in front else " " in front 9999999999 or 0.00 Placeholder is monetary and mandatory ?As per Excel Template
        /// </summary>
        public double ChallanDeducteeCessAmount { get; set; }

        /// <summary>
        /// Deductee Interest Amount
        /// <para>Has to be entered in Challan & not on Deductee-Payee</para>
        /// </summary>
        public double ChallanDeducteeInterestAmount { get; set; }

        /// <summary>
        /// Deductee Other Amount
        /// <para>Has to be entered in Challan & not on Deductee-Payee</para>
        /// </summary>
        public double ChallanDeducteeOtherAmount { get; set; }

        /// <summary>
        /// Amount allocated to original challans.
        /// <para>Needed in case of regular and correction stmts.</para>
        /// </summary>
        public double ChallanAmountToLink { get; set; }

        /// <summary>
        /// S/R/A/O entry type
        /// </summary>
        public string EntryType { get; set; }
        /// <summary>
        /// Remarks
        /// <para>80 Not Mandatory 0 Subject to max allowable length 80</para>
        /// </summary>
        public string Remarks { get; set; }

        /// <summary>
        /// String based on record content for security purpose
        /// </summary>
        public string RecordHash { get; set; }

        /// <summary>
        /// Amount yet to be claimed against Challan while saving original file. Original file will save/update challans with claimable amounts.
        /// </summary>
        public double PendingAmount { get; set; }

        /// <summary>
        /// While updating eReturns, we can change challan user can select correction status from grid and make change in eReturn.
        /// </summary>
        public CorrectionStatus CurrentCorrectionStatus { get; set; }

        /// <summary>
        /// While inserting file header status can be set to ToBeFiled or Regular.
        /// <para>Once file is saved, status depends upon file type and its correction status.</para>
        /// </summary>
        public CorrectionStatus CorrectionStatus { get; set; }

        /// <summary>
        /// While saving file, this indicates correction type. 
        /// </summary>
        public CorrectionType correctionType { get; set; }

        /// <summary>
        /// used only during correction, required to search quaterly AO
        /// </summary>
        public int ExpectedDID { get; set; }

        /// <summary>
        /// Used to delete deductees (only for changing a challan from Regular to Withdrawl)
        /// </summary>
        public List<eReturnDeductee> LinkedDeductees { get; set; }
        /// <summary>
        /// Holds deductees not linked to the challan.
        /// </summary>
        public List<eReturnDeductee> UnLinkedDeductees { get; set; }

        /// <summary>
        /// Internal Use only to check if challan is online
        /// </summary>
        public bool IsOnlineChallan { get; set; }

        #endregion

        /// <summary>
        /// Builds the regular-statement challan record. The field positions are fixed, so every
        /// branch must append exactly one field, empty or not. Adding, dropping or reordering a
        /// field shifts every column after it. The year passed in, not the FinancialYear property,
        /// drives the year-dependent fields here.
        /// </summary>
        public string RegularString(int financialYear)
        {
            StringBuilder challanRecord = new StringBuilder();
                    // From 2013 on, the section name and the zero cheque placeholder are left out
                    // and the minor head is written. Later checks compare the year again on their
                    // own: fee appears from 2012, and 2009 has special cases in correction
                    // records.
                    bool section26FormVersion13 = financialYear > 2012;;
                challanRecord.Append(Delimiter);

                challanRecord.Append(TextWithDelimeter(RecordType));//Record Type
                challanRecord.Append(TextWithDelimeter(BatchNumber.ToString()));//Batch Number
                challanRecord.Append(TextWithDelimeter(EReturnID.ToString()));//EReturn ID
                challanRecord.Append(TextWithDelimeter(DeducteeCount.ToString()));//Deductee Count
                // This sets the inherited IsNillChallan as a side effect, so the object changes
                // each time a record is built. It must happen before the cheque number and voucher
                // flag fields below, because both read it. A nil challan is one whose total is
                // exactly 0.0.
                if (TotalChallanAmount == 0.0)
                    IsNillChallan = "Y";
                else
                    IsNillChallan = "N";

                //Is Nil Challan 
                challanRecord.Append(TextWithDelimeter(IsNillChallan));
                //Is Update Challan
                challanRecord.Append(TextWithDelimeter(string.Empty));
                //ChallanIdentificationNo
                challanRecord.Append(TextWithDelimeter((Filler3 != null) ? Filler3 : string.Empty));
                // Filler4 holds the bank BSR code here. Positions must stay in this order.
                challanRecord.Append(TextWithDelimeter((Filler4 != null) ? Filler4 : string.Empty));
                challanRecord.Append(TextWithDelimeter((Filler5 != null) ? Filler5 : string.Empty));
                // Empty position kept so the following fields stay in their columns.
                challanRecord.Append(TextWithDelimeter(string.Empty));

                //Bank challan number
                if (ModeOfPayment == ModeOfPayment.Cheque || ModeOfPayment == ModeOfPayment.Cash)
                    challanRecord.Append(TextWithDelimeter((BankChallanNumber != null) ? BankChallanNumber : string.Empty));
                else
                    challanRecord.Append(TextWithDelimeter(string.Empty));
                // Empty placeholder after the bank challan number; in correction records this
                // position carries the current value.
                challanRecord.Append(TextWithDelimeter(string.Empty));

                //Transfer voucher number
                if (ModeOfPayment == ModeOfPayment.TransferVoucher)
                    challanRecord.Append(TextWithDelimeter((TransferVoucherNumber != null) ? TransferVoucherNumber : string.Empty));
                else
                    challanRecord.Append(TextWithDelimeter(string.Empty));
                // Empty placeholder after the transfer voucher number.
                challanRecord.Append(TextWithDelimeter(string.Empty));

                //Bank BSR code or transfer voucher receipt no
                if (ModeOfPayment != ModeOfPayment.TransferVoucher)
                    challanRecord.Append(TextWithDelimeter((BankBSRCode != string.Empty) ? BankBSRCode : string.Empty));
                else
                    challanRecord.Append(TextWithDelimeter((TVReceiptNo != null) ? TVReceiptNo : string.Empty));
                // Empty placeholder after the BSR code or receipt number.
                challanRecord.Append(TextWithDelimeter(string.Empty));

                //Challan deposit date
                challanRecord.Append(TextWithDelimeter(
                    (ChallanPaidDate != Common.ConvertToDateTime(string.Empty)) ? ChallanPaidDate.ToString("ddMMyyyy") : string.Empty));

                // Filler6 and Filler7 are copied as they stand; null gives an empty field.
                challanRecord.Append(TextWithDelimeter((Filler6 != null) ? Filler6 : string.Empty));
                //Transfer Voucher Receipt No
                challanRecord.Append(TextWithDelimeter((Filler7 != null) ? Filler7 : string.Empty));
                //section name should not be there in section 26f version 13
                challanRecord.Append(TextWithDelimeter(section26FormVersion13 ? string.Empty : SectionName));
                //IncomeTax 
                challanRecord.Append(TextWithDelimeter(Convert.ToInt64(IncomeTax).ToString("0.00")));
                //Surcharge
                challanRecord.Append(TextWithDelimeter(Convert.ToInt64(Surcharge).ToString("0.00")));
                //Education Cess
                challanRecord.Append(TextWithDelimeter(Convert.ToInt64(EducationCess).ToString("0.00")));
                //Interest
                challanRecord.Append(TextWithDelimeter(Convert.ToInt64(Interest).ToString("0.00")));
                //Other amount + Penalty
                challanRecord.Append(TextWithDelimeter(Convert.ToInt64(Others + Penalty).ToString("0.00")));
                //Total challan amount
                challanRecord.Append(TextWithDelimeter(Convert.ToInt64(TotalChallanAmount).ToString("0.00")));
                //Total amount claiming
                challanRecord.Append(TextWithDelimeter(string.Empty));
                //total tax deducted amount of deductees
                challanRecord.Append(TextWithDelimeter(ChallanDeducteeTaxDeductedAmount.ToString("0.00")));
                //total income tax amount of deductees
                challanRecord.Append(TextWithDelimeter(ChallanDeducteeIncomeTaxAmount.ToString("0.00")));
                //sum of all surcharge amount of the record
                challanRecord.Append(TextWithDelimeter(ChallanDeducteeSurchargeAmount.ToString("0.00")));
                //sum of all education cess amount of the record
                challanRecord.Append(TextWithDelimeter(ChallanDeducteeCessAmount.ToString("0.00")));
                //total tax deducted amount of deductees
                challanRecord.Append(TextWithDelimeter(ChallanDeducteeTaxDeductedAmount.ToString("0.00")));
                //interest
                challanRecord.Append(TextWithDelimeter(Convert.ToInt32(Interest).ToString("0.00")));
                //other amount + penalty
                challanRecord.Append(TextWithDelimeter(Convert.ToInt32(Others + Penalty).ToString("0.00")));
                //cheque no
                if (ModeOfPayment == ModeOfPayment.Cheque)
                    challanRecord.Append(TextWithDelimeter((ChequeNumber != null) ? ChequeNumber : string.Empty));
                else if (ModeOfPayment == ModeOfPayment.TransferVoucher || (IsNillChallan == "Y"))
                    challanRecord.Append(TextWithDelimeter(string.Empty));
                else
                    challanRecord.Append(TextWithDelimeter(section26FormVersion13? string.Empty: "0"));//Till 1.0 need to append 0 for u/s 195 in cheque number
                // Book-entry flag: blank for a nil challan, "Y" for a one-time transfer voucher,
                // "N" otherwise. A nil challan takes precedence even when the payment is by
                // voucher.
                if(IsNillChallan == "Y")
                    challanRecord.Append(TextWithDelimeter(string.Empty));
                else if (ModeOfPayment == ModeOfPayment.TransferVoucher)
                    challanRecord.Append(TextWithDelimeter("Y"));
                else
                    challanRecord.Append(TextWithDelimeter("N"));

                //Remarks
                challanRecord.Append(TextWithDelimeter((Remarks != null) ? Remarks : string.Empty));
                //Fee
                challanRecord.Append(TextWithDelimeter(financialYear > 2011 ?Fee.ToString("0.00"):string.Empty));
                
                //Minor head
                //As per 2013 minor head need not to be appeded and if mode of deposite is ototv minoir head should be non
                challanRecord.Append(TextWithDelimeter(section26FormVersion13 ?(MinorHead > 0 && ModeOfPayment != ModeOfPayment.TransferVoucher) ? MinorHead.ToString() : string.Empty:string.Empty));
                //Sum check hash
                challanRecord.Append(TextWithDelimeter((RecordHash != null) ? RecordHash : string.Empty));

            string challanStr = challanRecord.ToString();
            // The record starts with a caret and every field adds one after itself, so the last
            // character is always a surplus caret. Removing it turns "^CD^7^...^hash^" into
            // "^CD^7^...^hash". This relies on at least one field having been appended.
            return challanStr.Substring(0, challanStr.Length - 1);
        }

        /// <summary>
        /// Builds the challan record for a correction statement. The layout has the same number of
        /// fields in the same order as the regular record, but many positions carry the last and
        /// current values side by side. Year-dependent fields here read the FinancialYear property.
        /// </summary>
        public string CorrectionString(CorrectionType correctionType)
        {
                // Same year switch as the regular record, but it reads the FinancialYear property
                // instead of a parameter, so that property must be set before this is called.
                bool section26FormVersion13 = FinancialYear > 2012;
                StringBuilder correctionChallanRecord = null;

                switch (correctionType)
                {
                        // Replace-all correction: the deductee count field is blank, and only the
                        // interest and other amounts are written in the deductee total positions.
                        case CorrectionType.ReplaceAll:
                                correctionChallanRecord = new StringBuilder();
                                correctionChallanRecord.Append(Delimiter);

                                //Record Type Constant value
                                correctionChallanRecord.Append(TextWithDelimeter(RecordType));
                                //Challan / Deductee Serial No
                                correctionChallanRecord.Append(TextWithDelimeter(BatchNumber.ToString()));
                                correctionChallanRecord.Append(TextWithDelimeter(EReturnID.ToString()));
                                // Deductee count is left blank in a replace-all record, unlike the
                                // other correction types.
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                //Is Nil Challan
                                if (TotalChallanAmount == 0.0)
                                        IsNillChallan = "Y";
                                else
                                        IsNillChallan = "N";
                                correctionChallanRecord.Append(TextWithDelimeter(IsNillChallan));

                                //Correction Update Type
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                //CIN If challan no update type then sbmit old cin
                                correctionChallanRecord.Append(TextWithDelimeter((Filler3 != null) ? Filler3 : string.Empty));

                                // Empty field in the position where the regular record writes
                                // Filler4.
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                // Filler5 goes in the same position as in the regular record.
                                correctionChallanRecord.Append(TextWithDelimeter((Filler5 != null) ? Filler5 : string.Empty));

                                //Last and current bank challan number
                                if (ModeOfPayment == ModeOfPayment.Cheque || ModeOfPayment == ModeOfPayment.Cash)
                                {
                                        // The last bank challan number is written for every
                                        // payment mode. The current one is written only for cheque
                                        // and cash card payments.
                                        correctionChallanRecord.Append(TextWithDelimeter((LastBankChallanNumber != null) ? LastBankChallanNumber : string.Empty));
                                        correctionChallanRecord.Append(TextWithDelimeter((BankChallanNumber != null) ? BankChallanNumber : string.Empty));
                                }
                                else
                                {
                                        correctionChallanRecord.Append(TextWithDelimeter((LastBankChallanNumber != null) ? LastBankChallanNumber : string.Empty));
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                }

                                // Last and current voucher numbers sit side by side, and only for
                                // a transfer voucher.
                                if (ModeOfPayment == ModeOfPayment.TransferVoucher)
                                {
                                        // A previous voucher number of "0" is treated as absent
                                        // and written blank.
                                        correctionChallanRecord.Append(TextWithDelimeter((!string.IsNullOrEmpty(LastTransferVoucherNumber) && LastTransferVoucherNumber != "0") ? LastTransferVoucherNumber : string.Empty));
                                        correctionChallanRecord.Append(TextWithDelimeter((TransferVoucherNumber != null) ? TransferVoucherNumber : string.Empty));
                                }
                                else
                                {
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                }

                                // For a voucher payment both the last and current positions get
                                // the same receipt number, because no previous receipt number is
                                // kept.
                                if (ModeOfPayment != ModeOfPayment.TransferVoucher)
                                {
                                        // Last and current BSR codes. Both are compared with the
                                        // empty string only, so null values go out as empty
                                        // fields.
                                        correctionChallanRecord.Append(TextWithDelimeter((LastBankBSRCode != string.Empty) ? LastBankBSRCode : string.Empty));
                                        correctionChallanRecord.Append(TextWithDelimeter((BankBSRCode != string.Empty) ? BankBSRCode : string.Empty));
                                }
                                else
                                {
                                        correctionChallanRecord.Append(TextWithDelimeter((TVReceiptNo != string.Empty) ? TVReceiptNo : string.Empty));
                                        correctionChallanRecord.Append(TextWithDelimeter((TVReceiptNo != string.Empty) ? TVReceiptNo : string.Empty));
                                }

                                //Last challan deposit date
                                correctionChallanRecord.Append(TextWithDelimeter((LastChallanPaidDate != Common.ConvertToDateTime(string.Empty)) ?
                                        LastChallanPaidDate.ToString("ddMMyyyy") : string.Empty));
                                //Challan deposit date
                                correctionChallanRecord.Append(TextWithDelimeter(
                                        (ChallanPaidDate != Common.ConvertToDateTime(string.Empty)) ? ChallanPaidDate.ToString("ddMMyyyy") : string.Empty));
                                //Transfer Voucher Receipt No
                                correctionChallanRecord.Append(TextWithDelimeter((Filler6 != null) ? Filler6 : string.Empty));
                                // Filler7 follows Filler6 as in the regular record.
                                correctionChallanRecord.Append(TextWithDelimeter((Filler7 != null) ? Filler7 : string.Empty));

                                //section name should not be there in section 26f version 13
                                correctionChallanRecord.Append(TextWithDelimeter(section26FormVersion13 ? string.Empty : SectionName));
                                //IncomeTax
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(IncomeTax).ToString("0.00")));
                                //Surcharge
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(Surcharge).ToString("0.00")));
                                //Education Cess
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(EducationCess).ToString("0.00")));
                                //Interest
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(Interest).ToString("0.00")));
                                //Other amount + Penalty
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(Others + Penalty).ToString("0.00")));
                                //Total challan amount
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(TotalChallanAmount).ToString("0.00")));
                                //Last total challan amount
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64((LastTotalChallanAmount != 0.0) ? LastTotalChallanAmount : 0.00).ToString("0.00")));
                                // Deductee totals are blank in a replace-all record. The five
                                // positions from here, through the tax applicable total, hold no
                                // value.
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                // Interest and other plus penalty still go in the deductee
                                // positions, using the Int32 conversion with its overflow limit.
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt32(Interest).ToString("0.00")));
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt32(Others + Penalty).ToString("0.00")));

                                // The cheque field is filled only when IsUpdateChallan is 1.
                                // Otherwise it is blank whatever the payment mode.
                                if (IsUpdateChallan == 1)
                                {
                                    // Cash card gives "0" before 2013 and a blank from 2013 on.
                                    // Voucher and nil challans give a blank, and a cheque gives
                                    // its number.
                                    if (ModeOfPayment == ModeOfPayment.Cash)
                                        correctionChallanRecord.Append(TextWithDelimeter(section26FormVersion13  ? string.Empty: "0"));
                                    else if (ModeOfPayment == ModeOfPayment.TransferVoucher || IsNillChallan == "Y")
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                    else if (ModeOfPayment == ModeOfPayment.Cheque)
                                        correctionChallanRecord.Append(TextWithDelimeter((ChequeNumber != null) ? ChequeNumber : string.Empty));
                                    else
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                }
                                else
                                    correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                // Same book-entry flag rule as the regular record: nil challans
                                // blank, vouchers "Y", others "N".
                                if (IsNillChallan != "Y")
                                {
                                        if (ModeOfPayment == ModeOfPayment.TransferVoucher)
                                                correctionChallanRecord.Append(TextWithDelimeter("Y"));
                                        else
                                                correctionChallanRecord.Append(TextWithDelimeter("N"));
                                }
                                else
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter((Remarks != null) ? Remarks : string.Empty));
                                // Fee only after 2011, written with decimals.
                                correctionChallanRecord.Append(TextWithDelimeter(FinancialYear > 2011 ? Fee.ToString("0.00") : string.Empty));

                                // Unlike the regular record, this writes a zero minor head and
                                // excludes only -1. For example, 0 becomes "0" here but a blank in
                                // the regular record.
                                correctionChallanRecord.Append(TextWithDelimeter(section26FormVersion13 ? (MinorHead != -1 && ModeOfPayment != ModeOfPayment.TransferVoucher) ? MinorHead.ToString() : string.Empty : string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter((RecordHash != null) ? RecordHash : string.Empty));

                                break;

                        // Challan amount correction: the itemised challan amounts are written only
                        // when IsUpdateChallan is 1, while the totals and deductee sums are always
                        // written.
                        case CorrectionType.ChallanAmount:
                                correctionChallanRecord = new StringBuilder();
                                correctionChallanRecord.Append(Delimiter);

                                //Record Type Constant value
                                correctionChallanRecord.Append(TextWithDelimeter(RecordType));
                                //Challan / Deductee Serial No
                                correctionChallanRecord.Append(TextWithDelimeter(BatchNumber.ToString()));
                                correctionChallanRecord.Append(TextWithDelimeter(EReturnID.ToString()));
                                // Deductee count is written here, unlike in the replace-all
                                // record.
                                correctionChallanRecord.Append(TextWithDelimeter(DeducteeCount.ToString()));
                                //Is Nil Challan
                                if (TotalChallanAmount == 0.0)
                                        IsNillChallan = "Y";
                                else
                                        IsNillChallan = "N";
                                correctionChallanRecord.Append(TextWithDelimeter(IsNillChallan));

                                //Correction Update Type
                                correctionChallanRecord.Append(TextWithDelimeter(IsUpdateChallan.ToString()));

                                //CIN If challan no update type then submit old cin
                                correctionChallanRecord.Append(TextWithDelimeter((Filler3 != null) ? Filler3 : string.Empty));

                                // Empty field in the position of the bank BSR filler.
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                correctionChallanRecord.Append(TextWithDelimeter((Filler5 != null) ? Filler5 : string.Empty));

                                //Challan Idenntification Number
                                if (ModeOfPayment == ModeOfPayment.Cheque || ModeOfPayment == ModeOfPayment.Cash)
                                {
                                        correctionChallanRecord.Append(TextWithDelimeter((LastBankChallanNumber != null) ? LastBankChallanNumber : string.Empty));
                                        correctionChallanRecord.Append(TextWithDelimeter((BankChallanNumber != null) ? BankChallanNumber : string.Empty));
                                }
                                else
                                {
                                        // For modes other than cheque and cash card, both challan
                                        // number positions are blank here, including the last
                                        // value.
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                }

                                // The voucher numbers are written only for a voucher challan that
                                // is not nil. A nil voucher challan leaves both blank.
                                if (ModeOfPayment == ModeOfPayment.TransferVoucher && (IsNillChallan != "Y"))
                                {
                                        correctionChallanRecord.Append(TextWithDelimeter((!string.IsNullOrEmpty(LastTransferVoucherNumber) && LastTransferVoucherNumber != "0") ? LastTransferVoucherNumber : string.Empty));
                                        correctionChallanRecord.Append(TextWithDelimeter((TransferVoucherNumber != null) ? TransferVoucherNumber : string.Empty));
                                }
                                else
                                {
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                }

                                // Non-voucher payments write last and current BSR codes. A nil
                                // voucher challan writes blanks, and any other voucher challan
                                // repeats its receipt number in both positions.
                                if (ModeOfPayment != ModeOfPayment.TransferVoucher)
                                {
                                        correctionChallanRecord.Append(TextWithDelimeter((LastBankBSRCode != string.Empty) ? LastBankBSRCode : string.Empty));
                                        correctionChallanRecord.Append(TextWithDelimeter((BankBSRCode != string.Empty) ? BankBSRCode : string.Empty));
                                }
                                else if (ModeOfPayment == ModeOfPayment.TransferVoucher && (IsNillChallan == "Y"))
                                {
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                }
                                else
                                {
                                        correctionChallanRecord.Append(TextWithDelimeter((TVReceiptNo != string.Empty) ? TVReceiptNo : string.Empty));
                                        correctionChallanRecord.Append(TextWithDelimeter((TVReceiptNo != string.Empty) ? TVReceiptNo : string.Empty));
                                }

                                //Last challan deposit date
                                correctionChallanRecord.Append(TextWithDelimeter((LastChallanPaidDate != Common.ConvertToDateTime(string.Empty)) ?
                                        LastChallanPaidDate.ToString("ddMMyyyy") : string.Empty));
                                //Challan deposit date
                                correctionChallanRecord.Append(TextWithDelimeter(
                                        (ChallanPaidDate != Common.ConvertToDateTime(string.Empty)) ? ChallanPaidDate.ToString("ddMMyyyy") : string.Empty));
                                //Transfer Voucher Receipt No
                                correctionChallanRecord.Append(TextWithDelimeter((Filler6 != null) ? Filler6 : string.Empty));
                                // Filler6 and Filler7 are copied as in the other records.
                                correctionChallanRecord.Append(TextWithDelimeter((Filler7 != null) ? Filler7 : string.Empty));

                                //section name should not be there in section 26f version 13
                                if (FinancialYear != 2009)
                                        correctionChallanRecord.Append(TextWithDelimeter(section26FormVersion13 ? string.Empty : SectionName));
                                else
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                //IncomeTax
                                if (IsUpdateChallan == 1)
                                        correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(IncomeTax).ToString("0.00")));
                                else
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                //Surcharge
                                if (IsUpdateChallan == 1)
                                    correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(Surcharge).ToString("0.00")));
                                else
                                    correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                //Education Cess
                                if (IsUpdateChallan == 1)
                                    correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(EducationCess).ToString("0.00")));
                                else
                                    correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                //Interest
                                if (IsUpdateChallan == 1)
                                    correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(Interest).ToString("0.00")));
                                else
                                    correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                //Other amount + Penalty
                                if (IsUpdateChallan == 1)
                                    correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(Others + Penalty).ToString("0.00")));
                                else
                                    correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                //Total challan amount
                                correctionChallanRecord.Append(TextWithDelimeter(
                                    Convert.ToInt64(TotalChallanAmount).ToString("0.00")));

                                //last total challan amount
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64((LastTotalChallanAmount != 0.0) ? LastTotalChallanAmount : 0.00).ToString("0.00")));

                                //Income tax for deductee

                                correctionChallanRecord.Append(TextWithDelimeter(ChallanDeducteeTaxDeductedAmount.ToString("0.00")));

                                // Deductee sums keep their decimals, as in the regular record.
                                correctionChallanRecord.Append(TextWithDelimeter(ChallanDeducteeIncomeTaxAmount.ToString("0.00")));

                                // Surcharge and cess sums are written in this order, matching the
                                // regular record.
                                correctionChallanRecord.Append(TextWithDelimeter(ChallanDeducteeSurchargeAmount.ToString("0.00")));
                                correctionChallanRecord.Append(TextWithDelimeter(ChallanDeducteeCessAmount.ToString("0.00")));

                                //total of tds applicable
                                correctionChallanRecord.Append(TextWithDelimeter(ChallanDeducteeTaxDeductedAmount.ToString("0.00")));

                                // Int32 conversion: overflow above about 2.1 billion, rounding
                                // half to even.
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt32(Interest).ToString("0.00")));
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt32(Others + Penalty).ToString("0.00")));

                                // Cheque field filled only for IsUpdateChallan 1. Any mode not
                                // listed appends nothing in this branch.
                                if (IsUpdateChallan == 1)
                                {
                                    if (ModeOfPayment == ModeOfPayment.Cash)
                                        correctionChallanRecord.Append(TextWithDelimeter(section26FormVersion13 ? string.Empty : "0"));
                                    else if (ModeOfPayment == ModeOfPayment.TransferVoucher || IsNillChallan == "Y")
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                    else if (ModeOfPayment == ModeOfPayment.Cheque)
                                        correctionChallanRecord.Append(TextWithDelimeter((ChequeNumber != null) ? ChequeNumber : string.Empty));
                                }
                                else
                                    correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                // Book-entry flag as in the other records.
                                if (IsNillChallan != "Y")
                                {
                                        if (ModeOfPayment == ModeOfPayment.TransferVoucher)
                                                correctionChallanRecord.Append(TextWithDelimeter("Y"));
                                        else
                                                correctionChallanRecord.Append(TextWithDelimeter("N"));
                                }
                                else
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter((Remarks != null) ? Remarks : string.Empty));
                                // Fee after 2011 is written only when IsUpdateChallan is 1, and
                                // otherwise as "0.00". Before 2012 it is blank.
                                correctionChallanRecord.Append(TextWithDelimeter(FinancialYear > 2011 ? IsUpdateChallan == 1? Fee.ToString("0.00") : "0.00" : string.Empty));

                                // Minor head from 2013 only, when IsUpdateChallan is 1, when the
                                // payment is not a voucher, and when the value is not -1.
                                correctionChallanRecord.Append(TextWithDelimeter(section26FormVersion13 ? (IsUpdateChallan == 1 && ModeOfPayment != ModeOfPayment.TransferVoucher)?MinorHead != -1?MinorHead.ToString():string.Empty :string.Empty: string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter((RecordHash != null) ? RecordHash : string.Empty));

                                break;

                        // Miscellaneous correction: only the previous identification values, the
                        // last total, the remarks and the hash carry data. All current amounts are
                        // blank.
                        case CorrectionType.Misc:
                                correctionChallanRecord = new StringBuilder();
                                correctionChallanRecord.Append(Delimiter);

                                //Record Type Constant value
                                correctionChallanRecord.Append(TextWithDelimeter(RecordType));
                                //Challan / Deductee Serial No
                                correctionChallanRecord.Append(TextWithDelimeter(BatchNumber.ToString()));
                                correctionChallanRecord.Append(TextWithDelimeter(EReturnID.ToString()));
                                // Deductee count is written in this record.
                                correctionChallanRecord.Append(TextWithDelimeter(DeducteeCount.ToString()));
                                //Is Nil Challan
                                if (TotalChallanAmount == 0.0)
                                        IsNillChallan = "Y";
                                else
                                        IsNillChallan = "N";
                                correctionChallanRecord.Append(TextWithDelimeter(IsNillChallan));

                                //Correction Update Type
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                //CIN If challan no update type then submit old cin
                                correctionChallanRecord.Append(TextWithDelimeter((Filler3 != null) ? Filler3 : string.Empty));

                                // Empty position in place of the BSR filler.
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                correctionChallanRecord.Append(TextWithDelimeter((Filler5 != null) ? Filler5 : string.Empty));

                                //Last Challan Identification No
                                correctionChallanRecord.Append(TextWithDelimeter((LastBankChallanNumber != null) ? LastBankChallanNumber : string.Empty));

                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                // A last voucher number of "0" is written blank.
                                correctionChallanRecord.Append(TextWithDelimeter((LastTransferVoucherNumber != null && LastTransferVoucherNumber != "0") ? LastTransferVoucherNumber : string.Empty));

                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                // The last BSR code wins if it is not the empty string. Otherwise
                                // a receipt number other than "0" is used, and otherwise a blank.
                                correctionChallanRecord.Append(TextWithDelimeter((LastBankBSRCode != string.Empty) ? LastBankBSRCode : ((TVReceiptNo != string.Empty) && TVReceiptNo != "0") ? TVReceiptNo : string.Empty));

                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                //Last challan deposit date
                                correctionChallanRecord.Append(TextWithDelimeter((LastChallanPaidDate != Common.ConvertToDateTime(string.Empty)) ?
                                        LastChallanPaidDate.ToString("ddMMyyyy") : string.Empty));
                                //Challan deposit date
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                //Transfer Voucher Receipt No
                                correctionChallanRecord.Append(TextWithDelimeter((Filler6 != null) ? Filler6 : string.Empty));
                                // Filler7 follows Filler6 as in the other records.
                                correctionChallanRecord.Append(TextWithDelimeter((Filler7 != null) ? Filler7 : string.Empty));
                                //Section name
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                //IncomeTax
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                //Surcharge
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                //Education Cess
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                //Interest
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                //Other amount + Penalty
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                //Total challan amount
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                //Last Total Challan Amount
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64((LastTotalChallanAmount != 0.0) ? LastTotalChallanAmount : 0.00).ToString("0.00")));

                                // Blank deductee totals, interest and other amounts, and the
                                // cheque number: eight positions, matching the regular layout.
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                // The book-entry flag is blank only for year 2009. Unlike the
                                // other records, it does not check for a nil challan.
                                if (FinancialYear != 2009)
                                {
                                        if (ModeOfPayment == ModeOfPayment.TransferVoucher)
                                                correctionChallanRecord.Append(TextWithDelimeter("Y"));
                                        else
                                                correctionChallanRecord.Append(TextWithDelimeter("N"));
                                }
                                else
                                    correctionChallanRecord.Append(TextWithDelimeter(""));

                                correctionChallanRecord.Append(TextWithDelimeter((Remarks != null) ? Remarks : string.Empty));

                                //Fee
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                // Minor head is always blank in this record.
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter((RecordHash != null) ? RecordHash : string.Empty));

                                break;


                        case CorrectionType.ChallanNumberBSRDateDeducteeAmount:
                                break;

                        // Replace-all record for when the challan is not found: last-value
                        // positions are blank, and current values plus deductee totals are filled
                        // as in the regular record.
                        case CorrectionType.ReplaceAllWithChallanDemandNotFound:
                                correctionChallanRecord = new StringBuilder();

                                correctionChallanRecord.Append(Delimiter);

                                //Record Type Constant value
                                correctionChallanRecord.Append(TextWithDelimeter(RecordType));
                                //Challan / Deductee Serial No
                                correctionChallanRecord.Append(TextWithDelimeter(BatchNumber.ToString()));
                                correctionChallanRecord.Append(TextWithDelimeter(EReturnID.ToString()));
                                // Deductee count is written here.
                                correctionChallanRecord.Append(TextWithDelimeter(DeducteeCount.ToString()));
                                //Is Nil Challan
                                if (TotalChallanAmount == 0.0)
                                        IsNillChallan = "Y";
                                else
                                        IsNillChallan = "N";
                                correctionChallanRecord.Append(TextWithDelimeter(IsNillChallan));

                                //Correction Update Type
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                //CIN If challan no update type then sbmit old cin
                                correctionChallanRecord.Append(TextWithDelimeter((Filler3 != null) ? Filler3 : string.Empty));

                                // Empty position in place of the BSR filler.
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                // Filler5 goes in the same position as in the regular record.
                                correctionChallanRecord.Append(TextWithDelimeter((Filler5 != null) ? Filler5 : string.Empty));

                                //Challan number
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                // Current challan number for cheque and cash card, after a blank
                                // last value.
                                if (ModeOfPayment == ModeOfPayment.Cheque || ModeOfPayment == ModeOfPayment.Cash)
                                        correctionChallanRecord.Append(TextWithDelimeter((BankChallanNumber != null) ? BankChallanNumber : string.Empty));
                                else
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                //Transfer voucher number
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                // The voucher number goes in the current position; the last
                                // position is left blank.
                                if (ModeOfPayment == ModeOfPayment.TransferVoucher)
                                        correctionChallanRecord.Append(TextWithDelimeter((TransferVoucherNumber != null && LastTransferVoucherNumber != "0") ? TransferVoucherNumber : string.Empty));
                                else
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                //Bank BSR code or transfer voucher receipt no
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                // For vouchers TVReceiptNo is written directly; a null value gives
                                // an empty field.
                                if (ModeOfPayment != ModeOfPayment.TransferVoucher)
                                        correctionChallanRecord.Append(TextWithDelimeter((BankBSRCode != string.Empty) ? BankBSRCode : string.Empty));
                                else
                                        correctionChallanRecord.Append(TextWithDelimeter(TVReceiptNo));

                                // Empty position for the last deposit date.
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                //Challan deposit date
                                correctionChallanRecord.Append(TextWithDelimeter(
                                        (ChallanPaidDate != Common.ConvertToDateTime(string.Empty)) ? ChallanPaidDate.ToString("ddMMyyyy") : string.Empty));
                                //Transfer Voucher Receipt No
                                correctionChallanRecord.Append(TextWithDelimeter((Filler6 != null) ? Filler6 : string.Empty));
                                // Filler7 follows Filler6 as in the other records.
                                correctionChallanRecord.Append(TextWithDelimeter((Filler7 != null) ? Filler7 : string.Empty));
                                //section name should not be there in section 26f version 13
                                correctionChallanRecord.Append(TextWithDelimeter(section26FormVersion13 ? string.Empty : SectionName));
                                //IncomeTax
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(IncomeTax).ToString("0.00")));
                                //Surcharge
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(Surcharge).ToString("0.00")));
                                //Education Cess
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(EducationCess).ToString("0.00")));
                                //Interest
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(Interest).ToString("0.00")));
                                //Other amount + Penalty
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt64(Others + Penalty).ToString("0.00")));
                                //Total challan amount
                                correctionChallanRecord.Append(TextWithDelimeter(
                                    Convert.ToInt64(TotalChallanAmount).ToString("0.00")));
                                //Total amount claiming
                                correctionChallanRecord.Append(TextWithDelimeter(string.Empty));

                                // Deductee totals keep their decimals.
                                correctionChallanRecord.Append(TextWithDelimeter(ChallanDeducteeTaxDeductedAmount.ToString("0.00")));

                                correctionChallanRecord.Append(TextWithDelimeter(ChallanDeducteeIncomeTaxAmount.ToString("0.00")));

                                // Surcharge and cess sums follow the income tax sum.
                                correctionChallanRecord.Append(TextWithDelimeter(ChallanDeducteeSurchargeAmount.ToString("0.00")));
                                correctionChallanRecord.Append(TextWithDelimeter(ChallanDeducteeCessAmount.ToString("0.00")));

                                //total of tds applicable
                                correctionChallanRecord.Append(TextWithDelimeter(ChallanDeducteeTaxDeductedAmount.ToString("0.00")));

                                // Int32 conversion: overflow above about 2.1 billion, rounding
                                // half to even.
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt32(Interest).ToString("0.00")));
                                correctionChallanRecord.Append(TextWithDelimeter(Convert.ToInt32(Others + Penalty).ToString("0.00")));
                                // Unlike the other replace-all record, the cheque field does not
                                // depend on IsUpdateChallan.
                                if (ModeOfPayment == ModeOfPayment.Cash)
                                        correctionChallanRecord.Append(TextWithDelimeter(section26FormVersion13 ? string.Empty : "0"));
                                else if (ModeOfPayment == ModeOfPayment.TransferVoucher || IsNillChallan == "Y")
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                else if (ModeOfPayment == ModeOfPayment.Cheque)
                                        correctionChallanRecord.Append(TextWithDelimeter((ChequeNumber != null) ? ChequeNumber : string.Empty));
                                else
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                // Book-entry flag as in the regular record.
                                if (IsNillChallan != "Y")
                                {
                                        if (ModeOfPayment == ModeOfPayment.TransferVoucher)
                                                correctionChallanRecord.Append(TextWithDelimeter("Y"));
                                        else
                                                correctionChallanRecord.Append(TextWithDelimeter("N"));
                                }
                                else
                                        correctionChallanRecord.Append(TextWithDelimeter(string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter((Remarks != null) ? Remarks : string.Empty));
                                // Fee only after 2011.
                                correctionChallanRecord.Append(TextWithDelimeter(FinancialYear > 2011 ? Fee.ToString("0.00") : string.Empty));
                                // Minor head from 2013 onward, except -1 and transfer voucher
                                // payments.
                                correctionChallanRecord.Append(TextWithDelimeter(section26FormVersion13 ? (MinorHead != -1 && ModeOfPayment != ModeOfPayment.TransferVoucher)?MinorHead.ToString(): string.Empty :string.Empty));
                                correctionChallanRecord.Append(TextWithDelimeter((RecordHash != null) ? RecordHash : string.Empty));

                                break;
                }

                string result = correctionChallanRecord.ToString();
                // Same trailing-caret trim as the regular record. It assumes one of the switch
                // branches built a record.
                return result.Substring(0, result.Length - 1);
        }

        /// <summary>
        /// Every field goes through this helper, so each value carries a trailing caret. Because a
        /// field such as Remarks is copied as it stands, a caret inside it would split it into two
        /// fields.
        /// </summary>
        private string TextWithDelimeter(string textToAdd)
        {
            return textToAdd + Delimiter;
        }
    }
}
