using System;
using Jalsano.Framework;

namespace Jalsano.TDS.BusinessObjects.Form15GH
{
    /// <summary>
    /// Define BasicDetails Class of Form15H/15G
    /// </summary>
    public class BasicDetails
    {
        #region variables and Properties definition

        /// <summary>
        /// Declaring variables to record basic details of Form15H/15G.
        /// </summary>
        private string _assessedName;
        /// <summary>
        /// Key fields default to zero when unset, so zero can mean either "not yet assigned" or a
        /// real identifier.
        /// </summary>
        private int _detailID;
        private int _deducteeID;
        private int _branchID;
        /// <summary>
        /// Any int is accepted; nothing here limits the value to a range of quarters.
        /// </summary>
        private int _quarter;
        private int _status;
        private string _resStatus;
        private string _taxAssessedFlag;
        private int _latestAsstYR;
        /// <summary>
        /// Income amounts are whole ints in this class, so fractional amounts cannot be stored, and
        /// the largest value is int.MaxValue, 2,147,483,647.
        /// </summary>
        private int _estimatedinc;
        private int _estimatedtotalincpy;
        private int _totalnoofform15g;
        private int _aggregateamtform15g;
        private string _uniqueIDNumber;
        /// <summary>
        /// DateTime is a value type, so an unset date reads as DateTime.MinValue rather than null;
        /// callers must test for that value to tell "not given" from a real date.
        /// </summary>
        private DateTime _declarationDate;
        private int _amtToIncPaid;
        /// <summary>
        /// Same default as the declaration date: DateTime.MinValue until set.
        /// </summary>
        private DateTime _dateIncPaid;
        private string _customerID;
        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        private bool _isUpdateInc;
        private int _corrStatus;
        /// <summary>
        /// Held as one string, so the year and the number it combines are not checked or split
        /// here.
        /// </summary>
        private string _finYearTan;
        /// <summary>
        /// No format check on the value; it is stored as given.
        /// </summary>
        private string _pan;
        private int _rtBranchID;

        /// <summary>
        /// Decalre to record the AssessedName 
        /// </summary>
        public string AssessedName
        {
            get { return _assessedName; }
            set { _assessedName = value; }
        }

        /// <summary>
        /// Decalre to record the DetailID
        /// </summary>
        public int DetailID
        {
            get { return _detailID; }
            set { _detailID = value; }
        }

        /// <summary>
        /// Decalre to record the DeducteeID associated with Form15H/15G Deductee.
        /// </summary>
        public int DeducteeID
        {
            get { return _deducteeID; }
            set { _deducteeID = value; }
        }

        /// <summary>
        /// Decalre to record the BranchID
        /// </summary>
        public int BranchID
        {
            get { return _branchID; }
            set { _branchID = value; }
        }

        /// <summary>
        /// Decalre to record the Quarter
        /// </summary>
        public int Quarter
        {
            get { return _quarter; }
            set { _quarter = value; }
        }

        /// <summary>
        /// Decalre to record the Status
        /// </summary>
        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Decalre to record the ResStatus
        /// </summary>
        public string ResStatus
        {
            get { return _resStatus; }
            set { _resStatus = value; }
        }

        /// <summary>
        /// Decalre to record the TaxAssessedFlag
        /// </summary>
        public string TaxAssessedFlag
        {
            get { return _taxAssessedFlag; }
            set { _taxAssessedFlag = value; }
        }

        /// <summary>
        /// Decalre to record the LatestAsstYR
        /// </summary>
        public int LatestAsstYR
        {
            get { return _latestAsstYR; }
            set { _latestAsstYR = value; }
        }

        /// <summary>
        /// Decalre to record the EstimatedINC
        /// </summary>
        public int EstimatedINC
        {
            get { return _estimatedinc; }
            set { _estimatedinc = value; }
        }

        /// <summary>
        /// Decalre to record the EstimatedTotalIncPY
        /// </summary>
        public int EstimatedTotalIncPY
        {
            get { return _estimatedtotalincpy; }
            set { _estimatedtotalincpy = value; }
        }

        /// <summary>
        /// Decalre to record any records attached to TotalNoOfForm15G
        /// </summary>
        public int TotalNoOfForm15G
        {
            get { return _totalnoofform15g; }
            set { _totalnoofform15g = value; }
        }

        /// <summary>
        /// Decalre to record the AggregateAmtForm15G
        /// </summary>
        public int AggregateAmtForm15G
        {
            get { return _aggregateamtform15g; }
            set { _aggregateamtform15g = value; }
        }

        /// <summary>
        /// Decalre to record the UniqueIDNumber
        /// </summary>
        public string UniqueIDNumber
        {
            get { return _uniqueIDNumber; }
            set { _uniqueIDNumber = value; }
        }

        /// <summary>
        /// Decalre to record the DeclarationDate
        /// </summary>
        public DateTime DeclarationDate
        {
            get { return _declarationDate; }
            set { _declarationDate = value; }
        }

