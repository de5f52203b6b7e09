/*
 * Declares the data-access contract for tax deduction records and holds the shared code that turns
 * query results into business objects. Concrete subclasses implement the abstract save, search,
 * count, delete and report operations and run their own queries. They pass each open DbDataReader
 * to a protected collection helper. Every collection helper advances the reader with Read and
 * hands the current row to a per-row mapper, which copies named columns into a Deduction,
 * BaseDeduction, PartPayment, TaxSections or amount object. The class holds no fields, so calls
 * share no state, and no helper closes or disposes the reader, which stays with the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using System.Data.Common;
using Jalsano.Framework;
using System.Data.OleDb;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    /// <summary>
    /// Has no constructor or fields, so a subclass only supplies the abstract operations and may
    /// override any protected virtual mapper to read a different column set. The collection helpers
    /// call the mappers virtually, so they pick up such an override. Many operations identify a
    /// record by four values, branch, form, quarter and part payment id, rather than by a deduction
    /// id, and that quadruple recurs across the reads, checks and deletes below.
    /// </summary>
    public abstract class DeductionDAO
    {
        /// <summary>
        /// This method is used to save deduction details
        /// </summary>
        /// <param name="deductions"></param>
        /// <returns>int</returns>
        public abstract int SaveDeductionDetail(Jalsano.TDS.BusinessObjects.Deduction deduction, bool IsAuditTrail, int finYear);

        /// <summary>
        /// This method is used to save deduction details
        /// </summary>
        /// <param name="deductions"></param>
        /// <returns>int</returns>
        public abstract int[] SaveDeductionDetail(Jalsano.TDS.BusinessObjects.Deduction deductions,
            double paymentMade,
            double itRate,
            double totalTDS,
            double rpAmount1,
            double rpAmount2,
            int nonDedReason,
            DateTime currentDate,
            int finYear,
            bool IsSecondDeductionIncluded,
            bool IsThresholdCrossed,
            double SecDedSurchargeRate,
            double SecDedSurchargeAmt,
            double SecDedEduCessRate,
            double SecDedEduCessAmt,
            double SecDedTotalDeducted,
            double SecDedTaxDedutedRate

            );

        /// <summary>
        /// This method is used to save reportpayment details
        /// </summary>
        /// <param name="deductions"></param>
        /// <returns>int</returns>
        public abstract int SaveReportPaymentDetails(Jalsano.TDS.BusinessObjects.Deduction deduction);

        /// <summary>
        /// This method is used to get the deductions made list
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns>List of Deductions</returns>
        public abstract List<Jalsano.TDS.BusinessObjects.Deduction> GetDeductionDetails(int startRow, int pageSize, int branchID, int formID, int quarter, bool IsSuperAdmin
            , int serialNo, string name, int pan, string sectionID, double amtFrom, double amtTo, DateTime paidDateFrom, DateTime paidDateTo
            , double taxAmtFrom, double taxAmtTo, DateTime taxDateFrom, DateTime taxDateTo, bool IsChecker, int nonDedReason, string referenceNo, int transactionStatus, string orderBy
            , bool isBranchAB, int hoBranchID, bool isZoClick, string branchCode, string accNo, string uniqueRefNo, string panRefNo = null);

        /// <summary>
        /// Paged by startRow and pageSize like GetDeductionDetails. Its count partner,
        /// GetUpdatedReportPaymentDetailsCount, takes branchID, name, bglCode and isST but no
        /// parentBranchID.
        /// </summary>
        public abstract List<Jalsano.TDS.BusinessObjects.Deduction> GetUpdatedReportPaymentDetails(int startRow, int pageSize, int branchID, int parentBranchID
            , string name, string bglCode, bool isST);

        /// <summary>
        /// This method will delete the report payment details between 
        /// </summary>
        /// <param name="branchID">Branch Code</param>
        public abstract bool DeleteReportPaymentDetails(int branchID, int ID);

        /// <summary>
        /// Gets the originaldeduction details for the give part payment id
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="partPaymentID"></param>
        /// <returns></returns>
        public abstract List<Jalsano.TDS.BusinessObjects.Deduction> GetPartPaymentDeductionDetails(int branchID, int formID, int quarter, int partPaymentID);

        /// <summary>
        /// This method will return total length of the deductions table
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public abstract int GetDeductionsCount(int branchID, int formID, int quarter, bool IsSuperAdmin, int serialNo, string name, int pan, string sectionID, double amtFrom, double amtTo, DateTime paidDateFrom, DateTime paidDateTo
            , double taxAmtFrom, double taxAmtTo, DateTime taxDateFrom, DateTime taxDateTo, bool IsChecker, int nonDedReason, string referenceNo, int transactionStatus, bool isBranchAB, int hoBranchID, bool isZoClick, string branchCode);



        /// <summary>
        /// Takes the same filters as GetUnLinkedDeds except startRow and pageSize, so the two line
        /// up as a total and a page over one filtered set.
        /// </summary>
        public abstract int GetUnlinkedDedsCount(int branchID, int formID, int quarter, int sectionID, string dedName);


        /// <summary>
        /// This method is used to get the deduction detail based on deductionid
        /// </summary>
        /// <param name="deductionID">Id of the deduction detail</param>
        /// <returns>Deduction</returns>
        public abstract Jalsano.TDS.BusinessObjects.Deduction GetDeductionDetail(int deductionID);

        /// <summary>
        /// This method is used to get the deduction detail based on part payment id
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="partPaymentID"></param>
        /// <returns></returns>
        public abstract Deduction GetDeductionDetailOnPartPaymentID(int branchID, int formID, int quarter, int partPaymentID);

        /// <summary>
        /// Has the same shape as GetDeductionDetail(int) at this level, one deduction id in and one
        /// Deduction out, and the contract alone does not say how their results differ. The
        /// protected GetDeductionDetailOnDeductionIDFromReader mapper further down builds a
        /// Deduction with current and challan split amounts for rows of that shape.
        /// </summary>
        public abstract Deduction GetDeductionDetailOnDeductionID(int deductionID);

        /// <summary>
        /// This method is used to delete the deduction detail based on deudction id
        /// </summary>
        /// <param name="deductionID">ID of the deduction detail</param>
        /// <returns></returns>
        public abstract bool DeleteDeductionDetails(int deductionID, bool IsDeduction);

        /// <summary>
        /// This method is used to delete the deduction detail based on 7 defining parameters
        /// </summary>
        /// <param name="branchID">Id of the branch, quarter, section and other names should be in view state and we need to pass the values to delete the deduction details</param>
        /// <returns></returns>
        public abstract bool DeleteDeductionDetail(int branchID, int formID, int quarter, int partPaymentID, bool IsDeduction, bool IsAuditTrial, Jalsano.TDS.BusinessObjects.Audit audit);

        /// <summary>
        /// This method is used to delete the deduction detail based on deductionId
        /// </summary>
        /// <param name="deductionID"></param>
        /// <returns></returns>
        public abstract bool DeleteDeductionDetail(int deductionID, bool isPartPaymentDetail);

        /// <summary>
        /// This method is used to get the deduction numbers of the specific part payment id
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="partPaymentID"></param>
        /// <returns>Deduction numbers in List<int> type</returns>
        public abstract List<int> GetDeductionIDsOnPartPaymentID(int branchID, int formID, int quarter, int partPaymentID, bool IsUsed = false);

        /// <summary>
        /// This method is used to get all the tax sections
        /// </summary>
        /// <returns>List of tax sections</returns>
        public abstract List<TaxSections> GetTaxSections(int branchID, int formID, int quarter);

        /// <summary>
        /// Takes only formID, whereas GetTaxSections also narrows by branch and quarter. Both
        /// return TaxSections lists, and GetTaxSectionsCollection is the shared mapper a subclass
        /// can use for either.
        /// </summary>
        public abstract List<TaxSections> GetTaxSecs(int formID);


        /// <summary>
        /// Paged partner of GetUnlinkedDedsCount. The dedName string and the int sectionID are its
        /// filters beyond branch, form and quarter.
        /// </summary>
        public abstract List<Deduction> GetUnLinkedDeds(int startRow, int pageSize, int branchID, int formID, int quarter, int sectionID, string dedName);
        /// <summary>
        /// It returns the Income Tax, Education Cess and Surcharge of the linked deductions for a given challan.
        /// </summary>
        /// <param name="challanID"></param>
        /// <returns></returns>
        public abstract Jalsano.TDS.BusinessObjects.DeductionAmount GetLinkedDeductionsAmount(int challanID);

        /// <summary>
        /// This method is used to get all the unlinked deductions
        /// </summary>
        /// <returns>All the unlinked deductions</returns>
        public abstract List<Deduction> GetUnlinkedDeductions(int branchID, int formID, int quarter);

        /// <summary>
        /// This method is used to get all the unlinked deductions
        /// </summary>
        /// <returns>All the unlinked deductions</returns>
        public abstract List<Deduction> GetUnlinkedDeductionsAutoLink(int branchID, int formID, int quarter, int monthID, int deductionOrder, bool checkEntryTypeSection);

        /// <summary>
        /// Gets all the unlinked deductions with 15 parameters
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="sectionID"></param>
        /// <param name="name"></param>
        /// <param name="quarter"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="deducteeCode"></param>
        /// <returns></returns>
        public abstract List<BaseDeduction> GetUnlinkedDeductions(int branchID, int formID, int sectionID, string name, int quarter, DateTime fromDate, DateTime toDate, int deducteeCode, int StartRow, int PageSize, bool isSuperAdmin, bool IsAuditTrial, double fromAmount, double toAmount, int taxOrder);

        /// <summary>
        /// Gets the count on unlinked deductions with 12 parameters
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="sectionID"></param>
        /// <param name="name"></param>
        /// <param name="quarter"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="deducteeCode"></param>
        /// <returns></returns>
        public abstract int GetUnLinkedDeductionsCount(int branchID, int formID, int sectionID, string name, int quarter, DateTime fromDate, DateTime toDate, int deducteeCode, bool isSuperAdmin, bool IsAuditTrial, double fromAmount, double toAmount);

        /// <summary>
        /// This method is used to get the selected deductions amount
        /// </summary>
        /// <param name="selectedDeductions"></param>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <returns></returns>
        public abstract DeductionAmount GetSelectedDeductionAmount(List<PartPayment> selectedDeductions, int branchID, int formID, bool isSB);


        /// <summary>
        /// This method will get the income tax, surcharge and education cess of the part payment
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="deductionID"></param>
        /// <param name="partPaymentID"></param>
        /// <returns></returns>
        public abstract PartPaymentAmount GetPartPaymentAmount(int branchID, int formID, int quarter, int deductionID, int partPaymentID);


        /// <summary>
        /// This method will get the income tax, surcharge and education cess of the part payment
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="partPaymentID"></param>
        /// <returns></returns>
        public abstract PartPaymentAmount GetPartPaymentAmountTotals(int branchID, int formID, int quarter, int partPaymentID);

        /// <summary>
        /// Keyed by branch, form, quarter and part payment id. GetPartPaymentDeductionDetails,
        /// GetDeductionDetailOnPartPaymentID, GetDeductionIDsOnPartPaymentID,
        /// GetPartPaymentAmountTotals, IsAutoGeneratedDeduction and CheckForTransfer use the same
        /// quadruple, as do one overload each of GetDeductionStatus and GetRTBranchCode.
        /// DeleteDeductionDetail also uses it, with extra flags.
        /// </summary>
        public abstract bool IsPartPaymentDetailAvailable(int branchID, int formID, int quarter, int partPaymentID);

        /// <summary>
        /// This method will get the srno, payment made, it, surcharge, education cess, total tax deducted
        /// </summary>
        /// <param name="branchID"></param>
        /// <param name="formID"></param>
        /// <param name="quarter"></param>
        /// <param name="section"></param>
        /// <returns></returns>
        public abstract List<Deduction> GetDeductionsForBulkDelete(int pageIndex, int pageSize, int branchID, int formID, int quarter, int section, bool IsChecker, int month);

        ///// <summary>
        ///// This method will return total length of the deductions table
        ///// </summary>
        ///// <param name="branchID"></param>
        ///// <param name="formID"></param>
        ///// <param name="quarter"></param>
        ///// <param name="section"></param>
        ///// <returns></returns>
        public abstract int GetDeductionsCount(int branchID, int formID, int quarter, int section, bool IsChecker, int month);

        /// <summary>
        /// Returns PartPayment items, the element type GetSelectedDeductionAmount takes as its
        /// selection, and GetPartPaymentDeductions is the mapper for rows of DEDUCTIONID, QUARTER
        /// and PARTPAYMENTID. Its filters are those of the paged GetUnlinkedDeductions overload
        /// without StartRow, PageSize, isSuperAdmin and IsAuditTrial, so the caller cannot ask for
        /// a single page.
        /// </summary>
        public abstract List<PartPayment> GetAllUnlinkedDeductionsonSearch(int branchID, int formID, int sectionID, string name, int quarter, DateTime fromDate, DateTime toDate, int deducteeCode, double fromAmount, double toAmount, int taxDedOrder);

        /// <summary>
        /// This method is used to get deductionCount with branchid
        /// </summary>
        /// <param name="branchID"></param>
        /// <returns></returns>
        public abstract int GetDeductionCount(int branchID);

        /// <summary>
        /// Overload keyed by a deduction id and a quarter. The other overload uses the branch,
        /// form, quarter and part payment quadruple instead.
        /// </summary>
        public abstract bool GetDeductionStatus(int deductionID, int quarter);

        public abstract bool GetDeductionStatus(int branchID, int formID, int quarter, int partpaymentID);

        /// <summary>
        /// Keyed by the part payment quadruple. The full row mapper separately reads a per-row
        /// ISAUTOGENERATED flag into IsAutoGenerated.
        /// </summary>
        public abstract bool IsAutoGeneratedDeduction(int branchID, int formID, int quarter, int partPaymentID);


        /// <summary>
        /// Takes the form as a string and a finYear value rather than the FormType and Quarter used
        /// elsewhere. The protected GetAutoGeneratedMismatch mapper fills only BalanceAmount,
        /// Amount, TotalAmount, FormType1 and AccountNo, and keeps the last row read.
        /// </summary>
        public abstract Jalsano.TDS.BusinessObjects.Deduction GetAutoGeneratedMismatchAmt(int branchID, string formType, int month, int finYear);

        /// <summary>
        /// The month is a string here, while GetExistingDeductionCount and DeleteExistingRecords
        /// take it as an int. editParkAmt and accountNO are passed alongside it.
        /// </summary>
        public abstract int UpdateParkedAmount(int branchID, string formType, string month, double editParkAmt, string accountNO);


        /// <summary>
        /// Returns a raw DataTable rather than Deduction objects, so callers read columns by name
        /// instead of through Deduction properties. isFromEreturn is a switch chosen by the caller.
        /// </summary>
        public abstract DataTable GetAllDeductions(int branchID, int formID, int quarter, bool isFromEreturn);

        /// <summary>
        /// Identifies the branch by its code string rather than by the int branch id most members
        /// take.
        /// </summary>
        public abstract int GetMaxDeductionSerialNo(string branchCode);

        /// <summary>
        /// Several branches travel in the one branchIDs string. A list of this shape can be built
        /// with GetDeductionFromReader, which fills only the serial number, part payment id and
        /// branch id.
        /// </summary>
        public abstract List<Jalsano.TDS.BusinessObjects.Deduction> GetDeductionSNo(string branchIDs, int quarter);

        /// <summary>
        /// Shares its branchID and int month arguments with DeleteExistingRecords.
        /// </summary>
        public abstract int GetExistingDeductionCount(int branchID, int month);
        /// <summary>
        /// Takes branch codes as one string plus a quarter, the same arguments as
        /// GetDeductionMaxSerialNo, and like it returns a DataTable.
        /// </summary>
        public abstract DataTable GetTextFilesDeductionSerialNo(string branchCodes, int quarter);
        /// <summary>
        /// Uses the same branchID and ID pair as DeleteReportPaymentDetails.
        /// GetReportPaymentDetailFromReader maps the ID column of such rows into ReportPaymentID.
        /// </summary>
        public abstract Jalsano.TDS.BusinessObjects.Deduction GetReportPaymentDetail(int branchID, int ID);

        /// <summary>
        /// Takes a report payment id together with a BGL code id. Each row mapped by
        /// GetReportPaymentDetailFromReader carries the same pair, as ReportPaymentID and
        /// BGLCodeID.
        /// </summary>
        public abstract bool CheckReportPaymentID(int ReportPaymentID, int BGLCodeID);

        /// <summary>
        /// Count partner of the paged GetUpdatedReportPaymentDetails, with the same name, bglCode
        /// and isST filters and no paging. It takes no parentBranchID.
        /// </summary>
        public abstract int GetUpdatedReportPaymentDetailsCount(int branchID, string name, string bglCode, bool isST);

        /// <summary>
        /// Needs branch, form and quarter as well as the deduction id, unlike
        /// GetDeductionStatus(int, int), which needs only the id and a quarter.
        /// </summary>
        public abstract bool IsDeductionUsed(int deductionID, int branchID, int formID, int quarter);

        /// <summary>
        /// Keyed by a user id rather than by a branch or a deduction.
        /// </summary>
        public abstract bool IsExcludeChallan(int userID);

        /// <summary>
        /// Overload of GetDeductionDetail that returns a DataTable for a date range instead of one
        /// Deduction for an id. Overload resolution picks it by its four arguments.
        /// </summary>
        public abstract DataTable GetDeductionDetail(int branchID, int formID, DateTime fromDate, DateTime toDate);

        /// <summary>
        /// paid and unPaid are independent flags rather than one choice, and userType is a short.
        /// </summary>
        public abstract DataTable GetReportDetails(int branchID, int parentBranchID, DateTime fromDate, DateTime toDate, bool paid, bool unPaid, short userType);

        /// <summary>
        /// Returns a DataSet, so the result can carry more than one table. reportType is a short
        /// chosen by the caller.
        /// </summary>
        public abstract DataSet GetDailyReportOnPayment(int branchID, int formID, int quarter, DateTime paymentDate, short reportType);

        /// <summary>
        /// Takes only a deduction id, unlike either GetDeductionStatus overload.
        /// </summary>
        public abstract bool CheckDeductionStatus(int deductionID);

        /// <summary>
        /// The range is given by fromDate and toDate. The trailing bool has the bare name value, as
        /// it does in GetTANList and GetMultiplePAN.
        /// </summary>
        public abstract DataTable GetRemittanceDetails_IB(DateTime fromDate, DateTime toDate, int branchID, bool value);

        public abstract DataTable GetTANList(int branchID, bool value);

        public abstract DataTable GetMultiplePAN(int branchID, bool value);

        /// <summary>
        /// The section id is a short here, while most members take an int sectionID and
        /// GetDeductionDetails takes it as a string. A caller holding an int must cast it down.
        /// </summary>
        public abstract double GetTaxRate(short sectionID);

        /// <summary>
        /// Several deduction ids travel in the one deductionIDs string, as in UpdateGenerateStatus,
        /// with the branch passed separately.
        /// </summary>
        public abstract bool DeleteUnlinkedDeductions(int branchID, string deductionIDs);

        /// <summary>
        /// Takes prefixText and count and returns strings. The protected
        /// GetSTNatureofServiceAutoComplete builds such strings as JSON objects holding the
        /// NATOFSERVICE text and its ID.
        /// </summary>
        public abstract List<string> GetSTNatuteofService(int branchID, string prefixText, int count);
        public abstract DataTable GetMonthlySTInputCredit(int branchID, int month);

        public abstract DataTable GetEarningDeductions(int branchID);

        //Flat File as on date
        public abstract bool IsFlatFileGenerated(int branchID, int formID, int quarter, DateTime paymentDate);

        //Update Flat File Generate Status
        public abstract bool UpdateGenerateStatus(string deductionIDs);

        /// <summary>
        /// Takes no arguments, as does GetCountries, and returns a DataTable.
        /// </summary>
        public abstract DataTable GetRemittances();

        public abstract DataTable GetCountries();

        /// <summary>
        /// Returns nothing, so a caller learns of a failure only through an exception. It shares
        /// its arguments with GetExistingDeductionCount.
        /// </summary>
        public abstract void DeleteExistingRecords(int branchID, int month);

        /// <summary>
        /// Same arguments and result type as GetTextFilesDeductionSerialNo: branch codes in one
        /// string, a quarter, and a DataTable back.
        /// </summary>
        public abstract DataTable GetDeductionMaxSerialNo(string branchCodes, int quarter);

        /// <summary>
        /// Takes a reference number, a branch and a deducted date, and answers with an int rather
        /// than a bool.
        /// </summary>
        public abstract int CheckWorkMonth(string referenceNo, int branchId, DateTime deducteddate);

        /// <summary>
        /// Keyed by the part payment quadruple again, and returns an int rather than a bool.
        /// </summary>
        public abstract int CheckForTransfer(int branchId, int formId, int quarter, int partpaymentId);

        /// <summary>
        /// Takes a single int, PAYMENTDATEMONTH, with no branch or form.
        /// </summary>
        public abstract int GetChallanDeductionsMadeforMonth(int PAYMENTDATEMONTH);

        /// <summary>
        /// Returns a DataSet keyed by branch, form, quarter and month, so it can hold several
        /// tables.
        /// </summary>
        public abstract DataSet GetSBCessReport(int branchId, int formId, int quarter, int month);

        /// <summary>
        /// Takes monthId and formId only, with no branch.
        /// </summary>
        public abstract DataSet GetDeductionDetailManualEntered(int monthId, int formId);

        /// <summary>
        /// Takes five int ids, including hobranchID, and returns the result as a string.
        /// </summary>
        public abstract string GetNewDeducteeID(int branchID, int deducteeID, int deductionID, int hobranchID, int formID);

        /// <summary>
        /// Overload keyed by the part payment quadruple. The other overload takes only a deduction
        /// id, and both return a string.
        /// </summary>
        public abstract string GetRTBranchCode(int branchID, int formID, int quarter, int partPaymentID);

        public abstract string GetRTBranchCode(int deductionID);

        public abstract DataTable GetEmployeeDetails(int branchID, int deducteeID, bool value);

        public abstract string GetCustReferenceNo(int deducteeID);

        /// <summary>
        /// Shares its quarter and value arguments with UpdateRecordsHavingMismatchTDSAmount. This
        /// one returns rows as a DataTable and the other returns a bool.
        /// </summary>
        public abstract DataTable GetRecordsHavingMismatchTDSAmount(int quarter, int value);

        public abstract bool UpdateRecordsHavingMismatchTDSAmount(int quarter, int value);

        /// <summary>
        /// Takes CertNo, Pan and SerialNo together with the branch and quarter, and answers with an
        /// int rather than a bool.
        /// </summary>
        public abstract int CheckFor15Gor15HUnique(int branchId, string CertNo, string Pan, int SerialNo, int quarter);

        public abstract string GetUIN(int branchId, string Pan, int quarter);

        public abstract int GetSerialNo(int branchID, int formID, int quarter);

        /// <summary>
        /// GetDeducteePanListCollectionFromReader is the matching mapper, and it fills only
        /// DeducteePAN on each Deduction.
        /// </summary>
        public abstract List<Deduction> GetDeducteePanList(int branchID, int formID, int quarter, bool isSB, bool isZone);

        /// <summary>
        /// Builds one fully populated Deduction per row through GetDeductionDetailFromReader, in
        /// reader order. A null reader gives an empty list rather than null, so callers can iterate
        /// the result without a check. If mapping any row throws, the exception leaves the loop and
        /// the partly built list is never returned.
        /// </summary>
        protected virtual List<Deduction> GetDeductionsCollection(DbDataReader reader)
        {
            List<Deduction> arrDeductions = new List<Deduction>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    arrDeductions.Add(GetDeductionDetailFromReader(reader));
                }
            }
            return arrDeductions;
        }

        /// <summary>
        /// Same null-safe loop as GetDeductionsCollection, but each row goes through
        /// GetUnlinkedDeductionsFromReader. That mapper fills current tax amounts and rates, with
        /// no challan, audit or purchase order data.
        /// </summary>
        protected virtual List<Deduction> GetUnlinkedDeductionsCollection(DbDataReader reader)
        {
            List<Deduction> unlinkedDeductions = new List<Deduction>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    unlinkedDeductions.Add(GetUnlinkedDeductionsFromReader(reader));
                }
            }
            return unlinkedDeductions;
        }


        /// <summary>
        /// Pairs the null-safe loop with GetPartPaymentDeductionsForGrid, the mapper that tolerates
        /// a missing DEDUCTIONID or RECORDCOUNT column.
        /// </summary>
        protected virtual List<Deduction> GetDeductionsCollectionForGrid(DbDataReader reader)
        {
            List<Deduction> arrDeductions = new List<Deduction>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    arrDeductions.Add(GetPartPaymentDeductionsForGrid(reader));
                }
            }
            return arrDeductions;
        }

        /// <summary>
        /// Pairs the null-safe loop with the reader overload of GetUpdatedReportPaymentDetails. The
        /// abstract overload of the same name takes paging and filter arguments and is told apart
        /// only by argument types.
        /// </summary>
        protected virtual List<Deduction> GetUpdatedReportPaymentDetailsForGrid(DbDataReader reader)
        {
            List<Deduction> arrDeductions = new List<Deduction>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    arrDeductions.Add(GetUpdatedReportPaymentDetails(reader));
                }
            }
            return arrDeductions;
        }

        /// <summary>
        /// Each row goes through GetPartPaymentDeductionDetailFromReaderForGrid, the narrow
        /// eleven-field mapper, not through the full GetDeductionDetailFromReader.
        /// </summary>
        protected virtual List<Deduction> GetDeductionDetailFromReaderForGrid(DbDataReader reader)
        {
            List<Deduction> arrDeductions = new List<Deduction>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    arrDeductions.Add(GetPartPaymentDeductionDetailFromReaderForGrid(reader));
                }
            }
            return arrDeductions;
        }

        /// <summary>
        /// Reads only the DEDUCTIONID column, so the query may return that column alone. Ids are
        /// kept in reader order and duplicates are not removed.
        /// </summary>
        protected virtual List<int> GetDeductionIDsCollection(DbDataReader reader)
        {
            List<int> deductionIDs = new List<int>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    deductionIDs.Add(Common.ConvertToInt(reader["DEDUCTIONID"]));
                }
            }
            return deductionIDs;
        }

        /// <summary>
        /// Maps the current row into a full Deduction, so the caller must already have called Read.
        /// The DbDataReader indexer throws for an unknown column name. Every column named here must
        /// therefore exist, apart from REMARKS1 and REMARKS3 on non-Form26 rows and the two guarded
        /// at the end. Each row gets a fresh Audit and PurchaseOrder, attached near the end, so no
        /// two Deductions share those objects.
        /// </summary>
        protected virtual Deduction GetDeductionDetailFromReader(DbDataReader reader)
        {
            Deduction objDeduction = new Deduction();
            Audit objAudit = new Audit();
            PurchaseOrder objPO = new PurchaseOrder();

            objDeduction.BranchId = Common.ConvertToInt(reader["BRANCHID"]);
            // Enum.ToObject does not check that the number is a defined member. A FORMID matching
            // no FormType still becomes a FormType holding that number, and the Form26 test below
            // then just fails. QUARTER and Quarter behave the same way.
            objDeduction.FormType = (FormType)Enum.ToObject(typeof(FormType), Common.ConvertToShort(reader["FORMID"]));
            objDeduction.Quarter = (Quarter)Enum.ToObject(typeof(Quarter), Common.ConvertToInt(reader["QUARTER"]));
            objDeduction.DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]);
            objDeduction.DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]);
            objDeduction.DeducteeName = Convert.ToString(reader["NAME"]);
            objDeduction.ReferenceNo = Convert.ToString(reader["REFERENCENO"]);
            objDeduction.DeducteeSerialNo = Common.ConvertToInt(reader["SERIALNO"]);
            objDeduction.EReturnID = Common.ConvertToInt(reader["ERETURNID"]);
            objDeduction.Mode = Convert.ToString(reader["MODE"]);
            objDeduction.NonEmployeeCode = Common.ConvertToInt(reader["DEDUCTEECODE"]);
            objDeduction.DeducteePAN = Convert.ToString(reader["PAN"]);
            objDeduction.DeducteePANReference = Convert.ToString(reader["PANREFERENCE"]);
            // Fills the Original* amounts from the ORG columns and leaves PaymentMade, IncomeTax,
            // Surcharge, EducationCess and TaxDeducted at their defaults.
            // GetDeductionDetailOnDeductionIDFromReader is the mapper that fills those current
            // amounts.
            objDeduction.OriginalPaymentMade = Common.ConvertToDouble(reader["ORGPAYMENTMADE"]);
            objDeduction.AmtCashDrawn = Common.ConvertToDouble(reader["AMTCASHDRAWN"]);
            objDeduction.PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]);
            objDeduction.DeductedDate = Common.ConvertToDateTime(reader["DEDUCTEDDATE"]);
            objDeduction.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
            objDeduction.SectionName = Convert.ToString(reader["SECTIONNAME"]);
            objDeduction.IncomeTaxRate = Common.ConvertToDouble(reader["INCOMETAXRATE"]);
            objDeduction.SurchargeRate = Common.ConvertToDouble(reader["SURCHARGERATE"]);
            objDeduction.EducationCessRate = Common.ConvertToDouble(reader["EDUCATIONCESSRATE"]);

            // TaxDeductedRate comes from TAXRATE, while the lowercase taxRate property further
            // down comes from SECTIONTAXRATE, so one Deduction carries two separate rates.
            objDeduction.TaxDeductedRate = Common.ConvertToDouble(reader["TAXRATE"]);
            objDeduction.IsTaxInfoEditable = Common.ConvertToBoolean(reader["ISTAXINFOEDITABLE"]);
            objDeduction.NonDeductionReason = Common.ConvertToInt(reader["NONDEDREASON"]);

            // REMARKS1 and REMARKS3 are read only for Form 26Q rows, so the query behind other
            // forms need not return those columns, and Remarks1 and Remarks3 keep their defaults
            // there.
            if (objDeduction.FormType == FormType.Form26)
            {
                objDeduction.Remarks1 = Convert.ToString(reader["REMARKS1"]);
                objDeduction.Remarks3 = Convert.ToString(reader["REMARKS3"]);
            }
            objDeduction.BookEntry = Common.ConvertToBoolean(reader["ISBOOKENTRY"]);
            objDeduction.GrossingUp = Common.ConvertToBoolean(reader["ISGROSSINGUP"]);
            objDeduction.UTN = Convert.ToString(reader["UTN"]);
            objDeduction.IsPANValidatedByITD = Common.ConvertToBoolean(reader["ISPANVALIDBYITD"]);

            objDeduction.ChallanID = Common.ConvertToInt(reader["CHALLANID"]);
            objDeduction.DedChallanLinkID = Common.ConvertToInt(reader["DEDCHALINKID"]);
            objDeduction.BankChallanNo = Convert.ToString(reader["BANKCHALLANNO"]);
            // Stores the challan paid date as text, with day and month padded to two digits. In a
            // .NET custom format the slash is the current culture's date separator, so the text
            // follows the culture the code runs under.
            objDeduction.ChallanPaidDate = Common.ConvertToDateTime(reader["CHALLANPAIDDATE"]).ToString("dd/MM/yyyy");
            objDeduction.ChallanTotal = Common.ConvertToDouble(reader["CHALLANTOTAL"]);
            objDeduction.ChallanQuarter = Common.ConvertToInt(reader["CHALLANQUARTER"]);
            objDeduction.ChallanCode = Common.ConvertToInt(reader["CHALLANCODE"]);
            objDeduction.DeductionSerialNo = Common.ConvertToInt(reader["DEDSERIALNO"]);
            objDeduction.ChallanSerialNo = Common.ConvertToInt(reader["CHALSERIALNO"]);
            objDeduction.OriginalIncomeTax = Common.ConvertToDouble(reader["ORGINCOMETAX"]);
            objDeduction.OriginalSurcharge = Common.ConvertToDouble(reader["ORGSURCHARGE"]);
            objDeduction.OriginalEducationCess = Common.ConvertToDouble(reader["ORGEDUCATIONCESS"]);
            objDeduction.OriginalTaxDeducted = Common.ConvertToDouble(reader["ORGTOTALDEDUCTED"]);
            objDeduction.PartPaymentID = Common.ConvertToInt(reader["PARTPAYMENTID"]);
            objDeduction.HasPartPaymentDetail = Common.ConvertToBoolean(reader["HASPARTPAYMENTDETAIL"]);
            objDeduction.IsAutoGenerated = Common.ConvertToBoolean(reader["ISAUTOGENERATED"]);
            objDeduction.STRegNo = Convert.ToString(reader["STREGNO"]);
            // Takes the account number from ACCOUNTNUMBER, while GetAutoGeneratedMismatch reads
            // ACCOUNTNO into the same AccountNo property.
            objDeduction.AccountNo = Framework.Common.ConvertToString(reader["ACCOUNTNUMBER"]);
            objDeduction.BGLCode = Framework.Common.ConvertToInt(reader["BGLCODE"]);
            objDeduction.BGLCodeID = Framework.Common.ConvertToInt(reader["BGLCODEID"]);
            objDeduction.EntryType = Framework.Common.ConvertToInt(reader["ENTRYTYPE"]);
            objDeduction.ExcludeST = Framework.Common.ConvertToDouble(reader["EXCLUDESERVICETAX"]);
            objDeduction.ServiceTax = Framework.Common.ConvertToDouble(reader["SERVICETAX"]);
            objDeduction.SBCess = Framework.Common.ConvertToDouble(reader["SBCESS"]);
            objDeduction.KKCess = Framework.Common.ConvertToDouble(reader["KKCESS"]);
            objDeduction.IFSCCode = Framework.Common.ConvertToString(reader["IFSCCODE"]);

            objDeduction.DeducteeBranch = Framework.Common.ConvertToString(reader["DEDUCTEEBRANCH"]);
            objDeduction.BankName = Framework.Common.ConvertToString(reader["BANKNAME"]);
            objDeduction.ValueOfPurchase = Common.ConvertToDouble(reader["TOTALPURCHASEVALUE"]);
            objDeduction.CertDate = Common.ConvertToDateTime(reader["CERTIFICATEDATE"]);
            objDeduction.CreatedOn = Common.ConvertToDateTime(reader["CREATEDON"]);
            // The transaction status lives on the attached Audit object and is read from
            // TRANSACTIONSTATUS. The grid and bulk-delete mappers read it from a TRANSSTATUS
            // column instead.
            objAudit.TransStatus = Common.ConvertToInt(reader["TRANSACTIONSTATUS"]);

            objPO.OrderID = Convert.ToInt32(reader["ORDERID"]);
            objPO.OrderNo = Convert.ToString(reader["ORDERNO"]);
            objPO.AvailOrderAmount = Convert.ToDouble(reader["AVAILORDERAMOUNT"]);
            objPO.OrderAmount = Convert.ToDouble(reader["TOTALORDERAMOUNT"]);

            // TimeStamp
            objDeduction.TimeStamp = Common.ConvertToInt(reader["TIMESTAMP"]);
            // Convert.ToBoolean also throws for DBNull. A numeric INCLUDEST converts to false for
            // zero and to true for any other number.
            objDeduction.IncludeST = Convert.ToBoolean(reader["INCLUDEST"]);
            objDeduction.STAmount1 = Common.ConvertToDouble(reader["ADDLAMOUNT1"]);
            objDeduction.STAmount2 = Common.ConvertToDouble(reader["ADDLAMOUNT2"]);
            objDeduction.InvoiceNo = Common.ConvertToString(reader["INVOICENO"]);
            objDeduction.InvoiceDate = Common.ConvertToDateTime(reader["INVOICEDATE"]);
            // Reads DEDUCTEECODE a second time, into DeducteeCode, after NonEmployeeCode took it
            // above. This read uses Convert.ToInt32, which throws InvalidCastException for DBNull.
            objDeduction.DeducteeCode = Convert.ToInt32(reader["DEDUCTEECODE"]);
            objDeduction.taxRate = Convert.ToDouble(reader["SECTIONTAXRATE"]);
            objDeduction.CertNo = Common.ConvertToString(reader["CERTNO"]);
            // Convert.ToChar accepts a char or a string of exactly one character. An empty or
            // longer string raises FormatException, and DBNull raises InvalidCastException.
            objDeduction.TDSRateasPer = Convert.ToChar(reader["TDSRATEASPER"]);
            objDeduction.AckNo = Common.ConvertToString(reader["ACKNO"]);
            objDeduction.RemittanceID = Common.ConvertToInt(reader["REMITTANCEID"]);
            objDeduction.CountryID = Common.ConvertToInt(reader["COUNTRYID"]);
            objDeduction.AdditionalField1 = Convert.ToString(reader["ADDITIONALFIELD1"]);
            objDeduction.emailDed = Common.ConvertToString(reader["EMAILDED"]);
            objDeduction.contactNoDed = Common.ConvertToString(reader["CONTACTNODED"]);
            objDeduction.addressDed = Common.ConvertToString(reader["ADDRESSDED"]);
            objDeduction.identNumDed = Common.ConvertToString(reader["IDENTNUMDED"]);
            objDeduction.BillDate = Common.ConvertToDateTime(reader["BILLDATE"]);
            objDeduction.DeductionAudit = objAudit;
            objDeduction.purchaseOrder = objPO;
            // TRANSACTIONSEQNO and ADDITIONALFIELD2 are optional, and any exception here is
            // swallowed, so a result set without them still maps. If the first read fails, the
            // second is not tried. If only the second fails, TRANSACTIONSEQNO keeps its value and
            // ADDITIONALFIELD2 stays at its default.
            try
            {
                objDeduction.TRANSACTIONSEQNO = Common.ConvertToString(reader["TRANSACTIONSEQNO"]);
                objDeduction.ADDITIONALFIELD2 = Common.ConvertToString(reader["ADDITIONALFIELD2"]);
            }
            catch { }
            return objDeduction;
        }

        /// <summary>
        /// Maps the current row with the current amounts (PaymentMade, IncomeTax, Surcharge,
        /// EducationCess and TaxDeducted) plus the linked challan's income tax, surcharge and cess
        /// split. It reads no Original* columns and attaches no Audit or PurchaseOrder. The caller
        /// must have called Read, and every column named here must be present.
        /// </summary>
        protected virtual Deduction GetDeductionDetailOnDeductionIDFromReader(DbDataReader reader)
        {
            Deduction objDeduction = new Deduction();
            objDeduction.BranchId = Common.ConvertToInt(reader["BRANCHID"]);
            objDeduction.FormType = (FormType)Enum.ToObject(typeof(FormType), Common.ConvertToShort(reader["FORMID"]));
            objDeduction.Quarter = (Quarter)Enum.ToObject(typeof(Quarter), Common.ConvertToInt(reader["QUARTER"]));
            objDeduction.DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]);
            objDeduction.DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]);
            objDeduction.DeducteeName = Convert.ToString(reader["NAME"]);
            objDeduction.Mode = Convert.ToString(reader["MODE"]);
            objDeduction.NonEmployeeCode = Common.ConvertToInt(reader["DEDUCTEECODE"]);
            objDeduction.DeducteePAN = Convert.ToString(reader["PAN"]);
            objDeduction.DeducteePANReference = Convert.ToString(reader["PANREFERENCE"]);
            objDeduction.PaymentMade = Common.ConvertToDouble(reader["PAYMENTMADE"]);
            objDeduction.PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]);
            objDeduction.DeductedDate = Common.ConvertToDateTime(reader["DEDUCTEDDATE"]);
            objDeduction.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
            objDeduction.SectionName = Convert.ToString(reader["SECTIONNAME"]);
            objDeduction.IncomeTaxRate = Common.ConvertToDouble(reader["INCOMETAXRATE"]);
            objDeduction.SurchargeRate = Common.ConvertToDouble(reader["SURCHARGERATE"]);
            objDeduction.EducationCessRate = Common.ConvertToDouble(reader["EDUCATIONCESSRATE"]);
            objDeduction.TaxDeductedRate = Common.ConvertToDouble(reader["TAXRATE"]);
            objDeduction.IsTaxInfoEditable = Common.ConvertToBoolean(reader["ISTAXINFOEDITABLE"]);
            objDeduction.NonDeductionReason = Common.ConvertToInt(reader["NONDEDREASON"]);
            objDeduction.BookEntry = Common.ConvertToBoolean(reader["ISBOOKENTRY"]);
            objDeduction.GrossingUp = Common.ConvertToBoolean(reader["ISGROSSINGUP"]);
            objDeduction.UTN = Convert.ToString(reader["UTN"]);
            objDeduction.IsPANValidatedByITD = Common.ConvertToBoolean(reader["ISPANVALIDBYITD"]);

            objDeduction.ChallanID = Common.ConvertToInt(reader["CHALLANID"]);
            objDeduction.DedChallanLinkID = Common.ConvertToInt(reader["DEDCHALINKID"]);
            objDeduction.BankChallanNo = Convert.ToString(reader["BANKCHALLANNO"]);
            // Same dd/MM/yyyy text conversion as in GetDeductionDetailFromReader.
            objDeduction.ChallanPaidDate = Common.ConvertToDateTime(reader["CHALLANPAIDDATE"]).ToString("dd/MM/yyyy");
            objDeduction.ChallanIncomeTax = Common.ConvertToDouble(reader["CHALLANINCOMETAX"]);
            objDeduction.ChallanSurcharge = Common.ConvertToDouble(reader["CHALLANSURCHARGE"]);
            objDeduction.ChallanEduCess = Common.ConvertToDouble(reader["CHALLANEDUCATIONCESS"]);
            objDeduction.ChallanTotal = Common.ConvertToDouble(reader["CHALLANTOTAL"]);
            objDeduction.ChallanQuarter = Common.ConvertToInt(reader["CHALLANQUARTER"]);
            objDeduction.ChallanCode = Common.ConvertToInt(reader["CHALLANCODE"]);
            objDeduction.DeductionSerialNo = Common.ConvertToInt(reader["DEDSERIALNO"]);
            objDeduction.ChallanSerialNo = Common.ConvertToInt(reader["CHALSERIALNO"]);
            objDeduction.IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]);
            objDeduction.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
            objDeduction.EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
            objDeduction.TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
            return objDeduction;
        }

        /// <summary>
        /// Maps one report payment row. The ID column becomes ReportPaymentID, and SERIALNO goes to
        /// SerialNo, not DeductionSerialNo. The amount comes from PAYMENTAMOUNT rather than
        /// PAYMENTMADE, and GSTIN is read only by this mapper.
        /// </summary>
        protected virtual Deduction GetReportPaymentDetailFromReader(DbDataReader reader)
        {
            Deduction objDeduction = new Deduction();
            objDeduction.SerialNo = Common.ConvertToInt(reader["SERIALNO"]);
            objDeduction.ReportPaymentID = Common.ConvertToInt(reader["ID"]);
            objDeduction.BranchId = Common.ConvertToInt(reader["BRANCHID"]);
            objDeduction.DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]);
            objDeduction.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
            objDeduction.SectionName = Common.ConvertToString(reader["SECTIONNAME"]);
            objDeduction.BGLCodeID = Common.ConvertToInt(reader["BGLCODEID"]);
            objDeduction.PaymentMade = Common.ConvertToDouble(reader["PAYMENTAMOUNT"]);
            objDeduction.ServiceTax = Common.ConvertToDouble(reader["SERVICETAX"]);
            objDeduction.ExcludeST = Common.ConvertToDouble(reader["EXCLUDESERVICETAX"]);
            objDeduction.BillNo = Common.ConvertToString(reader["BILLNUM"]);
            objDeduction.BillDate = Common.ConvertToDateTime(reader["BILLDATE"]);
            objDeduction.DeducteeName = Common.ConvertToString(reader["NAME"]);
            objDeduction.DeducteePAN = Common.ConvertToString(reader["PAN"]);
            objDeduction.NatureOfService = reader["NATOFSERVICE"].ToString();
            // IsUsed is true only for a positive ISUSEDINDEDUCTION: 3 gives true, while 0 or a
            // negative number gives false. Convert.ToInt32 throws for DBNull, so the column needs
            // a value on every row.
            objDeduction.IsUsed = (Convert.ToInt32(reader["ISUSEDINDEDUCTION"]) > 0);
            objDeduction.SBCess = Common.ConvertToDouble(reader["SBCESS"]);
            objDeduction.KKCess = Common.ConvertToDouble(reader["KKCESS"]);
            objDeduction.GSTIN = Framework.Common.ConvertToString(reader["GSTIN"]);
            return objDeduction;
        }

        /// <summary>
        /// Narrow grid mapper with eleven fields: current tax amounts plus the challan serial
        /// number and quarter. It reads CHALLANSERIALNO, while the full mapper reads the challan
        /// serial number from CHALSERIALNO, so queries feeding the two must alias that column
        /// differently.
        /// </summary>
        protected virtual Deduction GetPartPaymentDeductionDetailFromReaderForGrid(DbDataReader reader)
        {
            Deduction objDeduction = new Deduction();
            objDeduction.DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]);
            objDeduction.BranchId = Common.ConvertToInt(reader["BRANCHID"]);
            objDeduction.FormType = (FormType)Enum.ToObject(typeof(FormType), Common.ConvertToShort(reader["FORMID"]));
            objDeduction.Quarter = (Quarter)Enum.ToObject(typeof(Quarter), Common.ConvertToInt(reader["QUARTER"]));
            objDeduction.DeductionSerialNo = Common.ConvertToInt(reader["SERIALNO"]);
            objDeduction.IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]);
            objDeduction.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
            objDeduction.EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
            objDeduction.TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
            objDeduction.ChallanSerialNo = Common.ConvertToInt(reader["CHALLANSERIALNO"]);
            objDeduction.ChallanQuarter = Common.ConvertToInt(reader["CHALLANQUARTER"]);
            return objDeduction;
        }

        /// <summary>
        /// Grid row mapper for part payment listings. It fills the Original* tax parts but puts the
        /// original total into TaxDeducted. It reads TRANSSTATUS into a fresh Audit and only
        /// ORDERNO into a fresh PurchaseOrder. DEDUCTIONID and RECORDCOUNT are optional, and every
        /// other column named here must be present.
        /// </summary>
        protected virtual Deduction GetPartPaymentDeductionsForGrid(DbDataReader reader)
        {
            Deduction objDeduction = new Deduction();
            Audit objAudit = new Audit();
            PurchaseOrder objPO = new PurchaseOrder();
            // Sets -1 first, so a missing or unconvertible DEDUCTIONID leaves -1 rather than the
            // type's default, which callers can test for.
            objDeduction.DeductionID = -1;
            try
            {
                objDeduction.DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]);
            }
            catch (Exception) { }
            // SERIALNO, TOTALPURCHASEVALUE, CERTIFICATEDATE and TRANSSTATUS go through plain
            // Convert calls, which throw InvalidCastException on DBNull, so these need values on
            // every row.
            objDeduction.DeductionSerialNo = Convert.ToInt32(reader["SERIALNO"]);
            objDeduction.PartPaymentID = Common.ConvertToInt(reader["PARTPAYMENTID"]);
            objDeduction.BranchId = Common.ConvertToInt(reader["BRANCHID"]);
            objDeduction.FormType = (FormType)Enum.ToObject(typeof(FormType), Common.ConvertToShort(reader["FORMID"]));
            objDeduction.Quarter = (Quarter)Enum.ToObject(typeof(Quarter), Common.ConvertToInt(reader["QUARTER"]));
            objDeduction.DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]);
            objDeduction.DeducteeName = Convert.ToString(reader["NAME"]);
            objDeduction.DeducteePAN = Convert.ToString(reader["PAN"]);
            objDeduction.ReferenceNo = Convert.ToString(reader["REFERENCENO"]);
            objDeduction.OriginalPaymentMade = Common.ConvertToDouble(reader["ORGPAYMENTMADE"]);
            objDeduction.AmtCashDrawn = Common.ConvertToDouble(reader["AMTCASHDRAWN"]);
            objDeduction.PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]);
            objDeduction.DeductedDate = Common.ConvertToDateTime(reader["DEDUCTEDDATE"]);
            objDeduction.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
            objDeduction.SectionName = Convert.ToString(reader["SECTIONNAME"]);
            objDeduction.OriginalIncomeTax = Common.ConvertToDouble(reader["ORGINCOMETAX"]);
            objDeduction.OriginalSurcharge = Common.ConvertToDouble(reader["ORGSURCHARGE"]);
            objDeduction.OriginalEducationCess = Common.ConvertToDouble(reader["ORGEDUCATIONCESS"]);
            // TaxDeducted takes ORGTOTALDEDUCTED, so this grid row carries the original total next
            // to the Original* parts above, not the current total.
            objDeduction.TaxDeducted = Common.ConvertToDouble(reader["ORGTOTALDEDUCTED"]);
            objDeduction.IncomeTaxRate = Common.ConvertToDouble(reader["INCOMETAXRATE"]);
            objDeduction.SurchargeRate = Common.ConvertToDouble(reader["SURCHARGERATE"]);
            objDeduction.EducationCessRate = Common.ConvertToDouble(reader["EDUCATIONCESSRATE"]);
            objDeduction.TaxDeductedRate = Common.ConvertToDouble(reader["TAXRATE"]);
            objDeduction.NonDeductionReason = Common.ConvertToInt(reader["NONDEDREASON"]);
            objDeduction.BookEntry = Common.ConvertToBoolean(reader["ISBOOKENTRY"]);
            objDeduction.GrossingUp = Common.ConvertToBoolean(reader["ISGROSSINGUP"]);
            objDeduction.EntryType = Common.ConvertToInt(reader["ENTRYTYPE"]);
            objDeduction.ValueOfPurchase = Convert.ToDouble(reader["TOTALPURCHASEVALUE"]);
            objDeduction.CertDate = Convert.ToDateTime(reader["CERTIFICATEDATE"]);

            objDeduction.TimeStamp = Common.ConvertToInt(reader["TIMESTAMP"]);

            objDeduction.InvoiceNo = Common.ConvertToString(reader["INVOICENO"]);
            objDeduction.InvoiceDate = Common.ConvertToDateTime(reader["INVOICEDATE"]);
            objDeduction.BankChallanNo = Common.ConvertToString(reader["BANKCHALLANNO"]);
            // Copies the paid date as raw text rather than reformatting it to dd/MM/yyyy as
            // GetDeductionDetailFromReader does, so its shape follows what the query returns.
            objDeduction.ChallanPaidDate = Common.ConvertToString(reader["CHALLANPAIDDATE"]);
            objDeduction.BSRCode = Common.ConvertToString(reader["BSRCODE"]);
            objAudit.TransStatus = Convert.ToInt32(reader["TRANSSTATUS"]);
            objPO.OrderNo = Convert.ToString(reader["ORDERNO"]);

            objDeduction.DeductionAudit = objAudit;
            objDeduction.purchaseOrder = objPO;
            // RECORDCOUNT is optional here: when the column is absent or fails to convert,
            // RecordCount keeps its default. GetBaseDeductionDetailFromReader, by contrast,
            // requires it.
            try
            {
                objDeduction.RecordCount = Common.ConvertToInt(reader["RECORDCOUNT"]);
            }
            catch { }

            return objDeduction;
        }

        /// <summary>
        /// Protected overload of the abstract GetUpdatedReportPaymentDetails that maps one row from
        /// a reader. It moves the date from PAIDDATE into PaymentDate and STATUSID into a
        /// StatusProcess value. The caller must have called Read.
        /// </summary>
        protected virtual Deduction GetUpdatedReportPaymentDetails(DbDataReader reader)
        {
            Deduction objDeduction = new Deduction();
            objDeduction.ReportPaymentID = Common.ConvertToInt(reader["ID"]);
            objDeduction.DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]);
            objDeduction.BranchId = Common.ConvertToInt(reader["BRANCHID"]);
            objDeduction.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
            objDeduction.SectionName = Convert.ToString(reader["SECTIONNAME"]);
            objDeduction.BGLCodeID = Common.ConvertToInt(reader["BGLCODEID"]);
            objDeduction.BGLCode = Common.ConvertToInt(reader["BGLCODE"]);
            objDeduction.PaymentMade = Common.ConvertToDouble(reader["PAYMENTAMOUNT"]);
            // As with FormType, Enum.ToObject keeps a STATUSID that matches no StatusProcess
            // member as that raw number instead of throwing.
            objDeduction.StatusID = (StatusProcess)Enum.ToObject(typeof(StatusProcess), Common.ConvertToInt(reader["STATUSID"]));
            objDeduction.PaymentDate = Common.ConvertToDateTime(reader["PAIDDATE"]);
            objDeduction.DeducteeName = Convert.ToString(reader["NAME"]);
            objDeduction.DeducteePAN = Convert.ToString(reader["PAN"]);
            return objDeduction;
        }

        /// <summary>
        /// Same null-safe loop, producing BaseDeduction items, the element type of the paged
        /// GetUnlinkedDeductions overload.
        /// </summary>
        protected virtual List<BaseDeduction> GetBaseDeductions(DbDataReader reader)
        {
            List<BaseDeduction> arrDeductions = new List<BaseDeduction>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    arrDeductions.Add(GetBaseDeductionDetailFromReader(reader));
                }
            }
            return arrDeductions;
        }

        /// <summary>
        /// Maps a slim BaseDeduction with current tax amounts and the part payment id. Unlike in
        /// the grid mapper, RECORDCOUNT is read without a guard, so a query feeding this mapper
        /// must return that column or the indexer throws. The value is copied onto every row as it
        /// arrives.
        /// </summary>
        protected virtual BaseDeduction GetBaseDeductionDetailFromReader(DbDataReader reader)
        {
            BaseDeduction objDeduction = new BaseDeduction();

            objDeduction.DeducteeName = Convert.ToString(reader["NAME"]);
            objDeduction.DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]);
            objDeduction.Quarter = (Quarter)Enum.ToObject(typeof(Quarter), Common.ConvertToInt(reader["QUARTER"]));
            objDeduction.IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]);
            objDeduction.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
            objDeduction.EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
            objDeduction.TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
            objDeduction.DeductedDate = Common.ConvertToDateTime(reader["DEDUCTEDDATE"]);
            objDeduction.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
            objDeduction.SectionName = Convert.ToString(reader["SECTIONNAME"]);
            objDeduction.DeductionSerialNo = Common.ConvertToInt(reader["SERIALNO"]);
            objDeduction.PartPaymentID = Common.ConvertToInt(reader["PARTPAYMENTID"]);
            objDeduction.RecordCount = Common.ConvertToInt(reader["RECORDCOUNT"]);

            return objDeduction;
        }

        /// <summary>
        /// Null-safe loop building PartPayment items from three columns, in reader order.
        /// </summary>
        protected virtual List<PartPayment> GetPartPaymentDeductions(DbDataReader reader)
        {
            List<PartPayment> arrDeductions = new List<PartPayment>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    arrDeductions.Add(GetPartPaymentDeductionFromReader(reader));
                }
            }
            return arrDeductions;
        }

        /// <summary>
        /// Keeps Quarter as the raw int because PartPayment.Quarter is assigned an int; the
        /// Deduction mappers convert it to the Quarter enum.
        /// </summary>
        protected virtual PartPayment GetPartPaymentDeductionFromReader(DbDataReader reader)
        {
            PartPayment objDeduction = new PartPayment();
            objDeduction.DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]);
            objDeduction.Quarter = Common.ConvertToInt(reader["QUARTER"]);
            objDeduction.PartPaymentID = Common.ConvertToInt(reader["PARTPAYMENTID"]);
            return objDeduction;
        }

        /// <summary>
        /// Returns a DeductionAmount even for a null reader or no rows, with default values in that
        /// case. The loop overwrites rather than adds, so only the last row counts: rows with
        /// INCOMETAX 100 and then 40 give IncomeTax 40. A query that totals several deductions must
        /// sum them itself and return one row.
        /// </summary>
        protected virtual DeductionAmount GetDeductionAmountFromReader(DbDataReader reader)
        {
            DeductionAmount objDeduction = new DeductionAmount();
            if (reader != null)
            {
                while (reader.Read())
                {
                    objDeduction.IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]);
                    objDeduction.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
                    objDeduction.EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
                    objDeduction.TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
                    objDeduction.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
                    // Looks the column up as DeducteeCode in mixed case and converts it with
                    // Convert.ToInt32, so a DBNull here throws InvalidCastException.
                    objDeduction.DeducteeCode = Convert.ToInt32(reader["DeducteeCode"]);
                    objDeduction.Fee = Common.ConvertToDouble(reader["FEE"]);
                }
            }
            return objDeduction;
        }

        /// <summary>
        /// Returns null for a null reader, unlike GetDeductionAmountFromReader, and an object with
        /// default amounts when there are no rows. Each row overwrites the previous one, so only
        /// the final row's income tax, surcharge and cess survive. No total column is read.
        /// </summary>
        protected virtual PartPaymentAmount GetPartPaymentAmountFromReader(DbDataReader reader)
        {
            PartPaymentAmount objPPAmount = null;
            if (reader != null)
            {
                objPPAmount = new PartPaymentAmount();
                while (reader.Read())
                {
                    objPPAmount.IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]);
                    objPPAmount.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
                    objPPAmount.EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
                }
            }
            return objPPAmount;
        }

        /// <summary>
        /// Null-safe loop producing TaxSections in reader order, or an empty list for a null
        /// reader.
        /// </summary>
        protected virtual List<TaxSections> GetTaxSectionsCollection(DbDataReader reader)
        {
            List<TaxSections> sections = new List<TaxSections>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    sections.Add(GetTaxSectionsFromReader(reader));
                }
            }
            return sections;
        }

        /// <summary>
        /// Converts FORMID with Convert.ToInt16, so a DBNull throws and a value beyond the short
        /// range raises OverflowException. Any in-range number becomes a FormType even if no member
        /// matches.
        /// </summary>
        protected virtual TaxSections GetTaxSectionsFromReader(DbDataReader reader)
        {
            TaxSections section = new TaxSections();
            section.SectionId = Common.ConvertToInt(reader["SECTIONID"]);
            section.TaxName = Convert.ToString(reader["TAXNAME"]);
            section.SectionName = Convert.ToString(reader["SECTIONNAME"]);
            section.Description = Convert.ToString(reader["DESCRIPTION"]);
            section.FormType = (FormType)Enum.ToObject(typeof(FormType), Convert.ToInt16(reader["FORMID"]));
            section.ShortDesc = Convert.ToString(reader["SHORTDESC"]);
            return section;
        }

        /// <summary>
        /// Null-safe loop over GetAllUnlinkedDedsFromReader, giving an empty list for a null
        /// reader.
        /// </summary>
        protected virtual List<Deduction> GetAllUnlinkedDedsCollection(DbDataReader reader)
        {
            List<Deduction> unlinkedDeductions = new List<Deduction>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    unlinkedDeductions.Add(GetAllUnlinkedDedsFromReader(reader));
                }
            }
            return unlinkedDeductions;
        }

        /// <summary>
        /// Maps a listing row with the current PaymentMade and TaxDeducted and the non-deduction
        /// reason, but no tax split, rates, form type or branch.
        /// </summary>
        protected virtual Deduction GetAllUnlinkedDedsFromReader(DbDataReader reader)
        {
            Deduction objDeduction = new Deduction();

            objDeduction.DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]);
            objDeduction.DeductionSerialNo = Common.ConvertToInt(reader["SERIALNO"]);
            objDeduction.Quarter = (Quarter)Enum.ToObject(typeof(Quarter), Common.ConvertToInt(reader["QUARTER"]));
            objDeduction.DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]);
            objDeduction.DeducteeName = Convert.ToString(reader["NAME"]);
            objDeduction.DeducteePAN = Convert.ToString(reader["PAN"]);
            objDeduction.SectionName = Convert.ToString(reader["SECTIONNAME"]);
            objDeduction.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
            objDeduction.PaymentMade = Common.ConvertToDouble(reader["PAYMENTMADE"]);
            objDeduction.PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]);
            objDeduction.TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
            objDeduction.DeductedDate = Common.ConvertToDateTime(reader["DEDUCTEDDATE"]);
            objDeduction.NonDeductionReason = Common.ConvertToInt(reader["NONDEDREASON"]);
            return objDeduction;
        }

        /// <summary>
        /// Reader overload of GetDeductionsForBulkDelete. The abstract overload takes paging and
        /// filter ints, while this one maps a reader into a list with the usual null guard.
        /// </summary>
        protected virtual List<Deduction> GetDeductionsForBulkDelete(DbDataReader reader)
        {
            List<Deduction> deductions = new List<Deduction>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    deductions.Add(GetDeductionDetailForBulkDelete(reader));
                }
            }
            return deductions;
        }

        /// <summary>
        /// Bulk-delete row mapper. It fills both the current PaymentMade and OriginalPaymentMade,
        /// the Original* tax parts, and the original total in TaxDeducted. It reads TRANSSTATUS
        /// into a fresh Audit.
        /// </summary>
        protected virtual Deduction GetDeductionDetailForBulkDelete(DbDataReader reader)
        {
            Deduction objDeduction = new Deduction();
            Audit objAudit = new Audit();
            objDeduction.PartPaymentID = Common.ConvertToInt(reader["PARTPAYMENTID"]);
            objDeduction.BranchId = Common.ConvertToInt(reader["BRANCHID"]);
            objDeduction.FormType = (FormType)Enum.ToObject(typeof(FormType), Common.ConvertToShort(reader["FORMID"]));
            objDeduction.Quarter = (Quarter)Enum.ToObject(typeof(Quarter), Common.ConvertToInt(reader["QUARTER"]));
            objDeduction.DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]);
            objDeduction.DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]);
            objDeduction.DeducteeName = Convert.ToString(reader["NAME"]);
            objDeduction.DeducteePAN = Convert.ToString(reader["PAN"]);
            objDeduction.PaymentMade = Common.ConvertToDouble(reader["PAYMENTMADE"]);
            objDeduction.OriginalPaymentMade = Common.ConvertToDouble(reader["ORGPAYMENTMADE"]);
            objDeduction.PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]);
            objDeduction.DeductedDate = Common.ConvertToDateTime(reader["DEDUCTEDDATE"]);
            objDeduction.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
            objDeduction.SectionName = Convert.ToString(reader["SECTIONNAME"]);
            objDeduction.OriginalIncomeTax = Common.ConvertToDouble(reader["ORGINCOMETAX"]);
            objDeduction.OriginalSurcharge = Common.ConvertToDouble(reader["ORGSURCHARGE"]);
            objDeduction.OriginalEducationCess = Common.ConvertToDouble(reader["ORGEDUCATIONCESS"]);
            objDeduction.TaxDeducted = Common.ConvertToDouble(reader["ORGTOTALDEDUCTED"]);
            objDeduction.IncomeTaxRate = Common.ConvertToDouble(reader["INCOMETAXRATE"]);
            objDeduction.SurchargeRate = Common.ConvertToDouble(reader["SURCHARGERATE"]);
            objDeduction.EducationCessRate = Common.ConvertToDouble(reader["EDUCATIONCESSRATE"]);
            objDeduction.TaxDeductedRate = Common.ConvertToDouble(reader["TAXRATE"]);
            objDeduction.NonDeductionReason = Common.ConvertToInt(reader["NONDEDREASON"]);
            objDeduction.BookEntry = Common.ConvertToBoolean(reader["ISBOOKENTRY"]);
            objDeduction.GrossingUp = Common.ConvertToBoolean(reader["ISGROSSINGUP"]);
            // Reads HASPARTPAYMENTDETAIL as a number that counts as true only above zero: 2 gives
            // true and 0 gives false. GetDeductionDetailFromReader converts the same column name
            // with ConvertToBoolean instead.
            objDeduction.HasPartPaymentDetail = (Common.ConvertToInt(reader["HASPARTPAYMENTDETAIL"]) > 0);
            // Convert.ToInt32 throws InvalidCastException on DBNull, so TRANSSTATUS needs a value
            // on every row.
            objAudit.TransStatus = Convert.ToInt32(reader["TRANSSTATUS"]);
            objDeduction.DeductionAudit = objAudit;
            return objDeduction;
        }

        /// <summary>
        /// Has no null guard, so a null reader throws NullReferenceException at the first Read and
        /// callers must pass a live reader. An empty result gives an empty list.
        /// </summary>
        protected virtual List<Deduction> GetDeductionCollectionFromReader(DbDataReader reader)
        {
            List<Deduction> sections = new List<Deduction>();

            while (reader.Read())
            {
                sections.Add(GetDeductionFromReader(reader));
            }

            return sections;
        }

        /// <summary>
        /// Fills only the serial number, part payment id and branch id, each through
        /// Convert.ToInt32, which throws InvalidCastException when any of the three is DBNull.
        /// </summary>
        protected virtual Deduction GetDeductionFromReader(DbDataReader reader)
        {
            Deduction objDeduction = new Deduction();
            objDeduction.DeductionSerialNo = Convert.ToInt32(reader["SERIALNO"]);
            objDeduction.PartPaymentID = Convert.ToInt32(reader["PARTPAYMENTID"]);
            objDeduction.BranchId = Convert.ToInt32(reader["BRANCHID"]);
            return objDeduction;
        }

        /// <summary>
        /// Returns null rather than an empty list for a null reader, so callers must check before
        /// iterating. Otherwise each row becomes one JSON text built by AutoCompleteItem from
        /// NATOFSERVICE and ID. The method is not virtual, so subclasses cannot override the shape.
        /// </summary>
        protected List<string> GetSTNatureofServiceAutoComplete(DbDataReader reader)
        {
            List<string> completionSets = null;
            if (reader != null)
            {
                completionSets = new List<string>();
                while (reader.Read())
                {
                    completionSets.Add(AutoCompleteItem(reader["NATOFSERVICE"].ToString(), Convert.ToString(reader["ID"])));
                }
            }
            return completionSets;
        }

        /// <summary>
        /// Public and non-virtual. It reads every row but keeps only the last NOOFITEMS value, so
        /// rows of 5 and then 12 give 12. A null reader or no rows gives 0, which suits a query
        /// returning one count row.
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
        /// Unlinked row mapper with current tax amounts and rates. DEDUCTEECODE fills both
        /// DeducteeCode and NonEmployeeCode, here both through Common.ConvertToInt. No Original*
        /// fields or challan data are read.
        /// </summary>
        protected virtual Deduction GetUnlinkedDeductionsFromReader(DbDataReader reader)
        {
            Deduction objDeduction = new Deduction();

            objDeduction.DeducteeName = Convert.ToString(reader["NAME"]);
            objDeduction.DeducteePAN = Convert.ToString(reader["PAN"]);
            objDeduction.DeducteePANReference = Convert.ToString(reader["PANREFERENCE"]);
            objDeduction.DeducteeCode = Common.ConvertToInt(reader["DEDUCTEECODE"]);
            objDeduction.SectionName = Convert.ToString(reader["SECTIONNAME"]);
            objDeduction.BranchId = Common.ConvertToInt(reader["BRANCHID"]);
            objDeduction.FormType = (FormType)Enum.ToObject(typeof(FormType), Common.ConvertToShort(reader["FORMID"]));
            objDeduction.Quarter = (Quarter)Enum.ToObject(typeof(Quarter), Common.ConvertToInt(reader["QUARTER"]));
            objDeduction.DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]);
            objDeduction.DeductionSerialNo = Common.ConvertToInt(reader["SERIALNO"]);
            objDeduction.DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]);
            objDeduction.PaymentMade = Common.ConvertToDouble(reader["PAYMENTMADE"]);
            objDeduction.PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]);
            objDeduction.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
            objDeduction.EReturnID = Common.ConvertToInt(reader["ERETURNID"]);
            objDeduction.Mode = Common.ConvertToString(reader["MODE"]);
            objDeduction.IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]);
            objDeduction.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
            objDeduction.EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
            objDeduction.IncomeTaxRate = Common.ConvertToDouble(reader["INCOMETAXRATE"]);
            objDeduction.SurchargeRate = Common.ConvertToDouble(reader["SURCHARGERATE"]);
            objDeduction.EducationCessRate = Common.ConvertToDouble(reader["EDUCATIONCESSRATE"]);
            objDeduction.NonEmployeeCode = Common.ConvertToInt(reader["DEDUCTEECODE"]);
            objDeduction.TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
            objDeduction.DeductedDate = Common.ConvertToDateTime(reader["DEDUCTEDDATE"]);
            return objDeduction;
        }

        /// <summary>
        /// Every row overwrites the same Deduction, so only the last row's balance, amount, total,
        /// form string and account survive. A null reader or no rows returns a Deduction with
        /// default values rather than null.
        /// </summary>
        protected virtual Deduction GetAutoGeneratedMismatch(DbDataReader reader)
        {
            Deduction objDeduction = new Deduction();
            if (reader != null)
            {
                while (reader.Read())
                {
                    objDeduction.BalanceAmount = Common.ConvertToDouble(reader["BALANCEAMOUNT"]);
                    objDeduction.Amount = Common.ConvertToDouble(reader["AMOUNT"]);
                    objDeduction.TotalAmount = Common.ConvertToDouble(reader["TOTALAMOUNT"]);
                    objDeduction.FormType1 = Common.ConvertToString(reader["FORMTYPE"]);
                    objDeduction.AccountNo = Common.ConvertToString(reader["ACCOUNTNO"]);
                }
            }
            return objDeduction;
        }

        /// <summary>
        /// Builds one JSON-shaped autocomplete entry. For value "Audit" and id "7", the result is
        /// {"First":"Audit","Second":"7"}. Both strings are escaped as JSON string content.
        /// </summary>
        private string AutoCompleteItem(string value, string id)
        {
            // The doubled braces in the format string are literal braces of the JSON object, not
            // placeholders.
            return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));
        }

        /// <summary>
        /// Has no null guard, as in GetDeductionCollectionFromReader, so a null reader throws at
        /// the first Read.
        /// </summary>
        protected virtual List<Deduction> GetDeducteePanListCollectionFromReader(DbDataReader reader)
        {
            List<Deduction> unlinkedDeductions = new List<Deduction>();

            while (reader.Read())
            {
                unlinkedDeductions.Add(GetDeducteePanListFromReader(reader));
            }

            return unlinkedDeductions;
        }

        /// <summary>
        /// Reads only PAN, so the query may return that column alone, and every other Deduction
        /// property keeps its default.
        /// </summary>
        protected virtual Deduction GetDeducteePanListFromReader(DbDataReader reader)
        {
            Deduction objDeduction = new Deduction();
            objDeduction.DeducteePAN = Convert.ToString(reader["PAN"]);

            return objDeduction;
        }
    }
}
