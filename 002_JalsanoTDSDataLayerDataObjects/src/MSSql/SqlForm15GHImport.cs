/*
 * Sends import-related lookups and updates to SQL Server stored procedures for deductee, section,
 * unique ID and branch data. Most methods follow one pattern: build a stored-procedure command,
 * attach named parameters, hand it to DB, and then return the first table, a scalar converted to
 * string or int, or nothing. UpdateExistingDeductees breaks that pattern. It opens its own
 * connection and transaction, copies fields from a source table into matching rows of a
 * destination table, and writes the changed rows back through a data adapter. Three methods pass a
 * creation timestamp as formatted text together with a form type. The methods share no state
 * beyond DB.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using System.Globalization;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Every member overrides an abstract one using SqlCommand and SqlParameter, so each parameter
    /// name must match the stored procedure's signature exactly.
    /// </summary>
    class SqlForm15GHImport : Form15GHImportDAO
    {
        /// <summary>
        /// Gets the Detail ID based on DeducteeID
        /// </summary>
        /// <param name="DeducteeID">Deductee ID</param>
        /// <param name="Quarter">Quarter</param>
        /// <returns></returns>
        public override System.Data.DataTable GetDetailIDBasedonDeducteeID(string DeducteeID, Int32 Quarter, Int32 FormType)
        {
            using (DbCommand cmd = new SqlCommand("USP_F15GH_GetDetailIDBasedOnDeducteeID"))
            {
                // The deductee ID goes as a string, while quarter and form type go as integers;
                // each SqlParameter infers its database type from the value it is given.
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", DeducteeID));
                cmd.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
                cmd.Parameters.Add(new SqlParameter("@FORMTYPE", FormType));
                cmd.CommandType = CommandType.StoredProcedure;
                // Only the first result table is returned; if the data set holds no table,
                // Tables[0] throws instead of yielding an empty table.
                return DB.GetDataSet(cmd).Tables[0];
            }
        }

        /// <summary>
        /// Gets the Section ID based on Section Name
        /// </summary>
        /// <param name="SectionName">Section Name</param>
        /// <returns></returns>
        public override System.Data.DataTable GetSectionIDBasedonSectionName(string SectionName)
        {
            using (DbCommand cmd = new SqlCommand("USP_F15GH_GetSectionIDBasedOnSectionName"))
            {
                cmd.Parameters.Add(new SqlParameter("@SECTIONNAME", SectionName));
                cmd.CommandType = CommandType.StoredProcedure;
                return DB.GetDataSet(cmd).Tables[0];
            }
        }

        /// <summary>
        /// Check Unique ID Number
        /// </summary>
        /// <param name="UniqueIDNumber"></param>
        /// <returns></returns>
        public override string CheckUniqueIDNumber(string UniqueIDNumber, Int32 FormType)
        {
            using (DbCommand cmd = new SqlCommand("USP_F15GH_CheckUniqueIDNumber"))
            {
                cmd.Parameters.Add(new SqlParameter("@UNIQUEIDNUMBER", UniqueIDNumber));
                cmd.Parameters.Add(new SqlParameter("@FORMTYPE", FormType));
                cmd.CommandType = CommandType.StoredProcedure;
                // Convert.ToString turns a null or DBNull result into an empty string, so callers
                // always get a string back rather than null.
                return Convert.ToString(DB.ExecuteScalar(cmd));
            }
        }

        /// <summary>
        /// Check Basic Detail For Import
        /// </summary>
        /// <param name="BranchID">BranchID</param>
        /// <param name="Quarter">Quarter</param>
        /// <returns>Count</returns>
        public override int CheckBasicDetailForImport(int BranchID, int Quarter, int FormType)
        {
            using (DbCommand cmd = new SqlCommand("USP_F15GH_CheckBasicDetailForImport"))
            {
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
                cmd.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
                cmd.Parameters.Add(new SqlParameter("@FORMTYPE", FormType));
                cmd.CommandType = CommandType.StoredProcedure;
                // Convert.ToInt32 maps a null object to 0, so a null scalar reads as a zero count;
                // a DBNull value would throw instead.
                return Convert.ToInt32(DB.ExecuteScalar(cmd));
            }
        }

        /// <summary>
        /// update amount to incomeamount [#20121002-0021]
        /// </summary>
        /// <param name="CreatedDate"></param>
        public override void UpdateAmtToIncomeAmt(DateTime CreatedDate, Int32 FormType)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_F15GH_UPDATEAMTTOINCOMEAMT";
            // The date is passed as text in "dd MMM yyyy HH:mm:ss" form, so 2 Oct 2012 14:05:09
            // becomes "02 Oct 2012 14:05:09"; month names use the invariant culture, and
            // milliseconds are dropped (the procedures take the rows from that second on).
            cmd.Parameters.Add(new SqlParameter("@CREATEDDATE", CreatedDate.ToString("dd MMM yyyy HH:mm:ss", CultureInfo.InvariantCulture)));
            cmd.Parameters.Add(new SqlParameter("@FORMTYPE", FormType));
            DB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Gets the deductor tan number for selected quarter
        /// </summary>
        /// <param name="Branchid">Branchid</param>
        /// <param name="Quarter">Quarter</param>
        /// <returns></returns>
        public override DataTable GetDeductorTan(int Branchid, int Quarter)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            // Branch and quarter are the same pair CheckBasicDetailForImport takes, but no form
            // type is sent here.
            cmd.CommandText = "USP_TDS_GETDEDUCTORTANFORQUARTER";
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", Branchid));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            return DB.GetDataSet(cmd).Tables[0];
        }

        /// <summary>
        /// Gets existing deductees
        /// </summary>
        /// <param name="branchCodes">List of branchcodes as comma seperated values</param>
        /// <param name="refrenceNos">List of reference nos as comma seperated values</param>
        /// <returns>Datatable of deductee ids, refernce nos and branch ids</returns>
        public override System.Data.DataTable GetExistingDeductees(string branchCodes, string refrenceNos)
        {
            using (DbCommand cmd = new SqlCommand("USP_F15GH_GETALLDEDUCTEEIDS"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                // Each comma-separated list goes as a single string value; the code neither
                // splits, trims nor checks the entries.
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                cmd.Parameters.Add(new SqlParameter("@REFERENCENOS", refrenceNos));
                return DB.GetDataSet(cmd).Tables[0];
            }
        }

        /// <summary>
        /// Update existing deductees
        /// </summary>
        /// <param name="srcTable">Source table</param>
        /// <param name="destTable">Destination Table</param>
        /// <returns>True - if update successfull else false</returns>
        public override bool UpdateExistingDeductees(System.Data.DataTable srcTable, System.Data.DataTable destTable)
        {
            // retVal starts true and is set false only in the catch, so any exception during
            // matching, the adapter update or the commit yields false.
            bool retVal = true;
            SqlTransaction trans;
            SqlConnection conn = DB.Connection as SqlConnection;

            // The connection is opened explicitly so BeginTransaction can run; the adapter's
            // command is bound to this connection and transaction, so all row updates commit or
            // roll back together.
            conn.Open();
            trans = conn.BeginTransaction();
            try
            {
                // Only UpdateCommand is configured; Update runs it once for each row whose state
                // is Modified and skips rows left Unchanged.
                SqlDataAdapter da = new SqlDataAdapter();
                //update deductee
                da.UpdateCommand = new SqlCommand("USP_F15GH_UPDATEEXISTINGDEDUCTEES", conn);
                da.UpdateCommand.Transaction = trans;
                da.UpdateCommand.CommandType = CommandType.StoredProcedure;

                // Each SourceColumn names the destTable column the adapter reads for that row, so
                // these names must match destTable's columns, not srcTable's.
                SqlParameter parameter = da.UpdateCommand.Parameters.Add("@BRANCHID", SqlDbType.Int);
                parameter.SourceColumn = "BRANCHID";

                SqlParameter parameter1 = da.UpdateCommand.Parameters.Add("@REFNO", SqlDbType.VarChar);
                parameter1.SourceColumn = "REFERENCENO";

                SqlParameter parameter2 = da.UpdateCommand.Parameters.Add("@NAME", SqlDbType.VarChar);
                parameter2.SourceColumn = "NAME";

                SqlParameter parameter3 = da.UpdateCommand.Parameters.Add("@PAN", SqlDbType.VarChar);
                parameter3.SourceColumn = "PAN";

                SqlParameter parameter4 = da.UpdateCommand.Parameters.Add("@PANREFERENCE", SqlDbType.VarChar);
                parameter4.SourceColumn = "PANREFERENCE";

                SqlParameter parameter5 = da.UpdateCommand.Parameters.Add("@ADDRESS1", SqlDbType.VarChar);
                parameter5.SourceColumn = "ADDRESS1";

                SqlParameter parameter6 = da.UpdateCommand.Parameters.Add("@ADDRESS2", SqlDbType.VarChar);
                parameter6.SourceColumn = "ADDRESS2";

                SqlParameter parameter7 = da.UpdateCommand.Parameters.Add("@ADDRESS3", SqlDbType.VarChar);
                parameter7.SourceColumn = "ADDRESS3";

                SqlParameter parameter8 = da.UpdateCommand.Parameters.Add("@ADDRESS4", SqlDbType.VarChar);
                parameter8.SourceColumn = "ADDRESS4";

                SqlParameter parameter9 = da.UpdateCommand.Parameters.Add("@ADDRESS5", SqlDbType.VarChar);
                parameter9.SourceColumn = "ADDRESS5";

                SqlParameter parameter10 = da.UpdateCommand.Parameters.Add("@PINCODE", SqlDbType.VarChar);
                parameter10.SourceColumn = "PINCODE";

                SqlParameter parameter11 = da.UpdateCommand.Parameters.Add("@STATEID", SqlDbType.Int);
                parameter11.SourceColumn = "STATEID";

                SqlParameter parameter12 = da.UpdateCommand.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar);
                parameter12.SourceColumn = "EMAILADDRESS";

                SqlParameter parameter13 = da.UpdateCommand.Parameters.Add("@MOBILENO", SqlDbType.VarChar);
                parameter13.SourceColumn = "MOBILENO";

                // @CODE is typed TinyInt although the row value is stored as an int, so a deductee
                // code must fit in the range 0 to 255.
                SqlParameter parameter14 = da.UpdateCommand.Parameters.Add("@CODE", SqlDbType.TinyInt);
                parameter14.SourceColumn = "DEDUCTEECODE";

                // The two key parameters read each row's Original version, so the procedure gets
                // branch and reference number as they were loaded; every other parameter uses the
                // default Current version, which holds the newly copied values.
                parameter.SourceVersion = DataRowVersion.Original;
                parameter1.SourceVersion = DataRowVersion.Original;

                // For each source row, destination rows are scanned until the first match, so cost
                // grows with the product of both row counts and only that first match is updated.
                // Example: a source row with ReferenceNo "A1" and BRANCHID 3 updates the first
                // destination row holding "A1" and 3, while a later duplicate stays Unchanged and
                // is skipped by Update.
                foreach (DataRow dr in srcTable.Rows)
                {
                    foreach (DataRow drNew in destTable.Rows)
                    {
                        // Reference numbers are compared as exact, case-sensitive strings, while
                        // branch IDs are converted to int on both sides; a null BRANCHID on either
                        // side makes Convert.ToInt32 throw, which ends in the catch with false.
                        if (drNew["ReferenceNo"].ToString() == dr["ReferenceNo"].ToString() && Convert.ToInt32(drNew["BRANCHID"]) == Convert.ToInt32(dr["BRANCHID"]))
                        {
                            drNew["NAME"] = dr["Name"].ToString();
                            drNew["PAN"] = dr["PAN"].ToString();
                            // Two fields change name between the tables: source PanRef fills
                            // PANREFERENCE here, and source CITY fills ADDRESS5 below.
                            drNew["PANREFERENCE"] = dr["PanRef"].ToString();
                            drNew["ADDRESS1"] = dr["ADDRESS1"].ToString();
                            drNew["ADDRESS2"] = dr["ADDRESS2"].ToString();
                            drNew["ADDRESS3"] = dr["ADDRESS3"].ToString();
                            drNew["ADDRESS4"] = dr["ADDRESS4"].ToString();
                            drNew["ADDRESS5"] = dr["CITY"].ToString();
                            drNew["PINCODE"] = dr["PINCODE"].ToString();
                            // STATEID and DEDUCTEECODE must convert to int; a blank or null value
                            // throws, and the whole batch is rolled back.
                            drNew["STATEID"] = Convert.ToInt32(dr["STATEID"]);
                            drNew["EMAILADDRESS"] = dr["EMAILADDRESS"].ToString();
                            drNew["MOBILENO"] = dr["MOBILENO"].ToString();
                            drNew["DEDUCTEECODE"] = Convert.ToInt32(dr["DEDUCTEECODE"]);
                            break;
                        }
                    }
                }
                // With the adapter's default ContinueUpdateOnError of false, a failure on any row
                // raises an exception before Commit, so no row of the batch is kept.
                da.Update(destTable);
                destTable = null;
                srcTable = null;
                trans.Commit();
            }
            catch (Exception)
            {
                retVal = false;
                // Rollback undoes every row already sent in this call; the exception itself is
                // discarded, so callers see only false.
                trans.Rollback();
            }
            finally
            {
                // The connection is closed and disposed whether the commit succeeded or not, once
                // it is found open.
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            return retVal;
        }

        //#20120831-0018
        /// <summary>
        /// GetAllPan
        /// </summary>
        /// <returns>Pan and Name</returns>
        /// 
        public override Dictionary<string, string> GetAllPan()
        {
            using (DbCommand cmd = new SqlCommand("USP_F15GH_GETALLPAN"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                // The reader goes straight to GetPan, and the dictionary is built before the using
                // block disposes the command.
                DbDataReader reader = DB.GetDataReader(cmd);
                Dictionary<string, string> dic = GetPan(reader);
                return dic;
            }
        }

        /// <summary>
        /// Executes its procedure with the creation date as text plus the form type; nothing is
        /// read back.
        /// </summary>
        public override void GenerateUinInImport(DateTime CreatedDate, Int32 FormType)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_F15GH_GENERATEUININIMPORT";
            cmd.CommandType = CommandType.StoredProcedure;
            // Same text format as UpdateAmtToIncomeAmt, so passing one CreatedDate to both gives
            // each the identical string, accurate to the second.
            cmd.Parameters.Add(new SqlParameter("@CREATEDDATE", CreatedDate.ToString("dd MMM yyyy HH:mm:ss", CultureInfo.InvariantCulture)));
            cmd.Parameters.Add(new SqlParameter("@FORMTYPE", FormType));
            DB.ExecuteNonQuery(cmd);
        }

        public override void UpdateTotalNoOfForm(DateTime CreatedDate, Int32 FormType)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_F15GH_UPDATETOTALNOOFFORM";
            cmd.CommandType = CommandType.StoredProcedure;
            // Uses the same date text format again, so one CreatedDate yields the same string in
            // all three timestamp-based calls.
            cmd.Parameters.Add(new SqlParameter("@CREATEDDATE", CreatedDate.ToString("dd MMM yyyy HH:mm:ss", CultureInfo.InvariantCulture)));
            cmd.Parameters.Add(new SqlParameter("@FORMTYPE", FormType));
            DB.ExecuteNonQuery(cmd);
        }
    }
}
