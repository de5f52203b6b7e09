/*
 * Gives the business layer its audit-trail queries by handing every call, with the same arguments
 * in the same order, to the AuditDAO held in one field and returning the DAO's result as is. The
 * queries come in pairs for each area (deduction, challan, branch, deductee, bank and user). One
 * method of each pair returns a page of Audit records and the other returns a count for the same
 * filters without the paging values. One export method covers the searches with nullable filters.
 * Apart from the DAO reference the class keeps no state, and it does no checking or conversion of
 * its own.
 */
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System;
using System.Collections.Generic;

namespace Jalsano.TDS.BusinessLayer.Facade
{
    public class AuditFacade
    {
        /// <summary>
        /// Set from DataAccess.AuditDAO each time a facade is constructed. Every method below calls
        /// through this field, so it is the one dependency to change when the data source changes.
        /// </summary>
        AuditDAO _auditDAO = DataAccess.AuditDAO;

        /// <summary>
        /// Paging and every range filter are resolved in the DAO. startRow and pageIndex are passed
        /// through exactly as received, so callers must supply them in the form the DAO expects.
        /// </summary>
        public List<Audit> GetDeductionAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode, short formID, short quarter, string name,
                                                    string pan, double amountofPaymentFrom, double amountofPaymentTo, double taxDeductedFrom,
                                                    double taxDeductedTo, DateTime paiddateFrom, DateTime paiddateTo, DateTime taxDeductedDateFrom,
                                                    DateTime taxDeductedDateTo, int sectionID)
        {
            return _auditDAO.GetDeductionAuditPaged(startRow, pageIndex, branchID, branchName, branchCode, formID, quarter, name, pan,
                                                        amountofPaymentFrom, amountofPaymentTo, taxDeductedFrom, taxDeductedTo, paiddateFrom,
                                                        paiddateTo, taxDeductedDateFrom, taxDeductedDateTo, sectionID);
        }

        /// <summary>
        /// Counterpart of GetDeductionAuditPaged: it takes the same filters in the same order,
        /// without startRow and pageIndex. When a filter is added, keep both signatures in step, or
        /// the count and the pages will be worked out over different criteria.
        /// </summary>
        public int GetDeductionAuditPagedCount(int branchID, string branchName, string branchCode, short formID, short quarter, string name,
                                                    string pan, double amountofPaymentFrom, double amountofPaymentTo, double taxDeductedFrom,
                                                    double taxDeductedTo, DateTime paiddateFrom, DateTime paiddateTo, DateTime taxDeductedDateFrom,
                                                    DateTime taxDeductedDateTo, int sectionID)
        {
            return _auditDAO.GetDeductionAuditPagedCount(branchID, branchName, branchCode, formID, quarter, name, pan, amountofPaymentFrom, amountofPaymentTo,
                                                         taxDeductedFrom, taxDeductedTo, paiddateFrom, paiddateTo, taxDeductedDateFrom,taxDeductedDateTo,sectionID);
        }

