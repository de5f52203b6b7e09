/*
 * Holds salary breakdown lines for two groups, Section 10 and Section 16, each as a property bag
 * with a salary detail ID, its own line ID, a section ID and name, an amount and remarks.
 * Section10Details also carries a salary detail row number, and the two ReferenceNo classes add a
 * string reference number. All four are marked serializable and none computes or checks anything.
 */
using System;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// [Serializable] lets formatter-based serialization write the private fields by their field
    /// names, so renaming a field such as _SalaryDetailRowno changes the stored form even though
    /// the property name SalaryDetailRowNo stays the same.
    /// </summary>
    [Serializable]
    public class Section10Details
    {
        /// <summary>
        /// The row number is held separately from SalaryDetailID; nothing here links them, and both
        /// read 0 until set.
        /// </summary>
        int _SalaryDetailRowno;
        int _SalaryDetailID;
        int _Section10DetailsID;
        int _SalarySectionID;
        string _SalarySectionName;
        double _Amount;
        string _Remarks;

        public int SalaryDetailRowNo
        {
            get { return _SalaryDetailRowno; }
            set { _SalaryDetailRowno = value; }
        }
        public int SalaryDetailID
        {
            get { return _SalaryDetailID; }
            set { _SalaryDetailID = value; }
        }
        /// <summary>
        /// The property is named Section10DetailID while its field is _Section10DetailsID;
        /// serialized data uses the field name.
        /// </summary>
        public int Section10DetailID
        {
            get { return _Section10DetailsID; }
            set { _Section10DetailsID = value; }
        }
        public int SalarySectionID
        {
            get { return _SalarySectionID; }
            set { _SalarySectionID = value; }
        }
        public string SalarySectionName
        {
            get { return _SalarySectionName; }
            set { _SalarySectionName = value; }
        }
        public double Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }
        public string Remarks
        {
            get { return _Remarks; }
            set { _Remarks = value; }
        }
    }

    /// <summary>
    /// Same line shape as Section10Details, but keyed by a string reference number rather than a
    /// row number; ReferenceNO starts as null.
    /// </summary>
    [Serializable]
    public class Section10DetailsReferenceNo
    {
        string _ReferenceNO;

        int _SalaryDetailID;
        int _Section10DetailsID;
        int _SalarySectionID;
        string _SalarySectionName;
        double _Amount;
        string _Remarks;

        public string ReferenceNO
        {
            get { return _ReferenceNO; }
            set { _ReferenceNO = value; }
        }
        public int SalaryDetailID
        {
            get { return _SalaryDetailID; }
            set { _SalaryDetailID = value; }
        }
        public int Section10DetailID
        {
            get { return _Section10DetailsID; }
            set { _Section10DetailsID = value; }
        }
        public int SalarySectionID
        {
            get { return _SalarySectionID; }
            set { _SalarySectionID = value; }
        }
        public string SalarySectionName
        {
            get { return _SalarySectionName; }
            set { _SalarySectionName = value; }
        }
        public double Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }
        public string Remarks
        {
            get { return _Remarks; }
            set { _Remarks = value; }
        }
    }

    /// <summary>
    /// Section 16 counterpart of Section10Details, without the row number field.
    /// </summary>
    [Serializable]
    public class Section16Details
    {
        int _SalaryDetailID;
        int _Section16DetailsID;
        int _SalarySectionID;
        string _SalarySectionName;
        /// <summary>
        /// Amount is a double that defaults to 0, so an unset line and a line with a zero amount
        /// look the same.
        /// </summary>
        double _Amount;
        string _Remarks;

        public int SalaryDetailID
        {
            get { return _SalaryDetailID; }
            set { _SalaryDetailID = value; }
        }
        public int Section16DetailID
        {
            get { return _Section16DetailsID; }
            set { _Section16DetailsID = value; }
        }
        public int SalarySectionID
        {
            get { return _SalarySectionID; }
            set { _SalarySectionID = value; }
        }
        public string SalarySectionName
        {
            get { return _SalarySectionName; }
            set { _SalarySectionName = value; }
        }
        public double Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }
        public string Remarks
        {
            get { return _Remarks; }
            set { _Remarks = value; }
        }
    }

    /// <summary>
    /// Section 16 line keyed by a string reference number, mirroring Section10DetailsReferenceNo
    /// field for field.
    /// </summary>
    [Serializable]
    public class Section16DetailsReferenceNo
    {
        string _ReferenceNO;

        int _SalaryDetailID;
        int _Section16DetailsID;
        int _SalarySectionID;
        string _SalarySectionName;
        double _Amount;
        string _Remarks;

        public string ReferenceNO
        {
            get { return _ReferenceNO; }
            set { _ReferenceNO = value; }
        }
        public int SalaryDetailID
        {
            get { return _SalaryDetailID; }
            set { _SalaryDetailID = value; }
        }
        public int Section16DetailID
        {
            get { return _Section16DetailsID; }
            set { _Section16DetailsID = value; }
        }
        public int SalarySectionID
        {
            get { return _SalarySectionID; }
            set { _SalarySectionID = value; }
        }
        public string SalarySectionName
        {
            get { return _SalarySectionName; }
            set { _SalarySectionName = value; }
        }
        public double Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }
        public string Remarks
        {
            get { return _Remarks; }
            set { _Remarks = value; }
        }
    }
}
