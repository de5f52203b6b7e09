namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    using Business = Jalsano.TDS.BusinessObjects;
    using Framework = Jalsano.Framework;
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Collections.Generic;
    using Jalsano.TDS.BusinessObjects.Customization;
    using Jalsano.TDS.BusinessObjects;

    /// <summary>
    /// ABTRCT DATA ACCESS OBJECT FOR F007 IMPORT ATTRIBUTES
    /// </summary>

    public abstract class F007_ImportDAO
    {
        #region Methods

        /// <summary>
        /// Imports the salary.
        /// </summary>
        /// <param name="salaryDetails">The salary details.</param>
        /// <returns></returns>
        public abstract bool ImportSalary(List<Business.ImportExportSalary> salaryDetails);

        /// <summary>
        /// Gets the tds made.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="refNo">The ref no.</param>
        /// <returns></returns>
        public abstract double GetTdsMade(int branchID, string refNo);

        /// <summary>
        /// Gets the deduction count.
        /// </summary>
        /// <param name="branchCodes">The branch codes.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public abstract DataTable GetDeductionCount(string branchCodes, int quarter);

        /// <summary>
        /// Imports the employee.
        /// </summary>
        /// <param name="deductees">The deductees.</param>
        /// <returns></returns>
        public abstract bool ImportEmployee(List<ImportDeduction> deductees);

        /// <summary>
        /// Imports the deduction.
        /// </summary>
        /// <param name="deductions">The deductions.</param>
        /// <returns></returns>
        public abstract bool ImportDeduction(List<ImportDeduction> deductions);

       /// <summary>
        ///  Method Gets all employees of a particular branch
        /// </summary>
        /// <param name="branchID"></param>
        /// <returns></returns>
        public abstract List<Business.Employee> GetEmployeeRefNumber(int branchID);

        /// <summary>
        /// Retireves the tds 26QV data in a datatable.
        /// </summary>
        /// <param name="finyear">The finyear.</param>
        /// <param name="monthyear">The monthyear.</param>
        /// <param name="branchIDs">The branch i ds.</param>
        /// <returns></returns>
        public abstract DataTable GetTDS26QVData(int finyear, int monthyear, string branchIDs);

        /// <summary>
        /// Deletes the TDS data.
        /// </summary>
        /// <param name="monthyear">The monthyear.</param>
        /// <param name="branchIDs">The branch i ds.</param>
        /// <returns></returns>
        public abstract int DeleteTdsData(int monthyear, string branchIDs);

        /// <summary>
        /// Gets the CIN number for BOM.
        /// </summary>
        /// <param name="DebitAcounts">It may be challanId or debit account number.</param>
        /// <returns></returns>
        public abstract System.Data.DataTable GetCINTableForBOM(string DebitAcounts,bool ischallanid);

        /// <summary>
        /// Updates the CIN details for BOM.
        /// </summary>
        /// <param name="cinTable">The cin table.</param>
        /// <param name="challanIDs">The challan I ds.</param>
        /// <returns></returns>
        public abstract bool UpdateCINDetailsForBOM(System.Data.DataTable cinTable, string challanIDs);

        /// <summary>
        /// Gets the CIN table for TMB.
        /// </summary>
        /// <returns></returns>
        public abstract System.Data.DataTable GetCINTableForTMB();

        /// <summary>
        /// Updates the CIN details for TMB.
        /// </summary>
        /// <param name="cinTable">The cin table.</param>
        /// <param name="challanIDs">The challan I ds.</param>
        /// <returns></returns>
        public abstract bool UpdateCINDetailsForTMB(System.Data.DataTable cinTable, string challanIDs);


        /// <summary>
        /// Gets all challan IDs.
        /// </summary>
        /// <returns></returns>
        public abstract List<int> GetAllChallanIDs();

        /// <summary>
        /// Gets all distinct BSR codes from challan table.
        /// </summary>
        /// <returns></returns>
        public abstract List<string> GetBSRCodes();

        /// <summary>
        /// Updates the CIN details.
        /// </summary>
        /// <param name="cinTable">The cin table.</param>
        /// <param name="challanIDs">The challan I ds.</param>
        /// <returns></returns>
        public abstract bool UpdateCINDetails(DataTable cinTable, string challanIDs);

        /// <summary>
        /// Gets the CIN table.
        /// </summary>
        /// <param name="challanIDs">The challan I ds.</param>
        /// <returns></returns>
        public abstract DataTable GetCINTable(string challanIDs);

        /// <summary>
        /// Updates the CIN details.
        /// </summary>
        /// <param name="challans">The challans.</param>
        /// <returns></returns>
        public abstract bool UpdateCINDetails(IEnumerable<Business.Challan> challans);

        /// <summary>
        /// Gets the salary deduction details.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public abstract DataTable GetSalaryDeductionDetails(int branchID, int quarter);

        /// <summary>
        /// Gets the salary deductee.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <returns></returns>
        public abstract DataTable GetSalaryDeductee(int branchID);

        /// <summary>
        /// Updates the deduction details.
        /// </summary>
        /// <param name="deductionDetail">The deduction detail.</param>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="qaurter">The qaurter.</param>
        /// <returns></returns>
        public abstract bool UpdateDeductionDetails(DataTable deductionDetail, int branchID, int qaurter);

        /// <summary>
        /// To get all bank country code.
        /// </summary>
        /// <returns></returns>
        public abstract List<CountryCode> GetAllBankCountryCode();

        /// <summary>
        ///For challan, this method shows those countries which are not specified to banks
        /// </summary>
        /// <returns></returns>
        public abstract List<Business.CountryCode> GetCountryCode();

        /// <summary>
        /// To get All stateCode for Bank State
        /// </summary>
        /// <returns></returns>
        public abstract List<StateCode> GetAllBankStateCode();

        /// <summary>
        /// To Get Tds Made for all branches
        /// </summary>
        /// <returns></returns>
        public abstract bool GetTdsMadeForAll(string branchIDRefNo, int branchID);

        /// <summary>
        /// Takes no arguments, so whatever scope it updates is decided by the implementation.
        /// </summary>
        public abstract bool UpdateTDSAmount();




        #endregion Methods

        #region DataReaderToObjects

        /// <summary>
        /// Drains the reader to the end and maps one employee per row. An empty result gives an
        /// empty list, not null. The reader is not closed here; that is left to the caller.
        /// </summary>
        protected virtual List<Business.Employee> GetEmployeeCollectionFromReader(DbDataReader reader)
        {
            List<Business.Employee> employeeCollection = new List<Business.Employee>();

            while (reader.Read())
            {
                employeeCollection.Add(GetEmployeeFromReader(reader));
            }

            return employeeCollection;
        }

        /// <summary>
        /// Maps an employee by column name, so a procedure that renames or drops one of these
        /// columns throws at read time. A database null in DEDUCTEEID or ISSENIORCITIZEN throws on
        /// conversion, while Convert.ToString turns null text columns into empty strings.
        /// </summary>
        protected virtual Business.Employee GetEmployeeFromReader(DbDataReader reader)
        {
            Business.Employee employee = new Business.Employee();
            employee.DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]);
            employee.ReferenceNumber = Convert.ToString(reader["REFERENCENO"]);
            employee.PAN = Convert.ToString(reader["PAN"]);
            employee.DeducteeName = Convert.ToString(reader["NAME"]);
            employee.SeniorCitizen = Convert.ToInt32(reader["ISSENIORCITIZEN"]);
            // Gender goes through the framework's integer conversion before the enum cast. The
            // cast does not check that the number is a defined Gender member, so an unknown number
            // is kept as-is.
            employee.Gender = (Framework.Gender) Framework.Common.ConvertToInt(reader["GENDER"]);

            return employee;
        }

        /// <summary>
        /// Gets the bank country code collection.
        /// </summary>
        /// <param name="dr">The dr.</param>
        /// <returns></returns>
        public virtual List<CountryCode> GetBankCountryCodeCollection(DbDataReader dr)
        {
            List<CountryCode> bankCountryCodeCollection = new List<CountryCode>();
            while (dr.Read())
            {
                bankCountryCodeCollection.Add(GetBankCountryFromReader(dr));
            }
            return bankCountryCodeCollection;
        }

        /// <summary>
        /// Gets the bank state code collection.
        /// </summary>
        /// <param name="dr">The dr.</param>
        /// <returns></returns>
        public virtual List<StateCode> GetBankStateCodeCollection(DbDataReader dr)
        {
            List<StateCode> bankCountryCodeCollection = new List<StateCode>();
            while (dr.Read())
            {
                bankCountryCodeCollection.Add(GetBankStateFromReader(dr));
            }
            return bankCountryCodeCollection;
        }

        /// <summary>
        /// Gets the country code collection.
        /// </summary>
        /// <param name="dr">The dr.</param>
        /// <returns></returns>
        public virtual List<CountryCode> GetCountryCodeCollection(DbDataReader dr)
        {
            List<CountryCode> countryCode = new List<CountryCode>();
            while (dr.Read())
            {
                countryCode.Add(GetCountryFromReader(dr));
            }
            return countryCode;
        }

        /// <summary>
        /// Gets the bank country code from reader.
        /// </summary>
        /// <param name="dr">The dr.</param>
        /// <returns></returns>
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
        /// Gets the bank state from reader.
        /// </summary>
        /// <param name="dr">The dr.</param>
        /// <returns></returns>
        public virtual StateCode GetBankStateFromReader(DbDataReader dr)
        {
            return new StateCode()
            {
                BankStateID = Convert.ToInt32(dr["BANKSTATEID"]),
                StateID = Convert.ToInt32(dr["STATEID"]),
                BankStateCode = Convert.ToString(dr["BANKSTATECODE"]),
                BankStateName = Convert.ToString(dr["BANKSTATENAME"])
            };
        }

        /// <summary>
        /// Gets the country code from reader.
        /// </summary>
        /// <param name="dr">The dr.</param>
        /// <returns></returns>
        public virtual Business.CountryCode GetCountryFromReader(DbDataReader dr)
        {
            return new Business.CountryCode()
            {
                CountryID = Convert.ToInt32(dr["COUNTRYCODE"]),
                CountryName = Convert.ToString(dr["COUNTRYNAME"])
            };
        }
        #endregion DataReaderToObjects
    }
}
