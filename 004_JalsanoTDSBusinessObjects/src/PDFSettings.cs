using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Class created to hold the PDF Settings
    /// </summary>
    public class PDFSettings
    {
        int _pdfSettingsID;
        /// <summary>
        /// PDFSettings ID
        /// </summary>
        public int PDFSettingsID { get { return _pdfSettingsID; } set { _pdfSettingsID = value; } }

        int _branchID;
        /// <summary>
        /// Holding BranchID
        /// </summary>
        public int BranchID { get { return _branchID; } set { _branchID = value; } }

        /// <summary>
        /// Each flag here is independent; nothing in this class stops conflicting choices such as
        /// both automatic and manual password.
        /// </summary>
        bool _isApplicableOnone;
        /// <summary>
        /// holding info about single signed file is applicable or not
        /// </summary>
        public bool IsApplicableOneSignedFiles { get { return _isApplicableOnone; } set { _isApplicableOnone = value; } }

        bool _IsApplicableOnPDF;
        /// <summary>
        /// holding info about PDF Security is applicable or not
        /// </summary>
        public bool IsApplicableOnPDF { get { return _IsApplicableOnPDF; } set { _IsApplicableOnPDF = value; } }

        /// <summary>
        /// A user password is only meaningful together with the field choices below.
        /// </summary>
        bool _IsUserPwdApplicable;
        /// <summary>
        /// holding info about whether userpassword is applicable or not
        /// </summary>
        public bool IsUserPwdApplicable { get { return _IsUserPwdApplicable; } set { _IsUserPwdApplicable = value; } }

        bool _IsFirstFieldselected;
        /// <summary>
        /// holding info about fieldInfo selected
        /// </summary>
        public bool IsFirstFieldSelected { get { return _IsFirstFieldselected; } set { _IsFirstFieldselected = value; } }

        /// <summary>
        /// The enum comes from Jalsano.Framework; its first member is what an unset selection
        /// holds.
        /// </summary>
        Framework.PasswordFieldTypes _FirstFieldSelected;
        /// <summary>
        /// holds the first field selected like DeducteeCode, TAN etc
        /// </summary>
        public PasswordFieldTypes FirstFieldSelected { get { return _FirstFieldSelected; } set { _FirstFieldSelected = value; } }

        /// <summary>
        /// Stored as given; no check here against zero, negative values or the length of the chosen
        /// field's data.
        /// </summary>
        int _FirstFieldLength;
        /// <summary>
        /// Holds the length of the firstfield selected
        /// </summary>
        public int FirstFieldLength { get { return _FirstFieldLength; } set { _FirstFieldLength = value; } }

        /// <summary>
        /// When false, the second field and its length are still present with their defaults and
        /// must be ignored by callers.
        /// </summary>
        bool _IsSecondFieldSelected;
        /// <summary>
        /// Holds the info about whether second field explicitly is selected
        /// </summary>
        public bool IsSecondFieldSelected{get{return _IsSecondFieldSelected;}set{_IsSecondFieldSelected=value;}}


        Framework.PasswordFieldTypes _SecondFieldSelected;
        /// <summary>
        /// holds the second field selected like DeducteeCode, TAN etc
        /// </summary>
        public PasswordFieldTypes SecondFieldSelected { get { return _SecondFieldSelected; } set { _SecondFieldSelected = value; } }

        int _SecondFieldLength;
        /// <summary>
        /// Holds the length of the secondfield selected
        /// </summary>
        public int SecondFieldLength { get { return _SecondFieldLength; } set { _SecondFieldLength = value; } }

        /// <summary>
        /// The copy and print flags below sit next to the owner password; nothing here ties them
        /// together.
        /// </summary>
        bool _IsOwnerPwdApplicable;
        /// <summary>
        /// holding info about OwnerPassword is Applicable or not
        /// </summary>
        public bool IsOwnerPwdApplicable { get { return _IsOwnerPwdApplicable; } set { _IsOwnerPwdApplicable = value; } }

        bool _IsDataCopyingAllowed;
        /// <summary>
        /// holding info about whether Data can be copied or Not
        /// </summary>
        public bool IsDataCopyingAllowed { get { return _IsDataCopyingAllowed; } set { _IsDataCopyingAllowed = value; } }

        bool _IsDocumentPrintingAllowed;
        /// <summary>
        /// holding info about whether document can be printed or not
        /// </summary>
        public bool IsDocumentPrintingAllowed { get { return _IsDocumentPrintingAllowed; } set { _IsDocumentPrintingAllowed = value; } }

        bool _IsAutoPwdApplicable;
        /// <summary>
        /// holding info about AutoPassword is applicable or not
        /// </summary>
        public bool IsAutoPwdApplicable { get { return _IsAutoPwdApplicable; } set { _IsAutoPwdApplicable = value; } }

        bool _IsManualPwdApplicable;
        /// <summary>
        /// holding info about whether manual password is applicable or not
        /// </summary>
        public bool IsManualPwdApplicable { get { return _IsManualPwdApplicable; } set { _IsManualPwdApplicable = value; } }

        /// <summary>
        /// Held as a plain string in memory and in any copy of this object.
        /// </summary>
        string _ManualPassword;
        /// <summary>
        /// manual password
        /// </summary>
        public string ManualPassword { get { return _ManualPassword; } set { _ManualPassword = value; } }

        /// <summary>
        /// Reason and location default to null when not set.
        /// </summary>
        string _ReasonForSigning;
        /// <summary>
        /// Reason for signing
        /// </summary>
        public string ReasonForSigning { get { return _ReasonForSigning; } set { _ReasonForSigning = value; } }

        string _LocationOfSigning;
        /// <summary>
        /// Location for signing
        /// </summary>
        public string LocationOfSigning { get { return _LocationOfSigning; } set { _LocationOfSigning = value; } }

        /// <summary>
        /// Held as a short code; the meaning of each value is not defined in this class.
        /// </summary>
        short _SignatureFormat;
        /// <summary>
        /// SigantureFormat
        /// </summary>
        public short SignatureFormat { 
            get
            { return _SignatureFormat; } 
            set{ _SignatureFormat=value;} 
        }
        
	

    }
}
