#region Using Directives
using System;
using Jalsano.Framework;
#endregion

namespace Jalsano.TDS.BusinessObjects
{
    /// <summary>
    /// <para>It represents a user together with the branch the user belongs to.</para>
    /// </summary>
    public class UserBranch : IEquatable<UserBranch>
    {
        /// <summary>
        /// Only Rowno, BranchName, ParentBranchName, UserName and Password take part in equality
        /// and hashing. A change to any other field, such as BranchID or IsActive, leaves equality
        /// unchanged.
        /// </summary>
        private int rowno;
        private int branchId;
        private string branchName;
        private string branchCode;
        private string parentBranchName;
        private string parentBranchCode;
        private int userID;
        private string userName;
        private string password;
        private bool isBranchAdmin;
        private bool isSuperAdmin;
        private bool isActive;
        private int parentBranchID;
        private int treelevel;
        private bool iszonaloffice;
      
        private bool ischeker;
        private string email;

        /// <summary>
        ///  Indicates the row number associated with UserBranch.
        /// </summary>
        public int Rowno
        {
            get { return rowno; }
            set { rowno = value; }
        }
        /// <summary>
        /// Indicates the Branch ID associated with UserBranch.
        /// </summary>
        public int BranchID
        {
            get { return branchId; }
            set { branchId = value; }
        }
        /// <summary>
        /// Indicates the Branch Name associated with UserBranch.
        /// </summary>
        public string BranchName
        {
            get { return branchName; }
            set { branchName = value; }
        }
        /// <summary>
        /// Indicates the Branch Code associated with UserBranch.
        /// </summary>
        public string BranchCode
        {
            get { return branchCode; }
            set { branchCode = value; }
        }
        /// <summary>
        /// Indicates the Parent Branch Name associated with UserBranch.
        /// </summary>
        public string ParentBranchName
        {
            get { return parentBranchName; }
            set { parentBranchName = value; }
        }
        /// <summary>
        /// Indicates the Parent Branch Code associated with UserBranch.
        /// </summary>
        public string ParentBranchCode
        {
            get { return parentBranchCode; }
            set { parentBranchCode = value; }
        }
        /// <summary>
        /// Indicates the User Id associated with UserBranch.
        /// </summary>
        public int UserID
        {
            get { return userID; }
            set { userID = value; }
        }
        /// <summary>
        /// Indicates the UserName associated with UserBranch.
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        /// <summary>
        /// Indicates the Password associated with UserBranch.
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        /// <summary>
        /// Indicates whether the User is BranchAdministrator(True)/Not.
        /// </summary>
        public bool IsBranchAdmin
        {
            get { return isBranchAdmin; }
            set { isBranchAdmin = value; }
        }
        /// <summary>
        /// Indicates whether the User is Super Administrator(True)/Not.
        /// </summary>
        public bool IsSuperAdmin
        {
            get { return isSuperAdmin; }
            set { isSuperAdmin = value; }
        }
        /// <summary>
        /// Indicates whether the User is Active(True)/Not.
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }
        /// <summary>
        /// Indicates the Parent Branch Id associated with UserBranch.
        /// </summary>
        public int ParentBranchID
        {
            get { return parentBranchID; }
            set { parentBranchID = value; }
        }
        /// <summary>
        /// Indicates the Level Of Structure associated with UserBranch.
        /// </summary>
        public int TreeLevel
        {
            get { return treelevel; }
            set { treelevel = value; }
        }
 

        public bool IsZonalOffice
        {
            get { return iszonaloffice; }
            set { iszonaloffice = value; }
        }
        public bool IsCheker
        {
            get { return ischeker; }
            set { ischeker = value; }
        }

        /// <summary>
        /// Indicates the Email associated with UserBranch.
        /// </summary>
        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        #region System.IEquatable<UserBranch> Members

        /// <summary>
        /// Two records are equal when Rowno and the four strings match. The strings are compared
        /// ordinally and case-sensitively, and two nulls count as equal. A null argument gives
        /// false, and the same instance gives true.
        /// </summary>
        public bool Equals(UserBranch branch)
        {
            if (object.ReferenceEquals(branch, null)) return false;
            else if (object.ReferenceEquals(this, branch)) return true;
            else return Rowno.Equals(branch.Rowno) && string.Equals(BranchName, branch.BranchName)
                && string.Equals(ParentBranchName, branch.ParentBranchName) && string.Equals(UserName, branch.UserName) && string.Equals(Password, branch.Password);
        }
        #endregion

