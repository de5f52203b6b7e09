/*
 * Supplies the SQL Server side of TdsDataDAO: each override builds a SqlCommand of type
 * StoredProcedure, names one procedure, binds its arguments as named parameters and hands the
 * command to a DB member. Most methods return the first DataTable of the DataSet that
 * DB.GetDataSet gives back, while a few return the whole DataSet. The three GetTextReportData
 * overloads, GetZOROBranches and GetAuditDetailSB read rows through DB.GetDataReader instead.
 * Three boolean methods turn the DB.ExecuteNonQuery result into success or failure. Several
 * methods choose the procedure name by comparing an int with SPOptions members, and some leave a
 * parameter out when a sentinel (Common.DefaultDate or -1) is passed.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.BusinessObjects.Company;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Class for loading TDS data
    /// </summary>
    public class SqlTdsData : TdsDataDAO
    {
        /// <summary>
        /// Method for getting TDS dataset
        /// </summary>
        /// <returns>DataTable specifying TDS data</returns>
        public override DataTable GetTdsData(int branchID, int month)
        {
            // Runs USP_TDS_GetTdsRecord for one branch and month. SqlParameter infers Int for both
            // values from their CLR type. Only Tables[0] of the returned DataSet is kept, so the
            // procedure must yield at least one result set, or indexing the empty table collection
            // throws.
            DataTable dataset = new DataTable();

            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetTdsRecord",
                CommandType = CommandType.StoredProcedure
            };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@MONTH", month));

            // Retreive the collection of tax deduction records
            dataset = DB.GetDataSet(dbCommand).Tables[0];
            // The command is disposed only after the table has been taken. The DataTable holds its
            // own rows, so it stays usable once the command is gone.
            dbCommand.Dispose();

            return dataset;
        }

        public override DataTable DirectTaxes(System.DateTime date)
        {
              // Only a start date is bound, as @FROMDATE with DateTime inferred from the argument.
              // No end date is sent to USP_TDS_DirectTaxes from this method.
              DataTable dataset = new DataTable();

            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_DirectTaxes",
                CommandType = CommandType.StoredProcedure
            };
            dbCommand.Parameters.Add(new SqlParameter("@FROMDATE", date));
            // Retreive the collection of tax deduction records
            dataset = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();

            return dataset;
        }

        public override DataTable GetDirectTax(System.DateTime challanDate, int month, int finYear, bool IsMonthWise)
        {
            // Calls USP_TDS_GetDirectTax with an optional challan date plus month, financial year
            // and a month-wise flag.
            DataTable dataTable = new DataTable();

            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetDirectTax",
                CommandType = CommandType.StoredProcedure
            };
            // Common.DefaultDate acts as a "no date" value. When challanDate equals it,
            // @CHALLANPAIDDATE is not added at all. The procedure is then called without that
            // parameter and relies on its own declared default, or fails if it declares none.
            if (challanDate != Common.DefaultDate)
                dbCommand.Parameters.Add(new SqlParameter("@CHALLANPAIDDATE", challanDate));
            dbCommand.Parameters.Add(new SqlParameter("@MONTH", month));
            dbCommand.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
            // IsMonthWise goes as a Bit. Month and finYear are always sent, whichever way the flag
            // is set and whether or not the date was included.
            dbCommand.Parameters.Add(new SqlParameter("@ISMONTHWISE", IsMonthWise));
            
            // Retreive the collection of tax deduction records
            dataTable = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();

            return dataTable;
        }

        public override DataTable GetDeductionDetail(System.DateTime fromDate, System.DateTime toDate, int value,bool IsIB)
        {
            DataTable dataTable = new DataTable();

            // The procedure is chosen by comparing value with two SPOptions members.
            // DeductionRateHigh selects the more-than-rate procedure and DeductionRateLess the
            // less-than-rate one. Every other value, including unrelated SPOptions members, falls
            // through to USP_TDS_GetRecordsHavingRateZero.
            DbCommand sqlcommand = new SqlCommand { CommandText = (value == (int)SPOptions.DeductionRateHigh) ? "USP_TDS_GetRecordsHavingTdsmorethanRate" : (value == (int)SPOptions.DeductionRateLess) ? "USP_TDS_GetRecordHavingTdslessthanRate" : "USP_TDS_GetRecordsHavingRateZero", CommandType = CommandType.StoredProcedure };
            // The same three parameters are bound whichever procedure was chosen above. Each of
            // the three procedures must therefore accept @FROMDATE, @TODATE and @ISIB.
            sqlcommand.Parameters.Add(new SqlParameter("@FROMDATE", fromDate));
            sqlcommand.Parameters.Add(new SqlParameter("@TODATE", toDate));
            sqlcommand.Parameters.Add(new SqlParameter("@ISIB", IsIB));
           
            dataTable = DB.GetDataSet(sqlcommand).Tables[0];
            return dataTable;
        }

        public override DataTable GetPaymentDetails(System.DateTime fromDate, System.DateTime toDate, int value, bool IsIB)
        {
            DataTable dataTable = new DataTable();

            // Only SPOptions.Pending selects the pending-payments procedure. Any other int, not
            // just a "made" option, yields USP_TDS_GetPaymentMadeDetails with the same date range
            // and IsIB flag.
            DbCommand sqlcommand = new SqlCommand { CommandText = (value == (int)SPOptions.Pending) ? "USP_TDS_GetPendingPaymentDetails" : "USP_TDS_GetPaymentMadeDetails", CommandType = CommandType.StoredProcedure };
            sqlcommand.Parameters.Add(new SqlParameter("@FROMDATE", fromDate));
            sqlcommand.Parameters.Add(new SqlParameter("@TODATE", toDate));
            sqlcommand.Parameters.Add(new SqlParameter("@ISIB", IsIB));
            
            dataTable = DB.GetDataSet(sqlcommand).Tables[0];
            return dataTable;
        }

        public override DataTable GetRemittanceDetail(System.DateTime fromDate, System.DateTime toDate)
        {
            DataTable dataTable = new DataTable();

            // Fetches remittance rows between two dates. Both ends are always bound, and no branch
            // or IB flag is sent.
            DbCommand sqlcommand = new SqlCommand { CommandText = "USP_TDS_GetRemittanceDetail", CommandType = CommandType.StoredProcedure };
            sqlcommand.Parameters.Add(new SqlParameter("@FROMDATE", fromDate));
            sqlcommand.Parameters.Add(new SqlParameter("@TODATE", toDate));

            dataTable = DB.GetDataSet(sqlcommand).Tables[0];
            return dataTable;
        }

        public override DataTable GetBranchesDetail(int value, int branchID)
        {
            DataTable dataTable = new DataTable();

            // SPOptions.TanApplied picks the TAN-applied branches procedure, and any other value
            // picks the non-deductor branches procedure. In both cases branchID is sent under the
            // name @ROBRANCHID, not @BRANCHID.
            DbCommand sqlcommand = new SqlCommand { CommandText = (value == (int)SPOptions.TanApplied) ? "USP_TDS_GetTanAppliedBranches" : "USP_TDS_GetNonDeductorBranches", CommandType = CommandType.StoredProcedure };
            sqlcommand.Parameters.Add(new SqlParameter("@ROBRANCHID", branchID));
           
            dataTable = DB.GetDataSet(sqlcommand).Tables[0];
            return dataTable;
        }

        public override DataTable GetBranchesDetailBasedOnMonth(System.DateTime fromDate, System.DateTime toDate)
        {
            DataTable dataTable = new DataTable();
            // Despite the month in the method name, it takes a from/to date pair and binds both
            // ends to the procedure named here. No month number is computed in this method.
            DbCommand dbCommand = new SqlCommand { CommandText ="USP_TDS_GetNonDeductorFinacle", CommandType = CommandType.StoredProcedure };
            dbCommand.Parameters.Add(new SqlParameter("@FROMDATE", fromDate));
            dbCommand.Parameters.Add(new SqlParameter("@TODATE", toDate));
                
            dataTable = DB.GetDataSet(dbCommand).Tables[0];
            return dataTable;
        }

        public override DataTable GetTDSDetail(int quarter,bool IsIB)
        {
            DataTable dataTable = new DataTable();

            // Sends the quarter as an Int and IsIB as a Bit to USP_TDS_GetTDSGreaterAmt, and
            // returns the first result table.
            DbCommand dbCommand = new SqlCommand { CommandText = "USP_TDS_GetTDSGreaterAmt", CommandType = CommandType.StoredProcedure };
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            dbCommand.Parameters.Add(new SqlParameter("@ISIB", IsIB));
            
            dataTable = DB.GetDataSet(dbCommand).Tables[0];
            return dataTable;
        }

        public override List<string> GetTextReportData(short month, int finYear)
        {
            // The short month is bound as @MONTHYEAR and, by SqlParameter's type inference, goes
            // as SmallInt. finYear goes as Int.
            DbCommand sqlcommand = new SqlCommand { CommandText = "USP_TDS_GETBRANCHWISEDEDUCTIONFINACLE", CommandType = CommandType.StoredProcedure };
            sqlcommand.Parameters.Add(new SqlParameter("@MONTHYEAR", month));
            sqlcommand.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
            
            // The reader is checked for null before use. When it is null, the method returns the
            // empty list and skips the cleanup block.
            DbDataReader dataReader = DB.GetDataReader(sqlcommand);
            List<string> result = new List<string>();
            if (dataReader != null)
            {
                // Each row adds one string from its TEXTFILE column, in the order the reader
                // returns rows. If the result has no such column, the reader's name indexer
                // throws.
                while (dataReader.Read())
                {
                    result.Add(dataReader["TEXTFILE"].ToString());
                }
                // Close, Dispose and the command's Dispose all sit inside the null check, so they
                // run only when a reader was returned.
                dataReader.Close();
                dataReader.Dispose();
                sqlcommand.Dispose();
            }
            return result;
        }

        public override List<string> GetTextReportData(System.DateTime date)
        {
            // Uses the same read loop as the month/year overload, but against the branch-wise
            // remittance procedure with a single @DATE. Overload resolution on the argument types
            // (short and int, one DateTime, or two DateTimes) decides which of the three overloads
            // runs.
            DbCommand sqlcommand = new SqlCommand { CommandText = "USP_TDS_GETBRANCHWISEREMITTANCE", CommandType = CommandType.StoredProcedure };
            sqlcommand.Parameters.Add(new SqlParameter("@DATE", date));
            
            // A null reader again yields an empty list rather than an exception from this method.
            DbDataReader dataReader = DB.GetDataReader(sqlcommand);
            List<string> result = new List<string>();
            if (dataReader != null)
            {
                while (dataReader.Read())
                {
                    result.Add(dataReader["TEXTFILE"].ToString());
                }
                dataReader.Close();
                dataReader.Dispose();
                sqlcommand.Dispose();
            }
            return result;
        }

        public override List<string> GetTextReportData(System.DateTime fromDate, System.DateTime toDate)
        {
            DataTable dataTable = new DataTable();
            // This overload is reached by passing two DateTime values. It binds the range to
            // USP_TDS_GETMONTHRANGEDEDREMITTED and collects TEXTFILE values exactly as the other
            // two overloads do.
            DbCommand sqlcommand = new SqlCommand { CommandText = "USP_TDS_GETMONTHRANGEDEDREMITTED", CommandType = CommandType.StoredProcedure };
            sqlcommand.Parameters.Add(new SqlParameter("@FROMDATE", fromDate));
            sqlcommand.Parameters.Add(new SqlParameter("@TODATE", toDate));
           
            DbDataReader dataReader = DB.GetDataReader(sqlcommand);
            List<string> result = new List<string>();
            if (dataReader != null)
            {
                while (dataReader.Read())
                {
                    result.Add(dataReader["TEXTFILE"].ToString());
                }
                dataReader.Close();
                dataReader.Dispose();
                sqlcommand.Dispose();
            }
            return result;
        }


        public override DataTable GetTDSMonthWise(System.DateTime fromDate, System.DateTime toDate, bool IsSuperAdmin, int branchID)
        {
            // This method does no filtering of its own: IsSuperAdmin and branchID are only
            // forwarded as parameters. The first result table is returned directly, without a
            // local variable or dispose.
            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetTdsDetailMonthWise",
                CommandType = CommandType.StoredProcedure
            };
            dbCommand.Parameters.Add(new SqlParameter("@FROMDATE", fromDate));
            dbCommand.Parameters.Add(new SqlParameter("@TODATE", toDate));
            dbCommand.Parameters.Add(new SqlParameter("@ISSUPERADMIN", IsSuperAdmin));
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            // Retreive the collection of tax deduction records
            return DB.GetDataSet(dbCommand).Tables[0];
        }


        public override DataTable GetDateWiseTDSDeducted(System.DateTime deductedDate, int branchID, int value)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_DateWiseTDSDeducted"
            };
            dbCommand.Parameters.Add(new SqlParameter("@DEDUCTEDDATE", deductedDate));
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            // Here value is forwarded as @VALUE. It does not choose the procedure name, unlike
            // GetDeductionDetail and GetPaymentDetails, where a similar int picks between
            // procedures.
            dbCommand.Parameters.Add(new SqlParameter("@VALUE", value));

            return DB.GetDataSet(dbCommand).Tables[0];
        }


        public override DataTable GetTDSDeductedRemitted(int branchID, int month, int value)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetTDSDeductedRemitted"
            };
            // Parameters are added in a different order from the method's arguments. For a
            // stored-procedure command, SqlClient sends parameters by name, so their order in the
            // collection does not change which argument lands where.
            dbCommand.Parameters.Add(new SqlParameter("@MONTH", month));
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@VALUE", value));
            return DB.GetDataSet(dbCommand).Tables[0];
        }

        public override DataTable GetPendingPaymentRecords(int branchID, int value)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetPendingPaymentRecords"
            };
            // Branch and an int value are the only inputs. The value is passed unchanged as
            // @VALUE, as in the two methods above.
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@VALUE", value));
            return DB.GetDataSet(dbCommand).Tables[0];
        }


        public override DataTable GetChallanTransactionDetail(System.DateTime challanPaidDate)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallanTransactionDetail"
            };
            // The challan paid date is the single filter for USP_TDS_GetChallanTransactionDetail.
            dbCommand.Parameters.Add(new SqlParameter("@CHALLANPAIDDATE", challanPaidDate));
            return DB.GetDataSet(dbCommand).Tables[0];
        }


        public override DataTable GetDeducteeWithInvalidPAN(bool IsEmployee)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDeducteeWithInvalidPAN"
            };
            // IsEmployee, sent as a Bit, is the only input to the invalid-PAN procedure.
            dbCommand.Parameters.Add(new SqlParameter("@ISEMPLOYEE", IsEmployee));
            return DB.GetDataSet(dbCommand).Tables[0];
        }

        public override List<CompanyBranch> GetZOROBranches()
        {
            // Branches starts null and is replaced by whatever GetZOROBranchesFromDataReader
            // returns. The caller gets that helper's result unchanged.
            List<CompanyBranch> Branches = null;
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetZOROBranch"
            };

            // retrieve the list of branches
            DbDataReader dreader = DB.GetDataReader(dbCommand);

            // The reader is handed to the helper before any null check. The helper therefore also
            // receives a null reader when DB.GetDataReader returned none.
            Branches = this.GetZOROBranchesFromDataReader(dreader);

            // always close the data reade/result 
            if (dreader != null)
            {
                // Closing comes after the helper has consumed the rows. Closing first would leave
                // it nothing to read.
                dreader.Close();
                dreader.Dispose();
            }

            // The command is disposed whether or not a reader came back.
            dbCommand.Dispose();

            // return the list of branches
            return Branches;
        }

        public override bool LinkingUnlinkedZeroTDS(int quarter,int branchId)
        {
            // Runs the linking procedure for one quarter and branch, and reports success from the
            // non-query result.
            SqlCommand sqlCommand = new SqlCommand { CommandText = "USP_TDS_LINKINGUNLINKEDZEROTDS", CommandType = CommandType.StoredProcedure };
            sqlCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            sqlCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            // The result goes through Common.ConvertToInt and is tested with >= 0. A result of 0
            // therefore returns true just as 12 does, and only a negative converted value returns
            // false.
            return (Common.ConvertToInt(DB.ExecuteNonQuery(sqlCommand)) >= 0);
        }

        public override DataTable eReturnInfo(int quarter, int reportType)
        {
            // reportType is matched against three SPOptions members. ReturnNotGenerated maps to
            // the not-generated procedure, ReturnGeneratedAndFailed to
            // USP_TDS_ERETURNGENERATEDANDFILED, and ReturnGeneratedButNotFiled to the
            // generated-but-not-filed procedure.
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = reportType == (int)SPOptions.ReturnNotGenerated ? "USP_TDS_ERETURNNOTGENERATED"
                                : reportType == (int)SPOptions.ReturnGeneratedAndFailed ? "USP_TDS_ERETURNGENERATEDANDFILED"
                                : reportType == (int)SPOptions.ReturnGeneratedButNotFiled ? "USP_TDS_ERETURNGENERATEDBUTNOTFILED" : ""
            };
            // Only @QUARTER is bound, so each of the three procedures is called with that single
            // parameter.
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return DB.GetDataSet(dbCommand).Tables[0];
        }
        public override DataTable DeductionIndentification194A(System.DateTime startDate, System.DateTime endDate)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_DEDIDENTIFICATION194A"
            };
            // These dates go as @STARTDATE and @ENDDATE, not the @FROMDATE and @TODATE names used
            // elsewhere in this class.
            dbCommand.Parameters.Add(new SqlParameter("@STARTDATE", startDate));
            dbCommand.Parameters.Add(new SqlParameter("@ENDDATE", endDate));
            return DB.GetDataSet(dbCommand).Tables[0];
        }
        public override DataTable TanInformation(int quarter)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText ="USP_TDS_TANINFORMATION"
            };
            // The quarter is the only input to the TAN information procedure.
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return DB.GetDataSet(dbCommand).Tables[0];
        }
        public override DataTable DeductionsWithDTAAFlag(int quarter)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_DEDUCTIONSWITHDTAAFLAG"
            };
            // Deductions carrying the DTAA flag are fetched per quarter, with the quarter as the
            // only parameter.
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return DB.GetDataSet(dbCommand).Tables[0];
        }
        public override DataTable URNInformation(int rptType,System.DateTime deductionDate)
        {
            DbCommand dbCommand = new SqlCommand 
            { 
                CommandType = CommandType.StoredProcedure, 
                CommandText = rptType == (int)SPOptions.URNSummary ? "USP_TDS_URNSummary" : rptType == (int)SPOptions.URNDetails ? "USP_TDS_URNDetails"  : ""
            };
            dbCommand.Parameters.Add(new SqlParameter("@DEDDATE", deductionDate));
            return DB.GetDataSet(dbCommand).Tables[0];
        }
        public override DataTable DailyImportReport(System.DateTime date)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_DailyImportReport"
            };
            // The parameter is named @Date in mixed case, and the single date is the only filter.
            dbCommand.Parameters.Add(new SqlParameter("@Date", date));
            return DB.GetDataSet(dbCommand).Tables[0];
        }
        public override DataTable RecordsWith197Certificates()
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_RecordsWith197Certificate"
            };
            // No parameters are bound, so the procedure's whole first result table is returned.
            return DB.GetDataSet(dbCommand).Tables[0];
        }
        public override DataTable HigherRateWronglySelected(int quarter)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_HigherRateSelectedWrongly"
            };
            // Quarter goes under @Quarter to the procedure that lists higher-rate selections.
            dbCommand.Parameters.Add(new SqlParameter("@Quarter", quarter));
            return DB.GetDataSet(dbCommand).Tables[0];
        }
        public override DataTable DeductedAmountOnGiveDate(System.DateTime deductedDate)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_DeductedAmtOnGivenDate"
            };
            // The deducted date is the one input, bound as @DEDUCTEDDATE.
            dbCommand.Parameters.Add(new SqlParameter("@DEDUCTEDDATE", deductedDate));
            return DB.GetDataSet(dbCommand).Tables[0];
        }
        public override DataTable GetListForInterestRecalculation(int quarter)
        {
            // Reads the list for a quarter. It shares the @QUARTER input with
            // InterestAmountRecalculation, which runs a separate procedure as a non-query.
            SqlCommand sqlCommand = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GetListForInterestRecalculation" };
            sqlCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return DB.GetDataSet(sqlCommand).Tables[0];
        }
        public override bool InterestAmountRecalculation(int quarter)
        {
            SqlCommand sqlCommand = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_InterestAmountRecalculation" };
            sqlCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            // This check is stricter than in the two linking methods. The raw result must be above
            // zero, so 0 returns false and 5 returns true, and Common.ConvertToInt is not applied.
            return (DB.ExecuteNonQuery(sqlCommand) > 0);
        }
        public override DataTable GetChallanReport(string sectionName, System.DateTime fromDate, System.DateTime toDate)
        {
            DataTable result = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallanReport"
            };
            // Parameters here are declared with an explicit SqlDbType instead of being inferred.
            // sectionName goes as NVarChar, and a null sectionName leaves the parameter's Value
            // null, which SqlClient does not send as a value.
            dbCommand.Parameters.Add("@SECTION", SqlDbType.NVarChar).Value = sectionName;
            
            // Each date is bound only when it differs from Common.DefaultDate, so either end of
            // the range can be left open on its own. Passing DefaultDate for both calls the
            // procedure with @SECTION alone.
            if(fromDate != Common.DefaultDate)
                dbCommand.Parameters.Add("@FROMDATE", SqlDbType.DateTime).Value = fromDate;

            if (toDate != Common.DefaultDate)
                dbCommand.Parameters.Add("@TODATE", SqlDbType.DateTime).Value = toDate;

            result = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return result;
        }

        public override DataTable BranchesWithVendorPayment(int month)
        {
            DataTable result = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_BranchesWithVendorPayment"
            };
            // @MONTH is typed Int explicitly. This method and the next four share the same shape
            // and differ only in the procedure they call.
            dbCommand.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;

            result = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return result;
        }
        public override DataTable BranchesWithNoVendorPayment(int month)
        {
            DataTable result = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_BranchesWithNoVendorPayment"
            };
            // Runs the counterpart procedure for branches without vendor payment, for the same
            // month input.
            dbCommand.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;

            result = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return result;
        }
        public override DataTable ChallanNotCreatedForDeduction(int month)
        {
            DataTable result = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_CHALLANNOTCREATEDFORDEDUCTION"
            };
            // Lists deductions with no challan for the month, returning the first result table.
            dbCommand.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;

            result = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return result;
        }
        public override DataTable ChallanNotCreatedForBranch(int month)
        {
            DataTable result = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText ="USP_TDS_CHALLANNOTCREATEDFORBRANCH"
            };
            // Lists branches with no challan for the month, using the same Int parameter.
            dbCommand.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;

            result = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return result;
        }
        public override DataTable PaymentandTDSReport(int month)
        {
            DataTable result = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_PaymentAndTDSReport"
            };
            // Produces the payment-and-TDS report for the given month.
            dbCommand.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;

            result = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return result;
        }

        public override DataSet RemittanceDetail(int month, int financeYear)
        {
            // Returns the whole DataSet rather than Tables[0]. Every result set the procedure
            // yields reaches the caller, and a result with no tables is returned here without an
            // indexing error.
            DataSet result = new DataSet();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_RemittanceDetail"
            };
            dbCommand.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;
            // The financeYear argument is bound under the name @FINANCIALYEAR.
            dbCommand.Parameters.Add("@FINANCIALYEAR", SqlDbType.Int).Value = financeYear;

            result = DB.GetDataSet(dbCommand);
            dbCommand.Dispose();
            return result;
        }

        public override bool LinkingBGLCodetoZeroTDS(int quarter, int branchId)
        {
            SqlCommand sqlCommand = new SqlCommand { CommandText = "USP_TDS_LINKINGBGLCODETOZEROTDS", CommandType = CommandType.StoredProcedure };
            sqlCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            sqlCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            // Uses the same success rule as LinkingUnlinkedZeroTDS: the converted result must be
            // zero or more for true.
            return (Common.ConvertToInt(DB.ExecuteNonQuery(sqlCommand)) >= 0);
        }


        #region Save Borough
        public override DataSet GetMismatchDetailsSB(bool IsHO, bool IsRO, int monthID, int branchID)
        {
            DataSet result = new DataSet();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetMismatchDetailsSB"
            };
            // IsHO and IsRO are both sent as Bit. Nothing here restricts their combination; the
            // procedure receives whatever pair the caller passes.
            dbCommand.Parameters.Add("@ISHO", SqlDbType.Bit).Value = IsHO;
            dbCommand.Parameters.Add("@ISRO", SqlDbType.Bit).Value = IsRO;
            dbCommand.Parameters.Add("@MONTH", SqlDbType.Int).Value = monthID;
            dbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;

            // The full DataSet is returned, so all mismatch result sets stay available to the
            // caller.
            result = DB.GetDataSet(dbCommand);
            dbCommand.Dispose();
            return result;
        }

        public override DataSet GetChallanRemitanceSB(bool IsHO, int monthID, int branchID)
        {
            DataSet result = new DataSet();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChallanRemittedReportSB"
            };
            // Takes the head-office flag, month and branch, and returns every result set of the
            // challan-remitted report.
            dbCommand.Parameters.Add("@ISHO", SqlDbType.Bit).Value = IsHO;
            dbCommand.Parameters.Add("@MONTH", SqlDbType.Int).Value = monthID;
            dbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;

            result = DB.GetDataSet(dbCommand);
            dbCommand.Dispose();
            return result;
        }

        public override List<BusinessObjects.AuditTrailSB> GetAuditDetailSB(int monthID, int branchID, bool IsHO, int branchFilter)
        {
            List<BusinessObjects.AuditTrailSB> audit = new List<BusinessObjects.AuditTrailSB>();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetAuditDetailReportSB"
            };
            dbCommand.Parameters.Add("@MONTHID", SqlDbType.Int).Value = monthID;
            dbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            dbCommand.Parameters.Add("@ISHO", SqlDbType.Int).Value = IsHO;

            // -1 means "no filter" for branchFilter: with -1, @BRANCHFILTER is left out of the
            // call. Any other value, including 0, is sent as an Int.
            if (branchFilter != -1)
                dbCommand.Parameters.Add("@BRANCHFILTER", SqlDbType.Int).Value = branchFilter;

            // The reader goes straight to GetAuditDataset, whose list becomes the return value.
            // The reader is consumed there before the command is disposed.
            DbDataReader result = DB.GetDataReader(dbCommand);
            audit = GetAuditDataset(result);
            dbCommand.Dispose();
            return audit;
        }
        #endregion
        public override DataTable GetChallanUnutilised(string branchCode, int isParent)
        {
            DataTable dataTable = new DataTable();
            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GETUNUTILISEDCHALLANDETAILS",
                CommandType = CommandType.StoredProcedure
            };
            // branchCode is sent as @BRANCHCODES and isParent as an int @ISPARENT, not a bool. The
            // string's contents are passed through unchecked.
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCode));
            dbCommand.Parameters.Add(new SqlParameter("@ISPARENT", isParent));

            dataTable = DB.GetDataSet(dbCommand).Tables[0];


            return dataTable;
        }

        public override DataTable GetReconcilDeductions(int month)
        {
            DataTable dataTable = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_RPT_ReconciliationOfDeduction"
            };
            // The month argument is bound under the name @PAYMENTMONTH.
            dbCommand.Parameters.Add("@PAYMENTMONTH", SqlDbType.Int).Value = month;

            dataTable = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return dataTable;
        }

        public override DataTable GetChallanReconcil(int quarter)
        {
            DataTable dataTable = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_RPT_ChallanReconciliation"
            };
            // Per-quarter challan reconciliation, with the quarter typed as Int.
            dbCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;

            dataTable = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return dataTable;
        }

        public override DataTable GetBranchHierarchy()
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_RPT_BranchHeirarchy"
            };
            // With no parameters, the branch hierarchy comes back as the procedure's first table.
            return DB.GetDataSet(dbCommand).Tables[0];
        }

        public override DataTable GetManualDedChalNotPaid(int quarter)
        {
            var dataTable = new DataTable();
            var dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_RPT_ManualDedChalNotPaid"
            };
            // Fetches manual deductions whose challan is unpaid for the quarter.
            dbCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;

            dataTable = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return dataTable;
        }
        public override DataTable GetCustomerWiseIntPaidDetails(int month, string referenceNo = null)
        {
            var dataTable = new DataTable();
            var dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_RPT_GetCustomerWiseIntrPaidDetails"
            };
            dbCommand.Parameters.Add(new SqlParameter("@MONTH", month));
            // An empty referenceNo is turned into null, so "" and the default null reach the
            // procedure the same way: as a parameter whose Value is null, which SqlClient does not
            // send as a value.
            dbCommand.Parameters.Add(new SqlParameter("@REFERENCENO",
                referenceNo == "" ? null : referenceNo));

            dataTable = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return dataTable;
        }

        public override DataTable GetShortDeductionDetails(System.DateTime fromDate, System.DateTime toDate,
            string branchCodes = null, string tanList = null)
        {
            var dataTable = new DataTable();
            var dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_RPT_GetShortDeductionDetails"
            };
            // Both filters map an empty string to the literal "-1", while null, the default, is
            // passed through unchanged. "" and null therefore reach the procedure differently: ""
            // sends "-1", null sends a null Value, and any other string goes as is.
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES",
                branchCodes == "" ? "-1" : branchCodes));
            dbCommand.Parameters.Add(new SqlParameter("@TANLIST", tanList == "" ? "-1" : tanList));
            dbCommand.Parameters.Add(new SqlParameter("@FROMDATE", fromDate));
            dbCommand.Parameters.Add(new SqlParameter("@TODATE", toDate));

            dataTable = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return dataTable;
        }

        public override DataTable GetNoPANInDeductions(string branchCodes, string tanList)
        {
            var dataTable = new DataTable();
            var dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_NOPANINDEDUCTIONS"
            };
            // Neither filter is changed here, unlike in GetShortDeductionDetails: empty strings go
            // through as they are. tanList is bound under the name @TANS.
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
            dbCommand.Parameters.Add(new SqlParameter("@TANS", tanList));

            dataTable = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return dataTable;
        }

        public override DataTable GetTdsRecordsHaving15GHBasedonPAN(int _quarter, string panList)
        {
            DataTable dt = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetTdsRecordsHaving15GHBasedonPAN"
            };
            // The PAN list is sent as one string under @PAN, alongside the quarter.
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", _quarter));
            dbCommand.Parameters.Add(new SqlParameter("@PAN", panList));
            

            dt = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return dt;
        }

        public override DataTable GetTDSReconciliationReport(string months)
        {
            DataTable dt = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetTDSReconciliationReport"
            };
            // All months are passed as one string in @MONTHS. Any splitting is left to the
            // procedure.
            dbCommand.Parameters.Add(new SqlParameter("@MONTHS", months));


            dt = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return dt;
        }
        public override DataTable GetCorrReqDet(string name, string pan, string referenceno, int _selectionType, int _formID, int _finYear,int Corr_Status,string branchCode, string newConstring)
        {
            DataTable dt = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetCorrectionRequestDetails"
            };
            dbCommand.Parameters.Add(new SqlParameter("@NAME", name));
            dbCommand.Parameters.Add(new SqlParameter("@PAN", pan));
            dbCommand.Parameters.Add(new SqlParameter("@REFERENCENO", referenceno));
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODE", branchCode));
            dbCommand.Parameters.Add(new SqlParameter("@CORRECTIONTYPEID", _selectionType));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", _formID));
            dbCommand.Parameters.Add(new SqlParameter("@FINYEAR", _finYear));
            dbCommand.Parameters.Add(new SqlParameter("@STATUS", Corr_Status));
       
            // This is the only call in the class that passes a second argument, newConstring, to
            // DB.GetDataSet; every other method uses the one-argument form. _selectionType goes as
            // @CORRECTIONTYPEID and Corr_Status as @STATUS.
            dt = DB.GetDataSet(dbCommand, newConstring).Tables[0];
            dbCommand.Dispose();
            return dt;
        }

        public override DataTable GetForm27QDeductionDetails(int _quarter, int countryID, double taxRate, int formID)
        {
            DataTable dt = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetForm27QDeductionDetails"
            };
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", _quarter));
            dbCommand.Parameters.Add(new SqlParameter("@COUNTRYID", countryID));
            // taxRate is a double, so SqlParameter infers SqlDbType.Float for @TAXRATE. Country,
            // quarter and form ID go as Int.
            dbCommand.Parameters.Add(new SqlParameter("@TAXRATE", taxRate));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));

            dt = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return dt;
        }

        #region Certificate Reports

        public override DataTable GetDeductionfor194CDefaults(System.DateTime fromDate, System.DateTime toDate)
        {
            DataTable dt = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetDeductionfor194CDefaults"
            };
            // Binds the date range for the 194C defaults procedure and returns its first table.
            dbCommand.Parameters.Add(new SqlParameter("@FROMDATE", fromDate));
            dbCommand.Parameters.Add(new SqlParameter("@TODATE", toDate));
            

            dt = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return dt;
        }
        #endregion

        #region TRACES Reports
        public override DataTable Get197CertificateIncomplete(string branchCodes, string certficateNos)
        {
            DataTable dt = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_197CERTIFICATEINCOMPLETE"
            };
            // Branch codes and certificate numbers each go as a single string parameter,
            // @BRANCHCODES and @CERTNOS.
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
            dbCommand.Parameters.Add(new SqlParameter("@CERTNOS", certficateNos));


            dt = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return dt;
        }
        public override DataTable GetCDandDDInformation(string referenceno, string pan, int formID, int quarter)
        {
            DataTable dt = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetCDandDDInformation"
            };
            // referenceno is bound under the name @CUSTID, together with PAN, form ID and quarter.
            dbCommand.Parameters.Add(new SqlParameter("@CUSTID", referenceno));
            dbCommand.Parameters.Add(new SqlParameter("@PAN", pan));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            

            dt = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return dt;
        }
        public override DataTable GetTotalAmountVSCertificateLimit(string branchCodes, string certficateNos)
        {
            DataTable dt = new DataTable();
            SqlCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_TOTALAMOUNTVSCERTIFICATELIMIT"
            };
            // Uses the same @BRANCHCODES and @CERTNOS pair as Get197CertificateIncomplete, but
            // runs the procedure that compares total amounts with certificate limits.
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
            dbCommand.Parameters.Add(new SqlParameter("@CERTNOS", certficateNos));


            dt = DB.GetDataSet(dbCommand).Tables[0];
            dbCommand.Dispose();
            return dt;

        } 
        #endregion
    }
}
