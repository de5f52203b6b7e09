/*
 * Saves and loads F24G acknowledgement records, keyed by branch and month, through two stored
 * procedures run by DB. The save mirrors the TDS acknowledgement save, with MonthID in place of
 * form and quarter, and it leaves dates off when they equal Common.DefaultDate. The load maps a
 * single row through GetAcknoledgementsDetailFromReader. The two methods share no state.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;

using Jalsano.Framework;

using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlAcknowledgementF24G : AcknowledgementDAOF24G
    {
        #region [Methods]
        public override int SaveAcknowledgementDetailsF24G(AcknowledgementF24G objacknowledgementF24G)
        {
            int result = 0;
            SqlCommand cmdToSave = new SqlCommand();

            cmdToSave.CommandType = CommandType.StoredProcedure;
            cmdToSave.CommandText = "USP_F24G_SaveAcknowledgementDetailF24G";
            cmdToSave.Parameters.Add("@ACKID", SqlDbType.Int).Value = objacknowledgementF24G.AckID;
            cmdToSave.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = objacknowledgementF24G.BranchID;
            cmdToSave.Parameters.Add("@MONTHID", SqlDbType.Int).Value = objacknowledgementF24G.MonthID;
            cmdToSave.Parameters.Add("@RECEIPTNO", SqlDbType.VarChar).Value = objacknowledgementF24G.ReceiptNumber;
            cmdToSave.Parameters.Add("@ORGNUM", SqlDbType.VarChar).Value = objacknowledgementF24G.RRNO;
            // Each date parameter is added only when it differs from Common.DefaultDate and is not
            // sent at all otherwise. The method returns the scalar from DB.ExecuteScalar,
            // converted by Common.ConvertToInt.
            if (objacknowledgementF24G.RRDATE != Common.DefaultDate)
            {
                cmdToSave.Parameters.Add("@ORGFILEDDATE", SqlDbType.SmallDateTime).Value = objacknowledgementF24G.RRDATE;
            }
            if (objacknowledgementF24G.EReturnGeneratedDate != Common.DefaultDate)
            {
                cmdToSave.Parameters.Add("@ERETURNGENDATE", SqlDbType.SmallDateTime).Value = objacknowledgementF24G.EReturnGeneratedDate;
            }
            cmdToSave.Parameters.Add("@ISVALID", SqlDbType.Bit).Value = objacknowledgementF24G.IsValid;
            cmdToSave.Parameters.Add("@ISNILLRETURN", SqlDbType.Bit).Value = objacknowledgementF24G.IsNillReturn;
            result = Common.ConvertToInt(DB.ExecuteScalar(cmdToSave));
            cmdToSave.Dispose();

            return result;
        }

        public override AcknowledgementF24G GetAcknowledgementDetails(int BranchID, int MonthID)
        {
            // When no row comes back, the method returns this freshly constructed object rather
            // than null. Callers therefore receive default field values and have to tell "not
            // found" apart by the object's contents.
            AcknowledgementF24G acknowledgementF24G = new AcknowledgementF24G();

            DbCommand cmdToGet = new SqlCommand();
            cmdToGet.CommandType=CommandType.StoredProcedure;
            cmdToGet.CommandText = "USP_F24G_GetAcknowledgementDetailsF24G";

            SqlParameter[] parameters = {
										new SqlParameter("@BRANCHID", BranchID),
                                        new SqlParameter("@MONTHID", MonthID)
									};
            cmdToGet.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(cmdToGet);
            // Only the first row is mapped; any further rows are not read.
            if (reader!=null && reader.Read())
            { 
                acknowledgementF24G = GetAcknoledgementsDetailFromReader(reader);
            }
            if (reader!=null)
            {
                reader.Close();
                reader.Dispose();
            }
            return acknowledgementF24G;
        }

        #endregion
    }
}
