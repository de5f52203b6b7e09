using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;


using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Base for the provider-specific data classes. The concrete subclass supplies every query, and
    /// the protected virtual reader helpers at the bottom map rows into business objects.
    /// Subclasses may override those helpers when their column names differ.
    /// </summary>
    public abstract class TaxComputationDAO
    {
        #region Salary Heads Methods

        /// <summary>
        /// This method is used to fetch salary head details
        /// </summary>
        /// <param name="salaryHead">salaryHead</param>
        /// <returns>Collection of Salary head</returns>
        public abstract List<SalaryHeads> GetSalaryHeads(int pageIndex, int pageSize, string salaryHead, int earning, double exemptAmountFrom, double exemptAmountTo);

        /// <summary>
        /// Unpaged list of salary heads used by the pay-file import, unlike the paged
        /// GetSalaryHeads above.
        /// </summary>
        public abstract List<SalaryHeads> GetSalaryHeadsforPayFile();

        /// <summary>
        /// This method is used to get total number of salary heads
        /// </summary>
        public abstract int GetSalaryHeadsCount(string salaryHead , int earning, double exemptAmountFrom,double exemptAmountTo);

        /// <summary>
        /// This method is used to add and edit Salary Heads
        /// </summary>
        public abstract bool SaveSalaryHeads(SalaryHeads salaryHeads);

        /// <summary>
        /// This method is used to get the Salary Heads details
        /// </summary>
        public abstract List<SalaryHeads> GetSalaryHead(int salaryHeadID);

        /// <summary>
        /// Returns an int rather than a bool, so callers read the result as a count or status from
        /// the implementation.
        /// </summary>
        public abstract int DeleteSalaryHead(int salaryHeadID);


        /// <summary>
        /// This method id used to blocl the saving of exemption amount for EPF,ESI and personal allowance
        /// </summary>
        public abstract int BlockSavingForExemptionAmount(int salaryHeadID);

        #endregion

        #region LoanNames

        /// <summary>
        /// This method is used to add new Loan
        /// </summary>
        public abstract int SaveLoan(LoanNames loan);

        /// <summary>
        /// This is used to get all loans
        /// </summary>
        public abstract List<LoanNames> GetAllLoan();

        /// <summary>
        /// This is used to get loan details
        /// </summary>
        public abstract LoanNames GetLoan(int ID);

        /// <summary>
        /// Returns an int, like DeleteSalaryHead, instead of the bool used by the DTF delete.
        /// </summary>
        public abstract int DeleteLoan(int loanID);
        #endregion

        #region DearnessTaxFreeAllowance

        /// <summary>
        /// This method is used to select the DTF details
        /// </summary>
        public abstract DataTable GetDTFDetails(int scale);

        /// <summary>
        /// This method is used to add and update DTF details
        /// </summary>
        public abstract bool SaveDTFDetails(int scale, double amount);

        /// <summary>
        /// This method is used to delete the DTF details
        /// </summary>
        public abstract bool DeleteDTFDetails(int scale);

        /// <summary>
        /// This method is used to know if the dtf details is being used or not
        /// </summary>
        public abstract bool IsDTFUsed(int scale);

        #endregion

        #region TaxSlab

        /// <summary>
        /// This method is used to get the tax slabs
        /// </summary>
        public abstract DataTable GetTaxSlabs(int categoryID, int slabID);

        /// <summary>
        /// This method is used to save the  tax slabs
        /// </summary>
        public abstract bool SaveTaxSlab(TaxSlab taxSlab);

        /// <summary>
        /// This method is used to get the tax slab by category ie existing,opted or new
        /// </summary>
        public abstract List<TaxSlab> GetTaxSlab(int categoryID);

        #endregion

        #region Tax Computation

        #region Are you existing Employee
        
        /// <summary>
        /// IsTransferred is an out value, so every implementation must assign it before returning,
        /// on all paths.
        /// </summary>
        public abstract List<int> GetEmpWorkMonths(int comID, int branchID, out bool IsTransferred);

      
        #endregion

        #region Tada,Exemption , Perquisite,Other Income

        /// <summary>
        /// This method is used to get taxableincome details
        /// </summary>
        public abstract SalaryDetails GetTaxableIncome(int comID, int branchID);

        public abstract bool SaveTaxableIncome(int comID, int branchID, SalaryDetails salaryDetails);

        public abstract bool DeleteTaxableIncome(int comID, int branchID);

        #endregion

        #region Salary Details

        public abstract List<Allowance> GetSalaryDetails(int month, int comID, int branchID);

        public abstract List<Allowance> GetAllowances(int month, int comID, int branchID);
        
        public abstract Allowance GetSalaryHeadDetails(int comID, int month, int salaryHeadID);
    
        public abstract Allowance GetAllowance(int month, int comID, int salaryHeadID);

        /// <summary>
        /// Removes one salary head's entry for a single month, deductee, branch and financial year.
        /// </summary>
        public abstract bool DeleteAllowance(int branchID, int month, int comID, int salaryHeadID,int finYear);

        /// <summary>
        /// IsOtherHead is passed through to the implementation together with the month, branch and
        /// financial year.
        /// </summary>
        public abstract bool SaveSalaryDetails(List<Allowance> allowances, int comID, int month, int branchID, bool IsOtherHead,int finYear);

        /// <summary>
        /// Clears the salary details of one deductee, month, branch and financial year.
        /// </summary>
        public abstract bool DeleteSalaryDetails(int comID, int month, int branchID,int finYear);

        /// <summary>
        /// Runs on the caller's SqlCommand, so the update shares that command's connection and any
        /// transaction set on it.
        /// </summary>
        public abstract int UpdateAllowance(SqlCommand cmd, int comID, int finYear);

        /// <summary>
        /// Runs on the caller's SqlCommand, so it joins that command's connection and transaction
        /// rather than opening its own.
        /// </summary>
        public abstract bool UpdateSection80CAmount(SqlCommand cmd, int comID, int branchID);

        #endregion

        #region HRA fields

        public abstract Allowance GetHRAAmount(int comID, int month, int branchID);

        public abstract bool SaveHRAExemtionAmount(int comID, int month, int branchID, Allowance allowance,int finYear);

        #endregion

        #region Rent Details

        public abstract Allowance GetRentDetails(int comID, int month);

        public abstract bool DeleteRentDetails(int comID, int month);

        #endregion

        #region Other Income

        /// <summary>
        /// This method is used to save other income.
        /// </summary>
        public abstract bool SaveOtherIncome(TaxComputation taxComputation, int comID, int branchID, int finYear);

        public abstract TaxComputation GetOtherIncome(int comID, int branchID);

        public abstract List<OtherIncome> GetOtherIncomeSources(int otherIncomeID, int sourceID);


        public abstract bool DeleteOtherIncomeSources(int sourceID, int comID, int branchID,int finYear);

        /// <summary>
        /// This method is used to update the other income details
        /// </summary>
        public abstract int UpdateOtherIncome(SqlCommand cmd, int comID);
      

        #endregion

        #region Chapter VIA

        /// <summary>
        /// This method is used to get CVIA80C
        /// </summary>
        public abstract List<CVIA80C> GetCVIA80C();

        /// <summary>
        /// Overload of the parameterless GetCVIA80C. This one filters by chapter VIA entry, 80C
        /// item, deductee and branch.
        /// </summary>
        public abstract List<CVIA80C> GetCVIA80C(int chapterVIAID, int C80CID, int comID, int branchID);

        /// <summary>
        /// When deleteAll is true, the implementation decides how much wider the delete goes than
        /// the default.
        /// </summary>
        public abstract bool DeleteChapterVIA(int comID, bool deleteAll, int finYear);

        public abstract bool SaveChapterVIA(List<ChapterVIADetails> chapterVIADetails, int comID, int finYear);

        public abstract bool SaveCVIA80(CVIA80C CVIA80C, int chapterVIAID, int comID, int finYear);

        public abstract bool DeleteCVIA80(int chapterVIAID, int C80CID, int comID, int branchID,int finYear);

        /// <summary>
        /// This method is used to get Chapter VIA Details (80C to 80 U)
        /// </summary>
        public abstract List<ChapterVIADetails> GetChapterVIADetails(int comID, int branchID,int finYear);

        /// <summary>
        /// This method is used to update the chapter VIA details
        /// </summary>
        public abstract int UpdateChapterVIADetails(SqlCommand cmd, int comID, int salarySectionID,int finYear);

        #endregion

        #region commonQueries

        public abstract List<int> GetDeducteeIDBasedOnCOMID(int comID);
       
        public abstract int GetGrossTotalIncome(int comID, int branchID);

        /// <summary>
        /// Last deductee ID stored for the given comID.
        /// </summary>
        public abstract int GetLastDeducteeID(int comID);

        #endregion
        #endregion

        #region Income From Perquisites

        #region GetMethods

        public abstract List<TaxablePerquisite> GetTaxablePerquisite(int comID, int monthID, int branchID);

        public abstract TaxComputation GetAccomodationDetail(int comID);

        public abstract List<MedicalReimbursement> GetMedicalReimbursementDetail(int comID, int monthID);

        #endregion

        #region SaveMethods

        public abstract bool SaveMedicalReimbursementDetail(List<MedicalReimbursement> medicalReimbursement, int comID, int monthID, int branchID,int finYear);

        public abstract bool SaveAccomodation(TaxComputation taxComputation, int comID,int finYear);

        public abstract bool SaveTaxablePrequiste(List<TaxablePerquisite> taxablePrequiste, int comID, int monthID, int branchID,int finYear);

        #endregion

        #region DeleteMethods

        public abstract bool DeleteMedicalReimbursementDetail(int comID, int monthID, int finYear);

        public abstract bool DeleteTaxablePerquisite(int comID, int monthID, int finYear);

        #endregion

        #region Loan Details

        public abstract List<LoanNames> GetLoanDetails(int comID, int loanID, int monthID);

        public abstract bool SaveLoanDetail(int comID, LoanNames loanName, int monthID, int branchID);
        
        public abstract bool DeleteLoanDetail(int comID, int loanID, int monthID);

        #endregion
        #endregion

        #region Reusable Methods

        /// <summary>
        /// This method is used to update the FBP and LWP amount from Taxable Income
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="comID"></param>
        public abstract int UpdateTaxablePerquisite(SqlCommand cmd, int comID);

        /// <summary>
        /// Overload that works on the caller's SqlCommand. The string-based overload below targets
        /// a set of comIDs for one month.
        /// </summary>
        public abstract bool UpdateHRAExemptionAmount(SqlCommand cmd, int comID);

        public abstract bool SaveEmployeeTransfer(int deducteeID, int branchID, int finYear);

        #endregion

        #region for banner background
        /// <summary>
        /// Returns request status rows for all deductees in one table.
        /// </summary>
        public abstract System.Data.DataTable GetTaxComputationRequestStatusAll();
        #endregion

        #region for tax computation Request
        /// <summary>
        /// The comIDs arrive as one string, not a list, so the implementation defines how they are
        /// separated.
        /// </summary>
        public abstract void UpdateTaxComputationRequestAll(string comIDs);
        public abstract bool GetTaxComputationRequestStatus(int comID);
        #endregion

        #region for pay file
        public abstract bool UpdateTaxComputationRequest(int comID);

        /// <summary>
        /// The reference numbers arrive packed into one string, not a list.
        /// </summary>
        public abstract bool SaveEmployeeLinkToTc(string referenceNos);

        /// <summary>
        /// The branch codes arrive packed into one string, not a list.
        /// </summary>
        public abstract DataTable GetAllEmpworkMonths(string branchcodes);

        public abstract DataTable GetAllMonthSalaryDetailsforUpdate(string branchcodes, int monthID, string empNos);

        public abstract DataTable GetAllSalDetailsTable(string branchcodes, int monthID, string empNos);

        /// <summary>
        /// Highest comID currently stored.
        /// </summary>
        public abstract int GetMaxCOMID();

        /// <summary>
        /// Takes a source and a destination table. The two must share the columns the
        /// implementation copies between them.
        /// </summary>
        public abstract bool UpdateSalaryDetails(DataTable srcTable, DataTable destTable);

        public abstract bool UpdateFinalSalaryDetail(int monthID);

        public abstract DataTable GetSection16DetailsTable(string branchcodes, int monthID, string refNos);

        public abstract DataTable GetSec16Details(string branchcodes, int month);

        /// <summary>
        /// Takes a source and a destination table. The two must share the columns the
        /// implementation copies between them.
        /// </summary>
        public abstract bool UpdateSection16Details(DataTable srcTable, DataTable destTable);

        public abstract DataTable GetExistingSection16Details(string branchcodes, int monthID, string refNos);

        public abstract DataTable GetEmployeeTransferData(string refNos);

        public abstract DataTable GetComIDData(string refNos);

        /// <summary>
        /// Returns a dictionary keyed by string for the given quarter. Duplicate keys cannot appear
        /// in the result.
        /// </summary>
        public abstract Dictionary<string, int> GetDeductorState(string branchcodes,short quarter);

        public abstract DataTable GetAllEmpCOMID(string refNos);

        public abstract DataTable GetExistSalEmpTable(string refNos, string salHeadIDs, int monthID);

        public abstract DataTable GetEmployeeDetail(string refNos);

        /// <summary>
        /// Takes several comIDs packed into one string, unlike the SqlCommand overload above.
        /// </summary>
        public abstract bool UpdateHRAExemptionAmount(string comIDs, int monthID);

        public abstract bool SetEmployeeTransferFlag(int branchID, string comIDs);

        public abstract bool Update80CDetailsPayFile(int comID, int branchID);

        public abstract bool SaveChapterVIADetailsPayFile(int monthID);

        public abstract DataTable GetEmployeesforUpdate(string branchCodes, string referenceNos);

        /// <summary>
        /// Takes a source and a destination table. The two must share the columns the
        /// implementation copies between them.
        /// </summary>
        public abstract bool UpdateExistingDeductees(DataTable srcTable, DataTable destTable);

        public abstract bool UpdateSalaryFromPrevEmp(int monthID);
        /// <summary>
        /// Deletes existing Taxable income in salary and rent details.
        /// </summary>
        public abstract void DeleteExistingSalary(int branchID, int monthID, string refNos);

        #endregion

        #region For New employees
        /// <summary>
        /// Returns an int for the given month, not a bool.
        /// </summary>
        public abstract int IsDataExists(int monthID);

        /// <summary>
        /// Receives a single prepared string rather than typed values.
        /// </summary>
        public abstract void UpdateDeducteeMaster(string textToUpdate);

        /// <summary>
        /// Receives a single prepared string rather than typed values.
        /// </summary>
        public abstract void UpdateExistingSalary(string textToUpdate);
        #endregion

        #region for Tax Computation

        #region For Accmodation
        /// <summary>
        /// Updates tax computation details
        /// </summary>
        /// <param name="selectedItems"></param>
        public abstract bool UpdateAccomodation(string selectedItems);
        #endregion

        #region For salary
        /// <summary>
        /// Updates tax computation details
        /// </summary>
        /// <param name="selectedItems"></param>
        public abstract bool UpdateSalary(string selectedItems, int finYear);
        #endregion

        #endregion

        #region Get Collections from reader
        /// <summary>
        /// This method is used to get the collection of salary heads
        /// </summary>
        protected virtual List<Allowance> GetSalaryDetailsCollectionFromReader(DbDataReader reader)
        {
            // Reads from the reader's current position to the end, one Allowance per row. An empty
            // result gives an empty list, never null. The caller keeps ownership of the reader and
            // must close it.
            List<Allowance> Allowance_lst = new List<Allowance>();

            while (reader.Read())
            {
                Allowance_lst.Add(GetSalaryDetailsFromReader(reader));
            }
            return Allowance_lst;
        }

        /// <summary>
        /// This method is used to get salary head details
        /// </summary>
        protected virtual Allowance GetSalaryDetailsFromReader(DbDataReader reader)
        {
            // Every column listed here must be present in the result set, or the indexer throws.
            // This holds even for rows that leave the value empty.
            return new Allowance
            {
                SalaryHeadID = Common.ConvertToInt(reader["SALARYHEADID"]),
                SalaryHead = Common.ConvertToString(reader["SALARYNAME"]),
                GrossAmount1 = Common.ConvertToDouble(reader["GROSSAMOUNT1"]),
                GrossAmount2 = Common.ConvertToDouble(reader["GROSSAMOUNT2"]),
                ExemptAmount = Common.ConvertToDouble(reader["EXEMPTAMT"]),
                RecoveryAmount = Common.ConvertToDouble(reader["RECOVERYAMT"]),
                Basic = Common.ConvertToDouble(reader["BASIC"]),
                DA = Common.ConvertToDouble(reader["DA"]),
                HRA = Common.ConvertToDouble(reader["HRA"]),
                EPF = Common.ConvertToDouble(reader["EPF"]),
                BasicPer = Common.ConvertToDouble(reader["BASICPER"]),
                DAPer = Common.ConvertToDouble(reader["DAPERC"]),
                HRAPer = Common.ConvertToDouble(reader["HRAPERC"]),
                EPFPer = Common.ConvertToDouble(reader["EPFPERC"]),
                IsEarning = Convert.ToBoolean(reader["EARNING"]),
                ExemptedAmount = Common.ConvertToDouble(reader["EXEMPTEDAMOUNT"]),
                IsEditable = Convert.ToBoolean(reader["ISEDITABLE"])
            };
        }

        /// <summary>
        /// This method is used to get the collection of CVIA80C deductions
        /// </summary>
        protected virtual List<CVIA80C> GetCVIA80CCOllectionFromReader(DbDataReader reader)
        {
            // Consumes the reader to the end. No rows yields an empty list. Closing the reader is
            // left to the caller.
            List<CVIA80C> dtnCVIA80C_lst = new List<CVIA80C>();

            while (reader.Read())
            {
                dtnCVIA80C_lst.Add(GetCVIA80CFromReader(reader));
            }
            return dtnCVIA80C_lst;
        }

        /// <summary>
        /// This method is used to get CVIA80C deduction
        /// </summary>
        protected virtual CVIA80C GetCVIA80CFromReader(DbDataReader reader)
        {
            // The description column here is "DESC", while Get80CFromReader reads "DESCR". A
            // result set without the expected name makes the reader indexer throw, so each helper
            // must only be given the query shaped for it.
            return new CVIA80C
            {
                CVIA80CID = Convert.ToInt32(reader["ID"]),
                CVIA80CDESC = Convert.ToString(reader["DESC"])
            };
        }

        /// <summary>
        /// This method is used to get the collection of 80 C
        /// </summary>
        protected virtual List<CVIA80C> Get80CCOllectionFromReader(DbDataReader reader)
        {
            // Consumes the reader to the end. No rows yields an empty list. Closing the reader is
            // left to the caller.
            List<CVIA80C> dtnCVIA80C_lst = new List<CVIA80C>();

            while (reader.Read())
            {
                dtnCVIA80C_lst.Add(Get80CFromReader(reader));
            }
            return dtnCVIA80C_lst;
        }

        /// <summary>
        /// This method is used to get 80 C deduction
        /// </summary>
        protected virtual CVIA80C Get80CFromReader(DbDataReader reader)
        {
            // Same ID and description pair as GetCVIA80CFromReader, plus amounts and the
            // ISORIGINAL flag. It reads "DESCR", not "DESC".
            return new CVIA80C
             {
                 CVIA80CID = Convert.ToInt32(reader["ID"]),
                 CVIA80CDESC = Convert.ToString(reader["DESCR"]),
                 GrossAmount = Common.ConvertToDouble(reader["GROSS"]),
                 QualifyingAmount = Common.ConvertToDouble(reader["QUALIFYING"]),
                 IsOriginal = Convert.ToBoolean(reader["ISORIGINAL"])
             };
        }

     
        #endregion

    }
}
