/*
 * Holds the figures and filing details of one form record as plain get/set properties, each backed
 * by its own private field, with no validation or cross-checks between them. The only computed
 * member, FormattedValue, reads the four media and filing properties and joins them into one
 * pipe-separated string. Because it is rebuilt from the current field values on each read, callers
 * set those properties first and read FormattedValue afterwards.
 */
using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class Form27A
    {
        #region PRIVATE FIELDS

        /// <summary>
        /// Unset members keep their defaults: zero for numbers, null for strings, DateTime's
        /// default for DateFiled and the zero value of each enum.
        /// </summary>
        private int _form27AID;
        private int _branchID;
        private FormType _formId;
        private Quarter _quarter;
        private int _deductionCount;
        /// <summary>
        /// The counts and amounts are independent. Nothing ties DeductionAmountPaid to
        /// DeductionAmount or ChallanAmount to TotalChallanAmount, so any agreement between them is
        /// up to whoever sets them.
        /// </summary>
        private double _deductionAmountPaid;
        private double _deductionAmount;
        private int _challanCount;
        private double _challanAmount;
        private double _totalChallanAmount;
        private string _mediaUsed;
        private int _numberOfMedia;
        private string _placeFiled;
        private DateTime _dateFiled;

        #endregion PRIVATE FIELDS

        #region PUBLIC PROPERTIES

        public int Form27AID
        {
            get { return _form27AID; }
            set { _form27AID = value; }
        }

        public int BranchID
        {
            get { return _branchID; }
            set { _branchID = value; }
        }

        public FormType FormID
        {
            get { return _formId; }
            set { _formId = value; }
        }

        public Quarter Quarter
        {
            get { return _quarter; }
            set { _quarter = value; }
        }

        public int DeductionCount
        {
            get { return _deductionCount; }
            set { _deductionCount = value; }
        }

        public double DeductionAmountPaid
        {
            get { return _deductionAmountPaid; }
            set { _deductionAmountPaid = value; }
        }

        public double DeductionAmount
        {
            get { return _deductionAmount; }
            set { _deductionAmount = value; }
        }

        public int ChallanCount
        {
            get { return _challanCount; }
            set { _challanCount = value; }
        }

        public double ChallanAmount
        {
            get { return _challanAmount; }
            set { _challanAmount = value; }
        }

        public double TotalChallanAmount
        {
            get { return _totalChallanAmount; }
            set { _totalChallanAmount = value; }
        }

        public string MediaUsed
        {
            get { return _mediaUsed; }
            set { _mediaUsed = value; }
        }

        public int NumberOfMedia
        {
            get { return _numberOfMedia; }
            set { _numberOfMedia = value; }
        }

        public string PlaceFiled
        {
            get { return _placeFiled; }
            set { _placeFiled = value; }
        }

        public DateTime DateFiled
        {
            get { return _dateFiled; }
            set { _dateFiled = value; }
        }

        /// <summary>
        /// Rebuilt on every read as MediaUsed|NumberOfMedia|PlaceFiled|DateFiled. A null string
        /// adds nothing but keeps its separator, so MediaUsed "CD", NumberOfMedia 2 and a null
        /// PlaceFiled give "CD|2||" followed by the date. The "/" in the date format is the current
        /// culture's date separator, not always a literal slash.
        /// </summary>
        public string FormattedValue
        {
            get { return MediaUsed + "|" + NumberOfMedia + "|" + PlaceFiled + "|" + DateFiled.ToString("dd/MM/yyyy"); }
        }

        #endregion
    }
}
