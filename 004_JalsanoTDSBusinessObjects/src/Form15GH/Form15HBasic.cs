/*
 * Holds one declaration record as plain mutable state: the assessee's identity, income estimates
 * and earlier form totals, declaration and payment details, and the deductee's address and contact
 * data with branch, quarter and status keys. Each property reads and writes its own private field
 * with no validation, conversion or cross-field check, so whatever a caller assigns comes back
 * unchanged. Members never set keep their type defaults: 0 for numbers, false for the flag, null
 * for text and DateTime.MinValue for dates.
 */
using System;
using System.Xml.Serialization;

namespace Jalsano.TDS.BusinessObjects.Form15GH
{
    public class Form15HBasic
    {
        #region Declations
        private int m_DetailID;
        private string m_AssesseeName;
        /// <summary>
        /// Dates are non-nullable, so a date never assigned reads back as DateTime.MinValue, and
        /// callers that need to detect a missing date must compare against that value.
        /// </summary>
        private DateTime m_AssesseeDOB;
        /// <summary>
        /// Kept as text rather than bool, so any string is accepted and callers decide which values
        /// count as set.
        /// </summary>
        private string m_TaxAssessedFlag;
        private int m_LatestAsstYR;
        /// <summary>
        /// Income and count figures are whole-number ints: fractional amounts cannot be stored, and
        /// values above int.MaxValue (2,147,483,647) cannot be held.
        /// </summary>
        private int m_EstimatedINC;
        private int m_EstimatedTotalIncPY;
        /// <summary>
        /// These totals are stored as supplied; the class keeps no list of forms to derive them
        /// from, so keeping them consistent with other records is up to the caller.
        /// </summary>
        private int m_TotalNoOfForm15H;
        private int m_AggregateAMTForm15H;
        private string m_UniqueIDNumber;
        private DateTime m_DeclarationDate;
        private int m_AmtToIncPaid;
        private DateTime m_DateIncPaid;
        private bool m_bUpdateInc;
        //Deductee Address
        private int m_DeducteeID;
        /// <summary>
        /// BranchCode and BranchID are stored independently, as are RTBranchCode and RTBranchID, so
        /// setting one member of a pair never updates the other.
        /// </summary>
        private string m_BranchCode;
        private int m_BranchID;
        /// <summary>
        /// Any int is accepted; nothing limits the value to a range.
        /// </summary>
        private int m_Quarter;
        private string m_CustomerID;
        private string m_AssesseePAN;
        private string m_FlatDoorNo;
        private string m_PremisesName;
        private string m_RoadOrStreet;
        private string m_LocalityOrArea;
        private string m_CityOrTownOrDistrict;
        /// <summary>
        /// StateCode is numeric while PinCode is text, so a pin code keeps leading zeros and any
        /// non-digit characters exactly as assigned.
        /// </summary>
        private int m_StateCode;
        private string m_PinCode;
        private string m_EmailID;
        private string m_MobileNo;
        private string m_Forn15GH;
        /// <summary>
        /// STD code and phone number are held apart and never combined here.
        /// </summary>
        private string m_STDCode;
        private string m_PhoneNo;
        /// <summary>
        /// Status and CorrStatus are bare ints with no enum or range check, so their meaning lives
        /// entirely in the code that sets and reads them.
        /// </summary>
        private int m_Status;
        private string m_ResStatus;
        private int m_CorrStatus;
        private string m_FinYearTan;
        private string m_RTBranchCode;
        private int m_RTBranchID;
        #endregion

        #region Properties

        /// <summary>
        /// DetailID, DeducteeID, UniqueIDNumber, CustomerID, BranchCode, BranchID, CorrStatus and
        /// IsUpdateInc also appear on Form15HIncome, and nothing in either class keeps the two
        /// copies in agreement.
        /// </summary>
        public int DetailID
        {
            get { return m_DetailID; }
            set { m_DetailID = value; }
        }

        /// <summary>
        /// Gets or sets the AssesseeName.
        /// </summary>
        /// <value>The AssesseeName.</value>
        public string AssesseeName
        {
            get { return m_AssesseeName; }
            set { m_AssesseeName = value; }
        }

        /// <summary>
        /// Gets or sets the AssesseeDOB.
        /// </summary>
        /// <value>The AssesseeDOB.</value>
        public DateTime AssesseeDOB
        {
            get { return m_AssesseeDOB; }
            set { m_AssesseeDOB = value; }
        }

        /// <summary>
        /// Gets or sets the TaxAssessedFlag.
        /// </summary>
        /// <value>The TaxAssessedFlag.</value>
        public string TaxAssessedFlag
        {
            get { return m_TaxAssessedFlag; }
            set { m_TaxAssessedFlag = value; }
        }

        /// <summary>
        /// Gets or sets the LatestAsstYR.
        /// </summary>
        /// <value>The LatestAsstYR.</value>
        public int LatestAsstYR
        {
            get { return m_LatestAsstYR; }
            set { m_LatestAsstYR = value; }
        }

        /// <summary>
        /// Gets or sets the EstimatedINC.
        /// </summary>
        /// <value>The EstimatedINC.</value>
        public int EstimatedINC
        {
            // EstimatedINC and EstimatedTotalIncPY are independent; no check ensures one does not
            // exceed the other.
            get { return m_EstimatedINC; }
            set { m_EstimatedINC = value; }
        }

