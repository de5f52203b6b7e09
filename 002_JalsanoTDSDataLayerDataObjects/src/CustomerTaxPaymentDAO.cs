/*
 * Defines the storage contract for customer tax payments and the row-to-object mapping that its
 * implementations share. Subclasses supply each abstract query or command and call the protected
 * helpers on readers they obtain, so the column names read here must match what their procedures
 * return. GetPaymentTypeFromDataReader walks a whole result set. The two single-record mappers
 * read only the row the reader already sits on, so the caller must call Read() first and decides
 * when the reader is closed.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customer;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    public abstract class CustomerTaxPaymentDAO
    {
        #region GET

        /// <summary>
        /// recordCount is passed through as the requested number of names, and the search is
        /// limited to branchID.
        /// </summary>
        public abstract List<string> GetCustomers(int branchID,string prefixText,int recordCount);

        public abstract int SaveCustomerTaxPaymentDetail(CustomerTaxPayment customertaxpayment);

        public abstract List<CustomerPaymentType> GetPaymentType();

        /// <summary>
        /// startRow and pageSize select one page; GetCustomersTaxCount takes the same branch and
        /// isChecker filter, so a pager must pass identical values to both for the page count to
        /// match the rows.
        /// </summary>
        public abstract List<CustomerTaxPayment> GetCustomerTaxPaymentPaged(int startRow, int pageSize, int branchID, bool isChecker);

        public abstract CustomerTaxPayment GetCustomerTax(int taxpaymentID);

        public abstract int DeleteCustomerTaxDetail(int taxpaymentID);

        public abstract CustomerTaxPayment GetCustomerTaxUploadFile(int taxpaymentID);

        public abstract int GetCustomersTaxCount(int branchId, bool isChecker);

        public abstract bool SaveTaxAuditTrail(CustomerTaxPaymentAuditTrail taxAudit);

        /// <summary>
        /// Takes both the record id and an audit-trail object, so the delete check and its audit
        /// details reach storage in one call.
        /// </summary>
        public abstract int DeleteCustTaxCheck(int taxID, CustomerTaxPaymentAuditTrail cttrail);

        public abstract List<CustomerTaxPayment> GetCustomerTaxAuditDetails(int taxpaymentID);

        public abstract DataSet LoadCustomerTaxSummary(int branchID);

        #endregion

        #region Helper

        protected List<CustomerPaymentType> GetPaymentTypeFromDataReader(DbDataReader reader)
        {
            // Stays null when the reader is null, so callers get null in that case; a reader with
            // no rows yields an empty list instead.
            List<CustomerPaymentType> oPaymentTypelist = null;
            if (reader != null)
            {
                oPaymentTypelist = new List<CustomerPaymentType>();
                // Consumes every remaining row and leaves the reader exhausted but open, so the
                // caller still has to dispose it.
                while (reader.Read())
                {
                    // PAYMENTTYPEID and ISCHALLANTYPE go through System.Convert.ToInt32, which
                    // throws on DBNull, so both columns must be filled in every row.
                    oPaymentTypelist.Add(new CustomerPaymentType()
                                             {
                                                 CustomerPaymentID = System.Convert.ToInt32(reader["PAYMENTTYPEID"]),
                                                 PaymentCategory = reader["PAYMENTCATEGORY"].ToString(),
                                                 IsChallanType = System.Convert.ToInt32(reader["ISCHALLANTYPE"]),
                                             });
                }
            }
            return oPaymentTypelist;
        }

        /// <summary>
        /// Maps only the current row and never calls Read(), so the caller must position the reader
        /// first, as GetCustomerTax does after a successful Read().
        /// </summary>
        protected CustomerTaxPayment GetCustomerTaxDetailPagedFromReader(DbDataReader reader)
        {
            // Only TAXPAYMENTID uses System.Convert, and REFERENCEDOC is cast straight to byte[],
            // so both need a value in the row; the other columns go through the Common helpers.
            var oCustTax = new CustomerTaxPayment
                               {
                                   TaxPaymentID = System.Convert.ToInt32(reader["TAXPAYMENTID"]),
                                   CustomerID = Common.ConvertToInt(reader["CUSTOMERID"]),
                                   Name = Common.ConvertToString(reader["NAME"]),
                                   PAN = Common.ConvertToString(reader["PAN"]),
                                   TAN = Common.ConvertToString(reader["TAN"]),
                                   STRegdNO = Common.ConvertToString(reader["STREGDNO"]),
                                   ChallanType = Common.ConvertToInt(reader["CHALLANTYPE"]), 
                                   CustomerTypeOfPayment = Common.ConvertToInt(reader["TYPEOFPAYMENT"]),
                                   AmountPaid = Common.ConvertToDouble(reader["AMOUNTPAID"]),
                                   CustomerPaidDate = Common.ConvertToDateTime(reader["CUSTOMERPAIDDATE"]),
                                   TaxRemittedDate = Common.ConvertToDateTime(reader["TAXREMITTEDDATE"]),
                                   AckNo = Common.ConvertToString(reader["ACKNO"]),
                                   RefDocument = (byte[])reader["REFERENCEDOC"],
                                   ContentType = Common.ConvertToInt(reader["CONTENTTYPE"]),
                                   Filename = Common.ConvertToString(reader["FILENAME"]),
                               };
            return oCustTax;
        }

        /// <summary>
        /// Lighter mapping for fetching the stored document: only the id, content type, file name
        /// and document bytes are filled, and the other properties keep their defaults.
        /// </summary>
        protected CustomerTaxPayment GetCustomerTaxUploadFileDetailPagedFromReader(DbDataReader reader)
        {
            var oCustTax = new CustomerTaxPayment
                               {
                                   TaxPaymentID = System.Convert.ToInt32(reader["TAXPAYMENTID"]),
                                   ContentType = Common.ConvertToInt(reader["CONTENTTYPE"]),
                                   RefDocument = (byte[])reader["REFERENCEDOC"],
                                   Filename = Common.ConvertToString(reader["FILENAME"]),
                               };
            return oCustTax;
        }

        #endregion
    }
}
