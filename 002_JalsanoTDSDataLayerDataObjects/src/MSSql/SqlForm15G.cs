/*
 * Maps Form 15G and 15H declaration work onto SQL Server stored procedures. Every override builds
 * a new SqlCommand, marks it as a stored procedure, binds its inputs as named parameters and hands
 * it to DB. Results come back along one of three paths: a scalar converted to int, string or bool;
 * a data reader passed to a mapping helper such as GetBasicDetailsFromReader and then closed; or a
 * data set whose first table is returned as is. The class declares no fields, so calls share
 * nothing but DB and need no set order. The count and paged lookups take matching filters so their
 * results line up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Common;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Form15GH;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Internal, so it can only be created inside this assembly; outside code reaches these
    /// overrides through the Form15GDAO base type.
    /// </summary>
    internal class SqlForm15G : Form15GDAO
    {
        #region Form15GH

        /// <summary>
        /// Sends branch, prefix and record count to the autocomplete procedure and lets
        /// GetAllNonEmployeeAutoComplete turn the reader into strings. items starts as null and is
        /// simply replaced, so whatever that helper returns, including null, is what the caller
        /// receives.
        /// </summary>
        public override List<string> GetAutoCompleteAllNonEmployees(int branchID, string prefixText, int recordCount)
        {
            List<string> items = null;
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_GETALLNONEMPLOYEEAUTOCOMPLETE";
            SqCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            SqCommand.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
            SqCommand.Parameters.Add(new SqlParameter("@RECORDCOUNT", recordCount));
            // The reader must be mapped before it is closed, because closing it first would leave
            // the helper no rows to read. The null test keeps Close and Dispose from being called
            // on a null reader.
            DbDataReader dr = DB.GetDataReader(SqCommand);
            items = GetAllNonEmployeeAutoComplete(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            SqCommand.Dispose();
            return items;
        }

        /// <summary>
        /// Returns a single value for the branch and quarter, turned into a string by
        /// Framework.Common.ConvertToString rather than cast, so the raw scalar type does not reach
        /// the caller.
        /// </summary>
        public override string GetDeductorTan(int BranchID, int Quarter)
        {
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_TDS_GETDEDUCTORTANFORQUARTER";
            SqCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
            SqCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            return Framework.Common.ConvertToString(DB.ExecuteScalar(SqCommand));
        }

        /// <summary>
        /// Saves the header of one declaration with one parameter per BasicDetails property, plus
        /// IsUinManual, which is passed in separately and does not come from the object.
        /// SqlParameter infers each database type from the .NET type of the value. The procedure's
        /// scalar result is returned as an int through ConvertToInt.
        /// </summary>
        public override int SaveBasicDetails(BasicDetails basic, int IsUinManual)
        {
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_SAVEBASICDETAILS";
            SqCommand.Parameters.Add(new SqlParameter("@DETAILID", basic.DetailID));
            SqCommand.Parameters.Add(new SqlParameter("@PAN", basic.PAN));
            SqCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", basic.DeducteeID));
            SqCommand.Parameters.Add(new SqlParameter("@BRANCHID", basic.BranchID));
            SqCommand.Parameters.Add(new SqlParameter("@QUARTER", basic.Quarter));
            SqCommand.Parameters.Add(new SqlParameter("@STATUS", basic.Status));
            SqCommand.Parameters.Add(new SqlParameter("@RESIDENTIALSTATUS", basic.ResStatus));
            SqCommand.Parameters.Add(new SqlParameter("@TAXASSESSEDFLAG", basic.TaxAssessedFlag));
            SqCommand.Parameters.Add(new SqlParameter("@LATESTASSTYR", basic.LatestAsstYR));
            SqCommand.Parameters.Add(new SqlParameter("@ESTIMATEDINC", basic.EstimatedINC));
            SqCommand.Parameters.Add(new SqlParameter("@ESTIMATEDTOTALINCPRVYR", basic.EstimatedTotalIncPY));
            SqCommand.Parameters.Add(new SqlParameter("@TOTALNOOFFORM15G", basic.TotalNoOfForm15G));
            SqCommand.Parameters.Add(new SqlParameter("@AGGREGATEAMTFORM15G", basic.AggregateAmtForm15G));
            SqCommand.Parameters.Add(new SqlParameter("@UNIQUEIDNUMBER", basic.UniqueIDNumber));
            // DeclarationDate and DateIncPaid are always sent here, whereas the search methods
            // below leave a date out when it equals Common.DefaultDate.
            SqCommand.Parameters.Add(new SqlParameter("@DECLARATIONDATE", basic.DeclarationDate));
            SqCommand.Parameters.Add(new SqlParameter("@AMTOFINCPAID", basic.AmtToIncPaid));
            SqCommand.Parameters.Add(new SqlParameter("@DATEINCPAID", basic.DateIncPaid));
            SqCommand.Parameters.Add(new SqlParameter("@FINYEARTAN", basic.FinYearTan));
            SqCommand.Parameters.Add(new SqlParameter("@ISUPDATEINC", basic.IsUpdateInc));
            SqCommand.Parameters.Add(new SqlParameter("@ISUINMANUAL", IsUinManual));
            return Framework.Common.ConvertToInt(DB.ExecuteScalar(SqCommand));
        }

        /// <summary>
        /// Counts the declarations that match the same filters GetBasicDetailsPaged takes, so a
        /// caller can pair the two when paging. Each parameter has an explicit SqlDbType. The
        /// double income bounds are declared as Decimal, so the provider converts them before
        /// sending.
        /// </summary>
        public override int GetBasicDetailsCounts(int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID)
        {
            SqlCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_GETBASICDETAILSCOUNTS";
            SqCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            SqCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            SqCommand.Parameters.Add("@NAME", SqlDbType.VarChar).Value = Name;
            SqCommand.Parameters.Add("@PAN", SqlDbType.VarChar).Value = PAN;
            SqCommand.Parameters.Add("@ESTIMATEDINCFROM", SqlDbType.Decimal).Value = IncomeFrom;
            SqCommand.Parameters.Add("@ESTIMATEDINCTO", SqlDbType.Decimal).Value = IncomeTo;
            // A date equal to Common.DefaultDate means no bound. The parameter is then left out,
            // and SQL Server uses the default declared in the procedure. For example, with only
            // DeclarationDateTo set, only @DECLARATIONDATETO is sent. SmallDateTime rounds to the
            // minute, so seconds in these bounds are not kept.
            if (DeclarationDateFrom != Common.DefaultDate)
                SqCommand.Parameters.Add("@DECLARATIONDATEFROM", SqlDbType.SmallDateTime).Value = DeclarationDateFrom;
            if (DeclarationDateTo != Common.DefaultDate)
                SqCommand.Parameters.Add("@DECLARATIONDATETO", SqlDbType.SmallDateTime).Value = DeclarationDateTo;
            SqCommand.Parameters.Add("@CUSTOMERID", SqlDbType.VarChar).Value = CustomerID;
            // Uses Convert.ToInt32 rather than Common.ConvertToInt. Convert.ToInt32 returns 0 for
            // a null object but throws InvalidCastException for DBNull.Value.
            return Convert.ToInt32(DB.ExecuteScalar(SqCommand));
        }

        /// <summary>
        /// Returns one page of declarations. StartRow and PageSize choose the window, and the
        /// remaining filters match GetBasicDetailsCounts one for one, including leaving out default
        /// dates. The empty list built first is replaced by whatever GetBasicDetailsFromReader
        /// returns.
        /// </summary>
        public override List<BasicDetails> GetBasicDetailsPaged(int StartRow, int PageSize, int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID)
        {
            List<BasicDetails> basicDetailsList = new List<BasicDetails>();
            SqlCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_GETBASICDETAILSPAGED";
            SqCommand.Parameters.Add("@STARTROW", SqlDbType.Int).Value = StartRow;
            SqCommand.Parameters.Add("@PAGESIZE", SqlDbType.Int).Value = PageSize;
            SqCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            SqCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            SqCommand.Parameters.Add("@NAME", SqlDbType.VarChar).Value = Name;
            SqCommand.Parameters.Add("@PAN", SqlDbType.VarChar).Value = PAN;
            SqCommand.Parameters.Add("@ESTIMATEDINCFROM", SqlDbType.Decimal).Value = IncomeFrom;
            SqCommand.Parameters.Add("@ESTIMATEDINCTO", SqlDbType.Decimal).Value = IncomeTo;
            if (DeclarationDateFrom != Common.DefaultDate)
                SqCommand.Parameters.Add("@DECLARATIONDATEFROM", SqlDbType.SmallDateTime).Value = DeclarationDateFrom;
            if (DeclarationDateTo != Common.DefaultDate)
                SqCommand.Parameters.Add("@DECLARATIONDATETO", SqlDbType.SmallDateTime).Value = DeclarationDateTo;
            SqCommand.Parameters.Add("@CUSTOMERID", SqlDbType.VarChar).Value = CustomerID;
            // The helper reads every row before the reader is closed and disposed. The command is
            // disposed afterwards, once nothing still depends on it.
            DbDataReader dr = DB.GetDataReader(SqCommand);
            basicDetailsList = GetBasicDetailsFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            SqCommand.Dispose();
            return basicDetailsList;
        }

        /// <summary>
        /// Looks up one declaration by DetailID within a branch. If the reader is null or has no
        /// row, basicDetails stays null, so callers must check for null before using the result.
        /// </summary>
        public override BasicDetails GetBasicDetailsByDetailID(int DetailID, int BranchID)
        {
            BasicDetails basicDetails = null;
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_GETBASICDETAILSBYDETAILID";
            SqlParameter[] param = { new SqlParameter("@DETAILID", DetailID), new SqlParameter("@BRANCHID", BranchID) };
            SqCommand.Parameters.AddRange(param);
            DbDataReader dc = DB.GetDataReader(SqCommand);
            // The && short-circuits, so Read is only called on a non-null reader. Only the first
            // row is mapped, and any further rows are ignored.
            if (dc != null && dc.Read())
            {
                basicDetails = GetBasicDetailFromReader(dc);
            }
            if (dc != null)
            {
                dc.Close();
                dc.Dispose();
            }
            SqCommand.Dispose();
            return basicDetails;
        }

        /// <summary>
        /// Sends deductee, branch and UID and returns the procedure's scalar as an int. A null or
        /// non-numeric result is left to Common.ConvertToInt to handle.
        /// </summary>
        public override int CheckUIN(int DeducteeID, int BranchID, string UID)
        {
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_CHECKUIN";
            SqlParameter[] param = { new SqlParameter("@DEDUCTEEID", DeducteeID), new SqlParameter("@BRANCHID", BranchID), new SqlParameter("@UID", UID) };
            SqCommand.Parameters.AddRange(param);
            return Common.ConvertToInt(DB.ExecuteScalar(SqCommand));
        }

        /// <summary>
        /// Same inputs as CheckUIN, except that the record is identified by DetailID instead of
        /// DeducteeID. The int result is passed straight through to the caller.
        /// </summary>
        public override int CheckUINExist(int DetailID, int BranchID, string UID)
        {
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_CHECKUINEXIST";
            SqlParameter[] param = { new SqlParameter("@DETAILID", DetailID), new SqlParameter("@BRANCHID", BranchID), new SqlParameter("@UID", UID) };
            SqCommand.Parameters.AddRange(param);
            return Common.ConvertToInt(DB.ExecuteScalar(SqCommand));
        }

        /// <summary>
        /// Takes a DetailID and branch and returns the scalar as an int. The meaning of the number
        /// is defined by the procedure, not by this method.
        /// </summary>
        public override int CheckSection(int DetailID, int BranchID)
        {
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_CHECKSECTION";
            SqlParameter[] param = { new SqlParameter("@DETAILID", DetailID), new SqlParameter("@BRANCHID", BranchID) };
            SqCommand.Parameters.AddRange(param);
            return Common.ConvertToInt(DB.ExecuteScalar(SqCommand));
        }

        /// <summary>
        /// The only check here that takes just a DetailID, with no branch. Its parameter is spelled
        /// in mixed case, unlike the upper-case names used elsewhere in this class.
        /// </summary>
        public override int CheckIncomeID(int DetailID)
        {
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_CHECKINCOMEID";
            SqlParameter[] param = { new SqlParameter("@DetailID", DetailID) };
            SqCommand.Parameters.AddRange(param);
            return Common.ConvertToInt(DB.ExecuteScalar(SqCommand));
        }

        /// <summary>
        /// Deletes by DetailID and returns whatever scalar the procedure selects, converted to int.
        /// It does not return the ADO.NET rows-affected count.
        /// </summary>
        public override int DeleteBasicDetails(int DetailID)
        {
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_DELETEBASICDETAILS";
            SqCommand.Parameters.Add(new SqlParameter("@DETAILID", DetailID));
            return Common.ConvertToInt(DB.ExecuteScalar(SqCommand));
        }

        public override int SaveIncomeDetails(IncomeDetails income)
        {
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_SAVEINCOMEDETAILS";
            SqCommand.Parameters.Add(new SqlParameter("@INCOMEID", income.IncomeID));
            SqCommand.Parameters.Add(new SqlParameter("@DETAILID", income.DetailID));
            SqCommand.Parameters.Add(new SqlParameter("@IDENFICATIONNUM", income.IdentificationNo));
            SqCommand.Parameters.Add(new SqlParameter("@NATUREOFINC", income.NatureOfInc));
            SqCommand.Parameters.Add(new SqlParameter("@SECTIONNAME", income.SectionName));
            SqCommand.Parameters.Add(new SqlParameter("@AMTOFINC", income.AmtOfInc));
            SqCommand.Parameters.Add(new SqlParameter("@ISUPDATEINC", income.IsUpdateInc));
            return Common.ConvertToInt(DB.ExecuteScalar(SqCommand));
        }

        /// <summary>
        /// income starts as a new, empty IncomeDetails. Unlike GetBasicDetailsByDetailID, a missing
        /// row therefore yields a default object rather than null, so callers cannot test for null
        /// to detect that no row was found.
        /// </summary>
        public override IncomeDetails GetIncomeDetailsByIncomeID(int IncomeID, int BranchID)
        {
            IncomeDetails income = new IncomeDetails();
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_GETINCOMEDETAILSBYINCOMEID";
            SqlParameter[] param = { new SqlParameter("@INCOMEID", IncomeID), new SqlParameter("@BRANCHID", BranchID) };
            SqCommand.Parameters.AddRange(param);
            DbDataReader dc = DB.GetDataReader(SqCommand);
            if (dc != null && dc.Read())
            {
                income = GetIncomeDetailFromReader(dc);
            }
            if (dc != null)
            {
                dc.Close();
                dc.Dispose();
            }
            SqCommand.Dispose();
            return income;
        }

        public override int DeleteIncomeDetails(int IncomeID)
        {
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_DELETEINCOMEDETAILS";
            SqCommand.Parameters.Add(new SqlParameter("@INCOMEID", IncomeID));
            return Common.ConvertToInt(DB.ExecuteScalar(SqCommand));
        }

        /// <summary>
        /// Lists the income lines for one declaration in a branch and quarter. The starting empty
        /// list is replaced by the result of GetIncomeDetailsFromReader, which consumes the reader
        /// before it is closed.
        /// </summary>
        public override List<IncomeDetails> GetIncomeDetails(int BranchID, int Quarter, int DetailID)
        {
            List<IncomeDetails> incomeList = new List<IncomeDetails>();
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_GETINCOMEDETAILS";
            SqlParameter[] param = { new SqlParameter("@BRANCHID", BranchID), new SqlParameter("@QUARTER", Quarter), new SqlParameter("@DETAILID", DetailID) };
            SqCommand.Parameters.AddRange(param);
            DbDataReader dc = DB.GetDataReader(SqCommand);
            incomeList = GetIncomeDetailsFromReader(dc);
            if (dc != null)
            {
                dc.Close();
                dc.Dispose();
            }
            SqCommand.Dispose();
            return incomeList;
        }

        /// <summary>
        /// Paged income search. All nine values use the SqlParameter(name, value) constructor, so
        /// types are inferred: the double amount bounds become Float and the strings become
        /// NVarChar. This differs from the explicit Decimal and VarChar used in
        /// GetBasicDetailsPaged.
        /// </summary>
        public override List<IncomeDetails> GetIncomeDetailsPaged(int StartRow, int PageSize, int BranchID, int Quarter, string Name, string Pan, string SectionName, double AmountFrom, double AmountTo)
        {
            List<IncomeDetails> incomeList = new List<IncomeDetails>();
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_GETINCOMEDETAILSPAGED";
            SqlParameter[] param = { new SqlParameter("@STARTROW", StartRow), new SqlParameter("@PAGESIZE", PageSize), new SqlParameter("@BRANCHID", BranchID), new SqlParameter("@QUARTER", Quarter), new SqlParameter("@NAME", Name), new SqlParameter("@PAN", Pan), new SqlParameter("@SECTIONNAME", SectionName), new SqlParameter("@AMOUNTFROM", AmountFrom), new SqlParameter("@AMOUNTTO", AmountTo) };
            SqCommand.Parameters.AddRange(param);
            DbDataReader dc = DB.GetDataReader(SqCommand);
            incomeList = GetIncomeDetailsFromReader(dc);
            if (dc != null)
            {
                dc.Close();
                dc.Dispose();
            }
            SqCommand.Dispose();
            return incomeList;
        }

        public override DataTable GetBasicIncomeAmtCounts(int BranchID, int Quarter, int FormID)
        {
            // The using block disposes the command when the return leaves the block, including
            // when GetDataSet throws. Setting CommandType after the parameters is fine, because it
            // only has to be set before execution.
            using (DbCommand SqCommand = new SqlCommand("USP_F15GH_GetBasicIncomeAmtCounts"))
            {
                SqCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
                SqCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
                SqCommand.Parameters.Add(new SqlParameter("@FORMID", FormID));
                SqCommand.CommandType = CommandType.StoredProcedure;
                // Tables[0] takes the first result set. If the data set holds no table at all,
                // this indexer throws.
                return (DB.GetDataSet(SqCommand)).Tables[0];
            }
        }

        public override DataTable GetNonEmployees(int BranchID)
        {
            // Same shape as GetBasicIncomeAmtCounts: a using-scoped command with a single branch
            // filter, returning the first table.
            using (DbCommand SqCommand = new SqlCommand("USP_F15GH_GETNONEMPLOYEE"))
            {
                SqCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
                SqCommand.CommandType = CommandType.StoredProcedure;
                return (DB.GetDataSet(SqCommand)).Tables[0];
            }
        }

        /// <summary>
        /// Saves a filing acknowledgement and returns the procedure's scalar as an int. The receipt
        /// number goes out as VarChar, and IsValid as a Bit.
        /// </summary>
        public override int SaveForm15GHAcknowledgement(Acknowledgement ack)
        {
            int AckId = 0;
            SqlCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15GH_SaveForm15GHAcknowledgement";
            SqCommand.Parameters.Add("@ACKID", SqlDbType.Int).Value = ack.AckID;
            SqCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = ack.FormID;
            SqCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = ack.BranchID;
            SqCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = ack.QuarterID;
            SqCommand.Parameters.Add("@ORGNUM", SqlDbType.VarChar).Value = ack.RRNO;
            // Either date is left out when it equals Common.DefaultDate, so the procedure's
            // parameter default applies. For example, an acknowledgement with a receipt date but
            // no generated date sends only @ORGFILEDATE.
            if (ack.RRDate != Common.DefaultDate)
            {
                SqCommand.Parameters.Add("@ORGFILEDATE", SqlDbType.SmallDateTime).Value = ack.RRDate;
            }
            if (ack.EReturnGeneratedDate != Common.DefaultDate)
            {
                SqCommand.Parameters.Add("@ERETURNGENDATE", SqlDbType.SmallDateTime).Value = ack.EReturnGeneratedDate;
            }
            SqCommand.Parameters.Add("@ISVALID", SqlDbType.Bit).Value = ack.IsValid;
            AckId = Common.ConvertToInt(DB.ExecuteScalar(SqCommand));
            SqCommand.Dispose();
            return AckId;
        }

        /// <summary>
        /// Sends form, branch, quarter and the IsRequestActive bit, then returns the scalar as an
        /// int. The local is named FormId, but it holds whatever value the procedure selects.
        /// </summary>
        public override int SaveAcknowledgementDetails(Acknowledgement ack)
        {
            int FormId = 0;
            SqlCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15GH_SAVEACKNOWLEDGEMENTDETAILS";
            SqCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = ack.FormID;
            SqCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = ack.BranchID;
            SqCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = ack.QuarterID;
            SqCommand.Parameters.Add("@ISREQACTIVE", SqlDbType.Bit).Value = ack.IsRequestActive;
            FormId = Common.ConvertToInt(DB.ExecuteScalar(SqCommand));
            SqCommand.Dispose();
            return FormId;
        }

        /// <summary>
        /// Returns the raw acknowledgement table for a branch, quarter and form, leaving column
        /// handling to the caller.
        /// </summary>
        public override DataTable GetForm15GHAcknowlegment(int BranchID, int Quarter, int FormID)
        {
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandText = "USP_F15GH_GETACKNOWLEDGEMENTDETAIL";
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
            SqCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            SqCommand.Parameters.Add(new SqlParameter("@FORMID", FormID));
            return (DB.GetDataSet(SqCommand)).Tables[0];
        }

        /// <summary>
        /// Calls the same procedure as GetForm15GHAcknowlegment but sends only branch and form. The
        /// rows are mapped into Acknowledgement objects by GetAcknoledgementsDetailFromReader
        /// instead of being returned as a DataTable.
        /// </summary>
        public override List<Acknowledgement> GetAcknowlegmentDetailF15GH(int branchID, int formID)
        {

            List<Acknowledgement> acknoList = new List<Acknowledgement>();
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandText = "USP_F15GH_GETACKNOWLEDGEMENTDETAIL";
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter[] param = { new SqlParameter("@BRANCHID", branchID), new SqlParameter("@FORMID", formID) };
            SqCommand.Parameters.AddRange(param);
            DbDataReader dr = DB.GetDataReader(SqCommand);
            acknoList = GetAcknoledgementsDetailFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            SqCommand.Dispose();
            return acknoList;
        }

        /// <summary>
        /// Returns one page of branches for bulk e-return, selected by a page index and size rather
        /// than a start row. GetBulkEreturnF15GHBranchesCount takes the same form, quarter and
        /// branch, so its total covers this same set.
        /// </summary>
        public override DataTable GetBulkEreturnF15GHBranches(int pageIndex, int pageSize, int FormID, int Quarter, int BranchID)
        {
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandText = "USP_F15GH_BULKERETURNF15GHBRANCHES";
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
            SqCommand.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            SqCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
            SqCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            SqCommand.Parameters.Add(new SqlParameter("@FORMID", FormID));
            return (DB.GetDataSet(SqCommand)).Tables[0];
        }

        /// <summary>
        /// Total behind GetBulkEreturnF15GHBranches, converted to int. It takes no paging
        /// parameters.
        /// </summary>
        public override int GetBulkEreturnF15GHBranchesCount(int FormID, int Quarter, int BranchID)
        {
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandText = "USP_F15GH_BULKERETURNF15GHBRANCHESCOUNT";
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
            SqCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            SqCommand.Parameters.Add(new SqlParameter("@FORMID", FormID));
            return Common.ConvertToInt(DB.ExecuteScalar(SqCommand));
        }

        /// <summary>
        /// Same parameters and paging as GetBulkEreturnF15GHBranches but calls the Initiate
        /// procedure, so the rows come from that procedure's query.
        /// </summary>
        public override DataTable GetBulkEreturnF15GHBranchesInitiate(int pageIndex, int pageSize, int FormID, int Quarter, int BranchID)
        {
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandText = "USP_F15GH_BULKERETURNF15GHBRANCHESINITIATE";
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.Parameters.Add(new SqlParameter("@PAGEINDEX", pageIndex));
            SqCommand.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            SqCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
            SqCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            SqCommand.Parameters.Add(new SqlParameter("@FORMID", FormID));
            return (DB.GetDataSet(SqCommand)).Tables[0];
        }

        /// <summary>
        /// Any positive scalar means true. For example, 0 gives false and 3 gives true, and a
        /// negative number also gives false.
        /// </summary>
        public override bool IsEReturnF15GHGenerated(int branchID, int formID, int quarter)
        {
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandText = "USP_F15GH_ISERETURNGENERATED";
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter[] param = { new SqlParameter("@BRANCHID", branchID), new SqlParameter("@FORMID", formID), new SqlParameter("@QUARTER", quarter) };
            SqCommand.Parameters.AddRange(param);
            return Common.ConvertToInt(DB.ExecuteScalar(SqCommand)) > 0;
        }


        /// <summary>
        /// The result is read as a row count from ExecuteNonQuery. A count of 0 or more returns
        /// true, so an update touching no rows still reports true, while -1 returns false.
        /// </summary>
        public override bool UpdateUINAndPaymentmade(int Quarter, int branchID)
        {
            int Count = 0;
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandText = "USP_F15GH_UPDATEUINANDPAYMENTMADE";
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter[] param = { new SqlParameter("@BRANCHID", branchID), new SqlParameter("@QUARTER", Quarter) };
            SqCommand.Parameters.AddRange(param);
            Count = Convert.ToInt32(DB.ExecuteNonQuery(SqCommand));
            return Count >= 0;
        }

        /// <summary>
        /// Returns the declaration headers for one branch and quarter as the first table, for
        /// building the e-return file.
        /// </summary>
        public override DataTable GetBasicDetailsForEreturn(int BranchID, int Quarter)
        {
            SqlCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_GETBASICDETAILSFORERETURN";
            SqCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            SqCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            return (DB.GetDataSet(SqCommand)).Tables[0];
        }

        /// <summary>
        /// The income-line counterpart of GetBasicDetailsForEreturn, with the same branch and
        /// quarter inputs, but its parameter types are inferred instead of declared.
        /// </summary>
        public override DataTable GetIncomeDetailsForEreturn(int BranchID, int Quarter)
        {
            DbCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15G_GETINCOMEDETAILSFORERETURN";
            SqlParameter[] param = { new SqlParameter("@BRANCHID", BranchID), new SqlParameter("@QUARTER", Quarter) };
            SqCommand.Parameters.AddRange(param);
            return (DB.GetDataSet(SqCommand)).Tables[0];
        }


        /// <summary>
        /// FormID picks the procedure: 1 runs the Form 15G check, and any other value runs the Form
        /// 15H check. For example, both 2 and 0 go to the 15H check. Exclude is passed through
        /// unchanged, and the first table of results is returned.
        /// </summary>
        public override DataTable CheckError(int BranchID, int Quarter, int FormID, int Exclude)
        {
            DbCommand SqCommand = new SqlCommand();

            if (FormID == 1)
            {
                SqCommand.CommandText = "USP_F15G_CHECKERROR";
            }
            else
            {
                SqCommand.CommandText = "USP_F15H_CHECKERROR";
            }
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
            SqCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            SqCommand.Parameters.Add(new SqlParameter("@EXCLUDE", Exclude));
            return (DB.GetDataSet(SqCommand)).Tables[0];
        }

        /// <summary>
        /// Counts records for the branch, quarter and form, with every parameter typed Int. The
        /// scalar is converted by Framework.Common.ConvertToInt, and the command is disposed before
        /// returning.
        /// </summary>
        public override int GetNullUinCount(int BranchID, int Quarter, int FormID)
        {
            int Count = 0;
            SqlCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15GH_GETNULLUINCOUNT";
            SqCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            SqCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            SqCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = FormID;
            Count = Framework.Common.ConvertToInt(DB.ExecuteScalar(SqCommand));
            SqCommand.Dispose();
            return Count;
        }

        /// <summary>
        /// Looks up an acknowledgement number across branches, with the current branch passed
        /// separately. The number is typed as Text rather than the VarChar used when saving it.
        /// </summary>
        public override DataTable GetCountofAckno15GH(string ackNo, int branchID, int formID)
        {
            SqlCommand SqCommand = new SqlCommand();
            SqCommand.CommandType = CommandType.StoredProcedure;
            SqCommand.CommandText = "USP_F15GH_GetCountofAckno15GH";
            SqCommand.Parameters.Add("@ORGNUM", SqlDbType.Text).Value = ackNo;
            SqCommand.Parameters.Add("@CURRBRANCHID", SqlDbType.Int).Value = branchID;
            SqCommand.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            return (DB.GetDataSet(SqCommand)).Tables[0];
        }

        #endregion
    }
}
