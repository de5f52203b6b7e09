/*
 * Describes one indirect tax payment as settable data: six account-code and amount slots,
 * reference numbers, an optional attached document held as raw bytes with its content type and
 * file name, plus links to an audit trail and a master record. The class both derives from
 * IndirectTax and holds a separate IndirectTax in IndirectTaxMaster, so the inherited values and
 * the referenced master can differ. From/To pairs for dates and totals sit beside the
 * single-payment fields. Nothing here computes, validates or totals any value.
 */
using System;

namespace Jalsano.TDS.BusinessObjects.Customer
{
    /// <summary>
    /// Through the base class, an IndirectTaxPayment can be passed wherever an IndirectTax is
    /// expected, and it also exposes every public member IndirectTax declares.
    /// </summary>
    public class IndirectTaxPayment : IndirectTax   
    {
        private int itaxPayID;
        private int branchID;
        private string branchName;
        private int paymentType;
        private int itaxID;
        /// <summary>
        /// AccCodeN and AmtPayN are paired only by their number; no code links them, so an amount
        /// can be set without an account code, and the six amounts are never summed here.
        /// </summary>
        private string accCode1;
        private string accCode2;
        private string accCode3;
        private string accCode4;
        private string accCode5;
        private string accCode6;
        /// <summary>
        /// Amounts are decimal, so a sum such as 0.10 + 0.20 comes to exactly 0.30, and each amount
        /// reads as 0 until set.
        /// </summary>
        private decimal amtPay1;
        private decimal amtPay2;
        private decimal amtPay3;
        private decimal amtPay4;
        private decimal amtPay5;
        private decimal amtPay6;
        private string chaRefno;
        private string bankRefno;
        /// <summary>
        /// RefDoc is stored and returned by reference, so a caller that changes bytes in the array
        /// it received also changes the document held here; it is null until assigned.
        /// </summary>
        private byte[] refDoc;
        private int contentType;
        private string fileName;
        private string finacleTransID;
        /// <summary>
        /// dte backs the lowercase property date and reads as DateTime.MinValue if never set.
        /// </summary>
        private DateTime dte;
        /// <summary>
        /// Branch, BranchName, BranchID and CreatedBranchPay are four separate fields; setting one
        /// never updates another.
        /// </summary>
        private string branch;
        private string createdBranchPay;
        /// <summary>
        /// TransDateFrom/TransDateTo and ItaxTotalFrom/ItaxTotalTo are kept exactly as given, with
        /// no check that From is not after To, so a range of 500 to 100 is accepted.
        /// </summary>
        private DateTime transDateFrom;
        private DateTime transDateTo;
        private IndirectTaxPayAuditTrail indirectTaxPayAuditTrail;
        /// <summary>
        /// Assigning IndirectTaxMaster does not copy its values into the inherited IndirectTax part
        /// of this payment.
        /// </summary>
        private IndirectTax indirectTaxMaster;
        private decimal itaxTotalFrom;
        private decimal itaxTotalTo;
        #region Mandatory Fields
        public int ItaxPayID
        {
            get { return itaxPayID; }
            set { itaxPayID = value; }
        }

        public int BranchID
        {
            get { return branchID; }
            set { branchID = value; }
        }
        public string BranchName
        {
            get { return branchName; }
            set { branchName = value; }
        }
        public int PaymentType
        {
            get { return paymentType; }
            set { paymentType = value; }
        }
        public int ItaxID
        {
            get { return itaxID; }
            set { itaxID = value; }
        }
        public string AccCode1
        {
            get { return accCode1; }
            set { accCode1 = value; }
        }
        public string AccCode2
        {
            get { return accCode2; }
            set { accCode2 = value; }
        }
        public string AccCode3
        {
            get { return accCode3; }
            set { accCode3 = value; }
        }
        public string AccCode4
        {
            get { return accCode4; }
            set { accCode4 = value; }
        }
        public string AccCode5 
        {
            get { return accCode5; }
            set { accCode5 = value; }
        }
        public string AccCode6
        {
            get { return accCode6;}
            set { accCode6 = value;}
        }
        public decimal AmtPay1
        {
            get { return amtPay1; }
            set { amtPay1 = value; }
        }

        public decimal AmtPay2
        {
            get { return amtPay2; }
            set { amtPay2 = value; }
        }
        public decimal AmtPay3
        {
            get { return amtPay3; }
            set { amtPay3 = value; }
        }
        public decimal AmtPay4
        {
            get { return amtPay4; }
            set { amtPay4 = value; }
        }
        public decimal AmtPay5
        {
            get { return amtPay5; }
            set { amtPay5 = value; }
        }
        public decimal AmtPay6
        {
            get { return amtPay6; }
            set { amtPay6 = value; }
        }
        public string ChaRefno
        {
            get { return chaRefno; }
            set { chaRefno = value; }
        }
        public string BankRefno
        {
            get {return bankRefno;}
            set {bankRefno = value;}
        }
        public byte[] RefDoc
        {
            get { return refDoc; }
            set { refDoc = value; }
        }
        public int ContentType
        {
            get { return contentType; }
            set { contentType = value; }
        }
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        public string FinacleTransID
        {
            get{return finacleTransID;}
            set{finacleTransID = value;}
        }
        public DateTime date
        {
            get { return dte; }
            set { dte = value; }
        }
        public string Branch
        {
            get{return branch;}
            set
            {branch = value;}
        }
        public string CreatedBranchPay
        {
            get{return createdBranchPay;}
            set{createdBranchPay = value;}
        }
        public DateTime TransDateFrom
        {
            get { return transDateFrom; }
            set { transDateFrom = value; }
        }
        public DateTime TransDateTo
        {
            get { return transDateTo; }
            set { transDateTo = value; }
        }
        public IndirectTaxPayAuditTrail IndirectTaxPayAuditTrail
        {
            get { return indirectTaxPayAuditTrail; }
            set { indirectTaxPayAuditTrail = value; }
        }
        public IndirectTax IndirectTaxMaster
        {
            get { return indirectTaxMaster; }
            set { indirectTaxMaster = value; }
        }
        public decimal ItaxTotalFrom
        {
            get { return itaxTotalFrom; }
            set { itaxTotalFrom = value; }
        }
        public decimal ItaxTotalTo
        {
            get { return itaxTotalTo; }
            set { itaxTotalTo = value; }
        }
        #endregion Mandatory Fields
    }
}
