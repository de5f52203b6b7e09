using System;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>	
    ///  Table 	Tbl_Employee_Relief89Details TABLE     	    BO Created  for Relief US89 Details 
    /// </summary>	
    [Serializable]
    public class ReliefUS89Details
    {
        /// <summary>
        /// A row number kept apart from the two ids below, so it can be set before any id exists.
        /// </summary>
        int _rowNo;
        /// <summary>
        /// Row No
        /// </summary>
        public int SalaryDetailRowNo { get { return _rowNo; } set { _rowNo = value; } }

        int _siD;
        /// <summary>
        /// ID 
        /// </summary>
        public int Relief89DetailID { get { return _siD; } set { _siD = value; } }

        int _salDid;
        /// <summary>
        /// Salary Detail ID 
        /// </summary>
        public int SalaryDetailID { get { return _salDid; } set { _salDid = value; } }

        /// <summary>
        /// The year is held twice, as an int here and as text below; nothing keeps the two in step.
        /// </summary>
        int _fy;
        /// <summary>
        /// Financial Year 
        /// </summary>
        public int FinYear { get { return _fy; } set { _fy = value; } }

        string _fY;
        /// <summary>
        /// Financial Year 
        /// </summary>
        public string FinancialYear { get { return _fY; } set { _fY = value; } }

        /// <summary>
        /// Amounts are decimal, so values keep exact paise with no binary rounding.
        /// </summary>
        decimal _ti;
        /// <summary>
        /// Taxable Income
        /// </summary>
        public decimal TaxableIncome { get { return _ti; } set { _ti = value; } }

        decimal _as;
        /// <summary>
        /// Arrear Received
        /// </summary>
        public decimal ArrearReceived { get { return _as; } set { _as = value; } }

        /// <summary>
        /// Stored as supplied; it is not derived here from the taxable income or the arrear.
        /// </summary>
        decimal _ar;
        /// <summary>
        /// Relief Amount
        /// </summary>
        public decimal ReliefAmount { get { return _ar; } set { _ar = value; } }

    }
}
