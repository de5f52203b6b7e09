namespace Jalsano.TDS.BusinessObjects
{
    public class DeductorType
    {
        #region Declarations

        private int m_DeductorTypeID;
        private string m_DeductorCategory;
        /// <summary>
        /// Stored separately from CategoryCode; nothing here keeps the two consistent.
        /// </summary>
        private bool m_IsGovernment;
        private string m_CategoryCode;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the DeductorTypeID.
        /// </summary>
        /// <value>The DeductorTypeID.</value>
        public int DeductorTypeID
        {
            get { return m_DeductorTypeID; }
            set { m_DeductorTypeID = value; }
        }

        /// <summary>
        /// Gets or sets the DeductorCategory.
        /// </summary>
        /// <value>The DeductorCategory.</value>
        public string DeductorCategory
        {
            get { return m_DeductorCategory; }
            set { m_DeductorCategory = value; }
        }

        /// <summary>
        /// Gets or sets the IsGovernment.
        /// </summary>
        /// <value>The IsGovernment.</value>
        public bool IsGovernment
        {
            get { return m_IsGovernment; }
            set { m_IsGovernment = value; }
        }

        /// <summary>
        /// Gets or sets the CategoryCode.
        /// </summary>
        /// <value>The CategoryCode.</value>
        public string CategoryCode
        {
            get { return m_CategoryCode; }
            set { m_CategoryCode = value; }
        }
        #endregion
    }
}
