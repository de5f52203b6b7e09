/*
 * Moves TDS data between SQL Server stored procedures and the business objects or DataTables used
 * by import and export. Reads build a command with Proc or FormQuarterProc and pass it to the DB
 * helper. They return the first DataSet table, or map a reader through Read and the reader
 * helpers. Multi-row writes share one SqlCommand inside InTransaction. Each step clears the
 * parameters, points CommandText at the next procedure, adds parameters and executes, so an id
 * returned by one procedure (a deductee or salary detail id) feeds the next. SaveRows and
 * AddColumns turn a DataTable into one call per row, and TryExecute turns a failed single
 * statement into false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// SQL Server implementation of <see cref="ImportExportDAO"/>. Every call goes through a stored
    /// procedure. Imports and table updates write row by row in one transaction and report failure
    /// through their bool result instead of throwing.
    /// </summary>
    public class SqlImportExport : ImportExportDAO
    {
        #region Export

        public override DataTable GetMasterDetails(int branchID, bool isEmployee)
        {
            // Here and in the other DataTable getters only Tables[0], the procedure's first result
            // set, reaches the caller; any further result sets are dropped.
            return DB.GetDataSet(Proc("USP_TDS_GetMasterDetailsForExport",
                new SqlParameter("@BRANCHID", branchID), new SqlParameter("@ISEMPLOYEE", isEmployee))).Tables[0];
        }

        public override DataSet GetSalaryDetail(int branchID, int FinYear, int includeReferenceNo)
        {
            // Unlike GetMasterDetails the whole DataSet is returned, so every result set of the
            // procedure reaches the caller; includeReferenceNo is sent as an int, not as a bit.
            return DB.GetDataSet(Proc("USP_TDS_GetSalaryDetailsForExport", new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FINYEAR", FinYear), new SqlParameter("@INCLUDEREFERENCENO", includeReferenceNo)));
        }

        public override DataSet GetSalaryDetailPensioner(int branchID)
        {
            // Pensioner salaries are read by branch alone, with no financial year, and the whole
            // DataSet is returned.
            return DB.GetDataSet(Proc("USP_TDS_GetSalaryDetailsPensionerForExport", new SqlParameter("@BRANCHID", branchID)));
        }

        /// <summary>
        /// Deductions and challans of the branch, form and quarter are read by two procedures and
        /// mapped with the Form 24 and challan reader helpers.
        /// </summary>
        public override ImportExportForm24 ExportForm24(int branchID, int formID, int quarter, bool IsChildBranch)
        {
            // The deductions and challans come from two separate procedure calls, each with its
            // own command and reader, and the first reader is closed before the second call runs;
            // both get the same branch, form, quarter and child-branch flag.
            return new ImportExportForm24
            {
                BranchID = branchID, FormID = formID, Quarter = quarter,
                DeductionsForm24 = ReadForExport("USP_TDS_GetForm24DeductionsForExport", branchID, formID, quarter,
                    IsChildBranch, GetForm24DeductionsFromReader),
                ChallansForm24 = ReadForExport("USP_TDS_GetChallansForExport", branchID, formID, quarter, IsChildBranch, GetChallansFromReader)
            };
        }

        public override ImportExportForm26 ExportForm26(int branchID, int formID, int quarter, bool IsChildBranch)
        {
            // Form 26 reads its challans with the same procedure and mapper as Form 24; only the
            // deduction procedure and its reader helper differ.
            return new ImportExportForm26
            {
                BranchID = branchID, FormID = formID, Quarter = quarter,
                DeductionsForm26 = ReadForExport("USP_TDS_GetForm26DeductionsForExport", branchID, formID, quarter,
                    IsChildBranch, GetForm26DeductionsFromReader),
                ChallansForm26 = ReadForExport("USP_TDS_GetChallansForExport", branchID, formID, quarter, IsChildBranch, GetChallansFromReader)
            };
        }

        public override ImportExportForm27 ExportForm27(int branchID, int formID, int quarter, bool IsChildBranch)
        {
            // The Form 27 deduction helper also takes the form id, so it is wrapped in a lambda
            // that captures formID to fit the one-argument map that ReadForExport expects.
            return new ImportExportForm27
            {
                BranchID = branchID, FormID = formID, Quarter = quarter,
                DeductionsForm27 = ReadForExport("USP_TDS_GetForm27DeductionsForExport", branchID, formID, quarter,
                    IsChildBranch, reader => GetForm27DeductionsFromReader(reader, formID)),
                ChallansForm27 = ReadForExport("USP_TDS_GetChallansForExport", branchID, formID, quarter, IsChildBranch, GetChallansFromReader)
            };
        }

        public override ImportExportForm24Pensioner ExportForm24Pensioner(int branchID, int formID, int quarter, bool IsChildBranch)
        {
            // Pensioner exports follow the same pattern: their own deduction procedure plus the
            // challan procedure shared by every form.
            return new ImportExportForm24Pensioner
            {
                BranchID = branchID, FormID = formID, Quarter = quarter,
                DeductionsForm24Pensioner = ReadForExport("USP_TDS_GetForm24PensionerDeductionsForExport", branchID, formID,
                    quarter, IsChildBranch, GetForm24PensionerDeductionsFromReader),
                ChallansForm24Pensioner = ReadForExport("USP_TDS_GetChallansForExport", branchID, formID, quarter, IsChildBranch,
                    GetChallansFromReader)
            };
        }

        /// <summary>
        /// Runs one of the export procedures, all keyed by branch, form, quarter and child-branch
        /// flag, and maps its rows with the given reader helper.
        /// </summary>
        private static List<T> ReadForExport<T>(string procName, int branchID, int formID, int quarter, bool IsChildBranch,
            Func<DbDataReader, List<T>> map)
        {
            // These parameters use the value-inferring SqlParameter constructor, so their SQL
            // types follow the C# types: Int for the three keys and Bit for the child-branch flag.
            return Read(Proc(procName, new SqlParameter("@BRANCHID", branchID), new SqlParameter("@FORMID", formID),
                new SqlParameter("@QUARTER", quarter), new SqlParameter("@ISCHILDBRANCH", IsChildBranch)), map);
        }

        public override DataTable GetExistingPanRef(string custID, int branchID)
        {
            // Both keys go through unchanged; unlike the branch-list strings of the import getters
            // further down, custID is not turned into DBNull when it is null.
            return DB.GetDataSet(Proc("USP_TDS_GetExistingPanRef",
                new SqlParameter("@CUSTID", custID), new SqlParameter("@BRANCHID", branchID))).Tables[0];
        }

        /// <summary>
        /// Returns the number of salary rows the procedure updated.
        /// </summary>
        public override int UpdateTotalTDSInSalaryDetail(string deducteeIDs, int branchID)
        {
            return DB.ExecuteNonQuery(Proc("USP_TDS_UpdateTotalTDSInSalaryDetail",
                new SqlParameter("@DEDUCTEEIDS", deducteeIDs), new SqlParameter("@BRANCHID", branchID)));
        }

        public override DataSet VerifyPAN(DateTime deductedDate)
        {
            // Param fixes the type to SmallDateTime instead of letting the DateTime infer
            // DateTime, so the procedure gets the date rounded to the minute, and a date outside
            // that type's range cannot be sent.
            return DB.GetDataSet(Proc("USP_TDS_VerifyPAN", Param("@DEDUCTEDDATE", SqlDbType.SmallDateTime, deductedDate)));
        }

        #endregion

        #region Import

        /// <summary>
        /// Saves the challans, then each row's employee and deduction, in one transaction. With
        /// shouldDelete the existing records of the branch, form and quarter are deleted first in
        /// the same transaction; with shouldLink the procedure links each deduction to the challan
        /// with its challan serial number. Any failure rolls back everything and returns false.
        /// </summary>
        public override bool ImportExcel(ImportExportForm24 importExcelList, bool shouldLink, bool shouldDelete, bool IsIB, bool isKB)
        {
            // Every step below runs on the one command, so each procedure call first clears the
            // previous call's parameters; a stored procedure rejects parameters it does not
            // declare. If importExcelList is null, the exception is raised inside the lambda, so
            // the call returns false.
            return InTransaction(IsolationLevel.Unspecified, cmd =>
            {
                // Challans are written before any deduction, so with shouldLink every challan of
                // this import is already in the transaction when a deduction names its challan
                // serial number. The delete, when requested, runs inside this call and so comes
                // before both.
                SaveImportChallans(cmd, importExcelList.ChallansForm24, importExcelList.BranchID,
                    importExcelList.FormID, importExcelList.Quarter, shouldDelete);
                // A null deduction list still commits the delete and the challans above; only the
                // deduction part is skipped.
                if (importExcelList.DeductionsForm24 == null)
                {
                    return;
                }
                // For each row the employee is saved first, its returned id becomes @DEDUCTEEID,
                // and then the deduction is saved. An exception from either call ends the lambda,
                // and InTransaction rolls back every earlier row as well.
                foreach (DeductionForm24 deduction in importExcelList.DeductionsForm24)
                {
                    // Clears the parameters left by the previous row's deduction call, or by the
                    // challan loop on the first pass, before the command switches procedures.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "USP_TDS_SaveEmployeeForImport";
                    // Stored procedure parameters bind by name, so the order of these Adds does
                    // not matter; each name must match a parameter the procedure declares.
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = importExcelList.BranchID;
                    cmd.Parameters.Add("@REFERENCENO", SqlDbType.VarChar).Value = deduction.CustID;
                    cmd.Parameters.Add("@EMPLOYEESERIALNO", SqlDbType.Int).Value = deduction.EmployeeSerialNO;
                    // Title and Gender are enums sent as their integer values, so renumbering
                    // either enum changes what the database stores.
                    cmd.Parameters.Add("@SALUTATION", SqlDbType.SmallInt).Value = (int)deduction.Title;
                    cmd.Parameters.Add("@NAME", SqlDbType.VarChar).Value = deduction.EmployeeName;
                    cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = deduction.PAN;
                    cmd.Parameters.Add("@DESIGNATION", SqlDbType.VarChar).Value = deduction.Designation;
                    cmd.Parameters.Add("@GENDER", SqlDbType.SmallInt).Value = (int)deduction.Gender;
                    cmd.Parameters.Add("@ISSENIORCITIZEN", SqlDbType.SmallInt).Value = deduction.SeniorCitizen;
                    // An employment date still at Common.DefaultDate is left off the call; the
                    // payment and deducted dates further down are handled the same way.
                    AddDateIfSet(cmd, "@EMPLOYMENTFROM", deduction.EmploymentFrom);
                    AddDateIfSet(cmd, "@EMPLOYMENTTO", deduction.EmploymentTo);
                    // AddAddress fills @ADDRESS1 to @ADDRESS5, @STATEID and @PINCODE; here the
                    // flat, building, street, area and city fields fill the five address lines in
                    // that order.
                    AddAddress(cmd, deduction.FlatDoorBlockNo, deduction.NameOfBuilding, deduction.StreetRoadName,
                        deduction.Area, deduction.City, deduction.StateID, deduction.Pincode);
                    cmd.Parameters.Add("@PHONENO", SqlDbType.VarChar).Value = deduction.Phone;
                    cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = deduction.Email;
                    // IsIB and isKB are the same for every row of one call and are sent again with
                    // each employee.
                    cmd.Parameters.Add("@ISIB", SqlDbType.Bit).Value = IsIB;
                    cmd.Parameters.Add("@ISKB", SqlDbType.Bit).Value = isKB;
                    // ExecuteScalar returns the first column of the first row the procedure
                    // selects. Converted by Common.ConvertToInt, that value is the only link
                    // between the saved employee and the deduction that follows.
                    int deducteeID = Common.ConvertToInt(cmd.ExecuteScalar());

                    // StartImportDeduction clears the employee parameters and sets the form key,
                    // deductee id, serial number and section. Every Add between it and
                    // EndImportDeduction belongs to the same deduction call.
                    StartImportDeduction(cmd, "USP_TDS_SaveForm24DeductionForImport", importExcelList.BranchID,
                        importExcelList.FormID, importExcelList.Quarter, deducteeID, deduction.DeductionSerialNo, deduction.SectionID);
                    // Form 24 sends the income tax and the cess rate and amount but no surcharge
                    // or income tax rate, unlike Forms 26 and 27, which use AddTaxAmounts.
                    cmd.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = deduction.AmountOfPayment;
                    AddDateIfSet(cmd, "@PAYMENTDATE", deduction.AmountPaidCreditedDate);
                    cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = deduction.IncomeTaxAmount;
                    cmd.Parameters.Add("@EDUCATIONCESSRATE", SqlDbType.Decimal).Value = deduction.CessRate;
                    cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = deduction.CessAmount;
                    AddDateIfSet(cmd, "@DEDUCTEDDATE", deduction.TaxDeductedDate);
                    // The non-deduction reason enum is sent as a TinyInt, so its values must stay
                    // between 0 and 255.
                    cmd.Parameters.Add("@NONDEDREASON", SqlDbType.TinyInt).Value = (int)deduction.NonDeductionReason;
                    cmd.Parameters.Add("@CERTNO", SqlDbType.VarChar).Value = deduction.CertNo;
                    // Executes the deduction with the link flag; shouldLink is the same for every
                    // row of the call.
                    EndImportDeduction(cmd, deduction.ChallanSerialNo, shouldLink);
                }
            });
        }

        /// <summary>
        /// As the Form 24 import, with non-employee deductees and Form 26 deduction fields.
        /// </summary>
        public override bool ImportExcel(ImportExportForm26 importExcelList, bool shouldLink, bool shouldDelete, bool IsIB, bool isKB)
        {
            return InTransaction(IsolationLevel.Unspecified, cmd =>
            {
                SaveImportChallans(cmd, importExcelList.ChallansForm26, importExcelList.BranchID,
                    importExcelList.FormID, importExcelList.Quarter, shouldDelete);
                if (importExcelList.DeductionsForm26 == null)
                {
                    return;
                }
                foreach (DeductionForm26 deduction in importExcelList.DeductionsForm26)
                {
                    // The non-employee save returns the deductee id on the same command. Form 26
                    // rows also send a DeducteeSerialNo and DeducteeCode, which the employee path
                    // has no counterpart for.
                    int deducteeID = SaveImportNonEmployee(cmd, importExcelList.BranchID, importExcelList.FormID,
                        deduction.CustID, deduction.DeducteeSerialNo, (int)deduction.Title, deduction.DeducteeName,
                        deduction.PAN, deduction.DeducteeCode, deduction.FlatDoorBlockNo, deduction.NameOfBuilding,
                        deduction.StreetRoadName, deduction.Area, deduction.City, deduction.StateID, deduction.Pincode,
                        deduction.Phone, deduction.Email, IsIB, isKB);

                    StartImportDeduction(cmd, "USP_TDS_SaveForm26DeductionForImport", importExcelList.BranchID,
                        importExcelList.FormID, importExcelList.Quarter, deducteeID, deduction.DeductionSerialNo, deduction.SectionID);
                    cmd.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = deduction.AmountOfPayment;
                    AddDateIfSet(cmd, "@PAYMENTDATE", deduction.AmountPaidCreditedDate);
                    // AddTaxAmounts adds the rate and amount pairs for income tax, surcharge and
                    // cess, six Decimal parameters in all.
                    AddTaxAmounts(cmd, deduction.IncomeTaxRate, deduction.IncomeTaxAmount, deduction.SurchargeRate,
                        deduction.SurchargeAmount, deduction.CessRate, deduction.CessAmount);
                    AddDateIfSet(cmd, "@DEDUCTEDDATE", deduction.TaxDeductedDate);
                    // The book-entry and transporter flags go as bits, and among the three imports
                    // only Form 26 sends @ADDITIONALFIELD1.
                    cmd.Parameters.Add("@ISBOOKENTRY", SqlDbType.Bit).Value = deduction.IsBookEntry;
                    cmd.Parameters.Add("@ISTRANSPORTER", SqlDbType.Bit).Value = deduction.IsTransporter;
                    cmd.Parameters.Add("@NONDEDREASON", SqlDbType.TinyInt).Value = (int)deduction.NonDeductionReason;
                    cmd.Parameters.Add("@CERTNO", SqlDbType.VarChar).Value = deduction.CertNo;
                    cmd.Parameters.Add("@ADDITIONALFIELD1", SqlDbType.VarChar).Value = deduction.ADDITIONALFIELD1;
                    EndImportDeduction(cmd, deduction.ChallanSerialNo, shouldLink);
                }
            });
        }

        /// <summary>
        /// As the Form 26 import, with Form 27 deduction fields.
        /// </summary>
        public override bool ImportExcel(ImportExportForm27 importExcelList, bool shouldLink, bool shouldDelete, bool IsIB, bool isKB)
        {
            return InTransaction(IsolationLevel.Unspecified, cmd =>
            {
                SaveImportChallans(cmd, importExcelList.ChallansForm27, importExcelList.BranchID,
                    importExcelList.FormID, importExcelList.Quarter, shouldDelete);
                if (importExcelList.DeductionsForm27 == null)
                {
                    return;
                }
                foreach (DeductionForm27 deduction in importExcelList.DeductionsForm27)
                {
                    int deducteeID = SaveImportNonEmployee(cmd, importExcelList.BranchID, importExcelList.FormID,
                        deduction.CustID, deduction.DeducteeSerialNo, (int)deduction.Title, deduction.DeducteeName,
                        deduction.PAN, deduction.DeducteeCode, deduction.FlatDoorBlockNo, deduction.NameOfBuilding,
                        deduction.StreetRoadName, deduction.Area, deduction.City, deduction.StateID, deduction.Pincode,
                        deduction.Phone, deduction.Email, IsIB, isKB);

                    // Form 27 deductions share the deductee path of Form 26 and add the purchase
                    // value beside the payment amount.
                    StartImportDeduction(cmd, "USP_TDS_SaveForm27DeductionForImport", importExcelList.BranchID,
                        importExcelList.FormID, importExcelList.Quarter, deducteeID, deduction.DeductionSerialNo, deduction.SectionID);
                    cmd.Parameters.Add("@VALUEOFPURCHASE", SqlDbType.Decimal).Value = deduction.ValueOfPurchase;
                    cmd.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = deduction.AmountOfPayment;
                    AddDateIfSet(cmd, "@PAYMENTDATE", deduction.AmountPaidCreditedDate);
                    AddTaxAmounts(cmd, deduction.IncomeTaxRate, deduction.IncomeTaxAmount, deduction.SurchargeRate,
                        deduction.SurchargeAmount, deduction.CessRate, deduction.CessAmount);
                    AddDateIfSet(cmd, "@DEDUCTEDDATE", deduction.TaxDeductedDate);
                    // The TCS certificate date is optional like the other dates and is left off
                    // when it still equals Common.DefaultDate.
                    AddDateIfSet(cmd, "@CERTIFICATEDATE", deduction.TCSCertDate);
                    cmd.Parameters.Add("@ISBOOKENTRY", SqlDbType.Bit).Value = deduction.IsBookEntry;
                    cmd.Parameters.Add("@NONDEDREASON", SqlDbType.TinyInt).Value = (int)deduction.NonDeductionReason;
                    cmd.Parameters.Add("@CERTNO", SqlDbType.VarChar).Value = deduction.CertNo;
                    // Grossing-up, rate basis, acknowledgement number, remittance and country are
                    // sent only by the Form 27 import.
                    cmd.Parameters.Add("@ISGROSSINGUP", SqlDbType.Bit).Value = deduction.IsGrossingUp;
                    cmd.Parameters.Add("@TDSRATEASPER", SqlDbType.Char).Value = deduction.RateAsPer;
                    cmd.Parameters.Add("@ACKNO", SqlDbType.VarChar).Value = deduction.AckNo;
                    cmd.Parameters.Add("@REMITTANCEID", SqlDbType.Int).Value = deduction.RemittanceID;
                    cmd.Parameters.Add("@COUNTRYID", SqlDbType.Int).Value = deduction.CountryID;
                    EndImportDeduction(cmd, deduction.ChallanSerialNo, shouldLink);
                }
            });
        }

        /// <summary>
        /// Runs on the caller's command and transaction: deletes the existing records of the
        /// branch, form and quarter when shouldDelete is set, then saves each challan.
        /// </summary>
        private static void SaveImportChallans(SqlCommand cmd, List<Challan> challans, int branchID, int formID, int quarter, bool shouldDelete)
        {
            // The delete uses the same branch, form and quarter key as the challans saved after
            // it, so with shouldDelete the import replaces that quarter's records instead of
            // adding to them. A later failure rolls the delete back as well.
            if (shouldDelete)
            {
                cmd.Parameters.Clear();
                cmd.CommandText = "USP_TDS_DeleteExistingRecordsForImport";
                AddFormKey(cmd, branchID, formID, quarter);
                cmd.ExecuteNonQuery();
            }

            // A null challan list is allowed: the delete above has already run, and the callers go
            // on to the deductions.
            if (challans == null)
            {
                return;
            }

            // CommandText and parameters are reset on every pass, because on the first pass the
            // command still holds the delete procedure and its key.
            foreach (Challan challan in challans)
            {
                cmd.Parameters.Clear();
                cmd.CommandText = "USP_TDS_SaveChallanForImport";
                AddFormKey(cmd, branchID, formID, quarter);
                cmd.Parameters.Add("@SERIALNO", SqlDbType.Int).Value = challan.ChallanSerialNo;
                cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = challan.SectionID;
                cmd.Parameters.Add("@ISNILCHALLAN", SqlDbType.VarChar).Value = challan.IsNillChallan;
                // ModeOfPayment is an enum sent as a TinyInt, so its values must fit between 0 and
                // 255.
                cmd.Parameters.Add("@MODEOFPAYMENT", SqlDbType.TinyInt).Value = (int)challan.ModeOfPayment;
                cmd.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = challan.BankChallanNumber;
                cmd.Parameters.Add("@TRNVOUCHERNO", SqlDbType.VarChar).Value = challan.TransferVoucherNumber;
                cmd.Parameters.Add("@BSRCODE", SqlDbType.VarChar).Value = challan.BankBSRCode;
                AddDateIfSet(cmd, "@CHALLANPAIDDATE", challan.ChallanPaidDate);
                cmd.Parameters.Add("@MINORHEAD", SqlDbType.Int).Value = challan.MinorHead;
                cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = challan.IncomeTax;
                cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = challan.Surcharge;
                cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = challan.EducationCess;
                cmd.Parameters.Add("@INTEREST", SqlDbType.Decimal).Value = challan.Interest;
                cmd.Parameters.Add("@FEE", SqlDbType.Decimal).Value = challan.Fee;
                cmd.Parameters.Add("@OTHERS", SqlDbType.Decimal).Value = challan.Others;
                cmd.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = challan.TotalChallanAmount;
                cmd.Parameters.Add("@CHEQUENO", SqlDbType.VarChar).Value = challan.ChequeNumber;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Saves (or finds) the non-employee deductee of one Form 26 or 27 row on the caller's
        /// command and transaction and returns its deductee id.
        /// </summary>
        private static int SaveImportNonEmployee(SqlCommand cmd, int branchID, int formID, string referenceNo, int serialNo,
            int salutation, string name, string pan, int deducteeCode, string address1, string address2,
            string address3, string address4, string address5, int stateID, string pincode, string phone,
            string email, bool IsIB, bool isKB)
        {
            // Runs once per row between deductions, so it first clears whatever the previous row's
            // deduction call left on the command.
            cmd.Parameters.Clear();
            cmd.CommandText = "USP_TDS_SaveNonEmployeeForImport";
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@REFERENCENO", SqlDbType.VarChar).Value = referenceNo;
            // The serial number travels as @NONEMPLOYEESERIALNO, where the employee path uses
            // @EMPLOYEESERIALNO.
            cmd.Parameters.Add("@NONEMPLOYEESERIALNO", SqlDbType.Int).Value = serialNo;
            cmd.Parameters.Add("@SALUTATION", SqlDbType.SmallInt).Value = salutation;
            cmd.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = pan;
            cmd.Parameters.Add("@DEDUCTEECODE", SqlDbType.SmallInt).Value = deducteeCode;
            AddAddress(cmd, address1, address2, address3, address4, address5, stateID, pincode);
            cmd.Parameters.Add("@PHONENO", SqlDbType.VarChar).Value = phone;
            cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = email;
            cmd.Parameters.Add("@ISIB", SqlDbType.Bit).Value = IsIB;
            cmd.Parameters.Add("@ISKB", SqlDbType.Bit).Value = isKB;
            // The first column of the first selected row, converted by Common.ConvertToInt,
            // becomes the deductee id of the row's deduction.
            return Common.ConvertToInt(cmd.ExecuteScalar());
        }

        /// <summary>
        /// Points the command at a form's deduction procedure with the parameters every form
        /// sends first: the branch, form and quarter, the deductee, serial number and section.
        /// </summary>
        private static void StartImportDeduction(SqlCommand cmd, string procName, int branchID, int formID, int quarter,
            int deducteeID, int serialNo, int sectionID)
        {
            // Clearing here drops the deductee-save parameters, and CommandText switches to the
            // form's deduction procedure.
            cmd.Parameters.Clear();
            cmd.CommandText = procName;
            AddFormKey(cmd, branchID, formID, quarter);
            cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = deducteeID;
            cmd.Parameters.Add("@SERIALNO", SqlDbType.Int).Value = serialNo;
            cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = sectionID;
        }

        /// <summary>
        /// Adds the challan serial number and link flag every form sends last, and saves the deduction.
        /// </summary>
        private static void EndImportDeduction(SqlCommand cmd, int challanSerialNo, bool shouldLink)
        {
            // Added after the form-specific fields. Binding ignores order, but the execute must
            // come last, once every field of the row is on the command.
            cmd.Parameters.Add("@CHALLANSERIALNO", SqlDbType.Int).Value = challanSerialNo;
            cmd.Parameters.Add("@SHOULDLINK", SqlDbType.Bit).Value = shouldLink;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The Int key shared by the import delete, the challan saves, the deduction saves and the
        /// row updates keyed by form and quarter.
        /// </summary>
        private static void AddFormKey(SqlCommand cmd, int branchID, int formID, int quarter)
        {
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
        }

        /// <summary>
        /// Five address lines as VarChar, the state id as Int and the pincode as VarChar. The
        /// employee and non-employee saves and UpdateExistingDeductees each map their own fields
        /// onto the five lines.
        /// </summary>
        private static void AddAddress(SqlCommand cmd, string address1, string address2, string address3, string address4,
            string address5, int stateID, string pincode)
        {
            cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = address1;
            cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = address2;
            cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = address3;
            cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = address4;
            cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = address5;
            cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = stateID;
            cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = pincode;
        }

        private static void AddTaxAmounts(SqlCommand cmd, double incomeTaxRate, double incomeTax, double surchargeRate,
            double surcharge, double cessRate, double cess)
        {
            cmd.Parameters.Add("@INCOMETAXRATE", SqlDbType.Decimal).Value = incomeTaxRate;
            cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = incomeTax;
            cmd.Parameters.Add("@SURCHARGERATE", SqlDbType.Decimal).Value = surchargeRate;
            cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = surcharge;
            cmd.Parameters.Add("@EDUCATIONCESSRATE", SqlDbType.Decimal).Value = cessRate;
            cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = cess;
        }

        /// <summary>
        /// A date still at Common.DefaultDate is not sent, so the procedure stores NULL.
        /// </summary>
        private static void AddDateIfSet(SqlCommand cmd, string name, DateTime date)
        {
            // Example: if TaxDeductedDate equals Common.DefaultDate, @DEDUCTEDDATE is left off the
            // call; any other value, however early, is added as SmallDateTime.
            if (date != Common.DefaultDate)
            {
                cmd.Parameters.Add(name, SqlDbType.SmallDateTime).Value = date;
            }
        }

        /// <summary>
        /// Saves each salary record with its Section 16, Section 10 and Chapter VI-A rows through
        /// the same procedures as SQLF007_Import.ImportSalary, in one transaction. With
        /// shouldDelete the salary details of each branch in the list are deleted first in that
        /// transaction, so a failed import leaves the old details in place. (ImportSalary itself
        /// cannot be called here: it opens its own connection and transaction.)
        /// </summary>
        public override bool ImportExcel(List<ImportExportSalary> salaryDetails, bool shouldDelete)
        {
            // Requests ReadUncommitted for this transaction, where the other imports leave the
            // level Unspecified.
            return InTransaction(IsolationLevel.ReadUncommitted, cmd =>
            {
                if (shouldDelete)
                {
                    // Collects each branch id once. Example: records for branches 5, 5 and 7 give
                    // the list [5, 7], so the delete runs twice, not three times.
                    List<int> branchIDs = new List<int>();
                    foreach (ImportExportSalary obj in salaryDetails)
                    {
                        if (!branchIDs.Contains(obj.salaryDetails.BranchID))
                        {
                            branchIDs.Add(obj.salaryDetails.BranchID);
                        }
                    }
                    foreach (int branchID in branchIDs)
                    {
                        cmd.Parameters.Clear();
                        cmd.CommandText = "USP_TDS_DeleteExistingSalaryDetails";
                        cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                        // The same parameters as DeleteExistingSalaryDetails(branchID, true,
                        // null), but here the delete runs inside the import's transaction and
                        // rolls back if any salary record fails.
                        cmd.Parameters.Add("@DELETEALL", SqlDbType.Bit).Value = true;
                        cmd.Parameters.Add("@BRANCHIDS", SqlDbType.VarChar).Value = DBNull.Value;
                        cmd.ExecuteNonQuery();
                    }
                }
                // Records are saved only after all deletes. A null list, or a record with null
                // salaryDetails, throws here or in the branch loop above, and the import returns
                // false.
                foreach (ImportExportSalary obj in salaryDetails)
                {
                    SaveImportSalary(cmd, obj);
                }
            });
        }

        /// <summary>
        /// One salary record as SQLF007_Import.ImportSalary saves it: the salary row, then, when
        /// the procedure returns a positive id, its Section 16 and Chapter VI-A rows replaced and
        /// its Section 10 rows replaced only when new ones are given.
        /// </summary>
        private static void SaveImportSalary(SqlCommand cmd, ImportExportSalary obj)
        {
            // The salary row and its employee come from the same ImportExportSalary. The employee
            // is cast to Deductee for its id, so an employee of another type fails the cast and
            // rolls back the import.
            SalaryDetails salary = obj.salaryDetails;
            cmd.Parameters.Clear();
            cmd.CommandText = "USP_TDS_SaveSalaryDetails";
            // SalaryDetailID is sent as given; the detail rows below use the id the procedure
            // returns, not this value.
            cmd.Parameters.Add("@SALARYDETAILID", SqlDbType.Int).Value = salary.SalaryDetailID;
            cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = ((Deductee)obj.employee).DeducteeID;
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = salary.BranchID;
            cmd.Parameters.Add("@BASICSALARY", SqlDbType.Decimal).Value = salary.BasicSalary;
            cmd.Parameters.Add("@TAXABLEALLOWANCE", SqlDbType.Decimal).Value = salary.TaxableAllowance;
            cmd.Parameters.Add("@PERKACCUNFURNISHED", SqlDbType.Decimal).Value = salary.PerkWhereAccIsUnfurnished;
            cmd.Parameters.Add("@PERKFURNISHEDVALUE", SqlDbType.Decimal).Value = salary.PerkFurnishedValue;
            cmd.Parameters.Add("@COSTOFFURNITURE", SqlDbType.Decimal).Value = salary.CostOfFurniture;
            cmd.Parameters.Add("@FURNITURERENTALS", SqlDbType.Decimal).Value = salary.FurnitureRentals;
            cmd.Parameters.Add("@PERQVALUEOFFURNITURE", SqlDbType.Decimal).Value = salary.PerquisiteValueOfFurniture;
            cmd.Parameters.Add("@PERKFURNISHEDTOTAL", SqlDbType.Decimal).Value = salary.PerkFurnishedTotal;
            cmd.Parameters.Add("@RENTPAIDBYEMP", SqlDbType.Decimal).Value = salary.RentPaidByEmployee;
            cmd.Parameters.Add("@VALUEOFPERQUISITES", SqlDbType.Decimal).Value = salary.ValueOfPerquisites;
            cmd.Parameters.Add("@CONVEYANCE", SqlDbType.Decimal).Value = salary.Conveyance;
            cmd.Parameters.Add("@REMUNERATION", SqlDbType.Decimal).Value = salary.Remuneration;
            cmd.Parameters.Add("@TAXABLELTC", SqlDbType.Decimal).Value = salary.TaxableLTC;
            cmd.Parameters.Add("@OTHERBENEFITS", SqlDbType.Decimal).Value = salary.OtherBenefits;
            cmd.Parameters.Add("@PFINEXCESSOF12PERC", SqlDbType.Decimal).Value = salary.PFInExcessOf12Perc;
            cmd.Parameters.Add("@EXCESSINTERESTCREDITED", SqlDbType.Decimal).Value = salary.ExcessInterestCredited;
            cmd.Parameters.Add("@TOTALPERQUISITE", SqlDbType.Decimal).Value = salary.TotalValueOfPerquisite;
            cmd.Parameters.Add("@TAXABLEPERQUISITES", SqlDbType.Decimal).Value = salary.TaxablePerquisites;
            cmd.Parameters.Add("@EXEMPTEDALLOWANCES", SqlDbType.Decimal).Value = salary.ExemptedAllowances;
            cmd.Parameters.Add("@GROSSSALARY", SqlDbType.Decimal).Value = salary.GrossSalary;
            cmd.Parameters.Add("@DEDUCTIONUS16", SqlDbType.Decimal).Value = salary.DeductionUnderSection16;
            cmd.Parameters.Add("@INCOMEFROMSALARIES", SqlDbType.Decimal).Value = salary.IncomeFromSalaries;
            cmd.Parameters.Add("@ISOTHERINCOMEDETAILSOPTED", SqlDbType.Decimal).Value = salary.IsOtherIncomeDetailsOpted;
            cmd.Parameters.Add("@SALARYFROMPREVEMP", SqlDbType.Decimal).Value = salary.SalaryFromPrevEmployment;
            cmd.Parameters.Add("@INCOMEFROMHOUSEPROPERTY", SqlDbType.Decimal).Value = salary.IncomeFromHouseProperty;
            cmd.Parameters.Add("@INCOMEFROMBUSINESS", SqlDbType.Decimal).Value = salary.IncomeFromBusiness;
            cmd.Parameters.Add("@CAPITALGAINS", SqlDbType.Decimal).Value = salary.CapitalGains;
            cmd.Parameters.Add("@INCOMEFROMOTHERSOURCES", SqlDbType.Decimal).Value = salary.IncomeFormOtherSources;
            cmd.Parameters.Add("@OTHERINCOME", SqlDbType.Decimal).Value = salary.OtherIncome;
            cmd.Parameters.Add("@GROSSTOTALINCOME", SqlDbType.Decimal).Value = salary.GrossTotalIncome;
            cmd.Parameters.Add("@TOTALDEDUNDERCHAPTERVIA", SqlDbType.Decimal).Value = salary.TotalDedUnderChapter6A;
            cmd.Parameters.Add("@TOTALTAXABLEINCOME", SqlDbType.Decimal).Value = salary.TotalTaxableIncome;
            cmd.Parameters.Add("@TAXONTOTALINCOME", SqlDbType.Decimal).Value = salary.TaxOnTotalIncome;
            cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = salary.Surcharge;
            cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = salary.EducationCess;
            cmd.Parameters.Add("@TOTALINCOMETAXPAYABLE", SqlDbType.Decimal).Value = salary.TotalITPayable;
            cmd.Parameters.Add("@RELIEFUS89", SqlDbType.Decimal).Value = salary.ReliefUnderSection89;
            cmd.Parameters.Add("@NETTAXPAYABLE", SqlDbType.Decimal).Value = salary.NetTaxPayable;
            cmd.Parameters.Add("@TDSITDEDUCTED", SqlDbType.Decimal).Value = salary.IncomeTaxDeducted;
            cmd.Parameters.Add("@TDSSURCHARGEDEDUCTED", SqlDbType.Decimal).Value = salary.SurchargeDeducted;
            cmd.Parameters.Add("@EDUCESSDEDUCTED", SqlDbType.Decimal).Value = salary.EducationCessDeducted;
            cmd.Parameters.Add("@PREVEMPINCOMETAX", SqlDbType.Decimal).Value = salary.PrevEmpIncomeTax;
            cmd.Parameters.Add("@PREVEMPSURCHARGE", SqlDbType.Decimal).Value = salary.PrevEmpSurcharge;
            cmd.Parameters.Add("@PREVEMPCESS", SqlDbType.Decimal).Value = salary.PrevEmpCess;
            cmd.Parameters.Add("@MANUALINCOMETAX", SqlDbType.Decimal).Value = salary.ManualIncomeTax;
            cmd.Parameters.Add("@MANUALSURCHARGE", SqlDbType.Decimal).Value = salary.ManualSurcharge;
            cmd.Parameters.Add("@MANUALCESS", SqlDbType.Decimal).Value = salary.ManualCess;
            cmd.Parameters.Add("@TOTALTDS", SqlDbType.Decimal).Value = salary.TotalTDS;
            cmd.Parameters.Add("@TAXPAYABLE", SqlDbType.Decimal).Value = salary.TaxPayable;
            cmd.Parameters.Add("@CREDITUS87A", SqlDbType.Decimal).Value = salary.CreditUS87A;
            // Four PAN and name pairs with the LL suffix and four with the Lend suffix, numbered 1
            // to 4, all VarChar.
            cmd.Parameters.Add("@PANLL1", SqlDbType.VarChar).Value = salary.PANLL1;
            cmd.Parameters.Add("@NAMELL1", SqlDbType.VarChar).Value = salary.NameLL1;
            cmd.Parameters.Add("@PANLL2", SqlDbType.VarChar).Value = salary.PANLL2;
            cmd.Parameters.Add("@NAMELL2", SqlDbType.VarChar).Value = salary.NameLL2;
            cmd.Parameters.Add("@PANLL3", SqlDbType.VarChar).Value = salary.PANLL3;
            cmd.Parameters.Add("@NAMELL3", SqlDbType.VarChar).Value = salary.NameLL3;
            cmd.Parameters.Add("@PANLL4", SqlDbType.VarChar).Value = salary.PANLL4;
            cmd.Parameters.Add("@NAMELL4", SqlDbType.VarChar).Value = salary.NameLL4;
            cmd.Parameters.Add("@PANLEND1", SqlDbType.VarChar).Value = salary.PANLend1;
            cmd.Parameters.Add("@NAMELEND1", SqlDbType.VarChar).Value = salary.NameLend1;
            cmd.Parameters.Add("@PANLEND2", SqlDbType.VarChar).Value = salary.PANLend2;
            cmd.Parameters.Add("@NAMELEND2", SqlDbType.VarChar).Value = salary.NameLend2;
            cmd.Parameters.Add("@PANLEND3", SqlDbType.VarChar).Value = salary.PANLend3;
            cmd.Parameters.Add("@NAMELEND3", SqlDbType.VarChar).Value = salary.NameLend3;
            cmd.Parameters.Add("@PANLEND4", SqlDbType.VarChar).Value = salary.PANLend4;
            cmd.Parameters.Add("@NAMELEND4", SqlDbType.VarChar).Value = salary.NameLend4;
            cmd.Parameters.Add("@SAFNAME", SqlDbType.VarChar).Value = salary.SAFName;
            // The SAF dates go through as SmallDateTime without the DefaultDate check used by the
            // deduction imports, so an unset date is sent as its actual value.
            cmd.Parameters.Add("@SAFFROMDATE", SqlDbType.SmallDateTime).Value = salary.SAFFromDate;
            cmd.Parameters.Add("@SAFTODATE", SqlDbType.SmallDateTime).Value = salary.SAFToDate;
            cmd.Parameters.Add("@AMTREPAID", SqlDbType.Decimal).Value = salary.AmtRePaid;
            cmd.Parameters.Add("@SAFTAXRATE", SqlDbType.Decimal).Value = salary.SAFTaxRate;
            cmd.Parameters.Add("@SAFTAXDEDUCTED", SqlDbType.Decimal).Value = salary.SAFTaxDeducted;
            // Convert.ToInt32 turns a null scalar into 0, which skips the detail rows below; a
            // DBNull scalar throws InvalidCastException and rolls back the whole import.
            int salaryDetailID = Convert.ToInt32(cmd.ExecuteScalar());
            // The return is per record: the loop in ImportExcel moves on to the next record, and
            // the transaction still commits.
            if (salaryDetailID <= 0)
            {
                return;
            }

            // Section 16 rows are deleted for every saved salary, even when the record has none,
            // so an empty or null list clears the stored rows.
            ExecuteForSalaryDetail(cmd, "USP_TDS_DeleteSection16Details", salaryDetailID);
            if (salary.Section16Details != null && salary.Section16Details.Count > 0)
            {
                // CommandText is set once for the loop. StartSalaryDetailRow clears only the
                // parameters, so the save procedure stays on the command for each item.
                cmd.CommandText = "USP_TDS_SaveSection16Details";
                foreach (Section16Details item in salary.Section16Details)
                {
                    StartSalaryDetailRow(cmd, salaryDetailID, "@SECTION16DETAILID", item.SalarySectionID);
                    cmd.Parameters.Add("@AMOUNT", SqlDbType.Decimal).Value = item.Amount;
                    // Section 16 and Chapter VI-A rows always send empty remarks; only Section 10
                    // items carry their own.
                    cmd.Parameters.Add("@REMARKS", SqlDbType.VarChar).Value = string.Empty;
                    cmd.ExecuteNonQuery();
                }
            }
            // Section 10 is the exception: its delete runs only inside this branch, so a record
            // with no Section 10 items keeps the rows already stored.
            if (salary.Section10Details != null && salary.Section10Details.Count > 0)
            {
                // ExecuteForSalaryDetail sets its own CommandText, so the save procedure has to be
                // set again on the next line.
                ExecuteForSalaryDetail(cmd, "USP_TDS_DeleteSection10Details", salaryDetailID);
                cmd.CommandText = "USP_TDS_SaveSection10Details";
                foreach (Section10Details item in salary.Section10Details)
                {
                    StartSalaryDetailRow(cmd, salaryDetailID, "@SECTION10DETAILID", item.SalarySectionID);
                    cmd.Parameters.Add("@AMOUNT", SqlDbType.Decimal).Value = item.Amount;
                    cmd.Parameters.Add("@REMARKS", SqlDbType.VarChar).Value = item.Remarks;
                    cmd.ExecuteNonQuery();
                }
            }
            // Chapter VI-A rows are cleared unconditionally, like Section 16.
            ExecuteForSalaryDetail(cmd, "USP_TDS_DeleteChapterVIADetails", salaryDetailID);
            if (salary.ChapterVIADetails != null && salary.ChapterVIADetails.Count > 0)
            {
                cmd.CommandText = "USP_TDS_SaveChapterVIADetails";
                foreach (ChapterVIADetails item in salary.ChapterVIADetails)
                {
                    StartSalaryDetailRow(cmd, salaryDetailID, "@CHAPTERVIADETAILID", item.SalarySectionID);
                    cmd.Parameters.Add("@GROSSAMOUNT", SqlDbType.Decimal).Value = item.GrossAmount;
                    cmd.Parameters.Add("@QUALIFYINGAMOUNT", SqlDbType.Decimal).Value = item.QualifyingAmount;
                    cmd.Parameters.Add("@DEDUCTIBLEAMOUNT", SqlDbType.Decimal).Value = item.DeductibleAmount;
                    cmd.Parameters.Add("@REMARKS", SqlDbType.VarChar).Value = string.Empty;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Replaces both the parameters and the command text, so whatever runs next must set its
        /// own CommandText.
        /// </summary>
        private static void ExecuteForSalaryDetail(SqlCommand cmd, string procName, int salaryDetailID)
        {
            cmd.Parameters.Clear();
            cmd.CommandText = procName;
            cmd.Parameters.Add("@SALARYDETAILID", SqlDbType.Int).Value = salaryDetailID;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Starts one Section 16, Section 10 or Chapter VI-A row; -1 as its own id makes it a new row.
        /// </summary>
        private static void StartSalaryDetailRow(SqlCommand cmd, int salaryDetailID, string detailIDName, int salarySectionID)
        {
            // Leaves CommandText alone; each caller sets the save procedure before its loop.
            cmd.Parameters.Clear();
            cmd.Parameters.Add("@SALARYDETAILID", SqlDbType.Int).Value = salaryDetailID;
            cmd.Parameters.Add(detailIDName, SqlDbType.Int).Value = -1;
            cmd.Parameters.Add("@SALARYSECTIONID", SqlDbType.Int).Value = salarySectionID;
        }

        public override DataTable GetDeductionSNoLinkedtoAutoGeneratedChallans(int branchID, int formID, int quarter)
        {
            // Keyed by branch, form and quarter through FormQuarterProc; only the first result
            // table is returned.
            return DB.GetDataSet(FormQuarterProc("USP_TDS_GetDeductionSNoLinkedToAutoGeneratedChallans", branchID, formID, quarter)).Tables[0];
        }

        public override DataTable GetAutoGeneratedChallanSNo(int branchID, int formID, int quarter)
        {
            return DB.GetDataSet(FormQuarterProc("USP_TDS_GetAutoGeneratedChallanSerialNo", branchID, formID, quarter)).Tables[0];
        }

        /// <summary>
        /// Sends each row of challanTable to the procedure in one transaction. The procedure finds
        /// the challan of the branch, form and quarter by its paid date and BSR code and updates
        /// it. Any failure rolls back every row and returns false.
        /// </summary>
        public override bool UpdateChallanDetail(DataTable challanTable, int branchID, int formID, int quarter)
        {
            // The row supplies the paid date, BSR code, bank challan number, serial, section and
            // amounts; the branch, form and quarter come from the arguments and are the same for
            // every row.
            return SaveRows("USP_TDS_UpdateChallanDetailForImport", challanTable, (cmd, row) =>
            {
                AddFormKey(cmd, branchID, formID, quarter);
                // The paid date is taken straight from the row, so a DBNull cell is sent as SQL
                // NULL; this path has no DefaultDate check.
                cmd.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = row["CHALLANPAIDDATE"];
                // AddColumns names each parameter after its column. A column missing from
                // challanTable throws in the DataRow indexer, which fails the transaction and
                // returns false.
                AddColumns(cmd, row, SqlDbType.VarChar, "BSRCODE", "BANKCHALLANNO");
                AddColumns(cmd, row, SqlDbType.Int, "SERIALNO", "SECTIONID");
                AddColumns(cmd, row, SqlDbType.Decimal, "INCOMETAX", "SURCHARGE", "EDUCATIONCESS", "INTEREST", "OTHERS", "CHALLANTOTAL");
            });
        }

        public override DataTable GetExistingDeducteeDetail(int branchID, int formID, int value)
        {
            return DB.GetDataSet(Proc("USP_TDS_GetExistingDeducteeDetail", new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID), new SqlParameter("@VALUE", value))).Tables[0];
        }

        /// <summary>
        /// Sends each deductee row of empTable, keyed by DEDUCTEEID, to the procedure in one
        /// transaction.
        /// </summary>
        public override bool UpdateDeducteeDetail(DataTable empTable, int branchID, int formID, bool IsKB, bool IsPensionar)
        {
            return SaveRows("USP_TDS_UpdateDeducteeDetailForImport", empTable, (cmd, row) =>
            {
                // DEDUCTEEID comes from the row; the branch, form, KB and pensioner values are the
                // same for every row.
                cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = row["DEDUCTEEID"];
                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
                cmd.Parameters.Add("@ISKB", SqlDbType.Bit).Value = IsKB;
                cmd.Parameters.Add("@ISPENSIONER", SqlDbType.Bit).Value = IsPensionar;
                // Columns and parameters share their names. STATEID is the only Int among them, so
                // the VarChar list is split around it.
                AddColumns(cmd, row, SqlDbType.VarChar, "REFERENCENO", "NAME", "PAN", "ADDRESS1", "ADDRESS2", "ADDRESS3", "ADDRESS4", "ADDRESS5");
                AddColumns(cmd, row, SqlDbType.Int, "STATEID");
                AddColumns(cmd, row, SqlDbType.VarChar, "PINCODE");
            });
        }

        public override int GetMaxDeducteeSerialNo(int branchID, bool IsEmployeee)
        {
            return Common.ConvertToInt(DB.ExecuteScalar(Proc("USP_TDS_GetMaxDeducteeSerialNo",
                new SqlParameter("@BRANCHID", branchID), new SqlParameter("@ISEMPLOYEE", IsEmployeee))));
        }

        /// <summary>
        /// One SERIALNO per row, in reader order.
        /// </summary>
        public override List<int> GetExistingDeductionSerialNo(int branchID, int formID, int quarter)
        {
            // Reuses the same int-list mapper as the three-key GetPartPaymentID overload.
            return Read(FormQuarterProc("USP_TDS_GetExistingDeductionSerialNo", branchID, formID, quarter), GetPartPaymentIDFromReader);
        }

        public override DataTable GetChallanDetail(int branchID, int formID, int quarter)
        {
            return DB.GetDataSet(FormQuarterProc("USP_TDS_GetChallanDetailForImport", branchID, formID, quarter)).Tables[0];
        }

        public override DataTable GetExistingDeductionDetail(int branchID, int formID, int quarter)
        {
            return DB.GetDataSet(FormQuarterProc("USP_TDS_GetExistingDeductionDetail", branchID, formID, quarter)).Tables[0];
        }

        /// <summary>
        /// Sends each row's DEDUCTIONID and DEDUCTEEID to the procedure in one transaction, so
        /// each existing deduction is moved to the deductee the row names.
        /// </summary>
        public override bool UpdateDeductionDetail(DataTable deductionDetail, int branchID, int formID, int quarter)
        {
            // Only the two ids come from each row; any other columns of deductionDetail are
            // ignored.
            return SaveRows("USP_TDS_UpdateDeductionDetailForImport", deductionDetail, (cmd, row) =>
            {
                AddFormKey(cmd, branchID, formID, quarter);
                AddColumns(cmd, row, SqlDbType.Int, "DEDUCTIONID", "DEDUCTEEID");
            });
        }

        public override void DeleteDedChalink(string deductionIDs)
        {
            // deductionIDs goes as one string parameter, whose SQL type is inferred as NVarChar.
            DB.ExecuteNonQuery(Proc("USP_TDS_DeleteDeductionChallanLinkForImport", new SqlParameter("@DEDUCTIONIDS", deductionIDs)));
        }

        public override void DeleteExistingRecords(int branchID, int formID, int quarter)
        {
            // Runs outside any transaction, unlike the import delete that SaveImportChallans
            // issues with the same procedure.
            DB.ExecuteNonQuery(FormQuarterProc("USP_TDS_DeleteExistingRecordsForImport", branchID, formID, quarter));
        }

        public override void DeleteExistingRecordsPensioner(int branchID, int formID, int quarter)
        {
            // Pensioner records have their own delete procedure but the same three-key shape, also
            // outside any transaction.
            DB.ExecuteNonQuery(FormQuarterProc("USP_TDS_DeleteExistingRecordsPensionerForImport", branchID, formID, quarter));
        }

        public override DataTable GetEmployeeDetail(int branchID, string brancIDS)
        {
            // A null branch list is sent as DBNull.Value. ADO.NET treats a parameter whose Value
            // is null as not supplied, so the cast and ?? make it an explicit SQL NULL.
            return DB.GetDataSet(Proc("USP_TDS_GetEmployeeDetailForExcelImport", new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@BRANCHIDS", (object)brancIDS ?? DBNull.Value))).Tables[0];
        }

        /// <summary>
        /// Sends each employee row of empTable, keyed by DEDUCTEEID, to the procedure in one
        /// transaction: employment dates, senior-citizen status and gender.
        /// </summary>
        public override bool UpdateEmployeeDetail(DataTable empTable, int branchID, bool IsPensioner, string branchIDs)
        {
            return SaveRows("USP_TDS_UpdateEmployeeDetailForImport", empTable, (cmd, row) =>
            {
                // DEDUCTEEID identifies the row, and the branch id, branch list and pensioner flag
                // are the same for every row.
                cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = row["DEDUCTEEID"];
                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                cmd.Parameters.Add("@BRANCHIDS", SqlDbType.VarChar).Value = (object)branchIDs ?? DBNull.Value;
                cmd.Parameters.Add("@ISPENSIONER", SqlDbType.Bit).Value = IsPensioner;
                // The employment dates go as DateTime here, not SmallDateTime as in the deduction
                // imports; the cells are sent as they are, DBNull included.
                cmd.Parameters.Add("@EMPFROMDATE", SqlDbType.DateTime).Value = row["EMPLOYMENTFROM"];
                cmd.Parameters.Add("@EMPTODATE", SqlDbType.DateTime).Value = row["EMPLOYMENTTO"];
                // ISSENIORCITIZEN and GENDER are read from the row and sent as Int.
                AddColumns(cmd, row, SqlDbType.Int, "ISSENIORCITIZEN", "GENDER");
            });
        }

        public override DataTable GetSalaryDetailsForImport(int branchID, string branchIDs = null)
        {
            return DB.GetDataSet(Proc("USP_TDS_GetSalaryDetailsForImport", new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@BRANCHIDS", (object)branchIDs ?? DBNull.Value))).Tables[0];
        }

        public override DataTable GetChapterVIADetailsForImport(int branchID)
        {
            return DB.GetDataSet(Proc("USP_TDS_GetChapterVIADetailsForImport", new SqlParameter("@BRANCHID", branchID))).Tables[0];
        }

        /// <summary>
        /// Sends each salary row of salaryTable, keyed by SALARYDETAILID and DEDUCTEEID, to the
        /// procedure in one transaction. The amount columns are named as the parameters.
        /// </summary>
        public override bool UpdateSalaryDetail(DataTable salaryTable, int branchID, string branchIDs = null)
        {
            return SaveRows("USP_TDS_UpdateSalaryDetailForImport", salaryTable, (cmd, row) =>
            {
                // SALARYDETAILID and DEDUCTEEID identify the row; the branch id and the null-safe
                // branch list are the same for every row.
                AddColumns(cmd, row, SqlDbType.Int, "SALARYDETAILID", "DEDUCTEEID");
                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                cmd.Parameters.Add("@BRANCHIDS", SqlDbType.VarChar).Value = (object)branchIDs ?? DBNull.Value;
                // All eighteen amount columns must exist in salaryTable; a missing one throws and
                // rolls back every row of the call.
                AddColumns(cmd, row, SqlDbType.Decimal, "BASICSALARY", "TAXABLEALLOWANCE", "EXEMPTEDALLOWANCES", "PERKACCUNFURNISHED",
                    "PERKFURNISHEDVALUE", "COSTOFFURNITURE", "FURNITURERENTALS", "PERQVALUEOFFURNITURE",
                    "PERKFURNISHEDTOTAL", "RENTPAIDBYEMP", "VALUEOFPERQUISITES", "CONVEYANCE",
                    "REMUNERATION", "TAXABLELTC", "OTHERBENEFITS", "PFINEXCESSOF12PERC",
                    "EXCESSINTERESTCREDITED", "OTHERINCOME");
            });
        }

        /// <summary>
        /// Sends each Chapter VI-A row of salaryTable to the procedure in one transaction.
        /// </summary>
        public override bool UpdateChapterVIADetail(DataTable salaryTable, int branchID)
        {
            return SaveRows("USP_TDS_UpdateChapterVIADetailForImport", salaryTable, (cmd, row) =>
            {
                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                // Each row is identified only by its salary detail and section ids; no Chapter
                // VI-A detail id is sent, unlike the -1 that SaveImportSalary sends.
                AddColumns(cmd, row, SqlDbType.Int, "SALARYDETAILID", "SALARYSECTIONID");
                AddColumns(cmd, row, SqlDbType.Decimal, "GROSSAMOUNT", "QUALIFYINGAMOUNT", "DEDUCTIBLEAMOUNT");
            });
        }

        /// <summary>
        /// Any database error is reported as false.
        /// </summary>
        public override bool DeleteExistingSalaryDetails(int branchID, bool DeleteAll, string branchIDs = null)
        {
            // The same three parameters as the delete the salary ImportExcel runs in its
            // transaction; here it runs alone, and a failure shows only as false.
            return TryExecute(Proc("USP_TDS_DeleteExistingSalaryDetails", new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@DELETEALL", DeleteAll), new SqlParameter("@BRANCHIDS", (object)branchIDs ?? DBNull.Value)));
        }

        public override bool DeleteExistingSalaryDetailsPensioner(int branchID)
        {
            return TryExecute(Proc("USP_TDS_DeleteExistingSalaryDetailsPensioner", new SqlParameter("@BRANCHID", branchID)));
        }

        public override int GetSalaryDetailID(int branchID)
        {
            return Common.ConvertToInt(DB.ExecuteScalar(Proc("USP_TDS_GetSalaryDetailIDForImport", new SqlParameter("@BRANCHID", branchID))));
        }

        /// <summary>
        /// Import status of the branch's spreadsheet import, kept per quarter.
        /// </summary>
        public override ImportStatus GetCurImportDetails(int branchID)
        {
            // Only the first row is mapped; a null reader or an empty result gives null rather
            // than a status object.
            return Read(Proc("USP_TDS_GetCurExcelImportDetails", new SqlParameter("@BRANCHID", branchID)),
                reader => reader != null && reader.Read() ? GetImportStatusDetailFromReader(reader) : null);
        }

        public override int SaveImportStatusDetail(ImportStatus importStatus)
        {
            // The status's MonthId goes to @QUARTER. The scalar result is converted with
            // Common.ConvertToInt and the command is disposed.
            return ExecuteScalarInt(Proc("USP_TDS_SaveExcelImportStatusDetail",
                Param("@BRANCHID", SqlDbType.Int, importStatus.BranchID),
                Param("@QUARTER", SqlDbType.Int, importStatus.MonthId),
                Param("@ISVALID", SqlDbType.Bit, importStatus.IsValid),
                Param("@ISREQACTIVE", SqlDbType.Bit, importStatus.IsRequestActive),
                Param("@QUEUEID", SqlDbType.VarChar, importStatus.QueueId),
                Param("@CURSTATUS", SqlDbType.Int, importStatus.CurStatus)));
        }

        public override int UpdateImportStatusDetail(int branchID, int quarter, bool isValid, int CurStatus, DateTime importedDate)
        {
            // importedDate is sent as SmallDateTime, so it is rounded to the minute.
            return ExecuteScalarInt(Proc("USP_TDS_UpdateExcelImportStatusDetail",
                Param("@BRANCHID", SqlDbType.Int, branchID),
                Param("@QUARTER", SqlDbType.Int, quarter),
                Param("@ISVALID", SqlDbType.Bit, isValid),
                Param("@CURSTATUS", SqlDbType.Int, CurStatus),
                Param("@IMPORTEDDATE", SqlDbType.SmallDateTime, importedDate)));
        }

        public override int UpdateRecCount(int branchID, int quarter, int recCount)
        {
            return ExecuteScalarInt(Proc("USP_TDS_UpdateExcelImportRecCount", Param("@BRANCHID", SqlDbType.Int, branchID),
                Param("@QUARTER", SqlDbType.Int, quarter), Param("@RECCOUNT", SqlDbType.Int, recCount)));
        }

        public override int UpdateCurReqForNew(int branchID)
        {
            return ExecuteScalarInt(Proc("USP_TDS_UpdateExcelImportCurReqForNew", Param("@BRANCHID", SqlDbType.Int, branchID)));
        }

        #endregion

        public override DataTable GetStaffDeductionSerialNo(int branchId, int formId, int quarter)
        {
            return DB.GetDataSet(FormQuarterProc("USP_TDS_GetStaffDeductionSerialNo", branchId, formId, quarter)).Tables[0];
        }

        public override List<ErrorList> GetPanMismatchRecords(string ReferenceAndPan)
        {
            // ReferenceAndPan goes as one string parameter, and the reader helper maps the
            // returned rows into ErrorList items.
            return Read(Proc("USP_TDS_GetPanMismatchRecords", new SqlParameter("@REFERENCEANDPAN", ReferenceAndPan)),
                GetPanMismatchRecordsFromReader);
        }

        public override string UpdateEmpSerialNoBranchwise()
        {
            // Takes no parameters; the scalar result goes through Common.ConvertToString.
            return Common.ConvertToString(DB.ExecuteScalar(Proc("USP_TDS_UpdateEmpSerialNoBranchwise")));
        }

        public override bool DeleteExistingSalaryDetailsDeducteeWise(int branchID, bool DeleteAll, string branchIDs = null, string deducteeIDs = null)
        {
            // DeleteExistingSalaryDetails plus a deducteeIDs list. Both nullable lists go as SQL
            // NULL when absent, and any failure gives false.
            return TryExecute(Proc("USP_TDS_DeleteExistingSalaryDetailsDeducteeWise", new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@DELETEALL", DeleteAll), new SqlParameter("@BRANCHIDS", (object)branchIDs ?? DBNull.Value),
                new SqlParameter("@DEDUCTEEIDS", (object)deducteeIDs ?? DBNull.Value)));
        }

        /// <summary>
        /// Sends each deductor row to the procedure in one transaction, for the forms listed in
        /// formIDs.
        /// </summary>
        public override bool SaveDeductor(DataTable deductorDetail, int branchID, string formIDs)
        {
            // formIDs is one VarChar for all rows. Each row's deductor columns go under their own
            // names, and STATEID is the only Int.
            return SaveRows("USP_TDS_SaveDeductorForImport", deductorDetail, (cmd, row) =>
            {
                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                cmd.Parameters.Add("@FORMIDS", SqlDbType.VarChar).Value = formIDs;
                AddColumns(cmd, row, SqlDbType.VarChar, "DEDUCTORNAME", "TAN", "PAN", "ADDRESS1", "ADDRESS2", "ADDRESS3", "ADDRESS4", "ADDRESS5");
                AddColumns(cmd, row, SqlDbType.Int, "STATEID");
                AddColumns(cmd, row, SqlDbType.VarChar, "PINCODE", "EMAILADDRESS", "PHONENO");
            });
        }

        public override bool DeleteExistingData(int branchID)
        {
            // Runs outside any transaction; a failure gives false instead of an exception.
            return TryExecute(Proc("USP_TDS_DeleteExistingDataForImport", new SqlParameter("@BRANCHID", branchID)));
        }

        public override DataTable GetDeducteeDetails(int branchID)
        {
            return DB.GetDataSet(Proc("USP_TDS_GetDeducteeDetailsForImport", new SqlParameter("@BRANCHID", branchID))).Tables[0];
        }

        public override List<Deduction> GetDeductionID(int branchID, int formID)
        {
            // GetAllDeductionsCollection maps the rows into Deduction objects; GetLinkedDeductions
            // uses the same mapper.
            return Read(Proc("USP_TDS_GetDeductionIDForImport", new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID)), GetAllDeductionsCollection);
        }

        public override List<Challan> GetChallanID(int branchID, int formID)
        {
            return Read(Proc("USP_TDS_GetChallanIDForImport", new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID)), GetChallansFromReader);
        }

        /// <summary>
        /// One PartPayment per row. A null reader gives an empty list.
        /// </summary>
        public override List<PartPayment> GetPartPaymentID(int branchID, int formID)
        {
            return Read(Proc("USP_TDS_GetPartPaymentIDForImport", new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID)), reader =>
            {
                List<PartPayment> partPayments = new List<PartPayment>();
                // The null check is part of the loop condition, so a null reader ends the loop at
                // once and the empty list is returned.
                while (reader != null && reader.Read())
                {
                    // All four columns go through Common.ConvertToInt.
                    partPayments.Add(new PartPayment
                    {
                        PartPaymentID = Common.ConvertToInt(reader["PARTPAYMENTID"]),
                        DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]),
                        Quarter = Common.ConvertToInt(reader["QUARTER"]),
                        SerialNo = Common.ConvertToInt(reader["SERIALNO"])
                    });
                }
                return partPayments;
            });
        }

        public override bool UpdateSerialNo(int branchID, string formIDs)
        {
            return TryExecute(Proc("USP_TDS_UpdateSerialNoForImport",
                new SqlParameter("@BRANCHID", branchID), new SqlParameter("@FORMIDS", formIDs)));
        }

        public override DataTable GetExistingDeductees(int branchID, bool IsEmployee, int value)
        {
            return DB.GetDataSet(Proc("USP_TDS_GetExistingDeducteesForImport", new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@ISEMPLOYEE", IsEmployee), new SqlParameter("@VALUE", value))).Tables[0];
        }

        /// <summary>
        /// Each srcTable row updates the first destTable deductee with the same reference number;
        /// the rows are sent one by one in one transaction. Unmatched source rows are skipped.
        /// </summary>
        public override bool UpdateExistingDeducteesBasedOnRefNo(int branchID, bool Isemployee, DataTable srcTable, DataTable destTable)
        {
            // Matches the destination's REFERENCENO against the source's ReferenceNo and sends the
            // source row's Name as @NAME.
            return UpdateExistingDeductees("USP_TDS_UpdateExistingDeducteesBasedOnRefNo", "REFERENCENO", "ReferenceNo",
                "@NAME", "Name", branchID, Isemployee, srcTable, destTable);
        }

        /// <summary>
        /// As UpdateExistingDeducteesBasedOnRefNo, matching on the deductee name and also storing
        /// the reference number of the source row.
        /// </summary>
        public override bool UpdateExistingDeducteesBasedOnName(int branchID, bool Isemployee, DataTable srcTable, DataTable destTable)
        {
            // Matches NAME against Name and sends the source row's ReferenceNo as @REFNO.
            return UpdateExistingDeductees("USP_TDS_UpdateExistingDeducteesBasedOnName", "NAME", "Name",
                "@REFNO", "ReferenceNo", branchID, Isemployee, srcTable, destTable);
        }

        /// <summary>
        /// Each srcTable row whose srcMatchColumn equals destMatchColumn of a destTable row updates
        /// the first such deductee, sending the source row's other identifying column as
        /// sentParameter. Unmatched source rows are skipped.
        /// </summary>
        private static bool UpdateExistingDeductees(string procName, string destMatchColumn, string srcMatchColumn,
            string sentParameter, string sentColumn, int branchID, bool Isemployee, DataTable srcTable, DataTable destTable)
        {
            return InTransaction(IsolationLevel.Unspecified, cmd =>
            {
                // The procedure is set once; inside the loops only the parameters are cleared and
                // refilled, so every matched row calls the same procedure.
                cmd.CommandText = procName;
                // Each source row scans the destination rows in order up to its first match, so
                // the work grows with the product of the two row counts.
                foreach (DataRow dr in srcTable.Rows)
                {
                    foreach (DataRow dr2 in destTable.Rows)
                    {
                        // Both sides are compared as strings, case-sensitively. A DBNull cell
                        // becomes the empty string, so a null source value matches a destination
                        // value that is null or empty.
                        if (dr2[destMatchColumn].ToString() == dr[srcMatchColumn].ToString())
                        {
                            cmd.Parameters.Clear();
                            cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = dr2["DEDUCTEEID"];
                            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                            cmd.Parameters.Add("@ISEMPLOYEE", SqlDbType.Bit).Value = Isemployee;
                            // The caller picks this pair: @NAME from Name when matching by
                            // reference number, or @REFNO from ReferenceNo when matching by name.
                            cmd.Parameters.Add(sentParameter, SqlDbType.VarChar).Value = dr[sentColumn].ToString();
                            cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = dr["PAN"].ToString();
                            cmd.Parameters.Add("@PANREFERENCE", SqlDbType.VarChar).Value = dr["PanRef"].ToString();
                            // The source's CITY column fills the fifth address line. STATEID goes
                            // through Convert.ToInt32, which throws on a DBNull cell and rolls
                            // back every update of the call.
                            AddAddress(cmd, dr["ADDRESS1"].ToString(), dr["ADDRESS2"].ToString(), dr["ADDRESS3"].ToString(),
                                dr["ADDRESS4"].ToString(), dr["CITY"].ToString(), Convert.ToInt32(dr["STATEID"]), dr["PINCODE"].ToString());
                            cmd.ExecuteNonQuery();
                            // Stops at the first matching destination row, so any later duplicates
                            // in destTable are not updated.
                            break;
                        }
                    }
                }
            });
        }

        public override List<Deduction> GetLinkedDeductions(int branchID, int formID, int quarter)
        {
            return Read(FormQuarterProc("USP_TDS_GetLinkedDeductionsForImport", branchID, formID, quarter), GetAllDeductionsCollection);
        }

        public override List<Challan> GetLinkedChallans(int branchID, int formID, int quarter)
        {
            return Read(FormQuarterProc("USP_TDS_GetLinkedChallansForImport", branchID, formID, quarter), GetChallansFromReader);
        }

        public override List<int> GetPartPaymentID(int branchID, int formID, int quarter)
        {
            // Same int-list mapper as GetExistingDeductionSerialNo, applied to the part-payment
            // serial numbers of the quarter.
            return Read(FormQuarterProc("USP_TDS_GetPartPaymentSerialNoForImport", branchID, formID, quarter), GetPartPaymentIDFromReader);
        }

        public override DataTable existingSerialNos(int branchID, int formID, int quarter, string entryType)
        {
            // FormQuarterProc returns the command with its three keys, and @ENTRYTYPE is appended
            // before it runs.
            DbCommand cmd = FormQuarterProc("USP_TDS_GetExistingSerialNos", branchID, formID, quarter);
            cmd.Parameters.Add(new SqlParameter("@ENTRYTYPE", entryType));
            return DB.GetDataSet(cmd).Tables[0];
        }

        #region Helpers

        /// <summary>
        /// A stored procedure command with the given parameters, for the DB helpers.
        /// </summary>
        private static DbCommand Proc(string procName, params SqlParameter[] parameters)
        {
            // Created as a SqlCommand so SqlParameter instances can be added, and returned as
            // DbCommand for the DB helpers.
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = procName;
            // StoredProcedure makes CommandText the procedure name and binds the parameters by
            // name.
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddRange(parameters);
            return cmd;
        }

        /// <summary>
        /// A procedure keyed by @BRANCHID, @FORMID and @QUARTER.
        /// </summary>
        private static DbCommand FormQuarterProc(string procName, int branchID, int formID, int quarter)
        {
            return Proc(procName, new SqlParameter("@BRANCHID", branchID), new SqlParameter("@FORMID", formID),
                new SqlParameter("@QUARTER", quarter));
        }

        private static SqlParameter Param(string name, SqlDbType type, object value)
        {
            // The type is fixed instead of inferred from the value: a DateTime goes out as
            // SmallDateTime when asked, and a null QueueId keeps its VarChar type.
            SqlParameter parameter = new SqlParameter(name, type);
            parameter.Value = value;
            return parameter;
        }

        /// <summary>
        /// Runs the command as a reader, maps it (the reader may be null) and closes it.
        /// </summary>
        private static T Read<T>(DbCommand cmd, Func<DbDataReader, T> map)
        {
            // map must read everything it needs before returning, because the reader is closed
            // right after it.
            DbDataReader reader = DB.GetDataReader(cmd);
            T result = map(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            // The command is disposed here, so no caller keeps it after the read.
            cmd.Dispose();
            return result;
        }

        private static int ExecuteScalarInt(DbCommand cmd)
        {
            int returnValue = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return returnValue;
        }

        /// <summary>
        /// Any database error is reported as false.
        /// </summary>
        private static bool TryExecute(DbCommand cmd)
        {
            try
            {
                // Swallows every exception, so a missing procedure and a constraint failure look
                // the same to callers: false.
                DB.ExecuteNonQuery(cmd);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs work on one stored procedure command in one transaction on a new connection
        /// (Unspecified keeps the connection's default level). Commits and returns true, or on any
        /// failure rolls everything back and returns false.
        /// </summary>
        private static bool InTransaction(IsolationLevel isolationLevel, Action<SqlCommand> work)
        {
            // Open and BeginTransaction run before the try, so a failure to connect or to start
            // the transaction is thrown to the caller instead of returning false.
            SqlConnection conn = (SqlConnection)DB.Connection;
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction(isolationLevel);
            try
            {
                // One command serves the whole unit of work; work reuses it across procedures by
                // changing CommandText and Parameters.
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = conn;
                cmd.Transaction = trans;
                // Any exception from work, including an invalid cast or a null reference in the
                // caller's lambda, reaches the catch and rolls back.
                work(cmd);
                // Commit runs only after work has returned, and a commit that throws goes to the
                // same catch.
                trans.Commit();
                return true;
            }
            catch (Exception)
            {
                trans.Rollback();
                return false;
            }
            finally
            {
                // The finally runs on both paths, so the connection is closed and disposed after
                // the commit or the rollback.
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
                conn.Dispose();
            }
        }

        /// <summary>
        /// Sends each row of table to the procedure in one transaction; addParameters adds the
        /// row's parameters.
        /// </summary>
        private static bool SaveRows(string procName, DataTable table, Action<SqlCommand, DataRow> addParameters)
        {
            return InTransaction(IsolationLevel.Unspecified, cmd =>
            {
                cmd.CommandText = procName;
                // An empty table commits an empty transaction and returns true; a null table
                // throws inside work and returns false.
                foreach (DataRow row in table.Rows)
                {
                    // Clears the previous row's parameters so each call carries only this row's
                    // values.
                    cmd.Parameters.Clear();
                    addParameters(cmd, row);
                    cmd.ExecuteNonQuery();
                }
            });
        }

        /// <summary>
        /// Adds each column of the row as the parameter of the same name and type.
        /// </summary>
        private static void AddColumns(SqlCommand cmd, DataRow row, SqlDbType type, params string[] columns)
        {
            foreach (string column in columns)
            {
                // Example: column "PAN" with type VarChar adds @PAN set to row["PAN"]. A DBNull
                // cell is sent as SQL NULL, and a column absent from the table throws
                // ArgumentException.
                cmd.Parameters.Add("@" + column, type).Value = row[column];
            }
        }

        #endregion
    }
}
