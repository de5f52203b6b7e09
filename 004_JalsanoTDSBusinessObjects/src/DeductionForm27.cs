using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    [Serializable]
    /// <summary>
    /// This class represents Various deductions done for a specific deductor.
    /// </summary>
    public class DeductionForm27
    {
        private int _rowNo;
        private int _branchID;

        #region Properties
        
        /// <summary>
        /// Identifies the serial No of the row being returned.
        /// </summary>
        public int RowNo
        {
            get { return _rowNo; }
            set { _rowNo = value; }
        }

        /// <summary>
        /// Identifies the Branch by it's unique id.
        /// </summary>
        public int BranchID
        {
            get { return _branchID; }
            set { _branchID = value; }
        }

        private int _formID;
        /// <summary>
        /// Identifies the form number.
        /// </summary>
        public int FormID
        {
            get { return this._formID; }
            set { this._formID = value; }
        }

        private int _quarter;
        /// <summary>
        /// Identifies the quarter..
        /// </summary>
        public int Quarter
        {
            get { return this._quarter; }
            set { this._quarter = value; }
        }


        private int _deductionSerialNo;

        /// <summary>
        /// This is kept separately from DeducteeSerialNo and RowNo. Nothing in this class links
        /// these numbers to each other.
        /// </summary>
        public int DeductionSerialNo
        {
            get { return this._deductionSerialNo; }
            set { this._deductionSerialNo = value; }
        }

        private int _deducteeSerialNo;

        public int DeducteeSerialNo
        {
            get { return this._deducteeSerialNo; }
            set { this._deducteeSerialNo = value; }
        }

        private string _custID;

        public string CustID
        {
            get { return this._custID; }
            set { this._custID = value; }
        }

        private Salutation _title2;
        /// <summary>
        /// Title
        /// </summary>
        public Salutation Title
        {
            get { return this._title2; }
            set { this._title2 = value; }
        }

        /// <summary>
        /// TitleExportImport
        /// </summary>
        public string TitleExportImport
        {
            set
            {
                // The match is exact and case-sensitive, so "mr", "MR." or a title with stray
                // spaces falls to the default. Any text that is not one of the seven listed
                // spellings sets Title to Salutation.None instead of throwing an error.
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
                        Title = Salutation.None;
                        break;
                }
            }
            // Title reads back as an empty string when it is Salutation.None, so an unset or
            // unrecognised title is written out as a blank field rather than as the word "None".
            get { return Title == Salutation.None ? "" : Title.ToString(); }
        }
        
        private string _DeducteeName;
        /// <summary>
        /// Identifies the name of the person..
        /// </summary>
        public string DeducteeName
        {
            get { return this._DeducteeName; }
            set { this._DeducteeName = value; }
        }


        private string _PAN;
        /// <summary>
        /// Identifies the Permanent Account No of the person.
        /// </summary>
        public string PAN
        {
            get { return this._PAN; }
            set { this._PAN = value; }
        }

        private int _DeducteeCode;
        /// <summary>
        /// Indicates whether the deductee is company or other
        /// </summary>
        public int DeducteeCode
        {
            get { return this._DeducteeCode; }
            set { this._DeducteeCode = value; }
        }

        public string DeducteeCodeString
        {
            // Any code other than 1 is reported as "Other than Companies", which includes the
            // default 0.
            get { return DeducteeCode == 1 ? "Companies" : "Other than Companies"; }
            // Only the exact text "Companies" maps to 1. Every other string, including null or a
            // different case, stores 2.
            set { DeducteeCode = (value == "Companies" ? 1 : 2); }
        }

        private string _FlatDoorBlockNo;
        /// <summary>
        /// Identifies the flat No of the person.
        /// </summary>
        public string FlatDoorBlockNo
        {
            get { return this._FlatDoorBlockNo; }
            set { this._FlatDoorBlockNo = value; }
        }

        private string _NameOfBuilding;
        /// <summary>
        /// Identifies the building name.
        /// </summary>
        public string NameOfBuilding
        {
            get { return this._NameOfBuilding; }
            set { this._NameOfBuilding = value; }
        }

        private string _StreetRoadName;
        /// <summary>
        /// Identifies the street/road name.
        /// </summary>
        public string StreetRoadName
        {
            get { return this._StreetRoadName; }
            set { this._StreetRoadName = value; }
        }

        private string _Area;
        /// <summary>
        /// Identifies the area.
        /// </summary>
        public string Area
        {
            get { return this._Area; }
            set { this._Area = value; }
        }

        private string _City;
        /// <summary>
        /// Identifies the city.
        /// </summary>
        public string City
        {
            get { return this._City; }
            set { this._City = value; }
        }

        private int _StateID;
        /// <summary>
        /// Identifies the state id with reference to State class.
        /// </summary>
        public int StateID
        {
            get { return this._StateID; }
            set { this._StateID = value; }
        }

        private string _StateName;
        /// <summary>
        /// Identifies the State name.
        /// </summary>
        public string StateName
        {
            get { return this._StateName; }
            set { this._StateName = value; }
        }

        private string _Pincode;
        /// <summary>
        /// Identifies the Pincode.
        /// </summary>
        public string Pincode
        {
            get { return this._Pincode; }
            set { this._Pincode = value; }
        }

        private string _Phone;
        /// <summary>
        /// Identifies the phone.
        /// </summary>
        public string Phone
        {
            get { return this._Phone; }
            set { this._Phone = value; }
        }

        private string _Email;
        /// <summary>
        /// Identifies the email.
        /// </summary>
        public string Email
        {
            get { return this._Email; }
            set { this._Email = value; }
        }

        private int _SectionID;
        /// <summary>
        /// Identifies the section id.
        /// </summary>
        public int SectionID
        {
            get { return this._SectionID; }
            set { this._SectionID = value; }
        }

        private string _SectionName;

        public string SectionName
        {
            get { return this._SectionName; }
            set { this._SectionName = value; }
        }

        private double _ValueOfpurchase;
        /// <summary>
        /// Customers TDS details.
        /// </summary>
        public double ValueOfPurchase
        {
            get { return this._ValueOfpurchase; }
            set { this._ValueOfpurchase = value; }
        }

        private string _AMTCASHDRAWN;
        /// <summary>
        /// Customers TDS details.
        /// </summary>
        public string AMTCASHDRAWN
        {
            get { return this._AMTCASHDRAWN; }
            set { this._AMTCASHDRAWN = value; }
        }

        private double _amountOfPayment;
        /// <summary>
        /// Customers TDS details.
        /// </summary>
        public double AmountOfPayment
        {
            get { return this._amountOfPayment; }
            set { this._amountOfPayment = value; }
        }

        private DateTime _amountPaidCreditedDate;
        /// <summary>
        /// Date whenthe paid/credited or payment has been effected.
        /// </summary>
        public DateTime AmountPaidCreditedDate
        {
            get { return this._amountPaidCreditedDate; }
            set { this._amountPaidCreditedDate = value; }
        }

        private double _incomeTaxRate;
        /// <summary>
        /// Identifies the rate of TDS on Income.
        /// </summary>
        public double IncomeTaxRate
        {
            get { return this._incomeTaxRate; }
            set { this._incomeTaxRate = value; }
        }

        public string IncomeTaxRateExport
        {
            // A zero rate is written as an empty string, and the import side reads an empty string
            // back as 0, so zero and blank round-trip to each other. The "0" format rounds to a
            // whole number, so a rate of 7.5 is exported as "8" and reads back as 8.
            get { return IncomeTaxRate == 0 ? "" : IncomeTaxRate.ToString("0"); }
            set { IncomeTaxRate = value == "" ? 0 : Convert.ToDouble(value); }
        }

        private double _incomeTaxAmount;
        /// <summary>
        /// Identifies the amount of TDS on income.
        /// </summary>
        public double IncomeTaxAmount
        {
            get { return this._incomeTaxAmount; }
            set { this._incomeTaxAmount = value; }
        }

        public string IncomeTaxAmountExport
        {
            // The amount is rounded to whole units on export, so 1234.56 becomes "1235". A zero
            // amount is written as an empty field.
            get { return IncomeTaxAmount == 0 ? "" : IncomeTaxAmount.ToString("0"); }
            set { IncomeTaxAmount = value == "" ? 0 : Convert.ToDouble(value); }
        }

        private double _surchargeRate;
        /// <summary>
        /// Identifies the surcharge rate.
        /// </summary>
        public double SurchargeRate
        {
            get { return this._surchargeRate; }
            set { this._surchargeRate = value; }
        }

        public string SurchargeRateExport
        {
            get { return SurchargeRate == 0 ? "" : SurchargeRate.ToString("0"); }
            set { SurchargeRate = value == "" ? 0 : Convert.ToDouble(value); }
        }

        private double _surchargeAmount;
        /// <summary>
        /// Identifies the surcharge amount.
        /// </summary>
        public double SurchargeAmount
        {
            get { return this._surchargeAmount; }
            set { this._surchargeAmount = value; }
        }

        public string SurchargeAmountExport
        {
            get { return SurchargeAmount == 0 ? "" : SurchargeAmount.ToString("0"); }
            set { SurchargeAmount = value == "" ? 0 : Convert.ToDouble(value); }
        }

        private double _cessRate;
        /// <summary>
        /// Identifies the cess rate.
        /// </summary>
        public double CessRate
        {
            get { return this._cessRate; }
            set { this._cessRate = value; }
        }

        public string CessRateExport
        {
            get { return CessRate == 0 ? "" : CessRate.ToString("0"); }
            set { CessRate = value == "" ? 0 : Convert.ToDouble(value); }
        }

        private double _cessAmount;
        /// <summary>
        /// Identifies the cess amount.
        /// </summary>
        public double CessAmount
        {
            get { return this._cessAmount; }
            set { this._cessAmount = value; }
        }

        public string CessAmountExport
        {
            get { return CessAmount == 0 ? "" : CessAmount.ToString("0"); }
            set { CessAmount = value == "" ? 0 : Convert.ToDouble(value); }
        }

        private DateTime _taxDeductedDate;
        /// <summary>
        /// Identifies the date whenthe TDS has been deducted.
        /// </summary>
        public DateTime TaxDeductedDate
        {
            get { return this._taxDeductedDate; }
            set { this._taxDeductedDate = value; }
        }

        private DateTime _tcsCertDate;
        /// <summary>
        /// Identifies the cert date.
        /// </summary>
        public DateTime TCSCertDate
        {
            get { return this._tcsCertDate; }
            set { this._tcsCertDate = value; }
        }

        private bool _isBookEntry;
        /// <summary>
        /// Identifies if bookentry or not.
        /// </summary>
        public bool IsBookEntry
        {
            get { return this._isBookEntry; }
            set { this._isBookEntry = value; }
        }

        private int _entryType;
        /// <summary>
        /// Identifies the entrytype.
        /// </summary>
        public int EntryType
        {
            get { return this._entryType; }
            set { this._entryType = value; }
        }

        public string BookEntryString
        {
            get { return IsBookEntry == true ? "Yes" : "No"; }
            // Only the exact text "Yes" sets the flag. "yes", "Y" or an empty field all leave it
            // false.
            set { IsBookEntry = (value == "Yes" ? true : false); }
        }

        /// <summary>
        /// Identifies the reason for non deduction
        /// </summary>
        private NonDeductionReasonForForm27 _nonDeductionReason;

        /// <summary>
        /// Identifies the reason for non deduction
        /// </summary>
        public NonDeductionReasonForForm27 NonDeductionReason
        {
            get { return this._nonDeductionReason; }
            set { this._nonDeductionReason = value; }
        }
        
        /// <summary>
        /// NonDeductionReasonString
        /// </summary>
        public string NonDeductionReasonString
        {
            get
            {
                // Reasons without a case here, including None, export as an empty string. The
                // setter below maps an empty string back to None.
                switch (NonDeductionReason)
                {
                    case NonDeductionReasonForForm27.LowerDeductionNoDeductionUS195197:
                        return "LOWER DEDUCTION/NO DEDUCTION U/S 195/197";
                    case NonDeductionReasonForForm27.NoDeductionUS197A:
                        return "NO DEDUCTION U/S 197A";
                    case NonDeductionReasonForForm27.PANNotAvailable:
                        // The "20%" in this label is part of the matched text only. It does not
                        // set or check IncomeTaxRate.
                        return "PAN Not available - Higher Rate (20%)";
                    case NonDeductionReasonForForm27.SoftwareVendorTransaction:
                        return "Software Vendor Transaction";
                    case NonDeductionReasonForForm27.NoDeductionUS194N:
                        return "No deduction on account of Section 194N clause (iii) or (iv) or (v)";
                }
                return "";
            }
            set
            {
                // The strings must match the getter's text exactly, character for character, so
                // that an exported value re-imports to the same enum member. Any other text resets
                // the reason to None.
                switch (value)
                {
                    case "LOWER DEDUCTION/NO DEDUCTION U/S 195/197":
                        NonDeductionReason = NonDeductionReasonForForm27.LowerDeductionNoDeductionUS195197;
                        break;
                    case "NO DEDUCTION U/S 197A":
                        NonDeductionReason = NonDeductionReasonForForm27.NoDeductionUS197A;
                        break;
                    case "PAN Not available - Higher Rate (20%)":
                        NonDeductionReason = NonDeductionReasonForForm27.PANNotAvailable;
                        break;
                    case "Software Vendor Transaction":
                        NonDeductionReason = NonDeductionReasonForForm27.SoftwareVendorTransaction;
                        break;
                    case "No deduction on account of Section 194N clause (iii) or (iv) or (v)":
                        NonDeductionReason = NonDeductionReasonForForm27.NoDeductionUS194N;
                        break;
                    default:
                        NonDeductionReason = NonDeductionReasonForForm27.None;
                        break;
                }
            }
        }

        private NonDeductionReasonForForm27E _nonDedReasonE;

        public NonDeductionReasonForForm27E NonDedReason
        {
            get { return this._nonDedReasonE; }
            set { this._nonDedReasonE = value; }
        }

        public string NonDedReasonString
        {
            get
            {
                // This works like NonDeductionReasonString but for the 27E reason enum. Unlisted
                // values export blank, and blank or unknown text imports as None.
                switch (NonDedReason)
                {
                    case NonDeductionReasonForForm27E.ASPERSECTION206C9:
                        return "AS PER SECTION 206C(9)";
                    case NonDeductionReasonForForm27E.ASPERSECTION206C1A:
                        return "AS PER SECTION 206C(1A)";
                }
                return "";
            }
            set
            {
                switch (value)
                {
                    case "AS PER SECTION 206C(9)":
                        NonDedReason = NonDeductionReasonForForm27E.ASPERSECTION206C9;
                        break;
                    case "AS PER SECTION 206C(1A)":
                        NonDedReason = NonDeductionReasonForForm27E.ASPERSECTION206C1A;
                        break;
                    default:
                        NonDedReason = NonDeductionReasonForForm27E.None;
                        break;
                }
            }
        }

        private string _CertNo;
        /// <summary>
        /// Identifies the cert no.
        /// </summary>
        public string CertNo
        {
            get { return this._CertNo; }
            set { this._CertNo = value; }
        }

        private bool _isGrossingUp;
        /// <summary>
        /// Identifies if grossing is done or not.
        /// </summary>
        public bool IsGrossingUp
        {
            get { return this._isGrossingUp; }
            set { this._isGrossingUp = value; }
        }

        public string GrossingUpIndicatorExport
        {
            get { return IsGrossingUp ? "Yes" : "No"; }
            // Only the exact text "Yes" marks grossing-up. Any other value clears it.
            set { IsGrossingUp = value == "Yes" ? true : false; }
        }

        /// <summary>
        /// for various deductions;
        /// </summary>
        private char _rateAsPer;

        public char RateAsPer
        {
            get { return this._rateAsPer; }
            set { this._rateAsPer = value; }
        }

        /// <summary>
        /// The text maps to the single-character RateAsPer code: "IT Act" to 'A' and "DTAA" to 'B'.
        /// Any other text stores a space, and both the space and the default '\0' read back as an
        /// empty string.
        /// </summary>
        public string TDSRateAsPer
        {
            get
            {
                switch (RateAsPer)
                {
                    case 'A':
                        return "IT Act";
                    case 'B':
                        return "DTAA";
                    default:
                        return String.Empty;
                }
            }
            set { switch (value)
                {
                    case "IT Act":
                        RateAsPer = 'A';
                        break;
                    case "DTAA":
                        RateAsPer = 'B';
                        break;
                    default:
                        RateAsPer = ' ';
                        break;
                }
            }
        }

        /// <summary>
        /// for TCEs
        /// </summary>
        private string _AckNo;

        public string AckNo
        {
            get { return this._AckNo; }
            set { this._AckNo = value; }
        }

        private int _RemittanceID;

        public int RemittanceID
        {
            get { return this._RemittanceID; }
            set { this._RemittanceID = value; }
        }

        private int _CountryID;

        public int CountryID
        {
            get { return this._CountryID; }
            set { this._CountryID = value; }
        }

        private string _NatureofRemittance;

        public string NatureofRemittance
        {
            get { return this._NatureofRemittance; }
            set { this._NatureofRemittance = value; }
        }

        private string _Country;

        public string Country
        {
            get { return this._Country; }
            set { this._Country = value; }
        }

        /// <summary>
        /// for Challans
        /// </summary>
        private string _Mode;

        public string Mode
        {
            get { return this._Mode; }
            set { this._Mode = value; }
        }

        private int _ChallanSerialNo;

        public int ChallanSerialNo
        {
            get { return this._ChallanSerialNo; }
            set { this._ChallanSerialNo = value; }
        }

        public string ChallanSerialNoExport
        {
            // A serial number of 0 is exported as blank. On import, blank gives 0 and any other
            // text must parse as an integer, or Convert.ToInt32 throws.
            get { return ChallanSerialNo == 0 ? "" : ChallanSerialNo.ToString("0"); }
            set { ChallanSerialNo = value == "" ? 0 : Convert.ToInt32(value); }
        }

        private string _PANREFERENCE;

        public string PANREFERENCE
        {
            get { return this._PANREFERENCE; }
            set { this._PANREFERENCE = value; }
        }

        private double _TaxDeductedRate;

        public double TaxDeductedRate
        {
            get { return this._TaxDeductedRate; }
            set { this._TaxDeductedRate = value; }
        }

        private string _IDENTNUMDED;

        public string IDENTNUMDED
        {
            get { return this._IDENTNUMDED; }
            set { this._IDENTNUMDED = value; }
        }

        private string _CorrectionType;

        public string CorrectionType
        {
            get { return this._CorrectionType; }
            set { this._CorrectionType = value; }
        }

        private string _EMAILDED;

        public string EMAILDED
        {
            get { return this._EMAILDED; }
            set { this._EMAILDED = value; }
        }

        private string _CONTACTNODED;

        public string CONTACTNODED
        {
            get { return this._CONTACTNODED; }
            set { this._CONTACTNODED = value; }
        }

        private string _ADDRESSDED;

        public string ADDRESSDED
        {
            get { return this._ADDRESSDED; }
            set { this._ADDRESSDED = value; }
        }

        private string _particulars;

        public string Particulars
        {
            get { return this._particulars; }
            set { this._particulars = value; }
        }

        private string _ADDRESS5;

        public string ADDRESS5
        {
            get { return this._ADDRESS5; }
            set { this._ADDRESS5 = value; }
        }

        private string _countryName;

        public string CountryName
        {
            get { return this._countryName; }
            set { this._countryName = value; }
        }

        /// <summary>
        /// Identifies the TDS on transaction amount.
        /// </summary>        
        private double _taxDeducted;

        public double TaxDeducted
        {
            get { return this._taxDeducted; }
            set { this._taxDeducted = value; }
        }

        private bool _isTransporter;
        /// <summary>
        /// Indicates whether the customer transporter or not.
        /// </summary>
        public bool IsTransporter
        {
            get { return this._isTransporter; }
            set { this._isTransporter = value; }
        }

        public string TransporterString
        {
            // Only the exact text "Yes" on import sets IsTransporter.
            get { return IsTransporter == true ? "Yes" : "No"; }
            set { IsTransporter = (value == "Yes" ? true : false); }
        }

        private string _strAdditionalField1;
        /// <summary>
        /// Identifies the additional field 1.
        /// </summary>
        public string ADDITIONALFIELD1
        {
            get { return _strAdditionalField1; }
            set { _strAdditionalField1 = value; }
        }

        private string _customerID;
        /// <summary>
        /// Identifies the customer id.
        /// </summary>
        public string CUSTOMERID
        {
            get { return this._customerID; }
            set { this._customerID = value; }
        }

        private string _tranbsactionSeqNo;

        public string TRANSACTIONSEQNO
        {
            get { return this._tranbsactionSeqNo; }
            set { this._tranbsactionSeqNo = value; }
        }
        #endregion Properties


        /// <summary>
        /// All fields start at their defaults: zero numbers, null strings, DateTime.MinValue dates,
        /// and None for the enums.
        /// </summary>
        public DeductionForm27()
        {

        }
    }
}
