/*
 * Describes one validation error tied to a position in input data: row number, several column
 * identifiers, description, detail, branch code, account number and a critical flag. Every member
 * is a plain property over a private field, and none is derived from another.
 */
using System;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Marks instances for serializers that require the attribute, such as BinaryFormatter; every
    /// field is an int, string or bool, so all of them are serialized.
    /// </summary>
    [Serializable()]
    public class ErrorList
    {

        private int _errroid;

        public int ErrorID
        {
            get { return _errroid; }
            set { _errroid = value; }
        }

        private int _rowno;

        public int RowNo
        {
            get { return _rowno; }
            set { _rowno = value; }
        }

        /// <summary>
        /// ColumnID, ColumnNo (a string) and Column are three independent column fields; setting
        /// one leaves the others unchanged.
        /// </summary>
        private int _colid;

        public int ColumnID
        {
            get { return _colid; }
            set { _colid = value; }
        }

        private string _colname;

        public string ColName
        {
            get { return _colname; }
            set { _colname = value; }
        }

        private string _desc;

        public string Description
        {
            get { return _desc; }
            set { _desc = value; }
        }

        private string _ColumnNo;

        public string ColumnNo
        {
            get { return _ColumnNo; }
            set { _ColumnNo = value; }
        }

        private int _Column;

        public int Column
        {
            get { return _Column; }
            set { _Column = value; }
        }

        private string _BranchCode;

        public string BranchCode
        {
            get { return _BranchCode; }
            set { _BranchCode = value; }
        }

        private string _AccountNo;

        public string AccountNo
        {
            get { return _AccountNo; }
            set { _AccountNo = value; }
        }

        /// <summary>
        /// Defaults to false, so an error is non-critical unless a caller sets this.
        /// </summary>
        private bool _HasCriticalError;

        public bool HasCriticalError
        {
            get { return _HasCriticalError; }
            set { _HasCriticalError = value; }
        }

        /// <summary>
        /// Kept separately from RowNo; nothing here relates the two numbers.
        /// </summary>
        private int _errrorlistrowno;

        public int ErrorListRowNo
        {
            get { return _errrorlistrowno; }
            set { _errrorlistrowno = value; }
        }

        private string _detail;

        public string Detail
        {
            get { return _detail; }
            set { _detail = value; }
        }
    }
}
