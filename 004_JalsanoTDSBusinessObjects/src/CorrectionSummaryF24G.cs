using Jalsano.Framework;


namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Plain data row with auto-properties only; CorrectionStatus is a reference and stays null
    /// until assigned.
    /// </summary>
    public class CorrectionSummaryF24G
    {
        #region Properties

        /// <summary>
        /// Gets or sets the SerialNo.
        /// </summary>
        /// <value>The SerialNo.</value>
        public int SerialNo { get; set; }

        /// <summary>
        /// Gets or sets the TransactionType.
        /// </summary>
        /// <value>The TransactionType.</value>
        public string TransactionType { get; set; }

        /// <summary>
        /// Gets or sets the CorrectionStatus.
        /// </summary>
        /// <value>The CorrectionStatus.</value>
        public CorrectionStatusF24G CorrectionStatus { get; set; }

        #endregion
    }
}
