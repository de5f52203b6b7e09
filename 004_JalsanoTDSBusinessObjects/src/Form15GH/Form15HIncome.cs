/*
 * Holds one income row as plain mutable state: its serial number, the assessee and identification
 * details, the nature, section and amount of the income, and branch, customer and status keys.
 * Each property simply stores and returns its own private field with no validation. Its only tie
 * to Form15HBasic is matching key values that a caller copies in.
 */
using System.Xml.Serialization;

namespace Jalsano.TDS.BusinessObjects.Form15GH
{
    public class Form15HIncome
    {
        #region Declations

        private int m_IncomeID;
        /// <summary>
        /// SrlNo is a plain int with no uniqueness or ordering check, so duplicate or zero serial
        /// numbers are accepted.
        /// </summary>
        private int m_SrlNo;
        /// <summary>
        /// DetailID and DeducteeID are copied values, not object references, so this row stays
        /// unchanged when a Form15HBasic with the same IDs is edited.
        /// </summary>
        private int m_DetailID;
        private int m_DeducteeID;
        /// <summary>
        /// The property here is AssessedName but AssesseeName on Form15HBasic; code mapping between
        /// them must use each name as it stands.
        /// </summary>
        private string m_AssessedName;
        private string m_UniqueIDNumber;
        private string m_IdentificationNo;
        private string m_NatureOfInc;
        private string m_SectionName;
        /// <summary>
        /// The amount is a whole-number int, so fractional amounts cannot be stored and values
        /// above int.MaxValue cannot be held.
        /// </summary>
        private int m_AmtOfInc;
        private bool m_bUpdateInc;
        private string m_CustomerID;
        private string m_BranchCode;
        private int m_BranchID;
        private int m_CorrStatus;
        #endregion

        #region Properties

        public int IncomeID
        {
            get { return m_IncomeID; }
            set { m_IncomeID = value; }
        }

        /// <summary>
        /// Gets or sets the SrlNo.
        /// </summary>
        /// <value>The SrlNo.</value>
        public int SrlNo
        {
            get { return m_SrlNo; }
            set { m_SrlNo = value; }
        }

        public int DetailID
        {
            get { return m_DetailID; }
            set { m_DetailID = value; }
        }

        public int DeducteeID
        {
            get { return m_DeducteeID; }
            set { m_DeducteeID = value; }
        }
        /// <summary>
        /// Gets or sets the AssessedName.
        /// </summary>
        /// <value>The AssessedName.</value>
        public string AssessedName
        {
            get { return m_AssessedName; }
            set { m_AssessedName = value; }
        }

        /// <summary>
        /// Gets or sets the UniqueIDNumber.
        /// </summary>
        /// <value>The UniqueIDNumber.</value>
        public string UniqueIDNumber
        {
            get { return m_UniqueIDNumber; }
            set { m_UniqueIDNumber = value; }
        }

        /// <summary>
        /// Gets or sets the IdentificationNo.
        /// </summary>
        /// <value>The IdentificationNo.</value>
        public string IdentificationNo
        {
            get { return m_IdentificationNo; }
            set { m_IdentificationNo = value; }
        }

        /// <summary>
        /// Gets or sets the NatureOfInc.
        /// </summary>
        /// <value>The NatureOfInc.</value>
        public string NatureOfInc
        {
            get { return m_NatureOfInc; }
            set { m_NatureOfInc = value; }
        }

        /// <summary>
        /// Gets or sets the SectionName.
        /// </summary>
        /// <value>The SectionName.</value>
        public string SectionName
        {
            get { return m_SectionName; }
            set { m_SectionName = value; }
        }

        /// <summary>
        /// Gets or sets the AmtOfInc.
        /// </summary>
        /// <value>The AmtOfInc.</value>
        public int AmtOfInc
        {
            get { return m_AmtOfInc; }
            set { m_AmtOfInc = value; }
        }

        /// <summary>
        /// Backed by m_bUpdateInc; defaults to false until set.
        /// </summary>
        public bool IsUpdateInc
        {
            get { return m_bUpdateInc; }
            set { m_bUpdateInc = value; }
        }

        public string CustomerID
        {
            get { return m_CustomerID; }
            set { m_CustomerID = value; }
        }

        public string BranchCode
        {
            get { return m_BranchCode; }
            set { m_BranchCode = value; }
        }

        public int BranchID
        {
            get { return m_BranchID; }
            set { m_BranchID = value; }
        }

        /// <summary>
        /// Bare int with no range check; 0 is both the default and a value a caller may set
        /// deliberately.
        /// </summary>
        public int CorrStatus
        {
            get { return m_CorrStatus; }
            set { m_CorrStatus = value; }
        }
        #endregion
    }
}
