/*
 * Carries the tax amounts of one deduction and its section and deductee-code values as plain
 * settable fields, with no computation between them.
 */
namespace Jalsano.TDS.BusinessObjects
{
    public class DeductionAmount
    {
        /// <summary>
        /// IncomeTax, Surcharge and EducationCess default to zero and are stored independently.
        /// Nothing here adds them up, so TaxDeducted does not follow from them and the caller must
        /// keep the values consistent.
        /// </summary>
        double _IncomeTax = 0;
        double _Surcharge = 0;
        double _EducationCess = 0;
        double _TaxDeducted = 0;
        int _SectionID = 0;
        /// <summary>
        /// Stored as a string rather than a bool, so callers must agree on the text values used.
        /// IsDeducteeCodeSame below works the same way.
        /// </summary>
        string _IsSectionSame;
        int _DeducteeCode = 0;
        string _IsDeducteeCodeSame;
        /// <summary>
        /// Kept apart from the tax components and never added into TaxDeducted.
        /// </summary>
        double _Fee = 0;

        public double IncomeTax
        {
            get { return _IncomeTax; }
            set { _IncomeTax = value; }
        }

        public double Surcharge
        {
            get { return _Surcharge; }
            set { _Surcharge = value; }
        }

        public double EducationCess
        {
            get { return _EducationCess; }
            set { _EducationCess = value; }
        }

        public double TaxDeducted
        {
            get { return _TaxDeducted; }
            set { _TaxDeducted = value; }
        }

        public int SectionID
        {
            get { return _SectionID; }
            set { _SectionID = value; }
        }

        public string IsSectionSame
        {
            get { return _IsSectionSame; }
            set { _IsSectionSame = value; }
        }
       
        public int DeducteeCode
        {
            get { return _DeducteeCode; }
            set { _DeducteeCode = value; }
        }

        public string IsDeducteeCodeSame
        {
            get { return _IsDeducteeCodeSame; }
            set { _IsDeducteeCodeSame = value; }
        }
        public double Fee
        {
            get { return _Fee; }
            set { _Fee = value; }
        }
    }
}
