/*
 * Creates connections through a provider factory chosen from configuration, opens them for a
 * single command, and returns readers, scalars, row counts, DataSets or bulk-copy results. The
 * connection string is resolved on every call. ConnectionString takes the base string from ConStr
 * and, inside a web request, adds the session's financial year. The finYear overloads do the same
 * from their argument, and the newConstring overloads use the caller's string as is. The query
 * methods dispose their own connection, except the GetDataReader overloads, whose returned reader
 * closes it; most commands get a 600-second timeout.
 */
using System;
using System.Configuration;
using System.Text;
using System.Data.Common;
using System.Web;
using System.Data;
using System.Data.SqlClient;
namespace Jalsano.TDS.DataLayer.DataObjects
{
    public static class DB
    {
        /// <summary>
        /// ConStr is used to get connection string from web config, 
        /// if ConnectionStringEncrypted=1 then decrypt end return the decrypted value
        /// </summary>
        private static string ConStr
        {



            // Only an AppSettings value of exactly "1" switches to the rebuilt string from
            // GetDecryptedConnectionString. A missing key or any other value returns the string
            // held by a ConString instance, which is disposed when the getter returns.
            get
            {

                using (ConString connStr = new ConString())
                {
                    if (ConfigurationManager.AppSettings["ConnectionStringEncrypted"] != null)
                    {
                        string encFlag = ConfigurationManager.AppSettings["ConnectionStringEncrypted"];

                        if (encFlag == "1")
                        {
                            return GetDecryptedConnectionString();
                        }
                    }
                    return connStr.connectionString;
                }





            }
        }

        /// <summary>
        /// GetDecryptedConnectionString is used to get decrypt oroginal value of password given in web.config
        /// </summary>
        /// <returns></returns>
        private static string GetDecryptedConnectionString()
        {
            // Reads the connectionStrings entry whose name equals the provider name
            // (System.Data.SqlClient by default). Its Password must be valid Base64, or
            // FromBase64String throws FormatException, and the resulting bytes are read back as
            // ASCII text.
            string constr = ConfigurationManager.ConnectionStrings[_dataProvider].ConnectionString;
            SqlConnectionStringBuilder cSB = new SqlConnectionStringBuilder(constr);

            byte[] x = Convert.FromBase64String(cSB.Password);


           cSB.Password = ASCIIEncoding.ASCII.GetString(x);
            
            // Rebuilds the string from only data source, max pool size, user id, password and
            // initial catalog, plus MultipleActiveResultSets, so any other keyword of the
            // configured entry is dropped. Because initial catalog comes last, appending a year
            // extends the catalog name, e.g. catalog Db with year 2012 becomes Db2012.
            string strconn = "Data Source=" + cSB.DataSource + ";Max Pool Size=" + cSB.MaxPoolSize + ";User Id=" + cSB.UserID + ";Pwd=" + cSB.Password + ";MultipleActiveResultSets=TRUE;initial catalog=" + cSB.InitialCatalog;


            return strconn;
        }

        /// <summary>
        /// Name of the data provider used to get the provider factory
        /// </summary>
        private static readonly string _dataProvider = ConfigurationManager.AppSettings.Get("DataProvider") != null ? ConfigurationManager.AppSettings.Get("DataProvider") : "System.Data.SqlClient";
        /// <summary>
        /// Static initializers run in textual order, so _dataProvider must stay declared above this
        /// line. An unregistered provider name makes GetFactory throw, and the class then fails to
        /// initialize on first use.
        /// </summary>
        private static readonly DbProviderFactory _factory = DbProviderFactories.GetFactory(_dataProvider);
        private static readonly string _connectionString = AppDomain.CurrentDomain.GetData("conStr") != null ? AppDomain.CurrentDomain.GetData("conStr").ToString() : ConfigurationManager.ConnectionStrings[_dataProvider].ConnectionString;
        /// <summary>
        /// Gets a new connection from the connection pool.
        /// </summary>
        /// <returns>DbConnection object for the configured provider</returns>
        public static DbConnection Connection
        {
            get
            {
                // Each access returns a new, unopened connection that the caller must open and
                // dispose.
                DbConnection conn = _factory.CreateConnection();

                conn.ConnectionString = ConnectionString;
                return conn;
            }
        }

