/*
 * Implements reversal-request data access for SQL Server. Every method builds a new
 * stored-procedure SqlCommand with SqlParameters and runs it through the shared DB helper as a
 * reader, dataset, scalar or non-query. Table lookups return the first table of the dataset,
 * scalar lookups convert the first cell to an int or bool, and string results are shaped by the
 * base helpers GetNamesList and GetDeductiondetailString. The two payment searches send each empty
 * optional filter as SQL NULL instead of an empty string. DisplayReversalRequest and
 * ShowHideReversalOptions call the same procedure and read different flags from its first row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System.Transactions;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlReversalRequest : ReversalRequestDAO
    {
        /// <summary>
        /// Taken from DB.Connection when the instance is created. The as cast leaves it null when
        /// that connection is not a SqlConnection.
        /// </summary>
        SqlConnection conx = DB.Connection as SqlConnection;

        /// <summary>
        /// Returns the NAMEWITHPAN strings that match the name within the branch. The section
        /// filter is fixed at 5 rather than taken from the caller.
        /// </summary>
        public override List<string> GetNonEmployeeWithPan(string nonEmpName, int branchID)
        {
            List<string> NonEmployeesList = new List<string>();

            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GETNONEMPLOYEEWITHPAN"
            };
            cmd.Parameters.Add(new SqlParameter("@NAME", nonEmpName));
            cmd.Parameters.Add(new SqlParameter("@SECTIONID", 5));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            DbDataReader DR = DB.GetDataReader(cmd);
            // GetNamesList reads the reader to the end but does not close it, so it is closed and
            // disposed here before the command is disposed.
            NonEmployeesList = GetNamesList(DR);
            if (DR != null)
            {
                DR.Close();
                DR.Dispose();
            }
            cmd.Dispose();
            return NonEmployeesList;



        }

        /// <summary>
        /// Searches payments with optional filters. An empty amount, rate, TDS amount, deducted
        /// date or account number is sent as NULL, and a non-empty one is parsed first. For
        /// example, amountPaid "1500.50" becomes decimal 1500.50, while text that is not a number
        /// throws FormatException before the procedure runs.
        /// </summary>
        public override DataTable GetPaymentDetails(string name, string pan, int sectionID, string amountPaid, string taxRate, string tdsAmount, string deductedDate, int userID, string startDate, string endDate, string depositeACNo)
        {

            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GETPAYMENTDETAILS"
            };
            cmd.Parameters.Add(new SqlParameter("@NAME", name));
            cmd.Parameters.Add(new SqlParameter("@PAN", pan));
            cmd.Parameters.Add(new SqlParameter("@SECTIONID", sectionID));
            // Only the empty string maps to NULL. A null string falls into the parse branch, where
            // Convert.ToDecimal returns 0, so the procedure receives 0 rather than NULL.
            if (amountPaid == "")
                cmd.Parameters.Add(new SqlParameter("@AMOUNTPAID", System.DBNull.Value));
            else
                cmd.Parameters.Add(new SqlParameter("@AMOUNTPAID", Convert.ToDecimal(amountPaid)));
            if (taxRate == "")
                cmd.Parameters.Add(new SqlParameter("@TAXRATE", System.DBNull.Value));
            else
                cmd.Parameters.Add(new SqlParameter("@TAXRATE", Convert.ToDecimal(taxRate)));
            if (tdsAmount == "")
                cmd.Parameters.Add(new SqlParameter("@TDSAMOUNT", System.DBNull.Value));
            else
                cmd.Parameters.Add(new SqlParameter("@TDSAMOUNT", Convert.ToDecimal(tdsAmount)));
            // A non-empty deducted date goes through Common.ConvertToDateTime, not
            // Convert.ToDateTime.
            if (deductedDate == "")
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEDDATE", System.DBNull.Value));
            else
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEDDATE", Common.ConvertToDateTime(deductedDate)));
            cmd.Parameters.Add(new SqlParameter("@USERID", userID));
            // Start and end dates are required. Convert.ToDateTime throws FormatException on "" or
            // unparsable text, and it parses using the current culture.
            cmd.Parameters.Add(new SqlParameter("@STARTDATE", Convert.ToDateTime(startDate)));
            cmd.Parameters.Add(new SqlParameter("@ENDDATE", Convert.ToDateTime(endDate)));
            // The deposit account number is sent as text under @ADDITIONALFIELD, without parsing.
            if (depositeACNo == "")
                cmd.Parameters.Add(new SqlParameter("@ADDITIONALFIELD", System.DBNull.Value));
            else
                cmd.Parameters.Add(new SqlParameter("@ADDITIONALFIELD", depositeACNo));

            // Returns the first result table. A procedure that returns no result set makes
            // Tables[0] throw IndexOutOfRangeException.
            DataSet ds = DB.GetDataSet(cmd);
            return ds.Tables[0];
        }

        /// <summary>
        /// Lists deductions already requested for reversal. It uses the same empty-to-NULL and
        /// parsing rules as GetPaymentDetails and adds a paid date.
        /// </summary>
        public override DataTable GetRequestedReversalData(string name, string pan, int sectionID, string amountPaid, string paidDate, string taxRate, string tdsAmount, string deductedDate, int branchID, string startDate, string endDate, string depositeACNo)
        {

            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_REQUESTEDFORREVERSAL"
            };
            cmd.Parameters.Add(new SqlParameter("@NAME", name));
            cmd.Parameters.Add(new SqlParameter("@PAN", pan));
            cmd.Parameters.Add(new SqlParameter("@SECTIONID", sectionID));
            if (amountPaid == "")
                cmd.Parameters.Add(new SqlParameter("@AMOUNTPAID", System.DBNull.Value));
            else
                cmd.Parameters.Add(new SqlParameter("@AMOUNTPAID", Convert.ToDecimal(amountPaid)));
            // A non-empty paid date is converted with Common.ConvertToDateTime, like the deducted
            // date.
            if (paidDate == "")
                cmd.Parameters.Add(new SqlParameter("@PAIDDATE", System.DBNull.Value));
            else
                cmd.Parameters.Add(new SqlParameter("@PAIDDATE", Common.ConvertToDateTime(paidDate)));
            if (taxRate == "")
                cmd.Parameters.Add(new SqlParameter("@TAXRATE", System.DBNull.Value));
            else
                cmd.Parameters.Add(new SqlParameter("@TAXRATE", Convert.ToDecimal(taxRate)));
            if (tdsAmount == "")
                cmd.Parameters.Add(new SqlParameter("@TDSAMOUNT", System.DBNull.Value));
            else
                cmd.Parameters.Add(new SqlParameter("@TDSAMOUNT", Convert.ToDecimal(tdsAmount)));
            if (deductedDate == "")
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEDDATE", System.DBNull.Value));
            else
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEDDATE", Common.ConvertToDateTime(deductedDate)));
            cmd.Parameters.Add(new SqlParameter("@USERID", branchID));
            cmd.Parameters.Add(new SqlParameter("@STARTDATE", Convert.ToDateTime(startDate)));
            cmd.Parameters.Add(new SqlParameter("@ENDDATE", Convert.ToDateTime(endDate)));
            if (depositeACNo == "")
                cmd.Parameters.Add(new SqlParameter("@ADDITIONALFIELD", System.DBNull.Value));
            else
                cmd.Parameters.Add(new SqlParameter("@ADDITIONALFIELD", depositeACNo));

            DataSet ds = DB.GetDataSet(cmd);
            return ds.Tables[0];
        }

        /// <summary>
        /// Sets the reversal flag for one deduction and returns the procedure's scalar as an int. A
        /// null scalar becomes 0.
        /// </summary>
        public override int UpdateIsReversalRequest(int isReversal, int deductionID, string operatingAccNO)
        {
            int RecordCount = 0;
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_UPDATEISREVERSALREQUEST"
            };
            cmd.Parameters.Add(new SqlParameter("@ISREVERSAL", isReversal));
            cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
            cmd.Parameters.Add(new SqlParameter("@TRANSACTIONSEQNO", operatingAccNO));
            RecordCount = Convert.ToInt32(DB.ExecuteScalar(cmd));
            return RecordCount;
        }

        /// <summary>
        /// Returns the status scalar for the deduction in that branch, form and quarter, converted
        /// with Common.ConvertToInt.
        /// </summary>
        public override int GetTransactionStatus(int branchID, int deductionID, int formID, int quarter)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GETTRANSACTIONSTATUS"
            };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return Common.ConvertToInt(DB.ExecuteScalar(cmd));
        }

        public override int GetApporvalStatus(int deductionID, int userID, int formID, int quarter)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GETAPPROVALSTATUS"
            };
            cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
            cmd.Parameters.Add(new SqlParameter("@USERID", userID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return Common.ConvertToInt(DB.ExecuteScalar(cmd));
        }

        /// <summary>
        /// Returns the first table of reversal audit rows for the user and branch.
        /// </summary>
        public override DataTable ReversalRequestAudit(int userID, int branchID)
        {

            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_REVERSALAUDIT"
            };
            cmd.Parameters.Add(new SqlParameter("@USERID", userID));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            DataSet ds = DB.GetDataSet(cmd);
            return ds.Tables[0];
        }

        /// <summary>
        /// Fetches the deduction row and flattens it with GetDeductiondetailString. The caller
        /// receives one '|'-separated string with binary columns left out, or "" when nothing
        /// matches.
        /// </summary>
        public override string GetDeductiondetail(int deductionID, string name, string pan)
        {

            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GETDEDUCTIONDETAIL"
            };
            cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
            cmd.Parameters.Add(new SqlParameter("@NAME", name));
            cmd.Parameters.Add(new SqlParameter("@PAN", pan));

            DataSet ds = DB.GetDataSet(cmd);
            return GetDeductiondetailString(ds.Tables[0]);
        }
        /// <summary>
        /// Stores the deduction text and remark under the user name. The int returned is whatever
        /// DB.ExecuteNonQuery reports for the call.
        /// </summary>
        public override int SaveRevReqData(int deductionID, string deductionInfo, string revRemark, string userName)
        {

            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_REVREQREMARKS"
            };
            cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
            cmd.Parameters.Add(new SqlParameter("@DEDUCTIONINFO", deductionInfo));
            cmd.Parameters.Add(new SqlParameter("@REMARKS", revRemark));
            cmd.Parameters.Add(new SqlParameter("@USERNAME", userName));

            return (DB.ExecuteNonQuery(cmd));
        }

        /// <summary>
        /// Runs the delete procedure for one deduction and returns the DB.ExecuteNonQuery result.
        /// </summary>
        public override int DeleteDeductiondetail(int deductionID)
        {

            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_DELETEDEDUCTION"
            };
            cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
            return (DB.ExecuteNonQuery(cmd));
        }

        /// <summary>
        /// Returns the branch count the procedure yields for the user, converted with
        /// Common.ConvertToInt.
        /// </summary>
        public override int GetAssignBranchCount(int userID)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GETASSIGNBRANCHCOUNT"
            };
            cmd.Parameters.Add(new SqlParameter("@USERID", userID));
            return (Common.ConvertToInt(DB.ExecuteScalar(cmd)));
        }

        /// <summary>
        /// Returns the procedure's scalar for the month as an int. A null scalar gives 0, and a
        /// DBNull scalar makes Convert.ToInt32 throw InvalidCastException.
        /// </summary>
        public override int ValidateReversalDate(int monthID)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_VALIDATEREVREQDATE"
            };
            cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));

            return Convert.ToInt32(DB.ExecuteScalar(cmd));

        }

        /// <summary>
        /// Writes one audit entry, passing isInsert through as an int. The DB.ExecuteNonQuery
        /// result is discarded, so the caller gets no row count.
        /// </summary>
        public override void SaveDeductionAuditDetails(int deductionID, int userID, int auditType, int transStatus, string auditRemarks, int isInsert, string userName)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_SAVEDEDUCTIONAUDITDETAILS"
            };
            cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
            cmd.Parameters.Add(new SqlParameter("@USERID", userID));
            cmd.Parameters.Add(new SqlParameter("@AUDITTYPE", auditType));
            cmd.Parameters.Add(new SqlParameter("@TRANSSTATUS", transStatus));
            cmd.Parameters.Add(new SqlParameter("@AUDITREMARKS", auditRemarks));
            cmd.Parameters.Add(new SqlParameter("@ISINSERT", isInsert));
            cmd.Parameters.Add(new SqlParameter("@USERNAME", userName));

            DB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Returns true only when the procedure's count is above zero. For example, 3 gives true,
        /// while 0 or a null scalar gives false.
        /// </summary>
        public override bool GetDeductionsWithoutChallan(int deductionID)
        {
            bool retValue = false;
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GETLINKEDDEDUCTION"
            };
            cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
            int count = Convert.ToInt32(DB.ExecuteScalar(cmd));
            if (count > 0)
            {
                retValue = true;
            }
            return retValue;
        }

        /// <summary>
        /// Returns the first result table for the branch and deduction.
        /// </summary>
        public override DataTable GetBranchCode(int branchID, int deductionID)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GETBRANCHCODE"
            };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
            DataSet ds = DB.GetDataSet(cmd);
            return ds.Tables[0];
        }

        public override string GetReversalRequestData(int deductionID)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GETREVERSALREQUESTDATA"
            };
            cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
            DataSet ds = DB.GetDataSet(cmd);
            DataTable dt = ds.Tables[0];
            DataSet dss = DB.GetDataSet(cmd);
            // Returns the first cell of the first result row as text. A DBNull cell gives "", and
            // an empty result makes Rows[0] throw.
            return dss.Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// Returns the first table of reversal rows for the given date and user name.
        /// </summary>
        public override DataTable GetReversalData(DateTime reversalDate, string userName)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GETREVERSALDATA"
            };
            cmd.Parameters.Add(new SqlParameter("@REVERSALDATE", reversalDate));
            cmd.Parameters.Add(new SqlParameter("@USERNAME", userName));
            return DB.GetDataSet(cmd).Tables[0];
        }

        /// <summary>
        /// Runs the update procedure for the date and user name and ignores the value ExecuteScalar
        /// returns.
        /// </summary>
        public override void UpdateIsTextGenerated(DateTime reversalDate, string userName)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_UPDATEREVERSALREQUEST"
            };
            cmd.Parameters.Add(new SqlParameter("@REVERSALDATE", reversalDate));
            cmd.Parameters.Add(new SqlParameter("@USERNAME", userName));
            DB.ExecuteScalar(cmd);
        }

        /// <summary>
        /// Reads NOCHALLANPAY from the first row of the branch's result. A bit column converts
        /// directly, a numeric column is true when nonzero, and DBNull throws InvalidCastException.
        /// No rows makes Rows[0] throw.
        /// </summary>
        public override bool DisplayReversalRequest(int branchID)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_DISPLAYREVREQUEST"
            };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            DataSet ds = DB.GetDataSet(cmd);
            DataTable dt = ds.Tables[0];
            return Convert.ToBoolean(dt.Rows[0]["NOCHALLANPAY"]);
        }

        public override DataTable SelectApproveReject(int deductionID)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_REVAPPROVEREJECTSELECT"
            };
            cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
            DataSet ds = DB.GetDataSet(cmd);
            return ds.Tables[0];
        }

        /// <summary>
        /// Calls the same procedure as DisplayReversalRequest but reads ISOPTION1 from the first
        /// row. Both flags therefore come from one branch row under the same conversion rules.
        /// </summary>
        public override bool ShowHideReversalOptions(int branchID)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_DISPLAYREVREQUEST"
            };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            DataSet ds = DB.GetDataSet(cmd);
            DataTable dt = ds.Tables[0];
            return Convert.ToBoolean(dt.Rows[0]["ISOPTION1"]);
        }
    }
}
