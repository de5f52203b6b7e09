/*
 * Defines the branch and user sheet's headings twice: as a string array and as an enum whose
 * members carry the same headings through HumanReadable attributes.
 */
using Jalsano.Framework.Utils;

namespace Jalsano.Framework
{
    public class BranchAndUserList
    {
        /// <summary>
        /// Eight headings in column order. Casting a Column value to int gives its index here, for
        /// example (int)Column.UserName is 5 and ColumnNames[5] is "User Name".
        /// </summary>
        public static string[] ColumnNames = { 
                                    "Branch Name",
                                    "Branch Code.",
                                    "Parent Branch Name",  
                                    "Parent Branch Code",
                                    "Is Zonal/Regional Office",
                                    "User Name",
                                    "Password",
                                    "Is Branch Admin" 
                                            };
 
        #region Enums

        /// <summary>
        /// Members take the default ordinals 0 to 7 in declaration order. Inserting or reordering
        /// one here must be mirrored in ColumnNames to keep the indexes aligned.
        /// </summary>
        public enum Column
        {
            [HumanReadable("Branch Name")]
            BranchName,
            [HumanReadable("Branch Code")]
            BranchCode,
            [HumanReadable("Parent Branch Name")]
            ParentBranchName,
            [HumanReadable("Parent Branch Code")]
            ParentBranchCode,
            [HumanReadable("Is Zonal/Regional Office")]
            IsZonalRegionalOffice,
            [HumanReadable("User Name")]
            UserName,
            [HumanReadable("Password")]
            Password,
            [HumanReadable("Is Branch Admin")]
            IsBranchAdmin
        }

        #endregion
    }
}
