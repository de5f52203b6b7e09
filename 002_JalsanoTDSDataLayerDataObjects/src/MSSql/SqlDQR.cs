/*
 * Reads the quarterly return data for one branch from SQL Server through stored procedures and
 * maps each result row into business objects. Every method follows the same sequence: build a
 * stored-procedure command, add the branch ID (and, in most methods, the form and quarter), get a
 * reader from DB.GetDataReader, copy each row into a new object, then close and dispose the reader
 * and command. The methods share no state, so they can be called in any order. GetQ4SalaryDetails
 * differs from the others: it splits each row into two objects, joins them back on DeducteeID,
 * numbers the joined rows and returns a DataTable instead of a list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Dynamic;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlDQR : DQRDAO
    {
        #region DQR
        /// <summary>
        /// Returns one Deduction per row of USP_TDS_GetDeductionDetForDQR for the given branch,
        /// form and quarter, in the order the procedure returns them. The list is empty when there
        /// are no rows or the reader is null. String columns pass through Convert.ToString, which
        /// turns DBNull into an empty string. A NULL in any numeric column throws, because Convert
        /// on DBNull.Value raises InvalidCastException.
        /// </summary>
        public override List<Deduction> GetDQRDeductions(int branchID, short form, short quarter)
        {
            DbCommand command = new SqlCommand
            {
                CommandText = "USP_TDS_GetDeductionDetForDQR",
                CommandType = CommandType.StoredProcedure
            };

            // The parameter names must match the procedure's declared parameters. Because form and
            // quarter are short, SqlParameter infers SmallInt for them and Int for the branch ID.
            SqlParameter[] parameters =
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID",form),
                new SqlParameter("@QUARTER",quarter)
            };
            command.Parameters.AddRange(parameters);

            DbDataReader reader = DB.GetDataReader(command);

            List<Deduction> deductions = new List<Deduction>();

            // When the reader is null the loop is skipped and the empty list is returned.
            if (reader != null)
            {
                while (reader.Read())
                {
                    deductions.Add(
                        new Deduction
                        {
                            DeducteeSerialNo = Convert.ToInt32(reader["SERIALNO"]),
                            DeducteeName = Convert.ToString(reader["NAME"]),
                            DeducteePAN = Convert.ToString(reader["PAN"]),
                            SectionName = Convert.ToString(reader["SECTIONNAME"]),
                            PaymentMade = Convert.ToDouble(reader["PAYMENTMADE"]),
                            TaxDeducted = Convert.ToDouble(reader["TOTALDEDUCTED"]),
                            NonDeductionReason = Convert.ToInt16(reader["NONDEDREASON"])
                        }
                    );
                }
            }

            command.Dispose();
            reader.Close();
            reader.Dispose();

            return deductions;
        }

        /// <summary>
        /// Returns the challans for a branch, form and quarter from USP_TDS_GetChallansForDQR, one
        /// Challan per row, using the same parameter set and reader handling as GetDQRDeductions.
        /// </summary>
        public override List<Challan> GetChallansForDQR(int branchID, short form, short quarter)
        {
            DbCommand command = new SqlCommand
            {
                CommandText = "USP_TDS_GetChallansForDQR",
                CommandType = CommandType.StoredProcedure
            };

            SqlParameter[] parameters =
            { 
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID",form),
                new SqlParameter("@QUARTER",quarter)
            };

            command.Parameters.AddRange(parameters);

            DbDataReader reader = DB.GetDataReader(command);

            List<Challan> challans = new List<Challan>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    // CHALLANPAIDDATE must hold a value; a NULL date throws in Convert.ToDateTime.
                    // The text columns (bank challan number, BSR code, CIN status) become empty
                    // strings when NULL.
                    challans.Add(
                        new Challan
                        {
                            SectionName = Convert.ToString(reader["SECTIONNAME"]),
                            TotalChallanAmount = Convert.ToDouble(reader["CHALLANTOTAL"]),
                            ChallanSerialNo = Convert.ToInt32(reader["SERIALNO"]),
                            BankChallanNumber = Convert.ToString(reader["BANKCHALLANNO"]),
                            ChallanPaidDate = Convert.ToDateTime(reader["CHALLANPAIDDATE"]),
                            BankBSRCode = Convert.ToString(reader["BSRCODE"]),
                            CINStatus = Convert.ToString(reader["CINSTATUS"])
                        }
                    );
                }
            }

            command.Dispose();
            reader.Close();
            reader.Dispose();

            return challans;
        }

        /// <summary>
        /// Unlike the other list queries, this one is filtered by branch only, with no form or
        /// quarter. It returns the deductees that USP_TDS_GetDeducteeCodeMisMatchForDQR reports,
        /// carrying only the serial number, name, PAN and the SPECCODE and EXPCODE values so the
        /// two codes can be compared.
        /// </summary>
        public override List<NonEmployee> GetDeducteeCodeMisMatch(int branchID)
        {
            DbCommand command = new SqlCommand
            {
                CommandText = "USP_TDS_GetDeducteeCodeMisMatchForDQR",
                CommandType = CommandType.StoredProcedure
            };

            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            DbDataReader reader = DB.GetDataReader(command);

            List<NonEmployee> misMatchedDeductees = new List<NonEmployee>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    misMatchedDeductees.Add(
                        new NonEmployee
                        {
                            SerialNumber = Convert.ToInt32(reader["SERIALNO"]),
                            DeducteeName = Convert.ToString(reader["NAME"]),
                            PAN = Convert.ToString(reader["PAN"]),
                            SpecifiedCode = Convert.ToString(reader["SPECCODE"]),
                            ExpCode = Convert.ToString(reader["EXPCODE"])
                        }
                    );
                }
            }

            reader.Close();
            reader.Dispose();
            command.Dispose();

            return misMatchedDeductees;
        }

        /// <summary>
        /// Returns per-PAN summary rows from USP_TDS_GetPANPercRecsForDQR. Each row carries the
        /// deductee's name and PAN, the payment and tax totals, and the DEDCOUNT value in Count.
        /// SectionName and NonDeductionReason are left at their defaults.
        /// </summary>
        public override List<Deduction> GetPANpercRecords(int branchID, short form, short quarter)
        {
            DbCommand command = new SqlCommand
            {
                CommandText = "USP_TDS_GetPANPercRecsForDQR",
                CommandType = CommandType.StoredProcedure
            };

            SqlParameter[] parameters =
            { 
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID",form),
                new SqlParameter("@QUARTER",quarter)
            };
            command.Parameters.AddRange(parameters);

            DbDataReader reader = DB.GetDataReader(command);

            List<Deduction> msgPANpercRecs = new List<Deduction>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    msgPANpercRecs.Add(
                        new Deduction
                        {
                            DeducteeSerialNo = Convert.ToInt32(reader["SERIALNO"]),
                            DeducteeName = Convert.ToString(reader["NAME"]),
                            PaymentMade = Convert.ToDouble(string.Format("{0:0.00}", reader["PAYMENTMADE"])),
                            TaxDeducted = Convert.ToDouble(string.Format("{0:0.00}", reader["TOTALDEDUCTED"])),
                            DeducteePAN = Convert.ToString(reader["PAN"]),
                            Count = Common.ConvertToInt(reader["DEDCOUNT"])
                        }
                    );
                }
            }

            reader.Close();
            reader.Dispose();
            command.Dispose();
            return msgPANpercRecs;
        }

        /// <summary>
        /// Reads the same columns as GetDQRDeductions, but from USP_TDS_GetTransDetForDQR. Here
        /// SERIALNO is stored in SerialNo rather than DeducteeSerialNo, so callers must read the
        /// serial from that property.
        /// </summary>
        public override List<Deduction> GetTransRecords(int branchID, short form, short quarter)
        {
            DbCommand command = new SqlCommand
            {
                CommandText = "USP_TDS_GetTransDetForDQR",
                CommandType = CommandType.StoredProcedure
            };

            SqlParameter[] parameters =
            { 
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID",form),
                new SqlParameter("@QUARTER",quarter)
               
            };

            command.Parameters.AddRange(parameters);

            DbDataReader reader = DB.GetDataReader(command);

            List<Deduction> transRecs = new List<Deduction>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    transRecs.Add(
                        new Deduction
                        {
                            SerialNo = Convert.ToInt32(reader["SERIALNO"]),
                            DeducteeName = Convert.ToString(reader["NAME"]),
                            DeducteePAN = Convert.ToString(reader["PAN"]),
                            SectionName = Convert.ToString(reader["SECTIONNAME"]),
                            PaymentMade = Convert.ToDouble(reader["PAYMENTMADE"]),
                            TaxDeducted = Convert.ToDouble(reader["TOTALDEDUCTED"]),
                            NonDeductionReason = Convert.ToInt16(reader["NONDEDREASON"])
                        }
                    );
                }
            }

            reader.Close();
            reader.Dispose();
            command.Dispose();
            return transRecs;
        }

        /// <summary>
        /// Builds the fourth-quarter salary grid for a branch. Each row of
        /// USP_TDS_GetQ4SalaryForDQR is split into an Employee (identity fields) and a
        /// SalaryDetails (amounts), both keyed by DEDUCTEEID. The two lists are then joined back
        /// into anonymous rows with a running Sno, and the result is converted to a DataTable whose
        /// columns follow the anonymous type's properties.
        /// </summary>
        public override DataTable GetQ4SalaryDetails(int branchID)
        {
            DbCommand command;
            List<Employee> deductees;
            List<SalaryDetails> salaries;
            DbDataReader dbReader;
            int serno;

            command = new SqlCommand
                {
                    CommandText = "USP_TDS_GetQ4SalaryForDQR",
                    CommandType = CommandType.StoredProcedure
                };

            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            deductees = new List<Employee>();
            salaries = new List<SalaryDetails>();

            dbReader = DB.GetDataReader(command);
            if (dbReader != null)
            {
                while (dbReader.Read())
                {
                    // Both objects take DeducteeID from the same row, so every Employee has at
                    // least one matching SalaryDetails in the join below. GENDER is cast straight
                    // to the Gender enum, so an integer outside its defined values is kept as an
                    // unnamed enum value.
                    deductees.Add(new Employee
                    {
                        DeducteeID = Convert.ToInt32(dbReader["DEDUCTEEID"]),
                        DeducteeName = Convert.ToString(dbReader["NAME"]),
                        Gender = (Gender)(Convert.ToInt32(dbReader["GENDER"])),
                        SeniorCitizen = Convert.ToInt16(dbReader["ISSENIORCITIZEN"]),
                        PAN = Convert.ToString(dbReader["PAN"]),
                        SerialNumber= Convert.ToInt32(dbReader["SERIALNO"])
                    });
                    salaries.Add(new SalaryDetails
                    {
                        DeducteeID = Convert.ToInt32(dbReader["DEDUCTEEID"]),
                        TotalTaxableIncome = Convert.ToDouble(dbReader["TOTALTAXABLEINCOME"]),
                        NetTaxPayable = Convert.ToDouble(dbReader["NETTAXPAYABLE"]),
                        ManualTotal = Convert.ToDouble(dbReader["CURRENTTDSMADE"] == null || dbReader["CURRENTTDSMADE"] is DBNull ? 0 : dbReader["CURRENTTDSMADE"]),
                        PrevEmpTotal =  Convert.ToDouble(dbReader["PREVTDSMADE"]),
                        TaxPayable =  Convert.ToDouble(dbReader["TAXPAYABLE"]),
                        ReliefUnderSection89 =  Convert.ToDouble(dbReader["RELIEFUS89"]), 
                        CreditUS87A = Convert.ToDouble(dbReader["CREDITUS87A"])
                    });
                }
            }

            dbReader.Close();
            dbReader.Dispose();
            command.Dispose();

            // Sno is assigned through a captured counter inside the select. ToList runs the query
            // exactly once, so the rows are numbered 1..n in join order. If ToList were removed,
            // the numbers would keep growing on each enumeration.
            serno = 1;
            // The join keeps the order of the deductees list, but it pairs every matching entry.
            // If the procedure returns two rows with DeducteeID 7, there are two employees and two
            // salaries with that ID. The join then yields 2×2 = 4 rows for ID 7, numbered in
            // sequence.
            var result = (from deductee in deductees
                          join salary in salaries
                          on deductee.DeducteeID equals salary.DeducteeID
                          select new
                          {
                              Sno = serno++,
                              SerialNo = deductee.SerialNumber,
                              Name = deductee.DeducteeName,
                              Gender = deductee.Gender.ToString(),
                              SeniorCitizen = deductee.SeniorCitizen,
                              Pan = deductee.PAN,
                              TotalTaxableIncome = salary.TotalTaxableIncome,
                              NetPayable = salary.NetTaxPayable,
                              CurrentTdsMade = salary.ManualTotal,
                              PrevTdsMade = salary.PrevEmpTotal,
                              TaxPayable = salary.TaxPayable,
                              ReliefUnderSection89 = salary.ReliefUnderSection89,
                              CreditUS87A = salary.CreditUS87A
                          }).ToList();

            // The anonymous row type can't be named in code, so it is taken from the List<T>
            // generic argument and passed with the list to GetTableFromList.
            return GetTableFromList(result.GetType().GetGenericArguments()[0], result);
        }

        /// <summary>
        /// Returns the employees for a branch that USP_TDS_GetNoSalaryDetForDQR lists, filled with
        /// only the serial number, name and PAN. The other Employee fields stay at their defaults.
        /// </summary>
        public override List<Employee> GetNoSalaryEmployees(int branchID)
        {
            DbCommand command = new SqlCommand
            {
                CommandText = "USP_TDS_GetNoSalaryDetForDQR",
                CommandType = CommandType.StoredProcedure
            };

            command.Parameters.Add(new SqlParameter("@BRANCHID", branchID));

            DbDataReader reader = DB.GetDataReader(command);

            List<Employee> deductees = new List<Employee>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    deductees.Add(new Employee
                    {
                        SerialNumber = Convert.ToInt32(reader["SERIALNO"]),
                        DeducteeName = Convert.ToString(reader["NAME"]),
                        PAN = Convert.ToString(reader["PAN"])
                    });
                }
            }

            reader.Close();
            reader.Dispose();
            command.Dispose();

            return deductees;
        }
        #endregion
    }
}
