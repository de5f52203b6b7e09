/*
 * Implements the customer tax payment contract against SQL Server stored procedures, one procedure
 * per method. Each method builds a command with named parameters, passes it to a DB method and
 * maps the returned scalar, reader or data set. Mapping uses either the base-class helpers or the
 * two list mappers defined here. List methods close and dispose their reader inside
 * GetCustomerTaxList or GetCustomerTaxAuditList, while single-record methods dispose it through a
 * using block after mapping the first row. SaveTaxAuditTrail and DeleteCustTaxCheck take an
 * audit-trail object alongside the payment data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customer;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SQLCustomerTAXPaymnetDAO:CustomerTaxPaymentDAO
    {
        #region Data Fetch

        /// <summary>
        /// The search text, count and branch go to USP_TDS_SEARCH_CUSTOMERS, and the NAME column of
        /// the result supplies the returned strings.
        /// </summary>
        public override List<string> GetCustomers(int branchID,string prefixText,int recordCount)
        {
            var oParam = new List<SqlParameter>();
            oParam.Add(new SqlParameter("@CHARACTERS",prefixText));
            oParam.Add(new SqlParameter("@COUNT", recordCount));
            oParam.Add(new SqlParameter("@BRANCHID", branchID));
            return DB.GetSchemacolDataList("USP_TDS_SEARCH_CUSTOMERS", oParam.ToArray(), "NAME");
        }

        /// <summary>
        /// Sends every field of the payment, including TaxPaymentID, the document bytes and
        /// IsChecker, to one procedure and returns its scalar as an int; a null scalar becomes 0
        /// through Convert.ToInt32.
        /// </summary>
        public override int SaveCustomerTaxPaymentDetail(CustomerTaxPayment customertaxpayment)

        {
            int resultValue = 0;
            // The using block disposes the command once the scalar has been read.
            using (DbCommand cmd = new SqlCommand("USP_TDS_SaveCustomerPaymntDetails"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@TAXPAYMENTID", customertaxpayment.TaxPaymentID));
                cmd.Parameters.Add(new SqlParameter("@CUSTOMERID", customertaxpayment.CustomerID));
                cmd.Parameters.Add(new SqlParameter("@NAME", customertaxpayment.Name));
                cmd.Parameters.Add(new SqlParameter("@BRANCH", customertaxpayment.Branch));
                cmd.Parameters.Add(new SqlParameter("@PAN", customertaxpayment.PAN));
                cmd.Parameters.Add(new SqlParameter("@TAN", customertaxpayment.TAN));
                cmd.Parameters.Add(new SqlParameter("@STREGDNO", customertaxpayment.STRegdNO));
                cmd.Parameters.Add(new SqlParameter("@CHALLANTYPE", customertaxpayment.ChallanType));
                cmd.Parameters.Add(new SqlParameter("@TYPEOFPAYMENT", customertaxpayment.CustomerTypeOfPayment));
                cmd.Parameters.Add(new SqlParameter("@AMOUNTPAID", customertaxpayment.AmountPaid));
                cmd.Parameters.Add(new SqlParameter("@CUSTOMERPAIDDATE", customertaxpayment.CustomerPaidDate));
                cmd.Parameters.Add(new SqlParameter("@TAXREMITTEDDATE", customertaxpayment.TaxRemittedDate));
                cmd.Parameters.Add(new SqlParameter("@ACKNO", customertaxpayment.AckNo));
                cmd.Parameters.Add(new SqlParameter("@REFERENCEDOC", customertaxpayment.RefDocument));
                cmd.Parameters.Add(new SqlParameter("@CONTENTTYPE", customertaxpayment.ContentType));
                cmd.Parameters.Add(new SqlParameter("@FILENAME", customertaxpayment.Filename));
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", customertaxpayment.BranchID));
                cmd.Parameters.Add(new SqlParameter("@ISCHECKER", customertaxpayment.IsChecker));


                resultValue = System.Convert.ToInt32(DB.ExecuteScalar(cmd));
            }
            return resultValue;
        }

        public override List<CustomerPaymentType> GetPaymentType()
        {
            DbCommand oCmd = new SqlCommand("USP_TDS_GetPaymentType");
            oCmd.CommandType = CommandType.StoredProcedure;

            // The IDataReader is cast to DbDataReader for the base helper; a using statement over
            // a null reader is legal and simply skips disposal.
            IDataReader oReader = DB.GetDataReader(oCmd);
            using (oReader)
            {
                if (oReader != null)
                {
                    return GetPaymentTypeFromDataReader((DbDataReader)oReader);
                }
                // Reached only when no reader came back, so callers must expect null here as well
                // as from the helper.
                return null;
            }
        }

        /// <summary>
        /// Returns null when no reader is obtained, but an empty list when the page has no rows;
        /// GetCustomerTaxList closes the reader.
        /// </summary>
        public override List<CustomerTaxPayment> GetCustomerTaxPaymentPaged(int startRow, int pageSize, int branchID, bool isChecker)
        {
            var cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetCustomersPaged";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddRange(new[]
                                {
                                    new SqlParameter("@STARTROW", startRow),
                                    new SqlParameter("@PAGESIZE", pageSize),
                                    new SqlParameter("@BRANCHID", branchID),
                                    new SqlParameter("@ISCHECKER", isChecker),
                                });

            var reader = DB.GetDataReader(cmd);
            return reader != null ? GetCustomerTaxList(reader) : null;
        }

        /// <summary>
        /// Returns the whole DataSet from the summary procedure for branchID without mapping, so
        /// callers read its tables and columns by name.
        /// </summary>
        public override DataSet LoadCustomerTaxSummary(int branchID)
        {
            var cmd = new SqlCommand
            {
                CommandText = @"USP_TDS_GetTaxSummaryDetails",
                CommandType = CommandType.StoredProcedure,
            };

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            return DB.GetDataSet(cmd);
        }

        public override CustomerTaxPayment GetCustomerTax(int taxpaymentID)
        {
            DbCommand oCmd = new SqlCommand("USP_TDS_GetCustomersTaxDetailOnTAXPAYMENTID");
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.Parameters.Add(new SqlParameter("@TAXPAYMENTID", taxpaymentID));

            IDataReader oReader = DB.GetDataReader(oCmd);
            using (oReader)
            {
                // Maps only the first row. When the procedure returns none, or no reader comes
                // back, the result is null. Because the return sits inside the using block, the
                // reader is disposed only after mapping finishes.
                if (oReader != null && oReader.Read())
                {
                    return GetCustomerTaxDetailPagedFromReader((DbDataReader)oReader);
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the procedure's scalar as an int, and a null scalar gives 0.
        /// </summary>
        public override int DeleteCustomerTaxDetail(int taxpaymentID)
        {
            int resultValue = 0;
            using (DbCommand cmd = new SqlCommand("USP_TDS_DeleteCustomerTaxDetail"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@TAXPAYMENTID", taxpaymentID));

                resultValue = System.Convert.ToInt32(DB.ExecuteScalar(cmd));
            }

            return resultValue;
        }

        /// <summary>
        /// Same pattern as GetCustomerTax but with the lighter mapper, so only the id, content
        /// type, file name and document bytes are filled.
        /// </summary>
        public override CustomerTaxPayment GetCustomerTaxUploadFile(int taxpaymentID)
        {
            DbCommand oCmd = new SqlCommand("USP_TDS_GetTaxUploadFileDetailOnTAXPAYMENTID");
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.Parameters.Add(new SqlParameter("@TAXPAYMENTID", taxpaymentID));

            IDataReader oReader = DB.GetDataReader(oCmd);
            using (oReader)
            {
                if (oReader != null && oReader.Read())
                {
                    return GetCustomerTaxUploadFileDetailPagedFromReader((DbDataReader)oReader);
                }
                return null;
            }
        }

        /// <summary>
        /// Pass the same branchId and isChecker as GetCustomerTaxPaymentPaged so the count
        /// describes the same set of rows that is paged.
        /// </summary>
        public override int GetCustomersTaxCount(int branchId, bool isChecker)
        {
            DbCommand oCmd = new SqlCommand("USP_TDS_GetCustTaxsPagedCount");
            oCmd.CommandType = CommandType.StoredProcedure;
            oCmd.Parameters.Add(new SqlParameter("@BRANCHID",branchId));
            oCmd.Parameters.Add(new SqlParameter("@ISCHECKER", isChecker));
            return System.Convert.ToInt32(DB.ExecuteScalar(oCmd));
        }

        public override bool SaveTaxAuditTrail(CustomerTaxPaymentAuditTrail taxAudit)
        {
            bool returnvalue = false;
            using (DbCommand cmd = new SqlCommand("USP_TDS_CUSTTAXAUDIT_SAVE"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@TRANSID", taxAudit.TransactionID));
                cmd.Parameters.Add(new SqlParameter("@CUSTTAXPAYMENTID", taxAudit.CustomerTaxPaymentID));
                cmd.Parameters.Add(new SqlParameter("@CUSTOMERID", taxAudit.CustomerId));
                cmd.Parameters.Add(new SqlParameter("@ACTIONID", taxAudit.ActionId));
                cmd.Parameters.Add(new SqlParameter("@CUSTOMERNAME", taxAudit.Name));
                cmd.Parameters.Add(new SqlParameter("@BRANCH", taxAudit.Branch));
                cmd.Parameters.Add(new SqlParameter("@PAN", taxAudit.Pan));
                cmd.Parameters.Add(new SqlParameter("@TAN", taxAudit.Tan));
                cmd.Parameters.Add(new SqlParameter("@STREGDNO", taxAudit.StaxReg));
                cmd.Parameters.Add(new SqlParameter("@CHALLANTYPE", taxAudit.Challan));
                cmd.Parameters.Add(new SqlParameter("@TYPEOFPAYMENT", taxAudit.TypeOfPayment));
                cmd.Parameters.Add(new SqlParameter("@AMOUNTPAID", taxAudit.AmountPaid));
                cmd.Parameters.Add(new SqlParameter("@CUSTOMERPAIDDATE", taxAudit.PaidDate));
                cmd.Parameters.Add(new SqlParameter("@TAXREMITTEDDATE", taxAudit.RemittedDate));
                cmd.Parameters.Add(new SqlParameter("@ACKNO", taxAudit.AckNo));
                cmd.Parameters.Add(new SqlParameter("@REFERENCEDOC", taxAudit.RefDocument));
                cmd.Parameters.Add(new SqlParameter("@CONTENTTYPE", taxAudit.ContentType));
                cmd.Parameters.Add(new SqlParameter("@FILENAME", taxAudit.Filename));
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", taxAudit.BranchID));
                // Any non-null scalar counts as success, including DBNull.Value, so true means
                // only that the procedure returned something. Unlike SaveCustomerTaxPaymentDetail,
                // no IsChecker value is sent.
                returnvalue = DB.ExecuteScalar(cmd) != null;
            }
            return returnvalue;
        }

        /// <summary>
        /// Sends the payment id together with the transaction, customer and checker details from
        /// cttrail in one call, and returns the scalar as an int (0 for a null scalar).
        /// </summary>
        public override int DeleteCustTaxCheck(int taxID, CustomerTaxPaymentAuditTrail cttrail)
        {
            int resultValue = 0;
            using (DbCommand cmd = new SqlCommand("USP_TDS_DELETECUSTTAXCHECK"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@TAXPAYMENTID", taxID));
                cmd.Parameters.Add(new SqlParameter("@TRANSID", cttrail.TransactionID));
                cmd.Parameters.Add(new SqlParameter("@CUSTOMERID", cttrail.CustomerId));
                // IsChecker is sent as its ToString() text rather than as its own type, so the
                // procedure receives a string.
                cmd.Parameters.Add(new SqlParameter("@ISCHECKER", cttrail.IsChecker.ToString()));
                cmd.Parameters.Add(new SqlParameter("@CHECKERID", cttrail.CheckerId));

                resultValue = System.Convert.ToInt32(DB.ExecuteScalar(cmd));
            }
            return resultValue;
        }

        public override List<CustomerTaxPayment> GetCustomerTaxAuditDetails(int taxpaymentID)
        {
            var cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GETCUSTTAXAUDIT";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@CUSTTAXPAID", taxpaymentID));
            // The reader goes straight to GetCustomerTaxAuditList, so a null reader gives an empty
            // list here, unlike GetCustomerTaxPaymentPaged, which returns null; the id travels as
            // @CUSTTAXPAID.
            return GetCustomerTaxAuditList(DB.GetDataReader(cmd));
        }

        /// <summary>
        /// Reads every row, then closes and disposes the reader, so the caller must not use that
        /// reader afterwards. REFERENCEDOC is not read, so RefDocument keeps its default.
        /// </summary>
        public List<CustomerTaxPayment> GetCustomerTaxList(DbDataReader reader)
        {
            List<CustomerTaxPayment> customer = new List<CustomerTaxPayment>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    // Integer, double and date columns go through System.Convert, which throws on
                    // DBNull, so the procedure must fill them in every row. AmountPaidInformation
                    // holds the same AMOUNTPAID value as text, produced by Common.ConvertToString
                    // from the converted double.
                    customer.Add(new CustomerTaxPayment()
                    {
                        TaxPaymentID=System.Convert.ToInt32(reader["TAXPAYMENTID"]),
                        CustomerID=System.Convert.ToInt32(reader["CUSTOMERID"]),
                        ChallanType = System.Convert.ToInt32(reader["CHALLANTYPE"]),
                        Name = System.Convert.ToString(reader["NAME"]),
                        Branch = System.Convert.ToString(reader["BRANCH"]),
                        PAN=((reader["PAN"])==null)? "": (System.Convert.ToString(reader["PAN"])),
                        TAN=((reader["TAN"])==null)? "": (System.Convert.ToString(reader["TAN"])),
                        STRegdNO=((reader["STREGDNO"])==null)? "": (System.Convert.ToString(reader["STREGDNO"])),
                        CustomerTypeOfPayment=System.Convert.ToInt32(reader["TYPEOFPAYMENT"]),
                        AmountPaid=System.Convert.ToDouble(reader["AMOUNTPAID"]),
                        AmountPaidInformation=Common.ConvertToString(System.Convert.ToDouble(reader["AMOUNTPAID"])),
                        CustomerPaidDate = System.Convert.ToDateTime(reader["CUSTOMERPAIDDATE"]),
                        TaxRemittedDate = System.Convert.ToDateTime(reader["TAXREMITTEDDATE"]),
                        AckNo = ((reader["ACKNO"]) == null) ? "" : (System.Convert.ToString(reader["ACKNO"])),
                        ContentType = System.Convert.ToInt32(reader["CONTENTTYPE"]),
                        Filename = System.Convert.ToString(reader["FILENAME"]),
                    });
                }
            }
            // Runs even when no rows were read, so the reader is released on every path that
            // returns normally.
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            return customer;
        }

        /// <summary>
        /// Same mapping as GetCustomerTaxList plus the document bytes; an audit row with no
        /// REFERENCEDOC gets a null document.
        /// </summary>
        public List<CustomerTaxPayment> GetCustomerTaxAuditList(DbDataReader reader)
        {
            var customer = new List<CustomerTaxPayment>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    // RefDocument is the only field checked against DBNull.Value; the other
                    // columns follow the same rules as in GetCustomerTaxList.
                    customer.Add(new CustomerTaxPayment()
                                     {
                                         TaxPaymentID =System.Convert.ToInt32(reader["TAXPAYMENTID"]),
                                         CustomerID = System.Convert.ToInt32(reader["CUSTOMERID"]),
                                         ChallanType = System.Convert.ToInt32(reader["CHALLANTYPE"]),
                                         Name = System.Convert.ToString(reader["NAME"]),
                                         Branch = System.Convert.ToString(reader["BRANCH"]),
                                         PAN = ((reader["PAN"]) == null) ? "" : (System.Convert.ToString(reader["PAN"])),
                                         TAN = ((reader["TAN"]) == null) ? "" : (System.Convert.ToString(reader["TAN"])),
                                         STRegdNO = ((reader["STREGDNO"]) == null) ? "" : (System.Convert.ToString(reader["STREGDNO"])),
                                         CustomerTypeOfPayment = System.Convert.ToInt32(reader["TYPEOFPAYMENT"]),
                                         AmountPaid = System.Convert.ToDouble(reader["AMOUNTPAID"]),
                                         AmountPaidInformation = Common.ConvertToString(System.Convert.ToDouble(reader["AMOUNTPAID"])),
                                         CustomerPaidDate = System.Convert.ToDateTime(reader["CUSTOMERPAIDDATE"]),
                                         TaxRemittedDate = System.Convert.ToDateTime(reader["TAXREMITTEDDATE"]),
                                         AckNo = ((reader["ACKNO"]) == null) ? "" : (System.Convert.ToString(reader["ACKNO"])),
                                         RefDocument = reader["REFERENCEDOC"] == DBNull.Value ? null : (byte[])reader["REFERENCEDOC"],
                                         ContentType = System.Convert.ToInt32(reader["CONTENTTYPE"]),
                                         Filename = System.Convert.ToString(reader["FILENAME"]),
                                     });
                }
            }
            // Closing the reader here is why GetCustomerTaxAuditDetails needs no using block of
            // its own.
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            return customer;
        }
        #endregion

    }
}
