using System;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Header data for a correction return; dates default to DateTime.MinValue and counts to zero
    /// until set.
    /// </summary>
    public class Correction
    {
        #region Declarations
        /// <summary>
        /// Counts are not derived from any list held here; they must be set to match the records
        /// they describe.
        /// </summary>
        private int m_TotalChallanCount;
        private int m_TotalDeductionCount;
        /// <summary>
        /// OriginalRRNo and ReviseRRNo are separate strings; nothing requires them to differ or be
        /// non-null.
        /// </summary>
        private string m_OriginalRRNo;
        private string m_ReviseRRNo;
        /// <summary>
        /// FileCreationDate and FiledDate are independent; no ordering between them is enforced.
        /// </summary>
        private DateTime m_FileCreationDate;
        private string m_TAN;        
        private DateTime m_FiledDate;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the TotalChallanCount.
        /// </summary>
        /// <value>The TotalChallanCount.</value>
        public int TotalChallanCount
        {
            get { return m_TotalChallanCount; }
            set { m_TotalChallanCount = value; }
        }

        /// <summary>
        /// Gets or sets the TotalDeductionCount.
        /// </summary>
        /// <value>The TotalDeductionCount.</value>
        public int TotalDeductionCount
        {
            get { return m_TotalDeductionCount; }
            set { m_TotalDeductionCount = value; }
        }

        /// <summary>
        /// Gets or sets the OriginalRRNo.
        /// </summary>
        /// <value>The OriginalRRNo.</value>
        public string OriginalRRNo
        {
            get { return m_OriginalRRNo; }
            set { m_OriginalRRNo = value; }
        }

        /// <summary>
        /// Gets or sets the ReviseRRNo.
        /// </summary>
        /// <value>The ReviseRRNo.</value>
        public string ReviseRRNo
        {
            get { return m_ReviseRRNo; }
            set { m_ReviseRRNo = value; }
        }

        /// <summary>
        /// Gets or sets the FileCreationDate.
        /// </summary>
        /// <value>The FileCreationDate.</value>
        public DateTime FileCreationDate
        {
            get { return m_FileCreationDate; }
            set { m_FileCreationDate = value; }
        }

        /// <summary>
        /// Gets or sets the TAN.
        /// </summary>
        /// <value>The TAN.</value>
        public string TAN
        {
            get { return m_TAN; }
            set { m_TAN = value; }
        }

        /// <summary>
        /// Gets or sets the FiledDate.
        /// </summary>
        /// <value>The FiledDate.</value>
        public DateTime FiledDate
        {
            get { return m_FiledDate; }
            set { m_FiledDate = value; }
        }
        #endregion
    }
}
