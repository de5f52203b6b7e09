/*
 * Holds one line of Form16AL4 data as plain properties over private fields, with no validation or
 * logic; values can be set and read in any order, and unset members read 0, 0.0 or null.
 */
namespace Jalsano.TDS.BusinessObjects
{
    public class Form16AL4
    {
        private int _ItemSerialNo;
        /// <summary>
        /// A plain count that is set by the caller, not computed from anything in this class.
        /// </summary>
        private int _CertificateCount;
        /// <summary>
        /// Stored as a double exactly as given; no rounding is applied here.
        /// </summary>
        private double _TaxDeposited;
        private string _BSRCode;
        /// <summary>
        /// A date kept as text; it is neither parsed nor checked.
        /// </summary>
        private string _TaxDepositedDate;
        private string _ChallanSerialNumber;
        private string _Status;


        public int ItemSerialNo
        {
            get { return _ItemSerialNo; }
            set { _ItemSerialNo = value; }
        }

        public int CertificateCount
        {
            get { return _CertificateCount; }
            set { _CertificateCount = value; }
        }

        public double TaxDeposited
        {
            get { return _TaxDeposited; }
            set { _TaxDeposited = value; }
        }

        public string BSRCode
        {
            get { return _BSRCode; }
            set { _BSRCode = value; }
        }

        public string TaxDepositedDate
        {
            get { return _TaxDepositedDate; }
            set { _TaxDepositedDate = value; }
        }

        public string ChallanSerialNumber
        {
            get { return _ChallanSerialNumber; }
            set { _ChallanSerialNumber = value; }
        }

        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
    }
}
