using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Data Access Object for Acknowledgement Detail object
    /// </summary>
    public abstract class AcknowledgementDAO
    {
        /// <summary>
        /// Function used to Save Acknowledgement Details
        /// </summary>
        /// <param name="acknowledgementDetail"></param>
        /// <returns></returns>
        public abstract int SaveAcknowledgementDetail(Acknowledgement acknowledgementDetail);

        /// <summary>
        /// Function used to Save Acknowledgement Details for a financial year
        /// </summary>
        /// <param name="acknowledgementDetail"></param>
        /// <param name="finYear"></param>
        /// <returns></returns>
        public abstract int SaveAcknowledgementDetail(Acknowledgement acknowledgementDetail, int finYear);

        /// <summary>
        /// Function used to Get Acknowledgement Details
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <returns>List of Acknowledgement</returns>
        public abstract List<Acknowledgement> GetAcknowledgementDetails(int branchID, int formID);

        /// <summary>
        /// Function used to Get ReviseAcknowledgement Nos
        /// </summary>
        /// <param name="ackID"></param>
        /// <returns>List of ReviseAcknowledgement</returns>
        public abstract List<AcknowledgementDetails> GetRevAcknowledgementDetails(int ackID);

        /// <summary>
        /// Function used to Save Revised Acknowledgement Details
        /// </summary>
        /// <param name="revAcknowledgementDetail"></param>
        /// <returns></returns>
        public abstract int SaveRevAcknowledgementDetail(AcknowledgementDetails revAcknowledgementDetail);

        /// <summary>
        /// Function used to Delete Revised Acknowledgement Details
        /// </summary>
        /// <param name="ackID"></param>
        /// <returns></returns>
        public abstract bool DeleteRevAcknowledgementDetail(int ackID);

        /// <summary>
        /// Function used to Get Revised Acknowledgement Detail
        /// </summary>
        /// <param name="revAckID"></param>
        /// <returns></returns>
        public abstract AcknowledgementDetails GetRevisedAcknowledgementDetail(int revAckID);

        /// <summary>
        /// Function used to Get the latest Acknowledgement No
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public abstract DataTable GetLatestAckno(int branchID, int formID, int quarter);

        /// <summary>
        /// Function used to Get Acknowledgement
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public abstract Acknowledgement GetAcknowlegment(int branchID, int formID, int quarter);

        /// <summary>
        /// Function to update Original Receipt Number
        /// </summary>
        /// <param name="ackID"></param>
        /// <param name="orgnum"></param>
        public abstract void UpdateAcknowledgementDetail(int ackID, string orgnum);

        /// <summary>
        /// Function to check whether the Acknowledgement exists
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="orgAckNo"></param>
        /// <returns></returns>
        public abstract bool CheckAckExist(int branchID, string orgAckNo);

        /// <summary>
        /// Function to update Receipt Number and PRN
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="receiptNo"></param>
        /// <param name="prn"></param>
        /// <returns></returns>
        public abstract bool UpdateAcknowledgementDetail(int branchID, int formID, int quarter, string receiptNo, string prn);

        /// <summary>
        /// Function to get Acknowledgement Detail
        /// </summary>
        /// <param name="branchID"></param>
        /// <returns></returns>
        public abstract DataTable GetAcknowledgementDetail(int branchID);


        /// <summary>
        /// Function is used to Checks the QueueID is exist or not
        /// </summary>        
        /// <returns></returns>
        public abstract bool IsQueueIDExist(int branchID, int formID, int quarter, string queueID, int finYear);

        /// <summary>
        /// Function to check duplicate Revised Receipt Number
        /// </summary>
        /// <param name="revAcknowledgementDetail"></param>
        /// <returns></returns>
        public abstract DataTable CheckDuplicateRevRRNo(AcknowledgementDetails revAcknowledgementDetail);

        /// <summary>
        /// Function to get records where Receipt Number is not set
        /// </summary>
        /// <param name="branchID"></param>
        /// <returns></returns>
        public abstract DataTable GetRRNoNotSetRecords(int branchID);

        /// <summary>
        /// Function to checking duplicate receipt number
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="receiptNo"></param>
        /// <returns></returns>
        public abstract DataTable CheckDuplicateReceiptNo(int branchID, int formID, int quarter, string receiptNo);

        /// <summary>
        /// Function to get existing Acknowledgement Nos
        /// </summary>
        /// <param name="branchCodes"></param>
        /// <returns></returns>
        public abstract DataTable GetExistingAckNo(string branchCodes);

        /// <summary>
        /// Function to update existing Acknowledgement Nos
        /// </summary>
        /// <param name="srcTable"></param>
        /// <param name="destTable"></param>
        /// <returns></returns>
        public abstract bool UpdateExistingAckNo(DataTable srcTable, DataTable destTable);

        /// <summary>
        /// Returns a map keyed by ORGNUM, with the BRANCHID as the value, as built by GetAckNo.
        /// Callers get a single branch for each acknowledgement number, even when the same number
        /// appears on several rows.
        /// </summary>
        public abstract Dictionary<string, string> GetAllAckNo(int RecordType);

        /// <summary>
        /// Returns a map keyed by BRANCHID, with the ISVALID value as a string, as built by
        /// GetIsValidAckNo. Each branch keeps only the first row the query returns for it.
        /// </summary>
        public abstract Dictionary<string, string> GetAllIsValidAckNo();

        /// <summary>
        /// Function to get branches with valid eReturn
        /// </summary>
        /// <param name="Branch_Codes"></param>
        /// <param name="Form_Id"></param>
        /// <param name="Quarter"></param>
        /// <returns></returns>
        public abstract DataTable GetBranchesWithValidEreturn(string Branch_Codes, int Form_Id, int Quarter);

        /// <summary>
        /// function to get the duplicate acknolegment with same acknowledgement no.
        /// </summary>
        /// <param name="ackNo"></param>
        /// <param name="currBranchid"></param>
        /// <param name="formID"></param>
        /// <returns></returns>
        public abstract DataTable GetDuplicateAckno(string ackNo, int currBranchid, int formID);
        #region protected

        /// <summary>
        /// Function used to get Acknowledgement details from the data reader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected List<Acknowledgement> GetAcknoledgementsDetailFromReader(DbDataReader reader)
        {
            // An empty list is returned when the reader is null or has no rows, so callers never
            // have to check for null.
            List<Acknowledgement> branchSumm = new List<Acknowledgement>();
            if (reader != null)
            {
                // The loop advances the reader through every row. The reader is spent afterwards,
                // and closing it is left to the caller.
                while (reader.Read())
                {
                    branchSumm.Add(GetAcknoledgementDetailFromReader(reader));
                }
            }
            return branchSumm;
        }

        /// <summary>
        /// Function used to get Acknowledgement details from the data reader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected virtual Acknowledgement GetAcknoledgementDetailFromReader(DbDataReader reader)
        {
            // The column names must match the result set of the calling procedure exactly. A
            // missing column throws IndexOutOfRangeException here.
            Acknowledgement ack = new Acknowledgement
            {
                AckID = Convert.ToInt32(reader["ACKID"]),
                RRNO = Convert.ToString(reader["ORGNUM"]),
                ReceiptNo = Convert.ToString(reader["RECEIPTNO"]),
                RRDate = Framework.Common.ConvertToDateTime(reader["ORGFILEDDATE"]),
                QuarterID = Framework.Common.ConvertToInt(reader["QUARTER"]),
                EReturnGeneratedDate = Framework.Common.ConvertToDateTime(reader["ERETURNGENDATE"]),
                IsValid = Framework.Common.ConvertToBoolean(reader["ISVALID"]),
                IsUploaded = Framework.Common.ConvertToBoolean(reader["ISUPLOADED"]),
                IsNillReturn = Framework.Common.ConvertToBoolean(reader["ISNILLRETURN"]),
                IsRequestActive = Convert.ToBoolean(reader["ISREQACTIVE"])
            };
            // ISREQACTIVE goes through Convert.ToBoolean rather than the Framework helper, so a
            // DBNull in that column throws instead of falling back to a default. ACKID goes
            // through Convert.ToInt32 and has the same behaviour.
            return ack;
        }

        /// <summary>
        /// Function used to get ReviseAcknowledgement details from the data reader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected List<AcknowledgementDetails> GetRevAcknoDetailFromReader(DbDataReader reader)
        {
            // Same contract as GetAcknoledgementsDetailFromReader: a null or empty reader gives an
            // empty list, never null.
            List<AcknowledgementDetails> branchSumm = new List<AcknowledgementDetails>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    branchSumm.Add(GetRevAckDetailFromReader(reader));
                }
            }
            return branchSumm;
        }

        /// <summary>
        /// Function used to get Revised Acknowledgement details from the data reader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected virtual AcknowledgementDetails GetRevAckDetailFromReader(DbDataReader reader)
        {
            // ACKNOREVID and ACKID use Convert.ToInt32, so a DBNull in either column throws.
            // REVNUM becomes an empty string when it is DBNull.
            AcknowledgementDetails ack = new AcknowledgementDetails
            {
                RevAckID = Convert.ToInt32(reader["ACKNOREVID"]),
                AckID = Convert.ToInt32(reader["ACKID"]),
                RevRRNO = Convert.ToString(reader["REVNUM"]),
                RevRRDate = Framework.Common.ConvertToDateTime(reader["REVFILEDDATE"])
            };

            return ack;
        }

        /// <summary>
        /// This maps ORGNUM to BRANCHID. A null reader returns an empty dictionary.
        /// </summary>
        protected virtual Dictionary<string, string> GetAckNo(DbDataReader reader)
        {
            Dictionary<string, string> branchSumm = new Dictionary<string, string>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    // When the same ORGNUM appears on several rows, the first row's branch wins
                    // and later rows are skipped instead of throwing on a duplicate key. For
                    // example, rows (A1, 5) then (A1, 9) give {A1: "5"}. A DBNull ORGNUM becomes
                    // the empty-string key.
                    if (!branchSumm.ContainsKey(Convert.ToString(reader["ORGNUM"])))
                        branchSumm.Add(Convert.ToString(reader["ORGNUM"]), Convert.ToString(reader["BRANCHID"]));
                }
            }
            return branchSumm;
        }

        /// <summary>
        /// This maps BRANCHID to ISVALID, both kept as strings. A null reader returns an empty
        /// dictionary.
        /// </summary>
        protected virtual Dictionary<string, string> GetIsValidAckNo(DbDataReader reader)
        {
            Dictionary<string, string> branchSumm = new Dictionary<string, string>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    // The first row per branch decides its ISVALID value, so the order of rows
                    // from the procedure matters. Later rows for the same branch are ignored.
                    if (!branchSumm.ContainsKey(Convert.ToString(reader["BRANCHID"])))
                        branchSumm.Add(Convert.ToString(reader["BRANCHID"]), Convert.ToString(reader["ISVALID"]));
                }
            }
            return branchSumm;
        }
        #endregion protected
    }
}
