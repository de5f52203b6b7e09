/*
 * Implements the default settings DAO for SQL Server with stored procedures. GetDefaultSettings
 * maps the first returned row using the base class helper. SaveDefaultSettings sends every setting
 * as a named, typed parameter and returns the procedure's scalar result as an int.
 */
using System;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.Framework;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    public class SqlDefaultSettings : DefaultSettingsDAO
	{
		public override DefaultSettings GetDefaultSettings()
		{
			DefaultSettings settings = null;
			SqlCommand cmd = new SqlCommand()
			{
				CommandType = CommandType.StoredProcedure,
				CommandText = "USP_TDS_GetDefaultSettings"
			};

			// Only the first row is mapped. A null reader or an empty result leaves settings null,
			// so callers must handle a null return.
			using (DbDataReader reader = DB.GetDataReader(cmd))
			{
				if ((reader != null) && (reader.Read()))
				{
					settings = GetDefauleSettingsFromReader(reader);
				}
			}
			// The command is disposed only after the using block has disposed the reader that
			// depends on it.
			cmd.Dispose();

			return settings;
		}

		public override int SaveDefaultSettings(DefaultSettings defaultSettings)
		{
			SqlCommand cmd = new SqlCommand()
			{
				CommandType = CommandType.StoredProcedure,
				CommandText = "USP_TDS_SaveDefaultSettings"
			};

			cmd.Parameters.Add("@ID", SqlDbType.Int).Value = defaultSettings.ID;
			cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = defaultSettings.Pan;
			// The enum values are cast to short to fit the SmallInt parameter type, so their
			// underlying values must stay within the short range.
			cmd.Parameters.Add("@STATUS", SqlDbType.SmallInt).Value = (short)defaultSettings.Status;
			cmd.Parameters.Add("@DEDUCTORTYPE", SqlDbType.SmallInt).Value = defaultSettings.DeductorType;
			cmd.Parameters.Add("@MODEOFPAYMENT", SqlDbType.SmallInt).Value = (short)defaultSettings.ModeOfPayment;
			cmd.Parameters.Add("@ROUNDOFF", SqlDbType.SmallInt).Value = (short)defaultSettings.RoundOff;
			// ALLOW92A92B is sent as a SmallInt holding 1 or 0, while the other flags use Bit
			// parameters carrying the bool directly.
			cmd.Parameters.Add("@ALLOW92A92B", SqlDbType.SmallInt).Value = (defaultSettings.Allow92A92B ? 1 : 0);
			cmd.Parameters.Add("@ENABLEREFERENCE", SqlDbType.Bit).Value = defaultSettings.EnableReference;
			cmd.Parameters.Add("@LOCKQ1", SqlDbType.Bit).Value = defaultSettings.LockQ1;
			cmd.Parameters.Add("@LOCKQ2", SqlDbType.Bit).Value = defaultSettings.LockQ2;
			cmd.Parameters.Add("@LOCKQ3", SqlDbType.Bit).Value = defaultSettings.LockQ3;
			cmd.Parameters.Add("@LOCKQ4", SqlDbType.Bit).Value = defaultSettings.LockQ4;
			cmd.Parameters.Add("@DEFAULTPAN", SqlDbType.VarChar).Value = defaultSettings.DefaultPan;
			// DefaultPwd goes to @PASSWORD, although the reader maps it from a column named
			// DEFAULTPWD.
			cmd.Parameters.Add("@PASSWORD", SqlDbType.VarChar).Value = defaultSettings.DefaultPwd;
			// EnableThreshold is sent here, although GetDefauleSettingsFromReader never sets it,
			// so a loaded object sends the property's default value.
			cmd.Parameters.Add("@ENABLETHRESHOLD", SqlDbType.Bit).Value = defaultSettings.EnableThreshold;
			cmd.Parameters.Add("@PWDEXPIRYDAYS", SqlDbType.Int).Value = defaultSettings.PwdExpiryDays;
			cmd.Parameters.Add("@RETAINPREVPWD", SqlDbType.Int).Value = defaultSettings.RetainPrevPwd;
			cmd.Parameters.Add("@IDLETIMEOUT", SqlDbType.Int).Value = defaultSettings.IdleTimeOut;
			cmd.Parameters.Add("@BLOCKTAXPAYMENT", SqlDbType.Bit).Value = defaultSettings.BlockTaxPayment;
			cmd.Parameters.Add("@BLOCKSALMODIFICATION", SqlDbType.Bit).Value = defaultSettings.BlockSalModification;
			cmd.Parameters.Add("@BLOCKFORM16", SqlDbType.Bit).Value = defaultSettings.BlockForm16;
			cmd.Parameters.Add("@BLOCKFORM16A", SqlDbType.Bit).Value = defaultSettings.BlockForm16A;
			cmd.Parameters.Add("@LOCKEDMONTHS", SqlDbType.VarChar).Value = defaultSettings.LockedMonths;
			cmd.Parameters.Add("@BLOCKMASTERTAX", SqlDbType.Bit).Value = defaultSettings.BlockMasterTax;

			// ExecuteScalar's first column of the first row becomes the result. Convert.ToInt32
			// gives 0 for a null return and throws when the value is DBNull.
			return Convert.ToInt32(DB.ExecuteScalar(cmd));
		}
	}
}
