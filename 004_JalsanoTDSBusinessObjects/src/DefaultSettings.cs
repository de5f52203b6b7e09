/*
 * Bundles one set of configuration values: identifiers, a deductor category, payment mode and
 * rounding choices, quarter lock flags, a locked-months string, password and idle-timeout numbers,
 * and several block switches. Each property is a direct get/set pair on its own field, with no
 * validation and no link between fields; for example, setting LockQ1 does not change LockedMonths.
 * Until assigned, numbers read 0, flags read false and strings read null, while Status,
 * ModeOfPayment and RoundOff come from the imported framework namespace and start at their type's
 * default.
 */
using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// Has no Serializable attribute, unlike ChapterVIADetails, so it can't go through binary
    /// serialization as is.
    /// </summary>
    public class DefaultSettings
    {

        #region Private Variables
        private Int32 _ID;
        private string _PAN;
        private Status _Status;
        /// <summary>
        /// Stored as Int16 (range -32768 to 32767) and exposed under the name DeductorType rather
        /// than DeductorCategory.
        /// </summary>
        private Int16 _DeductorCategory;
        private ModeOfPayment _ModeOfPayment;
        private RoundOff _RoundOff;
        private bool _Allow92A92B;
        private bool _EnableReference;
        /// <summary>
        /// Four independent quarter flags; any combination, including all four set, is accepted.
        /// </summary>
        private bool _LockQ1;
        private bool _LockQ2;
        private bool _LockQ3;
        private bool _LockQ4;
        /// <summary>
        /// Separate from _PAN: this is exposed as DefaultPan while _PAN is exposed as Pan, and
        /// nothing here keeps the two in step.
        /// </summary>
        private string _DefaultPAN;
        private bool _EnableThreshold;
        private string _DefaultPwd;
        /// <summary>
        /// These three counts accept any Int32, including zero and negatives, and read 0 until set;
        /// whatever reads them decides what 0 means.
        /// </summary>
        private Int32 _PwdExpiryDays;
        private Int32 _RetainPrevPwd;
        private Int32 _IdleTimeOut;
        private bool _BlockTaxPayment;
        /// <summary>
        /// A free-form string with no parsing here, so its format is defined only by the code that
        /// writes and reads it.
        /// </summary>
        private string _LockedMonths;
        private bool _BlockSalModification;
        private bool _BlockForm16;
        private bool _BlockForm16A;
        private bool _BlockMasterTax;
        #endregion

        #region Public Properties

        public Int32 ID
        {
            set { _ID = value; }
            get { return _ID; }
        }
        public string Pan
        {
            set { _PAN = value; }
            get { return _PAN; }
        }
        public Status Status
        {
            set { _Status = value; }
            get { return _Status; }
        }
        public Int16 DeductorType
        {
            set { _DeductorCategory = value; }
            get { return _DeductorCategory; }
        }
        public ModeOfPayment ModeOfPayment
        {
            set { _ModeOfPayment = value; }
            get { return _ModeOfPayment; }
        }
        public RoundOff RoundOff
        {
            set { _RoundOff = value; }
            get { return _RoundOff; }
        }
        public bool Allow92A92B
        {
            set { _Allow92A92B = value; }
            get { return _Allow92A92B; }
        }
        public bool EnableReference
        {
            set { _EnableReference = value; }
            get { return _EnableReference; }
        }
        public bool LockQ1
        {
            set { _LockQ1 = value; }
            get { return _LockQ1; }
        }
        public bool LockQ2
        {
            set { _LockQ2 = value; }
            get { return _LockQ2; }
        }
        public bool LockQ3
        {
            set { _LockQ3 = value; }
            get { return _LockQ3; }
        }
        public bool LockQ4
        {
            set { _LockQ4 = value; }
            get { return _LockQ4; }
        }
        public string DefaultPan
        {
            set { _DefaultPAN = value; }
            get { return _DefaultPAN; }
        }
        public bool EnableThreshold
        {
            set { _EnableThreshold = value; }
            get { return _EnableThreshold; }
        }
        public string DefaultPwd
        {
            set { _DefaultPwd = value; }
            get { return _DefaultPwd; }
        }
        public Int32 PwdExpiryDays
        {
            set { _PwdExpiryDays = value; }
            get { return _PwdExpiryDays; }
        }
        public Int32 RetainPrevPwd
        {
            set { _RetainPrevPwd = value; }
            get { return _RetainPrevPwd; }
        }
        public Int32 IdleTimeOut
        {
            set { _IdleTimeOut = value; }
            get { return _IdleTimeOut; }
        }
        public bool BlockTaxPayment
        {
            set { _BlockTaxPayment = value; }
            get { return _BlockTaxPayment; }
        }
        public string LockedMonths
        {
            set { _LockedMonths = value; }
            get { return _LockedMonths; }
        }
        public bool BlockSalModification
        {
            set { _BlockSalModification = value; }
            get { return _BlockSalModification; }
        }
        public bool BlockForm16
        {
            set { _BlockForm16 = value; }
            get { return _BlockForm16; }
        }
        public bool BlockForm16A
        {
            set { _BlockForm16A = value; }
            get { return _BlockForm16A; }
        }
        public bool BlockMasterTax
        {
            set { _BlockMasterTax = value; }
            get { return _BlockMasterTax; }
        }        
        #endregion
    }
}
