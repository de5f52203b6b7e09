/*
 * Plain data holders for a customer's tax payment, its audit entry, an amount and date range, and
 * accounting code heads. Each class is a set of fields behind get/set properties with no
 * validation, defaults or logic, so every field starts at its type's default: 0 for numbers, null
 * for strings, arrays and objects, and DateTime.MinValue for dates. CustomerDTaxPayment refers to
 * the other parts through audit, CustomerMaster and PaymentRange, which stay null until a caller
 * assigns them. Unlike Audit, none of these classes carries [Serializable].
 */
using System;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects.Customer
{
    /// <summary>
    /// One payment row: the tax amount split into components, reference numbers, and an attached
    /// document with its metadata. No total is computed here; the component properties are
    /// independent and may each hold any decimal, including negatives.
    /// </summary>
    public class CustomerDTaxPayment
    {
        #region members
        private Int32 dTaxPayID;
        private int challanType;
        private int taxApplicable;
        private int paymentType;
        /// <summary>
        /// Int32 and int are the same type in C#, so the mixed spellings in these fields make no
        /// difference in range.
        /// </summary>
        private Int32 dTaxID;
        private Int32 natureOfPay;
        /// <summary>
        /// Money fields use decimal, which holds base-10 amounts exactly, so summing IncomeTax,
        /// Surcharge, Cess and the rest does not pick up binary rounding; for example 0.1m + 0.2m
        /// is exactly 0.3m.
        /// </summary>
        private decimal incomeTax;
        private decimal surcharge;
        private decimal cess;
        private decimal interest;
        private decimal penalty;
        private decimal others;
        private decimal lateFee;
        private string charRefNo;
        private string bankRefNo;
        /// <summary>
        /// ReferenceDoc hands out and stores this array reference directly, so changing the bytes
        /// of an array taken from the getter changes this object's document too.
        /// </summary>
        private byte[] referenceDoc;
        private int contentType;
        private string fileName;
        private string finacleTransID;
        /// <summary>
        /// Exposed through the lowercase property date, not through a property named after the
        /// field.
        /// </summary>
        private DateTime paymentDate;
        private string assessmentYear;
        /// <summary>
        /// Reached through the lowercase property audit; nothing here ties its DTaxPayID to this
        /// payment's DTaxPayID.
        /// </summary>
        private CustomerDTaxPayAudit payAudit;
        private CustomerDTaxMaster customerMaster;
        private CustomerPaymentAmount paymentRange;
        #endregion
        #region Properties
        public Int32 DTaxPayID
        {
            get { return dTaxPayID; }
            set { dTaxPayID = value; }
        }
        public int ChallanType
        {
            get { return challanType; }
            set { challanType = value; }
        }
        public int TaxApplicable
        {
            get { return taxApplicable; }
            set { taxApplicable = value; }
        }
        public int PaymentType
        {
            get { return paymentType; }
            set { paymentType = value; }
        }
        public Int32 DTaxID
        {
            get { return dTaxID; }
            set { dTaxID = value; }
        }
        public Int32 NatureOFPay
        {
            get { return natureOfPay; }
            set { natureOfPay = value; }
        }
        public decimal IncomeTax
        {
            get { return incomeTax; }
            set { incomeTax = value; }
        }
        public decimal Surcharge
        {
            get { return surcharge; }
            set { surcharge = value; }
        }
        public decimal Cess
        {
            get { return cess; }
            set { cess = value; }
        }
        public decimal Interest
        {
            get { return interest; }
            set { interest = value; }
        }
        public decimal Penalty
        {
            get { return penalty; }
            set { penalty = value; }
        }
        public decimal Others
        {
            get { return others; }
            set { others = value; }
        }
        public decimal LateFee
        {
            get { return lateFee; }
            set { lateFee = value; }
        }
        public string CharRefNO
        {
            get { return charRefNo; }
            set { charRefNo = value; }
        }
        public string BankRefNO
        {
            get { return bankRefNo; }
            set { bankRefNo = value; }
        }
        public byte[] ReferenceDoc
        {
            get { return referenceDoc; }
            set { referenceDoc = value; }
        }
        /// <summary>
        /// ContentType and FileName describe ReferenceDoc but are independent fields: setting the
        /// document does not update them, and a null ReferenceDoc may sit beside a non-empty
        /// FileName.
        /// </summary>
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
        /// <summary>
        /// FinacleTransID, CharRefNO and BankRefNO are free-form strings; none is trimmed, checked
        /// for format or required to be set.
        /// </summary>
        public string FinacleTransID
        {
            get { return finacleTransID; }
            set { finacleTransID = value; }
        }
        public DateTime date
        {
            get { return paymentDate; }
            set { paymentDate = value; }
        }
        /// <summary>
        /// AssessmentYear is kept as a string, not a number or date, so its format is whatever the
        /// caller supplies.
        /// </summary>
        public string AssessmentYear
        {
            get { return assessmentYear; }
            set { assessmentYear = value; }
        }
        public CustomerDTaxPayAudit audit
        {
            get { return payAudit; }
            set { payAudit = value; }
        }
        public CustomerDTaxMaster CustomerMaster
        {
            get { return customerMaster; }
            set { customerMaster = value; }
        }
        public CustomerPaymentAmount PaymentRange
        {
            get { return paymentRange; }
            set { paymentRange = value; }
        }

        #endregion
    }
    /// <summary>
    /// Audit entry for a payment, linked to it only by the DTaxPayID value it carries. Status
    /// defaults to the TransactionStatus value 0, and isDeleted defaults to false.
    /// </summary>
    public class CustomerDTaxPayAudit
    {
        #region member

        private Int32 dTaxPayAuditID;
        private Int32 dTaxPayID;
        private Int32 branchID;
        private TransactionStatus status;
        private DateTime auditDate;
        private Boolean deleted;
        private string userName;
        private string remarks;
        /// <summary>
        /// createdBranch and custCreatedBranch are separate strings with no rule linking them to
        /// each other or to branchID.
        /// </summary>
        private string createdBranch;
        private string custCreatedBranch;
        #endregion
        #region property

        public Int32 DTaxPayAuditID
        {
            get { return dTaxPayAuditID; }
            set { dTaxPayAuditID = value; }
        }
        public Int32 DTaxPayID
        {
            get { return dTaxPayID; }
            set { dTaxPayID = value; }
        }
        public Int32 BranchID
        {
            get { return branchID; }
            set { branchID = value; }
        }
        public TransactionStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        public DateTime AuditDate
        {
            get { return auditDate; }
            set { auditDate = value; }
        }
        public Boolean isDeleted
        {
            get { return deleted; }
            set { deleted = value; }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public string CreatedBranch
        {
            get { return createdBranch; }
            set { createdBranch = value; }
        }
        public string CustCreatedBranch
        {
            get { return custCreatedBranch; }
            set { custCreatedBranch = value; }
        }
        #endregion
    }
    /// <summary>
    /// Four From/To pairs covering total, income tax, interest and transaction date. Nothing checks
    /// that From is not above To. A new instance holds 0 to 0 and DateTime.MinValue to
    /// DateTime.MinValue, so every pair starts with equal bounds.
    /// </summary>
    public class CustomerPaymentAmount
    {
        #region member
        private decimal totalFrom;
        private decimal totalTo;
        private decimal incomeTaxFrom;
        private decimal incomeTaxTo;
        private decimal interestFrom;
        private decimal interestTo;
        private System.DateTime transDateFrom;
        private System.DateTime transDateTo;
        #endregion
        #region Properties
        public decimal TotalFrom
        {
            get { return totalFrom; }
            set { totalFrom = value; }
        }
        public decimal TotalTo
        {
            get { return totalTo; }
            set { totalTo = value; }
        }
        public decimal IncomeTaxFrom
        {
            get { return incomeTaxFrom; }
            set { incomeTaxFrom = value; }
        }
        public decimal IncomeTaxTo
        {
            get { return incomeTaxTo; }
            set { incomeTaxTo = value; }
        }
        public decimal InterestFrom
        {
            get { return interestFrom; }
            set { interestFrom = value; }
        }
        public decimal InterestTo
        {
            get { return interestTo; }
            set { interestTo = value; }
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
        #endregion
     
    }
    /// <summary>
    /// Maps a pay code and payment type to three code strings for tax, interest and penalty.
    /// PaymentType is a plain int here, as in CustomerDTaxPayment, so any int value is accepted
    /// without a check.
    /// </summary>
    public class AccountingHeads
    {
        #region Member
        private Int32 payCodeID;
        private int paymentType;
        private string paymentName;
        private string taxCode;
        private string interestCode;
        private string penaltyCode;
        #endregion
        #region properties
        public Int32 PayCodeID
        {
            get { return payCodeID; }
            set { payCodeID = value; }
        }
        public int PaymentType
        {
            get { return paymentType; }
            set { paymentType = value; }
        }
        public string PaymentName
        {
            get { return paymentName; }
            set { paymentName = value; }
        }
        public string TaxCode
        {
            get { return taxCode; }
            set { taxCode = value; }
        }
        public string InterestCode
        {
            get { return interestCode; }
            set { interestCode = value; }
        }
        public string PenaltyCode
        {
            get { return penaltyCode; }
            set { penaltyCode = value; }
        }
        #endregion
    }
}
