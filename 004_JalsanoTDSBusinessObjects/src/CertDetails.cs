using System;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// used to define a Cert object
    /// </summary>
    public class CertDetails
    {
        /// <summary>
        /// ValidFrom and ValidTo default to DateTime.MinValue when unset, which makes the validity
        /// window look open from the start.
        /// </summary>
        int _certDetailID;
        /// <summary>
        /// Cert Detail ID
        /// </summary>
        public int CertDetailID { get { return _certDetailID; } set { _certDetailID = value; } }

        /// <summary>
        /// SectionID and SectionName are separate fields; nothing keeps them in step.
        /// </summary>
        int _sectionID;
        /// <summary>
        /// SectionID
        /// </summary>
        public int SectionID { get { return _sectionID; } set { _sectionID = value; } }

        string _sectionName;
        /// <summary>
        /// Used to hold the section name
        /// </summary>
        public string SectionName { get { return _sectionName; } set { _sectionName = value; } }

        string _certNo;
        /// <summary>
        /// Holds the certificate Number
        /// </summary>
        public string CertNo { get { return _certNo; } set { _certNo = value; } }

        /// <summary>
        /// Limit and rate are doubles, so comparisons against running totals need a tolerance.
        /// </summary>
        double _certLimit;
        /// <summary>
        /// Used to Hold the certifcate Limit
        /// </summary>
        public double CertLimit { get { return _certLimit; } set { _certLimit = value; } }

        DateTime _validFrom;
        /// <summary>
        /// Used to hold the Validaty From Date
        /// </summary>
        public DateTime ValidFrom { get { return _validFrom; } set { _validFrom = value; } }

        /// <summary>
        /// Nothing here checks that ValidTo is on or after ValidFrom.
        /// </summary>
        DateTime _validTo;
        /// <summary>
        /// Used to hold the ValidaToDate
        /// </summary>
        public DateTime ValidTo { get { return _validTo; } set { _validTo = value; } }

        /// <summary>
        /// The lower-case name differs from the other properties; callers and bindings refer to it
        /// exactly as written.
        /// </summary>
        double _tdsRate;
        /// <summary>
        /// TDS Rate
        /// </summary>
        public double tdsRate { get { return _tdsRate; } set { _tdsRate = value; } }

    }
}
