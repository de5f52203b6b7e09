/*
 * Declares the storage contract for remitting bank records and supplies the row mapping that
 * implementations share. The contract covers single and batch save, a full list, a paged list with
 * a matching count filtered by bank name and BSR code, lookup by id, and an audited delete.
 * GetBanksDetailFromReader drives the row loop and delegates each row to the overridable
 * single-row mapper.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Transactions;
using Jalsano.TDS.BusinessObjects;


namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class BankDAO
    {

        public abstract int SaveBankDetail(Bank bankDetail);

        public abstract int SaveBankDetails(List<Bank> bankDetails);

        public abstract List<Bank> GetBanksDetail();

        public abstract Bank GetBankDetail(int bankID);

        public abstract List<Bank> GetBankDetailsPaged(int startRow, int pageSize,string bankName,string bsrCode);

        public abstract int GetBankDetailsCount(string bankName,string bsrCode);

        public abstract int DeleteBankDetail(int bankID, Audit bankAudit);

        /// <summary>
        /// Returns an empty list for a null reader; the reader is left open for the caller to
        /// close.
        /// </summary>
        protected List<Bank> GetBanksDetailFromReader(DbDataReader reader)
        {
            List<Bank> banksList = new List<Bank>();
            
            if (reader != null)
            {
                while (reader.Read())
                {
                    banksList.Add(GetBankDetailFromReader(reader));
                }
            }
            return banksList;
        }

        /// <summary>
        /// ISUSED goes through Convert.ToBoolean, so a DBNull value there throws instead of
        /// defaulting to false.
        /// </summary>
        protected virtual Bank GetBankDetailFromReader(DbDataReader reader)
        {
            Bank bank = new Bank()
            {
                BankId = Convert.ToInt32(reader["BANKID"]),
                BankName = Convert.ToString(reader["BANKNAME"]),
                BranchName = Convert.ToString(reader["BRANCHNAME"]),
                BankCode = Convert.ToString(reader["BSRCODE"]),
                IsUsed = Convert.ToBoolean(reader["ISUSED"])
            };

            return bank;
        }

    }
}
