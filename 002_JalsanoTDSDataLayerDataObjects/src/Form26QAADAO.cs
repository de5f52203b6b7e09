/*
 * Declares the data-access contract for Form 26QAA term-deposit records as abstract methods, and
 * supplies virtual helpers that turn a DbDataReader into Form26QAA objects, a comma-joined id
 * string, header or detail text, or autocomplete JSON strings. Each helper walks its reader
 * forward with Read until no rows are left. None of them closes or disposes the reader, so whoever
 * opened it stays responsible for it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Form26QAA;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.MSSql;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    public abstract class Form26QAADAO
    {
        #region abstract methods

        public abstract Form26QAA GetFrom26QAADetails(int tranId);
        public abstract int CheckDuplicateFrom26QAADetails(string accountNo);
        public abstract string GetForm26QAABranchIds(string branchCodes);

        public abstract List<Form26QAA> GetForm26QAADetailPaged(double startRow, double pageSize,
          string branchId, string accountNo, string opDateFrom, string opDateTo, double depositAmtFrom,
          double depositAmtTo, string closureDateFrom, string closureDateTo);

        public abstract double GetForm26QAADetailPagedCount(string branchId, string accountNo, string opDateFrom,
         string opDateTo, double depositAmtFrom, double depositAmtTo, string closureDateFrom, string closureDateTo);

        public abstract int SaveForm26QAA(Form26QAA form26QAA);
        public abstract int DeleteForm26QAA(int tranId);

        public abstract List<string> GetCompanyBranchesForm26QAA(int branchID, string prefixText, int recordCount);
        public abstract List<Form26QAA> Get26QAASummary(string qtrEndDate, int branchId);
        public abstract string Get26QAAHeader(string qtrEnd, int branchId, string finYear, string assessmentYear);
        public abstract List<Form26QAA> Get26QAATDDetails(string qtrStart, string qtrEnd, int branchId, int quarter);
        #region Validation
        public abstract DataTable GetNotValid26QAABranch(int quarter);
        #endregion
        #endregion

        #region public virtual methods
        /// <summary>
        /// Every id gets a comma after it, so rows with BRANCHID 3 and 7 give "3,7," with a
        /// trailing comma. A reader with no rows gives an empty string.
        /// </summary>
        public virtual string GetForm26QAABranchIdsReader(DbDataReader reader)
        {


            string strValue = string.Empty;
            while (reader.Read())
            {
                strValue = strValue + reader["BRANCHID"].ToString() + ",";
            }
            return strValue;
        }
        /// <summary>
        /// The loop keeps writing into the same object, so when several rows come back only the
        /// last row's values survive. With no rows it returns a Form26QAA with default property
        /// values, not null.
        /// </summary>
        public virtual Form26QAA GetForm26QAADetailFromReader(DbDataReader reader)
        {
            Form26QAA form26QAA = new Form26QAA();
            
            while (reader.Read())
            {
                // Each column goes through ToString before Convert parses it. A DBNull column
                // becomes an empty string, and parsing that as a number throws FormatException.
                form26QAA.TRANID = Convert.ToInt32(reader["TRANID"].ToString());
                form26QAA.SERIALNO = Convert.ToInt32(reader["SERIALNO"].ToString());
                // BRANCHID is parsed as a 16-bit value and then widened. An id outside
                // -32768..32767 throws OverflowException even though the property is an int.
                form26QAA.BRANCHID = (int)Convert.ToInt16(reader["BRANCHID"].ToString());
                form26QAA.BRANCHCODE = reader["BRANCHCODE"].ToString();
                form26QAA.TDACCNO = reader["TDACCNO"].ToString();
                // The date text is parsed again with the current culture, so the round trip
                // depends on the thread's culture settings.
                form26QAA.OPENINGDATE = Convert.ToDateTime(reader["OPENINGDATE"].ToString());
                form26QAA.DEPOSITEDAMOUNT = Convert.ToDouble(reader["DEPOSITEDAMOUNT"].ToString());
                form26QAA.CLOSUREDATE = Convert.ToDateTime(reader["CLOSUREDATE"].ToString());
            }
            return form26QAA;
        }

        /// <summary>
        /// Uses the same column mapping as the single-record reader, but adds one object per row.
        /// An empty reader gives an empty list.
        /// </summary>
        public virtual List<Form26QAA> GetForm26QAADetailFromReader_Paged(DbDataReader reader)
        {
            List<Form26QAA> form26QAA = new List<Form26QAA>();
            while (reader.Read())
            {
                form26QAA.Add(new Form26QAA()
                {
                    TRANID = Convert.ToInt32(reader["TRANID"].ToString()),
                    SERIALNO = Convert.ToInt32(reader["SERIALNO"].ToString()),
                    BRANCHID = (int)Convert.ToInt16(reader["BRANCHID"].ToString()),
                    BRANCHCODE = reader["BRANCHCODE"].ToString(),
                    TDACCNO = reader["TDACCNO"].ToString(),
                    OPENINGDATE = Convert.ToDateTime(reader["OPENINGDATE"].ToString()),
                    DEPOSITEDAMOUNT = Convert.ToDouble(reader["DEPOSITEDAMOUNT"].ToString()),
                    CLOSUREDATE = Convert.ToDateTime(reader["CLOSUREDATE"].ToString())
                });
            }
            return form26QAA;
        }
        /// <summary>
        /// Maps only the summary columns, which are names, PAN, five address lines and two counts.
        /// The counts are parsed as double, and the record fields stay at their defaults.
        /// </summary>
        public virtual List<Form26QAA> Get26QAASummaryFromReader(DbDataReader reader)
        {
            List<Form26QAA> form26QAA = new List<Form26QAA>();
            while (reader.Read())
            {
                form26QAA.Add(new Form26QAA()
                {
                    PERSONNAME = reader["PERSONNAME"].ToString(),
                    PAN = reader["PAN"].ToString(),
                    ADDRESS1 = reader["ADDRESS1"].ToString(),
                    ADDRESS2 = reader["ADDRESS2"].ToString(),
                    ADDRESS3 = reader["ADDRESS3"].ToString(),
                    ADDRESS4 = reader["ADDRESS4"].ToString(),
                    ADDRESS5 = reader["ADDRESS5"].ToString(),
                    BRANCH_COUNT = Convert.ToDouble(reader["BRANCH_COUNT"].ToString()),
                    TD_COUNT = Convert.ToDouble(reader["TD_COUNT"].ToString())
                });
            }
            return form26QAA;
        }
        /// <summary>
        /// Each row contributes only its TDDATA text, stored in TDDetails. All other properties
        /// keep their defaults.
        /// </summary>
        public virtual List<Form26QAA> Get26QAATDDEtailsFromReader(DbDataReader reader)
        {
            List<Form26QAA> form26QAA = new List<Form26QAA>();
            while (reader.Read())
            {
                form26QAA.Add(new Form26QAA()
                {
                    TDDetails = reader["TDDATA"].ToString()
                });
            }
            return form26QAA;
        }
        /// <summary>
        /// If the reader yields several rows, the FHDATA of the last row wins. No rows gives an
        /// empty string.
        /// </summary>
        public virtual string Get26QAAHeaderFromReader(DbDataReader reader)
        {
            string form26QAA = string.Empty;
            while (reader.Read())
            {
                form26QAA = reader["FHDATA"].ToString();
            }
            return form26QAA;
        }


        /// <summary>
        /// A null reader yields an empty list rather than an exception. Each row becomes one JSON
        /// string built by AutoCompleteItem from its branch name and id.
        /// </summary>
        protected List<string> GetCompanyChildBranchesDetailFromReader(DbDataReader reader)
        {
            List<string> branchList = new List<string>();
            if (reader != null)
            {

                while (reader.Read())
                {
                    branchList.Add(AutoCompleteItem(reader["BRANCHNAME"].ToString(),
                           Convert.ToString(reader["BRANCHID"])));
                }
            }
            return branchList;
        }

        /// <summary>
        /// The name and id are escaped as JSON string content. For example, "Main" and "4" give
        /// {"First":"Main","Second":"4"}.
        /// </summary>
        private string AutoCompleteItem(string value, string id)
        {
            // The doubled braces in the format string produce the literal { and } around the JSON
            // object.
            return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id)); 
        }


        #endregion

    }
}
