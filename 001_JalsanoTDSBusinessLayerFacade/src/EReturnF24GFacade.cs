/*
 * Exposes read-only Form 24G e-return queries, each forwarded unchanged to the DAO read from
 * DataAccess when the facade is constructed. Branch, month and financial-year values get no range
 * check here, so any value reaches the data layer as given.
 */
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class EReturnF24GFacade
    {
        EReturnF24GDAO _EReturnF24GDAO = DataAccess.EReturnF24GDAO;

        public EReturnTotDeductedRemittedAmtF24G GeteReturnTotDeductdRemitdAmtCount(int branchId, int MonthId, int FinancialYear)
        {
            return _EReturnF24GDAO.GeteReturnTotDeductdRemitdAmtCount(branchId, MonthId, FinancialYear);
        }

        public BusinessObjects.EReturn.eReturnBatchHeaderF24G GeteReturnBatchHeaderF24G(int branchID, int MonthID, int financialYear)
        {
            return _EReturnF24GDAO.GetEReturnBatchHeaderF24G(branchID, MonthID, financialYear);

        }

        /// <summary>
        /// Month comes first here and is passed first to the DAO, while the sibling methods take
        /// the branch first, so callers must match this order.
        /// </summary>
        public List<BusinessObjects.EReturnF24G.eReturnDDOTDF24G> GetForm24GDetail(int month, int branchID, int financialYear)
        {
            return _EReturnF24GDAO.fn_GetForm24GDDODedcutorDetails(month, branchID, financialYear);

        }

        public bool IsEReturnGenerated(int branchID, int monthID)
        {
            return _EReturnF24GDAO.IsEReturnGenerated(branchID, monthID);
        }
    }
}
