using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Microsoft SQL Server specific implementation of <see cref="TaxSectionDAO"/>.
    /// </summary>
    public class SqlTaxSection : TaxSectionDAO
    {
        /// <summary>
        /// Gets tax sections from the database.
        /// </summary>
        /// <returns>Collection of tax sections</returns>
        public override List<TaxSections> GetTaxSections()
        {
            // The reader is closed only after GetTaxSectionsCollection has read every row into the
            // list.
            SqlCommand sqlCommand = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GetAllTaxSections" };
            DbDataReader reader = DB.GetDataReader(sqlCommand);
            List<TaxSections> taxSectionCollection = GetTaxSectionsCollection(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            sqlCommand.Dispose();
            return taxSectionCollection;
        }

        /// <summary>
        /// Gets Form16A tax sections of the deductee's along with total tax deducted from the database.
        /// </summary>
        /// <param name="branchID">Branch id</param>
        /// <param name="formID">Form type (form24Q/ form26Q/form27Q)</param>
        /// <returns>Collection of tax sections</returns>
        public override List<TaxSections> GetForm16ATaxSections(int branchID, int formID, bool IsAuditTrial)
        {
            // IsAuditTrial travels as a bit parameter alongside the branch and form filters.
            DbCommand sqlCommand = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GetTaxSectionsForForm16A" };
            SqlParameter[] sqlParameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@ISAUDITTRIAL", IsAuditTrial)
            };
            sqlCommand.Parameters.AddRange(sqlParameters);
            DbDataReader reader = DB.GetDataReader(sqlCommand);
            List<TaxSections> taxSectionCollection = GetTaxSectionsCollection(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            sqlCommand.Dispose();
            return taxSectionCollection;
        }

        /// <summary>
        /// Gets Form16A tax sections of the deductee's along with total tax deducted from the database for reports.
        /// </summary>
        /// <param name="branchID">Branch id</param>
        /// <param name="formID">Form type (form24Q/ form26Q/form27Q)</param>
        /// <returns>Collection of tax sections</returns>
        public override List<TaxSections> GetForm16ATaxSectionsForReports(int branchID, int formID, int typeValue, int inputValue, DateTime fromdate, DateTime toDate)
        {
            SqlCommand sqlCommand = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GetTaxSectionsForForm16AReports" };
            sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            sqlCommand.Parameters.Add("@TYPEVALUE", SqlDbType.Int).Value = typeValue;
            sqlCommand.Parameters.Add("@VALUE", SqlDbType.Int).Value = inputValue;
            // A date equal to Common.DefaultDate means no bound. The parameter is left out so the
            // procedure's default applies.
            if (fromdate != Common.DefaultDate)
            {
                // SmallDateTime holds only 1900-01-01 to 2079-06-06 at minute precision, so a date
                // outside that range fails when sent.
                sqlCommand.Parameters.Add("@FROMDATE", SqlDbType.SmallDateTime).Value = fromdate;
            }


            if (toDate != Common.DefaultDate)
            {
                sqlCommand.Parameters.Add("@TODATE", SqlDbType.SmallDateTime).Value = toDate;
            }
            DbDataReader reader = DB.GetDataReader(sqlCommand);
            List<TaxSections> taxSectionCollection = GetTaxSectionsCollection(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            sqlCommand.Dispose();
            return taxSectionCollection;
        }
    }
}
