/*
 * Copies salary computation records from an MS-Access source into SQL Server for the current
 * branch. SaveSalaryDetails reads one joined row per employee serial, maps it onto an
 * AccessSalaryDetails, attaches that employee's section 16 and Chapter VI-A detail lists, and
 * saves the record through a stored procedure on the caller's SqlCommand. The ID returned by that
 * save is then written onto each child row, which two further procedures store, so children are
 * written only after, and only if, the parent save yields a positive ID. The method depends on
 * this.employees already holding entries whose AccSerialNumber matches each Access serial, and on
 * this.branchId being set. Every record it builds is kept in this.salaryDetails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.MSAccess
{
    /// <summary>
    /// AccessImportData : Class to implement import functions for MS-Access imports.
    /// </summary>
    public partial class AccessImportData
    {
        #region Private functions

        /// <summary>
        /// Uses the one SqlCommand passed in for three stored procedures in turn; its connection
        /// and any transaction belong to the caller. For each Access row the order is fixed: one
        /// salary save, then its section 16 saves, then its Chapter VI-A saves. If an exception is
        /// thrown partway through the loop, the saves for earlier rows have already been executed
        /// on that command.
        /// </summary>
        private void SaveSalaryDetails(SqlCommand cmd)
        {
            // The list is replaced on every call, so it holds only this run's records. Each record
            // is added before its save, so records whose save returned no positive ID remain in
            // the list as well.
            this.salaryDetails = new List<AccessSalaryDetails>();

            // The LEFT JOIN keeps every FORM24SDR row even when PROFTDSMADE has no match. For such
            // rows the six PROFTDSMADE columns come back as DBNull, and what they become depends
            // on Common.ConvertToDouble. If PROFTDSMADE holds several rows for one serial, the
            // join returns the FORM24SDR row once per match, and each copy is saved separately.
            DataTable tblSalary = GetData
            (
                "SELECT " +
                    "FORM24SDR.EMPSERIALNO," +
                    "FORM24SDR.TOTAMTSALARY," +
                    "FORM24SDR.TOTAMTHOUSERENT," +
                    "FORM24SDR.VALUEOFPERQUISITIES," +
                    "FORM24SDR.TOTAL331332333," +
                    "FORM24SDR.TOTALDEDUCTION," +
                    "FORM24SDR.INCOMECHARGEABLE," +
                    "FORM24SDR.OTHERINCOME," +
                    "FORM24SDR.GROSSTOTALINCOME," +
                    "FORM24SDR.TOTAMTDEDUCTIBLE," +
                    "FORM24SDR.TOTTAXABLEINCOME," +
                    "FORM24SDR.INCOMETAXONINCOME," +
                    "FORM24SDR.SURCHARGE," +
                    "FORM24SDR.EDUCESS," +
                    "FORM24SDR.TOTINCOMETAX," +
                    "FORM24SDR.ITRELIEF89," +
                    "FORM24SDR.NETTAXPAYABLE," +
                    "FORM24SDR.TDSINCOMETAX," +
                    "FORM24SDR.TDSSURCHARGE," +
                    "FORM24SDR.TDSEDUCESS," +
                    "FORM24SDR.TOTALINCOMETDS," +
                    "FORM24SDR.TAXPAYABLE," +
                    "FORM24SDR.ACCVALUE," +
                    "FORM24SDR.ACCVALUEASIF," +
                    "FORM24SDR.COSTOFFURNITURE," +
                    "FORM24SDR.FURRENT," +
                    "FORM24SDR.FURNITUREPERQVALUE," +
                    "FORM24SDR.TOTAL239241," +
                    "FORM24SDR.RENT," +
                    "FORM24SDR.PERQUISITEVALUE," +
                    "FORM24SDR.CONVEYANCE," +
                    "FORM24SDR.REMUNERATION," +
                    "FORM24SDR.CONCESSIONALPASS," +
                    "FORM24SDR.OTHERBENEFIT," +
                    "FORM24SDR.RECOGNISEDPF," +
                    "FORM24SDR.INTERESTCREDITED," +
                    "FORM24SDR.TOTAL244250," +
                    "FORM24SDR.PSAL," +
                    "FORM24SDR.INCHOUSE," +
                    "FORM24SDR.INCBUS," +
                    "FORM24SDR.INCCAP," +
                    "FORM24SDR.INCOTH," +
                    "PROFTDSMADE.INCTAXP," +
                    "PROFTDSMADE.SURCHP," +
                    "PROFTDSMADE.CESSP," +
                    "PROFTDSMADE.INCTAXM," +
                    "PROFTDSMADE.SURCHM," +
                    "PROFTDSMADE.CESSM " +
                "FROM FORM24SDR LEFT JOIN PROFTDSMADE ON FORM24SDR.EMPSERIALNO=PROFTDSMADE.EMPSERIALNO"
            );

            // With no rows nothing is saved and this.salaryDetails stays empty.
            if (tblSalary.Rows.Count > 0)
            {
                foreach (DataRow row in tblSalary.Rows)
                {
                    // This is set on every pass because the child loops below switch CommandText
                    // to other procedures. Without the reset, the second Access row would call the
                    // last child procedure instead of the salary save.
                    cmd.CommandText = "USP_TDS_SaveSalaryDetails";

                    AccessSalaryDetails salaryDetails = new AccessSalaryDetails();

                    // The ID starts at -1 and is sent as @SALARYDETAILID. It is then replaced by
                    // the value the save procedure returns.
                    salaryDetails.SalaryDetailID = -1;
                    salaryDetails.BranchID = this.branchId;
                    // SerialNumber is set to -1 and is not among the parameters sent below.
                    // AccSerialNumber carries the Access serial that all the lookups use.
                    salaryDetails.SerialNumber = -1;
                    // Convert.ToInt32 throws on DBNull, so a FORM24SDR row without an EMPSERIALNO
                    // stops the whole import here. The same serial is read again below through
                    // Common.ConvertToInt for the child lookups.
                    salaryDetails.AccSerialNumber = Convert.ToInt32(row["EMPSERIALNO"]);
                    // Column names and property names do not pair up by spelling: TOTAMTSALARY
                    // feeds BasicSalary, TOTAMTHOUSERENT feeds TaxableAllowance, and
                    // TOTAL331332333 feeds GrossSalary. When changing a mapping, check the SELECT
                    // list, these assignments and the parameter list together.
                    salaryDetails.BasicSalary = Common.ConvertToDouble(row["TOTAMTSALARY"]);
                    salaryDetails.TaxableAllowance = Common.ConvertToDouble(row["TOTAMTHOUSERENT"]);
                    salaryDetails.PerkWhereAccIsUnfurnished = Common.ConvertToDouble(row["ACCVALUE"]);
                    salaryDetails.PerkFurnishedValue = Common.ConvertToDouble(row["ACCVALUEASIF"]);
                    salaryDetails.CostOfFurniture = Common.ConvertToDouble(row["COSTOFFURNITURE"]);
                    salaryDetails.FurnitureRentals = Common.ConvertToDouble(row["FURRENT"]);
                    salaryDetails.PerquisiteValueOfFurniture = Common.ConvertToDouble(row["FURNITUREPERQVALUE"]);
                    salaryDetails.PerkFurnishedTotal = Common.ConvertToDouble(row["TOTAL239241"]);
                    salaryDetails.RentPaidByEmployee = Common.ConvertToDouble(row["RENT"]);
                    salaryDetails.ValueOfPerquisites = Common.ConvertToDouble(row["PERQUISITEVALUE"]);
                    salaryDetails.Conveyance = Common.ConvertToDouble(row["CONVEYANCE"]);
                    salaryDetails.Remuneration = Common.ConvertToDouble(row["REMUNERATION"]);
                    salaryDetails.TaxableLTC = Common.ConvertToDouble(row["CONCESSIONALPASS"]);
                    salaryDetails.OtherBenefits = Common.ConvertToDouble(row["OTHERBENEFIT"]);
                    salaryDetails.PFInExcessOf12Perc = Common.ConvertToDouble(row["RECOGNISEDPF"]);
                    salaryDetails.ExcessInterestCredited = Common.ConvertToDouble(row["INTERESTCREDITED"]);
                    salaryDetails.TotalValueOfPerquisite = Common.ConvertToDouble(row["TOTAL244250"]);
                    // VALUEOFPERQUISITIES fills TaxablePerquisites. It is a different column from
                    // PERQUISITEVALUE, which fills ValueOfPerquisites.
                    salaryDetails.TaxablePerquisites = Common.ConvertToDouble(row["VALUEOFPERQUISITIES"]);
                    salaryDetails.GrossSalary = Common.ConvertToDouble(row["TOTAL331332333"]);
                    salaryDetails.DeductionUnderSection16 = Common.ConvertToDouble(row["TOTALDEDUCTION"]);
                    salaryDetails.IncomeFromSalaries = Common.ConvertToDouble(row["INCOMECHARGEABLE"]);
                    salaryDetails.OtherIncome = Common.ConvertToDouble(row["OTHERINCOME"]);
                    salaryDetails.GrossTotalIncome = Common.ConvertToDouble(row["GROSSTOTALINCOME"]);
                    salaryDetails.TotalDedUnderChapter6A = Common.ConvertToDouble(row["TOTAMTDEDUCTIBLE"]);
                    salaryDetails.TotalTaxableIncome = Common.ConvertToDouble(row["TOTTAXABLEINCOME"]);
                    salaryDetails.TaxOnTotalIncome = Common.ConvertToDouble(row["INCOMETAXONINCOME"]);
                    salaryDetails.Surcharge = Common.ConvertToDouble(row["SURCHARGE"]);
                    salaryDetails.EducationCess = Common.ConvertToDouble(row["EDUCESS"]);
                    salaryDetails.TotalITPayable = Common.ConvertToDouble(row["TOTINCOMETAX"]);
                    salaryDetails.ReliefUnderSection89 = Common.ConvertToDouble(row["ITRELIEF89"]);
                    salaryDetails.NetTaxPayable = Common.ConvertToDouble(row["NETTAXPAYABLE"]);
                    salaryDetails.IncomeTaxDeducted = Common.ConvertToDouble(row["TDSINCOMETAX"]);
                    salaryDetails.SurchargeDeducted = Common.ConvertToDouble(row["TDSSURCHARGE"]);
                    salaryDetails.EducationCessDeducted = Common.ConvertToDouble(row["TDSEDUCESS"]);
                    salaryDetails.TotalTDS = Common.ConvertToDouble(row["TOTALINCOMETDS"]);
                    salaryDetails.TaxPayable = Common.ConvertToDouble(row["TAXPAYABLE"]);
                    // These six values come from PROFTDSMADE. The columns ending in P go to the
                    // PrevEmp fields and those ending in M go to the Manual fields.
                    salaryDetails.PrevEmpIncomeTax = Common.ConvertToDouble(row["INCTAXP"]);
                    salaryDetails.PrevEmpSurcharge = Common.ConvertToDouble(row["SURCHP"]);
                    salaryDetails.PrevEmpCess = Common.ConvertToDouble(row["CESSP"]);
                    salaryDetails.ManualIncomeTax = Common.ConvertToDouble(row["INCTAXM"]);
                    salaryDetails.ManualSurcharge = Common.ConvertToDouble(row["SURCHM"]);
                    salaryDetails.ManualCess = Common.ConvertToDouble(row["CESSM"]);
                    // First throws InvalidOperationException when no entry in this.employees has
                    // this AccSerialNumber. The employees list must therefore contain every serial
                    // found in FORM24SDR before this runs. If several entries match, the first
                    // one's DeducteeID is used.
                    salaryDetails.DeducteeID = this.employees.First(x => x.AccSerialNumber == salaryDetails.AccSerialNumber).DeducteeID;
                    // GetSection16Details runs its own FORM24S16 query for each salary row, on top
                    // of the main query above.
                    salaryDetails.Section16Details = GetSection16Details(Common.ConvertToInt(row["EMPSERIALNO"]));
                    salaryDetails.ChapterVIADetails = GetChapterVIADetails(Common.ConvertToInt(row["EMPSERIALNO"]));

                    this.salaryDetails.Add(salaryDetails);

                    // The same command still carries the previous row's child parameters. Without
                    // clearing, those would sit alongside the new ones.
                    cmd.Parameters.Clear();

                    cmd.Parameters.Add("@SALARYDETAILID", SqlDbType.Int).Value = salaryDetails.SalaryDetailID;
                    cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = salaryDetails.DeducteeID;
                    // The value is sent straight from this.branchId rather than from
                    // salaryDetails.BranchID; both hold the same value at this point.
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = this.branchId;
                    cmd.Parameters.Add("@BASICSALARY", SqlDbType.Decimal).Value = salaryDetails.BasicSalary;
                    cmd.Parameters.Add("@TAXABLEALLOWANCE", SqlDbType.Decimal).Value = salaryDetails.TaxableAllowance;
                    cmd.Parameters.Add("@PERKACCUNFURNISHED", SqlDbType.Decimal).Value = salaryDetails.PerkWhereAccIsUnfurnished;
                    cmd.Parameters.Add("@PERKFURNISHEDVALUE", SqlDbType.Decimal).Value = salaryDetails.PerkFurnishedValue;
                    cmd.Parameters.Add("@COSTOFFURNITURE", SqlDbType.Decimal).Value = salaryDetails.CostOfFurniture;
                    cmd.Parameters.Add("@FURNITURERENTALS", SqlDbType.Decimal).Value = salaryDetails.FurnitureRentals;
                    cmd.Parameters.Add("@PERQVALUEOFFURNITURE", SqlDbType.Decimal).Value = salaryDetails.PerquisiteValueOfFurniture;
                    cmd.Parameters.Add("@PERKFURNISHEDTOTAL", SqlDbType.Decimal).Value = salaryDetails.PerkFurnishedTotal;
                    cmd.Parameters.Add("@RENTPAIDBYEMP", SqlDbType.Decimal).Value = salaryDetails.RentPaidByEmployee;
                    cmd.Parameters.Add("@VALUEOFPERQUISITES", SqlDbType.Decimal).Value = salaryDetails.ValueOfPerquisites;
                    cmd.Parameters.Add("@CONVEYANCE", SqlDbType.Decimal).Value = salaryDetails.Conveyance;
                    cmd.Parameters.Add("@REMUNERATION", SqlDbType.Decimal).Value = salaryDetails.Remuneration;
                    cmd.Parameters.Add("@TAXABLELTC", SqlDbType.Decimal).Value = salaryDetails.TaxableLTC;
                    cmd.Parameters.Add("@OTHERBENEFITS", SqlDbType.Decimal).Value = salaryDetails.OtherBenefits;
                    cmd.Parameters.Add("@PFINEXCESSOF12PERC", SqlDbType.Decimal).Value = salaryDetails.PFInExcessOf12Perc;
                    cmd.Parameters.Add("@EXCESSINTERESTCREDITED", SqlDbType.Decimal).Value = salaryDetails.ExcessInterestCredited;
                    cmd.Parameters.Add("@TOTALPERQUISITE", SqlDbType.Decimal).Value = salaryDetails.TotalValueOfPerquisite;
                    cmd.Parameters.Add("@TAXABLEPERQUISITES", SqlDbType.Decimal).Value = salaryDetails.TaxablePerquisites;
                    cmd.Parameters.Add("@EXEMPTEDALLOWANCES", SqlDbType.Decimal).Value = salaryDetails.ExemptedAllowances;
                    cmd.Parameters.Add("@GROSSSALARY", SqlDbType.Decimal).Value = salaryDetails.GrossSalary;
                    cmd.Parameters.Add("@DEDUCTIONUS16", SqlDbType.Decimal).Value = salaryDetails.DeductionUnderSection16;
                    cmd.Parameters.Add("@INCOMEFROMSALARIES", SqlDbType.Decimal).Value = salaryDetails.IncomeFromSalaries;
                    // These values are not set from the Access row anywhere in this method:
                    // ExemptedAllowances, the other-income breakdown and salary from previous
                    // employment. Whatever AccessSalaryDetails holds
                    // by default is what gets sent.
                    cmd.Parameters.Add("@ISOTHERINCOMEDETAILSOPTED", SqlDbType.Decimal).Value = salaryDetails.IsOtherIncomeDetailsOpted;
                    cmd.Parameters.Add("@SALARYFROMPREVEMP", SqlDbType.Decimal).Value = salaryDetails.SalaryFromPrevEmployment;
                    cmd.Parameters.Add("@INCOMEFROMHOUSEPROPERTY", SqlDbType.Decimal).Value = salaryDetails.IncomeFromHouseProperty;
                    cmd.Parameters.Add("@INCOMEFROMBUSINESS", SqlDbType.Decimal).Value = salaryDetails.IncomeFromBusiness;
                    cmd.Parameters.Add("@CAPITALGAINS", SqlDbType.Decimal).Value = salaryDetails.CapitalGains;
                    cmd.Parameters.Add("@INCOMEFROMOTHERSOURCES", SqlDbType.Decimal).Value = salaryDetails.IncomeFormOtherSources;
                    cmd.Parameters.Add("@OTHERINCOME", SqlDbType.Decimal).Value = salaryDetails.OtherIncome;
                    cmd.Parameters.Add("@GROSSTOTALINCOME", SqlDbType.Decimal).Value = salaryDetails.GrossTotalIncome;
                    cmd.Parameters.Add("@TOTALDEDUNDERCHAPTERVIA", SqlDbType.Decimal).Value = salaryDetails.TotalDedUnderChapter6A;
                    cmd.Parameters.Add("@TOTALTAXABLEINCOME", SqlDbType.Decimal).Value = salaryDetails.TotalTaxableIncome;
                    cmd.Parameters.Add("@TAXONTOTALINCOME", SqlDbType.Decimal).Value = salaryDetails.TaxOnTotalIncome;
                    cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = salaryDetails.Surcharge;
                    cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = salaryDetails.EducationCess;
                    cmd.Parameters.Add("@TOTALINCOMETAXPAYABLE", SqlDbType.Decimal).Value = salaryDetails.TotalITPayable;
                    cmd.Parameters.Add("@RELIEFUS89", SqlDbType.Decimal).Value = salaryDetails.ReliefUnderSection89;
                    cmd.Parameters.Add("@NETTAXPAYABLE", SqlDbType.Decimal).Value = salaryDetails.NetTaxPayable;
                    cmd.Parameters.Add("@TDSITDEDUCTED", SqlDbType.Decimal).Value = salaryDetails.IncomeTaxDeducted;
                    cmd.Parameters.Add("@TDSSURCHARGEDEDUCTED", SqlDbType.Decimal).Value = salaryDetails.SurchargeDeducted;
                    cmd.Parameters.Add("@EDUCESSDEDUCTED", SqlDbType.Decimal).Value = salaryDetails.EducationCessDeducted;
                    cmd.Parameters.Add("@PREVEMPINCOMETAX", SqlDbType.Decimal).Value = salaryDetails.PrevEmpIncomeTax;
                    cmd.Parameters.Add("@PREVEMPSURCHARGE", SqlDbType.Decimal).Value = salaryDetails.PrevEmpSurcharge;
                    cmd.Parameters.Add("@PREVEMPCESS", SqlDbType.Decimal).Value = salaryDetails.PrevEmpCess;
                    cmd.Parameters.Add("@MANUALINCOMETAX", SqlDbType.Decimal).Value = salaryDetails.ManualIncomeTax;
                    cmd.Parameters.Add("@MANUALSURCHARGE", SqlDbType.Decimal).Value = salaryDetails.ManualSurcharge;
                    cmd.Parameters.Add("@MANUALCESS", SqlDbType.Decimal).Value = salaryDetails.ManualCess;
                    cmd.Parameters.Add("@TOTALTDS", SqlDbType.Decimal).Value = salaryDetails.TotalTDS;
                    cmd.Parameters.Add("@TAXPAYABLE", SqlDbType.Decimal).Value = salaryDetails.TaxPayable;

                    // ExecuteScalar returns the first column of the first result row, and that
                    // value replaces -1 on the record kept in this.salaryDetails. Example: if the
                    // procedure returns 512, every child row below is saved with @SALARYDETAILID
                    // 512. A result that converts to 0 or less skips this row's children without
                    // raising an error.
                    salaryDetails.SalaryDetailID = Common.ConvertToInt(cmd.ExecuteScalar());

                    if (salaryDetails.SalaryDetailID > 0)
                    {
                        // GetSection16Details returns an empty list rather than null when there
                        // are no rows, so this Count check always has a list to read.
                        if (salaryDetails.Section16Details.Count > 0)
                        {
                            // Set once before the loop; each iteration only replaces the
                            // parameters.
                            cmd.CommandText = "USP_TDS_SaveSection16Details";

                            foreach (Section16Details section16Details in salaryDetails.Section16Details)
                            {
                                cmd.Parameters.Clear();

                                // The ID returned by the salary save ties each section 16 row to
                                // its parent record.
                                cmd.Parameters.Add("@SALARYDETAILID", SqlDbType.Int).Value = salaryDetails.SalaryDetailID;
                                // Section16DetailID is -1 for every imported row, as set in
                                // GetSection16Details.
                                cmd.Parameters.Add("@SECTION16DETAILID", SqlDbType.Int).Value = section16Details.Section16DetailID;
                                cmd.Parameters.Add("@SALARYSECTIONID", SqlDbType.Int).Value = section16Details.SalarySectionID;
                                cmd.Parameters.Add("@AMOUNT", SqlDbType.Decimal).Value = section16Details.Amount;
                                cmd.Parameters.Add("@REMARKS", SqlDbType.VarChar).Value = section16Details.Remarks;

                                cmd.ExecuteNonQuery();
                            }
                        }

                        if (salaryDetails.ChapterVIADetails.Count > 0)
                        {
                            // The procedure is switched only after the section 16 loop ends, so
                            // all of this row's section 16 saves finish before any Chapter VI-A
                            // save starts.
                            cmd.CommandText = "USP_TDS_SaveChapterVIADetails";

                            foreach (ChapterVIADetails chapterVIADetails in salaryDetails.ChapterVIADetails)
                            {
                                cmd.Parameters.Clear();

                                // Chapter VI-A rows are linked to the same parent ID as the
                                // section 16 rows.
                                cmd.Parameters.Add("@SALARYDETAILID", SqlDbType.Int).Value = salaryDetails.SalaryDetailID;
                                cmd.Parameters.Add("@CHAPTERVIADETAILID ", SqlDbType.Int).Value = chapterVIADetails.ChapterVIADetailID;
                                cmd.Parameters.Add("@SALARYSECTIONID", SqlDbType.Int).Value = chapterVIADetails.SalarySectionID;
                                cmd.Parameters.Add("@GROSSAMOUNT", SqlDbType.Decimal).Value = chapterVIADetails.GrossAmount;
                                cmd.Parameters.Add("@QUALIFYINGAMOUNT", SqlDbType.Decimal).Value = chapterVIADetails.QualifyingAmount;
                                cmd.Parameters.Add("@DEDUCTIBLEAMOUNT", SqlDbType.Decimal).Value = chapterVIADetails.DeductibleAmount;
                                cmd.Parameters.Add("@REMARKS", SqlDbType.VarChar).Value = chapterVIADetails.Remarks;

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the section 16 rows for one Access employee serial from FORM24S16 and returns them
        /// as Section16Details objects. Each object gets ID -1, and its SECID is turned into a
        /// SalarySectionID by GetSalarySectionID. The serial is an int, so the concatenated WHERE
        /// clause always holds a plain number. Example: serial 7 with two FORM24S16 rows yields a
        /// list of two entries; a serial with no rows yields a new empty list, never null.
        /// </summary>
        private List<Section16Details> GetSection16Details(int empSlNo)
        {
            DataTable tblSection16Details = GetData
            (
                "SELECT SECID,TOTAMT,REMARKS FROM FORM24S16 WHERE EMPSERIALNO=" + empSlNo
            );

            if (tblSection16Details.Rows.Count > 0)
            {
                List<Section16Details> section16Details = new List<Section16Details>();
                Section16Details sc16d;

                foreach (DataRow row in tblSection16Details.Rows)
                {
                    sc16d = new Section16Details();

                    sc16d.Section16DetailID = -1;
                    // SECID is read as text and resolved through GetSalarySectionID once per row,
                    // so a serial with many rows makes that many calls.
                    sc16d.SalarySectionID = GetSalarySectionID(Convert.ToString(row["SECID"]));
                    // TOTAMT goes through Common.ConvertToDouble, the same conversion used for the
                    // salary amounts.
                    sc16d.Amount = Common.ConvertToDouble(row["TOTAMT"]);
                    // Convert.ToString gives an empty string for a DBNull REMARKS, so Remarks is
                    // never null when it is sent as a VarChar parameter.
                    sc16d.Remarks = Convert.ToString(row["REMARKS"]);

                    section16Details.Add(sc16d);
                }

                return section16Details;
            }
            else
                return new List<Section16Details>();
        }
        #endregion
    }
}
