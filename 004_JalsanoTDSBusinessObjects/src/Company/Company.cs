namespace Jalsano.TDS.BusinessObjects.Company
{
    /// <summary>
    /// HeadBranch is null until assigned; callers must check before reading branch fields.
    /// </summary>
    public class Company
    {
        #region Declarations

        private string m_Name;
        private CompanyBranch m_objHeadBranch;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Gets or sets the HeadBranch.
        /// </summary>
        /// <value>The HeadBranch.</value>
        public CompanyBranch HeadBranch
        {
            get { return m_objHeadBranch; }
            set { m_objHeadBranch = value; }
        }

        #endregion
    }
}
