#region NameSpaces

using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using Jalsano.TDS.DataLayer.DataObjects;
using System.Data;

#endregion

namespace Jalsano.TDS.BusinessLayer.Facade
{
    /// <summary>
    /// Facade to enable the creation of eReturn file.
    /// </summary>
    public class EReturnFacade
    {
        /// <summary>
        /// One DAO instance taken from DataAccess serves every eReturn query made through this
        /// facade.
        /// </summary>
        private EReturnDAO _eReturnDAO = DataAccess.EReturnDAO;

        /// <summary>
        /// Gets the eReturn Header information.
        /// </summary>
        public eReturnBatchHeader GeteReturnBatchHeader(int branchID, int formID, int quarter, int fianacialYear)
        {
            return _eReturnDAO.GetEReturnBatchHeader(branchID, formID, quarter, fianacialYear);
        }

        public void DeleteDummyRecords(int branchID, int formID)
        {
            // Only branch and form are passed, so this deletes dummy records for every quarter of
            // that form.
            _eReturnDAO.DeleteDummyRecords(branchID, formID);
        }

        /// <summary>
        /// Gets the eReturn records for challan types 'Between the books of account for form26'
        /// </summary>
        public List<eReturnChallan> GetEReturnLinkedChallans(int branchID, int formID, int quarter, int financialYear, bool IsAuditTrial)
        {
            return _eReturnDAO.GetEReturnLinkedChallans(branchID, formID, quarter, financialYear, IsAuditTrial);
        }

        /// <summary>
        /// Gets the eReturn records for challan types except 'Between the books of account for form26'
        /// </summary>
        public List<eReturnChallan> GetEReturnUnLinkedChallans(int branchID, int formID, int quarter, int financialYear)
        {
            return _eReturnDAO.GetEReturnUnLinkedChallans(branchID, formID, quarter, financialYear);
        }

        /// <summary>
        /// Get the Data related To Linked Deductions for given branch form, quarter and challanID
        /// </summary>
        /// <param name="branchID">BranchId</param>
        /// <param name="formID">FormID</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="challanID">ChallanID</param>
        /// <param name="isExcluded">
        /// true to include deductions with valid pan no.
        /// else false.
        /// </param>
        public List<eReturnDeductee> GetEReturnLinkedDeductees(int branchID, int formID, int quarter, int challanID, bool isExcluded, int financialYear, bool IsAuditTrial)
        {
            // isExcluded is forwarded as given; according to its parameter note, true includes
            // deductions with a valid PAN.
            List<eReturnDeductee> list = _eReturnDAO.GetEReturnLinkedDeductees(branchID, formID, quarter, challanID, isExcluded, financialYear, IsAuditTrial);
            return list;
        }

        /// <summary>
        /// Get the Data related To UnLinked Deductions for given branch, form and quarter,
        /// </summary>
        /// <param name="branchID">branchID</param>
        /// <param name="formID">formID</param>
        /// <param name="quarter">quarter</param>
        /// <param name="isExcluded">
        /// true to include deductions with valid pan no.
        /// else false.
        /// </param>
        public List<eReturnDeductee> GetEReturnUnLinkedDeductees(int branchID, int formID, int quarter, bool isExcluded, int financialYear, bool isIB, bool IsAuditTrial)
        {
            // isIB and IsAuditTrial change which deductees are returned; callers that also use
            // GetDeducteeTotalCountAmount should pass the same flags so the totals match the list.
            return _eReturnDAO.GetEReturnUnLinkedDeductees(branchID, formID, quarter, isExcluded, financialYear, isIB, IsAuditTrial);
        }

        /// <summary>
        /// Returns the dataset containing the deductions list having bank account number and pan same.
        /// </summary>
        public DataSet GetDeducteesHavingBankPan(int branchId, int formId, int quarter)
        {
            return _eReturnDAO.GetDeducteesHavingBankPan(branchId, formId, quarter);
        }

        /// <summary>
        /// Gets the EReturn Salary Details for a given branch.
        /// </summary>
        public List<eReturnSalaryDetail> GetEReturnSalaryDetails(int branchID, int financialYear)
        {
            List<eReturnSalaryDetail> list = _eReturnDAO.GetEReturnSalaryDetails(branchID, financialYear);
            return list;
        }

        /// <summary>
        /// updates the S10Slump specific salary details to add up in salary.
        /// </summary>
        public int UpdateS10DetailToSalaryDetail(int branchId, int financialYear)
        {
            // The integer result from the data layer is returned to the caller unchanged.
            return _eReturnDAO.UpdateS10DetailToSalaryDetail(branchId, financialYear);
        }

