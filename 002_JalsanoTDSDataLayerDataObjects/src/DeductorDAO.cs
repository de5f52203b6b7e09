/*
 * Defines the deductor data-access contract as abstract operations for a provider to implement,
 * plus protected helpers that turn a DbDataReader into business objects. A subclass runs its query
 * and passes the reader to a mapper, which calls Read itself, so the reader must still be before
 * its first row and is left fully consumed afterwards. GetDeductorsFromDataReader hands the reader
 * to GetDeductorFromReader, which folds every row into a single Deductor with one attached
 * ResponsiblePerson. The deductor-type and ministry mappers build one object per row.
 * GetEmployeesDetailAutoComplete turns each row into a small JSON string through AutoCompleteItem.
 */
using System;
using System.Collections.Generic;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using System.Data.Common;
using System.Data;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// The class declares no fields, and each concrete helper works only on the reader it is given,
    /// so one instance can serve any number of calls in any order.
    /// </summary>
    public abstract class DeductorDAO
    {
        /// <summary>
        /// Get TDS deductor information of given branch and quarter
        /// </summary>
        /// <param name="branchID">Branch id</param>
        /// <param name="quarter">Quarter</param>
        /// <returns>List of Deductor object</returns>
        public abstract List<Deductor> GetDeductorsDetail(int branchID, int quarter);

        /// <summary>
        /// Get a deductor detail of correspoding branch.
        /// </summary>
        /// <param name="branchID">BranchID</param>
        /// <returns>Deductor object</returns>
        public abstract Deductor GetDeductorDetail(int branchID, int formID, Quarter quarter);

        /// <summary>
        /// Saves deductor detail and updates in branch if existed.
        /// </summary>
        /// <param name="deductor">Deductor object</param>
        /// <param name="IsOverWrite">Bool param</param>
        /// <returns>Status</returns>
        public abstract int SaveDeductor(Deductor deductor, bool IsOverWrite, string quarters);

        /// <summary>
        /// Takes the whole Deductor rather than an id, unlike DeleteResponsiblePerson, and returns
        /// an int status as the save methods do.
        /// </summary>
        public abstract int DeleteDeductor(Deductor deductor);

        /// <summary>
        /// Saves responsible details of TDS deductor.
        /// </summary>
        /// <returns>status</returns>
        /// <remarks>Subject to changes at data base level</remarks>
        public abstract int SaveResponsiblePerson(ResponsiblePerson responsiblePerson);

        /// <summary>
        /// Deletes responsible person
        /// </summary>
        /// <param name="personID">PersonID</param>
        /// <returns>Status</returns>
        public abstract int DeleteResponsiblePerson(int personID);

        /// <summary>
        /// Get deductor id from branch and quarter
        /// </summary>
        /// <param name="branchID">branch id</param>
        /// <param name="quarter">Quarter</param>
        /// <returns>Deductor id, 0 if not found</returns>
        public abstract int GetDeductorID(int branchID, Quarter quarter);

        /// <summary>
        /// Deductor type retrieved from database
        /// </summary>
        public abstract List<DeductorType> GetDeductorType();

        /// <summary>
        ///Get Ministry Type
        /// </summary>
        public abstract List<Ministry> GetMinistry();
        /// <summary>
        ///Get Main Ministry Type
        /// </summary>
        public abstract List<Ministry> GetMainMinistry();
        /// <summary>
        /// Returns the total number of deductors in the TRACES site
        /// </summary>
        public abstract int GetDeductorCount(int branchID, int quarter,bool isZoRoConcept);
        /// <summary>
        /// Returns the total number of deductors in the TRACES site,
        /// irrespective of the quarter, to which the deductor belongs.
        /// </summary>
        public abstract int GetDeductorCount(int branchID, bool isZoRoConcept);        
        /// <summary>
        /// Gets the TAN of deductor according to the branchID
        /// </summary>
        public abstract string GetDeductorTAN(int branchID, bool isZoRoConcept);
        /// <summary>
        /// Gets the TAN of deductor according to the branchID and quarter
        /// </summary>
        public abstract string GetDeductorTAN(int branchID, int quarter);
        /// <summary>
        /// Gets the State of deductor according to the branchID
        /// </summary>
        public abstract int GetDeductorState(int branchID);
        /// <summary>
        /// Returns the deductor information
        /// </summary>
        public abstract List<Deductor> GetDeductorDetails();
        /// <summary>
        /// Check for duplicate of TAN already exists or not
        /// </summary>
        public abstract string CheckDuplicateOfTAN(string TAN, int branchID);
        /// <summary>
        /// Returns the deductor contact details
        /// </summary>
        public abstract DataTable GetDeductorContactDetails();
        /// <summary>
        /// To Find the TAN is already existed
        /// </summary>
        public abstract bool IsTANAlreadyExists(string TAN, int branchID);
        /// <summary>
        /// To view the deductor details
        /// </summary>
        public abstract DataTable GetDeductorInformation(string SearchType, string SearchText);
        /// <summary>
        /// To save the data audit information
        /// </summary>
        public abstract void  SaveDataAudit(string type,int userID,string description,int branchID);
        /// <summary>
        /// To get the data audit information
        /// </summary>
        public abstract DataTable GetDataAuditDetails(string dataaudittype, string fromDate, string toDate);
        /// <summary>
        /// Returns an untyped DataTable, so callers read its columns by name rather than through a
        /// business object.
        /// </summary>
        public abstract DataTable GetDeductorTANForCSI();
        /// <summary>
        /// Updates the financial year of deductor
        /// </summary>
        public abstract void UpdateDeductorFY(int deductorID, int finYear);
        /// <summary>
        /// Unlike the other members, this one receives a connection string alongside the object it
        /// saves.
        /// </summary>
        public abstract int SaveGrievanceAddresal(GrievanceAddressal GrievanceAddresal, string newConstring);
        #region Protected members

        /// <summary>
        /// Fills a list of Deductor objects from reader. Returns null if reader is null.
        /// </summary>
        protected List<Deductor> GetDeductorsFromDataReader(DbDataReader reader)
        {

            // Stays null unless a reader is given, so a caller can tell a missing reader apart
            // from a reader with no rows.
            List<Deductor> deductorList = null;
            if (reader != null)
            {
                // For any non-null reader the list holds exactly one Deductor, whether the reader
                // has zero, one or many rows, because GetDeductorFromReader folds all rows into
                // one object; with zero rows that item keeps its default field values.
                deductorList = new List<Deductor>();
                Deductor deductor = new Deductor();
                deductor = GetDeductorFromReader(reader); //reader contains records
                deductorList.Add(deductor);
            }
            return deductorList;
        }

        /// <summary>
        /// Every remaining row is written into the same Deductor and ResponsiblePerson, so a later
        /// row overwrites what an earlier one set; with three rows the result carries the third
        /// row's values. An empty reader gives a non-null Deductor with default fields and an empty
        /// person.
        /// </summary>
        protected Deductor GetDeductorFromReader(DbDataReader reader)
        {
            Deductor deductor = null;
            if (reader != null)
            {
                deductor = new Deductor();
                // The person is attached before the loop, so ResponsiblePersons is non-null even
                // when the reader returns no rows.
                ResponsiblePerson person = new ResponsiblePerson();
                deductor.ResponsiblePersons = person;
                while (reader.Read())
                {

                    // Columns are looked up by name, so every column named below must be in the
                    // result set; a missing one makes the reader's indexer throw before any value
                    // is returned.
                    deductor.DeductorID = Common.ConvertToInt(reader["DeductorID"]);
                    // Plain ToString is used for the name and the DAddress columns, so a DBNull
                    // value in them becomes an empty string.
                    deductor.DeductorName = reader["DeductorName"].ToString();
                    deductor.Address1 = reader["DAddress1"].ToString();
                    deductor.Address2 = reader["DAddress2"].ToString();
                    deductor.Address3 = reader["DAddress3"].ToString();
                    deductor.Address4 = reader["DAddress4"].ToString();
                    deductor.Address5 = reader["DAddress5"].ToString();
                    deductor.StateID = Common.ConvertToInt(reader["DStateID"]);
                    deductor.AddressChange = Common.ConvertToBoolean(reader["DIsAddressChanged"]);
                    deductor.FinancialYear = Common.ConvertToInt(reader["FinancialYear"]);
                    deductor.TAN = Common.ConvertToString(reader["DTAN"]);
                    deductor.PAN = Common.ConvertToString(reader["DPAN"]);
                    deductor.PinCode = Common.ConvertToString(reader["DPinCode"]);
                    deductor.EmailAddress = Common.ConvertToString(reader["DEmailAddress"]);
                    deductor.STDCode = Common.ConvertToString(reader["DSTDCode"]);
                    deductor.PhoneNumber = Common.ConvertToString(reader["DPhoneNumber"]);
                    deductor.IsResident = Common.ConvertToBoolean(reader["DIsResident"]);
                    deductor.IsTDSExisting = Common.ConvertToBoolean(reader["DIsTDSExisting"]);
                    deductor.FaxNumber = Common.ConvertToString(reader["DFaxNumber"]);
                    deductor.ReturnType = Common.ConvertToInt(reader["ReturnType"]);
                    deductor.IsAOApproved = Common.ConvertToBoolean(reader["DIsAOApproved"]);

                    deductor.AOApprovalNumber = Common.ConvertToString(reader["DAOApprovalNumber"]);
                    deductor.AODesignation = Common.ConvertToString(reader["DAODesignation"]);
                    deductor.StatusID = Common.ConvertToInt(reader["StatusID"]);
                    // When DEDUCTORTYPEID is DBNull, the boxed -1 is passed to ConvertToInt
                    // instead, so a deductor with no type gets -1 rather than a value that could
                    // match a real type id.
                    deductor.DeductorTypeID = Common.ConvertToInt(reader["DEDUCTORTYPEID"] != DBNull.Value
                        ? reader["DEDUCTORTYPEID"]
                        : -1);
                    deductor.CategoryCode = Common.ConvertToString(reader["CategoryCode"]);

                    // Same DBNull-to-minus-one substitution as DeductorTypeID; GovtAddMinistry and
                    // GovtAddMainMinistry below follow the same pattern.
                    deductor.GovtAddStateID = Common.ConvertToInt(reader["GovtAddStateID"] != DBNull.Value
                        ? reader["GovtAddStateID"]
                        : -1);
                    deductor.GovtAddPAOCode = Common.ConvertToString(reader["GovtAddPAOCode"]);
                    deductor.GovtAddPAORegnNo = Common.ConvertToString(reader["GovtAddPAORegnNo"]);
                    deductor.GovtAddDDOCode = Common.ConvertToString(reader["GovtAddDDOCode"]);
                    deductor.GovtAddDDORegnNo = Common.ConvertToString(reader["GovtAddDDORegnNo"]);
                    deductor.GovtAddMinistry = Common.ConvertToInt(reader["GovtAddMinistry"] != DBNull.Value
                                                                       ? reader["GovtAddMinistry"]
                                                                       : -1);
                    deductor.GovtAddMainMinistry = Common.ConvertToInt(reader["GovtAddMainMinistry"] != DBNull.Value
                                                                       ? reader["GovtAddMainMinistry"]
                                                                       : -1);
                    deductor.GovtAddOtherName = Common.ConvertToString(reader["GovtAddOtherName"]);

                    deductor.GovtAddAIN = Common.ConvertToString(reader["GOVTADDAIN"]);
                    deductor.TanRegistrationNo = Common.ConvertToString(reader["TANREGISTRATION"]);

                    deductor.AlternateEmailAddress = Common.ConvertToString(reader["DALTERNATEEMAIL"]);
                    deductor.AlternateSTDCode = Common.ConvertToString(reader["DALTERNATESTD"]);
                    deductor.AlternatePhoneNumber = Common.ConvertToString(reader["DALTERNATEPHONE"]);
                    deductor.GSTIN = Common.ConvertToString(reader["GSTIN"]);

                    // The person's values come from the same row as the deductor, in the
                    // RP-prefixed columns; DeductorID is read a second time so the person carries
                    // its parent's id.
                    person.PersonID = Common.ConvertToInt(reader["RPID"]);
                    person.DeductorID = Common.ConvertToInt(reader["DeductorID"]);
                    person.PersonName = Common.ConvertToString(reader["RPName"]);
                    person.Address1 = Common.ConvertToString(reader["RpAddress1"]);
                    person.Address2 = Common.ConvertToString(reader["RPAddress2"]);
                    person.Address3 = Common.ConvertToString(reader["RPAddress3"]);
                    person.Address4 = Common.ConvertToString(reader["RPAddress4"]);
                    person.Address5 = Common.ConvertToString(reader["RPAddress5"]);
                    person.PinCode = Common.ConvertToString(reader["RPPinCode"]);
                    person.StateID = Common.ConvertToInt(reader["RPStateID"]);
                    person.AddressChange = Common.ConvertToBoolean(reader["RPIsAddressChanged"]);
                    person.STDCode = Common.ConvertToString(reader["RPStdCode"]);
                    person.PhoneNumber = Common.ConvertToString(reader["RPPhoneNumber"]);
                    person.Designation = Common.ConvertToString(reader["RPDesignation"]);
                    person.EmailAddress = Common.ConvertToString(reader["RPEmailAddress"]);
                    person.MobileNumber = Common.ConvertToString(reader["RPMobileNumber"]);
                    person.FaxNumber = Common.ConvertToString(reader["RPFaxNumber"]);
                    person.Gender = Common.ConvertToString(reader["RPGender"]);
                    person.FatherName = Common.ConvertToString(reader["RPFatherName"]);
                    person.AlternateEmailAddress = Common.ConvertToString(reader["RPALTERNATEEMAIL"]);
                    person.AlternateSTDCode = Common.ConvertToString(reader["RPALTERNATESTD"]);
                    person.AlternatePhoneNumber = Common.ConvertToString(reader["RPALTERNATEPHONE"]);
                    // The instance assigned here is the one already attached before the loop.
                    deductor.ResponsiblePersons = person;
                }
            }
            return deductor;
        }

        #endregion

        /// <summary>
        /// Builds one DeductorType per row. Convert.ToInt32 and Convert.ToBoolean are called
        /// directly, so a DBNull in DeductorTypeID or IsGovernment throws InvalidCastException
        /// instead of falling back to a default.
        /// </summary>
        protected List<DeductorType> GetDeductorTypeFromDataReader(DbDataReader reader)
        {
            List<DeductorType> deductortypelist = null;
            if (reader != null)
            {
                deductortypelist = new List<DeductorType>();
                while (reader.Read())
                {
                    DeductorType deductortype = new DeductorType();
                    deductortype.DeductorTypeID = Convert.ToInt32(reader["DeductorTypeID"]);
                    deductortype.DeductorCategory = reader["DeductorCategory"].ToString();
                    deductortype.IsGovernment = Convert.ToBoolean(reader["IsGovernment"]);
                    deductortype.CategoryCode = reader["CategoryCode"].ToString();
                    deductortypelist.Add(deductortype);
                }
            }
            return deductortypelist;
        }


        /// <summary>
        /// Reads the MinistryID, MinistryName and MinistryCode columns, one Ministry per row. A
        /// DBNull id throws InvalidCastException from Convert.ToInt32.
        /// </summary>
        protected List<Ministry> GetMinistryTypeFromDataReader(DbDataReader reader)
        {
            List<Ministry> minitrylist = null;
            if (reader != null)
            {
                minitrylist = new List<Ministry>();
                while (reader.Read())
                {
                    Ministry ministry = new Ministry();
                    ministry.MinistryID = Convert.ToInt32(reader["MinistryID"]);
                    ministry.MinistryName = reader["MinistryName"].ToString();
                    ministry.MinistryCode = reader["MinistryCode"].ToString();
                    minitrylist.Add(ministry);
                }
            }
            return minitrylist;
        }

        /// <summary>
        /// Maps the MainMinistry-prefixed columns onto the ordinary Ministry properties, so main
        /// ministries and ministries share one type and can only be told apart by the mapper that
        /// built them.
        /// </summary>
        protected List<Ministry> GetMainMinistryTypeFromDataReader(DbDataReader reader)
        {
            List<Ministry> minitrylist = null;
            if (reader != null)
            {
                minitrylist = new List<Ministry>();
                while (reader.Read())
                {
                    Ministry ministry = new Ministry();
                    ministry.MinistryID = Convert.ToInt32(reader["MainMinistryID"]);
                    ministry.MinistryName = reader["MainMinistryName"].ToString();
                    ministry.MinistryCode = reader["MainMinistryCode"].ToString();
                    minitrylist.Add(ministry);
                }
            }
            return minitrylist;
        }

        /// <summary>
        /// Each row becomes one JSON object string with the deductee name as First and the id as
        /// Second; for example, name Store 7 and id 42 give {"First":"Store 7","Second":"42"}.
        /// Returns null only when the reader is null, and an empty list when there are no rows.
        /// </summary>
        protected List<string> GetEmployeesDetailAutoComplete(DbDataReader reader)
        {
            List<string> empDetailsList = null;
            if (reader != null)
            {
                empDetailsList = new List<string>();
                while (reader.Read())
                {
                    // Convert.ToString turns the id into its string form, and a DBNull id into an
                    // empty string, before it is encoded.
                    empDetailsList.Add(AutoCompleteItem(reader["DEDUCTEENAME"].ToString(), Convert.ToString(reader["DEDUCTEEID"])));
                }
            }
            return empDetailsList;
        }

        private string AutoCompleteItem(string value, string id)
        {
            // The doubled braces are format escapes that produce literal { and }. The name and id
            // are escaped as JSON string content.
            return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));
        }
    }
}
