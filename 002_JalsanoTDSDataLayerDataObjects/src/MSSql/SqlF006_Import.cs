/*
 * SQL Server versions of the import data-access operations that F006_ImportDAO declares, each
 * built around one or more stored procedure calls. The lookup methods create a stored-procedure
 * command and hand it to the inherited DB member. They return either the first DataTable of the
 * resulting DataSet, or values read from a DbDataReader into lists, dictionaries or business
 * objects. The three UpdateExistingDeductees methods share one pattern: open DB.Connection, start
 * a transaction, copy matching values from a source table into a destination table, then let a
 * SqlDataAdapter send every modified destination row through an update procedure before
 * committing. ImportParkedAmount uses the same connection-and-transaction shape to delete one
 * month's parked amounts and save a new list as a single unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
   /// <summary>
   /// Holds no fields of its own, so every call depends only on its arguments and the inherited DB
   /// member. The plain queries leave connection handling to DB. The transactional methods open,
   /// commit and dispose DB.Connection themselves.
   /// </summary>
   public class SqlF006_Import :F006_ImportDAO
    {
        /// <summary>
        /// Runs the branch-code procedure with no parameters and returns only the first result
        /// table; any further result sets the procedure yields are dropped with the DataSet.
        /// </summary>
        public override System.Data.DataTable BranchTable()
        {
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetBranchCodesForImport"))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                // The using block disposes only the command. The returned DataTable belongs to the
                // disconnected DataSet, so it stays usable after the command is gone.
                DataSet dataSet = DB.GetDataSet(dbCommand);
                return dataSet.Tables[0];
            }
        }

        public override System.Data.DataTable DeducteeTable(string branchCode)
        {
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetDeducteeOnBranchCode"))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCode));
                DataSet dataSet = DB.GetDataSet(dbCommand);
                return dataSet.Tables[0];
            }
        }

        /// <summary>
        /// Same single-parameter shape as DeducteeTable, against USP_TDS_GetNonEmpMaxSrNo; the
        /// caller receives the rows exactly as the procedure shapes them.
        /// </summary>
        public override System.Data.DataTable SerialNoTable(string branchCode)
        {
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetNonEmpMaxSrNo"))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCode));
                DataSet dataSet = DB.GetDataSet(dbCommand);
                return dataSet.Tables[0];
            }
        }

        /// <summary>
        /// form and quarter are shorts, and SqlParameter infers a parameter's type from the value
        /// it is given, so both travel as SmallInt, while branchCode travels as a string.
        /// </summary>
        public override System.Data.DataTable DeductionSrNoTable(string branchCode, short form, short quarter)
        {
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GerMaxDeductionSrNo"))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCode));
                dbCommand.Parameters.Add(new SqlParameter("@FORM", form));
                dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                DataSet dataSet = DB.GetDataSet(dbCommand);
                return dataSet.Tables[0];
            }
        }

        /// <summary>
        /// Reads the reader row by row and keeps only the BRANCHCODE column as text. Rows come out
        /// in the procedure's order and duplicates are kept. A null reader gives an empty list,
        /// never null.
        /// </summary>
        public override List<string> BranchDeductorList(string branchCode,short quarter)
        {
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetDeductorIDAndBranchCode"))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCode));
                dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                DbDataReader dr = DB.GetDataReader(dbCommand);
                List<string> list = new List<string>();
                if (dr != null)
                {
                    while (dr.Read())
                    {
                        // ToString on a DBNull value gives an empty string, so a NULL branch code
                        // becomes an empty entry instead of an exception.
                        list.Add(dr["BRANCHCODE"].ToString());
                    }
                    // The reader is closed here explicitly, because the surrounding using block
                    // disposes only the command.
                    dr.Close();
                    dr.Dispose();
                }

                return list;
            }
        }

        /// <summary>
        /// Collects the BRANCHCODE column of each returned row as text, in the same way as
        /// BranchDeductorList. formID and quarter are ints, so they are inferred as Int parameters.
        /// </summary>
        public override List<string> GetExistingDeductionCount(string branchCode, int formID,int quarter)
        {
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetRecordCount"))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCode));
                dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
                dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                DbDataReader dr = DB.GetDataReader(dbCommand);
                List<string> list = new List<string>();
                if (dr != null)
                {
                    while (dr.Read())
                    {
                        list.Add(dr["BRANCHCODE"].ToString());
                    } 
                    dr.Close();
                    dr.Dispose();
                }
                return list;
            }
        }

        /// <summary>
        /// Returns the first table for a branch string and a quarter; the short quarter is sent as
        /// SmallInt.
        /// </summary>
        public override DataTable GetDeductorStateIDTable(String branchCode, short quarter)
        {
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetDeductorStateID"))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCode));
                dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                DataSet dataSet = DB.GetDataSet(dbCommand);
                return dataSet.Tables[0];
            }
        }

        /// <summary>
        /// Parameterless query returning the procedure's first table unchanged.
        /// </summary>
        public override DataTable GetNonEmployeeMaxPanReference()
        {
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetAllNonEmployeePanReference"))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                DataSet dataSet = DB.GetDataSet(dbCommand);
                return dataSet.Tables[0];
            }
        }

        public override System.Data.DataTable GetAllReferenceNos(string branchCodes)
        {
            // Adding the parameter before setting CommandType has no effect on the result; the
            // command type only matters when DB executes the command.
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetAllReferenceNosF006"))
            {
                dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                dbCommand.CommandType = CommandType.StoredProcedure;
                DataSet dataSet = DB.GetDataSet(dbCommand);
                return dataSet.Tables[0];
            }
        }

        public override void UpdateDeducteeMaster(String textToUpdate)
        {
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_TDS_UPDATEREFNOF006";
            dbCommand.Parameters.Add(new SqlParameter("@EMPDATA", textToUpdate));
            DB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Country codes are built by the inherited GetBankCountryCodeCollection from the open
        /// reader. That helper has to finish reading before it returns, because the reader is
        /// closed right after. The reader is closed only when DB returned one; the command is
        /// disposed in every case that reaches the end.
        /// </summary>
        public override List< CountryCode >GetAllBankCountryCode()
        {
            SqlCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_TDS_GetAllBankCountryCode";
            DbDataReader reader = DB.GetDataReader(dbCommand);
            List< CountryCode > bankCountryCodes = GetBankCountryCodeCollection(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            dbCommand.Dispose();
            return bankCountryCodes;
        }

        /// <summary>
        /// Merges source values into destTable by matching ReferenceNo text and numeric BRANCHCODE.
        /// It then writes every modified destTable row through USP_TDS_UpdateExistingDeducteesF006
        /// inside one transaction. A failure is rolled back and rethrown, so the method either
        /// returns true or throws.
        /// </summary>
        public override bool UpdateExistingDeducteesF006(System.Data.DataTable srcTable, System.Data.DataTable destTable)
        {
            bool isTransactionSucessfull = true;           
            SqlTransaction transaction;
            // Open and BeginTransaction run before the try, so their exceptions propagate without
            // reaching the rollback. Everything after them either commits or rolls back as one
            // unit.
            SqlConnection objConn = DB.Connection as SqlConnection;
            objConn.Open();
            transaction = objConn.BeginTransaction();
            try
            {
            
            SqlDataAdapter objAdapter = new SqlDataAdapter();
            // The adapter is given only an UpdateCommand, bound to the same connection and
            // transaction, so all row updates commit or roll back together.
            objAdapter.UpdateCommand = new SqlCommand("USP_TDS_UpdateExistingDeducteesF006", objConn);
            objAdapter.UpdateCommand.Transaction = transaction;
            objAdapter.UpdateCommand.CommandType = System.Data.CommandType.StoredProcedure;
           
            // SourceColumn ties each parameter to a destTable column, and the adapter fills the
            // parameter from each row at update time. These column names must exist in destTable.
            SqlParameter branchCodeParameter =objAdapter.UpdateCommand.Parameters.Add("@BRANCHCODE", System.Data.SqlDbType.Int);
            branchCodeParameter.SourceColumn = "BRANCHCODE";
            SqlParameter referenceNoParameter = objAdapter.UpdateCommand.Parameters.Add("@REFERENCENO", System.Data.SqlDbType.VarChar);
            referenceNoParameter.SourceColumn = "REFERENCENO";
            SqlParameter nameParameter = objAdapter.UpdateCommand.Parameters.Add("@NAME", System.Data.SqlDbType.VarChar);
            nameParameter.SourceColumn = "NAME";
            SqlParameter panParater = objAdapter.UpdateCommand.Parameters.Add("@PAN", System.Data.SqlDbType.VarChar);
            panParater.SourceColumn = "PAN";
            SqlParameter panReferenceNoParameter = objAdapter.UpdateCommand.Parameters.Add("@PANREFERENCE", System.Data.SqlDbType.VarChar);
            panReferenceNoParameter.SourceColumn = "PANREFERENCE";
            SqlParameter deducteeCodeParameter = objAdapter.UpdateCommand.Parameters.Add("@DEDUCTEECODE", System.Data.SqlDbType.TinyInt);
            deducteeCodeParameter.SourceColumn = "DEDUCTEECODE";
            // The two key parameters read the row's Original values, so the procedure locates each
            // row by the branch code and reference number it was loaded with, not by any edited
            // value.
            branchCodeParameter.SourceVersion = DataRowVersion.Original;
            referenceNoParameter.SourceVersion = DataRowVersion.Original;
                        
            // For each source row, the first destination row with the same ReferenceNo string and
            // the same integer BRANCHCODE takes its values, and break ends that search. Example:
            // source "R7" with BRANCHCODE "012" matches destination "R7" with 12, since both
            // convert to 12, but would not match "r7", because string equality is case-sensitive.
            // Unmatched source rows are skipped. When two source rows match one destination row,
            // the later one's values win.
            foreach(DataRow row in srcTable.Rows)
            {
                foreach(DataRow desRow in destTable.Rows)
                {
                    // Convert.ToInt32 throws on a DBNull or non-numeric BRANCHCODE, and that
                    // exception goes to the rollback-and-rethrow path.
                    if(desRow["ReferenceNo"].ToString()== row["ReferenceNo"].ToString() && Convert.ToInt32(desRow["BRANCHCODE"])==Convert.ToInt32(row["BRANCHCODE"]))
                    {
                        // ToString turns DBNull source values into empty strings, so a missing
                        // name or PAN is written as empty text, not NULL. Lookups such as "Name"
                        // and "PanReference" succeed against differently cased srcTable columns,
                        // because DataTable falls back to a case-insensitive match.
                        desRow["NAME"] = row["Name"].ToString();
                        desRow["PAN"] = row["PAN"].ToString();
                        desRow["PANREFERENCE"] = row["PanReference"].ToString();
                        desRow["DEDUCTEECODE"] = row["DEDUCTEECODE"].ToString();
                        break;
                    }
                }
            }
            // Update calls the UpdateCommand once per Modified row; rows the loop left alone are
            // not sent. By default the adapter then accepts the changes on the caller's destTable.
            objAdapter.Update(destTable);
            // Setting the parameters to null affects only these local references; the caller's
            // tables keep the merged values.
            destTable = null;
            srcTable = null;
            transaction.Commit();           
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                if (objConn.State != ConnectionState.Closed)
                {
                    objConn.Close();
                }
                objConn.Dispose();
            }
          
            return isTransactionSucessfull;
        }

        /// <summary>
        /// Same reader-to-list shape as BranchDeductorList, with the int quarter sent as an Int
        /// parameter.
        /// </summary>
        public override List<string> GetTANAPPLIEDBranchCodes(String branchCodes, int quarter)
        {
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandText = "USP_TDS_GETTANAPPLIEDBRANCHCODES";
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            DbDataReader dr = DB.GetDataReader(dbCommand);
            List<string> list = new List<string>();
            if (dr != null)
            {
                while (dr.Read())
                {
                    list.Add(dr["BRANCHCODE"].ToString());
                }
                dr.Close();
                dr.Dispose();
            }
            return list;
        }

        /// <summary>
        /// The dictionary is built by the inherited GetPan helper from the open reader. The using
        /// block disposes the command once GetPan has returned, and nothing else is closed here.
        /// </summary>
        public override Dictionary<string, string> GetAllPan()
        {
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GETALLPANCBI"))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                DbDataReader dr = DB.GetDataReader(dbCommand);
                Dictionary<string, string> _Pan = GetPan(dr);
                return _Pan;
            }
        }

        /// <summary>
        /// Hands the reader to GetAllPANRefNoCollection and returns that dictionary as is. Neither
        /// the reader nor the command is closed in this method.
        /// </summary>
        public override Dictionary<string ,string > GetAllPANRefNo()
        {
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_TDS_GETPANREFNOANDBRANCH";
            DbDataReader dr = DB.GetDataReader(dbCommand);
            Dictionary<string, string > pANRefNoAndBranch = GetAllPANRefNoCollection (dr);
            return pANRefNoAndBranch;
        }

        /// <summary>
        /// The reference numbers and branch codes each go as one string, and isEmployee goes as a
        /// bool, which SqlParameter infers as Bit.
        /// </summary>
        public override System.Data.DataTable GetEmployeeIDBasedOnReferenceNo(string branchCodes, string referenceNos,bool isEmployee)
        {
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GETEMPLOYEEIDBASEDONREFERENCEANDBRANCHF011"))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.Parameters.Add(new SqlParameter("@REFERENCENO", referenceNos));
                dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                dbCommand.Parameters.Add(new SqlParameter("@ISEMPLOYEE", isEmployee));
                DataSet dataSet = DB.GetDataSet(dbCommand);
                return dataSet.Tables[0];
            }
        }

        /// <summary>
        /// The GetStates(reader) call resolves to the inherited overload taking a DbDataReader, not
        /// to this parameterless method, so it does not recurse.
        /// </summary>
        public override List<State> GetStates()
        {
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_TDS_GetStates";
            DbDataReader reader = DB.GetDataReader(dbCommand);
            List<State> states = GetStates(reader);
            if (reader != null)
                reader.Close();
            reader.Dispose();
            dbCommand.Dispose();
            return states;
        }

        /// <summary>
        /// Employee counterpart of GetNonEmployeeMaxPanReference: no parameters, first table
        /// returned.
        /// </summary>
        public override DataTable GetEmployeeMaxPanRef()
        {
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetAllEmployeePanReference"))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                DataSet dataSet = DB.GetDataSet(dbCommand);
                return dataSet.Tables[0];
            }
        }
        /// <summary>
        /// Builds one UserBranch per row of USP_TDS_GetCompanyBranchforExcel, in the order the
        /// procedure returns them.
        /// </summary>
        public override List<UserBranch> GetAllBranchesForImport()
        {            
            List<UserBranch> _UserBranch = new List<UserBranch>();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetCompanyBranchforExcel";
            DbDataReader _reader = DB.GetDataReader(cmd);
            // Putting the null check in the loop condition means a null reader gives an empty
            // list.
            while (_reader != null && _reader.Read())
            {
                // Convert.ToInt32 throws on a NULL BRANCHID or PARENTBRANCHID, while
                // Convert.ToString turns NULL names and codes into empty strings.
                // Convert.ToBoolean maps any nonzero numeric ISZORO value to true.
                _UserBranch.Add(new UserBranch
                {
                    BranchID = Convert.ToInt32(_reader["BRANCHID"]),
                    BranchName = Convert.ToString(_reader["BRANCHNAME"]),
                    BranchCode = Convert.ToString(_reader["BRANCHCODE"]),
                    ParentBranchID = Convert.ToInt32(_reader["PARENTBRANCHID"]),
                    IsZonalOffice = Convert.ToBoolean(_reader["ISZORO"])
                });
               
            }
            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
            }
            return _UserBranch;
        }

        /// <summary>
        /// Replaces parked amounts for a month in one transaction: it deletes the existing amounts
        /// keyed by the first item's MonthYear, then saves every item. Any exception inside the try
        /// rolls back and returns false instead of throwing. That includes an empty list, where
        /// ElementAt(0) throws.
        /// </summary>
        public override bool ImportParkedAmount(List<ParkedAmount> parkedAmounts)
        {
            // Open and BeginTransaction run before the try, so their failures surface as
            // exceptions rather than as a false result.
            SqlConnection _connection = DB.Connection as SqlConnection;
            _connection.Open();
            SqlTransaction _transaction = _connection.BeginTransaction();
            bool _result = false;
            try
            {

                // One command object serves the delete and every save. Clearing its parameters
                // before each call stops earlier parameters from being sent again.
                SqlCommand _command = new SqlCommand();
                _command.CommandType = CommandType.StoredProcedure;
                _command.Connection = _connection;
                _command.Transaction = _transaction;

                //To delete existing amounts for the session month
                _command.Parameters.Clear();
                _command.CommandText = "USP_TDS_DeleteAllParkedAmounts";
                // Only the first item's MonthYear decides what gets deleted. Items from other
                // months in the same list are saved without any delete for their own month.
                _command.Parameters.Add("@INPUT", SqlDbType.VarChar).Value = ((ParkedAmount)parkedAmounts.ElementAt(0)).MonthYear;
                _command.ExecuteNonQuery();

                //To import amounts
                int intResult = 0;
                // Items are saved in list order. If any save fails, the rollback also undoes the
                // delete and all earlier saves, leaving the stored amounts as they were.
                foreach (ParkedAmount _parkedAmount in parkedAmounts)
                {
                    _command.CommandText = "USP_TDS_SaveParkedAmountCB";
                    _command.Parameters.Clear();

                    _command.Parameters.Add("@MONTHYEAR", SqlDbType.Int).Value = _parkedAmount.MonthYear;
                    _command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = _parkedAmount.BranchID;
                    _command.Parameters.Add("@F1FORMTYPE", SqlDbType.VarChar).Value = _parkedAmount.F1FormType;
                    _command.Parameters.Add("@F1ACCOUNTNO", SqlDbType.VarChar).Value = _parkedAmount.F1AccountNumber;
                    _command.Parameters.Add("@F1AMOUNT", SqlDbType.Decimal).Value = _parkedAmount.F1Amount;
                   
                    // The scalar result is discarded; only an exception counts as failure.
                    _command.ExecuteScalar();
                    intResult++;
                }
                _transaction.Commit();
                _result = true;
            }
            catch
            {
                // The exception is swallowed, so callers see only false and never learn which item
                // or step failed.
                _result = false;
                _transaction.Rollback();
            }
            finally
            {
                if (_connection.State != ConnectionState.Closed)
                {
                    _connection.Close();
                }
                _connection.Dispose();
            }
            return _result;
        }

        /// <summary>
        /// Reads at most the first row. It returns null when the reader is null or yields no rows,
        /// so callers must allow for a null result.
        /// </summary>
        public override DefaultSettings GetDefaultSettings()
        {
            DefaultSettings defaultSettings = null;
            SqlCommand objCmd = new SqlCommand();
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = "USP_TDS_GetDefaultSettings";
            DbDataReader objReader = DB.GetDataReader(objCmd);
            if (objReader != null && objReader.Read())
            {
                defaultSettings = GetDefauleSettingsFromReader(objReader);
            }
            if (objReader != null)
            {
                objReader.Close();
                objReader.Dispose();
            }
            objCmd.Dispose();
            return defaultSettings;
        }

        /// <summary>
        /// The inherited GetTaxSectionsCollection receives the reader, possibly null. Its result is
        /// returned after the reader and command are released.
        /// </summary>
        public override List<TaxSections> GetTaxSections()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetAllTaxSections";
            DbDataReader reader = DB.GetDataReader(cmd);
            List<TaxSections> taxSections = GetTaxSectionsCollection(reader);            
            if(reader!=null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();
            return taxSections;
        }

        /// <summary>
        /// The initial null is replaced by whatever GetCompanyBranchesFromReader returns for the
        /// reader, which may itself be null.
        /// </summary>
        public override List<Jalsano.TDS.BusinessObjects.Company.CompanyBranch> GetCompanyBranchesDetail()
        {
            List<Jalsano.TDS.BusinessObjects.Company.CompanyBranch> companyBranches = null;
            DbCommand objCmd = new SqlCommand();
            objCmd.CommandType = CommandType.StoredProcedure;
            objCmd.CommandText = "USP_TDS_GetCompanyBranch";
            DbDataReader objReader = DB.GetDataReader(objCmd);
            companyBranches = GetCompanyBranchesFromReader(objReader);
            if (objReader != null)
            {
                objReader.Close();
                objReader.Dispose();
            }
            objCmd.Dispose();
            return companyBranches;
        }

        public override System.Data.DataTable GetDeducteeIDBasedonReferenceAndBranch(string branchCodes, string referenceNo, bool isDeductee)
        {
            // Branch codes and reference number are passed as strings; isDeductee is inferred as
            // Bit. Only the first result table is returned.
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetDeducteeIDBasedonReferenceAndBranch"))
            {
                dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                dbCommand.Parameters.Add(new SqlParameter("@REFERENCENO", referenceNo));
                dbCommand.Parameters.Add(new SqlParameter("@ISDEDUCTEE", isDeductee));
                dbCommand.CommandType = CommandType.StoredProcedure;
                DataSet dataSet=DB.GetDataSet(dbCommand);
                return dataSet.Tables[0];              
            }
        }

        /// <summary>
        /// quarter is sent as Int and ISNonTds as Bit; the first table of the procedure's result is
        /// returned.
        /// </summary>
        public override DataTable GetDeductionCount(string branchCodes, int quarter, bool ISNonTds)
        {
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_TDS_GetDeductionsCountF007";
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            dbCommand.Parameters.Add(new SqlParameter("@ISNONTDS", ISNonTds));
            DataSet dataSet = DB.GetDataSet(dbCommand);
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Same parameters and shape as GetDeductionCount; only the procedure differs.
        /// </summary>
        public override DataTable GetOTDDeductionCount(string branchCodes, int quarter, bool ISNonTds)
        {
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_TDS_GetOTDDeductionsCountF007";
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            dbCommand.Parameters.Add(new SqlParameter("@ISNONTDS", ISNonTds));
            DataSet dataSet = DB.GetDataSet(dbCommand);
            return dataSet.Tables[0];
        }
        /// <summary>
        /// Both lists travel as single string parameters, and the first result table is returned
        /// unchanged.
        /// </summary>
        public override DataTable GetExistingDeducteesF011(string branchCodes, string refrenceNos)
        {
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetAllDeducteeIDsF011"))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                dbCommand.Parameters.Add(new SqlParameter("@REFERENCENOS", refrenceNos));
                DataSet dataSet = DB.GetDataSet(dbCommand);
                return dataSet.Tables[0];
            }
        }

        /// <summary>
        /// Matches rows by DEDUCTEEID alone. It updates name, PAN, address, state, employment
        /// dates, gender and senior-citizen fields through USP_TDS_UpdateExistingDeducteesF011 in
        /// one transaction. Any exception inside the try is rolled back and reported as false
        /// rather than rethrown.
        /// </summary>
        public override bool UpdateExistingDeducteesF011(DataTable srcTable, DataTable destTable)
        {
            bool isTransactionSucessfull = true;
            SqlConnection objConn = DB.Connection as SqlConnection;
            objConn.Open();
            SqlTransaction transaction = objConn.BeginTransaction();

            
            try
            {
                SqlDataAdapter objAdapter = new SqlDataAdapter();
                objAdapter.UpdateCommand = new SqlCommand("USP_TDS_UpdateExistingDeducteesF011", objConn);
                objAdapter.UpdateCommand.Transaction = transaction;
                objAdapter.UpdateCommand.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter DeducteeIdParameter = objAdapter.UpdateCommand.Parameters.Add("@DEDUCTEEID", System.Data.SqlDbType.Int);
                DeducteeIdParameter.SourceColumn = "DEDUCTEEID";
                SqlParameter nameParameter = objAdapter.UpdateCommand.Parameters.Add("@NAME", System.Data.SqlDbType.VarChar);
                nameParameter.SourceColumn = "NAME";
                SqlParameter panParater = objAdapter.UpdateCommand.Parameters.Add("@PAN", System.Data.SqlDbType.VarChar);
                panParater.SourceColumn = "PAN";
                SqlParameter panReferenceNoParameter = objAdapter.UpdateCommand.Parameters.Add("@PANREFERENCE", System.Data.SqlDbType.VarChar);
                panReferenceNoParameter.SourceColumn = "PANREFERENCE";
                SqlParameter address1Parameter = objAdapter.UpdateCommand.Parameters.Add("@ADDRESS1", System.Data.SqlDbType.VarChar);
                address1Parameter.SourceColumn = "ADDRESS1";
                SqlParameter address2Parameter = objAdapter.UpdateCommand.Parameters.Add("@ADDRESS2", System.Data.SqlDbType.VarChar);
                address2Parameter.SourceColumn = "ADDRESS2";
                SqlParameter address3Parameter = objAdapter.UpdateCommand.Parameters.Add("@ADDRESS3", System.Data.SqlDbType.VarChar);
                address3Parameter.SourceColumn = "ADDRESS3";
                SqlParameter address4Parameter = objAdapter.UpdateCommand.Parameters.Add("@ADDRESS4", System.Data.SqlDbType.VarChar);
                address4Parameter.SourceColumn = "ADDRESS4";
                SqlParameter address5Parameter = objAdapter.UpdateCommand.Parameters.Add("@ADDRESS5", System.Data.SqlDbType.VarChar);
                address5Parameter.SourceColumn = "ADDRESS5";
                SqlParameter pincodeParameter = objAdapter.UpdateCommand.Parameters.Add("@PINCODE", System.Data.SqlDbType.VarChar);
                pincodeParameter.SourceColumn = "PINCODE";
                SqlParameter stateParameter = objAdapter.UpdateCommand.Parameters.Add("@STATEID", System.Data.SqlDbType.Int);
                stateParameter.SourceColumn = "STATEID";
                SqlParameter fromParameter = objAdapter.UpdateCommand.Parameters.Add("@EMPLOYMENTFROM", System.Data.SqlDbType.SmallDateTime);
                fromParameter.SourceColumn = "EMPLOYMENTFROM";
                SqlParameter toParameter = objAdapter.UpdateCommand.Parameters.Add("@EMPLOYMENTTO", System.Data.SqlDbType.SmallDateTime);
                toParameter.SourceColumn = "EMPLOYMENTTO";
                SqlParameter genderParameter = objAdapter.UpdateCommand.Parameters.Add("@GENDER", System.Data.SqlDbType.TinyInt);
                genderParameter.SourceColumn = "GENDER";
                SqlParameter seniorCitizenParameter = objAdapter.UpdateCommand.Parameters.Add("@ISSENIORCITIZEN", System.Data.SqlDbType.TinyInt);
                seniorCitizenParameter.SourceColumn = "ISSENIORCITIZEN";
                // Only DEDUCTEEID reads the Original row version, so the procedure targets each
                // row by the id it was loaded with.
                DeducteeIdParameter.SourceVersion = DataRowVersion.Original;

                // Example: a source DEDUCTEEID of "45" matches a destination 45, since both
                // convert to 45. The first match gets the values and break stops the inner scan.
                // Source ids missing from destTable change nothing.
                foreach (DataRow row in srcTable.Rows)
                {
                    foreach (DataRow desRow in destTable.Rows)
                    {
                        if (Convert.ToInt32(desRow["DEDUCTEEID"]) == Convert.ToInt32(row["DEDUCTEEID"]))
                        {
                            desRow["NAME"] = row["Name"].ToString();
                            desRow["PAN"] = row["PAN"].ToString();
                            // The source names the PAN reference PanRef, and its CITY column fills
                            // the destination's ADDRESS5.
                            desRow["PANREFERENCE"] = row["PanRef"].ToString();
                            desRow["ADDRESS1"] = row["ADDRESS1"].ToString();
                            desRow["ADDRESS2"] = row["ADDRESS2"].ToString();
                            desRow["ADDRESS3"] = row["ADDRESS3"].ToString();
                            desRow["ADDRESS4"] = row["ADDRESS4"].ToString();
                            desRow["ADDRESS5"] = row["CITY"].ToString();
                            desRow["PINCODE"] = row["PINCODE"].ToString();
                            desRow["STATEID"] = Convert.ToInt32(row["STATEID"]);
                            // Convert.ToDateTime and Convert.ToInt32 throw on DBNull, so one
                            // source row lacking a date, state, gender or senior-citizen value
                            // aborts the whole batch and the method returns false.
                            desRow["EMPLOYMENTFROM"] = Convert.ToDateTime(row["EMPLOYMENTFROM"]);
                            desRow["EMPLOYMENTTO"] = Convert.ToDateTime(row["EMPLOYMENTTO"]);
                            desRow["GENDER"] = Convert.ToInt32(row["GENDER"]);
                            desRow["ISSENIORCITIZEN"] = Convert.ToInt32(row["ISSENIORCITIZEN"]);
                            break;
                        }
                    }
                }
                // Every row modified above is sent through the F011 procedure within the
                // transaction; unchanged rows are skipped.
                objAdapter.Update(destTable);
                destTable = null;
                srcTable = null;
                transaction.Commit();
            }
            catch (Exception)
            {
                isTransactionSucessfull = false;
                transaction.Rollback();
            }
            finally
            {
                if (objConn.State != ConnectionState.Closed)
                {
                    objConn.Close();
                }
                objConn.Dispose();
            }           
            return isTransactionSucessfull;
        }

        /// <summary>
        /// Single-parameter query returning the first table from USP_TDS_GetEmpMaxSrNo for the
        /// branch string.
        /// </summary>
        public override DataTable GetEmployeeSerialNo(string branchcodes)
        {
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetEmpMaxSrNo"))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchcodes));
                DataSet dataSet = DB.GetDataSet(dbCommand);
                return dataSet.Tables[0];
            }
        }

        /// <summary>
        /// Branch string and Int quarter go to the procedure; its first result table is returned.
        /// </summary>
        public override DataTable GetTextFilesDeductionSerialNo(string branchCodes, int quarter)
        {
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandText = "USP_TDS_GetTextFilesDeductionSerialNo";
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            DataSet dataSet = DB.GetDataSet(dbCommand);
            DataTable dataTable = dataSet.Tables[0];
            return dataTable;
        }
        public override bool UpdateExistingDeducteesF007(DataTable srcTable, DataTable destTable)
        {

            bool isTransactionSucessfull = true;
            SqlConnection objConn = DB.Connection as SqlConnection;
            objConn.Open();
            SqlTransaction transaction = objConn.BeginTransaction();

            try
            {
                SqlDataAdapter objAdapter = new SqlDataAdapter();
                objAdapter.UpdateCommand = new SqlCommand("USP_TDS_UpdateExistingDeducteesF007", objConn);
                objAdapter.UpdateCommand.Transaction = transaction;
                objAdapter.UpdateCommand.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter DeducteeIdParameter = objAdapter.UpdateCommand.Parameters.Add("@DEDUCTEEID", System.Data.SqlDbType.Int);
                DeducteeIdParameter.SourceColumn = "DEDUCTEEID";
                SqlParameter nameParameter = objAdapter.UpdateCommand.Parameters.Add("@NAME", System.Data.SqlDbType.VarChar);
                nameParameter.SourceColumn = "NAME";
                SqlParameter panParater = objAdapter.UpdateCommand.Parameters.Add("@PAN", System.Data.SqlDbType.VarChar);
                panParater.SourceColumn = "PAN";
                SqlParameter panReferenceNoParameter = objAdapter.UpdateCommand.Parameters.Add("@PANREFERENCE", System.Data.SqlDbType.VarChar);
                panReferenceNoParameter.SourceColumn = "PANREFERENCE";
                SqlParameter address1Parameter = objAdapter.UpdateCommand.Parameters.Add("@ADDRESS1", System.Data.SqlDbType.VarChar);
                address1Parameter.SourceColumn = "ADDRESS1";
                SqlParameter address2Parameter = objAdapter.UpdateCommand.Parameters.Add("@ADDRESS2", System.Data.SqlDbType.VarChar);
                address2Parameter.SourceColumn = "ADDRESS2";
                SqlParameter address3Parameter = objAdapter.UpdateCommand.Parameters.Add("@ADDRESS3", System.Data.SqlDbType.VarChar);
                address3Parameter.SourceColumn = "ADDRESS3";
                SqlParameter address4Parameter = objAdapter.UpdateCommand.Parameters.Add("@ADDRESS4", System.Data.SqlDbType.VarChar);
                address4Parameter.SourceColumn = "ADDRESS4";
                SqlParameter address5Parameter = objAdapter.UpdateCommand.Parameters.Add("@ADDRESS5", System.Data.SqlDbType.VarChar);
                address5Parameter.SourceColumn = "ADDRESS5";
                SqlParameter pincodeParameter = objAdapter.UpdateCommand.Parameters.Add("@PINCODE", System.Data.SqlDbType.VarChar);
                pincodeParameter.SourceColumn = "PINCODE";
                SqlParameter stateParameter = objAdapter.UpdateCommand.Parameters.Add("@STATEID", System.Data.SqlDbType.Int);
                stateParameter.SourceColumn = "STATEID";
                SqlParameter codeParameter = objAdapter.UpdateCommand.Parameters.Add("@CODE", System.Data.SqlDbType.TinyInt);
                codeParameter.SourceColumn = "DEDUCTEECODE";
                // As in the F011 variant, DEDUCTEEID takes its Original value so the update
                // targets each row by its id as loaded.
                DeducteeIdParameter.SourceVersion = DataRowVersion.Original;

                foreach (DataRow row in srcTable.Rows)
                {
                    foreach (DataRow desRow in destTable.Rows)
                    {
                        if (Convert.ToInt32(desRow["DEDUCTEEID"]) == Convert.ToInt32(row["DEDUCTEEID"]))
                        {
                            desRow["NAME"] = row["Name"].ToString();
                            desRow["PAN"] = row["PAN"].ToString();
                            desRow["PANREFERENCE"] = row["PanRef"].ToString();
                            desRow["ADDRESS1"] = row["ADDRESS1"].ToString();
                            desRow["ADDRESS2"] = row["ADDRESS2"].ToString();
                            desRow["ADDRESS3"] = row["ADDRESS3"].ToString();
                            desRow["ADDRESS4"] = row["ADDRESS4"].ToString();
                            desRow["ADDRESS5"] = row["CITY"].ToString();
                            desRow["PINCODE"] = row["PINCODE"].ToString();
                            desRow["STATEID"] = Convert.ToInt32(row["STATEID"]);
                            // Convert.ToInt32 on the source DEDUCTEECODE throws for DBNull or
                            // non-numeric text, which rolls back the whole batch and returns
                            // false.
                            desRow["DEDUCTEECODE"] = Convert.ToInt32(row["DEDUCTEECODE"]);
                            break;
                        }
                    }
                }
                objAdapter.Update(destTable);
                destTable = null;
                srcTable = null;
                transaction.Commit();
            }
            catch (Exception)
            {
                isTransactionSucessfull = false;
                transaction.Rollback();
            }
            finally
            {
                // Closing and disposing happen only while the connection is still open. After a
                // commit or rollback it is still open here, so both calls run.
                if (objConn != null && objConn.State == ConnectionState.Open)
                {
                    objConn.Close();
                    objConn.Dispose();
                }
            }
            return isTransactionSucessfull;
        }
        /// <summary>
        /// Same shape as GetExistingDeducteesF011, against USP_TDS_GetAllDeducteeIDsF007.
        /// </summary>
        public override DataTable GetExistingDeducteesF007(string branchCodes, string refrenceNos)
        {
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetAllDeducteeIDsF007"))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                dbCommand.Parameters.Add(new SqlParameter("@REFERENCENOS", refrenceNos));
                DataSet dataSet = DB.GetDataSet(dbCommand);
                return dataSet.Tables[0];
            }
        }

        /// <summary>
        /// Returns the first table from USP_TDS_GetReferenceNoNamePAN for the branch string, with
        /// the rows exactly as the procedure shapes them.
        /// </summary>
        public override DataTable GetBranchDeductorsList(string branchCodes)
        {
            using (DbCommand dbCommand = new SqlCommand("USP_TDS_GetReferenceNoNamePAN"))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                DataSet dataSet = DB.GetDataSet(dbCommand);
                return dataSet.Tables[0];
            }
        }
    }

}
