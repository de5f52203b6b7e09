/*
 * Holds the batch header of a caret-delimited return file and turns it into one text row. The
 * class extends Deductor, from which it reads name, address, contact, RRR, PAN and GovtAdd values,
 * and it adds its own batch totals, counts and correction settings as plain get/set properties.
 * RegularString builds the regular-file row, and CorrectionString_Modify and
 * CorrectionString_Cancel build modify and cancel rows in the same column order. CorrectionString
 * builds a separate layout whose content depends on the CorrectionType passed in. Every builder
 * adds each column through TextWithDelimeter, which puts a caret after it, and then cuts the last
 * caret off the finished string.
 */
using System;
using System.Collections.Generic;
using Jalsano.Framework;
using System.Text;

namespace Jalsano.TDS.BusinessObjects.EReturn
{
    /// <summary>
    /// Many columns in the rows below come from members inherited from Deductor rather than
    /// declared here, such as DeductorName, Address1 to Address5, StateID, PAN, Quarter,
    /// ResponsiblePersons and the GovtAdd values. Those base members must be filled before any
    /// builder runs. Clone satisfies ICloneable by copying the object field by field.
    /// </summary>
    public class eReturnBatchHeaderF24G : Deductor, ICloneable
    {

        /// <summary>
        /// This is the column separator for every row. TextWithDelimeter writes it after each
        /// value, and the builders drop only the final character. If it were changed to a string
        /// longer than one character, the rest of the separator would remain at the end of each
        /// row.
        /// </summary>
        private String Delimiter = @"^";
        #region [ Private Variables ]
        private int month;
        private int lineNumber;
        private int bhId;

        /// <summary>
        /// New record:0  Existing record Modified:1  Cancel record:2
        /// </summary>
        private String transactionType;
        private String ain;
        private string lastAIN;
        /// <summary>
        /// The regular, modify and cancel rows write this value. The default of 0 is printed as an
        /// empty column rather than as "0".
        /// </summary>
        private int lastFinancialYear;
        private String aoCatergoy;

        private String lastAOCategory;

        /// <summary>
        /// Filler1 to Filler5 go into fixed columns of the regular row. The modify row prints a
        /// literal "1" in the Filler1 column, and the cancel row leaves all fillers empty. Among
        /// the correction variants, only C1 prints Filler2.
        /// </summary>
        private String filler1;
        private String filler2;
        private String filler3;
        private String filler4;
        private String filler5;


        /// <summary>
        /// The C2 and C3 variants read this as a string switch. Exactly "1" fills their address,
        /// contact and GovtAdd columns. Any other value, null included, leaves those columns empty.
        /// </summary>
        private String batchUpdationIndicator;
        private String mRRRNo;
        private String monthOfTransferVoucher;
        private int numberOfTransactionsCount;
        /// <summary>
        /// Each of the four form groups (24Q, 26Q, 27Q, 27EQ) has a transaction count and two
        /// amounts. The regular and modify rows write them as count, then amount deducted or
        /// collected, then amount remitted, group after group.
        /// </summary>
        private int form24QddoTransactionsCount;
        private double totTaxDeductdOrCollectdAmtForm24Q;
        private double totTaxRemittedAmtForm24Q;
        private int form26QddoTransactionsCount;
        private double totTaxDeductdOrCollectdAmtForm26Q;
        private double totTaxRemittedAmtForm26Q;
        private int form27QddoTransactionsCount;
        private double totTaxDeductdOrCollectdAmtForm27Q;
        private double totTaxRemittedAmtForm27Q;
        private int form27eqddoTransactionsCount;
        private double totTaxDeductdOrCollectdAmtForm27EQ;
        private double totTaxRemittedAmtForm27EQ;
        private String paoRegistrationNumber;
        
        /// <summary>
        /// This count is kept as text, so it is written exactly as stored rather than formatted
        /// like the integer counts beside it. The cancel row writes "0" in its place.
        /// </summary>
        private string countOfDistinctDDOTAN;

        private double totalAmountOfTaxDeducted;
        private double totalAmountOfTaxRemitted;
        private int countOfDDORecordsAdded;
        private int countOfDDORecordsUpdated;
        private int countOfDDORecoredDeleted;

        private String receiptNo;
        private String batchHeaderRecordHash;

        /// <summary>
        /// The C2, C3, C5 and C9 variants write this in the fourth column of the correction row.
        /// C1, C4 and Y leave that column empty.
        /// </summary>
        private int challanCount;
        /// <summary>
        /// The correction rows map this to "24Q", "26Q" or "27Q". Any other FormType value gives an
        /// empty form column.
        /// </summary>
        private FormType formNumber;

        private String lastTAN;
        private String tan;
        private int assessmentYear;

        private Quarter period;

        private String deductorBranch;
        private String mRemarks;
        /// <summary>
        /// This is a whole number, but the rows format it with "0.00", so 1500 becomes "1500.00".
        /// Only the C2, C3 and C9 variants write it.
        /// </summary>
        private long totalChallanAmount;
        private String tdsCircle;
        /// <summary>
        /// Only C4 writes both salaryCount and grossSalary. C5 writes the count alone. The other
        /// builders ignore both fields.
        /// </summary>
        private int salaryCount;
        private double grossSalary;

        private String lastDeductorType;

        private String recordHash;

        /// <summary>
        /// This is a single-letter code that C1, C2 and C3 test with case-sensitive string Equals.
        /// C1 always calls Equals on it, and C2 and C3 do so when BatchUpdationIndicator is "1". On
        /// those paths a null value throws NullReferenceException.
        /// </summary>
        private String deductorType;
        private CorrectionStatusF24G correctionStatus;
        private CorrectionType correctiontype;
     
   
        #endregion


        #region [ Public Properties ]

        /// <summary>
        /// The getter always returns "BH" and the setter discards its value. Any assignment, from
        /// binding or copying code, has no effect on the rows.
        /// </summary>
        public string RecordType { get { return "BH"; } set { } }

        /// <summary>
        /// Month number of 1st Working Date
        /// </summary>
        public int MonthId { get { return month; } set { month = value; } }
        public int LineNumber { get { return lineNumber; } set { lineNumber = value; } }
        public int BHid { get { return bhId; } set { bhId = value; } }
        /// <summary>
        /// This is fixed at 1 and the setter does nothing, so every row this class builds carries
        /// batch number 1.
        /// </summary>
        public int BatchNumber { get { return 1; } set { } }

        /// <summary>
        /// New record:0  Existing record Modified:1  Cancel record:2
        /// </summary>
        public string TransactionType { get { return transactionType; } set { transactionType = value; } }
        /// <summary>
        /// The AIN column of the regular, modify and cancel rows is filled from GovtAddAIN,
        /// inherited from Deductor, not from this property.
        /// </summary>
        public string AIN { get { return ain; } set { ain = value; } }
        /// <summary>
        /// The regular, modify and cancel rows pass this without a null check. A null value still
        /// becomes an empty column because string concatenation treats null as empty.
        /// CorrectionString does not write it.
        /// </summary>
        public string LastAIN { get { return lastAIN; } set { lastAIN = value; } }
        public int LastFinancialYear { get { return lastFinancialYear; } set { lastFinancialYear = value; } }
        /// <summary>
        /// No builder writes this value. Each builder computes the AO category letter itself, and
        /// only LastAOCategory is copied into the rows.
        /// </summary>
        public string AOCatergoy { get { return aoCatergoy; } set { aoCatergoy = value; } }
        /// <summary>
        /// The regular and modify rows write this value. The cancel row leaves its column empty.
        /// </summary>
        public string LastAOCategory { get { return lastAOCategory; } set { lastAOCategory = value; } }

        public string Filler1 { get { return filler1; } set { filler1 = value; } }
        public string Filler2 { get { return filler2; } set { filler2 = value; } }
        public string Filler3 { get { return filler3; } set { filler3 = value; } }
        public string Filler4 { get { return filler4; } set { filler4 = value; } }
        public string Filler5 { get { return filler5; } set { filler5 = value; } }



        // For Correction
        public string BatchUpdationIndicator { get { return batchUpdationIndicator; } set { batchUpdationIndicator = value; } }
        /// <summary>
        /// The regular, modify and cancel rows write this after OriginalRRRNo and PreviousRRRNo
        /// from Deductor, with RRRDate after it. CorrectionString does not write RRRNo or RRRDate.
        /// </summary>
        public string RRRNo { get { return mRRRNo; } set { mRRRNo = value; } }
        /// <summary>
        /// RegularString pads one-digit months with a leading zero. The modify and cancel rows
        /// print the value exactly as stored.
        /// </summary>
        public string MonthOfTransferVoucher { get { return monthOfTransferVoucher; } set { monthOfTransferVoucher = value; } }

        public int NumberOfTransactionsCount { get { return numberOfTransactionsCount; } set { numberOfTransactionsCount = value; } }
        public int Form24QDDOTransactionsCount { get { return form24QddoTransactionsCount; } set { form24QddoTransactionsCount = value; } }
        public double TotTaxDeductdOrCollectdAmtForm24Q { get { return totTaxDeductdOrCollectdAmtForm24Q; } set { totTaxDeductdOrCollectdAmtForm24Q = value; } }
        public double TotTaxRemittedAmtForm24Q { get { return totTaxRemittedAmtForm24Q; } set { totTaxRemittedAmtForm24Q = value; } }


