/*
 * Imports Form 27 challans from an Access source into SQL Server and reads Form 16A certificate
 * details for one deductee. SaveForm27Challans reads FORM27CDR rows through GetData and turns each
 * into an AccessChallan. For each challan it makes sure a remitting bank exists for the challan's
 * BSR code, saving and caching new banks in the shared banks list, and then saves the challan with
 * the caller's SqlCommand. That method sets only CommandText and parameters, so the connection,
 * transaction and command type come from the caller. GetForm16ADetail builds its query with
 * QuoteAccessTableName bracketing the caller's table name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;

using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using System.Transactions;

namespace Jalsano.TDS.DataLayer.DataObjects.MSAccess
{
    public partial class AccessImportData
    {
        /// <summary>
        /// Resets form27Challans on every call, so it holds only the challans read in this run;
        /// banks is not reset and keeps bank codes already saved.
        /// </summary>
        private void SaveForm27Challans(SqlCommand cmd) // FORM 27
        {
            form27Challans = new List<AccessChallan>();
            // The LEFT JOIN keeps challans whose BANKBRCODE has no match in BRANCHCODE instead of
            // dropping them.
            DataTable dt = GetData("SELECT C.CHALLANDRN,C.[QUARTER],C.NILCHALLAN,C.BANKBRCODE,C.BANKCHANUM,C.LASTBANKCHANUM,C.TVNUM,C.LASTTVNUM,C.CHAVCHDATE,C.LASTCHAVCHDATE,C.[SECTION],C.INCOMETAX,C.SURCHARGE,C.EDUCESS,C.INTEREST,C.PENALTY,C.OTHERS,C.AMTDEDUCTED,C.CHEQUENO,C.CHEQUEDATE,C.DRAWNBANK,C.COMPANY,C.TRN,B.BANKID FROM FORM27CDR C LEFT JOIN BRANCHCODE B ON C.BANKBRCODE=B.BRANCHCODE");

            if (dt.Rows.Count > 0)
            {
                AccessChallan acChallan;
                int ctr;
                AccessBank accBank;
                foreach (DataRow row in dt.Rows)
                {
                    #region CHALLAN DETAILS
                    acChallan = new AccessChallan();
                    // ChallanID starts at -1 and is sent as @CHALLANID; it is replaced by the
                    // value the save procedure returns.
                    acChallan.ChallanID = -1;
                    acChallan.BranchID = branchId;
                    acChallan.ChallanSerialNo = -1;
                    acChallan.Quarter = (Quarter)Common.ConvertToInt(row["QUARTER"]);
                    acChallan.EReturnID = 0;
                    acChallan.LinkDeductionCount = 0;
                    acChallan.IsUpdateChallan = 0;
                    // A null CHALLANDRN makes Convert.ToInt32 throw, which stops the loop for all
                    // remaining rows.
                    acChallan.ChallanSerialNo = Convert.ToInt32(row["CHALLANDRN"]);
                    acChallan.IncomeTax = Common.ConvertToDouble(row["INCOMETAX"]);
                    acChallan.Surcharge = Common.ConvertToDouble(row["SURCHARGE"]);
                    acChallan.EducationCess = Common.ConvertToDouble(row["EDUCESS"]);
                    acChallan.Interest = Common.ConvertToDouble(row["INTEREST"]);
                    acChallan.Penalty = Common.ConvertToDouble(row["PENALTY"]);
                    acChallan.Others = Common.ConvertToDouble(row["OTHERS"]);
                    acChallan.TotalChallanAmount = Common.ConvertToDouble(row["AMTDEDUCTED"]);
                    acChallan.SectionID = GetSectionID(Convert.ToString(row["SECTION"]));
                    acChallan.BankID = -1;
                    acChallan.LastBankID = -1;
                    // Convert.ToString returns an empty string for DBNull, so null text columns
                    // become string.Empty, which the payment-mode checks below rely on.
                    acChallan.IsNillChallan = Convert.ToString(row["NILCHALLAN"]);
                    acChallan.ChequeNumber = Convert.ToString(row["CHEQUENO"]);
                    acChallan.ChequeDate = Common.ConvertToDateTime(row["CHEQUEDATE"]);
                    acChallan.ChequeDrawnOn = Convert.ToString(row["DRAWNBANK"]);
                    acChallan.BankBSRCode = Convert.ToString(row["BANKBRCODE"]);
                    acChallan.BankChallanNumber = Convert.ToString(row["BANKCHANUM"]);
                    acChallan.ChallanPaidDate = Common.ConvertToDateTime(row["CHAVCHDATE"]);
                    acChallan.LastChallanPaidDate = Common.ConvertToDateTime(row["LASTCHAVCHDATE"]);
                    acChallan.LastBankChallanNumber = Convert.ToString(row["LASTBANKCHANUM"]);
                    acChallan.TransferVoucherNumber = Convert.ToString(row["TVNUM"]);
                    acChallan.LastTransferVoucherNumber = Convert.ToString(row["LASTTVNUM"]);
                    // Chooses the payment mode from which columns are filled. For example,
                    // BANKCHANUM "1001" with cheque number, cheque date and drawn bank all present
                    // gives Cheque, and any one of those missing gives Cash. An empty BANKCHANUM
                    // gives TransferVoucher whatever the cheque fields hold.
                    if (acChallan.BankChallanNumber != string.Empty)
                    {
                        // A cheque date equal to Common.DefaultDate counts as no date here.
                        if (acChallan.ChequeNumber != string.Empty && acChallan.ChequeDate != Common.DefaultDate && acChallan.ChequeDrawnOn != string.Empty)
                        {
                            acChallan.ModeOfPayment = ModeOfPayment.Cheque;
                        }
                        else
                        {
                            acChallan.ModeOfPayment = ModeOfPayment.Cash;
                        }
                    }
                    else
                    {
                        acChallan.ModeOfPayment = ModeOfPayment.TransferVoucher;
                    }
                    acChallan.IsCompany = Common.ConvertToBoolean(row["COMPANY"]);
                    // DateOfDebit is always DefaultDate in this method, so the @DATEOFDEBIT
                    // parameter further down is never added.
                    acChallan.DateOfDebit = Common.DefaultDate;
                    acChallan.TVReceiptNo = string.Empty;
                    acChallan.TransactionReferenceNumber = Convert.ToString(row["TRN"]);
                    acChallan.AccSerialNumber = Common.ConvertToInt(row["CHALLANDRN"]);
                    #endregion

                    #region BANKS
                    // Looks up the BSR code in the shared banks list so each code is saved only
                    // once per list. An empty BSR code is treated as a code of its own.
                    if (banks.FindIndex(delegate(AccessBank b) { return b.BankCode == acChallan.BankBSRCode; }) == -1) //do not add if already exists
                    {
                        // ctr is set to 1 for each new bank, so each bank saved here is named
                        // Bank1 with branch Branch1.
                        ctr = 1;
                        accBank = new AccessBank();
                        accBank.BankId = -1;
                        accBank.BankName = "Bank" + ctr;
                        accBank.BranchName = "Branch" + ctr;
                        accBank.BankCode = acChallan.BankBSRCode;
                        // The bank is sent with @BANKID -1 and @ISFROMIMPORT true, and the scalar
                        // the procedure returns becomes the cached BankId.
                        cmd.CommandText = "USP_TDS_SaveRemittingBank";
                        // The same command object is reused for bank and challan saves, so
                        // clearing here keeps the previous procedure's parameters from being sent
                        // again.
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("@BANKID", SqlDbType.Int).Value = accBank.BankId;
                        cmd.Parameters.Add("@BANKNAME", SqlDbType.VarChar).Value = accBank.BankName;
                        cmd.Parameters.Add("@BRANCHNAME", SqlDbType.VarChar).Value = accBank.BranchName;
                        cmd.Parameters.Add("@BSRCODE", SqlDbType.VarChar).Value = accBank.BankCode;
                        cmd.Parameters.Add("@ISFROMIMPORT", SqlDbType.Bit).Value = true;
                        accBank.BankId = Convert.ToInt32(cmd.ExecuteScalar());
                        banks.Add(accBank);
                        ctr++;
                    }
                    // First cannot fail here because the block above adds a bank for any code not
                    // yet in the list.
                    acChallan.BankID = banks.First(delegate(AccessBank b) { return b.BankCode == acChallan.BankBSRCode; }).BankId;
                    #endregion

                    // The challan is added to the list before it is saved, while its ChallanID is
                    // still -1.
                    form27Challans.Add(acChallan);

                    cmd.CommandText = "USP_TDS_SaveChallanDetail";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = acChallan.ChallanID;
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
                    cmd.Parameters.Add("@QUARTER", SqlDbType.TinyInt).Value = (byte)acChallan.Quarter;
                    // The form type is cast to byte even though the parameter is declared as Int.
                    cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = (byte)FormType.Form27;
                    cmd.Parameters.Add("@ERETURNID", SqlDbType.TinyInt).Value = acChallan.EReturnID;
                    cmd.Parameters.Add("@LINKDEDCOUNT", SqlDbType.TinyInt).Value = acChallan.LinkDeductionCount;
                    cmd.Parameters.Add("@ISNILCHALLAN", SqlDbType.VarChar).Value = acChallan.IsNillChallan;
                    cmd.Parameters.Add("@ISUPDATECHALLAN", SqlDbType.TinyInt).Value = acChallan.IsUpdateChallan;
                    cmd.Parameters.Add("@MODEOFPAYMENT", SqlDbType.TinyInt).Value = (byte)acChallan.ModeOfPayment;
                    cmd.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = acChallan.BankChallanNumber;
                    cmd.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar).Value = acChallan.LastBankChallanNumber;
                    cmd.Parameters.Add("@TRNVOUCHERNO", SqlDbType.VarChar).Value = acChallan.TransferVoucherNumber;
                    cmd.Parameters.Add("@LASTTRNVOUCHERNO", SqlDbType.VarChar).Value = acChallan.LastTransferVoucherNumber;
                    cmd.Parameters.Add("@BANKID", SqlDbType.Int).Value = acChallan.BankID;
                    // @LASTBANKID receives BankID, not LastBankID, which stays -1.
                    cmd.Parameters.Add("@LASTBANKID", SqlDbType.Int).Value = acChallan.BankID;
                    // The date parameters are left out entirely when they equal DefaultDate rather
                    // than being sent with that value.
                    if (acChallan.ChallanPaidDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = acChallan.ChallanPaidDate;
                    }
                    if (acChallan.LastChallanPaidDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = acChallan.LastChallanPaidDate;
                    }
                    if (acChallan.DateOfDebit != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@DATEOFDEBIT", SqlDbType.SmallDateTime).Value = acChallan.DateOfDebit;
                    }
                    cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = acChallan.SectionID;
                    cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = acChallan.IncomeTax;
                    cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = acChallan.Surcharge;
                    cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = acChallan.EducationCess;
                    cmd.Parameters.Add("@INTEREST", SqlDbType.Decimal).Value = acChallan.Interest;
                    cmd.Parameters.Add("@PENALTY", SqlDbType.Decimal).Value = acChallan.Penalty;
                    cmd.Parameters.Add("@OTHERS", SqlDbType.Decimal).Value = acChallan.Others;
                    cmd.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = acChallan.TotalChallanAmount;
                    // LastTotalChallanAmount is not assigned in this method, so whatever value the
                    // new object holds is sent.
                    cmd.Parameters.Add("@LASTCHALLANTOTAL", SqlDbType.Decimal).Value = acChallan.LastTotalChallanAmount;
                    cmd.Parameters.Add("@ISCOMPANY", SqlDbType.Bit).Value = acChallan.IsCompany;
                    cmd.Parameters.Add("@CHEQUENO", SqlDbType.VarChar).Value = acChallan.ChequeNumber;
                    if (acChallan.ChequeDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@CHEQUEDATE", SqlDbType.SmallDateTime).Value = acChallan.ChequeDate;
                    }
                    cmd.Parameters.Add("@CHEQUEDRAWNON", SqlDbType.VarChar).Value = acChallan.ChequeDrawnOn;
                    cmd.Parameters.Add("@TVRECEIPTNUMBER", SqlDbType.VarChar).Value = acChallan.TVReceiptNo;
                    cmd.Parameters.Add("@TRANREFNO", SqlDbType.VarChar).Value = acChallan.TransactionReferenceNumber;
                    // ExecuteScalar's first column is taken as the saved challan's id. A null or
                    // non-numeric result makes Convert.ToInt32 throw.
                    acChallan.ChallanID = Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
        }

        // Form 16A
        public Form16A GetForm16ADetail(int serialNo, string quarter, string tableName)
        {
            // Doubles single quotes so the quarter can sit inside a quoted SQL literal, and turns
            // null into an empty string. For example, Q1' becomes Q1''.
            string safeQuarter = (quarter ?? string.Empty).Replace("'", "''");
            // serialNo is an int, so it is concatenated as plain digits. The table name goes
            // through QuoteAccessTableName, which throws before any query runs if the name is
            // empty or contains brackets.
            DataTable dt = GetData("SELECT F.TDSCERTNUM,F.REPCERTNUM,F.CERTDATE,F.CERTGIVEN,D.[SECTION] FROM " + QuoteAccessTableName(tableName) + " F INNER JOIN FORM26DDR D ON F.DEDUCTEERECNO=D.DEDUCTEERECNO AND F.QUARTER = D.QUARTER WHERE F.DEDUCTEERECNO= " + serialNo + " AND F.QUARTER='" + safeQuarter + "'");

            if (dt.Rows.Count > 0)
            {
                Form16A objForm16A = new Form16A();

                // Every row writes the same fields of one object, so with several matching rows
                // the values of the last row are returned. For example, two rows with certificate
                // numbers 5 and 7 return 7.
                foreach (DataRow row in dt.Rows)
                {
                    objForm16A.BranchID = -1;
                    objForm16A.DeductionID = -1;
                    // The column is read by the name SECTION because the query selects the
                    // qualified field D.[SECTION].
                    objForm16A.SectionID = GetSectionID(Convert.ToString(row["SECTION"]));
                    // A null TDSCERTNUM makes Convert.ToInt32 throw instead of leaving the field
                    // empty.
                    objForm16A.TDSCertificateNo = Convert.ToInt32(row["TDSCERTNUM"]);
                    objForm16A.TDSUserCertNo = Convert.ToString(row["REPCERTNUM"]);
                    objForm16A.CertificateDate = Common.ConvertToDateTime(row["CERTDATE"]);
                    objForm16A.IsCertGiven = Common.ConvertToBoolean(row["CERTGIVEN"]);
                }

                return objForm16A;
            }
            else
            {
                // Callers get null when no row matches the deductee and quarter.
                return null;
            }
        }

        /// <summary>
        /// Wraps an Access table name in square brackets for use in SQL text. For example, FORM16A
        /// becomes [FORM16A].
        /// </summary>
        private static string QuoteAccessTableName(string tableName)
        {
            // A name containing either bracket could end the bracketed name early, so such names
            // are rejected, as are null and empty names.
            if (string.IsNullOrEmpty(tableName) || tableName.IndexOfAny(new[] { '[', ']' }) >= 0)
            {
                throw new ArgumentException("Invalid table name.", "tableName");
            }
            return "[" + tableName + "]";
        }
    }
}