        /// <summary>
        /// Gets the EReturnSection16A given an SalaryDetailID
        /// </summary>
        public List<eReturnSection16> GetEReturnSection16A(int salaryDetailID, int financialYear)
        {
            List<eReturnSection16> list = _eReturnDAO.GetEReturnSection16A(salaryDetailID, financialYear);
            return list;
        }

        /// <summary>
        /// Gets the eReturnSectionVIA given an SalaryDetailID
        /// </summary>
        public List<eReturnChapterVIA> GetEReturnSectionVIA(int salaryDetailID, int financialYear)
        {
            List<eReturnChapterVIA> list = _eReturnDAO.GetEReturnSectionVIA(salaryDetailID, financialYear);
            return list;
        }

        /// <summary>
        /// Gets the TdsDetail which is required in TanAccount control
        /// </summary>
        public DataTable GetTdsDetailforTanAccount(int branchID, int formID, int quarter)
        {
            return _eReturnDAO.GetTdsDetailforTanAccount(branchID, formID, quarter);
        }

        /// <summary>
        /// Gets the Form16ADetail which is required in TanAccount control
        /// </summary>
        public DataTable GetForm16ADetailforTanAccount(int branchID, int formID, int quarter)
        {
            return _eReturnDAO.GetForm16ADetailforTanAccount(branchID, formID, quarter);
        }

        /// <summary>
        /// Gets the all branch Deduction and ERetun details
        /// </summary>
        public DataTable GeteReturnDetail(int branchID, int F24Ack, int F26Ack, int F27Ack, int F27EAck, int F24eReturn, int F26eReturn, int F27eReturn, int F27EeReturn)
        {
            // The eight form flags are passed in a fixed order: acknowledgements for 24, 26, 27
            // and 27E first, then the eReturn flags in that same form order.
            return _eReturnDAO.GeteReturnDetail(branchID, F24Ack, F26Ack, F27Ack, F27EAck, F24eReturn, F26eReturn, F27eReturn, F27EeReturn);
        }

        /// <summary>
        /// Get the total invalid deduction count
        /// </summary>
        public int GetInvalidDeductionCount(int branchID, int formID, int quarter)
        {
            return _eReturnDAO.GetInvalidDeductionCount(branchID, formID, quarter);
        }

        /// <summary>
        /// Gets the exclude challan deduction records
        /// </summary>
        public DataSet GetExcludeRecords(int branchID, int form, int quarter)
        {
            return _eReturnDAO.GetExcludeRecords(branchID, form, quarter);
        }

        /// <summary>
        /// Checks if the challan number is 00000 or 99999
        /// </summary>
        public bool CheckForChallanNumber(int branchID, int formID, int quarter)
        {
            // Per its summary this reports challans numbered 00000 or 99999; the check itself runs
            // in the data layer.
            return _eReturnDAO.CheckForChallanNumber(branchID, formID, quarter);
        }

        /// <summary>
        /// Checks if the challan details are inconsistent(i.e) for payment modes 0021,0020,7020,7000,0000 
        /// BSRCode = 0000999,DepositDate = 00000000 and challan no = 99999
        /// </summary>
        public int GetInvalidStatusDeductionCount(int branchID, int formID, int quarter)
        {
            // The summary lists the payment modes and placeholder values that count as
            // inconsistent; the counting itself happens in the data layer.
            return _eReturnDAO.GetInvalidStatusDeductionCount(branchID, formID, quarter);
        }

        public EReturnChallanCount GetChallanTotalCountAmount(int branchID, int formID, int quarter, bool IsAuditTrial)
        {
            return _eReturnDAO.GetChallanTotalCountAmount(branchID, formID, quarter, IsAuditTrial);
        }

        /// <summary>
        /// Gets the Deductee Total Count along with it amount.
        /// </summary>
        public EReturnDeducteeCount GetDeducteeTotalCountAmount(int branchID, int formID, int quarter, bool isExcludePan, int financialYear, bool isIB, bool IsAuditTrial)
        {
            // Should use the same flags as GetEReturnUnLinkedDeductees so that the counts and
            // amounts agree with the listed deductees.
            return _eReturnDAO.GetDeducteeTotalCountAmount(branchID, formID, quarter, isExcludePan, financialYear, isIB, IsAuditTrial);
        }

