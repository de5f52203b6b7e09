using System;

namespace Jalsano.TDS.BusinessObjects.Form15GH
{
    /// <summary>
    /// used to hold the basic Form15GH details 
    /// </summary>
    [Serializable]
    public class Form15GHBasicDetails
    {
        /// <summary>
        /// Fields are grouped here and exposed by the properties below, several of which use names
        /// that differ from their fields.
        /// </summary>
        string _serialNo;
        string _AssessName;
        string _UniqueIDNo;
        string _CustomerID;
        string _PAN;
        /// <summary>
        /// DateTime fields default to DateTime.MinValue, which callers must treat as not entered.
        /// </summary>
        DateTime _dob;
        /// <summary>
        /// Status, state and correction status are numeric codes whose meanings are not defined in
        /// this class.
        /// </summary>
        int _status;
        string _panstatus;
        string _resstatus;
        string _Address;
        int _detailID;
        int _DeducteeID;
        int _BranchID;
        int _Quarter;
        /// <summary>
        /// A string flag, expected as Y or N, with no check in this class.
        /// </summary>
        string _TaxAssessedFlag;
        /// <summary>
        /// The year is held both as an int and as text in the form 2003-04; nothing keeps the two
        /// in step.
        /// </summary>
        int _latestAsstYr;
        string _latestAsstYear;
        /// <summary>
        /// Income and amount fields are int, so fractions of a rupee are dropped and values above
        /// Int32.MaxValue, 2,147,483,647, cannot be held.
        /// </summary>
        int _EstimatedIncome;
        int _TotalIncomePY;
        int _AmtIncometobePaid;
        /// <summary>
        /// Counts of forms kept apart from the aggregate amounts below; nothing here checks them
        /// against each other.
        /// </summary>
        int _TotalForm15G;
        int _TotalForm15H;
        DateTime _DateOfDecl;
        DateTime _DateOfIncomePaid;
        /// <summary>
        /// The address is held both as one Address string and in the parts below; neither is built
        /// from the other here.
        /// </summary>
        string _FlatDoorNo;
        string _PremisesName;
        string _RoadName;
        string _LocalityArea;
        string _city;
        int _state;
        /// <summary>
        /// The pin code, email and mobile are strings, so leading zeros survive and no format is
        /// checked.
        /// </summary>
        string _pin;
        string _email;
        string _mobile;
        int _TotalAmt15G;
        int _TotalAmt15H;
        /// <summary>
        /// Stored as given; it is not built here from AssesseName and AssessePAN.
        /// </summary>
        string _NameWithPAN;
        int _CorrStatus;
        
