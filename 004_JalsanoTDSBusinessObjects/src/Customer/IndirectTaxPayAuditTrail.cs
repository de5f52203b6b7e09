/*
 * Records one audit entry for an indirect tax payment: ItaxPayID identifies the payment, while the
 * date, status, remarks, user name and deleted flag describe the entry. The class only stores
 * these values and checks none of them.
 */
using System;

using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects.Customer
{
    public class IndirectTaxPayAuditTrail
    {
        #region Member Variables
        private int itaxAuditID;
        private int branchID;
        /// <summary>
        /// Has the same name and type as ItaxPayID on IndirectTaxPayment, which holds an instance
        /// of this class, but nothing here makes the two values agree.
        /// </summary>
        private int itaxPayID;
        private DateTime auditDate;
        /// <summary>
        /// TransactionStatus is declared in Jalsano.Framework, which is why that namespace is
        /// imported.
        /// </summary>
        private TransactionStatus status;
        private string remarks;
        private string userName;
        /// <summary>
        /// IsDeleted is only a flag that defaults to false; setting it removes nothing.
        /// </summary>
        private bool isDeleted;
        /// <summary>
        /// CustomerID is a string here, whereas Customer.CustomerID is an int, so linking the two
        /// needs a conversion.
        /// </summary>
        private string customerID;
        #endregion Member Variables

        #region Properties
        public int ItaxAuditID
        {
            get { return itaxAuditID; }
            set { itaxAuditID = value; }
        }
        public int BranchID
        {
            get { return branchID; }
            set { branchID = value; }
        }
        public int ItaxPayID
        {
            get { return itaxPayID; }
            set { itaxPayID = value; }
        }
        public DateTime AuditDate
        {
            get { return auditDate; }
            set { auditDate = value; }
        }
        public TransactionStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        public bool IsDeleted
        {
            get { return isDeleted; }
            set { isDeleted = value; }
        }
        public string CustomerID
        {
            get { return customerID; }
            set { customerID = value; }
        }
        #endregion Properties
    }
}
