/*
 * Holds one deduction record as plain fields behind get/set properties, plus string "Export"
 * properties that turn typed values into fixed text and back. The typed property is the only
 * storage: each Export getter formats it, and each Export setter parses text and writes back
 * through the typed property, so both views always agree. Numeric export text turns zero into an
 * empty string and rounds to whole units, so a round trip through text can lose decimals. Several
 * values appear twice under different names (amounts, serial numbers, reasons), and nothing in the
 * class keeps those pairs in step.
 */
using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
     /// <summary>
     /// Runtime serialization of a [Serializable] class captures its private fields by name, so
     /// renaming or retyping a field can stop previously serialized data from loading.
     /// </summary>
     [Serializable]
    public class DeductionForm24
    {
        private Int32 _rowNo;
        private Int32 _branchID;
        private Int32 _formID;
        private Int32 _quarter;

        private Int32 _deductionSerialNo;
        private Int32 _employeeSerialNo;
        private string _custID;
        /// <summary>
        /// The text form of this value exists only in TitleExport, which reads it and writes back
        /// to it through Title.
        /// </summary>
        private Salutation _title;

        private string _employeeName;
        private Int32 _deducteeID;
        private string _pan;
        private string _designation;
        private Gender _gender;
        /// <summary>
        /// Stored as an int code: 1 and 2 have text in SeniorCitizenExport, and 0 is what that
        /// setter writes for any other text.
        /// </summary>
        private Int32 _seniorCitizen;
        /// <summary>
        /// DateTime fields that are never set hold DateTime.MinValue, and no export property here
        /// translates dates, so an unset date reaches callers as that value.
        /// </summary>
        private DateTime _employmentFrom;
        private DateTime _employmentTo;
        private string _flatDoorBlockNo;
        private string _nameOfBuilding;
        private string _streetRoadName;
        private string _area;
        private string _city;
        private Int32 _stateID;
        private string _stateName;
        private string _pincode;
        private string _phone;
        private string _email;
        private Int32 _sectionID;
        private string _sectionName;
        private double _amountOfPayment;
        private DateTime _amountPaidCreditedDate;
        private double _incomeTaxAmount;
        private double _cessRate;
        private double _cessAmount;
        private DateTime _taxDeductedDate;
        /// <summary>
        /// The non-deduction reason has two separate stores: this enum, which
        /// NonDeductionReasonExport reads and writes, and the int below, which nothing in this
        /// class derives from the enum or copies into it.
        /// </summary>
        private NonDeductionReasonForForm24 _nonDeductionReason;
        private Int32 _nonDedReason;
        private bool _noDeductionEntry;
        /// <summary>
        /// These maximum serial numbers are plain values set by callers, and nothing here compares
        /// them with DeductionSerialNo or EmployeeSerialNO.
        /// </summary>
        private Int32 _employeeMaxSerialNo;
        private Int32 _deductionMaxSerialNo;
        private string _deductionMode;
        /// <summary>
        /// Surcharge, SurchargeRate and SurchargeAmount are three independent values, and none of
        /// them is computed from another here.
        /// </summary>
        private double _surcharge;
        private double _surcharge_Rate;
        private Int32 _deductionID;
        private string _certNo;
        private Int32 _challanSerialNo;
        private string _employeeRefNo;
        private Int32 _entryType;
        private string _panReference;
        /// <summary>
        /// TaxDeducted and IncomeTaxAmount are separate stores, and only IncomeTaxAmount has an
        /// export form.
        /// </summary>
        private double _taxDeducted;
        private string _particulars;
        private string _dedadd5;
        private string _countryName;
        private string _dedEmail;
        private string _dedContact;
        private string _dedAddress;
        private string _dedIdentNum;
        /// <summary>
        /// Kept as free text rather than bool, so callers decide its values, unlike _isBookEntry,
        /// which has the fixed Yes/No mapping in BookEntryString.
        /// </summary>
        private string _isGrossingUp;
        private bool _isBookEntry;
        private double _incomeTaxRate;
        private Int32 _deducteeSerialNo;
        private string _correctionType;
        private double _taxDeductedRate;
        private string _deducteeName;
        private double _surchargeAmount;
        #region Deductions Form24
        public int RowNo
        {
            get { return _rowNo; }
            set { _rowNo = value; }
        }
        public int BranchID
        {
            get { return _branchID; }
            set { _branchID = value; }
        }
        public int FormID
        {
            get { return _formID; }
            set { _formID = value; }
        }
        public int Quarter
        {
            get { return _quarter; }
            set { _quarter = value; }
        }
        public int DeductionSerialNo
        {
            get { return _deductionSerialNo; }
            set { _deductionSerialNo = value; }
        }
        public int EmployeeSerialNO
        {
            get { return _employeeSerialNo; }
            set { _employeeSerialNo = value; }
        }
        public string CustID
        {
            get { return _custID; }
            set { _custID = value; }
        }
        public Salutation Title
        {
            get { return _title; }
            set { _title = value; }
        }
        /// <summary>
        /// None exports as an empty string, and any other value exports as the enum name.
        /// The setter accepts only the exact mixed-case spellings listed and maps everything else,
        /// including null, to None.
        /// </summary>
        public string TitleExport
        {
            // The empty string for None matches the setter's default branch, so None survives a
            // round trip, but a Salutation name that the getter can emit and the setter does not
            // list would read back as None.
            get
            {
                if (Title == Salutation.None)
                    return "";
                else return Title.ToString();
            }
            // The match is case-sensitive, so "MR" or "mr" become None.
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
                        Title = Salutation.None;
                        break;
                }
            }
        }
        public string EmployeeName
        {
            get { return _employeeName; }
            set { _employeeName = value; }
        }
        public Int32 DeducteeID
        {
            get { return _deducteeID; }
            set { _deducteeID = value; }
        }
        public string PAN
        {
            get { return _pan; }
            set { _pan = value; }
        }
        public string Designation
        {
            get { return _designation; }
            set { _designation = value; }
        }
        public Gender Gender
        {
            get { return _gender; }
            set { _gender = value; }
        }
        /// <summary>
        /// Male and Female round-trip exactly, because the getter emits the enum names and the
        /// setter's single test matches the Female name.
        /// </summary>
        public string GenderExport
        {
            // Only Male and Female are ever produced. Any value other than Male exports as Female.
            get
            {
                if (Gender == Gender.Male)
                    return Convert.ToString(Gender.Male);
                else
                    return Convert.ToString(Gender.Female);
            }
            // Only the exact text "Female" maps to Female; every other input maps to Male.
            set
            {
                if (value == "Female")
                    Gender = Gender.Female;
                else
                    Gender = Gender.Male;
            }
        }
        public Int32 SeniorCitizen
        {
            get { return _seniorCitizen; }
            set { _seniorCitizen = value; }
        }
        /// <summary>
        /// Only codes 1 and 2 have text, and the setter matches those exact strings, so those two
        /// codes round-trip, while a code such as 3 or -1 exports as an empty string and reads back
        /// as 0.
        /// </summary>
        public string SeniorCitizenExport
        {
            get
            {
                if (SeniorCitizen == 1)
                    return "Senior Citizen";
                else if (SeniorCitizen == 2)
                    return "Very Senior Citizen";
                else return "";

            }
            set
            {
                // Matching is exact and case-sensitive, so "senior citizen" or text with a
                // trailing space falls to the default and sets 0, and a null value reaches the
                // default as well.
                switch (value)
                {
                    case "Senior Citizen":
                        SeniorCitizen = 1;
                        break;
                    case "Very Senior Citizen":
                        SeniorCitizen = 2;
                        break;
                    default:
                        SeniorCitizen = 0;
                        break;
                }
            }
        }
        public DateTime EmploymentFrom
        {
            get { return _employmentFrom; }
            set { _employmentFrom = value; }
        }
        public DateTime EmploymentTo
        {
            get { return _employmentTo; }
            set { _employmentTo = value; }
        }
        public string FlatDoorBlockNo
        {
            get { return _flatDoorBlockNo; }
            set { _flatDoorBlockNo = value; }
        }
        public string NameOfBuilding
        {
            get { return _nameOfBuilding; }
            set { _nameOfBuilding = value; }
        }
        public string StreetRoadName
        {
            get { return _streetRoadName; }
            set { _streetRoadName = value; }
        }
        public string Area
        {
            get { return _area; }
            set { _area = value; }
        }
        public string City
        {
            get { return _city; }
            set { _city = value; }
        }
        public int StateID
        {
            get { return _stateID; }
            set { _stateID = value; }
        }
        public string StateName
        {
            get { return _stateName; }
            set { _stateName = value; }
        }
        public string Pincode
        {
            get { return _pincode; }
            set { _pincode = value; }
        }
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }
        public int SectionID
        {
            get { return _sectionID; }
            set { _sectionID = value; } 
        }
        public string SectionName
        {
            get { return _sectionName; }
            set { _sectionName = value; }
        }
        public double AmountOfPayment
        {
            get { return _amountOfPayment; }
            set { _amountOfPayment = value; }
        }

        public DateTime AmountPaidCreditedDate
        {
            get { return _amountPaidCreditedDate; }
            set { _amountPaidCreditedDate = value; }
        }
        public double IncomeTaxAmount
        {
            get { return _incomeTaxAmount; }
            set { _incomeTaxAmount = value; }
        }
        /// <summary>
        /// Zero exports as an empty string, and an empty string imports as zero. Other values use
        /// the "0" format, which rounds to a whole number, so 1234.56 exports as "1235" and reads
        /// back as 1235, losing the fraction.
        /// </summary>
        public string IncomeTaxAmountExport
        {
            get
            {
                if (IncomeTaxAmount == 0)
                    return "";
                else
                    return IncomeTaxAmount.ToString("0");
            }
            set
            {
                if (value == "")
                    IncomeTaxAmount = 0;
                else
                    IncomeTaxAmount = Convert.ToDouble(value);
            }

        }
        public double CessRate
        {
            get { return _cessRate; }
            set { _cessRate = value; }
        }
        /// <summary>
        /// Follows the same zero-to-empty and whole-number rules as IncomeTaxAmountExport, so a
        /// fractional rate such as 4.4 exports as "4" and reads back as 4.
        /// </summary>
        public string CessRateExport
        {
            get
            {
                if (CessRate == 0)
                    return "";
                else
                    return CessRate.ToString("0");
            }
            set
            {
                if (value == "")
                    CessRate = 0;
                else
                    CessRate = Convert.ToDouble(value);
            }

        }
        public double CessAmount
        {
            get { return _cessAmount; }
            set { _cessAmount = value; }
        }
        /// <summary>
        /// Follows the same rules again: a cess amount of 37.2 exports as "37", and an empty string
        /// imports as 0.
        /// </summary>
        public string CessAmountExport
        {
            get
            {
                if (CessAmount == 0)
                    return "";
                else
                    return CessAmount.ToString("0");
            }
            set
            {
                if (value == "")
                    CessAmount = 0;
                else
                    CessAmount = Convert.ToDouble(value);
            }

        }
        public DateTime TaxDeductedDate
        {
            get { return _taxDeductedDate; }
            set { _taxDeductedDate = value; }
        }

        public NonDeductionReasonForForm24 NonDeductionReason
        {
            get { return _nonDeductionReason; }
            set { _nonDeductionReason = value; }
        }

        public int NonDedReason
        {
            get { return _nonDedReason; }
            set { _nonDedReason = value; }
        }

        public bool NonDeductionEntry
        {
            get { return _noDeductionEntry; }
            set { _noDeductionEntry = value; }
        }

        /// <summary>
        /// Only three reasons have text. Any other enum value exports as empty and reads back as
        /// None. The strings must match exactly, including case and "(20%)", for a round
        /// trip to work.
        /// </summary>
        public string NonDeductionReasonExport
        {
            get
            {
                if (NonDeductionReason == NonDeductionReasonForForm24.LowerDeductionUS197)
                    return "LOWER DEDUCTION U/S 197";
                else if (NonDeductionReason == NonDeductionReasonForForm24.NoDeductionUS197)
                    return "NO DEDUCTION U/S 197";
                else if (NonDeductionReason == NonDeductionReasonForForm24.PANNotAvailable)
                    return "PAN Not available - Higher Rate (20%)";
                else
                    return "";
            }
            set
            {
                // A null value also falls to the default branch and clears the reason to None.
                switch (value)
                {
                    case "LOWER DEDUCTION U/S 197":
                        NonDeductionReason = NonDeductionReasonForForm24.LowerDeductionUS197;
                        break;
                    case "NO DEDUCTION U/S 197":
                        NonDeductionReason = NonDeductionReasonForForm24.NoDeductionUS197;
                        break;
                    case "PAN Not available - Higher Rate (20%)":
                        NonDeductionReason = NonDeductionReasonForForm24.PANNotAvailable;
                        break;
                    default:
                        NonDeductionReason = NonDeductionReasonForForm24.None;
                        break;
                }
            }
        }
        public int EmployeeMaxSerialNo
        {
            get { return _employeeMaxSerialNo; }
            set { _employeeMaxSerialNo = value; }
        }
        public int DeductionMaxSerialNo
        {
            get { return _deductionMaxSerialNo; }
            set { _deductionMaxSerialNo = value; }
        }
        /// <summary>
        /// Backed by _deductionMode and held as free text, with no check on its value here.
        /// </summary>
        public string Mode
        {
            get { return _deductionMode; }
            set { _deductionMode = value; }
        }
        public double Surcharge
        {
            get { return _surcharge; }
            set { _surcharge= value; }
        }
        public double SurchargeRate
        {
            get { return _surcharge_Rate; }
            set { _surcharge_Rate = value; }
        }
        public int DeductionID
        {
            get { return _deductionID; }
            set { _deductionID = value; }
        }
        public string CertNo
        {
            get { return _certNo; }
            set { _certNo= value; }
        }
        public int ChallanSerialNo
        {
            get { return _challanSerialNo; }
            set { _challanSerialNo= value; }
        }
        /// <summary>
        /// Serial number 0 means none and exports as an empty string, while any other value exports
        /// as its plain digits, so 7 exports as "7".
        /// </summary>
        public string ChallanSerialNoExport
        {
            get
            {
                if (ChallanSerialNo == 0)
                    return "";
                else
                    return ChallanSerialNo.ToString("0");
            }
            set
            {
                // Convert.ToInt32 returns 0 for null, but text with a decimal point such as "7.0"
                // throws FormatException, and a value outside the Int32 range throws
                // OverflowException, leaving the serial number unchanged.
                if (value == "")
                    ChallanSerialNo = 0;
                else
                    ChallanSerialNo = Convert.ToInt32(value);
            }

        }
        public string EmployeeRefNo
        {
            get { return _employeeRefNo; }
            set { _employeeRefNo = value; }
        }
        public int EntryType
        {
            get { return _entryType; }
            set { _entryType = value; }
        }
        public string PANREFERENCE
        {
            get { return _panReference; }
            set { _panReference = value; }
        }
        public double TaxDeducted
        {
            get { return _taxDeducted; }
            set { _taxDeducted = value; } 
        }
        public string Particulars
        {
            get { return _particulars; }
            set { _particulars = value; }
        }
        public string ADDRESS5
        {
            get { return _dedadd5; }
            set { _dedadd5 = value; }
        }
        
        public string CountryName
        {
            get { return _countryName; }
            set { _countryName = value; }
        }
        public string EMAILDED
        {
            get { return _dedEmail; }
            set { _dedEmail = value; }
        }
        public string CONTACTNODED
        {
            get { return _dedContact; }
            set { _dedContact = value; }
        }
        public string ADDRESSDED
        {
            get { return _dedAddress; }
            set { _dedAddress = value; }
        }
        public string IDENTNUMDED
        {
            get { return _dedIdentNum; }
            set { _dedIdentNum = value; }
        }

        public string ISGROSSINGUP
        {
            get { return _isGrossingUp; }
            set { _isGrossingUp = value; }
        }
        /// <summary>
        /// Only the exact text "Yes" sets true, and "yes", "Y", null or an empty string all set
        /// false. The getter always emits "Yes" or "No", so its own output round-trips.
        /// </summary>
        public string BookEntryString
        {
            get
            {
                if (IsBookEntry == true)
                    return "Yes";
                else
                    return "No";
            }
            set
            {
                if (value == "Yes")
                {
                    IsBookEntry = true;
                }
                else
                {
                    IsBookEntry = false;
                }
            }
        }
        public bool IsBookEntry
        {
            get { return _isBookEntry; }
            set { _isBookEntry = value; }
        }
        public double IncomeTaxRate
        {
            get { return _incomeTaxRate; }
            set { _incomeTaxRate = value; }
        }
        /// <summary>
        /// DeducteeSerialNo, EmployeeSerialNO and DeductionSerialNo are separate values, as are
        /// DeducteeName and EmployeeName, and none of them is derived from another here.
        /// </summary>
        public Int32 DeducteeSerialNo
        {
            get { return _deducteeSerialNo; }
            set { _deducteeSerialNo= value; }
        }
        public string CorrectionType
        {
            get { return _correctionType; }
            set { _correctionType = value; }
        }
        public double TaxDeductedRate
        {
            get { return _taxDeductedRate; }
            set { _taxDeductedRate= value; }
        }
        public string DeducteeName
        {
            get { return _deducteeName; }
            set { _deducteeName = value; }
        }
        public double SurchargeAmount
        {
            get { return _surchargeAmount; }
            set { _surchargeAmount = value; }
        }
        #endregion
    }
}
