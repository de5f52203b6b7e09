/*
 * Reads and saves correction-return data for deductors and employees in SQL Server, keyed by
 * branch, form and quarter. Most methods build a stored-procedure command, bind arguments or
 * business-object properties as parameters, run it through the shared DB helper, and map any
 * result with the class's reader-mapping helpers. Two methods manage the connection themselves.
 * One runs two procedures inside a single transaction. The other pushes edited DataTable rows
 * through a SqlDataAdapter. Only those two turn failures into a false result; the other methods
 * let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;

using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public partial class SqlCorrection : CorrectionDAO
    {
        #region Public methods implementation
        /// <summary>
        /// Saves the acknowledgement and the correction details as one unit. Both procedures run on
        /// the same command inside one transaction, so a failure in the second also undoes the
        /// first. Returns true only after the commit; any exception inside the try is swallowed and
        /// reported as false.
        /// </summary>
        public override bool UpdateAcknowledgementDetails(Acknowledgement acknowledgement, CorrectionDetails correctionDetails)
        {
            bool status = false;
            // The connection comes from the shared DB helper and is opened here. The finally block
            // closes and disposes it, so this method owns it for the whole call.
            SqlConnection _Connection = DB.Connection as SqlConnection;

            // Open and BeginTransaction sit outside the try, so a failure to connect or to start
            // the transaction reaches the caller instead of producing false.
            _Connection.Open();
            SqlTransaction _Transaction = _Connection.BeginTransaction(IsolationLevel.ReadUncommitted);

            try
            {
                SqlCommand _Command = new SqlCommand();
                _Command.CommandType = CommandType.StoredProcedure;
                _Command.Connection = _Connection;
                // While a transaction is open on the connection, ADO.NET requires every SqlCommand
                // on that connection to carry it, or execution throws. Both procedure calls reuse
                // this one command, so they both stay enlisted.
                _Command.Transaction = _Transaction;

                _Command.Parameters.Clear();

                // The first procedure stores the acknowledgement's branch, form and quarter
                // together with its RRNO, RRDate and uploaded flag.
                _Command.CommandText = "USP_TDS_SaveAcknowledgementNoForCorr";
                _Command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = acknowledgement.BranchID;
                _Command.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = acknowledgement.FormID;
                _Command.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = acknowledgement.QuarterID;
                _Command.Parameters.Add("@ORGNUM", SqlDbType.VarChar).Value = acknowledgement.RRNO;
                _Command.Parameters.Add("@ORGFILEDDATE", SqlDbType.SmallDateTime).Value = acknowledgement.RRDate;
                _Command.Parameters.Add("@ISUPLOADED", SqlDbType.Bit).Value = acknowledgement.IsUploaded;
                _Command.ExecuteNonQuery();

                // The parameters must be cleared before the command is reused. Otherwise the six
                // acknowledgement parameters would also be sent to the second procedure, which
                // would reject the extra arguments.
                _Command.Parameters.Clear();
                _Command.CommandText = "USP_TDS_SaveCorrectionDetails";
                _Command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = correctionDetails.BranchID;
                _Command.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = correctionDetails.FormID;
                _Command.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = correctionDetails.Quarter;
                _Command.Parameters.Add("@REVISENUMBER", SqlDbType.Int).Value = correctionDetails.ReviseNumber;
                _Command.Parameters.Add("@ISVALIDCORRERETURN", SqlDbType.Bit).Value = correctionDetails.IsValidCorrEReturn;
                _Command.Parameters.Add("@ISFINALUPDATE", SqlDbType.Bit).Value = correctionDetails.IsFinalUpdate;
                _Command.Parameters.Add("@ISCANCELLED", SqlDbType.Bit).Value = correctionDetails.IsCancelled;
                _Command.Parameters.Add("@ACKNO", SqlDbType.VarChar).Value = correctionDetails.AcknowledgementNo;
                // AcknowledgementNo is bound to @ACKNO, and ReviseRRNo is bound to @PREACKNO.
                _Command.Parameters.Add("@PREACKNO", SqlDbType.VarChar).Value = correctionDetails.ReviseRRNo;
                _Command.Parameters.Add("@ACKFILEDDATE", SqlDbType.SmallDateTime).Value = correctionDetails.AcknowledgeFiledDate;
                _Command.Parameters.Add("@FILEDDATE", SqlDbType.SmallDateTime).Value = correctionDetails.FiledDate;
                

                // The scalar result is discarded; only the absence of an exception matters. The
                // commit is reached only when both procedures have returned without throwing.
                _Command.ExecuteScalar();
                _Transaction.Commit();
                status = true;
            }
            catch (Exception)
            {
                // Rolling back here also undoes the acknowledgement saved by the first procedure,
                // so no half-saved correction remains.
                _Transaction.Rollback();
                status = false;
            }
            finally
            {
                // Close runs only when the connection is not already closed. Dispose runs in every
                // case.
                if (_Connection.State != ConnectionState.Closed)
                {
                    _Connection.Close();
                }
                _Connection.Dispose();
            }

            return status;
        }

        /// <summary>
        /// Copies four columns from sourceTable into the matching rows of destTable: employment
        /// from and to dates, the senior-citizen flag and gender. It then writes the edited
        /// destTable rows back through the update procedure. Rows are matched on DEDUCTEESERIALNO.
        /// Returns false if any step throws, including a conversion of DBNull or non-numeric data.
        /// </summary>
        public override bool UpdateCorrDeducteeDetail(System.Data.DataTable sourceTable, System.Data.DataTable destTable)
        {
            bool flag = true;

            SqlConnection _Connection = DB.Connection as SqlConnection;
            // Only an UpdateCommand is configured, so the adapter can persist Modified rows only.
            // An Added or Deleted row in destTable makes Update throw for lack of an insert or
            // delete command, and that ends in the catch as false.
            SqlDataAdapter _DataAdapter = new SqlDataAdapter();

            try
            {
                _DataAdapter.UpdateCommand = new SqlCommand("[USP_TDS_UpdateCorrEmployeeDetail]", _Connection);
                _DataAdapter.UpdateCommand.CommandType = CommandType.StoredProcedure;

                // Each parameter's SourceColumn ties it to a destTable column, so the adapter
                // fills it from every row it updates. These first four read the row's Current
                // version, which holds the values copied in below.
                SqlParameter _EmploymentFrom = _DataAdapter.UpdateCommand.Parameters.Add("@EMPFROMDATE", SqlDbType.DateTime);
                _EmploymentFrom.SourceColumn = "EMPLOYMENTFROM";

                SqlParameter _EmploymentTo = _DataAdapter.UpdateCommand.Parameters.Add("@EMPTODATE", SqlDbType.DateTime);
                _EmploymentTo.SourceColumn = "EMPLOYMENTTO";

                SqlParameter _IsSeniorCitizen = _DataAdapter.UpdateCommand.Parameters.Add("@ISSENIORCITIZEN", SqlDbType.Int);
                _IsSeniorCitizen.SourceColumn = "ISSENIORCITIZEN";

                SqlParameter _Gender = _DataAdapter.UpdateCommand.Parameters.Add("@GENDER", SqlDbType.Int);
                _Gender.SourceColumn = "GENDER";

                SqlParameter _DeducteeSerialNo = _DataAdapter.UpdateCommand.Parameters.Add("@DEDUCTEESERIALNO", SqlDbType.Int);
                _DeducteeSerialNo.SourceColumn = "DEDUCTEESERIALNO";
                // The serial number is read from the Original row version, the key the row held
                // when loaded or last accepted, so the procedure finds the stored record. The loop
                // never writes this column, so Original and Current only differ if the caller
                // changed the serial earlier.
                _DeducteeSerialNo.SourceVersion = DataRowVersion.Original;

                // For each source row, the dest rows are scanned in order; the first one with the
                // same serial is updated, and the break moves on to the next source row. Example:
                // source serials 3 and 9, dest serials 1, 3, 7 gives only dest row 3 updated, and
                // serial 9 is ignored. The work grows with source rows times dest rows.
                foreach (DataRow r in sourceTable.Rows)
                {
                    foreach (DataRow r1 in destTable.Rows)
                    {
                        if (Convert.ToInt32(r1["DEDUCTEESERIALNO"]) == Convert.ToInt32(r["DEDUCTEESERIALNO"]))
                        {
                            // Assigning these fields marks the dest row as Modified, which is what
                            // makes Update send it to the procedure. Unmatched dest rows are left
                            // unchanged and are not sent.
                            r1["EMPLOYMENTFROM"] = Convert.ToDateTime(r["EMPLOYMENTFROM"]);
                            r1["EMPLOYMENTTO"] = Convert.ToDateTime(r["EMPLOYMENTTO"]);
                            r1["ISSENIORCITIZEN"] = Convert.ToInt32(r["ISSENIORCITIZEN"]);
                            r1["GENDER"] = Convert.ToInt32(r["GENDER"]);
                            break;
                        }
                    }
                }

                // If the connection is closed, the adapter opens it for the update and closes it
                // again afterwards.
                _DataAdapter.Update(destTable);
            }
            catch (Exception)
            {
                flag = false;
            }


            return flag;
        }

        /// <summary>
        /// Returns the correction record for the branch, form and quarter, built from the first row
        /// only. Returns null when the reader is null or has no rows; any further rows are ignored.
        /// </summary>
        public override Correction GetCorrectionDetail(int branchID, int formID ,int quarter)
        {
            Correction c = null;

            DbCommand dbCommand = new SqlCommand()
            {
                CommandText = "USP_TDS_GetCorrectionDetail",
                CommandType = CommandType.StoredProcedure
            };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            DbDataReader dbReader = DB.GetDataReader(dbCommand);

            if (dbReader != null)
            {
                if (dbReader.Read())
                {
                    c = GetCorrectionDetailFromReader(dbReader);

                }
            }
            // The reader is closed and disposed whether or not a row was read, and the command is
            // disposed after it.
            if (dbReader != null)
            {
                dbReader.Close();
                dbReader.Dispose();
            }
            dbCommand.Dispose();

            return c;
        }

        /// <summary>
        /// Loads the deductor correction headers for the branch, form and quarter. The reader,
        /// which may be null, goes to GetCorrDeductorCollection, and whatever list it builds is
        /// returned.
        /// </summary>
        public override List<eReturnBatchHeader> GetCorrDeductorDetails(int branchID, int formID, int quarter)
        {
            List<eReturnBatchHeader> corrDeductorDetails = null;
            DbCommand dbCommand = new SqlCommand()
            {
                CommandText = "USP_TDS_GetCorrDeductorDetails",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] _SqlParameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@QUARTER",quarter)
            };
            dbCommand.Parameters.AddRange(_SqlParameters);

            DbDataReader dataReader = DB.GetDataReader(dbCommand);

            corrDeductorDetails = GetCorrDeductorCollection(dataReader);

            // The reader is released only after the collection has been built, so the helper must
            // finish reading before it returns.
            if (dataReader != null)
            {
                dataReader.Dispose();
                dataReader.Close();
            }

            dbCommand.Dispose();

            return corrDeductorDetails;
        }

        /// <summary>
        /// Sends the whole batch header to the save procedure, including the responsible-person
        /// block, and returns the ExecuteNonQuery result converted to int. That result is the
        /// affected-row count, or -1 when the procedure suppresses counts. ResponsiblePersons must
        /// not be null, or building the parameter array throws before anything is sent.
        /// </summary>
        public override int SaveCorrDeductorDetail(eReturnBatchHeader deductorCorrectionDetail)
        {
            int status = 0;

            DbCommand dbCommand = new SqlCommand()
            {
                CommandText = "USP_TDS_SaveCorrDeductorDetail",
                CommandType = CommandType.StoredProcedure
            };
            // Quarter, FormNumber and CorrectionStatus are cast to int so they bind as integers.
            // Filler2 is bound as @TANREGISTRATION. A parameter whose value is a C# null rather
            // than DBNull.Value is not sent at all, so the procedure treats it as omitted.
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID", deductorCorrectionDetail.BranchID),
                new SqlParameter("@QUARTER",(int)deductorCorrectionDetail.Quarter),
                new SqlParameter("@FORMID",(int)deductorCorrectionDetail.FormNumber),
                new SqlParameter("@DEDUCTORID",deductorCorrectionDetail.DeductorID),
                new SqlParameter("@DEDUCTORNAME",deductorCorrectionDetail.DeductorName),
                new SqlParameter("@ADDRESS1",deductorCorrectionDetail.Address1),
                new SqlParameter("@ADDRESS2",deductorCorrectionDetail.Address2),
                new SqlParameter("@ADDRESS3",deductorCorrectionDetail.Address3),
                new SqlParameter("@ADDRESS4",deductorCorrectionDetail.Address4),
                new SqlParameter("@ADDRESS5",deductorCorrectionDetail.Address5),
                new SqlParameter("@PINCODE",deductorCorrectionDetail.PinCode),
                new SqlParameter("@STATEID",deductorCorrectionDetail.StateID),
                new SqlParameter("@ISADDRCHANGED",deductorCorrectionDetail.AddressChange),
                new SqlParameter("@STDCODE",deductorCorrectionDetail.STDCode),
                new SqlParameter("@PHONENO",deductorCorrectionDetail.PhoneNumber),
                new SqlParameter("@EMAILADDRESS",deductorCorrectionDetail.EmailAddress),
                new SqlParameter("@PAN",deductorCorrectionDetail.PAN),
                new SqlParameter("@TAN",deductorCorrectionDetail.TAN),
                new SqlParameter("@FINANCIALYEAR",deductorCorrectionDetail.FinancialYear),
                new SqlParameter("@STATUSID",deductorCorrectionDetail.StatusID),
                new SqlParameter("@DEDUCTORTYPEID",deductorCorrectionDetail.DeductorTypeID),
                new SqlParameter("@GOVTADDSTATEID",deductorCorrectionDetail.GovtAddStateID),
                new SqlParameter("@GOVTADDPAOCODE",deductorCorrectionDetail.GovtAddPAOCode),
                new SqlParameter("@GOVTADDPAOREGNNO",deductorCorrectionDetail.GovtAddPAORegnNo),
                new SqlParameter("@GOVTADDDDOCODE",deductorCorrectionDetail.GovtAddDDOCode),
                new SqlParameter("@GOVTADDDDOREGNNO",deductorCorrectionDetail.GovtAddDDORegnNo),
                new SqlParameter("@GOVTADDMINISTRY",deductorCorrectionDetail.GovtAddMinistry),
                new SqlParameter("@GOVTADDOTHERNAME",deductorCorrectionDetail.GovtAddOtherName),
                new SqlParameter("@GOVTADDAIN",deductorCorrectionDetail.GovtAddAIN),
                new SqlParameter("@RPNAME",deductorCorrectionDetail.ResponsiblePersons.PersonName),
                new SqlParameter("@RPDESIGNATION",deductorCorrectionDetail.ResponsiblePersons.Designation),
                new SqlParameter("@RPADDRESS1",deductorCorrectionDetail.ResponsiblePersons.Address1),
                new SqlParameter("@RPADDRESS2",deductorCorrectionDetail.ResponsiblePersons.Address2),
                new SqlParameter("@RPADDRESS3",deductorCorrectionDetail.ResponsiblePersons.Address3),
                new SqlParameter("@RPADDRESS4",deductorCorrectionDetail.ResponsiblePersons.Address4),
                new SqlParameter("@RPADDRESS5",deductorCorrectionDetail.ResponsiblePersons.Address5),
                new SqlParameter("@RPSTATEID",deductorCorrectionDetail.ResponsiblePersons.StateID),
                new SqlParameter("@RPPINCODE",deductorCorrectionDetail.ResponsiblePersons.PinCode),
                new SqlParameter("@RPISADDRCHANGED",deductorCorrectionDetail.ResponsiblePersons.AddressChange),
                new SqlParameter("@RPSTDCODE",deductorCorrectionDetail.ResponsiblePersons.STDCode),
                new SqlParameter("@RPPHONENO",deductorCorrectionDetail.ResponsiblePersons.PhoneNumber),
                new SqlParameter("@RPMOBILENO",deductorCorrectionDetail.ResponsiblePersons.MobileNumber),
                new SqlParameter("@RPEMAILADDRESS",deductorCorrectionDetail.ResponsiblePersons.EmailAddress),
                new SqlParameter("@CORRECTIONSTATUS",(int)deductorCorrectionDetail.CorrectionStatus),
                new SqlParameter("@ALTERNATESTD",deductorCorrectionDetail.AlternateSTDCode),
                new SqlParameter("@ALTERNATEPHONE",deductorCorrectionDetail.AlternatePhoneNumber),
                new SqlParameter("@ALTERNATEEMAIL",deductorCorrectionDetail.AlternateEmailAddress),
                new SqlParameter("@RPALTERNATESTD",deductorCorrectionDetail.ResponsiblePersons.AlternateSTDCode),
                new SqlParameter("@RPALTERNATEPHONE",deductorCorrectionDetail.ResponsiblePersons.AlternatePhoneNumber),
                new SqlParameter("@RPALTERNATEEMAIL",deductorCorrectionDetail.ResponsiblePersons.AlternateEmailAddress),
                new SqlParameter("@TANREGISTRATION",deductorCorrectionDetail.Filler2),
                new SqlParameter("@GSTIN",deductorCorrectionDetail.GSTIN)
            };
            dbCommand.Parameters.AddRange(parameters);
            status = Common.ConvertToInt(DB.ExecuteNonQuery(dbCommand));

            dbCommand.Dispose();
            return status;
        }

        /// <summary>
        /// Returns true only when ExecuteNonQuery reports at least one affected row. Zero, or -1
        /// when the procedure suppresses row counts, gives false.
        /// </summary>
        public override bool UndoCorrDeductorChanges(int branchID, int formID, int quarter)
        {
            bool status = false;
            DbCommand dbCommand = new SqlCommand()
            {
                CommandText = "USP_TDS_UndoCorrDeductorChanges",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] _SqlParameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@QUARTER",quarter)
            };
            dbCommand.Parameters.AddRange(_SqlParameters);

            status = DB.ExecuteNonQuery(dbCommand) > 0;
            dbCommand.Dispose();
            return status;
        }

        /// <summary>
        /// Stores the given TAN for the branch, form and quarter. Returns the ExecuteNonQuery
        /// result as an int, which is the affected-row count when the procedure reports one.
        /// </summary>
        public override int UpdateTAN(int branchID, int formID, int quarter, string tan)
        {
            int n = 0;
            DbCommand dbCommand = new SqlCommand() { CommandText = "USP_TDS_UpdateTAN", CommandType = CommandType.StoredProcedure };
            SqlParameter[] sqlParameters = new SqlParameter[]
                                           {
                                               new SqlParameter("@BRANCHID", branchID),
                                               new SqlParameter("@FORMID", formID),
                                               new SqlParameter("@QUARTER", quarter),
                                               new SqlParameter("@TAN", tan)
                                           };
            dbCommand.Parameters.AddRange(sqlParameters);
            n = Common.ConvertToInt(DB.ExecuteNonQuery(dbCommand));
            dbCommand.Dispose();
            return n;
        }

        /// <summary>
        /// The count is the first column of the first row the procedure returns, converted with
        /// Common.ConvertToInt.
        /// </summary>
        public override int GetDeductorChangesCount(int branchID, int formID, int quarter)
        {
            int n = 0;
            DbCommand dbCommand = new SqlCommand()
            {
                CommandText = "USP_TDS_GetDeductorChangesCount",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] _SqlParameters = new SqlParameter[]
                                           {
                                               new SqlParameter("@BRANCHID", branchID),
                                               new SqlParameter("@FORMID", formID),
                                               new SqlParameter("QUARTER", quarter)
                                           };
            dbCommand.Parameters.AddRange(_SqlParameters);
            n = Common.ConvertToInt(DB.ExecuteScalar(dbCommand));

            dbCommand.Dispose();
            return n;
        }

        /// <summary>
        /// Follows the same single-row pattern as GetCorrectionDetail, with two differences. The
        /// parameters are typed SmallInt to match the short arguments. financialYear is passed to
        /// the DB helper alongside the command rather than bound as a parameter. The first row is
        /// mapped into a batch header; null means no row was returned.
        /// </summary>
        public override eReturnBatchHeader GetC1YBatchHeader(int branchID, short formID, short quarter, int financialYear)
        {
            eReturnBatchHeader c1yBatchHeader = null;
            SqlCommand dbCommand = new SqlCommand() { CommandType = CommandType.StoredProcedure, CommandText = "USP_TDS_GetC1YBatchHeader" };
            dbCommand.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            dbCommand.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = formID;
            dbCommand.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = quarter;
            DbDataReader dataReader = DB.GetDataReader(dbCommand, financialYear);

            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    c1yBatchHeader = GetCorrDeductorDetailFromReader(dataReader);
                }
            }

            if (dataReader != null)
            {
                dataReader.Dispose();
                dataReader.Close();
            }

            dbCommand.Dispose();
            return c1yBatchHeader;
        }

        /// <summary>
        /// Returns the procedure's scalar as a string. Convert.ToString turns both a missing result
        /// and a database NULL into an empty string, never null.
        /// </summary>
        public override string GetCategoryCode(int branchID, int qurater)
        {
            DbCommand dbCommand = new SqlCommand() { CommandText = "USP_TDS_GetCategoryCode", CommandType = CommandType.StoredProcedure };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", qurater));
            return Convert.ToString(DB.ExecuteScalar(dbCommand));
        }

        /// <summary>
        /// Returns true when the scalar converts to a positive integer; zero or a negative value
        /// gives false.
        /// </summary>
        public override bool GetCorrDeductorStatus(int branchID, int formID, int quarter)
        {
            DbCommand dbCommand = new SqlCommand() { CommandText = "USP_TDS_GetCorrDeductorStatus", CommandType = CommandType.StoredProcedure };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return (Common.ConvertToInt(DB.ExecuteScalar(dbCommand)) > 0);
        }

        /// <summary>
        /// Returns the TAN stored for the correction of this branch, form and quarter, converted to
        /// a string by Common.ConvertToString.
        /// </summary>
        public override string GetCorrDeductorTAN(int branchID, int formID, int quarter)
        {
            DbCommand dbCommand = new SqlCommand() { CommandText = "USP_TDS_GetCorrDeductorTAN", CommandType = CommandType.StoredProcedure };
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return Common.ConvertToString(DB.ExecuteScalar(dbCommand));
        }

        /// <summary>
        /// Uses ExecuteScalar, unlike SaveCorrDeductorDetail, so the returned status is the first
        /// value the procedure selects, not an affected-row count.
        /// </summary>
        public override int SaveCorrEmployeeDetail(Employee corrEmpDetail)
        {
            int status = 0;
            DbCommand dbCommand = new SqlCommand()
            {
                CommandText = "USP_TDS_SaveCorrEmployeeDetail",
                CommandType = CommandType.StoredProcedure
            };
            // FormType, Quarter, Salutation, Gender and CorrectionStatus are cast to int before
            // binding. SerialNumber goes to @DEDUCTEESLNO, the same key GetCorrEmployeeDetail
            // looks up by.
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID", corrEmpDetail.BranchID),
                new SqlParameter("@FORMID",(int)corrEmpDetail.FormType),
                new SqlParameter("@QUARTER",(int)corrEmpDetail.Quarter),
                new SqlParameter("@DEDUCTEESLNO",corrEmpDetail.SerialNumber),
                new SqlParameter("@SALUTATION",(int)corrEmpDetail.Salutation),
                new SqlParameter("@NAME",corrEmpDetail.DeducteeName),
                new SqlParameter("@ADDRESS1",corrEmpDetail.Address1),
                new SqlParameter("@ADDRESS2",corrEmpDetail.Address2),
                new SqlParameter("@ADDRESS3",corrEmpDetail.Address3),
                new SqlParameter("@ADDRESS4",corrEmpDetail.Address4),
                new SqlParameter("@ADDRESS5",corrEmpDetail.Address5),
                new SqlParameter("@STATEID",corrEmpDetail.StateID),
                new SqlParameter("@PINCODE",corrEmpDetail.PinCode),
                new SqlParameter("@GENDER",(int)corrEmpDetail.Gender),
                new SqlParameter("@ISSENIORCITIZEN",corrEmpDetail.SeniorCitizen),
                new SqlParameter("@DESIGNATION",corrEmpDetail.Designation),
                new SqlParameter("@EMPLOYMENTFROM",corrEmpDetail.EmploymentFrom),
                new SqlParameter("@EMPLOYMENTTO",corrEmpDetail.EmploymentTo),
                new SqlParameter("@PHONENO",corrEmpDetail.PhoneNumber),
                new SqlParameter("@EMAILADDRESS",corrEmpDetail.EmailAddress),
                new SqlParameter("@PAN",corrEmpDetail.PAN),
                new SqlParameter("@PANREFERENCE",corrEmpDetail.PANReference),
                new SqlParameter("@UPDATEINDICATOR",corrEmpDetail.UpdateIndicator),
                new SqlParameter("@CORRECTIONSTATUS",(int)corrEmpDetail.CorrectionStatus)
            };
            dbCommand.Parameters.AddRange(parameters);
            status = Common.ConvertToInt(DB.ExecuteScalar(dbCommand));
            dbCommand.Dispose();
            return status;

        }

        /// <summary>
        /// Returns one correction employee, selected by branch, form, quarter and deductee serial
        /// number, mapped from the first row. Returns null when the reader is null or empty.
        /// </summary>
        public override Employee GetCorrEmployeeDetail(int branchID, int formID, int quarter, int deducteeSlNo)
        {
            Employee corrEmployee = null;
            DbCommand dbCommand = new SqlCommand()
            {
                CommandText = "USP_TDS_GetCorrEmployeeDetail",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] _SqlParameters = new SqlParameter[]
            {
                new SqlParameter("@BRANCHID", branchID),
                new SqlParameter("@FORMID", formID),
                new SqlParameter("@QUARTER", quarter),
                new SqlParameter("@DEDUCTEESLNO", deducteeSlNo)                
            };
            dbCommand.Parameters.AddRange(_SqlParameters);
            DbDataReader dbReader = DB.GetDataReader(dbCommand);

            if (dbReader != null)
            {
                if (dbReader.Read())
                {
                    corrEmployee = GetCorrEmployeeDetailFromReader(dbReader);

                }
            }
            // The reader is closed and disposed whether or not a row was found, and the command is
            // disposed before the result is returned.
            if (dbReader != null)
            {
                dbReader.Close();
                dbReader.Dispose();
            }
            dbCommand.Dispose();

            return corrEmployee;

        }

        /// <summary>
        /// Returns the number of correction employees for the branch, form and quarter, read from
        /// the scalar the procedure returns and converted with Common.ConvertToInt.
        /// </summary>
        public override int GetCorrEmployeesCount(int branchID, int formID, int quarter)
        {
            int n = 0;
            DbCommand dbCommand = new SqlCommand()
            {
                CommandText = "USP_TDS_GetCorrEmployeesCount",
                CommandType = CommandType.StoredProcedure
            };
            SqlParameter[] _SqlParameters = new SqlParameter[]
                                           {
                                               new SqlParameter("@BRANCHID", branchID),
                                               new SqlParameter("@FORMID", formID),
                                               new SqlParameter("@QUARTER", quarter)
                                           };
            dbCommand.Parameters.AddRange(_SqlParameters);
            n = Common.ConvertToInt(DB.ExecuteScalar(dbCommand));

            dbCommand.Dispose();
            return n;
        }
        #endregion
    }
}
