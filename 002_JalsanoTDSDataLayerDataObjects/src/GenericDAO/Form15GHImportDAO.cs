/*
 * Declares the database operations used while importing Form15GH records: lookups of detail IDs,
 * section IDs, deductor TAN, PANs and existing deductees, a uniqueness and basic-detail check, and
 * bulk updates keyed by creation date and form type. Database-specific subclasses supply the
 * abstract members, and the one shared helper turns a reader into a PAN map.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Jalsano.TDS.DataLayer.DataObjects;
using System.Data.Common;
using System.Data.SqlClient;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class Form15GHImportDAO
    {
        public abstract DataTable GetDetailIDBasedonDeducteeID(string DeducteeID, int Quarter, int FormType);
        public abstract DataTable GetSectionIDBasedonSectionName(string SectionName);
        public abstract string CheckUniqueIDNumber(string UniqueIDNumber, int FormType);
        public abstract int CheckBasicDetailForImport(int BranchID, int Quarter, int FormType);
        public abstract void UpdateAmtToIncomeAmt(DateTime CreatedDate, int FormType);
        public abstract DataTable GetDeductorTan(int Branchid, int Quarter);
        public abstract DataTable GetExistingDeductees(string branchID, string refNos);
        public abstract bool UpdateExistingDeductees(DataTable srcTable, DataTable destTable);
        public abstract Dictionary<string, string> GetAllPan();
        public abstract void GenerateUinInImport(DateTime CreatedDate, int FormType);
        public abstract void UpdateTotalNoOfForm(DateTime CreatedDate, int FormType);
        /// <summary>
        /// Maps BRANCHID to PAN for each row the reader returns. It reads the reader to the end but
        /// leaves it open for the caller to close. A null reader gives an empty map, and a repeated
        /// BRANCHID makes Dictionary.Add throw ArgumentException.
        /// </summary>
        protected virtual Dictionary<string, string> GetPan(DbDataReader reader)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    dict.Add(Convert.ToString(reader["BRANCHID"]), Convert.ToString(reader["PAN"]));
                }
            }
            return dict;
        }
    }
}
