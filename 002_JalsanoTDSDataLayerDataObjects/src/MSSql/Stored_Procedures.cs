namespace Jalsano.TDS.DataLayer.Helper.DataObjects.MSSql
{
    /// <summary>
    /// Names of the stored procedures the MS-SQL data objects call.
    /// </summary>
    public static class Stored_Procedures
    {
        public const string USP_TDS_GetChallansDetail = "USP_TDS_GetChallansDetail";
    }
}
