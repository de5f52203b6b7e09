/*
 * SQL Server data access for per-branch PDF settings. Each method builds a stored-procedure
 * command, hands it to DB and returns the result. Single-branch settings come back as one mapped
 * object. Saving sends every settings property as a named parameter and returns a row count.
 * Offline settings come back as a raw DataSet.
 */
using System.Collections.Generic;
using System.Data;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.BusinessObjects;
using System.Data.SqlClient;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Class to gets PDFSettigns By BrnachID
    /// </summary>
    public class SqlPDFSettings : PDFSettingsDAO
    {
        /// <summary>
        /// Method to get the PDFSetting By Branch ID
        /// </summary>
        /// <param name="branchID"></param>
        /// <returns></returns>
        public override PDFSettings GetPDFSettings(int branchID)
        {
            // Stays null when no reader comes back or the procedure yields no rows, so callers
            // receive null for a branch without settings.
            PDFSettings oPDFSetting = null;
            // Typed as the base DbCommand but created as SqlCommand, so the SqlParameter objects
            // below fit its parameter collection.
            System.Data.Common.DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetPDFSettings";
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            SqlParameter[] param = { new SqlParameter("@BRANCHID", branchID) };
            cmd.Parameters.AddRange(param);
            System.Data.Common.DbDataReader dr = DB.GetDataReader(cmd);
            if (dr != null)
            {
                // Only the first row is mapped; any further rows from the procedure are ignored.
                if (dr.Read())
                {
                    // Mapping reads from the reader's current row, so it has to happen before the
                    // reader is closed below.
                    oPDFSetting = GetPDFSettingsFromReader(dr);
                }
            }
            // A second null check is needed because the reader may be null even though the read
            // branch above was skipped.
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            // The command is disposed by hand here, not in a using block, after the reader it
            // produced is already closed.
            cmd.Dispose();
            return oPDFSetting;
        }
        /// <summary>
        /// Method to save PDF Setting
        /// </summary>
        /// <param name="pdfSettings"></param>
        /// <returns></returns>
        public override int SavePDFSettings(PDFSettings pdfSettings)
        {
            // Holds the count from DB.ExecuteNonQuery, which is passed back to the caller
            // unchanged.
            int noOfRowsAffect = 0;
            System.Data.Common.DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_SavePDFSettings";
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            // With CommandType.StoredProcedure, SqlClient binds these by name, so each name must
            // match the procedure's declared parameter; their order in the array does not matter.
            SqlParameter[] param = 
                                  {
                                    new SqlParameter ("@PDFSETTINGID", pdfSettings.PDFSettingsID), 
                                    new SqlParameter ("@BRANCHID", pdfSettings.BranchID),
                                    new SqlParameter ("@ISAPPLICABLEONESIGNEDFILES", pdfSettings.IsApplicableOneSignedFiles),
                                    new SqlParameter ("@ISAPPLICABLEONPDF", pdfSettings.IsApplicableOnPDF),
                                    new SqlParameter ("@ISUSERPWDAPPLICABLE", pdfSettings.IsUserPwdApplicable),
                                    new SqlParameter ("@ISFIRSTFIELDSELECTED", pdfSettings.IsFirstFieldSelected),
                                    new SqlParameter ("@FIRSTFIELDSELECTED", pdfSettings.FirstFieldSelected),
                                    new SqlParameter ("@FIRSTFIELDLENGTH", pdfSettings.FirstFieldLength),
                                    new SqlParameter ("@ISSECFIELDSELECTED", pdfSettings.IsSecondFieldSelected),
                                    new SqlParameter ("@SECFIELDSELECTED", pdfSettings.SecondFieldSelected),
                                    new SqlParameter ("@SECFIELDLENGTH", pdfSettings.SecondFieldLength),
                                    new SqlParameter ("@ISOWNERPWDAPPLICABLE", pdfSettings.IsOwnerPwdApplicable),
                                    new SqlParameter ("@ISDATACOPYALLOWED", pdfSettings.IsDataCopyingAllowed),
                                    new SqlParameter ("@ISPRINTALLOWED", pdfSettings.IsDocumentPrintingAllowed),
                                    new SqlParameter ("@ISAUTOPWDAPPLICABLE", pdfSettings.IsAutoPwdApplicable),
                                    new SqlParameter ("@MANUALPASSWORD", pdfSettings.ManualPassword),
                                    new SqlParameter ("@REASONFORSIGNING", pdfSettings.ReasonForSigning),
                                    new SqlParameter ("@LOCATIONOFSIGNING", pdfSettings.LocationOfSigning),
                                    new SqlParameter ("@DSFORMAT", pdfSettings.SignatureFormat)
                                  };
            cmd.Parameters.AddRange(param);
            noOfRowsAffect = DB.ExecuteNonQuery(cmd);
            cmd.Dispose();
            return noOfRowsAffect;
        }
        /// <summary>
        /// Description : To retrieve offline settings data for offline generation from server PC to client PC
        /// </summary>
        public override DataSet GetOfflineSettings(int branchID)
        {
            // The using block disposes the command even though the method returns from inside it.
            using (System.Data.Common.DbCommand cmd = new SqlCommand("USP_TDS_GetOfflineSettings"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                // The DataSet is built before the command is disposed, so the caller gets filled
                // data rather than a live reader tied to the command.
                return DB.GetDataSet(cmd);
            }
        }
    }
}
