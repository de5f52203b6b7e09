/*
 * Abstract data-access base for deductees who are not employees. It declares the search, paging,
 * autocomplete, save, delete and certificate operations that a concrete provider must implement.
 * It also supplies protected helpers that turn DbDataReader rows into NonEmployee objects or
 * JSON-style autocomplete strings. The intended flow is that a subclass runs a command, hands the
 * reader to a helper and returns the helper's result. The helpers only advance the reader with
 * Read and never close it, so the caller still owns and must dispose it. Every column a helper
 * reads must exist in the result set, except RECORDCOUNT.
 */
using System;
using System.Collections.Generic;
using Jalsano.Framework;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;
using System.Data;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Holds no fields or state of its own: every operation either is abstract or works only on the
    /// reader it is given, so one instance can serve any branch.
    /// </summary>
    public abstract class NonEmployeeDAO
    {
        public  abstract List<NonEmployee> GetNonEmployees(int branchID);

        /// <summary>
        /// Paged, filtered search; the count overload below takes the same branch, name, pan and
        /// referenceNo filters so a caller can work out the total number of pages.
        /// </summary>
        public  abstract List<NonEmployee> GetNonEmployees(int startRow, int pageSize, int branchID, string name, string pan, string referenceNo);

        /// <summary>
        /// Quarter-lock-aware paging; its count counterpart takes the same branchID, lockedQuarters
        /// and IsQuarterLocked arguments.
        /// </summary>
        public  abstract List<NonEmployee> GetNonEmployees(int pageIndex, int pageSize, int branchID, string lockedQuarters, bool IsQuarterLocked);

        /// <summary>
        /// Returns strings in the {"First":...,"Second":...} shape that AutoCompleteItem builds, so
        /// callers parse JSON text rather than receiving objects.
        /// </summary>
        public  abstract List<string> GetAutoCompleteNonEmployees(int branchID, int isApplicable, string prefixText, int recordCount);

        public  abstract List<string> GetAutoCompleteNonEmployeesforReportPayement(int branchID, int ISAPPLICABLE, string prefixText, int recordCount);

        /// <summary>
        /// Returns a NonEmployee rather than void, so a caller can pick up values the store assigns
        /// on save.
        /// </summary>
        public  abstract NonEmployee SaveNonEmployeeDetail(NonEmployee nonEmployeeDetail, bool isDeducteeAnEmployee, bool isIB, bool isSB, bool isOBC, bool isCB);

        public  abstract int GetNonEmployeesCount(int branchID, string name, string pan, string referenceNo);

        /// <summary>
        /// Takes an Audit alongside the ID, so an implementation can record who removed the
        /// deductee; the int result is left to the implementation.
        /// </summary>
        public  abstract int DeleteNonEmployeeDetail(int deducteeID, Audit audit);

        public  abstract NonEmployee GetNonEmployeeDetail(int nonEmployeeID);

        public  abstract string GetMaxPanReference(int branchID, bool isEmployee);

        public  abstract string GetMaxBranchidsPanReference(string branchIDs);

        public  abstract string GetMaxPanReferenceForCB(int branchID, bool isEmployee);

        public  abstract int GetNonEmployeesCount(int branchID, string lockedQuarters, bool IsQuarterLocked);

        public  abstract int GetMaxSerialNo(string branchCode);

        public  abstract DataTable GetDeducteeIDBasedonReference(string branchCodes, bool isDeductee);

        public  abstract DataTable GetDeducteeIDBasedonReferenceAndBranch(string branchCodes, string referenceNo, bool isDeductee);

        public  abstract List<string> GetBankNamesAutoComplete(string prefixText, int count);

        public  abstract List<NonEmployee> GetDeducteeSerialNo(int branchID, bool IsEmployee);

        public  abstract List<string> GetDeducteesForPOAutoComplete(int branchID, string prefixText, int count);

        public  abstract List<NonEmployee> GetAllNonemployee(int branchID, int formID);

        public  abstract DataTable GetDeducteeIDBasedonReferenceForForm16A(string branchCodes, bool isDeductee);

        public  abstract DataTable GetDeducteeIDBasedonNamePan(string branchCodes, bool isDeductee);

        public abstract DataTable GetDeducteeIDBasedonNamePanAndbranch(string branchCodes, string referenceNo, bool isDeductee);

        public abstract List<CertDetails> GetDeducteeCertDetails(int deducteeID);

        public  abstract int DeleteCertDetails(int certDetailID);

        /// <summary>
        /// Takes the whole CertDetails plus a branch, so uniqueness can be checked per branch
        /// rather than by number alone.
        /// </summary>
        public  abstract bool IsCertNumberExists(CertDetails certDetail, int branchID);

        public  abstract bool IsCertInUse(int certDetailID);

        public  abstract int SaveNonEmployeeGSTIN(string GSTIN, int DeducteeID);

        public  abstract DataTable GetPanListForForm16Generation(int quarter);

        public  abstract DataTable GetDeducteeIDBasedonNamePanF005(string branchCodes, bool isDeductee);
                
        #region protected methods

        /// <summary>
        /// Returns an empty list, never null, when the reader is null or has no rows; each row is
        /// mapped by GetNonEmployeeDetailFromReader, so the result set must carry every column that
        /// method reads.
        /// </summary>
        protected List<NonEmployee> GetNonEmployees(DbDataReader reader)
        {
            List<NonEmployee> nonEmployees = new List<NonEmployee>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    nonEmployees.Add(GetNonEmployeeDetailFromReader(reader));
                }
            }
            return nonEmployees;
        }

        /// <summary>
        /// Maps the current row only, without calling Read, so the caller must already have
        /// positioned the reader on a row.
        /// </summary>
        protected NonEmployee GetNonEmployeeDetailFromReader(DbDataReader reader)
        {
            //NonEmployee
            NonEmployee nonEmployeeDetail = new NonEmployee();
            nonEmployeeDetail.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
            nonEmployeeDetail.SerialNumber = Common.ConvertToInt(reader["SERIALNO"]);
            nonEmployeeDetail.DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]);
            nonEmployeeDetail.NonEmployeeID = Common.ConvertToInt(reader["NONEMPLOYEEID"]);
            nonEmployeeDetail.Salutation = (Salutation)Common.ConvertToInt(reader["SALUTATION"]);
            // Convert.ToString turns a DBNull column into an empty string, so text properties come
            // back as "" rather than null.
            nonEmployeeDetail.DeducteeName = Convert.ToString(reader["NAME"]);
            nonEmployeeDetail.PAN = Convert.ToString(reader["PAN"]);
            nonEmployeeDetail.PANReference = Convert.ToString(reader["PANREFERENCE"]);
            nonEmployeeDetail.Address1 = Convert.ToString(reader["ADDRESS1"]);
            nonEmployeeDetail.Address2 = Convert.ToString(reader["ADDRESS2"]);
            nonEmployeeDetail.Address3 = Convert.ToString(reader["ADDRESS3"]);
            nonEmployeeDetail.Address4 = Convert.ToString(reader["ADDRESS4"]);
            nonEmployeeDetail.Address5 = Convert.ToString(reader["ADDRESS5"]);
            nonEmployeeDetail.StateID = Common.ConvertToInt(reader["STATEID"]);
            nonEmployeeDetail.PinCode = Convert.ToString(reader["PINCODE"]);
            nonEmployeeDetail.ReferenceNumber = Convert.ToString(reader["REFERENCENO"]);
            nonEmployeeDetail.PhoneNumber = Convert.ToString(reader["PHONENO"]);
            nonEmployeeDetail.EmailAddress = Convert.ToString(reader["EMAILADDRESS"]);
            nonEmployeeDetail.DeducteeCode = Common.ConvertToInt(reader["DEDUCTEECODE"]);
            nonEmployeeDetail.IsApplicable26 = Common.ConvertToBoolean(reader["ISAPPLICABLE26"]);
            nonEmployeeDetail.IsApplicable27 = Common.ConvertToBoolean(reader["ISAPPLICABLE27"]);
            nonEmployeeDetail.IsApplicable27E = Common.ConvertToBoolean(reader["ISAPPLICABLE27E"]);
            nonEmployeeDetail.StateName = Convert.ToString(reader["STATENAME"]);
            nonEmployeeDetail.IsTransporter = Common.ConvertToBoolean(reader["ISTRANSPORTER"]);
            // Stored as a count, so any value above zero sets the flag: 0 gives false, while 1 or
            // 3 both give true.
            nonEmployeeDetail.IsUsedInCorrection = Common.ConvertToInt(reader["ISDEDUCTEEUSEDINCORRECTION"]) > 0;
            nonEmployeeDetail.ReferenceNumber = Convert.ToString(reader["REFERENCENO"]);
            nonEmployeeDetail.PanStatus = Common.ConvertToString(reader["PANSTATUS"]);
            nonEmployeeDetail.BenificiaryAccNo = Common.ConvertToString(reader["ACCOUNTNUMBER"]);
            nonEmployeeDetail.IFSCCode = Common.ConvertToString(reader["IFSCCODE"]);
            // The integer is cast straight to the enum, so a stored value with no named member
            // still becomes an enum value instead of raising an error.
            nonEmployeeDetail.Status = (Framework.Utils.DeducteeStatus)Common.ConvertToInt(reader["STATUS"]);
            nonEmployeeDetail.TaxRate = Convert.ToDouble(reader["CONTAXRATE"]);
            nonEmployeeDetail.TaxRateLimit = Convert.ToDouble(reader["CONLIMIT"]);
            nonEmployeeDetail.MakeTDSFromFirstPay = Convert.ToBoolean(reader["MAKETDSFROMFIRSTPAYMENT"]);
            nonEmployeeDetail.BankName = Common.ConvertToString(reader["BANKNAME"]);
            nonEmployeeDetail.BranchName = Common.ConvertToString(reader["BRANCHNAME"]);
            nonEmployeeDetail.BankID = Common.ConvertToInt(reader["BANKID"]);
            nonEmployeeDetail.STRegNo = Common.ConvertToString(reader["STREGNO"]);
            nonEmployeeDetail.GSTIN = Common.ConvertToString(reader["GSTIN"]);
            nonEmployeeDetail.EntryBranch = Common.ConvertToString(reader["ENTRYBRANCH"]);
            nonEmployeeDetail.EntryDate = Common.ConvertToDateTime(reader["ENTRYDATE"]);
            nonEmployeeDetail.MobileNo = Common.ConvertToString(reader["MOBILENO"]);
            nonEmployeeDetail.FAX = Common.ConvertToString(reader["FAX"]);
            nonEmployeeDetail.ContactPersonName = Common.ConvertToString(reader["CONTACTPERSONNAME"]);
            nonEmployeeDetail.PersonDesignation = Common.ConvertToString(reader["PERSONDESIGNATION"]);

            // Lets this mapper serve result sets with or without a RECORDCOUNT column; any
            // exception from the read is swallowed, and RecordCount then keeps whatever value the
            // NonEmployee constructor gave it.
            try
            {
                nonEmployeeDetail.RecordCount = Common.ConvertToInt(reader["RECORDCOUNT"]);
            }
            catch 
            { 
            }                        
            return nonEmployeeDetail;
        }

        /// <summary>
        /// Reads every row but keeps only the last value, so rows of 5 and then 9 give 9. A null
        /// reader or an empty result gives 0.
        /// </summary>
        protected int GetNonEmployeeMaxReferenceFromReader(DbDataReader reader)
        {
            int panReference = 0;
            if (reader != null)
            {
                while (reader.Read())
                {
                    panReference = Common.ConvertToInt(reader["MaxPanReference"]);
                }
            }
            return panReference;
        }

        /// <summary>
        /// Unlike GetNonEmployees, this returns null for a null reader but an empty list for a
        /// reader with no rows, so callers must handle both cases.
        /// </summary>
        protected List<string> GetNonEmployeesDetailAutoComplete(DbDataReader reader)
        {
            List<string> nonEmployeesDetails = null;
            if (reader != null)
            {
                nonEmployeesDetails = new List<string>();
               
                while (reader.Read())
                {
                    // Double quotes in the name become spaces before encoding. Second packs
                    // DEDUCTEEID;PANREFERENCE;ISTRANSPORTER;REFERENCENO, for example
                    // "12;7;False;R1", and consumers split it on ';' by position.
                    nonEmployeesDetails.Add(AutoCompleteItem(reader["DEDUCTEENAME"].ToString().Replace('"', ' '), Convert.ToString(reader["DEDUCTEEID"]) + ";" + Convert.ToString(reader["PANREFERENCE"]) + ";" + Convert.ToString(reader["ISTRANSPORTER"]) + ";" + Convert.ToString(reader["REFERENCENO"])));
                }
            }
            return nonEmployeesDetails;
        }

        protected List<string> GetDeducteesForPOAutoComplete(DbDataReader reader)
        {
            List<string> nonEmployeesDetails = null;
            if (reader != null)
            {
                nonEmployeesDetails = new List<string>();

                while (reader.Read())
                {
                    // Same shape as the general autocomplete, but with only three packed fields
                    // (no REFERENCENO), and quotes in the name are left for the encoder to escape.
                    nonEmployeesDetails.Add(AutoCompleteItem(reader["DEDUCTEENAME"].ToString(), Convert.ToString(reader["DEDUCTEEID"]) + ";" + Convert.ToString(reader["PANREFERENCE"]) + ";" + Convert.ToString(reader["ISTRANSPORTER"])));
                }
            }
            return nonEmployeesDetails;
        }

        protected List<string> GetAutoCompleteNonEmployeesforReportPayement(DbDataReader reader)
        {
            List<string> nonEmployeesDetails = null;
            if (reader != null)
            {
                nonEmployeesDetails = new List<string>();

                while (reader.Read())
                {
                    // Packs six fields in this order: ID, PAN reference, transporter flag, STATUS,
                    // PAN and GSTIN. Anything that splits Second on ';' depends on this order.
                    nonEmployeesDetails.Add(AutoCompleteItem(reader["DEDUCTEENAME"].ToString(), Convert.ToString(reader["DEDUCTEEID"]) + ";" + Convert.ToString(reader["PANREFERENCE"]) + ";" + Convert.ToString(reader["ISTRANSPORTER"]) + ";" + Common.ConvertToString(reader["STATUS"]) + ";" + Common.ConvertToString(reader["PAN"]) + ";" + Common.ConvertToString(reader["GSTIN"])));
                }
            }
            return nonEmployeesDetails;
        }

        /// <summary>
        /// The doubled braces in the format are literal braces. JavaScriptStringEncode escapes
        /// quotes, backslashes and control characters, so each part stays a valid JSON string:
        /// "Ram" with "5;2;False" gives {"First":"Ram","Second":"5;2;False"}.
        /// </summary>
        private string AutoCompleteItem(string value, string id)
        {
            return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));
        }

        /// <summary>
        /// Virtual so a provider can swap in its own bulk-delete mapping. Like GetNonEmployees, it
        /// returns an empty list rather than null for a null reader.
        /// </summary>
        protected virtual List<NonEmployee> GetNonEmployeeCollectionBulkDelete(DbDataReader reader)
        {
            List<NonEmployee> nonEmployees = new List<NonEmployee>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    nonEmployees.Add(GetNonEmployeeDetailForBulkDelete(reader));
                }
            }
            return nonEmployees;
        }

        /// <summary>
        /// Each entry pairs BANKNAME (First) with the bank's ID (Second). A null reader gives null,
        /// and a DBNull in either column becomes an empty string through ToString.
        /// </summary>
        protected virtual List<string> GetBankNamesAutoComplete(DbDataReader reader)
        {
            List<string> bankNames = null;
            if (reader != null)
            {
                bankNames = new List<string>();

                while (reader.Read())
                {
                    bankNames.Add(AutoCompleteItem(reader["BANKNAME"].ToString(), reader["ID"].ToString()));
                }
            }
            return bankNames;
        }

        /// <summary>
        /// A lighter mapping than GetNonEmployeeDetailFromReader. It skips bank, tax-rate, GSTIN,
        /// status and RECORDCOUNT columns, so those properties keep their defaults, and it adds
        /// HASPARTPAYMENTDETAIL, which the bulk-delete query must return.
        /// </summary>
        protected virtual NonEmployee GetNonEmployeeDetailForBulkDelete(DbDataReader reader)
        {
            //Deductee
            NonEmployee employee = new NonEmployee();
            employee.DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]);
            employee.NonEmployeeID = Common.ConvertToInt(reader["NONEMPLOYEEID"]);
            employee.SerialNumber = Common.ConvertToInt(reader["SERIALNO"]);
            employee.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
            employee.Salutation = (Salutation)Common.ConvertToInt(reader["SALUTATION"]);
            employee.DeducteeName = Convert.ToString(reader["NAME"]);
            employee.PAN = Convert.ToString(reader["PAN"]);
            employee.PANReference = Convert.ToString(reader["PANREFERENCE"]);
            employee.Address1 = Convert.ToString(reader["ADDRESS1"]);
            employee.Address2 = Convert.ToString(reader["ADDRESS2"]);
            employee.Address3 = Convert.ToString(reader["ADDRESS3"]);
            employee.Address4 = Convert.ToString(reader["ADDRESS4"]);
            employee.Address5 = Convert.ToString(reader["ADDRESS5"]);
            employee.StateID = Common.ConvertToInt(reader["STATEID"]);
            employee.StateName = Convert.ToString(reader["STATENAME"]);
            employee.PinCode = Convert.ToString(reader["PINCODE"]);
            employee.ReferenceNumber = Convert.ToString(reader["REFERENCENO"]);
            employee.PhoneNumber = Convert.ToString(reader["PHONENO"]);
            employee.EmailAddress = Convert.ToString(reader["EMAILADDRESS"]);
            employee.DeducteeCode = Common.ConvertToInt(reader["DEDUCTEECODE"]);
            employee.IsApplicable26 = Common.ConvertToBoolean(reader["ISAPPLICABLE26"]);
            employee.IsApplicable27 = Common.ConvertToBoolean(reader["ISAPPLICABLE27"]);
            employee.IsTransporter = Common.ConvertToBoolean(reader["ISTRANSPORTER"]);
            // A count like ISDEDUCTEEUSEDINCORRECTION: any value above zero marks the deductee as
            // having part-payment detail.
            employee.HasPartPaymentDetail = Common.ConvertToInt(reader["HASPARTPAYMENTDETAIL"]) > 0;
            return employee;
        }
        #endregion

    }
}
