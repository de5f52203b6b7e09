/*
 * Defines the abstract data-access contract for dashboard summaries, e-return status and
 * branch-name lookups, along with shared helpers that turn a DbDataReader into strings or summary
 * objects. A concrete subclass such as SqlCommon builds each stored-procedure call, gets a reader
 * from its database layer, passes it to one of these helpers and then closes the reader itself.
 * The helpers only read from the reader and never close or dispose it, so cleanup stays with the
 * caller. Each helper accepts a null reader and returns an empty or null result for it.
 */
using Jalsano.Framework;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using System.Collections.Generic;

using System.Data;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Common DAO
    /// </summary>
    public abstract class CommonDAO
    {
        public abstract DataTable GetDeductionChallanSummary(int branchID, bool IsSuperAdmin);
        public abstract DataTable GetDeductionChallanSummary(int branchID, int formID, bool IsSuperAdmin);
        /// <summary>
        /// This is the month-wise variant of the summary. The F24G method below has the same
        /// signature but is served by its own procedure.
        /// </summary>
        public abstract DataTable GetDedChallanMonthSummary(int branchID, bool IsSuperAdmin);
        public abstract DataTable GetDedChallanMonthSummaryF24G(int branchID, bool IsSuperAdmin);
        public abstract DataTable GetEReturnFiledSummary(bool with15GH);
        /// <summary>
        /// formID and quarterID are bit masks, not single IDs. SqlCommon maps the bits of value 1,
        /// 2, 4 and 8 to IDs 1 to 4 and builds a filter from them, and GetNilReturnSummary reads
        /// them the same way.
        /// </summary>
        public abstract DataTable GetEReturnDetailedSummary(int userID, int formID, int quarterID);
        public abstract DataTable GetNilReturnSummary(int userID, int formID, int quarterID);
        public abstract FileSummaryInfo GetFileSummaryInfo(bool with15GH);
        public abstract EReturnCountInfo GetEReturnCountInfo();
        /// <summary>
        /// Returns true only when the stored count for that branch, form and quarter is above zero.
        /// </summary>
        public abstract bool IsEReturnGenerated(int branchID, int formID, int quarter);
        public abstract DataTable GetEReturnAnnexureDetails(int userID, bool show15GH);
        public abstract DataTable GetEReturnAnnexureGeneratedAndFiledSummaryDetails(int userID, bool is15GH);
        public abstract DataTable GetEReturnAnnexureFiledSummaryDetails(int userID, bool is15GH);
        public abstract DataTable GetEReturnAnnexureNilReturnFiledSummaryDetails(int userID);
        public abstract DataTable GetEReturnAnnexureNotGeneratedSummaryDetails(int userID, bool is15GH);
        public abstract DataTable GetEReturnAnnexureSubReportDetails(int userID, bool show15GH);
        /// <summary>
        /// startIndex and pageSize page the rows, and rowNos is optional.
        /// GetInValidEReturnBranchesCount takes the other filters without paging and returns the
        /// total.
        /// </summary>
        public abstract DataTable GetInValidEReturnBranches(int startIndex, int pageSize, int formID, int quarter, string rowNos, string branch, int branchID);
        public abstract int GetInValidEReturnBranchesCount(int formID, int quarter, string branch, int branchID);

        /// <summary>
        /// Each string these lookups return is built by the helpers below in the form
        /// BRANCHNAME-BRANCHCODE.
        /// </summary>
        public abstract List<string> GetParentBranchNameWithIDs(string branchName);
        public abstract string GetParentBranchName(int branchID);
        public abstract string GetBranchNameWithCode(int branchCode);

        /// <summary>
        /// Reads the reader to its end but keeps only the last row, so a one-row result gives that
        /// row's name and code. For example, BRANCHNAME North and BRANCHCODE 12 give "North-12". A
        /// null reader or an empty result gives an empty string.
        /// </summary>
        public string GetParentName(DbDataReader reader)
        {
            string parentBranchName = "";
            if (reader != null)
            {
                while (reader.Read())
                {
                    // Each row overwrites the value before it. A DBNull column becomes an empty
                    // part, because DBNull's ToString() returns an empty string.
                    parentBranchName = reader["BRANCHNAME"].ToString() + "-" + reader["BRANCHCODE"].ToString();
                }
            }
            return parentBranchName;
        }

        /// <summary>
        /// Uses the same format as GetParentName, but adds one list entry per row in reader order.
        /// A null or empty reader gives an empty list, not null.
        /// </summary>
        public List<string> GetParentBranchNameWithID(DbDataReader reader)
        {
            List<string> parentBranchname = new List<string>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    parentBranchname.Add(reader["BRANCHNAME"].ToString() + "-" + reader["BRANCHCODE"].ToString());
                }
            }
            return parentBranchname;
        }

        abstract public DataTable GetForm15GHSummary(int branchID);

        #region Protected Methods

        /// <summary>
        /// Maps only the first row onto a FileSummaryInfo and ignores any later rows. Returns null
        /// for a null reader or an empty result, so callers must check the result.
        /// </summary>
        protected FileSummaryInfo GetFileSummaryInfo(DbDataReader dataReader)
        {
            FileSummaryInfo fileSummaryInfo = null;
            // The && short-circuit keeps Read() from being called on a null reader. Read() must
            // also move to the first row before the column indexers below can be used.
            if ((dataReader != null) && (dataReader.Read()))
            {
                fileSummaryInfo = new FileSummaryInfo();
                fileSummaryInfo.BranchCount = Common.ConvertToInt(dataReader["BranchCount"]);
                fileSummaryInfo.ActiveUserCount = Common.ConvertToInt(dataReader["ActiveUserCount"]);
                fileSummaryInfo.NonActiveUserCount = Common.ConvertToInt(dataReader["NonActiveUserCount"]);
                fileSummaryInfo.EReturnFiledCount = Common.ConvertToInt(dataReader["EReturnFiledCount"]);
            }
            return fileSummaryInfo;
        }

        /// <summary>
        /// Follows the same first-row pattern and fills 24 counters: four quarters for each of the
        /// forms 24, 26, 27, 27E, 15G and 15H. The columns are named
        /// F&lt;form&gt;Q&lt;quarter&gt;COUNT, so for example F27EQ3COUNT goes into
        /// Form27EQ3EReturnCount.
        /// </summary>
        protected EReturnCountInfo GetEReturnCountInfo(DbDataReader reader)
        {
            EReturnCountInfo eReturnCountInfo = null;
            if ((reader != null) && reader.Read())
            {
                eReturnCountInfo = new EReturnCountInfo();
                eReturnCountInfo.Form24Q1EReturnCount = Common.ConvertToInt(reader["F24Q1COUNT"]);
                eReturnCountInfo.Form24Q2EReturnCount = Common.ConvertToInt(reader["F24Q2COUNT"]);
                eReturnCountInfo.Form24Q3EReturnCount = Common.ConvertToInt(reader["F24Q3COUNT"]);
                eReturnCountInfo.Form24Q4EReturnCount = Common.ConvertToInt(reader["F24Q4COUNT"]);
                eReturnCountInfo.Form26Q1EReturnCount = Common.ConvertToInt(reader["F26Q1COUNT"]);
                eReturnCountInfo.Form26Q2EReturnCount = Common.ConvertToInt(reader["F26Q2COUNT"]);
                eReturnCountInfo.Form26Q3EReturnCount = Common.ConvertToInt(reader["F26Q3COUNT"]);
                eReturnCountInfo.Form26Q4EReturnCount = Common.ConvertToInt(reader["F26Q4COUNT"]);
                eReturnCountInfo.Form27Q1EReturnCount = Common.ConvertToInt(reader["F27Q1COUNT"]);
                eReturnCountInfo.Form27Q2EReturnCount = Common.ConvertToInt(reader["F27Q2COUNT"]);
                eReturnCountInfo.Form27Q3EReturnCount = Common.ConvertToInt(reader["F27Q3COUNT"]);
                eReturnCountInfo.Form27Q4EReturnCount = Common.ConvertToInt(reader["F27Q4COUNT"]);
                eReturnCountInfo.Form27EQ1EReturnCount = Common.ConvertToInt(reader["F27EQ1COUNT"]);
                eReturnCountInfo.Form27EQ2EReturnCount = Common.ConvertToInt(reader["F27EQ2COUNT"]);
                eReturnCountInfo.Form27EQ3EReturnCount = Common.ConvertToInt(reader["F27EQ3COUNT"]);
                eReturnCountInfo.Form27EQ4EReturnCount = Common.ConvertToInt(reader["F27EQ4COUNT"]);
                eReturnCountInfo.Form15GQ1EReturnCount = Common.ConvertToInt(reader["F15GQ1COUNT"]);
                eReturnCountInfo.Form15GQ2EReturnCount = Common.ConvertToInt(reader["F15GQ2COUNT"]);
                eReturnCountInfo.Form15GQ3EReturnCount = Common.ConvertToInt(reader["F15GQ3COUNT"]);
                eReturnCountInfo.Form15GQ4EReturnCount = Common.ConvertToInt(reader["F15GQ4COUNT"]);
                eReturnCountInfo.Form15HQ1EReturnCount = Common.ConvertToInt(reader["F15HQ1COUNT"]);
                eReturnCountInfo.Form15HQ2EReturnCount = Common.ConvertToInt(reader["F15HQ2COUNT"]);
                eReturnCountInfo.Form15HQ3EReturnCount = Common.ConvertToInt(reader["F15HQ3COUNT"]);
                eReturnCountInfo.Form15HQ4EReturnCount = Common.ConvertToInt(reader["F15HQ4COUNT"]);
            }
            return eReturnCountInfo;
        }
        #endregion
    }
}
