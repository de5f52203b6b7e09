using System;
using System.Collections.Generic;
using System.Linq;
using Jalsano.TDS.BusinessObjects;
using System.Data.Common;
using Jalsano.Framework;
using System.Data;


namespace Jalsano.TDS.DataLayer.DataObjects
{
  /// <summary>
  /// Summary description for ChallanDAO
  /// </summary>
  public abstract class ChallanDAO
  {
    //Methods
    #region __Selection

    /// <summary>
    /// Abstract method to get ChallanDetail in order to populate in challan list.
    /// </summary>
    /// <returns></returns>
    public abstract List<Challan> GetChallansDetail();
    /// <summary>
    /// Abstract method to get ChallanDetails
    /// </summary>
    /// <param name="branchID"></param>
    /// <param name="formType"></param>
    /// <param name="quarter"></param>
    /// <param name="IsChildBranch"></param>
    /// <returns></returns>
    public abstract List<Challan> GetChallansDetail(int branchID, int formType, int quarter, bool IsChildBranch);

    /// <summary>
    /// Abstract method to get challans based on section and branchID
    /// </summary>
    /// <param name="branchID"></param>
    /// <param name="sectionID"></param>
    /// <returns></returns>
    public abstract List<Challan> GetChallansBasedOnSectionBranchID(int branchID, int formID, int sectionID);
    
    /// <summary>
    /// Abstract method to get Challans Based on branchID and formID
    /// </summary>
    /// <returns></returns>
    public abstract List<Challan> GetChallansBasedonBranchFormID(int branchID, int formID);

    /// <summary>
    /// Abstract method to get Unlinked Challan Collection.
    /// </summary>
    /// <returns></returns>
    public abstract List<Challan> GetUnlinkedChallans(int branchID, int formID, int quarter, bool excludePrevQtr, string ChallanPaidDate, int challanType, bool isCommonCIN);
    /// <summary>
    /// Abstract method to get Challan Details
    /// </summary>
    /// <returns></returns>
    public abstract Challan GetChallanDetail(int challanID);

    /// <summary>
    /// Abstract method to get Challan Details
    /// </summary>
    /// <param name="branchID"></param>
    /// <param name="formID"></param>
    /// <param name="quarter"></param>
    /// <param name="sectionID"></param>
    /// <returns></returns>
    public abstract Challan GetChallanDetail(int branchID, int formID, int quarter, int sectionID, int challanSlNo);

    #endregion
    #region __Insert/Update/__Delete
    /// <summary>
    /// To insert/Update the challan detail
    /// </summary>
    /// <returns></returns>
    public abstract int SaveChallan(Challan challan);

    /// <summary>
    /// Abstract Method to Save the challan based on isauditTrial
    /// </summary>
    /// <param name="challan"></param>
    /// <param name="isAuditTrial"></param>
    /// <returns></returns>
    public abstract int SaveChallan(Challan challan, bool isAuditTrial);

    /// <summary>
    /// Abstract Mehtod to Save Challan In Bulk
    /// </summary>
    /// <param name="challans"></param>
    /// <returns></returns>
    public abstract bool SaveChallanInBulk(List<Challan> challans);
    /// <summary>
    /// Abstract method to delete Challan
    /// </summary>
    /// <param name="challanID"></param>
    public abstract bool DeleteChallan(int branchID, int formID, int quarter, int challanID, Audit challanAudit);
    #endregion

    #region __Grid, Pagenation & Count Methods

    /// <summary>
    /// Abstract method to get all challans Count based on BranchID, Quarter and FormID
    /// </summary>
    /// <param name="branchID"></param>
    /// <param name="formID"></param>
    /// <param name="quarter"></param>
    /// <param name="sectionID"></param>
    /// <param name="IsLinked"></param>
    /// <returns></returns>
    public abstract int GetAllChallansCount(int branchID, int formID, int quarter, int sectionID, int IsLinked);

    /// <summary>
    /// To get the IsDeductorAvailable
    /// </summary>
    /// <returns></returns>
    public abstract List<Deductor> IsDeductorAvailable(int branchID);

    #endregion

    /// <summary>
    /// To get the TaxSections
    /// </summary>
    /// <returns></returns>
    public abstract List<TaxSections> GetTaxSections(int formType, int branchID, int quarter);


    /// <summary>
    /// Abstract method to Get The Challan Report Details
    /// </summary>
    /// <param name="branchID"></param>
    /// <param name="formID"></param>
    /// <param name="quarter"></param>
    /// <param name="challanSlNo"></param>
    /// <param name="fromDate"></param>
    /// <param name="toDate"></param>
    /// <returns></returns>
    public abstract DataTable GetChallanITNS281ReportDetails(int branchID, int formID, int quarter, int challanSlNo, DateTime? fromDate, DateTime? toDate);

    /// <summary>
    /// Abstract method to get the List of Challans
    /// </summary>
    /// <param name="startRow"></param>
    /// <param name="pageSize"></param>
    /// <param name="branchID"></param>
    /// <param name="formType"></param>
    /// <param name="quarter"></param>
    /// <param name="sectionID"></param>
    /// <param name="modeofPayment"></param>
    /// <param name="ITFrom"></param>
    /// <param name="ITTo"></param>
    /// <param name="surchargeFrom"></param>
    /// <param name="surchargeTo"></param>
    /// <param name="eduCessfrm"></param>
    /// <param name="eduCessTo"></param>
    /// <param name="challandateFrm"></param>
    /// <param name="challandateTo"></param>
    /// <param name="IsChecker"></param>
    /// <returns></returns>
    public abstract List<Challan> GetChallansDetail(int startRow, int pageSize, int branchID, int formType, int quarter, int sectionID, int modeofPayment, double ITFrom, double ITTo, double surchargeFrom, double surchargeTo, double eduCessfrm, double eduCessTo, DateTime challandateFrm, DateTime challandateTo, bool IsChecker);

    /// <summary>
    /// To get the Challan Count
    /// </summary>
    /// <param name="branchID"></param>
    /// <param name="formID"></param>
    /// <param name="quarter"></param>
    /// <param name="sectionID"></param>
    /// <param name="modeofPayment"></param>
    /// <param name="ITFrom"></param>
    /// <param name="ITTo"></param>
    /// <param name="surchargeFrom"></param>
    /// <param name="surchargeTo"></param>
    /// <param name="eduCessfrm"></param>
    /// <param name="eduCessTo"></param>
    /// <param name="challanDateFrm"></param>
    /// <param name="challanDateTo"></param>
    /// <returns></returns>
    public abstract int GetChallansCount(int branchID, int formID, int quarter, int sectionID, int modeofPayment, double ITFrom, double ITTo, double surchargeFrom, double surchargeTo, double eduCessfrm, double eduCessTo, DateTime challanDateFrm, DateTime challanDateTo, bool IsChecker);

    /// <summary>
    /// To get all the Challans
    /// </summary>
    /// <param name="startRow"></param>
    /// <param name="pageSize"></param>
    /// <param name="branchID"></param>
    /// <param name="formID"></param>
    /// <param name="sectionID"></param>
    /// <param name="quarter"></param>
    /// <param name="IsLinked"></param>
    /// <returns></returns>
    public abstract List<Challan> GetAllChallans(int startRow, int pageSize, int branchID, int formID, int sectionID, int quarter, int IsLinked);

    /// <summary>
    /// To insert the challan
    /// </summary>
    /// <param name="challanDeductionLink"></param>
    /// <returns></returns>
    public abstract bool SaveChallan(ChallanDeductionLink challanDeductionLink);

    /// <summary>
    /// To get the Challan SlNoCollection for autocomplete
    /// </summary>
    /// <param name="branchID"></param>
    /// <param name="formID"></param>
    /// <param name="quarter"></param>
    /// <returns></returns>
    public abstract List<string> GetChallanSlNos(int branchID, int formID, int quarter);

    /// <summary>
    /// To get the challan autocomplete list
    /// </summary>
    /// <param name="branchID"></param>
    /// <param name="formID"></param>
    /// <param name="quarter"></param>
    /// <param name="sectionID"></param>
    /// <param name="prefixText"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public abstract List<string> GetChallanSlNos(int branchID, int formID, int quarter, int sectionID, string prefixText, int count);

    /// <summary>
    /// To get the Challans server side pagination
    /// </summary>
    /// <param name="pageIndex"></param>
    /// <param name="pageSize"></param>
    /// <param name="branchID"></param>
    /// <param name="formID"></param>
    /// <param name="quarter"></param>
    /// <param name="section"></param>
    /// <returns></returns>
    public abstract List<Challan> GetChallans(int pageIndex, int pageSize, int branchID, int formID, int quarter, int section, int month);

