/*
 * Imports Form 26 deduction rows from the Access FORM26DDR table into SQL Server, with one
 * stored-procedure call per saved record. SaveForm26Deductions reads the rows in quarter order
 * through GetData and maps each one to an AccessDeduction. A row is saved whole, or, when it is
 * flagged as part-paid, one record is saved per matching FORM16A26 row instead. The caller's
 * SqlCommand is reused for every call, so its parameters are cleared and rebuilt each time. The
 * method relies on the shared nonEmps list already holding the imported deductees, and it refills
 * the shared form26Deductions list with each saved record and the id the procedure returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using System.Transactions;


namespace Jalsano.TDS.DataLayer.DataObjects.MSAccess
{
    public partial class AccessImportData
    {
        #region Form-26 Q

        /// <summary>
        /// Runs every insert on the given command; the command's connection and any transaction
        /// come from the caller, and this method only changes its text and parameters. Records
        /// saved before a failing row have already been executed on cmd when the exception leaves
        /// this method.
        /// </summary>
        private void SaveForm26Deductions(SqlCommand cmd)
        {
            // Replaced on every call, so the list holds only the records saved by this run.
            form26Deductions = new List<AccessDeduction>();
            // Assigned fresh for each row or part inside the loops, so no object is shared between
            // two saved records.
            AccessDeduction deduction;
            DataTable dtPartPaymnts;
            AccessDeduction partPayment;

            // ORDER BY [QUARTER] is what the per-quarter counter below depends on.
            // IIF(ISNULL(...)) turns a missing reason into an empty string so the string cast in
            // the switch does not fail on DBNull.
            DataTable dtF26Ddeductions = GetData(
                @"SELECT [QUARTER],[FORMNO],DEDUCTEEID,DEDUCTEERECNO,[MODE],LASTDEDPAN,LASTDEDPANREF,INCOMETAX,SURCHARGE,CESS,TAXDEDUCTED,AMTOFPAYMENT,AMTPAIDDATE,TAXDEDUCTEDDATE,ITRATE,SURCHARGERATE,CESSRATE,TAXRATE,PARTPAY,IIF(ISNULL(NONDEDUCTREASON),'',NONDEDUCTREASON) AS NONDEDREASON,[SECTION],FREELYEDIT,BOOKENTRY,GROSSINGUP,UTN,PANVALIDBYITD FROM FORM26DDR ORDER BY [QUARTER]");
            // With no rows nothing is saved and form26Deductions stays empty.
            if (dtF26Ddeductions.Rows.Count > 0)
            {
                cmd.CommandText = "USP_TDS_SaveMSAccessDeductionDetail";
                // partPaymntID numbers rows within one quarter starting at 1; quarter remembers
                // the previous row's quarter and starts at 0.
                int partPaymntID = 0;
                int quarter = 0;
                foreach (DataRow row in dtF26Ddeductions.Rows)
                {
                    deduction = new AccessDeduction();
                    // Example: quarters 1, 1, 1, 2 give counters 1, 2, 3, 1. The counter only
                    // restarts once per quarter because the query sorts by quarter; rows arriving
                    // as 1, 2, 1 would restart at every change.
                    if (quarter != Common.ConvertToInt(row["QUARTER"]))
                        partPaymntID = 1;
                    else
                        partPaymntID = ++partPaymntID;
                    quarter = Common.ConvertToInt(row["QUARTER"]);

                    deduction.BranchId = branchId;
                    deduction.FormType = FormType.Form26;
                    // The number is cast straight to the Quarter enum, so a value with no matching
                    // member is kept as its raw number.
                    deduction.Quarter = (Quarter)Common.ConvertToInt(row["QUARTER"]);
                    // -1 is sent to the procedure as DEDUCTIONID; the value the procedure returns
                    // replaces it after the insert.
                    deduction.DeductionID = -1;
                    deduction.Mode = Convert.ToString(row["MODE"]);
                    deduction.SectionID = GetSectionID(Convert.ToString(row["SECTION"]));
                    deduction.PaymentMade = Common.ConvertToDouble(row["AMTOFPAYMENT"]);
                    deduction.PaymentDate = Common.ConvertToDateTime(row["AMTPAIDDATE"]);
                    deduction.IncomeTaxRate = Common.ConvertToDouble(row["ITRATE"]);
                    deduction.IncomeTax = Common.ConvertToDouble(row["INCOMETAX"]);
                    deduction.SurchargeRate = Common.ConvertToDouble(row["SURCHARGERATE"]);
                    deduction.Surcharge = Common.ConvertToDouble(row["SURCHARGE"]);
                    deduction.EducationCessRate = Common.ConvertToDouble(row["CESSRATE"]);
                    deduction.EducationCess = Common.ConvertToDouble(row["CESS"]);
                    deduction.TaxDeductedRate = Common.ConvertToDouble(row["TAXRATE"]);
                    deduction.TaxDeducted = Common.ConvertToDouble(row["TAXDEDUCTED"]);
                    deduction.IsTaxInfoEditable = Common.ConvertToBoolean(row["FREELYEDIT"]);
                    deduction.DeductedDate = Common.ConvertToDateTime(row["TAXDEDUCTEDDATE"]);

                    // Only the five listed codes map to a reason; any other code, including the
                    // empty string produced by the query for a null, becomes None. The match is
                    // case-sensitive, so lowercase codes also become None.
                    switch ((string)row["NONDEDREASON"])
                    {
                        case "A":
                            deduction.NonDeductionReason = NonDeductionReason.AmountLessThanOrEqualTo5000;
                            break;
                        case "B":
                            deduction.NonDeductionReason = NonDeductionReason.AmountInKind;
                            break;
                        case "C":
                            deduction.NonDeductionReason = NonDeductionReason.ExemptedInvestments;
                            break;
                        case "T":
                            deduction.NonDeductionReason = NonDeductionReason.CashlessFacilities;
                            break;
                        case "Y":
                            deduction.NonDeductionReason = NonDeductionReason.PerquisteInKindValue;
                            break;
                        default:
                            deduction.NonDeductionReason = NonDeductionReason.None;
                            break;
                    }

                    deduction.BookEntry = Common.ConvertToBoolean(row["BOOKENTRY"]);
                    // The GROSSINGUP column is selected but not read; every imported record is
                    // saved with grossing-up off.
                    deduction.GrossingUp = false;
                    deduction.UTN = Convert.ToString(row["UTN"]);
                    deduction.IsPANValidatedByITD = Common.ConvertToBoolean(row["PANVALIDBYITD"]);

                    // The Original amounts are read from the same columns as the current amounts,
                    // so a freshly imported whole deduction has identical original and current
                    // values.
                    deduction.OriginalIncomeTax = Common.ConvertToDouble(row["INCOMETAX"]);
                    deduction.OriginalSurcharge = Common.ConvertToDouble(row["SURCHARGE"]);
                    deduction.OriginalEducationCess = Common.ConvertToDouble(row["CESS"]);
                    deduction.OriginalTaxDeducted = Common.ConvertToDouble(row["TAXDEDUCTED"]);
                    deduction.OriginalPaymentMade = Common.ConvertToDouble(row["AMTOFPAYMENT"]);

                    // First throws InvalidOperationException when no entry in nonEmps has this
                    // Access deductee id, which stops the import at this row; nonEmps must
                    // therefore be filled before this method runs.
                    deduction.DeducteeID = nonEmps.First(bo => bo.AccDeducteeID == Common.ConvertToInt(row["DEDUCTEEID"])).DeducteeID;

                    deduction.AccSerialNumber = Common.ConvertToInt(row["DEDUCTEERECNO"]);
                    // A deduction saved whole counts as part 1; part payments below take their
                    // number from PARTPAYRECNUM instead.
                    deduction.AccPartPaymentSerialNo = 1;

                    // A part-paid row is never saved itself, only its FORM16A26 parts are. If no
                    // parts are found, nothing is saved or listed for this row.
                    if (Common.ConvertToBoolean(row["PARTPAY"]))
                    {
                        // Parts are matched on the Access record number alone, so every FORM16A26
                        // row carrying this DEDUCTEERECNO becomes a record of this deduction.
                        dtPartPaymnts = GetData("SELECT AMOUNT,PARTPAYRECNUM,INCOMETAX,SURCHARGE,CESS FROM FORM16A26 WHERE DEDUCTEERECNO = " + Common.ConvertToInt(row["DEDUCTEERECNO"]));
                        if (dtPartPaymnts.Rows.Count > 0)
                        {
                            foreach (DataRow partRow in dtPartPaymnts.Rows)
                            {
                                partPayment = new AccessDeduction();

                                // Fields that do not vary by part are copied from the parent
                                // deduction built above.
                                partPayment.BranchId = deduction.BranchId;
                                partPayment.FormType = deduction.FormType;
                                partPayment.Quarter = deduction.Quarter;
                                partPayment.DeductionID = -1;
                                partPayment.DeducteeID = deduction.DeducteeID;
                                partPayment.Mode = deduction.Mode;
                                partPayment.SectionID = deduction.SectionID;
                                partPayment.AccPartPaymentSerialNo = Common.ConvertToInt(partRow["PARTPAYRECNUM"]);
                                // The payment is prorated by the part's share of the tax deducted:
                                // the * 100 and / 100 cancel, leaving AMOUNT / TAXDEDUCTED *
                                // AMTOFPAYMENT. Example: AMOUNT 250, TAXDEDUCTED 1000,
                                // AMTOFPAYMENT 10000 gives 25000 / 1000 = 25, / 100 = 0.25, *
                                // 10000 = 2500. With TAXDEDUCTED 0 the double division does not
                                // throw here but yields Infinity or NaN.
                                partPayment.PaymentMade = Common.ConvertToDouble(partRow["AMOUNT"]) * 100 / Common.ConvertToDouble(row["TAXDEDUCTED"]) / 100 * Common.ConvertToDouble(row["AMTOFPAYMENT"]);
                                partPayment.PaymentDate = deduction.PaymentDate;
                                partPayment.IncomeTaxRate = deduction.IncomeTaxRate;
                                partPayment.IncomeTax = Common.ConvertToDouble(partRow["INCOMETAX"]);
                                partPayment.SurchargeRate = deduction.SurchargeRate;
                                partPayment.Surcharge = Common.ConvertToDouble(partRow["SURCHARGE"]);
                                partPayment.EducationCessRate = deduction.EducationCessRate;
                                partPayment.EducationCess = Common.ConvertToDouble(partRow["CESS"]);
                                partPayment.TaxDeductedRate = deduction.TaxDeductedRate;
                                // A part's total deducted is its own AMOUNT, and its income tax,
                                // surcharge and cess come from the part row's own columns rather
                                // than the parent's.
                                partPayment.TaxDeducted = Common.ConvertToDouble(partRow["AMOUNT"]);
                                partPayment.IsTaxInfoEditable = deduction.IsTaxInfoEditable;
                                partPayment.DeductedDate = deduction.DeductedDate;
                                partPayment.NonDeductionReason = deduction.NonDeductionReason;
                                partPayment.BookEntry = deduction.BookEntry;
                                partPayment.GrossingUp = deduction.GrossingUp;
                                partPayment.UTN = deduction.UTN;
                                partPayment.IsPANValidatedByITD = deduction.IsPANValidatedByITD;

                                // A part's Original amounts hold the parent deduction's full
                                // totals, not the part's share, so every part of one deduction
                                // carries the same originals.
                                partPayment.OriginalIncomeTax = deduction.IncomeTax;
                                partPayment.OriginalSurcharge = deduction.Surcharge;
                                partPayment.OriginalEducationCess = deduction.EducationCess;
                                partPayment.OriginalTaxDeducted = deduction.TaxDeducted;
                                partPayment.OriginalPaymentMade = deduction.PaymentMade;

                                // Parts keep the parent's Access record number and are told apart
                                // by AccPartPaymentSerialNo.
                                partPayment.AccSerialNumber = deduction.AccSerialNumber;

                                cmd.CommandText = "USP_TDS_SaveMSAccessPartPaymentDetail";
                                // The command is reused for every record, so the previous call's
                                // parameters must be removed or the next call would carry
                                // duplicate names.
                                cmd.Parameters.Clear();
                                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
                                cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = (short)partPayment.FormType;
                                cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (short)partPayment.Quarter;
                                cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = partPayment.DeductionID;
                                cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = partPayment.DeducteeID;
                                cmd.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = partPayment.EReturnID;
                                cmd.Parameters.Add("@MODE", SqlDbType.Char).Value = partPayment.Mode;
                                cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = partPayment.SectionID;
                                cmd.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = partPayment.PaymentMade;
                                cmd.Parameters.Add("@PAYMENTDATE", SqlDbType.SmallDateTime).Value = partPayment.PaymentDate;
                                cmd.Parameters.Add("@INCOMETAXRATE", SqlDbType.Decimal).Value = partPayment.IncomeTaxRate;
                                cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = partPayment.IncomeTax;
                                cmd.Parameters.Add("@SURCHARGERATE", SqlDbType.Decimal).Value = partPayment.SurchargeRate;
                                cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = partPayment.Surcharge;
                                cmd.Parameters.Add("@EDUCATIONCESSRATE", SqlDbType.Decimal).Value = partPayment.EducationCessRate;
                                cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = partPayment.EducationCess;
                                cmd.Parameters.Add("@TAXRATE", SqlDbType.Decimal).Value = partPayment.TaxDeductedRate;
                                cmd.Parameters.Add("@TOTALDEDUCTED", SqlDbType.Decimal).Value = partPayment.TaxDeducted;
                                cmd.Parameters.Add("@ISTAXINFOEDITABLE", SqlDbType.Bit).Value = partPayment.IsTaxInfoEditable;
                                // When the date equals Common.DefaultDate the parameter is left
                                // out entirely rather than sent as null.
                                if (partPayment.DeductedDate != Common.DefaultDate)
                                {
                                    cmd.Parameters.Add("@DEDUCTEDDATE", SqlDbType.SmallDateTime).Value = partPayment.DeductedDate;
                                }
                                cmd.Parameters.Add("@NONDEDREASON", SqlDbType.TinyInt).Value = (short)partPayment.NonDeductionReason;
                                cmd.Parameters.Add("@ISBOOKENTRY", SqlDbType.Bit).Value = partPayment.BookEntry;
                                cmd.Parameters.Add("@ISGROSSINGUP", SqlDbType.Bit).Value = partPayment.GrossingUp;
                                cmd.Parameters.Add("@UTN", SqlDbType.Char).Value = partPayment.UTN;
                                cmd.Parameters.Add("@ISPANVALIDBYITD", SqlDbType.Bit).Value = partPayment.IsPANValidatedByITD;
                                cmd.Parameters.Add("@ORGINCOMETAX", SqlDbType.Decimal).Value = partPayment.OriginalIncomeTax;
                                cmd.Parameters.Add("@ORGSURCHARGE", SqlDbType.Decimal).Value = partPayment.OriginalSurcharge;
                                cmd.Parameters.Add("@ORGEDUCATIONCESS", SqlDbType.Decimal).Value = partPayment.OriginalEducationCess;
                                cmd.Parameters.Add("@ORGTOTALDEDUCTED", SqlDbType.Decimal).Value = partPayment.OriginalTaxDeducted;
                                cmd.Parameters.Add("@ORGPAYMENTMADE", SqlDbType.Decimal).Value = partPayment.OriginalPaymentMade;
                                // Every part of one deduction is sent with the same per-quarter
                                // counter, the one computed for its parent row.
                                cmd.Parameters.Add("@PARTPAYMENTID", SqlDbType.Int).Value = partPaymntID;
                                // The scalar returned by the procedure becomes the record's
                                // DeductionID before the record is listed.
                                partPayment.DeductionID = Common.ConvertToInt(cmd.ExecuteScalar());
                                form26Deductions.Add(partPayment);
                            }
                        }
                    }
                    else
                    {
                        // Set again for each whole deduction because an earlier part-paid row may
                        // have left the part-payment procedure name on the shared command.
                        cmd.CommandText = "USP_TDS_SaveMSAccessDeductionDetail";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
                        cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = (short)deduction.FormType;
                        cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (short)deduction.Quarter;
                        cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = deduction.DeductionID;
                        cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = deduction.DeducteeID;
                        cmd.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = deduction.EReturnID;
                        cmd.Parameters.Add("@MODE", SqlDbType.Char).Value = deduction.Mode;
                        cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = deduction.SectionID;
                        cmd.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = deduction.PaymentMade;
                        cmd.Parameters.Add("@PAYMENTDATE", SqlDbType.SmallDateTime).Value = deduction.PaymentDate;
                        cmd.Parameters.Add("@INCOMETAXRATE", SqlDbType.Decimal).Value = deduction.IncomeTaxRate;
                        cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = deduction.IncomeTax;
                        cmd.Parameters.Add("@SURCHARGERATE", SqlDbType.Decimal).Value = deduction.SurchargeRate;
                        cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = deduction.Surcharge;
                        cmd.Parameters.Add("@EDUCATIONCESSRATE", SqlDbType.Decimal).Value = deduction.EducationCessRate;
                        cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = deduction.EducationCess;
                        cmd.Parameters.Add("@TAXRATE", SqlDbType.Decimal).Value = deduction.TaxDeductedRate;
                        cmd.Parameters.Add("@TOTALDEDUCTED", SqlDbType.Decimal).Value = deduction.TaxDeducted;
                        cmd.Parameters.Add("@ISTAXINFOEDITABLE", SqlDbType.Bit).Value = deduction.IsTaxInfoEditable;
                        // Same rule as for parts: no @DEDUCTEDDATE parameter is added when the
                        // date is the default.
                        if (deduction.DeductedDate != Common.DefaultDate)
                        {
                            cmd.Parameters.Add("@DEDUCTEDDATE", SqlDbType.SmallDateTime).Value = deduction.DeductedDate;
                        }
                        cmd.Parameters.Add("@NONDEDREASON", SqlDbType.TinyInt).Value = (short)deduction.NonDeductionReason;
                        cmd.Parameters.Add("@ISBOOKENTRY", SqlDbType.Bit).Value = deduction.BookEntry;
                        cmd.Parameters.Add("@ISGROSSINGUP", SqlDbType.Bit).Value = deduction.GrossingUp;
                        cmd.Parameters.Add("@UTN", SqlDbType.Char).Value = deduction.UTN;
                        cmd.Parameters.Add("@ISPANVALIDBYITD", SqlDbType.Bit).Value = deduction.IsPANValidatedByITD;
                        cmd.Parameters.Add("@ORGINCOMETAX", SqlDbType.Decimal).Value = deduction.OriginalIncomeTax;
                        cmd.Parameters.Add("@ORGSURCHARGE", SqlDbType.Decimal).Value = deduction.OriginalSurcharge;
                        cmd.Parameters.Add("@ORGEDUCATIONCESS", SqlDbType.Decimal).Value = deduction.OriginalEducationCess;
                        cmd.Parameters.Add("@ORGTOTALDEDUCTED", SqlDbType.Decimal).Value = deduction.OriginalTaxDeducted;
                        cmd.Parameters.Add("@ORGPAYMENTMADE", SqlDbType.Decimal).Value = deduction.OriginalPaymentMade;
                        // For a whole deduction the counter is its position within its quarter, as
                        // computed at the top of the loop.
                        cmd.Parameters.Add("@PARTPAYMENTID", SqlDbType.Int).Value = partPaymntID;
                        // The id returned by the procedure replaces the -1 placeholder, so listed
                        // records carry their database ids.
                        deduction.DeductionID = Common.ConvertToInt(cmd.ExecuteScalar());
                        form26Deductions.Add(deduction);
                    }
                }
            }
        }

        #endregion
    }
}