        /// <summary>
        /// The challan search drops the name, PAN, payment and tax-deducted ranges used by the
        /// deduction search. Instead it filters on challan total and paid-date ranges, then
        /// sectionID and challanNo, in the same order as the DAO call.
        /// </summary>
        public List<Audit> GetChallanAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode, short formID, short quarter,
                                                double challanTotalFrom, double challanTotalTo, DateTime challanpaidDateFrom, DateTime challanPaiddateTo,int sectionID,string challanNo)
        {
            return _auditDAO.GetChallanAuditPaged(startRow, pageIndex, branchID, branchName, branchCode, formID, quarter, challanTotalFrom, challanTotalTo,
                                                    challanpaidDateFrom, challanPaiddateTo, sectionID, challanNo);
        }

        /// <summary>
        /// Named GetChallanPagedCount rather than following the ...AuditPagedCount pattern. It
        /// mirrors GetChallanAuditPaged's filters without the two paging values.
        /// </summary>
        public int GetChallanPagedCount(int branchID, string branchName, string branchCode, short formID, short quarter, double challanTotalFrom,
                                        double challanTotalTo, DateTime challanpaidDateFrom, DateTime challanPaiddateTo, int sectionID,string challanNo)
        {
            return _auditDAO.GetChallanPagedCount(branchID, branchName, branchCode, formID, quarter, challanTotalFrom, challanTotalTo,
                                                   challanpaidDateFrom, challanPaiddateTo, sectionID, challanNo);
        }

        /// <summary>
        /// The branch, deductee, bank and user searches all start with startRow, pageIndex,
        /// branchID, branchName and branchCode. Each then adds at most two text filters of its own.
        /// </summary>
        public List<Audit> GetBranchAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode)
        {
            return _auditDAO.GetBranchAuditPaged(startRow, pageIndex, branchID, branchName, branchCode);
        }

        /// <summary>
        /// Takes the branch filters of GetBranchAuditPaged without paging.
        /// </summary>
        public int GetBranchAuditPagedCount(int branchID, string branchName, string branchCode)
        {
            return _auditDAO.GetBranchAuditPagedCount(branchID, branchName, branchCode);
        }

        public List<Audit> GetDeducteeAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode, string name, string pan)
        {
            return _auditDAO.GetDeducteeAuditPaged(startRow, pageIndex, branchID, branchName, branchCode, name, pan);
        }

        /// <summary>
        /// Takes the name and PAN filters of GetDeducteeAuditPaged without paging.
        /// </summary>
        public int GetDeducteeAuditPagedCount(int branchID, string branchName, string branchCode, string name, string pan)
        {
            return _auditDAO.GetDeducteeAuditPagedCount(branchID, branchName, branchCode, name, pan);
        }

        public List<Audit> GetBankAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode, string bankName, string bsrCode)
        {
            return _auditDAO.GetBankAuditPaged(startRow, pageIndex, branchID, branchName, branchCode, bankName, bsrCode);
        }

        /// <summary>
        /// Takes the bankName and bsrCode filters of GetBankAuditPaged without paging.
        /// </summary>
        public int GetBankAuditPagedCount(int branchID, string branchName, string branchCode, string bankName, string bsrCode)
        {
            return _auditDAO.GetBankAuditPagedCount(branchID, branchName, branchCode, bankName, bsrCode);
        }

        public List<Audit> GetUserAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode, string userName, string userType)
        {
            return _auditDAO.GetUserAuditPaged(startRow, pageIndex, branchID, branchName, branchCode, userName, userType);
        }
        /// <summary>
        /// Takes the userName and userType filters of GetUserAuditPaged without paging.
        /// </summary>
        public int GetUserAuditPagedCount(int branchID, string branchName, string branchCode, string userName, string userType)
        {
            return _auditDAO.GetUserAuditPagedCount(branchID, branchName, branchCode, userName, userType);
        }
       
        /// <summary>
        /// Unlike the paged searches, the form, quarter, range, date and section filters here are
        /// nullable, so a caller can pass null for a criterion. auditType goes to the DAO with
        /// them, and the result is a string array rather than Audit objects.
        /// </summary>
        public string[] GetAuditExportData(short auditType, int startRow, int pageIndex, int branchID, string branchName, string branchCode,
                                            short? formID, short? quarter, string name, string pan, double? amountofPaymentFrom, double? amountofPaymentTo,
                                            double? taxDeductedFrom, double? taxDeductedTo, DateTime? paiddateFrom, DateTime? paiddateTo,
                                            DateTime? taxDeductedDateFrom, DateTime? taxDeductedDateTo, int? sectionID,string challanNo)
        {
            return _auditDAO.GetAuditExportData(auditType, startRow, pageIndex, branchID, branchName, branchCode, formID, quarter, name, pan, amountofPaymentFrom,
                                                amountofPaymentTo, taxDeductedFrom, taxDeductedTo, paiddateFrom, paiddateTo, taxDeductedDateFrom, taxDeductedDateTo,
                                                sectionID, challanNo);
        }
    }
}
