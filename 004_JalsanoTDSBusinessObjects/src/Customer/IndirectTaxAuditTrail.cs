/*
 * Holds one audit entry for an IndirectTax record as plain property-backed fields with no logic of
 * its own. ItaxID, CustomerID and BranchID repeat names found on IndirectTax, while AuditDate,
 * Status, Remarks and UserName describe the entry; none of them is filled in automatically.
 */
using System;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.BusinessObjects.Customer
{
    public class IndirectTaxAuditTrail
    {
        #region Private Variables
        private int _ItaxAuditID;
        private int _ItaxID;
        /// <summary>
        /// Defaults to DateTime.MinValue when never assigned, since no constructor sets it.
        /// </summary>
        private DateTime _AuditDate;
        /// <summary>
        /// Holds the enum's zero value until a caller assigns it.
        /// </summary>
        private TransactionStatus _Status;
        private string _Remarks;
        private string _UserName;
        /// <summary>
        /// This is only a stored flag; this class never reads or checks it.
        /// </summary>
        private bool _IsDeleted;
        private string _CustomerID;
        private int _BranchID;
        #endregion

        #region Public Properties
        public int ItaxAuditID
        {
            get { return this._ItaxAuditID; }
            set { this._ItaxAuditID = value; }
        }
        public int ItaxID
        {
            get { return this._ItaxID; }
            set { this._ItaxID = value; }
        }
        public DateTime AuditDate
        {
            get { return this._AuditDate; }
            set { this._AuditDate = value; }
        }
        public TransactionStatus Status
        {
            get { return this._Status; }
            set { this._Status = value; }
        }
        public string Remarks
        {
            get { return this._Remarks; }
            set { this._Remarks = value; }
        }
        public string UserName
        {
            get { return this._UserName; }
            set { this._UserName = value; }
        }
        public bool IsDeleted
        {
            get { return this._IsDeleted; }
            set { this._IsDeleted = value; }
        }
        public string CustomerID
        {
            get { return this._CustomerID; }
            set { this._CustomerID = value; }
        }
        public int BranchID
        {
            get { return this._BranchID; }
            set { this._BranchID = value; }
        }
        #endregion
    }
}
