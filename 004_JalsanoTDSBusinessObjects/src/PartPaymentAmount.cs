/*
 * Stores the income tax, surcharge and education cess of a part payment as independent doubles.
 */
namespace Jalsano.TDS.BusinessObjects
{
    public class PartPaymentAmount
    {
        double _IncomeTax = 0;
        double _Surcharge = 0;
        /// <summary>
        /// No total is computed here; unlike DeductionAmount there is no TaxDeducted field, so
        /// callers add the three parts themselves when they need a sum.
        /// </summary>
        double _EducationCess = 0;        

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
    }
}
