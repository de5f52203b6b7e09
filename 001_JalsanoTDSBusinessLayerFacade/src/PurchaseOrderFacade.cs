/*
 * Forwards purchase-order listing, counting, saving, deleting and lookup calls to a
 * PurchaseOrderDAO taken from DataAccess at construction. It returns each DAO result unchanged and
 * adds no checks of its own.
 */
using System;
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System.Data;
using Jalsano.TDS.DataLayer.DataObjects;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class PurchaseOrderFacade
    {
        private Jalsano.TDS.DataLayer.DataObjects.GenericDAO.PurchaseOrderDAO _purchaseOrderDAO = Jalsano.TDS.DataLayer.DataObjects.DataAccess.purchaseOrderDAO;

        /// <summary>
        /// startRow and pageIndex are passed by position in this order. This method and
        /// GetPurchaseOrderPagedCount take the same six filters in the same sequence, so a grid
        /// should pass identical values to both.
        /// </summary>
        public List<PurchaseOrder> GetPurchaseOrderPaged(int startRow, int pageIndex, int branchID, string name, double orderAmtFrom, double orderAmtTo, DateTime orderDateFrom, DateTime orderDateTo)
        {
            return _purchaseOrderDAO.GetPurchaseOrderPaged(startRow, pageIndex, branchID, name, orderAmtFrom, orderAmtTo, orderDateFrom, orderDateTo);
        }


        public int GetPurchaseOrderPagedCount(int branchID, string name, double orderAmtFrom, double orderAmtTo, DateTime orderDateFrom, DateTime orderDateTo)
        {
            return _purchaseOrderDAO.GetPurchaseOrderPagedCount(branchID, name, orderAmtFrom, orderAmtTo, orderDateFrom, orderDateTo);
        }

        public bool SavePurchaseOrderDetail(PurchaseOrder order)
        {
            return _purchaseOrderDAO.SavePurchaseOrderDetail(order);
        }

        public bool DeletePurchaseOrderDetail(int orderID)
        {
            return _purchaseOrderDAO.DeletePurchaseOrderDetail(orderID);
        }

        public PurchaseOrder GetPurchaseOrder(int orderID)
        {
            return _purchaseOrderDAO.GetPurchaseOrder(orderID);
        }

        public List<PurchaseOrder> GetPurchaseOrderID(int deducteeID)
        {
            return _purchaseOrderDAO.GetPurchaseOrderID(deducteeID);
        }
        /// <summary>
        /// Returns a DataTable, unlike the lookups by deducteeID just above, which return typed
        /// PurchaseOrder lists.
        /// </summary>
        public DataTable GetPurchaseOrderDetail(int deducteeID, DateTime fromDate, DateTime toDate)
        {
            return _purchaseOrderDAO.GetPurchaseOrderDetail(deducteeID, fromDate, toDate);
        }
        /// <summary>
        /// Takes an order id and a deductee id but returns a list; the DAO decides how many orders
        /// match.
        /// </summary>
        public List<PurchaseOrder> GetPurchaseOrderAvailableAmount(int OrderID, int deducteeID)
        {
            return _purchaseOrderDAO.GetPurchaseOrderAvailableAmount(OrderID, deducteeID);
        }
    }
}
