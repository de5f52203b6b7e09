/*
 * Holds one audit-trail row: branch and deductor identifiers, the audit status and last audit
 * date, who made the edit, and the customer record the edit touched. It also holds paired original
 * and last-modified values for section, payment made, TDS rate and TDS amount. Every field is a
 * string behind a pass-through property, so nothing here parses, validates or formats a value.
 * Numbers and dates arrive and leave as whatever text the caller supplies, and any field never set
 * stays null.
 */
namespace Jalsano.TDS.BusinessObjects
{
    public class AuditTrailSB
    {
        #region Member variables

        /// <summary>
        /// Backing store for the properties below; each property reads and writes exactly one of
        /// these fields, with no conversion in between.
        /// </summary>
        string branchCode;
        string tan;
        string roName;
        string auditStatus;
        /// <summary>
        /// Kept as text rather than DateTime, so its format is whatever the caller wrote; sorting
        /// or comparing these values compares strings, not dates.
        /// </summary>
        string lastAuditDate;
        string editedBy;
        string recordSerialNo;
        string accountNo;
        string customerName;
        string pan;
        string form;
        /// <summary>
        /// Each Original* field pairs with a LastModified* field for the same item, so both values
        /// can be shown side by side; nothing in this class compares them or marks a change.
        /// </summary>
        string originalSection;
        string lastModifiedSection;
        /// <summary>
        /// Payment, rate and amount are strings here, unlike the double fields on the deduction
        /// record, so any numeric work needs an explicit parse by the caller.
        /// </summary>
        string originalPaymentMade;
        string lastModifiedPaymentMade;
        string originalTDSRate;
        string lastModifiedTDSRate;
        string originalTDSAmount;
        string lastModifiedTDSAmount;

        #endregion

        /// <summary>
        /// Setters store the value as given: a null or empty string is kept, not replaced by a
        /// default.
        /// </summary>
        public string BranchCode
        {
            get { return branchCode; }
            set { branchCode = value; }
        }
        public string TAN
        {
            get { return tan; }
            set { tan = value; }
        }
        public string ROName
        {
            get { return roName; }
            set { roName = value; }
        }
        public string AuditStatus
        {
            get { return auditStatus; }
            set { auditStatus = value; }
        }
        public string LastAuditDate
        {
            get { return lastAuditDate; }
            set { lastAuditDate = value; }
        }
        public string EditedBy
        {
            get { return editedBy; }
            set { editedBy = value; }
        }
        public string RecordSerialNo
        {
            get { return recordSerialNo; }
            set { recordSerialNo = value; }
        }
        public string AccountNo
        {
            get { return accountNo; }
            set { accountNo = value; }
        }
        public string CustomerName
        {
            get { return customerName; }
            set { customerName = value; }
        }
        public string PAN
        {
            get { return pan; }
            set { pan = value; }
        }
        public string Form
        {
            get { return form; }
            set { form = value; }
        }
        public string OriginalSection
        {
            get { return originalSection; }
            set { originalSection = value; }
        }
        public string LastModifiedSection
        {
            get { return lastModifiedSection; }
            set { lastModifiedSection = value; }
        }
        public string OriginalPaymentMade
        {
            get { return originalPaymentMade; }
            set { originalPaymentMade = value; }
        }
        public string LastModifiedPaymentMade
        {
            get { return lastModifiedPaymentMade; }
            set { lastModifiedPaymentMade = value; }
        }
        public string OriginalTDSRate
        {
            get { return originalTDSRate; }
            set { originalTDSRate = value; }
        }
        public string LastModifiedTDSRate
        {
            get { return lastModifiedTDSRate; }
            set { lastModifiedTDSRate = value; }
        }
        public string OriginalTDSAmount
        {
            get { return originalTDSAmount; }
            set { originalTDSAmount = value; }
        }
        public string LastModifiedTDSAmount
        {
            get { return lastModifiedTDSAmount; }
            set { lastModifiedTDSAmount = value; }
        }
    }
}
