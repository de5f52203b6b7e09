/*
 * Declares how the default settings record is loaded and saved, leaving the storage to subclasses,
 * and supplies a shared mapping from the reader's current row to a DefaultSettings object.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
	public abstract class DefaultSettingsDAO
	{
		public abstract DefaultSettings GetDefaultSettings();

		public abstract int SaveDefaultSettings(DefaultSettings defaultSettings);

		/// <summary>
		/// Maps only the row the reader is already on, so the caller must call Read first, as
		/// SqlDefaultSettings does. The Convert.To* fields throw on DBNull, so BOOLEAN and
		/// IDLETIMEOUT columns must be non-null. The Common.ConvertTo* fields go through helpers
		/// defined in Jalsano.Framework. EnableThreshold is not filled here.
		/// </summary>
		protected DefaultSettings GetDefauleSettingsFromReader(DbDataReader reader)
		{
			DefaultSettings settings = new DefaultSettings()
			{
				ID = Common.ConvertToInt(reader["ID"]),
				Pan = Common.ConvertToString(reader["PAN"]),
				Status = (Status)Common.ConvertToInt(reader["STATUS"]),
				DeductorType = Common.ConvertToShort(reader["DEDUCTORTYPE"]),
				ModeOfPayment = (ModeOfPayment)Common.ConvertToInt(reader["MODEOFPAYMENT"]),
				RoundOff = (RoundOff)Common.ConvertToInt(reader["ROUNDOFF"]),
				Allow92A92B = Convert.ToBoolean(reader["ALLOW92A92B"]),
				EnableReference = Convert.ToBoolean(reader["ENABLEREFERENCE"]),
				LockQ1 = Convert.ToBoolean(reader["LOCKQ1"]),
				LockQ2 = Convert.ToBoolean(reader["LOCKQ2"]),
				LockQ3 = Convert.ToBoolean(reader["LOCKQ3"]),
				LockQ4 = Convert.ToBoolean(reader["LOCKQ4"]),
				DefaultPan = Common.ConvertToString(reader["DEFAULTPAN"]),
				DefaultPwd = Common.ConvertToString(reader["DEFAULTPWD"]),
				PwdExpiryDays = Common.ConvertToInt(reader["PWDEXPIRYDAYS"]),
				RetainPrevPwd = Common.ConvertToInt(reader["RETAINPREVPWD"]),
				IdleTimeOut = Convert.ToInt32(reader["IDLETIMEOUT"]),
				BlockTaxPayment = Convert.ToBoolean(reader["BLOCKTAXPAYMENT"]),
				BlockSalModification = Convert.ToBoolean(reader["BLOCKSALMODIFICATION"]),
				BlockForm16 = Convert.ToBoolean(reader["BLOCKFORM16"]),
				BlockForm16A = Convert.ToBoolean(reader["BLOCKFORM16A"]),
				LockedMonths = Convert.ToString(reader["LOCKEDMONTHS"]),
				BlockMasterTax = Convert.ToBoolean(reader["BLOCKMASTERTAX"]),
			};
			return settings;
		}
	}
}
