/*
 * Runs SQL Server stored procedures for Form 16A certificate work: paged deduction and
 * certificate-number lists with matching counts, generating and clearing certificate numbers,
 * saving and reading one Form16A record, and lookups for reports, autocomplete, contact details
 * and file download status. Most methods follow one pattern: build a stored-procedure command,
 * attach parameters whose names must match the procedure's own, pass it to a DB call, turn the
 * reader or data set into the result through a helper from the base class, then close the reader
 * and dispose the command. GenerateCertificateNos differs: it opens the connection itself and
 * wraps its single call in an explicit transaction. Optional date parameters are added only when
 * the date differs from Framework.Common.DefaultDate, so otherwise the procedure never receives
 * them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    #region MSSql

    /// <summary>
    /// SQL Server specific Data Access Object for Form 16A
    /// </summary>
    public class SqlForm16A : Form16ADAO
    {
        #region public

        /// <summary>
        /// Method to get Form16A deduction details
        /// </summary>
        /// <param name="startRow"></param>
        /// <param name="pageSize"></param>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="sectionID"></param>
        /// <param name="deducteeSlNo"></param>
        /// <param name="printCertificateNo"></param>
        /// <param name="IsAuditTrial"></param>
        /// <returns></returns>
        public override List<Jalsano.TDS.BusinessObjects.Deduction> GetForm16ADeductionDetails(int startRow, int pageSize, int branchID, int formID, int sectionID, int deducteeSlNo, string printCertificateNo, bool IsAuditTrial)
        {
            // Builds one page of deduction rows: startRow and pageSize go to the procedure
            // together with the branch, form, section, deductee and print-certificate filters, so
            // the procedure does the paging and this method only converts the rows it returns.
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_TDS_GetDeductionDetailsForForm16A";
            SqlParameter[] sqlParams = 
            {
                new SqlParameter("@StartRow", startRow),
                new SqlParameter("@PageSize", pageSize),
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@SECTIONID", sectionID),
                new SqlParameter("@DEDUCTEESLNO", deducteeSlNo),
                new SqlParameter("@PRINTCERTIFICATENO", printCertificateNo),
            };
         
            // ADO.NET treats a SqlParameter whose Value is a C# null as not supplied rather than
            // as SQL NULL, so a null printCertificateNo reaches the procedure as a missing
            // argument.
            dbCommand.Parameters.AddRange(sqlParams);
            DbDataReader dataReader = DB.GetDataReader(dbCommand);
            // The reader goes to GetDeductionDetailsCollection as returned, before the null check
            // below, so that helper sees a null reader whenever the DB call yields none.
            List<Jalsano.TDS.BusinessObjects.Deduction> deductionCollection = GetDeductionDetailsCollection(dataReader);

            // Close and Dispose run only on a non-null reader, and the reader is released before
            // the command is disposed.
            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            dbCommand.Dispose();
            return deductionCollection;
        }

        /// <summary>
        /// Method to get Form16A certificate details
        /// </summary>
        /// <param name="startRow"></param>
        /// <param name="pageSize"></param>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="sectionID"></param>
        /// <returns></returns>
        public override List<Form16A> GetForm16ACertificateNoDetails(int startRow, int pageSize, int branchID, int formID, int sectionID)
        {
            // Pages certificate-number rows by startRow and pageSize under the same branch, form
            // and section filters that GetForm16ACertificateNoDetailsCount takes.
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_TDS_GetForm16ACertificateNoDetails";
            SqlParameter[] sqlParams = 
            {
                new SqlParameter("@StartRow", startRow),
                new SqlParameter("@PageSize", pageSize),
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@SECTIONID", sectionID),
            };

            dbCommand.Parameters.AddRange(sqlParams);
            DbDataReader dataReader = DB.GetDataReader(dbCommand);
            // Overload resolution picks the base-class GetForm16ACertificateNoDetails that takes a
            // DbDataReader, not this five-int method, so this is a call to the reader helper and
            // not recursion.
            List<Form16A> form16ACollection = GetForm16ACertificateNoDetails(dataReader);

            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            dbCommand.Dispose();
            return form16ACollection;
        }

        /// <summary>
        /// Method to get Form16A certificate records count
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="sectionID"></param>
        /// <returns></returns>
        public override int GetForm16ACertificateNoDetailsCount(int branchID, int formID, int sectionID)
        {
            // Takes the filters of GetForm16ACertificateNoDetails without startRow and pageSize,
            // giving the total that the paged list is cut from; recCount stays 0 only until the
            // scalar is converted.
            int recCount = 0;
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_TDS_GetForm16ACertificateNoDetailsCount";
            SqlParameter[] sqlParams = 
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@SECTIONID", sectionID),
            };

            dbCommand.Parameters.AddRange(sqlParams);
            // The first column of the first row from ExecuteScalar is passed through
            // Framework.Common.ConvertToInt to become the count.
            recCount = Framework.Common.ConvertToInt(DB.ExecuteScalar(dbCommand));
            dbCommand.Dispose();
            return recCount;
        }

        /// <summary>
        /// Method to get Form16A Deduction Details Count
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="sectionID"></param>
        /// <param name="deducteeSlNo"></param>
        /// <param name="printCertificateNo"></param>
        /// <param name="IsAuditTrial"></param>
        /// <returns></returns>
        public override int GetForm16ADeductionsCount(int branchID, int formID, int sectionID, int deducteeSlNo, string printCertificateNo, bool IsAuditTrial)
        {
            // Mirrors GetForm16ADeductionDetails' filters minus the paging pair, so the count and
            // the paged list describe the same set of deductions.
            int recCount = 0;
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_TDS_GetForm16ADedsCount";
            SqlParameter[] sqlParams = 
            {
                 new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@SECTIONID", sectionID),
                new SqlParameter("@DEDUCTEESLNO", deducteeSlNo),
                new SqlParameter("@PRINTCERTIFICATENO", printCertificateNo),
            };

            dbCommand.Parameters.AddRange(sqlParams);
            recCount = Framework.Common.ConvertToInt(DB.ExecuteScalar(dbCommand));
            dbCommand.Dispose();
            return recCount;
        }

        /// <summary>
        /// Method to generate Certificate Nos for deductions
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="deducteeID"></param>
        /// <param name="sectionIDs"></param>
        /// <param name="certificateNoBasis"></param>
        /// <param name="includeCertGiven"></param>
        /// <param name="orderByDeducteeID"></param>
        /// <param name="inlcudeNonDedReason"></param>
        /// <param name="IsAuditTrail"></param>
        /// <returns></returns>
        public override bool GenerateCertificateNos(int branchID, int formID, int deducteeID, string sectionIDs, int certificateNoBasis, bool includeCertGiven, bool orderByDeducteeID, bool inlcudeNonDedReason, bool IsAuditTrail)
        {
            // The cast throws InvalidCastException if DB.Connection is not a SqlConnection; the
            // connection is opened here because a transaction can only begin on an open
            // connection.
            SqlConnection sqlConnection = (SqlConnection)DB.Connection;
            sqlConnection.Open();

            // The transaction is tied to this connection; the command below must be given both the
            // connection and this transaction, or SQL Server rejects a command that runs outside
            // the pending transaction.
            SqlTransaction sqlTransaction = sqlConnection.BeginTransaction();

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = sqlConnection;
                cmd.Transaction = sqlTransaction;
                // 300 seconds replaces the SqlCommand default of 30, giving the generation
                // procedure up to five minutes before a timeout exception, which the catch below
                // turns into a rollback.
                cmd.CommandTimeout = 300;
                // certificateNoBasis picks the procedure next: 1 yearly, 2 quarterly, 3 monthly,
                // any other value the different-numbers procedure; e.g. 2 gives
                // USP_TDS_GenerateCertNosOnQuarterlyBasis, while 0 or 7 gives
                // USP_TDS_GenerateDifferentCertificateNos, and all four get the same eight
                // parameters.
                cmd.Parameters.Clear();

                /*
                 * Different Certific Nos for each Section , PAN
                 * Certific Nos on Yearly basis
                 * Certific Nos on Quaterly basis
                 * Certific Nos on Montly basis
                 *  */

                cmd.CommandText = (certificateNoBasis == 1) ? "USP_TDS_GenerateCertificateNosOnYearlyBasis" :
                                        ((certificateNoBasis == 2) ? "USP_TDS_GenerateCertNosOnQuarterlyBasis" :
                                        ((certificateNoBasis == 3) ? "USP_TDS_GenerateCertificateNosOnMonthlyBasis" : "USP_TDS_GenerateDifferentCertificateNos"));

                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
                cmd.Parameters.Add(new SqlParameter("@DEDID", deducteeID));
                // sectionIDs is a string here, unlike the int sectionID of the other methods, and
                // is sent unchanged under @SECTIONID.
                cmd.Parameters.Add(new SqlParameter("@SECTIONID", sectionIDs));
                cmd.Parameters.Add(new SqlParameter("@INCLUDECERTGIVEN", includeCertGiven));
                cmd.Parameters.Add(new SqlParameter("@ORDERBYDEDUCTEEID", orderByDeducteeID));
                cmd.Parameters.Add(new SqlParameter("@INCLUDENONDEDREASON", inlcudeNonDedReason));
                cmd.Parameters.Add(new SqlParameter("@ISAUDITTRIAL", IsAuditTrail));
                // The affected-row count is discarded; success is judged only by the call not
                // throwing.
                cmd.ExecuteNonQuery();

                // Commit runs only after ExecuteNonQuery returns, so the generated numbers become
                // visible all together or not at all.
                sqlTransaction.Commit();
                return true;
            }
            catch (Exception)
            {
                // Any exception, including a timeout, rolls back everything the procedure did and
                // is swallowed, so the caller learns of failure only through the false result.
                sqlTransaction.Rollback();
                return false;
            }
            finally
            {
                // Runs after commit or rollback alike, so the connection taken from DB.Connection
                // is closed and disposed on every path out of the method.
                if (sqlConnection.State != ConnectionState.Closed)
                {
                    sqlConnection.Close();
                }
                sqlConnection.Dispose();
            }
        }

        /// <summary>
        /// Method to clear certificate nos
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="sectionID"></param>
        /// <param name="deducteeSlNo"></param>
        /// <returns></returns>
        public override bool ClearCertificateNos(int branchID, int formID, int sectionID, int deducteeSlNo)
        {
            // Returns true only when ExecuteNonQuery reports more than zero affected rows; a call
            // that clears nothing, or reports 0 or a negative count, returns false.
            bool isRecordInserted = false;
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_TDS_ClearCertificateNos";
            SqlParameter[] sqlParams = 
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@SECTIONID", sectionID),
                new SqlParameter("@DEDUCTEESLNO", deducteeSlNo),
            };

            dbCommand.Parameters.AddRange(sqlParams);
            isRecordInserted = (DB.ExecuteNonQuery(dbCommand) > 0);
            dbCommand.Dispose();
            return isRecordInserted;
        }

        /// <summary>
        /// Method to save Form16A detail
        /// </summary>
        /// <param name="form16ADetail"></param>
        /// <param name="printCertNo"></param>
        /// <returns></returns>
        public override int SaveForm16ADetail(Form16A form16ADetail, string printCertNo)
        {
            // Saves one Form16A record from the object's fields plus printCertNo; the typed Add
            // calls fix each SQL type rather than letting ADO.NET infer it.
            int autoGenID = 0;
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_SaveForm16ADetails";

            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = form16ADetail.BranchID;
            cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = form16ADetail.DeductionID;
            cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = form16ADetail.SectionID;
            // TDSCertificateNo is sent as an int certificate number and TDSUserCertNo as the
            // varchar print number; the varchar has no size, so ADO.NET sizes it from the value.
            cmd.Parameters.Add("@CERTNO", SqlDbType.Int).Value = form16ADetail.TDSCertificateNo;
            cmd.Parameters.Add("@PRINTCERTNO", SqlDbType.VarChar).Value = form16ADetail.TDSUserCertNo;

            // An unset CertificateDate, equal to Framework.Common.DefaultDate, leaves @CERTDATE
            // off the command entirely; a set date must fit SmallDateTime (1900-01-01 to
            // 2079-06-06) or execution fails.
            if (form16ADetail.CertificateDate != Framework.Common.DefaultDate)
            {
                cmd.Parameters.Add("@CERTDATE", SqlDbType.SmallDateTime).Value = form16ADetail.CertificateDate;
            }
            cmd.Parameters.Add("@ISCERTGIVEN", SqlDbType.Bit).Value = form16ADetail.IsCertGiven;
            // printCertNo goes in as @OLDCERTNO, alongside the record's own print number in
            // @PRINTCERTNO, so the procedure receives both the previous and the current print
            // number.
            cmd.Parameters.Add("@OLDCERTNO", SqlDbType.VarChar).Value = printCertNo;

            // The result is the DB.ExecuteNonQuery return value passed through ConvertToInt, not a
            // value read from a procedure output parameter.
            autoGenID = Framework.Common.ConvertToInt(DB.ExecuteNonQuery(cmd));
            cmd.Dispose();
            return autoGenID;
        }

        /// <summary>
        /// Method to get Form16A detail by branchID and deductionID.
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="deductionID"></param>
        /// <returns></returns>
        public override Form16A GetForm16ADetail(int branchID, int deductionID)
        {
            // Stays null unless a row is read, so callers must handle a null result for an unknown
            // branch and deduction pair.
            Form16A form16ADetail = null;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetForm16ADetails";

            SqlParameter[] sqlParams = 
            		{
                        new SqlParameter("@BRANCHID", branchID),
                        new SqlParameter("@DEDUCTIONID", deductionID)};

            cmd.Parameters.AddRange(sqlParams);

            DbDataReader dataReader = DB.GetDataReader(cmd);

            // Only the first row is mapped; any further rows in the result are ignored, and a null
            // or empty reader leaves the result null.
            if (dataReader != null && dataReader.Read())
            {
                form16ADetail = GetForm16ADetailFromReader(dataReader);
            }

            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            cmd.Dispose();
            return form16ADetail;
        }

        /// <summary>
        /// Method to update print certificate nos
        /// </summary>
        /// <param name="printCertificateNos"></param>
        /// <param name="deductionID"></param>
        /// <param name="isCertGiven"></param>
        /// <returns></returns>
        public override int UpdatePrintCertificateNos(string printCertificateNos, int deductionID, bool isCertGiven)
        {
            // Sets the print certificate number and the certificate-given flag for one
            // deductionID; the return value is the converted DB.ExecuteNonQuery result.
            int recordCount = 0;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_UpdatePrintCertificateNos";

            SqlParameter[] sqlParams = 
                {
                    new SqlParameter("@PRINTCERTNO", printCertificateNos),
                    new SqlParameter("@DEDUCTIONID", deductionID),
                    new SqlParameter("@ISCERTGIVEN", isCertGiven)
                };

            cmd.Parameters.AddRange(sqlParams);

            recordCount = Framework.Common.ConvertToInt(DB.ExecuteNonQuery(cmd));
            cmd.Dispose();
            return recordCount;
        }

        /// <summary>
        /// Method to get TAN registration
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public override string GetTanRegistration(int branchID, int quarter)
        {
            // Looks up the TAN registration number for a branch and quarter as a single scalar
            // value.
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GETTanRegistrationNo";

            SqlParameter[] sqlParams = 
    			{
                    new SqlParameter("@BRANCHID", branchID),
                    new SqlParameter("@QUARTER", quarter)
                };
            cmd.Parameters.AddRange(sqlParams);
            // Framework.Common.ConvertToString turns the scalar from the first column of the first
            // row into the returned string.
            string tanRegNo = Framework.Common.ConvertToString(DB.ExecuteScalar(cmd));

            return tanRegNo;
        }

        #region Report

        /// <summary>
        /// Method to get Bank Challan Nos
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="typeValue"></param>
        /// <param name="inputValue"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <returns></returns>
        public override List<string> GetBankChallanNos(int branchID, int formID, int typeValue, int inputValue, DateTime fromDate, DateTime toDate)
        {
            // Gets challan numbers as plain strings; typeValue and inputValue are passed as typed
            // Int parameters @TYPEVALUE and @VALUE.
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetChallanNosForForm16A";
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@TYPEVALUE", SqlDbType.Int).Value = typeValue;
            cmd.Parameters.Add("@VALUE", SqlDbType.Int).Value = inputValue;
            // Each date is sent only when set: with fromDate set and toDate equal to DefaultDate,
            // only @FROMDATE reaches the procedure.
            if (fromDate != Framework.Common.DefaultDate)
            {
                cmd.Parameters.Add("@FROMDATE", SqlDbType.SmallDateTime).Value = fromDate;
            }
            if (toDate != Framework.Common.DefaultDate)
            {
                cmd.Parameters.Add("@TODATE", SqlDbType.SmallDateTime).Value = toDate;
            }
            DbDataReader dataReader = DB.GetDataReader(cmd);
            List<string> bankChallanNoRecords = GetChallanNosCollection(dataReader);

            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }

            cmd.Dispose();
            return bankChallanNoRecords;
        }

        /// <summary>
        /// Method to get Deductees
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="section"></param>
        /// <param name="prefixText"></param>
        /// <param name="recordCount"></param>
        /// <returns></returns>
        public override List<string> GetDeductees(int branchID, int formID, int section, string prefixText, int recordCount)
        {
            // Returns at most the rows the procedure yields for a prefix; prefixText and
            // recordCount go straight to @PREFIXTEXT and @RECCOUNT.
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetDeductees";
            SqlParameter[] sqlParams = 
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@SECTIONID", section),
                new SqlParameter("@PREFIXTEXT", prefixText),
                new SqlParameter("@RECCOUNT", recordCount),
            };

            cmd.Parameters.AddRange(sqlParams);
            DbDataReader dataReader = DB.GetDataReader(cmd);
            // GetDeducteesCollForAutoComplete is a different helper from the one
            // GetDeducteesForAutoComplete uses below, so the two methods can shape their strings
            // differently.
            List<string> deducteeCollection = GetDeducteesCollForAutoComplete(dataReader);
            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }

            cmd.Dispose();
            return deducteeCollection;
        }

        /// <summary>
        /// Method to get Print Certificate Nos
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="typeValue"></param>
        /// <param name="inputValue"></param>
        /// <param name="recordCount"></param>
        /// <param name="prefixText"></param>
        /// <returns></returns>
        public override List<string> GetPrintCertificateNosForAutoComplete(int branchID, int formID, int typeValue, int inputValue, string prefixText, int recordCount)
        {
            // Same typeValue, inputValue, prefix and count parameters as
            // GetDeducteesForAutoComplete, but a different procedure and helper, producing print
            // certificate numbers.
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetPrintCertNos";
            SqlParameter[] sqlParams = 
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@TYPEVALUE", typeValue),
                new SqlParameter("@VALUE", inputValue),
                new SqlParameter("@PREFIXTEXT", prefixText),
                new SqlParameter("@RECCOUNT", recordCount),

            };

            cmd.Parameters.AddRange(sqlParams);
            DbDataReader dataReader = DB.GetDataReader(cmd);
            List<string> printCertNos = GetPrintCertNosCollection(dataReader);
            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            cmd.Dispose();
            return printCertNos;
        }

        /// <summary>
        /// Method to get Deductees For AutoComplete
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="typeValue"></param>
        /// <param name="inputValue"></param>
        /// <param name="prefixText"></param>
        /// <param name="recordCount"></param>
        /// <returns></returns>
        public override List<string> GetDeducteesForAutoComplete(int branchID, int formID, int typeValue, int inputValue, string prefixText, int recordCount)
        {
            // Unlike GetDeductees, which filters by section, this takes the typeValue and
            // inputValue pair used by the report lookups.
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetDeducteesForAutoComplete";
            SqlParameter[] sqlParams = 
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@TYPEVALUE", typeValue),
                new SqlParameter("@VALUE", inputValue),
                new SqlParameter("@PREFIXTEXT", prefixText),
                new SqlParameter("@RECCOUNT", recordCount),

            };

            cmd.Parameters.AddRange(sqlParams);
            DbDataReader dataReader = DB.GetDataReader(cmd);
            List<string> deductees = GetDeducteesCollForReportAutoComplete(dataReader);
            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            cmd.Dispose();
            return deductees;
        }

        public override DataTable GetMonths(int branchID, int formID)
        {
            // Returns the procedure's first result set for the branch and form as a DataTable.
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetMonths";
            SqlParameter[] sqlParams = 
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID)
             };
            cmd.Parameters.AddRange(sqlParams);
            // Indexing Tables[0] throws if the procedure returns no result set, so it must always
            // return at least one.
            DataTable resultTable = DB.GetDataSet(cmd).Tables[0];
            cmd.Dispose();
            return resultTable;
        }

        /// <summary>
        /// Method to get Form16A details for reports 
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="sectionID"></param>
        /// <param name="bankChallanNo"></param>
        /// <param name="deducteeID"></param>
        /// <param name="tdsCertNo"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <returns></returns>
        public override DataTable GetForm16ADetailsForReports(int branchID, int formID, int quarter, int sectionID,
                                        string bankChallanNo, int deducteeID, string tdsCertNo, DateTime fromDate, DateTime toDate)
        {
            // The empty table is replaced by the procedure's first result set below; it only gives
            // the variable a non-null starting value.
            DataTable resultTable = new DataTable();

            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetForm16AReports";
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = sectionID;
            cmd.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = bankChallanNo;
            cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = deducteeID;
            cmd.Parameters.Add("@TDSCERTNO", SqlDbType.VarChar).Value = tdsCertNo;
           
            // Dates are sent only when quarter is 5 and the date is set; e.g. quarter 3 with both
            // dates set sends neither, and quarter 5 with only toDate set sends only @TODATE.
            if (fromDate != Jalsano.Framework.Common.DefaultDate && quarter == 5)
            {
                cmd.Parameters.Add("@FROMDATE", SqlDbType.SmallDateTime).Value = fromDate;
            }
            if (toDate != Jalsano.Framework.Common.DefaultDate && quarter == 5)
            {
                cmd.Parameters.Add("@TODATE", SqlDbType.SmallDateTime).Value = toDate;
            }

            // The report table is the first result set; as in GetMonths, a procedure with no
            // result set makes Tables[0] throw.
            resultTable = DB.GetDataSet(cmd).Tables[0];

            cmd.Dispose();
            return resultTable;
        }

        /// <summary>
        /// Function to get the deductor branch IDs for Form16A.
        /// </summary>
        public override Dictionary<string, int> GetDeductorBranchIDForForm16A()
        {
            // The procedure name is given to the SqlCommand constructor, and the reader goes
            // straight to GetDeductorBranchIDForForm16ACollection, which builds the string-to-int
            // map.
            SqlCommand cmd = new SqlCommand("USP_TDS_GetDeductorBranchIDForForm16A"); 
            cmd.CommandType = CommandType.StoredProcedure;
            DbDataReader rdr = DB.GetDataReader(cmd);
            Dictionary<string, int> DeductorBranchIDCollection = GetDeductorBranchIDForForm16ACollection(rdr);
            return DeductorBranchIDCollection;
        }

        /// <summary>
        /// Function to get the e-mail details for Form16A.
        /// </summary>
        public override Dictionary<string ,string> GetEmailForForm16A(int branchID, bool isSB)
        {
            SqlCommand cmd = new SqlCommand("USP_TDS_GETEMAILANDPHONENOFOR16AREPORT");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            // @ISSB is declared Int but given a bool, so ADO.NET converts it at execution, sending
            // true as 1 and false as 0.
            cmd.Parameters.Add("@ISSB", SqlDbType.Int).Value = isSB;
            DbDataReader rdr = DB.GetDataReader(cmd);
            Dictionary<string, string> EmailAndPhoneNoCollection = GetEmailForForm16ACollection(rdr);
            return EmailAndPhoneNoCollection;
        }

        /// <summary>
        /// Function to get the phone number details for Form16A.
        /// </summary>
        public override Dictionary<string, string> GetPhoneNoForForm16A(int branchID, bool isSB)
        {
            // Runs the same procedure with the same parameters as GetEmailForForm16A; only the
            // helper that reads the rows differs, here GetPhoneNoForForm16ACollection.
            SqlCommand cmd = new SqlCommand("USP_TDS_GETEMAILANDPHONENOFOR16AREPORT");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@ISSB", SqlDbType.Int).Value = isSB;
            DbDataReader rdr = DB.GetDataReader(cmd);
            Dictionary<string, string> EmailAndPhoneNoCollection = GetPhoneNoForForm16ACollection(rdr);
            return EmailAndPhoneNoCollection;
        }

        /// <summary>
        /// Function to update the file downloaded status
        /// </summary>
        /// <param name="fdID"></param>
        /// <param name="branchID"></param>
        /// <param name="formid"></param>
        /// <param name="quarter"></param>
        /// <param name="isreqactive"></param>
        /// <param name="filePath"></param>
        /// <param name="financialYear"></param>
        /// <returns></returns>
        public override int UpdateFileDownloadStatus(int fdID,int branchID, int formid, int quarter, int isreqactive, string filePath,int financialYear)
        {
            // Returns the DB.ExecuteNonQuery count directly, without the ConvertToInt step that
            // other update methods use.
            SqlCommand cmd = new SqlCommand("USP_TDS_UpdateFileDownloadStatus");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@FDID", SqlDbType.Int).Value = fdID;
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formid;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            cmd.Parameters.Add("@ISREQACTIVE", SqlDbType.Int).Value = isreqactive;
            // filePath is declared as SqlDbType.Char with no size; financialYear picks the year's
            // database, as for GetFileDownloadStatus.
            cmd.Parameters.Add("@FILEPATH", SqlDbType.Char).Value = filePath;
            int recordCount = DB.ExecuteNonQuery(cmd, financialYear);
            return recordCount;
           
        }

        /// <summary>
        /// Function to get the value in the download_file_details table
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formid"></param>
        /// <param name="quarter"></param>
        /// <param name="financialYear"></param>
        /// <param name="fileType"></param>
        /// <returns></returns>
        public override DataTable GetFileDownloadStatus(int branchID, int formid, int quarter, int financialYear, int fileType)
        {
            // Reads download-file rows for a branch, form, quarter and fileType; the starting
            // table is replaced by the result below.
            DataTable resultTable = new DataTable();
            SqlCommand cmd = new SqlCommand("USP_TDS_GetFileDownloadStatus");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formid;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            cmd.Parameters.Add("@FILETYPE", SqlDbType.Int).Value = fileType;
            // financialYear is not a procedure parameter; it goes to the GetDataSet overload
            // alongside the command, and the first result set is returned.
            resultTable = DB.GetDataSet(cmd, financialYear).Tables[0];
            return resultTable;
        }
        #endregion
        #endregion public
    }
    #endregion MSSql
}
