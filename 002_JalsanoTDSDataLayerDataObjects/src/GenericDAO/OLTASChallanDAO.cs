/*
 * Declares the storage contract for a branch's OLTAS challan list: save, delete and fetch. It also
 * provides one shared helper that maps a reader row's ID and RECORD columns to an OLTASChallan.
 */
using System;
using System.Data;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// OLTASChallanDAO
    /// </summary>
    public abstract class OLTASChallanDAO
    {
        public abstract bool SaveOLTASChallanList(int branchID, string finYear, string challans, DateTime AsOnDate);

        public abstract bool DeleteExistingOLTASChallanList(int branchID, string finYear);

        public abstract DataTable GetOLTASChallanList(int branchID);

        /// <summary>
        /// GetOLTASChallanFromReader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public OLTASChallan GetOLTASChallanFromReader(DbDataReader reader)
        {
            OLTASChallan oltasChallanInfo = new OLTASChallan();
            // Convert.ToInt32 throws on a DBNull ID, so every row must carry an ID. A DBNull
            // RECORD on the next line becomes an empty string.
            oltasChallanInfo.SerialNo = Convert.ToInt32(reader["ID"]);
            oltasChallanInfo.Record = Convert.ToString(reader["RECORD"]);
            return oltasChallanInfo;
        }
    }
}
