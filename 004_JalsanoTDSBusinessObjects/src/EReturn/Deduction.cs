using System;
namespace Jalsano.TDS.BusinessObjects.EReturn
{
    /// <summary>
    /// This structure hold the sturcutre of deduction records
    /// pertaining for the associated return.
    /// </summary>
    public struct deduction
    {
        /// <summary>
        /// Indicates the section number associated with the deduction.
        /// </summary>
        int sectionId;
        /// <summary>
        /// Indicates the Income tax amount paid as per the deduction
        /// </summary>
        double incomeTax;
        /// <summary>
        /// Indicates the surcharge amount paid as per the deduction
        /// </summary>
        double surcharge;
        /// <summary>
        /// Indicates the educations cess amount paid as per the deduction.
        /// </summary>
        double educationCess;
        /// <summary>
        /// Indicates the total of Incometax,surcharge and education cess amounts associated with the deduction.
        /// </summary>
        double paymentMade;
        /// <summary>
        /// Indicates the total deducted amount associated with the deduction.
        /// </summary>
        double totalDeducted;
        /// <summary>
        /// Indicates the date when the payment was made to the Government.
        /// </summary>
        DateTime paymentDate;

        /// <summary>
        /// Part of a value type: a default deduction has zero amounts and DateTime.MinValue as the
        /// payment date. No total is derived here, so any total must be set by the caller.
        /// </summary>
        public int SECTIONID
        {
            get { return sectionId; }
            set { sectionId = value; }
        }

        public double INCOMETAX
        {
            get { return incomeTax; }
            set { incomeTax = value; }
        }

        public double SURCHARGE
        {
            get { return surcharge; }
            set { surcharge = value; }
        }

        public double EDUCATIONCESS
        {
            get { return educationCess; }
            set { educationCess = value; }
        }

        public double PAYMENTMADE
        {
            get { return paymentMade; }
            set { paymentMade = value; }
        }

        public double TOTALDEDUCTED
        {
            get { return totalDeducted; }
            set { totalDeducted = value; }
        }

        public DateTime PAYMENTDATE
        {
            get { return paymentDate; }
            set { paymentDate = value; }
        }

        /// <summary>
        /// Compares all seven fields with the non-short-circuiting &amp;, so every comparison runs.
        /// Amounts must match exactly, with no rounding tolerance.
        /// </summary>
        public bool Equals(deduction deduction)
        {
            if (object.ReferenceEquals(deduction, null)) return false;
            else if (object.ReferenceEquals(this, deduction)) return false;
            else return SECTIONID.Equals(deduction.SECTIONID)
                & INCOMETAX.Equals(deduction.INCOMETAX)
                & SURCHARGE.Equals(deduction.SURCHARGE)
                & EDUCATIONCESS.Equals(deduction.EDUCATIONCESS)
                & PAYMENTMADE.Equals(deduction.PAYMENTMADE)
                & TOTALDEDUCTED.Equals(deduction.TOTALDEDUCTED)
                & PAYMENTDATE.Equals(deduction.PAYMENTDATE);
        }

        /// <summary>
        /// Uses the same seven fields as Equals, in a different order. XOR ignores order, so equal
        /// deductions still hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hKey1 = SECTIONID.GetHashCode();
            int hKey2 = INCOMETAX.GetHashCode();
            int hKey3 = SURCHARGE.GetHashCode();
            int hKey4 = EDUCATIONCESS.GetHashCode();
            int hKey5 = PAYMENTMADE.GetHashCode();
            int hKey6 = PAYMENTDATE.GetHashCode();
            int hKey7 = TOTALDEDUCTED.GetHashCode();

            return hKey1
                ^ hKey2
                ^ hKey3
                ^ hKey4
                ^ hKey5
                ^ hKey6
                ^ hKey7;
        }
    }
}
