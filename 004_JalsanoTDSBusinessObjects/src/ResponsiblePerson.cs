/*
 * Describes a person and their contact details as plain mutable data, linked to another record
 * only through the DeductorID integer. AccessResponsiblePerson extends it with one more serial
 * number and inherits every other property unchanged. All properties are direct get/set pairs over
 * private fields with no validation, so any value, including null strings or zero IDs, is kept as
 * given.
 */
namespace Jalsano.TDS.BusinessObjects
{
    public class ResponsiblePerson
    {
        private int personID;
        /// <summary>
        /// Only an integer key is held, not an object reference, so this class never checks that a
        /// matching deductor exists; the value reads as 0 until set.
        /// </summary>
        private int deductorID;
        private string personName;
        /// <summary>
        /// The address is split over five independent strings with no combined form; any of them
        /// may be null, and nothing here limits their length.
        /// </summary>
        private string address1;
        private string address2;
        private string address3;
        private string address4;
        private string address5;
        /// <summary>
        /// Kept as a string, so leading zeros are preserved and the number of digits is not
        /// checked.
        /// </summary>
        private string pinCode;
        private int stateID;
        /// <summary>
        /// Starts false; nothing in this class sets it when the address fields change, so it
        /// reflects only what a caller assigns.
        /// </summary>
        private bool addressChange;
        private string designation;
        private string emailAddress;
        /// <summary>
        /// The code and the number are stored in separate strings, and the alternate pair further
        /// down repeats the same split.
        /// </summary>
        private string stdCode;
        private string phoneNumber;
        private string mobileNumber;
        private string faxNumber;
        private string gender;
        private string fatherName;
        private string alternateEmailAddress;
        private string alternateSTDCode;
        private string alternatePhoneNumber;
        /// <summary>
        /// Held as free text; no format or length is checked here.
        /// </summary>
        private string responsiblePersonPAN;

        public int PersonID
        {
            get { return personID; }
            set { personID = value; }
        }
        public int DeductorID
        {
            get { return deductorID; }
            set { deductorID = value; }
        }
        public string PersonName
        {
            get { return personName; }
            set { personName = value; }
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
        public string Address5
        {
            get { return address5; }
            set { address5 = value; }
        }
        public string PinCode
        {
            get { return pinCode; }
            set { pinCode = value; }
        }
        public int StateID
        {
            get { return stateID; }
            set { stateID = value; }
        }
        public bool AddressChange
        {
            get { return addressChange; }
            set { addressChange = value; }
        }
        public string Designation
        {
            get { return designation; }
            set { designation = value; }
        }
        public string EmailAddress
        {
            get { return emailAddress; }
            set { emailAddress = value; }
        }
        public string STDCode
        {
            get { return stdCode; }
            set { stdCode = value; }
        }
        public string PhoneNumber
        {
            get { return phoneNumber; }
            set { phoneNumber = value; }
        }
        public string MobileNumber
        {
            get { return mobileNumber; }
            set { mobileNumber = value; }
        }
        public string FaxNumber
        {
            get { return faxNumber; }
            set { faxNumber = value; }
        }
        public string Gender
        {
            get { return gender; }
            set { gender = value; }
        }
        public string FatherName
        {
            get { return fatherName; }
            set { fatherName = value; }
        }
        public string AlternateEmailAddress
        {
            get { return alternateEmailAddress; }
            set { alternateEmailAddress = value; }
        }
        public string AlternateSTDCode
        {
            get { return alternateSTDCode; }
            set { alternateSTDCode = value; }
        }
        public string AlternatePhoneNumber
        {
            get { return alternatePhoneNumber; }
            set { alternatePhoneNumber = value; }
        }
        public string ResponsiblePersonPAN
        {
            get { return responsiblePersonPAN; }
            set { responsiblePersonPAN = value; }
        }
    }
    /// <summary>
    /// Adds only AccSerialNumber; an instance can be used wherever a ResponsiblePerson is expected,
    /// but code that holds only the base type needs a cast to read the extra value.
    /// </summary>
    public class AccessResponsiblePerson : ResponsiblePerson
    {
        /// <summary>
        /// Defaults to 0 until set, and it is independent of PersonID; nothing here keeps the two
        /// values in step.
        /// </summary>
        private int accSerialNumber;

        public int AccSerialNumber
        {
            get { return accSerialNumber; }
            set { accSerialNumber = value; }
        }
    }
}
