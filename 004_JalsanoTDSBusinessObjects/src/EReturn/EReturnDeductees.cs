/*
 * Value type holding a deductee's name, PAN, code and PAN reference, with equality defined over
 * name and PAN only, so two entries that differ just in DeducteeCode or PanReference compare equal
 * and hash alike.
 */
#region Using Directives ...
using System;
#endregion

namespace Jalsano.TDS.BusinessObjects.EReturn
{
    public struct eReturnDeductees
    {
        private string m_deducteeName;
        public string DeducteeName
        {
            get { return m_deducteeName; }
            set { m_deducteeName = value; }
        }

        private string m_pan;
        public string PAN
        {
            get { return m_pan; }
            set { m_pan = value; }
        }

        private int m_deducteeCode;
        public int DeducteeCode
        {
            get { return m_deducteeCode; }
            set { m_deducteeCode = value; }
        }

        private string m_PanReference;
        public string PanReference
        {
            get { return m_PanReference; }
            set { m_PanReference = value; }
        }

        /// <summary>
        /// Overload taking the struct itself; it returns true when both DeducteeName and PAN match
        /// by case-sensitive ordinal string equality, and DeducteeCode and PanReference play no
        /// part.
        /// </summary>
        public bool Equals(eReturnDeductees deductee)
        {
            if (Object.ReferenceEquals(deductee, null))
                return false;

            if (Object.ReferenceEquals(this, deductee))
                return false;

            return DeducteeName.Equals(deductee.DeducteeName) && PAN.Equals(deductee.PAN);
        }

        /// <summary>
        /// The hash uses the same two fields as Equals. A null field contributes zero to the hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hashDeducteeName = DeducteeName == null ? 0 : DeducteeName.GetHashCode();
            int hashCode = PAN == null ? 0 : PAN.GetHashCode();
            // XOR combines the two hashes; for example, a value with both fields null hashes to 0.
            return hashDeducteeName ^ hashCode;
        }
    }
}
