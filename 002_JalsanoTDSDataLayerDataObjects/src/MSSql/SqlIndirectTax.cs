/*
 * Overrides the members of IndirectTaxDAO by mapping indirect tax customer masters, their payments
 * and the audit rows for both onto SQL Server stored procedures. Each public method builds a
 * SqlCommand of type StoredProcedure, attaches SqlParameters taken from a business object or its
 * arguments, and passes the command to DB.ExecuteScalar, DB.GetDataReader or DB.GetDataSet. Reader
 * results go to helpers such as GetCustomerITaxFromReader, ItemsCount or the private autocomplete
 * mappers below, which turn rows into objects, counts or strings. Autocomplete lookups format each
 * row as a small JSON object keyed First and, for names and assessee codes, Second. Three methods
 * store their result in the instance field retVal before returning it, so an instance carries that
 * value from one call to the next.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using Jalsano.TDS.BusinessObjects.Customer;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Apart from retVal the class keeps no state between calls; each method creates its own
    /// command and parameter set, so a change to one procedure's signature touches only the method
    /// that names it.
    /// </summary>
    public class SqlIndirectTax : IndirectTaxDAO
    {
        /// <summary>
        /// Written by GetIsDuplicateAssesseeCode, GetCustomerITaxAuditCount and
        /// GetIsDuplicateFinacleTransID, each of which sets it to 0 before filling it.
        /// GetCustomersItaxCount, GetItaxPayCount and CheckApproval declare locals named retVal
        /// that hide this field, so they read and write only their own copy and leave the field
        /// unchanged.
        /// </summary>
        int retVal = 0;

        /// <summary>
        /// To Save Customer Details
        /// </summary>
        /// <param name="Itax">object of Itax</param>
        /// <returns>int</returns>
        public override int SaveIndirectTaxDetail(IndirectTax Itax)
        {
            // Stays 0 until the scalar comes back; the method has no other path that assigns it.
            int ItaxID = 0;
            SqlCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_CUS_SaveUpdateITaxCustomerMaster"
            };
            // Nineteen parameters, one per IndirectTax property. With CommandType.StoredProcedure
            // SqlClient binds parameters by name, so their order here does not matter, but each
            // name must match one the procedure declares. A property whose value is null gives a
            // parameter with a null Value, which SqlClient leaves out of the call instead of
            // sending as SQL NULL.
            SqlParameter[] parameters = new SqlParameter[] 
            {
                new SqlParameter("@ITAXID",Itax.ItaxID),
                new SqlParameter("@ASSESSECODE",Itax.AssesseeCode),
				new SqlParameter("@COMNAME",Itax.ComName),
                new SqlParameter("@COMCODE",Itax.ComCode),
                new SqlParameter("@DIVCODE",Itax.DivCode),
                new SqlParameter("@RANGECODE",Itax.RangeCode),
                new SqlParameter("@NAME",Itax.Name),
                new SqlParameter("@CITY",Itax.City),
                new SqlParameter("@PINCODE",Itax.PinCode),
                new SqlParameter("@STATEID",Itax.StateID),
                new SqlParameter("@CUSTOMERID",Itax.CustomerID),
                new SqlParameter("@ADDRESS1",Itax.Address1),
                new SqlParameter("@ADDRESS2",Itax.Address2),
                new SqlParameter("@ADDRESS3",Itax.Address3),
                new SqlParameter("@ADDRESS4",Itax.Address4),
                new SqlParameter("@PHONENO",Itax.PhoneNo),              
				new SqlParameter("@EMAILID",Itax.EmailID),
                new SqlParameter("@BRANCHID",Itax.BranchID),
                new SqlParameter("@ISDELETED",Itax.IsDeleted)

            };

            command.Parameters.AddRange(parameters);
            // Whatever DB.ExecuteScalar yields is converted by Common.ConvertToInt and becomes the
            // return value; no other output of the procedure is read here.
            ItaxID = Common.ConvertToInt(DB.ExecuteScalar(command));
            return ItaxID;

        }




        /// <summary>
        /// To get indirect tax masters based on search
        /// </summary>
        /// <param name="indirectTax">indirect tax object</param>
        /// <param name="startRow">row number of whicj querying should begin</param>
        /// <param name="pageSize">number of records to return</param>
        /// <param name="isChecker">true if user isChecker</param>
        /// <param name="status">status(approved/pending/Waiting For Approval)</param>
        /// <param name="branchId">branchID of a user</param>
        /// <param name="userId">user id of a user</param>
        /// <param name="showApproved">bool value for show approved</param>
        /// <returns>list of indirect tax objects</returns>	
        public override List<IndirectTax> GetCustomerITaxPaged(IndirectTax indirectTax, int startRow, int pageSize, bool isChecker, int status, int branchId, int userId, bool showApproved)
        {
            List<IndirectTax> customeritaxlist = null;
            DbCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_CUS_GetCustomerITaxPaged"
            };
            // The search fields come from indirectTax.IndirectCustomerMaster, not from indirectTax
            // itself, so callers must fill that nested object; if it is null, building this array
            // throws NullReferenceException before any database work happens.
            SqlParameter[] parameters = new SqlParameter[] 
            {
                 new SqlParameter("@STARTROW", startRow), 
                 new SqlParameter("@PAGESIZE", pageSize),        
                 new SqlParameter("@ISCHECKER",isChecker),
                 new SqlParameter("@NAME",indirectTax.IndirectCustomerMaster.Name),
                 new SqlParameter("@CUSTOMERID",indirectTax.IndirectCustomerMaster.CustomerID),
                 new SqlParameter("@ASSESSECODE",indirectTax.IndirectCustomerMaster.AssesseeCode),
                 new SqlParameter("@STATUS",status),
                 new SqlParameter("@BRANCHID",branchId),
                 new SqlParameter("@USERID",userId),
                 new SqlParameter("@showApproved",showApproved),                             
            };
            command.Parameters.AddRange(parameters);
            DbDataReader result = DB.GetDataReader(command);
            // The reader goes straight to GetCustomerITaxFromReader, which builds the list; this
            // method itself does nothing further with the reader once it is handed over.
            customeritaxlist = GetCustomerITaxFromReader(result);
            return customeritaxlist;
        }

        /// <summary>
        /// To get count of customers
        /// </summary>
        /// <param name="indirectTax">indirect tax object</param>
        /// <param name="branchID">branchID of a user</param>
        /// <param name="isChecker">true if user isChecker</param>
        /// <param name="status">status of a customer(approved/pending/Waiting for approval)</param>
        /// <param name="userID">userID of a user</param>
        /// <param name="showApproved">bool value for show approved</param>
        /// <returns>count of customers</returns>
        public override int GetCustomersItaxCount(IndirectTax indirectTax, int branchID, bool isChecker, int status, int userID, bool showApproved)
        {
            // Local that hides the retVal field, so counting customers here does not change the
            // value other methods leave in the field.
            int retVal = 0;
            SqlCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_CUS_GetCustomersItaxCount"
            };
            // Same filters as GetCustomerITaxPaged minus @STARTROW and @PAGESIZE, so a pager can
            // size itself from this count: a count of 35 with pageSize 10 means four pages, the
            // last holding 5 rows. Any filter added to one method needs the same change in the
            // other, or the count and pages disagree.
            SqlParameter[] parameters = new SqlParameter[] 
            {              
                 new SqlParameter("@BRANCHID", branchID),        
                 new SqlParameter("@ISCHECKER", isChecker),   
                 new SqlParameter("@NAME",indirectTax.IndirectCustomerMaster.Name),
                 new SqlParameter("@CUSTOMERID",indirectTax.IndirectCustomerMaster.CustomerID),
                 new SqlParameter("@ASSESSECODE",indirectTax.IndirectCustomerMaster.AssesseeCode),
                 new SqlParameter("@STATUS",status),
                 new SqlParameter("@userID",userID),
                 new SqlParameter("@showApproved",showApproved),                            
            };
            command.Parameters.AddRange(parameters); 
            retVal = Common.ConvertToInt(DB.ExecuteScalar(command));
            return retVal;
        }


        /// <summary>
        /// To get details of selected itax to edit
        /// </summary>
        /// <param name="custItaxID">Selected Itax ID</param>
        /// <returns>IndirectTax object</returns>
        public override IndirectTax GetCustomerItax(int custItaxID)
        {
            // Starts as a fresh object, so when the reader is null or no row is read the caller
            // receives an empty IndirectTax from this method rather than null.
            IndirectTax customeritax = new IndirectTax();
            DbCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_CUS_GetCustomerItax"
            };
            SqlParameter[] parameters = new SqlParameter[] 
            {              
                 new SqlParameter("@CUSTOMERITAXID", custItaxID)                                
            };
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);
            // Only the first row is mapped; further rows are ignored. The null test comes first
            // and && short-circuits, so Read is never called on a null reader.
            if (reader != null && reader.Read())
                customeritax = GetCustomerDetailItaxPagedFromReader(reader);

            // Cleanup runs in this order: close and dispose the reader, then dispose the command.
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return customeritax;
        }

        /// <summary>
        /// To save customer audit trail
        /// </summary>
        /// <param name="IndirectTaxAuditTrail">indirect tax audit trail object</param>
        /// <returns>true if saved</returns>
        public override bool SaveCustomerItaxAuditTrail(IndirectTaxAuditTrail IndirectTaxAuditTrail)
        {
            // Failure reaches the caller only as false; the exception itself is not kept or passed
            // on.
            bool isTrans;
            using (DbCommand command = new SqlCommand())
            {
                // Everything from setting CommandText to converting the scalar sits inside the
                // try, so an exception at any of those steps lands in the catch below.
                try
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = "USP_CUS_SaveITaxCustomerAudit";
                    command.Parameters.Add(new SqlParameter("@ITAXID", IndirectTaxAuditTrail.ItaxID));
                    // Status is cast to int, so its numeric value, not a name, is what @STATUS
                    // receives.
                    command.Parameters.Add(new SqlParameter("@STATUS", (int)IndirectTaxAuditTrail.Status));
                    command.Parameters.Add(new SqlParameter("@REMARKS", IndirectTaxAuditTrail.Remarks));
                    command.Parameters.Add(new SqlParameter("@USERNAME", IndirectTaxAuditTrail.UserName));
                    command.Parameters.Add(new SqlParameter("@ISDELETED", IndirectTaxAuditTrail.IsDeleted));
                    command.Parameters.Add(new SqlParameter("@CUSTOMERID", IndirectTaxAuditTrail.CustomerID));
                    command.Parameters.Add(new SqlParameter("@BRANCHID", IndirectTaxAuditTrail.BranchID));
                    // Convert.ToInt32 runs on whatever DB.ExecuteScalar yields: a null converts to
                    // 0 and the call still counts as saved, while a DBNull or non-numeric value
                    // throws and the method reports false.
                    Convert.ToInt32(DB.ExecuteScalar(command));
                    isTrans = true;
                }
                catch
                {
                    isTrans = false;
                }
                // Returning inside the using block still disposes the command before control
                // leaves the method.
                return isTrans;
            }
        }


        /// <summary>
        /// To check whether the assessee code already exists
        /// </summary>
        /// <param name="ASSESSECODE">assessee code</param>
        /// <returns>number of matching records</returns>
        public override int GetIsDuplicateAssesseeCode(string ASSESSECODE)
        {
            // Writes the shared field, not a local; it is overwritten again by ItemsCount's result
            // two steps later.
            retVal = 0;
            using (DbCommand GetIsDuplicateAssesseeCodeCommand = new SqlCommand())
            {
                GetIsDuplicateAssesseeCodeCommand.CommandType = CommandType.StoredProcedure;
                GetIsDuplicateAssesseeCodeCommand.CommandText = "USP_CUS_GetIsDuplicateAssesseeCode";
                GetIsDuplicateAssesseeCodeCommand.Parameters.Add(new SqlParameter("@ASSESSECODE", ASSESSECODE));
                DbDataReader reader = DB.GetDataReader(GetIsDuplicateAssesseeCodeCommand);
                // ItemsCount receives the reader and its int becomes the result, which callers
                // compare against 0 to decide whether the assessee code is already taken.
                retVal = ItemsCount(reader);
                if (reader != null)
                {
                    // Here the reader is disposed before Close is called, the reverse of the order
                    // used in GetCustomerItax; both calls are made whenever the reader is not
                    // null.
                    reader.Dispose();
                    reader.Close();
                }

            }
            return retVal;

        }

        /// <summary>
        /// To get customer itax name
        /// </summary>
        /// <param name="branchID">branch id of the Tds Certificate</param>
        /// <param name="prefixText">Name of the Customer</param>
        /// <param name="recordCount">Number of Records to be shown in Autocomplte extender</param>
        /// <returns>List<string></returns>
        public override List<string> GetItaxCustomers(int branchID, string prefixText, int recordCount)
        {
            List<string> value = null;
            DbCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_CUS_GetAllItaxCustomerNames"
            };
            // branchID, prefixText and recordCount are passed as received, with no trimming or
            // range check in this method; a null prefixText gives @PREFIXTEXT a null Value, which
            // SqlClient does not send.
            command.Parameters.Add(new SqlParameter("@BranchID", branchID));
            command.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
            command.Parameters.Add(new SqlParameter("@RECORDCOUNT", recordCount));
            DbDataReader result = DB.GetDataReader(command);
            // GetCustomerItaxAutoComplete returns null, not an empty list, when the reader is
            // null, so callers must handle both a null result and an empty one.
            value = GetCustomerItaxAutoComplete(result);
            if (result != null)
            {
                result.Close();
                result.Dispose();
            }
            command.Dispose();
            return value;

        }

        private List<string> GetCustomerItaxAutoComplete(DbDataReader reader)
        {
            // Left null when the reader is null, which separates "no reader at all" (null) from
            // "no matching rows" (an empty list).
            List<string> list = null;
            if (reader != null)
            {
                list = new List<string>();
                while (reader.Read())
                {
                    // NAME and BRANCH are read by column name; ToString on a DBNull column gives
                    // an empty string, so a row with no branch yields an item with "Second":"".
                    list.Add(AutoCompleteCustomer(reader["NAME"].ToString(), reader["BRANCH"].ToString()));
                }
            }
            return list;
        }

        /// <summary>
        /// Autocomplete Format For Customer Itax 
        /// </summary>
        /// <param name="value">Name of the Customer</param>
        /// <param name="branch">Branch Name of the Customer</param>
        /// <returns>autocomplete item</returns>
        private string AutoCompleteCustomer(string value, string branch)
        {
            // Double braces are literal braces in string.Format. For example, ("Ravi","Main")
            // gives {"First":"Ravi","Second":"Main"}. The values are escaped as JSON string content.
            return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(branch));
        }


        /// <summary>
        /// To get customer itax assesseecodes
        /// </summary>
        /// <param name="branchID">branch id of the Tds Certificate</param>
        /// <param name="prefixText">Name of the Customer</param>
        /// <param name="recordCount">Number of Records to be shown in Autocomplte extender</param>
        /// <param name="contextKey">Name of the Customer to filter by</param>
        /// <returns>List<string></returns>
        public override List<string> GetItaxCustomerAssesseCodes(int branchID, string prefixText, int recordCount, string contextKey)
        {
            List<string> value = null;
            DbCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_CUS_GetAllItaxCustomerAssesseeCodes"
            };
            command.Parameters.Add(new SqlParameter("@BranchID", branchID));
            command.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
            command.Parameters.Add(new SqlParameter("@RECORDCOUNT", recordCount));

            // A null contextKey becomes an empty string so @NAME is always supplied; with a null
            // Value SqlClient would leave the parameter out of the call entirely.
            if (contextKey != null)
            {
                command.Parameters.Add(new SqlParameter("@NAME", contextKey));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@NAME", ""));
            }

            DbDataReader result = DB.GetDataReader(command);
            // Same null-versus-empty contract as GetItaxCustomers: a null reader gives a null
            // list.
            value = GetCustomerItaxAssesseAutoComplete(result);
            if (result != null)
            {
                result.Close();
                result.Dispose();
            }
            command.Dispose();
            return value;

        }

        private List<string> GetCustomerItaxAssesseAutoComplete(DbDataReader reader)
        {
            List<string> list = null;
            if (reader != null)
            {
                list = new List<string>();
                while (reader.Read())
                {
                    // ASSESSECODE uses ToString while COMRATENAME uses Convert.ToString; both give
                    // an empty string for DBNull, and Convert.ToString also gives an empty string
                    // for a null value, where ToString would throw.
                    list.Add(AutoCompleteAssesse(reader["ASSESSECODE"].ToString(), Convert.ToString(reader["COMRATENAME"])));
                }
            }
            return list;
        }

        /// <summary>
        /// Autocomplete Format For Customer Itax Assesee
        /// </summary>
        /// <param name="value">Assesee Code of the Customer</param>
        /// <param name="comRateName">Commissionerate name of the Customer</param>
        /// <returns>autocomplete item</returns>
        private string AutoCompleteAssesse(string value, string comRateName)
        {
            // Same two-key shape as AutoCompleteCustomer. JavaScriptStringEncode escapes quotes
            // and backslashes, so a code such as AB"7 is written as AB\"7 and the double quote
            // does not end the JSON string early.
            return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(comRateName));
        }


        /// <summary>
        /// To get payment codes
        /// </summary>
        /// <param name="prefixText">prefix text for auto complete</param>
        /// <param name="recordCount">number of records</param>
        /// <param name="contextKey">payment type</param>
        /// <returns>list of pay codes</returns>
        public override List<string> GetItaxPaymentCodes(string prefixText, int recordCount, string contextKey)
        {
            List<string> value = null;
            DbCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_CUS_GetPaymentCodes"
            };
            command.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
            command.Parameters.Add(new SqlParameter("@RECORDCOUNT", recordCount));
            // Same null handling as @NAME in GetItaxCustomerAssesseCodes: a null payment type is
            // sent as an empty string so @TYPE is always supplied.
            if (contextKey != null)
            {
                command.Parameters.Add(new SqlParameter("@TYPE", contextKey));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@TYPE", ""));
            }

            DbDataReader result = DB.GetDataReader(command);
            // The mapper returns null for a null reader and otherwise one string per row,
            // including the empty strings produced for blank codes.
            value = GetItaxPayCodesAutoComplete(result);
            if (result != null)
            {
                result.Close();
                result.Dispose();
            }
            command.Dispose();
            return value;

        }

        /// <summary>
        /// To Get Autocomplete Item List For PayCodes
        /// </summary>
        /// <param name="reader">Db Reader</param>
        /// <returns>List of PayCodes</returns>
        private List<string> GetItaxPayCodesAutoComplete(DbDataReader reader)
        {
            List<string> list = null;
            if (reader != null)
            {
                list = new List<string>();
                while (reader.Read())
                {
                    // Reads only the PAYMENTTAXIP column, so each item carries a single First key,
                    // unlike the two-key items of the name and assessee-code lookups.
                    list.Add(AutoCompletePayCode(reader["PAYMENTTAXIP"].ToString()));
                }
            }
            return list;
        }

        /// <summary>
        /// Autocomplete Format For Pay Code
        /// </summary>
        /// <param name="value">Pay Code</param>
        /// <returns>autocomplete item</returns>
        private string AutoCompletePayCode(string value)
        {

            // A blank code, including a DBNull column that ToString turned into "", yields an
            // empty string instead of {"First":""}; GetItaxPayCodesAutoComplete still adds that
            // empty string to its list. A code 4411 gives {"First":"4411"}.
            if (value != "")
            {
                return string.Format("{{\"First\":\"{0}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value));
            }
            else
            {
                return string.Format("");
            }
        }

        /// <summary>
        /// To save indirect tax payment detail
        /// </summary>
        /// <param name="ItaxPay">object of Itax</param>
        /// <returns>int</returns>
        public override int SaveIndirectTaxPayDetail(IndirectTaxPayment ItaxPay)
        {
            int ItaxPayID = 0;
            SqlCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_CUS_SaveITaxPayment"
            };
            // Eighteen parameters. Account codes and amounts pair by suffix: AccCodeN goes to
            // @ACCCODEN and AmtPayN to @AMTCODEN for N from 1 to 6, and the property named date
            // supplies @TRANSDATE.
            SqlParameter[] parameters = new SqlParameter[] 
            {
                new SqlParameter("@ITAXPAYID",ItaxPay.ItaxPayID),
                new SqlParameter("@BRANCHID",ItaxPay.BranchID),
                new SqlParameter("@PAYMENTTYPE",ItaxPay.PaymentType),
                new SqlParameter("@ITAXID",ItaxPay.ItaxID),
                new SqlParameter("@ACCCODE1",ItaxPay.AccCode1),
                new SqlParameter("@ACCCODE2",ItaxPay.AccCode2),
                new SqlParameter("@ACCCODE3",ItaxPay.AccCode3),
                new SqlParameter("@ACCCODE4",ItaxPay.AccCode4),
                new SqlParameter("@ACCCODE5",ItaxPay.AccCode5),
                new SqlParameter("@ACCCODE6",ItaxPay.AccCode6),                
                new SqlParameter("@AMTCODE1",ItaxPay.AmtPay1),
                new SqlParameter("@AMTCODE2",ItaxPay.AmtPay2),
                new SqlParameter("@AMTCODE3",ItaxPay.AmtPay3),
                new SqlParameter("@AMTCODE4",ItaxPay.AmtPay4),
                new SqlParameter("@AMTCODE5",ItaxPay.AmtPay5),
                new SqlParameter("@AMTCODE6",ItaxPay.AmtPay6),
                new SqlParameter("@FINACLETRANSID",ItaxPay.FinacleTransID),
                new SqlParameter("@TRANSDATE",ItaxPay.date)

            };

            command.Parameters.AddRange(parameters);
            // As in SaveIndirectTaxDetail, the scalar converted by Common.ConvertToInt is the only
            // output read and becomes the returned ID.
            ItaxPayID = Common.ConvertToInt(DB.ExecuteScalar(command));
            return ItaxPayID;

        }

        /// <summary>
        /// To save Ititax pay audit trails
        /// </summary>
        /// <param name="IndirectTaxPayAuditTrail">indirect tax pay audit trail object</param>
        /// <returns>true if saved</returns>
        public override bool SaveItaxPayAuditTrail(IndirectTaxPayAuditTrail IndirectTaxPayAuditTrail)
        {
            bool isTrans;
            using (DbCommand command = new SqlCommand())
            {
                // Same contract as SaveCustomerItaxAuditTrail: any exception inside this block,
                // including one from the scalar conversion, is reported as false. The parameter
                // set differs: @ITAXPAYID takes the place of @ITAXID and there is no @CUSTOMERID.
                try
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = "USP_CUS_SaveITaxPayAudit";
                    command.Parameters.Add(new SqlParameter("@BRANCHID", IndirectTaxPayAuditTrail.BranchID));
                    command.Parameters.Add(new SqlParameter("@ITAXPAYID", IndirectTaxPayAuditTrail.ItaxPayID));
                    command.Parameters.Add(new SqlParameter("@STATUS", (int)IndirectTaxPayAuditTrail.Status));
                    command.Parameters.Add(new SqlParameter("@ISDELETED", IndirectTaxPayAuditTrail.IsDeleted));
                    command.Parameters.Add(new SqlParameter("@USERNAME", IndirectTaxPayAuditTrail.UserName));
                    command.Parameters.Add(new SqlParameter("@REMARKS", IndirectTaxPayAuditTrail.Remarks));
                    // A null scalar converts to 0 and still counts as saved; a DBNull or
                    // non-numeric scalar throws here and the method returns false.
                    Convert.ToInt32(DB.ExecuteScalar(command));
                    isTrans = true;
                }
                catch
                {
                    isTrans = false;
                }
                return isTrans;
            }
        }

        /// <summary>
        /// To get Itax Payment master based on  search
        /// </summary>
        /// <param name="indirectTaxPayment">indirect tax payment object</param>
        /// <param name="startRow">row number of whicj querying should begin</param>
        /// <param name="pageSize">number of records to return</param>
        /// <param name="branchId">branchID of a user</param>
        /// <param name="isChecker">true if user isChecker</param>
        /// <param name="userID">user id of a user</param>
        /// <returns>list of indirect tax objects</returns>	
        public override List<IndirectTaxPayment> GetITaxPayPaged(IndirectTaxPayment indirectTaxPayment, int startRow, int pageSize, int branchId, bool isChecker,int userID)
        {

            List<IndirectTaxPayment> customeritaxpaylist = null;
            DbCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_CUS_ITaxPaymentPaged"
            };
            // Name and CustomerID come from the nested IndirectTaxMaster object, the rest from the
            // payment itself; ItaxTotalFrom and ItaxTotalTo give the total range. A null
            // IndirectTaxMaster throws while this array is built.
            SqlParameter[] parameters = new SqlParameter[] 
            {
                 new SqlParameter("@STARTROW", startRow), 
                 new SqlParameter("@PAGESIZE", pageSize),        
                 new SqlParameter("@BRANCHID", branchId),
                 new SqlParameter("@ISCHECKER", isChecker),
                 new SqlParameter("@NAME",indirectTaxPayment.IndirectTaxMaster.Name),
                 new SqlParameter("@CUSTOMERID",indirectTaxPayment.IndirectTaxMaster.CustomerID),
                 new SqlParameter("@PAYMENTTYPE",indirectTaxPayment.PaymentType),
                 new SqlParameter("@AMTCODE1",indirectTaxPayment.AmtPay1),
                 new SqlParameter("@AMTCODE2",indirectTaxPayment.AmtPay2),
                 new SqlParameter("@CHAREFNO",indirectTaxPayment.ChaRefno),
                 new SqlParameter("@BANKREFNO",indirectTaxPayment.BankRefno),
                 new SqlParameter("@USERID",userID),                         
                 new SqlParameter("@FINACLETRANSID",indirectTaxPayment.FinacleTransID),                            
                 new SqlParameter("@ITAXTOTALFROM",indirectTaxPayment.ItaxTotalFrom),                            
                 new SqlParameter("@ITAXTOTALTO",indirectTaxPayment.ItaxTotalTo)  
            };
            // Dates equal to Common.DefaultDate count as unset and their parameter is not added at
            // all. With TransDateFrom set and TransDateTo left at DefaultDate, only @TRANSDATEFROM
            // is sent; with both at DefaultDate neither is.
            if (indirectTaxPayment.TransDateFrom != Common.DefaultDate)
            {
                command.Parameters.Add(new SqlParameter("@TRANSDATEFROM", indirectTaxPayment.TransDateFrom));
            }
            if (indirectTaxPayment.TransDateTo != Common.DefaultDate)
            {
                command.Parameters.Add(new SqlParameter("@TRANSDATETO", indirectTaxPayment.TransDateTo));
            }

            // The optional date parameters were added before this AddRange, putting them first in
            // the collection; because stored-procedure parameters bind by name, that order has no
            // effect.
            command.Parameters.AddRange(parameters);
            DbDataReader result = DB.GetDataReader(command);
            // As in GetCustomerITaxPaged, the reader is handed to the mapping helper and this
            // method does nothing further with it.
            customeritaxpaylist = GetITaxPayFromReader(result);
            return customeritaxpaylist;
        }

        /// <summary>
        /// To get details of selected itax payment to edit
        /// </summary>
        /// <param name="ItaxPayID">Selected Itax ID</param>
        /// <returns>IndirectTaxPayment object</returns>
        public override IndirectTaxPayment GetItaxPay(int ItaxPayID)
        {
            // Returned as-is, an empty IndirectTaxPayment, when the reader is null or holds no
            // row.
            IndirectTaxPayment customerPay = new IndirectTaxPayment();
            DbCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_CUS_GetItaxPay"
            };
            SqlParameter[] parameters = new SqlParameter[] 
            {              
                 new SqlParameter("@ITAXPAYID", ItaxPayID)                                
            };
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);
            // Maps only the first row through GetCustomerITaxPayDetailPagedFromReader; the null
            // test runs before Read because && short-circuits.
            if (reader != null && reader.Read())
                customerPay = GetCustomerITaxPayDetailPagedFromReader(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return customerPay;

        }


        /// <summary>
        /// To get count of itax payments
        /// </summary>
        /// <param name="indirectTaxPayment">indirect tax payment object</param>
        /// <param name="branchId">branchID of a user</param>
        /// <param name="isChecker">true if user isChecker</param>
        ///  <param name="userID">userID of a user</param>
        /// <returns>count of itax payments</returns>
        public override int GetItaxPayCount(IndirectTaxPayment indirectTaxPayment, int branchId, bool isChecker, int userID)
        {
            // Local that hides the retVal field, leaving the field's value untouched by this
            // count.
            int retVal = 0;
            SqlCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_CUS_GetItaxPayCount"
            };
            // Filters mirror GetITaxPayPaged.
            SqlParameter[] parameters = new SqlParameter[] 
            {              
                 new SqlParameter("@BRANCHID", branchId),
                 new SqlParameter("@ISCHECKER", isChecker),      
                 new SqlParameter("@NAME",indirectTaxPayment.IndirectTaxMaster.Name),
                 new SqlParameter("@CUSTOMERID",indirectTaxPayment.IndirectTaxMaster.CustomerID),
                 new SqlParameter("@PAYMENTTYPE",indirectTaxPayment.PaymentType),
                 new SqlParameter("@AMTCODE1",indirectTaxPayment.AmtPay1),
                 new SqlParameter("@AMTCODE2",indirectTaxPayment.AmtPay2),
                 new SqlParameter("@CHAREFNO",indirectTaxPayment.ChaRefno),
                 new SqlParameter("@BANKREFNO",indirectTaxPayment.BankRefno),
                 new SqlParameter("@USERID",userID),
                 new SqlParameter("@FINACLETRANSID",indirectTaxPayment.FinacleTransID),
                 new SqlParameter("@ITAXTOTALFROM",indirectTaxPayment.ItaxTotalFrom),
                 new SqlParameter("@ITAXTOTALTO",indirectTaxPayment.ItaxTotalTo)
                 
            };
            // The DefaultDate rule here must match GetITaxPayPaged exactly; if one sends a date
            // bound the other omits, the count and the pages describe different row sets.
            if (indirectTaxPayment.TransDateFrom != Common.DefaultDate)
            {
                command.Parameters.Add(new SqlParameter("@TRANSDATEFROM", indirectTaxPayment.TransDateFrom));
            }
            if (indirectTaxPayment.TransDateTo != Common.DefaultDate)
            {
                command.Parameters.Add(new SqlParameter("@TRANSDATETO", indirectTaxPayment.TransDateTo));
            }
            command.Parameters.AddRange(parameters);
            retVal = Common.ConvertToInt(DB.ExecuteScalar(command));
            return retVal;

        }

        /// <summary>
        /// To get indirect tax masters
        /// </summary>
        /// <param name="fromDate">from date</param>
        /// <param name="toDate">to date</param>
        /// <param name="isExcel">true if data is for excel export</param>
        /// <returns>dataset of indirect tax masters</returns>	
        public override DataSet GetITaxMasterData(string fromDate, string toDate,bool isExcel)
        {
            // The empty DataSet is only a starting value; it is replaced by whatever DB.GetDataSet
            // returns inside the using block.
            DataSet ds = new DataSet();
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetITaxMasterData";
                // fromDate and toDate are strings, so SqlClient infers NVarChar and no date
                // parsing or validation happens in this method; the text reaches the procedure
                // exactly as given.
                command.Parameters.Add(new SqlParameter("@fromDate", fromDate));
                command.Parameters.Add(new SqlParameter("@toDate", toDate));
                command.Parameters.Add(new SqlParameter("@isExcel", isExcel));
               
                ds = DB.GetDataSet(command);
            }
            return ds;
        }

        /// <summary>
        /// To get indirect tax pay masters
        /// </summary>
        /// <param name="fromDate">from date</param>
        /// <param name="toDate">to date</param>
        /// <param name="branchID">branchID of a user</param>
        /// <returns>datatable of indirect tax payments</returns>	
        public override DataTable GetITaxPayData(string fromDate, string toDate,int branchID)
        {
            DataTable dt = new DataTable();
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_GetITaxPayData";
                command.Parameters.Add(new SqlParameter("@fromDate", fromDate));
                command.Parameters.Add(new SqlParameter("@toDate", toDate));
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                // Only the first table of the DataSet is returned; any further result sets are
                // dropped.
                dt = DB.GetDataSet(command).Tables[0]; 
            }
            return dt;
        }


        #region Indirect tax Daily Transaction Report
        /// <summary>
        /// To get indirect tax daily transactions
        /// </summary>
        /// <param name="fromDate">from date</param>
        /// <param name="toDate">to date</param>
        /// <param name="isToBeApproved">true if only transactions to be approved</param>
        /// <returns>dataset</returns>	
        public override DataSet GetITaxDailyTransactions(string fromDate, string toDate,bool isToBeApproved)
        {
            DataSet value = new DataSet();
            using (DbCommand GetTaxInvoiceDetailPagedCommand = new SqlCommand())
            {
                GetTaxInvoiceDetailPagedCommand.CommandType = CommandType.StoredProcedure;
                // Dates travel as strings here too, while GetITaxDailyTransactionsBranchWise takes
                // DateTime values for the same kind of report.
                GetTaxInvoiceDetailPagedCommand.CommandText = "USP_CUS_GetITaxDailyTransaction";
                GetTaxInvoiceDetailPagedCommand.Parameters.Add(new SqlParameter("@fromDate", fromDate));
                GetTaxInvoiceDetailPagedCommand.Parameters.Add(new SqlParameter("@toDate", toDate));
                // isToBeApproved is passed straight through as a bit; this method applies no
                // filtering of its own.
                GetTaxInvoiceDetailPagedCommand.Parameters.Add(new SqlParameter("@isToBeApproved", isToBeApproved));
                value = DB.GetDataSet(GetTaxInvoiceDetailPagedCommand);
            
            }
            return value;
        }
        #endregion


        #region Indirect tax report
        /// <summary>
        /// To get indirect tax report
        /// </summary>
        /// <param name="branchID">branchID of a user</param>
        /// <param name="customerID">customerID</param>
        /// <param name="paymentType">paymentType</param> 
        /// <param name="iTaxPayID">iTaxPayID</param> 
        /// <param name="iTaxID">iTaxID</param> 
        /// <returns>datatable</returns>	
        public override DataTable GetITaxPayReport(int branchID, string customerID, int paymentType, int iTaxPayID, int iTaxID)
        {
            DataTable value = new DataTable();
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                // The same procedure and parameters are used by GetCustomerItaxFile, which reads
                // the first row into an object instead of returning the table.
                command.CommandText = "USP_CUS_GetCustomerITaxPayReport";
                command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                command.Parameters.Add(new SqlParameter("@CUSTOMERID", customerID));
                command.Parameters.Add(new SqlParameter("@PAYMENTTYPE", paymentType));
                command.Parameters.Add(new SqlParameter("@ITAXPAYID", iTaxPayID));
                command.Parameters.Add(new SqlParameter("@ITAXID", iTaxID));

                // Only the first result set is kept as the returned DataTable.
                value = DB.GetDataSet(command).Tables[0];

            }
            return value;
        }
        #endregion

        /// <summary>
        /// Get current status of itax pay for an customer
        /// </summary>
        /// <param name="branchID">branch id</param>
        /// <param name="customerID">customer id</param>
        /// <param name="paymentType">payment type</param>
        /// <param name="iTaxPayID">itax pay id</param>
        /// <param name="iTaxID">itax id</param>
        /// <returns>itax pay object</returns>
        public override IndirectTaxPayment GetCustomerItaxFile(int branchID, string customerID, int paymentType, int iTaxPayID, int iTaxID)
        {
            // Returned unchanged when no row is read, so the caller gets an empty
            // IndirectTaxPayment instead of null.
            IndirectTaxPayment customeritax = new IndirectTaxPayment();
            DbCommand command = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_CUS_GetCustomerITaxPayReport"
            };
            // Identical parameters to GetITaxPayReport, so the row mapped here is the first row of
            // that report's table.
            SqlParameter[] parameters = new SqlParameter[] 
            {              
                 new SqlParameter("@BRANCHID",branchID),
                 new SqlParameter("@CUSTOMERID",customerID),
                 new SqlParameter("@PAYMENTTYPE",paymentType),
                 new SqlParameter("@ITAXPAYID",iTaxPayID),
				 new SqlParameter("@ITAXID",iTaxID)
            };
            command.Parameters.AddRange(parameters);
            DbDataReader reader = DB.GetDataReader(command);
            // Only the first row is mapped, through the same helper GetItaxPay uses, so the report
            // procedure's columns must also satisfy GetCustomerITaxPayDetailPagedFromReader.
            if (reader != null && reader.Read())
                customeritax = GetCustomerITaxPayDetailPagedFromReader(reader);

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            command.Dispose();
            return customeritax;
        }

        #region Indirect Tax Customers Audit

        /// <summary>
        /// Returns list of indirect tax customers based on conditions
        /// </summary>
        /// <param name="pageIndex">index of page to be read</param>
        /// <param name="pageSize">number of rows to return</param>
        /// <param name="isMaster">true if only masters to be returned</param>
        /// <param name="auditID">return only records where AuditID is greater</param>
        /// <param name="Name">name of the customer</param>
        /// <param name="customerID">customer id of the customer</param>
        /// <param name="paymentType">payment type 1-CHA/2-BANK</param>
        /// <returns>list of indirect tax customers</returns>
        public override List<IndirectTaxPayment> GetCustomerIAuditListPaged(int pageIndex, int pageSize, bool isMaster, int auditID, string Name, string customerID, int paymentType)
        {
            List<IndirectTaxPayment> indirectTaxCustomerList = new List<IndirectTaxPayment>();

            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_IndirectTaxAudit";
                // Paging here is by pageIndex rather than by a start row as in
                // GetCustomerITaxPaged; parameter names use mixed case, and they bind by name.
                SqlParameter[] parameters = new SqlParameter[]
                {
                        new SqlParameter("@pageIndex", pageIndex), 
                        new SqlParameter("@pageSize", pageSize),
                        new SqlParameter("@isMaster", isMaster),
                        new SqlParameter("@auditID", auditID),
                        new SqlParameter("@Name", Name),
                        new SqlParameter("@customerID", customerID),
                        new SqlParameter("@paymentType",paymentType),
                };
                command.Parameters.AddRange(parameters);
                DbDataReader reader = DB.GetDataReader(command);

                // isMaster both goes to the procedure as @isMaster and picks the mapper, so the
                // columns the procedure returns for each value of the flag must fit
                // CustomerITaxMasterAudit or CustomerITaxPayAudit respectively.
                if (isMaster)
                    indirectTaxCustomerList = CustomerITaxMasterAudit(reader);
                else
                    indirectTaxCustomerList = CustomerITaxPayAudit(reader);


                if (reader != null)
                {
                    reader.Dispose();
                    reader.Close();
                }
            }
            return indirectTaxCustomerList;
        }

        /// <summary>
        /// Gets itax customers count
        /// </summary>
        /// <param name="isMaster">true if only masters to be returned</param>
        /// <param name="auditID">audit id</param>
        /// <param name="customerID">customer id</param>
        /// <param name="name">customer name</param>
        /// <param name="paymentType">payment type</param>
        /// <returns>count of the customers itax records</returns>
        public override int GetCustomerITaxAuditCount(bool isMaster, int auditID, string customerID, string name, int paymentType)
        {
            // Writes the shared field; the count goes through ItemsCount rather than a scalar.
            retVal = 0;
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_IndirectTaxAuditCount";
                // The same filters as GetCustomerIAuditListPaged without @pageIndex and @pageSize.
                // The arguments arrive with customerID before name, the reverse of the list
                // method, but binding by name makes that harmless.
                SqlParameter[] parameters = new SqlParameter[]
                {
                        new SqlParameter("@isMaster", isMaster),
                        new SqlParameter("@auditID", auditID),
                        new SqlParameter("@customerID", customerID),
                        new SqlParameter("@Name", name),
                        new SqlParameter("@paymentType",paymentType),
                };
                command.Parameters.AddRange(parameters);
                DbDataReader reader = DB.GetDataReader(command);
                retVal = ItemsCount(reader);
                if (reader != null)
                {
                    reader.Dispose();
                    reader.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// checks whether customer is still waiting for approval or approved
        /// </summary>
        /// <param name="iTaxAuditID">auidtid of customer</param>
        /// <returns>true if the customer is waiting for approval</returns>
        public override bool CheckApproval(int iTaxAuditID)
        {
            // Local bool that hides the int field retVal; it starts false and is replaced by
            // GetApporval's answer.
            bool retVal = false;
            using (DbCommand command = new SqlCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_CUS_ITaxCheckApproval";
                command.Parameters.Add(new SqlParameter("@iTaxAuditID", iTaxAuditID));
                DbDataReader reader = DB.GetDataReader(command);
                retVal = GetApporval(reader);
                if (reader != null)
                {
                    reader.Dispose();
                    reader.Close();
                }
            }
            return retVal;
        }
        #endregion

        /// <summary>
        /// To check whether the transaction id already exists
        /// </summary>
        /// <param name="itaxPayID">itax pay id</param>
        /// <param name="FinacleTransID">transaction id</param>
        /// <param name="transDate">transaction date</param>
        /// <returns>int</returns>
        public override int GetIsDuplicateFinacleTransID(int itaxPayID,string FinacleTransID,DateTime transDate)
        {
            // Writes the shared field before the lookup. Unlike GetIsDuplicateAssesseeCode, the
            // result comes from a scalar converted by Common.ConvertToInt, not from counting
            // reader rows.
            retVal = 0;
            using (DbCommand GetIsDuplicateAssesseeCodeCommand = new SqlCommand())
            {
                GetIsDuplicateAssesseeCodeCommand.CommandType = CommandType.StoredProcedure;
                GetIsDuplicateAssesseeCodeCommand.CommandText = "USP_CUS_GETITAXTRANSACTIONID";
                GetIsDuplicateAssesseeCodeCommand.Parameters.Add(new SqlParameter("@ITAXPAYID", itaxPayID));
                GetIsDuplicateAssesseeCodeCommand.Parameters.Add(new SqlParameter("@FINACLETRANSID", FinacleTransID));
                // transDate is sent as a DateTime, unlike the string dates of the report methods,
                // so SqlClient infers a date type for it.
                GetIsDuplicateAssesseeCodeCommand.Parameters.Add(new SqlParameter("@TRANSDATE", transDate));
                retVal = Common.ConvertToInt(DB.ExecuteScalar(GetIsDuplicateAssesseeCodeCommand));

            }
            return retVal;

        }

        #region Indirect tax Daily Transaction Report
        /// <summary>
        /// To get indirect tax report
        /// </summary>
        /// <param name="fromDate">from date</param>
        /// <param name="toDate">to date</param>
        /// <param name="branchID">branchID of a user</param>
        /// <returns>dataset</returns>
        public override DataSet GetITaxDailyTransactionsBranchWise(DateTime fromDate, DateTime toDate, int branchID)
        {
            // Takes DateTime bounds plus a branch, where GetITaxDailyTransactions takes string
            // dates and an approval flag; both return the whole DataSet rather than one table.
            DataSet value = new DataSet();
            using (DbCommand GetTaxInvoiceDetailPagedCommand = new SqlCommand())
            {
                GetTaxInvoiceDetailPagedCommand.CommandType = CommandType.StoredProcedure;
                GetTaxInvoiceDetailPagedCommand.CommandText = "USP_CUS_GetITaxDailyTransactionBranchWise";
                // DateTime values are sent as typed parameters, so no string formatting of the
                // dates is involved on this path.
                GetTaxInvoiceDetailPagedCommand.Parameters.Add(new SqlParameter("@fromDate", fromDate));
                GetTaxInvoiceDetailPagedCommand.Parameters.Add(new SqlParameter("@toDate", toDate));
                GetTaxInvoiceDetailPagedCommand.Parameters.Add(new SqlParameter("@BranchID", branchID));
                value = DB.GetDataSet(GetTaxInvoiceDetailPagedCommand);

            }
            return value;
        }
        #endregion
    }
}
