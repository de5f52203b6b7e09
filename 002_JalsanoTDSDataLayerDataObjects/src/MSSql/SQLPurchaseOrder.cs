/*
 * Implements the purchase order contract against SQL Server stored procedures. Each method builds
 * a command, passes it to a DB method, and maps readers with the base-class helpers or small
 * inline mappers. Common.DefaultDate serves as the marker for no date. The paged and count queries
 * turn it into a null parameter value, while the save and detail queries leave the matching
 * parameter out. Save and delete catch every exception and report false, while the read methods
 * let exceptions propagate.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

#endregion

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlPurchaseOrder : PurchaseOrderDAO
    {
        #region GET

        #region Pagination

        public override List<PurchaseOrder> GetPurchaseOrderPaged(int startRow, int pageIndex, int branchID, string name,
                                                                  double orderAmtFrom, double orderAmtTo,
                                                                  DateTime orderDateFrom, DateTime orderDateTo)
        {
            // This null DateTime? replaces a date filter that equals Common.DefaultDate, so the
            // procedure is never given the marker date as a real bound.
            DateTime? defaultDate = null;

            using (DbCommand oCmd = new SqlCommand(@"USP_TDS_GetAllPurchaseOrderPaged"))
            {
                oCmd.CommandType = CommandType.StoredProcedure;
                oCmd.Parameters.AddRange(new[]
                                {
                                    new SqlParameter("@STARTROW", startRow),
                                    new SqlParameter("@PAGESIZE", pageIndex),
                                    new SqlParameter("@BRANCHID", branchID),
                                    new SqlParameter("@NAME", name),
                                    new SqlParameter("@ORDERAMOUNTFROM", orderAmtFrom),
                                    new SqlParameter("@ORDERAMOUNTTO", orderAmtTo),
                                    new SqlParameter("@ORDERDATEFROM", (orderDateFrom == Common.DefaultDate? defaultDate : orderDateFrom)),
                                    new SqlParameter("@ORDERATETO", (orderDateTo == Common.DefaultDate ? defaultDate : orderDateTo)),});
                // The list is fully built before the using block disposes the command.
                return GetPurchaseOrderList(DB.GetDataReader(oCmd));
            }
        }

        public override int GetPurchaseOrderPagedCount(int branchID, string name, double orderAmtFrom,
                                                       double orderAmtTo,
                                                       DateTime orderDateFrom, DateTime orderDateTo)
        {
            DateTime? defaultDate = null;
            using (DbCommand oCmd = new SqlCommand(@"USP_TDS_GetAllPurchaseOrderPagedCount"))
            {
                oCmd.CommandType = CommandType.StoredProcedure;
                // Uses the same filters and DefaultDate handling as GetPurchaseOrderPaged; the two
                // lists must stay in step for page counts to agree.
                oCmd.Parameters.AddRange(new[]
                                {
                                    new SqlParameter("@BRANCHID", branchID),
                                    new SqlParameter("@NAME", name),
                                    new SqlParameter("@ORDERAMOUNTFROM", orderAmtFrom),
                                    new SqlParameter("@ORDERAMOUNTTO", orderAmtTo),
                                    new SqlParameter("@ORDERDATEFROM", (orderDateFrom == Common.DefaultDate? defaultDate : orderDateFrom)),
                                    new SqlParameter("@ORDERATETO", (orderDateTo == Common.DefaultDate ? defaultDate : orderDateTo)),});
                // A null scalar converts to 0.
                return Convert.ToInt32(DB.ExecuteScalar(oCmd));
            }
        }

        public override PurchaseOrder GetPurchaseOrder(int orderID)
        {
            // Starts as an empty order, so an id with no matching row returns a PurchaseOrder with
            // default values instead of null.
            PurchaseOrder po = new PurchaseOrder();
            using (DbCommand oCmd = new SqlCommand(@"USP_TDS_GetPurchaseOrderDetailOnOrderID"))
            {
                oCmd.CommandType = CommandType.StoredProcedure;
                oCmd.Parameters.Add(new SqlParameter("@ORDERID", orderID));
                DbDataReader reader = DB.GetDataReader(oCmd);
                // Only the first row is mapped, through the base-class
                // GetPurchaseOrder(DbDataReader) overload.
                if (reader != null && reader.Read())
                    po = GetPurchaseOrder(reader);
                return po;
            }
        }

        public override bool SavePurchaseOrderDetail(PurchaseOrder order)
        {
            // Starts true and turns false only in the catch, so success means no exception was
            // thrown; the procedure's scalar result is ignored.
            bool returnValue = true;
            using (DbCommand oCmd = new SqlCommand(@"USP_TDS_SavePurchaseOrderDetails"))
            {
                try
                {
                    oCmd.CommandType = CommandType.StoredProcedure;
                    oCmd.Parameters.Add(new SqlParameter("@ORDERID", order.OrderID));
                    oCmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", ((Deductee)order).DeducteeID));
                    oCmd.Parameters.Add(new SqlParameter("@ORDERNO", order.OrderNo));
                    oCmd.Parameters.Add(new SqlParameter("@ORDERDATE", order.OrderDate));
                    oCmd.Parameters.Add(new SqlParameter("@ORDERAMOUNT", order.OrderAmount));
                    oCmd.Parameters.Add(new SqlParameter("@NARRATION", order.Narration));
                    oCmd.Parameters.Add(new SqlParameter("@AMOUNTLIABLETOTAX", order.AmountLiabletoTDS));
                    oCmd.Parameters.Add(new SqlParameter("@TDSRATE", order.TDSRate));
                    // The save side uses @NETAMCAMOUNT and @NETAMCDATE while the read side uses
                    // NEXTAMC columns; keep these names as the procedure expects.
                    oCmd.Parameters.Add(new SqlParameter("@NETAMCAMOUNT", order.NextAMCAmount));

                    // When NextAMCDate equals Common.DefaultDate, the procedure is called without
                    // @NETAMCDATE at all.
                    if (order.NextAMCDate != Common.DefaultDate)
                    {
                        oCmd.Parameters.Add(new SqlParameter("@NETAMCDATE", order.NextAMCDate));
                    }
                    DB.ExecuteScalar(oCmd);
                   
                }
                catch
                {
                    returnValue = false;
                }
            }
            return returnValue;
        }

        public override bool DeletePurchaseOrderDetail(int orderID)
        {
            bool returnValue = true;
            using (DbCommand oCmd = new SqlCommand(@"USP_TDS_DeletePurchaseOrder"))
            {
                try
                {
                    oCmd.CommandType = CommandType.StoredProcedure;
                    oCmd.Parameters.Add(new SqlParameter("@ORDERID", orderID));
                    // Convert.ToBoolean turns a null scalar into false and a nonzero number into
                    // true, and any exception also yields false.
                    returnValue = Convert.ToBoolean(DB.ExecuteScalar(oCmd));
                }
                catch
                {
                    returnValue = false;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Fills only OrderID, OrderNo and TDSRate for each order of the deductee. A null reader
        /// yields an empty list, and the reader is closed before returning.
        /// </summary>
        public override List<PurchaseOrder> GetPurchaseOrderID(int deducteeID)
        {
            List<PurchaseOrder> pol = new List<PurchaseOrder>();
            var cmd = new SqlCommand
                          {CommandText = "USP_TDS_GetPurchaseOrderbyDeducteeID", CommandType = CommandType.StoredProcedure};
            cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));

            DbDataReader reader = DB.GetDataReader(cmd);
            if (reader != null)
            {
                while (reader.Read())
                {
                    pol.Add(new PurchaseOrder
                                {
                                    OrderID = Convert.ToInt32(reader["ORDERID"]),
                                    OrderNo = Convert.ToString(reader["ORDERNO"]),
                                    TDSRate = Convert.ToDouble(reader["TDSRATE"])
                                });
                }
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            return pol;
        }

        public override DataTable GetPurchaseOrderDetail(int deducteeID, DateTime fromDate, DateTime toDate)
        {
            var cmd = new SqlCommand {CommandText = "USP_TDS_GetDeducteePODetails", CommandType = CommandType.StoredProcedure};
            cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
            // A bound equal to Common.DefaultDate is not sent, so each side of the date range is
            // optional.
            if(fromDate != Common.DefaultDate)
                cmd.Parameters.Add(new SqlParameter("@FROMDATE", fromDate));
            if(toDate != Common.DefaultDate)
                cmd.Parameters.Add(new SqlParameter("@TODATE", toDate));

            // Only the first table of the returned data set is handed back.
            return DB.GetDataSet(cmd).Tables[0];
        }

        /// <summary>
        /// Each row's TOTALORDERAMOUNT fills OrderAmount and AVAILORDERAMOUNT fills
        /// AvailOrderAmount; only these and the order id and number are set.
        /// </summary>
        public override List<PurchaseOrder> GetPurchaseOrderAvailableAmount(int OrderID, int deducteeID)
        {
            List<PurchaseOrder> pol = new List<PurchaseOrder>();
            var cmd = new SqlCommand
            { CommandText = "USP_TDS_GetPurchaseOrderAvailableAmount", CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@ORDERID", OrderID));
            cmd.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));

            DbDataReader reader = DB.GetDataReader(cmd);
            if (reader != null)
            {
                while (reader.Read())
                {
                    pol.Add(new PurchaseOrder
                    {
                        OrderID = Convert.ToInt32(reader["ORDERID"]),
                        OrderNo = Convert.ToString(reader["ORDERNO"]),
                        AvailOrderAmount = Convert.ToDouble(reader["AVAILORDERAMOUNT"]),
                        OrderAmount = Convert.ToDouble(reader["TOTALORDERAMOUNT"])
                    });
                }
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            return pol;
        }

        #endregion

        #endregion
    }
}
