/*
 * Reads customer direct-tax and income-tax rows for a transaction date and writes back reference
 * numbers with an attached file, all by delegation to a CinUpdateDAO from DataAccess. The
 * direct-tax and income-tax methods form matching pairs that differ only in which DAO call they
 * reach.
 */
using Jalsano.Framework;
using Jalsano.TDS.DataLayer.DataObjects;
using System.Data;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class CinUpdateFacade
    {
        DataLayer.DataObjects.GenericDAO.CinUpdateDAO _CinUpdateDAO = DataLayer.DataObjects.DataAccess.CinUpdateDAO;

        public DataTable GetCustomerDtaxCinUpdate(System.DateTime transDate)
        {
            return _CinUpdateDAO.GetCustomerDtaxCinUpdate(transDate);
        }

        /// <summary>
        /// The byte array is forwarded without being copied or inspected here.
        /// </summary>
        public bool CustomerDtaxCinUpdate(int dtaxPayid, string chaRefno, string bankRefno, byte[] contents, string fileName)
        {
            return _CinUpdateDAO.CustomerDtaxCinUpdate(dtaxPayid, chaRefno, bankRefno, contents, fileName);
        }

        public DataTable GetCustomerItaxCinUpdate(System.DateTime transDate)
        {
            return _CinUpdateDAO.GetCustomerItaxCinUpdate(transDate);
        }

        public bool CustomerItaxCinUpdate(int itaxPayid, string chaRefno, string bankRefno, byte[] contents, string fileName)
        {
            return _CinUpdateDAO.CustomerItaxCinUpdate(itaxPayid, chaRefno, bankRefno, contents, fileName);
        }
    }
}
