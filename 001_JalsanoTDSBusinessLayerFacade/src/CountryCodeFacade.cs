/*
 * Lists, counts, reads, saves and deletes bank country codes by forwarding each call to a
 * CountryCodeDAO taken from DataAccess, without checks or conversions of its own.
 */
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using System.Data;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class CountryCodeFacade
    {
        DataLayer.DataObjects.GenericDAO.CountryCodeDAO _countryCodeDAO = DataLayer.DataObjects.DataAccess.CountryCodeDAO;
        /// <summary>
        /// Paging uses pageIndex and pageSize. The two search strings are the same filters that
        /// GetCountryCodeDetailsCount takes, so a pager gets its rows and its total from matching
        /// arguments.
        /// </summary>
        public DataTable GetCountryCodeDetails(int pageIndex, int pageSize, string bankCountryCode, string bankCountryName)
        {
            return _countryCodeDAO.GetCountryCodeDetails(pageIndex, pageSize, bankCountryCode, bankCountryName);
        }

        public int GetCountryCodeDetailsCount(string bankCountryCode, string bankCountryName)
        {
            return _countryCodeDAO.GetCountryCodeDetailsCount(bankCountryCode, bankCountryName);
        }

        public int SaveBankCountryCode(CountryCode countryCode)
        {
            return _countryCodeDAO.SaveBankCountryCode(countryCode);
        }

        public CountryCode GetBankCountryCodeDetail(int bankCountryID)
        {
            return _countryCodeDAO.GetBankCountryCodeDetail(bankCountryID);
        }

        public int DeleteBankCountryCodeDetail(int bankCountryID, bool ShouldDelete)
        {
            return _countryCodeDAO.DeleteBankCountryCodeDetail(bankCountryID, ShouldDelete);
        }
    }
}