        /// <summary>
        /// Gets the Dummy Challan Total Count along with it amount.
        /// </summary>
        public EReturnChallanCount GetDummyChallanTotalCountAmount(int branchID, int formID, int quarter, bool isExcludePan, bool IsIB, bool IsAuditTrial)
        {
            return _eReturnDAO.GetDummyChallanTotalCountAmount(branchID, formID, quarter, isExcludePan, IsIB, IsAuditTrial);
        }

        public int GetEreturnUnlinkedDeductionCount(int branchID, short formID, short quarter, bool IsAuditTrial)
        {
            // formID and quarter are typed as short here but as int in most other methods; int
            // values have to be cast when calling.
            return _eReturnDAO.GetEreturnUnlinkedDeductionCount(branchID, formID, quarter, IsAuditTrial);
        }

        /// <summary>
        /// Save The Form27 A values to the database
        /// </summary>
        public int SaveForm27A(Form27A form27A)
        {
            return _eReturnDAO.SaveForm27A(form27A);
        }

        /// <summary>
        /// Returns the form27A detail
        /// </summary>
        public Form27A GetForm27ADetail(int branchID, int formID, int quarter)
        {
            return _eReturnDAO.GetForm27ADetail(branchID, formID, quarter);
        }

        /// <summary>
        /// Gets the valid pan percentage
        /// 0 - TotalDeduction
        /// 1 - MissingPanDeduction
        /// 2 - ValidPanDeduction
        /// </summary>        
        public int[] GetValidPanPercentage(int branchID, short formID, short quarter, int financialYear, bool isExcludePan, bool IsAuditTrial)
        {
            // Returns an array laid out as index 0 total deductions, 1 missing PAN, 2 valid PAN;
            // the caller works out the percentage from these.
            return _eReturnDAO.GetValidPanPercentage(branchID, formID, quarter, financialYear, isExcludePan, IsAuditTrial);
        }

        /// <summary>
        /// Updates the is exclude pan property for branch class through e-Return for PAN more than 75% of deduction
        /// </summary>
        public bool UpdateIsExcludePAN(int branchID, bool isExcludePan)
        {
            // Saves the exclude-PAN flag on the branch itself, so it affects every later return
            // for that branch, not just the current one.
            return _eReturnDAO.UpdateIsExcludePAN(branchID, isExcludePan);
        }

        /// <summary>
        /// Gets the table containing the Form27A detail
        /// </summary>
        public DataTable GetForm27ADetaiForReports(int branchID, int formID, int quarter)
        {
            return _eReturnDAO.GetForm27ADetailForReports(branchID, formID, quarter);
        }

        public List<DeductorType> GetDeductorType(int financialYear)
        {
            return _eReturnDAO.GetDeductorType(financialYear);
        }

        public List<TaxSections> GetTaxSections(int formID, int quarter, int branchID, int financialYear)
        {
            return _eReturnDAO.GetTaxSections(formID, quarter, branchID, financialYear);
        }

        public int SaveEreturnID(bool isDeduction, int ereturnID, int ID, int finYear)
        {
            // isDeduction tells whether ID refers to a deduction or to another record type.
            return _eReturnDAO.SaveEreturnID(isDeduction, ereturnID, ID, finYear);
        }

        public string GetDetailstoIdentifyError(string recordType, int branchID, int formID, int quarter, int parenID, int childID, string name, string pan)
        {
            return _eReturnDAO.GetDetailstoIdentifyError(recordType, branchID, formID, quarter, parenID, childID, name, pan);
        }

        public int SaveRemoveProcessID(int branchID, int formID, int quarter, int processID, int finYear, bool isSave)
        {
            // isSave chooses between saving and removing the process ID.
            return _eReturnDAO.SaveRemoveProcessID(branchID, formID, quarter, processID, finYear, isSave);
        }

        public System.Data.DataTable GetProcessID(int branchID, int formID, int quarter, int finYear)
        {
            return _eReturnDAO.GetProcessID(branchID, formID, quarter, finYear);
        }


        public bool CheckForModeOfPayment(int branchID, int formID, int quarter, bool isRegular)
        {
            return _eReturnDAO.CheckForModeOfPayment(branchID, formID, quarter, isRegular);
        }


        public bool IsDeductionGreaterthanChallanTotal(int branchID, int formID, int quarter)
        {
            return _eReturnDAO.IsDeductionGreaterthanChallanTotal(branchID, formID, quarter);
        }

        public DataSet GetTraceValidationData(int branchID, short form, short quarter)
        {
            return _eReturnDAO.GetTraceValidationData(branchID, form, quarter);
        }

