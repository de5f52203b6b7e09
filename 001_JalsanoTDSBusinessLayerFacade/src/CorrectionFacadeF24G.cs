using System.Collections.Generic;
using System.Linq;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using Jalsano.TDS.BusinessObjects.EReturnF24G;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// Facade for monthly statement corrections; each member forwards to the correction DAO under a
    /// name that can differ from the DAO method it calls.
    /// </summary>
    public class CorrectionFacadeF24G
    {
        private CorrectionF24GDAO _correctionF24GDAO = DataLayer.DataObjects.DataAccess.correctionF24GDAO;

        #region FVU File Uploading

        /// <summary>
        /// Save files uploaded by FVU staff
        /// </summary>
        public bool SaveFVUDeductor(eReturnBatchHeaderF24G batchHeaderF24G)
        {

            // Forwards to the DAO method with the F24G suffix; the facade name has none.
            return _correctionF24GDAO.SaveFVUDeductorF24G(batchHeaderF24G);
        }

        /// <summary>
        /// Save FVU file selected additional details page
        /// </summary>
        public bool SaveFVUDDODetails(eReturnDDOTDF24G DDOTDF24G)
        {
            // Calls SaveFVUDDOTDDetailsF24G although the facade method is named SaveFVUDDODetails.
            return _correctionF24GDAO.SaveFVUDDOTDDetailsF24G(DDOTDF24G);
        }

        /// <summary>
        /// Get Correction Deductor DDO details
        /// </summary>
        /// <param name="startRow"></param>
        /// <param name="pageSize"></param>
        public List<eReturnDDOTDF24G> GetDDODetailsFrmCorrDDODTLS(int startRow, int pageSize, int month, int branchID)
        {
            // Paging is by startRow and pageSize rather than page index, so a caller computes
            // startRow, e.g. page 3 of size 10 starts at row 20 if rows count from zero.
            return _correctionF24GDAO.GetDDODetailsFrmCorrDDODTLS(startRow, pageSize, month, branchID);
        }

        /// <summary>
        /// Update FVU receipt no, while consistency checks against original and previous file
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthID"></param>
        /// <param name="OrginalReceptNo"></param>
        /// <param name="PrvReceiptNo"></param>
        public int UpdateFVRReceiptNoOfOrgPrvStatement(int branchID, int monthID, string OrginalReceptNo, string PrvReceiptNo)
        {
            // The facade name reads FVR while the DAO method reads FVU; the two receipt-number
            // strings are passed unchanged in the order original then previous.
            return _correctionF24GDAO.UpdateFVUReceiptNoOfOrignlPrvStatement(branchID, monthID, OrginalReceptNo, PrvReceiptNo);

        }

        /// <summary>
        /// Clear all the data from Import and Export table and start the process again
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="MonthID"></param>
        public void ClearAndStartAgain(int branchID, int MonthID, bool Value)
        {
            // The meaning of the bool Value is set only in the data layer; this method passes it
            // through and returns nothing, so failures surface as exceptions.
            _correctionF24GDAO.ClearAndStartAgain(branchID, MonthID, Value);
        }
        #endregion FVU File Uploading

        #region Correction
        /// <summary>
        ///  Update the Correction Acknowledgement details
        /// </summary>
        /// <param name="acknowledgementF24G"></param>
        /// <param name="correctionDetailsF24G"></param>
        /// <returns></returns>
        public bool UpdateAcknowledgementDetails(AcknowledgementF24G acknowledgementF24G, CorrectionDetailsF24G correctionDetailsF24G)
        {
            // Both the acknowledgement and the correction details go in one call, so whether they
            // are saved together is up to the DAO.
            return _correctionF24GDAO.UpdateAcknowledgementDetails(acknowledgementF24G, correctionDetailsF24G);
        }

        /// <summary>
        /// Get the Correction Details
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public CorrectionDetailsF24G GetCorrectionDetails(int branchID, int monthId)
        {
            return _correctionF24GDAO.GetCorrectionDetails(branchID, monthId);
        }

        /// <summary>
        /// Correction - Get the Acknowledgement Number & details
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        /// <param name="financialYear"></param>
        /// <returns></returns>
        public AcknowledgementF24G GetAcknowledgementNoForCorr(int branchID, int monthId, int financialYear)
        {
            // Unlike GetCorrectionDetails, this lookup also needs the financial year, since a
            // branch and month alone do not pick the acknowledgement.
            return _correctionF24GDAO.GetAcknowledgementNoForCorr(branchID, monthId, financialYear);
        }

        /// <summary>
        /// Correction - Get the Acknowledgement Details based on Revise Number
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        /// <param name="reviseNumber"></param>
        /// <param name="financialYear"></param>
        /// <returns></returns>
        public AcknowledgementDetailsF24G GetAcknowledgementReviseNumber(int branchID, int monthId, int reviseNumber, int financialYear)
        {
            // reviseNumber selects which revision's acknowledgement is read alongside branch,
            // month and year.
            return _correctionF24GDAO.GetAcknowledgementReviseNumber(branchID, monthId, reviseNumber, financialYear);
        }

        /// <summary>
        /// Retrieve C1Y statement from Original and Previous statements
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        public CorrectionSummaryF24G GetC1YStatement(int branchID, int monthId)
        {
            return _correctionF24GDAO.GetC1YStatement(branchID, monthId);
        }

        /// <summary>
        /// Gets Deductor details from Correction table
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public List<eReturnBatchHeaderF24G> GetCorrDeductorDetailsF24G(int branchId, int monthId)
        {
            return _correctionF24GDAO.GetCorrDeductorDetailsF24G(branchId, monthId);
        }

        /// <summary>
        /// Save deductor details to Correction table
        /// </summary>
        /// <param name="deductorCorrectionDetail"></param>
        /// <returns></returns>
        public int SaveCorrDeductorDetail(eReturnBatchHeaderF24G deductorCorrectionDetail)
        {
            return _correctionF24GDAO.SaveCorrDeductorDetail(deductorCorrectionDetail);
        }

        /// <summary>
        /// Undo the Static changes done
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public bool UndoF24GCorrDeductorChanges(int branchId, int monthId)
        {
            // Reverts deductor-level correction edits for the whole branch and month, not a single
            // record.
            return _correctionF24GDAO.UndoF24GCorrDeductorChanges(branchId, monthId);
        }

        /// <summary>
        /// Get the deductor changes count based on branch id and monthid
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public int GetDeductorChangesCount(int branchID, int monthId)
        {
            // Calls GetF24GDeductorChangesCount; the facade drops the F24G from the name.
            return _correctionF24GDAO.GetF24GDeductorChangesCount(branchID, monthId);
        }

        /// <summary>
        /// Get the MonthWise Transaction Details while Correction
        /// </summary>
        /// <param name="monthId"></param>
        /// <param name="branchId"></param>
        /// <returns></returns>
        public List<eReturnDDOTDF24G> GetCorrTransactionDetAddedRecords(int startRow, int pageSize, int branchId, int monthId, string updatedItems, string deletedItems)
        {
            // updatedItems and deletedItems are strings passed unchanged and must also be given to
            // GetCorrDDOTransactionDetCount so the count matches the paged rows.
            return _correctionF24GDAO.GetCorrDDOTransactionDetAddedRec(startRow, pageSize, branchId, monthId, updatedItems, deletedItems);
        }

        /// <summary>
        /// DDO Details Count
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public int GetCorrDDOTransactionDetCount(int branchId, int monthId, string updatedItems, string deletedItems)
        {
            return _correctionF24GDAO.GetCorrDDOTransactionDetCount(branchId, monthId, updatedItems, deletedItems);
        }

        /// <summary>
        /// Gets DDO Details
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        /// <param name="deductorId"></param>
        /// <param name="tdSINo"></param>
        /// <param name="formId"></param>
        /// <returns></returns>
        public eReturnDDOTDF24G GetCorrDDOTransactionDetRec(int branchID, int monthId, int deductorId, int tdSINo, int formId)
        {

            // The record is identified by branch, month, deductor, serial number and form
            // together; all five are passed through.
            return _correctionF24GDAO.GetCorrDDOTransactionDetRecord(branchID, monthId, deductorId, tdSINo, formId);
        }


        /// <summary>
        ///  Saves Updated Split Ups records to the Correction_DDO table
        /// </summary>
        /// <param name="DDOTDF24G"></param>
        /// <returns></returns>
        public int SaveCorrUpdatedDDOTransactionDetail(eReturnDDOTDF24G DDOTDF24G)
        {
            return _correctionF24GDAO.SaveCorrUpdatedDDOTransactionDetails(DDOTDF24G);
        }

        /// <summary>
        /// Removes the details from Transaction details
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        /// <param name="TdSlNo"></param>
        /// <param name="deductorId"></param>
        /// <param name="correctionStatus"></param>
        /// <returns></returns>
        public int RemoveCorrTransactionDetail(int branchID, int monthId, int TdSlNo, int deductorId, int correctionStatus, int formID)
        {
            // correctionStatus and formID go through unchanged; which status values are accepted
            // is decided by the data layer.
            return _correctionF24GDAO.RemoveCorrTransactionDetail(branchID, monthId, TdSlNo, deductorId, correctionStatus, formID);
        }

        /// <summary>
        /// Gets the sl. nos of the updated Transaction DDO Details
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public string GetUpdatedCorrDDODetailsSlNos(int branchID, int monthId)
        {
            // Returns the serial numbers as one string, suitable for feeding back as updatedItems
            // in the paged and count calls.
            return _correctionF24GDAO.GetUpdatedCorrDDODetailsSlNos(branchID, monthId);
        }

        /// <summary>
        /// Retrieve DDO details info section seletced monthid from Orginal file and Previous revised file for edit
        /// </summary>
        /// <param name="month"></param>
        /// <param name="branchId"></param>
        /// <param name="financialYear"></param>
        /// <returns></returns>
        public List<eReturnDDOTDF24G> GetF24GCorrDDODetails(int month, int branchId, int financialYear)
        {
            //Calling the DAO Function
            return _correctionF24GDAO.GetF24GCorrDDODetails(branchId, month, financialYear);
        }
        /// <summary>
        /// Gets a corrected eReturnBatchHeaderF24G
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="monthId"></param>
        /// <param name="financialYear"></param>
        /// <returns></returns>
        public eReturnBatchHeaderF24G GetCorrectionEReturnBatchHeaderF24G(int branchId, string monthId, int financialYear)
        {
            // monthId is a string in this method only; every other method in the class takes an
            // int month id.
            return _correctionF24GDAO.GetCorrectionEReturnBatchHeaderF24G(branchId, monthId, financialYear);
        }
        /// <summary>
        /// Check if correction exist 
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public bool CheckForCorrectionStatementsF24G(int branchId, int monthId)
        {
            return _correctionF24GDAO.CheckForCorrectionStatementsF24G(branchId, monthId);
        }


        /// <summary>
        /// Gets transaction detail section all changes and saves C2 challan file 
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public List<CorrectionSummaryF24G> GetTransactionDetailsStatement(int branchID, int monthId)
        {
            return _correctionF24GDAO.GetTransactionDetailsStatement(branchID, monthId);
        }

        /// <summary>
        /// This Method makes entries in the Import, Export Tables based on
        /// revision count.
        /// It finally returns the revision count for that particular month.
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="monthId"></param>
        /// <param name="TypeOfCorrection"></param>
        /// <returns></returns>
        public int FinalUpdate(int branchId, int monthId, int TypeOfCorrection)
        {
            // Returns the revision count reached for the month after import and export entries are
            // written.
            return _correctionF24GDAO.FinalUpdate(branchId, monthId, TypeOfCorrection);
        }

        /// <summary>
        /// Updates the Correction Cancel based on the sl.no and deductor id.
        /// </summary>
        /// <param name="DDOTDF24G"></param>
        public void UpdateCorrectionCancel(eReturnDDOTDF24G DDOTDF24G)
        {
            // Returns nothing; the DAO locates the row from the serial number and deductor id on
            // the object passed in.
            _correctionF24GDAO.UpdateCorrectionCancel(DDOTDF24G);
        }

        /// <summary>
        /// Save the correction details
        /// </summary>
        /// <param name="correctionDetails"></param>
        /// <returns></returns>
        public int SaveCorrectionDetails(CorrectionDetailsF24G correctionDetails)
        {
            // Save returns an int while UpdateCorrectionDetails returns a bool, so callers check
            // each result differently.
            return _correctionF24GDAO.SaveCorrectionDetails(correctionDetails);
        }

        /// <summary>
        ///  Update the correction details
        /// </summary>
        /// <param name="correctionDetails"></param>
        /// <returns></returns>
        public bool UpdateCorrectionDetails(CorrectionDetailsF24G correctionDetails)
        {
            return _correctionF24GDAO.UpdateCorrectionDetails(correctionDetails);
        }
        #endregion Correction
    }
}
