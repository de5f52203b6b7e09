/*
 * Supplies e-return history data: branch auto-complete for a user, original and correction history
 * tables per branch, form and quarter, queue-id and TAN lookups, and resets of the IsReqActive
 * flag for one acknowledgement or across a parent branch. Each method passes its arguments
 * straight to the DAO from DataAccess and returns its result unchanged. Empty or unknown
 * identifiers are therefore handled only by the data layer.
 */
using System.Collections.Generic;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.BusinessObjects;
using System.ComponentModel;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System.Data;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// DataObject(true) marks the class for ObjectDataSource designers. Each DataObjectMethod
    /// attribute decides which data-source operation that method is listed under.
    /// </summary>
    [DataObject(true)]
    public class EreturnHistoryFacade
    {

        EreturnHistoryDAO _eReturnHistoryDAO = DataAccess.EreturnHistoryDAO;

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<string> GetCompanyBranchesForAutoCompleteEreturnHistory(int userID, string prefixText, int recordCount)
        {
            return _eReturnHistoryDAO.GetCompanyBranchesForAutoCompleteEreturnHistory(userID, prefixText, recordCount);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetEreturnHistory(int branchid, int formid, int quarter)
        {
            return _eReturnHistoryDAO.GetEreturnHistory(branchid, formid, quarter); 
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetCorrEreturnHistory(int branchid, int formid, int quarter)
        {
            return _eReturnHistoryDAO.GetCorrEreturnHistory(branchid, formid, quarter);
        }

        /// <summary>
        /// The two admin flags are forwarded as ints, not bools, so the values they accept are
        /// decided by the data layer.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public bool ResetAllIsReqActive(int parentbranchid, int issuperadmin, int isbranchadmin)
        {
            return _eReturnHistoryDAO.ResetAllIsReqActive(parentbranchid, issuperadmin, isbranchadmin);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public bool ResetIsReqActive(int ackid)
        {
            return _eReturnHistoryDAO.ResetIsReqActive(ackid);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public string GetQueueId(int ackid)
        {
            return _eReturnHistoryDAO.GetQueueId(ackid);
        }


        [DataObjectMethod(DataObjectMethodType.Select)]
        public string GetDeductorTanForQuarter(int branchID, int quarter)
        {
            return _eReturnHistoryDAO.GetDeductorTanForQuarter(branchID, quarter);
        }
    }
}
