/*
 * Holds one row of error data (an ID, name, PAN, type, serial number, description, and branch and
 * parent branch codes), each exposed as a bare get/set property over its own field.
 */
using System;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Unlike ChapterVIADetails, this class has no Serializable attribute, so binary serialization
    /// of it, or of an object holding it, fails.
    /// </summary>
    public class Customization1ErrorList
    {
        #region Variables

        private int _ID;
        private string _Name;
        private string _PAN;
        private string _Type;
        private int _SrNo;
        private string _Description;
        private string _BranchCode;
        private string _ParentBranchCode;

        #endregion

        #region Public Properties

        /// <summary>
        /// Public names differ from the fields: ErrorID wraps _ID, and SerialNo below wraps _SrNo.
        /// </summary>
        public int ErrorID
        {
            set { _ID = value; }
            get { return _ID; }
        }

        public string Name
        {
            set { _Name = value; }
            get { return _Name; }
        }

        public string PAN
        {
            set { _PAN = value; }
            get { return _PAN; }
        }

        public string Type
        {
            set { _Type = value; }
            get { return _Type; }
        }

        public int SerialNo
        {
            set { _SrNo = value; }
            get { return _SrNo; }
        }

        public string Description
        {
            set { _Description = value; }
            get { return _Description; }
        }

        public string BranchCode
        {
            set { _BranchCode = value; }
            get { return _BranchCode; }
        }

        public string ParentBranchCode
        {
            set { _ParentBranchCode = value; }
            get { return _ParentBranchCode; }
        }        

        #endregion
    }
}
