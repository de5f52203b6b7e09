/*
 * Reads and writes direct-tax customer masters, their tax payments and the audit trails of both.
 * Derived classes implement the abstract queries and saves against a data store. The concrete
 * helpers here turn an open DbDataReader into business objects. Each helper moves the reader
 * forward with Read() and looks up columns by name, so the reader must expose every column a
 * helper names. List helpers build one object per row, while the single-result helpers keep
 * whatever the last row held. No helper closes or disposes the reader, so the caller that opened
 * it owns its lifetime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customer;
using Jalsano.Framework;
using System.Data.SqlTypes;
namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Holds no fields, so every helper depends only on the reader passed in and can be shared by
    /// any derived implementation.
    /// </summary>
    public abstract class DirectTaxDAO
    {
        #region Abstract methods

        /// <summary>
        /// Returns an int rather than the saved object, so a caller must learn from the
        /// implementation what the number means before using it as a key.
        /// </summary>
        public abstract int SaveDTaxCustomerDetail(CustomerDTaxMaster customer);

        public abstract bool SaveDTaxCustomerAudit(CustomerDTaxAudit audit);


        /// <summary>
        /// Takes the same filter set as GetCustomersCount, apart from the paging arguments, so a
        /// grid can fetch one page here and the total there with identical filter values.
        /// </summary>
        public abstract List<CustomerDTaxMaster> GetCustomerDTaxPaged(CustomerDTaxMaster customerMaster,
            int pageIndex, int pageSize, int branchID, bool isChecker, int status, int userID, bool showApproved);

        public abstract int GetIsDuplicatePANTAN(string PAN, string TAN, int dtaxID);

        /// <summary>
        /// Pairs with GetCustomerDTaxPaged; giving both the same filters keeps the reported total
        /// consistent with the pages returned.
        /// </summary>
        public abstract int GetCustomersCount(CustomerDTaxMaster customerMaster, int branchID, bool isChecker,
            int status, int userID, bool showApproved);

        /// <summary>
        /// Takes the date range as strings, whereas GetDTaxDailyTransactionsBranchWise takes
        /// DateTime values, so any parsing or format rule lives in the implementation.
        /// </summary>
        public abstract DataSet GetDTaxMasterData(string fromDate, string toDate, bool isExcel);

        public abstract bool CheckApproval(int dTaxAuditID);

        public abstract int GetIsDuplicateCustomerID(string customerID, int dtaxID);

        public abstract DataSet GetDTaxDailyTransactions(string fromDate, string toDate, bool isToBeApproved);

        public abstract List<string> GetDirectTaxCustomer(string customerID, int branchID);

        public abstract int SaveCustomerDTaxPayment(CustomerDTaxPayment payment);

        public abstract int SaveCustomerDTaxPayAudit(CustomerDTaxPayAudit audit, bool isChecker);

        /// <summary>
        /// Paged counterpart of GetNumberOfPaymentsMade, sharing its branch, checker and user
        /// filters.
        /// </summary>
        public abstract List<CustomerDTaxPayment> GetCustomerDTaxPayDetailsPaged(CustomerDTaxPayment customerPayment, int pageIndex,
            int pageSize, int branchID, bool isChecker, int userID);

        public abstract int GetNumberOfPaymentsMade(CustomerDTaxPayment customerPayment, int branchID, bool isChecker, int userID);

        public abstract List<TaxSections> GetDTaxSections();

        public abstract DataTable GetDTaxPayData(string fromDate, string toDate, int branchID, int formType);

        
        /// <summary>
        /// Returns a DataTable keyed by the same six identifiers that GetCustomerDtaxFile takes, so
        /// a report and its attached file can be fetched with one argument set.
        /// </summary>
        public abstract DataTable GetDTaxPayReport(int branchID, string customerID, int challanType, int dTaxPayID, int dTaxID, int dTaxPayAuditID);

        public abstract CustomerDTaxPayment GetCustomerDTaxPayDetails(int branchID, string customerID, int payAuditID, int custDtaxID);

        public abstract CustomerDTaxPayment GetCustomerDtaxFile(int branchID, string customerID, int challanType,
            int dTaxPayID, int dTaxID, int dTaxPayAuditID);

        public abstract CustomerDTaxMaster GetCustomerDTaxMasterDetails(int branchID, string customerID, int dTaxAuditID);

        public abstract bool UserISAssigned(int userID);

        /// <summary>
        /// Pairs with GetCustomerDTaxAuditCount, but the name and customer ID arguments come in the
        /// opposite order there, so a caller passing them by position must swap them.
        /// </summary>
        public abstract List<CustomerDTaxPayment> GetCustomerAuditListPaged(int pageIndex,
            int pageSize, bool isMaster, int auditID, string Name, string customerID, int challanType);

        /// <summary>
        /// The text filters here run customerID then name, the reverse of
        /// GetCustomerAuditListPaged.
        /// </summary>
        public abstract int GetCustomerDTaxAuditCount(bool isMaster, int auditID, string customerID,string name,int challanType);
        public abstract int GetIsDuplicateFinacleTransID(int dtaxPayID, string FinacleTransID, DateTime transDate);

        public abstract DataSet GetDTaxDailyTransactionsBranchWise(DateTime fromDate, DateTime toDate, int branchID);

        #endregion


        /// <summary>
        /// Builds one master per row, each carrying its own audit record from the same row, so the
        /// query must return master and audit columns together. A null reader gives an empty list,
        /// never null.
        /// </summary>
        public List<CustomerDTaxMaster> GetCustomersList(DbDataReader reader)
        {
            List<CustomerDTaxMaster> customerMasterList = new List<CustomerDTaxMaster>();

            CustomerDTaxMaster customerMaster = null;
            CustomerDTaxAudit customerMasterAudit = null;
            if (reader != null)
            {
                while (reader.Read())
                {
                    customerMaster = new CustomerDTaxMaster();
                    customerMasterAudit = new CustomerDTaxAudit();

                    customerMaster.dTaxID = Common.ConvertToInt(reader["DTAXID"]);
                    customerMaster.PAN = reader["PAN"].ToString();
                    customerMaster.TAN = reader["TAN"].ToString();
                    customerMaster.Name = reader["NAME"].ToString();
                    customerMaster.City = reader["CITY"].ToString();
                    customerMaster.PinCode = reader["PINCODE"].ToString();
                    customerMaster.StateID = Common.ConvertToInt(reader["STATEID"]);
                    customerMaster.Address1 = reader["ADDRESS1"].ToString();
                    customerMaster.Address2 = reader["ADDRESS2"].ToString();
                    customerMaster.Address3 = reader["ADDRESS3"].ToString();
                    customerMaster.Address4 = reader["ADDRESS4"].ToString();
                    customerMaster.CustomerID = reader["CUSTOMERID"].ToString();
                    customerMaster.EmailID = reader["EMAILID"].ToString();
                    customerMaster.PhoneNumber = reader["PHONENUMBER"].ToString();
                    // Text columns are read with ToString(), so a database NULL becomes an empty
                    // string rather than a null reference.
                    customerMaster.BranchCode = reader["BRANCHCODE"].ToString(); 

                    customerMasterAudit.dTaxAuditID = Common.ConvertToInt(reader["DTAXAUDITID"]);
                    customerMasterAudit.Remarks = reader["REMARKS"].ToString();
                    customerMasterAudit.isDeleted = Common.ConvertToBoolean(reader["ISDELETED"]);
                    customerMasterAudit.UserName = reader["USERNAME"].ToString();
                    customerMasterAudit.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
                    // Unboxing requires STATUS to arrive as the enum's underlying integer type and
                    // not as DBNull; any other boxed type throws InvalidCastException.
                    customerMasterAudit.Status = (TransactionStatus)reader["STATUS"];

                    customerMaster.customerDTaxAudit = customerMasterAudit;

                    customerMasterList.Add(customerMaster);

                    // Clearing the locals leaves the added entry untouched. Fresh instances are
                    // created at the top of each pass, so no two entries share a master or an
                    // audit object.
                    customerMaster = null;
                    customerMasterAudit = null;
                }
            }
            return customerMasterList;
        }

        /// <summary>
        /// Reads a single NOOFITEMS value; if several rows come back the last one wins. For
        /// example, rows holding 5 then 7 give 7, and no rows, or a null reader, give 0.
        /// </summary>
        public int ItemsCount(DbDataReader reader)
        {
            int itemCount = 0;
            if (reader != null)
            {
                while (reader.Read())
                {
                    itemCount = Common.ConvertToInt(reader["NOOFITEMS"]);
                }
            }
            return itemCount;

        }

        /// <summary>
        /// Produces one JSON string per row for autocomplete use, each pairing a display text with
        /// a compound key.
        /// </summary>
        public List<string> GetCustomerArray(DbDataReader reader)
        {
            List<string> customerList = new List<string>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    // A row with CUSTOMERID "C01", NAME "Alpha", DTAXID 12, PAN "P1", TAN "T1" and
                    // BRANCHCODE "B9" yields {"First":"C01-Alpha","Second":"12-P1-T1-B9"}, the key
                    // parts always in that order.
                    customerList.Add(AutoCompleteItem(reader["CUSTOMERID"].ToString() + "-" + reader["NAME"].ToString(), reader["DTAXID"].ToString() +"-"+ reader["PAN"].ToString()+"-"+ reader["TAN"].ToString()+"-"+ reader["BRANCHCODE"].ToString() ));
                }
            }

            return customerList;
        }

        /// <summary>
        /// The doubled braces are the literal { and } of the string.Format pattern. The values are
        /// escaped as JSON string content before they are inserted.
        /// </summary>
        private string AutoCompleteItem(string value, string id)
        {
            return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));
        }

        /// <summary>
        /// Maps each row to a payment with its payment audit and a reduced master holding only
        /// name, PAN, TAN and customer ID. A null reader gives an empty list.
        /// </summary>
        public List<CustomerDTaxPayment> GetCustomersPaymentList(DbDataReader reader)
        {
            List<CustomerDTaxPayment> customerPaymentList = new List<CustomerDTaxPayment>();

            CustomerDTaxPayment payment= null;
            CustomerDTaxPayAudit paymentAudit = null;
            CustomerDTaxMaster customerMaster = null;
            if (reader != null)
            {
                while (reader.Read())
                {
                    payment = new CustomerDTaxPayment();
                    paymentAudit = new CustomerDTaxPayAudit();
                    customerMaster = new CustomerDTaxMaster();

                    payment.DTaxPayID = Common.ConvertToInt(reader["DTAXPAYID"]);
                    payment.ChallanType = Common.ConvertToInt(reader["CHALLANTYPE"]);
                    payment.TaxApplicable = Common.ConvertToInt(reader["TAXAPPLICABLE"]);
                    payment.PaymentType = Common.ConvertToInt(reader["PAYMENTTYPE"]);
                    payment.DTaxID = Common.ConvertToInt(reader["DTAXID"]);
                    payment.NatureOFPay = Common.ConvertToInt(reader["NATOFPAY"]);
                    payment.IncomeTax = Common.ConvertToDecimal(reader["INCOMETAX"]);
                    payment.Surcharge = Common.ConvertToDecimal(reader["SURCHARGE"]);
                    payment.Cess = Common.ConvertToDecimal(reader["EDUCESS"]);
                    payment.Interest = Common.ConvertToDecimal(reader["INTEREST"]);
                    payment.Penalty = Common.ConvertToDecimal(reader["PENALTY"]);
                    payment.Others = Common.ConvertToDecimal(reader["OTHERS"]);
                    payment.LateFee = Common.ConvertToDecimal(reader["LATEFEE"]);
                    payment.CharRefNO = reader["CHAREFNO"].ToString();
                    payment.BankRefNO = reader["BANKREFNO"].ToString();
                    payment.AssessmentYear = reader["ASSESSMENTYEAR"].ToString();

                    // Casting DBNull to byte[] would throw, so the document is read only when
                    // present. Content type and file name are read only alongside it and otherwise
                    // keep the new object's defaults.
                    if (reader["REFERENCEDOC"] != DBNull.Value)
                    {
                        payment.ReferenceDoc = (byte[])reader["REFERENCEDOC"];
                        payment.ContentType = Common.ConvertToInt(reader["CONTENTTYPE"]);
                        payment.FileName = Common.ConvertToString(reader["FILENAME"]);
                    }

                    payment.FinacleTransID = reader["FINACLETRANSID"].ToString();
                    // The transaction date is stored on the payment's lowercase date member, which
                    // GetCustomerPayment fills the same way.
                    payment.date = Common.ConvertToDateTime(reader["TRANSDATE"]);
                    

                    paymentAudit.DTaxPayAuditID = Common.ConvertToInt(reader["DTAXPAYAUDITID"]);
                    paymentAudit.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
                    // The payment ID is copied into both the payment and its audit from the same
                    // column, so the two always agree.
                    paymentAudit.DTaxPayID = Common.ConvertToInt(reader["DTAXPAYID"]);
                    paymentAudit.Status = (TransactionStatus) reader["STATUS"] ;
                    paymentAudit.isDeleted = Common.ConvertToBoolean(reader["ISDELETED"]);
                    paymentAudit.UserName =reader["USERNAME"].ToString();
                    // BRANCH feeds CreatedBranch on the audit and not any field of the master.
                    paymentAudit.CreatedBranch = reader["BRANCH"].ToString();

                    payment.audit = paymentAudit;

                    customerMaster.Name = reader["NAME"].ToString();
                    customerMaster.PAN = reader["PAN"].ToString();
                    customerMaster.TAN = reader["TAN"].ToString();
                    customerMaster.CustomerID = reader["CUSTOMERID"].ToString();

                    payment.CustomerMaster = customerMaster;


                    customerPaymentList.Add(payment);
                    payment = null;
                    paymentAudit = null;
                }
            }


            return customerPaymentList;
        }

        /// <summary>
        /// Uses the same mapping as GetCustomersPaymentList, but each row overwrites the previous
        /// result, so the last row is returned. No rows, or a null reader, return null.
        /// </summary>
        public CustomerDTaxPayment GetCustomerPayment(DbDataReader reader)
        {
            CustomerDTaxPayment payment=null;
            CustomerDTaxPayAudit paymentAudit=null;
            CustomerDTaxMaster customerMaster=null;
            if (reader != null)
            {
                while (reader.Read())
                {
                    payment = new CustomerDTaxPayment();
                    paymentAudit = new CustomerDTaxPayAudit();
                    customerMaster=new CustomerDTaxMaster();

                    payment.DTaxPayID = Common.ConvertToInt(reader["DTAXPAYID"]);
                    payment.ChallanType = Common.ConvertToInt(reader["CHALLANTYPE"]);
                    payment.TaxApplicable= Common.ConvertToInt(reader["TAXAPPLICABLE"]);
                    payment.PaymentType = Common.ConvertToInt(reader["PAYMENTTYPE"]);
                    payment.DTaxID = Common.ConvertToInt(reader["DTAXID"]);
                    payment.NatureOFPay = Common.ConvertToInt(reader["NATOFPAY"]);
                    payment.IncomeTax =Common.ConvertToDecimal(reader["INCOMETAX"]);
                    payment.Surcharge=Common.ConvertToDecimal(reader["SURCHARGE"]);
                    payment.Cess=Common.ConvertToDecimal(reader["EDUCESS"]);
                    payment.Interest=Common.ConvertToDecimal(reader["INTEREST"]);
                    payment.Penalty=Common.ConvertToDecimal(reader["PENALTY"]);
                    payment.Others=Common.ConvertToDecimal(reader["OTHERS"]);
                    payment.LateFee=Common.ConvertToDecimal(reader["LATEFEE"]);
                    payment.CharRefNO = reader["CHAREFNO"].ToString();
                    // Unlike GetCustomersPaymentList, this mapper never reads ASSESSMENTYEAR, so
                    // AssessmentYear stays at its default here.
                    payment.BankRefNO = reader["BANKREFNO"].ToString();


                    if (reader["REFERENCEDOC"] != DBNull.Value)
                    {
                        payment.ReferenceDoc = (byte[])reader["REFERENCEDOC"];
                        payment.ContentType = Common.ConvertToInt(reader["CONTENTTYPE"]);
                        payment.FileName = Common.ConvertToString(reader["FILENAME"]);
                    }

                    payment.FinacleTransID = reader["FINACLETRANSID"].ToString();
                    payment.date= Common.ConvertToDateTime(reader["TRANSDATE"]);

                    paymentAudit.DTaxPayAuditID = Common.ConvertToInt(reader["DTAXPAYAUDITID"]);
                    paymentAudit.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
                    paymentAudit.DTaxPayID= Common.ConvertToInt(reader["DTAXPAYID"]);
                    paymentAudit.Status = (TransactionStatus)reader["STATUS"];
                    paymentAudit.isDeleted = Common.ConvertToBoolean(reader["ISDELETED"]);
                    paymentAudit.UserName = reader["USERNAME"].ToString();
                    paymentAudit.CreatedBranch = reader["BRANCH"].ToString();
                    // CUSTBRANCH and LASTEDITUSER are read only by this payment mapper, so its
                    // query must supply both besides the columns the list mapper needs.
                    paymentAudit.CustCreatedBranch = reader["CUSTBRANCH"].ToString();

                    payment.audit = paymentAudit;

                    customerMaster.Name = reader["NAME"].ToString();
                    customerMaster.PAN = reader["PAN"].ToString();
                    customerMaster.TAN = reader["TAN"].ToString();
                    customerMaster.CustomerID = reader["CUSTOMERID"].ToString();
                    customerMaster.LastEditUser = reader["LASTEDITUSER"].ToString();
                    
                    payment.CustomerMaster = customerMaster;
                   
                }
            }

            return payment;
        }

        /// <summary>
        /// Maps each row to a tax section with its name, tax name, description and form type. A
        /// null reader gives an empty list.
        /// </summary>
        public List<TaxSections> GetTaxSectionDetailFromReader(DbDataReader reader)
        {
            List<TaxSections> sectionList = new List<TaxSections>();
            TaxSections section = new TaxSections();
            if (reader != null)
            {
                while (reader.Read())
                {
                    section = new TaxSections();
                    section.SectionId = Common.ConvertToInt(reader["SECTIONID"]);
                    section.SectionName = Convert.ToString(reader["SECTIONNAME"]);
                    section.TaxName = Convert.ToString(reader["TAXNAME"]);
                    section.Description= Convert.ToString(reader["DESCRIPTION"]);
                    // Convert.ToInt16 accepts a short, an int or a numeric string, but a value
                    // outside the Int16 range throws OverflowException. The enum cast does not
                    // check that the number is a defined FormType member.
                    section.FormType = (FormType)Convert.ToInt16(reader["FORMID"]);

                    sectionList.Add(section);
                    section = null;
                }
            }
            return sectionList;
        }

        /// <summary>
        /// Reads RETVAL with Convert.ToBoolean, which treats any nonzero number as true and parses
        /// "True" or "False" text. The last row wins, and no rows give false.
        /// </summary>
        public bool GetApporval(DbDataReader reader)
        {
            bool isChecker = false;
            if (reader != null)
            {
                while (reader.Read())
                {
                    isChecker = Convert.ToBoolean(reader["RETVAL"]);
                }
            }
            return isChecker;
        }

        /// <summary>
        /// Always returns a master object, even for a null or empty reader, with an audit attached
        /// after the loop. A missing record therefore shows up only as default field values, not as
        /// null.
        /// </summary>
        public CustomerDTaxMaster GetCustomerMaster(DbDataReader reader)
        {
            CustomerDTaxMaster customerMaster = new CustomerDTaxMaster();
            CustomerDTaxAudit customerMasterAudit = new CustomerDTaxAudit();
            if (reader != null)
            {
                while (reader.Read())
                {
                    // Fields are overwritten on every pass, so with several rows the master and
                    // its audit reflect the last row only.
                    customerMaster.dTaxID = Common.ConvertToInt(reader["DTAXID"]);
                    customerMaster.PAN = reader["PAN"].ToString();
                    customerMaster.TAN = reader["TAN"].ToString();
                    customerMaster.Name = reader["NAME"].ToString();
                    customerMaster.City = reader["CITY"].ToString();
                    customerMaster.PinCode = reader["PINCODE"].ToString();
                    customerMaster.StateID = Common.ConvertToInt(reader["STATEID"]);
                    customerMaster.Address1 = reader["ADDRESS1"].ToString();
                    customerMaster.Address2 = reader["ADDRESS2"].ToString();
                    customerMaster.Address3 = reader["ADDRESS3"].ToString();
                    customerMaster.Address4 = reader["ADDRESS4"].ToString();
                    customerMaster.EmailID = reader["EMAILID"].ToString();
                    customerMaster.PhoneNumber = reader["PHONENUMBER"].ToString();
                    customerMaster.CustomerID = reader["CUSTOMERID"].ToString();
                    customerMaster.LastEditUser = reader["LASTEDITUSER"].ToString();
                    
                    customerMasterAudit.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
                    customerMasterAudit.dTaxAuditID = Common.ConvertToInt(reader["DTAXAUDITID"]);
                    customerMasterAudit.Remarks = reader["REMARKS"].ToString();
                    customerMasterAudit.isDeleted = Common.ConvertToBoolean(reader["ISDELETED"]);
                    customerMasterAudit.Status = (TransactionStatus) reader["STATUS"] ;
                    // AUDITDATE is read here for the master audit, so this query must return it,
                    // unlike the columns GetCustomersList expects.
                    customerMasterAudit.auditDate = Common.ConvertToDateTime(reader["AUDITDATE"]);
                    
                }
            }
            customerMaster.customerDTaxAudit = customerMasterAudit;
            return customerMaster;
        }

        /// <summary>
        /// Maps payment audit history, giving one payment per row with its audit, including audit
        /// date and remarks, plus a reduced master. The document bytes are never loaded.
        /// </summary>
        public List<CustomerDTaxPayment> CustomerDTaxPayAudit(DbDataReader reader)
        {
            List<CustomerDTaxPayment> customerTaxPayment = new List<CustomerDTaxPayment>();

            CustomerDTaxPayment payment= null;
            CustomerDTaxPayAudit paymentAudit = null;
            CustomerDTaxMaster customerMaster = null;
            if (reader != null)
            {
                while (reader.Read())
                {
                    payment = new CustomerDTaxPayment();
                    paymentAudit = new CustomerDTaxPayAudit();
                    customerMaster = new CustomerDTaxMaster();
                    CustomerDTaxAudit customerDTaxAudit = new CustomerDTaxAudit();

                    payment.DTaxPayID = Common.ConvertToInt(reader["DTAXPAYID"]);
                    payment.ChallanType = Common.ConvertToInt(reader["CHALLANTYPE"]);
                    payment.TaxApplicable = Common.ConvertToInt(reader["TAXAPPLICABLE"]);
                    payment.PaymentType = Common.ConvertToInt(reader["PAYMENTTYPE"]);
                    payment.DTaxID = Common.ConvertToInt(reader["DTAXID"]);
                    payment.NatureOFPay = Common.ConvertToInt(reader["NATOFPAY"]);
                    payment.IncomeTax = Common.ConvertToDecimal(reader["INCOMETAX"]);
                    payment.Surcharge = Common.ConvertToDecimal(reader["SURCHARGE"]);
                    payment.Cess = Common.ConvertToDecimal(reader["EDUCESS"]);
                    payment.Interest = Common.ConvertToDecimal(reader["INTEREST"]);
                    payment.Penalty = Common.ConvertToDecimal(reader["PENALTY"]);
                    payment.Others = Common.ConvertToDecimal(reader["OTHERS"]);
                    payment.LateFee = Common.ConvertToDecimal(reader["LATEFEE"]);
                    
                    // Text columns here go through Common.ConvertToString instead of ToString(),
                    // so how NULL maps depends on that helper.
                    payment.CharRefNO = Common.ConvertToString(reader["CHAREFNO"]);
                    payment.BankRefNO = Common.ConvertToString(reader["BANKREFNO"]);

                    // ContentType is read on every row here, without the REFERENCEDOC guard the
                    // other payment mappers use.
                    payment.ContentType = Common.ConvertToInt(reader["CONTENTTYPE"]);

                    payment.FinacleTransID =Common.ConvertToString(reader["FINACLETRANSID"]);
                    payment.AssessmentYear = Common.ConvertToString(reader["ASSESSMENTYEAR"]);

                    paymentAudit.DTaxPayAuditID = Common.ConvertToInt(reader["DTAXPAYAUDITID"]);
                    paymentAudit.DTaxPayID = Common.ConvertToInt(reader["DTAXPAYID"]);
                    paymentAudit.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
                    // The STATUS cast follows the same unboxing rule as in GetCustomersList.
                    paymentAudit.Status =(TransactionStatus) reader["STATUS"];
                    paymentAudit.AuditDate = Common.ConvertToDateTime(reader["AUDITDATE"]);
                    paymentAudit.isDeleted = Common.ConvertToBoolean(reader["ISDELETED"]);
                    paymentAudit.UserName = reader["USERNAME"].ToString();
                    paymentAudit.Remarks = reader["REMARKS"].ToString();

                    payment.audit = paymentAudit;

                    customerMaster.dTaxID = Common.ConvertToInt(reader["DTAXID"]);
                    customerMaster.PAN = reader["PAN"].ToString();
                    customerMaster.TAN = reader["TAN"].ToString();
                    customerMaster.Name = reader["NAME"].ToString();
                    customerMaster.CustomerID = reader["CUSTOMERID"].ToString();
                    customerMaster.PhoneNumber = reader["BRANCHCODE"].ToString();

                    payment.CustomerMaster = customerMaster;
                    // A new payment, audit and master are allocated each pass, so list entries
                    // never share instances even though the locals are not cleared.
                    customerTaxPayment.Add(payment);
                }
            }
            return customerTaxPayment;
        }

        /// <summary>
        /// Returns master audit history wrapped in payment objects. Only CustomerMaster and its
        /// nested audit are filled, so payment amounts and the payment audit stay at their
        /// defaults.
        /// </summary>
        public List<CustomerDTaxPayment> CustomerDTaxMasterAudit(DbDataReader reader)
        {
            List<CustomerDTaxPayment> customerTaxMasterAudit = new List<CustomerDTaxPayment>();

            CustomerDTaxPayment payment = null;
            CustomerDTaxPayAudit paymentAudit = null;
            CustomerDTaxMaster customerMaster = null;
            if (reader != null)
            {
                while (reader.Read())
                {
                    payment = new CustomerDTaxPayment();
                    paymentAudit = new CustomerDTaxPayAudit();
                    customerMaster = new CustomerDTaxMaster();
                    CustomerDTaxAudit customerDTaxAudit = new CustomerDTaxAudit();

                    // DTAXID feeds both the master's dTaxID and the audit's dTaxID below, so the
                    // two always match.
                    customerMaster.dTaxID = Common.ConvertToInt(reader["DTAXID"]);
                    customerMaster.PAN = reader["PAN"].ToString();
                    customerMaster.TAN = reader["TAN"].ToString();
                    customerMaster.Name = reader["NAME"].ToString();
                    customerMaster.City = reader["BRANCH"].ToString();
                    customerMaster.PinCode = reader["PINCODE"].ToString();
                    customerMaster.StateID = Common.ConvertToInt(reader["STATEID"]);
                    customerMaster.CustomerID = reader["CUSTOMERID"].ToString();
                    customerMaster.EmailID = reader["EMAILID"].ToString();
                    customerMaster.PhoneNumber = reader["PHONENUMBER"].ToString();
                    
                   customerDTaxAudit.dTaxAuditID = Common.ConvertToInt(reader["DTAXAUDITID"]);
                   customerDTaxAudit.dTaxID = Common.ConvertToInt(reader["DTAXID"]);
                   customerDTaxAudit.auditDate = Common.ConvertToDateTime(reader["AUDITDATE"]);
                   customerDTaxAudit.Status =(TransactionStatus) reader["STATUS"];
                   customerDTaxAudit.Remarks = reader["REMARKS"].ToString();
                   customerDTaxAudit.UserName = reader["USERNAME"].ToString();
                   customerDTaxAudit.isDeleted = Common.ConvertToBoolean(reader["ISDELETED"]);
                   customerDTaxAudit.BranchID = Common.ConvertToInt(reader["BRANCHID"]);

                    payment.CustomerMaster = customerMaster;
                    // payment.CustomerMaster refers to the master just built, so this attaches the
                    // row's audit to that same master instance.
                    payment.CustomerMaster.customerDTaxAudit = customerDTaxAudit;
                    customerTaxMasterAudit.Add(payment);
                }
            }
            // A null reader or an empty result gives an empty list, never null.
            return customerTaxMasterAudit;
        }
    }
}
