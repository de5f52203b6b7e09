/*
 * Defines the abstract data access contract for a branch's CIT TDS address: fetching it by branch
 * or by branch and name, counting, saving and an auto-update call. Concrete subclasses run the
 * queries and pass their readers to the shared mapping helper below.
 */
using System;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    public abstract class CITTDSAddressDAO
    {
        public abstract CITTDSAddress GetCITTDSAddress(int branchId);

        public abstract int GetCITTDSAdressCount(int branchID);

        public abstract CITTDSAddress GetCITTDSAddress(int branchID, string RccName);

        public abstract int SaveCITTDSAddress(CITTDSAddress citTdsAddress);

        public abstract CITTDSAddress AutoUpdateCITTDSAddress(int branchId);

        /// <summary>
        /// Maps only the first row. It returns an empty CITTDSAddress, never null, when the reader
        /// is null or has no rows, so callers must check field values rather than test for null.
        /// </summary>
        protected CITTDSAddress GetCITTDSAddressFromReader(DbDataReader reader)
        {
            CITTDSAddress address = new CITTDSAddress();
            if (reader != null)
            {
                if (reader.Read())
                {
                    address.BranchId = Convert.ToInt32(reader["BRANCHID"]);
                    address.Address1 = Convert.ToString(reader["ADDRESS1"]);
                    address.Address2 = Convert.ToString(reader["ADDRESS2"]);
                    address.Address3 = Convert.ToString(reader["ADDRESS3"]);
                    address.City = Convert.ToString(reader["CITY"]);
                    address.Pincode = Convert.ToString(reader["PINCODE"]);
                   
                }
            }
            return address;
        }
    }
}
