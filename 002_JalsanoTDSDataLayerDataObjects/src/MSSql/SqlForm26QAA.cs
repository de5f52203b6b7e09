/*
 * Reads and writes Form 26QAA records on SQL Server through stored procedures. Each method builds
 * a stored-procedure command, binds its arguments as named parameters and hands it to
 * DB.GetDataReader, DB.ExecuteNonQuery or DB.GetDataSet. The FromReader helpers it calls turn
 * reader results into objects, lists or strings, and the reader is closed afterwards. When
 * DB.GetDataReader returns null, most reader methods fall back to a default of null, an empty
 * list, "-1", an empty string or 0. The paged list and the paged count take the same filter set,
 * so a page and its total can come from one set of criteria.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects.Form26QAA;
using System.Data;
using Jalsano.TDS.BusinessObjects;

#endregion

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlForm26QAA : Form26QAADAO
    {
        #region Public Methods

        /// <summary>
        /// To get Form 26QAA details
        /// </summary>
        /// <param name="tranId"></param>
        /// <returns>Form26QAA</returns>
        public override Form26QAA GetFrom26QAADetails(int tranId)
        {
            // Stays null when no reader is returned. This method never calls Read itself, so
            // advancing to the record is left to GetForm26QAADetailFromReader.
            Form26QAA tdDetails = null;
            using (DbCommand command = new SqlCommand("USP_TDS_GETFORM26QAADETAILS"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@TRANID", tranId));

                DbDataReader dbReader = DB.GetDataReader(command);
                if (null != dbReader)
                {
                    tdDetails = GetForm26QAADetailFromReader(dbReader);
                    dbReader.Close();
                    command.Dispose();
                }
                return tdDetails;
            }
        }

        /// <summary>
        /// Returns 1 when the procedure yields any row for the given account number and 0
        /// otherwise. For example, an account number already on file gives 1 and an unknown one
        /// gives 0.
        /// </summary>
        public override int CheckDuplicateFrom26QAADetails(string accountNo)
        {
            int result;
            using (DbCommand command = new SqlCommand("USP_TDS_CHECKDUPLICATEFROM26QAADETAILS"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@TDACCNO", accountNo));
                DbDataReader dbReader = DB.GetDataReader(command);

                // Only HasRows is checked, so the procedure's result shape does not matter here.
                // The reader is closed once HasRows has been read.
                result = dbReader.HasRows == true ? 1 : 0;
                dbReader.Close();
                return result;
            } 
        }

        /// <summary>
        /// To get Form26QAA branch IDs
        /// </summary>
        /// <param name="branchCodes"></param>
        /// <returns></returns>
        public override string GetForm26QAABranchIds(string branchCodes)
        {
            // Defaults to an empty string, but a null reader replaces it with "-1". That keeps "no
            // reader" apart from whatever GetForm26QAABranchIdsReader builds from a reader with no
            // rows.
            string strBranchIDs = string.Empty;
            DbCommand command = new SqlCommand();
            {
                command.CommandText = "USP_TDS_GETFORM26QAABRANCHIDS";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));

                DbDataReader dbReader = DB.GetDataReader(command);
                if (null != dbReader)
                {
                    strBranchIDs = GetForm26QAABranchIdsReader(dbReader);
                    dbReader.Close();
                    command.Dispose();
                }
                else
                    strBranchIDs = "-1";
            }
            return strBranchIDs;
        }

        /// <summary>
        /// startRow and pageSize are sent as doubles, and the procedure decides which rows form the
        /// page. Dates are sent as strings, so their text format has to be one the procedure can
        /// read.
        /// </summary>
        public override List<Form26QAA> GetForm26QAADetailPaged(double startRow, double pageSize, string branchId, string accountNo,
         string opDateFrom, string opDateTo, double depositAmtFrom, double depositAmtTo, string closureDateFrom, string closureDateTo)
        {
            // Starts as an empty list, so a null reader gives an empty result rather than null.
            List<Form26QAA> deducteeList = new List<Form26QAA>();
            DbCommand command = new SqlCommand();
            {

                command.CommandText = "USP_TDS_GETFORM26QAADETAILSPAGED";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@STARTROW", startRow));
                command.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
                command.Parameters.Add(new SqlParameter("@ACCOUNTNO", accountNo));
                command.Parameters.Add(new SqlParameter("@OPDATEFROM", opDateFrom));
                command.Parameters.Add(new SqlParameter("@OPDATETO", opDateTo));
                command.Parameters.Add(new SqlParameter("@DEPOSITAMTFROM", depositAmtFrom));
                command.Parameters.Add(new SqlParameter("@DEPOSITAMTTO", depositAmtTo));
                command.Parameters.Add(new SqlParameter("@CLOSUREDATEFROM", closureDateFrom));
                command.Parameters.Add(new SqlParameter("@CLOSUREDATETO", closureDateTo));

                DbDataReader dbReader = DB.GetDataReader(command);
                if (null != dbReader)
                {
                    deducteeList = GetForm26QAADetailFromReader_Paged(dbReader);
                    dbReader.Close();
                    command.Dispose();
                }
            }
            return deducteeList;
        }

        /// <summary>
        /// Takes the same filters as GetForm26QAADetailPaged without the paging pair, so the total
        /// covers the same rows those filters page through.
        /// </summary>
        public override double GetForm26QAADetailPagedCount(string branchId, string accountNo,
          string opDateFrom, string opDateTo, double depositAmtFrom, double depositAmtTo, string closureDateFrom, string closureDateTo)
        {
            // Stays 0 when no reader comes back, which reads as "no matching records".
            double recordCount = 0.00;
            DbCommand command = new SqlCommand();
            {

                command.CommandText = "USP_TDS_GETFORM26QAADETAILSPAGEDCOUNT";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
                command.Parameters.Add(new SqlParameter("@ACCOUNTNO", accountNo));
                command.Parameters.Add(new SqlParameter("@OPDATEFROM", opDateFrom));
                command.Parameters.Add(new SqlParameter("@OPDATETO", opDateTo));
                command.Parameters.Add(new SqlParameter("@DEPOSITAMTFROM", depositAmtFrom));
                command.Parameters.Add(new SqlParameter("@DEPOSITAMTTO", depositAmtTo));
                command.Parameters.Add(new SqlParameter("@CLOSUREDATEFROM", closureDateFrom));
                command.Parameters.Add(new SqlParameter("@CLOSUREDATETO", closureDateTo));

                DbDataReader dbReader = DB.GetDataReader(command);
                if (null != dbReader)
                {
                    dbReader.Read();
                    recordCount = Convert.ToDouble(dbReader["RECORDCOUNT"].ToString());
                    dbReader.Close();
                    command.Dispose();
                }
            }
            return recordCount;
        }

        /// <summary>
        /// The returned number is whatever DB.ExecuteNonQuery reports, passed on unchanged. The
        /// method does not interpret it.
        /// </summary>
        public override int SaveForm26QAA(Form26QAA form26QAA)
        {
            int result = 0;
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_SAVEFORM26QAA";
            {
                // The current values and the OLD branch ID and account number are all sent
                // together with SERIALNO. This gives the procedure the record's previous key
                // values as well as the edited ones. Dates go as VarChar strings and the amount
                // goes as Decimal.
                command.Parameters.Add("@SERIALNO", SqlDbType.Int).Value = form26QAA.SERIALNO;
                command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = form26QAA.BRANCHID;
                command.Parameters.Add("@OLDBRANCHID", SqlDbType.Int).Value = form26QAA.OLDBRANCHID;
                command.Parameters.Add("@TDACCNO", SqlDbType.VarChar).Value = form26QAA.TDACCNO;
                command.Parameters.Add("@OLDTDACCNO", SqlDbType.VarChar).Value = form26QAA.OLDTDACCNO;
                command.Parameters.Add("@OPENINGDATE", SqlDbType.VarChar).Value = form26QAA.OPENINGDATE;
                command.Parameters.Add("@DEPOSITEDAMOUNT", SqlDbType.Decimal).Value = form26QAA.DEPOSITEDAMOUNT;
                command.Parameters.Add("@CLOSUREDATE", SqlDbType.VarChar).Value = form26QAA.CLOSUREDATE;

                result = DB.ExecuteNonQuery(command);
                return result;
            }
        }

        /// <summary>
        /// Sends only the transaction ID. The result is the value DB.ExecuteNonQuery reports,
        /// returned as is.
        /// </summary>
        public override int DeleteForm26QAA(int tranId)
        {
            int result = 0;
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_DELETEFORM26QAA";
            {
                command.Parameters.Add("@TRANID", SqlDbType.Int).Value = tranId;

                result = DB.ExecuteNonQuery(command);
                return result;
            }
        }

        /// <summary>
        /// To Get 26QAA Summary
        /// </summary>
        /// <param name="qtrEndDate"></param>
        /// <param name="branchId"></param>
        /// <returns>list of form26QAA objects</returns>
        public override List<Form26QAA> Get26QAASummary(string qtrEndDate, int branchId)
        {
            // Empty-list default, kept when no reader comes back. Otherwise it is replaced by the
            // list Get26QAASummaryFromReader builds.
            List<Form26QAA> form26QAA = new List<Form26QAA>();

            using (DbCommand command = new SqlCommand("USP_TDS_GET26QAASUMMARY"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@QTREND", qtrEndDate));
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchId));

                DbDataReader dbReader = DB.GetDataReader(command);
                if (null != dbReader)
                {
                    form26QAA = Get26QAASummaryFromReader(dbReader);
                    dbReader.Close();
                    command.Dispose();
                }
                return form26QAA;
            }
        }

        /// <summary>
        /// Uses DB.GetDataSet instead of a reader and returns only the first table. Any further
        /// result sets from the procedure are dropped.
        /// </summary>
        public override DataTable GetNotValid26QAABranch(int quarter)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GET26QAAERETURNINVALIDDATA";
            command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            return DB.GetDataSet(command).Tables[0];
        }
        /// <summary>
        /// Get the report header info
        /// </summary>
        /// <param name="qtrEnd"></param>
        /// <param name="branchId"></param>
        /// <returns></returns>
        public override string Get26QAAHeader(string qtrEnd, int branchId, string finYear, string assessmentYear)
        {
            // Left as an empty string when no reader comes back. Otherwise it holds the text
            // Get26QAAHeaderFromReader builds.
            string reportHeader = string.Empty;
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GET26QAAHEADER";
            command.Parameters.Add(new SqlParameter("@QTREND", qtrEnd));
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            command.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
            // Parameters bind by name, so @ASSESMENTYEAR must keep exactly this spelling to match
            // the procedure's parameter.
            command.Parameters.Add(new SqlParameter("@ASSESMENTYEAR", assessmentYear));

            DbDataReader dbReader = DB.GetDataReader(command);
            if (null != dbReader)
            {
                reportHeader = Get26QAAHeaderFromReader(dbReader);
                dbReader.Close();
                command.Dispose();
            }
            return reportHeader;
        }

        public override List<Form26QAA> Get26QAATDDetails(string qtrStart, string qtrEnd, int branchId, int quarter)
        {
            // Empty-list default, kept when no reader comes back.
            List<Form26QAA> form26QAA = new List<Form26QAA>();

            using (DbCommand command = new SqlCommand("USP_TDS_GET26QAATDDETAILS"))
            {
                command.CommandType = CommandType.StoredProcedure;
                // Both quarter bounds go as strings and the quarter as a number. All three
                // describe the same period and are sent side by side for the procedure to use.
                command.Parameters.Add(new SqlParameter("@QTRSTART", qtrStart));
                command.Parameters.Add(new SqlParameter("@QTREND", qtrEnd));
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
                command.Parameters.Add(new SqlParameter("@QUARTER", quarter));

                DbDataReader dbReader = DB.GetDataReader(command);
                if (null != dbReader)
                {
                    form26QAA = Get26QAATDDEtailsFromReader(dbReader);
                    dbReader.Close();
                    command.Dispose();
                }
                return form26QAA;
            }
        }

        /// <summary>
        /// To get child branches
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="prefixText"></param>
        /// <param name="recordCount"></param>
        /// <returns></returns>
        public override List<string> GetCompanyBranchesForm26QAA(int branchID, string prefixText, int recordCount)
        {
            // prefixText and recordCount are passed straight to the procedure. Nothing here
            // filters or trims the returned list.
            List<string> listBranches = new List<string>();
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GETCOMPANYBRANCHESFORM26QAA";
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            command.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
            command.Parameters.Add(new SqlParameter("@RECORDCOUNT", recordCount));

            DbDataReader dbReader = DB.GetDataReader(command);
            listBranches = GetCompanyChildBranchesDetailFromReader(dbReader);
            // Closing and disposing the reader is guarded against null. The command is disposed
            // whenever the method reaches its end.
            if (dbReader != null)
            {
                dbReader.Close();
                dbReader.Dispose();
            }
            command.Dispose();
            return listBranches;
        }

        #endregion Public Methods
    }
}
