/*
 * Holds a fixed set of extra declaration details as plain serializable properties with no logic.
 * There are four numbered PANLL/NameLL slots and four numbered PANLend/NameLend slots, each a pair
 * of strings, alongside superannuation contribution figures. LandLordCount and LenderCount are
 * stored apart from those slots, so the class neither counts filled entries nor stops a count
 * above four; callers keep them consistent. HRAClaim, InterestPaid and SuperAnnFund are kept as
 * strings rather than flags.
 */
using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Serializable lets formatters that honour the attribute write all private fields, so renaming
    /// or retyping a field changes the serialized form and can stop older saved data from loading.
    /// </summary>
    [Serializable()]
    public class MoreDetails 
    {

        #region private variables

        /// <summary>
        /// The slots are numbered 1 to 4 with no collection behind them, so adding a fifth pair
        /// means adding new fields and properties here.
        /// </summary>
        private string _PANLL1;
        private string _NameLL1;
        private string _PANLL2;
        private string _NameLL2;
        private string _PANLL3;
        private string _NameLL3;
        private string _PANLL4;
        private string _NameLL4;
        /// <summary>
        /// This is the second group of four numbered pairs, independent of the first group; no
        /// field here links either group to a count.
        /// </summary>
        private string _PANLend1;
        private string _NameLend1;
        private string _PANLend2;
        private string _NameLend2;
        private string _PANLend3;
        private string _NameLend3;
        private string _PANLend4;
        private string _NameLend4;
        private string _superannuationName;
        /// <summary>
        /// ContributionFrom and ContributionTo default to DateTime.MinValue and are not checked
        /// against each other, so a start date after the end date is accepted.
        /// </summary>
        private DateTime _ContributionFrom;
        private DateTime _ContributionTo;
        private double _ContributionRepaid;
        /// <summary>
        /// AverageTaxRate, TaxDeducted and ContributionRepaid are independent doubles; nothing here
        /// derives TaxDeducted from the rate or from the repaid amount.
        /// </summary>
        private double _AverageTaxRate;
        private double _TaxDeducted;
        private string _HRAClaim;
        /// <summary>
        /// An int with no upper bound here, even though only four slots exist.
        /// </summary>
        private int _LandLordCount;
        private string _InterestPaid;
        private int _LenderCount;
        private string _SuperAnnFund;
        private double _SAFGross;


        #endregion

        #region public properties

        public string PANLL1
        {
            get { return _PANLL1; }
            set { _PANLL1 = value; }
        }
        public string NameLL1
        {
            get { return _NameLL1; }
            set { _NameLL1 = value; }
        }
        public string PANLL2
        {
            get { return _PANLL2; }
            set { _PANLL2 = value; }
        }
        public string NameLL2
        {
            get { return _NameLL2; }
            set { _NameLL2 = value; }
        }
        public string PANLL3
        {
            get { return _PANLL3; }
            set { _PANLL3 = value; }
        }
        public string NameLL3
        {
            get { return _NameLL3; }
            set { _NameLL3 = value; }
        }
        public string PANLL4
        {
            get { return _PANLL4; }
            set { _PANLL4 = value; }
        }
        public string NameLL4
        {
            get { return _NameLL4; }
            set { _NameLL4 = value; }
        }
     
        public string PANLend1
        {
            get { return _PANLend1; }
            set { _PANLend1 = value; }
        }
        public string NameLend1
        {
            get { return _NameLend1; }
            set { _NameLend1 = value; }
        }
        public string PANLend2
        {
            get { return _PANLend2; }
            set { _PANLend2 = value; }
        }
        public string NameLend2
        {
            get { return _NameLend2; }
            set { _NameLend2 = value; }
        }
        public string PANLend3
        {
            get { return _PANLend3; }
            set { _PANLend3 = value; }
        }
        public string NameLend3
        {
            get { return _NameLend3; }
            set { _NameLend3 = value; }
        }
        public string PANLend4
        {
            get { return _PANLend4; }
            set { _PANLend4 = value; }
        }
        public string NameLend4
        {
            get { return _NameLend4; }
            set { _NameLend4 = value; }
        }
        /// <summary>
        /// This property name starts lower-case, unlike the others, so code that binds by name must
        /// use it exactly as it stands.
        /// </summary>
        public string superannuationName
        {
            get { return _superannuationName; }
            set { _superannuationName = value; }
        }
        public DateTime ContributionFrom
        {
            get { return _ContributionFrom; }
            set { _ContributionFrom = value; }
        }
        public DateTime ContributionTo
        {
            get { return _ContributionTo; }
            set { _ContributionTo = value; }
        }
        public double ContributionRepaid
        {
            get { return _ContributionRepaid; }
            set { _ContributionRepaid = value; }
        }
        public double AverageTaxRate
        {
            get { return _AverageTaxRate; }
            set { _AverageTaxRate = value; }
        }
        public double TaxDeducted
        {
            get { return _TaxDeducted; }
            set { _TaxDeducted = value; }
        }
        public string HRAClaim
        {
            get { return _HRAClaim; }
            set { _HRAClaim = value; }
        }
        public int LandLordCount
        {
            get { return _LandLordCount; }
            set { _LandLordCount = value; }
        }
        public string InterestPaid
        {
            get { return _InterestPaid; }
            set { _InterestPaid = value; }
        }
        public int LenderCount
        {
            get { return _LenderCount; }
            set { _LenderCount = value; }
        }
        public string SuperAnnFund
        {
            get { return _SuperAnnFund; }
            set { _SuperAnnFund = value; }
        }
        public double SAFGross
        {
            get { return _SAFGross; }
            set { _SAFGross = value; }
        }
        #endregion

    }
}
