/*
 * Pages, counts, saves and deletes Form24G deductor entries for a month and branch. It also saves
 * text data and deduction-challan details, all by forwarding to Form24GDAO references. Nothing is
 * computed or checked here; each int result is the DAO's.
 */
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class Form24GFacade
    {
        private Form24GDAO _form24G = DataAccess.Form24GDAO;
        /// <summary>
        /// Read from the same DataAccess member as _form24G. The paging and count methods use
        /// _form24G, and every other method uses this field.
        /// </summary>
        private Form24GDAO _Form24DAO = DataAccess.Form24GDAO;

        public List<Form24G> GetForm24GDetail(int startRow, int pageSize, int month, int branchID)
        {
            return _form24G.fn_GetForm24GDDODedcutorDetails(startRow, pageSize, month, branchID);
        }

        public int GetDDODeductionDetailsCount(int month, int branchID)
        {
            // Takes the month and branch filters of GetForm24GDetail without its paging arguments,
            // so its count covers the whole filtered set.
            return _form24G.fn_GetForm24GDDODeductionCount(month, branchID);
        }

        public List<string> GetAutoCompleteDeductors(int branchID, string prefixText, int recordCount, int monthID)
        {
            return _Form24DAO.GetAutoCompleteDeductors(branchID, prefixText, recordCount, monthID);
        }

        public int SaveDDODeductorsDetail(Form24G form24G)
        {
            return _Form24DAO.fn_SaveDDODeductorDetails(form24G);
        }

        public int SaveEReturnTDData(string tdData, int branchId, int FormId, int monthid, int deductorId)
        {
            return _Form24DAO.SaveEReturnTDData(tdData, branchId, FormId, monthid, deductorId);
        }

        public int SaveDeductionChallanDetails(int monthId, int quarter ,int branchId)
        {
            // The argument order is monthId, quarter, branchId, while SaveEReturnTDData puts
            // branchId before FormId and monthid. All are ints, so a swap compiles silently.
            return _Form24DAO.SaveDeductionChallanDetails(monthId, quarter, branchId);
        }

        public Form24G GetForm24GDDODeductionDetail(int form24GID)
        {
            return _Form24DAO.GetForm24GDDODeductionDetails(form24GID);
        }

        public int DeleteDDODeductionDetail(int Form24GID)
        {
            return _Form24DAO.DeleteForm24GDeductionDetail(Form24GID);
        }
    }
}
