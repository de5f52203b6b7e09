/*
 * Declares the data-access contract for paging, counting, saving, reading and deleting bank
 * country code records, and leaves each query to a concrete subclass.
 */
using System;
using System.Data;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class CountryCodeDAO
    {
        /// <summary>
        /// Takes the same code and name filters as the count method below, plus the page index and
        /// page size.
        /// </summary>
        public abstract DataTable GetCountryCodeDetails(int pageIndex, int pageSize, String bankCountryCode, String bankCountryName);
        public abstract int GetCountryCodeDetailsCount(String bankCountryCode, String bankCountryName);
        public abstract int SaveBankCountryCode(CountryCode countryCode);
        public abstract CountryCode GetBankCountryCodeDetail(int bankCountryID);
        public abstract int DeleteBankCountryCodeDetail(int bankCountryID, bool ShouldDelete);
    }
}
