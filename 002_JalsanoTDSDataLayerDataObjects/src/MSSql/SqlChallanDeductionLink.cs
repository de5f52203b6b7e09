/*
 * Stores, removes and reads links between challans and deductions in SQL Server through stored
 * procedures. Single-row operations build a command, hand it to the DB helper, and return true
 * when the reported count is positive. The batch operations (the list-taking Link overloads, the
 * list-taking UnLinkOnDeductionID and AutoLink) work another way. They open the connection from
 * DB.Connection, start a transaction, reuse one command for every call and commit only if all
 * calls succeed. Any exception is caught, rolled back and reported as false, and the connection is
 * closed and disposed in every case. Reads map reader rows into business objects and close the
 * reader afterwards.
 */
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using System;
using System.Collections.Generic;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using System.Transactions;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlChallanDeductionLink : ChallanDeductionLinkDAO
    {
        public override int Link(int linkID, int deductionID, int challanID, int branchID)
        {
            int result = 0;
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_SaveDeductionChallanLink";
            SqlParameter[] param = 
			{
				new SqlParameter("@DEDCHALINKID",linkID),
				new SqlParameter("@DEDUCTIONID",deductionID),
				new SqlParameter("@CHALLANID",challanID),
				new SqlParameter("@BRANCHID",branchID)
			};
            cmd.Parameters.AddRange(param);
            // Returns the save procedure's scalar result converted to int; every Link overload
            // calls this same procedure.
            result = Convert.ToInt32(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return result;
        }

        public override bool Link(ChallanDeductionLink challanDeductionLink)
        {

            // The connection is opened and the transaction begun before the try block, so a
            // failure at either step is not caught here and reaches the caller.
            SqlConnection connx = (SqlConnection)DB.Connection;
            
            connx.Open();
            SqlTransaction trans = connx.BeginTransaction();
            bool result = false;
            try
            {

                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "USP_TDS_SaveDeductionChallanLink";
                SqlParameter[] param = null;

                cmd.Connection = connx;
                cmd.Transaction = trans;


                // One procedure call per deduction link, each carrying the same challan and branch
                // IDs; an empty DeductionLinks list loops zero times, commits and returns true.
                for (int j = 0; j < challanDeductionLink.DeductionLinks.Count; j++)
                {
                    param = new SqlParameter[]
					{
						new SqlParameter("@DEDCHALINKID",challanDeductionLink.DeductionLinks[j].DeductionLinkID),
						new SqlParameter("@DEDUCTIONID",challanDeductionLink.DeductionLinks[j].Deduction.DeductionID),
						new SqlParameter("@CHALLANID",challanDeductionLink.Challan.ChallanID),
						new SqlParameter("@BRANCHID",challanDeductionLink.BranchID)
					};

                    cmd.Parameters.AddRange(param);
                    cmd.ExecuteNonQuery();
                    // The command is reused, so without clearing, the next pass would add a second
                    // set of the same four parameters.
                    cmd.Parameters.Clear();
                }

                // The commit comes only after every call has run, which makes the batch
                // all-or-nothing.
                trans.Commit();
                result = true;
            }
            catch
            {
                // An exception from any call undoes every link saved so far; the exception is
                // swallowed and false is returned.
                trans.Rollback();

            }
            finally
            {
                if (connx.State != ConnectionState.Closed)
                {
                    connx.Close();
                }
                // Disposed on every path, success or failure.
                connx.Dispose();
            }
            return result;
        }

        public override bool Link(List<ChallanDeductionLink> challanDeductionLinks)
        {

            SqlConnection connx = (SqlConnection)DB.Connection;
           
            connx.Open();
            SqlTransaction trans = connx.BeginTransaction();
            bool result = false;
            try
            {

                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "USP_TDS_SaveDeductionChallanLink";
                SqlParameter[] param = null;

                cmd.Connection = connx;
                cmd.Transaction = trans;

                // Example: two challans with three and one deduction links give four procedure
                // calls in one transaction; if the fourth throws, the first three are rolled back
                // as well.
                for (int i = 0; i < challanDeductionLinks.Count; i++)
                {
                    for (int j = 0; j < challanDeductionLinks[i].DeductionLinks.Count; j++)
                    {
                        param = new SqlParameter[]
					{
						new SqlParameter("@DEDCHALINKID",challanDeductionLinks[i].DeductionLinks[j].DeductionLinkID),
						new SqlParameter("@DEDUCTIONID",challanDeductionLinks[i].DeductionLinks[j].Deduction.DeductionID),
						new SqlParameter("@CHALLANID",challanDeductionLinks[i].Challan.ChallanID),
						new SqlParameter("@BRANCHID",challanDeductionLinks[i].BranchID)
					};

                        cmd.Parameters.AddRange(param);
                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                    }
                }
                trans.Commit();
                result = true;
            }
            catch
            {
                trans.Rollback();

            }
            finally
            {
                if (connx.State != ConnectionState.Closed)
                {
                    connx.Close();
                }
                connx.Dispose();
            }
            return result;
        }

        /// <summary>
        /// returns the Deduction details from the database based on the deductoins contained in the challanID
        /// </summary>
        public override Deduction GetDeductionDetailBasedOnChallanID(int formID, int challanID, string name)
        {
            // If the procedure returns no row, the Deduction comes back with its default values;
            // only the first row is read.
            Deduction deduction = new Deduction();
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetDeductionDetailBasedOnChallanID";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@CHALLANID", challanID));
            cmd.Parameters.Add(new SqlParameter("@NAME", name));
            DbDataReader reader = DB.GetDataReader(cmd);

            if (reader != null)
            {
                if (reader.Read())
                {
                    // Each column goes through Convert, so a DBNull in any of them throws instead
                    // of becoming zero.
                    deduction.Count = Convert.ToInt32(reader["TOTAL"]);
                    deduction.IncomeTax = Convert.ToDouble(reader["INCOMETAX"]);
                    deduction.Surcharge = Convert.ToDouble(reader["SURCHARGE"]);
                    deduction.EducationCess = Convert.ToDouble(reader["EDUCATIONCESS"]);
                    deduction.TaxDeducted = Convert.ToDouble(reader["TOTALDEDUCTED"]);
                }
            }
            if (reader != null)
            {
                reader.Close();
                cmd.Dispose();
            }

            return deduction;
        }


        public override bool UnLink(int linkID)
        {
            int result = 0;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_DeleteDeductionChallanLink";
            SqlParameter param = new SqlParameter("@DEDCHALINKID", linkID);
            cmd.Parameters.Add(param);
            result = DB.ExecuteNonQuery(cmd);
            cmd.Dispose();
            // True only when the DB helper reports a positive affected count; zero or a negative
            // count gives false.
            return result > 0;
        }

        public override bool UnLinkOnChallanID(int challanID)
        {
            int result = 0;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            // Takes only the challan ID, with no branch filter, unlike the two-argument UnLink.
            cmd.CommandText = "USP_TDS_DeleteChallanLinkOnChallanID";
            SqlParameter param = new SqlParameter("@CHALLANID", challanID);
            cmd.Parameters.Add(param);
            result = DB.ExecuteNonQuery(cmd);
            cmd.Dispose();
            return result > 0;
        }

        public override bool UnLinkOnDeductionID(List<int> uncheckedIDs, bool IsDeduction)
        {
           
            SqlConnection connx = (SqlConnection)DB.Connection;
            
            connx.Open();
            SqlTransaction trans = connx.BeginTransaction();
            // Starts at -1 so that an empty list skips the commit and returns false; otherwise
            // each ID's scalar result replaces it.
            int result = -1;
            try
            {

                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = connx;
                cmd.Transaction = trans;
                cmd.CommandText = "USP_TDS_DeleteChallanLinkOnDeductionID";

                for (int i = 0; i < uncheckedIDs.Count; i++)
                {
                    // Parameters are cleared and added again for each ID because one command is
                    // reused inside the transaction.
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@ISDEDUCTION", IsDeduction));
                    cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", uncheckedIDs[i]));
                    // Example: for IDs 5 and 7, if 5 returns 0 and 7 returns -2, the transaction
                    // is rolled back, the loop stops and false is returned; if both return 0,
                    // result is not -1, so the work is committed, result becomes 1 and true is
                    // returned.
                    result = Common.ConvertToInt(cmd.ExecuteScalar());

                    if (result < 0)
                    {
                        trans.Rollback();
                        result = -1;
                        break;
                    }

                }
                // Also reached after a rollback inside the loop, which sets -1 first so that this
                // commit is skipped.
                if (result != -1)
                {
                    trans.Commit();
                    result = 1;
                }
            }
            catch
            {
                trans.Rollback();

            }
            finally
            {
                if (connx.State != ConnectionState.Closed)
                {
                    connx.Close();
                }
                connx.Dispose();
            }
            return result > 0;
        }


        public override bool UnLinkOnDeductionID(int deductionID, bool IsDeduction)
        {
            int result = 0;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_DeleteChallanLinkOnDeductionID";
            cmd.Parameters.Add(new SqlParameter("@DEDUCTIONID", deductionID));
            cmd.Parameters.Add(new SqlParameter("@ISDEDUCTION", IsDeduction));
            // Unlike the list overload, this runs outside any transaction and judges success by
            // affected rows, not by the scalar result.
            result = DB.ExecuteNonQuery(cmd);
            cmd.Dispose();
            return result > 0;
        }

        public override bool UnLink(int challanID, int branchID)
        {
            int result = 0;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_DeleteDeductionChallanLinkOnChallanID";
            SqlParameter[] param = 
			{
				new SqlParameter("@BRANCHID",branchID),
				new SqlParameter("@CHALLANID",challanID) 
			};
            // Array order is irrelevant because stored-procedure parameters are bound by name.
            cmd.Parameters.AddRange(param);
            result = DB.ExecuteNonQuery(cmd);
            cmd.Dispose();
            return result > 0;
        }

        public override bool UnLink(int branchID, int formID, int quarter, bool excludePrevQtr)
        {
            int result = 0;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            // Removes the links for one branch, form and quarter in a single call; excludePrevQtr
            // is sent as the integer 1 or 0, not as a bool.
            cmd.CommandText = "USP_TDS_DeleteDeductionChallanLinkOnQuarter";
            SqlParameter[] param = 
			{
				new SqlParameter("@QUATERID",quarter),
				new SqlParameter("@FORMID",formID),
                new SqlParameter("@EXCLUDEPREVIOUS",excludePrevQtr ? 1 : 0),
				new SqlParameter("@BRANCHID",branchID)
			};
            cmd.Parameters.AddRange(param);
            result = DB.ExecuteNonQuery(cmd);
            cmd.Dispose();
            return result > 0;
        }

        /// <summary>
        /// The quarter's existing links are deleted and the new set saved under one transaction, so
        /// the outcome is either the old links or the complete new set.
        /// </summary>
        public override bool AutoLink(List<ChallanDeductionLink> challanDeductionLinks, int branchID, int formID, int quarter, bool excludePrevQtr)
        {
            SqlConnection connx = (SqlConnection)DB.Connection;
            
            connx.Open();
            SqlTransaction trans = connx.BeginTransaction();
            bool result = false;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "USP_TDS_DeleteDeductionChallanLinkOnQuarter";
                cmd.Connection = connx;
                cmd.Transaction = trans;
                 SqlParameter[] param = 
			    {
				    new SqlParameter("@QUATERID",quarter),
				    new SqlParameter("@FORMID",formID),
                    new SqlParameter("@EXCLUDEPREVIOUS",excludePrevQtr ? 1 : 0), 
				    new SqlParameter("@BRANCHID", branchID)
			    };

                cmd.Parameters.AddRange(param);
                // The command is already bound to connx and trans; this delete has to run inside
                // the transaction so that a rollback can restore it.
                cmd.ExecuteNonQuery();

                // Switches the reused command to the save procedure; the clear below drops the
                // four delete parameters before any save parameters are added.
                cmd.CommandText = "USP_TDS_SaveDeductionChallanLink";
                cmd.Parameters.Clear();
                
                for (int i = 0; i < challanDeductionLinks.Count; i++)
                {
                    for (int j = 0; j < challanDeductionLinks[i].DeductionLinks.Count; j++)
                    {
                        param = new SqlParameter[]
					    {
						    new SqlParameter("@DEDCHALINKID",challanDeductionLinks[i].DeductionLinks[j].DeductionLinkID),
						    new SqlParameter("@DEDUCTIONID",challanDeductionLinks[i].DeductionLinks[j].Deduction.DeductionID),
						    new SqlParameter("@CHALLANID",challanDeductionLinks[i].Challan.ChallanID),
						    new SqlParameter("@BRANCHID",challanDeductionLinks[i].BranchID)
					    };

                        cmd.Parameters.AddRange(param);
                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                    }
                }
                trans.Commit();
                result = true;
                cmd.Dispose();
            }
            catch
            {
                // A failed save also undoes the earlier delete, and the method returns false.
                trans.Rollback();

            }
            finally
            {
                if (connx.State != ConnectionState.Closed)
                {
                    connx.Close();
                }
                connx.Dispose();
            }
            return result;
        }


        public override ChallanDeductionLink GetChallanDeductionLink(int challanID, int branchID)
        {
            ChallanDeductionLink challanDeductionLink = new ChallanDeductionLink();
            challanDeductionLink.BranchID = branchID;
            // Challan is a fresh, empty object; only BranchID and the deduction links reflect the
            // arguments.
            challanDeductionLink.Challan = new Challan(); ;
            // Links are loaded by challan ID alone; branchID does not reach this query.
            challanDeductionLink.DeductionLinks = this.GetDeductionLinks(challanID);
            return challanDeductionLink;
        }

        public override List<DeductionLink> GetDeductionLinks(int challanID)
        {
            List<DeductionLink> deductionLinks = null;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetAllDeductionLinksOnChallanID";
            SqlParameter param = new SqlParameter("@CHALLANID", challanID);
            cmd.Parameters.Add(param);
            DbDataReader reader = DB.GetDataReader(cmd);
            // Null when the DB helper gives no reader; an empty list when the challan has no
            // links.
            deductionLinks = GetDeductionLinksFromReader(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();
            return deductionLinks;
        }

        private List<DeductionLink> GetDeductionLinksFromReader(DbDataReader reader)
        {
            // Stays null unless a reader exists, unlike the base DAO's branch helper, which
            // returns an empty list.
            List<DeductionLink> deductionLinks = null;
            if (reader != null)
            {
                deductionLinks = new List<DeductionLink>();
                while (reader.Read())
                {
                    DeductionLink deductionLink = new DeductionLink();
                    deductionLink.DeductionLinkID = Convert.ToInt32(reader["DEDCHALINKID"]);
                    // Each row starts a separate deduction lookup while this reader is still open,
                    // so a challan with n links costs n further database calls.
                    deductionLink.Deduction = (new SQLDeduction()).GetDeductionDetail(Convert.ToInt32(reader["DEDUCTIONID"]));
                    deductionLinks.Add(deductionLink);
                }

            }

            return deductionLinks;
        }

        /// <summary>
        /// Paged by startRow and pageSize; GetDedsCount takes the same branch, form, challan and
        /// name filters, so a caller can pair a page with its total.
        /// </summary>
        public override List<Deduction> GetDeds(int startRow, int pageSize, int branchID, int formID, int challanID, string deducteeName)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetDeds";
            SqlParameter[] param = 
			{
				new SqlParameter("@StartRow",startRow),
				new SqlParameter("@PageSize",pageSize),
				new SqlParameter("@BRANCHID",branchID),		
				new SqlParameter("@FORMID",formID),
				new SqlParameter("@CHALLANID",challanID),
				new SqlParameter("@DEDNAME",deducteeName)
			};
            cmd.Parameters.AddRange(param);
            DbDataReader reader = DB.GetDataReader(cmd);
            List<Deduction> coll = GetDedsCollection(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();
            return coll;
        }

        /// <summary>
        /// Same filters as GetDeds without the paging arguments, returning a single count converted
        /// through Common.ConvertToInt.
        /// </summary>
        public override int GetDedsCount(int branchID, int formID, int challanID, string deducteeName)
        {
            int result = 0;
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_GetDedsCount";
            SqlParameter[] param = 
			{
				new SqlParameter("@BRANCHID",branchID),		
				new SqlParameter("@FORMID",formID),
				new SqlParameter("@CHALLANID",challanID),
				new SqlParameter("@DEDNAME",deducteeName)
			};
            cmd.Parameters.AddRange(param);
            result = Common.ConvertToInt(DB.ExecuteScalar(cmd));
            cmd.Dispose();
            return result;
        }

        /// <summary>
        /// The branch code and both dates are passed to the procedure as strings, unchanged; rows
        /// become challans through a collection helper, after which the reader and command are
        /// closed.
        /// </summary>
        public override List<Challan> ChallanGetInfoAcrossDB(string SFITDSbranchCode, string SFITDSfromDate, string SFITDStoDate)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "USP_TDS_ChallanGetInfoAcrossDB";
            SqlParameter[] param = 
			{
                 new SqlParameter("@BRANCHCODE",SFITDSbranchCode),		
				 new SqlParameter("@FROMDATE",SFITDSfromDate),
				 new SqlParameter("@TODATE",SFITDStoDate)
			};
            cmd.Parameters.AddRange(param);
            DbDataReader reader = DB.GetDataReader(cmd);
            List<Challan> coll = GetChallanGetInfoAcrossCollection(reader);
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }
            cmd.Dispose();
            return coll;
        }
    }
}
