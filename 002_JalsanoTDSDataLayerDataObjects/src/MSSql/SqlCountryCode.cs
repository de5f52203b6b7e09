/*
 * Reads and maintains bank country code records through stored procedures run by DB.
 * GetCountryCodeDetails returns one page for a page index, page size and code and name filters,
 * and GetCountryCodeDetailsCount returns a count for the same two filters. Save and delete return
 * the procedure's converted scalar, with -1 standing for any exception. The single-record lookup
 * copies columns by hand into a CountryCode.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

using Jalsano.Framework;

using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlCountryCode : CountryCodeDAO
    {
        #region [Methods]
        /// <summary>
        /// The paging values and both filters pass through unchanged; no range or emptiness checks
        /// happen here.
        /// </summary>
        public override DataTable GetCountryCodeDetails(int pageIndex, int pageSize, string bankCountryCode, string bankCountryName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetCountryCodeDetailsPaged";
            cmd.CommandType=CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
            cmd.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            cmd.Parameters.Add(new SqlParameter("@COUNTRYCODE", bankCountryCode));
            cmd.Parameters.Add(new SqlParameter("@COUNTRYNAME", bankCountryName));
            return DB.GetDataSet(cmd).Tables[0];
        }

        public override int GetCountryCodeDetailsCount(string bankCountryCode, string bankCountryName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetCountryCodeDetailsCount";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@COUNTRYCODE", bankCountryCode));
            cmd.Parameters.Add(new SqlParameter("@COUNTRYNAME", bankCountryName));            
            return Common.ConvertToInt(DB.ExecuteScalar(cmd));
        }

        public override int SaveBankCountryCode(CountryCode countryCode)
        {
            // result starts at 1, but the procedure's converted scalar overwrites it whenever the
            // call completes. Any exception, whether from building the command or from the
            // database, turns it into -1 instead of propagating, so -1 is the only failure signal
            // a caller receives.
            int result = 1;
            try {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "USP_TDS_SaveBankCountryCode";
                cmd.CommandType=CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@COUNTRYID", countryCode.CountryID));
                cmd.Parameters.Add(new SqlParameter("@COUNTRYCODE", countryCode.BankCountryCode));
                cmd.Parameters.Add(new SqlParameter("@COUNTRYNAME", countryCode.BankCountryName));
                cmd.Parameters.Add(new SqlParameter("@BANKCOUNTRYID", countryCode.BankCountryID));
                result = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            }
            catch (Exception){
                result = -1;
            }
            return result;
        }

        public override CountryCode GetBankCountryCodeDetail(int bankCountryID)
        {
            CountryCode countryCode = null;
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetBankCountryCodeDetail";
            cmd.CommandType=CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BANKCOUNTRYID", bankCountryID));
            DbDataReader reader = DB.GetDataReader(cmd);

            // Returns null unless a row comes back. Only the first row's four columns are copied,
            // each through Common.ConvertToInt or Common.ConvertToString.
            if (reader!=null && reader.Read())
            {
                countryCode = new CountryCode();
                countryCode.BankCountryID = Common.ConvertToInt(reader["BANKCOUNTRYID"]);
                countryCode.CountryID = Common.ConvertToInt(reader["COUNTRYID"]);
                countryCode.BankCountryName = Common.ConvertToString(reader["BANKCOUNTRYNAME"]);
                countryCode.BankCountryCode = Common.ConvertToString(reader["BANKCOUNTRYCODE"]);
            }
            if (reader!=null)
            {
                reader.Close();
                reader.Dispose();
            }
            return countryCode;
        }

        public override int DeleteBankCountryCodeDetail(int bankCountryID, bool ShouldDelete)
        {
            // ShouldDelete is passed through as @SHOULDDELETE, so one procedure serves both true
            // and false. As in SaveBankCountryCode, any exception yields -1; otherwise the method
            // returns the converted scalar.
            int result = 1;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType=CommandType.StoredProcedure;
                cmd.CommandText = "USP_TDS_DeleteBankCountryCodeDetail";
                cmd.Parameters.Add(new SqlParameter("@BANKCOUNTRYID", bankCountryID));
                cmd.Parameters.Add(new SqlParameter("@SHOULDDELETE", ShouldDelete));
                result = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            }
            catch (Exception)
            {
                result = -1;
            }
            return result;
        }
        #endregion 
    }
}
