/*
 * Runs paged audit searches against SQL Server stored procedures, one pair of overrides per audit
 * area (deduction, challan, branch, deductee, bank, user) plus one export call. Each override
 * builds a SqlCommand of type StoredProcedure, binds its filter arguments as named parameters and
 * hands the command to DB. List methods pass the resulting reader to the inherited GetAuditDetail.
 * Count methods turn the scalar result into an int. Each list method and its count method send the
 * same filters, minus the paging pair, so that a caller can work out the number of pages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.Framework;


namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// SQL Server implementation of the abstract AuditDAO; it keeps no state of its own, so every
    /// call builds and disposes its own command.
    /// </summary>
    public class SqlAudit : AuditDAO
    {

        /// <summary>
        /// Returns one page of deduction audit rows that match the filters. Its filter set must
        /// stay identical to GetDeductionAuditPagedCount, or the page count shown to callers will
        /// not match the rows returned.
        /// </summary>
        public override List<Audit> GetDeductionAuditPaged(int startRow, int pageIndex, int branchID, string branchName,
            string branchCode, short formID, short quarter, string name, string pan, double amountofPaymentFrom, double amountofPaymentTo,
            double taxDeductedFrom, double taxDeductedTo, DateTime paiddateFrom, DateTime paiddateTo, DateTime taxDeductedDateFrom, DateTime taxDeductedDateTo, int sectionID)
        {
            // Typed null used as the "not filtering on this date" value. Both branches of each
            // ternary below then have type DateTime?, so the ternary compiles and boxes to either
            // a DateTime or a null object.
            DateTime? defaultValue = null;
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllDeductionAuditPaged"))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                // SqlClient binds stored procedure parameters by name, so each name must match the
                // procedure's declaration exactly, but the array order does not matter. The value
                // passed as pageIndex is bound to @PAGESIZE. A date equal to Common.DefaultDate is
                // sent with a null Value, not DBNull. SqlClient then omits the parameter from the
                // call, and the procedure falls back on whatever default it declares. Any other
                // date is sent unchanged.
                SqlParameter[] sqlParams = 
                { 
                    new SqlParameter("@STARTROW", startRow),
                    new SqlParameter("@PAGESIZE",pageIndex),
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@BRANCHNAME", branchName),
                    new SqlParameter("@BRANCHCODE", branchCode),
                    new SqlParameter("@FORMID", formID),
                    new SqlParameter("@QUARTER", quarter),
                    new SqlParameter("@NAME", name),
                    new SqlParameter("@PAN", pan),
                    new SqlParameter("@AMOUNTOFPAYMENTFROM", amountofPaymentFrom),
                    new SqlParameter("@AMOUNTOFPAYMENTTO", amountofPaymentTo),
                    new SqlParameter("@TAXDEDUCTEDFROM", taxDeductedFrom),
                    new SqlParameter("@TAXDEDUCTEDTO", taxDeductedTo),
                    new SqlParameter("@PAIDDATEFROM", ( paiddateFrom == Common.DefaultDate ) ? defaultValue :paiddateFrom),
                    new SqlParameter("@PAIDDATETO", ( paiddateTo == Common.DefaultDate ) ? defaultValue :paiddateTo),
                    new SqlParameter("@TAXDEDUCTEDDATEFROM", ( taxDeductedDateFrom == Common.DefaultDate ) ? defaultValue :taxDeductedDateFrom),
                    new SqlParameter("@TAXDEDUCTEDDATETO", ( taxDeductedDateTo == Common.DefaultDate ) ? defaultValue :taxDeductedDateTo),
                    new SqlParameter("@SECTIONID", sectionID),
                };
                // Parameters must be attached before the command reaches DB, since the command
                // object itself is what DB executes.
                cmd.Parameters.AddRange(sqlParams);
                // The reader goes straight into GetAuditDetail, which shapes the rows into Audit
                // objects. The using block disposes only the command once that call returns.
                return GetAuditDetail(DB.GetDataReader(cmd));
            }
        }

        /// <summary>
        /// Count companion to GetDeductionAuditPaged. It takes the same filters without STARTROW
        /// and PAGESIZE, so the total covers all matching rows rather than one page.
        /// </summary>
        public override int GetDeductionAuditPagedCount(int branchID, string branchName, string branchCode, short formID, short quarter, 
           string name, string pan, double amountofPaymentFrom, double amountofPaymentTo, double taxDeductedFrom, double taxDeductedTo,
            DateTime paiddateFrom, DateTime paiddateTo, DateTime taxDeductedDateFrom, DateTime taxDeductedDateTo, int sectionID)
        {
            // Same typed-null device as in the paged method, so DefaultDate means "no bound" here
            // as well.
            DateTime? defaultValue = null;
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllDeductionAuditPagedCount"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                SqlParameter[] sqlParams = 
                { 
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@BRANCHNAME", branchName),
                    new SqlParameter("@BRANCHCODE", branchCode),
                    new SqlParameter("@FORMID", formID),
                    new SqlParameter("@QUARTER", quarter),
                    new SqlParameter("@NAME", name),
                    new SqlParameter("@PAN", pan),
                    new SqlParameter("@AMOUNTOFPAYMENTFROM", amountofPaymentFrom),
                    new SqlParameter("@AMOUNTOFPAYMENTTO", amountofPaymentTo),
                    new SqlParameter("@TAXDEDUCTEDFROM", taxDeductedFrom),
                    new SqlParameter("@TAXDEDUCTEDTO", taxDeductedTo),
                    new SqlParameter("@PAIDDATEFROM", (paiddateFrom == Common.DefaultDate) ? defaultValue : paiddateFrom),
                    new SqlParameter("@PAIDDATETO", (paiddateTo == Common.DefaultDate) ? defaultValue : paiddateTo),
                    new SqlParameter("@TAXDEDUCTEDDATEFROM", (taxDeductedDateFrom == Common.DefaultDate) ? defaultValue : taxDeductedDateFrom),
                    new SqlParameter("@TAXDEDUCTEDDATETO", (taxDeductedDateTo == Common.DefaultDate) ? defaultValue : taxDeductedDateTo),
                    new SqlParameter("@SECTIONID", sectionID),
                };
                cmd.Parameters.AddRange(sqlParams);
                // ExecuteScalar yields the first column of the first row. Convert.ToInt32 turns a
                // null result into 0, for example when no row comes back, but throws on DBNull. A
                // numeric result such as 42 is returned as 42.
                return System.Convert.ToInt32(DB.ExecuteScalar(cmd));
            }
        }

        /// <summary>
        /// Returns one page of challan audit rows filtered by branch, form, quarter, challan total
        /// range, paid-date range, section and challan number.
        /// </summary>
        public override List<Audit> GetChallanAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode,
            short formID, short quarter, double challanTotalFrom, double challanTotalTo, DateTime challanpaidDateFrom, DateTime challanPaiddateTo,
            int sectionID, string challanNo)
        {
            DateTime? defaultValue = null;

            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllChallanAuditPaged"))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                // The two date parameter names are spelled @CHALLANPAIDDDATEFROM and
                // @CHALLANPAIDDDATETO, and they must stay that way to bind to the procedure by
                // name. A date equal to Common.DefaultDate is omitted so that the procedure's
                // default applies.
                SqlParameter[] sqlParams = 
                { 
                    new SqlParameter("@STARTROW", startRow),
                    new SqlParameter("@PAGESIZE",pageIndex),
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@BRANCHNAME", branchName),
                    new SqlParameter("@BRANCHCODE", branchCode),
                    new SqlParameter("@FORMID", formID),
                    new SqlParameter("@QUARTER", quarter),
                    new SqlParameter("@CHALLANTOTALFROM", challanTotalFrom),
                    new SqlParameter("@CHALLANTOTALTO", challanTotalTo),
                    new SqlParameter("@CHALLANPAIDDDATEFROM", ( challanpaidDateFrom == Common.DefaultDate ) ? defaultValue :challanpaidDateFrom),
                    new SqlParameter("@CHALLANPAIDDDATETO", ( challanPaiddateTo == Common.DefaultDate ) ? defaultValue :challanPaiddateTo),
                    new SqlParameter("@SECTIONID", sectionID),
                    new SqlParameter("@CHALLANNO", challanNo)

                };
                // As with the deduction list, the reader result is mapped by the shared
                // GetAuditDetail.
                cmd.Parameters.AddRange(sqlParams);
                return GetAuditDetail(DB.GetDataReader(cmd));
            }
        }

        /// <summary>
        /// Count companion to GetChallanAuditPaged. Its filters, including the challan number, must
        /// match that method for page totals to line up.
        /// </summary>
        public override int GetChallanPagedCount(int branchID, string branchName, string branchCode, short formID,
           short quarter, double challanTotalFrom, double challanTotalTo, DateTime challanpaidDateFrom, DateTime challanPaiddateTo,
            int sectionID, string challanNo)
        {
            DateTime? defaultValue = null;

            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllChallanAuditPagedCount"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                SqlParameter[] sqlParams = 
                { 
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@BRANCHNAME", branchName),
                    new SqlParameter("@BRANCHCODE", branchCode),
                    new SqlParameter("@FORMID", formID),
                    new SqlParameter("@QUARTER", quarter),
                    new SqlParameter("@CHALLANTOTALFROM", challanTotalFrom),
                    new SqlParameter("@CHALLANTOTALTO", challanTotalTo),
                    new SqlParameter("@CHALLANPAIDDDATEFROM", ( challanpaidDateFrom == Common.DefaultDate ) ? defaultValue :challanpaidDateFrom),
                    new SqlParameter("@CHALLANPAIDDDATETO", ( challanPaiddateTo == Common.DefaultDate ) ? defaultValue :challanPaiddateTo),
                     new SqlParameter("@SECTIONID", sectionID),
                     new SqlParameter("@CHALLANNO", challanNo)
                };
                cmd.Parameters.AddRange(sqlParams);
                // Null scalar becomes 0; DBNull would throw, as in the other count methods.
                return System.Convert.ToInt32(DB.ExecuteScalar(cmd));
            }
        }


        /// <summary>
        /// Returns one page of branch audit rows. Only branch filters apply, so no date handling is
        /// needed here.
        /// </summary>
        public override List<Audit> GetBranchAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode)
        {

            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllBranchAuditPaged"))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                SqlParameter[] sqlParams = 
                { 
                    new SqlParameter("@STARTROW", startRow),
                    new SqlParameter("@PAGESIZE",pageIndex),
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@BRANCHNAME", branchName),
                    new SqlParameter("@BRANCHCODE", branchCode),
                };
                cmd.Parameters.AddRange(sqlParams);
                return GetAuditDetail(DB.GetDataReader(cmd));
            }
        }

        /// <summary>
        /// Total number of branch audit rows for the same three branch filters used by
        /// GetBranchAuditPaged.
        /// </summary>
        public override int GetBranchAuditPagedCount(int branchID, string branchName, string branchCode)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllBranchAuditPagedCount"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                SqlParameter[] sqlParams = 
                { 
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@BRANCHNAME", branchName),
                    new SqlParameter("@BRANCHCODE", branchCode),
                };
                cmd.Parameters.AddRange(sqlParams);
                return System.Convert.ToInt32(DB.ExecuteScalar(cmd));
            }
        }

        /// <summary>
        /// Returns one page of deductee audit rows filtered by branch, name and PAN.
        /// </summary>
        public override List<Audit> GetDeducteeAuditPaged(int startRow, int pageIndex, int branchID, string branchName,
            string branchCode, string name, string pan)
        {

            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllDeducteeAuditPaged"))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                // @BRANCHID appears before @PAGESIZE here, unlike the other lists. Binding is by
                // name, so this makes no difference to the call.
                SqlParameter[] sqlParams = 
                { 
                    new SqlParameter("@STARTROW", startRow),
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@PAGESIZE",pageIndex),
                    new SqlParameter("@BRANCHNAME", branchName),
                    new SqlParameter("@BRANCHCODE", branchCode),
                    new SqlParameter("@NAME", name),
                    new SqlParameter("@PAN", pan),
                };
                cmd.Parameters.AddRange(sqlParams);
                return GetAuditDetail(DB.GetDataReader(cmd));
            }
        }

        /// <summary>
        /// Count companion to GetDeducteeAuditPaged with the same branch, name and PAN filters.
        /// </summary>
        public override int GetDeducteeAuditPagedCount(int branchID, string branchName, string branchCode, string name, string pan)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllDeducteeAuditPagedCount"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                SqlParameter[] sqlParams = 
                { 
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@BRANCHNAME", branchName),
                    new SqlParameter("@BRANCHCODE", branchCode),
                     new SqlParameter("@NAME", name),
                    new SqlParameter("@PAN", pan),
                };
                cmd.Parameters.AddRange(sqlParams);
                return System.Convert.ToInt32(DB.ExecuteScalar(cmd));
            }
        }

        /// <summary>
        /// Returns one page of bank audit rows filtered by branch, bank name and BSR code.
        /// </summary>
        public override List<Audit> GetBankAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode,
            string bankName, string bsrCode)
        {

            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllBankAuditPaged"))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                SqlParameter[] sqlParams = 
                { 
                    new SqlParameter("@STARTROW", startRow),
                    new SqlParameter("@PAGESIZE",pageIndex),
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@BRANCHNAME", branchName),
                    new SqlParameter("@BRANCHCODE", branchCode),
                    new SqlParameter("@BANKNAME", bankName),
                    new SqlParameter("@BSRCODE", bsrCode),
                };
                cmd.Parameters.AddRange(sqlParams);
                return GetAuditDetail(DB.GetDataReader(cmd));
            }
        }

        /// <summary>
        /// Count companion to GetBankAuditPaged with the same five filters.
        /// </summary>
        public override int GetBankAuditPagedCount(int branchID, string branchName, string branchCode, string bankName, string bsrCode)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllBankAuditPagedCount"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                SqlParameter[] sqlParams = 
                { 
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@BRANCHNAME", branchName),
                    new SqlParameter("@BRANCHCODE", branchCode),
                    new SqlParameter("@BANKNAME", bankName),
                    new SqlParameter("@BSRCODE", bsrCode),
                };
                cmd.Parameters.AddRange(sqlParams);
                return System.Convert.ToInt32(DB.ExecuteScalar(cmd));
            }
        }
        /// <summary>
        /// Returns one page of user audit rows filtered by branch, user name and user type.
        /// </summary>
        public override List<Audit> GetUserAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode,
            string userName, string userType)
        {

            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllUserAuditPaged"))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                SqlParameter[] sqlParams = 
                { 
                    new SqlParameter("@STARTROW", startRow),
                    new SqlParameter("@PAGESIZE",pageIndex),
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@BRANCHNAME", branchName),
                    new SqlParameter("@BRANCHCODE", branchCode),
                    new SqlParameter("@USERNAME", userName),
                    new SqlParameter("@USERTYPE", userType),
                };
                cmd.Parameters.AddRange(sqlParams);
                return GetAuditDetail(DB.GetDataReader(cmd));
            }
        }

        /// <summary>
        /// Count companion to GetUserAuditPaged with the same five filters.
        /// </summary>
        public override int GetUserAuditPagedCount(int branchID, string branchName, string branchCode, string userName, string userType)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllUserAuditPagedCount"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                SqlParameter[] sqlParams = 
                { 
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@BRANCHNAME", branchName),
                    new SqlParameter("@BRANCHCODE", branchCode),
                    new SqlParameter("@USERNAME", userName),
                    new SqlParameter("@USERTYPE", userType),
                };
                cmd.Parameters.AddRange(sqlParams);
                return System.Convert.ToInt32(DB.ExecuteScalar(cmd));
            }
        }



        /// <summary>
        /// Fetches audit rows for export and returns them as delimited strings instead of Audit
        /// objects. A single procedure serves every audit area, and auditType selects which one.
        /// Most filters are nullable here, so a caller passes null for any filter that does not
        /// apply to the chosen area. For example, challanNo is null for a deduction export.
        /// </summary>
        public override string[] GetAuditExportData(short auditType, int startRow, int pageIndex, int branchID, string branchName,
            string branchCode, short? formID, short? quarter, string name, string pan, double? amountofPaymentFrom, double? amountofPaymentTo,
            double? taxDeductedFrom, double? taxDeductedTo, DateTime? paiddateFrom, DateTime? paiddateTo, DateTime? taxDeductedDateFrom,
            DateTime? taxDeductedDateTo, int? sectionID, string challanNo)
        {
            // Keeps the DefaultDate-to-null mapping used elsewhere. For an argument that is
            // already null, the lifted == comparison is false, so the null passes through
            // unchanged.
            DateTime? defaultValue = null;
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAuditExportData"))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                // Nullable arguments that are null box to a null object and are omitted from the
                // call, just like the DefaultDate dates. The procedure therefore sees the same
                // "not supplied" state whether a date was null or equal to Common.DefaultDate.
                SqlParameter[] sqlParams = 
                { 
                    new SqlParameter("@AUDITTYPE", auditType),
                    new SqlParameter("@STARTROW", startRow),
                    new SqlParameter("@PAGESIZE",pageIndex),
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@BRANCHNAME", branchName),
                    new SqlParameter("@BRANCHCODE", branchCode),
                    new SqlParameter("@FORMID", formID),
                    new SqlParameter("@QUARTER", quarter),
                    new SqlParameter("@NAME", name),
                    new SqlParameter("@PAN", pan),
                    new SqlParameter("@AMOUNTOFPAYMENTFROM", amountofPaymentFrom),
                    new SqlParameter("@AMOUNTOFPAYMENTTO", amountofPaymentTo),
                    new SqlParameter("@TAXDEDUCTEDFROM", taxDeductedFrom),
                    new SqlParameter("@TAXDEDUCTEDTO", taxDeductedTo),
                    new SqlParameter("@PAIDDATEFROM", ( paiddateFrom == Common.DefaultDate ) ? defaultValue :paiddateFrom),
                    new SqlParameter("@PAIDDATETO", ( paiddateTo == Common.DefaultDate ) ? defaultValue :paiddateTo),
                    new SqlParameter("@TAXDEDUCTEDDATEFROM", ( taxDeductedDateFrom == Common.DefaultDate ) ? defaultValue :taxDeductedDateFrom),
                    new SqlParameter("@TAXDEDUCTEDDATETO", ( taxDeductedDateTo == Common.DefaultDate ) ? defaultValue :taxDeductedDateTo),
                    new SqlParameter("@SECTIONID", sectionID),
                    new SqlParameter("@CHALLANNO", challanNo)
                };
                cmd.Parameters.AddRange(sqlParams);
                // auditType is passed along with the reader so that GetAuditExportDelimitedData
                // can format the rows for that audit area. The command is disposed when this
                // returns.
                return GetAuditExportDelimitedData(auditType, DB.GetDataReader(cmd));
            }
        }

    }
}
