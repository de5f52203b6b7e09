/*
 * Gives the TDS acknowledgement business objects their SQL Server storage. Every method builds a
 * stored-procedure command, binds its arguments or object fields as parameters, and runs it
 * through DB as a scalar, non-query, reader or DataSet call. Reader results become Acknowledgement
 * and AcknowledgementDetails objects through mapping methods such as
 * GetAcknoledgementsDetailFromReader, and DataSet calls hand back their first table. The methods
 * keep no instance state and depend on no call order. UpdateExistingAckNo is the one method that
 * manages a connection itself: it opens DB.Connection and wraps a SqlDataAdapter batch update in a
 * transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;

using Jalsano.Framework;

using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlAcknowledgement : AcknowledgementDAO
    {
        #region [Methods]

        /// <summary>
        /// Sends the Acknowledgement fields as typed parameters and returns what DB.ExecuteScalar
        /// yields, converted by Common.ConvertToInt.
        /// </summary>
        public override int SaveAcknowledgementDetail(Acknowledgement ack)
        {
            int result = 0;
            SqlCommand cmdToSave = new SqlCommand();

            cmdToSave.CommandType = CommandType.StoredProcedure;
            cmdToSave.CommandText = "USP_TDS_SaveAcknowledgementDetail";
            cmdToSave.Parameters.Add("@ACKID", SqlDbType.Int).Value = ack.AckID;
            cmdToSave.Parameters.Add("@FORMID", SqlDbType.Int).Value = ack.FormID;
            cmdToSave.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = ack.BranchID;
            cmdToSave.Parameters.Add("@QUARTER", SqlDbType.Int).Value = ack.QuarterID;
            cmdToSave.Parameters.Add("@RECEIPTNO", SqlDbType.VarChar).Value = ack.ReceiptNo;
            cmdToSave.Parameters.Add("@ORGNUM", SqlDbType.VarChar).Value = ack.RRNO;
            cmdToSave.Parameters.Add("@ISREQACTIVE", SqlDbType.Bit).Value = ack.IsRequestActive;
            // Each date goes out only when it differs from Common.DefaultDate. When it is equal,
            // the parameter is not added at all, so the procedure receives no argument for it and
            // uses whatever its own declaration provides. Both dates are typed SmallDateTime,
            // which stores values only to the minute.
            if (ack.RRDate != Common.DefaultDate)
            {
                cmdToSave.Parameters.Add("@ORGFILEDDATE", SqlDbType.SmallDateTime).Value = ack.RRDate;
            }
            if (ack.EReturnGeneratedDate != Common.DefaultDate)
            {
                cmdToSave.Parameters.Add("@ERETURNGENDATE", SqlDbType.SmallDateTime).Value = ack.EReturnGeneratedDate;
            }
            cmdToSave.Parameters.Add("@ISVALID", SqlDbType.Bit).Value = ack.IsValid;
            cmdToSave.Parameters.Add("@ISNILLRETURN", SqlDbType.Bit).Value = ack.IsNillReturn;
            result = Common.ConvertToInt(DB.ExecuteScalar(cmdToSave));
            cmdToSave.Dispose();

            return result;
        }

        /// <summary>
        /// Has the same parameters and the same date rule as the overload above. The only
        /// difference is that finYear is handed to DB.ExecuteScalar along with the command, so any
        /// change to the parameter list has to be made in both overloads.
        /// </summary>
        public override int SaveAcknowledgementDetail(Acknowledgement ack, int finYear)
        {
            int result = 0;
            SqlCommand cmdToSave = new SqlCommand();

            cmdToSave.CommandType = CommandType.StoredProcedure;
            cmdToSave.CommandText = "USP_TDS_SaveAcknowledgementDetail";
            cmdToSave.Parameters.Add("@ACKID", SqlDbType.Int).Value = ack.AckID;
            cmdToSave.Parameters.Add("@FORMID", SqlDbType.Int).Value = ack.FormID;
            cmdToSave.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = ack.BranchID;
            cmdToSave.Parameters.Add("@QUARTER", SqlDbType.Int).Value = ack.QuarterID;
            cmdToSave.Parameters.Add("@RECEIPTNO", SqlDbType.VarChar).Value = ack.ReceiptNo;
            cmdToSave.Parameters.Add("@ORGNUM", SqlDbType.VarChar).Value = ack.RRNO;
            cmdToSave.Parameters.Add("@ISREQACTIVE", SqlDbType.Bit).Value = ack.IsRequestActive;
            if (ack.RRDate != Common.DefaultDate)
            {
                cmdToSave.Parameters.Add("@ORGFILEDDATE", SqlDbType.SmallDateTime).Value = ack.RRDate;
            }
            if (ack.EReturnGeneratedDate != Common.DefaultDate)
            {
                cmdToSave.Parameters.Add("@ERETURNGENDATE", SqlDbType.SmallDateTime).Value = ack.EReturnGeneratedDate;
            }
            cmdToSave.Parameters.Add("@ISVALID", SqlDbType.Bit).Value = ack.IsValid;
            cmdToSave.Parameters.Add("@ISNILLRETURN", SqlDbType.Bit).Value = ack.IsNillReturn;
            result = Common.ConvertToInt(DB.ExecuteScalar(cmdToSave, finYear));
            cmdToSave.Dispose();

            return result;
        }

        /// <summary>
        /// Runs the procedure for one branch and form and lets GetAcknoledgementsDetailFromReader
        /// turn the reader's rows into the returned list. The empty list created first is simply
        /// replaced by that result.
        /// </summary>
        public override List<Acknowledgement> GetAcknowledgementDetails(int branchID, int formID)
        {
            List<Acknowledgement> acknowledgements = new List<Acknowledgement>();

            DbCommand cmdToGet = new SqlCommand();
            cmdToGet.CommandType = CommandType.StoredProcedure;
            cmdToGet.CommandText = "USP_TDS_GetAcknowledgementDetails";

            SqlParameter[] parameters = {
										new SqlParameter("@BRANCHID",branchID), 
                                        new SqlParameter("@FORMID", formID)
									};
            cmdToGet.Parameters.AddRange(parameters);
            // The reader is closed and disposed only after the mapping method has consumed it;
            // closing it earlier would leave the mapper nothing to read.
            DbDataReader reader = DB.GetDataReader(cmdToGet);
            acknowledgements = GetAcknoledgementsDetailFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmdToGet.Dispose();

            return acknowledgements;
        }

        /// <summary>
        /// Loads the revision rows for one acknowledgement id through GetRevAcknoDetailFromReader,
        /// following the same reader-then-close pattern as GetAcknowledgementDetails.
        /// </summary>
        public override List<AcknowledgementDetails> GetRevAcknowledgementDetails(int ackID)
        {
            List<AcknowledgementDetails> ackDetails = new List<AcknowledgementDetails>();
            DbCommand cmdToGet = new SqlCommand();
            cmdToGet.CommandType = CommandType.StoredProcedure;
            cmdToGet.CommandText = "USP_TDS_GetRevAcknowledgementDetails";

            SqlParameter prm = new SqlParameter("@ACKID", ackID);
            cmdToGet.Parameters.Add(prm);
            DbDataReader reader = DB.GetDataReader(cmdToGet);
            ackDetails = GetRevAcknoDetailFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmdToGet.Dispose();
            return ackDetails;
        }

        public override int SaveRevAcknowledgementDetail(AcknowledgementDetails ack)
        {
            int result = 0;
            SqlCommand cmdToSave = new SqlCommand();
            cmdToSave.CommandType = CommandType.StoredProcedure;
            cmdToSave.CommandText = "USP_TDS_SaveRevAcknowledgementDetail";
            cmdToSave.Parameters.Add("@ACKNOREVID", SqlDbType.Int).Value = ack.RevAckID;
            cmdToSave.Parameters.Add("@ACKID", SqlDbType.Int).Value = ack.AckID;
            cmdToSave.Parameters.Add("@REVNUM", SqlDbType.VarChar).Value = ack.RevRRNO;
            if (ack.RevRRDate != Common.DefaultDate)
            {
                cmdToSave.Parameters.Add("@REVFILEDDATE", SqlDbType.SmallDateTime).Value = ack.RevRRDate;
            }
            result = Common.ConvertToInt(DB.ExecuteScalar(cmdToSave));
            cmdToSave.Dispose();

            return result;
        }

        public override bool DeleteRevAcknowledgementDetail(int ackID)
        {
            DbCommand cmdToDelete = new SqlCommand();
            cmdToDelete.CommandType = CommandType.StoredProcedure;
            cmdToDelete.CommandText = "USP_TDS_DeleteRevAcknowledgementDetail";

            SqlParameter prm = new SqlParameter("@REVACKID", ackID);
            cmdToDelete.Parameters.Add(prm);
            bool result = (DB.ExecuteNonQuery(cmdToDelete) > 0);
            cmdToDelete.Dispose();
            return result;
        }

        /// <summary>
        /// Only the first row is mapped. When the reader is null or has no rows, the method returns
        /// null, so callers must check for it.
        /// </summary>
        public override AcknowledgementDetails GetRevisedAcknowledgementDetail(int revAckID)
        {
            AcknowledgementDetails ackDetails = null;
            DbCommand cmdToGet = new SqlCommand();
            cmdToGet.CommandType = CommandType.StoredProcedure;
            cmdToGet.CommandText = "USP_TDS_GetRevisedAcknowledgementDetail";

            SqlParameter prm = new SqlParameter("@REVACKID", revAckID);
            cmdToGet.Parameters.Add(prm);
            DbDataReader reader = DB.GetDataReader(cmdToGet);
            // The null test comes first, so Read is never called on a null reader.
            if (reader != null && reader.Read())
            {
                ackDetails = GetRevAckDetailFromReader(reader);
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            return ackDetails;
        }

        /// <summary>
        /// Returns only the first table of the DataSet; any further result sets from the procedure
        /// are ignored.
        /// </summary>
        public override DataTable GetLatestAckno(int branchID, int formID, int quarter)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetLatestAckno";
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            DataSet ds = DB.GetDataSet(cmd);
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns null unless the procedure yields at least one row for this branch, form and
        /// quarter. Only the first row is mapped and any extra rows are not read.
        /// </summary>
        public override Acknowledgement GetAcknowlegment(int branchID, int formID, int quarter)
        {
            Acknowledgement ack = null;
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetAcknowledgementDetail";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            DbDataReader reader = DB.GetDataReader(cmd);

            if (reader != null && reader.Read())
            {
                ack = GetAcknoledgementDetailFromReader(reader);
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return ack;
        }

        /// <summary>
        /// The row count from DB.ExecuteNonQuery is discarded, so callers cannot tell from this
        /// method whether any row was changed.
        /// </summary>
        public override void UpdateAcknowledgementDetail(int ackID, string orgnum)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_UpdateAcknowledgementDetail";
            cmd.Parameters.Add(new SqlParameter("@ACKID", ackID));
            cmd.Parameters.Add(new SqlParameter("@ORGNUM", orgnum));
            DB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Convert.ToInt32 turns a null scalar into 0, so a procedure that returns no value reads
        /// as not existing. A count of 1 or more gives true.
        /// </summary>
        public override bool CheckAckExist(int branchID, string orgAckNo)
        {
            int count = 0;
            SqlCommand cmdToGet = new SqlCommand();
            cmdToGet.CommandType = CommandType.StoredProcedure;
            cmdToGet.CommandText = "USP_TDS_CheckAckExist";
            cmdToGet.Parameters.AddWithValue("@BRANCHID", branchID);
            cmdToGet.Parameters.AddWithValue("@ORGNUM", orgAckNo);
            count = Convert.ToInt32(DB.ExecuteScalar(cmdToGet));
            cmdToGet.Dispose();
            return (count > 0);
        }

        /// <summary>
        /// Success means the scalar converts to zero or more: -1 gives false, while 0 and 5 give
        /// true. A null scalar, which Convert.ToInt32 maps to 0, also counts as success.
        /// </summary>
        public override bool UpdateAcknowledgementDetail(int branchID, int formID, int quarter, string receiptNo, string prn)
        {
            bool result;

            DbCommand cmdToSave = new SqlCommand();
            cmdToSave.CommandType = CommandType.StoredProcedure;
            cmdToSave.CommandText = "USP_TDS_UPDATEACKDETAIL";
            cmdToSave.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmdToSave.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmdToSave.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmdToSave.Parameters.Add(new SqlParameter("@RECEIPTNO", receiptNo));
            cmdToSave.Parameters.Add(new SqlParameter("@PRN", prn));
            result = Convert.ToInt32(DB.ExecuteScalar(cmdToSave)) > -1;
            cmdToSave.Dispose();

            return result;
        }

        /// <summary>
        /// Returns the first table produced by USP_TDS_GetAckDetails for one branch.
        /// </summary>
        public override DataTable GetAcknowledgementDetail(int branchID)
        {
            DbCommand cmdToGet = new SqlCommand();
            cmdToGet.CommandText = "USP_TDS_GetAckDetails";
            cmdToGet.CommandType = CommandType.StoredProcedure;
            cmdToGet.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            DataSet ds = DB.GetDataSet(cmdToGet);

            return ds.Tables[0];
        }

        /// <summary>
        /// finYear is handed to DB.ExecuteScalar together with the command. A converted scalar
        /// above 0 means the queue id exists; 0 or a negative value means it does not.
        /// </summary>
        public override bool IsQueueIDExist(int branchID, int formID, int quarter, string queueID, int finYear)
        {
            DbCommand cmdToGet = new SqlCommand();

            cmdToGet.CommandText = "USP_TDS_ISQUEUEIDEXIST";
            cmdToGet.CommandType = CommandType.StoredProcedure;
            cmdToGet.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmdToGet.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmdToGet.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmdToGet.Parameters.Add(new SqlParameter("@QUEUEID", queueID));

            return Common.ConvertToInt(DB.ExecuteScalar(cmdToGet, finYear)) > 0;
        }

        /// <summary>
        /// Returns the raw first table rather than a bool, so deciding from its rows whether a
        /// duplicate exists is up to the caller.
        /// </summary>
        public override DataTable CheckDuplicateRevRRNo(AcknowledgementDetails ack)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_CheckDuplicateRevRRNo";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@ACKNOREVID", SqlDbType.Int).Value = ack.RevAckID;
            cmd.Parameters.Add("@REVNUM", SqlDbType.VarChar).Value = ack.RevRRNO;
            DataSet ds = DB.GetDataSet(cmd);
            return ds.Tables[0];
        }

        public override DataTable GetRRNoNotSetRecords(int branchID)
        {
            DbCommand cmdGenerateTDSReport = new SqlCommand();
            // 900 seconds is fifteen minutes, thirty times SqlCommand's default timeout of 30
            // seconds, which gives this procedure room for long runs.
            cmdGenerateTDSReport.CommandTimeout = 900;
            cmdGenerateTDSReport.CommandType = CommandType.StoredProcedure;
            cmdGenerateTDSReport.CommandText = "USP_TDS_GetRRNoNotSetRecords";
            cmdGenerateTDSReport.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            DataSet ds = DB.GetDataSet(cmdGenerateTDSReport);
            return ds.Tables[0];
        }

        /// <summary>
        /// Like CheckDuplicateRevRRNo, this returns the first table and leaves the duplicate
        /// decision to the caller.
        /// </summary>
        public override DataTable CheckDuplicateReceiptNo(int branchID, int formID, int quarter, string receiptNo)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_CheckDuplicateReceiptNo";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            cmd.Parameters.Add("@RECEIPTNO", SqlDbType.VarChar).Value = receiptNo;
            DataSet ds = DB.GetDataSet(cmd);
            return ds.Tables[0];
        }

        public override DataTable GetExistingAckNo(string branchCodes)
        {
            // The using block disposes the command only after Tables[0] has been taken; the
            // returned table is disconnected from the command and stays usable.
            using (DbCommand getZeroAckCmd = new SqlCommand("USP_TDS_GETEXISTINGACKNO"))
            {
                getZeroAckCmd.CommandType = CommandType.StoredProcedure;
                getZeroAckCmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                return DB.GetDataSet(getZeroAckCmd).Tables[0];
            }
        }
        /// <summary>
        /// Copies ORGNUM, ORGFILEDDATE and RECEIPTNO from each srcTable row into the matching
        /// destTable row, then writes the changed destTable rows back through
        /// USP_TDS_UPDATEEXISTINGACKNO in one transaction. If anything inside the try block throws,
        /// it rolls back and returns false.
        /// </summary>
        public override bool UpdateExistingAckNo(DataTable srcTable, DataTable destTable)
        {
            bool success = true;
            SqlTransaction tran;
            SqlConnection connection = DB.Connection as SqlConnection;
            // Open and BeginTransaction run before the try block, so a failure here reaches the
            // caller as an exception rather than as a false result.
            connection.Open();
            tran = connection.BeginTransaction();
            try
            {
                SqlDataAdapter updateZeroAck = new SqlDataAdapter();
                updateZeroAck.UpdateCommand = new SqlCommand("USP_TDS_UPDATEEXISTINGACKNO", connection); ;
                updateZeroAck.UpdateCommand.Transaction = tran;
                updateZeroAck.UpdateCommand.CommandType = CommandType.StoredProcedure;
                // Each parameter takes its value from the destTable column named in SourceColumn.
                // destTable must therefore carry BRANCHID, FORMID, QUARTER, ORGNUM, ORGFILEDDATE
                // and RECEIPTNO columns under exactly these names.
                SqlParameter branchId = updateZeroAck.UpdateCommand.Parameters.Add("@BRANCHID", SqlDbType.Int);
                branchId.SourceColumn = "BRANCHID";
                SqlParameter formId = updateZeroAck.UpdateCommand.Parameters.Add("@FORMID", SqlDbType.Int);
                formId.SourceColumn = "FORMID";
                SqlParameter quarter = updateZeroAck.UpdateCommand.Parameters.Add("@QUARTER", SqlDbType.Int);
                quarter.SourceColumn = "QUARTER";
                SqlParameter orgnum = updateZeroAck.UpdateCommand.Parameters.Add("@ORGNUM", SqlDbType.VarChar);
                orgnum.SourceColumn = "ORGNUM";
                SqlParameter orgfileddate = updateZeroAck.UpdateCommand.Parameters.Add("@ORGFILEDDATE", SqlDbType.DateTime);
                orgfileddate.SourceColumn = "ORGFILEDDATE";
                SqlParameter receiptno = updateZeroAck.UpdateCommand.Parameters.Add("@RECEIPTNO", SqlDbType.VarChar);
                receiptno.SourceColumn = "RECEIPTNO";
                // @BRANCHID reads the row's original version, while the other parameters read the
                // current version that the loop below writes.
                branchId.SourceVersion = DataRowVersion.Original;
                // Rows match on BRANCHID, FORMID and QUARTER together. For a source row holding 5,
                // 2 and 3, only the first destination row holding 5, 2 and 3 is changed, because
                // of the break; a source row with no match changes nothing. Any value that
                // Convert.ToInt32 or Convert.ToDateTime cannot convert throws, and the whole batch
                // rolls back.
                foreach (DataRow row in srcTable.Rows)
                {
                    foreach (DataRow destRow in destTable.Rows)
                    {
                        if (Convert.ToInt32(destRow["BRANCHID"]) == Convert.ToInt32(row["BRANCHID"]) && Convert.ToInt32(destRow["FORMID"]) == Convert.ToInt32(row["FORMID"]) && Convert.ToInt32(destRow["QUARTER"]) == Convert.ToInt32(row["QUARTER"]))
                        {
                            destRow["ORGNUM"] = row["ORGNUM"].ToString();
                            destRow["ORGFILEDDATE"] = Convert.ToDateTime(row["ORGFILEDDATE"]);
                            destRow["RECEIPTNO"] = row["RECEIPTNO"].ToString();
                            break;
                        }
                    }
                }
                // SqlDataAdapter.Update runs the update command once for each destTable row in the
                // Modified state. Rows changed by the loop, or already modified by the caller, are
                // sent; unchanged rows are skipped.
                updateZeroAck.Update(destTable);
                destTable = null;
                srcTable = null;
                // The commit happens only after every row update has succeeded. An exception from
                // any single row jumps to the rollback, which also undoes the rows written before
                // it.
                tran.Commit();
            }
            catch (Exception)
            {
                success = false;
                tran.Rollback();
            }
            finally
            {
                // The connection is closed and disposed on both the success and the failure path,
                // provided it is still open.
                if (connection != null && connection.State == ConnectionState.Open)
                {
                    connection.Close();
                    connection.Dispose();
                }
            }
            return success;
        }
        public override Dictionary<string, string> GetAllAckNo(int RecordType)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GETALLACKNO"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@RECORDTYPE", RecordType));
                // The reader goes straight to GetAckNo, which builds the returned dictionary from
                // it; the using block disposes only the command.
                DbDataReader reader = DB.GetDataReader(cmd);
                Dictionary<string, string> ackNumbers = GetAckNo(reader);
                return ackNumbers;
            }
        }

        /// <summary>
        /// Works like GetAllAckNo but takes no parameters, and its rows are mapped through
        /// GetIsValidAckNo.
        /// </summary>
        public override Dictionary<string, string> GetAllIsValidAckNo()
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GETALLISVALIDACKNO"))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                DbDataReader reader = DB.GetDataReader(cmd);
                Dictionary<string, string> ackNumbers = GetIsValidAckNo(reader);
                return ackNumbers;
            }
        }

        public override DataTable GetBranchesWithValidEreturn(string Branch_Codes, int Form_Id, int Quarter)
        { 
            using(DbCommand cmd = new SqlCommand("USP_TDS_GetBranchesWithValidEreturn"))
            { 
                cmd.CommandType=CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@BRANCH_CODE",Branch_Codes));
                cmd.Parameters.Add(new SqlParameter("@FORM_ID", Form_Id));
                cmd.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
                return DB.GetDataSet(cmd).Tables[0];
            }        
        }

        public override DataTable GetDuplicateAckno(string ackNo, int currBranchid, int formID)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetCountofAckno"))
            { 
                cmd.CommandType=CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@ORGNUM",ackNo));
                cmd.Parameters.Add(new SqlParameter("@CURRBRANCHID",currBranchid));
                cmd.Parameters.Add(new SqlParameter("@FORMID",formID));
                return DB.GetDataSet(cmd).Tables[0];
            }
        }

        #endregion
    }
}