        /// <summary>
        /// Holds the Form 15g Serial No
        /// </summary>
        public string SerialNo { get { return _serialNo; } set { _serialNo = value; } }
        /// <summary>
        /// Holds the AsseseeName
        /// </summary>
        public string AssesseName { get { return _AssessName; } set { _AssessName = value; } }
        /// <summary>
        /// Holds the Assesseee ID Card No
        /// </summary>
        public string UniqueIDNumber { get { return _UniqueIDNo; } set { _UniqueIDNo = value; } }
        /// <summary>
        /// Stores the Customer ID
        /// </summary>
        public string CustomerID { get { return _CustomerID; } set { _CustomerID = value; } }
        /// <summary>
        /// Holds the AssessPAN
        /// </summary>
        public string AssessePAN { get { return _PAN; } set { _PAN = value; } }
        /// <summary>
        /// Holds the Date of Birth
        /// </summary>
        public DateTime AssesseeDOB { get { return _dob; } set { _dob = value; } }
        /// <summary>
        /// Holds the status
        /// </summary>
        public int Status { get { return _status; } set { _status = value; } }
        /// <summary>
        /// Holds the Pan Status
        /// </summary>
        public string PanStatus { get { return _panstatus; } set { _panstatus = value; } }
        /// <summary>
        /// holds the Assessee is Residential
        /// </summary>
        public string ResStatus { get { return _resstatus; } set { _resstatus = value; } }
        /// <summary>
        /// holds the Address of the assese
        /// </summary>
        public string Address { get { return _Address; } set { _Address = value; } }
        /// <summary>
        /// Detail ID of 15g
        /// </summary>
        public int DetailID { get { return _detailID; } set { _detailID = value; } }
        /// <summary>
        /// Holds the assessee ID
        /// </summary>
        public int DeducteeID { get { return _DeducteeID; } set { _DeducteeID = value; } }
        /// <summary>
        /// Holds the Branch ID
        /// </summary>
        public int BranchID { get { return _BranchID; } set { _BranchID = value; } }
        /// <summary>
        /// Holds the quarter number
        /// </summary>
        public int Quarter { get { return _Quarter; } set { _Quarter = value; } }
        /// <summary>
        /// holds the Flag Tax assessed flag Y/N
        /// </summary>
        public string TaxAssessedFlag { get { return _TaxAssessedFlag; } set { _TaxAssessedFlag = value; } }
        /// <summary>
        /// Holds the latest assesss year
        /// </summary>
        public int LatestAsstYR { get { return _latestAsstYr; } set { _latestAsstYr = value; } }
        /// <summary>
        /// Hplds the latest Assess Year 2003-04 format
        /// </summary>
        public string LatestAsstYear { get { return _latestAsstYear; } set { _latestAsstYear = value; } }
        /// <summary>
        /// Estimated income
        /// </summary>
        public int EstimatedINC { get { return _EstimatedIncome; } set { _EstimatedIncome = value; } }
        /// <summary>
        /// Total Income for the previous year in which the tax is required to be deducted.
        /// </summary>
        public int EstimatedTotalIncPY { get { return _TotalIncomePY; } set { _TotalIncomePY = value; } }
        /// <summary>
        /// Holds the amount of Income to be paid
        /// </summary>
        public int AmtToIncPaid { get { return _AmtIncometobePaid; } set { _AmtIncometobePaid = value; } }
        /// <summary>
        /// Holds the Total number of form 15G
        /// </summary>
        public int TotalNoOfForm15G { get { return _TotalForm15G; } set { _TotalForm15G = value; } }
        /// <summary>
        /// Holds the Total number of form 15H
        /// </summary>
        public int TotalNoOfForm15H { get { return _TotalForm15H; } set { _TotalForm15H = value; } }
        /// <summary>
        /// Holds the Declaration Date
        /// </summary>
        public DateTime DeclarationDate { get { return _DateOfDecl; } set { _DateOfDecl = value; } }
        /// <summary>
        /// Holds the Date Income is Paid
        /// </summary>
        public DateTime DateIncPaid { get { return _DateOfIncomePaid; } set { _DateOfIncomePaid = value; } }
        /// <summary>
        /// Holds the FlatDoor No
        /// </summary>
        public string FlatDoorNo { get { return _FlatDoorNo; } set { _FlatDoorNo = value; } }
        /// <summary>
        /// Holds the Premises Name
        /// </summary>
        public string PremisesName { get { return _PremisesName; } set { _PremisesName = value; } }
        /// <summary>
        /// Holds the Road Name
        /// </summary>
        public string RoadOrStreet { get { return _RoadName; } set { _RoadName = value; } }
        /// <summary>
        /// Holds the Locality or Area
        /// </summary>
        public string LocalityOrArea { get { return _LocalityArea; } set { _LocalityArea = value; } }
        /// <summary>
        /// Holds the City or Town or District
        /// </summary>
        public string CityOrTownOrDistrict { get { return _city; } set { _city = value; } }
        /// <summary>
        /// Holds the State
        /// </summary>
        public int StateCode { get { return _state; } set { _state = value; } }
        /// <summary>
        /// Holds the Pincode
        /// </summary>
        public string PinCode { get { return _pin; } set { _pin = value; } }
        /// <summary>
        /// Holds the email Address
        /// </summary>
        public string EmailAddress { get { return _email; } set { _email = value; } }
        /// <summary>
        /// Holds a value for Mobile no
        /// </summary>
        public string MobileNo { get { return _mobile; } set { _mobile = value; } }
        /// <summary>
        /// Holds the Total Amt for the Form 15G
        /// </summary>
        public int AggregateAmtForm15G { get { return _TotalAmt15G; } set { _TotalAmt15G = value; } }
        /// <summary>
        /// Holds the Toatal Amt for the Form 15H
        /// </summary>
        public int AggregateAmtForm15H { get { return _TotalAmt15H; } set { _TotalAmt15H = value; } }
        /// <summary>
        /// Holds the Name with pan
        /// </summary>
        public string NameWithPAN { get { return _NameWithPAN; } set { _NameWithPAN = value; } }
        /// <summary>
        /// corrections status
        /// </summary>
        public int CorrStatus { get { return _CorrStatus; } set { _CorrStatus = value; } }
        
    }
}
