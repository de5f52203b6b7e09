/*
 * Stores, removes and reads a branch's OLTAS challan list on SQL Server. SaveOLTASChallanList
 * replaces the list inside one transaction, deleting and then saving, so a failure leaves the old
 * rows in place. DeleteExistingOLTASChallanList runs only the delete, and GetOLTASChallanList
 * reads through DB.GetDataSet. The two write methods open a connection from DB.Connection, turn
 * exceptions from their commands into false, and close and dispose that connection themselves.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Microsoft SQL Server specific implementation of <see cref="OLTASChallanDAO"/>.
    /// </summary>
    public class SqlOLTASChallan : OLTASChallanDAO
    {
        /// <summary>
        /// SaveOLTASChallanList
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="finYear"></param>
        /// <param name="challans"></param>
        /// <returns></returns>
        public override bool SaveOLTASChallanList(int branchID, string finYear, string challans,System.DateTime AsOnDate)
        {
            // The cast uses as, so a connection that is not a SqlConnection becomes null and Open
            // throws. This method owns the connection and disposes it in finally.
            SqlConnection sqlConnection = DB.Connection as SqlConnection;
            sqlConnection.Open();
            // Open and BeginTransaction sit outside the try, so failures there throw to the caller
            // instead of returning false. ReadUncommitted lets this transaction read other
            // transactions' uncommitted rows; the delete and save still commit or roll back
            // together.
            SqlTransaction sqlTransaction = sqlConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
            bool success = false;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = sqlConnection;
                cmd.Transaction = sqlTransaction;

                // The existing challans are deleted on this connection, inside the same transaction.
                cmd.CommandText = "USP_TDS_DeleteExistingOLTASChallan";
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                // Both procedures use one command object bound to this connection and transaction.
                cmd.ExecuteNonQuery();

                // Parameters are cleared because the command is reused; otherwise the old
                // @BRANCHID would be sent a second time.
                cmd.Parameters.Clear();
                cmd.CommandText = "USP_TDS_SAVEOLTASCHALLANS";
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                // The whole challan list travels as one string in @RECORD, with AsOnDate as
                // @ASONDATE.
                cmd.Parameters.Add(new SqlParameter("@RECORD", challans));
                cmd.Parameters.Add(new SqlParameter("@ASONDATE", AsOnDate));
                cmd.ExecuteNonQuery();

                // The commit happens only after both procedures succeed, so an exception in either
                // one reaches the rollback below.
                sqlTransaction.Commit();
                success = true;
            }
            catch (System.Exception)
            {
                // Rolling back restores the deleted rows. The exception is swallowed, and the
                // caller sees only false.
                sqlTransaction.Rollback();
                success = false;
            }
            finally
            {
                // Close and Dispose run on both the success and the failure path.
                if (sqlConnection.State != ConnectionState.Closed)
                {
                    sqlConnection.Close();
                }
                sqlConnection.Dispose();
            }
            return success;
        }

        /// <summary>
        /// DeleteExistingOLTASChallanList
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="finYear"></param>
        /// <returns></returns>
        public override bool DeleteExistingOLTASChallanList(int branchID, string finYear)
        {
            SqlConnection sqlConnection = DB.Connection as SqlConnection;
            // Open is outside the try, so a failure to open throws rather than returning false.
            sqlConnection.Open();
            bool success = false;
            try
            {
                DbCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_DeleteExistingOLTASChallan";
                sqlCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                // No transaction is used, so the delete takes effect on its own as soon as it
                // runs.
                sqlCommand.ExecuteNonQuery();
                success = true;
            }
            catch (System.Exception)
            {
                success = false;
            }
            finally
            {
                if (sqlConnection.State != ConnectionState.Closed)
                {
                    sqlConnection.Close();
                }
                sqlConnection.Dispose();
            }
            return success;
        }

        /// <summary>
        /// Load All challans from OLTAS
        /// </summary> 
        public override DataTable GetOLTASChallanList(int branchID)
        {
            DbCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandText = "USP_TDS_GETOLTASCHALLANS";
            sqlCommand.CommandType = CommandType.StoredProcedure;            
            sqlCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            // Uses DB.GetDataSet rather than a connection opened here, and returns only the first
            // table.
            return DB.GetDataSet(sqlCommand).Tables[0];
        }
    }
}
