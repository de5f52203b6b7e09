/*
 * Defines the data-access contract for employee salary records and their child detail lists, plus
 * shared helpers that turn database reader rows into business objects. A concrete subclass
 * implements the abstract save, get and count members. It hands each open DbDataReader to a
 * protected collection helper, which loops with Read() and passes each row to a matching
 * single-row mapper. The full salary mapper also loads three child lists through separate queries
 * on MSSql.SqlSalaryDetails, keyed by the ID it has just read. On a null reader, some collection
 * helpers return an empty list and others return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalsano.TDS.BusinessObjects;
using System.Data.Common;
using Jalsano.Framework;
using System.Data;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Holds no state of its own. Everything a subclass needs comes in through method arguments or
    /// the reader passed to a helper, so one instance can serve repeated calls.
    /// </summary>
    public abstract class SalaryDetailsDAO
    {
        #region Functions
        /// <summary>
        /// The int result comes from the implementation. The child-list savers below take a
        /// salaryDetailsID, which ties each child row to its parent salary record.
        /// </summary>
        public abstract int SaveSalaryDetail(SalaryDetails salaryDetail);
        /// <summary>
        /// Unlike the other getters, returns a DataTable rather than entities. startRow and
        /// pageSize go to the implementation for paging, and GetSalaryDetailsCount with the same
        /// branchID gives the total for those pages.
        /// </summary>
        public abstract DataTable GetSalaryDetails(int startRow, int pageSize, int branchID);
        public abstract int GetSalaryDetailsCount(int branchID);
        /// <summary>
        /// Looks up by deductee and branch, not by salary detail ID. Implementations can build the
        /// result with GetSalaryDetailFromReader, which also pulls in the child lists.
        /// </summary>
        public abstract SalaryDetails GetSalaryDetail(int deducteeId, int branchID);

        /// <summary>
        /// These three savers receive a whole list for one parent ID. An empty list or an existing
        /// parent ID is handled entirely by the implementation.
        /// </summary>
        public abstract int SaveChapterVIADetails(List<ChapterVIADetails> chapterVIADetails, int salaryDetailsID);
        public abstract int SaveSection16Details(List<Section16Details> section16Details, int salaryDetailsID);
        public abstract int SaveSection10Details(List<Section10Details> section10Details, int salaryDetailsID);
        public abstract List<Section16Details> GetSection16Details(int salaryDetailsID);
        public abstract List<Section10Details> GetSection10Details(int salaryDetailsID);
        public abstract List<ChapterVIADetails> GetChapterVIADetails(int salaryDetailsID);
        /// <summary>
        /// Its parameter list differs from the protected reader-based GetTDSDetails further down,
        /// so the two are separate overloads. IsSB is passed through unchanged to the
        /// implementation.
        /// </summary>
        public abstract Deduction GetTDSDetails(int deducteeID, int formID, bool IsSB);
        public abstract List<SalarySections> GetSalarySections();
        /// <summary>
        /// Returns a bool instead of a row count. excludeInvalidPAN is a flag the implementation
        /// uses to filter which employees are included.
        /// </summary>
        public abstract bool SaveAllEmployeeSalaries(int branchID, bool excludeInvalidPAN);

        /// <summary>
        /// Takes the same excludeInvalidPAN flag as SaveAllEmployeeSalaries, so the count can
        /// follow the same filtering.
        /// </summary>
        public abstract int GetSalaryDetailsCountforEreturn(int branchID, bool excludeInvalidPAN);

        /// <summary>
        /// Despite the singular name, returns a list of SalaryDetails for the branch.
        /// </summary>
        public abstract List<SalaryDetails> GetSalaryDetailID(int branchID);

        //CVIA 80C Details
        public abstract List<CVIA80C> Get80CDetails(int deducteeID, int CVIA80CDetID);
        /// <summary>
        /// 80C entries are keyed by deducteeID here, not by salary detail ID. Get80CDetails takes
        /// both IDs, and Delete80CDetail needs only the entry ID.
        /// </summary>
        public abstract bool Save80CDetails(CVIA80C CVIA80C, int deducteeID);
        public abstract bool Delete80CDetail(int CVIA80CDetID);

        /// <summary>
        /// Reuses Section10Details to carry only section names and IDs, filled by
        /// GetSection10NamesFromReader.
        /// </summary>
        public abstract List<Section10Details> GetSection10Names();
        public abstract List<ReliefUS89FinancialYears> GetReliefUS89FinancialYears();
        public abstract List<ReliefUS89Details> GetReliefUS89Details(int salaryDetailsID);
        /// <summary>
        /// finYear and catID select which slab rows are read. Each row is mapped by
        /// GetRateSlabDetailsFromReader.
        /// </summary>
        public abstract List<RateSlab> GetRateSlabDetails(int finYear, int catID);
        #endregion

        #region Internal Methods to populate entity from reader
        //A function to get the salary detail object from reader
        protected virtual SalaryDetails GetSalaryDetailFromReader(DbDataReader reader)
        {
            // Maps the reader's current row and never calls Read(), so the caller must have
            // already advanced the reader onto a valid row.
            SalaryDetails salaryDetails = new SalaryDetails();
            // Read before anything else because the child-list loads below use SalaryDetailID as
            // their key. Moving them above this line would query with the default ID.
            salaryDetails.SalaryDetailID = Common.ConvertToInt(reader["SALARYDETAILID"]);
            salaryDetails.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
            salaryDetails.BasicSalary = Common.ConvertToDouble(reader["BASICSALARY"]);
            salaryDetails.TaxableAllowance = Common.ConvertToDouble(reader["TAXABLEALLOWANCE"]);
            salaryDetails.ExemptedAllowances = Common.ConvertToDouble(reader["EXEMPTEDALLOWANCES"]);
            salaryDetails.PerkWhereAccIsUnfurnished = Common.ConvertToDouble(reader["PERKACCUNFURNISHED"]);
            salaryDetails.PerkFurnishedValue = Common.ConvertToDouble(reader["PERKFURNISHEDVALUE"]);
            salaryDetails.CostOfFurniture = Common.ConvertToDouble(reader["COSTOFFURNITURE"]);
            salaryDetails.FurnitureRentals = Common.ConvertToDouble(reader["FURNITURERENTALS"]);
            salaryDetails.PerquisiteValueOfFurniture = Common.ConvertToDouble(reader["PERQVALUEOFFURNITURE"]);
            salaryDetails.PerkFurnishedTotal = Common.ConvertToDouble(reader["PERKFURNISHEDTOTAL"]);
            salaryDetails.RentPaidByEmployee = Common.ConvertToDouble(reader["RENTPAIDBYEMP"]);
            salaryDetails.ValueOfPerquisites = Common.ConvertToDouble(reader["VALUEOFPERQUISITES"]);
            salaryDetails.Conveyance = Common.ConvertToDouble(reader["CONVEYANCE"]);
            salaryDetails.Remuneration = Common.ConvertToDouble(reader["REMUNERATION"]);
            salaryDetails.TaxableLTC = Common.ConvertToDouble(reader["TAXABLELTC"]);
            salaryDetails.OtherBenefits = Common.ConvertToDouble(reader["OTHERBENEFITS"]);
            salaryDetails.PFInExcessOf12Perc = Common.ConvertToDouble(reader["PFINEXCESSOF12PERC"]);
            salaryDetails.ExcessInterestCredited = Common.ConvertToDouble(reader["EXCESSINTERESTCREDITED"]);
            salaryDetails.TotalValueOfPerquisite = Common.ConvertToDouble(reader["TOTALPERQUISITE"]);
            salaryDetails.TaxablePerquisites = Common.ConvertToDouble(reader["TAXABLEPERQUISITES"]);
            salaryDetails.GrossSalary = Common.ConvertToDouble(reader["GROSSSALARY"]);
            salaryDetails.CreditUS87A = Common.ConvertToDouble(reader["CREDITUS87A"]);
            // Each child list is fetched with a fresh MSSql.SqlSalaryDetails and its own query
            // while the outer reader stays on this row. Mapping N salary rows therefore issues 3N
            // extra queries.
            salaryDetails.Section16Details = new MSSql.SqlSalaryDetails().GetSection16Details(salaryDetails.SalaryDetailID);
            salaryDetails.Section10Details = new MSSql.SqlSalaryDetails().GetSection10Details(salaryDetails.SalaryDetailID);
            salaryDetails.DeductionUnderSection16 = Common.ConvertToDouble(reader["DEDUCTIONUS16"]);
            salaryDetails.IncomeFromSalaries = Common.ConvertToDouble(reader["INCOMEFROMSALARIES"]);
            salaryDetails.IsOtherIncomeDetailsOpted = Common.ConvertToBoolean(reader["ISOTHERINCOMEDETAILSOPTED"]);
            // The next line after the income fields, Total, also reads the OTHERINCOME column, so
            // after mapping OtherIncome and Total hold the same value.
            salaryDetails.OtherIncome = Common.ConvertToDouble(reader["OTHERINCOME"]);
            salaryDetails.SalaryFromPrevEmployment = Common.ConvertToDouble(reader["SALARYFROMPREVEMP"]);
            salaryDetails.IncomeFromHouseProperty = Common.ConvertToDouble(reader["INCOMEFROMHOUSEPROPERTY"]);
            salaryDetails.IncomeFromBusiness = Common.ConvertToDouble(reader["INCOMEFROMBUSINESS"]);
            salaryDetails.CapitalGains = Common.ConvertToDouble(reader["CAPITALGAINS"]);
            salaryDetails.IncomeFormOtherSources = Common.ConvertToDouble(reader["INCOMEFROMOTHERSOURCES"]);
            salaryDetails.Total = Common.ConvertToDouble(reader["OTHERINCOME"]);
            salaryDetails.GrossTotalIncome = Common.ConvertToDouble(reader["GROSSTOTALINCOME"]);
            salaryDetails.TotalDedUnderChapter6A = Common.ConvertToDouble(reader["TOTALDEDUNDERCHAPTERVIA"]);
            // Same per-row extra query as the Section16 and Section10 loads above. It comes from
            // the MSSql implementation, which can return null, unlike the other two.
            salaryDetails.ChapterVIADetails = new MSSql.SqlSalaryDetails().GetChapterVIADetails(salaryDetails.SalaryDetailID);
            salaryDetails.TotalTaxableIncome = Common.ConvertToDouble(reader["TOTALTAXABLEINCOME"]);
            salaryDetails.TaxOnTotalIncome = Common.ConvertToDouble(reader["TAXONTOTALINCOME"]);
            salaryDetails.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
            salaryDetails.EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
            salaryDetails.TotalITPayable = Common.ConvertToDouble(reader["TOTALINCOMETAXPAYABLE"]);
            salaryDetails.ReliefUnderSection89 = Common.ConvertToDouble(reader["RELIEFUS89"]);
            salaryDetails.NetTaxPayable = Common.ConvertToDouble(reader["NETTAXPAYABLE"]);
            salaryDetails.IncomeTaxDeducted = Common.ConvertToDouble(reader["TDSITDEDUCTED"]);
            salaryDetails.SurchargeDeducted = Common.ConvertToDouble(reader["TDSSURCHARGEDEDUCTED"]);
            salaryDetails.EducationCessDeducted = Common.ConvertToDouble(reader["EDUCESSDEDUCTED"]);
            salaryDetails.PrevEmpIncomeTax = Common.ConvertToDouble(reader["PREVEMPINCOMETAX"]);
            salaryDetails.PrevEmpSurcharge = Common.ConvertToDouble(reader["PREVEMPSURCHARGE"]);
            salaryDetails.PrevEmpCess = Common.ConvertToDouble(reader["PREVEMPCESS"]);
            // Computed here, not read from a column. For example, income tax 1000, surcharge 100
            // and cess 40 give PrevEmpTotal 1140.
            salaryDetails.PrevEmpTotal = salaryDetails.PrevEmpIncomeTax + salaryDetails.PrevEmpSurcharge + salaryDetails.PrevEmpCess;
            salaryDetails.ManualIncomeTax = Common.ConvertToDouble(reader["MANUALINCOMETAX"]);
            salaryDetails.ManualSurcharge = Common.ConvertToDouble(reader["MANUALSURCHARGE"]);
            salaryDetails.ManualCess = Common.ConvertToDouble(reader["MANUALCESS"]);
            // Also derived in code from its three parts. For example, 500 + 0 + 20 gives
            // ManualTotal 520.
            salaryDetails.ManualTotal = salaryDetails.ManualIncomeTax + salaryDetails.ManualSurcharge + salaryDetails.ManualCess;
            salaryDetails.TotalTDS = Common.ConvertToDouble(reader["TOTALTDS"]);
            salaryDetails.TaxPayable = Common.ConvertToDouble(reader["TAXPAYABLE"]);

            // The lender, superannuation and other extra fields come from the same row as the
            // salary figures. So exactly one MoreDetails is built per salary record.
            MoreDetails moreDetails = new MoreDetails();
            moreDetails.PANLL1 = Common.ConvertToString(reader["PANLL1"]);
            moreDetails.PANLL2 = Common.ConvertToString(reader["PANLL2"]);
            moreDetails.PANLL3 = Common.ConvertToString(reader["PANLL3"]);
            moreDetails.PANLL4 = Common.ConvertToString(reader["PANLL4"]);
            moreDetails.NameLL1 = Common.ConvertToString(reader["NAMELL1"]);
            moreDetails.NameLL2 = Common.ConvertToString(reader["NAMELL2"]);
            moreDetails.NameLL3 = Common.ConvertToString(reader["NAMELL3"]);
            moreDetails.NameLL4 = Common.ConvertToString(reader["NAMELL4"]);
            moreDetails.PANLend1 = Common.ConvertToString(reader["PANLEND1"]);
            moreDetails.PANLend2 = Common.ConvertToString(reader["PANLEND2"]);
            moreDetails.PANLend3 = Common.ConvertToString(reader["PANLEND3"]);
            moreDetails.PANLend4 = Common.ConvertToString(reader["PANLEND4"]);
            moreDetails.NameLend1 = Common.ConvertToString(reader["NAMELEND1"]);
            moreDetails.NameLend2 = Common.ConvertToString(reader["NAMELEND2"]);
            moreDetails.NameLend3 = Common.ConvertToString(reader["NAMELEND3"]);
            moreDetails.NameLend4 = Common.ConvertToString(reader["NAMELEND4"]);
            moreDetails.superannuationName = Common.ConvertToString(reader["SAFNAME"]);
            // ContributionFrom is set only when the stored date differs from
            // Common.DefaultDateF15GH. Otherwise the property keeps whatever default MoreDetails
            // gives it.
            if (Common.ConvertToDateTime(reader["SAFFROMDATE"]) != Common.DefaultDateF15GH)
                moreDetails.ContributionFrom = Common.ConvertToDateTime(reader["SAFFROMDATE"]);
            // This test also checks SAFFROMDATE, so ContributionTo is taken from SAFTODATE only
            // when the from-date is not the default date. A row with only a to-date leaves
            // ContributionTo unset.
            if (Common.ConvertToDateTime(reader["SAFFROMDATE"]) != Common.DefaultDateF15GH)
                moreDetails.ContributionTo = Common.ConvertToDateTime(reader["SAFTODATE"]);
            moreDetails.ContributionRepaid = Common.ConvertToDouble(reader["AMTREPAID"]);
            moreDetails.AverageTaxRate = Common.ConvertToDouble(reader["SAFTAXRATE"]);
            moreDetails.TaxDeducted = Common.ConvertToDouble(reader["SAFTAXDEDUCTED"]);

            // Always wraps the single MoreDetails in a one-item list, since the entity exposes the
            // data as a list.
            List<MoreDetails> moreDetailsList = new List<MoreDetails>();
            moreDetailsList.Add(moreDetails);

            salaryDetails.MoreDetails = moreDetailsList;
            return salaryDetails;
        }

        protected virtual List<Section16Details> GetSection16DetailsCollection(DbDataReader reader)
        {
            // Creates the list before checking the reader, so a null reader or a query with no
            // rows both yield an empty list, never null.
            List<Section16Details> section16Details = new List<Section16Details>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    // Each Read() advances to the next row and the mapper reads that row's
                    // columns. The loop ends when Read() returns false, leaving the reader spent.
                    section16Details.Add(GetSection16DetailFromReader(reader));
                }
            }
            return section16Details;
        }

        /// <summary>
        /// Maps only the current row. Column names must match the query exactly or the indexer
        /// fails.
        /// </summary>
        protected virtual Section16Details GetSection16DetailFromReader(DbDataReader reader)
        {
            return new Section16Details()
            {
                Section16DetailID = Common.ConvertToInt(reader["SECTION16DETAILID"]),
                SalaryDetailID = Common.ConvertToInt(reader["SALARYDETAILID"]),
                SalarySectionID = Common.ConvertToInt(reader["SALARYSECTIONID"]),
                Amount = Common.ConvertToDouble(reader["AMOUNT"]),
                Remarks = Common.ConvertToString(reader["REMARKS"])
            };
        }

        protected virtual List<ChapterVIADetails> GetChapterVIADetailsCollection(DbDataReader reader)
        {
            // Starts as null and is only created inside the null check. A null reader therefore
            // returns null, and callers must null-check before iterating.
            List<ChapterVIADetails> chapterVIADetails = null;
            if (reader != null)
            {
                chapterVIADetails = new List<ChapterVIADetails>();
                while (reader.Read())
                {
                    chapterVIADetails.Add(GetChapterVIADetailFromReader(reader));
                }
            }
            return chapterVIADetails;

        }

        /// <summary>
        /// SECTIONNAME goes through System Convert.ToString rather than Common, so a DBNull value
        /// becomes an empty string.
        /// </summary>
        protected virtual ChapterVIADetails GetChapterVIADetailFromReader(DbDataReader reader)
        {
            return new ChapterVIADetails()
            {
                SalaryDetailID = Common.ConvertToInt(reader["SALARYDETAILID"]),
                ChapterVIADetailID = Common.ConvertToInt(reader["CHAPTERVIADETAILID"]),
                SalarySectionID = Common.ConvertToInt(reader["SALARYSECTIONID"]),
                SalarySectionName = Convert.ToString(reader["SECTIONNAME"]),
                GrossAmount = Common.ConvertToDouble(reader["GROSSAMOUNT"]),
                QualifyingAmount = Common.ConvertToDouble(reader["QUALIFYINGAMOUNT"]),
                DeductibleAmount = Common.ConvertToDouble(reader["DEDUCTIBLEAMOUNT"]),
                Remarks = Common.ConvertToString(reader["REMARKS"])
            };
        }

        /// <summary>
        /// Maps the current row into a Deduction. The TOTALDEDUCTED column becomes TaxDeducted,
        /// with no summing of the three parts done here.
        /// </summary>
        protected virtual Deduction GetTDSDetails(DbDataReader reader)
        {
            return new Deduction()
            {
                IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]),
                Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]),
                EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]),
                TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"])
            };
        }


       

        /// <summary>
        /// Like GetChapterVIADetailsCollection, returns null for a null reader but an empty list
        /// for a reader with no rows.
        /// </summary>
        protected virtual List<SalarySections> GetSalarySectionsCollection(DbDataReader reader)
        {
            List<SalarySections> SalarySectionsDetails = null;
            if (reader != null)
            {
                SalarySectionsDetails = new List<SalarySections>();
                while (reader.Read())
                {
                    SalarySectionsDetails.Add(GetSalarySectionsFromReader(reader));
                }
            }
            return SalarySectionsDetails;
        }

        /// <summary>
        /// The trailing comma in the initializer is legal C#. Only three columns are mapped, so
        /// other SalarySections properties keep their defaults.
        /// </summary>
        protected virtual SalarySections GetSalarySectionsFromReader(DbDataReader reader)
        {
            return new SalarySections()
            {
                SectionID = Common.ConvertToInt(reader["SALARYSECTIONID"]),
                Category = Common.ConvertToInt(reader["CATEGORY"]),
                SectionName = Convert.ToString(reader["SECTIONNAME"]),
            };
        }

        protected virtual List<Section10Details> GetSection10NamesCollection(DbDataReader reader)
        {
            // Returns an empty list, not null, on a null reader, matching the Section16 and
            // Section10 detail helpers.
            List<Section10Details> SalarySectionsDetails = new List<Section10Details>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    SalarySectionsDetails.Add(GetSection10NamesFromReader(reader));
                }
            }
            return SalarySectionsDetails;
        }

        /// <summary>
        /// Fills only the name and ID, leaving amount, remarks and row number at their defaults.
        /// </summary>
        protected virtual Section10Details GetSection10NamesFromReader(DbDataReader reader)
        {
            return new Section10Details()
            {
                SalarySectionName = reader["SECTIONNAME"].ToString(),
                SalarySectionID = Common.ConvertToInt(reader["SALARYSECTIONID"].ToString())
            };
        }

        protected virtual List<Section10Details> GetSection10DetailsCollection(DbDataReader reader)
        {
            List<Section10Details> section10Details = new List<Section10Details>();
            if (reader != null)
            {
                // Counter starts at 1 and rises by one per row read, so three rows get
                // SalaryDetailRowNo 1, 2 and 3 in the order the query returns them.
                int rowNo = 1;
                while (reader.Read())
                {
                    section10Details.Add(GetSection10DetailFromReader(reader, rowNo));
                    rowNo = rowNo + 1;
                }
            }
            return section10Details;
        }

        /// <summary>
        /// rowNo comes from the collection loop, not from a column. Calling this directly needs a
        /// caller-chosen number.
        /// </summary>
        protected virtual Section10Details GetSection10DetailFromReader(DbDataReader reader, int rowNo)
        {
            return new Section10Details()
            {
                SalaryDetailRowNo = rowNo,
                Section10DetailID = Common.ConvertToInt(reader["SECTION10DETAILID"]),
                SalaryDetailID = Common.ConvertToInt(reader["SALARYDETAILID"]),
                SalarySectionID = Common.ConvertToInt(reader["SALARYSECTIONID"]),
                SalarySectionName = reader["SECTIONNAME"].ToString(),
                Amount = Common.ConvertToDouble(reader["AMOUNT"]),
                Remarks = Common.ConvertToString(reader["REMARKS"])
            };
        }

        protected virtual List<ReliefUS89FinancialYears> GetReliefUS89FinancialYearsCollection(DbDataReader reader)
        {
            // A null reader returns null, while an empty result returns an empty list, so callers
            // must handle both.
            List<ReliefUS89FinancialYears> ReliefUS89FinancialYears = null;
            if (reader != null)
            {
                ReliefUS89FinancialYears = new List<ReliefUS89FinancialYears>();
                while (reader.Read())
                {
                    ReliefUS89FinancialYears.Add(GetReliefUS89FinancialYearsFromReader(reader));
                }
            }
            return ReliefUS89FinancialYears;
        }

        /// <summary>
        /// Both columns are kept as strings, unlike ReliefUS89Details, which parses its FINYEAR
        /// column to an int.
        /// </summary>
        protected virtual ReliefUS89FinancialYears GetReliefUS89FinancialYearsFromReader(DbDataReader reader)
        {
            return new ReliefUS89FinancialYears()
            {
                DisplayFinYear = reader["DISPLAYFINYEAR"].ToString(),
                FinYear = reader["FINYEAR"].ToString()
            };
        }

        protected virtual List<ReliefUS89Details> GetReliefUS89DetailsCollection(DbDataReader reader)
        {
            List<ReliefUS89Details> ReliefUS89Details = new List<ReliefUS89Details>();
            if (reader != null)
            {
                // Same 1-based numbering as the Section10 helper. For example, two relief rows get
                // SalaryDetailRowNo 1 and 2.
                int rowNo = 1;
                while (reader.Read())
                {
                    ReliefUS89Details.Add(GetReliefUS89DetailsFromReader(reader, rowNo));
                    rowNo = rowNo + 1;
                }
            }
            return ReliefUS89Details;
        }

        protected virtual ReliefUS89Details GetReliefUS89DetailsFromReader(DbDataReader reader, int rowNo)
        {
            // Amounts here are decimal, while the salary mapper uses double. FINYEAR is read both
            // as the string FinancialYear source's neighbour and parsed to an int FinYear from its
            // string form.
            return new ReliefUS89Details()
            {
                SalaryDetailRowNo = rowNo,
                Relief89DetailID = Common.ConvertToInt(reader["RELIEF89DETAILID"]),
                SalaryDetailID = Common.ConvertToInt(reader["SALARYDETAILID"]),
                FinancialYear = reader["FINANCIALYEAR"].ToString(),
                FinYear = Common.ConvertToInt(reader["FINYEAR"].ToString()),
                TaxableIncome = Common.ConvertToDecimal(reader["TAXABLEINCOME"]),
                ArrearReceived = Common.ConvertToDecimal(reader["ARREARRECEIVED"]),
                ReliefAmount = Common.ConvertToDecimal(reader["RELIEFAMOUNT"])
            };
        }

        protected virtual List<RateSlab> GetRateSlabDetailsCollection(DbDataReader reader)
        {
            // An empty list is returned for a null reader or when no slab rows match finYear and
            // catID.
            List<RateSlab> rateSlabDetails = new List<RateSlab>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    rateSlabDetails.Add(GetRateSlabDetailsFromReader(reader));
                }
            }
            return rateSlabDetails;
        }

        /// <summary>
        /// BFROM and BTO are converted from their string forms, while RATE is passed to
        /// ConvertToDecimal directly. All three end up as decimal.
        /// </summary>
        protected virtual RateSlab GetRateSlabDetailsFromReader(DbDataReader reader)
        {
            return new RateSlab()
            {
                FINYEAR = Common.ConvertToInt(reader["FINYEAR"]),
                CATID = Common.ConvertToInt(reader["CATID"]),
                DSLNUM = Common.ConvertToInt(reader["DSLNUM"]),
                BFROM = Common.ConvertToDecimal(reader["BFROM"].ToString()),
                BTO = Common.ConvertToDecimal(reader["BTO"].ToString()),
                RATE = Common.ConvertToDecimal(reader["RATE"])
            };
        }

     


        #endregion
    }
}
