using System;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Field-backed record with no validation; the three flags start false and both dates start at
    /// DateTime.MinValue, which reads as "not set" only by convention.
    /// </summary>
    public class CorrectionDetailsF24G
    {
        #region Declarations

        private int m_BranchID;
        private int m_MonthID;
        private int m_ReviseNumber;
        /// <summary>
        /// IsValidCorrEReturn, IsFinalUpdate and IsCancelled are independent; nothing stops all
        /// three being true together.
        /// </summary>
        private bool m_IsValidCorrEReturn;
        private bool m_IsFinalUpdate;
        private bool m_IsCancelled;
        private string m_AcknowledgementNo;
        private DateTime m_AcknowledgeFiledDate;
        /// <summary>
        /// ReviseRRNo is a string, so its format is unchecked here.
        /// </summary>
        private string m_ReviseRRNo;
        private DateTime m_FiledDate;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the BranchID.
        /// </summary>
        /// <value>The BranchID.</value>
        public int BranchID
        {
            get { return m_BranchID; }
            set { m_BranchID = value; }
        }

        /// <summary>
        /// Gets or sets the MonthID.
        /// </summary>
        /// <value>The MonthID.</value>
        public int MonthID
        {
            get { return m_MonthID; }
            set { m_MonthID = value; }
        }

        /// <summary>
        /// Gets or sets the ReviseNumber.
        /// </summary>
        /// <value>The ReviseNumber.</value>
        public int ReviseNumber
        {
            get { return m_ReviseNumber; }
            set { m_ReviseNumber = value; }
        }

        /// <summary>
        /// Gets or sets the IsValidCorrEReturn.
        /// </summary>
        /// <value>The IsValidCorrEReturn.</value>
        public bool IsValidCorrEReturn
        {
            get { return m_IsValidCorrEReturn; }
            set { m_IsValidCorrEReturn = value; }
        }

        /// <summary>
        /// Gets or sets the IsFinalUpdate.
        /// </summary>
        /// <value>The IsFinalUpdate.</value>
        public bool IsFinalUpdate
        {
            get { return m_IsFinalUpdate; }
            set { m_IsFinalUpdate = value; }
        }

        /// <summary>
        /// Gets or sets the IsCancelled.
        /// </summary>
        /// <value>The IsCancelled.</value>
        public bool IsCancelled
        {
            get { return m_IsCancelled; }
            set { m_IsCancelled = value; }
        }

        /// <summary>
        /// Gets or sets the AcknowledgementNo.
        /// </summary>
        /// <value>The AcknowledgementNo.</value>
        public string AcknowledgementNo
        {
            get { return m_AcknowledgementNo; }
            set { m_AcknowledgementNo = value; }
        }

        /// <summary>
        /// Gets or sets the AcknowledgeFiledDate.
        /// </summary>
        /// <value>The AcknowledgeFiledDate.</value>
        public DateTime AcknowledgeFiledDate
        {
            get { return m_AcknowledgeFiledDate; }
            set { m_AcknowledgeFiledDate = value; }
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
