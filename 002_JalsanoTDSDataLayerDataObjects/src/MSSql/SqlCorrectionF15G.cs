/*
 * Maps each Form 15G/15GH correction operation onto one SQL Server stored procedure, with a new
 * command built per call and no state kept between calls. Methods come in four shapes: DataTable
 * lookups return the first table of DB.GetDataSet; scalar methods return the first value of
 * DB.ExecuteScalar as an int; list and single-object reads walk a DB.GetDataReader result through
 * the reader helpers; and void deletes drop the scalar result. Branch, quarter, form and revise
 * number recur as the keys that tie the rows of one correction return together across the calls.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Form15GH;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Data access methods to get COR Form15G details
    /// </summary>
    internal class SqlCorrectionF15G : CorrectionF15GDAO
    {
        #region "CommonMethods"

        /// <summary>
        /// Get DataTable with DetailIDs and IncomeIDs for F15GH COR
        /// </summary>
        /// <param name="branchCodes">Comma seperated Branch codes</param>
        /// <param name="pan">Pan for filtering DetailIDs</param>
        /// <returns>DataTable with DetailIDs and IncomeIDs</returns>
        public override DataTable GetAllDeducteeIDsCorF15GH(string branchCodes, string pan)
        {
            // Both filters are forwarded unchanged, and SqlParameter infers NVarChar from the
            // string values. branchCodes travels as one comma separated value, for example
            // "101,102", so any splitting into single codes must happen inside the procedure.
            DbCommand ObjDbCommand = new SqlCommand();
            ObjDbCommand.CommandText = "USP_TDS_GetAllDeducteeIDsCorF15GH";
            ObjDbCommand.CommandType = CommandType.StoredProcedure;
            ObjDbCommand.Parameters.Add(new SqlParameter("@BRANCHCODE", branchCodes));
            ObjDbCommand.Parameters.Add(new SqlParameter("@PAN", pan));
            // Only the first result set is used. Indexing Tables[0] throws if the procedure
            // returns no result set at all, while a result set with no rows still yields an empty
            // table.
            return DB.GetDataSet(ObjDbCommand).Tables[0];
        }

        /// <summary>
        /// GetCorDetailIDBasedOnUIN
        /// </summary>
        /// <returns>DetailID</returns>
        public override DataTable GetCorDetailIDBasedOnUIN(string UniqueIDNumber, int Quarter, int FormType)
        {
            // The constructor sets CommandText, and CommandType is assigned further down; it only
            // has to be set before the command executes. The using block disposes the command
            // after the table is taken, and a DataTable is disconnected, so the returned table
            // stays usable.
            using (DbCommand objDbCommand = new SqlCommand("USP_F15GH_GetCorDetailIDBasedOnUIN"))
            {
                objDbCommand.Parameters.Add(new SqlParameter("@UNIQUEIDNUMBER", UniqueIDNumber));
                objDbCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
                objDbCommand.Parameters.Add(new SqlParameter("@FORMTYPE", FormType));
                objDbCommand.CommandType = CommandType.StoredProcedure;
                return DB.GetDataSet(objDbCommand).Tables[0];
            }
        }

        /// <summary>
        /// GetDeducteeIDBasedonBranchIDAndPan
        /// </summary>
        /// <returns>DeducteeID</returns>
        public override DataTable GetDeducteeIDBasedonBranchIDAndPan(int branchID, string pan, bool isDeductee)
        {
            // isDeductee is inferred as a Bit parameter. The pan argument is sent under the name
            // @PANSTRING rather than @PAN, so the name must match the procedure's declaration.
            using (DbCommand objDbCommand = new SqlCommand("USP_F15GH_GetDeducteeIDBasedonBranchIDAndPan"))
            {
                objDbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                objDbCommand.Parameters.Add(new SqlParameter("@PANSTRING", pan));
                objDbCommand.Parameters.Add(new SqlParameter("@ISDEDUCTEE", isDeductee));
                objDbCommand.CommandType = CommandType.StoredProcedure;
                return DB.GetDataSet(objDbCommand).Tables[0];
            }
        }

        /// <summary>
        /// GetDetailIDBasedOnUIN
        /// </summary>
        /// <returns>DetailID</returns>
        public override DataTable GetDetailIDBasedOnUIN(string UniqueIDNumber, int Quarter, int FormType)
        {
            // This takes the same three parameters as GetCorDetailIDBasedOnUIN and differs only in
            // the procedure it calls. A change to the UIN, quarter or form type parameters usually
            // belongs in both methods.
            using (DbCommand objDbCommand = new SqlCommand("USP_F15GH_GetDetailIDBasedOnUIN"))
            {
                objDbCommand.Parameters.Add(new SqlParameter("@UNIQUEIDNUMBER", UniqueIDNumber));
                objDbCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
                objDbCommand.Parameters.Add(new SqlParameter("@FORMTYPE", FormType));
                objDbCommand.CommandType = CommandType.StoredProcedure;
                return DB.GetDataSet(objDbCommand).Tables[0];
            }
        }

        /// <summary>
        /// GetCorIncomeIDBasedOnDetailID
        /// </summary>
        public override DataTable GetCorIncomeIDBasedOnDetailID(string DetailID, int Quarter, int FormType)
        {
            using (DbCommand objDbCommand = new SqlCommand("USP_F15GH_GetCorIncomeIDBasedOnDetailID"))
            {
                // DetailID arrives as a string and is therefore sent as NVarChar, whereas the
                // basic and income sections pass DetailID as an int.
                objDbCommand.Parameters.Add(new SqlParameter("@DETAILID", DetailID));
                objDbCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
                objDbCommand.Parameters.Add(new SqlParameter("@FORMTYPE", FormType));
                objDbCommand.CommandType = CommandType.StoredProcedure;
                return DB.GetDataSet(objDbCommand).Tables[0];
            }
        }

        /// <summary>
        /// SaveCorrectionDetails
        /// </summary>
        public override int SaveCorrectionDetails(CorrectionSummaryF15GH correctionDetails)
        {
            // Unlike the inferred-type methods, every parameter here has an explicit SqlDbType, so
            // the values are checked against those types when the command executes.
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_F15GH_SAVECORRDETAIL";
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = correctionDetails.BranchID;
            // FormID and Quarter are declared SmallInt, so values must lie within -32768 to 32767.
            // A quarter of 4 passes, but a value above that range fails at execution rather than
            // being truncated.
            cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = correctionDetails.FormID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = correctionDetails.Quarter;
            cmd.Parameters.Add("@REVISENUMBER", SqlDbType.Int).Value = correctionDetails.ReviseNumber;
            // The three flags map to Bit columns. Each one is forwarded as it stands on the
            // summary object, with no defaults applied here.
            cmd.Parameters.Add("@ISVALIDCORRERETURN", SqlDbType.Bit).Value = correctionDetails.IsValidCorrEReturn;
            cmd.Parameters.Add("@ISFINALUPDATE", SqlDbType.Bit).Value = correctionDetails.IsFinalUpdate;
            cmd.Parameters.Add("@ISCANCELLED", SqlDbType.Bit).Value = correctionDetails.IsCancelled;
            // The returned int is the first column of the first row the procedure selects,
            // converted by Common.ConvertToInt. The other int-returning methods here follow the
            // same pattern, so their meaning is set entirely by each procedure.
            return Common.ConvertToInt(DB.ExecuteScalar(cmd));
        }

        /// <summary>
        /// GetCorrBasicInfoCount
        /// </summary>
        /// <returns>Correction Basic Info Count</returns>
        public override DataTable GetCorrBasicInfoCount(int branchID, int formID, int Quarter)
        {
            // Although the name suggests a count, the result comes back as a whole DataTable.
            // Callers read the count columns from it rather than receiving a scalar.
            using (DbCommand objDbCommand = new SqlCommand("USP_F15GH_GetCorrBasicInfoCount"))
            {
                objDbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                objDbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
                objDbCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
                objDbCommand.CommandType = CommandType.StoredProcedure;
                return DB.GetDataSet(objDbCommand).Tables[0];
            }
        }

        /// <summary>
        /// GetForm15GHAcknowlegment
        /// </summary>
        /// <returns>A Datatable with Acknowlegment Number</returns>
        public override DataTable GetForm15GHAcknowlegment(int BranchID, int Quarter, int FormID, int ReviseNumber)
        {
            // The four values branch, quarter, form and revise number together pick one correction
            // revision. The acknowledgement number is read from the first table the procedure
            // returns.
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandText = "USP_F15GH_GETACKNOWLEDGEMENTNOFORCORR";
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
            objDbCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            objDbCommand.Parameters.Add(new SqlParameter("@FORMID", FormID));
            objDbCommand.Parameters.Add(new SqlParameter("@REVISENUMBER", ReviseNumber));
            return DB.GetDataSet(objDbCommand).Tables[0];
        }

        /// <summary>
        /// GetIsValidCorreReturn
        /// </summary>
        /// <returns>CorrStatus</returns>
        public override int GetIsValidCorreReturn(int BranchID, int Quarter, int FormID, int ReviseNumber)
        {
            // This has the same four keys as CheckIsValidCorreReturn and GetForm15GHAcknowlegment
            // but calls a different procedure. The int it returns is whatever status value that
            // procedure selects.
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandText = "USP_F15GH_GETISVALIDCORRERETURN";
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
            objDbCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            objDbCommand.Parameters.Add(new SqlParameter("@FORMID", FormID));
            objDbCommand.Parameters.Add(new SqlParameter("@REVISENUMBER", ReviseNumber));
            return Common.ConvertToInt(DB.ExecuteScalar(objDbCommand));
        }

        /// <summary>
        /// DeleteAllCorrDetail
        /// </summary>
        public override int DeleteAllCorrDetail(int BranchID, int Quarter, int FormID)
        {
            // Only branch, quarter and form are passed, without a revise number. The procedure
            // therefore receives no revision key for deciding which correction rows to remove.
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandText = "USP_F15GH_DELETEALLCORRDETAIL";
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
            objDbCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            objDbCommand.Parameters.Add(new SqlParameter("@FORMID", FormID));
            return Common.ConvertToInt(DB.ExecuteScalar(objDbCommand));
        }

        /// <summary>
        /// DeleteBasicDetailBasedOnUIN
        /// </summary>
        public override void DeleteBasicDetailBasedOnUIN(string UINString, int BranchID, int Quarter, int FormID)
        {
            // The UIN string is forwarded as a single NVarChar value, together with branch,
            // quarter and form, to scope the deletion.
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandText = "USP_F15GH_DELETEBASICDETAILBASEDONUIN";
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.Parameters.Add(new SqlParameter("@UNIQUEIDNUMBER", UINString));
            objDbCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
            objDbCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            objDbCommand.Parameters.Add(new SqlParameter("@FORMID", FormID));
            // ExecuteScalar is used only for its side effect, and whatever value the procedure
            // selects is discarded.
            DB.ExecuteScalar(objDbCommand);
        }

        /// <summary>
        /// CheckIsValidCorreReturn
        /// </summary>
        public override int CheckIsValidCorreReturn(int BranchID, int Quarter, int FormID, int ReviseNumber)
        {
            // This has the same parameters as GetIsValidCorreReturn but a separate procedure.
            // Callers pick between the two by procedure, not by any difference in arguments.
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandText = "USP_F15GH_CHECKISVALIDCORRERETURN";
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
            objDbCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            objDbCommand.Parameters.Add(new SqlParameter("@FORMID", FormID));
            objDbCommand.Parameters.Add(new SqlParameter("@REVISENUMBER", ReviseNumber));
            return Common.ConvertToInt(DB.ExecuteScalar(objDbCommand));
        }

        #endregion

        #region "Section-Basic Details"

        /// <summary>
        /// Save correct basic details
        /// </summary>
        /// <param name="basic">Basic details of corrected section</param>
        public override int SaveBasicDetails(BasicDetails basic)
        {
            // Nineteen properties of the basic-details object are mapped one to one onto procedure
            // parameters, each with its type inferred from the property value. A property holding
            // a null reference gives a parameter SqlClient treats as not supplied, which is not
            // the same as sending DBNull.
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.CommandText = "USP_F15G_SAVECORRBASICDETAILS";
            objDbCommand.Parameters.Add(new SqlParameter("@DETAILID", basic.DetailID));
            objDbCommand.Parameters.Add(new SqlParameter("@PAN", basic.PAN));
            objDbCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", basic.DeducteeID));
            objDbCommand.Parameters.Add(new SqlParameter("@BRANCHID", basic.BranchID));
            objDbCommand.Parameters.Add(new SqlParameter("@QUARTER", basic.Quarter));
            objDbCommand.Parameters.Add(new SqlParameter("@STATUS", basic.Status));
            objDbCommand.Parameters.Add(new SqlParameter("@RESIDENTIALSTATUS", basic.ResStatus));
            objDbCommand.Parameters.Add(new SqlParameter("@TAXASSESSEDFLAG", basic.TaxAssessedFlag));
            objDbCommand.Parameters.Add(new SqlParameter("@LATESTASSTYR", basic.LatestAsstYR));
            objDbCommand.Parameters.Add(new SqlParameter("@ESTIMATEDINC", basic.EstimatedINC));
            objDbCommand.Parameters.Add(new SqlParameter("@ESTIMATEDTOTALINCPRVYR", basic.EstimatedTotalIncPY));
            objDbCommand.Parameters.Add(new SqlParameter("@TOTALNOOFFORM15G", basic.TotalNoOfForm15G));
            objDbCommand.Parameters.Add(new SqlParameter("@AGGREGATEAMTFORM15G", basic.AggregateAmtForm15G));
            objDbCommand.Parameters.Add(new SqlParameter("@UNIQUEIDNUMBER", basic.UniqueIDNumber));
            // DateTime values infer SqlDbType.DateTime, whose range starts at 1753-01-01. An unset
            // DateTime.MinValue in DeclarationDate or DateIncPaid therefore fails when the command
            // executes.
            objDbCommand.Parameters.Add(new SqlParameter("@DECLARATIONDATE", basic.DeclarationDate));
            objDbCommand.Parameters.Add(new SqlParameter("@AMTOFINCPAID", basic.AmtToIncPaid));
            objDbCommand.Parameters.Add(new SqlParameter("@DATEINCPAID", basic.DateIncPaid));
            objDbCommand.Parameters.Add(new SqlParameter("@FINYEARTAN", basic.FinYearTan));
            objDbCommand.Parameters.Add(new SqlParameter("@ISUPDATEINC", basic.IsUpdateInc));
            // The int returned comes from the procedure's scalar result, converted the same way as
            // in the other save methods.
            return Common.ConvertToInt(DB.ExecuteScalar(objDbCommand));
        }

        /// <summary>
        /// This function is used to check whether the section is Deductee Or Correction.
        /// </summary>
        public override int CheckSection(int DetailID, int BranchID)
        {
            // The int result is a section code chosen by the procedure. It is read from a scalar
            // and converted, so its values are defined there and not here.
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.CommandText = "USP_F15G_CHECKSECTIONFORCORR";
            // Building an array and calling AddRange has the same effect as adding the parameters
            // one by one; the order of the parameters does not matter because they are matched by
            // name.
            SqlParameter[] par = 
            { 
                new SqlParameter("@DETAILID", DetailID),
                new SqlParameter("@BRANCHID",BranchID)
            };
            objDbCommand.Parameters.AddRange(par);
            return Common.ConvertToInt(DB.ExecuteScalar(objDbCommand));
        }

        /// <summary>
        /// GetBasicDetailsCount
        /// </summary>
        public override int GetBasicDetailsCounts(int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID)
        {
            SqlCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.CommandText = "USP_F15G_GETCORRBASICDETAILSCOUNTS";
            objDbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            objDbCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            // Name, PAN and CustomerID are declared VarChar explicitly, not NVarChar as an
            // inferred string would be. The same declarations appear in GetBasicDetailsPaged.
            objDbCommand.Parameters.Add("@NAME", SqlDbType.VarChar).Value = Name;
            objDbCommand.Parameters.Add("@PAN", SqlDbType.VarChar).Value = PAN;
            // The double bounds are sent as Decimal parameters, so SqlClient converts them at
            // execution. The income range filter is applied by the procedure.
            objDbCommand.Parameters.Add("@ESTIMATEDINCFROM", SqlDbType.Decimal).Value = IncomeFrom;
            objDbCommand.Parameters.Add("@ESTIMATEDINCTO", SqlDbType.Decimal).Value = IncomeTo;
            // A date filter is added only when it differs from Common.DefaultDate; otherwise the
            // parameter is left out, so the procedure uses its own default for it. For example,
            // with From equal to DefaultDate and To set to a real date, only @DECLARATIONDATETO is
            // sent.
            if (DeclarationDateFrom != Common.DefaultDate)
                objDbCommand.Parameters.Add("@DECLARATIONDATEFROM", SqlDbType.SmallDateTime).Value = DeclarationDateFrom;
            if (DeclarationDateTo != Common.DefaultDate)
                objDbCommand.Parameters.Add("@DECLARATIONDATETO", SqlDbType.SmallDateTime).Value = DeclarationDateTo;
            objDbCommand.Parameters.Add("@CUSTOMERID", SqlDbType.VarChar).Value = CustomerID;
            // Convert.ToInt32 is used here instead of Common.ConvertToInt. It turns a null
            // reference into 0 but throws for DBNull.
            return Convert.ToInt32(DB.ExecuteScalar(objDbCommand));
        }

        /// <summary>
        /// GetBasicDetailsPaged
        /// </summary>
        public override System.Collections.Generic.List<BasicDetails> GetBasicDetailsPaged(int StartRow, int PageSize, int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID)
        {
            // The freshly created list is replaced by the reader helper's result, so what is
            // returned is whatever that helper builds.
            System.Collections.Generic.List<BasicDetails> list = new System.Collections.Generic.List<BasicDetails>();
            SqlCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.CommandText = "USP_F15G_GETCORRBASICDETAILSPAGED";
            // StartRow and PageSize are forwarded unchanged, and the procedure decides how they
            // are interpreted. The remaining filters mirror GetBasicDetailsCounts, so a count and
            // its pages describe the same rows only while both keep identical filters.
            objDbCommand.Parameters.Add("@STARTROW", SqlDbType.Int).Value = StartRow;
            objDbCommand.Parameters.Add("@PAGESIZE", SqlDbType.Int).Value = PageSize;
            objDbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            objDbCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            objDbCommand.Parameters.Add("@NAME", SqlDbType.VarChar).Value = Name;
            objDbCommand.Parameters.Add("@PAN", SqlDbType.VarChar).Value = PAN;
            objDbCommand.Parameters.Add("@ESTIMATEDINCFROM", SqlDbType.Decimal).Value = IncomeFrom;
            objDbCommand.Parameters.Add("@ESTIMATEDINCTO", SqlDbType.Decimal).Value = IncomeTo;
            if (DeclarationDateFrom != Common.DefaultDate)
                objDbCommand.Parameters.Add("@DECLARATIONDATEFROM", SqlDbType.SmallDateTime).Value = DeclarationDateFrom;
            if (DeclarationDateTo != Common.DefaultDate)
                objDbCommand.Parameters.Add("@DECLARATIONDATETO", SqlDbType.SmallDateTime).Value = DeclarationDateTo;
            objDbCommand.Parameters.Add("@CUSTOMERID", SqlDbType.VarChar).Value = CustomerID;

            // The reader is consumed completely by the helper before it is closed, so the close
            // and dispose must stay after that call.
            DbDataReader dr = DB.GetDataReader(objDbCommand);
            list = GetBasicDetailsFromReader(dr);
            // The null guard covers a reader that DB.GetDataReader did not produce. After closing
            // the reader, the command is disposed separately.
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            objDbCommand.Dispose();
            return list;
        }

        /// <summary>
        /// GetBasicDetailsByDetailID
        /// </summary>
        public override BasicDetails GetBasicDetailsByDetailID(int DetailID, int BranchID)
        {
            // The method returns null when no reader is obtained or the reader has no row, so
            // callers must check for null.
            BasicDetails basic = null;
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.CommandText = "USP_F15G_GETCORRBASICDETAILSBYDETAILID";
            SqlParameter[] par = 
            { 
                new SqlParameter("@DETAILID", DetailID),
                new SqlParameter("@BRANCHID", BranchID),
            };
            objDbCommand.Parameters.AddRange(par);
            DbDataReader dataReader = DB.GetDataReader(objDbCommand);
            // Only the first row is read, and any further rows the procedure returns are ignored.
            if (dataReader != null && dataReader.Read())
            {
                basic = GetBasicDetailFromReader(dataReader);
            }
            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            objDbCommand.Dispose();
            return basic;
        }

        /// <summary>
        /// DeleteCorrBasicBetails
        /// </summary>
        public override int DeleteCorrBasicBetails(int DetailID, int Action)
        {
            // The Action value is forwarded as an int, and its meaning is decided by the
            // procedure. The converted scalar is returned to the caller.
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.CommandText = "USP_F15G_DELETECORRBASICDETAILS";
            objDbCommand.Parameters.Add(new SqlParameter("@DETAILID", DetailID));
            objDbCommand.Parameters.Add(new SqlParameter("@ACTION", Action));
            return Common.ConvertToInt(DB.ExecuteScalar(objDbCommand));
        }


        #endregion

        #region "Section-Income Details"

        /// <summary>
        /// Asks the procedure for an income ID linked to the given detail, returning its scalar as
        /// an int. The parameter name is written in mixed case, unlike the upper-case names used
        /// elsewhere.
        /// </summary>
        public override int CheckIncomeID(int DetailID)
        {
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.CommandText = "USP_F15G_CHECKCORRINCOMEID";
            SqlParameter[] par = 
            { 
                new SqlParameter("@DetailID",DetailID)
            };
            objDbCommand.Parameters.AddRange(par);
            return Common.ConvertToInt(DB.ExecuteScalar(objDbCommand));
        }

        /// <summary>
        /// SaveIncomeDetails
        /// </summary>
        public override int SaveIncomeDetails(IncomeDetails income)
        {
            // Seven income properties are forwarded with inferred types. IncomeID and DetailID
            // together tie the income row to its basic detail, and the procedure's scalar comes
            // back as the result.
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.CommandText = "USP_F15G_SAVECORRINCOMEDETAILS";
            objDbCommand.Parameters.Add(new SqlParameter("@INCOMEID", income.IncomeID));
            objDbCommand.Parameters.Add(new SqlParameter("@DETAILID", income.DetailID));
            objDbCommand.Parameters.Add(new SqlParameter("@IDENFICATIONNUM", income.IdentificationNo));
            objDbCommand.Parameters.Add(new SqlParameter("@NATUREOFINC", income.NatureOfInc));
            objDbCommand.Parameters.Add(new SqlParameter("@SECTIONNAME", income.SectionName));
            objDbCommand.Parameters.Add(new SqlParameter("@AMTOFINC", income.AmtOfInc));
            objDbCommand.Parameters.Add(new SqlParameter("@ISUPDATEINC", income.IsUpdateInc));
            return Common.ConvertToInt(DB.ExecuteScalar(objDbCommand));
        }

        public override System.Collections.Generic.List<IncomeDetails> GetIncomeDetails(int BranchID, int Quarter, int DetailID, int CorrStatus)
        {
            // The empty list is replaced by the reader helper's result. CorrStatus is passed as a
            // plain int, so the procedure is what filters by it.
            System.Collections.Generic.List<IncomeDetails> list = new System.Collections.Generic.List<IncomeDetails>();
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.CommandText = "USP_F15G_GETCORRINCOMEDETAILS";
            SqlParameter[] par = 
            { 
                new SqlParameter("@BRANCHID", BranchID),
                new SqlParameter("@QUARTER", Quarter),
                new SqlParameter("@DETAILID", DetailID),
                new SqlParameter("@CORRSTATUS", CorrStatus),
            };
            objDbCommand.Parameters.AddRange(par);
            // The reader is read to the end by the helper and only then closed and disposed,
            // followed by the command.
            DbDataReader dr = DB.GetDataReader(objDbCommand);
            list = GetIncomeDetailsFromReader(dr);

            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            objDbCommand.Dispose();
            return list;
        }

        /// <summary>
        /// This mirrors DeleteCorrBasicBetails for income rows: the ID and an Action code are
        /// forwarded, and the converted scalar is returned.
        /// </summary>
        public override int DeleteIncomeDetails(int IncomeID, int Action)
        {
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.CommandText = "USP_F15G_DELETECORRINCOMEDETAILS";
            objDbCommand.Parameters.Add(new SqlParameter("@INCOMEID", IncomeID));
            objDbCommand.Parameters.Add(new SqlParameter("@ACTION", Action));
            return Common.ConvertToInt(DB.ExecuteScalar(objDbCommand));
        }

        public override IncomeDetails GetIncomeDetailsByIncomeID(int IncomeID, int BranchID)
        {
            // The method starts from a new, empty IncomeDetails, so it never returns null. When no
            // row is found, callers receive that empty object, unlike GetBasicDetailsByDetailID,
            // which returns null.
            IncomeDetails income = new IncomeDetails();
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.CommandText = "USP_F15G_GETCORRINCOMEDETAILSBYINCOMEID";
            SqlParameter[] par = 
            { 
                new SqlParameter("@INCOMEID",IncomeID),
                new SqlParameter("@BRANCHID",BranchID),
            };
            objDbCommand.Parameters.AddRange(par);
            DbDataReader dr = DB.GetDataReader(objDbCommand);
           
            // Only the first row replaces the default object, and later rows are not read.
            if (dr != null && dr.Read())
            {
                income = GetIncomeDetailFromReader(dr);
            }
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            objDbCommand.Dispose();
            return income;
        }

        #endregion

        #region "Section-General"        

        public override DataTable GetBasicIncomeAmtCounts(int BranchID, int Quarter, int FormID)
        {
            // The counts arrive as the first DataTable, not as a scalar. The command is disposed
            // by the using block after that table is taken.
            using (DbCommand objDbCommand = new SqlCommand("USP_F15GH_GetCorrBasicIncomeAmtCounts"))
            {
                objDbCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
                objDbCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
                objDbCommand.Parameters.Add(new SqlParameter("@FORMID", FormID));
                objDbCommand.CommandType = CommandType.StoredProcedure;
                return DB.GetDataSet(objDbCommand).Tables[0];
            }
        }

        public override DataTable CheckError(int BranchID, int Quarter, int FormID)
        {
            // This returns the rows produced by the error-check procedure as a table, so each row
            // can be inspected by the caller.
            using (DbCommand objDbCommand = new SqlCommand("USP_F15GH_CHECKCORRERROR"))
            {
                objDbCommand.CommandType = CommandType.StoredProcedure;
                objDbCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
                objDbCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
                objDbCommand.Parameters.Add(new SqlParameter("@FORMID", FormID));
                return DB.GetDataSet(objDbCommand).Tables[0];
            }
        }

        public override DataTable GetIncomeDetailsForEreturn(int BranchID, int Quarter)
        {
            // No form ID is passed; only branch and quarter select the income rows for the
            // e-return, and the result is the first table returned.
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.CommandText = "USP_F15G_GETCORRINCOMEDETAILSFORERETURN";
            SqlParameter[] par = 
            { 
                new SqlParameter("@BRANCHID", BranchID),
                new SqlParameter("@QUARTER", Quarter)
            };
            objDbCommand.Parameters.AddRange(par);
            return DB.GetDataSet(objDbCommand).Tables[0];
        }

        public override DataTable GetBasicDetailsForEreturn(int BranchID, int Quarter)
        {
            // The typed Int parameters match the branch and quarter used by
            // GetIncomeDetailsForEreturn, so the basic and income rows of one e-return come from
            // the same key.
            SqlCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.CommandText = "USP_F15G_GETCORRBASICDETAILSFORERETURN";
            objDbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            objDbCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            return DB.GetDataSet(objDbCommand).Tables[0];

        }

        public override int FinalUpdate(int BranchID, int Quarter)
        {
            // Only branch and quarter are sent, and the procedure's scalar result is returned as
            // an int after conversion.
            SqlCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.CommandText = "USP_F15G_FINALUPDATE";
            objDbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            objDbCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            return Common.ConvertToInt(DB.ExecuteScalar(objDbCommand));

        }


        #endregion

        public override int CheckAcknowlegmentDetail(int BranchID, int Quarter, int FormID)
        {
            // The acknowledgement check is keyed by branch, quarter and form, and it returns
            // whatever value the procedure selects, converted to an int.
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandText = "USP_F15GH_CHECKCORRACKNOWLEGMENTDETAIL";
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
            objDbCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            objDbCommand.Parameters.Add(new SqlParameter("@FORMID", FormID));
            return Common.ConvertToInt(DB.ExecuteScalar(objDbCommand));
        }

		public override int SaveAcknowlegmentDetail(int AckNoRevID, int BranchID, int Quarter, int FormID, string Revnum, DateTime RevFiledDate)
        {
            // Revnum is sent as a string, inferred as NVarChar, and RevFiledDate as a DateTime, so
            // a filed date before 1753 fails when the command executes.
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandText = "USP_F15GH_SAVECORRACKNOWLEGMENTDETAIL";
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.Parameters.Add(new SqlParameter("@ACKNOREVID", AckNoRevID));
            objDbCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
            objDbCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            objDbCommand.Parameters.Add(new SqlParameter("@FORMID", FormID));
            objDbCommand.Parameters.Add(new SqlParameter("@REVNUM", Revnum));
            objDbCommand.Parameters.Add(new SqlParameter("@REVFILEDDATE", RevFiledDate));
            return Common.ConvertToInt(DB.ExecuteScalar(objDbCommand));
        }

        public override System.Collections.Generic.List<CorrectionSummaryF15GH> GetAcknowlegmentDetail(int AckNoRevID, int BranchID, int Quarter, int FormID)
        {
            // The empty list is replaced by the reader helper's result, and all four keys are
            // declared with explicit types.
            System.Collections.Generic.List<CorrectionSummaryF15GH> list = new System.Collections.Generic.List<CorrectionSummaryF15GH>();
            SqlCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.CommandText = "USP_F15GH_GETCORRACKNOWLEGMENTDETAIL";
            objDbCommand.Parameters.Add("@ACKNOREVID", SqlDbType.Int).Value = AckNoRevID;
            objDbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            objDbCommand.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            objDbCommand.Parameters.Add("@FORMID", SqlDbType.VarChar).Value = FormID;
            // The reader is consumed by the helper, then closed and disposed if present, and the
            // command is disposed last.
            DbDataReader dr = DB.GetDataReader(objDbCommand);
            list = GetAcknowlegmentDetailsReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            objDbCommand.Dispose();
            return list;
        }

        public override void DeleteDorrAcknowlegmentDetail(int BranchID, int Quarter, int FormID)
        {
            // This removes acknowledgement rows by branch, quarter and form. The scalar returned
            // by the procedure is discarded.
            DbCommand objDbCommand = new SqlCommand();
            objDbCommand.CommandText = "USP_F15GH_DELETECORRACKNOWLEGMENTDETAIL";
            objDbCommand.CommandType = CommandType.StoredProcedure;
            objDbCommand.Parameters.Add(new SqlParameter("@BRANCHID", BranchID));
            objDbCommand.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            objDbCommand.Parameters.Add(new SqlParameter("@FORMID", FormID));
            DB.ExecuteScalar(objDbCommand);
        }
    }
}
