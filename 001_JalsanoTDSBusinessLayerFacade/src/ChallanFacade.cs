/*
 * Exposes challan operations as a thin layer over one challan data-access object, for callers in
 * code and for design-time data-source tools that read the System.ComponentModel data-object
 * attributes. Each public method passes its arguments unchanged, in the order received, to a
 * same-named or near-same method on that object and returns its result as is. There is no
 * validation, caching or error handling, so any exception from the data layer reaches the caller.
 * The only state is the data-access reference read from DataAccess when the facade is constructed,
 * used by every call on that instance. Paged selects pair with count methods taking the same
 * filters, so a grid can fetch one page and the total separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using System.Data;
using System.ComponentModel;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// DataObjectAttribute(true) marks the class as a data component, so tools such as the ASP.NET
    /// ObjectDataSource wizard list it by default; the tagged methods below are offered there as
    /// Select, Insert or Delete operations.
    /// </summary>
    [DataObjectAttribute(true)]
    public class ChallanFacade
    {
        /// <summary>
        /// Read once per facade instance by the field initializer; every method below goes through
        /// this one reference, so changing how it is obtained changes all of them.
        /// </summary>
        private TDS.DataLayer.DataObjects.ChallanDAO _challanDAO = DataAccess.ChallanDAO;

        /// <summary>
        /// Parameterless overload: no branch, form or quarter is passed, so any narrowing of the
        /// result is left wholly to the DAO.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public List<Challan> GetChallansDetail()
        {
            return _challanDAO.GetChallansDetail();
        }

        /// <summary>
        /// Filters by branch, form and section; the next method is the same query without
        /// sectionID.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public List<Challan> GetChallansBasedOnSectionBranchID(int branchID, int formID, int sectionID)
        {
            return _challanDAO.GetChallansBasedOnSectionBranchID(branchID, formID, sectionID);
        }

        /// <summary>
        /// Forwards to the DAO method spelled GetChallansBasedonBranchFormID, with a lower-case
        /// "on", so a rename on either side must keep this mapping.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public List<Challan> GetChallansBasedOnBranchFormID(int branchID, int formID)
        {
            return _challanDAO.GetChallansBasedonBranchFormID(branchID, formID);
        }

        /// <summary>
        /// Keyed by branch, form type and quarter; IsChildBranch is passed straight through, so how
        /// it affects which branches' challans come back is decided in the DAO.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public List<Challan> GetChallansDetail(int branchID, int formType, int quarter, bool IsChildBranch)
        {
            return _challanDAO.GetChallansDetail(branchID, formType, quarter, IsChildBranch);
        }

        /// <summary>
        /// Single lookup by challan ID; the Challan comes back exactly as the DAO returns it, so
        /// callers handle the no-match case on whatever the DAO yields.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public Challan GetChallanDetail(int challanID)
        {
            return _challanDAO.GetChallanDetail(challanID);
        }

        /// <summary>
        /// Returns the DAO's int result unchanged; this overload sends no audit flag, while the
        /// next one passes isAuditTrial explicitly.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Insert)]
        public int SaveChallan(Challan challan)
        {
            return _challanDAO.SaveChallan(challan);
        }

        /// <summary>
        /// Both this and the overload above are tagged Insert, so a data-source tool sees two
        /// Insert candidates and the one used depends on which parameters are bound.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Insert)]
        public int SaveChallan(Challan challan, bool isAuditTrial)
        {
            return _challanDAO.SaveChallan(challan, isAuditTrial);
        }

        /// <summary>
        /// The whole list goes to the DAO in one call and a single bool comes back; a null or empty
        /// list is handed over unchanged.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Insert)]
        public bool SaveChallanInBulk(List<Challan> challans)
        {
            return _challanDAO.SaveChallanInBulk(challans);
        }

        /// <summary>
        /// Month-wise counterpart of the bulk save, with the same list-in, bool-out contract.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Insert)]
        public bool SaveChallanInBulkMonthwise(List<Challan> challans)
        {
            return _challanDAO.SaveChallanInBulkMonthwise(challans);
        }

        /// <summary>
        /// Branch, form, quarter, challan ID and the Audit object are forwarded together; nothing
        /// here checks that the challan belongs to those branch, form and quarter values.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Delete)]
        public bool DeleteChallan(int branchID, int formID, int quarter, int challanID, Audit challanAudit)
        {
            return _challanDAO.DeleteChallan(branchID, formID, quarter, challanID, challanAudit);
        }

        /// <summary>
        /// Argument order here is formType, branchID, quarter, unlike most methods, which start
        /// with branchID; the order is kept when calling the DAO.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public List<TaxSections> GetTaxSections(int formType, int branchID, int quarter)
        {
            return _challanDAO.GetTaxSections(formType, branchID, quarter);
        }

        /// <summary>
        /// Returns the DAO's list of Deductor objects for the branch rather than a bool, so the
        /// answer is carried by that list.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public List<Deductor> IsDeductorAvailable(int branchID)
        {
            return _challanDAO.IsDeductorAvailable(branchID);
        }

        /// <summary>
        /// challanType and isCommonCIN default to 0 and false at each call site, and this method
        /// always passes explicit values, so the DAO's own defaults never apply through this path;
        /// ChallanPaidDate is forwarded as an unparsed string.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public List<Challan> GetUnlinkedChallans(int branchID, int formID, int quarter, bool excludePrevQtr, string ChallanPaidDate, int challanType = 0, bool isCommonCIN = false)
        {
            return _challanDAO.GetUnlinkedChallans(branchID, formID, quarter, excludePrevQtr, ChallanPaidDate, challanType, isCommonCIN);
        }

        /// <summary>
        /// fromDate and toDate are nullable and forwarded as given, null included; the report comes
        /// back as an untyped DataTable.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public DataTable GetChallanITNS281ReportDetails(int branchID, int formID, int quarter, int challanSlNo, DateTime? fromDate, DateTime? toDate)
        {
            return _challanDAO.GetChallanITNS281ReportDetails(branchID, formID, quarter, challanSlNo, fromDate, toDate);
        }

        /// <summary>
        /// startRow and pageSize choose the window; the remaining fourteen filters, IsChecker
        /// included, match GetChallansCount below name for name and in order, so a grid can show
        /// one page and the matching total.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public List<Challan> GetChallansDetail(int startRow, int pageSize, int branchID, int formType, int quarter, int sectionID, int modeofPayment, double ITFrom, double ITTo, double surchargeFrom, double surchargeTo, double eduCessfrm, double eduCessTo, DateTime challandateFrm, DateTime challandateTo, bool IsChecker = false)
        {
            return _challanDAO.GetChallansDetail(startRow, pageSize, branchID, formType, quarter, sectionID, modeofPayment, ITFrom, ITTo, surchargeFrom, surchargeTo, eduCessfrm, eduCessTo, challandateFrm, challandateTo, IsChecker);
        }

        /// <summary>
        /// Count partner of the paged select above. IsChecker defaults to false in both, so a
        /// caller that omits it on one call should omit it on the other to keep page and total
        /// consistent.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public int GetChallansCount(int branchID, int formID, int quarter, int sectionID, int modeofPayment, double ITFrom, double ITTo, double surchargeFrom, double surchargeTo, double eduCessfrm, double eduCessTo, DateTime challanDateFrm, DateTime challanDateTo, bool IsChecker = false)
        {
            return _challanDAO.GetChallansCount(branchID, formID, quarter, sectionID, modeofPayment, ITFrom, ITTo, surchargeFrom, surchargeTo, eduCessfrm, eduCessTo, challanDateFrm, challanDateTo, IsChecker);
        }

        /// <summary>
        /// sectionID comes before quarter here, while GetAllChallansCount takes quarter before
        /// sectionID, so positional callers must follow each signature. IsLinked is an int
        /// forwarded without interpretation.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public List<Challan> GetAllChallans(int startRow, int pageSize, int branchID, int formID, int sectionID, int quarter, int IsLinked)
        {
            return _challanDAO.GetAllChallans(startRow, pageSize, branchID, formID, sectionID, quarter, IsLinked);
        }

        /// <summary>
        /// Count partner of GetAllChallans; arguments reach the DAO in this method's own order.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public int GetAllChallansCount(int branchID, int formID, int quarter, int sectionID, int IsLinked)
        {
            return _challanDAO.GetAllChallansCount(branchID, formID, quarter, sectionID, IsLinked);
        }

        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public int GetBulkDedDetailsMonthwiseCount(int month)
        {
            return _challanDAO.GetBulkDedDetailsMonthwiseCount(month);
        }

        /// <summary>
        /// Third SaveChallan overload. It takes a ChallanDeductionLink and returns bool instead of
        /// the int returned by the Challan overloads, so the argument type chosen also decides the
        /// result type.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Insert)]
        public bool SaveChallan(ChallanDeductionLink challanDeductionLink)
        {
            return _challanDAO.SaveChallan(challanDeductionLink);
        }

        /// <summary>
        /// prefixText and count are only forwarded, so prefix matching and the result limit are
        /// both applied by the DAO.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public List<string> GetChallanSlNos(int branchID, int formID, int quarter, int sectionID, string prefixText, int count)
        {
            return _challanDAO.GetChallanSlNos(branchID, formID, quarter, sectionID, prefixText, count);
        }

        /// <summary>
        /// Same serial-number list by branch, form and quarter, with no section, prefix or count
        /// argument.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public List<string> GetChallanSlNos(int branchID, int formID, int quarter)
        {
            return _challanDAO.GetChallanSlNos(branchID, formID, quarter);
        }

        /// <summary>
        /// Finds a challan by serial number within branch, form, quarter and section, instead of by
        /// the challanID used in the single-argument overload.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public Challan GetChallanDetail(int branchID, int formID, int quarter, int sectionID, int challanSlNo)
        {
            return _challanDAO.GetChallanDetail(branchID, formID, quarter, sectionID, challanSlNo);
        }

        /// <summary>
        /// Takes pageIndex where the other paged selects take startRow; its count partner is the
        /// five-argument GetChallansCount below, which is told apart from the fourteen-filter
        /// overload by argument count.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public List<Challan> GetChallans(int pageIndex, int pageSize, int branchID, int formID, int quarter, int section, int month)
        {
            return _challanDAO.GetChallans(pageIndex, pageSize, branchID, formID, quarter, section, month);
        }

        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public int GetChallansCount(int branchID, int formID, int quarter, int section, int month)
        {
            return _challanDAO.GetChallansCount(branchID, formID, quarter, section, month);
        }

        /// <summary>
        /// Returns the DAO's int rather than a bool; what the number means is set by the DAO.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public int IsTransferVoucherExistingInChallans(int branchID)
        {
            return _challanDAO.IsTransferVoucherExistingInChallans(branchID);
        }

        /// <summary>
        /// From here most methods carry no DataObjectMethodAttribute. They are called the same way
        /// from code but carry no operation type for data-source tools.
        /// </summary>
        public List<Challan> GetLockedDedDetails(int BranchId, int FormId, int Quarter)
        {
            return _challanDAO.GetLockedDedDetails(BranchId, FormId, Quarter);
        }

        /// <summary>
        /// Lock is an int, not a bool, and any value is passed through without a range check.
        /// </summary>
        public bool SaveLockDetails(int BranchId, int FormId, int Quarter, int Lock)
        {
            return _challanDAO.SaveLockDetails(BranchId, FormId, Quarter, Lock);
        }

        public bool SaveBulkChallan(ChallanDeductionLink challanDeductionLink)
        {
            return _challanDAO.SaveBulkChallan(challanDeductionLink);
        }

        /// <summary>
        /// Only branch, form and quarter are passed, with no target state, so whether this call
        /// locks or unlocks is decided by the DAO.
        /// </summary>
        public bool LockUnlock(int branchID, int formID, int quarter)
        {
            return _challanDAO.LockUnlock(branchID, formID, quarter);
        }

        public int GetChallanCount(int branchID)
        {
            return _challanDAO.GetChallanCount(branchID);
        }

        public int UnlinkBlock(int challanId)
        {
            return _challanDAO.UnlinkBlock(challanId);
        }

        public List<string> GetBSRCodeByAutocomplete(string prefixText, int count)
        {
            return _challanDAO.GetBSRCodeByAutocomplete(prefixText, count);
        }

        public List<Challan> GetLockedDedDetailsMonthwise(int StartRow, int PageSize, int Month)
        {
            return _challanDAO.GetLockedDedDetailsMonthwise(StartRow, PageSize, Month);
        }

        /// <summary>
        /// Paged read of temporary challan rows; the total to page against comes from
        /// GetTempChallanDetailCount.
        /// </summary>
        public List<Challan> GetTempChallanDetails(int startRow, int pageIndex)
        {
            return _challanDAO.GetTempChallanDetails(startRow, pageIndex);
        }

        public int GetTempChallanDetailCount()
        {
            return _challanDAO.GetTempChallanDetailCount();
        }

        /// <summary>
        /// All eight arguments, including three branch-code strings and the ABConcept flag, go to
        /// the DAO in this order; null or empty strings reach it unchanged.
        /// </summary>
        public List<RT01> GetRT01Data(int month, bool isIncludeTTUM, bool isOltasGenerated, int value,string StaffBranchCode,string OPBranchCode,bool ABConcept,string VendorBranchcode)
        {
            return _challanDAO.GetRT01Data(month, isIncludeTTUM, isOltasGenerated, value, StaffBranchCode, OPBranchCode, ABConcept, VendorBranchcode);
        }

        public List<TTUM> GetTTUMData(int month, bool isNull, int finYear, int clientId, bool ABConcept,string VendorBranchcode)
        {
            return _challanDAO.GetTTUMData(month, isNull, finYear, clientId, ABConcept, VendorBranchcode);
        }

        /// <summary>
        /// details is one string handed to the DAO as is; its format is not checked here.
        /// </summary>
        public bool SaveOltasDetails(string details)
        {
            return _challanDAO.SaveOltasDetails(details);
        }        
        
        public bool IsAutoGeneratedChallan(string challanID, int quarter, int branchID)
        {
            return _challanDAO.IsAutoGeneratedChallan(challanID, quarter, branchID);
        }        
        
        public double GetChallanTotal(int branchID, int formID, int quarter)
        {
            return _challanDAO.GetChallanTotal(branchID, formID, quarter);
        }

        public bool IsAutoGeneratedDeduction(string deductionID, int quarter, int branchID)
        {
            return _challanDAO.IsAutoGeneratedDeduction(deductionID, quarter, branchID);
        }

        public DataTable GetBranchesWithoutDeductor(int month, bool isNull)
        {
            return _challanDAO.GetBranchesWithoutDeductor(month, isNull);
        }

        /// <summary>
        /// Takes no key, so at this layer the status is not scoped by branch or month;
        /// SavePaymentStatus writes the same value.
        /// </summary>
        public bool GetPaymentStatus()
        {
            return _challanDAO.GetPaymentStatus();
        }

        public bool NullChallanNoExist(int month)
        {
            return _challanDAO.NullChallanNoExist(month);
        }

        public bool SavePaymentStatus(bool value)
        {
            return _challanDAO.SavePaymentStatus(value);
        }

        public string CreateChallanForNull(bool isVALLARA, int clientID)
        {
            return _challanDAO.CreateChallanForNull(isVALLARA, clientID);
        }

        /// <summary>
        /// Updates the challans made by CreateChallanForNull; isVALLARA and clientID must be the same
        /// values used when creating them.
        /// </summary>
        public int UpdateNullChallan(string transactionNO, DateTime transactionDate, bool isVALLARA, int clientID)
        {
            return _challanDAO.UpdateNullChallan(transactionNO, transactionDate, isVALLARA, clientID);
        }

        public int ClearTTUM(int month)
        {
            return _challanDAO.ClearTTUM(month);
        }

        public bool IsOltasBlocked()
        {
            return _challanDAO.IsOltasBlocked();
        }

        public bool GetTTUMChallanCount()
        {
            return _challanDAO.GetTTUMChallanCount();
        }

        /// <summary>
        /// formID and quarter are short here while most methods use int, so callers holding int
        /// values need a cast.
        /// </summary>
        public bool IsChallanExists(int branchID, short formID, short quarter, int chalSerNo,bool isCorrection)
        {
            return _challanDAO.IsChallanExists(branchID, formID, quarter, chalSerNo,isCorrection);
        }

        /// <summary>
        /// Same key as IsChallanExists plus the cinStatus string, with isCorrection last.
        /// </summary>
        public int UpdateCINStatus(int branchID, short formID, short quarter, int chalSerNo, string cinStatus,bool isCorrection)
        {
            return _challanDAO.UpdateCINStatus(branchID, formID, quarter, chalSerNo, cinStatus, isCorrection);
        }

        public bool SaveOltasFileDetails(string TTUMFileName, string OltasFileName, DateTime FileDate)
        {
            return _challanDAO.SaveOltasFileDetails(TTUMFileName, OltasFileName, FileDate);
        }

        /// <summary>
        /// Id is a string here, unlike the int challan IDs taken elsewhere.
        /// </summary>
        public bool DeleteChallanFromTemp(string Id)
        {
            return _challanDAO.DeleteChallanFromTemp(Id);
        }

        public bool SetExcludeINAC(string id, bool set)
        {
            return _challanDAO.SetExcludeINAC(id, set);
        }

        public bool GetAutoChallanCount(int month)
        {
            return _challanDAO.GetAutoChallanCount(month);
        }

        public DataTable GetTempChallanDetailsforReport()
        {
            return _challanDAO.GetTempChallanDetailsforReport();
        }

        /// <summary>
        /// Takes no arguments, so nothing at this layer limits which challans the DAO deletes.
        /// </summary>
        public bool DeleteNullChallan()
        {
            return _challanDAO.DeleteNullChallan();
        }

        public DataTable GetTTUMMonthList(int clientId, bool ABConcept, string StaffBranchcode, string VendorBranchcode)
        {
            return _challanDAO.GetTTUMMonthList(clientId, ABConcept, StaffBranchcode, VendorBranchcode);
        }

        public List<RT01> GetIBOltasfile(string accountNo, bool isKB)
        {
            return _challanDAO.GetIBOltasfile(accountNo, isKB);
        }

        public List<Challan> GetParentBranchIDOltas()
        {
            return _challanDAO.GetParentBranchIDOltas();
        }

        public List<Challan> GetChallanSrNo(int branchID, int formID, int quarter, int sectionID)
        {
            return _challanDAO.GetChallanSrNo(branchID, formID, quarter, sectionID);
        }

        public Challan GetChallanDetailForChallanID(int challanID)
        {
            return _challanDAO.GetChallanDetailForChallanID(challanID);
        }

        public DataTable GetRequiredAmount(int monthId, int clientId, bool ABConcept)
        {
            return _challanDAO.GetRequiredAmount(monthId, clientId, ABConcept);
        }

        public DataTable GetUnlikedDeductionsForAutoLink(int monthId, int branchId)
        {
            return _challanDAO.GetUnlikedDeductionsForAutoLink(monthId, branchId);
        }   
        
        public DataTable GetPartiallyLinkedAutoChallans(int monthId, int branchId)
        {
            return _challanDAO.GetPartiallyLinkedAutoChallans(monthId, branchId);
        }     

        /// <summary>
        /// Both report methods take the challan serial number as a string, unlike the int
        /// challanSlNo used by GetChallanITNS281ReportDetails.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public DataTable GetChallanBA799ReportDetails(int branchID, string challanSlNo)
        {
            return _challanDAO.GetChallanBA799ReportDetails(branchID, challanSlNo);
        } 
        
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public DataTable GetChallanBA798ReportDetails(int branchID, string challanSlNo)
        {
            return _challanDAO.GetChallanBA798ReportDetails(branchID, challanSlNo);
        }

        /// <summary>
        /// Five values are forwarded in this order, beginning with the paid date as an unparsed
        /// string.
        /// </summary>
        public DataTable GetUnlinkedChallanBranches(string ChallanPaidDate, int linkBranchID, int linkFormID, int challanType, int linkFormSequence)
        {
            return _challanDAO.GetUnlinkedChallanBranches(ChallanPaidDate, linkBranchID, linkFormID, challanType, linkFormSequence);
        }        
        
        public DataTable GetBalanceParkedAmount(int monthId, int finYear, int clientId)
        {
            return _challanDAO.GetBalanceParkedAmount(monthId, finYear, clientId);
        }

        //--- Deletes challans based on the selected date
        public int DeleteChallansBasedOnDate(string ChalGenDate)
        {
            return _challanDAO.DeleteChallansBasedOnDate(ChalGenDate);
        }

        //--- Checks whether the challan is locked, based on the challan ID
        public bool CheckChallanStatus(int challanID)
        {
            return _challanDAO.CheckChallanStatus(challanID);
        }
        
        //--- Total and available amounts of the challan
        public Challan GetChallanTotalAvailableAmount(int challanID)
        {
            return _challanDAO.GetChallanTotalAvailableAmount(challanID);
        }
    }
}
