/*
 * Carries one salary section's gross, qualifying and deductible amounts, its section ID and name,
 * remarks, two flags, a column number and an optional list of Salary80CDetails, keyed by
 * ChapterVIADetailID and SalaryDetailID. Every property reads and writes its backing field
 * directly with no checks, so any limits on the amounts must be enforced by whatever fills the
 * object.
 */
using System;
using System.Collections.Generic;


namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Marking the class serializable requires every field type to be serializable too; the list
    /// field works only because Salary80CDetails carries the same attribute.
    /// </summary>
    [Serializable()]
    public class ChapterVIADetails
    {
        #region Variables
        private Int32 _ChapterVIADetailID;
        private Int32 _SalaryDetailID;
        private Int32 _SalarySectionID;
        private string _SalarySectionName;
        private double _GrossAmount;
        private double _QualifyingAmount;
        private double _DeductibleAmount;
        private string _Remarks;
        /// <summary>
        /// Starts null rather than empty, so callers must assign a list before adding items and
        /// must null-check it before iterating.
        /// </summary>
        private List<Salary80CDetails> _salary80Cdetails = null;
        private bool _CondiType;
        private bool _IsSelf;
        private Int32 _SectionColNo;
        #endregion

        #region Public Properties
        public Int32 ChapterVIADetailID
        {
            get { return _ChapterVIADetailID; }
            set { _ChapterVIADetailID = value; }
        }
        public Int32 SalaryDetailID
        {
            get { return _SalaryDetailID; }
            set { _SalaryDetailID = value; }
        }
        public Int32 SalarySectionID
        {
            get { return _SalarySectionID; }
            set { _SalarySectionID = value; }
        }
        public string SalarySectionName
        {
            get { return _SalarySectionName; }
            set { _SalarySectionName = value; }
        }
        public double GrossAmount
        {
            get { return _GrossAmount; }
            set { _GrossAmount = value; }
        }
        public double QualifyingAmount
        {
            get { return _QualifyingAmount; }
            set { _QualifyingAmount = value; }
        }
        public double DeductibleAmount
        {
            get { return _DeductibleAmount; }
            set { _DeductibleAmount = value; }
        }
        public string Remarks
        {
            get { return _Remarks; }
            set { _Remarks = value; }
        }
        public List<Salary80CDetails> salary80CDetails
        {
            get { return _salary80Cdetails; }
            set { _salary80Cdetails = value; }
        }
        public bool CondiType
        {
            get { return _CondiType; }
            set { _CondiType = value; }
        }
        public bool IsSelf
        {
            get { return _IsSelf; }
            set { _IsSelf = value; }
        }

        /// <summary>
        /// Has no counterpart in ChapterVIADetailsReferenceNO, so a value set here has nowhere to
        /// go in that type.
        /// </summary>
        public Int32 SectionColNo
        {
            get { return _SectionColNo; }
            set { _SectionColNo = value; }
        }

        #endregion
    }
}
