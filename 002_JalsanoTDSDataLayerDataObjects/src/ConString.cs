/*
 * Resolves the connection string: a value stored in the AppDomain under "conStr" wins, otherwise
 * the configured connection string whose name equals the provider setting is used.
 */
using System;

using System.Configuration;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    public class ConString:IDisposable
    {

        public void Dispose()
        {
        }


        public readonly string connectionString = AppDomain.CurrentDomain.GetData("conStr") != null ? AppDomain.CurrentDomain.GetData("conStr").ToString() : ConfigurationManager.ConnectionStrings[dataProvider].ConnectionString;



        //declaring and initializing string variables 
        public static readonly string dataProvider = ConfigurationManager.AppSettings.Get("DataProvider") != null ? ConfigurationManager.AppSettings.Get("DataProvider") : "System.Data.SqlClient";






    }

}
