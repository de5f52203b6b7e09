/*
 * Declares the data operations for Form 15H basic declaration records and their income records,
 * filtered by branch and quarter, and supplies shared helpers that map DbDataReader rows into
 * Form15HBasic, Form15HIncome and auto-complete strings. Each list helper loops over the reader
 * and hands every row to a virtual single-row mapper, so a subclass can change how one row is
 * mapped without rewriting the loop. A null reader yields an empty list from the two list helpers
 * but null from the auto-complete helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects.Form15GH;


namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Summary description for FORM15HDAO
    /// </summary>
    public abstract class Form15HDAO
    {
        public abstract DataTable GetBasicDetailsForEreturn(int BranchID, int Quarter);

        //Form15H Basic Detail
        public abstract int SaveForm15HBasicDetail(Form15HBasic Basic, int IsUinManual);

        /// <summary>
        /// Takes the same filters as GetForm15HBasicPaged apart from StartRow and PageSize, so a
        /// filtered count and a page of the same filtered rows can be asked for with one set of
        /// filter values.
        /// </summary>
        public abstract int GetForm15HBasicCounts(int BranchID, int Quarter, string Name, string PAN,
             double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID);

        public abstract List<Form15HBasic> GetForm15HBasicPaged(int StartRow, int PageSize, int BranchID, int Quarter, string Name, string PAN,
             double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID);

        public abstract Form15HBasic GetForm15HBasicByDetailID(int DetailID, int BranchID);

        public abstract int GetForm15HCheckIncomeID(int DedailID);

        public abstract int DeleteForm15HBasic(int DedailID);

        public abstract List<string> GetAutoCompleteNonEmployees(int branchID, string prefixText, int recordCount);

        public abstract int GetForm15HCheckUIN(int DeducteeID, int BranchID, string UniqueIDNumber);

        public abstract int CheckUINExist(int DetailID, int BranchID, string UID);

        public abstract string GetDeductorTan(int Branchid, int Quarter);

        //Form15HIncome

        public abstract DataTable GetIncomeDetailsForEreturn(int BranchID, int Quarter);

        public abstract int SaveForm15HIncomeDetail(Form15HIncome Income);

        public abstract Form15HIncome GetForm15HIncomeByIncomeID(int IncomeID, int BranchID);

        public abstract int DeleteForm15HIncome(int IncomeID);

        public abstract List<Form15HIncome> GetIncomeDetails(int BranchID, int Quarter, int DetailID);

        public abstract string GetDescriptionBasedOnSectionName(string SectionName);

        public abstract List<Form15HIncome> GetForm15HIncomePaged(int StartRow, int PageSize, int BranchID, int Quarter, string Name, string Pan, string SectionName, double AmountFrom, double AmountTo);

        /// <summary>
        /// Gets a list with fields read from the reader
        /// </summary>
        /// <param name="reader">Database reader</param>
        /// <returns>The Form15H.</returns>
        protected List<Form15HBasic> GetForm15HBasicsReader(DbDataReader reader)
        {
            // Returns an empty list, not null, when the reader is null or has no rows; the reader
            // is read forward to its end and is not closed here, so the caller still owns it.
            List<Form15HBasic> Form15Hs = new List<Form15HBasic>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    Form15Hs.Add(GetForm15HBasicReader(reader));
                }
            }
            return Form15Hs;
        }

        /// <summary>
        /// Gets the details of the FORM15H from the reader
        /// </summary>
        /// <param name="reader">Database reader</param>
        /// <returns>The Form15H.</returns>
        protected virtual Form15HBasic GetForm15HBasicReader(DbDataReader reader)
        {
            // Every listed column must be present in the result set or the reader's indexer
            // throws; the numeric and date columns must also be non-null, since Convert.ToInt32
            // and Convert.ToDateTime reject DBNull, while the string columns turn DBNull into an
            // empty string. If an amount column holds a fractional value, Convert.ToInt32 rounds
            // to the nearest whole number with halves going to the even one, so 2.5 becomes 2 and
            // 3.5 becomes 4.
            Form15HBasic Form15H = new Form15HBasic()
            {
                AssesseeName = Convert.ToString(reader["NAME"]),
                DetailID = Convert.ToInt32(reader["DETAILID"]),
                DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]),
                AssesseePAN = Convert.ToString(reader["PAN"]),
                CustomerID = Convert.ToString(reader["REFERENCENO"]),
                AssesseeDOB = Convert.ToDateTime(reader["ASSESSEEDOB"]),
                TaxAssessedFlag = Convert.ToString(reader["TAXASSESSEDFLAG"]),
                LatestAsstYR = Convert.ToInt32(reader["LATESTASSTYR"]),
                EstimatedINC = Convert.ToInt32(reader["ESTIMATEDINC"]),
                EstimatedTotalIncPY = Convert.ToInt32(reader["ESTIMATEDTOTALINCPRVYR"]),
                TotalNoOfForm15H = Convert.ToInt32(reader["TOTALNOOFFORM15H"]),
                AggregateAMTForm15H = Convert.ToInt32(reader["AGGREGATEAMTFORM15H"]),
                UniqueIDNumber = Convert.ToString(reader["UNIQUEIDNUMBER"]),
                DeclarationDate = Convert.ToDateTime(reader["DECLARATIONDATE"]),
                AmtToIncPaid = Convert.ToInt32(reader["AMTOFINCPAID"]),
                DateIncPaid = Convert.ToDateTime(reader["DATEINCPAID"])
            };
            return Form15H;
        }

        /// <summary>
        /// Gets the non-employees' details list to use with auto-complete
        /// </summary>
        /// <param name="reader">Database reader</param>
        /// <returns>The non-employees' details list to use with auto-complete.</returns>
        protected List<string> GetNonEmployeesDetailAutoComplete(DbDataReader reader)
        {
            // Starts as null so that a null reader comes back as null rather than as an empty
            // list; callers must check for null before using the result.
            List<string> nonEmployees = null;

            if (reader != null)
            {
                nonEmployees = new List<string>();

                while (reader.Read())
                {
                    // Double quotes in the name are swapped for spaces before encoding, so a name
                    // like A "B" becomes A  B  in the suggestion; the deductee ID goes with it as
                    // the second value.
                    nonEmployees.Add(AutoCompleteItem(reader["NAME"].ToString().Replace('"', ' '), Convert.ToString(reader["DEDUCTEEID"])));
                }
            }

            return nonEmployees;
        }

        /// <summary>
        /// Builds one JSON object string of the form {"First":"name","Second":"id"}; the doubled
        /// braces in the format string give literal braces, and both values are
        /// JavaScript-string-encoded so backslashes and control characters are escaped inside the
        /// quotes. For value A B and id 17 the result is {"First":"A B","Second":"17"}.
        /// </summary>
        private string AutoCompleteItem(string value, string id)
        {
            return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));
        }

        /// <summary>
        /// Gets a list with fields read from the reader
        /// </summary>
        /// <param name="reader">Database reader</param>
        /// <returns>The Form15H.</returns>
        protected List<Form15HIncome> GetForm15HIncomesReader(DbDataReader reader)
        {
            // Same read-to-end pattern as GetForm15HBasicsReader: an empty list for a null or
            // empty reader, with every row passed through the overridable GetForm15HIncomeReader.
            List<Form15HIncome> Form15Hs = new List<Form15HIncome>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    Form15Hs.Add(GetForm15HIncomeReader(reader));
                }
            }
            return Form15Hs;
        }

        /// <summary>
        /// Gets the details of the FORM15H from the reader
        /// </summary>
        /// <param name="reader">Database reader</param>
        /// <returns>The Form15H.</returns>
        protected virtual Form15HIncome GetForm15HIncomeReader(DbDataReader reader)
        {
            // Same column rules as the basic mapper: INCOMEID, DETAILID, DEDUCTEEID and AMTOFINC
            // must be non-null, and AMTOFINC is turned into a whole number, so a fractional amount
            // is rounded.
            Form15HIncome Form15H = new Form15HIncome()
            {
                IncomeID = Convert.ToInt32(reader["INCOMEID"]),
                DetailID = Convert.ToInt32(reader["DETAILID"]),
                DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]),
                AssessedName = Convert.ToString(reader["NAME"]),
                UniqueIDNumber = Convert.ToString(reader["UNIQUEIDNUMBER"]),
                IdentificationNo = Convert.ToString(reader["IDENFICATIONNUM"]),
                NatureOfInc = Convert.ToString(reader["NATUREOFINC"]),
                SectionName = Convert.ToString(reader["SECTIONNAME"]),
                AmtOfInc = Convert.ToInt32(reader["AMTOFINC"])
            };
            return Form15H;
        }
    }
}
