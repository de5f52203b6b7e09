/*
 * Implements the Dtax and Itax contract against SQL Server stored procedures. The two getters run
 * a date-filtered procedure and return the first table of the resulting DataSet. The two update
 * methods send a payment id, two reference numbers, the document bytes and a file name. They turn
 * the execution result into a boolean and report any exception as false rather than throwing. The
 * Dtax and Itax methods mirror each other and differ only in procedure and id parameter names.
 */
using System;
using System.Data.SqlClient;
using System.Data.Common;
using Jalsano.Framework;
using System.Data;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlCinUpdate:CinUpdateDAO
    {
        public override DataTable GetCustomerDtaxCinUpdate(DateTime transDate)
        {
            DataSet ds = new DataSet ();
            DbCommand dbCom = new SqlCommand();

            dbCom.CommandType = CommandType.StoredProcedure;
            dbCom.CommandText = "USP_CUS_GetCustomerDtaxCin";
            dbCom.Parameters.Add(new SqlParameter("@TRANSDATE", transDate));

            ds = DB.GetDataSet(dbCom);
            // Assumes the procedure returns at least one result set; Tables[0] throws if the
            // DataSet has no tables.
            return ds.Tables[0];
        }

        public override bool CustomerDtaxCinUpdate(Int32 dtaxPayid, string chaRefno, string bankRefno, byte[] contents, string fileName)
        {
            bool result = true;
            using (SqlCommand sqlCom = new SqlCommand())
            {
                try
                {
                    sqlCom.CommandType = CommandType.StoredProcedure;
                    sqlCom.CommandText = "USP_CUS_CustomerDtaxCinUpdate";
                    sqlCom.Parameters.Add(new SqlParameter("@DTAXPAYID", dtaxPayid));
                    sqlCom.Parameters.Add(new SqlParameter("@CHAREFNO", chaRefno));
                    sqlCom.Parameters.Add(new SqlParameter("@BANKREFNO",bankRefno));
                    sqlCom.Parameters.Add(new SqlParameter("@REFERENCEDOC",contents));
                    sqlCom.Parameters.Add(new SqlParameter("@FILENAME",fileName));

                    // Convert.ToBoolean turns a numeric result into true when it is non-zero. For
                    // example, 1 affected row gives true and 0 gives false.
                    result = Convert.ToBoolean(DB.ExecuteNonQuery(sqlCom));
                    sqlCom.Dispose();
                }
                catch
                {
                    result = false;
                }
            }
            return result;
        }

        public override DataTable GetCustomerItaxCinUpdate(DateTime transDate)
        {
            DataSet ds = new DataSet();
            DbCommand dbCom = new SqlCommand();

            dbCom.CommandType = CommandType.StoredProcedure;
            dbCom.CommandText = "USP_CUS_GetCustomerItaxCin";
            dbCom.Parameters.Add(new SqlParameter("@TRANSDATE", transDate));

            ds = DB.GetDataSet(dbCom);
            // Same single-table assumption as the Dtax getter: a result with no tables throws
            // here.
            return ds.Tables[0];
        }

        public override bool CustomerItaxCinUpdate(Int32 itaxPayid, string chaRefno, string bankRefno, byte[] contents, string fileName)
        {
            bool result = true;
            using (SqlCommand sqlCom = new SqlCommand())
            {
                try
                {
                    sqlCom.CommandType = CommandType.StoredProcedure;
                    sqlCom.CommandText = "USP_CUS_CustomerItaxCinUpdate";
                    sqlCom.Parameters.Add(new SqlParameter("@ITAXPAYID", itaxPayid));
                    sqlCom.Parameters.Add(new SqlParameter("@CHAREFNO", chaRefno));
                    sqlCom.Parameters.Add(new SqlParameter("@BANKREFNO", bankRefno));
                    sqlCom.Parameters.Add(new SqlParameter("@REFERENCEDOC", contents));
                    sqlCom.Parameters.Add(new SqlParameter("@FILENAME", fileName));

                    // Same conversion as the Dtax update: a non-zero result means success, zero
                    // means failure, and any exception below also yields false.
                    result = Convert.ToBoolean(DB.ExecuteNonQuery(sqlCom));
                }
                catch
                {
                    result = false;
                }
            }
            return result;
        }
    }
}
