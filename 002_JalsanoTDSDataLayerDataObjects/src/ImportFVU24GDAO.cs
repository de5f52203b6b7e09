using Jalsano.TDS.BusinessObjects.EReturn;
using Jalsano.TDS.BusinessObjects.EReturnF24G;
using System.Data;
using System.Collections.Generic;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Summary description for ImportFVU24GDAO.
    /// </summary>
    public abstract class ImportFVU24GDAO
    {
        /// <summary>
        /// Method to Import FVU Deductor Document
        /// </summary>
        /// <param name="batchHeader"></param>
        /// <returns></returns>
        public abstract int ImportFvuDeductor(eReturnBatchHeaderF24G batchHeader);
        /// <summary>
        /// Method to Update Child Branch
        /// </summary>
        /// <param name="batchHeader"></param>
        /// <param name="TransactiondeductorRows"></param>
        /// <returns></returns>
        public abstract bool UpdateChildBranch(eReturnBatchHeaderF24G batchHeader, List<DotTddeductor24G> TransactiondeductorRows);
        /// <summary>
        /// Method to Get Deductor Details
        /// </summary>
        /// <param name="quarter"></param>
        /// <param name="branchId"></param>
        /// <returns></returns>
        public abstract DataTable GetDeductorDetail(int quarter, int branchId);
        /// <summary>
        /// Method To Get Form Details
        /// </summary>
        /// <param name="monthid"></param>
        /// <param name="branchid"></param>
        /// <returns></returns>
        public abstract DataTable GetForm24GDETAILS(int monthid, int branchid);
        /// <summary>
        /// Method to Update Form Details
        /// </summary>
        /// <param name="form24gid"></param>
        /// <param name="totaldeducted"></param>
        /// <param name="totalremitted"></param>
        /// <returns></returns>
        public abstract int UpdateForm24GDetails(int form24gid, double totaldeducted, double totalremitted);
        /// <summary>
        /// Method to Get Existing Branch
        /// </summary>
        /// <param name="batchHeader"></param>
        /// <returns></returns>
        public abstract int GetExistingBranchId24G(eReturnBatchHeaderF24G batchHeader);
        /// <summary>
        /// Method to Create Parent Branch
        /// </summary>
        /// <param name="batchHeader"></param>
        /// <returns></returns>
        public abstract int CreateParentBranch(eReturnBatchHeaderF24G batchHeader);
        /// <summary>
        /// Method to Create Child Branch
        /// </summary>
        /// <param name="batchHeader"></param>
        /// <param name="TransactiondeductorRows"></param>
        /// <param name="BranchIDOfParent"></param>
        /// <returns></returns>
        public abstract bool CreateChildBranch(eReturnBatchHeaderF24G batchHeader, List<DotTddeductor24G> TransactiondeductorRows, int BranchIDOfParent);
    }
}
