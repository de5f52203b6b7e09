/*
 * Sends address reads, inserts and automatic updates for a branch straight to one data-access
 * object taken from DataAccess, adding no logic of its own. The DataObjectMethod attributes let
 * design-time data sources list these methods by kind.
 */
using System.Linq;
using System.ComponentModel;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class CITTDSAddressFacade
    {
        /// <summary>
        /// Read from DataAccess when each facade instance is constructed, so every call on that
        /// instance goes to the same DAO.
        /// </summary>
        private CITTDSAddressDAO _citTDSAddressDAO =  DataAccess.CITTDSAddressDAO;

        [DataObjectMethod(DataObjectMethodType.Select)]
        public CITTDSAddress GetCITTDSAddress(int branchID, string RccName)
        {
            return _citTDSAddressDAO.GetCITTDSAddress(branchID, RccName);
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public CITTDSAddress AutoUpdateCITTDSAddress(int branchId)
        {
            return _citTDSAddressDAO.AutoUpdateCITTDSAddress(branchId);
        }



        #region CITTDSAddressFacade Members
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveCITTDSAddress(CITTDSAddress cittdsAddress)
        {
            return _citTDSAddressDAO.SaveCITTDSAddress(cittdsAddress);
        }

        /// <summary>
        /// Overload of the lookup above that filters by branch only, with no RccName.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public CITTDSAddress GetCITTDSAddress(int branchId)
        {
            return _citTDSAddressDAO.GetCITTDSAddress(branchId);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetCITTDSAdressCount(int branchID)
        {
            return _citTDSAddressDAO.GetCITTDSAdressCount(branchID);
        }
        #endregion
    }
}
