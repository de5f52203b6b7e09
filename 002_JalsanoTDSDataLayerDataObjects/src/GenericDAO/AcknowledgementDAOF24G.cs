/*
 * Declares loading and saving of Form 24G acknowledgement records by branch and month, and gives
 * implementations a shared mapper from a reader row to an AcknowledgementF24G.
 */
using Jalsano.Framework;
using System;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// AcknowledgementDAO
    /// </summary>
    public abstract class AcknowledgementDAOF24G
    {
        public abstract AcknowledgementF24G GetAcknowledgementDetails(int BranchID, int MonthID);
        public abstract int SaveAcknowledgementDetailsF24G(AcknowledgementF24G objacknowledgementF24G);

        #region Protected methods
        /// <summary>
        /// Maps the reader's current row without calling Read(), so the caller must position the
        /// reader first. ACKID uses Convert.ToInt32, which throws on DBNull, while the other
        /// columns go through the Common converters. ORGNUM and ORGFILEDDATE are stored in RRNO and
        /// RRDATE.
        /// </summary>
        protected virtual AcknowledgementF24G GetAcknoledgementsDetailFromReader(DbDataReader reader)
        {
            AcknowledgementF24G objAcknowledgeF24g = new AcknowledgementF24G()
            {
                AckID = Convert.ToInt32(reader["ACKID"]),
                RRNO = Convert.ToString(reader["ORGNUM"]),
                ReceiptNumber = Convert.ToString(reader["RECEIPTNO"]),
                RRDATE = Common.ConvertToDateTime(reader["ORGFILEDDATE"]),
                MonthID = Common.ConvertToInt(reader["MONTHID"]),
                EReturnGeneratedDate = Common.ConvertToDateTime(reader["ERETURNGENDATE"]),
                IsValid = Common.ConvertToBoolean(reader["ISVALID"]),
                IsUploaded = Common.ConvertToBoolean(reader["ISUPLOADED"]),
                IsNillReturn = Common.ConvertToBoolean(reader["ISNILLRETURN"])
            };
            return objAcknowledgeF24g;
        }
        #endregion
    }
}
