/*
 * Writes imported salary, employee and deduction records and challan CIN details to SQL Server
 * through stored procedures, and reads the lookup tables, counts and challan rows the import works
 * against. The batch writers open the connection held in DB.Connection and start one transaction.
 * They reuse one command for every item and commit only after the whole list has gone through. An
 * exception after the transaction starts rolls everything back and becomes a false return. The CIN
 * and deduction updaters first read the current rows through the matching Get method, copy values
 * from the caller's table onto rows with equal keys, then push the edited rows back through a
 * SqlDataAdapter. The single-call readers pass a built command to DB.GetDataSet, DB.ExecuteScalar,
 * DB.ExecuteNonQuery or DB.GetDataReader and return the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects.Customization;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Every method builds its own stored-procedure command, and the batch methods keep their
    /// connection and transaction in locals for the length of one call.
    /// </summary>
    public class SQLF007_Import:F007_ImportDAO
    {
        /// <summary>
        /// Saves each salary record and then replaces its Section 16, Section 10 and Chapter VIA
        /// child rows, all in one transaction. Returns true only when every record, every child
        /// call and the commit succeed; otherwise it returns false after rollback. An empty list
        /// commits an empty transaction and returns true.
        /// </summary>
        public override bool ImportSalary(List<ImportExportSalary> salaryDetails)
        {
            // If DB.Connection is not a SqlConnection, the as cast yields null and Open throws
            // here. That is outside the try, so the exception reaches the caller instead of
            // becoming false.
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();

            // Every command below is bound to this transaction, so one failing record undoes the
            // records already saved in this call.
            SqlTransaction tx = conn.BeginTransaction(IsolationLevel.ReadUncommitted);

            int iSalaryDetailID;

            bool success = false;
            try
            {
                // One command is reused for every procedure call in the batch; only CommandText
                // and the parameters change, so each call must clear the previous parameters
                // first.
                SqlCommand cmd = new SqlCommand();

                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Connection = conn;
                cmd.Transaction = tx;

                foreach (ImportExportSalary obj in salaryDetails)
                {
                    // Parameters left from the previous record's child calls would otherwise be
                    // sent along with the salary parameters, and the procedure would receive
                    // arguments it does not declare.
                    cmd.Parameters.Clear();

                    cmd.Parameters.Clear();

                    cmd.CommandText = "USP_TDS_SaveSalaryDetails";

                    // The salary detail ID goes in as the item holds it; the procedure's scalar
                    // result, not this value, becomes the parent ID for the child rows.
                    cmd.Parameters.Add("@SALARYDETAILID", SqlDbType.Int).Value = obj.salaryDetails.SalaryDetailID;
                    // obj.employee must be a Deductee; any other type throws InvalidCastException,
                    // which rolls back the whole batch. A null salaryDetails likewise throws and
                    // rolls back.
                    cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = ((Deductee)obj.employee).DeducteeID;
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = obj.salaryDetails.BranchID;
                    cmd.Parameters.Add("@BASICSALARY",SqlDbType.Decimal).Value= obj.salaryDetails.BasicSalary;
                    cmd.Parameters.Add("@TAXABLEALLOWANCE", SqlDbType.Decimal).Value = obj.salaryDetails.TaxableAllowance;
                    cmd.Parameters.Add("@PERKACCUNFURNISHED", SqlDbType.Decimal).Value = obj.salaryDetails.PerkWhereAccIsUnfurnished;                    
                    cmd.Parameters.Add("@PERKFURNISHEDVALUE", SqlDbType.Decimal).Value = obj.salaryDetails.PerkFurnishedValue;
                    cmd.Parameters.Add("@COSTOFFURNITURE", SqlDbType.Decimal).Value = obj.salaryDetails.CostOfFurniture;
                    cmd.Parameters.Add("@FURNITURERENTALS", SqlDbType.Decimal).Value = obj.salaryDetails.FurnitureRentals;
                    cmd.Parameters.Add("@PERQVALUEOFFURNITURE", SqlDbType.Decimal).Value = obj.salaryDetails.PerquisiteValueOfFurniture;
                    cmd.Parameters.Add("@PERKFURNISHEDTOTAL", SqlDbType.Decimal).Value = obj.salaryDetails.PerkFurnishedTotal;
                    cmd.Parameters.Add("@RENTPAIDBYEMP", SqlDbType.Decimal).Value = obj.salaryDetails.RentPaidByEmployee;
                    cmd.Parameters.Add("@VALUEOFPERQUISITES", SqlDbType.Decimal).Value = obj.salaryDetails.ValueOfPerquisites;
                    cmd.Parameters.Add("@CONVEYANCE", SqlDbType.Decimal).Value = obj.salaryDetails.Conveyance;
                    cmd.Parameters.Add("@REMUNERATION", SqlDbType.Decimal).Value = obj.salaryDetails.Remuneration;
                    cmd.Parameters.Add("@TAXABLELTC", SqlDbType.Decimal).Value = obj.salaryDetails.TaxableLTC;
                    cmd.Parameters.Add("@OTHERBENEFITS", SqlDbType.Decimal).Value = obj.salaryDetails.OtherBenefits;
                    cmd.Parameters.Add("@PFINEXCESSOF12PERC", SqlDbType.Decimal).Value = obj.salaryDetails.PFInExcessOf12Perc;
                    cmd.Parameters.Add("@EXCESSINTERESTCREDITED", SqlDbType.Decimal).Value = obj.salaryDetails.ExcessInterestCredited;
                    cmd.Parameters.Add("@TOTALPERQUISITE", SqlDbType.Decimal).Value = obj.salaryDetails.TotalValueOfPerquisite;
                    cmd.Parameters.Add("@TAXABLEPERQUISITES", SqlDbType.Decimal).Value = obj.salaryDetails.TaxablePerquisites;
                    cmd.Parameters.Add("@EXEMPTEDALLOWANCES", SqlDbType.Decimal).Value = obj.salaryDetails.ExemptedAllowances;
                    cmd.Parameters.Add("@GROSSSALARY", SqlDbType.Decimal).Value = obj.salaryDetails.GrossSalary;
                    cmd.Parameters.Add("@DEDUCTIONUS16", SqlDbType.Decimal).Value = obj.salaryDetails.DeductionUnderSection16;
                    cmd.Parameters.Add("@INCOMEFROMSALARIES", SqlDbType.Decimal).Value = obj.salaryDetails.IncomeFromSalaries;
                    cmd.Parameters.Add("@ISOTHERINCOMEDETAILSOPTED", SqlDbType.Decimal).Value = obj.salaryDetails.IsOtherIncomeDetailsOpted;
                    cmd.Parameters.Add("@SALARYFROMPREVEMP", SqlDbType.Decimal).Value = obj.salaryDetails.SalaryFromPrevEmployment;
                    cmd.Parameters.Add("@INCOMEFROMHOUSEPROPERTY", SqlDbType.Decimal).Value = obj.salaryDetails.IncomeFromHouseProperty;
                    cmd.Parameters.Add("@INCOMEFROMBUSINESS", SqlDbType.Decimal).Value = obj.salaryDetails.IncomeFromBusiness;
                    cmd.Parameters.Add("@CAPITALGAINS", SqlDbType.Decimal).Value = obj.salaryDetails.CapitalGains;
                    cmd.Parameters.Add("@INCOMEFROMOTHERSOURCES", SqlDbType.Decimal).Value = obj.salaryDetails.IncomeFormOtherSources;
                    cmd.Parameters.Add("@OTHERINCOME", SqlDbType.Decimal).Value = obj.salaryDetails.OtherIncome;
                    cmd.Parameters.Add("@GROSSTOTALINCOME", SqlDbType.Decimal).Value = obj.salaryDetails.GrossTotalIncome;
                    cmd.Parameters.Add("@TOTALDEDUNDERCHAPTERVIA", SqlDbType.Decimal).Value = obj.salaryDetails.TotalDedUnderChapter6A;
                    cmd.Parameters.Add("@TOTALTAXABLEINCOME", SqlDbType.Decimal).Value = obj.salaryDetails.TotalTaxableIncome;
                    cmd.Parameters.Add("@TAXONTOTALINCOME", SqlDbType.Decimal).Value = obj.salaryDetails.TaxOnTotalIncome;
                    cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = obj.salaryDetails.Surcharge;
                    cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = obj.salaryDetails.EducationCess;
                    cmd.Parameters.Add("@TOTALINCOMETAXPAYABLE", SqlDbType.Decimal).Value = obj.salaryDetails.TotalITPayable;
                    cmd.Parameters.Add("@RELIEFUS89", SqlDbType.Decimal).Value = obj.salaryDetails.ReliefUnderSection89;
                    cmd.Parameters.Add("@NETTAXPAYABLE", SqlDbType.Decimal).Value = obj.salaryDetails.NetTaxPayable;
                    cmd.Parameters.Add("@TDSITDEDUCTED", SqlDbType.Decimal).Value = obj.salaryDetails.IncomeTaxDeducted;
                    cmd.Parameters.Add("@TDSSURCHARGEDEDUCTED", SqlDbType.Decimal).Value = obj.salaryDetails.SurchargeDeducted;
                    cmd.Parameters.Add("@EDUCESSDEDUCTED", SqlDbType.Decimal).Value = obj.salaryDetails.EducationCessDeducted;
                    cmd.Parameters.Add("@PREVEMPINCOMETAX", SqlDbType.Decimal).Value = obj.salaryDetails.PrevEmpIncomeTax;
                    cmd.Parameters.Add("@PREVEMPSURCHARGE", SqlDbType.Decimal).Value = obj.salaryDetails.PrevEmpSurcharge;
                    cmd.Parameters.Add("@PREVEMPCESS", SqlDbType.Decimal).Value = obj.salaryDetails.PrevEmpCess;
                    cmd.Parameters.Add("@MANUALINCOMETAX", SqlDbType.Decimal).Value = obj.salaryDetails.ManualIncomeTax;
                    cmd.Parameters.Add("@MANUALSURCHARGE", SqlDbType.Decimal).Value = obj.salaryDetails.ManualSurcharge;
                    cmd.Parameters.Add("@MANUALCESS", SqlDbType.Decimal).Value = obj.salaryDetails.ManualCess;
                    cmd.Parameters.Add("@TOTALTDS", SqlDbType.Decimal).Value = obj.salaryDetails.TotalTDS;
                    cmd.Parameters.Add("@TAXPAYABLE", SqlDbType.Decimal).Value = obj.salaryDetails.TaxPayable;
                    cmd.Parameters.Add("@CREDITUS87A", SqlDbType.Decimal).Value = obj.salaryDetails.CreditUS87A;
                    // The VarChar parameters have no size set, so SqlClient takes the length from
                    // each string. A null property leaves Value null, which SqlClient does not
                    // send at all, so the procedure's own default or an error applies.
                    cmd.Parameters.Add("@PANLL1", SqlDbType.VarChar).Value = obj.salaryDetails.PANLL1;
                    cmd.Parameters.Add("@NAMELL1", SqlDbType.VarChar).Value = obj.salaryDetails.NameLL1;
                    cmd.Parameters.Add("@PANLL2", SqlDbType.VarChar).Value = obj.salaryDetails.PANLL2;
                    cmd.Parameters.Add("@NAMELL2", SqlDbType.VarChar).Value = obj.salaryDetails.NameLL2;
                    cmd.Parameters.Add("@PANLL3", SqlDbType.VarChar).Value = obj.salaryDetails.PANLL3;
                    cmd.Parameters.Add("@NAMELL3", SqlDbType.VarChar).Value = obj.salaryDetails.NameLL3;
                    cmd.Parameters.Add("@PANLL4", SqlDbType.VarChar).Value = obj.salaryDetails.PANLL4;
                    cmd.Parameters.Add("@NAMELL4", SqlDbType.VarChar).Value = obj.salaryDetails.NameLL4;
                    cmd.Parameters.Add("@PANLEND1", SqlDbType.VarChar).Value = obj.salaryDetails.PANLend1;
                    cmd.Parameters.Add("@NAMELEND1", SqlDbType.VarChar).Value = obj.salaryDetails.NameLend1;
                    cmd.Parameters.Add("@PANLEND2", SqlDbType.VarChar).Value = obj.salaryDetails.PANLend2;
                    cmd.Parameters.Add("@NAMELEND2", SqlDbType.VarChar).Value = obj.salaryDetails.NameLend2;
                    cmd.Parameters.Add("@PANLEND3", SqlDbType.VarChar).Value = obj.salaryDetails.PANLend3;
                    cmd.Parameters.Add("@NAMELEND3", SqlDbType.VarChar).Value = obj.salaryDetails.NameLend3;
                    cmd.Parameters.Add("@PANLEND4", SqlDbType.VarChar).Value = obj.salaryDetails.PANLend4;
                    cmd.Parameters.Add("@NAMELEND4", SqlDbType.VarChar).Value = obj.salaryDetails.NameLend4;
                    cmd.Parameters.Add("@SAFNAME", SqlDbType.VarChar).Value = obj.salaryDetails.SAFName;
                    // SAFFromDate and SAFToDate must fit SqlDbType.SmallDateTime's range; a value
                    // outside it fails the call and rolls back the batch.
                    cmd.Parameters.Add("@SAFFROMDATE", SqlDbType.SmallDateTime).Value = obj.salaryDetails.SAFFromDate;
                    cmd.Parameters.Add("@SAFTODATE", SqlDbType.SmallDateTime).Value = obj.salaryDetails.SAFToDate;
                    cmd.Parameters.Add("@AMTREPAID", SqlDbType.Decimal).Value = obj.salaryDetails.AmtRePaid;
                    cmd.Parameters.Add("@SAFTAXRATE", SqlDbType.Decimal).Value = obj.salaryDetails.SAFTaxRate;
                    cmd.Parameters.Add("@SAFTAXDEDUCTED", SqlDbType.Decimal).Value = obj.salaryDetails.SAFTaxDeducted;

                    // ExecuteScalar returns the first column of the first row. Convert.ToInt32
                    // maps a null result (no row) to 0, which skips all child work for this
                    // record, while a DBNull result throws and rolls back. Example: a result of 57
                    // makes 57 the parent ID of every child row below.
                    iSalaryDetailID = Convert.ToInt32(cmd.ExecuteScalar());

                    // Child rows are touched only when the save produced a positive ID, so a zero
                    // or negative result leaves any stored children as they were.
                    if (iSalaryDetailID > 0)
                    {
                        cmd.Parameters.Clear();

                        // Section 16 rows are always deleted first, so the new list fully replaces
                        // them, and a null or empty list leaves the record with none.
                        cmd.CommandText = "USP_TDS_DeleteSection16Details";
                        cmd.Parameters.Add("@SALARYDETAILID", SqlDbType.Int).Value = iSalaryDetailID;

                        cmd.ExecuteNonQuery();

                        if (obj.salaryDetails.Section16Details != null)
                        {
                            if (obj.salaryDetails.Section16Details.Count > 0)
                            {
                                // CommandText is set once for the whole loop; each pass only
                                // clears and rebinds the parameters.
                                cmd.CommandText = "USP_TDS_SaveSection16Details";

                                foreach (Section16Details item in obj.salaryDetails.Section16Details)
                                {
                                    cmd.Parameters.Clear();

                                    cmd.Parameters.Add("@SALARYDETAILID", SqlDbType.Int).Value = iSalaryDetailID;
                                    // Every new Section 16 row is sent with detail ID -1 and the
                                    // parent ID from the save, and its remarks go in as an empty
                                    // string rather than from the item.
                                    cmd.Parameters.Add("@SECTION16DETAILID", SqlDbType.Int).Value = Convert.ToInt32("-1");
                                    cmd.Parameters.Add("@SALARYSECTIONID", SqlDbType.Int).Value = item.SalarySectionID;
                                    cmd.Parameters.Add("@AMOUNT", SqlDbType.Decimal).Value = item.Amount;
                                    cmd.Parameters.Add("@REMARKS", SqlDbType.VarChar).Value = string.Empty;
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }

                        // Unlike Section 16 and Chapter VIA, existing Section 10 rows are deleted
                        // only when the new list is non-null and has items, so a null or empty
                        // list keeps the stored Section 10 rows.
                        if (obj.salaryDetails.Section10Details != null)
                        {
                            if (obj.salaryDetails.Section10Details.Count > 0)
                            {
                                // Clearing is needed here because the Section 16 loop leaves its
                                // last row's parameters on the command.
                                cmd.Parameters.Clear();

                                cmd.CommandText = "USP_TDS_DeleteSection10Details";
                                cmd.Parameters.Add("@SALARYDETAILID", SqlDbType.Int).Value = iSalaryDetailID;

                                cmd.ExecuteNonQuery();

                                cmd.CommandText = "USP_TDS_SaveSection10Details";

                                foreach (Section10Details item in obj.salaryDetails.Section10Details)
                                {
                                    cmd.Parameters.Clear();

                                    cmd.Parameters.Add("@SALARYDETAILID", SqlDbType.Int).Value = iSalaryDetailID;
                                    cmd.Parameters.Add("@SECTION10DETAILID", SqlDbType.Int).Value = Convert.ToInt32("-1");
                                    cmd.Parameters.Add("@SALARYSECTIONID", SqlDbType.Int).Value = item.SalarySectionID;
                                    cmd.Parameters.Add("@AMOUNT", SqlDbType.Decimal).Value = item.Amount;
                                    // Section 10 rows carry the item's own Remarks, unlike the
                                    // other two child kinds, which send an empty string.
                                    cmd.Parameters.Add("@REMARKS", SqlDbType.VarChar).Value = item.Remarks;
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }

                        // Chapter VIA rows are deleted unconditionally, the same as Section 16, so
                        // a null or empty list clears them.
                        cmd.Parameters.Clear();

                        cmd.CommandText = "USP_TDS_DeleteChapterVIADetails";
                        cmd.Parameters.Add("@SALARYDETAILID", SqlDbType.Int).Value = iSalaryDetailID;

                        cmd.ExecuteNonQuery();

                        if (obj.salaryDetails.ChapterVIADetails != null)
                        {
                            if (obj.salaryDetails.ChapterVIADetails.Count > 0)
                            {
                                cmd.CommandText = "USP_TDS_SaveChapterVIADetails";

                                foreach (ChapterVIADetails item in obj.salaryDetails.ChapterVIADetails)
                                {
                                    cmd.Parameters.Clear();

                                    cmd.Parameters.Add("@SALARYDETAILID", SqlDbType.Int).Value = iSalaryDetailID;
                                    cmd.Parameters.Add("@CHAPTERVIADETAILID", SqlDbType.Int).Value = Convert.ToInt32("-1");
                                    cmd.Parameters.Add("@SALARYSECTIONID", SqlDbType.Int).Value = item.SalarySectionID;
                                    cmd.Parameters.Add("@GROSSAMOUNT", SqlDbType.Decimal).Value = item.GrossAmount;
                                    cmd.Parameters.Add("@QUALIFYINGAMOUNT", SqlDbType.Decimal).Value = item.QualifyingAmount;
                                    cmd.Parameters.Add("@DEDUCTIBLEAMOUNT", SqlDbType.Decimal).Value = item.DeductibleAmount;
                                    cmd.Parameters.Add("@REMARKS", SqlDbType.VarChar).Value = string.Empty;
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }

                // Commit runs only after every record and child call has succeeded, and success
                // becomes true only after Commit returns.
                tx.Commit();
                success = true;
            }
            catch (Exception)
            {
                // Any exception from the loop or the commit lands here. It is swallowed and
                // reported only as false, with every record in the batch undone.
                tx.Rollback();
                success = false;
            }
            finally
            {
                // Close runs only when the connection is not already closed, and Dispose follows
                // on every path that reached the try.
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }

                conn.Dispose();
            }

            return success;
        }

        public override double GetTdsMade(int branchID, string refNo)
        {
            DbCommand cmd = new SqlCommand();

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetTDSMade";


            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@REFNO", refNo));

            return Convert.ToDouble(DB.ExecuteScalar(cmd));
        }

        /// <summary>
        /// Runs USP_TDS_GetTDSMadeForAll with the combined branch and reference string and the
        /// branch ID. It returns true whenever the call returns; a failure surfaces as an
        /// exception, not as false.
        /// </summary>
        public override bool GetTdsMadeForAll(string branchIDRefNo, int branchID)
        {
            DbCommand cmd = new SqlCommand();

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetTDSMadeForAll";


            cmd.Parameters.Add(new SqlParameter("@BranchIDRefNO", branchIDRefNo));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            DB.ExecuteNonQuery(cmd);

            return true;
        }

        /// <summary>
        /// Returns the first table of the result for the branch-code string and quarter. An empty
        /// result set still yields a table, while a result with no tables makes Tables[0] throw.
        /// </summary>
        public override DataTable GetDeductionCount(string branchCodes, int quarter)
        {
            DbCommand cmd = new SqlCommand();

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetDeductionsCountF007";


            cmd.Parameters.Add(new SqlParameter("@BRANCHCODES", branchCodes));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));

            return DB.GetDataSet(cmd).Tables[0];
        }


        /// <summary>
        /// Saves each employee through USP_TDS_SaveEmployeeFormat7 in one transaction and writes
        /// the ID returned by each call back into that item's DeducteeID. On any failure it rolls
        /// back and returns false, but IDs already written back to earlier items stay on those
        /// objects although their saves were undone.
        /// </summary>
        public override bool ImportEmployee(List<ImportDeduction> deductees)
        {
            bool success = true;

            // If DB.Connection is not a SqlConnection, Open throws on the null reference before
            // the try, and the caller gets the exception rather than false.
            SqlConnection connection = DB.Connection as SqlConnection;

            connection.Open();

            SqlTransaction sqlTransaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.Transaction = sqlTransaction;

                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_SaveEmployeeFormat7";

                foreach (ImportDeduction employee in deductees)
                {
                    // The same command is reused for every employee, so clearing keeps the
                    // previous employee's parameters from being sent again.
                    sqlCommand.Parameters.Clear();

                    // The casts require each item to be both a Deduction and an LORVIBEXDeduction,
                    // and BaseDeduction for the name. An item of another type throws and rolls
                    // back the batch.
                    sqlCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", ((Deduction)employee).DeducteeID));
                    sqlCommand.Parameters.Add(new SqlParameter("@EMPLOYEEID", ((LORVIBEXDeduction)employee).EmployeeID));
                    sqlCommand.Parameters.Add(new SqlParameter("@BRANCHID", ((Deduction)employee).BranchId));
                    sqlCommand.Parameters.Add(new SqlParameter("@WORKINGBRANCHID", ((LORVIBEXDeduction)employee).WorkingBranchID));
                    sqlCommand.Parameters.Add(new SqlParameter("@EMPLOYEEREFNO", ((LORVIBEXDeduction)employee).CustomerID));
                    // Salutation is cast to int, so its numeric value is what the procedure
                    // receives.
                    sqlCommand.Parameters.Add(new SqlParameter("@SALUTATION", (int)((LORVIBEXDeduction)employee).Salutation));
                    sqlCommand.Parameters.Add(new SqlParameter("@NAME", ((BaseDeduction)employee).DeducteeName));
                    sqlCommand.Parameters.Add(new SqlParameter("@PAN", ((Deduction)employee).DeducteePAN));
                    // PAN reference always goes in as an empty string, and @ISEXCLUDED is always
                    // false; neither comes from the item.
                    sqlCommand.Parameters.Add(new SqlParameter("@PANREFERENCE", ""));
                    sqlCommand.Parameters.Add(new SqlParameter("@ADDRESS1", ((LORVIBEXDeduction)employee).Address1));
                    sqlCommand.Parameters.Add(new SqlParameter("@ADDRESS2", ((LORVIBEXDeduction)employee).Address2));
                    sqlCommand.Parameters.Add(new SqlParameter("@ADDRESS3", ((LORVIBEXDeduction)employee).Address3));
                    sqlCommand.Parameters.Add(new SqlParameter("@ADDRESS4", ((LORVIBEXDeduction)employee).Address4));
                    // City is sent in the @ADDRESS5 slot.
                    sqlCommand.Parameters.Add(new SqlParameter("@ADDRESS5", ((LORVIBEXDeduction)employee).City));
                    sqlCommand.Parameters.Add(new SqlParameter("@STATEID", ((LORVIBEXDeduction)employee).StateID));
                    sqlCommand.Parameters.Add(new SqlParameter("@PINCODE", ((LORVIBEXDeduction)employee).Pincode));
                    sqlCommand.Parameters.Add(new SqlParameter("@PHONENO", ((LORVIBEXDeduction)employee).PhoneNumber));
                    sqlCommand.Parameters.Add(new SqlParameter("@EMAILADDRESS", ((LORVIBEXDeduction)employee).EmailAddress));
                    sqlCommand.Parameters.Add(new SqlParameter("@ISEXCLUDED", false));
                    sqlCommand.Parameters.Add(new SqlParameter("@DESIGNATION", ((LORVIBEXDeduction)employee).Designation));
                    // The employment dates use SmallDateTime, so a value outside its range fails
                    // this item and rolls back the batch.
                    sqlCommand.Parameters.Add("@EMPLOYEMENTFROM", SqlDbType.SmallDateTime).Value = ((LORVIBEXDeduction)employee).EmployeementFrom;
                    sqlCommand.Parameters.Add("@EMPLOYEMENTTO", SqlDbType.SmallDateTime).Value = ((LORVIBEXDeduction)employee).EmployeementTo;
                    // Convert.ToInt16 turns true into 1 and false into 0. A value that cannot
                    // convert or does not fit in Int16 throws and rolls back the batch.
                    sqlCommand.Parameters.Add(new SqlParameter("@GENDER", Convert.ToInt16(((LORVIBEXDeduction)employee).Gender)));
                    sqlCommand.Parameters.Add(new SqlParameter("@ISSENIORCITIZEN", Convert.ToInt16(((LORVIBEXDeduction)employee).SeniorCitizen)));
                   
                    ((Deduction)employee).DeducteeID = Convert.ToInt32(sqlCommand.ExecuteScalar());
                }
                // Commit happens once after the last employee, so a failure anywhere before it
                // undoes every save in the batch.
                sqlTransaction.Commit();
            }
            catch
            {
                sqlTransaction.Rollback();
                success = false;
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return success;
        }

        /// <summary>
        /// Saves each deduction through USP_TDS_SaveDeductionForImport inside one transaction and
        /// returns true only if every call and the commit succeed. An empty list commits nothing
        /// and returns true. Unlike ImportEmployee, the ID each call returns is not copied back
        /// onto the item.
        /// </summary>
        public override bool ImportDeduction(List<ImportDeduction> deductions)
        {
            bool success = true;

            SqlConnection connection = DB.Connection as SqlConnection;

            connection.Open();

            SqlTransaction sqlTransaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.Transaction = sqlTransaction;

                sqlCommand.CommandText = "USP_TDS_SaveDeductionForImport";
                sqlCommand.CommandType = CommandType.StoredProcedure;
                int transactionID;

                // Each item must be a Deduction, and also an LORVIBEXDeduction for the sequence
                // number. Otherwise the cast throws and the batch is rolled back.
                foreach (Deduction d in deductions)
                {
                    sqlCommand.Parameters.Clear();

                    sqlCommand.Parameters.Add(new SqlParameter("@BRANCHID", d.BranchId));
                    // Quarter is cast to int, so its numeric value is sent.
                    sqlCommand.Parameters.Add(new SqlParameter("@QUARTER", (int)d.Quarter));
                    sqlCommand.Parameters.Add(new SqlParameter("@SECTIONID", d.SectionID));
                    sqlCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", d.DeducteeID));
                    sqlCommand.Parameters.Add(new SqlParameter("@TRANSACTIONSEQNO", ((LORVIBEXDeduction)d).TransactionSeqNumber));
                    sqlCommand.Parameters.Add(new SqlParameter("@PAYMENTMADE", d.PaymentMade));
                    // Parameters built from values let SqlClient infer each SQL type from the .NET
                    // type of the value, so the property types decide how amounts, rates and dates
                    // are sent.
                    sqlCommand.Parameters.Add(new SqlParameter("@PAYMENTDATE", d.PaymentDate));
                    sqlCommand.Parameters.Add(new SqlParameter("@ITRATE", d.IncomeTaxRate));
                    sqlCommand.Parameters.Add(new SqlParameter("@ITAMOUNT", d.IncomeTax));
                    sqlCommand.Parameters.Add(new SqlParameter("@SURCHARGERATE", d.SurchargeRate));
                    sqlCommand.Parameters.Add(new SqlParameter("@SURCHARGE", d.Surcharge));
                    sqlCommand.Parameters.Add(new SqlParameter("@CESSRATE", d.EducationCessRate));
                    sqlCommand.Parameters.Add(new SqlParameter("@CESS", d.EducationCess));
                    sqlCommand.Parameters.Add(new SqlParameter("@TAXRATE", d.TaxDeductedRate));
                    // When DeductedDate equals Common.DefaultDate, the @DEDUCTEDDATE parameter is
                    // left off the call entirely, so the procedure receives no argument for it
                    // rather than that date.
                    if (d.DeductedDate != Common.DefaultDate)
                        sqlCommand.Parameters.Add(new SqlParameter("@DEDUCTEDDATE", d.DeductedDate));
                    sqlCommand.Parameters.Add(new SqlParameter("@TOTALDEDUCTED", d.TaxDeducted));
                    sqlCommand.Parameters.Add(new SqlParameter("@NONDEDREASON", d.NonDeductionReason));
                    sqlCommand.Parameters.Add(new SqlParameter("@ENTRYTYPE", d.EntryType));
                    

                    // Convert.ToInt32 turns a null scalar into 0 and throws on DBNull, which rolls
                    // back the batch. The converted value is kept only in this local.
                    transactionID = Convert.ToInt32(sqlCommand.ExecuteScalar()); 
                }
                sqlTransaction.Commit();
            }
            catch
            {
                // Any failure undoes every deduction in the batch and is reported only as false.
                sqlTransaction.Rollback();
                success = false;
            }
            finally
            {
                // This method closes the connection but does not dispose it.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return success;
        }
        /// <summary>
        /// Returns the branch's employees as built by GetEmployeeCollectionFromReader from the
        /// reader. When DB.GetDataReader gives null, the list stays empty.
        /// </summary>
        public override List<Employee> GetEmployeeRefNumber(int branchID)
        {
            List<Employee> Emp = new List<Employee>();

            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetEmployeeDetailForImport";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            DbDataReader reader = DB.GetDataReader(cmd);
            if (reader != null)
            {
                Emp = GetEmployeeCollectionFromReader(reader);
            }

            // Closing the reader before returning releases the connection for other commands.
            if (reader != null)
            {
                reader.Close();
                cmd.Dispose();
            }

            return Emp;
        }

        /// <summary>
        /// Returns the first table from USP_TDS_GetTds26QVAmt for the financial year, month-year
        /// value and branch-ID string; the using block disposes the command once the table has been
        /// read.
        /// </summary>
        public override DataTable GetTDS26QVData(int finyear, int monthyear, string branchIDs)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetTds26QVAmt"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@FINYEAR", finyear));
                cmd.Parameters.Add(new SqlParameter("@MONTHYEAR", monthyear));
                cmd.Parameters.Add(new SqlParameter("@BRANCHIDS", branchIDs));

                return DB.GetDataSet(cmd).Tables[0];                
            }
        }

        /// <summary>
        /// Runs USP_TDS_DeleteTdsData for the month-year value and branch-ID string and returns the
        /// value DB.ExecuteNonQuery gives back.
        /// </summary>
        public override int DeleteTdsData(int monthyear, string branchIDs)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_DeleteTdsData"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@MONTHYEAR", monthyear));
                cmd.Parameters.Add(new SqlParameter("@BRANCHIDS", branchIDs));

                return DB.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Collects every CHALLANID in result order. A null reader gives an empty list, and a
        /// DBNull ID throws InvalidCastException from Convert.ToInt32.
        /// </summary>
        public override List<int> GetAllChallanIDs()
        {
            List<int> challanIDs = new List<int>();

            using (DbCommand cmd = new SqlCommand("USP_TDS_GetAllChallanIDs"))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                // The reader is closed when the using block ends.
                using (DbDataReader dbReader = DB.GetDataReader(cmd))
                {
                    if (dbReader != null)
                    {
                        while (dbReader.Read())
                            challanIDs.Add(Convert.ToInt32(dbReader["CHALLANID"]));
                    }
                }

                return challanIDs;
            }
        }

        /// <summary>
        /// Collects each BSRCODE as text. DBNull.ToString returns an empty string, so a null code
        /// appears as an empty entry rather than being skipped.
        /// </summary>
        public override List<string> GetBSRCodes()
        {
            List<string> BSRCodes = new List<string>();
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetBSRCodes"))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                using (DbDataReader dbReader = DB.GetDataReader(cmd))
                {
                    if (dbReader != null)
                    {
                        while (dbReader.Read())
                            BSRCodes.Add(dbReader["BSRCODE"].ToString());
                    }
                }

                return BSRCodes;
            }
        }

        /// <summary>
        /// Returns the challan rows for the challan-ID string as the first table of the result;
        /// UpdateCINDetails loads the rows it edits through this method.
        /// </summary>
        public override DataTable GetCINTable(string challanIDs)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetCINTable"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@CHALLANIDS", challanIDs));

                return DB.GetDataSet(cmd).Tables[0];
            }
        }

        /// <summary>
        /// Copies the bank challan number, bank ID and paid date from cinTable onto the stored
        /// challan rows with the same CHALLANID. It then saves the edited rows through
        /// USP_TDS_UpdateCINDetails in one transaction. Returns false after rollback if matching,
        /// conversion or the update fails.
        /// </summary>
        public override bool UpdateCINDetails(DataTable cinTable, string challanIDs)
        {
            bool returnVal = true;

            SqlTransaction tx;
            // The current rows are read before the connection is opened and the transaction
            // begins, so this read is not part of the transaction.
            DataTable challanTable = GetCINTable(challanIDs);
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            tx = conn.BeginTransaction();

            try
            {
                // Only an UpdateCommand is set, so the adapter writes back edited rows. Each
                // parameter's SourceColumn tells it which column of the row fills that parameter.
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.UpdateCommand = new SqlCommand("USP_TDS_UpdateCINDetails", conn);
                adapter.UpdateCommand.Transaction = tx;
                adapter.UpdateCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter parameter = adapter.UpdateCommand.Parameters.Add("@CHALLANID", SqlDbType.Int);
                parameter.SourceColumn = "CHALLANID";

                parameter = adapter.UpdateCommand.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar);
                parameter.SourceColumn = "BANKCHALLANNO";

                parameter = adapter.UpdateCommand.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar);
                parameter.SourceColumn = "LASTBANKCHALLANNO";

                parameter = adapter.UpdateCommand.Parameters.Add("@BANKID", SqlDbType.Int);
                parameter.SourceColumn = "BANKID";

                parameter = adapter.UpdateCommand.Parameters.Add("@LASTBANKID", SqlDbType.Int);
                parameter.SourceColumn = "LASTBANKID";

                parameter = adapter.UpdateCommand.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.DateTime);
                parameter.SourceColumn = "CHALLANPAIDDATE";

                parameter = adapter.UpdateCommand.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.DateTime);
                parameter.SourceColumn = "LASTCHALLANPAIDDATE";

                // CHALLANID is read from each row's original version, so the procedure is keyed by
                // the ID as it was loaded.
                adapter.UpdateCommand.Parameters["@CHALLANID"].SourceVersion = DataRowVersion.Original;

                // For each incoming row, the scan stops at the first stored row with an equal
                // CHALLANID. Incoming rows with no match change nothing, and if two incoming rows
                // share an ID the later one wins. Example: an incoming row with CHALLANID 12,
                // BANKCHALLANNUMBER 00345 and BANKID 7 sets BANKCHALLANNO and LASTBANKCHALLANNO to
                // 00345, and BANKID and LASTBANKID to 7, on stored row 12.
                foreach (DataRow row in cinTable.Rows)
                {
                    foreach (DataRow tblRow in challanTable.Rows)
                    {
                        // Both IDs go through Convert.ToInt32, so a DBNull in either throws and
                        // rolls back the update. The incoming column is named BANKCHALLANNUMBER,
                        // while the stored one is BANKCHALLANNO.
                        if (Convert.ToInt32(tblRow["CHALLANID"]) == Convert.ToInt32(row["CHALLANID"]))
                        {
                            tblRow["BANKCHALLANNO"] = row["BANKCHALLANNUMBER"].ToString();
                            tblRow["LASTBANKCHALLANNO"] = row["BANKCHALLANNUMBER"].ToString();
                            tblRow["BANKID"] = Convert.ToInt32(row["BANKID"]);
                            tblRow["LASTBANKID"] = Convert.ToInt32(row["BANKID"]);
                            tblRow["CHALLANPAIDDATE"] = Convert.ToDateTime(row["CHALLANPAIDDATE"]);
                            tblRow["LASTCHALLANPAIDDATE"] = Convert.ToDateTime(row["CHALLANPAIDDATE"]);
                            break;
                        }
                    }
                }

                // Update calls the procedure for each modified row. The calls run inside tx
                // because the command was given the transaction, and the commit follows only if
                // every call succeeds.
                adapter.Update(challanTable);
                challanTable = null;
                tx.Commit();
            }
            catch (Exception)
            {
                returnVal = false;
                tx.Rollback();
            }
            finally
            {
                // The connection is closed and disposed only if it is still open at this point.
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            return returnVal;
        }


        /// <summary>
        /// Sends one USP_TDS_UpdateChallanCINDetails call per challan, all in one transaction, and
        /// returns false after rollback if any call or the commit fails. An empty sequence commits
        /// nothing and returns true. Each call carries the challan's branch, section, company flag,
        /// total amount, bank challan number, paid date and bank ID.
        /// </summary>
        public override bool UpdateCINDetails(IEnumerable<Challan> challans)
        {
            bool returnVal = true;
    
            SqlTransaction tx;            
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            tx = conn.BeginTransaction();
            try
            {
                SqlCommand cmd = new SqlCommand("USP_TDS_UpdateChallanCINDetails");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = conn;
                cmd.Transaction = tx;

                foreach (Challan challan in challans)
                {
                    cmd.Parameters.Clear();
                    // A fresh parameter array is built for each challan after clearing, and
                    // SqlClient infers each SQL type from the value's .NET type.
                    SqlParameter[] param = {
                        new SqlParameter("@BRANCHID",challan.BranchID),
                        new SqlParameter("@SECTIONID",challan.SectionID),
                        new SqlParameter("@ISCOMPANY",challan.IsCompany),
                        new SqlParameter("@TOTALCHALLANAMOUNT",challan.TotalChallanAmount),
                        new SqlParameter("@BANKCHALLANNO",challan.BankChallanNumber),
                        new SqlParameter("@CHALLANPAIDDATE",challan.ChallanPaidDate),
                        new SqlParameter("@BANKID",challan.BankID)};                    
                    cmd.Parameters.AddRange(param);
                    cmd.ExecuteNonQuery();
                }
                tx.Commit();
            }
            catch (Exception)
            {
                returnVal = false;
                tx.Rollback();
            }
            finally
            {
                // The transaction is disposed together with the connection, but only when the
                // connection is still open here.
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                    conn.Dispose();
                    tx.Dispose();
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Returns the salary deduction rows for a branch and quarter; UpdateDeductionDetails loads
        /// its rows through this method, edits them and writes them back.
        /// </summary>
        public override DataTable GetSalaryDeductionDetails(int branchID, int quarter)
        {
            DbCommand cmd = new SqlCommand();

            cmd.CommandText = "USP_TDS_GetSalaryDeductionDetails_F007";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));

            return DB.GetDataSet(cmd).Tables[0];
        }

        /// <summary>
        /// Returns the salary deductee rows for one branch as the first table of the result.
        /// </summary>
        public override DataTable GetSalaryDeductee(int branchID)
        {
            DbCommand cmd = new SqlCommand();

            cmd.CommandText = "USP_TDS_GetSalaryDeducteeDetails_F007";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            return DB.GetDataSet(cmd).Tables[0];
        }

        /// <summary>
        /// Copies amounts, rates, dates and the non-deduction reason from deductionDetail onto
        /// stored salary deduction rows with the same transaction sequence number, branch and
        /// quarter. It then saves the edited rows through USP_TDS_UpdateSalaryDeductionDetails in
        /// one transaction and returns false after rollback on any failure.
        /// </summary>
        public override bool UpdateDeductionDetails(DataTable deductionDetail, int branchID, int quarter)
        {
            bool returnVal = true;

            SqlTransaction tx;
            // The stored rows are loaded before the connection is opened and the transaction
            // begins, so the read is not part of the transaction.
            DataTable salaryTable = GetSalaryDeductionDetails(branchID, quarter);
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            tx = conn.BeginTransaction();

            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.UpdateCommand = new SqlCommand("USP_TDS_UpdateSalaryDeductionDetails", conn);
                adapter.UpdateCommand.Transaction = tx;
                adapter.UpdateCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter parameter = adapter.UpdateCommand.Parameters.Add("@BRANCHID", SqlDbType.Int);
                parameter.SourceColumn = "BRANCHID";

                parameter = adapter.UpdateCommand.Parameters.Add("@QUARTER", SqlDbType.Int);
                parameter.SourceColumn = "QUARTER";

                parameter = adapter.UpdateCommand.Parameters.Add("@DEDUCTEEID", SqlDbType.Int);
                parameter.SourceColumn = "DEDUCTEEID";

                parameter = adapter.UpdateCommand.Parameters.Add("@TRANSACTIONSEQNO", SqlDbType.VarChar);
                parameter.SourceColumn = "TRANSACTIONSEQNO";

                parameter = adapter.UpdateCommand.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal);
                parameter.SourceColumn = "PAYMENTMADE";

                parameter = adapter.UpdateCommand.Parameters.Add("@PAYMENTDATE", SqlDbType.DateTime);
                parameter.SourceColumn = "PAYMENTDATE";

                parameter = adapter.UpdateCommand.Parameters.Add("@ITRATE", SqlDbType.Decimal);
                // SourceColumn names such as IncomeTax differ in case from the INCOMETAX name the
                // loop writes through. A DataTable column lookup by name falls back to
                // case-insensitive matching when no exact spelling exists.
                parameter.SourceColumn = "IncomeTaxRate";

                parameter = adapter.UpdateCommand.Parameters.Add("@ITAMOUNT", SqlDbType.Decimal);
                parameter.SourceColumn = "IncomeTax";

                parameter = adapter.UpdateCommand.Parameters.Add("@SURCHARGERATE", SqlDbType.Decimal);
                parameter.SourceColumn = "SurchargeRate";

                parameter = adapter.UpdateCommand.Parameters.Add("@SURCHARGE", SqlDbType.Decimal);
                parameter.SourceColumn = "Surcharge";

                parameter = adapter.UpdateCommand.Parameters.Add("@CESSRATE", SqlDbType.Decimal);
                parameter.SourceColumn = "EducationCessRate";

                parameter = adapter.UpdateCommand.Parameters.Add("@CESS", SqlDbType.Decimal);
                parameter.SourceColumn = "EducationCess";

                parameter = adapter.UpdateCommand.Parameters.Add("@TOTALDEDUCTED", SqlDbType.Decimal);
                parameter.SourceColumn = "TOTALDEDUCTED";

                parameter = adapter.UpdateCommand.Parameters.Add("@TAXRATE", SqlDbType.Decimal);
                parameter.SourceColumn = "TAXRATE";

                parameter = adapter.UpdateCommand.Parameters.Add("@DEDUCTEDDATE", SqlDbType.DateTime);
                parameter.SourceColumn = "DeductedDate";

                parameter = adapter.UpdateCommand.Parameters.Add("@NONDEDREASON", SqlDbType.Int);
                parameter.SourceColumn = "NONDEDREASON";

                // TRANSACTIONSEQNO and BRANCHID come from each row's original values, so the
                // procedure receives those keys as loaded; QUARTER and DEDUCTEEID come from
                // current values.
                adapter.UpdateCommand.Parameters["@TRANSACTIONSEQNO"].SourceVersion = DataRowVersion.Original;
                adapter.UpdateCommand.Parameters["@BRANCHID"].SourceVersion = DataRowVersion.Original;

                // Rows match only when sequence number, branch and quarter all agree after
                // Convert.ToInt32; for example, a stored TRANSACTIONSEQNO of "0012" matches an
                // incoming 12. The first match ends the scan, and unmatched incoming rows are
                // ignored. Every key and value must convert, or the whole update rolls back.
                foreach (DataRow row in deductionDetail.Rows)
                {
                    foreach (DataRow tblRow in salaryTable.Rows)
                    {
                        if (Convert.ToInt32(tblRow["TRANSACTIONSEQNO"]) == Convert.ToInt32(row["TRANSACTIONSEQNO"]) && Convert.ToInt32(tblRow["BRANCHID"]) == Convert.ToInt32(row["BRANCHID"]) && Convert.ToInt32(tblRow["QUARTER"]) == Convert.ToInt32(row["QUARTER"]))
                        {
                            tblRow["DEDUCTEEID"] = Convert.ToInt32(row["DEDUCTEEID"]);
                            tblRow["PAYMENTMADE"] = Convert.ToDouble(row["PAYMENTMADE"]);
                            tblRow["INCOMETAX"] = Convert.ToDouble(row["INCOMETAX"]);
                            tblRow["SURCHARGE"] = Convert.ToDouble(row["SURCHARGE"]);
                            tblRow["EDUCATIONCESS"] = Convert.ToDouble(row["EDUCATIONCESS"]);
                            tblRow["TOTALDEDUCTED"] = Convert.ToDouble(row["TOTALDEDUCTED"]);

                            // The ORG columns get the same tax figures as the current ones. No
                            // update parameter reads them, so they change in the DataTable but are
                            // not sent by the adapter.
                            tblRow["ORGINCOMETAX"] = Convert.ToDouble(row["INCOMETAX"]);
                            tblRow["ORGSURCHARGE"] = Convert.ToDouble(row["SURCHARGE"]);
                            tblRow["ORGEDUCATIONCESS"] = Convert.ToDouble(row["EDUCATIONCESS"]);
                            tblRow["ORGTOTALDEDUCTED"] = Convert.ToDouble(row["TOTALDEDUCTED"]);

                            tblRow["INCOMETAXRATE"] = Convert.ToDouble(row["INCOMETAXRATE"]);
                            tblRow["SURCHARGERATE"] = Convert.ToDouble(row["SURCHARGERATE"]);
                            tblRow["EDUCATIONCESSRATE"] = Convert.ToDouble(row["EDUCATIONCESSRATE"]);

                            tblRow["TAXRATE"] = Convert.ToDouble(row["TAXRATE"]);

                            tblRow["PAYMENTDATE"] = Convert.ToDateTime(row["PAYMENTDATE"]);
                            // The incoming DEDUCTEDDATE fills the stored DeductedDate column that
                            // @DEDUCTEDDATE reads. A DBNull date makes Convert.ToDateTime throw
                            // and the update roll back.
                            tblRow["DeductedDate"] = Convert.ToDateTime(row["DEDUCTEDDATE"]);
                            tblRow["NONDEDREASON"] = Convert.ToInt32(row["NONDEDREASON"]);

                            break;
                        }
                    }
                }

                // Only the rows the loop changed are sent, and the commit follows only after
                // Update returns.
                adapter.Update(salaryTable);
                salaryTable = null;
                tx.Commit();
            }
            catch
            {
                returnVal = false;
                tx.Rollback();
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Returns the bank country codes built by GetBankCountryCodeCollection from the reader.
        /// The reader is closed and disposed when it is not null, and the command is disposed
        /// afterwards.
        /// </summary>
        public override List<CountryCode> GetAllBankCountryCode()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetAllBankCountryCode";
            DbDataReader reader = DB.GetDataReader(cmd);

            List<CountryCode> Coll = GetBankCountryCodeCollection(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return Coll;
        }

        /// <summary>
        /// Returns the bank state codes built by GetBankStateCodeCollection from the reader, with
        /// the same reader and command cleanup as the country-code reader.
        /// </summary>
        public override List<StateCode> GetAllBankStateCode()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetAllBankStateCode";
            DbDataReader reader = DB.GetDataReader(cmd);

            List<StateCode> Coll = GetBankStateCodeCollection(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return Coll;
        }
       
        /// <summary>
        /// Returns the country list from USP_TDS_GetCountries as built by GetCountryCodeCollection,
        /// then releases the reader and the command.
        /// </summary>
        public override List<CountryCode> GetCountryCode()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetCountries";
            DbDataReader reader = DB.GetDataReader(cmd);

            List<CountryCode> Coll = GetCountryCodeCollection(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();

            return Coll;
        }

        /// <summary>
        /// Runs USP_TDS_UPDATETDSAMOUNT with no parameters. Any exception is swallowed and reported
        /// as false, so callers get no detail about the failure.
        /// </summary>
        public override bool UpdateTDSAmount()
        {
            bool returnval = true;
            try
            {
                DbCommand cmd = new SqlCommand();
                cmd.CommandText = "USP_TDS_UPDATETDSAMOUNT";
                cmd.CommandType = CommandType.StoredProcedure;
                DB.ExecuteNonQuery(cmd);

            }
            catch (Exception)
            {
                returnval = false;
            }
            return returnval;
        }

        public override DataTable GetCINTableForBOM(string DebitAcounts,bool ischallanid)
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetCINTableForBOM"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@DEBITACOUNTS", DebitAcounts));
                cmd.Parameters.Add(new SqlParameter("@ISCHALLANID", ischallanid));
                return DB.GetDataSet(cmd).Tables[0];
            }
        }

        /// <summary>
        /// Copies the bank challan number, paid date, journal number and BCIN status from cinTable
        /// onto stored challan rows with the same CHALLANID. It then saves them through
        /// USP_TDS_UpdateCINDetailsForBOM in one transaction and returns false after rollback on
        /// any failure.
        /// </summary>
        public override bool UpdateCINDetailsForBOM(DataTable cinTable, string challanIDs)
        {
            bool returnVal = true;

            SqlTransaction tx;
            // The rows to edit come from GetCINTableForBOM with the challan-ID string and
            // ischallanid true, read before the transaction starts.
            DataTable challanTable = GetCINTableForBOM(challanIDs, true);
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            tx = conn.BeginTransaction();

            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.UpdateCommand = new SqlCommand("USP_TDS_UpdateCINDetailsForBOM", conn);
                adapter.UpdateCommand.Transaction = tx;
                adapter.UpdateCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter parameter = adapter.UpdateCommand.Parameters.Add("@CHALLANID", SqlDbType.Int);
                parameter.SourceColumn = "CHALLANID";

                parameter = adapter.UpdateCommand.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar);
                parameter.SourceColumn = "BANKCHALLANNO";

                parameter = adapter.UpdateCommand.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar);
                parameter.SourceColumn = "LASTBANKCHALLANNO";

                parameter = adapter.UpdateCommand.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.DateTime);
                parameter.SourceColumn = "CHALLANPAIDDATE";

                parameter = adapter.UpdateCommand.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.DateTime);
                parameter.SourceColumn = "LASTCHALLANPAIDDATE";

                //Journal Number
                parameter = adapter.UpdateCommand.Parameters.Add("@JOURNALNO", SqlDbType.VarChar);
                parameter.SourceColumn = "JOURNALNO";

                parameter = adapter.UpdateCommand.Parameters.Add("@BCINSTATUS", SqlDbType.VarChar);
                parameter.SourceColumn = "BCINSTATUS";

                adapter.UpdateCommand.Parameters["@CHALLANID"].SourceVersion = DataRowVersion.Original;

                // Matching works as in UpdateCINDetails: the first stored row with an equal
                // CHALLANID takes the values, later duplicates win, and unmatched rows are
                // skipped. Here the incoming columns use the stored names BANKCHALLANNO and
                // CHALLANPAIDDATE.
                foreach (DataRow row in cinTable.Rows)
                {
                    foreach (DataRow tblRow in challanTable.Rows)
                    {
                        if (Convert.ToInt32(tblRow["CHALLANID"]) == Convert.ToInt32(row["CHALLANID"]))
                        {
                            tblRow["BANKCHALLANNO"] = row["BANKCHALLANNO"].ToString();
                            tblRow["LASTBANKCHALLANNO"] = row["BANKCHALLANNO"].ToString();
                            // The paid date is assigned as its string form, so the stored column's
                            // type decides how the text is converted back; text it cannot convert
                            // throws and rolls back the update.
                            tblRow["CHALLANPAIDDATE"] = row["CHALLANPAIDDATE"].ToString();
                            tblRow["LASTCHALLANPAIDDATE"] = row["CHALLANPAIDDATE"].ToString();
                            //Journal Number
                            tblRow["JOURNALNO"] = row["JOURNALNO"].ToString();
                            tblRow["BCINSTATUS"] = row["BCINSTATUS"].ToString();

                            break;
                        }
                    }
                }

                adapter.Update(challanTable);
                challanTable = null;
                tx.Commit();
            }
            catch (Exception)
            {
                returnVal = false;
                tx.Rollback();
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Returns the first table from USP_TDS_GetCINTableForRALNELIA, which takes no parameters.
        /// </summary>
        public override DataTable GetCINTableForTMB()
        {
            using (DbCommand cmd = new SqlCommand("USP_TDS_GetCINTableForRALNELIA"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                return DB.GetDataSet(cmd).Tables[0];
            }
        }

        /// <summary>
        /// Copies the bank challan number and paid date from cinTable onto stored rows with the
        /// same CHALLANID. It then saves them through USP_TDS_UpdateCINDetailsForRALNELIA in one
        /// transaction and returns false after rollback on any failure.
        /// </summary>
        public override bool UpdateCINDetailsForTMB(DataTable cinTable, string challanIDs)
        {
            bool returnVal = true;

            SqlTransaction tx;
            // The rows to edit are loaded through GetCINTableForBOM, not GetCINTableForTMB, with
            // the challan-ID string and ischallanid true.
            DataTable challanTable = GetCINTableForBOM(challanIDs, true);
            SqlConnection conn = DB.Connection as SqlConnection;
            conn.Open();
            tx = conn.BeginTransaction();

            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.UpdateCommand = new SqlCommand("USP_TDS_UpdateCINDetailsForRALNELIA", conn);
                adapter.UpdateCommand.Transaction = tx;
                adapter.UpdateCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter parameter = adapter.UpdateCommand.Parameters.Add("@CHALLANID", SqlDbType.Int);
                parameter.SourceColumn = "CHALLANID";

                parameter = adapter.UpdateCommand.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar);
                parameter.SourceColumn = "BANKCHALLANNO";

                parameter = adapter.UpdateCommand.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar);
                parameter.SourceColumn = "LASTBANKCHALLANNO";

                parameter = adapter.UpdateCommand.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.DateTime);
                parameter.SourceColumn = "CHALLANPAIDDATE";

                parameter = adapter.UpdateCommand.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.DateTime);
                parameter.SourceColumn = "LASTCHALLANPAIDDATE";

                // CHALLANID is taken from the original row version, as in the other CIN updaters.
                adapter.UpdateCommand.Parameters["@CHALLANID"].SourceVersion = DataRowVersion.Original;

                // Only the challan number and paid date columns and their LAST copies are filled;
                // the journal number and status are not part of this update.
                foreach (DataRow row in cinTable.Rows)
                {
                    foreach (DataRow tblRow in challanTable.Rows)
                    {
                        if (Convert.ToInt32(tblRow["CHALLANID"]) == Convert.ToInt32(row["CHALLANID"]))
                        {
                            tblRow["BANKCHALLANNO"] = row["BANKCHALLANNO"].ToString();
                            tblRow["LASTBANKCHALLANNO"] = row["BANKCHALLANNO"].ToString();
                            tblRow["CHALLANPAIDDATE"] = row["CHALLANPAIDDATE"].ToString();
                            tblRow["LASTCHALLANPAIDDATE"] = row["CHALLANPAIDDATE"].ToString();

                            break;
                        }
                    }
                }

                // Update sends each changed row through the procedure inside tx, and the commit
                // follows only if all of those calls succeed.
                adapter.Update(challanTable);
                challanTable = null;
                tx.Commit();
            }
            catch (Exception)
            {
                returnVal = false;
                tx.Rollback();
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            return returnVal;
        }
    }
}
