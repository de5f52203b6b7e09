using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects.Form15GH;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// <para> This is the Abstract Class for Implementing basic persistence functionalities  </para>
    /// <para> this abstract type will provide a skeleton of the Correction items that can be used in the Provider Projects.</para>
    /// </summary>
    public abstract class CorrectionF15HDAO
    {
        /// <summary>
        /// This method is for Saving Basic Details of 15H Correction Objects in to the XML and then the DB.
        /// By taking the 15H Correction Basic object and then stores the data in XML and then DB. And returns the status.
        /// </summary>
        public abstract int SaveForm15HBasicDetail(Form15HBasic Basic);

        /// <summary>
        /// Fetches a page of correction Form 15H objects by Quarter, BranchID and the given filters.
        /// </summary>
        public abstract List<Form15HBasic> GetForm15HBasicPaged(int StartRow, int PageSize, int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID);

        /// <summary>
        /// Fetches the correction Form 15H count by Quarter, BranchID and the given filters.
        /// </summary>
        public abstract int GetForm15HBasicCounts(int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID);

        /// <summary>
        /// This method is for Fetching the Correction 15H Basic Object on member of detailID, By Passing DetailID and BranchID, that
        ///method returns Correction 15H Basic Object
        /// </summary>
        public abstract Form15HBasic GetForm15HBasicByDetailID(int DetailID, int BranchID);

        /// <summary>
        /// Deleting the Correction 15H Basic xml Object
        /// </summary>
        public abstract int DeleteForm15HBasic(int DedailID, int Action);

        /// <summary>
        /// Checking whether the given DetailID has a relationship with  the Correction 15H Income or not. If Income if found then check returns 
        /// a value that is greater than Zero
        /// </summary>

        public abstract int GetForm15HCheckIncomeID(int DedailID);

        /// <summary>
        /// Saving Correction 15H Income Object, That will saved as an xml object in the Database, and unque id will be returned to front-end.
        /// </summary>

        public abstract int SaveForm15HIncomeDetail(Form15HIncome Income);

        /// <summary>
        /// This method is for Fetching the Correction 15H Income Object that contains entire income objects under one detailid and one deducte id,
        /// 
        /// </summary>
        public abstract List<Form15HIncome> GetIncomeDetails(int BranchID, int Quarter, int DetailID, int CorrStatus);

        /// <summary>
        /// This method is for Deleting the Correction 15H Income Object. The Income object is being deleted by unique income id that means.
        /// Calling this method will delete only one income object under the relationship of same DetailID and IncomeID.
        /// </summary>
        public abstract int DeleteForm15HIncome(int IncomeID, int Action);

        /// <summary>
        /// This method returns the Correction 15H Income Object by IncomeID a unique id of the income object.
        /// </summary>
        public abstract Form15HIncome GetForm15HIncomeByIncomeID(int IncomeID, int BranchID);

        /// <summary>
        /// Returns the income rows of a branch and quarter as a DataTable, ready for building the
        /// electronic return.
        /// </summary>
        public abstract DataTable GetIncomeDetailsForEreturn(int BranchID, int Quarter);

        /// <summary>
        /// Returns the basic declaration rows of a branch and quarter as a DataTable, ready for
        /// building the electronic return.
        /// </summary>
        public abstract DataTable GetBasicDetailsForEreturn(int BranchID, int Quarter);

        /// <summary>
        /// Finalises the corrections of a branch and quarter; the int result is whatever the
        /// provider returns.
        /// </summary>
        public abstract int FinalUpdate(int BranchID, int Quarter);

        /// <summary>
        /// Maps every remaining row of the reader. A null reader gives an empty list, never null,
        /// and the reader is left for the caller to close.
        /// </summary>
        protected List<Form15HBasic> GetForm15HBasicsReader(DbDataReader reader)
        {
            List<Form15HBasic> objForm15BasicList = new List<Form15HBasic>();
            if (reader != null)
            {
                while (reader.Read())
                {

                    objForm15BasicList.Add(GetForm15HBasicReader(reader));
                }
            }

            return objForm15BasicList;
        }

        /// <summary>
        /// Convert.ToInt32 and Convert.ToDateTime throw on DBNull, so every column mapped here must
        /// be non-null in each row. Providers may override this when their column set differs.
        /// </summary>
        protected virtual Form15HBasic GetForm15HBasicReader(DbDataReader reader)
        {
            return new Form15HBasic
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
                DateIncPaid = Convert.ToDateTime(reader["DATEINCPAID"]),
                CorrStatus = Convert.ToInt32(reader["CORRSTATUS"])
            };
        }

        /// <summary>
        /// Maps every remaining row of the reader. A null reader gives an empty list, never null,
        /// and the reader is left for the caller to close.
        /// </summary>
        protected List<Form15HIncome> GetForm15HIncomesReader(DbDataReader reader)
        {
            List<Form15HIncome> objForm15IncomeList = new List<Form15HIncome>();
            if (reader != null)
            {
                while (reader.Read())
                {

                    objForm15IncomeList.Add(GetForm15HIncomeReader(reader));
                }
            }

            return objForm15IncomeList;
        }

        /// <summary>
        /// Maps one income row. Any DBNull in the integer columns throws.
        /// </summary>
        protected virtual Form15HIncome GetForm15HIncomeReader(DbDataReader reader)
        {
            return new Form15HIncome
            {
                IncomeID = Convert.ToInt32(reader["INCOMEID"]),
                DetailID = Convert.ToInt32(reader["DETAILID"]),
                DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]),
                AssessedName = Convert.ToString(reader["NAME"]),
                UniqueIDNumber = Convert.ToString(reader["UNIQUEIDNUMBER"]),
                IdentificationNo = Convert.ToString(reader["IDENFICATIONNUM"]),
                NatureOfInc = Convert.ToString(reader["NATUREOFINC"]),
                SectionName = Convert.ToString(reader["SECTIONNAME"]),
                AmtOfInc = Convert.ToInt32(reader["AMTOFINC"]),
                CorrStatus = Convert.ToInt32(reader["CORSTATUS"])

            };
        }
    }
}
