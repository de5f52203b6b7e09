using System;
using System.Linq;
using System.Text;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects.EReturnF24G
{
    /// <summary>
    /// One TD (transaction detail) record for a drawing office in a Form 24G return, written as
    /// caret-separated fields. Deductor name, address, state, pin code, email and the office's
    /// registration number and code are inherited from Form24G.
    /// </summary>
    public class eReturnDDOTDF24G : Form24G
    {
        /// <summary>
        /// Gets or sets the correction status.
        /// </summary>
        /// <value>The correction status.</value>
        public CorrectionStatusF24G CorrectionStatus { get; set; }
        /// <summary>
        /// Gets or sets the DDO det id.
        /// </summary>
        /// <value>The DDO det id.</value>
        public int DDODetId { get; set; }
        /// <summary>
        /// Gets or sets the line number.
        /// </summary>
        /// <value>The line number.</value>
        public int LineNumber { get; set; }
        /// <summary>
        /// Gets or sets the corection status.
        /// </summary>
        /// <value>The corection status.</value>
        public int CorectionStatus { get; set; }
        /// <summary>
        /// Gets or sets the type of the record.
        /// </summary>
        /// <value>The type of the record.</value>
        /// <Width>2</Width>
        /// <Flag>A</Flag>
        public string RecordType
        {
            // This is a fixed record-type tag. It has no setter, so every record built here
            // carries "TD".
            get
            {
                return "TD";
            }
        }
        /// <summary>
        /// Gets or sets the batch number.
        /// </summary>
        /// <value>The batch number.</value>
        /// <Width>8</Width>
        /// <Flag>N</Flag>
        public int BatchNumber
        {
            // The getter always returns 1, whatever was assigned, so every record is written with
            // batch 1.
            get
            {
                return 1;
            }
            // The assigned value is discarded, because the getter ignores any backing state.
            set
            {
                value=1;
            }        }

        /// <summary>
        /// Gets or sets the revision mode.
        /// </summary>
        /// <value>The revision mode.</value>
        /// <Width>1</Width>
        /// <Flag>A</Flag>
        public string RevisionMode { get; set; }
        /// <summary>
        /// Gets or sets the TD serial no.
        /// </summary>
        /// <value>The TD serial no.</value>
        /// <Width>10</Width>
        /// <Flag>N</Flag>
        public int TDSerialNo { get; set; }
        /// <summary>
        /// Gets or sets the filler6.
        /// </summary>
        /// <value>The filler6.</value>
        /// <Width>6</Width>
        /// <Flag>A</Flag>
        public string Filler6 { get; set; }
        /// <summary>
        /// Gets or sets the TAN.
        /// </summary>
        /// <value>The TAN.</value>
        /// <Width>10</Width>
        /// <Flag>A</Flag>
        public string TAN { get; set; }
        /// <summary>
        /// Gets or sets the total TDS TCS amt deducted.
        /// </summary>
        /// <value>The total TDS TCS amt deducted.</value>
        /// <Width>15</Width>
        /// <Flag>MN</Flag>
        public double TotalTdsTcsAmtDeducted { get; set; }
        /// <summary>
        /// Gets or sets the filler7.
        /// </summary>
        /// <value>The filler7.</value>
        /// <Width>6</Width>
        /// <Flag>N</Flag>
        public string Filler7 { get; set; }
        /// <summary>
        /// Gets or sets the DDO registration number.
        /// </summary>
        /// <value>The DDO registration number.</value>
        /// <Width>22</Width>
        /// <Flag>A</Flag>
        public string DDORegistrationNumber { get; set; }
        /// <summary>
        /// Gets or sets the total TDS TCS amt remitted.
        /// </summary>
        /// <value>The total TDS TCS amt remitted.</value>
        /// <Width>15</Width>
        /// <Flag>MN</Flag>
        public double TotalTdsTcsAmtRemitted { get; set; }
        /// <summary>
        /// Gets or sets the form number.
        /// </summary>
        /// <value>The form number.</value>
        /// <Width>1</Width>
        /// <Flag>N</Flag>
        public FormType FormNumber { get; set; }
        /// <summary>
        /// Gets or sets the type of the form.
        /// </summary>
        /// <value>The type of the form.</value>
        /// <Width>1</Width>
        /// <Flag>N</Flag>
        public string FormType { get; set; }
        /// <summary>
        /// Gets or sets the DDO mapping update.
        /// </summary>
        /// <value>The DDO mapping update.</value>
        /// <Width>1</Width>
        /// <Flag>N</Flag>
        public string DDOMappingUpdate { get; set; }
        /// <summary>
        /// Gets or sets the DDO serial no.
        /// </summary>
        /// <value>The DDO serial no.</value>
        /// <Width>10</Width>
        /// <Flag>N</Flag>
        public int DDOSerialNo { get; set; }
        /// <summary>
        /// Gets or sets the filler8.
        /// </summary>
        /// <value>The filler8.</value>
        /// <Width>15</Width>
        /// <Flag>MN</Flag>
        public string Filler8 { get; set; }
        /// <summary>
        /// Gets or sets the filler9.
        /// </summary>
        /// <value>The filler9.</value>
        /// <Width>1</Width>
        /// <Flag>A</Flag>
        public string Filler9 { get; set; }
        /// <summary>
        /// Gets or sets the filler10.
        /// </summary>
        /// <value>The filler10.</value>
        /// <Width>1</Width>
        /// <Flag>A</Flag>
        public string Filler10 { get; set; }
        /// <summary>
        /// Gets or sets the filler11.
        /// </summary>
        /// <value>The filler11.</value>
        /// <Width>15</Width>
        /// <Flag>MN</Flag>
        public string Filler11 { get; set; }
        /// <summary>
        /// Gets or sets the filler12.
        /// </summary>
        /// <value>The filler12.</value>
        /// <Width>2</Width>
        /// <Flag>N</Flag>
        public string Filler12 { get; set; }
        /// <summary>
        /// Gets or sets the filler13.
        /// </summary>
        /// <value>The filler13.</value>
        /// <Width>8</Width>
        /// <Flag>N</Flag>
        public string Filler13 { get; set; }
        /// <summary>
        /// Gets or sets the filler14.
        /// </summary>
        /// <value>The filler14.</value>
        /// <Width>5</Width>
        /// <Flag>N</Flag>
        public string Filler14 { get; set; }
        /// <summary>
        /// Gets or sets the transaction detail rec hash.
        /// </summary>
        /// <value>The transaction detail rec hash.</value>
        /// <Width>0</Width>
        /// <Flag>A</Flag>
        public string TransactionDetailRecHash { get; set; }

        /// <summary>
        /// Gets or sets the DDO code.
        /// </summary>
        /// <value>The DDO code.</value>
        /// <Width>12</Width>
        public string DDOCode { get; set; }
        /// <summary>
        /// Regulars the DDO TD string.
        /// </summary>
        /// <returns></returns>
        public string RegularDDOTDString()
        {
            // Builds the record for a regular filing. Field order is positional, so inserting,
            // removing or reordering an Append shifts every later field.
            StringBuilder ddotdstring = new StringBuilder();
            // The empty first field makes the record start with the delimiter, so the output
            // begins "^TD^1^...".
            ddotdstring.Append(TextWithDelimeter(string.Empty));
            ddotdstring.Append(TextWithDelimeter(RecordType));
            ddotdstring.Append(TextWithDelimeter(BatchNumber.ToString()));
            ddotdstring.Append(TextWithDelimeter(RevisionMode));
            ddotdstring.Append(TextWithDelimeter(TDSerialNo.ToString()));
            ddotdstring.Append(TextWithDelimeter(Filler6));
            ddotdstring.Append(TextWithDelimeter(TAN));
            ddotdstring.Append(TextWithDelimeter(DeductorName));
            ddotdstring.Append(TextWithDelimeter(Address1));
            ddotdstring.Append(TextWithDelimeter(Address2));
            ddotdstring.Append(TextWithDelimeter(Address3));
            ddotdstring.Append(TextWithDelimeter(Address4));
            ddotdstring.Append(TextWithDelimeter(Address5));
            ddotdstring.Append(TextWithDelimeter(StateID.ToString()));
            ddotdstring.Append(TextWithDelimeter(PinCode));
            // Amounts are always written with two decimals. For example, 1234.5 becomes "1234.50"
            // and 0 becomes "0.00". The format uses the current culture's decimal separator.
            ddotdstring.Append(TextWithDelimeter(TotalTdsTcsAmtDeducted.ToString("0.00")));
            ddotdstring.Append(TextWithDelimeter(Filler7));
            ddotdstring.Append(TextWithDelimeter(GovtAddDDORegnNo));
            ddotdstring.Append(TextWithDelimeter(GovtAddDDOCode));
            ddotdstring.Append(TextWithDelimeter(EmailAddress));
            ddotdstring.Append(TextWithDelimeter(TotalTdsTcsAmtRemitted.ToString("0.00")));
            ddotdstring.Append(TextWithDelimeter(FormType));
            ddotdstring.Append(TextWithDelimeter(DDOMappingUpdate));
            // A zero serial number is written as an empty field rather than "0".
            ddotdstring.Append(TextWithDelimeter(DDOSerialNo.ToString() != "0" ? DDOSerialNo.ToString() : string.Empty));
            // In a regular filing this slot is always empty; Filler8 is written only in update
            // corrections.
            ddotdstring.Append(TextWithDelimeter(string.Empty));
            ddotdstring.Append(TextWithDelimeter(Filler9));
            ddotdstring.Append(TextWithDelimeter(Filler10));
            // This slot is also always empty here; Filler11 is written only in update corrections.
            ddotdstring.Append(TextWithDelimeter(string.Empty));
            ddotdstring.Append(TextWithDelimeter(Filler12));
            ddotdstring.Append(TextWithDelimeter(Filler13));
            // Filler14 is appended twice, so two consecutive fields carry the same value. Removing
            // one changes the field count.
            ddotdstring.Append(TextWithDelimeter(Filler14));
            ddotdstring.Append(TextWithDelimeter(Filler14));
            // The hash is the last field. A null value appends as an empty string, so it still
            // yields an empty field.
            ddotdstring.Append(TextWithDelimeter(TransactionDetailRecHash));            
            string returnstring = ddotdstring.ToString();
            // Drops the one trailing delimiter added after the last field. For example, "^TD^1^"
            // becomes "^TD^1".
            return returnstring.Substring(0, returnstring.Length - 1);
        }
        /// <summary>
        /// Texts the with delimeter.
        /// </summary>
        /// <param name="textToAdd">The text to add.</param>
        /// <returns></returns>
        private string TextWithDelimeter(string textToAdd)
        {
            // Null concatenates as an empty string, so a null field produces just the delimiter
            // and never throws.
            return textToAdd + Delimeter;
        }

        /// <summary>
        /// Corrections the DDO string.
        /// </summary>
        /// <returns></returns>
        public string CorrectionDDOString()
        {
            // Builds the correction record. Revision mode 2 becomes "U" (update), 4 becomes "D"
            // (delete) and 5 becomes "N" (new office). Each branch keeps the same field positions.
            StringBuilder corddostring = new StringBuilder();


            // For any mode other than 2, 4 or 5, nothing is appended and the builder stays empty.
            // The Substring at the end then gets a length of -1 and throws
            // ArgumentOutOfRangeException.
            if (RevisionMode == "2")
            {

                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(RecordType));
                corddostring.Append(TextWithDelimeter(BatchNumber.ToString()));
                // Inside this branch RevisionMode is always "2", so this expression always yields
                // "U".
                corddostring.Append(TextWithDelimeter(RevisionMode == "2" ? "U" : RevisionMode == "4" ? "D" : RevisionMode == "5" ? "N" : string.Empty));
                corddostring.Append(TextWithDelimeter(TDSerialNo.ToString()));
                corddostring.Append(TextWithDelimeter(Filler6));
                corddostring.Append(TextWithDelimeter(TAN));
                corddostring.Append(TextWithDelimeter(DeductorName));
                corddostring.Append(TextWithDelimeter(Address1));
                corddostring.Append(TextWithDelimeter(Address2));
                corddostring.Append(TextWithDelimeter(Address3));
                corddostring.Append(TextWithDelimeter(Address4));
                corddostring.Append(TextWithDelimeter(Address5));
                corddostring.Append(TextWithDelimeter(StateID.ToString()));
                corddostring.Append(TextWithDelimeter(PinCode));
                corddostring.Append(TextWithDelimeter(TotalTdsTcsAmtDeducted.ToString("0.00")));
                corddostring.Append(TextWithDelimeter(Filler7));
                corddostring.Append(TextWithDelimeter(GovtAddDDORegnNo));
                corddostring.Append(TextWithDelimeter(GovtAddDDOCode));
                corddostring.Append(TextWithDelimeter(EmailAddress));
                corddostring.Append(TextWithDelimeter(TotalTdsTcsAmtRemitted.ToString("0.00")));
                corddostring.Append(TextWithDelimeter(FormType));
                corddostring.Append(TextWithDelimeter(DDOMappingUpdate));
                corddostring.Append(TextWithDelimeter(DDOSerialNo.ToString() != "0" ? DDOSerialNo.ToString() : string.Empty));
                // In update corrections the filler is parsed to a number and written with two
                // decimals.
                corddostring.Append(TextWithDelimeter(Common.ConvertToDouble(Filler8).ToString("0.00")));
                corddostring.Append(TextWithDelimeter(Filler9));
                corddostring.Append(TextWithDelimeter(Filler10));
                corddostring.Append(TextWithDelimeter(Common.ConvertToDouble(Filler11).ToString("0.00")));
                corddostring.Append(TextWithDelimeter(Filler12));
                corddostring.Append(TextWithDelimeter(Filler13));
                corddostring.Append(TextWithDelimeter(Filler14));
                corddostring.Append(TextWithDelimeter(Filler14));
                corddostring.Append(TextWithDelimeter(TransactionDetailRecHash));
            }
            else if (RevisionMode == "4")
            {
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(RecordType));
                corddostring.Append(TextWithDelimeter(BatchNumber.ToString()));
                // Inside this branch this expression always yields "D".
                corddostring.Append(TextWithDelimeter(RevisionMode == "2" ? "U" : RevisionMode == "4" ? "D" : string.Empty));
                corddostring.Append(TextWithDelimeter(TDSerialNo.ToString()));
                // A delete record keeps only the tag, batch, serial, TAN, remitted amount and form
                // type. The deducted amount is forced to "0.00", and every other slot stays empty
                // to hold its position.
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(TAN));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter("0.00"));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                // The remitted amount is kept even when the office is deleted.
                corddostring.Append(TextWithDelimeter(TotalTdsTcsAmtRemitted.ToString("0.00")));
                corddostring.Append(TextWithDelimeter(FormType));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
            }
            else if (RevisionMode == "5")
            {
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(RecordType));
                corddostring.Append(TextWithDelimeter(BatchNumber.ToString()));
                // Inside this branch this expression always yields "N".
                corddostring.Append(TextWithDelimeter(RevisionMode == "2" ? "U" : RevisionMode == "4" ? "D" : RevisionMode == "5" ? "N" : string.Empty));
                corddostring.Append(TextWithDelimeter(TDSerialNo.ToString()));
                // A new-office record leaves Filler6 empty, while an update record writes it.
                corddostring.Append(TextWithDelimeter(String.Empty));
                corddostring.Append(TextWithDelimeter(TAN));
                corddostring.Append(TextWithDelimeter(DeductorName));
                corddostring.Append(TextWithDelimeter(Address1));
                corddostring.Append(TextWithDelimeter(Address2));
                corddostring.Append(TextWithDelimeter(Address3));
                corddostring.Append(TextWithDelimeter(Address4));
                corddostring.Append(TextWithDelimeter(Address5));
                corddostring.Append(TextWithDelimeter(StateID.ToString()));
                corddostring.Append(TextWithDelimeter(PinCode));
                corddostring.Append(TextWithDelimeter(TotalTdsTcsAmtDeducted.ToString("0.00")));
                corddostring.Append(TextWithDelimeter(Filler7));
                corddostring.Append(TextWithDelimeter(GovtAddDDORegnNo));
                corddostring.Append(TextWithDelimeter(GovtAddDDOCode));
                corddostring.Append(TextWithDelimeter(EmailAddress));
                corddostring.Append(TextWithDelimeter(TotalTdsTcsAmtRemitted.ToString("0.00")));
                corddostring.Append(TextWithDelimeter(FormType));
                // A new office writes no mapping update, serial number, fillers or hash. These 11
                // empty slots keep the field count equal to the other branches.
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
                corddostring.Append(TextWithDelimeter(string.Empty));
            }
            string returnstring = corddostring.ToString();
            // Removes the single trailing delimiter, the same way as in the regular record.
            return returnstring.Substring(0, returnstring.Length - 1);
        }

        /// <summary>
        /// The field delimeter.
        /// </summary>
        public string Delimeter = "^";
    }
}
