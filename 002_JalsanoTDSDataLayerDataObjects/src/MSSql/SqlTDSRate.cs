/*
 * SQL Server data access for TDS rates, BGL codes, tax sections, branch inputs and related
 * deductions. Each public method builds a stored-procedure SqlCommand, adds its parameters and
 * hands it to one of three DB helpers: GetDataSet for tables, ExecuteScalar for counts and status
 * values, or GetDataReader for mapped objects. Reader-based methods pass the reader to inherited
 * mapping helpers, then close it. The list and count methods come in pairs
 * (GetTDSRate/GetTDSRateCount, GetBranchInputDetailsPaged/GetBranchInputDetailsCount,
 * GetRelatedDeductions/GetRelatedDeductionsCount), and callers need both with the same filters to
 * build a pager. No state is kept between calls; each call creates its own command.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Overrides every TDSRateDAO member it implements with a stored-procedure call; the DB helper
    /// and the reader-mapping methods it calls are reached without qualification, so they come from
    /// the base class hierarchy.
    /// </summary>
    public class SqlTDSRate : TDSRateDAO
    {
        /// <summary>
        /// Returns one page of rates. Only the first result set of the procedure is used, and the
        /// page's total must come from GetTDSRateCount.
        /// </summary>
        public override DataTable GetTDSRate(int pageIndex, int pageSize)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetTDSRates",
                CommandType = CommandType.StoredProcedure
            };

            // The name is spelled @PAGINDEX, as in the other paged call below, and must match the
            // procedure's parameter name exactly or SQL Server rejects the call.
            dbCommand.Parameters.Add(new SqlParameter("@PAGINDEX", pageIndex));
            dbCommand.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));

            return DB.GetDataSet(dbCommand).Tables[0];
        }

        public override int GetTDSRateCount()
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetTDSDetailCount",
                CommandType = CommandType.StoredProcedure
            };

            // Convert.ToInt32 turns a null scalar (no rows returned) into 0, while a DBNull value
            // makes it throw InvalidCastException. Numeric types are converted, so a decimal 12
            // becomes 12.
            return Convert.ToInt32(DB.ExecuteScalar(dbCommand));
        }

        public override TDSRate GetTDSRateDetail(int BGLCode)
        {
            // Starts with an empty TDSRate, so the method never returns null. When no row matches
            // the code, the caller gets this default object and must spot "not found" from its
            // field values.
            TDSRate rateDetail = new TDSRate();

            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetTDSRateBasedOnBGLCode",
                CommandType = CommandType.StoredProcedure
            };

            dbCommand.Parameters.Add(new SqlParameter("@BGLCODEID", BGLCode));

            DbDataReader dataReader = DB.GetDataReader(dbCommand);
            // Only the first row is mapped; any further rows from the procedure are ignored. The
            // null check comes first so that Read is never called on a missing reader.
            if (dataReader != null && dataReader.Read())
            {
                rateDetail = GetTDSRateFromReader(dataReader);
            }

            if (dataReader != null)
            {
                // The reader is closed only after mapping, because GetTDSRateFromReader reads its
                // columns from the current row.
                dataReader.Close();
                dbCommand.Dispose();
            }

            return rateDetail;
        }

        /// <summary>
        /// Follows the same single-row pattern as GetTDSRateDetail, but maps with
        /// GetSectionNameFromReader, so only the columns that helper reads are filled in.
        /// </summary>
        public override TDSRate GetSectionName(int BGLCodeID)
        {
            TDSRate rateDetail = new TDSRate();

            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetSectionName",
                CommandType = CommandType.StoredProcedure
            };

            dbCommand.Parameters.Add(new SqlParameter("@BGLCODEID", BGLCodeID));

            DbDataReader dataReader = DB.GetDataReader(dbCommand);
            if (dataReader != null && dataReader.Read())
            {
                rateDetail = GetSectionNameFromReader(dataReader);
            }

            if (dataReader != null)
            {
                dataReader.Close();
                dbCommand.Dispose();
            }

            return rateDetail;
        }

        /// <summary>
        /// This variant returns a TaxSections object, not a TDSRate, and falls back to an empty
        /// TaxSections when no row is found.
        /// </summary>
        public override TaxSections GetSectionNameCBI(int BGLCodeID)
        {
            TaxSections rateDetail = new TaxSections();

            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetSectionNameCBI",
                CommandType = CommandType.StoredProcedure
            };

            dbCommand.Parameters.Add(new SqlParameter("@BGLCODEID", BGLCodeID));

            DbDataReader dataReader = DB.GetDataReader(dbCommand);
            if (dataReader != null && dataReader.Read())
            {
                rateDetail = GetSectionNameFromReaderCBI(dataReader);
            }

            if (dataReader != null)
            {
                dataReader.Close();
                dbCommand.Dispose();
            }

            return rateDetail;
        }

        /// <summary>
        /// Sends one rate record to the save procedure and returns the procedure's scalar result as
        /// an int. That value's meaning (id, row count or status) is decided by the procedure.
        /// </summary>
        public override int SaveTDSRateDetail(TDSRate rateDetail)
        {
            DbCommand dbCommand;
            dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_SaveTDSRateDetail",
                CommandType = CommandType.StoredProcedure
            };

            dbCommand.Parameters.Add(new SqlParameter("@BGLCODEID", rateDetail.BGLCodeID));
            dbCommand.Parameters.Add(new SqlParameter("@BGLCODE", rateDetail.BGLCode));
            dbCommand.Parameters.Add(new SqlParameter("@DESCRIPTION", rateDetail.Description));
            dbCommand.Parameters.Add(new SqlParameter("@SECTIONID", rateDetail.SectionID));
            // A ThresholdLimit of 0 is treated as "not given": the parameter is left out and the
            // procedure's declared default applies. As a result, an explicit zero limit can't be
            // sent from here. With ThresholdLimit 25000, @THRESHOLDLIMIT=25000 is sent.
            if (rateDetail.ThresholdLimit != 0)
                dbCommand.Parameters.Add(new SqlParameter("@THRESHOLDLIMIT", rateDetail.ThresholdLimit));
            dbCommand.Parameters.Add(new SqlParameter("@CATEGORY1", rateDetail.Category1));
            dbCommand.Parameters.Add(new SqlParameter("@CATEGORY2", rateDetail.Category2));

            return Convert.ToInt32(DB.ExecuteScalar(dbCommand));
        }

        /// <summary>
        /// Returns the scalar from the delete procedure converted to int; a procedure that selects
        /// nothing gives 0.
        /// </summary>
        public override int DeleteBGLCode(int BGLCodeID)
        {
            DbCommand dbCommand;
            dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_DeleteBGLCode",
                CommandType = CommandType.StoredProcedure
            };

            dbCommand.Parameters.Add(new SqlParameter("@BGLCODEID", BGLCodeID));

            return Convert.ToInt32(DB.ExecuteScalar(dbCommand));
        }

        /// <summary>
        /// Filtered, paged branch inputs. The filter arguments must match those given to
        /// GetBranchInputDetailsCount so the page and the total agree.
        /// </summary>
        public override List<TDSRate> GetBranchInputDetailsPaged(int pageIndex, int pageSize, int branchID, int formID,
            string branchName, string branchCode, string name, string pan, double amtFrom, double amtTo, string bglCode,
            DateTime creationDate)
        {
            var list = new List<TDSRate>();

            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetBranchInputDetailsPaged",
                CommandType = CommandType.StoredProcedure
            };

            dbCommand.Parameters.Add(new SqlParameter("@PAGINDEX", pageIndex));
            dbCommand.Parameters.Add(new SqlParameter("@PAGESIZE", pageSize));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHNAME", branchName));
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODE", branchCode));
            dbCommand.Parameters.Add(new SqlParameter("@NAME", name));
            dbCommand.Parameters.Add(new SqlParameter("@PAN", pan));
            dbCommand.Parameters.Add(new SqlParameter("@BGLCODE", bglCode));
            // -1 is the "no bound" marker for both amounts, compared exactly as a double. For
            // example, amtFrom = -1 and amtTo = 5000 send only @AMTTO, so only the upper bound
            // reaches the procedure.
            if (amtFrom != -1)
                dbCommand.Parameters.Add(new SqlParameter("@AMTFROM", amtFrom));
            if (amtTo != -1)
                dbCommand.Parameters.Add(new SqlParameter("@AMTTO", amtTo));
            // Framework.Common.DefaultDate marks "no date filter"; any other value, including a
            // real date equal to it, is compared by value, and only a different value adds
            // @CREATIONDATE.
            if (creationDate != Framework.Common.DefaultDate)
                dbCommand.Parameters.Add(new SqlParameter("@CREATIONDATE", creationDate));

            DbDataReader dataReader = DB.GetDataReader(dbCommand);

            if (dataReader != null)
            {
                // The reader is passed before any Read, so the collection helper moves through the
                // rows itself. If no reader is returned, the empty list created above is returned.
                list = GetBranchInputCollectionFromReader(dataReader);
            }
            if (dataReader != null)
            {
                dataReader.Close();
                dbCommand.Dispose();
            }

            return list;
        }

        /// <summary>
        /// Uses the same filters and the same sentinel rules as GetBranchInputDetailsPaged, without
        /// the page arguments, so it counts every matching row.
        /// </summary>
        public override int GetBranchInputDetailsCount(int branchID, int formID, string branchName, string branchCode,
            string name, string pan, double amtFrom, double amtTo, string bglCode, DateTime creationDate)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetBranchInputDetailsCount",
                CommandType = CommandType.StoredProcedure,
            };

            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHNAME", branchName));
            dbCommand.Parameters.Add(new SqlParameter("@BRANCHCODE", branchCode));
            dbCommand.Parameters.Add(new SqlParameter("@NAME", name));
            dbCommand.Parameters.Add(new SqlParameter("@PAN", pan));
            dbCommand.Parameters.Add(new SqlParameter("@BGLCODE", bglCode));
            if (amtFrom != -1)
                dbCommand.Parameters.Add(new SqlParameter("@AMTFROM", amtFrom));
            if (amtTo != -1)
                dbCommand.Parameters.Add(new SqlParameter("@AMTTO", amtTo));
            if (creationDate != Framework.Common.DefaultDate)
                dbCommand.Parameters.Add(new SqlParameter("@CREATIONDATE", creationDate));

            // A null scalar becomes 0 through Convert.ToInt32, giving a pager zero rows.
            return Convert.ToInt32(DB.ExecuteScalar(dbCommand));
        }

        /// <summary>
        /// Loads one branch input by id. If the id isn't found, a new, empty TDSRate is returned,
        /// never null.
        /// </summary>
        public override TDSRate GetBranchInputDetail(int id)
        {
            var branchInput = new TDSRate();

            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetBranchInputDetail",
                CommandType = CommandType.StoredProcedure
            };

            dbCommand.Parameters.Add(new SqlParameter("@ID", id));
            DbDataReader dataReader = DB.GetDataReader(dbCommand);

            if (dataReader != null && dataReader.Read())
            {
                branchInput = GetBranchInput(dataReader);
            }

            if (dataReader != null)
            {
                dataReader.Close();
                dbCommand.Dispose();
            }

            return branchInput;
        }

        /// <summary>
        /// Unlike the table-returning methods here, it returns the whole DataSet, so every result
        /// set the procedure produces reaches the caller.
        /// </summary>
        public override DataSet GetSelectPaymentDetail(int reportPaymentID, int finYear, int quarter)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetSelectPaymentDetail",
                CommandType = CommandType.StoredProcedure
            };

            dbCommand.Parameters.Add(new SqlParameter("@REPORTPAYMENTID", reportPaymentID));
            dbCommand.Parameters.Add(new SqlParameter("@FINYEAR", finYear));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return DB.GetDataSet(dbCommand);
        }

        public override List<TDSRate> GetBGLCode(int id)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetBGLCode"
            };

            dbCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", id));
            DbDataReader dataReader = DB.GetDataReader(dbCommand);
            // GetBGLCode(dataReader) binds to the overload that takes a DbDataReader, not to this
            // int method, so there is no recursion. The reader is handed over unread.
            List<TDSRate> bglCodeList = GetBGLCode(dataReader);
            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            // The command is disposed here whether or not a reader came back, unlike the
            // single-row lookups above, which dispose it only alongside a reader.
            dbCommand.Dispose();

            return bglCodeList;
        }

        /// <summary>
        /// The parameterless overload calls USP_TDS_GetBGLCodeCBI. The formID overload below calls
        /// a different procedure, so the two can return different sets.
        /// </summary>
        public override List<TDSRate> GetBGLCodeCBI()
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetBGLCodeCBI"
            };

            DbDataReader dataReader = DB.GetDataReader(dbCommand);
            List<TDSRate> bglCodeList = GetBGLCode(dataReader);
            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            dbCommand.Dispose();

            return bglCodeList;
        }

        public override List<TDSRate> GetBGLCodeCBI(int formID)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GETBGLCODECBINEW"
            };

            dbCommand.Parameters.Add((new SqlParameter("@FORMID", formID)));
            DbDataReader dataReader = DB.GetDataReader(dbCommand);
            List<TDSRate> bglCodeList = GetBGLCode(dataReader);
            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            dbCommand.Dispose();

            return bglCodeList;
        }

        /// <summary>
        /// Returns only the first result set. The same five ids passed to GetRelatedDeductionsCount
        /// give the matching total.
        /// </summary>
        public override DataTable GetRelatedDeductions(int branchID, int formID, int deducteeID, int sectionID, int reportPaymentID)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetRelatedDeductions",
                CommandType = CommandType.StoredProcedure
            };

            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
            dbCommand.Parameters.Add(new SqlParameter("@SECTIONID", sectionID));
            dbCommand.Parameters.Add(new SqlParameter("@REPORTPAYMENTID", reportPaymentID));

            return DB.GetDataSet(dbCommand).Tables[0];
        }

        public override int GetRelatedDeductionsCount(int branchID, int formID, int deducteeID, int sectionID, int reportPaymentID)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetRelatedDeductionsCount",
                CommandType = CommandType.StoredProcedure
            };

            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", deducteeID));
            dbCommand.Parameters.Add(new SqlParameter("@SECTIONID", sectionID));
            dbCommand.Parameters.Add(new SqlParameter("@REPORTPAYMENTID", reportPaymentID));

            return Convert.ToInt32(DB.ExecuteScalar(dbCommand));
        }

        public override List<Deduction> GetDeductionDetailForReport(int branchID, int formID, int quarter, string id,
            bool IsDeductionID)
        {
            List<Deduction> list = new List<Deduction>();

            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_GetDeductionDetailForReport",
                CommandType = CommandType.StoredProcedure
            };

            dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FORMID", formID));
            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            dbCommand.Parameters.Add(new SqlParameter("@ID", id));
            dbCommand.Parameters.Add(new SqlParameter("@IsDeductionID", IsDeductionID));

            var dataReader = DB.GetDataReader(dbCommand);
            // The mapping runs only when a reader exists; otherwise the empty list created above
            // is returned.
            if (dataReader != null)
                list = GetDeductionCollection(dataReader);
            if (dataReader != null)
                dataReader.Close();
            dbCommand.Dispose();

            return list;
        }

        /// <summary>
        /// Both dates go to the procedure as given, including their time parts, so any inclusive or
        /// exclusive rule at the range ends is applied in SQL.
        /// </summary>
        public override DataTable GetBGLCodeRegister(int branchID, DateTime fromDate, DateTime toDate)
        {
            DbCommand dbCommand =  new SqlCommand
            {
		        CommandText = "USP_TDS_GetBGLCodeRegister",
		        CommandType = CommandType.StoredProcedure
	        };
	        dbCommand.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            dbCommand.Parameters.Add(new SqlParameter("@FROMDATE", fromDate));
            dbCommand.Parameters.Add(new SqlParameter("@TODATE", toDate));
            return DB.GetDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Maps all rows through GetTaxSection and returns them as TDSRate objects. The command is
        /// disposed even when no reader is returned.
        /// </summary>
        public override List<TDSRate> GetTaxSectionUsed()
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetTaxSectionUsed"
            };

            DbDataReader dataReader = DB.GetDataReader(dbCommand);
            List<TDSRate> taxSectionList = GetTaxSection(dataReader);
            if (dataReader != null)
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            dbCommand.Dispose();

            return taxSectionList;
        }
        /// <summary>
        /// Runs the quarter's rate update and returns its scalar as an int; the procedure sets
        /// whether that means rows changed or a status code.
        /// </summary>
        public override int UpdateTaxRateAsPerTaxPaid(int quarter)
        {
            DbCommand dbCommand = new SqlCommand
            {
                CommandText = "USP_TDS_UpdateTaxRateAsPerTaxPaid",
                CommandType = CommandType.StoredProcedure
            };

            dbCommand.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            return Convert.ToInt32(DB.ExecuteScalar(dbCommand));
        }
    }
}
