/*
 * Imports Form 24 challan rows from the Access table FORM24CDR into SQL Server through one shared
 * SqlCommand. Each row is mapped onto an AccessChallan, with its payment mode worked out from the
 * bank, cheque and voucher fields. If the row's BSR code is not yet in the shared banks list, a
 * placeholder remitting bank is saved first, and the challan is then saved with that bank's id.
 * The method also fills the form24Challans list and reads the branchId field, so both must be in
 * place before the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalsano.TDS.BusinessObjects;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.MSAccess
{
    public partial class AccessImportData
    {
        /// <summary>
        /// The caller must give cmd an open connection and a stored-procedure command type, because
        /// only CommandText and the parameters are set here. Rows are saved one at a time as they
        /// are read, so an exception partway through leaves the earlier rows already sent.
        /// </summary>
        private void SaveForm24Challans(SqlCommand cmd)
        {
            // A new list is built on every call, so a second import does not keep challans from
            // the previous one.
            form24Challans = new List<AccessChallan>();
            // The left join keeps challans whose BSR code has no match in BRANCHCODE.
            DataTable form24CDataTable = GetData("SELECT C.CHALLANDRN,C.[QUARTER],C.NILCHALLAN,C.BANKBRCODE,C.BANKCHANUM,C.LASTBANKCHANUM,C.TVNUM,C.LASTTVNUM,C.CHAVCHDATE,C.LASTCHAVCHDATE,C.[SECTION],C.INCOMETAX,C.SURCHARGE,C.EDUCESS,C.INTEREST,C.PENALTY,C.OTHERS,C.AMTDEDUCTED,C.CHEQUENO,C.CHEQUEDATE,C.DRAWNBANK,C.COMPANY,C.TRN,B.BANKID FROM FORM24CDR C LEFT JOIN BRANCHCODE B ON C.BANKBRCODE = B.BRANCHCODE");
            // An empty table saves nothing and leaves form24Challans as an empty list.
            if (form24CDataTable.Rows.Count > 0)
            {
                AccessChallan accessChallan;
                // Numbers the placeholder bank names and only grows when a new bank is created, so
                // the first unknown BSR code gets Bank1/Branch1 and the second gets Bank2/Branch2.
                int no = 1;
                foreach (DataRow row in form24CDataTable.Rows)
                {
                    #region Assign Values to Properties

                    accessChallan = new AccessChallan();
                    //AccessChallan- Challan
                    accessChallan.ChallanID = -1;
                    accessChallan.BranchID = branchId;
                    accessChallan.ChallanSerialNo = -1;
                    // The stored numeric quarter is cast straight to the Quarter enum, so its
                    // numbering must match the enum values.
                    accessChallan.Quarter = (Quarter)Common.ConvertToInt(row["QUARTER"]);
                    accessChallan.EReturnID = 0;
                    accessChallan.LinkDeductionCount = 0;
                    accessChallan.IsUpdateChallan = 0;
                    //accessChallan- Challan
                    accessChallan.ChallanSerialNo = Convert.ToInt32(row["CHALLANDRN"]);
                    accessChallan.IncomeTax = Common.ConvertToDouble(row["INCOMETAX"]);
                    accessChallan.Surcharge = Common.ConvertToDouble(row["SURCHARGE"]);
                    accessChallan.EducationCess = Common.ConvertToDouble(row["EDUCESS"]);
                    accessChallan.Interest = Common.ConvertToDouble(row["INTEREST"]);
                    accessChallan.Penalty = Common.ConvertToDouble(row["PENALTY"]);
                    accessChallan.Others = Common.ConvertToDouble(row["OTHERS"]);
                    accessChallan.TotalChallanAmount = Common.ConvertToDouble(row["AMTDEDUCTED"]);
                    // Maps the section text from Access to a section id in the target database.
                    accessChallan.SectionID = GetSectionID(Convert.ToString(row["SECTION"]));
                    accessChallan.BankID = -1;
                    accessChallan.LastBankID = -1;
                    // Convert.ToString turns DBNull into an empty string, so missing text columns
                    // reach the payment-mode test and the procedure as "".
                    accessChallan.IsNillChallan = Convert.ToString(row["NILCHALLAN"]);
                    accessChallan.ChequeNumber = Convert.ToString(row["CHEQUENO"]);
                    accessChallan.ChequeDate = Common.ConvertToDateTime(row["CHEQUEDATE"]);
                    accessChallan.ChequeDrawnOn = Convert.ToString(row["DRAWNBANK"]);
                    accessChallan.BankBSRCode = Convert.ToString(row["BANKBRCODE"]);
                    accessChallan.BankChallanNumber = Convert.ToString(row["BANKCHANUM"]);
                    accessChallan.ChallanPaidDate = Common.ConvertToDateTime(row["CHAVCHDATE"]);
                    accessChallan.LastChallanPaidDate = Common.ConvertToDateTime(row["LASTCHAVCHDATE"]);
                    accessChallan.LastBankChallanNumber = Convert.ToString(row["LASTBANKCHANUM"]);
                    accessChallan.TransferVoucherNumber = Convert.ToString(row["TVNUM"]);
                    accessChallan.LastTransferVoucherNumber = Convert.ToString(row["LASTTVNUM"]);

                    // Payment mode rule: with no bank challan number the voucher is TransferVoucher.
                    // With one, it is Cheque only when cheque number, cheque date and drawn-on
                    // bank are all present. Otherwise it is Cash.
                    if (accessChallan.BankChallanNumber != string.Empty)
                    {
                        if (accessChallan.ChequeNumber != string.Empty && accessChallan.ChequeDate != Common.DefaultDate && accessChallan.ChequeDrawnOn != string.Empty)
                        {
                            accessChallan.ModeOfPayment = ModeOfPayment.Cheque;
                        }
                        else
                        {
                            accessChallan.ModeOfPayment = ModeOfPayment.Cash;
                        }
                    }
                    else
                    {
                        accessChallan.ModeOfPayment = ModeOfPayment.TransferVoucher;
                    }

                    accessChallan.IsCompany = Common.ConvertToBoolean(row["COMPANY"]);
                    // DateOfDebit is always the default date here, so the @DATEOFDEBIT check
                    // further down never adds that parameter.
                    accessChallan.DateOfDebit = Common.DefaultDate;
                    accessChallan.TVReceiptNo = string.Empty;
                    accessChallan.TransactionReferenceNumber = Convert.ToString(row["TRN"]);
                    accessChallan.AccSerialNumber = Common.ConvertToInt(row["CHALLANDRN"]);

                    #endregion

                    //BANK
                    if (banks.FindIndex(b => b.BankCode == accessChallan.BankBSRCode) == -1)
                    {
                        AccessBank bank = new AccessBank();
                        bank.BankId = -1;
                        bank.BankName = "Bank" + no;
                        bank.BranchName = "Branch" + no;
                        bank.BankCode = accessChallan.BankBSRCode;
                        // The bank must be saved before the challan, because the challan's @BANKID
                        // comes from the id this call returns.
                        cmd.CommandText = "USP_TDS_SaveRemittingBank";
                        // The same command is reused for both procedures, so the parameters are
                        // cleared before each one to avoid leftover values from the previous call.
                        cmd.Parameters.Clear();
                        // A BankId of -1 with @ISFROMIMPORT set asks the procedure to store the
                        // placeholder bank, and its scalar result becomes the real id.
                        cmd.Parameters.Add("@BANKID", SqlDbType.Int).Value = bank.BankId;
                        cmd.Parameters.Add("@BANKNAME", SqlDbType.VarChar).Value = bank.BankName;
                        cmd.Parameters.Add("@BRANCHNAME", SqlDbType.VarChar).Value = bank.BranchName;
                        cmd.Parameters.Add("@BSRCODE", SqlDbType.VarChar).Value = bank.BankCode;
                        cmd.Parameters.Add("@ISFROMIMPORT", SqlDbType.Bit).Value = true;
                        bank.BankId = Convert.ToInt32(cmd.ExecuteScalar());
                        // Adding the bank to the shared list lets later rows with the same BSR
                        // code skip the insert.
                        banks.Add(bank);
                        no++;
                    }

                    // This lookup always finds a match, because a bank with this code either
                    // existed already or was added just above.
                    accessChallan.BankID = banks.First(b => b.BankCode == accessChallan.BankBSRCode).BankId;
                    form24Challans.Add(accessChallan);
                    cmd.CommandText = "USP_TDS_SaveChallanDetail";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
                    // The form id is sent so the procedure files this challan under Form 24.
                    cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = (short)FormType.Form24;
                    cmd.Parameters.Add("@QUARTER", SqlDbType.TinyInt).Value = (Int16)accessChallan.Quarter;
                    cmd.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = accessChallan.ChallanID;
                    cmd.Parameters.Add("@ERETURNID", SqlDbType.TinyInt).Value = accessChallan.EReturnID;
                    cmd.Parameters.Add("@LINKDEDCOUNT", SqlDbType.TinyInt).Value = accessChallan.LinkDeductionCount;
                    cmd.Parameters.Add("@ISNILCHALLAN", SqlDbType.VarChar).Value = accessChallan.IsNillChallan;
                    cmd.Parameters.Add("@ISUPDATECHALLAN", SqlDbType.TinyInt).Value = accessChallan.IsUpdateChallan;
                    // The enum value is sent as a number, so ModeOfPayment's numbering must match
                    // what the procedure expects.
                    cmd.Parameters.Add("@MODEOFPAYMENT", SqlDbType.TinyInt).Value = (Int16)accessChallan.ModeOfPayment;
                    cmd.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = accessChallan.BankChallanNumber;
                    cmd.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar).Value = accessChallan.LastBankChallanNumber;
                    cmd.Parameters.Add("@TRNVOUCHERNO", SqlDbType.VarChar).Value = accessChallan.TransferVoucherNumber;
                    cmd.Parameters.Add("@LASTTRNVOUCHERNO", SqlDbType.VarChar).Value = accessChallan.LastTransferVoucherNumber;
                    cmd.Parameters.Add("@BANKID", SqlDbType.Int).Value = accessChallan.BankID;
                    cmd.Parameters.Add("@LASTBANKID", SqlDbType.Int).Value = accessChallan.BankID;
                    // Dates equal to Common.DefaultDate are left out instead of being sent. The
                    // procedure then gets no value rather than a placeholder date in a
                    // SmallDateTime parameter.
                    if (accessChallan.ChallanPaidDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = accessChallan.ChallanPaidDate;
                    }
                    if (accessChallan.LastChallanPaidDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = accessChallan.LastChallanPaidDate;
                    }
                    if (accessChallan.DateOfDebit != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@DATEOFDEBIT", SqlDbType.SmallDateTime).Value = accessChallan.DateOfDebit;
                    }
                    cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = accessChallan.SectionID;
                    // Each double amount is sent as a Decimal parameter, and ADO.NET converts the
                    // value when the command runs.
                    cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = accessChallan.IncomeTax;
                    cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = accessChallan.Surcharge;
                    cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = accessChallan.EducationCess;
                    cmd.Parameters.Add("@INTEREST", SqlDbType.Decimal).Value = accessChallan.Interest;
                    cmd.Parameters.Add("@PENALTY", SqlDbType.Decimal).Value = accessChallan.Penalty;
                    cmd.Parameters.Add("@OTHERS", SqlDbType.Decimal).Value = accessChallan.Others;
                    cmd.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = accessChallan.TotalChallanAmount;
                    cmd.Parameters.Add("@LASTCHALLANTOTAL", SqlDbType.Decimal).Value = accessChallan.LastTotalChallanAmount;
                    cmd.Parameters.Add("@ISCOMPANY", SqlDbType.Bit).Value = accessChallan.IsCompany;
                    cmd.Parameters.Add("@CHEQUENO", SqlDbType.VarChar).Value = accessChallan.ChequeNumber;
                    // A challan without a cheque date omits @CHEQUEDATE, following the same
                    // default-date rule as the paid dates.
                    if (accessChallan.ChequeDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@CHEQUEDATE", SqlDbType.SmallDateTime).Value = accessChallan.ChequeDate;
                    }
                    cmd.Parameters.Add("@CHEQUEDRAWNON", SqlDbType.VarChar).Value = accessChallan.ChequeDrawnOn;
                    cmd.Parameters.Add("@TVRECEIPTNUMBER", SqlDbType.VarChar).Value = accessChallan.TVReceiptNo;
                    cmd.Parameters.Add("@TRANREFNO", SqlDbType.VarChar).Value = accessChallan.TransactionReferenceNumber;
                    // The procedure's scalar result is taken as the saved challan's id. A DBNull
                    // result would make Convert.ToInt32 throw.
                    accessChallan.ChallanID = Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
        }
    }
}