        /// <summary>
        /// Decalre to record the AmtToIncPaid
        /// </summary>
        public int AmtToIncPaid
        {
            get { return _amtToIncPaid; }
            set { _amtToIncPaid = value; }
        }

        /// <summary>
        /// Decalre to record the DateIncPaid
        /// </summary>
        public DateTime DateIncPaid
        {
            get { return _dateIncPaid; }
            set { _dateIncPaid = value; }
        }

        /// <summary>
        /// Decalre to record the CustomerID
        /// </summary>
        public string CustomerID
        {
            get { return _customerID; }
            set { _customerID = value; }
        }

        /// <summary>
        /// Decalre to record the IsUpdateInc
        /// </summary>
        public bool IsUpdateInc
        {
            get { return _isUpdateInc; }
            set { _isUpdateInc = value; }
        }

        /// <summary>
        /// Decalre to record the CorrStatus
        /// </summary>
        public int CorrStatus
        {
            get { return _corrStatus; }
            set { _corrStatus = value; }
        }

        /// <summary>
        /// Decalre to record the FinYearTan
        /// </summary>
        public string FinYearTan
        {
            get { return _finYearTan; }
            set { _finYearTan = value; }
        }

        /// <summary>
        /// Decalre to record the PAN
        /// </summary>
        public string PAN
        {
            get { return _pan; }
            set { _pan = value; }
        }

        /// <summary>
        /// Decalre to record the RTBranchID
        /// </summary>
        public int RTBranchID
        {
            get { return _rtBranchID; }
            set { _rtBranchID = value; }
        }
        #endregion
    }

    /// <summary>
    /// Define IncomeDetails Class of Form15H/15G
    /// </summary>
    public class IncomeDetails
    {
        #region variables and Properties definition

        /// <summary>
        /// Declaring variables to record Income related details of Form15H/15G.
        /// </summary>
        private int _incomeID;
        /// <summary>
        /// Fields shared with BasicDetails (DetailID, DeducteeID, AssessedName, UniqueIDNumber,
        /// CorrStatus) are copies, not links; changing one object does not update the other.
        /// </summary>
        private int _detailID;
        private int _deducteeID;
        private string _assessedName;
        private string _uniqueIDNumber;
        private string _identificationNo;
        private string _natureofInc;
        private string _sectionName;
        /// <summary>
        /// Whole-number amount, capped at int.MaxValue; fractional income cannot be stored.
        /// </summary>
        private int _amtOfInc;
        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        private bool _isUpdateInc;
        /// <summary>
        /// Zero when unset, so zero cannot be told apart from an explicit zero status.
        /// </summary>
        private int _corrStatus;

        /// <summary>
        /// Decalre to record the IncomeID 
        /// </summary>
        public int IncomeID
        {
            get { return _incomeID; }
            set { _incomeID = value; }
        }

        /// <summary>
        /// Decalre to record the DetailID 
        /// </summary>
        public int DetailID
        {
            get { return _detailID; }
            set { _detailID = value; }
        }

        /// <summary>
        /// Decalre to record the DeducteeID associated with Form15H/15G Deductee.
        /// </summary>
        public int DeducteeID
        {
            get { return _deducteeID; }
            set { _deducteeID = value; }
        }

        /// <summary>
        /// Decalre to record the AssessedName
        /// </summary>
        public string AssessedName
        {
            get { return _assessedName; }
            set { _assessedName = value; }
        }

        /// <summary>
        /// Decalre to record the UniqueIDNumber
        /// </summary>
        public string UniqueIDNumber
        {
            get { return _uniqueIDNumber; }
            set { _uniqueIDNumber = value; }
        }

        /// <summary>
        /// Decalre to record the IdentificationNo
        /// </summary>
        public string IdentificationNo
        {
            get { return _identificationNo; }
            set { _identificationNo = value; }
        }

        /// <summary>
        /// Decalre to record the NatureOfInc
        /// </summary>
        public string NatureOfInc
        {
            get { return _natureofInc; }
            set { _natureofInc = value; }
        }

        /// <summary>
        /// Decalre to record the SectionName
        /// </summary>
        public string SectionName
        {
            get { return _sectionName; }
            set { _sectionName = value; }
        }

        /// <summary>
        /// Decalre to record the AmtOfInc
        /// </summary>
        public int AmtOfInc
        {
            get { return _amtOfInc; }
            set { _amtOfInc = value; }
        }

        /// <summary>
        /// Decalre to record the IsUpdateInc
        /// </summary>
        public bool IsUpdateInc
        {
            get { return _isUpdateInc; }
            set { _isUpdateInc = value; }
        }

        /// <summary>
        /// Decalre to record the CorrStatus
        /// </summary>
        public int CorrStatus
        {
            get { return _corrStatus; }
            set { _corrStatus = value; }
        }
        #endregion
    }
}