    /// <summary>
    /// To get the count of all challans
    /// </summary>
    /// <param name="branchID"></param>
    /// <param name="formID"></param>
    /// <param name="quarter"></param>
    /// <param name="section"></param>
    /// <returns></returns>
    public abstract int GetChallansCount(int branchID, int formID, int quarter, int section, int month);

    /// <summary>
    /// To get the count of bulk deduction details monthwise
    /// </summary>
    /// <param name="month"></param>
    /// <returns></returns>
    public abstract int GetBulkDedDetailsMonthwiseCount(int month);

    /// <summary>
    /// To check the voucher type is existing already
    /// </summary>
    /// <param name="branchID"></param>
    /// <returns></returns>
    public abstract int IsTransferVoucherExistingInChallans(int branchID);

    /// <summary>
    /// To get the Locked deduction list
    /// </summary>
    /// <param name="BranchId"></param>
    /// <param name="FormId"></param>
    /// <param name="Quarter"></param>
    /// <returns></returns>
    public abstract List<Challan> GetLockedDedDetails(int BranchId, int FormId, int Quarter);

    /// <summary>
    /// Lock is passed as an integer flag for the branch, form and quarter.
    /// </summary>
    public abstract bool SaveLockDetails(int BranchId, int FormId, int Quarter, int Lock);
    /// <summary>
    /// Takes a challan-to-deduction link, as the SaveChallan overload does, but for the bulk path.
    /// </summary>
    public abstract bool SaveBulkChallan(ChallanDeductionLink challanDeductionLink);
    /// <summary>
    /// The monthwise counterpart of SaveChallanInBulk.
    /// </summary>
    public abstract bool SaveChallanInBulkMonthwise(List<Challan> challans);

    #region __LockUnlock
    /// <summary>
    /// To lock or unlock the quare based on branchid, formid and quare.
    /// </summary>
    /// <returns></returns>
    public abstract bool LockUnlock(int branchID, int formID, int quarter);
    #endregion

    #region __GetChallanCount_Dashboard

    /// <summary>
    /// To get the total count of the challan 
    /// </summary>
    /// <returns></returns>
    public abstract int GetChallanCount(int branchID);
    #endregion

    #region __UnlinkBlock
    /// <summary>
    /// Abstract Method to Unlink the challan amount.
    /// </summary>
    /// <returns></returns>
    public abstract int UnlinkBlock(int challanId);
    #endregion

    /// <summary>
    /// To get the BSR code
    /// </summary>
    /// <returns></returns>
    public abstract List<string> GetBSRCodeByAutocomplete(string prefixText, int count);

    /// <summary>
    /// To Get the Locked deduction Details Monthwise 
    /// </summary>
    /// <returns></returns>
    public abstract List<Challan> GetLockedDedDetailsMonthwise(int StartRow, int PageSize, int Month);

    /// <summary>
    /// To Get the Temps Challan Details
    /// </summary>
    /// <param name="startRow"></param>
    /// <param name="pageIndex"></param>
    /// <returns></returns>
    public abstract List<Challan> GetTempChallanDetails(int startRow, int pageIndex);

    /// <summary>
    /// To Get the RT01 data
    /// </summary>
    /// <param name="month"></param>
    /// <param name="isIncludeTTUM"></param>
    /// <param name="isOltasGenerated"></param>
    /// <param name="value"></param>
    /// <param name="StaffBranchCode"></param>
    /// <param name="OPBranchCode"></param>
    /// <param name="ABConcept"></param>
    /// <param name="VendorBranchcode"></param>
    /// <returns></returns>
    public abstract List<RT01> GetRT01Data(int month, bool isIncludeTTUM, bool isOltasGenerated, int value, string StaffBranchCode, string OPBranchCode, bool ABConcept, string VendorBranchcode);

    /// <summary>
    /// To get the TTUM Datas
    /// </summary>
    /// <param name="month"></param>
    /// <param name="isNull"></param>
    /// <param name="finYear"></param>
    /// <param name="clientId"></param>
    /// <param name="ABConcept"></param>
    /// <param name="VendorBranchcode"></param>
    /// <returns></returns>
    public abstract List<TTUM> GetTTUMData(int month, bool isNull, int finYear, int clientId, bool ABConcept, string VendorBranchcode);

    /// <summary>
    /// To save the oltas details
    /// </summary>
    /// <param name="details"></param>
    /// <returns></returns>
    public abstract bool SaveOltasDetails(string details);

    /// <summary>
    /// To chack the auto generated Challan
    /// </summary>
    /// <param name="challanID"></param>
    /// <param name="quarter"></param>
    /// <param name="branchID"></param>
    /// <returns></returns>
    public abstract bool IsAutoGeneratedChallan(string challanID, int quarter, int branchID);

    /// <summary>
    /// To get the Challan total
    /// </summary>
    /// <param name="branchID"></param>
    /// <param name="formID"></param>
    /// <param name="quarter"></param>
    /// <returns></returns>
    public abstract double GetChallanTotal(int branchID, int formID, int quarter);

    /// <summary>
    /// To check the auto generated deduction
    /// </summary>
    /// <param name="deductionID"></param>
    /// <param name="quarter"></param>
    /// <param name="branchID"></param>
    /// <returns></returns>
    public abstract bool IsAutoGeneratedDeduction(string deductionID, int quarter, int branchID);

    /// <summary>
    /// To get the branches without deductor
    /// </summary>
    /// <param name="month"></param>
    /// <param name="isNull"></param>
    /// <returns></returns>
    public abstract DataTable GetBranchesWithoutDeductor(int month, bool isNull);

    /// <summary>
    /// To check the payment Status
    /// </summary>
    /// <returns></returns>
    public abstract bool GetPaymentStatus();

    /// <summary>
    /// To check if null challan number exist
    /// </summary>
    /// <param name="month"></param>
    /// <returns></returns>
    public abstract bool NullChallanNoExist(int month);

    /// <summary>
    /// To save the Payment Status 
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public abstract bool SavePaymentStatus(bool value);

    /// <summary>
    /// To creaet the Challan for null branches
    /// </summary>
    /// <param name="isVALLARA"></param>
    /// <param name="clientID"></param>
    /// <returns></returns>
    public abstract string CreateChallanForNull(bool isVALLARA, int clientID);

    /// <summary>
    /// To update the null challan
    /// </summary>
    /// <param name="transactionNO"></param>
    /// <param name="transactionDate"></param>
    /// <param name="isVALLARA"></param>
    /// <param name="clientID"></param>
    /// <returns></returns>
    public abstract int UpdateNullChallan(string transactionNO, DateTime transactionDate, bool isVALLARA, int clientID);

    /// <summary>
    /// To get the clear ttum
    /// </summary>
    /// <param name="month"></param>
    /// <returns></returns>
    public abstract int ClearTTUM(int month);

    /// <summary>
    /// To check whether Oltas blocked
    /// </summary>
    /// <returns></returns>
    public abstract bool IsOltasBlocked();

    /// <summary>
    /// To check whether TTUM Challan exist
    /// </summary>
    /// <returns></returns>
    public abstract bool GetTTUMChallanCount();

    /// <summary>
    /// To check whether Challan exists
    /// </summary>
    /// <param name="branchID"></param>
    /// <param name="formID"></param>
    /// <param name="quarter"></param>
    /// <param name="chalSerNo"></param>
    /// <param name="isCorrection"></param>
    /// <returns></returns>
    public abstract bool IsChallanExists(int branchID, short formID, short quarter, int chalSerNo, bool isCorrection);

    /// <summary>
    /// To update the CIN Status
    /// </summary>
    /// <param name="branchID"></param>
    /// <param name="formID"></param>
    /// <param name="quarter"></param>
    /// <param name="chalSerNo"></param>
    /// <param name="cinStatus"></param>
    /// <param name="isCorrection"></param>
    /// <returns></returns>
    public abstract int UpdateCINStatus(int branchID, short formID, short quarter, int chalSerNo, string cinStatus, bool isCorrection);

    /// <summary>
    /// To get the Challan CIN Status
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual List<Challan> GetCINStatusFromReader(DbDataReader reader)
    {
      // The list stays null only when no reader is given. A reader with no rows gives an empty
      // list, so callers must tell null apart from empty.
      List<Challan> challanCol = null;

      if (reader != null)
      {
        challanCol = new List<Challan>();
        while (reader.Read())
        {
          challanCol.Add(GetCINStatus(reader));
        }
      }
      return challanCol;
    }

