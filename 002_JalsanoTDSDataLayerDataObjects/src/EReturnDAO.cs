/*
 * Declares the data-access contract for e-return processing. It covers reading file and batch
 * headers, challans, deductees, salary details, counts and totals, and Form 27A data, plus
 * bulk-branch, validation and token queries and a few updates. Concrete subclasses implement the
 * abstract members, and the protected helpers at the end turn rows of a DbDataReader into the
 * business objects those members return. Collection helpers loop on Read() and hand each row to a
 * per-row mapper, which reads only the current row and never advances the reader. Helpers that
 * build a single object inside a loop keep the values of the last row read. The class has no
 * fields, so calls share no state.
 */
using System;
using System.Collections.Generic;
using Jalsano.Framework;
using System.Data;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using System.Data.SqlClient;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Abstract DAO class for the EReturns
    /// </summary>
    public abstract class EReturnDAO
    {
        #region GetEReturns
     
        /// <summary>
        /// Returns the file-level header. It takes no branch, form or quarter arguments, unlike the
        /// batch-level call below.
        /// </summary>
        public abstract eReturnFileHeader GetEReturnFileHeader();

        /// <summary>
        /// Returns the batch header for one branch, form, quarter and financial year.
        /// GeteReturnBathchHeaderFromReader builds this return type, with its ResponsiblePersons,
        /// from a reader.
        /// </summary>
        public abstract eReturnBatchHeader GetEReturnBatchHeader(int branchID, int formID, int quarter, int financialYear);

        /// <summary>
        /// Takes only branch and form, with no quarter or year, so whatever it removes is chosen by
        /// those two keys alone.
        /// </summary>
        public abstract void DeleteDummyRecords(int branchID, int formID);

        /// <summary>
        /// Challan lists come back as eReturnChallan objects, the type GeteReturnChallansFromReader
        /// builds row by row. The IsAuditTrial flag is passed through for the implementation to act
        /// on.
        /// </summary>
        public abstract List<eReturnChallan> GetEReturnLinkedChallans(int branchID, int formID, int quarter, int financialYear, bool IsAuditTrial);

        public abstract List<eReturnChallan> GetEReturnUnLinkedChallans(int branchID, int formID, int quarter, int financialYear);

        /// <summary>
        /// Narrows deductees to one challan through challanID. isExcluded and IsAuditTrial are
        /// flags handed to the implementation. GeteReturnDeducteesFromReader produces this list
        /// type.
        /// </summary>
        public abstract List<eReturnDeductee> GetEReturnLinkedDeductees(int branchID, int formID, int quarter, int challanID, bool isExcluded, int financialYear, bool IsAuditTrial);

        /// <summary>
        /// Has no challanID, unlike the linked variant above, and adds an isIB flag.
        /// </summary>
        public abstract List<eReturnDeductee> GetEReturnUnLinkedDeductees(int branchID, int formID, int quarter, bool isExcluded, int financialYear, bool isIB,bool IsAuditTrial);

        /// <summary>
        /// Salary details are keyed by branch and financial year only.
        /// GetEReturnSalaryDetailsFromReader maps this list type, including the one-element
        /// MoreDetails list on each entry.
        /// </summary>
        public abstract List<eReturnSalaryDetail> GetEReturnSalaryDetails(int branchID, int financialYear);
        /// <summary>
        /// Returns an int from the update. The shown code does not define what that int counts.
        /// </summary>
        public abstract int UpdateS10DetailToSalaryDetail(int branchId, int financialYear);

        /// <summary>
        /// Keyed by a salary detail ID, so it is called per salary record.
        /// GetEReturnSection16sFromReader maps this list type.
        /// </summary>
        public abstract List<eReturnSection16> GetEReturnSection16A(int salaryDetailID, int financialYear);

        /// <summary>
        /// Also keyed per salary detail. GetEReturnSectionVIAsFromReader maps this list type.
        /// </summary>
        public abstract List<eReturnChapterVIA> GetEReturnSectionVIA(int salaryDetailID, int financialYear);

        public abstract DataTable GetTdsDetailforTanAccount(int branchID, int formID, int quarter);
        public abstract DataTable GetForm16ADetailforTanAccount(int branchID, int formID, int quarter);
        
        /// <summary>
        /// GetDeductorTypeFromDataReader maps this list type, reading the ID, category, government
        /// flag and category code of each row.
        /// </summary>
        public abstract List<DeductorType> GetDeductorType(int financialYear);

        /// <summary>
        /// GetTaxSectionsCollection maps this list type. That helper returns an empty list, never
        /// null, when the reader is null.
        /// </summary>
        public abstract List<TaxSections> GetTaxSections(int formID, int quarter, int branchID, int financialYear);

        public abstract int GetInvalidStatusDeductionCount(int branchID, int formID, int quarter);

        public abstract int GetInvalidStatusChallanCount(int branchID, int formID, int quarter);

        /// <summary>
        /// The result type EReturnChallanCount matches what GetChallanTotalCountAmountFromReader
        /// fills: count, total amount and challan total.
        /// </summary>
        public abstract EReturnChallanCount GetChallanTotalCountAmount(int branchID, int formID, int quarter, bool IsAuditTrial);

        /// <summary>
        /// Returns the same EReturnChallanCount shape as the real-challan totals, with the
        /// PAN-exclusion and isIB filters added.
        /// </summary>
        public abstract EReturnChallanCount GetDummyChallanTotalCountAmount(int branchID, int formID, int quarter, bool isExcludePan, bool IsIB, bool IsAuditTrial);

        /// <summary>
        /// GetDeducteeTotalCountAmountFromReader fills this result type: deductee count, total tax
        /// deducted and total payment made.
        /// </summary>
        public abstract EReturnDeducteeCount GetDeducteeTotalCountAmount(int branchID, int formID, int quarter, bool isExcludePan, int financialYear, bool isIB, bool IsAuditTrial);

        /// <summary>
        /// Takes formID and quarter as short, while most members here take int, so callers holding
        /// int values must cast.
        /// </summary>
        public abstract int GetEreturnUnlinkedDeductionCount(int branchID, short formID, short quarter, bool IsAuditTrial);

        #endregion

        #region Form27A

        /// <summary>
        /// Saves a Form27A and returns an int. GetForm27ADetailFromReader is the matching mapper
        /// for reading one back.
        /// </summary>
        public abstract int SaveForm27A(Form27A form27A);

        /// <summary>
        /// Returns a typed Form27A. The reports variant below returns the same keys as a raw
        /// DataTable instead.
        /// </summary>
        public abstract Form27A GetForm27ADetail(int branchID, int formID, int quarter);

        public abstract DataTable GetForm27ADetailForReports(int branchID, int formID, int quarter);
        #endregion
        #region LVPG

        /// <summary>
        /// Returns an int array. The shown code does not fix its length or the meaning of each
        /// slot.
        /// </summary>
        public abstract int[] GetValidPanPercentage(int branchID, short formID, short quarter, int financialYear, bool isExcludePan, bool IsAuditTrial);

        public abstract bool UpdateIsExcludePAN(int branchID, bool isExcludePan);

        /// <summary>
        /// isDeduction selects which kind of record ID refers to when the e-return ID is saved
        /// against it.
        /// </summary>
        public abstract int SaveEreturnID(bool isDeduction, int ereturnID, int ID, int finYear);

        /// <summary>
        /// Takes a record type plus parent and child IDs, a name and a PAN, and returns a string
        /// built by the implementation.
        /// </summary>
        public abstract string GetDetailstoIdentifyError(string recordType, int branchID, int formID, int quarter, int parenID, int childID, string name, string pan);

        #endregion

        /// <summary>
        /// To Add/remove records in processIDMpg table
        /// </summary>      
        public abstract int SaveRemoveProcessID(int branchID, int formID, int quarter, int processID, int finYear, bool isSave);
        /// <summary>
        /// To get Process ID
        /// </summary>      
        public abstract DataTable GetProcessID(int branchID, int formID, int quarter, int finYear);

        /// <summary>
        /// For Payment
        /// </summary>      
        public abstract bool CheckForModeOfPayment(int branchID, int formID, int quarter,bool isRegular);

        /// <summary>
        /// Pre Validate deduction total against challan total
        /// </summary>      
        public abstract bool IsDeductionGreaterthanChallanTotal(int branchID, int formID, int quarter);

        /// <summary>
        /// Takes only a quarter and a record count, with no branch.
        /// </summary>
        public abstract DataTable GeteReturnBulk(int quarter, int recordCount);
        
        /// <summary>
        /// Returns a DataSet, which can carry several result tables, rather than a single
        /// DataTable. The form and quarter arguments are short here.
        /// </summary>
        public abstract DataSet GetTraceValidationData(int branchID, short form, short quarter);
        
        public abstract DataSet GetExcludeRecords(int branchID, int form, int quarter);

        /// <summary>
        /// The token read here is a string. UpdateTokenNo below writes it back under the same
        /// branch, form and quarter keys.
        /// </summary>
        public abstract string GetTokenNo(int branchID, int formID, int quarter);
        
        public abstract bool UpdateTokenNo(string tokenNo, int branchID, int formID, int quarter);
        #region BulkEreturn
        /// <summary>
        /// Paged by pageIndex and pageSize. GetBulkEreturnBranchesCount takes the same filters
        /// without paging, so the caller can size the pager from it.
        /// </summary>
        public abstract DataTable GetBulkEreturnBranches(int pageIndex, int pageSize, int FormId, int Quarter, int BranchId, bool isSB, int currentBranchId);
        /// <summary>
        /// Should be given the same FormId, Quarter, BranchId, isSB and currentBranchId as the
        /// paged call, so the count matches the pages shown.
        /// </summary>
        public abstract int GetBulkEreturnBranchesCount(int FormId, int Quarter, int BranchId, bool isSB, int currentBranchId);
        public abstract DataTable GetBulkEreturnISREQCheck(bool isSB, int branchID);
        /// <summary>
        /// Adds an isValidated filter to the paged branch query above.
        /// </summary>
        public abstract DataTable GetBulkEreturnBranchesInitiate(int pageIndex, int pageSize, int FormId, int Quarter, int BranchId, bool isValidated, bool isSB, int currentBranchId);
        public abstract DataTable GetBulkEreturnHistory (int FormId, int Quarter, int BranchId, bool isValidated);
        #endregion
        #region Output Tramsmission
        /// <summary>
        /// Takes a separate acknowledgement argument and e-return argument for each of the four
        /// form types: 24, 26, 27 and 27E.
        /// </summary>
        public abstract DataTable GeteReturnDetail(int branchID, int F24Ack,int F26Ack,int F27Ack,int F27EAck, int F24eReturn, int F26eReturn, int F27eReturn, int F27EeReturn);
        #endregion

        public abstract int GetInvalidDeductionCount(int branchID, int formID, int quarter);
        /// <summary>
        /// Pre Validate Challan
        /// </summary>      
        public abstract bool CheckForChallanNumber(int branchID, int formID, int quarter);

        public abstract DataSet GetDeducteesHavingBankPan(int branchId, int formId, int quarter);
        public abstract DataSet ValidateDedCertNo(int branchID, int formID, int quarter);
        public abstract bool CheckUnlinkedZeroTDS(int branchID, int formID, int quarter);
        public abstract DataSet GetInvalidRemittanceRecords(int branchid);
        public abstract bool CheckTaxpayableExits(int branchid);
        public abstract DataSet GetInvalidITRateAndCertNoRecords(int branchId, int formId, int quarter); 
        public abstract string GetTRACESRequiredParameters(int branchId, int quarter);
        public abstract string GetTRACESDataForDirectLogin(int branchId, string bankCode);
        public abstract void SaveTracesAuditInfo(int branchId, string userName, string branchInfo);
        public abstract int TracesDataAudit(int userId, int branchid);

        public abstract void CheckBGLCodeInZeroTDS(int branchID, int formID, int quarter);
        /// <summary>
        /// Performs an update in bulk and returns a DataTable rather than a count.
        /// </summary>
        public abstract DataTable UpdateDeductionEReturnIDInBulk(int branchId, int formId, int quarter, bool IsExclude, int finYear);

        #region DataConversion

        /// <summary>
        /// Helper function to fill eReturnBatchHeader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected eReturnBatchHeader GeteReturnBathchHeaderFromReader(DbDataReader reader)
        {
            // Stays null when the reader is null, so callers must check for null before using the
            // header.
            eReturnBatchHeader batchHeader = null;
            if (reader != null)                
            {
                // Created before any row is read, so a reader with no rows still yields a header,
                // with default values and an empty responsible person, rather than null.
                batchHeader = new eReturnBatchHeader();
                // Attached to the header before the loop. The loop then fills this same object in
                // place, so the header's ResponsiblePersons ends up holding the row values.
                ResponsiblePerson respPerson = new ResponsiblePerson();
                batchHeader.ResponsiblePersons = respPerson;
                // Every row overwrites every field, so when the query returns several rows, the
                // last row read wins. For two rows with DeductorID 5 and then 7, the header ends
                // with 7.
                while (reader.Read())
                {
                    // Convert.ToInt32 and Convert.ToBoolean throw InvalidCastException on
                    // DBNull.Value, so the columns read this way must be non-null in the result
                    // set.
                    batchHeader.DeductorID = Convert.ToInt32(reader["DeductorID"]);
                    batchHeader.DeductorName = reader["DeductorName"].ToString();
                    batchHeader.Address1 = reader["DAddress1"].ToString();
                    batchHeader.Address2 = reader["DAddress2"].ToString();
                    batchHeader.Address3 = reader["DAddress3"].ToString();
                    batchHeader.Address4 = reader["DAddress4"].ToString();
                    batchHeader.Address5 = reader["DAddress5"].ToString();
                    batchHeader.StateID = Convert.ToInt32(reader["DStateID"]);
                    batchHeader.AddressChange = Convert.ToBoolean(reader["DIsAddressChanged"]);
                    batchHeader.FinancialYear = Convert.ToInt32(reader["FinancialYear"]);
                    batchHeader.TAN = Convert.ToString(reader["DTAN"]);
                    batchHeader.PAN = Convert.ToString(reader["DPAN"]);
                    batchHeader.PinCode = Convert.ToString(reader["DPinCode"]);
                    batchHeader.EmailAddress = Convert.ToString(reader["DEmailAddress"]);
                    batchHeader.STDCode = Convert.ToString(reader["DSTDCode"]);
                    batchHeader.PhoneNumber = Convert.ToString(reader["DPhoneNumber"]);
                    batchHeader.IsResident = Convert.ToBoolean(reader["DIsResident"]);
                    batchHeader.IsTDSExisting = Convert.ToBoolean(reader["DIsTDSExisting"]);
                    batchHeader.FaxNumber = Convert.ToString(reader["DFaxNumber"]);
                    batchHeader.ReturnType = Convert.ToInt16(reader["ReturnType"]);
                    batchHeader.IsAOApproved = Convert.ToBoolean(reader["DIsAOApproved"]);
                    batchHeader.AOApprovalNumber = Convert.ToString(reader["DAOApprovalNumber"]);
                    batchHeader.AODesignation = Convert.ToString(reader["DAODesignation"]);
                    batchHeader.StatusID = Convert.ToInt16(reader["StatusID"]);
                    batchHeader.DeductorTypeID = Common.ConvertToInt(reader["DeductorTypeID"]);
                    // A NULL GovtAddStateID becomes -1 instead of throwing, so -1 is the value for
                    // no state. Any other value goes through Convert.ToInt32 as usual.
                    batchHeader.GovtAddStateID = Convert.ToInt32(((reader["GovtAddStateID"]) != DBNull.Value) ? reader["GovtAddStateID"] : -1);
                    batchHeader.GovtAddPAOCode = Convert.ToString(reader["GovtAddPAOCode"]);
                    batchHeader.GovtAddPAORegnNo = Convert.ToString(reader["GovtAddPAORegnNo"]);
                    batchHeader.GovtAddDDOCode = Convert.ToString(reader["GovtAddDDOCode"]);
                    batchHeader.GovtAddDDORegnNo = Convert.ToString(reader["GovtAddDDORegnNo"]);
                    // GovtAddMinistry is handled the same way, with NULL mapped to -1 before the
                    // Int16 conversion.
                    batchHeader.GovtAddMinistry = Convert.ToInt16(((reader["GovtAddMinistry"]) != DBNull.Value) ? reader["GovtAddMinistry"] : -1);
                    batchHeader.GovtAddOtherName = Convert.ToString(reader["GovtAddOtherName"]);
                    batchHeader.BranchID = Convert.ToInt32(reader["BranchID"]);  
                    batchHeader.GovtAddAIN = reader["GOVTADDAIN"].ToString();
                    // A direct cast from object unboxes, so the boxed column value must be exactly
                    // the enum's underlying type. Any other numeric type throws
                    // InvalidCastException. The challan mapper instead converts through
                    // Convert.ToInt16 first.
                    batchHeader.Quarter = (Quarter)reader["Quarter"];
                    batchHeader.AlternateEmailAddress = reader["DALTERNATEEMAIL"].ToString();
                    batchHeader.AlternatePhoneNumber = reader["DALTERNATEPHONE"].ToString();
                    batchHeader.AlternateSTDCode = reader["DALTERNATESTD"].ToString();
                    // GSTIN goes through Common.ConvertToString, while the neighbouring string
                    // columns use Convert.ToString or ToString().
                    batchHeader.GSTIN = Common.ConvertToString(reader["GSTIN"]);

                    //Set eReturn_ResponsiblePerson Values
                    respPerson.PersonID = Convert.ToInt32(reader["RPID"]);
                    // Reads the same DeductorID column as the header, so the responsible person
                    // and the header always carry the same deductor ID.
                    respPerson.DeductorID = Convert.ToInt32(reader["DeductorID"]);
                    respPerson.PersonName = Convert.ToString(reader["RPName"]);
                    respPerson.Address1 = Convert.ToString(reader["RpAddress1"]);
                    respPerson.Address2 = Convert.ToString(reader["RPAddress2"]);
                    respPerson.Address3 = Convert.ToString(reader["RPAddress3"]);
                    respPerson.Address4 = Convert.ToString(reader["RPAddress4"]);
                    respPerson.Address5 = Convert.ToString(reader["RPAddress5"]);
                    respPerson.PinCode = Convert.ToString(reader["RPPinCode"]);
                    respPerson.StateID = Convert.ToInt32(reader["RPStateID"]);
                    respPerson.AddressChange = Convert.ToBoolean(reader["RPIsAddressChanged"]);
                    respPerson.STDCode = Convert.ToString(reader["RPStdCode"]);
                    respPerson.PhoneNumber = Convert.ToString(reader["RPPhoneNumber"]);
                    respPerson.Designation = Convert.ToString(reader["RPDesignation"]);
                    respPerson.EmailAddress = Convert.ToString(reader["RPEmailAddress"]);
                    respPerson.MobileNumber = Convert.ToString(reader["RPMobileNumber"]);
                    respPerson.FaxNumber = Convert.ToString(reader["RPFaxNumber"]);
                    respPerson.Gender = Convert.ToString(reader["RPGender"]);
                    respPerson.FatherName = Convert.ToString(reader["RPFatherName"]);
                    respPerson.AlternateEmailAddress = reader["RPALTERNATEEMAIL"].ToString();
                    respPerson.AlternatePhoneNumber = reader["RPALTERNATEPHONE"].ToString();
                    respPerson.AlternateSTDCode = reader["RPALTERNATESTD"].ToString(); 
                    // ResponsiblePersonPAN is filled from the TANREGISTRATION column, not from a
                    // column named for a PAN.
                    respPerson.ResponsiblePersonPAN = reader["TANREGISTRATION"].ToString(); 
                }
            }
            // Null only when the reader was null. Otherwise it holds the values of the last row
            // read.
            return batchHeader;
        } 

        /// <summary>
        /// Helper function to fill eReturnChallan Collection
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected List<eReturnChallan> GeteReturnChallansFromReader(DbDataReader reader) 
        {
            // Stays null for a null reader. A reader with no rows yields an empty list instead, so
            // callers can tell the two cases apart.
            List<eReturnChallan> challanCollection = null;
            if (reader != null)
            {
                challanCollection = new List<eReturnChallan>();

                while (reader.Read())
                {
                    // The row mapper reads the row this Read() just advanced to. The list order is
                    // the result-set order.
                    challanCollection.Add(GeteReturnChallanFromReader(reader));
                }
            }
            return challanCollection;
        }

        /// <summary>
        /// Helper function to fill Single instance of eReturnChallan
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected eReturnChallan GeteReturnChallanFromReader(DbDataReader reader)
        {
            // Reads only the current row and does not call Read(), so the caller must already have
            // positioned the reader. Every column named below must exist in the result set, or the
            // indexer throws.
            return new eReturnChallan()
            {
                ChallanID = Convert.ToInt32(reader["ChallanID"]),                
                BranchID = Convert.ToInt32(reader["BranchID"]),
                Quarter=(Quarter)Convert.ToInt16(reader["Quarter"]),
                FormType=(FormType)Convert.ToInt16(reader["FormType"]),
                EReturnID = Convert.ToInt32(reader["eReturnID"]),
                LinkDeductionCount = Convert.ToInt32(reader["LinkDeductionCount"]),
                IsNillChallan = Convert.ToString(reader["IsNillChallan"]),
                IsUpdateChallan = Convert.ToInt16(reader["IsUpdateChallan"]),             
                ModeOfPayment = (Framework.ModeOfPayment)Convert.ToInt16(reader["ModeOfPayment"]),
                BankChallanNumber = Convert.ToString(reader["BankChallanNumber"]),
                LastBankChallanNumber= Convert.ToString(reader["LastBankChallanNumber"]),
                TransferVoucherNumber= Convert.ToString(reader["TransferVoucherNumber"]),
                LastTransferVoucherNumber= Convert.ToString(reader["LastTransferVoucherNumber"]),
                BankID = Convert.ToInt32(reader["BankID"]),
                LastBankID= Convert.ToInt32(reader["LastBankID"]),
                ChallanPaidDate = Common.ConvertToDateTime(reader["ChallanPaidDate"]),
                LastChallanPaidDate = Common.ConvertToDateTime(reader["LastChallanPaidDate"]),
                DateOfDebit = Common.ConvertToDateTime(reader["DateOfDebit"]),
                SectionID = Convert.ToInt32(reader["SectionID"]),
                SectionName = Convert.ToString(reader["SectionName"]),
                IncomeTax = Convert.ToDouble(reader["IncomeTax"]),
                Surcharge = Convert.ToDouble(reader["Surcharge"]),
                EducationCess = Convert.ToDouble(reader["EducationCess"]),
                Interest = Convert.ToDouble(reader["Interest"]),
                Penalty = Convert.ToDouble(reader["Penalty"]),
                Others = Convert.ToDouble(reader["Others"]),
                TotalChallanAmount = Convert.ToDouble(reader["ChallanTotalAmount"]),
                LastTotalChallanAmount = Convert.ToDouble(reader["LastChallanTotalAmount"]),
                IsCompany = Convert.ToBoolean(reader["IsCompany"]),
                ChequeNumber = Convert.ToString(reader["ChequeNumber"]),
                ChequeDate = Common.ConvertToDateTime(reader["ChequeDate"]),
                ChequeDrawnOn = Convert.ToString(reader["ChequeDrawnOn"]),
                TransactionReferenceNumber = Convert.ToString(reader["TransferReferenceNumber"]),
                BankBSRCode = Convert.ToString(reader["BankCode"]),
                TVReceiptNo = Common.ConvertToString(reader["TVRECEIPTNUMBER"]),
                Fee = Common.ConvertToDouble(reader["FEE"]),
                MinorHead = Common.ConvertToInt(reader["MINORHEAD"])
            };
        }

        /// <summary>
        /// Helper function to fill eReturnDeductee Collection
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected List<eReturnDeductee> GeteReturnDeducteesFromReader(DbDataReader reader)
        {
            // Follows the same null-versus-empty rule as the challan list: a null reader gives
            // null, and a reader with no rows gives an empty list.
            List<eReturnDeductee> deducteeCollection = null;
            if (reader != null)
            {
                deducteeCollection = new List<eReturnDeductee>();
                while (reader.Read())
                {
                    // Each call maps only the current row. The loop here is the only place the
                    // reader advances.
                    deducteeCollection.Add(GeteReturnDeducteeFromReader(reader));
                }
            }
            return deducteeCollection;
        }

        /// <summary>
        /// Helper function to fill Single instance of eReturnDeductee
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private eReturnDeductee GeteReturnDeducteeFromReader(DbDataReader reader)
        {
            // Private, so only GeteReturnDeducteesFromReader calls it, once per row.
            eReturnDeductee deductee = new eReturnDeductee();

            deductee.DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]);
            deductee.DeducteeName = Convert.ToString(reader["NAME"]);
            deductee.DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]);
            deductee.Quarter = (Quarter)Common.ConvertToInt(reader["QUARTER"]);
            deductee.BranchId = Common.ConvertToInt(reader["BRANCHID"]);
            // FormType is set here and later decides which optional columns are read. It must be
            // assigned before the DEDUCTEECODE and REMARKS checks below.
            deductee.FormType = (FormType)Common.ConvertToShort(reader["FORMID"]);
            deductee.EReturnID = Common.ConvertToInt(reader["ERETURNID"]);
            deductee.Mode = Common.ConvertToString(reader["MODE"]);
            deductee.DeducteePAN = Common.ConvertToString(reader["PAN"]);
            deductee.DeducteePANReference = Common.ConvertToString(reader["PANREFERENCE"]);
            deductee.IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]);
            deductee.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
            deductee.EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
            // TaxDeducted and TotalTaxDeposited both come from the TOTALDEDUCTED column, so the
            // two always hold the same value after mapping.
            deductee.TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
            deductee.TotalTaxDeposited = Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
            deductee.AmtCashDrawn = Common.ConvertToDouble(reader["AMTCASHDRAWN"]);
            deductee.AmountOfPayment = Common.ConvertToDouble(reader["PAYMENTMADE"]);
            deductee.PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]);
            deductee.TaxDeductedDate = Common.ConvertToDateTime(reader["DEDUCTEDDATE"]);
            deductee.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
            deductee.SectionName = Convert.ToString(reader["SECTIONNAME"]);
            deductee.IncomeTaxRate = Common.ConvertToDouble(reader["INCOMETAXRATE"]);
            deductee.SurchargeRate = Common.ConvertToDouble(reader["SURCHARGERATE"]);
            deductee.EducationCessRate = Common.ConvertToDouble(reader["EDUCATIONCESSRATE"]);
            deductee.TaxDeductedRate = Common.ConvertToDouble(reader["TAXRATE"]);
            deductee.IsTaxInfoEditable = Common.ConvertToBoolean(reader["ISTAXINFOEDITABLE"]);
            deductee.NonDeductionReason = Common.ConvertToInt(reader["NONDEDREASON"]);
            deductee.BookEntry = Common.ConvertToBoolean(reader["ISBOOKENTRY"]);
            deductee.GrossingUp = Common.ConvertToBoolean(reader["ISGROSSINGUP"]);
            deductee.UTN = Common.ConvertToString(reader["UTN"]);
            deductee.IsPANValidatedByITD = Common.ConvertToBoolean(reader["ISPANVALIDBYITD"]);
            deductee.DeducteeSerialNo = Common.ConvertToInt(reader["SERIALNO"]);
            deductee.TotalValueofPurchase = Common.ConvertToDouble(reader["TOTALVALUEOFPURCHASE"]);
            deductee.CertNo = reader["CERTNO"].ToString();
            // Convert.ToChar on a string needs exactly one character: an empty or longer string
            // throws FormatException, and DBNull.Value throws InvalidCastException.
            deductee.TDSRateasPer = Convert.ToChar(reader["TDSRATEASPER"]);
            deductee.RemittanceID = Common.ConvertToInt(reader["REMITTANCEID"]);
            deductee.AckNo = reader["ACKNO"].ToString();
            deductee.CountryID = Common.ConvertToInt(reader["COUNTRYID"]);
            // The result set for Form24Q is not expected to carry DEDUCTEECODE, so the column is
            // read only for other forms. Reading it there would throw IndexOutOfRange.
            if (Convert.ToInt16(deductee.FormType) != (int)Framework.FormType.Form24)
            {
                // Left at its default for Form24 rows, so code reading DeducteeCode gets no column
                // value for those.
                deductee.DeducteeCode = Convert.ToString(reader["DEDUCTEECODE"]);
            }
            deductee.emailDed = Convert.ToString(reader["EMAILDED"]);
            deductee.contactNoDed = Convert.ToString(reader["CONTACTNODED"]);
            deductee.addressDed = Convert.ToString(reader["ADDRESSDED"]);
            deductee.identNumDed = Convert.ToString(reader["IDENTNUMDED"]);
            // REMARKS1 and REMARKS3 are read only for Form26 rows. For other forms the columns
            // need not exist, and the properties keep their defaults.
            if (deductee.FormType == FormType.Form26)
            {
                deductee.Remarks1 = Common.ConvertToString(reader["REMARKS1"]);
                deductee.Remarks3 = Common.ConvertToString(reader["REMARKS3"]);
            }

            return deductee;
        }

        /// <summary>
        /// Helper function to fill eReturnSalaryDetail Collection
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected List<eReturnSalaryDetail> GetEReturnSalaryDetailsFromReader(DbDataReader reader)
        {
            // A null reader gives null and a reader with no rows gives an empty list, as with the
            // other list helpers.
            List<eReturnSalaryDetail> salaryDetailCollection = null;
            if (reader != null)
            {
                salaryDetailCollection = new List<eReturnSalaryDetail>();

                while (reader.Read())
                {
                    salaryDetailCollection.Add(GetEReturnSalaryDetailFromReader(reader));
                }
            }
            return salaryDetailCollection;
        }

        /// <summary>
        /// Helper function to fill Single instance of eReturnSalaryDetail
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private eReturnSalaryDetail GetEReturnSalaryDetailFromReader(DbDataReader reader)
        {
            // Private, so it is reached only through GetEReturnSalaryDetailsFromReader. It maps
            // one row and also derives the landlord, lender and superannuation flags from that
            // row.
            eReturnSalaryDetail salaryDetail = new eReturnSalaryDetail();

            salaryDetail.SalaryDetailID = Common.ConvertToInt(reader["SALARYDETAILID"]);
            salaryDetail.EmployeePAN = Common.ConvertToString(reader["PAN"]);
            salaryDetail.EmployeePANReference = Common.ConvertToString(reader["PANREFERENCE"]);
            salaryDetail.EmployeeName = Common.ConvertToString(reader["NAME"]);
            salaryDetail.EmployeeGender = Common.ConvertToString(reader["GENDER"]);
            salaryDetail.IsSeniorCitizen = Common.ConvertToInt(reader["ISSENIORCITIZEN"]);
            salaryDetail.EmploymentFrom = Common.ConvertToDateTime(reader["EMPLOYMENTFROM"]);
            salaryDetail.EmploymentTo = Common.ConvertToDateTime(reader["EMPLOYMENTTO"]);
            salaryDetail.GrossSalary = Common.ConvertToDouble(reader["GROSSSALARY"]);
            salaryDetail.TotalDeductionSection16 = Common.ConvertToDouble(reader["DEDUCTIONUS16"]);
            salaryDetail.IncomeFromSalary = Common.ConvertToDouble(reader["INCOMEFROMSALARIES"]);
            salaryDetail.OtherIncome = Common.ConvertToDouble(reader["OTHERINCOME"]);
            salaryDetail.GrossTotalIncome = Common.ConvertToDouble(reader["GROSSTOTALINCOME"]);
            salaryDetail.TotalDeductionVIA = Common.ConvertToDouble(reader["TOTALDEDUNDERCHAPTERVIA"]);
            salaryDetail.TotalTaxableIncome = Common.ConvertToDouble(reader["TOTALTAXABLEINCOME"]);
            salaryDetail.IncomeTaxOnTotalAmount = Common.ConvertToDouble(reader["TAXONTOTALINCOME"]);
            salaryDetail.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
            salaryDetail.EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
            salaryDetail.TotalUS89Relief = Common.ConvertToDouble(reader["RELIEFUS89"]);
            salaryDetail.NetIncomeTaxPayable = Common.ConvertToDouble(reader["NETTAXPAYABLE"]);
            salaryDetail.TotalTDS = Common.ConvertToDouble(reader["TOTALTDS"]);
            // ShortFall is filled from the TAXPAYABLE column.
            salaryDetail.ShortFall = Common.ConvertToDouble(reader["TAXPAYABLE"]);
            salaryDetail.EmployeeSerialNo = Common.ConvertToInt(reader["SERIALNO"]);
            salaryDetail.DeducteeID = Common.ConvertToInt(reader["DeducteeID"]);
            salaryDetail.SalaryFromPrevEmployment = Common.ConvertToDouble(reader["SALARYFROMPREVEMP"]);
            salaryDetail.PrevEmpTotal = Common.ConvertToDouble(reader["PREVTOTAL"]);
            salaryDetail.ManualTotal = Common.ConvertToDouble(reader["MANUALTOTAL"]);
            // Any positive IsValidPAN value maps to true. Zero or a negative value maps to false.
            salaryDetail.IsValidPAN = Common.ConvertToInt(reader["IsValidPAN"])>0?true:false;
            salaryDetail.CreditUS87A = Common.ConvertToDouble(reader["CREDITUS87A"]);
            salaryDetail.TaxablePerquisites = Common.ConvertToDouble(reader["TAXABLEPERQUISITES"]);
            salaryDetail.ProfitLieu = Common.ConvertToDouble(reader["PROFITLIEU"]);
            salaryDetail.s10LTA = Common.ConvertToDouble(reader["S10LTA"]);
            salaryDetail.s10Gratutiy = Common.ConvertToDouble(reader["S10GRATUITY"]);
            salaryDetail.s10Pension = Common.ConvertToDouble(reader["S10PENSION"]);
            salaryDetail.s10LSE = Common.ConvertToDouble(reader["S10LSE"]);
            salaryDetail.s10HRA = Common.ConvertToDouble(reader["S10HRA"]);
            salaryDetail.s10Other = Common.ConvertToDouble(reader["S10OTH"]);
            salaryDetail.s10Total = Common.ConvertToDouble(reader["S10TOTAL"]);
            salaryDetail.IncomeFromHouseProperty = Common.ConvertToDouble(reader["INCOMEFROMHOUSEPROPERTY"]);
            salaryDetail.VIA80CCE = Common.ConvertToDouble(reader["AMOUNT80CCE"]);
            // SAFTaxDeducted is read again below into MoreDetails.TaxDeducted, so both hold the
            // same value.
            salaryDetail.SAFTaxDeducted = Common.ConvertToDouble(reader["SAFTAXDEDUCTED"]);

            // Holds the landlord, lender and superannuation columns of the same row. It ends up as
            // the only element of salaryDetail.MoreDetails.
            MoreDetails moreDetails = new MoreDetails();
            moreDetails.PANLL1 = Common.ConvertToString(reader["PANLL1"]);
            moreDetails.PANLL2 = Common.ConvertToString(reader["PANLL2"]);
            moreDetails.PANLL3 = Common.ConvertToString(reader["PANLL3"]);
            moreDetails.PANLL4 = Common.ConvertToString(reader["PANLL4"]);
            moreDetails.NameLL1 = Common.ConvertToString(reader["NAMELL1"]);
            moreDetails.NameLL2 = Common.ConvertToString(reader["NAMELL2"]);
            moreDetails.NameLL3 = Common.ConvertToString(reader["NAMELL3"]);
            moreDetails.NameLL4 = Common.ConvertToString(reader["NAMELL4"]);
            moreDetails.PANLend1 = Common.ConvertToString(reader["PANLEND1"]);
            moreDetails.PANLend2 = Common.ConvertToString(reader["PANLEND2"]);
            moreDetails.PANLend3 = Common.ConvertToString(reader["PANLEND3"]);
            moreDetails.PANLend4 = Common.ConvertToString(reader["PANLEND4"]);
            moreDetails.NameLend1 = Common.ConvertToString(reader["NAMELEND1"]);
            moreDetails.NameLend2 = Common.ConvertToString(reader["NAMELEND2"]);
            moreDetails.NameLend3 = Common.ConvertToString(reader["NAMELEND3"]);
            moreDetails.NameLend4 = Common.ConvertToString(reader["NAMELEND4"]);
            moreDetails.superannuationName = Common.ConvertToString(reader["SAFNAME"]);
            moreDetails.ContributionFrom = Common.ConvertToDateTime(reader["SAFFROMDATE"]);
            moreDetails.ContributionTo = Common.ConvertToDateTime(reader["SAFTODATE"]);
            moreDetails.ContributionRepaid = Common.ConvertToDouble(reader["AMTREPAID"]);
            moreDetails.AverageTaxRate = Common.ConvertToDouble(reader["SAFTAXRATE"]);
            moreDetails.TaxDeducted = Common.ConvertToDouble(reader["SAFTAXDEDUCTED"]);
          
            // Counts landlord PANs only while they are contiguous from slot 1. The nesting stops
            // at the first empty slot. With PANLL1 and PANLL2 filled and PANLL3 empty, count is 2
            // whatever PANLL4 holds, and with PANLL1 empty it is 0.
            int count = 0;
            if (moreDetails.PANLL1 != "")
            {
                count++;
                if (moreDetails.PANLL2 != "")
                {
                    count++;
                    if (moreDetails.PANLL3 != "")
                    {
                        count++;
                        if (moreDetails.PANLL4 != "")
                        {
                            count++;
                        }
                    }
                }
            }
            // HRAClaim becomes "Y" when at least one leading landlord PAN is present and "N"
            // otherwise. LandLordCount gets the count in both branches.
            if (count > 0)
            {
                moreDetails.HRAClaim = "Y";
                moreDetails.LandLordCount = count;
            }
            else
            {
                moreDetails.HRAClaim = "N";
                moreDetails.LandLordCount = count;             
            }
            // Reset so the lender tally starts from zero and does not add to the landlord count.
            count = 0;
            // Uses the same contiguous rule for lender PANs. For example, PANLend1 filled and
            // PANLend2 empty gives 1 even if PANLend3 is filled.
            if (moreDetails.PANLend1 != "")
            {
                count++;
                if (moreDetails.PANLend2 != "")
                {
                    count++;
                    if (moreDetails.PANLend3 != "")
                    {
                        count++;
                        if (moreDetails.PANLend4 != "")
                        {
                            count++;
                        }
                    }
                }
            }
            // InterestPaid becomes "Y" or "N" by the same rule as HRAClaim, and LenderCount gets
            // the count either way.
            if (count > 0)
            {
                moreDetails.InterestPaid = "Y";
                moreDetails.LenderCount = count;
            }
            else
            {
                moreDetails.InterestPaid = "N";
                moreDetails.LenderCount= count;
            }
            // Uses .Length, so superannuationName must be non-null here. An empty name takes the
            // "N" branch.
            if (moreDetails.superannuationName.Length>0)
            {
                moreDetails.SuperAnnFund = "Y";
                // For example, a GrossTotalIncome of 500000 with ContributionRepaid of 20000 gives
                // an SAFGross of 520000. The value is 0 when no fund name is present.
                moreDetails.SAFGross = salaryDetail.GrossTotalIncome + moreDetails.ContributionRepaid;
            }
            else
            {
                moreDetails.SuperAnnFund = "N";
                moreDetails.SAFGross = 0;
            }
            // The list always holds exactly one MoreDetails, built from this same row.
            List<MoreDetails> mDetails = new List<MoreDetails>();
            mDetails.Add(moreDetails);
            salaryDetail.MoreDetails = mDetails;
           
            return salaryDetail;
        }

        /// <summary>
        /// Helper function to fill eReturnSection16 Collection
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected List<eReturnSection16> GetEReturnSection16sFromReader(DbDataReader reader)
        {
            // A null reader gives null and a reader with no rows gives an empty list.
            List<eReturnSection16> salarySection16Collection = null;
            if (reader != null)
            {
                salarySection16Collection = new List<eReturnSection16>();
                while (reader.Read())
                {
                    salarySection16Collection.Add(GetEReturnSection16FromReader(reader));
                }
            }
            return salarySection16Collection;
        }

        /// <summary>
        /// Helper function to fill Single instance of eReturnSection16
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private eReturnSection16 GetEReturnSection16FromReader(DbDataReader reader)
        {
            // The ID comes from SALARYSECTIONID and the amount from AMOUNT. Only these three
            // columns are read.
            return new eReturnSection16()
            {
                Section16SectionID = Common.ConvertToInt(reader["SALARYSECTIONID"]),
                Section16SectionName = Common.ConvertToString(reader["SECTIONNAME"]),
                DeductionAmount = Common.ConvertToDouble(reader["AMOUNT"])
            };
        }

        /// <summary>
        /// Helper function to fill eReturnChapterVIA Collection
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected List<eReturnChapterVIA> GetEReturnSectionVIAsFromReader(DbDataReader reader)
        {
            // Same pattern again: null for a null reader, an empty list for a reader with no rows.
            List<eReturnChapterVIA> salarySectionVIACollection = null;

            if (reader != null)
            {
                salarySectionVIACollection = new List<eReturnChapterVIA>();

                while (reader.Read())
                {
                    salarySectionVIACollection.Add(GetEReturnSectionVIAFromReader(reader));
                }
            }
            return salarySectionVIACollection;
        }

        /// <summary>
        /// Helper function to fill Single instance of eReturnChapterVIA
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private eReturnChapterVIA GetEReturnSectionVIAFromReader(DbDataReader reader)
        {
            // DeductionAmount reads TOTALAMOUNT. Gross and qualifying amounts come from their own
            // columns.
            return new eReturnChapterVIA()
            {
                SectionVIASectionName = Common.ConvertToString(reader["SECTIONNAME"]),
                DeductionAmount = Common.ConvertToDouble(reader["TOTALAMOUNT"]),
                GrossAmount = Common.ConvertToDouble(reader["GROSSAMOUNT"]),
                QualifyingAmount = Common.ConvertToDouble(reader["QUALIFYINGAMOUNT"])
            };
        }

        /// <summary>
        /// Returns null for a null reader. Each row's fields are filled inline, with no separate
        /// row mapper.
        /// </summary>
        protected List<DeductorType> GetDeductorTypeFromDataReader(DbDataReader reader)
        {
            List<DeductorType> DeductorTypeList = null;
            if (reader != null)
            {
                DeductorTypeList = new List<DeductorType>();

                while (reader.Read())
                {
                    DeductorType deductortype = new DeductorType();
                    deductortype.DeductorTypeID = Convert.ToInt32(reader["DeductorTypeID"]);
                    deductortype.DeductorCategory = reader["DeductorCategory"].ToString();
                    // Convert.ToBoolean throws on DBNull.Value, so IsGovernment must be non-null
                    // in every row.
                    deductortype.IsGovernment = Convert.ToBoolean(reader["IsGovernment"]);
                    deductortype.CategoryCode = reader["CategoryCode"].ToString();
                    DeductorTypeList.Add(deductortype);
                }
            }
            return DeductorTypeList;
        }
        /// <summary>
        /// Unlike most list helpers here, this returns an empty list, never null, even for a null
        /// reader. Being virtual, a subclass can change that.
        /// </summary>
        protected virtual List<TaxSections> GetTaxSectionsCollection(DbDataReader reader)
        {
            List<TaxSections> sectionsCollection = new List<TaxSections>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    sectionsCollection.Add(GetTaxSectionsFromReader(reader));
                }
            }
            return sectionsCollection;
        }

        /// <summary>
        /// Virtual, so a subclass can remap the columns. FormType comes from the FORMID column
        /// through an Int16 conversion.
        /// </summary>
        protected virtual TaxSections GetTaxSectionsFromReader(DbDataReader reader)
        {
            return new TaxSections()
            {
                SectionId = Common.ConvertToInt(reader["SECTIONID"]),
                TaxName = Convert.ToString(reader["TAXNAME"]),
                SectionName = Convert.ToString(reader["SECTIONNAME"]),
                Description = Convert.ToString(reader["DESCRIPTION"]),
                FormType = (FormType)Convert.ToInt16(reader["FORMID"])
            };
        }

        /// <summary>
        /// Helper function to get challan Amount and Count details 
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected EReturnChallanCount GetChallanTotalCountAmountFromReader(DbDataReader reader)
        {
            // Stays null only for a null reader. A reader with no rows still returns an object
            // with default count and totals.
            EReturnChallanCount challanCountAmount = null;
            if (reader != null)
            {
                challanCountAmount = new EReturnChallanCount();                
                // Each row overwrites the three values, so only the last row counts. The query is
                // expected to return one aggregate row.
                while (reader.Read())
                {
                    challanCountAmount.Count = Convert.ToInt32(reader["ChallanCount"]);
                    challanCountAmount.TotalAmount = Convert.ToDouble(reader["TotalAmount"]);
                    challanCountAmount.TotalChallanAmount = Convert.ToDouble(reader["ChallanTotal"]);
                }
            }
            return challanCountAmount;
        }
        /// <summary>
        /// Helper function to get deductee Amount and Count details 
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected EReturnDeducteeCount GetDeducteeTotalCountAmountFromReader(DbDataReader reader)
        {
            // Follows the same rule: null only for a null reader, and default values when there
            // are no rows.
            EReturnDeducteeCount deducteeCountAmount = null;
            if (reader != null)
            {
                deducteeCountAmount = new EReturnDeducteeCount();
                // The last row's values win when several rows come back.
                while (reader.Read())
                {
                    deducteeCountAmount.DeducteeCount = Convert.ToInt32(reader["DeducteeCount"]);
                    deducteeCountAmount.TotalTaxDeducted = Convert.ToDouble(reader["TaxDeducted"]);
                    deducteeCountAmount.TotalPaymentMade = Convert.ToDouble(reader["PaymentMade"]);
                }
            }
            return deducteeCountAmount;
        }

        /// <summary>
        /// Has no null check and does not call Read(). The caller must pass a non-null reader
        /// already positioned on a row, or the indexer throws.
        /// </summary>
        protected virtual Form27A GetForm27ADetailFromReader(DbDataReader reader)
        {

            Form27A form27A = null;

            // Always creates a new instance, so the result is never null when the method returns.
            form27A = new Form27A();

            form27A.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
            form27A.FormID = (FormType)Common.ConvertToInt(reader["FORMID"]);
            form27A.Quarter = (Quarter)Common.ConvertToInt(reader["QUARTER"]);
            form27A.DeductionCount = Common.ConvertToInt(reader["DEDCOUNT"]);
            form27A.DeductionAmountPaid = Common.ConvertToDouble(reader["DEDAMOUNTPAID"]);
            form27A.DeductionAmount = Common.ConvertToDouble(reader["DEDTDSAMOUNT"]);
            form27A.ChallanCount = Common.ConvertToInt(reader["CHACOUNT"]);
            form27A.ChallanAmount = Common.ConvertToDouble(reader["CHAAMOUNT"]);
            form27A.TotalChallanAmount = Common.ConvertToDouble(reader["TOTALCHAAMOUNT"]);
            form27A.MediaUsed = Common.ConvertToString(reader["MEDIAUSED"]);
            form27A.NumberOfMedia = Common.ConvertToInt(reader["NUMOFMEDIA"]);
            form27A.PlaceFiled = Common.ConvertToString(reader["PLACEFILED"]);
            form27A.DateFiled = Common.ConvertToDateTime(reader["DATEFILED"]);

            return form27A;
        }

        /// <summary>
        /// Returns an empty list, not null, for a null reader, the same as the tax-section helper.
        /// </summary>
        protected virtual List<Deduction> GetDedDetailsForPANValidationCollection(DbDataReader reader)
        {
            List<Deduction> dedCollection = new List<Deduction>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    dedCollection.Add(GetDedDetailForPANValidationFromReader(reader));
                }
            }
            return dedCollection;
        }

        /// <summary>
        /// Reads only the current row. The PAN comes from the DEDUCTEEPAN column and TaxDeducted
        /// from TOTALDEDUCTED.
        /// </summary>
        protected virtual Deduction GetDedDetailForPANValidationFromReader(DbDataReader reader)
        {
            return new Deduction()
            {
                DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]),
                Quarter = (Quarter)Common.ConvertToInt(reader["QUARTER"]),
                BranchId = Common.ConvertToInt(reader["BRANCHID"]),
                FormType = (FormType)Common.ConvertToInt(reader["FORMID"]),
                DeducteePAN = Convert.ToString(reader["DEDUCTEEPAN"]),
                PaymentMade = Common.ConvertToDouble(reader["PAYMENTMADE"]),
                TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"])
            };
        }
        #endregion
    }
}
