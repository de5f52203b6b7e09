using System;
using System.Configuration;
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
    }

    [CollectionDefinition("db")]
    public class DbCollection : ICollectionFixture<DbFixture> { }
}
