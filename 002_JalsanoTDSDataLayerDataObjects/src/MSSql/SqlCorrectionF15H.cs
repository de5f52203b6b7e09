/*
 * Implements the Form 15H correction data access for SQL Server through stored procedures. It
 * saves, pages, counts, fetches and deletes basic and income records, returns DataTables for the
 * e-return, and runs a final update per branch and quarter. Every method builds a command of type
 * StoredProcedure, adds its parameters and hands the command to DB through ExecuteScalar,
 * GetDataReader or GetDataSet. Reader results are mapped by the GetForm15H…Reader helpers
 * inherited from CorrectionF15HDAO. Income records are saved and listed with a DetailID, which
 * ties them to a basic record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;
using System.Security;

using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Form15GH;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    class SqlCorrectionF15H : CorrectionF15HDAO
    {
        #region CorrectionF15H

        /// <summary>
        /// Each Basic property is sent as a parameter whose SQL type is inferred from its .NET
        /// value. A property that is null leaves its parameter without a value, which SqlClient
        /// does not send as SQL NULL; only DBNull.Value is sent that way. The scalar returned by
        /// the procedure goes through Common.ConvertToInt and becomes the result.
        /// </summary>
        public override Int32 SaveForm15HBasicDetail(Form15HBasic Basic)
        {
            Int32 ContactId = 0;

            SqlCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_F15H_SAVECORRBASICDETAILS";

            SqlParameter[] prmArray = {
                                           new SqlParameter("@DETAILID",  Basic.DetailID),
                                           new SqlParameter("@PAN", Basic.AssesseePAN),
                                           new SqlParameter("@DEDUCTEEID",Basic.DeducteeID  ),
                                           new SqlParameter("@BRANCHID",Basic.BranchID   ),
                                           new SqlParameter("@QUARTER", Basic.Quarter),
                                           new SqlParameter("@ASSESSEEDOB", Basic.AssesseeDOB),
                                           new SqlParameter("@TAXASSESSEDFLAG", Basic.TaxAssessedFlag),
                                           new SqlParameter("@LATESTASSTYR", Basic.LatestAsstYR ),
                                           new SqlParameter("@ESTIMATEDINC", Basic.EstimatedINC ),
                                           new SqlParameter("@ESTIMATEDTOTALINCPRVYR", Basic.EstimatedTotalIncPY),
                                           new SqlParameter("@TOTALNOOFFORM15H", Basic.TotalNoOfForm15H ),
                                           new SqlParameter("@AGGREGATEAMTFORM15H", Basic.AggregateAMTForm15H),
                                           new SqlParameter("@UNIQUEIDNUMBER", Basic.UniqueIDNumber),
                                           new SqlParameter("@DECLARATIONDATE", Basic.DeclarationDate),
                                           new SqlParameter("@AMTOFINCPAID", Basic.AmtToIncPaid),
                                           new SqlParameter("@DATEINCPAID", Basic.DateIncPaid),
                                           new SqlParameter("@ISUPDATEINC",Basic.IsUpdateInc)
                                        };
            dbCommand.Parameters.AddRange(prmArray);
            ContactId = Common.ConvertToInt(DB.ExecuteScalar(dbCommand));

            return ContactId;
        }

        /// <summary>
        /// Takes the same filters as GetForm15HBasicCounts plus StartRow and PageSize, which are
        /// passed through unchanged for the procedure to apply. When a filter is added to one
        /// method, add it to the other too, or page counts will stop matching the rows returned.
        /// </summary>
        public override List<Form15HBasic> GetForm15HBasicPaged(int StartRow, int PageSize, int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID)
        {
            List<Form15HBasic> userForm15HBasics = new List<Form15HBasic>();

            SqlCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_F15H_GETCORRBASICDETAILSPAGED";


            dbCommand.Parameters.Add("@STARTROW", SqlDbType.Int).Value = StartRow;
            dbCommand.Parameters.Add("@PAGESIZE", SqlDbType.Int).Value = PageSize;
            dbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            dbCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            dbCommand.Parameters.Add("@NAME", SqlDbType.VarChar).Value = Name;
            dbCommand.Parameters.Add("@PAN", SqlDbType.VarChar).Value = PAN;
            // The double income bounds are sent as Decimal parameters, and SqlClient converts them
            // when the command runs.
            dbCommand.Parameters.Add("@ESTIMATEDINCFROM", SqlDbType.Decimal).Value = IncomeFrom;
            dbCommand.Parameters.Add("@ESTIMATEDINCTO", SqlDbType.Decimal).Value = IncomeTo;

            // A date equal to Common.DefaultDate is not added at all, so a caller passes
            // Common.DefaultDate to leave that bound unset. Any date that is sent must fit
            // SmallDateTime, which runs from 1900-01-01 to 2079-06-06, or SQL Server rejects it.
            if (DeclarationDateFrom != Common.DefaultDate)
                dbCommand.Parameters.Add("@DECLARATIONDATEFROM", SqlDbType.SmallDateTime).Value = DeclarationDateFrom;

            if (DeclarationDateTo != Common.DefaultDate)
                dbCommand.Parameters.Add("@DECLARATIONDATETO", SqlDbType.SmallDateTime).Value = DeclarationDateTo;

            dbCommand.Parameters.Add("@CUSTOMERID", SqlDbType.VarChar).Value = CustomerID;


            System.Data.Common.DbDataReader userReader = DB.GetDataReader(dbCommand);

            // The reader is handed to the mapper even when it is null. The null check below only
            // guards the Close and Dispose calls.
            userForm15HBasics = GetForm15HBasicsReader(userReader);

            if (userReader != null)
            {
                userReader.Close();
                userReader.Dispose();
            }

            dbCommand.Dispose();

            return userForm15HBasics;
        }

        /// <summary>
        /// Sends the same filter parameters as GetForm15HBasicPaged, minus the paging pair. The
        /// result uses Convert.ToInt32 directly: a null scalar gives 0, and a DBNull scalar throws
        /// InvalidCastException.
        /// </summary>
        public override Int32 GetForm15HBasicCounts(int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID)
        {

            SqlCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_F15H_GETCORRBASICDETAILSCOUNTS";

             dbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            dbCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            dbCommand.Parameters.Add("@NAME", SqlDbType.VarChar).Value = Name;
            dbCommand.Parameters.Add("@PAN", SqlDbType.VarChar).Value = PAN;
            dbCommand.Parameters.Add("@ESTIMATEDINCFROM", SqlDbType.Decimal).Value = IncomeFrom;
            dbCommand.Parameters.Add("@ESTIMATEDINCTO", SqlDbType.Decimal).Value = IncomeTo;

            if (DeclarationDateFrom != Common.DefaultDate)
                dbCommand.Parameters.Add("@DECLARATIONDATEFROM", SqlDbType.SmallDateTime).Value = DeclarationDateFrom;

            if (DeclarationDateTo != Common.DefaultDate)
                dbCommand.Parameters.Add("@DECLARATIONDATETO", SqlDbType.SmallDateTime).Value = DeclarationDateTo;

            dbCommand.Parameters.Add("@CUSTOMERID", SqlDbType.VarChar).Value = CustomerID;


            Int32 returnvalue = Convert.ToInt32(DB.ExecuteScalar(dbCommand));
            return returnvalue;
        }
        public override Form15HBasic GetForm15HBasicByDetailID(Int32 DetailID, Int32 BranchID)
        {
            Form15HBasic userForm15HBasicInfo = null;

            System.Data.Common.DbCommand dbCommand = new SqlCommand();

            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_F15H_GETCORRBASICDETAILSBYDETAILID";

            SqlParameter[] prmarray = { 
                new SqlParameter ("@DETAILID",DetailID),
                new SqlParameter("@BRANCHID",BranchID ) 
                };

            dbCommand.Parameters.AddRange(prmarray);

            System.Data.Common.DbDataReader dbReader = DB.GetDataReader(dbCommand);

            // Read moves the reader onto the first row before GetForm15HBasicReader is called, so
            // the helper receives a reader that is already positioned. Only that first row is
            // used. The method returns null when the reader is null or has no rows.
            if ((dbReader != null) && (dbReader.Read()))
            {
                userForm15HBasicInfo = GetForm15HBasicReader(dbReader);
            }

            if (dbReader != null)
            {
                dbReader.Close();
                dbReader.Dispose();
            }

            dbCommand.Dispose();
            return userForm15HBasicInfo;
        }

        /// <summary>
        /// Action is forwarded unchanged, and its meaning is set by
        /// USP_F15H_DELETECORRBASICDETAILS. The scalar result goes through Convert.ToInt32, so a
        /// null result gives 0.
        /// </summary>
        public override Int32 DeleteForm15HBasic(Int32 DedailID, Int32 Action)
        {
            SqlCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_F15H_DELETECORRBASICDETAILS";

            dbCommand.Parameters.Add(new SqlParameter("@DETAILID", DedailID));
            dbCommand.Parameters.Add(new SqlParameter("@ACTION", Action));

            Int32 returnvalue = Convert.ToInt32(DB.ExecuteScalar(dbCommand));
            return returnvalue;

        }

        /// <summary>
        /// Asks the procedure about income rows linked to the given DetailID and returns its scalar
        /// result as an Int32. A null result gives 0.
        /// </summary>
        public override Int32 GetForm15HCheckIncomeID(Int32 DedailID)
        {
            SqlCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_F15H_CHECKCORRINCOMEID";

            dbCommand.Parameters.Add(new SqlParameter("@DETAILID", DedailID));

            Int32 returnvalue = Convert.ToInt32(DB.ExecuteScalar(dbCommand));
            return returnvalue;
        }
        #endregion

        #region CorrectionF15HIncome

        /// <summary>
        /// Follows the same pattern as SaveForm15HBasicDetail. The record's DetailID is sent
        /// alongside IncomeID so that the income line stays linked to its basic record.
        /// </summary>
        public override Int32 SaveForm15HIncomeDetail(Form15HIncome Income)
        {
            Int32 ContactId = 0;

            SqlCommand dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_F15H_SAVECORRINCOMEDETAILS";

            SqlParameter[] prmArray = {
                                           new SqlParameter("@INCOMEID",  Income.IncomeID),
                                           new SqlParameter("@DETAILID", Income.DetailID),
                                           new SqlParameter("@IDENFICATIONNUM", Income.IdentificationNo),
                                           new SqlParameter("@NATUREOFINC", Income.NatureOfInc),
                                           new SqlParameter("@SECTIONNAME", Income.SectionName),
                                           new SqlParameter("@AMTOFINC", Income.AmtOfInc),
                                           new SqlParameter("@ISUPDATEINC",Income.IsUpdateInc)
                                        };
            dbCommand.Parameters.AddRange(prmArray);

            ContactId = Common.ConvertToInt(DB.ExecuteScalar(dbCommand));

            return ContactId;
        }
        /// <summary>
        /// Filters by branch, quarter, DetailID and CorrStatus. The whole reader goes to
        /// GetForm15HIncomesReader, which builds the list, and then the reader and command are
        /// released.
        /// </summary>
        public override List<Form15HIncome> GetIncomeDetails(Int32 BranchID, Int32 Quarter, Int32 DetailID, Int32 CorrStatus)
        {
            List<Form15HIncome> IncomeDetails = new List<Form15HIncome>();

            System.Data.Common.DbCommand dbcommand = new SqlCommand();

            dbcommand.CommandType = CommandType.StoredProcedure;
            dbcommand.CommandText = "USP_F15H_GETCORRINCOMEDETAILS";

            SqlParameter[] prmarray = {
                new SqlParameter ("@BRANCHID",BranchID),
                new SqlParameter ("@QUARTER",Quarter),
                new SqlParameter ("@DETAILID",DetailID),
                new SqlParameter("@CORRSTATUS",CorrStatus)
                };

            dbcommand.Parameters.AddRange(prmarray);

            System.Data.Common.DbDataReader dbReader = DB.GetDataReader(dbcommand);

            IncomeDetails = GetForm15HIncomesReader(dbReader);

            if (dbReader != null)
            {
                dbReader.Close();
                dbReader.Dispose();
            }

            dbcommand.Dispose();
            return IncomeDetails;
        }

        /// <summary>
        /// Unlike DeleteForm15HBasic, the scalar here goes through Common.ConvertToInt rather than
        /// Convert.ToInt32.
        /// </summary>
        public override Int32 DeleteForm15HIncome(Int32 IncomeID, Int32 Action)
        {
            System.Data.Common.DbCommand  dbCommand = new SqlCommand();
            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_F15H_DELETECORRINCOMEDETAILS";

            dbCommand.Parameters.Add(new SqlParameter("@INCOMEID", IncomeID));
            dbCommand.Parameters.Add(new SqlParameter("@ACTION", Action));

            return Common.ConvertToInt(DB.ExecuteScalar(dbCommand));

        }
        public override Form15HIncome GetForm15HIncomeByIncomeID(Int32 IncomeID, Int32 BranchID)
        {
            Form15HIncome userForm15HIncomeInfo = null;

            System.Data.Common.DbCommand dbCommand = new SqlCommand();

            dbCommand.CommandType = CommandType.StoredProcedure;
            dbCommand.CommandText = "USP_F15H_GETCORRINCOMEDETAILSBYINCOMEID";

            SqlParameter[] prmarray = { 
                new SqlParameter ("@INCOMEID",IncomeID),
                new SqlParameter("@BRANCHID",BranchID ) 
                };

            dbCommand.Parameters.AddRange(prmarray);

            System.Data.Common.DbDataReader dbReader = DB.GetDataReader(dbCommand);

            // As in GetForm15HBasicByDetailID, the reader is advanced onto its first row before
            // mapping. Null is returned when there is no row.
            if ((dbReader != null) && (dbReader.Read()))
            {
                userForm15HIncomeInfo = GetForm15HIncomeReader(dbReader);
            }

            if (dbReader != null)
            {
                dbReader.Close();
                dbReader.Dispose();
            }

            dbCommand.Dispose();
            return userForm15HIncomeInfo;
        }
        #endregion

        #region Return
        /// <summary>
        /// Only the first result set is returned. If the DataSet holds no tables, Tables[0] throws
        /// IndexOutOfRangeException.
        /// </summary>
        public override System.Data.DataTable GetIncomeDetailsForEreturn(Int32 BranchID, Int32 Quarter)
        {
            

            System.Data.Common.DbCommand dbcommand = new SqlCommand();

            dbcommand.CommandType = CommandType.StoredProcedure;
            dbcommand.CommandText = "USP_F15H_GETCORRINCOMEDETAILSFORERETURN";

            SqlParameter[] prmarray = {
                new SqlParameter ("@BRANCHID",BranchID),
                new SqlParameter ("@QUARTER",Quarter)
                };

            dbcommand.Parameters.AddRange(prmarray);

            return DB.GetDataSet(dbcommand).Tables[0];
        }

        /// <summary>
        /// Returns the first table of basic rows for the same branch and quarter as
        /// GetIncomeDetailsForEreturn. Its parameters are typed explicitly as Int.
        /// </summary>
        public override System.Data.DataTable GetBasicDetailsForEreturn(Int32 BranchID, Int32 Quarter)
        {
            SqlCommand dbcommand = new SqlCommand();

            dbcommand.CommandType = CommandType.StoredProcedure;
            dbcommand.CommandText = "USP_F15H_GETCORRBASICDETAILSFORERETURN";

            dbcommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            dbcommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            return DB.GetDataSet(dbcommand).Tables[0];
        }

        /// <summary>
        /// Runs USP_F15H_FINALUPDATE for one branch and quarter and returns its scalar result
        /// through Common.ConvertToInt.
        /// </summary>
        public override Int32 FinalUpdate(Int32 BranchID, Int32 Quarter)
        {
            SqlCommand dbcommand = new SqlCommand();

            dbcommand.CommandType = CommandType.StoredProcedure;
            dbcommand.CommandText = "USP_F15H_FINALUPDATE";

            dbcommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            dbcommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            return Common.ConvertToInt (DB.ExecuteScalar(dbcommand));
        }

        #endregion






    }
}
