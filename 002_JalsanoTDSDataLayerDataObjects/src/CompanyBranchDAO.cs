/*
 * Defines the data-access contract for company branches, user-to-branch mappings and branch
 * imports, with helpers that turn a DbDataReader into branch objects or autocomplete strings.
 * Concrete subclasses implement the abstract members and can pass their open readers to the
 * protected helpers. The single-row mapper moves the reader forward once and reads the full column
 * set. The list mappers loop until Read returns false, and the collection mapper reads only the
 * code and ID. None of the helpers closes the reader, so the caller owns its lifetime.
 */
using System;
using System.Data.Common;
using System.Data;
using System.Collections.Generic;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// The class has no fields, so each concrete member works only from its arguments and the
    /// reader it is given.
    /// </summary>
    public abstract class CompanyBranchDAO
    {
        #region Methods
        /// <summary>
        /// SelectByKey
        /// </summary>
        public abstract CompanyBranch GetCompanyBranchDetail(int branchID);
        /// <summary>
        /// Overload of the ID lookup that finds a branch by its code instead.
        /// </summary>
        public abstract CompanyBranch GetCompanyBranchDetail(string branchCode);
        public abstract List<CompanyBranch> GetCompanyBranchesDetail();
        public abstract List<CompanyBranch> GetCompanyBranchesDetailPaged(int startRow, int pageSize, int branchID, string branchName, string branchCode);
        public abstract int GetCompanyBranchesDetailCount(int branchID, string branchName, string branchCode);
        /// <summary>
        /// The old branch code is passed next to the branch object, so an implementation can locate
        /// the existing record even when the branch's code is being changed.
        /// </summary>
        public abstract int SaveCompanyBranch(string oldBranchCode, CompanyBranch companyBranch, string finYears);
        public abstract string DeleteCompanyBranch(int companyBranchID, Audit audit);
        public abstract List<string> GetCompanyBranchesForAutoComplete(int branchID, string prefixText, int recordCount, bool IsIB, int finYear, bool IsSB);
        public abstract bool SaveCompaniesBranches(List<CompanyBranch> compantBranches);
        public abstract int GetBranchesCountForImport(bool IsSB, bool IsBranch);
        /// <summary>
        /// The two out parameters are filled by the implementation alongside the boolean result.
        /// </summary>
        public abstract bool SaveUserBranch(List<UserBranch> userBranch, out int branchCounter, out int userCounter);
        public abstract bool SaveUserBranch(List<UserBranch> userBranch, bool isBranchList);
        public abstract List<UserBranch> GetUserBranch();
        public abstract bool SaveExcelUserBranch(List<UserBranch> userbranchs);
        public abstract bool DeleteExcelUserBranch();
        public abstract List<UserBranch> GetErrorList();
        public abstract List<UserBranch> GetAllBranchesForImport();
        public abstract List<UserBranch> GetDuplicateBranches();
        public abstract List<UserBranch> GetWrongEntries();
        public abstract bool UpdateCompanyBranchDetail(string oldBranchCode, CompanyBranch companyBranch, string finYears);
        public abstract List<CompanyBranch> GetChildBranches(int branchID);
        public abstract int GetParentBranchID(int branchID);
        public abstract bool IsBranchZORO(int branchID);
        public abstract bool IsExcludeChallanBranch(int branchID);
        public abstract int GetBranchID(string branchCode);
        public abstract int GetParentChildBranchesCount(int branchID);
        public abstract List<string> GetZOBranchesForAutoComplete(string prefixText, int recordCount);
        public abstract List<CompanyBranch> GetChildBranchesForTransfer(int branchId);
        public abstract bool TransferBranch(int srcBranchId, int destBranchId, List<int> branchIds);
        /// <summary>
        /// To handle branch reference for Logon, Form 26Q, Form 27Q. For 26Q it assumes the headoffice as parent for mapping references.
        /// </summary>
        /// <param name="branchID">ID of the branch for which it needs to look-up in the reference branch hierarchy</param>
        /// <param name="formID">26Q/27Q</param>
        /// <param name="quarter">quarter of the statement</param>
        /// <param name="fileType">manual 0/ use 1</param>
        /// <returns>Returns referecne branch ID for the specified branch and with the input conditions</returns>
        public abstract int GetZoneBranchID(int branchID, int formID, int quarter, int fileType);

        public abstract List<CompanyBranch> GetAllBranches();

        /// <summary>
        /// returns the list of branch codes and names, for which deductors are available
        /// This list will be used for the deductor selection for the user status report in admin
        /// </summary>
        /// <returns></returns>
        public abstract DataTable GetAllBranchCodesHavingDeductors();
        public abstract List<GrievanceAddressal> GetAllBranchCodes(int parentID);


        #endregion

        #region Private Members
        /// <summary>
        /// Returns null in two cases: the reader is null, or it has no rows. Callers must therefore
        /// check for null rather than expect an empty object.
        /// </summary>
        protected CompanyBranch GetCompanyBranchFromReader(DbDataReader reader)
        {
            CompanyBranch companyBranch = null;

            if (reader != null && reader.HasRows)
            {
                // The return value of Read is not checked because HasRows has already confirmed a
                // row exists. Only the first row is mapped, and any further rows stay unread.
                reader.Read();
                companyBranch = new CompanyBranch();
                companyBranch.ID = Common.ConvertToInt(reader["BRANCHID"]);
                // A database NULL parent becomes -1, so a top-level branch gets ParentID -1 rather
                // than 0.
                companyBranch.ParentID = reader["PARENTBRANCHID"] != DBNull.Value ? Common.ConvertToInt(reader["PARENTBRANCHID"]) : -1;
                companyBranch.Name = reader["BRANCHNAME"].ToString();
                companyBranch.Code = reader["BRANCHCODE"].ToString();
                companyBranch.BaseID = Common.ConvertToInt(reader["BASEID"]);
                // ParentBaseID is kept as a string, even though BaseID is converted to an int.
                companyBranch.ParentBaseID = Common.ConvertToString(reader["PARENTBASEID"]);
                companyBranch.ParentBranchName = Common.ConvertToString(reader["PARENTBRANCHNAME"]);
                companyBranch.ParentBranchCode = Common.ConvertToString(reader["PARENTBRANCHCODE"]);
                companyBranch.IsZonalOffice = Common.ConvertToBoolean(reader["ISZORO"]);
                companyBranch.ExcludeChallanPay = Common.ConvertToBoolean(reader["NOCHALLANPAY"]);
                companyBranch.EmailAddress = Common.ConvertToString(reader["EMAILADDRESS"]);
                companyBranch.AdditionalField1 = Common.ConvertToString(reader["ADDITIONALFIELD1"]);
                companyBranch.IsOption1 = Common.ConvertToBoolean(reader["ISOPTION1"]);
            }

            return companyBranch;
        }

        protected List<CompanyBranch> GetCompanyBranchesFromReader(DbDataReader reader)
        {
            // A null reader gives null, but a reader with no rows gives an empty list, so callers
            // see two different results for "no data".
            List<CompanyBranch> branchList = null;

            if (reader != null)
            {
                branchList = new List<CompanyBranch>();

                while (reader.Read())
                {
                    // Convert.ToInt32 and Convert.ToBoolean throw InvalidCastException on DBNull.
                    // So BRANCHID, BASEID, ISZORO and NOCHALLANPAY must be non-null here, and only
                    // PARENTBRANCHID is guarded. Unlike the single-row mapper, this one leaves the
                    // parent name and code, ADDITIONALFIELD1 and ISOPTION1 at their defaults.
                    CompanyBranch branch = new CompanyBranch
                    {
                        ID = Convert.ToInt32(reader["BRANCHID"]),
                        Name = reader["BRANCHNAME"].ToString(),
                        BaseID = Convert.ToInt32(reader["BASEID"]),
                        ParentBaseID = Convert.ToString(reader["PARENTBASEID"]),
                        Code = reader["BRANCHCODE"].ToString(),
                        ParentID = reader["PARENTBRANCHID"] != DBNull.Value ? Convert.ToInt32(reader["PARENTBRANCHID"]) : -1,
                        IsZonalOffice = Convert.ToBoolean(reader["ISZORO"]),
                        ExcludeChallanPay = Convert.ToBoolean(reader["NOCHALLANPAY"]),
                        EmailAddress = Convert.ToString(reader["EMAILADDRESS"])
                    };

                    branchList.Add(branch);
                }
            }

            return branchList;
        }

        protected List<string> GetCompanyChildBranchesDetailFromReader(DbDataReader reader)
        {
            // Unlike the list mapper above, a null reader yields an empty list rather than null.
            List<string> branchList = new List<string>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    // Each row becomes one JSON-shaped string. For example, the name Main with ID
                    // 7 gives {"First":"Main","Second":"7"}.
                    branchList.Add(AutoCompleteItem(reader["BRANCHNAME"].ToString(), Convert.ToString(reader["BRANCHID"])));
                }
            }

            return branchList;
        }

        /// <summary>
        /// To Get Collection of branch
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public virtual List<CompanyBranch> GetBranchCollectionFromReader(DbDataReader reader)
        {

            // The reader must not be null, because Read is called on it with no check.
            List<CompanyBranch> _branchCollect = new List<CompanyBranch>();
            while (reader.Read())
            {
                // Every row passes through the minimal mapper below, so the returned branches
                // carry only a code and an ID.
                _branchCollect.Add(GetBranchFromReader(reader));
            }
            return _branchCollect;
        }

        /// <summary>
        /// To Map Data base data into object
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private CompanyBranch GetBranchFromReader(DbDataReader reader)
        {
            // Only Code and ID are set, and every other property keeps its default.
            // Convert.ToInt32 throws if BRANCHID is DBNull, while Convert.ToString turns a NULL
            // code into an empty string.
            CompanyBranch obj = new CompanyBranch()
            {
                Code = Convert.ToString(reader["BRANCHCODE"]),
                ID = Convert.ToInt32(reader["BRANCHID"]),

            };
            return obj;
        }

        /// <summary>
        /// The ID arrives as a string, so Second is written as a JSON string rather than a number.
        /// Because of the escaping, a name containing a quote or backslash still gives well-formed
        /// output.
        /// </summary>
        private string AutoCompleteItem(string value, string id)
        {
            // Builds a JSON-shaped string with First holding the value and Second holding the id.
            // Both are escaped as JSON string content.
            return @"{""First"":""" + System.Web.HttpUtility.JavaScriptStringEncode(value) + @""",""Second"":""" + System.Web.HttpUtility.JavaScriptStringEncode(id) + @"""}";
        }
        #endregion
    }
}
