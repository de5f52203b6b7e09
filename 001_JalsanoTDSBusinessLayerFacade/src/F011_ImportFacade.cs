/*
 * Supports importing deductee and employee data. It passes each call unchanged to one
 * F011_ImportDAO and returns that DAO's DataTable, bool or int result directly. Lookups take
 * branch codes and reference numbers, names or PANs as strings, plus a month or quarter where one
 * is needed. The two update methods take a source table and a destination table.
 */
using System.Data;

using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class F011_ImportFacade
    {
        /// <summary>
        /// Set from DataAccess.F011_ImportDAO when the facade is constructed; no method in the
        /// class replaces it.
        /// </summary>
        F011_ImportDAO _F011_ImportDAO = DataAccess.F011_ImportDAO;        
        
        public DataTable GetEmployeeMaxPanReference()
        {
            return _F011_ImportDAO.GetEmployeeMaxPanReference();
        }

        public DataTable GetExistingDeducteesF011(string branchCodes, string referenceNos)
        {
            return _F011_ImportDAO.GetExistingDeducteesF011(branchCodes, referenceNos);
        }

        /// <summary>
        /// isKB defaults to false, so callers that omit it send false to the DAO; the value is
        /// forwarded without being checked.
        /// </summary>
        public bool UpdateExistingDeducteesF011(DataTable srcTable, DataTable destTable, bool isKB = false)
        {
            return _F011_ImportDAO.UpdateExistingDeducteesF011(srcTable, destTable, isKB);
        }


        public bool UpdateExistingEmployeesNoPanUpdate(DataTable srcTable, DataTable destTable)
        {
            return _F011_ImportDAO.UpdateExistingEmployeesNoPanUpdate(srcTable, destTable);
        }

        public DataTable GetDeductionCount(string branchCodes, int month)
        {
            return _F011_ImportDAO.GetDeductionCount(branchCodes, month);
        }

        /// <summary>
        /// This method and the next two differ only in the filters they forward: branch codes
        /// alone, branch codes with one reference number, or branch codes with a reference-number
        /// string. Each one also forwards the isEmployee flag.
        /// </summary>
        public DataTable GetEmployeeIDBasedOnReference(string branchCodes,bool isEmployee)
        {
            return _F011_ImportDAO.GetEmployeeIDBasedOnReference(branchCodes,isEmployee);
        }

        public DataTable GetEmployeeIDBasedOnReferenceAndBranch(string branchCodes, string referenceNo, bool isEmployee)
        {
            return _F011_ImportDAO.GetEmployeeIDBasedOnReferenceAndBranch(branchCodes, referenceNo,isEmployee);
        }

        public DataTable GetTextFilesDeductionSerialNo(string branchCodes, int quarter)
        {
            return _F011_ImportDAO.GetTextFilesDeductionSerialNo(branchCodes, quarter);
        }

        public DataTable GetEmployeeIDBasedOnReferenceNo(string branchCodes, string referenceNos,bool isEmployee)
        {
            return _F011_ImportDAO.GetEmployeeIDBasedOnReferenceNo(branchCodes, referenceNos,isEmployee);
        }


        public DataTable GetExistingDeducteesF011BasedOnNamePan(string branchCodes, string Names, string Pans)
        {
            return _F011_ImportDAO.GetExistingDeducteesF011BasedOnNamePan(branchCodes, Names, Pans);
        }        

        public DataTable GetURNDetails()
        {
            return _F011_ImportDAO.GetURNDetails();
        }

        /// <summary>
        /// The int from the DAO is returned as is; this facade gives it no meaning of its own.
        /// </summary>
        public int CheckExistingRecords(string branchCodes, int month)
        {
            return _F011_ImportDAO.CheckExistingRecords(branchCodes, month);
        }




    }
}
