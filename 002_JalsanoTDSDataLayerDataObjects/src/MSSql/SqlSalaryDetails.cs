/*
 * Reads and writes salary, deduction and income-tax records for deductees through SQL Server
 * stored procedures. Each method builds a stored-procedure command, adds its parameters, and runs
 * it through DB's GetDataReader, GetDataSet, ExecuteScalar or ExecuteNonQuery. Readers are handed
 * to the inherited mapping helpers and then closed. SaveSalaryDetail is the exception: it opens
 * DB.Connection itself and runs all its calls inside one transaction. That transaction saves the
 * main record, then uses the returned ID to delete and re-save the section 16, section 10, 80C,
 * Chapter VIA and relief under section 89 rows, so either all of them are committed or none are.
 * The standalone Save*Details methods run one command per item with no transaction of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// SQL Server implementation of the SalaryDetailsDAO contract. Every public member overrides
    /// the base class and relies on the inherited DB member and the mapping helpers such as
    /// GetSalaryDetailFromReader and the Get*Collection methods.
    /// </summary>
    public class SqlSalaryDetails : SalaryDetailsDAO
    {
        /// <summary>
        /// Gets the 'SalaryDetail' from the database based on "deducteeID and branchID"
        /// </summary>
        /// <param name="deducteeID">The deducteeID value to search for</param>
        /// <param name="branchID">The branchID value to search for</param>
        /// <returns>Null if noting found</returns>
        public override Jalsano.TDS.BusinessObjects.SalaryDetails GetSalaryDetail(int deducteeID, int branchID)
        {
            // Stays null unless the procedure returns at least one row, so callers must handle a
            // null result for an unknown deductee and branch pair.
            SalaryDetails salaryDetail = null;
            DbCommand cmd = new SqlCommand() 
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetSalaryDetails"
            };

            // Both keys are sent together, so a deductee is looked up within one branch only; the
            // same deductee under another branch is a different record.
            cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            DbDataReader rdr = DB.GetDataReader(cmd);

            // A null reader counts as no data. Only the first row is mapped, and any further rows
            // the procedure returns are ignored.
            if (rdr != null && rdr.Read())
            {
                salaryDetail = GetSalaryDetailFromReader(rdr);
            }

            // The reader is closed and disposed whether or not a row was read, so the result above
            // is mapped before this point and does not depend on the reader afterwards.
            if(rdr != null)
            {
                rdr.Close();
                rdr.Dispose();
            }           

            cmd.Dispose();
            return salaryDetail;
        }

        /// <summary>
        /// Returns the paginated data as a 'DataTable' structure
        /// </summary>
        /// <param name="startRow">The start row</param>
        /// <param name="pageSize">The page size</param>
        /// <param name="branchID">Branch ID</param>
        /// <returns>The requested page of salary details</returns>
        public override DataTable GetSalaryDetails(int startRow, int pageSize, int branchID)
        {
            // Paging happens in the procedure: this method forwards the window and branch and
            // returns whatever rows come back.
            DbCommand cmd = new SqlCommand() 
            { 
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetSalaryDetailsPaged"
            };

            // startRow and pageSize are passed through unchecked. Their base and any bounds are up
            // to the procedure.
            cmd.Parameters.Add(new SqlParameter("@StartRow", startRow));
            cmd.Parameters.Add(new SqlParameter("@PageSize", pageSize));
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            DataTable dtSalaryDetails = new DataTable();
            // Only the first table of the returned set is used. If the set holds no tables,
            // indexing Tables[0] throws, and the exception leaves this method uncaught.
            dtSalaryDetails=DB.GetDataSet(cmd).Tables[0];
            cmd.Dispose();

            return dtSalaryDetails;
        }


        /// <summary>
        /// Returns the total number of salary records for a branch, which pairs with
        /// GetSalaryDetails for paging. For example, a count of 45 at a page size of 20 gives three
        /// pages.
        /// </summary>
        public override int GetSalaryDetailsCount(int branchID)
        {
            int salaryDetailsCount = 0;

            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetSalarayDetailsCount"
            };

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            // Convert.ToInt32 turns a null scalar into 0, but a DBNull result throws
            // InvalidCastException. Nothing here catches that exception.
            salaryDetailsCount = Convert.ToInt32(DB.ExecuteScalar(cmd));

            cmd.Dispose();
            return salaryDetailsCount;
        }

        /// <summary>
        /// Insert/Update record in the databse.
        /// </summary>
        /// <returns>Salary Detail ID, or -1 if saving failed</returns>
        public override int SaveSalaryDetail(Jalsano.TDS.BusinessObjects.SalaryDetails salaryDetail)
        {
            // SalaryDetailsID becomes the ID returned by the save procedure, or -1 after any
            // failure inside the try. rowsAffected is reused below to hold the scalar returned by
            // each Chapter VIA save.
            int SalaryDetailsID = 0;
            int rowsAffected = 0;
            // The as cast gives null if DB.Connection is not a SqlConnection, and Open then
            // throws. Open and BeginTransaction sit outside the try, so their failures reach the
            // caller instead of producing -1.
            SqlConnection conn = (DB.Connection as SqlConnection);
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                // One command object is reused for every procedure in this save. Before each call
                // it switches CommandText and clears Parameters so no earlier argument is carried
                // over.
                SqlCommand command = new SqlCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.Connection = conn;
                // SqlClient refuses to run a command on a connection with a pending local
                // transaction unless the command's Transaction is set, so this binding is needed
                // for every call below.
                command.Transaction = trans;
                command.Parameters.Clear();
                command.CommandText = "USP_TDS_SaveSalaryDetails";
                // The scalar this procedure returns is read further down as the saved record's ID
                // and becomes the key for all the child rows.
                command.Parameters.Add("@SALARYDETAILID", System.Data.SqlDbType.Int).Value = salaryDetail.SalaryDetailID; ;
                command.Parameters.Add("@DEDUCTEEID", System.Data.SqlDbType.Int).Value = salaryDetail.DeducteeID;
                command.Parameters.Add("@BRANCHID", System.Data.SqlDbType.Int).Value = salaryDetail.BranchID;
                // All amounts from here on are sent as Decimal parameters with the property values
                // assigned as they are; no rounding or checks happen in this method.
                command.Parameters.Add("@BASICSALARY", System.Data.SqlDbType.Decimal).Value = salaryDetail.BasicSalary;
                command.Parameters.Add("@TAXABLEALLOWANCE", System.Data.SqlDbType.Decimal).Value = salaryDetail.TaxableAllowance; ;
                command.Parameters.Add("@PERKACCUNFURNISHED", System.Data.SqlDbType.Decimal).Value = salaryDetail.PerkWhereAccIsUnfurnished;
                command.Parameters.Add("@PERKFURNISHEDVALUE", System.Data.SqlDbType.Decimal).Value = salaryDetail.PerkFurnishedValue;
                command.Parameters.Add("@COSTOFFURNITURE", System.Data.SqlDbType.Decimal).Value = salaryDetail.CostOfFurniture;
                command.Parameters.Add("@FURNITURERENTALS", System.Data.SqlDbType.Decimal).Value = salaryDetail.FurnitureRentals;
                command.Parameters.Add("@PERQVALUEOFFURNITURE", System.Data.SqlDbType.Decimal).Value = salaryDetail.PerquisiteValueOfFurniture;
                command.Parameters.Add("@PERKFURNISHEDTOTAL", System.Data.SqlDbType.Decimal).Value = salaryDetail.PerkFurnishedTotal;
                command.Parameters.Add("@RENTPAIDBYEMP", System.Data.SqlDbType.Decimal).Value = salaryDetail.RentPaidByEmployee;
                command.Parameters.Add("@VALUEOFPERQUISITES", System.Data.SqlDbType.Decimal).Value = salaryDetail.ValueOfPerquisites;
                command.Parameters.Add("@CONVEYANCE", System.Data.SqlDbType.Decimal).Value = salaryDetail.Conveyance;
                command.Parameters.Add("@REMUNERATION", System.Data.SqlDbType.Decimal).Value = salaryDetail.Remuneration;
                command.Parameters.Add("@TAXABLELTC", System.Data.SqlDbType.Decimal).Value = salaryDetail.TaxableLTC;
                command.Parameters.Add("@OTHERBENEFITS", System.Data.SqlDbType.Decimal).Value = salaryDetail.OtherBenefits;
                command.Parameters.Add("@PFINEXCESSOF12PERC", System.Data.SqlDbType.Decimal).Value = salaryDetail.PFInExcessOf12Perc;
                command.Parameters.Add("@EXCESSINTERESTCREDITED", System.Data.SqlDbType.Decimal).Value = salaryDetail.ExcessInterestCredited;
                command.Parameters.Add("@TOTALPERQUISITE", System.Data.SqlDbType.Decimal).Value = salaryDetail.TotalValueOfPerquisite;
                command.Parameters.Add("@TAXABLEPERQUISITES", System.Data.SqlDbType.Decimal).Value = salaryDetail.TaxablePerquisites;
                command.Parameters.Add("@EXEMPTEDALLOWANCES", System.Data.SqlDbType.Decimal).Value = salaryDetail.ExemptedAllowances;
                command.Parameters.Add("@GROSSSALARY", System.Data.SqlDbType.Decimal).Value = salaryDetail.GrossSalary;
                command.Parameters.Add("@DEDUCTIONUS16", System.Data.SqlDbType.Decimal).Value = salaryDetail.DeductionUnderSection16;
                command.Parameters.Add("@INCOMEFROMSALARIES", System.Data.SqlDbType.Decimal).Value = salaryDetail.IncomeFromSalaries;
                command.Parameters.Add("@ISOTHERINCOMEDETAILSOPTED", System.Data.SqlDbType.Decimal).Value = salaryDetail.IsOtherIncomeDetailsOpted;
                command.Parameters.Add("@SALARYFROMPREVEMP", System.Data.SqlDbType.Decimal).Value = salaryDetail.SalaryFromPrevEmployment;
                command.Parameters.Add("@INCOMEFROMHOUSEPROPERTY", System.Data.SqlDbType.Decimal).Value = salaryDetail.IncomeFromHouseProperty;
                command.Parameters.Add("@INCOMEFROMBUSINESS", System.Data.SqlDbType.Decimal).Value = salaryDetail.IncomeFromBusiness;
                command.Parameters.Add("@CAPITALGAINS", System.Data.SqlDbType.Decimal).Value = salaryDetail.CapitalGains;
                command.Parameters.Add("@INCOMEFROMOTHERSOURCES", System.Data.SqlDbType.Decimal).Value = salaryDetail.IncomeFormOtherSources;
                command.Parameters.Add("@OTHERINCOME", System.Data.SqlDbType.Decimal).Value = salaryDetail.OtherIncome;
                command.Parameters.Add("@GROSSTOTALINCOME", System.Data.SqlDbType.Decimal).Value = salaryDetail.GrossTotalIncome;
                command.Parameters.Add("@TOTALDEDUNDERCHAPTERVIA", System.Data.SqlDbType.Decimal).Value = salaryDetail.TotalDedUnderChapter6A;
                command.Parameters.Add("@TOTALTAXABLEINCOME", System.Data.SqlDbType.Decimal).Value = salaryDetail.TotalTaxableIncome;
                command.Parameters.Add("@TAXONTOTALINCOME", System.Data.SqlDbType.Decimal).Value = salaryDetail.TaxOnTotalIncome;
                command.Parameters.Add("@SURCHARGE", System.Data.SqlDbType.Decimal).Value = salaryDetail.Surcharge;
                command.Parameters.Add("@EDUCATIONCESS", System.Data.SqlDbType.Decimal).Value = salaryDetail.EducationCess;
                command.Parameters.Add("@TOTALINCOMETAXPAYABLE", System.Data.SqlDbType.Decimal).Value = salaryDetail.TotalITPayable;
                command.Parameters.Add("@RELIEFUS89", System.Data.SqlDbType.Decimal).Value = salaryDetail.ReliefUnderSection89;
                command.Parameters.Add("@NETTAXPAYABLE", System.Data.SqlDbType.Decimal).Value = salaryDetail.NetTaxPayable;
                command.Parameters.Add("@TDSITDEDUCTED", System.Data.SqlDbType.Decimal).Value = salaryDetail.IncomeTaxDeducted;
                command.Parameters.Add("@TDSSURCHARGEDEDUCTED", System.Data.SqlDbType.Decimal).Value = salaryDetail.SurchargeDeducted;
                command.Parameters.Add("@EDUCESSDEDUCTED", System.Data.SqlDbType.Decimal).Value = salaryDetail.EducationCessDeducted;
                command.Parameters.Add("@PREVEMPINCOMETAX", System.Data.SqlDbType.Decimal).Value = salaryDetail.PrevEmpIncomeTax;
                command.Parameters.Add("@PREVEMPSURCHARGE", System.Data.SqlDbType.Decimal).Value = salaryDetail.PrevEmpSurcharge;
                command.Parameters.Add("@PREVEMPCESS", System.Data.SqlDbType.Decimal).Value = salaryDetail.PrevEmpCess;
                command.Parameters.Add("@MANUALINCOMETAX", System.Data.SqlDbType.Decimal).Value = salaryDetail.ManualIncomeTax;
                command.Parameters.Add("@MANUALSURCHARGE", System.Data.SqlDbType.Decimal).Value = salaryDetail.ManualSurcharge;
                command.Parameters.Add("@MANUALCESS", System.Data.SqlDbType.Decimal).Value = salaryDetail.ManualCess;
                command.Parameters.Add("@TOTALTDS", System.Data.SqlDbType.Decimal).Value = salaryDetail.TotalTDS;
                command.Parameters.Add("@TAXPAYABLE", System.Data.SqlDbType.Decimal).Value = salaryDetail.TaxPayable;
                command.Parameters.Add("@CREDITUS87A", System.Data.SqlDbType.Decimal).Value = salaryDetail.CreditUS87A;
                // When MoreDetails is null or empty, none of the parameters in this block are
                // added. The save procedure must then work without them.
                if (salaryDetail.MoreDetails != null)
                {
                    foreach (MoreDetails moreDetails in salaryDetail.MoreDetails)
                    {
                        // Empty strings are turned into null values, so blank text reaches the
                        // procedure as a missing value rather than as an empty string.
                        command.Parameters.Add("@PANLL1", System.Data.SqlDbType.VarChar).Value = moreDetails.PANLL1==""?null:moreDetails.PANLL1;
                        command.Parameters.Add("@NAMELL1", System.Data.SqlDbType.VarChar).Value = moreDetails.NameLL1==""?null:moreDetails.NameLL1;
                        command.Parameters.Add("@PANLL2", System.Data.SqlDbType.VarChar).Value = moreDetails.PANLL2 == "" ? null : moreDetails.PANLL2;
                        command.Parameters.Add("@NAMELL2", System.Data.SqlDbType.VarChar).Value = moreDetails.NameLL2 == "" ? null : moreDetails.NameLL2;
                        command.Parameters.Add("@PANLL3", System.Data.SqlDbType.VarChar).Value = moreDetails.PANLL3 == "" ? null : moreDetails.PANLL3;
                        command.Parameters.Add("@NAMELL3", System.Data.SqlDbType.VarChar).Value = moreDetails.NameLL3 == "" ? null : moreDetails.NameLL3;
                        command.Parameters.Add("@PANLL4", System.Data.SqlDbType.VarChar).Value = moreDetails.PANLL4 == "" ? null : moreDetails.PANLL4;
                        command.Parameters.Add("@NAMELL4", System.Data.SqlDbType.VarChar).Value = moreDetails.NameLL4 == "" ? null : moreDetails.NameLL4;
                        command.Parameters.Add("@PANLEND1", System.Data.SqlDbType.VarChar).Value = moreDetails.PANLend1 == "" ? null : moreDetails.PANLend1;
                        command.Parameters.Add("@NAMELEND1", System.Data.SqlDbType.VarChar).Value = moreDetails.NameLend1 == "" ? null : moreDetails.NameLend1;
                        command.Parameters.Add("@PANLEND2", System.Data.SqlDbType.VarChar).Value = moreDetails.PANLend2 == "" ? null : moreDetails.PANLend2;
                        command.Parameters.Add("@NAMELEND2", System.Data.SqlDbType.VarChar).Value = moreDetails.NameLend2 == "" ? null : moreDetails.NameLend2;
                        command.Parameters.Add("@PANLEND3", System.Data.SqlDbType.VarChar).Value = moreDetails.PANLend3 == "" ? null : moreDetails.PANLend3;
                        command.Parameters.Add("@NAMELEND3", System.Data.SqlDbType.VarChar).Value = moreDetails.NameLend3 == "" ? null : moreDetails.NameLend3;
                        command.Parameters.Add("@PANLEND4", System.Data.SqlDbType.VarChar).Value = moreDetails.PANLend4 == "" ? null : moreDetails.PANLend4;
                        command.Parameters.Add("@NAMELEND4", System.Data.SqlDbType.VarChar).Value = moreDetails.NameLend4 == "" ? null : moreDetails.NameLend4;
                        command.Parameters.Add("@SAFNAME", System.Data.SqlDbType.VarChar).Value = moreDetails.superannuationName == "" ? null : moreDetails.superannuationName;
                        // A date equal to Common.DefaultDate is treated as unset, and its
                        // parameter is left out entirely rather than sent. The two dates are
                        // checked separately, so one can be sent without the other.
                        if (moreDetails.ContributionFrom != Common.DefaultDate)
                            command.Parameters.Add("@SAFFROMDATE", System.Data.SqlDbType.SmallDateTime).Value = moreDetails.ContributionFrom;
                        if (moreDetails.ContributionTo != Common.DefaultDate)
                            command.Parameters.Add("@SAFTODATE", System.Data.SqlDbType.SmallDateTime).Value = moreDetails.ContributionTo;
                        // These three amounts are always added when a MoreDetails item exists,
                        // even when both dates were omitted.
                        command.Parameters.Add("@AMTREPAID", System.Data.SqlDbType.Decimal).Value = moreDetails.ContributionRepaid;
                        command.Parameters.Add("@SAFTAXRATE", System.Data.SqlDbType.Decimal).Value = moreDetails.AverageTaxRate;
                        command.Parameters.Add("@SAFTAXDEDUCTED", System.Data.SqlDbType.Decimal).Value = moreDetails.TaxDeducted;
                        // The procedure takes one set of these parameters, so only the first item is sent.
                        break;
                    }
                }
                // A null scalar converts to 0, and a DBNull scalar throws and lands in the catch
                // with -1. Only a positive ID goes on to the child rows. A result of 0 or below is
                // still committed and returned as it is, with no child rows touched.
                SalaryDetailsID = Convert.ToInt32(command.ExecuteScalar());
                if (SalaryDetailsID > 0)
                {
                    // Clear is needed because the command still carries every parameter of the
                    // save call. SQL Server rejects a procedure call that supplies arguments the
                    // procedure does not declare.
                    command.Parameters.Clear();
                    command.CommandText = "USP_TDS_DeleteSection16Details";
                    command.Parameters.Add("@SALARYDETAILID", System.Data.SqlDbType.Int).Value = SalaryDetailsID;
                    command.ExecuteNonQuery();
                    // The delete above runs even when this list is null or empty, so after the
                    // commit such a record has no section 16 rows at all.
                    if (salaryDetail.Section16Details != null)
                    {
                        if (salaryDetail.Section16Details.Count > 0)
                        {
                            // CommandText is set once before the loop because nothing inside the
                            // loop changes it. Only the parameters are rebuilt for each item.
                            command.CommandText = "USP_TDS_SaveSection16Details";
                            foreach (Section16Details section16Details in salaryDetail.Section16Details)
                            {
                                command.Parameters.Clear();
                                command.Parameters.Add("@SALARYDETAILID", System.Data.SqlDbType.Int).Value = SalaryDetailsID;
                                // Every row is sent with -1 as its detail ID and an empty remark.
                                // The item's own Section16DetailID and Remarks are not used here,
                                // unlike in SaveSection16Details.
                                command.Parameters.Add("@SECTION16DETAILID", System.Data.SqlDbType.Int).Value = -1;
                                command.Parameters.Add("@SALARYSECTIONID", System.Data.SqlDbType.Int).Value = section16Details.SalarySectionID;
                                command.Parameters.Add("@AMOUNT", System.Data.SqlDbType.Decimal).Value = section16Details.Amount;
                                command.Parameters.Add("@REMARKS", System.Data.SqlDbType.VarChar).Value = "";
                                command.ExecuteNonQuery();
                            }
                        }
                    }

                    command.Parameters.Clear();
                    // Section 10 rows follow the same pattern: delete everything for this salary
                    // detail, then re-save whatever the object carries.
                    command.CommandText = "USP_TDS_DeleteSection10Details";
                    command.Parameters.Add("@SALARYDETAILID", System.Data.SqlDbType.Int).Value = SalaryDetailsID;
                    command.ExecuteNonQuery();
                    if (salaryDetail.Section10Details != null)
                    {
                        if (salaryDetail.Section10Details.Count > 0)
                        {
                            // As with section 16, the procedure name is set once and each item
                            // gets a fresh parameter set with -1 as its detail ID.
                            command.CommandText = "USP_TDS_SaveSection10Details";
                            foreach (Section10Details section10Details in salaryDetail.Section10Details)
                            {
                                command.Parameters.Clear();
                                command.Parameters.Add("@SALARYDETAILID", System.Data.SqlDbType.Int).Value = SalaryDetailsID;
                                command.Parameters.Add("@SECTION10DETAILID", System.Data.SqlDbType.Int).Value = -1;
                                command.Parameters.Add("@SALARYSECTIONID", System.Data.SqlDbType.Int).Value = section10Details.SalarySectionID;
                                command.Parameters.Add("@AMOUNT", System.Data.SqlDbType.Decimal).Value = section10Details.Amount;
                                // Remarks is sent through ToString. A null Remarks therefore
                                // throws, which rolls back the whole save and returns -1.
                                command.Parameters.Add("@REMARKS", System.Data.SqlDbType.VarChar).Value = section10Details.Remarks.ToString();
                                command.ExecuteNonQuery();
                            }
                        }
                    }

                    // Deleting the records in 80C Table before we reenter. The 80C data is saved here,
                    // so first we delete the data and reenter it. So this delete/enter happens inside a transaction.
                    command.Parameters.Clear();
                    // The 80C rows are cleared whatever the Chapter VIA list holds. They are
                    // re-saved only under section-3 Chapter VIA items in the loop below, so with
                    // no such item the 80C data ends up empty.
                    command.CommandText = "USP_TDS_DeleteExisting80CDetails";
                    command.Parameters.Add("@SALARYDETAILID", System.Data.SqlDbType.Int).Value = SalaryDetailsID;
                    command.ExecuteNonQuery();

                    //Delete the existing Chapter VIA data before saving it again, so that the data
                    //is not stored twice
                    command.Parameters.Clear();
                    command.CommandText = "USP_TDS_DeleteChapterVIADetails";
                    command.Parameters.Add("@SALARYDETAILID", System.Data.SqlDbType.Int).Value = SalaryDetailsID;
                    command.ExecuteNonQuery();

                    // A null or empty Chapter VIA list leaves both the Chapter VIA and the 80C
                    // rows empty after the commit, because both deletes above have already run.
                    if (salaryDetail.ChapterVIADetails != null)
                    {
                        if (salaryDetail.ChapterVIADetails.Count > 0)
                        {
                            foreach (ChapterVIADetails chapterVIADetails in salaryDetail.ChapterVIADetails)
                            {
                                // CommandText is reset on every pass because the 80C branch
                                // switches it to USP_TDS_Save80CDetails. Without this reset the
                                // next Chapter VIA item would be sent to the 80C procedure.
                                command.CommandText = "USP_TDS_SaveChapterVIADetails";
                                command.Parameters.Clear();
                                command.Parameters.Add("@SALARYDETAILID", System.Data.SqlDbType.Int).Value = SalaryDetailsID;
                                command.Parameters.Add("@CHAPTERVIADETAILID", System.Data.SqlDbType.Int).Value = -1;
                                command.Parameters.Add("@SALARYSECTIONID", System.Data.SqlDbType.Int).Value = chapterVIADetails.SalarySectionID;
                                command.Parameters.Add("@GROSSAMOUNT", System.Data.SqlDbType.Decimal).Value = chapterVIADetails.GrossAmount;
                                command.Parameters.Add("@QUALIFYINGAMOUNT", System.Data.SqlDbType.Decimal).Value = chapterVIADetails.QualifyingAmount;
                                command.Parameters.Add("@DEDUCTIBLEAMOUNT", System.Data.SqlDbType.Decimal).Value = chapterVIADetails.DeductibleAmount;
                                command.Parameters.Add("@REMARKS", System.Data.SqlDbType.VarChar).Value = "";

                                //CHP6AID
                                rowsAffected = Common.ConvertToInt(command.ExecuteScalar());

                                //Insert section80C for section 80C (SALARYSECTION ID=3) if the user has made any 80C entries
                                if (chapterVIADetails.SalarySectionID == 3 && salaryDetail.C80CDetails.Count > 0)
                                {
                                    command.CommandText = "USP_TDS_Save80CDetails";
                                    foreach (CVIA80C cvia80C in salaryDetail.C80CDetails)
                                    {
                                        command.Parameters.Clear();
                                        command.Parameters.Add("@CHAPTERVIADETAILID", System.Data.SqlDbType.Int).Value = rowsAffected;
                                        // Each 80C row carries its item code CVIA80CID and the
                                        // three amounts, and is linked to the Chapter VIA row just
                                        // saved rather than to the deductee.
                                        command.Parameters.Add("@C80CID", System.Data.SqlDbType.Int).Value = cvia80C.CVIA80CID;
                                        command.Parameters.Add("@GROSS", System.Data.SqlDbType.Decimal).Value = cvia80C.GrossAmount;
                                        command.Parameters.Add("@QUALIFYING", System.Data.SqlDbType.Decimal).Value = cvia80C.QualifyingAmount;
                                        command.Parameters.Add("@DEDUCTIBLE", System.Data.SqlDbType.Decimal).Value = cvia80C.DeductibleAmount;
                                        command.ExecuteNonQuery();
                                    }
                                }
                            }
                        }
                    }

                    command.Parameters.Clear();
                    // Relief under section 89 uses the same clear-then-re-save order as the other
                    // child tables, keyed on the same salary detail ID.
                    command.CommandText = "USP_TDS_DeleteReliefUS89Details";
                    command.Parameters.Add("@SALARYDETAILID", System.Data.SqlDbType.Int).Value = SalaryDetailsID;
                    command.ExecuteNonQuery();
                    if (salaryDetail.ReliefUS89Details != null)
                    {
                        if (salaryDetail.ReliefUS89Details.Count > 0)
                        {
                            command.CommandText = "USP_TDS_SaveReliefUS89Details";
                            foreach (ReliefUS89Details reliefUS89Details in salaryDetail.ReliefUS89Details)
                            {
                                command.Parameters.Clear();
                                command.Parameters.Add("@SALARYDETAILID", System.Data.SqlDbType.Int).Value = SalaryDetailsID;
                                // FinYear is sent as an Int, one row per financial year entry in
                                // the list, with no check for duplicate years here.
                                command.Parameters.Add("@FINANCIALYEAR", System.Data.SqlDbType.Int).Value = reliefUS89Details.FinYear;
                                command.Parameters.Add("@TAXABLEINCOME", System.Data.SqlDbType.Decimal).Value = reliefUS89Details.TaxableIncome;
                                command.Parameters.Add("@ARREARRECEIVED", System.Data.SqlDbType.Decimal).Value = reliefUS89Details.ArrearReceived;
                                command.Parameters.Add("@RELIEFAMOUNT", System.Data.SqlDbType.Decimal).Value = reliefUS89Details.ReliefAmount;
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // The commit is reached only after the main save and every child delete and insert
                // have succeeded. An exception at any step skips it and goes to the catch.
                trans.Commit();
            }
            catch 
            {
                // The exception is discarded after the rollback. The caller learns of the failure
                // only through the -1 return, with no error detail.
                trans.Rollback();
                SalaryDetailsID = -1;
            }
            finally
            {
                // Runs on success and on failure alike. The connection taken from DB.Connection is
                // closed and disposed here, so this method ends its use of that object.
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
                conn.Dispose();
            }
            return SalaryDetailsID;
        }

        /// <summary>
        /// Method To Save Chapter VIA Details.
        /// </summary>
        /// <param name="chapterVIADetails">Chapter VIA Details To Save</param>
        /// <param name="salaryDetailsID">Salary Detail(Entity) ID</param>
        /// <returns>No. Of Rows Affected</returns>
        public override int SaveChapterVIADetails(List<ChapterVIADetails> chapterVIADetails, int salaryDetailsID)
        {
            // Runs outside any transaction, so items saved before a failing item stay saved. An
            // empty list returns 0, and a null list throws at Count.
            int rowsAffeted =0;
            for (int i = 0; i < chapterVIADetails.Count; i++)
            {
                // This writes the ID into the caller's objects as a side effect, so the list comes
                // back stamped with salaryDetailsID.
                chapterVIADetails[i].SalaryDetailID = salaryDetailsID;
                
                DbCommand cmd = new SqlCommand()
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_SaveChapterVIADetails"
                };
                
                cmd.Parameters.Add(new SqlParameter("@SALARYDETAILID", chapterVIADetails[i].SalaryDetailID));
                // The item's own ChapterVIADetailID and Remarks are sent here, unlike the
                // transactional save, which always sends -1 and an empty remark.
                cmd.Parameters.Add(new SqlParameter("@CHAPTERVIADETAILID", chapterVIADetails[i].ChapterVIADetailID));
                cmd.Parameters.Add(new SqlParameter("@SALARYSECTIONID", chapterVIADetails[i].SalarySectionID));
                cmd.Parameters.Add(new SqlParameter("@GROSSAMOUNT", chapterVIADetails[i].GrossAmount));
                cmd.Parameters.Add(new SqlParameter("@QUALIFYINGAMOUNT", chapterVIADetails[i].QualifyingAmount));
                cmd.Parameters.Add(new SqlParameter("@DEDUCTIBLEAMOUNT", chapterVIADetails[i].DeductibleAmount));
                cmd.Parameters.Add(new SqlParameter("@REMARKS", chapterVIADetails[i].Remarks));
                // Overwritten on each pass, so only the last item's count is returned. Three items
                // that each affect one row return 1, not 3.
                rowsAffeted = Common.ConvertToInt(DB.ExecuteNonQuery(cmd));
            }
            return rowsAffeted;
        }

        /// <summary>
        /// Method To Save Section 16 Deductions.
        /// </summary>
        /// <param name="section16Details">Section 16 Deductions To Save</param>
        /// <param name="salaryDetailsID">Salary Detail(Entity) ID</param>
        /// <returns>No. Of Rows Affected</returns>
        public override int SaveSection16Details(List<Section16Details> section16Details, int salaryDetailsID)
        {
            // Same shape as SaveChapterVIADetails: stamps each item with salaryDetailsID, runs one
            // call per item with no transaction, and returns the last call's count or 0 for an
            // empty list.
            int rowsAffeted = 0;
            for (int i = 0; i < section16Details.Count; i++)
            {
                section16Details[i].SalaryDetailID = salaryDetailsID;

                DbCommand cmd = new SqlCommand()
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_SaveSection16Details"
                };

                cmd.Parameters.Add(new SqlParameter("@SALARYDETAILID", section16Details[i].SalaryDetailID));
                // The item's own Section16DetailID and Remarks are forwarded, so what each call
                // does for a given row is decided by the procedure.
                cmd.Parameters.Add(new SqlParameter("@SECTION16DETAILID", section16Details[i].Section16DetailID));
                cmd.Parameters.Add(new SqlParameter("@SALARYSECTIONID", section16Details[i].SalarySectionID));
                cmd.Parameters.Add(new SqlParameter("@AMOUNT", section16Details[i].Amount));
                cmd.Parameters.Add(new SqlParameter("@REMARKS", section16Details[i].Remarks));
                rowsAffeted = Common.ConvertToInt(DB.ExecuteNonQuery(cmd));
            }
            return rowsAffeted;
        }

        /// <summary>
        /// Method To Save Section 10 Deductions.
        /// </summary>
        /// <param name="section10Details">Section 10 Deductions To Save</param>
        /// <param name="salaryDetailsID">Salary Detail(Entity) ID</param>
        /// <returns>No. Of Rows Affected</returns>
        public override int SaveSection10Details(List<Section10Details> section10Details, int salaryDetailsID)
        {
            // Same per-item pattern for section 10: caller objects are stamped, there is no
            // transaction, and only the last count is returned.
            int rowsAffeted = 0;
            for (int i = 0; i < section10Details.Count; i++)
            {
                section10Details[i].SalaryDetailID = salaryDetailsID;

                DbCommand cmd = new SqlCommand()
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_SaveSection10Details"
                };

                cmd.Parameters.Add(new SqlParameter("@SALARYDETAILID", section10Details[i].SalaryDetailID));
                cmd.Parameters.Add(new SqlParameter("@SECTION10DETAILID", section10Details[i].Section10DetailID));
                cmd.Parameters.Add(new SqlParameter("@SALARYSECTIONID", section10Details[i].SalarySectionID));
                cmd.Parameters.Add(new SqlParameter("@AMOUNT", section10Details[i].Amount));
                // Remarks is passed as the object itself. SqlParameter infers its type from that
                // value rather than from an explicit SqlDbType.
                cmd.Parameters.Add(new SqlParameter("@REMARKS", section10Details[i].Remarks));
                rowsAffeted = Common.ConvertToInt(DB.ExecuteNonQuery(cmd));
            }
            return rowsAffeted;
        }

        /// <summary>
        /// Method To Get Section 16 Deductions.
        /// </summary>
        /// <param name="salaryDetailsID">Salary Detail(Entity) ID</param>
        /// <returns>List Of Section16Details</returns>
        public override List<Section16Details> GetSection16Details(int salaryDetailsID)
        {
            // Fetches the section 16 rows saved under one salary detail ID, as written by
            // SaveSalaryDetail or SaveSection16Details.
            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetSection16Details"
            };

            SqlParameter[] param = new SqlParameter[]
            { 
                new SqlParameter("@SALARYDETAILID", salaryDetailsID)
            };
            cmd.Parameters.AddRange(param);

            DbDataReader dr = DB.GetDataReader(cmd);
            // The reader is passed to the mapping helper even when it is null, so that helper
            // decides what a null reader yields. The reader is closed only after mapping is
            // complete.
            List<Section16Details> section16Details = GetSection16DetailsCollection(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return section16Details;
        }

        /// <summary>
        /// Method To Get Chapter VIA Deductions.
        /// </summary>
        /// <param name="salaryDetailsID">Salary Detail(Entity) ID</param>
        /// <returns>List Of ChapterVIADeductions</returns>
        public override List<ChapterVIADetails> GetChapterVIADetails(int salaryDetailsID)
        {
            // Fetches the Chapter VIA rows for one salary detail ID. The 80C rows tied to them are
            // read separately through Get80CDetails.
            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetChapterVIADetails"
            };

            SqlParameter[] param = new SqlParameter[]
            { 
                new SqlParameter("@SALARYDETAILID", salaryDetailsID)
            };
            cmd.Parameters.AddRange(param);

            DbDataReader dr = DB.GetDataReader(cmd);
            // Mapping is finished before the reader is closed, because the collection helper reads
            // from the open reader.
            List<ChapterVIADetails> chapterVIADetails = GetChapterVIADetailsCollection(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return chapterVIADetails;
        }

        /// <summary>
        /// Method To Get Tax Policy Details.
        /// </summary>
        /// <param name="deducteeID">DeducteeID for whom Tax Policy Details are being fetched</param>
        /// <param name="formID">FormID of the TaxPolicy</param>
        /// <returns>Deduction</returns>
        public override Deduction GetTDSDetails(int deducteeID, int formID, bool IsSB)
        {
            // Starts as an empty Deduction rather than null, so when no row is found the caller
            // gets a blank object instead of null, unlike GetSalaryDetail.
            Deduction deduction = new Deduction();
            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetTDSDetails"
            };

            // IsSB is sent as a bool parameter alongside the deductee and form, so the same
            // deductee and form can yield different rows depending on that flag.
            SqlParameter[] param = new SqlParameter[]
            { 
                new SqlParameter("@DEDUCTEEID", deducteeID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@ISSB",IsSB)
            };
            cmd.Parameters.AddRange(param);

            DbDataReader dr = DB.GetDataReader(cmd);

            if (dr != null && dr.Read())
            {
                // This calls the reader overload of GetTDSDetails, which maps the current row.
                // Only the first row is used.
                deduction = GetTDSDetails(dr);
            }

            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }

            return deduction;
        }

        /// <summary>
        /// Method To Get SalarySections
        /// </summary>
        /// <returns>List Of SalarySections</returns>
        public override List<SalarySections> GetSalarySections()
        {
            // The empty list is replaced by whatever the mapping helper returns, so the result
            // depends on that helper when the reader is null.
            List<SalarySections> salarySections = new List<SalarySections>();
            SqlCommand cmd = new SqlCommand()
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_GetSalarySections"
                };
            // No parameters are sent. The sections are the same for every caller and are not
            // filtered by branch or deductee.
            DbDataReader dr = DB.GetDataReader(cmd);
            salarySections = GetSalarySectionsCollection(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return salarySections;
        }

        /// <summary>
        /// Method To Calculate Salarary Taxpolicy For All Employees.
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="excludeInvalidPAN">Determines whether to include invalid pans in the calculation</param>
        /// <returns>true if the stored procedure reports affected rows</returns>
        public override bool SaveAllEmployeeSalaries(int branchID, bool excludeInvalidPAN)
        {
            // Runs one procedure for the whole branch rather than a loop over employees here.
            // excludeInvalidPAN tells the procedure whether to skip deductees with invalid PANs.
            DbCommand cmd = new SqlCommand()
               {
                   CommandType = CommandType.StoredProcedure,
                   CommandText = "USP_TDS_SaveAllEmployeeSalaries"
               };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@EXCLUDEINVALIDPAN", excludeInvalidPAN));
            // Only a positive affected-row count counts as success. A count of 0 or a negative
            // value reported by ExecuteNonQuery returns false.
            bool updateStatus = Common.ConvertToInt(DB.ExecuteNonQuery(cmd)) > 0;
            cmd.Dispose();
            return updateStatus;
        }

        /// <summary>
        /// Gets the Salary detail count for the e-return.
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <returns>Salary Detail count</returns>
        /// <param name="excludeInvalidPAN">Determines whether to omit invalid pans in the calculation</param>
        
        public override int GetSalaryDetailsCountforEreturn(int branchID, bool excludeInvalidPAN)
        {
            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetSalaryCountforEreturn"
            };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@EXCLUDEINVALIDPAN", excludeInvalidPAN));

            // The same conversion rules as GetSalaryDetailsCount apply: a null scalar gives 0, and
            // DBNull throws out of the method.
            int salaryDetailsCount = Convert.ToInt32(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return salaryDetailsCount;
        }

        /// <summary>
        /// Gets the Salary Details ID
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <returns>List of Salary Details ID</returns>
        public override List<SalaryDetails> GetSalaryDetailID(int branchID)
        {
            // Each item returned has only SalaryDetailID and SerialNumber filled; every other
            // property keeps its default value.
            List<SalaryDetails> salarydetails = new List<SalaryDetails>();
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_GetSalaryDetailID", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID",branchID));
            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                // Rows are read until the reader is exhausted. A DBNull in either column makes
                // Convert.ToInt32 throw, and nothing here catches it.
                while (dr.Read())
                    salarydetails.Add(new SalaryDetails() { SalaryDetailID = Convert.ToInt32(dr["SALARYDETAILID"]), SerialNumber = Convert.ToInt32(dr["SERIALNO"]) });
            }
            if (dr != null)
                dr.Close();
            return salarydetails;
        }

        /// <summary>
        /// Gets the 80C details
        /// </summary>
        /// <param name="deducteeID">Deducte ID</param>
        /// <param name="CVIA80CDetID">80C detail ID</param>
        /// <returns>List of 80C details</returns>
        public override List<CVIA80C> Get80CDetails(int deducteeID,int CVIA80CDetID)
        {
            // Looks up 80C entries by deductee and 80C detail ID; the procedure decides how the
            // two keys combine.
            List<CVIA80C> CVIA80CDetails = new List<CVIA80C>();
            DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_Get80CDetails", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
            cmd.Parameters.Add(new SqlParameter("@CVIA80CDETID", CVIA80CDetID));
            DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                // Each column goes through the Common conversion helpers instead of direct casts,
                // so the handling of null columns is left to those helpers.
                while (dr.Read())
                    CVIA80CDetails.Add(new CVIA80C()
                    {
                        CVIA80CDetID = Common.ConvertToInt(dr["CVIA80CDETID"]),
                        CVIA80CID = Common.ConvertToInt(dr["C80CID"]),
                        CVIA80CDESC = Common.ConvertToString(dr["C80CDESC"]),
                        GrossAmount = Common.ConvertToDouble(dr["GROSS"]),
                        QualifyingAmount = Common.ConvertToDouble(dr["QUALIFYING"]),
                        DeductibleAmount = Common.ConvertToDouble(dr["DEDUCTIBLE"])
                    });
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            return CVIA80CDetails;
        }

        /// <summary>
        /// Saves the CVIA 80C Details
        /// </summary>
        /// <param name="CVIA80C">CVIA80C details</param>
        /// <param name="deducteeID">Deductee ID</param>
        /// <returns>True if saved</returns>
        public override bool Save80CDetails(CVIA80C CVIA80C, int deducteeID)
        {
            // Any exception while building or running the command, including a database error, is
            // swallowed and reported only as false.
            bool status = true;
            try
            {
                DbCommand cmd = new SqlCommand() { CommandText = "USP_TDS_Save80CDetails", CommandType = CommandType.StoredProcedure };
                cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
                cmd.Parameters.Add(new SqlParameter("@CVIA80CDETID", CVIA80C.CVIA80CDetID));
                cmd.Parameters.Add(new SqlParameter("@C80CID", CVIA80C.CVIA80CID));
                cmd.Parameters.Add(new SqlParameter("@GROSS", CVIA80C.GrossAmount));
                cmd.Parameters.Add(new SqlParameter("@QUALIFYING", CVIA80C.QualifyingAmount));
                cmd.Parameters.Add(new SqlParameter("@DEDUCTIBLE", CVIA80C.DeductibleAmount));
                // The scalar is compared as a double, so any positive value means saved. Zero or a
                // negative result returns false.
                status = Common.ConvertToDouble(DB.ExecuteScalar(cmd)) > 0 ? true : false;
            }
            catch (Exception)
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Delte the 80C Detail.
        /// </summary>
        /// <param name="CVIA80CDetID">80C detail ID</param>
        /// <returns>True or False</returns>
        public override bool Delete80CDetail(int CVIA80CDetID)
        {
            // True unless an exception occurs. The affected-row count is not checked, so deleting
            // an ID that does not exist still returns true.
            bool status = true;
            try
            {
                DbCommand cmd = new SqlCommand(){ CommandText = "USP_TDS_Delete80CDetail", CommandType = CommandType.StoredProcedure };
                cmd.Parameters.Add(new SqlParameter("@CVIA80CDETID", CVIA80CDetID));
                DB.ExecuteNonQuery(cmd);

            }
               catch (Exception)
            {
                status = false;
            }
               return status;
        }


        /// <summary>
        /// Method To Get Section 10 Names.
        /// </summary>
        /// <returns>List Of Section10 Names</returns>
        public override List<Section10Details> GetSection10Names()
        {
            // The section 10 names are reference data with no parameters. They are mapped by
            // GetSection10NamesCollection, not by the helper used for a salary detail's section 10
            // rows.
            DbCommand cmd = new SqlCommand()
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_GetSection10Names"
                };

            DbDataReader dr = DB.GetDataReader(cmd);
            List<Section10Details> section10Details = GetSection10NamesCollection(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return section10Details;
        }

        /// <summary>
        /// Method To Get Section 10 Deductions.
        /// </summary>
        /// <param name="salaryDetailsID">Salary Detail(Entity) ID</param>
        /// <returns>List Of Section10Details</returns>
        public override List<Section10Details> GetSection10Details(int salaryDetailsID)
        {
            // Any failure, from building the command through mapping, returns null rather than an
            // empty list, so callers must check for null.
            try
            {
                DbCommand cmd = new SqlCommand()
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_GetSection10Details"
                };

                SqlParameter[] param = new SqlParameter[]
            { 
                new SqlParameter("@SALARYDETAILID", salaryDetailsID)
            };
                cmd.Parameters.AddRange(param);

                DbDataReader dr = DB.GetDataReader(cmd);
                List<Section10Details> section10Details = GetSection10DetailsCollection(dr);
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                }
                cmd.Dispose();
                return section10Details;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Method To Get Financial Years from which Relief US-89 can be claimed.
        /// </summary>
        /// <returns>List Of Financial Years</returns>
        public override List<ReliefUS89FinancialYears> GetReliefUS89FinancialYears()
        {
            // The list of financial years for which relief can be claimed takes no parameters and
            // is mapped by its own collection helper.
            List<ReliefUS89FinancialYears> reliefUS89FinancialYears = new List<ReliefUS89FinancialYears>();
            SqlCommand cmd = new SqlCommand() { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GetReliefUS89FinancialYears" };
            DbDataReader dr = DB.GetDataReader(cmd);
            reliefUS89FinancialYears = GetReliefUS89FinancialYearsCollection(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return reliefUS89FinancialYears;
        }

        /// <summary>
        /// Method To Get Details on Relief US-89.
        /// </summary>
        /// <param name="salaryDetailsID">Salary Detail(Entity) ID</param>
        /// <returns>List Of ReliefUS89Details</returns>
        public override List<ReliefUS89Details> GetReliefUS89Details(int salaryDetailsID)
        {
            // On any exception this returns null instead of rethrowing, so a database error and a
            // missing result both need a null check.
            try
            {
                DbCommand cmd = new SqlCommand()
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_GetReliefUS89Details"
                };

                SqlParameter[] param = new SqlParameter[]
            { 
                new SqlParameter("@SALARYDETAILID", salaryDetailsID)
            };
                cmd.Parameters.AddRange(param);

                DbDataReader dr = DB.GetDataReader(cmd);
                List<ReliefUS89Details> reliefUS89Details = GetReliefUS89DetailsCollection(dr);
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                }
                cmd.Dispose();
                return reliefUS89Details;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Method To Get Rates Slab Details.
        /// </summary>
        /// <param name="finYear">Financial Year</param>
        /// <param name="catID">Category</param>
        /// <returns>List Of RateSlab</returns>
        public override List<RateSlab> GetRateSlabDetails(int finYear, int catID)
        {
            // Rate slabs are selected by financial year and category together. Any failure returns
            // null rather than an empty list.
            try
            {
                DbCommand cmd = new SqlCommand()
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_GetRateSlabDetails"
                };

                SqlParameter[] param = new SqlParameter[]
            { 
                new SqlParameter("@FINYEAR", finYear),
                new SqlParameter("@CATID", catID)
            };
                cmd.Parameters.AddRange(param);

                DbDataReader dr = DB.GetDataReader(cmd);
                List<RateSlab> rateSlabDetails = GetRateSlabDetailsCollection(dr);
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                }
                cmd.Dispose();
                return rateSlabDetails;
            }
            catch
            {
                return null;
            }
        }
    }

}
