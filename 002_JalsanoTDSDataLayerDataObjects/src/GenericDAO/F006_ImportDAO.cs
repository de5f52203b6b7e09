/*
 * Declares the abstract data-access contract behind an import process: queries for branches,
 * deductees, serial numbers, deduction counts, PANs, states, tax sections and default settings,
 * plus updates that take a source and a destination DataTable. Virtual helpers turn DbDataReader
 * rows into business objects and lists, and implementations can override them. The collection
 * helpers call Read in a loop, so they use up the reader from its current position to its end. The
 * single-row mappers read only the current row and never advance it. Null readers are handled in
 * different ways: some helpers return an empty collection, the branch helper returns null, and the
 * bank-country helper has no null check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class F006_ImportDAO
    {
        /// <summary>
        /// The abstract members below say nothing about paging or transactions; each implementation
        /// decides how it runs its queries, and the helpers further down are there for it to use.
        /// </summary>
        public abstract DataTable BranchTable();        
        public abstract DataTable DeducteeTable(string branchCode);
        public abstract DataTable SerialNoTable(string branchCode);
        public abstract DataTable DeductionSrNoTable(string branchCode, short form, short quarter);
        public abstract List<string> BranchDeductorList(string branchCode, short quarter);        
        public abstract List<string> GetExistingDeductionCount(string branchCode, int formID, int quarter);
        public abstract DataTable GetDeductorStateIDTable(string branchCode, short quarter);
        public abstract DataTable GetNonEmployeeMaxPanReference();
        public abstract DataTable GetAllReferenceNos(string branchCodes);
        public abstract List<CountryCode>  GetAllBankCountryCode();
        public abstract bool UpdateExistingDeducteesF006(DataTable srcTable, DataTable destTable);
        public abstract void UpdateDeducteeMaster(string textToUpdate);
        public abstract List<string> GetTANAPPLIEDBranchCodes(string branchCodes, int quarter);
        public abstract Dictionary<string, string> GetAllPan();
        public abstract Dictionary<string, string> GetAllPANRefNo();
        public abstract DataTable GetEmployeeIDBasedOnReferenceNo(string branchCodes, string referenceNos, bool isEmployee);
        public abstract List<State> GetStates();
        public abstract DataTable GetEmployeeMaxPanRef();
        public abstract List<UserBranch> GetAllBranchesForImport();

        public abstract bool ImportParkedAmount(List<ParkedAmount> parkedAmounts);
        public abstract DefaultSettings GetDefaultSettings();        
        public abstract List<TaxSections> GetTaxSections();
        
        public abstract List<CompanyBranch> GetCompanyBranchesDetail();
        public abstract DataTable GetDeducteeIDBasedonReferenceAndBranch(string branchCodes, string referenceNo, bool isDeductee);
        public abstract DataTable GetDeductionCount(string branchCodes, int quarter, bool ISNonTds);
        public abstract DataTable GetExistingDeducteesF011(string branchCodes, string refrenceNos);
        public abstract bool UpdateExistingDeducteesF011(DataTable srcTable, DataTable destTable);
        public abstract DataTable GetEmployeeSerialNo(string branchcodes);
        public abstract DataTable GetTextFilesDeductionSerialNo(string branchCodes, int quarter);
        public abstract bool UpdateExistingDeducteesF007(DataTable srcTable, DataTable destTable);
        public abstract DataTable GetExistingDeducteesF007(string branchCodes, string refrenceNos);
        public abstract DataTable GetBranchDeductorsList(string branchCodes);
        public abstract DataTable GetOTDDeductionCount(string branchCodes, int quarter, bool ISNonTds);

        #region Virtual Methods
        /// <summary>
        /// There is no null check on dr, so a null reader throws NullReferenceException. An empty
        /// reader gives an empty list. Each row is handed to GetBankCountryFromReader, which an
        /// override can replace.
        /// </summary>
        public virtual List<CountryCode> GetBankCountryCodeCollection(DbDataReader dr)
        {
            List<CountryCode> countries = new List<CountryCode>();

            while (dr.Read())
            {
                countries.Add(GetBankCountryFromReader(dr));
            }

            return countries;
        }
      
        /// <summary>
        /// Maps the current row only. Convert.ToInt32 throws on DBNull in BANKCOUNTRYID or
        /// COUNTRYID, while Convert.ToString turns DBNull into an empty string.
        /// </summary>
        public virtual CountryCode GetBankCountryFromReader(DbDataReader dr)
        {
            return new CountryCode()
            {
                BankCountryID = Convert.ToInt32(dr["BANKCOUNTRYID"]),
                CountryID = Convert.ToInt32(dr["COUNTRYID"]),
                BankCountryCode = Convert.ToString(dr["BANKCOUNTRYCODE"]),
                BankCountryName = Convert.ToString(dr["BANKCOUNTRYNAME"])
            };
        }      

        /// <summary>
        /// Builds a map keyed by BRANCHID. Dictionary.Add throws ArgumentException on a repeated
        /// key, so two rows with the same BRANCHID make the whole call fail. A null reader gives an
        /// empty dictionary.
        /// </summary>
        protected virtual Dictionary<string, string> GetPan(DbDataReader reader)
        {
            Dictionary<string, string> pans = new Dictionary<string, string>();
            if (reader != null)
            {
            while (reader.Read())
                {
                    pans.Add(Convert.ToString(reader["BRANCHID"]), Convert.ToString(reader["PAN"]));
                }
            }

            return pans;
        }

        /// <summary>
        /// Unlike GetPan, a repeated key is skipped, so the first PAN seen for a reference number
        /// is kept. For example, rows (R1, P1) and then (R1, P2) give {R1: P1}. Because the keys go
        /// through Convert.ToString, a DBNull REFERENCENO becomes the key "" and later null rows
        /// are dropped.
        /// </summary>
        protected virtual Dictionary<string, string> GetAllPANRefNoCollection(DbDataReader reader)
        {
            Dictionary<string, string> pans  = new Dictionary<string, string>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    if(!pans.ContainsKey(Convert.ToString(reader["REFERENCENO"])))
                    pans.Add(Convert.ToString(reader["REFERENCENO"]), Convert.ToString(reader["PAN"]));
                }
            }

            return pans;
        }

        /// <summary>
        /// A null reader gives an empty list. Otherwise every remaining row goes through
        /// GetStateDetailFromReader.
        /// </summary>
        protected virtual List<State> GetStates(DbDataReader reader)
        {
            List<State> states = new List<State>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    states.Add(GetStateDetailFromReader(reader));
                }
            }

            return states;
        }

        /// <summary>
        /// The EPAYSTATE column is stored in EPayStateName. STATEID must not be DBNull, or
        /// Convert.ToInt32 throws.
        /// </summary>
        protected virtual State GetStateDetailFromReader(DbDataReader reader)
        {
            return new State()
            {
                StateID = Convert.ToInt32(reader["STATEID"]),
                StateName = Convert.ToString(reader["STATENAME"]),
                EPayStateName = Convert.ToString(reader["EPAYSTATE"])
            };
        }

       

        #region ----Default Setting

        /// <summary>
        /// Reads the current row into one DefaultSettings. The integer casts to Status,
        /// ModeOfPayment and RoundOff are not checked by C#, so any stored number is accepted even
        /// if no named enum member matches it. The boolean flags use Convert.ToBoolean, which
        /// throws on DBNull.
        /// </summary>
        protected virtual DefaultSettings GetDefauleSettingsFromReader(DbDataReader reader)
        {
            return new DefaultSettings()
            {
                ID = Common.ConvertToInt(reader["ID"]),
                Pan = Common.ConvertToString(reader["PAN"]),
                Status = (Status)Common.ConvertToInt(reader["STATUS"]),
                DeductorType = Common.ConvertToShort(reader["DEDUCTORTYPE"]),
                ModeOfPayment = (ModeOfPayment)Common.ConvertToInt(reader["MODEOFPAYMENT"]),
                RoundOff = (RoundOff)Common.ConvertToInt(reader["ROUNDOFF"]),
                Allow92A92B = Convert.ToBoolean(reader["ALLOW92A92B"]),
                EnableReference = Convert.ToBoolean(reader["ENABLEREFERENCE"]),
                LockQ1 = Convert.ToBoolean(reader["LOCKQ1"]),
                LockQ2 = Convert.ToBoolean(reader["LOCKQ2"]),
                LockQ3 = Convert.ToBoolean(reader["LOCKQ3"]),
                LockQ4 = Convert.ToBoolean(reader["LOCKQ4"]),
                DefaultPan = Common.ConvertToString(reader["DEFAULTPAN"]),
                DefaultPwd = Common.ConvertToString(reader["DEFAULTPWD"])

            };
        }

        /// <summary>
        /// A null reader gives an empty list. Otherwise every remaining row is mapped by
        /// GetTaxSectionDetailFromReader.
        /// </summary>
        protected virtual List<TaxSections> GetTaxSectionsCollection(DbDataReader reader)
        {
            List<TaxSections> TaxSections = new List<TaxSections>();
            if (reader != null)
            {
            while (reader.Read())
            {
                TaxSections.Add(GetTaxSectionDetailFromReader(reader));
            }
            }
            return TaxSections;
        }

        /// <summary>
        /// FORMID is read as Int16 and cast to FormType with no range check. SECTIONID goes through
        /// Common.ConvertToInt while the text columns use Convert.ToString.
        /// </summary>
        protected virtual TaxSections GetTaxSectionDetailFromReader(DbDataReader reader)
        {
            return new TaxSections()
            {
                SectionId = Common.ConvertToInt(reader["SECTIONID"]),
                SectionName = Convert.ToString(reader["SECTIONNAME"]),
                TaxName = Convert.ToString(reader["TAXNAME"]),
                Description = Convert.ToString(reader["DESCRIPTION"]),
                FormType = (FormType)Convert.ToInt16(reader["FORMID"])

            };
        }

        /// <summary>
        /// Returns null, not an empty list, when the reader is null, so callers must check for
        /// null. A reader with no rows still gives an empty list.
        /// </summary>
        protected virtual List<CompanyBranch> GetCompanyBranchesFromReader(DbDataReader reader)
        {
            List<CompanyBranch> branches = null;
            if (reader != null)
            {
                branches = new List<CompanyBranch>();
                while (reader.Read())
                {
                    // A DBNull PARENTBRANCHID becomes ParentID -1, so a branch with no parent is
                    // marked by -1 rather than by an exception. ParentBaseID is read as a string
                    // even though BaseID is read as an int.
                    CompanyBranch b = new CompanyBranch()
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
                    branches.Add(b);
                }
            }
            return branches;
        }
        #endregion
        #endregion
    }
}
