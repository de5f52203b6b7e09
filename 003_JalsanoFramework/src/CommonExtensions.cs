using System.Collections.Generic;
using System.Data;

namespace Jalsano.Framework {
    /// <summary>
    /// Lets the Common helpers be called on the value itself, as in value.ConvertToString().
    /// They are kept apart from Common so that files importing Common with "using static" still
    /// call them by their plain names.
    /// </summary>
    public static class CommonExtensions {
        public static string ConvertToString(this object objValue) {
            return Common.ConvertToString(objValue);
        }

        public static int ConvertToInt(this object objValue) {
            return Common.ConvertToInt(objValue);
        }

        public static DataTable ToNullDataTable<T>(this IEnumerable<T> items) {
            return Common.ToNullDataTable(items);
        }
    }
}
