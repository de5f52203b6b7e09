/*
 * Provides three static methods that each return a fixed string literal, so changing a value means
 * editing this class and rebuilding.
 */
using System;

namespace Jalsano.TDS.BusinessObjects
{
    public static class GlobalValues
    {
        public static string ReportsISDT()
        {
            // Convert.ToString on a string returns that same string.
            return Convert.ToString("REPORTS_PASSWORD_PLACEHOLDER");
        }

         public static string PswdForm16()
        {
             return "FORM16_PASSWORD_PLACEHOLDER";
        }

         public static string EncryptDecryptKey()
         {
             return Convert.ToString("ENCRYPTION_KEY_PLACEHOLDER_32CHR");
         }
    }
}
