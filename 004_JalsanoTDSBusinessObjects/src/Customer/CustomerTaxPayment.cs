/*
 * Describes one tax payment made for a customer: amount, paid and remitted dates, challan and
 * payment-type codes, an acknowledgement number, an attached reference document with its file name
 * and content-type code, and an audit trail object. It derives from Customer, so it also carries
 * whatever members Customer defines. Every member declared here is a plain get/set property with
 * no checks or derived values.
 */
using System;
using Jalsano.TDS.BusinessObjects.Customer;

namespace Jalsano.TDS.BusinessObjects.Customer
{
    public class CustomerTaxPayment : Customer
    {
        private int _taxPaymentID;

        public int TaxPaymentID
        {
            get { return _taxPaymentID; }
            set { _taxPaymentID = value; }
        }

        private int _customerID;

        public int CustomerID
        {
            get { return _customerID; }
            set { _customerID = value; }
        }

        private int _branchID;

        public int BranchID
        {
            get { return _branchID; }
            set { _branchID = value; }
        }

        /// <summary>
        /// Branch is a separate text field; it is not looked up from BranchID.
        /// </summary>
        public string Branch { get; set; }

        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool IsChecker { get; set; }

        private int _challanType;

        /// <summary>
        /// ChallanType and CustomerTypeOfPayment are integer codes; no range is enforced here.
        /// </summary>
        public int ChallanType
        {
            get { return _challanType; }
            set { _challanType = value; }
        }

        private int _customerTypeOfPayment;
        public int CustomerTypeOfPayment
        {
            get { return _customerTypeOfPayment; }
            set { _customerTypeOfPayment = value; }
        }

        /// <summary>
        /// Stored as a binary double, so amounts such as 0.1 are not exact; callers must round for
        /// display or comparison.
        /// </summary>
        private double _amountPaid;

        public double AmountPaid
        {
            get { return _amountPaid; }
            set { _amountPaid = value; }
        }

        /// <summary>
        /// Set independently of AmountPaid; nothing here keeps the two in step.
        /// </summary>
        public string AmountPaidInformation { get; set; }

        /// <summary>
        /// Both dates read as DateTime.MinValue when unset.
        /// </summary>
        private DateTime _customerPaidDate;

        public DateTime CustomerPaidDate
        {
            get { return _customerPaidDate; }
            set { _customerPaidDate = value; }
        }

        private DateTime _taxRemittedDate;

        public DateTime TaxRemittedDate
        {
            get { return _taxRemittedDate; }
            set { _taxRemittedDate = value; }
        }

        private string _ackNo;
        public string AckNo
        {
            get { return _ackNo; }
            set { _ackNo = value; }
        }

        /// <summary>
        /// The getter returns the same array that was set, so changing its bytes later also changes
        /// this payment's document.
        /// </summary>
        private byte [] _refDocument;
        public byte[] RefDocument
        {
            get { return _refDocument; }
            set { _refDocument = value; }
        }

        /// <summary>
        /// An integer code for the document type; it is not checked against Filename.
        /// </summary>
        private int _contentType;
        public int ContentType
        {
            get { return _contentType; }
            set { _contentType = value; }
        }

        private string _filename;
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private CustomerTaxPaymentAuditTrail _taxAuditTrail;

        public CustomerTaxPaymentAuditTrail TaxAuditTrail
        {
            get { return _taxAuditTrail; }
            set { _taxAuditTrail = value; }
        }


        
    }
}
