/*
 * Turns query results for F24G correction statements into business objects, and declares the data
 * operations a concrete provider must supply. A derived class implements the abstract save,
 * update, fetch, undo and FVU methods. After running a command, it passes its DbDataReader to the
 * protected mappers in this class. The list mappers drive the reader themselves: they call Read
 * until it returns false and build one object per row through a single-row mapper. The single-row
 * mappers only read the row the caller has already advanced to. The batch-header mapper loops over
 * every row itself and keeps the values of the last one, and no mapper closes or disposes the
 * reader.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects.EReturn;


#endregion NameSpaces
using Jalsano.TDS.BusinessObjects.EReturnF24G;
namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Abstract so that it cannot be instantiated: every data operation is left to a
    /// provider-specific subclass. The subclass inherits the shared column-to-object mapping below.
    /// Mappers marked virtual can be overridden to read extra or differently named columns, while
    /// the others are fixed for all subclasses.
    /// </summary>
    public abstract class CorrectionF24GDAO
    { 
        #region Correction

        #region Correct/Cancel
        /// <summary>
        /// To Update Correction Details
        /// </summary>
        /// <param name="correctionDetails"></param>
        /// <returns></returns>
        public abstract bool UpdateCorrectionDetails(CorrectionDetailsF24G correctionDetails);
        /// <summary>
        /// To Save Correction Details
        /// </summary>
        /// <param name="correctionDetails"></param>
        /// <returns></returns>
        public abstract int SaveCorrectionDetails(CorrectionDetailsF24G correctionDetails);
        /// <summary>
        /// To update correction cancel
        /// </summary>
        /// <param name="DDOTDF24G"></param>
        /// <returns></returns>
        public abstract void UpdateCorrectionCancel(eReturnDDOTDF24G DDOTDF24G);
        /// <summary>
        /// To final update the statement
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="monthId"></param>
        /// <param name="typeofCorrection"></param>
        /// <returns></returns>
        public abstract int FinalUpdate(int branchId, int monthId, int typeofCorrection);
        /// <summary>
        /// To Get the Correction Statement Detail Record
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="MonthID"></param>
        /// <returns></returns>
        public abstract List<CorrectionSummaryF24G> GetTransactionDetailsStatement(int branchID, int monthId);
        /// <summary>
        /// To Check For Correction Statements
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public abstract bool CheckForCorrectionStatementsF24G(int branchId, int monthId);
        /// <summary>
        /// Get Correction EReturn Batch Header
        /// </summary>
        /// <param name="monthID"></param>
        /// <param name="financialYear"></param>
        /// <returns></returns>
        public abstract eReturnBatchHeaderF24G GetCorrectionEReturnBatchHeaderF24G(int branchID, string MonthID, int financialYear);
        /// <summary>
        /// To Get the Details of DDO from Correction DDO Detail
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="monthId"></param>
        /// <param name="finanYear"></param>
        /// <returns></returns>
        public abstract List<eReturnDDOTDF24G> GetF24GCorrDDODetails(int branchId, int monthId, int financialYear);

        #endregion

        #region DDO
        /// <summary>
        /// To Get Updated Slnos for not included in the correction statement
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public abstract string GetUpdatedCorrDDODetailsSlNos(int branchID, int monthId);
        /// <summary>
        /// To Remove the Correction Transation Detail Record
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="MonthID"></param>
        /// <param name="TDSlNo"></param>
        /// <param name="FormID"></param>
        /// <returns></returns>
        public abstract int RemoveCorrTransactionDetail(int branchID, int monthId, int TDSlNo, int deductoId, int correctionStatus, int formId);

        /// <summary>
        /// To Save the Added Correction DDO Details
        /// </summary>
        /// <param name="DDO"></param>
        /// <returns></returns>
        public abstract int SaveCorrUpdatedDDOTransactionDetails(eReturnDDOTDF24G DDOTDF24G);

        /// <summary>
        /// To Get the Record From Correction DDO
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="MonthID"></param>
        /// <param name="DeductorId"></param>
        /// <param name="SerialNo"></param>
        /// <returns></returns>
        public abstract eReturnDDOTDF24G GetCorrDDOTransactionDetRecord(int branchID, int monthId, int deductorId, int serialNo, int formId);

        /// <summary>
        /// To Get the Added/Updated DDO Details from Correction DDO
        /// </summary>
        /// <param name="updatedAddedSerialFieldList"></param>
        /// <returns></returns>
        public abstract List<eReturnDDOTDF24G> GetCorrDDOTransactionDetAddedRec(int startRow, int pageSize, int branchId, int monthId, string updatedItems, string deletedItems);

        /// <summary>
        /// To Get the Added/Updated DDO count from Correction DDO
        /// </summary>
        /// <param name="updatedAddedSerialFieldList"></param>
        /// <returns></returns>
        public abstract int GetCorrDDOTransactionDetCount(int branchId, int monthId, string updatedItems, string deletedItems);
        #endregion DDO

        #region Deductor
        /// <summary>
        /// To Get Updated Deductor Count
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="MonthID"></param>
        /// <param name="ModifiedQty"></param>
        /// <returns></returns>
        public abstract int GetF24GDeductorChangesCount(int branchID, int monthId);
        /// <summary>
        /// To Undo the Staged Changes for this statement in F24G Correction
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public abstract bool UndoF24GCorrDeductorChanges(int branchId, int monthId);

        /// <summary>
        /// To Save the Modified Deductor Details for Correction
        /// </summary>
        /// <param name="DeductorCorrectionList"></param>
        /// <returns></returns>
        public abstract int SaveCorrDeductorDetail(eReturnBatchHeaderF24G deductorCorrectionDetail);
        /// <summary>
        /// To Get the Modified Deductor Details from Correction DeductorDetailF24G Table
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="MonthID"></param>
        /// <returns></returns>
        public abstract List<eReturnBatchHeaderF24G> GetCorrDeductorDetailsF24G(int branchId, int monthId);

        #endregion Deductor
        #region Statement
        /// <summary>
        /// To Get the C1Y Statement Detail Record
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="MonthID"></param>
        /// <returns></returns>
        public abstract CorrectionSummaryF24G GetC1YStatement(int branchID, int monthId);
        #endregion statement

        #region Acknowledgement

        /// <summary>
        /// To Get Acknowledgement Details for Revise Correction
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="MonthID"></param>
        /// <param name="ReviseNumber"></param>
        /// <returns></returns>
        public abstract AcknowledgementDetailsF24G GetAcknowledgementReviseNumber(int branchID, int monthId, int reviseNumber, int financialYear);
        /// <summary>
        /// To Get Acknowledgement Details (Receipt Number and File dated) for Correction
        /// </summary>
        /// <param name="BranchID"></param>
        /// <param name="MonthID"></param>
        /// <returns></returns>
        public abstract AcknowledgementF24G GetAcknowledgementNoForCorr(int branchID, int monthId, int financialYear);
        #endregion acknowledgement
        #region Correction details

        /// <summary>
        /// Get Correction details
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        /// <returns></returns>
        public abstract CorrectionDetailsF24G GetCorrectionDetails(int branchID, int monthId);
        /// <summary>
        /// To Update Correction Details on updation of Acknowledgment Details
        /// </summary>
        /// <param name="acknowledgement"></param>
        /// <returns></returns>
        public abstract bool UpdateAcknowledgementDetails(AcknowledgementF24G acknowledgement, CorrectionDetailsF24G correctionDetails);
        #endregion

        #region non-Q
        /// <summary>
        ///To Update F24G FVUReceiptNoOfOrignlPrvStatement
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthId"></param>
        /// <param name="OrginalReceptNo"></param>
        /// <param name="PrvReceiptNo"></param>
        public abstract int UpdateFVUReceiptNoOfOrignlPrvStatement(int branchID, int monthid, string OrginalReceptNo, string PrvReceiptNo);
        /// <summary>
        /// To Get the DDO Details from Correction DDO Details
        /// </summary>
        /// <param name="startRow"></param>
        /// <param name="pageSize"></param>
        /// <param name="month"></param>
        /// <param name="branchID"></param>
        /// <returns></returns>
        public abstract List<eReturnDDOTDF24G> GetDDODetailsFrmCorrDDODTLS(int startRow, int pageSize, int month, int branchID);
        /// <summary>
        ///To Save F24G FVUDeductor 
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="monthId"></param>
        /// <param name="DeductoId"></param>
        /// <param name="FVU"></param>
        public abstract bool SaveFVUDeductorF24G(eReturnBatchHeaderF24G batchHeaderF24G);
        /// <summary>
        ///To Save F24G DDOTDDetails if it is avilable in FVU
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="monthId"></param>
        /// <param name="deductoId"></param>
        /// <param name="serialno"></param>
        /// <param name="Formid"></param>
        public abstract bool SaveFVUDDOTDDetailsF24G(eReturnDDOTDF24G DDOTDF24G);
        /// <summary>
        /// To Start Correction Again 
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="monthid"></param>
        /// <param name="value"></param>
        public abstract void ClearAndStartAgain(int branchID, int monthid, bool value);
        #endregion
        #region
        /// <summary>
        /// Builds one eReturnDDOTDF24G per remaining row by calling GetDeductorFromReader after
        /// each successful Read. A null reader yields null, while a reader with no rows yields an
        /// empty list, so callers that need to tell "no data source" from "no rows" must check
        /// both. The reader is left fully consumed and still open.
        /// </summary>
        protected List<eReturnDDOTDF24G> GetDeductorsFromDataReader(DbDataReader reader)
        {
            // Stays null unless a reader is supplied, which is what distinguishes the null result
            // from the empty-list result.
            List<eReturnDDOTDF24G> deductors = null;

            if (reader != null)
            {
                deductors = new List<eReturnDDOTDF24G>();

                if (reader != null)
                {
                    // Read advances to the next row and returns false once the rows are exhausted;
                    // GetDeductorFromReader itself never calls Read, so this loop is the only
                    // thing moving the cursor.
                    while (reader.Read())
                    {
                        deductors.Add(GetDeductorFromReader(reader));
                    }
                }
            }

            return deductors;
        }
        /// <summary>
        /// To Get the deductor details from the reader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected eReturnDDOTDF24G GetDeductorFromReader(DbDataReader reader)
        {
            // Maps only the current row. The caller must already have called Read and got true,
            // otherwise indexing the reader throws because there is no current row.
            eReturnDDOTDF24G eDeductor = null;
            eDeductor = new eReturnDDOTDF24G();

            eDeductor.TAN = reader["TAN"].ToString();
            eDeductor.TDSerialNo = Common.ConvertToInt(reader["TDSERIALNO"].ToString());
            eDeductor.DeductorName = reader["DEDUCTORNAME"].ToString();
            eDeductor.FormType = reader["FORMTYPE"].ToString();
            // The deducted total goes through Common.ConvertToInt, while the remitted total on the
            // next line is parsed as a double, so the two amounts are held with different numeric
            // types on the object.
            eDeductor.TotalTdsTcsAmtDeducted = Common.ConvertToInt(reader["TOTALTDSTCSAMTDEDUCTED"].ToString());
            eDeductor.TotalTdsTcsAmtRemitted = Convert.ToDouble(reader["TOTALTDSTCSAMTREMITTED"].ToString());
            eDeductor.Address1 = reader["ADDRESS1"].ToString();
            eDeductor.Address2 = reader["ADDRESS2"].ToString();
            eDeductor.Address3 = reader["ADDRESS3"].ToString();
            eDeductor.Address4 = reader["ADDRESS4"].ToString();
            eDeductor.Address5 = reader["ADDRESS5"].ToString();
            eDeductor.StateID = Common.ConvertToInt(reader["STATEID"].ToString());
            // Convert.ToString turns a DBNull column into an empty string rather than null, so
            // PinCode, EmailAddress and the two government DDO fields below are never null after
            // mapping.
            eDeductor.PinCode = Convert.ToString(reader["PINCODE"]);
            eDeductor.EmailAddress = Convert.ToString(reader["EMAILADDRESS"]);
            eDeductor.GovtAddDDORegnNo = Convert.ToString(reader["GOVTADDDDOREGNNO"]);
            eDeductor.GovtAddDDOCode = Convert.ToString(reader["GOVTADDDDOCODE"]).ToString();
            
            return eDeductor;
        }
        /// <summary>
        /// To Get the Correction Detail Record from the Reader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected virtual CorrectionDetailsF24G GetCorrectionDetailsFromReader(DbDataReader reader)
        {
            // Virtual so a subclass can read further correction-state columns. It reads the single
            // current row and performs no Read of its own.
            CorrectionDetailsF24G correctionDetails = new CorrectionDetailsF24G();

            correctionDetails.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
            correctionDetails.MonthID = Common.ConvertToInt(reader["MONTHID"]);
            // The revise number and the three flags below are what the rest of the correction flow
            // reads to decide whether a statement is valid, finally updated or cancelled.
            correctionDetails.ReviseNumber = Common.ConvertToInt(reader["REVISENUMBER"]);
            correctionDetails.IsValidCorrEReturn = Common.ConvertToBoolean(reader["ISVALIDCORRERETURN"]);
            correctionDetails.IsFinalUpdate = Common.ConvertToBoolean(reader["ISFINALUPDATE"]);
            correctionDetails.IsCancelled = Common.ConvertToBoolean(reader["ISCANCELLED"]);

            return correctionDetails;
        }
        /// <summary>
        /// To Get the Acknowledgment Detail Record from the Reader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected AcknowledgementF24G GetAcknowledgementFromReader(DbDataReader reader)
        {
            // The column names differ from the property names: ORGNUM feeds RRNO and ORGFILEDDATE
            // feeds RRDATE. A query that renames or omits these columns makes the indexer throw
            // IndexOutOfRangeException.
            AcknowledgementF24G acknowledgement = new AcknowledgementF24G();

            acknowledgement.AckID = Common.ConvertToInt(reader["ACKID"]);
            acknowledgement.RRNO = Common.ConvertToString(reader["ORGNUM"]);
            acknowledgement.RRDATE = Common.ConvertToDateTime(reader["ORGFILEDDATE"]);
            acknowledgement.IsValid = Common.ConvertToBoolean(reader["ISVALID"]);
            acknowledgement.IsUploaded = Common.ConvertToBoolean(reader["ISUPLOADED"]);

            return acknowledgement;
        }
        /// <summary>
        /// To Get the Acknowledgment Number Detail Record from the Reader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected AcknowledgementDetailsF24G GetAcknowledgementReviseNumberFromReader(DbDataReader reader)
        {
            // Fills the revised-acknowledgement view of a record. ACKNOREVID goes to RevAckID,
            // REVNUM to RevRRNO and REVFILEDDATE to RevRRDate, while ACKID links it back to the
            // original acknowledgement row.
            AcknowledgementDetailsF24G acknowledgementDetails = new AcknowledgementDetailsF24G();

            acknowledgementDetails.AckID = Common.ConvertToInt(reader["ACKID"]);
            acknowledgementDetails.RevAckID = Common.ConvertToInt(reader["ACKNOREVID"]);
            acknowledgementDetails.RevRRNO = Common.ConvertToString(reader["REVNUM"]);
            acknowledgementDetails.RevRRDate = Common.ConvertToDateTime(reader["REVFILEDDATE"]);

            return acknowledgementDetails;
        }
        /// <summary>
        /// To Generate the Statement List
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected virtual CorrectionSummaryF24G GetCorrectionSummaryFromReader(DbDataReader reader)
        {
            // Reads the same three columns in the same way as GetTDCorrectionSummaryFromReader.
            // However, GetCorrectionSummaryListFromReader calls that other method, so overriding
            // this one has no effect on the list mapper.
            CorrectionSummaryF24G statement = new CorrectionSummaryF24G();

            statement.SerialNo = Common.ConvertToInt(reader["SERIALNO"]);            
            statement.TransactionType = Common.ConvertToString(reader["TRANSACTIONTYPE"]);

            // The cast from int to the enum does no range check. A STATUS value with no matching
            // CorrectionStatusF24G member is kept as that raw number instead of causing an error.
            statement.CorrectionStatus = (CorrectionStatusF24G)Common.ConvertToInt(reader["STATUS"]);

            return statement;
        }
        /// <summary>
        /// To Get the Correction Deductor Detail Record List from the Reader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected virtual List<eReturnBatchHeaderF24G> GetCorrDeductorCollection(DbDataReader reader)
        {
            // Same contract as the other list mappers: null for a null reader, an empty list for
            // no rows, otherwise one eReturnBatchHeaderF24G per row, built by the overridable
            // GetCorrDeductorDetailFromReader.
            List<eReturnBatchHeaderF24G> deductorCollection = null;
            if (reader != null)
            {
                deductorCollection = new List<eReturnBatchHeaderF24G>();
                while (reader.Read())
                {
                    // This calls through the virtual mapper, so a subclass override of
                    // GetCorrDeductorDetailFromReader changes every element in this list.
                    deductorCollection.Add(GetCorrDeductorDetailFromReader(reader));
                }
            }

            return deductorCollection;
        }
        /// <summary>
        /// To Get the Correction Deductor Detail Record from the Reader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected virtual eReturnBatchHeaderF24G GetCorrDeductorDetailFromReader(DbDataReader reader)
        {
            // Each row gets its own header and its own ResponsiblePerson. Because of that, the
            // RP-prefixed assignments at the end fill a fresh object, and list elements never
            // share a responsible person.
            eReturnBatchHeaderF24G deductor = new eReturnBatchHeaderF24G();
            deductor.ResponsiblePersons = new ResponsiblePerson();
            deductor.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
            // Unlike the neighbouring fields, MONTHID goes through Convert.ToInt32, which throws
            // InvalidCastException on DBNull, so this column must never be NULL in the staged
            // deductor data.
            deductor.MonthId = Convert.ToInt32(reader["MONTHID"]);
            deductor.DeductorID = Common.ConvertToInt(reader["DEDUCTORID"]);
            deductor.DeductorName = Common.ConvertToString(reader["DEDUCTORNAME"]);
            deductor.Address1 = Common.ConvertToString(reader["ADDRESS1"]);
            deductor.Address2 = Common.ConvertToString(reader["ADDRESS2"]);
            deductor.Address3 = Common.ConvertToString(reader["ADDRESS3"]);
            deductor.Address4 = Common.ConvertToString(reader["ADDRESS4"]);
            deductor.Address5 = Common.ConvertToString(reader["ADDRESS5"]);
            deductor.PinCode = Common.ConvertToString(reader["PINCODE"]);
            deductor.StateID = Common.ConvertToInt(reader["STATEID"]);
            deductor.AIN = Common.ConvertToString(reader["AIN"]);
            deductor.LastAIN = Common.ConvertToString(reader["LASTAIN"]);
            deductor.STDCode = Common.ConvertToString(reader["STDCODE"]);
            deductor.PhoneNumber = Common.ConvertToString(reader["PHONENO"]);
            deductor.EmailAddress = Common.ConvertToString(reader["EMAILADDRESS"]);
            deductor.FinancialYear = Common.ConvertToInt(reader["FINANCIALYEAR"]);
            deductor.StatusID = Common.ConvertToInt(reader["STATUSID"]);
            deductor.GovtAddStateID = Common.ConvertToInt(reader["GOVTADDSTATEID"]);
            // The stored correction status is cast straight to the enum with no range check, as in
            // the summary mappers.
            deductor.CorrectionStatus = (CorrectionStatusF24G)Common.ConvertToInt(reader["CORRECTIONSTATUS"]);
            deductor.GovtAddMainMinistry = Common.ConvertToInt(reader["GOVTADDMAINMINISTRY"]);
            deductor.GovtAddMinistry = Common.ConvertToInt(reader["GOVTADDMINISTRY"]);
            deductor.GovtAddOtherName = Common.ConvertToString(reader["GOVTADDOTHERNAME"]);

            // The RP-prefixed columns describe the responsible person. They are read from the same
            // flat row as the deductor, so the query must join or denormalise both into one result
            // set.
            deductor.ResponsiblePersons.PersonName = Common.ConvertToString(reader["RPNAME"]);
            deductor.ResponsiblePersons.Designation = Common.ConvertToString(reader["RPDESIGNATION"]);
            deductor.ResponsiblePersons.Address1 = Common.ConvertToString(reader["RPADDRESS1"]);
            deductor.ResponsiblePersons.Address2 = Common.ConvertToString(reader["RPADDRESS2"]);
            deductor.ResponsiblePersons.Address3 = Common.ConvertToString(reader["RPADDRESS3"]);
            deductor.ResponsiblePersons.Address4 = Common.ConvertToString(reader["RPADDRESS4"]);
            deductor.ResponsiblePersons.Address5 = Common.ConvertToString(reader["RPADDRESS5"]);
            deductor.ResponsiblePersons.StateID = Common.ConvertToInt(reader["RPSTATEID"]);
            deductor.ResponsiblePersons.PinCode = Common.ConvertToString(reader["RPPINCODE"]);
            deductor.ResponsiblePersons.STDCode = Common.ConvertToString(reader["RPSTDCODE"]);
            deductor.ResponsiblePersons.PhoneNumber = Common.ConvertToString(reader["RPPHONENO"]);
            deductor.ResponsiblePersons.EmailAddress = Common.ConvertToString(reader["RPEMAILADDRESS"]);
            deductor.ResponsiblePersons.MobileNumber = Common.ConvertToString(reader["RPMOBILENO"]);

            return deductor;
        }
        /// <summary>
        /// To Get the Added/Updated DDO Detail Record List from the Reader in Correction DDO
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected List<eReturnDDOTDF24G> GetCorrDDOTransactionDetAddedRecfrmReader(DbDataReader reader)
        {
            // Pairs with GetCorrDDOAddedRec and returns null for a null reader, otherwise a list
            // that may be empty. The paging and the filtering of updated or deleted serial numbers
            // happen in the query that produced the reader, not here.
            List<eReturnDDOTDF24G> added_traDet = null;

            if (reader != null)
            {
                added_traDet = new List<eReturnDDOTDF24G>();

                if (reader != null)
                {
                    while (reader.Read())
                    {
                        added_traDet.Add(GetCorrDDOAddedRec(reader));
                    }
                }
            }

            return added_traDet;
        }
        /// <summary>
        /// To Get the Added/Edited DDO Detail Record from the Reader in Correction DDO
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected eReturnDDOTDF24G GetCorrDDOAddedRec(DbDataReader reader)
        {
            // Maps a staged DDO row for the added or updated listing. Compared with
            // GetDeductorFromReader, it also reads DEDUCTORID and CORRECTIONSTATUS, stores the
            // totals in TotalDeducted and TotalRemitted, and turns the form type text into a
            // numeric FormId.
            eReturnDDOTDF24G added_traDet = null;

            added_traDet = new eReturnDDOTDF24G();

            added_traDet.DeductorId = Common.ConvertToInt(reader["DEDUCTORID"].ToString());
            added_traDet.TAN = reader["TAN"].ToString();
            added_traDet.DeductorName = reader["DEDUCTORNAME"].ToString();
            // FormType text is upper-cased and matched in order: 24Q gives 1, 26Q gives 2, 27Q
            // gives 3 and 27EQ gives 4. Any other text, including an empty value from NULL, gives
            // -1. For example, "27eq" becomes "27EQ" and maps to 4, while " 26Q" with a leading
            // space is not trimmed and maps to -1. ToUpper uses the current culture.
            added_traDet.FormId = reader["FORMTYPE"].ToString().ToUpper() == "24Q" ? 1 : reader["FORMTYPE"].ToString().ToUpper() == "26Q" ? 2 : reader["FORMTYPE"].ToString().ToUpper() == "27Q" ? 3 : reader["FORMTYPE"].ToString().ToUpper() == "27EQ" ? 4 : -1;
            added_traDet.TotalDeducted = Common.ConvertToInt(reader["TOTALTDSTCSAMTDEDUCTED"].ToString());
            // As in GetDeductorFromReader, a NULL remitted amount becomes an empty string, and
            // parsing that throws FormatException.
            added_traDet.TotalRemitted = Convert.ToDouble(reader["TOTALTDSTCSAMTREMITTED"].ToString());
            added_traDet.TDSerialNo = Common.ConvertToInt(reader["TDSERIALNO"].ToString());
            added_traDet.Address1 = reader["ADDRESS1"].ToString();
            added_traDet.Address2 = reader["ADDRESS2"].ToString();
            added_traDet.Address3 = reader["ADDRESS3"].ToString();
            added_traDet.Address4 = reader["ADDRESS4"].ToString();
            added_traDet.Address5 = reader["ADDRESS5"].ToString();
            added_traDet.StateID = Common.ConvertToInt(reader["STATEID"].ToString());
            added_traDet.PinCode = Convert.ToString(reader["PINCODE"]);
            added_traDet.EmailAddress = Convert.ToString(reader["EMAILADDRESS"]);
            added_traDet.GovtAddDDORegnNo = Convert.ToString(reader["GOVTADDDDOREGNNO"]);
            added_traDet.GovtAddDDOCode = Convert.ToString(reader["GOVTADDDDOCODE"]).ToString();
            // This column is what separates added, updated and deleted staged rows for the caller;
            // the value is cast without validation.
            added_traDet.CorrectionStatus = (CorrectionStatusF24G)Common.ConvertToInt(reader["CORRECTIONSTATUS"]);
            return added_traDet;
        }
        /// <summary>
        /// To Get the Detail Record from the Reader in Correction DDO
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected eReturnDDOTDF24G GetCorrDDOTrasactionDetRec(DbDataReader reader)
        {
            // Column for column, this reads the same fields as GetCorrDDOAddedRec, including the
            // FormId mapping and the status cast. The two are separate methods, so a column change
            // made in one is not picked up by the other.
            eReturnDDOTDF24G added_traDet = null;

            added_traDet = new eReturnDDOTDF24G();

            added_traDet.DeductorId = Common.ConvertToInt(reader["DEDUCTORID"].ToString());
            added_traDet.TAN = reader["TAN"].ToString();
            added_traDet.DeductorName = reader["DEDUCTORNAME"].ToString();
            // Same form-type mapping as GetCorrDDOAddedRec: 24Q, 26Q, 27Q and 27EQ give 1 to 4,
            // and anything else gives -1.
            added_traDet.FormId = reader["FORMTYPE"].ToString().ToUpper() == "24Q" ? 1 : reader["FORMTYPE"].ToString().ToUpper() == "26Q" ? 2 : reader["FORMTYPE"].ToString().ToUpper() == "27Q" ? 3 : reader["FORMTYPE"].ToString().ToUpper() == "27EQ" ? 4 : -1;
            added_traDet.TotalDeducted = Common.ConvertToInt(reader["TOTALTDSTCSAMTDEDUCTED"].ToString());
            added_traDet.TotalRemitted = Convert.ToDouble(reader["TOTALTDSTCSAMTREMITTED"].ToString());
            added_traDet.TDSerialNo = Common.ConvertToInt(reader["TDSERIALNO"].ToString());
            added_traDet.Address1 = reader["ADDRESS1"].ToString();
            added_traDet.Address2 = reader["ADDRESS2"].ToString();
            added_traDet.Address3 = reader["ADDRESS3"].ToString();
            added_traDet.Address4 = reader["ADDRESS4"].ToString();
            added_traDet.Address5 = reader["ADDRESS5"].ToString();
            added_traDet.StateID = Common.ConvertToInt(reader["STATEID"].ToString());
            added_traDet.PinCode = Convert.ToString(reader["PINCODE"]);
            added_traDet.EmailAddress = Convert.ToString(reader["EMAILADDRESS"]);
            added_traDet.GovtAddDDORegnNo = Convert.ToString(reader["GOVTADDDDOREGNNO"]);
            added_traDet.GovtAddDDOCode = Convert.ToString(reader["GOVTADDDDOCODE"]).ToString();
            added_traDet.CorrectionStatus = (CorrectionStatusF24G)Common.ConvertToInt(reader["CORRECTIONSTATUS"]);
            return added_traDet;
        }

        /// <summary>
        /// To Get the Added/Updated DDO Detail Record from the Reader in Correction DDO
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected eReturnDDOTDF24G GetCorrF24GTransactionDetailsFrmReader(DbDataReader reader)
        {
            // Builds the fuller DDO record used when listing correction transaction details. It
            // adds BRANCHID, MONTHID and the filler columns, and keeps the form type as text
            // rather than mapping it to FormId. The totals go to TotalTdsTcsAmtDeducted and
            // TotalTdsTcsAmtRemitted, as in GetDeductorFromReader.
            eReturnDDOTDF24G added_traDet = new eReturnDDOTDF24G();
            added_traDet.BranchId = Common.ConvertToInt(reader["BRANCHID"].ToString());
            added_traDet.MonthId = Common.ConvertToInt(reader["MONTHID"].ToString());
            added_traDet.DeductorId = Common.ConvertToInt(reader["DEDUCTORID"].ToString());
            added_traDet.TAN = reader["TAN"].ToString();
            added_traDet.DeductorName = reader["DEDUCTORNAME"].ToString();
            added_traDet.TotalTdsTcsAmtDeducted = Common.ConvertToInt(reader["TOTALTDSTCSAMTDEDUCTED"].ToString());
            added_traDet.TotalTdsTcsAmtRemitted = Convert.ToDouble(reader["TOTALTDSTCSAMTREMITTED"].ToString());
            added_traDet.Address1 = Convert.ToString(reader["ADDRESS1"]);
            added_traDet.Address2 = Convert.ToString(reader["ADDRESS2"]);
            added_traDet.Address3 = Convert.ToString(reader["ADDRESS3"]);
            added_traDet.Address4 = Convert.ToString(reader["ADDRESS4"]);
            added_traDet.Address5 = Convert.ToString(reader["ADDRESS5"]);
            // Convert.ToInt32 on DBNull throws InvalidCastException, so STATEID must be non-null
            // in this result set even though other mappers read it through Common.ConvertToInt.
            added_traDet.StateID = Convert.ToInt32(reader["STATEID"]);
            added_traDet.PinCode = Convert.ToString(reader["PINCODE"]);
            added_traDet.GovtAddDDOCode = Convert.ToString(reader["GOVTADDDDOCODE"]);
            added_traDet.GovtAddDDORegnNo = Convert.ToString(reader["GOVTADDDDOREGNNO"]);            
            added_traDet.EmailAddress = Convert.ToString(reader["EMAILADDRESS"]);
            added_traDet.FormType = Convert.ToString(reader["FORMTYPE"]);
            added_traDet.Filler8 = Convert.ToString(reader["FILLER8"]);
            added_traDet.Filler11 = Convert.ToString(reader["FILLER11"]);
            added_traDet.Filler12 = Convert.ToString(reader["FORMTYPE"]);
            // The correction status is kept as its text form, for example "2", rather than cast to
            // CorrectionStatusF24G as the other DDO mappers do.
            added_traDet.RevisionMode = Convert.ToString(reader["CORRECTIONSTATUS"]);
            return added_traDet;
        }
        /// <summary>
        /// To Get the Added/Updated DDO Detail Record List from the Reader in Correction DDO
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected List<eReturnDDOTDF24G> GetCorrTrnasactionDetailsFrmDataReader(DbDataReader reader)
        {
            // Returns null only for a null reader. Otherwise it returns one record per row from
            // GetCorrF24GTransactionDetailsFrmReader, and an empty list when the query matched
            // nothing.
            List<eReturnDDOTDF24G> added_traDet = null;
                if (reader != null)
            {
                added_traDet = new List<eReturnDDOTDF24G>();
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        added_traDet.Add(GetCorrF24GTransactionDetailsFrmReader(reader));
                    }
                }
            }
            return added_traDet;
        }
        /// <summary>
        /// To Get the Correction eReturn Batch Header F24G from the Reader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected eReturnBatchHeaderF24G GetCorrectioneReturnBathchHeaderFromReaderF24G(DbDataReader reader)
        {
            // Reads the correction batch header, the responsible person and the per-form totals
            // from one result set. A null reader gives null. A reader with no rows gives a header
            // with default field values and an empty ResponsiblePerson.
            eReturnBatchHeaderF24G batchHeader = null;

            if (reader != null)
            {
                batchHeader = new eReturnBatchHeaderF24G();
                // The single ResponsiblePerson is attached before the loop, so each row writes
                // into the same object, just as it does into the header.
                ResponsiblePerson ResponsiblePerson = new ResponsiblePerson();
                batchHeader.ResponsiblePersons = ResponsiblePerson;

                // Every row overwrites the same header, so with several rows only the last row's
                // values survive. The query is expected to return one row per statement.
                while (reader.Read())
                {
                    // This method reads columns with Convert.ToInt32 throughout. Each numeric
                    // column must therefore be non-null, or the call throws InvalidCastException,
                    // with GovtAddStateID as the one guarded exception.
                    batchHeader.DeductorID = Convert.ToInt32(reader["DeductorID"]);
                    batchHeader.DeductorName = reader["DeductorName"].ToString();
                    batchHeader.Address1 = reader["DAddress1"].ToString();
                    batchHeader.Address2 = reader["DAddress2"].ToString();
                    batchHeader.Address3 = reader["DAddress3"].ToString();
                    batchHeader.Address4 = reader["DAddress4"].ToString();
                    batchHeader.Address5 = reader["DAddress5"].ToString();
                    batchHeader.StateID = Convert.ToInt32(reader["DStateID"]);
                    batchHeader.FinancialYear = Convert.ToInt32(reader["FinancialYear"]);
                    batchHeader.PinCode = Convert.ToString(reader["DPinCode"]);
                    batchHeader.EmailAddress = Convert.ToString(reader["DEmailAddress"]);
                    batchHeader.STDCode = Convert.ToString(reader["DSTDCode"]);
                    batchHeader.PhoneNumber = Convert.ToString(reader["DPhoneNumber"]);
                    // Convert.ToInt16 throws OverflowException for values outside -32768 to 32767.
                    batchHeader.StatusID = Convert.ToInt16(reader["StatusID"]);
                    batchHeader.NumberOfTransactionsCount = Convert.ToInt32(reader["TRANSACTIONSCOUNT"]);
                    // If the column arrives as a decimal or double, Convert.ToInt32 rounds half to
                    // even, so 12.5 becomes 12 and 13.5 becomes 14. The same applies to each
                    // per-form total below.
                    batchHeader.TotalAmountOfTaxDeducted = Convert.ToInt32(reader["TOTDEDUCTED"]);
                    batchHeader.GovtAddMainMinistry = Convert.ToInt32(reader["GOVTADDMAINMINISTRY"]);
                    batchHeader.GovtAddMinistry = Convert.ToInt32(reader["GOVTADDMINISTRY"]);
                    batchHeader.GovtAddOtherName = Convert.ToString(reader["GOVTADDOTHERNAME"]);
                    // A NULL GovtAddStateID is replaced by -1 before conversion. For example, a
                    // non-government deductor row with no state yields -1, not an exception.
                    batchHeader.GovtAddStateID = Convert.ToInt32(reader["GovtAddStateID"] != DBNull.Value ? reader["GovtAddStateID"] : -1);
                    batchHeader.GovtAddAIN = Convert.ToString(reader["GOVTADDAIN"]);
                    batchHeader.BranchID = Convert.ToInt32(reader["BranchID"]);
                    // This is an unboxing cast, not a conversion. It succeeds only when the boxed
                    // column value has exactly Quarter's underlying type, otherwise it throws
                    // InvalidCastException, and a NULL Quarter throws NullReferenceException.
                    batchHeader.Quarter = (Quarter)reader["Quarter"];

                    // The responsible person is tied to the same DeductorID as the header, read
                    // from the same column.
                    batchHeader.ResponsiblePersons.DeductorID = Convert.ToInt32(reader["DeductorID"]);
                    batchHeader.ResponsiblePersons.PersonName = Convert.ToString(reader["RPName"]);
                    batchHeader.ResponsiblePersons.Address1 = Convert.ToString(reader["RpAddress1"]);
                    batchHeader.ResponsiblePersons.Address2 = Convert.ToString(reader["RPAddress2"]);
                    batchHeader.ResponsiblePersons.Address3 = Convert.ToString(reader["RPAddress3"]);
                    batchHeader.ResponsiblePersons.Address4 = Convert.ToString(reader["RPAddress4"]);
                    batchHeader.ResponsiblePersons.Address5 = Convert.ToString(reader["RPAddress5"]);
                    batchHeader.ResponsiblePersons.PinCode = Convert.ToString(reader["RPPinCode"]);
                    batchHeader.ResponsiblePersons.StateID = Convert.ToInt32(reader["RPStateID"]);
                    batchHeader.ResponsiblePersons.STDCode = Convert.ToString(reader["RPStdCode"]);
                    batchHeader.ResponsiblePersons.PhoneNumber = Convert.ToString(reader["RPPhoneNumber"]);
                    batchHeader.ResponsiblePersons.Designation = Convert.ToString(reader["RPDesignation"]);
                    batchHeader.ResponsiblePersons.EmailAddress = Convert.ToString(reader["RPEmailAddress"]);
                    batchHeader.ResponsiblePersons.MobileNumber = Convert.ToString(reader["RPMobileNumber"]);

                    // The four forms 24Q, 26Q, 27Q and 27EQ each contribute a transaction count, a
                    // deducted total and a remitted total. The query must supply all twelve
                    // columns even when a form has no rows, for example as zeros.
                    batchHeader.Form24QDDOTransactionsCount = Convert.ToInt32(reader["F24QCOUNT"]);
                    batchHeader.TotTaxDeductdOrCollectdAmtForm24Q = Convert.ToInt32(reader["F24QTOTDED"]);
                    batchHeader.TotTaxRemittedAmtForm24Q = Convert.ToInt32(reader["F24QTOTREM"]);
                    batchHeader.Form26QDDOTransactionsCount = Convert.ToInt32(reader["F26QCOUNT"]);
                    batchHeader.TotTaxDeductdOrCollectdAmtForm26Q = Convert.ToInt32(reader["F26QTOTDED"]);
                    batchHeader.TotTaxRemittedAmtForm26Q = Convert.ToInt32(reader["F26QTOTREM"]);
                    batchHeader.Form27QDDOTransactionsCount = Convert.ToInt32(reader["F27QCOUNT"]);
                    batchHeader.TotTaxDeductdOrCollectdAmtForm27Q = Convert.ToInt32(reader["F27QTOTDED"]);
                    batchHeader.TotTaxRemittedAmtForm27Q = Convert.ToInt32(reader["F27QTOTREM"]);
                    batchHeader.Form27EQDDOTransactionsCount = Convert.ToInt32(reader["F27EQCOUNT"]);
                    batchHeader.TotTaxDeductdOrCollectdAmtForm27EQ = Convert.ToInt32(reader["F27EQTOTDED"]);
                    batchHeader.TotTaxRemittedAmtForm27EQ = Convert.ToInt32(reader["F27EQTOTREM"]);
                    // The distinct DDO TAN count is stored as text, unlike the other counts, so it
                    // is not range-checked here.
                    batchHeader.CountOfDistinctDDOTAN = Convert.ToString(reader["DDOCOUNT"]);
                    batchHeader.TotalAmountOfTaxRemitted = Convert.ToInt32(reader["TOTREM"]);
                                    
                    // The counts of added, updated and deleted DDO records summarise the staged
                    // correction changes for the header.
                    batchHeader.CountOfDDORecordsAdded = Convert.ToInt32(reader["DDOADD"]);
                    batchHeader.CountOfDDORecordsUpdated = Convert.ToInt32(reader["DDOUPDATE"]);
                    batchHeader.CountOfDDORecoredDeleted = Convert.ToInt32(reader["DDODELETE"]);
                }
            }
            // Null only when no reader was supplied; otherwise a header object is always returned,
            // even with no rows read.
            return batchHeader;
        }
        
        /// <summary>
        /// Builds the statement summary list through GetTDCorrectionSummaryFromReader, not
        /// GetCorrectionSummaryFromReader. A subclass must override that method to change how list
        /// rows are mapped. A null reader gives null and no rows give an empty list.
        /// </summary>
        protected List<CorrectionSummaryF24G> GetCorrectionSummaryListFromReader(DbDataReader reader)
        {
            List<CorrectionSummaryF24G> corrStatementF24Glist = null;

            if (reader != null)
            {
                corrStatementF24Glist = new List<CorrectionSummaryF24G>();

                while (reader.Read())
                {
                    corrStatementF24Glist.Add(GetTDCorrectionSummaryFromReader(reader));
                }
            }

            return corrStatementF24Glist;
        }
        /// <summary>
        /// To Get the Statement List from the Reader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected virtual CorrectionSummaryF24G GetTDCorrectionSummaryFromReader(DbDataReader reader)
        {
            // Virtual per-row mapper used by the list builder above. It reads SERIALNO,
            // TRANSACTIONTYPE and STATUS from the current row only.
            CorrectionSummaryF24G statement = new CorrectionSummaryF24G();

            statement.SerialNo = Common.ConvertToInt(reader["SERIALNO"]);
            statement.TransactionType = Common.ConvertToString(reader["TRANSACTIONTYPE"]);

            // STATUS is cast to the enum without validation, so unknown numbers pass through as
            // undefined enum values.
            statement.CorrectionStatus = (CorrectionStatusF24G)Common.ConvertToInt(reader["STATUS"]);

            return statement;
        }
        #endregion non-Q
        #endregion
    }
}
