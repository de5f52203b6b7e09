/*
 * Declares the report queries that a database provider must supply: MIS registers, challan
 * balances, invalid PANs, Form 3CD and Form 15G/H data. It also provides shared row mappers for
 * Form 15G/H results. GetBasicDetailsFromReader walks a reader row by row and sends each row to
 * the 15G or the 15H mapper according to formID. GetIncomeDetailsFromReader does the same for
 * income rows. The mappers are virtual, so a provider can change how columns are read.
 * SqlMISReport feeds them readers created from DataSet tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects.Form15GH;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Base abstract class holding common method and requirement for<see cref="MISReportDAO"/> management.
    /// </summary>
    public abstract class MISReportDAO
    {
        /// <summary>
        /// In SqlMISReport, a Common.DefaultDate date or an empty sectionNames is left off the
        /// procedure call instead of being sent.
        /// </summary>
        public abstract DataTable GetMISChallansRegisterDetails(int branchID, int formID, int quarter, string sectionNames, DateTime fromDate,
                                                      DateTime toDate);

        /// <summary>
        /// value and isSB go together: SqlMISReport sends both only when value is non-zero, so isSB
        /// is ignored when value is 0.
        /// </summary>
        public abstract DataTable GetMISDeductionRegisterDetails(int branchID, int formID, int quarter, string name, string sectionNames, DateTime fromDate, DateTime toDate, bool showUnlinkedDeduction, int value,bool isSB);

        public abstract DataTable GetMISTDSPaymentRegisterDetails(int branchID, int formID, int quarter, string name, string sectionNames, DateTime fromDate, DateTime toDate);

        public abstract DataTable GetTDSRegisterDetails(int selectionType, int branchID, int formID, DateTime fromDate, DateTime toDate, string sectionNames, int deducteeID);

        public abstract DataTable GetTDSDeductedRemittedForBranches(int branchID, int month, int formID);

        /// <summary>
        /// Unlike the register queries, the dates here are strings. SqlMISReport binds them as text
        /// without parsing them.
        /// </summary>
        public abstract DataTable GetChallanBalance(int branchID, string fromDate, string toDate);

        public abstract DataTable GetInvalidPANList(int userId);

        /// <summary>
        /// GetForm3CDBranchWise
        /// </summary>
        /// <param name="branchId"></param>
        /// <returns></returns>
        public abstract DataSet GetForm3CDBranchWise(int q1, int q2, int q3, int q4, int branchId);

        /// <summary>
        /// Returns the whole DataSet rather than one table, so the caller receives every result set
        /// the query yields.
        /// </summary>
        public abstract DataSet GetSalaryNotFoundList(int branchID);

        /// <summary>
        /// referenceNo reaches the SQL Server query as the deductee code parameter.
        /// </summary>
        public abstract DataTable GetInterestPaid(string referenceNo);
        /// <summary>
        /// A month of 0 means no month filter in SqlMISReport; userId is sent in every case.
        /// </summary>
        public abstract DataTable GetMISDeductionRegisterDetailsCBI(int branchID, int formID, int month, string sectionNames, int userId);
        /// <summary>
        /// Same filter rules as the deduction CBI query: monthId 0 adds no month filter, and an
        /// empty sectionNames adds no section filter.
        /// </summary>
        public abstract DataTable GetMISChallansRegisterDetailsCBI(int branchID, int formID, int monthId, string sectionNames, int userId);

        /// <summary>
        /// monthId 0 runs the SQL Server query with no arguments at all.
        /// </summary>
        public abstract DataSet GetRequiredAmountForReport(int monthId);

        /// <summary>
        /// The 15G and 15H exclusions are fetched by separate queries that take the same branch and
        /// quarter arguments.
        /// </summary>
        public abstract DataTable Get15GExcludedRecords(int BranchID, int Quarter);
        public abstract DataTable Get15HExcludedRecords(int BranchID, int Quarter);
        /// <summary>
        /// Gets the Form 15G/H details
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public abstract DataTable GetMISForm15GHDetails(int BranchID, int formID, int quarter);

        /// <summary>
        /// Unlike GetMISForm15GHDetails, which returns the raw first table, this builds a typed
        /// object with deductees, their incomes and interest data, all from one procedure call.
        /// </summary>
        public abstract Form15GHDetail Form15GHDetail(int branchID, int formID, int quarter);

        /// <summary>
        /// In SqlMISReport, name and pan are both sent in every case, even when they are empty.
        /// </summary>
        public abstract DataTable GetChallanDeductioneReturnInfo(int branchID, int formID, int quarter, string name,string pan);

        /// <summary>
        /// SqlMISReport parses fromDate and toDate with Convert.ToDateTime and resends them as
        /// yyyy-MM-dd text. They must therefore parse under the current culture.
        /// </summary>
        public abstract DataTable GetMISTDSDeductedSummary(int branchID, int formID, string fromDate, string toDate, string refNo, string pan, string CU_accNo);

        /// <summary>
        /// Creates a collection of Form15G Basic admin.
        /// </summary>
        /// <param name="reader">DbDataReader object.</param>
        /// <returns>List of Form15G Basic admin objects.</returns>
        protected List<Form15GHBasicDetails> GetBasicDetailsFromReader(DbDataReader reader, int formID)
        {
            List<Form15GHBasicDetails> basicAdminCollection = new List<Form15GHBasicDetails>();

            // A null reader yields an empty list rather than an exception.
            if (reader != null)
            {
                while (reader.Read())
                {
                    // formID 1 selects the 15G mapper. Any other value, including 0 or an unknown
                    // id, falls to the 15H mapper; for example, formID 2 maps every row with
                    // GetF15HBasicDetailFromReader.
                    basicAdminCollection.Add((formID == 1) ? GetF15GBasicDetailFromReader(reader) : GetF15HBasicDetailFromReader(reader));
                }
            }

            return basicAdminCollection;
        }

        /// <summary>
        /// Creates an object of Form15G Basic admin.
        /// </summary>
        /// <param name="reader">DbDataReader object.</param>
        /// <returns>Form15G Basic admin object.</returns>
        protected virtual Form15GHBasicDetails GetF15GBasicDetailFromReader(DbDataReader reader)
        {
            // Reads the 15G-only columns STATUS, RESIDENTIALSTATUS and TOTALNOOFFORM15G. A column
            // missing from the result set makes the reader indexer throw.
            Form15GHBasicDetails basicAdminDetail = new Form15GHBasicDetails();
            basicAdminDetail.SerialNo = Convert.ToString(reader["SERIALNO"]);
            basicAdminDetail.AssesseName = Convert.ToString(reader["NAME"]);
            // Convert.ToInt32 and Convert.ToDateTime throw on DBNull. DEDUCTEEID, the three
            // amounts, the form count and DECLARATIONDATE must therefore be non-null, while DBNull
            // string columns become empty.
            basicAdminDetail.DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]);
            basicAdminDetail.UniqueIDNumber = Convert.ToString(reader["UNIQUEIDNUMBER"]);
            basicAdminDetail.CustomerID = Convert.ToString(reader["REFERENCENO"]);
            basicAdminDetail.AssessePAN = Convert.ToString(reader["PAN"]);
            basicAdminDetail.PanStatus = Convert.ToString(reader["STATUS"]);
            basicAdminDetail.ResStatus = Convert.ToString(reader["RESIDENTIALSTATUS"]);
            basicAdminDetail.Address = Convert.ToString(reader["ADDRESS"]);
            basicAdminDetail.TaxAssessedFlag = Convert.ToString(reader["TAXASSESSEDFLAG"]);
            basicAdminDetail.LatestAsstYear = Convert.ToString(reader["LATESTASSTYR"]);
            // If ESTIMATEDINC is a fractional number, Convert.ToInt32 rounds it half to even:
            // 1250.5 becomes 1250 and 1251.5 becomes 1252. A numeric string with a fraction throws
            // FormatException.
            basicAdminDetail.EstimatedINC = Convert.ToInt32(reader["ESTIMATEDINC"]);
            basicAdminDetail.EstimatedTotalIncPY = Convert.ToInt32(reader["ESTIMATEDTOTALINCPRVYR"]);
            basicAdminDetail.AmtToIncPaid = Convert.ToInt32(reader["AMTOFINCPAID"]);
            basicAdminDetail.TotalNoOfForm15G = Convert.ToInt32(reader["TOTALNOOFFORM15G"]);
            basicAdminDetail.DeclarationDate = Convert.ToDateTime(reader["DECLARATIONDATE"]);
            return basicAdminDetail;
        }

        /// <summary>
        /// Creates an object of Form15H Basic admin.
        /// </summary>
        /// <param name="reader">DbDataReader object.</param>
        /// <returns>Form15H Basic admin object.</returns>
        protected virtual Form15GHBasicDetails GetF15HBasicDetailFromReader(DbDataReader reader)
        {
            // Fills the same result type as the 15G mapper. It reads ASSESSEEDOB in place of
            // STATUS and RESIDENTIALSTATUS, and TOTALNOOFFORM15H in place of TOTALNOOFFORM15G.
            Form15GHBasicDetails basicAdminDetail = new Form15GHBasicDetails();
            basicAdminDetail.SerialNo = Convert.ToString(reader["SERIALNO"]);
            basicAdminDetail.AssesseName = Convert.ToString(reader["NAME"]);
            basicAdminDetail.DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]);
            basicAdminDetail.UniqueIDNumber = Convert.ToString(reader["UNIQUEIDNUMBER"]);
            basicAdminDetail.CustomerID = Convert.ToString(reader["REFERENCENO"]);
            basicAdminDetail.AssessePAN = Convert.ToString(reader["PAN"]);
            // ASSESSEEDOB must be non-null, or Convert.ToDateTime throws.
            basicAdminDetail.AssesseeDOB = Convert.ToDateTime(reader["ASSESSEEDOB"]);
            basicAdminDetail.Address = Convert.ToString(reader["ADDRESS"]);
            basicAdminDetail.TaxAssessedFlag = Convert.ToString(reader["TAXASSESSEDFLAG"]);
            basicAdminDetail.LatestAsstYear = Convert.ToString(reader["LATESTASSTYR"]);
            basicAdminDetail.EstimatedINC = Convert.ToInt32(reader["ESTIMATEDINC"]);
            basicAdminDetail.EstimatedTotalIncPY = Convert.ToInt32(reader["ESTIMATEDTOTALINCPRVYR"]);
            basicAdminDetail.AmtToIncPaid = Convert.ToInt32(reader["AMTOFINCPAID"]);
            basicAdminDetail.TotalNoOfForm15H = Convert.ToInt32(reader["TOTALNOOFFORM15H"]);
            basicAdminDetail.DeclarationDate = Convert.ToDateTime(reader["DECLARATIONDATE"]);
            return basicAdminDetail;
        }

        /// <summary>
        /// Creates a collection of Form15G Income admin.
        /// </summary>
        /// <param name="reader">DbDataReader object.</param>
        /// <returns>List of Form15G Income admin objects.</returns>
        protected List<Form15GHIncomeDetails> GetIncomeDetailsFromReader(DbDataReader reader)
        {
            List<Form15GHIncomeDetails> incomeAdminCollection = new List<Form15GHIncomeDetails>();

            // Same null-reader rule as GetBasicDetailsFromReader, with no per-form switch.
            if (reader != null)
            {
                while (reader.Read())
                {
                    incomeAdminCollection.Add(GetIncomeDetailFromReader(reader));
                }
            }

            return incomeAdminCollection;
        }

        /// <summary>
        /// Creates an object of Form15G Income admin.
        /// </summary>
        /// <param name="reader">DbDataReader object.</param>
        /// <returns>Form15G Income admin object.</returns>
        protected virtual Form15GHIncomeDetails GetIncomeDetailFromReader(DbDataReader reader)
        {
            // Columns are looked up by name, so IDENFICATIONNUM and the others must match the
            // result set exactly as written.
            Form15GHIncomeDetails incomeAdminDetail = new Form15GHIncomeDetails();
            incomeAdminDetail.SerialNo = Convert.ToString(reader["SERIALNO"]);
            incomeAdminDetail.UniqueIDNumber = Convert.ToString(reader["UNIQUEIDNUMBER"]);
            incomeAdminDetail.CustomerID = Convert.ToString(reader["REFERENCENO"]);
            incomeAdminDetail.IdentificationNo = Convert.ToString(reader["IDENFICATIONNUM"]);
            incomeAdminDetail.SectionName = Convert.ToString(reader["SECTIONNAME"]);
            // AMTOFINC is converted straight to Int32 here, while Form15GHDetail in SqlMISReport
            // converts it through Double first.
            incomeAdminDetail.AmtOfInc = Convert.ToInt32(reader["AMTOFINC"]);
            return incomeAdminDetail;
        }
    }
}
