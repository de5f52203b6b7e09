/*
 * Holds one challan record as settable properties and renders it as a single delimited text line
 * in one of several layouts. Callers fill the properties, optionally change the public delimiter
 * fields, then call one formatter. No formatter changes the object, so formatters can be called
 * repeatedly and in any order; only ToStringAB gives a different result each time, because it
 * reads the clock. ToString builds the main caret-separated line and branches on the IsUCO, IsSBP,
 * IsJK and IsCBI flags, which are independent and can be combined. The other ToStringXX methods
 * each emit their own fixed field order from the same properties, with different date formats,
 * delimiters and constant fields.
 */
using System;
using System.Text;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Mutable record with no validation: every property stores whatever it is given, and all
    /// checks and formatting happen inside the formatters.
    /// </summary>
    public class RT01
    {
        /// <summary>
        /// Text fields start as null. StringBuilder.Append with a null string appends nothing, so
        /// any text field left unset comes out as an empty field between two delimiters.
        /// </summary>
        private string recordType = null;
        private string bankCode = null;
        private string branchCode = null;
        private string yearCode = null;
        private string monthCode = null;
        private string dayCode = null;
        private string cbFlag = null;
        private string challanSerialNo = null;
        private string assessmentYear = null;
        private string majorHeadCode = null;
        private string minorHeadCode = null;
        private string tan = null;
        private string pan = null;
        private string name = null;
        private string address1 = null;
        private string address2 = null;
        private string address3 = null;
        private string address4 = null;
        private string address5 = null;
        private string state = null;
        private string pinCode = null;
        private string natureofPayment = null;
        /// <summary>
        /// Amounts start at 0.0. In the non-SBP path of ToString, a zero in some of these fields
        /// prints as an empty field, while IncomeTax, Surcharge, EduCess and TotalAmountpaid print
        /// "0".
        /// </summary>
        private double incomeTax = 0.0;
        private double surcharge = 0.0;
        private double eduCess = 0.0;
        private string interest = null;
        private double interestAmount = 0.0;
        private string penalty = null;
        private double otherAmounts = 0.0;
        private string others = null;
        private double amountofPayment = 0.0;
        private double reservedAmount1 = 0.0;
        private double reservedAmount2 = 0.0;
        private double totalAmountpaid = 0.0;
        private string rt1FileNumber = null;
        private string cgtFlag = null;
        /// <summary>
        /// DateTime(1, 1, 1) marks a date that was never set. Formatted as ddMMyy it gives
        /// "010101". ToString checks for that text only on NodalChallanDate, so an unset
        /// ChallanDate or BranchChallanDate is printed as "010101".
        /// </summary>
        private DateTime challanDate = new DateTime(1, 1, 1);
        private DateTime branchChallanDate = new DateTime(1, 1, 1);
        private string zaoCode = null;
        private string nodalFileNo = null;
        private DateTime nodalChallanDate = new DateTime(1, 1, 1);
        /// <summary>
        /// Written as the first field of ToStringIB and the last field of ToStringKB, and as a
        /// field in ToStringAB.
        /// </summary>
        private int challanID = 0;
        private string financialYear = null;
        private string stateName = null;
        private string accNo = null;
        /// <summary>
        /// Printed as a bare integer in ToStringIB. ToStringKB pads it to at least two digits, so 5
        /// becomes "05".
        /// </summary>
        private int ibCbsCode = 0;
        /// <summary>
        /// Layout switches for ToString only. Nothing stops several from being true at once; see
        /// ToString for which one wins where they overlap.
        /// </summary>
        private bool isUCO = false;
        private bool isSBP = false;
        private bool isCBI = false;
        private bool isJK = false;
        private int entryType = 0;
        /// <summary>
        /// Used apart from BranchCode: in the IsUCO prefix and the IsCBI suffix of ToString, in the
        /// "TDS_JK_" tag of ToStringJK and in the first field of ToStringTMB.
        /// </summary>
        private string actualBranchCode = null;
        private string userID = null;
        private string stateAbbr = null;
        #region public properties

        /// <summary>
        /// Each property only reads or writes its backing field, with no trimming, length limits or
        /// null checks.
        /// </summary>
        public string RecordType { get { return recordType; } set { recordType = value; } }
        public string BankCode { get { return bankCode; } set { bankCode = value; } }
        public string BranchCode { get { return branchCode; } set { branchCode = value; } }
        public string YearCode { get { return yearCode; } set { yearCode = value; } }
        public string MonthCode { get { return monthCode; } set { monthCode = value; } }
        public string DayCode { get { return dayCode; } set { dayCode = value; } }
        public string CBFlag { get { return cbFlag; } set { cbFlag = value; } }
        public string ChallanSerialNo { get { return challanSerialNo; } set { challanSerialNo = value; } }
        public string AssessmentYear { get { return assessmentYear; } set { assessmentYear = value; } }
        public string MajorHeadCode { get { return majorHeadCode; } set { majorHeadCode = value; } }
        public string MinorHeadCode { get { return minorHeadCode; } set { minorHeadCode = value; } }
        public string TAN { get { return tan; } set { tan = value; } }
        public string PAN { get { return pan; } set { pan = value; } }
        public string Name { get { return name; } set { name = value; } }
        public string Address1 { get { return address1; } set { address1 = value; } }
        public string Address2 { get { return address2; } set { address2 = value; } }
        public string Address3 { get { return address3; } set { address3 = value; } }
        public string Address4 { get { return address4; } set { address4 = value; } }
        public string Address5 { get { return address5; } set { address5 = value; } }
        public string State { get { return state; } set { state = value; } }
        public string PinCode { get { return pinCode; } set { pinCode = value; } }
        public string NatureofPayment { get { return natureofPayment; } set { natureofPayment = value; } }
        public double IncomeTax { get { return incomeTax; } set { incomeTax = value; } }
        public double Surcharge { get { return surcharge; } set { surcharge = value; } }
        public double EduCess { get { return eduCess; } set { eduCess = value; } }
        public string Interest { get { return interest; } set { interest = value; } }
        public double InterestAmount { get { return interestAmount; } set { interestAmount = value; } }
        public string Penalty { get { return penalty; } set { penalty = value; } }
        public double OtherAmounts { get { return otherAmounts; } set { otherAmounts = value; } }
        public string Others { get { return others; } set { others = value; } }
        public double AmountofPayment { get { return amountofPayment; } set { amountofPayment = value; } }
        public double ReservedAmount1 { get { return reservedAmount1; } set { reservedAmount1 = value; } }
        public double ReservedAmount2 { get { return reservedAmount2; } set { reservedAmount2 = value; } }
        public double TotalAmountpaid { get { return totalAmountpaid; } set { totalAmountpaid = value; } }
        public string RT1FileNumber { get { return rt1FileNumber; } set { rt1FileNumber = value; } }
        public string Cgt_Flag { get { return cgtFlag; } set { cgtFlag = value; } }
        public DateTime ChallanDate { get { return challanDate; } set { challanDate = value; } }
        public DateTime BranchChallanDate { get { return branchChallanDate; } set { branchChallanDate = value; } }
        public string ZAOCode { get { return zaoCode; } set { zaoCode = value; } }
        public string NodalFileNo { get { return nodalFileNo; } set { nodalFileNo = value; } }
        public DateTime NodalChallanDate { get { return nodalChallanDate; } set { nodalChallanDate = value; } }
        public int ChallanID { get { return challanID; } set { challanID = value; } }
        public string FinancialYear { get { return financialYear; } set { financialYear = value; } }
        public string StateName { get { return stateName; } set { stateName = value; } }
        public string AccNo { get { return accNo; } set { accNo = value; } }
        public int IB_CbsCode { get { return ibCbsCode; } set { ibCbsCode = value; } }
        public bool IsUCO { get { return isUCO; } set { isUCO = value; } }
        public bool IsSBP { get { return isSBP; } set { isSBP = value; } }
        public bool IsCBI { get { return isCBI; } set { isCBI = value; } }
        public bool IsJK { get { return isJK; } set { isJK = value; } }
        public int EntryType { get { return entryType; } set { entryType = value; } }
        public string ActualBranchCode { get { return actualBranchCode; } set { actualBranchCode = value; } }
        public string UserID { get { return userID; } set { userID = value; } }
        public string StateAbbr { get { return stateAbbr; } set { stateAbbr = value; } }

        #endregion public properties

        #region Constructor

        /// <summary>
        /// Leaves every field at its declared default, so an unfilled object still formats, with
        /// empty text fields, zero amounts and "010101" or 0001-based dates.
        /// </summary>
        public RT01()
        {
        }

        #endregion Constructor

        #region public methods

        /// <summary>
        /// Builds the main caret-delimited line. All paths share the same fields from RecordType
        /// through Surcharge and from TotalAmountpaid through BranchChallanDate; the flags change
        /// the prefix, the middle amount block, the zero padding, the tail, and what is appended at
        /// the end.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // With IsUCO set, three extra leading fields come before RecordType: a fixed code,
            // ActualBranchCode and SchemeCode. SchemeCode is "NULL" unless a caller changes it.
            if (IsUCO)
            {
                sb.Append("0190");
                sb.Append(Delimiter);
                sb.Append(ActualBranchCode);
                sb.Append(Delimiter);
                sb.Append(SchemeCode);
                sb.Append(Delimiter);
            }
            // Fields from here to NatureofPayment are copied as stored, each followed by the
            // delimiter.
            sb.Append(RecordType);
            sb.Append(Delimiter);
            sb.Append(BankCode);
            sb.Append(Delimiter);
            sb.Append(BranchCode);
            sb.Append(Delimiter);
            sb.Append(YearCode);
            sb.Append(Delimiter);
            sb.Append(MonthCode);
            sb.Append(Delimiter);
            sb.Append(DayCode);
            sb.Append(Delimiter);
            sb.Append(CBFlag);
            sb.Append(Delimiter);
            sb.Append(ChallanSerialNo);
            sb.Append(Delimiter);
            sb.Append(AssessmentYear);
            sb.Append(Delimiter);
            sb.Append(MajorHeadCode);
            sb.Append(Delimiter);
            sb.Append(MinorHeadCode);
            sb.Append(Delimiter);
            sb.Append(TAN);
            sb.Append(Delimiter);
            sb.Append(PAN);
            sb.Append(Delimiter);
            sb.Append(Name);
            sb.Append(Delimiter);
            sb.Append(Address1);
            sb.Append(Delimiter);
            sb.Append(Address2);
            sb.Append(Delimiter);
            sb.Append(Address3);
            sb.Append(Delimiter);
            sb.Append(Address4);
            sb.Append(Delimiter);
            sb.Append(Address5);
            sb.Append(Delimiter);
            sb.Append(State);
            sb.Append(Delimiter);
            sb.Append(PinCode);
            sb.Append(Delimiter);
            sb.Append(NatureofPayment);
            sb.Append(Delimiter);
            // With IsSBP set, an amount is written in the current culture's default double text
            // and then left-padded with zeros to 12 characters. For example 2500 becomes
            // "000000002500". PadLeft never shortens, so longer values pass through at full
            // length.
            sb.Append(IsSBP ? IncomeTax.ToString().PadLeft(12, '0') : IncomeTax.ToString());
            sb.Append(Delimiter);
            sb.Append(IsSBP ? Surcharge.ToString().PadLeft(12, '0') : Surcharge.ToString());
            sb.Append(Delimiter);
            // With IsUCO set, the nine fields that come from EduCess through ReservedAmount2 are
            // replaced by six empty fields, so the UCO line has a different field count in this
            // section. IsUCO wins over IsJK here, because the IsJK branch sits inside the else.
            if (IsUCO)
            {
                sb.Append(string.Empty);
                sb.Append(Delimiter);
                sb.Append(string.Empty);
                sb.Append(Delimiter);
                sb.Append(string.Empty);
                sb.Append(Delimiter);
                sb.Append(string.Empty);
                sb.Append(Delimiter);
                sb.Append(string.Empty);
                sb.Append(Delimiter);
                sb.Append(string.Empty);
                sb.Append(Delimiter);
            }
            else
            {
                // EduCess is always written in the non-UCO path and, unlike the optional amounts
                // below, prints "0" when it is zero.
                sb.Append(IsSBP ? EduCess.ToString().PadLeft(12, '0') : EduCess.ToString());
                sb.Append(Delimiter);
                // With IsJK set, the interest, penalty and other fields are six constants, the
                // same block that ToStringJK writes. Interest, InterestAmount, Penalty,
                // OtherAmounts, Others and AmountofPayment are then ignored.
                if (IsJK)
                {
                    sb.Append("INTE");
                    sb.Append(Delimiter);
                    sb.Append("0");
                    sb.Append(Delimiter);
                    sb.Append("N11C");
                    sb.Append(Delimiter);
                    sb.Append("0");
                    sb.Append(Delimiter);
                    sb.Append("OTHR");
                    sb.Append(Delimiter);
                    sb.Append("0");
                    sb.Append(Delimiter);
                }
                else
                {
                    sb.Append(Interest);
                    sb.Append(Delimiter);
                    // Without IsSBP, a zero amount is written as an empty field instead of "0".
                    // With IsSBP it is zero-padded to 12 characters, so 0 becomes "000000000000".
                    sb.Append(IsSBP ? InterestAmount.ToString().PadLeft(12, '0') : (InterestAmount == 0.0 ? string.Empty : InterestAmount.ToString()));
                    sb.Append(Delimiter);
                    sb.Append(Penalty);
                    sb.Append(Delimiter);
                    sb.Append(IsSBP ? OtherAmounts.ToString().PadLeft(12, '0') : (OtherAmounts == 0.0 ? string.Empty : OtherAmounts.ToString()));
                    sb.Append(Delimiter);
                    sb.Append(Others);
                    sb.Append(Delimiter);
                    sb.Append(IsSBP ? AmountofPayment.ToString().PadLeft(12, '0') : (AmountofPayment == 0.0 ? string.Empty : AmountofPayment.ToString()));
                    sb.Append(Delimiter);
                }
                // The reserved amounts follow the same zero-to-empty and SBP padding rule in both
                // the JK and non-JK paths.
                sb.Append(IsSBP ? ReservedAmount1.ToString().PadLeft(12, '0') : (ReservedAmount1 == 0.0 ? string.Empty : ReservedAmount1.ToString()));
                sb.Append(Delimiter);
                sb.Append(IsSBP ? ReservedAmount2.ToString().PadLeft(12, '0') : (ReservedAmount2 == 0.0 ? string.Empty : ReservedAmount2.ToString()));
                sb.Append(Delimiter);
            }
            // The total is padded to 13 characters under IsSBP, one wider than the other amounts.
            // For example 2500 becomes "0000000002500". Without IsSBP it prints plainly, so zero
            // prints as "0".
            sb.Append(IsSBP ? TotalAmountpaid.ToString().PadLeft(13, '0') : TotalAmountpaid.ToString());
            sb.Append(Delimiter);
            sb.Append(RT1FileNumber);
            sb.Append(Delimiter);
            sb.Append(Cgt_Flag);
            sb.Append(Delimiter);
            // Both dates use the two-digit-year form ddMMyy.
            sb.Append(ChallanDate.ToString("ddMMyy"));
            sb.Append(Delimiter);
            sb.Append(BranchChallanDate.ToString("ddMMyy"));
            sb.Append(Delimiter);
            // The IsSBP path stops after the BranchChallanDate delimiter, so an SBP line ends with
            // a trailing "^". If IsUCO or IsCBI is also set, their blocks add one more delimiter,
            // which leaves an empty field in front of them.
            if (!IsSBP)
            {
                sb.Append(ZAOCode);
                sb.Append(Delimiter);
                sb.Append(NodalFileNo);
                sb.Append(Delimiter);
                // An unset nodal date, whose ddMMyy text is "010101", is written as an empty
                // field. Any other date whose ddMMyy text is "010101" is blanked the same way.
                // This is the last non-SBP field and has no trailing delimiter, which is why the
                // UCO and CBI blocks below begin with one.
                sb.Append(NodalChallanDate.ToString("ddMMyy") == "010101" ? "" : NodalChallanDate.ToString("ddMMyy"));
            }
            // UCO tail: two empty fields, EduCess again (moved here from its usual slot, which
            // this path left empty), ChallanDate, the literal "NULL", a fixed code, and
            // ChallanDate once more. The line ends without a delimiter.
            if (IsUCO)
            {
                sb.Append(Delimiter);
                sb.Append(string.Empty);
                sb.Append(Delimiter);
                sb.Append(string.Empty);
                sb.Append(Delimiter);
                // Appending the double directly gives its current-culture text, with no padding.
                // IsSBP does not affect this field.
                sb.Append(EduCess);
                sb.Append(Delimiter);
                sb.Append(ChallanDate.ToString("ddMMyy"));
                sb.Append(Delimiter);
                sb.Append("NULL");
                sb.Append(Delimiter);
                sb.Append("1931");
                sb.Append(Delimiter);
                sb.Append(ChallanDate.ToString("ddMMyy"));
            }
            // With IsCBI set, ActualBranchCode is added as one more final field. It comes after
            // the UCO tail if both flags are set.
            if (IsCBI)
            {
                sb.Append(Delimiter);
                sb.Append(ActualBranchCode);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Caret-delimited layout that starts with ChallanID. Amounts are written in their plain
        /// double text, with no padding and no zero-to-empty rule, so zero prints as "0".
        /// </summary>
        public string ToStringIB()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(ChallanID);
            sb.Append(Delimiter);
            sb.Append(ChallanSerialNo);
            sb.Append(Delimiter);
            sb.Append(MajorHeadCode);
            sb.Append(Delimiter);
            sb.Append(MinorHeadCode);
            sb.Append(Delimiter);
            sb.Append(AssessmentYear);
            sb.Append(Delimiter);
            // The next year is computed by converting AssessmentYear through Common.ConvertToInt
            // and adding one, so "2023" is followed by a field "2024".
            sb.Append((Common.ConvertToInt(AssessmentYear) + 1).ToString());
            sb.Append(Delimiter);
            sb.Append(NatureofPayment);
            sb.Append(Delimiter);
            sb.Append(Name);
            sb.Append(Delimiter);
            sb.Append(Address1);
            sb.Append(Delimiter);
            sb.Append(Address2);
            sb.Append(Delimiter);
            sb.Append(Address3);
            sb.Append(Delimiter);
            sb.Append(Address4);
            sb.Append(Delimiter);
            sb.Append(Address5);
            sb.Append(Delimiter);
            // IB_CbsCode sits between the address lines and PinCode and is written unpadded.
            sb.Append(IB_CbsCode);
            sb.Append(Delimiter);
            sb.Append(PinCode);
            sb.Append(Delimiter);
            sb.Append(TAN);
            sb.Append(Delimiter);
            sb.Append(ZAOCode);
            sb.Append(Delimiter);
            // StringBuilder.Append(double) writes the value's current-culture text, the same as
            // calling ToString on it.
            sb.Append(IncomeTax);
            sb.Append(Delimiter);
            sb.Append(Surcharge);
            sb.Append(Delimiter);
            sb.Append(EduCess);
            sb.Append(Delimiter);
            // The second delimiter leaves one empty field between EduCess and InterestAmount.
            sb.Append(Delimiter);
            sb.Append(InterestAmount.ToString());
            sb.Append(Delimiter);
            sb.Append(Penalty);
            sb.Append(Delimiter);
            sb.Append(OtherAmounts.ToString());
            sb.Append(Delimiter);
            sb.Append(TotalAmountpaid);
            sb.Append(Delimiter);
            // AccNo is the last field, with no trailing delimiter.
            sb.Append(AccNo);

            return sb.ToString();
        }

        /// <summary>
        /// Pipe-delimited layout, using DelimiterKB, that ends with ChallanID. It has no dates and
        /// no total amount.
        /// </summary>
        public string ToStringKB()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(ChallanSerialNo);
            sb.Append(DelimiterKB);
            sb.Append(MajorHeadCode);
            sb.Append(DelimiterKB);
            sb.Append(MinorHeadCode);
            sb.Append(DelimiterKB);
            sb.Append(TAN);
            sb.Append(DelimiterKB);
            // Builds a year range from the next year's digits after the first two. For "2023" that
            // is 2024, then "24", giving "2023-24". Substring(2) needs the incremented number to
            // have at least two digits and throws if it has one.
            sb.Append(AssessmentYear + "-" + (Common.ConvertToInt(AssessmentYear) + 1).ToString().Substring(2));
            sb.Append(DelimiterKB);
            sb.Append(NatureofPayment);
            sb.Append(DelimiterKB);
            sb.Append(Name);
            sb.Append(DelimiterKB);
            sb.Append(Address1);
            sb.Append(DelimiterKB);
            sb.Append(Address2);
            sb.Append(DelimiterKB);
            sb.Append(Address3);
            sb.Append(DelimiterKB);
            sb.Append(Address4);
            sb.Append(DelimiterKB);
            sb.Append(Address5);
            sb.Append(DelimiterKB);
            // IB_CbsCode is padded on the left to two characters, so 7 becomes "07". Values of 10
            // or more are unchanged.
            sb.Append(IB_CbsCode.ToString().PadLeft(2, '0'));
            sb.Append(DelimiterKB);
            sb.Append(PinCode);
            sb.Append(DelimiterKB);
            sb.Append(IncomeTax);
            sb.Append(DelimiterKB);
            sb.Append(Surcharge);
            sb.Append(DelimiterKB);
            sb.Append(EduCess);
            sb.Append(DelimiterKB);
            sb.Append(InterestAmount.ToString());
            sb.Append(DelimiterKB);
            // Penalty is stored as text but written here as a number, by passing it through
            // Common.ConvertToDouble and printing the result.
            sb.Append(Common.ConvertToDouble(Penalty).ToString());
            sb.Append(DelimiterKB);
            sb.Append(OtherAmounts.ToString());
            sb.Append(DelimiterKB);
            // ChallanID is the last field, with no trailing delimiter.
            sb.Append(ChallanID);

            return sb.ToString();
        }

        /// <summary>
        /// Caret-delimited layout that mixes record fields with constants and the current local
        /// time. Two calls on the same object give different lines.
        /// </summary>
        public string ToStringAB()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(BankCode);
            sb.Append(Delimiter);
            sb.Append("1");
            sb.Append(Delimiter);
            sb.Append(BranchCode);
            sb.Append(Delimiter);
            sb.Append("281");
            sb.Append(Delimiter);
            // Each DateTime.Now read is separate, so the timestamps written in one line can differ
            // slightly.
            sb.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FF3"));
            sb.Append(Delimiter);
            sb.Append(ChallanSerialNo);
            sb.Append(Delimiter);
            // Composite reference: BankCode, BranchCode, today's date as ddMMyyyy and
            // ChallanSerialNo joined with no separator. Null parts add nothing.
            sb.Append(BankCode + BranchCode + DateTime.Now.ToString("ddMMyyyy") + ChallanSerialNo);
            sb.Append(Delimiter);
            sb.Append("C");
            sb.Append(Delimiter);
            // The same "2023-24" style range as ToStringKB, with the same rule that the
            // incremented year needs at least two digits.
            sb.Append(AssessmentYear + "-" + (Common.ConvertToInt(AssessmentYear) + 1).ToString().Substring(2));
            sb.Append(Delimiter);
            // Joins FinancialYear with AssessmentYear minus its first two characters.
            // FinancialYear "2022" and AssessmentYear "2023" give "2022-23". AssessmentYear must
            // be non-null and at least two characters long, or Substring throws.
            sb.Append(FinancialYear + "-" + AssessmentYear.Substring(2));
            sb.Append(Delimiter);
            sb.Append(MajorHeadCode);
            sb.Append(Delimiter);
            sb.Append(MinorHeadCode);
            sb.Append(Delimiter);
            sb.Append(TAN);
            sb.Append(Delimiter);
            sb.Append(string.Empty);
            sb.Append(Delimiter);
            sb.Append(AccNo);
            sb.Append(Delimiter);
            sb.Append(Name);
            sb.Append(Delimiter);
            sb.Append(Address1);
            sb.Append(Delimiter);
            sb.Append(Address2);
            sb.Append(Delimiter);
            sb.Append(Address3);
            sb.Append(Delimiter);
            sb.Append(Address4);
            sb.Append(Delimiter);
            sb.Append(Address5);
            sb.Append(Delimiter);
            // State is cut to its first 15 characters. It must be non-null here, because Length is
            // read before any check.
            sb.Append(State.Length > 15 ? State.Substring(0, 15) : State);
            sb.Append(Delimiter);
            sb.Append(PinCode);
            sb.Append(Delimiter);
            sb.Append(NatureofPayment);
            sb.Append(Delimiter);
            sb.Append(IncomeTax);
            sb.Append(Delimiter);
            sb.Append(Surcharge);
            sb.Append(Delimiter);
            sb.Append(EduCess);
            sb.Append(Delimiter);
            // Six empty fields fill the slots where the interest, penalty and other amounts would
            // go. This matches the UCO path of ToString.
            sb.Append(string.Empty);
            sb.Append(Delimiter);
            sb.Append(string.Empty);
            sb.Append(Delimiter);
            sb.Append(string.Empty);
            sb.Append(Delimiter);
            sb.Append(string.Empty);
            sb.Append(Delimiter);
            sb.Append(string.Empty);
            sb.Append(Delimiter);
            sb.Append(string.Empty);
            sb.Append(Delimiter);
            sb.Append(TotalAmountpaid);
            sb.Append(Delimiter);
            sb.Append(RT1FileNumber);
            sb.Append(Delimiter);
            sb.Append(Cgt_Flag);
            sb.Append(Delimiter);
            // Four more current-time stamps, with UserID after the second and after the third,
            // then a fifth, followed by constant markers, ZAOCode and ChallanID.
            sb.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FF3"));
            sb.Append(Delimiter);
            sb.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FF3"));
            sb.Append(Delimiter);
            sb.Append(UserID);
            sb.Append(Delimiter);
            sb.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FF3"));
            sb.Append(Delimiter);
            sb.Append(UserID);
            sb.Append(Delimiter);
            sb.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FF3"));
            sb.Append(Delimiter);
            sb.Append("N");
            sb.Append(Delimiter);
            sb.Append(ZAOCode);
            sb.Append(Delimiter);
            sb.Append(ChallanID);
            sb.Append(Delimiter);
            sb.Append("S");
            sb.Append(Delimiter);
            sb.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FF3"));
            sb.Append(Delimiter);
            sb.Append("1");
            sb.Append(Delimiter);
            // The line ends with a constant field and no trailing delimiter.
            sb.Append("0");


            return sb.ToString();
        }

        /// <summary>
        /// Caret-delimited layout with dates in yyyy-MM-dd form, so an unset date prints as
        /// "0001-01-01". It uses StateAbbr where other layouts use State or StateName.
        /// </summary>
        public string ToStringJK()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(RecordType);
            sb.Append(Delimiter);
            sb.Append(BankCode);
            sb.Append(Delimiter);
            sb.Append(BranchCode);
            sb.Append(Delimiter);
            // ChallanDate stands in for the separate Year, Month and Day code fields that ToString
            // writes.
            sb.Append(ChallanDate.ToString("yyyy-MM-dd"));
            sb.Append(Delimiter);
            sb.Append(CBFlag);
            sb.Append(Delimiter);
            sb.Append(ChallanSerialNo);
            sb.Append(Delimiter);
            // Same "2023-24" year range as the other layouts, followed by a constant field, before
            // the head codes.
            sb.Append(AssessmentYear + "-" + (Common.ConvertToInt(AssessmentYear) + 1).ToString().Substring(2));
            sb.Append(Delimiter);
            sb.Append("281");
            sb.Append(Delimiter);
            sb.Append(MajorHeadCode);
            sb.Append(Delimiter);
            sb.Append(MinorHeadCode);
            sb.Append(Delimiter);
            sb.Append(PAN);
            sb.Append(Delimiter);
            sb.Append(TAN);
            sb.Append(Delimiter);
            sb.Append(Name);
            sb.Append(Delimiter);
            sb.Append(Address1);
            sb.Append(Delimiter);
            sb.Append(Address2);
            sb.Append(Delimiter);
            sb.Append(Address3);
            sb.Append(Delimiter);
            sb.Append(Address4);
            sb.Append(Delimiter);
            sb.Append(Address5);
            sb.Append(Delimiter);
            // StateAbbr is the state field of this layout.
            sb.Append(StateAbbr);
            sb.Append(Delimiter);
            sb.Append(PinCode);
            sb.Append(Delimiter);
            sb.Append(NatureofPayment);
            sb.Append(Delimiter);
            sb.Append(IncomeTax.ToString());
            sb.Append(Delimiter);
            sb.Append(Surcharge.ToString());
            sb.Append(Delimiter);
            sb.Append(EduCess.ToString());
            sb.Append(Delimiter);
            // Constant interest, penalty and other block, identical to the IsJK branch of
            // ToString. The real interest, penalty and other amounts are never read here.
            sb.Append("INTE");
            sb.Append(Delimiter);
            sb.Append("0");
            sb.Append(Delimiter);
            sb.Append("N11C");
            sb.Append(Delimiter);
            sb.Append("0");
            sb.Append(Delimiter);
            sb.Append("OTHR");
            sb.Append(Delimiter);
            sb.Append("0");
            sb.Append(Delimiter);
            // Two empty fields, each followed by "0", take the place of the reserved amount slots.
            sb.Append(string.Empty);
            sb.Append(Delimiter);
            sb.Append("0");
            sb.Append(Delimiter);
            sb.Append(string.Empty);
            sb.Append(Delimiter);
            sb.Append("0");
            sb.Append(Delimiter);
            sb.Append(TotalAmountpaid.ToString());
            sb.Append(Delimiter);
            sb.Append(RT1FileNumber);
            sb.Append(Delimiter);
            sb.Append(Cgt_Flag);
            sb.Append(Delimiter);
            sb.Append(ChallanDate.ToString("yyyy-MM-dd"));
            sb.Append(Delimiter);
            sb.Append(BranchChallanDate.ToString("yyyy-MM-dd"));
            sb.Append(Delimiter);
            sb.Append(string.Empty);
            sb.Append(Delimiter);
            sb.Append(string.Empty);
            sb.Append(Delimiter);
            sb.Append(string.Empty);
            sb.Append(Delimiter);
            // The last two fields are ActualBranchCode tagged with "TDS_JK_", and a constant "S"
            // with no trailing delimiter.
            sb.Append("TDS_JK_" + ActualBranchCode);
            sb.Append(Delimiter);
            sb.Append("S");

            return sb.ToString();
        }

        /// <summary>
        /// Tilde-delimited layout, using DelimiterTMB. It begins with a built identifier and ends
        /// with a constant field.
        /// </summary>
        public string ToStringTMB()
        {
            StringBuilder sb = new StringBuilder();

            // The identifier is ActualBranchCode wrapped in fixed text, so "0123" becomes
            // "TMB0123100001". A null ActualBranchCode leaves just the two constants joined.
            sb.Append("TMB" + ActualBranchCode + "100001");
            sb.Append(DelimiterTMB);
            sb.Append(ChallanSerialNo);
            sb.Append(DelimiterTMB);
            sb.Append(MajorHeadCode);
            sb.Append(DelimiterTMB);
            sb.Append(MinorHeadCode);
            sb.Append(DelimiterTMB);
            sb.Append(TAN);
            sb.Append(DelimiterTMB);
            sb.Append(string.Empty);
            sb.Append(DelimiterTMB);
            // The year range sits between two empty fields.
            sb.Append(AssessmentYear + "-" + (Common.ConvertToInt(AssessmentYear) + 1).ToString().Substring(2));
            sb.Append(DelimiterTMB);
            sb.Append(string.Empty);
            sb.Append(DelimiterTMB);
            sb.Append(NatureofPayment);
            sb.Append(DelimiterTMB);
            // ChallanDate uses a four-digit year, ddMMyyyy.
            sb.Append(ChallanDate.ToString("ddMMyyyy"));
            sb.Append(DelimiterTMB);
            sb.Append(IncomeTax);
            sb.Append(DelimiterTMB);
            sb.Append(Surcharge);
            sb.Append(DelimiterTMB);
            sb.Append(EduCess);
            sb.Append(DelimiterTMB);
            // The order here is interest, other, then penalty. That differs from ToStringKB, which
            // writes penalty before other.
            sb.Append(InterestAmount.ToString());
            sb.Append(DelimiterTMB);
            sb.Append(OtherAmounts.ToString());
            sb.Append(DelimiterTMB);
            sb.Append(Common.ConvertToDouble(Penalty).ToString());
            sb.Append(DelimiterTMB);
            sb.Append(TotalAmountpaid.ToString());
            sb.Append(DelimiterTMB);
            sb.Append(Name);
            sb.Append(DelimiterTMB);
            sb.Append(Address1);
            sb.Append(DelimiterTMB);
            sb.Append(Address2);
            sb.Append(DelimiterTMB);
            sb.Append(Address3);
            sb.Append(DelimiterTMB);
            sb.Append(Address4);
            sb.Append(DelimiterTMB);
            sb.Append(Address5);
            sb.Append(DelimiterTMB);
            sb.Append(StateName);
            sb.Append(DelimiterTMB);
            sb.Append(PinCode);
            sb.Append(DelimiterTMB);
            // A constant closes the line, with no trailing delimiter.
            sb.Append("722008");

            return sb.ToString();
        }

        /// <summary>
        /// Caret-delimited layout that starts with AccNo. It puts the total before the breakdown
        /// and splits the two reserved amounts around the interest and other fields.
        /// </summary>
        public string ToStringBOM()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(AccNo);
            sb.Append(Delimiter);
            sb.Append(TAN);
            sb.Append(Delimiter);
            sb.Append(Name);
            sb.Append(Delimiter);
            sb.Append(Address1);
            sb.Append(Delimiter);
            sb.Append(Address2);
            sb.Append(Delimiter);
            sb.Append(Address3);
            sb.Append(Delimiter);
            sb.Append(Address4);
            sb.Append(Delimiter);
            sb.Append(Address5);
            sb.Append(Delimiter);
            sb.Append(PinCode);
            sb.Append(Delimiter);
            sb.Append(State);
            sb.Append(Delimiter);
            // Forward range from AssessmentYear: "2023" gives "2023-24".
            sb.Append(AssessmentYear + "-" + (Common.ConvertToInt(AssessmentYear) + 1).ToString().Substring(2));
            sb.Append(Delimiter);
            // Backward range ending at AssessmentYear: "2023" gives "2022-23". AssessmentYear must
            // be non-null with at least two characters, or Substring throws.
            sb.Append((Common.ConvertToInt(AssessmentYear) - 1) + "-" + AssessmentYear.ToString().Substring(2));
            sb.Append(Delimiter);
            sb.Append(MajorHeadCode);
            sb.Append(Delimiter);
            sb.Append(MinorHeadCode);
            sb.Append(Delimiter);
            sb.Append(NatureofPayment);
            sb.Append(Delimiter);
            sb.Append("281");
            sb.Append(Delimiter);
            sb.Append(ZAOCode);
            sb.Append(Delimiter);
            sb.Append(ChallanDate.ToString("ddMMyyyy"));
            sb.Append(Delimiter);
            // TotalAmountpaid comes before IncomeTax, Surcharge and EduCess, all in plain double
            // text.
            sb.Append(TotalAmountpaid.ToString());
            sb.Append(Delimiter);
            sb.Append(IncomeTax);
            sb.Append(Delimiter);
            sb.Append(Surcharge);
            sb.Append(Delimiter);
            sb.Append(EduCess);
            sb.Append(Delimiter);
            // ReservedAmount1 sits between EduCess and InterestAmount, and ReservedAmount2 closes
            // the line.
            sb.Append(ReservedAmount1);
            sb.Append(Delimiter);
            sb.Append(InterestAmount);
            sb.Append(Delimiter);
            sb.Append(OtherAmounts.ToString());
            sb.Append(Delimiter);
            // Last field, with no trailing delimiter.
            sb.Append(ReservedAmount2);

            return sb.ToString();
        }

        #endregion public methods

        #region Public fields
        /// <summary>
        /// Public, per-object separators that the formatters read at call time, so changing one
        /// affects every later call on this object. Delimiter is used by ToString, ToStringIB,
        /// ToStringAB, ToStringJK and ToStringBOM. A value that also appears inside field text
        /// cannot be told apart from a real separator, because no field is escaped.
        /// </summary>
        public string Delimiter = "^";
        public string DelimiterKB = "|";
        public string DelimiterTMB = "~";
        public string BranchLevel = "NULL";
        /// <summary>
        /// Written as the third leading field of ToString when IsUCO is set.
        /// </summary>
        public string SchemeCode = "NULL";

        #endregion Public fields
    }
}
