using System;
using System.Collections.Generic;
using System.Data.Common;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Base abstract class holding common method and requirement for <see cref="TaxSections"/> management.
    /// </summary>
    public abstract class TaxSectionDAO
    {
        #region Population

        /// <summary>
        /// Creates a collection of TaxSection objects.
        /// </summary>
        /// <param name="reader">DbDataReader object.</param>
        /// <returns>List of TaxSection objects.</returns>
        protected virtual List<TaxSections> GetTaxSectionsCollection(DbDataReader reader)
        {
            // The result is never null. Reading consumes the reader; the caller closes it.
            List<TaxSections> taxSectionCollection = new List<TaxSections>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    taxSectionCollection.Add(GetTaxSectionDetailFromReader(reader));
                }
            }

            return taxSectionCollection;
        }

        /// <summary>
        /// Creates an object of TaxSection object.
        /// </summary>
        /// <param name="reader">DbDataReader object.</param>
        /// <returns>TaxSection object.</returns>
        protected virtual TaxSections GetTaxSectionDetailFromReader(DbDataReader reader)
        {
            TaxSections taxSection = new TaxSections();
            // Column names must match the procedures' result sets. A DBNull in SECTIONID throws,
            // while Convert.ToString turns a DBNull text column into an empty string.
            taxSection.SectionId = Convert.ToInt32(reader["SECTIONID"]);
            taxSection.SectionName = Convert.ToString(reader["SECTIONNAME"]);
            taxSection.TaxName = Convert.ToString(reader["TAXNAME"]);
            taxSection.Description = Convert.ToString(reader["DESCRIPTION"]);
            // FORMID is read as Int16 and cast to FormType without a check, so a value the enum
            // does not define is kept as is.
            taxSection.FormType = (FormType)Convert.ToInt16(reader["FORMID"]);
            return taxSection;
        }

        #endregion

        #region Data Source Interaction

        /// <summary>
        /// Gets tax sections from the database.
        /// </summary>
        /// <returns>Collection of tax sections</returns>
        public abstract List<TaxSections> GetTaxSections();

        /// <summary>
        /// Gets Form16A tax sections of the deductee's along with total tax deducted from the database.
        /// </summary>
        /// <param name="branchID">Branch id</param>
        /// <param name="formID">Form type (form24Q/ form26Q/form27Q)</param>
        /// <returns>Collection of tax sections</returns>
        public abstract List<TaxSections> GetForm16ATaxSections(int branchID, int formID, bool IsAuditTrial);

        /// <summary>
        /// Gets Form16A tax sections of the deductee's along with total tax deducted from the database for Reports.
        /// </summary>
        /// <param name="branchID">Branch id</param>
        /// <param name="formID">Form type (form24Q/ form26Q/form27Q)</param>
        /// <returns>Collection of tax sections</returns>
        public abstract List<TaxSections> GetForm16ATaxSectionsForReports(int branchID, int formID, int typeValue, int inputValue, DateTime fromDate, DateTime toDate);

        #endregion
    }
}
