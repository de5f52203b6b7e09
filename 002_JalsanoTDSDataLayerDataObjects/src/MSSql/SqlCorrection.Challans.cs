/*
 * Reads and writes correction-stage deduction and challan data in SQL Server, with branch, form
 * and quarter as the common key for every call. Each method builds a stored procedure command and
 * hands it to the shared DB helper, which returns a data set, a reader, a scalar or runs it
 * directly. Reader-based methods turn rows into eReturnChallan objects through the class's mapping
 * helpers, then close the reader and dispose the command. Paged list methods have count methods
 * that take the same filters. The two create methods instead open DB.Connection themselves, run
 * one procedure inside an explicit transaction, and close and dispose that connection on every
 * path.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Transactions;

using System.Data.Common;

using Jalsano.Framework;

using Jalsano.TDS.BusinessObjects.EReturn;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Represents the Data access layer for SQL database
    /// </summary>
    public partial class SqlCorrection : CorrectionDAO
    {
        /// <summary>
        /// Returns one page of deductions for the branch, form and quarter as the first table of
        /// the data set. startIndex and pageSize go to the procedure unchanged, so the page bounds
        /// are worked out there and not in this method.
        /// </summary>
        public override System.Data.DataTable GetAllExistingDeductionsinCorr(int startIndex, int pageSize, int branchID, int formID, int quarter)
        {
            DbCommand dbCommand = new System.Data.SqlClient.SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_TDS_GetAllExistingDeductionsinCorr";
            System.Data.SqlClient.SqlParameter[] sqlParameters = 
            {
                new System.Data.SqlClient.SqlParameter("@BRANCHID", branchID),
                new System.Data.SqlClient.SqlParameter("@QUARTER", quarter), 
                new System.Data.SqlClient.SqlParameter("@FORMID", formID),
                new System.Data.SqlClient.SqlParameter("@STARTINDEX", startIndex), 
                new System.Data.SqlClient.SqlParameter("@PAGESIZE",pageSize)
            };
            dbCommand.Parameters.AddRange(sqlParameters);
            // Any further result sets in the data set are ignored. If the procedure returns no
            // result set at all, Tables[0] throws instead of returning null.
            DataSet dataSet = DB.GetDataSet(dbCommand);
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Runs the exclude procedure inside its own local transaction. The method returns true
        /// once the commit succeeds. Any failure is rolled back and rethrown, so a caller gets
        /// either true or an exception, never false.
        /// </summary>
        public override bool CreateExcludeDeductions(int branchID, int formID, int quarter, string deductionSNo)
        {
            bool result = true;
            // The as-cast yields null if DB.Connection is not a SqlConnection, and Open would then
            // fail. The method therefore requires a SqlConnection from the DB helper.
            System.Data.SqlClient.SqlConnection sqlConnection = DB.Connection as System.Data.SqlClient.SqlConnection;
            sqlConnection.Open();

            // The transaction can only begin once the connection is open. The command is bound to
            // it below because SqlClient rejects a command on a connection that has a pending
            // local transaction unless the command's Transaction is set.
            System.Data.SqlClient.SqlTransaction sqlTransaction = sqlConnection.BeginTransaction();
            try
            {
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();

            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Connection = sqlConnection;
            sqlCommand.Transaction = sqlTransaction;
            // 900 seconds, that is 15 minutes, before the call times out. A timeout raises an
            // exception, which reaches the catch block and rolls the transaction back.
            sqlCommand.CommandTimeout = 900;

            sqlCommand.Parameters.Clear();
            sqlCommand.CommandText = "USP_TDS_CreateExcludeDeductions";
            sqlCommand.Parameters.Add("@BRANCHID", System.Data.SqlDbType.Int).Value = branchID;
            sqlCommand.Parameters.Add("@FORMID", System.Data.SqlDbType.Int).Value = formID;
            sqlCommand.Parameters.Add("@QUARTER", System.Data.SqlDbType.Int).Value = quarter;
            // The serial number parameter is only sent when the string is not empty. With an empty
            // string the procedure receives only branch, form and quarter.
            if (deductionSNo != string.Empty)
                sqlCommand.Parameters.Add("@DEDUCTIONSERIALNO", System.Data.SqlDbType.VarChar).Value = deductionSNo;
            // ExecuteNonQuery's affected-row count is discarded, so result stays true whatever
            // number of rows the procedure touches.
            sqlCommand.ExecuteNonQuery();
            sqlTransaction.Commit();
            }
            catch (Exception)
            {
                // Rollback comes before the bare throw. This undoes the partial work and keeps the
                // original exception and its stack trace for the caller.
                sqlTransaction.Rollback();
                throw;
            }
            finally
            {
                // The connection is closed only if it is not already closed, and it is then
                // disposed in every path. This holds whether the commit or the rollback ran.
                if (sqlConnection.State != System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Close();
                }
                sqlConnection.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Returns the first table from the procedure, filtered by section, name and a starting
        /// serial number as well as branch, form and quarter.
        /// </summary>
        public override System.Data.DataTable GetExistingDedSerNos(int branchID, int formID, int quarter, int sectionID, string name, int SerialNo_From)
        {
            DbCommand dbCommand = new System.Data.SqlClient.SqlCommand();
            dbCommand.CommandText = "USP_TDS_GetExistingDedSerNos";
            dbCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter[] sqlParameters = 
            {
                new System.Data.SqlClient.SqlParameter("@BRANCHID", branchID),
                new System.Data.SqlClient.SqlParameter("@FORMID", formID),
                new System.Data.SqlClient.SqlParameter("@QUARTER", quarter),
                new System.Data.SqlClient.SqlParameter("@SECTIONID", sectionID),
                new System.Data.SqlClient.SqlParameter("@NAME", name),
                new System.Data.SqlClient.SqlParameter("@SERIALNO_FROM", SerialNo_From)
            };
            dbCommand.Parameters.AddRange(sqlParameters);
            dbCommand.Dispose();
            DataSet dataSet = DB.GetDataSet(dbCommand);
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Returns the procedure's scalar as a string through Common.ConvertToString. The using
        /// block disposes the command even when ExecuteScalar throws.
        /// </summary>
        public override string GetRTBranchCodeForCorrection(int branchID, int formID, int quarter, int dedeReturnID, int chaeReturnID)
        {
            using (DbCommand dbCommand = new System.Data.SqlClient.SqlCommand())
            {
                dbCommand.CommandText = "USP_TDS_GETRTBRANCHCODEFORCORRECTION";
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;
                dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@BRANCHID", branchID));
                dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@FORMID", formID));
                dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@QUARTER", quarter));
                dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@DEDERETURNID", dedeReturnID));
                dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CHAERETURNID", chaeReturnID));
                return Common.ConvertToString(DB.ExecuteScalar(dbCommand));
            }
        }

        /// <summary>
        /// Returns one page of correction challans. startRow and pageSize bound the page, and
        /// showAll is sent as a bit. The list comes from GetChallanDetailsFromReader over the rows
        /// the procedure returns.
        /// </summary>
        public override List<eReturnChallan> GetCorrChallanDetails(int startRow, int pageSize, int branchID, int formID, int quarter, int sectionID, int bankID, bool showAll)
        {
            List<eReturnChallan> eReturnChallans = null;

            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.CommandText = "USP_TDS_GetCorrChallanDetails";
            sqlCommand.Parameters.Add("@STARTROW", SqlDbType.Int).Value = startRow;
            sqlCommand.Parameters.Add("@PAGESIZE", SqlDbType.Int).Value = pageSize;
            sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            sqlCommand.Parameters.Add("@SHOWALL", SqlDbType.Bit).Value = showAll;
            // -1 acts as "no filter": the section and bank parameters are left out entirely, so
            // the procedure receives no value for them. Other values are typed SmallInt, so they
            // must lie between -32768 and 32767.
            if (sectionID != -1)
                sqlCommand.Parameters.Add("@SECTIONID", SqlDbType.SmallInt).Value = sectionID; 
            if (bankID != -1)
                sqlCommand.Parameters.Add("@BANKID", SqlDbType.SmallInt).Value = bankID;

            // The reader is closed and disposed before the command is disposed, and only after
            // mapping has consumed it.
            DbDataReader reader = DB.GetDataReader(sqlCommand);
            eReturnChallans = this.GetChallanDetailsFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            sqlCommand.Dispose();
            return eReturnChallans;
        }

        /// <summary>
        /// Counts the rows the paged query can return. It uses the same filters and the same -1
        /// omission rule as GetCorrChallanDetails, so the total matches its pages. For example, a
        /// count of 35 with pageSize 10 gives four pages, the last holding 5 rows.
        /// </summary>
        public override int GetCorrChallanDetailsCount(int branchID, int formID, int quarter, int sectionID, int bankID, bool showAll)
        {
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.CommandText = "USP_TDS_GetCorrChallanDetailsCount";
            sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            sqlCommand.Parameters.Add("@SHOWALL", SqlDbType.Bit).Value = showAll;
            if (sectionID != -1)
                sqlCommand.Parameters.Add("@SECTIONID", SqlDbType.SmallInt).Value = sectionID; 
            if (bankID != -1)
                sqlCommand.Parameters.Add("@BANKID", SqlDbType.SmallInt).Value = bankID;

            // Convert.ToInt32 turns a null scalar into 0 but throws on DBNull.
            return Convert.ToInt32(DB.ExecuteScalar(sqlCommand));
        }

        /// <summary>
        /// Returns one page of updated correction challans. selectedItems is sent as a VarChar
        /// CHALLANSERIALNO only when it is not the empty string. The string is passed unparsed, so
        /// its format is whatever the procedure expects.
        /// </summary>
        public override List<eReturnChallan> GetUpdatedChallanDetails(int startRow, int pageSize, int branchID, int formID, int quarter, string selectedItems)
        {
            List<eReturnChallan> eReturnChallans = null;

            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.CommandText = "USP_TDS_GetUpdatedCorrChallans";
            sqlCommand.Parameters.Add("@STARTROW", SqlDbType.Int).Value = startRow;
            sqlCommand.Parameters.Add("@PAGESIZE", SqlDbType.Int).Value = pageSize;
            sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            if (selectedItems != "")
                sqlCommand.Parameters.Add("@CHALLANSERIALNO", SqlDbType.VarChar).Value = selectedItems;

            DbDataReader reader = DB.GetDataReader(sqlCommand);
            eReturnChallans = this.GetChallanDetailsFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            sqlCommand.Dispose();
            return eReturnChallans;
        }

        /// <summary>
        /// Count counterpart to GetUpdatedChallanDetails. It uses the same branch, form, quarter
        /// and selectedItems rule, without the paging arguments.
        /// </summary>
        public override int GetUpdatedChallanDetailsCount(int branchID, int formID, int quarter, string selectedItems)
        {
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.CommandText = "USP_TDS_GetUpdatedCorrChallansCount";
            sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            if (selectedItems != "")
                sqlCommand.Parameters.Add("@CHALLANSERIALNO", SqlDbType.VarChar).Value = selectedItems;

            return Convert.ToInt32(DB.ExecuteScalar(sqlCommand));
        }

        /// <summary>
        /// Fetches a single updated challan by serial number. It returns null when the reader is
        /// null or the procedure returns no rows.
        /// </summary>
        public override eReturnChallan GetUpdatedChallanDetail(int branchID, int formID, int quarter, int challanSerialNo)
        {
            eReturnChallan eReturnChallan = null;

            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.CommandText = "USP_TDS_GetUpdatedCorrChallan";
            sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            sqlCommand.Parameters.Add("@CHALLANSERIALNO", SqlDbType.Int).Value = challanSerialNo;

            DbDataReader reader = DB.GetDataReader(sqlCommand);
            // The && stops Read from being called on a null reader. Only the first row is mapped,
            // and any later rows are ignored.
            if (reader != null && reader.Read())
            {
                // This single-row mapper with a true flag is used here, while the list methods use
                // GetChallanDetailsFromReader.
                eReturnChallan = this.GetChallanDetailFromReader(reader, true);
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            sqlCommand.Dispose();
            return eReturnChallan;

        }

        /// <summary>
        /// Gets the Challan Serial Number for Insert operation.
        /// </summary>
        /// <param name="branchID">Branch Identity</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="formID">Form</param>
        /// <returns></returns>
        public override string GetUpdatedChallanSerialNo(int branchID, short formID, short quarter)
        {
            
            // Unlike most methods here, form and quarter are sent as SmallInt. The scalar is
            // returned through Convert.ToString, which gives an empty string for both null and
            // DBNull.
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
            sqlCommand.CommandText = "USP_TDS_GetUpdatedCorrChallanSerialNo";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            sqlCommand.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            sqlCommand.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;

            return Convert.ToString(DB.ExecuteScalar(sqlCommand));
        }

        /// <summary>
        /// Saves one correction challan and returns -2 if the amount check fails. It returns 1 if
        /// the save procedure's scalar is greater than 0, and 0 otherwise. Exceptions from either
        /// database call are not caught here.
        /// </summary>
        public override int SaveChallanDetail(eReturnChallan challan)
        {
            int result = 0;

            #region Validate Challan Amount

            //Skip the validation for a trail challan
            if (challan.ChallanSerialNo != -1)
            {
                //Validate challan verification while saving with 
                //existing and outCorrection Data
                if (CheckChallanAmount(challan.BranchID, (int)challan.FormType, (int)challan.Quarter, -1, challan.EReturnID, 
                                            challan.ChallanSerialNo, 0d, 
                                            challan.TotalChallanAmount, (int)challan.CorrectionStatus) == -2)
                {
                    // Returns before the save command is built, so nothing is written when
                    // CheckChallanAmount reports -2. Challans with serial number -1 skip this
                    // check and go straight to the save.
                    return -2;
                }

            }
            #endregion

            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();

            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.CommandText = "USP_TDS_SaveCorrChallanDetail";
            // Set the Parameters.
            sqlCommand.Parameters.Add("@CHALLANID", System.Data.SqlDbType.Int).Value = challan.ChallanID;
            // Every challan field is sent on each call, whether the save inserts or updates. Which
            // of the two happens is left to the procedure, based on these values.
            sqlCommand.Parameters.Add("@CHALLANSERIALNO", System.Data.SqlDbType.Int).Value = challan.ChallanSerialNo;
            sqlCommand.Parameters.Add("@BRANCHID", System.Data.SqlDbType.Int).Value = challan.BranchID;
            // Quarter and form are cast to short but sent as TinyInt, so their values must be
            // between 0 and 255.
            sqlCommand.Parameters.Add("@QUARTER", System.Data.SqlDbType.TinyInt).Value = (short)challan.Quarter;
            sqlCommand.Parameters.Add("@FORMID", System.Data.SqlDbType.TinyInt).Value = (short)challan.FormType;
            sqlCommand.Parameters.Add("@LINKDEDCOUNT", System.Data.SqlDbType.Int).Value = challan.LinkDeductionCount;
            // IsNillChallan goes out as VarChar, and IsUpdateChallan goes out as TinyInt.
            sqlCommand.Parameters.Add("@ISNILCHALLAN", System.Data.SqlDbType.VarChar).Value = challan.IsNillChallan;
            sqlCommand.Parameters.Add("@ISUPDATECHALLAN", System.Data.SqlDbType.TinyInt).Value = challan.IsUpdateChallan;
            sqlCommand.Parameters.Add("@MODEOFPAYMENT", System.Data.SqlDbType.TinyInt).Value = (short)challan.ModeOfPayment;
            sqlCommand.Parameters.Add("@BANKCHALLANNO", System.Data.SqlDbType.VarChar).Value = challan.BankChallanNumber;
            sqlCommand.Parameters.Add("@TRNVOUCHERNO", System.Data.SqlDbType.VarChar).Value = challan.TransferVoucherNumber;
            sqlCommand.Parameters.Add("@BANKID", System.Data.SqlDbType.Int).Value = challan.BankID;
            // A date equal to Common.DefaultDate means "not set", and its parameter is left out.
            // Real dates are sent as SmallDateTime, which only covers 1900-01-01 to 2079-06-06 and
            // rounds to the minute. This rule also applies to DateOfDebit and ChequeDate.
            if (challan.ChallanPaidDate != Common.DefaultDate)
                sqlCommand.Parameters.Add("@CHALLANPAIDDATE", System.Data.SqlDbType.SmallDateTime).Value = challan.ChallanPaidDate;
            if (challan.DateOfDebit != Common.DefaultDate)
                sqlCommand.Parameters.Add("@DATEOFDEBIT", System.Data.SqlDbType.SmallDateTime).Value = challan.DateOfDebit;
            sqlCommand.Parameters.Add("@SECTIONID", System.Data.SqlDbType.Int).Value = challan.SectionID;
            sqlCommand.Parameters.Add("@INCOMETAX", System.Data.SqlDbType.Decimal).Value = challan.IncomeTax;
            sqlCommand.Parameters.Add("@SURCHARGE", System.Data.SqlDbType.Decimal).Value = challan.Surcharge;
            sqlCommand.Parameters.Add("@EDUCATIONCESS", System.Data.SqlDbType.Decimal).Value = challan.EducationCess;
            sqlCommand.Parameters.Add("@INTEREST", System.Data.SqlDbType.Decimal).Value = challan.Interest;
            sqlCommand.Parameters.Add("@PENALTY", System.Data.SqlDbType.Decimal).Value = challan.Penalty;
            sqlCommand.Parameters.Add("@OTHERS", System.Data.SqlDbType.Decimal).Value = challan.Others;
            // The total is sent as given. This method does not check it against the tax,
            // surcharge, cess, interest, penalty, others and fee values it sends alongside.
            sqlCommand.Parameters.Add("@CHALLANTOTAL", System.Data.SqlDbType.Decimal).Value = challan.TotalChallanAmount;
            sqlCommand.Parameters.Add("@CHEQUENO", System.Data.SqlDbType.VarChar).Value = challan.ChequeNumber;
            if (challan.ChequeDate != Common.DefaultDate)
                sqlCommand.Parameters.Add("@CHEQUEDATE", System.Data.SqlDbType.SmallDateTime).Value = challan.ChequeDate;
            sqlCommand.Parameters.Add("@CHEQUEDRAWNON", System.Data.SqlDbType.VarChar).Value = challan.ChequeDrawnOn;
            sqlCommand.Parameters.Add("@ISCOMPANY", System.Data.SqlDbType.Bit).Value = challan.IsCompany;
            sqlCommand.Parameters.Add("@CORRECTIONSTATUS", System.Data.SqlDbType.SmallInt).Value = (short)challan.CorrectionStatus;
            sqlCommand.Parameters.Add("@TVRECEIPTNUMBER", System.Data.SqlDbType.VarChar).Value = challan.TVReceiptNo;
            sqlCommand.Parameters.Add("@FEE", System.Data.SqlDbType.Decimal).Value = challan.Fee;
            sqlCommand.Parameters.Add("@MINORHEAD", System.Data.SqlDbType.Int).Value = challan.MinorHead;

            // Any scalar above 0 becomes 1. A null scalar, zero or a negative value leaves result
            // at 0, while DBNull makes Convert.ToInt32 throw.
            if (Convert.ToInt32(DB.ExecuteScalar(sqlCommand)) > 0)
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Returns the procedure's scalar converted to Int16 and widened to int. A null scalar
        /// gives 0, and a value outside the Int16 range throws OverflowException.
        /// </summary>
        public override int RemoveChallanDetail(int branchID, short formID, short quarter, int challanSerialNo, short correctionStatus)
        {
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.CommandText = "USP_TDS_RemoveCorrUpdatedChallanDetail";
            sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            sqlCommand.Parameters.Add("@FORMID", SqlDbType.TinyInt).Value = formID;
            sqlCommand.Parameters.Add("@QUARTER", SqlDbType.TinyInt).Value = quarter;
            sqlCommand.Parameters.Add("@CHALLANSERIALNO", SqlDbType.Int).Value = challanSerialNo;
            sqlCommand.Parameters.Add("@CORRECTIONSTATUS", SqlDbType.SmallInt).Value = correctionStatus;
            return Convert.ToInt16(DB.ExecuteScalar(sqlCommand));
        }

        #region CorrDisplay

        /// <summary>
        /// Gets the C2 Challan Details to display.
        /// </summary>
        /// <param name="branchID">Branch Identity.</param>
        /// <param name="formID">FormID</param>
        /// <param name="quarter">Quarter.</param>
        /// <param name="financialYear">Financial Year.</param>
        /// <returns>Collection of eReturnChallan</returns>
        public override List<eReturnChallan> GetC2ChallanDetails(int branchID, short formID, short quarter, int financialYear)
        {
            List<eReturnChallan> ChallanDetails = null;
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.CommandText = "USP_TDS_GetC2ChallanDetails";
            sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            // financialYear is not a procedure parameter. It goes to the GetDataReader overload
            // that takes it alongside the command, and the C3, C5 and C9 methods below follow the
            // same pattern.
            DbDataReader reader = DB.GetDataReader(sqlCommand, financialYear);
            // The C2, C3, C5 and C9 methods differ only in the procedure name. All four map rows
            // through the same GetChallanDetailsFromReader.
            ChallanDetails = this.GetChallanDetailsFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            sqlCommand.Dispose();
            return ChallanDetails;
        }
        /// <summary>
        /// Gets the C3 Challan Details to display.
        /// </summary>
        /// <param name="branchID">Branch Identity.</param>
        /// <param name="formID">FormID</param>
        /// <param name="quarter">Quarter.</param>
        /// <param name="financialYear">Financial Year.</param>
        /// <returns>Collection of eReturnChallan</returns>
        public override List<eReturnChallan> GetC3ChallanDetails(int branchID, short formID, short quarter, int financialYear)
        {
            // Same flow as GetC2ChallanDetails, using the C3 procedure.
            List<eReturnChallan> ChallanDetails = null;
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.CommandText = "USP_TDS_GetC3ChallanDetails";
            sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            DbDataReader reader = DB.GetDataReader(sqlCommand, financialYear);
            ChallanDetails = this.GetChallanDetailsFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            sqlCommand.Dispose();
            return ChallanDetails;
        }
        /// <summary>
        /// Gets the C5 Challan Details to display.
        /// </summary>
        /// <param name="branchID">Branch Identity.</param>
        /// <param name="formID">FormID</param>
        /// <param name="quarter">Quarter.</param>
        /// <param name="financialYear">Financial Year.</param>
        /// <returns>Collection of eReturnChallan</returns>
        public override List<eReturnChallan> GetC5ChallanDetails(int branchID, short formID, short quarter, int financialYear)
        {
            // Same flow as GetC2ChallanDetails, using the C5 procedure.
            List<eReturnChallan> ChallanDetails = null;
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.CommandText = "USP_TDS_GetC5ChallanDetails";
            sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            DbDataReader reader = DB.GetDataReader(sqlCommand, financialYear);
            ChallanDetails = this.GetChallanDetailsFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            sqlCommand.Dispose();
            return ChallanDetails;
        }
        /// <summary>
        /// Gets the C9 Challan Details to display.
        /// </summary>
        /// <param name="branchID">Branch Identity.</param>
        /// <param name="formID">FormID</param>
        /// <param name="quarter">Quarter.</param>
        /// <param name="financialYear">Financial Year.</param>
        /// <returns>Collection of eReturnChallan</returns>
        public override List<eReturnChallan> GetC9ChallanDetails(int branchID, short formID, short quarter, int financialYear)
        {
            // Same flow as GetC2ChallanDetails, using the C9 procedure.
            List<eReturnChallan> ChallanDetails = null;
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.CommandText = "USP_TDS_GetC9ChallanDetails";
            sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            DbDataReader reader = DB.GetDataReader(sqlCommand, financialYear);
            ChallanDetails = this.GetChallanDetailsFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            sqlCommand.Dispose();
            return ChallanDetails;
        }
        #endregion

        /// <summary>
        /// Determines whether the current Correction is NIL.
        /// </summary>
        /// <param name="branchID">Branch Identity</param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns>True if Nil else False</returns>
        public override bool IsNilReturn(int branchID, int formID, int quarter)
        {
            // The initial true is always overwritten below. The result is true only when the
            // scalar converts to exactly 1, and any other value gives false.
            bool IsNILReturn = true;
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.CommandText = "USP_TDS_CheckForNilReturn";
            sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            IsNILReturn = Common.ConvertToInt(DB.ExecuteScalar(sqlCommand)) == 1 ? true : false;

            return IsNILReturn;
        }

        public override System.Data.DataTable GetAllExistingChallansinCorr(int startIndex, int pageSize, int branchID, int formID, int quarter)
        {
            DbCommand dbCommand = new System.Data.SqlClient.SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_TDS_GetAllExistingChallansinCorr";
            System.Data.SqlClient.SqlParameter[] sqlParameters = 
            {
                new System.Data.SqlClient.SqlParameter("@STARTROW", startIndex),
                new System.Data.SqlClient.SqlParameter("@PAGESIZE", pageSize),
                new System.Data.SqlClient.SqlParameter("@BRANCHID", branchID),
                new System.Data.SqlClient.SqlParameter("@QUARTER", quarter),                
                new System.Data.SqlClient.SqlParameter("@FORMID", formID)
            };
            dbCommand.Parameters.AddRange(sqlParameters);
            DataSet dataSet = DB.GetDataSet(dbCommand);
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Copies existing challan records in one transaction, like CreateExcludeDeductions but
        /// with different error handling. Here an exception is rolled back and reported as a false
        /// return instead of being rethrown. No CommandTimeout is set, so SqlCommand's default of
        /// 30 seconds applies.
        /// </summary>
        public override bool CreateAllExistingChallanRecords(int branchID, int formID, int quarter)
        {
            bool result = true;
            System.Data.SqlClient.SqlConnection sqlConnection = DB.Connection as System.Data.SqlClient.SqlConnection;
            sqlConnection.Open();
            System.Data.SqlClient.SqlTransaction sqlTransaction = sqlConnection.BeginTransaction();
            try
            {

                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Connection = sqlConnection;
                sqlCommand.Transaction = sqlTransaction;

                sqlCommand.Parameters.Clear();
                sqlCommand.CommandText = "USP_TDS_CreateAllExistingChallans";
                sqlCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                sqlCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
                sqlCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
                sqlCommand.ExecuteNonQuery();
                sqlTransaction.Commit();
            }
            catch (Exception)
            {
                // The exception is discarded after the rollback, so callers must check the
                // returned bool to learn of a failure.
                result = false;
                sqlTransaction.Rollback();
            }
            finally
            {
                // The connection is closed if still open and disposed in every path, after either
                // the commit or the rollback.
                if (sqlConnection.State != System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Close();
                }
                sqlConnection.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Returns challan serial numbers as strings, built by GetCorrChallanCollection from the
        /// reader. The procedure receives prefixText and count, which name a prefix to match and a
        /// record count, so any prefix matching and row limit happen there.
        /// </summary>
        public override List<string> GetCorrChallanSerialNo(int branchID, int formID, int quarter, int sectionID, string prefixText, int count)
        {
            List<string> challanSrNos = null;
            DbCommand dbCommand = new System.Data.SqlClient.SqlCommand();
            dbCommand.CommandText = "USP_TDS_GetCorrChallans";
            dbCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter[] sqlParameters = 
            {
                new System.Data.SqlClient.SqlParameter("@BRANCHID", branchID),
                new System.Data.SqlClient.SqlParameter("@FORMID", formID),
                new System.Data.SqlClient.SqlParameter("@QUARTER", quarter),                
                new System.Data.SqlClient.SqlParameter("@SECTIONID", sectionID),
                new System.Data.SqlClient.SqlParameter("@PREFIXTEXT", prefixText),
                new System.Data.SqlClient.SqlParameter("@RECORDCOUNT", count)
            };
            dbCommand.Parameters.AddRange(sqlParameters);
            DbDataReader dbReader = DB.GetDataReader(dbCommand);
            // The reader is handed to GetCorrChallanCollection before the null check, and the
            // check below only guards the close and dispose.
            challanSrNos = GetCorrChallanCollection(dbReader);
            if (dbReader != null)
            {
                dbReader.Close();
                dbReader.Dispose();
            }
            dbCommand.Dispose();
            return challanSrNos;
        }

        /// <summary>
        /// Returns true when the procedure's scalar is greater than 0 for this deductee serial
        /// number and PAN. A null scalar gives 0 and so false.
        /// </summary>
        public override bool IsPanAlreadyUpdated(int branchID, int formID, int quarter, int deducteeSNo, string pan)
        {
            bool isUpdated = false;
            DbCommand dbCommand = new System.Data.SqlClient.SqlCommand();
            dbCommand.CommandText = "USP_TDS_CheckForPANUpdate";
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@QUARTER", quarter));
            dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@DEDUCTEESNO", deducteeSNo));
            dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@PAN", pan));
            isUpdated = Convert.ToInt32(DB.ExecuteScalar(dbCommand)) > 0 ? true : false;
            return isUpdated;
        }

        /// <summary>
        /// Returns linked challans for one page and section through
        /// GetDisplayLinkdedChallanDetailsFromReader. It returns null, not an empty list, when the
        /// reader is null.
        /// </summary>
        public override List<eReturnChallan> GetCorrDisplayLinkedChallanDetails(int startIndex, int pageSize, int branchID, int formID, int quarter, int sectionID)
        {
            List<eReturnChallan> eReturnChallans = null;
            DbCommand dbCommand = new System.Data.SqlClient.SqlCommand();
            dbCommand.CommandText = "USP_TDS_GetCorrDisplayLinkedChallanDetails";
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@STARTROW", startIndex));
            dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@PAGESIZE", pageSize));
            dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@QUARTER", quarter));
            dbCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SECTIONID", sectionID));
            DbDataReader reader = DB.GetDataReader(dbCommand);
            if (reader != null)
            {
                eReturnChallans = GetDisplayLinkdedChallanDetailsFromReader(reader);
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();
            return eReturnChallans;
        }

        
    }
}
