/*
 * Saves a Form 24G batch header read from an FVU import into SQL Server through stored procedures,
 * and reads related deductor and Form 24G data back. Each write method opens the connection from
 * DB.Connection and starts one transaction. It then runs a fixed sequence of procedure calls on a
 * single reused SqlCommand and commits only after the last call. On any exception it rolls back
 * and returns a sentinel: -1 for id-returning methods, false for the bool ones. Ids flow forward:
 * a saved deductor id links its responsible person, and a saved branch id keys that branch's four
 * quarterly deductor rows. The read methods and UpdateForm24GDetails hand their command to DB
 * helpers instead of managing a connection themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using Jalsano.TDS.BusinessObjects.EReturnF24G;
using System.Data.OleDb;
namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Keeps no fields, so calls share no state between them. CreateChildBranch takes the parent's
    /// branch id as an argument; for a newly created parent, that is the value CreateParentBranch
    /// returns.
    /// </summary>
    public class SqlImportFVU24G : ImportFVU24GDAO
    {
        /// <summary>
        /// Saves the deductor row for the header's own branch and quarter, then that deductor's
        /// responsible person, both in one transaction. Returns the id produced by the first
        /// procedure. If either call throws, both saves are undone and -1 is returned.
        /// </summary>
        public override int ImportFvuDeductor(eReturnBatchHeaderF24G batchHeader)
        {
            // Open and BeginTransaction sit outside the try block. An exception from either
            // reaches the caller directly instead of becoming -1, and the finally block does not
            // run for it.
            SqlConnection Cn = (SqlConnection)DB.Connection;
            Cn.Open();
            // Every command run on this connection must carry Trans while the transaction is
            // pending. ADO.NET rejects a command on a connection with an open local transaction if
            // its Transaction property is unset.
            SqlTransaction Trans = Cn.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted, "outerTransaction");
            // -1 stays the result unless the whole try block completes; the catch block also
            // resets it to -1.
            int deductorId = -1;


            try
            {
                SqlCommand Cmd = new SqlCommand();
                Cmd.CommandType = CommandType.StoredProcedure;
                Cmd.Connection = Cn;
                Cmd.Transaction = Trans;

                // Parameters are cleared before each procedure so names from a previous call
                // cannot carry over. Here the collection is still empty because the command is
                // new.
                Cmd.Parameters.Clear();
                Cmd.CommandText = "USP_F24G_SaveFVURegularDeductor24G";
                Cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = batchHeader.BranchID;
                // Quarter is cast to short to match the SmallInt parameter type.
                Cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = (short)batchHeader.Quarter;
                Cmd.Parameters.Add("@DEDUCTORNAME", SqlDbType.VarChar).Value = batchHeader.DeductorName;
                Cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = batchHeader.Address1;
                Cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = batchHeader.Address2;
                Cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = batchHeader.Address3;
                Cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = batchHeader.Address4;
                Cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = batchHeader.Address5;
                Cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = batchHeader.StateID;
                Cmd.Parameters.Add("@FINANCIALYEAR", SqlDbType.SmallInt).Value = batchHeader.FinancialYear;
                  // TAN and PAN are always sent as these fixed literals, not taken from the
                  // header.
                  Cmd.Parameters.Add("@TAN", SqlDbType.VarChar).Value = "TANAPPLIED";
                  Cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = "PANAPPLIED";
                Cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = batchHeader.PinCode;
                Cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = batchHeader.EmailAddress;
                Cmd.Parameters.Add("@STDCODE", SqlDbType.VarChar).Value = batchHeader.STDCode;
                Cmd.Parameters.Add("@PHONENO", SqlDbType.VarChar).Value = batchHeader.PhoneNumber;
                Cmd.Parameters.Add("@ISRESIDENT", SqlDbType.Bit).Value = batchHeader.IsResident;

                // A C# null assigned to SqlParameter.Value means the parameter is not sent at all.
                // A missing ReturnType is therefore mapped to DBNull.Value, so the procedure
                // receives an explicit SQL NULL.
                SqlParameter returnTypeParam = Cmd.Parameters.Add("@RETURNTYPE", SqlDbType.TinyInt);
                if (batchHeader.ReturnType != null)
                    returnTypeParam.Value = batchHeader.ReturnType;
                else
                    returnTypeParam.Value = DBNull.Value;

                // A null AODesignation is sent as an empty string rather than as a missing
                // parameter.
                Cmd.Parameters.Add("@AODESIGNATION", SqlDbType.VarChar).Value = batchHeader.AODesignation != null ? batchHeader.AODesignation : "";
                Cmd.Parameters.Add("@STATUSID", SqlDbType.SmallInt).Value = batchHeader.StatusID;
                Cmd.Parameters.Add("@DEDUCTORTYPEID", SqlDbType.Int).Value = batchHeader.DeductorTypeID; ;
                Cmd.Parameters.Add("@GOVTADDSTATEID", SqlDbType.Int).Value = batchHeader.GovtAddStateID;
                Cmd.Parameters.Add("@GOVTADDPAOCODE", SqlDbType.VarChar).Value = batchHeader.GovtAddPAOCode;
                Cmd.Parameters.Add("@GOVTADDPAOREGNNO", SqlDbType.VarChar).Value = batchHeader.GovtAddPAORegnNo;
                Cmd.Parameters.Add("@GOVTADDDDOCODE", SqlDbType.VarChar).Value = batchHeader.GovtAddDDOCode;
                Cmd.Parameters.Add("@GOVTADDDDOREGNNO", SqlDbType.VarChar).Value = batchHeader.GovtAddDDORegnNo;
                Cmd.Parameters.Add("@GOVTADDMINISTRY", SqlDbType.Int).Value = batchHeader.GovtAddMinistry;
                Cmd.Parameters.Add("@GOVTADDOTHERNAME", SqlDbType.VarChar).Value = batchHeader.GovtAddOtherName;
                Cmd.Parameters.Add("@GOVTADDAIN", SqlDbType.VarChar).Value = batchHeader.AIN;
                // The new deductor id is read from the first column of the first row the procedure
                // returns. It is needed by the next call.
                deductorId = Common.ConvertToInt(Cmd.ExecuteScalar());


                // This call must follow the deductor save, because it links the responsible person
                // to the id just returned.
                Cmd.Parameters.Clear();
                Cmd.CommandText = "USP_F24G_SaveFVURegularResponsiblePerson24G";
                // The integer deductor id is sent under a VarChar parameter type, so ADO.NET
                // passes it as its string form.
                Cmd.Parameters.Add("@DEDUCTORID", SqlDbType.VarChar).Value = deductorId;
                Cmd.Parameters.Add("@PERSONNAME", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PersonName;
                Cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address1;
                Cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address2;
                Cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address3;
                Cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address4;
                Cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address5;
                Cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = batchHeader.ResponsiblePersons.StateID;
                Cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PinCode;
                Cmd.Parameters.Add("@STDCODE", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.STDCode;
                Cmd.Parameters.Add("@PHONENUMBER", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PhoneNumber;
                Cmd.Parameters.Add("@DESIGNATION", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Designation;
                Cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.EmailAddress;
                 // A null mobile number is sent as an empty string, the same way AODesignation is
                 // handled above.
                 Cmd.Parameters.Add("@MOBILENO", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.MobileNumber!= null ? batchHeader.ResponsiblePersons.MobileNumber:"";
                Cmd.ExecuteNonQuery();
                // The commit happens only after both procedures have succeeded, so a deductor is
                // never kept without its responsible person.
                Trans.Commit();
            }
            catch (Exception)
            {
                // Any exception from either procedure is swallowed here. The caller sees only -1
                // and gets no error detail.
                Trans.Rollback();
                deductorId = -1;
            }

            finally
            {
                // The connection is closed if still open and then disposed on every path through
                // the try block. It is not reused after this method.
                if (Cn.State != ConnectionState.Closed)
                    Cn.Close();
                Cn.Dispose();
            }
            return deductorId;
        }

        /// <summary>
        /// For each row, saves a child deductor record under that row's own BranchId. The row
        /// supplies name, address, state, TAN, PIN, email and DDO details; the header supplies
        /// quarter, year, residency, return type, status and deductor type. All rows commit
        /// together or none do. An empty list runs no procedures, commits an empty transaction and
        /// returns true.
        /// </summary>
        public override bool UpdateChildBranch(eReturnBatchHeaderF24G batchHeader, List<DotTddeductor24G> TransactiondeductorRows)
        {
            SqlConnection Cn = (SqlConnection)DB.Connection;
            Cn.Open();
            SqlTransaction Trans = Cn.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted, "outerTransaction");
            bool Result = false;

            try
            {
                SqlCommand Cmd = new SqlCommand();
                Cmd.CommandType = CommandType.StoredProcedure;
                Cmd.Connection = Cn;
                Cmd.Transaction = Trans;

                // One command object is reused for every row, with only its parameters rebuilt on
                // each pass.
                for (int count = 0; count < TransactiondeductorRows.Count(); count++)
                {
                    Cmd.Parameters.Clear();
                    Cmd.CommandText = "USP_F24G_SaveFVUChildRegularDeductor24G";
                    Cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = TransactiondeductorRows[count].BranchId;
                    // Quarter is passed here without the short cast; SqlClient converts the value
                    // for the SmallInt parameter.
                    Cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = batchHeader.Quarter;
                    Cmd.Parameters.Add("@DEDUCTORNAME", SqlDbType.VarChar).Value = TransactiondeductorRows[count].DeductorName;
                    Cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = TransactiondeductorRows[count].Address1;
                    Cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = TransactiondeductorRows[count].Address2;
                    Cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = TransactiondeductorRows[count].Address3;
                    Cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = TransactiondeductorRows[count].Address4;
                    Cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = TransactiondeductorRows[count].Address5;
                    Cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = TransactiondeductorRows[count].StateId;
                    Cmd.Parameters.Add("@FINANCIALYEAR", SqlDbType.SmallInt).Value = batchHeader.FinancialYear;
                    Cmd.Parameters.Add("@TAN", SqlDbType.VarChar).Value = TransactiondeductorRows[count].TAN;
                    // PAN is the fixed literal while TAN comes from the row, unlike the header
                    // saves, which fix both.
                    Cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = "PANAPPLIED";
                    Cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = TransactiondeductorRows[count].PinCode;
                    Cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = TransactiondeductorRows[count].EmailAddress;

                    // Residency, return type, status and deductor type come from the header, so
                    // every child row shares them.
                    Cmd.Parameters.Add("@ISRESIDENT", SqlDbType.Bit).Value = batchHeader.IsResident;
                    SqlParameter returnTypeParam = Cmd.Parameters.Add("@RETURNTYPE", SqlDbType.TinyInt);
                    if (batchHeader.ReturnType != null)
                        returnTypeParam.Value = batchHeader.ReturnType;
                    else
                        returnTypeParam.Value = DBNull.Value;

                    Cmd.Parameters.Add("@STATUSID", SqlDbType.SmallInt).Value = batchHeader.StatusID;
                    Cmd.Parameters.Add("@DEDUCTORTYPEID", SqlDbType.Int).Value = batchHeader.DeductorTypeID; ;
                    Cmd.Parameters.Add("@GOVTADDDDOCODE", SqlDbType.VarChar).Value = TransactiondeductorRows[count].DDOCode;
                    Cmd.Parameters.Add("@GOVTADDDDOREGNNO", SqlDbType.VarChar).Value = TransactiondeductorRows[count].DDORegistrationNumber;

                    // The value returned by the procedure is discarded; only success or an
                    // exception matters here.
                    Cmd.ExecuteScalar();

                }

                // The commit runs after the loop. A failure on, say, the third of five rows also
                // undoes the first two.
                Trans.Commit();
                Result = true;
            }
            catch (Exception)
            {
                Trans.Rollback();
                Result = false;
            }

            finally
            {
                if (Cn.State != ConnectionState.Closed)
                    Cn.Close();
                Cn.Dispose();
            }
            return Result;
        }

        /// <summary>
        /// Creates a new branch under the header's BranchID, named after DeductorName and coded
        /// with the AIN. It then saves a deductor and responsible person for each of quarters 1 to
        /// 4 against that new branch, all in one transaction. Returns the new branch id, or -1 if
        /// anything fails, in which case the branch and all quarterly rows are rolled back.
        /// </summary>
        public override int CreateParentBranch(eReturnBatchHeaderF24G batchHeader)
        {
            SqlConnection Cn = (SqlConnection)DB.Connection;
            Cn.Open();
            SqlTransaction Trans = Cn.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted, "outerTransaction");
            int deductorId = -1;
            int branchId = -1;

            try
            {
                SqlCommand Cmd = new SqlCommand();
                Cmd.CommandType = CommandType.StoredProcedure;
                Cmd.Connection = Cn;
                Cmd.Transaction = Trans;

                Cmd.CommandText = "USP_F24G_SaveCompanyBranch24G";
                // branchId is still -1 when the branch procedure is called, so -1 is what
                // @BRANCHID receives. These parameters take their SQL types from the values
                // passed.
                Cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
                Cmd.Parameters.Add(new SqlParameter("@PARENTBRANCHID", batchHeader.BranchID));
                Cmd.Parameters.Add(new SqlParameter("@BRANCHNAME", batchHeader.DeductorName));
                Cmd.Parameters.Add(new SqlParameter("@BRANCHCODE", batchHeader.AIN));
                // Convert.ToInt32 returns 0 for a null scalar, for example when no row comes back.
                // It throws on DBNull, which sends control to the catch block and yields -1.
                branchId = Convert.ToInt32(Cmd.ExecuteScalar());


                    // Each quarter adds one deductor save and one responsible-person save. With
                    // the branch save, one call makes nine procedure calls: 1 + 4 × 2.
                    for (int quarter = 1; quarter <= 4; quarter++)
                    {
                        // The branch parameters must be cleared here, because the first pass would
                        // otherwise still carry @PARENTBRANCHID, @BRANCHNAME and @BRANCHCODE.
                        Cmd.Parameters.Clear();
                        Cmd.CommandText = "USP_F24G_SaveFVURegularDeductor24G";
                        Cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
                        // The loop counter, not the header's Quarter, fills @QUARTER, so all four
                        // quarters are written whatever quarter the header carries.
                        Cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
                        Cmd.Parameters.Add("@DEDUCTORNAME", SqlDbType.VarChar).Value = batchHeader.DeductorName;
                        Cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = batchHeader.Address1;
                        Cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = batchHeader.Address2;
                        Cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = batchHeader.Address3;
                        Cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = batchHeader.Address4;
                        Cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = batchHeader.Address5;
                        Cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = batchHeader.StateID;
                        Cmd.Parameters.Add("@FINANCIALYEAR", SqlDbType.SmallInt).Value = batchHeader.FinancialYear;
                        Cmd.Parameters.Add("@TAN", SqlDbType.VarChar).Value = "TANAPPLIED";
                        Cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = "PANAPPLIED";
                        Cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = batchHeader.PinCode;
                        Cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = batchHeader.EmailAddress;
                        Cmd.Parameters.Add("@STDCODE", SqlDbType.VarChar).Value = batchHeader.STDCode;
                        Cmd.Parameters.Add("@PHONENO", SqlDbType.VarChar).Value = batchHeader.PhoneNumber;
                        Cmd.Parameters.Add("@ISRESIDENT", SqlDbType.Bit).Value = batchHeader.IsResident;

                        SqlParameter returnTypeParam = Cmd.Parameters.Add("@RETURNTYPE", SqlDbType.TinyInt);
                        if (batchHeader.ReturnType != null)
                            returnTypeParam.Value = batchHeader.ReturnType;
                        else
                            returnTypeParam.Value = DBNull.Value;

                        Cmd.Parameters.Add("@AODESIGNATION", SqlDbType.VarChar).Value = batchHeader.AODesignation != null ? batchHeader.AODesignation : "";
                        Cmd.Parameters.Add("@STATUSID", SqlDbType.SmallInt).Value = batchHeader.StatusID;
                        Cmd.Parameters.Add("@DEDUCTORTYPEID", SqlDbType.Int).Value = batchHeader.DeductorTypeID; ;
                        Cmd.Parameters.Add("@GOVTADDSTATEID", SqlDbType.Int).Value = batchHeader.GovtAddStateID;
                        Cmd.Parameters.Add("@GOVTADDPAOCODE", SqlDbType.VarChar).Value = batchHeader.GovtAddPAOCode;
                        Cmd.Parameters.Add("@GOVTADDPAOREGNNO", SqlDbType.VarChar).Value = batchHeader.GovtAddPAORegnNo;
                        Cmd.Parameters.Add("@GOVTADDDDOCODE", SqlDbType.VarChar).Value = batchHeader.GovtAddDDOCode;
                        Cmd.Parameters.Add("@GOVTADDDDOREGNNO", SqlDbType.VarChar).Value = batchHeader.GovtAddDDORegnNo;
                        Cmd.Parameters.Add("@GOVTADDMINISTRY", SqlDbType.Int).Value = batchHeader.GovtAddMinistry;
                        Cmd.Parameters.Add("@GOVTADDOTHERNAME", SqlDbType.VarChar).Value = batchHeader.GovtAddOtherName;
                        Cmd.Parameters.Add("@GOVTADDAIN", SqlDbType.VarChar).Value = batchHeader.AIN;
                        // deductorId is overwritten each quarter. Each value is used only to link
                        // that same quarter's responsible person and is not returned.
                        deductorId = Common.ConvertToInt(Cmd.ExecuteScalar());


                        Cmd.Parameters.Clear();
                        Cmd.CommandText = "USP_F24G_SaveFVURegularResponsiblePerson24G";
                        Cmd.Parameters.Add("@DEDUCTORID", SqlDbType.VarChar).Value = deductorId;
                        Cmd.Parameters.Add("@PERSONNAME", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PersonName;
                        Cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address1;
                        Cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address2;
                        Cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address3;
                        Cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address4;
                        Cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address5;
                        Cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = batchHeader.ResponsiblePersons.StateID;
                        Cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PinCode;
                        Cmd.Parameters.Add("@STDCODE", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.STDCode;
                        Cmd.Parameters.Add("@PHONENUMBER", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PhoneNumber;
                        Cmd.Parameters.Add("@DESIGNATION", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Designation;
                        Cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.EmailAddress;
                        Cmd.Parameters.Add("@MOBILENO", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.MobileNumber != null ? batchHeader.ResponsiblePersons.MobileNumber : "";
                        Cmd.ExecuteNonQuery();
                    }
                // The commit runs only after all four quarters succeed. A failure in quarter 3
                // also removes the branch and quarters 1 and 2.
                Trans.Commit();
            }
            catch (Exception)
            {
                Trans.Rollback();
                deductorId = -1;
                // Resetting branchId here makes the method return -1 even though a branch id was
                // obtained before the failure.
                branchId = -1;
            }

            finally
            {
                if (Cn.State != ConnectionState.Closed)
                    Cn.Close();
                Cn.Dispose();
            }
            return branchId;
        }

        /// <summary>
        /// For each row, creates a branch under BranchIDOfParent, named after the row's
        /// DeductorName and coded with its TAN. It then saves a child deductor record for quarters
        /// 1 to 4 against that branch. Unlike CreateParentBranch, no responsible person is saved.
        /// For example, three rows make 3 branch calls plus 12 deductor calls, all in one
        /// transaction. An empty list writes nothing and returns true.
        /// </summary>
        public override bool CreateChildBranch(eReturnBatchHeaderF24G batchHeader, List<DotTddeductor24G> TransactiondeductorRows, int BranchIDOfParent)
        {
            SqlConnection Cn = (SqlConnection)DB.Connection;
            Cn.Open();
            SqlTransaction Trans = Cn.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted, "outerTransaction");
            bool Result = false;
            

            try
            {
                SqlCommand Cmd = new SqlCommand();
                Cmd.CommandType = CommandType.StoredProcedure;
                Cmd.Connection = Cn;
                Cmd.Transaction = Trans;

                for (int count = 0; count < TransactiondeductorRows.Count(); count++)
                {
                    // branchId is reset to -1 on each row, so every branch save receives -1 for
                    // @BRANCHID, just as CreateParentBranch sends it.
                    int branchId = -1;
                    Cmd.Parameters.Clear();
                    Cmd.CommandText = "USP_F24G_SaveCompanyBranch24G";
                    Cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
                    Cmd.Parameters.Add(new SqlParameter("@PARENTBRANCHID", BranchIDOfParent));
                    Cmd.Parameters.Add(new SqlParameter("@BRANCHNAME", TransactiondeductorRows[count].DeductorName));
                    Cmd.Parameters.Add(new SqlParameter("@BRANCHCODE", TransactiondeductorRows[count].TAN));
                    // The returned id keys this row's four quarterly records below. The same
                    // Convert.ToInt32 rules apply: null gives 0, and DBNull throws and fails the
                    // whole batch.
                    branchId = Convert.ToInt32(Cmd.ExecuteScalar());


                    // As in CreateParentBranch, the quarter comes from the loop counter, so each
                    // child branch gets rows for all four quarters.
                    for (int quarter = 1; quarter <= 4; quarter++)
                    {
                        Cmd.Parameters.Clear();
                        // Details come from the current row, except year, residency, return type,
                        // status and deductor type, which are taken from the header.
                        Cmd.CommandText = "USP_F24G_SaveFVUChildRegularDeductor24G";
                        Cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
                        Cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
                        Cmd.Parameters.Add("@DEDUCTORNAME", SqlDbType.VarChar).Value = TransactiondeductorRows[count].DeductorName;
                        Cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = TransactiondeductorRows[count].Address1;
                        Cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = TransactiondeductorRows[count].Address2;
                        Cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = TransactiondeductorRows[count].Address3;
                        Cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = TransactiondeductorRows[count].Address4;
                        Cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = TransactiondeductorRows[count].Address5;
                        Cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = TransactiondeductorRows[count].StateId;
                        Cmd.Parameters.Add("@FINANCIALYEAR", SqlDbType.SmallInt).Value = batchHeader.FinancialYear;
                        Cmd.Parameters.Add("@TAN", SqlDbType.VarChar).Value = TransactiondeductorRows[count].TAN;
                        Cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = "PANAPPLIED";
                        Cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = TransactiondeductorRows[count].PinCode;
                        Cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = TransactiondeductorRows[count].EmailAddress;

                        Cmd.Parameters.Add("@ISRESIDENT", SqlDbType.Bit).Value = batchHeader.IsResident;
                        SqlParameter returnTypeParam = Cmd.Parameters.Add("@RETURNTYPE", SqlDbType.TinyInt);
                        if (batchHeader.ReturnType != null)
                            returnTypeParam.Value = batchHeader.ReturnType;
                        else
                            returnTypeParam.Value = DBNull.Value;

                        Cmd.Parameters.Add("@STATUSID", SqlDbType.SmallInt).Value = batchHeader.StatusID;
                        Cmd.Parameters.Add("@DEDUCTORTYPEID", SqlDbType.Int).Value = batchHeader.DeductorTypeID; ;
                        Cmd.Parameters.Add("@GOVTADDDDOCODE", SqlDbType.VarChar).Value = TransactiondeductorRows[count].DDOCode;
                        Cmd.Parameters.Add("@GOVTADDDDOREGNNO", SqlDbType.VarChar).Value = TransactiondeductorRows[count].DDORegistrationNumber;

                        Cmd.ExecuteScalar();
                    }
                }

                // The commit runs only after every row and every quarter has succeeded. Result
                // stays false if the catch block runs.
                Trans.Commit();
                Result = true;
            }
            catch (Exception)
            {
                Trans.Rollback();
                Result = false;
            }

            finally
            {
                if (Cn.State != ConnectionState.Closed)
                    Cn.Close();
                Cn.Dispose();
            }
            return Result;
        }
        /// <summary>
        /// Looks up a branch id by financial year, AIN and quarter. The command has no connection
        /// or transaction of its own; DB.ExecuteScalar runs it.
        /// </summary>
        public override int GetExistingBranchId24G(eReturnBatchHeaderF24G batchHeader)
        {
            Int32 existingBranchId = 0;

            DbCommand Cmd = new SqlCommand();
            Cmd.CommandType = CommandType.StoredProcedure;
            Cmd.CommandText = "USP_F24G_GETExistingBRANCHID24G";

            // These parameter names have no @ prefix, unlike the other methods in this class.
            // Their SQL types are taken from the values passed.
            SqlParameter[] ParametersArray = new SqlParameter[]{
                    new SqlParameter("FINANCIALYEAR",batchHeader.FinancialYear),
                    new SqlParameter("GOVTADDAIN",batchHeader.AIN),
                    new SqlParameter("QUARTER",batchHeader.Quarter)
                };
            Cmd.Parameters.AddRange(ParametersArray);

            // The id comes from the scalar result passed through Common.ConvertToInt, replacing
            // the initial 0.
            existingBranchId = Common.ConvertToInt(DB.ExecuteScalar(Cmd));
            Cmd.Dispose();

            return existingBranchId;
        }

        /// <summary>
        /// Returns the first table of the data set produced by the deductor-detail procedure for
        /// one quarter and branch. The empty DataTable created first is replaced by that table.
        /// </summary>
        public override DataTable GetDeductorDetail(int quarter, int branchId)
        {
            DataTable deductorDetail = new DataTable();
            DbCommand Cmd = new SqlCommand();
            Cmd.CommandText = "USP_F24G_GetDeductorDetailFor24G";
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            Cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            Cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchId));
            // Only Tables[0] is kept; any further result sets from the procedure are dropped.
            deductorDetail = DB.GetDataSet(Cmd).Tables[0];
            return deductorDetail;
        }

        /// <summary>
        /// Same pattern as GetDeductorDetail, but keyed by a month id instead of a quarter. Only
        /// the first result table is returned.
        /// </summary>
        public override DataTable GetForm24GDETAILS(int monthid, int branchid)
        {
            DataTable deductorDetail = new DataTable();
            DbCommand Cmd = new SqlCommand();
            Cmd.CommandText = "USP_F24G_GetForm24GDETAILS";
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            Cmd.Parameters.Add(new SqlParameter("@MONTHID", monthid));
            Cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchid));
            deductorDetail = DB.GetDataSet(Cmd).Tables[0];
            return deductorDetail;
        }

        /// <summary>
        /// Sends a Form 24G id with its deducted and remitted totals to the update procedure and
        /// returns DB.ExecuteNonQuery's result. Any exception is swallowed and 0 is returned, so
        /// the caller cannot tell a failure from a zero result.
        /// </summary>
        public override int UpdateForm24GDetails(int form24gid, double totaldeducted, double totalremitted)
        {
            try
            {
                int resultCount = 0;
                System.Data.Common.DbCommand Cmd = new SqlCommand();
                Cmd.CommandType = CommandType.StoredProcedure;
                Cmd.CommandText = "USP_F24G_UpdateForm24GDDODeductorForFVUImport";
                // The doubles give these parameters their SQL type from the values, as with the
                // other name-and-value parameters in this class.
                SqlParameter[] ParametersArray = new SqlParameter[]{
                    new SqlParameter("FORM24GID",form24gid),
                    new SqlParameter("TOTALDEDUCTED",totaldeducted),
                    new SqlParameter("TOTALREMITTED", totalremitted)
                };
                Cmd.Parameters.AddRange(ParametersArray);
                resultCount = DB.ExecuteNonQuery(Cmd);

                // Dispose is reached only on the success path. When an exception occurs, the catch
                // block returns without disposing the command.
                Cmd.Dispose();
                return resultCount;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
