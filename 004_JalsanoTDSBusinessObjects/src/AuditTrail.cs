/*
 * Holds audit-record data as plain mutable objects. AuditTrail carries who acted, the transaction
 * status, remarks, a numeric time stamp, two dates and a branch, and its two subclasses add the
 * identifiers for a customer record or for a customer tax payment. No member validates or computes
 * anything, and none links to another: every property just stores and returns its backing value.
 * Any consistency between fields therefore comes from the code that fills them.
 */
using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Base for both audit entry types below. A fresh instance has UserID, BranchID and TimeStamp
    /// at 0, Remarks null and both dates at DateTime.MinValue, so an unset date cannot be told
    /// apart from a stored minimum date.
    /// </summary>
    public class AuditTrail
    {
        #region Member_Variables

        private int _userId;
        private TransactionStatus _status;
        private string _remarks;
        /// <summary>
        /// Kept as a long, separate from the two DateTime fields; nothing here converts between
        /// them or keeps them in step.
        /// </summary>
        private long _timeStamp;
        private DateTime _creationdate;
        private DateTime _transDate;
        private int _branchId;
        #endregion

        #region Public_Properties

        public int UserID
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public TransactionStatus TransStatus
        {
            get { return _status; }
            set { _status = value; }
        }

        public string Remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }

        public DateTime CreationDate
        {
            get { return _creationdate; }
            set { _creationdate = value; }
        }

        public DateTime TransactionDate
        {
            get { return _transDate; }
            set { _transDate = value; }
        }

        public int BranchID
        {
            get { return _branchId; }
            set { _branchId = value; }
        }

        public long TimeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }
        #endregion
    }

    /// <summary>
    /// Adds the customer, transaction and user name to the base fields; as a subclass, an instance
    /// can be passed wherever an AuditTrail is expected.
    /// </summary>
    public class CustomerAuditTrail : AuditTrail
    {
        #region Member_Variables
        private int _customerID;
        private int _transactionId;
        private string _userName;

        #endregion

        #region Public_Properties

        public int CustomerID
        {
            get { return _customerID; }
            set { _customerID = value; }
        }

        public int TransactionID
        {
            get { return _transactionId; }
            set { _transactionId = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        #endregion
    }

    /// <summary>
    /// Audit entry for a customer tax payment. It has the same extra members as CustomerAuditTrail,
    /// but the two are unrelated types, plus a copy of the payment's details and the checker.
    /// </summary>
    public class CustomerTaxPaymentAuditTrail : AuditTrail
    {
        #region Member_Variables

        private int _customerTaxPaymentID;
        private int _transactionId;
        private string _userName;
        #endregion

        #region Public_Properties
        public int CustomerTaxPaymentID
        {
            get { return _customerTaxPaymentID; }
            set { _customerTaxPaymentID = value; }
        }

        public int TransactionID
        {
            get { return _transactionId; }
            set { _transactionId = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// Spelled CustomerId here but CustomerID on CustomerAuditTrail, so code handling both
        /// types must use each type's own member name.
        /// </summary>
        public int CustomerId { get; set; }
        public int ActionId { get; set; }
        public string Name { get; set; }
        public string Branch { get; set; }
        public string Pan { get; set; }
        public string Tan { get; set; }
        public string StaxReg { get; set; }
        public int Challan { get; set; }
        public int TypeOfPayment { get; set; }
        public double AmountPaid { get; set; }
        public DateTime PaidDate { get; set; }
        public DateTime RemittedDate { get; set; }
        public string AckNo { get; set; }
        /// <summary>
        /// The array is stored by reference as given, so later changes a caller makes to that array
        /// show through this property. ContentType and Filename sit beside it as plain values, with
        /// no check that they match it.
        /// </summary>
        public byte[] RefDocument { get; set; }
        public int ContentType { get; set; }
        public string Filename { get; set; }
        public bool IsChecker { get; set; }
        public int CheckerId { get; set; }
        #endregion

    }
}
