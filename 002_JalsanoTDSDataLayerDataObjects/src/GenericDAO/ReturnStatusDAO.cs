/*
 * Defines how QSS data is stored and read back for one branch, form, quarter and financial year,
 * and adds a deductee lookup by PAN. Database-specific subclasses run the queries and share one
 * row-to-object mapper.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class ReturnStatusDAO
    {
        public abstract int SaveQSSData(int branchID, int formID, int quarter, string finYear, string qssData,string prn,DateTime lastReceivedDate);
        public abstract QSSData GetQSSData(int branchID, int formID, int quarter, string finYear);
        public abstract List<NonEmployee> GetDeducteeDetail(int branchID, string pans);

        /// <summary>
        /// Maps only the row the reader is already on, so the caller must call Read() first and
        /// close the reader afterwards. A DBNull LastReceivedDate makes Convert.ToDateTime throw
        /// InvalidCastException, while DBNull text columns become empty strings.
        /// </summary>
        protected virtual QSSData GetQSSDataFromReader(DbDataReader reader)
        {
            QSSData qssData = new QSSData();
            qssData.PRN = Convert.ToString(reader["PRN"]);
            qssData.QSSRecord = Convert.ToString(reader["QSSDATA"]);
            qssData.LastReceivedDate = Convert.ToDateTime(reader["LastReceivedDate"]);
            return qssData;
        }
    }
}
