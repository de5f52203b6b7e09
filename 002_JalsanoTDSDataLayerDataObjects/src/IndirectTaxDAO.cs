/*
 * Defines the storage contract for indirect-tax customer masters and their payments, and turns
 * DbDataReader rows into those business objects. Derived classes implement the abstract save,
 * lookup, paging, count, duplicate-check, approval and report methods. The concrete helpers only
 * read columns from a reader the caller has already executed and not yet advanced. Each helper
 * calls Read until the rows run out and none closes the reader, so disposal stays with the caller.
 * Master rows receive an IndirectTaxAuditTrail and payment rows an IndirectTaxPayAuditTrail,
 * attached after the fields are filled.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using Jalsano.TDS.BusinessObjects.Customer;
using Jalsano.Framework;
namespace Jalsano.TDS.DataLayer.DataObjects
{
    public abstract class IndirectTaxDAO
    {
        public abstract int SaveIndirectTaxDetail(IndirectTax Itax);   
        /// <summary>
        /// This paged query and GetCustomersItaxCount take the same filter values, but in a
        /// different order. In GetCustomerITaxPaged, isChecker and status come before branchId. In
        /// GetCustomersItaxCount, branchID comes first. Pass arguments by position with care when
        /// pairing a page with its total.
        /// </summary>
        public abstract List<IndirectTax> GetCustomerITaxPaged(IndirectTax indirectTax, int startRow, int pageSize, bool isChecker, int status,int branchId,int userId,bool showApproved);
        public abstract int GetCustomersItaxCount(IndirectTax indirectTax, int branchID, bool isChecker, int status , int userID, bool showApproved);
        public abstract IndirectTax GetCustomerItax(int custItaxID);
        public abstract bool SaveCustomerItaxAuditTrail(IndirectTaxAuditTrail indirectTaxAuditTrail);
        public abstract int GetIsDuplicateAssesseeCode(string assesseCode);       
        public abstract bool CheckApproval(int iTaxAuditID);
        public abstract List<string> GetItaxCustomers(int branchID, string prefixText,int recordCount);
        public abstract List<string> GetItaxCustomerAssesseCodes(int branchID, string prefixText, int recordCount, string name);
        public abstract List<string> GetItaxPaymentCodes(string prefixText,int recordCount,string Type);        
        public abstract int SaveIndirectTaxPayDetail(IndirectTaxPayment ItaxPay);
        /// <summary>
        /// Pairs with GetItaxPayCount, which takes the same payment filter, branch, checker flag
        /// and user but no startRow or pageSize.
        /// </summary>
        public abstract List<IndirectTaxPayment> GetITaxPayPaged(IndirectTaxPayment indirectTaxPayment, int startRow, int pageSize, int branchId, bool isChecker, int userID);
        public abstract IndirectTaxPayment GetItaxPay(int ItaxPayID);
        public abstract bool SaveItaxPayAuditTrail(IndirectTaxPayAuditTrail indirectTaxPayAuditTrail);
        public abstract int GetItaxPayCount(IndirectTaxPayment indirectTaxPayment,int branchID, bool isChecker , int userID );
        public abstract int GetIsDuplicateFinacleTransID(int itaxPayID, string FinacleTransID,DateTime transDate);        
        /// <summary>
        /// These three take fromDate and toDate as strings, while
        /// GetITaxDailyTransactionsBranchWise takes DateTime. Any date format is therefore left to
        /// each implementation.
        /// </summary>
        public abstract DataSet GetITaxMasterData(string fromDate, string toDate,bool isExcel);
        public abstract DataTable GetITaxPayData(string fromDate,string toDate,int branchID);
        public abstract DataSet GetITaxDailyTransactions(string fromDate, string toDate, bool isToBeApproved);
        public abstract DataTable GetITaxPayReport(int branchID ,string customerID,int paymentType,int iTaxPayID,int iTaxID);

        public abstract IndirectTaxPayment GetCustomerItaxFile(int branchID, string customerID, int paymentType, int iTaxPayID, int iTaxID);
        /// <summary>
        /// The paged audit list and GetCustomerITaxAuditCount share their filters, again in a
        /// different order: name and customerID are swapped between the two signatures.
        /// </summary>
        public abstract List<IndirectTaxPayment> GetCustomerIAuditListPaged(int pageIndex, int pageSize, bool isMaster, int auditID, string Name, string customerID, int paymentType);
        public abstract int GetCustomerITaxAuditCount(bool isMaster, int auditID, string customerID, string name, int paymentType);
        public abstract DataSet GetITaxDailyTransactionsBranchWise(DateTime fromDate, DateTime toDate, int branchID);


         /// <summary>
         /// Builds one IndirectTax per row through GetCustomerITaxDetailPagedFromReader, in the
         /// order the reader yields them. For example, a reader with three rows gives a list of
         /// three. A null reader gives null rather than an empty list, so callers must check for
         /// null; a reader with no rows gives an empty list.
         /// </summary>
         protected List<IndirectTax> GetCustomerITaxFromReader(DbDataReader reader)
        {
            List<IndirectTax> itaxcollection = null;
            if (reader != null)
            {
                itaxcollection = new List<IndirectTax>();
                while (reader.Read())
                {
                    itaxcollection.Add(GetCustomerITaxDetailPagedFromReader(reader));
                }
            }

            return itaxcollection;
        }


        /// <summary>
        /// Maps the current row of a list-shaped result set and does not advance the reader. This
        /// shape carries BRANCHCODE rather than BRANCHID. The reader must expose every column named
        /// here, or the indexer throws.
        /// </summary>
        protected IndirectTax GetCustomerITaxDetailPagedFromReader(DbDataReader reader)
        {
            IndirectTax itax = new IndirectTax();  
            IndirectTaxAuditTrail iTaxAudit = new IndirectTaxAuditTrail();
            // Convert.ToInt32 throws on DBNull, so ITAXID must be present in every row; the other
            // columns go through the Common converters.
            itax.ItaxID = Convert.ToInt32(reader["ITAXID"]);            
            itax.AssesseeCode = Common.ConvertToString((reader["ASSESSECODE"]));
            itax.ComName = Common.ConvertToString(reader["COMNAME"]);
            itax.ComCode = Common.ConvertToString(reader["COMCODE"]);
            itax.DivCode = Common.ConvertToString(reader["DIVCODE"]);
            itax.RangeCode = Common.ConvertToString(reader["RANGECODE"]);
            itax.Name = Common.ConvertToString(reader["NAME"]);
            itax.City = Common.ConvertToString( reader["CITY"]);
            itax.PinCode = Common.ConvertToString(reader["PINCODE"]);
            itax.CustomerID = Common.ConvertToString(reader["CUSTOMERID"]);
            itax.Address1 = Common.ConvertToString(reader["ADDRESS1"]);
            itax.Address2 = Common.ConvertToString(reader["ADDRESS2"]);
            itax.Address3 = Common.ConvertToString(reader["ADDRESS3"]);
            itax.Address4 = Common.ConvertToString(reader["ADDRESS4"]);
            itax.PhoneNo = Common.ConvertToString( reader["PHONENO"]);
            itax.EmailID = Common.ConvertToString(reader["EMAILID"]);
            itax.BranchCode = Common.ConvertToString(reader["BRANCHCODE"]);
            itax.StateName = Common.ConvertToString(reader["STATENAME"]);
            iTaxAudit.ItaxAuditID = Common.ConvertToInt(reader["ITAXAUDITID"]);
            // REMARKS and USERNAME are read with ToString, so a DBNull value becomes an empty
            // string rather than null.
            iTaxAudit.Remarks = reader["REMARKS"].ToString();
            iTaxAudit.IsDeleted = Common.ConvertToBoolean( reader["ISDELETED"]);
            iTaxAudit.UserName = reader["USERNAME"].ToString();
            // This is an unboxing cast, not a conversion. The STATUS column must come back boxed
            // as the enum's exact underlying type, or the cast throws InvalidCastException. The
            // same rule holds for every STATUS cast in this file.
            iTaxAudit.Status = (TransactionStatus)reader["STATUS"];
            itax.IndirectTaxAuditTrail = iTaxAudit;            
            return itax;
        }

        /// <summary>
        /// Reads the same master fields as GetCustomerITaxDetailPagedFromReader, except that it
        /// takes BRANCHID into BranchID instead of BRANCHCODE. It also reads LASTEDITUSER. A result
        /// set shaped for one of these mappers therefore fails on the other, because a required
        /// column is missing.
        /// </summary>
        protected IndirectTax GetCustomerDetailItaxPagedFromReader(DbDataReader reader)
        {
            IndirectTax itax = new IndirectTax();
            IndirectTaxAuditTrail iTaxAudit = new IndirectTaxAuditTrail();
            
            itax.ItaxID = Convert.ToInt32(reader["ITAXID"]);
            itax.AssesseeCode = Common.ConvertToString((reader["ASSESSECODE"]));
            itax.ComName = Common.ConvertToString(reader["COMNAME"]);
            itax.ComCode = Common.ConvertToString(reader["COMCODE"]);
            itax.DivCode = Common.ConvertToString(reader["DIVCODE"]);
            itax.RangeCode = Common.ConvertToString(reader["RANGECODE"]);
            itax.Name = Common.ConvertToString(reader["NAME"]);
            itax.City = Common.ConvertToString(reader["CITY"]);
            itax.PinCode = Common.ConvertToString(reader["PINCODE"]);
            itax.CustomerID = Common.ConvertToString(reader["CUSTOMERID"]);
            itax.Address1 = Common.ConvertToString(reader["ADDRESS1"]);
            itax.Address2 = Common.ConvertToString(reader["ADDRESS2"]);
            itax.Address3 = Common.ConvertToString(reader["ADDRESS3"]);
            itax.Address4 = Common.ConvertToString(reader["ADDRESS4"]);
            itax.PhoneNo = Common.ConvertToString(reader["PHONENO"]);
            itax.EmailID = Common.ConvertToString(reader["EMAILID"]);
            itax.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
            itax.StateName = Common.ConvertToString(reader["STATENAME"]);
            itax.LastEditUser = Common.ConvertToString(reader["LASTEDITUSER"]);

            iTaxAudit.ItaxAuditID = Common.ConvertToInt(reader["ITAXAUDITID"]);
            iTaxAudit.Remarks = reader["REMARKS"].ToString();
            iTaxAudit.IsDeleted = Common.ConvertToBoolean(reader["ISDELETED"]);
            iTaxAudit.UserName = reader["USERNAME"].ToString();
            iTaxAudit.Status = (TransactionStatus)reader["STATUS"];




           itax.IndirectTaxAuditTrail = iTaxAudit;
          return itax;
        }
        /// <summary>
        /// Reads NOOFITEMS from every row and keeps only the last value. A single row holding 42
        /// returns 42; rows holding 5 then 7 return 7. A null reader or an empty result returns 0.
        /// </summary>
        public int ItemsCount(DbDataReader reader)
        {
            int count = 0;
            if (reader != null)
            {             
                while (reader.Read())
                {
                    count = Common.ConvertToInt(reader["NOOFITEMS"]);
                }
            }

            return count;
        }

        /// <summary>
        /// Same null-versus-empty rule as GetCustomerITaxFromReader, with one IndirectTaxPayment
        /// per row built by GetITaxPayDetailPagedFromReader.
        /// </summary>
        protected List<IndirectTaxPayment> GetITaxPayFromReader(DbDataReader reader)
        {
            List<IndirectTaxPayment> indirectTaxPayCollection = null;
            if (reader != null)
            {
                indirectTaxPayCollection = new List<IndirectTaxPayment>();
                while (reader.Read())
                {
                    indirectTaxPayCollection.Add(GetITaxPayDetailPagedFromReader(reader));
                }
            }

            return indirectTaxPayCollection;
        }

        /// <summary>
        /// Maps a payment row of the list shape, which carries BRANCHNAME but no assessee codes,
        /// reference document or branch IDs. Column AMTCODEn feeds AmtPayn and ACCCODEn feeds
        /// AccCoden for n from 1 to 6; for example, AMTCODE3 goes to AmtPay3.
        /// </summary>
        protected IndirectTaxPayment GetITaxPayDetailPagedFromReader(DbDataReader reader)
        {
            IndirectTaxPayment itaxPayment = new IndirectTaxPayment();
            IndirectTaxPayAuditTrail iTaxPayAudit = new IndirectTaxPayAuditTrail();

            // ITAXPAYID uses Convert.ToInt32 and must be non-null. ITAXID, read a few lines later,
            // goes through Common.ConvertToInt instead.
            itaxPayment.ItaxPayID = Convert.ToInt32(reader["ITAXPAYID"]);
            itaxPayment.BranchName = Common.ConvertToString(reader["BRANCHNAME"]);
            itaxPayment.PaymentType = Common.ConvertToInt(reader["PAYMENTTYPE"]);            
            itaxPayment.Name = Common.ConvertToString(reader["NAME"]);
            itaxPayment.CustomerID = Common.ConvertToString(reader["CUSTOMERID"]);
            itaxPayment.ItaxID = Common.ConvertToInt(reader["ITAXID"]);
            itaxPayment.AccCode1 = Common.ConvertToString(reader["ACCCODE1"]);
            itaxPayment.AccCode2 = Common.ConvertToString(reader["ACCCODE2"]);
            itaxPayment.AccCode3 = Common.ConvertToString(reader["ACCCODE3"]);
            itaxPayment.AccCode4 = Common.ConvertToString(reader["ACCCODE4"]);
            itaxPayment.AccCode5 = Common.ConvertToString(reader["ACCCODE5"]);
            itaxPayment.AccCode6 = Common.ConvertToString(reader["ACCCODE6"]);
            itaxPayment.AmtPay1 = Common.ConvertToDecimal( reader["AMTCODE1"]);
            itaxPayment.AmtPay2 = Common.ConvertToDecimal(reader["AMTCODE2"]);
            itaxPayment.AmtPay3 = Common.ConvertToDecimal(reader["AMTCODE3"]);
            itaxPayment.AmtPay4 = Common.ConvertToDecimal(reader["AMTCODE4"]);
            itaxPayment.AmtPay5 = Common.ConvertToDecimal(reader["AMTCODE5"]);
            itaxPayment.AmtPay6 = Common.ConvertToDecimal(reader["AMTCODE6"]);
            itaxPayment.FinacleTransID = Common.ConvertToString(reader["FINACLETRANSID"]);
            // TRANSDATE is stored in the lower-case date property.
            itaxPayment.date = Common.ConvertToDateTime(reader["TRANSDATE"]);
            iTaxPayAudit.ItaxAuditID = Common.ConvertToInt(reader["ITAXPAYAUDITID"]);
            iTaxPayAudit.Remarks = reader["REMARKS"].ToString();
            iTaxPayAudit.IsDeleted = Common.ConvertToBoolean(reader["ISDELETED"]);
            iTaxPayAudit.UserName = reader["USERNAME"].ToString();
            iTaxPayAudit.Status = (TransactionStatus)reader["STATUS"];
            itaxPayment.IndirectTaxPayAuditTrail = iTaxPayAudit;
            
            return itaxPayment;
        }


        /// <summary>
        /// Maps the fuller single-payment shape. Beyond the list shape it reads BRANCHID, the
        /// master's assessee, commissionerate, division and range codes, BRANCH, CUSTBRANCHPAY,
        /// LASTEDITUSER and an optional stored document. It does not read BRANCHNAME.
        /// </summary>
        protected IndirectTaxPayment GetCustomerITaxPayDetailPagedFromReader(DbDataReader reader)
        {
            IndirectTaxPayment itaxPayment = new IndirectTaxPayment();
            IndirectTaxPayAuditTrail iTaxPayAudit = new IndirectTaxPayAuditTrail();

            itaxPayment.ItaxPayID = Convert.ToInt32(reader["ITAXPAYID"]);
             itaxPayment.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
            itaxPayment.PaymentType = Common.ConvertToInt(reader["PAYMENTTYPE"]);            
            itaxPayment.Name = Common.ConvertToString(reader["NAME"]);
            itaxPayment.CustomerID = Common.ConvertToString(reader["CUSTOMERID"]);
            itaxPayment.ItaxID = Common.ConvertToInt(reader["ITAXID"]);

            itaxPayment.AssesseeCode = Common.ConvertToString(reader["ASSESSECODE"]);
             itaxPayment.ComName= Common.ConvertToString(reader["COMNAME"]);
             itaxPayment.ComCode= Common.ConvertToString(reader["COMCODE"]);
             itaxPayment.DivCode = Common.ConvertToString(reader["DIVCODE"]);
             itaxPayment.RangeCode= Common.ConvertToString(reader["RANGECODE"]);
             itaxPayment.AccCode1 = Common.ConvertToString(reader["ACCCODE1"]);
            itaxPayment.AccCode2 = Common.ConvertToString(reader["ACCCODE2"]);
            itaxPayment.AccCode3 = Common.ConvertToString(reader["ACCCODE3"]);
            itaxPayment.AccCode4 = Common.ConvertToString(reader["ACCCODE4"]);
            itaxPayment.AccCode5 = Common.ConvertToString(reader["ACCCODE5"]);
            itaxPayment.AccCode6 = Common.ConvertToString(reader["ACCCODE6"]);
            itaxPayment.AmtPay1 = Common.ConvertToDecimal( reader["AMTCODE1"]);
            itaxPayment.AmtPay2 = Common.ConvertToDecimal(reader["AMTCODE2"]);
            itaxPayment.AmtPay3 = Common.ConvertToDecimal(reader["AMTCODE3"]);
            itaxPayment.AmtPay4 = Common.ConvertToDecimal(reader["AMTCODE4"]);
            itaxPayment.AmtPay5 = Common.ConvertToDecimal(reader["AMTCODE5"]);
            itaxPayment.AmtPay6 = Common.ConvertToDecimal(reader["AMTCODE6"]);
            itaxPayment.FinacleTransID = Common.ConvertToString(reader["FINACLETRANSID"]);
            itaxPayment.date = Common.ConvertToDateTime(reader["TRANSDATE"]);

            // The document and its name are read only when REFERENCEDOC is not DBNull. Otherwise
            // RefDoc and FileName keep whatever the IndirectTaxPayment constructor set, and
            // FILENAME is not read at all. When present, the column must hold binary data, because
            // the direct Byte[] cast throws on any other type.
            if (!(reader["REFERENCEDOC"] == DBNull.Value))
            {
                itaxPayment.RefDoc = (Byte[])reader["REFERENCEDOC"];
                itaxPayment.FileName = Common.ConvertToString(reader["FILENAME"]);
            }
             itaxPayment.Branch =Common.ConvertToString(reader["BRANCH"]);
             itaxPayment.CreatedBranchPay = Common.ConvertToString(reader["CUSTBRANCHPAY"]);

            itaxPayment.LastEditUser = Common.ConvertToString(reader["LASTEDITUSER"]);

            iTaxPayAudit.ItaxAuditID = Common.ConvertToInt(reader["ITAXPAYAUDITID"]);
            iTaxPayAudit.Remarks = reader["REMARKS"].ToString();
            iTaxPayAudit.IsDeleted = Common.ConvertToBoolean(reader["ISDELETED"]);
            iTaxPayAudit.UserName = reader["USERNAME"].ToString();
            iTaxPayAudit.Status = (TransactionStatus)reader["STATUS"];
            itaxPayment.IndirectTaxPayAuditTrail = iTaxPayAudit;

            return itaxPayment;
        }

        /// <summary>
        /// Returns a list that is never null; a null reader gives an empty list. Each row becomes a
        /// new IndirectTaxPayment in which only IndirectTaxMaster and its audit trail are filled,
        /// so the payment's own fields stay at their constructed values. Unlike the paged mappers,
        /// most text columns here use ToString directly.
        /// </summary>
        public List<IndirectTaxPayment> CustomerITaxMasterAudit(DbDataReader reader)
        {
            List<IndirectTaxPayment> IndirectPayAuditDetails = new List<IndirectTaxPayment>();
            IndirectTaxPayment itaxpayment=null;
            IndirectTaxPayAuditTrail   itaxpayaudit =null;
            IndirectTax itax = null;
  
            if (reader != null)
            {
                while (reader.Read())
                {
                    itaxpayment = new IndirectTaxPayment();
                    itaxpayaudit = new IndirectTaxPayAuditTrail();
                    itax = new IndirectTax();
                    IndirectTaxAuditTrail itaxaudit = new IndirectTaxAuditTrail();

                    itax.ItaxID = Jalsano.Framework.Common.ConvertToInt(reader["ITAXID"]);                    
                    itax.AssesseeCode = reader["ASSESSECODE"].ToString();
                    itax.ComName = reader["COMNAME"].ToString();
                    itax.ComCode = reader["COMCODE"].ToString();
                    itax.DivCode = reader["DIVCODE"].ToString();
                    itax.RangeCode = reader["RANGECODE"].ToString();                    
                    itax.Name = reader["NAME"].ToString();
                    // The BRANCH column feeds both City and, further down, CustBranch.
                    itax.City = reader["BRANCH"].ToString();
                    itax.StateID =Common.ConvertToInt( reader["STATEID"]);
                    itax.CustomerID = reader["CUSTOMERID"].ToString();
                    itax.Address1 = reader["ADDRESS1"].ToString();
                    itax.Address2 = reader["ADDRESS2"].ToString();
                    itax.Address3 = reader["ADDRESS3"].ToString();
                    itax.Address4 = reader["ADDRESS4"].ToString();
                    itax.PhoneNo = reader["PHONENO"].ToString();
                    itax.BranchID = Common.ConvertToInt(reader["BRANCHID"]);                    
                    itax.EmailID = reader["EMAILID"].ToString();
                    itax.CustBranch = reader["BRANCH"].ToString();

                    itaxpayment.IndirectTaxMaster = itax;

                    itaxaudit.ItaxAuditID = Common.ConvertToInt(reader["ITAXAUDITID"]);
                    // ITAXID is read a second time so that the audit record carries the same
                    // master ID as the IndirectTax it is attached to.
                    itaxaudit.ItaxID = Common.ConvertToInt(reader["ITAXID"]); 
                    itaxaudit.AuditDate = Common.ConvertToDateTime(reader["AUDITDATE"]);
                    itaxaudit.Status = (TransactionStatus)reader["STATUS"];
                    itaxaudit.Remarks = reader["REMARKS"].ToString();                    
                    itaxaudit.UserName = reader["USERNAME"].ToString();
                    itaxaudit.IsDeleted = Common.ConvertToBoolean(reader["ISDELETED"]);  

                    // The audit trail is reached through IndirectTaxMaster, which was set just
                    // above. That assignment must stay before this line.
                    itaxpayment.IndirectTaxMaster.IndirectTaxAuditTrail = itaxaudit;
                    IndirectPayAuditDetails.Add(itaxpayment);
                }
            }

            return IndirectPayAuditDetails;
        }


        /// <summary>
        /// Also never returns null. Each row yields one IndirectTaxPayment with its
        /// IndirectTaxPayAuditTrail attached. Besides the usual account codes and amounts, it reads
        /// the CHAREFNO, BANKREFNO and CONTENTTYPE columns, which the paged mappers do not.
        /// </summary>
        public List<IndirectTaxPayment> CustomerITaxPayAudit(DbDataReader reader)
        {
            List<IndirectTaxPayment> IndirectPayAuditDetails = new List<IndirectTaxPayment>();
            IndirectTaxPayment itaxpayment = null;
            IndirectTaxPayAuditTrail itaxpayaudit = null;
            IndirectTax itax = null;
            if (reader != null)
            {
                while (reader.Read())
                {
                    itaxpayment = new IndirectTaxPayment();
                    itaxpayaudit = new IndirectTaxPayAuditTrail();
                    itax = new IndirectTax();
                    IndirectTaxAuditTrail itaxaudit = new IndirectTaxAuditTrail();

                    itaxpayment.ItaxPayID= Common.ConvertToInt(reader["ITAXPAYID"]);
                    itaxpayment.Name = Common.ConvertToString(reader["NAME"]);
                    itaxpayment.CustomerID = Common.ConvertToString(reader["CUSTOMERID"]);                   
                    // BRANCHCODE is stored in BranchName. BRANCHID, read below, goes to the audit
                    // trail rather than to the payment.
                    itaxpayment.BranchName = Common.ConvertToString(reader["BRANCHCODE"]);
                    itaxpayment.PaymentType = Common.ConvertToInt(reader["PAYMENTTYPE"]);
                    itaxpayment.ItaxID = Common.ConvertToInt(reader["ITAXID"]);
                    itaxpayment.AccCode1 = Common.ConvertToString(reader["ACCCODE1"]);
                    itaxpayment.AccCode2 = Common.ConvertToString(reader["ACCCODE2"]);
                    itaxpayment.AccCode3 = Common.ConvertToString(reader["ACCCODE3"]);
                    itaxpayment.AccCode4 = Common.ConvertToString(reader["ACCCODE4"]);
                    itaxpayment.AccCode5 = Common.ConvertToString(reader["ACCCODE5"]);
                    itaxpayment.AccCode6 = Common.ConvertToString(reader["ACCCODE6"]);
                    itaxpayment.AmtPay1 = Common.ConvertToDecimal(reader["AMTCODE1"]);
                    itaxpayment.AmtPay2 = Common.ConvertToDecimal(reader["AMTCODE2"]);
                    itaxpayment.AmtPay3 = Common.ConvertToDecimal(reader["AMTCODE3"]);
                    itaxpayment.AmtPay4 = Common.ConvertToDecimal(reader["AMTCODE4"]);
                    itaxpayment.AmtPay5 = Common.ConvertToDecimal(reader["AMTCODE5"]);
                    itaxpayment.AmtPay6 = Common.ConvertToDecimal(reader["AMTCODE6"]);
                    itaxpayment.ChaRefno = Common.ConvertToString(reader["CHAREFNO"]);
                    itaxpayment.BankRefno = Common.ConvertToString(reader["BANKREFNO"]);
                    itaxpayment.ContentType = Common.ConvertToInt(reader["CONTENTTYPE"]);
                    itaxpayment.FinacleTransID = Common.ConvertToString(reader["FINACLETRANSID"]);
                    itaxpayment.date = Common.ConvertToDateTime(reader["TRANSDATE"]);
                    itaxpayaudit.ItaxAuditID = Common.ConvertToInt(reader["ITAXPAYAUDITID"]);
                    itaxpayaudit.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
                    itaxpayaudit.Status = (TransactionStatus)reader["STATUS"];
                    itaxpayaudit.AuditDate = Common.ConvertToDateTime(reader["AUDITDATE"]);
                    itaxpayaudit.IsDeleted = Common.ConvertToBoolean(reader["ISDELETED"]);
                    itaxpayaudit.UserName = reader["USERNAME"].ToString();
                    itaxpayaudit.Remarks = reader["REMARKS"].ToString();

                     itaxpayment.IndirectTaxPayAuditTrail = itaxpayaudit;
                    IndirectPayAuditDetails.Add(itaxpayment);
                }
            }


            return IndirectPayAuditDetails;
        }

        /// <summary>
        /// Reads RETVAL from each row and keeps the last value. A null reader or an empty result
        /// returns false. For example, a single row with RETVAL 1 returns true.
        /// </summary>
        public bool GetApporval(DbDataReader reader)
        {
            bool approvalValues=false;
            if (reader != null)
            {              
                while (reader.Read())
                {
                    approvalValues = Convert.ToBoolean(reader["RETVAL"]);                   
                }
            }

            return approvalValues;
        }


    }
}
