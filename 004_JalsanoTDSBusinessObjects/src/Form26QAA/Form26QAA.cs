/*
 * Describes one deposit account record: transaction and serial numbers, current and previous
 * branch ids, branch code, current and previous account numbers, opening and closure dates,
 * deposited amount, holder name, PAN, five address lines, two counts and a details string. Each
 * member is an uppercase-named property over a private field with no checks or computation. Values
 * exist only as callers assign them: ints and doubles start at 0, strings at null, and dates at
 * DateTime.MinValue.
 */
using System;

namespace Jalsano.TDS.BusinessObjects.Form26QAA
{
    public class Form26QAA
    {
        private int _tranid;
        public int TRANID
        {
            get { return _tranid; }
            set { _tranid = value; }
        }

        private int _serialno;
        public int SERIALNO
        {
            get { return _serialno; }
            set { _serialno = value; }
        }

        private int _branchid;
        public int BRANCHID
        {
            get { return _branchid; }
            set { _branchid = value; }
        }
        /// <summary>
        /// The previous branch id is stored beside BRANCHID; neither is updated when the other
        /// changes.
        /// </summary>
        private int _oldbranchid;
        public int OLDBRANCHID
        {
            get { return _oldbranchid; }
            set { _oldbranchid = value; }
        }

        private string _branchcode;
        public string BRANCHCODE
        {
            get { return _branchcode; }
            set { _branchcode = value; }
        }

        /// <summary>
        /// OLDTDACCNO and TDACCNO are independent strings; no link between them is kept here.
        /// </summary>
        private string _oldtdaccno;
        public string OLDTDACCNO
        {
            get { return _oldtdaccno; }
            set { _oldtdaccno = value; }
        }

        private string _tdaccno;
        public string TDACCNO
        {
            get { return _tdaccno; }
            set { _tdaccno = value; }
        }

        private DateTime _openingdate;
        public DateTime OPENINGDATE
        {
            get { return _openingdate; }
            set { _openingdate = value; }
        }

        /// <summary>
        /// A binary double, so callers must round amounts before showing or comparing them.
        /// </summary>
        private double _deposited;
        public double DEPOSITEDAMOUNT
        {
            get { return _deposited; }
            set { _deposited = value; }
        }

        /// <summary>
        /// An unset closure date reads as DateTime.MinValue, the same as one explicitly set to that
        /// value, so callers cannot tell the two apart.
        /// </summary>
        private DateTime _closuredate;
        public DateTime CLOSUREDATE
        {
            get { return _closuredate; }
            set { _closuredate = value; }
        }

        private string _pname;
        public string PERSONNAME
        {
            get { return _pname; }
            set { _pname = value; }
        }

        private string _pan;
        public string PAN
        {
            get { return _pan; }
            set { _pan = value; }
        }

        /// <summary>
        /// Five separate address lines, each of which may be null.
        /// </summary>
        private string _address1;
        public string ADDRESS1
        {
            get { return _address1; }
            set { _address1 = value; }
        }
        private string _address2;
        public string ADDRESS2
        {
            get { return _address2; }
            set { _address2 = value; }
        }
        private string _address3;
        public string ADDRESS3
        {
            get { return _address3; }
            set { _address3 = value; }
        }
        private string _address4;
        public string ADDRESS4
        {
            get { return _address4; }
            set { _address4 = value; }
        }
        private string _address5;
        public string ADDRESS5
        {
            get { return _address5; }
            set { _address5 = value; }
        }


        /// <summary>
        /// Stored as a double and assigned by callers; nothing here counts branches or derives this
        /// from other fields.
        /// </summary>
        private double _branchcount;

        public double BRANCH_COUNT
        {
            get { return _branchcount; }
            set { _branchcount = value; }
        }

       
        /// <summary>
        /// Like BRANCH_COUNT, a caller-supplied double with no relation to TDDetails enforced.
        /// </summary>
        private double _tdCount;

        public double TD_COUNT
        {
            get { return _tdCount; }
            set { _tdCount = value; }
        }

        private string _tdDetails;

        public string TDDetails
        {
            get { return _tdDetails; }
            set { _tdDetails = value; }
        }

        
    }
}
