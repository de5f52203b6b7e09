/*
 * SQL Server implementation of the CIT TDS address contract. Each method builds a SqlCommand for a
 * named stored procedure, binds the branch and any other values as parameters, and runs it through
 * the DB helper. It disposes the command before returning. The three read methods pass their
 * reader to the base class mapper, which takes only the first row, then close and dispose the
 * reader themselves.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlCITTDSAddress : CITTDSAddressDAO
    {
        #region CITTDSAddressDAO Members

        /// <summary>
        /// The base mapper returns a new empty object when no row is read. For a branch with no
        /// row, this method therefore returns an address with default fields, not null.
        /// </summary>
        public override CITTDSAddress GetCITTDSAddress(int branchId)
        {
            CITTDSAddress citTdsAddress = null;
            DbCommand comm = new SqlCommand();
            comm.CommandType = CommandType.StoredProcedure;
            comm.CommandText = "USP_TDS_GetCITTDSAddress";
            comm.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            DbDataReader reader = DB.GetDataReader(comm);
            citTdsAddress = GetCITTDSAddressFromReader(reader);
            // The null check is needed because the mapper accepts a null reader, and this cleanup
            // must accept one as well.
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            comm.Dispose();
            return citTdsAddress;
        }
        public override int GetCITTDSAdressCount(int branchID)
        {
            int count = 0;
            DbCommand comm = new SqlCommand();
            comm.CommandType = CommandType.StoredProcedure;
            comm.CommandText = "USP_TDS_GetCITAddressCount";
            comm.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            count = Common.ConvertToInt(DB.ExecuteScalar(comm));
            comm.Dispose();
            return count;
        }

        /// <summary>
        /// Adds the RCC name as a second filter to the same branch lookup and maps the result the
        /// same way. It also yields an empty address instead of null when nothing matches.
        /// </summary>
        public override CITTDSAddress GetCITTDSAddress(int branchID, string RccName)
        {
            CITTDSAddress citTdsAddress = new CITTDSAddress();
            DbCommand comm = new SqlCommand();
            comm.CommandType = CommandType.StoredProcedure;
            comm.CommandText = "USP_TDS_GetCITTDSAddressForPDF";
            comm.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            comm.Parameters.Add(new SqlParameter("@RCCNAME", RccName));
            DbDataReader reader = DB.GetDataReader(comm);
            citTdsAddress = GetCITTDSAddressFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            comm.Dispose();
            return citTdsAddress;
        }

        /// <summary>
        /// Sends every address field as its own parameter and returns whatever integer the DB
        /// helper reports for the non-query call.
        /// </summary>
        public override int SaveCITTDSAddress(CITTDSAddress citTdsAddress)
        {
            int status = 0;
            DbCommand comm = new SqlCommand();
            comm.CommandType = CommandType.StoredProcedure;
            comm.CommandText = "USP_TDS_SaveCITTDSAddress";
            comm.Parameters.Add(new SqlParameter("@BRANCHID", citTdsAddress.BranchId));
            comm.Parameters.Add(new SqlParameter("@ADDRESS1", citTdsAddress.Address1));
            comm.Parameters.Add(new SqlParameter("@ADDRESS2", citTdsAddress.Address2));
            comm.Parameters.Add(new SqlParameter("@ADDRESS3", citTdsAddress.Address3));
            comm.Parameters.Add(new SqlParameter("@CITY", citTdsAddress.City));
            comm.Parameters.Add(new SqlParameter("@PINCODE", citTdsAddress.Pincode));
            status = DB.ExecuteNonQuery(comm);
            comm.Dispose();
            return status;
        }
        /// <summary>
        /// Runs the auto-update procedure and maps the first row it returns, so the caller receives
        /// the address as the procedure left it.
        /// </summary>
        public override CITTDSAddress AutoUpdateCITTDSAddress(int branchId)
        {
            CITTDSAddress citTdsAddress = null;
            DbCommand comm = new SqlCommand();
            comm.CommandType = CommandType.StoredProcedure;
            comm.CommandText = "USP_TDS_AutoUpdatedCITTDSAddress";
            comm.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            DbDataReader reader = DB.GetDataReader(comm);
            citTdsAddress = GetCITTDSAddressFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            comm.Dispose();
            return citTdsAddress;
        }
        #endregion
    }
}
