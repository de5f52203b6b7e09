/*
 * Holds one audit entry for a customer tax record as plain get/set properties over private fields,
 * with no validation or logic. CustomerDTaxMaster keeps one instance of this type in its
 * customerDTaxAudit property.
 */
using System;

namespace Jalsano.TDS.BusinessObjects.Customer
{
    public class CustomerDTaxAudit
    {
        private int _id;

        public int dTaxAuditID
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _Tid;

        public int dTaxID
        {
            get { return _Tid; }
            set { _Tid = value; }
        }

        private DateTime _date;

        /// <summary>
        /// DateTime is a value type, so an unset audit date reads as DateTime.MinValue, not null.
        /// </summary>
        public DateTime auditDate
        {
            get { return _date; }
            set { _date = value; }
        }

        private Framework.TransactionStatus _status;

        /// <summary>
        /// The type comes from the Framework namespace; until it is set, it holds that type's
        /// default value.
        /// </summary>
        public Framework.TransactionStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Remarks and UserName stay null until assigned; nothing here trims or checks length.
        /// </summary>
        private string _remarks;

        public string Remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }

        private string _userName;

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        private bool _isDeleted;

        public bool isDeleted
        {
            get { return _isDeleted; }
            set { _isDeleted = value; }
        }

        /// <summary>
        /// An unset branch reads as 0.
        /// </summary>
        private int _brid;

        public int BranchID
        {
            get { return _brid; }
            set { _brid = value; }
        }

        
    }
}
