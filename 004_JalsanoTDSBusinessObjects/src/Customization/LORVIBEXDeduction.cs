/*
 * Extends Deduction with a flat set of deductee, address, employment, challan-link and error
 * fields, each exposed through a plain get/set property with no checks. It also holds references
 * to a LORVIBEXChallan, a Salary and a Form16A object, so one deduction can carry its linked
 * records. ImportDeduction derives from this class without adding members.
 */
using System;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects.Customization;


namespace Jalsano.TDS.BusinessObjects.Customization
{
	/// <summary>
	/// Value-type fields start at their defaults (0, false, DateTime.MinValue), and the string
	/// fields and the challan reference start null until a caller assigns them.
	/// </summary>
	public class LORVIBEXDeduction : Deduction
	{
		#region Private Members

		private int rowNo;
		private int nonEmployeeID;
		private string phoneNumber;
		private string emailAddress;
		private bool isApplicable26;
		private bool isApplicable27;
		private bool isTransporter;
		private int deducteeCode;
		private string address1;
		private string address2;
		private string address3;
		private string address4;
		private string city;
		private int stateID;
		private string stateName;
		private string pincode;
		private bool nonDeductionEntry;
		/// <summary>
		/// ChallanNumber, ChallanDate and BankID are kept apart from the linked LORVIBEXChallan's
		/// own fields, so setting one side does not update the other.
		/// </summary>
		private int challanNumber;
		private DateTime challanDate;
		private int bankID;
		/// <summary>
		/// Stored independently of whether the challan property holds an object, and nothing here
		/// ties the two together.
		/// </summary>
		private bool isChallanAvailable;
		private bool isExcluded;
		private Salutation salutation;
		private int employeeID;
		private string designation;
		private int gender;
		/// <summary>
		/// The employment range is not checked, so From may be later than To.
		/// </summary>
		private DateTime employeementFrom;
		private DateTime employeementTo;
		/// <summary>
		/// Kept as an int rather than a bool, as Gender is, and the values it takes are decided
		/// outside this class.
		/// </summary>
		private int seniorCitizen;
		private string branchCode;
		private string customerID;
		private LORVIBEXChallan challanDetails;
		private Salary salaryDetails;
		private Form16A form16A;
		private int errorID;
		private int workingBranchID;
		private string transactionSeqNumber;
		private string custType;
		private string urn;
		private DateTime employeeDOB;
		private int lineNo;

		#endregion

		#region Public Properties

		public int RowNo
		{
			get { return rowNo; }
			set { rowNo = value; }
		}

		public int NonEmployeeID
		{
			get { return nonEmployeeID; }
			set { nonEmployeeID = value; }
		}

		public string PhoneNumber
		{
			get { return phoneNumber; }
			set { phoneNumber = value; }
		}

		public string EmailAddress
		{
			get { return emailAddress; }
			set { emailAddress = value; }
		}

		public bool IsApplicable26
		{
			get { return isApplicable26; }
			set { isApplicable26 = value; }
		}

		public bool IsApplicable27
		{
			get { return isApplicable27; }
			set { isApplicable27 = value; }
		}

		public bool IsTransporter
		{
			get { return isTransporter; }
			set { isTransporter = value; }
		}

		public int DeducteeCode
		{
			get { return deducteeCode; }
			set { deducteeCode = value; }
		}

		public string Address1
		{
			get { return address1; }
			set { address1 = value; }
		}

		public string Address2
		{
			get { return address2; }
			set { address2 = value; }
		}

		public string Address3
		{
			get { return address3; }
			set { address3 = value; }
		}

		public string Address4
		{
			get { return address4; }
			set { address4 = value; }
		}

		public string City
		{
			get { return city; }
			set { city = value; }
		}

		public int StateID
		{
			get { return stateID; }
			set { stateID = value; }
		}

		public string StateName
		{
			get { return stateName; }
			set { stateName = value; }
		}

		public string Pincode
		{
			get { return pincode; }
			set { pincode = value; }
		}

		public bool NonDeductionEntry
		{
			get { return nonDeductionEntry; }
			set { nonDeductionEntry = value; }
		}

		public int ChallanNumber
		{
			get { return challanNumber; }
			set { challanNumber = value; }
		}

		public DateTime ChallanDate
		{
			get { return challanDate; }
			set { challanDate = value; }
		}

		public int BankID
		{
			get { return bankID; }
			set { bankID = value; }
		}

		public bool IsChallanAvailable
		{
			get { return isChallanAvailable; }
			set { isChallanAvailable = value; }
		}

		public bool IsExcluded
		{
			get { return isExcluded; }
			set { isExcluded = value; }
		}

		public Salutation Salutation
		{
			get { return salutation; }
			set { salutation = value; }
		}

		public int EmployeeID
		{
			get { return employeeID; }
			set { employeeID = value; }
		}

		public string Designation
		{
			get { return designation; }
			set { designation = value; }
		}

		public int Gender
		{
			get { return gender; }
			set { gender = value; }
		}

		public DateTime EmployeementFrom
		{
			get { return employeementFrom; }
			set { employeementFrom = value; }
		}

		public DateTime EmployeementTo
		{
			get { return employeementTo; }
			set { employeementTo = value; }
		}

		public int SeniorCitizen
		{
			get { return seniorCitizen; }
			set { seniorCitizen = value; }
		}

		public string BranchCode
		{
			get { return branchCode; }
			set { branchCode = value; }
		}

		public string CustomerID
		{
			get { return customerID; }
			set { customerID = value; }
		}

		/// <summary>
		/// Lower-case property over the challanDetails field. It hands back the stored reference,
		/// so changes made through it reach the same LORVIBEXChallan object that any other holder
		/// sees.
		/// </summary>
		public LORVIBEXChallan challan
		{
			get { return challanDetails; }
			set { challanDetails = value; }
		}

		/// <summary>
		/// Reads and writes the salaryDetails field under a lower-case name.
		/// </summary>
		public Salary salary
		{
			get { return salaryDetails; }
			set { salaryDetails = value; }
		}

		public Form16A Form16A
		{
			get { return form16A; }
			set { form16A = value; }
		}

		/// <summary>
		/// This class does not interpret the int, and an instance where it is never set reports 0.
		/// </summary>
		public int ErrorID
		{
			get { return errorID; }
			set { errorID = value; }
		}

		public int WorkingBranchID
		{
			get { return workingBranchID; }
			set { workingBranchID = value; }
		}

		public string TransactionSeqNumber
		{
			get { return transactionSeqNumber; }
			set { transactionSeqNumber = value; }
		}

		public string CustType
		{
			get { return custType; }
			set { custType = value; }
		}

		public string URN
		{
			get { return urn; }
			set { urn = value; }
		}

		public DateTime EmployeeDOB
		{
			get { return employeeDOB; }
			set { employeeDOB = value; }
		}

		/// <summary>
		/// Int32 is the same type as int, so this behaves like RowNo, but the two are separate
		/// fields that hold separate values.
		/// </summary>
		public Int32 LineNo
		{
			get { return lineNo; }
			set { lineNo = value; }
		}

		#endregion
	}
}
