/*
 * Implements company data access for SQL Server through stored procedures run by the shared DB
 * helper. Reads and simple saves each build a command, run it and dispose it.
 * SaveTracesDetailsInCompany works differently: it opens DB.Connection itself and copies TRACES
 * account names and passwords from one table into the matching rows of another. It then writes the
 * changed rows back inside a single transaction and closes the connection afterwards.
 */
using System;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects.Company;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
	public class SqlCompany : CompanyDAO
	{
		public override Company GetCompanyDetail()
		{
			Company company = null;

			DbCommand cmd = new SqlCommand();
			cmd.CommandText = "USP_TDS_GetCompany";
			cmd.CommandType = CommandType.StoredProcedure;
			DbDataReader reader = DB.GetDataReader(cmd);
			company = GetCompanyFromReader(reader);

			// The reader is closed and disposed only after GetCompanyFromReader has finished
			// reading from it.
			if (reader != null)
			{
				reader.Close();
				reader.Dispose();
			}

			cmd.Dispose();

			return company;
		}

		public override int SaveCompanyDetail(Company company)
		{
			int result = 0;

			DbCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "USP_TDS_SaveCompany";
			// The two parameters are unnamed, so the order Name then HeadBranch is the only thing
			// linking them to the procedure's arguments.
			cmd.Parameters.Add(new SqlParameter() { Value = company.Name });
			cmd.Parameters.Add(new SqlParameter() { Value = company.HeadBranch });
			result = DB.ExecuteNonQuery(cmd);
			cmd.Dispose();
			return result;
		}

		public override DataTable GetBranchesNotLoggedIn()
		{
			SqlCommand command = new SqlCommand()
			{
				CommandType = CommandType.StoredProcedure,
				CommandText = "USP_TDS_BRANCHESNOTLOGGEDIN"
			};
			// Only the first result table is returned; a procedure returning no result set makes
			// Tables[0] throw.
			return DB.GetDataSet(command).Tables[0];
		}

		public override bool SaveTracesDetailsInCompany(DataTable srcTable, DataTable destTable)
		{

			bool isSuccess = true;
			// The connection is opened here and closed in the finally block, so it must not
			// already be open when this method is called.
			SqlConnection conn = DB.Connection as SqlConnection;
			conn.Open();
			// Start a local transaction.
			SqlTransaction sqlTran = conn.BeginTransaction();
			try
			{
				SqlDataAdapter adapter = new SqlDataAdapter();
				adapter.UpdateCommand = new SqlCommand("USP_TDS_SaveTracesDetailsInCompany", conn);
				adapter.UpdateCommand.Transaction = sqlTran;
				adapter.UpdateCommand.CommandType = CommandType.StoredProcedure;
				// SourceColumn binds each parameter to the same-named column of the row being
				// updated. Update runs this command only for rows in the Modified state. With no
				// InsertCommand or DeleteCommand, any added or deleted rows in destTable make
				// Update throw, which rolls back the transaction.
				SqlParameter parm1 = adapter.UpdateCommand.Parameters.Add("@BRANCHCODE", SqlDbType.VarChar);
				parm1.SourceColumn = "BRANCHCODE";
				SqlParameter parm7 = adapter.UpdateCommand.Parameters.Add("@TRACESACNAME", SqlDbType.VarChar);
				parm7.SourceColumn = "TRACESACNAME";
				SqlParameter parm8 = adapter.UpdateCommand.Parameters.Add("@TRACESACPWD", SqlDbType.VarChar);
				parm8.SourceColumn = "TRACESACPWD";

				// The comparison uses trimmed BRANCHCODE values. Only the first matching
				// destination row is changed, because of the break. Source rows with no match are
				// ignored. The work grows with source rows times destination rows.
				foreach (DataRow attachedRow in srcTable.Rows)
				{
					foreach (DataRow detachedRow in destTable.Rows)
					{
						if (string.Equals((detachedRow["BRANCHCODE"]).ToString().Trim(), attachedRow["BRANCHCODE"].ToString().Trim()))
						{
							detachedRow["TRACESACNAME"] = (attachedRow["TRACESACNAME"]).ToString();
							detachedRow["TRACESACPWD"] = (attachedRow["TRACESACPWD"]).ToString();
							break;
						}
					}
				}
				adapter.Update(destTable);
				destTable = null;
				srcTable = null;
				// Attempt to commit the transaction.
				sqlTran.Commit();

			}
			catch (Exception)
			{
				// Any failure rolls back the whole batch and is reported only as false; the
				// exception is not rethrown.
				isSuccess = false;
				sqlTran.Rollback();
			}
			finally
			{
				if (conn != null && conn.State == ConnectionState.Open)
				{
					conn.Close();
					conn.Dispose();
				}
			}
			return isSuccess;
		}
		public override DataTable GETCOMPANYBRANCHESFORTRACES()
		{
			// The using block disposes the command once its first result table has been fetched.
			using (SqlCommand command = new SqlCommand("USP_TDS_GETCOMPANYBRANCHESFORTRACES"))
			{
				command.CommandType = CommandType.StoredProcedure;
				return DB.GetDataSet(command).Tables[0];
			}
		}
	}
}
