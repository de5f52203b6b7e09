using System;
namespace Jalsano.TDS.BusinessObjects.EReturn
{
    /// <summary>
    /// This structure hold the sturcutre of challan records
    /// pertaining for the associated return.
    /// </summary>
    public struct challan
    {
        /// <summary>
        /// Identifies an return:
        /// </summary>
        int returnId;
        /// <summary>
        /// Indicates the section number associated with the challan.
        /// </summary>
        int sectionId;
        /// <summary>
        /// Indicates the Income tax amount paid as per the challan
        /// </summary>
        double incomeTax;
        /// <summary>
        /// Indicates the surcharge amount paid as per the challan
        /// </summary>
        double surcharge;
        /// <summary>
        /// Indicates the educations cess amount paid as per the challan.
        /// </summary>
        double educationCess;
        /// <summary>
        /// Indicates the interest amount paid as per the challan.
        /// </summary>
        double interest;
        double others;
        /// <summary>
        /// Indicates the penalty amount associated with the challan.
        /// </summary>
        double penalty;
        /// <summary>
        /// Indicates the total challan amount associated with the challan.
        /// </summary>
        double challanTotal;
        /// <summary>
        /// Indicates the bank challan seriel number associated with the challan.
        /// </summary>
        string bankChallanNo;
        /// <summary>
        /// Indicates the trn Number associated with the challan.
        /// </summary>
        string trnVoucherNo;
        /// <summary>
        /// Indicates the date when the payment was made to the Government.
        /// </summary>
        DateTime challanPaidDate;

        /// <summary>
        /// Part of a value type: a default challan has zero in every number, null in both string
        /// fields and DateTime.MinValue as the paid date.
        /// </summary>
        public int eReturnID
        {
            get { return returnId; }
            set { returnId = value; }
        }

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

        public double INTEREST
        {
            get { return interest; }
            set { interest = value; }
        }

        public double OTHERS
        {
            get { return others; }
            set { others = value; }
        }

        public double PENALTY
        {
            get { return penalty; }
            set { penalty = value; }
        }

        public double CHALLANTOTAL
        {
            get { return challanTotal; }
            set { challanTotal = value; }
        }

        public string BANKCHALLANNO
        {
            get { return bankChallanNo; }
            set { bankChallanNo = value; }
        }

        public string TRNVOUCHERNO
        {
            get { return trnVoucherNo; }
            set { trnVoucherNo = value; }
        }

        public DateTime CHALLANPAIDDATE
        {
            get { return challanPaidDate; }
            set { challanPaidDate = value; }
        }

        /// <summary>
        /// Compares all twelve fields. It uses the non-short-circuiting &amp;, so every comparison
        /// runs even after one fails. Double.Equals treats two NaN amounts as equal, so amounts are
        /// compared exactly, with no rounding tolerance.
        /// </summary>
        public bool Equals(challan challan)
        {
            if (object.ReferenceEquals(challan, null)) return false;
            else if (object.ReferenceEquals(this, challan)) return false;
            else return eReturnID.Equals(challan.eReturnID)
                & SECTIONID.Equals(challan.SECTIONID)
                & INCOMETAX.Equals(challan.INCOMETAX)
                & SURCHARGE.Equals(challan.SURCHARGE)
                & EDUCATIONCESS.Equals(challan.EDUCATIONCESS)
                & INTEREST.Equals(challan.INTEREST)
                & OTHERS.Equals(challan.OTHERS)
                & PENALTY.Equals(challan.PENALTY)
                & CHALLANTOTAL.Equals(challan.CHALLANTOTAL)
                & string.Equals(BANKCHALLANNO, challan.BANKCHALLANNO)
                & string.Equals(TRNVOUCHERNO, challan.TRNVOUCHERNO)
                & CHALLANPAIDDATE.Equals(challan.CHALLANPAIDDATE);
        }

        /// <summary>
        /// Built from the same twelve fields that Equals compares, so equal challans always give
        /// equal hashes. A null string adds 0 to the mix.
        /// </summary>
        public override int GetHashCode()
        {
            int hKey1 = eReturnID.GetHashCode();
            int hKey2 = SECTIONID.GetHashCode();
            int hKey3 = INCOMETAX.GetHashCode();
            int hKey4 = SURCHARGE.GetHashCode();
            int hKey5 = EDUCATIONCESS.GetHashCode();
            int hKey6 = INTEREST.GetHashCode();
            int hKey7 = OTHERS.GetHashCode();
            int hKey8 = PENALTY.GetHashCode();
            int hKey9 = CHALLANTOTAL.GetHashCode();
            // A null string is guarded here because calling GetHashCode on it would throw.
            int hKey10 = BANKCHALLANNO != null ? BANKCHALLANNO.GetHashCode() : 0;
            int hKey11 = TRNVOUCHERNO != null ? TRNVOUCHERNO.GetHashCode() : 0;
            int hKey12 = CHALLANPAIDDATE.GetHashCode();

            // XOR keeps the order of fields irrelevant to the result. Swapping equal values
            // between two fields, for example surcharge 10 and interest 20 becoming 20 and 10,
            // gives the same hash.
            return hKey1
                ^ hKey2
                ^ hKey3
                ^ hKey4
                ^ hKey5
                ^ hKey6
                ^ hKey7
                ^ hKey8
                ^ hKey9
                ^ hKey10
                ^ hKey11
                ^ hKey12;
        }
    }
}
