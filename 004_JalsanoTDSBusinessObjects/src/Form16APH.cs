using System.Collections.Generic;
using Jalsano.Framework;


namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Plain holder for one printable withholding certificate: payee details, summary totals and
    /// four lists of line items. Nothing here keeps the totals in step with the lists, so whoever
    /// fills the object must set both.
    /// </summary>
    public class Form16APH
    {
        /// <summary>
        /// Defaults to zero, like every numeric field here, so an unset count reads the same as a
        /// real zero.
        /// </summary>
        private int _count;
        private string _deducteeName;
        private string _referenceNo;
        private string _pan;
        private string _address1;
        private string _address2;
        private string _address3;
        private string _certificateNo;
        /// <summary>
        /// Held as text rather than DateTime, so no parsing or format check happens here; the value
        /// prints exactly as supplied.
        /// </summary>
        private string _lastUpdated;
        private int _amountPaidRecords;
        /// <summary>
        /// Money amounts here use double, so sums of many payments can pick up binary rounding,
        /// e.g. 0.1 + 0.2 gives 0.30000000000000004.
        /// </summary>
        private double _totalAmountPaid;
        /// <summary>
        /// Whole-number count, unlike the money totals next to it, which are double.
        /// </summary>
        private int _totalReturnFiled;
        private double _amountofTaxDeducted;
        private double _amountofTaxDeposited;
        /// <summary>
        /// The item counts and item totals are set separately and are never computed from the
        /// lists.
        /// </summary>
        private int _countofItem1;
        private double _totalofItem1;
        private double _totalofItem2;
        private int _countofItem2;
        /// <summary>
        /// The four lists start as null, not empty; readers must check for null before looping or
        /// taking Count.
        /// </summary>
        private List<Form16AL1> _L1Collection;
        private List<Form16AL2> _L2Collection;
        private List<Form16AL3> _L3Collection;
        private List<Form16AL4> _L4Collection;

        /// <summary>
        /// Record any no attached to Form16A
        /// </summary>
        public int Count
        {
            get { return _count; }
            set { _count = value; }

        }
        /// <summary>
        /// Record any DeducteeName attached to Form16A
        /// </summary>
        public string DeducteeName
        {
            get { return _deducteeName; }
            set { _deducteeName = value; }

        }
        /// <summary>
        /// Record any ReferenceNo attached to Form16A
        /// </summary>
        public string ReferenceNo
        {
            get { return _referenceNo; }
            set { _referenceNo = value; }

        }
        /// <summary>
        /// Record any PAN  attached to Form16A
        /// </summary>
        public string PAN
        {
            get { return _pan; }
            set { _pan = value; }

        }

        /// <summary>
        /// Record any Address1  attached to Form16A
        /// </summary>
        public string Address1
        {
            get { return _address1; }
            set { _address1 = value; }

        }

        /// <summary>
        /// Record any Address2  attached to Form16A
        /// </summary>
        public string Address2
        {
            get { return _address2; }
            set { _address2 = value; }

        }

        /// <summary>
        /// Record any Address3  attached to Form16A
        /// </summary>
        public string Address3
        {
            get { return _address3; }
            set { _address3 = value; }

        }

        /// <summary>
        /// Record any CertificateNo  attached to Form16A
        /// </summary>
        public string CertificateNo
        {
            get { return _certificateNo; }
            set { _certificateNo = value; }

        }
        /// <summary>
        /// Record any LastUpdated  attached to Form16A
        /// </summary>
        public string LastUpdated
        {
            get { return _lastUpdated; }
            set { _lastUpdated = value; }

        }
        /// <summary>
        /// Record any AmountPaidRecords  attached to Form16A
        /// </summary>
        public int AmountPaidRecords
        {
            get { return _amountPaidRecords; }
            set { _amountPaidRecords = value; }

        }
        /// <summary>
        /// Record any TotalAmountPaid attached to Form16A
        /// </summary>
        public double TotalAmountPaid
        {
            get { return _totalAmountPaid; }
            set { _totalAmountPaid = value; }

        }

        /// <summary>
        /// Record any TotalReturnFiled attached to Form16A
        /// </summary>
        public int TotalReturnFiled
        {
            get { return _totalReturnFiled; }
            set { _totalReturnFiled = value; }

        }
        /// <summary>
        /// Record any AmountofTaxDeducted 
        /// </summary>
        public double AmountofTaxDeducted
        {
            get { return _amountofTaxDeducted; }
            set { _amountofTaxDeducted = value; }

        }
        /// <summary>
        /// Record any AmountofTaxDeposited
        /// </summary>
        public double AmountofTaxDeposited
        {
            get { return _amountofTaxDeposited; }
            set { _amountofTaxDeposited = value; }

        }
        /// <summary>
        /// Record any CountofItem1
        /// </summary>
        public int CountofItem1
        {
            get { return _countofItem1; }
            set { _countofItem1 = value; }

        }

        /// <summary>
        /// Record any TotalofItem1
        /// </summary>
        public double TotalofItem1
        {
            get { return _totalofItem1; }
            set { _totalofItem1 = value; }

        }
        /// <summary>
        /// Record any TotalofItem2
        /// </summary>
        public double TotalofItem2
        {
            get { return _totalofItem2; }
            set { _totalofItem2 = value; }

        }
        /// <summary>
        /// Record any CountofItem2
        /// </summary>
        public int CountofItem2
        {
            get { return _countofItem2; }
            set { _countofItem2 = value; }
        }

        /// <summary>
        /// Record the L1Collection items
        /// </summary>
        public List<Form16AL1> L1Collection
        {
            // Returns the same list that was assigned, so changes made by a caller show up in this
            // object too.
            get { return _L1Collection; }
            set { _L1Collection = value; }
        }

        /// <summary>
        /// Record the L2Collection items
        /// </summary>
        public List<Form16AL2> L2Collection
        {
            get { return _L2Collection; }
            set { _L2Collection = value; }
        }

        /// <summary>
        /// Record the L3Collection items
        /// </summary>
        public List<Form16AL3> L3Collection
        {
            get { return _L3Collection; }
            set { _L3Collection = value; }
        }
        /// <summary>
        /// Record the L4Collection items
        /// </summary>
        public List<Form16AL4> L4Collection
        {
            get
            {
                // Returns null until a list has been assigned.
                return _L4Collection;
            }
            set { _L4Collection = value; }
        }
    }
}
