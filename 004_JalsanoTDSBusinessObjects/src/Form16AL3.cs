/*
 * Holds one record of deposit data as a plain mutable object. Each property reads and writes its
 * own private field directly, with no validation, conversion or shared state, so the properties
 * can be set in any order.
 */
namespace Jalsano.TDS.BusinessObjects
{
    public class Form16AL3
    {
        /// <summary>
        /// Until set, the int fields read as 0, the double as 0 and the strings as null.
        /// </summary>
        private int itemSerialNo;
        private int certificateCount;
        private double taxDeposited;
        private string receiptNoForm24G;
        private string ddoSequenceNumber;
        /// <summary>
        /// The date is kept as text, so no date format is enforced here, and any string, including
        /// null or empty, is stored as given.
        /// </summary>
        private string taxDepositedDate;
        private string status;

        public int ItemSerialNo
        {
            get { return itemSerialNo; }
            set { itemSerialNo = value; }
        }

        public int CertificateCount
        {
            get { return certificateCount; }
            set { certificateCount = value; }
        }

        public double TaxDeposited
        {
            get { return taxDeposited; }
            set { taxDeposited = value; }
        }

        public string ReceiptNoForm24G
        {
            get { return receiptNoForm24G; }
            set { receiptNoForm24G = value; }
        }

        public string DDOSequenceNumber
        {
            get { return ddoSequenceNumber; }
            set { ddoSequenceNumber = value; }
        }

        public string TaxDepositedDate
        {
            get { return taxDepositedDate; }
            set { taxDepositedDate = value; }
        }

        public string Status
        {
            get { return status; }
            set { status = value; }
        }
    }
}