        #region System.Object override

        /// <summary>
        /// Hashes the same five fields that Equals compares, so objects that Equals reports as
        /// equal always share a hash. Each null string contributes 0.
        /// </summary>
        public override int GetHashCode()
        {
            int hKey = Rowno.GetHashCode();
            int hKey1 = BranchName == null ? 0 : BranchName.GetHashCode();
            int hKey3 = ParentBranchName == null ? 0 : ParentBranchName.GetHashCode();
            int hKey6 = UserName == null ? 0 : UserName.GetHashCode();
            int hKey7 = Password == null ? 0 : Password.GetHashCode();
            // If any of these five fields changes while the object is a key in a hash set or
            // dictionary, the stored entry can no longer be found.
            return hKey ^ hKey1 ^ hKey3 ^ hKey6 ^ hKey7;
        }

        #endregion

    }
    /// <summary>
    /// Marked serializable, so renaming or retyping a private field changes the serialized form.
    /// </summary>
    [Serializable()]
    public class State
    {
        private int stateId;
        private string stateName;
        private string ePayStateName;

        public int StateID
        {
            get { return stateId; }
            set { stateId = value; }
        }

        public string StateName
        {
            get { return stateName; }
            set { stateName = value; }

        }

        public string EPayStateName
        {
            get { return ePayStateName; }
            set { ePayStateName = value; }
        }
    }
    /// <summary>
    /// Plain holder with no calculation. taxablePerquisite is stored as given and is not derived
    /// from ValueOfPerquisite and AmountRecovered.
    /// </summary>
    public class TaxablePerquisites
    {
        private int perquisiteId;
        private int natureofPerquisite;
        private double valueOfPerquisite;
        private double amountRecovered;
        private double taxableValue;

        public int PerquisiteID
        {
            get { return perquisiteId; }
            set { perquisiteId = value; }
        }
        public int NatureofPerquisite
        {
            get { return natureofPerquisite; }
            set { natureofPerquisite = value; }
        }
        public double ValueOfPerquisite
        {
            get { return valueOfPerquisite; }
            set { valueOfPerquisite = value; }
        }
        public double AmountRecovered
        {
            get { return amountRecovered; }
            set { amountRecovered = value; }
        }
        
        public double taxablePerquisite
        {
            get { return taxableValue; }
            set { taxableValue = value; }
        }
    }

    /// <summary>
    /// Holds the branch identifier taken from the older database during import, kept separate from
    /// the identifiers used here.
    /// </summary>
    public class ImportAccessData
    {
        int _accBranchId;

        public int BranchID
        {
            get { return _accBranchId; }
            set { _accBranchId = value; }
        }
    }
    /// <summary>
    /// A new Bank starts with BankAudit null and IsUsed false until the caller sets them.
    /// </summary>
    public class Bank
    {
        //The Bank Identifier.
        private int bankId;
        //The Bank Name.
        private string bankName;
        //The name of the Bank Branch.
        private string bankBranchName;
        //The Bank Code.
        private string bankCode;

        private Audit bankAudit;
        //True if the bank has been used in any of the transactions,false otherwise
        private bool isUsed;

        public int BankId
        {
            get { return bankId; }
            set { bankId = value; }
        }

        public string BankName
        {
            get { return bankName; }
            set { bankName = value; }
        }

        public string BranchName
        {
            get { return bankBranchName; }
            set { bankBranchName = value; }
        }

        public string BankCode
        {
            get { return bankCode; }
            set { bankCode = value; }
        }
        public Audit BankAudit
        {
            get
            {
                return bankAudit;
            }

            set
            {
                bankAudit = value;
            }
        }

        public bool IsUsed
        {
            get { return isUsed; }
            set { isUsed = value; }
        }

    }
    /// <summary>
    /// Adds the bank identifier from the older database, so an imported bank can be matched back to
    /// its source row.
    /// </summary>
    public class AccessBank : Bank
    {
        int accBankId;

        public int AccBankID
        {
            get { return accBankId; }
            set { accBankId = value; }
        }
    }
    /// <summary>
    /// Marked serializable, which means the Deductee base must also be serializable for instances
    /// to serialize.
    /// </summary>
    [Serializable()]
    public class Employee : Deductee
    {
        private int deducteeSerialNo;
        private int employeeId;
        private string employeeDesignation;
        /// <summary>
        /// Unset dates stay DateTime.MinValue, because DateTime cannot be null.
        /// </summary>
        private DateTime employementFrom;
        private DateTime employementTo;
        private Gender employeegender;
        private int employeeSeniorCitizen;
        private bool employeeIsPensioner;
        private string pPONumber;
        private string accNumber;
        /// <summary>
        /// Nullable, so an employee may have no COMID. Callers must check HasValue before reading
        /// Value.
        /// </summary>
        private int? cOMID;
        private string branchName;
        private DateTime dateOfBirth;
        private int monthID;
        private int employeeScale;
        private int hRAIndicator;

        public int DEDUCTEESERIALNO
        {
            get { return deducteeSerialNo; }
            set { deducteeSerialNo = value; }
        }

        /// <summary>
        /// Indicates the Employee ID of the associated Employee.
        /// </summary>
        public int EmployeeID
        {
            get { return employeeId; }
            set { employeeId = value; }
        }

        /// <summary>
        /// Indicates the Designation of the associated Employee.
        /// </summary>
        public string Designation
        {
            get { return employeeDesignation; }
            set { employeeDesignation = value; }
        }

        /// <summary>
        /// Indicates the Employment From Date of the associated Employee.
        /// </summary>
        public DateTime EmploymentFrom
        {
            get { return employementFrom; }
            set { employementFrom = value; }
        }

        /// <summary>
        /// Indicates the Employment To Date of the associated Employee.
        /// </summary>
        public DateTime EmploymentTo
        {
            get { return employementTo; }
            set { employementTo = value; }
        }

        ///<summary>
        ///Indicates the gender of the associated Employee.
        ///</summary>
        public Gender Gender
        {
            get { return employeegender; }
            set { employeegender = value; }
        }

        /// <summary>
        /// Indicates the Senior Citizen status of the Employee.
        /// </summary>
        public int SeniorCitizen
        {
            get { return employeeSeniorCitizen; }
            set { employeeSeniorCitizen = value; }
        }

        /// <summary>
        /// Indicates whether the employee is Pensioner/Not.
        /// </summary>
        public bool IsPensioner
        {
            get { return employeeIsPensioner; }
            set { employeeIsPensioner = value; }
        }

        public string AccountNo
        {
            get { return accNumber; }
            set { accNumber = value; }
        }

        public string PPONumber
        {
            get { return pPONumber; }
            set { pPONumber = value; }
        }
        public int? COMID
        {
            get { return cOMID; }
            set { cOMID = value; }
        }
        public string Branch
        {
            get { return branchName; }
            set { branchName = value; }
        }

        public DateTime DateofBirth
        {
            get { return dateOfBirth; }
            set { dateOfBirth = value; }
        }

        public int MonthID
        {
            get { return monthID; }
            set { monthID = value; }
        }

        public int Scale
        {
            get { return employeeScale; }
            set { employeeScale = value; }
        }

        public int HRAIndicator
        {
            get { return hRAIndicator; }
            set { hRAIndicator = value; }
        }
    }

    /// <summary>
    /// Adds the serial number from the older database to an Employee, for mapping imported rows.
    /// </summary>
    public class AccessEmployee : Employee
    {
        int accSerialNo;
        public int AccSerialNumber
        {
            get { return accSerialNo; }
            set { accSerialNo = value; }
        }
    }
 
    /// <summary>
    /// Adds the deductee identifier from the older database to a NonEmployee, for mapping imported
    /// rows.
    /// </summary>
    public class AccessNonEmployee : NonEmployee
    {
        int accDeducteeId;
        public int AccDeducteeID
        {
            get { return accDeducteeId; }
            set { accDeducteeId = value; }
        }
    }
}
