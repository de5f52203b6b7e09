/*
 * Reads and saves deduction records for the correction workflow, using stored procedures through
 * the shared DB helper. Most read methods build a command, pass parameters, hand the reader to a
 * mapping helper such as GetDeductionCollection, then close the reader and dispose the command.
 * The list and count queries choose between a Form24 procedure and a combined 26/27 procedure from
 * formID, so a paged list and its total always come from the same pair of procedures. Saving runs
 * in a fixed order: an optional challan amount check outside any transaction, then a deductee save
 * whose returned ID feeds the deduction save, both in one transaction.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;

#endregion

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public partial class SqlCorrection : CorrectionDAO
    {
        #region CorrectionDAO Members

        /// <summary>
        /// Returns one page of existing deductions for the given filters. The procedure is chosen
        /// by formID: Form24 uses the Form24 procedure, and any other formID, not just 26 or 27,
        /// falls to the 2627 procedure. startRow and pageSize go straight to the procedure, so the
        /// paging itself happens in SQL. GetExistingDedsCount takes the same filters without
        /// paging, so a caller can pair the two to work out the page count.
        /// </summary>
        public override List<eReturnDeductee> GetExistingDeductions(int startRow, int pageSize, int branchID, int formID,
                                                                    int quarter, int sectionID, string name,
                                                                    bool showAll, int challanSerialNo)
        {
            List<eReturnDeductee> deductionCollection = null;
            var command = new SqlCommand
                              {
                                  CommandText = formID == (int)FormType.Form24 ? "USP_TDS_GetForm24ExistingDeds" : "USP_TDS_GetForm2627ExistingDeds",
                                  CommandType = CommandType.StoredProcedure
                              };
            // These parameters are built from values only, so each SQL type is inferred from the
            // CLR type (int, string, bool) rather than stated, unlike the typed Add calls further
            // down.
            var parameters = new[]
                                 {
                                     new SqlParameter("@STARTROW", startRow), new SqlParameter("@PAGESIZE", pageSize),
                                     new SqlParameter("@BRANCHID", branchID), new SqlParameter("@FORMID", formID),
                                     new SqlParameter("@QUARTER", quarter), new SqlParameter("@SECTIONID", sectionID),
                                     new SqlParameter("@NAME", name), new SqlParameter("@SHOWALL", showAll),
                                     new SqlParameter("@CHALLANSERIALNO", challanSerialNo)
                                 };

            command.Parameters.AddRange(parameters);
            // GetDeductionCollection gets the reader before the null check below, so a null from
            // DB.GetDataReader reaches it as it is.
            DbDataReader reader = DB.GetDataReader(command);
            deductionCollection = GetDeductionCollection(reader);
            // The reader is closed only after the collection is fully built, because closing it
            // earlier would cut off the rows still to be read.
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return deductionCollection;
        }

        public override int GetExistingDedsCount(int branchID, int formID, int quarter, int sectionID, string name,
                                                 bool showAll, int challanSerialNo)
        {
            int count = 0;
            var command = new SqlCommand()
                              {
                                  CommandText = formID == (int)FormType.Form24 ? "USP_TDS_GetForm24ExistingDedsCount" : "USP_TDS_GetForm2627ExistingDedsCount",
                                  CommandType = CommandType.StoredProcedure
                              };
            var parameters = new[]
                                 {
                                     new SqlParameter("@BRANCHID", branchID),
                                     new SqlParameter("@FORMID", formID),
                                     new SqlParameter("@QUARTER", quarter), new SqlParameter("@SECTIONID", sectionID),
                                     new SqlParameter("@NAME", name), new SqlParameter("@SHOWALL", showAll),
                                     new SqlParameter("@CHALLANSERIALNO", challanSerialNo)
                                 };
            command.Parameters.AddRange(parameters);
            count = Common.ConvertToInt(DB.ExecuteScalar(command));
            command.Dispose();
            return count;
        }

        /// <summary>
        /// Returns one page of deductions matching a wide set of optional filters, with the same
        /// Form24-or-other procedure choice as GetExistingDeductions. updateItems, deleteItems,
        /// excludedItems and unlinkedDedItems are passed on as plain VarChar strings, and the
        /// procedure interprets them. Amount ranges are always sent. Each date bound is sent only
        /// when it differs from Common.DefaultDate. The reader is mapped by GetDeductionCollection,
        /// the same helper the unfiltered list uses.
        /// </summary>
        public override List<eReturnDeductee> GetUpdatedDeductionDetails(int startRow, int pageSize, int branchID,
                                                                         int formID, int quarter, string updateItems,
                                                                         string deleteItems, string excludedItems, string unlinkedDedItems,
                                                                         int serialNo, string name, int pan,
                                                                         string sectionID, double amtFrom,
                                                                         double amtTo, DateTime paidDateFrom,
                                                                         DateTime paidDateTo, double taxAmtFrom,
                                                                         double taxAmtTo, DateTime taxDateFrom,
                                                                         DateTime taxDateTo, int nonDedReason)
        {
            List<eReturnDeductee> deductionCollection = null;
            SqlCommand command = new SqlCommand()
                {
                    CommandText =
                        formID == (int)FormType.Form24 ? "USP_TDS_GetForm24UpdatedDeductions" : "USP_TDS_GetForm2627UpdatedDeductions",
                    CommandType = CommandType.StoredProcedure
                };

            // Each parameter is added with an explicit SqlDbType, so values are sent with the
            // stated SQL type rather than one inferred from the .NET value.
            command.Parameters.Add("@STARTROW", SqlDbType.Int).Value = startRow;
            command.Parameters.Add("@PAGESIZE", SqlDbType.Int).Value = pageSize;
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            command.Parameters.Add("@UPDATEITEMS", SqlDbType.VarChar).Value = updateItems;
            command.Parameters.Add("@DELETEITEMS", SqlDbType.VarChar).Value = deleteItems;
            command.Parameters.Add("@EXCLUDEDITEMS", SqlDbType.VarChar).Value = excludedItems;
            command.Parameters.Add("@UNLINKEDDEDITEMS", SqlDbType.VarChar).Value = unlinkedDedItems;
            command.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            command.Parameters.Add("@SECTIONID", SqlDbType.VarChar).Value = sectionID;
            command.Parameters.Add("@SERIALNO", SqlDbType.VarChar).Value = serialNo;
            command.Parameters.Add("@AMTFROM", SqlDbType.Decimal).Value = amtFrom;
            command.Parameters.Add("@AMTTO", SqlDbType.Decimal).Value = amtTo;
            command.Parameters.Add("@PAN", SqlDbType.Int).Value = pan;

            command.Parameters.Add("@NONDEDREASON", SqlDbType.Int).Value = nonDedReason;
            // Common.DefaultDate marks an unset bound, and an unset bound is left out entirely so
            // the procedure's own parameter default applies. Example: paidDateFrom equal to
            // DefaultDate and paidDateTo set to a real date sends only @PAIDDATETO, leaving the
            // range open at the start.
            if (paidDateFrom != Common.DefaultDate)
                command.Parameters.Add("@PAIDDATEFROM", SqlDbType.SmallDateTime).Value = paidDateFrom;
            if (paidDateTo != Common.DefaultDate)
                command.Parameters.Add("@PAIDDATETO", SqlDbType.SmallDateTime).Value = paidDateTo;
            command.Parameters.Add("@TAXAMTFROM", SqlDbType.Decimal).Value = taxAmtFrom;
            command.Parameters.Add("@TAXAMTTO", SqlDbType.Decimal).Value = taxAmtTo;
            // The tax date bounds follow the same rule as the paid dates: each one is omitted
            // independently when it equals Common.DefaultDate.
            if (taxDateFrom != Common.DefaultDate)
                command.Parameters.Add("@TAXDATEFROM", SqlDbType.SmallDateTime).Value = taxDateFrom;
            if (taxDateTo != Common.DefaultDate)
                command.Parameters.Add("@TAXDATETO", SqlDbType.SmallDateTime).Value = taxDateTo;
            DbDataReader reader = DB.GetDataReader(command);
            deductionCollection = GetDeductionCollection(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return deductionCollection;
        }

        /// <summary>
        /// Returns the procedure's single scalar as a string. Convert.ToString turns both a null
        /// result and DBNull into an empty string, so a caller sees an empty string rather than
        /// null when no value comes back.
        /// </summary>
        public override string GetUpdatedDeductionSlNos(int branchID, int formID, int quarter)
        {
            DbCommand command = new SqlCommand()
                                    {CommandText = "USP_TDS_GetUpdatedDeductionSlNos", CommandType = CommandType.StoredProcedure};
            SqlParameter[] parameters = new[]
                                            {
                                                new SqlParameter("@BRANCHID", branchID),
                                                new SqlParameter("@FORMID", formID), new SqlParameter("@QUARTER", quarter)
                                            };
            command.Parameters.AddRange(parameters);
            return Convert.ToString(DB.ExecuteScalar(command));
        }

        /// <summary>
        /// Runs the PAN-update procedure for the branch, form and quarter and maps the rows with
        /// GetDeducteeSlNo. GetUpdatedC3DeducteeSlNos has the same shape and differs only in the
        /// procedure it calls.
        /// </summary>
        public override List<eReturnDeductee> GetUpdatedPanDeducteeSlNos(int branchID, int formID, int quarter)
        {
            List<eReturnDeductee> deducteeCollection = null;
            SqlCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetUpdatedPanDeducteeSlNos"
            };

            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;

            DbDataReader reader = DB.GetDataReader(command);
            deducteeCollection = GetDeducteeSlNo(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return deducteeCollection;
        }

        /// <summary>
        /// Same flow as GetUpdatedPanDeducteeSlNos, but calls the C3 procedure. Both results go
        /// through GetDeducteeSlNo, so both procedures must return the columns that helper reads.
        /// </summary>
        public override List<eReturnDeductee> GetUpdatedC3DeducteeSlNos(int branchID, int formID, int quarter)
        {
            List<eReturnDeductee> deducteeCollection = null;
            SqlCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetUpdatedC3DeducteeSlNos"
            };

            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;

            DbDataReader reader = DB.GetDataReader(command);
            deducteeCollection = GetDeducteeSlNo(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return deducteeCollection;
        }

        /// <summary>
        /// Returns the single deduction for a serial number, or null when the reader is null or has
        /// no rows. Only the first row is read, and any further rows are ignored.
        /// </summary>
        public override eReturnDeductee GetDeductionDetail(int branchID, int formID, int quarter, int deductionSlNo)
        {
            eReturnDeductee deduction = null;
            DbCommand command = new SqlCommand
                                    {
                                        CommandText = "USP_TDS_GetCorrDeductionDetail",
                                        CommandType = CommandType.StoredProcedure
                                    };
            var parameters = new[]
                                 {
                                     new SqlParameter("@BRANCHID", branchID),
                                     new SqlParameter("@FORMID", formID), new SqlParameter("@QUARTER", quarter),
                                     new SqlParameter("@DEDUCTIONSLNO", deductionSlNo)
                                 };
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);

            // Read() must succeed before the reader-taking GetDeductionDetail overload maps the
            // current row. The short-circuit && keeps Read() from being called on a null reader.
            if (reader != null && reader.Read())
            {
                deduction = GetDeductionDetail(reader);
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return deduction;
        }

        /// <summary>
        /// Returns the challan serial numbers for a section as mapped eReturnChallan objects, built
        /// by GetChallanDetailsFromReader.
        /// </summary>
        public override List<eReturnChallan> GetChallanSlNos(int branchID, int formID, int quarter, int sectionID)
        {
            List<eReturnChallan> challanDetails = null;
            DbCommand command = new SqlCommand()
                                    {CommandText = "USP_TDS_GetChallanSlNos", CommandType = CommandType.StoredProcedure};
            var parameters = new[]
                                 {
                                     new SqlParameter("@BRANCHID", branchID),
                                     new SqlParameter("@FORMID", formID), new SqlParameter("@QUARTER", quarter),
                                     new SqlParameter("@SECTIONID", sectionID)
                                 };
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);
            challanDetails = GetChallanDetailsFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return challanDetails;
        }

        /// <summary>
        /// Calls the same procedure as GetChallanSlNos but returns the first table of the DataSet
        /// without mapping it, so its columns are whatever the procedure returns.
        /// </summary>
        public override DataTable GetChallanDetail(int branchID, int formID, int quarter, int sectionID)
        {
            List<eReturnChallan> challanDetails = new List<eReturnChallan>();
            DbCommand command = new SqlCommand()
            {
                CommandText = "USP_TDS_GetChallanSlNos",
                CommandType = CommandType.StoredProcedure
            };
            var parameters = new[]
                                 {
                                     new SqlParameter("@BRANCHID", branchID),
                                     new SqlParameter("@FORMID", formID), new SqlParameter("@QUARTER", quarter),
                                     new SqlParameter("@SECTIONID", sectionID)
                                 };
            command.Parameters.AddRange(parameters);

            DataSet ds = DB.GetDataSet(command);
            return ds.Tables[0];
        }

        private int CheckChallanAmount(int branchid, int formType, int quarter, int deductionSerialNo,
                                       int challanEreturnID, int challanSerialNo, double taxDeducted, double challanAmount,
                                       int correctionStatus)
        {
            if ((correctionStatus == (int) CorrectionStatus.ChallanToBeCreated) ||
                (correctionStatus == (int) CorrectionStatus.ChallanSerialNoModified) ||
                (correctionStatus == (int) CorrectionStatus.AmountMatched))
            {
                DbCommand command = new SqlCommand()
                {
                    CommandText = "USP_TDS_CHECKCORRCHALLANAMOUNT",
                    CommandType = CommandType.StoredProcedure
                };
                command.Parameters.AddRange(new[]
                                                {
                                                    new SqlParameter("@BRANCHID", branchid),
                                                    new SqlParameter("@FORMID", formType),
                                                    new SqlParameter("@QUARTER", quarter),
                                                    new SqlParameter("@DEDUCTIONSERIALNO", deductionSerialNo),
                                                    new SqlParameter("@CHALLANERETURNID", challanEreturnID),
                                                    new SqlParameter("@CHALLANSERIALNO", challanSerialNo),
                                                    new SqlParameter("@TAXDEDUCTED", taxDeducted),
                                                    new SqlParameter("@CHALLANAMOUNT", challanAmount),
                                                    new SqlParameter("@CORRECTIONSTATUS", correctionStatus)
                                                });

                // The sign of this scalar is the only thing that decides the result. Its size is
                // never used.
                double amountDiff = Convert.ToDouble(DB.ExecuteScalar(command));

                if (amountDiff < 0)
                    return -2;
            }

            return 1;
        }

        public override int SaveCorrDeductionDetail(eReturnDeductee deductionDetail)
        {
            if (deductionDetail.CorrectionStatus != CorrectionStatus.AmountMatched)
            {
                if (CheckChallanAmount(deductionDetail.BranchId, (int) deductionDetail.FormType, (int) deductionDetail.Quarter,
                                       deductionDetail.DeductionSerialNo, 0,
                                       deductionDetail.ChallanSerialNo, deductionDetail.TaxDeducted, 0,
                                       (int) deductionDetail.CorrectionStatus) == -2)
                    return -2;
            }
            // The "as" cast requires DB.Connection to be a SqlConnection, because otherwise
            // connection is null. Open and BeginTransaction run before the try, so failures there
            // reach the caller as exceptions and never become -1.
            SqlConnection connection = DB.Connection as SqlConnection;
            connection.Open();
            SqlTransaction transaction = connection.BeginTransaction();
            try
            {
                SqlCommand command = new SqlCommand();
                command.CommandType = CommandType.StoredProcedure;
                // One command object is reused for both procedure calls, so this 600-second
                // timeout applies to the deductee save and to the deduction save.
                command.CommandTimeout = 600;
                command.Connection = connection;
                // With a local transaction pending on the connection, SqlClient requires each
                // command to carry that transaction. Without this line ExecuteScalar throws an
                // InvalidOperationException.
                command.Transaction = transaction;
                int eReturnDeducteeID = 0;

                if (deductionDetail.FormType == FormType.Form24)
                {
                    // Parameters are cleared before each use because the command object is shared,
                    // and leftover parameters would otherwise be sent to the next procedure.
                    command.Parameters.Clear();
                    command.CommandText = "USP_TDS_SaveCorrEmployee";
                    command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = deductionDetail.BranchId;
                    command.Parameters.Add("@FORMID", SqlDbType.Int).Value = (int)deductionDetail.FormType;
                    command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (int)deductionDetail.Quarter;
                    command.Parameters.Add("@DEDUCTEESERIALNO", SqlDbType.Int).Value =
                        deductionDetail.DeducteeSerialNo;
                    command.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = deductionDetail.DeducteeID;
                    command.Parameters.Add("@NAME", SqlDbType.VarChar).Value = deductionDetail.DeducteeName;
                    command.Parameters.Add("@PAN", SqlDbType.VarChar).Value = deductionDetail.DeducteePAN;
                    command.Parameters.Add("@GENDER", SqlDbType.Int).Value = deductionDetail.Gender;
                    command.Parameters.Add("@SENIORCITIZEN", SqlDbType.Int).Value = deductionDetail.SeniorCitizen;
                    // The scalar returned by the employee procedure is kept as the deductee ID
                    // that the deduction save links to.
                    eReturnDeducteeID = Common.ConvertToInt(command.ExecuteScalar());
                }
                else if (deductionDetail.FormType == FormType.Form26||deductionDetail.FormType == FormType._Section26Alt ||deductionDetail.FormType==FormType.Form27
                         || deductionDetail.FormType == FormType._Section27Alt || deductionDetail.FormType == FormType._Section26G || deductionDetail.FormType == FormType._Section26GAlt)
                {
                    // This branch covers Form26, Form27 and their _Section26Alt, _Section26G,
                    // _Section26GAlt and _Section27Alt variants.
                    command.Parameters.Clear();
                    command.CommandText = "USP_TDS_SaveCorrNonEmployee";
                    command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = deductionDetail.BranchId;
                    command.Parameters.Add("@FORMID", SqlDbType.Int).Value = (int)deductionDetail.FormType;
                    command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (int)deductionDetail.Quarter;
                    command.Parameters.Add("@DEDUCTEESERIALNO", SqlDbType.Int).Value =
                        deductionDetail.DeducteeSerialNo;
                    command.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = deductionDetail.DeducteeID;
                    command.Parameters.Add("@NAME", SqlDbType.VarChar).Value = deductionDetail.DeducteeName;
                    // Within this branch exactly one flag is true: @ISAPPLICABLE26 for the four
                    // 26-type forms and @ISAPPLICABLE27 for Form27 and _Section27Alt.
                    command.Parameters.Add("@ISAPPLICABLE26", SqlDbType.Bit).Value =
                        (deductionDetail.FormType == FormType.Form26 || deductionDetail.FormType == FormType._Section26Alt || deductionDetail.FormType == FormType._Section26G
                        || deductionDetail.FormType == FormType._Section26GAlt);
                    command.Parameters.Add("@ISAPPLICABLE27", SqlDbType.Bit).Value =
                        (deductionDetail.FormType == FormType.Form27 || deductionDetail.FormType == FormType._Section27Alt);
                    command.Parameters.Add("@PAN", SqlDbType.VarChar).Value = deductionDetail.DeducteePAN;
                    command.Parameters.Add("@DESCRIPTION", SqlDbType.VarChar).Value = deductionDetail.CountryDesc;
                    command.Parameters.Add("@FLAT", SqlDbType.VarChar).Value = deductionDetail.Flat;
                    command.Parameters.Add("@BUILDING", SqlDbType.VarChar).Value = deductionDetail.Building;
                    command.Parameters.Add("@ROAD", SqlDbType.VarChar).Value = deductionDetail.Road;
                    command.Parameters.Add("@AREA", SqlDbType.VarChar).Value = deductionDetail.Area;
                    command.Parameters.Add("@TOWNORCITY", SqlDbType.VarChar).Value = deductionDetail.Town_Or_City;
                    // @LASTPAN receives the same DeducteePAN value as @PAN, and @CODE is always 1.
                    command.Parameters.Add("@LASTPAN", SqlDbType.VarChar).Value = deductionDetail.DeducteePAN;
                    command.Parameters.Add("@CODE", SqlDbType.SmallInt).Value = 1;
                    eReturnDeducteeID = Common.ConvertToInt(command.ExecuteScalar());
                }

                // The deduction save runs for every form type, after whichever deductee save
                // applied, on the same connection and transaction.
                command.Parameters.Clear();
                command.CommandText = "USP_TDS_SaveCorrDeductionDetail";
                command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = deductionDetail.BranchId;
                command.Parameters.Add("@FORMID", SqlDbType.Int).Value = (int)deductionDetail.FormType;
                command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (short)(int)deductionDetail.Quarter;
                command.Parameters.Add("@DEDUCTIONSLNO", SqlDbType.Int).Value = deductionDetail.DeductionSerialNo;
                command.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = deductionDetail.DeductionID;
                // @FINYEAR is sent only for PreviousYear, Quarter2 and Quarter3. For any other
                // quarter it is left out and the procedure's default applies.
                if (deductionDetail.Quarter == Quarter.PreviousYear || deductionDetail.Quarter == Quarter.Quarter2 || deductionDetail.Quarter == Quarter.Quarter3)
                    command.Parameters.Add("@FINYEAR", SqlDbType.Int).Value = deductionDetail.FinancialYear;

                command.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = deductionDetail.SectionID;
                // This is the ID returned by the deductee save above, not
                // deductionDetail.DeducteeSerialNo, and it ties the deduction to the deductee row
                // written in this same transaction.
                command.Parameters.Add("@DEDUCTEESERIALNO", SqlDbType.Int).Value = eReturnDeducteeID;
                command.Parameters.Add("@DEDUCTIONERETURNID", SqlDbType.Int).Value = deductionDetail.EReturnID;
                command.Parameters.Add("@MODE", SqlDbType.Char).Value = (object)deductionDetail.Mode;
                command.Parameters.Add("@AMTCASHDRAWN", SqlDbType.Decimal).Value = deductionDetail.AmtCashDrawn;
                command.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = deductionDetail.PaymentMade;
                command.Parameters.Add("@PAYMENTDATE", SqlDbType.SmallDateTime).Value = deductionDetail.PaymentDate;
                command.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = deductionDetail.IncomeTax;
                command.Parameters.Add("@INCOMETAXRATE", SqlDbType.Decimal).Value = deductionDetail.IncomeTaxRate;
                command.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = deductionDetail.Surcharge;
                command.Parameters.Add("@SURCHARGERATE", SqlDbType.Decimal).Value = deductionDetail.SurchargeRate;
                command.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = deductionDetail.EducationCess;
                command.Parameters.Add("@EDUCATIONCESSRATE", SqlDbType.Decimal).Value = deductionDetail.EducationCessRate;
                command.Parameters.Add("@ISTAXINFOEDITABLE", SqlDbType.Bit).Value = deductionDetail.IsTaxInfoEditable;
                command.Parameters.Add("@TAXRATE", SqlDbType.Decimal).Value = deductionDetail.TaxDeductedRate;
                command.Parameters.Add("@TOTALDEDUCTED", SqlDbType.Decimal).Value = deductionDetail.TaxDeducted;

                // DeductedDate uses the same Common.DefaultDate convention as the filter dates:
                // when unset, @DEDUCTEDDATE is left out.
                if (deductionDetail.DeductedDate != Common.DefaultDate)
                    command.Parameters.Add("@DEDUCTEDDATE", SqlDbType.SmallDateTime).Value =
                        deductionDetail.DeductedDate;
                command.Parameters.Add("@ISBOOKENTRY", SqlDbType.Bit).Value = deductionDetail.BookEntry;
                command.Parameters.Add("@CHALLANSERIALNO", SqlDbType.Int).Value = deductionDetail.ChallanSerialNo;
                // The enum is cast to int for a TinyInt parameter, so its value must fall within 0
                // to 255 for the provider to convert it.
                command.Parameters.Add("@NONDEDREASON", SqlDbType.TinyInt).Value = (int)deductionDetail.NonDeductionReason;
                command.Parameters.Add("@REMARKS1", SqlDbType.VarChar).Value = deductionDetail.Remarks1;
                command.Parameters.Add("@REMARKS3", SqlDbType.VarChar).Value = deductionDetail.Remarks3;
                command.Parameters.Add("@ISGROSSINGUP", SqlDbType.Bit).Value = deductionDetail.GrossingUp;
                command.Parameters.Add("@UTN", SqlDbType.Char).Value = deductionDetail.UTN;
                command.Parameters.Add("@ISPANVALIDBYITD", SqlDbType.Bit).Value = deductionDetail.IsPANValidatedByITD;
                command.Parameters.Add("@CORRECTIONSTATUS", SqlDbType.Int).Value = (int)deductionDetail.CorrectionStatus;

                command.Parameters.Add("@CERTNO", SqlDbType.VarChar).Value = deductionDetail.CertNo;
                command.Parameters.Add("@ACKNO", SqlDbType.VarChar).Value = deductionDetail.AckNo;
                command.Parameters.Add("@TDSRATEASPER", SqlDbType.Char).Value = deductionDetail.TDSRateasPer;
                command.Parameters.Add("@REMITTANCEID", SqlDbType.Int).Value = deductionDetail.RemittanceID;
                command.Parameters.Add("@COUNTRYID", SqlDbType.Int).Value = deductionDetail.CountryID;

                command.Parameters.Add("@EMAILDED", SqlDbType.VarChar).Value = deductionDetail.emailDed;
                command.Parameters.Add("@CONTACTNODED", SqlDbType.VarChar).Value = deductionDetail.contactNoDed;
                command.Parameters.Add("@ADDRESSDED", SqlDbType.VarChar).Value = deductionDetail.addressDed;
                command.Parameters.Add("@IDENTNUMDED", SqlDbType.VarChar).Value = deductionDetail.identNumDed;
                
                // The commit comes only after both procedure calls succeed, so the deductee and
                // deduction rows are either both saved or, through the catch, both rolled back.
                command.ExecuteNonQuery();
                transaction.Commit();
                return 1;
            }
            catch
            {
                // Every exception inside the try is caught and turned into -1, so the caller
                // learns only that the save failed, not why.
                transaction.Rollback();
                return -1;
            }
            finally
            {
                // The connection taken from DB.Connection is closed and disposed on every path
                // that reaches the try, so this method owns that connection object.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
                connection.Dispose();
            }
        }

        /// <summary>
        /// Returns up to count non-employee entries for the branch, form and quarter that match
        /// prefixText. The prefix matching and the limit happen in the procedure, and
        /// GetNonEmployeeCollection maps the rows to strings.
        /// </summary>
        public override List<string> GetCorrNonEmployees(int branchID, int formID, int quarter, string prefixText,
                                                         int count)
        {
            List<string> nonEmployees = null;
            DbCommand command = new SqlCommand
                                    {CommandText = "USP_TDS_GetCorrNonEmps", CommandType = CommandType.StoredProcedure};
            var parameters = new[]
                                 {
                                     new SqlParameter("@BRANCHID", branchID), new SqlParameter("@FORMID", formID),
                                     new SqlParameter("@QUARTER", quarter), new SqlParameter("@PREFIXTEXT", prefixText),
                                     new SqlParameter("@RECORDCOUNT", count)
                                 };
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);
            nonEmployees = GetNonEmployeeCollection(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return nonEmployees;
        }

        #endregion
    }
}
