using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using System.Transactions;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Each method runs one stored procedure on SQL Server and maps its rows into business objects
    /// for the PDF certificate layer. Column names read here must match those the procedures
    /// return.
    /// </summary>
    public class SqlPDFSigning : PDFSigningDAO
    {
        /// <summary>
        /// To Get the Deductor Details Which are used for the PDF Certificate Generation
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <returns>list of Deductor Details</returns>
        public override List<PDFDeductor> GetPdfDeductors(int branchID)
        {
            List<PDFDeductor> lstPdfDeductors = null;
            SqlCommand comm = new SqlCommand();
            comm.CommandType = CommandType.StoredProcedure;
            comm.CommandText = "USP_TDS_GetPDFDeductor"; // Name of the Stored procedure used for Fetching the data from the Database
            comm.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = (int)branchID;
            DbDataReader dr = DB.GetDataReader(comm);
            lstPdfDeductors = GetPdfDeductorsFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            comm.Dispose();
            return lstPdfDeductors;
        }

        /// <summary>
        /// To Get the Form16A Details Which are used for the PDF Certificate Generation
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="formID">Registered TDS Form Which user Selected</param>
        /// <param name="quarter">Quarter</param>
        /// <param name="fromDate">Date Range From</param>
        /// <param name="toDate">Date range To</param>
        /// <param name="sectionID">Section Id</param>
        /// <param name="bankChallanNo">Bank ChallanNo</param>
        /// <param name="deducteeID">Deductee ID</param>
        /// <param name="tdsCertNo">TDS Payment Certificate No.</param>
        /// <returns>List of Form16ADetails</returns>
        public override List<PDFDeduction> GetForm16APdfDeduction(int branchID, int formID, int quarter, DateTime fromDate, DateTime toDate, int sectionID, string bankChallanNo, int deducteeID, string tdsCertNo)
        {
            List<PDFDeduction> lstpdfDeducton = null;
            SqlCommand comm = new SqlCommand();
            comm.CommandType = CommandType.StoredProcedure;
            comm.CommandText = "USP_TDS_GetForm16ADetailsForPDF"; // Name of the Stored procedure used for Fetching the data from the Database
            comm.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = (int)branchID;
            comm.Parameters.Add("@FORMID", SqlDbType.Int).Value = (int)formID;
            // Only quarters 1 to 4 are sent. For any other value the @QUARTER parameter is left
            // out, so the procedure falls back to its own default for it, which in effect means no
            // quarter filter.
            switch ((int)quarter)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    comm.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = (int)quarter;
                    break;
            }

            // A date equal to Common.DefaultDate means "not chosen", so the parameter is left out
            // rather than sent. SmallDateTime only holds dates from 1900-01-01 to 2079-06-06, so a
            // date outside that range fails when the command runs.
            if (fromDate != Common.DefaultDate)
                comm.Parameters.Add("@FROMDATE", SqlDbType.SmallDateTime).Value = fromDate;

            if (toDate != Common.DefaultDate)
                comm.Parameters.Add("@TODATE", SqlDbType.SmallDateTime).Value = toDate;

            // Zero or a negative section ID means no section filter, so @SECTIONID is not sent.
            if (sectionID > 0)
                comm.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = sectionID;

            // Only a non-empty challan number is sent. An empty string leaves the procedure's
            // default in force.
            if (bankChallanNo != "")
                comm.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = bankChallanNo;

            // A deductee ID of zero or less means all deductees, so @DEDUCTEEID is not sent.
            if (deducteeID > 0)
                comm.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = deducteeID;

            // An empty certificate number leaves @TDSCERTIFICATNO out, so the filter does not
            // apply.
            if (tdsCertNo != "")
                comm.Parameters.Add("@TDSCERTIFICATNO", SqlDbType.VarChar).Value = tdsCertNo;

            DbDataReader dr = DB.GetDataReader(comm);
            lstpdfDeducton = GetPdfForm16AListFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            comm.Dispose();
            comm.Dispose();
            return lstpdfDeducton;
        }

        /// <summary>
        /// To Get the AcknowledgementDetalils Which are used for the PDF Certificate Generation
        /// </summary>
        /// <param name="branchID">BRANCH ID</param>
        /// <param name="formID">Registered TDS Form id</param>
        /// <returns>List of Acknowledgement's</returns>
        public override List<Acknowledgement> GetPdfAcknowlegementDetails(int branchID, short formID)
        {
            List<Acknowledgement> lstForm27Ack = null;
            SqlCommand comm = new SqlCommand();
            comm.CommandType = CommandType.StoredProcedure;
            comm.CommandText = "USP_TDS_GetAcknowlegementDetailForPDF"; // Name of the Stored procedure used for Fetching the data from the Database
            comm.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = (int)branchID;
            // formID is already a short and goes out as SmallInt, matching the procedure's
            // parameter type.
            comm.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = (short)formID;
            DbDataReader dr = DB.GetDataReader(comm);
            lstForm27Ack = GetPdfAcknowledgementsFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            comm.Dispose();
            return lstForm27Ack;
        }

        /// <summary>
        /// To Get the Form16Details Which are used for the PDF Certificate Generation
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="financialYear">Selected financialYear</param>
        /// <param name="DeducteeID">Deductee ID</param>
        /// <returns>List of Form16Details</returns>
        public override List<PDFDeduction> GetForm16PdfDeduction(int branchID, int financialYear, string DeducteeID)
        {
            List<PDFDeduction> lstpdfDeducton = null;
            SqlCommand comm = new SqlCommand();
            comm.CommandType = CommandType.StoredProcedure;
            comm.CommandText = "USP_TDS_GetForm16DetailsForPDF"; // Name of the Stored procedure used for Fetching the data from the Database
            comm.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = (int)branchID;
            comm.Parameters.Add("@FINANCIALYEAR", SqlDbType.Int).Value = (int)financialYear;
            // An empty deductee ID leaves @DEDUCTEEID out. Here the ID is sent as a string, unlike
            // the int used for Form 16A.
            if (DeducteeID != "")
                comm.Parameters.Add("@DEDUCTEEID", SqlDbType.VarChar).Value = DeducteeID;

            DbDataReader dr = DB.GetDataReader(comm);
            // This reuses the Form 16A row mapper. USP_TDS_GetForm16DetailsForPDF must therefore
            // return every column that GetPdfForm16AListFromReader reads, or the mapping throws.
            lstpdfDeducton = GetPdfForm16AListFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            comm.Dispose();
            comm.Dispose();
            return lstpdfDeducton;
        }

        /// <summary>
        /// To Get the DeducteeSalary Which are used for the PDF Certificate Generation
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <returns>List of DeducteeSalary</returns>
        public override List<SalaryDetails> GetForm16PdfSalaryDetail(int branchID)
        {
            List<SalaryDetails> lstDeducteeSalary = null;
            SqlCommand comm = new SqlCommand();
            comm.CommandType = CommandType.StoredProcedure;
            comm.CommandText = "USP_TDS_GetSalaryDetailForPDF"; // Name of the Stored procedure used for Fetching the data from the Database
            comm.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = (int)branchID;
            DbDataReader dr = DB.GetDataReader(comm);
            lstDeducteeSalary = GetPdfSalaryDetailsFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            comm.Dispose();
            return lstDeducteeSalary;
        }

        /// <summary>
        /// To Get the GetAllPDFEmployeeDetails Which are used for the PDF Certificate Generation
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="comIDs">COM IDs</param>
        /// <returns>List of Employee Details</returns>
        public override List<Employee> GetAllPDFEmployeeDetails(int branchID, string comIDs)
        {
            using (DbCommand cm = new SqlCommand("USP_TDS_GetAllPDFEmployeeDetails")) // Name of the Stored procedure used for Fetching the data from the Database
            {
                cm.CommandType = CommandType.StoredProcedure;
                // new SqlParameter(name, value) infers the SQL type from the CLR value: int
                // becomes Int and string becomes NVarChar.
                cm.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                // comIDs is passed through as one string. Splitting it into individual COM IDs is
                // left to the procedure.
                cm.Parameters.Add(new SqlParameter("@COMIDS", comIDs));

                using (DbDataReader dr = DB.GetDataReader(cm))
                {
                List<Employee> pdfEmpDetails = new List<Employee>();

                // With no matching rows the loop never runs and an empty list is returned, never
                // null.
                while (dr.Read())
                {
                    pdfEmpDetails.Add(new Employee
                    {
                        COMID = Convert.ToInt32(dr["COMID"]),
                        DeducteeName = dr["NAME"].ToString(),
                        SeniorCitizen = Convert.ToInt16(dr["ISSENIORCITIZEN"]),
                        Address1 = dr["ADDRESS1"].ToString(),
                        Address2 = dr["ADDRESS2"].ToString(),
                        Address3 = dr["ADDRESS3"].ToString(),
                        Address4 = dr["ADDRESS4"].ToString(),
                        Address5 = dr["ADDRESS5"].ToString(),
                        Designation = dr["DESIGNATION"].ToString(),
                        PAN = dr["PAN"].ToString(),
                        EmploymentFrom = Convert.ToDateTime(dr["EMPLOYMENTFROM"]),
                        EmploymentTo = Convert.ToDateTime(dr["EMPLOYMENTTO"]),
                        AccountNo = dr["PRINTCERTIFICATENO"].ToString(),
                        ReferenceNumber = dr["REFERENCENO"].ToString()

                    });
                }
                // Returning inside the using block disposes the command only after the list has
                // been fully built.
                return pdfEmpDetails;
                }
            }
        }

        /// <summary>
        /// To Get the GetAllPDFDeductions Which are used for the PDF Certificate Generation
        /// </summary>
        /// <param name="comIDs">COM IDs</param>
        /// <returns>List of Deductions</returns>
        public override List<Deduction> GetAllPDFDeductions(string comIDs)
        {
            using (DbCommand cm = new SqlCommand("USP_TDS_GetAllPDFDeductions")) // Name of the Stored procedure used for Fetching the data from the Database
            {
                cm.CommandType = CommandType.StoredProcedure;
                cm.Parameters.Add(new SqlParameter("@COMIDS", comIDs));
                using (DbDataReader dr = DB.GetDataReader(cm))
                {
                List<Deduction> lstAllPDFDeductions = new List<Deduction>();

                while (dr.Read())
                {
                    lstAllPDFDeductions.Add(new Deduction
                    {
                        COMID = Convert.ToInt32(dr["COMID"]),
                        PaymentMade = Convert.ToDouble(dr["PAYMENTMADE"]),
                        TaxDeducted = Convert.ToDouble(dr["TOTALDEDUCTED"]),
                        Quarter = (Jalsano.Framework.Quarter)Convert.ToInt32(dr["QUARTER"])
                    });
                }
                return lstAllPDFDeductions;
                }
            }
        }

        /// <summary>
        /// To Get the GetAllPDFChallans Which are used for the PDF Certificate Generation
        /// </summary>
        /// <param name="comIDs">COM IDs</param>
        /// <returns>List of Challans</returns>
        public override List<Challan> GetAllPDFChallans(string comIDs)
        {
            using (DbCommand cm = new SqlCommand("USP_TDS_GetAllPDFChallans")) // Name of the Stored procedure used for Fetching the data from the Database
            {
                cm.CommandType = CommandType.StoredProcedure;
                cm.Parameters.Add(new SqlParameter("@COMIDS", comIDs));
                using (DbDataReader dr = DB.GetDataReader(cm))
                {
                List<Challan> lstAllPDFChallans = new List<Challan>();

                while (dr.Read())
                {
                    lstAllPDFChallans.Add(new Challan
                    {
                        COMID = Convert.ToInt32(dr["COMID"]),
                        SectionName = dr["SECTIONNAME"].ToString(),
                        ModeOfPayment = (Jalsano.Framework.ModeOfPayment)Convert.ToInt32(dr["MODEOFPAYMENT"]),
                        ChallanPaidDate = Common.ConvertToDateTime(dr["CHALLANPAIDDATE"]),
                        BankBSRCode = dr["BSRCODE"].ToString(),
                        TotalChallanAmount = Convert.ToDouble(dr["CHALLANTOTAL"]),
                        BankChallanNumber = dr["CHALLANNUMBER"].ToString(),
                        Quarter = (Quarter)Convert.ToInt32(dr["QUARTER"]),
                        BranchName = dr["TAN"].ToString()
                    });
                }
                return lstAllPDFChallans;
                }
            }
        }

        /// <summary>
        /// Loads the per-COMID salary heads with their net amounts for the certificates of the
        /// given COM IDs.
        /// </summary>
        public override List<Allowance> GetPDFSalaryHeads(string comIDs)
        {
            using (DbCommand cm = new SqlCommand("USP_TDS_GetPDFSalaryHeads")) // Name of the Stored procedure used for Fetching the data from the Database
            {
                cm.CommandType = CommandType.StoredProcedure;
                cm.Parameters.Add(new SqlParameter("@COMIDS", comIDs));
                using (DbDataReader dr = DB.GetDataReader(cm))
                {
                List<Allowance> lstPDFSalaryHeads = new List<Allowance>();

                while (dr.Read())
                {
                    lstPDFSalaryHeads.Add(new Allowance
                    {
                        COMID = Convert.ToInt32(dr["COMID"]),
                        SalaryHead = dr["SALARYNAME"].ToString(),
                        NetAmt = Convert.ToDouble(dr["NETAMT"])
                    });
                }
                return lstPDFSalaryHeads;
                }
            }
        }

        /// <summary>
        /// To Get the GetAllPDFSalaryDetails Which are used for the PDF Certificate Generation
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="comIDs">COM IDs</param>
        /// <returns>List of Salary Details</returns>
        public override List<SalaryDetails> GetAllPDFSalaryDetails(int branchID, string comIDs)
        {
            List<SalaryDetails> lstDeducteeSalary = null;
            SqlCommand comm = new SqlCommand();
            comm.CommandType = CommandType.StoredProcedure;
            // This shares GetPdfSalaryDetailsFromReader with GetForm16PdfSalaryDetail, so both
            // procedures must return the same column set.
            comm.CommandText = "USP_TDS_GetAllPDFSalaryDetails";
            comm.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            comm.Parameters.Add(new SqlParameter("@COMIDS", comIDs));
            DbDataReader dr = DB.GetDataReader(comm);
            lstDeducteeSalary = GetPdfSalaryDetailsFromReader(dr);
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            comm.Dispose();
            return lstDeducteeSalary;
        }

        /// <summary>
        /// To Get the GetPDFIncludeUS10Heads Which are used for the PDF Certificate Generation
        /// </summary>
        /// <param name="comIDs">COM IDs</param>
        /// <param name="branchID">Branch ID</param>
        /// <returns>List of Allowances</returns>
        public override List<Allowance> GetPDFIncludeUS10Heads(string comIDs, int branchID)
        {
            using (DbCommand cm = new SqlCommand("USP_TDS_GetPDFIncludeUS10Heads")) // Name of the Stored procedure used for Fetching the data from the Database
            {
                cm.CommandType = CommandType.StoredProcedure;
                // Parameters are added by name, so their order here does not have to follow the
                // procedure's declaration order.
                cm.Parameters.Add(new SqlParameter("@COMIDS", comIDs));
                cm.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                using (DbDataReader dr = DB.GetDataReader(cm))
                {
                List<Allowance> lstPDFSalaryHeads = new List<Allowance>();

                while (dr.Read())
                {
                    lstPDFSalaryHeads.Add(new Allowance
                    {
                        COMID = Convert.ToInt32(dr["COMID"]),
                        SalaryHead = dr["SALARYNAME"].ToString(),
                        SalaryAbbrevation = dr["ABBREVATION"].ToString(),
                        ExemptAmount = Convert.ToDouble(dr["EXEMPTAMT"]),
                        GrossAmount1 = Convert.ToDouble(dr["GROSSAMT"])
                    });
                }
                return lstPDFSalaryHeads;
                }
            }
        }

        /// <summary>
        /// To Get the Get80CPDFDetails Which are used for the PDF Certificate Generation
        /// </summary>
        /// <param name="branchID">Branch ID</param>
        /// <param name="comIDs">COM IDs</param>
        /// <returns>List of 80C Details</returns>
        public override List<CVIA80C> Get80CPDFDetails(int branchID, string comIDs)
        {
            using (DbCommand cm = new SqlCommand("USP_TDS_Get80CPDFDetails")) // Name of the Stored procedure used for Fetching the data from the Database
            {
                cm.CommandType = CommandType.StoredProcedure;
                cm.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                cm.Parameters.Add(new SqlParameter("@COMIDS", comIDs));
                using (DbDataReader dr = DB.GetDataReader(cm))
                {
                List<CVIA80C> lst80CPDFDetails = new List<CVIA80C>();

                while (dr.Read())
                {
                    lst80CPDFDetails.Add(new CVIA80C
                    {
                        COMID = Convert.ToInt32(dr["COMID"]),
                        CVIA80CDESC = dr["C80CDESC"].ToString(),
                        GrossAmount = Common.ConvertToDouble(dr["GROSS"]),
                        QualifyingAmount = Common.ConvertToDouble(dr["QUALIFYING"])
                    });
                }
                return lst80CPDFDetails;
                }
            }
        }

        /// <summary>
        /// To Get the GetPDFTaxablePerquisites Which are used for the PDF Certificate Generation
        /// </summary>
        /// <param name="comIDs">COM IDs</param>
        /// <returns>List of Taxable Perquisites</returns>
        public override List<TaxablePerquisite> GetPDFTaxablePerquisites(string comIDs)
        {
            using (DbCommand cm = new SqlCommand("USP_TDS_GetPDFTaxablePerquisites")) // Name of the Stored procedure used for Fetching the data from the Database
            {
                cm.CommandType = CommandType.StoredProcedure;
                cm.Parameters.Add(new SqlParameter("@COMIDS", comIDs));
                using (DbDataReader dr = DB.GetDataReader(cm))
                {
                List<TaxablePerquisite> lstTaxablePerquisites = new List<TaxablePerquisite>();

                while (dr.Read())
                {
                    lstTaxablePerquisites.Add(new TaxablePerquisite
                    {
                        COMID = Convert.ToInt32(dr["COMID"]),
                        PerkID = Convert.ToInt32(dr["PERKID"]),
                        GrossAmount = Common.ConvertToDouble(dr["GROSSAMT"]),
                        ExemptAmount = Common.ConvertToDouble(dr["EXEMPTAMT"]),
                        TaxableAmount = Common.ConvertToDouble(dr["TAXABLEAMT"])
                    });
                }
                return lstTaxablePerquisites;
                }
            }
        }

        /// <summary>
        /// Same mapping as GetPDFTaxablePerquisites but with no COM ID filter. It returns whatever
        /// rows the procedure yields for all COMIDs.
        /// </summary>
        public override List<TaxablePerquisite> GetPDFTaxablePerquisitesData()
        {
            using (DbCommand cm = new SqlCommand("USP_TDS_GetPDFTaxablePerquisitesData")) // Name of the Stored procedure used for Fetching the data from the Database
            {
                cm.CommandType = CommandType.StoredProcedure;
                // No parameters are added. The procedure is called with its defaults only.
                using (DbDataReader dr = DB.GetDataReader(cm))
                {
                List<TaxablePerquisite> lstTaxablePerquisites = new List<TaxablePerquisite>();

                // Each row becomes one perquisite entry. A COMID with several PERKIDs yields
                // several entries, and none are merged here.
                while (dr.Read())
                {
                    lstTaxablePerquisites.Add(new TaxablePerquisite
                    {
                        COMID = Convert.ToInt32(dr["COMID"]),
                        PerkID = Convert.ToInt32(dr["PERKID"]),
                        GrossAmount = Common.ConvertToDouble(dr["GROSSAMT"]),
                        ExemptAmount = Common.ConvertToDouble(dr["EXEMPTAMT"]),
                        TaxableAmount = Common.ConvertToDouble(dr["TAXABLEAMT"])
                    });
                }
                return lstTaxablePerquisites;
                }
            }
        }
    }
}
