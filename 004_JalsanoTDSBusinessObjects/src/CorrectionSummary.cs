/*
 * Holds one summary row: a serial number, a transaction type kept as free text, and a
 * CorrectionStatus value from Jalsano.Framework, all stored as assigned without validation.
 */
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class CorrectionSummary
    {
        private int iSerialNo;
        private string iTransactionType;
        private CorrectionStatus iCorrectionStatus;

        public int SerialNo
        {
            get { return this.iSerialNo; }
            set { this.iSerialNo = value; }
        }

        public string TransactionType
        {
            get { return this.iTransactionType; }
            set { this.iTransactionType = value; }
        }

        public CorrectionStatus CorrectionStatus
        {
            get { return this.iCorrectionStatus; }
            set { this.iCorrectionStatus = value; }
        }
    }
}
