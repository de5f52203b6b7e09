/*
 * Holds one transaction line's fields as strings and renders them in several text layouts. Each
 * rendering method reads the same properties and differs only in field order, padding, delimiters
 * and fixed text, so callers fill the properties, and optionally the delimiter fields, first.
 * Amount and Date are written exactly as stored, and a null field that a method pads or slices
 * throws NullReferenceException.
 */
using System;
using System.Linq;
using System.Text;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class TTUM
    {
        private string iAccountNo;
        private string iTranType;
        private string iDate;
        private string iParticular1;
        private string iParticular2;
        private string iAmount;
        private string iMonthYear;
        /// <summary>
        /// Empty by default, so ToString and ToStringKB place fields side by side and rely on
        /// padding alone for column positions unless a caller sets a separator.
        /// </summary>
        public string Delimiter="";

        private int iBranchID;
        private string iBranchCode;

        public string DelimiterKB=" ";

        public string DelimiterZALTATO = ",";

        public string DelimiterRALNELIA = ",";

        public string DelimiterComma = ",";

        public string AccountNo
        {
            get { return this.iAccountNo; }
            set { this.iAccountNo = value; }
        }

        public string TranType
        {
            get { return this.iTranType; }
            set { this.iTranType = value; }
        }

        public string Date
        {
            get { return this.iDate; }
            set { this.iDate = value; }
        }

        public string Particular1
        {
            get { return this.iParticular1; }
            set { this.iParticular1 = value; }
        }

        public string Particular2
        {
            get { return this.iParticular2; }
            set { this.iParticular2 = value; }
        }

        public string Amount
        {
            get { return this.iAmount; }
            set { this.iAmount = value; }
        }

        public string MonthYear
        {
            get { return this.iMonthYear; }
            set { this.iMonthYear = value; }
        }

        public int BranchID
        {
            get { return this.iBranchID; }
            set { this.iBranchID = value; }
        }

        public string BranchCode
        {
            get { return this.iBranchCode; }
            set { this.iBranchCode = value; }
        }
       
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();            
            // PadRight only widens: a 10-character account becomes 15 with trailing spaces, while
            // an 18-character one is kept whole and pushes every later field right.
            sb.Append(AccountNo.PadRight(15));
            sb.Append(Delimiter);
            sb.Append(TranType);
            sb.Append(Delimiter);
            sb.Append(Date);
            sb.Append(Delimiter);
            sb.Append(Particular1);
            sb.Append(Delimiter);
            sb.Append(Particular2);
            sb.Append(Delimiter);
            sb.Append(Amount);

            return sb.ToString();
        }

        public string ToStringZALTATO()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(AccountNo);
            sb.Append(DelimiterZALTATO);
            sb.Append(TranType);
            sb.Append(DelimiterZALTATO);
            sb.Append(Date);
            sb.Append(DelimiterZALTATO);
            // Particular2 and MonthYear are joined with no separator, and a null in either simply
            // appends nothing.
            sb.Append(Particular2+MonthYear);
            sb.Append(DelimiterZALTATO);
            sb.Append(Amount);

            return sb.ToString();
        }

        public string ToStringKB( int ClientId )
        {
            StringBuilder sb = new StringBuilder();

            // ClientId 14 gets a comma-separated line and returns early; every other value gets
            // the padded layout, with ClientIds 8, 6 and 3 adding their own tails.
            if (ClientId != 14)
            {

                sb.Append(AccountNo.PadRight(16));
                sb.Append(Delimiter);
                sb.Append("INR");
                sb.Append(Delimiter);
                // Particular1 is padded to 8 and Amount right-aligned to 17, e.g. "250.00" becomes
                // 11 spaces then "250.00".
                sb.Append(Particular1.PadRight(8,' '));
                sb.Append(Delimiter);
                sb.Append(TranType);
                sb.Append(Delimiter);
                sb.Append(Amount.PadLeft(17,' '));
                sb.Append(Delimiter);
                if (ClientId == 8)
                    sb.Append(' ').Append( Particular2);
                else
                    sb.Append(Particular2.PadRight(30,' '));
                // With the default empty Delimiter, ClientId 6 appends 528 spaces; a one-character
                // delimiter would give that character plus 527 spaces.
                if (ClientId == 6)
                    sb.Append(Delimiter.PadRight(528,' '));
                else if (ClientId == 3)
                {
                    // ClientId 3 pads 95 columns and then stamps the current local date as
                    // day-month-year, so the output changes from day to day.
                    sb.Append(Delimiter.PadRight(95, ' '));
                    sb.Append(DateTime.Now.ToString("dd-MM-yyyy"));
                }
            }
            else
            {

                // An empty AccountNo yields an empty first field, but a non-empty one shorter than
                // four characters makes Substring throw ArgumentOutOfRangeException.
                sb.Append(AccountNo == "" ? "" : AccountNo.Substring(0,4));
            sb.Append(DelimiterComma);
            sb.Append(TranType);
            sb.Append(DelimiterComma);
            sb.Append(AccountNo);
            sb.Append(DelimiterComma);
            sb.Append(Amount);
            sb.Append(DelimiterComma);
            sb.Append("eTDS Transaction,N,,,,,,Y");
            return sb.ToString();
            }
            
            return sb.ToString();            
        }

        public string ToStringKBCorp(int ClientId)
        {
            StringBuilder sb = new StringBuilder();

            
                // Builds the same comma line as the ClientId 14 branch of ToStringKB, with the
                // same four-character rule for AccountNo.
                sb.Append(AccountNo == "" ? "" : AccountNo.Substring(0, 4));
                sb.Append(DelimiterComma);
                sb.Append(TranType);
                sb.Append(DelimiterComma);
                sb.Append(AccountNo);
                sb.Append(DelimiterComma);
                sb.Append(Amount);
                sb.Append(DelimiterComma);
                sb.Append("eTDS Transaction,N,,,,,,Y");
                return sb.ToString();
        }
	    
        public string ToStringFENNORIX()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(TranType);   
            // Account numbers are zero-filled on the left to 17 characters, e.g. "12345" becomes
            // twelve zeros then "12345"; no delimiters separate the fields.
            sb.Append(AccountNo.PadLeft(17,'0'));
            sb.Append(Amount);
            // Amount is not padded, so where Particular2 starts shifts with Amount's length.
            sb.Append(Particular2.PadRight(66,' '));
            
            return sb.ToString();
        }

        public string ToStringRALNELIA()
        {
            StringBuilder sb = new StringBuilder();            
            // Unlike ToString, the account number is right-aligned in 15 columns, with spaces on
            // the left.
            sb.Append(AccountNo.PadLeft(15));
            sb.Append(DelimiterRALNELIA);
            sb.Append(TranType);
            sb.Append(DelimiterRALNELIA);
            sb.Append(Amount);
            sb.Append(DelimiterRALNELIA);
            sb.Append(Particular2);
            return sb.ToString();
        }
    }
}
