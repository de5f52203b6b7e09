/*
 * Extends the deduction record with two integer serial numbers, each kept in a private field
 * behind a get/set property with no checks; all other data comes from the inherited Deduction
 * members.
 */
using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class AccessDeduction : Deduction
    {
        private Int32 _AccSerialNumber;
        private Int32 _AccPartPaymentSerialNo;

        public Int32 AccSerialNumber
        {
            get { return this._AccSerialNumber; }
            set { this._AccSerialNumber = value; }
        }
        public Int32 AccPartPaymentSerialNo
        {
            get { return this._AccPartPaymentSerialNo; }
            set { this._AccPartPaymentSerialNo = value; }
        }
    }
}
