/*
 * Exposes accounting-head operations to callers above the data layer by forwarding each call to an
 * AccountingHeadsDAO taken from DataAccess when the facade is constructed. Every method passes its
 * arguments through unchanged and returns the DAO's result as-is. There is no validation, caching
 * or exception handling here, so DAO failures reach the caller directly.
 */
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects.Customer;
using Jalsano.TDS.DataLayer.DataObjects;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class AccountingHeadsFacade
    {
        /// <summary>
        /// Read once per facade instance from the static DataAccess property; all methods of the
        /// instance share this reference.
        /// </summary>
        DataLayer.DataObjects.GenericDAO.AccountingHeadsDAO _accountingheadsDAO = DataLayer.DataObjects.DataAccess.AccountHeadsDAO;

        public int SaveAccountingHeads(AccountingHeads Aheads)
        {
            return _accountingheadsDAO.SaveAccountingHeads(Aheads);
        }

        public int GetAccountingHeadsCounts(int PaymentType)
        {
            return _accountingheadsDAO.GetAccountingHeadsCounts(PaymentType);
        }

        public List<AccountingHeads> GetAccountingHeadsPaged(int StartRow, int PageSize, int PaymentType)
        {
            return _accountingheadsDAO.GetAccountingHeadsPaged(StartRow, PageSize, PaymentType);
        }

        public AccountingHeads GetAccountingHeadsByPayCode(int PaycodeID)
        {
            return _accountingheadsDAO.GetAccountingHeadsByPayCode(PaycodeID);
        }

        public int DeleteAccountingHeads(int PayCodeID, int PaymentType, string TaxCode, string IPCode, string PCode)
        {
            return _accountingheadsDAO.DeleteAccountingHeads(PayCodeID, PaymentType, TaxCode, IPCode, PCode);
        }

        public int CheckDuplicatePaymentCode(int PayCodeID, int PaymentType, string Codes)
        {
            return _accountingheadsDAO.CheckDuplicatePaymentCode(PayCodeID, PaymentType, Codes);
        }
    }
}
