/*
 * Holds one summary record of challan and refund counts and totals, and renders it as
 * caret-delimited text in three layouts: ToString for a general line, ToRT02String whose field
 * order and padding switch on the IsSBP, IsSynd and IsOBC flags, and ToRT02StringIB with a fixed
 * layout that ignores those flags. All layouts read the same properties and the public Delimiter
 * field, so properties and flags must be set before calling. Counts, dates and scroll values are
 * strings appended as given, while the two totals are doubles formatted at output. A null string
 * property appends nothing, which leaves an empty field between delimiters so later fields keep
 * their positions.
 */
#region Using Directives ...
using System;
using System.Linq;
using System.Text;
#endregion

namespace Jalsano.TDS.BusinessObjects
{
    public class RT04
    {
        #region Public Variables ...
        /// <summary>
        /// Public and mutable; changing it on an instance changes the separator in all three output
        /// methods.
        /// </summary>
        public String Delimiter = "^";
        #endregion

        #region Private Variables ...
        private int m_ChallanID;
        private int m_ChallanNo;
        private int m_AssesmentYear;
        private int m_FinancialYear;
        private string m_RecordType;
        private string m_BankCode;
        private string m_BranchCode;
        private string m_MajorHeadCode;
        /// <summary>
        /// Counts are strings, so they are written exactly as set, with no padding or numeric
        /// formatting.
        /// </summary>
        private string m_RefundCount;
        private string m_ChallanCount;
        private string m_ErrorRefundCount;
        private string m_ErrorChallanCount;
        /// <summary>
        /// Totals are doubles; StringBuilder.Append formats them with the current culture, so the
        /// decimal separator can vary with the machine's locale.
        /// </summary>
        private double m_TotalRefundAmount;
        private double m_TotalChallanAmount;
        private string m_BranchCount;
        private string m_TransDate;
        private string m_RefundDate;
        private string m_BranchScroll;
        private string m_PaymentBranchScroll;
        private string m_BranchScrollHeaderDate;
        private string m_NodalbranchCollectionScroll;
        private string m_NodalbranchCollectionScrollDate;
        private string m_ZAOCode;
        /// <summary>
        /// IsSBP, IsOBC and IsSynd affect only ToRT02String; the flags are independent, so more
        /// than one can be true, and each branch there tests them separately.
        /// </summary>
        private bool m_IsSBP;
        private bool m_IsOBC;
        private bool m_IsSynd;
        #endregion

        #region Public Properties ...
        public int ChallanID
        {
            get { return m_ChallanID; }
            set { m_ChallanID = value; }
        }
        public int ChallanNo
        {
            get { return m_ChallanNo; }
            set { m_ChallanNo = value; }
        }
        public int AssesmentYear
        {
            get { return m_AssesmentYear; }
            set { m_AssesmentYear = value; }
        }
        public int FinancialYear
        {
            get { return m_FinancialYear; }
            set { m_FinancialYear = value; }
        }
        public string RecordType
        {
            get { return m_RecordType; }
            set { m_RecordType = value; }
        }
        public string BankCode
        {
            get { return m_BankCode; }
            set { m_BankCode = value; }
        }
        public string BranchCode
        {
            get { return m_BranchCode; }
            set { m_BranchCode = value; }
        }
        public string MajorHeadCode
        {
            get { return m_MajorHeadCode; }
            set { m_MajorHeadCode = value; }
        }
        public string RefundCount
        {
            get { return m_RefundCount; }
            set { m_RefundCount = value; }
        }
        public string ChallanCount
        {
            get { return m_ChallanCount; }
            set { m_ChallanCount = value; }
        }
        public string ErrorRefundCount
        {
            get { return m_ErrorRefundCount; }
            set { m_ErrorRefundCount = value; }
        }
        public string ErrorChallanCount
        {
            get { return m_ErrorChallanCount; }
            set { m_ErrorChallanCount = value; }
        }
        public double TotalRefundAmount
        {
            get { return m_TotalRefundAmount; }
            set { m_TotalRefundAmount = value; }
        }
        public double TotalChallanAmount
        {
            get { return m_TotalChallanAmount; }
            set { m_TotalChallanAmount = value; }
        }
        public string BranchCount
        {
            get { return m_BranchCount; }
            set { m_BranchCount = value; }
        }
        public string Trans_Date
        {
            get { return m_TransDate; }
            set { m_TransDate = value; }
        }
        public string Refund_Date
        {
            get { return m_RefundDate; }
            set { m_RefundDate = value; }
        }
        public string BranchScroll
        {
            get { return m_BranchScroll; }
            set { m_BranchScroll = value; }
        }
        public string PaymentBranchScroll
        {
            get { return m_PaymentBranchScroll; }
            set { m_PaymentBranchScroll = value; }
        }
        public string BranchScrollHeaderDate
        {
            get { return m_BranchScrollHeaderDate; }
            set { m_BranchScrollHeaderDate = value; }
        }
        public string NodalbranchCollectionScroll
        {
            get { return m_NodalbranchCollectionScroll; }
            set { m_NodalbranchCollectionScroll = value; }
        }
        public string NodalbranchCollectionScrollDate
        {
            get { return m_NodalbranchCollectionScrollDate; }
            set { m_NodalbranchCollectionScrollDate = value; }
        }
        public string ZAOCode
        {
            get { return m_ZAOCode; }
            set { m_ZAOCode = value; }
        }
        public bool IsSBP
        {
            get { return m_IsSBP; }
            set { m_IsSBP = value; }
        }
        public bool IsOBC
        {
            get { return m_IsOBC; }
            set { m_IsOBC = value; }
        }
        public bool IsSynd
        {
            get { return m_IsSynd; }
            set { m_IsSynd = value; }
        }
        #endregion

