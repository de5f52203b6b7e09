/*
 * Carries the details of one certificate row as plain get/set properties with no behaviour.
 * CertificateNo and PrintCertificateNo are separate fields, so this class does not keep the
 * numeric value and its printed text in step. SectionID and SectionName are likewise independent
 * of each other.
 */
using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    public class Form16 
    {
        private int _BranchID;
        private int _DeductionID;
        private int _SectionID;
        private int _CertificateNo;
        private string _PrintCertificateNo;
        /// <summary>
        /// Holds DateTime.MinValue until assigned, so an unset date looks the same as the minimum
        /// date.
        /// </summary>
        private DateTime _CertificateDate;
        /// <summary>
        /// This is only a stored flag; nothing here changes it when CertificateDate or
        /// CertificateNo is set.
        /// </summary>
        private bool _IsCertificateGiven;
        private int _DeducteeSlNo;
        private string _SectionName;

        public int BranchID
        {
            get { return _BranchID; }
            set { _BranchID = value; }
        }
        public int DeductionID
        {
            get { return _DeductionID; }
            set { _DeductionID = value; }
        }
        public int SectionID
        {
            get { return _SectionID; }
            set { _SectionID = value; }
        }
        public int CertificateNo
        {
            get { return _CertificateNo; }
            set { _CertificateNo = value; }
        }
        public string PrintCertificateNo
        {
            get { return _PrintCertificateNo; }
            set { _PrintCertificateNo = value; }
        }
        public DateTime CertificateDate
        {
            get { return _CertificateDate; }
            set { _CertificateDate = value; }
        }
        public bool IsCertificateGiven
        {
            get { return _IsCertificateGiven; }
            set { _IsCertificateGiven = value; }
        }
        public int DeducteeSlNo
        {
            get { return _DeducteeSlNo; }
            set { _DeducteeSlNo = value; }
        }
        public string SectionName
        {
            get { return _SectionName; }
            set { _SectionName = value; }
        }
    }

}
