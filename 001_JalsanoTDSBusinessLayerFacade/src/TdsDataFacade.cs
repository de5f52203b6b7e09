/*
 * Serves TDS reporting, reconciliation and maintenance calls as a thin layer over one data-access
 * object read from DataAccess.TdsDataDAO when the facade is constructed. Each method passes its
 * arguments unchanged and in order to the same-named DAO method and returns the result as is,
 * mostly as a DataTable or DataSet. There is no validation, caching or error handling, so
 * exceptions from the data layer reach the caller. Unlike ChallanFacade, the class carries no
 * data-object attributes, so data-source tools do not list it as a data component by default.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.BusinessObjects.Company;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class TdsDataFacade
    {
        /// <summary>
        /// Set once per instance by the field initializer; every method routes through this
        /// reference.
        /// </summary>
        TDS.DataLayer.DataObjects.GenericDAO.TdsDataDAO _tdsData = DataAccess.TdsDataDAO;

        public DataTable GetTdsData(int branchID, int month)
        {
            return _tdsData.GetTdsData(branchID, month);
        }

        public DataTable DirectTaxes(DateTime date)
        {
            return _tdsData.DirectTaxes(date);
        }

        /// <summary>
        /// challanDate, month and finYear are all forwarded whatever IsMonthWise is, so which of
        /// them the query uses is decided by the DAO.
        /// </summary>
        public DataTable GetDirectTax(DateTime challanDate, int month, int finYear, bool IsMonthWise)
        {
            return _tdsData.GetDirectTax(challanDate, month, finYear, IsMonthWise);
        }

        /// <summary>
        /// value and IsIB are forwarded untouched, with no check that fromDate precedes toDate; the
        /// payment-detail method below takes the same shape.
        /// </summary>
        public DataTable GetDeductionDetail(DateTime fromDate, DateTime toDate, int value, bool IsIB)
        {
            return _tdsData.GetDeductionDetail(fromDate, toDate, value, IsIB);
        }

        public DataTable GetPaymentDetails(DateTime fromMonth, DateTime toMonth, int value, bool IsIB)
        {
            return _tdsData.GetPaymentDetails(fromMonth, toMonth, value, IsIB);
        }

        public DataTable GetRemittanceDetail(DateTime fromDate, DateTime toDate)
        {
            return _tdsData.GetRemittanceDetail(fromDate, toDate);
        }

        public DataTable GetBranchesDetail(int value, int branchID)
        {
            return _tdsData.GetBranchesDetail(value, branchID);
        }

        public DataTable GetBranchesDetailBasedOnMonth(DateTime fromMonth, DateTime toMonth)
        {
            return _tdsData.GetBranchesDetailBasedOnMonth(fromMonth, toMonth);
        }

        public DataTable GetTDSDetail(int quarter, bool IsIB)
        {
            return _tdsData.GetTDSDetail(quarter, IsIB);
        }

        /// <summary>
        /// Three overloads share this name and are chosen by argument types: month with finYear,
        /// one date, or a date range. Each forwards to the DAO overload with the same shape.
        /// </summary>
        public List<string> GetTextReportData(short month, int finYear)
        {
            return _tdsData.GetTextReportData(month, finYear);
        }

        public List<string> GetTextReportData(DateTime date)
        {
            return _tdsData.GetTextReportData(date);
        }

        public List<string> GetTextReportData(DateTime fromDate, DateTime toDate)
        {
            return _tdsData.GetTextReportData(fromDate, toDate);
        }

        /// <summary>
        /// IsSuperAdmin goes to the DAO with branchID, so any widening beyond that branch happens
        /// there.
        /// </summary>
        public DataTable GetTDSMonthWise(DateTime fromDate, DateTime toDate, bool IsSuperAdmin, int branchID)
        {
            return _tdsData.GetTDSMonthWise(fromDate, toDate, IsSuperAdmin, branchID);
        }

        public DataTable GetDateWiseTDSDeducted(DateTime deductedDate, int branchID, int value)
        {
            return _tdsData.GetDateWiseTDSDeducted(deductedDate, branchID, value);
        }
        public DataTable GetTDSDeductedRemitted(int branchID, int month, int value)
        {
            return _tdsData.GetTDSDeductedRemitted(branchID, month, value);
        }

        public DataTable GetPendingPaymentRecords(int branchID, int value)
        {
            return _tdsData.GetPendingPaymentRecords(branchID, value);
        }

        public DataTable GetChallanTransactionDetail(DateTime challanPaidDate)
        {
            return _tdsData.GetChallanTransactionDetail(challanPaidDate);
        }

        public DataTable GetDeducteeWithInvalidPAN(bool IsEmployee)
        {
            return _tdsData.GetDeducteeWithInvalidPAN(IsEmployee);
        }

        public List<CompanyBranch> GetZOROBranches()
        {
            return _tdsData.GetZOROBranches();
        }

        /// <summary>
        /// Returns the DAO's bool; the quarter and branch are forwarded without a range check.
        /// </summary>
        public bool LinkingUnlinkedZeroTDS(int quarter, int branchid)
        {
            return _tdsData.LinkingUnlinkedZeroTDS(quarter, branchid);
        }

        public DataTable eReturnInfo(int quarter, int reportType)
        {
            return _tdsData.eReturnInfo(quarter, reportType);
        }

        public DataTable DeductionIndentification194A(DateTime startDate, DateTime endDate)
        {
            return _tdsData.DeductionIndentification194A(startDate, endDate);
        }

        public DataTable TanInformation(int quarter)
        {
            return _tdsData.TanInformation(quarter);
        }

        public DataTable DeductionsWithDTAAFlag(int quarter)
        {
            return _tdsData.DeductionsWithDTAAFlag(quarter);
        }

        public DataTable URNInformation(int rptType, DateTime deductionDate)
        {
            return _tdsData.URNInformation(rptType, deductionDate);
        }

        public DataTable DailyImportReport(DateTime date)
        {
            return _tdsData.DailyImportReport(date);
        }

        public DataTable RecordsWith197Certificates()
        {
            return _tdsData.RecordsWith197Certificates();
        }

        public DataTable HigherRateWronglySelected(int quarter)
        {
            return _tdsData.HigherRateWronglySelected(quarter);
        }

        public DataTable DeductedAmountOnGiveDate(DateTime deductedDate)
        {
            return _tdsData.DeductedAmountOnGiveDate(deductedDate);
        }

        /// <summary>
        /// Lists rows for a quarter; InterestAmountRecalculation below takes the same quarter and
        /// reports only a bool.
        /// </summary>
        public DataTable GetListForInterestRecalculation(int quarter)
        {
            return _tdsData.GetListForInterestRecalculation(quarter);
        }

        public bool InterestAmountRecalculation(int quarter)
        {
            return _tdsData.InterestAmountRecalculation(quarter);
        }

        public DataTable GetChallanReport(string sectionName, DateTime fromDate, DateTime toDate)
        {
            return _tdsData.GetChallanReport(sectionName, fromDate, toDate);
        }

        public DataTable BranchesWithVendorPayment(int month)
        {
            return _tdsData.BranchesWithVendorPayment(month);
        }

        public DataTable BranchesWithNoVendorPayment(int month)
        {
            return _tdsData.BranchesWithNoVendorPayment(month);
        }

        public DataTable ChallanNotCreatedForDeduction(int month)
        {
            return _tdsData.ChallanNotCreatedForDeduction(month);
        }

        public DataTable ChallanNotCreatedForBranch(int month)
        {
            return _tdsData.ChallanNotCreatedForBranch(month);
        }

        public DataTable PaymentandTDSReport(int month)
        {
            return _tdsData.PaymentandTDSReport(month);
        }

        /// <summary>
        /// Returns a DataSet rather than a DataTable, so callers read its tables by position or
        /// name as the DAO fills them.
        /// </summary>
        public DataSet RemittanceDetail(int month, int financeYear)
        {
            return _tdsData.RemittanceDetail(month, financeYear);
        }

        public bool LinkingBGLCodetoZeroTDS(int quarter, int branchid)
        {
            return _tdsData.LinkingBGLCodetoZeroTDS(quarter, branchid);
        }

        /// <summary>
        /// IsHO, IsRO, monthID and branchID all pass through; the two following SB methods drop
        /// IsRO and keep the rest of this shape.
        /// </summary>
        public DataSet GetMismatchDetailsSB(bool IsHO, bool IsRO, int monthID, int branchID)
        {
            return _tdsData.GetMismatchDetailsSB(IsHO, IsRO, monthID, branchID);
        }

        public DataSet GetChallanRemitanceSB(bool IsHO, int monthID, int branchID)
        {
            return _tdsData.GetChallanRemitanceSB(IsHO, monthID, branchID);
        }

        /// <summary>
        /// Returns typed AuditTrailSB objects, unlike the neighbouring DataTable and DataSet
        /// reports; branchFilter is forwarded as a separate int.
        /// </summary>
        public List<AuditTrailSB> GetAuditDetailSB(int monthID, int branchID, bool IsHO, int branchFilter)
        {
            return _tdsData.GetAuditDetailSB(monthID, branchID, IsHO, branchFilter);
        }

        public DataTable GetChallanUnutilised(string branchCode, int isParent)
        {
            return _tdsData.GetChallanUnutilised(branchCode, isParent);
        }

        public DataTable GetReconcilDeductions(int month)
        {
            return _tdsData.GetReconcilDeductions(month);
        }

        public DataTable GetChallanReconcil(int quarter)
        {
            return _tdsData.GetChallanReconcil(quarter);
        }

        public DataTable GetBranchHierarchy()
        {
            return _tdsData.GetBranchHierarchy();
        }

        public DataTable GetManualDedChalNotPaid(int quarter)
        {
            return _tdsData.GetManualDedChalNotPaid(quarter);
        }

        /// <summary>
        /// referenceNo defaults to null at the call site and is forwarded as null when omitted.
        /// </summary>
        public DataTable GetCustomerWiseIntPaidDetails(int month, string referenceNo = null)
        {
            return _tdsData.GetCustomerWiseIntPaidDetails(month, referenceNo);
        }

        /// <summary>
        /// branchCodes and tanList default to null and are forwarded as given; any splitting of
        /// these strings into lists happens in the DAO.
        /// </summary>
        public DataTable GetShortDeductionDetails(DateTime fromDate, DateTime toDate, string branchCodes = null, string tanList = null)
        {
            return _tdsData.GetShortDeductionDetails(fromDate, toDate, branchCodes, tanList);
        }

        public DataTable GetNoPANInDeductions(string branchCodes, string tanList)
        {
            return _tdsData.GetNoPANInDeductions(branchCodes, tanList);
        }

        /// <summary>
        /// panList is one string for the whole set; _quarter is forwarded first.
        /// </summary>
        public DataTable GetTdsRecordsHaving15GHBasedonPAN(int _quarter, string panList)
        {
            return _tdsData.GetTdsRecordsHaving15GHBasedonPAN(_quarter, panList);
        }

        /// <summary>
        /// months is a single string, so several months travel in whatever format the DAO accepts.
        /// </summary>
        public DataTable GetTDSReconciliationReport(string months)
        {
            return _tdsData.GetTDSReconciliationReport(months);
        }

        /// <summary>
        /// Nine arguments, including newConstring as the last, are forwarded in order; nothing is
        /// validated here.
        /// </summary>
        public DataTable GetCorrReqDet(string name, string pan, string referenceno, int _selectionType, int _formID, int _finYear, int Corr_Status, string branchcode, string newConstring)
        {
            return _tdsData.GetCorrReqDet(name, pan, referenceno, _selectionType, _formID, _finYear, Corr_Status, branchcode, newConstring);
        }

        /// <summary>
        /// taxRate is a double and is forwarded without rounding.
        /// </summary>
        public DataTable GetForm27QDeductionDetails(int _quarter, int countryID, double taxRate, int formID)
        {
            return _tdsData.GetForm27QDeductionDetails(_quarter, countryID, taxRate, formID);
        }

        public DataTable GetDeductionfor194CDefaults(DateTime fromDate, DateTime toDate)
        {
            return _tdsData.GetDeductionfor194CDefaults(fromDate, toDate);
        }

        /// <summary>
        /// Takes the same two strings, branch codes and certificate numbers, as
        /// GetTotalAmountVSCertificateLimit below.
        /// </summary>
        public DataTable Get197CertificateIncomplete(string branchCodes, string certficateNos)
        {
            return _tdsData.Get197CertificateIncomplete(branchCodes, certficateNos);
        }

        public DataTable GetCDandDDInformation(string referenceno, string pan, int formID, int quarter)
        {
            return _tdsData.GetCDandDDInformation(referenceno, pan, formID, quarter);
        }

        public DataTable GetTotalAmountVSCertificateLimit(string branchCodes, string certficateNos)
        {
            return _tdsData.GetTotalAmountVSCertificateLimit(branchCodes, certficateNos);
        }
    }
}
