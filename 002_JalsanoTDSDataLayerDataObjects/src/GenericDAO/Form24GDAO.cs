#region Using Directive

using System;
using System.Collections.Generic;
using System.Web;
using System.Data.Common;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.MSSql;

#endregion

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Contract for Form24G data access; the concrete class decides which stored procedure backs
    /// each call, and the shared reader-mapping helpers below fix which column names those
    /// procedures must return.
    /// </summary>
    public abstract class Form24GDAO
    {
        #region Public Methods


        /// <summary>
        /// This function is used for fetching all Deductor-Deduction Details
        /// </summary>
        /// <param name="startRow"></param>
        /// <param name="pageSize"></param>
        /// <param name="month"></param>
        /// <param name="branchID"></param>
        /// <returns>List of Deductor</returns>
        public abstract List<Form24G> fn_GetForm24GDDODedcutorDetails(int startRow, int pageSize, int month, int branchID);

        /// <summary>
        /// This function is used for fetching Form24GDDO Deduction count
        /// </summary>
        /// <param name="month"></param>
        /// <param name="branchID"></param>
        /// <returns>int</returns>
        public abstract int fn_GetForm24GDDODeductionCount(int month, int branchID);

        /// <summary>
        /// This function saves the deductor ddo deduction details.
        /// </summary>
        /// <param name="form24g">The form24g.</param>
        /// <returns></returns>
        public abstract int fn_SaveDDODeductorDetails(Form24G form24g);


        /// <summary>
        /// This function updates the record for ddo details with TD Data
        /// </summary>
        /// <param name="tdData"></param>
        public abstract int SaveEReturnTDData(string tdData, int branchId, int formId, int monthId, int deductorId);


        /// <summary>
        /// This function saves data in challan deduction table for ddo
        /// </summary>
        /// <param name="monthId">month</param>
        /// <param name="quarter">quarter</param>
        /// <param name="branchId">branchId</param>
        public abstract int SaveDeductionChallanDetails(int monthId, int quarter, int branchId);

        /// <summary>
        /// This function is used to get all the Form24G Deductor-Deduction Details.
        /// </summary>
        /// <param name="month">month</param>
        /// <param name="branchID">branchID</param>
        /// <returns>Form24G</returns>
        public abstract Form24G GetForm24GDetail(int month, int branchID);

        /// <summary>
        /// This function is used to get All Deductors for the AutoComplete Extender
        /// </summary>
        /// <param name="branchID">branchID</param>
        /// <param name="prefixText">prefixText</param>
        /// <param name="recordCount">recordCount</param>
        /// <param name="MonthID">monthID</param>
        /// <returns>List</returns>
        public abstract List<string> GetAutoCompleteDeductors(int branchID, string prefixText, int recordCount, int MonthID);


        /// <summary>
        /// This function is used to get Form24GDDO Deduction Details.
        /// </summary>
        /// <param name="form24GID">Form24GID</param>
        /// <returns>Form24G</returns>
        public abstract Form24G GetForm24GDDODeductionDetails(int form24GID);


        /// <summary>
        /// This function is used to delete the Form24G Deductor-Deduction Details.
        /// </summary>
        /// <param name="form24GID">FORM24GID</param>
        /// <returns></returns>
        public abstract int DeleteForm24GDeductionDetail(int form24GID);

        #endregion


        #region Internal Methods

        /// <summary>
        /// This function is used to Create Form24G Object from Data Reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        protected virtual Form24G GetForm24GFromReader(DbDataReader reader)
        {
            return new Form24G
            {
                DeductorId = Convert.ToInt32(reader["DEDUCTORID"]),
                DeductorName = reader["DEDUCTORNAME"].ToString(),
                Form24GId = Convert.ToInt32(reader["FORM24GID"]),
                MonthId = Convert.ToInt32(reader["MONTHID"]),
                FormId = Convert.ToInt32(reader["FORMID"]),
                BranchId = Convert.ToInt32(reader["BRANCHID"]),
                TotalDeducted = Convert.ToDouble(reader["TOTALDEDUCTED"]),
                TotalRemitted = Convert.ToDouble(reader["TOTALREMITTED"])
            };
        }


        /// <summary>
        /// This function is used to get Deductors Details from DataBase.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        protected List<Form24G> GetDeductorsFromDataReader(DbDataReader reader)
        {
            // Stays null only when the reader is null, so callers must tell a null result (no
            // reader) from an empty list (reader with no rows).
            List<Form24G> _part = null;
            if (reader != null)
            {
                _part = new List<Form24G>();
                // This repeats the outer null test and never changes the outcome.
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        // Each row goes through GetDeductorFromReader, so the result set must
                        // carry the wider column list read there, not just the eight used by
                        // GetForm24GFromReader.
                        _part.Add(GetDeductorFromReader(reader));
                    }
                }
            }
            return _part;
        }



        /// <summary>
        /// This function is used to get data from Data Reader.
        /// </summary>
        /// <param name="reader">reader</param>
        /// <returns>Form24G</returns>
        protected Form24G GetDeductorFromReader(DbDataReader reader)
        {
            Form24G parts = null;
            parts = new Form24G();

            // Numeric columns pass through ToString before conversion, so DBNull becomes an empty
            // string and the result depends on how Common.ConvertToInt and ConvertToShort treat
            // that.
            parts.Form24GId = Common.ConvertToInt(reader["FORM24GID"].ToString());
            parts.TAN = reader["TAN"].ToString();
            parts.DeductorName = reader["DEDUCTORNAME"].ToString();
            parts.FormId = Common.ConvertToShort(reader["FORMID"].ToString());
            parts.TotalDeducted = Convert.ToDouble(reader["TOTALDEDUCTED"].ToString());
            parts.TotalRemitted = Convert.ToDouble(reader["TOTALREMITTED"].ToString());
            // Convert.ToBoolean on a string accepts only "True" or "False", ignoring case; SQL
            // Server bit columns give those, but a null gives "" and throws.
            parts.CurrentEntry = Convert.ToBoolean(reader["CURRENTENTRY"].ToString());
            parts.TDData = reader["TDDATA"].ToString();

            parts.Address1 = reader["ADDRESS1"].ToString();
            parts.Address2 = reader["ADDRESS2"].ToString();
            parts.Address3 = reader["ADDRESS3"].ToString();
            parts.Address4 = reader["ADDRESS4"].ToString();
            parts.Address5 = reader["ADDRESS5"].ToString();
            parts.StateID = Common.ConvertToInt(reader["STATEID"].ToString());

            // Convert.ToString on DBNull gives an empty string, so a missing pin code, email or
            // DDO value arrives as "" rather than null.
            parts.PinCode = Convert.ToString((reader["PINCODE"]));
            parts.EmailAddress = Convert.ToString(reader["EMAILADDRESS"]);
            parts.GovtAddDDORegnNo = Convert.ToString(reader["GOVTADDDDOREGNNO"]);
            parts.GovtAddDDOCode = Convert.ToString(reader["GOVTADDDDOCODE"]);

            return parts;
        }


        /// <summary>
        /// This function is used to get All AutoComplete Deductor Details.
        /// </summary>
        /// <param name="reader">reader</param>
        /// <returns>List of Deductor</returns>
        protected List<string> GetDeductorsDetailAutoComplete(DbDataReader reader)
        {
            List<string> _part = null;
            if (reader != null)
            {
                // Returns an empty list when no names match the prefix, and null only when no
                // reader was given.
                _part = new List<string>();
                while (reader.Read())
                {
                    // The id is built as "DEDUCTORID;BRANCHID", for example "42;7", so whoever
                    // reads the autocomplete pick must split on the semicolon to get both values.
                    _part.Add(
                       AutoCompleteItem(reader["DEDUCTORNAME"].ToString(),
                        Convert.ToString(reader["DEDUCTORID"]) + ";" + Convert.ToString(reader["BRANCHID"])));
                }
            }
            return _part;
        }



        /// <summary>
        /// This function is used to get Deductor's Name and ID as a single String
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="id">id</param>
        /// <returns>string</returns>
        private string AutoCompleteItem(string value, string id)
        {
            // Builds {"First":"name","Second":"id"} with both values escaped as JSON string
            // content.
            return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", HttpUtility.JavaScriptStringEncode(value), HttpUtility.JavaScriptStringEncode(id));
        }

        #endregion
    }
}
