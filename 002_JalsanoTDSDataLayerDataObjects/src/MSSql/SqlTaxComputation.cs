/*
 * Reads and writes employees' tax-deduction data through SQL Server stored procedures. The data
 * covers salary heads, loans, tax slabs, monthly allowances and rent, other income, Chapter VI-A
 * and 80C entries, perquisites, and bulk pay-file updates. Read methods hand a SqlCommand to DB
 * and copy reader columns, or the first DataSet table, into business objects. Most multi-step
 * writes open DB.Connection, begin a transaction and run every step on one SqlCommand bound to it.
 * That command is then passed to recalculation helpers such as UpdateAllowance and
 * UpdateChapterVIADetails, and the transaction commits only if each step reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using IsolationLevel = System.Data.IsolationLevel;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Every override builds a stored-procedure command by hand. Read methods and single-statement
    /// writes pass the command to DB, which supplies the connection. Multi-step writes open
    /// DB.Connection themselves, own the SqlTransaction and close the connection in finally.
    /// Parameter names and result column names must match the procedures exactly, because nothing
    /// here checks them.
    /// </summary>
    public class SqlTaxComputation : TaxComputationDAO
    {
        #region GetSalaryHeads
        public override List<SalaryHeads> GetSalaryHeads(int pageIndex, int pageSize, string salaryHead, int earning, double exemptAmountFrom, double exemptAmountTo)
        {
            List<SalaryHeads> lst = new List<SalaryHeads>();

            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetSalaryHeads";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
            cmd.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            cmd.Parameters.Add(new SqlParameter("@SALARYHEAD", salaryHead));
            if (earning != -1)
                cmd.Parameters.Add(new SqlParameter("@ISEARNING", earning));
            cmd.Parameters.Add(new SqlParameter("@AMTFROM", exemptAmountFrom));
            cmd.Parameters.Add(new SqlParameter("@AMTTO", exemptAmountTo));

            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                while (dr.Read())
                {
                    // Each row becomes one SalaryHeads with only the listing fields filled;
                    // Includeus10, IncludeinTax, StartIndex, FieldLength and IsEditable keep their
                    // defaults here and are loaded by GetSalaryHead instead. SALARYHEADID goes
                    // through Convert.ToInt32, which throws on DBNull, so the procedure must
                    // always return an id.
                    lst.Add(new SalaryHeads
                    {
                        SalaryHeadID = Convert.ToInt32(dr["SALARYHEADID"]),
                        SalaryHead = Common.ConvertToString(dr["SALARYNAME"]),
                        SalaryAbbrevation = dr["ABBREVATION"].ToString(),
                        ExemptAmount = Common.ConvertToDouble(dr["EXEMPTAMT"]),
                        IsEarning = Common.ConvertToBoolean(dr["EARNING"]),
                        BasicPer = Common.ConvertToDouble(dr["BASICPER"]),
                        DAPer = Common.ConvertToDouble(dr["DAPERC"]),
                        HRAPer = Common.ConvertToDouble(dr["HRAPERC"]),
                        EPFPer = Common.ConvertToDouble(dr["EPFPERC"]),
                    });
                }
            }
            // The reader is closed and disposed once the loop ends; with no matching rows the
            // method still returns an empty list rather than null.
            if (dr != null)
            {
                dr.Close(); 
                dr.Dispose();
            }
            return lst;
        }

        /// <summary>
        /// Returns heads with their pay-file positions: StartIndex and FieldLength are the values
        /// SaveSalaryHeads stores only when positive, and C80CID links the head to an 80C entry.
        /// Both StartIndex and FieldLength pass through Convert.ToInt32, so a DBNull in either
        /// column throws instead of giving 0.
        /// </summary>
        public override List<SalaryHeads> GetSalaryHeadsforPayFile()
        {
            List<SalaryHeads> lst = new List<SalaryHeads>();

            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetSalaryHeadsforPayFile";
            cmd.CommandType = CommandType.StoredProcedure;

            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                while (dr.Read())
                {
                    lst.Add(new SalaryHeads
                    {
                        SalaryHeadID = Convert.ToInt32(dr["SALARYHEADID"]),
                        SalaryHead = Common.ConvertToString(dr["SALARYNAME"]),
                        SalaryAbbrevation = dr["ABBREVATION"].ToString(),
                        ExemptAmount = Common.ConvertToDouble(dr["EXEMPTAMT"]),
                        StartIndex = Convert.ToInt32(dr["STARTINDEX"]),
                        FieldLength = Convert.ToInt32(dr["FIELDLENGTH"]),
                        C80CID = Common.ConvertToInt(dr["C80CID"])
                    });
                }
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            return lst;
        }
        #endregion

        #region GetSalaryHeadsCount
        public override int GetSalaryHeadsCount(string salaryHead, int earning, double exemptAmountFrom, double exemptAmountTo)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GETSALARYHEADSCOUNT";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@SALARYHEAD", salaryHead));
            if (earning != -1)
                cmd.Parameters.Add(new SqlParameter("@ISEARNING", earning));
            cmd.Parameters.Add(new SqlParameter("@AMTFROM", exemptAmountFrom));
            cmd.Parameters.Add(new SqlParameter("@AMTTO", exemptAmountTo));

            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }
        #endregion

        #region SaveSalaryHeads
        public override bool SaveSalaryHeads(SalaryHeads salaryHeads)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_SAVESALARYHEADS";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@SALARYHEADID", salaryHeads.SalaryHeadID));
            cmd.Parameters.Add(new SqlParameter("@SALARYHEAD", salaryHeads.SalaryHead));
            cmd.Parameters.Add(new SqlParameter("@ISEARNING", salaryHeads.IsEarning));
            cmd.Parameters.Add(new SqlParameter("@EXEMPTAMT", salaryHeads.ExemptAmount));
            cmd.Parameters.Add(new SqlParameter("@BASICPER", salaryHeads.BasicPer));
            cmd.Parameters.Add(new SqlParameter("@DAPER", salaryHeads.DAPer));
            cmd.Parameters.Add(new SqlParameter("@HRAPER", salaryHeads.HRAPer));
            cmd.Parameters.Add(new SqlParameter("@EPFPER", salaryHeads.EPFPer));
            cmd.Parameters.Add(new SqlParameter("@INCLUDEUS10", salaryHeads.Includeus10));
            cmd.Parameters.Add(new SqlParameter("@INCLUDEINTAX", salaryHeads.IncludeinTax));
            cmd.Parameters.Add(new SqlParameter("@C80CID", salaryHeads.C80CID));
            if (salaryHeads.StartIndex > 0)
                cmd.Parameters.Add(new SqlParameter("@STARTINDEX", salaryHeads.StartIndex));
            if (salaryHeads.FieldLength > 0)
                cmd.Parameters.Add(new SqlParameter("@FIELDLENGTH", salaryHeads.FieldLength));
            cmd.Parameters.Add(new SqlParameter("@ISEDITABLE", salaryHeads.IsEditable));
            return Convert.ToInt32(DB.ExecuteScalar(cmd)) > 0;
        }
        #endregion

        #region GetSalaryHead
        /// <summary>
        /// Looks up one head by id but returns a list, which is empty when the id is unknown.
        /// Unlike GetSalaryHeads, it reads the name from the SALARYHEAD column. It also fills the
        /// same full set of fields that SaveSalaryHeads sends, including the tax flags, pay-file
        /// positions and IsEditable.
        /// </summary>
        public override List<SalaryHeads> GetSalaryHead(int salaryHeadID)
        {
            List<SalaryHeads> lst = new List<SalaryHeads>();
            DbCommand cmd = new SqlCommand();

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetSalaryHead";

            cmd.Parameters.Add(new SqlParameter("@SALARYHEADID", salaryHeadID));
            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                while (dr.Read())
                {
                    lst.Add(new SalaryHeads
                    {
                        SalaryHeadID = Common.ConvertToInt(dr["SALARYHEADID"]),
                        SalaryHead = Common.ConvertToString(dr["SALARYHEAD"]),
                        ExemptAmount = Common.ConvertToDouble(dr["EXEMPTAMT"]),
                        IsEarning = Common.ConvertToBoolean(dr["EARNING"]),
                        BasicPer = Common.ConvertToDouble(dr["BASICPER"]),
                        DAPer = Common.ConvertToDouble(dr["DAPERC"]),
                        HRAPer = Common.ConvertToDouble(dr["HRAPERC"]),
                        EPFPer = Common.ConvertToDouble(dr["EPFPERC"]),
                        Includeus10 = Common.ConvertToBoolean(dr["INCLUDEUS10"]),
                        IncludeinTax = Convert.ToBoolean(dr["INCLUDEINTAX"]),
                        StartIndex = Common.ConvertToInt(dr["STARTINDEX"]),
                        FieldLength = Common.ConvertToInt(dr["FIELDLENGTH"]),
                        C80CID = Common.ConvertToInt(dr["C80CID"]),
                        IsEditable = Common.ConvertToBoolean(dr["ISEDITABLE"])
                    });
                }
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            return lst;
        }
        #endregion

        #region DeleteSalaryHead
        /// <summary>
        /// Returns the procedure's scalar as an int without interpreting it; what each value means
        /// is set by USP_TDS_DeleteSalaryHead and read by the caller.
        /// </summary>
        public override int DeleteSalaryHead(int salaryHeadID)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_DeleteSalaryHead";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@SALARYHEADID", salaryHeadID));

            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }
        #endregion

        #region BlockSavingForExemptionAmount
        /// <summary>
        /// Runs USP_TDS_GetDifferentExemptionAmt for one head and returns its scalar converted to
        /// int; how a nonzero value is acted on is left to the caller.
        /// </summary>
        public override int BlockSavingForExemptionAmount(int salaryHeadID)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetDifferentExemptionAmt";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@salaryHeadID", salaryHeadID));

            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }
        #endregion

        #region SaveLoan
        /// <summary>
        /// Sends the id and name together in one call and returns the procedure's scalar as an int
        /// for the caller to interpret.
        /// </summary>
        public override int SaveLoan(LoanNames loan)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_SaveLoan";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@ID", loan.ID));
            cmd.Parameters.Add(new SqlParameter("@NAME", loan.LoanName));

            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }
        #endregion

        #region GetAllLoan
        //Gets all loan
        public override List<LoanNames> GetAllLoan()
        {
            List<LoanNames> lst = new List<LoanNames>();
            DbCommand cmd = new SqlCommand();

            cmd.CommandText = "USP_TDS_GetAllLoan";
            cmd.CommandType = CommandType.StoredProcedure;

            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                while (dr.Read())
                {
                    // Each row yields a LoanNames holding only name and id; gross, qualifying and
                    // detail-id fields stay unset here and are filled by GetLoanDetails instead.
                    lst.Add(new LoanNames { LoanName = Convert.ToString(dr["NAME"]), ID = Common.ConvertToInt(dr["LOANID"]) });
                }
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }

            return lst;
        }
        #endregion

        #region GetLoan

        //Gets the loanname for the given id
        public override LoanNames GetLoan(int ID)
        {
            // Only the first row is read. When the id matches nothing, the method still returns a
            // new LoanNames with default fields, so a missing loan cannot be detected by checking
            // for null.
            LoanNames loanName = new LoanNames();
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetLoan";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@ID", ID));

            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null && dr.Read())
            {
                loanName.LoanName = Convert.ToString(dr["NAME"]);
                loanName.ID = Common.ConvertToInt(dr["LOANID"]);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            return loanName;
        }
        #endregion

        #region DeleteLoan
        //Deletes loan
        public override int DeleteLoan(int loanID)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_DeleteLoan";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@ID", loanID));

            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }

        #endregion

        #region GetDTFDetails
        //Gets the DTF Details
        public override System.Data.DataTable GetDTFDetails(int scale)
        {
            // The using block disposes the command. The returned DataTable belongs to the DataSet,
            // which holds its rows in memory, so it stays usable afterwards. Only the first result
            // set of USP_TDS_GetDTFDetails is returned.
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetDTFDetails"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@SCALE", scale));
                DataSet dataSet = DB.GetDataSet(cmd);
                return dataSet.Tables[0];
            }
        }
        #endregion

        #region SaveDTFDetails
        //Saves the DTF values
        public override bool SaveDTFDetails(int scale, double amount)
        {
            // Any exception from building or running the command is swallowed and reported as
            // false, so no exception detail reaches the caller. No row count is checked, so a call
            // that changes nothing still returns true.
            using (DbCommand cmd = new SqlCommand("USP_TDS_SaveDTFDetails"))
            {
                bool success = true;
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@SCALE", scale));
                    cmd.Parameters.Add(new SqlParameter("@AMOUNT", amount));
                    DB.ExecuteNonQuery(cmd);
                    success = true;
                }
                catch
                {
                    success = false;
                }
                return success;
            }
        }
        #endregion

        #region IsDTFUsed
        //Checks whether the DTF has been used.
        public override bool IsDTFUsed(int scale)
        {
            // True only when the procedure's scalar converts to a value above zero; an exception
            // is caught and also yields false.
            using (DbCommand cmd = new SqlCommand("USP_TDS_IsDTFUsed"))
            {
                bool success = true;
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.Parameters.Add(new SqlParameter("@SCALE", scale));

                    success = Convert.ToInt32(DB.ExecuteScalar(cmd)) > 0;
                }
                catch
                {
                    success = false;
                }
                return success;
            }
        }
        #endregion

        #region DeleteDTFDetails
        //Deletes DTF details
        public override bool DeleteDTFDetails(int scale)
        {
            // Returns true only when the procedure's scalar is positive, so a scale for which the
            // procedure reports 0 gives false. Exceptions are caught and turned into false as
            // well.
            using (DbCommand cmd = new SqlCommand("USP_TDS_DeleteDTFDetails"))
            {
                bool success = true;
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@SCALE", scale));
                    success = Convert.ToInt32(DB.ExecuteScalar(cmd)) > 0;
                }
                catch
                {
                    success = false;
                }
                return success;
            }
        }
        #endregion

        #region GetTaxSlabs
        //To retrieve tax slab details
        public override System.Data.DataTable GetTaxSlabs(int categoryID, int slabID)
        {
            // Both the category id and the slab id are sent, and the first table of the result is
            // returned as it comes, with the procedure's own column names.
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetTaxSlabs ";
            cmd.Parameters.Add(new SqlParameter("@CATID", categoryID));
            cmd.Parameters.Add(new SqlParameter("@SLABID", slabID));
            cmd.CommandType = CommandType.StoredProcedure;

            DataSet dataSet = DB.GetDataSet(cmd);
            return dataSet.Tables[0];
        }

        #endregion

        #region SaveTaxSlab

        //Inserts or Updates tax slab based on parameters
        public override bool SaveTaxSlab(TaxSlab taxSlab)
        {
            // SINo is sent as @SLABID, so it carries the slab's key to the procedure. IncomeTo is
            // added only when positive: a slab with IncomeFrom 1000000 and IncomeTo 0 calls the
            // procedure without @INCOMETO, and the procedure's handling of a missing upper bound
            // applies. A positive scalar counts as success.
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_SaveTaxSlab";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@SLABID", taxSlab.SINo));
            cmd.Parameters.Add(new SqlParameter("@CATID", taxSlab.CATID));
            cmd.Parameters.Add(new SqlParameter("@INCOMEFROM", taxSlab.IncomeFrom));
            if (taxSlab.IncomeTo > 0)
                cmd.Parameters.Add(new SqlParameter("@INCOMETO", taxSlab.IncomeTo));
            cmd.Parameters.Add(new SqlParameter("@RATE", taxSlab.Rate));

            return Common.ConvertToInt(DB.ExecuteScalar(cmd)) > 0;
        }

        #endregion

        #region GetTaxSlab

        //Gets the tax slab from Database
        public override List<TaxSlab> GetTaxSlab(int categoryID)
        {
            // Only the two amounts and the rate are mapped. SINo and CATID stay at their defaults
            // on every item, so this list does not carry the keys SaveTaxSlab sends.
            List<TaxSlab> taxSlab = new List<TaxSlab>();
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetTaxSlab";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@CATID", categoryID));

            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                while (dr.Read())
                {
                    taxSlab.Add(new TaxSlab
                        {
                            IncomeFrom = Common.ConvertToDouble(dr["AMOUNTFROM"]),
                            IncomeTo = Common.ConvertToDouble(dr["AMOUNTTO"]),
                            Rate = Common.ConvertToDouble(dr["TAXRATE"])
                        });
                }
            }
            if (dr != null)
            {
                dr.Close();
            }

            return taxSlab;
        }

        #endregion

        #region GetEmpWorkMonths
        //Gets the employee work months
        public override List<int> GetEmpWorkMonths(int comID, int branchID, out bool IsTransferred)
        {
            // Returns the month ids in the order the procedure gives them, and reports through an
            // output parameter whether the employee was transferred.
            List<int> lstMonths = new List<int>();
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetEmpWorkMonths";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            // @ISTRANSFERRED is declared as an output bit. The server fills it in, and its value
            // can be read on the command only after the reader has been closed.
            SqlParameter prmIsTransferred = new SqlParameter("@ISTRANSFERRED", SqlDbType.Bit);
            prmIsTransferred.Direction = ParameterDirection.Output;

            cmd.Parameters.Add(prmIsTransferred);

            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                while (dr.Read())
                {
                    lstMonths.Add(Common.ConvertToInt(dr["MONTHID"]));
                }
            }
            if (dr != null)
                dr.Close();

            // This read must stay after dr.Close(). ADO.NET fills output parameters only when the
            // data reader is closed, so reading the value any earlier gives nothing yet.
            IsTransferred = Convert.ToBoolean(cmd.Parameters["@ISTRANSFERRED"].Value);
            return lstMonths;
        }
        #endregion

        #region GetTaxableIncome
        //Gets the taxable income
        public override SalaryDetails GetTaxableIncome(int comID,int branchID)
        {
            // Copies one row of computed tax figures into a SalaryDetails. TaxPayable is not read
            // here, even though SaveTaxableIncome writes it, so it stays at its default on the
            // returned object.
            SalaryDetails salaryDetails = null;
            using (DbCommand cmd = new SqlCommand())
            {
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "USP_TDS_GetTaxableIncome";

                    cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                    // Raises the command timeout from SqlCommand's default of 30 seconds to 300,
                    // so a slow computation is not cut off at 30 seconds.
                    cmd.CommandTimeout = 300;

                    DbDataReader dr = DB.GetDataReader(cmd);
                    // Null is returned when no row exists; a failing procedure throws to the caller.
                    if (dr != null && dr.Read())
                    {
                        salaryDetails = new SalaryDetails();
                        salaryDetails.TotalTaxableIncome = Common.ConvertToDouble(dr["TOTALTAXABLEINCOME"]);
                        salaryDetails.IncomeTaxDeducted = Common.ConvertToDouble(dr["INCOMETAX"]);
                        salaryDetails.Surcharge = Common.ConvertToDouble(dr["SURCHARGE"]);
                        salaryDetails.EducationCess = Common.ConvertToDouble(dr["CESS"]);
                        salaryDetails.ReliefUnderSection89 = Common.ConvertToDouble(dr["RELIEFUS89"]);
                        salaryDetails.PrevEmpIncomeTax = Common.ConvertToDouble(dr["PREVINCOMETAX"]);
                        salaryDetails.ManualIncomeTax = Common.ConvertToDouble(dr["MANUALINCOMETAX"]);
                        salaryDetails.TotalTDS = Common.ConvertToDouble(dr["TOTALDEDUCTED"]);
                        salaryDetails.CreditUS87A = Common.ConvertToDouble(dr["CREDITUS87A"]);
                        salaryDetails.ProjectableIncome = Common.ConvertToDouble(dr["PROJECTABLEINCOME"]);
                    }
                    if (dr != null)
                    {
                        dr.Close();
                        dr.Dispose();
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    cmd.Dispose();
                }
            }
            return salaryDetails;
        }
        #endregion

        #region SaveTaxableIncome
        //Saves tax details for an employee
        public override bool SaveTaxableIncome(int comID, int branchID, SalaryDetails salaryDetails)
        {
            // Saves the full set of computed tax figures for one employee in a single call. The
            // procedure's scalar is ignored, so success means only that no exception was thrown.
            // Every exception is caught and reported as false.
            bool status = true;
            using (DbCommand cmd = new SqlCommand())
            {
                cmd.CommandType = CommandType.StoredProcedure;
                try
                {
                    cmd.CommandText = "USP_TDS_SaveTaxpayable";

                    cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                    cmd.Parameters.Add(new SqlParameter("@TOTALTAXABLEINCOME", salaryDetails.TotalTaxableIncome));
                    cmd.Parameters.Add(new SqlParameter("@INCOMETAX", salaryDetails.IncomeTaxDeducted));
                    cmd.Parameters.Add(new SqlParameter("@SURCHARGE", salaryDetails.Surcharge));
                    cmd.Parameters.Add(new SqlParameter("@CESS", salaryDetails.EducationCess));
                    cmd.Parameters.Add(new SqlParameter("@RELIEFUS89", salaryDetails.ReliefUnderSection89));
                    cmd.Parameters.Add(new SqlParameter("@PREVINCOMETAX", salaryDetails.PrevEmpIncomeTax));
                    cmd.Parameters.Add(new SqlParameter("@MANUALINCOMETAX", salaryDetails.ManualIncomeTax));
                    cmd.Parameters.Add(new SqlParameter("@TOTALTDS", salaryDetails.TotalTDS));
                    cmd.Parameters.Add(new SqlParameter("@TAXPAYABLE", salaryDetails.TaxPayable));
                    cmd.Parameters.Add(new SqlParameter("@CREDITUS87A", salaryDetails.CreditUS87A));
                
                    DB.ExecuteScalar(cmd);
                    
                }
                catch (Exception)
                {
                    status = false;
                }
                finally
                {
                    cmd.Dispose();
                }
            }
            return status;
        }
        #endregion


        #region DeleteTaxableIncome
        //Deletes taxable details of the given employee
        public override bool DeleteTaxableIncome(int comID, int branchID)
        {
            // Uses ExecuteNonQuery and ignores the affected-row count, so deleting nothing still
            // returns true; only an exception gives false.
            bool status = true;
            using (DbCommand cmd = new SqlCommand())
            {
                cmd.CommandType = CommandType.StoredProcedure;
                try
                {
                    cmd.CommandText = "USP_TDS_DeleteTaxpayable";

                    cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                   
                    DB.ExecuteNonQuery(cmd);
                }
                catch (Exception)
                {
                    status = false;
                }
                finally
                {
                    
                }
            }
            return status;
        }
        #endregion

        #region GetSalaryDetails

        //Gets all classified heads belonging to the month
        public override List<Allowance> GetSalaryDetails(int month, int comID, int branchID)
        {
            // Row mapping is done by GetSalaryDetailsCollectionFromReader, so USP_TDS_GetSalDetail
            // must return the columns that method reads. An empty list, not null, comes back when
            // the reader is null.
            List<Allowance> allowance = new List<Allowance>(); ;
            DbCommand cmd = new SqlCommand();

            cmd.CommandText = "USP_TDS_GetSalDetail";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@MONTH", month));
            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            
            DbDataReader dr= DB.GetDataReader(cmd);
            if (dr != null)
            {
                allowance = GetSalaryDetailsCollectionFromReader(dr);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            return allowance;
        }
        #endregion

        #region Allowance
        //Gets the allowances for the given employee and month

        public override List<Allowance> GetAllowances(int month, int comID, int branchID)
        {
            // Shares GetSalaryDetailsCollectionFromReader with GetSalaryDetails.
            // USP_TDS_GetAllowance is a separate procedure, but it has to return the same column
            // set as USP_TDS_GetSalDetail.
            List<Allowance> allowance = new List<Allowance>();
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetAllowance";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@MONTH", month));
            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            
            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                allowance = GetSalaryDetailsCollectionFromReader(dr);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            return allowance;
        }
        #endregion

        #region GetSalaryHeadDetails
        //Gets the salary heads details based on given parameter
        public override Allowance GetSalaryHeadDetails(int comID, int month, int salaryHeadID)
        {
            // Reads one row for the employee, month and head. The percentage columns BASICPER,
            // DAPERC, HRAPERC and EPFPERC are copied into Basic, DA, HRA and EPF here.
            // GetAllowance instead copies them into BasicPer, DAPer, HRAPer and EPFPer and fills
            // Basic and the others from amount columns. With no row, the returned Allowance has
            // default values, not null.
            Allowance allowance = new Allowance();
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.CommandText = "USP_TDS_GetSalaryHeadDetail";

            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@MONTH", month));
            cmd.Parameters.Add(new SqlParameter("@SALARYHEADID", salaryHeadID));

            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null && dr.Read())
            {
                allowance.SalDetailID = Common.ConvertToInt(dr["SALDETAILID"]);
                allowance.SalaryHeadID = Common.ConvertToInt(dr["SALARYHEADID"]);
                allowance.SalaryHead = Common.ConvertToString(dr["SALARYNAME"]);
                allowance.GrossAmount1 = Common.ConvertToDouble(dr["GROSSAMT1"]);
                allowance.GrossAmount2 = Common.ConvertToDouble(dr["GROSSAMT2"]);
                allowance.GrossAmount3 = Common.ConvertToDouble(dr["GROSSAMT3"]);
                allowance.RecoveryAmount = Common.ConvertToDouble(dr["RECOVERYAMT"]);
                allowance.ExemptAmount = Common.ConvertToDouble(dr["EXEMPTAMT"]);
                allowance.Basic = Common.ConvertToDouble(dr["BASICPER"]);
                allowance.DA = Common.ConvertToDouble(dr["DAPERC"]);
                allowance.HRA = Common.ConvertToDouble(dr["HRAPERC"]);
                allowance.EPF = Common.ConvertToDouble(dr["EPFPERC"]);
                // EARNING and ISEDITABLE go through Convert.ToBoolean, which throws on DBNull, so
                // the procedure must return both as non-null whenever a row exists.
                allowance.IsEarning = Convert.ToBoolean(dr["EARNING"]);
                allowance.ExemptedAmount = Common.ConvertToDouble(dr["EXEMPTEDAMT"]);
                allowance.IsEditable = Convert.ToBoolean(dr["ISEDITABLE"]);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            return allowance;
        }
        #endregion

        #region GetAllowance

        //Gets the allowances for the given employeee based on given parameter
        public override Allowance GetAllowance(int month, int comID, int salaryHeadID)
        {
            // Fills both sets of component fields: amounts from BASIC, DA, HRA and EPF, and rates
            // from the BASICPER and *PERC columns. The exempted figure comes from EXEMPTEDAMOUNT,
            // while GetSalaryHeadDetails reads EXEMPTEDAMT, so each procedure must keep its own
            // column name. GROSSAMT3 is read here, but SaveSalaryDetails does not send it.
            Allowance allowance = new Allowance();
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.CommandText = "USP_TDS_GetAllowanceBasedOnID";

            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@MONTH", month));
            cmd.Parameters.Add(new SqlParameter("@SALARYHEADID", salaryHeadID));

            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null && dr.Read())
            {
                allowance.SalDetailID = Common.ConvertToInt(dr["SALDETAILID"]);
                allowance.SalaryHeadID = Common.ConvertToInt(dr["SALARYHEADID"]);
                allowance.IsEarning = Convert.ToBoolean(dr["EARNING"]);
                allowance.SalaryHead = Common.ConvertToString(dr["SALARYNAME"]);
                allowance.GrossAmount1 = Common.ConvertToDouble(dr["GROSSAMT1"]);
                allowance.GrossAmount2 = Common.ConvertToDouble(dr["GROSSAMT2"]);
                allowance.GrossAmount3 = Common.ConvertToDouble(dr["GROSSAMT3"]);
                allowance.ExemptAmount = Common.ConvertToDouble(dr["EXEMPTAMT"]);
                allowance.Basic = Common.ConvertToDouble(dr["BASIC"]);
                allowance.DA = Common.ConvertToDouble(dr["DA"]);
                allowance.HRA = Common.ConvertToDouble(dr["HRA"]);
                allowance.EPF = Common.ConvertToDouble(dr["EPF"]);

                allowance.BasicPer = Common.ConvertToDouble(dr["BASICPER"]);
                allowance.DAPer = Common.ConvertToDouble(dr["DAPERC"]);
                allowance.HRAPer = Common.ConvertToDouble(dr["HRAPERC"]);
                allowance.EPFPer = Common.ConvertToDouble(dr["EPFPERC"]);

                allowance.ExemptedAmount = Common.ConvertToDouble(dr["EXEMPTEDAMOUNT"]);
                allowance.RecoveryAmount = Common.ConvertToDouble(dr["RECOVERYAMT"]);
                allowance.IsEditable = Convert.ToBoolean(dr["ISEDITABLE"]);
            }
            if (dr != null)
            {
                dr.Close(); 
                dr.Dispose();
            }
            return allowance;
        }
        #endregion

        #region DeleteAllowance
        //Deletes allowances for the given employee and month
        public override bool DeleteAllowance(int branchID ,int month, int comID, int salaryHeadID, int finYear)
        {
            // Removes one head's amounts for a month, then recomputes dependent totals inside one
            // transaction: allowance totals for finYear, the 80C amount using branchID, and
            // Chapter VI-A with section -1. Each step runs only if the previous one succeeded. The
            // delete itself must report a positive scalar, or everything is rolled back and false
            // is returned.
            bool success = true;
            // DB.Connection must be closed on entry, because SqlConnection.Open throws
            // InvalidOperationException on an open connection. That call sits before the try, so
            // such an exception goes straight to the caller.
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            // The command must be given this transaction before it executes, because SqlCommand
            // refuses to run on a connection with a pending local transaction unless its
            // Transaction property is set. ReadUncommitted lets statements in this transaction
            // read rows that other sessions have not yet committed.
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;
            try
            {
                #region
                cmd.CommandText = "USP_TDS_DeleteAllowanceBasedOnID";
                cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                cmd.Parameters.Add(new SqlParameter("@MONTH", month));
                cmd.Parameters.Add(new SqlParameter("@SALARYHEADID", salaryHeadID));

                // The delete's scalar is converted with Convert.ToInt32, so a null scalar (no
                // result row) becomes 0 and counts as failure.
                success = Convert.ToInt32(cmd.ExecuteScalar()) > 0;

                // The helpers receive this same command and replace its CommandText and
                // parameters. Nothing set on cmd before this point survives the call, and each
                // helper sets its own 300-second timeout.
                if (success)
                    success = UpdateAllowance(cmd, comID, finYear) > 0;
                if (success)
                    success = UpdateSection80CAmount(cmd, comID, branchID);
                if (success)
                    success = UpdateChapterVIADetails(cmd, comID, -1, finYear) > 0;

                if (success)
                    sqlTransaction.Commit();
                else
                    sqlTransaction.Rollback(); 
                #endregion
            }
            catch (Exception ex)
            {
                // Exceptions from the delete, from UpdateSection80CAmount and from
                // UpdateChapterVIADetails land here. UpdateAllowance catches its own exceptions
                // and returns -1, which reaches the else branch above instead.
                sqlTransaction.Rollback();
                success = false;
            }
            finally
            {
                // Closing in finally runs after Commit or Rollback on every path, including after
                // the catch has rolled back.
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            return success;
        }
        #endregion

        #region SaveSalaryDetails
        //Saves allowances for the given employee details
        public override bool SaveSalaryDetails(List<Allowance> allowances, int comID, int month, int branchID, bool IsOtherHead, int finYear)
        {
            #region local
            // Saves the month's allowance rows for one employee, then recomputes allowance totals,
            // 80C and Chapter VI-A (section 3) in the same transaction. With an empty list no
            // allowance row is written and success stays true. Only the optional delete and the
            // three recalculations then run.
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;
            try
            {
                #region
                // When IsOtherHead is false, every existing salary-detail row for the month is
                // removed first, so the list replaces the month's data. When it is true, the rows
                // are saved next to what is already stored.
                if (!IsOtherHead)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "USP_TDS_DeleteSalDetail";
                    cmd.Parameters.Add(new SqlParameter("@MONTH", month));
                    cmd.Parameters.Add(new SqlParameter("@COMID", comID));

                    cmd.ExecuteNonQuery();
                }

                foreach (Allowance allow in allowances)
                {
                    #region
                    // Clearing at the top of each pass drops the previous allowance's parameters;
                    // without it, the next call would carry every name twice.
                    cmd.Parameters.Clear();

                    // IsSection16 chooses both the procedure and the parameter set. Section 16
                    // rows send only month, employee, branch, head, the two gross amounts and
                    // recovery. Other rows also send the exempt amount, the Basic/DA/HRA/EPF
                    // components and NetAmt.
                    cmd.CommandText = allow.IsSection16 ? "USP_TDS_SaveSec16Details" : "USP_TDS_SaveAllowances";
                    cmd.Parameters.Add(new SqlParameter("@MONTH", month));
                    cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                    cmd.Parameters.Add(new SqlParameter("@SALARYHEADID", allow.SalaryHeadID));
                    cmd.Parameters.Add(new SqlParameter("@GROSSAMOUNT1", allow.GrossAmount1));
                    cmd.Parameters.Add(new SqlParameter("@GROSSAMOUNT2", allow.GrossAmount2));
                    cmd.Parameters.Add(new SqlParameter("@RECOVERYAMT", allow.RecoveryAmount));
                    if (!allow.IsSection16)
                    {
                        cmd.Parameters.Add(new SqlParameter("@EXEMPTAMOUNT", allow.ExemptAmount));
                        cmd.Parameters.Add(new SqlParameter("@BASIC", allow.Basic));
                        cmd.Parameters.Add(new SqlParameter("@DA", allow.DA));
                        cmd.Parameters.Add(new SqlParameter("@HRA", allow.HRA));
                        cmd.Parameters.Add(new SqlParameter("@EPF", allow.EPF));
                        cmd.Parameters.Add(new SqlParameter("@NETAMT", allow.NetAmt));
                    }
                    // The 300-second timeout applies to each save. It stays on cmd afterwards, and
                    // each recalculation helper sets the same value again itself.
                    cmd.CommandTimeout = 300;
                    success = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                    #endregion
                }
                if(success)
                    success = UpdateAllowance(cmd, comID, finYear) > 0;
                if (success)
                    success = UpdateSection80CAmount(cmd, comID, branchID);
                // Section 3 is passed to UpdateChapterVIADetails here, while every other caller in
                // this class passes -1. The procedure receives the value as @SALARYSECTIONID.
                if (success)
                    success = UpdateChapterVIADetails(cmd, comID, 3, finYear) > 0;
                if (success)
                    sqlTransaction.Commit();
                else
                    sqlTransaction.Rollback(); 
                #endregion
            }
            catch (Exception ex)
            {
                success = false;
                sqlTransaction.Rollback();
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return success;
            #endregion
        }
        #endregion

        #region DeleteSalaryDetails
        //Deletes allowances for the given month and employee
        public override bool DeleteSalaryDetails(int comID, int month, int branchID, int finYear)
        {
            // Removes a month's rent details and salary details for one employee, then recomputes
            // allowances, 80C and Chapter VI-A, all in one transaction.
            bool status = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;
            try
            {
                #region
                // Rent details are deleted on the same command inside sqlTransaction, so the
                // rollback below restores them too.
                cmd.CommandText = "USP_TDS_DeleteRentDetails";
                cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                cmd.Parameters.Add(new SqlParameter("@MONTHID", month));
                cmd.ExecuteScalar();
                cmd.Parameters.Clear();

                    // The salary-detail delete must return a positive scalar. A zero result skips
                    // all three recalculations, rolls back and returns false.
                    cmd.CommandText = "USP_TDS_DeleteSalDetails";
                    cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                    cmd.Parameters.Add(new SqlParameter("@MONTH", month));

                    status = Common.ConvertToInt(cmd.ExecuteScalar()) > 0;
                    if (status)
                        status = UpdateAllowance(cmd, comID, finYear) > 0;
                    if (status)
                        status = UpdateSection80CAmount(cmd, comID, branchID);
                    if (status)
                        status = UpdateChapterVIADetails(cmd, comID, -1, finYear) > 0;

                if (status)
                    sqlTransaction.Commit();
                else
                    sqlTransaction.Rollback(); 
                #endregion
            }
            catch (Exception ex)
            {
                sqlTransaction.Rollback();
                status = false;
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            return status;
        }
        #endregion

        #region GetHRAAmount

        //Gets the HRA amount for the given month and employee
        public override Allowance GetHRAAmount(int comID, int month, int branchID)
        {
            // Loads the month's HRA inputs: the metro flag, two gross amounts, rent paid and the
            // exempt amount. With no row it returns a default Allowance rather than null, unlike
            // GetRentDetails.
            Allowance allowance = new Allowance();
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetHRAAmount";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@MONTHID", month));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.CommandTimeout = 300;

            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null && dr.Read())
            {
                allowance.IsMetroResident = Convert.ToBoolean(dr["ISMETRORESIDENT"]);
                allowance.GrossAmount1 = Common.ConvertToDouble(dr["GROSSAMT1"]);
                allowance.GrossAmount2 = Common.ConvertToDouble(dr["GROSSAMT2"]);
                allowance.RentPaid = Common.ConvertToDouble(dr["RENTPAID"]);
                allowance.ExemptAmount = Common.ConvertToDouble(dr["EXEMPTAMT"]);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            return allowance;
        }
        #endregion

        #region UpdateAllowance

        //Updates allowances based on parameters
        public override int UpdateAllowance(SqlCommand cmd, int comID, int finYear)
        {
            // Recomputes allowance totals for the employee's latest deductee on the caller's
            // command and transaction. The deductee id is fetched first through DB rather than
            // through cmd, so that query is not part of the caller's transaction. Any exception is
            // caught and turned into -1. Because callers treat anything not above zero as failure,
            // an error here leads to rollback through their else branch, not their catch.
            int result = 1;
            int deducteeID = GetLastDeducteeID(comID);
            try
            {
                // Setting the text and clearing parameters first lets callers pass a command that
                // still holds their own procedure's parameters.
                cmd.CommandText = "USP_TDS_UpdateAllowance";
                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
                cmd.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
                cmd.CommandTimeout = 300;
                result = Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (Exception ex)
            {
                result = -1;
            }
            return result;
        }
        #endregion

        #region UpdateSection80CAmount
        //Updated 80CID depending upon amount entered in the salary details
        public override bool UpdateSection80CAmount(SqlCommand cmd, int comID, int branchID)
        {
            // Refreshes the 80C figures for the latest deductee on the caller's command. There is
            // no try here, so an exception propagates to the caller, whose catch rolls back. A
            // scalar of zero or less returns false, and the caller rolls back through its else
            // branch.
            bool success = true;
            int deducteeID = GetLastDeducteeID(comID);
                cmd.CommandText = "USP_TDS_Update80CDetails";
                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
                cmd.CommandTimeout = 300;
                success = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            return success;
        } 
        #endregion

        #region SaveHRAExemtionAmount

        //Inserts/Updates exemption amount, rent paid parameters based on other parameters
        public override bool SaveHRAExemtionAmount(int comID, int month, int branchID, Allowance allowance, int finYear)
        {
            #region local
            // Saves the month's HRA inputs and recomputes allowance totals only; 80C and Chapter
            // VI-A are not recalculated. The save's scalar is ignored and success starts true, so
            // UpdateAllowance, or an exception, alone decides between commit and rollback.
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;

            try
            {
                #region
                cmd.CommandText = "USP_TDS_SaveHRAExemtionAmount";
                cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                cmd.Parameters.Add(new SqlParameter("@MONTH", month));
                cmd.Parameters.Add(new SqlParameter("@GROSSAMOUNT1", allowance.GrossAmount1));
                cmd.Parameters.Add(new SqlParameter("@GROSSAMOUNT2", allowance.GrossAmount2));
                cmd.Parameters.Add(new SqlParameter("@EXEMPTAMT", allowance.ExemptAmount));
                cmd.Parameters.Add(new SqlParameter("@NETAMT", allowance.NetAmt));
                cmd.Parameters.Add(new SqlParameter("@ISMETRORESIDENT", allowance.IsMetroResident));
                cmd.Parameters.Add(new SqlParameter("@RENTPAID", allowance.RentPaid));
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cmd.CommandTimeout = 300;
                cmd.ExecuteScalar();
                if (success)
                    success = UpdateAllowance(cmd, comID, finYear) > 0;
                if (success)
                    sqlTransaction.Commit();
                else
                    sqlTransaction.Rollback(); 
                #endregion
            }
            catch (Exception ex)
            {
                sqlTransaction.Rollback();
                success = false;
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            return success;
            #endregion
        }
        #endregion

        #region GetRentDetails
        //Gets the rent details for the given parameters

        public override Allowance GetRentDetails(int comID, int month)
        {
            // Returns null when the month has no rent row, so callers must check for null, unlike
            // GetHRAAmount, which always returns an object.
            Allowance allowance = null;
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_LoadRentDetails";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@MONTHID", month));
            cmd.CommandTimeout = 300;

            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null && dr.Read())
            {
                allowance = new Allowance();
                allowance.GrossAmount1 = Common.ConvertToDouble(dr["GROSSAMT1"]);
                allowance.GrossAmount2 = Common.ConvertToDouble(dr["GROSSAMT2"]);
                allowance.ExemptAmount = Common.ConvertToDouble(dr["EXEMPTAMT"]);
                allowance.RentPaid = Common.ConvertToDouble(dr["RENTPAID"]);
                allowance.IsMetroResident = Convert.ToBoolean(dr["ISMETRORESIDENT"]);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            return allowance;
        }
        #endregion

        #region DeleteRentDetails
        //Deletes rent details for the given month and employee
        public override bool DeleteRentDetails(int comID, int month)
        {
            // Runs through DB without a transaction, so this delete is not tied to any
            // recalculation. DeleteSalaryDetails runs the same procedure inside its own
            // transaction instead. Any exception gives false, and the scalar is ignored.
            bool success = true;
            try
            {
                DbCommand cmd = new SqlCommand();
                cmd.CommandText = "USP_TDS_DeleteRentDetails";
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                cmd.Parameters.Add(new SqlParameter("@MONTHID", month));

                DB.ExecuteScalar(cmd);
            }
            catch (Exception ex)
            {
                success = false;
            }
            return success;
        }
        #endregion

        #region SaveOtherIncome
        //Saves other income for the given employee details
        public override bool SaveOtherIncome(TaxComputation taxComputation, int comID, int branchID, int finYear)
        {
            #region
            // Saves the employee's other-income totals and at most one income-source row, then
            // recomputes allowances, 80C and Chapter VI-A in one transaction. Only
            // taxComputation.OtherIncome is saved; the OtherIncomes list that GetOtherIncome fills
            // is not read here.
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = conn;
            cmd.Transaction = sqlTransaction;
            int otherIncomeID = -1;
            cmd.Parameters.Clear();
            cmd.CommandText = "USP_TDS_SaveOtherIncome";
            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@HOUSEPROLET", taxComputation.IncomeFromHousePropertyLetOut));
            cmd.Parameters.Add(new SqlParameter("@HOUSEPROSELF", taxComputation.IncomeFromHousePropertySelf));
            cmd.Parameters.Add(new SqlParameter("@INTERESTONSB", taxComputation.InterestOnSBAccount));
            cmd.Parameters.Add(new SqlParameter("@LGAIN", taxComputation.LongTermCapitalGains));
            cmd.Parameters.Add(new SqlParameter("@SGAIN", taxComputation.ShortTermCapitalGains));
            cmd.Parameters.Add(new SqlParameter("@BUSINESSPROF", taxComputation.BusinessProfession));

            // An exception from these statements rolls back the transaction and closes the
            // connection.
            try
            {
            // The totals procedure returns an id, and only a positive id lets the source row be
            // saved. The id variable is then overwritten by the source save's result. For example,
            // a totals id of 12 followed by a source result of 0 leaves otherIncomeID at 0.
            // Success is then false, and the whole transaction, totals included, rolls back.
            otherIncomeID = Convert.ToInt32(cmd.ExecuteScalar());


            if (otherIncomeID > 0)
            {
                // With no OtherIncome object, only the totals are saved and success rests on the
                // totals id alone.
                if (taxComputation.OtherIncome != null)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "USP_TDS_SaveOtherIncomeSources";
                    cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                    cmd.Parameters.Add(new SqlParameter("@SOURCEID", taxComputation.OtherIncome.SourceID));
                    cmd.Parameters.Add(new SqlParameter("@AMOUNT", taxComputation.OtherIncome.Amount));
                    cmd.Parameters.Add(new SqlParameter("@EXEMPT", taxComputation.OtherIncome.Exempt));
                    otherIncomeID = Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            success = otherIncomeID > 0;
            if (success)
                success = UpdateAllowance(cmd, comID, finYear) > 0;
            if (success)
                success = UpdateSection80CAmount(cmd, comID, branchID);
            if (success)
                success = UpdateChapterVIADetails(cmd, comID, -1, finYear) > 0;
            if (success)
                sqlTransaction.Commit();
            else
                sqlTransaction.Rollback();
            }
            catch (Exception ex)
            {
                sqlTransaction.Rollback();
                success = false;
            }
            finally
            {
            if (conn.State != ConnectionState.Closed)
                conn.Close();
            }
            return success;
            #endregion
        }
        #endregion

        #region GetOtherIncome
        //Gets the other income for the given employee details
        public override TaxComputation GetOtherIncome(int comID, int branchID)
        {
            // Reads two result sets from one call: the first row of the first holds the
            // other-income totals, and the first row of the second holds SALARYFROMPREVEMP, stored
            // in PrevEmpTotal. BusinessProfession is saved by SaveOtherIncome but not read back
            // here.
            TaxComputation taxComputation = new TaxComputation();
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetOtherIncome";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null && dr.Read())
            {
                taxComputation.OtherIncomeID = Common.ConvertToInt(dr["OTHERINCOMEID"]);
                taxComputation.IncomeFromHousePropertyLetOut = Common.ConvertToDouble(dr["HOUSEPROL"]);
                taxComputation.IncomeFromHousePropertySelf = Common.ConvertToDouble(dr["HOUSEPROS"]);
                taxComputation.InterestOnSBAccount = Common.ConvertToDouble(dr["INTERESTONSB"]);
                taxComputation.LongTermCapitalGains = Common.ConvertToDouble(dr["LGAIN"]);
                taxComputation.ShortTermCapitalGains = Common.ConvertToDouble(dr["SGAIN"]);
            }
            // NextResult moves to the procedure's second result set; if that set has no rows,
            // PrevEmpTotal keeps its default.
            if (dr.NextResult() && dr.Read())
            {
                taxComputation.PrevEmpTotal = Common.ConvertToDouble(dr["SALARYFROMPREVEMP"]);
            }
            if (dr != null)
                dr.Close();
            
            // The sources come from a separate command run after this reader is closed, with -1
            // sent as the source id.
            taxComputation.OtherIncomes = GetOtherIncomeSources(comID, -1);
            return taxComputation;
        }

        //Gets the income sources for the given employee details
        public override List<OtherIncome> GetOtherIncomeSources(int comID, int sourceID)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetOtherIncomeSources";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@SOURCEID", sourceID));

            List<OtherIncome> lstIncomeSource = new List<OtherIncome>();
            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                while (dr.Read())
                {
                    lstIncomeSource.Add(new OtherIncome
                    {
                        SourceID = Convert.ToInt32(dr["SOURCEID"]),
                        Amount = Convert.ToDouble(dr["AMOUNT"]),
                        Exempt = Convert.ToDouble(dr["EXEMPTAMT"])
                    });
                }
            }
            if (dr != null)
                dr.Close();

            return lstIncomeSource;
        }
        #endregion

        #region DeleteOtherIncomeSources
        //Deletes the income sources based on parameters given

        public override bool DeleteOtherIncomeSources(int sourceID, int comID, int branchID, int finYear)
        {
            // Deletes by source id alone; comID, branchID and finYear are used only for the
            // recalculations that follow. The delete's affected-row count is ignored and success
            // starts true. A source id that matches nothing therefore still runs all three
            // recalculations and can commit.
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;
                try
                {
                    #region
                    cmd.CommandText = "USP_TDS_DeleteOtherIncomeSources";
                    cmd.Parameters.Add(new SqlParameter("@SOURCEID", sourceID));

                    cmd.ExecuteNonQuery();

                    if (success)
                        success = UpdateAllowance(cmd, comID, finYear) > 0;
                    if(success)
                        success = UpdateSection80CAmount(cmd, comID, branchID);
                    if (success)
                        success = UpdateChapterVIADetails(cmd, comID, -1, finYear) > 0;

                    if (success)
                        sqlTransaction.Commit();
                    else
                        sqlTransaction.Rollback(); 
                    #endregion
                }
                catch (Exception ex)
                {
                    sqlTransaction.Rollback();
                    success = false;
                }
                finally
                {
                    if (conn.State != ConnectionState.Closed)
                        conn.Close();
                }
            return success;
        }
        #endregion

        #region UpdateOtherIncome
        //Updates the other income for the given employees belonging to the given COM ID

        public override int UpdateOtherIncome(SqlCommand cmd, int comID)
        {
            // Runs USP_TDS_UpdateOtherIncome once for each deductee id of the employee, on the
            // caller's command. result starts at 1, so an employee with no ids returns 1 and
            // counts as success. Only a negative value stops the loop, and the last value is
            // returned. Results 2, 0, 3 return 3; results 2, -1 return -1 without running later
            // ids. An exception also gives -1.
            int result = 1;
            List<int> lstDeducteeIDs = GetDeducteeIDBasedOnCOMID(comID);

            try
            {
                foreach (int deducteeID in lstDeducteeIDs)
                {
                    cmd.CommandText = "USP_TDS_UpdateOtherIncome";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                    cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
                    result = Convert.ToInt32(cmd.ExecuteScalar());
                    if (result < 0)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                result = -1;
            }
            return result;
        }
        #endregion

        #region GetCVIA80C
        //Gets 80C nature of payements
        public override List<CVIA80C> GetCVIA80C()
        {
            // Returns the 80C master list with no filter; the columns are mapped by
            // GetCVIA80CCOllectionFromReader.
            List<CVIA80C> cvia80c = new List<CVIA80C>();
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetCVIA80C";

            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                cvia80c = GetCVIA80CCOllectionFromReader(dr);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            return cvia80c;
        }
        #endregion

        #region GetCVIA80C

        /// <summary>
        /// Overload filtered by Chapter VI-A detail, 80C id, employee and branch. It maps rows with
        /// Get80CCOllectionFromReader, not the mapper used by the parameterless overload, so each
        /// procedure must return the columns its own mapper reads.
        /// </summary>
        public override List<CVIA80C> GetCVIA80C(int chapterVIAID, int C80CID, int comID, int branchID)
        {
            List<CVIA80C> cvia80c = new List<CVIA80C>();
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetCVIA80CDET";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@CHAPTERVIAID", chapterVIAID));
            cmd.Parameters.Add(new SqlParameter("@C80CID", C80CID));
            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                cvia80c = Get80CCOllectionFromReader(dr);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            return cvia80c;
        }
        #endregion

        #region CreateTransactionScope
        //Creates Transaction and initializes isolation level

        public static TransactionScope CreateTransactionScope(bool createNew)
        {
            // createNew true gives RequiresNew, an independent transaction even inside an ambient
            // one. False gives Required, which joins an ambient transaction or starts one. Either
            // way the isolation is ReadCommitted. Joining an ambient transaction that has a
            // different isolation level makes the TransactionScope constructor throw
            // ArgumentException.
            return new TransactionScope(createNew ? TransactionScopeOption.RequiresNew : TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted });
        }

        #endregion

        #region DeleteChapterVIA

        //Deletes details in chapter VI A for the given enmployee
        public override bool DeleteChapterVIA(int comID, bool deleteAll, int finYear)
        {
            // Deletes Chapter VI-A detail rows, with deleteAll forwarded as @DELETEALL, then
            // recomputes Chapter VI-A before allowances. This is the reverse of the order the
            // salary and income methods use.
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Transaction = sqlTransaction;
            try
            {
                // conn was opened before this scope existed, so it does not enlist in the scope's
                // transaction. The delete runs in sqlTransaction through cmd, and Complete only
                // ends the scope. Whether the delete is kept is decided by the Commit or Rollback
                // below.
                using (TransactionScope TransScope = CreateTransactionScope(true))
                {
                    #region
                    cmd.CommandText = "USP_TDS_DeleteChapterVIADetail";
                    cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                    cmd.Parameters.Add(new SqlParameter("@DELETEALL", deleteAll));

                    cmd.ExecuteScalar();
                    TransScope.Complete(); 
                    #endregion
                }

                if (success)
                    success = UpdateChapterVIADetails(cmd, comID, -1, finYear) > 0;

                if (success)
                    success = UpdateAllowance(cmd, comID, finYear) > 0;

                if (success)
                    sqlTransaction.Commit();
                else
                    sqlTransaction.Rollback();
            }
            catch (Exception ex)
            {
                sqlTransaction.Rollback();
                success = false;
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            return success;
        }
        #endregion

        #region SaveChapterVIA
        //Saves chapter VIA details for the given employee

        public override bool SaveChapterVIA(List<ChapterVIADetails> chapterVIADetails, int comID, int finYear)
        {

            #region
            // Replaces the employee's Chapter VI-A rows in one transaction: existing details are
            // deleted with @DELETEALL false, each item is inserted, then Chapter VI-A and
            // allowances are recomputed. The delete and every insert must return a positive
            // scalar. The first failure rolls everything back, including the delete, and returns
            // false. There is no catch, so an exception goes to the caller.
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = conn;
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;
            cmd.CommandText = "USP_TDS_DeleteChapterVIADetail";
            cmd.Parameters.Clear();
            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@DELETEALL", false));
            try
            {
            success = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            if (!success)
            {
                sqlTransaction.Rollback();
                return false;
            }
            else
            {
                foreach (ChapterVIADetails chapterDetails in chapterVIADetails)
                {
                    cmd.CommandText = "USP_TDS_SaveChapterVIADet";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                    cmd.Parameters.Add(new SqlParameter("@SALARYSECTIONID", chapterDetails.SalarySectionID));
                    cmd.Parameters.Add(new SqlParameter("@GROSS", chapterDetails.GrossAmount));
                    cmd.Parameters.Add(new SqlParameter("@QUALIFYING", chapterDetails.QualifyingAmount));
                    cmd.Parameters.Add(new SqlParameter("@DEDUCTIBLE", chapterDetails.DeductibleAmount));
                    // Only sections 6, 7, 8, 14 and 25 send @CONDI, and only 6 and 25 also send
                    // @ISSELF; other sections call the procedure without those parameters. For
                    // example, section 7 sends CondiType but not IsSelf, while section 25 sends
                    // both. DeductibleAmount is sent for every section.
                    if (chapterDetails.SalarySectionID == 6 || chapterDetails.SalarySectionID == 7 || chapterDetails.SalarySectionID == 8 || chapterDetails.SalarySectionID == 14 || chapterDetails.SalarySectionID == 25)
                    {
                        cmd.Parameters.Add(new SqlParameter("@CONDI", chapterDetails.CondiType));
                    }
                    if (chapterDetails.SalarySectionID == 6 || chapterDetails.SalarySectionID == 25)
                    {
                        cmd.Parameters.Add(new SqlParameter("@ISSELF", chapterDetails.IsSelf));
                    }
                    success = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                    if (!success)
                    {
                        sqlTransaction.Rollback();
                        return false;
                    }
                }
                // After all inserts succeed, Chapter VI-A totals are recalculated before
                // allowances. If either returns zero or less, the inserts and the earlier delete
                // are rolled back together.
                if(success)
                    success = UpdateChapterVIADetails(cmd, comID, -1, finYear) > 0;
                if (success)
                    success = UpdateAllowance(cmd, comID, finYear) > 0;
                if (!success)
                    sqlTransaction.Rollback();
                else
                    sqlTransaction.Commit();
                // The finally block below closes the connection on every path, including an
                // exception from ExecuteScalar.
                return success;
                #endregion
            }
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
        }
        #endregion

        #region SaveCVIA80

        //Saves 80C nature payments for the given employee
        public override bool SaveCVIA80(CVIA80C CVIA80C, int chapterVIAID, int comID, int finYear)
        {
            #region local
            // Saves one 80C entry under a Chapter VI-A detail id, then recomputes Chapter VI-A
            // only; allowances and 80C totals are not recalculated here. chapterVIAID is sent as
            // @CHAPTERVIADETID, and finYear goes to both the save and the recalculation.
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = conn;
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;
            try
            {
                #region
                cmd.CommandText = "USP_TDS_SaveCVIA80CDET";
                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("@CHAPTERVIADETID", chapterVIAID));
                cmd.Parameters.Add(new SqlParameter("@C80CID", CVIA80C.CVIA80CID));
                cmd.Parameters.Add(new SqlParameter("@GROSS", CVIA80C.GrossAmount));
                cmd.Parameters.Add(new SqlParameter("@QUALIFYING", CVIA80C.QualifyingAmount));
                cmd.Parameters.Add(new SqlParameter("@COMID",comID));
                cmd.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
                success = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                if (!success)
                {
                    sqlTransaction.Rollback();
                    return false;
                }
                if (success)
                {
                    success = UpdateChapterVIADetails(cmd, comID, -1, finYear) > 0;
                    if (!success)
                    {
                        sqlTransaction.Rollback();
                        return false;
                    }
                }
                sqlTransaction.Commit(); 
                #endregion
            }
            catch (Exception ex)
            {
                success = false;
                sqlTransaction.Rollback();
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            return success;
            #endregion
        }
        #endregion

        #region DeleteCVIA80
        //Deletes 80C nature of payments for the given employee

        public override bool DeleteCVIA80(int chapterVIAID, int C80CID, int comID, int branchID, int finYear)
        {
            // Deletes one 80C entry and recomputes Chapter VI-A. The delete's scalar is converted
            // but not kept, and success starts true, so the outcome rests on the recalculation
            // alone. A positive row count commits; anything else rolls back. branchID is sent only
            // to the delete procedure.
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();

            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = conn;
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;
            try
            {
                #region
                cmd.CommandText = "USP_TDS_DeleteCVIA80CDET";
                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("@CHAPTERVIADETID", chapterVIAID));
                cmd.Parameters.Add(new SqlParameter("@C80CID", C80CID));
                cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                Convert.ToInt32(cmd.ExecuteScalar());

                if (success)
                    success = UpdateChapterVIADetails(cmd, comID, -1, finYear) > 0;

                if (success)
                    sqlTransaction.Commit();
                else
                {
                    sqlTransaction.Rollback();
                    return false;
                } 
                #endregion
            }
            catch (Exception ex)
            {
                success = false;
                sqlTransaction.Rollback();
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            return success;
        }
        #endregion
        #region GetChapterVIADetails
        //Gets the chapter VIA details

        public override List<ChapterVIADetails> GetChapterVIADetails(int comID, int branchID, int finYear)
        {
            // Maps each Chapter VI-A row for the employee, branch and year. Every mapped column
            // goes through Convert, which throws on DBNull, so all five must be non-null.
            // DeductibleAmount and IsSelf, which SaveChapterVIA sends, are not read back here.
            List<ChapterVIADetails> chapterVIADetails = new List<ChapterVIADetails>();
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetChapterVIA";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FINYEAR", finYear));

            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                while (dr.Read())
                {
                    chapterVIADetails.Add(new ChapterVIADetails
                    {
                        ChapterVIADetailID = Convert.ToInt32(dr["CHAPTERVIADETAILID"]),
                        SalarySectionID = Convert.ToInt32(dr["SALARYSECTIONID"]),
                        GrossAmount = Convert.ToDouble(dr["GROSSAMOUNT"]),
                        QualifyingAmount = Convert.ToDouble(dr["QUALIFYINGAMOUNT"]),
                        CondiType = Convert.ToBoolean(dr["CONDI"])
                    });
                }
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            return chapterVIADetails;
        }
        #endregion

        #region GetDeducteeIDBasedOnCOMID
        //Gets the deductee IDs belonging to the given COM ID
        public override List<int> GetDeducteeIDBasedOnCOMID(int comID)
        {
            // Returns every deductee id linked to the employee, in the order the procedure gives
            // them. An empty list makes UpdateOtherIncome and UpdateTaxablePerquisite skip their
            // loops and return 1. A null DEDUCTEEID throws, because Convert.ToInt32 does not
            // accept DBNull.
            List<int> lstCOMID = new List<int>();
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetDeducteeIDBasedonCOMID";
            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                while (dr.Read())
                {
                    lstCOMID.Add(Convert.ToInt32(dr["DEDUCTEEID"]));
                }
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            return lstCOMID;
        }
        #endregion

        #region UpdateChapterVIADetails

        //Updates chapter VIA detais of an employee
        public override int UpdateChapterVIADetails(SqlCommand cmd, int comID, int salarySectionID, int finYear)
        {
            // Recalculates Chapter VI-A for the latest deductee on the caller's command and
            // transaction. Unlike the other helpers it uses ExecuteNonQuery, so the value returned
            // is the count of rows the procedure affected. If no rows are affected, or row counts
            // are suppressed with SET NOCOUNT ON so that -1 comes back, callers treat the result
            // as failure and roll back. Exceptions are not caught here.
            int result = 1;
            int deducteeID = GetLastDeducteeID(comID);
            cmd.CommandText = "USP_TDS_UpdateChapterVIADetail";
            cmd.Parameters.Clear();
            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
            cmd.Parameters.Add(new SqlParameter("@SALARYSECTIONID", salarySectionID));
            cmd.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
            cmd.CommandTimeout = 300;
            result = Convert.ToInt32(cmd.ExecuteNonQuery());
            return result;
        }
        #endregion

        #region GetGrossTotalIncome

        //Gets the gross total income
        public override int GetGrossTotalIncome(int comID, int branchID)
        {
            // Returns the procedure's scalar as an int. If the amount comes back fractional,
            // Convert.ToInt32 rounds to the nearest whole number with ties going to the even one,
            // so 1234.5 becomes 1234 and 1235.5 becomes 1236.
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetGrossTotalIncome";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }
        #endregion

        #region GetLastDeducteeID
        //Gets the last deductee ID depending upon the Com ID

        public override int GetLastDeducteeID(int comID)
        {
            // Runs through DB on its own command, not on a caller's transactional command.
            // UpdateAllowance, UpdateSection80CAmount and UpdateChapterVIADetails each call it
            // before reusing their command and send its result as @DEDUCTEEID.
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetLastDeducteeID";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@COMID", comID));

            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }
        #endregion

        #region GetTaxablePerquisite
        //Gets the taxable perquisite details
        public override List<TaxablePerquisite> GetTaxablePerquisite(int comID, int monthID, int branchID)
        {
            List<TaxablePerquisite> lstTaxPer = new List<TaxablePerquisite>();
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetTaxablePerquisite";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                while (dr.Read())
                {
                    lstTaxPer.Add(new TaxablePerquisite
                    {
                        PerkID = Convert.ToInt32(dr["PERKID"]),
                        GrossAmount = Convert.ToDouble(dr["GROSSAMT"]),
                        ExemptAmount = Convert.ToDouble(dr["EXEMPTAMT"]),
                        TaxableAmount = Convert.ToDouble(dr["TAXABLEAMT"])
                    });
                }
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            return lstTaxPer;
        }
        #endregion

        #region GetAccomodationDetail

        //Gets Accomodation details
        public override TaxComputation GetAccomodationDetail(int comID)
        {
            TaxComputation taxComputation = new TaxComputation();
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_TDS_GetAccomodation";
            dbCommand.Parameters.Add(new SqlParameter("@COMID", comID));

            DbDataReader dbDataReader = DB.GetDataReader(dbCommand);
            if (dbDataReader != null && dbDataReader.Read())
            {
                taxComputation.PerkWhereAccIsUnfurnished = Convert.ToDouble(dbDataReader["PERKACCUNFURNISHED"]);
                taxComputation.PerkFurnishedValue = Convert.ToDouble(dbDataReader["PERKFURNISHEDVALUE"]);
                taxComputation.CostOfFurniture = Convert.ToDouble(dbDataReader["COSTOFFURNITURE"]);
                taxComputation.FurnitureRentals = Convert.ToDouble(dbDataReader["FURNITURERENTALS"]);
                taxComputation.PerquisiteValueOfFurniture = Convert.ToDouble(dbDataReader["PERQVALUEOFFURNITURE"]);
                taxComputation.PerkFurnishedTotal = Convert.ToDouble(dbDataReader["PERKFURNISHEDTOTAL"]);
                taxComputation.RentPaidByEmployee = Convert.ToDouble(dbDataReader["RENTPAIDBYEMP"]);
                taxComputation.ValueOfPerquisites = Convert.ToDouble(dbDataReader["VALUEOFPERQUISITES"]);
            }
            if (dbDataReader != null)
            {
                dbDataReader.Close(); dbDataReader.Dispose();
            }
            return taxComputation;
        }
        #endregion

        #region GetMedicalReimbursementDetail

        //Gets Medical Reimbursement details for the given employee
        public override List<MedicalReimbursement> GetMedicalReimbursementDetail(int comID, int monthID)
        {
            // NETAMT becomes TaxableAmount, matching SaveMedicalReimbursementDetail, which sends
            // TaxableAmount as @NETAMT and ExemptAmount as @RECOVERED. MEDICALREMID must be
            // non-null because it goes through Convert.ToInt32.
            List<MedicalReimbursement> lstReimbursement = new List<MedicalReimbursement>();
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetMedicalReimbursement";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                while (dr.Read())
                {
                    lstReimbursement.Add(new MedicalReimbursement
                    {
                        MedicalID = Convert.ToInt32(dr["MEDICALREMID"]),
                        GrossAmount = Common.ConvertToDouble(dr["GROSSAMT"]),
                        ExemptAmount = Common.ConvertToDouble(dr["EXEMPTAMT"]),
                        TaxableAmount = Common.ConvertToDouble(dr["NETAMT"])
                    });
                }
            }
            if (dr != null)
            {
                dr.Close(); dr.Dispose();
            }
            return lstReimbursement;
        }
        #endregion

        #region SaveMedicalReimbursementDetail

        //Saves the Medical Reimbursement details for the given employee

        public override bool SaveMedicalReimbursementDetail(List<MedicalReimbursement> medicalReimbursement, int comID, int monthID, int branchID, int finYear)
        {
            #region
            // Writes each reimbursement row for the month, then recomputes allowances in one
            // transaction. CommandText is set once before the loop and the loop only swaps
            // parameters, so every row goes to the same procedure until UpdateAllowance replaces
            // the text. Each row's scalar is ignored, so the commit depends only on
            // UpdateAllowance returning a positive value and on no exception being thrown.
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;
            try
            {
                #region
                cmd.CommandText = "USP_TDS_SaveMedicalReimbursement";
                foreach (MedicalReimbursement medicalreimb in medicalReimbursement)
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                    cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
                    cmd.Parameters.Add(new SqlParameter("@MEDICALREMID", medicalreimb.MedicalID));
                    cmd.Parameters.Add(new SqlParameter("@GROSS", medicalreimb.GrossAmount));
                    cmd.Parameters.Add(new SqlParameter("@RECOVERED", medicalreimb.ExemptAmount));
                    cmd.Parameters.Add(new SqlParameter("@NETAMT", medicalreimb.TaxableAmount));
                    cmd.ExecuteScalar();
                }
                success = UpdateAllowance(cmd, comID, finYear) > 0;
                if (success)
                    sqlTransaction.Commit();
                else
                {
                    success = false;
                    sqlTransaction.Rollback();
                } 
                #endregion
            }
            catch (Exception ex)
            {
                success = false;
                sqlTransaction.Rollback();
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return success;
            #endregion
        }
        #endregion

        #region SaveAccomodation

        //Saves the Accomodation details for the given employee

        public override bool SaveAccomodation(TaxComputation taxComputation, int comID ,int finYear)
        {
            #region
            // Saves the accommodation figures and recomputes allowances in one transaction. The
            // save must return a positive scalar and UpdateAllowance a positive result before
            // commit. These are the same eight values GetAccomodationDetail reads back.
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;
            try
            {
                #region
                cmd.CommandText = "USP_TDS_SaveAccomodation";

                cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                cmd.Parameters.Add(new SqlParameter("@PERKACCUNFURNISHED", taxComputation.PerkWhereAccIsUnfurnished));
                cmd.Parameters.Add(new SqlParameter("@PERKFURNISHEDVALUE", taxComputation.PerkFurnishedValue));
                cmd.Parameters.Add(new SqlParameter("@COSTOFFURNITURE", taxComputation.CostOfFurniture));
                cmd.Parameters.Add(new SqlParameter("@FURNITURERENTALS", taxComputation.FurnitureRentals));
                cmd.Parameters.Add(new SqlParameter("@PERQVALUEOFFURNITURE", taxComputation.PerquisiteValueOfFurniture));
                cmd.Parameters.Add(new SqlParameter("@PERKFURNISHEDTOTAL", taxComputation.PerkFurnishedTotal));
                cmd.Parameters.Add(new SqlParameter("@RENTPAIDBYEMP", taxComputation.RentPaidByEmployee));
                cmd.Parameters.Add(new SqlParameter("@VALUEOFPERQUISITES", taxComputation.ValueOfPerquisites));
                cmd.CommandTimeout = 300;

                success = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                if (success)
                    success = UpdateAllowance(cmd, comID, finYear) > 0;
                
                if (success)
                    sqlTransaction.Commit();
                else
                {
                    success = false;
                    sqlTransaction.Rollback();
                } 
                #endregion
            }
            catch (Exception ex)
            {
                success = false;
                sqlTransaction.Rollback();
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return success;
            #endregion
        }
        #endregion

        #region SaveTaxablePrequiste
        //Saves taxable perquisite details for the given employee

        public override bool SaveTaxablePrequiste(List<TaxablePerquisite> taxablePrequiste, int comID, int monthID, int branchID, int finYear)
        {
            #region
            // Replaces a month's taxable perquisites in one transaction. Existing rows for the
            // month are deleted with @DELETEALL false, each new row is inserted, perquisite totals
            // are recomputed per deductee, and allowances are recomputed last. Any step returning
            // zero or less rolls back everything, including the delete, and returns false at once.
            // finally still closes the connection on those early returns.
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;
            try
            {
                #region
                #region Deleting For same Month

                cmd.CommandText = "USP_TDS_DeleteTaxablePerquiste";
                cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
                cmd.Parameters.Add(new SqlParameter("@DELETEALL", false));

                cmd.ExecuteNonQuery();
                #endregion

                #region Saving the new ones

                // The delete's three parameters are cleared at the start of the first pass, so
                // none of them reach the save procedure; with an empty list they stay on cmd until
                // UpdateTaxablePerquisite clears them.
                cmd.CommandText = "USP_TDS_SaveTaxablePerquiste";
                foreach (TaxablePerquisite taxPer in taxablePrequiste)
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                    cmd.Parameters.Add(new SqlParameter("@PERKID", taxPer.PerkID));
                    cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
                    cmd.Parameters.Add(new SqlParameter("@VALUEOFPERQUISTE", taxPer.GrossAmount));
                    cmd.Parameters.Add(new SqlParameter("@AMOUNTRECOVERED", taxPer.ExemptAmount));
                    cmd.Parameters.Add(new SqlParameter("@TAXABLEAMOUNT", taxPer.TaxableAmount));

                    success = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                    if (!success)
                    {
                        sqlTransaction.Rollback();
                        return false;
                    }
                }

                #endregion
                if (success)
                {
                    // UpdateTaxablePerquisite loops over the employee's deductee ids on this same
                    // command. An employee with no ids gets 1 and passes this check.
                    success = UpdateTaxablePerquisite(cmd, comID) > 0;
                    if (!success)
                    {
                        sqlTransaction.Rollback();
                        return false;
                    }
                }
                if (success)
                {
                    success = UpdateAllowance(cmd, comID, finYear) > 0;
                    if (!success)
                    {
                        sqlTransaction.Rollback();
                        return false;
                    }
                }
                sqlTransaction.Commit(); 
                #endregion
            }
            catch (Exception ex)
            {
                success = false;
                sqlTransaction.Rollback();
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return success;
            #endregion
        }
        #endregion

        #region DeleteMedicalReimbursementDetail
        //Deletes medical reimbrusement details of the given employee
        public override bool DeleteMedicalReimbursementDetail(int comID, int monthID, int finYear)
        {
            // Removes the month's medical reimbursements, then recomputes perquisite totals and
            // allowances in one transaction. The delete's row count is ignored, so an empty month
            // still runs both recalculations and commits if they report success.
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;
            try
            {
                #region
                cmd.CommandText = "USP_TDS_DeleteMedicalReimbursement";
                cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));

                cmd.ExecuteNonQuery();
                if (success)
                    success = UpdateTaxablePerquisite(cmd, comID) > 0;
                if (success)
                    success = UpdateAllowance(cmd, comID, finYear) > 0;
                if (success)
                    sqlTransaction.Commit();
                else
                    sqlTransaction.Rollback(); 
                #endregion
            }
            catch (Exception ex)
            {
                sqlTransaction.Rollback();
                success = false;
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            return success;

        }
        #endregion

        #region DeleteTaxablePerquisite
        //Deletes taxable perquisite details of the given employee
        public override bool DeleteTaxablePerquisite(int comID, int monthID, int finYear)
        {
            // Follows the same flow as DeleteMedicalReimbursementDetail, but for perquisites, with
            // @DELETEALL true. SaveTaxablePrequiste calls the same procedure with false before
            // inserting, and the procedure decides what the flag changes.
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;
            try
            {
                cmd.CommandText = "USP_TDS_DeleteTaxablePerquiste";
                cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
                cmd.Parameters.Add(new SqlParameter("@DELETEALL", true));

                cmd.ExecuteNonQuery();
                if (success)
                    success = UpdateTaxablePerquisite(cmd, comID) > 0;
                if (success)
                    success = UpdateAllowance(cmd, comID, finYear) > 0;
                if (success)
                    sqlTransaction.Commit();
                else
                    sqlTransaction.Rollback();
            }
            catch (Exception ex)
            {
                sqlTransaction.Rollback();
                success = false;
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            return success;
        }
        #endregion
        #region GetLoanDetails
        //Gets loan details for the given parameters

        public override List<LoanNames> GetLoanDetails(int comID, int loanID, int monthID)
        {
            // Loads loan detail rows filtered by employee, loan and month. EXEMPTAMT is mapped
            // into QualifyingAmount, the same pairing SaveLoanDetail uses when it sends
            // QualifyingAmount as @EXEMPTAMT.
            List<LoanNames> loan = new List<LoanNames>();
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetLoanDetails";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@COMID", comID));
            cmd.Parameters.Add(new SqlParameter("@LOANID", loanID));
            cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));

            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                while (dr.Read())
                {
                    loan.Add(new LoanNames 
                      {LoanName=Convert.ToString(dr["NAME"]),
                       ID=Common.ConvertToInt(dr["LOANID"]),
                       LoanDetailID=Common.ConvertToInt(dr["LOANDETAILID"]),
                       GrossAmount=Common.ConvertToDouble(dr["GROSSAMT"]),
                       QualifyingAmount=Common.ConvertToDouble(dr["EXEMPTAMT"])
                    });
                }
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            return loan;
        }
        #endregion

        #region SaveLoanDetail
        //Saves loan details for the given employee

        public override bool SaveLoanDetail(int comID, LoanNames loanName, int monthID, int branchID)
        {
            #region local
            // Saves one loan detail row for the month and recomputes taxable perquisites only;
            // allowance, 80C and Chapter VI-A totals are not touched. Both LoanDetailID and the
            // loan's ID are sent, so the procedure gets the detail key together with the loan it
            // belongs to.
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;
            try
            {
                #region
                cmd.CommandText = "USP_TDS_SaveLoanDetails";
                cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cmd.Parameters.Add(new SqlParameter("@LOANDETAILID", loanName.LoanDetailID));
                cmd.Parameters.Add(new SqlParameter("@LOANID", loanName.ID));
                cmd.Parameters.Add(new SqlParameter("@GROSSAMT", loanName.GrossAmount));
                cmd.Parameters.Add(new SqlParameter("@EXEMPTAMT", loanName.QualifyingAmount));
                cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));

                success = Common.ConvertToInt(cmd.ExecuteScalar()) > 0;

                if (success)
                    success = UpdateTaxablePerquisite(cmd, comID) > 0;

                if (success)
                    sqlTransaction.Commit();
                else
                    sqlTransaction.Rollback(); 
                #endregion
            }
            catch (Exception ex)
            {
                sqlTransaction.Rollback();
                success = false;
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            return success;
            #endregion
        }
        #endregion

        #region DeleteLoanDetail
        //Deletes loan detail for the given parameters

        public override bool DeleteLoanDetail(int comID, int loanDetailID, int monthID)
        {
            #region local
            // Deletes one loan detail for the month. The delete must return a positive scalar, and
            // perquisite totals are then recomputed before commit. A zero result at either step
            // rolls back and returns false.
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;
            try
            {
                #region
                cmd.CommandText = "USP_TDS_DeleteLoanDetails";
                cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
                cmd.Parameters.Add(new SqlParameter("@LOANDETAILID", loanDetailID));

                success = Common.ConvertToInt(cmd.ExecuteScalar()) > 0;

                if (success)
                    success = UpdateTaxablePerquisite(cmd, comID) > 0;

                if (success)
                    sqlTransaction.Commit();
                else
                    sqlTransaction.Rollback(); 
                #endregion
            }
            catch (Exception ex)
            {
                sqlTransaction.Rollback();
                success = false;
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            return success;
            #endregion
        }
        #endregion

        #region UpdateTaxablePerquisite
        //Updates taxable perquisite details
        public override int UpdateTaxablePerquisite(SqlCommand cmd, int comID)
        {
            // Follows the same loop rule as UpdateOtherIncome: one call per deductee id, result
            // starting at 1, a break only on a negative value, and the last value returned. With
            // ids 5 and 9 giving results 1 then 0, the method returns 0 and the caller rolls back.
            // With no ids it returns 1.
            int result = 1;
            List<int> lstDeducteeIDs = GetDeducteeIDBasedOnCOMID(comID);

            try
            {
                foreach (int deducteeID in lstDeducteeIDs)
                {
                    cmd.CommandText = "USP_TDS_UpdateTaxablePerquiste";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                    cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
                    result = Convert.ToInt32(cmd.ExecuteScalar());
                    if (result < 0)
                    {
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                result = -1;
            }
            return result;
        }
        #endregion

        #region UpdateHRAExemptionAmount
        //Updates HRA exemption amount for all employees irrespective of monthity.

        public override bool UpdateHRAExemptionAmount(SqlCommand cmd, int comID)
        {
            // Runs on the caller's command after clearing its parameters and leaves the
            // transaction to the caller. An exception is caught and reported as false. The
            // affected-row count is not checked.
            bool success = true;
            try
            {
                cmd.Parameters.Clear();
                cmd.CommandText = "USP_TDS_UpdateHRAExemptionAmount";
                cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                success = false;
            }
            return success;
        }
        #endregion


        #region SaveEmployeeTransfer
        //This is used to swith the employee from one branch to another.
        public override bool SaveEmployeeTransfer(int deducteeID, int branchID, int finYear)
        {
            // Moves one deductee to branchID for finYear in a single transaction. The procedure's
            // scalar must be positive for the transaction to commit, and no recalculation helper
            // runs afterwards.
            bool status = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlTransaction sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction=sqlTransaction;
            try
            {
                cmd.CommandText = "USP_TDS_TransferEmployee";
                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cmd.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
                // On an exception the transaction is rolled back and false is returned.
                status = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                if (status)
                    sqlTransaction.Commit();
                else
                    sqlTransaction.Rollback();
            }
            catch (Exception ex)
            {
                sqlTransaction.Rollback();
                status = false;
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            return status;
        }

        #endregion

        #region SaveEmployeeLinkToTc
        //Links the given employees belonging to different branches reference to the given TC.
        public override bool SaveEmployeeLinkToTc(string referenceNos)
        {
            // referenceNos travels as one string, and USP_TDS_SaveEmployeeLinkToTc splits it into
            // individual reference numbers. Any exception is reported as false.
            DbCommand cmd = null;
            bool success = true;
            try
            { 
                cmd = new SqlCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "USP_TDS_SaveEmployeeLinkToTc";
                cmd.Parameters.Add(new SqlParameter("@REFERENCENOS", referenceNos));
                DB.ExecuteNonQuery(cmd);
            }
            catch
            {
                success = false;
            }
            finally
            {
                cmd.Dispose();
            }
            return success;
        }
        #endregion

        #region GetAllEmpworkMonths
        //Gets all employee work months information associated with the given branch codes.
        public override DataTable GetAllEmpworkMonths(string branchcodes)
        {
            // branchcodes is passed as a single string parameter that the procedure interprets.
            // The first table of the result is returned, and the command is disposed by the using
            // block.
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllEmpworkMonths"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES" , branchcodes));
                DataSet dataSet = DB.GetDataSet(cmd);
                return dataSet.Tables[0];
            }
        }
        #endregion

        #region GetAllMonthSalaryDetailsforUpdate
        //Gets all salary details for the given employee reference numbers and branchcodes
        public override DataTable GetAllMonthSalaryDetailsforUpdate(string branchcodes, int monthID, string empNos)
        {
            // Branch codes and reference numbers are each sent as a single string, together with
            // the month; the first result table is returned unchanged.
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllMonthSalaryDetailsforUpdate"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchcodes));
                cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
                cmd.Parameters.Add(new SqlParameter("@REFERENCENOS", empNos));
                DataSet dataSet = DB.GetDataSet(cmd);
                return dataSet.Tables[0];
            }
        }
        #endregion

        #region GetAllSalDetailsTable
        //Get salary details for the given employee interms of monthid, employee reference no and branch code.
        public override DataTable GetAllSalDetailsTable(string branchcodes, int monthID, string empNos)
        {
            // Same parameters as GetAllMonthSalaryDetailsforUpdate but a different procedure, so
            // the returned columns are whatever USP_TDS_GetAllSalDetailsTable selects.
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllSalDetailsTable"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchcodes));
                cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
                cmd.Parameters.Add(new SqlParameter("@REFERENCENOS", empNos));
                DataSet dataSet = DB.GetDataSet(cmd);
                return dataSet.Tables[0];
            }
        }
        #endregion

        #region GetMaxCOMID
        //Gets the maximum COMID from the database.

        public override int GetMaxCOMID()
        {
            // The procedure's scalar is returned as an int, and the command is disposed when the
            // method returns.
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetMaxCOMID"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                return Convert.ToInt32(DB.ExecuteScalar(cmd));
            }
        } 
        #endregion

        #region UpdateSalaryDetails
        //Update salary details from one table to another.  

        public override bool UpdateSalaryDetails(DataTable srcTable, DataTable destTable)
        {
            // Copies gross amounts from srcTable into matching destTable rows and writes the
            // changed rows back through USP_TDS_UpdateSalaryDetail in one transaction. Rows match
            // on month, employee, salary head and branch. For each match the exempt and net
            // amounts are recomputed. destTable needs the four key columns, SALDETAILID, GROSSAMT1
            // to GROSSAMT3, RECOVERYAMT, EXEMPTAMT and NETAMT. srcTable needs the keys plus
            // GrossAmount1 and ExemptAmount.
            bool status = true;
            SqlTransaction sqltransaction;
            SqlConnection dbConnection = DB.Connection as SqlConnection;
            dbConnection.Open();

            // BeginTransaction with no isolation level uses SQL Server's default, ReadCommitted,
            // unlike the ReadUncommitted transactions elsewhere in this class.
            sqltransaction = dbConnection.BeginTransaction();
            try
            {
               
                SqlDataAdapter sqlDataAdapter=new SqlDataAdapter();
                sqlDataAdapter.UpdateCommand = new SqlCommand("USP_TDS_UpdateSalaryDetail", dbConnection);
                sqlDataAdapter.UpdateCommand.Transaction = sqltransaction;
                sqlDataAdapter.UpdateCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter Id = sqlDataAdapter.UpdateCommand.Parameters.Add("@SALDETAILID", SqlDbType.Int);
                Id.SourceColumn = "SALDETAILID";
                SqlParameter monthId = sqlDataAdapter.UpdateCommand.Parameters.Add("@MONTHID", SqlDbType.Int);
                monthId.SourceColumn = "MONTHID";
                SqlParameter empId = sqlDataAdapter.UpdateCommand.Parameters.Add("@COMID", SqlDbType.Int);
                empId.SourceColumn = "COMID";
                SqlParameter salaryHeadId = sqlDataAdapter.UpdateCommand.Parameters.Add("@SALARYHEADID", SqlDbType.Int);
                salaryHeadId.SourceColumn = "SALARYHEADID";
                SqlParameter grossAmount = sqlDataAdapter.UpdateCommand.Parameters.Add("@GROSSAMOUNT1", SqlDbType.Decimal);
                grossAmount.SourceColumn = "GROSSAMT1";
                SqlParameter exemptAmt = sqlDataAdapter.UpdateCommand.Parameters.Add("@EXEMPTAMT", SqlDbType.Decimal);
                exemptAmt.SourceColumn = "EXEMPTAMT";
                SqlParameter netAmt = sqlDataAdapter.UpdateCommand.Parameters.Add("@NETAMT", SqlDbType.Decimal);
                netAmt.SourceColumn = "NETAMT";

                // The four key parameters read the Original row version, so the procedure locates
                // each row by the values it had when loaded. @GROSSAMOUNT1, @EXEMPTAMT and @NETAMT
                // keep the default Current version and carry the recomputed values.
                Id.SourceVersion = DataRowVersion.Original;
                monthId.SourceVersion = DataRowVersion.Original;
                empId.SourceVersion = DataRowVersion.Original;
                salaryHeadId.SourceVersion = DataRowVersion.Original;
                int index = 0;
                foreach (DataRow row in srcTable.Rows)
                {
                    // Matching resumes after the last matched destination row, so both tables
                    // must be sorted on the same key. A source row with no match leaves index
                    // where it was, so later source rows can still match.
                    int pos = index;
                    // Trace: with destTable rows A, B, C, D and source rows matching B then D, the
                    // first search starts at index 0, examines A and B, and sets index to 2. The
                    // second search starts at C, examines C and D, and sets index to 4.
                    foreach (DataRow item in destTable.AsEnumerable().Skip(index).Select(item => item))
                    {
                        // pos counts every row examined; index moves past a row only when it
                        // matches, so a matched row is never visited again.
                        pos++;
                        if (Convert.ToInt32(item["MONTHID"]) == Convert.ToInt32(row["MONTHID"]) &&
                            Convert.ToInt32(item["COMID"]) == Convert.ToInt32(row["COMID"]) &&
                            Convert.ToInt32(item["SALARYHEADID"]) == Convert.ToInt32(row["SALARYHEADID"]) &&
                            Convert.ToInt32(item["BRANCHID"]) == Convert.ToInt32(row["BRANCHID"]))
                        {
                            index = pos;
                            // The exempt amount is the smaller of the source ExemptAmount and the
                            // row's total after recovery, where the total is srcTable's
                            // GrossAmount1 plus GrossAmt2 and GrossAmt3, minus RECOVERYAMT. For
                            // example, 10000 + 2000 + 0 - 500 = 11500 against an ExemptAmount of
                            // 3000 gives 3000; against 20000 it gives 11500. Names such as
                            // GrossAmt2 resolve to GROSSAMT2, because DataTable column lookup
                            // falls back to a case-insensitive match.
                            double recExeAmt = (Common.ConvertToDouble(row["GrossAmount1"]) + Common.ConvertToDouble(item["GrossAmt2"]) + Common.ConvertToDouble(item["GrossAmt3"])) - Common.ConvertToDouble(item["RECOVERYAMT"])>Common.ConvertToDouble(row["ExemptAmount"])?Common.ConvertToDouble(row["ExemptAmount"]):Common.ConvertToDouble(row["GrossAmount1"]) + Common.ConvertToDouble(item["GrossAmt2"]) + Common.ConvertToDouble(item["GrossAmt3"]) - Common.ConvertToDouble(item["RECOVERYAMT"]);
                            item["GROSSAMT1"] = row["GrossAmount1"];
                            item["EXEMPTAMT"] = recExeAmt;
                            // Net is the same total minus the exempt amount: 11500 - 3000 = 8500
                            // in the first example, and 11500 - 11500 = 0 when the whole total is
                            // exempt.
                            item["NETAMT"] = (Convert.ToDouble(row["GrossAmount1"]) + Convert.ToDouble(item["GrossAmt2"]) + Convert.ToDouble(item["GrossAmt3"])) - Convert.ToDouble(item["RECOVERYAMT"]) - recExeAmt;
                            break;
                        }
                    }
                }
                // Update sends only rows whose RowState is Modified through UpdateCommand and
                // skips unchanged rows. No InsertCommand or DeleteCommand is set, so an Added or
                // Deleted row in destTable makes Update throw. That exception lands in the catch
                // below, which rolls back.
                sqlDataAdapter.Update(destTable);
                sqltransaction.Commit();
            }
            catch (Exception ex)
            {
                status = false;
                sqltransaction.Rollback();
            }
            finally
            {
                // Only an open connection is closed and disposed here; after a commit or a
                // rollback the connection is still open, so this runs on both paths.
                if (dbConnection != null && dbConnection.State == ConnectionState.Open)
                {
                    dbConnection.Close();
                    dbConnection.Dispose();
                }
            }
            return status;
        } 
        #endregion

        #region UpdateFinalSalaryDetail

        //Updates final salary details like total income tax deducted, taxable income amount.
        public override bool UpdateFinalSalaryDetail(int monthID)
        {
            // Runs the month-end recalculation for monthID in one ReadCommitted transaction with a
            // 900-second timeout. The connection is disposed as well as closed in finally.
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
          
            // There is no catch. An exception propagates with the transaction uncommitted, and the
            // connection is closed in finally, which rolls it back. success is always true when
            // the method returns.
            SqlTransaction sqlTransaction = conn.BeginTransaction();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = conn;
            cmd.Transaction = sqlTransaction;
            bool success = true;

            cmd.CommandText = "USP_TDS_UpdateFinalSalaryDetails";
            cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
            cmd.CommandTimeout = 900;
            try
            {
                cmd.ExecuteNonQuery();
                sqlTransaction.Commit();
            }
            finally
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                }
            }
           
            return success;

        }
        #endregion

        #region GetSection16DetailsTable
        //Gets all Section16 details like gross amt1,gross amt2 for each employee for the given month

        public override DataTable GetSection16DetailsTable(string branchcodes, int monthID, string refNos)
        {
              using (DbCommand cmd = new SqlCommand("USP_TDS_Getsection16Detailstable"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchcodes));
                cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
                cmd.Parameters.Add(new SqlParameter("@REFNOS", refNos));
                DataSet dataSet = DB.GetDataSet(cmd);
                return dataSet.Tables[0];
            }
        }
        #endregion

        #region GetSec16Details
        //Gets all the section16 details terms of branch code and monthid.

        public override DataTable GetSec16Details(string branchcodes, int month)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetSec16Details"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchcodes));
                cmd.Parameters.Add(new SqlParameter("@MONTHID", month));
                DataSet dataSet = DB.GetDataSet(cmd);
                return dataSet.Tables[0];
            }
        }
        #endregion

        #region UpdateSection16Details
        //Update Section16 details from one table to another.  

        public override bool UpdateSection16Details(DataTable srcTable, DataTable destTable)
        {
            // Copies GROSSAMT1 from srcTable to the destTable row with the same SECTION16DETID,
            // then writes changed rows through USP_TDS_UpdateSection16Details in one transaction.
            // Unlike UpdateSalaryDetails, each source row scans destTable from the start, so row
            // order does not matter. The work grows with the product of the two sizes: 500 rows
            // against 500 can take up to 250,000 comparisons.
            bool status = true;
            SqlTransaction sqltransaction;
            SqlConnection dbConnection = DB.Connection as SqlConnection;
            dbConnection.Open();

            sqltransaction = dbConnection.BeginTransaction();
            try
            {

                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter();
                sqlDataAdapter.UpdateCommand = new SqlCommand("USP_TDS_UpdateSection16Details", dbConnection);
                sqlDataAdapter.UpdateCommand.Transaction = sqltransaction;
                sqlDataAdapter.UpdateCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter Id = sqlDataAdapter.UpdateCommand.Parameters.Add("@SECTION16DETID", SqlDbType.Int);
                Id.SourceColumn = "SECTION16DETID";
                SqlParameter grossAmount = sqlDataAdapter.UpdateCommand.Parameters.Add("@GROSSAMT1", SqlDbType.Decimal);
                grossAmount.SourceColumn = "GROSSAMT1";
 
                // SECTION16DETID is read from the Original version as the key; @GROSSAMT1 carries
                // the Current, copied value.
                Id.SourceVersion = DataRowVersion.Original;
                foreach (DataRow row in srcTable.Rows)
                {
                    foreach (DataRow item in destTable.Rows)
                    {
                        if (Convert.ToInt32(item["SECTION16DETID"]) == Convert.ToInt32(row["SECTION16DETID"]))
                        {
                            item["GROSSAMT1"] = row["GROSSAMT1"];
                            break;
                        }
                    }
                }
                // Only Modified rows reach the procedure; destTable rows with no source match keep
                // their previous state and are not sent unless they were already modified.
                sqlDataAdapter.Update(destTable);
                sqltransaction.Commit();
            }
            catch (Exception ex)
            {
                status = false;
                sqltransaction.Rollback();
            }
            finally
            {
                if (dbConnection != null && dbConnection.State == ConnectionState.Open)
                {
                    dbConnection.Close();
                    dbConnection.Dispose();
                }
            }
            return status;
        }
        #endregion

        #region GetExistingSection16Details
        //Gets all existing section16 details.
        #endregion
     

        #region GetExistingSection16Details

        public override DataTable GetExistingSection16Details(string branchcodes, int monthID, string refNos)
        {
            // Takes the same branch-code, month and reference-number arguments as
            // GetSection16DetailsTable and returns the first result table of
            // USP_TDS_GetExistingSection16Details.
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetExistingSection16Details"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchcodes));
                cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
                cmd.Parameters.Add(new SqlParameter("@REFNOS", refNos));
                DataSet dataSet = DB.GetDataSet(cmd);
                return dataSet.Tables[0];
            }
        }
        #endregion

        #region GetEmployeeTransferData

        /// <summary>
        /// The reference numbers go to the procedure as one string, and the first result table is
        /// returned.
        /// </summary>
        public override DataTable GetEmployeeTransferData(string refNos)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_Getemployeetransferdata"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@REFERENCENOS", refNos));
                DataSet dataSet = DB.GetDataSet(cmd);
                return dataSet.Tables[0];
            }
        }
        #endregion

        #region GetComIDData
        //Gets the COMID for every employee with the given reference nos.

        public override DataTable GetComIDData(string refNos)
        {
            // Sends the reference numbers as one string and returns the procedure's first table of
            // employee ids.
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetComIDData"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@REFERENCENOS", refNos));
                DataSet dataSet = DB.GetDataSet(cmd);
                return dataSet.Tables[0];
            }
        }
        #endregion

        #region GetDeductorState
        //Gets the details of State belonging to the given branchcodes for the given quarter.

        public override Dictionary<string, int> GetDeductorState(string branchcodes, short quarter)
        {
            // Builds a map from branch code to state id for the quarter. Dictionary.Add throws
            // ArgumentException when the same BRANCHCODE appears twice, so the procedure must
            // return each branch once. An empty dictionary, not null, is returned when there are
            // no rows or no reader.
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetDeductorDetails"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchcodes));
                cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                // The reader is closed once all rows are read. The command is disposed by the
                // using block.
                DbDataReader dr = DB.GetDataReader(cmd);
                Dictionary<string, int> lst = new Dictionary<string, int>();
                if (dr != null)
                {
                    while (dr.Read())
                    {
                        lst.Add(dr["BRANCHCODE"].ToString(), Convert.ToInt32(dr["STATEID"]));
                    }
                    dr.Close();
                    dr.Dispose();
                }
                return lst;
            }
        }
        #endregion

        #region GetAllEmpCOMID
        //Gets COMID from the given employee reference numbers

        public override DataTable GetAllEmpCOMID(string refNos)
        {
            // Reference numbers are sent as a single string, and the first result table is
            // returned.
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllEmpCOMID"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@REFERENCENOS", refNos));
                DataSet dataSet = DB.GetDataSet(cmd);
                return dataSet.Tables[0];
            }
        }
        #endregion


        #region GetExistSalEmpTable

        /// <summary>
        /// Reference numbers and salary head ids are each sent as one string, together with the
        /// month id; the procedure interprets both lists.
        /// </summary>
        public override DataTable GetExistSalEmpTable(string refNos, string salHeadIDs, int monthID)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetExistSalEmpTable"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@REFERENCENOS", refNos));
                cmd.Parameters.Add(new SqlParameter("@SALHEADIDS", salHeadIDs));
                cmd.Parameters.Add(new SqlParameter("@MONTHID",monthID));
                DataSet dataSet = DB.GetDataSet(cmd);
                return dataSet.Tables[0];
            }
        }
        #endregion

        #region UpdateHRAExemptionAmount
        //Update HRA Exemption amount for the given employees based on COMIDS and monthid.

        public override bool UpdateHRAExemptionAmount(string comIDs,int monthID)
        {
            // comIDs is one string covering several employees, which the procedure splits.
            // Exceptions are caught and returned as false, and the affected-row count is not
            // checked.
            bool status = true;
            using (DbCommand cmd = new SqlCommand("USP_TDS_UpdateHRAExeAmount"))
            {
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@COMIDS", comIDs));
                    cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
                    DB.ExecuteNonQuery(cmd);
                }
                catch
                {
                    status = false;                  
                   
                }
                return status;
            }
        }
        #endregion

        #region GetEmployeeDetail

        //Gets EmployeeDetails like branchid and Employment from and to from the table with the given reference nos.

        public override DataTable GetEmployeeDetail(string refNos)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetEmployeeDet"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@REFERENCENOS", refNos));
                DataSet dataSet = DB.GetDataSet(cmd);
                return dataSet.Tables[0];
            }
        }
        #endregion

        #region SetEmployeeTransferFlag

        //Sets the branch id flag with the comIDS.The corresponding employee is set to the branchid associated with the branchid flag.
        
        public override bool SetEmployeeTransferFlag(int branchID, string comIDs)
        {
            // Sends the branch id with a string of employee ids in one call; any exception is
            // reported as false.
            bool status = true;
            using (DbCommand cmd = new SqlCommand("USP_TDS_SetEmployeeTransferFlag"))
            {
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                    cmd.Parameters.Add(new SqlParameter("@COMIDS", comIDs));
                    DB.ExecuteNonQuery(cmd);
                }
                catch
                {
                    status = false;

                }
                return status;
            }
        }
        #endregion
        #region Update80CDetailsPayFile
        //Update80C Details.

        public override bool Update80CDetailsPayFile(int comID, int branchID)
        {
            // Runs the pay-file 80C update for one employee and branch through DB; exceptions
            // become false and the row count is ignored.
            bool status = true;
            using (DbCommand cmd = new SqlCommand("USP_TDS_Update80CDetailsPayFile"))
            {
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                    cmd.Parameters.Add(new SqlParameter("@COMID", comID));
                    DB.ExecuteNonQuery(cmd);
                }
                catch
                {
                    status = false;

                }
                return status;
            }
        }
        #endregion
        #region SaveChapterVIADetailsPayFile

        //Saves chapterVIA details from the pay file for the given monthID.

        public override bool SaveChapterVIADetailsPayFile(int monthID)
        {
            // Runs the pay-file Chapter VI-A save for the month through DB; only an exception
            // makes it return false.
            bool status = true;
            using (DbCommand cmd = new SqlCommand("USP_TDS_SaveChapterVIADetailsPayFile"))
            {
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
                    DB.ExecuteNonQuery(cmd);
                }
                catch
                {
                    status = false;

                }
                return status;
            }
        }
        #endregion

        #region GetEmployeesforUpdate

        /// <summary>
        /// Branch codes and reference numbers are each sent as one string, and the first table of
        /// the result is returned directly.
        /// </summary>
        public override DataTable GetEmployeesforUpdate(string branchCodes, string referenceNos)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetEmployeesforUpdate"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
                cmd.Parameters.Add(new SqlParameter("@REFNOS", referenceNos));
                return DB.GetDataSet(cmd).Tables[0];
            }
        }
        #endregion

        #region UpdateExistingDeductees
        //Update employee details from one table to another.  

        public override bool UpdateExistingDeductees(DataTable srcTable, DataTable destTable)
        {
            // Copies name, designation, employment dates and gender from srcTable into destTable
            // rows matched on branch and reference number, then writes Modified rows through
            // USP_TDS_UpdateEmployeeSB. It uses the same forward-only index as
            // UpdateSalaryDetails. No transaction is used and nothing is caught: status is true
            // whenever the method returns, and an exception reaches the caller.
            bool status = true;
            SqlConnection dbConnection = DB.Connection as SqlConnection;

            SqlDataAdapter sqlDataAdapter = new SqlDataAdapter();
            // The command gets the connection without opening it; DataAdapter.Update opens a
            // closed connection itself and closes it again when it finishes.
            sqlDataAdapter.UpdateCommand = new SqlCommand("USP_TDS_UpdateEmployeeSB", dbConnection);
            sqlDataAdapter.UpdateCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter branch = sqlDataAdapter.UpdateCommand.Parameters.Add("@BRANCHID", SqlDbType.Int);
            branch.SourceColumn = "BRANCHID";
            SqlParameter name = sqlDataAdapter.UpdateCommand.Parameters.Add("@NAME", SqlDbType.VarChar);
            name.SourceColumn = "NAME";
            SqlParameter refNo = sqlDataAdapter.UpdateCommand.Parameters.Add("@REFERENCENO", SqlDbType.VarChar);
            refNo.SourceColumn = "REFERENCENO";
            SqlParameter desgn = sqlDataAdapter.UpdateCommand.Parameters.Add("@DESIGNATION", SqlDbType.VarChar);
            desgn.SourceColumn = "DESIGNATION";
            SqlParameter gender = sqlDataAdapter.UpdateCommand.Parameters.Add("@GENDER", SqlDbType.Int);
            gender.SourceColumn = "GENDER";
            SqlParameter empFrom = sqlDataAdapter.UpdateCommand.Parameters.Add("@EMPLOYMENTFROM", SqlDbType.DateTime);
            empFrom.SourceColumn = "EMPLOYMENTFROM";
            SqlParameter empTo = sqlDataAdapter.UpdateCommand.Parameters.Add("@EMPLOYMENTTO", SqlDbType.DateTime);
            empTo.SourceColumn = "EMPLOYMENTTO";


            // BRANCHID and REFERENCENO are sent from the Original version, so they identify the
            // row as loaded. The other five parameters carry the Current, copied values.
            branch.SourceVersion = DataRowVersion.Original;
            refNo.SourceVersion = DataRowVersion.Original;
            int index = 0;
            foreach (DataRow row in srcTable.Rows)
            {
                int pos = index;
                foreach (DataRow item in destTable.AsEnumerable().Skip(index).Select(item => item))
                {
                    pos++;
                    // REFERENCENO is compared as a string with ==, an exact ordinal match, so
                    // values that differ only in letter case do not match. The index trace from
                    // UpdateSalaryDetails applies here as well: each match moves the next search
                    // past the matched row.
                    if (Convert.ToInt32(item["BRANCHID"]) == Convert.ToInt32(row["BRANCHID"]) && item["REFERENCENO"].ToString() == row["REFERENCENO"].ToString())
                    {
                        index = pos;
                        item["NAME"] = Convert.ToString(row["NAME"]);
                        item["DESIGNATION"] = Convert.ToString(row["DESIGNATION"]);
                        // Convert.ToDateTime throws on DBNull, so every matched source row must
                        // have both employment dates, and GENDER must be non-null for
                        // Convert.ToInt32.
                        item["EMPLOYMENTFROM"] = Convert.ToDateTime(row["EMPLOYMENTFROM"]);
                        item["EMPLOYMENTTO"] = Convert.ToDateTime(row["EMPLOYMENTTO"]);
                        item["GENDER"] = Convert.ToInt32(row["GENDER"]);
                        break;
                    }
                }
            }
            sqlDataAdapter.Update(destTable);
            return status;
        }
        #endregion

        #region UpdateSalaryFromPrevEmp
        //Updating the salary from which the employee is transferred to next branchid.

        public override bool UpdateSalaryFromPrevEmp(int monthID)
        {
            // Exceptions are not caught, so the method returns true whenever ExecuteNonQuery
            // completes and otherwise throws.
            bool success = true;
            using (DbCommand cmd = new SqlCommand("USP_TDS_UpdateSalaryFromPrevEmp"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
                DB.ExecuteNonQuery(cmd);
               
                return success;
            }

        }
        #endregion

        #region DeleteExistingSalary

        public override void DeleteExistingSalary(int branchID, int monthID, string refNos)
        {
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandText = "USP_TDS_DeleteExistingSalary";
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@MONTHID", monthID));
            dbCommand.Parameters.Add(new SqlParameter("@REFNO", refNos));
            DB.ExecuteNonQuery(dbCommand);
        }
        #endregion

        #region IsDataExists
        //Checks whether the given monthid has data related to sal detail or taxable perqusitie or other income or other income details.

        public override int IsDataExists(int monthID)
        {
            // Returns the procedure's scalar converted by Common.ConvertToInt; the value's meaning
            // is decided by USP_TDS_IsDataExists for the month.
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_IsDataExists";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@MONTHID", monthID));
            return Common.ConvertToInt(DB.ExecuteScalar(cmd));
        }
        #endregion

        #region UpdateDeducteeMaster
        //From the text read the data to update in the ded_deductee_m table.

        public override void UpdateDeducteeMaster(string textToUpdate)
        {
            // The whole text is sent as @EMPDATA, and USP_TDS_UpdateSalaryDedcutee parses it.
            // Exceptions reach the caller.
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_UpdateSalaryDedcutee";
            cmd.Parameters.Add(new SqlParameter("@EMPDATA", textToUpdate));
            DB.ExecuteNonQuery(cmd);
        }
        #endregion

        #region UpdateExistingSalary

        public override void UpdateExistingSalary(string textToUpdate)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_UpdateExistingSalary";
            cmd.Parameters.Add(new SqlParameter("@SALDATA", textToUpdate));
            DB.ExecuteNonQuery(cmd);
        }
        #endregion

        /// <summary>
        /// Recalculates accommodation for the employees in selectedItems within one ReadUncommitted
        /// transaction, with a 900-second timeout.
        /// </summary>
        public override bool UpdateAccomodation(string selectedItems)
        {
            bool success = true;           
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandTimeout = 900;
            cmd.CommandType = CommandType.StoredProcedure;
            SqlTransaction sqlTransaction = null;

            sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            cmd.Transaction = sqlTransaction;

            cmd.CommandText = "USP_TDS_UpdateAccomodation";
            cmd.Parameters.Add(new SqlParameter("@COMIDS", selectedItems));
            // A failure leaves the transaction uncommitted and the exception reaches the caller.
            // The connection is closed in finally, which rolls the transaction back.
            try
            {
                cmd.ExecuteNonQuery();
                sqlTransaction.Commit();
            }
            finally
            {
            if (conn.State != ConnectionState.Closed)
                conn.Close();            
            }
            return success;
        }

        #region UpdateSalary

        /// <summary>
        /// Has the same shape as UpdateAccomodation, for USP_TDS_RecalculateSalary with finYear
        /// added. Open sits inside the try here, so a failure to open also ends in the catch.
        /// </summary>
        public override bool UpdateSalary(string selectedItems,int finYear)
        {
            bool success = true;
            SqlConnection conn = DB.Connection as SqlConnection;
            try
            {
                // After an exception, false is returned and the connection is closed, which
                // rolls back the transaction.
                conn.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandTimeout = 900;
                cmd.CommandType = CommandType.StoredProcedure;
                SqlTransaction sqlTransaction = null;

                sqlTransaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
                cmd.Transaction = sqlTransaction;

                cmd.CommandText = "USP_TDS_RecalculateSalary";
                cmd.Parameters.Add(new SqlParameter("@COMIDS", selectedItems));
                cmd.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
                cmd.ExecuteNonQuery();
                sqlTransaction.Commit();
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            catch(Exception)
            {
                success = false;
                if (conn != null && conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            return success;
        }
        #endregion

        /// <summary>
        /// Stores a request for the employee and returns the procedure's scalar converted by
        /// Common.ConvertToBoolean.
        /// </summary>
        public override bool UpdateTaxComputationRequest(int comID)
        {
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandText = "USP_TDS_SaveTCInfo";
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.Parameters.Add(new SqlParameter("@COMID", comID));
            return Common.ConvertToBoolean(DB.ExecuteScalar(dbCommand));
        }

        /// <summary>
        /// Reads the employee's request status as a boolean through Common.ConvertToBoolean, with
        /// the timeout raised to 300 seconds.
        /// </summary>
        public override bool GetTaxComputationRequestStatus(int comID)
        {
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandText = "USP_TDS_GetTCInfo";
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.Parameters.Add(new SqlParameter("@COMID", comID));
            dbCommand.CommandTimeout = 300;
            return Common.ConvertToBoolean(DB.ExecuteScalar(dbCommand));
        }

        /// <summary>
        /// Returns the first table of request statuses for all employees; the timeout is raised to
        /// 900 seconds.
        /// </summary>
        public override System.Data.DataTable GetTaxComputationRequestStatusAll()
        {
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandText = "USP_TDS_GetTCInfoAll";
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandTimeout = 900;
            DataSet dataSet = DB.GetDataSet(dbCommand);
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Sends a string of employee ids in one call and ignores the scalar; exceptions reach the
        /// caller.
        /// </summary>
        public override void UpdateTaxComputationRequestAll(string comIDs)
        {
            DbCommand dbCommand = new SqlCommand();
            dbCommand.CommandText = "USP_TDS_SaveTCInfoAll";
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.Parameters.Add(new SqlParameter("@COMIDS", comIDs));
            DB.ExecuteScalar(dbCommand);
        }
    }
}
