/*
 * Implements the SQL Server side of the Form16 data-access contract. Each override builds a
 * SqlCommand for one named stored procedure, binds its arguments as named parameters and hands the
 * command to DB to run. Results come back in four shapes: affected-row counts returned as int or
 * bool, scalar counts, DataTables taken from the first table of a DataSet, and data readers. Those
 * readers are either mapped by helpers inherited from Form16DAO or read column by column here.
 * Paged list methods such as GetForm16DeductionDetails have count methods that take the same
 * filters, so callers can size a pager. Only SaveForm16CertificateNoDetail opens its own
 * connection and transaction.
 */
namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    using Jalsano.Framework;
    using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
    using Jalsano.TDS.BusinessObjects;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Keeps no fields; every call builds and disposes its own command, so methods can be called in
    /// any order. Procedures are matched by parameter name, so each name string here must match the
    /// procedure's declaration exactly.
    /// </summary>
    public class SqlForm16 : Form16DAO
    {
        /// <summary>
        /// Clears certificate numbers for one deductee serial on one form. It returns true only
        /// when DB.ExecuteNonQuery reports more than zero affected rows: 3 gives true, while 0 or
        /// -1 gives false. Exceptions are not caught and reach the caller once the using block
        /// disposes the command.
        /// </summary>
        public override bool ClearForm16CertificateNos(int branchID, int formID, int deducteeSlNo)
        {
            bool cleared = false;
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_TDS_ClearForm16CertificateNos";
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@FORMID", formID));
                command.Parameters.Add(new SqlParameter("@DEDUCTEESLNO", deducteeSlNo));
                cleared = DB.ExecuteNonQuery(command) > 0;
            }
            return cleared;
        }

        /// <summary>
        /// Returns the affected-row count from DB.ExecuteNonQuery unchanged. Returning inside the
        /// using block still disposes the command before the value reaches the caller.
        /// </summary>
        public override int DeleteForm16TinDetails(int branchID)
        {
            using (DbCommand command = new SqlCommand("USP_TDS_DeleteForm16TinDetails"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                return DB.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Feeds an autocomplete list. The prefix text and recordCount go to the procedure as
        /// filters. Rows become strings through the inherited GetDeducteesCollForAutoComplete, the
        /// same mapper GetForm16AutoCompleteDeducteeForSB uses, so both procedures must return
        /// columns it can read.
        /// </summary>
        public override List<string> GetDeductees(int branchID, int formID, int sectionID, string prefixText, int recordCount, bool IsAuditTrial)
        {
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetDeductees";
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@BRANCHID", branchID), new SqlParameter("@FORMID", formID), new SqlParameter("@SECTIONID", sectionID), new SqlParameter("@PREFIXTEXT", prefixText), new SqlParameter("@RECCOUNT", recordCount), new SqlParameter("@ISAUDITTRIAL", IsAuditTrial) };
            command.Parameters.AddRange(parameters);
            // This method owns the reader. It is passed to the base mapper, then closed and
            // disposed here after the list is built; closing is skipped when DB gives back null.
            DbDataReader dataReader = DB.GetDataReader(command);
            List<string> deducteesList = base.GetDeducteesCollForAutoComplete(dataReader);
            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            command.Dispose();
            return deducteesList;
        }

        /// <summary>
        /// Counts employees for the branch. includeSalaryDetail is forwarded so the count can match
        /// a GetEmployees call made with the same flag. The scalar result goes through
        /// Common.ConvertToInt rather than Convert.ToInt32.
        /// </summary>
        public override int GetEmployeesCount(int branchID, bool includeSalaryDetail)
        {
            int num = 0;
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_TDS_GetEmployeesCountForForm16";
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@INCLUDESALARYDETAIL", includeSalaryDetail));
                num = Common.ConvertToInt(DB.ExecuteScalar(command));
            }
            return num;
        }

        /// <summary>
        /// Gives the total for the filter set GetForm16DeductionDetails pages through. Pass the
        /// same branch, form, deductee serial, print certificate number and audit flag to both, or
        /// the pager total will not match the rows shown.
        /// </summary>
        public override int GetForm16DeductionDetailsCount(int branchID, int formID, int deducteeSlNo, string printCertificateNo, bool IsAuditTrial)
        {
            int num = 0;
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_TDS_GetForm16DeductionDetailsCount";
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@FORMID", formID));
                command.Parameters.Add(new SqlParameter("@DEDUCTEESLNO", deducteeSlNo));
                command.Parameters.Add(new SqlParameter("@PRINTCERTIFICATENO", printCertificateNo));
                command.Parameters.Add(new SqlParameter("@ISAUDITTRIAL", IsAuditTrial));
                num = Common.ConvertToInt(DB.ExecuteScalar(command));
            }
            return num;
        }

        /// <summary>
        /// checkedIDs must not be null, because Replace is called on it directly and a null would
        /// throw NullReferenceException before any database call.
        /// </summary>
        public override DataTable GetForm16Details(int branchID, string checkedIDs, bool isRevisedForm16, int finYear)
        {
            // Pipe separators become commas before binding. For example, "3|7|12" is sent to
            // @DEDUCTEEID as the single string "3,7,12", leaving the splitting to the procedure.
            checkedIDs = checkedIDs.Replace("|", ",");
            DataTable dtForm16Details = new DataTable();

            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetForm16Details";

            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID" , branchID),
                new SqlParameter("@DEDUCTEEID" , checkedIDs),
                new SqlParameter("@ISREVISEDFORM16" , isRevisedForm16),
                new SqlParameter("@FINYEAR" , finYear)
            };

            cmd.Parameters.AddRange(parameters);
            // Only the first table of the returned DataSet is kept; any later result sets are
            // dropped. If the procedure returns no result set at all, indexing Tables[0] throws.
            dtForm16Details = DB.GetDataSet(cmd).Tables[0];
            cmd.Dispose();
            return dtForm16Details;
        }

        public override List<Jalsano.TDS.BusinessObjects.Deduction> GetForm16DeductionDetails(int pageIndex, int pageSize, int branchID, int formID, int deducteeSlNo, string printCertificateNo, bool IsAuditTrial)
        {
            DbCommand command = new SqlCommand();
            command.CommandText = "USP_TDS_GetForm16DeductionDetails";
            command.CommandType = CommandType.StoredProcedure;
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@STARTROW", pageIndex), new SqlParameter("@PAGESIZE", pageSize), new SqlParameter("@BRANCHID", branchID), new SqlParameter("@FORMID", formID), new SqlParameter("@DEDUCTEESLNO", deducteeSlNo), new SqlParameter("@PRINTCERTIFICATENO", printCertificateNo), new SqlParameter("@ISAUDITTRIAL", IsAuditTrial) };
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);
            List<Jalsano.TDS.BusinessObjects.Deduction> form16Deductions = base.GetForm16Deductions(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return form16Deductions;
        }

        /// <summary>
        /// Returns deductees keyed by an int, built by the inherited GetForm16Deductees.
        /// GetForm16DeducteesforSB reuses that mapper, so both procedures must supply the columns
        /// it reads.
        /// </summary>
        public override Dictionary<int, string> GetForm16Deductees(int branchID, int formID, bool IsAuditTrial)
        {
            DbCommand command = new SqlCommand();
            command.CommandText = "USP_TDS_GetForm16Deductees";
            command.CommandType = CommandType.StoredProcedure;
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@BRANCHID", branchID), new SqlParameter("@FORMID", formID), new SqlParameter("@ISAUDITTRIAL", IsAuditTrial) };
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);
            Dictionary<int, string> form16Deductees = base.GetForm16Deductees(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return form16Deductees;
        }

        /// <summary>
        /// Lists print certificate numbers for one deductee serial on one form. Unlike the
        /// neighbouring lookups, it sends no audit-trail flag.
        /// </summary>
        public override List<Jalsano.TDS.BusinessObjects.Form16> GetForm16PrintCertificateNos(int branchID, int formID, int deducteeSlNo)
        {
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetForm16PrintCertificateNos";
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@BRANCHID", branchID), new SqlParameter("@FORMID", formID), new SqlParameter("@DEDUCTEESLNO", deducteeSlNo) };
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);
            List<Jalsano.TDS.BusinessObjects.Form16> printCertificateNosCollection = base.GetPrintCertificateNosCollection(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return printCertificateNosCollection;
        }

        public override List<Jalsano.TDS.BusinessObjects.Employee> GetEmployees(int startRow, int pageSize, int branchID, bool includeSalaryDetail, bool IsSB)
        {
            List<Employee> employeesCollection = new List<Employee>();
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetEmployeesForForm16";
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@StartRow", startRow), new SqlParameter("@PageSize", pageSize), new SqlParameter("@BRANCHID", branchID), new SqlParameter("@INCLUDESALARYDETAIL", includeSalaryDetail), new SqlParameter("@ISSB", IsSB) };
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);
            employeesCollection = base.GetEmployeesCollection(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return employeesCollection;
        }

        /// <summary>
        /// Returns a new, empty Form16 when the reader is null or yields no row. Otherwise only the
        /// first row is mapped by GetForm16CertificateNoDetailFromReader, after Read has moved onto
        /// it, and any later rows are ignored.
        /// </summary>
        public override Form16 GetForm16CertificateNoDetail(int branchID, int deductionID, bool HasDeduction)
        {
            Form16 form = new Form16();
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_TDS_GetForm16CertificateNoDetail";
                SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@BRANCHID", branchID), new SqlParameter("@DEDUCTIONID", deductionID), new SqlParameter("@HASDEDUCTION", HasDeduction) };
                command.Parameters.AddRange(parameters);
                DbDataReader reader = DB.GetDataReader(command);
                if ((reader != null) && reader.Read())
                {
                    form = base.GetForm16CertificateNoDetailFromReader(reader);
                }
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
            }
            return form;
        }

        /// <summary>
        /// Uses the same reader-to-string mapping as GetDeductees but calls the SB procedure with
        /// only branch, prefix and count. There is no form, section or audit filter.
        /// </summary>
        public override List<string> GetForm16AutoCompleteDeducteeForSB(int branchID, string prefixText, int count)
        {
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetForm16AutoCompleteDeducteeForSB";
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@BRANCHID", branchID), new SqlParameter("@PREFIXTEXT", prefixText), new SqlParameter("@RECCOUNT", count) };
            command.Parameters.AddRange(parameters);
            DbDataReader dataReader = DB.GetDataReader(command);
            List<string> deducteesCollForAutoComplete = base.GetDeducteesCollForAutoComplete(dataReader);
            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            command.Dispose();
            return deducteesCollForAutoComplete;
        }

        /// <summary>
        /// Certificate-number autocomplete for SB. It differs from the SB deductee lookup only in
        /// the procedure called and in mapping rows through GetCertCollForAutoComplete.
        /// </summary>
        public override List<string> GetCertAutoCompleteforSB(int branchID, string prefixText, int count)
        {
            DbCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetCertAutoCompleteforSB";
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@BRANCHID", branchID), new SqlParameter("@PREFIXTEXT", prefixText), new SqlParameter("@RECCOUNT", count) };
            command.Parameters.AddRange(parameters);
            DbDataReader dataReader = DB.GetDataReader(command);
            List<string> certCollForAutoComplete = base.GetCertCollForAutoComplete(dataReader);
            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            command.Dispose();
            return certCollForAutoComplete;
        }

        public override int GenerateForm16CertificateNos(int branchID, int formID, string deducteeSlNos, bool includeCertGiven, bool orderByDeducteeID, bool inlcudeNonDedReason, bool isAuditTrial)
        {
            int num = 0;
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_TDS_GenerateForm16CertificateNos";
                SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@BRANCHID", branchID), new SqlParameter("@FORMID", formID), new SqlParameter("@DEDUCTEESLNO", deducteeSlNos), new SqlParameter("@INCLUDECERTGIVEN", includeCertGiven), new SqlParameter("@ORDERBYDEDUCTEEID", orderByDeducteeID), new SqlParameter("@INCLUDENONDEDREASON", inlcudeNonDedReason), new SqlParameter("@ISAUDITTRIAL", isAuditTrial) };
                command.Parameters.AddRange(parameters);
                num = Common.ConvertToInt(DB.ExecuteNonQuery(command));
            }
            return num;
        }

        /// <summary>
        /// Returns true when the procedure reports at least one affected row and false for zero or
        /// less. Execution errors are not caught: they reach the caller after the finally block
        /// disposes the command.
        /// </summary>
        public override bool GenerateForm16forSB(int branchID, string dedSrNos)
        {
            SqlCommand cmd = null;
            bool returnValue = true;
            try
            {
                cmd = new SqlCommand("USP_TDS_GenerateForm16forSB");
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEESLNO", dedSrNos));
                returnValue = Convert.ToInt32(DB.ExecuteNonQuery(cmd)) > 0;
            }
            finally
            {
                cmd.Dispose();
            }

            return returnValue;
        }

        public override DataTable GetForm16TinDeduction(int branchID, int certCount)
        {
            using (DbCommand command = new SqlCommand("USP_TDS_GetRelatedDedTinDetails"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@CERTCOUNT", certCount));
                return DB.GetDataSet(command).Tables[0];
            }
        }

        public override DataTable GetForm16TinDetails(int startRow, int pageIndex, int branchID, bool isPensioner)
        {
            using (DbCommand command = new SqlCommand("USP_TDS_GetForm16TinDetails"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@STARTROW", startRow));
                command.Parameters.Add(new SqlParameter("@PAGESIZE", pageIndex));
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@ISPENSIONER", isPensioner));
                return DB.GetDataSet(command).Tables[0];
            }
        }

        /// <summary>
        /// Unpaged variant for export. It takes finYear instead of paging values and returns the
        /// whole first table for the branch and pensioner flag.
        /// </summary>
        public override DataTable GetForm16TinDetailsInExcel(int branchID, int finYear, bool isPensioner)
        {
            using (DbCommand command = new SqlCommand("USP_TDS_GETFORM16TINDETAILSINEXCEL"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
                command.Parameters.Add(new SqlParameter("@ISPENSIONER", isPensioner));

                return DB.GetDataSet(command).Tables[0];
            }
        }

        public override DataTable GetForm16TinL2Data(int branchID, string certCounts)
        {
            using (DbCommand command = new SqlCommand("USP_TDS_GetForm16TinL2"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@CERTCOUNTS", certCounts));
                return DB.GetDataSet(command).Tables[0];
            }
        }

        public override DataTable GetForm16TinL4Data(int branchID, string certCounts)
        {
            using (DbCommand command = new SqlCommand("USP_TDS_GetForm16TinL4"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@CERTCOUNTS", certCounts));
                return DB.GetDataSet(command).Tables[0];
            }
        }

        public override DataTable GetForm16TinSalaryDetails(int branchID, string deducteeIDs)
        {
            using (DbCommand command = new SqlCommand("USP_TDS_GetSalaryDetailsForTIN"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeIDs));
                return DB.GetDataSet(command).Tables[0];
            }
        }

        /// <summary>
        /// Convert.ToInt32 turns a null scalar into 0 but throws InvalidCastException on DBNull. An
        /// empty result set therefore gives 0, while a NULL value returned by the procedure throws.
        /// </summary>
        public override int GetTinDeducteesCount(int branchID)
        {
            using (DbCommand command = new SqlCommand("USP_TDS_GetTinDeducteesCount"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                return Convert.ToInt32(DB.ExecuteScalar(command));
            }
        }

        /// <summary>
        /// Unlike GenerateForm16forSB, any exception during execution is caught and returned as
        /// false. The affected-row count is ignored, so a run that clears nothing still returns
        /// true.
        /// </summary>
        public override bool ClearForm16CertificateNosSB(int branchID, string dedSrnos)
        {
            SqlCommand cmd = null;
            bool returnValue = true;
            try
            {
                cmd = new SqlCommand("USP_TDS_ClearForm16CertificateNosSB");
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEESLNO", dedSrnos));
                DB.ExecuteNonQuery(cmd);
                returnValue = true;

            }
            catch
            {
                returnValue = false;
            }
            finally
            {
                cmd.Dispose();
            }

            return returnValue;

        }

        /// <summary>
        /// Reads rows inline instead of through a base helper. Columns read with Convert.ToInt32 or
        /// Convert.ToBoolean must not be DBNull, since those conversions throw on it; the
        /// certificate date goes through Common.ConvertToDateTime instead.
        /// </summary>
        public override List<Jalsano.TDS.BusinessObjects.Deduction> GetForm16DetailsforSB(int startPage, int pageSize, int branchID, int deducteeSrno, string certNo)
        {
            DbCommand command = new SqlCommand();
            command.CommandText = "USP_TDS_GetForm16DeductionDetailsForSB";
            command.CommandType = CommandType.StoredProcedure;
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@STARTROW", startPage), new SqlParameter("@PAGESIZE", pageSize), new SqlParameter("@BRANCHID", branchID), new SqlParameter("@DEDUCTEESLNO", deducteeSrno), new SqlParameter("@PRINTCERTIFICATENO", certNo) };
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);
            List<Jalsano.TDS.BusinessObjects.Deduction> list = new List<Jalsano.TDS.BusinessObjects.Deduction>();
            while (reader.Read())
            {
                // Several columns fill properties with different names: COMID fills PartPaymentID,
                // SERIALNO fills DeducteeSerialNo, TDSCERTIFICATENO fills CertificateNo and
                // PRINTCERTIFICATENO fills PrintCertNo. Rename a column here and in the procedure
                // together.
                list.Add(new Jalsano.TDS.BusinessObjects.Deduction
                {
                    DeducteeID = Convert.ToInt32(reader["DeducteeID"]),
                    PartPaymentID = Convert.ToInt32(reader["COMID"]),
                    DeducteeSerialNo = Convert.ToInt32(reader["SERIALNO"]),
                    DeducteeName = reader["NAME"].ToString(),
                    SectionName = reader["SECTIONNAME"].ToString(),
                    CertificateNo = Convert.ToInt32(reader["TDSCERTIFICATENO"]),
                    PrintCertNo = reader["PRINTCERTIFICATENO"].ToString(),
                    CertDate = Common.ConvertToDateTime(reader["CERTIFICATEDATE"]),
                    IsCertificateGiven = Convert.ToBoolean(reader["ISCERTIFICATEGIVEN"])
                });
            }

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return list;
        }

        /// <summary>
        /// Gives the row total for GetForm16DetailsforSB. It uses the same branch, deductee serial
        /// and certificate number filters but has no paging values.
        /// </summary>
        public override int GetForm16DetailsCountforSB(int branchID, int deducteeSrno, string certNo)
        {
            int num = 0;
            using (DbCommand command = new SqlCommand("USP_TDS_GetForm16DeductionDetailsCountForSB"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@DEDUCTEESLNO", deducteeSrno));
                command.Parameters.Add(new SqlParameter("@PRINTCERTIFICATENO", certNo));
                num = Convert.ToInt32(DB.ExecuteScalar(command));
            }
            return num;
        }

        /// <summary>
        /// Loads payment and challan rows for one COMID. Every numeric and date column goes through
        /// a Common converter, and rows are read only when the reader is not null, so a null reader
        /// yields an empty list.
        /// </summary>
        public override List<Jalsano.TDS.BusinessObjects.Deduction> GetForm16DetailOnCOMID(int comID)
        {
            DbCommand command = new SqlCommand();
            command.CommandText = "USP_TDS_GetForm16DetailOnCOMID";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("@COMID", comID));
            DbDataReader reader = DB.GetDataReader(command);
            List<Jalsano.TDS.BusinessObjects.Deduction> list = new List<Jalsano.TDS.BusinessObjects.Deduction>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    // ChallanPaidDate is stored as text. A converted date equal to
                    // Common.DefaultDate becomes an empty string; otherwise it is formatted with
                    // "dd/MM/yyyy", whose slashes are replaced by the current culture's date
                    // separator. The TAN column is stored in DeducteeBranch.
                    list.Add(new Jalsano.TDS.BusinessObjects.Deduction
                    {
                        PaymentMade = Common.ConvertToDouble(reader["PAYMENTMADE"]),
                        PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]),
                        TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]),
                        ChallanPaidDate = (Common.ConvertToDateTime(reader["CHALLANPAIDDATE"]) == Common.DefaultDate) ? string.Empty : Common.ConvertToDateTime(reader["CHALLANPAIDDATE"]).ToString("dd/MM/yyyy"),
                        ChallanSrNo = Common.ConvertToInt(reader["CHALLANSERIALNO"]),
                        BankChallanNo = reader["CHALLANNO"].ToString(),
                        BSRCode = reader["BANKCODE"].ToString(),
                        SerialNo = Common.ConvertToInt(reader["SERIALNO"]),
                        DeducteeBranch = reader["TAN"].ToString()
                    });
                }
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return list;
        }

        /// <summary>
        /// SB counterpart of GetForm16Deductees. It filters by branch alone and reuses the same
        /// inherited mapper, so the dictionary it returns has the same shape.
        /// </summary>
        public override Dictionary<int, string> GetForm16DeducteesforSB(int branchID)
        {
            DbCommand command = new SqlCommand();
            command.CommandText = "USP_TDS_GetForm16DeducteeForSB";
            command.CommandType = CommandType.StoredProcedure;
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@BRANCHID", branchID) };
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);
            Dictionary<int, string> form16Deductees = base.GetForm16Deductees(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return form16Deductees;
        }

        /// <summary>
        /// DB.Connection must be a SqlConnection: the as cast yields null otherwise, and Open would
        /// then throw. The using block disposes that connection when the method leaves, whether it
        /// committed or rolled back.
        /// </summary>
        public override bool SaveForm16CertificateNoDetail(Jalsano.TDS.BusinessObjects.Form16 form16CertificateNoDetail, bool HasDeduction)
        {
            using (SqlConnection connection = DB.Connection as SqlConnection)
            {
                // Open and BeginTransaction sit outside the try. A failure there propagates to the
                // caller instead of producing false, and no rollback is attempted.
                connection.Open();
                SqlTransaction transaction = connection.BeginTransaction();
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.CommandType = CommandType.StoredProcedure;
                    command.Connection = connection;
                    command.Transaction = transaction;
                    command.Parameters.Clear();
                    command.CommandText = "USP_TDS_SaveForm16CertificateNoDetail";
                    command.Parameters.Add(new SqlParameter("@BRANCHID", SqlDbType.Int)).Value = form16CertificateNoDetail.BranchID;
                    command.Parameters.Add(new SqlParameter("@SECTIONID", SqlDbType.Int)).Value = form16CertificateNoDetail.SectionID;
                    command.Parameters.Add(new SqlParameter("@CERTNO", SqlDbType.Int)).Value = form16CertificateNoDetail.CertificateNo;
                    command.Parameters.Add(new SqlParameter("@PRINTCERTNO", SqlDbType.VarChar)).Value = form16CertificateNoDetail.PrintCertificateNo;
                    // A CertificateDate equal to Common.DefaultDate counts as no date. @CERTDATE
                    // is then left off the call entirely rather than sent with a value.
                    if (form16CertificateNoDetail.CertificateDate != Common.DefaultDate)
                    {
                        command.Parameters.Add(new SqlParameter("@CERTDATE", SqlDbType.SmallDateTime)).Value = form16CertificateNoDetail.CertificateDate;
                    }
                    command.Parameters.Add(new SqlParameter("@ISCERTGIVEN", SqlDbType.Bit)).Value = form16CertificateNoDetail.IsCertificateGiven;
                    command.Parameters.Add(new SqlParameter("@SERIALNO", SqlDbType.Int)).Value = form16CertificateNoDetail.DeducteeSlNo;
                    // Commit happens only after the procedure returns. Any exception while
                    // building parameters or executing leads to Rollback and a false result, so a
                    // failed save leaves no partial change from this transaction.
                    command.ExecuteNonQuery();
                    transaction.Commit();
                    return true;
                }
                catch (Exception)
                {
                    transaction.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// Reads rows inline into Employee objects. PRINTCERTIFICATENO is stored in PPONumber.
        /// COMID is wrapped in a nullable that always has a value here, because Convert.ToInt32
        /// throws on DBNull rather than giving null.
        /// </summary>
        public override List<Employee> GetForm16ReportDeductees(int startPage, int pageSize, int branchID)
        {
            DbCommand command = new SqlCommand();
            command.CommandText = "USP_TDS_GetForm16ReportDeductees";
            command.CommandType = CommandType.StoredProcedure;
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@STARTROW", startPage), new SqlParameter("@PAGESIZE", pageSize), new SqlParameter("@BRANCHID", branchID) };
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);
            List<Employee> list = new List<Employee>();
            while (reader.Read())
            {
                list.Add(new Employee
                {
                    DeducteeID = Convert.ToInt32(reader["DeducteeID"]),
                    COMID = new int?(Convert.ToInt32(reader["COMID"])),
                    SerialNumber = Convert.ToInt32(reader["SerialNo"]),
                    DeducteeName = reader["NAME"].ToString(),
                    PAN = reader["PAN"].ToString(),
                    PPONumber = reader["PRINTCERTIFICATENO"].ToString()
                });
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return list;
        }

        /// <summary>
        /// Gives the total for GetForm16ReportDeductees, filtered by branch alone, so a pager built
        /// on it covers every row that method can page through.
        /// </summary>
        public override int GetForm16ReportDeducteesCount(int branchID)
        {
            using (DbCommand command = new SqlCommand("USP_TDS_GetForm16ReportDeducteesCount"))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                return Convert.ToInt32(DB.ExecuteScalar(command));
            }
        }
    }
}