        /// <summary>
        /// Get a SqlDataReader for a sql query.
        /// </summary>
        /// <param name="cmd">SQL statment to execute</param>
        /// <returns>DbDataReader</returns>
        public static DbDataReader GetDataReader(DbCommand cmd)
        {
            
            DbDataReader _dataReader = null;
            // The connection is not disposed here. CommandBehavior.CloseConnection closes it when
            // the returned reader is closed or disposed, so callers must dispose the reader.
            DbConnection _dataConnection = _factory.CreateConnection();
                       
            _dataConnection.ConnectionString = ConnectionString;
            cmd.Connection = _dataConnection;
            _dataConnection.Open();
            cmd.CommandTimeout = 600;
            _dataReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            return _dataReader;
        }
        /// <summary>
        /// Get a SqlDataReader for a sql query for a particular financial year.
        /// </summary>
        /// <param name="cmd">SQL statment to execute</param>
        /// <returns>DbDataReader</returns>
        public static DbDataReader GetDataReader(DbCommand cmd, int financialYear)
        {
            
            DbDataReader _dataReader = null;
            DbConnection _dataConnection = _factory.CreateConnection();
            // Financial year 2009 uses ConStr unchanged, and any other year is appended to it,
            // e.g. 2011 gives ConStr + "2011". This bypasses the session lookup that
            // ConnectionString performs.
            if (financialYear == 2009)
                _dataConnection.ConnectionString = ConStr;
            else
                _dataConnection.ConnectionString = ConStr + financialYear.ToString();
            cmd.Connection = _dataConnection;
            _dataConnection.Open();
            cmd.CommandTimeout = 600;
            _dataReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            return _dataReader;
        }
        /// <summary>
        /// Returns the first column of the first row, or null when there are no rows; a database
        /// NULL comes back as DBNull.Value. The using block closes the connection as soon as the
        /// value is read.
        /// </summary>
        public static object ExecuteScalar(DbCommand cmd)
        {
            
