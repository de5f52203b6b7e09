/*
 * Declares the e-return history queries for database-specific subclasses and supplies a reader
 * mapper that turns branch rows into autocomplete items. A subclass runs its query and passes the
 * reader to GetCompanyBranchesDetailFromReader, which builds one encoded string per row through
 * AutoCompleteItem.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class EreturnHistoryDAO
    {
        #region Abstract Methods
        public abstract List<string> GetCompanyBranchesForAutoCompleteEreturnHistory(int userID, string prefixText, int recordCount);
        public abstract DataTable GetEreturnHistory(int branchid, int formid, int quarter);
        public abstract DataTable GetCorrEreturnHistory(int branchid, int formid, int quarter);
        public abstract bool ResetAllIsReqActive(int parentbranchid, int issuperadmin, int isbranchadmin);
        public abstract bool ResetIsReqActive(int ackid);
        public abstract string GetQueueId(int ackid);
        public abstract string GetDeductorTanForQuarter(int branchID, int quarter);
        #endregion

        #region Methods
        /// <summary>
        /// Unlike the challan mappers, this returns an empty list rather than null when the reader
        /// is null. It leaves the reader open for the caller to close.
        /// </summary>
        protected List<string> GetCompanyBranchesDetailFromReader(DbDataReader reader)
        {
            List<string> branches = new List<string>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    // The branch name becomes First and the branch id, read as text, becomes
                    // Second.
                    branches.Add(AutoCompleteItem(reader["BRANCHNAME"].ToString(), Convert.ToString(reader["BRANCHID"])));
                }
            }

            return branches;
        }

        private string AutoCompleteItem(string value, string id)
        {
            // Builds one JSON-like item per branch, e.g. name "Pune" and id 7 give
            // {"First":"Pune","Second":"7"}. Values are escaped as JSON string
            // content.
            return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));
        }
        #endregion
    }
}
