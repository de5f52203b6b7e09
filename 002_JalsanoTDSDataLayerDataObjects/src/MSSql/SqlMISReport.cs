/*
 * Runs the MIS report stored procedures on SQL Server and hands back their result sets. Each
 * method builds a stored-procedure SqlCommand, binds its arguments and calls DB.GetDataSet; most
 * return only the first table. Optional filters are attached only when set: Common.DefaultDate
 * dates, empty section lists and zero month or value arguments are left off the call entirely.
 * Form15GHDetail is the one method that reshapes data. It joins three result sets of one procedure
 * into a typed object, using the base class row mappers and FillInterestDetails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Form15GH;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Microsoft SQL Server specific implementation of <see cref="MISReportDAO"/>.
    /// </summary>
    public class SqlMISReport : MISReportDAO
    {
        /*Challans Register   */

        /// <summary>
        /// GetMISChallansRegisterDetails
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="reportPeriod"></param>
        /// <param name="sectionNames"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <returns></returns>
        public override DataTable GetMISChallansRegisterDetails(int branchID, int formID, int reportPeriod, string sectionNames, DateTime fromDate,
                                                      DateTime toDate)
        {
            // The reportPeriod argument is bound as @QUARTER.
            SqlCommand command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GETCHALLANSREGDETAIL" };
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = reportPeriod;

            // Common.DefaultDate marks an unset date, and such a date is omitted rather than sent.
            // A set date must fit the SmallDateTime range, and it is rounded to the nearest
            // minute.
            if (fromDate != Common.DefaultDate)
            {
                command.Parameters.Add("@FROMDATE", SqlDbType.SmallDateTime).Value = fromDate;
            }
            if (toDate != Common.DefaultDate)
            {
                command.Parameters.Add("@TODATE", SqlDbType.SmallDateTime).Value = toDate;
            }
            // A null or empty sectionNames sends no @SECTIONNAMES. Any other string is passed
            // unchanged as one VarChar value.
            if (!string.IsNullOrEmpty(sectionNames))
            {
                command.Parameters.Add("@SECTIONNAMES", SqlDbType.VarChar).Value = sectionNames;
            }

            // Only the first table is returned. If the DataSet has no tables, indexing Tables[0]
            // throws.
            return DB.GetDataSet(command).Tables[0];
        }

        /*Deduction Register   */

        /// <summary>
        /// GetMISDeductionRegisterDetails
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="name"></param>
        /// <param name="sectionNames"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="showUnlinkedDeduction"></param>
        /// <returns></returns>
        public override DataTable GetMISDeductionRegisterDetails(int branchID, int formID, int quarter, string name,
                                                                 string sectionNames, DateTime fromDate, DateTime toDate, bool showUnlinkedDeduction,int value,bool isSB)
        {
            SqlCommand command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GETDEDUCTIONREGDETAIL" };
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            // @DEDUCTEENAME is sent in every case. A null name leaves Value null, which SqlClient
            // treats as a parameter not supplied, not as SQL NULL.
            command.Parameters.Add("@DEDUCTEENAME", SqlDbType.NVarChar).Value = name;
            if (!string.IsNullOrEmpty(sectionNames))
            {
                command.Parameters.Add("@SECTIONNAMES", SqlDbType.VarChar).Value = sectionNames;
            }
            // Dates follow the same DefaultDate rule as the challan register.
            if (fromDate != Common.DefaultDate)
            {
                command.Parameters.Add("@FROMDATE", SqlDbType.SmallDateTime).Value = fromDate;
            }
            if (toDate != Common.DefaultDate)
            {
                command.Parameters.Add("@TODATE", SqlDbType.SmallDateTime).Value = toDate;
            }
            // @SHOWUNLINKEDDEDUCTION is always sent as a bit.
            command.Parameters.Add("@SHOWUNLINKEDDEDUCTION", SqlDbType.Bit).Value = showUnlinkedDeduction;
            // value and isSB travel together, so value 0 drops both. For example, value 5 with
            // isSB true sends @VALUE 5 and @SBACCTS 1.
            if (value != 0)
            {
                command.Parameters.Add("@VALUE", SqlDbType.Int).Value = value;
                command.Parameters.Add("@SBACCTS", SqlDbType.Bit).Value = isSB;
            }
            return DB.GetDataSet(command).Tables[0];
        }

        /// <summary>
        /// TDSPaymentMISReport
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="name"></param>
        /// <param name="sectionNames"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <returns></returns>
        public override DataTable GetMISTDSPaymentRegisterDetails(int branchID, int formID, int quarter, string name, string sectionNames, DateTime fromDate, DateTime toDate)
        {
            // Takes the same parameters and optional-filter rules as the deduction register,
            // without the unlinked, value and SB filters.
            SqlCommand command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GETTDSPAYMENTREGISTERDETAIL" };
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            // As in the deduction register, a null name counts as not supplied.
            command.Parameters.Add("@DEDUCTEENAME", SqlDbType.NVarChar).Value = name;
            if (!string.IsNullOrEmpty(sectionNames))
            {
                command.Parameters.Add("@SECTIONNAMES", SqlDbType.VarChar).Value = sectionNames;
            }
            if (fromDate != Common.DefaultDate)
            {
                command.Parameters.Add("@FROMDATE", SqlDbType.SmallDateTime).Value = fromDate;
            }
            if (toDate != Common.DefaultDate)
            {
                command.Parameters.Add("@TODATE", SqlDbType.SmallDateTime).Value = toDate;
            }
            return DB.GetDataSet(command).Tables[0];
        }

        /// <summary>
        /// GetTDSRegisterDetails
        /// </summary>
        /// <param name="selectionType"></param>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="sectionNames"></param>
        /// <param name="deducteeID"></param>
        /// <returns></returns>
        public override DataTable GetTDSRegisterDetails(int selectionType, int branchID, int formID, DateTime fromDate, DateTime toDate, string sectionNames, int deducteeID)
        {
            // Every parameter here is sent unconditionally. An unset Common.DefaultDate therefore
            // goes to the procedure as is and must fit SmallDateTime, and a null sectionNames
            // counts as not supplied.
            SqlCommand command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GETACCOUNTCARDDETAIL" };
            command.Parameters.Add("@SELECTIONTYPE", SqlDbType.Int).Value = selectionType;
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            command.Parameters.Add("@FROMDATE", SqlDbType.SmallDateTime).Value = fromDate;
            command.Parameters.Add("@TODATE", SqlDbType.SmallDateTime).Value = toDate;
            command.Parameters.Add("@SECTIONNAMES", SqlDbType.VarChar).Value = sectionNames;
            // deducteeID is bound in every case, with no zero check.
            command.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = deducteeID;
            return DB.GetDataSet(command).Tables[0];
        }

        /// <summary>
        /// GetTDSDeductedRemittedForBranches
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="month"></param>
        /// <param name="formID"></param>
        /// <returns></returns>
        public override DataTable GetTDSDeductedRemittedForBranches(int branchID, int month, int formID)
        {
            SqlCommand command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GETTDSDEDUCTEDREMITTEDBRANCHWISE" };
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            // month 0 leaves @MONTH off. Any other value, for example 3, is sent as @MONTH 3.
            if (month != 0)
            {
                command.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;
            }
            return DB.GetDataSet(command).Tables[0];
        }

        /// <summary>
        /// The dates are bound as NVarChar text without parsing, so their format is whatever the
        /// caller passes.
        /// </summary>
        public override DataTable GetChallanBalance(int branchID, string fromDate, string toDate)
        {
            SqlCommand command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GETCHALLANBALANCE" };
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FROMDATE",SqlDbType.NVarChar).Value = fromDate;
            command.Parameters.Add("@TODATE", SqlDbType.NVarChar).Value = toDate;
            return DB.GetDataSet(command).Tables[0];
        }

        public override DataTable GetInvalidPANList(int userId)
        {
            SqlCommand command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_MIS_GETINVALIDPAN" };
            // Only the user id is sent; no branch or form filter applies.
            command.Parameters.Add("@USERID", SqlDbType.Int).Value = userId;
            return DB.GetDataSet(command).Tables[0];
        }

        /// <summary>
        /// Gets the data for Form3CD for the given Branch.
        /// </summary>
        /// <param name="q1">q1.</param>
        /// <param name="q2">q2.</param>
        /// <param name="q3">q3.</param>
        /// <param name="q4">q4.</param>
        /// <param name="branchId">Branch.</param>
        /// <returns></returns>
        public override DataSet GetForm3CDBranchWise(int q1, int q2, int q3, int q4, int branchId)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetForm3CD";
            // SqlParameter(name, value) infers SqlDbType from each int argument, so all five
            // parameters go as Int.
            command.Parameters.AddRange(new SqlParameter[]
                                            {
                                                new SqlParameter("@Q1", q1),
                                                new SqlParameter("@Q2", q2),
                                                new SqlParameter("@Q3", q3),
                                                new SqlParameter("@Q4", q4),
                                                new SqlParameter("@BRANCHID", branchId)
                                            });
            // Returns the whole DataSet, so every result set the procedure yields reaches the
            // caller.
            return DB.GetDataSet(command);
        }

        /// <summary>
        /// GetSalaryNotFoundList
        /// </summary>
        /// <param name="branchID"></param>
        /// <returns></returns>
        public override DataSet GetSalaryNotFoundList(int branchID)
        {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandText = "USP_TDS_GETSALARYNOTFOUND";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            // The type of @BRANCHID is inferred from the int argument. The whole DataSet is
            // returned.
            sqlCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            return DB.GetDataSet(sqlCommand);
        }
        /// <summary>
        /// GetInterestPaid
        /// </summary>
        /// <param name="referenceNo"></param>
        /// <returns></returns>
        public override DataTable GetInterestPaid(string referenceNo)
        {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandText = "USP_TDS_GETINTERESTPAIDDATA";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            // referenceNo is bound as @DEDUCTEECODE, with NVarChar inferred from the string. A
            // null referenceNo counts as not supplied.
            sqlCommand.Parameters.Add(new SqlParameter("@DEDUCTEECODE", referenceNo));
           
            return DB.GetDataSet(sqlCommand).Tables[0];
        }
        /// <summary>
        /// GetMISDeductionRegisterDetailsCBI
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="month"></param>
        /// <param name="sectionNames"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public override DataTable GetMISDeductionRegisterDetailsCBI(int branchID, int formID, int month, string sectionNames, int userId)
        {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandText = "USP_TDS_GETDEDUCTIONREGDETAILCBI";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            // @USERID is sent in every case, unlike @SECTIONNAMES and @MONTHID below.
            sqlCommand.Parameters.Add("@USERID", SqlDbType.Int).Value = userId;
            
            if (!string.IsNullOrEmpty(sectionNames))
            {
                sqlCommand.Parameters.Add("@SECTIONNAMES", SqlDbType.VarChar).Value = sectionNames;
            }

            // month 0 means no month filter. Any other value, for example 4, is sent as @MONTHID
            // 4.
            if (month != 0)
            {
                sqlCommand.Parameters.Add("@MONTHID", SqlDbType.Int).Value = month;
            }
            
            return DB.GetDataSet(sqlCommand).Tables[0];
        }
        /// <summary>
        /// GetMISChallansRegisterDetailsCBI
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="monthId"></param>
        /// <param name="sectionNames"></param>
        /// <returns></returns>
        public override DataTable GetMISChallansRegisterDetailsCBI(int branchID, int formID, int monthId, string sectionNames, int userId)
        {
            // Follows the same rules as GetMISDeductionRegisterDetailsCBI, calling the challan
            // register procedure instead.
            SqlCommand command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GETCHALLANSREGDETAILCBI" };
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            command.Parameters.Add("@USERID", SqlDbType.Int).Value = userId;

            if (!string.IsNullOrEmpty(sectionNames))
            {
                command.Parameters.Add("@SECTIONNAMES", SqlDbType.VarChar).Value = sectionNames;
            }

            // monthId 0 leaves @MONTHID off.
            if (monthId != 0)
            {
                command.Parameters.Add("@MONTHID", SqlDbType.Int).Value = monthId;
            }          

            return DB.GetDataSet(command).Tables[0];
        }

        /// <summary>
        /// GetRequiredAmountForReport
        /// </summary>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public override DataSet GetRequiredAmountForReport(int monthId)
        {
            SqlCommand command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GETREQUIREDAMTFORREPORTING" };
            // @MONTHID is the only parameter, so monthId 0 runs the procedure with no arguments.
            if (monthId != 0)
            {
                command.Parameters.Add(new SqlParameter("@MONTHID", monthId));
            }
            return DB.GetDataSet(command);
        }
        
        /// <summary>
        /// Get15GExcludedRecords
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <returns></returns>
        public override DataTable Get15GExcludedRecords(int BranchID, int Quarter)
        {
            // Differs from Get15HExcludedRecords only in the procedure name.
            SqlCommand command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GETF15GEXCLUDEDRECORDS" };
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            return DB.GetDataSet(command).Tables[0];
        }

        /// <summary>
        /// Get15HExcludedRecords
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <returns></returns>
        public override DataTable Get15HExcludedRecords(int BranchID, int Quarter)
        {
            // Differs from Get15GExcludedRecords only in the procedure name.
            SqlCommand command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GETF15HEXCLUDEDRECORDS" };
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            return DB.GetDataSet(command).Tables[0];
        }

        /// <summary>
        /// GetMISForm15GHDetails
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override DataTable GetMISForm15GHDetails(int BranchID, int formID, int quarter)
        {
            // Calls the same procedure as Form15GHDetail, but returns its first table raw instead
            // of building the typed object.
            SqlCommand command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GETFORM15GHDETAIL" };
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            return DB.GetDataSet(command).Tables[0];
        }

        /// <summary>
        /// Form15GHDetail
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override Form15GHDetail Form15GHDetail(int branchID, int formID, int quarter)
        {
            SqlCommand command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GETFORM15GHDETAIL" };
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            // The result sets are used by position: table 0 holds deductee rows, table 1 income
            // rows carrying DEDUCTEEID, and table 2 challan rows. With fewer than three tables,
            // the indexing below throws.
            DataSet challanDeductionSummary = DB.GetDataSet(command);

            Form15GHDetail form15GHDetailsObj = new Form15GHDetail();
          
            Form15GHInterestDetails interestDetails = new Form15GHInterestDetails();
            // FillInterestDetails runs before the deductee loop. The loop then adds to the
            // TotalTaxAmt of this same object.
            FillInterestDetails(interestDetails, challanDeductionSummary.Tables[2]);
            // CreateDataReader lets the base class reader mappers work on an in-memory table.
            // formID 1 picks the 15G mapper, and any other value picks the 15H mapper.
            List<Form15GHBasicDetails> basicAdminDetails = GetBasicDetailsFromReader(challanDeductionSummary.Tables[0].CreateDataReader(),formID);
            foreach (var admin in basicAdminDetails)
            {
                // Incomes are built here from table 1 rather than through
                // GetIncomeDetailsFromReader, so each deductee gets only its own rows.
                admin.Incomes = new List<Form15GHIncomeDetails>();
                // The filter text is DEDUCTEEID= followed by the id; for example, DeducteeID 42
                // gives DEDUCTEEID=42. Income rows whose id matches no deductee in table 0 are not
                // attached anywhere.
                DataRow[] incomeDetailRows = challanDeductionSummary.Tables[1].Select(string.Format("DEDUCTEEID=" + admin.DeducteeID));
                foreach (var incomeRow in incomeDetailRows)
                {
                    Form15GHIncomeDetails income = new Form15GHIncomeDetails();
                    // UniqueIDNumber and CustomerID are copied from the parent deductee, not read
                    // from the income row.
                    income.UniqueIDNumber = admin.UniqueIDNumber;
                    income.CustomerID = admin.CustomerID;
                    // Converting through Double accepts numeric or numeric-string values, then
                    // rounds half to even: 1500.5 becomes 1500 and 1501.5 becomes 1502. A DBNull
                    // amount throws.
                    income.AmtOfInc = Convert.ToInt32(Convert.ToDouble(incomeRow["AMTOFINC"]));
                    // ToString turns a DBNull column into an empty string instead of throwing.
                    income.SerialNo = incomeRow["SERIALNO"].ToString();
                    income.IdentificationNo = incomeRow["IDENFICATIONNUM"].ToString();
                    income.SectionName = incomeRow["SECTIONNAME"].ToString();
                    admin.Incomes.Add(income);
                }
                // Each deductee's EstimatedTotalIncPY is added to TotalTaxAmt. For example, two
                // deductees with 20000 and 35000 raise it by 55000.
                interestDetails.TotalTaxAmt += Convert.ToInt32(Convert.ToDouble(admin.EstimatedTotalIncPY));
            }

            // The result holds the deductee list, with incomes nested, and one shared interest
            // object.
            form15GHDetailsObj.BasicDetails = basicAdminDetails;
            form15GHDetailsObj.InterestDetails = interestDetails;
            return form15GHDetailsObj;
        }

        /// <summary>
        /// FillInterestDetails
        /// </summary>
        /// <param name="interestDetails"></param>
        /// <param name="dataTable"></param>
        private void FillInterestDetails(Form15GHInterestDetails interestDetails, DataTable dataTable)
        {
            // Every row writes into the same object, so the last challan row's values win. An
            // empty table leaves interestDetails as it came in.
            foreach (DataRow challanRow in dataTable.Rows)
            {
                interestDetails.ChallanNo = challanRow["CHALLANNO"].ToString();
                interestDetails.TIN = challanRow["TIN"].ToString();
                // The money columns go through Double and are rounded to Int32 half to even. A
                // DBNull in any of them throws.
                interestDetails.AmtOfTaxDeposited = Convert.ToInt32(Convert.ToDouble(challanRow["TAXDEPOSITED"])); 
                interestDetails.InterestCalculatedYear = challanRow["RELATEDYEAR"].ToString();
                interestDetails.IncomeTaxLiability =  Convert.ToInt32(Convert.ToDouble(challanRow["INCOMETAXLIABILITY"])); 
                interestDetails.InsuranceCommission = Convert.ToInt32(Convert.ToDouble(challanRow["INSURANCECOMMISSION"])); 
                interestDetails.ChqDdNo = challanRow["CHEQUEDDNO"].ToString();
                // CHALLANDATE must be non-null, or Convert.ToDateTime throws.
                interestDetails.DateOfDeposit = Convert.ToDateTime(challanRow["CHALLANDATE"]);
            }
        }

        /// <summary>
        /// GetChallanDeductioneReturnInfo
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="name"></param>
        /// <param name="pan"></param>
        /// <returns></returns>
        public override DataTable GetChallanDeductioneReturnInfo(int branchID, int formID, int quarter, string name,string pan)
        {
            SqlCommand command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GETCHALLANDEDUCTIONRETURNINFO" };
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            // name and pan are always sent as NVarChar. A null for either counts as not supplied.
            command.Parameters.Add("@DEDUCTEENAME", SqlDbType.NVarChar).Value = name;            
            command.Parameters.Add("@DEDUCTEEPAN", SqlDbType.NVarChar).Value = pan;
            
            return DB.GetDataSet(command).Tables[0];
        }

        /// <summary>
        /// GetMISTDSDeductedSummary
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="refNo"></param>
        /// <param name="pan"></param>
        /// <param name="CU_accNo"></param>
        /// <returns></returns>
        public override DataTable GetMISTDSDeductedSummary(int branchID, int formID, string fromDate, string toDate, string refNo, string pan, string CU_accNo)
        {
            SqlCommand command = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GETTDSDEDUCTEDSUMMARY" };
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            // Each date string is parsed under the current culture and resent as yyyy-MM-dd text.
            // An unparsable string throws FormatException, and a null string becomes
            // DateTime.MinValue.
            command.Parameters.Add("@FROMDATE", SqlDbType.NVarChar).Value = Convert.ToDateTime(fromDate).ToString("yyyy-MM-dd");
            command.Parameters.Add("@TODATE", SqlDbType.NVarChar).Value = Convert.ToDateTime(toDate).ToString("yyyy-MM-dd");
            // refNo, pan and CU_accNo are passed unchanged. A null for any of them counts as not
            // supplied.
            command.Parameters.Add("@REFNO", SqlDbType.NVarChar).Value = refNo;
            command.Parameters.Add("@PAN", SqlDbType.NVarChar).Value = pan;
            command.Parameters.Add("@CUACCNO", SqlDbType.NVarChar).Value = CU_accNo;
            
            return DB.GetDataSet(command).Tables[0];
        }
    }
}
