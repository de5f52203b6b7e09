/*
 * Reads Form 16A certificate rows and deduction-to-challan link rows from the FORM16A24, FORM16A26
 * and FORM16A27 tables and writes each row through one caller-supplied SqlCommand to a stored
 * procedure. Certificates are saved only for the 26 and 27 tables, while links are saved for all
 * three. Each source row carries a record number and quarter, and these are matched against
 * deduction and challan lists held in fields of the class to find the database IDs. Those lists
 * must therefore be filled before these methods run.
 */
#region USing Directives
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using System.Web;
using System.Linq;
#endregion
namespace Jalsano.TDS.DataLayer.DataObjects.MSAccess
{
    public partial class AccessImportData
    {
        #region Private Methods

        /// <summary>
        /// Saves each FORM16A26 certificate against the matching form26Deductions entry and
        /// rebuilds form16ADetails with every row it saved. If the table is empty, the list is left
        /// empty and nothing is written.
        /// </summary>
        private void SaveForm16AForm26(SqlCommand cmd)
        {
            // The list is replaced rather than appended to, so calling the method twice keeps only
            // the second run's rows.
            form16ADetails = new List<AccessForm16A>();
            // The IIF/ISNULL turns a null TDSCERTNUM into 0, because Convert.ToInt32 below would
            // throw on DBNull.
            DataTable form16ADetailsDT = GetData("SELECT DEDUCTEERECNO,QUARTER,IIF(ISNULL(TDSCERTNUM),0,TDSCERTNUM) AS TDSCERTNUMBER,REPCERTNUM,CERTDATE,CERTGIVEN FROM FORM16A26");
            if (form16ADetailsDT.Rows.Count > 0)
            {
                foreach (DataRow row in form16ADetailsDT.Rows)
                {
                    AccessForm16A form16ADetailForm26 = new AccessForm16A();
                    int quarter = Convert.ToInt32(row["QUARTER"]);
                    form16ADetailForm26.AccSerialNumber = Convert.ToInt32(row["DEDUCTEERECNO"]);
                    form16ADetailForm26.TDSCertificateNo = Convert.ToInt32(row["TDSCERTNUMBER"]);
                    form16ADetailForm26.TDSUserCertNo = Convert.ToString(row["REPCERTNUM"]);
                    form16ADetailForm26.CertificateDate = Common.ConvertToDateTime(row["CERTDATE"]);
                    form16ADetailForm26.IsCertGiven = Common.ConvertToBoolean(row["CERTGIVEN"]);
                    // The deduction is found by quarter plus record number. For example, QUARTER 2
                    // and DEDUCTEERECNO 15 pick the first entry whose Quarter casts to 2 and whose
                    // AccSerialNumber is 15. First throws InvalidOperationException if no
                    // deduction matches, which ends the whole loop.
                    var ded = form26Deductions.Where(dec => (int)dec.Quarter == quarter && dec.AccSerialNumber == form16ADetailForm26.AccSerialNumber).Select(de => new { de.DeductionID, de.SectionID }).ToList().First();
                    form16ADetailForm26.DeductionID = ded.DeductionID;
                    form16ADetailForm26.SectionID = ded.SectionID;
                    // The command is reused across rows and methods, so old parameters must be
                    // cleared or the names would be added twice.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "USP_TDS_SaveForm16ADetails";
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
                    cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = form16ADetailForm26.DeductionID;
                    cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = form16ADetailForm26.SectionID;
                    cmd.Parameters.Add("@CERTNO", SqlDbType.Int).Value = form16ADetailForm26.TDSCertificateNo;
                    cmd.Parameters.Add("@PRINTCERTNO", SqlDbType.VarChar).Value = form16ADetailForm26.TDSUserCertNo;
                    // When the converted date equals Common.DefaultDate, @CERTDATE is not sent at
                    // all, so the procedure gets no value for it rather than that placeholder
                    // date.
                    if (form16ADetailForm26.CertificateDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@CERTDATE", SqlDbType.SmallDateTime).Value = form16ADetailForm26.CertificateDate;
                    }
                    cmd.Parameters.Add("@ISCERTGIVEN", SqlDbType.Bit).Value = form16ADetailForm26.IsCertGiven;
                    cmd.ExecuteNonQuery();
                    form16ADetails.Add(form16ADetailForm26);
                }
            }
        }

