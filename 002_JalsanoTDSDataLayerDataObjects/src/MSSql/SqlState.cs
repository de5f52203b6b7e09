/*
 * Loads the state list by running a stored procedure through the DB helper and handing the reader
 * to the inherited GetStates(DbDataReader) mapper; the reader is then closed and disposed, and the
 * command disposed, before the list is returned.
 */
using System.Collections.Generic;

using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlState : StateDAO
    {
        public override List<BusinessObjects.State> GetStates()
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetStates"
            };

            DbDataReader dbDataReader = DB.GetDataReader(dbCommand);
            List<State> result = GetStates(dbDataReader);

            if (dbDataReader != null) dbDataReader.Close();
            dbDataReader.Dispose();

            dbCommand.Dispose();

            return result;
        }
    }
}
