/*
 * Stores and reads QSS data for a branch, form, quarter and financial year, and looks up deductee
 * details for PANs given as one string. Each call goes unchanged to the DAO from DataAccess.
 * SaveQSSData returns the DAO's int, and lastReceivedDate is forwarded as given.
 */
using System;
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class ReturnStatusFacade
    {
        ReturnStatusDAO _returnStatusDAO = DataAccess.ReturnStatusDAO;

        public int SaveQSSData(int branchID, int formID, int quarter, string finYear, string qssData, string prn, DateTime lastReceivedDate)
        {
            return _returnStatusDAO.SaveQSSData(branchID, formID, quarter, finYear, qssData, prn, lastReceivedDate);
        }

        public QSSData GetQSSData(int branchID, int formID, int quarter, string finYear)
        {
            return _returnStatusDAO.GetQSSData(branchID, formID, quarter, finYear);
        }

        public List<NonEmployee> GetDeducteeDetail(int branchID, string pans)
        {
            return _returnStatusDAO.GetDeducteeDetail(branchID, pans);
        }
    }
}
