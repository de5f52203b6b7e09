using Jalsano.Framework;
using Jalsano.TDS.DataLayer.DataObjects;
using System.Collections.Generic;
using System.Data;
using Jalsano.TDS.BusinessObjects;
using System.Net;
using System.IO;
using System.Configuration;

namespace Jalsano.TDS.BusinessLayer
{
    using System.ComponentModel;
    /// <summary>
    /// Marked as a data component so the annexure and summary methods below can bind directly to
    /// report and grid data sources.
    /// </summary>
    [DataObjectAttribute(true)]
    public class CommonFacade
    {
        CommonDAO _commonDAO = DataLayer.DataObjects.DataAccess.CommonDAO;

        /// <summary>
        /// Gets Deduction Challan details for the particular user branch during Section selection for minor heads
        /// </summary>
        /// <param name="branchID">User Branch</param>
        /// <param name="formID">Form</param>
        public DataTable GetDeductionChallanSummary(int branchID, int formID, bool IsSuperAdmin)
        {
            return _commonDAO.GetDeductionChallanSummary(branchID, formID, IsSuperAdmin);
        }

        /// <summary>
        /// This function will return the Deductioin month wise challan summary for F26Q only
        /// </summary>
        public DataTable GetDedChallanMonthSummary(int branchID, bool IsSuperAdmin)
        {
            return _commonDAO.GetDedChallanMonthSummary(branchID, IsSuperAdmin);
        }

        /// <summary>
        /// This function will return the Deductioin month wise challan summary for F24G only
        /// </summary>
        public DataTable GetDedChallanMonthSummaryF24G(int branchID, bool IsSuperAdmin)
        {
            return _commonDAO.GetDedChallanMonthSummaryF24G(branchID, IsSuperAdmin);
        }

        /// <summary>
        /// Retrieves the number of challan payments done for all the quarters
        /// </summary>
        public DataTable GetEReturnFiledSummary(bool with15GH)
        {
            return _commonDAO.GetEReturnFiledSummary(with15GH);
        }

        /// <summary>
        /// Retrieves the number of challan payments and unmapped challan payments
        /// </summary>
        public FileSummaryInfo GetFileSummaryInfo(bool with15GH)
        {
            return _commonDAO.GetFileSummaryInfo(with15GH);
        }

        /// <summary>
        /// Retrieves the summary of annexures generated and filed
        /// </summary>
        public DataTable GetEReturnDetailedSummary(int userID, int formID, int quarterID)
        {
            return _commonDAO.GetEReturnDetailedSummary(userID, formID, quarterID);
        }

        /// <summary>
        /// Retrieves the nil details filed for all the quarters
        /// </summary>
        public DataTable GetNilReturnSummary(int userID, int formID, int quarterID)
        {
            return _commonDAO.GetNilReturnSummary(userID, formID, quarterID);
        }

        /// <summary>
        /// retrieves the count of F24Q,F26Q,F27Q,F26QR,F27QR,NilRecords for e-Return from database
        /// </summary>
        public EReturnCountInfo GetEReturnCountInfo()
        {
            return _commonDAO.GetEReturnCountInfo();
        }


        /// <summary>
        /// The quarter here is a plain number. It must use the same numbering as the quarter IDs
        /// taken by the other return summary methods.
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public bool IsEReturnGenerated(int branchID, int formID, int quarter)
        {
            return _commonDAO.IsEReturnGenerated(branchID, formID, quarter);
        }

        /// <summary>
        /// Used for binding data to the Annexure report
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public DataTable GeteReturnAnnexureDetails(int userID, bool show15GH)
        {
            return _commonDAO.GetEReturnAnnexureDetails(userID, show15GH);
        }

        /// <summary>
        /// Used for sub report of the Annexure report to show the generated and filed summary details
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public DataTable GetEReturnAnnexureGeneratedAndFiledSummaryDetails(int userID, bool is15GH)
        {
            return _commonDAO.GetEReturnAnnexureGeneratedAndFiledSummaryDetails(userID, is15GH);
        }

        /// <summary>
        /// Used for sub report of the Annexure report to show the filed summary details
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public DataTable GetEReturnAnnexureFiledSummaryDetails(int userID, bool is15GH)
        {
            return _commonDAO.GetEReturnAnnexureFiledSummaryDetails(userID, is15GH);
        }

