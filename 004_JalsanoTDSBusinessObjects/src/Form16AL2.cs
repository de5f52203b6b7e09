namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Quarter is a string here, while Form15HBasic stores it as an int, so the two cannot be
    /// compared directly.
    /// </summary>
    public class Form16AL2
    {
        #region Properties

        /// <summary>
        /// Gets or sets the itemSerialNo.
        /// </summary>
        /// <value>The itemSerialNo.</value>
        public int itemSerialNo { get; set; }

        /// <summary>
        /// Gets or sets the CertificateCount.
        /// </summary>
        /// <value>The CertificateCount.</value>
        public int CertificateCount { get; set; }

        /// <summary>
        /// Gets or sets the Quarter.
        /// </summary>
        /// <value>The Quarter.</value>
        public string Quarter { get; set; }

        /// <summary>
        /// Gets or sets the ReceiptNumber.
        /// </summary>
        /// <value>The ReceiptNumber.</value>
        public string ReceiptNumber { get; set; }

        /// <summary>
        /// Gets or sets the AmountIOfTaxDeducted.
        /// </summary>
        /// <value>The AmountIOfTaxDeducted.</value>
        public double AmountIOfTaxDeducted { get; set; }

        /// <summary>
        /// Gets or sets the AmountOfTaxDeposited.
        /// </summary>
        /// <value>The AmountOfTaxDeposited.</value>
        public double AmountOfTaxDeposited { get; set; }

        #endregion
    }
}
