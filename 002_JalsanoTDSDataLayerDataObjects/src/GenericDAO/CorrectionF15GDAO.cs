using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Form15GH;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Provider-specific subclasses implement the abstract queries. This base holds only the
    /// row-to-object mapping, which those subclasses can reuse or override through the virtual
    /// single-row methods.
    /// </summary>
    public abstract class CorrectionF15GDAO
    {

        /// <summary>
        /// Retrieves list of all the EmployeeDeductee on the basis of Branches and PAN
        /// </summary>
        /// <param name="branchCodes">The branch codes.</param>
        /// <param name="pan">The pan number required</param>
        /// <returns></returns>
        public abstract DataTable GetAllDeducteeIDsCorF15GH(string branchCodes, string pan);

        /// <summary>
        /// Checks whether the UniqueId entered for the coorespinding Quarter and FormNO is valid
        /// </summary>
        /// <param name="UniqueIDNumber"> Unique Id Number</param>
        /// <param name="Quarter">The quarter of the return.</param>
        /// <param name="FormType">FormType.</param>
        /// <returns> It returns DataTable</returns>
        public abstract DataTable GetCorDetailIDBasedOnUIN(string UniqueIDNumber, int Quarter, int FormType);

        /// <summary>
        /// Gets the DeducteeID by providing the BranchID and PAN number.
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="pan">PAN number</param>
        /// <param name="isDeductee">Indicator whether the deductee is non-employee.</param>
        /// <returns>Returns DataTable.</returns>
        public abstract DataTable GetDeducteeIDBasedonBranchIDAndPan(int branchID, string pan, bool isDeductee);

        /// <summary>
        /// Checks whether the UniqueId entered for the coorespinding Quarter and FormNO is valid and gets the DetailID
        /// If the response comes in more than one branchID it throwns an error
        /// </summary>
        /// <param name="UniqueIDNumber"> Unique Id Number</param>
        /// <param name="Quarter">The quarter of the return.</param>
        /// <param name="FormType">FormType.</param>
        /// <returns> It returns DataTable</returns>
        public abstract DataTable GetDetailIDBasedOnUIN(string UniqueIDNumber, int Quarter, int FormType);

        /// <summary>
        /// Gets the CorIncomeID for the corresponding DetailID depending on the Quarter and FormType
        /// </summary>
        /// <param name="DetailID">The Detail ID for the CASummary</param>
        /// <param name="Quarter">Quarter</param>
        /// <param name="FormType">FormType</param>
        /// <returns>It returns a DataTable.</returns>
        public abstract DataTable GetCorIncomeIDBasedOnDetailID(string DetailID, int Quarter, int FormType);

        /// <summary>
        /// To SaveCorrection Details
        /// </summary>
        /// <param name="correctionDetails"></param>
        /// <returns></returns>
        public abstract int SaveCorrectionDetails(CorrectionSummaryF15GH correctionDetails);

        /// <summary>
        /// Get the list of countsfor corresponfing BranchID,Quarter and FormID
        /// </summary>
        /// <param name="branchID">BranchID</param>
        /// <param name="formID">FormID</param>
        /// <param name="Quarter">Quarter</param>
        /// <returns></returns>
        public abstract DataTable GetCorrBasicInfoCount(int branchID, int formID, int Quarter);

        /// <summary>
        /// To  GetForm15GHAcknowlegment for the corresponding BranchId, Quarter and FormNo and RevNumber
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <param name="FormID"></param>
        /// <param name="ReviseNumber"></param>
        /// <returns></returns>
        public abstract DataTable GetForm15GHAcknowlegment(int BranchID, int Quarter, int FormID, int ReviseNumber);

        /// <summary>
        /// to Check Whether the RevNumber which is being Entered is Valid 
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <param name="FormID"></param>
        /// <param name="ReviseNumber"></param>
        /// <returns></returns>
        public abstract int GetIsValidCorreReturn(int BranchID, int Quarter, int FormID, int ReviseNumber);

        /// <summary>
        /// To Delete CorrDetails for corresponding BranchID ,Quarter and FormID
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <param name="FormID"></param>
        /// <returns></returns>
        public abstract int DeleteAllCorrDetail(int BranchID, int Quarter, int FormID);

        /// <summary>
        /// delete  basic report based on UIN
        /// </summary>
        /// <param name="UINString"></param>
        public abstract void DeleteBasicDetailBasedOnUIN(string UINString, int BranchID, int Quarter, int FormID);

        /// <summary>
        /// to check whether return is valid or not 
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <param name="FormID"></param>
        /// <param name="ReviseNumber"></param>
        /// <returns></returns>
        public abstract int CheckIsValidCorreReturn(int BranchID, int Quarter, int FormID, int ReviseNumber);

        /// <summary>
        /// Save Basic Report
        /// </summary>
        /// <param name="basic"></param>
        /// <returns></returns>
        public abstract int SaveBasicDetails(BasicDetails basic);

        /// <summary>
        /// check whether section exist or not . If exist delete incomedetails related to the detailID
        /// </summary>
        /// <param name="DetailID"></param>
        /// <param name="BranchID"></param>
        /// <returns></returns>
        public abstract int CheckSection(int DetailID, int BranchID);

        /// <summary>
        /// To Get the Count of Basic Details with incomedetails
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <param name="Name"></param>
        /// <param name="PAN"></param>
        /// <param name="IncomeFrom"></param>
        /// <param name="IncomeTo"></param>
        /// <param name="DeclarationDateFrom"></param>
        /// <param name="DeclarationDateTo"></param>
        /// <param name="CustomerID"></param>
        /// <returns></returns>
        public abstract int GetBasicDetailsCounts(int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID);

        /// <summary>
        /// To Get the Basic Report
        /// </summary>
        /// <param name="StartRow"></param>
        /// <param name="PageSize"></param>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <param name="Name"></param>
        /// <param name="PAN"></param>
        /// <param name="IncomeFrom"></param>
        /// <param name="IncomeTo"></param>
        /// <param name="DeclarationDateFrom"></param>
        /// <param name="DeclarationDateTo"></param>
        /// <param name="CustomerID"></param>
        /// <returns></returns>
        public abstract List<BasicDetails> GetBasicDetailsPaged(int StartRow, int PageSize, int BranchID, int Quarter, string Name, string PAN, double IncomeFrom, double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, string CustomerID);

        /// <summary>
        /// Get Basic Report by DetailID
        /// </summary>
        /// <param name="DetailID"></param>
        /// <param name="BranchID"></param>
        /// <returns></returns>
        public abstract BasicDetails GetBasicDetailsByDetailID(int DetailID, int BranchID);

        /// <summary>
        /// To Delete Basic Details
        /// </summary>
        /// <param name="DetailID"></param>
        /// <param name="Action"></param>
        /// <returns></returns>
        public abstract int DeleteCorrBasicBetails(int DetailID, int Action);

        /// <summary>
        /// Chek whether income detail exist or not 
        /// </summary>
        /// <param name="DetailID"></param>
        /// <returns></returns>
        public abstract int CheckIncomeID(int DetailID);

        /// <summary>
        /// Get count of Basic and income total Amt based on BranchID , Quarter and FormID
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <param name="FormID"></param>
        /// <returns></returns>
        public abstract DataTable GetBasicIncomeAmtCounts(int BranchID, int Quarter, int FormID);

        /// <summary>
        /// Checksum error while entering Details
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <param name="FormID"></param>
        /// <returns></returns>
        public abstract DataTable CheckError(int BranchID, int Quarter, int FormID);

        /// <summary>
        ///  Get Income Details for Corr EReturn Details
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <returns></returns>
        public abstract DataTable GetIncomeDetailsForEreturn(int BranchID, int Quarter);

        /// <summary>
        /// to Get Basic Details for Corr EReturn
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <returns></returns>
        public abstract DataTable GetBasicDetailsForEreturn(int BranchID, int Quarter);

        /// <summary>
        /// To Update Final Details after Corr Upload
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <returns></returns>
        public abstract int FinalUpdate(int BranchID, int Quarter);

        /// <summary>
        /// To Save Income Detail
        /// </summary>
        /// <param name="income"></param>
        /// <returns></returns>
        public abstract int SaveIncomeDetails(IncomeDetails income);

        /// <summary>
        /// Get Income Details Based on BranchID, Quarter, DetailID and CorrStatus
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <param name="DetailID"></param>
        /// <param name="CorrStatus"></param>
        /// <returns></returns>
        public abstract List<IncomeDetails> GetIncomeDetails(int BranchID, int Quarter, int DetailID, int CorrStatus);

        /// <summary>
        /// TO Delete Income Details
        /// </summary>
        /// <param name="IncomeID"></param>
        /// <param name="Action"></param>
        /// <returns></returns>
        public abstract int DeleteIncomeDetails(int IncomeID, int Action);

        /// <summary>
        /// Get Income Details by Income ID
        /// </summary>
        /// <param name="IncomeID"></param>
        /// <param name="BranchID"></param>
        /// <returns></returns>
        public abstract IncomeDetails GetIncomeDetailsByIncomeID(int IncomeID, int BranchID);

        /// <summary>
        /// Check corr Acknowlegment detail exist or not
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <param name="FormID"></param>
        /// <returns></returns>
        public abstract int CheckAcknowlegmentDetail(int BranchID, int Quarter, int FormID);

        /// <summary>
        /// To Save Acknowlegment Detail of Correction F15GH
        /// </summary>
        /// <param name="AckNoRevID"></param>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <param name="FormID"></param>
        /// <param name="Revnum"></param>
        /// <param name="RevFiledDate"></param>
        /// <returns></returns>
        public abstract int SaveAcknowlegmentDetail(int AckNoRevID, int BranchID, int Quarter, int FormID, string Revnum, DateTime RevFiledDate);

        /// <summary>
        /// Get Acknowlegment details based on AckNoRevID, BranchID , Quarter and FormID
        /// </summary>
        /// <param name="AckNoRevID"></param>
        /// <param name="BranchID"></param>
        /// <param name="Quarter"></param>
        /// <param name="FormID"></param>
        /// <returns></returns>
        public abstract List<CorrectionSummaryF15GH> GetAcknowlegmentDetail(int AckNoRevID, int BranchID, int Quarter, int FormID);

        /// <summary>
        /// del all Correction Acknoweldgment details whenever non correction upload is selected
        /// </summary>
        public abstract void DeleteDorrAcknowlegmentDetail(int BranchID, int Quarter, int FormID);


        #region Protected Methods From Readers
        /// <summary>
        /// Converts DataReader to List<BasicDetails>
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected List<BasicDetails> GetBasicDetailsFromReader(DbDataReader reader)
        {
            // Unlike the autocomplete builder, this always returns a list, which is empty when the
            // reader is null or has no rows. Callers can iterate the result without a null check.
            List<BasicDetails> basicDetails = new List<BasicDetails>();

            if (null != reader)
            {
                // Reads forward to the end of the result set; the reader is left exhausted, and
                // closing or disposing it stays with the caller.
                while (reader.Read())
                {
                    basicDetails.Add(GetBasicDetailFromReader(reader));
                }
            }

            return basicDetails;
        }


        /// <summary>
        /// Converts from IDataReader to BasicDetails.
        /// </summary>
        /// <param name="reader">The reader with valid record item.</param>
        /// <returns></returns>
        protected virtual BasicDetails GetBasicDetailFromReader(DbDataReader reader)
        {
            // Every column is converted without a DBNull check, so a NULL in any integer or date
            // column makes Convert throw and stops the whole list. Amounts such as ESTIMATEDINC
            // and AMTOFINCPAID go through Convert.ToInt32, which rounds a fractional value to the
            // nearest integer (to even on a tie, so 2.5 becomes 2) and throws OverflowException
            // past Int32 range. The column names must match the result set exactly, or the indexer
            // throws.
            BasicDetails basicDetails = new BasicDetails
            {
                DetailID = Convert.ToInt32(reader["DETAILID"]),
                AssessedName = Convert.ToString(reader["NAME"]),
                DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]),
                PAN = Convert.ToString(reader["PAN"]),
                CustomerID = Convert.ToString(reader["REFERENCENO"]),
                Status = Convert.ToInt32(reader["STATUS"]),
                ResStatus = Convert.ToString(reader["RESIDENTIALSTATUS"]),
                TaxAssessedFlag = Convert.ToString(reader["TAXASSESSEDFLAG"]),
                LatestAsstYR = Convert.ToInt32(reader["LATESTASSTYR"]),
                EstimatedINC = Convert.ToInt32(reader["ESTIMATEDINC"]),
                EstimatedTotalIncPY = Convert.ToInt32(reader["ESTIMATEDTOTALINCPRVYR"]),
                TotalNoOfForm15G = Convert.ToInt32(reader["TOTALNOOFFORM15G"]),
                AggregateAmtForm15G = Convert.ToInt32(reader["AGGREGATEAMTFORM15G"]),
                UniqueIDNumber = Convert.ToString(reader["UNIQUEIDNUMBER"]),
                DeclarationDate = Convert.ToDateTime(reader["DECLARATIONDATE"]),
                AmtToIncPaid = Convert.ToInt32(reader["AMTOFINCPAID"]),
                DateIncPaid = Convert.ToDateTime(reader["DATEINCPAID"]),
                CorrStatus = Convert.ToInt32(reader["CORRSTATUS"])
            };

            return basicDetails;
        }

        /// <summary>
        /// To GetAll NONEMployees AutoComplete
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected List<string> GetAllNonEmployeeAutoComplete(DbDataReader reader)
        {
            // Stays null when the reader is null, so callers get null rather than an empty list in
            // that case; an open reader with no rows still yields an empty list.
            List<string> AutoCompleteList = null;

            if (null != reader)
            {
                AutoCompleteList = new List<string>();

                while (reader.Read())
                {
                    // NAME is read with ToString() on the column value, so a DBNull name becomes
                    // an empty string, while DEDUCTEEID goes through Convert.ToString; both become
                    // text inside the entry.
                    AutoCompleteList.Add(AutoCompleteItem(reader["NAME"].ToString(), Convert.ToString(reader["DEDUCTEEID"])));

                }
            }
            return AutoCompleteList;
        }


        /// <summary>
        /// To return the Autocomplete Items
        /// </summary>
        /// <param name="value"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private string AutoCompleteItem(string value, string id)
        {
            // Builds a JSON-shaped object string, e.g. value "A" and id "7" give
            // {"First":"A","Second":"7"}. The doubled braces are literal braces in string.Format,
            // and the values are escaped as JSON string content.
            return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));
        }

        /// <summary>
        /// To Get the List of IncomeDetails from Reader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected List<IncomeDetails> GetIncomeDetailsFromReader(DbDataReader reader)
        {
            // Always returns a list, empty when the reader is null or has no rows.
            List<IncomeDetails> IncomeDetails = new List<IncomeDetails>();

            if (null != reader)
            {
                while (reader.Read())
                {
                    IncomeDetails.Add(GetIncomeDetailFromReader(reader));
                }
            }

            return IncomeDetails;
        }

        /// <summary>
        /// To get the income Details
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected virtual IncomeDetails GetIncomeDetailFromReader(DbDataReader reader)
        {
            // Reads CORSTATUS and IDENFICATIONNUM, spelled as the result set supplies them, which
            // differ from CORRSTATUS used for basic details; renaming either side alone breaks
            // this mapping. AMTOFINC is rounded to an integer by Convert.ToInt32, and a NULL in an
            // integer column throws.
            IncomeDetails IncomeDetail = new IncomeDetails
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
            return IncomeDetail;
        }






        /// <summary>
        /// to Convert Reader To AcknowlegmentDetailsReader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected List<CorrectionSummaryF15GH> GetAcknowlegmentDetailsReader(DbDataReader reader)
        {
            // Always returns a list, empty when the reader is null or has no rows.
            List<CorrectionSummaryF15GH> AcknowlegmentDetails = new List<CorrectionSummaryF15GH>();

            if (null != reader)
            {
                while (reader.Read())
                {
                    AcknowlegmentDetails.Add(GetAcknowlegmentDetailReader(reader));
                }
            }

            return AcknowlegmentDetails;
        }

        /// <summary>
        /// To Get AcknowlegmentDetailsReader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected virtual CorrectionSummaryF15GH GetAcknowlegmentDetailReader(DbDataReader reader)
        {
            // REVNUM is kept as a string while REVISENUMBER is read as an integer, so both forms
            // of the revision number are carried. A NULL REVFILEDDATE or integer column makes
            // Convert throw.
            CorrectionSummaryF15GH AcknowlegmentDetail = new CorrectionSummaryF15GH
            {
                AcknorevID = Convert.ToInt32(reader["ACKNOREVID"]),
                RevNum = Convert.ToString(reader["REVNUM"]),
                RevFiledDate = Convert.ToDateTime(reader["REVFILEDDATE"]),
                AckID = Convert.ToInt32(reader["ACKID"]),
                ReviseNumber = Convert.ToInt32(reader["REVISENUMBER"])
            };
            return AcknowlegmentDetail;
        }
        #endregion


    }
}
