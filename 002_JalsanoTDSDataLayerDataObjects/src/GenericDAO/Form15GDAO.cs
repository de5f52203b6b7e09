/*
 * Declares the abstract data access contract for Form 15G/15H declarations: basic deductee
 * details, income lines, e-return data, error checks, acknowledgements and bulk branch listings,
 * mostly scoped by branch and quarter. Concrete subclasses run the queries and use the protected
 * reader helpers to turn rows into BasicDetails, IncomeDetails and Acknowledgement objects or
 * autocomplete JSON strings. Each list helper loops over the reader and hands each row to a
 * virtual per-row mapper. A subclass can override the mapping for differing columns while keeping
 * the loop.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Form15GH;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
   public abstract class Form15GDAO
    {
       //Basic Details
       public abstract List<string> GetAutoCompleteAllNonEmployees(int branchID, string prefixText, int recordCount);
       public abstract string GetDeductorTan(int BranchID, int Quarter);
       public abstract int SaveBasicDetails(BasicDetails basic, int IsUinManual);
       /// <summary>
       /// The count and the paged query take the same filters. Both must receive identical values
       /// for the count to match the rows paged through.
       /// </summary>
       public abstract int GetBasicDetailsCounts(int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID);
       public abstract List<BasicDetails> GetBasicDetailsPaged(int StartRow, int PageSize, int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID);
       public abstract BasicDetails GetBasicDetailsByDetailID(int DetailID, int BranchID);
       /// <summary>
       /// CheckUIN is keyed by deductee, while CheckUINExist is keyed by detail row; both also take
       /// the branch and the UID.
       /// </summary>
       public abstract int CheckUIN(int DeducteeID, int BranchID, string UID);
       public abstract int CheckUINExist(int DetailID, int BranchID, string UID);
       public abstract int CheckSection(int DetailID, int BranchID);
       public abstract int CheckIncomeID(int DetailID);
       public abstract int DeleteBasicDetails(int DetailID);
       

       //Income Details
       public abstract int SaveIncomeDetails(IncomeDetails income);
       public abstract IncomeDetails GetIncomeDetailsByIncomeID(int IncomeID, int BranchID);
       public abstract int DeleteIncomeDetails(int IncomeID);
       public abstract List<IncomeDetails> GetIncomeDetails(int BranchID, int Quarter, int DetailID);
       public abstract List<IncomeDetails> GetIncomeDetailsPaged(int StartRow, int PageSize, int BranchID, int Quarter, string Name, string Pan, string SectionName, double AmountFrom, double AmountTo);
       

       public abstract DataTable GetIncomeDetailsForEreturn(int BranchID, int Quarter);
       public abstract DataTable GetBasicDetailsForEreturn(int BranchID, int Quarter);
       public abstract DataTable CheckError(int BranchID, int Quarter, int FormID, int Exclude);
       public abstract DataTable GetBasicIncomeAmtCounts(int BranchID, int Quarter, int FormID);
       public abstract DataTable GetNonEmployees(int BranchID);

       public abstract int SaveForm15GHAcknowledgement(Acknowledgement ack);
       public abstract int SaveAcknowledgementDetails(Acknowledgement ack);
       public abstract DataTable GetForm15GHAcknowlegment(int BranchID, int Quarter, int FormID);
       public abstract List<Acknowledgement> GetAcknowlegmentDetailF15GH(int branchID, int formID);

       /// <summary>
       /// Same pairing here: the count variant drops pageIndex and pageSize but keeps the form,
       /// quarter and branch filters.
       /// </summary>
       public abstract DataTable GetBulkEreturnF15GHBranches(int pageIndex, int pageSize, int FormID, int Quarter, int BranchID);
       public abstract int GetBulkEreturnF15GHBranchesCount(int FormID, int Quarter, int BranchID);
       public abstract DataTable GetBulkEreturnF15GHBranchesInitiate(int pageIndex, int pageSize, int FormID, int Quarter, int BranchID);
       public abstract bool IsEReturnF15GHGenerated(int branchID, int formID, int quarter);
       public abstract bool UpdateUINAndPaymentmade(int Quarter, int branchID);
       public abstract int GetNullUinCount(int BranchID, int Quarter, int FormID);
       public abstract DataTable GetCountofAckno15GH(string ackNo,int branchID,int formID);

       #region data reader functions
       /// <summary>
       /// Returns an empty list, not null, when the reader is null. It does not close the reader,
       /// so whoever opened it must close it.
       /// </summary>
       protected List<BasicDetails> GetBasicDetailsFromReader(DbDataReader reader)
       {
           List<BasicDetails> basicList = new List<BasicDetails>();
           if (reader != null)
           {
               while (reader.Read())
               {
                   basicList.Add(GetBasicDetailFromReader(reader));
               }
           }
           return basicList;
       }
       /// <summary>
       /// Converts every column directly, so a DBNull in any Int32 or DateTime column makes Convert
       /// throw InvalidCastException and aborts the whole list. A DBNull in a string column becomes
       /// an empty string. Convert.ToInt32 rounds fractional amounts to the nearest integer with
       /// ties to even, so 1500.5 becomes 1500 and 1501.5 becomes 1502.
       /// </summary>
       protected virtual BasicDetails GetBasicDetailFromReader(DbDataReader reader)
       {
           BasicDetails detail = new BasicDetails()
           {
                DetailID = Convert.ToInt32(reader["DETAILID"]),
                AssessedName= Convert.ToString(reader["NAME"]),
                DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]),
                PAN = Convert.ToString(reader["PAN"]),
                CustomerID = Convert.ToString(reader["REFERENCENO"]),
                Status=Convert.ToInt32(reader["STATUS"]),
                ResStatus=Convert.ToString(reader["RESIDENTIALSTATUS"]),
                TaxAssessedFlag=Convert.ToString(reader["TAXASSESSEDFLAG"]),
                LatestAsstYR=Convert.ToInt32(reader["LATESTASSTYR"]),
                EstimatedINC=Convert.ToInt32(reader["ESTIMATEDINC"]),
                EstimatedTotalIncPY=Convert.ToInt32(reader["ESTIMATEDTOTALINCPRVYR"]),
                TotalNoOfForm15G=Convert.ToInt32(reader["TOTALNOOFFORM15G"]),
                AggregateAmtForm15G=Convert.ToInt32(reader["AGGREGATEAMTFORM15G"]),
                UniqueIDNumber=Convert.ToString(reader["UNIQUEIDNUMBER"]),
                DeclarationDate=Convert.ToDateTime(reader["DECLARATIONDATE"]),
                AmtToIncPaid=Convert.ToInt32(reader["AMTOFINCPAID"]),
                DateIncPaid=Convert.ToDateTime(reader["DATEINCPAID"])
           };
           return detail;
       }
       /// <summary>
       /// Unlike the other list helpers here, returns null rather than an empty list when the
       /// reader is null. A reader with no rows gives an empty list.
       /// </summary>
       protected List<String> GetAllNonEmployeeAutoComplete(DbDataReader reader)
       {
           List<String> nonEmp = null;
           if (reader != null)
           {
               nonEmp = new List<String>();
               while (reader.Read())
               {
                   // Double quotes in the name are replaced with spaces before encoding, so a name
                   // stored as A"B is offered as A B. The deductee ID becomes the second value.
                   nonEmp.Add(AutoCompleteItem(reader["NAME"].ToString().Replace('"', ' '), Convert.ToString(reader["DEDUCTEEID"])));
               }
           }
           return nonEmp;
       }
       private String AutoCompleteItem(String value, String id)
       {
           // Doubled braces are literal braces in String.Format, and JavaScriptStringEncode
           // escapes each value as JSON string content, giving for example {"First":"A
           // B","Second":"42"}.
           String item = String.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));
           return item;
       }
       protected List<IncomeDetails> GetIncomeDetailsFromReader(DbDataReader reader)
       {
           List<IncomeDetails> incList = new List<IncomeDetails>();
           if (reader != null)
           {
               while (reader.Read())
               {
                   incList.Add(GetIncomeDetailFromReader(reader));
               }
           }
           return incList;
       }
       /// <summary>
       /// AmtOfInc and the ID columns go through Convert.ToInt32, so the DBNull and rounding rules
       /// of the basic detail mapping apply here too.
       /// </summary>
       protected virtual IncomeDetails GetIncomeDetailFromReader(DbDataReader reader)
       {
           IncomeDetails detail = new IncomeDetails()
           {
               IncomeID=Convert.ToInt32(reader["INCOMEID"]),
               DetailID=Convert.ToInt32(reader["DETAILID"]),
               DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]),
               AssessedName = Convert.ToString(reader["NAME"]),
               UniqueIDNumber = Convert.ToString(reader["UNIQUEIDNUMBER"]),
               IdentificationNo=Convert.ToString(reader["IDENFICATIONNUM"]),
               NatureOfInc=Convert.ToString(reader["NATUREOFINC"]),
               SectionName=Convert.ToString(reader["SECTIONNAME"]),
               AmtOfInc=Convert.ToInt32(reader["AMTOFINC"])
           };
           return detail;
       }

       /// <summary>
       /// Returns an empty list when the reader is null or has no rows.
       /// </summary>
       protected List<Acknowledgement> GetAcknoledgementsDetailFromReader(DbDataReader reader)
       {
           List<Acknowledgement> acknoList = new List<Acknowledgement>();
           if (reader != null)
           {
               while (reader.Read())
               {
                   acknoList.Add(GetAcknoledgementDetailFromReader(reader));
               }
           }
           return acknoList;
       }
       /// <summary>
       /// Property and column names differ here: RRNO comes from ORGNUM and RRDate from
       /// ORGFILEDATE. Four columns go through the Common conversion helpers, while AckID and
       /// IsRequestActive use Convert directly, which throws InvalidCastException on DBNull.
       /// </summary>
       protected virtual Acknowledgement GetAcknoledgementDetailFromReader(DbDataReader reader)
       {
           Acknowledgement detail = new Acknowledgement()
           {
               AckID = Convert.ToInt32(reader["ACKID"]),
               RRNO = Convert.ToString(reader["ORGNUM"]),
               RRDate = Common.ConvertToDateTime(reader["ORGFILEDATE"]),
               QuarterID = Common.ConvertToInt(reader["QUARTER"]),
               EReturnGeneratedDate = Common.ConvertToDateTime(reader["ERETURNGENDATE"]),
               IsValid = Common.ConvertToBoolean(reader["ISVALID"]),
               IsRequestActive = Convert.ToBoolean(reader["ISREQACTIVE"])
           };
           return detail;
       }
#endregion

    }
}
