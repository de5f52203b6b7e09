using System;
using System.Configuration;
using System.Text.RegularExpressions;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// Points the data layer at the SQL Server stand-in named in App.config, through the AppDomain
    /// data "conStr" it reads outside a web request. Tests that reach the database join this collection.
    /// </summary>
    public class DbFixture
    {
        public DbFixture()
        {
            // SQL_PORT, when set, moves the stand-in's port (as .ci/services reads it).
            string conStr = ConfigurationManager.ConnectionStrings["System.Data.SqlClient"].ConnectionString;
            string port = Environment.GetEnvironmentVariable("SQL_PORT");
            if (!string.IsNullOrEmpty(port)) conStr = conStr.Replace(",14330;", "," + port + ";");
            AppDomain.CurrentDomain.SetData("conStr", conStr);
        }

        /// <summary>Runs the calls as a caller in a year session does: with the year database (e.g. TDS2024) as the catalog.</summary>
        internal static void InCatalog(string catalog, Action action)
        {
            object saved = AppDomain.CurrentDomain.GetData("conStr");
            AppDomain.CurrentDomain.SetData("conStr", Regex.Replace(saved.ToString(), "Initial Catalog=[^;]*", "Initial Catalog=" + catalog));
            try { action(); }
            finally { AppDomain.CurrentDomain.SetData("conStr", saved); }
        }
    }

    [CollectionDefinition("db")]
    public class DbCollection : ICollectionFixture<DbFixture> { }
}
