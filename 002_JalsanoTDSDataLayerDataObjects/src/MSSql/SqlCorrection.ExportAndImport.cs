/*
 * Provides SQL Server data access for TDS correction returns. Each method builds a
 * stored-procedure SqlCommand, adds its arguments as parameters and runs it through DB. A method
 * hands back one of three results: the first result table, a scalar converted to int or bool, or a
 * list that a reader-mapping helper builds. The two export methods wrap the bulk export lists in
 * ImportExportForm26 or ImportExportForm24 objects. GetCorrDeductee_For_Deduction also removes
 * duplicate rows in memory with LINQ. The methods do not call each other apart from the export
 * wrappers, so callers need no particular call order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects.EReturn;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public partial class SqlCorrection : CorrectionDAO
    {
        #region correction form
        #region Delegate for correction details
        /// <summary>
        /// Runs the deductee procedure and then reduces the rows to one per distinct combination of
        /// deductee columns, so rows that differ only in columns left out of the key come back
        /// once. The set of key columns depends on IsNonEmployee, and the type of the CODE column
        /// read depends on AllEmployee.
        /// </summary>
        public override DataTable GetCorrDeductee_For_Deduction(int branchID, int formID, int quarter, bool IsNonEmployee, bool AllEmployee, string pancommaseperated)
        {
            DataTable dt = new DataTable();

            var cmd = new SqlCommand { CommandText = "USP_TDS_GetCorrDeductees_For_Deduction", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@ISNONEMPLOYEE", IsNonEmployee));
            cmd.Parameters.Add(new SqlParameter("@ALLEMP", AllEmployee));
            // @ALLPAN is added only when the string has at least one character, so an empty string
            // leaves the parameter out of the call entirely.
            if (pancommaseperated.Length > 0)
                cmd.Parameters.Add(new SqlParameter("@ALLPAN", pancommaseperated));
            dt = DB.GetDataSet(cmd).Tables[0];

            #region Employees

            if (IsNonEmployee)
            {
                // Grouping on an anonymous type of all kept columns and then projecting the keys
                // acts as a DISTINCT over those seven columns. For example, two rows with equal
                // SLNO, NAME, PAN, PAN1, PANREFERENCE, CODE and DEDUCTEEID become one. CODE is
                // read as int? and cast to short when AllEmployee is set, and read as short?
                // otherwise, so the read must match the column type the procedure returns. A null
                // CODE throws at .Value.
                var z = dt.AsEnumerable().GroupBy(dd => new
                {
                    SLNO = dd.Field<int?>("SLNO"),
                    NAME = dd.Field<string>("NAME"),
                    PAN = dd.Field<string>("PAN"),
                    PAN1 = dd.Field<string>("PAN1"),
                    PANREFERENCE = dd.Field<string>("PANREFERENCE").ConvertToString(),
                    CODE = AllEmployee ? (short)dd.Field<int?>("CODE").Value : dd.Field<short?>("CODE").Value,
                    DEDUCTEEID = dd.Field<int?>("DEDUCTEEID")
                }).Select(g => new { g.Key.SLNO, g.Key.NAME, g.Key.PAN, g.Key.PAN1, g.Key.PANREFERENCE, g.Key.CODE, g.Key.DEDUCTEEID }).ToList();
                // Replaces the procedure's table with a table built from the distinct list, so
                // only the seven key columns survive.
                dt = z.ToNullDataTable();
            }

            #endregion

            #region NonEmployees
            else
            {
                // This branch adds GENDER and ISSENIORCITIZEN to the distinct key. Rows for the
                // same deductee that differ in either value therefore stay separate. CODE is read
                // as int? here whatever AllEmployee is.
                var z = dt.AsEnumerable().GroupBy(dd => new
                {
                    SLNO = dd.Field<int?>("SLNO"),
                    NAME = dd.Field<string>("NAME"),
                    PAN = dd.Field<string>("PAN"),
                    PAN1 = dd.Field<string>("PAN1"),
                    PANREFERENCE = dd.Field<string>("PANREFERENCE").ConvertToString(),
                    CODE = (short)dd.Field<int?>("CODE").Value, 
                    DEDUCTEEID = dd.Field<int?>("DEDUCTEEID"),
                    GENDER = dd.Field<string>("GENDER"),
                    ISSENIORCITIZEN = dd.Field<short?>("ISSENIORCITIZEN")
                }).Select(g => new { g.Key.SLNO, g.Key.NAME, g.Key.PAN, g.Key.PAN1, g.Key.PANREFERENCE, g.Key.CODE, g.Key.DEDUCTEEID, g.Key.GENDER, g.Key.ISSENIORCITIZEN }).ToList();
                // The resulting table carries nine columns, the seven shared ones plus GENDER and
                // ISSENIORCITIZEN.
                dt = z.ToNullDataTable();
            }

            #endregion

            return dt;
        }

        /// <summary>
        /// Looks up a numeric country code by name. The scalar goes through Convert.ToInt32, so a
        /// null result becomes 0, while a non-numeric value throws.
        /// </summary>
        public override int Get_Country_Code(string Country_Name)
        {
            var cmd = new SqlCommand { CommandText = "USP_TDS_GETCOUNTRYCODE", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@COUNTRY_NAME", Country_Name));
            int Countrycode = Convert.ToInt32(DB.ExecuteScalar(cmd));
            return Countrycode;
        }
        #endregion

        #region ForAllForms
        /// <summary>
        /// Returns the first result table unchanged. The procedure is filtered by branch, form and
        /// quarter only.
        /// </summary>
        public override DataTable GetCorrDedFor15G15HCertNo(int branchId, int formId, int quarter)
       {
        var cmd = new SqlCommand { CommandText = "USP_TDS_GetCorrDedFor15GOr15HCert", CommandType = CommandType.StoredProcedure };
    cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
    cmd.Parameters.Add(new SqlParameter("@FORMID", formId));
    cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
    return DB.GetDataSet(cmd).Tables[0];
}
        public override DataTable GetCorrNonEmployees_Simple(int branchID, int formID, int quarter, string prefixText, int count)
        {
            DataTable dt = new DataTable();
            var cmd = new SqlCommand { CommandText = "USP_TDS_GetCorrNonEmps", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
            cmd.Parameters.Add(new SqlParameter("@RECORDCOUNT", count));
            dt = DB.GetDataSet(cmd).Tables[0];
            return dt;
        }

        public override DataTable GetDeductioneReturnID(int branchID, int formID, int quarter, int correctionStatus, string deductionserialnoseperated)
        {
            DataTable dt;
            var cmd = new SqlCommand { CommandText = "USP_TDS_GETDEDUCTIONERETURNID", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@CORRECTIONSTATUS", correctionStatus));
            cmd.Parameters.Add(new SqlParameter("@DEDUCTIONSERIALNO", deductionserialnoseperated));
            dt = DB.GetDataSet(cmd).Tables[0];
            return dt;
        }

        public override DataTable GetChallaneReturnID(int branchID, int formID, int quarter, int correctionStatus, string deductionserialnoseperated)
        {
            DataTable dt;
            var cmd = new SqlCommand { CommandText = "USP_TDS_GETCHALLANERETURNID", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@CORRECTIONSTATUS", correctionStatus));
            cmd.Parameters.Add(new SqlParameter("@CHALLANSERIALNO", deductionserialnoseperated));
            dt = DB.GetDataSet(cmd).Tables[0];
            return dt;
        }
        #endregion


        #region Export Form26
        /// <summary>
        /// Fills only DeductionsForm26 on the returned object. All filtering arguments, including
        /// correctionStatus, are forwarded to GetBulkCorrExportDetails.
        /// </summary>
        public override ImportExportForm26 ExportForm26(int branchID, int formID, int quarter,string updateItems, int correctionStatus)
        {
            var bIOForm26 = new ImportExportForm26();
            bIOForm26.DeductionsForm26 = GetBulkCorrExportDetails(branchID, formID, quarter, updateItems, correctionStatus);
            return bIOForm26;
        }
        #endregion

        #region Export Form24

        /// <summary>
        /// Fills only DeductionsForm24. Unlike the Form 26 path, no correction status is passed on.
        /// </summary>
        public override ImportExportForm24 ExportForm24(int branchID, int formID, int quarter, string updateItems)
        {
            var bIOForm24 = new ImportExportForm24();
            bIOForm24.DeductionsForm24 = GetBulkForm24CorrExportDetails(branchID, formID, quarter, updateItems);
            return bIOForm24;
        }

        /// <summary>
        /// Builds the bulk export command and hands the open data reader to
        /// GetBulkCorrExportFromReader. This method does not close the reader itself; mapping the
        /// rows and ending the reader are left to that helper.
        /// </summary>
        public override List<DeductionForm26> GetBulkCorrExportDetails(int branchID, int formID, int quarter, string updateItems, int correctionStatus)
        {
            var cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_CORRBULKEXPORT_01" };
            var cmdParams = new SqlParameter[]
						  	{
						  		new SqlParameter("@BRANCHID", branchID),
                                                new SqlParameter("@QUARTER",quarter),
                                                new SqlParameter("@FORMID",formID),
						  		new SqlParameter("@UPDATEITEMS", updateItems),
						  	    new SqlParameter("@CORRECTIONSTATUS",correctionStatus)
						  	};
            cmd.Parameters.AddRange(cmdParams);
            return GetBulkCorrExportFromReader(DB.GetDataReader(cmd));
        }

        #endregion

        #region TDSCorrDeducteeExport

        public override DataTable GetSalaryCorrBulkExport(int branchID, string updateItems)
        {
            DataTable dt = new DataTable();
            var cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_SALARYCORRBULKEXPORT_01" };
            var cmdParams = new SqlParameter[]
						  	{
						  		new SqlParameter("@BRANCHID", branchID),
						  		new SqlParameter("@UPDATEITEMS", updateItems)
						  	};
            cmd.Parameters.AddRange(cmdParams);
            dt = DB.GetDataSet(cmd).Tables[0];
            return dt;

        }


        #endregion

        #region Correction Import
        /// <summary>
        /// Deletes salary detail rows for the given deductee serial numbers. It reports true only
        /// when the scalar returned by the procedure converts to a number above zero: a result of 3
        /// gives true, while 0 gives false.
        /// </summary>
        public override bool DeleteExistingCorrsalaryDetail(int branchID, string existingSerialNos)
        {
            bool returnBool = false;
            var cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_DELETEEXISTINGCORRSALARYDETAIL" };
            var cmdParams = new SqlParameter[]
						  	{
						  		new SqlParameter("@BRANCHID", branchID),
						  		new SqlParameter("@DEDUCTEESERIALNOS",existingSerialNos)
						  	};
            cmd.Parameters.AddRange(cmdParams);
            returnBool = DB.ExecuteScalar(cmd).ConvertToInt() > 0;
            cmd.Dispose();
            return returnBool;
        }
        public override DataTable GetcorrSalaryDetail(int branchID, string ExistingSlNo, string DeducteIds)
        {
            DataTable dt = new DataTable();
            var cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_CORRSALALRYDETAIL" };
            var cmdParams = new SqlParameter[]
						  	{
						  		new SqlParameter("@BRANCHID", branchID),
                                                new SqlParameter("@DEDUCTEESERIALNOS",ExistingSlNo),
                                                new SqlParameter("@DEDUCTEEIDS",DeducteIds)
						  	};
            cmd.Parameters.AddRange(cmdParams);
            dt = DB.GetDataSet(cmd).Tables[0];
            return dt;
        }
        /// <summary>
        /// Returns the highest correction deductee serial number for a branch.
        /// </summary>
        public override int GetMaxCorrDeducteeSlno(int branchID)
        {
            var cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GETMAXCORRDEDUCTEESERIALNO" };
            var cmdParams = new SqlParameter[]
        						  	{
        						  		new SqlParameter("@BRANCHID", branchID)

        						  	};
            cmd.Parameters.AddRange(cmdParams);
            // Any exception, whether from running the command or from Convert.ToInt32 on a DBNull
            // result, is swallowed and turned into 0. A caller cannot tell a real maximum of 0
            // from a failed lookup.
            try
            { return Convert.ToInt32(DB.ExecuteScalar(cmd)); }
            catch
            { return 0; }
        }
        public override DataTable GetNewCorrDeducteeDetail(int branchID, int formID, int quarter, bool IsNonemployee, bool IsTrue, string allPan)
        {
            var cmd = new SqlCommand { CommandText = "USP_TDS_NEWGETCORRDEDUCTEEDETAIL", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@ISNONEMPLOYEE", IsNonemployee));
            cmd.Parameters.Add(new SqlParameter("@ISTRUE", IsTrue));
            cmd.Parameters.Add(new SqlParameter("@ALLPAN", allPan));
            var dt = DB.GetDataSet(cmd).Tables[0];
            return dt;
        }
        /// <summary>
        /// Turns the procedure's reader into a list of serial numbers through
        /// GetUpdatedCorrEmployeeSlnoListFromReader. That helper receives the open reader directly.
        /// </summary>
        public override List<int> GetUpdatedCorrEmployeeSlnoList(int branchID, int formID, int quarter)
        {
            var cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GETUPDATEDCORREMPLOYEESLNOSLIST",
                CommandType = CommandType.StoredProcedure
            };
            var cmdParams = new[]
						  	{
						  		new SqlParameter("@BRANCHID", branchID),
                                                new SqlParameter("@FORMID", formID),
                                                new SqlParameter("@QUARTER", quarter)


						  	};
            cmd.Parameters.AddRange(cmdParams);
            var dr = DB.GetDataReader(cmd);
            var list = GetUpdatedCorrEmployeeSlnoListFromReader(dr);
            return list;
        }

        public override DataTable GetExistingCorrEmpDedSerNos(int branchID, int formID, int quarter, int SerialNo_From)
		{
			var command = new SqlCommand
			{
				CommandText = "USP_TDS_GetExistingCorrEmpDedSerNos",
				CommandType = CommandType.StoredProcedure
			};

			var cmdParams = new[]
						  	{
						  		new SqlParameter("@BRANCHID", branchID),
						  		new SqlParameter("@FORMID", formID),
                                                new SqlParameter("@QUARTER", quarter),
                                                new SqlParameter("@SERIALNO_FROM",SerialNo_From)
						  	};

			command.Parameters.AddRange(cmdParams);
			command.Dispose();

			return DB.GetDataSet(command).Tables[0];
		}
        
        #endregion
        /// <summary>
        /// Maps challan serial-number rows into eReturnChallan objects through
        /// GetCorrChallanDetailsFromReader, then releases the reader and the command.
        /// </summary>
        public override List<eReturnChallan> GetCorrChallanSlNos(int branchID, int formID, int quarter)
        {
            List<eReturnChallan> lstChallan = null;

            var command = new SqlCommand
                              {
                                  CommandText = "USP_TDS_GETCORRCHALLANSLNOS",
                                  CommandType = CommandType.StoredProcedure
                              };
            var cmdParams = new[]
						  	{
						  		new SqlParameter("@BRANCHID", branchID),
						  		new SqlParameter("@FORMID", formID),
                                                new SqlParameter("@QUARTER",quarter)
						  	};
            command.Parameters.AddRange(cmdParams);
            DbDataReader dr = DB.GetDataReader(command);
            lstChallan = GetCorrChallanDetailsFromReader(dr);

            // The reader is closed only after the helper has finished reading from it. The null
            // check covers a reader that DB may not have returned.
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            command.Dispose();
            return lstChallan;
        }
        #endregion
    }
}
