/*
 * Forwards every acknowledgement operation, with the same arguments, to one AcknowledgementDAO
 * reference taken from DataAccess when the facade is created, and returns the DAO's result as is.
 * No method adds validation, caching or error handling, so argument checks, empty results and
 * exceptions come from the DAO. The System.ComponentModel DataObject and DataObjectMethod
 * attributes let design-time data-source tools list the class and its marked methods as insert,
 * select or delete operations. Members without the attribute can still be called but are not
 * offered by those tools.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Jalsano.TDS.BusinessObjects;
using System.Data;
using Jalsano.Framework;

using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    [DataObject(true)]
    public class AcknowledgementFacade
    {
        /// <summary>
        /// Initialized once per facade instance from DataAccess. Every method below reads it and
        /// none reassigns it.
        /// </summary>
        AcknowledgementDAO _acknowledgementDAO = DataAccess.AcknowledgementDAO;

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveAcknowledgementDetail(Acknowledgement acknowledgementDetail)
        {
            return _acknowledgementDAO.SaveAcknowledgementDetail(acknowledgementDetail);
        }

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveAcknowledgementDetail(Acknowledgement acknowledgementDetail, int finYear)
        {
            // Same insert as the one-argument form, but the caller also names the financial year,
            // which is handed to the DAO.
            return _acknowledgementDAO.SaveAcknowledgementDetail(acknowledgementDetail, finYear);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Acknowledgement> GetAcknowledgementDetails(int branchID, int formID)
        {
            return _acknowledgementDAO.GetAcknowledgementDetails(branchID, formID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<AcknowledgementDetails> GetRevAcknoledgementDetails(int ackID)
        {
            // The facade's method name is spelled differently from the DAO method it calls, so
            // anything that binds by name must use the facade's spelling.
            return _acknowledgementDAO.GetRevAcknowledgementDetails(ackID);
        }

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveRevAcknowledgementDetail(AcknowledgementDetails revAcknowledgementDetail)
        {
            return _acknowledgementDAO.SaveRevAcknowledgementDetail(revAcknowledgementDetail);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public bool DeleteRevAcknoledgementDetail(int revAckID)
        {
            // Returns the DAO's flag unchanged. What false means is decided by the DAO.
            return _acknowledgementDAO.DeleteRevAcknowledgementDetail(revAckID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public AcknowledgementDetails GetRevisedAckDetail(int revAckID)
        {
            return _acknowledgementDAO.GetRevisedAcknowledgementDetail(revAckID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetLatestAckno(int branchID, int formID, int quarter)
        {
            return _acknowledgementDAO.GetLatestAckno(branchID, formID, quarter);
        }

        /// <summary>
        /// Carries no DataObjectMethod attribute, so design-time tools do not offer it as a select,
        /// even though it only reads.
        /// </summary>
        public Acknowledgement GetAcknowlegment(int branchID, int formID, int quarter)
        {
            return _acknowledgementDAO.GetAcknowlegment(branchID, formID, quarter);
        }

        #region Edit Form

        /// <summary>
        /// Returns nothing, unlike the five-argument overload below, so callers of this form get no
        /// success flag from the DAO.
        /// </summary>
        public void UpdateAcknowledgementDetail(int ackID, string orgnum)
        {
            _acknowledgementDAO.UpdateAcknowledgementDetail(ackID, orgnum);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public bool CheckAckExist(int branchID, string orgAckNo)
        {
            return _acknowledgementDAO.CheckAckExist(branchID, orgAckNo);
        }
        #endregion

        #region Fix FVUEn
        /// <summary>
        /// This overload finds the record by branch, form and quarter instead of by acknowledgement
        /// ID, and returns the DAO's flag.
        /// </summary>
        public bool UpdateAcknowledgementDetail(int branchID,int formID,int quarter,string receiptNo,string prn)
        {
            return _acknowledgementDAO.UpdateAcknowledgementDetail(branchID, formID, quarter, receiptNo, prn);
        }

        public DataTable GetAcknowledgementDetail(int branchID)
        {
            return _acknowledgementDAO.GetAcknowledgementDetail(branchID);
        }

        #endregion
        /// <summary>
        /// Unlike CheckAckExist, this existence check also passes the financial year to the DAO.
        /// </summary>
        public bool IsQueueIDExist(int branchID, int formID, int quarter, string queueID, int finYear)
        {
            return _acknowledgementDAO.IsQueueIDExist(branchID, formID, quarter, queueID, finYear);
        }

        /// <summary>
        /// Returns a table instead of a flag. The caller decides what the rows mean.
        /// </summary>
        public DataTable CheckDuplicateRevRRNo(AcknowledgementDetails acknowledgementDetail)
        {
            return _acknowledgementDAO.CheckDuplicateRevRRNo(acknowledgementDetail);
        }

        public DataTable GetRRNoNotSetRecords(int branchID)
        {
            return _acknowledgementDAO.GetRRNoNotSetRecords(branchID);
        }

        public DataTable CheckDuplicateReceiptNo(int branchID, int formID, int quarter, string receiptNo)
        {
            return _acknowledgementDAO.CheckDuplicateReceiptNo(branchID, formID, quarter, receiptNo);
        }
     
        #region Patch

        public DataTable GetExistingAckNo(string branchCodes)
        {
           // branchCodes is one string, passed through without parsing. Its format is whatever the
           // DAO expects.
           return _acknowledgementDAO.GetExistingAckNo(branchCodes);
        }

        public bool UpdateExistingAckNo(DataTable srcTable, DataTable destTable)
        {
            // Both tables are passed as given; the facade neither compares nor copies them.
            return _acknowledgementDAO.UpdateExistingAckNo(srcTable, destTable);
        }

        public Dictionary<string, string> GetAllAckNo(int RecordType)
        {
            // RecordType is not range-checked here.
            return _acknowledgementDAO.GetAllAckNo(RecordType);
        }

        public Dictionary<string, string> GetAllIsValidAckNo()
        {
            return _acknowledgementDAO.GetAllIsValidAckNo();
        }

        #endregion

        #region Re-validate Eretun file 

        public DataTable GetBranchesWithValidEreturn(string Branch_Codes, int Form_Id, int Quarter)
        {
            // Branch_Codes is a single string, like the one passed to GetExistingAckNo, and goes
            // to the DAO untouched.
            return _acknowledgementDAO.GetBranchesWithValidEreturn(Branch_Codes, Form_Id, Quarter);
        }

        #endregion

        public DataTable GetDuplicateAckno(string ackNo, int currBranchid, int formID)
        {
            return _acknowledgementDAO.GetDuplicateAckno(ackNo, currBranchid, formID);
        }

    }
}
