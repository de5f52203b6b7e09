/*
 * Builds the file-header record of an e-return as one caret-delimited text line. Properties hold
 * the header values, except RecordType and UploadedBy, which are fixed constants with no setter.
 * ToString writes 14 fields in a fixed order, each preceded by the delimiter. HashValue, FinYear,
 * FiledDate and eBatchHeaders are held on the object but never written into that line. BatchCount
 * is not derived from eBatchHeaders, so the caller must set both to agree.
 */
using System.Collections.Generic;
using Jalsano.Framework;
using System.Text;

namespace Jalsano.TDS.BusinessObjects.EReturn
{
    public class eReturnFileHeaderF24G
    {
        /// <summary>
        /// The delimiter comes before every field, so the line starts with "^" and has no trailing
        /// caret; 14 fields produce 14 carets.
        /// </summary>
        string delimiter = "^";

        #region Properties

        /// <summary>
        /// Logic to be set to 'FH'
        /// </summary>
        public string RecordType
        {
            // Constant, so every line this class writes is tagged "FH" whatever the caller sets
            // elsewhere.
            get { return "FH"; }
        }
        public string Filetype
        {
            get { return fileType; }
            set { fileType = value; }
        }
        public string FileCreatedDate
        {
            get { return fileCreatedDate; }
            set { fileCreatedDate = value; }
        }
        public string TypeOfStatement
        {
            get { return typeOfStatement; }
            set { typeOfStatement = value; }
        }
        public string UploadedBy
        {
            // Constant value written as the fifth field; there is no setter to change it.
            get { return "D"; }
        }
        public string AINno
        {
            get { return ainNo; }
            set { ainNo = value; }
        }
        /// <summary>
        /// Batch Count per file
        /// </summary>
        public int BatchCount
        {
            get { return batchCount; }
            set { batchCount = value; }
        }
        public string FHRecordHash
        {
            get { return fhRecordHash; }
            set { fhRecordHash = value; }
        }
        public string FUVVersion
        {
            get { return fuvVersion; }
            set { fuvVersion = value; }
        }
        public string FVUFileLevelHASH
        {
            get { return fvuFileLevelHash; }
            set { fvuFileLevelHash = value; }
        }
        public string SamVersion
        {
            get { return samVersion; }
            set { samVersion = value; }
        }
        public string SamFileLevelHASH
        {
            get { return samFileLevelHash; }
            set { samFileLevelHash = value; }
        }
        public string ScmVersion
        {
            get { return scmVersion; }
            set { scmVersion = value; }
        }
        public string SCMFileLevelHASH
        {
            get { return scmFileLevelHash; }
            set { scmFileLevelHash = value; }
        }
        public string HashValue
        {
            get { return hashValue; }
            set { hashValue = value; }
        }
        public int FinYear
        {
            get { return finYear; }
            set { finYear = value; }
        }
        public string FiledDate
        {
            get { return filedDate; }
            set { filedDate = value; }
        }
        #endregion

        #region Other properties

        /// <summary>
        /// Held for the caller's use only; ToString ignores it, so the batch lines must be written
        /// separately.
        /// </summary>
        public List<eReturnBatchHeader> eBatchHeaders
        {
            get { return batchHeaders; }
            set { batchHeaders = value; }
        }
        #endregion
        
        /// <summary>
        /// Example: with BatchCount 1 and every hash and version field null, the line ends
        /// "^1^^^^^^^", because each of the seven trailing fields is empty but keeps its caret.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(delimiter);
            builder.Append(RecordType);
            builder.Append(delimiter);
            builder.Append(Filetype);
            builder.Append(delimiter);
            builder.Append(FileCreatedDate);
            builder.Append(delimiter);
            builder.Append(TypeOfStatement);
            builder.Append(delimiter);
            builder.Append(UploadedBy);
            builder.Append(delimiter);
            builder.Append(AINno);
            builder.Append(delimiter);
            builder.Append(BatchCount);
            builder.Append(delimiter);
            // Null optional fields become empty strings, so positions stay fixed and a missing
            // value shows as two adjacent carets.
            builder.Append(FHRecordHash == null ? string.Empty : FHRecordHash);
            builder.Append(delimiter);
            builder.Append(FUVVersion == null ? string.Empty : FUVVersion);
            builder.Append(delimiter);
            builder.Append(FVUFileLevelHASH == null ? string.Empty : FVUFileLevelHASH);
            builder.Append(delimiter);
            builder.Append(SamVersion == null ? string.Empty : SamVersion);
            builder.Append(delimiter);
            builder.Append(SamFileLevelHASH == null ? string.Empty : SamFileLevelHASH);
            builder.Append(delimiter);
            builder.Append(ScmVersion == null ? string.Empty : ScmVersion);
            builder.Append(delimiter);
            builder.Append(SCMFileLevelHASH == null ? string.Empty : SCMFileLevelHASH);
            return builder.ToString();
        }

        #region Variables

        string fileType;
        string fileCreatedDate;
        string typeOfStatement;
        string ainNo;
        int batchCount;
        string fhRecordHash;
        string fuvVersion;
        string fvuFileLevelHash;
        string samVersion;
        string samFileLevelHash;
        string scmVersion;
        string scmFileLevelHash;
        /// <summary>
        /// This field and the two after it are stored but not emitted by ToString.
        /// </summary>
        string hashValue;
        int finYear;
        string filedDate;
        List<eReturnBatchHeader> batchHeaders;

        #endregion

    }
}
