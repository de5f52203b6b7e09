/*
 * Holds one deductor record as a mutable bag of values: every property reads and writes its own
 * private backing field with no validation, conversion or side effect. An instance is filled field
 * by field and read back later in any order. Nothing here links related values, so flags, type
 * IDs, branch data and address lines stay consistent only if callers set them together. Until set,
 * numeric fields read 0, flags read false and strings read null. Form24G derives from this class
 * and adds its own values.
 */
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// There is no explicit constructor, so callers create an instance with the default one and
    /// assign properties afterwards; no property must be set before another can be read.
    /// </summary>
    public class Deductor
    {
        private int _BranchID;
        private Quarter _Quarter;
        private int _DeductorID;
        private string _DeductorName;
        private string _Address1;
        private string _Address2;
        private string _Address3;
        private string _Address4;
        private string _Address5;
        private int _StateID;
        /// <summary>
        /// Stands alone: none of the Address1 to Address5 setters touch it, so changing an address
        /// line leaves this flag as it was unless the caller sets it too.
        /// </summary>
        private bool _AddressChange;
        /// <summary>
        /// A plain int with no range check; it reads 0 until assigned.
        /// </summary>
        private int _FinancialYear;
        private string _TAN;
        private string _PAN;
        /// <summary>
        /// The original, previous and current RRR numbers are three independent strings; none is
        /// derived from or updated by another.
        /// </summary>
        private string _OriginalRRRNo;
        private string _PreviousRRRNo;
        /// <summary>
        /// Kept as text, as are the STD code, phone, fax and alternate numbers, so leading zeros
        /// survive: "0123" reads back as "0123", where an int would give 123.
        /// </summary>
        private string _PinCode;
        private string _EmailAddress;
        private string _STDCode;
        private string _PhoneNumber;
        private string _RRRNumber;
        /// <summary>
        /// A date held as a string; nothing here parses or checks its format, so any text,
        /// including an empty string, is accepted and returned unchanged.
        /// </summary>
        private string _RRRDate;
        private bool _IsResident;
        private bool _IsTDSExisting;
        private string _FaxNumber;
        private int _ReturnType;
        /// <summary>
        /// Not tied to the approval number or designation: setting it true does not require either
        /// of them to be filled in, and setting it false does not clear them.
        /// </summary>
        private bool _IsAOApproved;
        private string _AOApprovalNumber;
        private string _AODesignation;
        private int _StatusID;
        private int _DeductorTypeID;
        /// <summary>
        /// Separate from the current deductor type; assigning DeductorTypeID does not move the old
        /// value here, so a caller that needs the previous type must store it itself.
        /// </summary>
        private int _LastDeductorTypeID;
        /// <summary>
        /// This field and the other GovtAdd values through GovtAddOtherName are stored whatever
        /// DeductorTypeID holds; nothing here clears them when the type changes.
        /// </summary>
        private int _GovtAddStateID;
        private string _GovtAddPAOCode;
        private string _GovtAddPAORegnNo;
        private string _GovtAddDDOCode;
        private string _GovtAddDDORegnNo;
        private string _GovtAddAIN;
        /// <summary>
        /// Despite its name this is an int, not text, and it reads 0 until assigned.
        /// </summary>
        private int _DepartmentName;
        private int _GovtAddMinistry;
        private int _GovtAddMainMinistry;
        private string _TanRegistrationNo;
        private string _GovtAddOtherName;
        /// <summary>
        /// The alternate email, STD code and phone number are separate from the primary ones;
        /// either set can be filled while the other stays null.
        /// </summary>
        private string _AlternateEmailAddress;
        private string _AlternateSTDCode;
        private string _AlternatePhoneNumber;
        /// <summary>
        /// Holds a single ResponsiblePerson value, not a collection.
        /// </summary>
        private ResponsiblePerson _ResponsiblePersons;
        /// <summary>
        /// Independent of the branch ID and branch name; setting any one of the three does not
        /// update the other two.
        /// </summary>
        private Company.CompanyBranch _CompanyBranch;
        private string _BranchName;
        private string _CategoryCode;
        private string _GSTIN;

        /// <summary>
        /// Like every property in this class, the getter returns exactly what the setter last
        /// stored, with no trimming or normalisation.
        /// </summary>
        public int BranchID
        {
            get { return _BranchID; }
            set { _BranchID = value; }
        }

        public Quarter Quarter
        {
            get { return _Quarter; }
            set { _Quarter = value; }
        }

        public int DeductorID
        {
            get { return _DeductorID; }
            set { _DeductorID = value; }
        }

        public string DeductorName
        {
            get { return _DeductorName; }
            set { _DeductorName = value; }
        }

        public string Address1
        {
            get { return _Address1; }
            set { _Address1 = value; }
        }

        public string Address2
        {
            get { return _Address2; }
            set { _Address2 = value; }
        }

        public string Address3
        {
            get { return _Address3; }
            set { _Address3 = value; }
        }

        public string Address4
        {
            get { return _Address4; }
            set { _Address4 = value; }
        }

        public string Address5
        {
            get { return _Address5; }
            set { _Address5 = value; }
        }

        public int StateID
        {
            get { return _StateID; }
            set { _StateID = value; }
        }

        /// <summary>
        /// Reflects only what a caller last assigned; see the backing field for why it does not
        /// follow address edits.
        /// </summary>
        public bool AddressChange
        {
            get { return _AddressChange; }
            set { _AddressChange = value; }
        }

        public int FinancialYear
        {
            get { return _FinancialYear; }
            set { _FinancialYear = value; }
        }

        public string TAN
        {
            get { return _TAN; }
            set { _TAN = value; }
        }

        public string PAN
        {
            get { return _PAN; }
            set { _PAN = value; }
        }

        public string OriginalRRRNo
        {
            get { return _OriginalRRRNo; }
            set { _OriginalRRRNo = value; }
        }

        public string PreviousRRRNo
        {
            get { return _PreviousRRRNo; }
            set { _PreviousRRRNo = value; }
        }

        public string PinCode
        {
            get { return _PinCode; }
            set { _PinCode = value; }
        }

        public string EmailAddress
        {
            get { return _EmailAddress; }
            set { _EmailAddress = value; }
        }

        public string STDCode
        {
            get { return _STDCode; }
            set { _STDCode = value; }
        }

        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set { _PhoneNumber = value; }
        }

        public string RRRNumber
        {
            get { return _RRRNumber; }
            set { _RRRNumber = value; }
        }

        public string RRRDate
        {
            get { return _RRRDate; }
            set { _RRRDate = value; }
        }

        public bool IsResident
        {
            get { return _IsResident; }
            set { _IsResident = value; }
        }

        public bool IsTDSExisting
        {
            get { return _IsTDSExisting; }
            set { _IsTDSExisting = value; }
        }

        public string FaxNumber
        {
            get { return _FaxNumber; }
            set { _FaxNumber = value; }
        }

        public int ReturnType
        {
            get { return _ReturnType; }
            set { _ReturnType = value; }
        }

        public bool IsAOApproved
        {
            get { return _IsAOApproved; }
            set { _IsAOApproved = value; }
        }

        public string AOApprovalNumber
        {
            get { return _AOApprovalNumber; }
            set { _AOApprovalNumber = value; }
        }

        public string AODesignation
        {
            get { return _AODesignation; }
            set { _AODesignation = value; }
        }

        public int StatusID
        {
            get { return _StatusID; }
            set { _StatusID = value; }
        }

        /// <summary>
        /// Changing this value leaves LastDeductorTypeID and the GovtAdd values untouched.
        /// </summary>
        public int DeductorTypeID
        {
            get { return _DeductorTypeID; }
            set { _DeductorTypeID = value; }
        }

        public int LastDeductorTypeID
        {
            get { return _LastDeductorTypeID; }
            set { _LastDeductorTypeID = value; }
        }

        public int GovtAddStateID
        {
            get { return _GovtAddStateID; }
            set { _GovtAddStateID = value; }
        }

        public string GovtAddPAOCode
        {
            get { return _GovtAddPAOCode; }
            set { _GovtAddPAOCode = value; }
        }

        public string GovtAddPAORegnNo
        {
            get { return _GovtAddPAORegnNo; }
            set { _GovtAddPAORegnNo = value; }
        }

        public string GovtAddDDOCode
        {
            get { return _GovtAddDDOCode; }
            set { _GovtAddDDOCode = value; }
        }

        public string GovtAddDDORegnNo
        {
            get { return _GovtAddDDORegnNo; }
            set { _GovtAddDDORegnNo = value; }
        }

        public string GovtAddAIN
        {
            get { return _GovtAddAIN; }
            set { _GovtAddAIN = value; }
        }

        /// <summary>
        /// Takes and returns an int, so callers must pass a numeric value, not a department name
        /// string.
        /// </summary>
        public int DepartmentName
        {
            get { return _DepartmentName; }
            set { _DepartmentName = value; }
        }

        public int GovtAddMinistry
        {
            get { return _GovtAddMinistry; }
            set { _GovtAddMinistry = value; }
        }

        public int GovtAddMainMinistry
        {
            get { return _GovtAddMainMinistry; }
            set { _GovtAddMainMinistry = value; }
        }

        public string TanRegistrationNo
        {
            get { return _TanRegistrationNo; }
            set { _TanRegistrationNo = value; }
        }

        public string GovtAddOtherName
        {
            get { return _GovtAddOtherName; }
            set { _GovtAddOtherName = value; }
        }

        public string AlternateEmailAddress
        {
            get { return _AlternateEmailAddress; }
            set { _AlternateEmailAddress = value; }
        }

        public string AlternateSTDCode
        {
            get { return _AlternateSTDCode; }
            set { _AlternateSTDCode = value; }
        }

        public string AlternatePhoneNumber
        {
            get { return _AlternatePhoneNumber; }
            set { _AlternatePhoneNumber = value; }
        }

        public ResponsiblePerson ResponsiblePersons
        {
            get { return _ResponsiblePersons; }
            set { _ResponsiblePersons = value; }
        }

        public Company.CompanyBranch CompanyBranch
        {
            get { return _CompanyBranch; }
            set { _CompanyBranch = value; }
        }

        /// <summary>
        /// Can disagree with BranchID or CompanyBranch, since each is set on its own.
        /// </summary>
        public string BranchName
        {
            get { return _BranchName; }
            set { _BranchName = value; }
        }

        public string CategoryCode
        {
            get { return _CategoryCode; }
            set { _CategoryCode = value; }
        }

        /// <summary>
        /// Stored as given; no length or format check is made.
        /// </summary>
        public string GSTIN
        {
            get { return _GSTIN; }
            set { _GSTIN = value; }
        }

    }
}
