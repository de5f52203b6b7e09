/*
 * Reads and writes deductor records, their responsible persons, lookup lists, TAN checks,
 * data-audit rows and grievance records through SQL Server stored procedures. Each method builds
 * its own SqlCommand of type StoredProcedure, names the procedure, attaches named parameters and
 * hands the command to one of DB's helpers: GetDataReader, ExecuteScalar, ExecuteNonQuery or
 * GetDataSet. Reader results are mapped by helpers such as GetDeductorsFromDataReader, and scalar
 * results are converted with Convert or Common. Saving is multi-step: SaveDeductor calls
 * GetDeductorID for each selected quarter, saves the deductor row, then calls
 * SaveResponsiblePerson with the new ID. DeleteDeductor calls DeleteResponsiblePerson in the same
 * way. No instance fields are kept, so every call builds and disposes its own command.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;



namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Every public method here overrides a member of DeductorDAO, so callers working against the
    /// base type reach this SQL Server implementation.
    /// </summary>
    public  class SqlDeductor : DeductorDAO
    {

        /// <summary>
        /// Gets the deductor detail.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <returns></returns>

        #region GetDeductorsDetail

        public override List<Deductor> GetDeductorsDetail(int branchID, int quarter)
        {
            // Stays null only if the mapping helper returns null, because the assignment inside
            // the using block always runs.
            List<Deductor> deductor = null;
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_GetDeductorAndResponsiblePerson";
                // Sends no @FORMID, unlike GetDeductorDetail, which calls the same procedure; here
                // the quarter arrives as a plain int rather than the Quarter enum.
                SqlParameter[] parameters = { new SqlParameter("@BranchID", branchID),new SqlParameter("@Quarter",quarter) };
                sqlCommand.Parameters.AddRange(parameters);
                // The reader is wrapped in using, so it is disposed even if
                // GetDeductorsFromDataReader throws; the explicit Close and Dispose below only
                // release it earlier on the normal path.
                using (DbDataReader dataReader = DB.GetDataReader(sqlCommand))
                {
                    deductor = GetDeductorsFromDataReader(dataReader);
                    // Guards against DB.GetDataReader having returned null; a using statement
                    // accepts a null resource, but calling Close on it would throw.
                    if (dataReader != null)
                    {
                        dataReader.Close();
                        dataReader.Dispose();
                    }
                }
                return deductor;
            }

        }

        #endregion

        #region GetDeductorDetail

        /// <summary>
        /// Gets the deductor detail.
        /// </summary>
        /// <param name="branchID">The branch ID.</param>
        /// <param name="formid">The formid.</param>
        /// <param name="quarter">The quarter.</param>
        /// <returns></returns>
        public override Deductor GetDeductorDetail(int branchID, int formID, Quarter quarter)
        {
            // Returned as null if the mapping helper yields nothing.
            Deductor deductor = null;

            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_GetDeductorAndResponsiblePerson";
                // Same procedure as GetDeductorsDetail, with @FORMID added; the Quarter enum is
                // passed as the parameter value.
                SqlParameter[] parameters = { new SqlParameter("@BranchID", branchID), new SqlParameter("@FORMID", formID), new SqlParameter("@Quarter", quarter) };
                sqlCommand.Parameters.AddRange(parameters);
                using (DbDataReader dataReader = DB.GetDataReader(sqlCommand))
                {
                    deductor = GetDeductorFromReader(dataReader);
                    if (dataReader != null)
                    {
                        dataReader.Close();
                        dataReader.Dispose();
                    }
                }
                return deductor;
            }

        }

        #endregion

        #region SaveDeductor

        /// <summary>
        /// Saves the deductor.
        /// </summary>
        /// <param name="deductor">The deductor.</param>
        /// <returns></returns>


        public override int SaveDeductor(Deductor deductor, bool IsOverWrite, string quarters)
        {
            // quarters is expected to be a comma-separated list of quarter names; a null string
            // throws here before any database work starts.
            string[] arr = quarters.Split(',');
            int deductorID = 0;
            // The default value is overwritten on both branches below, so it never reaches the
            // loop.
            Quarter end = new Quarter();
           
                // IsOverWrite widens the range from the deductor's own quarter through Quarter4.
                // Otherwise end equals the starting quarter, so the loop runs at most once.
                if (IsOverWrite)
                {
                    end = Quarter.Quarter4;
                }
                else
                {
                    end = deductor.Quarter;
                }
                // Walks quarters upward from deductor.Quarter, inclusive of end. If
                // deductor.Quarter already exceeds end, nothing is saved and 0 is returned.
                while (deductor.Quarter <= end)
                {
                    // This is a substring test on the whole quarters string, matched against the
                    // enum's name such as Quarter4. A quarter in range but not named in the list
                    // is skipped, yet still advances the loop.
                    if (quarters.Contains(Convert.ToString(deductor.Quarter)))
                    {
                        // Looks up the existing ID for this branch and quarter, so the same
                        // Deductor object can be saved once per quarter. Each pass overwrites
                        // DeductorID on the caller's object.
                        deductor.DeductorID = GetDeductorID(deductor.BranchID, deductor.Quarter);
                        using (SqlCommand sqlCommand = new SqlCommand())
                        {
                            sqlCommand.CommandType = CommandType.StoredProcedure;
                            sqlCommand.CommandText = "USP_TDS_SaveDeductor";
                            // Every property is sent as-is; how null strings or other values are
                            // treated is left to the procedure.
                            SqlParameter[] parameters = {new SqlParameter("@DEDUCTORID",deductor.DeductorID), new SqlParameter("@DEDUCTORNAME",deductor.DeductorName), 
                                              new SqlParameter("@BRANCHID",deductor.BranchID),new SqlParameter("@ADDRESS1", deductor.Address1),
                                              new SqlParameter("@ADDRESS2",deductor.Address2),new SqlParameter("@ADDRESS3",deductor.Address3),
                                              new SqlParameter("@ADDRESS4", deductor.Address4),new SqlParameter("@ADDRESS5",deductor.Address5),new SqlParameter("@STATEID",deductor.StateID),
                                              new SqlParameter("@ISADDRCHANGED", deductor.AddressChange),new SqlParameter("@FINANCIALYEAR",deductor.FinancialYear),
                                              new SqlParameter("@TAN",deductor.TAN),new SqlParameter("@PAN",deductor.PAN),
                                              new SqlParameter("@PINCODE", deductor.PinCode),new SqlParameter("@EMAILADDRESS",deductor.EmailAddress),
                                              new SqlParameter("@STDCODE",deductor.STDCode),new SqlParameter("@PHONENO",deductor.PhoneNumber),
                                              new SqlParameter("@ISRESIDENT",deductor.IsResident),new SqlParameter("@ISTDSEXISTING",deductor.IsTDSExisting),
                                              new SqlParameter("@RETURNTYPE",deductor.ReturnType),new SqlParameter("@FAXNO",deductor.FaxNumber),
                                              new SqlParameter("@ISAOAPPROVED",deductor.IsAOApproved),new SqlParameter("@AOAPPROVALNUM",deductor.AOApprovalNumber),
                                              new SqlParameter("@AODESIGNATION",deductor.AODesignation),new SqlParameter("@QUARTER",deductor.Quarter),
                                              new SqlParameter("@STATUSID",deductor.StatusID),new SqlParameter("@DEDUCTORTYPEID",deductor.DeductorTypeID),
                                              new SqlParameter("@GOVTADDSTATEID", deductor.GovtAddStateID),new SqlParameter("@GOVTADDPAOCODE",deductor.GovtAddPAOCode),
                                              new SqlParameter("@GOVTADDPAOREGNNO", deductor.GovtAddPAORegnNo),new SqlParameter("@GOVTADDDDOCODE", deductor.GovtAddDDOCode),
                                              new SqlParameter("@GOVTADDDDOREGNNO",deductor.GovtAddDDORegnNo),new SqlParameter("@GOVTADDMINISTRY",deductor.GovtAddMinistry),
                                              new SqlParameter("@GOVTADDOTHERNAME",deductor.GovtAddOtherName),new SqlParameter("@TANREGISTRATION",deductor.TanRegistrationNo),
                                              new SqlParameter("@GOVTADDAIN",deductor.GovtAddAIN),new SqlParameter("@GOVTADDMAINMINISTRY",deductor.GovtAddMainMinistry),
                                              new SqlParameter("@ALTERNATEEMAIL",deductor.AlternateEmailAddress),new SqlParameter("@ALTERNATESTD",deductor.AlternateSTDCode),
                                              new SqlParameter("@ALTERNATEPHONE",deductor.AlternatePhoneNumber),new SqlParameter("@GSTIN",deductor.GSTIN)};
                            sqlCommand.Parameters.AddRange(parameters);
                            // Convert.ToInt32 turns a null scalar into 0 and throws on DBNull.
                            // Only a positive ID lets the responsible person be saved.
                            deductorID = Convert.ToInt32(DB.ExecuteScalar(sqlCommand));

                            // When the deductor save yields 0 or less, the responsible person is
                            // not written, and deductorID keeps that non-positive value for this
                            // quarter.
                            if (deductorID > 0)
                            {
                                // Links the responsible person to the ID just returned, so the
                                // child row follows the deductor saved in this pass.
                                deductor.ResponsiblePersons.DeductorID = deductorID;
                                // Replaces the deductor ID with SaveResponsiblePerson's result.
                                // What the method finally returns is therefore this value from the
                                // last quarter that was processed, not a deductor ID.
                                deductorID = SaveResponsiblePerson(deductor.ResponsiblePersons);
                            }
                        }
                    }
                    // Advances by casting through int. After the loop the caller's
                    // deductor.Quarter is left one step past end, for example just past Quarter4
                    // when overwriting.
                    deductor.Quarter = (Quarter)((int)deductor.Quarter + 1);
            }
            // Holds 0 if no quarter in range matched the list. If later quarters were skipped, it
            // holds the result from the last matching quarter.
            return deductorID;
        }

        #endregion

        #region SaveResponsiblePerson

        /// <summary>
        /// Saves the responsible person.
        /// </summary>
        /// <param name="responsiblePerson">The responsible person.</param>
        /// <returns></returns>
        public override int SaveResponsiblePerson(ResponsiblePerson responsiblePerson)
        {
            int i = 0;
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_SaveResponsiblePerson";
                // PersonID and DeductorID are both sent, so the procedure receives the key of the
                // person and the deductor set by SaveDeductor; all other fields are copied
                // straight from the object.
                SqlParameter[] parameters = { new SqlParameter("@PERSONID",responsiblePerson.PersonID), new SqlParameter("@DEDUCTORID",responsiblePerson.DeductorID), 
                                              new SqlParameter("@PERSONNAME",responsiblePerson.PersonName),new SqlParameter("@ADDRESS1", responsiblePerson.Address1),
                                              new SqlParameter("@ADDRESS2",responsiblePerson.Address2),new SqlParameter("@ADDRESS3",responsiblePerson.Address3),
                                              new SqlParameter("@ADDRESS4", responsiblePerson.Address4),new SqlParameter("@ADDRESS5",responsiblePerson.Address5),
                                              new SqlParameter("@PINCODE",responsiblePerson.PinCode),new SqlParameter("@STATEID",responsiblePerson.StateID),
                                              new SqlParameter("@ISADDRCHANGED",  responsiblePerson.AddressChange),new SqlParameter("@STDCODE",responsiblePerson.STDCode),
                                              new SqlParameter("@PHONENUMBER",responsiblePerson.PhoneNumber),new SqlParameter("@DESIGNATION",responsiblePerson.Designation),
                                              new SqlParameter("@EMAILADDRESS",responsiblePerson.EmailAddress),new SqlParameter("@MOBILENO", responsiblePerson.MobileNumber),
                                              new SqlParameter("@FAXNO", responsiblePerson.FaxNumber),new SqlParameter("@GENDER",responsiblePerson.Gender),
                                              new SqlParameter("@FATHERNAME",responsiblePerson.FatherName),new SqlParameter("@ALTERNATEEMAIL",responsiblePerson.AlternateEmailAddress),
                                              new SqlParameter("@ALTERNATESTD",responsiblePerson.AlternateSTDCode),new SqlParameter("@ALTERNATEPHONE",responsiblePerson.AlternatePhoneNumber)};
                sqlCommand.Parameters.AddRange(parameters);
                // The ExecuteNonQuery result is returned unchanged, and SaveDeductor passes it
                // back to its own caller.
                i = DB.ExecuteNonQuery(sqlCommand);
            }
            return i;
        }

        #endregion

        #region DeleteDeductor

        /// <summary>
        /// Deletes the deductor.
        /// </summary>
        /// <param name="deductor">The deductor.</param>
        /// <returns></returns>
        public override int DeleteDeductor(Deductor deductor)
        {
            int i = 0;
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_DeleteDeductor";
                // Only the ID is read from the deductor; any other property values have no effect
                // on the delete.
                SqlParameter parameters = new SqlParameter("@DEDUCTORID", deductor.DeductorID);
                sqlCommand.Parameters.Add(parameters);
                i = DB.ExecuteNonQuery(sqlCommand);
                // The responsible person is removed only when the deductor delete reports a
                // positive result; otherwise the person row is left and that result is returned.
                if (i > 0)
                {
                    // Uses the PersonID carried on deductor.ResponsiblePersons, so the caller must
                    // have it populated. The returned value becomes the person delete's result.
                    i = DeleteResponsiblePerson(deductor.ResponsiblePersons.PersonID);
                }
            }
            return i;
        }
        #endregion

        #region DeleteResponsiblePerson

        public override int DeleteResponsiblePerson(int personID)
        {
            int i = 0;
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_DeleteResponsiblePerson";
                // Deletes by person ID alone, independent of any deductor.
                SqlParameter parameters = new SqlParameter("@PERSONID", personID);
                sqlCommand.Parameters.Add(parameters);
                i = DB.ExecuteNonQuery(sqlCommand);
            }
            return i;
        }
        #endregion

        #region GetDeductorID

        public override int GetDeductorID(int branchID, Quarter quarter)
        {
            int i = 0;
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_GetDeductorID";
                SqlParameter[] parameters = { new SqlParameter("@BRANCHID",branchID),new SqlParameter("@QUARTER",quarter) };
                sqlCommand.Parameters.AddRange(parameters);
                // A null scalar becomes 0, which SaveDeductor then passes as @DEDUCTORID. A DBNull
                // value makes Convert.ToInt32 throw InvalidCastException.
                i = Convert.ToInt32(DB.ExecuteScalar(sqlCommand));
            }
            return i;
        }
        #endregion

        #region GetDeductorType

        /// <summary>
        /// Gets the deductor type.
        /// </summary>
        /// <returns></returns>
        public override List<DeductorType> GetDeductorType()
        {
            List<DeductorType> deductorType = null;
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_GetDeductorType";


                // Takes no parameters; the reader handling matches GetDeductorsDetail, with an
                // early close followed by using-based disposal.
                using (DbDataReader dataReader = DB.GetDataReader(sqlCommand))
                {
                    deductorType = GetDeductorTypeFromDataReader(dataReader);
                    if (dataReader != null)
                    {
                        dataReader.Close();
                        dataReader.Dispose();
                    }
                }
            }
            return deductorType;
        }
        #endregion

        #region GetMinistry
        public override List<Ministry> GetMinistry()
        {
            List<Ministry> ministry = null;
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_GetMinistry";


                // Same reader pattern as GetDeductorType, mapped through
                // GetMinistryTypeFromDataReader.
                using (DbDataReader dataReader = DB.GetDataReader(sqlCommand))
                {
                    ministry = GetMinistryTypeFromDataReader(dataReader);
                    if (dataReader != null)
                    {
                        dataReader.Close();
                        dataReader.Dispose();
                    }
                }
            }
            return ministry;
        }
        #endregion

        #region GetMainMinistry
        public override List<Ministry> GetMainMinistry()
        {
            List<Ministry> ministry = null;
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_GetMainMinistry";


                // Mirrors GetMinistry but calls a different procedure and mapper; both return
                // List<Ministry>.
                using (DbDataReader dataReader = DB.GetDataReader(sqlCommand))
                {
                    ministry = GetMainMinistryTypeFromDataReader(dataReader);
                    if (dataReader != null)
                    {
                        dataReader.Close();
                        dataReader.Dispose();
                    }
                }
            }
            return ministry;
        }
        #endregion

        #region GetDeductorCount
        public override int GetDeductorCount(int branchID, int quarter, bool isZoRoConcept)
        {


            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_GetDeductorCount";
                // The bool is sent as 1 or 0 under @ISZORO, so true becomes 1. The quarter is a
                // plain int here.
                SqlParameter[] parameters = { new SqlParameter("@BRANCHID", branchID), new SqlParameter("@QUARTER", quarter) ,new SqlParameter("@ISZORO",isZoRoConcept == true ? 1 : 0)};
                sqlCommand.Parameters.AddRange(parameters);
                return Common.ConvertToInt(DB.ExecuteScalar(sqlCommand));
            }
        }

        /// <summary>
        /// Overload without a quarter, calling a separate procedure that filters by branch and flag
        /// only.
        /// </summary>
        public override int GetDeductorCount(int branchID, bool isZoRoConcept)
        {

            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_GetDeductorCountOnBranchID";
                sqlCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                // Same 1/0 mapping as the quarter overload, under the same @ISZORO name.
                sqlCommand.Parameters.Add(new SqlParameter("@ISZORO", isZoRoConcept == true ? 1 : 0));
                return Common.ConvertToInt(DB.ExecuteScalar(sqlCommand));
            }
        }
        #endregion

        #region GetDeductorTAN
        public override string GetDeductorTAN(int branchID, bool isZoRoConcept)
        {

            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_GETDEDUCTORTAN";
                sqlCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                // The flag here is named @ISZOROCONCEPT, not @ISZORO as in GetDeductorCount; each
                // name must match its own procedure. False maps to 0 and true to 1.
                sqlCommand.Parameters.Add(new SqlParameter("@ISZOROCONCEPT", isZoRoConcept == false ? 0 : 1));
                return Common.ConvertToString(DB.ExecuteScalar(sqlCommand));
            }
        }

        /// <summary>
        /// Overload keyed by quarter instead of the flag; the int parameter type is what separates
        /// the two signatures.
        /// </summary>
        public override string GetDeductorTAN(int branchID, int quarter)
        {
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_GETDEDUCTORTANbasedonQuarter";
                sqlCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                sqlCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
                // The scalar is converted to a string by Common.ConvertToString.
                return Common.ConvertToString(DB.ExecuteScalar(sqlCommand));
            }
        }
        #endregion

        #region GetDeductorState

        public override int GetDeductorState(int branchID)
        {
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandText = "USP_TDS_GetDeductorStateForImport";
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                // Uses Convert.ToInt32 rather than Common.ConvertToInt, so a null scalar gives 0
                // and a DBNull scalar throws InvalidCastException.
                return Convert.ToInt32(DB.ExecuteScalar(sqlCommand));
            }
        }
        #endregion

        #region GetDeductorDetails
        public override List<Deductor> GetDeductorDetails()
        {
            // Created up front, so the caller gets an empty list rather than null when the reader
            // is null or has no rows.
            List<Deductor> deductors = new List<Deductor>();
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandText = "USP_TDS_GetAllDeductorDetail";
                sqlCommand.CommandType = CommandType.StoredProcedure;
                using (IDataReader dataReader = DB.GetDataReader(sqlCommand))
                {
                    if (dataReader != null)
                     {
                         while (dataReader.Read())
                         {
                             // Only BranchID and TAN are filled; every other Deductor property
                             // keeps its default. A DBNull BRANCHID makes Convert.ToInt32 throw,
                             // while a DBNull TAN becomes an empty string through ToString.
                             deductors.Add(new Deductor()
                             {
                                 BranchID = Convert.ToInt32(dataReader["BRANCHID"]),
                                 TAN = dataReader["TAN"].ToString()
                             });
                         }
                     }
                    // Returning inside both using blocks still disposes the reader and the
                    // command.
                    return deductors;
                }
            }
        }
        #endregion

        #region CheckDuplicateOfTAN
        public override string CheckDuplicateOfTAN(string TAN, int branchID)
        {
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_CheckDuplicateOfTAN";
                // The procedure's scalar is converted to a string by Common.ConvertToString.
                SqlParameter[] parameters = { new SqlParameter("@TAN",TAN),new SqlParameter("@BRANCHID",branchID) };
                sqlCommand.Parameters.AddRange(parameters);
                return Common.ConvertToString(DB.ExecuteScalar(sqlCommand));
            }
        }
        
        #endregion



        #region GetDeductorContactDetails


        /// <summary>
        /// Gets the deductor contact details.
        /// </summary>
        /// <returns></returns>
        public override DataTable GetDeductorContactDetails()
        {
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandText = "USP_TDS_GetDeductorContactDetails";
                sqlCommand.CommandType = CommandType.StoredProcedure;
                // Takes the first table of the returned DataSet, so the procedure must produce at
                // least one result set or indexing Tables[0] throws.
                return DB.GetDataSet(sqlCommand).Tables[0];
            }
        }
        #endregion


        #region IsTANAlreadyExists



        /// <summary>
        /// Method to check whether the TAN already exists
        /// </summary>
        /// <returns></returns>
        public override bool IsTANAlreadyExists(string TAN, int branchID)
        {
            bool returnValue = false;
            using (SqlCommand sqlCommand = new SqlCommand())
            {

                sqlCommand.CommandText = "USP_TDS_IsTANAlreadyExists";
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.Add(new SqlParameter("@TAN", TAN));
                sqlCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
                int result;
                // The count-like scalar is converted by Common.ConvertToInt before the comparison
                // below.
                result = Common.ConvertToInt(DB.ExecuteScalar(sqlCommand));
                // Any positive result means the TAN exists; zero or a negative value gives false.
                if (result > 0)
                {
                    returnValue = true;
                }
                else
                {
                    returnValue = false;
                }
            }
            return returnValue;
        }


        #endregion


        #region GetDeductorInformation



        public override DataTable GetDeductorInformation(string SearchType, string SearchText)
        {
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandText = "USP_TDS_DEDUCTORINFORMATION";
                sqlCommand.CommandType = CommandType.StoredProcedure;
                // Search type and text are passed through unchanged, so the procedure decides how
                // they filter the rows.
                sqlCommand.Parameters.Add(new SqlParameter("@SEARCHTYPE", SearchType));
                sqlCommand.Parameters.Add(new SqlParameter("@SEARCHTEXT", SearchText));
                return  DB.GetDataSet(sqlCommand).Tables[0];
            }
        }
        #endregion


        #region SaveDataAudit
        public override void SaveDataAudit(string type, int userID, string description, int branchID)
       {
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_SaveDataAudit";
                sqlCommand.Parameters.Add(new SqlParameter("@Type", type));
                sqlCommand.Parameters.Add(new SqlParameter("@UserID", userID));
                sqlCommand.Parameters.Add(new SqlParameter("@Description", description));
                sqlCommand.Parameters.Add(new SqlParameter("@BranchID", branchID));
                // The ExecuteNonQuery result is discarded; the method reports nothing back to its
                // caller.
                DB.ExecuteNonQuery(sqlCommand);
            }
       }
        #endregion




        #region GetDataAuditDetails


        public override DataTable GetDataAuditDetails(string dataaudittype, string fromDate, string toDate)
        {
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandText = "USP_TDS_GETDATAAUDITDETAILS";
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.Add(new SqlParameter("@DATAAUDITTYPE", dataaudittype));
                // Both an empty string and null are sent as DBNull.Value, so the procedure sees no
                // lower bound.
                if (fromDate == "" || fromDate == null)
                    sqlCommand.Parameters.Add(new SqlParameter("@FROMDATE", DBNull.Value));
                else
                    sqlCommand.Parameters.Add(new SqlParameter("@FROMDATE", Convert.ToDateTime(fromDate).ToString("yyyy-MM-dd")));
                // Same rule for the upper bound, checked independently, so either bound can be
                // left open on its own.
                if (toDate == "" || toDate == null)
                    sqlCommand.Parameters.Add(new SqlParameter("@TODATE", DBNull.Value));
                else
                    sqlCommand.Parameters.Add(new SqlParameter("@TODATE", Convert.ToDateTime(toDate).ToString("yyyy-MM-dd")));
              return  DB.GetDataSet(sqlCommand).Tables[0];
            }
        }
        #endregion


        #region GetDeductorTANForCSI


        public override DataTable GetDeductorTANForCSI()
        {
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandText = "USP_TDS_GETDEDUCTORTANFORCSI";
                sqlCommand.CommandType = CommandType.StoredProcedure;
            // Takes no parameters and returns the first table of the result.
            return DB.GetDataSet(sqlCommand).Tables[0];
            }
        }
        #endregion

        #region UpdateDeductorFY

        public override void UpdateDeductorFY(int deductorID, int finYear)
        {
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandText = "USP_TDS_UpdateDeductorFY";
                sqlCommand.CommandType = CommandType.StoredProcedure;
                // Updates a single deductor's financial year by ID; the outcome is not returned.
                sqlCommand.Parameters.Add(new SqlParameter("@DEDUCTORID", deductorID));
                sqlCommand.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
                DB.ExecuteNonQuery(sqlCommand);
            }
        }
        #endregion



        #region SAVEGrievanceAddressal

        /// <summary>
        /// Method to Save
        /// </summary>
        /// <returns>.</returns>

        public override int SaveGrievanceAddresal(GrievanceAddressal GrievanceAddresal, string newConstring)
        {
            int id = 0;
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "USP_TDS_SAVEGrievanceAddressal";
                SqlParameter[] parameters = { 
                                              new SqlParameter("@CORRECTIONTYPEID",GrievanceAddresal.CorrectionTypeID),
                                              new SqlParameter("@CORRECTIONID",GrievanceAddresal.GrievanceID),
                                              new SqlParameter("@CORRECTIONDESCID",-1), 
                                              new SqlParameter("@FINYEAR",GrievanceAddresal.Finyear),
                                              new SqlParameter("@FORMID",GrievanceAddresal.FormID),
                                              new SqlParameter("@CUSTID",GrievanceAddresal.CustomerID),
                                              new SqlParameter("@CUSTNAME",GrievanceAddresal.CustomerName),
                                              new SqlParameter("@QUARTER",GrievanceAddresal.Quarter), 
                                              new SqlParameter("@PAN",GrievanceAddresal.PAN),
                                              new SqlParameter("@TRANSLNO",GrievanceAddresal.DeductionSlNO),
                                              new SqlParameter("@STATUS",GrievanceAddresal.Status),
                                              new SqlParameter("@DESCRIPTION",GrievanceAddresal.Description), 
                                              new SqlParameter("@BRANCHCODE",GrievanceAddresal.BranchCode), 
                                              new SqlParameter("@FILEREF",GrievanceAddresal.CorrFileReff),
                                              new SqlParameter("@USERNAME",GrievanceAddresal.UserName),
                                              new SqlParameter("@CBSUPDATE",GrievanceAddresal.CBSUpdate),
                                              new SqlParameter("@CBSTRANID",GrievanceAddresal.CBSTranID)};
                sqlCommand.Parameters.AddRange(parameters);
                // Unlike the other methods, newConstring is passed along with the command to
                // DB.ExecuteScalar. The scalar becomes 0 if null, and Convert.ToInt32 throws if it
                // is DBNull.
                id = Convert.ToInt32(DB.ExecuteScalar(sqlCommand, newConstring));
            }
            // Returns the converted scalar, which is 0 when the procedure returns nothing.
            return id;
        }

        #endregion


    }
}
