/*
 * Holds the values of one header record and renders them as a single '^'-delimited line. ToString
 * and the C1 property build the same 17-field string in the same order, starting with a leading
 * caret and the fixed RecordType and ending with no trailing caret. FinYear, FiledDate and
 * eBatchHeaders are stored but never written into that line. BatchCount is written as set rather
 * than counted from eBatchHeaders, so the caller must keep the two consistent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Jalsano.TDS.BusinessObjects.EReturn
{
    public class eReturnFileHeader
    {
        #region Variables

        /// <summary>
        /// Not const or readonly, but never reassigned in this class, so every rendered line uses
        /// '^'. Values are appended unescaped, so a '^' inside one, e.g. a TAN of 'A^B', splits it
        /// into two fields and shifts every later field by one.
        /// </summary>
        string Delimiter = "^";
        private string _filetype;
        private string _uploadtype;
        private string _filecreateddate;
        private int _filenumber;
        private string _uploadertype;
        private string _deductortan;
        private int _batchcount;
        private string _nameoftdspreparationtool;
        private string _recordHash;
        private string _fuvVersion;
        private string _fileHash;
        private string _scmVersion;
        private string _scmHash;
        private string _hashValue;
        private string _samVersion;
        private string _samHash;
        private Int32 _finYear;
        private string _filedDate;
        /// <summary>
        /// Null until assigned, and not used by ToString or C1.
        /// </summary>
        private List<eReturnBatchHeader> _ebatchHeaders;
        #endregion

        #region Public Properties

        /// <summary>
        /// A fixed value with no setter, so every rendered line starts with '^' followed by it.
        /// </summary>
        public string RecordType
        {
            get { return "FH"; }
        }
        public string Filetype
        {
            get { return _filetype; }
            set { _filetype = value; }
        }
        public string UploadType
        {
            get { return _uploadtype; }
            set { _uploadtype = value; }
        }
        public string FileCreatedDate
        {
            get { return _filecreateddate; }
            set { _filecreateddate = value; }
        }
        public int FileNumber
        {
            get { return _filenumber; }
            set { _filenumber = value; }
        }
        public string UploaderType
        {
            get { return _uploadertype; }
            set { _uploadertype = value; }
        }
        public string TAN
        {
            get { return _deductortan; }
            set { _deductortan = value; }
        }
        /// <summary>
        /// Set independently of eBatchHeaders; nothing here compares it with the list's Count.
        /// </summary>
        public int BatchCount
        {
            get { return _batchcount; }
            set { _batchcount = value; }
        }
        public string NameOfTDSPreparationTool
        {
            get { return _nameoftdspreparationtool; }
            set { _nameoftdspreparationtool = value; }
        }
        public string RecordHash
        {
            get { return _recordHash; }
            set { _recordHash = value; }
        }
        public string FUVVersion
        {
            get { return _fuvVersion; }
            set { _fuvVersion = value; }
        }
        public string FileHash
        {
            get { return _fileHash; }
            set { _fileHash = value; }
        }
        public string SamVersion
        {
            get { return _samVersion; }
            set { _samVersion = value; }
        }
        public string SamHash
        {
            get { return _samHash; }
            set { _samHash = value; }
        }
        public string ScmVersion
        {
            get { return _scmVersion; }
            set { _scmVersion = value; }
        }
        public string ScmHash
        {
            get { return _scmHash; }
            set { _scmHash = value; }
        }

        /// <summary>
        /// The last field of the rendered line, with nothing appended after it.
        /// </summary>
        public string HashValue
        {
            get { return _hashValue; }
            set { _hashValue = value; }
        }
        /// <summary>
        /// Stored only; neither ToString nor C1 emits it.
        /// </summary>
        public System.Int32 FinYear
        {
            get { return _finYear; }
            set { _finYear = value; }
        }
        public string FiledDate
        {
            get { return _filedDate; }
            set { _filedDate = value; }
        }
        public List<eReturnBatchHeader> eBatchHeaders
        {
            get { return _ebatchHeaders; }
            set { _ebatchHeaders = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Appends a caret before each of the 17 fields, so the output begins with '^' and ends
        /// with the HashValue text. Null strings add nothing between their carets, which keeps the
        /// field count fixed. Example: with all strings null and only FileNumber = 1 and BatchCount
        /// = 2 set, the result is '^FH^^^^1^^^2^^^^^^^^^', where the nine carets after the 2 stand
        /// for the nine empty fields from NameOfTDSPreparationTool to HashValue.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Delimiter);
            sb.Append(this.RecordType);
            sb.Append(Delimiter);
            sb.Append(this.Filetype);
            sb.Append(Delimiter);
            sb.Append(this.UploadType);
            sb.Append(Delimiter);
            sb.Append(this.FileCreatedDate);
            sb.Append(Delimiter);
            // Integers go through StringBuilder.Append(int), so an unset FileNumber or BatchCount
            // prints as 0 rather than as an empty field.
            sb.Append(this.FileNumber);
            sb.Append(Delimiter);
            sb.Append(this.UploaderType);
            sb.Append(Delimiter);
            // The explicit null checks give the same result as appending null directly, since
            // StringBuilder.Append(string) adds nothing for null; the unchecked string fields such
            // as Filetype behave the same way.
            sb.Append(this.TAN != null ? this.TAN : string.Empty);
            sb.Append(Delimiter);
            sb.Append(this.BatchCount);
            sb.Append(Delimiter);
            sb.Append(this.NameOfTDSPreparationTool);
            sb.Append(Delimiter);
            sb.Append(this.RecordHash != null ? this.RecordHash : string.Empty);
            sb.Append(Delimiter);
            sb.Append(this.FUVVersion != null ? this.FUVVersion : string.Empty);
            sb.Append(Delimiter);
            sb.Append(this.FileHash != null ? this.FileHash : string.Empty);
            sb.Append(Delimiter);
            sb.Append(this.SamVersion != null ? this.SamVersion : string.Empty);
            sb.Append(Delimiter);
            sb.Append(this.SamHash != null ? this.SamHash : string.Empty);
            sb.Append(Delimiter);
            sb.Append(this.ScmVersion != null ? this.ScmVersion : string.Empty);
            sb.Append(Delimiter);
            sb.Append(this.ScmHash != null ? this.ScmHash : string.Empty);
            sb.Append(Delimiter);
            sb.Append(this.HashValue != null ? this.HashValue : string.Empty);
            return sb.ToString();

        }

        /// <summary>
        /// Rebuilds, on every read, the exact string ToString returns, field by field. A change to
        /// the field list or order in one must be copied to the other, or the two outputs diverge.
        /// </summary>
        public string C1
        {

            get
            {
                // A new StringBuilder per read means each access allocates a fresh string; cache
                // the result if it is read repeatedly.
                StringBuilder sb = new StringBuilder();
                sb.Append(Delimiter);
                sb.Append(this.RecordType);
                sb.Append(Delimiter);
                sb.Append(this.Filetype);
                sb.Append(Delimiter);
                sb.Append(this.UploadType);
                sb.Append(Delimiter);
                sb.Append(this.FileCreatedDate);
                sb.Append(Delimiter);
                sb.Append(this.FileNumber);
                sb.Append(Delimiter);
                sb.Append(this.UploaderType);
                sb.Append(Delimiter);
                sb.Append(this.TAN != null ? this.TAN : string.Empty);
                sb.Append(Delimiter);
                sb.Append(this.BatchCount);
                sb.Append(Delimiter);
                sb.Append(this.NameOfTDSPreparationTool);
                sb.Append(Delimiter);
                sb.Append(this.RecordHash != null ? this.RecordHash : string.Empty);
                sb.Append(Delimiter);
                sb.Append(this.FUVVersion != null ? this.FUVVersion : string.Empty);
                sb.Append(Delimiter);
                sb.Append(this.FileHash != null ? this.FileHash : string.Empty);
                sb.Append(Delimiter);
                sb.Append(this.SamVersion != null ? this.SamVersion : string.Empty);
                sb.Append(Delimiter);
                sb.Append(this.SamHash != null ? this.SamHash : string.Empty);
                sb.Append(Delimiter);
                sb.Append(this.ScmVersion != null ? this.ScmVersion : string.Empty);
                sb.Append(Delimiter);
                sb.Append(this.ScmHash != null ? this.ScmHash : string.Empty);
                sb.Append(Delimiter);
                sb.Append(this.HashValue != null ? this.HashValue : string.Empty);
                return sb.ToString();

            }
        }

        #endregion
    }
}