        #region Overriden Methods ...
        /// <summary>
        /// Writes 13 fields in fixed order with 12 separators and no trailing one: record type,
        /// bank, branch, major head, the four counts (refund, challan, error refund, error
        /// challan), refund total, challan total, branch count, transaction date and refund date.
        /// </summary>
        public override string ToString()
        {
            StringBuilder RT04Detail = new StringBuilder();
            RT04Detail.Append(RecordType);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(BankCode);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(BranchCode);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(MajorHeadCode);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(RefundCount);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(ChallanCount);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(ErrorRefundCount);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(ErrorChallanCount);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(TotalRefundAmount);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(TotalChallanAmount);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(BranchCount);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(Trans_Date);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(Refund_Date);
            return RT04Detail.ToString();
        }
        /// <summary>
        /// Builds the flag-dependent layout. With no flags set it writes 15 fields: record type,
        /// bank, branch, bank and branch again, major head, challan count, error challan count,
        /// challan total, error challan count again, scroll, date, ZAO code, scroll and date. With
        /// only IsSBP it writes 14 fields, each followed by a separator, including the refund
        /// counts and both totals zero-padded to 13. With only IsSynd it writes 17 fields ending in
        /// the nodal scroll date with no trailing separator.
        /// </summary>
        public string ToRT02String()
        {
            StringBuilder RT04Detail = new StringBuilder();
            RT04Detail.Append(RecordType);
            //Filler
            RT04Detail.Append(this.Delimiter);

            RT04Detail.Append(BankCode);
            //Filler
            RT04Detail.Append(this.Delimiter);

            RT04Detail.Append(BranchCode);
            //Filler
            RT04Detail.Append(this.Delimiter);

            //either of these can be included as per requirement of SBP and other participating banks.
            if (!IsSBP && !IsSynd)
            {
                // Bank and branch codes are repeated only when neither IsSBP nor IsSynd is set.
                RT04Detail.Append(BankCode);
                //Filler
                RT04Detail.Append(this.Delimiter);

                RT04Detail.Append(BranchCode);
                //Filler
                RT04Detail.Append(this.Delimiter);
            }

            RT04Detail.Append(MajorHeadCode);
            //Filler
            RT04Detail.Append(this.Delimiter);

            RT04Detail.Append(ChallanCount);
            //Filler
            RT04Detail.Append(this.Delimiter);

            RT04Detail.Append(ErrorChallanCount);
            //Filler
            RT04Detail.Append(this.Delimiter);

            if (IsSBP || IsSynd)
            {
                // Refund counts appear only for IsSBP or IsSynd, right after the error challan
                // count.
                RT04Detail.Append(RefundCount);
                //Filler
                RT04Detail.Append(this.Delimiter);

                RT04Detail.Append(ErrorRefundCount);
                //Filler
                RT04Detail.Append(this.Delimiter);
            }


            // PadLeft fills to at least 13 characters with leading zeros and never truncates; for
            // example, 1500.5 becomes 00000001500.5. IsOBC pads only this total, not the refund
            // total.
            RT04Detail.Append((IsSBP || IsOBC) ? TotalChallanAmount.ToString().PadLeft(13, '0') : TotalChallanAmount.ToString());
            //Filler
            RT04Detail.Append(this.Delimiter);


            if (!IsSBP && !IsSynd)
            {
                // Without IsSBP or IsSynd this slot repeats the error challan count instead of a
                // refund total.
                RT04Detail.Append(ErrorChallanCount);
                RT04Detail.Append(this.Delimiter);
            }
            else
            {
                // The refund total is zero-padded only for IsSBP; with IsSynd alone it is written
                // unpadded.
                RT04Detail.Append(IsSBP ? TotalRefundAmount.ToString().PadLeft(13, '0') : TotalRefundAmount.ToString());
                RT04Detail.Append(this.Delimiter);
            }

            //either of these dates can be included as per requirement of SBP and other participating banks.
            if (IsSBP || IsSynd)
            {
                // The date and scroll order swaps here: the date comes first for IsSBP or IsSynd,
                // and the scroll comes first otherwise.
                RT04Detail.Append(Trans_Date);
                RT04Detail.Append(this.Delimiter);

                RT04Detail.Append(BranchScroll);
                RT04Detail.Append(this.Delimiter);
            }
            else
            {
                RT04Detail.Append(BranchScroll);
                RT04Detail.Append(this.Delimiter);

                RT04Detail.Append(Trans_Date);
                RT04Detail.Append(this.Delimiter);
            }

            if (IsSynd)
            {
                // IsSynd adds the payment scroll and its header date here.
                RT04Detail.Append(PaymentBranchScroll);
                RT04Detail.Append(this.Delimiter);

                RT04Detail.Append(BranchScrollHeaderDate);
                RT04Detail.Append(this.Delimiter);
            }

            if (!IsSBP)
            {
                // The ZAO code is written whenever IsSBP is false, which covers both the IsSynd
                // and the no-flag cases.
                RT04Detail.Append(ZAOCode);
                RT04Detail.Append(this.Delimiter);
            }

            if (IsSynd)
            {
                RT04Detail.Append(NodalbranchCollectionScroll);
                RT04Detail.Append(this.Delimiter);

                // For IsSynd this last field has no separator after it.
                RT04Detail.Append(NodalbranchCollectionScrollDate);
            }
            else
            {
                RT04Detail.Append(BranchScroll);
                RT04Detail.Append(this.Delimiter);

                RT04Detail.Append(Trans_Date);
            }

            // Only IsSBP ends the line with a trailing separator; every other flag combination
            // ends on the last value.
            if (IsSBP)
                RT04Detail.Append(this.Delimiter);

            return RT04Detail.ToString();
        }
        /// <summary>
        /// Fixed layout that ignores every flag: record type, bank, branch, major head and challan
        /// count, then three empty fields, the unpadded challan total, one empty field, date,
        /// scroll, scroll, date, and two empty fields plus a trailing separator. For example, with
        /// the default caret the text after the challan count reads ^^^^ followed by the total.
        /// </summary>
        public string ToRT02StringIB()
        {
            StringBuilder RT04Detail = new StringBuilder();
            RT04Detail.Append(RecordType);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(BankCode);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(BranchCode);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(MajorHeadCode);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(ChallanCount);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(TotalChallanAmount);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(Trans_Date);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(BranchScroll);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(BranchScroll);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(Trans_Date);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(this.Delimiter);
            RT04Detail.Append(this.Delimiter);
            return RT04Detail.ToString();
        }
        #endregion

    }
}
