/*
 * Turns an enum type into a DataTable with two columns, Value (int) and Name (string), holding one
 * row per member. One overload takes member names from Enum.GetNames. The other reads each public
 * static field by reflection. When that field carries an attribute of exactly the given type, it
 * uses the attribute's ToString() text as the name.
 */
using System;
using System.Linq;
using System.Data;
using System.Reflection;

namespace Jalsano.Framework.Utils
{
    public class EnumConvertor
    {
        public static System.Data.DataTable ToDataTable(Type type)
        {
            DataTable table = new DataTable();
            table.Columns.Add(new DataColumn("Value", typeof(int)));
            table.Columns.Add(new DataColumn("Name", typeof(string)));

            // Enum.GetNames and Enum.GetValues both sort by underlying value, so index i in one
            // matches index i in the other.
            String[] row = Enum.GetNames(type);
            Array val = Enum.GetValues(type);
            for (int i = 0; i < val.GetLength(0);i++ )
            {   DataRow r = table.NewRow();
                // The lowercase keys still find the "Name" and "Value" columns, because column
                // lookup by name falls back to a case-insensitive match.
                r["name"] = row[i];
                r["value"] = val.GetValue(i);
                table.Rows.Add(r);
            }

            return table;
        }

        public static DataTable ToDataTable(Type type, Type attributeType)
        {
            DataTable table = new DataTable();
            table.Columns.Add(new DataColumn("Value", typeof(int)));
            table.Columns.Add(new DataColumn("Name", typeof(string)));

            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.GetField);
            foreach (FieldInfo field in fields)
            {
                DataRow row = table.NewRow();
                object val = Convert.ChangeType(field.GetValue(null), type);

                // The comparison checks for the exact type, so an attribute whose class derives
                // from attributeType is not matched.
                var attrib = field.GetCustomAttributes(true).Where(a => a.GetType() == attributeType);

                row["Value"] = val;
                if (attrib.Count() > 0)
                {
                    row["Name"] = attrib.First().ToString();
                }
                else
                {
                    row["Name"] = field.GetValue(null);
                }
                table.Rows.Add(row);
            }

            return table;
        }

    }
}
