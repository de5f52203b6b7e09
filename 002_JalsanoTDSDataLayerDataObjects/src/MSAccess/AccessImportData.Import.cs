/*
 * Copies TDS data from an Access database, read through OleDb, into SQL Server through stored
 * procedures, all inside one SQL transaction. SaveImportAccessData opens the SQL connection and
 * compares financial years. It then calls DeleteAllData and the Save steps in a fixed order,
 * handing each the same SqlCommand bound to the transaction, so any exception rolls back every
 * write and returns the exception message. Each Save step reads Access rows with GetData, maps
 * them to business objects, keeps them in instance lists such as ackDetails and deductors, and
 * executes procedures. branchId is set before the steps run and is read by them, and the lookup
 * helpers turn Access code strings into integer ids, giving 0 when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.MSAccess
{
    public partial class AccessImportData
    {
        /// <summary>
        /// 21/08/2015
        /// Populate all ACK details to end of the ACKNUMORG table to a list
        /// </summary>
        /// <param name="cmd"></param>
        private void SaveAckDetails(SqlCommand cmd)
        {
            // The list is rebuilt on every call, so ackDetails only ever holds the
            // acknowledgements from the current import, in Access row order.
            this.ackDetails = new List<AccessAcknowledgement>();

            // There is no WHERE clause, so every row of ACKNUMORG is imported for the branch set
            // in SaveImportAccessData.
            DataTable dt = this.GetData(@"SELECT UNIQUEID,FORMNUM,QUARTER,ORGRRRNUM,ORGFILEDDATE FROM ACKNUMORG");

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    AccessAcknowledgement ack = new AccessAcknowledgement();
                    // -1 is sent as @ACKID and is then replaced by the scalar the procedure
                    // returns, so the object ends up holding the SQL-side id.
                    ack.AckID = -1;
                    ack.BranchID = this.branchId;
                    ack.AccUniqueID = Common.ConvertToInt(dr["UNIQUEID"]);
                    // FORMNUM is compared as text: "24" gives 1 and "26" gives 2. Any other value
                    // gives 3, including "27", an empty value or "24" padded with spaces.
                    ack.FormID = Convert.ToString(dr["FORMNUM"]) == "24" ? 1 : Convert.ToString(dr["FORMNUM"]) == "26" ? 2 : 3;
                    ack.QuarterID = Common.ConvertToInt(dr["QUARTER"]);
                    ack.RRNO = Convert.ToString(dr["ORGRRRNUM"]);
                    ack.RRDate = Common.ConvertToDateTime(dr["ORGFILEDDATE"]);

                    this.ackDetails.Add(ack);

                    // The command text is set again for every row because the
                    // revised-acknowledgement branch below switches the shared command to a
                    // different procedure.
                    cmd.CommandText = "USP_TDS_SaveAcknowledgementDetail";

                    // The command is shared by all import steps, so the parameters of the previous
                    // call must be cleared before new ones are added.
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@ACKID", SqlDbType.Int).Value = ack.AckID;
                    cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = ack.FormID;
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = this.branchId;
                    cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = ack.QuarterID;

                    // Optional parameters are added only when they hold a value: a non-null RRNO
                    // and dates that differ from Common.DefaultDate. When one is left out, the
                    // procedure's own default for it applies.
                    if (ack.RRNO != null)
                    {
                        cmd.Parameters.Add("@ORGNUM", SqlDbType.VarChar).Value = ack.RRNO;
                    }
                    if (ack.RRDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@ORGFILEDDATE", SqlDbType.SmallDateTime).Value = ack.RRDate;
                    }
                    // EReturnGeneratedDate, IsValid and IsNillReturn are not filled from the
                    // Access row, so what is sent for them depends on how AccessAcknowledgement
                    // initialises them.
                    if (ack.EReturnGeneratedDate != Common.DefaultDate)
                    {
                        cmd.Parameters.Add("@ERETURNGENDATE", SqlDbType.SmallDateTime).Value = ack.EReturnGeneratedDate;
                    }

                    cmd.Parameters.Add("@ISVALID", SqlDbType.Bit).Value = ack.IsValid;
                    cmd.Parameters.Add("@ISNILLRETURN", SqlDbType.Bit).Value = ack.IsNillReturn;

                    // The returned scalar becomes the acknowledgement id. Only an id greater than
                    // zero leads on to saving the revised acknowledgements below.
                    ack.AckID = Common.ConvertToInt(cmd.ExecuteScalar());

                    if (ack.AckID > 0)
                    {
                        // Revised rows are looked up by the Access UNIQUEID, not by the new SQL
                        // id, because that is the key ACKNUMREV uses.
                        List<AccessAcknowledgementDetails> revisedAcks = this.GetRevisedAckDetails(ack.AccUniqueID);

                        if (revisedAcks.Count > 0)
                        {
                            // Switching the command text here is safe because the next original
                            // row sets it back to the original-acknowledgement procedure.
                            cmd.CommandText = "USP_TDS_SaveRevAcknowledgementDetail";

                            foreach (AccessAcknowledgementDetails revAck in revisedAcks)
                            {
                                cmd.Parameters.Clear();

                                // RevAckID is always -1 as built by GetRevisedAckDetails, and it
                                // is passed as the @STATUSID value.
                                cmd.Parameters.Add("@STATUSID", SqlDbType.Int).Value = revAck.RevAckID;
                                cmd.Parameters.Add("@REVNUM", SqlDbType.VarChar).Value = revAck.RevRRNO;
                                
                                if (revAck.RevRRDate != Common.DefaultDate)
                                {
                                    cmd.Parameters.Add("@REVFILEDDATE", SqlDbType.SmallDateTime).Value = revAck.RevRRDate;
                                }
                                // Each revised row is tied to the SQL id of its original, so the
                                // original must be saved before its revisions.
                                cmd.Parameters.Add("@ACKID", SqlDbType.Int).Value = ack.AckID;

                                cmd.ExecuteNonQuery();
                            } 
                        }                       
                    }
                }
            }
        }

        /// <summary>
        /// 21/08/2015
        /// Populates all the Revised Ack Details of the original Ack detail to a list 
        /// </summary>
        /// <param name="ackID"></param>
        /// <returns></returns>
        private List<AccessAcknowledgementDetails> GetRevisedAckDetails(int ackID)
        {
            // OleDb binds parameters by position through the ? placeholder, so the parameter name
            // is ignored and only its order counts.
            DataTable dt = this.GetData(@"SELECT REVRRRNUM,REVFILEDDATE FROM ACKNUMREV WHERE UNIQUEID=?", new OleDbParameter("@UNIQUEID", ackID));

            // When no revised rows exist, the method still returns a list, just an empty one, so
            // the caller can test Count without a null check.
            if (dt.Rows.Count > 0)
            {
                List<AccessAcknowledgementDetails> revisedAcks = new List<AccessAcknowledgementDetails>();

                foreach (DataRow dr in dt.Rows)
                {
                    AccessAcknowledgementDetails revAck = new AccessAcknowledgementDetails();
                    // -1 marks the row as not yet saved. SaveAckDetails passes it through
                    // unchanged.
                    revAck.RevAckID = -1;
                    revAck.RevRRNO = Convert.ToString(dr["REVRRRNUM"]);
                    revAck.RevRRDate = Common.ConvertToDateTime(dr["REVFILEDDATE"]);

                    revisedAcks.Add(revAck);
                }

                return revisedAcks;
            }

            return new List<AccessAcknowledgementDetails>();
        }

        private void SaveDeductors(SqlCommand cmd)
        {
            // Rebuilt on every call, so repeating an import does not add entries left over from an
            // earlier run.
            this.deductors = new List<AccessDeductor>();

            DataTable dt = this.GetData(@"SELECT NAMEOFDEDUCTOR,EMPADDRESS1,EMPADDRESS2,EMPADDRESS3,EMPADDRESS4,
                                            EMPADDRESS5,EMPSTATE,ADDCHANGE,TANOFDEDUCTOR,PANOFTAN,EMPPIN,EMPEMAIL,EMPSTDCODE,EMPTELEPHONE,RESIDENTYN,
                                            TDSEXISTING,EMPFAX,ERETURN,QUARTER,FINANCIALYEAR,RESPERSONNAME,RESPERSONDESIGN,RESPERSONADD1,RESPERSONADD2,
                                            RESPERSONADD3,RESPERSONADD4,RESPERSONADD5,RESPERSONSTATE,RESPERSONPIN,RESPERSONEMAIL,RESPERSONSTDCODE,
                                            RESPERSONTELEPHONE,RESPERSONFATHER,RESPERSONMALE,RESPERSONADDCNG,RESPERSONFAX,AOAPPROVAL,AOAPPROVALNUM,STATUS,DEDTRTYPE,
                                            GOVTSTATECODE,PAOCODE,PAOREGNO,DDOCODE,DDOREGNO,MINISTRYCODE,MINISTRYOTHER,QUARTER,TANREGNO FROM FORM24BHR");

            // The number of rows chooses the mapping to quarters. With 1, 4 or 5 rows, exactly
            // four deductors are built. Any other count leaves the list empty, so no deductor or
            // responsible person is saved.
            if (dt.Rows.Count > 0)
            {
                // A single row is used for all four quarters. It is mapped again on each pass and
                // then given Quarter 1, 2, 3 and 4 in turn.
                if (dt.Rows.Count == 1)
                {
                    AccessDeductor deductor = new AccessDeductor();

                    for (int i = 1; i <= 4; i++)
                    {
                        deductor = this.GetDeductorFromDataRow(dt.Rows[0]);

                        deductor.Quarter = (Quarter)i;
                        this.deductors.Add(deductor);

                    }
                }
                else if (dt.Rows.Count == 5)
                {
                    AccessDeductor deductor = new AccessDeductor();

                    for (int i = 1; i <= 4; i++)
                    {
                        deductor = this.GetDeductorFromDataRow(dt.Rows[i]);   //SKIP 1ST ENTRY

                        // SET QUARTER
                        deductor.Quarter = (Quarter)i;
                        this.deductors.Add(deductor);
                    }
                }
                else if (dt.Rows.Count == 4)
                {
                    AccessDeductor deductor = new AccessDeductor();

                    // With four rows the index is shifted by one, so row 0 becomes quarter 1 and
                    // row 3 becomes quarter 4.
                    for (int i = 0; i <= 3; i++)
                    {
                        deductor = this.GetDeductorFromDataRow(dt.Rows[i]);

                        // SET QUARTER
                        deductor.Quarter = (Quarter)(i + 1);
                        this.deductors.Add(deductor);
                    }
                }

                #region SAVE DEDUCTORS

                // Each deductor is saved separately with its own quarter. For the single-row case
                // this means four saves of the same Access data.
                foreach (AccessDeductor deductor in this.deductors)
                {
                    cmd.CommandText = "USP_TDS_SaveDeductor";

                    cmd.Parameters.Clear();

                    cmd.Parameters.Add("@DEDUCTORID", SqlDbType.Int).Value = deductor.DeductorID;
                    cmd.Parameters.Add("@DEDUCTORNAME", SqlDbType.VarChar).Value = deductor.DeductorName;
                    cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = this.branchId;
                    cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = deductor.Address1;
                    cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = deductor.Address2;
                    cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = deductor.Address3;
                    cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = deductor.Address4;
                    cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = deductor.Address5;
                    cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = deductor.StateID;
                    cmd.Parameters.Add("@ISADDRCHANGED", SqlDbType.Bit).Value = deductor.AddressChange;
                    cmd.Parameters.Add("@FINANCIALYEAR", SqlDbType.Int).Value = deductor.FinancialYear;
                    cmd.Parameters.Add("@TAN", SqlDbType.VarChar).Value = deductor.TAN;
                    cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = deductor.PAN;
                    cmd.Parameters.Add("@PINCODE", SqlDbType.Int).Value = deductor.PinCode;
                    cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = deductor.EmailAddress;
                    cmd.Parameters.Add("@STDCODE", SqlDbType.VarChar).Value = deductor.STDCode;
                    cmd.Parameters.Add("@PHONENO", SqlDbType.VarChar).Value = deductor.PhoneNumber;
                    cmd.Parameters.Add("@ISRESIDENT", SqlDbType.Bit).Value = deductor.IsResident;
                    cmd.Parameters.Add("@ISTDSEXISTING", SqlDbType.Bit).Value = deductor.IsTDSExisting;
                    cmd.Parameters.Add("@FAXNO", SqlDbType.VarChar).Value = deductor.FaxNumber;
                    cmd.Parameters.Add("@RETURNTYPE", SqlDbType.TinyInt).Value = deductor.ReturnType;
                    cmd.Parameters.Add("@ISAOAPPROVED", SqlDbType.Bit).Value = deductor.IsAOApproved;
                    cmd.Parameters.Add("@AOAPPROVALNUM", SqlDbType.VarChar).Value = deductor.AOApprovalNumber;
                    cmd.Parameters.Add("@AODESIGNATION", SqlDbType.VarChar).Value = deductor.AODesignation;
                    // The quarter enum is cast to short and sent as an Int parameter. For example,
                    // quarter 3 is sent as 3.
                    cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (short)deductor.Quarter;
                    cmd.Parameters.Add("@STATUSID", SqlDbType.Int).Value = deductor.StatusID;
                    cmd.Parameters.Add("@DEDUCTORTYPEID", SqlDbType.Int).Value = deductor.DeductorTypeID;
                    cmd.Parameters.Add("@GOVTADDSTATEID", SqlDbType.Int).Value = deductor.GovtAddStateID;
                    cmd.Parameters.Add("@GOVTADDPAOCODE", SqlDbType.VarChar).Value = deductor.GovtAddPAOCode;
                    cmd.Parameters.Add("@GOVTADDPAOREGNNO", SqlDbType.VarChar).Value = deductor.GovtAddPAORegnNo;
                    cmd.Parameters.Add("@GOVTADDDDOCODE", SqlDbType.VarChar).Value = deductor.GovtAddDDOCode;
                    cmd.Parameters.Add("@GOVTADDDDOREGNNO", SqlDbType.VarChar).Value = deductor.GovtAddDDORegnNo;
                    cmd.Parameters.Add("@GOVTADDMINISTRY", SqlDbType.Int).Value = deductor.GovtAddMinistry;
                    cmd.Parameters.Add("@GOVTADDOTHERNAME", SqlDbType.VarChar).Value = deductor.GovtAddOtherName;
                    // @TANREGISTRATION is always sent as an empty string, whatever TANREGNO holds
                    // in the Access row.
                    cmd.Parameters.Add("@TANREGISTRATION", SqlDbType.VarChar).Value = "";

                    // The scalar is the saved deductor's id. The responsible person is written
                    // only when this id is greater than zero.
                    int deductorID = Common.ConvertToInt(cmd.ExecuteScalar());

                    if (deductorID > 0)
                    {
                        if (deductor.ResponsiblePersons != null)
                        {
                            cmd.CommandText = "USP_TDS_SaveResponsiblePerson";

                            cmd.Parameters.Clear();

                            // The new id is stored on the person object before the parameters are
                            // built, so @DEDUCTORID below carries the id just returned.
                            deductor.ResponsiblePersons.DeductorID = deductorID;                            

                            cmd.Parameters.Add("@PERSONID", SqlDbType.Int).Value = deductor.ResponsiblePersons.PersonID;
                            cmd.Parameters.Add("@DEDUCTORID", SqlDbType.Int).Value = deductor.ResponsiblePersons.DeductorID;
                            cmd.Parameters.Add("@PERSONNAME", SqlDbType.VarChar).Value = deductor.ResponsiblePersons.PersonName;
                            cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = deductor.ResponsiblePersons.Address1;
                            cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = deductor.ResponsiblePersons.Address2;
                            cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = deductor.ResponsiblePersons.Address3;
                            cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = deductor.ResponsiblePersons.Address4;
                            cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = deductor.ResponsiblePersons.Address5;
                            cmd.Parameters.Add("@PINCODE", SqlDbType.Int).Value = deductor.ResponsiblePersons.PinCode;
                            cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = deductor.ResponsiblePersons.StateID;
                            cmd.Parameters.Add("@ISADDRCHANGED", SqlDbType.Bit).Value = deductor.ResponsiblePersons.AddressChange;
                            cmd.Parameters.Add("@STDCODE", SqlDbType.VarChar).Value = deductor.ResponsiblePersons.STDCode;
                            cmd.Parameters.Add("@PHONENUMBER", SqlDbType.VarChar).Value = deductor.ResponsiblePersons.PhoneNumber;
                            cmd.Parameters.Add("@DESIGNATION", SqlDbType.VarChar).Value = deductor.ResponsiblePersons.Designation;
                            cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = deductor.ResponsiblePersons.EmailAddress;
                            cmd.Parameters.Add("@MOBILENO", SqlDbType.VarChar).Value = deductor.ResponsiblePersons.MobileNumber;
                            cmd.Parameters.Add("@FAXNO", SqlDbType.VarChar).Value = deductor.ResponsiblePersons.FaxNumber;
                            cmd.Parameters.Add("@GENDER", SqlDbType.Char).Value = deductor.ResponsiblePersons.Gender;
                            cmd.Parameters.Add("@FATHERNAME", SqlDbType.VarChar).Value = deductor.ResponsiblePersons.FatherName;

                            // Saving the person uses the same shared command and transaction, so a
                            // failure here rolls back the deductor as well.
                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// Imports all Access data for the branch in a single transaction
        /// </summary>
        /// <param name="importAccessData"></param>
        /// <param name="finYear"></param>
        /// <returns></returns>
        public string SaveImportAccessData(ImportAccessData importAccessData, int finYear)
        {
            // Opening the connection, starting the transaction and CheckFinYear all run before the
            // try block. A failure in any of them reaches the caller as an exception rather than
            // as a status string.
            SqlConnection conn = DB.Connection as SqlConnection;

            conn.Open();

            SqlTransaction sqlTrans = conn.BeginTransaction();

            int DatabaseFinancialYear = CheckFinYear();

            string ImportSuccessStatus = "";

            // Only the first four digits of the database year are compared with finYear. For
            // example, if CheckFinYear returns 20152016, the prefix "2015" matches a finYear of
            // 2015. A value shorter than four digits makes Substring throw, which the catch turns
            // into a rollback and a returned message.
            try
            {
                //Checking If Access FinacialYear And Database FinacialYear Are The Same
                if (DatabaseFinancialYear.ToString().Substring(0, 4) == finYear.ToString())
                {
                    // branchId must be set before any Save step runs, because those steps read it
                    // for their inserts.
                    this.branchId = importAccessData.BranchID;

                    // DECLARE SQL COMMAND WITH TRANSACTION
                    SqlCommand cmd = new SqlCommand();
                    // Every step changes only CommandText and Parameters, so all procedure calls
                    // run on this connection within the one transaction.
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Connection = conn;
                    cmd.Transaction = sqlTrans;

                    // REMOVE EXISTING DATA FROM DATABASE
                    this.DeleteAllData(this.branchId, cmd);

                    // The steps run in the order written. The deduction-challan link steps come
                    // last, after the deductions, challans and deductors have been saved.
                    this.SaveBanks(cmd);

                    this.SaveEmployees(cmd);

                    this.SaveNonEmployees(cmd);

                    this.SaveForm24Deductions(cmd);
                    this.SaveForm26Deductions(cmd);
                    this.SaveForm27Deductions(cmd);

                    this.SaveForm24Challans(cmd);
                    this.SaveForm26Challans(cmd);
                    this.SaveForm27Challans(cmd);

                    this.SaveSalaryDetails(cmd);

                    this.SaveAckDetails(cmd);

                    this.SaveDeductors(cmd);

                    this.SaveDeductionChallanLinkForm24(cmd);
                    this.SaveDeductionChallanLinkForm27(cmd);
                    this.SaveDeductionChallanLinkForm26(cmd);

                    // The commit is reached only if every step above completes without throwing.
                    // Nothing is visible to other connections before then.
                    sqlTrans.Commit();

                    ImportSuccessStatus = "Success";
                }
                else
                {
                    // On a mismatch nothing is deleted or written. The open transaction is neither
                    // committed nor rolled back here; it ends when the connection is closed in
                    // finally.
                    ImportSuccessStatus = "FinYear mismatch";
                }
            }
            catch (Exception ex)
            {
                // The exception message is returned instead of thrown, so the only sign of failure
                // the caller sees is that the result is not "Success".
                ImportSuccessStatus = ex.Message;
                sqlTrans.Rollback();
            }
            finally
            {
                // DISCONNECT CONNECTION
                if (conn.State != ConnectionState.Closed)
                    conn.Close();

                // The connection obtained from DB.Connection is closed and disposed on every path,
                // whatever the outcome.
                conn.Dispose();
            }

            return ImportSuccessStatus;
        }

        /// <summary>
        /// 21/08/15
        /// Gets the Chapter VI-A Details of an employee and saves it to a list
        /// </summary>
        /// <param name="empSlNo"></param>
        /// <returns></returns>
        private List<ChapterVIADetails> GetChapterVIADetails(int empSlNo)
        {
            // SECTION is bracketed in the SQL text. The employee serial number is bound through
            // the positional ? placeholder.
            DataTable dt = this.GetData(@"SELECT [SECTION],GRSAMT,QAMT,TOTAMT,REMARKS FROM FORM24C6A WHERE EMPSERIALNO=?", new OleDbParameter("@EMPSERIALNO", empSlNo));

            if (dt.Rows.Count > 0)
            {
                List<ChapterVIADetails> chapterVIADetails = new List<ChapterVIADetails>();

                foreach (DataRow dr in dt.Rows)
                {
                    ChapterVIADetails details = new ChapterVIADetails();
                    // -1 marks the detail as new. The amounts are converted with
                    // Common.ConvertToDouble, and the section text is converted through
                    // GetSalarySectionID.
                    details.ChapterVIADetailID = -1;
                    details.SalarySectionID = this.GetSalarySectionID(Convert.ToString(dr["SECTION"]));
                    details.GrossAmount = Common.ConvertToDouble(dr["GRSAMT"]);
                    details.QualifyingAmount = Common.ConvertToDouble(dr["QAMT"]);
                    details.DeductibleAmount = Common.ConvertToDouble(dr["TOTAMT"]);
                    details.Remarks = Convert.ToString(dr["REMARKS"]);

                    chapterVIADetails.Add(details);
                }

                // As with GetRevisedAckDetails, the method returns an empty list rather than null
                // when the employee has no rows.
                return chapterVIADetails;
            }

            return new List<ChapterVIADetails>();
        }

        private DataTable GetData(string query, params OleDbParameter[] parameters)
        {
            // A new OleDb connection is created for each query, using the Access connection string
            // held by the class.
            OleDbConnection conn = new OleDbConnection(this._connectionString);
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;

            cmd.CommandText = query;

            // The check lets callers pass no parameters at all, as the unfiltered SELECTs in this
            // class do.
            if (parameters != null && parameters.Length > 0)
            {
                cmd.Parameters.AddRange(parameters);
            }

            OleDbDataAdapter da = new OleDbDataAdapter();

            DataTable dt = new DataTable();
            da.SelectCommand = cmd;
            // Fill opens the closed connection, reads all rows into the table and closes the
            // connection again, so this method needs no explicit Open.
            da.Fill(dt);

            return dt;
        }

        /// <summary>
        /// 21/08/15
        /// Get SectionID for respective Section
        /// </summary>
        /// <param name="sectionName">Section Name fetched direcly from Access</param>
        /// <returns>SectionID</returns>
        private int GetSectionID(string sectionName)
        {
            // The match is exact and case-sensitive, and ids start at 2. For example, "194A" gives
            // 5, while "194a" or an unknown section gives 0.
            int sectionID = 0;

            switch (sectionName)
            {
                case "192": sectionID = 2; break;
                case "193": sectionID = 3; break;
                case "194": sectionID = 4; break;
                case "194A": sectionID = 5; break;
                case "194B": sectionID = 6; break;
                case "194BB": sectionID = 7; break;
                case "194C": sectionID = 8; break;
                case "194D": sectionID = 9; break;
                case "194E": sectionID = 10; break;
                case "194EE": sectionID = 11; break;
                case "194F": sectionID = 12; break;
                case "194G": sectionID = 13; break;
                case "194H": sectionID = 14; break;
                case "194I": sectionID = 15; break;
                case "194J": sectionID = 16; break;
                case "195": sectionID = 17; break;
                case "196A": sectionID = 18; break;
                case "196B": sectionID = 19; break;
                case "196C": sectionID = 20; break;
                case "196D": sectionID = 21; break;
                case "194LA": sectionID = 22; break;
            }

            return sectionID;
        }

        private int GetSalarySectionID(string secName)
        {
            // The match is exact. For example, "80CCD(1)" gives 20 and is kept distinct from
            // "80CCD", which gives 5. Unknown text, including the same code with spaces, gives 0.
            int sectionID = 0;

            switch (secName)
            {
                case "16(ii)": sectionID = 1; break;
                case "16(iii)": sectionID = 2; break;
                case "80C": sectionID = 3; break;
                case "80CCC": sectionID = 4; break;
                case "80CCD": sectionID = 5; break;
                case "80D": sectionID = 6; break;
                case "80DD": sectionID = 7; break;
                case "80DDB": sectionID = 8; break;
                case "80E": sectionID = 9; break;
                case "80G": sectionID = 10; break;
                case "80GG": sectionID = 11; break;
                case "80QQB": sectionID = 12; break;
                case "80RRB": sectionID = 13; break;
                case "80U": sectionID = 14; break;
                case "80CCF": sectionID = 15; break;
                case "80GGA": sectionID = 16; break;
                case "80GGC": sectionID = 17; break;
                case "80TTA": sectionID = 18; break;
                case "80CCG": sectionID = 19; break;
                case "80CCD(1)": sectionID = 20; break;
                case "80CCD(2)": sectionID = 21; break;
            }

            return sectionID;
        }

        private int GetSalutation(string title)
        {
            // Only "Mr." is recognised, giving 3. Every other title, and null, falls through to 0.
            int salutation = 0;

            switch (title)
            {
                case "Mr.": salutation = 3; break;
            }

            return salutation;
        }

        /// <summary>
        /// 21/08/2015
        /// Get DeductorTypeID for respective DeductorType
        /// </summary>
        /// <param name="deductorType">DeductorType fetched direcly from Access</param>
        /// <returns>DeductorTypeID</returns>
        private int GetDeductorTypeID(string deductorType)
        {
            // Single-letter Access codes map to ids 1 to 16 by exact, case-sensitive match. For
            // example, "K" gives 14, while a lowercase "k" or an empty value gives 0.
            int deductorTypeID = 0;

            switch (deductorType)
            {
                case "G": deductorTypeID = 1; break;
                case "H": deductorTypeID = 2; break;
                case "A": deductorTypeID = 3; break;
                case "L": deductorTypeID = 4; break;
                case "N": deductorTypeID = 5; break;
                case "S": deductorTypeID = 6; break;
                case "D": deductorTypeID = 7; break;
                case "E": deductorTypeID = 8; break;
                case "J": deductorTypeID = 9; break;
                case "P": deductorTypeID = 10; break;
                case "T": deductorTypeID = 11; break;
                case "B": deductorTypeID = 12; break;
                case "M": deductorTypeID = 13; break;
                case "K": deductorTypeID = 14; break;
                case "F": deductorTypeID = 15; break;
                case "Q": deductorTypeID = 16; break;
            }

            return deductorTypeID;
        }

        /// <summary>
        /// 21/08/2015
        /// Get StatusID for respective Status
        /// </summary>
        /// <param name="deductorStatus">Status fetched direcly from Access</param>
        /// <returns>StatusID</returns>
        private int GetDeductorStatus(string deductorStatus)
        {
            // "C" gives 1 and "O" gives 2. Any other value leaves the status id at 0.
            int statusid = 0;

            switch (deductorStatus)
            {
                case "C": statusid = 1; break;
                case "O": statusid = 2; break;
            }

            return statusid;
        }
    }
}
