/*
 * A thin pass-through layer over a single DeductionDAO that the constructor takes from DataAccess.
 * Every method calls the DAO method of the same name and returns its result, if any, unchanged.
 * All methods except GetDeductionIDsOnPartPaymentID forward their arguments exactly as received;
 * that one adds a fixed false. No state is kept besides the DAO reference, and nothing here
 * validates input, enforces call order or catches exceptions. Many methods carry DataObjectMethod
 * attributes that label them as insert, select or delete operations for design-time data-source
 * tools, and paged list methods have count partners whose filter lists are close but not always
 * identical.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.DataLayer.DataObjects;
using System.Data;
namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class DeductionFacade
    {
        /// <summary>
        /// The only collaborator; it is assigned once in the constructor and never reassigned in
        /// this class, so all calls on one instance go to the same DAO reference.
        /// </summary>
        private Jalsano.TDS.DataLayer.DataObjects.GenericDAO.DeductionDAO _deductionDAO;
        /// <summary>
        /// Reads DataAccess.DeductionDAO at construction time; a facade built before that property
        /// starts returning something else keeps the earlier reference.
        /// </summary>
        public DeductionFacade()
        {
            _deductionDAO = DataAccess.DeductionDAO;
        }
        /// <summary>
        /// The seventeen arguments are forwarded positionally, many of them adjacent doubles, so
        /// order mistakes still compile. The second-deduction group runs surcharge rate then
        /// amount, cess rate then amount, then tax deducted before its rate, which reverses the
        /// last pair. Returns an int array, unlike the other overload's single int.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int[] SaveDeductionDetail(Deduction deductions, double paymentMade, double itRate, double totalTDS, double rpAmount1, double rpAmount2, int nonDedReason, DateTime currentDate, int finYear, bool IsSecondDeductionIncluded, bool IsThresholdCrossed, double SecDedSurchargeRate, double SecDedSurchargeAmt, double SecDedEduCessRate, double SecDedEduCessAmt, double SecDedTaxDeducted, double SecDedTaxDeductedRate)
        {
            return _deductionDAO.SaveDeductionDetail(deductions, paymentMade, itRate, totalTDS, rpAmount1, rpAmount2, nonDedReason, currentDate, finYear, IsSecondDeductionIncluded, IsThresholdCrossed, SecDedSurchargeRate, SecDedSurchargeAmt, SecDedEduCessRate, SecDedEduCessAmt, SecDedTaxDeducted, SecDedTaxDeductedRate);
        }

        /// <summary>
        /// Chosen by its three-argument shape; unlike the overload above it returns a single int.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveDeductionDetail(Deduction deduction, bool IsAuditTrail, int finYear)
        {
            return _deductionDAO.SaveDeductionDetail(deduction, IsAuditTrail, finYear);
        }

        [DataObjectMethod(DataObjectMethodType.Insert)]
        public int SaveReportPaymentDetails(Deduction deduction)
        {
            return _deductionDAO.SaveReportPaymentDetails(deduction);
        }

        /// <summary>
        /// panRefNo is optional with a null default, so callers that omit it pass null to the DAO.
        /// Because C# fixes defaults at each call site, changing the default affects callers only
        /// when they are recompiled. Beyond the filters of the 24-argument GetDeductionsCount, this
        /// list method adds startRow, pageSize, orderBy, accNo, uniqueRefNo and panRefNo.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Deduction> GetDeductionDetails(int startRow, int pageSize, int branchID, int formID, int quarter, bool IsSuperAdmin, int serialNo, string name, int pan,
            string sectionID, double amtFrom, double amtTo, DateTime paidDateFrom, DateTime paidDateTo, double taxAmtFrom, double taxAmtTo, DateTime taxDateFrom, DateTime taxDateTo, bool IsChecker,
            int nonDedReason, string referenceNo, int transactionStatus, string orderBy, bool isBranchAB, int hoBranchID, bool isZoClick, string branchCode, string accNo, string uniqueRefNo, string panRefNo = null)
        {
            return _deductionDAO.GetDeductionDetails(startRow, pageSize, branchID, formID, quarter, IsSuperAdmin, serialNo, name, pan, sectionID, amtFrom, amtTo, paidDateFrom, paidDateTo, taxAmtFrom, taxAmtTo, taxDateFrom, taxDateTo, IsChecker, nonDedReason, referenceNo, transactionStatus, orderBy, isBranchAB, hoBranchID, isZoClick, branchCode, accNo, uniqueRefNo, panRefNo);
        }

        /// <summary>
        /// Its count partner GetUpdatedReportPaymentDetailsCount takes name, bglCode and isST but
        /// no parentBranchID, so the two filter sets are not identical.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Deduction> GetUpdatedReportPaymentDetails(int startRow, int pageSize, int branchID, int parentBranchID, string name, string bglCode,bool isST)
        {
            return _deductionDAO.GetUpdatedReportPaymentDetails(startRow, pageSize, branchID, parentBranchID, name, bglCode, isST);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public bool DeleteReportPaymentDetails(int branchID, int ID)
        {
            return _deductionDAO.DeleteReportPaymentDetails(branchID, ID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Deduction> GetPartPaymentDeductionDetails(int branchID, int formID, int quarter, int partPaymentID)
        {
            return _deductionDAO.GetPartPaymentDeductionDetails(branchID, formID, quarter, partPaymentID);
        }

        /// <summary>
        /// Shares its filter arguments with GetDeductionDetails, without that method's paging pair,
        /// orderBy, accNo, uniqueRefNo and panRefNo; a pager should pass the shared filters with
        /// the same values to both.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetDeductionsCount(int branchID, int formID, int quarter, bool IsSuperAdmin, int serialNo, string name, int pan,
            string sectionID, double amtFrom, double amtTo, DateTime paidDateFrom, DateTime paidDateTo, double taxAmtFrom, double taxAmtTo, DateTime taxDateFrom, DateTime taxDateTo, bool IsChecker, int nonDedReason, string referenceNo, int transactionStatus, bool isBranchAB, int hoBranchID, bool isZoClick, string branchCode)
        {
            return _deductionDAO.GetDeductionsCount(branchID, formID, quarter, IsSuperAdmin, serialNo, name, pan, sectionID, amtFrom, amtTo, paidDateFrom, paidDateTo, taxAmtFrom, taxAmtTo, taxDateFrom, taxDateTo, IsChecker, nonDedReason, referenceNo, transactionStatus, isBranchAB, hoBranchID, isZoClick, branchCode);
        }

        /// <summary>
        /// Same int-to-Deduction shape as GetDeductionDetailOnDeductionID but calls a different DAO
        /// method; the overload further down that takes branch, form and two dates returns a
        /// DataTable instead.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public Deduction GetDeductionDetail(int deductionID)
        {
            return _deductionDAO.GetDeductionDetail(deductionID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public Deduction GetDeductionDetailOnPartPaymentID(int branchID, int formID, int quarter, int partPaymentID)
        {
            return _deductionDAO.GetDeductionDetailOnPartPaymentID(branchID, formID, quarter, partPaymentID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public Deduction GetDeductionDetailOnDeductionID(int deductionID)
        {
            return _deductionDAO.GetDeductionDetailOnDeductionID(deductionID);
        }

        /// <summary>
        /// The DAO's fifth argument is fixed to false here, so this facade gives callers no way to
        /// pass true; the other four are forwarded as received.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<int> GetDeductionIDsOnPartPaymentID(int branchID, int formID, int quarter, int partPaymentID)
        {
            return _deductionDAO.GetDeductionIDsOnPartPaymentID(branchID, formID, quarter, partPaymentID, false);
        }

        /// <summary>
        /// DeleteDeductionDetails (plural) and DeleteDeductionDetail(int, bool) have the same
        /// parameter types but reach different DAO methods, and their bools carry different names
        /// (IsDeduction and isPartPaymentDetail), so a one-letter slip in the method name changes
        /// which one runs.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public bool DeleteDeductionDetails(int deductionID, bool IsDeduction)
        {
            return _deductionDAO.DeleteDeductionDetails(deductionID, IsDeduction);
        }

        /// <summary>
        /// Seven-argument overload; the Audit object is handed on by reference with no null check
        /// in this method.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public bool DeleteDeductionDetail(int branchID, int formID, int quarter, int partPaymentID, bool IsDeduction, bool IsAuditTrial, Audit audit)
        {
            return _deductionDAO.DeleteDeductionDetail(branchID, formID, quarter, partPaymentID, IsDeduction, IsAuditTrial, audit);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public bool DeleteDeductionDetail(int deductionID, bool isPartPaymentDetail)
        {
            return _deductionDAO.DeleteDeductionDetail(deductionID, isPartPaymentDetail);
        }

        /// <summary>
        /// Scoped by branch, form and quarter, whereas GetTaxSecs takes only formID.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)] 
        public List<TaxSections> GetTaxSections(int branchID, int formID, int quarter)
        {
            return _deductionDAO.GetTaxSections(branchID, formID, quarter);
        }

        /// <summary>
        /// This three-argument overload returns List&lt;Deduction&gt;, while the fifteen-argument
        /// one returns List&lt;BaseDeduction&gt;, so choosing an overload also chooses the element
        /// type.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Deduction> GetUnlinkedDeductions(int branchID, int formID, int quarter)
        {
            return _deductionDAO.GetUnlinkedDeductions(branchID, formID, quarter);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Deduction> GetUnlinkedDeductionsAutoLink(int branchID, int formID, int quarter, int monthID,int deductionOrder,bool checkEntryTypeSection)
        {
            return _deductionDAO.GetUnlinkedDeductionsAutoLink(branchID, formID, quarter, monthID, deductionOrder, checkEntryTypeSection);
        }

        /// <summary>
        /// Filters mirror the fifteen-argument GetUnlinkedDeductions, which adds StartRow and
        /// PageSize in the middle and taxOrder at the end. Here sectionID sits before name and
        /// quarter, unlike GetUnLinkedDeds, where it follows quarter, and all three are easy to
        /// misplace positionally.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetUnLinkedDeductionsCount(int branchID, int formID,int sectionID, string name, int quarter, DateTime fromDate, DateTime toDate, int deducteeCode,bool isSuperAdmin,bool IsAuditTrial,double fromAmount, double toAmount)
        {
            return _deductionDAO.GetUnLinkedDeductionsCount(branchID, formID, sectionID, name, quarter, fromDate, toDate, deducteeCode,isSuperAdmin,IsAuditTrial, fromAmount, toAmount);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<BaseDeduction> GetUnlinkedDeductions(int branchID, int formID, int sectionID, string name, int quarter, DateTime fromDate, DateTime toDate, int deducteeCode, int StartRow, int PageSize, bool isSuperAdmin, bool IsAuditTrial, double fromAmount, double toAmount,int taxOrder)
        {
            return _deductionDAO.GetUnlinkedDeductions(branchID, formID, sectionID, name, quarter, fromDate, toDate, deducteeCode, StartRow, PageSize, isSuperAdmin, IsAuditTrial, fromAmount, toAmount, taxOrder);
        }

        /// <summary>
        /// The selectedList reference is passed on as is; this method neither copies nor filters
        /// it.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DeductionAmount GetSelectedDeductionAmount(List<PartPayment> selectedList, int branchID, int formID, bool isSB)
        {
            return _deductionDAO.GetSelectedDeductionAmount(selectedList, branchID, formID, isSB);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DeductionAmount GetLinkedDeductionsAmount(int challanID)
        {
            return _deductionDAO.GetLinkedDeductionsAmount(challanID);
        }

        /// <summary>
        /// A paged list whose count partner GetUnlinkedDedsCount takes the same five filters in the
        /// same order.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Deduction> GetUnLinkedDeds(int startRow, int pageSize, int branchID, int formID, int quarter, int sectionID, string dedName)
        {
            return _deductionDAO.GetUnLinkedDeds(startRow, pageSize, branchID, formID, quarter, sectionID, dedName);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<TaxSections> GetTaxSecs(int formID)
        {
            return _deductionDAO.GetTaxSecs(formID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetUnlinkedDedsCount(int branchID, int formID, int quarter, int sectionID, string dedName)
        {
            return _deductionDAO.GetUnlinkedDedsCount(branchID, formID, quarter, sectionID, dedName);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public PartPaymentAmount GetPartPaymentAmount(int branchID, int formID, int quarter, int deductionID, int partPaymentID)
        {
            return _deductionDAO.GetPartPaymentAmount(branchID, formID, quarter, deductionID, partPaymentID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public PartPaymentAmount GetPartPaymentAmountTotals(int branchID, int formID, int quarter, int partPaymentID)
        {
            return _deductionDAO.GetPartPaymentAmountTotals(branchID, formID, quarter, partPaymentID);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public bool IsPartPaymentDetailAvailable(int branchID, int formID, int quarter, int partPaymentID)
        {
            return _deductionDAO.IsPartPaymentDetailAvailable(branchID, formID, quarter, partPaymentID);
        }

        /// <summary>
        /// Paging starts with a value named pageIndex rather than startRow; it is forwarded
        /// unchanged, so whatever the DAO expects for the first page applies. The six-argument
        /// GetDeductionsCount takes the same filters without the paging pair.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<Deduction> GetDeductionsForBulkDelete(int pageIndex, int pageSize, int branchID, int formID, int quarter, int section, bool IsChecker, int month)
        {
            return _deductionDAO.GetDeductionsForBulkDelete(pageIndex, pageSize, branchID, formID, quarter, section, IsChecker, month);
        }

        /// <summary>
        /// Selected by its six-argument shape; this is not the 24-argument count used alongside
        /// GetDeductionDetails.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetDeductionsCount(int branchID, int formID, int quarter, int section, bool IsChecker, int month)
        {
            return _deductionDAO.GetDeductionsCount(branchID, formID, quarter, section, IsChecker, month);
        }

        /// <summary>
        /// An unpaged counterpart of the fifteen-argument GetUnlinkedDeductions with the same
        /// leading filters but no StartRow, PageSize, isSuperAdmin or IsAuditTrial, returning
        /// List&lt;PartPayment&gt;.
        /// </summary>
        public List<PartPayment> GetAllUnlinkedDeductionsonSearch(int branchID, int formID, int sectionID, string name, int quarter, DateTime fromDate, DateTime toDate, int deducteeCode, double fromAmount, double toAmount,int taxDedOrder)
        {
            return _deductionDAO.GetAllUnlinkedDeductionsonSearch(branchID, formID, sectionID, name, quarter, fromDate, toDate, deducteeCode, fromAmount, toAmount, taxDedOrder);
        }

        public int GetDeductionCount(int branchID)
        {
            return _deductionDAO.GetDeductionCount(branchID);
        }

        /// <summary>
        /// Two overloads share this name, two ints here and four in the next one, and the argument
        /// count alone decides which DAO method runs.
        /// </summary>
        public bool GetDeductionStatus(int deductionID, int quarter)
        {
            return _deductionDAO.GetDeductionStatus(deductionID, quarter);
        }

        public bool GetDeductionStatus(int branchID, int formID, int quarter, int partpaymentID)
        {
            return _deductionDAO.GetDeductionStatus(branchID, formID, quarter, partpaymentID);
        }

        public bool IsAutoGeneratedDeduction(int branchID, int formID, int quarter, int partPaymentID)
        {
            return _deductionDAO.IsAutoGeneratedDeduction(branchID, formID, quarter, partPaymentID);
        }

        /// <summary>
        /// formType is a string here while most methods take formID as an int.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public Deduction GetAutoGeneratedMismatchAmt(int branchID,string formType,int month, int finYear)
        {
            return _deductionDAO.GetAutoGeneratedMismatchAmt(branchID, formType, month, finYear);
        }
        /// <summary>
        /// month is a string here, whereas GetAutoGeneratedMismatchAmt and the other month
        /// parameters in this class are int.
        /// </summary>
        public int UpdateParkedAmount(int branchID, string formType, string month, double editParkAmt, string accountNO)
        {
            return _deductionDAO.UpdateParkedAmount(branchID, formType, month, editParkAmt, accountNO);
        }

        public DataTable GetAllDeductions(int branchID,int formID,int quarter,bool isFromEreturn)
        {
            return _deductionDAO.GetAllDeductions(branchID, formID, quarter, isFromEreturn);
        }

        public int GetMaxDeductionSerialNo(string branchCode)
        {
            return _deductionDAO.GetMaxDeductionSerialNo(branchCode);
        }

        /// <summary>
        /// branchIDs is one string, not a collection; its format is whatever the DAO parses, since
        /// the facade passes it through untouched.
        /// </summary>
        public List<Deduction> GetDeductionSNo(string branchIDs, int quarter)
        {
            return _deductionDAO.GetDeductionSNo(branchIDs, quarter);

        }

        public int GetExistingDeductionCount(int branchID,int month)
        {
            return _deductionDAO.GetExistingDeductionCount(branchID, month);
        }

        public DataTable GetTextFilesDeductionSerialNo(string branchCodes, int quarter)
        {
            return _deductionDAO.GetTextFilesDeductionSerialNo(branchCodes, quarter);
        }
        
        public Deduction GetReportPaymentDetail(int branchID,int ID)
        {
            return _deductionDAO.GetReportPaymentDetail(branchID, ID);
        }

        /// <summary>
        /// Both IDs are int and forwarded positionally, so swapping ReportPaymentID and BGLCodeID
        /// at a call site compiles.
        /// </summary>
        public bool CheckReportPaymentID(int ReportPaymentID, int BGLCodeID)
        {
            return _deductionDAO.CheckReportPaymentID(ReportPaymentID, BGLCodeID);
        }

        public int GetUpdatedReportPaymentDetailsCount(int branchID,string name,string bglCode,bool isST)
        {
            return _deductionDAO.GetUpdatedReportPaymentDetailsCount(branchID, name, bglCode, isST);
        }

        public bool IsDeductionUsed(int deductionID, int branchID, int formID, int quarter)
        {
            return _deductionDAO.IsDeductionUsed(deductionID, branchID, formID, quarter);
        }

        public bool IsExcludeChallan(int userID)
        {
            return _deductionDAO.IsExcludeChallan(userID);
        }

        public DataTable GetDeductionDetail(int branchID, int formID, DateTime fromDate, DateTime toDate)
        {
            return _deductionDAO.GetDeductionDetail(branchID, formID, fromDate, toDate);
        }

        public DataTable GetReportDetails(int branchID, int parentBranchID, DateTime fromDate, DateTime toDate, bool paid, bool unPaid, short userType)
        {
            return _deductionDAO.GetReportDetails(branchID, parentBranchID, fromDate, toDate, paid, unPaid, userType);
        }

        /// <summary>
        /// reportType is a short, as is userType in GetReportDetails, so int variables need an
        /// explicit cast at the call site.
        /// </summary>
        public DataSet GetDailyReportOnPayment(int branchID, int formID, int quarter, DateTime paymentDate, short reportType)
        {
            return _deductionDAO.GetDailyReportOnPayment(branchID, formID, quarter, paymentDate, reportType);
        }

        public bool CheckDeductionStatus(int deductionID)
        {
            return _deductionDAO.CheckDeductionStatus(deductionID);
        }

        /// <summary>
        /// The bool named value here, and in GetTANList, GetMultiplePAN and GetEmployeeDetails, is
        /// forwarded unchanged; what it selects is decided in the DAO.
        /// </summary>
        public DataTable GetRemittanceDetails_IB(DateTime fromDate, DateTime toDate, int branchID, bool value)
        {
            return _deductionDAO.GetRemittanceDetails_IB(fromDate, toDate, branchID, value);
        }

        public DataTable GetTANList(int branchID, bool value)
        {
            return _deductionDAO.GetTANList(branchID, value);
        }

        public DataTable GetMultiplePAN(int branchID, bool value)
        {
            return _deductionDAO.GetMultiplePAN(branchID, value);
        }

        /// <summary>
        /// sectionID is a short here, while it is a string in GetDeductionDetails and an int in
        /// GetUnLinkedDeductionsCount, so callers may need to convert.
        /// </summary>
        public double GetTaxRate(short sectionID)
        {
            return _deductionDAO.GetTaxRate(sectionID);
        }

        /// <summary>
        /// deductionIDs is a single string forwarded as is, as in UpdateGenerateStatus; the facade
        /// does no splitting or validation.
        /// </summary>
        public bool DeleteUnlinkedDeductions(int branchID, string deductionIDs)
        {
            return _deductionDAO.DeleteUnlinkedDeductions(branchID, deductionIDs);
        }

        /// <summary>
        /// Takes the same (quarter, value) pair as UpdateRecordsHavingMismatchTDSAmount, so a
        /// caller can read the records and then update them with identical arguments.
        /// </summary>
        public DataTable GetRecordsHavingMismatchTDSAmount(int quarter, int value)
        {
            return _deductionDAO.GetRecordsHavingMismatchTDSAmount(quarter, value);
        }

        public bool UpdateRecordsHavingMismatchTDSAmount(int quarter, int value)
        {
            return _deductionDAO.UpdateRecordsHavingMismatchTDSAmount(quarter, value);
        }


        /// <summary>
        /// count is forwarded as given; this method does not cap it or check the size of the
        /// returned list.
        /// </summary>
        public List<string> GetSTNatuteofService(int branchID, string prefixText, int count)
        {
            return _deductionDAO.GetSTNatuteofService(branchID, prefixText, count);
        }

        public DataTable GetMonthlySTInputCredit(int branchID, int month)
        {
            return _deductionDAO.GetMonthlySTInputCredit(branchID, month);
        }

        public DataTable GetEarningDeductions(int branchID)
        {
            return _deductionDAO.GetEarningDeductions(branchID);
        }

        public bool IsFlatFileGenerated(int branchID, int formID, int quarter, DateTime paymentDate)
        {
            return _deductionDAO.IsFlatFileGenerated(branchID, formID, quarter, paymentDate);
        }

        public bool UpdateGenerateStatus(string deductionIDs)
        {
            return _deductionDAO.UpdateGenerateStatus(deductionIDs);
        }

        public DataTable GetRemittances()
        {
            return _deductionDAO.GetRemittances();
        }

        public DataTable GetCountries()
        {
            return _deductionDAO.GetCountries();
        }
         
        /// <summary>
        /// Returns nothing, so callers get no count or status from this delete.
        /// </summary>
        public void DeleteExistingRecords(int branchID,int month)
        {
            _deductionDAO.DeleteExistingRecords(branchID, month);
        }

        public  DataTable GetDeductionMaxSerialNo(string branchCodes, int quarter)
        {
            return _deductionDAO.GetDeductionMaxSerialNo(branchCodes, quarter);

        }

        public int CheckWorkMonth(string referenceNo, int branchId, DateTime deductedDate)
        {
            return _deductionDAO.CheckWorkMonth(referenceNo, branchId, deductedDate);
        }

        public int CheckForTransfer(int branchId, int formId, int quarter, int partpaymentId)
        {
            return _deductionDAO.CheckForTransfer(branchId, formId, quarter, partpaymentId);
        }

        /// <summary>
        /// CertNo and Pan are adjacent strings, and branchId, SerialNo and quarter are ints, so
        /// reordering them still compiles.
        /// </summary>
        public int CheckFor15Gor15HUnique(int branchId, string CertNo, string Pan, int SerialNo, int quarter)
        {
            return _deductionDAO.CheckFor15Gor15HUnique(branchId, CertNo, Pan, SerialNo, quarter);
        }

        public string GetUIN(int branchId, string Pan, int quarter)
        {
            return _deductionDAO.GetUIN(branchId, Pan, quarter);
        }

        public int GetChallanDeductionsMadeforMonth(int PAYMENTDATEMONTH)
        {
            return _deductionDAO.GetChallanDeductionsMadeforMonth(PAYMENTDATEMONTH);
        }

        public DataSet GetSBCessReport(int branchId, int formId, int quarter, int month)
        {
            return _deductionDAO.GetSBCessReport(branchId, formId, quarter, month);
        }
        /// <summary>
        /// Marked as a select method for design-time tools, unlike most of the methods around it,
        /// which carry no DataObjectMethod attribute.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public int GetSerialNo(int branchID, int formID, int quarter)
        {
            return _deductionDAO.GetSerialNo(branchID, formID, quarter);
        }

        public DataSet GetDeductionDetailManualEntered(int monthId, int formId)
        {
          return _deductionDAO.GetDeductionDetailManualEntered(monthId, formId);
        }

        /// <summary>
        /// All five parameters are int and forwarded positionally, so the compiler cannot catch a
        /// swapped deducteeID and deductionID; the result is a string.
        /// </summary>
        public string GetNewDeducteeID(int branchID, int deducteeID, int deductionID, int hobranchID, int formID)
        {
            return _deductionDAO.GetNewDeducteeID(branchID, deducteeID, deductionID, hobranchID, formID);
        }


        /// <summary>
        /// Overloaded with a one-argument version taking deductionID, and the argument count picks
        /// the DAO method.
        /// </summary>
        public string GetRTBranchCode(int branchID, int formID, int quarter, int partPaymentID)
        {
            return _deductionDAO.GetRTBranchCode(branchID, formID, quarter, partPaymentID);
        }

        public string GetRTBranchCode(int deductionID)
        {
            return _deductionDAO.GetRTBranchCode(deductionID);
        }

        public List<Deduction> GetDeducteePanList(int branchID, int formID, int quarter,bool isSB, bool isZone)
        {
            return _deductionDAO.GetDeducteePanList(branchID, formID, quarter, isSB, isZone);
        }
       
        public DataTable GetEmployeeDetails(int branchID, int deducteeID, bool value)

      {
          return _deductionDAO.GetEmployeeDetails(branchID, deducteeID, value);
      }

        public string GetCustReferenceNo(int deducteeID)
        {
            return _deductionDAO.GetCustReferenceNo(deducteeID);
        }
  
    }
}
