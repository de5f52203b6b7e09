/*
 * Holds one correction summary record as mutable state with no logic: each private field is read
 * and written only through its matching public property, and nothing checks values or ties one
 * field to another.
 */
using System;

namespace Jalsano.TDS.BusinessObjects
{
    public class CorrectionSummaryF15GH
    {
        #region Private Variables

        private int acknorevID;
        /// <summary>
        /// RevNum is a string while ReviseNumber below is an int; the two are stored separately and
        /// setting one never updates the other.
        /// </summary>
        private string revNum;
        /// <summary>
        /// An unset RevFiledDate reads as DateTime.MinValue, not null, so callers must compare
        /// against that value to spot a missing date.
        /// </summary>
        private DateTime revFiledDate;
        private int ackID;
        private int branchID;
        private int formID;
        private int quarter;
        private int reviseNumber;
        /// <summary>
        /// The three flags start false on a new instance and are independent, so nothing here stops
        /// IsCancelled and IsFinalUpdate from both being true.
        /// </summary>
        private bool isValidCorrEReturn;
        private bool isFinalUpdate;
        private bool isCancelled;
        #endregion Private Variables

        #region Public Variables


        public int AcknorevID
        {
            get { return acknorevID; }
            set { acknorevID = value; }
        }

        public string RevNum
        {
            get { return revNum; }
            set { revNum = value; }
        }

        public DateTime RevFiledDate
        {
            get { return revFiledDate; }
            set { revFiledDate = value; }
        }

        public int AckID
        {
            get { return ackID; }
            set { ackID = value; }
        }

        public int BranchID
        {
            get { return branchID; }
            set { branchID = value; }
        }

        public int FormID
        {
            get { return formID; }
            set { formID = value; }
        }

        public int Quarter
        {
            get { return quarter; }
            set { quarter = value; }
        }

       public int ReviseNumber
        {
            get { return reviseNumber; }
            set { reviseNumber = value; }
        }
       public bool IsValidCorrEReturn
        {
            get { return isValidCorrEReturn; }
            set { isValidCorrEReturn = value; }
        }
        public bool IsFinalUpdate
        {
            get { return isFinalUpdate; }
            set { isFinalUpdate = value; }
        }
        public bool IsCancelled
        {
            get { return isCancelled; }
            set { isCancelled = value; }
        }



        #endregion Public Variables

    }
}
