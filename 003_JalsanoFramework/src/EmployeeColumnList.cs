/*
 * Lists the employee input columns twice, in the same order: as the Column enum, whose members
 * carry a HumanReadable header text, and as the ColumnNames string array. Members take default
 * values 0 to 14, and the array has 15 entries, so casting a member to int gives the index of its
 * array entry.
 */
using Jalsano.Framework.Utils;
using System.Data.OleDb;


namespace Jalsano.Framework
{
    /// <summary>
    /// Has no instance state. ColumnNames is a public static field that is not readonly, so a
    /// reassignment or an element edit made by one caller is seen by every other reader.
    /// </summary>
    public class EmployeeColumnList
    {
        /// <summary>
        /// This enum stores the input file column names for employee information supplied my employer
        /// </summary>
        public enum Column
        {
            /// <summary>
            /// No member sets an explicit value, so each value is its position:
            /// EmployeeReferenceNumber is 0, DateofBirth is 5 and PinCode is 14.
            /// </summary>
            [HumanReadable("Employee Reference Number")]
            EmployeeReferenceNumber,
            [HumanReadable("Working Branch")]
            WorkingBranch,
            [HumanReadable("Name")]
            Name,
            [HumanReadable("PAN")]
            PAN,
            [HumanReadable("Gender")]
            Gender,
            [HumanReadable("Date of Birth")]
            DateofBirth,
            [HumanReadable("Employment From Date")]
            EmploymentFromDate,
            [HumanReadable("Employment To Date")]
            EmploymentToDate,
            [HumanReadable("Flat/Door/Block No.")]
            FlatDoorBlockNo,
            [HumanReadable("Name of Building")]
            NameOfBuilding,
            [HumanReadable("Street/Road Name")]
            StreetRoadNo,
            [HumanReadable("Area")]
            Area,
            [HumanReadable("City")]
            City,
            [HumanReadable("State")]
            State,
            [HumanReadable("Pincode")]
            PinCode,
        };

        // If any change are made to the enum, they need to be shown in the ColumnNames array
        public static string[] ColumnNames = { "Employee Reference Number", "Working Branch", "Name","PAN", "Gender", "Date of Birth"
                                               ,"Employment From Date","Employment To Date","Flat/Door/Block No.",
                                                "Name of Building","Street Road No.",  "Area", "City", "State", "Pincode"
                                                };
        
       
    }

    
}
