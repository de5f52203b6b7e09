/*
 * Carries one grievance record, together with its description entry and correction details, as
 * plain settable properties. [Serializable] lets runtime serializers write every private field,
 * including the nullable flag. Several ints such as Status, FormID and CorrectionTypeID are bare
 * numbers whose meanings are not defined in this class.
 */
using System;

namespace Jalsano.TDS.BusinessObjects
{
    [Serializable]
    public class GrievanceAddressal
    {
        #region Private Variables

        private string branchCode;
        private int formID;
        /// <summary>
        /// Finyear and Quarter are plain ints with no range check, so 0 or a negative number is
        /// accepted as readily as a valid value.
        /// </summary>
        private int finyear;
        private string grievanceName;
        /// <summary>
        /// CustomerID is a string here, while Customer.CustomerID is an int.
        /// </summary>
        private string customerID;
        private string customerName;
        private string pAN;
        private int status;
        private string description;
        private int quarter;
        /// <summary>
        /// DeductionSlNO is a string, so leading zeros and non-digit characters are kept exactly as
        /// given.
        /// </summary>
        private string deductionSlNO;
        private int grievanceID;
        /// <summary>
        /// RowNum and RecordCount are stored like every other field; this class never computes them
        /// from a collection.
        /// </summary>
        private int rowNum;
        /// <summary>
        /// An unset DesDateTime reads as DateTime.MinValue, not null.
        /// </summary>
        private DateTime desDateTime;
        private int grievanceDesID;
        private int correctionTypeID;
        private string corrFileReff;
        private int recordCount;
        private string userName;
        /// <summary>
        /// cbsupdate is a bool? and so has three states: null until set, then true or false. Code
        /// reading CBSUpdate must handle null, for example with GetValueOrDefault(), which turns
        /// null into false.
        /// </summary>
        private bool? cbsupdate;
        private string cbStranID;
        #endregion Private Variables

        #region Public Variables

        public string BranchCode
        {
            get { return branchCode; }
            set { branchCode = value; }
        }

        public int FormID
        {
            get { return formID; }
            set { formID = value; }
        }

        public int Finyear
        {
            get { return finyear; }
            set { finyear = value; }
        }

        public string GrievanceName
        {
            get { return grievanceName; }
            set { grievanceName = value; }
        }

        public string CustomerID
        {
            get { return customerID; }
            set { customerID = value; }
        }

        public string CustomerName
        {
            get { return customerName; }
            set { customerName = value; }
        }

        public string PAN
        {
            get { return pAN; }
            set { pAN = value; }
        }
         
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public int Quarter
        {
            get { return quarter; }
            set { quarter = value; }
        }

        public string DeductionSlNO
        {
            get { return deductionSlNO; }
            set { deductionSlNO = value; }
        }



        public int GrievanceID
        {
            get { return grievanceID; }
            set { grievanceID = value; }
        }

        public int RowNum
        {
            get { return rowNum; }
            set { rowNum = value; }
        }
   

        public DateTime DesDateTime
        {
            get { return desDateTime; }
            set { desDateTime = value; }
        }

        public int GrievanceDesID
        {
            get { return grievanceDesID; }
            set { grievanceDesID = value; }
        }
        public int CorrectionTypeID
        {
            get { return correctionTypeID; }
            set { correctionTypeID = value; }
        }
        public string CorrFileReff
        {
            get { return corrFileReff; }
            set { corrFileReff = value; }
        }
        public int RecordCount
        {
            get { return recordCount; }
            set { recordCount = value; }
        }
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        public bool? CBSUpdate
        {
            get { return cbsupdate; }
            set { cbsupdate = value; }
        }
        public string CBSTranID
        {
            get { return cbStranID; }
            set { cbStranID = value; }
        }
        #endregion Public Variables
    }
}
