/*
 * Imports challan rows from the Access table FORM26CDR into SQL Server for Form 26, one row at a
 * time. For each row it fills an AccessChallan from the Access columns and works out the payment
 * mode. It then makes sure a remitting bank with the row's BSR code exists, saving one through
 * USP_TDS_SaveRemittingBank when the in-memory banks list has none, and finally saves the challan
 * through USP_TDS_SaveChallanDetail. One SqlCommand supplied by the caller is reused for both
 * procedures, so its text and parameters are reset before each call. The branchId, banks and
 * form26Challans members are shared with the rest of the partial class, and form26Challans is
 * rebuilt from empty on every call.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
#endregion Using Directives

namespace Jalsano.TDS.DataLayer.DataObjects.MSAccess
{
    /// <summary>
    /// Imports MS Access based TDS software database
    /// </summary>
    public partial class AccessImportData
    {
        #region Private Methods


        /// <summary>
        /// Saves data to the table 'form26challans' (Form No 2)
        /// </summary>
        /// <param name="cmd">Command object</param>
        private void SaveForm26Challans(SqlCommand cmd)
        {
            // Replaced rather than cleared, so each call starts from an empty list; if the Access
            // table has no rows it stays empty but is not null.
            this.form26Challans = new List<AccessChallan>();
            // The left join keeps challans whose BANKBRCODE has no match in BRANCHCODE, so they
            // are still imported.
            DataTable dtchallan = GetData(@"SELECT C.CHALLANDRN,C.[QUARTER],C.NILCHALLAN,C.BANKBRCODE,C.BANKCHANUM,
C.LASTBANKCHANUM,C.TVNUM,C.LASTTVNUM,C.CHAVCHDATE,C.LASTCHAVCHDATE,C.[SECTION],C.INCOMETAX,C.SURCHARGE,C.EDUCESS,C.INTEREST,
C.PENALTY,C.OTHERS,C.AMTDEDUCTED,C.CHEQUENO,C.CHEQUEDATE,C.DRAWNBANK,C.COMPANY,C.TRN,B.BANKID FROM FORM26CDR C
LEFT JOIN BRANCHCODE B ON C.BANKBRCODE=B.BRANCHCODE");
            if (dtchallan.Rows.Count > 0)
            {
                foreach (DataRow row in dtchallan.Rows)
                {
                    AccessChallan cd = new AccessChallan();

                    // ChallanId will be automatically populated with auto increment identity field
                    cd.ChallanID = -1;
                    cd.BranchID = this.branchId;
                    cd.ChallanSerialNo = -1;
                    // The enum cast does not check that the number is a defined Quarter member;
                    // whatever integer is stored becomes the Quarter value and is later sent as
                    // @QUARTER.
                    cd.Quarter = (Quarter)Common.ConvertToInt(row["QUARTER"]);
                    cd.EReturnID = 0;
                    cd.LinkDeductionCount = 0;
                    cd.IsUpdateChallan = 0;
                    // Replaces the -1 set above; Convert.ToInt32 needs CHALLANDRN to hold a
                    // number, since it throws on DBNull or on non-numeric text.
                    cd.ChallanSerialNo = Convert.ToInt32(row["CHALLANDRN"]);
                    cd.IncomeTax = Common.ConvertToDouble(row["INCOMETAX"]);
                    cd.Surcharge = Common.ConvertToDouble(row["SURCHARGE"]);
                    cd.EducationCess = Common.ConvertToDouble(row["EDUCESS"]);
                    cd.Interest = Common.ConvertToDouble(row["INTEREST"]);
                    cd.Penalty = Common.ConvertToDouble(row["PENALTY"]);
                    cd.Others = Common.ConvertToDouble(row["OTHERS"]);
                    cd.TotalChallanAmount = Common.ConvertToDouble(row["AMTDEDUCTED"]);
                    cd.SectionID = GetSectionID(Convert.ToString(row["SECTION"]));
                    cd.BankID = -1;
                    cd.LastBankID = -1;
                    // Convert.ToString turns a DBNull column into an empty string, so missing
                    // Access text values here and below become string.Empty, which the
                    // payment-mode test depends on.
                    cd.IsNillChallan = Convert.ToString(row["NILCHALLAN"]);
                    cd.ChequeNumber = Convert.ToString(row["CHEQUENO"]);
                    cd.ChequeDate = Common.ConvertToDateTime(row["CHEQUEDATE"]);
                    cd.ChequeDrawnOn = Convert.ToString(row["DRAWNBANK"]);
                    cd.BankBSRCode = Convert.ToString(row["BANKBRCODE"]);
                    cd.BankChallanNumber = Convert.ToString(row["BANKCHANUM"]);
                    cd.ChallanPaidDate = Common.ConvertToDateTime(row["CHAVCHDATE"]);
                    cd.LastChallanPaidDate = Common.ConvertToDateTime(row["LASTCHAVCHDATE"]);
                    cd.LastBankChallanNumber = Convert.ToString(row["LASTBANKCHANUM"]);
                    cd.TransferVoucherNumber = Convert.ToString(row["TVNUM"]);
                    cd.LastTransferVoucherNumber = Convert.ToString(row["LASTTVNUM"]);
                    // Payment mode is derived from which fields are filled: a bank challan number
                    // with cheque number, cheque date and drawn-on bank gives Cheque; a
                    // bank challan number alone, or with any cheque field blank, gives Cash; no
                    // bank challan number gives TransferVoucher.
                    if (cd.BankChallanNumber != string.Empty)
                    {
                        // A cheque date equal to Common.DefaultDate counts as not given, the same
                        // test used below to leave date parameters out.
                        if (cd.ChequeNumber != string.Empty && cd.ChequeDate != Jalsano.Framework.Common.DefaultDate && cd.ChequeDrawnOn != string.Empty)
                        {
                            cd.ModeOfPayment = ModeOfPayment.Cheque;
                        }
                        else
                        {
                            cd.ModeOfPayment = ModeOfPayment.Cash;
                        }
                    }
                    else
                    {
                        cd.ModeOfPayment = ModeOfPayment.TransferVoucher;
                    }
                    cd.IsCompany = Common.ConvertToBoolean(row["COMPANY"]);
                    // Always DefaultDate here, so the @DATEOFDEBIT parameter below is never added
                    // for imported challans.
                    cd.DateOfDebit = Common.DefaultDate;
                    cd.TVReceiptNo = string.Empty;
                    cd.TransactionReferenceNumber = Convert.ToString(row["TRN"]);
                    // Keeps the Access row number alongside ChallanSerialNo.
                    cd.AccSerialNumber = Common.ConvertToInt(row["CHALLANDRN"]);

                    // if we dont have to bank add it
                    int index1 = banks.FindIndex(p => p.BankCode == cd.BankBSRCode);
                    // Banks are matched by BSR code alone; for example, if rows 1 and 3 carry the
                    // same code, row 1 saves a new bank and row 3 reuses its id from the list
                    // without another database call.
                    if (index1 == -1)
                    {
                        // add banks, resetting ID to -1 makes different id everytime
                        int z = 1;
                        AccessBank ba = new AccessBank();
                        // A -1 id asks the save procedure for a new bank; the id it returns
                        // replaces this value below.
                        ba.BankId = -1;
                        ba.BankName = "Bank" + z;
                        ba.BranchName = "Branch" + z;
                        ba.BankCode = cd.BankBSRCode;

                        // save it
                        cmd.CommandText = "USP_TDS_SaveRemittingBank";
                        // The shared command may still hold the previous procedure's parameters,
                        // so they are cleared before this call's set is added.
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("@BANKID", SqlDbType.Int).Value = ba.BankId;

                        cmd.Parameters.Add("@BANKNAME", SqlDbType.VarChar).Value = ba.BankName;
                        cmd.Parameters.Add("@BRANCHNAME", SqlDbType.VarChar).Value = ba.BranchName;
                        cmd.Parameters.Add("@BSRCODE", SqlDbType.VarChar).Value = ba.BankCode;
                        cmd.Parameters.Add("@ISFROMIMPORT", SqlDbType.Bit).Value = true;

                        // Stored on the bank before it joins the list, so later lookups by BSR
                        // code get the database id rather than -1.
                        ba.BankId = Convert.ToInt32(cmd.ExecuteScalar());

                        banks.Add(ba);
                        z++;
                    }
                    // Cannot fail, because the bank was either already in the list or was just
                    // added above.
                    cd.BankID = banks.First(p => p.BankCode == cd.BankBSRCode).BankId;
                    form26Challans.Add(cd);

                    #region Challan Details

                    // save it
                    cmd.CommandText = "USP_TDS_SaveChallanDetail";
                    // Cleared again because the command may have just run the bank procedure or
                    // the previous row's challan save.
                    cmd.Parameters.Clear();
                    // Sent as -1; the procedure returns the identity of the saved challan, which
                    // is read back at the end of the loop body.
                    cmd.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = cd.ChallanID;
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = this.branchId;
                    cmd.Parameters.Add("@QUARTER", SqlDbType.TinyInt).Value = (short)cd.Quarter;
                    // The challan procedure takes the form type as a parameter, Form26 for every
                    // row here.
                    cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = (short)FormType.Form26;
                    cmd.Parameters.Add("@ERETURNID", SqlDbType.TinyInt).Value = cd.EReturnID;
                    cmd.Parameters.Add("@LINKDEDCOUNT", SqlDbType.TinyInt).Value = cd.LinkDeductionCount;
                    cmd.Parameters.Add("@ISNILCHALLAN", SqlDbType.VarChar).Value = cd.IsNillChallan;
                    cmd.Parameters.Add("@ISUPDATECHALLAN", SqlDbType.TinyInt).Value = cd.IsUpdateChallan;
                    cmd.Parameters.Add("@MODEOFPAYMENT", SqlDbType.TinyInt).Value = (short)cd.ModeOfPayment;
                    cmd.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = cd.BankChallanNumber;
                    cmd.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar).Value = cd.LastBankChallanNumber;
                    cmd.Parameters.Add("@TRNVOUCHERNO", SqlDbType.VarChar).Value = cd.TransferVoucherNumber;
                    cmd.Parameters.Add("@LASTTRNVOUCHERNO", SqlDbType.VarChar).Value = cd.LastTransferVoucherNumber;
                    cmd.Parameters.Add("@BANKID", SqlDbType.Int).Value = cd.BankID;
                    cmd.Parameters.Add("@LASTBANKID", SqlDbType.Int).Value = cd.BankID;
                    // Date parameters are added only when the value is not DefaultDate, so an
                    // unset date is not sent at all and is left to the procedure's handling of a
                    // missing parameter.
                    if (cd.ChallanPaidDate != Common.DefaultDate)
                        cmd.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = cd.ChallanPaidDate;
                    if (cd.LastChallanPaidDate != Common.DefaultDate)
                        cmd.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = cd.LastChallanPaidDate;
                    if (cd.DateOfDebit != Common.DefaultDate)
                        cmd.Parameters.Add("@DATEOFDEBIT", SqlDbType.SmallDateTime).Value = cd.DateOfDebit;
                    cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = cd.SectionID;
                    cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = cd.IncomeTax;
                    cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = cd.Surcharge;
                    cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = cd.EducationCess;
                    cmd.Parameters.Add("@INTEREST", SqlDbType.Decimal).Value = cd.Interest;
                    cmd.Parameters.Add("@PENALTY", SqlDbType.Decimal).Value = cd.Penalty;
                    cmd.Parameters.Add("@OTHERS", SqlDbType.Decimal).Value = cd.Others;
                    cmd.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = cd.TotalChallanAmount;
                    cmd.Parameters.Add("@LASTCHALLANTOTAL", SqlDbType.Decimal).Value = cd.LastTotalChallanAmount;
                    cmd.Parameters.Add("@ISCOMPANY", SqlDbType.Bit).Value = cd.IsCompany;
                    cmd.Parameters.Add("@CHEQUENO", SqlDbType.VarChar).Value = cd.ChequeNumber;
                    // The same rule applies to the cheque date, which is often unset for Cash and
                    // TransferVoucher challans.
                    if (cd.ChequeDate != Common.DefaultDate)
                        cmd.Parameters.Add("@CHEQUEDATE", SqlDbType.SmallDateTime).Value = cd.ChequeDate;
                    cmd.Parameters.Add("@CHEQUEDRAWNON", SqlDbType.VarChar).Value = cd.ChequeDrawnOn;
                    cmd.Parameters.Add("@TVRECEIPTNUMBER", SqlDbType.VarChar).Value = cd.TVReceiptNo;
                    cmd.Parameters.Add("@TRANREFNO", SqlDbType.VarChar).Value = cd.TransactionReferenceNumber;
                    // for identity. This is the challan id which we get back
                    cd.ChallanID = Convert.ToInt32(cmd.ExecuteScalar());
                    #endregion Challan Details
                }
            }
        }

        #endregion Private Methods
    }
}
