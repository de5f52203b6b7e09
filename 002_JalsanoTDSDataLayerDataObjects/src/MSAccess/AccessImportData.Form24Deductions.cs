/*
 * Copies Form 24 deduction rows from an Access table into SQL Server through stored procedures,
 * saving one record per call. Rows are read in quarter order and each becomes an AccessDeduction
 * whose deductee is found in the already-loaded employees list. A row is either saved as is or,
 * when its part-payment flag is set, replaced by one record per matching row of a second Access
 * table. Each saved record takes the id returned by the procedure and is appended to the shared
 * deductions list, so employees and branchId must be filled before this runs.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Transactions;
using System.Web;

using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

#endregion

namespace Jalsano.TDS.DataLayer.DataObjects.MSAccess
{
    public partial class AccessImportData
    {
        #region 4.2 Save Form24 Deduction in SQL Server from Access.
        /// <summary>
        /// Runs every save through the one caller-supplied command, rewriting its CommandText and
        /// parameters for each record, so whatever connection and transaction that command carries
        /// covers the whole import.
        /// </summary>
        private void SaveForm24Deductions(SqlCommand cmd)
        {
            // The list is replaced on each call, so only records saved by this run remain in it.
            deductions = new List<AccessDeduction>();
            // The IIF turns a null NONDEDUCTREASON into an empty string so the string cast further
            // down never meets DBNull. ORDER BY QUARTER is required by the per-quarter counter in
            // the loop.
            DataTable dt = GetData("SELECT [QUARTER],[FORMNO],DEDUCTEERECNO,EMPSERIALNO,[MODE],LASTEMPPAN,LASTEMPPANREF,INCOMETAX,SURCHARGE,CESS,TAXDEDUCTED,AMTOFPAYMENT,AMTPAIDDATE,TAXDEDUCTEDDATE,ITRATE,SURCHARGERATE,CESSRATE,PARTPAY,IIF(ISNULL(NONDEDUCTREASON),'',NONDEDUCTREASON) AS NONDEDREASON,[SECTION],FREELYEDIT,BOOKENTRY,GROSSINGUP,UTN,PANVALIDBYITD FROM FORM24DDR ORDER BY [QUARTER]");
            // With no source rows nothing is saved and deductions stays empty.
            if (dt.Rows.Count > 0)
            {
                cmd.CommandText = "USP_TDS_SaveMSAccessDeductionDetail";
                int serialNo = 0;
                int quarter = 0;
                foreach (DataRow row in dt.Rows)
                {
                    AccessDeduction _deduction = new AccessDeduction();
                    // Numbers rows from 1 within each quarter and restarts when the quarter
                    // changes. For example, quarters 1,1,2,2,2 give 1,2,1,2,3. This only holds
                    // because the query sorts by quarter. The value is later sent as
                    // @PARTPAYMENTID.
                    if (quarter == Common.ConvertToInt(row["QUARTER"])) serialNo += 1;
                    else serialNo = 1;
                    quarter = Common.ConvertToInt(row["QUARTER"]);

                    // The -1 values mark a record not yet saved. DeductionID is replaced with the
                    // id returned by the procedure.
                    _deduction.DeductionSerialNo = -1;
                    _deduction.BranchId = branchId;
                    _deduction.FormType = FormType.Form24;
                    // The integer is cast to the enum without a range check, so an out-of-range
                    // quarter is passed on unchanged.
                    _deduction.Quarter = (Quarter)quarter;
                    _deduction.DeductionID = -1;
                    _deduction.Mode = Convert.ToString(row["MODE"]);
                    _deduction.SectionID = GetSectionID(Convert.ToString(row["SECTION"]));
                    _deduction.PaymentMade = Common.ConvertToDouble(row["AMTOFPAYMENT"]);
                    _deduction.PaymentDate = Common.ConvertToDateTime(row["AMTPAIDDATE"]);
                    _deduction.IncomeTaxRate = Common.ConvertToDouble(row["ITRATE"]);
                    _deduction.IncomeTax = Common.ConvertToDouble(row["INCOMETAX"]);
                    _deduction.SurchargeRate = Common.ConvertToDouble(row["SURCHARGERATE"]);
                    _deduction.Surcharge = Common.ConvertToDouble(row["SURCHARGE"]);
                    _deduction.EducationCessRate = Common.ConvertToDouble(row["CESSRATE"]);
                    _deduction.EducationCess = Common.ConvertToDouble(row["CESS"]);
                    _deduction.TaxDeducted = Common.ConvertToDouble(row["TAXDEDUCTED"]);
                    _deduction.IsTaxInfoEditable = Common.ConvertToBoolean(row["FREELYEDIT"]);
                    _deduction.DeductedDate = Common.ConvertToDateTime(row["TAXDEDUCTEDDATE"]);
                    // Only the exact uppercase codes A, B and C map to a reason. Every other
                    // value, including the empty string produced for nulls, maps to None.
                    switch ((string)row["NONDEDREASON"])
                    {
                        case "A": _deduction.NonDeductionReason = DeductionNonDedReason.TaxOnInterest; break;
                        case "B": _deduction.NonDeductionReason = DeductionNonDedReason.UnderCourtOrdersType1; break;
                        case "C": _deduction.NonDeductionReason = DeductionNonDedReason.UnderCourtOrdersType2; break;
                        default: _deduction.NonDeductionReason = DeductionNonDedReason.None; break;
                    }
                    // Only an exact "Y" counts as a book entry. Lowercase or empty values become
                    // false.
                    _deduction.BookEntry = Convert.ToString(row["BOOKENTRY"]) == "Y" ? true : false;
                    // Grossing-up is always false here, whatever the source row holds.
                    _deduction.GrossingUp = false;
                    _deduction.UTN = Convert.ToString(row["UTN"]);
                    _deduction.IsPANValidatedByITD = Common.ConvertToBoolean(row["PANVALIDBYITD"]);

                    // The Original values are read from the same columns as the current ones, so
                    // at import each figure and its original are equal.
                    _deduction.OriginalIncomeTax = Common.ConvertToDouble(row["INCOMETAX"]);
                    _deduction.OriginalSurcharge = Common.ConvertToDouble(row["SURCHARGE"]);
                    _deduction.OriginalEducationCess = Common.ConvertToDouble(row["CESS"]);
                    _deduction.OriginalTaxDeducted = Common.ConvertToDouble(row["TAXDEDUCTED"]);
                    _deduction.OriginalPaymentMade = Common.ConvertToDouble(row["AMTOFPAYMENT"]);

                    // The employee is matched on EMPSERIALNO, while DEDUCTEERECNO becomes the
                    // record's own serial. First throws InvalidOperationException when no loaded
                    // employee has that serial, and that stops the import at this row.
                    _deduction.DeducteeID = employees.First(x => x.AccSerialNumber == Common.ConvertToInt(row["EMPSERIALNO"])).DeducteeID;
                    _deduction.AccSerialNumber = Common.ConvertToInt(row["DEDUCTEERECNO"]);

                    // A row that is not split is saved as part-payment number 1.
                    _deduction.AccPartPaymentSerialNo = 1;
                    // A split row is not saved itself. Only its part rows are saved. If the part
                    // table has no rows for it, nothing is saved for that deduction.
                    if (Common.ConvertToBoolean(row["PARTPAY"]))
                    {
                        // The record number is converted to int and formatted with the invariant
                        // culture before it is concatenated, so the filter text holds digits only.
                        DataTable dtPartPay = GetData("SELECT DEDUCTEERECNO,AMOUNT,PARTPAYRECNUM,INCOMETAX,SURCHARGE,CESS FROM FORM16A24 WHERE DEDUCTEERECNO = " + Common.ConvertToInt(row["DEDUCTEERECNO"]).ToString(CultureInfo.InvariantCulture));
                        if (dtPartPay.Rows.Count > 0)
                        {
                            foreach (DataRow r in dtPartPay.Rows)
                            {
                                AccessDeduction _partPay = new AccessDeduction();
                                _partPay.BranchId = _deduction.BranchId;
                                _partPay.FormType = _deduction.FormType;
                                _partPay.Quarter = _deduction.Quarter;
                                _partPay.DeductionID = -1;
                                _partPay.DeducteeID = _deduction.DeducteeID;
                                _partPay.Mode = _deduction.Mode;
                                _partPay.SectionID = _deduction.SectionID;
                                _partPay.AccPartPaymentSerialNo = Common.ConvertToInt(r["PARTPAYRECNUM"]);
                                // Gives each part the share of the parent payment that its tax is
                                // of the parent tax. The *100 and /100 cancel out, leaving AMOUNT
                                // / TAXDEDUCTED * AMTOFPAYMENT. For example, part tax 300, total
                                // tax 1000 and payment 50000 give 15000. Because this is double
                                // arithmetic, a zero parent tax produces Infinity or NaN rather
                                // than an exception.
                                _partPay.PaymentMade = Common.ConvertToDouble(r["AMOUNT"]) * 100 / Common.ConvertToDouble(row["TAXDEDUCTED"]) / 100 * Common.ConvertToDouble(row["AMTOFPAYMENT"]);
                                _partPay.PaymentDate = _deduction.PaymentDate;
                                _partPay.IncomeTaxRate = _deduction.IncomeTaxRate; 
                                // The tax components come from the part row. The rates, dates and
                                // flags are copied from the parent.
                                _partPay.IncomeTax = Common.ConvertToDouble(r["INCOMETAX"]);
                                _partPay.SurchargeRate = _deduction.SurchargeRate;
                                _partPay.Surcharge = Common.ConvertToDouble(r["SURCHARGE"]);
                                _partPay.EducationCessRate = _deduction.EducationCessRate;
                                _partPay.EducationCess = Common.ConvertToDouble(r["CESS"]);
                                _partPay.TaxDeducted = Common.ConvertToDouble(r["AMOUNT"]);
                                _partPay.IsTaxInfoEditable = _deduction.IsTaxInfoEditable;
                                _partPay.DeductedDate = _deduction.DeductedDate;
                                _partPay.NonDeductionReason = _deduction.NonDeductionReason;
                                _partPay.BookEntry = _deduction.BookEntry;
                                _partPay.GrossingUp = _deduction.GrossingUp;
                                _partPay.UTN = _deduction.UTN;
                                _partPay.IsPANValidatedByITD = _deduction.IsPANValidatedByITD;

                                // The Original fields of every part hold the parent's full totals,
                                // not the part's own amounts, so all parts of one parent carry
                                // identical original figures.
                                _partPay.OriginalIncomeTax = _deduction.IncomeTax;
                                _partPay.OriginalSurcharge = _deduction.Surcharge;
                                _partPay.OriginalEducationCess = _deduction.EducationCess;
                                _partPay.OriginalTaxDeducted = _deduction.TaxDeducted;
                                _partPay.OriginalPaymentMade = _deduction.PaymentMade;
                                // All parts of one parent share the parent's serial and are told
                                // apart only by AccPartPaymentSerialNo.
                                _partPay.AccSerialNumber = _deduction.AccSerialNumber;

                                #region Save Data
                                // Each branch sets its own procedure name, because the other
                                // branch may have changed it while handling an earlier row.
                                cmd.CommandText = "USP_TDS_SaveMSAccessPartPaymentDetail";
                                // Clearing is needed because the command is reused. Adding a
                                // parameter name that already exists would send duplicates to the
                                // procedure.
                                cmd.Parameters.Clear();
                                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
                                cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = (short)_partPay.FormType;
                                cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (short)_partPay.Quarter;
                                cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = _partPay.DeductionID;
                                cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = _partPay.DeducteeID;
                                // EReturnID and TaxDeductedRate (sent as @TAXRATE) are never
                                // assigned in this method, so whatever the object already holds is
                                // what gets sent.
                                cmd.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = _partPay.EReturnID;
                                cmd.Parameters.Add("@MODE", SqlDbType.Char).Value = _partPay.Mode;
                                cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = _partPay.SectionID;
                                cmd.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = _partPay.PaymentMade;
                                cmd.Parameters.Add("@PAYMENTDATE", SqlDbType.SmallDateTime).Value = _partPay.PaymentDate;
                                cmd.Parameters.Add("@INCOMETAXRATE", SqlDbType.Decimal).Value = _partPay.IncomeTaxRate;
                                cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = _partPay.IncomeTax;
                                cmd.Parameters.Add("@SURCHARGERATE", SqlDbType.Decimal).Value = _partPay.SurchargeRate;
                                cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = _partPay.Surcharge;
                                cmd.Parameters.Add("@EDUCATIONCESSRATE", SqlDbType.Decimal).Value = _partPay.EducationCessRate;
                                cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = _partPay.EducationCess;
                                cmd.Parameters.Add("@TAXRATE", SqlDbType.Decimal).Value = _partPay.TaxDeductedRate;
                                cmd.Parameters.Add("@TOTALDEDUCTED", SqlDbType.Decimal).Value = _partPay.TaxDeducted;
                                cmd.Parameters.Add("@ISTAXINFOEDITABLE", SqlDbType.Bit).Value = _partPay.IsTaxInfoEditable;
                                // @DEDUCTEDDATE is left out when the date equals
                                // Common.DefaultDate, so the procedure's handling of a missing
                                // date applies. The test reads the parent's date, which the part
                                // copied.
                                if (_deduction.DeductedDate != Common.DefaultDate)
                                {
                                    cmd.Parameters.Add("@DEDUCTEDDATE", SqlDbType.SmallDateTime).Value = _partPay.DeductedDate;
                                }
                                cmd.Parameters.Add("@NONDEDREASON", SqlDbType.TinyInt).Value = (short)_partPay.NonDeductionReason;
                                cmd.Parameters.Add("@ISBOOKENTRY", SqlDbType.Bit).Value = _partPay.BookEntry;
                                cmd.Parameters.Add("@ISGROSSINGUP", SqlDbType.Bit).Value = _partPay.GrossingUp;
                                cmd.Parameters.Add("@UTN", SqlDbType.Char).Value = _partPay.UTN;
                                cmd.Parameters.Add("@ISPANVALIDBYITD", SqlDbType.Bit).Value = _partPay.IsPANValidatedByITD;

                                cmd.Parameters.Add("@ORGINCOMETAX", SqlDbType.Decimal).Value = _partPay.OriginalIncomeTax;
                                cmd.Parameters.Add("@ORGSURCHARGE", SqlDbType.Decimal).Value = _partPay.OriginalSurcharge;
                                cmd.Parameters.Add("@ORGEDUCATIONCESS", SqlDbType.Decimal).Value = _partPay.OriginalEducationCess;
                                cmd.Parameters.Add("@ORGTOTALDEDUCTED", SqlDbType.Decimal).Value = _partPay.OriginalTaxDeducted;
                                cmd.Parameters.Add("@ORGPAYMENTMADE", SqlDbType.Decimal).Value = _partPay.OriginalPaymentMade;

                                // Every part of one parent gets the same value here: the row's
                                // position within its quarter, not PARTPAYRECNUM.
                                cmd.Parameters.Add("@PARTPAYMENTID", SqlDbType.Int).Value = serialNo;

                                // The procedure's scalar result becomes the part's id before the
                                // part is added to the shared list.
                                _partPay.DeductionID = Common.ConvertToInt(cmd.ExecuteScalar());
                                deductions.Add(_partPay);
                                #endregion
                            }
                        }
                    }
                    else
                    {
                        #region Save Data

                        // Resets the procedure name, which the part-payment branch may have
                        // switched on a previous row.
                        cmd.CommandText = "USP_TDS_SaveMSAccessDeductionDetail";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
                        cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = (short)_deduction.FormType;
                        cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (short)_deduction.Quarter;
                        cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = _deduction.DeductionID;
                        cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = _deduction.DeducteeID;
                        cmd.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = _deduction.EReturnID;
                        cmd.Parameters.Add("@MODE", SqlDbType.Char).Value = _deduction.Mode;
                        cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = _deduction.SectionID;
                        cmd.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = _deduction.PaymentMade;
                        cmd.Parameters.Add("@PAYMENTDATE", SqlDbType.SmallDateTime).Value = _deduction.PaymentDate;
                        cmd.Parameters.Add("@INCOMETAXRATE", SqlDbType.Decimal).Value = _deduction.IncomeTaxRate;
                        cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = _deduction.IncomeTax;
                        cmd.Parameters.Add("@SURCHARGERATE", SqlDbType.Decimal).Value = _deduction.SurchargeRate;
                        cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = _deduction.Surcharge;
                        cmd.Parameters.Add("@EDUCATIONCESSRATE", SqlDbType.Decimal).Value = _deduction.EducationCessRate;
                        cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = _deduction.EducationCess;
                        cmd.Parameters.Add("@TAXRATE", SqlDbType.Decimal).Value = _deduction.TaxDeductedRate;
                        cmd.Parameters.Add("@TOTALDEDUCTED", SqlDbType.Decimal).Value = _deduction.TaxDeducted;
                        cmd.Parameters.Add("@ISTAXINFOEDITABLE", SqlDbType.Bit).Value = _deduction.IsTaxInfoEditable;
                        // Same rule as for parts: a default date is sent by leaving the parameter
                        // out.
                        if (_deduction.DeductedDate != Common.DefaultDate)
                        {
                            cmd.Parameters.Add("@DEDUCTEDDATE", SqlDbType.SmallDateTime).Value = _deduction.DeductedDate;
                        }
                        cmd.Parameters.Add("@NONDEDREASON", SqlDbType.TinyInt).Value = (short)_deduction.NonDeductionReason;
                        cmd.Parameters.Add("@ISBOOKENTRY", SqlDbType.Bit).Value = _deduction.BookEntry;
                        cmd.Parameters.Add("@ISGROSSINGUP", SqlDbType.Bit).Value = _deduction.GrossingUp;
                        cmd.Parameters.Add("@UTN", SqlDbType.Char).Value = _deduction.UTN;
                        cmd.Parameters.Add("@ISPANVALIDBYITD", SqlDbType.Bit).Value = _deduction.IsPANValidatedByITD;

                        cmd.Parameters.Add("@ORGINCOMETAX", SqlDbType.Decimal).Value = _deduction.OriginalIncomeTax;
                        cmd.Parameters.Add("@ORGSURCHARGE", SqlDbType.Decimal).Value = _deduction.OriginalSurcharge;
                        cmd.Parameters.Add("@ORGEDUCATIONCESS", SqlDbType.Decimal).Value = _deduction.OriginalEducationCess;
                        cmd.Parameters.Add("@ORGTOTALDEDUCTED", SqlDbType.Decimal).Value = _deduction.OriginalTaxDeducted;
                        cmd.Parameters.Add("@ORGPAYMENTMADE", SqlDbType.Decimal).Value = _deduction.OriginalPaymentMade;

                        // The running position within the quarter, so an unsplit row is numbered
                        // by its place among the quarter's rows.
                        cmd.Parameters.Add("@PARTPAYMENTID", SqlDbType.Int).Value = serialNo;

                        // The id returned by the procedure replaces the -1 placeholder before the
                        // record is kept in deductions.
                        _deduction.DeductionID = Common.ConvertToInt(cmd.ExecuteScalar());
                        deductions.Add(_deduction);
                        #endregion
                    }
                }
            }
        }
        #endregion
    }
}
