/*
 * Routes Form 24G FVU import work to one ImportFVU24GDAO. That work covers deductor import,
 * creating or updating parent and child branches, and reading and updating Form 24G detail rows.
 * Each method passes its arguments through unchanged and returns the DAO's result. Most calls take
 * the same eReturnBatchHeaderF24G, and the child-branch calls also take the list of
 * DotTddeductor24G rows.
 */
using System.Collections.Generic;
using Jalsano.TDS.DataLayer.DataObjects;
using System.Data;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using Jalsano.TDS.BusinessObjects.EReturnF24G;
namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// Facade to access ImportFVU24GDAO
    /// </summary>
    public class ImportFVU24GFacade
    {
        /// <summary>
        /// Set from DataAccess.ImportFVU24GDAO at construction and used by every method.
        /// </summary>
        ImportFVU24GDAO _importFVU24GDAO = DataAccess.ImportFVU24GDAO;

        public int ImportFvuDeductor(eReturnBatchHeaderF24G batchHeader)
        {
            return _importFVU24GDAO.ImportFvuDeductor(batchHeader);
        }
        public bool UpdateChildBranch(eReturnBatchHeaderF24G batchHeader, List<DotTddeductor24G> TransactiondeductorRows)
        {
            return _importFVU24GDAO.UpdateChildBranch(batchHeader, TransactiondeductorRows);
        }

        public DataTable GetDeductorDetail(int quarter, int branchId)
        {
            return _importFVU24GDAO.GetDeductorDetail(quarter, branchId);
        }

        public DataTable GetForm24GDETAILS(int monthid, int branchid)
        {
            return _importFVU24GDAO.GetForm24GDETAILS(monthid, branchid);
        }

        /// <summary>
        /// totaldeducted and totalremitted are doubles passed unchanged for the row given by
        /// form24gid.
        /// </summary>
        public int UpdateForm24GDetails(int form24gid, double totaldeducted, double totalremitted)
        {
            return _importFVU24GDAO.UpdateForm24GDetails(form24gid, totaldeducted, totalremitted);
        }

        public int GetExistingBranchId24G(eReturnBatchHeaderF24G batchHeader)
        {
            return _importFVU24GDAO.GetExistingBranchId24G(batchHeader);
        }

        public int CreateParentBranch(eReturnBatchHeaderF24G batchHeader)
        {
            return _importFVU24GDAO.CreateParentBranch(batchHeader);
        }

        /// <summary>
        /// The caller supplies BranchIDOfParent. This facade does not take it from
        /// CreateParentBranch or GetExistingBranchId24G, so callers must pass the value themselves.
        /// </summary>
        public bool CreateChildBranch(eReturnBatchHeaderF24G batchHeader, List<DotTddeductor24G> TransactiondeductorRows, int BranchIDOfParent)
        {
            return _importFVU24GDAO.CreateChildBranch(batchHeader, TransactiondeductorRows, BranchIDOfParent);
        }
    }
}
