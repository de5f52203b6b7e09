/*
 * Forwards F007 import, lookup and CIN update requests to one F007 import DAO taken from
 * DataAccess at construction. Each method passes its arguments through unchanged and returns the
 * DAO's value, so no validation or error handling happens here. Several methods take branch or
 * challan IDs as a single string (branchCodes, branchIDs, challanIDs) rather than a list, and the
 * format of that string is defined by the DAO. The CIN methods come in pairs: a Get…Table read and
 * an Update… write that takes a DataTable together with a challan ID string.
 */
using System.Collections.Generic;
using System.Data;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customization;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class F007_ImportFacade
    {
        private F007_ImportDAO _f007DAO = DataAccess.F007_ImportDAO;

        public double GetTdsMade(int branchID, string refNo)
        {
            return _f007DAO.GetTdsMade(branchID, refNo);
        }

        public bool ImportSalary(List<ImportExportSalary> salaryDetails)
        {
            return _f007DAO.ImportSalary(salaryDetails);
        }
        public DataTable GetDeductionCount(string branchCodes, int quarter)
        {
            return _f007DAO.GetDeductionCount(branchCodes, quarter);
        }

        public bool ImportEmployee(List<ImportDeduction> deductees)
        {
            return _f007DAO.ImportEmployee(deductees);
        }
        public List<Employee> GetEmployeeRefNumber(int branchID)
        {
            return _f007DAO.GetEmployeeRefNumber(branchID);
        }
        public bool ImportDeduction(List<ImportDeduction> deductions)
        {
            return _f007DAO.ImportDeduction(deductions);
        }
        public DataTable GetSalaryDeductionDetails(int branchID, int quarter)
        {
            return _f007DAO.GetSalaryDeductionDetails(branchID, quarter);
        }
        public DataTable GetSalaryDeductee(int branchID)
        {
            return _f007DAO.GetSalaryDeductee(branchID);
        }

        public DataTable GetTDS26QVData(int finyear, int monthyear, string branchIDs)
        {
            return _f007DAO.GetTDS26QVData(finyear, monthyear, branchIDs);
        }
        public int DeleteTdsData(int monthyear, string branchIDs)
        {
            return _f007DAO.DeleteTdsData(monthyear, branchIDs);
        }
        
        public List<int> GetAllChallanIDs()
        {
            return _f007DAO.GetAllChallanIDs();
        }

        public List<string> GetBSRCodes()
        {
            return _f007DAO.GetBSRCodes();
        }

        /// <summary>
        /// There are two overloads: this one takes a DataTable plus a challanIDs string, the other
        /// takes a sequence of Challan objects, and each goes to the matching DAO overload.
        /// </summary>
        public bool UpdateCINDetails(DataTable cinTable, string challanIDs)
        {
            return _f007DAO.UpdateCINDetails(cinTable, challanIDs);
        }

        public bool UpdateCINDetails(IEnumerable<Challan> challans)
        {
            return _f007DAO.UpdateCINDetails(challans);
        }

        public bool UpdateDeductionDetails(DataTable deductionDetail, int branchID, int quarter)
        {
            return _f007DAO.UpdateDeductionDetails(deductionDetail, branchID, quarter);
        }

        public List<CountryCode> GetAllBankCountryCode()
        {
            return _f007DAO.GetAllBankCountryCode();
        }
        public List<CountryCode> GetCountryCode()
        {
            return _f007DAO.GetCountryCode();
        }
        public List<StateCode> GetAllBankStateCode()
        {
            return _f007DAO.GetAllBankStateCode();
        }

        public DataTable GetCINTable(string challanIds)
        {
            return _f007DAO.GetCINTable(challanIds);
        }

        /// <summary>
        /// Returns the DAO's bool, unlike GetTdsMade, which returns a double for one branch and
        /// reference number.
        /// </summary>
        public bool GetTdsMadeForAll(string branchIDRefNo, int branchID)
        {
            return _f007DAO.GetTdsMadeForAll(branchIDRefNo, branchID);
        }
 
        /// <summary>
        /// Takes no arguments, so which rows it updates is decided entirely by the DAO.
        /// </summary>
        public bool UpdateTDSAmount()
        {
            return _f007DAO.UpdateTDSAmount();
        }
      
        /// <summary>
        /// ischallanid is forwarded as is, and the DAO decides how DebitAcounts is read.
        /// </summary>
        public DataTable GetCINTableForBOM(string DebitAcounts, bool ischallanid)
        {
            return _f007DAO.GetCINTableForBOM(DebitAcounts, ischallanid);
        }

        public bool UpdateCINDetailsForBOM(DataTable cinTable, string challanIDs)
        {
            return _f007DAO.UpdateCINDetailsForBOM(cinTable, challanIDs);
        }
        /// <summary>
        /// Unlike the BOM and general variants, the TMB read takes no filter, while its update
        /// still needs challanIDs.
        /// </summary>
        public DataTable GetCINTableForTMB()
        {
            return _f007DAO.GetCINTableForTMB();
        }
        public bool UpdateCINDetailsForTMB(DataTable cinTable, string challanIDs)
        {
            return _f007DAO.UpdateCINDetailsForTMB(cinTable, challanIDs);
        }
 }
}
