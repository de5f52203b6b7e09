/*
 * Copies Form 27 deduction records from an Access database into SQL Server through stored
 * procedures. Rows of FORM27DDR are read in quarter order and each is mapped onto an
 * AccessDeduction. A row flagged as part-paid is not saved itself; each of its FORM16A27 part rows
 * is saved as a separate deduction instead. One caller-supplied SqlCommand is reused for every
 * save, with its text and parameters replaced each time. Each saved object, carrying the ID the
 * procedure returns, is collected in the form27Deductions field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.MSAccess
{
    public partial class AccessImportData
    {
        /// <summary>
        /// Only the procedure name is put into CommandText, so cmd must already have an open
        /// connection and be set to run stored procedures. It also relies on branchId, GetData and
        /// GetSectionID from the rest of the class.
        /// </summary>
        private void SaveForm27Deductions(SqlCommand cmd)
        {
            // The list is replaced on every call, so any deductions gathered by an earlier call
            // are dropped.
            form27Deductions = new List<AccessDeduction>();
            // IIF turns a null NONDEDUCTREASON into an empty string, so the direct (string) cast
            // in the switch below never meets DBNull. ORDER BY [QUARTER] keeps rows of the same
            // quarter together, which the per-quarter counter depends on.
            DataTable dtform27 = GetData("SELECT [QUARTER],[FORMNO],DEDUCTEEID,DEDUCTEERECNO,[MODE],LASTDEDPAN,LASTDEDPANREF,INCOMETAX,SURCHARGE,CESS,TAXDEDUCTED,AMTOFPAYMENT,AMTPAIDDATE,TAXDEDUCTEDDATE,ITRATE,SURCHARGERATE,CESSRATE,TAXRATE,PARTPAY,IIF(ISNULL(NONDEDUCTREASON),'',NONDEDUCTREASON) AS NONDEDREASON,[SECTION],FREELYEDIT,BOOKENTRY,GROSSINGUP,UTN,PANVALIDBYITD FROM FORM27DDR ORDER BY [QUARTER]");
            if (dtform27.Rows.Count > 0)
            {
                // Both branches below set CommandText again before executing, because part-paid
                // rows switch to another procedure.
                cmd.CommandText = "USP_TDS_SaveMSAccessDeductionDetail";
                int cnt = 0, previousQuarter = 0;
                foreach (DataRow row in dtform27.Rows)
                {
                    AccessDeduction ded = new AccessDeduction();
                    // cnt numbers the source rows within each quarter and restarts at 1 when the
                    // quarter changes. For example, quarters 1, 1, 2, 2, 2 give cnt values 1, 2,
                    // 1, 2, 3. It is sent as @PARTPAYMENTID for every save made from this row.
                    cnt = (previousQuarter != Common.ConvertToInt(row["QUARTER"])) ? 1 : cnt + 1;
                    previousQuarter = Common.ConvertToInt(row["QUARTER"]);
                    ded.BranchId = this.branchId;
                    ded.Quarter = (Quarter)Common.ConvertToInt(row["QUARTER"]);
                    ded.FormType = FormType.Form27;
                    // -1 stands for a deduction not yet stored. It is sent to the procedure, and
                    // then replaced by the ID that ExecuteScalar returns.
                    ded.DeductionID = -1;
                    ded.Mode = Convert.ToString(row["MODE"]);
                    ded.SectionID = GetSectionID(Convert.ToString(row["SECTION"]));
                    ded.PaymentMade = Common.ConvertToDouble(row["AMTOFPAYMENT"]);
                    ded.PaymentDate = Common.ConvertToDateTime(row["AMTPAIDDATE"]);
                    ded.IncomeTaxRate = Common.ConvertToDouble(row["ITRATE"]);
                    ded.IncomeTax = Common.ConvertToDouble(row["INCOMETAX"]);
                    ded.SurchargeRate = Common.ConvertToDouble(row["SURCHARGERATE"]);
                    ded.Surcharge = Common.ConvertToDouble(row["SURCHARGE"]);
                    ded.EducationCessRate = Common.ConvertToDouble(row["CESSRATE"]);
                    ded.EducationCess = Common.ConvertToDouble(row["CESS"]);
                    ded.TaxDeductedRate = Common.ConvertToDouble(row["TAXRATE"]);
                    ded.TaxDeducted = Common.ConvertToDouble(row["TAXDEDUCTED"]);
                    ded.IsTaxInfoEditable = Common.ConvertToBoolean(row["FREELYEDIT"]);
                    ded.DeductedDate = Common.ConvertToDateTime(row["TAXDEDUCTEDDATE"]);
                    // Code A maps to InePanNotProvided and code B to LDC. Anything else, including
                    // the empty string made from a null, maps to NotApplicable.
                    switch ((string)row["NONDEDREASON"])
                    {
                        case "A":
                            ded.NonDeductionReason = NonDeductionReasons.InePanNotProvided;
                            break;
                        case "B":
                            ded.NonDeductionReason = NonDeductionReasons.LDC;
                            break;
                        default:
                            ded.NonDeductionReason = NonDeductionReasons.NotApplicable;
                            break;
                    }
                    ded.BookEntry = Common.ConvertToBoolean(row["BOOKENTRY"]);
                    // FormType was just set to Form27, so the outer test always passes. The value
                    // is true only for an exact, case-sensitive "Y". A null converts to an empty
                    // string and gives false.
                    ded.GrossingUp = ded.FormType == FormType.Form27 ? Convert.ToString(row["GROSSINGUP"]) == "Y" ? true : false : false;
                    ded.UTN = Convert.ToString(row["UTN"]);
                    ded.IsPANValidatedByITD = Common.ConvertToBoolean(row["PANVALIDBYITD"]);
                    // The Original* fields are read from the same columns as the current amounts.
                    // A deduction saved whole therefore starts with its originals equal to its
                    // amounts.
                    ded.OriginalIncomeTax = Common.ConvertToDouble(row["INCOMETAX"]);
                    ded.OriginalSurcharge = Common.ConvertToDouble(row["SURCHARGE"]);
                    ded.OriginalEducationCess = Common.ConvertToDouble(row["CESS"]);
                    ded.OriginalTaxDeducted = Common.ConvertToDouble(row["TAXDEDUCTED"]);
                    ded.OriginalPaymentMade = Common.ConvertToDouble(row["AMTOFPAYMENT"]);
                    // First throws InvalidOperationException when no deductee has this
                    // DEDUCTEEID. nonEmps must therefore be loaded, with every deductee referenced
                    // here, before this runs.
                    ded.DeducteeID = nonEmps.First(p => p.AccDeducteeID == Common.ConvertToInt(row["DEDUCTEEID"])).DeducteeID;
                    ded.AccSerialNumber = Common.ConvertToInt(row["DEDUCTEERECNO"]);
                    // A row that is not split is treated as its single part, number 1.
                    ded.AccPartPaymentSerialNo = 1;
                    //PartPayments
                    if (Common.ConvertToBoolean(row["PARTPAY"]))
                    {
                        // Part rows are matched on the deductee record number alone. They come
                        // back in no stated order.
                        DataTable dtPart = GetData("SELECT AMOUNT,PARTPAYRECNUM,INCOMETAX,SURCHARGE,CESS FROM FORM16A27 WHERE DEDUCTEERECNO = " + Common.ConvertToInt(row["DEDUCTEERECNO"]));
                        if (dtPart.Rows.Count > 0)
                        {
                            foreach (DataRow partRow in dtPart.Rows)
                            {
                                // Each part copies the deductee, section, rates, dates and flags
                                // of its parent row. Only the part number and the amounts come
                                // from the part row.
                                AccessDeduction part = new AccessDeduction();
                                part.BranchId = ded.BranchId;
                                part.FormType = ded.FormType;
                                part.Quarter = ded.Quarter;
                                part.DeductionID = -1;
                                part.DeducteeID = ded.DeducteeID;
                                part.Mode = ded.Mode;
                                part.SectionID = ded.SectionID;
                                part.AccPartPaymentSerialNo = Common.ConvertToInt(partRow["PARTPAYRECNUM"]);
                                // The payment is split in proportion to the tax share: AMOUNT /
                                // TAXDEDUCTED * AMTOFPAYMENT. For example, AMOUNT 250, TAXDEDUCTED
                                // 1000 and AMTOFPAYMENT 10000 give 250*100/1000 = 25, then 25/100
                                // = 0.25, then 0.25*10000 = 2500. Because this is double
                                // arithmetic, a TAXDEDUCTED of zero yields Infinity or NaN instead
                                // of throwing.
                                part.PaymentMade = Common.ConvertToDouble(partRow["AMOUNT"]) * 100 / Common.ConvertToDouble(row["TAXDEDUCTED"]) / 100 * Common.ConvertToDouble(row["AMTOFPAYMENT"]);
                                part.PaymentDate = ded.PaymentDate;
                                part.IncomeTaxRate = ded.IncomeTaxRate;
                                part.IncomeTax = Common.ConvertToDouble(partRow["INCOMETAX"]);
                                part.SurchargeRate = ded.SurchargeRate;
                                part.Surcharge = Common.ConvertToDouble(partRow["SURCHARGE"]);
                                part.EducationCessRate = ded.EducationCessRate;
                                part.TaxDeductedRate = ded.TaxDeductedRate;
                                part.EducationCess = Common.ConvertToDouble(partRow["CESS"]);
                                part.TaxDeducted = Common.ConvertToDouble(partRow["AMOUNT"]);
                                part.IsTaxInfoEditable = ded.IsTaxInfoEditable;
                                part.DeductedDate = ded.DeductedDate;
                                part.NonDeductionReason = ded.NonDeductionReason;
                                part.BookEntry = ded.BookEntry;
                                part.GrossingUp = ded.GrossingUp;
                                part.UTN = ded.UTN;
                                part.IsPANValidatedByITD = ded.IsPANValidatedByITD;
                                // A part's original amounts are the whole row's totals, not the
                                // part's own figures. Every part of one row therefore carries the
                                // same originals.
                                part.OriginalIncomeTax = ded.IncomeTax;
                                part.OriginalSurcharge = ded.Surcharge;
                                part.OriginalEducationCess = ded.EducationCess;
                                part.OriginalTaxDeducted = ded.TaxDeducted;
                                part.OriginalPaymentMade = ded.PaymentMade;
                                part.AccSerialNumber = ded.AccSerialNumber;

                                // The command is switched to the part-payment procedure for each
                                // part and switched back in the else branch. Parameters are
                                // cleared first so that names from the previous save are not added
                                // twice.
                                cmd.CommandText = "USP_TDS_SaveMSAccessPartPaymentDetail";
                                cmd.Parameters.Clear();
                                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = this.branchId;
                                // The enum values are cast to short for parameters declared as
                                // Int. They widen without loss.
                                cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = (short)part.FormType;
                                cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (short)part.Quarter;
                                cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = part.DeductionID;
                                cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = part.DeducteeID;
                                cmd.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = part.EReturnID;
                                cmd.Parameters.Add("@MODE", SqlDbType.Char).Value = part.Mode;
                                cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = part.SectionID;
                                cmd.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = part.PaymentMade;
                                cmd.Parameters.Add("@PAYMENTDATE", SqlDbType.SmallDateTime).Value = part.PaymentDate;
                                cmd.Parameters.Add("@INCOMETAXRATE", SqlDbType.Decimal).Value = part.IncomeTaxRate;
                                cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = part.IncomeTax;
                                cmd.Parameters.Add("@SURCHARGERATE", SqlDbType.Decimal).Value = part.SurchargeRate;
                                cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = part.Surcharge;
                                cmd.Parameters.Add("@EDUCATIONCESSRATE", SqlDbType.Decimal).Value = part.EducationCessRate;
                                cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = part.EducationCess;
                                cmd.Parameters.Add("@TAXRATE", SqlDbType.Decimal).Value = part.TaxDeductedRate;
                                cmd.Parameters.Add("@TOTALDEDUCTED", SqlDbType.Decimal).Value = part.TaxDeducted;
                                cmd.Parameters.Add("@ISTAXINFOEDITABLE", SqlDbType.Bit).Value = part.IsTaxInfoEditable;
                                // When the deducted date equals Common.DefaultDate, @DEDUCTEDDATE
                                // is not added at all. The procedure then handles a missing
                                // parameter its own way, rather than receiving the placeholder
                                // date.
                                if (part.DeductedDate != Common.DefaultDate)
                                {
                                    cmd.Parameters.Add("@DEDUCTEDDATE", SqlDbType.SmallDateTime).Value = part.DeductedDate;
                                }
                                // The enum is sent as a number to a TinyInt parameter, so its
                                // underlying values must fit 0 to 255.
                                cmd.Parameters.Add("@NONDEDREASON", SqlDbType.TinyInt).Value = (short)part.NonDeductionReason;
                                cmd.Parameters.Add("@ISBOOKENTRY", SqlDbType.Bit).Value = part.BookEntry;
                                cmd.Parameters.Add("@ISGROSSINGUP", SqlDbType.Bit).Value = part.GrossingUp;
                                cmd.Parameters.Add("@UTN", SqlDbType.Char).Value = part.UTN;
                                cmd.Parameters.Add("@ISPANVALIDBYITD", SqlDbType.Bit).Value = part.IsPANValidatedByITD;
                                cmd.Parameters.Add("@ORGINCOMETAX", SqlDbType.Decimal).Value = part.OriginalIncomeTax;
                                cmd.Parameters.Add("@ORGSURCHARGE", SqlDbType.Decimal).Value = part.OriginalSurcharge;
                                cmd.Parameters.Add("@ORGEDUCATIONCESS", SqlDbType.Decimal).Value = part.OriginalEducationCess;
                                cmd.Parameters.Add("@ORGTOTALDEDUCTED", SqlDbType.Decimal).Value = part.OriginalTaxDeducted;
                                cmd.Parameters.Add("@ORGPAYMENTMADE", SqlDbType.Decimal).Value = part.OriginalPaymentMade;
                                // This sends the per-quarter row counter, not the part's
                                // PARTPAYRECNUM. AccPartPaymentSerialNo and AccSerialNumber are
                                // kept only on the object in form27Deductions.
                                cmd.Parameters.Add("@PARTPAYMENTID", SqlDbType.Int).Value = cnt;
                                // ExecuteScalar returns the first column of the first result row,
                                // which becomes the stored deduction ID. The conversion is handled
                                // by Common.ConvertToInt.
                                part.DeductionID = Common.ConvertToInt(cmd.ExecuteScalar());
                                // Each part is added only after its save returns, so every list
                                // entry holds the ID the procedure assigned.
                                form27Deductions.Add(part);
                            }
                        }
                    }
                    else
                    {
                        // A row without part payments is saved once, under the deduction
                        // procedure. It uses the same parameter set as a part, with ded's own
                        // values.
                        cmd.CommandText = "USP_TDS_SaveMSAccessDeductionDetail";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = this.branchId;
                        cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = (short)ded.FormType;
                        cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (short)ded.Quarter;
                        cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = ded.DeductionID;
                        cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = ded.DeducteeID;
                        cmd.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = ded.EReturnID;
                        cmd.Parameters.Add("@MODE", SqlDbType.Char).Value = ded.Mode;
                        cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = ded.SectionID;
                        cmd.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = ded.PaymentMade;
                        cmd.Parameters.Add("@PAYMENTDATE", SqlDbType.SmallDateTime).Value = ded.PaymentDate;
                        cmd.Parameters.Add("@INCOMETAXRATE", SqlDbType.Decimal).Value = ded.IncomeTaxRate;
                        cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = ded.IncomeTax;
                        cmd.Parameters.Add("@SURCHARGERATE", SqlDbType.Decimal).Value = ded.SurchargeRate;
                        cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = ded.Surcharge;
                        cmd.Parameters.Add("@EDUCATIONCESSRATE", SqlDbType.Decimal).Value = ded.EducationCessRate;
                        cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = ded.EducationCess;
                        cmd.Parameters.Add("@TAXRATE", SqlDbType.Decimal).Value = ded.TaxDeductedRate;
                        cmd.Parameters.Add("@TOTALDEDUCTED", SqlDbType.Decimal).Value = ded.TaxDeducted;
                        cmd.Parameters.Add("@ISTAXINFOEDITABLE", SqlDbType.Bit).Value = ded.IsTaxInfoEditable;
                        // As with parts, a DefaultDate deducted date leaves @DEDUCTEDDATE out of
                        // the call.
                        if (ded.DeductedDate != Common.DefaultDate)
                        {
                            cmd.Parameters.Add("@DEDUCTEDDATE", SqlDbType.SmallDateTime).Value = ded.DeductedDate;
                        }
                        cmd.Parameters.Add("@NONDEDREASON", SqlDbType.TinyInt).Value = (short)ded.NonDeductionReason;
                        cmd.Parameters.Add("@ISBOOKENTRY", SqlDbType.Bit).Value = ded.BookEntry;
                        cmd.Parameters.Add("@ISGROSSINGUP", SqlDbType.Bit).Value = ded.GrossingUp;
                        cmd.Parameters.Add("@UTN", SqlDbType.Char).Value = ded.UTN;
                        cmd.Parameters.Add("@ISPANVALIDBYITD", SqlDbType.Bit).Value = ded.IsPANValidatedByITD;
                        cmd.Parameters.Add("@ORGINCOMETAX", SqlDbType.Decimal).Value = ded.OriginalIncomeTax;
                        cmd.Parameters.Add("@ORGSURCHARGE", SqlDbType.Decimal).Value = ded.OriginalSurcharge;
                        cmd.Parameters.Add("@ORGEDUCATIONCESS", SqlDbType.Decimal).Value = ded.OriginalEducationCess;
                        cmd.Parameters.Add("@ORGTOTALDEDUCTED", SqlDbType.Decimal).Value = ded.OriginalTaxDeducted;
                        cmd.Parameters.Add("@ORGPAYMENTMADE", SqlDbType.Decimal).Value = ded.OriginalPaymentMade;
                        // Here cnt is the row's position within its quarter, as counted at the top
                        // of the loop.
                        cmd.Parameters.Add("@PARTPAYMENTID", SqlDbType.Int).Value = cnt;
                        // The returned ID overwrites the -1 placeholder before ded is stored in
                        // the list.
                        ded.DeductionID = Common.ConvertToInt(cmd.ExecuteScalar());
                        form27Deductions.Add(ded);
                    }

                }
            }
        }
    }
}