        public int Form26QDDOTransactionsCount { get { return form26QddoTransactionsCount; } set { form26QddoTransactionsCount = value; } }
        public double TotTaxDeductdOrCollectdAmtForm26Q { get { return totTaxDeductdOrCollectdAmtForm26Q; } set { totTaxDeductdOrCollectdAmtForm26Q = value; } }
        public double TotTaxRemittedAmtForm26Q { get { return totTaxRemittedAmtForm26Q; } set { totTaxRemittedAmtForm26Q = value; } }

        public int Form27QDDOTransactionsCount { get { return form27QddoTransactionsCount; } set { form27QddoTransactionsCount = value; } }
        public double TotTaxDeductdOrCollectdAmtForm27Q { get { return totTaxDeductdOrCollectdAmtForm27Q; } set { totTaxDeductdOrCollectdAmtForm27Q = value; } }
        public double TotTaxRemittedAmtForm27Q { get { return totTaxRemittedAmtForm27Q; } set { totTaxRemittedAmtForm27Q = value; } }


        public int Form27EQDDOTransactionsCount { get { return form27eqddoTransactionsCount; } set { form27eqddoTransactionsCount = value; } }
        public double TotTaxDeductdOrCollectdAmtForm27EQ { get { return totTaxDeductdOrCollectdAmtForm27EQ; } set { totTaxDeductdOrCollectdAmtForm27EQ = value; } }
        public double TotTaxRemittedAmtForm27EQ { get { return totTaxRemittedAmtForm27EQ; } set { totTaxRemittedAmtForm27EQ = value; } }

        public string PAORegistrationNumber { get { return paoRegistrationNumber; } set { paoRegistrationNumber = value; } }

        public string CountOfDistinctDDOTAN { get { return countOfDistinctDDOTAN; } set { countOfDistinctDDOTAN = value; } }

        public double TotalAmountOfTaxDeducted { get { return totalAmountOfTaxDeducted; } set { totalAmountOfTaxDeducted = value; } }
        public double TotalAmountOfTaxRemitted { get { return totalAmountOfTaxRemitted; } set { totalAmountOfTaxRemitted = value; } }
        public int CountOfDDORecordsAdded { get { return countOfDDORecordsAdded; } set { countOfDDORecordsAdded = value; } }
        public int CountOfDDORecordsUpdated { get { return countOfDDORecordsUpdated; } set { countOfDDORecordsUpdated = value; } }
        public int CountOfDDORecoredDeleted { get { return countOfDDORecoredDeleted; } set { countOfDDORecoredDeleted = value; } }
        public String ReceiptNo { get { return receiptNo; } set { receiptNo = value; } }
        /// <summary>
        /// The regular, modify and cancel rows write this hash in their final column. RecordHash
        /// further down is not among the columns built here.
        /// </summary>
        public String BatchHeaderRecordHash { get { return batchHeaderRecordHash; } set { batchHeaderRecordHash = value; } }

        public int ChallanCount { get { return challanCount; } set { challanCount = value; } }

        public FormType FormNumber { get { return formNumber; } set { formNumber = value; } }

        /// <summary>
        /// Every correction variant writes this, with null printed as an empty column.
        /// </summary>
        public string LastTAN { get { return lastTAN; } set { lastTAN = value; } }
        /// <summary>
        /// Every correction variant writes TAN except C5, which leaves that column empty.
        /// </summary>
        public String TAN { get { return tan; } set { tan = value; } }
        /// <summary>
        /// The correction rows turn this into a six-digit two-year label, so it needs at least
        /// three digits for the Substring call they make.
        /// </summary>
        public int AssesmentYear { get { return assessmentYear; } set { assessmentYear = value; } }



        public Quarter Period { get { return period; } set { period = value; } }

        public string DeductorBranch { get { return deductorBranch; } set { deductorBranch = value; } }
        public string remarks { get { return mRemarks; } set { mRemarks = value; } }
        public long TotalChallanAmount { get { return totalChallanAmount; } set { totalChallanAmount = value; } }


        public string TDSCircle { get { return tdsCircle; } set { tdsCircle = value; } }
        public int SalaryCount { get { return salaryCount; } set { salaryCount = value; } }
        /// <summary>
        /// This property is backed by grossSalary. Only C4 writes it, formatted with "0.00".
        /// </summary>
        public double TotalSalaryAmount { get { return grossSalary; } set { grossSalary = value; } }

        public string LastDeductorType { get { return lastDeductorType; } set { lastDeductorType = value; } }

        /// <summary>
        /// Hash 0f  all fields of BatchHeader
        /// </summary>
        public string RecordHash { get { return recordHash; } set { recordHash = value; } }
        public string DeductorType { get { return deductorType; } set { deductorType = value; } }

        /// <summary>
        /// No builder reads these lists. Clone copies only their references, so a clone and its
        /// original share the same list objects.
        /// </summary>
        public List<eReturnChallan> LinkedChallans { get; set; }
        public List<eReturnChallan> UnLinkedChallans { get; set; }
        public List<eReturnChallan> DummyChallans { get; set; }
        public List<eReturnSalaryDetail> SalaryDetails { get; set; }
        

        #endregion
       