        public string GetTokenNo(int branchID, int formID, int quarter)
        {
            return _eReturnDAO.GetTokenNo(branchID, formID, quarter);
        }

        public bool UpdateTokenNo(string tokenNo, int branchID, int formID, int quarter)
        {
            // Stores the token number for this branch, form and quarter; GetTokenNo reads it back
            // with the same keys.
            return _eReturnDAO.UpdateTokenNo(tokenNo, branchID, formID, quarter);
        }

        public DataTable GetBulkEreturnBranches(int pageIndex, int pageSize, int formId, int quarter, int branchId, bool isSB, int currentBranchId)
        {
            // Goes with GetBulkEreturnBranchesCount, which takes the same filters without the
            // paging values, so the pager's total matches the rows shown.
            return _eReturnDAO.GetBulkEreturnBranches(pageIndex, pageSize, formId, quarter, branchId, isSB, currentBranchId);
        }

        public int GetBulkEreturnBranchesCount(int formId, int quarter, int branchId, bool isSB, int currentBranchId)
        {
            return _eReturnDAO.GetBulkEreturnBranchesCount(formId, quarter, branchId, isSB, currentBranchId);
        }

        public DataSet ValidateDedCertNo(int branchID, int formID, int quarter)
        {
            return _eReturnDAO.ValidateDedCertNo(branchID, formID, quarter);
        }

        public bool CheckUnlinkedZeroTDS(int branchID, int formID, int quarter)
        {
            return _eReturnDAO.CheckUnlinkedZeroTDS(branchID, formID, quarter);
        }

        public DataSet GetInvalidRemittanceRecords(int branchid)
        {
            return _eReturnDAO.GetInvalidRemittanceRecords(branchid);
        }

        public bool CheckTaxpayableExits(int branchid)
        {
            return _eReturnDAO.CheckTaxpayableExits(branchid);
        }

        public DataSet GetInvalidITRateAndCertNoRecords(int branchId, int formId, int quarter)
        {
            return _eReturnDAO.GetInvalidITRateAndCertNoRecords(branchId, formId, quarter);
        }


        public string GetTRACESRequiredParameters(int branchId, int quarter)
        {
            return _eReturnDAO.GetTRACESRequiredParameters(branchId, quarter);
        }

        public string GetTRACESDataForDirectLogin(int branchId, string bankCode)
        {
            return _eReturnDAO.GetTRACESDataForDirectLogin(branchId, bankCode);
        }


        public void SaveTracesAuditInfo(int branchId, string userName, string branchInfo)
        {
            _eReturnDAO.SaveTracesAuditInfo(branchId, userName, branchInfo);
        }


        public int TracesDataAudit(int userId, int branchId)
        {
            return _eReturnDAO.TracesDataAudit(userId, branchId);
        }

        public DataTable GetBulkEreturnISREQCheck(bool isSB, int branchID)
        {
            return _eReturnDAO.GetBulkEreturnISREQCheck(isSB, branchID);
        }
        public DataTable GetBulkEreturnBranchesInitiate(int pageIndex, int pageSize, int formId, int quarter, int branchId, bool isValidated, bool isSB, int currentBranchId)
        {
            // Same paging as GetBulkEreturnBranches, with isValidated added as a filter.
            return _eReturnDAO.GetBulkEreturnBranchesInitiate(pageIndex, pageSize, formId, quarter, branchId, isValidated, isSB, currentBranchId);
        }

        public void CheckBGLCodeInZeroTDS(int branchID, int formID, int quarter)
        {
            // Returns nothing, so any result of this check stays in the data layer.
            _eReturnDAO.CheckBGLCodeInZeroTDS(branchID, formID, quarter);
        }


        public DataTable GetBulkEreturnHistory(int formId, int quarter, int branchId, bool isValidated)
        {
            return _eReturnDAO.GetBulkEreturnHistory(formId, quarter, branchId, isValidated);
        }


        public DataTable UpdateDeductionEReturnIDInBulk(int branchId, int formId, int quarter, bool IsExclude, int finYear)
        {
            // Updates eReturn IDs on deductions in bulk and returns a table from the data layer.
            return _eReturnDAO.UpdateDeductionEReturnIDInBulk(branchId, formId, quarter, IsExclude, finYear);
        }

        public int GetInvalidStatusChallanCount(int branchID, int formID, int quarter)
        {
            return _eReturnDAO.GetInvalidStatusChallanCount(branchID, formID, quarter);
        }
    }
}
