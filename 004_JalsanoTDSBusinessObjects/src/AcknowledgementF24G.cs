/*
 * Holds acknowledgement records as plain data objects with no logic of their own.
 * AcknowledgementF24G carries one acknowledgement's identifiers, period, dates and status flags.
 * AcknowledgementDetailsF24G carries revision entries, and each entry repeats an AckID. Every
 * property reads and writes its backing field directly, with no validation or conversion. Unset
 * DateTime values stay at DateTime.MinValue, and unset strings stay null.
 */
using System;


namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Each property wraps one private field. Values from callers are stored exactly as given, with
    /// no range or null checks.
    /// </summary>
    public class AcknowledgementF24G
    {
        private int _AckID; 
        private int _FormID;
        private int _QuarterID;
        private int _MonthID;
        private string _RRNO;
        private DateTime _RRDATE;
        private int _BranchID;
        /// <summary>
        /// Defaults to DateTime.MinValue until a caller assigns it, so readers cannot tell an unset
        /// date from a real one by type alone.
        /// </summary>
        private DateTime _EReturnGeneratedDate;
        private bool _IsValid;
        private bool _IsNillReturn;

        private int _UniqueNumber;
        private string _ReceiptNumber;
        private bool _IsUploaded;

        public int AckID { get { return _AckID; } set { _AckID = value; } }
        public int FormID { get { return _FormID; } set { _FormID = value; } }
        public int QuarterID { get { return _QuarterID; } set { _QuarterID = value; } }
        public int MonthID { get { return _MonthID; } set { _MonthID = value; } }
        public string RRNO { get { return _RRNO; } set { _RRNO = value; } }
        public DateTime RRDATE { get { return _RRDATE; } set { _RRDATE = value; } }
        public int BranchID { get { return _BranchID; } set { _BranchID = value; } }
        public DateTime EReturnGeneratedDate { get { return _EReturnGeneratedDate; } set { _EReturnGeneratedDate = value; } }
        public bool IsValid { get { return _IsValid; } set { _IsValid = value; } }
        public bool IsNillReturn { get { return _IsNillReturn; } set { _IsNillReturn = value; } }
        public int UniqueNumber { get { return _UniqueNumber; } set { _UniqueNumber = value; } }
        public string ReceiptNumber { get { return _ReceiptNumber; } set { _ReceiptNumber = value; } }
        public bool IsUploaded { get { return _IsUploaded; } set { _IsUploaded = value; } }
        
    }

    /// <summary>
    /// Has an AckID property of the same type as AcknowledgementF24G.AckID, so entries can be
    /// matched to an acknowledgement by comparing that value.
    /// </summary>
    public class AcknowledgementDetailsF24G
    {
        private int _RevAckID;
        private int _AckID;
        private string _RevRRNO;
        /// <summary>
        /// Like the other DateTime fields, this is DateTime.MinValue when never set.
        /// </summary>
        private DateTime _RevRRDate;

        public int RevAckID { get { return _RevAckID; } set { _RevAckID = value; } }
        public int AckID { get { return _AckID; } set { _AckID = value; } }
        public string RevRRNO { get { return _RevRRNO; } set { _RevRRNO = value; } }
        public DateTime RevRRDate { get { return _RevRRDate; } set { _RevRRDate = value; } }
    }

}
