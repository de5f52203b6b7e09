/*
 * Turns one deductee row of a TDS e-return into a single caret-delimited text record of type "DD",
 * in the regular layout through RegularString or in a correction layout through CorrectionString.
 * Both methods walk a fixed column sequence. They write a leading "^", append each value plus a
 * "^" through TextWithDelimeter, and then cut the final "^" off, so a column's position depends
 * only on how many appends come before it. The financial year and the form type decide whether a
 * column carries data or an empty placeholder, and for corrections the CorrectionStatus does too.
 * Values come from the fields declared here and from members of the Deduction base class.
 * CorrectionString also assigns the inherited Mode, so a later DeducteeDeductionDetails call
 * writes whatever Mode an earlier call left on the object.
 */
using System;
using System.Text;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects.EReturn
{
    /// <summary>
    /// Holds the deductee-level values that a "DD" record needs on top of the Deduction base, and
    /// builds that record. Every layout it produces has the same number of columns, so a new column
    /// must be added at the same place in every branch.
    /// </summary>
    public class eReturnDeductee : Deduction
    {
        #region Private variables

        private int _matchedID;
        private int _batchNumber;
        /// <summary>
        /// Written as the third data column, after the record type and the batch number, in every
        /// layout.
        /// </summary>
        private int _ereturnChallanNo;
        private string _deducteeCode;
        /// <summary>
        /// Written in the deposit-total column with two decimals. A zero value is written as
        /// "0.00", so that column is never blank.
        /// </summary>
        private double _totalTaxDeposited;
        /// <summary>
        /// Only the correction layouts read this, as the previous deposit total. A zero value is
        /// written as "0.00", and Add rows in the PAN-details layout write it blank.
        /// </summary>
        private double _lastTotalTaxDeposited;
        /// <summary>
        /// A zero purchase value is written as a blank column, not as "0.00", unlike the deposit
        /// totals.
        /// </summary>
        private double _totalValueofPurchase;
        /// <summary>
        /// Read only by RegularString for its amount column. The correction layouts use the
        /// inherited PaymentMade in that column instead.
        /// </summary>
        private double _amountOfPayment;
        private DateTime _amountCreditedDate;
        /// <summary>
        /// Compared with the value Common.ConvertToDateTime gives for an empty string. When it
        /// equals that value, the tax-deducted-date column is written blank.
        /// </summary>
        private DateTime _taxDeductedDate;
        /// <summary>
        /// Written as ddMMyyyy only when the form is Form24. Other forms get a blank column.
        /// </summary>
        private DateTime _dateOfDeposit;
        /// <summary>
        /// Written with four decimals for forms other than Form24.
        /// </summary>
        private double _rateOfTaxDeducted;
        private string _grossingUpIndicator;
        /// <summary>
        /// Written in every layout except the deduction-details one, where the certificate column
        /// is a placeholder. Null becomes an empty column, and the PAN-details layout still writes
        /// it for deleted rows.
        /// </summary>
        private string _taxDeductionCertificate;
        private string _entryMode;
        /// <summary>
        /// Written only when the form is Form26, and the column is written empty otherwise. The
        /// same holds for _remarks3.
        /// </summary>
        private string _remarks1;
        private string _remarks3;
        private string _remarks4;
        private char _panFlag;
        private int _panCounter;
        /// <summary>
        /// Always written as the last column of the record. Null becomes an empty column.
        /// </summary>
        private string _recordHash;
        private int _deductionSNo;
        /// <summary>
        /// CorrectionString reads this through FinancialYear to choose its year rules.
        /// RegularString ignores it and uses its own argument instead.
        /// </summary>
        private int _financialYear;
        private int _seniorCitizen;
        private int _Gender;
        private int _chalanSectionID;
        private string _emailDed;
        private string _contactNoDed;
        private string _addressDed;
        private string _identNumDed;
        private int _recordCount;
        /// <summary>
        /// Decides the Mode letter in the PAN-details correction and which columns are blanked for
        /// Add or Delete rows.
        /// </summary>
        private CorrectionStatus _correctionStatus;
        private CorrectionType _correctionType;

        /// <summary>
        /// Separates every column and also starts the record. TextWithDelimeter and the final trim
        /// both depend on it being exactly one character.
        /// </summary>
        private string Delimiter = "^";

        #endregion

        #region Public Properties

        public int MatchedID
        {
            get { return this._matchedID; }
            set { this._matchedID = value; }
        }

        /// <summary>
        /// Fixed value "DD", written as the first data column of every layout this class produces.
        /// </summary>
        public string RecordType
        {
            get { return "DD"; }
        }

        public int BatchNumber
        {
            get { return this._batchNumber; }
            set { this._batchNumber = value; }
        }

        public int EreturnChallanNo
        {
            get { return this._ereturnChallanNo; }
            set { this._ereturnChallanNo = value; }
        }

        public string DeducteeCode
        {
            get { return this._deducteeCode; }
            set { this._deducteeCode = value; }
        }

        /// <summary>
        /// Backs _totalTaxDeposited, which every layout except the deduction-details one writes as
        /// the deposit total.
        /// </summary>
        public double TotalTaxDeposited
        {
            get { return this._totalTaxDeposited; }
            set { this._totalTaxDeposited = value; }
        }

        /// <summary>
        /// Backs _lastTotalTaxDeposited, which only the correction layouts write.
        /// </summary>
        public double LastTotalTaxDeposited
        {
            get { return this._lastTotalTaxDeposited; }
            set { this._lastTotalTaxDeposited = value; }
        }

        public double TotalValueofPurchase
        {
            get { return this._totalValueofPurchase; }
            set { this._totalValueofPurchase = value; }
        }

        public double AmountOfPayment
        {
            get { return this._amountOfPayment; }
            set { this._amountOfPayment = value; }
        }

        public DateTime AmountCreditedDate
        {
            get { return this._amountCreditedDate; }
            set { this._amountCreditedDate = value; }
        }

        /// <summary>
        /// The getter and _taxDeductedDate hold the same value. The builders test the property and
        /// then format the field.
        /// </summary>
        public DateTime TaxDeductedDate
        {
            get { return this._taxDeductedDate; }
            set { this._taxDeductedDate = value; }
        }

        public DateTime DateOfDeposit
        {
            get { return this._dateOfDeposit; }
            set { this._dateOfDeposit = value; }
        }

        public double RateOfTaxDeducted
        {
            get { return this._rateOfTaxDeducted; }
            set { this._rateOfTaxDeducted = value; }
        }

        public string GrossingUpIndicator
        {
            get { return this._grossingUpIndicator; }
            set { this._grossingUpIndicator = value; }
        }

        public string TaxDeductionCertificate
        {
            get { return this._taxDeductionCertificate; }
            set { this._taxDeductionCertificate = value; }
        }

        public string EntryMode
        {
            get { return this._entryMode; }
            set { this._entryMode = value; }
        }

        public string Remarks1
        {
            get { return _remarks1; }
            set { _remarks1 = value; }
        }
        
        public string Remarks3
        {
            get { return _remarks3; }
            set { _remarks3 = value; }
        }
        public string Remarks4
        {
            get { return _remarks4; }
            set { _remarks4 = value; }
        }

        public char PanFlag
        {
            get { return this._panFlag; }
            set { this._panFlag = value; }
        }

        public int PanCounter
        {
            get { return this._panCounter; }
            set { this._panCounter = value; }
        }

        /// <summary>
        /// The builders write this as the final column. Setting it changes only that column.
        /// </summary>
        public string RecordHash
        {
            get { return this._recordHash; }
            set { this._recordHash = value; }
        }

        public int DeductionSNo
        {
            get { return this._deductionSNo; }
            set { this._deductionSNo = value; }
        }

        /// <summary>
        /// Must be set before CorrectionString is called, because that method takes its year rules
        /// from here and not from a parameter.
        /// </summary>
        public int FinancialYear
        {
            get { return this._financialYear; }
            set { this._financialYear = value; }
        }

        public int SeniorCitizen
        {
            get { return this._seniorCitizen; }
            set { this._seniorCitizen = value; }
        }

        public int Gender
        {
            get { return this._Gender; }
            set { this._Gender = value; }
        }

        public int ChallanSectionID
        {
            get { return this._chalanSectionID; }
            set { this._chalanSectionID = value; }
        }

        /// <summary>
        /// Written for Form27 from financial year 2016 onward. The same holds for contactNoDed,
        /// addressDed and identNumDed.
        /// </summary>
        public string emailDed
        {
            get { return _emailDed; }
            set { _emailDed = value; }
        }


        public string contactNoDed
        {
            get { return _contactNoDed; }
            set { _contactNoDed = value; }
        }

        public string addressDed
        {
            get { return _addressDed; }
            set { _addressDed = value; }
        }

        public string identNumDed
        {
            get { return _identNumDed; }
            set { _identNumDed = value; }
        }

        public string CountryDesc { get; set; }
        public string Flat { get; set; }
        public string Building { get; set; }
        public string Road { get; set; }
        public string Area { get; set; }
        public string Town_Or_City { get; set; }

        public int RecordCount
        {
            get { return this._recordCount; }
            set { this._recordCount = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the regular, non-correction "DD" record for the given financialYear. For example,
        /// with batch 3, challan 1 and EReturnID 45 the record starts "^DD^3^1^45^O^". SectionName
        /// must not be null for forms other than Form24, and AckNo must not be null for Form27 from
        /// 2013 onward.
        /// </summary>
        public string RegularString(int financialYear)
        {
            // True for 2013 onward. It switches the book-entry field off and turns on section,
            // certificate number and the Form27 remittance fields.
            bool FY2013 = financialYear > 2012;

            // Accumulates the columns in order. Inserting, removing or reordering an append shifts
            // every column after it.
            StringBuilder ToReturn = new StringBuilder();

            // The record starts with the delimiter. Together with the trim at the end, columns DD
            // and 3 come out as "^DD^3" and not "^DD^3^".
            ToReturn.Append(Delimiter);

            #region Deductee Details

            ToReturn.Append(this.TextWithDelimeter(this.RecordType));

            ToReturn.Append(this.TextWithDelimeter(this.BatchNumber.ToString()));

            ToReturn.Append(this.TextWithDelimeter(this.EreturnChallanNo.ToString()));

            // EReturnID is a base-class value, written as the fourth data column.
            ToReturn.Append(this.TextWithDelimeter(this.EReturnID.ToString()));

            // Mode Of Record will always be 'O'
            ToReturn.Append(this.TextWithDelimeter("O"));

            // Only Form24 carries a serial number here, and a zero serial is written as blank rather
            // than "0".
            if (FormType == FormType.Form24)
                ToReturn.Append(this.TextWithDelimeter((DeducteeSerialNo != 0) ? DeducteeSerialNo.ToString() : string.Empty));
            else
                ToReturn.Append(this.TextWithDelimeter(string.Empty)); //No longer applicable, instead value will be assigned by the Software Starting Qrt 2, 08-09

            // A null deductee code becomes an empty column, so the column count stays fixed.
            ToReturn.Append(this.TextWithDelimeter(((_deducteeCode != null) ? _deducteeCode : string.Empty)));

            // Placeholder in the previous-PAN position that the PAN-details correction fills. It
            // keeps the columns aligned with that layout.
            ToReturn.Append(this.TextWithDelimeter(string.Empty)); //No longer needed

            ToReturn.Append(this.TextWithDelimeter(DeducteePAN));

            // Placeholder in the previous-PAN-reference position used by the PAN-details
            // correction.
            ToReturn.Append(this.TextWithDelimeter(string.Empty));//No longer needed

            // For 2009 the PAN reference is written only when the PAN is one of the three
            // placeholder words, so DeducteePAN must not be null for that year. Every other year
            // writes the reference whatever the PAN holds.
            if (financialYear == 2009)
            {
                if (DeducteePAN.Equals("PANAPPLIED") ||
                    DeducteePAN.Equals("PANINVALID") ||
                    DeducteePAN.Equals("PANNOTAVBL"))
                {
                    ToReturn.Append(this.TextWithDelimeter(DeducteePANReference));
                }
                else
                {
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));
                }
            }
            else
            {
                ToReturn.Append(this.TextWithDelimeter(DeducteePANReference));
            }

            ToReturn.Append(this.TextWithDelimeter(DeducteeName));

            // Each tax amount is written with two decimals under the current culture, so 1500
            // becomes "1500.00" and 12.5 becomes "12.50".
            ToReturn.Append(this.TextWithDelimeter(IncomeTax.ToString("0.00")));

            ToReturn.Append(this.TextWithDelimeter(Surcharge.ToString("0.00")));

            ToReturn.Append(this.TextWithDelimeter(EducationCess.ToString("0.00")));

            ToReturn.Append(this.TextWithDelimeter(TaxDeducted.ToString("0.00")));

            // Placeholder in the previous-tax-deducted position that the correction layouts fill.
            ToReturn.Append(this.TextWithDelimeter(string.Empty));//No longer Needed

            // Both branches give "0.00" for a zero total, so this column always carries a
            // two-decimal amount.
            ToReturn.Append(this.TextWithDelimeter((_totalTaxDeposited != 0 ? _totalTaxDeposited.ToString("0.00") : "0.00")));

            // Placeholder in the previous-deposit-total position that the PAN-details and
            // deduction-details corrections fill.
            ToReturn.Append(this.TextWithDelimeter(string.Empty));

            ToReturn.Append(this.TextWithDelimeter((this._totalValueofPurchase != 0 ? this._totalValueofPurchase.ToString("0.00") : string.Empty)));

            // This layout writes AmountOfPayment here. The correction layouts put PaymentMade in
            // the same column.
            ToReturn.Append(this.TextWithDelimeter(AmountOfPayment.ToString("0.00")));//Deductee Wise Amount Of Payment To Be Given

            // Dates are written day, month, year with no separators, so 7 April 2015 becomes
            // "07042015".
            ToReturn.Append(this.TextWithDelimeter(PaymentDate.ToString("ddMMyyyy")));

            // A tax-deducted date equal to the empty-string conversion counts as absent and gives
            // a blank column, not a formatted sentinel date.
            if (TaxDeductedDate != Jalsano.Framework.Common.ConvertToDateTime(string.Empty))
                ToReturn.Append(this.TextWithDelimeter(_taxDeductedDate.ToString("ddMMyyyy")));
            else
                ToReturn.Append(this.TextWithDelimeter(string.Empty));

            // The deposit date is filled only for Form24. Every other form leaves the column blank.
            if (FormType == FormType.Form24)
                ToReturn.Append(this.TextWithDelimeter(_dateOfDeposit.ToString("ddMMyyyy")));
            else
                ToReturn.Append(this.TextWithDelimeter(string.Empty));

            // The rate uses four decimals, so 10 becomes "10.0000". Form24 leaves it blank, and other
            // forms write "0.0000" when the rate is zero.
            if (FormType != FormType.Form24)
                ToReturn.Append(this.TextWithDelimeter((this.RateOfTaxDeducted != 0 ? this.RateOfTaxDeducted.ToString("0.0000") : "0.0000")));
            else
                ToReturn.Append(this.TextWithDelimeter(string.Empty));

            // The grossing-up column is "Y" or "N" from GrossingUp only for Form27. Other forms
            // leave it blank.
            if (FormType == FormType.Form27)
                ToReturn.Append(this.TextWithDelimeter((this.GrossingUp) ? "Y" : "N"));
            else
                ToReturn.Append(this.TextWithDelimeter(string.Empty));

            // The book-entry flag is written only for non-Form24 forms before 2013. From 2013 it is
            // always blank.
            if (FormType != FormType.Form24 && !FY2013)
                ToReturn.Append(this.TextWithDelimeter((this.BookEntry) ? "Y" : "N"));
            else
                ToReturn.Append(this.TextWithDelimeter(string.Empty));

            // The certificate column is written for every form. A null certificate becomes empty.
            ToReturn.Append(this.TextWithDelimeter(((this._taxDeductionCertificate != null) ? this._taxDeductionCertificate : string.Empty)));

            // Maps the numeric reason to its letter: 1 A, 2 B, 3 C, 4 T, 5 Y, 6 S, 7 Z, 8 R, 9 N.
            // For example, 6 writes "S". Zero, negatives and anything above 9 give a blank column.
            if (NonDeductionReason == 1)
                ToReturn.Append(this.TextWithDelimeter("A"));
            else if (NonDeductionReason == 2)
                ToReturn.Append(this.TextWithDelimeter("B"));
            else if (NonDeductionReason == 3)
                ToReturn.Append(this.TextWithDelimeter("C"));
            else if (NonDeductionReason == 4)
                ToReturn.Append(this.TextWithDelimeter("T"));
            else if (NonDeductionReason == 5)
                ToReturn.Append(this.TextWithDelimeter("Y"));
            else if (NonDeductionReason == 6)
                ToReturn.Append(this.TextWithDelimeter("S"));
            else if (NonDeductionReason == 7)
                ToReturn.Append(this.TextWithDelimeter("Z"));
            else if (NonDeductionReason == 8)
                ToReturn.Append(this.TextWithDelimeter("R"));
            else if (NonDeductionReason == 9)
                ToReturn.Append(this.TextWithDelimeter("N"));

            else
                ToReturn.Append(this.TextWithDelimeter(string.Empty));

            // Only Form26 carries the two remarks. Both columns are still written for other forms
            // to keep positions fixed.
            if (FormType == FormType.Form26)
            {
                ToReturn.Append(this.TextWithDelimeter((this._remarks1 != null) ? this._remarks1 : string.Empty));
                ToReturn.Append(this.TextWithDelimeter((this._remarks3 != null) ? this._remarks3 : string.Empty));
            }
            else
            {
                ToReturn.Append(this.TextWithDelimeter(string.Empty));//Remarks1
                ToReturn.Append(this.TextWithDelimeter(string.Empty));//Remarks3
            }

            // From 2013 the section name and the certificate number are written for every form.
            // Before 2013 both columns are blank.
            ToReturn.Append(this.TextWithDelimeter(FY2013 ? this.SectionName : string.Empty));
            ToReturn.Append(this.TextWithDelimeter(FY2013 ? this.CertNo : string.Empty));
            // The TDS rate is written trimmed, and only for Form27 from 2013 when its text is not
            // empty after trimming.
            ToReturn.Append(this.TextWithDelimeter(FY2013 && FormType == FormType.Form27 && TDSRateasPer.ToString().Trim().Length > 0 ? TDSRateasPer.ToString().Trim() : string.Empty));
            // RemittanceID and, below, CountryID are written only for Form27 from 2013 and only
            // when greater than zero. Zero gives a blank column.
            ToReturn.Append(this.TextWithDelimeter(FY2013 && FormType == FormType.Form27 && this.RemittanceID > 0 ? this.RemittanceID.ToString() : string.Empty));
            // For Form27 from 2013 AckNo must not be null, because its Length is read once the
            // earlier conditions hold.
            ToReturn.Append(this.TextWithDelimeter(FY2013 && FormType == FormType.Form27 && this.AckNo.Length > 0 ? this.AckNo : string.Empty));
            ToReturn.Append(this.TextWithDelimeter(FY2013 && FormType == FormType.Form27 && this.CountryID > 0 ? this.CountryID.ToString() : string.Empty));

            // Email, contact, address and identification number appear only for Form27 from
            // 2016. Here the contact is written as stored, even when it is "0".
            ToReturn.Append(this.TextWithDelimeter((financialYear >= 2016 && FormType == FormType.Form27) ? emailDed : string.Empty));
            // Unlike the PAN-details and deduction-details corrections, this layout writes a
            // contact of "0" as it is.
            ToReturn.Append(this.TextWithDelimeter((financialYear >= 2016 && FormType == FormType.Form27) ? contactNoDed : string.Empty));
            ToReturn.Append(this.TextWithDelimeter((financialYear >= 2016 && FormType == FormType.Form27) ? addressDed : string.Empty));
            ToReturn.Append(this.TextWithDelimeter((financialYear >= 2016 && FormType == FormType.Form27) ? identNumDed : string.Empty));

            // The cash-drawn amount is filled only when the section is exactly "94N". SectionName
            // must be non-null for non-Form24 forms because Equals is called on it.
            if (FormType == FormType.Form24)
                ToReturn.Append(this.TextWithDelimeter(string.Empty));
            else
                ToReturn.Append(this.TextWithDelimeter(SectionName.Equals("94N") ? this.AmtCashDrawn.ToString("0.00") : string.Empty));

            // These four columns are always written empty in every layout, to hold their positions
            // before the record hash.
            ToReturn.Append(this.TextWithDelimeter(string.Empty));//STATE_CD
            ToReturn.Append(this.TextWithDelimeter(string.Empty));//STATE_CD_REMIT
            ToReturn.Append(this.TextWithDelimeter(string.Empty));//FLAG_194LBB_OR_194LBA_OR_194LBBA_RESI_IN_INDIA
            ToReturn.Append(this.TextWithDelimeter(string.Empty));//PATRONISE_BANKING

            // The hash is the last column. Its trailing delimiter is the one the final trim
            // removes.
            ToReturn.Append(this.TextWithDelimeter(RecordHash != null ? RecordHash : string.Empty));

            #endregion

            // Removes only the last character, the trailing caret added after the hash, so the
            // record ends with the hash or with nothing after the last caret when the hash is
            // empty.
            string result = ToReturn.ToString();
            return result.Substring(0, result.Length - 1);
        }

        #endregion

        #region Corrections

        /// <summary>
        /// Read by CorrectionString to choose the Mode letter and to blank columns for Add and
        /// Delete rows.
        /// </summary>
        public CorrectionStatus CorrectionStatus
        {
            get { return _correctionStatus; }
            set { _correctionStatus = value; }
        }

        /// <summary>
        /// CorrectionString takes a parameter with the same name, which hides this property inside
        /// that method. Its switch uses the argument, not the value stored here.
        /// </summary>
        public CorrectionType correctionType
        {
            get { return _correctionType; }
            set { _correctionType = value; }
        }

        /// <summary>
        /// Builds a correction "DD" record in the layout the argument selects: full PAN details,
        /// deduction details only, or the report layout. It reads FinancialYear and
        /// CorrectionStatus from the object, and the PAN-details and report layouts assign Mode as
        /// a side effect.
        /// </summary>
        public string CorrectionString(CorrectionType correctionType)
        {
            StringBuilder ToReturn = null;
            // Uses the FinancialYear property, so 2013 and later turn off book entry and turn on
            // the section, certificate and Form27 remittance columns. 2012 and earlier do the
            // opposite.
            bool FY2013 = FinancialYear > 2012;

            switch (correctionType)
            {
                // The full correction layout. Beside the current values it carries the previous
                // PAN, previous PAN reference, previous tax and previous deposit, and it blanks or
                // fills columns by CorrectionStatus.
                case CorrectionType.DeducteePANDetails:
                    ToReturn = new StringBuilder();

                    // Starts the record with the delimiter, the same as RegularString, so the
                    // final trim leaves no trailing caret.
                    ToReturn.Append(Delimiter);
                    #region Deductee Details

                    ToReturn.Append(this.TextWithDelimeter(this.RecordType));

                    ToReturn.Append(this.TextWithDelimeter(this.BatchNumber.ToString()));

                    ToReturn.Append(this.TextWithDelimeter(this.EreturnChallanNo.ToString()));

                    ToReturn.Append(this.TextWithDelimeter(this.EReturnID.ToString()));

                    // Writes the inherited Mode from the correction status: Add gives "A", Update
                    // gives "U", Delete gives "D", anything else gives "O". The value stays on the
                    // object after this call returns.
                    if (CorrectionStatus == CorrectionStatus.Add)
                        Mode = "A";
                    else if (CorrectionStatus == CorrectionStatus.Update)
                        Mode = "U";
                    else if (CorrectionStatus == CorrectionStatus.Delete)
                        Mode = "D";
                    else
                        Mode = "O";

                    ToReturn.Append(this.TextWithDelimeter(Mode));

                    // A deleted row sends no serial number, even for Form24.
                    if (FormType == FormType.Form24 && CorrectionStatus != Jalsano.Framework.CorrectionStatus.Delete)
                        ToReturn.Append(this.TextWithDelimeter((DeducteeSerialNo != 0) ? DeducteeSerialNo.ToString() : string.Empty));
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));// No longer applicable, instead value will be assigned by the Software Starting Qrt 2, 08-09

                    // The deductee code is sent only for non-Form24 forms, and never for a deletion.
                    if (FormType != FormType.Form24)
                    {
                        // For a deleted row the deductee code column is blank even for forms that
                        // otherwise carry it.
                        if (CorrectionStatus != CorrectionStatus.Delete)
                            ToReturn.Append(this.TextWithDelimeter((_deducteeCode != null) ? _deducteeCode : string.Empty));
                        else
                            ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    }
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    // The previous PAN, previous PAN reference, previous tax and previous deposit
                    // are blank for Add, since an added row has no prior values. For every other
                    // status they are filled.
                    if (CorrectionStatus != CorrectionStatus.Add)
                        ToReturn.Append(this.TextWithDelimeter((LastDeducteePAN != null) ? LastDeducteePAN : string.Empty));
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    // The current PAN sits between the previous PAN and the previous PAN
                    // reference, the same position where RegularString writes its PAN.
                    ToReturn.Append(this.TextWithDelimeter(DeducteePAN));

                    // The previous PAN reference follows the same Add rule as the previous PAN. A
                    // null value becomes an empty column for other statuses.
                    if (CorrectionStatus != CorrectionStatus.Add)
                        ToReturn.Append(this.TextWithDelimeter((LastDeducteePANReference != null) ? LastDeducteePANReference : string.Empty));
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    // In this layout the current PAN reference is written only for the three
                    // placeholder PAN words, in every year and for every status, so DeducteePAN
                    // must not be null.
                    if (DeducteePAN.Equals("PANAPPLIED") ||
                        DeducteePAN.Equals("PANINVALID") ||
                        DeducteePAN.Equals("PANNOTAVBL"))
                    {
                        ToReturn.Append(this.TextWithDelimeter(this.DeducteePANReference));
                    }
                    else
                    {
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    }


                    // Most descriptive fields are blanked on Delete. The tax amounts, deposit
                    // total, purchase value and certificate are still written.
                    if (CorrectionStatus != CorrectionStatus.Delete)
                        ToReturn.Append(this.TextWithDelimeter(DeducteeName));
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    // The tax amounts are written with two decimals for every status, including
                    // Delete.
                    ToReturn.Append(this.TextWithDelimeter(IncomeTax.ToString("0.00")));

                    ToReturn.Append(this.TextWithDelimeter(Surcharge.ToString("0.00")));

                    ToReturn.Append(this.TextWithDelimeter(EducationCess.ToString("0.00")));

                    ToReturn.Append(this.TextWithDelimeter(TaxDeducted.ToString("0.00")));

                    // For non-Add rows a zero previous tax is written as "0.00", never blank.
                    if (CorrectionStatus != CorrectionStatus.Add)
                        ToReturn.Append(this.TextWithDelimeter(LastTaxDeducted != 0 ? LastTaxDeducted.ToString("0.00") : "0.00"));
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    // A zero deposit total gives "0.00", written for every status.
                    ToReturn.Append(this.TextWithDelimeter((this._totalTaxDeposited != 0 ? this._totalTaxDeposited.ToString("0.00") : "0.00")));

                    // Previous deposit total: "0.00" when zero, and blank only for Add rows.
                    if (CorrectionStatus != CorrectionStatus.Add)
                        ToReturn.Append(this.TextWithDelimeter(_lastTotalTaxDeposited != 0 ? _lastTotalTaxDeposited.ToString("0.00") : "0.00"));
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    // The purchase value is blank when zero and otherwise written for every
                    // status.
                    ToReturn.Append(this.TextWithDelimeter((this._totalValueofPurchase != 0 ? this._totalValueofPurchase.ToString("0.00") : string.Empty)));

                    // This layout writes PaymentMade, not AmountOfPayment, and blanks it for
                    // deleted rows.
                    if (CorrectionStatus != CorrectionStatus.Delete)
                        ToReturn.Append(this.TextWithDelimeter(PaymentMade.ToString("0.00")));
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    if (CorrectionStatus != CorrectionStatus.Delete)
                        ToReturn.Append(this.TextWithDelimeter(PaymentDate.ToString("ddMMyyyy")));
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    if (CorrectionStatus != CorrectionStatus.Delete)
                    {
                        // For rows that are not deleted, the same empty-date test as RegularString
                        // decides between a formatted date and a blank.
                        if (TaxDeductedDate != Jalsano.Framework.Common.ConvertToDateTime(string.Empty))
                            ToReturn.Append(this.TextWithDelimeter(_taxDeductedDate.ToString("ddMMyyyy")));
                        else
                            ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    }
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    if (CorrectionStatus != CorrectionStatus.Delete)
                    {
                        // Here the deposit date depends on the form type's numeric value being 1,
                        // not on a named member. Deleted rows stay blank either way.
                        if (Convert.ToInt16(this.FormType) == 1)
                            ToReturn.Append(this.TextWithDelimeter(_dateOfDeposit.ToString("ddMMyyyy")));
                        else
                            ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    }
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    if (CorrectionStatus != CorrectionStatus.Delete)
                    {
                        // The rate uses four decimals for forms other than Form24, so 10 becomes
                        // "10.0000".
                        if (FormType != FormType.Form24)
                            ToReturn.Append(this.TextWithDelimeter((this.RateOfTaxDeducted != 0 ? this.RateOfTaxDeducted.ToString("0.0000") : "0.0000")));
                        else
                            ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    }
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    if (CorrectionStatus != CorrectionStatus.Delete)
                    {
                        // "Y" or "N" from GrossingUp for Form27 rows that are not deleted.
                        // Otherwise blank.
                        if (FormType == FormType.Form27)
                            ToReturn.Append(this.TextWithDelimeter((this.GrossingUp) ? "Y" : "N"));
                        else
                            ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    }
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    if (CorrectionStatus != CorrectionStatus.Delete)
                    {
                        // The book-entry flag appears only for rows that are not deleted, on
                        // non-Form24 forms, before 2013.
                        if (FormType != FormType.Form24 && !FY2013)
                            ToReturn.Append(this.TextWithDelimeter((this.BookEntry) ? "Y" : "N"));
                        else
                            ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    }
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    // The certificate is written for every status, with null becoming empty.
                    ToReturn.Append(this.TextWithDelimeter(((this._taxDeductionCertificate != null) ? this._taxDeductionCertificate : string.Empty)));

                    // For 2009 only an Add row carries a reason code, and only codes A and B are
                    // allowed. Other years use the full nine-code mapping.
                    if (FinancialYear == 2009)
                    {
                        if (CorrectionStatus == CorrectionStatus.Add)
                        {
                            if (NonDeductionReason == 1)
                                ToReturn.Append(this.TextWithDelimeter("A"));
                            else if (NonDeductionReason == 2)
                                ToReturn.Append(this.TextWithDelimeter("B"));
                            else
                                ToReturn.Append(this.TextWithDelimeter(string.Empty));
                        }
                        else
                        {
                            ToReturn.Append(this.TextWithDelimeter(string.Empty));
                        }
                    }
                    else
                    {
                        // Outside 2009 the full nine-letter mapping applies whatever the status.
                        // For example, a reason of 4 writes "T" even for an Update row.
                        if (NonDeductionReason == 1)
                            ToReturn.Append(this.TextWithDelimeter("A"));
                        else if (NonDeductionReason == 2)
                            ToReturn.Append(this.TextWithDelimeter("B"));
                        else if (NonDeductionReason == 3)
                            ToReturn.Append(this.TextWithDelimeter("C"));
                        else if (NonDeductionReason == 4)
                            ToReturn.Append(this.TextWithDelimeter("T"));
                        else if (NonDeductionReason == 5)
                            ToReturn.Append(this.TextWithDelimeter("Y"));
                        else if (NonDeductionReason == 6)
                            ToReturn.Append(this.TextWithDelimeter("S"));
                        else if (NonDeductionReason == 7)
                            ToReturn.Append(this.TextWithDelimeter("Z"));
                        else if (NonDeductionReason == 8)
                            ToReturn.Append(this.TextWithDelimeter("R"));
                        else if (NonDeductionReason == 9)
                            ToReturn.Append(this.TextWithDelimeter("N"));
                        else
                            ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    }

                    // The Form26 remarks are written whatever the status, so a deleted Form26 row
                    // still carries them.
                    if (FormType == FormType.Form26)
                    {
                        ToReturn.Append(this.TextWithDelimeter((this._remarks1 != null) ? this._remarks1 : string.Empty));
                        ToReturn.Append(this.TextWithDelimeter((this._remarks3 != null) ? this._remarks3 : string.Empty));
                    }
                    else
                    {
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    }

                    // The section name and the certificate number need both a year from 2013 and a
                    // status other than Delete. Otherwise the columns are blank.
                    ToReturn.Append(this.TextWithDelimeter(FY2013 && CorrectionStatus != Jalsano.Framework.CorrectionStatus.Delete ? this.SectionName : string.Empty));
                    ToReturn.Append(this.TextWithDelimeter(FY2013 && CorrectionStatus != Jalsano.Framework.CorrectionStatus.Delete ? this.CertNo : string.Empty));
                    // This check does not trim before testing the length, but the value is still
                    // written trimmed.
                    ToReturn.Append(this.TextWithDelimeter(FY2013 && CorrectionStatus != Jalsano.Framework.CorrectionStatus.Delete && FormType == FormType.Form27 && TDSRateasPer.ToString().Length > 0 ? TDSRateasPer.ToString().Trim() : string.Empty));
                    ToReturn.Append(this.TextWithDelimeter(FY2013 && CorrectionStatus != Jalsano.Framework.CorrectionStatus.Delete && FormType == FormType.Form27 && this.RemittanceID > 0 ? this.RemittanceID.ToString() : string.Empty));
                    // For Form27 rows that are not deleted, from 2013, AckNo must not be null
                    // because its Length is read.
                    ToReturn.Append(this.TextWithDelimeter(FY2013 && CorrectionStatus != Jalsano.Framework.CorrectionStatus.Delete && FormType == FormType.Form27 && this.AckNo.Length > 0 ? this.AckNo : string.Empty));
                    ToReturn.Append(this.TextWithDelimeter(FY2013 && CorrectionStatus != Jalsano.Framework.CorrectionStatus.Delete && FormType == FormType.Form27 && this.CountryID > 0 ? this.CountryID.ToString() : string.Empty));

                    // The 2016 Form27 contact columns do not depend on the status, so deleted rows
                    // still carry them.
                    ToReturn.Append(this.TextWithDelimeter((FinancialYear >= 2016 && FormType == FormType.Form27) ? emailDed : string.Empty));
                    // A contact stored as "0" is written blank here, while RegularString writes it
                    // unchanged.
                    ToReturn.Append(this.TextWithDelimeter((FinancialYear >= 2016 && FormType == FormType.Form27 && contactNoDed != "0") ? contactNoDed : string.Empty));
                    ToReturn.Append(this.TextWithDelimeter((FinancialYear >= 2016 && FormType == FormType.Form27) ? addressDed : string.Empty));
                    ToReturn.Append(this.TextWithDelimeter((FinancialYear >= 2016 && FormType == FormType.Form27) ? identNumDed : string.Empty));

                    // SectionName must not be null for forms other than Form24. Only an exact
                    // "94N" writes the cash-drawn amount with two decimals.
                    if (FormType == FormType.Form24)
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    else
                        ToReturn.Append(this.TextWithDelimeter(SectionName.Equals("94N") ? this.AmtCashDrawn.ToString("0.00") : string.Empty));

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//STATE_CD
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//STATE_CD_REMIT
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//FLAG_194LBB_OR_194LBA_OR_194LBBA_RESI_IN_INDIA
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//PATRONISE_BANKING
                    // The hash closes the record for every status.
                    ToReturn.Append(this.TextWithDelimeter(RecordHash != null ? RecordHash : string.Empty));

                    #endregion
                    break;
                // The deduction-details layout sends only the key fields, the PAN, the previous
                // tax, the previous deposit, the Form26 remarks and the 2016 Form27 contact
                // fields. Every other column is an empty placeholder.
                case CorrectionType.DeducteeDeductionDetails:
                    // Writes only the key columns, the current PAN, the previous tax and deposit,
                    // the Form26 remarks and the 2016 Form27 contact columns. CorrectionStatus
                    // does not affect any column.
                    ToReturn = new StringBuilder();

                    ToReturn.Append(Delimiter);

                    ToReturn.Append(this.TextWithDelimeter(this.RecordType));

                    ToReturn.Append(this.TextWithDelimeter(this.BatchNumber.ToString()));

                    ToReturn.Append(this.TextWithDelimeter(this.EreturnChallanNo.ToString()));

                    ToReturn.Append(this.TextWithDelimeter(this.EReturnID.ToString()));

                    // Mode is not recalculated in this case. It writes whatever was last assigned,
                    // for example "U" after a PAN-details call on an Update row or "O" after a
                    // report call, and null becomes empty.
                    ToReturn.Append(this.TextWithDelimeter((Mode != null) ? Mode : string.Empty));

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//SRNo

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Challan

                    // The previous-PAN column is left blank here. Only the current PAN is sent.
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//LastPAN

                    ToReturn.Append(this.TextWithDelimeter(DeducteePAN));

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//LastPANRef

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//PAN Reference

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Deductee Name

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Income Tax

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Surcharge

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Edu cess

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Tax Deducted

                    // The previous tax is always filled, with "0.00" when zero, whatever the
                    // correction status.
                    ToReturn.Append(this.TextWithDelimeter(LastTaxDeducted != 0 ? LastTaxDeducted.ToString("0.00") : "0.00"));

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Total Tax Deposited In Respect Of Deductee

                    // The previous deposit total is always filled, with "0.00" when zero.
                    ToReturn.Append(this.TextWithDelimeter(_lastTotalTaxDeposited != 0 ? _lastTotalTaxDeposited.ToString("0.00") : "0.00"));//Last Total Tax Deposited In Respect Of Deductee

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Total Value Of Purchase

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Amount

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Payment Date

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Tax Deducted Date

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Date Of Deposit

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Rate Of Tax Deducted

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Grosssing Up Indicator

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Book Entry

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Certificate

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Reason For Non Deduction

                    // Reads through the Remarks1 and Remarks3 properties. A null remark still
                    // gives an empty column because TextWithDelimeter joins null as empty.
                    ToReturn.Append(this.TextWithDelimeter(((FormType == FormType.Form26) ? Remarks1 : string.Empty)));

                    ToReturn.Append(this.TextWithDelimeter(((FormType == FormType.Form26) ? Remarks3 : string.Empty)));

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Section
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Certificate no.
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//TDSRate
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//RemittanceID
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//AckNo
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//CountryID

                    // Only the four contact columns keep data in the remittance area. The section,
                    // certificate, rate, remittance, acknowledgement and country columns above
                    // stay blank.
                    ToReturn.Append(this.TextWithDelimeter(((FinancialYear >= 2016 && FormType == FormType.Form27) ? emailDed : string.Empty)));
                    // The same "0" contact rule as the PAN-details layout: a stored "0" is written
                    // blank.
                    ToReturn.Append(this.TextWithDelimeter(((FinancialYear >= 2016 && FormType == FormType.Form27 && contactNoDed != "0") ? contactNoDed : string.Empty)));
                    ToReturn.Append(this.TextWithDelimeter(((FinancialYear >= 2016 && FormType == FormType.Form27) ? addressDed : string.Empty)));
                    ToReturn.Append(this.TextWithDelimeter(((FinancialYear >= 2016 && FormType == FormType.Form27) ? identNumDed : string.Empty)));

                    // The cash-drawn column is always blank in this layout, so SectionName is
                    // never read here.
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Amount Cash Drawn

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//STATE_CD
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//STATE_CD_REMIT
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//FLAG_194LBB_OR_194LBA_OR_194LBBA_RESI_IN_INDIA
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//PATRONISE_BANKING
                    // The hash is the final column, and the shared trim after the switch removes
                    // its trailing caret.
                    ToReturn.Append(this.TextWithDelimeter((RecordHash != null) ? RecordHash : string.Empty));

                    break;

                case CorrectionType.Challan:
                    break;

                // The report layout follows the regular layout, except that Mode is forced to "O".
                // The deductee code still respects Delete, and the 2009 reason rule is the
                // A/B-only rule.
                case CorrectionType.ReportGeneration:
                    // The report layout mirrors RegularString but reads FinancialYear and
                    // PaymentMade, and it lets Delete suppress only the deductee code.
                    ToReturn = new StringBuilder();

                    ToReturn.Append(Delimiter);
                    #region Deductee Details

                    ToReturn.Append(this.TextWithDelimeter(this.RecordType));

                    ToReturn.Append(this.TextWithDelimeter(this.BatchNumber.ToString()));

                    ToReturn.Append(this.TextWithDelimeter(this.EreturnChallanNo.ToString()));

                    ToReturn.Append(this.TextWithDelimeter(this.EReturnID.ToString()));

                    // The assignment stays on the object after the call, so a later
                    // deduction-details call on the same object writes "O" in its Mode column.
                    Mode = "O";

                    ToReturn.Append(this.TextWithDelimeter(Mode));

                    // Unlike the PAN-details case, a deleted row here still writes its Form24
                    // serial number.
                    if (FormType == FormType.Form24)
                        ToReturn.Append(this.TextWithDelimeter((DeducteeSerialNo != 0) ? DeducteeSerialNo.ToString() : string.Empty));
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));// No longer applicable, instead value will be assigned by the Software Starting Qrt 2, 08-09

                    if (FormType != FormType.Form24)
                    {
                        if (CorrectionStatus != CorrectionStatus.Delete)
                            ToReturn.Append(this.TextWithDelimeter((_deducteeCode != null) ? _deducteeCode : string.Empty));
                        else
                            ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    }
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    // Placeholder in the previous-PAN position, kept so this layout lines up with
                    // the PAN-details layout.
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//No longer Needed 			

                    ToReturn.Append(this.TextWithDelimeter(DeducteePAN));

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//No longer Needed

                    // The current PAN reference is written only for the three placeholder PAN
                    // words in every year, so DeducteePAN must not be null.
                    if (DeducteePAN.Equals("PANAPPLIED") ||
                        DeducteePAN.Equals("PANINVALID") ||
                        DeducteePAN.Equals("PANNOTAVBL"))
                    {
                        ToReturn.Append(this.TextWithDelimeter(this.DeducteePANReference));
                    }
                    else
                    {
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    }


                    // The deductee name is written even when CorrectionStatus is Delete, unlike
                    // the PAN-details case.
                    ToReturn.Append(this.TextWithDelimeter(DeducteeName));

                    ToReturn.Append(this.TextWithDelimeter(IncomeTax.ToString("0.00")));

                    ToReturn.Append(this.TextWithDelimeter(Surcharge.ToString("0.00")));

                    ToReturn.Append(this.TextWithDelimeter(EducationCess.ToString("0.00")));

                    ToReturn.Append(this.TextWithDelimeter(TaxDeducted.ToString("0.00")));

                    // Placeholder in the previous-tax-deducted position that the other correction
                    // layouts fill.
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//Last Tax Deducted

                    ToReturn.Append(this.TextWithDelimeter((this._totalTaxDeposited != 0 ? this._totalTaxDeposited.ToString("0.00") : "0.00")));

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//No Longer Being Used Starting Qtr2 '08-'09

                    ToReturn.Append(this.TextWithDelimeter((this._totalValueofPurchase != 0 ? this._totalValueofPurchase.ToString("0.00") : string.Empty)));

                    // Writes PaymentMade with two decimals, where RegularString uses
                    // AmountOfPayment.
                    ToReturn.Append(this.TextWithDelimeter(PaymentMade.ToString("0.00")));

                    ToReturn.Append(this.TextWithDelimeter(PaymentDate.ToString("ddMMyyyy")));

                    if (TaxDeductedDate != Jalsano.Framework.Common.ConvertToDateTime(string.Empty))
                        ToReturn.Append(this.TextWithDelimeter(_taxDeductedDate.ToString("ddMMyyyy")));
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    // The deposit date is written only for Form24, tested through the named member
                    // as in RegularString.
                    if (FormType == FormType.Form24)
                        ToReturn.Append(this.TextWithDelimeter(_dateOfDeposit.ToString("ddMMyyyy")));
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));


                    if (FormType != FormType.Form24)
                        ToReturn.Append(this.TextWithDelimeter((this.RateOfTaxDeducted != 0 ? this.RateOfTaxDeducted.ToString("0.0000") : "0.0000")));
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    if (FormType == FormType.Form27)
                        ToReturn.Append(this.TextWithDelimeter((this.GrossingUp) ? "Y" : "N"));
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    if (FormType != FormType.Form24 && !FY2013)
                        ToReturn.Append(this.TextWithDelimeter((this.BookEntry) ? "Y" : "N"));
                    else
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));

                    ToReturn.Append(this.TextWithDelimeter(((this._taxDeductionCertificate != null) ? this._taxDeductionCertificate : string.Empty)));

                    // For 2009 only reasons 1 and 2 map, to "A" and "B". Unlike the PAN-details
                    // case, no Add-only condition applies.
                    if (FinancialYear == 2009)
                    {
                        if (NonDeductionReason == 1)
                            ToReturn.Append(this.TextWithDelimeter("A"));
                        else if (NonDeductionReason == 2)
                            ToReturn.Append(this.TextWithDelimeter("B"));
                        else
                            ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    }
                    else
                    {
                        // Every year other than 2009 uses the full mapping, for example 7 to "Z"
                        // and 9 to "N".
                        if (NonDeductionReason == 1)
                            ToReturn.Append(this.TextWithDelimeter("A"));
                        else if (NonDeductionReason == 2)
                            ToReturn.Append(this.TextWithDelimeter("B"));
                        else if (NonDeductionReason == 3)
                            ToReturn.Append(this.TextWithDelimeter("C"));
                        else if (NonDeductionReason == 4)
                            ToReturn.Append(this.TextWithDelimeter("T"));
                        else if (NonDeductionReason == 5)
                            ToReturn.Append(this.TextWithDelimeter("Y"));
                        else if (NonDeductionReason == 6)
                            ToReturn.Append(this.TextWithDelimeter("S"));
                        else if (NonDeductionReason == 7)
                            ToReturn.Append(this.TextWithDelimeter("Z"));
                        else if (NonDeductionReason == 8)
                            ToReturn.Append(this.TextWithDelimeter("R"));
                        else if (NonDeductionReason == 9)
                            ToReturn.Append(this.TextWithDelimeter("N"));
                        else
                            ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    }

                    if (FormType == FormType.Form26)
                    {
                        ToReturn.Append(this.TextWithDelimeter((this._remarks1 != null) ? this._remarks1 : string.Empty));
                        ToReturn.Append(this.TextWithDelimeter((this._remarks3 != null) ? this._remarks3 : string.Empty));
                    }
                    else
                    {
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    }

                    // From 2013 the section and certificate number are written whatever the
                    // status. Only the deductee code above reacts to Delete.
                    ToReturn.Append(this.TextWithDelimeter(FY2013 ? this.SectionName : string.Empty));
                    ToReturn.Append(this.TextWithDelimeter(FY2013 ? this.CertNo : string.Empty));
                    // The Form27 rate, remittance, acknowledgement and country columns follow the
                    // same rules as RegularString, and AckNo must not be null for Form27 from
                    // 2013.
                    ToReturn.Append(this.TextWithDelimeter(FY2013 && FormType == FormType.Form27 && TDSRateasPer.ToString().Length > 0 ? TDSRateasPer.ToString().Trim() : string.Empty));
                    ToReturn.Append(this.TextWithDelimeter(FY2013 && FormType == FormType.Form27 && this.RemittanceID > 0 ? this.RemittanceID.ToString() : string.Empty));
                    ToReturn.Append(this.TextWithDelimeter(FY2013 && FormType == FormType.Form27 && this.AckNo.Length > 0 ? this.AckNo : string.Empty));
                    ToReturn.Append(this.TextWithDelimeter(FY2013 && FormType == FormType.Form27 && this.CountryID > 0 ? this.CountryID.ToString() : string.Empty));
                    // The 2016 Form27 contact columns are written as stored, so a contact of "0"
                    // appears as "0".
                    ToReturn.Append(this.TextWithDelimeter((FinancialYear >= 2016 && FormType == FormType.Form27) ? emailDed : string.Empty));
                    ToReturn.Append(this.TextWithDelimeter((FinancialYear >= 2016 && FormType == FormType.Form27) ? contactNoDed : string.Empty));
                    ToReturn.Append(this.TextWithDelimeter((FinancialYear >= 2016 && FormType == FormType.Form27) ? addressDed : string.Empty));
                    ToReturn.Append(this.TextWithDelimeter((FinancialYear >= 2016 && FormType == FormType.Form27) ? identNumDed : string.Empty));

                    // SectionName must not be null for forms other than Form24. An exact "94N"
                    // writes AmtCashDrawn with two decimals.
                    if (FormType == FormType.Form24)
                        ToReturn.Append(this.TextWithDelimeter(string.Empty));
                    else
                        ToReturn.Append(this.TextWithDelimeter(SectionName.Equals("94N") ? this.AmtCashDrawn.ToString("0.00") : string.Empty));

                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//STATE_CD
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//STATE_CD_REMIT
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//FLAG_194LBB_OR_194LBA_OR_194LBBA_RESI_IN_INDIA
                    ToReturn.Append(this.TextWithDelimeter(string.Empty));//PATRONISE_BANKING
                    // The hash is the last column of the report layout.
                    ToReturn.Append(this.TextWithDelimeter(RecordHash != null ? RecordHash : string.Empty));

                    #endregion
                    break;
            }

            // Turns the accumulated columns into one string. A record built as "^DD^3^abc^" comes
            // out as "^DD^3^abc".
            string result = ToReturn.ToString();
            return result.Substring(0, result.Length - 1);
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Appends the caret after the given text. C# string concatenation treats a null textToAdd
        /// as empty, so a null value gives a bare "^", an empty column, and no exception.
        /// </summary>
        private string TextWithDelimeter(string textToAdd)
        {
            return textToAdd + Delimiter;
        }

        #endregion
    }
}
