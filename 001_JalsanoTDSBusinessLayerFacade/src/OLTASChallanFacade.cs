/*
 * Lists, deletes and saves a branch's OLTAS challan records, each call forwarded to the DAO from
 * DataAccess. Delete and save are separate calls, and nothing here ties them into one transaction.
 * challans is a single string handed to the DAO unparsed.
 */
using System;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System.Data;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class OLTASChallanFacade
    {
        OLTASChallanDAO _OLTASChallanDAO = DataAccess.OLTASChallanDAO;

        public DataTable GetOLTASChallanList(int branchID)
        {
            return _OLTASChallanDAO.GetOLTASChallanList(branchID);
        }

        public bool DeleteExistingOLTASChallanList(int branchID,string finYear)
        {
            return _OLTASChallanDAO.DeleteExistingOLTASChallanList(branchID, finYear);
        }

        public bool SaveOLTASChallanList(int branchID, string finYear,string challans, DateTime AsOnDate)
        {
            return _OLTASChallanDAO.SaveOLTASChallanList(branchID, finYear, challans, AsOnDate);
        }

    }
}
