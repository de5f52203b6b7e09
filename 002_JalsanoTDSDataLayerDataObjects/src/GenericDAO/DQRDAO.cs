/*
 * Declares the data-access contract for DQR checks. Subclasses implement the abstract queries,
 * most of them keyed by branch, form and quarter. GetTableFromList is shared code that turns any
 * list of objects into a DataTable by reflection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class DQRDAO
    {

        public abstract List<Deduction> GetDQRDeductions(Int32 branchID, Int16 form, Int16 quarter);

        public abstract List<Challan> GetChallansForDQR(Int32 branchID, Int16 form, Int16 quarter);

        public abstract List<NonEmployee> GetDeducteeCodeMisMatch(Int32 branchID);

        public abstract List<Deduction> GetPANpercRecords(Int32 branchID, Int16 form, Int16 quarter);

        public abstract List<Deduction> GetTransRecords(Int32 branchID, Int16 form, Int16 quarter);

        public abstract DataTable GetQ4SalaryDetails(Int32 branchID);

        public abstract List<Employee> GetNoSalaryEmployees(Int32 branchID);

        /// <summary>
        /// Adds one column per public property of type, named and typed after it, then one row per
        /// list item. For example, a type with Id (int) and Name (string) and a two-item list gives
        /// a table named after the type with two columns and two rows. An empty list gives the
        /// columns and no rows.
        /// </summary>
        public virtual DataTable GetTableFromList(Type type, System.Collections.IList list)
        {

            DataTable dt = new DataTable(type.Name);
            foreach (PropertyInfo pi in type.GetProperties())
            {

                dt.Columns.Add(new DataColumn(pi.Name, pi.PropertyType));

            }
            PropertyInfo[] propertyInfoArr = type.GetProperties();

            foreach (object row in list)
            {
                DataRow dr = dt.NewRow();
                foreach (PropertyInfo propertyInfo in propertyInfoArr)
                {
                    dr[propertyInfo.Name] = propertyInfo.GetValue(row, null);
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }
    }
}
