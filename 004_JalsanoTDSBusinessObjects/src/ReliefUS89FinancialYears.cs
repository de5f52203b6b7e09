using System;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// gives the list of financial years of the Employee Relief US89 details
    /// </summary>
    [Serializable]
    public class ReliefUS89FinancialYears
    {
         /// <summary>
         /// Text shown to the user, kept apart from the year value below so the display form can
         /// differ from the stored form.
         /// </summary>
         string _finyr;
        /// <summary>
        /// Display the Fin Year for User
        /// </summary>
        public string DisplayFinYear { get { return _finyr; } set { _finyr = value; } }
         string _findiscyr;
        /// <summary>
        /// Fin Year
        /// </summary>
         public string FinYear { get { return _findiscyr; } set { _findiscyr = value; } }
    }
}
