using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Serializable is not inherited, so each subclass must carry the attribute itself to be
    /// serialized. Binary serialization stores private field names, so renaming a field breaks data
    /// saved earlier.
    /// </summary>
    [Serializable]
    public abstract class Deductee
    {

        /// <summary>
        /// Serial Number of Deductee
        /// </summary>
        int serialNumber;
        /// <summary>
        /// Set by the caller. Nothing here checks that it is unique or positive.
        /// </summary>
        public int SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        /// <summary>
        /// ID of Deductee
        /// </summary>
        int deducteeID;
        public int DeducteeID
        {
            get { return deducteeID; }
            set { deducteeID = value; }
        }
        /// <summary>
        /// ID of the Branch the Deductee belongs to
        /// </summary>
        int branchId;
        /// <summary>
        /// Kept separate from EntryBranchID below. The two can differ, and neither is derived from
        /// the other.
        /// </summary>
        public int BranchID
        {
            get { return branchId; }
            set { branchId = value; }
        }
        /// <summary>
        /// Return form type for a particular Deductee
        /// </summary>
        private FormType formType;
        /// <summary>
        /// Enum fields default to their zero member until assigned, so an unset form type or
        /// quarter reads as that member rather than as missing.
        /// </summary>
        public FormType FormType
        {
            get { return formType; }
            set { formType = value; }
        }
        /// <summary>
        /// Quater for which Deductee is created
        /// </summary>
        Quarter quarter;
        public Quarter Quarter
        {
            get { return quarter; }
            set { quarter = value; }
        }
        /// <summary>
        /// Deductee's Salutation
        /// </summary>
        private Salutation salutation;
        public Salutation Salutation
        {
            get { return salutation; }
            set { salutation = value; }
        }


        /// <summary>
        /// Name of the Deductee
        /// </summary>
        String deducteeName;
        public String DeducteeName
        {
            get { return deducteeName; }
            set { deducteeName = value; }
        }
        /// <summary>
        /// PAN number of Deductee
        /// </summary>
        String pAN;
        /// <summary>
        /// Stored as given. No format, length or case check is made on assignment.
        /// </summary>
        public String PAN
        {
            get { return pAN; }
            set { pAN = value; }
        }
        /// <summary>
        /// Last PAN of Deductee
        /// </summary>
        String lastPan;
        /// <summary>
        /// Independent of PAN. Assigning PAN does not copy the old value here, so the caller must
        /// set both.
        /// </summary>
        public String LastPAN
        {
            get { return lastPan; }
            set { lastPan = value; }
        }
        /// <summary>
        /// Pan Reference
        /// </summary>
        String pANReference;
        public String PANReference
        {
            get { return pANReference; }
            set { pANReference = value; }
        }
        /// <summary>
        /// Deductees address(Line 1)
        /// </summary>
        string address1;
        /// <summary>
        /// The five address lines are independent strings, and any of them may stay null.
        /// </summary>
        public string Address1
        {
            get { return address1; }
            set { address1 = value; }
        }
        /// <summary>
        /// Deductees address(Line 2)
        /// </summary>
        string address2;
        public string Address2
        {
            get { return address2; }
            set { address2 = value; }
        }
        /// <summary>
        /// Deductees address(Line 3)
        /// </summary>
        string address3;
        public string Address3
        {
            get { return address3; }
            set { address3 = value; }
        }
        /// <summary>
        /// Deductees address(Line 4)
        /// </summary>
        string address4;
        public string Address4
        {
            get { return address4; }
            set { address4 = value; }
        }
        /// <summary>
        /// Deductees address(Line 5)
        /// </summary>
        string address5;
        public string Address5
        {
            get { return address5; }
            set { address5 = value; }
        }
        /// <summary>
        /// State to which the Deductee belongs
        /// </summary>
        int stateID;
        /// <summary>
        /// StateID and StateName are stored separately. Setting one does not update the other.
        /// </summary>
        public int StateID
        {
            get { return stateID; }
            set { stateID = value; }
        }
        /// <summary>
        /// State to which the Deductee belongs(Name)
        /// </summary>
        String stateName;
        public String StateName
        {
            get { return stateName; }
            set { stateName = value; }
        }
        /// <summary>
        /// Pincode for Deductee
        /// </summary>
        string pinCode;
        /// <summary>
        /// Held as a string, so leading zeros survive and no numeric range is enforced.
        /// </summary>
        public string PinCode
        {
            get { return pinCode; }
            set { pinCode = value; }
        }
        /// <summary>
        /// Reference Number for Deductee
        /// </summary>
        String referenceNumber;
        public String ReferenceNumber
        {
            get { return referenceNumber; }
            set { referenceNumber = value; }
        }
        /// <summary>
        /// Phone number for Deductee
        /// </summary>
        String phoneNumber;
        public String PhoneNumber
        {
            get { return phoneNumber; }
            set { phoneNumber = value; }
        }
        /// <summary>
        /// Mobile number for Deductee
        /// </summary>
        String mobileNo;
        public String MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; }
        }
        /// <summary>
        /// Fax Number for Deductee
        /// </summary>
        String fAX;
        public String FAX
        {
            get { return fAX; }
            set { fAX = value; }
        }
        /// <summary>
        /// Email Address for Deductee
        /// </summary>
        String emailAddress;
        public String EmailAddress
        {
            get { return emailAddress; }
            set { emailAddress = value; }
        }
        /// <summary>
        /// Status of Update of Deductee
        /// </summary>
        int updateIndicator;
        /// <summary>
        /// A plain integer, so any value is accepted. The meaning of each value is decided by the
        /// callers.
        /// </summary>
        public int UpdateIndicator
        {
            get { return updateIndicator; }
            set { updateIndicator = value; }
        }
        /// <summary>
        /// Status of Correction
        /// </summary>
        CorrectionStatus correctionType;
        /// <summary>
        /// The backing field is named correctionType, but it is exposed as CorrectionStatus.
        /// </summary>
        public CorrectionStatus CorrectionStatus
        {
            get { return correctionType; }
            set { correctionType = value; }
        }
        /// <summary>
        /// Whether the Deductee is used in Correction or not
        /// </summary>
        bool isUsedInCorrection;
        public bool IsUsedInCorrection
        {
            get { return isUsedInCorrection; }
            set { isUsedInCorrection = value; }
        }
        /// <summary>
        /// Whether Deductee has part payment detail or not
        /// </summary>
        private bool hasPartPaymentdetail;
        public bool HasPartPaymentDetail
        {
            get { return hasPartPaymentdetail; }
            set { hasPartPaymentdetail = value; }
        }
        /// <summary>
        /// PAN Status of Deductee
        /// </summary>
        string panStatus;
        public string PanStatus
        {
            get { return panStatus; }
            set { panStatus = value; }
        }
        /// <summary>
        /// ID of the branch to which Deductee belongs
        /// </summary>
        int entryBranchId;
        /// <summary>
        /// Entry branch is tracked apart from BranchID. EntryBranch holds its name, and neither is
        /// derived from the other.
        /// </summary>
        public int EntryBranchID
        {
            get { return entryBranchId; }
            set { entryBranchId = value; }
        }
        /// <summary>
        /// Name of the branch to which Deductee belongs
        /// </summary>
        private string entryBranch;
        public string EntryBranch
        {
            get { return entryBranch; }
            set { entryBranch = value; }
        }
        /// <summary>
        /// Date and Time of entry creation
        /// </summary>
        DateTime entryDate;
        /// <summary>
        /// Until set, this holds DateTime.MinValue, not null.
        /// </summary>
        public DateTime EntryDate
        {
            get { return entryDate; }
            set { entryDate = value; }
        }
        /// <summary>
        /// Audit details of Deductee
        /// </summary>
        Audit deducteeAudit;
        /// <summary>
        /// Null until assigned. For the object to serialize, this instance must itself be
        /// serializable.
        /// </summary>
        public Audit DeducteeAudit
        {
            get { return deducteeAudit; }
            set { deducteeAudit = value; }
        }
    }
}
