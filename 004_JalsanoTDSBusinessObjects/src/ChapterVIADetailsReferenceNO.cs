/*
 * Holds the same salary section values as ChapterVIADetails (amounts, section ID and name,
 * remarks, flags and an optional Salary80CDetails list), plus a ReferenceNo string but without
 * SectionColNo. The two classes share no base type or interface, so neither can be passed where
 * the other is expected, and a field added to one must be added to the other by hand. Properties
 * are bare get/set pairs over their fields.
 */
using System;
using System.Collections.Generic;


namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Serializable only because every field type is; Salary80CDetails must keep its own attribute
    /// for the list to serialize with this object.
    /// </summary>
    [Serializable()]
    public class ChapterVIADetailsReferenceNO
    {
        #region Variables

        /// <summary>
        /// No format or length is checked, so any string, including null, is accepted.
        /// </summary>
        private string _referenceNO;
        private Int32 _ChapterVIADetailID;
        private Int32 _SalaryDetailID;
        private Int32 _SalarySectionID;
        private string _SalarySectionName;
        private double _GrossAmount;
        private double _QualifyingAmount;
        private double _DeductibleAmount;
        private string _Remarks;
        /// <summary>
        /// Null until assigned, so readers must null-check it before iterating or counting.
        /// </summary>
        private List<Salary80CDetails> _salary80Cdetails = null;
        private bool _CondiType;
        private bool _IsSelf;
        #endregion

        #region Public Properties
        public string ReferenceNo
        {
            get { return _referenceNO; }
            set { _referenceNO = value; }
        }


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
        #endregion
    }
}
