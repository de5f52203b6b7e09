/*
 * Holds one amount recorded against a branch and an account, with room for five more form-type,
 * account-number and amount entries in the numbered slots F1 to F5. Every member is a plain field
 * behind a get/set property, so nothing totals the slots, links them to the main Amount, or checks
 * whether a slot is filled. Unlike the other two classes, this one carries no Serializable
 * attribute.
 */
using System;

namespace Jalsano.TDS.BusinessObjects
{
    public class ParkedAmount
    {
        /// <summary>
        /// Month and year share one Int32, and callers decide how they are packed into it.
        /// </summary>
        private Int32 _monthyear;
        private int _id;
        /// <summary>
        /// Branch, BranchCode and BranchID are three separate values with no lookup between them,
        /// so a caller that changes one must change the others to keep them consistent.
        /// </summary>
        private string _branch;
        private string _accountno;
        private double _amount;
        /// <summary>
        /// Backs FormType for the main entry, and each numbered slot keeps its own form type in a
        /// separate field.
        /// </summary>
        private string _ftype;
        private string _branchCode;
        private int _branchID;

        /// <summary>
        /// Each slot is three independent fields. An unused slot has null strings and an amount of
        /// 0, which is also how a filled slot with a zero amount looks, so the amount alone cannot
        /// tell an empty slot from a zero one.
        /// </summary>
        private string _f1FormType;
        private string _f1AccountNumber;
        private double _f1Amount;
        private string _f2FormType;
        private string _f2AccountNumber;
        private double _f2Amount;
        private string _f3FormType;
        private string _f3AccountNumber;
        private double _f3Amount;
        private string _f4FormType;
        private string _f4AccountNumber;
        private double _f4Amount;
        private string _f5FormType;
        private string _f5AccountNumber;
        private double _f5Amount;

        public Int32 MonthYear
        {
            get { return _monthyear; }
            set { _monthyear = value; }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Branch
        {
            get { return _branch; }
            set { _branch = value; }
        }
        public string AccountNo
        {
            get { return _accountno; }
            set { _accountno = value; }
        }
        public double Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }
        public string FormType
        {
            get { return _ftype; }
            set { _ftype = value; }
        }

        public string BranchCode
        {
            get { return _branchCode; }
            set { _branchCode = value; }
        }

        public int BranchID
        {
            get { return _branchID; }
            set { _branchID = value; }
        }

        public string F1FormType
        {
            get { return _f1FormType; }
            set { _f1FormType = value; }
        }
        public string F1AccountNumber
        {
            get { return _f1AccountNumber; }
            set { _f1AccountNumber = value; }
        }
        public double F1Amount
        {
            get { return _f1Amount; }
            set { _f1Amount = value; }
        }

        public string F2FormType
        {
            get { return _f2FormType; }
            set { _f2FormType = value; }
        }
        public string F2AccountNumber
        {
            get { return _f2AccountNumber; }
            set { _f2AccountNumber = value; }
        }
        public double F2Amount
        {
            get { return _f2Amount; }
            set { _f2Amount = value; }
        }

        public string F3FormType
        {
            get { return _f3FormType; }
            set { _f3FormType = value; }
        }
        public string F3AccountNumber
        {
            get { return _f3AccountNumber; }
            set { _f3AccountNumber = value; }
        }
        public double F3Amount
        {
            get { return _f3Amount; }
            set { _f3Amount = value; }
        }

        public string F4FormType
        {
            get { return _f4FormType; }
            set { _f4FormType = value; }
        }
        public string F4AccountNumber
        {
            get { return _f4AccountNumber; }
            set { _f4AccountNumber = value; }
        }
        public double F4Amount
        {
            get { return _f4Amount; }
            set { _f4Amount = value; }
        }

        public string F5FormType
        {
            get { return _f5FormType; }
            set { _f5FormType = value; }
        }
        public string F5AccountNumber
        {
            get { return _f5AccountNumber; }
            set { _f5AccountNumber = value; }
        }
        public double F5Amount
        {
            get { return _f5Amount; }
            set { _f5Amount = value; }
        }   
    }
}
