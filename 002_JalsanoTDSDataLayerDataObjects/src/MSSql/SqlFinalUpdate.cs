/*
 * Reads and writes TDS final-update data in SQL Server through one stored procedure per operation,
 * covering challans, deductions and deductee PAN records for a given branch, form and quarter.
 * Each method builds a SqlCommand of type StoredProcedure, attaches its parameters and runs it
 * through the DB helper. The result is then either mapped from a reader into business objects,
 * using helpers inherited from FinalUpdateDAO, or converted from a scalar or execution result into
 * an int or bool. Each paged list method has a count method that takes the same filters, so
 * callers can work out how many pages exist. Nothing is kept between calls; each method creates
 * its own command from its arguments alone.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;

using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// SQL Server implementation of FinalUpdateDAO. It declares no fields, so every method depends
    /// only on its arguments and on the DB and Common helpers.
    /// </summary>
    public class SqlFinalUpdate : FinalUpdateDAO
    {
        /// <summary>
        /// Returns one page of challan-update rows from USP_TDS_GetChallanUpdate, with paging and
        /// the unmatched-only filter applied inside the procedure. The inherited
        /// GetChallanUpdateListFromReader turns the result set into ChallanUpdate objects. Call
        /// GetChallansToUpdateCount with the same branch, form, quarter and flag so that the page
        /// count agrees with the pages.
        /// </summary>
        public override List<ChallanUpdate> GetChallansToUpdate(int pageIndex, int pageSize, int branchID, int formID, int quarter, bool showOnlyUnmatchedDetails)
        {
            List<ChallanUpdate> ret = null;
            DbCommand objCmd = new SqlCommand();
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = "USP_TDS_GetChallanUpdate";
            // SqlParameter infers the SQL type from the CLR value here: the int arguments go as
            // Int and the bool flag goes as Bit.
            SqlParameter[] prmArr = {
							   new SqlParameter("@PAGEINDEX",pageIndex),
							   new SqlParameter("@PAGESIZE",pageSize),
							   new SqlParameter("@BRANCHID",branchID),
							   new SqlParameter("@FORMID",formID),
							   new SqlParameter("@QUARTER",quarter),
							   new SqlParameter("@SHOWONLYUNMATCHEDDETAILS",showOnlyUnmatchedDetails)
							   };

            objCmd.Parameters.AddRange(prmArr);

            DbDataReader objReader = DB.GetDataReader(objCmd);

            // The list is built while the reader is still open. Mapping has to finish before the
            // reader is closed below, because a closed reader can no longer be read.
            ret = this.GetChallanUpdateListFromReader(objReader);

            // The guard skips cleanup when DB.GetDataReader gives no reader. Close comes first,
            // then Dispose, and both happen before the command itself is disposed.
            if (objReader != null)
            {
                objReader.Close();
                objReader.Dispose();
            }

            objCmd.Dispose();

            return ret;
        }

        /// <summary>
        /// Counts the rows GetChallansToUpdate pages through for the same filters, converting the
        /// scalar with Common.ConvertToInt. Example: a count of 45 with a page size of 20 gives
        /// three pages, and the last page holds 5 rows.
        /// </summary>
        public override int GetChallansToUpdateCount(int branchID, int formID, int quarter, bool showOnlyUnmatchedDetails)
        {
            int cnt = 0;

            DbCommand objCmd = new SqlCommand();
            objCmd.CommandText = "USP_TDS_GetChallansToUpdateCount";
            objCmd.CommandType = CommandType.StoredProcedure;

            SqlParameter[] prmArr = {
							   new SqlParameter("@BRANCHID",branchID),
							   new SqlParameter("@FORMID",formID),
							   new SqlParameter("@QUARTER",quarter),
							   new SqlParameter("@SHOWONLYUNMATCHEDDETAILS",showOnlyUnmatchedDetails)
							   };

            objCmd.Parameters.AddRange(prmArr);

            cnt = Common.ConvertToInt(DB.ExecuteScalar(objCmd));
            objCmd.Dispose();

            return cnt;
        }

        /// <summary>
        /// Pages through candidate challans for matching, narrowed by section and by the challan
        /// serial number being matched. Rows are mapped by the inherited GetChallansCollection into
        /// Challan objects.
        /// </summary>
        public override List<Challan> GetChallansToMatch(int pageIndex, int pageSize, int branchID, int formID, int quarter, int sectionID, int challanSlNo)
        {
            DbCommand objCmd = new SqlCommand();
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = "USP_TDS_GetChallansToMatch";
            SqlParameter[] prmArr = {
							   new SqlParameter("@PAGEINDEX",pageIndex),
							   new SqlParameter("@PAGESIZE",pageSize),
							   new SqlParameter("@BRANCHID",branchID),
							   new SqlParameter("@FORMID",formID),
							   new SqlParameter("@QUARTER",quarter),
							   new SqlParameter("@SECTIONID",sectionID),
							   new SqlParameter("@CHALLANSLNO",challanSlNo)
							   };

            objCmd.Parameters.AddRange(prmArr);

            DbDataReader objReader = DB.GetDataReader(objCmd);

            List<Challan> alPage = GetChallansCollection(objReader);

            if (objReader != null)
            {
                objReader.Close();
                objReader.Dispose();
            }

            objCmd.Dispose();

            return alPage;
        }

        public override int GetChallansToMatchCount(int branchID, int formID, int quarter, int sectionID, int challanSlNo)
        {
            int cnt = 0;

            DbCommand objCmd = new SqlCommand();
            objCmd.CommandText = "USP_TDS_GetChallansToMatchCount";
            objCmd.CommandType = CommandType.StoredProcedure;

            SqlParameter[] prmArr = {
							   new SqlParameter("@BRANCHID",branchID),
							   new SqlParameter("@FORMID",formID),
							   new SqlParameter("@QUARTER",quarter),
							   new SqlParameter("@SECTIONID",sectionID),
							   new SqlParameter("@CHALLANSERIALNO",challanSlNo)
							   };

            objCmd.Parameters.AddRange(prmArr);

            cnt = Convert.ToInt32(DB.ExecuteScalar(objCmd));
            objCmd.Dispose();

            return cnt;
        }

        /// <summary>
        /// Passes the challan serial number and the selected challanID, scoped by branch, form and
        /// quarter, to USP_TDS_UpdateChallan. It returns the value from DB.ExecuteNonQuery, passed
        /// through Common.ConvertToInt.
        /// </summary>
        public override int UpdateChallan(int branchID, int formID, int quarter, int challanSlNo, int challanID)
        {
            int ret = 0;

            DbCommand objCmd = new SqlCommand();
            objCmd.CommandText = "USP_TDS_UpdateChallan";
            objCmd.CommandType = CommandType.StoredProcedure;

            SqlParameter[] prmArr = {
							   new SqlParameter("@BRANCHID",branchID),
							   new SqlParameter("@FORMID",formID),
							   new SqlParameter("@QUARTER",quarter),
							   new SqlParameter("@CHALLANSLNO",challanSlNo),
							   new SqlParameter("@CHALLANID",challanID)
							   };

            objCmd.Parameters.AddRange(prmArr);

            ret = Common.ConvertToInt(DB.ExecuteNonQuery(objCmd));

            objCmd.Dispose();

            return ret;
        }

        /// <summary>
        /// Calls the unmatched-or-manually-matched challan detail count procedure. The returned
        /// figure is whatever that procedure counts, which may include more than manual matches.
        /// </summary>
        public override int GetManuallyMatchedChallanDetailCount(int branchID, int formID, int quarter)
        {
            int cnt = 0;
            DbCommand objCmd = new SqlCommand();
            objCmd.CommandText = "USP_TDS_GetUnMatchedOrManuallyMatchedChallanDetailCount";
            objCmd.CommandType = CommandType.StoredProcedure;

            SqlParameter[] prmArr = {
							   new SqlParameter("@BRANCHID",branchID),
							   new SqlParameter("@FORMID",formID),
							   new SqlParameter("@QUARTER",quarter)
							   };

            objCmd.Parameters.AddRange(prmArr);

            cnt = Common.ConvertToInt(DB.ExecuteScalar(objCmd));

            objCmd.Dispose();

            return cnt;
        }

        /// <summary>
        /// Returns true only when the procedure's scalar converts to a positive number. Example: a
        /// scalar of 3 gives true, while 0 or a negative value gives false.
        /// </summary>
        public override bool IsChallanManualMatchingPending(int branchID, int formID, int quarter)
        {
            bool ret = false;

            DbCommand objCmd = new SqlCommand();
            objCmd.CommandText = "USP_TDS_IsChallanManualMatchingPending";
            objCmd.CommandType = CommandType.StoredProcedure;

            SqlParameter[] prmArr = {
							   new SqlParameter("@BRANCHID",branchID),
							   new SqlParameter("@FORMID",formID),
							   new SqlParameter("@QUARTER",quarter)
							   };

            objCmd.Parameters.AddRange(prmArr);

            ret = Common.ConvertToInt(DB.ExecuteScalar(objCmd)) > 0;
            objCmd.Dispose();

            return ret;
        }

        /// <summary>
        /// Same flow as GetChallansToUpdate, but for deductions and mapped by
        /// GetDeductionUpdateListFromReader. Here each parameter gets an explicit SqlDbType instead
        /// of an inferred one.
        /// </summary>
        public override List<DeductionUpdate> GetDeductionsToUpdate(int pageIndex, int pageSize, int branchID, int formID, int quarter, bool showOnlyUnmatchedDetails)
        {
            List<DeductionUpdate> ret = null;
            SqlCommand objCmd = new SqlCommand();
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = "USP_TDS_GetDeductionUpdate";
            objCmd.Parameters.Add("@PAGEINDEX", SqlDbType.Int).Value = pageIndex;
            objCmd.Parameters.Add("@PAGESIZE", SqlDbType.Int).Value = pageSize;
            objCmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            // formID and quarter are ints in C# but are sent as SmallInt. They must lie between
            // -32768 and 32767, or SqlClient fails when it converts the value at execution.
            objCmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            objCmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
            objCmd.Parameters.Add("@SHOWONLYUNMATCHEDDETAILS", SqlDbType.Bit).Value = showOnlyUnmatchedDetails;

            DbDataReader objReader = DB.GetDataReader(objCmd);

            ret = this.GetDeductionUpdateListFromReader(objReader);

            if (objReader != null)
            {
                objReader.Close();
                objReader.Dispose();
            }

            objCmd.Dispose();

            return ret;
        }

        /// <summary>
        /// Count companion of GetDeductionsToUpdate. It uses inferred types, so formID and quarter
        /// go as Int here rather than SmallInt.
        /// </summary>
        public override int GetDeductionsToUpdateCount(int branchID, int formID, int quarter, bool showOnlyUnmatchedDetails)
        {
            int cnt = 0;

            DbCommand objCmd = new SqlCommand();
            objCmd.CommandText = "USP_TDS_GetDeductionsToUpdateCount";
            objCmd.CommandType = CommandType.StoredProcedure;

            SqlParameter[] prmArr = {
							   new SqlParameter("@BRANCHID",branchID),
							   new SqlParameter("@FORMID",formID),
							   new SqlParameter("@QUARTER",quarter),
							   new SqlParameter("@SHOWONLYUNMATCHEDDETAILS",showOnlyUnmatchedDetails)
							   };

            objCmd.Parameters.AddRange(prmArr);

            cnt = Common.ConvertToInt(DB.ExecuteScalar(objCmd));
            objCmd.Dispose();

            return cnt;
        }

        /// <summary>
        /// Pages through candidate deductions for matching. The seven fixed parameters are always
        /// sent. Each optional filter below is added only when it holds a real value, so an unset
        /// filter is left out of the call and the procedure falls back on its own declared default
        /// for it.
        /// </summary>
        public override List<Deduction> GetDeductionsToMatch(int pageIndex, int pageSize, int branchID, int formID, int quarter, int sectionID, int deductionSlNo, int orgDeductionSNo, string name, string pan, double amtFrom, double amtTo, DateTime paidDateFrom, DateTime paidDateTo, double taxFrom, double taxTo, DateTime dateFrom, DateTime dateTo, int nonDedReason)
        {
            DbCommand objCmd = new SqlCommand();
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = "USP_TDS_GetDeductionsToMatch";
            objCmd.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
            objCmd.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            objCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            objCmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            objCmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            objCmd.Parameters.Add(new SqlParameter("@SECTIONID", sectionID));
            objCmd.Parameters.Add(new SqlParameter("@DEDUCTIONSERIALNO", deductionSlNo));
            // Zero or a negative value means no filter on the original serial number.
            if (orgDeductionSNo > 0)
                objCmd.Parameters.Add(new SqlParameter("@ORGSERIALNO", orgDeductionSNo));
            // An empty string means no filter. The comparison is ordinal, so a name made only of
            // spaces still counts as a value and is sent.
            if (name != "")
                objCmd.Parameters.Add(new SqlParameter("@NAME", name));
            if (pan != "")
                objCmd.Parameters.Add(new SqlParameter("@PAN", pan));
            // The amount bounds are checked independently. With amtFrom 0 and amtTo 5000, only
            // @AMTTO is sent and the lower end stays open. A bound of exactly 0 can never be sent,
            // and a double goes as a Float parameter.
            if (amtFrom > 0)
                objCmd.Parameters.Add(new SqlParameter("@AMTFROM", amtFrom));
            if (amtTo > 0)
                objCmd.Parameters.Add(new SqlParameter("@AMTTO", amtTo));
            // Common.DefaultDate is the marker for an unset date. Any other DateTime is sent as a
            // paid-date bound.
            if (paidDateFrom != Common.DefaultDate)
                objCmd.Parameters.Add(new SqlParameter("@PAIDDATEFROM", paidDateFrom));
            if (paidDateTo != Common.DefaultDate)
                objCmd.Parameters.Add(new SqlParameter("@PAIDDATETO", paidDateTo));
            if (taxFrom > 0)
                objCmd.Parameters.Add(new SqlParameter("@TAXAMTFROM", taxFrom));
            if (taxTo > 0)
                objCmd.Parameters.Add(new SqlParameter("@TAXAMTTO", taxTo));
            // dateFrom and dateTo fill the tax-date parameters, which are separate from the
            // paid-date range above.
            if (dateFrom != Common.DefaultDate)
                objCmd.Parameters.Add(new SqlParameter("@TAXDATEFROM", dateFrom));
            if (dateTo != Common.DefaultDate)
                objCmd.Parameters.Add(new SqlParameter("@TAXDATETO", dateTo));
            // The non-deduction reason is sent only for positive codes, so 0 means any reason.
            if (nonDedReason > 0)
                objCmd.Parameters.Add(new SqlParameter("@NONDEDREASON", nonDedReason));

            DbDataReader objReader = DB.GetDataReader(objCmd);

            // GetAllDeductionsCollection maps the open reader into Deduction objects before
            // cleanup.
            List<Deduction> alPage = this.GetAllDeductionsCollection(objReader);

            if (objReader != null)
            {
                objReader.Close();
                objReader.Dispose();
            }

            objCmd.Dispose();

            return alPage;
        }

        /// <summary>
        /// Counts the rows for GetDeductionsToMatch. It repeats the same sentinel rules, and
        /// callers must pass it the same filter values for the page count to fit the pages. Adding
        /// or changing a filter therefore has to be done in both methods, or the count and the
        /// pages will disagree.
        /// </summary>
        public override int GetDeductionsToMatchCount(int branchID, int formID, int quarter, int sectionID, int deductionSlNo, int orgDeductionSNo, string name, string pan, double amtFrom, double amtTo, DateTime paidDateFrom, DateTime paidDateTo, double taxFrom, double taxTo, DateTime dateFrom, DateTime dateTo, int nonDedReason)
        {
            int cnt = 0;
            DbCommand objCmd = new SqlCommand();
            objCmd.CommandText = "USP_TDS_GetDeductionsToMatchCount";
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            objCmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            objCmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            objCmd.Parameters.Add(new SqlParameter("@SECTIONID", sectionID));
            objCmd.Parameters.Add(new SqlParameter("@DEDUCTIONSERIALNO", deductionSlNo));
            if (orgDeductionSNo > 0)
                objCmd.Parameters.Add(new SqlParameter("@ORGSERIALNO", orgDeductionSNo));
            if (name != "")
                objCmd.Parameters.Add(new SqlParameter("@NAME", name));
            if (pan != "")
                objCmd.Parameters.Add(new SqlParameter("@PAN", pan));
            if (amtFrom > 0)
                objCmd.Parameters.Add(new SqlParameter("@AMTFROM", amtFrom));
            if (amtTo > 0)
                objCmd.Parameters.Add(new SqlParameter("@AMTTO", amtTo));
            if (paidDateFrom != Common.DefaultDate)
                objCmd.Parameters.Add(new SqlParameter("@PAIDDATEFROM", paidDateFrom));
            if (paidDateTo != Common.DefaultDate)
                objCmd.Parameters.Add(new SqlParameter("@PAIDDATETO", paidDateTo));
            if (taxFrom > 0)
                objCmd.Parameters.Add(new SqlParameter("@TAXAMTFROM", taxFrom));
            if (taxTo > 0)
                objCmd.Parameters.Add(new SqlParameter("@TAXAMTTO", taxTo));
            if (dateFrom != Common.DefaultDate)
                objCmd.Parameters.Add(new SqlParameter("@TAXDATEFROM", dateFrom));
            if (dateTo != Common.DefaultDate)
                objCmd.Parameters.Add(new SqlParameter("@TAXDATETO", dateTo));
            if (nonDedReason > 0)
                objCmd.Parameters.Add(new SqlParameter("@NONDEDREASON", nonDedReason));

            cnt = Common.ConvertToInt(DB.ExecuteScalar(objCmd));
            objCmd.Dispose();

            return cnt;
        }

        public override int UpdateDeduction(int branchID, int formID, int quarter, int deductionSlNo, int deductionID)
        {
            int ret = 0;

            DbCommand objCmd = new SqlCommand();
            objCmd.CommandText = "USP_TDS_UpdateDeduction";
            objCmd.CommandType = CommandType.StoredProcedure;

            SqlParameter[] prmArr = {
							   new SqlParameter("@BRANCHID",branchID),
							   new SqlParameter("@FORMID",formID),
							   new SqlParameter("@QUARTER",quarter),
							   new SqlParameter("@DEDUCTIONSLNO",deductionSlNo),
							   new SqlParameter("@DEDUCTIONID",deductionID)
							   };

            objCmd.Parameters.AddRange(prmArr);

            ret = Common.ConvertToInt(DB.ExecuteNonQuery(objCmd));

            objCmd.Dispose();

            return ret;
        }

        /// <summary>
        /// Deduction counterpart of GetManuallyMatchedChallanDetailCount. It returns whatever the
        /// unmatched-or-manually-matched deduction procedure counts for the branch, form and
        /// quarter.
        /// </summary>
        public override int GetManuallyMatchedDeductionDetailCount(int branchID, int formID, int quarter)
        {
            int cnt = 0;
            DbCommand objCmd = new SqlCommand();
            objCmd.CommandText = "USP_TDS_GetUnMatchedOrManuallyMatchedDeductionDetailCount";
            objCmd.CommandType = CommandType.StoredProcedure;

            SqlParameter[] prmArr = {
							   new SqlParameter("@BRANCHID",branchID),
							   new SqlParameter("@FORMID",formID),
							   new SqlParameter("@QUARTER",quarter)
							   };

            objCmd.Parameters.AddRange(prmArr);

            cnt = Common.ConvertToInt(DB.ExecuteScalar(objCmd));

            objCmd.Dispose();

            return cnt;
        }

        /// <summary>
        /// Deduction counterpart of IsChallanManualMatchingPending, using the same rule: a positive
        /// scalar means true.
        /// </summary>
        public override bool IsDedManualMatchingPending(int branchID, int formID, int quarter)
        {
            bool ret = false;

            DbCommand objCmd = new SqlCommand();
            objCmd.CommandText = "USP_TDS_IsDedManualMatchingPending";
            objCmd.CommandType = CommandType.StoredProcedure;

            SqlParameter[] prmArr = {
							   new SqlParameter("@BRANCHID",branchID),
							   new SqlParameter("@FORMID",formID),
							   new SqlParameter("@QUARTER",quarter)
							   };

            objCmd.Parameters.AddRange(prmArr);

            ret = Common.ConvertToInt(DB.ExecuteScalar(objCmd)) > 0;
            objCmd.Dispose();

            return ret;
        }

        /// <summary>
        /// Pages PAN update rows, mapped by GetAllPanUpdateListFromReader. formID and quarter are
        /// shorts in this signature, so their inferred parameters go as SmallInt.
        /// </summary>
        public override List<PANUpdate> GetAllPanToUpdate(int pageIndex, int pageSize, int branchID, short formID, short quarter)
        {
            List<PANUpdate> ret = null;
            DbCommand objCmd = new SqlCommand();
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = "USP_TDS_GetAllPanUpdate";
            SqlParameter[] prmArr = {
							   new SqlParameter("@PAGEINDEX", pageIndex),
							   new SqlParameter("@PAGESIZE", pageSize),
							   new SqlParameter("@BRANCHID", branchID),
							   new SqlParameter("@FORMID", formID),
							   new SqlParameter("@QUARTER", quarter)
							   };

            objCmd.Parameters.AddRange(prmArr);

            DbDataReader objReader = DB.GetDataReader(objCmd);

            ret = this.GetAllPanUpdateListFromReader(objReader);

            if (objReader != null)
            {
                objReader.Close();
                objReader.Dispose();
            }

            objCmd.Dispose();

            return ret;

        }

        /// <summary>
        /// Count companion of GetAllPanToUpdate. It takes int form and quarter values, which are
        /// sent as Int.
        /// </summary>
        public override int GetPANUpdateCount(int branchID, int formID, int quarter)
        {
            int cnt = 0;
            DbCommand objCmd = new SqlCommand();
            objCmd.CommandText = "USP_TDS_GetPanUpdateCount";
            objCmd.CommandType = CommandType.StoredProcedure;

            SqlParameter[] prmArr = {
							   new SqlParameter("@BRANCHID",branchID),
							   new SqlParameter("@FORMID",formID),
							   new SqlParameter("@QUARTER",quarter)
							   };

            objCmd.Parameters.AddRange(prmArr);

            cnt = Common.ConvertToInt(DB.ExecuteScalar(objCmd));

            objCmd.Dispose();

            return cnt;

        }

        #region For NonEmployee (Non Salary)

        /// <summary>
        /// Non-employee variant. It calls USP_TDS_GetPANRecordsToMatch with the same parameters as
        /// GetEmployeePANRecordsToMatch and differs only in mapping rows with
        /// GetNonEmployeePANRecordsToMatchCollection. Which rows come back depends on the argument
        /// values, such as formID.
        /// </summary>
        public override List<NonEmployee> GetNonEmployeePANRecordsToMatch(int pageIndex, int pageSize, int branchID, int formID, int quarter, int deducteeSlNo, string name, string pan)
        {
            DbCommand objCmd = new SqlCommand();
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = "USP_TDS_GetPANRecordsToMatch";
            objCmd.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
            objCmd.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            objCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            objCmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            objCmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            objCmd.Parameters.Add(new SqlParameter("@DEDUCTEESLNO", deducteeSlNo));
            // The name and PAN filters are optional; empty strings leave them out of the call.
            if (name != "")
                objCmd.Parameters.Add(new SqlParameter("@NAME", name));
            if (pan != "")
                objCmd.Parameters.Add(new SqlParameter("@PAN", pan));

            DbDataReader objReader = DB.GetDataReader(objCmd);

            List<NonEmployee> alPage = this.GetNonEmployeePANRecordsToMatchCollection(objReader);

            if (objReader != null)
            {
                objReader.Close();
                objReader.Dispose();
            }

            objCmd.Dispose();

            return alPage;
        }
        #endregion
        #region For Employee

        /// <summary>
        /// Employee variant of the PAN match lookup. It uses the same procedure and parameters, and
        /// GetEmployeePANRecordsToMatchCollection maps the rows into Employee objects.
        /// </summary>
        public override List<Employee> GetEmployeePANRecordsToMatch(int pageIndex, int pageSize, int branchID, int formID, int quarter, int deducteeSlNo, string name, string pan)
        {
            DbCommand objCmd = new SqlCommand();
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = "USP_TDS_GetPANRecordsToMatch";
            objCmd.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
            objCmd.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            objCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            objCmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            objCmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            objCmd.Parameters.Add(new SqlParameter("@DEDUCTEESLNO", deducteeSlNo));
            if (name != "")
                objCmd.Parameters.Add(new SqlParameter("@NAME", name));
            if (pan != "")
                objCmd.Parameters.Add(new SqlParameter("@PAN", pan));

            DbDataReader objReader = DB.GetDataReader(objCmd);

            List<Employee> alPage = this.GetEmployeePANRecordsToMatchCollection(objReader);

            if (objReader != null)
            {
                objReader.Close();
                objReader.Dispose();
            }

            objCmd.Dispose();

            return alPage;
        }
        #endregion
        #region For Employee and Non Employee

        /// <summary>
        /// One count serves both PAN match lookups, because they send identical parameters to the
        /// same kind of procedure. Convert.ToInt32 returns 0 for a null scalar and throws on
        /// DBNull.
        /// </summary>
        public override int GetPANRecordsToMatchCount(int branchID, int formID, int quarter, int deducteeSlNo, string name, string pan)
        {
            int cnt = 0;
            DbCommand objCmd = new SqlCommand();
            objCmd.CommandText = "USP_TDS_GetPANRecordsToMatchCount";
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            objCmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            objCmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            objCmd.Parameters.Add(new SqlParameter("@DEDUCTEESLNO", deducteeSlNo));
            if (name != "")
                objCmd.Parameters.Add(new SqlParameter("@NAME", name));
            if (pan != "")
                objCmd.Parameters.Add(new SqlParameter("@PAN", pan));
            cnt = Convert.ToInt32(DB.ExecuteScalar(objCmd));
            objCmd.Dispose();

            return cnt;
        }

        /// <summary>
        /// Sends the deductee serial number and the selected deducteeID to USP_TDS_UpdatePAN. It
        /// returns the execution result converted by Common.ConvertToInt.
        /// </summary>
        public override int UpdatePANRecord(int branchID, int formID, int quarter, int deducteeSlNo, int deducteeID)
        {
            int ret = 0;

            DbCommand objCmd = new SqlCommand();
            objCmd.CommandText = "USP_TDS_UpdatePAN";
            objCmd.CommandType = CommandType.StoredProcedure;

            SqlParameter[] prmArr = {
							   new SqlParameter("@BRANCHID",branchID),
							   new SqlParameter("@FORMID",formID),
							   new SqlParameter("@QUARTER",quarter),
							   new SqlParameter("@DEDUCTEESLNO",deducteeSlNo),
							   new SqlParameter("@DEDUCTEEID",deducteeID)
							   };

            objCmd.Parameters.AddRange(prmArr);

            ret = Common.ConvertToInt(DB.ExecuteNonQuery(objCmd));

            objCmd.Dispose();

            return ret;
        }

        /// <summary>
        /// PAN counterpart of the pending checks above: a positive scalar from
        /// USP_TDS_IsPANManualmatchingPending means true.
        /// </summary>
        public override bool IsPANManualMatchingPending(int branchID, int formID, int quarter)
        {
            bool ret = false;

            DbCommand objCmd = new SqlCommand();
            objCmd.CommandText = "USP_TDS_IsPANManualmatchingPending";
            objCmd.CommandType = CommandType.StoredProcedure;

            SqlParameter[] prmArr = {
							   new SqlParameter("@BRANCHID",branchID),
							   new SqlParameter("@FORMID",formID),
							   new SqlParameter("@QUARTER",quarter)
							   };

            objCmd.Parameters.AddRange(prmArr);

            ret = Common.ConvertToInt(DB.ExecuteScalar(objCmd)) > 0;
            objCmd.Dispose();

            return ret;
        }
        #endregion
        /// <summary>
        /// Runs USP_TDS_FinalUpdate for one branch, form and quarter and returns the scalar it
        /// yields, converted by Common.ConvertToInt. formID and quarter are shorts and go as
        /// SmallInt.
        /// </summary>
        public override int FinalUpdate(int branchID, short formID, short quarter)
        {
            SqlCommand objSqlCmd = new SqlCommand();
            objSqlCmd.CommandType = CommandType.StoredProcedure;
            objSqlCmd.CommandText = "USP_TDS_FinalUpdate";
            objSqlCmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            objSqlCmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            objSqlCmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;

            return Common.ConvertToInt(DB.ExecuteScalar(objSqlCmd));
        }
        /// <summary>
        /// Sends the online-challan flag for one challan serial number to
        /// USP_TDS_ONLINECHALLANDETAILS. It returns the value from DB.ExecuteNonQuery, converted to
        /// int.
        /// </summary>
        public override int UpdateOnlineChallanDetails(int branchID, short formID, short quarter, int challanSerialNo, bool IsOnlineChallan)
        {
            SqlCommand objSqlCmd = new SqlCommand();
            objSqlCmd.CommandType = CommandType.StoredProcedure;
            objSqlCmd.CommandText = "USP_TDS_ONLINECHALLANDETAILS";
            objSqlCmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            objSqlCmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            objSqlCmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
            // challanSerialNo is an int but goes as SmallInt, so a serial number above 32767 fails
            // the conversion at execution.
            objSqlCmd.Parameters.Add("@CHALLANSERIALNO", SqlDbType.SmallInt).Value = challanSerialNo;
            // The parameter name has to match the procedure's declared name exactly as written
            // here.
            objSqlCmd.Parameters.Add("@ISONLLINECHALLAN", SqlDbType.Bit).Value = IsOnlineChallan;

            return Common.ConvertToInt(DB.ExecuteNonQuery(objSqlCmd));
        }
    }
}
