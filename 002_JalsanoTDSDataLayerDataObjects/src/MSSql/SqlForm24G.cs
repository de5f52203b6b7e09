/*
 * Runs the Form24G data operations against SQL Server: each method builds a stored-procedure
 * command with its own parameters, passes it to DB, and returns either mapped rows, a single value
 * or the result of a write. Read results go through the base class helpers, which turn reader rows
 * into Form24G objects or autocomplete strings. No state is kept between calls, because each
 * method creates and disposes its own command. The autocomplete lookup returns null on any
 * exception, and the three save methods return 0, so those values also stand for failure there.
 */
#region Using Directive

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

#endregion

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// The base class does the reader-to-object mapping, so each override here only sets up
    /// parameters, runs the procedure and releases the reader and command.
    /// </summary>
    public class SqlForm24G : Form24GDAO
    {
        #region Public Methods

        /// <summary>
        /// This function is used for fetching all Deductor-Deduction Details
        /// </summary>
        /// <param name="startRow">start row</param>
        /// <param name="pageSize">page size</param>
        /// <param name="month">month</param>
        /// <param name="branchID">branch ID</param>
        /// <returns>List of Deductor</returns>
        public override List<Form24G> fn_GetForm24GDDODedcutorDetails(int startRow, int pageSize, int month, int branchID)
        {
            // Stays null unless mapping runs. GetDeductorsFromDataReader gives null for a null
            // reader and an empty list for a reader with no rows, so callers can tell the two
            // apart.
            List<Form24G> _part = null;
            DbCommand cmd = new SqlCommand
            {
                CommandText = "USP_F24G_GetDDODeductedRemittedDetail",
                CommandType = CommandType.StoredProcedure
            };
            // Paging is left to the procedure; startRow and pageSize are passed through unchanged.
            cmd.Parameters.Add(new SqlParameter("@StartRow", startRow));
            cmd.Parameters.Add(new SqlParameter("@PageSize", pageSize));
            cmd.Parameters.Add(new SqlParameter("@MONTHID", month));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            DbDataReader reader = DB.GetDataReader(cmd);
            // Mapping has to finish before the reader is closed below, because the helper calls
            // Read() until every row has been consumed.
            _part = GetDeductorsFromDataReader(reader);
            // DB.GetDataReader may hand back null, so closing is guarded to avoid a
            // NullReferenceException.
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return _part;
        }

        /// <summary>
        /// This function is used to get all the Form24G Deductor-Deduction Details.
        /// </summary>
        /// <param name="month">month</param>
        /// <param name="branchID">branchID</param>
        /// <returns>Form24G</returns>
        public override Form24G GetForm24GDetail(int month, int branchID)
        {
            // Starts as an empty Form24G rather than null, so a caller gets a blank object when no
            // row matches; GetForm24GDDODeductionDetails returns null in that case instead.
            Form24G form24G = new Form24G();

            DbCommand cmd = new SqlCommand
                                {
                                    CommandText = "USP_F24G_GetDeductedRemittedDetail",
                                    CommandType = CommandType.StoredProcedure
                                };
            // This procedure takes @MONTH, while the other procedures here take @MONTHID. The name
            // must match the procedure's own parameter.
            cmd.Parameters.Add(new SqlParameter("@MONTH", month));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            DbDataReader reader = DB.GetDataReader(cmd);

            // Only the first row is mapped; any further rows are ignored. GetForm24GFromReader
            // needs the DEDUCTORID through TOTALREMITTED columns in that row.
            if ((reader != null) && (reader.Read()))
            {
                form24G = GetForm24GFromReader(reader);
            }
            if (reader != null)
            {
                reader.Close();
                cmd.Dispose();
            }
            return form24G;
        }


        /// <summary>
        /// This function is used for fetching Form24GDDO Deduction count
        /// </summary>
        /// <param name="month">month</param>
        /// <param name="branchID">branch ID</param>
        /// <returns>int</returns>
        public override int fn_GetForm24GDDODeductionCount(int month, int branchID)
        {
            SqlCommand cmd = new SqlCommand()
                                {
                                    CommandType = CommandType.StoredProcedure,
                                    CommandText = "USP_F24G_GetDDODeductedRemittedDetailCount"
                                };
            // A zero month or branch adds no parameter at all, so the procedure runs with that
            // argument left out. The int values are declared as SqlDbType.VarChar, so they are
            // sent as text.
            if (month != 0)
                cmd.Parameters.Add("@MONTHID", SqlDbType.VarChar).Value = month;
            if (branchID != 0)
                cmd.Parameters.Add("@BRANCHID", SqlDbType.VarChar).Value = branchID;
            // Convert.ToInt32 turns a null scalar into 0, but a DBNull.Value result throws
            // InvalidCastException.
            int count = Convert.ToInt32(DB.ExecuteScalar(cmd));
            return count;
        }


        /// <summary>
        /// This function is used to get Form24GDDO Deduction Details.
        /// </summary>
        /// <param name="form24GID">Form24GID</param>
        /// <returns>Form24G</returns>
        public override Form24G GetForm24GDDODeductionDetails(int form24GID)
        {
            // Stays null when the procedure returns no row for this FORM24GID.
            Form24G form24G = null;

            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F24G_GetForm24GDDODeductionDetails"
            };
            cmd.Parameters.Add(new SqlParameter("@FORM24GID", form24GID));

            DbDataReader reader = DB.GetDataReader(cmd);

            // Maps only the first row, using the same column set as GetForm24GDetail.
            if ((reader != null) && (reader.Read()))
            {
                form24G = GetForm24GFromReader(reader);
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();
            return form24G;
        }


        /// <summary>
        /// This function is used to get All AutoComplete Deductor Details.
        /// </summary>
        /// <param name="branchID">branch ID</param>
        /// <param name="prefixText">prefix text</param>
        /// <param name="recordCount">record count</param>
        /// <param name="monthID">month</param>
        /// <returns>List of Deductor</returns>
        public override List<string> GetAutoCompleteDeductors(int branchID, string prefixText, int recordCount, int monthID)
        {
            // Any exception while building, running or reading the command ends in a null result.
            // A null reader also yields null from the helper, while no matching deductors yields
            // an empty list.
            try
            {
                List<string> _part = null;
                DbCommand cmd = new SqlCommand
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_F24G_GetAllDeductorsAutoComplete",
                };
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cmd.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
                cmd.Parameters.Add(new SqlParameter("@RECORDCOUNT", recordCount));
                cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));

                DbDataReader reader = DB.GetDataReader(cmd);
                // Each string has the form {"First":"name","Second":"deductorId;branchId"}. For
                // example, deductor 12 in branch 3 gives a Second value of "12;3".
                _part = GetDeductorsDetailAutoComplete(reader);
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                cmd.Dispose();

                return _part;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// This function saves the deductor ddo deduction details.
        /// </summary>
        /// <param name="form24g">The form24g.</param>
        /// <returns></returns>
        public override int fn_SaveDDODeductorDetails(Form24G form24g)
        {
            try
            {
                int _returnValue = 0;
                DbCommand dbcommand = new SqlCommand();
                dbcommand.CommandType = CommandType.StoredProcedure;

                dbcommand.CommandText = "USP_F24G_SaveForm24GDDODeductor";
                // The array length must equal the number of slots filled below, since AddRange
                // receives the whole array, including any slot left null.
                SqlParameter[] param = new SqlParameter[9];

                // The parameter names have no @ prefix, unlike the read methods; each must still
                // match a parameter of the procedure.
                param[0] = new SqlParameter("FORM24GID", form24g.Form24GId);
                param[1] = new SqlParameter("MONTHID", form24g.MonthId);
                param[2] = new SqlParameter("BRANCHID", form24g.BranchId);
                param[3] = new SqlParameter("FORMID", form24g.FormId);
                param[4] = new SqlParameter("DEDUCTORID", form24g.DeductorId);
                param[5] = new SqlParameter("TOTALDEDUCTED", form24g.TotalDeducted);
                param[6] = new SqlParameter("TOTALREMITTED", form24g.TotalRemitted);
                param[7] = new SqlParameter("CORRTYPE", form24g.CorrType);
                param[8] = new SqlParameter("CURRENTENTRY", form24g.CurrentEntry);
                dbcommand.Parameters.AddRange(param);

                // Returns whatever DB.ExecuteNonQuery reports. A thrown exception is turned into 0
                // in the catch below.
                _returnValue = DB.ExecuteNonQuery(dbcommand);
                dbcommand.Dispose();

                return _returnValue;
            }
            catch (Exception)
            {
                return 0;
            }
        }



        /// <summary>
        /// This function updates the record for ddo details with TD Data
        /// </summary>
        /// <param name="tdData">td data</param>
        /// <param name="branchId">branch ID</param>
        /// <param name="formId"></param>
        /// <param name="monthId"></param>
        /// <param name="deductorId"></param>
        public override int SaveEReturnTDData(string tdData, int branchId, int formId, int monthId, int deductorId)
        {
            try
            {
                int _returnValue = 0;
                DbCommand dbcommand = new SqlCommand();
                dbcommand.CommandType = CommandType.StoredProcedure;

                dbcommand.CommandText = "USP_F24G_UpdateF24GTDDATA";
                SqlParameter[] param = new SqlParameter[5];
                // The TD data is keyed by the branch, form, month and deductor values passed
                // alongside it.
                param[0] = new SqlParameter("TDDATA", tdData);
                param[1] = new SqlParameter("BRANCHID", branchId);
                param[2] = new SqlParameter("FORMID", formId);
                param[3] = new SqlParameter("MONTHID", monthId);
                param[4] = new SqlParameter("DEDUCTORID", deductorId);
                dbcommand.Parameters.AddRange(param);
                _returnValue = DB.ExecuteNonQuery(dbcommand);
                dbcommand.Dispose();
                return _returnValue;
            }
            catch (Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// This function saves data in challan deduction table for ddo
        /// </summary>
        /// <param name="monthId">month</param>
        /// <param name="quarter">quarter</param>
        /// <param name="branchId">branchId</param>
        public override int SaveDeductionChallanDetails(int monthId, int quarter, int branchId)
        {
            try
            {
                int _returnValue = 0;
                DbCommand dbcommand = new SqlCommand();
                dbcommand.CommandType = CommandType.StoredProcedure;

                // This is run as a non-query, so no rows are read back; only DB.ExecuteNonQuery's
                // result is returned. Any exception gives 0.
                dbcommand.CommandText = "USP_F24G_GetDDODeductionChallan";
                SqlParameter[] param = new SqlParameter[3];

                // The month, quarter and branch are passed unchecked; the procedure decides which
                // challan rows they select.
                param[0] = new SqlParameter("MONTHID", monthId);
                param[1] = new SqlParameter("QUARTER", quarter);
                param[2] = new SqlParameter("BRANCHID", branchId);

                dbcommand.Parameters.AddRange(param);

                _returnValue = DB.ExecuteNonQuery(dbcommand);
                dbcommand.Dispose();

                return _returnValue;
            }
            catch (Exception)
            {
                return 0;
            }
        }



        /// <summary>
        /// This function is used to delete the Form24G Deductor-Deduction Details.
        /// </summary>
        /// <param name="FORM24GID">FORM24GID</param>
        /// <returns>int</returns>
        public override int DeleteForm24GDeductionDetail(int FORM24GID)
        {
            int _result = 0;
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F24G_DeleteDDODeductionDetails"
            };
            // Unlike the save methods, there is no try/catch here, so any exception from DB
            // reaches the caller.
            SqlParameter param1 = new SqlParameter("@FORM24GID", FORM24GID);

            cmd.Parameters.Add(param1);
            // The result comes from DB.ExecuteScalar, not ExecuteNonQuery as in the save methods.
            // It is converted with Convert.ToInt32, so a null scalar becomes 0.
            _result = Convert.ToInt32(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return _result;
        }

        #endregion

    }
}
