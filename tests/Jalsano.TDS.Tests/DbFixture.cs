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

        /// <summary>An open connection to the MariaDB database TDS behind the stand-in (MARIADB_PORT), for rows no facade reads back.</summary>
        internal static MySqlConnector.MySqlConnection MariaDb()
        {
            string port = Environment.GetEnvironmentVariable("MARIADB_PORT") ?? "13306";
            var db = new MySqlConnector.MySqlConnection($"Server=127.0.0.1;Port={port};User ID=tds;Password=tds;Database=TDS");
            db.Open();
            return db;
        }
    }

    [CollectionDefinition("db")]
    public class DbCollection : ICollectionFixture<DbFixture> { }
}
