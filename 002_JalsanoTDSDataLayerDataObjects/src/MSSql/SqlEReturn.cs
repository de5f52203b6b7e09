/*
 * Wraps SQL Server stored procedures behind the EReturnDAO contract for building and checking
 * e-return data: headers, challans, deductees, salary details, Form 27A figures, token numbers,
 * bulk-generation listings and TRACES audit records. Every method follows the same path: build a
 * fresh SqlCommand of type StoredProcedure, bind branch, form and quarter keys plus any flags by
 * parameter name, and hand the command to DB. Some results come back through a DbDataReader and
 * are turned into business objects by the inherited ...FromReader helpers. Others come back as a
 * whole DataSet, as its first DataTable, as a scalar converted to int, bool or string, or as a row
 * count. The class keeps no fields of its own, so no call depends on another having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;


namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlEReturn:EReturnDAO
    {
        /// <summary>
        /// Returns an eReturn File Header Object.
        /// </summary>
        /// <returns></returns>
        public override eReturnFileHeader GetEReturnFileHeader()
        {
            // No stored procedure runs here; each call returns a newly constructed header carrying
            // only whatever its constructor sets.
            eReturnFileHeader eReturnHeader = new eReturnFileHeader();
            return eReturnHeader;
        }

        /// <summary>
        /// Gets an Object of the eReturn Batch Header
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <returns></returns>
        public override eReturnBatchHeader GetEReturnBatchHeader(int branchID, int formID,int quarter,int financialYear)
        {
            // This instance is replaced below by the mapper's result, so whatever
            // GeteReturnBathchHeaderFromReader returns, null included, is what the caller
            // receives.
            eReturnBatchHeader header=new eReturnBatchHeader();
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDeductorAndResponsiblePerson"
            };
            // Only branch, form and quarter go to the procedure; financialYear is not a procedure
            // parameter and is handed to DB.GetDataReader together with the command.
            SqlParameter[] parameters = new SqlParameter[]
				{
					new SqlParameter("@BranchID",branchID),
					new SqlParameter("@FORMID",formID),
                    new SqlParameter("@Quarter",quarter)
				};
            cmd.Parameters.AddRange(parameters);
            DbDataReader rdr = DB.GetDataReader(cmd, financialYear);
            header = GeteReturnBathchHeaderFromReader(rdr);
            // The reader is closed and disposed only after the mapper has returned, so the mapper
            // must finish all its reading first; the null check means a missing reader skips the
            // cleanup instead of throwing.
            if (rdr != null) { rdr.Close(); rdr.Dispose(); }
            cmd.Dispose();
            return header;
        }

        /// <summary>
        /// Delete Dummy records.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        public override void DeleteDummyRecords(int branchID, int formID)
        {
            // Only branch and form are sent: there is no quarter and no financial year, so the
            // procedure works across every quarter for that branch and form.
            DbCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_DELETEDUMMYRECORDS",
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            // The row count from DB.ExecuteNonQuery is discarded, so the caller cannot tell how
            // many rows, if any, were removed.
            DB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Explicit SqlDbType values fix the wire types: branch as Int, form and quarter as
        /// SmallInt, and the audit flag as Bit. formID and quarter therefore have to fit the
        /// SmallInt range of -32768 to 32767.
        /// </summary>
        public override List<eReturnChallan> GetEReturnLinkedChallans(int branchID, int formID, int quarter,int financialYear,bool IsAuditTrial)
        {
            List<eReturnChallan> eReturnLinkedChallan = null;
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnLinkedChallan";
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
            command.Parameters.Add("@ISAUDITTRIAL", SqlDbType.Bit).Value = IsAuditTrial;
            DbDataReader dr = DB.GetDataReader(command,financialYear);
            // GetEReturnUnLinkedChallans uses the same GeteReturnChallansFromReader mapper, so
            // both procedures have to return the column layout that the mapper reads.
            eReturnLinkedChallan = GeteReturnChallansFromReader(dr);
            if (dr != null) { dr.Close(); dr.Dispose(); }
            command.Dispose();
            return eReturnLinkedChallan;
        }

        /// <summary>
        /// Follows the same flow and parameter typing as GetEReturnLinkedChallans but sends no
        /// audit flag.
        /// </summary>
        public override List<eReturnChallan> GetEReturnUnLinkedChallans(int branchID, int formID, int quarter,int financialYear)
        {
            List<eReturnChallan> eReturnUnlinkedChallan = null;
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnUnLinkedChallan";

            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;

            DbDataReader UnlinkedChallanReader = DB.GetDataReader(command,financialYear);
            eReturnUnlinkedChallan = GeteReturnChallansFromReader(UnlinkedChallanReader);
            // Cleanup waits until the mapper has consumed the reader; closing it earlier would
            // leave the mapper with nothing to read.
            if (UnlinkedChallanReader != null) { UnlinkedChallanReader.Close();UnlinkedChallanReader.Dispose(); }
            command.Dispose();
            return eReturnUnlinkedChallan;
        }

        /// <summary>
        /// Adds challanID as an Int parameter on top of the branch, form and quarter keys, and
        /// sends the excluded and audit flags as Bit. financialYear travels only with the command
        /// into DB.GetDataReader.
        /// </summary>
        public override List<eReturnDeductee> GetEReturnLinkedDeductees(int branchID, int formID, int quarter, int challanID, bool isExcluded,int financialYear,bool IsAuditTrail)
        {
            List<eReturnDeductee> eLinkedDeducteeList = null;
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnLinkedDeduction";
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
            command.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = challanID;
            command.Parameters.Add("@ISEXCLUDED", SqlDbType.Bit).Value = isExcluded;
            command.Parameters.Add("@ISAUDITTRIAL", SqlDbType.Bit).Value = IsAuditTrail;
            DbDataReader dr = DB.GetDataReader(command,financialYear);
            // The deductee mapper is shared with GetEReturnUnLinkedDeductees, so any column change
            // in either procedure affects both lists.
            eLinkedDeducteeList = GeteReturnDeducteesFromReader(dr);
            if (dr != null) { dr.Close(); dr.Dispose(); }
            command.Dispose();
            return eLinkedDeducteeList;
        }


        /// <summary>
        /// Unlike the linked version, no challan key is sent, and an extra isIB flag goes as Bit
        /// alongside the excluded and audit flags.
        /// </summary>
        public override List<eReturnDeductee> GetEReturnUnLinkedDeductees(int branchID, int formID, int quarter, bool isExcluded,int financialYear,bool isIB,bool IsAuditTrial)
        {
            List<eReturnDeductee> eunlinkedDeducteeList = null;
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnUnlinkedDeductions";
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
            command.Parameters.Add("@ISEXCLUDED", SqlDbType.Bit).Value = isExcluded;
            command.Parameters.Add("@ISIB", SqlDbType.Bit).Value = isIB;
            command.Parameters.Add("@ISAUDITTRIAL", SqlDbType.Bit).Value = IsAuditTrial;


            DbDataReader dr = DB.GetDataReader(command,financialYear);
            eunlinkedDeducteeList = GeteReturnDeducteesFromReader(dr);
            if (dr != null) { dr.Close(); dr.Dispose(); }
            command.Dispose();
            return eunlinkedDeducteeList;
        }

        /// <summary>
        /// The whole DataSet is returned, so every result set the procedure produces reaches the
        /// caller; no financial year goes with this command.
        /// </summary>
        public override DataSet GetDeducteesHavingBankPan(int branchId, int formId, int quarter)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetDeducteesHavingBankPan",
                CommandType = CommandType.StoredProcedure
            };

            // These untyped parameters get their SQL type from the CLR value, so the three ints
            // are sent as Int.
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formId));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));

            return DB.GetDataSet(cmd);
        }

        /// <summary>
        /// Only the branch is a procedure parameter; the year reaches DB.GetDataReader instead of
        /// the procedure.
        /// </summary>
        public override List<eReturnSalaryDetail> GetEReturnSalaryDetails(int branchID,int financialYear)
        {
            List<eReturnSalaryDetail> eReturnSalaryDetail = null;
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnSalaryDetail";
            SqlParameter[] parameters = new SqlParameter[]
				{
					new SqlParameter("@BRANCHID",branchID)
				};
            command.Parameters.AddRange(parameters);
            DbDataReader dr = DB.GetDataReader(command,financialYear);
            eReturnSalaryDetail = GetEReturnSalaryDetailsFromReader(dr);
            if (dr != null) { dr.Close(); dr.Dispose(); }
            command.Dispose();
            return eReturnSalaryDetail;
        }

        /// <summary>
        /// Any exception, including a failed connection, is swallowed and reported as 0. That is
        /// the same value a successful run touching no rows returns, so 0 on its own does not mean
        /// failure.
        /// </summary>
        public override int UpdateS10DetailToSalaryDetail(int branchId,int financialYear)
        {
            try
            {
                int rowAffected = 0;
                SqlCommand cmd = new SqlCommand
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_UpdateS10DetailToSalaryDetail"
                };
                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
                // financialYear goes with the command to DB.ExecuteNonQuery; the returned count is
                // passed straight back.
                rowAffected = DB.ExecuteNonQuery(cmd,financialYear);
                return rowAffected;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Keyed only by a salary detail ID rather than the branch, form and quarter keys;
        /// financialYear goes only to DB.GetDataReader.
        /// </summary>
        public override List<eReturnSection16> GetEReturnSection16A(int salaryDetailID,int financialYear)
        {
            List<eReturnSection16> eReturnSection16 = null;
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEreturnSection16Details";
            SqlParameter[] parameters = new SqlParameter[]
				{
					new SqlParameter("@SALARYDETAILID",salaryDetailID)
				};
            command.Parameters.AddRange(parameters);
            DbDataReader dr = DB.GetDataReader(command,financialYear);
            eReturnSection16 = GetEReturnSection16sFromReader(dr);
            if (dr != null) { dr.Close(); dr.Dispose(); }
            command.Dispose();
            return eReturnSection16;
        }

        public override List<eReturnChapterVIA> GetEReturnSectionVIA(int salaryDetailID,int financialYear)
        {
            List<eReturnChapterVIA> eReturnSectionVIA = null;
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnChapterVIADetails";
            SqlParameter[] parameters = new SqlParameter[]
				{
					new SqlParameter("@SALARYDETAILID",salaryDetailID),
                    new SqlParameter("@FINYEAR",financialYear)
				};
            command.Parameters.AddRange(parameters);
            DbDataReader dr = DB.GetDataReader(command,financialYear);
            eReturnSectionVIA = GetEReturnSectionVIAsFromReader(dr);
            if (dr != null) { dr.Close(); dr.Dispose(); }
            command.Dispose();
            return eReturnSectionVIA;
        }

        /// <summary>
        /// The procedure takes no parameters, so the list differs only with the financialYear
        /// handed to DB.GetDataReader.
        /// </summary>
        public override List<DeductorType> GetDeductorType(int financialYear)
        {
            List<DeductorType> deductorTypeList = null;
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetDeductorType";
            DbDataReader dr = DB.GetDataReader(command,financialYear);
            deductorTypeList = GetDeductorTypeFromDataReader(dr);
            if (dr != null) { dr.Close(); dr.Dispose(); }
            command.Dispose();
            return deductorTypeList;
        }

        /// <summary>
        /// Parameters are added in form, quarter, branch order; they are bound by name on a stored
        /// procedure call, so that order is not significant.
        /// </summary>
        public override List<TaxSections> GetTaxSections(int formID, int quarter, int branchID,int financialYear)
        {
            List<TaxSections> sections = null;
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetTaxSections"
            };
            SqlParameter[] parameters = new SqlParameter[]
				{
					new SqlParameter("@FORMID",formID),
                    new SqlParameter("@QUARTER",quarter),
                    new SqlParameter ("@BRANCHID",branchID)
				};
            cmd.Parameters.AddRange(parameters);
            DbDataReader dr = DB.GetDataReader(cmd,financialYear);
            sections = GetTaxSectionsCollection(dr);
            if (dr != null) { dr.Close(); dr.Dispose(); }
            cmd.Dispose();
            return sections;
        }

        /// <summary>
        /// The scalar goes through Convert.ToInt32: a null yields 0, while a DBNull value throws
        /// InvalidCastException. The neighbouring count methods use Framework.Common.ConvertToInt
        /// instead.
        /// </summary>
        public override int GetInvalidStatusDeductionCount(int branchID, int formID, int quarter)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetInvalidStatusDeductionCount",
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }


        /// <summary>
        /// A CommandTimeout of 900 seconds (15 minutes) replaces the 30-second SqlCommand default,
        /// which leaves room for a slow count over a large branch.
        /// </summary>
        public override int GetInvalidStatusChallanCount(int branchID, int formID, int quarter)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandTimeout = 900,
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetInvalidStatusChallanCount"
            };

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return Framework.Common.ConvertToInt(DB.ExecuteScalar(cmd));
        }

        /// <summary>
        /// The audit flag is bound with SqlDbType.Int here, while the challan list methods send the
        /// same flag as Bit. No financial year is passed to DB.GetDataReader, unlike in
        /// GetEReturnLinkedChallans.
        /// </summary>
        public override EReturnChallanCount GetChallanTotalCountAmount(int branchID, int formID, int quarter, bool IsAuditTrial)
        {
            EReturnChallanCount eReturnChallanCount = null;

            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnChallanCountAndAmount";

            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
            command.Parameters.Add("@ISAUDITTRIAL", SqlDbType.Int).Value = IsAuditTrial;
            
            DbDataReader dr = DB.GetDataReader(command);
            // GetDummyChallanTotalCountAmount shares this mapper, so the two count procedures must
            // return the same column shape.
            eReturnChallanCount = GetChallanTotalCountAmountFromReader(dr);
            if (dr != null) { dr.Close(); dr.Dispose(); }
            command.Dispose();
            return eReturnChallanCount;
        }

        public override EReturnChallanCount GetDummyChallanTotalCountAmount(int branchID, int formID, int quarter, bool isExcludePan, bool IsIB, bool IsAuditTrial)
        {
            EReturnChallanCount eReturnChallanCount = null;

            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnDummyChallanCountAndAmount";

            SqlParameter[] parameters = new SqlParameter[]
				{
                    new SqlParameter("@BRANCHID",branchID),
                    new SqlParameter("@FORMID",formID),
                    new SqlParameter("@QUARTER",quarter),
                    new SqlParameter("@ISIB",IsIB),
                    new SqlParameter("@ISEXCLUDED",isExcludePan),
                    new SqlParameter("@ISAUDITTRIAL",IsAuditTrial)
				};
            command.Parameters.AddRange(parameters);
            DbDataReader dr = DB.GetDataReader(command);
            eReturnChallanCount = GetChallanTotalCountAmountFromReader(dr);
            if (dr != null) { dr.Close(); dr.Dispose(); }
            command.Dispose();
            return eReturnChallanCount;
        }

        public override EReturnDeducteeCount GetDeducteeTotalCountAmount(int branchID, int formID, int quarter, bool isExcludePan,int financialYear,bool isIB,bool IsAuditTrial)
        {
            EReturnDeducteeCount eReturnDeducteeCount = null;

            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnDeducteeCountAndAmount";
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
            command.Parameters.Add("@ISEXCLUDED", SqlDbType.Bit).Value = isExcludePan;
            command.Parameters.Add("@FINANCIALYEAR", SqlDbType.Int).Value = financialYear;
            command.Parameters.Add("@ISIB", SqlDbType.Bit).Value = isIB;
            command.Parameters.Add("@ISAUDITTRIAL", SqlDbType.Bit).Value = IsAuditTrial;
            DbDataReader dr = DB.GetDataReader(command);
            eReturnDeducteeCount = GetDeducteeTotalCountAmountFromReader(dr);
            if (dr != null) { dr.Close(); dr.Dispose(); }
            command.Dispose();
            return eReturnDeducteeCount;
        }

        /// <summary>
        /// formID and quarter arrive as short and are widened into Int parameters; the audit flag
        /// is also bound as Int.
        /// </summary>
        public override int GetEreturnUnlinkedDeductionCount(int branchID, short formID, short quarter, bool IsAuditTrial)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetEReturnUnlinkedDeductionCount"
            };

            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            cmd.Parameters.Add("@ISAUDITTRIAL", SqlDbType.Int).Value = IsAuditTrial;

            return Framework.Common.ConvertToInt(DB.ExecuteScalar(cmd));

        }

        /// <summary>
        /// Maps each Form27A property to a procedure parameter by name. Counts go as Int, amounts
        /// as Decimal, and the text fields as VarChar with no explicit size, so SqlClient takes the
        /// length from the value.
        /// </summary>
        public override int SaveForm27A(Form27A form27A)
        {
            int res = 0;
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_SaveForm27A";
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = form27A.BranchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = form27A.FormID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = form27A.Quarter;
            cmd.Parameters.Add("@DEDCOUNT", SqlDbType.Int).Value = form27A.DeductionCount;
            cmd.Parameters.Add("@DEDAMOUNTPAID", SqlDbType.Decimal).Value = form27A.DeductionAmountPaid;
            cmd.Parameters.Add("@DEDTDSAMOUNT", SqlDbType.Decimal).Value = form27A.DeductionAmount;
            cmd.Parameters.Add("@CHACOUNT", SqlDbType.Int).Value = form27A.ChallanCount;
            cmd.Parameters.Add("@CHAAMOUNT", SqlDbType.Decimal).Value = form27A.ChallanAmount;
            cmd.Parameters.Add("@TOTALCHAAMOUNT", SqlDbType.Decimal).Value = form27A.TotalChallanAmount;
            cmd.Parameters.Add("@MEDIAUSED", SqlDbType.VarChar).Value = form27A.MediaUsed;
            cmd.Parameters.Add("@NUMOFMEDIA", SqlDbType.Int).Value = form27A.NumberOfMedia;
            cmd.Parameters.Add("@PLACEFILED", SqlDbType.VarChar).Value = form27A.PlaceFiled;
            // @DATEFILED is left off entirely when DateFiled equals Framework.Common.DefaultDate,
            // so the procedure runs without that parameter rather than receiving that date.
            if (form27A.DateFiled != Framework.Common.DefaultDate)
            {
                cmd.Parameters.Add("@DATEFILED", SqlDbType.SmallDateTime).Value = form27A.DateFiled;
            }
            // The row count from DB.ExecuteNonQuery is returned as the save result.
            res = Convert.ToInt32(DB.ExecuteNonQuery(cmd));
            cmd.Dispose();
            return res;
        }

        /// <summary>
        /// Returns null when no reader comes back or the procedure yields no row. Otherwise only
        /// the first row is mapped, and any further rows are ignored.
        /// </summary>
        public override Form27A GetForm27ADetail(int branchID, int formID, int quarter)
        {
            Form27A form27A = null;
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetForm27ADetails"
            };
            SqlParameter[] parameters = new SqlParameter[]
				{
					new SqlParameter("@BRANCHID",branchID),
                    new SqlParameter("@FORMID",formID),
                    new SqlParameter("@QUARTER",quarter)
				};
            cmd.Parameters.AddRange(parameters);
            DbDataReader DR = DB.GetDataReader(cmd);
            // The && short-circuit means Read is never called on a null reader.
            if (DR != null && DR.Read())
            {
                form27A = GetForm27ADetailFromReader(DR);
            }
            if (DR != null) { DR.Close(); DR.Dispose(); }
            cmd.Dispose();
            return form27A;
        }

        /// <summary>
        /// Only the first table of the filled DataSet is kept, so any extra result sets from the
        /// procedure are dropped.
        /// </summary>
        public override DataTable GetForm27ADetailForReports(int branchID, int formID, int quarter)
        {
            DataTable dt = null;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetForm27ADetailsForReports";
            SqlParameter[] parameters = new SqlParameter[]
				{
					new SqlParameter("@BRANCHID",branchID),
                    new SqlParameter("@FORMID",formID),
                    new SqlParameter("@QUARTER",quarter)
				};
            cmd.Parameters.AddRange(parameters);
            // The data table comes from one execution through GetDataSet. If the procedure
            // returns no result set, Tables[0] throws IndexOutOfRangeException.
            dt = DB.GetDataSet(cmd).Tables[0];
            cmd.Dispose();
            return dt;
        }

        /// <summary>
        /// Returns raw counts rather than a percentage: index 0 holds TOTAL and index 1 holds
        /// VALID. For example, 200 and 150 come back as {200, 150}, and a figure such as 75% has to
        /// be derived from them.
        /// </summary>
        public override int[] GetValidPanPercentage(int branchID, short formID, short quarter, int financialYear, bool isExcludePan, bool IsAuditTrial)
        {
            int[] percentage = new int[2];
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetValidPanPercentage";

            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            command.Parameters.Add("@FINANCIALYEAR", SqlDbType.Int).Value = financialYear;
            // The exclude and audit flags are bound as Int, and the exclude flag uses the
            // @ISEXCLUDEPAN name rather than @ISEXCLUDED.
            command.Parameters.Add("@ISEXCLUDEPAN", SqlDbType.Int).Value = isExcludePan;
            command.Parameters.Add("@ISAUDITTRIAL", SqlDbType.Int).Value = IsAuditTrial;

            DbDataReader dr = DB.GetDataReader(command);
            // Each row overwrites both slots, so with several rows only the last row's values
            // survive, and with no rows the array stays {0, 0}. A DBNull in either column makes
            // Convert.ToInt32 throw InvalidCastException.
            while (dr.Read())
            {
                percentage[0] = Convert.ToInt32(dr["TOTAL"]);
                percentage[1] = Convert.ToInt32(dr["VALID"]);
            }
            if (dr != null) { dr.Close(); dr.Dispose(); }
            command.Dispose();
            return percentage;
        }

        /// <summary>
        /// Applies per branch only, with no form or quarter. The result is true unless an exception
        /// occurs; the affected row count is not checked, so true does not prove that any row
        /// changed.
        /// </summary>
        public override bool UpdateIsExcludePAN(int branchID, bool isExcludePan)
        {
            bool success = true;
            try
            {
                SqlCommand cmd = new SqlCommand
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_UpdateIsDeducteeExcluded"
                };
                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                cmd.Parameters.Add("@ISEXCLUDEPAN", SqlDbType.Bit).Value = isExcludePan;
                DB.ExecuteNonQuery(cmd);
            }
            catch (Exception)
            {
                success = false;
            }

            return success;
        }


        /// <summary>
        /// Returns the first table only; if the procedure produces no result set, indexing
        /// Tables[0] throws.
        /// </summary>
        public override DataTable GetTdsDetailforTanAccount(int branchID, int formID, int quarter)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetTDSDetailsForTanAccount"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            return DB.GetDataSet(cmd).Tables[0];
        }

        /// <summary>
        /// Same shape as GetTdsDetailforTanAccount: typed Int keys and only the first result table
        /// returned.
        /// </summary>
        public override DataTable GetForm16ADetailforTanAccount(int branchID, int formID, int quarter)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetForm16ADetailsForTanAccount"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            return DB.GetDataSet(cmd).Tables[0];
        }

        public override int SaveEreturnID(bool isDeduction, int ereturnID, int ID, int finYear)
        {
            int rowAffected;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_SaveEreturnID"
            };
            cmd.Parameters.Add("@ISDEDUCTION", SqlDbType.Bit).Value = isDeduction;
            cmd.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = ereturnID;
            cmd.Parameters.Add("@ID", SqlDbType.Int).Value = ID;
            rowAffected = DB.ExecuteNonQuery(cmd,finYear);
            cmd.Dispose();
            return rowAffected;
        }

        /// <summary>
        /// A null name throws NullReferenceException at the Replace call, before any command is
        /// built. Each single quote in name is doubled, so A'B becomes A''B.
        /// </summary>
        public override string GetDetailstoIdentifyError(string recordType, int branchID, int formID, int quarter, int parenID, int childID, string name, string pan)
        {
            //Replace the single quote, to be placed in a query
            name = name.Replace("'", "''");

            string errorData = string.Empty;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDetailstoIdentifyError"
            };
            cmd.Parameters.Add("@RECORDTYPE", SqlDbType.VarChar).Value = recordType;
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            cmd.Parameters.Add("@PARENTID", SqlDbType.Int).Value = parenID;
            // @CHILDID is sent only for a positive childID, so 0 or a negative value leaves the
            // procedure without that parameter.
            if (childID > 0)
                cmd.Parameters.Add("@CHILDID", SqlDbType.Int).Value = childID;
            // name and pan are added only when they are not the empty string, so an empty value
            // omits the parameter instead of sending ''.
            if (name != string.Empty)
                cmd.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            if (pan != string.Empty)
                cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = pan;

            // The single scalar is turned into a string by Framework.Common.ConvertToString and
            // returned as the error detail.
            errorData = Framework.Common.ConvertToString(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return errorData;
        }

        /// <summary>
        /// isSave goes as Bit with the branch, form, quarter and process keys; finYear accompanies
        /// the command into DB.ExecuteNonQuery, and that call's row count is returned.
        /// </summary>
        public override int SaveRemoveProcessID(int branchID, int formID, int quarter, int processID, int finYear, bool isSave)
        {
            int rowAffected;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_SaveRemoveProcessDetails"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            cmd.Parameters.Add("@PROCESSID", SqlDbType.Int).Value = processID;
            cmd.Parameters.Add("@ISSAVE", SqlDbType.Bit).Value = isSave;
            rowAffected = DB.ExecuteNonQuery(cmd,finYear);
            cmd.Dispose();
            return rowAffected;
        }

        /// <summary>
        /// Only branch, form and quarter are procedure parameters. finYear goes with the command
        /// into DB.GetDataSet, and only the first table is returned.
        /// </summary>
        public override DataTable GetProcessID(int branchID, int formID, int quarter,int finYear)
        {
            string xmlData = string.Empty;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetProcessID"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            return DB.GetDataSet(cmd,finYear).Tables[0];
        }

        /// <summary>
        /// The scalar is read as an int and any value above zero means true: 3 gives true, while 0
        /// or a null scalar gives false.
        /// </summary>
        public override bool CheckForModeOfPayment(int branchID, int formID, int quarter, bool isRegular)
        {
            int result = 0;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USp_TDS_CheckForModeOfPayment"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            cmd.Parameters.Add("@ISREGULAR", SqlDbType.Bit).Value = isRegular;

            result = Convert.ToInt32(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return result > 0;
        }

        /// <summary>
        /// Return true if deduction amount is greater than challan amount
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override bool IsDeductionGreaterthanChallanTotal(int branchID, int formID, int quarter)
        {
            // The quarter here is bound to @QUARTERID, not the @QUARTER used elsewhere, so the
            // name must stay in step with this procedure's signature.
            int result = 0;
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_IsDeductionGreaterthanChallanTotal"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTERID", SqlDbType.Int).Value = quarter;

            // As with the other checks, only a positive scalar counts as true; a DBNull scalar
            // makes Convert.ToInt32 throw.
            result = Convert.ToInt32(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return result > 0;
        }

		public override DataTable GeteReturnBulk(int quarter, int recordCount)
		{
			DbCommand command = new SqlCommand
			{
				CommandText = "USP_TDS_GetEReturnBulkDetails",
				CommandType = CommandType.StoredProcedure
			};
			command.Parameters.Add(new SqlParameter("@QUARTER",quarter));
			if (recordCount > 0)
			{
				command.Parameters.Add(new SqlParameter("@COUNT",recordCount));
			}
			return DB.GetDataSet(command).Tables[0];
		}

        /// <summary>
        /// Get excluded records
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="form"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override DataSet GetExcludeRecords(int branchID, int form, int quarter)
        {
            // The form argument is bound to @FORMID, and the whole DataSet, with all its result
            // sets, is returned.
            DbCommand oCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetExcludedRecords",
                CommandType = CommandType.StoredProcedure
            };
            oCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            oCommand.Parameters.Add(new SqlParameter("@FORMID", form));
            oCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));

            return DB.GetDataSet(oCommand);
        }

        /// <summary>
        /// Get Token No
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>        
        /// <returns></returns>
        public override string GetTokenNo(int branchID, int formID, int quarter)
        {
            // Any exception inside, including a database name that cannot be parsed, is caught and
            // turned into an empty string, so an empty result does not separate "no token" from
            // failure.
            string res = string.Empty;
            try
            {
                DbCommand command = new SqlCommand
                {
                    CommandText = "USP_TDS_GetTokenNo",
                    CommandType = CommandType.StoredProcedure
                };
                // The quarter is shifted before it is bound, so the procedure receives the
                // previous quarter, not the one passed in.
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@FORMID", formID));
                //Use the previous quarter
                quarter = quarter - 1;
                //if the we got the quarter as '0' then change it to 4..
                if (quarter == 0)
                    quarter = 4;
                // Only an input of 1 wraps round to 4; every other value is simply decremented, so
                // 2 becomes 1 and 4 becomes 3.
                command.Parameters.Add(new SqlParameter("@QUARTER", quarter));

                //Find the database name..
                //We should get the token number from previous database..
                //Since challan would have been paid in previous FY..
                string database = DB.Connection.Database;
                // The year is everything from the first "20" to the end of the name, so TDS2011
                // gives 2011. If the name has no "20", IndexOf returns -1 and Substring throws
                // ArgumentOutOfRangeException before the check below, so the catch returns an
                // empty token.
                int end = Framework.Common.ConvertToInt(database.Substring(database.IndexOf("20")));
                // The year steps back only when the shifted quarter is 4, which means the input
                // quarter was 1: quarter 1 on TDS2011 gives end 2010.
                if (quarter == 4)
                {
                    if (database.IndexOf("20") != -1)
                    {
                        end = Framework.Common.ConvertToInt(database.Substring(database.IndexOf("20"))) - 1;
                    }
                }

                //Get the database name of previous quarter..
                //ex, TDS2009 - tds2008
                //if the year is 2009, just return as it is
                if (end > 2009)
                    database = database.Substring(0, database.IndexOf("20")) + end.ToString();

                // Trace with TDS2011: quarter 1 gives quarter 4 and end 2010, which passes the >
                // 2009 test, so @DATABASE is TDS2010. Quarter 3 gives quarter 2 and end 2011, so
                // the name is rebuilt unchanged. On TDS2010, quarter 1 drops end to 2009, which
                // fails the test, so TDS2010 is kept.
                command.Parameters.Add(new SqlParameter("@DATABASE", database));
                res = Framework.Common.ConvertToString(DB.ExecuteScalar(command));
            }
            catch (Exception)
            {
                res = string.Empty;
            }
            return res;
        }

        /// <summary>
        /// The result is true unless an exception is thrown; the number of rows updated is ignored,
        /// so true is returned even if no matching row existed.
        /// </summary>
        public override bool UpdateTokenNo(string tokenNo, int branchID, int formID, int quarter)
        {
            bool status = true;
            try
            {
                DbCommand command = new SqlCommand
                {
                    CommandText = "USP_TDS_UpdateTokenNo",
                    CommandType = CommandType.StoredProcedure
                };
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@FORMID", formID));
                command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                command.Parameters.Add(new SqlParameter("@TOKENNO", tokenNo));

                DB.ExecuteNonQuery(command);
            }
            catch (Exception)
            {
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Get branch details for bulk eReturn..
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="FormId"></param>
        /// <param name="Quarter"></param>
        /// <param name="BranchId"></param>
        /// <param name="isSB"></param>
        /// <param name="currentBranchId"></param>
        /// <returns></returns>
        public override DataTable GetBulkEreturnBranches(int pageIndex, int pageSize, int FormId, int Quarter, int BranchId,bool isSB,int currentBranchId)
        {
            // pageIndex and pageSize are passed through untouched, so the caller must supply
            // pageIndex in whatever base the procedure expects. GetBulkEreturnBranchesCount takes
            // the same filters without paging, so the two methods should be changed together.
            DbCommand command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_BULKERETURNBRANCHES"
            };
            command.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
            command.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            command.Parameters.Add(new SqlParameter("@FORMID", FormId));
            command.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            command.Parameters.Add(new SqlParameter("@BRANCHID", BranchId));
            command.Parameters.Add(new SqlParameter("@ISSB", isSB));
            command.Parameters.Add(new SqlParameter("@CURRENTBRANCHID", currentBranchId));

            return DB.GetDataSet(command).Tables[0];
        }

        /// <summary>
        /// Get count for bulk eReturn
        /// </summary>
        /// <param name="FormId"></param>
        /// <param name="Quarter"></param>
        /// <param name="BranchId"></param>
        /// <param name="isSB"></param>
        /// <param name="currentBranchId"></param>
        /// <returns></returns>
        public override int GetBulkEreturnBranchesCount(int FormId, int Quarter, int BranchId, bool isSB, int currentBranchId)
        {
            // Takes the same form, quarter, branch, isSB and current-branch filters as
            // GetBulkEreturnBranches, so a total page count can be worked out from it: 45 rows at
            // a page size of 20 give 3 pages.
            DbCommand command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_BULKERETURNBRANCHESCOUNT"
            };
            command.Parameters.Add(new SqlParameter("@FORMID", FormId));
            command.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            command.Parameters.Add(new SqlParameter("@BRANCHID", BranchId));
            command.Parameters.Add(new SqlParameter("@ISSB", isSB));
            command.Parameters.Add(new SqlParameter("@CURRENTBRANCHID", currentBranchId));

            return Framework.Common.ConvertToInt(DB.ExecuteScalar(command));
        }

        /// <summary>
        /// Get details for Bulk Genaration of eReturn
        /// </summary>
        /// <param name="isSB"></param>
        /// <param name="branchID"></param>
        /// <returns></returns>
        public override DataTable GetBulkEreturnISREQCheck(bool isSB,int branchID)
        {
            // Only the isSB flag, inferred as Bit, and the branch are sent; the first result table
            // is returned.
            DbCommand command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_BulkEreturnISREQCheck"
            };
            command.Parameters.Add(new SqlParameter("@ISSB", isSB));
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            return DB.GetDataSet(command).Tables[0];
        }

        /// <summary>
        /// Get eReturn details for Consolidate report
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="F24Ack"></param>
        /// <param name="F26Ack"></param>
        /// <param name="F27Ack"></param>
        /// <param name="F24eReturn"></param>
        /// <param name="F26eReturn"></param>
        /// <param name="F27eReturn"></param>
        /// <returns></returns>
        public override DataTable GeteReturnDetail(int branchID, int F24Ack, int F26Ack, int F27Ack, int F27EAck, int F24eReturn, int F26eReturn, int F27eReturn, int F27EeReturn)
        {
            // The eight form flags go as untyped int parameters, each inferred as Int. The
            // 900-second timeout is the longest one set in this class.
            DbCommand command = new SqlCommand
            {
                CommandTimeout = 900,
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetEReturnDetails"
            };
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            command.Parameters.Add(new SqlParameter("@F24ACK", F24Ack));
            command.Parameters.Add(new SqlParameter("@F26ACK", F26Ack));
            command.Parameters.Add(new SqlParameter("@F27ACK", F27Ack));
            command.Parameters.Add(new SqlParameter("@F27EACK", F27EAck));
            command.Parameters.Add(new SqlParameter("@F24ERETURN", F24eReturn));
            command.Parameters.Add(new SqlParameter("@F26ERETURN", F26eReturn));
            command.Parameters.Add(new SqlParameter("@F27ERETURN", F27eReturn));
            command.Parameters.Add(new SqlParameter("@F27EERETURN", F27EeReturn));

            return DB.GetDataSet(command).Tables[0];
        }

        public override DataSet GetTraceValidationData(int branchID, short form, short quarter)
        {
            // The using block disposes the command when the method leaves, including on the return
            // path, after the DataSet has already been filled.
            using (DbCommand command = new SqlCommand())
            {
                command.CommandTimeout = 900;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_TDS_GetTraceValidationData";
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                // The form is bound to @FORM rather than @FORMID, and the short arguments are
                // inferred as SmallInt parameters.
                command.Parameters.Add(new SqlParameter("@FORM", form));
                command.Parameters.Add(new SqlParameter("@QUARTER", quarter));

                return DB.GetDataSet(command);
            }
        }

        public override int GetInvalidDeductionCount(int branchID, int formID, int quarter)
        {
            // Shares the 900-second timeout with GetInvalidStatusChallanCount; the scalar is
            // converted through Framework.Common.ConvertToInt.
            DbCommand command = new SqlCommand
            {
                CommandTimeout = 900,
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetInvalidDeductionCount"
            };

            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            command.Parameters.Add(new SqlParameter("@FORMID", formID));
            command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return Framework.Common.ConvertToInt(DB.ExecuteScalar(command));
        }

       /// <summary>
       ///  Check whether the challan serial number is not null for regular or only after validation check.
       /// </summary>
       /// <param name="branchID"></param>
       /// <param name="formID"></param>
       /// <param name="quarter"></param>
       /// <returns></returns>
        public override bool CheckForChallanNumber(int branchID, int formID, int quarter)
        {
            // True only when the converted scalar is above zero; a zero result gives false.
            DbCommand command = new SqlCommand
            {
                CommandText = "USP_TDS_CheckforChallanNumber",
                CommandType = CommandType.StoredProcedure
            };
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            command.Parameters.Add(new SqlParameter("@FORMID", formID));
            command.Parameters.Add(new SqlParameter("@QUARTER", quarter));

            return Framework.Common.ConvertToInt(DB.ExecuteScalar(command)) > 0;
        }

        /// <summary>
        /// This function returs all the Deduction which are Invalid and which are refer to Lower Deduction in Valid Rate
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override DataSet ValidateDedCertNo(int branchID, int formID, int quarter)
        {
            // The whole DataSet is returned, so each result set the procedure produces reaches the
            // caller.
            DbCommand command = new SqlCommand
            {
                CommandText = "USP_TDS_VALIDATEDEDCERTNO",
                CommandType = CommandType.StoredProcedure
            };
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            command.Parameters.Add(new SqlParameter("@FORMID", formID));
            command.Parameters.Add(new SqlParameter("@QUARTER", quarter));

            return DB.GetDataSet(command);
        }

        /// <summary>
        /// Check whether the TDs Records are 0 exits
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override bool CheckUnlinkedZeroTDS(int branchID, int formID, int quarter)
        {
            // Convert.ToBoolean reads the scalar: null gives false, a nonzero number gives true,
            // "True" or "False" text is parsed, and DBNull throws InvalidCastException.
            DbCommand command = new SqlCommand
            {
                CommandText = "USP_TDS_CHECKFORUNLINKEDZEROTDSRECORDS",
                CommandType = CommandType.StoredProcedure
            };
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            command.Parameters.Add(new SqlParameter("@FORMID", formID));
            command.Parameters.Add(new SqlParameter("@QUARTER", quarter));

            return Convert.ToBoolean(DB.ExecuteScalar(command));
        }

        /// <summary>
        /// Get Invalid Intrest Records
        /// </summary>
        /// <param name="branchid"></param>
        /// <returns></returns>
        public override DataSet GetInvalidRemittanceRecords(int branchid)
        {
            // Only the branch is sent; there is no form, quarter or financial year, and all result
            // sets come back.
            DbCommand command = new SqlCommand();
            command.CommandText = "USP_TDS_GetInvalidRemittanceList";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchid));
            return DB.GetDataSet(command);
        }

        /// <summary>
        /// Check Tax Payable is Grater than 0 
        /// </summary>
        /// <param name="branchid"></param>
        /// <returns></returns>
        public override bool CheckTaxpayableExits(int branchid)
        {
            // Branch-only check; any positive converted scalar means tax payable exists, and 0
            // means it does not.
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_CHECKTAXPAYABLE";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchid));
            return Framework.Common.ConvertToInt(DB.ExecuteScalar(cmd)) > 0;
        }       

        /// <summary>
        /// Get Deduction with Invalid Income Tax Rate and Certificate No
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="formId"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override DataSet GetInvalidITRateAndCertNoRecords(int branchId, int formId, int quarter)
        {
            // Sends the usual branch, form and quarter keys and returns every result set the
            // procedure produces.
            DbCommand cmd = new SqlCommand
           {
               CommandText = "USP_TDS_GetInvalidTaxDeductedRecords",
               CommandType = CommandType.StoredProcedure
           };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formId));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));

            return DB.GetDataSet(cmd);
        }

        /// <summary>
        /// It will give required parameters for generating TRACES File
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override string GetTRACESRequiredParameters(int branchId, int quarter)
        {
            // Sends only branch and quarter, with no form; the scalar comes back as a string
            // through Framework.Common.ConvertToString.
            SqlCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GETTRACESREQUIREDPARAMETERS",
                CommandType = CommandType.StoredProcedure
            };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return Framework.Common.ConvertToString(DB.ExecuteScalar(cmd));
        }

        /// <summary>
        /// It will give TRACES File Details for Direct Login
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="bankCode"></param>
        /// <returns></returns>
        public override string GetTRACESDataForDirectLogin(int branchId, string bankCode)
        {
            // bankCode is an untyped string parameter, so it is sent as NVarChar with the length
            // taken from the value.
            SqlCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GETTRACESDATAFORDIRECTLOGIN",
                CommandType = CommandType.StoredProcedure
            };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            cmd.Parameters.Add(new SqlParameter("@BANKCODE", bankCode));
            return Framework.Common.ConvertToString(DB.ExecuteScalar(cmd));
        }

        /// <summary>
        /// Save branch data for Audit
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="userName"></param>
        /// <param name="branchInfo"></param>
        public override void SaveTracesAuditInfo(int branchId, string userName, string branchInfo)
        {
            // The row count from DB.ExecuteNonQuery is discarded; the method returns nothing, so
            // the only failure signal is an exception.
            SqlCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_SaveTracesAuditInfo",
                CommandType = CommandType.StoredProcedure
            };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            cmd.Parameters.Add(new SqlParameter("@USERNAME", userName));
            cmd.Parameters.Add(new SqlParameter("@BRANCHINFO", branchInfo));
            DB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Save the current detail for Trace Addition / Download Audit
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="branchId"></param>
        /// <returns></returns>
        public override int TracesDataAudit(int userId, int branchId)
        {
            // The row count from DB.ExecuteNonQuery is passed through
            // Framework.Common.ConvertToInt and returned.
            SqlCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_TRACESDATAAUDIT",
                CommandType = CommandType.StoredProcedure
            };
            cmd.Parameters.Add(new SqlParameter("@USERID", userId));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            return Framework.Common.ConvertToInt(DB.ExecuteNonQuery(cmd));
        }

        /// <summary>
        /// Same parameters as GetBulkEreturnBranches plus the isValidated flag, inferred as Bit;
        /// only the first result table is returned.
        /// </summary>
        public override DataTable GetBulkEreturnBranchesInitiate(int pageIndex, int pageSize, int FormId, int Quarter, int BranchId, bool isValidated, bool isSB, int currentBranchId)
        {
            DbCommand command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_BULKERETURNBRANCHESInitiate"
            };
            command.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
            command.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            command.Parameters.Add(new SqlParameter("@FORMID", FormId));
            command.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            command.Parameters.Add(new SqlParameter("@BRANCHID", BranchId));
            command.Parameters.Add(new SqlParameter("@ISVALIDATED", isValidated));
            command.Parameters.Add(new SqlParameter("@ISSB", isSB));
            command.Parameters.Add(new SqlParameter("@CURRENTBRANCHID", currentBranchId));

            return DB.GetDataSet(command).Tables[0];
        }

        /// <summary>
        /// Returns nothing: any outcome of the check stays in the database or comes out as an
        /// exception from DB.ExecuteNonQuery.
        /// </summary>
        public override void CheckBGLCodeInZeroTDS(int branchID, int formID, int quarter)
        {
            DbCommand command = new SqlCommand
            {
                CommandText = "USP_TDS_CHECKBGLCODEINZEROTDS",
                CommandType = CommandType.StoredProcedure
            };
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            command.Parameters.Add(new SqlParameter("@FORMID", formID));
            command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            DB.ExecuteNonQuery(command);
        }

        /// <summary>
        /// No paging parameters are sent here, unlike the bulk branch listings; the first table is
        /// returned.
        /// </summary>
        public override DataTable GetBulkEreturnHistory(int FormId, int Quarter, int BranchId, bool isValidated)
        {
            DbCommand command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GETBULKERETURNHISTORY"
            };
            command.Parameters.Add(new SqlParameter("@FORMID", FormId));
            command.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            command.Parameters.Add(new SqlParameter("@BRANCHID", BranchId));
            command.Parameters.Add(new SqlParameter("@ISVALIDATED", isValidated));
            return DB.GetDataSet(command).Tables[0];
        }

        public override DataTable UpdateDeductionEReturnIDInBulk(int branchId, int formId, int quarter, bool IsExclude,int finYear)
        {
            // A CommandTimeout of 600 seconds (10 minutes) replaces the 30-second default for this
            // bulk update. finYear and a true flag go to DB.GetDataSet, and only the first table
            // of the result is returned.
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_UpdateDeductionEReturnIDInBulk",
                CommandTimeout = 600
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formId;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            cmd.Parameters.Add("@ISEXCLUDE", SqlDbType.Bit).Value = IsExclude;
            return DB.GetDataSet(cmd,finYear,true).Tables[0];
        }
    }
}
