/*
 * Defines the audit queries that database-specific subclasses must implement, and turns their
 * result rows into audit objects or export lines. Each audit category has a paged query and a
 * count query with matching filters, plus one export query that takes nullable filters.
 * GetAuditDetail and GetAuditExportDelimitedData each read every remaining row of a reader. They
 * do not close it, so the caller still owns the reader. For export, the caret-delimited
 * AUDITREMARKS column is split and rebuilt by GetStructuredRemarks, which picks a layout for each
 * audit type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Company;
using System.Data.Common;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
	public abstract class AuditDAO
	{
		/// <summary>
		/// Each Paged method has a Count partner with the same filters minus startRow and
		/// pageIndex, so a pager can fetch one page and the total separately.
		/// </summary>
		public abstract List<Audit> GetDeductionAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode, short formID, short quarter, string name, string pan
					, double amountofPaymentFrom, double amountofPaymentTo, double taxDeductedFrom, double taxDeductedTo, DateTime paiddateFrom, DateTime paiddateTo, DateTime taxDeductedDateFrom, DateTime taxDeductedDateTo, int sectionID);

		public abstract int GetDeductionAuditPagedCount(int branchID, string branchName, string branchCode, short formID, short quarter, string name, string pan
					, double amountofPaymentFrom, double amountofPaymentTo, double taxDeductedFrom, double taxDeductedTo, DateTime paiddateFrom, DateTime paiddateTo, DateTime taxDeductedDateFrom, DateTime taxDeductedDateTo, int sectionID);

		public abstract List<Audit> GetChallanAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode, short formID, short quarter
														, double challanTotalFrom, double challanTotalTo, DateTime challanpaidDateFrom, DateTime challanPaiddateTo, int sectionID, string challanNo);

		public abstract int GetChallanPagedCount(int branchID, string branchName, string branchCode, short formID, short quarter
														, double challanTotalFrom, double challanTotalTo, DateTime challanpaidDateFrom, DateTime challanPaiddateTo, int sectionID, string challanNo);

		public abstract List<Audit> GetBranchAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode);
		public abstract int GetBranchAuditPagedCount(int branchID, string branchName, string branchCode);

		public abstract List<Audit> GetDeducteeAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode, string name, string pan);
		public abstract int GetDeducteeAuditPagedCount(int branchID, string branchName, string branchCode, string name, string pan);

		public abstract List<Audit> GetBankAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode, string bankName, string bsrCode);
		public abstract int GetBankAuditPagedCount(int branchID, string branchName, string branchCode, string bankName, string bsrCode);

		public abstract List<Audit> GetUserAuditPaged(int startRow, int pageIndex, int branchID, string branchName, string branchCode, string userName, string userType);
		public abstract int GetUserAuditPagedCount(int branchID, string branchName, string branchCode, string userName, string userType);


		/// <summary>
		/// The filters here are nullable, unlike the paged methods, so one signature can serve
		/// every audit category chosen by auditType.
		/// </summary>
		public abstract string[] GetAuditExportData(short auditType, int startRow, int pageIndex, int branchID, string branchName, string branchCode, short? formID, short? quarter, string name, string pan, double? amountofPaymentFrom, double? amountofPaymentTo, double? taxDeductedFrom, double? taxDeductedTo, DateTime? paiddateFrom, DateTime? paiddateTo, DateTime? taxDeductedDateFrom, DateTime? taxDeductedDateTo, int? sectionID, string challanNo);

		/// <summary>
		/// A null or closed reader yields an empty list rather than an error. A DBNull in
		/// TRANSSTATUS, AUDITTYPE or AUDITDATE makes Convert throw, while DBNull text columns
		/// become empty strings.
		/// </summary>
		protected List<Audit> GetAuditDetail(DbDataReader reader)
		{
			List<Audit> auditCollection = new List<Audit>();
			if (reader != null && !reader.IsClosed)
			{
				while (reader.Read())
				{
					auditCollection.Add(new Audit
					{
						Branch = reader["BRANCH"].ToString(),
						TransStatus = Convert.ToInt32(reader["TRANSSTATUS"]),
						AuditType = (AuditType)Convert.ToInt16(reader["AUDITTYPE"]),
						AuditRemarks = reader["AUDITREMARKS"].ToString(),
						AuditDate = Convert.ToDateTime(reader["AUDITDATE"]),
						EditedBy = reader["EDITEDBY"].ToString(),
					});
				}
			}
			return auditCollection;
		}

		/// <summary>
		/// Each line is BRANCH, then the TRANSSTATUS name only when auditType is 3, then the
		/// AUDITTYPE name, date, EDITEDBY and the restructured remarks, all joined by '^'. In the
		/// date format the '/' becomes the current culture's date separator, and "hh ... tt" gives
		/// a 12-hour clock with the culture's AM/PM designator.
		/// </summary>
		protected string[] GetAuditExportDelimitedData(short auditType, DbDataReader reader)
		{
			List<string> auditCollection = new List<string>();
			if (reader != null && !reader.IsClosed)
			{
				while (reader.Read())
				{
					// Casting to an enum and concatenating writes the member name, or the plain
					// number if the value is not defined in the enum.
					auditCollection.Add(reader["BRANCH"].ToString() + '^'
						+ (auditType == 3 ? (string)((TransactionStatus)Convert.ToInt32(reader["TRANSSTATUS"])).ToString() + '^' : "")
						+ (AuditType)Convert.ToInt16(reader["AUDITTYPE"]) + '^'
						+ Convert.ToDateTime(reader["AUDITDATE"]).ToString("dd/MM/yyyy hh:mm:ss tt") + '^'
						+ reader["EDITEDBY"].ToString() + '^'
						+ GetStructuredRemarks(auditType, reader["AUDITREMARKS"].ToString(), '^'));
				}
			}
			return auditCollection.ToArray();
		}

		/// <summary>
		/// The text is always split on '^' whatever delimiter is passed; the delimiter only joins
		/// the output. Audit types outside 1–6 return an empty string. Too few fields for the
		/// chosen layout throws IndexOutOfRangeException.
		/// </summary>
		private string GetStructuredRemarks(short auditType, string txt, char delimiter)
		{
			DateTime parsedDate;
			string[] remarks = txt.Split(new char[] { '^' });
			string structuredRemarks = string.Empty;
			// Type 1 output: FormType name, Quarter name, field 3, field 6, then field 5, or field
			// 7 when field 5 is empty.
			if (auditType == 1)
				structuredRemarks = ((FormType)Convert.ToInt16(remarks[1])).ToString() + delimiter + ((Quarter)Convert.ToInt16(remarks[2])).ToString() + delimiter + remarks[3] + delimiter + remarks[6] + delimiter + ((string.IsNullOrEmpty(remarks[5]) == true) ? remarks[7] : remarks[5]);
			// Type 2 keeps fields 1, 2, 4 and 5 and drops field 3.
			if (auditType == 2)
				structuredRemarks = remarks[1] + delimiter + remarks[2] + delimiter + remarks[4] + delimiter + remarks[5];
			// Type 3 output: fields 3 and 4, the FormType and Quarter names, fields 5 and 6, then
			// field 8 ("NA" when Common.ConvertToDouble gives 0), then field 9 reformatted as a
			// date, or "NA" when it does not parse.
			if (auditType == 3)
				structuredRemarks = remarks[3] + delimiter + remarks[4] + delimiter
				+ ((FormType)Convert.ToInt16(remarks[1])).ToString() + delimiter + ((Quarter)Convert.ToInt16(remarks[2])).ToString() + delimiter + remarks[5] + delimiter + remarks[6] + delimiter + ((Common.ConvertToDouble(remarks[8]) == 0) ? "NA" : remarks[8]) + delimiter + (DateTime.TryParse(remarks[9].ToUpper(), out parsedDate) ? parsedDate.ToString("dd/MM/yyy") : "NA");
			if (auditType == 4)
				structuredRemarks = remarks[2] + delimiter + remarks[3] + delimiter + ((remarks[1] == "1") ? "Yes" : "No");
			if (auditType == 5)
				structuredRemarks = remarks[1] + delimiter + remarks[2] + delimiter + remarks[3];
			// Type 6 keeps field 0, skips field 1, and turns fields 2–4 into Yes/No flags by
			// comparing each with "1".
			if (auditType == 6)
				structuredRemarks = remarks[0] + delimiter + ((string.Equals(remarks[2] + "", "1")) ? "Yes" : "No") + delimiter + ((string.Equals(remarks[3] + "", "1")) ? "Yes" : "No") + delimiter + ((string.Equals(remarks[4] + "", "1")) ? "Yes" : "No");
			return structuredRemarks;
		}
	}
}
