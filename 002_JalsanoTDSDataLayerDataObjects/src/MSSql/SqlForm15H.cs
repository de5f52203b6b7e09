/*
 * Implements Form15HDAO against SQL Server, with one stored procedure behind each operation. Every
 * method builds its own command, binds its arguments as named parameters, and runs it through DB
 * as a scalar, a data set or a reader, so no state is shared between calls. Basic records are
 * keyed by DetailID, and income records are keyed by IncomeID and carry a DetailID. Both kinds are
 * saved, fetched singly, listed, paged and deleted. Reader-based methods hand the reader to a
 * GetForm15H...Reader helper to build objects, then close the reader and dispose the command.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Form15GH;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Class built for providing all Form15H related database services
    /// </summary>
    public class SqlForm15H : Form15HDAO
    {
        #region DB Methods

        /// <summary>
        /// Returns only the first result table of the procedure for one branch and quarter. Any
        /// further result sets are ignored, and the call assumes at least one table comes back.
        /// </summary>
        public override DataTable GetBasicDetailsForEreturn(Int32 BranchID, Int32 Quarter)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_GETBASICDETAILSFORERETURN"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            return DB.GetDataSet(cmd).Tables[0];
        }

        /// <summary>
        /// Sends every field of Basic plus the IsUinManual flag to the save procedure. It returns
        /// the procedure's scalar result converted through Common.ConvertToInt.
        /// </summary>
        public override Int32 SaveForm15HBasicDetail(Form15HBasic Basic, Int32 IsUinManual)
        {
            Int32 result = 0;

            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_SAVEBASICDETAILS"
            };

            // These use the name/value constructor, so each parameter's SQL type is inferred from
            // the .NET type of the property rather than set explicitly as in the count and paged
            // queries.
            SqlParameter[] prms = new SqlParameter[]
               {
                    new SqlParameter("@DETAILID",Basic.DetailID),
                    new SqlParameter("@PAN",Basic.AssesseePAN),
                    new SqlParameter("@DEDUCTEEID",Basic.DeducteeID),
                    new SqlParameter("@BRANCHID",Basic.BranchID),
                    new SqlParameter("@QUARTER",Basic.Quarter),
                    new SqlParameter("@ASSESSEEDOB",Basic.AssesseeDOB),
                    new SqlParameter("@TAXASSESSEDFLAG",Basic.TaxAssessedFlag),
                    new SqlParameter("@LATESTASSTYR",Basic.LatestAsstYR),
                    new SqlParameter("@ESTIMATEDINC",Basic.EstimatedINC),
                    new SqlParameter("@ESTIMATEDTOTALINCPRVYR",Basic.EstimatedTotalIncPY),
                    new SqlParameter("@TOTALNOOFFORM15H",Basic.TotalNoOfForm15H),
                    new SqlParameter("@AGGREGATEAMTFORM15H",Basic.AggregateAMTForm15H),
                    new SqlParameter("@FINYEARTAN",Basic.FinYearTan),
                    new SqlParameter("@UNIQUEIDNUMBER",Basic.UniqueIDNumber),
                    new SqlParameter("@DECLARATIONDATE",Basic.DeclarationDate),
                    new SqlParameter("@AMTOFINCPAID",Basic.AmtToIncPaid),
                    new SqlParameter("@DATEINCPAID",Basic.DateIncPaid),
                    new SqlParameter("@ISUPDATEINC",Basic.IsUpdateInc),
                    new SqlParameter("@ISUINMANUAL",IsUinManual)
               };
            cmd.Parameters.AddRange(prms);

            result = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            return result;
        }

        /// <summary>
        /// Counts basic records using exactly the filters GetForm15HBasicPaged takes, so a filter
        /// added to one should be added to the other. Convert.ToInt32 turns a null scalar into 0.
        /// </summary>
        public override Int32 GetForm15HBasicCounts(Int32 BranchID, Int32 Quarter, String Name, String PAN, Double IncomeFrom, Double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, String CustomerID)
        {
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_GETBASICDETAILSCOUNTS"
            };
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            cmd.Parameters.Add("@NAME", SqlDbType.VarChar).Value = Name;
            cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = PAN;
            // IncomeFrom and IncomeTo are doubles but bound as SqlDbType.Decimal, so they are
            // converted to decimal when the command is sent.
            cmd.Parameters.Add("@ESTIMATEDINCFROM", SqlDbType.Decimal).Value = IncomeFrom;
            cmd.Parameters.Add("@ESTIMATEDINCTO", SqlDbType.Decimal).Value = IncomeTo;
            // A date equal to Common.DefaultDate means no bound, and the parameter is left off the
            // command entirely. For example, From = DefaultDate with To set sends only
            // @DECLARATIONDATETO. A supplied date must fit SmallDateTime (1900-01-01 to
            // 2079-06-06) or the command fails when run.
            if (DeclarationDateFrom != Common.DefaultDate)
                cmd.Parameters.Add("@DECLARATIONDATEFROM", SqlDbType.SmallDateTime).Value = DeclarationDateFrom;
            if (DeclarationDateTo != Common.DefaultDate)
                cmd.Parameters.Add("@DECLARATIONDATETO", SqlDbType.SmallDateTime).Value = DeclarationDateTo;
            cmd.Parameters.Add("@CUSTOMERID", SqlDbType.VarChar).Value = CustomerID;
            Int32 count = Convert.ToInt32(DB.ExecuteScalar(cmd));
            return count;
        }

        /// <summary>
        /// Looks up UniqueIDNumber for a deductee within a branch and returns the procedure's
        /// scalar through Convert.ToInt32, where a null scalar gives 0.
        /// </summary>
        public override Int32 GetForm15HCheckUIN(Int32 DeducteeID, Int32 BranchID, String UniqueIDNumber)
        {
            Int32 count = 0;
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_CHECKUIN"
            };
            cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = DeducteeID;
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            cmd.Parameters.Add("@UNIQUEIDNUMBER", SqlDbType.VarChar).Value = UniqueIDNumber;
            count = Convert.ToInt32(DB.ExecuteScalar(cmd));
            return count;
        }

        /// <summary>
        /// Like GetForm15HCheckUIN, but checks the UID against a DetailID rather than a deductee.
        /// It converts the scalar with Common.ConvertToInt instead of Convert.ToInt32.
        /// </summary>
        public override int CheckUINExist(int DetailID, int BranchID, string UID)
        {
            Int32 count = 0;

            // Declared as DbCommand, but the SqlCommand underneath takes SqlParameter objects in
            // AddRange, which is what the array holds.
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_CHECKUINEXIST"
            };

            SqlParameter[] prms = new SqlParameter[]
                    {
                        new SqlParameter("@DETAILID",DetailID),
                        new SqlParameter("@BRANCHID",BranchID),
                        new SqlParameter("@UID",UID)
                    };
            cmd.Parameters.AddRange(prms);

            count = Common.ConvertToInt(DB.ExecuteScalar(cmd));

            return count;
        }

        /// <summary>
        /// Fetches one page of basic records. Paging is done by the procedure: StartRow and
        /// PageSize are passed through unchanged, alongside the same filters and DefaultDate rule
        /// as GetForm15HBasicCounts.
        /// </summary>
        public override List<Form15HBasic> GetForm15HBasicPaged(Int32 StartRow, Int32 PageSize, Int32 BranchID, Int32 Quarter, String Name, String PAN, Double IncomeFrom, Double IncomeTo, DateTime DeclarationDateFrom, DateTime DeclarationDateTo, String CustomerID)
        {
            List<Form15HBasic> list = new List<Form15HBasic>();
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_GETBASICDETAILSPAGED"
            };
            cmd.Parameters.Add("@STARTROW", SqlDbType.Int).Value = StartRow;
            cmd.Parameters.Add("@PAGESIZE", SqlDbType.Int).Value = PageSize;
            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = BranchID;
            cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = Quarter;
            cmd.Parameters.Add("@NAME", SqlDbType.VarChar).Value = Name;
            cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = PAN;
            cmd.Parameters.Add("@ESTIMATEDINCFROM", SqlDbType.Decimal).Value = IncomeFrom;
            cmd.Parameters.Add("@ESTIMATEDINCTO", SqlDbType.Decimal).Value = IncomeTo;
            if (DeclarationDateFrom != Common.DefaultDate)
                cmd.Parameters.Add("@DECLARATIONDATEFROM", SqlDbType.SmallDateTime).Value = DeclarationDateFrom;
            if (DeclarationDateTo != Common.DefaultDate)
                cmd.Parameters.Add("@DECLARATIONDATETO", SqlDbType.SmallDateTime).Value = DeclarationDateTo;
            cmd.Parameters.Add("@CUSTOMERID", SqlDbType.VarChar).Value = CustomerID;
            // GetForm15HBasicsReader must read every row before the reader is closed, which is why
            // the close comes after the mapping.
            DbDataReader dc = DB.GetDataReader(cmd);
            list = GetForm15HBasicsReader(dc);
            if (dc != null)
            {
                dc.Close();
                dc.Dispose();
            }
            // The command is disposed last, after the reader produced from it has been closed.
            cmd.Dispose();
            return list;
        }

        /// <summary>
        /// Returns null when the reader is null or has no row. Only the first row is mapped, and
        /// any further rows for the same DetailID and BranchID are ignored.
        /// </summary>
        public override Form15HBasic GetForm15HBasicByDetailID(Int32 DetailID, Int32 BranchID)
        {
            Form15HBasic basic = null;
            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_GETBASICDETAILSBYDETAILID"
            };
            SqlParameter[] prms = new SqlParameter[]
                                  {
                                      new SqlParameter("@DETAILID", DetailID),
                                      new SqlParameter("@BRANCHID", BranchID)
                                  };
            cmd.Parameters.AddRange(prms);
            DbDataReader dc = DB.GetDataReader(cmd);
            // The null test comes first so a null reader is never touched. Read() must then move
            // onto the first row before GetForm15HBasicReader takes column values from it.
            if (dc != null && dc.Read())
            {
                basic = GetForm15HBasicReader(dc);
            }
            if (dc != null)
            {
                dc.Close();
                dc.Dispose();
            }
            cmd.Dispose();
            return basic;
        }

        /// <summary>
        /// Sends the DetailID to the procedure and returns its scalar as an Int32, where a null
        /// scalar becomes 0.
        /// </summary>
        public override Int32 GetForm15HCheckIncomeID(Int32 DedailID)
        {
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_CHECKINCOMEID"
            };
            cmd.Parameters.Add(new SqlParameter("@DETAILID", DedailID));
            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }

        /// <summary>
        /// Deletes through the procedure and returns its scalar via Convert.ToInt32. A null scalar
        /// gives 0, and a database NULL throws.
        /// </summary>
        public override Int32 DeleteForm15HBasic(Int32 DedailID)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_DELETEBASICDETAILS"
            };
            cmd.Parameters.Add(new SqlParameter("@DETAILID", DedailID));

            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }

        /// <summary>
        /// Prefix matching and the recordCount limit are applied by the procedure. The strings come
        /// from GetNonEmployeesDetailAutoComplete, so the result is whatever list that helper
        /// returns.
        /// </summary>
        public override List<String> GetAutoCompleteNonEmployees(Int32 branchID, String prefixText, Int32 recordCount)
        {
            List<String> autoCompleteList = null;

            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_GETALLNONEMPLOYEEAUTOCOMPLETE"
            };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@PREFIXTEXT", prefixText));
            cmd.Parameters.Add(new SqlParameter("@RECORDCOUNT", recordCount));

            DbDataReader dc = DB.GetDataReader(cmd);

            autoCompleteList = GetNonEmployeesDetailAutoComplete(dc);
            if (dc != null)
            {
                dc.Close();
                dc.Dispose();
            }
            cmd.Dispose();
            return autoCompleteList;
        }

        /// <summary>
        /// Returns the TAN scalar for the branch and quarter as text. Convert.ToString turns a null
        /// or DBNull scalar into an empty string rather than null.
        /// </summary>
        public override String GetDeductorTan(Int32 Branchid, Int32 Quarter)
        {
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GETDEDUCTORTANFORQUARTER"
            };
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", Branchid));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", Quarter));
            return Convert.ToString(DB.ExecuteScalar(cmd));
        }

        /// <summary>
        /// Has the same shape as GetBasicDetailsForEreturn, but for income rows. Only the first
        /// result table is returned.
        /// </summary>
        public override DataTable GetIncomeDetailsForEreturn(Int32 BranchID, Int32 Quarter)
        {
            DbCommand cmd = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_GETINCOMEDETAILSFORERETURN"
            };
            SqlParameter[] prms = new SqlParameter[]
                                  {
                                      new SqlParameter("@BRANCHID", BranchID),
                                      new SqlParameter("@QUARTER", Quarter)
                                  };
            cmd.Parameters.AddRange(prms);
            return DB.GetDataSet(cmd).Tables[0];
        }

        /// <summary>
        /// Saves one income line, sending both its own IncomeID and the DetailID of the basic
        /// record it belongs to. It returns the procedure's scalar through Common.ConvertToInt.
        /// </summary>
        public override Int32 SaveForm15HIncomeDetail(Form15HIncome Income)
        {
            Int32 result = 0;
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_SAVEINCOMEDETAILS"
            };
            SqlParameter[] prms = new SqlParameter[]
                                  {
                                      new SqlParameter("@INCOMEID",Income.IncomeID),
                                      new SqlParameter("@DETAILID",Income.DetailID),
                                      new SqlParameter("@IDENFICATIONNUM",Income.IdentificationNo),
                                      new SqlParameter("@NATUREOFINC",Income.NatureOfInc),
                                      new SqlParameter("@SECTIONNAME",Income.SectionName),
                                      new SqlParameter("@AMTOFINC",Income.AmtOfInc),
                                      new SqlParameter("@ISUPDATEINC",Income.IsUpdateInc)
                                  };
            cmd.Parameters.AddRange(prms);
            result = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            return result;
        }

        /// <summary>
        /// Mirrors GetForm15HBasicByDetailID: the result is null when the reader is null or empty,
        /// and only the first row is mapped.
        /// </summary>
        public override Form15HIncome GetForm15HIncomeByIncomeID(Int32 IncomeID, Int32 BranchID)
        {
            Form15HIncome income = null;
            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_GETINCOMEDETAILSBYINCOMEID"
            };
            SqlParameter[] prms = new SqlParameter[]
                                  {
                                      new SqlParameter("@INCOMEID",IncomeID),
                                      new SqlParameter("@BRANCHID",BranchID)
                                  };
            cmd.Parameters.AddRange(prms);
            DbDataReader dc = DB.GetDataReader(cmd);
            if (dc != null && dc.Read())
            {
                income = GetForm15HIncomeReader(dc);
            }
            if (dc != null)
            {
                dc.Close();
                dc.Dispose();
            }
            cmd.Dispose();
            return income;
        }

        /// <summary>
        /// Deletes one income row by IncomeID and returns the procedure's scalar as an Int32.
        /// </summary>
        public override Int32 DeleteForm15HIncome(Int32 IncomeID)
        {
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_DELETEINCOMEDETAILS"
            };
            cmd.Parameters.Add(new SqlParameter("@INCOMEID", IncomeID));
            return Convert.ToInt32(DB.ExecuteScalar(cmd));
        }

        /// <summary>
        /// Lists the income rows the procedure returns for a branch, quarter and DetailID.
        /// </summary>
        public override List<Form15HIncome> GetIncomeDetails(Int32 BranchID, Int32 Quarter, Int32 DetailID)
        {
            List<Form15HIncome> Incomelist = new List<Form15HIncome>();
            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_GETINCOMEDETAILS"
            };
            SqlParameter[] prms = new SqlParameter[]
                                  {
                                      new SqlParameter("@BRANCHID",BranchID),
                                      new SqlParameter("@QUARTER",Quarter),
                                      new SqlParameter("@DETAILID",DetailID)
                                  };
            cmd.Parameters.AddRange(prms);
            DbDataReader dc = DB.GetDataReader(cmd);
            // The empty list created above is replaced by the helper's result. It is the same
            // helper that GetForm15HIncomePaged uses, so both return identically built objects.
            Incomelist = GetForm15HIncomesReader(dc);
            if (dc != null)
            {
                dc.Close();
                dc.Dispose();
            }
            cmd.Dispose();
            return Incomelist;
        }

        /// <summary>
        /// Unlike the basic paged query, this method has no date filters and binds every parameter
        /// by name/value. AmountFrom and AmountTo are therefore sent typed from double (SQL float),
        /// not as decimal.
        /// </summary>
        public override List<Form15HIncome> GetForm15HIncomePaged(Int32 StartRow, Int32 PageSize, Int32 BranchID, Int32 Quarter, String Name, String Pan, String SectionName, Double AmountFrom, Double AmountTo)
        {
            List<Form15HIncome> IncomeList = new List<Form15HIncome>();
            DbCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15H_GETINCOMEDETAILSPAGED"
            };
            SqlParameter[] prms = new SqlParameter[]
                                  {
                                      new SqlParameter("@STARTROW",StartRow),
                                      new SqlParameter("@PAGESIZE",PageSize),
                                      new SqlParameter("@BRANCHID",BranchID),
                                      new SqlParameter("@QUARTER",Quarter),
                                      new SqlParameter("@NAME",Name),
                                      new SqlParameter("@PAN",Pan),
                                      new SqlParameter("@SECTIONNAME",SectionName),
                                      new SqlParameter("@AMOUNTFROM",AmountFrom),
                                      new SqlParameter("@AMOUNTTO",AmountTo)
                                  };
            cmd.Parameters.AddRange(prms);
            DbDataReader dc = DB.GetDataReader(cmd);
            // Paging is done by the procedure from StartRow and PageSize. The helper maps whatever
            // rows come back, and the reader is closed only afterwards.
            IncomeList = GetForm15HIncomesReader(dc);
            if (dc != null)
            {
                dc.Close();
                dc.Dispose();
            }
            cmd.Dispose();
            return IncomeList;
        }

        /// <summary>
        /// Fetches the description for a section name from the F15GH procedure shared by both form
        /// types. Convert.ToString returns an empty string when the scalar is null or DBNull.
        /// </summary>
        public override String GetDescriptionBasedOnSectionName(String SectionName)
        {
            SqlCommand cmd = new SqlCommand()
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_F15GH_GETDESCRIPTIONBASEDONSECTIONNAME"
            };
            cmd.Parameters.Add(new SqlParameter("@SECTIONNAME", SectionName));
            return Convert.ToString(DB.ExecuteScalar(cmd));
        }
        #endregion
    }
}
