#region NameSpaces

using System.Collections.Generic;
using System.Data.Common;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using System.Data;
using System;
#endregion
namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
        /// <summary>
        /// This is an abstract class defining abstract methods for form16 to be 
        /// implemented by classes inheriting from it
        /// </summary>
        public abstract class Form16DAO
        {

            #region Form16 Abstract Methods

            /// <summary>
            /// This method fetches the employees to be included in the Form16
            /// </summary>
            /// <param name="startRow">the start row</param>
            /// <param name="pageSize">Page size indicating the number of employees to be fetched</param>
            /// <param name="branchID">ID of the branch</param>
            /// <param name="includeSalaryDetail">bool indicating whether to include the salary deductions of the employee or not. Used when re-generaring the certificates</param>
            /// <returns>Collection of employee matching the crieteria</returns>
            public abstract List<Employee> GetEmployees(int startRow, int pageSize, int branchID, bool includeSalaryDetail,bool IsSB);

            /// <summary>
            /// Method to fetch the Form16 details from the database
            /// </summary>
            /// <param name="branchID">Current branch id</param>
            /// <param name="checkedIDs">the Deductee ids to be fetched for the form16 details</param>
            /// <returns>data table containing the form16 details</returns>
            public abstract System.Data.DataTable GetForm16Details(int branchID, string checkedIDs,
                                                                   bool isRevisedForm16, int finYear);

            #endregion

            #region virtual Methods

            /// <summary>
            /// Gets the count of the employees to be included in the Form16 
            /// </summary>
            /// <param name="branchID">ID of the branch</param>
            /// <param name="includeSalaryDetail">bool indicating whether to include the salary deductions of the employee or not. Used when re-generaring the certificates</param>
            /// <returns>Count of employees to be included in the Form16</returns>
            public abstract int GetEmployeesCount(int branchID, bool includeSalaryDetail);

            /// <summary>
            /// Gets the deductions of the employee 
            /// </summary>
            /// <param name="pageIndex">Page index to indicate the start row to be fetched</param>
            /// <param name="pageSize">Maximum no of employees to be fetched</param>
            /// <param name="branchID">ID of the branch</param>
            /// <param name="formID">Form id of the Form</param>
            /// <param name="deducteeSlNo">serial nos of the deductees</param>
            /// <param name="printCertificateNo">Print certificate nos (12,13,14 or 1,2,3</param>
            /// <returns>Returns the collection of deductions of the employee</returns>
            public abstract List<Deduction> GetForm16DeductionDetails(int pageIndex, int pageSize, int branchID, int formID, int deducteeSlNo, string printCertificateNo, bool IsAuditTrial);

            /// <summary>
            /// Gets the deduction counts of the employee 
            /// </summary>
            /// <param name="branchID">ID of the branch</param>
            /// <param name="formID">Form id of the Form to be </param>
            /// <param name="deducteeSlNo">serial nos of the deductees</param>
            /// <param name="printCertificateNo">Print certificate nos (12,13,14 or 1,2,3)</param>
            public abstract int GetForm16DeductionDetailsCount(int branchID, int formID, int deducteeSlNo, string printCertificateNo, bool IsAuditTrial);

            /// <summary>
            /// Gets the list of deductees who are eligible for Form16 certificates.
            /// </summary>
            /// <param name="branchID">ID of the branch</param>
            /// <param name="formID">Form id of the Form</param>
            /// <returns>Collection of deductee</returns>
            public abstract Dictionary<int, string> GetForm16Deductees(int branchID, int formID, bool IsAuditTrial);

            /// <summary>
            /// Clears the Form16 Certificate Nos already generated
            /// </summary>
            /// <param name="branchID">ID of the branch</param>
            /// <param name="formID">ID of the form</param>
            /// <param name="deducteeSlNo">serial no of the deductee</param>
            public abstract bool ClearForm16CertificateNos(int branchID, int formID, int deducteeSlNo);

            /// <summary>
            /// Get the list of deductee names which fits the passed branch id, form id and prefix text whose count 
            /// is passed
            /// </summary>
            /// <param name="branchID">The branch ID</param>
            /// <param name="formID">The form ID</param>
            /// <param name="prefixText">The prefix text for deductee name</param>
            /// <param name="recordCount">The record count</param>
            /// <returns>The list of deductee name strings</returns>
            public abstract List<string> GetDeductees(int branchID, int formID, int sectionID, string prefixText, int recordCount, bool IsAuditTrial);

            /// <summary>
            /// Generates the Form16 Certificate Nos 
            /// </summary>
            /// <param name="branchID">ID of the branch</param>
            /// <param name="formID">ID of the form16</param>
            /// <param name="deducteeSlNos">serial nos of the deductees</param>
            /// <param name="includeCertGiven">Flag that determines cert numbers to be generated for certificates given</param>
            /// <param name="orderByDeducteeID">Flag that determines to whether order by certGenerationId or DeducteeId</param>
            /// <returns>Returns the count of deductions of the employee</returns>
            public abstract int GenerateForm16CertificateNos(int branchID, int formID, string deducteeSlNos,
                                                             bool includeCertGiven, bool orderByDeducteeID,bool inlcudeNonDedReason, bool IsAuditTrial );

            /// <summary>
            /// Get the certificate detail for the form16 passed
            /// </summary>
            /// <param name="branchID">ID of the branch</param>
            /// <param name="deductionID">ID of the deduction</param>
            /// <param name="HasDeduction">True if deduction is there, false otherwise</param>
            /// <returns>Certificate detail for the Form 16</returns>
            public abstract Form16 GetForm16CertificateNoDetail(int branchID, int deductionID, bool HasDeduction);

            /// <summary>
            /// Saves the given certificate detail
            /// </summary>
            /// <param name="form16CertificateNoDetail">certificate detail to be saved</param>
            /// <param name="HasDeduction">True if deduction is there, false otherwise</param>
            /// <returns>Returns true if saving is successful, false otherwise</returns>
            public abstract bool SaveForm16CertificateNoDetail(Form16 form16CertificateNoDetail, bool HasDeduction);

            /// <summary>
            /// Get the list of printed certificate numbers
            /// </summary>
            /// <param name="branchID">The branch ID</param>
            /// <param name="formID">The form ID</param>
            /// <param name="deducteeSlNo">The deductee serial number</param>
            /// <returns>List of form 16</returns>
            public abstract List<Form16> GetForm16PrintCertificateNos(int branchID, int formID, int deducteeSlNo);

            /// <summary>
            /// This method fetches the form16 tin details from database
            /// </summary>
            /// <param name="startRow">the start row</param>
            /// <param name="pageIndex">page index that determines the page </param>
            /// <param name="branchID">ID of the branch</param>
            /// <returns>Data Set containing the form16 tin details</returns>
            public abstract DataTable GetForm16TinDetails(int startRow, int pageIndex, int branchID, bool isPensioner);

            /// <summary>
            /// This method fetches the Details of Form16 Level 3 deduction part
            /// </summary>
            /// <param name="branchID">ID of the branch</param>
            /// <param name="certCount">cert count </param>
            /// <returns>Data Set containing the form16 Level 3 deduction part </returns>
            public abstract DataTable GetForm16TinDeduction(int branchID, int certCount);

            /// <summary>
            /// This method deletes the Form16 TIN details for the current branch id
            /// </summary>
            /// <param name="branchID">ID of the branch</param>
            /// <returns>integer value indicating if the records were deleted or not</returns>
            public abstract int DeleteForm16TinDetails(int branchID);

            /// <summary>
            /// This method fetches the Form16 TIN Level2 record
            /// </summary>
            /// <param name="branchID">ID of the branch </param>
            /// <param name="certCounts">Certificate counts</param>
            /// <returns>Data table containing the L2 Form16 TIN info</returns>
            public abstract DataTable GetForm16TinL2Data(int branchID, string certCounts);

            /// <summary>
            /// This method fetches the Form16 Tin Level4 details
            /// </summary>
            /// <param name="branchID">ID of the branch</param>
            /// <param name="certCounts">cert counts</param>
            /// <returns>Data table containing the form16 TIN LEVEL 4 record</returns>
            public abstract DataTable GetForm16TinL4Data(int branchID, string certCounts);

            /// <summary>
            /// This method fetches the salary details to be included in the form16 tin extract
            /// </summary>
            /// <param name="branchID">ID of the branch</param>
            /// <param name="deducteeIDs">list of the deductees for whom details are to be fetched</param>
            /// <returns>Data table containing the form16 tin salary details record</returns>
            public abstract DataTable GetForm16TinSalaryDetails(int branchID, string deducteeIDs);

            /// <summary>
            /// This method fetches the Number of deductees whose Form16 tin records are to be extracted
            /// </summary>
            /// <param name="branchID">ID of the branch</param>
            /// <returns>Integer value indicating number of records for the form16 tin extract</returns>
            public abstract int GetTinDeducteesCount(int branchID);

            /// <summary>
            /// This method fetches the Form16 details to be published in the Excel
            /// </summary>
            /// <param name="branchID">ID of the branch</param>
            /// <returns>Data table containign the records to be shown in the excel</returns>
            public abstract DataTable GetForm16TinDetailsInExcel(int branchID, int finYear, bool isPensioner);

            /// <summary>
            /// get form 16 details
            /// </summary>
            public abstract List<Deduction> GetForm16DetailsforSB(int startPage, int pageSize, int branchID, int deducteeSrno, string certNo);

            public abstract int GetForm16DetailsCountforSB(int branchID, int deducteeSrno, string certNo);

            /// <summary>
            /// get form16 detail on com id
            /// </summary>
            public abstract List<Deduction> GetForm16DetailOnCOMID(int comID);

            /// <summary>
            /// get form 16 deductees for sb
            /// </summary>
            public abstract Dictionary<int, string> GetForm16DeducteesforSB(int branchID);

            public abstract bool GenerateForm16forSB(int branchID, string dedSrNos);

            public abstract bool ClearForm16CertificateNosSB( int branchID, string dedSrnos );

            /// <summary>
            /// get form16 deductees which fits the passed branch id and prefix text
            /// </summary>
            public abstract List<string> GetForm16AutoCompleteDeducteeForSB(int branchID, string prefixText, int count);

            /// <summary>
            /// get cert auto complete for sb
            /// </summary>
            public abstract List<string> GetCertAutoCompleteforSB(int branchID, string prefixText, int count);

            /// <summary>
            /// Gets the list of employee eligible for form16 report.
            /// </summary>
            /// <param name="startPage">The starting page index</param>
            /// <param name="pageSize">The pagesize (number of rows per page)</param>
            /// <param name="branchID">The branch ID</param>
            /// <returns>List of employees</returns>
            public abstract List<Employee> GetForm16ReportDeductees(int startPage, int pageSize, int branchID);

            /// <summary>
            /// Gets the count of employees eligible for form16 report
            /// </summary>
            /// <param name="branchID">The branch ID</param>
            /// <returns>Number of employees eligible for form16 report</returns>
            public abstract int GetForm16ReportDeducteesCount(int branchID);
            #endregion

            #region Protected Methods

            /// <summary>
            /// Get collection of employee from the datatReader
            /// </summary>
            /// <param name="reader">The data reader</param>
            /// <returns>Collection of Employee</returns>
            protected virtual List<Employee> GetEmployeesCollection(DbDataReader reader)
            {
                // A null reader gives a null list, not an empty one, so callers must check for
                // null. The autocomplete builders below behave differently and return an empty
                // list instead.
                List<Employee> employees = null;

                // An open reader with no rows still gives an empty list, which callers can tell
                // apart from the null result.
                if (reader != null)
                {
                    employees = new List<Employee>();
                    //Iterate through the reader and build employee collection
                    while (reader.Read())
                    {
                        //Get the employee detail from the reader and add to the collection
                        employees.Add(GetEmployeeDetailForForm16FromReader(reader));
                    }
                }
                return employees;
            }

            /// <summary>
            /// Get the employee details from the data reader
            /// </summary>
            /// <param name="reader">The data reader</param>
            /// <returns>Employee details</returns>
            protected virtual Employee GetEmployeeDetailForForm16FromReader(DbDataReader reader)
            {
                // The reader must already be positioned on a row because this method does not call
                // Read. Convert.ToInt32 throws on DBNull, so DEDUCTEEID, DEDUCTEEBRANCHID and
                // EMPSERIALNO must be non-null in every row. Convert.ToString turns DBNull into an
                // empty string, so a missing name or PAN arrives as "" rather than null.
                var emp = new Employee
                              {
                                  DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]),
                                  BranchID = Convert.ToInt32(reader["DEDUCTEEBRANCHID"]),
                                  DeducteeName = Convert.ToString(reader["DEDUCTEENAME"]),
                                  PAN = Convert.ToString(reader["DEDUCTEEPAN"]),
                                  SerialNumber = Convert.ToInt32(reader["EMPSERIALNO"])
                              };
                return emp;
            }

            /// <summary>
            /// Get collection of deduction from the datatReader
            /// </summary>
            /// <param name="reader">The data reader</param>
            /// <returns>Collection of Deduction</returns>
            protected virtual List<Deduction> GetForm16Deductions(DbDataReader reader)
            {
                // As with employees, a null reader gives null and an empty result set gives an
                // empty list.
                List<Deduction> deductions = null;

                if (reader != null)
                {
                    // Rows are added in the order the query returns them; no sorting happens here.
                    deductions = new List<Deduction>();

                    //Iterate through the reader and build deduction collection
                    while (reader.Read())
                    {
                        //Get the deduction detail from the reader and add to the collection
                        deductions.Add(GetForm16DeductionDetail(reader));
                    }
                }
                return deductions;
            }

            /// <summary>
            /// Get the Deduction details from the data reader
            /// </summary>
            /// <param name="reader">The data reader</param>
            /// <returns>Deduction details</returns>
            protected virtual Deduction GetForm16DeductionDetail(DbDataReader reader)
            {

                // The reader must be positioned on a row before this is called. Every column named
                // here must exist in the result set, because indexing by a missing column name
                // throws. SERIALNO is read with Convert.ToInt32, which throws on DBNull, so it
                // must always have a value; the other numeric columns go through the Common
                // converters.
                var deduction = new Deduction
                                    {
                                        DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]),
                                        DeducteeSerialNo = Convert.ToInt32(reader["SERIALNO"]),
                                        DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]),
                                        Quarter = (Quarter)Common.ConvertToInt(reader["DEDQUARTER"]),
                                        DeducteeName = Convert.ToString(reader["NAME"]),
                                        TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]),
                                        PaymentMade = Common.ConvertToDouble(reader["PAYMENTMADE"]),
                                        PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]),
                                        SectionID = Common.ConvertToInt(reader["SECTIONID"]),
                                        SectionName = Convert.ToString(reader["SECTIONNAME"]),
                                        DedChallanLinkID = Common.ConvertToInt(reader["DEDCHALINKID"]),
                                        BankChallanNo = Convert.ToString(reader["BANKCHALLANNO"]),
                                        ChallanPaidDate = Common.ConvertToDateTime(reader["CHALLANPAIDDATE"]).ToString("dd/MM/yyyy"),
                                        ChallanQuarter = Common.ConvertToInt(reader["CHAQUARTER"]),
                                        BSRCode = Convert.ToString(reader["BSRCODE"]),
                                        CertificateNo = Common.ConvertToInt(reader["TDSCERTIFICATENO"]),
                                        IsCertificateGiven = Common.ConvertToBoolean(reader["ISCERTIFICATEGIVEN"]),
                                        CertificateDate = Common.ConvertToDateTime(reader["CERTIFICATEDATE"]),
                                        PrintCertNo = Convert.ToString(reader["PRINTCERTIFICATENO"]),
                                        DeductionSerialNo = Common.ConvertToInt(reader["DEDSLNO"]),
                                        ChallanSerialNo = Common.ConvertToInt(reader["CHALSLNO"]),
                                        HasDeduction = Common.ConvertToInt(reader["HasDeduction"])
                                    };
                return deduction;

            }

            /// <summary>
            /// Gets the collection of deductees from the data reader
            /// </summary>
            /// <param name="reader">The data reader</param>
            /// <returns>Collection of deductees</returns>
            protected virtual Dictionary<int, string> GetForm16Deductees(DbDataReader reader)
            {
                // A null reader gives a null dictionary, and a reader with no rows gives an empty
                // one.
                Dictionary<int, string> form16Deductees = null;

                if (reader != null)
                {
                    // Dictionary.Add throws ArgumentException on a repeated key. The reader must
                    // therefore return each SERIALNO at most once, or building the collection
                    // fails partway through.
                    form16Deductees = new Dictionary<int, string>();
                    //Iterate through the reader and build deductee collection
                    while (reader.Read())
                    {
                        //Add to the collection
                        form16Deductees.Add(Common.ConvertToInt(reader["SERIALNO"]), Convert.ToString(reader["NAME"]));
                    }
                }
                return form16Deductees;
            }

            /// <summary>
            /// Get the list of deductee names
            /// </summary>
            /// <param name="reader">The data reader to read</param>
            /// <returns>List of deductee names</returns>
            protected virtual List<string> GetDeducteesCollForAutoComplete(DbDataReader reader)
            {
                // This list is created before the null check, so a missing reader gives an empty
                // list and never null.
                var deducteeCollection = new List<string>();
                if (reader != null)
                {
                    // The reader is read to the end but not closed here. Closing or disposing it
                    // stays with the caller that opened it.
                    while (reader.Read())
                    {
                        // The serial number is passed as text so it can sit in the Second slot of
                        // the autocomplete item. A DBNull name or serial number becomes an empty
                        // string.
                        deducteeCollection.Add(AutoCompleteItem(Convert.ToString(reader["DEDUCTEENAME"]), Convert.ToString(reader["SERIALNO"])));
                    }
                }
                return deducteeCollection;
            }

            /// <summary>
            /// Get the list of certs num
            /// </summary>
            /// <param name="reader">The data reader to read</param>
            /// <returns>List of certs</returns>
            protected virtual List<string> GetCertCollForAutoComplete(DbDataReader reader)
            {
                // As with deductees, the list is never null and comes back empty when there is no
                // reader or no rows.
                var certColl = new List<string>();
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        // The certificate number is used for both the displayed text and the id.
                        // Selecting an entry therefore returns the same number that was shown.
                        certColl.Add(AutoCompleteItem(Convert.ToString(reader["PRINTCERTIFICATENO"]), Convert.ToString(reader["PRINTCERTIFICATENO"])));
                    }
                }
                return certColl;
            }
          
            /// <summary>
            /// Gets the certificate details from the data reader
            /// </summary>
            /// <param name="reader">The data reader</param>
            /// <returns>Certificate detail</returns>
            protected virtual Form16 GetForm16CertificateNoDetailFromReader(DbDataReader reader)
            {
                // This method does not advance the reader, so the caller must call Read first and
                // make sure it returned true. Only the certificate fields are filled in; other
                // Form16 members keep their defaults.
                var certNoDetail = new Form16 {
                    DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]),
                    DeducteeSlNo = Common.ConvertToInt(reader["SERIALNO"]),
                    SectionName = Convert.ToString(reader["SECTIONNAME"]),
                    CertificateNo = Common.ConvertToInt(reader["TDSCERTIFICATENO"]),
                    PrintCertificateNo = Convert.ToString(reader["PRINTCERTIFICATENO"]),
                    CertificateDate = Common.ConvertToDateTime(reader["CERTIFICATEDATE"]),
                    IsCertificateGiven = Common.ConvertToBoolean(reader["ISCERTIFICATEGIVEN"])
                };
                return certNoDetail;
            }

            /// <summary>
            /// Gets the printed cert number collection from the data reader
            /// </summary>
            /// <param name="reader">The data reader</param>
            /// <returns>Printed cert number collection</returns>
            protected virtual List<Form16> GetPrintCertificateNosCollection(DbDataReader reader)
            {
                // A null reader gives a null list. Callers must not assume an empty collection.
                List<Form16> form16Collection = null;

                if (reader != null)
                {
                    // The list keeps the order of the reader's rows.
                    form16Collection = new List<Form16>();
                    //Iterate through the reader and add form16 detail to the collection
                    while (reader.Read())
                    {
                        // Each row adds one entry, so duplicate certificate numbers in the result
                        // set stay duplicated in the list.
                        form16Collection.Add(GetPrintCertificateNoFromReader(reader));
                    }
                }
                return form16Collection;
            }

            /// <summary>
            /// Gets the printed certificate number from data reader
            /// </summary>
            /// <param name="reader">The data reader</param>
            /// <returns>Form16 details</returns>
            protected virtual Form16 GetPrintCertificateNoFromReader(DbDataReader reader)
            {
                // Only PRINTCERTIFICATENO is read, and every other Form16 member keeps its
                // default. A DBNull value becomes an empty string.
                var form16 = new Form16{ PrintCertificateNo = Convert.ToString(reader["PRINTCERTIFICATENO"]) };
                return form16;
            }

            /// <summary>
            /// Make thae auto complete data like 
            /// {"First":"testidber8","Second":"4"}{"First":"testidber9","Second":"5"}
            /// </summary>
            /// <param name="value">The value for the auto complete</param>
            /// <param name="id">The id for the auto complete</param>
            /// <returns>Auto complete string</returns>
            private string AutoCompleteItem(string value, string id)
            {
                // The doubled braces in the format string produce literal braces. For value "abc"
                // and id "7" the result is {"First":"abc","Second":"7"}. The value and id are
                // escaped as JSON string content, and nothing separates one item from the next.
                return string.Format(@"{{""First"":""{0}"",""Second"":""{1}""}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));
            }

            #endregion
        } 
    }
