/*
 * Implements the F011 import data operations against SQL Server by overriding each abstract member
 * of F011_ImportDAO with a stored procedure call. The read methods build a SqlCommand with
 * CommandType.StoredProcedure and attach their arguments as named parameters. They pass the
 * command to DB.GetDataSet and return the first table of the result. CheckExistingRecords instead
 * goes through DB.ExecuteScalar and converts the single value to an int. The two update methods
 * open the connection from DB.Connection themselves and copy values from a source table into
 * matching rows of a destination table by DEDUCTEEID. They then push the changed rows through a
 * SqlDataAdapter inside one transaction and report success as a bool rather than throwing.
 */
#region USING DIRECTIVES

using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;


using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

#endregion
namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
               /// <summary>
               /// Holds no state of its own; every method builds its command afresh, so calls need
               /// no particular order between them.
               /// </summary>
               public class SQLF011_Import
                   : F011_ImportDAO
               {
                   #region Public Methods

                   /// <summary>
                   /// Get Maximum Employee PAN Reference
                   /// </summary>
                   public override DataTable GetEmployeeMaxPanReference()
                   {
                       // The procedure takes no parameters; the using block disposes the command
                       // once the table has been taken from the result.
                       using (DbCommand command = new SqlCommand("USP_TDS_GetEmployeePanReference"))
                       {
                           command.CommandType = CommandType.StoredProcedure;
                           // Only the first table of the returned DataSet is handed back; any
                           // other tables in it are ignored.
                           return DB.GetDataSet(command).Tables[0];
                       }

                   }


                   #endregion

                   /// <summary>
                   /// This function queries the database for all information where name and pan are null in F011 Deductee master.
                   /// </summary>
                   public override DataTable GetExistingDeducteesF011(string branchCodes, string refrenceNos)
                   {
                       // Both lists go to the procedure as single strings; the method does not
                       // split or check them, so they must already be in the form the procedure
                       // expects.
                       using (DbCommand command = new SqlCommand("USP_TDS_GetAllDeducteeIDsF011"))
                       {
                           command.CommandType = CommandType.StoredProcedure;
                           // new SqlParameter(name, value) infers the SQL type from the .NET
                           // value; a null string leaves the parameter with no value rather than
                           // DBNull, which ADO.NET treats as not supplied.
                           command.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                           command.Parameters.Add(new SqlParameter("@REFERENCENOS", refrenceNos));
                           return DB.GetDataSet(command).Tables[0];
                       }

                   }

                   /// <summary>
                   /// This function queries the database for all information where name and pan are null in F011 Deductee master based on name and pan.
                   /// </summary>
                   public override DataTable GetExistingDeducteesF011BasedOnNamePan(string branchCodes, string Names, string Pans)
                   {
                       // Same pattern as GetExistingDeducteesF011 but matches on names and PANs;
                       // the three strings reach the procedure unchanged.
                       using (DbCommand command = new SqlCommand("USP_TDS_GETALLDEDUCTEEIDSF011BASEDONNAMEPAN"))
                       {
                           command.CommandType = CommandType.StoredProcedure;
                           command.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                           command.Parameters.Add(new SqlParameter("@NAMES", Names));
                           command.Parameters.Add(new SqlParameter("@PANS", Pans));
                           return DB.GetDataSet(command).Tables[0];
                       }

                   }

                   /// <summary>
                   /// This function updates the all fields mentioned for existing deductees
                   /// </summary>
                   public override bool UpdateExistingDeducteesF011(DataTable srcTable, DataTable destTable, bool isKB)
                   {
                       // status starts true and only the catch block sets it false, so the return
                       // value tells whether the whole batch committed.
                       bool status = true;
                       SqlTransaction transaction;
                       // The connection is opened here and closed and disposed in finally, so this
                       // method owns its lifetime for the call.
                       SqlConnection nConn = DB.Connection as SqlConnection;
                       nConn.Open();
                       // Opening and BeginTransaction sit outside the try, so a failure there
                       // propagates to the caller instead of returning false.
                       transaction = nConn.BeginTransaction();
                       try
                       {
                           // Only UpdateCommand is set, so destTable must contain just unchanged
                           // or modified rows; an added or deleted row makes da.Update throw,
                           // which ends in rollback and false.
                           SqlDataAdapter da = new SqlDataAdapter();
                           da.UpdateCommand = new SqlCommand("USP_TDS_UpdateExistingDeducteesF011", nConn);
                           // The command runs on a connection with a pending local transaction,
                           // and SqlClient rejects such a command unless its Transaction is that
                           // same transaction.
                           da.UpdateCommand.Transaction = transaction;
                           da.UpdateCommand.CommandType = CommandType.StoredProcedure;

                           SqlParameter param;
                           SqlParameter deducteeIdParam;
                           // Each parameter is bound by SourceColumn, so for every modified row
                           // the adapter reads that column of destTable; each named column must
                           // exist in destTable or the update fails.
                           param = da.UpdateCommand.Parameters.Add("@DEDUCTEEID", SqlDbType.Int);
                           param.SourceColumn = "DEDUCTEEID";
                           deducteeIdParam = param;

                           param = da.UpdateCommand.Parameters.Add("@NAME", SqlDbType.VarChar);
                           param.SourceColumn = "NAME";

                           param = da.UpdateCommand.Parameters.Add("@PAN", SqlDbType.VarChar);
                           param.SourceColumn = "PAN";

                           param = da.UpdateCommand.Parameters.Add("@PANREFERENCE", SqlDbType.VarChar);
                           param.SourceColumn = "PANREFERENCE";

                           param = da.UpdateCommand.Parameters.Add("@ADDRESS1", SqlDbType.VarChar);
                           param.SourceColumn = "ADDRESS1";

                           param = da.UpdateCommand.Parameters.Add("@ADDRESS2", SqlDbType.VarChar);
                           param.SourceColumn = "ADDRESS2";

                           param = da.UpdateCommand.Parameters.Add("@ADDRESS3", SqlDbType.VarChar);
                           param.SourceColumn = "ADDRESS3";

                           param = da.UpdateCommand.Parameters.Add("@ADDRESS4", SqlDbType.VarChar);
                           param.SourceColumn = "ADDRESS4";

                           param = da.UpdateCommand.Parameters.Add("@ADDRESS5", SqlDbType.VarChar);
                           param.SourceColumn = "ADDRESS5";

                           param = da.UpdateCommand.Parameters.Add("@PINCODE", SqlDbType.VarChar);
                           param.SourceColumn = "PINCODE";

                           param = da.UpdateCommand.Parameters.Add("@STATEID", SqlDbType.Int);
                           param.SourceColumn = "STATEID";

                           // The employment dates go as SmallDateTime, so times are rounded to the
                           // minute and values outside that type's range fail and roll back the
                           // batch.
                           param = da.UpdateCommand.Parameters.Add("@EMPLOYMENTFROM", SqlDbType.SmallDateTime);
                           param.SourceColumn = "EMPLOYMENTFROM";

                           param = da.UpdateCommand.Parameters.Add("@EMPLOYMENTTO", SqlDbType.SmallDateTime);
                           param.SourceColumn = "EMPLOYMENTTO";

                           param = da.UpdateCommand.Parameters.Add("@GENDER", SqlDbType.TinyInt);
                           param.SourceColumn = "GENDER";

                           param = da.UpdateCommand.Parameters.Add("@ISSENIORCITIZEN", SqlDbType.TinyInt);
                           param.SourceColumn = "ISSENIORCITIZEN";

                           // With isKB the procedure also receives @REFERENCENO from destTable's
                           // REFERENCENO column, and the copy loop fills that column; without it
                           // the reference number is neither copied nor sent.
                           if (isKB)
                           {
                               param = da.UpdateCommand.Parameters.Add("@REFERENCENO", SqlDbType.VarChar);
                               param.SourceColumn = "REFERENCENO";
                           }

                           // @DEDUCTEEID reads the row's Original version, so the key sent is the
                           // id the row was loaded with; every other parameter keeps the default
                           // Current version, meaning the newly copied values.
                           deducteeIdParam.SourceVersion = DataRowVersion.Original;

                           // The nested scan makes source rows times destination rows comparisons.
                           // Example: a source row with DEDUCTEEID 7 copies into the first
                           // destination row whose DEDUCTEEID is 7. A source id with no
                           // destination row is skipped silently, and if two source rows carry 7,
                           // the later one's values win.
                           foreach (DataRow dr1 in srcTable.Rows)
                           {
                               foreach (DataRow dr2 in destTable.Rows)
                               {
                                   // Both sides go through Convert.ToInt32, so a DBNull id in
                                   // either table throws InvalidCastException and the whole batch
                                   // rolls back.
                                   if (Convert.ToInt32(dr2["DEDUCTEEID"]) == Convert.ToInt32(dr1["DEDUCTEEID"]))
                                   {
                                       // Source and destination column names differ here: Name
                                       // feeds NAME, and below PanRef feeds PANREFERENCE and CITY
                                       // feeds ADDRESS5. ToString turns DBNull into an empty
                                       // string, so a missing text value is written as empty, not
                                       // NULL.
                                       dr2["NAME"] = dr1["Name"].ToString();
                                       dr2["PAN"] = dr1["PAN"].ToString();
                                       dr2["PANREFERENCE"] = dr1["PanRef"].ToString();
                                       dr2["ADDRESS1"] = dr1["ADDRESS1"].ToString();
                                       dr2["ADDRESS2"] = dr1["ADDRESS2"].ToString();
                                       dr2["ADDRESS3"] = dr1["ADDRESS3"].ToString();
                                       dr2["ADDRESS4"] = dr1["ADDRESS4"].ToString();
                                       dr2["ADDRESS5"] = dr1["CITY"].ToString();
                                       dr2["PINCODE"] = dr1["PINCODE"].ToString();
                                       // The numeric and date fields are converted strictly,
                                       // unlike the text fields: a DBNull or unconvertible value
                                       // in STATEID, the employment dates, GENDER or
                                       // ISSENIORCITIZEN throws and fails the whole update.
                                       dr2["STATEID"] = Convert.ToInt32(dr1["STATEID"]);
                                       dr2["EMPLOYMENTFROM"] = Convert.ToDateTime(dr1["EMPLOYMENTFROM"]);
                                       dr2["EMPLOYMENTTO"] = Convert.ToDateTime(dr1["EMPLOYMENTTO"]);
                                       dr2["GENDER"] = Convert.ToInt32(dr1["GENDER"]);
                                       dr2["ISSENIORCITIZEN"] = Convert.ToInt32(dr1["ISSENIORCITIZEN"]);
                                       if (isKB)
                                           dr2["REFERENCENO"] = dr1["REFERENCENO"].ToString();
                                       // break stops at the first destination row with the id, so
                                       // when destTable holds duplicate ids only their first row
                                       // is updated.
                                       break;
                                   }
                               }
                           }
                           // da.Update runs the procedure once per modified row, all inside the
                           // transaction; a row that was never assigned keeps its earlier state
                           // and, if unchanged, is not sent. By default the adapter accepts the
                           // changes on rows it sends successfully.
                           da.Update(destTable);
                           // Setting the parameters to null only drops the local references; the
                           // caller's tables still hold the copied values.
                           destTable = null;
                           srcTable = null;
                           // Commit comes only after every row has been sent, so either all
                           // updates persist or, on any exception, the rollback undoes them all.
                           transaction.Commit();
                       }
                       catch (Exception)
                       {
                           // The exception is swallowed; callers see only false, with no detail of
                           // which row or field failed.
                           status = false;
                           transaction.Rollback();
                       }
                       finally
                       {
                           // The State check closes and disposes only a connection that is still
                           // open; one that is not open is left as it is.
                           if (nConn != null && nConn.State == System.Data.ConnectionState.Open)
                           {
                               nConn.Close();
                               nConn.Dispose();

                           }
                       }
                       return status;
                   }


                   /// <summary>
                   /// This function updates the all fields mentioned for existing employees, leaving Pan and Pan reference unchanged
                   /// </summary>
                   public override bool UpdateExistingEmployeesNoPanUpdate(DataTable srcTable, DataTable destTable)
                   {
                       // Same flow as UpdateExistingDeducteesF011: own connection and transaction,
                       // copy by DEDUCTEEID, one adapter update, bool result.
                       bool status = true;
                       SqlTransaction transaction;
                       SqlConnection nConn = DB.Connection as SqlConnection;
                       nConn.Open();
                       transaction = nConn.BeginTransaction();
                       try
                       {
                           SqlDataAdapter da = new SqlDataAdapter();
                           // The parameter list built for this procedure has no @PAN or
                           // @PANREFERENCE, so those columns of destTable are never sent.
                           da.UpdateCommand = new SqlCommand("USP_TDS_UpdateExistingEmployeesNoPanUpdate", nConn);
                           da.UpdateCommand.Transaction = transaction;
                           da.UpdateCommand.CommandType = CommandType.StoredProcedure;

                           SqlParameter param;
                           SqlParameter deducteeIdParam;
                           param = da.UpdateCommand.Parameters.Add("@DEDUCTEEID", SqlDbType.Int);
                           param.SourceColumn = "DEDUCTEEID";
                           deducteeIdParam = param;

                           param = da.UpdateCommand.Parameters.Add("@NAME", SqlDbType.VarChar);
                           param.SourceColumn = "NAME";

                           param = da.UpdateCommand.Parameters.Add("@ADDRESS1", SqlDbType.VarChar);
                           param.SourceColumn = "ADDRESS1";

                           param = da.UpdateCommand.Parameters.Add("@ADDRESS2", SqlDbType.VarChar);
                           param.SourceColumn = "ADDRESS2";

                           param = da.UpdateCommand.Parameters.Add("@ADDRESS3", SqlDbType.VarChar);
                           param.SourceColumn = "ADDRESS3";

                           param = da.UpdateCommand.Parameters.Add("@ADDRESS4", SqlDbType.VarChar);
                           param.SourceColumn = "ADDRESS4";

                           param = da.UpdateCommand.Parameters.Add("@ADDRESS5", SqlDbType.VarChar);
                           param.SourceColumn = "ADDRESS5";

                           param = da.UpdateCommand.Parameters.Add("@PINCODE", SqlDbType.VarChar);
                           param.SourceColumn = "PINCODE";

                           param = da.UpdateCommand.Parameters.Add("@STATEID", SqlDbType.Int);
                           param.SourceColumn = "STATEID";

                           param = da.UpdateCommand.Parameters.Add("@EMPLOYMENTFROM", SqlDbType.SmallDateTime);
                           param.SourceColumn = "EMPLOYMENTFROM";

                           param = da.UpdateCommand.Parameters.Add("@EMPLOYMENTTO", SqlDbType.SmallDateTime);
                           param.SourceColumn = "EMPLOYMENTTO";

                           param = da.UpdateCommand.Parameters.Add("@GENDER", SqlDbType.TinyInt);
                           param.SourceColumn = "GENDER";

                           param = da.UpdateCommand.Parameters.Add("@ISSENIORCITIZEN", SqlDbType.TinyInt);
                           param.SourceColumn = "ISSENIORCITIZEN";

                           // As above, the key comes from the Original row version and every other
                           // parameter from the Current one.
                           deducteeIdParam.SourceVersion = DataRowVersion.Original;

                           // Matching is the same nested scan: the first destination row per id is
                           // updated, later source duplicates overwrite earlier ones, and
                           // unmatched ids are skipped.
                           foreach (DataRow dr1 in srcTable.Rows)
                           {
                               foreach (DataRow dr2 in destTable.Rows)
                               {
                                   if (Convert.ToInt32(dr2["DEDUCTEEID"]) == Convert.ToInt32(dr1["DEDUCTEEID"]))
                                   {
                                       // Copies the same fields as the deductee update minus PAN,
                                       // PANREFERENCE and REFERENCENO; Name and CITY still map to
                                       // NAME and ADDRESS5, and DBNull text becomes an empty
                                       // string.
                                       dr2["NAME"] = dr1["Name"].ToString();
                                       dr2["ADDRESS1"] = dr1["ADDRESS1"].ToString();
                                       dr2["ADDRESS2"] = dr1["ADDRESS2"].ToString();
                                       dr2["ADDRESS3"] = dr1["ADDRESS3"].ToString();
                                       dr2["ADDRESS4"] = dr1["ADDRESS4"].ToString();
                                       dr2["ADDRESS5"] = dr1["CITY"].ToString();
                                       dr2["PINCODE"] = dr1["PINCODE"].ToString();
                                       dr2["STATEID"] = Convert.ToInt32(dr1["STATEID"]);
                                       dr2["EMPLOYMENTFROM"] = Convert.ToDateTime(dr1["EMPLOYMENTFROM"]);
                                       dr2["EMPLOYMENTTO"] = Convert.ToDateTime(dr1["EMPLOYMENTTO"]);
                                       dr2["GENDER"] = Convert.ToInt32(dr1["GENDER"]);
                                       dr2["ISSENIORCITIZEN"] = Convert.ToInt32(dr1["ISSENIORCITIZEN"]);
                                       break;
                                   }
                               }
                           }
                           // Same precondition as before: destTable may hold only unchanged or
                           // modified rows, since no insert or delete command exists.
                           da.Update(destTable);
                           destTable = null;
                           srcTable = null;
                           transaction.Commit();
                       }
                       catch (Exception)
                       {
                           // Any failure while copying or updating rolls back all rows and yields
                           // false.
                           status = false;
                           transaction.Rollback();
                       }
                       finally
                       {
                           if (nConn != null && nConn.State == System.Data.ConnectionState.Open)
                           {
                               nConn.Close();
                               nConn.Dispose();

                           }
                       }
                       return status;
                   }

                   /// <summary>
                   /// This function queries the database for fetching number of deductions performed
                   /// </summary>
                   public override DataTable GetDeductionCount(string branchCodes, int month)
                   {
                       // Unlike the other readers this command is not in a using block; month goes
                       // as an int with no range check here.
                       DbCommand command = new SqlCommand();
                       command.CommandType = CommandType.StoredProcedure;
                       command.CommandText = "USP_TDS_GetDeductionsCountF011";
                       command.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                       command.Parameters.Add(new SqlParameter("@MONTH", month));
                       return DB.GetDataSet(command).Tables[0];
                   }

                   /// <summary>
                   /// This function queries the database for all information where reference number field in F011 Deductee master.
                   /// </summary>
                   public override DataTable GetEmployeeIDBasedOnReference(string branchCodes, bool isEmployee)
                   {
                       // isEmployee is passed as a bool, which SqlParameter sends as SQL bit.
                       using (SqlCommand command = new SqlCommand("USP_TDS_GetEmployeeIDBasedonReferenceF011"))
                       {
                           command.CommandType = CommandType.StoredProcedure;
                           command.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                           command.Parameters.Add(new SqlParameter("@ISEMPLOYEE", isEmployee));
                           return DB.GetDataSet(command).Tables[0];
                       }
                   }


                   /// <summary>
                   /// Based on reference number and branch code, it fetches the detecteeid
                   /// </summary>
                   /// <param name="branchCodes"> Branch code</param>
                   /// <param name="referenceNo"> Reference No</param>
                   /// <param name="isEmployee">IS Employee or IS NRI</param>
                   public override DataTable GetEmployeeIDBasedOnReferenceAndBranch(string branchCodes, string referenceNo, bool isEmployee)
                   {
                       // Narrows GetEmployeeIDBasedOnReference by a single reference number in
                       // addition to the branch codes and the flag.
                       using (SqlCommand command = new SqlCommand("USP_TDS_GetEmployeeIDBasedOnReferenceAndBranchF011"))
                       {
                           command.CommandType = CommandType.StoredProcedure;
                           command.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                           command.Parameters.Add(new SqlParameter("@REFERENCENO", referenceNo));
                           command.Parameters.Add(new SqlParameter("@ISEMPLOYEE", isEmployee));
                           return DB.GetDataSet(command).Tables[0];
                       }
                   }

                   #region TXT
                   /// <summary>
                   /// This function queries the database for all last etered Deduction serial No in F011 Deductee Summary.
                   /// </summary>
                   public override DataTable GetTextFilesDeductionSerialNo(string branchCodes, int quarter)
                   {
                       // The object initializer sets text and type at construction; @QUARTER is
                       // passed as an int and not checked here.
                       DbCommand command = new SqlCommand()
                       {
                           CommandText = "USP_TDS_GetTextFilesDeductionSerialNoF011",
                           CommandType = CommandType.StoredProcedure
                       };
                       command.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                       command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                       return DB.GetDataSet(command).Tables[0];
                   }

                   /// <summary>
                   /// This function queries the database for all information where reference number field in F011 Deductee master.
                   /// </summary>
                   public override DataTable GetEmployeeIDBasedOnReferenceNo(string branchCodes, string referenceNos, bool isEmployee)
                   {
                       // Parameter order differs from the other methods but does not matter, since
                       // stored procedure parameters are matched by name.
                       using (SqlCommand command = new SqlCommand("USP_TDS_GetEmployeeIDBasedonReferenceNo"))
                       {
                           command.CommandType = CommandType.StoredProcedure;
                           command.Parameters.Add(new SqlParameter("@REFERENCENOS", referenceNos));
                           command.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                           command.Parameters.Add(new SqlParameter("@ISEMPLOYEE", isEmployee));
                           return DB.GetDataSet(command).Tables[0];
                       }
                   }

                   /// <summary>
                   /// This function gets the URN details from database
                   /// </summary>
                   public override DataTable GetURNDetails()
                   {
                       // Takes no parameters and, like GetEmployeeMaxPanReference, returns the
                       // first table of the result.
                       using (SqlCommand command = new SqlCommand("USP_TDS_GETURNDETAILS"))
                       {
                           command.CommandType = CommandType.StoredProcedure;
                           return DB.GetDataSet(command).Tables[0];
                       }
                   }
                   #endregion

                   /// <summary>
                   /// This function queries the database F013 tables existing records for importing F011 deductions.
                   /// </summary>
                   public override int CheckExistingRecords(string branchCodes, int month)
                   {
                       // Uses DB.ExecuteScalar rather than a DataSet because only one value is
                       // read back.
                       using(SqlCommand command = new SqlCommand())
                       {                                                          
                       command.CommandType = CommandType.StoredProcedure;
                       command.CommandText = "USP_TDS_CheckExistingF013Records";
                       command.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                       command.Parameters.Add(new SqlParameter("@MONTH", month));
                       // Convert.ToInt32 maps a null reference to 0 but throws on DBNull or a
                       // non-numeric value, and that exception is not caught here.
                       return Convert.ToInt32(DB.ExecuteScalar(command));               
                       }
                   }

               }
        }
