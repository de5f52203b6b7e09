/*
 * Gives the UI layer access to bank records by passing each call, with its arguments unchanged, to
 * one BankDAO and returning that DAO's result as is. The class and method attributes let
 * design-time data-source tools list this class and sort its methods into select, insert and
 * delete.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    [DataObject(true)]
    public class BankFacade
    {
        /// <summary>
        /// Set from DataAccess.BankDAO when the facade is constructed; every method in the class
        /// calls through this one reference.
        /// </summary>
        BankDAO _bankDAO = DataAccess.BankDAO;

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Bank> GetBanksDetail()
        {
            return _bankDAO.GetBanksDetail();
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public Bank GetBankDetail(int bankID)
        {
            return _bankDAO.GetBankDetail(bankID);
        }

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveBankDetail(Bank bankDetail)
        {
            return _bankDAO.SaveBankDetail(bankDetail);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public int DeleteBankDetail(int bankID, Audit bankAudit)
        {
            return _bankDAO.DeleteBankDetail(bankID, bankAudit);
        }

        #region New DB transaction methods

        /// <summary>
        /// Pair this with GetRemittingBankCount, which takes the same bankName and bsrCode filters,
        /// when filling a paged grid.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Bank> GetBankDetailsPaged(int startRow, int pageSize, string bankName, string bsrCode)
        {
            return _bankDAO.GetBankDetailsPaged(startRow, pageSize, bankName, bsrCode);
        }

        /// <summary>
        /// Despite the name, it forwards to GetBankDetailsCount; give it the same filter values
        /// used for GetBankDetailsPaged.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetRemittingBankCount(string bankName, string bsrCode)
        {
            return _bankDAO.GetBankDetailsCount(bankName, bsrCode);
        }

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveBankDetails(List<Bank> bankDetails)
        {
            return _bankDAO.SaveBankDetails(bankDetails);
        }

        #endregion
    }
}
