/*
 * Models one S16 deduction row and renders it as a caret-separated text record. The properties
 * only store values. RegularString reads the record type, the three numeric ids, the section name,
 * the amount and RecordHash in a fixed order and joins them with the private Delimiter.
 */
using System.Linq;
using System.Text;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects.EReturn
{
    /// <summary>
    /// Represents the section details
    /// </summary>
    public class eReturnSection16
    {
        #region private variables
        private int _BatchNumber;
        private int _SalaryDetailNo;
        private int _Salary16Number;
        private int _Section16SectionID;
        private string _Section16SectionName;
        private double _DeductionAmount;
        private string _RecordHash;
        #endregion

        #region public properties
        /// <summary>
        /// Public field defaulting to "S16"; it is written first in every record, and callers can
        /// overwrite it.
        /// </summary>
        public string RecordType ="S16";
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
        public int Salary16Number
        {
            get { return _Salary16Number; }
            set { _Salary16Number = value; }
        }
        public int Section16SectionID
        {
            get { return _Section16SectionID; }
            set { _Section16SectionID = value; }
        }
        public string Section16SectionName
        {
            get { return _Section16SectionName; }
            set { _Section16SectionName = value; }
        }
        public double DeductionAmount
        {
            get { return _DeductionAmount; }
            set { _DeductionAmount = value; }
        }
        public string RecordHash
        {
            get { return _RecordHash; }
            set { _RecordHash = value; }
        }

        /// <summary>
        /// Appended after every field by TextWithDelimeter. A value that itself contains a caret
        /// would shift every later field position, since nothing escapes it.
        /// </summary>
        private string Delimiter = "^";
        #endregion

        /// <summary>
        /// Starts with a leading caret, appends each field followed by a caret, then drops the
        /// final character. For example, BatchNumber 1, SalaryDetailNo 2, Salary16Number 3, name
        /// "X", amount 1500 and hash "H" give "^S16^1^2^3^X^1500.00^H". Section16SectionID is not
        /// written. A null name or hash becomes an empty field, because string concatenation treats
        /// null as empty.
        /// </summary>
        public string RegularString()
        {
            System.Text.StringBuilder objString = new System.Text.StringBuilder();
            objString.Append(Delimiter);
            objString.Append(TextWithDelimeter(RecordType));
            objString.Append(TextWithDelimeter(BatchNumber.ToString()));
            objString.Append(TextWithDelimeter(SalaryDetailNo.ToString()));
            objString.Append(TextWithDelimeter(Salary16Number.ToString()));
            objString.Append(TextWithDelimeter(Section16SectionName));
            // Always gives two decimals, so 1500 becomes 1500.00; the decimal separator comes from
            // the current culture.
            objString.Append(TextWithDelimeter(DeductionAmount.ToString("0.00")));
            objString.Append(TextWithDelimeter(RecordHash));
            string strValue = objString.ToString();
            return strValue.Substring(0, strValue.Length - 1);
        }
        private string TextWithDelimeter(string textToAdd)
        {
            return textToAdd + this.Delimiter;
        }
    }
    
}
