/*
 * Provides the SQL Server data access for the F24G correction workflow. Every method builds a
 * stored-procedure SqlCommand, binds the branch and month keys plus any record fields as
 * parameters, and runs it. Most methods run it through the shared DB object. The three multi-step
 * saves instead run it on a live connection under their own SqlTransaction. Reads follow one
 * shape: take a DbDataReader from DB, hand it to a mapping helper for one row or a whole list,
 * then release the reader and the command. The transactional methods commit and return true, or
 * roll back and return false on any exception inside their try block, and close the connection in
 * finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;

using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using System.IO;
using Jalsano.TDS.BusinessObjects.EReturnF24G;
using Jalsano.TDS.BusinessObjects.EReturn;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Each public member overrides CorrectionF24GDAO, so callers reach these methods through the
    /// base type. The class declares no fields of its own and relies on DB for connections,
    /// readers, scalars and non-query calls, so no state is carried between calls.
    /// </summary>
    public class SqlCorrectionF24G : CorrectionF24GDAO
    {
        /// <summary>
        /// This method is used to get Correction Details
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public override CorrectionDetailsF24G GetCorrectionDetails(int branchID, int monthId)
        {
            CorrectionDetailsF24G correctionDetailsF24G = null;
            SqlCommand cmdCorrectionDetails = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F24G_GetF24GCorrectionDetails"
            };
            // Both keys are bound as Int here, while several other procedures in this class
            // receive @MONTHID as SmallInt.
            cmdCorrectionDetails.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmdCorrectionDetails.Parameters.Add("@MONTHID", SqlDbType.Int).Value = monthId;

            // DB may return null instead of a reader, so both blocks below check for null before
            // touching it.
            DbDataReader dtrCorrectionDetails = DB.GetDataReader(cmdCorrectionDetails);

            if (dtrCorrectionDetails != null)
            {
                // Read() moves to the first row. When it returns false the result stays null, so a
                // null return means no correction is recorded for this branch and month.
                if (dtrCorrectionDetails.Read())
                    correctionDetailsF24G = GetCorrectionDetailsFromReader(dtrCorrectionDetails);
            }

            // The reader is closed and disposed whether or not a row was mapped. The command is
            // disposed after it, so both are released on every path that returns normally.
            if (dtrCorrectionDetails != null)
            {
                dtrCorrectionDetails.Close();
                dtrCorrectionDetails.Dispose();
            }

            cmdCorrectionDetails.Dispose();

            return correctionDetailsF24G;
        }

        /// <summary>
        /// This method is used to update the Acknowledgement Details in F24G Correction Journey.
        /// It uses SqlTransaction for data consistency.
        /// </summary>
        /// <param name="acknowledgementF24G"></param>
        /// <param name="correctionDetailsF24G"></param>
        /// <returns></returns>
        public override bool UpdateAcknowledgementDetails(AcknowledgementF24G acknowledgementF24G, CorrectionDetailsF24G correctionDetailsF24G)
        {
            bool isSaved = false;
            // The cast is needed because BeginTransaction(IsolationLevel) must return a
            // SqlTransaction to attach to SqlCommand. It throws InvalidCastException if
            // DB.Connection is not a SqlConnection.
            SqlConnection liveConnection = (SqlConnection)DB.Connection;
            // The connection must be open before BeginTransaction. Because this method opens it,
            // the finally block below is responsible for closing and disposing it.
            liveConnection.Open();

            // ReadUncommitted lets statements in this transaction read rows that other sessions
            // have not yet committed. It does not change the all-or-nothing outcome of the writes
            // made here.
            SqlTransaction objTransaction = liveConnection.BeginTransaction(IsolationLevel.ReadUncommitted);

            try
            {
                // One command object serves both procedures. SqlClient refuses to execute a
                // command on a connection with a pending local transaction unless the command's
                // Transaction is set, so both Connection and Transaction are assigned before any
                // call.
                SqlCommand acknowledgeCommand = new SqlCommand();
                acknowledgeCommand.CommandType = CommandType.StoredProcedure;
                acknowledgeCommand.Connection = liveConnection;
                acknowledgeCommand.Transaction = objTransaction;
                acknowledgeCommand.Parameters.Clear();

                //This SP is used to update Acknowledgement Details in F24G_AcknowledgementNo table
                acknowledgeCommand.CommandText = "USP_F24G_SaveF24GAcknowledgementNoForCorr";
                // Keys come from acknowledgementF24G, while the cancel flag on the next lines
                // comes from correctionDetailsF24G. A null for either argument throws inside the
                // try, which rolls back and returns false.
                acknowledgeCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = acknowledgementF24G.BranchID;
                acknowledgeCommand.Parameters.Add("@MONTHID", SqlDbType.SmallInt).Value = acknowledgementF24G.MonthID;
                acknowledgeCommand.Parameters.Add("@ORGNUM", SqlDbType.VarChar).Value = acknowledgementF24G.RRNO;
                acknowledgeCommand.Parameters.Add("@ORGFILEDDATE", SqlDbType.SmallDateTime).Value = acknowledgementF24G.RRDATE;
                acknowledgeCommand.Parameters.Add("@ISUPLOADED", SqlDbType.Bit).Value = acknowledgementF24G.IsUploaded;
                acknowledgeCommand.Parameters.Add("@ISCORRCANCELLED", SqlDbType.Bit).Value = correctionDetailsF24G.IsCancelled;
                // The row count from ExecuteNonQuery is discarded. This step counts as successful
                // whenever it does not throw.
                acknowledgeCommand.ExecuteNonQuery();

                // A cancelled correction stops after the acknowledgement write, so no
                // correction-details row is written for it. The acknowledgement procedure still
                // receives @ISCORRCANCELLED = true.
                if (!correctionDetailsF24G.IsCancelled)
                {
                    //This SP is used to update Correction Details in F24G_AcknowledgementDetails table
                    acknowledgeCommand.Parameters.Clear();
                    // The parameters are cleared first; otherwise the acknowledgement's six
                    // parameters would also be sent to this procedure, and SQL Server would reject
                    // the call for too many arguments.
                    acknowledgeCommand.CommandText = "USP_F24G_SaveF24GCorrectionDetails";
                    acknowledgeCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = correctionDetailsF24G.BranchID;
                    acknowledgeCommand.Parameters.Add("@MONTHID", SqlDbType.SmallInt).Value = correctionDetailsF24G.MonthID;
                    acknowledgeCommand.Parameters.Add("@REVISENUMBER", SqlDbType.Int).Value = correctionDetailsF24G.ReviseNumber;
                    acknowledgeCommand.Parameters.Add("@ISVALIDCORRERETURN", SqlDbType.Bit).Value = correctionDetailsF24G.IsValidCorrEReturn;
                    acknowledgeCommand.Parameters.Add("@ISFINALUPDATE", SqlDbType.Bit).Value = correctionDetailsF24G.IsFinalUpdate;
                    // Inside this branch IsCancelled is always false, so @ISCANCELLED is always
                    // sent as false from here.
                    acknowledgeCommand.Parameters.Add("@ISCANCELLED", SqlDbType.Bit).Value = correctionDetailsF24G.IsCancelled;

                    acknowledgeCommand.Parameters.Add("@ACKNO", SqlDbType.VarChar).Value = correctionDetailsF24G.AcknowledgementNo;
                    acknowledgeCommand.Parameters.Add("@PREACKNO", SqlDbType.VarChar).Value = correctionDetailsF24G.ReviseRRNo;
                    acknowledgeCommand.Parameters.Add("@ACKFILEDDATE", SqlDbType.SmallDateTime).Value = correctionDetailsF24G.AcknowledgeFiledDate;
                    acknowledgeCommand.Parameters.Add("@FILEDDATE", SqlDbType.SmallDateTime).Value = correctionDetailsF24G.FiledDate;
                    // ExecuteScalar's result is not used here. SaveCorrectionDetails calls the
                    // same procedure with the same ten parameters outside any transaction and
                    // returns that scalar.
                    acknowledgeCommand.ExecuteScalar();
                }

                // Commit runs after the acknowledgement write and, for an uncancelled correction,
                // the details write. isSaved becomes true only once Commit returns.
                objTransaction.Commit();

                isSaved = true;
            }
            catch (Exception ex)
            {
                // Rolling back undoes the acknowledgement write when the details write fails. The
                // exception is neither logged nor rethrown here, so the false return is the
                // caller's only sign of failure.
                objTransaction.Rollback();
                isSaved = false;
            }
            finally
            {
                //Close the database connection
                if (liveConnection.State != ConnectionState.Closed)
                {
                    // The state check skips Close on an already closed connection. Dispose
                    // follows, so the connection is released after both a commit and a rollback.
                    liveConnection.Close();
                }
                liveConnection.Dispose();
            }

            return isSaved;
        }

        /// <summary>
        /// This method is used to delete the Records in F24G_FVUFile table if any uploaded already
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthid"></param>
        public override void ClearAndStartAgain(int branchID, int monthid, bool Value)
        {
            //Delete the Records in F24G_FVUFile table if any uploaded already.
            DbCommand deleteFVUFileCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F24G_DeleteF24GFVUFile"
            };
            // SqlParameter(name, value) infers the SQL type from the CLR value, so branchID and
            // monthid are sent as Int and Value as Bit.
            deleteFVUFileCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            deleteFVUFileCommand.Parameters.Add(new SqlParameter("@MONTHID", monthid));
            deleteFVUFileCommand.Parameters.Add(new SqlParameter("@ISDELETE", Value));
            // The result of DB.ExecuteNonQuery is dropped and the command is never disposed here,
            // so failures reach the caller only as exceptions raised by DB.
            DB.ExecuteNonQuery(deleteFVUFileCommand);
        }

        /// <summary>
        /// This method is used to update the F24G_BatchHeader.ReceiptNoOfPrvStatement table for the BranchId and MonthId
        /// for the ReceiptNoOfOrgnlPrvStatement and ReceiptNoOfPrvStatement fields.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthid"></param>
        /// <param name="OrginalReceptNo"></param>
        /// <param name="PrvReceiptNo"></param>
        /// <returns></returns>
        public override int UpdateFVUReceiptNoOfOrignlPrvStatement(int branchID, int monthid, string OrginalReceptNo, string PrvReceiptNo)
        {
            int returnValue = 0;

            DbCommand command = new SqlCommand() { CommandText = "USP_F24G_UpdateRecptNoOfOrgnlPrvStatement", CommandType = CommandType.StoredProcedure };

            // String receipt numbers are inferred as NVarChar parameters, unlike the explicit
            // VarChar used in the transactional methods. A null string leaves the parameter's
            // Value null, which SqlClient does not send. The procedure then needs a default for
            // that parameter, or the call fails.
            SqlParameter[] orgPrvStmtParameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID",branchID),
                new SqlParameter("@MONTHID",monthid),
                new SqlParameter("@RECEIPTNOOFORGSTMNT",OrginalReceptNo),
                new SqlParameter("@RECEIPTNOOFPRVSTMNT",PrvReceiptNo)
            };

            command.Parameters.AddRange(orgPrvStmtParameters);

            returnValue = Common.ConvertToInt(DB.ExecuteNonQuery(command));

            // The command is disposed only after DB.ExecuteNonQuery returns. If that call throws,
            // the exception propagates before this line.
            command.Dispose();

            return returnValue;
        }

        /// <summary>
        /// This method is used to save the F24G BatchHeader and Deductor Details in the F24G_FVUFile Table.
        /// It uses SqlTransaction for data consistency.
        /// </summary>
        /// <param name="batchHeaderF24G"></param>
        /// <returns></returns>
        public override bool SaveFVUDeductorF24G(eReturnBatchHeaderF24G batchHeaderF24G)
        {
            SqlConnection liveConnection = (SqlConnection)DB.Connection;
            liveConnection.Open();

            // Both procedures run under this one transaction. The delete becomes permanent only if
            // the header save that follows also succeeds.
            SqlTransaction objTransaction = liveConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
            bool isSaved = false;

            try
            {
                SqlCommand objSqlCommand = new SqlCommand();
                objSqlCommand.CommandType = CommandType.StoredProcedure;
                objSqlCommand.Connection = liveConnection;
                objSqlCommand.Transaction = objTransaction;
                // The 300-second timeout replaces SqlCommand's 30-second default. It applies to
                // both procedures, because the same command object runs them.
                objSqlCommand.CommandTimeout = 300;
                objSqlCommand.Parameters.Clear();

                //This SP is used to delete the already saved records in F24G_Fvufile Table to avoid duplicates.
                objSqlCommand.CommandText = "USP_F24G_DeleteF24GFVUFile";
                objSqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = batchHeaderF24G.BranchID;
                // The delete identifies the month from MonthOfTransferVoucher, while the header
                // save below takes @MONTHID from Period. The two fields are expected to name the
                // same month, so the save rewrites what the delete cleared.
                objSqlCommand.Parameters.Add("@MONTHID", SqlDbType.SmallInt).Value = batchHeaderF24G.MonthOfTransferVoucher;
                // Here @ISDELETE is always true. In ClearAndStartAgain the caller supplies it.
                objSqlCommand.Parameters.Add("@ISDELETE", SqlDbType.Bit).Value = true;
                objSqlCommand.ExecuteNonQuery();

                // Clearing is required before switching CommandText; otherwise the delete's three
                // parameters would be sent again along with the header's.
                objSqlCommand.Parameters.Clear();

                //This SP is used to insert/ update the BatchHeader in F24G_FVUFile Table.
                objSqlCommand.CommandText = "USP_F24G_SaveFVUBatchHeaderF24G";
                #region F24G BH Parameters
                objSqlCommand.Parameters.Add("@BHID", SqlDbType.Int).Value = batchHeaderF24G.BHid;
                objSqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = batchHeaderF24G.BranchID;
                // Period is cast to short to fit the SmallInt parameter declared for @MONTHID.
                objSqlCommand.Parameters.Add("@MONTHID", SqlDbType.SmallInt).Value = (short)batchHeaderF24G.Period;
                objSqlCommand.Parameters.Add("@DEDUCTORID", SqlDbType.Int).Value = batchHeaderF24G.DeductorID;
                objSqlCommand.Parameters.Add("@DEDUCTORNAME", SqlDbType.VarChar).Value = batchHeaderF24G.DeductorName;
                objSqlCommand.Parameters.Add("@RECORDTYPE", SqlDbType.VarChar).Value = batchHeaderF24G.RecordType;
                objSqlCommand.Parameters.Add("@TRANSACTIONTYPE", SqlDbType.VarChar).Value = batchHeaderF24G.TransactionType;
                objSqlCommand.Parameters.Add("@AIN", SqlDbType.VarChar).Value = batchHeaderF24G.AIN;
                objSqlCommand.Parameters.Add("@LASTAIN", SqlDbType.VarChar).Value = batchHeaderF24G.LastAIN;
                objSqlCommand.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = batchHeaderF24G.Address1;
                objSqlCommand.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = batchHeaderF24G.Address2;
                objSqlCommand.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = batchHeaderF24G.Address3;
                objSqlCommand.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = batchHeaderF24G.Address4;
                objSqlCommand.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = batchHeaderF24G.Address5;
                objSqlCommand.Parameters.Add("@STATEID", SqlDbType.Int).Value = batchHeaderF24G.StateID;
                objSqlCommand.Parameters.Add("@STDCODE", SqlDbType.VarChar).Value = batchHeaderF24G.STDCode;
                objSqlCommand.Parameters.Add("@PHONENO", SqlDbType.VarChar).Value = batchHeaderF24G.PhoneNumber;
                objSqlCommand.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = batchHeaderF24G.EmailAddress;
                // ResponsiblePersons is dereferenced directly. A header without a responsible
                // person throws here, inside the try, and the whole save, including the delete
                // above, rolls back.
                objSqlCommand.Parameters.Add("@RPNAME", SqlDbType.VarChar).Value = batchHeaderF24G.ResponsiblePersons.PersonName;
                objSqlCommand.Parameters.Add("@RPDESIGNATION", SqlDbType.VarChar).Value = batchHeaderF24G.ResponsiblePersons.Designation;
                objSqlCommand.Parameters.Add("@FINANCIALYEAR", SqlDbType.Int).Value = batchHeaderF24G.FinancialYear;
                objSqlCommand.Parameters.Add("@LASTFINANCIALYEAR", SqlDbType.Int).Value = batchHeaderF24G.LastFinancialYear;
                objSqlCommand.Parameters.Add("@STATUSID", SqlDbType.SmallInt).Value = batchHeaderF24G.StatusID;
                objSqlCommand.Parameters.Add("@LASTAOCATEGORY", SqlDbType.VarChar).Value = batchHeaderF24G.LastAOCategory;
                objSqlCommand.Parameters.Add("@FILLER1", SqlDbType.VarChar).Value = batchHeaderF24G.Filler1;
                objSqlCommand.Parameters.Add("@FILLER2", SqlDbType.VarChar).Value = batchHeaderF24G.Filler2;
                objSqlCommand.Parameters.Add("@FILLER3", SqlDbType.VarChar).Value = batchHeaderF24G.Filler3;
                objSqlCommand.Parameters.Add("@FILLER4", SqlDbType.VarChar).Value = batchHeaderF24G.Filler4;
                objSqlCommand.Parameters.Add("@NUMBEROFTRANSACTIONSCOUNT", SqlDbType.Int).Value = batchHeaderF24G.NumberOfTransactionsCount;
                objSqlCommand.Parameters.Add("@TOTALAMOUNTOFTAXDEDUCTED", SqlDbType.Int).Value = batchHeaderF24G.TotalAmountOfTaxDeducted;
                objSqlCommand.Parameters.Add("@ORIGINALRRRNO", SqlDbType.VarChar).Value = batchHeaderF24G.OriginalRRRNo;
                objSqlCommand.Parameters.Add("@PREVIOUSRRRNO", SqlDbType.VarChar).Value = batchHeaderF24G.PreviousRRRNo;
                objSqlCommand.Parameters.Add("@RRRNO", SqlDbType.VarChar).Value = batchHeaderF24G.RRRNo;
                objSqlCommand.Parameters.Add("@RRRDATE", SqlDbType.SmallDateTime).Value = batchHeaderF24G.RRRDate;
                // The month of transfer voucher is sent a second time as VarChar under its own
                // name, separate from the numeric @MONTHID taken from Period.
                objSqlCommand.Parameters.Add("@MONTHOFTRANSFERVOUCHER", SqlDbType.VarChar).Value = batchHeaderF24G.MonthOfTransferVoucher;
                objSqlCommand.Parameters.Add("@RPADDRESS1", SqlDbType.VarChar).Value = batchHeaderF24G.ResponsiblePersons.Address1;
                objSqlCommand.Parameters.Add("@RPADDRESS2", SqlDbType.VarChar).Value = batchHeaderF24G.ResponsiblePersons.Address2;
                objSqlCommand.Parameters.Add("@RPADDRESS3", SqlDbType.VarChar).Value = batchHeaderF24G.ResponsiblePersons.Address3;
                objSqlCommand.Parameters.Add("@RPADDRESS4", SqlDbType.VarChar).Value = batchHeaderF24G.ResponsiblePersons.Address4;
                objSqlCommand.Parameters.Add("@RPADDRESS5", SqlDbType.VarChar).Value = batchHeaderF24G.ResponsiblePersons.Address5;
                objSqlCommand.Parameters.Add("@RPSTATEID", SqlDbType.Int).Value = batchHeaderF24G.ResponsiblePersons.StateID;
                objSqlCommand.Parameters.Add("@RPPINCODE", SqlDbType.VarChar).Value = batchHeaderF24G.ResponsiblePersons.PinCode;
                objSqlCommand.Parameters.Add("@RPSTDCODE", SqlDbType.VarChar).Value = batchHeaderF24G.ResponsiblePersons.STDCode;
                objSqlCommand.Parameters.Add("@RPPHONENO", SqlDbType.VarChar).Value = batchHeaderF24G.ResponsiblePersons.PhoneNumber;
                objSqlCommand.Parameters.Add("@RPEMAILADDRESS", SqlDbType.VarChar).Value = batchHeaderF24G.ResponsiblePersons.EmailAddress;
                objSqlCommand.Parameters.Add("@RPMOBILENO", SqlDbType.VarChar).Value = batchHeaderF24G.ResponsiblePersons.MobileNumber;
                objSqlCommand.Parameters.Add("@FILLER5", SqlDbType.VarChar).Value = batchHeaderF24G.Filler5;
                objSqlCommand.Parameters.Add("@FORM24QDDOTRANSACTIONSCOUNT", SqlDbType.Int).Value = batchHeaderF24G.Form24QDDOTransactionsCount;
                // Each amount is sent as Int without narrowing to 16 bits, so totals above 32767
                // are stored as they are.
                objSqlCommand.Parameters.Add("@TOTTAXDEDUCTDORCOLLECTDAMTFORM24Q", SqlDbType.Int).Value = batchHeaderF24G.TotTaxDeductdOrCollectdAmtForm24Q;
                objSqlCommand.Parameters.Add("@TOTTAXREMITTEDAMTFORM24Q", SqlDbType.Int).Value = batchHeaderF24G.TotTaxRemittedAmtForm24Q;
                objSqlCommand.Parameters.Add("@FORM26QDDOTRANSACTIONSCOUNT", SqlDbType.Int).Value = batchHeaderF24G.Form26QDDOTransactionsCount;
                objSqlCommand.Parameters.Add("@TOTTAXDEDUCTDORCOLLECTDAMTFORM26Q", SqlDbType.Int).Value = batchHeaderF24G.TotTaxDeductdOrCollectdAmtForm26Q;
                objSqlCommand.Parameters.Add("@TOTTAXREMITTEDAMTFORM26Q", SqlDbType.Int).Value = batchHeaderF24G.TotTaxRemittedAmtForm26Q;
                objSqlCommand.Parameters.Add("@FORM27QDDOTRANSACTIONSCOUNT", SqlDbType.Int).Value = batchHeaderF24G.Form27QDDOTransactionsCount;
                objSqlCommand.Parameters.Add("@TOTTAXDEDUCTDORCOLLECTDAMTFORM27Q", SqlDbType.Int).Value = batchHeaderF24G.TotTaxDeductdOrCollectdAmtForm27Q;
                objSqlCommand.Parameters.Add("@TOTTAXREMITTEDAMTFORM27Q", SqlDbType.Int).Value = batchHeaderF24G.TotTaxRemittedAmtForm27Q;
                objSqlCommand.Parameters.Add("@FORM27EQDDOTRANSACTIONSCOUNT", SqlDbType.Int).Value = batchHeaderF24G.Form27EQDDOTransactionsCount;
                objSqlCommand.Parameters.Add("@TOTTAXDEDUCTDORCOLLECTDAMTFORM27EQ", SqlDbType.Int).Value = batchHeaderF24G.TotTaxDeductdOrCollectdAmtForm27EQ;
                objSqlCommand.Parameters.Add("@TOTTAXREMITTEDAMTFORM27EQ", SqlDbType.Int).Value = batchHeaderF24G.TotTaxRemittedAmtForm27EQ;
                objSqlCommand.Parameters.Add("@PAOREGISTRATIONNUMBER", SqlDbType.VarChar).Value = batchHeaderF24G.PAORegistrationNumber;
                objSqlCommand.Parameters.Add("@COUNTOFDISTINCTDDOTAN", SqlDbType.VarChar).Value = batchHeaderF24G.CountOfDistinctDDOTAN;
                objSqlCommand.Parameters.Add("@TOTALAMOUNTOFTAXREMITTED", SqlDbType.Int).Value = batchHeaderF24G.TotalAmountOfTaxRemitted;
                objSqlCommand.Parameters.Add("@COUNTOFDDORECORDSADDED", SqlDbType.Int).Value = batchHeaderF24G.CountOfDDORecordsAdded;
                objSqlCommand.Parameters.Add("@COUNTOFDDORECORDSUPDATED", SqlDbType.Int).Value = batchHeaderF24G.CountOfDDORecordsUpdated;
                objSqlCommand.Parameters.Add("@COUNTOFDDORECOREDDELETED", SqlDbType.Int).Value = batchHeaderF24G.CountOfDDORecoredDeleted;
                objSqlCommand.Parameters.Add("@RECEIPTNO", SqlDbType.VarChar).Value = batchHeaderF24G.ReceiptNo;
                objSqlCommand.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = batchHeaderF24G.PinCode;
                objSqlCommand.Parameters.Add("@GOVTADDSTATEID", SqlDbType.Int).Value = batchHeaderF24G.GovtAddStateID;
                // @CORRECTIONSTATUS is always 1 for headers saved through this method, whatever
                // status batchHeaderF24G carries.
                objSqlCommand.Parameters.Add("@CORRECTIONSTATUS", SqlDbType.SmallInt).Value = 1;
                objSqlCommand.Parameters.Add("@GOVTADDMAINMINISTRY", SqlDbType.Int).Value = batchHeaderF24G.GovtAddMainMinistry;
                objSqlCommand.Parameters.Add("GOVTADDMINISTRY", SqlDbType.Int).Value = batchHeaderF24G.GovtAddMinistry;
                objSqlCommand.Parameters.Add("GOVTADDOTHERNAME", SqlDbType.VarChar).Value = batchHeaderF24G.GovtAddOtherName;
                #endregion

                // The header save must succeed before Commit. Only then does the earlier delete
                // become permanent together with the new header.
                objSqlCommand.ExecuteNonQuery();
                objTransaction.Commit();

                isSaved = true;
            }
            catch (Exception ex)
            {
                // Rolling back restores the F24G_FVUFile records the delete removed. A failed save
                // therefore does not lose previously saved file data, and the caller sees only
                // false.
                objTransaction.Rollback();
                isSaved = false;
            }
            finally
            {
                //Close the database connection
                if (liveConnection.State != ConnectionState.Closed)
                {
                    // Close runs only if the connection is still open, and Dispose always follows,
                    // so the connection opened at the top is released on both the commit and the
                    // rollback path.
                    liveConnection.Close();
                }
                liveConnection.Dispose();
            }

            return isSaved;
        }

        /// <summary>
        /// This method is used to save the F24G DDOTD and Transaction Details in the F24G_FVUFile Table.
        /// It uses SqlTransaction for data consistency.
        /// </summary>
        /// <param name="DDOTDF24G"></param>
        /// <returns></returns>
        public override bool SaveFVUDDOTDDetailsF24G(eReturnDDOTDF24G DDOTDF24G)
        {
            SqlConnection liveConnection = (SqlConnection)DB.Connection;
            liveConnection.Open();

            // Only one procedure runs inside this transaction, so the commit or rollback covers
            // whatever that procedure writes. Saving many records means one transaction per call.
            SqlTransaction objTransaction = liveConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
            bool isSaved = false;

            try
            {
                SqlCommand objSqlCommand = new SqlCommand();
                objSqlCommand.CommandType = CommandType.StoredProcedure;
                objSqlCommand.Connection = liveConnection;
                objSqlCommand.Transaction = objTransaction;
                // The extended timeout matches the deductor save, giving this procedure 300
                // seconds instead of the default 30.
                objSqlCommand.CommandTimeout = 300;
                objSqlCommand.Parameters.Clear();

                //This SP is used to insert/update the F24G TDS Details(Transaction) in F24G_FVUFile Table.
                objSqlCommand.CommandText = "USP_F24G_SaveFVUTransactionDetailsF24G";
                objSqlCommand.Parameters.Add("@DDODETID", SqlDbType.Int).Value = DDOTDF24G.DDODetId;
                objSqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = DDOTDF24G.BranchID;
                // MonthId is cast to short to match the SmallInt @MONTHID parameter.
                objSqlCommand.Parameters.Add("@MONTHID", SqlDbType.SmallInt).Value = (short)DDOTDF24G.MonthId;
                objSqlCommand.Parameters.Add("@DEDUCTORID", SqlDbType.Int).Value = DDOTDF24G.DeductorID;
                objSqlCommand.Parameters.Add("@DEDUCTORNAME", SqlDbType.VarChar).Value = DDOTDF24G.DeductorName;
                objSqlCommand.Parameters.Add("@RECORDTYPE", SqlDbType.VarChar).Value = DDOTDF24G.RecordType;
                objSqlCommand.Parameters.Add("@BATCHNUMBER", SqlDbType.Int).Value = DDOTDF24G.BatchNumber;
                objSqlCommand.Parameters.Add("@REVISIONMODE", SqlDbType.VarChar).Value = DDOTDF24G.RevisionMode;
                // The serial number is part of the key, with branch, month, deductor and form.
                // GetCorrDDOTransactionDetRecord and RemoveCorrTransactionDetail address a single
                // detail row by the same key.
                objSqlCommand.Parameters.Add("@TDSERIALNO", SqlDbType.Int).Value = DDOTDF24G.TDSerialNo;
                objSqlCommand.Parameters.Add("@FILLER6", SqlDbType.VarChar).Value = DDOTDF24G.Filler6;
                objSqlCommand.Parameters.Add("@TAN", SqlDbType.VarChar).Value = DDOTDF24G.TAN;
                objSqlCommand.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = DDOTDF24G.Address1;
                objSqlCommand.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = DDOTDF24G.Address2;
                objSqlCommand.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = DDOTDF24G.Address3;
                objSqlCommand.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = DDOTDF24G.Address4;
                objSqlCommand.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = DDOTDF24G.Address5;
                objSqlCommand.Parameters.Add("@STATEID", SqlDbType.Int).Value = DDOTDF24G.StateID;
                objSqlCommand.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = DDOTDF24G.PinCode;
                objSqlCommand.Parameters.Add("@TOTALTDSTCSAMTDEDUCTED", SqlDbType.Int).Value = DDOTDF24G.TotalTdsTcsAmtDeducted;
                objSqlCommand.Parameters.Add("@FILLER7", SqlDbType.VarChar).Value = DDOTDF24G.Filler7;
                objSqlCommand.Parameters.Add("@GOVTADDDDOREGNNO", SqlDbType.VarChar).Value = DDOTDF24G.GovtAddDDORegnNo;
                objSqlCommand.Parameters.Add("@GOVTADDDDOCODE", SqlDbType.VarChar).Value = DDOTDF24G.GovtAddDDOCode;
                objSqlCommand.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = DDOTDF24G.EmailAddress;
                objSqlCommand.Parameters.Add("@TOTALTDSTCSAMTREMITTED", SqlDbType.Int).Value = DDOTDF24G.TotalTdsTcsAmtRemitted;
                objSqlCommand.Parameters.Add("@FORMTYPE", SqlDbType.VarChar).Value = DDOTDF24G.FormType;
                objSqlCommand.Parameters.Add("@DDOMAPPINGUPDATE", SqlDbType.VarChar).Value = DDOTDF24G.DDOMappingUpdate;
                objSqlCommand.Parameters.Add("@DDOSERIALNO", SqlDbType.Int).Value = DDOTDF24G.DDOSerialNo;
                objSqlCommand.Parameters.Add("@FILLER8", SqlDbType.VarChar).Value = DDOTDF24G.Filler8;
                objSqlCommand.Parameters.Add("@FILLER9", SqlDbType.VarChar).Value = DDOTDF24G.Filler9;
                objSqlCommand.Parameters.Add("@FILLER10", SqlDbType.VarChar).Value = DDOTDF24G.Filler10;
                objSqlCommand.Parameters.Add("@FILLER11", SqlDbType.VarChar).Value = DDOTDF24G.Filler11;
                objSqlCommand.Parameters.Add("@FILLER12", SqlDbType.VarChar).Value = DDOTDF24G.Filler12;
                objSqlCommand.Parameters.Add("@FILLER13", SqlDbType.VarChar).Value = DDOTDF24G.Filler13;
                objSqlCommand.Parameters.Add("@FILLER14", SqlDbType.VarChar).Value = DDOTDF24G.Filler14;
                objSqlCommand.Parameters.Add("@FILLER15", SqlDbType.VarChar).Value = DDOTDF24G.Filler14;
                objSqlCommand.Parameters.Add("@TRANSACTIONDETAILRECHASH", SqlDbType.VarChar).Value = DDOTDF24G.TransactionDetailRecHash;
                // @CORRECTIONSTATUS is always 1 here, as in the header save, regardless of the
                // record's own status.
                objSqlCommand.Parameters.Add("@CORRECTIONSTATUS", SqlDbType.SmallInt).Value = 1;
                objSqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = DDOTDF24G.FormId;

                // The result of ExecuteNonQuery is ignored. The record counts as saved whenever
                // the procedure completes without throwing.
                objSqlCommand.ExecuteNonQuery();
                objTransaction.Commit();

                isSaved = true;
            }
            catch (Exception ex)
            {
                // Any failure rolls back and returns false rather than throwing, including a null
                // DDOTDF24G dereferenced inside the try.
                objTransaction.Rollback();
                isSaved = false;
            }
            finally
            {
                //Close the database connection
                if (liveConnection.State != ConnectionState.Closed)
                {
                    // The connection is closed only if it is still open, then always disposed,
                    // matching the other two transactional methods.
                    liveConnection.Close();
                }
                liveConnection.Dispose();
            }

            return isSaved;
        }



        /// <summary>
        /// This method is used to get the DDO Details From Correcttion DDOTD.
        /// </summary>
        /// <param name="startRow">Used to specify where to Start the rows returned.</param>
        /// <param name="pageSize">Used to specify the pageSize (Number of rows to be returned).</param>
        /// <param name="month">Used to specify which month records to be returned.</param>
        /// <param name="branchID">Used to specify which Branch records to be returned.</param>
        /// <returns></returns>
        public override List<eReturnDDOTDF24G> GetDDODetailsFrmCorrDDODTLS(int startRow, int pageSize, int month, int branchID)
        {
            List<eReturnDDOTDF24G> DDOTDList = null;

            DbCommand ddoTDDetailsCommand = new SqlCommand()
            {
                CommandText = "USP_F24G_GetCorrDDODEDUCTORDetails",
                CommandType = CommandType.StoredProcedure
            };

            ddoTDDetailsCommand.Parameters.Add(new SqlParameter("@StartRow", startRow));
            ddoTDDetailsCommand.Parameters.Add(new SqlParameter("@PageSize", pageSize));
            ddoTDDetailsCommand.Parameters.Add(new SqlParameter("@MONTHID", month));
            ddoTDDetailsCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            // The reader goes to the mapper without a null check, so the mapper receives null
            // whenever DB returns no reader. Only the close below guards against null.
            DbDataReader ddoTDDetailsReader = DB.GetDataReader(ddoTDDetailsCommand);
            DDOTDList = GetDeductorsFromDataReader(ddoTDDetailsReader);

            if (ddoTDDetailsReader != null)
            {
                ddoTDDetailsReader.Close();
                ddoTDDetailsReader.Dispose();
            }
            // The command is disposed after the reader, so the reader is finished with before its
            // command is released.
            ddoTDDetailsCommand.Dispose();

            return DDOTDList;
        }

        /// <summary>
        /// This method is used to get the AcknowledgementNo and RRDate for Correction.
        /// </summary>
        /// <param name="branchID">Used to specify the current BranchID.</param>
        /// <param name="monthId">Used to specify the current MonthID.</param>
        /// <returns></returns>
        public override AcknowledgementF24G GetAcknowledgementNoForCorr(int branchID, int monthId, int financialYear)
        {
            AcknowledgementF24G acknowledgementF24G = null;

            SqlCommand cmdAcknowledgementDetails = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F24G_GetF24GAcknowledgementNoForCorr"
            };
            cmdAcknowledgementDetails.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmdAcknowledgementDetails.Parameters.Add("@MONTHID", SqlDbType.Int).Value = monthId;

            // This overload takes financialYear alongside the command. The same overload is used
            // by GetAcknowledgementReviseNumber, GetF24GCorrDDODetails and
            // GetCorrectionEReturnBatchHeaderF24G.
            DbDataReader dtrAcknowledgementDetails = DB.GetDataReader(cmdAcknowledgementDetails, financialYear);

            if (dtrAcknowledgementDetails != null)
            {
                // Only the first row is mapped. An empty result leaves the method returning null.
                if (dtrAcknowledgementDetails.Read())
                    acknowledgementF24G = GetAcknowledgementFromReader(dtrAcknowledgementDetails);
            }

            if (dtrAcknowledgementDetails != null)
            {
                dtrAcknowledgementDetails.Close();
                dtrAcknowledgementDetails.Dispose();
            }

            cmdAcknowledgementDetails.Dispose();

            return acknowledgementF24G;
        }

        /// <summary>
        /// This method is used to get the required information from the reader for Revise Details.
        /// </summary>
        /// <param name="branchID">Used to specify the current BranchID</param>
        /// <param name="monthId">Used to specify the current MonthID</param>
        /// <param name="reviseNumber">Takes the Revised Number of the Acknowledgement</param>
        /// <returns>Returns the Revice Details.</returns>
        public override AcknowledgementDetailsF24G GetAcknowledgementReviseNumber(int branchID, int monthId, int reviseNumber, int financialYear)
        {
            AcknowledgementDetailsF24G acknowledgementDetails = null;

            SqlCommand cmdAcknowledgementDetails = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F24G_GetF24GPreviousAcknowlegementNumber"
            };
            cmdAcknowledgementDetails.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            // Unlike GetCorrectionDetails and GetAcknowledgementNoForCorr, this call binds
            // @MONTHID as SmallInt.
            cmdAcknowledgementDetails.Parameters.Add("@MONTHID", SqlDbType.SmallInt).Value = monthId;
            cmdAcknowledgementDetails.Parameters.Add("@REVISENUMBER", SqlDbType.Int).Value = reviseNumber;

            DbDataReader dtrAcknowledgementDetails = DB.GetDataReader(cmdAcknowledgementDetails, financialYear);

            if (dtrAcknowledgementDetails != null)
            {
                if (dtrAcknowledgementDetails.Read())
                {
                    acknowledgementDetails = GetAcknowledgementReviseNumberFromReader(dtrAcknowledgementDetails);
                }
            }

            if (dtrAcknowledgementDetails != null)
            {
                dtrAcknowledgementDetails.Close();
                dtrAcknowledgementDetails.Dispose();
            }

            cmdAcknowledgementDetails.Dispose();

            return acknowledgementDetails;
        }

        /// <summary>
        /// This method is used to get the C1Y Statement Details for Correction Print.
        /// </summary>
        /// <param name="branchID">Used to specify the BranchID.</param>
        /// <param name="monthId">Used to specify the Month.</param>
        /// <returns></returns>
        public override CorrectionSummaryF24G GetC1YStatement(int branchID, int monthId)
        {
            CorrectionSummaryF24G correctionSummaryF24G = null;

            SqlCommand cmdCorrSummary = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F24G_GetF24GC1YStatement"
            };
            cmdCorrSummary.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmdCorrSummary.Parameters.Add("@MONTHID", SqlDbType.SmallInt).Value = monthId;

            // This call uses the DB.GetDataReader overload without a financial year.
            DbDataReader dtrCorrSummary = DB.GetDataReader(cmdCorrSummary);

            if (dtrCorrSummary != null)
            {
                if (dtrCorrSummary.Read())
                    correctionSummaryF24G = GetCorrectionSummaryFromReader(dtrCorrSummary);
            }

            if (dtrCorrSummary != null)
            {
                dtrCorrSummary.Close();
                dtrCorrSummary.Dispose();
            }

            cmdCorrSummary.Dispose();

            return correctionSummaryF24G;
        }

        /// <summary>
        /// This method is used to get the CORR_eReturnBatchHeaderF24G.
        /// </summary>
        /// <param name="branchId">Specifies the BranchId.</param>
        /// <param name="monthId">Specifies the MonthId.</param>
        /// <returns></returns>
        public override List<eReturnBatchHeaderF24G> GetCorrDeductorDetailsF24G(int branchId, int monthId)
        {
            List<eReturnBatchHeaderF24G> eReturnBatchHeaders = null;
            DbCommand command = new SqlCommand() { CommandText = "USP_F24G_GetF24GCorrDeductorDetails", CommandType = CommandType.StoredProcedure };

            SqlParameter[] batchHeaderParameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID",branchId),
                new SqlParameter("@MONTHID",monthId)
            };

            command.Parameters.AddRange(batchHeaderParameters);

            DbDataReader batchReader = DB.GetDataReader(command);

            eReturnBatchHeaders = GetCorrDeductorCollection(batchReader);

            if (batchReader != null)
            {
                // Dispose on a DbDataReader already closes it, so the Close that follows has
                // nothing left to release.
                batchReader.Dispose();
                batchReader.Close();
            }

            command.Dispose();

            return eReturnBatchHeaders;
        }

        /// <summary>
        /// This method is used to save the CORR_DEDUCTOR details.
        /// </summary>
        /// <param name="deductorCorrectionDetail"></param>
        /// <returns></returns>
                  #region SAVE CORR DEDUCTOR
        public override int SaveCorrDeductorDetail(eReturnBatchHeaderF24G deductorCorrectionDetail)
        {
            int returnValue = 0;
            DbCommand command = new SqlCommand() { CommandText = "USP_F24G_SaveF24GCorrDeductorDetail", CommandType = CommandType.StoredProcedure };

            // ResponsiblePersons is read for thirteen parameters, so a null ResponsiblePersons
            // throws NullReferenceException while this array is built, before any database call.
            // Any null string field gives a parameter whose null Value SqlClient does not send, so
            // the procedure needs a default for it.
            SqlParameter[] insParameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID",deductorCorrectionDetail.BranchID),
                new SqlParameter("@MONTHID",deductorCorrectionDetail.MonthId),

                new SqlParameter("@DEDUCTORID",deductorCorrectionDetail.DeductorID),
                new SqlParameter("@DEDUCTORNAME",deductorCorrectionDetail.DeductorName),
                new SqlParameter("@ADDRESS1",deductorCorrectionDetail.Address1),
                new SqlParameter("@ADDRESS2",deductorCorrectionDetail.Address2),
                new SqlParameter("@ADDRESS3",deductorCorrectionDetail.Address3),
                new SqlParameter("@ADDRESS4",deductorCorrectionDetail.Address4),
                new SqlParameter("@ADDRESS5",deductorCorrectionDetail.Address5),
                new SqlParameter("@PINCODE",deductorCorrectionDetail.PinCode),
                new SqlParameter("@STATEID",deductorCorrectionDetail.StateID),
                new SqlParameter("@STDCODE",deductorCorrectionDetail.STDCode),
                new SqlParameter("@PHONENO",deductorCorrectionDetail.PhoneNumber),
                new SqlParameter("@EMAILADDRESS",deductorCorrectionDetail.EmailAddress),
                new SqlParameter("@STATUSID", deductorCorrectionDetail.StatusID),
                new SqlParameter("@GOVTADDMAINMINISTRY",deductorCorrectionDetail.GovtAddMainMinistry),
                new SqlParameter("@GOVTADDMINISTRY",deductorCorrectionDetail.GovtAddMinistry),
                new SqlParameter("@GOVTADDOTHERNAME",deductorCorrectionDetail.GovtAddOtherName),
                
                new SqlParameter("@RPNAME",deductorCorrectionDetail.ResponsiblePersons.PersonName),
                new SqlParameter("@RPDESIGNATION",deductorCorrectionDetail.ResponsiblePersons.Designation),
                new SqlParameter("@RPADDRESS1",deductorCorrectionDetail.ResponsiblePersons.Address1),
                new SqlParameter("@RPADDRESS2",deductorCorrectionDetail.ResponsiblePersons.Address2),
                new SqlParameter("@RPADDRESS3",deductorCorrectionDetail.ResponsiblePersons.Address3),
                new SqlParameter("@RPADDRESS4",deductorCorrectionDetail.ResponsiblePersons.Address4),
                new SqlParameter("@RPADDRESS5",deductorCorrectionDetail.ResponsiblePersons.Address5),
                new SqlParameter("@RPSTATEID",deductorCorrectionDetail.ResponsiblePersons.StateID),
                new SqlParameter("@RPPINCODE",deductorCorrectionDetail.ResponsiblePersons.PinCode),
                new SqlParameter("@RPSTDCODE",deductorCorrectionDetail.ResponsiblePersons.STDCode),
                new SqlParameter("@RPPHONENO",deductorCorrectionDetail.ResponsiblePersons.PhoneNumber),
                new SqlParameter("@RPMOBILENO",deductorCorrectionDetail.ResponsiblePersons.MobileNumber),
                new SqlParameter("@RPEMAILADDRESS",deductorCorrectionDetail.ResponsiblePersons.EmailAddress),
                new SqlParameter("@CORRECTIONSTATUS", (int)deductorCorrectionDetail.CorrectionStatus)
            };

            command.Parameters.AddRange(insParameters);

            returnValue = Common.ConvertToInt(DB.ExecuteNonQuery(command));

            command.Dispose();

            return returnValue;
        }
        #endregion

        /// <summary>
        /// This method is used to Undo the DDO CorrDeductorChanges.
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public override bool UndoF24GCorrDeductorChanges(int branchId, int monthId)
        {
            bool returnValue = false;

            DbCommand command = new SqlCommand()
            {
                CommandText = "USP_F24G_UndoF24GCorrDeductorChanges",
                CommandType = CommandType.StoredProcedure
            };

            SqlParameter[] selectParameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID",branchId),
                new SqlParameter("@MONTHID",monthId),
            };

            command.Parameters.AddRange(selectParameters);
            returnValue = DB.ExecuteNonQuery(command) > 0;

            command.Dispose();

            return returnValue;
        }

        /// <summary>
        /// This method is used to get the Number of duductor.
        /// </summary>
        /// <param name="branchID"></param>
        ///  /// <param name="monthId"></param>
        /// <returns></returns>
        public override int GetF24GDeductorChangesCount(int branchID, int monthId)
        {
            int returnValue = 0;

            DbCommand command = new SqlCommand()
            {
                CommandText = "USP_F24G_GetF24GDeductorChangesCount",
                CommandType = CommandType.StoredProcedure
            };

            SqlParameter[] selectParameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID",branchID),
                new SqlParameter("@MONTHID", monthId)
            };

            command.Parameters.AddRange(selectParameters);
            returnValue = Common.ConvertToInt(DB.ExecuteScalar(command));
            command.Dispose();

            return returnValue;
        }

        /// <summary>
        /// This method is used to get the DDOTransactions From CORR_DDOTransactionDetails.
        /// </summary>
        /// <param name="startRow">Used to specify where to Start the rows returned.</param>
        /// <param name="pageSize">Used to specify the pageSize (Number of rows to be returned).</param>
        /// <param name="branchId">Used to specify whether to return based on BranchId.</param>
        /// <param name="monthId">Used to specify whether to return based on MonthId.</param>
        /// <returns></returns>
        public override List<eReturnDDOTDF24G> GetCorrDDOTransactionDetAddedRec(int startRow, int pageSize, int branchId, int monthId, string updatedItems, string deletedItems)
        {
            List<eReturnDDOTDF24G> corrDDOTransactionDetCollection = null;

            DbCommand command = new SqlCommand()
            {
                CommandText = "USP_F24G_GetCORRDDOTransactionDetail",
                CommandType = CommandType.StoredProcedure
            };

            command.Parameters.Add(new SqlParameter("@StartRow", startRow));
            command.Parameters.Add(new SqlParameter("@PageSize", pageSize));
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            command.Parameters.Add(new SqlParameter("@MONTHID", monthId));
            command.Parameters.Add(new SqlParameter("@UPDATEDITEMS", updatedItems));
            command.Parameters.Add(new SqlParameter("@DELETEDITEMS", deletedItems));

            // The reader goes to the mapping helper without a null check. Release is guarded
            // below.
            DbDataReader eReturnDDOTDReader = DB.GetDataReader(command);

            corrDDOTransactionDetCollection = GetCorrDDOTransactionDetAddedRecfrmReader(eReturnDDOTDReader);

            if (eReturnDDOTDReader != null)
            {
                eReturnDDOTDReader.Close();
                eReturnDDOTDReader.Dispose();
            }
            command.Dispose();

            return corrDDOTransactionDetCollection;
        }

        /// <summary>
        /// This method is used to get the No Of Transaction Details.
        /// </summary>
        /// <param name="branchId">Specifies the BranchId.</param>
        /// <param name="monthId">Specifies the MonthId.</param>
        /// <returns></returns>
        public override int GetCorrDDOTransactionDetCount(int branchId, int monthId, string updatedItems, string deletedItems)
        {
            int returnValue = 0;

            DbCommand command = new SqlCommand()
            {
                CommandText = "USP_F24G_GETCORRDDOTRANSACTIONDETAILCOUNT",
                CommandType = CommandType.StoredProcedure
            };

            SqlParameter[] selectParameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID",branchId),
                new SqlParameter("@MONTHID",monthId),
                new SqlParameter("@UPDATEDITEMS",updatedItems),
                new SqlParameter("@DELETEDITEMS",deletedItems)
            };

            command.Parameters.AddRange(selectParameters);
            // The count is the first column of the first row, passed through Common.ConvertToInt.
            returnValue = Common.ConvertToInt(DB.ExecuteScalar(command));
            command.Dispose();

            return returnValue;
        }

        
        /// <summary>
        /// This method is used to get the CORR_DDOTransactionDetails based on SerialID.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        /// <param name="serialNo"></param>
        /// <returns></returns>
        public override eReturnDDOTDF24G GetCorrDDOTransactionDetRecord(int branchID, int monthId, int deductorId, int serialNo, int formId)
        {
            eReturnDDOTDF24G ddoTDC = null;

            DbCommand command = new SqlCommand()
            {
                CommandText = "USP_F24G_GetCORRTransactionDet",
                CommandType = CommandType.StoredProcedure
            };

            SqlParameter[] selectParameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID",branchID),
                new SqlParameter("@MONTHID",monthId),
                new SqlParameter("@DEDUCTORID",deductorId),
                new SqlParameter("@TDSERIALNO",serialNo),
                new SqlParameter("@FORMID", formId)
            };

            command.Parameters.AddRange(selectParameters);

            DbDataReader reader = DB.GetDataReader(command);

            if (reader != null)
            {
                // The five key parts are expected to identify a single row; if several match, only
                // the first is used.
                if (reader.Read())
                {
                    ddoTDC = GetCorrDDOTrasactionDetRec(reader);
                }
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();

            return ddoTDC;
        }

        /// <summary>
        /// This method is used to save the updated DDO CORRTransactionDetails.
        /// </summary>
        /// <param name="DDOTDF24G"></param>
        /// <returns></returns>
        public override int SaveCorrUpdatedDDOTransactionDetails(eReturnDDOTDF24G DDOTDF24G)
        {
            try
            {
                int returnValue = 0;
                DbCommand command = new SqlCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_F24G_SaveUpdatedCorrTransactionDetails";

                // The remitted total is converted to double, so SqlClient infers a Float parameter
                // for it. Other numeric fields here keep their own inferred types. Strings again
                // become NVarChar parameters.
                SqlParameter[] updtParametersDDOTransactionDet = new SqlParameter[]
                {
                    new SqlParameter("@FORMTYPE",DDOTDF24G.FormType),
                    new SqlParameter("@BRANCHID ", DDOTDF24G.BranchId),
                    new SqlParameter("@MONTHID",DDOTDF24G.MonthId),
                       new SqlParameter("@DEDUCTORID",DDOTDF24G.DeductorId),
                    new SqlParameter("@DEDUCTORNAME",DDOTDF24G.DeductorName),
                    new SqlParameter("@TAN",DDOTDF24G.TAN),
                    new SqlParameter("@ADDRESS1",DDOTDF24G.Address1),
                    new SqlParameter("@ADDRESS2",DDOTDF24G.Address2),
                    new SqlParameter("@ADDRESS3",DDOTDF24G.Address3),
                    new SqlParameter("@ADDRESS4",DDOTDF24G.Address4),
                    new SqlParameter("@ADDRESS5",DDOTDF24G.Address5),
                    new SqlParameter("@STATEID",DDOTDF24G.StateID),
                    new SqlParameter("@PINCODE",DDOTDF24G.PinCode),
                    new SqlParameter("@TOTALTDSTCSAMTDEDUCTED",DDOTDF24G.TotalTdsTcsAmtDeducted),
                    new SqlParameter("@GOVTADDDDOREGNNO",DDOTDF24G.GovtAddDDORegnNo),
                    new SqlParameter("@GOVTADDDDOCODE",DDOTDF24G.GovtAddDDOCode),
                    new SqlParameter("@EMAILADDRESS",DDOTDF24G.EmailAddress),
                    new SqlParameter("@TOTALTDSTCSAMTREMITTED", Convert.ToDouble(DDOTDF24G.TotalTdsTcsAmtRemitted)),
                    new SqlParameter("@FORMID", DDOTDF24G.FormId),
                    new SqlParameter("@CORRECTIONSTATUS",DDOTDF24G.CorectionStatus)
                };

                command.Parameters.AddRange(updtParametersDDOTransactionDet);
                // The command is disposed only on the success path. When an exception occurs, the
                // catch returns 0 before this line runs.
                returnValue = DB.ExecuteNonQuery(command);

                command.Dispose();

                return returnValue;
            }
            catch (Exception dataLayerException)
            {
                return 0;
            }
        }

        /// <summary>
        /// This method is used to remove the CORR_Transaction Details from the CORR_DDOTransactionDetails.
        /// </summary>
        /// <returns></returns>
        public override int RemoveCorrTransactionDetail(int branchID, int monthId, int TDSlNo, int deductoId, int correctionStatus, int formId)
        {
            int returnValue = -1;
            DbCommand command = new SqlCommand()
            {
                CommandText = "USP_F24G_RemoveCorrTransactionDetail",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] selectParameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID",branchID),
                new SqlParameter("@MONTHID", monthId),
                new SqlParameter("@TDSERIALNO", TDSlNo),
                new SqlParameter("@DEDUCTORID", deductoId),
                new SqlParameter("@CORRECTIONSTATUS",correctionStatus),
                new SqlParameter("@FORMID", formId)
            };

            command.Parameters.AddRange(selectParameters);
            // The initial -1 is replaced by this assignment on every path that returns normally.
            // If the call throws, the exception propagates instead.
            returnValue = Common.ConvertToInt(DB.ExecuteScalar(command));
            command.Dispose();

            return returnValue;
        }

        /// <summary>
        /// This method is used to get the UpdatedCorrDDODetailsSlNos.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public override string GetUpdatedCorrDDODetailsSlNos(int branchID, int monthId)
        {
            DbCommand command = new SqlCommand()
            {
                CommandText = "USP_F24G_GetUpdatedDDODetailsSlNos",
                CommandType = CommandType.StoredProcedure
            };

            SqlParameter[] UpdatedDDODetailsSlNosParameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID",branchID),
                new SqlParameter("@MONTHID", monthId)
            };

            command.Parameters.AddRange(UpdatedDDODetailsSlNosParameters);

            return Convert.ToString(DB.ExecuteScalar(command));
        }

        /// <summary>
        /// This method is used to get DDO TransactionDetails for Deductor Correction(F24G) File Genaration.
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public override List<eReturnDDOTDF24G> GetF24GCorrDDODetails(int branchId, int monthId, int financialYear)
        {
            List<eReturnDDOTDF24G> eReturnDDOTransactionDets = null;

            DbCommand command = new SqlCommand()
            {
                CommandText = "USP_F24G_GetCorrDDOTransactionDetails",
                CommandType = CommandType.StoredProcedure
            };

            command.Parameters.Add(new SqlParameter("@MONTHID", monthId));
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchId));

            // The reader goes to the mapper without a null check. The close below is guarded
            // separately.
            DbDataReader dtReader = DB.GetDataReader(command, financialYear);

            eReturnDDOTransactionDets = GetCorrTrnasactionDetailsFrmDataReader(dtReader);

            if (dtReader != null)
            {
                dtReader.Close();
                dtReader.Dispose();
            }
            command.Dispose();

            return eReturnDDOTransactionDets;
        }

        /// <summary>
        /// This method is used to get the CorrectionActualEReturnBatchHeader table.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="MonthID"></param>
        /// <returns></returns>
        public override eReturnBatchHeaderF24G GetCorrectionEReturnBatchHeaderF24G(int branchID, string MonthID, int financialYear)
        {
            eReturnBatchHeaderF24G eReturnBatchHeader = new eReturnBatchHeaderF24G();

            DbCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F24G_GetCorrBatchHeadrDeductorAndResponsiblePerson"
            };

            // Because MonthID is a string here, it is inferred as an NVarChar parameter, unlike
            // the int month keys elsewhere in this class.
            SqlParameter[] batchHeaderParameters = new SqlParameter[]
            {
                new SqlParameter("@BranchID", branchID),
                new SqlParameter("@MONTHID", MonthID)
            };
            command.Parameters.AddRange(batchHeaderParameters);

            DbDataReader dtrReader = DB.GetDataReader(command, financialYear);

            eReturnBatchHeader = GetCorrectioneReturnBathchHeaderFromReaderF24G(dtrReader);

            if (dtrReader != null)
            {
                dtrReader.Close();
                dtrReader.Dispose();
            }

            command.Dispose();

            return eReturnBatchHeader;
        }

        /// <summary>
        /// This method is used to Check For Completed Correction F24G Statements.
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public override bool CheckForCorrectionStatementsF24G(int branchId, int monthId)
        {
            bool isAvailable;

            DbCommand command = new SqlCommand()
            {
                CommandText = "USP_F24G_CheckForCorrectionStatements",
                CommandType = CommandType.StoredProcedure
            };

            command.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            command.Parameters.Add(new SqlParameter("@MONTHID", monthId));

            isAvailable = Common.ConvertToInt(DB.ExecuteScalar(command)) > 0;

            command.Dispose();

            return isAvailable;
        }

        /// <summary>
        /// This method is used to compare with actual C2Y and will results correction C2Y details
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public override List<CorrectionSummaryF24G> GetTransactionDetailsStatement(int branchID, int monthId)
        {
            List<CorrectionSummaryF24G> correctionSummaryF24GList = null;

            SqlCommand cmdCorrSummary = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F24G_GetTransactionDetailsStatement"
            };
            cmdCorrSummary.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmdCorrSummary.Parameters.Add("@MONTHID", SqlDbType.Int).Value = monthId;

            DbDataReader dtrCorrSummary = DB.GetDataReader(cmdCorrSummary);

            correctionSummaryF24GList = GetCorrectionSummaryListFromReader(dtrCorrSummary);

            if (dtrCorrSummary != null)
            {
                dtrCorrSummary.Close();
                dtrCorrSummary.Dispose();
            }

            cmdCorrSummary.Dispose();

            return correctionSummaryF24GList;
        }

        /// <summary>
        /// This method is to call Final Update.
        /// </summary>
        /// <param name="branchId">BranchID</param>
        /// <param name="monthId">MonthId</param>
        /// <param name="typeofCorrection">Typeofcorrection.</param>
        /// <returns></returns>
        public override int FinalUpdate(int branchId, int monthId, int typeofCorrection)
        {
            SqlCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F24G_FinalUpdate"
            };
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
            command.Parameters.Add("@MONTHID", SqlDbType.SmallInt).Value = monthId;
            // typeofCorrection is forwarded unchanged as an Int. Its meaning is defined by the
            // procedure.
            command.Parameters.Add("@TYPEOFCORRECTION", SqlDbType.Int).Value = typeofCorrection;

            return Common.ConvertToInt(DB.ExecuteScalar(command));
        }

        /// <summary>
        /// This Method Is Used to Update Correction Cancel=1
        /// </summary>
        /// <param name="DDOTDF24G"></param>
        public override void UpdateCorrectionCancel(eReturnDDOTDF24G DDOTDF24G)
        {
            try
            {
                int returnValue = 0;
                DbCommand command = new SqlCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_F24G_UpdateCorrectionCancel";

                SqlParameter[] updtParametersDDOTransactionDet = new SqlParameter[]
                {
                    new SqlParameter("@BRANCHID", DDOTDF24G.BranchId),
                    new SqlParameter("@MONTHID",DDOTDF24G.MonthId),

                };
                command.Parameters.AddRange(updtParametersDDOTransactionDet);
                // The row count is stored but never returned, because the method is void.
                returnValue = DB.ExecuteNonQuery(command);
                command.Dispose();
            }
            catch (Exception dataLayerException)
            {
                throw;
            }
        }

        #region SAVE CORRECTION DETAILS
        /// <summary>
        /// This method is used to save the CorrectionDetails table.
        /// </summary>
        /// <param name="correctionDetailsF24G"></param>
        /// <returns></returns>
        public override int SaveCorrectionDetails(CorrectionDetailsF24G correctionDetailsF24G)
        {
            SqlCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F24G_SaveF24GCorrectionDetails"
            };

            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = correctionDetailsF24G.BranchID;
            command.Parameters.Add("@MONTHID", SqlDbType.SmallInt).Value = correctionDetailsF24G.MonthID;
            command.Parameters.Add("@REVISENUMBER", SqlDbType.Int).Value = correctionDetailsF24G.ReviseNumber;
            command.Parameters.Add("@ISVALIDCORRERETURN", SqlDbType.Bit).Value = correctionDetailsF24G.IsValidCorrEReturn;
            command.Parameters.Add("@ISFINALUPDATE", SqlDbType.Bit).Value = correctionDetailsF24G.IsFinalUpdate;
            command.Parameters.Add("@ISCANCELLED", SqlDbType.Bit).Value = correctionDetailsF24G.IsCancelled;
            command.Parameters.Add("@ACKNO", SqlDbType.VarChar).Value = correctionDetailsF24G.AcknowledgementNo;
            command.Parameters.Add("@PREACKNO", SqlDbType.VarChar).Value = correctionDetailsF24G.ReviseRRNo;
            command.Parameters.Add("@ACKFILEDDATE", SqlDbType.SmallDateTime).Value = correctionDetailsF24G.AcknowledgeFiledDate;
            command.Parameters.Add("@FILEDDATE", SqlDbType.SmallDateTime).Value = correctionDetailsF24G.FiledDate;

            return Common.ConvertToInt(DB.ExecuteScalar(command));
        }
        #endregion

        #region UPDATE CORRECTION DETAILS
        /// <summary>
        /// This method is used to update the CorrectionDetails table.
        /// </summary>
        /// <param name="correctionDetails"></param>
        /// <returns></returns>
        public override bool UpdateCorrectionDetails(CorrectionDetailsF24G correctionDetails)
        {
            SqlCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F24G_UpdateCorrectionDetails"
            };

            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = correctionDetails.BranchID;
            // @MONTHID is bound as Int here, while SaveCorrectionDetails binds the same field as
            // SmallInt.
            command.Parameters.Add("@MONTHID", SqlDbType.Int).Value = correctionDetails.MonthID;
            command.Parameters.Add("@REVISENUMBER", SqlDbType.Int).Value = correctionDetails.ReviseNumber;
            command.Parameters.Add("@ISVALIDCORRERETURN", SqlDbType.Bit).Value = correctionDetails.IsValidCorrEReturn;
            command.Parameters.Add("@ISFINALUPDATE", SqlDbType.Bit).Value = correctionDetails.IsFinalUpdate;
            command.Parameters.Add("@ISCANCELLED", SqlDbType.Bit).Value = correctionDetails.IsCancelled;

            return DB.ExecuteNonQuery(command) > 0;
        }
        #endregion
    }
}
