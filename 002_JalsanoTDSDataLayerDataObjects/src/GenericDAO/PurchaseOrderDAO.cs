/*
 * Declares the storage contract for purchase orders and the shared mapping from a result row to a
 * PurchaseOrder. Implementations get a reader from their own queries. They pass it to
 * GetPurchaseOrderList for a whole result set, or to GetPurchaseOrder(DbDataReader) for one row
 * that is already positioned. The list helper calls the single-row mapper for each row, so both
 * build objects from the same columns.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.Common;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

#endregion

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class PurchaseOrderDAO
    {
        #region GET

        #region Pagination

        public abstract List<PurchaseOrder> GetPurchaseOrderPaged(int startRow, int pageIndex, int branchID,
                                                                  string name, double orderAmtFrom, double orderAmtTo,
                                                                  DateTime orderDateFrom, DateTime orderDateTo);

        public abstract int GetPurchaseOrderPagedCount(int branchID, string name, double orderAmtFrom,
                                                       double orderAmtTo,
                                                       DateTime orderDateFrom, DateTime orderDateTo);

        public abstract PurchaseOrder GetPurchaseOrder(int orderID);

        public abstract bool SavePurchaseOrderDetail(PurchaseOrder order);

        public abstract bool DeletePurchaseOrderDetail(int orderID);

        public abstract List<PurchaseOrder> GetPurchaseOrderID(int deducteeID);

        public abstract System.Data.DataTable GetPurchaseOrderDetail(int deducteeID, DateTime fromDate, DateTime toDate);

        public abstract List<PurchaseOrder> GetPurchaseOrderAvailableAmount(int OrderID, int deducteeID);

        #endregion

        #endregion

        #region Helper

        protected List<PurchaseOrder> GetPurchaseOrderList(DbDataReader reader)
        {
            // Starts as an empty list, so a null reader or one with no rows gives an empty list
            // rather than null; the reader is not closed here.
            List<PurchaseOrder> po = new List<PurchaseOrder>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    po.Add(GetPurchaseOrder(reader));
                }
            }
            return po;
        }

        /// <summary>
        /// Reads the current row without calling Read(). ORDERID through ISUSED use System.Convert
        /// and must be non-null, while the last four columns go through the Common helpers. The
        /// Deductee casts send the id and name to the Deductee members of the order.
        /// </summary>
        protected PurchaseOrder GetPurchaseOrder(DbDataReader reader)
        {
            PurchaseOrder po = new PurchaseOrder();
            po.OrderID = Convert.ToInt32(reader["ORDERID"]);
            ((Deductee)po).DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]);
            ((Deductee)po).DeducteeName = reader["NAME"].ToString();
            po.OrderNo = reader["ORDERNO"].ToString();
            po.OrderDate = Convert.ToDateTime(reader["ORDERDATE"]);
            po.OrderAmount = Convert.ToDouble(reader["ORDERAMOUNT"]);
            po.Narration = reader["NARRATION"].ToString();
            po.IsUsed = Convert.ToBoolean(reader["ISUSED"]);
            // The AMOUNTLIABLETOTAX column fills AmountLiabletoTDS.
            po.AmountLiabletoTDS = Common.ConvertToDouble(reader["AMOUNTLIABLETOTAX"]);
            po.TDSRate = Common.ConvertToDouble(reader["TDSRATE"]);
            po.NextAMCDate = Common.ConvertToDateTime(reader["NEXTAMCDATE"]);
            po.NextAMCAmount = Common.ConvertToDouble(reader["NEXTAMCAMOUNT"]);
            return po;
        }

        #endregion
    }
}
