/*
 * Builds one caret-separated batch-header line, tagged "BH", from two sources: header values held
 * in this class and deductor values inherited from Deductor. RegularString writes the ordinary
 * layout. CorrectionString writes one of seven correction layouts, chosen by its CorrectionType
 * argument. Every layout appends values in a fixed column order through TextWithDelimeter, which
 * puts "^" after each value; the line starts with an empty column and the final caret is dropped.
 * So each layout yields 70 columns, and a column a layout does not carry stays as an empty string
 * so that later positions never move. Both builders only read properties, so every value a layout
 * needs must be set before the call, and Clone returns a shallow copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalsano.Framework;
using System.Text;

namespace Jalsano.TDS.BusinessObjects.EReturn
{
    /// <summary>
    /// Column data comes from two places: the fields below, and Deductor members such as TAN, PAN,
    /// DeductorName, the address and phone values, ResponsiblePersons, the GovtAdd values,
    /// FinancialYear and Quarter. The builders combine them. No setter here validates, trims, pads
    /// or re-cases a value, so any such shaping has to happen before a property is assigned,
    /// because whatever is stored is written as is.
    /// </summary>
    public class eReturnBatchHeader : Deductor, ICloneable
    {
        /// <summary>
        /// Separator written after every value. No value is ever escaped, so a caret inside a
        /// value, say an address line, adds a column and shifts every later column one place to the
        /// right. Changing this string changes every layout at once, including the empty first
        /// column, which the correction layouts from C2 on write by appending this string directly.
        /// </summary>
        private string Delimiter="^";

        /// <summary>
        /// Written unchanged as column 3 in every layout through int.ToString. An unset batch
        /// number is therefore written as "0", not left as an empty column.
        /// </summary>
        private int _batchNumber;
         /// <summary>
         /// Column 4 in RegularString and in the C2, C3, C5 and C9 layouts; C1, C4 and Y leave that
         /// column empty. Nothing in this class derives it from the challan lists below: it is
         /// written exactly as set, and it is 0 by default.
         /// </summary>
         private int _challanCount;
         /// <summary>
         /// Each builder maps this to a text code in column 5 with an if-chain. A value with no
         /// matching branch yields an empty column, not an exception.
         /// </summary>
         private FormType _formNumber;
         /// <summary>
         /// Column 6 in RegularString only. Every correction layout writes its own fixed code there
         /// instead (C1, C2, C3, C4, C5, C9 or Y). A null value gives an empty column.
         /// </summary>
         private string _transactionType;
         /// <summary>
         /// Column 7 in RegularString, C2 and C3. In C2 and C3 it also decides which columns carry
         /// data. Only the exact string "1" fills the gated columns; "0", null or any other text, "
         /// 1" with a space included, leaves them empty.
         /// </summary>
         private string _batchUpdationIndicator;
         private string _RRRNo;
         /// <summary>
         /// Column 12 in every layout, empty when null.
         /// </summary>
         private string _lastTAN;
         /// <summary>
         /// Column 14, written by RegularString only when FinancialYear converts to 2009. In every
         /// other year, and in every correction layout, that column is empty.
         /// </summary>
         private string _filler1;
         /// <summary>
         /// Column 16, expanded into a year span. Nothing range-checks it. The default 0 prints as
         /// "0", which has only one character, so the Substring(2) call in every builder throws for
         /// an unset year.
         /// </summary>
         private int _assesmentYear;
         private Quarter _period;
         /// <summary>
         /// Column 20. RegularString and C1 write it as set; C2 and C3 write it only when the
         /// indicator is "1"; C4, C5, C9 and Y leave it empty.
         /// </summary>
         private string _deductorBranch;
         /// <summary>
         /// Column 43 of RegularString when FinancialYear is 2009, in place of the responsible
         /// person's mobile number. No correction layout writes it.
         /// </summary>
         private string _remarks;
         /// <summary>
         /// Held as a whole number and formatted with "0.00", so 15000 is written "15000.00" and
         /// the fraction is always zero. Column 47 in RegularString, C2, C3 and C9; the other
         /// layouts leave it empty.
         /// </summary>
         private Int64 _totalChallanAmount;
         /// <summary>
         /// Column 48, filled only by RegularString and only when FinancialYear is 2009.
         /// </summary>
         private string _tdsCircle;
         /// <summary>
         /// Column 49. RegularString, C4 and C5 write it when the form enum's numeric value is 1.
         /// For other forms, and in the remaining layouts, the column is empty.
         /// </summary>
         private Int32 _salaryCount;
         /// <summary>
         /// Column 50, a double formatted with "0.00", so 250000.456 gives "250000.46".
         /// RegularString writes it only in Quarter4 for a form whose enum value is 1, and C4
         /// writes it for such a form in any quarter. Every other case leaves it empty.
         /// </summary>
         private Double _totalSalaryAmount;
         /// <summary>
         /// Column 53. RegularString and C1 write it as set; C2 and C3 write it only when the
         /// indicator is "1". A null value becomes empty.
         /// </summary>
         private string _lastDeductorType;
         /// <summary>
         /// Column 59 in every correction layout, where RegularString writes the responsible
         /// person's PAN instead. A null value becomes empty.
         /// </summary>
         private string _filler2;
         /// <summary>
         /// Column 70, the last one. It is filled by RegularString and C1; the layouts from C2 on
         /// write an empty value there.
         /// </summary>
         private string _recordHash;
        /// <summary>
        /// Column 32 in every layout, written raw. RegularString and C1 also call Equals on it to
        /// choose columns 54 to 57, 60 and 61, so it must be non-null there. C2 and C3 call Equals
        /// only when the indicator is "1", and C4, C5, C9 and Y never call it.
        /// </summary>
        private string _deductorType;
        private string _categoryCode;
        
        /// <summary>
        /// Clone copies only the references held in these fields, so a clone and its source share
        /// these list objects. Adding a challan through one is visible through the other, while
        /// assigning a new list to one leaves the other unchanged.
        /// </summary>
        private List<eReturnChallan> _linkedChallans;
        private List<eReturnChallan> _unLinkedChallans;
        private List<eReturnChallan> _dummyChallans;

        private List<eReturnSalaryDetail> _salaryDetails;

        /// <summary>
        /// These two values are only stored here. CorrectionString takes its layout from its
        /// argument, which has the same name as the correctionType property and hides it inside
        /// that method.
        /// </summary>
        private CorrectionStatus _correctionStatus;
        private CorrectionType _correctionType;

        /// <summary>
        /// Fixed at "BH" with no setter, and written as column 2 in every layout.
        /// </summary>
        public string RecordType
        {
            get { return "BH"; }
        }
        public int BatchNumber
        {
            get { return _batchNumber; }
           set { _batchNumber = value; }
        }
        public int ChallanCount
        {
            get { return _challanCount; }
            set { _challanCount = value; }
        }

        public FormType FormNumber
        {
            get { return _formNumber; }
            set { _formNumber = value; }
        }
        public string TransactionType
        {
            get { return _transactionType; }
            set { _transactionType = value; }
        }
        public string BatchUpdationIndicator
        {
            get { return _batchUpdationIndicator; }
            set { _batchUpdationIndicator = value; }
        }
        public string RRRNo
        {
            get { return _RRRNo; }
            set { _RRRNo = value; }
        }
        public string LastTAN
        {
            get { return _lastTAN; }
           set { _lastTAN = value; }
        }
        public string Filler1
        {
            get { return _filler1; }
           set { _filler1 = value; }
        }
        public int AssesmentYear
        {
            get { return _assesmentYear; }
            set { _assesmentYear = value; }
        }
         public Quarter Period
         {
            get { return _period; }
            set { _period = value; }
        }
        public string DeductorBranch
        {
            get { return _deductorBranch; }
            set { _deductorBranch = value; }
        }

        public string remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }
        public Int64 TotalChallanAmount
        {
            get { return _totalChallanAmount; }
            set { _totalChallanAmount = value; }
        }
        public string TDSCircle
        {
            get { return _tdsCircle; }
            set { _tdsCircle = value; }
        }
        public Int32 SalaryCount
        {
            get { return _salaryCount; }
            set { _salaryCount = value; }
        }
        public Double TotalSalaryAmount
        {
            get { return _totalSalaryAmount; }
            set { _totalSalaryAmount = value; }
        }
        public string LastDeductorType
        {
            get { return _lastDeductorType; }
            set { _lastDeductorType = value; }
        }
        public string Filler2
        {
            get { return _filler2; }
            set { _filler2 = value; }
        }
        public string RecordHash
        {
            get { return _recordHash; }
            set { _recordHash = value; }
        }
        public string DeductorType
        {
            get
            {

                return _deductorType;
            }
            set { _deductorType = value; }
        }
        
        public string CategoryCode
        {
            get { return _categoryCode; }
            set { _categoryCode = value; }
        }
        public List<eReturnChallan> LinkedChallans
        {
            get { return _linkedChallans; }
            set { _linkedChallans = value; }
        }
        public List<eReturnChallan> UnLinkedChallans
        {
            get { return _unLinkedChallans; }
            set { _unLinkedChallans = value; }
        }
        public List<eReturnChallan> DummyChallans
        {
            get { return _dummyChallans; }
            set { _dummyChallans = value; }
        }

        public List<eReturnSalaryDetail> SalaryDetails
        {
            get { return _salaryDetails; }
            set { _salaryDetails = value; }
        }
        /// <summary>
        /// Builds the regular-statement header. Each value is turned into text and followed by a
        /// caret in the 70-column order, then the trailing caret is cut off. Tracing the calls
        /// gives these preconditions: DeductorType and ResponsiblePersons must be non-null,
        /// FinancialYear must convert to a 16-bit integer, and AssesmentYear and FinancialYear must
        /// print with at least three digits. If any of these fails, the method throws before
        /// returning a string. Null text values simply become empty columns.
        /// </summary>
        public string RegularString()
        {
         
            StringBuilder batchheader = new StringBuilder();

            // Empty value so that the line begins with a caret. Column numbers in these comments
            // count this empty value as column 1, which makes "BH" column 2 and the batch number
            // column 3.
            batchheader.Append(this.TextWithDelimeter(String.Empty));
           batchheader.Append(this.TextWithDelimeter(this.RecordType));
            batchheader.Append(this.TextWithDelimeter(this.BatchNumber.ToString()));
            batchheader.Append(this.TextWithDelimeter(this.ChallanCount.ToString()));

            // Column 5: Form24, Form26, Form27 and Form27E become "24Q", "26Q", "27Q" and "27EQ".
            // Any other form value gives an empty column.
            if (FormNumber == FormType.Form24)
                batchheader.Append(this.TextWithDelimeter("24Q"));
            else if (FormNumber == FormType.Form26)
                batchheader.Append(this.TextWithDelimeter("26Q"));
            else if (FormNumber == FormType.Form27)
                batchheader.Append(this.TextWithDelimeter("27Q"));
           else if (FormNumber == FormType.Form27E)
                batchheader.Append(this.TextWithDelimeter("27EQ"));
            else
                batchheader.Append(this.TextWithDelimeter(String.Empty));

            // Columns 6 and 7. The null tests give the same result as passing the value directly,
            // because string concatenation in TextWithDelimeter treats null as empty. Either way,
            // a null property ends up as an empty column.
            batchheader.Append(this.TextWithDelimeter(TransactionType != null ? TransactionType : String.Empty));
            batchheader.Append(this.TextWithDelimeter(BatchUpdationIndicator != null ? BatchUpdationIndicator : String.Empty));

            // Columns 8 to 11 come from the base class: original RRR number, AO approval number,
            // RRR number and RRR date, each empty when null. The correction layouts put
            // PreviousRRRNo in column 9 and leave columns 10 and 11 empty.
            batchheader.Append(this.TextWithDelimeter(OriginalRRRNo != null ? OriginalRRRNo : String.Empty));
            batchheader.Append(this.TextWithDelimeter(AOApprovalNumber != null ? AOApprovalNumber : String.Empty));
            batchheader.Append(this.TextWithDelimeter(RRRNumber != null ? RRRNumber : String.Empty));
            batchheader.Append(this.TextWithDelimeter(RRRDate != null ? RRRDate : String.Empty));
            batchheader.Append(this.TextWithDelimeter(LastTAN != null ? LastTAN : String.Empty));
            // Column 13, the TAN, has no null test. A null TAN still produces an empty column
            // through TextWithDelimeter.
            batchheader.Append(this.TextWithDelimeter(TAN));
            // Column 14. Convert.ToInt16 throws when FinancialYear cannot be read as a 16-bit
            // integer, so a bad year stops the build here, before any later column is appended.
            if(Convert.ToInt16(FinancialYear)==2009)
            batchheader.Append(this.TextWithDelimeter(Filler1 != null ? Filler1 : String.Empty));
            else
                batchheader.Append(this.TextWithDelimeter(String.Empty));  
  
           // Column 15, the PAN, empty when null.
           batchheader.Append(this.TextWithDelimeter(PAN != null ? PAN : String.Empty));

            // A single year is expanded into the six-digit span form, for example 2010 → "2010" +
            // (10 + 1) → "201011", and 2019 → "201920". The incremented number is zero-padded to
            // two digits, so 2005 gives "200506"; only 2099 gives seven digits, "2099100". The
            // substring step needs a year of at least three digits.
            batchheader.Append(this.TextWithDelimeter(this.AssesmentYear.ToString()+(Convert.ToInt32(this.AssesmentYear.ToString().Substring(2)) + 1).ToString("00")));
            // Column 17 applies the same expansion to FinancialYear, so 2012 becomes "201213".
            // Each year column is computed from its own property, independently of the other.
            batchheader.Append(this.TextWithDelimeter(this.FinancialYear.ToString()+(Convert.ToInt32(this.FinancialYear.ToString().Substring(2)) + 1).ToString("00")));

            // Column 18: "Q" followed by the numeric value of the base class's Quarter enum, so a
            // member whose value is 2 gives "Q2". This reads the inherited Quarter, not the Period
            // property declared above.
            batchheader.Append(this.TextWithDelimeter("Q" + Convert.ToInt16(this.Quarter)));
            // Columns 19 to 31 are the deductor's name, branch, five address lines, state ID, PIN
            // code, e-mail, STD code, phone number and address-change flag. They are written as
            // stored, with no trimming or length check.
            batchheader.Append(this.TextWithDelimeter(DeductorName));
            batchheader.Append(this.TextWithDelimeter(DeductorBranch));
            batchheader.Append(this.TextWithDelimeter(Address1));
            batchheader.Append(this.TextWithDelimeter(Address2));
            batchheader.Append(this.TextWithDelimeter(Address3));
            batchheader.Append(this.TextWithDelimeter(Address4));
            batchheader.Append(this.TextWithDelimeter(Address5));
            batchheader.Append(this.TextWithDelimeter(StateID.ToString()));
            batchheader.Append(this.TextWithDelimeter(PinCode));
            batchheader.Append(this.TextWithDelimeter(EmailAddress));
            batchheader.Append(this.TextWithDelimeter(STDCode));
            batchheader.Append(this.TextWithDelimeter(PhoneNumber));
            // Only a true value gives "Y"; anything else gives "N".
            batchheader.Append(this.TextWithDelimeter(this.AddressChange == true ? "Y" : "N"));
            // Column 32, the deductor type code, exactly as stored. The same code drives the
            // government columns further down.
            batchheader.Append(this.TextWithDelimeter(this.DeductorType));

            // Columns 33 to 42 are the responsible person's name, designation, five address lines,
            // state ID, PIN code and e-mail. ResponsiblePersons is dereferenced here with no null
            // test, so it must be set before this method runs.
            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.PersonName));
            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Designation));
            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address1));
            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address2));
            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address3));
            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address4));
            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address5));
            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.StateID.ToString()));
            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.PinCode));
            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.EmailAddress));
            // Column 43 depends on the year. For 2009 it carries the remarks field; for every
            // other year it carries the responsible person's mobile number.
            if(Convert.ToInt16(this.FinancialYear)==2009)
                batchheader.Append(this.TextWithDelimeter(this.remarks!=null?this.remarks:String.Empty));
            else
            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.MobileNumber));
            // Columns 44 and 45 are the responsible person's STD code and phone number.
            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.STDCode));
            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.PhoneNumber));
            // Column 46 compares the flag's text with "True", the spelling Boolean.ToString
            // produces, so true gives "Y" and false gives "N".
            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.AddressChange.ToString() == "True" ? "Y" : "N"));
            // Column 47. The "0.00" format follows the current culture's decimal separator, so
            // under a culture that uses a comma, 15000 is written "15000,00".
            batchheader.Append(this.TextWithDelimeter(this.TotalChallanAmount.ToString("0.00")));

            // Column 48, the TDS circle, only for financial year 2009. Every other year writes an
            // empty column.
            if (Convert.ToInt16(this.FinancialYear) == 2009)
                batchheader.Append(this.TextWithDelimeter(this.TDSCircle != null ? this.TDSCircle : string.Empty));
            else
                batchheader.Append(this.TextWithDelimeter(string.Empty));

            // Columns 49 and 50 are filled only when the form enum's numeric value is 1. Outside
            // Quarter4 only the salary count is written: 12 gives "12" followed by an empty
            // column. In Quarter4 the total follows: 12 and 480000 give "12" and "480000.00".
            // Other forms get two empty columns.
            if (Convert.ToInt16(FormNumber) == 1)
            {
                if (this.Quarter != Quarter.Quarter4)
                {
                    batchheader.Append(this.TextWithDelimeter( this.SalaryCount.ToString()));
                    batchheader.Append(this.TextWithDelimeter(string.Empty));
                }
                else
                {
                    batchheader.Append(this.TextWithDelimeter( this.SalaryCount.ToString()));
                    batchheader.Append(this.TextWithDelimeter(this.TotalSalaryAmount.ToString("0.00")));
                }
            }
            else
            {
                 batchheader.Append(this.TextWithDelimeter( string.Empty));
                 batchheader.Append(this.TextWithDelimeter( string.Empty));
            }
            batchheader.Append(this.TextWithDelimeter(this.IsAOApproved.ToString() == "true" ? "N" : "N"));
            // A null or empty approval number yields "N".
            batchheader.Append(this.TextWithDelimeter(!string.IsNullOrEmpty(this.AOApprovalNumber) ? "Y" : "N"));
            // Column 53, empty when null.
            batchheader.Append(this.TextWithDelimeter(this.LastDeductorType != null ? this.LastDeductorType : string.Empty));

            // Column 54 is the government state ID, written only for deductor types S, E, H and N.
            // A stored 0 is treated as unset and gives an empty column. Equals is ordinal and
            // case-sensitive, so a lower-case "s" counts as not listed.
            if (this.DeductorType.Equals("S") || this.DeductorType.Equals("E") || this.DeductorType.Equals("H") || this.DeductorType.Equals("N"))
            {
                batchheader.Append(this.TextWithDelimeter(this.GovtAddStateID == 0 ? string.Empty : this.GovtAddStateID.ToString()));
            }

            else
            {
                batchheader.Append(this.TextWithDelimeter(string.Empty));
            }

            // Column 55, the PAO code, is written for the eight types A, S, D, E, G, H, L and N;
            // any other type gives an empty column. Columns 56, 60 and 61 use this same eight-type
            // list.
            if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L")|| this.DeductorType.Equals("N"))
            {
                batchheader.Append(this.TextWithDelimeter(this.GovtAddPAOCode != null ? this.GovtAddPAOCode : string.Empty));
            }
            else
            {
                batchheader.Append(this.TextWithDelimeter(string.Empty));
            }

            // Column 56, the DDO code, with the same eight-type list as column 55.
            if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
            {
                batchheader.Append(this.TextWithDelimeter(this.GovtAddDDOCode != null ? this.GovtAddDDOCode : string.Empty));
            }
            else
            {
                batchheader.Append(this.TextWithDelimeter(string.Empty));
            }

            // Column 57 is the ministry, using the eight-type list without S. A stored -1 is
            // treated as unset and gives an empty column, while 0 is written as "0".
            if (this.DeductorType.Equals("A") || this.DeductorType.Equals("D") || this.DeductorType.Equals("G") || this.DeductorType.Equals("E") || this.DeductorType.Equals("H")||this.DeductorType.Equals("L")|| this.DeductorType.Equals("N"))
            {
                batchheader.Append(this.TextWithDelimeter(this.GovtAddMinistry == -1 ? string.Empty : this.GovtAddMinistry.ToString()));
            }
            else
            {
                batchheader.Append(this.TextWithDelimeter(string.Empty));
            }

            // Column 58, the other-ministry name, depends only on the ministry value. A value of
            // 99 writes GovtAddOtherName whatever the deductor type; any other value leaves the
            // column empty.
            if(this.GovtAddMinistry==99)
                batchheader.Append(this.TextWithDelimeter(this.GovtAddOtherName));
            else
                batchheader.Append(this.TextWithDelimeter(string.Empty));

            // Column 59, the responsible person's PAN. The correction layouts use this position
            // for Filler2.
            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.ResponsiblePersonPAN != null ? ResponsiblePersons.ResponsiblePersonPAN : string.Empty));

           
            // Columns 60 and 61, the PAO and DDO registration numbers, again written only for the
            // eight-type list.
            if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
            {
                batchheader.Append(this.TextWithDelimeter(GovtAddPAORegnNo != null ? GovtAddPAORegnNo : string.Empty));
            }
            else
            {
                batchheader.Append(this.TextWithDelimeter(string.Empty));
            }

            if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
            {
                batchheader.Append(this.TextWithDelimeter(GovtAddDDORegnNo != null ? GovtAddDDORegnNo : string.Empty));
            }
            else
            {
                batchheader.Append(this.TextWithDelimeter(string.Empty));
            }

            // True only for financial years from 2013 on: 2012 gives false and 2013 gives true. It
            // gates columns 62 to 68, so for earlier years all seven stay empty even when their
            // values are set.
            bool isgreater2012 = Convert.ToInt16(this.FinancialYear) > 2012 ? true : false;
           
            // Columns 62 to 64 are the deductor's alternate STD code, phone number and e-mail.
            batchheader.Append(this.TextWithDelimeter(isgreater2012?this.AlternateSTDCode:string.Empty));
            batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.AlternatePhoneNumber : string.Empty));
            batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.AlternateEmailAddress : string.Empty));

            // Columns 65 to 67 are the responsible person's alternate STD code, phone number and
            // e-mail.
            batchheader.Append(this.TextWithDelimeter(isgreater2012 ? ResponsiblePersons.AlternateSTDCode : string.Empty));
            batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.ResponsiblePersons.AlternatePhoneNumber : string.Empty));
            batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.ResponsiblePersons.AlternateEmailAddress : string.Empty));

            // Column 68, the AIN, under the same year rule.
            batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.GovtAddAIN  : string.Empty));

            // Column 69, the GSTIN, is written for every year and in every layout.
            batchheader.Append(this.TextWithDelimeter(GSTIN));
            // Column 70, the last value. Its trailing caret is the one removed below.
            batchheader.Append(this.TextWithDelimeter(RecordHash != null ? RecordHash : string.Empty));

            string message = batchheader.ToString();

            // Drops the caret after the last value. With only the first three columns, "^BH^7^"
            // would become "^BH^7"; the leading caret stays because it belongs to the empty column
            // 1.
            return message.Substring(0, message.Length - 1);
        }

        public CorrectionStatus CorrectionStatus
        {
            get { return _correctionStatus; }
            set { _correctionStatus = value; }
        }
        public CorrectionType correctionType
        {
            get { return _correctionType; }
            set { _correctionType = value; }
        }
        /// <summary>
        /// Builds the header for one correction layout. Each case creates its own StringBuilder,
        /// appends the same 70 columns as RegularString in the same positions, writes its code in
        /// column 6, and returns from inside the case after trimming the last caret. C1 repeats the
        /// deductor and responsible-person details, and C2 and C3 carry them only when the
        /// indicator is "1". C4, C5, C9 and Y keep the batch, form, RRR, year, quarter, name, state
        /// ID, deductor type, Filler2 and GSTIN columns plus a few layout-specific extras.
        /// </summary>
        public string CorrectionString(CorrectionType correctionType)
        {
            StringBuilder batchheader=null;

        // Computed once before the switch, so the year is converted whichever layout is asked for.
        // A year that Convert.ToInt16 rejects makes every layout throw, not only the layouts that
        // use this flag.
        bool isgreater2012 = Convert.ToInt16(this.FinancialYear) > 2012 ? true : false;
        string message;
            switch (correctionType)
            {
                // C1 has the regular layout's detail columns but leaves the challan count, challan
                // total, TDS circle and salary columns empty. It writes Filler2 where
                // RegularString writes the responsible person's PAN, and it still writes
                // RecordHash in column 70.
                case CorrectionType.C1:
                     batchheader = new StringBuilder();
                     
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(this.RecordType));
                    batchheader.Append(this.TextWithDelimeter(this.BatchNumber.ToString()));
                    // Column 4, the challan count, is left empty in C1.
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    // Column 5. Unlike RegularString, this chain has no Form27E branch, so that
                    // form yields an empty column in every correction layout.
                    if (FormNumber == FormType.Form24)
                        batchheader.Append(this.TextWithDelimeter("24Q"));
                    else if (FormNumber == FormType.Form26)
                        batchheader.Append(this.TextWithDelimeter("26Q"));
                    else if (FormNumber == FormType.Form27)
                        batchheader.Append(this.TextWithDelimeter("27Q"));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));

                    // Column 6 holds the layout code in place of TransactionType. Column 7, the
                    // indicator, is left empty in C1.
                    batchheader.Append(this.TextWithDelimeter("C1"));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Columns 8 and 9 are the original and previous RRR numbers; columns 10 and 11
                    // stay empty.
                    batchheader.Append(this.TextWithDelimeter(OriginalRRRNo != null ? OriginalRRRNo : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(PreviousRRRNo != null ? PreviousRRRNo : String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Columns 12 and 13, the last TAN and the TAN, as in RegularString.
                    batchheader.Append(this.TextWithDelimeter(LastTAN != null ? LastTAN : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(TAN));
                  
                   // Column 14 is empty here whatever the year. Column 15 is the PAN, empty when
                   // null.
                   batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(PAN != null ? PAN : String.Empty));

                    // Year columns 16 and 17 expand exactly as in RegularString, so 2011 and 2010
                    // give "201112" and "201011".
                    batchheader.Append(this.TextWithDelimeter(this.AssesmentYear.ToString()+(Convert.ToInt32(this.AssesmentYear.ToString().Substring(2)) + 1).ToString("00")));
                    batchheader.Append(this.TextWithDelimeter(this.FinancialYear.ToString()+(Convert.ToInt32(this.FinancialYear.ToString().Substring(2)) + 1).ToString("00")));

                    // Column 18 is the quarter. Columns 19 to 31 then repeat RegularString's
                    // deductor details unchanged.
                    batchheader.Append(this.TextWithDelimeter("Q" + Convert.ToInt16(this.Quarter)));
                    batchheader.Append(this.TextWithDelimeter(DeductorName));
                    batchheader.Append(this.TextWithDelimeter(DeductorBranch));
                    batchheader.Append(this.TextWithDelimeter(Address1));
                    batchheader.Append(this.TextWithDelimeter(Address2));
                    batchheader.Append(this.TextWithDelimeter(Address3));

                    batchheader.Append(this.TextWithDelimeter(Address4));
                    batchheader.Append(this.TextWithDelimeter(Address5));
                    batchheader.Append(this.TextWithDelimeter(StateID.ToString()));
                    batchheader.Append(this.TextWithDelimeter(PinCode));
                    batchheader.Append(this.TextWithDelimeter(EmailAddress));

                    batchheader.Append(this.TextWithDelimeter(STDCode));
                    batchheader.Append(this.TextWithDelimeter(PhoneNumber));
                    batchheader.Append(this.TextWithDelimeter(this.AddressChange == true ? "Y" : "N"));

                    // Column 32 and the responsible-person columns 33 to 42 follow.
                    // ResponsiblePersons must be non-null for C1 as well.
                    batchheader.Append(this.TextWithDelimeter(this.DeductorType));
                    batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.PersonName));
                    batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Designation));
                    batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address1));
                    batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address2));
                    batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address3));
                    
                    batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address4));
                    batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address5));
                    batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.StateID.ToString()));
                    batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.PinCode));
                    batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.EmailAddress));
                    // Column 43 is empty for 2009, where RegularString writes the remarks instead.
                    // For every other year it holds the mobile number.
                    if(Convert.ToInt16(this.FinancialYear)==2009)
                       batchheader.Append(this.TextWithDelimeter(string.Empty));
                    else
                    batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.MobileNumber));
                    batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.STDCode));
                    batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.PhoneNumber));
                    batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.AddressChange.ToString() == "True" ? "Y" : "N"));
                    // Columns 47 to 50 (challan total, TDS circle, salary count and salary total)
                    // are all empty in C1.
                    batchheader.Append(this.TextWithDelimeter(string.Empty));
                    batchheader.Append(this.TextWithDelimeter(string.Empty));
                    batchheader.Append(this.TextWithDelimeter(string.Empty));
                    batchheader.Append(this.TextWithDelimeter(string.Empty));
                    batchheader.Append(this.TextWithDelimeter(AOApprovalNumber == string.Empty ? "N" : "N"));
                    // Column 52 is empty here, not the Y/N approval flag that RegularString
                    // writes. Column 53 is the last deductor type.
                    batchheader.Append(this.TextWithDelimeter(string.Empty));
                    batchheader.Append(this.TextWithDelimeter(this.LastDeductorType != null ? this.LastDeductorType : string.Empty));
                    // Columns 54 to 61 apply RegularString's deductor-type lists, so
                    // DeductorType.Equals is called and DeductorType must be non-null for C1.
                    if (this.DeductorType.Equals("S") || this.DeductorType.Equals("E") || this.DeductorType.Equals("H") || this.DeductorType.Equals("N"))
                        batchheader.Append(this.TextWithDelimeter(this.GovtAddStateID == 0 ? string.Empty : this.GovtAddStateID.ToString()));

                    else
                        batchheader.Append(this.TextWithDelimeter(string.Empty));

                    if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                        batchheader.Append(this.TextWithDelimeter(this.GovtAddPAOCode != null ? this.GovtAddPAOCode : string.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(string.Empty));

                    if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                        batchheader.Append(this.TextWithDelimeter(this.GovtAddDDOCode != null ? this.GovtAddDDOCode : string.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(string.Empty));

                    if (this.DeductorType.Equals("A") || this.DeductorType.Equals("D") || this.DeductorType.Equals("G") || this.DeductorType.Equals("E") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                        batchheader.Append(this.TextWithDelimeter(this.GovtAddMinistry.ToString()));
                    else
                        batchheader.Append(this.TextWithDelimeter(string.Empty));

                    if(this.GovtAddMinistry==99)
                        batchheader.Append(this.TextWithDelimeter(this.GovtAddOtherName));
                    else
                        batchheader.Append(this.TextWithDelimeter(string.Empty));

                    // Column 59 carries Filler2 here, in the position where RegularString writes
                    // the responsible person's PAN.
                    batchheader.Append(this.TextWithDelimeter(Filler2!=null?Filler2:string.Empty));
                    if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                        batchheader.Append(this.TextWithDelimeter(GovtAddPAORegnNo != null ? GovtAddPAORegnNo : string.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(string.Empty));

                    if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                        batchheader.Append(this.TextWithDelimeter(GovtAddDDORegnNo != null ? GovtAddDDORegnNo : string.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(string.Empty));

                    // Columns 62 to 68 follow the same after-2012 rule as RegularString, using the
                    // flag computed before the switch.
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.AlternateSTDCode : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.AlternatePhoneNumber : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.AlternateEmailAddress : string.Empty));

                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? ResponsiblePersons.AlternateSTDCode : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.ResponsiblePersons.AlternatePhoneNumber : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.ResponsiblePersons.AlternateEmailAddress : string.Empty));

                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.GovtAddAIN : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(GSTIN));
                    // Column 70. C1 is the only correction layout that writes RecordHash. The null
                    // test sits outside the call here but yields the same empty column.
                    batchheader.Append(RecordHash != null ? this.TextWithDelimeter(RecordHash) : this.TextWithDelimeter(string.Empty));

                    message = batchheader.ToString();

                    return message.Substring(0, message.Length - 1);
                // C2 writes the challan count and challan total. It fills the deductor and
                // responsible-person details only when BatchUpdationIndicator is exactly "1"; for
                // any other value those columns are empty. The batch, form, RRR, TAN, year,
                // quarter, name, state ID, deductor type, other-ministry name, Filler2, after-2012
                // and GSTIN columns are written whatever the indicator.
                case CorrectionType.C2:
                     batchheader = new StringBuilder();
                    // Appending the bare delimiter gives the same empty column 1 that C1 gets from
                    // TextWithDelimeter(String.Empty).
                    batchheader.Append(this.Delimiter);
                    batchheader.Append(this.TextWithDelimeter( this.RecordType));
                    batchheader.Append(this.TextWithDelimeter( this.BatchNumber.ToString()));
                    // Column 4, the challan count, is written in C2.
                    batchheader.Append(this.TextWithDelimeter(this.ChallanCount.ToString()));

                    if (FormNumber == FormType.Form24)
                        batchheader.Append(this.TextWithDelimeter("24Q"));
                    else if (FormNumber == FormType.Form26)
                        batchheader.Append(this.TextWithDelimeter("26Q"));
                    else if (FormNumber == FormType.Form27)
                        batchheader.Append(this.TextWithDelimeter("27Q"));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 6 is "C2". Column 7 is the indicator as stored, empty when null.
                    batchheader.Append(this.TextWithDelimeter("C2"));
                    batchheader.Append(this.TextWithDelimeter(BatchUpdationIndicator != null ? BatchUpdationIndicator : String.Empty));

                   batchheader.Append(this.TextWithDelimeter(OriginalRRRNo != null ? OriginalRRRNo : String.Empty));
                    // Column 9 is the previous RRR number, where RegularString writes the AO
                    // approval number. Columns 10 and 11 follow empty.
                    batchheader.Append(this.TextWithDelimeter(PreviousRRRNo != null ? PreviousRRRNo : String.Empty));
                   batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(LastTAN != null ? LastTAN : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(TAN));
                    // Column 14 is empty. Column 15, the PAN, follows under the indicator test.
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Each gated column follows this pattern: "1" writes the value, while "0" and
                    // every other value write an empty column. The else-if and else branches
                    // therefore give the same output. With the indicator "0", this PAN column is
                    // empty even when PAN is set.
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(PAN != null ? PAN : String.Empty));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    
                    batchheader.Append(this.TextWithDelimeter(this.AssesmentYear.ToString() + (Convert.ToInt32(this.AssesmentYear.ToString().Substring(2)) + 1).ToString("00")));
                    batchheader.Append(this.TextWithDelimeter(this.FinancialYear.ToString() + (Convert.ToInt32(this.FinancialYear.ToString().Substring(2)) + 1).ToString("00")));

                    batchheader.Append(this.TextWithDelimeter("Q" + Convert.ToInt16(this.Quarter)));
                    batchheader.Append(this.TextWithDelimeter(DeductorName));
                    // Column 20, the branch, gated on the indicator.
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(DeductorBranch));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Columns 21 to 25, the five address lines, are each gated on the indicator in
                    // the same way.
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(Address1));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(Address2));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(Address3));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(Address4));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(Address5));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 26, the state ID, is written whatever the indicator; only the address
                    // text around it is gated.
                    batchheader.Append(this.TextWithDelimeter(StateID.ToString()));
                    // Columns 27 to 30 (PIN code, e-mail, STD code and phone) are each gated on
                    // the indicator.
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(PinCode));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(EmailAddress));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(STDCode));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(PhoneNumber));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 31. With the indicator "1" this is "Y" or "N"; with any other
                    // indicator it is an empty column, not "N".
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(AddressChange == true ? "Y" : "N"));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));

                    // Column 32, the deductor type, is written for every indicator value.
                    batchheader.Append(this.TextWithDelimeter( this.DeductorType));
                    // Columns 33 to 42, the responsible person's details, are read only when the
                    // indicator is "1". With another indicator, these lines do not touch
                    // ResponsiblePersons.
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.PersonName));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Designation));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address1));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address2));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address3));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address4));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address5));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.StateID.ToString()));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                       batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.PinCode));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.EmailAddress));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 43 is empty for 2009. Other years write the mobile number only when
                    // the indicator is "1", with the "0" case folded into the single else.
                    if( Convert.ToInt16(this.FinancialYear)==2009)
                        batchheader.Append(this.TextWithDelimeter(string.Empty));
                    else
                    {
                        if (BatchUpdationIndicator == "1")
                            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.MobileNumber));
                        else
                            batchheader.Append(this.TextWithDelimeter(string.Empty));
                    }
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.STDCode));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.PhoneNumber));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 46. With the indicator "1" the flag becomes "Y" or "N"; otherwise the
                    // column is empty.
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.AddressChange.ToString() == "True" ? "Y" : "N"));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 47, the challan total, is written whatever the indicator. Columns 48
                    // to 50 are empty, column 51 is "N" and column 52 is empty.
                    batchheader.Append(this.TextWithDelimeter(this.TotalChallanAmount.ToString("0.00")));
                   batchheader.Append(this.TextWithDelimeter(string.Empty));
                   batchheader.Append(this.TextWithDelimeter(string.Empty));
                    batchheader.Append(this.TextWithDelimeter(string.Empty));
                    batchheader.Append(this.TextWithDelimeter("N"));
                    batchheader.Append(this.TextWithDelimeter(string.Empty));
                  
                    // Column 53, the last deductor type, is gated on the indicator.
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(this.LastDeductorType != null ? this.LastDeductorType : string.Empty));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 54 nests the deductor-type test inside the indicator test.
                    // DeductorType.Equals is therefore called only when the indicator is "1", and
                    // DeductorType may be null otherwise.
                    if (BatchUpdationIndicator == "1")
                    {
                        if (this.DeductorType.Equals("S") || this.DeductorType.Equals("E") || this.DeductorType.Equals("H") || this.DeductorType.Equals("N"))
                            batchheader.Append(this.TextWithDelimeter(this.GovtAddStateID == 0 ? string.Empty : this.GovtAddStateID.ToString()));
                        else
                            batchheader.Append(this.TextWithDelimeter(string.Empty));
                    }
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // This block has no braces. The first else pairs with the inner deductor-type
                    // if, and the following else-if pairs with the outer indicator test. Column 55
                    // therefore gets the PAO code for "1" with a listed type and an empty column
                    // in every other case. Inserting a statement between these lines would change
                    // which if each else belongs to.
                    if (BatchUpdationIndicator == "1")

                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                            batchheader.Append(this.TextWithDelimeter(this.GovtAddPAOCode != null ? this.GovtAddPAOCode : string.Empty));
                        else
                            batchheader.Append(this.TextWithDelimeter(string.Empty));


                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 56, the DDO code, with the same brace-less shape as column 55.
                    if (BatchUpdationIndicator == "1")
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                            batchheader.Append(this.TextWithDelimeter(this.GovtAddDDOCode != null ? this.GovtAddDDOCode : string.Empty));
                        else
                            batchheader.Append(this.TextWithDelimeter(string.Empty));

                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 57, the ministry, uses the list without S and is gated on the
                    // indicator.
                    if (BatchUpdationIndicator == "1")
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("D") || this.DeductorType.Equals("G") || this.DeductorType.Equals("E") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                            batchheader.Append(this.TextWithDelimeter(this.GovtAddMinistry.ToString()));
                        else
                            batchheader.Append(this.TextWithDelimeter(string.Empty));

                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 58 is not gated: a ministry of 99 writes the other-ministry name even
                    // when the indicator is "0".
                    if (this.GovtAddMinistry == 99)
                        batchheader.Append(this.TextWithDelimeter(this.GovtAddOtherName));
                    else
                        batchheader.Append(this.TextWithDelimeter(string.Empty));

                    // Column 59, Filler2. The literal "" equals String.Empty, so the output
                    // matches the other layouts.
                    batchheader.Append(this.TextWithDelimeter(Filler2 != null ? Filler2 : ""));
                    // Columns 60 and 61, the registration numbers, are gated and type-checked the
                    // same way as column 55.
                    if (BatchUpdationIndicator == "1")

                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                            batchheader.Append(this.TextWithDelimeter(GovtAddPAORegnNo != null ? GovtAddPAORegnNo : string.Empty));
                        else
                            batchheader.Append(this.TextWithDelimeter(string.Empty));

                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                            batchheader.Append(this.TextWithDelimeter(GovtAddDDORegnNo != null ? GovtAddDDORegnNo : string.Empty));
                        else
                            batchheader.Append(this.TextWithDelimeter(string.Empty));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Columns 62 to 68 ignore the indicator and depend only on the year flag.
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.AlternateSTDCode : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.AlternatePhoneNumber : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.AlternateEmailAddress : string.Empty));

                    // The conditional operator evaluates only the chosen branch, so for years up
                    // to 2012 ResponsiblePersons is not read here. After 2012 it must be non-null,
                    // even with the indicator "0".
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? ResponsiblePersons.AlternateSTDCode : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.ResponsiblePersons.AlternatePhoneNumber : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.ResponsiblePersons.AlternateEmailAddress : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.GovtAddAIN : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(GSTIN));
                    // Column 70 is left empty, since C2 does not carry RecordHash.
                    batchheader.Append(this.TextWithDelimeter(string.Empty));


                    message = batchheader.ToString();

                    return message.Substring(0, message.Length - 1);
                // C3 appends the same columns under the same indicator rules as C2; only the code
                // in column 6 differs.
                case CorrectionType.C3:
                    batchheader = new StringBuilder();
                    batchheader.Append(this.Delimiter);
                    batchheader.Append(this.TextWithDelimeter(this.RecordType));
                    batchheader.Append(this.TextWithDelimeter(this.BatchNumber.ToString()));
                    batchheader.Append(this.TextWithDelimeter(this.ChallanCount.ToString()));

                    if (FormNumber == FormType.Form24)
                        batchheader.Append(this.TextWithDelimeter("24Q"));
                    else if (FormNumber == FormType.Form26)
                        batchheader.Append(this.TextWithDelimeter("26Q"));
                    else if (FormNumber == FormType.Form27)
                        batchheader.Append(this.TextWithDelimeter("27Q"));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 6 is "C3". Column 7 is the indicator that gates most of what follows.
                    batchheader.Append(this.TextWithDelimeter("C3"));
                    batchheader.Append(this.TextWithDelimeter(BatchUpdationIndicator != null ? BatchUpdationIndicator : String.Empty));

                    batchheader.Append(this.TextWithDelimeter(OriginalRRRNo != null ? OriginalRRRNo : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(PreviousRRRNo != null ? PreviousRRRNo : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(LastTAN != null ? LastTAN : String.Empty));
                   batchheader.Append(this.TextWithDelimeter(TAN));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 15, the PAN, is gated exactly as in C2.
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(PAN != null ? PAN : String.Empty));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(this.AssesmentYear.ToString() + (Convert.ToInt32(this.AssesmentYear.ToString().Substring(2)) + 1).ToString("00")));
                    batchheader.Append(this.TextWithDelimeter(this.FinancialYear.ToString() + (Convert.ToInt32(this.FinancialYear.ToString().Substring(2)) + 1).ToString("00")));

                    batchheader.Append(this.TextWithDelimeter("Q" + Convert.ToInt16(this.Quarter)));
                    batchheader.Append(this.TextWithDelimeter(DeductorName));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(DeductorBranch));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(Address1));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(Address2));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(Address3));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(Address4));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(Address5));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(StateID.ToString()));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(PinCode));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(EmailAddress));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(STDCode));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(PhoneNumber));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(AddressChange == true ? "Y" : "N"));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(this.DeductorType));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.PersonName));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Designation));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address1));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address2));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address3));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address4));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.Address5));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.StateID.ToString()));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.PinCode));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.EmailAddress));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 43, the mobile number, is empty in 2009 and otherwise written only
                    // with the indicator "1".
                    if (Convert.ToInt16(this.FinancialYear) == 2009)
                        batchheader.Append(this.TextWithDelimeter(string.Empty));
                    else
                    {
                        if (BatchUpdationIndicator == "1")
                            batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.MobileNumber));
                        else
                            batchheader.Append(this.TextWithDelimeter(string.Empty));
                    }
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.STDCode));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.PhoneNumber));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(ResponsiblePersons.AddressChange.ToString() == "True" ? "Y" : "N"));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 47, the challan total, is ungated. The fixed empty columns and the
                    // "N" in columns 48 to 52 follow.
                    batchheader.Append(this.TextWithDelimeter(this.TotalChallanAmount.ToString("0.00")));
                    batchheader.Append(this.TextWithDelimeter(string.Empty));
                    batchheader.Append(this.TextWithDelimeter(string.Empty));
                   batchheader.Append(this.TextWithDelimeter(string.Empty));
                    batchheader.Append(this.TextWithDelimeter("N"));
                    batchheader.Append(this.TextWithDelimeter(string.Empty));

                    if (BatchUpdationIndicator == "1")
                        batchheader.Append(this.TextWithDelimeter(this.LastDeductorType != null ? this.LastDeductorType : string.Empty));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 54 nests the deductor-type test, so a null DeductorType matters only
                    // when the indicator is "1".
                    if (BatchUpdationIndicator == "1")
                    {
                        if (this.DeductorType.Equals("S") || this.DeductorType.Equals("E") || this.DeductorType.Equals("H") || this.DeductorType.Equals("N"))
                            batchheader.Append(this.TextWithDelimeter(this.GovtAddStateID == 0 ? string.Empty : this.GovtAddStateID.ToString()));
                        else
                            batchheader.Append(this.TextWithDelimeter(string.Empty));
                    }
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Same brace-less pairing as in C2: the first else belongs to the
                    // deductor-type test, and the else-if belongs to the indicator test.
                    if (BatchUpdationIndicator == "1")

                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                            batchheader.Append(this.TextWithDelimeter(this.GovtAddPAOCode != null ? this.GovtAddPAOCode : string.Empty));
                        else
                            batchheader.Append(this.TextWithDelimeter(string.Empty));

                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 56 has braces around the inner test here, yet its output matches the
                    // brace-less form in C2.
                    if (BatchUpdationIndicator == "1")
                    {
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                            batchheader.Append(this.TextWithDelimeter(this.GovtAddDDOCode != null ? this.GovtAddDDOCode : string.Empty));
                        else
                            batchheader.Append(this.TextWithDelimeter(string.Empty));
                    }

                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("D") || this.DeductorType.Equals("G") || this.DeductorType.Equals("E") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                            batchheader.Append(this.TextWithDelimeter(this.GovtAddMinistry.ToString()));
                        else
                            batchheader.Append(this.TextWithDelimeter(string.Empty));

                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 58 ignores the indicator, as in C2.
                    if (this.GovtAddMinistry == 99)
                        batchheader.Append(this.TextWithDelimeter(this.GovtAddOtherName));
                    else
                        batchheader.Append(this.TextWithDelimeter(string.Empty));

                    batchheader.Append(this.TextWithDelimeter(Filler2 != null ? Filler2 : ""));
                    if (BatchUpdationIndicator == "1")

                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                            batchheader.Append(this.TextWithDelimeter(GovtAddPAORegnNo != null ? GovtAddPAORegnNo : string.Empty));
                        else
                            batchheader.Append(this.TextWithDelimeter(string.Empty));

                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    if (BatchUpdationIndicator == "1")
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                            batchheader.Append(this.TextWithDelimeter(GovtAddDDORegnNo != null ? GovtAddDDORegnNo : string.Empty));
                        else
                            batchheader.Append(this.TextWithDelimeter(string.Empty));
                    else if (BatchUpdationIndicator == "0")
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                   // Columns 62 to 68 depend on the year flag alone, and column 70 at the end
                   // stays empty.
                   batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.AlternateSTDCode : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.AlternatePhoneNumber : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.AlternateEmailAddress : string.Empty));

                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? ResponsiblePersons.AlternateSTDCode : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.ResponsiblePersons.AlternatePhoneNumber : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.ResponsiblePersons.AlternateEmailAddress : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(isgreater2012 ? this.GovtAddAIN : string.Empty));
                    batchheader.Append(this.TextWithDelimeter(GSTIN));
                    batchheader.Append(this.TextWithDelimeter(string.Empty));


                     message = batchheader.ToString();

                    return message.Substring(0, message.Length - 1);
                // C4 fills only a few columns: batch number, form, code, RRR numbers, last TAN and
                // TAN, years, quarter, name, state ID, deductor type, the salary pair, "N",
                // Filler2 and GSTIN. The challan count and challan total are empty. Neither
                // DeductorType.Equals nor ResponsiblePersons is used, so both may be null here.
                case CorrectionType.C4:
                    batchheader = new StringBuilder();
                    batchheader.Append(this.Delimiter);
                    batchheader.Append(this.TextWithDelimeter(this.RecordType));
                    batchheader.Append(this.TextWithDelimeter(this.BatchNumber.ToString()));
                    // Column 4, the challan count, is empty in C4.
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    if (FormNumber == FormType.Form24)
                        batchheader.Append(this.TextWithDelimeter("24Q"));
                    else if (FormNumber == FormType.Form26)
                        batchheader.Append(this.TextWithDelimeter("26Q"));
                    else if (FormNumber == FormType.Form27)
                        batchheader.Append(this.TextWithDelimeter("27Q"));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 6 is "C4"; column 7, the indicator, is empty.
                    batchheader.Append(this.TextWithDelimeter("C4"));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(OriginalRRRNo != null ? OriginalRRRNo : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(PreviousRRRNo != null ? PreviousRRRNo : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(LastTAN != null ? LastTAN : String.Empty));
                    // Column 13 keeps the TAN. Columns 14 and 15, the PAN included, are empty.
                    batchheader.Append(this.TextWithDelimeter(TAN));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(this.AssesmentYear.ToString() + (Convert.ToInt32(this.AssesmentYear.ToString().Substring(2)) + 1).ToString("00")));
                    batchheader.Append(this.TextWithDelimeter(this.FinancialYear.ToString() + (Convert.ToInt32(this.FinancialYear.ToString().Substring(2)) + 1).ToString("00")));

                    batchheader.Append(this.TextWithDelimeter("Q" + Convert.ToInt16(this.Quarter)));
                    // Column 19 is the name. Columns 20 to 25 (branch and address lines) are
                    // empty.
                    batchheader.Append(this.TextWithDelimeter(DeductorName));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 26, the state ID, followed by empty columns 27 to 31.
                    batchheader.Append(this.TextWithDelimeter(StateID.ToString()));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 32, the deductor type. The empty values that follow, up to column 48,
                    // cover the responsible-person block in columns 33 to 46 plus the challan
                    // total and TDS circle in columns 47 and 48.
                    batchheader.Append(this.TextWithDelimeter(this.DeductorType));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    // Columns 49 and 50 for a form whose enum value is 1. Unlike RegularString,
                    // both the count and the "0.00" total are written in every quarter: 8 and
                    // 96000 give "8" and "96000.00".
                    if (Convert.ToInt16(FormNumber) == 1)
                    {
                        batchheader.Append(this.TextWithDelimeter(this.SalaryCount.ToString()));
                        batchheader.Append(this.TextWithDelimeter(this.TotalSalaryAmount.ToString("0.00")));
                    }
                    else
                    {
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    }

                    // Column 51 is "N", followed by empty columns 52 to 58.
                    batchheader.Append(this.TextWithDelimeter("N"));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 59, Filler2, followed by empty columns 60 to 68.
                    batchheader.Append(this.TextWithDelimeter(Filler2 != null ? Filler2 : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 69 is the GSTIN, and column 70 is empty.
                    batchheader.Append(this.TextWithDelimeter(GSTIN));
                    batchheader.Append(this.TextWithDelimeter(string.Empty));


                    message = batchheader.ToString();

                    return message.Substring(0, message.Length - 1);
                // C5 matches C4 except in three columns. Column 4 carries the challan count,
                // column 13 leaves the TAN empty, and column 50, the salary total, is empty.
                case CorrectionType.C5:
                    batchheader = new StringBuilder();
                    batchheader.Append(this.Delimiter);
                    batchheader.Append(this.TextWithDelimeter(this.RecordType));
                    batchheader.Append(this.TextWithDelimeter(this.BatchNumber.ToString()));
                    // Column 4 carries the challan count here, unlike C4.
                    batchheader.Append(this.TextWithDelimeter(this.ChallanCount.ToString()));

                    if (FormNumber == FormType.Form24)
                        batchheader.Append(this.TextWithDelimeter("24Q"));
                    else if (FormNumber == FormType.Form26)
                        batchheader.Append(this.TextWithDelimeter("26Q"));
                    else if (FormNumber == FormType.Form27)
                        batchheader.Append(this.TextWithDelimeter("27Q"));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter("C5"));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(OriginalRRRNo != null ? OriginalRRRNo : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(PreviousRRRNo != null ? PreviousRRRNo : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(LastTAN != null ? LastTAN : String.Empty));
                    // Column 13 is empty. C5 is the only layout that leaves out the TAN.
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(this.AssesmentYear.ToString() + (Convert.ToInt32(this.AssesmentYear.ToString().Substring(2)) + 1).ToString("00")));
                    batchheader.Append(this.TextWithDelimeter(this.FinancialYear.ToString() + (Convert.ToInt32(this.FinancialYear.ToString().Substring(2)) + 1).ToString("00")));

                    batchheader.Append(this.TextWithDelimeter("Q" + Convert.ToInt16(this.Quarter)));
                    batchheader.Append(this.TextWithDelimeter(DeductorName));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(StateID.ToString()));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 32, the deductor type, written raw. Nothing in C5 calls Equals on it.
                    batchheader.Append(this.TextWithDelimeter(this.DeductorType));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    // Column 49, the salary count, is written for a form whose enum value is 1.
                    // Column 50 is empty in every case.
                    if (Convert.ToInt16(FormNumber) == 1)
                    {
                        batchheader.Append(this.TextWithDelimeter(this.SalaryCount.ToString()));
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    }
                    else
                    {
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    }

                    batchheader.Append(this.TextWithDelimeter("N"));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(Filler2 != null ? Filler2 : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(GSTIN));
                    batchheader.Append(this.TextWithDelimeter(string.Empty));


                    message = batchheader.ToString();

                    return message.Substring(0, message.Length - 1);
                // C9 writes the challan count and the challan total but no salary columns.
                // Otherwise it has the same sparse set as C4: batch, form, code, RRR numbers,
                // TANs, years, quarter, name, state ID, deductor type, "N", Filler2 and GSTIN.
                case CorrectionType.C9:
                     batchheader = new StringBuilder();
                    batchheader.Append(this.Delimiter);
                    batchheader.Append(this.TextWithDelimeter(this.RecordType));
                    batchheader.Append(this.TextWithDelimeter(this.BatchNumber.ToString()));
                    // Column 4, the challan count, is written in C9.
                    batchheader.Append(this.TextWithDelimeter(this.ChallanCount.ToString()));

                    if (FormNumber == FormType.Form24)
                        batchheader.Append(this.TextWithDelimeter("24Q"));
                    else if (FormNumber == FormType.Form26)
                        batchheader.Append(this.TextWithDelimeter("26Q"));
                    else if (FormNumber == FormType.Form27)
                        batchheader.Append(this.TextWithDelimeter("27Q"));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter("C9"));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(OriginalRRRNo != null ? OriginalRRRNo : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(PreviousRRRNo != null ? PreviousRRRNo : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(LastTAN != null ? LastTAN : String.Empty));
                    // Column 13 keeps the TAN. Columns 14 and 15 are empty.
                    batchheader.Append(this.TextWithDelimeter(TAN));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(this.AssesmentYear.ToString() + (Convert.ToInt32(this.AssesmentYear.ToString().Substring(2)) + 1).ToString("00")));
                    batchheader.Append(this.TextWithDelimeter(this.FinancialYear.ToString() + (Convert.ToInt32(this.FinancialYear.ToString().Substring(2)) + 1).ToString("00")));

                    batchheader.Append(this.TextWithDelimeter("Q" + Convert.ToInt16(this.Quarter)));
                    batchheader.Append(this.TextWithDelimeter(DeductorName));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(StateID.ToString()));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(this.DeductorType));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    // Column 47, the challan total formatted with "0.00". Columns 48 to 50 are
                    // empty and column 51 is "N".
                    batchheader.Append(this.TextWithDelimeter(TotalChallanAmount.ToString("0.00")));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter("N"));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    // Column 59, Filler2, followed by empty columns 60 to 68.
                    batchheader.Append(this.TextWithDelimeter(Filler2 != null ? Filler2 : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(GSTIN));
                    batchheader.Append(this.TextWithDelimeter(string.Empty));


                    message = batchheader.ToString();

                    return message.Substring(0, message.Length - 1);
                // Layout for Y. It writes "Y" in the transaction-type column,
                // and the challan count, salary and challan-total columns are all empty.
                case CorrectionType.Y:
                     // Column for column this equals C4, with the code "Y" and with columns 49 and
                     // 50 empty. The TAN stays in column 13. Neither DeductorType.Equals nor
                     // ResponsiblePersons is reached, so both may be null.
                     batchheader = new StringBuilder();
                    batchheader.Append(this.Delimiter);
                    batchheader.Append(this.TextWithDelimeter(this.RecordType));
                    batchheader.Append(this.TextWithDelimeter(this.BatchNumber.ToString()));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    if (FormNumber == FormType.Form24)
                        batchheader.Append(this.TextWithDelimeter("24Q"));
                    else if (FormNumber == FormType.Form26)
                        batchheader.Append(this.TextWithDelimeter("26Q"));
                    else if (FormNumber == FormType.Form27)
                        batchheader.Append(this.TextWithDelimeter("27Q"));
                    else
                        batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter("Y"));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(OriginalRRRNo != null ? OriginalRRRNo : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(PreviousRRRNo != null ? PreviousRRRNo : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(LastTAN != null ? LastTAN : String.Empty));
                    // Columns 12 and 13 keep the last TAN and the TAN in this layout. Columns 14
                    // and 15 are empty.
                    batchheader.Append(this.TextWithDelimeter(TAN));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(this.AssesmentYear.ToString() + (Convert.ToInt32(this.AssesmentYear.ToString().Substring(2)) + 1).ToString("00")));
                    batchheader.Append(this.TextWithDelimeter(this.FinancialYear.ToString() + (Convert.ToInt32(this.FinancialYear.ToString().Substring(2)) + 1).ToString("00")));

                    batchheader.Append(this.TextWithDelimeter("Q" + Convert.ToInt16(this.Quarter)));
                    batchheader.Append(this.TextWithDelimeter(DeductorName));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(StateID.ToString()));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(this.DeductorType));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    // Column 51 is "N". Below, column 59 carries Filler2 and column 69 the GSTIN,
                    // and every other column is empty.
                    batchheader.Append(this.TextWithDelimeter("N"));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(Filler2 != null ? Filler2 : String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));

                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(String.Empty));
                    batchheader.Append(this.TextWithDelimeter(GSTIN));
                    batchheader.Append(this.TextWithDelimeter(string.Empty));


                     message = batchheader.ToString();

                    return message.Substring(0, message.Length - 1);
            }
            
            message = batchheader.ToString();

            return message.Substring(0, message.Length - 1);
        }
        /// <summary>
        /// Appends the delimiter after a value. A null argument yields just the caret, because
        /// string concatenation treats null as empty, so null never throws here. A caret inside
        /// textToAdd passes through unchanged.
        /// </summary>
        private string TextWithDelimeter(string textToAdd)
        {
            return textToAdd + Delimiter;
        }
        /// <summary>
        /// Shallow copy through MemberwiseClone. Value fields and string references are copied,
        /// while the lists, and any base member of reference type such as ResponsiblePersons if it
        /// is a class, stay shared with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }


          
    }
}
