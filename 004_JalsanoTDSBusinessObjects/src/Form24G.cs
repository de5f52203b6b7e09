/*
 * Extends Deductor with month, form and total values, plus a correction type and an entry flag,
 * all as plain properties with no logic. It redeclares DeductorName and TAN, which hides the
 * inherited ones: a value set through a Form24G reference is not seen through a Deductor
 * reference, and the reverse.
 */
namespace Jalsano.TDS.BusinessObjects
{
    public class Form24G : Deductor
    {
        private string _DeductorName;
        private string _TAN;
        private string _AINNo;
        private int _Form24GId;
        private int _MonthId;
        /// <summary>
        /// Differs only in case from the inherited BranchID, so it is a separate field and the two
        /// can hold different values.
        /// </summary>
        private int _BranchId;
        private int _FormId;
        /// <summary>
        /// Likewise separate from the inherited DeductorID; setting one does not change the other.
        /// </summary>
        private int _DeductorId;
        /// <summary>
        /// Deducted and remitted totals are independent doubles; no difference or check between
        /// them is computed here.
        /// </summary>
        private double _TotalDeducted;
        private double _TotalRemitted;
        /// <summary>
        /// Reads '\0' until set; no allowed values are enforced.
        /// </summary>
        private char _CorrType;
        private bool _CurrentEntry;
        /// <summary>
        /// A plain string; nothing here parses or checks its content.
        /// </summary>
        private string _TDData;


        public string DeductorName
        {
            get { return _DeductorName; }
            set { _DeductorName = value; }
        }

        public string TAN
        {
            get { return _TAN; }
            set { _TAN = value; }
        }

        public string AINNo
        {
            get { return _AINNo; }
            set { _AINNo = value; }
        }
        
        public int Form24GId
        {
            get { return _Form24GId; }
            set { _Form24GId = value; }
        }

        public int MonthId
        {
            get { return _MonthId; }
            set { _MonthId = value; }
        }
        
        public int BranchId
        {
            get { return _BranchId; }
            set { _BranchId = value; }
        }
        
        public int FormId
        {
            get { return _FormId; }
            set { _FormId = value; }
        }
        
        public int DeductorId
        {
            get { return _DeductorId; }
            set { _DeductorId = value; }
        }
        
        public double TotalDeducted
        {
            get { return _TotalDeducted; }
            set { _TotalDeducted = value; }
        }

        public double TotalRemitted
        {
            get { return _TotalRemitted; }
            set { _TotalRemitted = value; }
        }
        
        public char CorrType
        {
            get { return _CorrType; }
            set { _CorrType = value; }
        }
        
        public bool CurrentEntry
        {
            get { return _CurrentEntry; }
            set { _CurrentEntry = value; }
        }

        public string TDData
        {
            get { return _TDData; }
            set { _TDData = value; }
        }
    }
}
