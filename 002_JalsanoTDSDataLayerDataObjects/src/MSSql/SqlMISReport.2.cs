/*
 * Runs MIS report queries against SQL Server through stored procedures. Every method builds one
 * command per call, adds the report filters as parameters and passes it to DB.GetDataSet or
 * DB.GetDataReader, then returns the first table, the whole DataSet or mapped objects. Optional
 * filters follow one of two conventions. DateTime arguments equal to Framework.Common.DefaultDate
 * are left out of the parameter list. Date strings that are empty are sent as DBNull.
 * Form15GHDetail combines two separate reader queries into one result object. Apart from DB, no
 * method keeps or shares state, so calls may come in any order.
 */
namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    using Business = Jalsano.TDS.BusinessObjects;
    using Framework = Jalsano.Framework;
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Collections.Generic;
    using System.Transactions;
    using Jalsano.TDS.BusinessObjects;

    /// <summary>
    ///  REPORTS DATA ACCESS OBJECT FOR MS SQL SERVER DATABASE BACK-END.
    /// </summary>
    public class SqlMISReport : MISReportDAO
    {

        #region Overriden Methods

        /// <summary>
        /// Returns the challan register for a branch, form and quarter, optionally narrowed by
        /// section names and a date range; every parameter is given an explicit SqlDbType.
        /// </summary>
        public override DataTable GetMISChallansRegisterDetails(int branchID, int formID, int quarter, string sectionNames, DateTime fromDate, DateTime toDate)
        {
            DataTable dt = new DataTable();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetMISChallanRegister";
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            cmd.Parameters.Add("@SECTION", SqlDbType.VarChar).Value = sectionNames;

            // Framework.Common.DefaultDate serves as the "no date" marker: when fromDate equals
            // it, @FROMDATE is left out of the call entirely rather than sent as null, and the
            // same applies to toDate below.
            if (fromDate != Framework.Common.DefaultDate)
                cmd.Parameters.Add("@FROMDATE", SqlDbType.DateTime).Value = fromDate;

            if (toDate != Framework.Common.DefaultDate)
                cmd.Parameters.Add("@TODATE", SqlDbType.DateTime).Value = toDate;

            // Only the first table of the returned DataSet is used; if that DataSet holds no
            // tables, indexing Tables[0] throws.
            dt = DB.GetDataSet(cmd).Tables[0];
            cmd.Dispose();
            return dt;
        }

        /// <summary>
        /// CBI variant of the challan register. It filters by month and user instead of quarter and
        /// dates, and always sends all five parameters.
        /// </summary>
        public override DataTable GetMISChallansRegisterDetailsCBI(int branchID, int formID, int monthId, string sectionNames, int userId)
        {
            DataTable dt = new DataTable();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetMISChallanRegisterCBI";
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@MONTH", SqlDbType.Int).Value = monthId;
            cmd.Parameters.Add("@SECTION", SqlDbType.VarChar).Value = sectionNames;
            cmd.Parameters.Add("@USERID", SqlDbType.Int).Value = userId;

            dt = DB.GetDataSet(cmd).Tables[0];
            cmd.Dispose();
            return dt;
        }

        public override DataTable GetMISDeductionRegisterDetails(int branchID, int formID, int quarter, string name, string sectionNames,
            DateTime fromDate, DateTime toDate, bool showUnlinkedDeduction, int value, bool isSB)
        {
            DataTable dt = new DataTable();
            SqlCommand cmd;
            // Procedure choice by value: 1 gives the CBI procedure, 2 the IB one, 3 the AB one,
            // and any other number, for example 0 or 4, falls through to the generic
            // USP_TDS_GetMISDeductionRegisterDetails.
            cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = value == 1 ? "USP_TDS_GetMISDeductionRegisterDetailsCBI" : value == 2 ? "USP_TDS_GetMISDeductionRegisterDetailsIB"
                : (value == 3) ? "USP_TDS_GetMISDeductionRegisterDetailsAB" : "USP_TDS_GetMISDeductionRegisterDetails"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            cmd.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            cmd.Parameters.Add("@SECTION", SqlDbType.VarChar).Value = sectionNames;
            // The showUnlinkedDeduction flag is sent under the name @SHOWUNLINKEDCHALLANS, so the
            // C# and SQL names differ.
            cmd.Parameters.Add("@SHOWUNLINKEDCHALLANS", SqlDbType.Bit).Value = showUnlinkedDeduction;
            if (fromDate != Framework.Common.DefaultDate)
                cmd.Parameters.Add("@FROMDATE", SqlDbType.DateTime).Value = fromDate;
            if (toDate != Framework.Common.DefaultDate)
                cmd.Parameters.Add("@TODATE", SqlDbType.DateTime).Value = toDate;
            // @ISSB is added only when isSB is true; for false the parameter is omitted instead of
            // being sent as 0.
            if (isSB)
                cmd.Parameters.Add("@ISSB", SqlDbType.Bit).Value = isSB;
            dt = DB.GetDataSet(cmd).Tables[0];
            cmd.Dispose();
            return dt;
        }

        /// <summary>
        /// CBI deduction register filtered by month and user; no date range or name filter is sent.
        /// </summary>
        public override DataTable GetMISDeductionRegisterDetailsCBI(int branchID, int formID, int month, string sectionNames,int userId)
        {
            DataTable dt = new DataTable();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            // formID 2 selects the Form 26Q procedure; any other value, 1 included, selects the
            // Form 24Q procedure, and formID is still passed as @FORMID as well.
            cmd.CommandText = formID == 2 ? "USP_TDS_GetMISDeductionRegisterDetailsForm26QCBI" : "USP_TDS_GetMISDeductionRegisterDetailsForm24QCBI";
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;
            cmd.Parameters.Add("@SECTION", SqlDbType.VarChar).Value = sectionNames;
            cmd.Parameters.Add("@USERID", SqlDbType.Int).Value = userId;
            dt = DB.GetDataSet(cmd).Tables[0];
            cmd.Dispose();
            return dt;
        }

        /// <summary>
        /// TDS payment register. It takes the same filters as the deduction register apart from the
        /// unlinked and SB flags.
        /// </summary>
        public override DataTable GetMISTDSPaymentRegisterDetails(int branchID, int formID, int quarter, string name, string sectionNames, DateTime fromDate, DateTime toDate)
        {
            DataTable dt = new DataTable();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetMISTDSPaymentRegisterDetails";
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            cmd.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            cmd.Parameters.Add("@SECTION", SqlDbType.VarChar).Value = sectionNames;
            // Unlike the challan and deduction registers, the dates here are typed SmallDateTime,
            // which has a narrower range than DateTime and rounds to the minute.
            if (fromDate != Framework.Common.DefaultDate)
                cmd.Parameters.Add("@FROMDATE", SqlDbType.SmallDateTime).Value = fromDate;
            if (toDate != Framework.Common.DefaultDate)
                cmd.Parameters.Add("@TODATE", SqlDbType.SmallDateTime).Value = toDate;

            dt = DB.GetDataSet(cmd).Tables[0];
            cmd.Dispose();
            return dt;
        }


        /// <summary>
        /// TDS register chosen by selectionType, with the date bounds optional and the section and
        /// deductee filters always sent.
        /// </summary>
        public override DataTable GetTDSRegisterDetails(int selectionType, int branchID, int formID, DateTime fromDate, DateTime toDate, string sectionNames, int deducteeID)
        {
            string strSP = string.Empty;
            DataTable dt = new DataTable();           

            // 1 maps to the furnished procedure, 2 to unfurnished and 3 to all. The switch has no
            // default, so any other value leaves strSP as string.Empty, and that empty string
            // becomes the CommandText.
            switch (selectionType)
            {
                case 1:
                    //furnished
                    strSP = "USP_TDS_GetFurnishedTDSRegisterDetails";
                    break;
                case 2:
                    //unfurnished
                    strSP = "USP_TDS_GetUnfurnishedTDSRegisterDetails";
                    break;
                case 3:
                    //All
                    strSP = "USP_TDS_GetAllTDSRegDetails";
                    break;
            }

            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = strSP
            };

            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;

            if (fromDate != Framework.Common.DefaultDate)
            {
                cmd.Parameters.Add("@FROMDATE", SqlDbType.SmallDateTime).Value = fromDate;
            }

            if (toDate != Framework.Common.DefaultDate)
            {
                cmd.Parameters.Add("@TODATE", SqlDbType.SmallDateTime).Value = toDate;
            }

            // Here the section names go to @SECTIONID, not @SECTION as in the other register
            // queries.
            cmd.Parameters.Add("@SECTIONID", SqlDbType.VarChar).Value = sectionNames;
            cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = deducteeID;
            dt = DB.GetDataSet(cmd).Tables[0];
            cmd.Dispose();

            return dt;
        }

        /// <summary>
        /// Gets the deducted and remitted tds for branches.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="month"></param>
        /// <param name="formID"></param>
        /// <returns></returns>
        public override DataTable GetTDSDeductedRemittedForBranches(int branchID, int month, int formID)
        {
            // Parameters are built with the SqlParameter(name, value) constructor, so their types
            // are inferred from the int arguments. Passing int variables picks the object
            // overload; a literal 0 in their place would bind to the (string, SqlDbType) overload
            // instead.
            DbCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetTDSDeductedRemittedForBranches",
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@MONTH", month));

            return DB.GetDataSet(cmd).Tables[0];
        }
        
        /// <summary>
        /// Challan balance for a branch between two dates that arrive as strings.
        /// </summary>
        public override DataTable GetChallanBalance(int branchID, string fromDate, string toDate)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GETCHALLANBALANCE",
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            // An empty string is sent as DBNull. Any other string is parsed with
            // Convert.ToDateTime under the current culture and re-sent as a yyyy-MM-dd string
            // rather than a DateTime. A null string does not count as empty: Convert.ToDateTime
            // turns it into DateTime.MinValue, which is then formatted and sent.
            if (fromDate == "")
                cmd.Parameters.Add(new SqlParameter("@FROMDATE", DBNull.Value));
            else
                cmd.Parameters.Add(new SqlParameter("@FROMDATE", Convert.ToDateTime(fromDate).ToString("yyyy-MM-dd")));

            if (toDate == "")
                cmd.Parameters.Add(new SqlParameter("@TODATE", DBNull.Value));
            else
                cmd.Parameters.Add(new SqlParameter("@TODATE", Convert.ToDateTime(toDate).ToString("yyyy-MM-dd")));
            return DB.GetDataSet(cmd).Tables[0];
        }

        /// <summary>
        /// Returns the first table of the invalid PAN list for the given user id.
        /// </summary>
        public override System.Data.DataTable GetInvalidPANList(int userId)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetInvalidPANList",
                CommandType = CommandType.StoredProcedure

            };

            cmd.Parameters.Add(new SqlParameter("@USERID", userId));

            DataTable dt = DB.GetDataSet(cmd).Tables[0];
            return dt;
        }
        
        /// <summary>
        /// Branch-wise Form 3CD data. The four quarter values and the branch id are passed straight
        /// through, and the whole DataSet is returned, so callers see every result set.
        /// </summary>
        public override DataSet GetForm3CDBranchWise(int q1, int q2, int q3, int q4, int branchId)
        {

            SqlCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetForm3CDBranchwise",
                CommandType = CommandType.StoredProcedure

            };

            cmd.Parameters.Add(new SqlParameter("@Q1", q1));
            cmd.Parameters.Add(new SqlParameter("@Q2", q2));
            cmd.Parameters.Add(new SqlParameter("@Q3", q3));
            cmd.Parameters.Add(new SqlParameter("@Q4", q4));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));


            return DB.GetDataSet(cmd);
        }

        /// <summary>
        /// Returns the complete DataSet for the branch rather than only its first table.
        /// </summary>
        public override System.Data.DataSet GetSalaryNotFoundList(int branchID)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GetSalaryNotFoundList",
                CommandType = CommandType.StoredProcedure

            };

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            DataSet ds = DB.GetDataSet(cmd);
            return ds;
        }


        #endregion Overriden Methods


        /// <summary>
        /// Interest paid, looked up by reference number alone.
        /// </summary>
        public override DataTable GetInterestPaid(string referenceNo)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GETINTERESTPAID",
                CommandType = CommandType.StoredProcedure,
            };

            cmd.Parameters.Add(new SqlParameter("@REFERENCENO", referenceNo));
            DataTable dt = DB.GetDataSet(cmd).Tables[0];
            return dt;
        }

        /// <summary>
        /// Returns the full DataSet produced for the given monthId.
        /// </summary>
        public override DataSet GetRequiredAmountForReport(int monthId)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandText = "USP_TDS_GETREQUIREDAMOUNTFORREPORT",
                CommandType = CommandType.StoredProcedure,
            };

            cmd.Parameters.Add(new SqlParameter("@MONTHID", monthId));
            DataSet ds = DB.GetDataSet(cmd);
            return ds;
        }

        #region Regarding Form 15G & 15H

        /// <summary>
        /// The using block disposes the command even when GetDataSet throws. The SqlCommand(string)
        /// constructor leaves CommandType as Text, so the StoredProcedure assignment must come
        /// before the call.
        /// </summary>
        public override System.Data.DataTable Get15GExcludedRecords(int BranchID, int Quarter)
        {
            using (DbCommand cmd1 = new SqlCommand("USP_F15G_GetExcludedRecords"))
            {
                cmd1.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
                cmd1.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
                cmd1.CommandType = CommandType.StoredProcedure;
                return DB.GetDataSet(cmd1).Tables[0];
            }
        }

        /// <summary>
        /// Same pattern as Get15GExcludedRecords, using the 15H procedure.
        /// </summary>
        public override System.Data.DataTable Get15HExcludedRecords(int BranchID, int Quarter)
        {
            using (DbCommand cmd1 = new SqlCommand("USP_F15H_GetExcludedRecords"))
            {
                cmd1.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
                cmd1.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
                cmd1.CommandType = CommandType.StoredProcedure;
                return DB.GetDataSet(cmd1).Tables[0];
            }
        }

        /// <summary>
        /// MIS details for Form 15G/15H by branch, form and quarter.
        /// </summary>
        public override System.Data.DataTable GetMISForm15GHDetails(int BranchID, int formID, int quarter)
        {
            using (DbCommand cmd1 = new SqlCommand("USP_F15GH_GetMISForm15GHDetails"))
            {
                cmd1.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
                cmd1.Parameters.Add(new SqlParameter("@FORMID", formID));
                cmd1.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                cmd1.CommandType = CommandType.StoredProcedure;
                return DB.GetDataSet(cmd1).Tables[0];
            }
        }

        /// <summary>
        /// Runs the basic-details query and then the income-details query, each with its own
        /// command, and puts both lists into a single Form15GHDetail.
        /// </summary>
        public override Jalsano.TDS.BusinessObjects.Form15GH.Form15GHDetail Form15GHDetail(int branchID, int formID, int quarter)
        {
            BusinessObjects.Form15GH.Form15GHDetail f = new BusinessObjects.Form15GH.Form15GHDetail();
            f.BasicDetails = this.GetBasicDetails(branchID, formID, quarter);
            f.IncomeDetails = GetIncomeDetails(branchID, formID, quarter);
            return f;
        }

        /// <summary>
        /// Basic details come from a data reader rather than a DataSet; formID is handed to
        /// GetBasicDetailsFromReader together with the reader.
        /// </summary>
        private List<Jalsano.TDS.BusinessObjects.Form15GH.Form15GHBasicDetails> GetBasicDetails(int branchID, int formID, int quarter)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_F15GH_GETBASICDETAILS";
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            return this.GetBasicDetailsFromReader(DB.GetDataReader(cmd), formID);
        }

        /// <summary>
        /// Income details use the same three filters, but only the reader is passed to
        /// GetIncomeDetailsFromReader.
        /// </summary>
        private List<Jalsano.TDS.BusinessObjects.Form15GH.Form15GHIncomeDetails> GetIncomeDetails(int branchID, int formID, int quarter)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_F15GH_GETINCOMEDETAILS";
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            return this.GetIncomeDetailsFromReader(DB.GetDataReader(cmd));
        }

        #endregion

        /// <summary>
        /// name and pan are passed as given. With SqlClient, a parameter whose Value is null, as
        /// opposed to DBNull, is treated as not supplied.
        /// </summary>
        public override System.Data.DataTable GetChallanDeductioneReturnInfo(int branchID, int formID, int quarter, string name, string pan)
        {
            using (DbCommand cmd1 = new SqlCommand("USP_TDS_GetChallanDeductioneReturnInfo"))
            {
                cmd1.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cmd1.Parameters.Add(new SqlParameter("@FORMID", formID));
                cmd1.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                cmd1.Parameters.Add(new SqlParameter("@NAME", name));
                cmd1.Parameters.Add(new SqlParameter("@PAN", pan));
                cmd1.CommandType = CommandType.StoredProcedure;
                return DB.GetDataSet(cmd1).Tables[0];
            }
        }

        /// <summary>
        /// TDS deducted summary. The date strings go through the same empty-to-DBNull and
        /// yyyy-MM-dd conversion as GetChallanBalance, while the reference number, PAN and CU_accNo
        /// account number are passed unchanged.
        /// </summary>
        public override DataTable GetMISTDSDeductedSummary(int branchID, int formID,
            string fromDate, string toDate, string refNo, string pan, string CU_accNo)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetMISTDSDeductedSummary"))
            {
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
                if (fromDate == "")
                    cmd.Parameters.Add(new SqlParameter("@FROMDATE", DBNull.Value));
                else
                    cmd.Parameters.Add(new SqlParameter("@FROMDATE", Convert.ToDateTime(fromDate).ToString("yyyy-MM-dd")));
                if (toDate == "")
                    cmd.Parameters.Add(new SqlParameter("@TODATE", DBNull.Value));
                else
                    cmd.Parameters.Add(new SqlParameter("@TODATE", Convert.ToDateTime(toDate).ToString("yyyy-MM-dd")));
                cmd.Parameters.Add(new SqlParameter("@REFERENCENO", refNo));
                cmd.Parameters.Add(new SqlParameter("@PAN", pan));
                cmd.Parameters.Add(new SqlParameter("@ACCOUNTNUMBER", CU_accNo));
                cmd.CommandType = CommandType.StoredProcedure;
                return DB.GetDataSet(cmd).Tables[0];
            }
        }
    }
}
