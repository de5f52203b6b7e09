/*
 * Copies master records from an Access database, read over OLE DB, into SQL Server through stored
 * procedures run on a SqlCommand the caller supplies. The constructor fixes the connection string
 * from the file path, CheckFinYear reads the file's year, and DeleteAllData clears a branch's rows
 * before a new import. SaveBanks, SaveEmployees and SaveNonEmployees each read one table through
 * GetData, map every row into an Access* object whose SQL ids start at -1, and store the ids the
 * procedures return. The results are kept in list fields. The two deductee saves stamp rows with
 * the shared branchId field, which these methods read but do not set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;

namespace Jalsano.TDS.DataLayer.DataObjects.MSAccess
{
    public partial class AccessImportData
    {
        /// <summary>
        /// Built once in the constructor; being readonly, it keeps that file's path for the life of
        /// the instance.
        /// </summary>
        private readonly string _connectionString;
        /// <summary>
        /// Every employee and non-employee saved below gets this value as its branch, so it has to
        /// hold the target branch before those saves run.
        /// </summary>
        int branchId;
        /// <summary>
        /// Rebuilt on every SaveBanks call; each entry keeps the Access BANKID in AccBankID next to
        /// the SQL id returned for it.
        /// </summary>
        List<AccessBank> banks;
        /// <summary>
        /// Rebuilt on every SaveEmployees call; each entry keeps the Access EMPSERIALNO next to the
        /// SQL deductee id.
        /// </summary>
        List<AccessEmployee> employees;
        /// <summary>
        /// Rebuilt on every SaveNonEmployees call; each entry keeps the Access DEDUCTEEID next to
        /// the SQL deductee id.
        /// </summary>
        List<AccessNonEmployee> nonEmps;
        List<AccessDeduction> deductions;
        List<AccessDeduction> form26Deductions;
        List<AccessDeduction> form27Deductions;
        List<AccessChallan> form24Challans;
        List<AccessChallan> form26Challans;
        List<AccessChallan> form27Challans;
        List<AccessSalaryDetails> salaryDetails;
        List<AccessAcknowledgement> ackDetails;
        List<AccessDeductor> deductors;
        List<AccessForm16A> form16ADetails;
        List<AccessForm16A> form16ADetailsForm27;

     
        public AccessImportData(string filePath)
        {
            _connectionString = String.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Jet OLEDB:System Database=system.mdw;Jet OLEDB:Database Password=<DATABASE_PASSWORD>;", filePath);
        }
        /// <summary>
        /// Get Financial Year of Access file
        /// </summary>
        /// <returns>Access Financial Year</returns>
        public int CheckFinYear()
        {
            // Resets the deductor list to empty on every call; nothing else in this method adds to
            // it.
            deductors = new List<AccessDeductor>();
            int YearCode;
            
            // Only the first column of the first row is used, so any further FORM24BHR rows are
            // ignored.
            DataTable dt = GetData("SELECT FINANCIALYEAR FROM FORM24BHR");

            // Keeps the first four characters of the value's text. For example, a stored
            // "20122013" yields 2012. An empty table throws at Rows[0], and text shorter than four
            // characters makes Substring throw.
            YearCode = Common.ConvertToInt(dt.Rows[0][0].ToString().Substring(0,4));
            
            return YearCode;
        }

        /// <summary>
        /// Delete All data if user wants to transform new data
        /// </summary>
        /// <param name="branchID">Specify Branch ID</param>
        /// <param name="cmd">Sql Command</param>
        public void DeleteAllData(int branchID,SqlCommand cmd)
        {
            // The same command object is reused across calls, so parameters left over from an
            // earlier procedure must go before the new ones are added.
            cmd.Parameters.Clear();
            // Raises the timeout to 180 seconds from ADO.NET's 30-second default, since one call
            // removes a whole branch's data.
            cmd.CommandTimeout = 180;
            // None of these methods set CommandType, so the procedure names only run as intended
            // if the caller has set cmd to StoredProcedure.
            cmd.CommandText = "USP_TDS_DeleteAllData";
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Save All banks
        /// </summary>
        /// <param name="cmd">Sql Command</param>
        private void SaveBanks(SqlCommand cmd)
        {
            banks = new List<AccessBank>();
            // Every bank in the file is copied; there is no filter or de-duplication here.
            DataTable bankTable = GetData("SELECT BANKID,BANKNAME,BRANCHNAME,BRANCHCODE FROM BRANCHCODE");
            
            // With no rows, no procedure runs and banks stays an empty list.
            if (bankTable.Rows.Count > 0)
            {
                // Set once outside the loop because every row calls the same procedure; only the
                // parameters are cleared per row.
                cmd.CommandText = "USP_TDS_SaveBankForMSAccess";
                AccessBank accBank;
                foreach (DataRow row in bankTable.Rows)
                {
                    accBank = new AccessBank();
                    // Sent as @BANKID and then replaced by the id that ExecuteScalar returns for
                    // this row.
                    accBank.BankId = -1;
                    accBank.BankCode = Convert.ToString(row["BRANCHCODE"]);
                    accBank.BankName = Convert.ToString(row["BANKNAME"]);
                    accBank.BranchName = Convert.ToString(row["BRANCHNAME"]);
                    // Convert.ToInt32 throws if BANKID is DBNull, which stops the loop; banks
                    // already saved stay in the list.
                    accBank.AccBankID = Convert.ToInt32(row["BANKID"]);
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@BANKID", SqlDbType.Int).Value = accBank.BankId;
                    cmd.Parameters.Add("@BANKNAME", SqlDbType.VarChar).Value = accBank.BankName;
                    cmd.Parameters.Add("@BRANCHNAME", SqlDbType.VarChar).Value = accBank.BranchName;
                    cmd.Parameters.Add("@BSRCODE", SqlDbType.VarChar).Value = accBank.BankCode;
                    // ExecuteScalar gives the first column of the first result row.
                    // Convert.ToInt32 turns a null reference into 0 but throws on DBNull.
                    accBank.BankId = Convert.ToInt32(cmd.ExecuteScalar());
                    banks.Add(accBank);
                }
            }
        }

        /// <summary>
        /// Save All Employees
        /// </summary>
        /// <param name="cmd">Sql Command</param>
        private void SaveEmployees(SqlCommand cmd)
        {
            employees = new List<AccessEmployee>();
            DataTable employeeTable = GetData("SELECT EMPSERIALNO,EMPNAME,TITLE,EMPDESIGNATION,EMPLOYMENTFROM,EMPLOYMENTTO,MALE,SENIOR,EMPPAN,EMPPANREF,EMPADD1,EMPADD2,EMPADD3,EMPADD4,EMPADD5,EMPSTATE,EMPPIN,EMPREF,EMPPHONE,EMPEMAIL FROM EMPMASTER");

            // With no rows, no procedures run and employees stays empty.
            if (employeeTable.Rows.Count > 0)
            {
                AccessEmployee accEmp;
                foreach (DataRow row in employeeTable.Rows)
                {
                    accEmp = new AccessEmployee();
                    // Both ids start at -1. DeducteeID is overwritten by the first procedure's
                    // result, while EmployeeID stays -1 in the stored object.
                    accEmp.DeducteeID= -1;
                    accEmp.EmployeeID = -1;
                    accEmp.BranchID = branchId;
                    // GetSalutation's integer result is cast straight to the Salutation enum, with
                    // no range check here.
                    accEmp.Salutation = (Salutation)GetSalutation(Convert.ToString(row["TITLE"]));
                    accEmp.DeducteeName = Convert.ToString(row["EMPNAME"]);
                    accEmp.PAN = Convert.ToString(row["EMPPAN"]);
                    accEmp.PANReference = Convert.ToString(row["EMPPANREF"]);
                    accEmp.Address1 = Convert.ToString(row["EMPADD1"]);
                    accEmp.Address2 = Convert.ToString(row["EMPADD2"]);
                    accEmp.Address3 = Convert.ToString(row["EMPADD3"]);
                    accEmp.Address4 = Convert.ToString(row["EMPADD4"]);
                    accEmp.Address5 = Convert.ToString(row["EMPADD5"]);
                    // A state that converts to 0 falls back to GetDeductorState(), which is called
                    // again for every such row.
                    accEmp.StateID = Common.ConvertToInt(row["EMPSTATE"]) == 0 ? GetDeductorState() : Common.ConvertToInt(row["EMPSTATE"]);
                    accEmp.PinCode = Convert.ToString(row["EMPPIN"]);
                    accEmp.PhoneNumber = Convert.ToString(row["EMPPHONE"]);
                    accEmp.EmailAddress = Convert.ToString(row["EMPEMAIL"]);
                    accEmp.Designation = Convert.ToString(row["EMPDESIGNATION"]);
                    accEmp.EmploymentFrom = Common.ConvertToDateTime(row["EMPLOYMENTFROM"]);
                    accEmp.EmploymentTo = Common.ConvertToDateTime(row["EMPLOYMENTTO"]);
                    // Only a MALE value that converts to true gives Male; anything else, including
                    // false, gives Female.
                    accEmp.Gender = Common.ConvertToBoolean(row["MALE"]) == true ? Gender.Male : Gender.Female;
                    // Convert.ToInt16 throws if SENIOR is DBNull or out of the Int16 range.
                    accEmp.SeniorCitizen = Convert.ToInt16(row["SENIOR"]);
                    accEmp.AccSerialNumber = Common.ConvertToInt(row["EMPSERIALNO"]);
                    accEmp.ReferenceNumber = Convert.ToString(row["EMPREF"]);
                    // Two procedures run per employee, and each needs its own parameter set, so
                    // the list is cleared before each of them.
                    cmd.Parameters.Clear();

                    cmd.CommandText = "USP_TDS_SaveDeducteeDetail";
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = accEmp.BranchID;
                    cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = accEmp.DeducteeID;
                    // Always true here; SaveNonEmployees sends false for the same flag.
                    cmd.Parameters.Add("@ISDEDUCTEEANEMPLOYEE", SqlDbType.Bit).Value = true;
                    cmd.Parameters.Add("@SALUTATION", SqlDbType.TinyInt).Value = (int)accEmp.Salutation;
                    cmd.Parameters.Add("@NAME", SqlDbType.VarChar).Value = accEmp.DeducteeName;
                    cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = accEmp.PAN;
                    cmd.Parameters.Add("@PANREFERENCE", SqlDbType.VarChar).Value = accEmp.PANReference;
                    cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = accEmp.Address1;
                    cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = accEmp.Address2;
                    cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = accEmp.Address3;
                    cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = accEmp.Address4;
                    cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = accEmp.Address5;
                    cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = accEmp.StateID;
                    cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = accEmp.PinCode;
                    cmd.Parameters.Add("@PHONENO", SqlDbType.VarChar).Value = accEmp.PhoneNumber;
                    cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = accEmp.EmailAddress;
                    cmd.Parameters.Add("@REFERENCENO", SqlDbType.VarChar).Value = accEmp.ReferenceNumber;
                    // The PAN status is always sent as an empty string rather than a value from
                    // the file.
                    cmd.Parameters.Add("@PANSTATUS", SqlDbType.VarChar).Value = "";
                    // The deductee id returned here links the employee row below to this deductee
                    // through @DEDUCTEEID.
                    accEmp.DeducteeID = Convert.ToInt32(cmd.ExecuteScalar());
                    cmd.Parameters.Clear();

                    cmd.CommandText = "USP_TDS_SaveEmployeeDetail";
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = accEmp.BranchID;
                    cmd.Parameters.Add("@EMPLOYEEID", SqlDbType.Int).Value = accEmp.EmployeeID;
                    cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = accEmp.DeducteeID;
                    cmd.Parameters.Add("@DESIGNATION", SqlDbType.VarChar).Value = accEmp.Designation;
                    // SmallDateTime only covers 1900-01-01 to 2079-06-06, so a date outside that
                    // range makes the procedure call fail.
                    cmd.Parameters.Add("@EMPLOYMENTFROM", SqlDbType.SmallDateTime).Value = accEmp.EmploymentFrom;
                    cmd.Parameters.Add("@EMPLOYMENTTO", SqlDbType.SmallDateTime).Value = accEmp.EmploymentTo;
                    // The Gender enum is cast to short and sent in a Char parameter.
                    cmd.Parameters.Add("@GENDER", SqlDbType.Char).Value = (short)accEmp.Gender;
                    cmd.Parameters.Add("@ISSENIORCITIZEN", SqlDbType.Bit).Value = accEmp.SeniorCitizen;
                    cmd.Parameters.Add("@REFERENCENO", SqlDbType.VarChar).Value = accEmp.ReferenceNumber;
                    cmd.ExecuteNonQuery();
                    
                    // Added only after both procedures finish; if either throws, the exception
                    // propagates and this employee is not in the list.
                    employees.Add(accEmp);
                }

            }

        }

        /// <summary>
        /// Save all Non employees
        /// </summary>
        /// <param name="cmd">Sql Command</param>
        private void SaveNonEmployees(SqlCommand cmd)
        {
            nonEmps = new List<AccessNonEmployee>();
            DataTable nonEmpTable = GetData("SELECT DEDUCTEEID,DEDUCTEECODE,DEDUCTEENAME,DEDUCTEEPAN,DEDUCTEEPANREF,DEDUCTEEADD1,DEDUCTEEADD2,DEDUCTEEADD3,DEDUCTEEADD4,DEDUCTEEADD5,DEDUCTEESTATE,DEDUCTEEPIN,DEDUCTEEREF,DEDUCTEEPHONE,DEDUCTEEEMAIL,FORMFLAG,TITLE,TRANSPORTERYN FROM DEDUCTEEMASTER");

            // With no rows, nothing is saved and nonEmps stays empty.
            if (nonEmpTable.Rows.Count > 0)
            {
                AccessNonEmployee accNonEmp;
                foreach (DataRow row in nonEmpTable.Rows)
                {
                    accNonEmp = new AccessNonEmployee();
                    accNonEmp.DeducteeID = -1;
                    accNonEmp.NonEmployeeID = -1;
                    accNonEmp.BranchID = branchId;
                    accNonEmp.Salutation =(Salutation)GetSalutation(Convert.ToString(row["TITLE"]));
                    accNonEmp.DeducteeCode = Common.ConvertToInt(row["DEDUCTEECODE"]);
                    accNonEmp.DeducteeName = Convert.ToString(row["DEDUCTEENAME"]);
                    accNonEmp.PAN = Convert.ToString(row["DEDUCTEEPAN"]);
                    accNonEmp.PANReference = Convert.ToString(row["DEDUCTEEPANREF"]);
                    accNonEmp.Address1 = Convert.ToString(row["DEDUCTEEADD1"]);
                    accNonEmp.Address2 = Convert.ToString(row["DEDUCTEEADD2"]);
                    accNonEmp.Address3 = Convert.ToString(row["DEDUCTEEADD3"]);
                    accNonEmp.Address4 = Convert.ToString(row["DEDUCTEEADD4"]);
                    accNonEmp.Address5 = Convert.ToString(row["DEDUCTEEADD5"]);
                    // As with employees, a state that converts to 0 falls back to the deductor's
                    // state.
                    accNonEmp.StateID = Common.ConvertToInt(row["DEDUCTEESTATE"])==0 ? GetDeductorState() : Common.ConvertToInt(row["DEDUCTEESTATE"]);
                    accNonEmp.PinCode = Convert.ToString(row["DEDUCTEEPIN"]);
                    accNonEmp.ReferenceNumber = Convert.ToString(row["DEDUCTEEREF"]);
                    accNonEmp.PhoneNumber = Convert.ToString(row["DEDUCTEEPHONE"]);
                    accNonEmp.EmailAddress = Convert.ToString(row["DEDUCTEEEMAIL"]);
                    // FORMFLAG 1, 3 or 4 marks the deductee for form 26. For example, "3" sets
                    // both flags below, while "2" sets only the form 27 flag.
                    if (Convert.ToString(row["FORMFLAG"]) == "1" || Convert.ToString(row["FORMFLAG"]) == "3" || Convert.ToString(row["FORMFLAG"]) == "4")
                    {
                        accNonEmp.IsApplicable26 = true;
                    }
                    // FORMFLAG 2, 3 or 4 marks form 27. Any value other than 1 to 4 leaves both
                    // flags as the object was created.
                    if (Convert.ToString(row["FORMFLAG"]) == "2" || Convert.ToString(row["FORMFLAG"]) == "3" || Convert.ToString(row["FORMFLAG"]) == "4")
                    {
                        accNonEmp.IsApplicable27 = true;
                    }
                    accNonEmp.IsTransporter = Common.ConvertToBoolean(row["TRANSPORTERYN"]);
                    // Keeps the Access deductee id so later steps can match Access rows to the new
                    // SQL deductee.
                    accNonEmp.AccDeducteeID = Common.ConvertToInt(row["DEDUCTEEID"]);
                    cmd.Parameters.Clear();

                    // Non-employees go through a different deductee procedure than employees, and
                    // without the @PANSTATUS parameter.
                    cmd.CommandText = "USP_TDS_SaveDeducteeDetailAccess";
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchId;
                    cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = accNonEmp.DeducteeID;
                    // Declared as Int here, unlike the Bit type SaveEmployees uses for the same
                    // parameter, and given false.
                    cmd.Parameters.Add("@ISDEDUCTEEANEMPLOYEE", SqlDbType.Int).Value = false;
                    cmd.Parameters.Add("@SALUTATION", SqlDbType.TinyInt).Value = (int)accNonEmp.Salutation;
                    cmd.Parameters.Add("@NAME", SqlDbType.VarChar).Value = accNonEmp.DeducteeName;
                    cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = accNonEmp.PAN;
                    cmd.Parameters.Add("@PANREFERENCE", SqlDbType.VarChar).Value = accNonEmp.PANReference;
                    cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = accNonEmp.Address1;
                    cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = accNonEmp.Address2;
                    cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = accNonEmp.Address3;
                    cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = accNonEmp.Address4;
                    cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = accNonEmp.Address5;
                    cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = accNonEmp.StateID;
                    cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = accNonEmp.PinCode;
                    cmd.Parameters.Add("@PHONENO", SqlDbType.VarChar).Value = accNonEmp.PhoneNumber;
                    cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = accNonEmp.EmailAddress;
                    cmd.Parameters.Add("@REFERENCENO", SqlDbType.VarChar).Value = accNonEmp.ReferenceNumber;
                    // Common.ConvertToInt is used here instead of Convert.ToInt32 as in the other
                    // saves.
                    accNonEmp.DeducteeID = Common.ConvertToInt(cmd.ExecuteScalar());
                    cmd.Parameters.Clear();

                    cmd.CommandText = "USP_TDS_SaveNonEmployeeDetail";
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = accNonEmp.BranchID;
                    cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = accNonEmp.DeducteeID;
                    // Still -1 when sent; its returned value is not read back, so the stored
                    // object keeps -1.
                    cmd.Parameters.Add("@NONEMPLOYEEID", SqlDbType.Int).Value = accNonEmp.NonEmployeeID;
                    cmd.Parameters.Add("@DEDUCTEECODE", SqlDbType.Int).Value = accNonEmp.DeducteeCode;
                    cmd.Parameters.Add("@ISAPPLICABLE26", SqlDbType.Bit).Value = accNonEmp.IsApplicable26;
                    cmd.Parameters.Add("@ISAPPLICABLE27", SqlDbType.Bit).Value = accNonEmp.IsApplicable27;
                    cmd.Parameters.Add("@ISTRANSPORTER", SqlDbType.Bit).Value = accNonEmp.IsTransporter;
                    cmd.Parameters.Add("@REFERENCENO", SqlDbType.VarChar).Value = accNonEmp.ReferenceNumber;
                    cmd.ExecuteNonQuery();
                    // Added only after both procedures succeed for this row.
                    nonEmps.Add(accNonEmp);
                }
            }

        }
    }
}
