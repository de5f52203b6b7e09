/*
 * Runs the QSS and deductee stored procedures on SQL Server through the shared DB helper.
 * SaveQSSData writes one record and returns its scalar result, GetQSSData reads at most one record
 * back through the base-class mapper, and GetDeducteeDetail lists names and PANs for a branch.
 * Both reading methods close their reader and dispose their command before returning.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlReturnStatus :ReturnStatusDAO 
    {
        /// <summary>
        /// Stores the QSS text and PRN for the branch, form, quarter and year along with the last
        /// received date.
        /// </summary>
        public override int SaveQSSData(int branchID, int formID, int quarter, string finYear, string qssData, string prn, DateTime lastReceivedDate)
        {
            DbCommand cmd = new SqlCommand();

            cmd.CommandText = "USP_TDS_SAVEQSSDATA";

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@PRN", prn));
            cmd.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
            cmd.Parameters.Add(new SqlParameter("@QSSDATA", qssData));
            cmd.Parameters.Add(new SqlParameter("@LASTRECEIVEDDATE", lastReceivedDate));
            // Convert.ToInt32 turns a null scalar into 0, and a DBNull scalar makes it throw
            // InvalidCastException.
            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }

        /// <summary>
        /// Returns null when no reader comes back or the procedure yields no row. When there are
        /// several rows, only the first is mapped.
        /// </summary>
        public override QSSData GetQSSData(int branchID, int formID, int quarter, string finYear)
        {
            QSSData qssData = null;
            DbCommand cmd = new SqlCommand();

            cmd.CommandText = "USP_TDS_GetQSSData";

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
            
            DbDataReader dr = DB.GetDataReader(cmd);

            if (dr != null && dr.Read())
            {
                qssData = GetQSSDataFromReader(dr);
            }

            // The reader is closed only after mapping, since GetQSSDataFromReader reads from the
            // open reader.
            if (dr != null)
            {
                dr.Close();
            }
            cmd.Dispose();
            return qssData;
        }

        public override List<NonEmployee> GetDeducteeDetail(int branchID, string pans)
        {
            List<NonEmployee> nonEmployee = new List<NonEmployee>();
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDeducteePAN"
            };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@PAN", pans));
            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                while (dr.Read())
                {
                    nonEmployee.Add(new NonEmployee
                                        {
                                            DeducteeName=Convert.ToString(dr["NAME"]),
                                            PAN = Convert.ToString(dr["PAN"])
                                        });
                }
            }
            if (dr != null)
            {
                dr.Close();
            }
            cmd.Dispose();
            return nonEmployee;
        }
    }
}
