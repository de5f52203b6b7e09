/*
 * Appends a plain-text record of an exception, and optionally the SQL that was running, to a
 * per-user daily file under the application's ErrorLog folder, and reports through its return
 * value whether the write succeeded. The user name comes from session state, and the page path and
 * timestamp come from the current HTTP context, so outside a request the method returns false.
 */
using System;
using System.Text;
using System.IO;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    public class DAOErrorLog
    {
        #region Common_Function
        /// <summary>
        /// Any failure lands in the catch and yields false instead of an exception, so callers must
        /// check the result to know whether anything was logged. Such failures include a missing
        /// UserName session entry, a missing ErrorLog folder or a null sql argument.
        /// </summary>
        public static bool CommonFunction(Exception ex, string sql)
        {
            try
            {
                string strUserData = string.Empty;
                string strFileName = string.Empty;

                string strName = HttpContext.Current.Session["UserName"].ToString();

                strUserData = AppDomain.CurrentDomain.BaseDirectory + "ErrorLog";

                StreamWriter Fswrite_1 = null;

                if (strName.Length > 0)
                {
                    // Builds a name of the form <user>-<day>-<month>-<year>.txt with no zero
                    // padding, so each user gets one file per calendar day, and the true argument
                    // appends to it.
                    strFileName = (string.Concat(strUserData, @"\", strName, "-", System.DateTime.Today.Day, "-", System.DateTime.Today.Month, "-", System.DateTime.Today.Year, ".txt"));

                    Fswrite_1 = new StreamWriter(strFileName, true, new System.Text.UTF8Encoding());

                    Fswrite_1.Write("\r\n");
                    Fswrite_1.WriteLine("================" + strName + "======" + System.Web.HttpContext.Current.Timestamp + "================");
                    Fswrite_1.Write("\r\n");

                    Fswrite_1.WriteLine("Error occured for Login :\t" + strName);
                }
                else
                {
                    // With an empty user name the same pattern yields -<day>-<month>-<year>.txt,
                    // one file shared by every nameless request that day.
                    strFileName = (string.Concat(strUserData, @"\", strName, "-", System.DateTime.Today.Day, "-", System.DateTime.Today.Month, "-", System.DateTime.Today.Year, ".txt"));

                    Fswrite_1 = new StreamWriter(strFileName, true, new System.Text.UTF8Encoding());

                    Fswrite_1.Write("\r\n");
                    Fswrite_1.WriteLine("==========Invalid Login Attempt==========" + System.Web.HttpContext.Current.Timestamp.ToString() + "==========");
                    Fswrite_1.Write("\r\n");
                }
                Fswrite_1.WriteLine("\r\n");
                Fswrite_1.WriteLine("Source : \t" + ex.Source);
                Fswrite_1.WriteLine("\r\n");
                Fswrite_1.WriteLine("Web Page : \t" + System.Web.HttpContext.Current.Request.Path);
                Fswrite_1.WriteLine("\r\n");
                Fswrite_1.WriteLine("Error : \t" + ex.Message);
                Fswrite_1.WriteLine("\r\n");
                // An empty string skips the SQL section, so pass string.Empty rather than null
                // when there is no SQL.
                if (sql.Length > 0)
                {
                    Fswrite_1.WriteLine("Exception occured while executing sql string :");
                    Fswrite_1.WriteLine("\r\n");
                    Fswrite_1.WriteLine("\t" + sql);
                    Fswrite_1.WriteLine("\r\n");
                }

                Fswrite_1.WriteLine("\r\n");
                Fswrite_1.WriteLine("Error Detail: \t" + ex.ToString());
                Fswrite_1.WriteLine("==============================");
                Fswrite_1.Close();

                return true;

            }
            catch
            {
                return false;
            }
            finally
            {

            }
        }
        #endregion

        
    }
}
