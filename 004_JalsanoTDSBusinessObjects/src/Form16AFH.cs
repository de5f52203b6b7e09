/*
 * Holds the header data of a certificate batch: deductor identity and address, CIT address lines,
 * period and payment dates, responsible-person details and a total certificate count. The PH
 * records belonging to the header are kept in PHCollection. Every value is a plain settable
 * property, and nothing checks that the count agrees with the collection.
 */
using Jalsano.TDS.BusinessObjects;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessObjects
{
    public class Form16AFH
    {
        //Header record
        string _TAN;
        /// <summary>
        /// The deductor name and the six address lines that follow are separate from the four CIT
        /// address lines below, and the two sets are not combined here.
        /// </summary>
        string _DeductorName;
        string _Address1;
        string _Address2;
        string _Address3;
        string _Address4;
        string _Address5;
        string _Address6;
        string _PAN;
        /// <summary>
        /// Only four CIT address lines exist, against six for the deductor, so a caller copying
        /// addresses must not assume the two sets line up.
        /// </summary>
        string _CITAddress1;
        string _CITAddress2;
        string _CITAddress3;
        string _CITAddress4;
        /// <summary>
        /// The assessment year and quarter are strings, so no range or format check happens on
        /// assignment.
        /// </summary>
        string _AsstYear;
        string _Quarter;
        /// <summary>
        /// FromDate, ToDate and PaymentDate are kept as strings and never parsed, so their date
        /// format is whatever the caller supplies.
        /// </summary>
        string _FromDate;
        string _ToDate;
        string _PaymentDate;
        /// <summary>
        /// Not derived from PHCollection; it starts at zero and must be set to match the number of
        /// certificates by whoever fills the object.
        /// </summary>
        int _TotalCertificate = 0;

        /// <summary>
        /// The responsible-person block, together with Place and LastUpdatedDate, is stored as free
        /// text with no validation.
        /// </summary>
        string _ResponsiblePersonName;
        string _FatherName;
        string _ResponsiblePersonDesignation;
        string _Place;
        /// <summary>
        /// Held as a string like the other dates, not as DateTime.
        /// </summary>
        string _LastUpdatedDate;

        /// <summary>
        /// Null until a list is assigned, so code that iterates PH records must check for null
        /// first.
        /// </summary>
        List<Form16APH> _PHCollection;

        public string TAN
        {
            get { return _TAN; }
            set { _TAN = value; }
        }

        public string DeductorName
        {
            get { return _DeductorName; }
            set { _DeductorName = value; }
        }

        public string Address1
        {
            get { return _Address1; }
            set { _Address1 = value; }
        }
        public string Address2
        {
            get { return _Address2; }
            set { _Address2 = value; }
        }

        public string Address3
        {
            get { return _Address3; }
            set { _Address3 = value; }
        }

        public string Address4
        {
            get { return _Address4; }
            set { _Address4 = value; }
        }

        public string Address5
        {
            get { return _Address5; }
            set { _Address5 = value; }
        }
        public string Address6
        {
            get { return _Address6; }
            set { _Address6 = value; }
        }

        public string PAN
        {
            get { return _PAN; }
            set { _PAN = value; }
        }

        public string CITAddress1
        {
            get { return _CITAddress1; }
            set { _CITAddress1 = value; }
        }

        public string CITAddress2
        {
            get { return _CITAddress2; }
            set { _CITAddress2 = value; }
        }

        public string CITAddress3
        {
            get { return _CITAddress3; }
            set { _CITAddress3 = value; }
        }

        public string CITAddress4
        {
            get { return _CITAddress4; }
            set { _CITAddress4 = value; }
        }

        public string AsstYear
        {
            get { return _AsstYear; }
            set { _AsstYear = value; }
        }

        public string Quarter
        {
            get { return _Quarter; }
            set { _Quarter = value; }
        }

        public string FromDate
        {
            get { return _FromDate; }
            set { _FromDate = value; }
        }

        public string ToDate
        {
            get { return _ToDate; }
            set { _ToDate = value; }
        }

        public string PaymentDate
        {
            get { return _PaymentDate; }
            set { _PaymentDate = value; }
        }

        public int TotalCertificate
        {
            get { return _TotalCertificate; }
            set { _TotalCertificate = value; }
        }

        public string ResponsiblePersonName
        {
            get { return _ResponsiblePersonName; }
            set { _ResponsiblePersonName = value; }
        }

        public string FatherName
        {
            get { return _FatherName; }
            set { _FatherName = value; }
        }

        public string ResponsiblePersonDesignation
        {
            get { return _ResponsiblePersonDesignation; }
            set { _ResponsiblePersonDesignation = value; }
        }

        public string Place
        {
            get { return _Place; }
            set { _Place = value; }
        }

        public string LastUpdatedDate
        {
            get { return _LastUpdatedDate; }
            set { _LastUpdatedDate = value; }
        }

        //Properties: PH
        public List<Form16APH> PHCollection
        {
            // Returns the stored list itself, so changes made through the getter change this
            // header's collection.
            get { return _PHCollection; }
            set { _PHCollection = value; }
        }
    }
}