    /// <summary>
    /// To save the OltasFlie Details
    /// </summary>
    /// <param name="TTUMFileName"></param>
    /// <param name="OltasFileName"></param>
    /// <param name="FileDate"></param>
    /// <returns></returns>
    public abstract bool SaveOltasFileDetails(string TTUMFileName, string OltasFileName, DateTime FileDate);

    /// <summary>
    /// To delete the Challans from Temp 
    /// </summary>
    /// <param name="Id"></param>
    /// <returns></returns>
    public abstract bool DeleteChallanFromTemp(string Id);

    /// <summary>
    /// To set or clear the exclusion of a temp challan
    /// </summary>
    /// <param name="id"></param>
    /// <param name="set"></param>
    /// <returns></returns>
    public abstract bool SetExcludeINAC(string id, bool set);

    /// <summary>
    /// To check whether auto generated challans exist for the month
    /// </summary>
    /// <param name="month"></param>
    /// <returns></returns>
    public abstract bool GetAutoChallanCount(int month);

    /// <summary>
    /// To get the temp challan details for report
    /// </summary>
    /// <returns></returns>
    public abstract DataTable GetTempChallanDetailsforReport();

    /// <summary>
    /// To get the count of temp challan details
    /// </summary>
    /// <returns></returns>
    public abstract int GetTempChallanDetailCount();

    /// <summary>
    /// To delete the null challan
    /// </summary>
    /// <returns></returns>
    public abstract bool DeleteNullChallan();

    /// <summary>
    /// To get the TTUM month list
    /// </summary>
    /// <param name="clientId"></param>
    /// <param name="ABConcept"></param>
    /// <param name="StaffBranchcode"></param>
    /// <param name="VendorBranchcode"></param>
    /// <returns></returns>
    public abstract DataTable GetTTUMMonthList(int clientId, bool ABConcept, string StaffBranchcode, string VendorBranchcode);

    /// <summary>
    /// To get the IB-Oltas file details
    /// </summary>
    /// <param name="accountNO"></param>
    /// <param name="isKB"></param>
    /// <returns></returns>
    public abstract List<RT01> GetIBOltasfile(string accountNO, bool isKB);

    /// <summary>
    /// To get the Challans
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual List<Challan> GetChallansFromReader(DbDataReader reader)
    {
      // Null for no reader and empty for no rows, as in the other collection readers. Every row is
      // mapped by GetChallanFromReader.
      List<Challan> challanCol = null;

      if (reader != null)
      {
        challanCol = new List<Challan>();
        while (reader.Read())
        {
          challanCol.Add(GetChallanFromReader(reader));
        }
      }
      return challanCol;
    }
    /// <summary>
    /// To get the Challan
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual Challan GetChallanFromReader(DbDataReader reader)
    {
      Challan challan = new Challan();
      challan.ChallanID = Common.ConvertToInt(reader["ChallanID"]);
      challan.BranchID = Common.ConvertToInt(reader["BranchID"]);
      // An enum cast does no range check, so a stored number outside Quarter is kept as is. The
      // same holds for FormType and ModeOfPayment.
      challan.Quarter = (Quarter)(Convert.ToInt16(reader["Quarter"]));
      challan.FormType = (FormType)(Convert.ToInt16(reader["FormType"]));
      challan.EReturnID = Common.ConvertToInt(reader["eReturnID"]);
      challan.LinkDeductionCount = Common.ConvertToInt(reader["LinkDeductionCount"]);
      challan.IsNillChallan = Convert.ToString(reader["IsNillChallan"]);
      challan.IsUpdateChallan = Convert.ToInt16(reader["IsUpdateChallan"]);
      challan.ModeOfPayment = (ModeOfPayment)(Convert.ToInt16(reader["ModeOfPayment"]));
      challan.BankID = Common.ConvertToInt(reader["BankID"]);
      challan.LastBankID = Common.ConvertToInt(reader["LastBankID"]);
      challan.ChallanPaidDate = Common.ConvertToDateTime(reader["ChallanPaidDate"]);
      challan.LastChallanPaidDate = Common.ConvertToDateTime(reader["LastChallanPaidDate"]);
      challan.DateOfDebit = Common.ConvertToDateTime(reader["DateOfDebit"]);
      challan.SectionID = Common.ConvertToInt(reader["SectionID"]);
      challan.SectionName = Convert.ToString(reader["SectionName"]);
      challan.IncomeTax = Common.ConvertToDouble(reader["IncomeTax"]);
      challan.Surcharge = Common.ConvertToDouble(reader["Surcharge"]);
      challan.EducationCess = Common.ConvertToDouble(reader["EducationCess"]);
      challan.Interest = Common.ConvertToDouble(reader["Interest"]);
      challan.Penalty = Common.ConvertToDouble(reader["Penalty"]);
      challan.Others = Common.ConvertToDouble(reader["Others"]);
      // The total is read from the stored column and is not recomputed from the tax parts.
      challan.TotalChallanAmount = Common.ConvertToDouble(reader["ChallanTotalAmount"]);
      challan.LastTotalChallanAmount = Common.ConvertToDouble(reader["LastChallanTotalAmount"]);
      challan.IsCompany = Common.ConvertToBoolean(reader["IsCompany"]);
      challan.ChequeNumber = Convert.ToString(reader["ChequeNumber"]);
      challan.ChequeDate = Common.ConvertToDateTime(reader["ChequeDate"]);
      challan.ChequeDrawnOn = Convert.ToString(reader["ChequeDrawnOn"]);
      challan.TransactionReferenceNumber = Convert.ToString(reader["TransferReferenceNumber"]);
      challan.ChallanSerialNo = Common.ConvertToInt(reader["SerialNumber"]);
      challan.MinorHead = Common.ConvertToInt(reader["MINORHEAD"]);
      challan.Fee = Common.ConvertToDouble(reader["FEE"]);

      // For bank transfers the BSR code and bank challan numbers are taken from the transfer
      // voucher columns, so callers can read BankBSRCode and BankChallanNumber whatever the
      // payment mode. The voucher columns are only read on this path and the bank columns only on
      // the other, so each column is needed only for rows that take its branch.
      if (challan.ModeOfPayment == ModeOfPayment.TransferVoucher)
      {
        challan.TVReceiptNo = Convert.ToString(reader["TVRECEIPTNUMBER"]);
        // For a bank transfer the TV receipt number stands in as the BSR code.
        challan.BankBSRCode = challan.TVReceiptNo;
        challan.TransferVoucherNumber = Convert.ToString(reader["TransferVoucherNumber"]);
        challan.LastTransferVoucherNumber = Convert.ToString(reader["LastTransferVoucherNumber"]);
        // The bank challan numbers copy the voucher numbers, so the current and last values stay
        // paired.
        challan.BankChallanNumber = challan.TransferVoucherNumber;
        challan.LastBankChallanNumber = challan.LastTransferVoucherNumber;
      }
      else
      {
        // TransferVoucherNumber and LastTransferVoucherNumber are left unset on this path.
        challan.BankBSRCode = Convert.ToString(reader["BankBsrCode"]);
        challan.BankChallanNumber = Convert.ToString(reader["BankChallanNumber"]);
        challan.LastBankChallanNumber = Convert.ToString(reader["LastBankChallanNumber"]);
      }
      challan.IsLinked = Convert.ToString(reader["IsLinked"]);

      return challan;
    }

