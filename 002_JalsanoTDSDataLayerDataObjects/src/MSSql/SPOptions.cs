namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Options of the TDS exception reports of SqlTdsData: each one picks the stored procedure
    /// of its report; a value no report knows picks that report's default procedure.
    /// </summary>
    public enum SPOptions
    {
        DeductionRateHigh = 1,
        DeductionRateLess = 2,
        Pending = 3,
        TanApplied = 4,
        ReturnNotGenerated = 5,
        ReturnGeneratedAndFailed = 6,
        ReturnGeneratedButNotFiled = 7,
        URNSummary = 8,
        URNDetails = 9
    }

    /// <summary>
    /// Report of SqlDeduction.GetDailyReportOnPayment; any other value gives the flat-file report.
    /// </summary>
    public enum ReportType
    {
        DailyReport = 1
    }
}
