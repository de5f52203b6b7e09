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
        /// Compares all four fields; the string checks are case-sensitive and call Equals on this
        /// instance's values, so a null name, PAN or reference here throws NullReferenceException.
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

                return (this.DeducteeName.Equals(nonemployee.DeducteeName) && this.PAN.Equals(nonemployee.PAN)&&this.DeducteeCode.Equals(nonemployee.DeducteeCode)&&this.PanReference.Equals(nonemployee.PanReference)); 
     
        }

        /// <summary>
        /// Equal field values give equal hashes, which Equals needs. A default NonEmp has null
        /// strings, so this throws until all three strings are set.
        /// </summary>
        public override int GetHashCode()
        {
            int x = DeducteeName.GetHashCode();
            int y = PAN.GetHashCode();
            int z = DeducteeCode.GetHashCode();
            int k = PanReference.GetHashCode();
            // XOR ignores field order, so records that only swap equal string values between
            // fields collide; that is allowed for a hash.
            return x ^ y ^ z ^ k;
        }
    }
}
