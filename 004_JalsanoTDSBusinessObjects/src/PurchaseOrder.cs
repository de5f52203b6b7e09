using System;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Creates the Purchase Order Class
    /// </summary>
    public class PurchaseOrder : Deductee
    {
        /// <summary>
        /// Fields inherited from Deductee come along with each order.
        /// </summary>
        int _orderID;
        /// <summary>
        /// Holds the Order Id
        /// </summary>
        public int OrderID { get { return _orderID; } set { _orderID = value; } }

        string _orderNo;
        /// <summary>
        /// Holds the Order No
        /// </summary>
        public string OrderNo { get { return _orderNo; } set { _orderNo = value; } }

        DateTime _orderDate;
        /// <summary>
        /// Holds the Order Date
        /// </summary>
        public DateTime OrderDate { get { return _orderDate; } set { _orderDate = value; } }

        /// <summary>
        /// Amounts here are double, so sums of many orders can pick up small binary rounding
        /// errors; compare them with a tolerance.
        /// </summary>
        double _orderAmount;
        /// <summary>
        /// Holds the Order Amount
        /// </summary>
        public double OrderAmount { get { return _orderAmount; } set { _orderAmount = value; } }

        string _narration;
        /// <summary>
        /// Holds the Narration
        /// </summary>
        public string Narration { get { return _narration; } set { _narration = value; } }

        /// <summary>
        /// Kept apart from OrderAmount and not updated when deductions are made; callers must keep
        /// the two in step.
        /// </summary>
        double _availOrderAmount;
        /// <summary>
        /// Holds the available amount
        /// </summary>
        public double AvailOrderAmount { get { return _availOrderAmount; } set { _availOrderAmount = value; } }

        /// <summary>
        /// A plain flag with no link to AvailOrderAmount; setting one does not change the other.
        /// </summary>
        bool _isused;
        /// <summary>
        /// Holds the IsUsed
        /// </summary>
        public bool IsUsed { get { return _isused; } set { _isused = value; } }

        double _amountLiabletoTDS;
        /// <summary>
        /// Amount Liable to TDS
        /// </summary>
        public double AmountLiabletoTDS { get { return _amountLiabletoTDS; } set { _amountLiabletoTDS = value; } }

        double _tdsRate;
        /// <summary>
        /// Holds the TDS Rate
        /// </summary>
        public double TDSRate { get { return _tdsRate; } set { _tdsRate = value; } }

        /// <summary>
        /// Default 0 and DateTime.MinValue mean no next AMC has been set.
        /// </summary>
        double _nextANCAmount;
        /// <summary>
        /// Holds the AMC Amount
        /// </summary>
        public double NextAMCAmount { get { return _nextANCAmount; } set { _nextANCAmount = value; } }

        DateTime _nextAMCDate;
        /// <summary>
        /// Holds the AMC Date
        /// </summary>
        public DateTime NextAMCDate { get { return _nextAMCDate; } set { _nextAMCDate = value; } }

    }
}
