/*
 * Checks for, counts and copies records between the current database and a database chosen by
 * financial year, all through SQL Server stored procedures. Three methods build the target
 * database name the same way: they cut the last four characters off the current database name and
 * append finYear, except that 2009 keeps the base name alone. The check and count methods each run
 * one scalar call. ImportData runs the transfer inside a transaction on a connection it opens and
 * closes itself.
 */
using System;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlDataTransfer : DataTransferDAO
    {
        public override bool IsDataBaseExists(int finYear)
        {
            DbCommand cmd = new SqlCommand()
                {
                    CommandText = "USP_TDS_CheckDataBaseExists",
                    CommandType = CommandType.StoredProcedure
                };
            // For example, a current database named "Tax2010" gives "Tax"; finYear 2011 then gives
            // "Tax2011", and finYear 2009 gives "Tax". A name shorter than four characters makes
            // Substring throw.
            string dataBaseName = DB.Connection.Database.Substring(0, DB.Connection.Database.Length - 4);
            if (finYear != 2009)
                dataBaseName = dataBaseName + finYear.ToString();
            cmd.Parameters.Add(new SqlParameter("@DATABASE", dataBaseName));
            // Returns true only when the scalar is exactly 1. A null scalar converts to 0 and
            // reads as false.
            return (Convert.ToInt32(DB.ExecuteScalar(cmd)) == 1);
        }

        public override bool IsRecordExists(int branchID, bool IsEmployee, bool IsNonEmployee)
        {
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_IsRecordExist", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@ISEMPLOYEE", IsEmployee));
            cmd.Parameters.Add(new SqlParameter("@ISNONEMPLOYEE", IsNonEmployee));
            // Any positive scalar counts as existing; zero or a null scalar gives false.
            return Convert.ToInt32(DB.ExecuteScalar(cmd)) > 0;
        }

        public override bool IsBranchExists(int branchID, int finYear)
        {
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_IsBranchExist", CommandType = CommandType.StoredProcedure };
            string dataBaseName = DB.Connection.Database.Substring(0, DB.Connection.Database.Length - 4);
            if (finYear != 2009)
                dataBaseName = dataBaseName + finYear.ToString();

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@DATABASE", dataBaseName));
            return Convert.ToInt32(DB.ExecuteScalar(cmd)) > 0;
        }

        public override int GetRecordCount(int branchID, bool IsEmployee, bool IsNonemployee)
        {
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetRecordsCount", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@ISEMPLOYEE", IsEmployee));
            cmd.Parameters.Add(new SqlParameter("@ISNONEMPLOYEE", IsNonemployee));
            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }

        /// <summary>
        /// Runs the transfer in a ReadUncommitted transaction and returns true only when the
        /// procedure's scalar is 0.
        /// </summary>
        public override bool ImportData(int branchID, int finYear, bool IsEmployee, bool IsNonEmployee)
        {
            bool result = false;
            SqlConnection con = DB.Connection as SqlConnection;
            con.Open();
            SqlTransaction tx = con.BeginTransaction(IsolationLevel.ReadUncommitted, "outerTransaction");

            try
            {
                SqlCommand command = new SqlCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.Connection = con;
                command.Transaction = tx;
                command.Parameters.Clear();
                command.CommandText = "USP_TDS_TransferData";
                string dataBaseName = DB.Connection.Database.Substring(0, DB.Connection.Database.Length - 4);
                if (finYear != 2009)
                    dataBaseName = dataBaseName + finYear.ToString();
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@DATABASE", dataBaseName));
                command.Parameters.Add(new SqlParameter("@ISEMPLOYEE", IsEmployee));
                command.Parameters.Add(new SqlParameter("@ISNONEMPLOYEE", IsNonEmployee));
                result = Convert.ToInt32(command.ExecuteScalar()) == 0;
                // The commit runs whatever the scalar is, so a nonzero result returns false with
                // its changes kept. Only an exception rolls back and returns false.
                tx.Commit();
            }
            catch
            {
                result = false;
                tx.Rollback();
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
                // DB.Connection hands out a new connection on each read, so this call owns and
                // disposes its own; later calls get fresh connections.
                con.Dispose();
            }
            return result;
        }

    }
}
