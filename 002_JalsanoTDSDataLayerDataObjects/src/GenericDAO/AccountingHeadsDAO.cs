/*
 * Declares the storage contract for accounting heads, with every data operation left abstract for
 * a concrete subclass: save, a count and a paged list for one payment type, lookup by pay code,
 * delete, and a duplicate-code check. It also supplies the shared row mapping.
 * GetAccountingHeadsFromReader loops over a reader and hands each row to the overridable
 * GetAccountingHeadFromReader, so a subclass only passes in the reader from its query. The reader
 * is consumed here but not closed, so closing it stays with the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Transactions;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customer;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class AccountingHeadsDAO
    {
        public abstract int SaveAccountingHeads(AccountingHeads Aheads);
        public abstract int GetAccountingHeadsCounts(int Paymenttype);
        public abstract List<AccountingHeads> GetAccountingHeadsPaged(int StartRow, int PageSize, int PaymentType);
        public abstract AccountingHeads GetAccountingHeadsByPayCode(int PaycodeID);
        public abstract int DeleteAccountingHeads(int PayCodeID, int PaymentType, string TaxCode, string IPCode, string PCode);
        public abstract int CheckDuplicatePaymentCode(int PayCodeID, int PaymentType, string Codes);

        /// <summary>
        /// A null reader yields an empty list rather than null, so callers can iterate the result
        /// without a check.
        /// </summary>
        protected List<AccountingHeads> GetAccountingHeadsFromReader(DbDataReader reader)
        {
            List<AccountingHeads> AccountingHeadsList = new List<AccountingHeads>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    AccountingHeadsList.Add(GetAccountingHeadFromReader(reader));
                } 
            }
            return AccountingHeadsList;
        }

        /// <summary>
        /// Virtual so a subclass can map extra columns; the list helper calls it once per row,
        /// after Read has positioned the reader.
        /// </summary>
        protected virtual AccountingHeads GetAccountingHeadFromReader(DbDataReader reader)
        {
            // Convert.ToInt32 throws on a DBNull PAYCODEID or PAYMENTTYPE, while the string
            // columns turn DBNull into an empty string; IPCODE fills InterestCode and PCODE fills
            // PenaltyCode.
            AccountingHeads AccountingHeads = new AccountingHeads()
            {
                PayCodeID = Convert.ToInt32(reader["PAYCODEID"]),
                PaymentType = Convert.ToInt32(reader["PAYMENTTYPE"]),
                PaymentName = Convert.ToString(reader["PAYMENTNAME"]),
                TaxCode = Convert.ToString(reader["TAXCODE"]),
                InterestCode = Convert.ToString(reader["IPCODE"]),
                PenaltyCode = Convert.ToString(reader["PCODE"])
            };
            return AccountingHeads;
        }
    }
}
