using System;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Class for holding Non employee details
    /// </summary>
   
    public struct NonEmp
    {
        /// <summary>
        /// A struct, so every assignment or collection insert copies all four fields.
        /// </summary>
        string _DeducteeName;
        /// <summary>
        /// Deductee name
        /// </summary>
        public string DeducteeName { get { return _DeducteeName; } set { _DeducteeName = value; } }

        string _PAN;
        /// <summary>
        /// Used to hold the PAN
        /// </summary>
        public string PAN { get { return _PAN; } set { _PAN = value; } }

        int _DeducteeCode;
        /// <summary>
        /// Deductee Code
        /// </summary>
        public int DeducteeCode { get { return _DeducteeCode; } set { _DeducteeCode = value; } }

        string _panReference;
        /// <summary>
        /// PAN Reference ID
        /// </summary>
        public string PanReference { get { return _panReference; } set { _panReference = value; } }

        /// <summary>
        /// Compares all four fields; the string checks are case-sensitive and treat two null
        /// values as equal and a null against a set value as different.
        /// </summary>
        public bool Equals(NonEmp nonemployee)
        {
            
                // If parameter is null return false.

                if (Object.ReferenceEquals(nonemployee, null))
                { 
                    return false; 
                }

                if (Object.ReferenceEquals(this, nonemployee))
                {
                    return false;
                }

                // Return true if the fields match:

                return (string.Equals(this.DeducteeName, nonemployee.DeducteeName) && string.Equals(this.PAN, nonemployee.PAN)&&this.DeducteeCode.Equals(nonemployee.DeducteeCode)&&string.Equals(this.PanReference, nonemployee.PanReference)); 
     
        }

        /// <summary>
        /// Equal field values give equal hashes, which Equals needs. A null string hashes as 0.
        /// </summary>
        public override int GetHashCode()
        {
            int x = DeducteeName == null ? 0 : DeducteeName.GetHashCode();
            int y = PAN == null ? 0 : PAN.GetHashCode();
            int z = DeducteeCode.GetHashCode();
            int k = PanReference == null ? 0 : PanReference.GetHashCode();
            // XOR ignores field order, so records that only swap equal string values between
            // fields collide; that is allowed for a hash.
            return x ^ y ^ z ^ k;
        }
    }
}