        /// <summary>
        /// Links each FORM16A24 row's deduction to its challan. The deduction is looked up in the
        /// deductions list by QUARTER and DEDUCTEERECNO, and the challan in form24Challans by
        /// QUARTERC and CHALLANDRN.
        /// </summary>
        private void SaveDeductionChallanLinkForm24(SqlCommand cmd)
        {
            DataTable dedChalLinkForm24 = GetData("SELECT CHALLANDRN,PARTPAYRECNUM,DEDUCTEERECNO,QUARTER,QUARTERC FROM FORM16A24");
            if (dedChalLinkForm24.Rows.Count > 0)
            {
                // Only parameters change per row, so the procedure name is set once before the
                // loop.
                cmd.CommandText = "USP_TDS_SaveDeductionChallanLink";
                int dedId, chalId;
                foreach (DataRow row in dedChalLinkForm24.Rows)
                {
                    // Every row must match both a deduction and a challan. A missing match makes
                    // First throw, and earlier rows stay written through the command.
                    dedId = (deductions.First(ded => (int)ded.Quarter == Convert.ToInt32(row["QUARTER"]) && ded.AccSerialNumber == Convert.ToInt32(row["DEDUCTEERECNO"]))).DeductionID;
                    // The challan uses its own quarter column, QUARTERC, so a deduction can link
                    // to a challan from a different quarter. For example, QUARTER 3 with QUARTERC
                    // 2 and CHALLANDRN 7 picks the challan with Quarter 2 and AccSerialNumber 7.
                    chalId = (form24Challans.First(challan => (int)challan.Quarter == Convert.ToInt32(row["QUARTERC"]) && challan.AccSerialNumber == Convert.ToInt32(row["CHALLANDRN"]))).ChallanID;
                    cmd.Parameters.Clear();
                    // Every row sends -1 here, along with the branch and the two looked-up IDs.
                    cmd.Parameters.Add("@DEDCHALINKID", SqlDbType.Int).Value = -1;
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
                    cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = dedId;
                    cmd.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = chalId;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Same linking steps as the FORM16A24 version, reading FORM16A26 and resolving IDs from
        /// form26Deductions and form26Challans.
        /// </summary>
        private void SaveDeductionChallanLinkForm26(SqlCommand cmd)
        {
            DataTable dedChalLinkForm26 = GetData("SELECT CHALLANDRN,PARTPAYRECNUM,DEDUCTEERECNO,QUARTER,QUARTERC FROM FORM16A26");
            if (dedChalLinkForm26.Rows.Count > 0)
            {
                cmd.CommandText = "USP_TDS_SaveDeductionChallanLink";
                int dedId, chalId;
                foreach (DataRow row in dedChalLinkForm26.Rows)
                {
                    // The record number and quarter are converted again for each candidate the
                    // predicate checks. This costs only time, and the result is the same.
                    dedId = (form26Deductions.First(ded => (int)ded.Quarter == Convert.ToInt32(row["QUARTER"]) && ded.AccSerialNumber == Convert.ToInt32(row["DEDUCTEERECNO"]))).DeductionID;
                    chalId = (form26Challans.First(challan => (int)challan.Quarter == Convert.ToInt32(row["QUARTERC"]) && challan.AccSerialNumber == Convert.ToInt32(row["CHALLANDRN"]))).ChallanID;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@DEDCHALINKID", SqlDbType.Int).Value = -1;
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
                    cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = dedId;
                    cmd.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = chalId;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Same linking steps as the other link methods, reading FORM16A27 and resolving IDs from
        /// form27Deductions and form27Challans.
        /// </summary>
        private void SaveDeductionChallanLinkForm27(SqlCommand cmd)
        {
            DataTable dedChalLinkForm27 = GetData("SELECT CHALLANDRN,PARTPAYRECNUM,DEDUCTEERECNO,QUARTER,QUARTERC FROM FORM16A27");
            if (dedChalLinkForm27.Rows.Count > 0)
            {
                cmd.CommandText = "USP_TDS_SaveDeductionChallanLink";
                int dedId, chalId;
                foreach (DataRow row in dedChalLinkForm27.Rows)
                {
                    // form27Deductions and form27Challans must already hold entries for every
                    // quarter and record number found in FORM16A27.
                    dedId = (form27Deductions.First(ded => (int)ded.Quarter == Convert.ToInt32(row["QUARTER"]) && ded.AccSerialNumber == Convert.ToInt32(row["DEDUCTEERECNO"]))).DeductionID;
                    chalId = (form27Challans.First(challan => (int)challan.Quarter == Convert.ToInt32(row["QUARTERC"]) && challan.AccSerialNumber == Convert.ToInt32(row["CHALLANDRN"]))).ChallanID;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@DEDCHALINKID", SqlDbType.Int).Value = -1;
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
                    cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = dedId;
                    cmd.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = chalId;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Mirrors SaveForm16AForm26 for FORM16A27. It uses form27Deductions for lookups and
        /// rebuilds form16ADetailsForm27 with the saved rows.
        /// </summary>
        private void SaveForm16AForm27(SqlCommand cmd)
        {
            form16ADetailsForm27 = new List<AccessForm16A>();
            DataTable form16ADetailsDT = GetData("SELECT DEDUCTEERECNO,QUARTER,IIF(ISNULL(TDSCERTNUM),0,TDSCERTNUM) AS TDSCERTNUMBER,REPCERTNUM,CERTDATE,CERTGIVEN FROM FORM16A27");
            if (form16ADetailsDT.Rows.Count > 0)
            {
                foreach (DataRow row in form16ADetailsDT.Rows)
                {
                    AccessForm16A form16ADetailForm27 = new AccessForm16A();
                    int quarter = Convert.ToInt32(row["QUARTER"]);
                    form16ADetailForm27.AccSerialNumber = Convert.ToInt32(row["DEDUCTEERECNO"]);
                    form16ADetailForm27.TDSCertificateNo = Convert.ToInt32(row["TDSCERTNUMBER"]);
                    form16ADetailForm27.TDSUserCertNo = Convert.ToString(row["REPCERTNUM"]);
                    form16ADetailForm27.CertificateDate = Common.ConvertToDateTime(row["CERTDATE"]);
                    form16ADetailForm27.IsCertGiven = Common.ConvertToBoolean(row["CERTGIVEN"]);
                    // Only DeductionID and SectionID are projected. ToList builds the full match
                    // list before First takes the first element.
                    var ded = form27Deductions.Where(dec => (int)dec.Quarter == quarter && dec.AccSerialNumber == form16ADetailForm27.AccSerialNumber).Select(de => new { de.DeductionID, de.SectionID }).ToList().First();
                    form16ADetailForm27.DeductionID = ded.DeductionID;
                    form16ADetailForm27.SectionID = ded.SectionID;
                    cmd.Parameters.Clear();
                    // The command text is set on every row because the command may carry another
                    // procedure name from earlier use.
                    cmd.CommandText = "USP_TDS_SaveForm16ADetails";
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
                    cmd.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = form16ADetailForm27.DeductionID;
                    cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = form16ADetailForm27.SectionID;
                    cmd.Parameters.Add("@CERTNO", SqlDbType.Int).Value = form16ADetailForm27.TDSCertificateNo;
                    cmd.Parameters.Add("@PRINTCERTNO", SqlDbType.VarChar).Value = form16ADetailForm27.TDSUserCertNo;
                    // The date parameter is added only for a real date, so the parameter count
                    // differs between rows.
                    if (form16ADetailForm27.CertificateDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@CERTDATE", SqlDbType.SmallDateTime).Value = form16ADetailForm27.CertificateDate;
                    }
                    cmd.Parameters.Add("@ISCERTGIVEN", SqlDbType.Bit).Value = form16ADetailForm27.IsCertGiven;
                    cmd.ExecuteNonQuery();
                    // The row is added to the list only after ExecuteNonQuery returns, so the list
                    // holds exactly the rows that were written.
                    form16ADetailsForm27.Add(form16ADetailForm27);
                }
            }
        }

        #endregion
    }
}
