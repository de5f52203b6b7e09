namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Category is an int whose values are not defined in this class.
    /// </summary>
    public class SalarySections
    {
        #region Properties

        /// <summary>
        /// Gets or sets the SectionID.
        /// </summary>
        /// <value>The SectionID.</value>
        public int SectionID { get; set; }

        /// <summary>
        /// Gets or sets the Category.
        /// </summary>
        /// <value>The Category.</value>
        public int Category { get; set; }

        /// <summary>
        /// Gets or sets the SectionName.
        /// </summary>
        /// <value>The SectionName.</value>
        public string SectionName { get; set; }

        #endregion
    }
}
