/*
 * Reads and writes correction data for linked challans, their deductions, and employee salary
 * records, with each method calling one named stored procedure. Most methods build a command, pass
 * it to the shared DB helper to run, and turn the rows into business objects with the class's
 * reader-mapping helpers. Paged list methods come in pairs with count methods that take the same
 * filters, so a grid can show one page and the total. SaveCorrSalaryDetail and
 * CreateAllSalaryDetail open their own connection and transaction instead of going through DB's
 * execute helpers. SaveCorrSalaryDetail runs two procedures in that one transaction, and the
 * second depends on the first's result.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using Jalsano.Framework;


namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public partial class SqlCorrection : CorrectionDAO
    {
        /// <summary>
        /// Returns the linked challan for one branch, form, quarter and challan e-return ID. The
        /// result is null when the reader is null or the procedure returns no rows. Only the first
        /// row is mapped, so any extra rows are ignored.
        /// </summary>
        public override eReturnChallan GetCorrDisplayLinkedChallanDetail(int branchID, int formID, int quarter, int ChallaneReturnID)
        {
            eReturnChallan challan = null;

            DbCommand command = new SqlCommand();
            command.CommandText = "USP_TDS_GetCorrDisplayLinkedChallan";
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            command.Parameters.Add(new SqlParameter("@FORMID", formID));
            command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            command.Parameters.Add(new SqlParameter("@CHALLANERETURNID", ChallaneReturnID));

            // A DbCommand is enough here because only the base type's members are used; each value
            // goes in as a SqlParameter whose SQL type is inferred from the int argument.
            using (DbDataReader reader = DB.GetDataReader(command))
            {
                // Read() moves the reader onto the first row; GetCorrChallanDetailFromReader
                // expects to be on a row already, so the mapper is called only after this returns
                // true.
                if (reader != null && reader.Read())
                {
                    challan = GetCorrChallanDetailFromReader(reader);
                }
            }

            command.Dispose();

            return challan;
        }

        /// <summary>
        /// Returns one page of the deductions linked to a challan, with startIndex and pageSize
        /// handed to the procedure for paging. GetDisplayLinkedDeductionCount takes the same
        /// filters and gives the total for this list.
        /// </summary>
        public override List<eReturnDeductee> GetCorrDeductionDetail(int startIndex, int pageSize, int branchID, int formID, int quarter, int challanEReturnID)
        {
            List<eReturnDeductee> deductions = null;

            DbCommand command = new SqlCommand();
            command.CommandText = "USP_TDS_GetDisplayLinkedDeduction";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("@STARTINDEX", startIndex));
            command.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            command.Parameters.Add(new SqlParameter("@FORMID", formID));
            command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            command.Parameters.Add(new SqlParameter("@CHALLANERETURNID", challanEReturnID));

            using (DbDataReader reader = DB.GetDataReader(command))
            {
                // Unlike the single-row methods, this does not call Read() first; the mapper gets
                // the reader before the first row and walks the rows itself. A null reader leaves
                // the result null, not an empty list.
                if (reader != null)
                {
                    deductions = GetCorrDisplayLinkedDeductionsFromReader(reader);
                }
            }

            command.Dispose();
            return deductions;
        }

        /// <summary>
        /// Returns how many linked challans match the branch, form, quarter and section, using the
        /// scalar from the procedure.
        /// </summary>
        public override int GetDisplayLinkedChallanCount(int branchID, int formID, int quarter, int sectionID)
        {
            DbCommand command = new SqlCommand();

            command.CommandText = "USP_TDS_GetDisplayLinkedChallanCount";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            command.Parameters.Add(new SqlParameter("@FORMID", formID));
            command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            command.Parameters.Add(new SqlParameter("@SECTIONID", sectionID));

            // Convert.ToInt32 turns a null scalar into 0, but it throws InvalidCastException on
            // DBNull, so the procedure must return a number.
            return Convert.ToInt32(DB.ExecuteScalar(command));
        }

        /// <summary>
        /// Gives the total that pairs with GetCorrDeductionDetail, using the same branch, form,
        /// quarter and challan filters but no paging values.
        /// </summary>
        public override int GetDisplayLinkedDeductionCount(int branchID, int formID, int quarter, int challanEReturnID)
        {
            DbCommand command = new SqlCommand();

            command.CommandText = "USP_TDS_GetDisplayLinkedDeductionCount";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            command.Parameters.Add(new SqlParameter("@FORMID", formID));
            command.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            command.Parameters.Add(new SqlParameter("@CHALLANERETURNID", challanEReturnID));

            return Convert.ToInt32(DB.ExecuteScalar(command));
        }

        /// <summary>
        /// Returns up to count employee suggestions whose text matches prefixText for the branch,
        /// read by the base class's GetEmployeesCollection.
        /// </summary>
        public override List<string> GetCorrEmployeeAutocompleteForSalary(int branchID, string prefixText, int count)
        {
            List<string> employees = null;
            SqlCommand command = new SqlCommand();

            command.CommandText = "USP_TDS_GetCorrEmployeeAutocompleteForSalary";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            // This is declared VarChar, not NVarChar, so the prefix is sent as non-Unicode text.
            command.Parameters.Add("@PREFIXTEXT", SqlDbType.VarChar).Value = prefixText;
            command.Parameters.Add("@RECORDCOUNT", SqlDbType.Int).Value = count;

            // The reader goes to the base helper with no null check here, so that helper has to
            // cope with whatever DB.GetDataReader returns.
            using (DbDataReader reader = DB.GetDataReader(command))
            {
                employees = base.GetEmployeesCollection(reader);
            }

            return employees;
        }

        /// <summary>
        /// Returns one page of salary rows for a branch and financial year. showAll goes through as
        /// a bit flag, and the name filter is optional.
        /// </summary>
        public override List<eReturnSalaryDetail> GetCorrSalaryDetails(int startRow, int pageSize, int branchID, string name, int finYear, bool showAll)
        {
            List<eReturnSalaryDetail> salaryDetails = null;
            SqlCommand command = new SqlCommand();

            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetCorrSalaryDetails";
            command.Parameters.Add("@STARTROW", SqlDbType.Int).Value = startRow;
            command.Parameters.Add("@PAGESIZE", SqlDbType.Int).Value = pageSize;
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FINYEAR", SqlDbType.Int).Value = finYear;
            command.Parameters.Add("@SHOWALL", SqlDbType.Bit).Value = showAll;

            // @NAME is added only when the trimmed name has text. For example, "   " means the
            // procedure is called without @NAME, while " abc " is sent with its spaces kept,
            // because only the test trims. A null name throws NullReferenceException at Trim().
            if (name.Trim().Length > 0)
                command.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;

            using (DbDataReader reader = DB.GetDataReader(command))
            {
                salaryDetails = GetSalaryDetailsFromReader(reader);
            }

            command.Dispose();

            return salaryDetails;
        }

        /// <summary>
        /// Total that goes with GetCorrSalaryDetails. It takes the branch, optional name and
        /// showAll flag, but no paging values and no financial year.
        /// </summary>
        public override int GetCorrSalaryDetailsCount(int branchID, string name, bool showAll)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetCorrSalaryDetailsCount";
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            // The same rule as the list method applies: @NAME is left off when the trimmed name is
            // empty, and a null name throws.
            if (name.Trim().Length > 0)
                command.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            command.Parameters.Add("@SHOWALL", SqlDbType.Bit).Value = showAll;

            return Convert.ToInt32(DB.ExecuteScalar(command));
        }



        /// <summary>
        /// Returns one page of salary rows built from the pending correction edits. updateItems and
        /// deleteItems are sent as plain VarChar text, and the procedure is left to parse them.
        /// Unlike GetCorrSalaryDetails, name and pan are always added, even when empty.
        /// </summary>
        public override List<eReturnSalaryDetail> GetUpdatedCorrSalaryDetails(int startRow, int pageSize, int branchID, string updateItems, string deleteItems, string name, string pan)
        {
            List<eReturnSalaryDetail> salaryDetails = null;
            SqlCommand command = new SqlCommand();

            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetUpdatedCorrSalaryDetails";
            command.Parameters.Add("@STARTROW", SqlDbType.Int).Value = startRow;
            command.Parameters.Add("@PAGESIZE", SqlDbType.Int).Value = pageSize;
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            // A null string here leaves the SqlParameter Value null, which SqlClient treats as a
            // value that was not supplied. The procedure then uses its own default for the
            // parameter, or fails if it has none.
            command.Parameters.Add("@UPDATEITEMS", SqlDbType.VarChar).Value = updateItems;
            command.Parameters.Add("@DELETEITEMS", SqlDbType.VarChar).Value = deleteItems;
            command.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            command.Parameters.Add("@PAN", SqlDbType.VarChar).Value = pan;

            using (DbDataReader reader = DB.GetDataReader(command))
            {
                salaryDetails = GetSalaryDetailsFromReader(reader);
            }

            command.Dispose();

            return salaryDetails;
        }

        /// <summary>
        /// Total that goes with GetUpdatedCorrSalaryDetails, with the same update, delete, name and
        /// PAN filters and no paging.
        /// </summary>
        public override int GetUpdatedCorrSalaryDetailsCount(int branchID, string updateItems, string deleteItems, string name, string pan)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetUpdatedCorrSalaryDetailsCount";
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@UPDATEITEMS", SqlDbType.VarChar).Value = updateItems;
            command.Parameters.Add("@DELETEITEMS", SqlDbType.VarChar).Value = deleteItems;
            command.Parameters.Add("@NAME", SqlDbType.VarChar).Value = name;
            command.Parameters.Add("@PAN", SqlDbType.VarChar).Value = pan;

            return Convert.ToInt32(DB.ExecuteScalar(command));
        }

        /// <summary>
        /// Returns one corrected salary record by branch and employee serial number, or null when
        /// no row comes back. Only the first row is mapped.
        /// </summary>
        public override eReturnSalaryDetail GetUpdatedCorrSalaryDetail(int branchID, int employeeSerialNo)
        {
            eReturnSalaryDetail salaryDetail = null;
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetUpdatedCorrSalaryDetail";
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@EMPLOYEESERIALNO", SqlDbType.Int).Value = employeeSerialNo;

            using (DbDataReader reader = DB.GetDataReader(command))
            {
                if (reader != null && reader.Read())
                {
                    salaryDetail = GetSalaryDetailFromReader(reader);
                }
            }


            command.Dispose();

            return salaryDetail;
        }

        /// <summary>
        /// Returns the procedure's scalar result for the branch, converted to a string with
        /// Convert.ToString.
        /// </summary>
        public override string GetUpdatedSalarySerialNo(int branchID)
        {
            SqlCommand command = new SqlCommand();
            command.CommandText = "USP_TDS_GetUpdatedCorrSalarySerialNo";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;

            return Convert.ToString(DB.ExecuteScalar(command));
        }

        /// <summary>
        /// Saves an employee and the matching salary detail as one unit: both procedures run on the
        /// same connection and transaction. It returns true after commit. It returns false after
        /// rollback for any exception in either call, and the exception itself is not passed on.
        /// </summary>
        public override bool SaveCorrSalaryDetail(eReturnSalaryDetail salaryDetail)
        {
            // The connection comes from DB.Connection and is opened, closed and disposed here.
            // Commands in this method must therefore set Connection and Transaction themselves
            // instead of going through DB's execute helpers.
            SqlConnection connection = DB.Connection as SqlConnection;
            connection.Open();
            SqlTransaction transaction = connection.BeginTransaction();

            try
            {
                SqlCommand command = new SqlCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.Connection = connection;
                command.Transaction = transaction;

                int deductorSerialNo = 0;
                // One command object is reused for both procedures, so its parameter list is
                // cleared before each set is added. Otherwise the second call would also carry the
                // first call's parameters.
                command.Parameters.Clear();
                command.CommandText = "USP_TDS_SaveCorrEmployee";

                command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = salaryDetail.BranchID;
                // Form and quarter are fixed to Form24 and Quarter4 for every salary save,
                // whatever the record holds. @ISSALARY is always true.
                command.Parameters.Add("@FORMID", SqlDbType.Int).Value = (int)FormType.Form24;
                command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (int)Quarter.Quarter4;
                command.Parameters.Add("@DEDUCTEESERIALNO", SqlDbType.Int).Value = salaryDetail.EmployeeSerialNo;
                command.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = salaryDetail.DeducteeID;
                command.Parameters.Add("@NAME", SqlDbType.VarChar).Value = salaryDetail.EmployeeName;
                command.Parameters.Add("@PAN", SqlDbType.VarChar).Value = salaryDetail.EmployeePAN;
                command.Parameters.Add("@GENDER", SqlDbType.Int).Value = Common.ConvertToInt(salaryDetail.EmployeeGender);
                command.Parameters.Add("@SENIORCITIZEN", SqlDbType.Int).Value = salaryDetail.IsSeniorCitizen;
                command.Parameters.Add("@ISSALARY", SqlDbType.Bit).Value = true;

                // The first procedure's scalar result, turned into an int by Common.ConvertToInt,
                // is the serial number that links the salary row to the employee. The second call
                // uses this number, not salaryDetail.EmployeeSerialNo.
                deductorSerialNo = Common.ConvertToInt(command.ExecuteScalar());
                command.Parameters.Clear();
                command.CommandText = "USP_TDS_SaveCorrSalaryDetail";


                command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = salaryDetail.BranchID;
                command.Parameters.Add("@DEDUCTEESERIALNO", SqlDbType.Int).Value = deductorSerialNo;
                command.Parameters.Add("@GROSSSALARY", SqlDbType.Decimal).Value = salaryDetail.GrossSalary;
                command.Parameters.Add("@ET", SqlDbType.Decimal).Value = salaryDetail.ET;
                command.Parameters.Add("@PT", SqlDbType.Decimal).Value = salaryDetail.PT;
                command.Parameters.Add("@DEDUCTIONUS16", SqlDbType.Decimal).Value = salaryDetail.TotalDeductionSection16;
                command.Parameters.Add("@INCOMEFROMSALARIES", SqlDbType.Decimal).Value = salaryDetail.IncomeFromSalary;
                command.Parameters.Add("@OTHERINCOME", SqlDbType.Decimal).Value = salaryDetail.OtherIncome;
                command.Parameters.Add("@GROSSTOTALINCOME", SqlDbType.Decimal).Value = salaryDetail.GrossTotalIncome;
                command.Parameters.Add("@VIA80CCE", SqlDbType.Decimal).Value = salaryDetail.VIA80CCE;
                command.Parameters.Add("@VIA80CCF", SqlDbType.Decimal).Value = salaryDetail.VIA80CCF;
                command.Parameters.Add("@VIA80CCG", SqlDbType.Decimal).Value = salaryDetail.VIA80CCG;
                command.Parameters.Add("@VIAOTHERS", SqlDbType.Decimal).Value = salaryDetail.VIA80OTHERS;
                command.Parameters.Add("@TOTALDEDUNDERCHAPTERVIA", SqlDbType.Decimal).Value = salaryDetail.TotalDeductionVIA;
                command.Parameters.Add("@TOTALTAXABLEINCOME", SqlDbType.Decimal).Value = salaryDetail.TotalTaxableIncome;
                command.Parameters.Add("@TAXONTOTALINCOME", SqlDbType.Decimal).Value = salaryDetail.IncomeTaxOnTotalAmount;
                command.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = salaryDetail.Surcharge;
                command.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = salaryDetail.EducationCess;
                command.Parameters.Add("@RELIEFUS89", SqlDbType.Decimal).Value = salaryDetail.TotalUS89Relief;
                command.Parameters.Add("@NETTAXPAYABLE", SqlDbType.Decimal).Value = salaryDetail.NetIncomeTaxPayable;
                command.Parameters.Add("@TOTALTDS", SqlDbType.Decimal).Value = salaryDetail.TotalTDS;
                command.Parameters.Add("@TAXPAYABLE", SqlDbType.Decimal).Value = salaryDetail.ShortFall;
                // Convert.ToInt16 throws when the status value is outside the short range, for
                // example 40000. That exception lands in the catch, and the whole save is rolled
                // back.
                command.Parameters.Add("@CORRECTIONSTATUS", SqlDbType.SmallInt).Value = Convert.ToInt16(salaryDetail.CorrectionStatus);
                command.Parameters.Add("@CURRENTTAXABLEINCOME", SqlDbType.Decimal).Value = salaryDetail.CurrentTaxableIncome;
                command.Parameters.Add("@PREVTAXABLEINCOME", SqlDbType.Decimal).Value = salaryDetail.PrevTaxableIncome;
                command.Parameters.Add("@CURRENTTDS", SqlDbType.Decimal).Value = salaryDetail.CurrentTDS;
                command.Parameters.Add("@PREVTDS", SqlDbType.Decimal).Value = salaryDetail.PrevTDS;
                command.Parameters.Add("@ISTDSATHIGHERRATE", SqlDbType.Bit).Value = salaryDetail.IsTDSAtHigherRate;
                command.Parameters.Add("@SALARYGROSS", SqlDbType.Decimal).Value = salaryDetail.SALARYGROSS;
                command.Parameters.Add("@VALOFPERQ", SqlDbType.Decimal).Value = salaryDetail.VALOFPERQ;
                command.Parameters.Add("@PROFITSALARY", SqlDbType.Decimal).Value = salaryDetail.PROFITSALARY;
                command.Parameters.Add("@S10LTA", SqlDbType.Decimal).Value = salaryDetail.S10LTA;
                command.Parameters.Add("@S10GRATUITY", SqlDbType.Decimal).Value = salaryDetail.S10GRATUITY;
                command.Parameters.Add("@S10PENSION", SqlDbType.Decimal).Value = salaryDetail.S10PENSION;
                command.Parameters.Add("@S10LSE", SqlDbType.Decimal).Value = salaryDetail.S10LSE;
                command.Parameters.Add("@S10HRA", SqlDbType.Decimal).Value = salaryDetail.S10HRA;
                command.Parameters.Add("@S10OTH", SqlDbType.Decimal).Value = salaryDetail.S10OTHER;
                command.Parameters.Add("@OTHINCSRC", SqlDbType.Decimal).Value = salaryDetail.OTHINCSRC;
                command.Parameters.Add("@CREDIT87A", SqlDbType.Decimal).Value = salaryDetail.CREDIT87A;
                command.Parameters.Add("@STDDED", SqlDbType.Decimal).Value = salaryDetail.STDDED;
                command.Parameters.Add("@VIA80C", SqlDbType.Decimal).Value = salaryDetail.VIA80C;
                command.Parameters.Add("@VIA80CCC", SqlDbType.Decimal).Value = salaryDetail.VIA80CCC;
                command.Parameters.Add("@VIA80CCD_1", SqlDbType.Decimal).Value = salaryDetail.VIA80CCD_1;
                command.Parameters.Add("@VIA80CCD_1B", SqlDbType.Decimal).Value = salaryDetail.VIA80CCD_1B;
                command.Parameters.Add("@VIA80CCD_2", SqlDbType.Decimal).Value = salaryDetail.VIA80CCD_2;
                command.Parameters.Add("@VIA80D", SqlDbType.Decimal).Value = salaryDetail.VIA80D;
                command.Parameters.Add("@VIA80E", SqlDbType.Decimal).Value = salaryDetail.VIA80E;
                command.Parameters.Add("@VIA80G", SqlDbType.Decimal).Value = salaryDetail.VIA80G;
                command.Parameters.Add("@VIA80TTA", SqlDbType.Decimal).Value = salaryDetail.VIA80TTA;
                
                // When MoreDetails is null or empty, none of the PAN, name, superannuation or date
                // parameters below are added, and only the fixed salary parameters are sent.
                if(salaryDetail.MoreDetails != null)
                foreach (MoreDetails item in salaryDetail.MoreDetails)
                {
                    // Each empty string becomes null before it is assigned. A null Value is
                    // treated by SqlClient as a parameter given no value, so the procedure's
                    // default applies instead of an empty string being stored.
                    command.Parameters.Add("@PANLL1", SqlDbType.VarChar).Value = (item.PANLL1 == "" ? null : item.PANLL1);
                    command.Parameters.Add("@NAMELL1", SqlDbType.VarChar).Value = (item.NameLL1 == "" ? null : item.NameLL1);
                    command.Parameters.Add("@PANLL2", SqlDbType.VarChar).Value = (item.PANLL2 == "" ? null : item.PANLL2);
                    command.Parameters.Add("@NAMELL2", SqlDbType.VarChar).Value = (item.NameLL2 == "" ? null : item.NameLL2);
                    command.Parameters.Add("@PANLL3", SqlDbType.VarChar).Value = (item.PANLL3 == "" ? null : item.PANLL3);
                    command.Parameters.Add("@NAMELL3", SqlDbType.VarChar).Value = (item.NameLL3 == "" ? null : item.NameLL3);
                    command.Parameters.Add("@PANLL4", SqlDbType.VarChar).Value = (item.PANLL4 == "" ? null : item.PANLL4);
                    command.Parameters.Add("@NAMELL4", SqlDbType.VarChar).Value = (item.NameLL4 == "" ? null : item.NameLL4);
                    command.Parameters.Add("@PANLEND1", SqlDbType.VarChar).Value = (item.PANLend1 == "" ? null : item.PANLend1);
                    command.Parameters.Add("@NAMELEND1", SqlDbType.VarChar).Value = (item.NameLend1 == "" ? null : item.NameLend1);
                    command.Parameters.Add("@PANLEND2", SqlDbType.VarChar).Value = (item.PANLend2 == "" ? null : item.PANLend2);
                    command.Parameters.Add("@NAMELEND2", SqlDbType.VarChar).Value = (item.NameLend2 == "" ? null : item.NameLend2);
                    command.Parameters.Add("@PANLEND3", SqlDbType.VarChar).Value = (item.PANLend3 == "" ? null : item.PANLend3);
                    command.Parameters.Add("@NAMELEND3", SqlDbType.VarChar).Value = (item.NameLend3 == "" ? null : item.NameLend3);
                    command.Parameters.Add("@PANLEND4", SqlDbType.VarChar).Value = (item.PANLend4 == "" ? null : item.PANLend4);
                    command.Parameters.Add("@NAMELEND4", SqlDbType.VarChar).Value = (item.NameLend4 == "" ? null : item.NameLend4);
                    command.Parameters.Add("@SAFNAME", SqlDbType.VarChar).Value = (item.superannuationName == "" ? null : item.superannuationName);
                    // A date equal to Common.DefaultDate leaves @SAFFROMDATE off the call
                    // altogether. The procedure gets no value for it, rather than that default
                    // date being written.
                    if (item.ContributionFrom != Common.DefaultDate)
                        command.Parameters.Add("@SAFFROMDATE", SqlDbType.SmallDateTime).Value = item.ContributionFrom;
                    if (item.ContributionTo != Common.DefaultDate)
                        command.Parameters.Add("@SAFTODATE", SqlDbType.SmallDateTime).Value = item.ContributionTo;
                    // These three decimals are always added for the first item, even when its
                    // dates were skipped.
                    command.Parameters.Add("@AMTREPAID", SqlDbType.Decimal).Value = item.ContributionRepaid;
                    command.Parameters.Add("@SAFTAXRATE", SqlDbType.Decimal).Value = item.AverageTaxRate;
                    command.Parameters.Add("@SAFTAXDEDUCTED", SqlDbType.Decimal).Value = item.TaxDeducted;
                    // The procedure takes one set of these parameters, so only the first item is sent.
                    break;
                
                }
                
                

                // ExecuteScalar runs the salary procedure and its result is not used. Success is
                // judged only by whether an exception was thrown before Commit.
                command.ExecuteScalar();

                transaction.Commit();

                return true;
            }
            catch (Exception)
            {
                // Rollback undoes the employee save as well, so a failure in the salary step
                // leaves neither record changed.
                transaction.Rollback();

                return false;
            }
            finally
            {
                // This runs after both commit and rollback, and the connection is disposed either
                // way. The transaction's own locks end when the connection closes.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }

                connection.Dispose();
            }
        }

        /// <summary>
        /// Removes a pending salary correction for a branch and employee serial number. Only the
        /// branch and serial number reach the procedure; the correctionStatus argument is not added
        /// as a parameter.
        /// </summary>
        public override bool RemoveSalaryCorrUpdatedDetail(int branchID, int employeeSerialNo, short correctionStatus)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_RemoveCorrUpdatedSalaryDetail";
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@DEDUCTEESERIALNO", SqlDbType.Int).Value = employeeSerialNo;

            // It returns true whenever ExecuteNonQuery does not throw. Any database error goes up
            // to the caller instead of becoming false as in SaveCorrSalaryDetail.
            DB.ExecuteNonQuery(command);

            return true;
        }

        /// <summary>
        /// Returns the C4 salary rows for a branch. Only the branch is a SQL parameter, and the
        /// financial year goes to the DB.GetDataReader overload instead.
        /// </summary>
        public override List<eReturnSalaryDetail> GetC4SalaryDetails(int branchID, int financialYear)
        {
            List<eReturnSalaryDetail> salaryDetails = null;
            SqlCommand command = new SqlCommand();

            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetC4SalaryDetails";
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;

            // The year is given to the DB helper, not to the command's parameters. What it does
            // with the year depends on that overload.
            using (DbDataReader reader = DB.GetDataReader(command, financialYear))
            {
                salaryDetails = GetSalaryDetailsFromReader(reader);
            }

            command.Dispose();

            return salaryDetails;
        }

        /// <summary>
        /// Works like GetC4SalaryDetails but calls the C5 procedure. It too passes the financial
        /// year to the DB helper instead of as a parameter.
        /// </summary>
        public override List<eReturnSalaryDetail> GetC5SalaryDetails(int branchID, int financialYear)
        {
            List<eReturnSalaryDetail> salaryDetails = null;
            SqlCommand command = new SqlCommand();

            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetC5SalaryDetails";
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;

            using (DbDataReader reader = DB.GetDataReader(command, financialYear))
            {
                salaryDetails = GetSalaryDetailsFromReader(reader);
            }

            command.Dispose();

            return salaryDetails;
        }

        /// <summary>
        /// Runs one procedure that creates salary records for a branch and financial year inside
        /// its own transaction. It returns false after rollback if anything throws.
        /// </summary>
        public override bool CreateAllSalaryDetail(int branchID, int finYear)
        {
            // status starts as true and only the catch sets it to false, so the value after
            // finally tells whether the commit was reached.
            bool status = true;

            SqlConnection connection = DB.Connection as SqlConnection;
            connection.Open();
            SqlTransaction transaction = connection.BeginTransaction();
            try
            {
                SqlCommand command = new SqlCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.Connection = connection;
                command.Transaction = transaction;

                // Clearing a new command's parameters has no effect here, because the list is
                // already empty when the command is created.
                command.Parameters.Clear();
                command.CommandText = "USP_TDS_CreateAllExistingSalary";
                command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
                command.Parameters.Add("@FINYEAR", SqlDbType.Int).Value = finYear;

                // The row count from ExecuteNonQuery is not checked. Even if the procedure changes
                // no rows, the method still commits and returns true.
                command.ExecuteNonQuery();

                transaction.Commit();
            }
            catch (Exception)
            {
                status = false;
                transaction.Rollback();
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
                // The connection is closed if open and then disposed, whether the procedure
                // succeeded or was rolled back.
                connection.Dispose();
            }

            return status;
        }

        /// <summary>
        /// Returns the correction summary for a branch, form and quarter. formID and quarter are
        /// sent as SmallInt to match their short types.
        /// </summary>
        public override CorrectionSummary GetC1YStatement(int branchID, short formID, short quarter)
        {
            CorrectionSummary summary = null;

            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "USP_TDS_GetC1YStatement";
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;

            using (DbDataReader reader = DB.GetDataReader(command))
            {
                // Only the first row is mapped, and summary stays null when the reader is null or
                // returns no rows.
                if (reader != null && reader.Read())
                    summary = GetCorrectionSummaryFromReader(reader);
            }

            command.Dispose();

            return summary;
        }


    }
}