        #region Regular File
        /// <summary>
        /// Builds the regular-file row. It starts with an empty token column, then writes header,
        /// deductor identity and address, responsible person, years, AO letter, fillers,
        /// transaction total, RRR block, month, responsible-person address, GovtAdd codes, the four
        /// per-form groups and the DDO summary counts. StateID and the contact strings are printed
        /// directly. ResponsiblePersons must be set, or its first use throws
        /// NullReferenceException.
        /// </summary>
        public string RegularString()
        {
            StringBuilder strRegularStringBuilder = new StringBuilder();


            // The empty first value yields a leading caret. For example, "", "BH" and "1" give
            // "^BH^1^" before the trailing caret is trimmed at the end.
            strRegularStringBuilder.Append(TextWithDelimeter(string.Empty));        //Token

            strRegularStringBuilder.Append(TextWithDelimeter(RecordType));          //BATCH HEADER

            strRegularStringBuilder.Append(TextWithDelimeter(BatchNumber.ToString())); //ONE

            strRegularStringBuilder.Append(TextWithDelimeter(TransactionType == null ? string.Empty : TransactionType)); //EMPTY FIELD

            // if gov deductor then AIN 

            strRegularStringBuilder.Append(TextWithDelimeter(GovtAddAIN == null ? string.Empty : GovtAddAIN));

            // LastAIN, the name and the address lines have no null checks. A null value still ends
            // up as an empty column through concatenation in TextWithDelimeter.
            strRegularStringBuilder.Append(TextWithDelimeter(LastAIN));
            strRegularStringBuilder.Append(TextWithDelimeter(DeductorName));

            strRegularStringBuilder.Append(TextWithDelimeter(Address1));
            strRegularStringBuilder.Append(TextWithDelimeter(Address2));
            strRegularStringBuilder.Append(TextWithDelimeter(Address3));
            strRegularStringBuilder.Append(TextWithDelimeter(Address4));
            strRegularStringBuilder.Append(TextWithDelimeter(Address5));
            // StateID is printed as its number even when it is -1. Only the modify row turns -1
            // into an empty column.
            strRegularStringBuilder.Append(TextWithDelimeter(StateID.ToString()));

            strRegularStringBuilder.Append(TextWithDelimeter(PinCode));

            strRegularStringBuilder.Append(TextWithDelimeter(STDCode));
            strRegularStringBuilder.Append(TextWithDelimeter(PhoneNumber));

            strRegularStringBuilder.Append(TextWithDelimeter(EmailAddress));

            // Calling PersonName and Designation on ResponsiblePersons requires that object to be
            // set. A null value in either string prints as an empty column.
            strRegularStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.PersonName));
            strRegularStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.Designation));

            // FinancialYear is printed as a plain number here, such as "2010". The correction
            // variants print a two-year label such as "201011" instead.
            strRegularStringBuilder.Append(TextWithDelimeter(FinancialYear.ToString()));

            // The year's text is compared with "0", so an unset year of 0 prints as empty and 2009
            // prints as "2009".
            strRegularStringBuilder.Append(TextWithDelimeter(LastFinancialYear.ToString() != "0" ? LastFinancialYear.ToString() : string.Empty));
            // This writes "S" only when DeductorTypeID equals 6 and "A" for every other id. The
            // modify row makes this choice from StatusID instead.
            strRegularStringBuilder.Append(TextWithDelimeter(DeductorTypeID == 6 ? "S" : "A")); // A for AO//Calculated Field

            // LastAOCategory and Filler1 to Filler4 go in as stored. The cancel row writes empty
            // columns in these same five positions.
            strRegularStringBuilder.Append(TextWithDelimeter(LastAOCategory));
            strRegularStringBuilder.Append(TextWithDelimeter(Filler1));
            strRegularStringBuilder.Append(TextWithDelimeter(Filler2));
            strRegularStringBuilder.Append(TextWithDelimeter(Filler3));
            strRegularStringBuilder.Append(TextWithDelimeter(Filler4));
            // The transaction count is printed as a plain integer, so 0 appears as "0" rather than
            // as an empty column.
            strRegularStringBuilder.Append(TextWithDelimeter(NumberOfTransactionsCount.ToString()));

            // The "0.00" format gives two decimals, so 1234.5 becomes "1234.50" and 7 becomes
            // "7.00". The decimal separator follows the current culture.
            strRegularStringBuilder.Append(TextWithDelimeter(TotalAmountOfTaxDeducted.ToString("0.00")));

            // OriginalRRRNo, PreviousRRRNo and RRRDate come from Deductor. Each is tested for null
            // and written as text, so RRRDate must already hold the wanted date text.
            strRegularStringBuilder.Append(TextWithDelimeter(OriginalRRRNo == null ? string.Empty : OriginalRRRNo));

            strRegularStringBuilder.Append(TextWithDelimeter(PreviousRRRNo == null ? string.Empty : PreviousRRRNo));
            strRegularStringBuilder.Append(TextWithDelimeter(RRRNo == null ? string.Empty : RRRNo));
            strRegularStringBuilder.Append(TextWithDelimeter(RRRDate == null ? string.Empty : RRRDate));

            //if mr is 10 then 0 should not be there else add 0 before the month
            if (MonthOfTransferVoucher == "10" || MonthOfTransferVoucher == "11" || MonthOfTransferVoucher == "12")
            {
                strRegularStringBuilder.Append(TextWithDelimeter(MonthOfTransferVoucher));
            }
            else
            {
                // Adding 0 to a string is string concatenation, so "5" becomes "05". A null month
                // gives "0", and a stored value that already has two digits, such as "09", becomes
                // "009".
                strRegularStringBuilder.Append(TextWithDelimeter(0 + MonthOfTransferVoucher));
            }
            // The responsible person's address, state, pin, STD code, phone, e-mail and mobile
            // follow in this order. The cancel row replaces all of them, plus Filler5, with twelve
            // empty columns.
            strRegularStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.Address1));
            strRegularStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.Address2));
            strRegularStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.Address3));
            strRegularStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.Address4));
            strRegularStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.Address5));
            strRegularStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.StateID.ToString()));
            strRegularStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.PinCode));
            strRegularStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.STDCode));
            strRegularStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.PhoneNumber));

            strRegularStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.EmailAddress));

            strRegularStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.MobileNumber));

            // Filler5 is written as stored, directly before the GovtAdd code columns.
            strRegularStringBuilder.Append(TextWithDelimeter(Filler5));

            // GovtAddStateID is written only when DeductorTypeID is 6. For other types the column
            // is empty even if GovtAddStateID holds a value.
            strRegularStringBuilder.Append(TextWithDelimeter(DeductorTypeID == 6 ? GovtAddStateID.ToString() : string.Empty));
            // A value of -1 leaves the column empty. Any other value, 0 included, is printed.
            strRegularStringBuilder.Append(TextWithDelimeter(GovtAddMainMinistry != -1 ? GovtAddMainMinistry.ToString() : string.Empty));

            // The ministry is written only when GovtAddMainMinistry equals exactly 1. For example,
            // a main ministry of 2 with a ministry of 14 gives an empty column.
            strRegularStringBuilder.Append(TextWithDelimeter(GovtAddMainMinistry == 1 ? GovtAddMinistry.ToString() : string.Empty));

            // The other-name test depends only on GovtAddMinistry being 99. It can therefore print
            // a name while the ministry column above is empty.
            strRegularStringBuilder.Append(TextWithDelimeter(GovtAddMinistry == 99 ? GovtAddOtherName : string.Empty));



            // The per-form block writes count, amount deducted and amount remitted for 24Q, then
            // 26Q, 27Q and 27EQ. Every amount uses the "0.00" format.
            strRegularStringBuilder.Append(TextWithDelimeter(Form24QDDOTransactionsCount.ToString()));
            strRegularStringBuilder.Append(TextWithDelimeter(TotTaxDeductdOrCollectdAmtForm24Q.ToString("0.00")));
            strRegularStringBuilder.Append(TextWithDelimeter(TotTaxRemittedAmtForm24Q.ToString("0.00")));
            strRegularStringBuilder.Append(TextWithDelimeter(Form26QDDOTransactionsCount.ToString()));
            strRegularStringBuilder.Append(TextWithDelimeter(TotTaxDeductdOrCollectdAmtForm26Q.ToString("0.00")));
            strRegularStringBuilder.Append(TextWithDelimeter(TotTaxRemittedAmtForm26Q.ToString("0.00")));

            strRegularStringBuilder.Append(TextWithDelimeter(Form27QDDOTransactionsCount.ToString()));
            strRegularStringBuilder.Append(TextWithDelimeter(TotTaxDeductdOrCollectdAmtForm27Q.ToString("0.00")));
            strRegularStringBuilder.Append(TextWithDelimeter(TotTaxRemittedAmtForm27Q.ToString("0.00")));
            strRegularStringBuilder.Append(TextWithDelimeter(Form27EQDDOTransactionsCount.ToString()));
            strRegularStringBuilder.Append(TextWithDelimeter(TotTaxDeductdOrCollectdAmtForm27EQ.ToString("0.00")));
            strRegularStringBuilder.Append(TextWithDelimeter(TotTaxRemittedAmtForm27EQ.ToString("0.00")));
            // A null PAORegistrationNumber prints as empty, which matches what TextWithDelimeter
            // does with a null.
            strRegularStringBuilder.Append(TextWithDelimeter(PAORegistrationNumber == null ? string.Empty : PAORegistrationNumber));

            // CountOfDistinctDDOTAN is text, so it is written exactly as stored. The three DDO
            // record counts that follow are integers.
            strRegularStringBuilder.Append(TextWithDelimeter(CountOfDistinctDDOTAN == null ? string.Empty : CountOfDistinctDDOTAN));
            strRegularStringBuilder.Append(TextWithDelimeter(TotalAmountOfTaxRemitted.ToString("0.00")));
            strRegularStringBuilder.Append(TextWithDelimeter(CountOfDDORecordsAdded.ToString()));
            strRegularStringBuilder.Append(TextWithDelimeter(CountOfDDORecordsUpdated.ToString()));
            strRegularStringBuilder.Append(TextWithDelimeter(CountOfDDORecoredDeleted.ToString()));
            // ReceiptNo and BatchHeaderRecordHash close the row without null checks, and a null
            // gives an empty final column.
            strRegularStringBuilder.Append(TextWithDelimeter(ReceiptNo));
            strRegularStringBuilder.Append(TextWithDelimeter(BatchHeaderRecordHash));



            string strRegularString = strRegularStringBuilder.ToString();
            // Every column added a trailing caret, so removing the last character leaves one caret
            // between columns and none at the end: "^BH^1^" becomes "^BH^1". The leading token
            // column guarantees the string is never empty here.
            return strRegularString.Substring(0, strRegularString.Length - 1);
        }
        #endregion


        #region Correction

        /// <summary>
        /// Builds the modify row in the same column order as RegularString, with these differences.
        /// A StateID of -1 prints empty. The AO letter comes from StatusID, and the Filler1 column
        /// is a fixed "1". The month is not padded. The GovtAdd state, main ministry and ministry
        /// are printed whenever they are not -1, without RegularString's DeductorTypeID and
        /// main-ministry conditions.
        /// </summary>
        public string CorrectionString_Modify()
        {


            StringBuilder strCorrectionStringBuilder = new StringBuilder();


            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));        //Token

            strCorrectionStringBuilder.Append(TextWithDelimeter(RecordType));          //BATCH HEADER

            strCorrectionStringBuilder.Append(TextWithDelimeter(BatchNumber.ToString())); //ONE

            strCorrectionStringBuilder.Append(TextWithDelimeter(TransactionType == null ? string.Empty : TransactionType)); //EMPTY FIELD

            // if gov deductor then AIN 

            strCorrectionStringBuilder.Append(TextWithDelimeter(GovtAddAIN == null ? string.Empty : GovtAddAIN));

            strCorrectionStringBuilder.Append(TextWithDelimeter(LastAIN));
            strCorrectionStringBuilder.Append(TextWithDelimeter(DeductorName));

            strCorrectionStringBuilder.Append(TextWithDelimeter(Address1));
            strCorrectionStringBuilder.Append(TextWithDelimeter(Address2));
            strCorrectionStringBuilder.Append(TextWithDelimeter(Address3));
            strCorrectionStringBuilder.Append(TextWithDelimeter(Address4));
            strCorrectionStringBuilder.Append(TextWithDelimeter(Address5));
            // A StateID of -1 becomes an empty column; any other value is printed as its number.
            strCorrectionStringBuilder.Append(TextWithDelimeter(StateID == -1 ? string.Empty : StateID.ToString()));
            strCorrectionStringBuilder.Append(TextWithDelimeter(PinCode));

            // These explicit null checks produce the same output TextWithDelimeter would give for
            // null, namely a lone caret.
            strCorrectionStringBuilder.Append(TextWithDelimeter(STDCode==null?string.Empty:STDCode));
            strCorrectionStringBuilder.Append(TextWithDelimeter(PhoneNumber==null?string.Empty:PhoneNumber));

            strCorrectionStringBuilder.Append(TextWithDelimeter(EmailAddress==null?string.Empty:EmailAddress));

            strCorrectionStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.PersonName==null?string.Empty:ResponsiblePersons.PersonName));
            strCorrectionStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.Designation==null?string.Empty:ResponsiblePersons.Designation));

            strCorrectionStringBuilder.Append(TextWithDelimeter(FinancialYear.ToString()));

            strCorrectionStringBuilder.Append(TextWithDelimeter(LastFinancialYear.ToString() != "0" ? LastFinancialYear.ToString() : string.Empty));
            // StatusID 1 gives "A" and every other value gives "S", so "S" is the fallback here.
            // In RegularString, "A" is the fallback.
            strCorrectionStringBuilder.Append(TextWithDelimeter(StatusID == 1 ? "A" : "S")); // A for AO//Calculated Field

            strCorrectionStringBuilder.Append(TextWithDelimeter(LastAOCategory));
            // This column always carries "1", whatever Filler1 holds.
            strCorrectionStringBuilder.Append(TextWithDelimeter("1"));
            strCorrectionStringBuilder.Append(TextWithDelimeter(Filler2));
            strCorrectionStringBuilder.Append(TextWithDelimeter(Filler3));
            strCorrectionStringBuilder.Append(TextWithDelimeter(Filler4));
            strCorrectionStringBuilder.Append(TextWithDelimeter(NumberOfTransactionsCount.ToString()));

            strCorrectionStringBuilder.Append(TextWithDelimeter(TotalAmountOfTaxDeducted.ToString("0.00")));

            strCorrectionStringBuilder.Append(TextWithDelimeter(OriginalRRRNo == null ? string.Empty : OriginalRRRNo));

            strCorrectionStringBuilder.Append(TextWithDelimeter(PreviousRRRNo == null ? string.Empty : PreviousRRRNo));
            strCorrectionStringBuilder.Append(TextWithDelimeter(RRRNo == null ? string.Empty : RRRNo));
            strCorrectionStringBuilder.Append(TextWithDelimeter(RRRDate == null ? string.Empty : RRRDate));

            // The month is printed as stored, without the zero padding RegularString adds, so a
            // stored "5" stays "5".
            strCorrectionStringBuilder.Append(TextWithDelimeter(MonthOfTransferVoucher));
            strCorrectionStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.Address1==null?string.Empty:ResponsiblePersons.Address1));
            strCorrectionStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.Address2==null?string.Empty:ResponsiblePersons.Address2));
            strCorrectionStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.Address3==null?string.Empty:ResponsiblePersons.Address3));
            strCorrectionStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.Address4==null?string.Empty:ResponsiblePersons.Address4));
            strCorrectionStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.Address5==null?string.Empty:ResponsiblePersons.Address5));
            // The responsible person's StateID is printed as its number with no -1 test, unlike
            // the deductor's StateID above.
            strCorrectionStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.StateID.ToString()));
            strCorrectionStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.PinCode==null?string.Empty:ResponsiblePersons.PinCode));
            strCorrectionStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.STDCode==null?string.Empty:ResponsiblePersons.STDCode));
            strCorrectionStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.PhoneNumber==null?string.Empty:ResponsiblePersons.PhoneNumber));

            strCorrectionStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.EmailAddress==null?string.Empty:ResponsiblePersons.EmailAddress));

            strCorrectionStringBuilder.Append(TextWithDelimeter(ResponsiblePersons.MobileNumber==null?string.Empty:ResponsiblePersons.MobileNumber));

            strCorrectionStringBuilder.Append(TextWithDelimeter(Filler5));
            
            // A GovtAddStateID of -1 gives an empty column. Any other value is printed, whatever
            // the DeductorTypeID.
            strCorrectionStringBuilder.Append(TextWithDelimeter( GovtAddStateID == -1 ? string.Empty : GovtAddStateID.ToString()));
            strCorrectionStringBuilder.Append(TextWithDelimeter(GovtAddMainMinistry==-1?string.Empty:GovtAddMainMinistry.ToString()));

            // Each of the two ministry columns is empty only on -1. The ministry therefore prints
            // even when the main ministry is not 1.
            strCorrectionStringBuilder.Append(TextWithDelimeter(GovtAddMinistry==-1?string.Empty:GovtAddMinistry.ToString()));

            strCorrectionStringBuilder.Append(TextWithDelimeter(GovtAddMinistry == 99 ? GovtAddOtherName : string.Empty));



            strCorrectionStringBuilder.Append(TextWithDelimeter(Form24QDDOTransactionsCount.ToString()));
            strCorrectionStringBuilder.Append(TextWithDelimeter(TotTaxDeductdOrCollectdAmtForm24Q.ToString("0.00")));
            strCorrectionStringBuilder.Append(TextWithDelimeter(TotTaxRemittedAmtForm24Q.ToString("0.00")));
            strCorrectionStringBuilder.Append(TextWithDelimeter(Form26QDDOTransactionsCount.ToString()));
            strCorrectionStringBuilder.Append(TextWithDelimeter(TotTaxDeductdOrCollectdAmtForm26Q.ToString("0.00")));
            strCorrectionStringBuilder.Append(TextWithDelimeter(TotTaxRemittedAmtForm26Q.ToString("0.00")));

            strCorrectionStringBuilder.Append(TextWithDelimeter(Form27QDDOTransactionsCount.ToString()));
            strCorrectionStringBuilder.Append(TextWithDelimeter(TotTaxDeductdOrCollectdAmtForm27Q.ToString("0.00")));
            strCorrectionStringBuilder.Append(TextWithDelimeter(TotTaxRemittedAmtForm27Q.ToString("0.00")));
            strCorrectionStringBuilder.Append(TextWithDelimeter(Form27EQDDOTransactionsCount.ToString()));
            strCorrectionStringBuilder.Append(TextWithDelimeter(TotTaxDeductdOrCollectdAmtForm27EQ.ToString("0.00")));
            strCorrectionStringBuilder.Append(TextWithDelimeter(TotTaxRemittedAmtForm27EQ.ToString("0.00")));
            // PAORegistrationNumber and CountOfDistinctDDOTAN are passed without null checks, and
            // a null still yields an empty column.
            strCorrectionStringBuilder.Append(TextWithDelimeter(PAORegistrationNumber));

            strCorrectionStringBuilder.Append(TextWithDelimeter(CountOfDistinctDDOTAN));
            
            strCorrectionStringBuilder.Append(TextWithDelimeter(TotalAmountOfTaxRemitted.ToString("0.00")));
            strCorrectionStringBuilder.Append(TextWithDelimeter(CountOfDDORecordsAdded.ToString()));
            strCorrectionStringBuilder.Append(TextWithDelimeter(CountOfDDORecordsUpdated.ToString()));
            strCorrectionStringBuilder.Append(TextWithDelimeter(CountOfDDORecoredDeleted.ToString()));
            strCorrectionStringBuilder.Append(TextWithDelimeter(ReceiptNo));
            strCorrectionStringBuilder.Append(TextWithDelimeter(BatchHeaderRecordHash));
            //Final 

            string strCorrectionString = strCorrectionStringBuilder.ToString();
            // The same trim as RegularString removes only the caret after the hash column.
            return strCorrectionString.Substring(0, strCorrectionString.Length - 1);



        }

        /// <summary>
        /// Builds the cancel row, aligned column for column with RegularString, keeping only
        /// reference data. That means header, AIN, name, deductor address, years, AO letter, RRR
        /// numbers, month, GovtAdd state and ministry ids, receipt number and hash. Contact,
        /// responsible-person and filler columns are empty. Every count and amount is a literal "0"
        /// or "0.00", so no total properties reach the output.
        /// </summary>
        public string CorrectionString_Cancel()
        {

            StringBuilder strCorrectionStringBuilder = new StringBuilder();


            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));        //Token

            strCorrectionStringBuilder.Append(TextWithDelimeter(RecordType));          //BATCH HEADER

            strCorrectionStringBuilder.Append(TextWithDelimeter(BatchNumber.ToString())); //ONE

            strCorrectionStringBuilder.Append(TextWithDelimeter(TransactionType == null ? string.Empty : TransactionType)); //EMPTY FIELD

             
            strCorrectionStringBuilder.Append(TextWithDelimeter(GovtAddAIN == null ? string.Empty : GovtAddAIN));

            strCorrectionStringBuilder.Append(TextWithDelimeter(LastAIN));
            strCorrectionStringBuilder.Append(TextWithDelimeter(DeductorName));

            strCorrectionStringBuilder.Append(TextWithDelimeter(Address1));
            strCorrectionStringBuilder.Append(TextWithDelimeter(Address2));
            strCorrectionStringBuilder.Append(TextWithDelimeter(Address3));
            strCorrectionStringBuilder.Append(TextWithDelimeter(Address4));
            strCorrectionStringBuilder.Append(TextWithDelimeter(Address5));
            // StateID is printed as its number even when it is -1, as in RegularString.
            strCorrectionStringBuilder.Append(TextWithDelimeter(StateID.ToString()));
            strCorrectionStringBuilder.Append(TextWithDelimeter(PinCode));

            // These five empty columns take the places of STD code, phone, e-mail, person name and
            // designation in RegularString.
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));

            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));

            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));

            strCorrectionStringBuilder.Append(TextWithDelimeter(FinancialYear.ToString()));

            strCorrectionStringBuilder.Append(TextWithDelimeter(LastFinancialYear.ToString() != "0" ? LastFinancialYear.ToString() : string.Empty));
            // The AO letter follows the same DeductorTypeID rule as RegularString: 6 gives "S",
            // anything else gives "A".
            strCorrectionStringBuilder.Append(TextWithDelimeter(DeductorTypeID == 6 ? "S" : "A")); // A for AO//Calculated Field

            // These five empty columns stand where LastAOCategory and Filler1 to Filler4 go in the
            // regular row.
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            // The transaction count and the total tax deducted are fixed at zero, in the same
            // formats the regular row uses.
            strCorrectionStringBuilder.Append(TextWithDelimeter("0"));  //PROBLEM:Value should be 0 as per specs 8c

            strCorrectionStringBuilder.Append(TextWithDelimeter("0.00"));

            strCorrectionStringBuilder.Append(TextWithDelimeter(OriginalRRRNo == null ? string.Empty : OriginalRRRNo));

            strCorrectionStringBuilder.Append(TextWithDelimeter(PreviousRRRNo == null ? string.Empty : PreviousRRRNo));
            strCorrectionStringBuilder.Append(TextWithDelimeter(RRRNo == null ? string.Empty : RRRNo));
            strCorrectionStringBuilder.Append(TextWithDelimeter(RRRDate == null ? string.Empty : RRRDate));

            // The month is printed as stored, without padding.
            strCorrectionStringBuilder.Append(TextWithDelimeter(MonthOfTransferVoucher));

            // These twelve empty columns replace the responsible person's five address lines,
            // state, pin, STD code, phone, e-mail, mobile and Filler5.
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));
            // GovtAddStateID is written only for DeductorTypeID 6, matching RegularString.
            strCorrectionStringBuilder.Append(TextWithDelimeter(DeductorTypeID == 6 ? GovtAddStateID.ToString() : string.Empty));
            // The main ministry and the ministry are printed without the -1 test the other two
            // rows use, so an unset value of -1 appears as "-1".
            strCorrectionStringBuilder.Append(TextWithDelimeter(GovtAddMainMinistry.ToString()));

            strCorrectionStringBuilder.Append(TextWithDelimeter(GovtAddMinistry.ToString()));

            // The other-name column is always empty in this row.
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));



            // These are zero placeholders for the four per-form groups, each written as count "0",
            // deducted "0.00" and remitted "0.00".
            strCorrectionStringBuilder.Append(TextWithDelimeter("0"));
            strCorrectionStringBuilder.Append(TextWithDelimeter("0.00"));
            strCorrectionStringBuilder.Append(TextWithDelimeter("0.00"));
            strCorrectionStringBuilder.Append(TextWithDelimeter("0"));
            strCorrectionStringBuilder.Append(TextWithDelimeter("0.00"));
            strCorrectionStringBuilder.Append(TextWithDelimeter("0.00"));

            strCorrectionStringBuilder.Append(TextWithDelimeter("0"));
            strCorrectionStringBuilder.Append(TextWithDelimeter("0.00"));
            strCorrectionStringBuilder.Append(TextWithDelimeter("0.00"));
            strCorrectionStringBuilder.Append(TextWithDelimeter("0"));
            strCorrectionStringBuilder.Append(TextWithDelimeter("0.00"));
            strCorrectionStringBuilder.Append(TextWithDelimeter("0.00"));
            // The PAO registration number is left empty.
            strCorrectionStringBuilder.Append(TextWithDelimeter(string.Empty));

            // These are zeros for the distinct TAN count, total remitted and the three DDO record
            // counts, in the order RegularString uses.
            strCorrectionStringBuilder.Append(TextWithDelimeter("0"));
            strCorrectionStringBuilder.Append(TextWithDelimeter("0.00"));
            strCorrectionStringBuilder.Append(TextWithDelimeter("0"));
            strCorrectionStringBuilder.Append(TextWithDelimeter("0"));
            strCorrectionStringBuilder.Append(TextWithDelimeter("0"));
            // Only the receipt number and the hash keep their real values among the closing
            // columns.
            strCorrectionStringBuilder.Append(TextWithDelimeter(ReceiptNo));
            strCorrectionStringBuilder.Append(TextWithDelimeter(BatchHeaderRecordHash));

            //Final 

            string strCorrectionString = strCorrectionStringBuilder.ToString();
            // The same trailing-caret trim as the other two rows.
            return strCorrectionString.Substring(0, strCorrectionString.Length - 1);


        }

       

        #endregion
     
    

        /// <summary>
        /// The constructor sets nothing. Fields start at their defaults (null strings, zero
        /// numbers, null lists), so callers must assign every value a builder reads.
        /// </summary>
        public eReturnBatchHeaderF24G()
        {

        }
        /// <summary>
        /// Appends the separator after the value. A null value concatenates as empty and yields
        /// just "^", and "BH" gives "BH^". A value that itself contains a caret is written
        /// unchanged, which puts extra separators inside that column.
        /// </summary>
        private String TextWithDelimeter(string textToAdd)
        {
            return textToAdd + Delimiter;
        }

    

      

       

      
        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Value fields are copied, while reference members
        /// such as the four lists remain shared with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion

        /// <summary>
        /// CorrectionStatus and correctionType are stored alongside the batch. CorrectionString
        /// takes its variant as a parameter and does not read correctionType.
        /// </summary>
        public CorrectionStatusF24G CorrectionStatus { get { return correctionStatus; } set { correctionStatus = value; } }
        public CorrectionType correctionType { get { return correctiontype; } set { correctiontype = value; } }
      

        



        /// <summary>
        /// Builds one correction row for the given variant. All seven cases keep the same column
        /// positions: header, form code, variant code, RRR numbers, TAN pair, PAN, year labels,
        /// quarter, name, deductor details, DeductorType, responsible-person details, four total
        /// columns, "N", then GovtAdd columns. Any other CorrectionType leaves strTemp null, so the
        /// ToString after the switch throws NullReferenceException.
        /// </summary>
        public string CorrectionString(CorrectionType correctionType)
        {
            StringBuilder strTemp = null;
            switch (correctionType)
            {
                // C1 leaves the challan-count column empty and fills the deductor address, contact
                // and responsible-person details unconditionally. Its GovtAdd columns are chosen
                // by DeductorType.
                case CorrectionType.C1:
                    strTemp = new StringBuilder();

                    // TextWithDelimeter(string.Empty) writes the same lone caret that the other
                    // cases produce with Append(Delimiter).
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(RecordType));
                    strTemp.Append(TextWithDelimeter(BatchNumber.ToString()));
                    strTemp.Append(TextWithDelimeter(string.Empty));

                    // Only Form24, Form26 and Form27 have codes, and any other FormType gives an
                    // empty form column. The same mapping repeats in every case.
                    if (FormNumber == FormType.Form24)
                        strTemp.Append(TextWithDelimeter("24Q"));
                    else if (FormNumber == FormType.Form26)
                        strTemp.Append(TextWithDelimeter("26Q"));
                    else if (FormNumber == FormType.Form27)
                        strTemp.Append(TextWithDelimeter("27Q"));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter("C1"));
                    // This column is empty in C1. C2 and C3 write BatchUpdationIndicator here.
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(OriginalRRRNo == null ? string.Empty : OriginalRRRNo));

                    strTemp.Append(TextWithDelimeter(PreviousRRRNo == null ? string.Empty : PreviousRRRNo));
                    // Every variant leaves two empty columns between the RRR numbers and the
                    // LastTAN and TAN pair.
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(LastTAN == null ? string.Empty : LastTAN));
                    strTemp.Append(TextWithDelimeter(TAN));

                    strTemp.Append(TextWithDelimeter(string.Empty));
                    // C1 always writes PAN. C2 and C3 write it only when the indicator is "1", and
                    // C4, C5, C9 and Y leave it empty.
                    strTemp.Append(TextWithDelimeter(PAN == null ? string.Empty : PAN));

                    // Builds a two-year label from a four-digit year. The year's last two digits,
                    // plus one, are appended as two digits. For example 2010 gives "10", then 11,
                    // so the result is "201011"; 2008 gives "200809". Substring(2) throws if the
                    // year has fewer than three digits.
                    strTemp.Append(TextWithDelimeter(AssesmentYear+""+(Convert.ToInt32(AssesmentYear.ToString().Substring(2)) + 1).ToString("00")));
                    // FinancialYear gets the same two-year label as the assessment year above, so
                    // 2009 becomes "200910".
                    strTemp.Append(TextWithDelimeter(FinancialYear + "" + (Convert.ToInt32(FinancialYear.ToString().Substring(2)) + 1).ToString("00")));

                    // The numeric value of Quarter follows "Q", so a quarter of 3 gives "Q3".
                    strTemp.Append(TextWithDelimeter("Q" + Convert.ToInt16(Quarter)));

                    strTemp.Append(TextWithDelimeter(DeductorName));
                    // DeductorBranch is written as stored. A null value gives an empty column.
                    strTemp.Append(TextWithDelimeter(DeductorBranch));

                    strTemp.Append(TextWithDelimeter(Address1));
                    strTemp.Append(TextWithDelimeter(Address2));
                    strTemp.Append(TextWithDelimeter(Address3));
                    strTemp.Append(TextWithDelimeter(Address4));
                    strTemp.Append(TextWithDelimeter(Address5));
                    strTemp.Append(TextWithDelimeter(StateID.ToString()));
                    strTemp.Append(TextWithDelimeter(PinCode));
                    // Here e-mail comes before STD code and phone. RegularString writes STD code,
                    // phone, then e-mail.
                    strTemp.Append(TextWithDelimeter(EmailAddress));
                    strTemp.Append(TextWithDelimeter(STDCode));
                    strTemp.Append(TextWithDelimeter(PhoneNumber));
                    // AddressChange from Deductor becomes "Y" when true and "N" when false.
                    strTemp.Append(TextWithDelimeter(AddressChange ? "Y" : "N"));

                    
                    // DeductorType is written as stored, whatever its value.
                    strTemp.Append(TextWithDelimeter(this.DeductorType));

                    // The responsible-person block follows: name, designation, five address lines,
                    // state, pin, e-mail, mobile, STD code, phone and address-change flag.
                    // ResponsiblePersons must be set.
                    strTemp.Append(TextWithDelimeter(ResponsiblePersons.PersonName));
                    strTemp.Append(TextWithDelimeter(ResponsiblePersons.Designation));

                    strTemp.Append(TextWithDelimeter(ResponsiblePersons.Address1));
                    strTemp.Append(TextWithDelimeter(ResponsiblePersons.Address2));
                    strTemp.Append(TextWithDelimeter(ResponsiblePersons.Address3));
                    strTemp.Append(TextWithDelimeter(ResponsiblePersons.Address4));
                    strTemp.Append(TextWithDelimeter(ResponsiblePersons.Address5));
                    strTemp.Append(TextWithDelimeter(ResponsiblePersons.StateID.ToString()));

                    strTemp.Append(TextWithDelimeter(ResponsiblePersons.PinCode));
                    strTemp.Append(TextWithDelimeter(ResponsiblePersons.EmailAddress));

                    // For FinancialYear 2009 the mobile column is left empty. Any other year
                    // writes ResponsiblePersons.MobileNumber.
                    if (FinancialYear == 2009)
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.MobileNumber));  //63421
                    strTemp.Append(TextWithDelimeter(ResponsiblePersons.STDCode));
                    strTemp.Append(TextWithDelimeter(ResponsiblePersons.PhoneNumber));

                    // The flag becomes "Y" only when its string form is exactly "True"; any other
                    // text gives "N".
                    strTemp.Append(TextWithDelimeter(ResponsiblePersons.AddressChange.ToString() == "True" ? "Y" : "N"));

                    // These four empty columns sit where other variants write totals. C2, C3 and
                    // C9 put TotalChallanAmount in the first, and C4 puts the salary count and
                    // amount in the third and fourth. A fixed "N" follows.
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter("N"));
                    // An empty column after "N", then LastDeductorType, with null written as
                    // empty.
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(LastDeductorType == null ? string.Empty : LastDeductorType));

                    // GovtAddStateID is written only for DeductorType S, E, H or N, and a value of
                    // 0 also gives an empty column. Equals here is case-sensitive, so "s" does not
                    // match.
                    if (this.DeductorType.Equals("S") || this.DeductorType.Equals("E") || this.DeductorType.Equals("H") || this.DeductorType.Equals("N"))
                    {
                        strTemp.Append(TextWithDelimeter(GovtAddStateID == 0 ? string.Empty : GovtAddStateID.ToString()));
                    }
                    else
                    {
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    }

                    // The PAO code is filled for the eight types A, S, D, E, G, H, L and N. The
                    // DDO code and the two registration-number columns below use the same
                    // eight-type set.
                    if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                    {
                        strTemp.Append(TextWithDelimeter(GovtAddPAOCode == null ? string.Empty : GovtAddPAOCode));
                    }
                    else
                    {
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    }

                    if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                    {
                        strTemp.Append(TextWithDelimeter(GovtAddDDOCode == null ? string.Empty : GovtAddDDOCode));
                    }
                    else
                    {
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    }

                    // This set matches the one above except that S is missing. For type S the
                    // ministry column stays empty while the PAO and DDO columns are filled.
                    if (this.DeductorType.Equals("A") || this.DeductorType.Equals("D") || this.DeductorType.Equals("G") || this.DeductorType.Equals("E") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                    {
                        strTemp.Append(TextWithDelimeter(GovtAddMinistry.ToString()));
                    }
                    else
                    {
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    }

                    // The other-name column depends only on GovtAddMinistry being 99, not on
                    // DeductorType. It can therefore be filled even when the ministry column above
                    // is empty.
                    if (GovtAddMinistry == 99)
                    {
                        strTemp.Append(TextWithDelimeter(GovtAddOtherName));
                    }
                    else
                    {
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    }
                    // Filler2 is written in this column only in C1. C2 and C3 leave it empty.
                    strTemp.Append(TextWithDelimeter(Filler2 == null ? string.Empty : Filler2));

                    if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                    {
                        strTemp.Append(TextWithDelimeter(GovtAddPAORegnNo == null ? string.Empty : GovtAddPAORegnNo));
                    }
                    else
                    {
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    }

                    if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                    {
                        strTemp.Append(TextWithDelimeter(GovtAddDDORegnNo == null ? string.Empty : GovtAddDDORegnNo));
                    }
                    else
                    {
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    }

             
                    
                    // The final column is always empty. The trim after the switch removes only the
                    // caret that follows it, so the finished C1 row still ends with "^".
                    strTemp.Append(TextWithDelimeter(string.Empty));



                    break;
                // C2 writes ChallanCount, the indicator and TotalChallanAmount. Most detail
                // columns depend on BatchUpdationIndicator being exactly "1". The C3 case below
                // builds the same columns with "C3" as its code.
                case CorrectionType.C2:
                    strTemp = new StringBuilder();
                    // Append(Delimiter) gives the same leading empty column as C1's
                    // TextWithDelimeter(string.Empty).
                    strTemp.Append(Delimiter);
                    strTemp.Append(TextWithDelimeter(RecordType));
                    strTemp.Append(TextWithDelimeter(BatchNumber.ToString()));
                    strTemp.Append(TextWithDelimeter(ChallanCount.ToString()));
                    if (FormNumber == FormType.Form24)
                        strTemp.Append(TextWithDelimeter("24Q"));
                    else if (FormNumber == FormType.Form26)
                        strTemp.Append(TextWithDelimeter("26Q"));
                    else if (FormNumber == FormType.Form27)
                        strTemp.Append(TextWithDelimeter("27Q"));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter("C2"));
                    // The indicator is written as stored, with null shown as an empty column.
                    strTemp.Append(TextWithDelimeter(BatchUpdationIndicator == null ? string.Empty : BatchUpdationIndicator));

                    strTemp.Append(TextWithDelimeter(OriginalRRRNo == null ? string.Empty : OriginalRRRNo));
                    strTemp.Append(TextWithDelimeter(PreviousRRRNo == null ? string.Empty : PreviousRRRNo));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(LastTAN == null ? string.Empty : LastTAN));
                    strTemp.Append(TextWithDelimeter(TAN));
                    strTemp.Append(TextWithDelimeter(string.Empty));

                    // PAN is written only when the indicator is "1". A value of "0", null or
                    // anything else gives an empty column, since both remaining branches write the
                    // same thing.
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(PAN == null ? string.Empty : PAN));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    
                  
                    // The assessment and financial years use the two-year label traced in C1, so
                    // 2010 gives "201011".
                    strTemp.Append(TextWithDelimeter(AssesmentYear+""+(Convert.ToInt32(AssesmentYear.ToString().Substring(2)) + 1).ToString("00")));

                    strTemp.Append(TextWithDelimeter(FinancialYear+""+(Convert.ToInt32(FinancialYear.ToString().Substring(2)) + 1).ToString("00")));

                    strTemp.Append(TextWithDelimeter("Q" + Convert.ToInt16(Quarter)));

                    // DeductorName is written whatever the indicator. The branch and address
                    // columns after it are gated.
                    strTemp.Append(TextWithDelimeter(DeductorName));
                    // Each gated column follows one pattern: the property when the indicator is
                    // "1", empty otherwise. With indicator "0", the address and contact block
                    // becomes empty columns while name, TAN and DeductorType still print.
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(DeductorBranch));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(Address1));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(Address2));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(Address3));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(Address4));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(Address5));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(StateID.ToString()));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(PinCode));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(EmailAddress));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(STDCode));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(PhoneNumber));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(AddressChange ? "Y" : "N"));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    // DeductorType is written regardless of the indicator, without calling Equals,
                    // so a null value only gives an empty column here.
                    strTemp.Append(TextWithDelimeter(this.DeductorType));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.PersonName));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.Designation));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.Address1));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.Address2));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.Address3));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.Address4));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.Address5));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.StateID.ToString()));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.PinCode));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.EmailAddress));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    // Year 2009 always blanks the mobile column. For other years the mobile number
                    // still needs indicator "1".
                    if (FinancialYear == 2009) //63470
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                    {
                        if (BatchUpdationIndicator == "1")
                            strTemp.Append(TextWithDelimeter(ResponsiblePersons.MobileNumber));
                        else
                            strTemp.Append(TextWithDelimeter(string.Empty));
                    }
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.STDCode));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.PhoneNumber));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.AddressChange.ToString() == "True" ? "Y" : "N"));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    // TotalChallanAmount is written whatever the indicator, as a whole number with
                    // ".00", so 25000 becomes "25000.00".
                    strTemp.Append(TextWithDelimeter(TotalChallanAmount.ToString("0.00")));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter("N"));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    // LastDeductorType is gated on the indicator, with null written as empty.
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(LastDeductorType == null ? string.Empty : LastDeductorType));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    // The GovtAdd columns need both indicator "1" and a DeductorType in the same
                    // sets C1 uses. DeductorType.Equals is only reached when the indicator is "1",
                    // so a null DeductorType throws only on that path.
                    if (BatchUpdationIndicator == "1")
                    {
                        if (this.DeductorType.Equals("S") || this.DeductorType.Equals("E") || this.DeductorType.Equals("H") || this.DeductorType.Equals("N"))
                        {
                            strTemp.Append(TextWithDelimeter(GovtAddStateID == 0 ? string.Empty : GovtAddStateID.ToString()));
                        }
                        else
                        {
                            strTemp.Append(TextWithDelimeter(string.Empty));
                        }
                    }
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                    {
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                        {
                            strTemp.Append(TextWithDelimeter(GovtAddPAOCode == null ? string.Empty : GovtAddPAOCode));
                        }
                        else
                        {
                            strTemp.Append(TextWithDelimeter(string.Empty));
                        }
                    }
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                    {
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                        {
                            strTemp.Append(TextWithDelimeter(GovtAddDDOCode == null ? string.Empty : GovtAddDDOCode));
                        }
                        else
                        {
                            strTemp.Append(TextWithDelimeter(string.Empty));
                        }
                    }
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                    {
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("D") || this.DeductorType.Equals("G") || this.DeductorType.Equals("E") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                        {
                            strTemp.Append(TextWithDelimeter(GovtAddMinistry.ToString()));
                        }
                        else
                        {
                            strTemp.Append(TextWithDelimeter(string.Empty));
                        }
                    }
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    // The other-name column is the only GovtAdd column not gated by the indicator.
                    // Ministry 99 prints the name even when the indicator is "0".
                    if (GovtAddMinistry == 99)
                    {
                        strTemp.Append(TextWithDelimeter(GovtAddOtherName));
                    }
                    else
                    {
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    }

                    // This column is empty where C1 writes Filler2.
                    strTemp.Append(TextWithDelimeter(string.Empty));

                    if (BatchUpdationIndicator == "1")
                    {
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                        {
                            strTemp.Append(TextWithDelimeter(GovtAddPAORegnNo == null ? string.Empty : GovtAddPAORegnNo));
                        }
                        else
                        {
                            strTemp.Append(TextWithDelimeter(string.Empty));
                        }
                    }
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                    {
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                        {
                            strTemp.Append(TextWithDelimeter(GovtAddDDORegnNo == null ? string.Empty : GovtAddDDORegnNo));
                        }
                        else
                        {
                            strTemp.Append(TextWithDelimeter(string.Empty));
                        }
                    }
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    // The last column is empty, so the finished row ends with a caret after the
                    // trim.
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    
                    break;
                // C3 uses the same columns, conditions and indicator gating as C2, with "C3" as
                // the variant code.
                case CorrectionType.C3:
                    strTemp = new StringBuilder();
                    strTemp.Append(Delimiter);
                    strTemp.Append(TextWithDelimeter(RecordType));
                    strTemp.Append(TextWithDelimeter(BatchNumber.ToString()));
                    strTemp.Append(TextWithDelimeter(ChallanCount.ToString()));
                    if (FormNumber == FormType.Form24)
                        strTemp.Append(TextWithDelimeter("24Q"));
                    else if (FormNumber == FormType.Form26)
                        strTemp.Append(TextWithDelimeter("26Q"));
                    else if (FormNumber == FormType.Form27)
                        strTemp.Append(TextWithDelimeter("27Q"));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter("C3"));
                    strTemp.Append(TextWithDelimeter(BatchUpdationIndicator == null ? string.Empty : BatchUpdationIndicator));

                    strTemp.Append(TextWithDelimeter(OriginalRRRNo == null ? string.Empty : OriginalRRRNo));
                    strTemp.Append(TextWithDelimeter(PreviousRRRNo == null ? string.Empty : PreviousRRRNo));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(LastTAN == null ? string.Empty : LastTAN));
                    strTemp.Append(TextWithDelimeter(TAN));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    // PAN again depends on indicator "1", with every other value giving an empty
                    // column.
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(PAN == null ? string.Empty : PAN));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    
                    strTemp.Append(TextWithDelimeter(AssesmentYear + "" + (Convert.ToInt32(AssesmentYear.ToString().Substring(2)) + 1).ToString("00")));

                    strTemp.Append(TextWithDelimeter(FinancialYear + "" + (Convert.ToInt32(FinancialYear.ToString().Substring(2)) + 1).ToString("00")));

                    strTemp.Append(TextWithDelimeter("Q" + Convert.ToInt16(Quarter)));

                    strTemp.Append(TextWithDelimeter(DeductorName));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(DeductorBranch));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(Address1));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(Address2));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(Address3));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(Address4));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(Address5));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(StateID.ToString()));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(PinCode));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(EmailAddress));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(STDCode));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(PhoneNumber));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(AddressChange ? "Y" : "N"));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    strTemp.Append(TextWithDelimeter(this.DeductorType));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.PersonName));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.Designation));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.Address1));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.Address2));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.Address3));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.Address4));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.Address5));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.StateID.ToString()));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.PinCode));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.EmailAddress));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    // As in C2, year 2009 blanks the mobile column, and other years still need
                    // indicator "1".
                    if (FinancialYear == 2009)  //63214
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                    {
                        if (BatchUpdationIndicator == "1")
                            strTemp.Append(TextWithDelimeter(ResponsiblePersons.MobileNumber));
                        else
                            strTemp.Append(TextWithDelimeter(string.Empty));
                    }
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.STDCode));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.PhoneNumber));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(ResponsiblePersons.AddressChange.ToString() == "True" ? "Y" : "N"));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    // TotalChallanAmount prints whatever the indicator, with the "0.00" format.
                    strTemp.Append(TextWithDelimeter(TotalChallanAmount.ToString("0.00")));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter("N"));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                        strTemp.Append(TextWithDelimeter(LastDeductorType == null ? string.Empty : LastDeductorType));
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                    {
                        if (this.DeductorType.Equals("S") || this.DeductorType.Equals("E") || this.DeductorType.Equals("H") || this.DeductorType.Equals("N"))
                        {
                            strTemp.Append(TextWithDelimeter(GovtAddStateID == 0 ? string.Empty : GovtAddStateID.ToString()));
                        }
                        else
                        {
                            strTemp.Append(TextWithDelimeter(string.Empty));
                        }
                    }
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                    {
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                        {
                            strTemp.Append(TextWithDelimeter(GovtAddPAOCode == null ? string.Empty : GovtAddPAOCode));
                        }
                        else
                        {
                            strTemp.Append(TextWithDelimeter(string.Empty));
                        }
                    }
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                    {
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                        {
                            strTemp.Append(TextWithDelimeter(GovtAddDDOCode == null ? string.Empty : GovtAddDDOCode));
                        }
                        else
                        {
                            strTemp.Append(TextWithDelimeter(string.Empty));
                        }
                    }
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                    {
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("D") || this.DeductorType.Equals("G") || this.DeductorType.Equals("E") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                        {
                            strTemp.Append(TextWithDelimeter(GovtAddMinistry.ToString()));
                        }
                        else
                        {
                            strTemp.Append(TextWithDelimeter(string.Empty));
                        }
                    }
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (GovtAddMinistry == 99)
                    {
                        strTemp.Append(TextWithDelimeter(GovtAddOtherName));
                    }
                    else
                    {
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    }

                    strTemp.Append(TextWithDelimeter(string.Empty));

                    if (BatchUpdationIndicator == "1")
                    {
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                        {
                            strTemp.Append(TextWithDelimeter(GovtAddPAORegnNo == null ? string.Empty : GovtAddPAORegnNo));
                        }
                        else
                        {
                            strTemp.Append(TextWithDelimeter(string.Empty));
                        }
                    }
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    if (BatchUpdationIndicator == "1")
                    {
                        if (this.DeductorType.Equals("A") || this.DeductorType.Equals("S") || this.DeductorType.Equals("D") || this.DeductorType.Equals("E") || this.DeductorType.Equals("G") || this.DeductorType.Equals("H") || this.DeductorType.Equals("L") || this.DeductorType.Equals("N"))
                        {
                            strTemp.Append(TextWithDelimeter(GovtAddDDORegnNo == null ? string.Empty : GovtAddDDORegnNo));
                        }
                        else
                        {
                            strTemp.Append(TextWithDelimeter(string.Empty));
                        }
                    }
                    else if (BatchUpdationIndicator == "0")
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    strTemp.Append(TextWithDelimeter(string.Empty));
                    
                    break;
                // C4 keeps only identity columns: header, form, RRR numbers, TANs, year labels,
                // quarter, name and DeductorType. It leaves challan count, PAN and every detail
                // column empty, and adds the salary count and total for one form.
                case CorrectionType.C4:
                    strTemp = new StringBuilder();
                    strTemp.Append(Delimiter);
                    strTemp.Append(TextWithDelimeter(RecordType));
                    strTemp.Append(TextWithDelimeter(BatchNumber.ToString()));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    if (FormNumber == FormType.Form24)
                        strTemp.Append(TextWithDelimeter("24Q"));
                    else if (FormNumber == FormType.Form26)
                        strTemp.Append(TextWithDelimeter("26Q"));
                    else if (FormNumber == FormType.Form27)
                        strTemp.Append(TextWithDelimeter("27Q"));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter("C4"));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(OriginalRRRNo == null ? string.Empty : OriginalRRRNo));

                    strTemp.Append(TextWithDelimeter(PreviousRRRNo == null ? string.Empty : PreviousRRRNo));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(LastTAN == null ? string.Empty : LastTAN));
                    strTemp.Append(TextWithDelimeter(TAN));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    // The PAN column is empty in C4.
                    strTemp.Append(TextWithDelimeter(string.Empty));

                    strTemp.Append(TextWithDelimeter(AssesmentYear+""+(Convert.ToInt32(AssesmentYear.ToString().Substring(2)) + 1).ToString("00")));

                    strTemp.Append(TextWithDelimeter(FinancialYear+""+(Convert.ToInt32(FinancialYear.ToString().Substring(2)) + 1).ToString("00")));

                    strTemp.Append(TextWithDelimeter("Q" + Convert.ToInt16(Quarter)));

                    strTemp.Append(TextWithDelimeter(DeductorName));
                    // These twelve empty columns replace branch, five address lines, state, pin,
                    // e-mail, STD code, phone and the address-change flag.
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));

                    strTemp.Append(TextWithDelimeter(this.DeductorType));

                    // These sixteen empty columns are the fourteen responsible-person columns plus
                    // the two total columns before the salary pair.
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));

                    // This tests the numeric value 1 of FormNumber, not a named member; C5 tests
                    // FormType.Form24 instead. When the test holds, SalaryCount and
                    // TotalSalaryAmount fill the two columns, so 12 and 360000 give "12" and
                    // "360000.00".
                    if (System.Convert.ToInt16(FormNumber) == 1)
                    {
                        strTemp.Append(TextWithDelimeter(SalaryCount.ToString()));
                        strTemp.Append(TextWithDelimeter(TotalSalaryAmount.ToString("0.00")));
                    }
                    else
                    {
                        strTemp.Append(TextWithDelimeter(string.Empty));
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    }

                    strTemp.Append(TextWithDelimeter("N"));
                    // Eleven empty columns close the row, matching the eleven columns after "N" in
                    // C1.
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    
                    break;
                // C5 follows C4 with three differences. It writes ChallanCount in the fourth
                // column and leaves the TAN column empty. For Form24 it writes only SalaryCount,
                // leaving the salary total column empty.
                case CorrectionType.C5:
                    strTemp = new StringBuilder();
                    strTemp.Append(Delimiter);
                    strTemp.Append(TextWithDelimeter(RecordType));
                    strTemp.Append(TextWithDelimeter(BatchNumber.ToString()));
                    strTemp.Append(TextWithDelimeter(ChallanCount.ToString()));
                    if (FormNumber == FormType.Form24)
                        strTemp.Append(TextWithDelimeter("24Q"));
                    else if (FormNumber == FormType.Form26)
                        strTemp.Append(TextWithDelimeter("26Q"));
                    else if (FormNumber == FormType.Form27)
                        strTemp.Append(TextWithDelimeter("27Q"));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter("C5"));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(OriginalRRRNo == null ? string.Empty : OriginalRRRNo));

                    strTemp.Append(TextWithDelimeter(PreviousRRRNo == null ? string.Empty : PreviousRRRNo));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(LastTAN == null ? string.Empty : LastTAN));
                    // TAN is left empty in C5, while LastTAN just before it is still written.
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));

                  
               
                    strTemp.Append(TextWithDelimeter(AssesmentYear+""+(Convert.ToInt32(AssesmentYear.ToString().Substring(2)) + 1).ToString("00")));

                    strTemp.Append(TextWithDelimeter(FinancialYear+""+(Convert.ToInt32(FinancialYear.ToString().Substring(2)) + 1).ToString("00")));

                    strTemp.Append(TextWithDelimeter("Q" + Convert.ToInt16(Quarter)));

                    strTemp.Append(TextWithDelimeter(DeductorName));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(this.DeductorType));

                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));

                    // Only FormType.Form24 gets the salary count. Every other form leaves both
                    // salary columns empty.
                    if (FormNumber == FormType.Form24)
                    {
                        strTemp.Append(TextWithDelimeter(SalaryCount.ToString()));
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    }
                    else
                    {
                        strTemp.Append(TextWithDelimeter(string.Empty));
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    }

                    strTemp.Append(TextWithDelimeter("N"));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                   
                    break;
                // C9 has the identity-only layout with ChallanCount and TAN filled. It writes
                // TotalChallanAmount in the first of the four total columns before "N".
                case CorrectionType.C9:
                    strTemp = new StringBuilder();
                    strTemp.Append(Delimiter);
                    strTemp.Append(TextWithDelimeter(RecordType));
                    strTemp.Append(TextWithDelimeter(BatchNumber.ToString()));
                    strTemp.Append(TextWithDelimeter(ChallanCount.ToString()));

                    if (FormNumber == FormType.Form24)
                        strTemp.Append(TextWithDelimeter("24Q"));
                    else if (FormNumber == FormType.Form26)
                        strTemp.Append(TextWithDelimeter("26Q"));
                    else if (FormNumber == FormType.Form27)
                        strTemp.Append(TextWithDelimeter("27Q"));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter("C9"));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(OriginalRRRNo == null ? string.Empty : OriginalRRRNo));

                    strTemp.Append(TextWithDelimeter(PreviousRRRNo == null ? string.Empty : PreviousRRRNo));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(LastTAN == null ? string.Empty : LastTAN));
                    strTemp.Append(TextWithDelimeter(TAN));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));

                 
                  
                    strTemp.Append(TextWithDelimeter(AssesmentYear+""+(Convert.ToInt32(AssesmentYear.ToString().Substring(2)) + 1).ToString("00")));

                    strTemp.Append(TextWithDelimeter(FinancialYear+""+(Convert.ToInt32(FinancialYear.ToString().Substring(2)) + 1).ToString("00")));

                    strTemp.Append(TextWithDelimeter("Q" + Convert.ToInt16(Quarter)));

                    strTemp.Append(TextWithDelimeter(DeductorName));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));

                    strTemp.Append(TextWithDelimeter(this.DeductorType));

                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    // Fourteen empty responsible-person columns come first, then the challan
                    // total, so 25000 becomes "25000.00".
                    strTemp.Append(TextWithDelimeter(TotalChallanAmount.ToString("0.00")));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter("N"));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    
                    break;
                // Y writes only identity columns: no challan count, no PAN, no details and no
                // totals. Every column between DeductorType and "N" is empty.
                case CorrectionType.Y:
                    strTemp = new StringBuilder();
                    strTemp.Append(Delimiter);
                    strTemp.Append(TextWithDelimeter(RecordType));

                    strTemp.Append(TextWithDelimeter(BatchNumber.ToString()));
                    // The challan count column is blank in this variant. C9 writes
                    // ChallanCount here instead.
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    if (FormNumber == FormType.Form24)
                        strTemp.Append(TextWithDelimeter("24Q"));
                    else if (FormNumber == FormType.Form26)
                        strTemp.Append(TextWithDelimeter("26Q"));
                    else if (FormNumber == FormType.Form27)
                        strTemp.Append(TextWithDelimeter("27Q"));
                    else
                        strTemp.Append(TextWithDelimeter(string.Empty));

                    // "Y" is written as the variant code in the same column where the other cases
                    // write "C1" to "C9".
                    strTemp.Append(TextWithDelimeter("Y"));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(OriginalRRRNo == null ? string.Empty : OriginalRRRNo));

                    strTemp.Append(TextWithDelimeter(PreviousRRRNo == null ? string.Empty : PreviousRRRNo));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(LastTAN == null ? string.Empty : LastTAN));
                    strTemp.Append(TextWithDelimeter(TAN));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));

                  
                    
                    strTemp.Append(TextWithDelimeter(AssesmentYear+""+(Convert.ToInt32(AssesmentYear.ToString().Substring(2)) + 1).ToString("00")));

                    strTemp.Append(TextWithDelimeter(FinancialYear+""+(Convert.ToInt32(FinancialYear.ToString().Substring(2)) + 1).ToString("00")));

                    strTemp.Append(TextWithDelimeter("Q" + Convert.ToInt16(Quarter)));

                    strTemp.Append(TextWithDelimeter(DeductorName));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));

                    strTemp.Append(TextWithDelimeter(this.DeductorType));

                    // These eighteen empty columns are the fourteen responsible-person columns
                    // plus the four total columns that other variants may fill.
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));

                    strTemp.Append(TextWithDelimeter("N"));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    strTemp.Append(TextWithDelimeter(string.Empty));
                    
                    break;

            }
            // Every case added a caret after each column, so dropping the last character keeps the
            // final empty column present, as in C1.
            string strCorrectionString = strTemp.ToString();
            return strCorrectionString.Substring(0, strCorrectionString.Length - 1);
        }
    }
}
