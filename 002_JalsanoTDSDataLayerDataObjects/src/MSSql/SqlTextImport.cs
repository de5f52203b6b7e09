/*
 * Moves imported deductions, deductees, deductors, parked amounts, raw text records and challan
 * requests between the application and SQL Server stored procedures, and reads back counts, tables
 * and text rows. Each method builds a stored-procedure SqlCommand and fills its parameters from
 * its arguments or business objects. Single statements run through the DB helpers. The bulk
 * writers (ImportText, SaveText, Import, ImportGeneral and the three parked-amount imports)
 * instead open the connection from DB.Connection themselves and run every statement in one
 * transaction, committing or rolling back as a whole. They report the outcome as a bool and close
 * and dispose that connection in finally. Several methods pick the procedure name from a client
 * number and an ABConcept flag, and only some of those procedures receive extra parameters.
 */
#region USING DIRECTIVES

using System;
using System.Data;
using System.Data.SqlClient;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using System.Collections.Generic;
using System.Linq;
using Jalsano.TDS.BusinessObjects.Customization;

#endregion

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// SQL Server data access for text file imports.
    /// </summary>
    public class SqlTextImport : TextImportDAO
    {
        #region METHODS

        /// <summary>
        /// For importing the non employees and their deductions
        /// </summary>
        /// <returns>
        ///  Returns a bool value which indicates whether the method has executed successfully
        /// </returns>
        public override bool ImportText(int branchID, int month, bool delete194ADeductions, List<NonEmployee> nonEmployees, List<Deduction> deductions)
        {
            // This method opens the connection taken from DB.Connection and owns it from here on;
            // the finally block closes and disposes it on both the success and the failure path.
            var con = DB.Connection as SqlConnection;
            con.Open();
            // One transaction covers the optional delete and every deductee and deduction save. A
            // failure on any row therefore undoes the delete as well as the rows already written.
            var tran = con.BeginTransaction();
            // result stays false unless Commit completes. Exceptions are caught and not rethrown,
            // so a caller learns of a failure only through the false return value.
            var result = false;
            try
            {
                // A single command object is reused for every statement. Each step sets
                // CommandText and clears Parameters before adding its own, so parameters of one
                // procedure are never sent to the next.
                var oCmd = new SqlCommand();
                oCmd.CommandType = CommandType.StoredProcedure;
                oCmd.Connection = con;
                oCmd.Transaction = tran;
                #region DELETE
                // Existing records for the branch and month are deleted only when the caller asks
                // for it and both lists have the same length. With lists of unequal length,
                // nothing is deleted even if delete194ADeductions is true.
                if (delete194ADeductions)
                {
                    if (nonEmployees.Count == deductions.Count)
                    {
                        oCmd.Parameters.Clear();
                        oCmd.CommandText = "USP_TDS_DELETE194ADEDUCTIONS";
                        oCmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                        oCmd.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;
                        oCmd.ExecuteNonQuery();
                    }
                }
                #endregion

                #region SAVE
                // Deductees and deductions are paired by position: the deduction at index i
                // belongs to the i-th non-employee. When the counts differ, the loop is skipped
                // but the transaction still commits. For example, three non-employees and two
                // deductions give no delete, no saves and a return value of true.
                if (nonEmployees.Count == deductions.Count)
                {
                    // i is the position of the current non-employee and is used to fetch the
                    // matching deduction from the other list.
                    var i = 0;
                    foreach (NonEmployee nonEmployee in nonEmployees)
                    {
                        // Every deductee save sends -1 as @DEDUCTEEID. The id used from here on is
                        // the value the procedure returns, not this initial one.
                        var deducteeID = -1;

                        oCmd.CommandText = "USP_TDS_SaveNonEmployeeFromTextFile";
                        oCmd.Parameters.Clear();
                        oCmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = deducteeID;
                        oCmd.Parameters.Add("@NONEMPLOYEEID", SqlDbType.Int).Value = nonEmployee.NonEmployeeID;
                        oCmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = nonEmployee.BranchID;
                        // The Salutation enum is cast to its numeric value so that it can be bound
                        // to the TinyInt parameter.
                        oCmd.Parameters.Add("@SALUTATION", SqlDbType.TinyInt).Value = (short)nonEmployee.Salutation;
                        oCmd.Parameters.Add("@NAME", SqlDbType.VarChar).Value = nonEmployee.DeducteeName;
                        oCmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = nonEmployee.PAN;
                        oCmd.Parameters.Add("@PANREFERENCE", SqlDbType.VarChar).Value = nonEmployee.PANReference;
                        oCmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = nonEmployee.Address1;
                        oCmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = nonEmployee.Address2;
                        oCmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = nonEmployee.Address3;
                        oCmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = nonEmployee.Address4;
                        oCmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = nonEmployee.Address5;
                        oCmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = nonEmployee.StateID;
                        oCmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = nonEmployee.PinCode;
                        oCmd.Parameters.Add("@PHONENO", SqlDbType.VarChar).Value = nonEmployee.PhoneNumber;
                        oCmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = nonEmployee.EmailAddress;

                        oCmd.Parameters.Add("@DEDUCTEECODE", SqlDbType.Int).Value = nonEmployee.DeducteeCode;
                        oCmd.Parameters.Add("@ISAPPLICABLE26", SqlDbType.Bit).Value = nonEmployee.IsApplicable26;
                        oCmd.Parameters.Add("@ISAPPLICABLE27", SqlDbType.Bit).Value = nonEmployee.IsApplicable27;
                        oCmd.Parameters.Add("@ISTRANSPORTER", SqlDbType.Bit).Value = nonEmployee.IsTransporter;
                        // ExecuteScalar yields the first column of the first returned row. That
                        // value, converted to int, becomes the deductee id that links the
                        // deduction saved next.
                        deducteeID = Common.ConvertToInt(oCmd.ExecuteScalar());

                        // ElementAt(i) fetches the paired deduction by index, so both lists must
                        // be in the same order for deductions to land on the right deductee.
                        var deduction = deductions.ElementAt(i);
                        // The new deductee id is written onto the caller's Deduction object. The
                        // passed list keeps that id even if a later row fails and the transaction
                        // rolls back.
                        deduction.DeducteeID = deducteeID;
                        oCmd.CommandText = "USP_TDS_SaveDeductionDetailsFromTextFile";
                        oCmd.Parameters.Clear();
                        oCmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = deduction.BranchId;
                        // The FormType and Quarter enums are cast to short and bound to Int
                        // parameters, so the procedure receives their underlying numbers.
                        oCmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = (short)deduction.FormType;
                        oCmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (short)deduction.Quarter;
                        oCmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = deduction.DeductionID;
                        oCmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = deduction.DeducteeID;
                        oCmd.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = deduction.EReturnID;
                        oCmd.Parameters.Add("@MODE", SqlDbType.Char).Value = deduction.Mode;
                        oCmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = deduction.SectionID;
                        oCmd.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = deduction.PaymentMade;
                        oCmd.Parameters.Add("@PAYMENTDATE", SqlDbType.SmallDateTime).Value = deduction.PaymentDate;
                        oCmd.Parameters.Add("@INCOMETAXRATE", SqlDbType.Decimal).Value = deduction.IncomeTaxRate;
                        oCmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = deduction.IncomeTax;
                        oCmd.Parameters.Add("@SURCHARGERATE", SqlDbType.Decimal).Value = deduction.SurchargeRate;
                        oCmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = deduction.Surcharge;
                        oCmd.Parameters.Add("@EDUCATIONCESSRATE", SqlDbType.Decimal).Value = deduction.EducationCessRate;
                        oCmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = deduction.EducationCess;
                        oCmd.Parameters.Add("@TAXRATE", SqlDbType.Decimal).Value = deduction.TaxDeductedRate;
                        oCmd.Parameters.Add("@TOTALDEDUCTED", SqlDbType.Decimal).Value = deduction.TaxDeducted;
                        // Every imported deduction is saved as tax-info-editable. This value is
                        // fixed here and not read from the Deduction.
                        oCmd.Parameters.Add("@ISTAXINFOEDITABLE", SqlDbType.Bit).Value = true;
                        // @DEDUCTEDDATE is added only when the date differs from
                        // Common.DefaultDate. When it equals that value, the parameter is left out
                        // and this call sends no deducted date at all.
                        if (deduction.DeductedDate != Common.DefaultDate)
                            oCmd.Parameters.Add("@DEDUCTEDDATE", SqlDbType.SmallDateTime).Value = deduction.DeductedDate;
                        oCmd.Parameters.Add("@NONDEDREASON", SqlDbType.TinyInt).Value = (short)deduction.NonDeductionReason;
                        oCmd.Parameters.Add("@ISBOOKENTRY", SqlDbType.Bit).Value = deduction.BookEntry;
                        oCmd.Parameters.Add("@ISGROSSINGUP", SqlDbType.Bit).Value = deduction.GrossingUp;
                        oCmd.Parameters.Add("@UTN", SqlDbType.Char).Value = deduction.UTN;
                        oCmd.Parameters.Add("@ISPANVALIDBYITD", SqlDbType.Bit).Value = deduction.IsPANValidatedByITD;
                        oCmd.Parameters.Add("@ORGINCOMETAX", SqlDbType.Decimal).Value = deduction.OriginalIncomeTax;
                        oCmd.Parameters.Add("@ORGSURCHARGE", SqlDbType.Decimal).Value = deduction.OriginalSurcharge;
                        oCmd.Parameters.Add("@ORGEDUCATIONCESS", SqlDbType.Decimal).Value = deduction.OriginalEducationCess;
                        oCmd.Parameters.Add("@ORGTOTALDEDUCTED", SqlDbType.Decimal).Value = deduction.OriginalTaxDeducted;
                        oCmd.Parameters.Add("@ORGPAYMENTMADE", SqlDbType.Decimal).Value = deduction.OriginalPaymentMade;
                        oCmd.Parameters.Add("@PARTPAYMENTID", SqlDbType.Int).Value = deduction.PartPaymentID;
                        // IsOriginalEntry and EntryType are bound as they are, without the enum
                        // casts used for the other numeric fields above.
                        oCmd.Parameters.Add("@ISORIGINALENTRY", SqlDbType.Int).Value = deduction.IsOriginalEntry;
                        oCmd.Parameters.Add("@ADDITIONALFIELD1", SqlDbType.VarChar).Value = deduction.AdditionalField1;
                        oCmd.Parameters.Add("@ENTRYTYPE", SqlDbType.TinyInt).Value = deduction.EntryType;

                        // The deduction save's scalar result is discarded; only an exception marks
                        // the row as failed.
                        oCmd.ExecuteScalar();

                        i++;
                    }
                }
                // Commit is reached both after every pair has been saved and when the loop was
                // skipped for mismatched counts. In both cases the method returns true.
                tran.Commit();
                result = true;
                #endregion
            }
            catch (Exception ex)
            {
                // Rollback undoes the delete and every row saved so far. The exception itself is
                // dropped.
                tran.Rollback();
            }
            finally
            {
                // The state check avoids closing an already closed connection. Dispose then
                // releases it whatever path led here.
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
                con.Dispose();
            }
            return result;
        }

        /// <summary>
        /// For getting the count of 194A deductions
        /// </summary>
        /// <returns>
        ///  Returns the number of 194A deductions for the branch and month
        /// </returns>
        public override int Get194ADeductionsCount(int branchID, int month)
        {
            // Runs through the DB helper rather than an explicitly opened connection.
            // Convert.ToInt32 turns the scalar into the count, and a null scalar becomes 0.
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_Get194aDeductionsCount";
            oCmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            oCmd.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;
            int value = Convert.ToInt32(DB.ExecuteScalar(oCmd));
            // The command is disposed once the value has been read, because nothing else uses it.
            oCmd.Dispose();
            return value;
        }

        //for customization of other banks
        #region
        public override bool SaveText(List<VALLARATextDeduction> records, int branchID, int monthID)
        {
            // The delete and the saves run in one transaction on this connection.
            var con = DB.Connection as SqlConnection;
            // The command is first set up for the delete with the method's branch and month. The
            // loop below reuses the same object for every save.
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            //Delete the data.
            oCmd.CommandText = "USP_TDS_DeleteTextRecords";
            oCmd.Parameters.Add(new SqlParameter("BRANCHID", branchID));
            oCmd.Parameters.Add(new SqlParameter("MONTHID", monthID));
            // The connection is opened only after the delete command is built. The transaction
            // starts immediately so that the delete is part of it.
            con.Open();
            var tran = con.BeginTransaction();
            // A failure part way rolls back the delete and the rows saved so far, and returns
            // false.
            try
            {
                oCmd.Connection = con;
                oCmd.Transaction = tran;
                // Existing text records for the branch and month are removed first, inside the
                // transaction. The saved list therefore replaces them as a whole.
                oCmd.ExecuteNonQuery();
                //Save the data.
                foreach (var oRecord in records)
                {
                    // Each record is saved with its own BranchID and monthID, not the method's
                    // arguments. A record carrying other values is stored under a branch or month
                    // that the delete above did not clear.
                    oCmd.CommandText = "USP_TDS_SaveTextRecords";
                    // Clearing the parameters drops the delete's BRANCHID and MONTHID before each
                    // record's four parameters are added.
                    oCmd.Parameters.Clear();
                    oCmd.Parameters.Add(new SqlParameter("TEXT", oRecord.Text));
                    oCmd.Parameters.Add(new SqlParameter("CORRECT", oRecord.IsCorrect));
                    oCmd.Parameters.Add(new SqlParameter("BRANCHID", oRecord.BranchID));
                    oCmd.Parameters.Add(new SqlParameter("MONTHID", oRecord.monthID));
                    oCmd.ExecuteNonQuery();
                }
                // An empty list still commits the delete, which leaves no records for the branch
                // and month, and the method returns true.
                tran.Commit();
                return true;
            }
            catch
            {
                tran.Rollback();
                return false;
            }
            finally
            {
                // The finally block runs after either return value has been chosen, so the
                // connection is closed and disposed on both outcomes.
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
                con.Dispose();
            }
        }

        public override List<VALLARATextDeduction> GetText(int pageIndex, int pageSize, bool? IsCorrect, int monthID, int branchID)
        {
            // The list starts empty, so a null reader gives an empty list rather than null.
            var oRecords = new List<VALLARATextDeduction>();
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_GetText";
            // The procedure receives only the page index and page size; it decides which rows fall
            // inside that page.
            oCmd.Parameters.Add(new SqlParameter("PAGEINDEX", pageIndex));
            oCmd.Parameters.Add(new SqlParameter("PAGESIZE", pageSize));
            // ISCORRECT is added only when a filter is given. With null, the parameter is left out
            // and no filter value comes from this call.
            if (IsCorrect != null)
            {
                oCmd.Parameters.Add(new SqlParameter("ISCORRECT", IsCorrect));
            }
            oCmd.Parameters.Add(new SqlParameter("MONTHID", monthID));
            oCmd.Parameters.Add(new SqlParameter("BRANCHID", branchID));
            // The reader is used only when the helper returns one, and it is closed and disposed
            // once the rows have been mapped.
            var dr = DB.GetDataReader(oCmd);
            if (dr != null)
            {
                // GetDataFromReader turns the reader's rows into VALLARATextDeduction objects.
                // This method only opens and releases the reader around it.
                oRecords = GetDataFromReader(dr);
                dr.Close();
                dr.Dispose();
            }
            return oRecords;
        }

        public override int GetTextCount(int branchID, bool? IsCorrect, int monthID)
        {
            // Unlike GetText, ISCORRECT is always added here. When IsCorrect is null, the
            // parameter's Value is null, and SqlClient then sends no value for it.
            var oCmd = new SqlCommand
                           {
                               CommandType = CommandType.StoredProcedure,
                               CommandText = "USP_TDS_GetTextCount",
                               Parameters =
                                   {
                                       new SqlParameter("BRANCHID", branchID),
                                       new SqlParameter("ISCORRECT", IsCorrect),
                                       new SqlParameter("MONTHID", monthID)
                                   }
                           };
            // The scalar is converted to int. A null scalar becomes 0.
            return Convert.ToInt32(DB.ExecuteScalar(oCmd));
        }

        public override VALLARATextDeduction GetTextOnID(int id, int branchID, int monthID)
        {
            // When no row is found, a new default VALLARATextDeduction is returned rather than null.
            var oRecord = new VALLARATextDeduction();
            // The record is located by id together with month and branch. A matching id under
            // another branch or month is not returned.
            var oCmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetTextOnId",
                Parameters =
                {
                    new SqlParameter("ID", id),
                    new SqlParameter("MONTHID", monthID),
                    new SqlParameter("BRANCHID", branchID)
                }
            };
            var dr = DB.GetDataReader(oCmd);
            if (dr != null)
            {
                // Only the first row is read; any further rows from the procedure are ignored.
                if (dr.Read())
                {
                    // The id goes through ToString before Convert.ToInt32, so a value whose text
                    // is not an integer throws a FormatException.
                    oRecord.ID = Convert.ToInt32(dr["id"].ToString());
                    oRecord.Text = dr["Text"].ToString();
                    // Convert.ToBoolean expects a non-null iscorrect value; DBNull cannot be
                    // converted and throws.
                    oRecord.IsCorrect = Convert.ToBoolean(dr["iscorrect"]);
                }
                dr.Close();
                dr.Dispose();
            }
            return oRecord;

        }

        /// <summary>
        /// Stores the edited text and the correctness flag for one record and passes the integer
        /// from DB.ExecuteNonQuery back unchanged.
        /// </summary>
        public override int UpdateRecord(int id, string row, bool IsTrue, int branchID, int monthID)
        {
            var oCmd = new SqlCommand
                           {
                               CommandText = "USP_TDS_UpdateTextRecord",
                               CommandType = CommandType.StoredProcedure,
                               Parameters =
                                   {
                                       new SqlParameter("ID", id),
                                       new SqlParameter("TEXT", row),
                                       new SqlParameter("ISTRUE", IsTrue),
                                       new SqlParameter("BRANCHID", branchID),
                                       new SqlParameter("MONTHID", monthID)
                                   }
                           };
            return DB.ExecuteNonQuery(oCmd);
        }

        public override int GetCountofErrorText(int branchID, int monthID)
        {
            // CommandType is set after Parameters in the initializer. The order does not matter,
            // because it is read only when the command executes.
            var oCmd = new SqlCommand
                           {
                               CommandText = "USP_TDS_CheckText",
                               Parameters =
                                   {
                                       new SqlParameter("BRANCHID", branchID),
                                       new SqlParameter("MONTHID", monthID)
                                   }
                               , CommandType = CommandType.StoredProcedure
                           };
            // The check procedure's scalar is returned as an int, and a null scalar becomes 0.
            return Convert.ToInt32(DB.ExecuteScalar(oCmd));
        }

        public override List<VALLARATextDeduction> GetTextOnBranchId(int branchID, int monthID)
        {
            // Same reader handling as GetText, but with no paging and no filter, so every record
            // for the branch and month comes back.
            var oRecords = new List<VALLARATextDeduction>();
            var oCmd = new SqlCommand
                           {
                               CommandType = CommandType.StoredProcedure,
                               CommandText = "USP_TDS_GetTextOnBranchId",
                               Parameters =
                                   {
                                       new SqlParameter("BRANCHID", branchID),
                                       new SqlParameter("MONTHID", monthID)
                                   }
                           };
            var dr = DB.GetDataReader(oCmd);
            if (dr != null)
            {
                oRecords = GetDataFromReader(dr);
                dr.Close();
                dr.Dispose();
            }
            return oRecords;
        }

        public override int DeleteTextRecords(int branchID, int monthID)
        {
            // Calls the same procedure that SaveText runs first, but here with no transaction, so
            // the delete stands on its own.
            var oCmd = new SqlCommand
                           {
                               CommandType = CommandType.StoredProcedure,
                               CommandText = "USP_TDS_DeleteTextRecords",
                               Parameters =
                                   {
                                       new SqlParameter("BRANCHID", branchID),
                                       new SqlParameter("MONTHID", monthID)
                                   }
                           };
            // The integer from DB.ExecuteNonQuery is returned unchanged.
            return DB.ExecuteNonQuery(oCmd);
        }
        #endregion

        /// <summary>
        /// Gets the branch ID for the given branch code.
        /// </summary>
        public override int GetBranchIDforTextImport(string branchCode)
        {
            // Looks up a branch id from a branch code through a single scalar call.
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_GetBranchIDFromBranchCode";
            oCmd.Parameters.Add("@BRANCHCODE", SqlDbType.Int).Value = branchCode;
            // A null scalar becomes 0 after Convert.ToInt32.
            int value = Convert.ToInt32(DB.ExecuteScalar(oCmd));
            oCmd.Dispose();
            return value;
        }

        /// <summary>
        /// Code for data import from finacle starts..
        /// </summary>
        public override DataTable GetFinacleBranches(int month)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_GetFinacleBranches";
            oCmd.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;
            // Only the first table of the returned DataSet is passed back; any later result sets
            // are dropped.
            return DB.GetDataSet(oCmd).Tables[0];
        }

        public override int GetAutoGeneratedChallanCouunt(int month)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_GetAutoGeneratedChallanCount";
            oCmd.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;
            // The challan count is the scalar converted to int, and a null scalar becomes 0.
            int value = Convert.ToInt32(DB.ExecuteScalar(oCmd));
            oCmd.Dispose();
            return value;
        }

        public override DataTable GetAllBranchesNonEmployee()
        {
            // Calls the deductee procedure with no parameters. The overload below calls the same
            // procedure with branch codes and a deductee flag.
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_GetAllDeductee";
            var dt = DB.GetDataSet(oCmd).Tables[0];
            return dt;
        }

        public override DataTable GetAllBranchesNonEmployee(string branchCodes, bool IsDeductee)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_GetAllDeductee";
            // branchCodes is sent as one string, so the procedure receives every code in a single
            // value.
            oCmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
            oCmd.Parameters.Add(new SqlParameter("@ISDEDUCTEE", IsDeductee));
            // As in the other table getters, only the first result table is returned.
            var dt = DB.GetDataSet(oCmd).Tables[0];
            return dt;
        }

        public override DataTable GetAllBranchesPanrefernces()
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            // A parameterless read that returns the first table from the PAN reference procedure.
            oCmd.CommandText = "USP_TDS_GETAllPanReference";
            var dt = DB.GetDataSet(oCmd).Tables[0];
            return dt;
        }

        public override DataTable GetAllBranchesSnos()
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            // A parameterless read that returns the first table from the serial number procedure.
            oCmd.CommandText = "USP_TDS_GetAllSerailNo";
            var dt = DB.GetDataSet(oCmd).Tables[0];
            return dt;
        }

        public override DataTable GetAllBranchesDeductionSnos(int quarter)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_GetAllDeductionSerialNo";
            // Only the quarter narrows the serial numbers returned; no branch is passed.
            oCmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;
            var dt = DB.GetDataSet(oCmd).Tables[0];
            return dt;
        }

        public override DataTable GetAllFinacleMonths()
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            // Returns the first table listing the months known to the procedure, with no filter.
            oCmd.CommandText = "USP_TDS_GetAllFinacleMonths";
            var dt = DB.GetDataSet(oCmd).Tables[0];
            return dt;
        }

        #region Import

        public override bool Import(List<Deductor> deductors, int finYear, int quarter)
        {
            // result starts as true and becomes false only in the catch block. Any run that
            // reaches Commit, including an empty list, returns true.
            bool result = true;

            // As in ImportText, this method opens the connection from DB.Connection and owns it
            // until finally disposes it.
            SqlConnection con = DB.Connection as SqlConnection;
            con.Open();
            SqlCommand sqlCmd = new SqlCommand();
            var trans = con.BeginTransaction();
            sqlCmd.Connection = con;
            sqlCmd.Transaction = trans;
            sqlCmd.CommandType = CommandType.StoredProcedure;
            try
            {
                // Each deductor is saved in one call that carries its branch, its address and
                // contact fields, and its responsible person. finYear and quarter are the same for
                // every row.
                foreach (var deductor in deductors)
                {
                    sqlCmd.Parameters.Clear();
                    sqlCmd.CommandText = "USP_TDS_SaveNewBranchandDeductorDetail";
                    // CompanyBranch and ResponsiblePersons are dereferenced for each deductor. If
                    // either is null, the loop throws and every deductor saved so far is rolled
                    // back.
                    sqlCmd.Parameters.Add(new SqlParameter("@BRANCHCODE", deductor.CompanyBranch.Code));
                    sqlCmd.Parameters.Add(new SqlParameter("@BRANCHNAME", deductor.CompanyBranch.Name));
                    sqlCmd.Parameters.Add(new SqlParameter("@PARENTBRANCHCODE", deductor.CompanyBranch.ParentBranchCode));
                    sqlCmd.Parameters.Add(new SqlParameter("@ADDRESS1", deductor.Address1));
                    sqlCmd.Parameters.Add(new SqlParameter("@ADDRESS2", deductor.Address2));
                    sqlCmd.Parameters.Add(new SqlParameter("@ADDRESS3", deductor.Address3));
                    sqlCmd.Parameters.Add(new SqlParameter("@ADDRESS4", deductor.Address4));
                    sqlCmd.Parameters.Add(new SqlParameter("@ADDRESS5", deductor.Address5));
                    sqlCmd.Parameters.Add(new SqlParameter("@STATEID", deductor.StateID));
                    sqlCmd.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
                    sqlCmd.Parameters.Add(new SqlParameter("@TAN", deductor.TAN));
                    sqlCmd.Parameters.Add(new SqlParameter("@PINCODE", deductor.PinCode));
                    sqlCmd.Parameters.Add(new SqlParameter("@DEDEMAILADDRESS", deductor.EmailAddress));
                    sqlCmd.Parameters.Add(new SqlParameter("@STDCODE", deductor.STDCode));
                    sqlCmd.Parameters.Add(new SqlParameter("@PHONENO", deductor.PhoneNumber));
                    sqlCmd.Parameters.Add(new SqlParameter("@NAME", deductor.ResponsiblePersons.PersonName));
                    sqlCmd.Parameters.Add(new SqlParameter("@DESIGNATION", deductor.ResponsiblePersons.Designation));
                    sqlCmd.Parameters.Add(new SqlParameter("@MOBILENUMBER", deductor.ResponsiblePersons.MobileNumber));
                    sqlCmd.Parameters.Add(new SqlParameter("@EMAILADDRESS", deductor.ResponsiblePersons.EmailAddress));
                    sqlCmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                    sqlCmd.ExecuteNonQuery();
                }
                // All deductors are committed together, only after the last one has been saved.
                trans.Commit();
            }
            catch (Exception ex)
            {
                // The exception is not rethrown; the rollback and the false return value are the
                // only signs of failure.
                trans.Rollback();
                result = false;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
                con.Dispose();
            }
            return result;
        }

        public override bool ImportGeneral(List<Deductor> deductors, int finYear, int quarter, string deductorName)
        {
            // Same transaction and return pattern as Import.
            bool result = true;

            SqlConnection con = DB.Connection as SqlConnection;
            con.Open();
            SqlCommand sqlCmd = new SqlCommand();
            var trans = con.BeginTransaction();
            sqlCmd.Connection = con;
            sqlCmd.Transaction = trans;
            sqlCmd.CommandType = CommandType.StoredProcedure;
            try
            {
                foreach (var deductor in deductors)
                {
                    sqlCmd.Parameters.Clear();
                    // Compared with Import, this procedure takes no branch name and no parent
                    // branch code.
                    sqlCmd.CommandText = "USP_TDS_SaveNewBranchandDeductorDetailGeneral";
                    sqlCmd.Parameters.Add(new SqlParameter("@BRANCHCODE", deductor.CompanyBranch.Code));
                    sqlCmd.Parameters.Add(new SqlParameter("@ADDRESS1", deductor.Address1));
                    sqlCmd.Parameters.Add(new SqlParameter("@ADDRESS2", deductor.Address2));
                    sqlCmd.Parameters.Add(new SqlParameter("@ADDRESS3", deductor.Address3));
                    sqlCmd.Parameters.Add(new SqlParameter("@ADDRESS4", deductor.Address4));
                    sqlCmd.Parameters.Add(new SqlParameter("@ADDRESS5", deductor.Address5));
                    sqlCmd.Parameters.Add(new SqlParameter("@STATEID", deductor.StateID));
                    sqlCmd.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
                    sqlCmd.Parameters.Add(new SqlParameter("@TAN", deductor.TAN));
                    sqlCmd.Parameters.Add(new SqlParameter("@PINCODE", deductor.PinCode));
                    sqlCmd.Parameters.Add(new SqlParameter("@DEDEMAILADDRESS", deductor.EmailAddress));
                    sqlCmd.Parameters.Add(new SqlParameter("@STDCODE", deductor.STDCode));
                    sqlCmd.Parameters.Add(new SqlParameter("@PHONENO", deductor.PhoneNumber));
                    sqlCmd.Parameters.Add(new SqlParameter("@NAME", deductor.ResponsiblePersons.PersonName));
                    sqlCmd.Parameters.Add(new SqlParameter("@DESIGNATION", deductor.ResponsiblePersons.Designation));
                    sqlCmd.Parameters.Add(new SqlParameter("@MOBILENUMBER", deductor.ResponsiblePersons.MobileNumber));
                    sqlCmd.Parameters.Add(new SqlParameter("@EMAILADDRESS", deductor.ResponsiblePersons.EmailAddress));
                    // The TAN registration number is sent here, which Import does not send.
                    sqlCmd.Parameters.Add(new SqlParameter("@TANREGISTRATION", deductor.TanRegistrationNo));
                    sqlCmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                    // The one deductorName argument is sent with every deductor row, whatever name
                    // each Deductor object holds.
                    sqlCmd.Parameters.Add(new SqlParameter("@DEDUCTORNAME", deductorName));

                    sqlCmd.ExecuteNonQuery();
                }
                // Commit happens once after the loop, so a failure on any deductor leaves none of
                // them saved.
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                result = false;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
                con.Dispose();
            }
            return result;
        }

        public override void AlterDataBaseLog(bool IsStarted, int finYear)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandText = "USP_TDS_AlterDataBase";
            oCmd.CommandType = CommandType.StoredProcedure;
            // The database name is read from DB.Connection and sent with the started flag. finYear
            // is not passed to the procedure.
            var database = DB.Connection.Database;
            oCmd.Parameters.Add(new SqlParameter("@ISSTARTED", IsStarted));
            oCmd.Parameters.Add(new SqlParameter("@DATABASE", database));
            DB.ExecuteNonQuery(oCmd);
        }

        public override bool ImportParkedAmount(List<ParkedAmount> parkedAmounts)
        {
            // Same ownership pattern: the connection is opened here and closed and disposed in
            // finally.
            var con = DB.Connection as SqlConnection;
            con.Open();
            var tran = con.BeginTransaction();
            var result = false;
            try
            {
                var oCmd = new SqlCommand();
                oCmd.CommandType = CommandType.StoredProcedure;
                oCmd.Connection = con;
                oCmd.Transaction = tran;
                #region DELETE
                oCmd.Parameters.Clear();
                oCmd.CommandText = "USP_TDS_DeleteAllParkedAmounts";//For every Month Upload.
                // The month to clear comes only from the first element. With an empty list,
                // ElementAt(0) throws, which is caught, rolled back and reported as false. Rows
                // for other months are saved without their month being cleared.
                oCmd.Parameters.Add("@INPUT", SqlDbType.VarChar).Value = parkedAmounts.ElementAt(0).MonthYear;
                oCmd.ExecuteNonQuery();
                #endregion
                #region SAVE
                // i counts the saved rows.
                var i = 0;
                foreach (var pAmount in parkedAmounts)
                {
                    var id = -1;
                    oCmd.CommandText = "USP_TDS_SaveParkedAmount";
                    oCmd.Parameters.Clear();
                    // Each row sends five form slots, F1 to F5, and each slot carries a form type,
                    // an account number and an amount.
                    oCmd.Parameters.Add("@MONTHYEAR", SqlDbType.Int).Value = pAmount.MonthYear;
                    oCmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = pAmount.BranchID;
                    oCmd.Parameters.Add("@F1FORMTYPE", SqlDbType.VarChar).Value = pAmount.F1FormType;
                    oCmd.Parameters.Add("@F1ACCOUNTNO", SqlDbType.VarChar).Value = pAmount.F1AccountNumber;
                    oCmd.Parameters.Add("@F1AMOUNT", SqlDbType.Decimal).Value = pAmount.F1Amount;
                    oCmd.Parameters.Add("@F2FORMTYPE", SqlDbType.VarChar).Value = pAmount.F2FormType;
                    oCmd.Parameters.Add("@F2ACCOUNTNO", SqlDbType.VarChar).Value = pAmount.F2AccountNumber;
                    oCmd.Parameters.Add("@F2AMOUNT", SqlDbType.Decimal).Value = pAmount.F2Amount;
                    oCmd.Parameters.Add("@F3FORMTYPE", SqlDbType.VarChar).Value = pAmount.F3FormType;
                    oCmd.Parameters.Add("@F3ACCOUNTNO", SqlDbType.VarChar).Value = pAmount.F3AccountNumber;
                    oCmd.Parameters.Add("@F3AMOUNT", SqlDbType.Decimal).Value = pAmount.F3Amount;
                    oCmd.Parameters.Add("@F4FORMTYPE", SqlDbType.VarChar).Value = pAmount.F4FormType;
                    oCmd.Parameters.Add("@F4ACCOUNTNO", SqlDbType.VarChar).Value = pAmount.F4AccountNumber;
                    oCmd.Parameters.Add("@F4AMOUNT", SqlDbType.Decimal).Value = pAmount.F4Amount;
                    oCmd.Parameters.Add("@F5FORMTYPE", SqlDbType.VarChar).Value = pAmount.F5FormType;
                    oCmd.Parameters.Add("@F5ACCOUNTNO", SqlDbType.VarChar).Value = pAmount.F5AccountNumber;
                    oCmd.Parameters.Add("@F5AMOUNT", SqlDbType.Decimal).Value = pAmount.F5Amount;
                    // The save's scalar result is ignored; only an exception stops the import.
                    oCmd.ExecuteScalar();
                    i++;
                }
                // All rows and the month delete are committed together, and result becomes true
                // only after this succeeds.
                tran.Commit();
                result = true;
                #endregion
            }
            catch (Exception ex)
            {
                // After rollback the exception is dropped and result stays false.
                tran.Rollback();
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
                con.Dispose();
            }
            return result;
        }

        public override bool ImportParkedAmountCB(List<ParkedAmount> parkedAmounts)
        {
            // Same delete-then-save transaction as ImportParkedAmount.
            var con = DB.Connection as SqlConnection;
            con.Open();
            var tran = con.BeginTransaction();
            var result = false;
            try
            {
                var oCmd = new SqlCommand();
                oCmd.CommandType = CommandType.StoredProcedure;
                oCmd.Connection = con;
                oCmd.Transaction = tran;
                #region DELETE
                oCmd.Parameters.Clear();
                oCmd.CommandText = "USP_TDS_DeleteAllParkedAmounts";//For every Month Upload.
                // As above, the first element's MonthYear decides which month is cleared, and an
                // empty list ends in a rollback with false returned.
                oCmd.Parameters.Add("@INPUT", SqlDbType.VarChar).Value = parkedAmounts.ElementAt(0).MonthYear;
                oCmd.ExecuteNonQuery();
                #endregion
                #region SAVE
                var i = 0;
                foreach (var pAmount in parkedAmounts)
                {
                    var id = -1;
                    // The CB save procedure receives only the F1 slot; the F2 to F5 fields of each
                    // ParkedAmount are not sent.
                    oCmd.CommandText = "USP_TDS_SaveParkedAmountCB";
                    oCmd.Parameters.Clear();
                    oCmd.Parameters.Add("@MONTHYEAR", SqlDbType.Int).Value = pAmount.MonthYear;
                    oCmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = pAmount.BranchID;
                    oCmd.Parameters.Add("@F1FORMTYPE", SqlDbType.VarChar).Value = pAmount.F1FormType;
                    oCmd.Parameters.Add("@F1ACCOUNTNO", SqlDbType.VarChar).Value = pAmount.F1AccountNumber;
                    oCmd.Parameters.Add("@F1AMOUNT", SqlDbType.Decimal).Value = pAmount.F1Amount;
                    oCmd.ExecuteScalar();
                    i++;
                }
                // Commit covers the delete and every F1 row.
                tran.Commit();
                result = true;
                #endregion
            }
            catch (Exception ex)
            {
                tran.Rollback();
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
                con.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Same flow and five form slots as ImportParkedAmount, saved through the VALLARA procedure.
        /// </summary>
        public override bool ImportParkedAmountVALLARA(List<ParkedAmount> parkedAmounts)
        {
            // The connection is owned by this method and released in finally.
            var con = DB.Connection as SqlConnection;
            con.Open();
            var tran = con.BeginTransaction();
            var result = false;
            try
            {
                var oCmd = new SqlCommand();
                oCmd.CommandType = CommandType.StoredProcedure;
                oCmd.Connection = con;
                oCmd.Transaction = tran;

                #region DELETE

                oCmd.Parameters.Clear();
                oCmd.CommandText = "USP_TDS_DeleteAllParkedAmounts";//For every Month Upload.
                // The first element's month decides which month is deleted. An empty list throws
                // here and the method returns false.
                oCmd.Parameters.Add("@INPUT", SqlDbType.VarChar).Value = parkedAmounts.ElementAt(0).MonthYear;
                oCmd.ExecuteNonQuery();
                #endregion

                #region SAVE
                int i = 0;
                foreach (var pAmount in parkedAmounts)
                {
                    int id = -1;
                    // Only the procedure name differs from ImportParkedAmount; the parameters sent
                    // are the same.
                    oCmd.CommandText = "USP_TDS_SaveParkedAmountVALLARA";
                    oCmd.Parameters.Clear();
                    oCmd.Parameters.Add("@MONTHYEAR", SqlDbType.Int).Value = pAmount.MonthYear;
                    oCmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = pAmount.BranchID;
                    oCmd.Parameters.Add("@F1FORMTYPE", SqlDbType.VarChar).Value = pAmount.F1FormType;
                    oCmd.Parameters.Add("@F1ACCOUNTNO", SqlDbType.VarChar).Value = pAmount.F1AccountNumber;
                    oCmd.Parameters.Add("@F1AMOUNT", SqlDbType.Decimal).Value = pAmount.F1Amount;
                    oCmd.Parameters.Add("@F2FORMTYPE", SqlDbType.VarChar).Value = pAmount.F2FormType;
                    oCmd.Parameters.Add("@F2ACCOUNTNO", SqlDbType.VarChar).Value = pAmount.F2AccountNumber;
                    oCmd.Parameters.Add("@F2AMOUNT", SqlDbType.Decimal).Value = pAmount.F2Amount;
                    oCmd.Parameters.Add("@F3FORMTYPE", SqlDbType.VarChar).Value = pAmount.F3FormType;
                    oCmd.Parameters.Add("@F3ACCOUNTNO", SqlDbType.VarChar).Value = pAmount.F3AccountNumber;
                    oCmd.Parameters.Add("@F3AMOUNT", SqlDbType.Decimal).Value = pAmount.F3Amount;
                    oCmd.Parameters.Add("@F4FORMTYPE", SqlDbType.VarChar).Value = pAmount.F4FormType;
                    oCmd.Parameters.Add("@F4ACCOUNTNO", SqlDbType.VarChar).Value = pAmount.F4AccountNumber;
                    oCmd.Parameters.Add("@F4AMOUNT", SqlDbType.Decimal).Value = pAmount.F4Amount;
                    oCmd.Parameters.Add("@F5FORMTYPE", SqlDbType.VarChar).Value = pAmount.F5FormType;
                    oCmd.Parameters.Add("@F5ACCOUNTNO", SqlDbType.VarChar).Value = pAmount.F5AccountNumber;
                    oCmd.Parameters.Add("@F5AMOUNT", SqlDbType.Decimal).Value = pAmount.F5Amount;
                    oCmd.ExecuteScalar();

                    i++;
                }
                // result becomes true only once this commit succeeds.
                tran.Commit();
                result = true;
                #endregion
            }
            catch (Exception ex)
            {
                tran.Rollback();
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
                con.Dispose();
            }
            return result;
        }
        public override DataTable GetDifferedAmount(int month, int branchID, int formID, int finYear,int clientId, bool ABConcept)
        {
            SqlCommand oCmd = new SqlCommand();

            oCmd.CommandType = CommandType.StoredProcedure;

            // The first matching branch picks the procedure. Client 8, 17, 5 or 3 always gets the
            // 05 variant, and client 1 or 9 gets it only when ABConcept is true. Client 16 gets
            // TMB, and everything else, including client 1 with ABConcept false, gets the default.
            if (clientId == 8 || clientId == 17 || clientId == 5 || clientId == 3 || ((clientId == 1 || clientId == 9) && ABConcept))
            {
                oCmd.CommandText = "USP_TDS_GetDifferedAmount05";
            }
            else if (clientId == 16)
            {
                oCmd.CommandText = "USP_TDS_GetDifferedAmountTMB";
            }else
                oCmd.CommandText = "USP_TDS_GetDifferedAmount";
                
            // All three variants receive the same five parameters, including the client number
            // itself.
            oCmd.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;
            oCmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            oCmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            oCmd.Parameters.Add("@FINYEAR", SqlDbType.Int).Value = finYear;
            oCmd.Parameters.Add("@CLIENTID", SqlDbType.Int).Value = clientId;
          
            // Only the first result table is returned.
            return DB.GetDataSet(oCmd).Tables[0];
        }

        public override bool GetTextImportDetail(int month, bool IsParkedAmount)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_GetTextImportDetail";
            oCmd.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;
            oCmd.Parameters.Add("@ISPARKEDAMOUNT", SqlDbType.Bit).Value = IsParkedAmount;
            // The scalar is converted to int. A positive value means true; zero or a negative
            // value means false.
            var value = Common.ConvertToInt(DB.ExecuteScalar(oCmd));
            if (value > 0)
                return true;

            return false;
        }

        public override bool SaveChallaninSql(int month, int financialYear, bool fromBulkPayment)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_SaveChallaninsql";
            oCmd.Parameters.Add(new SqlParameter("@MONTH", month));
            oCmd.Parameters.Add(new SqlParameter("@FINANCIALYEAR", financialYear));
            oCmd.Parameters.Add(new SqlParameter("@BULKMAKEPAYMENT",fromBulkPayment));
            // Reports success as a positive scalar result from the procedure.
            return Common.ConvertToInt(DB.ExecuteScalar(oCmd)) > 0;
        }

        public override bool SaveChallanForPayment(int month, int financialYear, int value,bool ABConcept, string VendorBranchcode)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
           
            // The branches are tested in order and the first match wins. For example, client 3
            // with ABConcept true gets 05UCO, while client 3 with ABConcept false falls through to
            // the default. Clients 6 and 14 get 03, client 15 gets JK and client 16 gets TMB.
            if(value == 7)
            oCmd.CommandText = "USP_TDS_SaveChallanForPaymentCBI";
            else if (value== 2)
                oCmd.CommandText = "USP_TDS_SaveChallanForPayment02";
            else if (value == 3 && ABConcept)
                oCmd.CommandText = "USP_TDS_SaveChallanForPayment05UCO";
            else if (value == 8 || value == 17 || value == 5 || ((value == 1 || value == 9) && ABConcept))
            {
                oCmd.CommandText = "USP_TDS_SaveChallanForPayment05";
            }
            else if (value == 6 || value == 14)
                oCmd.CommandText = "USP_TDS_SaveChallanForPayment03";
            else if (value == 15)
                oCmd.CommandText = "USP_TDS_SaveChallanForPaymentJK";
            else if (value == 16)
                oCmd.CommandText = "USP_TDS_SaveChallanForPaymentTMB";
            else
                oCmd.CommandText = "USP_TDS_SaveChallanForPayment";

            // Every variant receives month, client number and financial year.
            oCmd.Parameters.Add(new SqlParameter("@MONTH", month));
            oCmd.Parameters.Add(new SqlParameter("@CLIENTID", value));
            oCmd.Parameters.Add(new SqlParameter("@FINANCIALYEAR", financialYear));
            // The vendor branch code is added only for the 05 and 05UCO procedures, detected by
            // comparing the chosen CommandText. Renaming either procedure string above also
            // requires changing it here.
            if ((oCmd.CommandText == "USP_TDS_SaveChallanForPayment05") || (oCmd.CommandText == "USP_TDS_SaveChallanForPayment05UCO"))
            {
                oCmd.Parameters.Add(new SqlParameter("@VENDORBRANCHCODE", VendorBranchcode));
            }
            // A positive scalar means the challan was saved.
            return Common.ConvertToInt(DB.ExecuteScalar(oCmd)) > 0;
        }

        //NEW
        public override int SaveChallaninTemp(int month, int financialYear, int accountType1, int accountType2,int accountType3,int value,bool ABConcept, string VendorBranchcode,string selectedSections26QV)
        {
            // Creates challans by running the procedure chosen below and returns that procedure's
            // scalar as an int rather than a bool.
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
           
            // Same order of tests as SaveChallanForPayment, except that client 15 joins the 03
            // group here instead of having its own procedure.
            if(value == 7)
                oCmd.CommandText = "USP_TDS_CreateChallanForPaymentCBI";
            else if (value== 2)
                oCmd.CommandText = "USP_TDS_CreateChallanForPayment02";
            else if (value == 3 && ABConcept)
                oCmd.CommandText = "USP_TDS_CreateChallanForPayment05UCO";
            else if (value == 8 || value == 17 || value == 5 || ((value == 1 || value == 9) && ABConcept))
            {
                oCmd.CommandText = "USP_TDS_CreateChallanForPayment05";
            }
            else if (value == 6 || value == 14 || value == 15)
                oCmd.CommandText = "USP_TDS_CreateChallanForPayment03";
            else if (value == 16)
                oCmd.CommandText = "USP_TDS_CreateChallanForPaymentTMB";
            else
                oCmd.CommandText = "USP_TDS_CreateChallanForPayment";


            // The three account types go to every variant as separate Int parameters.
            oCmd.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;
            oCmd.Parameters.Add("@FINANCIALYEAR", SqlDbType.Int).Value = financialYear;
            oCmd.Parameters.Add("@ACCOUNTTYPE1", SqlDbType.Int).Value = accountType1;
            oCmd.Parameters.Add("@ACCOUNTTYPE2", SqlDbType.Int).Value = accountType2;
            oCmd.Parameters.Add("@ACCOUNTTYPE3", SqlDbType.Int).Value = accountType3;
            oCmd.Parameters.Add("@CLIENTID", SqlDbType.Int).Value = value;
            // As in SaveChallanForPayment, only the 05 and 05UCO procedures receive the vendor
            // branch code, found by comparing the command text.
            if ((oCmd.CommandText == "USP_TDS_CreateChallanForPayment05") || (oCmd.CommandText == "USP_TDS_CreateChallanForPayment05UCO"))
            {
                oCmd.Parameters.Add(new SqlParameter("@VENDORBRANCHCODE", VendorBranchcode));
            }
            // The selected 26QV sections string is sent only to the TMB procedure.
            if (oCmd.CommandText == "USP_TDS_CreateChallanForPaymentTMB")
            {
                oCmd.Parameters.Add(new SqlParameter("@SELECTEDSECTIONS26QV", selectedSections26QV));
            }
            // The scalar is converted to int and returned as it is.
            return Common.ConvertToInt(DB.ExecuteScalar(oCmd));
        }

        public override int SaveDeletedChallaninTemp(int month)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_GetDeletedRecords";
            oCmd.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;
            // Returns the scalar from the deleted-records procedure for the month as an int.
            return Common.ConvertToInt(DB.ExecuteScalar(oCmd));
        }

        public override bool SaveChallaninSqlBranchWise(int month, int financialYear, int branchID, string formType)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_SaveChallaninSqlBranchWise";
            oCmd.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;
            oCmd.Parameters.Add("@FINANCIALYEAR", SqlDbType.Int).Value = financialYear;
            oCmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            // The form type is sent as text, not as the numeric form id that other methods use.
            oCmd.Parameters.Add("@FORMTYPE", SqlDbType.VarChar).Value = formType;
            // A positive scalar is reported as success.
            return Common.ConvertToInt(DB.ExecuteScalar(oCmd)) > 0;
        }

        public override string GetBranchCodes()
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_GetBranchCodes";
            // The procedure returns all branch codes as a single scalar, which is converted to a
            // string.
            return Common.ConvertToString(DB.ExecuteScalar(oCmd));
        }

        public override string GetDeductorBranches()
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_GetDeductorBranches";
            // Like GetBranchCodes, a single scalar converted to a string.
            return Common.ConvertToString(DB.ExecuteScalar(oCmd));
        }

        public override void SetOltasStatus(int month, int branchID, int formID, bool oltasStatus, bool ttumStatus,bool isNULL,bool isFromTTUM)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_SetOltasStatus";
            oCmd.Parameters.Add("@MONTH", SqlDbType.Int).Value = month;
            // -1 for branchID or formID means the parameter is left out. For example, branchID -1
            // with formID 2 sends FORMID but no BRANCHID.
            if (branchID != -1) oCmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            if (formID != -1) oCmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            // The four flags are always sent, whatever branch and form were given.
            oCmd.Parameters.Add("@OLTASSTATUS", SqlDbType.Bit).Value = oltasStatus;
            oCmd.Parameters.Add("@TTUMSTATUS", SqlDbType.Bit).Value = ttumStatus;
            oCmd.Parameters.Add("@ISNULL", SqlDbType.Bit).Value = isNULL;
            oCmd.Parameters.Add("@ISFROMTTUM", SqlDbType.Bit).Value = isFromTTUM;
            DB.ExecuteNonQuery(oCmd);
        }

        //For SqlFinacle change
        public override bool SaveRTFileNo()
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_SaveRTFileNo";
            // Takes no arguments and reports success when the scalar is positive.
            return Common.ConvertToInt(DB.ExecuteScalar(oCmd)) > 0;
        }

        public override void UpdateRTFileNo(bool isTTUMGenerated)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.CommandText = "USP_TDS_UpdateRtFileNo";
            // Only the TTUM-generated flag is passed; its result is not read.
            oCmd.Parameters.Add("@ISTTUMGENERATED", SqlDbType.Bit).Value = isTTUMGenerated;
            DB.ExecuteNonQuery(oCmd);
        }

        /// <summary>
        /// For text file export.
        /// </summary>
        /// <param name="month">The month to export.</param>
        /// <returns>The rows of the text file.</returns>
        public override List<string> GetTextData(int month)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandText = "USP_TDS_GetTextFile";
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.Parameters.Add(new SqlParameter("@MONTH", month));

            // Each row's TEXTFILE column becomes one line of the export, in the order the
            // procedure returns them.
            var oReader = DB.GetDataReader(oCmd);
            var textRows = new List<string>();
            if (oReader != null)
            {
                while (oReader.Read())
                {
                    textRows.Add(oReader["TEXTFILE"].ToString());
                }
                oReader.Close();
                oReader.Dispose();
                // The command is disposed only when a reader came back; otherwise the empty list
                // is returned with the command left as it is.
                oCmd.Dispose();
            }
            return textRows;
        }

        //FORM 26QV NEW
        public override List<string> GetText26QVSummary(bool IsIB)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandText = "USP_TDS_Get26QVDetails";
            oCmd.CommandType = CommandType.StoredProcedure;
            // The IB flag is the only input. Rows are read the same way as in GetTextData.
            oCmd.Parameters.Add(new SqlParameter("@ISIB", IsIB));
            var oReader = DB.GetDataReader(oCmd);
            var textRows = new List<string>();
            if (oReader != null)
            {
                while (oReader.Read())
                {
                    // TEXTFILE values are converted with ToString, so a database null becomes an
                    // empty line.
                    textRows.Add(oReader["TEXTFILE"].ToString());
                }
                oReader.Close();
                oReader.Dispose();
                oCmd.Dispose();
            }
            return textRows;
        }

        public override DataTable GetParkedAmountDetails(int pageIndex, int pageSize, string monthYear, string branchCode, string formType)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandText = "USP_TDS_GetParkedAmount";
            oCmd.CommandType = CommandType.StoredProcedure;
            // The month is passed as a string here, as it is in GetParkedAmountCount, while the
            // parked-amount imports bind MonthYear as an Int when saving.
            oCmd.Parameters.Add(new SqlParameter("@MONTHYEAR", monthYear));
            oCmd.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
            oCmd.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            oCmd.Parameters.Add(new SqlParameter("@BRANCHCODE", branchCode));
            oCmd.Parameters.Add(new SqlParameter("@FORMTYPE", formType));

            // Paging is done by the procedure, and only its first table is returned.
            return DB.GetDataSet(oCmd).Tables[0];
        }

        public override int GetParkedAmountCount(string monthYear, string branchCode, string formType)
        {
            var oCmd = new SqlCommand();
            oCmd.CommandText = "USP_TDS_GETPARKEDAMOUNTCOUNT";
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.Parameters.Add(new SqlParameter("@MONTHYEAR", monthYear));
            oCmd.Parameters.Add(new SqlParameter("@BRANCHCODE", branchCode));
            oCmd.Parameters.Add(new SqlParameter("@FORMTYPE", formType));
            // The count uses the same month, branch and form filters as GetParkedAmountDetails, so
            // the two stay consistent for paging.
            return Convert.ToInt32(DB.ExecuteScalar(oCmd));
        }

        public override ParkedAmount GetParkedAmount(int ID)
        {
            // When no row is found, a default ParkedAmount is returned instead of null.
            var pAmount = new ParkedAmount();
            var oCmd = new SqlCommand();
            oCmd.CommandText = "USP_TDS_GetParkedAmountBasedonID";
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.Parameters.Add(new SqlParameter("@ID", ID));

            var oReader = DB.GetDataReader(oCmd);
            // The null check is evaluated first, so Read is never called on a missing reader. Only
            // the first row is mapped.
            if((oReader != null) && oReader.Read())
            {
               pAmount.ID = Common.ConvertToInt(oReader["ID"]);
               pAmount.Branch = Common.ConvertToString(oReader["BRANCH"]);
               pAmount.FormType = Common.ConvertToString(oReader["FormType"]);
               pAmount.AccountNo = Common.ConvertToString(oReader["ACCOUNTNO"]);
               pAmount.Amount = Common.ConvertToDouble(oReader["AMOUNT"]);
            }
            // The reader is closed whether or not a row was read.
            if (oReader != null)
            {
                oReader.Close();
                oReader.Dispose();
            }
            return pAmount;
        }

        public override bool UpdateParkedAmount(ParkedAmount parkedAmount)
        {
            var result = true;
            try
            {
                var oCmd = new SqlCommand();
                oCmd.CommandText = "USP_TDS_UpdateParkedAmount";
                oCmd.CommandType = CommandType.StoredProcedure;
                oCmd.Parameters.Add(new SqlParameter("@ID", parkedAmount.ID));
                oCmd.Parameters.Add(new SqlParameter("@ACCOUNTNO", parkedAmount.AccountNo));
                oCmd.Parameters.Add(new SqlParameter("@AMOUNT", parkedAmount.Amount));
                // Success means the procedure returned a positive scalar.
                result = (Convert.ToInt32(DB.ExecuteScalar(oCmd)) > 0);
            }
            catch
            {
                // Any exception, including a connection failure, is turned into false without
                // being rethrown.
                result = false;
            }
            return result;
        }

        public override DataSet GetDeductionMismatchDetail(int monthID, int finYear, int clientId, bool ABConcept)
        {
            SqlCommand oCmd = new SqlCommand();

            // Procedure selection matches GetDifferedAmount: clients 8, 17, 5 and 3 always get 05,
            // clients 1 and 9 get it only with ABConcept, client 16 gets TMB, and all others get
            // the default.
            if (clientId == 8 || clientId == 17 || clientId == 5 || clientId == 3 || ((clientId == 1 || clientId == 9) && ABConcept))
            {
                oCmd.CommandText = "USP_TDS_GetDeductionMismatchDetail05";
            }
            else if (clientId == 16)
            {
                oCmd.CommandText = "USP_TDS_GetDeductionMismatchDetailTMB";
            }else
                oCmd.CommandText = "USP_TDS_GetDeductionMismatchDetail";


            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
            oCmd.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
            oCmd.Parameters.Add(new SqlParameter("@CLIENTID", clientId));
            
            // The whole DataSet is returned, so every result set the procedure produces reaches
            // the caller.
            return DB.GetDataSet(oCmd);
        }

        //Form3CD cd 34a
        public override DataSet GetForm3CDData(int value)
        {
            var oCmd = new SqlCommand();
            // A value of 1 picks the 34a procedure; any other value, including 0, picks 34b.
            // Neither procedure receives parameters.
            oCmd.CommandText = value == 1 ? "USP_TDS_GetForm3CD34a" : "USP_TDS_GetForm3CD34b";
            oCmd.CommandType = CommandType.StoredProcedure;
            return DB.GetDataSet(oCmd);
        }
        #endregion
        #endregion
    }
}
