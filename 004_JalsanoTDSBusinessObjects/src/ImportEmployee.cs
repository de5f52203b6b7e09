/*
 * Extends Employee with a row number and a reference number for import and export, and adds three
 * string properties that turn the inherited salutation, gender and senior-citizen values into
 * display text and back. Getters produce the text; setters accept only exact, case-sensitive
 * strings and fall back to a default for anything else, including null.
 */
using System;

using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    [Serializable]
    public class ImportEmployee : Employee
    {

        #region Member Variables
        private int rowNo;
        private string employeeRefNo;
        #endregion Member Variables

        #region properties

        public int RowNo { get { return rowNo; } set { rowNo = value; }}

        public string TitleExport    
        {
            get
            {
                // None exports as an empty string; any other value exports as its enum member
                // name, so Salutation.Mrs becomes "Mrs" and the setter reads it back as Mrs.
                return (Salutation == Salutation.None) ? "" : Salutation.ToString();
            }
            set
            {
                // Matching is exact, so "mr", "Mr." or null all reach the default and reset the
                // salutation to None.
                switch (value)
                {
                    case "Kum":
                        Salutation = Salutation.Kum;
                        break;
                    case "Mr":
                        Salutation = Salutation.Mr;
                        break;
                    case "Mrs":
                        Salutation = Salutation.Mrs;
                        break;
                    case "Ms":
                        Salutation = Salutation.Ms;
                        break;
                    case "Shri":
                        Salutation = Salutation.Shri;
                        break;
                    case "Smt":
                        Salutation = Salutation.Smt;
                        break;
                    case "Sri":
                        Salutation = Salutation.Sri;
                        break;
                    default:
                        Salutation = Salutation.None;
                        break;
                }
            }
        }

        public string GenderExport
        {
            get
            {
                // Any Gender other than Male is written as "Female".
                return (Gender == Gender.Male) ? Convert.ToString(Gender.Male) : Convert.ToString(Gender.Female);
            }
            set
            {
                // Only the exact string "Female" sets Female; "female", "F", an empty string or
                // null all set Male.
                Gender = (value == "Female") ? Gender.Female : Gender.Male;
            }
        }
        public string SeniorCitizenExport
        {
            get
            {
                // For example, 1 gives "Senior Citizen", 2 gives "Very Senior Citizen", and 0 or
                // any other number such as 3 gives an empty string.
                switch (SeniorCitizen)
                {
                    case 0:
                        return "";
                    case 1:
                        return "Senior Citizen";
                    case 2:
                        return "Very Senior Citizen";
                }
                return "";
            }
            set
            {
                // Unrecognised text, including an empty string, sets 0, so a value of 3 exported
                // and imported again becomes 0.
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

        public string EmployeeRefNo
        {
            get { return employeeRefNo; }
            set { employeeRefNo = value; }
        }
        #endregion properties
    }
}
