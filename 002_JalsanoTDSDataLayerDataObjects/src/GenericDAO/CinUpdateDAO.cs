/*
 * Declares the contract for fetching Dtax and Itax payment rows for one transaction date, and for
 * storing each payment's reference numbers along with an attached document's bytes and file name.
 */
using System;
using System.Data;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class CinUpdateDAO
    {
        public abstract DataTable GetCustomerDtaxCinUpdate(DateTime transDate);

        public abstract bool CustomerDtaxCinUpdate(Int32 dtaxPayid, string chaRefno, string bankRefno, byte[] contents, string fileName);

        public abstract DataTable GetCustomerItaxCinUpdate(DateTime transDate);

        public abstract bool CustomerItaxCinUpdate(Int32 itaxPayid, string chaRefno, string bankRefno, byte[] contents, string fileName);
    }
}
