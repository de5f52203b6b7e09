/*
 * Models one deduction row as a serializable bag of fields and properties. Most properties pass
 * their field through unchanged. A set of string "Export" and "String" properties translates typed
 * values to and from text. Zero numbers and unset enums become an empty string or a fixed label,
 * and text is parsed back into the typed property. Unrecognised text falls back to zero, false or
 * the enum's zero value. Because those translators write through the typed properties, the two
 * views always share one stored value.
 */
using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Marks the type for runtime serialization, which copies the private fields below. Any field
    /// type added here must also be serializable for that to succeed.
    /// </summary>
    [Serializable]
    public class DeductionForm26
    {
        #region Private variables

        private string _CorrectionType;
        private CorrectionStatus _CorrectionStatus;
        /// <summary>
        /// Several ints are declared together. _FY backs the FinancialYear property despite the
        /// shorter name.
        /// </summary>
        private int _FY, _RowNo,_BranchID, _FormID, _Quarter, _DeductionSerialNo, _DeductionID, _DeducteeSerialNo;
        private string _CustID;
        private int _DeducteeID;
        private Salutation _Title;
        private string _DeducteeName, _PAN;
        private int _DeducteeCode;
        private int _EReturnID;
        private string _FlatDoorBlockNo, _NameOfBuilding;
        private string _StreetRoadName, _Area, _City;
        private int _StateID;
        private string _StateName;
        private string _Pincode;
        private string _Phone;
        private string _Email;
        private int _SectionID;
        private string _SectionName;
        /// <summary>
        /// Kept as a string, unlike the double amount fields, so it gets no numeric conversion. It
        /// is exposed under the upper-case name AMTCASHDRAWN.
        /// </summary>
        private string _AmtCashDrawn;
        private double _AmountOfPayment;
        private DateTime _AmountPaidCreditedDate;
        private double _IncomeTaxRate;
        private int _EntryType;
        private double _IncomeTaxAmount, _SurchargeRate, _SurchargeAmount, _CessRate, _CessAmount;
        private DateTime _TaxDeductedDate;
        private bool _IsBookEntry;
        private string _CertNo;
        private int _ChallanSerialNo;
        private NonDeductionReasonForForm26 _NonDeductionReason;
        private string _Mode;
        private bool _IsGrossingUp;
        private bool _IsTransporter;
        private bool _IsPANValidatedByITD;
        private string _UTN;
        private bool _IsTaxInfoEditable;
        /// <summary>
        /// These doubles have no Export counterpart, so they are never turned into blank text when
        /// zero.
        /// </summary>
        private Double _TaxDeductedRate;
        private Double _TaxDeducted;
        /// <summary>
        /// A Char field defaults to '\0' until set.
        /// </summary>
        private Char _TDSRateasPer;
	    private string _AckNo;
        private FormType _FormType;
        private int _RemittanceID;
        private int _CountryID;
        private string _CountryName;
        private string _Particulars;
        private int _ChallanEReturnID;

        #endregion

        public string CorrectionType { get { return _CorrectionType; } set { _CorrectionType = value; } }
        public CorrectionStatus CorrectionStatus { get { return _CorrectionStatus; } set { _CorrectionStatus = value; } }
        public int FinancialYear { get { return _FY; } set { _FY = value; } }
        public int RowNo { get { return _RowNo; } set { _RowNo = value; } }
        public int BranchID { get { return _BranchID; } set { _BranchID = value; } }
        public int FormID { get { return _FormID; } set { _FormID = value; } }        
        /// <summary>
        /// Stored independently of FormID; setting one does not update the other.
        /// </summary>
        public FormType FormType { get { return _FormType; } set { _FormType = value; } }
        public int Quarter { get { return _Quarter; } set { _Quarter = value; } }
        public int DeductionSerialNo { get { return _DeductionSerialNo; } set { _DeductionSerialNo = value; } }
        public int DeductionID { get { return _DeductionID; } set { _DeductionID = value; } }
        public int DeducteeSerialNo { get { return _DeducteeSerialNo; } set { _DeducteeSerialNo = value; } }
        public string CustID { get { return _CustID; } set { _CustID = value; } }
        public int DeducteeID { get { return _DeducteeID; } set { _DeducteeID = value; } }
        public Salutation Title { get { return _Title; } set { _Title = value; } }
        /// <summary>
        /// Text form of Title for import and export. The getter returns "" when Title is zero and
        /// otherwise the enum member name. The setter accepts only the exact, case-sensitive names
        /// listed. For example, "Mr" sets Salutation.Mr, while "mr" or "Mr." falls to the default
        /// and clears Title to 0.
        /// </summary>
        public string TitleExportImport
        {
            get { return (Title == 0) ? "" : Title.ToString(); }
            set
            {
               switch (value)
                {
                    case "Kum":
                        Title = Salutation.Kum;
                        break;
                    case "Mr":
                        Title = Salutation.Mr;
                        break;
                    case "Mrs":
                        Title = Salutation.Mrs;
                        break;
                    case "Ms":
                        Title = Salutation.Ms;
                        break;
                    case "Shri":
                        Title = Salutation.Shri;
                        break;
                    case "Smt":
                        Title = Salutation.Smt;
                        break;
                    case "Sri":
                        Title = Salutation.Sri;
                        break;
                    default:
                        // A literal 0 converts implicitly to the enum, giving the "no title" state
                        // that the getter renders as "".
                        Title = 0;
                        break;

                }
            }
        }
        public string DeducteeName { get { return _DeducteeName; } set { _DeducteeName = value; } }
        public string PAN { get { return _PAN; } set { _PAN = value; } }
        public int DeducteeCode { get { return _DeducteeCode; } set { _DeducteeCode = value; } }
        /// <summary>
        /// Separate from ChallanEReturnID further down; the class does not keep the two in step.
        /// </summary>
        public int EReturnID { get { return _EReturnID; } set { _EReturnID = value; } }
        /// <summary>
        /// The getter maps only code 1 to "Companies"; any other value, including an unset 0, reads
        /// as "Other than Companies". The setter stores 1 for the exact text "Companies" and 2 for
        /// anything else, including null or "". So reading an unset row and writing the text back
        /// changes the code from 0 to 2.
        /// </summary>
        public string DeducteeCodeString
        {
            get { return DeducteeCode == 1 ? "Companies" : "Other than Companies"; }
            set { DeducteeCode = value == "Companies" ? 1 : 2; }
        }
        public string FlatDoorBlockNo { get { return _FlatDoorBlockNo; } set { _FlatDoorBlockNo = value; } }
        public string NameOfBuilding { get { return _NameOfBuilding; } set { _NameOfBuilding = value; } }
        public string StreetRoadName { get { return _StreetRoadName; } set { _StreetRoadName = value; } }
        public string Area { get { return _Area; } set { _Area = value; } }
        public string City { get { return _City; } set { _City = value; } }
        public int StateID { get { return _StateID; } set { _StateID = value; } }
        public string StateName { get { return _StateName; } set { _StateName = value; } }
        public string Pincode { get { return _Pincode; } set { _Pincode = value; } }
        public string Phone { get { return _Phone; } set { _Phone = value; } }
        public string Email { get { return _Email; } set { _Email = value; } }
        public int SectionID { get { return _SectionID; } set { _SectionID = value; } }
        public string SectionName { get { return _SectionName; } set { _SectionName = value; } }
        public string AMTCASHDRAWN { get { return _AmtCashDrawn; } set { _AmtCashDrawn = value; } }
        public double AmountOfPayment { get { return _AmountOfPayment; } set { _AmountOfPayment = value; } }
        /// <summary>
        /// DateTime.MinValue when not assigned.
        /// </summary>
        public DateTime AmountPaidCreditedDate { get { return _AmountPaidCreditedDate; } set { _AmountPaidCreditedDate = value; } }
        public double IncomeTaxRate { get { return _IncomeTaxRate; } set { _IncomeTaxRate = value; } }
        public string IncomeTaxRateExport
        {
            get { return IncomeTaxRate == 0 ? "" : IncomeTaxRate.ToString("0"); }
            set { IncomeTaxRate = value == "" ? 0 : Convert.ToDouble(value); }
        }
        public int EntryType { get { return _EntryType; } set { _EntryType = value; } }
        public double IncomeTaxAmount { get { return _IncomeTaxAmount; } set { _IncomeTaxAmount = value; } }
        /// <summary>
        /// Same zero-to-blank and whole-number formatting as IncomeTaxRateExport, so an amount of
        /// 1234.56 exports as "1235".
        /// </summary>
        public string IncomeTaxAmountExport
        {
            get { return IncomeTaxAmount == 0 ? "" : IncomeTaxAmount.ToString("0"); }
            set { IncomeTaxAmount = value == "" ? 0 : Convert.ToDouble(value); }
        }
        public double SurchargeRate { get { return _SurchargeRate; } set { _SurchargeRate = value; } }
        /// <summary>
        /// The surcharge and cess Export properties below repeat the same blank-for-zero,
        /// round-to-whole-number and parse-back pattern.
        /// </summary>
        public string SurchargeRateExport
        {
            get { return SurchargeRate == 0 ? "" : SurchargeRate.ToString("0"); }
            set { SurchargeRate = value == "" ? 0 : Convert.ToDouble(value); }
        }
        public double SurchargeAmount { get { return _SurchargeAmount; } set { _SurchargeAmount = value; } }
        public string SurchargeAmountExport
        {
            get { return SurchargeAmount == 0 ? "" : SurchargeAmount.ToString("0"); }
            set { SurchargeAmount = value == "" ? 0 : Convert.ToDouble(value); }
        }
        public double CessRate { get { return _CessRate; } set { _CessRate = value; } }
        public string CessRateExport
        {
            get { return CessRate == 0 ? "" : CessRate.ToString("0"); }
            set { CessRate = value == "" ? 0 : Convert.ToDouble(value); }
        }
        public double CessAmount { get { return _CessAmount; } set { _CessAmount = value; } }
        public string CessAmountExport
        {
            get { return CessAmount == 0 ? "" : CessAmount.ToString("0"); }
            set { CessAmount = value == "" ? 0 : Convert.ToDouble(value); }
        }
        public DateTime TaxDeductedDate { get { return _TaxDeductedDate; } set { _TaxDeductedDate = value; } }
        /// <summary>
        /// Only the exact text "Yes" sets IsBookEntry to true. "yes", "Y", "" or null all store
        /// false.
        /// </summary>
        public string BookEntryString
        {
            get { return IsBookEntry == true ? "Yes" : "No"; }
            set { IsBookEntry = value == "Yes" ? true : false; }
        }
        public bool IsBookEntry { get { return _IsBookEntry; } set { _IsBookEntry = value; } }
        /// <summary>
        /// Text form of NonDeductionReason. The getter and setter use the same label strings, so a
        /// label read out can be written back to the same enum member. Any enum value not listed,
        /// including 0, reads as "".
        /// </summary>
        public string NonDeductionReasonString
        {
           get
           {
                // Each case returns a fixed label, and the setter below must use identical text,
                // including case and spacing, or that reason stops round-tripping.
                switch (NonDeductionReason)
                 {

                    case NonDeductionReasonForForm26.LowerDeductionNoDeductionUS197:
                        return "LOWER DEDUCTION/NO DEDUCTION U/S 197";
                    case NonDeductionReasonForForm26.NoDeductionUS197A:
                        return "NO DEDUCTION U/S 197A";
                    case NonDeductionReasonForForm26.PANNotAvailable:
                        // The percentages inside these labels are display text only. Choosing a
                        // reason here does not change IncomeTaxRate or any other field.
                        return "PAN Not available - Higher Rate (20%)";
                    case NonDeductionReasonForForm26.Transporter:
                        return "Transporter with valid PAN (0%)";
                    case NonDeductionReasonForForm26.AmountPaidCreditedisUnderThreshold:
                        return "Amount Paid/Credited is Under Threshold";
                    case NonDeductionReasonForForm26.SoftwareVendorTransaction:
                        return "Software Vendor Transaction";
                    case NonDeductionReasonForForm26.NODEDUCTIONUS197A1F:
                         return "NO DEDUCTION U/S 197A(1F)";
                    case NonDeductionReasonForForm26.DeductionInterestIncomeForSeniorCitizen:
                        return "Deduction on Interest Income for Senior Citizens";
                    case NonDeductionReasonForForm26.NoDeductionUS194N:
                        return "No deduction on account of Section 194N clause (iii) or (iv) or (v)";
                    
                    default:
                        return "";
                }
            }
            set
            {
                // Matching is exact and case-sensitive. Any unlisted text, including "" or null,
                // clears NonDeductionReason to the enum's zero value.
                switch (value)
                {
                    case "LOWER DEDUCTION/NO DEDUCTION U/S 197":
                        NonDeductionReason = NonDeductionReasonForForm26.LowerDeductionNoDeductionUS197;
                        break;
                    case "NO DEDUCTION U/S 197A":
                        NonDeductionReason = NonDeductionReasonForForm26.NoDeductionUS197A;
                        break;
                    case "PAN Not available - Higher Rate (20%)":
                        NonDeductionReason = NonDeductionReasonForForm26.PANNotAvailable;
                        break;
                    // Selecting the transporter reason does not set IsTransporter; that flag
                    // changes only through TransporterString or IsTransporter.
                    case "Transporter with valid PAN (0%)":
                        NonDeductionReason = NonDeductionReasonForForm26.Transporter;
                        break;
                    case "Amount Paid/Credited is Under Threshold":
                        NonDeductionReason = NonDeductionReasonForForm26.AmountPaidCreditedisUnderThreshold;
                        break;
                    case "Software Vendor Transaction":
                        NonDeductionReason = NonDeductionReasonForForm26.SoftwareVendorTransaction;
                        break;
                    case "NO DEDUCTION U/S 197A(1F)":
                        NonDeductionReason = NonDeductionReasonForForm26.NODEDUCTIONUS197A1F;
                        break;
                    case "Deduction on Interest Income for Senior Citizens":
                        NonDeductionReason = NonDeductionReasonForForm26.DeductionInterestIncomeForSeniorCitizen;
                        break;
                    case "No deduction on account of Section 194N clause (iii) or (iv) or (v)":
                        NonDeductionReason = NonDeductionReasonForForm26.NoDeductionUS194N;
                        break;
                    default:
                            NonDeductionReason = 0;
                        break;
                }

           }
        }
        /// <summary>
        /// Same "Yes"/"No" convention as BookEntryString: only the exact text "Yes" stores true.
        /// </summary>
        public string TransporterString
        {
            get { return IsTransporter == true ? "Yes" : "No"; }
            set { IsTransporter = value == "Yes" ? true : false; }
        }
        public string CertNo { get { return _CertNo; } set { _CertNo = value; } }
        public int ChallanSerialNo { get { return _ChallanSerialNo; } set { _ChallanSerialNo = value; } }
        public NonDeductionReasonForForm26 NonDeductionReason { get { return _NonDeductionReason; } set { _NonDeductionReason = value; } }
        /// <summary>
        /// 0 is written as "" and any other value as its digits. On input, "" gives 0 and null
        /// gives 0. Text such as "12.0" or "abc" makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public string ChallanSerialNoExport
        {
            get { return ChallanSerialNo == 0 ? "" : ChallanSerialNo.ToString("0"); }
            set { ChallanSerialNo = value == "" ? 0 : Convert.ToInt32(value); }

        }
        public string Mode { get { return _Mode; } set { _Mode = value; } }
        public bool IsGrossingUp { get { return _IsGrossingUp; } set { _IsGrossingUp = value; } }
        public bool IsTransporter { get { return _IsTransporter; } set { _IsTransporter = value; } }
        public bool IsPANValidatedByITD { get { return _IsPANValidatedByITD; } set { _IsPANValidatedByITD = value; } }
        public string UTN { get { return _UTN; } set { _UTN = value; } }
        public bool IsTaxInfoEditable { get { return _IsTaxInfoEditable; } set { _IsTaxInfoEditable = value; } }
        public Double TaxDeductedRate { get { return _TaxDeductedRate; } set { _TaxDeductedRate = value; } }
	    public Double TaxDeducted { get { return _TaxDeducted; } set { _TaxDeducted = value; } }
        public Char TDSRateasPer { get { return _TDSRateasPer; } set { _TDSRateasPer = value; } }
        public string AckNo { get { return _AckNo; } set { _AckNo = value; } }
        public int RemittanceID { get { return _RemittanceID; } set { _RemittanceID = value; } }
        public int CountryID { get { return _CountryID; } set { _CountryID = value; } }
        public string CountryName { get { return _CountryName; } set { _CountryName = value; } }
        public string Particulars { get { return _Particulars; } set { _Particulars = value; } }
        public int ChallanEReturnID { get { return _ChallanEReturnID; } set { _ChallanEReturnID = value; } }

        /// <summary>
        /// Fields declared after the main property list. They are exposed below under upper-case
        /// property names and pass through with no conversion.
        /// </summary>
        private string _PANRef;
        private int _UpdateIndicator;
        private string _EmailDed;
        private string _ContactDed;
        private string _AddrDed;
        private string _IdentNoDed;
        private string _Addr5;
        private string _AdditionalField;
        private string _CustomerId;
        private string _TransId;

        public string PANREFERENCE { get { return _PANRef; } set { _PANRef = value; } }
        /// <summary>
        /// Defaults to 0 when not set.
        /// </summary>
        public int UPDATEINDICATOR { get { return _UpdateIndicator; } set { _UpdateIndicator = value; } }
        public string EMAILDED { get { return _EmailDed; } set { _EmailDed = value; } }
        public string CONTACTNODED { get { return _ContactDed; } set { _ContactDed = value; } }
        public string ADDRESSDED { get { return _AddrDed; } set { _AddrDed = value; } }
        public string IDENTNUMDED { get { return _IdentNoDed; } set { _IdentNoDed = value; } }
        public string ADDRESS5 { get { return _Addr5; } set { _Addr5 = value; } }
        public string ADDITIONALFIELD1 { get { return _AdditionalField; } set { _AdditionalField = value; } }
        /// <summary>
        /// Independent of CustID; the class holds two separate customer identifier strings and
        /// never copies between them.
        /// </summary>
        public string CUSTOMERID { get { return _CustomerId; } set { _CustomerId = value; } }
        /// <summary>
        /// Backed by _TransId; the string is stored exactly as given.
        /// </summary>
        public string TRANSACTIONSEQNO { get { return _TransId; } set { _TransId = value; } }
    }
}