    /// <summary>
    /// To get Challan Detail from reader.
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual Challan GetChallanDetailFromReader(DbDataReader reader)
    {
      // This mapping reads the upper-case column set, which differs from GetChallanFromReader. The
      // bank fields are read directly whatever the payment mode, and TransferVoucherNumber is
      // never set.
      return new Challan()
      {
        ChallanSerialNo = Common.ConvertToInt(reader["SERIALNO"]),
        BranchID = Common.ConvertToInt(reader["BRANCHID"]),
        FormType = (FormType)(Convert.ToInt16(reader["FORMID"])),
        Quarter = (Quarter)(Convert.ToInt16(reader["QUARTER"])),
        ChallanID = Common.ConvertToInt(reader["CHALLANID"]),
        EReturnID = Common.ConvertToInt(reader["ERETURNID"]),
        LinkDeductionCount = Common.ConvertToInt(reader["LINKDEDCOUNT"]),
        IsNillChallan = Convert.ToString(reader["ISNILCHALLAN"]),
        IsUpdateChallan = Convert.ToInt16(reader["ISUPDATECHALLAN"]),
        ModeOfPayment = (ModeOfPayment)(Convert.ToInt16(reader["MODEOFPAYMENT"])),
        BankID = Common.ConvertToInt(reader["BANKID"]),
        LastBankID = Common.ConvertToInt(reader["LASTBANKID"]),
        ChallanPaidDate = Common.ConvertToDateTime(reader["CHALLANPAIDDATE"]),
        LastChallanPaidDate = Common.ConvertToDateTime(reader["LASTCHALLANPAIDDATE"]),
        DateOfDebit = Common.ConvertToDateTime(reader["DATEOFDEBIT"]),
        SectionID = Common.ConvertToInt(reader["SECTIONID"]),
        SectionName = Convert.ToString(reader["SECTIONNAME"]),
        IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]),
        Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]),
        EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]),
        Interest = Common.ConvertToDouble(reader["INTEREST"]),
        Penalty = Common.ConvertToDouble(reader["PENALTY"]),
        Others = Common.ConvertToDouble(reader["OTHERS"]),
        TotalChallanAmount = Common.ConvertToDouble(reader["CHALLANTOTAL"]),
        LastTotalChallanAmount = Common.ConvertToDouble(reader["LASTCHALLANTOTAL"]),
        IsCompany = Common.ConvertToBoolean(reader["ISCOMPANY"]),
        ChequeNumber = Convert.ToString(reader["CHEQUENO"]),
        ChequeDate = Common.ConvertToDateTime(reader["CHEQUEDATE"]),
        ChequeDrawnOn = Convert.ToString(reader["CHEQUEDRAWNON"]),
        TransactionReferenceNumber = Convert.ToString(reader["TRANREFNO"]),
        TVReceiptNo = Convert.ToString(reader["TVRECEIPTNUMBER"]),
        BankBSRCode = Convert.ToString(reader["BSRCODE"]),
        BankChallanNumber = Convert.ToString(reader["CHALLANNO"]),
        LastBankChallanNumber = Convert.ToString(reader["LASTBANKCHALLANNO"]),
        Fee = Common.ConvertToDouble(reader["FEE"]),
        MinorHead = Common.ConvertToInt(reader["MINORHEAD"])
      };
    }

    /// <summary>
    /// To get Tax Sections
    /// </summary>
    /// <returns></returns>
    protected virtual List<TaxSections> GetTaxSectionsFromReader(DbDataReader reader)
    {
      // Null for no reader and empty for no rows.
      List<TaxSections> taxSecCol = null;
      if (reader != null)
      {
        taxSecCol = new List<TaxSections>();
        while (reader.Read())
        {
          // SECTIONID is converted with Convert.ToInt16, which throws on DBNull and on values
          // outside the Int16 range.
          TaxSections ts = new TaxSections();
          //Assign the values to the objects fields
          ts.SectionId = (short)(Convert.ToInt16(reader["SECTIONID"]));
          ts.SectionName = Convert.ToString(reader["SECTIONNAME"]);
          ts.TaxName = Convert.ToString(reader["TAXNAME"]);
          ts.FormType = (FormType)(Convert.ToInt16(reader["FORMID"]));
          ts.Description = Convert.ToString(reader["DESCRIPTION"]);
          taxSecCol.Add(ts);
        }
      }
      return taxSecCol;
    }
    protected List<Deductor> GetDeductorsFromDataReader(DbDataReader reader)
    {
      // Null for no reader and empty for no rows. Each row becomes one deductor with its
      // responsible person.
      List<Deductor> deductorCol = null;
      if (reader != null)
      {
        deductorCol = new List<Deductor>();
        while (reader.Read())
        {
          Deductor deductor = new Deductor();
          // The instance created on the line above is replaced here by the mapped one.
          deductor = GetDeductorFromReader(reader);
          deductorCol.Add(deductor);
        }
      }
      return deductorCol;
    }

    /// <summary>
    /// Maps one row to a deductor with its responsible person, both taken from the same row. The
    /// reader must already be positioned on a row. Most numeric and boolean columns use Convert,
    /// which throws on DBNull, so only the three columns given defaults may be null.
    /// </summary>
    protected Deductor GetDeductorFromReader(DbDataReader reader)
    {
      Deductor deductor = null;
      if (reader != null)
      {
        //Assign the field values to the Collection
        deductor = new Deductor();
        //To Get the deductor information
        ResponsiblePerson person = new ResponsiblePerson();
        // The person is attached before its fields are filled. The deductor holds the same
        // instance, so the later assignments show through.
        deductor.ResponsiblePersons = person;
        deductor.DeductorID = Convert.ToInt32(reader["DeductorID"]);
        deductor.DeductorName = reader["DeductorName"].ToString();
        deductor.Address1 = reader["DAddress1"].ToString();
        deductor.Address2 = reader["DAddress2"].ToString();
        deductor.Address3 = reader["DAddress3"].ToString();
        deductor.Address4 = reader["DAddress4"].ToString();
        deductor.Address5 = reader["DAddress5"].ToString();
        deductor.StateID = Convert.ToInt32(reader["DStateID"]);
        deductor.AddressChange = Convert.ToBoolean(reader["DIsAddressChanged"]);
        deductor.FinancialYear = Convert.ToInt32(reader["FinancialYear"]);
        deductor.TAN = Convert.ToString(reader["DTAN"]);
        deductor.PAN = Convert.ToString(reader["DPAN"]);
        deductor.PinCode = Convert.ToString(reader["DPinCode"]);
        deductor.EmailAddress = Convert.ToString(reader["DEmailAddress"]);
        deductor.STDCode = Convert.ToString(reader["DSTDCode"]);
        deductor.PhoneNumber = Convert.ToString(reader["DPhoneNumber"]);
        deductor.IsResident = Convert.ToBoolean(reader["DIsResident"]);
        deductor.IsTDSExisting = Convert.ToBoolean(reader["DIsTDSExisting"]);
        deductor.FaxNumber = Convert.ToString(reader["DFaxNumber"]);
        deductor.ReturnType = Convert.ToInt16(reader["ReturnType"]);
        deductor.IsAOApproved = Convert.ToBoolean(reader["DIsAOApproved"]);
        deductor.AOApprovalNumber = Convert.ToString(reader["DAOApprovalNumber"]);
        deductor.AODesignation = Convert.ToString(reader["DAODesignation"]);
        deductor.StatusID = Convert.ToInt16(reader["StatusID"]);
        // A null deductor type, govt state or ministry becomes -1 rather than throwing.
        deductor.DeductorTypeID = Convert.ToInt32(reader["DedutorTypeID"] != DBNull.Value ? reader["DedutorTypeID"] : -1);
        deductor.GovtAddStateID = Convert.ToInt32(reader["GovtAddStateID"] != DBNull.Value ? reader["GovtAddStateID"] : -1);
        deductor.GovtAddPAOCode = Convert.ToString(reader["GovtAddPAOCode"]);
        deductor.GovtAddPAORegnNo = Convert.ToString(reader["GovtAddPAORegnNo"]);
        deductor.GovtAddDDOCode = Convert.ToString(reader["GovtAddDDOCode"]);
        deductor.GovtAddDDORegnNo = Convert.ToString(reader["GovtAddDDORegnNo"]);
        deductor.GovtAddMinistry = Convert.ToInt16(reader["GovtAddMinistry"] != DBNull.Value ? reader["GovtAddMinistry"] : -1);
        deductor.GovtAddOtherName = Convert.ToString(reader["GovtAddOtherName"]);
        deductor.Quarter = (Quarter)(Convert.ToInt16(reader["Quarter"]));
        //To Get the person information
        person.PersonID = Convert.ToInt32(reader["RPID"]);
        person.DeductorID = Convert.ToInt32(reader["DeductorID"]);
        person.PersonName = Convert.ToString(reader["RPName"]);
        person.Address1 = Convert.ToString(reader["RpAddress1"]);
        person.Address2 = Convert.ToString(reader["RPAddress2"]);
        person.Address3 = Convert.ToString(reader["RPAddress3"]);
        person.Address4 = Convert.ToString(reader["RPAddress4"]);
        person.Address5 = Convert.ToString(reader["RPAddress5"]);
        person.PinCode = Convert.ToString(reader["RPPinCode"]);
        person.StateID = Convert.ToInt32(reader["RPStateID"]);
        person.AddressChange = Convert.ToBoolean(reader["RPIsAddressChanged"]);
        person.Designation = Convert.ToString(reader["RPDesignation"]);
        person.EmailAddress = Convert.ToString(reader["RPEmailAddress"]);
        person.MobileNumber = Convert.ToString(reader["RPMobileNumber"]);
        person.FaxNumber = Convert.ToString(reader["RPFaxNumber"]);
        person.Gender = Convert.ToString(reader["RPGender"]);
        person.FatherName = Convert.ToString(reader["RPFatherName"]);
        deductor.ResponsiblePersons = person;
      }

      return deductor;
    }

    /// <summary>
    /// To get the challan details
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual Challan GetChallanDetFromReader(DbDataReader reader)
    {
      // Plain Convert is used for the id, serial and tax amounts, so these columns must be
      // non-null. The dates, the deducted amount and the link flag go through the Common helpers
      // instead.
      return new Challan()
      {
        ChallanID = Convert.ToInt32(reader["CHALLANID"]),
        Quarter = (Quarter)(Convert.ToInt16(reader["QUARTER"])),
        ChallanSerialNo = Convert.ToInt32(reader["SERIALNO"]),
        SectionName = Convert.ToString(reader["SECTIONNAME"]),
        IncomeTax = Convert.ToDouble(reader["INCOMETAX"]),
        Surcharge = Convert.ToDouble(reader["SURCHARGE"]),
        EducationCess = Convert.ToDouble(reader["EDUCATIONCESS"]),
        TotalChallanAmount = Convert.ToDouble(reader["CHALLANTOTAL"]),
        BankChallanNumber = Convert.ToString(reader["BANKCHALLANNO"]),
        ChallanPaidDate = Common.ConvertToDateTime(reader["CHALLANPAIDDATE"]),
        ChequeNumber = Convert.ToString(reader["CHEQUENO"]),
        ChequeDate = Common.ConvertToDateTime(reader["CHEQUEDATE"]),
        BankBSRCode = Convert.ToString(reader["BSRCODE"]),
        TotalDedAmount = Common.ConvertToDouble(reader["DEDAMNT"]),
        IsLinked = Common.ConvertToString(reader["ISLINKED"]),
      };
    }

    /// <summary>
    /// To get all the challans from reader
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual List<Challan> GetAllChallansCollection(DbDataReader reader)
    {
      // Null for no reader and empty for no rows.
      List<Challan> challanCol = null;

      if (reader != null)
      {
        challanCol = new List<Challan>();
        while (reader.Read())
        {
          challanCol.Add(GetChallanDetFromReader(reader));
        }
      }
      return challanCol;
    }

    /// <summary>
    /// To get the challan serial numbers as autocomplete items
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual List<string> GetChallanSlNoCollection(DbDataReader reader)
    {
      // Null for no reader and empty for no rows. Each entry is a JSON-shaped string built by
      // AutoCompleteItem.
      List<string> challanSlNoCol = null;

      if (reader != null)
      {
        challanSlNoCol = new List<string>();
        while (reader.Read())
        {
          string challanInfo = Common.ConvertToString(reader["CHALLANID"]) + ";"
            + Common.ConvertToString(reader["CHALLANNO"]) + ";"
            + Common.ConvertToString(reader["CHALLANPAIDDATE"]) + ";"
            + Common.ConvertToString(reader["INCOMETAX"]) + ";"
            + Common.ConvertToString(reader["SURCHARGE"]) + ";"
            + Common.ConvertToString(reader["EDUCATIONCESS"]) + ";"
            + Common.ConvertToString(reader["CHALLANTOTAL"]) + ";"
            + Common.ConvertToString(reader["CODE"]) + ";"
            + Convert.ToInt16(reader["ISAUTOGENERATED"]);
          // The serial number is the visible text, and the joined challan info travels as the
          // second value.
          challanSlNoCol.Add(AutoCompleteItem(Common.ConvertToString(reader["SERIALNO"]), challanInfo));
        }
      }
      return challanSlNoCol;
    }

    /// <summary>
    /// To get the challan serial numbers for reports
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual List<string> GetChallanSlNoCollectionForReports(DbDataReader reader)
    {
      // Serial numbers only, as plain strings with no autocomplete wrapping. Null for no reader.
      List<string> challanSlNoCol = null;

      if (reader != null)
      {
        challanSlNoCol = new List<string>();
        while (reader.Read())
        {
          challanSlNoCol.Add(Convert.ToString(reader["SERIALNO"]));
        }
      }
      return challanSlNoCol;
    }

    /// <summary>
    /// To get the Challans for Bulk Deletion
    /// </summary>
    /// <returns></returns>
    protected virtual List<Challan> GetChallansForBulkDelete(DbDataReader reader)
    {
      // Unlike GetChallansFromReader, this always returns a list, which is empty when the reader
      // is null.
      List<Challan> challanCol = new List<Challan>();

      if (reader != null)
      {
        while (reader.Read())
        {
          challanCol.Add(GetChallanDetailForBulkDelete(reader));
        }
      }

      return challanCol;
    }

    /// <summary>
    /// To get Challan Detail for bulk deletion
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual Challan GetChallanDetailForBulkDelete(DbDataReader reader)
    {
      // Reads the same upper-case columns as GetChallanDetailForBulkDelete's callers expect. The
      // voucher columns here are TRNVOUCHERNO and LASTTRNVOUCHERNO, not the mixed-case names used
      // by GetChallanFromReader.
      Challan challan = new Challan();
      challan.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
      challan.FormType = (FormType)(Convert.ToInt16(reader["FORMID"]));
      challan.Quarter = (Quarter)(Convert.ToInt16(reader["QUARTER"]));
      challan.ChallanSerialNo = Common.ConvertToInt(reader["SERIALNO"]);
      challan.ChallanID = Common.ConvertToInt(reader["CHALLANID"]);
      challan.EReturnID = Common.ConvertToInt(reader["ERETURNID"]);
      challan.LinkDeductionCount = Common.ConvertToInt(reader["LINKDEDCOUNT"]);
      challan.IsNillChallan = Convert.ToString(reader["ISNILCHALLAN"]);
      challan.IsUpdateChallan = Convert.ToInt16(reader["ISUPDATECHALLAN"]);
      challan.ModeOfPayment = (ModeOfPayment)(Convert.ToInt16(reader["MODEOFPAYMENT"]));
      challan.BankID = Common.ConvertToInt(reader["BANKID"]);
      challan.LastBankID = Common.ConvertToInt(reader["LASTBANKID"]);
      challan.ChallanPaidDate = Common.ConvertToDateTime(reader["CHALLANPAIDDATE"]);
      challan.LastChallanPaidDate = Common.ConvertToDateTime(reader["LASTCHALLANPAIDDATE"]);
      challan.DateOfDebit = Common.ConvertToDateTime(reader["DATEOFDEBIT"]);
      challan.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
      challan.SectionName = Convert.ToString(reader["SECTIONNAME"]);
      challan.IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]);
      challan.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
      challan.EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
      challan.Interest = Common.ConvertToDouble(reader["INTEREST"]);
      challan.Penalty = Common.ConvertToDouble(reader["PENALTY"]);
      challan.Others = Common.ConvertToDouble(reader["OTHERS"]);
      challan.TotalChallanAmount = Common.ConvertToDouble(reader["CHALLANTOTAL"]);
      challan.LastTotalChallanAmount = Common.ConvertToDouble(reader["LASTCHALLANTOTAL"]);
      challan.IsCompany = Common.ConvertToBoolean(reader["ISCOMPANY"]);
      challan.ChequeNumber = Convert.ToString(reader["CHEQUENO"]);
      challan.ChequeDate = Common.ConvertToDateTime(reader["CHEQUEDATE"]);
      challan.ChequeDrawnOn = Convert.ToString(reader["CHEQUEDRAWNON"]);
      challan.TransactionReferenceNumber = Convert.ToString(reader["TRANREFNO"]);
      //Assign the no based on the mode of payment
      if (challan.ModeOfPayment == ModeOfPayment.TransferVoucher)
      {
        challan.TVReceiptNo = Convert.ToString(reader["TVRECEIPTNUMBER"]);
        challan.BankBSRCode = challan.TVReceiptNo;
        challan.TransferVoucherNumber = Convert.ToString(reader["TRNVOUCHERNO"]);
        challan.LastTransferVoucherNumber = Convert.ToString(reader["LASTTRNVOUCHERNO"]);
        challan.BankChallanNumber = challan.TransferVoucherNumber;
        challan.LastBankChallanNumber = challan.LastTransferVoucherNumber;
      }
      else
      {
        challan.BankBSRCode = Convert.ToString(reader["BSRCODE"]);
        challan.BankChallanNumber = Convert.ToString(reader["BANKCHALLANNO"]);
        challan.LastBankChallanNumber = Convert.ToString(reader["LASTBANKCHALLANNO"]);
      }
      challan.IsLinked = Convert.ToString(reader["ISLINKED"]);

      return challan;
    }

    /// <summary>
    /// To get the autocomplete items in string format
    /// </summary>
    /// <param name="value"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    private string AutoCompleteItem(string value, string id)
    {
      // The doubled braces emit literal braces, and both values are escaped as JSON
      // string content. For example, value "12" and id "7;X" give {"First":"12","Second":"7;X"}.
      return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));
    }

    /// <summary>
    /// To get the Locked deduction details
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual List<Challan> GetLockedDedDetails(DbDataReader reader)
    {
      // Always returns a list, empty when the reader is null or has no rows.
      List<Challan> ChallanCol = new List<Challan>();
      if (reader != null)
      {
        while (reader.Read())
        {
          Challan challan = new Challan();
          Audit audit = new Audit();

          challan.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
          challan.SectionName = Convert.ToString(reader["SECTIONNAME"]);
          // Only a deductee code of exactly "1" counts as a company. Any other code, including
          // DBNull (which converts to an empty string), gives false.
          challan.IsCompany = Convert.ToString(reader["DEDUCTEECODE"]) == "1" ? true : false;
          challan.IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]);
          challan.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
          challan.EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
          challan.TotalDedAmount = Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
          // HasPartPayment and IsLocked are kept as integers, as read, rather than as booleans.
          challan.HasPartPayment = Common.ConvertToInt(reader["HASPARTPAYMENT"]);
          challan.IsLocked = Common.ConvertToInt(reader["LOCKED"]);
          // Convert.ToInt32 throws on DBNull, so every row must carry a TRANSSTATUS. GetCINStatus
          // instead tolerates a missing value.
          audit.TransStatus = Convert.ToInt32(reader["TRANSSTATUS"]);
          challan.ChallanAudit = audit;

          // Each row becomes one challan-shaped summary per section and deductee code. It is not a
          // stored challan, and ChallanID is left unset.
          ChallanCol.Add(challan);
        }
      }
      return ChallanCol;
    }

    /// <summary>
    /// To get the Locked deduction details Monthwise
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual List<Challan> GetLockedDedDetailsMonthwise(DbDataReader reader)
    {
      // Always returns a list. Each row carries its branch and its deduction month, taken from
      // DEDMONTH.
      List<Challan> ChallanCol = new List<Challan>();
      if (reader != null)
      {
        while (reader.Read())
        {
          Challan challan = new Challan();
          // IsCompany follows the same rule as the quarterly lock list: only a code of "1" counts
          // as a company.
          challan.BranchName = Common.ConvertToString(reader["BRANCHNAME"]);
          challan.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
          challan.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
          challan.SectionName = Convert.ToString(reader["SECTIONNAME"]);
          challan.IsCompany = Convert.ToString(reader["DEDUCTEECODE"]) == "1" ? true : false;
          challan.IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]);
          challan.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
          challan.EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
          challan.TotalDedAmount = Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
          challan.HasPartPayment = Common.ConvertToInt(reader["HASPARTPAYMENT"]);
          challan.BankChallanNumber = Common.ConvertToString(reader["BANKCHALLANNO"]);
          challan.ChallanPaidDate = Common.ConvertToDateTime(reader["CHALLANPAIDDATE"]);
          challan.BankBSRCode = Common.ConvertToString(reader["BSRCODE"]);
          challan.ChallanID = Common.ConvertToInt(reader["CHALLANID"]);
          challan.Month = Common.ConvertToInt(reader["DEDMONTH"]);
          ChallanCol.Add(challan);
        }
      }
      return ChallanCol;
    }

    /// <summary>
    /// To get the temp challan details
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual List<Challan> GetTempChallanDetails(DbDataReader reader)
    {
      List<Challan> ChallanCol = new List<Challan>();
      if (reader != null)
      {
        while (reader.Read())
        {
          Challan challan = new Challan();
          // Always returns a list.
          challan.BranchName = Common.ConvertToString(reader["BRANCHNAME"]);
          challan.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
          challan.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
          challan.SectionName = Convert.ToString(reader["SECTIONNAME"]);
          challan.Quarter = (Quarter)(Convert.ToInt16(reader["QUARTER"]));
          challan.IsCompany = Convert.ToString(reader["DEDUCTEECODE"]) == "1" ? true : false;
          // For temp rows the ID column is stored in ChallanID, so the value is a temp record id
          // and not a challan id.
          challan.ChallanID = Common.ConvertToInt(reader["ID"]);
          challan.TotalDedAmount = Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
          ChallanCol.Add(challan);
        }
      }
      return ChallanCol;
    }
    /// <summary>
    /// To get the Autocmoplete entries for the bsr code
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual List<string> GetBSRCodeByAutocomplete(DbDataReader reader)
    {
      // Null for no reader and empty for no rows.
      List<string> ChallanCol = null;

      if (reader != null)
      {
        ChallanCol = new List<string>();

        while (reader.Read())
        {
          // The BSR code is shown, and the bank id is carried as the second value.
          ChallanCol.Add(AutoCompleteItem(Convert.ToString(reader["BSRCODE"]), Convert.ToString(reader["BANKID"])));

        }
      }
      return ChallanCol;
    }


    /// <summary>
    /// To get the RT!
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual List<RT01> GetRt01List(DbDataReader reader)
    {
      // Always returns a list. Each row maps one bank upload record.
      List<RT01> ChallanCol = new List<RT01>();
      if (reader != null)
      {
        while (reader.Read())
        {
          RT01 rt01 = new RT01();
          rt01.RecordType = Common.ConvertToString(reader["RECORDTYPE"]);
          rt01.BankCode = Common.ConvertToString(reader["BANKCODE"]);
          rt01.BranchCode = Common.ConvertToString(reader["BRANCHCODE"]);
          rt01.YearCode = Common.ConvertToString(reader["YEARCODE"]);
          rt01.MonthCode = Common.ConvertToString(reader["MONTHCODE"]);
          rt01.DayCode = Common.ConvertToString(reader["DAYCODE"]);
          rt01.CBFlag = Common.ConvertToString(reader["CBFLAG"]);
          rt01.ChallanSerialNo = Common.ConvertToString(reader["CHALLANSERIALNO"]);
          rt01.AssessmentYear = Common.ConvertToString(reader["ASSESSMENTYEAR"]);
          rt01.MajorHeadCode = Common.ConvertToString(reader["MAJORHEADCODE"]);
          rt01.MinorHeadCode = Common.ConvertToString(reader["MINORHEADCODE"]);
          rt01.TAN = Common.ConvertToString(reader["TAN"]);
          rt01.PAN = Common.ConvertToString(reader["PAN"]);
          rt01.Name = Common.ConvertToString(reader["DEDUCTORNAME"]);
          rt01.Address1 = Common.ConvertToString(reader["ADDRESS1"]);
          rt01.Address2 = Common.ConvertToString(reader["ADDRESS2"]);
          rt01.Address3 = Common.ConvertToString(reader["ADDRESS3"]);
          rt01.Address4 = Common.ConvertToString(reader["ADDRESS4"]);
          rt01.Address5 = Common.ConvertToString(reader["ADDRESS5"]);
          // State receives the STATEID column as text, not a state name.
          rt01.State = Common.ConvertToString(reader["STATEID"]);
          rt01.PinCode = Common.ConvertToString(reader["PINCODE"]);
          rt01.NatureofPayment = Common.ConvertToString(reader["NATUREOFPAYMENT"]);
          rt01.IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]);
          rt01.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
          rt01.EduCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
          // Interest, Penalty and Others are kept as strings here, while InterestAmount and
          // OtherAmounts hold the numeric values.
          rt01.Interest = Common.ConvertToString(reader["INTEREST"]);
          rt01.InterestAmount = Common.ConvertToDouble(reader["INTERESTAMOUNT"]);
          rt01.Penalty = Common.ConvertToString(reader["PENALTY"]);
          rt01.OtherAmounts = Common.ConvertToDouble(reader["OTHERAMOUNT"]);
          rt01.Others = Common.ConvertToString(reader["OTHERS"]);
          rt01.AmountofPayment = Common.ConvertToDouble(reader["AMOUNTOFPAYMENT"]);
          rt01.ReservedAmount1 = Common.ConvertToDouble(reader["RESERVEDAMOUNT1"]);
          rt01.ReservedAmount2 = Common.ConvertToDouble(reader["RESERVEDAMOUNT2"]);
          rt01.TotalAmountpaid = Common.ConvertToDouble(reader["TOTALAMOUNT"]);
          rt01.RT1FileNumber = Common.ConvertToString(reader["RT1FileNumber"]);
          rt01.Cgt_Flag = Common.ConvertToString(reader["CGTFLAG"]);
          rt01.ChallanDate = Common.ConvertToDateTime(reader["CHALLANDATE"]);
          rt01.BranchChallanDate = Common.ConvertToDateTime(reader["BRANCHCHALLANDATE"]);
          rt01.ZAOCode = Common.ConvertToString(reader["ZAOCODE"]);
          rt01.NodalFileNo = Common.ConvertToString(reader["NODalFileNO"]);
          rt01.NodalChallanDate = Common.ConvertToDateTime(reader["NODALCHALLANDATE"]);
          rt01.ActualBranchCode = Common.ConvertToString(reader["ACTUALBRANCHCODE"]);
          rt01.AccNo = Common.ConvertToString(reader["ACCOUNTNO"]);
          rt01.ChallanID = Common.ConvertToInt(reader["CHALLANID"]);
          rt01.StateAbbr = Common.ConvertToString(reader["STATEABBR"]);
          ChallanCol.Add(rt01);
        }
      }
      return ChallanCol;
    }

    /// <summary>
    /// To get the Ttum List
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual List<TTUM> GetTTUMList(DbDataReader reader)
    {
      // Always returns a list, one entry per row.
      List<TTUM> ChallanCol = new List<TTUM>();
      if (reader != null)
      {
        while (reader.Read())
        {
          TTUM ttum = new TTUM();
          ttum.AccountNo = Common.ConvertToString(reader["ACCOUNTNO"]);
          // Particular1 and BranchCode are both filled from BRANCHCODE, so both always hold the
          // same value.
          ttum.Particular1 = Common.ConvertToString(reader["BRANCHCODE"]);
          ttum.Particular2 = Common.ConvertToString(reader["FORMTYPE"]);
          ttum.Amount = Common.ConvertToString(reader["AMOUNT"]);
          ttum.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
          ttum.MonthYear = Common.ConvertToString(reader["MONTH"]);
          ttum.BranchCode = Common.ConvertToString(reader["BRANCHCODE"]);
          ChallanCol.Add(ttum);
        }
      }
      return ChallanCol;
    }

    /// <summary>
    /// To get the CIN Status details
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual Challan GetCINStatus(DbDataReader reader)
    {
      // Needs the mixed-case column names, as GetChallanFromReader does, plus the CIN and amount
      // columns.
      Challan challan = new Challan();
      Audit audit = new Audit();

      challan.ChallanID = Common.ConvertToInt(reader["ChallanID"]);
      challan.BranchID = Common.ConvertToInt(reader["BranchID"]);
      challan.Quarter = (Quarter)(Convert.ToInt16(reader["Quarter"]));
      challan.FormType = (FormType)(Convert.ToInt16(reader["FormType"]));
      challan.EReturnID = Common.ConvertToInt(reader["eReturnID"]);
      challan.LinkDeductionCount = Common.ConvertToInt(reader["LinkDeductionCount"]);
      challan.IsNillChallan = Convert.ToString(reader["IsNillChallan"]);
      challan.IsUpdateChallan = Convert.ToInt16(reader["IsUpdateChallan"]);
      challan.ModeOfPayment = (ModeOfPayment)(Convert.ToInt16(reader["ModeOfPayment"]));
      challan.Fee = Common.ConvertToDouble(reader["FEE"]);
      challan.MinorHead = Common.ConvertToInt(reader["MINORHEAD"]);
      challan.BankID = Common.ConvertToInt(reader["BankID"]);
      challan.LastBankID = Common.ConvertToInt(reader["LastBankID"]);
      challan.ChallanPaidDate = Common.ConvertToDateTime(reader["ChallanPaidDate"]);
      challan.LastChallanPaidDate = Common.ConvertToDateTime(reader["LastChallanPaidDate"]);
      challan.DateOfDebit = Common.ConvertToDateTime(reader["DateOfDebit"]);
      challan.SectionID = Common.ConvertToInt(reader["SectionID"]);
      challan.SectionName = Convert.ToString(reader["SectionName"]);
      challan.IncomeTax = Common.ConvertToDouble(reader["IncomeTax"]);
      challan.Surcharge = Common.ConvertToDouble(reader["Surcharge"]);
      challan.EducationCess = Common.ConvertToDouble(reader["EducationCess"]);
      challan.Interest = Common.ConvertToDouble(reader["Interest"]);
      challan.Penalty = Common.ConvertToDouble(reader["Penalty"]);
      challan.Others = Common.ConvertToDouble(reader["Others"]);
      challan.TotalChallanAmount = Common.ConvertToDouble(reader["ChallanTotalAmount"]);
      challan.LastTotalChallanAmount = Common.ConvertToDouble(reader["LastChallanTotalAmount"]);
      challan.IsCompany = Common.ConvertToBoolean(reader["IsCompany"]);
      challan.ChequeNumber = Convert.ToString(reader["ChequeNumber"]);
      challan.ChequeDate = Common.ConvertToDateTime(reader["ChequeDate"]);
      challan.ChequeDrawnOn = Convert.ToString(reader["ChequeDrawnOn"]);
      challan.TransactionReferenceNumber = Convert.ToString(reader["TransferReferenceNumber"]);
      challan.ChallanSerialNo = Common.ConvertToInt(reader["SerialNumber"]);
      challan.TotalDedAmount = Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
      challan.ExcludedAmount = Common.ConvertToDouble(reader["EXCLUDEDAMOUNT"]);

      // Same payment-mode mapping as GetChallanFromReader. This reader also needs the CINSTATUS,
      // TOTALDEDUCTED and EXCLUDEDAMOUNT columns.
      if (challan.ModeOfPayment == ModeOfPayment.TransferVoucher)
      {
        challan.TVReceiptNo = Convert.ToString(reader["TVRECEIPTNUMBER"]);
        challan.BankBSRCode = challan.TVReceiptNo;
        challan.TransferVoucherNumber = Convert.ToString(reader["TransferVoucherNumber"]);
        challan.LastTransferVoucherNumber = Convert.ToString(reader["LastTransferVoucherNumber"]);
        challan.BankChallanNumber = challan.TransferVoucherNumber;
        challan.LastBankChallanNumber = challan.LastTransferVoucherNumber;
      }
      else
      {
        challan.BankBSRCode = Convert.ToString(reader["BankBsrCode"]);
        challan.BankChallanNumber = Convert.ToString(reader["BankChallanNumber"]);
        challan.LastBankChallanNumber = Convert.ToString(reader["LastBankChallanNumber"]);
      }
      challan.IsLinked = Convert.ToString(reader["IsLinked"]);
      // Calling ToString on the raw value gives an empty string for DBNull, so CINStatus is never
      // null here.
      challan.CINStatus = reader["CINSTATUS"].ToString();
      // The audit status is read in a try block so that a result set without a TRANSSTATUS column,
      // or one whose value fails to convert, still yields a challan. In that case ChallanAudit is
      // never assigned here, and callers must allow for it being unset.
      try
      {
        audit.TransStatus = Common.ConvertToInt(reader["TRANSSTATUS"]);
        challan.ChallanAudit = audit;
      }
      catch (Exception)
      {
        
      }

      return challan;
    }

    /// <summary>
    /// To get the parent branchID for autogeneration
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual List<Challan> GetParentBranchIDFromReader(DbDataReader reader)
    {
      // Null for no reader and empty for no rows. Only the parent branch id is filled on each
      // challan.
      List<Challan> ChallanCol = null;
      if (reader != null)
      {
        ChallanCol = new List<Challan>();
        while (reader.Read())
        {
          ChallanCol.Add(GetParentBranchIDReader(reader));
        }
      }

      return ChallanCol;
    }
    /// <summary>
    /// Maps a single row, so the reader must already be positioned by Read.
    /// </summary>
    protected virtual Challan GetParentBranchIDReader(DbDataReader reader)
    {
      return new Challan()
      {
        BranchID = Common.ConvertToInt(reader["PARENTBRANCHID"])
      };
    }

    /// <summary>
    /// To get the IB-Oltas file details
    /// </summary>
    /// <param name="reader"></param>
    /// <param name="accountNo"></param>
    /// <returns></returns>
    protected virtual List<RT01> GetIBOltasList(DbDataReader reader, string accountNo)
    {
      // Always returns a list.
      List<RT01> ChallanCol = new List<RT01>();
      if (reader != null)
      {
        while (reader.Read())
        {
          RT01 rt01 = new RT01();
          // Every record gets the account number passed in, not a value from the row.
          rt01.AccNo = accountNo;
          rt01.ChallanID = Common.ConvertToInt(reader["CHALLANID"]);
          rt01.ChallanSerialNo = Common.ConvertToString(reader["CHALLANSERIALNO"]);
          rt01.MajorHeadCode = Common.ConvertToString(reader["MAJORHEADCODE"]);
          rt01.MinorHeadCode = Common.ConvertToString(reader["MINORHEADCODE"]);
          rt01.FinancialYear = Common.ConvertToString(reader["FINANCIALYEAR"]);
          rt01.AssessmentYear = Common.ConvertToString(reader["ASSESSMENTYEAR"]);
          rt01.NatureofPayment = Common.ConvertToString(reader["NATUREOFPAYMENT"]);
          rt01.Name = Common.ConvertToString(reader["DEDUCTORNAME"]);
          rt01.Address1 = Common.ConvertToString(reader["ADDRESS1"]);
          rt01.Address2 = Common.ConvertToString(reader["ADDRESS2"]);
          rt01.Address3 = Common.ConvertToString(reader["ADDRESS3"]);
          rt01.Address4 = Common.ConvertToString(reader["ADDRESS4"]);
          rt01.Address5 = Common.ConvertToString(reader["ADDRESS5"]);
          rt01.IB_CbsCode = Common.ConvertToInt(reader["IB_CBSCODE"]);
          rt01.PinCode = Common.ConvertToString(reader["PINCODE"]);
          rt01.TAN = Common.ConvertToString(reader["TAN"]);
          rt01.ZAOCode = Common.ConvertToString(reader["ZAOCODE"]);
          rt01.IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]);
          rt01.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
          rt01.EduCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
          rt01.InterestAmount = Common.ConvertToDouble(reader["INTERESTAMOUNT"]);
          // The penalty is read from PENALTYAMOUNT here, whereas GetRt01List reads it from
          // PENALTY.
          rt01.Penalty = Common.ConvertToString(reader["PENALTYAMOUNT"]);
          rt01.Others = Common.ConvertToString(reader["OTHERS"]);
          rt01.TotalAmountpaid = Common.ConvertToDouble(reader["TOTALAMOUNT"]);
          rt01.EntryType = Common.ConvertToInt(reader["ENTRYTYPE"]);
          rt01.ChallanDate = Common.ConvertToDateTime(reader["CHALLANDATE"]);
          rt01.StateName = Common.ConvertToString(reader["STATENAME"]);
          rt01.ActualBranchCode = Common.ConvertToString(reader["BRANCHCODE"]);
          ChallanCol.Add(rt01);
        }
      }
      return ChallanCol;
    }


    /// <summary>
    /// To get the Challan Collection Based on challn Serial Number
    /// </summary>
    /// <returns></returns>
    protected virtual List<Challan> GetChallanSrNoCollection(DbDataReader reader)
    {
      // Always returns a list, with only the id and serial number filled.
      List<Challan> challanCol = new List<Challan>();

      if (reader != null)
      {
        while (reader.Read())
        {
          challanCol.Add(GetChallanSrNoFromReader(reader));
        }
      }
      return challanCol;
    }

    /// <summary>
    /// To get the challanSrNo from reader
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual Challan GetChallanSrNoFromReader(DbDataReader reader)
    {
      return new Challan()
      {
        ChallanID = Common.ConvertToInt(reader["CHALLANID"]),
        ChallanSerialNo = Common.ConvertToInt(reader["SERIALNO"]),
      };
    }

    /// <summary>
    /// To get the challan collection based on challanID
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual List<Challan> GetChallanDetailForChallanIDCollection(DbDataReader reader)
    {
      // Always returns a list.
      List<Challan> challanCol = new List<Challan>();

      if (reader != null)
      {
        while (reader.Read())
        {
          challanCol.Add(GetChallanDetailForChallanIDFromReader(reader));
        }
      }
      return challanCol;
    }

    /// <summary>
    /// To get the challan collection based on challanID
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual Challan GetChallanDetailForChallanIDFromReader(DbDataReader reader)
    {
      return new Challan()
      {
        ChallanID = Common.ConvertToInt(reader["CHALLANID"]),
        ChallanSerialNo = Common.ConvertToInt(reader["CHALLANNO"]),
        ChallanPaidDate = Common.ConvertToDateTime(reader["CHALLANPAIDDATE"]),
        IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]),
        Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]),
        EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]),
        TotalChallanAmount = Common.ConvertToDouble(reader["CHALLANTOTAL"]),
        IsCompany = Convert.ToBoolean(reader["ISCOMPANY"]),
      };
    }

    /// <summary>
    /// To get the Challan total available parked amount details
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    protected virtual Challan GetChallanTotalAvailableAmountDetails(DbDataReader reader)
    {

      // Reads one row from a reader that is already positioned. Only the tax parts and the
      // deducted total are filled.
      return new Challan()
      {
        IncomeTax = Common.ConvertToDouble(reader["IncomeTax"]),
        Surcharge = Common.ConvertToDouble(reader["Surcharge"]),
        EducationCess = Common.ConvertToDouble(reader["EducationCess"]),
        TotalDedAmount = Common.ConvertToDouble(reader["TOTALDEDUCTED"]),
      };

    }

    /// <summary>
    /// To Get the Parent Branch ID information
    /// </summary>
    /// <returns></returns>
    public abstract List<Challan> GetParentBranchIDOltas();


    /// <summary>
    /// To Get the Challans SerialNo details
    /// </summary>
    /// <returns></returns>
    public abstract List<Challan> GetChallanSrNo(int branchID, int formID, int quarter, int sectionID);

    /// <summary>
    /// To Get the Challan Detail for ChallanID
    /// </summary>
    /// <param name="challanID"></param>
    /// <returns></returns>
    public abstract Challan GetChallanDetailForChallanID(int challanID);

    /// <summary>
    /// To get the Required amount
    /// </summary>
    /// <param name="monthId"></param>
    /// <param name="clientId"></param>
    /// <param name="ABConcept"></param>
    /// <returns></returns>
    public abstract DataTable GetRequiredAmount(int monthId, int clientId, bool ABConcept);

    /// <summary>
    /// To get the Unlinked Deductions for Auto Link
    /// </summary>
    /// <param name="monthId"></param>
    /// <param name="branchId"></param>
    /// <returns></returns>
    public abstract DataTable GetUnlikedDeductionsForAutoLink(int monthId, int branchId);

    /// <summary>
    /// To Get the partially linked auto challans 
    /// </summary>
    /// <param name="monthId"></param>
    /// <param name="branchId"></param>
    /// <returns></returns>
    public abstract DataTable GetPartiallyLinkedAutoChallans(int monthId, int branchId);

    /// <summary>
    /// To get the Challan Report Details
    /// </summary>
    /// <param name="branchID"></param>
    /// <param name="challanSlNo"></param>
    /// <returns></returns>
    public abstract DataTable GetChallanBA799ReportDetails(int branchID, string challanSlNo);

    /// <summary>
    /// To get the Challan Report Details
    /// </summary>
    /// <param name="branchID"></param>
    /// <param name="challanSlNo"></param>
    /// <returns></returns>
    public abstract DataTable GetChallanBA798ReportDetails(int branchID, string challanSlNo);

    /// <summary>
    /// To Get the Unlinked Challan Branches
    /// </summary>
    /// <param name="ChallanPaidDate"></param>
    /// <param name="linkBranchID"></param>
    /// <param name="linkFormID"></param>
    /// <param name="challanType"></param>
    /// <param name="linkFormSequence"></param>
    /// <returns></returns>
    public abstract DataTable GetUnlinkedChallanBranches(string ChallanPaidDate, int linkBranchID,int linkFormID, int challanType, int linkFormSequence);
    /// <summary>
    /// Returns the parked balance for a month, financial year and client as a table.
    /// </summary>
    public abstract DataTable GetBalanceParkedAmount(int monthId, int finYear, int clientId);
    /// <summary>
    /// The date is passed as a string, and the result is an integer count or status from the store.
    /// </summary>
    public abstract int DeleteChallansBasedOnDate(string ChalGenDate);
    /// <summary>
    /// To check whether the challan exists in deduction
    /// </summary>
    /// <param name="challanID"></param>
    /// <returns></returns>
    public abstract bool CheckChallanStatus(int challanID);

    /// <summary>
    /// To Get the Challan Total Available Amount
    /// </summary>
    /// <param name="challanID"></param>
    /// <returns></returns>
    public abstract Challan GetChallanTotalAvailableAmount(int challanID);
  }
}
