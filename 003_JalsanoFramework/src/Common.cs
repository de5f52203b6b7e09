/*
 * Static helpers used across the framework. Lenient converters turn any object into a typed value,
 * and give the type's default instead of throwing. PAN and TAN checks return an empty string when
 * the input is valid and a captioned message otherwise. Text helpers strip punctuation, double
 * single quotes, or split "name (id)" strings. Other members build a DataTable from a list by
 * reflection and hold a process-wide financial-year value. Each converter first goes through
 * Convert.ToString, so a null argument becomes an empty string and parses to the default.
 * CheckTANNumber, fnNameWithoutID and fnIDWithoutName all rely on ConvertToLong.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data;
using System.Text.RegularExpressions;
using System.IO;

namespace Jalsano.Framework {
    public class Common {
        /// <summary>
        /// Plain value type pairing a name with a PAN string; as a struct it is copied on
        /// assignment, and both fields are null until set.
        /// </summary>
        public struct MasterDetails {
            public string Name;
            public string PAN;
        }
        #region -- String to Other DataType --

        /// <summary>
        /// Parses with the current culture; when parsing fails (null, empty or unrecognised text)
        /// TryParse leaves the default DateTime, which is 1 Jan 0001, the same date DefaultDate
        /// yields.
        /// </summary>
        public static DateTime ConvertToDateTime(object objValue) {
            DateTime date;
            string strValue = Convert.ToString(objValue);
            DateTime.TryParse(strValue, out date);
            return date;

        }
        /// <summary>
        /// Only the texts "true" and "false" (any case, surrounding whitespace allowed) parse; "1",
        /// "yes" or null all give false.
        /// </summary>
        public static bool ConvertToBoolean(object objValue) {
            bool boolean = false;
            string strValue = Convert.ToString(objValue);
            Boolean.TryParse(strValue, out boolean);
            return boolean;

        }

        /// <summary>
        /// Integer-only parse with the current culture: "42" gives 42, while "12.5", "1,000", null
        /// or anything outside the int range gives 0.
        /// </summary>
        public static int ConvertToInt(object objValue) {
            int intValue = 0;
            string strValue = Convert.ToString(objValue);
            int.TryParse(strValue, out intValue);
            return intValue;
        }
      
        /// <summary>
        /// Decimal parse allows a sign, decimal point and thousands separators of the current
        /// culture, so in an English culture "1,000.50" gives 1000.50; failure gives 0.
        /// </summary>
        public static decimal ConvertToDecimal(object objValue) {
            decimal decValue = 0;
            string strValue = Convert.ToString(objValue);
            decimal.TryParse(strValue, out decValue);
            return decValue;
        }
        /// <summary>
        /// Accepts exponent notation such as "1e3" (1000) as well as separators; failure gives 0.
        /// </summary>
        public static double ConvertToDouble(object objValue) {
            Double doubleValue = 0;
            string strValue = Convert.ToString(objValue);
            double.TryParse(strValue, out doubleValue);
            return doubleValue;
        }
        /// <summary>
        /// Used by the TAN check and the "(id)" helpers below; any text that is not a whole number
        /// within long range gives 0, so callers can treat 0 as "not a number".
        /// </summary>
        public static long ConvertToLong(object objValue) {
            string strValue = Convert.ToString(objValue);

            
            long longValue = 0;
            long.TryParse(strValue, out longValue);

            return longValue;
        }
        /// <summary>
        /// Range is -32768 to 32767; "40000" overflows and gives 0 rather than throwing.
        /// </summary>
        public static short ConvertToShort(object objValue) {
            short shortValue = 0;
            string strValue = Convert.ToString(objValue);
            short.TryParse(strValue , out shortValue);
            return shortValue;
        }

        /// <summary>
        /// Range is 0 to 255; "256" and "-1" both give 0.
        /// </summary>
        public static byte ConvertToByte(object objValue)
        {
            byte byteValue = 0;
            string strValue = Convert.ToString(objValue);
            byte.TryParse(strValue, out byteValue);
            return byteValue;
        }

        /// <summary>
        /// Null becomes an empty string, never null.
        /// </summary>
        public static string ConvertToString(object objValue) {
            string strValue = Convert.ToString(objValue);
            return strValue;
        }

        #endregion

        
        /// <summary>
        /// Backing field for FinYear; static, so one value is shared by every caller in the process
        /// and stays 0 until something assigns it.
        /// </summary>
        static long _FinYearValue;
        public static long FinYear
        {
            get { return _FinYearValue; }
            set { _FinYearValue = value ; }
        }

        /// <summary>
        /// Parsed from text with the current culture on every read; the date equals the default
        /// DateTime, so it compares equal to a failed ConvertToDateTime result.
        /// </summary>
        public static DateTime DefaultDate
        {
            get { return Convert.ToDateTime("01/Jan/0001"); }

        }
        /// <summary>
        /// Parsed from text on every read, giving 1 Jan 1900.
        /// </summary>
        public static DateTime DefaultDateF15GH
        {
            get { return Convert.ToDateTime("01/Jan/1900"); }

        }
        /// <summary>
        /// Returns an empty string when the PAN passes, otherwise the caption plus the first
        /// failing rule only. Length is measured after trimming, but any space, leading ones
        /// included, fails the next check, so the character checks always index a 10-character
        /// string. A null argument throws on Trim. Example: "ABCPX1234Y" passes, and "ABCXE1234F"
        /// fails on its fourth character.
        /// </summary>
        public static string CheckPANNumber(string panNumber)
        {
            string strError = string.Empty;
            string panType = string.Empty;

            string strErrorCaption = "PAN entered is not correct.\n";
            if (panNumber.Trim().Length != 10)
                return strErrorCaption + "PAN should be of 10 characters.";
            else if (panNumber.Contains(" "))
                return strErrorCaption + "PAN should not contain blank space(s).";
            else
            {
                // Checks run in position order inside one else-if chain, so only the earliest bad
                // position is reported. char.IsLetter and char.IsNumber accept any Unicode letter
                // or numeric character, not only ASCII.
                if (!char.IsLetter(panNumber, 0))
                    strError = "First 5 characters should be alphabets only.";
                else if (!char.IsLetter(panNumber, 1))
                    strError = "First 5 characters should be alphabets only.";
                else if (!char.IsLetter(panNumber, 2))
                    strError = "First 5 characters should be alphabets only.";
                else if (!char.IsLetter(panNumber, 3))
                    strError = "First 5 characters should be alphabets only.";
                else if (!char.IsLetter(panNumber, 4))
                    strError = "First 5 characters should be alphabets only.";
                else if (!char.IsNumber(panNumber, 5))
                    strError = "characters in position 6 should be numbers only.";
                else if (!char.IsNumber(panNumber, 6))
                    strError = "characters in position 7 should be numbers only.";
                else if (!char.IsNumber(panNumber, 7))
                    strError = "characters in position 8 should be numbers only.";
                else if (!char.IsNumber(panNumber, 8))
                    strError = "characters in position 9 should be numbers only.";
                else if (!char.IsLetter(panNumber, 9))
                    strError = "10th character should be a alphabet.";
                else
                {
                    // Index 3 is the fourth character; it is compared upper-cased, so lower-case
                    // letters are accepted.
                    panType = panNumber.Substring(3, 1);
                    if (panType.ToUpper() != "P" &&
                        panType.ToUpper() != "H" &&
                        panType.ToUpper() != "C" &&
                        panType.ToUpper() != "J" &&
                        panType.ToUpper() != "F" &&
                        panType.ToUpper() != "A" &&
                        panType.ToUpper() != "T" &&
                        panType.ToUpper() != "B" &&
                        panType.ToUpper() != "L" &&
                        panType.ToUpper() != "G")
                    {
                        strError = "Fourth character of PAN should be either one of these\n";
                        strError += "\tP - Personal/Individual\n";
                        strError += "\tH - HUF\n";
                        strError += "\tC - Company\n";
                        strError += "\tJ - Artificial Judicial Person\n";
                        strError += "\tF - Firms\n";
                        strError += "\tA - Association of People\n";
                        strError += "\tT - Trusts\n";
                        strError += "\tB - Body of Individual\n";
                        strError += "\tL - Local Authority\n";
                        strError += "\tG - Government";
                    }
                }
            }

            // The caption is prefixed only when a rule failed, so a valid PAN yields exactly an
            // empty string.
            if (!string.IsNullOrEmpty(strError))
                strError = strErrorCaption + strError;
            return strError;
        }
        /// <summary>
        /// Same shape as CheckPANNumber: 4 letters, 5 digits, 1 letter, then a check letter. The
        /// last character must equal 'A' plus the five digits modulo 7. Example: "ABCD12345E" has
        /// digits 12345; 12345 = 7 × 1763 + 4, so the expected letter is 'A' + 4 = 'E', and the
        /// check passes.
        /// </summary>
        public static string CheckTANNumber(string tanNumber)
        {
            string strError = string.Empty;
            long tempNo, nRem;
            string strChar = string.Empty;

            string strErrorCaption = "TAN entered is not correct.\n";
            if (tanNumber.Trim().Length != 10)
                return strErrorCaption + "TAN number should be of 10 characters.";
            else if (tanNumber.Contains(" "))
                return strErrorCaption + "TAN number should not contain blank space(s).";
            else
            {
                if (!char.IsLetter(tanNumber, 0))
                    strError = "First 4 characters should be alphabets only.";
                else if (!char.IsLetter(tanNumber, 1))
                    strError = "First 4 characters should be alphabets only.";
                else if (!char.IsLetter(tanNumber, 2))
                    strError = "First 4 characters should be alphabets only.";
                else if (!char.IsLetter(tanNumber, 3))
                    strError = "First 4 characters should be alphabets only.";
                else if (!char.IsNumber(tanNumber, 4))
                    strError = "characters in position 5 should be numbers only.";
                else if (!char.IsNumber(tanNumber, 5))
                    strError = "characters in position 6 should be numbers only.";
                else if (!char.IsNumber(tanNumber, 6))
                    strError = "characters in position 7 should be numbers only.";
                else if (!char.IsNumber(tanNumber, 7))
                    strError = "characters in position 8 should be numbers only.";
                else if (!char.IsNumber(tanNumber, 8))
                    strError = "characters in position 9 should be numbers only.";
                else if (!char.IsLetter(tanNumber, 9))
                    strError = "10th character should be a alphabet.";
                else
                {
                    // Characters at indices 4 to 8; the earlier length and space checks mean the
                    // trimmed and untrimmed strings have the same length here.
                    tempNo = ConvertToLong(tanNumber.Trim().Substring(4, 5));

                    Math.DivRem(tempNo, 7, out nRem);

                    // Last character, compared upper-cased below, so a lower-case check letter is
                    // accepted.
                    strChar = tanNumber.Substring(tanNumber.Length - 1, 1);

                    if (nRem == 0 && strChar.ToUpper() == "A" ||
                        nRem == 1 && strChar.ToUpper() == "B" ||
                        nRem == 2 && strChar.ToUpper() == "C" ||
                        nRem == 3 && strChar.ToUpper() == "D" ||
                        nRem == 4 && strChar.ToUpper() == "E" ||
                        nRem == 5 && strChar.ToUpper() == "F" ||
                        nRem == 6 && strChar.ToUpper() == "G")
                    {

                    }
                    else
                    {
                        // The numbers are shown as a long, so leading zeros are dropped: digits
                        // "01234" appear as 1234. 'A' + nRem promotes to long, and Convert.ToChar
                        // turns it back into a letter between 'A' and 'G'.
                        strError = "For '" + tempNo + "' the last character should be '" + Convert.ToChar((('A' + nRem))) + "'.";
                    }
                }
            }

            if (!string.IsNullOrEmpty(strError))
                strError = strErrorCaption + strError;
            return strError;
        }

        /// <summary>
        /// Each path is handled on its own: a missing file is skipped, and any exception on one
        /// path is swallowed, so the remaining paths are still tried and the caller gets no
        /// indication of failure. A null array throws.
        /// </summary>
        public static void DeleteUploadedFiles(string[] filePaths)
        {
            foreach (string path in filePaths)
            {
                try
                {
                    if (File.Exists(path))
                        File.Delete(path);
                }
                catch (Exception)
                {

                }
            }
        }
        /// <summary>
        /// Doubles every single quote so the text can sit inside a quoted SQL literal, e.g.
        /// "O'Neil" becomes "O''Neil". A null argument throws.
        /// </summary>
        public static string FnStrSpLikeSQL(string strInput)
        {
            string strInput1 = String.Empty;
            strInput1 = strInput.Replace("'", "''");

            return strInput1;
        }

        /// <summary>
        /// Maps IDs 1 to 16 to one-letter codes, e.g. 5 gives "N" and 16 gives "Q"; any other ID, 0
        /// and negatives included, gives an empty string.
        /// </summary>
        public static string GetDeductorCategory(int deductorTypeID)
        {
            string category = "";
            switch (deductorTypeID)
            {
                case 1:
                    category = "G";
                    break;
                case 2:
                    category = "H";
                    break;
                case 3:
                    category = "A";
                    break;
                case 4:
                    category = "L";
                    break;
                case 5:
                    category = "N";
                    break;
                case 6:
                    category = "S";
                    break;
                case 7:
                    category = "D";
                    break;
                case 8:
                    category = "E";
                    break;
                case 9:
                    category = "J";
                    break;
                case 10:
                    category = "P";
                    break;
                case 11:
                    category = "T";
                    break;
                case 12:
                    category = "B";
                    break;
                case 13:
                    category = "M";
                    break;
                case 14:
                    category = "K";
                    break;
                case 15:
                    category = "F";
                    break;
                case 16:
                    category = "Q";
                    break;
            }
            return category;
        }

        /// <summary>
        /// True only for whole numbers within long range; a sign and surrounding whitespace are
        /// allowed, while "12.5", "", null and very long digit strings give false.
        /// </summary>
        public static bool IsNumeric(string strInput)
        {
            long nResult;
            bool IsNumeric = long.TryParse(strInput, out nResult) ;

            return IsNumeric;
        }

        /// <summary>
        /// Removes each character of the set one at a time, including the space but not the hyphen.
        /// For example, "M/s. A &amp; B" becomes "MsAB". A null argument throws.
        /// </summary>
        public static string RemoveSpecialCharacterInDeductor(string strText)
        {
            // Two verbatim strings are joined so the set can include the double quote (written ""
            // in the second part) along with the backslash and the pipe.
            string delims = @"`~!@#$%^&*( )_+,./?;:'"+@"""[{]}\|";
            char[] delimiters = delims.ToCharArray();

            foreach (char ch in delimiters)
            {
                strText = strText.Replace(ch.ToString(), "");
            }
            return strText;
        }

        /// <summary>
        /// Removes the same character set as RemoveSpecialCharacterInDeductor, but in one regex
        /// pass.
        /// </summary>
        public static string RemoveSpecialCharacterInIdentificationNo27Q(string strText)
        {
            // Special characters (not the hyphen) are removed and the text is trimmed; every digit,
            // zeros included, is kept. For example, "A/1020" becomes "A1020".
            strText = Regex.Replace(strText, @"[`~!@#$%^&*( )_+,./?;:'" + @"""\[{\]}\\|]", string.Empty).Trim();
            return strText;
        }

        #region Email

        public static bool ValidateEmail(string emailCheck)
        {
            Regex r = new Regex(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" + @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" + @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");

            return r.IsMatch(emailCheck);
        }
        #endregion

        /// <summary>
        /// Splits at the last '(' and keeps the text before it only when the bracketed part parses
        /// to a positive number. "Ravi (123)" gives "Ravi " (trailing space kept), "Ltd (India)" or
        /// "X (0)" returns the whole input, and an empty input gives "". A null argument throws.
        /// </summary>
        public static string fnNameWithoutID(string strInput)
        {
            string NameWithoutID = "";
            string IDWithoutName = "";
            if (strInput.Length > 0)
            {
                if (strInput.Contains("("))
                {
                    NameWithoutID = strInput.Substring(0, strInput.LastIndexOf('('));
                    IDWithoutName = strInput.Substring(strInput.LastIndexOf('(')+1);

                    // Removes every ')' in the tail, so "12)" becomes "12" before the numeric
                    // test.
                    IDWithoutName = IDWithoutName.Replace(")", "");

                    NameWithoutID = (Common.ConvertToLong(IDWithoutName)) > 0 ? NameWithoutID : strInput;
                }
                else
                    NameWithoutID = strInput;
            }
            return NameWithoutID;
        }

        /// <summary>
        /// Builds a table named after T with one column per public instance property, then one row
        /// per item. Values are read in the same props order used for the columns, so value i
        /// always lands in column i. An empty sequence gives the columns with no rows.
        /// </summary>
        public static DataTable ToNullDataTable<T>(IEnumerable<T> items)
        {
            var tb = new DataTable(typeof(T).Name);
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var prop in props)
            {
                var t = prop.PropertyType;
                // DataTable columns do not accept Nullable<> types, so a property such as int? is
                // given a column of its underlying type, int.
                if (t.IsGenericType && t.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                    t = new System.ComponentModel.NullableConverter(t).UnderlyingType;
                tb.Columns.Add(prop.Name, t);
            }
            foreach (var item in items)
            {
                var values = new object[props.Length];
                for (var i = 0; i < props.Length; i++)
                    values[i] = props[i].GetValue(item, null);

                tb.Rows.Add(values);
            }
            return tb;
        }

        /// <summary>
        /// Returns the text before the last '(' without trimming, e.g. "194C(Contractor)" gives
        /// "194C". Unlike fnNameWithoutID, it does not check that the bracketed part is numeric.
        /// Empty input gives "".
        /// </summary>
        public static string fnSectionWithoutTaxName(string strInput)
        {
            string SectionWithoutTaxName = "";

            if (strInput.Length > 0)
            {
                if (strInput.Contains("("))
                    SectionWithoutTaxName = strInput.Substring(0, strInput.LastIndexOf('('));
                else
                    SectionWithoutTaxName = strInput;
            }
            return SectionWithoutTaxName;
        }

        /// <summary>
        /// Counterpart of fnNameWithoutID using the same rule: "Ravi (45)" gives "45", while "Ravi
        /// (0)", "Ravi (abc)" or text with no '(' gives "". A null argument throws.
        /// </summary>
        public static string fnIDWithoutName(string strInput)
        {
            string IDWithoutName = "";

            if (strInput.Contains("("))
            {
                IDWithoutName = strInput.Substring(strInput.LastIndexOf('(') + 1);

                IDWithoutName = IDWithoutName.Replace(")", "");

                IDWithoutName = (Common.ConvertToLong(IDWithoutName)) > 0 ? IDWithoutName : "";
            }

            return IDWithoutName;
        }
    }
}
