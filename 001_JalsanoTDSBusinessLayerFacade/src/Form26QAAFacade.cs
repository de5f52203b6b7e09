/*
 * Wraps Form 26QAA account records. It offers lookup by transaction id, a duplicate check by
 * account number, and paged search by branch, account number, date ranges and deposit range. It
 * also offers save and delete, plus quarter-level summary, header, detail and invalid-branch
 * queries. Every method hands its arguments unchanged to the DAO from DataAccess and returns its
 * result.
 */
using System.Collections.Generic;
using System.Linq;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.BusinessObjects.Form26QAA;
using System.ComponentModel;
using System.Data;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    [DataObject(true)]
    public class Form26QAAFacade
    {
        Form26QAADAO _form26QAADAO = DataAccess.Form26QAADAO;

        [DataObjectMethod(DataObjectMethodType.Select)]
        public Form26QAA GetFrom26QAADetails(int tranId)
        {
            return _form26QAADAO.GetFrom26QAADetails(tranId);
        }

        /// <summary>
        /// Returns the DAO's int for the account number; the facade does not interpret it.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public int CheckDuplicateFrom26QAADetails(string accountNo)
        {
            return _form26QAADAO.CheckDuplicateFrom26QAADetails(accountNo);
        }

        /// <summary>
        /// branchCodes goes in as one string and the ids come back as one string; neither is split
        /// here.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public string GetForm26QAABranchIds(string branchCodes)
        {
            return _form26QAADAO.GetForm26QAABranchIds(branchCodes);
        }

        /// <summary>
        /// startRow and pageSize are doubles and all dates travel as strings, so no date parsing or
        /// range check happens here. An invalid date string, or a from value above its to value,
        /// reaches the data layer as given.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Form26QAA> GetForm26QAADetailPaged(double startRow,
            double pageSize,
            string branchId,
            string accountNo,
            string opDateFrom,
            string opDateTo,
            double depositAmtFrom,
            double depositAmtTo,
            string closureDateFrom,
            string closureDateTo)
        {
            return _form26QAADAO.GetForm26QAADetailPaged(startRow,
                pageSize,
                branchId,
                accountNo,
                opDateFrom,
                opDateTo,
                depositAmtFrom,
                depositAmtTo,
                closureDateFrom,
                closureDateTo);
        }

        /// <summary>
        /// Takes the same eight filters, in the same order, as GetForm26QAADetailPaged without the
        /// two paging values. It returns the total as a double, matching that method's double
        /// paging arguments.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public double GetForm26QAADetailPagedCount(string branchId,
            string accountNo,
            string opDateFrom,
            string opDateTo,
            double depositAmtFrom,
            double depositAmtTo,
            string closureDateFrom,
            string closureDateTo)
        {
            return _form26QAADAO.GetForm26QAADetailPagedCount(branchId,
                accountNo,
                opDateFrom,
                opDateTo,
                depositAmtFrom,
                depositAmtTo,
                closureDateFrom,
                closureDateTo);
        }

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveForm26QAA(Form26QAA form26QAA)
        {
            return _form26QAADAO.SaveForm26QAA(form26QAA);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public int DeleteForm26QAA(int tranId)
        {
            return _form26QAADAO.DeleteForm26QAA(tranId);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Form26QAA> Get26QAASummary(string qtrEndDate, int branchId)
        {
            return _form26QAADAO.Get26QAASummary(qtrEndDate, branchId);
        }

        /// <summary>
        /// qtrEnd, finYear and assessmentYear are strings forwarded unchanged, and the header comes
        /// back as a single string.
        /// </summary>
        public string Get26QAAHeader(string qtrEnd, int branchId, string finYear, string assessmentYear)
        {
            return _form26QAADAO.Get26QAAHeader(qtrEnd, branchId,finYear,assessmentYear);
        }

        public List<Form26QAA> Get26QAATDDetails(string qtrStart, string qtrEnd, int branchId,int quarter)
        {
            return _form26QAADAO.Get26QAATDDetails(qtrStart, qtrEnd, branchId,quarter);
        }

        public List<string> GetCompanyBranchesForm26QAA(int branchID, string prefixText, int recordCount)
        {
            return _form26QAADAO.GetCompanyBranchesForm26QAA(branchID, prefixText, recordCount);
        }

        public DataTable GetNotValid26QAABranch(int quarter)
        {
            return _form26QAADAO.GetNotValid26QAABranch(quarter);
        }
    }
}
