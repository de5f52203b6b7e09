/*
 * Reads and writes correction and FVU data for one branch, form and quarter through SQL Server
 * stored procedures. The two write methods open the connection from DB.Connection themselves and
 * run their procedures inside a ReadUncommitted transaction. They close and dispose that
 * connection in finally, so it is not usable after they return. The delete method rethrows
 * failures, while the save method turns any failure into a false result. The read methods build a
 * command from the three keys plus filter values and hand it to the DB helpers. They take back the
 * first table of a DataSet, a scalar, or a data reader that the reader-mapping methods turn into
 * Deduction or Challan lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    using System.Data.SqlClient;

    using Jalsano.Framework;

    using global::Jalsano.TDS.BusinessObjects.EReturn;

    public partial class SqlCorrection : CorrectionDAO
    {
        #region Methods
        /// <summary>
        /// Runs the file-delete procedure for one branch, form and quarter inside its own
        /// transaction, with the delete flag off. On failure the transaction is rolled back and
        /// the exception is passed on to the caller.
        /// </summary>
        public override void DeleteCorrectionRecords(int branchID, int formID, int quarter)
        {
            // The method owns this connection from Open until the finally block disposes it, so
            // callers must not count on DB.Connection staying open after this call.
            SqlConnection con = DB.Connection as SqlConnection;
            con.Open();
            // A command on a connection with a pending local transaction must name that
            // transaction, or ExecuteNonQuery throws; that is why cmd.Transaction is set below.
            SqlTransaction transaction = con.BeginTransaction(IsolationLevel.ReadUncommitted);

            try
            {
              
                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Connection = con;
                    cmd.Transaction = transaction;
                    cmd.Parameters.Clear();

                    cmd.CommandText = "USP_TDS_DeleteFVUFile";
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                    cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
                    cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
                    // The same procedure is called by SaveFVUDeductor with this flag set to true.
                    // Here it always goes in as false.
                    cmd.Parameters.Add("@ISDELETE", SqlDbType.Bit).Value = false;

                    cmd.ExecuteNonQuery();

                    // Commit is reached only if the procedure returns without error; any exception
                    // skips it and goes to the rollback below.
                    transaction.Commit();
                
            }
            catch
            {
                // The rollback undoes the procedure's work, and the bare throw passes the original
                // exception on with its stack trace. If Rollback itself throws, that exception is
                // the one the caller sees.
                transaction.Rollback();
                throw;
            }
            finally
            {
                // This runs on success and on failure. Close is skipped when the connection is
                // already closed, but Dispose always runs.
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }

                con.Dispose();
            }
        }

        /// <summary>
        /// Saves the deductor batch header in one transaction, optionally clearing the earlier FVU
        /// data first. It returns true only after a successful commit. Failures are not rethrown,
        /// so the caller learns only that the save did not happen.
        /// </summary>
        public override bool SaveFVUDeductor(eReturnBatchHeader batchHeader, bool isDelete)
        {
            SqlConnection con = DB.Connection as SqlConnection;
            con.Open();
            SqlTransaction transaction = con.BeginTransaction(IsolationLevel.ReadUncommitted);

            bool save = false;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = con;
                cmd.Transaction = transaction;
                // The 300-second timeout is set on the one command object, so it covers both the
                // delete and the save procedures below; DeleteCorrectionRecords keeps the
                // SqlCommand default of 30 seconds.
                cmd.CommandTimeout = 300;

                // The delete runs first and in the same transaction as the header save. If the
                // save then fails, the rollback also undoes the delete, so either both take effect
                // or neither does.
                if (isDelete)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "USP_TDS_DeleteFVUFile";
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = batchHeader.BranchID;
                    // The casts to short match the SmallInt parameter types declared for form and
                    // quarter.
                    cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = (short)batchHeader.FormNumber;
                    cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = (short)batchHeader.Period;
                    cmd.Parameters.Add("@ISDELETE", SqlDbType.Bit).Value = true;
                    cmd.ExecuteNonQuery();
                }

                    // Clear is needed because the delete branch leaves four parameters on the
                    // reused command. Without it, the save procedure would also get @ISDELETE, and
                    // the later Add calls would repeat names already present.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "USP_TDS_SaveFVUBatchHeader";
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = batchHeader.BranchID;
                    // QUARTER and FORMID are added in a different order than in the delete call.
                    // That is harmless, because stored procedure parameters bind by name.
                    cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = (short)batchHeader.Period;
                    cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = (short)batchHeader.FormNumber;
                    cmd.Parameters.Add("@DEDUCTORID", SqlDbType.Int).Value = batchHeader.DeductorID;
                    // VarChar parameters are added without a size, so SqlClient sizes each one
                    // from its value. A null string is not replaced with DBNull.Value here, and
                    // SqlClient sends a parameter whose Value is null as if it were omitted.
                    cmd.Parameters.Add("@DEDUCTORNAME", SqlDbType.VarChar).Value = batchHeader.DeductorName;
                    cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = batchHeader.Address1;
                    cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = batchHeader.Address2;
                    cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = batchHeader.Address3;
                    cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = batchHeader.Address4;
                    cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = batchHeader.Address5;
                    cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = batchHeader.StateID;
                    cmd.Parameters.Add("@ISADDRCHANGED", SqlDbType.Bit).Value = batchHeader.AddressChange;
                    cmd.Parameters.Add("@FINANCIALYEAR", SqlDbType.SmallInt).Value = batchHeader.FinancialYear;
                    cmd.Parameters.Add("@TAN", SqlDbType.VarChar).Value = batchHeader.TAN;
                    cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = batchHeader.PAN;
                    cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = batchHeader.PinCode;
                    cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = batchHeader.EmailAddress;
                    cmd.Parameters.Add("@STDCODE", SqlDbType.VarChar).Value = batchHeader.STDCode;
                    cmd.Parameters.Add("@PHONENO", SqlDbType.VarChar).Value = batchHeader.PhoneNumber;
                    cmd.Parameters.Add("@STATUSID", SqlDbType.SmallInt).Value = batchHeader.StatusID;
                    cmd.Parameters.Add("@DEDUCTORTYPEID", SqlDbType.Int).Value = batchHeader.DeductorTypeID;
                    cmd.Parameters.Add("@GOVTADDSTATEID", SqlDbType.Int).Value = batchHeader.GovtAddStateID;
                    cmd.Parameters.Add("@GOVTADDPAOCODE", SqlDbType.VarChar).Value = batchHeader.GovtAddPAOCode;
                    cmd.Parameters.Add("@GOVTADDPAOREGNNO", SqlDbType.VarChar).Value = batchHeader.GovtAddPAORegnNo;
                    cmd.Parameters.Add("@GOVTADDDDOCODE", SqlDbType.VarChar).Value = batchHeader.GovtAddDDOCode;
                    cmd.Parameters.Add("@GOVTADDDDOREGNNO", SqlDbType.VarChar).Value = batchHeader.GovtAddDDORegnNo;
                    cmd.Parameters.Add("@GOVTADDMINISTRY", SqlDbType.Int).Value = batchHeader.GovtAddMinistry;
                    cmd.Parameters.Add("@GOVTADDOTHERNAME", SqlDbType.VarChar).Value = batchHeader.GovtAddOtherName;
                    // ResponsiblePersons must not be null. Otherwise reading its members throws,
                    // and the catch below rolls everything back and returns false.
                    cmd.Parameters.Add("@PERSONNAME", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PersonName;
                    cmd.Parameters.Add("@RESPADDRESS1", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address1;
                    cmd.Parameters.Add("@RESPADDRESS2", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address2;
                    cmd.Parameters.Add("@RESPADDRESS3", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address3;
                    cmd.Parameters.Add("@RESPADDRESS4", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address4;
                    cmd.Parameters.Add("@RESPADDRESS5", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address5;
                    cmd.Parameters.Add("@RESPSTATEID", SqlDbType.Int).Value = batchHeader.ResponsiblePersons.StateID;
                    cmd.Parameters.Add("@RESPPINCODE", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PinCode;
                    cmd.Parameters.Add("@RESPISADDRCHANGED", SqlDbType.Bit).Value = batchHeader.ResponsiblePersons.AddressChange;
                    cmd.Parameters.Add("@RESPDESIGNATION", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Designation;
                    cmd.Parameters.Add("@RESPEMAILADDRESS", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.EmailAddress;
                    cmd.Parameters.Add("@RESPSTDCODE", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.STDCode;
                    cmd.Parameters.Add("@RESPPHONENO", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PhoneNumber;
                    cmd.Parameters.Add("@RESMOBILENO", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.MobileNumber;
                    // The correction status is fixed at 1 for every save, whatever the batch
                    // header holds.
                    cmd.Parameters.Add("@CORRECTIONSTATUS", SqlDbType.SmallInt).Value = 1;
                    // Some values are not mapped by matching names. EXPECTEDCID comes from Filler1
                    // and EXPECTEDSID from SalaryCount, both passed through Common.ConvertToInt.
                    // Further down, TANREGISTRATION comes from Filler2.
                    cmd.Parameters.Add("@EXPECTEDCID", SqlDbType.Int).Value = Common.ConvertToInt(batchHeader.Filler1);
                    cmd.Parameters.Add("@EXPECTEDSID", SqlDbType.Int).Value = Common.ConvertToInt(batchHeader.SalaryCount);
                    cmd.Parameters.Add("@GOVTADDAIN", SqlDbType.VarChar).Value = batchHeader.GovtAddAIN;
                    cmd.Parameters.Add("@ALTERNATESTD", SqlDbType.VarChar).Value = batchHeader.AlternateSTDCode;
                    cmd.Parameters.Add("@ALTERNATEPHONE", SqlDbType.VarChar).Value = batchHeader.AlternatePhoneNumber;
                    cmd.Parameters.Add("@ALTERNATEEMAIL", SqlDbType.VarChar).Value = batchHeader.AlternateEmailAddress;
                    cmd.Parameters.Add("@RPALTERNATESTD", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.AlternateSTDCode;
                    cmd.Parameters.Add("@RPALTERNATEPHONE", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.AlternatePhoneNumber;
                    cmd.Parameters.Add("@RPALTERNATEEMAIL", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.AlternateEmailAddress;
                    cmd.Parameters.Add("@TANREGISTRATION", SqlDbType.VarChar).Value = batchHeader.Filler2;
                    cmd.Parameters.Add("@GSTIN", SqlDbType.VarChar).Value = batchHeader.GSTIN;
                    cmd.ExecuteNonQuery();


                transaction.Commit();
                // The result is set to true only after Commit returns, so true means both
                // procedures' changes are committed.
                save = true;
            }
            catch (Exception)
            {
                // Every exception raised while building or running the commands ends up here. The
                // work is rolled back and false is returned instead of the exception, unlike
                // DeleteCorrectionRecords.
                transaction.Rollback();
                save = false;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }

                con.Dispose();
            }

            return save;
        }

        /// <summary>
        /// To get deductees for corr upload
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override DataTable GetCorrDeductee(int branchID, int formID, int quarter, bool IsNonEmployee, string allPan)
        {
            // The new table is replaced by the first result table. The procedure must return at
            // least one result set, or Tables[0] throws.
            DataTable table = new DataTable();

            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetCorrDeductees", CommandType = CommandType.StoredProcedure };
            // Each SqlParameter built from a name and value infers its type from the .NET value:
            // int becomes Int, bool becomes Bit and string becomes NVarChar. No transaction is
            // used, and connection handling is left to DB.GetDataSet.
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@ISNONEMPLOYEE", IsNonEmployee));
            cmd.Parameters.Add(new SqlParameter("@ALLPAN", allPan));

            table = DB.GetDataSet(cmd).Tables[0];

            return table;

        }

        /// <summary>
        /// Works like GetCorrDeductee, calling a different procedure and passing the IsTrue and
        /// isOBC flags as two more bit parameters.
        /// </summary>
        public override DataTable GetCorrNonemployee(int branchID, int formID, int quarter, bool IsNonEmployee, bool IsTrue, string allPan, bool isOBC)
        {
            DataTable table = new DataTable();

            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetCorrNonEmployee", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@ISNONEMPLOYEE", IsNonEmployee));
            cmd.Parameters.Add(new SqlParameter("@ISTRUE", IsTrue));
            cmd.Parameters.Add(new SqlParameter("@ALLPAN", allPan));
            cmd.Parameters.Add(new SqlParameter("@ISOBC", isOBC));

            table = DB.GetDataSet(cmd).Tables[0];

            return table;

        }

        /// <summary>
        /// To get remaining deduction details i.e deduction details which does not have corresponding deductor details.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override List<Deduction> GetRemainingDeductionDetail(int branchID, int formID, int quarter, string allPan)
        {
            // The list starts empty, so a null reader gives the caller an empty list rather than
            // null.
            List<Deduction> list = new List<Deduction>();

            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetRemainingDeductionDetail", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@ALLPAN", allPan));

            DbDataReader reader = DB.GetDataReader(cmd);

            if (reader != null)
            {
                // The reader's rows are turned into Deduction objects by
                // GetDeductionDetailsFromReader, the same mapping that GetDeductionDetail uses.
                list = GetDeductionDetailsFromReader(reader);

            }

            // The reader is closed and the command disposed only when a reader came back. If the
            // mapping call above throws, this step is not reached.
            if (reader != null)
            {
                reader.Close();
                cmd.Dispose();
            }

            return list;

        }

        /// <summary>
        /// Works like GetCorrNonemployee without the isOBC flag, and loads its rows from
        /// USP_TDS_GetCorrDeducteeDetail.
        /// </summary>
        public override DataTable GetCorrDeducteeDetail(int branchID, int formID, int quarter, bool IsNonemployee, bool IsTrue, string allPan)
        {
            DataTable table = new DataTable();

            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetCorrDeducteeDetail", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@ISNONEMPLOYEE", IsNonemployee));
            cmd.Parameters.Add(new SqlParameter("@ISTRUE", IsTrue));
            cmd.Parameters.Add(new SqlParameter("@ALLPAN", allPan));

            table = DB.GetDataSet(cmd).Tables[0];

            return table;

        }

        /// <summary>
        /// Works like GetRemainingDeductionDetail with the same parameters and mapping, but calls
        /// the procedure that returns all deduction rows instead of only the remaining ones.
        /// </summary>
        public override List<Deduction> GetDeductionDetail(int branchID, int formID, int quarter, string allPan)
        {
            List<Deduction> list = new List<Deduction>();

            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetAllDeductionDetail", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@ALLPAN", allPan));

            DbDataReader reader = DB.GetDataReader(cmd);

            if (reader != null)
            {
                list = GetDeductionDetailsFromReader(reader);

            }

            if (reader != null)
            {
                reader.Close();
                cmd.Dispose();
            }

            return list;

        }

        /// <summary>
        /// eReturnIDs is passed as one string parameter. How it is split or matched is decided by
        /// the procedure, not here.
        /// </summary>
        public override List<Challan> GetCorrChallansDetail(int branchID, int formID, int quarter, string eReturnIDs)
        {
            List<Challan> list = new List<Challan>();

            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetCorrChallansDetailForCorrUpload", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@ERETURNIDS", eReturnIDs));

            DbDataReader reader = DB.GetDataReader(cmd);

            if (reader != null)
            {
                // Rows are mapped by GetChallanDetailFromReader, the same mapping used by
                // GetChallansDetail, so both methods yield Challan objects of the same shape.
                list = GetChallanDetailFromReader(reader);
            }

            if (reader != null)
            {
                reader.Close();
                cmd.Dispose();
            }

            return list;

        }
        /// <summary>
        /// Returns a list containing the state ID and the serial number in that order.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override List<int> GetCorrNonemployeeSNo(int branchID, int formID, int quarter, bool IsNonEmployee)
        {
            // The list holds either no items or exactly two. Callers must check Count before
            // indexing.
            List<int> serialNos = new List<int>();

            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetSNo", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@ISNONEMPLOYEE", IsNonEmployee));

            DbDataReader reader;
            reader = DB.GetDataReader(cmd);

            // Only the first row is read, and any further rows are ignored. For example, a first
            // row with STATEID 7 and SERIALNO 12 gives [7, 12], and a result with no rows gives an
            // empty list.
            if (reader != null && reader.Read())
            {
                // Convert.ToInt32 throws on a DBNull column, so both columns must be non-null in
                // the first row.
                serialNos.Add(Convert.ToInt32(reader["STATEID"]));
                serialNos.Add(Convert.ToInt32(reader["SERIALNO"]));
            }

            if (reader != null)
            {
                reader.Close();
                cmd.Dispose();
            }

            return serialNos;
        }

        /// <summary>
        /// Takes only the three keys and returns the first result table as it is, with no extra
        /// filters.
        /// </summary>
        public override DataTable GetCorrChallans(int branchID, int formID, int quarter)
        {
            DataTable table = new DataTable();

            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetAllCorrChallan", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));

            table = DB.GetDataSet(cmd).Tables[0];

            return table;

        }

        /// <summary>
        /// Unlike GetCorrChallansDetail, this calls USP_TDS_GetCorrChallansDetail and takes no
        /// eReturnIDs filter.
        /// </summary>
        public override List<Challan> GetChallansDetail(int branchID, int formID, int quarter)
        {
            List<Challan> list = new List<Challan>();

            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetCorrChallansDetail", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));

            DbDataReader reader = DB.GetDataReader(cmd);

            if (reader != null)
            {
                    list = GetChallanDetailFromReader(reader);
            }

            if (reader != null)
            {
                reader.Close();
                cmd.Dispose();
            }

            return list;

        }

        public override int GetCorrChallanSNo(int branchID, int formID, int quarter)
        {
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetMaxSerialNoForCorrChallan", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));

            // Convert.ToInt32 gives 0 if the helper returns null, for example when no row comes
            // back. It throws if the value is DBNull.
            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }

        /// <summary>
        /// Same pattern as GetCorrChallanSNo, applied to deduction rows. The same rules for null
        /// and DBNull results hold.
        /// </summary>
        public override int GetCorrDeductionSNo(int branchID, int formID, int quarter)
        {
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetCorrDeductionMaxSerialNo", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));

            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }

        /// <summary>
        /// Although it calls USP_TDS_GetDeductionDetail, the rows are mapped by
        /// GetDeductionSerialNoFromReader rather than GetDeductionDetailsFromReader. The Deduction
        /// objects may therefore be filled differently from those returned by GetDeductionDetail.
        /// </summary>
        public override List<Deduction> GetDeductionSerialNo(int branchID, int formID, int quarter)
        {
            List<Deduction> list = new List<Deduction>();

            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetDeductionDetail", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));

            DbDataReader reader = DB.GetDataReader(cmd);

            if (reader != null)
            {
                list = GetDeductionSerialNoFromReader(reader);
            }

            if (reader != null)
            {
                reader.Close();
                cmd.Dispose();
            }

            return list;

        }

        /// <summary>
        /// Runs through DB.ExecuteNonQuery with no transaction of its own, unlike the two write
        /// methods at the top. currentDate is passed as a DateTime parameter, and the procedure
        /// decides how it is used.
        /// </summary>
        public override void UpdateCorrDeductionDetail(int branchID, int formID, int quarter, DateTime currentDate)
        {
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_UpdateCorrDeductionSNo", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@CURRENTDATE", currentDate));

            DB.ExecuteNonQuery(cmd);
        }
        #endregion
    }
}
