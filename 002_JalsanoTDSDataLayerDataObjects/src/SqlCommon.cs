/*
 * Implements CommonDAO against SQL Server by mapping each call onto one stored procedure. Each
 * method follows the same path: it builds a command with parameters and runs it through DB as a
 * DataSet, a reader or a scalar. It then returns the first table, a parsed object or a converted
 * value. Methods that use a reader pass it to the CommonDAO helpers first and close it only
 * afterwards, because the helpers read through it. The e-return and nil-return summaries also turn
 * bit-mask form and quarter arguments into one SQL filter string, which the procedure receives as
 * @FILTER.
 */
using System;
using Jalsano.Framework;
using System.Data;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using System.Data.Common;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System.Collections.Generic;


namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// SqlCommon
    /// Methods to support Sql 2000 and 2005 database servers.
    /// </summary>
    public class SqlCommon : CommonDAO
    {
        /// <summary>
        /// Get Deduction Challan Summary
        /// </summary>
        /// <param name="branchID"></param>
        public override DataTable GetDeductionChallanSummary(int branchID, bool IsSuperAdmin)
        {
            // No connection is set on the command here. It is passed to DB, which is where it
            // runs.
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetDeductionChallanSummary";
            // Parameter names must match the ones the procedure declares. This overload leaves out
            // @FORMID, unlike the three-argument overload below.
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@ISSUPERADMIN", SqlDbType.Bit).Value = IsSuperAdmin;

            DataSet ds = new DataSet();

            ds = DB.GetDataSet(command);

            // The filled DataSet holds its own data, so the command can be disposed before the
            // table is returned.
            command.Dispose();

            // Only the first result set is returned, and any further tables in the DataSet are
            // dropped.
            return ds.Tables[0];
        }

        /// <summary>
        /// Get Deduction Challan Summary
        /// </summary>
        /// <param name="branchID"></param>
        public override DataTable GetDeductionChallanSummary(int branchID, int formID, bool IsSuperAdmin)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetDeductionChallanSummary";
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            // Calls the same procedure as the two-argument overload, with @FORMID added to narrow
            // the result to one form.
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            command.Parameters.Add("@ISSUPERADMIN", SqlDbType.Bit).Value = IsSuperAdmin;
            DataSet ds = new DataSet();

            ds = DB.GetDataSet(command);

            command.Dispose();

            return ds.Tables[0];
        }

        /// <summary>
        /// Get Deduction Challan Month Wise Summary for the Branch.
        /// </summary>
        /// <param name="branchID"></param>
        public override DataTable GetDedChallanMonthSummary(int branchID, bool IsSuperAdmin)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetDedChallanMonthSummary";
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@ISSUPERADMIN", SqlDbType.Bit).Value = IsSuperAdmin;
            // SqlCommand's default timeout is 30 seconds. This call waits up to 120 seconds before
            // timing out.
            command.CommandTimeout = 120;

            DataSet ds = new DataSet();

            ds = DB.GetDataSet(command);

            command.Dispose();

            return ds.Tables[0];
        }

        /// <summary>
        /// Get Deduction Challan Month Wise Summary for the Branch.
        /// </summary>
        /// <param name="branchID"></param>
        public override DataTable GetDedChallanMonthSummaryF24G(int branchID, bool IsSuperAdmin)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            // Uses a separate F24G procedure, with the same parameters and timeout as
            // GetDedChallanMonthSummary.
            command.CommandText = "USP_F24G_GETDEDCHALLANMONTHSUMMARY";
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@ISSUPERADMIN", SqlDbType.Bit).Value = IsSuperAdmin;
            command.CommandTimeout = 120;

            DataSet ds = new DataSet();

            ds = DB.GetDataSet(command);

            command.Dispose();

            return ds.Tables[0];
        }

        public override DataTable GetEReturnFiledSummary(bool with15GH)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnFiledSummary";
            command.Parameters.Add("@WITH15GH", SqlDbType.Bit).Value = with15GH;

            DataSet ds = new DataSet();

            ds = DB.GetDataSet(command);

            command.Dispose();

            return ds.Tables[0];
        }

        /// <summary>
        /// Runs the file summary procedure and parses its first row into a FileSummaryInfo. The
        /// result is null when no row comes back.
        /// </summary>
        public override FileSummaryInfo GetFileSummaryInfo(bool with15GH)
        {
            FileSummaryInfo fileSummaryInfo = null;
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetFileSummaryInfo";
            command.Parameters.Add("@WITH15GH", SqlDbType.Bit).Value = with15GH;
            DbDataReader reader = DB.GetDataReader(command);
            // Overload resolution picks the protected CommonDAO helper here, because the argument
            // is a DbDataReader and not a bool.
            fileSummaryInfo = GetFileSummaryInfo(reader);
            // The reader is closed only after parsing, because the helper reads from it. A null
            // reader skips the cleanup.
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return fileSummaryInfo;
        }

        public override DataTable GetEReturnDetailedSummary(int userID, int formID, int quarterID)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnDetailedSummary";

            string formStr = string.Empty;
            string quarterStr = string.Empty;

            // i is the ID written for the current bit, and temp is the bit value tested, giving
            // the pairs (1,1), (2,2), (3,4) and (4,8).
            int i = 1;
            int temp = 1;

            // Only the four lowest bits are examined. Any set bit of value 16 or above is ignored.
            while (temp <= 8)
            {
                if ((formID & temp) != 0)
                {
                    // IDs are comma-joined in ascending order, because the bits are tested from
                    // low to high.
                    if (formStr.Length != 0)
                        formStr = formStr + "," + i.ToString();
                    else formStr = i.ToString();
                }
                temp = temp * 2;
                i = i + 1;
            }

            // Wraps the ID list in an IN clause on A.FormID. A mask with none of the four low bits
            // set leaves formStr empty.
            if (formStr.Length > 0)
                formStr = string.Format("A.FormID in ({0})", formStr);

            // The counters are reset so that the quarter mask is also decoded starting from bit
            // value 1 and ID 1.
            i = 1;
            temp = 1;

            while (temp <= 8)
            {
                if ((quarterID & temp) != 0)
                {
                    if (quarterStr.Length != 0)
                        quarterStr = quarterStr + "," + i.ToString();
                    else quarterStr = i.ToString();
                }
                temp = temp * 2;
                i = i + 1;
            }

            if (quarterStr.Length > 0)
                quarterStr = string.Format("A.Quarter in ({0})", quarterStr);

            SqlParameter[] para = new SqlParameter[2];

            para[0] = new SqlParameter("@USERID", userID);
            // The form and quarter clauses are joined with AND and passed to the procedure as one
            // string value.
            para[1] = new SqlParameter("@FILTER", (formStr + " AND " + quarterStr));

            command.Parameters.AddRange(para);
            DataSet ds = new DataSet();

            ds = DB.GetDataSet(command);

            command.Dispose();

            return ds.Tables[0];
        }

        /// <summary>
        /// Decodes the masks the same way as GetEReturnDetailedSummary but calls the nil-return
        /// procedure. For example, formID 2 and quarterID 1 give "A.FormID in (2) AND A.Quarter in
        /// (1)".
        /// </summary>
        public override DataTable GetNilReturnSummary(int userID, int formID, int quarterID)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetNilReturnDetails";

            string formStr = string.Empty;
            string quarterStr = string.Empty;

            int i = 1;
            int temp = 1;

            // Tests bit values 1, 2, 4 and 8 of formID and emits IDs 1 to 4 for the bits that are
            // set.
            while (temp <= 8)
            {
                if ((formID & temp) != 0)
                {
                    if (formStr.Length != 0)
                        formStr = formStr + "," + i.ToString();
                    else formStr = i.ToString();
                }
                temp = temp * 2;
                i = i + 1;
            }

            if (formStr.Length > 0)
                formStr = string.Format("A.FormID in ({0})", formStr);

            i = 1;
            temp = 1;

            // Decodes quarterID with the same four-bit walk that was used for formID.
            while (temp <= 8)
            {
                if ((quarterID & temp) != 0)
                {
                    if (quarterStr.Length != 0)
                        quarterStr = quarterStr + "," + i.ToString();
                    else quarterStr = i.ToString();
                }
                temp = temp * 2;
                i = i + 1;
            }

            if (quarterStr.Length > 0)
                quarterStr = string.Format("A.Quarter in ({0})", quarterStr);

            SqlParameter[] para = new SqlParameter[2];
            para[0] = new SqlParameter("@USERID", userID);
            // The combined filter text is sent as a single parameter value alongside the user ID.
            para[1] = new SqlParameter("@FILTER", (formStr + " AND " + quarterStr));
            command.Parameters.AddRange(para);
            DataSet ds = new DataSet();

            ds = DB.GetDataSet(command);

            command.Dispose();

            return ds.Tables[0];
        }

        /// <summary>
        /// Runs the count procedure, which takes no parameters, and parses its first row through
        /// the protected helper. Returns null when no row comes back.
        /// </summary>
        public override EReturnCountInfo GetEReturnCountInfo()
        {
            EReturnCountInfo eReturnCountInfo = null;

            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnCount";
            DbDataReader reader = DB.GetDataReader(command);
            // The reader overload of GetEReturnCountInfo is chosen here, because the argument is a
            // DbDataReader.
            eReturnCountInfo = GetEReturnCountInfo(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }

            command.Dispose();

            return eReturnCountInfo;
        }

        /// <summary>
        /// Asks the procedure for a count and reports whether it is positive. Any scalar that
        /// Common.ConvertToInt turns into 0 or less gives false.
        /// </summary>
        public override bool IsEReturnGenerated(int branchID, int formID, int quarter)
        {
            DbCommand command = new SqlCommand();
            command.CommandText = "USP_TDS_IsEReturnGenerated";
            command.CommandType = CommandType.StoredProcedure;
            SqlParameter[] parameters = new SqlParameter[3];
            parameters[0] = new SqlParameter("@BRANCHID", branchID);
            parameters[1] = new SqlParameter("@FORMID", formID);
            parameters[2] = new SqlParameter("@QUARTER", quarter);
            command.Parameters.AddRange(parameters);
            int count = Common.ConvertToInt(DB.ExecuteScalar(command));
            return count > 0;
        }

        /// <summary>
        /// Get E-Return Annexure Details
        /// </summary>
        public override DataTable GetEReturnAnnexureDetails(int userID, bool show15GH)
        {
            // The command is declared as DbCommand but built as SqlCommand, so SqlParameter
            // objects can be added through the base Parameters collection.
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnAnnexureDetails";
            // The SqlParameter(name, value) constructor infers the SQL type from the value, so an
            // int becomes Int and a bool becomes Bit.
            command.Parameters.Add(new SqlParameter("@USERID", userID));
            command.Parameters.Add(new SqlParameter("@SHOW15GH", show15GH));
            DataSet ds = new DataSet();

            ds = DB.GetDataSet(command);

            command.Dispose();

            return ds.Tables[0];
        }

        /// <summary>
        /// Get E-Return Annexure Generated Summary Details
        /// </summary>
        public override DataTable GetEReturnAnnexureGeneratedAndFiledSummaryDetails(int userID, bool is15GH)
        {
            // Sends the user ID and the 15G/15H flag to the procedure and returns its first table.
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnAnnexureFiledSummaryDetails";
            command.Parameters.Add(new SqlParameter("@USERID", userID));
            command.Parameters.Add(new SqlParameter("@IS15GH", is15GH));
            DataSet ds = new DataSet();

            ds = DB.GetDataSet(command);

            command.Dispose();

            return ds.Tables[0];
        }

        /// <summary>
        /// Get E-Return Annexure Filed Summary Details
        /// </summary>
        public override DataTable GetEReturnAnnexureFiledSummaryDetails(int userID, bool is15GH)
        {
            // Uses the same two parameters as the method above but calls a different procedure,
            // returning its first table.
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnAnnexureNotFiledSummaryDetails";
            command.Parameters.Add(new SqlParameter("@USERID", userID));
            command.Parameters.Add(new SqlParameter("@IS15GH", is15GH));
            DataSet ds = new DataSet();

            ds = DB.GetDataSet(command);

            command.Dispose();

            return ds.Tables[0];
        }

        /// <summary>
        /// Get E-Return Annexure Nil Return Filed Summary Details
        /// </summary>
        public override DataTable GetEReturnAnnexureNilReturnFiledSummaryDetails(int userID)
        {
            // Sends only the user ID. This procedure takes no 15G/15H flag.
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnAnnexureNilReturntFiledSummaryDetails";
            command.Parameters.Add(new SqlParameter("@USERID", userID));
            DataSet ds = new DataSet();

            ds = DB.GetDataSet(command);

            command.Dispose();

            return ds.Tables[0];
        }

        /// <summary>
        /// Get E-Return Annexure Not Generated Summary Details
        /// </summary>
        public override DataTable GetEReturnAnnexureNotGeneratedSummaryDetails(int userID, bool is15GH)
        {
            // Sends the user ID and the 15G/15H flag and returns the first table of the
            // not-generated summary procedure.
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEReturnAnnexureNotGeneratedSummaryDetails";
            command.Parameters.Add(new SqlParameter("@USERID", userID));
            command.Parameters.Add(new SqlParameter("@IS15GH", is15GH));
            DataSet ds = new DataSet();

            ds = DB.GetDataSet(command);

            command.Dispose();

            return ds.Tables[0];
        }

        /// <summary>
        /// Get E-Return Annexure Sub Report Details
        /// </summary>
        public override DataTable GetEReturnAnnexureSubReportDetails(int userID, bool show15GH)
        {
            // Sends the user ID and the @SHOW15GH flag, using the same parameter names as
            // GetEReturnAnnexureDetails.
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GeteReturnAnnexureSubReportDetails";
            command.Parameters.Add(new SqlParameter("@USERID", userID));
            command.Parameters.Add(new SqlParameter("@SHOW15GH", show15GH));
            DataSet ds = new DataSet();

            ds = DB.GetDataSet(command);

            command.Dispose();

            return ds.Tables[0];
        }

        /// <summary>
        /// Gets InValid E-Return Details
        /// </summary>
        public override DataTable GetInValidEReturnBranches(int startIndex, int pageSize, int formID, int quarter, string rowNos, string branch, int branchID)
        {
            // The using block disposes the command even when the table is returned from inside it.
            // The DataSet is already filled by that point.
            using (DbCommand command = new SqlCommand("USP_TDS_GetInValidEReturnBranches"))
            {
                command.CommandType = CommandType.StoredProcedure;
                // startIndex is sent as @STARTROW, and pageSize as @PAGESIZE.
                command.Parameters.Add(new SqlParameter("@STARTROW", startIndex));
                command.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
                command.Parameters.Add(new SqlParameter("@FORMID", formID));
                command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                command.Parameters.Add(new SqlParameter("@BRANCH", branch));
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                // @ROWNO is sent only when rowNos has text. When rowNos is null or empty, the
                // parameter is left off the call entirely.
                if (!String.IsNullOrEmpty(rowNos))
                    command.Parameters.Add(new SqlParameter("@ROWNO", rowNos));
                return DB.GetDataSet(command).Tables[0];
            }
        }

        /// <summary>
        /// Gets InValid E-Return Details Count
        /// </summary>
        public override int GetInValidEReturnBranchesCount(int formID, int quarter, string branch, int branchID)
        {
            // Uses the same filters as GetInValidEReturnBranches, without paging and without
            // @ROWNO.
            using (DbCommand command = new SqlCommand("USP_TDS_GetInValidEReturnBranchesCount"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@FORMID", formID));
                command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                command.Parameters.Add(new SqlParameter("@BRANCH", branch));
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                // Convert.ToInt32 returns 0 for a null scalar but throws if the scalar is DBNull.
                return Convert.ToInt32(DB.ExecuteScalar(command));
            }
        }

        /// <summary>
        /// Looks up branches by name and returns each row as "BRANCHNAME-BRANCHCODE" through
        /// GetParentBranchNameWithID. Returns an empty list when no row comes back.
        /// </summary>
        public override List<string> GetParentBranchNameWithIDs(string branchName)
        {
            List<string> parentBranchName = new List<string>(); 
            DbCommand command = new SqlCommand();
            command.CommandText = "USP_TDS_GETPARENTBRANCH";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add( new SqlParameter("@BRANCHNAME", branchName));
            DbDataReader reader = DB.GetDataReader( command);
            parentBranchName = GetParentBranchNameWithID( reader);
            // Cleanup runs only after the list is built, because the helper reads the whole result
            // set.
            if (reader != null)
            {
                reader.Dispose();
                reader.Close();
            }
            command.Dispose();
            return parentBranchName;
        }

        /// <summary>
        /// Returns the last row's "BRANCHNAME-BRANCHCODE" string from the parent lookup, or an
        /// empty string when no row comes back.
        /// </summary>
        public override string GetParentBranchName(int branchID)
        {
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GETPARENT";
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            DbDataReader reader = DB.GetDataReader(command);
            // The reader is closed once the name has been read from it.
            string parentBranchName = GetParentName(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return parentBranchName;
        }

        public override string GetBranchNameWithCode(int branchID)
        {
            DbCommand command = new SqlCommand();
            command.CommandText = "USP_TDS_GETBRANCHNAME";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            DbDataReader reader = DB.GetDataReader(command);
            string branchName = GetParentName(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return branchName;
        }

        /// <summary>
        /// Get Form15GH Summary Details.
        /// </summary>
        public override DataTable GetForm15GHSummary(int branchID)
        {
            // Returns the first table of the 15G/15H summary procedure for the given branch.
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_F15GH_GETFORM15GHSUMMARY";
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            DataSet ds = new DataSet();

            ds = DB.GetDataSet(command);

            command.Dispose();

            return ds.Tables[0];
        }
    }
}