        /// <summary>
        /// Gets or sets the EstimatedTotalIncPY.
        /// </summary>
        /// <value>The EstimatedTotalIncPY.</value>
        public int EstimatedTotalIncPY
        {
            get { return m_EstimatedTotalIncPY; }
            set { m_EstimatedTotalIncPY = value; }
        }

        /// <summary>
        /// Gets or sets the TotalNoOfForm15H.
        /// </summary>
        /// <value>The TotalNoOfForm15H.</value>
        public int TotalNoOfForm15H
        {
            get { return m_TotalNoOfForm15H; }
            set { m_TotalNoOfForm15H = value; }
        }

        /// <summary>
        /// Gets or sets the AggregateAMTForm15H.
        /// </summary>
        /// <value>The AggregateAMTForm15H.</value>
        public int AggregateAMTForm15H
        {
            get { return m_AggregateAMTForm15H; }
            set { m_AggregateAMTForm15H = value; }
        }

        /// <summary>
        /// Gets or sets the UniqueIDNumber.
        /// </summary>
        /// <value>The UniqueIDNumber.</value>
        public string UniqueIDNumber
        {
            get { return m_UniqueIDNumber; }
            set { m_UniqueIDNumber = value; }
        }

        /// <summary>
        /// Gets or sets the DeclarationDate.
        /// </summary>
        /// <value>The DeclarationDate.</value>
        public DateTime DeclarationDate
        {
            get { return m_DeclarationDate; }
            set { m_DeclarationDate = value; }
        }

        /// <summary>
        /// Gets or sets the AmtToIncPaid.
        /// </summary>
        /// <value>The AmtToIncPaid.</value>
        public int AmtToIncPaid
        {
            // AmtToIncPaid and DateIncPaid are separate values, so a nonzero amount with an unset
            // DateIncPaid is accepted.
            get { return m_AmtToIncPaid; }
            set { m_AmtToIncPaid = value; }
        }

        /// <summary>
        /// Gets or sets the DateIncPaid.
        /// </summary>
        /// <value>The DateIncPaid.</value>
        public DateTime DateIncPaid
        {
            get { return m_DateIncPaid; }
            set { m_DateIncPaid = value; }
        }

        /// <summary>
        /// Exposed under a different name from its backing field m_bUpdateInc; Form15HIncome uses
        /// the same pairing.
        /// </summary>
        public bool IsUpdateInc
        {
            get { return m_bUpdateInc; }
            set { m_bUpdateInc = value; }
        }

        public int DeducteeID
        {
            get { return m_DeducteeID; }
            set { m_DeducteeID = value; }
        }

        public string BranchCode
        {
            get { return m_BranchCode; }
            set { m_BranchCode = value; }
        }

        public int BranchID
        {
            get { return m_BranchID; }
            set { m_BranchID = value; }
        }

        public int Quarter
        {
            get { return m_Quarter; }
            set { m_Quarter = value; }
        }

        public string CustomerID
        {
            get { return m_CustomerID; }
            set { m_CustomerID = value; }
        }

        public string AssesseePAN
        {
            get { return m_AssesseePAN; }
            set { m_AssesseePAN = value; }
        }

        public string FlatDoorNo
        {
            get { return m_FlatDoorNo; }
            set { m_FlatDoorNo = value; }
        }

        public string PremisesName
        {
            get { return m_PremisesName; }
            set { m_PremisesName = value; }
        }

        public string RoadOrStreet
        {
            get { return m_RoadOrStreet; }
            set { m_RoadOrStreet = value; }
        }

        public string LocalityOrArea
        {
            get { return m_LocalityOrArea; }
            set { m_LocalityOrArea = value; }
        }

        public string CityOrTownOrDistrict
        {
            get { return m_CityOrTownOrDistrict; }
            set { m_CityOrTownOrDistrict = value; }
        }

        public int StateCode
        {
            get { return m_StateCode; }
            set { m_StateCode = value; }
        }

        public string PinCode
        {
            get { return m_PinCode; }
            set { m_PinCode = value; }
        }

        public string EmailID
        {
            get { return m_EmailID; }
            set { m_EmailID = value; }
        }

        public string MobileNo
        {
            get { return m_MobileNo; }
            set { m_MobileNo = value; }
        }

        /// <summary>
        /// Any string, including null, is stored and returned unchanged.
        /// </summary>
        public string Forn15GH
        {
            get { return m_Forn15GH; }
            set { m_Forn15GH = value; }
        }

        public string STDCode
        {
            get { return m_STDCode; }
            set { m_STDCode = value; }
        }

        public string PhoneNo
        {
            get { return m_PhoneNo; }
            set { m_PhoneNo = value; }
        }

        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        public string ResStatus
        {
            get { return m_ResStatus; }
            set { m_ResStatus = value; }
        }

        public int CorrStatus
        {
            get { return m_CorrStatus; }
            set { m_CorrStatus = value; }
        }

        /// <summary>
        /// Stored as one opaque string; nothing here splits or validates it.
        /// </summary>
        public string FinYearTan
        {
            get { return m_FinYearTan; }
            set { m_FinYearTan = value; }
        }

        public string RTBranchCode
        {
            get { return m_RTBranchCode; }
            set { m_RTBranchCode = value; }
        }

        /// <summary>
        /// Like BranchID, any int is accepted, including 0, which is also the value when never set.
        /// </summary>
        public int RTBranchID
        {
            get { return m_RTBranchID; }
            set { m_RTBranchID = value; }
        }
        #endregion
    }
}
