using System;
using System.Collections.Generic;
using System.Linq;
using Jalsano.Framework;
using Jalsano.Framework.Utils;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Payee who is not an employee. It adds bank, section applicability, tax rate and certificate
    /// data to the Deductee fields.
    /// </summary>
    [Serializable]
    public class NonEmployee : Deductee
    {
        /// <summary>
        /// NonEmployee's ID
        /// </summary>
        int nonEmployeeId;
        /// <summary>
        /// Stored separately from the inherited DeducteeID. Nothing keeps the two equal.
        /// </summary>
        public int NonEmployeeID
        {
            get { return nonEmployeeId; }
            set { nonEmployeeId = value; }
        }
        /// <summary>
        /// NonEmployee Code
        /// </summary>
        int deducteeCode;
        public int DeducteeCode
        {
            get { return deducteeCode; }
            set { deducteeCode = value; }
        }
        /// <summary>
        /// Whether the Sections are applicable for NonEmployee
        /// </summary>
        bool isApplicable26;
        public bool IsApplicable26
        {
            get { return isApplicable26; }
            set { isApplicable26 = value; }
        }
        /// <summary>
        /// Whether the Section 27 or 27A are applicable for NonEmployee
        /// </summary>
        private bool IsApplicable27_27A;
        /// <summary>
        /// A single flag covers both section 27 and 27A, as the backing field name shows. They
        /// cannot be set independently.
        /// </summary>
        public bool IsApplicable27
        {
            get { return IsApplicable27_27A; }
            set { IsApplicable27_27A = value; }
        }
        /// <summary>
        /// Whether the Section 27E are applicable for NonEmployee
        /// </summary>
        bool isApplicable27E;
        public bool IsApplicable27E
        {
            get { return isApplicable27E; }
            set { isApplicable27E = value; }
        }
        /// <summary>
        /// Whether the NonEmployee is a Transporter
        /// </summary>
        bool isTransporter;
        public bool IsTransporter
        {
            get { return isTransporter; }
            set { isTransporter = value; }
        }
        /// <summary>
        /// Export Code for NonEmployee
        /// </summary>
        String expCode;
        public String ExpCode
        {
            get { return expCode; }
            set { expCode = value; }
        }
        /// <summary>
        /// Specified Code for NonEmployee
        /// </summary>
        String specifiedCode;
        public String SpecifiedCode
        {
            get { return specifiedCode; }
            set { specifiedCode = value; }
        }
        /// <summary>
        /// Beneficiary Account number for NonEmployee
        /// </summary>
        string benificiaryAccNo;
        public string BenificiaryAccNo
        {
            get { return benificiaryAccNo; }
            set { benificiaryAccNo = value; }
        }
        /// <summary>
        /// IFSC Code of Bank for NonEmployee
        /// </summary>
        String ifScCode;
        public String IFSCCode
        {
            get { return ifScCode; }
            set { ifScCode = value; }
        }
        /// <summary>
        /// Tax Rate for the Non Employee
        /// </summary>
        double taxRate;
        /// <summary>
        /// TaxRate and TaxRateLimit are plain doubles. No range is checked, so negative or very
        /// large rates are accepted.
        /// </summary>
        public double TaxRate
        {
            get { return taxRate; }
            set { taxRate = value; }
        }
        /// <summary>
        /// Tax Rate Limit for NonEmployee
        /// </summary>
        double taxRateLimit;
        public double TaxRateLimit
        {
            get { return taxRateLimit; }
            set { taxRateLimit = value; }
        }
        /// <summary>
        /// Status of Entry
        /// </summary>
        DeducteeStatus status;
        public DeducteeStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        /// <summary>
        /// Whether to make TDS from First payment made for NonEmployee or not
        /// </summary>
        bool makeTDSFromFirstPay;
        /// <summary>
        /// This flag is separate from TDSRate.MakeTDSFromFirstPayment, which is a different
        /// property with a different name. Setting one does not set the other.
        /// </summary>
        public bool MakeTDSFromFirstPay
        {
            get { return makeTDSFromFirstPay; }
            set { makeTDSFromFirstPay = value; }
        }
        /// <summary>
        /// BankName for NonEmployee
        /// </summary>
        string bankName;
        /// <summary>
        /// TDSRate declares its own BankName, BranchName and STRegNo, which hide these. Reading
        /// through a NonEmployee reference returns this field, not the TDSRate one.
        /// </summary>
        public string BankName
        {
            get { return bankName; }
            set { bankName = value; }
        }
        /// <summary>
        /// BranchName of Bank for NonEmployee
        /// </summary>
        String branchName;
        public String BranchName
        {
            get { return branchName; }
            set { branchName = value; }
        }
        /// <summary>
        /// BankID for NonEmployee
        /// </summary>
        int bankId;
        public int BankID
        {
            get { return bankId; }
            set { bankId = value; }
        }
        /// <summary>
        /// Service TaxRegistration Number
        /// </summary>
        String sTRegNo;
        public String STRegNo
        {
            get { return sTRegNo; }
            set { sTRegNo = value; }
        }
        /// <summary>
        /// GST Identification Number
        /// </summary>
        String gstin;
        public String GSTIN
        {
            get { return gstin; }
            set { gstin = value; }
        }
        /// <summary>
        /// Date and Time of entry Creation
        /// </summary>
        DateTime createdOn;
        /// <summary>
        /// Separate from the inherited EntryDate. Both default to DateTime.MinValue until assigned.
        /// </summary>
        public DateTime CreatedOn
        {
            get { return createdOn; }
            set { createdOn = value; }
        }
        /// <summary>
        /// ContactPerson's Name for NonEmployee
        /// </summary>
        String contactPersonName;
        public String ContactPersonName
        {
            get { return contactPersonName; }
            set { contactPersonName = value; }
        }
        /// <summary>
        /// Designation of Contact Person
        /// </summary>
        string personDesignation;
        public string PersonDesignation
        {
            get { return personDesignation; }
            set { personDesignation = value; }
        }
        /// <summary>
        /// Number of entries for a Deductee
        /// </summary>
        int record_Count;
        /// <summary>
        /// Set by the caller. It is not computed from any list on this object.
        /// </summary>
        public int RecordCount
        {
            get { return record_Count; }
            set { record_Count = value; }
        }

        /// <summary>
        /// Certificate detail for NON -15C and 15H
        /// </summary>
        List<CertDetails> certDetail;
        /// <summary>
        /// Null until assigned, so callers must check before enumerating. The list is stored by
        /// reference, so later changes to it show here.
        /// </summary>
        public List<CertDetails> CertDetail
        {
            get { return certDetail; }
            set { certDetail = value; }
        }    
    }
}