            using (DbConnection _dataConnection = _factory.CreateConnection())
            {
                
                _dataConnection.ConnectionString = ConnectionString;
                cmd.Connection = _dataConnection;
                _dataConnection.Open();
                cmd.CommandTimeout = 600;
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Executes a SQL command string for particular financial year and returns the Return value of 
        /// first column of the first row of the query results as object value.if no rows are 
        /// found query will return null.
        /// </summary>
        /// <param name="cmd">SQL command to execute</param>
        /// <returns>object: value of the first column of the first row of the query results.</returns>
        public static object ExecuteScalar(DbCommand cmd, int finYear)
        {
            
            using (DbConnection _dataConnection = _factory.CreateConnection())
            {
                
                // This value is replaced by the year-based string just below, so only ConStr and
                // finYear decide the connection used.
                _dataConnection.ConnectionString = ConnectionString;
                if (finYear == 2009)
                    _dataConnection.ConnectionString = ConStr;
                else
                    _dataConnection.ConnectionString = ConStr + finYear;
                cmd.Connection = _dataConnection;
                _dataConnection.Open();
                cmd.CommandTimeout = 600;
                
                return cmd.ExecuteScalar();

            }


        }


        /// <summary>
        /// Executes a Sql command string.
        /// </summary>
        /// <param name="cmd">Sql command string to execute</param>
        public static int ExecuteNonQuery(DbCommand cmd)
        {
            
            // Returns the affected-row count the provider reports, which is -1 when the batch
            // reports none, for example under SET NOCOUNT ON.
            using (DbConnection _dataConnection = _factory.CreateConnection())
            {
                _dataConnection.ConnectionString = ConnectionString;
                cmd.Connection = _dataConnection;
                _dataConnection.Open();
                cmd.CommandTimeout = 600;
                
                return cmd.ExecuteNonQuery();
            }
        }


        /// <summary>
        /// Executes a Sql command string for particular financial year.
        /// </summary>
        /// <param name="cmd">Sql command string to execute</param>
        public static int ExecuteNonQuery(DbCommand cmd, int finYear)
        {
          
            using (DbConnection _dataConnection = _factory.CreateConnection())
            {
                
                if (finYear == 2009)
                    _dataConnection.ConnectionString = ConStr;
                else
                    _dataConnection.ConnectionString = ConStr + finYear.ToString();
                cmd.Connection = _dataConnection;
                _dataConnection.Open();
                cmd.CommandTimeout = 600;
                
                return cmd.ExecuteNonQuery();
            }
        }

        public static int ExecuteNonQuery(DbCommand cmd, bool MaxTimeOut)
        {
            using (DbConnection _dataConnection = _factory.CreateConnection())
            {
                _dataConnection.ConnectionString = ConnectionString;
                cmd.Connection = _dataConnection;
                _dataConnection.Open();
                if (MaxTimeOut==true)
                    cmd.CommandTimeout = 600;
                else
                cmd.CommandTimeout = 600;

                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Fills a DataSet via a SQL SELECT
        /// </summary>
        /// <param name="cmd">SQL SELECT statement.</param>
        /// <returns>DataSet</returns>
        public static DataSet GetDataSet(DbCommand cmd)
        {
            // The connection is opened before Fill, so the adapter leaves it open and the using
            // block closes it. Fill adds one table per result set, named Table, Table1 and so on.
            using (DbConnection _dataConnection = _factory.CreateConnection())
            {
                _dataConnection.ConnectionString = ConnectionString;
                cmd.Connection = _dataConnection;
               
                _dataConnection.Open();
                cmd.CommandTimeout = 600;
                using (DbDataAdapter dataAdapter = _factory.CreateDataAdapter())
                {
                    DataSet ds = new DataSet();
                    dataAdapter.SelectCommand = cmd;
                    dataAdapter.Fill(ds);
                    return ds;
                }
               
            }
        }


        /// <summary>
        /// Executes a Sql command string with the given timeout.
        /// </summary>
        /// <param name="cmd">Sql command string to execute</param>
        public static int ExecuteNonQuery(DbCommand cmd, short timeout)
        {
          
            using (DbConnection _dataConnection = _factory.CreateConnection())
            {
                
                _dataConnection.ConnectionString = ConnectionString;
                cmd.Connection = _dataConnection;
                _dataConnection.Open();
                cmd.CommandTimeout = timeout;
                
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Fills a DataSet via a SQL SELECT for particular financial year
        /// </summary>
        /// <param name="cmd">SQL SELECT statement.</param>
        /// <returns>DataSet</returns>
        public static DataSet GetDataSet(DbCommand cmd, int finYear)
        {
            
            // Year 2009 uses the base catalog; any other year appends its digits to the catalog
            // name.
            using (DbConnection _dataConnection = _factory.CreateConnection())
            {
                
                _dataConnection.ConnectionString = ConnectionString;
                _dataConnection.ConnectionString = ConStr + (finYear == 2009 ? "" : finYear.ToString());

                cmd.Connection = _dataConnection;
                _dataConnection.Open();
                cmd.CommandTimeout = 600;
                using (DbDataAdapter dataAdapter = _factory.CreateDataAdapter())
                {
                    DataSet ds = new DataSet();
                    dataAdapter.SelectCommand = cmd;
                    dataAdapter.Fill(ds);

                    return ds;
                }
            }
        }

        public static DataSet GetDataSet(DbCommand cmd, int finYear, bool iseReturn)
        {
            using (DbConnection _dataConnection = _factory.CreateConnection())
            {
                
                _dataConnection.ConnectionString = ConnectionString;
                if (finYear == 2009)
                    _dataConnection.ConnectionString = ConStr;
                else
                    _dataConnection.ConnectionString = ConStr + finYear.ToString();

                cmd.Connection = _dataConnection;
                _dataConnection.Open();
                cmd.CommandTimeout = 600;
                using (DbDataAdapter dataAdapter = _factory.CreateDataAdapter())
                {
                    DataSet ds = new DataSet();
                    dataAdapter.SelectCommand = cmd;
                    dataAdapter.Fill(ds);

                    return ds;
                }
                   
                

            }
        }

        /// <summary>
        /// Do a bulk insert into a  table 
        /// </summary>
        /// <param name="table">the DataTable.</param>
        /// <param name="destTableName">the Table Name.</param>
        /// <returns>Bool</returns>
        public static Boolean BulkInsert(System.Data.DataTable table, string destTableName)
        {


            Boolean ret = false;



            using (SqlConnection conn = (SqlConnection)_factory.CreateConnection())
            {
                conn.ConnectionString = ConnectionString;
                conn.Open();
                SqlBulkCopy bcp = null;

                System.Data.DataTableReader rdr = null;

                if (table.Rows.Count > 0)
                {
                    // The bulk copy opens its own connection from the ConnectionString text,
                    // separate from conn, and waits up to 900 seconds.
                    bcp = new SqlBulkCopy(ConnectionString, SqlBulkCopyOptions.Default);
                    bcp.BulkCopyTimeout = 900;
                    // The destination name is trimmed and upper-cased, e.g. " orders " becomes
                    // "ORDERS".
                    bcp.DestinationTableName = destTableName.Trim().ToUpper();

                    
                  
                       
                            try
                            {
                                bcp.WriteToServer(table);
                            }
                            finally
                            {
                                bcp.Close();
                            }

                        

                    


                    table = null;
                    rdr = null;
                    bcp = null;
                }





                ret = true;

                if (rdr != null)
                    rdr = null;


                if (bcp != null)
                    bcp = null;


                if (conn != null)
                    conn.Dispose();


            }

            return ret;



        }

        /// <summary>
        /// Do a bulk insert into  tables
        /// </summary>
        /// <param name="dataset">the DataSet.</param>
        /// <returns>Bool</returns>
        public static Boolean BulkInsert(System.Data.DataSet dataset)
        {


            Boolean ret = false;



            using (SqlConnection conn = (SqlConnection)_factory.CreateConnection())
            {
                conn.ConnectionString = ConnectionString;
                conn.Open();
                using (System.Data.SqlClient.SqlTransaction tx = conn.BeginTransaction(IsolationLevel.ReadUncommitted, "BulkCopyTrans"))
                {

                    // One SqlBulkCopy bound to conn and tx is reused for all tables, and only its
                    // destination changes per table.
                    using (System.Data.SqlClient.SqlBulkCopy bcp = new System.Data.SqlClient.SqlBulkCopy(conn, System.Data.SqlClient.SqlBulkCopyOptions.Default, tx))
                    {
                        System.Data.DataTableReader reader = null;
                        try
                        {
                            if (dataset != null && dataset.Tables.Count > 0)
                            {


                                foreach (System.Data.DataTable dt in dataset.Tables)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        reader = dt.CreateDataReader();

                                        bcp.BulkCopyTimeout = 900;
                                        // Each table's TableName, trimmed and upper-cased, names
                                        // its destination, so names must match server tables; e.g.
                                        // "Table" from a default Fill would target TABLE.
                                        bcp.DestinationTableName = dt.TableName.Trim().ToUpper();
                                        bcp.WriteToServer(reader);
                                        // Clearing the variable after a successful write means the
                                        // finally block only closes a reader left open by a failed
                                        // write.
                                        reader = null;
                                    }
                                }
                                // Empties the caller's DataSet after all copies and before the
                                // commit; when a copy fails, this line is skipped and the tables
                                // stay in place.
                                dataset.Tables.Clear();

                            }


                            tx.Commit();

                            ret = true;




                        }
                        catch (Exception)
                        {
                            tx.Rollback();
                            ret = false;

                        }

                        finally
                        {

                            if (reader != null)
                            {
                                reader.Close();
                                reader.Dispose();



                            }


                            if (conn != null)
                                conn.Dispose();

                        }
                    }
                }


            }

            return ret;



        }



        /// <summary>
        /// Returns a DataRow from the results of a SQL SELECT statement.
        /// </summary>
        /// <param name="cmd">SQL SELECT statment to execute</param>
        /// <returns>DataRow</returns>
        public static DataRow GetDataRow(DbCommand cmd)
        {
            // Runs the command through GetDataSet, so it uses the session-based ConnectionString.
            // It returns the first row of the first result set, or null when there is no table or
            // no row.
            using (DataSet ds = GetDataSet(cmd))
            {
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0].Rows[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Runs a stored procedure with the given parameters and returns one column of its first
        /// result set, row by row, as strings.
        /// </summary>
        /// <param name="procName">stored procedure to execute</param>
        /// <param name="parameters">parameters of the procedure</param>
        /// <param name="columnName">column whose values are returned</param>
        /// <returns>List of the column's values</returns>
        public static System.Collections.Generic.List<string> GetSchemacolDataList(string procName, SqlParameter[] parameters, string columnName)
        {
            System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
            // Uses the single-argument GetDataReader, so it connects through ConnectionString, and
            // disposing the reader closes that connection.
            using (DbCommand cmd = new SqlCommand(procName))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddRange(parameters);
                using (DbDataReader reader = GetDataReader(cmd))
                {
                    while (reader.Read())
                    {
                        // A missing column name makes the indexer throw IndexOutOfRangeException,
                        // while a database NULL becomes an empty string because DBNull.ToString
                        // returns one.
                        values.Add(reader[columnName].ToString());
                    }
                }
            }
            return values;
        }

        public static string ConnectionString
        {
            // Any non-null conStr AppDomain value makes this return ConStr; that value itself is
            // not read here. Inside a web request the session FinYear entry must exist, or
            // ToString on null throws. "2009" returns ConStr and any other year is appended, e.g.
            // "2012" gives ConStr + "2012". With neither condition met the result is an empty
            // string, and opening a connection with it fails.
            get
            {
                if (AppDomain.CurrentDomain.GetData("conStr") != null)
                {
                    return ConStr;
                }

                else if (HttpContext.Current != null)
                {
                    if (HttpContext.Current.Session["FinYear"].ToString() != "2009")
                       return ConStr+HttpContext.Current.Session["FinYear"].ToString();
                    else
                    return ConStr;
                }
                else
                    return string.Empty;
            }
        }


        /// <summary>
        /// The newConstring overloads use the given string as is, skipping ConStr, the session and
        /// the financial-year suffix.
        /// </summary>
        public static object ExecuteScalar(DbCommand cmd, string newConstring)
        {
            
            using (DbConnection _dataConnection = _factory.CreateConnection())
            {
                _dataConnection.ConnectionString = newConstring;
                cmd.Connection = _dataConnection;
                _dataConnection.Open();
                cmd.CommandTimeout = 600;
                return cmd.ExecuteScalar();
            }
        }


        /// <summary>
        /// As with the other readers, CloseConnection hands the open connection to the returned
        /// reader, so the caller must dispose the reader to close it.
        /// </summary>
        public static DbDataReader GetDataReader(DbCommand cmd, string newConstring)
        {
           
            DbDataReader _dataReader = null;
            DbConnection _dataConnection = _factory.CreateConnection();
           
            _dataConnection.ConnectionString = newConstring;
            cmd.Connection = _dataConnection;
            _dataConnection.Open();
            cmd.CommandTimeout = 600;
            _dataReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            return _dataReader;
        }

        /// <summary>
        /// Fills a DataSet via a SQL SELECT
        /// </summary>
        /// <param name="cmd">SQL SELECT statement.</param>
        /// <returns>DataSet</returns>
        public static DataSet GetDataSet(DbCommand cmd,string newConstring)
        {
          
            using (DbConnection _dataConnection = _factory.CreateConnection())
            {
               
                _dataConnection.ConnectionString = newConstring;
                cmd.Connection = _dataConnection;
                _dataConnection.Open();
                cmd.CommandTimeout = 600;
                using (DbDataAdapter dataAdapter = _factory.CreateDataAdapter())
                {
                    DataSet ds = new DataSet();
                    dataAdapter.SelectCommand = cmd;
                    dataAdapter.Fill(ds);

                    
                    return ds;
                }
            }
        }

    }
}
