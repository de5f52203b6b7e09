/*
 * Declares the database operations behind deduction reversal requests: finding payments, marking
 * and auditing reversals, checking approval and transaction status, and reading branch display
 * flags. It also supplies three concrete helpers that turn reader or table results into strings
 * for the subclasses. The helpers read whatever result they are given and neither close nor
 * dispose it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Jalsano.Framework;
using System.Text;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class ReversalRequestDAO
    {
        /// <summary>
        /// Collects the NAMEWITHPAN value of each row in reader order. A null reader yields an
        /// empty list. The reader is left open, so the caller must close it.
        /// </summary>
        public List<string> GetNamesList(DbDataReader reader)
        {
            List<string> NamesList = new List<string>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    NamesList.Add(reader["NAMEWITHPAN"].ToString());
                }
            }
            return NamesList;
        }

        public abstract List<string> GetNonEmployeeWithPan(string nonEmpName, int branchID);

        public abstract DataTable GetPaymentDetails(string name, string pan, int sectionID, string amountPaid, string taxRate, string tdsAmount, string deductedDate, int userID, string startDate, string endDate, string depositeACNo);

        public abstract DataTable GetRequestedReversalData(string name, string pan, int sectionID, string amountPaid, string paidDate, string taxRate, string tdsAmount, string deductedDate, int branchID, string startDate, string endDate, string depositeACNo);

        public abstract int UpdateIsReversalRequest(int isReversal, int deductionID, string operatingAccNO);

        public abstract int GetTransactionStatus(int branchID, int deductionID, int formID, int quarter);

        public abstract DataTable ReversalRequestAudit(int userID, int branchID);

        public abstract int GetApporvalStatus(int deductionID, int branchID, int formID, int quarter);

        /// <summary>
        /// Joins the first row's column values with '|'. For example, a one-row table of ("ABC",
        /// 1000, binary) becomes "ABC|1000", and an empty table returns "".
        /// </summary>
        public string GetDeductiondetailString(DataTable dt)
        {
            string retValue = "";
            StringBuilder SB = new StringBuilder();

            foreach (DataRow dr in dt.Rows)
            {
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    // Binary columns are left out because concatenating a byte[] writes its type
                    // name, not its contents.
                    if (dt.Rows[0][i].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                    {
                    }
                    else
                        SB = SB.Append(dt.Rows[0][i] + "|");
                }

                // Drops the trailing '|' left after the last appended value.
                retValue = SB.ToString().Substring(0, SB.ToString().Length - 1);
            }
            return retValue;
        }

        public abstract string GetDeductiondetail(int deductionID, string name, string pan);

        /// <summary>
        /// Returns the REMARK of the last row read, because each row overwrites the previous value.
        /// A null reader or a result with no rows gives "".
        /// </summary>
        public string GetString(DbDataReader reader)
        {
            string retValue = "";

            if (reader != null)
            {
                while (reader.Read())
                {
                    retValue = Common.ConvertToString(reader["REMARK"]);
                }
            }
            return retValue;
        }

        public abstract int SaveRevReqData(int deductionID, string deductionInfo, string revRemark, string userName);

        public abstract int DeleteDeductiondetail(int deductionID);

        public abstract int GetAssignBranchCount(int userID);

        public abstract int ValidateReversalDate(int monthID);

        public abstract void SaveDeductionAuditDetails(int deductionID, int userID, int auditType, int transStatus, string auditRemarks, int isInsert, string userName);

        public abstract Boolean GetDeductionsWithoutChallan(int deductionID);

        public abstract DataTable GetBranchCode(int branchID, int deductionID);

        public abstract string GetReversalRequestData(int deductionID);

        public abstract DataTable GetReversalData(DateTime reversalDate, string userName);

        public abstract void UpdateIsTextGenerated(DateTime reversalDate, string userName);


        public abstract Boolean DisplayReversalRequest(int branchID);

        public abstract DataTable SelectApproveReject(Int32 deductionID);

        public abstract Boolean ShowHideReversalOptions(int branchID);

    }
}
