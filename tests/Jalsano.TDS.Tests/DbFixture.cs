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
            AppDomain.CurrentDomain.SetData("conStr",
                ConfigurationManager.ConnectionStrings["System.Data.SqlClient"].ConnectionString);
        }
    }

    [CollectionDefinition("db")]
    public class DbCollection : ICollectionFixture<DbFixture> { }
}
