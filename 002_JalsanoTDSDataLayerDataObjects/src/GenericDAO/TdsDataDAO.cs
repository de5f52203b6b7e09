/*
 * Declares a set of abstract data-access operations that concrete subclasses implement. Most of
 * them return DataTable or DataSet results, and a few return lists or a bool. Two protected
 * helpers at the end turn a forward-only DbDataReader into typed lists: one of branches and one of
 * audit-trail entries. Both helpers return null rather than an empty list when the reader itself
 * is null, so callers must check for null before using the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;
using System.Data.Common;
using System.Data.SqlClient;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class TdsDataDAO
    {
        public abstract DataTable GetTdsData(Int32 branchID, Int32 month);

        public abstract DataTable DirectTaxes(DateTime date);

        public abstract DataTable GetDirectTax(DateTime challanDate, Int32 month, Int32 finYear, bool IsMonthWise);

        /// <summary>
        /// GetDeductionDetail and GetPaymentDetails take the same parameters: a date range, an
        /// Int32 and an IsIB flag. Because the argument shapes are identical, only the method name
        /// tells a call to one apart from a call to the other.
        /// </summary>
        public abstract DataTable GetDeductionDetail(DateTime fromDate, DateTime toDate, Int32 value, bool IsIB);
        public abstract DataTable GetPaymentDetails(DateTime fromDate, DateTime toDate, Int32 value, bool IsIB);
        public abstract DataTable GetRemittanceDetail(DateTime fromDate, DateTime toDate);

        public abstract DataTable GetBranchesDetail(Int32 value, Int32 branchID);

        public abstract DataTable GetChallanUnutilised(string branchCode, Int32 isParent);
        public abstract DataTable GetBranchesDetailBasedOnMonth(DateTime fromDate, DateTime toDate);
        public abstract DataTable GetTDSDetail(Int32 quarter, bool IsIB);
        /// <summary>
        /// The three overloads select report rows by a month within a financial year, by a single
        /// date, or by a date range. The compiler picks one from the argument types.
        /// </summary>
        public abstract List<String> GetTextReportData(Int16 month, Int32 finYear);
        public abstract List<String> GetTextReportData(DateTime date);
        public abstract List<String> GetTextReportData(DateTime fromDate, DateTime toDate);
        public abstract DataTable GetTDSMonthWise(DateTime fromDate, DateTime toDate, Boolean IsSuperAdmin, Int32 branchID);
        public abstract DataTable GetDateWiseTDSDeducted(DateTime deductedDate, Int32 branchID, Int32 value);
        public abstract DataTable GetTDSDeductedRemitted(Int32 branchID, Int32 month, Int32 value);
        public abstract DataTable GetPendingPaymentRecords(Int32 branchID, Int32 value);

        public abstract DataTable GetChallanTransactionDetail(DateTime challanPaidDate);

        public abstract DataTable GetDeducteeWithInvalidPAN(Boolean IsEmployee);
        /// <summary>
        /// Returns the same list type that GetZOROBranchesFromDataReader builds from the BRANCHID
        /// and BRANCHNAME columns.
        /// </summary>
        public abstract List<CompanyBranch> GetZOROBranches();

        public abstract bool LinkingUnlinkedZeroTDS(int quarter, int branchid);
        public abstract DataTable eReturnInfo(int quarter, int reportType);
        public abstract DataTable DeductionIndentification194A(DateTime startDate, DateTime endDate);
        public abstract DataTable TanInformation(int quarter);
        public abstract DataTable DeductionsWithDTAAFlag(int quarter);
        public abstract DataTable URNInformation(int rptType, DateTime deductionDate);
        public abstract DataTable DailyImportReport(DateTime date);
        public abstract DataTable RecordsWith197Certificates();
        public abstract DataTable HigherRateWronglySelected(int quarter);
        public abstract DataTable DeductedAmountOnGiveDate(DateTime deductedDate);
        public abstract DataTable GetListForInterestRecalculation(Int32 quarter);
        public abstract DataTable GetChallanReport(string sectionName, DateTime fromDate, DateTime toDate);
        public abstract DataTable BranchesWithVendorPayment(int month);
        public abstract DataTable BranchesWithNoVendorPayment(int month);
        public abstract DataTable ChallanNotCreatedForDeduction(int month);
        public abstract DataTable ChallanNotCreatedForBranch(int month);
        public abstract DataTable PaymentandTDSReport(int month);
        /// <summary>
        /// Returns a DataSet rather than a DataTable, so an implementation can hand back several
        /// result tables in one call.
        /// </summary>
        public abstract DataSet RemittanceDetail(int month, int financeYear);
        public abstract bool InterestAmountRecalculation(int quarter);
        public abstract bool LinkingBGLCodetoZeroTDS(Int32 quarter, Int32 branchid);

        public abstract DataSet GetMismatchDetailsSB(Boolean IsHO, Boolean IsRO, Int32 monthID, Int32 branchID);
        public abstract DataSet GetChallanRemitanceSB(Boolean IsHO, Int32 monthID, Int32 branchID);
        public abstract List<AuditTrailSB> GetAuditDetailSB(Int32 monthID, Int32 branchID, Boolean IsHO, Int32 branchFilter);
        public abstract DataTable GetReconcilDeductions(int month);
        public abstract DataTable GetChallanReconcil(int quarter);
        public abstract DataTable GetBranchHierarchy();

        public abstract DataTable GetManualDedChalNotPaid(Int32 quarter);
        /// <summary>
        /// The null defaults come from the declared type of the caller's reference. An override
        /// that declares different defaults only uses them when it is called through the subclass
        /// type.
        /// </summary>
        public abstract DataTable GetCustomerWiseIntPaidDetails(Int32 month, string referenceNo = null);
        public abstract DataTable GetShortDeductionDetails(DateTime fromDate, DateTime toDate, string branchCodes = null, string tanList = null);       
        public abstract DataTable GetNoPANInDeductions(string branchCodes, string tanList);


        public abstract DataTable GetTdsRecordsHaving15GHBasedonPAN(Int32 _quarter, string panList);



		public abstract DataTable GetTDSReconciliationReport(String months);

        public abstract DataTable GetCorrReqDet(string name, string pan, string referenceno, int _selectionType, int _formID, int _finYear, int Corr_Status, string branchCode, String newConstring);

        public abstract DataTable GetForm27QDeductionDetails(Int32 _quarter,int countryID,double taxRate,Int32 formID);
        public abstract DataTable GetDeductionfor194CDefaults(DateTime fromDate, DateTime toDate);

        public abstract DataTable Get197CertificateIncomplete(string branchCodes, string certficateNos);
        public abstract DataTable GetCDandDDInformation(string referenceno, string pan, int formID, int quarter);
        public abstract DataTable GetTotalAmountVSCertificateLimit(string branchCodes, string certficateNos);

        #region Data Reader

        /// <summary>
        /// Builds one CompanyBranch per row, with only ID and Name set. A null reader yields null,
        /// not an empty list. A DBNull in BRANCHID makes Convert.ToInt32 throw
        /// InvalidCastException.
        /// </summary>
        protected List<CompanyBranch> GetZOROBranchesFromDataReader(DbDataReader reader)
        {
            List<CompanyBranch> coll = null;
            if (reader != null)
            {
                coll = new List<CompanyBranch>();
                while (reader.Read())
                {
                    CompanyBranch branch = new CompanyBranch();
                    branch.ID = Convert.ToInt32(reader["BRANCHID"]);
                    branch.Name = reader["BRANCHNAME"].ToString();
                    coll.Add(branch);
                }
            }
            return coll;
        }

        /// <summary>
        /// Turns each row's AUDITREMARKS text, a caret-separated record, into one AuditTrailSB.
        /// AUDITREMARKS is the only column this method reads.
        /// </summary>
        protected List<AuditTrailSB> GetAuditDataset(DbDataReader reader)
        {
            // Stays null when no reader is given, which matches the branch helper above.
            List<AuditTrailSB> coll = null;
            if (reader != null)
            {
                coll = new List<AuditTrailSB>();
                while (reader.Read())
                {
                    string remarks = reader["AUDITREMARKS"].ToString();
                    // Rows with fewer than 19 fields are skipped without any error. A DBNull
                    // remark becomes an empty string, which splits into a single field and so is
                    // dropped. Fields past index 18 are ignored, so a remark with 20 fields still
                    // maps fields 0 to 18.
                    if (remarks.Split('^').Length >= 19)
                    {
						// Fields are mapped by position only. Field 4 is parsed by
						// Convert.ToDateTime under the current culture and rewritten as dd/MM/yyyy
						// text. An unparsable date throws FormatException, which ends the whole
						// read and returns no list. Every other field, including the amounts and
						// rates, is kept as a raw string.
						coll.Add(new AuditTrailSB()
						{
							BranchCode = reader["AUDITREMARKS"].ToString().Split('^')[0],
							TAN = reader["AUDITREMARKS"].ToString().Split('^')[1],
							ROName = reader["AUDITREMARKS"].ToString().Split('^')[2],
							AuditStatus = reader["AUDITREMARKS"].ToString().Split('^')[3],
							LastAuditDate = Convert.ToDateTime(reader["AUDITREMARKS"].ToString().Split('^')[4]).ToString("dd/MM/yyyy"),
							EditedBy = reader["AUDITREMARKS"].ToString().Split('^')[5],
							RecordSerialNo = reader["AUDITREMARKS"].ToString().Split('^')[6],
							AccountNo = reader["AUDITREMARKS"].ToString().Split('^')[7],
							CustomerName = reader["AUDITREMARKS"].ToString().Split('^')[8],
							PAN = reader["AUDITREMARKS"].ToString().Split('^')[9],
							Form = reader["AUDITREMARKS"].ToString().Split('^')[10],
							OriginalSection = reader["AUDITREMARKS"].ToString().Split('^')[11],
							LastModifiedSection = reader["AUDITREMARKS"].ToString().Split('^')[12],
							OriginalPaymentMade = reader["AUDITREMARKS"].ToString().Split('^')[13],
							LastModifiedPaymentMade = reader["AUDITREMARKS"].ToString().Split('^')[14],
							OriginalTDSRate = reader["AUDITREMARKS"].ToString().Split('^')[15],
							LastModifiedTDSRate = reader["AUDITREMARKS"].ToString().Split('^')[16],
							OriginalTDSAmount = reader["AUDITREMARKS"].ToString().Split('^')[17],
							LastModifiedTDSAmount = reader["AUDITREMARKS"].ToString().Split('^')[18]
						});
                    }
                }
            }
            // The list holds only rows that passed the field-count check, so its count can be
            // lower than the number of rows read.
            return coll;
        }

        #endregion
    }
}
