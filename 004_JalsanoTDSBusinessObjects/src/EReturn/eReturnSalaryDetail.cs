/*
 * Builds the caret-separated salary-detail ("SD") lines of an e-return. RegularString lays out one
 * record for a regular statement, and CorrectionString lays out one for a correction of type S or
 * D. Both open the line with "^" and append every field through TextWithDelimeter, which adds the
 * value followed by "^". At the end, both cut off the last character so the line ends on its final
 * value rather than on a separator. Which columns carry data and which stay empty depends on the
 * financial year (tests at 2012, 2013, 2016 and 2018) and, for corrections, on CorrectionStatus.
 * Amounts come from the properties declared here and from members of the SalaryDetails base,
 * including the MoreDetails list, where each entry adds a fixed block of columns. CorrectionString
 * reads the financialYear property and may overwrite Mode, so both must be set as intended before
 * it runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects.EReturn
{
    /// <summary>
    /// Holds one employee's salary-detail values and renders them as delimited text. Members used
    /// below but not declared here come from the SalaryDetails base and must be loaded there before
    /// either string is built. These include GrossSalary, SalaryFromPrevEmployment, OtherIncome,
    /// IncomeFromHouseProperty, s10Total, TotalTDS, PrevEmpTotal and MoreDetails.
    /// </summary>
    public class eReturnSalaryDetail : SalaryDetails
    {
        /// <summary>
        /// Value written in the first column, right after the leading caret, by both RegularString
        /// and both correction layouts.
        /// </summary>
        private string recordType = "SD";
        /// <summary>
        /// Appended after every field by TextWithDelimeter. Both builders strip only the last
        /// character of the finished line, so this must stay a single character. The correction
        /// layouts open with a literal "^" instead of this field, so changing it does not change
        /// their opening separator.
        /// </summary>
        private string Delimiter = "^";
        public string RecordType { get; set; }
        public int BatchNumber { get; set; }
        /// <summary>
        /// Serial number written in the third column of a regular record. Correction records put
        /// CorrEmployeeSerialNo in that position instead.
        /// </summary>
        public int EmployeeSerialNo { get; set; }
        public int CorrEmployeeSerialNo { get; set; }
        public int EReturnID { get; set; }
        /// <summary>
        /// Fourth column of an S-type correction record. The D layout leaves that column empty, and
        /// RegularString writes a fixed "A" there without reading this property.
        /// </summary>
        public string Mode { get; set; }
        /// <summary>
        /// Written just after the mode column. The correction layouts substitute an empty string
        /// when it is null. In RegularString a null also gives an empty column, because
        /// concatenating null with the delimiter yields just the delimiter.
        /// </summary>
        public string Filler7 { get; set; }
        /// <summary>
        /// RegularString calls Equals on this value, so it must not be null there. The three
        /// placeholder values PANAPPLIED, PANINVALID and PANNOTAVBL route EmployeePANReference into
        /// the next column.
        /// </summary>
        public string EmployeePAN { get; set; }
        public string EmployeePANReference { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeGender { get; set; }
        /// <summary>
        /// EmployeeCategory recognises only 1 and 2. Any other number, including 0, falls through
        /// to the gender test.
        /// </summary>
        public int IsSeniorCitizen { get; set; }
        /// <summary>
        /// Computed on each read from IsSeniorCitizen and EmployeeGender. It has no setter, so the
        /// written category can only be changed through those two properties.
        /// </summary>
        public string EmployeeCategory
        {
            get
            {               
                // Order matters: the senior-citizen codes are tested before gender.
                // IsSeniorCitizen = 1 with EmployeeGender = "1" yields "S", not "W". With
                // IsSeniorCitizen = 0 and gender "1" the result is "W". A null gender or any other
                // string gives "G".
                if (IsSeniorCitizen == 1)
                    return "S";
                else if (IsSeniorCitizen == 2)
                    return "O";
                else if (EmployeeGender == "1")
                    return "W";
                else
                    return "G";
            }
        }
        /// <summary>
        /// Written in ddMMyyyy form: 5 March 2019 becomes "05032019", and an unset DateTime is
        /// written as "01010001".
        /// </summary>
        public DateTime EmploymentFrom { get; set; }
        public DateTime EmploymentTo { get; set; }
        /// <summary>
        /// Written after the gross-salary column. The correction layouts replace null with an empty
        /// string, and in RegularString null also ends up as an empty column.
        /// </summary>
        public string Filler8 { get; set; }
        public int SalaryCountSection16 { get; set; }
        /// <summary>
        /// Formatted with "0.00" in both layouts, so 50000 is written as "50000.00".
        /// </summary>
        public double TotalDeductionSection16 { get; set; }
        public double IncomeFromSalary { get; set; }
        /// <summary>
        /// Written only by S-type corrections whose status is Delete, in the column after
        /// GrossTotalIncome. Every other status leaves that column empty.
        /// </summary>
        public double LastGrossTotalIncome { get; set; }
        public int SalaryCountVIA { get; set; }
        public double TotalDeductionVIA { get; set; }
        public double GrossAmountVIA { get; set; }
        public double QualifyingAmountVIA { get; set; }
        public double IncomeTaxOnTotalAmount { get; set; }
        public double TotalUS89Relief { get; set; }
        public double NetIncomeTaxPayable { get; set; }
        /// <summary>
        /// Read only by S-type corrections with status M or C. RegularString does not use it; it
        /// computes its own shortfall column as NetIncomeTaxPayable minus the total deducted.
        /// </summary>
        public double ShortFall { get; set; }
        public string Remarks1 { get; set; }
        public string Remarks2 { get; set; }
        public string Remarks3 { get; set; }
        /// <summary>
        /// Last column in every layout. A null value gives an empty final column.
        /// </summary>
        public string RecordHash { get; set; }

        //derived
        public char PanFlag { get; set; }
        public int PanCounter { get; set; }
        public List<eReturnSection16> SalarySection16 { get; set; }
        public List<eReturnChapterVIA> SalarySectionVIA { get; set; }

        //Added for F16 Import and Export
        public double ET { get; set; }
        public double PT { get; set; }
        public double SAFGROSS { get; set; }
        /// <summary>
        /// Together with VALOFPERQ, PROFITSALARY, the six S10 amounts, OTHINCSRC and CREDIT87A,
        /// this supplies the twelve columns. S-type corrections for financial year 2018 onward
        /// append those twelve columns after every MoreDetails entry.
        /// </summary>
        public double SALARYGROSS { get; set; }
        public double GROSSSALARY { get; set; }
        public double OTHERINCOME { get; set; }
        public double GROSSTOTALINCOME { get; set; }
        public double TOTALTAXABLEINCOME { get; set; }
        public double VALOFPERQ { get; set; }
        public double PROFITSALARY { get; set; }
        /// <summary>
        /// CorrectionString sums the six uppercase S10 amounts, both for its S10 total column and
        /// to reduce IncomeFromSalary from 2018 on. RegularString reads the base class's s10
        /// members instead of these.
        /// </summary>
        public double S10LTA { get; set; }
        public double S10GRATUITY { get; set; }
        public double S10PENSION { get; set; }
        public double S10LSE { get; set; }
        public double S10HRA { get; set; }
        public double S10OTHER { get; set; }
        public double S10TOTAL { get; set; }
        public double OTHINCSRC { get; set; }
        public double TAXONTOTALINCOME { get; set; }
        public double CREDIT87A { get; set; }
        public double SURCHARGE { get; set; }
        public double EDUCATIONCESS { get; set; }
        public double TOTALTDS { get; set; }
        public double STDDED { get; set; }
        /// <summary>
        /// Written by RegularString in the column after the shortfall, from financial year 2018
        /// onward; earlier years leave that column empty.
        /// </summary>
        public double VIA80CCE { get; set; }
        public double VIA80CCF { get; set; }
        public double VIA80CCG { get; set; }
        public double VIA80OTHERS { get; set; }
        /// <summary>
        /// Summed with VIA80CCC and VIA80CCD_1 into a single column of S-type corrections for 2018
        /// onward. For example, 150000 + 0 + 20000 is written as "170000.00".
        /// </summary>
        public double VIA80C { get; set; }
        public double VIA80CCC { get; set; }
        public double VIA80CCD_1 { get; set; }
        public double VIA80CCD_1B { get; set; }
        public double VIA80CCD_2 { get; set; }
        public double VIA80D { get; set; }
        public double VIA80E { get; set; }
        public double VIA80G { get; set; }
        public double VIA80TTA { get; set; }
        public double ProfitSalary { get; set; }
        public double OtherIncomeSource { get; set; }
        public bool IsValidPAN { get; set; }
        public CorrectionStatus CurrentCorrectionStatus { get; set; }
        /// <summary>
        /// Drives the S-type correction layout. M and C write the employee's values. Delete blanks
        /// most of them but writes LastGrossTotalIncome and sets Mode to "D". Any other value
        /// blanks the M/C columns and leaves Mode unchanged.
        /// </summary>
        public CorrectionStatus CorrectionStatus { get; set; }
        /// <summary>
        /// CorrectionString takes a parameter with this same name, which shadows the property
        /// inside that method, so the layout follows the argument passed in.
        /// </summary>
        public Jalsano.Framework.CorrectionType correctionType { get; set; }       
        public short RecordStatus { get; set; }
        /// <summary>
        /// Read by CorrectionString for every year test. RegularString's parameter of the same name
        /// shadows it, so RegularString follows its argument instead.
        /// </summary>
        public int financialYear { get; set; }
        /// <summary>
        /// These five values fill consecutive S-type correction columns only when financialYear is
        /// above 2012 and the status is M or C. IsTDSAtHigherRate is written as "Y" or "N".
        /// </summary>
        public double CurrentTaxableIncome { get; set; }
        public double PrevTaxableIncome { get; set; }
        public double CurrentTDS { get; set; }
        public double PrevTDS { get; set; }
        public bool IsTDSAtHigherRate { get; set; }
        /// <summary>
        /// The builders write the landlord, lender and superannuation columns from each MoreDetails
        /// entry's members of the same names, not from these record-level properties.
        /// </summary>
        public string PANLL1 { get; set; }
        public string NameLL1 { get; set; }
        public string PANLL2 { get; set; }
        public string NameLL2 { get; set; }
        public string PANLL3 { get; set; }
        public string NameLL3 { get; set; }
        public string PANLL4 { get; set; }
        public string NameLL4 { get; set; }
        public string PANLend1 { get; set; }
        public string NameLend1 { get; set; }
        public string PANLend2 { get; set; }
        public string NameLend2 { get; set; }
        public string PANLend3 { get; set; }
        public string NameLend3 { get; set; }
        public string PANLend4 { get; set; }
        public string NameLend4 { get; set; }
        public string superannuationName { get; set; }
        public DateTime ContributionFrom { get; set; }
        public DateTime ContributionTo { get; set; }
        public double ContributionRepaid { get; set; }
        public double AverageTaxRate { get; set; }
        public double TaxDeducted { get; set; }
        public string HRAClaim { get; set; }
        public int LandLordCount { get; set; }
        public string InterestPaid { get; set; }
        public int LenderCount { get; set; }
        public string SuperAnnFund { get; set; }
        public double SAFGross { get; set; }
        

        /// <summary>
        /// Builds the regular-statement record for the given financial year. The argument, not the
        /// financialYear property, steers every year test. Years above 2012 add previous-employer
        /// amounts and fill extra columns. 2016 onward fills the HRA and interest counts of each
        /// MoreDetails entry. 2018 onward changes several sums and fills twelve trailing columns
        /// with values instead of blanks.
        /// </summary>
        public string RegularString(int financialYear)
        {
            StringBuilder salaryRecord = new StringBuilder();
            bool valid = false;
            // True for any year after 2012. Most optional columns below are blank or use a simpler
            // value when it is false: 2012 writes GrossSalary alone where 2013 writes GrossSalary
            // plus SalaryFromPrevEmployment.
            valid = financialYear > 2012;            
            // Opening caret. Because TextWithDelimeter adds one caret after each value, every
            // field ends up between two carets until the final trim.
            salaryRecord.Append(Delimiter);
            salaryRecord.Append(TextWithDelimeter(recordType));
            salaryRecord.Append(TextWithDelimeter(BatchNumber.ToString()));
            salaryRecord.Append(TextWithDelimeter(EmployeeSerialNo.ToString()));
            // The mode column is a fixed "A" in a regular record. Mode is only consulted by
            // CorrectionString.
            salaryRecord.Append(TextWithDelimeter("A"));
            salaryRecord.Append(TextWithDelimeter(Filler7));
            salaryRecord.Append(TextWithDelimeter(EmployeePAN));
            // The reference column is filled only for the three placeholder PAN values. A real PAN
            // gets an empty column, so later positions do not shift. Equals is case-sensitive, so
            // "panapplied" does not match.
            if (EmployeePAN.Equals("PANAPPLIED") || EmployeePAN.Equals("PANINVALID") || EmployeePAN.Equals("PANNOTAVBL"))
                salaryRecord.Append(TextWithDelimeter(EmployeePANReference));
            else
                salaryRecord.Append(TextWithDelimeter(string.Empty));
            salaryRecord.Append(TextWithDelimeter(EmployeeName));
            salaryRecord.Append(TextWithDelimeter(EmployeeCategory));
            salaryRecord.Append(TextWithDelimeter(EmploymentFrom.ToString("ddMMyyyy")));
            salaryRecord.Append(TextWithDelimeter(EmploymentTo.ToString("ddMMyyyy")));
            // Example: GrossSalary 500000, SalaryFromPrevEmployment 100000 and s10Total 20000 give
            // "600000.00" for 2017 and "620000.00" for 2018.
            if (financialYear < 2018)
                salaryRecord.Append(TextWithDelimeter(valid ? (this.GrossSalary + this.SalaryFromPrevEmployment).ToString("0.00") : this.GrossSalary.ToString("0.00")));
            else
                salaryRecord.Append(TextWithDelimeter(valid ? (this.GrossSalary + this.SalaryFromPrevEmployment+ this.s10Total).ToString("0.00") : this.GrossSalary.ToString("0.00")));
            salaryRecord.Append(TextWithDelimeter(Filler8));
            salaryRecord.Append(TextWithDelimeter(SalaryCountSection16.ToString()));
            salaryRecord.Append(TextWithDelimeter(TotalDeductionSection16.ToString("0.00")));
            // Example: IncomeFromSalary 450000 and SalaryFromPrevEmployment 100000 give
            // "550000.00" for any year above 2012, and "450000.00" for 2012 or earlier.
            salaryRecord.Append(TextWithDelimeter(valid ? (this.IncomeFromSalary + this.SalaryFromPrevEmployment).ToString("0.00") : this.IncomeFromSalary.ToString("0.00")));
            // Before 2018, the previous-employer salary is moved out of other income: OtherIncome
            // 130000 with SalaryFromPrevEmployment 100000 writes "30000.00". From 2018 this column
            // carries IncomeFromHouseProperty instead.
            if (financialYear < 2018)
                salaryRecord.Append(TextWithDelimeter(valid ? (this.OtherIncome - this.SalaryFromPrevEmployment).ToString("0.00") : this.OtherIncome.ToString("0.00")));
            else salaryRecord.Append(TextWithDelimeter(valid ? (this.IncomeFromHouseProperty).ToString("0.00") : this.OtherIncome.ToString("0.00")));
            // Gross total income is written unconditionally, followed by an empty column whose
            // position must be kept.
            salaryRecord.Append(TextWithDelimeter(this.GrossTotalIncome.ToString("0.00")));
            salaryRecord.Append(TextWithDelimeter(""));
            salaryRecord.Append(TextWithDelimeter(this.SalaryCountVIA.ToString()));
            salaryRecord.Append(TextWithDelimeter(this.TotalDeductionVIA.ToString("0.00")));
            salaryRecord.Append(TextWithDelimeter(this.TotalTaxableIncome.ToString("0.00")));
            salaryRecord.Append(TextWithDelimeter(this.IncomeTaxOnTotalAmount.ToString("0.00")));
            salaryRecord.Append(TextWithDelimeter(this.Surcharge.ToString("0.00")));
            salaryRecord.Append(TextWithDelimeter(this.EducationCess.ToString("0.00")));
            salaryRecord.Append(TextWithDelimeter(this.TotalUS89Relief.ToString("0.00")));
            salaryRecord.Append(TextWithDelimeter(this.NetIncomeTaxPayable.ToString("0.00")));
            // Total deducted is the sum of three sources: TotalTDS 30000, SAFTaxDeducted 0 and
            // PrevEmpTotal 15000 give "45000.00".
            salaryRecord.Append(TextWithDelimeter((this.TotalTDS + this.SAFTaxDeducted + this.PrevEmpTotal).ToString("0.00")));
            // Shortfall reuses the sum from the previous column: NetIncomeTaxPayable 50000 minus
            // 45000 gives "5000.00". If more was deducted than is payable, the value is negative,
            // such as "-2000.00".
            salaryRecord.Append(TextWithDelimeter((this.NetIncomeTaxPayable - (this.TotalTDS + this.SAFTaxDeducted + this.PrevEmpTotal)).ToString("0.00")));
            if (financialYear<2018)
                salaryRecord.Append(TextWithDelimeter(valid ? "" : ""));
            else
                salaryRecord.Append(TextWithDelimeter(valid ? (VIA80CCE).ToString("0.00"): ""));
            salaryRecord.Append(TextWithDelimeter(this.Remarks1));
            salaryRecord.Append(TextWithDelimeter(this.Remarks2));
            // Repeats gross salary without the previous-employer amount: 500000 for 2017, or
            // 500000 + s10Total 20000 = "520000.00" for 2018.
            if(financialYear<2018)
            salaryRecord.Append(TextWithDelimeter(valid ? this.GrossSalary.ToString("0.00") : ""));
            else
            salaryRecord.Append(TextWithDelimeter(valid ? (this.GrossSalary +  s10Total).ToString("0.00") : ""));
            // Math.Round with no mode rounds midpoints to the nearest even whole number, so 1234.5
            // becomes "1234.00" and 1235.5 becomes "1236.00".
            salaryRecord.Append(TextWithDelimeter(valid ? Math.Round(Common.ConvertToDouble(this.SalaryFromPrevEmployment)).ToString("0.00") : ""));
            salaryRecord.Append(TextWithDelimeter(valid ? this.TotalTDS.ToString("0.00") : ""));
            salaryRecord.Append(TextWithDelimeter(valid ? this.PrevEmpTotal.ToString("0.00") : ""));
            salaryRecord.Append(TextWithDelimeter(valid ? this.IsValidPAN ?  "N" : "Y" : ""));

            // Each MoreDetails entry appends 28 columns. An empty list adds none, and two entries
            // add 56, so the record width grows with the list. Iterating a null list would throw.
            List<MoreDetails> moreDetails = this.MoreDetails;
            foreach (MoreDetails moreDetail in moreDetails)
            {
                // The HRA claim and landlord count are written only from 2016 onward. Earlier
                // years still emit the two empty columns, so positions do not move.
                salaryRecord.Append(TextWithDelimeter(financialYear >= 2016 ? moreDetail.HRAClaim : string.Empty));
                salaryRecord.Append(TextWithDelimeter(financialYear >= 2016 ? moreDetail.LandLordCount.ToString() : string.Empty));
                salaryRecord.Append(TextWithDelimeter(moreDetail.PANLL1));
                salaryRecord.Append(TextWithDelimeter(moreDetail.NameLL1));
                salaryRecord.Append(TextWithDelimeter(moreDetail.PANLL2));
                salaryRecord.Append(TextWithDelimeter(moreDetail.NameLL2));
                salaryRecord.Append(TextWithDelimeter(moreDetail.PANLL3));
                salaryRecord.Append(TextWithDelimeter(moreDetail.NameLL3));
                salaryRecord.Append(TextWithDelimeter(moreDetail.PANLL4));
                salaryRecord.Append(TextWithDelimeter(moreDetail.NameLL4));
                salaryRecord.Append(TextWithDelimeter(financialYear >= 2016 ? moreDetail.InterestPaid : string.Empty));
                salaryRecord.Append(TextWithDelimeter(financialYear >= 2016 ? moreDetail.LenderCount.ToString() : string.Empty));
                salaryRecord.Append(TextWithDelimeter(moreDetail.PANLend1));
                salaryRecord.Append(TextWithDelimeter(moreDetail.NameLend1));
                salaryRecord.Append(TextWithDelimeter(moreDetail.PANLend2));
                salaryRecord.Append(TextWithDelimeter(moreDetail.NameLend2));
                salaryRecord.Append(TextWithDelimeter(moreDetail.PANLend3));
                salaryRecord.Append(TextWithDelimeter(moreDetail.NameLend3));
                salaryRecord.Append(TextWithDelimeter(moreDetail.PANLend4));
                salaryRecord.Append(TextWithDelimeter(moreDetail.NameLend4));
                // The superannuation-fund flag is written only from 2013 onward.
                salaryRecord.Append(TextWithDelimeter(financialYear >= 2013 ? moreDetail.SuperAnnFund : string.Empty));
                salaryRecord.Append(TextWithDelimeter(moreDetail.superannuationName));
                // Dates equal to Common.DefaultDateF15GH are treated as not entered and written
                // empty. The comparison uses the ddMMyyyy strings, so only the calendar day
                // matters and any time of day is ignored.
                salaryRecord.Append(TextWithDelimeter(moreDetail.ContributionFrom.ToString("ddMMyyyy") == Common.DefaultDateF15GH.ToString("ddMMyyyy") ? "" : moreDetail.ContributionFrom.ToString("ddMMyyyy")));
                salaryRecord.Append(TextWithDelimeter(moreDetail.ContributionTo.ToString("ddMMyyyy") == Common.DefaultDateF15GH.ToString("ddMMyyyy") ? "" : moreDetail.ContributionTo.ToString("ddMMyyyy")));
                // The four superannuation amounts are written only when superannuationName is not
                // "". A null name is not equal to "", so its amounts are still written. With no
                // format given, ContributionRepaid 1500 is written as "1500", not "1500.00".
                salaryRecord.Append(TextWithDelimeter(moreDetail.superannuationName == "" ? "" : moreDetail.ContributionRepaid.ToString()));
                // The four-decimal format writes 12.5 as "12.5000".
                salaryRecord.Append(TextWithDelimeter(moreDetail.superannuationName == "" ? "" : moreDetail.AverageTaxRate.ToString("0.0000")));
                salaryRecord.Append(TextWithDelimeter(moreDetail.superannuationName == "" ? "" : moreDetail.TaxDeducted.ToString()));
                salaryRecord.Append(TextWithDelimeter(moreDetail.superannuationName == "" ? "" : moreDetail.SAFGross.ToString()));
            }
           
            // Twelve columns follow in both branches: blanks before 2018, values from 2018 onward.
            // This keeps the hash column in the same position for every year.
            if(financialYear<2018)
            {
                salaryRecord.Append(TextWithDelimeter(string.Empty));
                salaryRecord.Append(TextWithDelimeter(string.Empty));
                salaryRecord.Append(TextWithDelimeter(string.Empty));
                salaryRecord.Append(TextWithDelimeter(string.Empty));
                salaryRecord.Append(TextWithDelimeter(string.Empty));
                salaryRecord.Append(TextWithDelimeter(string.Empty));
                salaryRecord.Append(TextWithDelimeter(string.Empty));
                salaryRecord.Append(TextWithDelimeter(string.Empty));
                salaryRecord.Append(TextWithDelimeter(string.Empty));
                salaryRecord.Append(TextWithDelimeter(string.Empty));
                salaryRecord.Append(TextWithDelimeter(string.Empty));
                salaryRecord.Append(TextWithDelimeter(string.Empty));
            }
            else
            {
                // Salary under the first head is rebuilt from the rounded income. Example:
                // round(450000.4) = 450000, plus deduction 50000, plus s10Total 20000, minus
                // perquisites 10000, minus ProfitLieu 5000, gives "505000.00".
                salaryRecord.Append(TextWithDelimeter((Math.Round(this.IncomeFromSalary, 0) +this.TotalDeductionSection16+s10Total-this.TaxablePerquisites-ProfitLieu).ToString("0.00")));
                salaryRecord.Append(TextWithDelimeter(this.TaxablePerquisites.ToString("0.00")));
                salaryRecord.Append(TextWithDelimeter(ProfitLieu.ToString("0.00")));
                salaryRecord.Append(TextWithDelimeter(s10LTA.ToString("0.00")));
                salaryRecord.Append(TextWithDelimeter(s10Gratutiy.ToString("0.00")));
                salaryRecord.Append(TextWithDelimeter(s10Pension.ToString("0.00")));
                salaryRecord.Append(TextWithDelimeter(s10LSE.ToString("0.00")));
                salaryRecord.Append(TextWithDelimeter(s10HRA.ToString("0.00")));
                salaryRecord.Append(TextWithDelimeter(s10Other.ToString("0.00")));
                salaryRecord.Append(TextWithDelimeter(s10Total.ToString("0.00")));
                // Other-source income is what remains of OtherIncome after house property and
                // previous-employer salary. For example, 130000 − 10000 − 100000 gives "20000.00".
                salaryRecord.Append(TextWithDelimeter((this.OtherIncome-this.IncomeFromHouseProperty-this.SalaryFromPrevEmployment).ToString("0.00")));
                salaryRecord.Append(TextWithDelimeter(CreditUS87A.ToString("0.00")));
            }
            // Last column. Its trailing caret is removed just below.
            salaryRecord.Append(TextWithDelimeter(this.RecordHash));

            string RecordString = salaryRecord.ToString();
            // Example: fields "SD" and "5" build "^SD^5^", and dropping the last character returns
            // "^SD^5".
            int FillerStart = RecordString.Length - 1; //drop the trailing delimiter
            string finalrecord = RecordString.Substring(0, FillerStart);
            return finalrecord;
        }
        /// <summary>
        /// Builds a correction record of type S (full layout that depends on CorrectionStatus) or D
        /// (mostly blank layout). The financialYear property, not an argument, drives its year
        /// tests. The S branch can overwrite Mode as a side effect.
        /// </summary>
        public string CorrectionString(Jalsano.Framework.CorrectionType correctionType)
        {
            // The builder is created only inside the S and D cases. Any other correctionType
            // leaves it null, and the ToString call after the switch then throws
            // NullReferenceException.
            StringBuilder salaryCorrectionRecord = null;
            bool valid = false;
            // Uses the financialYear property, so it must be set before this call; at its default
            // of 0, every valid-gated column is written empty.
            valid = financialYear > 2012;
            List<MoreDetails> moreDetails;
            switch (correctionType)
            {
                // Full correction layout. Each employee column holds data for status M or C and is
                // an empty placeholder otherwise, so every status produces the same fixed
                // positions before the MoreDetails block.
                case Jalsano.Framework.CorrectionType.S:
                    salaryCorrectionRecord = new StringBuilder();
                    salaryCorrectionRecord.Append("^"); //start of each record          
                    salaryCorrectionRecord.Append(TextWithDelimeter(recordType));
                    salaryCorrectionRecord.Append(TextWithDelimeter(BatchNumber.ToString()));
                    // Correction records identify the employee by CorrEmployeeSerialNo rather than
                    // EmployeeSerialNo.
                    salaryCorrectionRecord.Append(TextWithDelimeter(this.CorrEmployeeSerialNo.ToString()));

                    // This step changes the Mode property as it runs: status M or C sets it to
                    // "A", and Delete sets it to "D". Any other status leaves the earlier Mode value in
                    // place and writes it.
                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        this.Mode = "A";
                    else if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.Delete)
                        this.Mode = "D";

                    salaryCorrectionRecord.Append(TextWithDelimeter(this.Mode));
                    salaryCorrectionRecord.Append(TextWithDelimeter(Filler7 ?? string.Empty));

                    // For status M or C the employee fields are written. For a deleted entry (Delete)
                    // they are left empty, while the columns still stay in place.
                    if(this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.EmployeePAN));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.EmployeePANReference));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                 
                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.EmployeeName));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.EmployeeCategory));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    
                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.EmploymentFrom.ToString("ddMMyyyy")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.EmploymentTo.ToString("ddMMyyyy")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.GrossSalary.ToString("0.00")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    // Filler8 is written for every status, unlike the gated columns around it.
                    salaryCorrectionRecord.Append(TextWithDelimeter(Filler8 ?? string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.SalaryCountSection16.ToString()));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.TotalDeductionSection16.ToString("0.00")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    // Braces-free nesting: the first else belongs to the year test and the second
                    // to the status test. Adding a statement here without braces would change that
                    // pairing. Example for 2018: IncomeFromSalary 600000 minus S10 amounts
                    // totalling 30000 gives "570000.00".
                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        if (financialYear<2018)
                            salaryCorrectionRecord.Append(TextWithDelimeter(this.IncomeFromSalary.ToString("0.00")));
                        else salaryCorrectionRecord.Append(TextWithDelimeter((this.IncomeFromSalary-(this.S10LTA + this.S10GRATUITY + this.S10PENSION + this.S10LSE + this.S10HRA + this.S10OTHER)).ToString("0.00")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.OtherIncome.ToString("0.00")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    // Gross total income is written for every status, including Delete.
                    salaryCorrectionRecord.Append(TextWithDelimeter(this.GrossTotalIncome.ToString("0.00")));

                    // The previous gross total income is written only for Delete, the reverse of
                    // the M/C gating used by the neighbouring columns.
                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.Delete)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.LastGrossTotalIncome.ToString("0.00")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.SalaryCountVIA.ToString()));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.TotalDeductionVIA.ToString("0.00")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.TotalTaxableIncome.ToString("0.00")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.IncomeTaxOnTotalAmount.ToString("0.00")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.Surcharge.ToString("0.00")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.EducationCess.ToString("0.00")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.TotalUS89Relief.ToString("0.00")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.NetIncomeTaxPayable.ToString("0.00")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.TotalTDS.ToString("0.00")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));

                    // This layout writes the stored ShortFall property rather than computing it as
                    // RegularString does.
                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                        salaryCorrectionRecord.Append(TextWithDelimeter(this.ShortFall.ToString("0.00")));
                    else
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    // Before 2018 the column is always empty. From 2018, for M or C and
                    // financialYear above 2012, it holds VIA80C + VIA80CCC + VIA80CCD_1.
                    if(financialYear<2018)
                        salaryCorrectionRecord.Append(TextWithDelimeter(valid ? string.Empty : string.Empty));
                    else
                    {
                        if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                            salaryCorrectionRecord.Append(TextWithDelimeter(valid ? (this.VIA80C+this.VIA80CCC+this.VIA80CCD_1).ToString("0.00") : string.Empty));
                        else
                            salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    }

                    salaryCorrectionRecord.Append(TextWithDelimeter(this.Remarks1 ?? string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(this.Remarks2 ?? string.Empty));
                    // Nested conditional: a year above 2012 and status M or C write the value; any
                    // other combination writes an empty column.
                    salaryCorrectionRecord.Append(TextWithDelimeter(valid ? (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C) ? this.CurrentTaxableIncome.ToString("0.00") : string.Empty : string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(valid ? (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C) ? this.PrevTaxableIncome.ToString("0.00") : string.Empty : string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(valid ? (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C) ? this.CurrentTDS.ToString("0.00") : string.Empty : string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(valid ? (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C) ? this.PrevTDS.ToString("0.00") : string.Empty : string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(valid ? (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C) ? this.IsTDSAtHigherRate ? "Y" : "N" : string.Empty : string.Empty));

                    // For M or C, each MoreDetails entry writes 28 detail columns plus 12
                    // year-dependent ones, so 40 per entry. Other statuses write a single fixed
                    // block of 40 blanks instead.
                    if (this.CorrectionStatus == Jalsano.Framework.CorrectionStatus.M || CorrectionStatus == Jalsano.Framework.CorrectionStatus.C)
                    {
                        moreDetails = this.MoreDetails;
                        foreach (MoreDetails moreDetail in moreDetails)
                        {
                            salaryCorrectionRecord.Append(TextWithDelimeter(financialYear >= 2016 ? moreDetail.HRAClaim : string.Empty));
                            salaryCorrectionRecord.Append(TextWithDelimeter(financialYear >= 2016 ? moreDetail.LandLordCount.ToString() : string.Empty));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.PANLL1));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.NameLL1));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.PANLL2));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.NameLL2));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.PANLL3));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.NameLL3));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.PANLL4));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.NameLL4));
                            salaryCorrectionRecord.Append(TextWithDelimeter(financialYear >= 2016 ? moreDetail.InterestPaid : string.Empty));
                            salaryCorrectionRecord.Append(TextWithDelimeter(financialYear >= 2016 ? moreDetail.LenderCount.ToString() : string.Empty));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.PANLend1));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.NameLend1));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.PANLend2));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.NameLend2));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.PANLend3));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.NameLend3));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.PANLend4));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.NameLend4));
                            salaryCorrectionRecord.Append(TextWithDelimeter(financialYear >= 2013 ? moreDetail.SuperAnnFund : string.Empty));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.superannuationName));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.ContributionFrom.ToString("ddMMyyyy") == Common.DefaultDateF15GH.ToString("ddMMyyyy") ? "" : moreDetail.ContributionFrom.ToString("ddMMyyyy")));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.ContributionTo.ToString("ddMMyyyy") == Common.DefaultDateF15GH.ToString("ddMMyyyy") ? "" : moreDetail.ContributionTo.ToString("ddMMyyyy")));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.superannuationName == "" ? "" : moreDetail.ContributionRepaid.ToString()));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.superannuationName == "" ? "" : moreDetail.AverageTaxRate.ToString("0.0000")));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.superannuationName == "" ? "" : moreDetail.TaxDeducted.ToString()));
                            salaryCorrectionRecord.Append(TextWithDelimeter(moreDetail.superannuationName == "" ? "" : moreDetail.SAFGross.ToString()));
                            // These twelve values come from this record, not from the entry. A
                            // record with several MoreDetails entries therefore repeats the same
                            // twelve values after each one.
                            if (financialYear >= 2018)
                            {
                                salaryCorrectionRecord.Append(TextWithDelimeter(this.SALARYGROSS.ToString("0.00")));
                                salaryCorrectionRecord.Append(TextWithDelimeter(this.VALOFPERQ.ToString("0.00")));
                                salaryCorrectionRecord.Append(TextWithDelimeter(this.PROFITSALARY.ToString("0.00")));
                                salaryCorrectionRecord.Append(TextWithDelimeter(this.S10LTA.ToString("0.00")));
                                salaryCorrectionRecord.Append(TextWithDelimeter(this.S10GRATUITY.ToString("0.00")));
                                salaryCorrectionRecord.Append(TextWithDelimeter(this.S10PENSION.ToString("0.00")));
                                salaryCorrectionRecord.Append(TextWithDelimeter(this.S10LSE.ToString("0.00")));
                                salaryCorrectionRecord.Append(TextWithDelimeter(this.S10HRA.ToString("0.00")));
                                salaryCorrectionRecord.Append(TextWithDelimeter(this.S10OTHER.ToString("0.00")));
                                // The S10 total is recomputed here rather than read from S10TOTAL.
                                // For example, 10000 + 5000 + 0 + 0 + 15000 + 0 is written as
                                // "30000.00".
                                salaryCorrectionRecord.Append(TextWithDelimeter((this.S10LTA + this.S10GRATUITY + this.S10PENSION + this.S10LSE + this.S10HRA + this.S10OTHER).ToString("0.00")));
                                salaryCorrectionRecord.Append(TextWithDelimeter(this.OTHINCSRC.ToString("0.00")));
                                salaryCorrectionRecord.Append(TextWithDelimeter(this.CREDIT87A.ToString("0.00")));
                            }
                            else
                            {
                                salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                                salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                                salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                                salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                                salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                                salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                                salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                                salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                                salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                                salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                                salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                                salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                            }
                        }
                    }
                    else
                    {
                        // Forty blanks: the width of one MoreDetails entry in the M/C branch (28
                        // detail columns plus 12 year-dependent ones).
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                        salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    }
                    // A null hash becomes an empty final column. Its trailing caret is trimmed
                    // after the switch.
                    salaryCorrectionRecord.Append(TextWithDelimeter(this.RecordHash ?? string.Empty));
                    break;
                // Deletion layout. It keeps only record type, batch, corrected serial number, the
                // two fillers, PAN, GrossTotalIncome, the two remarks and the hash; every other
                // position, including mode, is empty. It reads neither CorrectionStatus nor
                // MoreDetails, so its width is fixed.
                case Jalsano.Framework.CorrectionType.D:
                    salaryCorrectionRecord = new StringBuilder();
                    salaryCorrectionRecord.Append("^"); //start of each record          
                    salaryCorrectionRecord.Append(TextWithDelimeter(this.recordType));
                    salaryCorrectionRecord.Append(TextWithDelimeter(this.BatchNumber.ToString()));
                    salaryCorrectionRecord.Append(TextWithDelimeter(this.CorrEmployeeSerialNo.ToString()));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(Filler7 ?? string.Empty));

                    // The PAN has no null substitution, but a null still yields an empty column
                    // through string concatenation in TextWithDelimeter.
                    salaryCorrectionRecord.Append(TextWithDelimeter(this.EmployeePAN));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(Filler8 ?? string.Empty));                    
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    // Gross total income is the only amount written in the deletion layout.
                    salaryCorrectionRecord.Append(TextWithDelimeter(this.GrossTotalIncome.ToString("0.00")));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(this.Remarks1 ?? string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(this.Remarks2 ?? string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(string.Empty));
                    salaryCorrectionRecord.Append(TextWithDelimeter(this.RecordHash ?? string.Empty));
                    break;

            }
            // Same trim as RegularString: "^SD^3^^" becomes "^SD^3^", keeping the final empty
            // field while removing the closing separator.
            string RecordString = salaryCorrectionRecord.ToString();
            int FillerStart = RecordString.Length - 1; //drop the trailing delimiter
            string finalrecord = RecordString.Substring(0, FillerStart);
            return finalrecord;
        }

        /// <summary>
        /// Appends the delimiter after the value. C# string concatenation treats null as empty, so
        /// a null argument returns just "^" instead of throwing. Empty and null fields therefore
        /// look the same in the output.
        /// </summary>
        private string TextWithDelimeter(string textToAdd)
        {
            return textToAdd + this.Delimiter;
        }
    }
}
