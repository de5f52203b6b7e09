/*
 * Declares the import contract that a database-specific class implements, along with shared code
 * that turns reader rows into section and bank-country objects. The SQL Server subclass in this
 * document runs the queries and passes each reader to the virtual collection methods. Those
 * methods loop over the rows and call the per-row mappers, which subclasses may override.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customization;


namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
	public abstract class F003_ImportDAO
	{
		#region Methods
		public abstract bool DeleteExistingRecords(List<LORVIBEXDeduction> deductions, int formID, int quarter, DbTransaction transaction = null);
		public abstract bool Import(int branchID, int quarter, int formID, bool delete194ADeductions, List<LORVIBEXDeduction> deductions, List<int> ids);
		public abstract List<TaxSections> GetTaxSections(int branchID, int quarter, int formID);
		public abstract int GetBranchID(string branchCode);
		public abstract List<CountryCode> GetAllBankCountryCode();

		/// <summary>
		/// Reads until Read returns false, so the reader ends up past its last row but is still
		/// open; the caller must close it.
		/// </summary>
		public virtual List<TaxSections> GetSections(DbDataReader dr)
		{
			List<TaxSections> list = new List<TaxSections>();
			while (dr.Read())
			{
				list.Add(GetSectionFromReader(dr));
			}

			return list;
		}

		public virtual TaxSections GetSectionFromReader(DbDataReader dr)
		{
			TaxSections ts = new TaxSections();

			// Column names must match the procedure's result set exactly. A missing column throws,
			// and a DBNull in an integer column makes Convert.ToInt32 throw.
			ts.SectionId = Convert.ToInt32(dr["SECTIONID"]);
			ts.TaxName = Convert.ToString(dr["TAXNAME"]);
			ts.SectionName = Convert.ToString(dr["SECTIONNAME"]);
			ts.Description = Convert.ToString(dr["DESCRIPTION"]);
			ts.ShortDesc = Convert.ToString(dr["SHORTDESC"]);
			// The stored integer is cast straight to the enum, so a value with no named member
			// still gets through without an error.
			ts.FormType = (Framework.FormType)Convert.ToInt32(dr["FORMID"]);
			return ts;
		}

		public virtual List<CountryCode> GetBankCountryCodeCollection(DbDataReader dr)
		{
			List<CountryCode> list = new List<CountryCode>();
			while (dr.Read())
			{
				list.Add(GetBankCountryFromReader(dr));
			}

			return list;
		}

		public virtual CountryCode GetBankCountryFromReader(DbDataReader dr)
		{
			CountryCode country = new CountryCode();
			country.BankCountryID = Convert.ToInt32(dr["BANKCOUNTRYID"]);
			country.CountryID = Convert.ToInt32(dr["COUNTRYID"]);
			country.BankCountryCode = Convert.ToString(dr["BANKCOUNTRYCODE"]);
			country.BankCountryName = Convert.ToString(dr["BANKCOUNTRYNAME"]);
			return country;
		}
		#endregion
	}
}
