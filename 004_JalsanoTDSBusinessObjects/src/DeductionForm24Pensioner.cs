/*
 * Holds one pensioner deduction row: identifiers (branch, form, quarter, serial numbers), the
 * person and address, section, payment and tax amounts with dates, a non-deduction reason and the
 * linked challan serial. Typed properties pass straight through to fields. The *Export string
 * properties convert the typed values to and from text. Their getters turn a default (None, 0)
 * into "", and their setters turn "" or any unrecognised text back into that default. A round trip
 * therefore keeps only recognised values, and whole numbers for amounts.
 */
using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Runtime formatters serialize the fields below, not the properties, so renaming or retyping a
    /// field changes the serialized form.
    /// </summary>
    [Serializable]
    public class DeductionForm24Pensioner
    {
        #region member variables
        int rowNo;
        int branchID;
        int formID;
        int quarter;
        int deductionSerialNo;
        int employeeSerialNo;
        string custID;
        string ppoNumber;
        string accountNo;
        /// <summary>
        /// Holds the enum; TitleExport is the text view of the same value, so there is no second
        /// field to keep in sync.
        /// </summary>
        Salutation title;
        string employeeName;
        int deducteeID;
        string pan;
        string designation;
        Gender gender;
        /// <summary>
        /// Coded as 1 or 2, with anything else treated as normal; see SeniorCitizenExport for the
        /// text mapping.
        /// </summary>
        int seniorCitizen;
        DateTime employmentFrom;
        DateTime employmentTo;
        string flatDoorBlockNo;
        string nameOfBuilding;
        string streetRoadName;
        string area;
        string city;
        int stateID;
        string stateName;
        string pincode;
        string phone;
        string email;
        int sectionID;
        string sectionName;
        double amountOfPayment;
        /// <summary>
        /// DateTime fields are value types and read as DateTime.MinValue until set, since no Export
        /// property maps an empty date.
        /// </summary>
        DateTime amountPaidCreditedDate;
        double incomeTaxAmount;
        double cessRate;
        double cessAmount;
        DateTime taxDeductedDate;
        NonDeductionReasonForForm24 nonDeductionReason;
        /// <summary>
        /// Stored independently of nonDeductionReason just above; setting one never updates the
        /// other.
        /// </summary>
        int nonDedReason;
        bool nonDeductionEntry;
        /// <summary>
        /// Only stored here; nothing in this class derives or checks these maximums against the
        /// serial numbers above.
        /// </summary>
        int employeeMaxSerialNo;                            
        int deductionMaxSerialNo;
        string mode;
        double surcharge;                         
        double surchargeRate;
        int deductionID;
        string certNo;
        int challanSerialNo;
        string employeeRefNo;
        int entryType;
        string panReference;
        #endregion

        #region Properties
        public int RowNo
        {
            get { return rowNo; }
            set { rowNo = value; }
        }
        public int BranchID
        {
            get { return branchID; }
            set { branchID = value; }
        }
        public int FormID
        {
            get { return formID; }
            set { formID = value; }
        }
        public int Quarter
        {
            get { return quarter; }
            set { quarter = value; }
        }
        public int DeductionSerialNo
        {
            get { return deductionSerialNo; }
            set { deductionSerialNo = value; }
        }
        public int EmployeeSerialNO
        {
            get { return employeeSerialNo; }
            set { employeeSerialNo = value; }
        }
        public string CustID
        {
            get { return custID; }
            set { custID = value; }
        }
        public string PPONumber
        {
            get { return ppoNumber; }
            set { ppoNumber = value; }
        }
        public string AccountNo
        {
            get { return accountNo; }
            set { accountNo = value; }
        }
        public Salutation Title
        {
            get { return title; }
            set { title = value; }
        }
        public string TitleExport
        {
            get
            {
                // Salutation.None exports as an empty string; every other value exports as its
                // enum member name, for example Salutation.Mrs gives "Mrs".
                if (Title == Salutation.None)
                    return "";
                else
                    return Title.ToString();
            }
            set
            {
                // Matching is exact and case-sensitive, so "mr" or "Mr." falls to the default and
                // becomes Salutation.None. A null value also reaches the default.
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
            get { return employeeName; }
            set { employeeName = value; }
        }
        public int DeducteeID
        {
            get { return deducteeID; }
            set { deducteeID = value; }
        }
        public string PAN
        {
            get { return pan; }
            set { pan = value; }
        }
        public string Designation
        {
            get { return designation; }
            set { designation = value; }
        }
        public Gender Gender
        {
            get { return gender; }
            set { gender = value; }
        }
        public string GenderExport
        {
            get
            {
                // Export yields only "Male" or "Female"; any Gender value other than Male,
                // including a default or unnamed one, is written as "Female".
                return Gender == Gender.Male ? Convert.ToString(Gender.Male) : Convert.ToString(Gender.Female);
            }
            set
            {
                // Import is the reverse asymmetry: only the exact text "Female" gives Female, and
                // anything else, including "", null or "female", gives Male.
                Gender = value == "Female" ? Gender.Female : Gender.Male;
            }
        }
        ///<summary>
        ///1 = Senior Citizen, 2 = Very Senior Citizen, otherwise Normal
        ///</summary>
        public int SeniorCitizen
        {
            get { return seniorCitizen; }
            set { seniorCitizen = value; }
        }
        public string SeniorCitizenExport
        {
            get
            {
                // Example: a stored 3 exports as "" and, read back through the setter, becomes 0,
                // so only codes 1 and 2 survive a round trip.
                switch (SeniorCitizen)
                {
                    case 1:
                        return "Senior Citizen";
                    case 2:
                        return "Very Senior Citizen";
                    default:
                        return "";
                }
            }
            set
            {
                // Labels must match the getter's strings exactly; any other text, including "",
                // resets the code to 0.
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
            get { return employmentFrom; }
            set { employmentFrom = value; }
        }
        public DateTime EmploymentTo
        {
            get { return employmentTo; }
            set { employmentTo = value; }
        }
        public string FlatDoorBlockNo
        {
            get { return flatDoorBlockNo; }
            set { flatDoorBlockNo = value; }
        }
        public string NameOfBuilding
        {
            get { return nameOfBuilding; }
            set { nameOfBuilding = value; }
        }
        public string StreetRoadName
        {
            get { return streetRoadName; }
            set { streetRoadName = value; }
        }
        public string Area
        {
            get { return area; }
            set { area = value; }
        }
        public string City
        {
            get { return city; }
            set { city = value; }
        }
        public int StateID
        {
            get { return stateID; }
            set { stateID = value; }
        }
        public string StateName
        {
            get { return stateName; }
            set { stateName = value; }
        }
        public string Pincode
        {
            get { return pincode; }
            set { pincode = value; }
        }
        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }
        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        public int SectionID
        {
            get { return sectionID; }
            set { sectionID = value; }
        }
        public string SectionName
        {
            get { return sectionName; }
            set { sectionName = value; }
        }
        //AmountPaid/Credited
        public double AmountOfPayment
        {
            get { return amountOfPayment; }
            set { amountOfPayment = value; }
        }
        //AmountPaid/CreditedDate
        public DateTime AmountPaidCreditedDate
        {
            get { return amountPaidCreditedDate; }
            set { amountPaidCreditedDate = value; }
        }
        public double IncomeTaxAmount
        {
            get { return incomeTaxAmount; }
            set { incomeTaxAmount = value; }
        }
        public string IncomeTaxAmountExport
        {
            get
            {
                // Zero exports as "" rather than "0", and the setter turns "" back into 0, so the
                // two ends agree on zero.
                if ((IncomeTaxAmount == 0))
                    return "";
                else
                    return IncomeTaxAmount.ToString("0");
            }
            set
            {
                IncomeTaxAmount = value == "" ? 0 : Convert.ToDouble(value);
            }
        }

        public double CessRate
        {
            get { return cessRate; }
            set { cessRate = value; }
        }
        public string CessRateExport
        {
            get
            {
                // Same zero-to-empty rule as the tax amount; a fractional rate such as 2.4 exports
                // as "2".
                if (CessRate == 0)
                    return "";
                else
                    return CessRate.ToString("0");
            }
            set
            {
                CessRate = value == "" ? 0 : Convert.ToDouble(value);
            }
        }
        public double CessAmount
        {
            get { return cessAmount; }
            set { cessAmount = value; }
        }
        public string CessAmountExport
        {
            get
            {
                // Follows the same pattern as IncomeTaxAmountExport: 0 maps to "", other values
                // round to whole numbers, and "" parses back to 0.
                if ((CessAmount == 0))
                    return "";
                else
                    return CessAmount.ToString("0");
            }
            set
            {
                CessAmount = value == "" ? 0 : Convert.ToDouble(value);
            }
        }
        public DateTime TaxDeductedDate
        {
            get { return taxDeductedDate; }
            set { taxDeductedDate = value; }
        }
        public NonDeductionReasonForForm24 NonDeductionReason
        {
            get { return nonDeductionReason; }
            set { nonDeductionReason = value; }
        }
        public int NonDedReason
        {
            get { return nonDedReason; }
            set { nonDedReason = value; }
        }
        public bool NonDeductionEntry
        {
            get { return nonDeductionEntry; }
            set { nonDeductionEntry = value; }
        }
        public string NonDeductionReasonExport
        {
            get
            {
                // Only three reasons have labels; NonDeductionReasonForForm24.None and any other
                // value export as "".
                switch (NonDeductionReason)
                {
                    case NonDeductionReasonForForm24.LowerDeductionUS197:
                        return "LOWER DEDUCTION U/S 197";
                    case NonDeductionReasonForForm24.NoDeductionUS197:
                        return "NO DEDUCTION U/S 197";
                    case NonDeductionReasonForForm24.PANNotAvailable:
                        return "PAN Not available - Higher Rate (20%)";
                    default:
                        return "";
                }
            }
            set
            {
                // Each label must equal the getter's string character for character, so editing
                // text on one side breaks the round trip. Unmatched text becomes None.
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
            get { return employeeMaxSerialNo; }
            set { employeeMaxSerialNo = value; }
        }
        public int DeductionMaxSerialNo
        {
            get { return deductionMaxSerialNo; }
            set { deductionMaxSerialNo = value; }
        }
        public string Mode
        {
            get { return mode; }
            set { mode = value; }
        }
        public double Surcharge
        {
            get { return surcharge; }
            set { surcharge = value; }
        }
        public double SurchargeRate
        {
            get { return surchargeRate; }
            set { surchargeRate = value; }
        }
        public int DeductionID
        {
            get { return deductionID; }
            set { deductionID = value; }
        }
        public string CertNo
        {
            get { return certNo; }
            set { certNo = value; }
        }
        public int ChallanSerialNo
        {
            get { return challanSerialNo; }
            set { challanSerialNo = value; }
        }
        public string ChallanSerialNoExport
        {
            get
            {
                // A challan serial of 0 is treated as no challan and exports as "".
                if (ChallanSerialNo == 0)
                    return "";
                else
                    return ChallanSerialNo.ToString("0");
            }
            set
            {
                // Convert.ToInt32 accepts only integer text, so a value like "12.0" throws
                // FormatException instead of being truncated.
                ChallanSerialNo = value == "" ? 0 : Convert.ToInt32(value);
            }
        }
        public string EmployeeRefNo
        {
            get { return employeeRefNo; }
            set { employeeRefNo = value; }
        }
        public int EntryType
        {
            get { return entryType; }
            set { entryType = value; }
        }
        public string PANREFERENCE
        {
            get { return panReference; }
            set { panReference = value; }
        }
        #endregion      
    }
}
