/*
 * Reads and writes correction data for a branch, form and quarter through SQL Server stored
 * procedures. Each method builds a stored-procedure command and binds the branch, form and quarter
 * keys, plus any extra values, as named parameters. It then runs the command through one of the
 * shared DB helpers: GetDataReader, ExecuteScalar, ExecuteNonQuery or GetDataSet. Reader results
 * are turned into business objects by the class's FromReader mapping helpers, and the reader is
 * closed only after mapping ends. The methods keep no state between calls. The only calls between
 * methods are the two export wrappers, which delegate to the bulk export readers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using System.Data.Common;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Sql Server specific implementations.
    /// </summary>
    public partial class SqlCorrection : CorrectionDAO
    {
        /// <summary>
        /// Gets the C2 correction statement.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public override List<CorrectionSummary> GetC2Statement(int branchID, short formID, short quarter)
        {
            // Starts as null and is replaced by whatever the mapping helper returns, so the caller
            // gets the helper's list unchanged.
            List<CorrectionSummary> arrCorrStatements = null;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetC2Statement"
            };
            // Types are set explicitly: the branch goes as Int, and form and quarter go as
            // SmallInt. Any short argument fits SmallInt's range of -32768 to 32767.
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
            // The reader is passed to the mapper exactly as the DB helper returned it. No null
            // check happens before mapping, because the null check below guards only the close.
            DbDataReader dr = DB.GetDataReader(cmd);
            arrCorrStatements = GetCorrectionSummaryListFromReader(dr);
            if (dr != null)
            {
                // Close and Dispose run only after the mapper has consumed every row it needs. The
                // command is disposed after the reader, so it outlives the read.
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return arrCorrStatements;
        }
        /// <summary>
        /// Gets the C3 correction statement.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public override List<CorrectionSummary> GetC3Statement(int branchID, short formID, short quarter)
        {
            List<CorrectionSummary> arrCorrStatements = null;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetC3Statement",
            };
            // Same keys and types as the C2 statement. Only the procedure name differs, so the
            // result follows the C3 procedure's own columns, read by the same summary mapper.
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;

            // Mapping must finish before the close below, because the summary list is built from
            // the open reader.
            DbDataReader dr = DB.GetDataReader(cmd);
            arrCorrStatements = GetCorrectionSummaryListFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return arrCorrStatements;
        }
        /// <summary>
        /// Gets the C9 correction statement.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public override List<CorrectionSummary> GetC9Statement(int branchID, short formID, short quarter)
        {
            List<CorrectionSummary> arrCorrStatements = null;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetC9Statement"
            };
            // Follows the same three-key pattern as the C2 and C3 statements and shares their
            // summary mapper. Any change to the mapper therefore affects every one of these
            // statements at once.
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
            DbDataReader dr = DB.GetDataReader(cmd);
            arrCorrStatements = GetCorrectionSummaryListFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return arrCorrStatements;
        }
        /// <summary>
        /// Gets the C4 correction statements.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <returns></returns>
        public override List<CorrectionSummary> GetC4Statement(int branchID)
        {
            List<CorrectionSummary> arrCorrStatements = null;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetC4Statement"
            };
            // Only the branch is sent. No form or quarter narrows the query, so the list covers
            // whatever the C4 procedure returns for the whole branch.
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            DbDataReader dr = DB.GetDataReader(cmd);
            arrCorrStatements = GetCorrectionSummaryListFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return arrCorrStatements;
        }
        /// <summary>
        /// Gets the C5 correction statements.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public override List<CorrectionSummary> GetC5Statement(int branchID, short formID, short quarter)
        {
            List<CorrectionSummary> arrCorrStatements = null;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetC5Statement"
            };
            // Same three keys and SmallInt types as the C2 statement. The C5 procedure's rows go
            // through the shared summary mapper.
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
            DbDataReader dr = DB.GetDataReader(cmd);
            arrCorrStatements = GetCorrectionSummaryListFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return arrCorrStatements;
        }
        /// <summary>
        /// Gets the Pan Percentage for Correction.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="correctionType"></param>
        /// <param name="financialYear"></param>
        /// <returns></returns>
        public override int GetCorrDeductionValidPanPercentage(int branchID, short formID, short quarter, string correctionType, int financialYear)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetCorrDeductionValidPanPercentage"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
            // The correction type is sent as VarChar and the financial year as Int. Unlike the
            // acknowledgement lookups, the year is passed here as an ordinary procedure parameter.
            cmd.Parameters.Add("@CORRECTIONTYPE", SqlDbType.VarChar).Value = correctionType;
            cmd.Parameters.Add("@FINANCIALYEAR", SqlDbType.Int).Value = financialYear;
            // Convert.ToInt32 maps a null scalar to 0. If the procedure returns a decimal, it is
            // rounded to the nearest integer with ties to even, so 72.5 becomes 72 and 73.5
            // becomes 74.
            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }
        /// <summary>
        /// To check if any correction exists for the selected quarter and branch.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public override bool CheckForCorrectionStatements(int branchID, int formID, int quarter)
        {
            bool hasCorrecitonStatement;
            // Declared as DbCommand but built as SqlCommand. Each SqlParameter created from an int
            // value infers SqlDbType.Int, so form and quarter go as Int here, not SmallInt.
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_CheckForCorrectionStatements", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            // Any scalar above zero means a correction statement exists. Zero or a negative value
            // gives false.
            hasCorrecitonStatement = Common.ConvertToInt(DB.ExecuteScalar(cmd)) > 0;
            cmd.Dispose();
            return hasCorrecitonStatement;
        }
        /// <summary>
        /// Returns the details of the original submission of the e-Return.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="financialYear"></param>
        /// <returns></returns>
        public override Acknowledgement GetAcknowledgementNoForCorr(int branchID, short formID, short quarter, int financialYear)
        {
            Acknowledgement ack = null;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetAcknowledgementNoForCorr"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            // Form and quarter are widened to Int here, while the save path sends them as
            // SmallInt. Both widths hold every short value.
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            // The financial year goes to the DB.GetDataReader overload, not into the command's
            // parameters, so it never reaches the procedure as a named parameter.
            DbDataReader dr = DB.GetDataReader(cmd, financialYear);
            // Only the first row is mapped. When there is no row, or the reader is null, the
            // method returns null, not an empty Acknowledgement.
            if (dr != null && dr.Read())
                ack = GetAcknowledgementFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return ack;
        }
        /// <summary>
        /// To save the acknowledgement details for the selected branch and quarter.
        /// </summary>
        /// <param name="acknowledgement"></param>
        /// <returns></returns>
        public override bool SaveAcknowlegement(Acknowledgement acknowledgement)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_SaveAcknowledgementNoForCorr"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = acknowledgement.BranchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = acknowledgement.FormID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = acknowledgement.QuarterID;
            // The business object's RRNO becomes @ORGNUM and its RRDate becomes @ORGFILEDDATE.
            // These are the original return's number and filing date as the procedure names them.
            cmd.Parameters.Add("@ORGNUM", SqlDbType.VarChar).Value = acknowledgement.RRNO;
            cmd.Parameters.Add("@ORGFILEDDATE", SqlDbType.SmallDateTime).Value = acknowledgement.RRDate;
            cmd.Parameters.Add("@ISUPLOADED", SqlDbType.Bit).Value = acknowledgement.IsUploaded;
            // True only when the wrapper reports at least one affected row. A count of zero or
            // below returns false, even if the procedure ran without error.
            return DB.ExecuteNonQuery(cmd) > 0;
        }
        /// <summary>
        /// For getting all the revised acknowledgment number of the selected branch and quarter.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="reviseNumber"></param>
        /// <param name="financialYear"></param>
        /// <returns></returns>
        public override AcknowledgementDetails GetAcknowledgementReviseNumber(int branchID, short formID,
            short quarter, int reviseNumber, int financialYear)
        {
            AcknowledgementDetails acknowledgementDetails = null;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetPreviousAcknowlegementNumber"
            };

            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
            // The revise number picks which earlier acknowledgement to fetch. As in
            // GetAcknowledgementNoForCorr, the financial year travels through the reader overload
            // below, not as a parameter.
            cmd.Parameters.Add("@REVISENUMBER", SqlDbType.Int).Value = reviseNumber;
            // Only the first row is read, and the reader and command are closed before the method
            // returns.
            DbDataReader dr = DB.GetDataReader(cmd, financialYear);
            if (dr != null && dr.Read())
            {
                acknowledgementDetails = GetAcknowledgementReviseNumberFromReader(dr);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return acknowledgementDetails;
        }
        /// <summary>
        /// Fetches the list of revised acknowledgement numbers for the correction.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override List<AcknowledgementDetails> GetReviseAcknowlegementNumber(int branchID, int formID, int quarter)
        {
            // Stays null unless a reader comes back. Callers can therefore get null, not an empty
            // list, when the DB helper returns no reader.
            List<AcknowledgementDetails> acklist = null;
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetReviseNumber", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            DbDataReader dr = DB.GetDataReader(cmd);
            // The collection is built only from a non-null reader. The second null check below
            // then closes that same reader.
            if (dr != null)
            {
                acklist = GetReviseAcknowlegementCollection(dr);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return acklist;
        }
        /// <summary>
        /// For fetching the correction details from the database.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override CorrectionDetails GetCorrectionDetails(int branchID, short formID, short quarter)
        {
            CorrectionDetails correctionDetails = null;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetCorrectionDetails"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            // Form and quarter are widened to Int for this lookup, matching the acknowledgement
            // read but not the SmallInt used when saving.
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            DbDataReader dr = DB.GetDataReader(cmd);
            // Reads a single row. A missing row leaves correctionDetails null, which callers must
            // handle before using the result.
            if (dr != null && dr.Read())
                correctionDetails = GetCorrectionDetailsFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return correctionDetails;
        }
        /// <summary>
        /// To save the correction details for the selected branch and quarter.
        /// </summary>
        /// <param name="correctionDetails"></param>
        /// <returns></returns>
        public override int SaveCorrectionDetails(CorrectionDetails correctionDetails)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_SaveCorrectionDetails"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = correctionDetails.BranchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = correctionDetails.FormID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = correctionDetails.Quarter;
            cmd.Parameters.Add("@REVISENUMBER", SqlDbType.Int).Value = correctionDetails.ReviseNumber;
            cmd.Parameters.Add("@ISVALIDCORRERETURN", SqlDbType.Bit).Value = correctionDetails.IsValidCorrEReturn;
            cmd.Parameters.Add("@ISFINALUPDATE", SqlDbType.Bit).Value = correctionDetails.IsFinalUpdate;
            cmd.Parameters.Add("@ISCANCELLED", SqlDbType.Bit).Value = correctionDetails.IsCancelled;
            // AcknowledgementNo goes as @ACKNO, and ReviseRRNo goes as @PREACKNO, the earlier
            // acknowledgement this correction revises.
            cmd.Parameters.Add("@ACKNO", SqlDbType.VarChar).Value = correctionDetails.AcknowledgementNo;
            cmd.Parameters.Add("@PREACKNO", SqlDbType.VarChar).Value = correctionDetails.ReviseRRNo;
            // Both dates are sent as SmallDateTime, which stores values to the minute, so seconds
            // in the business object are not kept.
            cmd.Parameters.Add("@ACKFILEDDATE", SqlDbType.SmallDateTime).Value = correctionDetails.AcknowledgeFiledDate;
            cmd.Parameters.Add("@FILEDDATE", SqlDbType.SmallDateTime).Value = correctionDetails.FiledDate;
            // Returns the procedure's first scalar converted by Common.ConvertToInt, not an
            // affected-row count. The update path below reports success as a bool instead.
            return Common.ConvertToInt(DB.ExecuteScalar(cmd));
        }
        /// <summary>
        /// To update the correction details.
        /// </summary>
        /// <param name="correctionDetails"></param>
        /// <returns></returns>
        public override bool UpdateCorrectionDetails(CorrectionDetails correctionDetails)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_UpdateCorrectionDetails"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = correctionDetails.BranchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = correctionDetails.FormID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = correctionDetails.Quarter;
            // Only the keys and the three status flags are passed. Acknowledgement numbers and
            // dates are not sent, so this call cannot set them through parameters.
            cmd.Parameters.Add("@REVISENUMBER", SqlDbType.Int).Value = correctionDetails.ReviseNumber;
            cmd.Parameters.Add("@ISVALIDCORRERETURN", SqlDbType.Bit).Value = correctionDetails.IsValidCorrEReturn;
            cmd.Parameters.Add("@ISFINALUPDATE", SqlDbType.Bit).Value = correctionDetails.IsFinalUpdate;
            cmd.Parameters.Add("@ISCANCELLED", SqlDbType.Bit).Value = correctionDetails.IsCancelled;
            return DB.ExecuteNonQuery(cmd) > 0;
        }
        /// <summary>
        /// Clears the FVU file details for the selected branch, form and quarter.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        public override void ClearAndStartAgain(int branchID, short formID, short quarter)
        {
            // Runs the FVU file delete procedure for the three keys. The affected count is
            // discarded, so the caller gets no result either way.
            DbCommand cmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_DeleteFVUFile" };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            // The flag value is false on every call, and SqlParameter infers Bit from the bool.
            cmd.Parameters.Add(new SqlParameter("ISDELETE", false));
            DB.ExecuteNonQuery(cmd);
        }
        /// <summary>
        /// For fetching the tax section details for the correction.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override List<TaxSections> GetCorrTaxSections(int branchID, short formID, short quarter)
        {
            List<TaxSections> corrTaxSectionsCollection = null;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetCorrTaxSections"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            DbDataReader dr = DB.GetDataReader(cmd);
            // Tax sections are mapped from the open reader before the reader is closed below, in
            // the same order the summary statements use.
            corrTaxSectionsCollection = GetCorrTaxSectionsFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return corrTaxSectionsCollection;
        }
        /// <summary>
        /// For checking whether the challan amount is tallied with the challan amount
        /// present in the deductionees for all deductions under different tax heads.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override int CheckChallanAmount(int branchID, int formID, int quarter)
        {
            int difference;
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_CheckChallanAmount", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            // A null scalar converts to 0, so an empty result reads the same as a zero difference.
            // The raw difference is returned for the caller to judge.
            difference = Convert.ToInt32(DB.ExecuteScalar(cmd));
            return difference;
        }
        /// <summary>
        /// For updating the correction records.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override bool UpdateCorrectionRecords(int branchID, int formID, int quarter)
        {
            // Starts true and turns false only when the call throws, so it reports whether the
            // procedure ran, not whether rows changed.
            bool resultFlag = true;
            try
            {
                // CommandTimeout is 600 seconds, or ten minutes, against SqlCommand's default of
                // 30 seconds. This gives the record update room to run long.
                DbCommand cmd = new SqlCommand() { CommandTimeout = 600, CommandText = "USP_TDS_UpdateCorrectionRecords", CommandType = CommandType.StoredProcedure };
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
                cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                // The affected-row count is ignored. Any exception from building or running the
                // command is caught below and turned into a false result.
                DB.ExecuteNonQuery(cmd);
            }
            catch (Exception)
            {
                resultFlag = false;
            }
            return resultFlag;
        }
        /// <summary>
        /// For fetching the form 27A details.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override DataTable GetForm27ADetails(int branchID, int formID, int quarter)
        {
            DataTable dtResult = default(DataTable);
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetCorrForm27ADetails", CommandType = CommandType.StoredProcedure };
            // The parameters are built as an array and added in one AddRange call. Each value's
            // type is inferred as Int from the int arguments.
            SqlParameter[] sqlParams = new SqlParameter[] {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@QUARTER", quarter) };
            cmd.Parameters.AddRange(sqlParams);
            // Only the first result table is returned. A data set with no tables would throw
            // IndexOutOfRangeException when Tables[0] is read.
            dtResult = DB.GetDataSet(cmd).Tables[0];
            cmd.Dispose();
            return dtResult;
        }
        /// <summary>
        /// To update form 27A details.
        /// </summary>
        /// <param name="form27ADetail"></param>
        /// <returns></returns>
        public override int UpdateForm27ADetail(Form27A form27ADetail)
        {
            int result = 0;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_UpdateForm27ADetail"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = form27ADetail.BranchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = form27ADetail.FormID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = form27ADetail.Quarter;
            cmd.Parameters.Add("@MEDIAUSED", SqlDbType.VarChar).Value = form27ADetail.MediaUsed;
            cmd.Parameters.Add("@NUMOFMEDIA", SqlDbType.Int).Value = form27ADetail.NumberOfMedia;
            cmd.Parameters.Add("@PLACE", SqlDbType.VarChar).Value = form27ADetail.PlaceFiled;
            // @DATE is added only when DateFiled differs from Common.DefaultDate. For the default,
            // the parameter is left out entirely, so the procedure sees it as not supplied.
            if (form27ADetail.DateFiled != Common.DefaultDate) // Check for default date value.
            {
                cmd.Parameters.Add("@DATE", SqlDbType.SmallDateTime).Value = form27ADetail.DateFiled;
            }

            // ExecuteNonQuery's count already is an int, so Convert.ToInt32 leaves it unchanged.
            // The method returns that affected-row count.
            result = Convert.ToInt32(DB.ExecuteNonQuery(cmd));
            cmd.Dispose();
            return result;
        }
        /// <summary>
        /// UPDATe Ereturnid
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        public override void UpddbSequenceDeductionEreturnId(int branchID, int formID, int quarter)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_UPDDBSequencingDeductionEreturnId"
            };
            // Parameters are built from int values, so each one infers Int. The procedure's result
            // is discarded and nothing is returned.
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            DB.ExecuteNonQuery(cmd);
        }
        /// <summary>
        /// To delete all junk records from the Challan collection table
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        public override void UpddbRemovingJunkChallans(int branchID, int formID, int quarter)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_UPDDBREMOVINGJUNKCHALLANS"
            };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            // Runs the junk challan removal for the three keys. Like the other void updates here,
            // it ignores the affected-row count.
            DB.ExecuteNonQuery(cmd);
        }
        /// <summary>
        /// Sets the deductor name.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="deductorName">Name of the deductor.</param>
        public override void SetCorrDeductorName(int branchID, int formID, int quarter, string deductorName)
        {
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_SetCorrDeductorName", CommandType = CommandType.StoredProcedure };
            SqlParameter[] sqlParams = new SqlParameter[] {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@QUARTER", quarter),
                new SqlParameter("@DEDUCTORNAME", deductorName)};
            cmd.Parameters.AddRange(sqlParams);
            DB.ExecuteNonQuery(cmd);
        }
        /// <summary>
        /// Gets the updated deductions sl. nos list.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public override List<int> GetUpdatedDeductionSlNosList(int branchID, int formID, int quarter)
        {
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetUpdatedDeductionSlNosList", CommandType = CommandType.StoredProcedure };
            SqlParameter[] sqlParams = new SqlParameter[] {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@QUARTER", quarter)};
            cmd.Parameters.AddRange(sqlParams);
            DbDataReader dr = DB.GetDataReader(cmd);
            // The reader goes straight to the serial number mapper, and that mapper's list is
            // returned as it is.
            List<int> slNoList = GetUpdatedDeductionSlNosListFromReader(dr);
            return slNoList;
        }
        /// <summary>
        /// Does the serial number resequencing in master.
        /// </summary>
        public override void SerialNumberResequencingInMaster(int branchID, int formID, int quarter)
        {
            // Resequences serial numbers for the three keys. The result is discarded and nothing
            // is returned to the caller.
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_SerialNumberResequencingInMaster", CommandType = CommandType.StoredProcedure };
            SqlParameter[] sqlParams = new SqlParameter[] {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@QUARTER", quarter)};
            cmd.Parameters.AddRange(sqlParams);
            DB.ExecuteNonQuery(cmd);
        }
        public override void CorrUpdateTOTALTDS(int branchID, string defaultPANList)
        {
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_CorrUpdateTOTALTDS", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@PANLIST", defaultPANList));
            DB.ExecuteNonQuery(cmd);
        }
        /// <summary>
        /// Wraps the Form 24 bulk export list in a new ImportExportForm24. Only DeductionsForm24 is
        /// filled; every other member keeps its constructor value.
        /// </summary>
        public override ImportExportForm24 ExportForm24_Correction(int branchID, int formID, int quarter, string updateItems, int correctionStatus)
        {
            ImportExportForm24 form24 = new ImportExportForm24();
            form24.DeductionsForm24 = this.GetBulkCorrExportDetails24_Correction(branchID, formID, quarter, updateItems, correctionStatus);
            return form24;
        }
        /// <summary>
        /// The Form 27 counterpart: only DeductionsForm27 of the new ImportExportForm27 is set,
        /// from the bulk export list.
        /// </summary>
        public override ImportExportForm27 ExportForm27_Correction(int branchID, int formID, int quarter, string updateItems, int correctionStatus)
        {
            ImportExportForm27 form27 = new ImportExportForm27();
            form27.DeductionsForm27 = this.GetBulkCorrExportDetails27_Correction(branchID, formID, quarter, updateItems, correctionStatus);
            return form27;
        }
        /// <summary>
        /// The Form 24 and Form 27 exports run the same procedure with the same parameters and
        /// differ only in the reader mapper. Stored-procedure parameters bind by name, so listing
        /// quarter before form is harmless.
        /// </summary>
        public override List<DeductionForm24> GetBulkCorrExportDetails24_Correction(int branchID, int formID, int quarter, string updateItems, int correctionStatus)
        {
            DbCommand cmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_CORRBULKEXPORT_01" };
            SqlParameter[] sqlParams = new SqlParameter[] 
            { 
                new SqlParameter("@BRANCHID", branchID), 
                new SqlParameter("@QUARTER", quarter), 
                new SqlParameter("@FORMID", formID), 
                new SqlParameter("@UPDATEITEMS", updateItems),
                new SqlParameter("@CORRECTIONSTATUS", correctionStatus) 
            };
            cmd.Parameters.AddRange(sqlParams);
            return this.GetBulkForm24CorrExportFromReader(DB.GetDataReader(cmd));
        }
        public override List<DeductionForm27> GetBulkCorrExportDetails27_Correction(int branchID, int formID, int quarter, string updateItems, int correctionStatus)
        {
            // Must stay in step with the Form 24 export above. Changing the procedure's columns
            // affects both mappers at once.
            DbCommand cmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_CORRBULKEXPORT_01" };
            SqlParameter[] sqlParams = new SqlParameter[] 
            { 
                new SqlParameter("@BRANCHID", branchID), 
                new SqlParameter("@QUARTER", quarter), 
                new SqlParameter("@FORMID", formID), 
                new SqlParameter("@UPDATEITEMS", updateItems),
                new SqlParameter("@CORRECTIONSTATUS", correctionStatus) 
            };
            cmd.Parameters.AddRange(sqlParams);
            return this.GetBulkForm27CorrExportFromReader(DB.GetDataReader(cmd));
        }
        public override DataTable GetCorrDeductionsDetailsForGrid(int branchID, int formID, int quarter, bool blnUpdate, int startRow, int lastRow)
        {
            DbCommand cmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GetCorrDeductionsDetailsForGrid" };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@CORRUPDATED", blnUpdate));
            // startRow and lastRow go to the procedure as the paging window, and the grid gets
            // only the rows the procedure returns for that window.
            cmd.Parameters.Add(new SqlParameter("@STARTROW", startRow));
            cmd.Parameters.Add(new SqlParameter("@LASTROW", lastRow));

            DataTable dtResult = DB.GetDataSet(cmd).Tables[0];
            // RECNO is dropped after loading so the grid does not show it.
            // DataColumnCollection.Remove throws ArgumentException if the procedure stops
            // returning that column.
            dtResult.Columns.Remove("RECNO");

            return dtResult;
        }
        public override DataTable GetCorrChallanDetailsForLookUp(int branchID, int formID, int quarter)
        {
            SqlCommand cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GetCorrChallanDetailsLookUp" };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;

            // Returns the first result table as it is, for a lookup list. No column is removed
            // here, unlike the grid query above.
            return DB.GetDataSet(cmd).Tables[0];
        }
    }

}