        /// <summary>
        /// Used for sub report of the Annexure report to show the nil details filed summary details
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public DataTable GetEReturnAnnexureNilReturnFiledSummaryDetails(int userID)
        {
            return _commonDAO.GetEReturnAnnexureNilReturnFiledSummaryDetails(userID);
        }

        /// <summary>
        /// Used for sub report of the Annexure report to show the not generated annexure summary details
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public DataTable GetEReturnAnnexureNotGeneratedSummaryDetails(int userID, bool is15GH)
        {
            return _commonDAO.GetEReturnAnnexureNotGeneratedSummaryDetails(userID, is15GH);
        }

        /// <summary>
        /// Used for sub report of the Annexure report to show the sub report summary details
        /// </summary>
        [DataObjectMethodAttribute(DataObjectMethodType.Select)]
        public DataTable GetEReturnAnnexureSubReportDetails(int userID, bool show15GH)
        {
            return _commonDAO.GetEReturnAnnexureSubReportDetails(userID, show15GH);
        }

        /// <summary>
        /// rowNos and branch are free-text filters passed unchanged to the data layer. Pass the
        /// same formID, quarter, branch and branchID to GetInValidEReturnBranchesCount so paging
        /// stays consistent.
        /// </summary>
        public DataTable GetInValidEReturnBranches(int startIndex, int pageSize, int formID, int quarter, string rowNos, string branch, int branchID)
        {
            return _commonDAO.GetInValidEReturnBranches(startIndex, pageSize, formID, quarter, rowNos, branch, branchID);
        }

        public int GetInValidEReturnBranchesCount(int formID, int quarter, string branch, int branchID)
        {
            return _commonDAO.GetInValidEReturnBranchesCount(formID, quarter, branch, branchID);
        }

        /// <summary>
        /// Each entry combines a branch name with its ID in one string, so callers must split it
        /// themselves.
        /// </summary>
        public List<string> GetParentBranchNameWithIDs(string branchName)
        {
            return _commonDAO.GetParentBranchNameWithIDs(branchName);
        }

        public string GetParentBranchName(int branchID)
        {
            return _commonDAO.GetParentBranchName(branchID);
        }

        /// <summary>
        /// The parameter is a branch code, not the internal branch ID used by the other methods.
        /// </summary>
        public string GetBranchNameWithCode(int branchCode)
        {
            return _commonDAO.GetBranchNameWithCode(branchCode);
        }

        public DataTable GetForm15GHSummary(int branchID)
        {
            return _commonDAO.GetForm15GHSummary(branchID);
        }

        /// <summary>
        /// Returns PAN verification status
        /// </summary>
        public string VerifyPANFromNSDL(string strPAN)
        {
            // Starts as INVALID. A reply with any content leaves it unchanged, so only an empty
            // reply body changes the status.
            string result = "INVALID";
            string sContent = string.Empty;

            // The PAN is appended to the query string without any change, so it is sent exactly as
            // given.
            // The service address comes from the AppSettings key "PANVerificationURL", by default the NSDL servlet.
            string panServiceUrl = ConfigurationManager.AppSettings["PANVerificationURL"] ?? "https://onlineservices.tin.egov-nsdl.com/etaxnew/PopulateBankServlet";
            HttpWebRequest objWebRequest = (HttpWebRequest)WebRequest.Create(panServiceUrl + "?PAN=" + strPAN);
            objWebRequest.Method = "POST";
            // Timeout is in milliseconds, so this is 5 seconds. When the time runs out,
            // GetResponse throws a WebException, and the answer is NOINTERNET.
            objWebRequest.Timeout = 5000;

            try
            {
                Stream StatsStream = objWebRequest.GetResponse().GetResponseStream();
                StreamReader objStatsResponseStreamReader = new StreamReader(StatsStream);
                // The whole reply body is read into memory before its length is checked.
                sContent = objStatsResponseStreamReader.ReadToEnd();
            }
            catch (WebException)
            {
                return "NOINTERNET";
            }

            // A reply with an empty body is treated as a valid PAN.
            if (sContent.Length == 0)
            {
                result = "VALID";
            }
            else if (sContent.Length < 0)
            {
                result = "NOINTERNET";
            }

            return result;
        }
    }
}
