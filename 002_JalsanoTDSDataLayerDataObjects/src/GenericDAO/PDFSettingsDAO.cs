/*
 * Declares the per-branch PDF settings operations that each database-specific subclass must
 * supply: load, save and offline settings. It also gives those subclasses one shared step that
 * turns a single reader row into a PDFSettings object. Subclasses run their own queries, position
 * the reader on a row and then call GetPDFSettingsFromReader.
 */
using System;
using System.Data;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class PDFSettingsDAO
    {

        #region Public Methods

        /// <summary>
        /// To get PDF Settings
        /// </summary>
        /// <param name="branchID"></param>
        /// <returns>PDFSettings</returns>
        public abstract PDFSettings GetPDFSettings(int branchID);

        /// <summary>
        /// To Save PDF Settings
        /// </summary>
        /// <param name="pdfSettings"></param>
        /// <returns>int</returns>
        public abstract int SavePDFSettings(PDFSettings pdfSettings);

        /// <summary>
        /// Unlike the other two operations, the offline settings come back as a raw DataSet, so no
        /// mapping through PDFSettings takes place.
        /// </summary>
        public abstract DataSet GetOfflineSettings(int branchID);
        #endregion

        #region Protected Methods

        /// <summary>
        /// Reads only the reader's current row and never calls Read, so the caller must have
        /// advanced the reader first. Being virtual, a subclass can replace the column mapping.
        /// </summary>
        protected virtual PDFSettings GetPDFSettingsFromReader(DbDataReader reader)
        {
            // FIRSTFIELDSELECTED, SECFIELDSELECTED and DSFORMAT go through Convert.ToInt16, which
            // throws on DBNull. The cast to PasswordFieldTypes accepts numbers that match no
            // member. DBNull in the text columns becomes an empty string through Convert.ToString.
            // ISAPPLICABLEONDSPDF fills IsApplicableOneSignedFiles.
            return new PDFSettings()
            {
                PDFSettingsID = Common.ConvertToInt(reader["PDFSETTINGID"]),
                BranchID = Common.ConvertToInt(reader["BRANCHID"]),
                IsApplicableOneSignedFiles = Common.ConvertToBoolean(reader["ISAPPLICABLEONDSPDF"]),
                IsApplicableOnPDF = Common.ConvertToBoolean(reader["ISAPPLICABLEONPDF"]),
                IsUserPwdApplicable = Common.ConvertToBoolean(reader["ISUSERPWDAPPLICABLE"]),
                IsFirstFieldSelected = Common.ConvertToBoolean(reader["ISFIRSTFIELDSELECTED"]),
                FirstFieldSelected = (PasswordFieldTypes)Convert.ToInt16(reader["FIRSTFIELDSELECTED"]),
                FirstFieldLength = Common.ConvertToInt(reader["FIRSTFIELDLENGTH"]),
                IsSecondFieldSelected = Common.ConvertToBoolean(reader["ISSECFIELDSELECTED"]),
                SecondFieldSelected = (PasswordFieldTypes)Convert.ToInt16(reader["SECFIELDSELECTED"]),
                SecondFieldLength = Common.ConvertToInt(reader["SECFIELDLENGTH"]),
                IsOwnerPwdApplicable = Common.ConvertToBoolean(reader["ISOWNERPWDAPPLICABLE"]),
                IsDataCopyingAllowed = Common.ConvertToBoolean(reader["ISDATACOPYALLOWED"]),
                IsDocumentPrintingAllowed = Common.ConvertToBoolean(reader["ISPRINTALLOWED"]),
                IsAutoPwdApplicable = Common.ConvertToBoolean(reader["ISAUTOPWDAPPLICABLE"]),
                ManualPassword = Convert.ToString(reader["MANUALPWD"]),
                ReasonForSigning = Convert.ToString(reader["REASONFORSIGNING"]),
                LocationOfSigning = Convert.ToString(reader["LOCATIONOFSIGNING"]),
                SignatureFormat = Convert.ToInt16(reader["DSFORMAT"])
            };
        }

        #endregion
    }
}
