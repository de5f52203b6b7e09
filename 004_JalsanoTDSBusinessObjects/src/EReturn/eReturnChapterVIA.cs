/*
 * Holds the values of one Chapter VI-A line of a salary detail and renders them as a
 * caret-delimited record through RegularString. The financial year passed to RegularString decides
 * whether the gross and qualifying amounts are written, and the section name decides which of the
 * two appears. TextWithDelimeter appends "^" after each field, and the final character is then cut
 * off, so the record starts with a caret and has no trailing one.
 */
using System;
using System.Linq;
using System.Text;

namespace Jalsano.TDS.BusinessObjects.EReturn
{
    public class eReturnChapterVIA
    {
        /// <summary>
        /// Public and writable, so the value written as the first field can be changed per
        /// instance, with "C6A" as the default.
        /// </summary>
        public string RecordType = "C6A";
        private string Delimiter = "^";
        int _BatchNumber = 0;
        int _SalaryDetailNo = 0;
        int _SalaryVIANumber = 0;
        string _SectionVIASectionName;
        int _ChapterVIaSectionID = 0;

        double _DeductionAmount = 0;
        double _GrossAmount = 0;
        double _QualifyingAmount = 0;

        string _RecordHash;

        public int BatchNumber
        {
            get { return _BatchNumber; }
            set { _BatchNumber = value; }
        }
        public int SalaryDetailNo
        {
            get { return _SalaryDetailNo; }
            set { _SalaryDetailNo = value; }
        }
        public int SalaryVIANumber
        {
            get { return _SalaryVIANumber; }
            set { _SalaryVIANumber = value; }
        }
        public string SectionVIASectionName
        {
            get { return _SectionVIASectionName; }
            set { _SectionVIASectionName = value; }
        }
        public int ChapterVIaSectionID
        {
            get { return _ChapterVIaSectionID; }
            set { _ChapterVIaSectionID = value; }
        }

        public double DeductionAmount
        {
            get { return _DeductionAmount; }
            set { _DeductionAmount = value; }
        }
        public double GrossAmount
        {
            get { return _GrossAmount; }
            set { _GrossAmount = value; }
        }
        public double QualifyingAmount
        {
            get { return _QualifyingAmount; }
            set { _QualifyingAmount = value; }
        }
        public string RecordHash
        {
            get { return _RecordHash; }
            set { _RecordHash = value; }
        }

        public string RegularString(int financialYear)
        {
            // Example for year 2017, batch 1, detail 2, VIA number 3, section "80C", amount 150000
            // and hash "H": the steps give "^C6A^1^2^3^80C^150000.00^^^H^", and cutting the last
            // character leaves "^C6A^1^2^3^80C^150000.00^^^H".
            System.Text.StringBuilder strBuilder = new StringBuilder();
            
            //Step:1 Add delimeter
            strBuilder.Append(this.Delimiter);

            //Step:2 Add records
            strBuilder.Append(TextWithDelimeter(this.RecordType));
            strBuilder.Append(TextWithDelimeter(this.BatchNumber.ToString()));
            strBuilder.Append(TextWithDelimeter(this.SalaryDetailNo.ToString()));
            strBuilder.Append(TextWithDelimeter(this.SalaryVIANumber.ToString()));
            strBuilder.Append(TextWithDelimeter(this.SectionVIASectionName));
            // "0.00" rounds to two decimal places, so 1234.567 is written as 1234.57.
            strBuilder.Append(TextWithDelimeter(this.DeductionAmount.ToString("0.00")));
            // Both amount fields are still written as empty slots before 2018, so every record
            // keeps the same number of fields whatever the year.
            if (financialYear < 2018)
            {
                strBuilder.Append(TextWithDelimeter(string.Empty)); //GrossAmount is not ireguired as per eReturn format.
                strBuilder.Append(TextWithDelimeter(string.Empty)); //QualifyingAmount is not ireguired as per eReturn format.
            }
            else
            {
                // Trim and ToUpper make the match ignore case and spacing, so " 80ccg " also
                // matches. For 2018 and later the section name must not be null, because Trim is
                // called on it.
                if (this.SectionVIASectionName.Trim().ToUpper() == "80CCG")
                    strBuilder.Append(TextWithDelimeter(string.Empty));//GrossAmount is not ireguired as per eReturn format.
                else
                    strBuilder.Append(TextWithDelimeter(this.GrossAmount.ToString("0.00")));

                // Only 80G, 80TTA and OTHERS carry a qualifying amount. Any other section gets an
                // empty slot, so the field count does not change.
                if (this.SectionVIASectionName.Trim().ToUpper() == "80G" || this.SectionVIASectionName.Trim().ToUpper() == "80TTA" || this.SectionVIASectionName.Trim().ToUpper() == "OTHERS")
                    strBuilder.Append(TextWithDelimeter(this.QualifyingAmount.ToString("0.00")));
                else
                    strBuilder.Append(TextWithDelimeter(string.Empty));
            }
            // A null hash still adds a caret. That caret is the one removed by the trim below,
            // which leaves the last field empty.
            strBuilder.Append(TextWithDelimeter(this.RecordHash));

            //Step:3 Remove last character of the record
            string recordString = strBuilder.ToString();
            // The builder always holds at least the leading delimiter, so the length is at least
            // one and Substring cannot fail.
            return recordString.Substring(0, recordString.Length - 1);
        }
        /// <summary>
        /// Appends the delimiter after the text. Null text produces just the delimiter, so a
        /// missing value becomes an empty field.
        /// </summary>
        private string TextWithDelimeter(string textToAdd)
        {
            return textToAdd + this.Delimiter;
        }
    }
}
