/*
 * Reads and writes deduction correction data in SQL Server through stored procedures: employee
 * lookups, deductee and deduction lists, challan and export lists, filtered counts, and bulk
 * writes. Most read methods follow the same sequence: build a stored-procedure command, get a
 * reader or scalar from DB, map rows with the class's collection helpers, close the reader, then
 * dispose the command. Several methods choose between a Form 24 procedure and a Form 26/27
 * procedure by comparing formID with FormType.Form24. Count methods such as
 * GetUpdatedDeductionDetailsBulkUpdateCount make the same choice as their list method, so a caller
 * can page a list and size it. CorrImportExcel and CreateAllExistingRecords instead open
 * DB.Connection, run inside one SqlTransaction, roll back on any exception and report success as a
 * bool rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using System.Data.Common;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public partial class SqlCorrection : CorrectionDAO
    {
        /// <summary>
        /// Gets the employee for correction.
        /// </summary>
        /// <param name="branchID">The branch id.</param>
        /// <param name="formID">The form id.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="prefixText">The prefix text.</param>
        /// <param name="count">The count.</param>
        /// <returns></returns>
        public override List<string> GetCorrEmployees(int branchID, int formID, int quarter, string prefixText, int count)
        {
            List<string> employees = null;
            // No connection is set on the command; it is handed to DB.GetDataReader, which runs
            // it.
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetCorrEmps";
            cmd.CommandType = CommandType.StoredProcedure;

            // prefixText and count go to @PREFIXTEXT and @RECORDCOUNT unchanged. This method
            // applies no prefix matching or row limit of its own, so both values act only through
            // USP_TDS_GetCorrEmps.
            SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@FORMID", formID),
                    new SqlParameter("@QUARTER", quarter),
                    new SqlParameter("@PREFIXTEXT", prefixText),
                    new SqlParameter("@RECORDCOUNT", count)
                };

            cmd.Parameters.AddRange(parameters);

            //Get the collection of employees.
            DbDataReader dr = DB.GetDataReader(cmd);
            // GetEmployeesCollection is called even when the reader is null. The null test below
            // guards only the close and dispose calls, not the mapping.
            employees = GetEmployeesCollection(dr);

            // The reader is closed and disposed before the command is disposed, so the command is
            // not released while a reader on it is still open.
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }

            cmd.Dispose();

            return employees;
        }

        /// <summary>
        /// Gets the updated deds count.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="updateItems"></param>
        /// <param name="deleteItems"></param>
        /// <param name="excludedItems"></param>
        /// <param name="unlinkeddedItems"></param>
        /// <param name="serialNo">The serial no.</param>
        /// <param name="name">The name.</param>
        /// <param name="pan">The pan.</param>
        /// <param name="sectionID">The section ID.</param>
        /// <param name="amtFrom">The amt from.</param>
        /// <param name="amtTo">The amt to.</param>
        /// <param name="paidDateFrom">The paid date from.</param>
        /// <param name="paidDateTo">The paid date to.</param>
        /// <param name="taxAmtFrom">The tax amt from.</param>
        /// <param name="taxAmtTo">The tax amt to.</param>
        /// <param name="taxDateFrom">The tax date from.</param>
        /// <param name="taxDateTo">The tax date to.</param>
        /// <param name="nonDedReason">The non ded reason.</param>
        /// <returns></returns>
        public override int GetUpdatedDedsCount(int branchID, int formID, int quarter, string updateItems,
            string deleteItems, string excludedItems, string unlinkeddedItems, int serialNo, string name, int pan, string sectionID, double amtFrom,
            double amtTo, DateTime paidDateFrom, DateTime paidDateTo, double taxAmtFrom, double taxAmtTo, 
            DateTime taxDateFrom, DateTime taxDateTo, int nonDedReason)
        {
            // Stays 0 only if the scalar converts to 0. The procedure's single scalar is the only
            // source of the result.
            int count = 0;
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            // Example: formID equal to (int)FormType.Form24 runs
            // USP_TDS_GetForm24UpdatedDedsCount. Any other value, including one that matches no
            // FormType member, runs USP_TDS_GetForm2627UpdatedDedsCount with the same parameter
            // set.
            cmd.CommandText = (formID == (int)FormType.Form24 ?
                    "USP_TDS_GetForm24UpdatedDedsCount" : "USP_TDS_GetForm2627UpdatedDedsCount");
            // Every numeric and text filter is always added, even when it is zero or empty. Only
            // the four date filters below can be absent, so the procedure receives the caller's
            // value for the others exactly as passed.
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            // Each item list travels as one VarChar value, exactly as the caller built it. Nothing
            // here splits, counts or validates the items.
            cmd.Parameters.Add("@UPDATEITEMS", SqlDbType.VarChar).Value = updateItems;
            cmd.Parameters.Add("@DELETEITEMS", SqlDbType.VarChar).Value = deleteItems;
            cmd.Parameters.Add("@EXCLUDEDITEMS", SqlDbType.VarChar).Value = excludedItems;
            cmd.Parameters.Add("@UNLINKEDDEDITEMS", SqlDbType.VarChar).Value = unlinkeddedItems;
            cmd.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            cmd.Parameters.Add("@SECTIONID", SqlDbType.VarChar).Value = sectionID;
            cmd.Parameters.Add("@SERIALNO", SqlDbType.VarChar).Value = serialNo;
            // amtFrom, amtTo, taxAmtFrom and taxAmtTo are doubles. They are assigned to Decimal
            // parameters, and ADO.NET converts them when the command runs.
            cmd.Parameters.Add("@AMTFROM", SqlDbType.Decimal).Value = amtFrom;
            cmd.Parameters.Add("@AMTTO", SqlDbType.Decimal).Value = amtTo;
            cmd.Parameters.Add("@PAN", SqlDbType.Int).Value = pan;
            cmd.Parameters.Add("@NONDEDREASON", SqlDbType.Int).Value = nonDedReason;
            // A date equal to Common.DefaultDate means unset, and its parameter is left off the
            // command. Example: paidDateFrom = DefaultDate with paidDateTo set sends only
            // @PAIDDATETO, and @PAIDDATEFROM is not supplied at all.
            if (paidDateFrom != Common.DefaultDate)
                cmd.Parameters.Add("@PAIDDATEFROM", SqlDbType.SmallDateTime).Value = paidDateFrom;
            if (paidDateTo != Common.DefaultDate)
                cmd.Parameters.Add("@PAIDDATETO", SqlDbType.SmallDateTime).Value = paidDateTo;
            cmd.Parameters.Add("@TAXAMTFROM", SqlDbType.Decimal).Value = taxAmtFrom;
            cmd.Parameters.Add("@TAXAMTTO", SqlDbType.Decimal).Value = taxAmtTo;
            // The tax dates follow the same unset rule as the paid dates. Each of the four dates
            // is checked on its own, so any mix of supplied and missing bounds is possible.
            if (taxDateFrom != Common.DefaultDate)
                cmd.Parameters.Add("@TAXDATEFROM", SqlDbType.SmallDateTime).Value = taxDateFrom;
            if (taxDateTo != Common.DefaultDate)
                cmd.Parameters.Add("@TAXDATETO", SqlDbType.SmallDateTime).Value = taxDateTo;

            // Common.ConvertToInt turns the procedure's single scalar into the count. The command
            // is disposed after the scalar has been read.
            count = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return count;
        }

        /// <summary>
        /// Removes the deduction detail for correction. It will either delete DeductionCorr record or Update the record
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="deductionSlNo"></param>
        /// <param name="challanEreturnID"></param>
        /// <param name="correctionStatus"></param>
        /// <returns></returns>
        public override int RemoveCorrDeductionDetail(int branchID, int formID, int quarter, int deductionSlNo, int challanEreturnID, int correctionStatus)
        {
            // CheckChallanAmount runs first, with zeros for its other numeric arguments. A result
            // of -2 is returned straight away and no removal command is built. Any other result
            // lets the removal go ahead.
            if (CheckChallanAmount(branchID, formID, quarter, deductionSlNo, 0, challanEreturnID, 0, 0, correctionStatus) == -2)
                return -2;

            // There are three possible outcomes: -2 from the check above, 1 when the procedure
            // reports at least one affected row, and -1 otherwise.
            int result = -1;
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_RemoveCorrDeductionDetail";
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter[] parameters = new SqlParameter[]
                {
                     new SqlParameter("@BRANCHID", branchID),
                     new SqlParameter("@FORMID", formID),
                     new SqlParameter("@QUARTER", quarter),
                     new SqlParameter("@DEDUCTIONSLNO", deductionSlNo),
                     new SqlParameter("@CHALLANERETURNID", challanEreturnID),
                     new SqlParameter("@CORRSTATUS", correctionStatus)
                };

            cmd.Parameters.AddRange(parameters);
            // Only a positive count from DB.ExecuteNonQuery sets 1. Zero or a negative count
            // leaves -1. A delete and an update of a single row both return 1, so callers cannot
            // tell them apart by the result.
            if (DB.ExecuteNonQuery(cmd) > 0)
                result = 1;

            cmd.Dispose();
            return result;
        }

        /// <summary>
        /// Gets the C3 dedcuction details.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="financialYear"></param>
        /// <returns></returns>
        public override List<eReturnDeductee> GetC3DedcuctionDetails(int branchID,
            short formID, short quarter, int financialYear)
        {
            List<eReturnDeductee> deductions = null;
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetC3DeductionDetails";
            cmd.CommandType = CommandType.StoredProcedure;
            // formID and quarter arrive as short and are sent as Int parameters. financialYear is
            // not a command parameter.
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;

            // This reader comes from the DB.GetDataReader overload that also takes financialYear,
            // unlike the two-argument calls used elsewhere in this class.
            DbDataReader dr = DB.GetDataReader(cmd,financialYear);
            // GetDeductionCollection maps rows into eReturnDeductee objects. The same mapper
            // serves the C5, C9 and bulk update and delete lists.
            deductions = GetDeductionCollection(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }

            cmd.Dispose();
            return deductions;
        }

        /// <summary>
        /// Gets the C5 deduction details.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="financialYear"></param>
        /// <returns></returns>
        public override List<eReturnDeductee> GetC5DeductionDetails(int branchID,
            short formID, short quarter, int financialYear)
        {
            List<eReturnDeductee> deductions = null;
            SqlCommand cmd = new SqlCommand();
            // Same sequence as GetC3DedcuctionDetails, including the financialYear overload. Only
            // the procedure name differs.
            cmd.CommandText = "USP_TDS_GetC5DeductionDetails";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;

            DbDataReader dr = DB.GetDataReader(cmd,financialYear);
            deductions = GetDeductionCollection(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }

            cmd.Dispose();
            return deductions;
        }

        /// <summary>
        /// Gets the C9 dedcuction details.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="financialYear"></param>
        /// <returns></returns>
        public override List<eReturnDeductee> GetC9DedcuctionDetails(int branchID,
            short formID, short quarter, int financialYear)
        {
            List<eReturnDeductee> deductions = null;
            SqlCommand cmd = new SqlCommand();
            // Same sequence as the C3 and C5 readers. Only the procedure name differs.
            cmd.CommandText = "USP_TDS_GetC9DeductionDetails";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;

            DbDataReader dr = DB.GetDataReader(cmd,financialYear);
            deductions = GetDeductionCollection(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }

            cmd.Dispose();
            return deductions;
        }

        /// <summary>
        /// Shows the excluded deduction details.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="sectionID">The section ID.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public override List<Deduction> ShowExcludedDeductionDetails(int pageIndex, int pageSize,
            int branchID, int formID, int quarter, int sectionID, string name)
        {
            List<Deduction> deductions = null;
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_ShowExcludedDedDetails";
            cmd.CommandType = CommandType.StoredProcedure;
            // pageIndex is sent as @STARTROW without conversion. Whatever row or page arithmetic
            // applies, this method does none, so the caller's value reaches the procedure as is.
            SqlParameter[] parameters = new SqlParameter[]
               {   
                  new SqlParameter ("@STARTROW" ,pageIndex),
                  new SqlParameter ("@PAGESIZE" ,pageSize),
                  new SqlParameter("@BRANCHID", branchID),
                  new SqlParameter("@FORMID", formID),
                  new SqlParameter("@QUARTER", quarter),
                  new SqlParameter("@SECTIONID", sectionID),
                  new SqlParameter("@NAME", name)
               };
            cmd.Parameters.AddRange(parameters);

            DbDataReader dr = DB.GetDataReader(cmd);
            // GetDeductionsCollection (plural) builds Deduction objects, not the eReturnDeductee
            // objects that GetDeductionCollection returns elsewhere in this class.
            deductions = GetDeductionsCollection(dr);

            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }

            cmd.Dispose();
            return deductions;
        }

        /// <summary>
        ///Shows the unlinked deduction details.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public override List<Deduction> ShowUnlinkedDeductionDetails(int branchID,
            int formID, int quarter)
        {
            List<Deduction> deductions = null;
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetUnlinkedDeductionForCorr";
            cmd.CommandType = CommandType.StoredProcedure;
            // Only branch, form and quarter are sent. There is no paging or name filter, so the
            // whole unlinked set for that quarter comes back in one list.
            SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter ("@BRANCHID" ,branchID),
                    new SqlParameter ("@FORMID" ,formID),
                    new SqlParameter("@QUARTER", quarter)
                };
            cmd.Parameters.AddRange(parameters);

            DbDataReader dr = DB.GetDataReader(cmd);
            // Rows are mapped with GetUnlinkDeductionsCollection, the unlinked-specific mapper,
            // into Deduction objects.
            deductions = GetUnlinkDeductionsCollection(dr);

            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }

            cmd.Dispose();
            return deductions;
        }

        /// <summary>
        /// Gets the excluded deduction details count.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="sectionID">The section ID.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public override int GetExcludedDeductionDetailsCount(int branchID, 
            int formID, int quarter,int sectionID, string name)
        {
            int count = 0;
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetExcludedDedDetailsCount";
            cmd.CommandType = CommandType.StoredProcedure;
            // These are the same branch, form, quarter, section and name filters as
            // ShowExcludedDeductionDetails, without the paging pair. Passing identical values to
            // both gives a page and its total.
            SqlParameter[] parameters = new SqlParameter[]
               {
                  new SqlParameter("@BRANCHID", branchID),
                  new SqlParameter("@FORMID", formID),
                  new SqlParameter("@QUARTER", quarter),
                  new SqlParameter("@SECTIONID", sectionID),
                  new SqlParameter("@NAME", name)
               };
            cmd.Parameters.AddRange(parameters);

            count = Common.ConvertToInt(DB.ExecuteScalar(cmd));

            cmd.Dispose();
            return count;
        }

        /// <summary>
        /// Gets the excluded deduction detail.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="deductionSlNo">The deduction sl no.</param>
        /// <returns></returns>
        public override eReturnDeductee GetExcludedDeductionDetail(int branchID, int formID,
          int quarter, int deductionSlNo)
        {
            eReturnDeductee deduction = null;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetExcludedDeductionDetail";
            SqlParameter[] parameters = new SqlParameter[]
                {   
                    new SqlParameter("@BRANCHID", branchID),
                     new SqlParameter("@FORMID", formID),
                     new SqlParameter("@QUARTER", quarter),
                     new SqlParameter("@DEDUCTIONSLNO", deductionSlNo)
                };
            cmd.Parameters.AddRange(parameters);
            DbDataReader dr = DB.GetDataReader(cmd);
            // Only the first row is read, and any further rows are ignored. With no row, or a null
            // reader, deduction stays null and null is returned.
            if (dr != null && dr.Read())
            {
                deduction = GetDeductionDetail(dr);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return deduction;
        }

        /// <summary>
        /// Gets the unlinked deductions.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="deductionSlNo">The deduction sl no.</param>
        /// <returns></returns>
        public override eReturnDeductee GetUnlinkedDeductions(int branchID, 
            int formID, int quarter, int deductionSlNo)
        {
            eReturnDeductee deduction = null;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetUnlinkedDeductionOnEditForCorr";
            SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter ("@BRANCHID" ,branchID),
                     new SqlParameter ("@FORMID" ,formID),
                     new SqlParameter("@QUARTER", quarter),
                     new SqlParameter("@DEDUCTIONSLNO", deductionSlNo)
                };
            cmd.Parameters.AddRange(parameters);
            DbDataReader dr = DB.GetDataReader(cmd);
            // The single-row rule is the same as in GetExcludedDeductionDetail, but the row is
            // mapped with GetDeductionDetailUnlinked and read from the on-edit unlinked procedure.
            if (dr != null && dr.Read())
            {
                deduction = GetDeductionDetailUnlinked(dr);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return deduction;
        }

        /// <summary>
        /// Gets the updated deduction details bulk update.
        /// </summary>
        /// <param name="startRow">The start row.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="deleteItems">The delete items.</param>
        /// <returns></returns>
        public override List<eReturnDeductee> GetUpdatedDeductionDetailsBulkUpdate(
                 int startRow, int pageSize, int branchID,int formID, int quarter,
               string updateItems, string deleteItems)
        {
           
            List<eReturnDeductee> deductions = null;
            DbCommand cmd = new SqlCommand();
            // Form 24 runs USP_TDS_GetForm24CorrUpdatedDeductions, and every other formID runs the
            // Form 26/27 update-delete bulk procedure. Both receive the same seven parameters,
            // including both item lists.
            cmd.CommandText = (formID == (int)FormType.Form24 ?
                  "USP_TDS_GetForm24CorrUpdatedDeductions" : "USP_TDS_GetForm2627UpdatedDeductionsUpdateDeleteBulk");
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter[] parameters = new SqlParameter[]
                   {   
                           new SqlParameter ("@STARTROW", startRow),
                           new SqlParameter ("@PAGESIZE", pageSize),
                           new SqlParameter ("BRANCHID", branchID),
                           new SqlParameter ("@FORMID", formID),
                           new SqlParameter("@QUARTER", quarter),
                           new SqlParameter("@UPDATEITEMS", updateItems),
                           new SqlParameter("@DELETEITEMS", deleteItems)
                   };
            cmd.Parameters.AddRange(parameters);

            DbDataReader dr = DB.GetDataReader(cmd);
            // The resulting page is mapped by GetDeductionCollection. The reader is then closed
            // and disposed before the command.
            deductions = GetDeductionCollection(dr);

            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return deductions;
        }

        /// <summary>
        /// Gets the updated deduction details bulk update count.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="deleteItems">The delete items.</param>
        /// <returns></returns>
        public override int GetUpdatedDeductionDetailsBulkUpdateCount(
          int branchID,int formID, int quarter, string updateItems ,string deleteItems)
        {
            DbCommand cmd = new SqlCommand();
            // Form ID 1 selects the Form 24 count procedure; every other form ID selects the Form
            // 26/27 one, as in GetUpdatedDeductionDetailsBulkUpdate.
            cmd.CommandText = (formID == (int)FormType.Form24 ?
                 "USP_TDS_GetForm24CorrUpdatedDeductionsCount" : "USP_TDS_GetForm2627UpdatedDeductionsUpdateDeleteBulkCount");
            cmd.CommandType = CommandType.StoredProcedure;
            // These are the list method's parameters without @STARTROW and @PAGESIZE. The same
            // formID test picks the procedure, so the count matches the list the caller pages
            // through.
            SqlParameter[] parameters = new SqlParameter[]
                   {   
                   
                           new SqlParameter ("BRANCHID", branchID),
                           new SqlParameter("@FORMID",formID),
                           new SqlParameter("@QUARTER", quarter),
                     
                           new SqlParameter("@UPDATEITEMS", updateItems),
                           new SqlParameter("@DELETEITEMS", deleteItems)
                   };
            cmd.Parameters.AddRange(parameters);
            // Convert.ToInt32 returns 0 for a null scalar but throws for DBNull.Value. A NULL
            // count from the procedure therefore surfaces as an exception rather than 0.
            return Convert.ToInt32(DB.ExecuteScalar(cmd));

        }

        /// <summary>
        /// Gets the bulk form24 corr export details.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="updateItems">The update items.</param>
        /// <returns></returns>
        public override List<DeductionForm24> GetBulkForm24CorrExportDetails(
           int branchID, int formID, int quarter,  string updateItems)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetCorrForm24BulkDeductionForExport";
            // Parameters are added in the order branch, quarter, form. SqlClient binds
            // stored-procedure parameters by name, so the order differs from other methods without
            // effect.
            SqlParameter[] parameters = new SqlParameter[]
                   {   
                           new SqlParameter ("@BRANCHID", branchID),
                           new SqlParameter("@QUARTER", quarter),
                           new SqlParameter ("@FORMID", formID),
                            new SqlParameter ("@UPDATEITEMS", updateItems)
                   };
            cmd.Parameters.AddRange(parameters);
            // The reader goes straight to GetBulkForm24CorrExportFromReader, and that helper's
            // list is returned. This method itself never closes the reader or disposes the
            // command.
            DbDataReader DR = DB.GetDataReader(cmd);
            return GetBulkForm24CorrExportFromReader(DR);

        }


        /// <summary>
        /// Gets the bulk corr challan export details. 
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="updateItems">The update items.</param>
        /// <returns></returns>
        public override List<Challan> GetBulkCorrChallanExportDetails(
           int branchID, int formID, int quarter, string updateItems)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetBulkChallans";
            // The parameter set and order match GetBulkForm24CorrExportDetails. Only the procedure
            // and the mapper differ.
            SqlParameter[] parameters = new SqlParameter[]
                   {   
                           new SqlParameter ("@BRANCHID", branchID),
                             new SqlParameter("@QUARTER", quarter),
                           new SqlParameter ("@FORMID", formID),
                            new SqlParameter ("@UPDATEITEMS", updateItems)
                   };
            cmd.Parameters.AddRange(parameters);
            // The reader is handed to GetBulkCorrChallanExportFromReader, and its Challan list is
            // returned unchanged. No close or dispose happens in this method.
            DbDataReader DR = DB.GetDataReader(cmd);
            return GetBulkCorrChallanExportFromReader(DR);
        }

        /// <summary>
        /// Corrs the import excel.
        /// </summary>
        /// <param name="importExcelList">The import export form list.</param>
        /// <param name="shouldLink">Create and link if no match found</param>
        public override bool CorrImportExcel(ImportExportForm26 importExcelList, bool shouldLink)
        {
            // The connection comes from DB.Connection and is opened here. Open and
            // BeginTransaction sit outside the try, so a failure in either one propagates to the
            // caller instead of returning false.
            SqlConnection _conn = ((SqlConnection)DB.Connection);
            _conn.Open();

            SqlTransaction _trans = _conn.BeginTransaction();
            // This becomes true only after Commit succeeds. Any exception inside the try leaves it
            // false.
            bool _import = false;

            try
            {
                // One SqlCommand, bound to the connection and transaction, is reused for every
                // procedure call. That is why Parameters.Clear runs before each new CommandText.
                SqlCommand _sqlCommand = new SqlCommand();
                _sqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _sqlCommand.Connection = _conn;
                _sqlCommand.Transaction = _trans;
                int _deducteeSlNo;
                // Each row makes up to two calls: first it saves its deductee (employee or
                // non-employee) to obtain a serial number, then it saves the deduction detail that
                // references that number.
                foreach (DeductionForm26 _form26Deductees in importExcelList.DeductionsForm26 )
                {
                    // The serial is reset for each row. A row that matches neither branch below
                    // therefore sends 0 as @DEDUCTEESERIALNO instead of the previous row's serial.
                    _deducteeSlNo = 0;
                    // This branch tests the FormType property, while the next one tests FormID. A
                    // row whose FormType is Form27 takes the employee path whatever its FormID is.
                    if (_form26Deductees.FormType == FormType.Form27 )
                    {
                        _sqlCommand.Parameters.Clear();
                        _sqlCommand.CommandText = "USP_TDS_SaveCorrEmployee";
                        _sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = _form26Deductees.BranchID;
                        _sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = _form26Deductees.FormID;
                        _sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = _form26Deductees.Quarter;
                        _sqlCommand.Parameters.Add("@DEDUCTEESERIALNO", SqlDbType.Int).Value = _form26Deductees.DeducteeSerialNo;
                        _sqlCommand.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = _form26Deductees.DeducteeID;
                        _sqlCommand.Parameters.Add("@NAME", SqlDbType.VarChar).Value = _form26Deductees.DeducteeName;
                        _sqlCommand.Parameters.Add("@PAN", SqlDbType.VarChar).Value = _form26Deductees.PAN;

                        // The procedure's scalar, converted with Common.ConvertToInt, becomes the
                        // deductee serial used in the deduction row below.
                        _deducteeSlNo = Common.ConvertToInt(_sqlCommand.ExecuteScalar());

                    }
                    else if (_form26Deductees.FormID == (int)FormType.Form26 || _form26Deductees.FormID == (int)FormType.Form27)
                    {

                        // This path is reached when FormType is not Form27 but FormID is Form26 or
                        // Form27. Example: FormID = Form26 sends @ISAPPLICABLE26 = true and
                        // @ISAPPLICABLE27 = false, and FormID = Form27 sends the reverse.
                        _sqlCommand.Parameters.Clear();
                        _sqlCommand.CommandText = "USP_TDS_SaveCorrNonEmployee";
                        _sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = _form26Deductees.BranchID;
                        _sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = _form26Deductees.FormID;
                        _sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = _form26Deductees.Quarter;
                        _sqlCommand.Parameters.Add("@DEDUCTEESERIALNO", SqlDbType.Int).Value = _form26Deductees.DeducteeSerialNo;
                        _sqlCommand.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = _form26Deductees.DeducteeID;
                        _sqlCommand.Parameters.Add("@NAME", SqlDbType.VarChar).Value = _form26Deductees.DeducteeName;
                        _sqlCommand.Parameters.Add("@ISAPPLICABLE26", SqlDbType.Bit).Value = (_form26Deductees.FormID == (int)FormType.Form26) ? true : false;
                        _sqlCommand.Parameters.Add("@ISAPPLICABLE27", SqlDbType.Bit).Value = (_form26Deductees.FormID == (int)FormType.Form27) ? true : false;
                        _sqlCommand.Parameters.Add("@PAN", SqlDbType.VarChar).Value = _form26Deductees.PAN;
                        // @LASTPAN receives the same PAN as @PAN, and @CODE below is fixed at 1
                        // for every row.
                        _sqlCommand.Parameters.Add("@LASTPAN", SqlDbType.VarChar).Value = _form26Deductees.PAN;
                        _sqlCommand.Parameters.Add("@CODE", SqlDbType.SmallInt).Value = 1;
                        _deducteeSlNo = Common.ConvertToInt(_sqlCommand.ExecuteScalar());
                    }

                    // The deduction detail is saved for every row, whichever deductee branch ran,
                    // including rows where _deducteeSlNo stayed 0.
                    _sqlCommand.Parameters.Clear();
                    _sqlCommand.CommandText = "USP_TDS_SaveCorrDeductionDetail";
                    _sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = _form26Deductees.BranchID;
                    _sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = _form26Deductees.FormID;
                    // The quarter is cast to short before assignment. The parameter is still
                    // declared as Int.
                    _sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (short)_form26Deductees.Quarter;
                    _sqlCommand.Parameters.Add("@DEDUCTIONSLNO", SqlDbType.Int).Value = _form26Deductees.DeductionSerialNo;
                    _sqlCommand.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = _form26Deductees.DeductionID;
                    _sqlCommand.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = _form26Deductees.SectionID;
                    _sqlCommand.Parameters.Add("@DEDUCTEESERIALNO", SqlDbType.Int).Value = _deducteeSlNo;
                    _sqlCommand.Parameters.Add("@DEDUCTIONERETURNID", SqlDbType.Int).Value = _form26Deductees.EReturnID;
                    _sqlCommand.Parameters.Add("@MODE", SqlDbType.Char).Value = _form26Deductees.Mode;
                    _sqlCommand.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = _form26Deductees.AmountOfPayment;
                    _sqlCommand.Parameters.Add("@PAYMENTDATE", SqlDbType.SmallDateTime).Value = _form26Deductees.AmountPaidCreditedDate;
                    _sqlCommand.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = _form26Deductees.IncomeTaxAmount;
                    _sqlCommand.Parameters.Add("@INCOMETAXRATE", SqlDbType.Decimal).Value = _form26Deductees.IncomeTaxRate;
                    _sqlCommand.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = _form26Deductees.SurchargeAmount;
                    _sqlCommand.Parameters.Add("@SURCHARGERATE", SqlDbType.Decimal).Value = _form26Deductees.SurchargeRate;
                    _sqlCommand.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = _form26Deductees.CessAmount;
                    _sqlCommand.Parameters.Add("@EDUCATIONCESSRATE", SqlDbType.Decimal).Value = _form26Deductees.CessRate;
                    _sqlCommand.Parameters.Add("@ISTAXINFOEDITABLE", SqlDbType.Bit).Value = _form26Deductees.IsTaxInfoEditable;
                    _sqlCommand.Parameters.Add("@TAXRATE", SqlDbType.Decimal).Value = _form26Deductees.TaxDeductedRate;
                    _sqlCommand.Parameters.Add("@TOTALDEDUCTED", SqlDbType.Decimal).Value = _form26Deductees.TaxDeducted;

                    // @DEDUCTEDDATE is left off when TaxDeductedDate equals Common.DefaultDate.
                    // This is the same unset convention that GetUpdatedDedsCount uses for its date
                    // filters.
                    if (_form26Deductees.TaxDeductedDate != Common.DefaultDate)
                    {
                        _sqlCommand.Parameters.Add("@DEDUCTEDDATE", SqlDbType.SmallDateTime).Value = _form26Deductees.TaxDeductedDate;
                    }

                    _sqlCommand.Parameters.Add("@ISBOOKENTRY", SqlDbType.Bit).Value = _form26Deductees.IsBookEntry;
                    _sqlCommand.Parameters.Add("@CHALLANSERIALNO", SqlDbType.Int).Value = _form26Deductees.ChallanSerialNo;
                    _sqlCommand.Parameters.Add("@NONDEDREASON", SqlDbType.TinyInt).Value = (short)_form26Deductees.NonDeductionReason;
                    _sqlCommand.Parameters.Add("@ISGROSSINGUP", SqlDbType.Bit).Value = _form26Deductees.IsGrossingUp;
                    _sqlCommand.Parameters.Add("@UTN", SqlDbType.Char).Value = _form26Deductees.UTN;
                    _sqlCommand.Parameters.Add("@ISPANVALIDBYITD", SqlDbType.Bit).Value = _form26Deductees.IsPANValidatedByITD;
                    // CorrectionStatus is cast to int for the parameter. @FINYEAR is read from
                    // each row, not from importExcelList, so rows in one import can carry
                    // different years.
                    _sqlCommand.Parameters.Add("@CORRECTIONSTATUS", SqlDbType.Int).Value = (int)_form26Deductees.CorrectionStatus;
                    _sqlCommand.Parameters.Add ("@FINYEAR", SqlDbType.Int).Value =  _form26Deductees.FinancialYear;

                    _sqlCommand.ExecuteNonQuery();
                }
                // Commit runs only after every row has been saved. One failing row therefore
                // discards every deductee and deduction written earlier in the loop.
                _trans.Commit(); 
                _import = true;
            }
            catch (Exception)
            {
                // The exception is swallowed, so callers see only false, with no detail on which
                // row or procedure failed. If Rollback itself throws, that exception leaves the
                // method after the finally block.
                _trans.Rollback(); 
            }
            finally
            {
                // The connection is closed only when it is not already closed, and then disposed
                // whatever the outcome. The connection obtained from DB.Connection is not left
                // open by this method.
                if (!_conn.State.Equals(System.Data.ConnectionState.Closed))
                {
                    _conn.Close();
                }

                _conn.Dispose();
            }
            return _import;
        }

        /// <summary>
        /// Gets the updated deduction details bulk delete.
        /// </summary>
        /// <param name="startRow">The start row.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formID">The form ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <param name="deleteItems">The delete items.</param>
        /// <returns></returns>
        public override List<eReturnDeductee> GetUpdatedDeductionDetailsBulkDelete(
                 int startRow, int pageSize, int branchID, int formID, int quarter,string deleteItems)
        {

            List<eReturnDeductee> deductions = null;
            DbCommand cmd = new SqlCommand();
            // Form 24 runs USP_TDS_GetForm24UpdatedDeductions, which is not the Form 24 procedure
            // that GetUpdatedDeductionDetailsBulkUpdate uses. Every other formID runs the Form
            // 26/27 delete-bulk procedure.
            cmd.CommandText = (formID == (int)FormType.Form24 ?
                   "USP_TDS_GetForm24UpdatedDeductions" : "USP_TDS_GetForm2627UpdatedDeductionsDeleteBulk");
            cmd.CommandType = CommandType.StoredProcedure;
            // These are the bulk-update list's parameters without @UPDATEITEMS. Only deleteItems
            // narrows the rows.
            SqlParameter[] parameters = new SqlParameter[]
                   {   
                           new SqlParameter ("@STARTROW", startRow),
                           new SqlParameter ("@PAGESIZE", pageSize),
                           new SqlParameter ("BRANCHID", branchID),
                           new SqlParameter ("@FORMID", formID),
                           new SqlParameter("@QUARTER", quarter),
                           new SqlParameter("@DELETEITEMS", deleteItems)
                   };
            cmd.Parameters.AddRange(parameters);

            DbDataReader dr = DB.GetDataReader(cmd);
            // Rows are mapped by GetDeductionCollection into eReturnDeductee objects, the same
            // mapper as the bulk-update list.
            deductions = GetDeductionCollection(dr);

            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return deductions;
        }
        /// <summary>
        /// Creates all existing records from Form24/Form2627 to Corrections. This also creates 
        /// necessary employee and non-employee deductees. Used for correction revisions.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="finYear"></param>
        /// <returns></returns>
        public override bool CreateAllExistingRecords(int branchID, int formID, int quarter, int finYear)
        {
            // The result starts true and turns false only when an exception is caught. How many
            // rows the procedure copied is never checked, so copying nothing still returns true.
            bool correctionStatus = true ;
            // As in CorrImportExcel, Open and BeginTransaction run before the try, so failures
            // there reach the caller as exceptions rather than false.
            SqlConnection _conn = ((SqlConnection)DB.Connection);
            _conn.Open();

            SqlTransaction _trans = _conn.BeginTransaction();
          
            try
            {
                SqlCommand _sqlCommand = new SqlCommand();
                _sqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _sqlCommand.Connection = _conn;
                _sqlCommand.Transaction = _trans;
                

                _sqlCommand.Parameters.Clear();
                // The whole copy is a single call to USP_TDS_CreateAllExistingDeductions. This
                // method adds only the transaction, the four parameters and the true/false result.
                _sqlCommand.CommandText = "USP_TDS_CreateAllExistingDeductions";
                _sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID ;
                _sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
                _sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
                _sqlCommand.Parameters.Add("@FINYEAR", SqlDbType.Int).Value = finYear;

                _sqlCommand.ExecuteNonQuery();
                // Commit is the last step in the try. An exception thrown by Commit still lands in
                // the catch and yields false.
                _trans.Commit();
               
            }
            catch (Exception)
            {
                // The result is set to false before Rollback, so it is already false if Rollback
                // succeeds and the method returns normally.
                correctionStatus = false ;
                _trans.Rollback();
            }
            finally
            {
                // Close runs only when the connection is not already closed, followed by an
                // unconditional Dispose of the connection taken from DB.Connection.
                if (!_conn.State.Equals(System.Data.ConnectionState.Closed))
                {
                    _conn.Close();
                }

                _conn.Dispose();
            }
            return correctionStatus ;
        }
    }
}
