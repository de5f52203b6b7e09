using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Class which returns the concrete DAO factory for a data provider
    /// </summary>
    public class DAOFactories
    {
        /// <summary>
        /// Every provider string, including null or an unknown name, yields the SQL Server factory,
        /// so the switch never selects another backend.
        /// </summary>
        public static DAOFactory GetDAOFactory(string dataProvider)
        {
            switch (dataProvider)
            {
                // The named case and the default return the same type; a new provider needs its
                // own case here before default.
                case "System.Data.SqlClient":
                    return new MSSql.SqlDAOFactory();
                default:
                    return new MSSql.SqlDAOFactory();
            }
        }
    }
}
