/*
 * Defines the abstract data-access contract for Form 16A certificates, which subclasses implement
 * against a database, plus protected virtual helpers that turn a DbDataReader's rows into lists,
 * dictionaries and business objects. Each collection helper calls Read() until it returns false,
 * so one reader feeds one helper and is left exhausted. On a null reader some helpers return an
 * empty collection and others return null, so callers must check which kind they use. Column names
 * are fixed strings that the queries must supply.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;


namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
	public abstract class Form16ADAO
	{
		#region Abstract Methods

		/// <summary>
		/// Paged query in which startRow and pageSize select the window; GetForm16ADeductionsCount
		/// takes the same filters without paging, so the two must filter alike for a pager's totals
		/// to match the rows.
		/// </summary>
		public abstract List<Deduction> GetForm16ADeductionDetails(int startRow, int pageSize, int branchID, int formID, int sectionID, int deducteeSlNo, string printCertificateNo, bool IsAuditTrial);

		/// <summary>
		/// Paged partner of GetForm16ACertificateNoDetailsCount, which takes the same branch, form
		/// and section filters.
		/// </summary>
		public abstract List<Form16A> GetForm16ACertificateNoDetails(int startRow, int pageSize, int branchID, int formID, int sectionID);
		public abstract Int32 GetForm16ACertificateNoDetailsCount(Int32 branchID, Int32 formID, Int32 sectionID);

		/// <summary>
		/// Section IDs arrive as one string rather than a list, and the bool reports the outcome to
		/// the caller.
		/// </summary>
		public abstract bool GenerateCertificateNos(int branchID, int formID, int deducteeID, string sectionIDs, int certificateNoBasis, bool includeCertGiven, bool orderByDeducteeID, bool inlcudeNonDedReason, bool IsAuditTrail);

		public abstract Form16A GetForm16ADetail(int branchID, int deductionID);

        public abstract bool ClearCertificateNos(int branchID, int formID, int sectionID, int deducteeSlNo);
		
        public abstract int SaveForm16ADetail(Form16A form16ADetail, string printCertNo);

		public abstract int UpdatePrintCertificateNos(string printCertificateNos, int deductionID, Boolean isCertGiven);

		/// <summary>
		/// The from and to dates bound the challans returned, alongside the typeValue and
		/// inputValue filters.
		/// </summary>
		public abstract List<string> GetBankChallanNos(int branchID, int formID, int typeValue, int inputValue, DateTime fromDate, DateTime toDate);

		/// <summary>
		/// The recordCount parameter caps how many matches an autocomplete call gets back for the
		/// typed prefix.
		/// </summary>
		public abstract List<string> GetPrintCertificateNosForAutoComplete(int branchID, int formID, int typeValue, int inputValue, string prefixText, int recordCount);

		public abstract List<string> GetDeductees(int branchID, int formID, int section, string prefixText,int recordCount);

		public abstract List<string> GetDeducteesForAutoComplete(int branchID, int formID, int typeValue, int inputValue, string prefixText, int recordCount);

		public abstract System.Data.DataTable GetMonths(int branchID, int formID);

		public abstract System.Data.DataTable GetForm16ADetailsForReports(int branchID, int formID, int quarter, int sectionID, string bankChallanNo, int deducteeID, string tdsCertNo,DateTime fromDate,DateTime toDate);

        public abstract int GetForm16ADeductionsCount(int branchID, int formID, int sectionID, int deducteeSlNo, string printCetificateNo, bool IsAuditTrial);

		public abstract string GetTanRegistration(int branchID, int quarter);

		#region Methods For EmailTool

		/// <summary>
		/// The email-tool methods work as a chain: this TAN-to-branch map supplies the branch IDs
		/// that the email and phone lookups below take.
		/// </summary>
		public abstract Dictionary<string, int> GetDeductorBranchIDForForm16A();

		public abstract Dictionary<string, string> GetEmailForForm16A(int branchID, bool isSB);

		public abstract Dictionary<string, string> GetPhoneNoForForm16A(int branchID, bool isSB);
        
		#endregion

		public abstract int UpdateFileDownloadStatus(int fdID, int branchID, int formid, int quarter, int isreqactive, string filePath, int financialYear);

		public abstract System.Data.DataTable GetFileDownloadStatus(int branchID, int formid, int quarter, int financialYear, int fileType);

		#endregion

		#region Virtual Methods

		/// <summary>
		/// Dictionary.Add throws ArgumentException on a repeated DEDUCTEEID, unlike the TAN and PAN
		/// helpers, which skip duplicates.
		/// </summary>
		protected virtual Dictionary<int, string> GetDeducteeNamesCollection(DbDataReader reader)
		{
			Dictionary<int, string> deducteeDetailsCollection = new Dictionary<int, string>();

			if (reader != null)
			{
				while (reader.Read())
				{
					deducteeDetailsCollection.Add(Common.ConvertToInt(reader["DEDUCTEEID"]), Convert.ToString(reader["DEDUCTEENAME"]));
				}
			}

			return deducteeDetailsCollection;
		}

		protected virtual List<string> GetDeducteesCollForAutoComplete(DbDataReader reader)
		{
			List<string> DeducteesCollForAutoComplete = new List<string>();

			if (reader != null)
			{
				while (reader.Read())
				{
					// Second carries SERIALNO here, while the report variant below puts DEDUCTEEID
					// there, so the client sees a different kind of ID depending on which helper
					// built the list.
					DeducteesCollForAutoComplete.Add(AutoCompleteItem(Convert.ToString(reader["DEDUCTEENAME"]), Convert.ToString(reader["SERIALNO"])));
				}
			}

			return DeducteesCollForAutoComplete;
		}

		protected virtual List<string> GetDeducteesCollForReportAutoComplete(DbDataReader reader)
		{
			List<string> DeducteesCollForAutoComplete = new List<string>();

			if (reader != null)
			{
				while (reader.Read())
				{
					DeducteesCollForAutoComplete.Add(AutoCompleteItem(Convert.ToString(reader["DEDUCTEENAME"]), Convert.ToString(reader["DEDUCTEEID"])));
				}
			}

			return DeducteesCollForAutoComplete;
		}

		/// <summary>
		/// One Deduction per row, each built by the overridable per-row mapper, so overriding that
		/// mapper changes every deduction list built here.
		/// </summary>
		protected virtual List<Deduction> GetDeductionDetailsCollection(DbDataReader reader)
		{
			List<Deduction> deductionDetailsCollection = new List<Deduction>();

			if (reader != null)
			{
				while (reader.Read())
				{

					deductionDetailsCollection.Add(GetDeductionDetailForm16AFromReader(reader));
				}
			}

			return deductionDetailsCollection;
		}

		protected virtual Deduction GetDeductionDetailForm16AFromReader(DbDataReader reader)
		{
			Deduction deductionDetail = new Deduction();

			deductionDetail.DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]);
			// Convert.ToInt32 is used directly here, so a DBNull SERIALNO throws
			// InvalidCastException, whereas the other columns go through Common's converters.
			deductionDetail.DeducteeSerialNo = Convert.ToInt32(reader["SERIALNO"]);
			deductionDetail.DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]);
			// An integer cast to an enum is not range-checked, so any DEDQUARTER value becomes a
			// Quarter, even one with no named member.
			deductionDetail.Quarter = (Quarter)Common.ConvertToInt(reader["DEDQUARTER"]);
			deductionDetail.DeducteeName = Convert.ToString(reader["NAME"]);
			deductionDetail.DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]);
			deductionDetail.TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]);
			deductionDetail.PaymentMade = Common.ConvertToDouble(reader["PAYMENTMADE"]);
			deductionDetail.PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]);			
			deductionDetail.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
			deductionDetail.SectionName = Convert.ToString(reader["SECTIONNAME"]);
			deductionDetail.TaxDeductedRate = Common.ConvertToDouble(reader["TAXRATE"]);
			deductionDetail.DedChallanLinkID = Common.ConvertToInt(reader["DEDCHALINKID"]);
			deductionDetail.BankChallanNo = Convert.ToString(reader["BANKCHALLANNO"]);			
			// Stored as text, not as a date: day and month are zero-padded to two digits and the
			// year has four, and the "/" in a custom format string becomes the current culture's
			// date separator, so output can differ between machines.
			deductionDetail.ChallanPaidDate = Common.ConvertToDateTime(reader["CHALLANPAIDDATE"]).ToString("dd/MM/yyyy");
			deductionDetail.ChallanQuarter = Common.ConvertToInt(reader["CHAQUARTER"]);
			deductionDetail.BSRCode = Convert.ToString(reader["BSRCODE"]);			
			// TDSCERTIFICATENO becomes the numeric CertificateNo, while PRINTCERTIFICATENO below
			// stays a string; both are carried side by side.
			deductionDetail.CertificateNo = Common.ConvertToInt(reader["TDSCERTIFICATENO"]);
			deductionDetail.IsCertificateGiven = Common.ConvertToBoolean(reader["ISCERTIFICATEGIVEN"]);
			deductionDetail.CertificateDate = Common.ConvertToDateTime(reader["CERTIFICATEDATE"]);
			deductionDetail.PrintCertNo = Convert.ToString(reader["PRINTCERTIFICATENO"]);
			deductionDetail.DeductionSerialNo = Common.ConvertToInt(reader["DEDSLNO"]);
			deductionDetail.ChallanSerialNo = Common.ConvertToInt(reader["CHALSLNO"]);

			return deductionDetail;
		}

		/// <summary>
		/// Maps a single-row result; unlike the collection helpers it does not call Read(), so the
		/// caller must advance the reader onto a row first.
		/// </summary>
		protected virtual Form16A GetForm16ADetailFromReader(DbDataReader reader)
		{
			Form16A form16A = new Form16A();

			form16A.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
			form16A.DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]);
			form16A.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
			// SERIALNO fills DeducteeID here, while the certificate-number mapper below puts the
			// same column into DeducteeSlNo.
			form16A.DeducteeID = Common.ConvertToInt(reader["SERIALNO"]);
			form16A.SectionName = Convert.ToString(reader["SECTIONNAME"]);
			form16A.TDSCertificateNo = Common.ConvertToInt(reader["TDSCERTIFICATENO"]);
			form16A.TDSUserCertNo = Convert.ToString(reader["PRINTCERTIFICATENO"]);
			form16A.CertificateDate = Common.ConvertToDateTime(reader["CERTIFICATEDATE"]);
			form16A.IsCertGiven = Common.ConvertToBoolean(reader["ISCERTIFICATEGIVEN"]);

			return form16A;
		}

		/// <summary>
		/// Returns null, not an empty dictionary, for a null reader, and a repeated SECTIONID makes
		/// Add throw.
		/// </summary>
		protected virtual Dictionary<int, string> GetTaxSectionsForForm16AReportsCollection(DbDataReader reader)
		{
			Dictionary<int, string> taxSectionDetailsCollection = null;

			if (reader != null)
			{
				taxSectionDetailsCollection = new Dictionary<int, string>();

				while (reader.Read())
				{
					taxSectionDetailsCollection.Add(Common.ConvertToInt(reader["SECTIONID"]), Convert.ToString(reader["SECTIONNAME"]));
				}
			}

			return taxSectionDetailsCollection;
		}

		/// <summary>
		/// Returns null when the reader is null but an empty list when the reader simply has no
		/// rows, so callers can tell the two cases apart.
		/// </summary>
		protected virtual List<string> GetChallanNosCollection(DbDataReader reader)
		{
			List<string> challanNosCollection = null;
			
			if (reader != null)
			{
				challanNosCollection = new List<string>();                

				while (reader.Read())
				{
					challanNosCollection.Add(Convert.ToString(reader["CHALLANNO"]));
				}
			}


			return challanNosCollection;
		}

		/// <summary>
		/// Same null-versus-empty rule as the challan helper, reading PRINTCERTIFICATENO as text.
		/// </summary>
		protected virtual List<string> GetPrintCertNosCollection(DbDataReader reader) 
		{
			List<string> printCertNosCollection = null;
			
			if (reader != null)
			{
				printCertNosCollection = new List<string>();                

				while (reader.Read())
				{
					printCertNosCollection.Add(Convert.ToString(reader["PRINTCERTIFICATENO"]));
				}
			}


			return printCertNosCollection;
		}

		/// <summary>
		/// Null reader gives null; otherwise each row goes through the overridable mapper below.
		/// </summary>
		protected virtual List<Form16A> GetForm16ACertificateNoDetails(DbDataReader reader)
		{
			List<Form16A> form16ACertificateDetailsCollection = null;
			if (reader != null)
			{
				form16ACertificateDetailsCollection = new List<Form16A>();
				while (reader.Read())
				{
					form16ACertificateDetailsCollection.Add(GetForm16ACertificateNoDetailFromReader(reader));
				}
			}
			return form16ACertificateDetailsCollection;
		}

		/// <summary>
		/// Differs from GetForm16ADetailFromReader: it reads no DEDUCTIONID and fills DeducteeSlNo,
		/// not DeducteeID, from SERIALNO.
		/// </summary>
		protected virtual Form16A GetForm16ACertificateNoDetailFromReader(DbDataReader reader)
		{
			Form16A form16A = new Form16A();
			form16A.BranchID = Common.ConvertToInt(reader["BRANCHID"]);
			form16A.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
			form16A.DeducteeSlNo = Common.ConvertToInt(reader["SERIALNO"]);
			form16A.SectionName = Convert.ToString(reader["SECTIONNAME"]);
			form16A.TDSCertificateNo = Common.ConvertToInt(reader["TDSCERTIFICATENO"]);
			form16A.TDSUserCertNo = Convert.ToString(reader["PRINTCERTIFICATENO"]);		
			form16A.CertificateDate = Common.ConvertToDateTime(reader["CERTIFICATEDATE"]);
			form16A.IsCertGiven = Common.ConvertToBoolean(reader["ISCERTIFICATEGIVEN"]);

			return form16A;
		}

		protected virtual Dictionary<string, int> GetDeductorBranchIDForForm16ACollection(DbDataReader reader)
		{
			Dictionary<string, int> dictDeductorBranchId = new Dictionary<string, int>();
			if (reader != null)
			{
				// Looping through the data reader
				while (reader.Read())
				{
					// The first row for a TAN wins, and later rows with the same TAN are skipped,
					// so the query's row order decides which branch ID is kept; for example, rows
					// (T1, 4) and (T1, 9) give T1 mapped to 4.
					if (!dictDeductorBranchId.ContainsKey(Convert.ToString(reader["TAN"])))
						dictDeductorBranchId.Add(Convert.ToString(reader["TAN"]), Convert.ToInt32(reader["BRANCHID"]));
				}
			}

			return dictDeductorBranchId;
		}

		protected virtual Dictionary<string, string> GetEmailForForm16ACollection(DbDataReader reader)
		{
			Dictionary<string, string> dictEmailForForm16A = new Dictionary<string, string>();
			if (reader != null)
			{
				// Looping through the data reader
				while (reader.Read())
				{
					// Keyed by PAN with first-row-wins, so a deductee with several email rows
					// keeps only the first address read.
					if (!dictEmailForForm16A.ContainsKey(Convert.ToString(reader["PAN"])))
						dictEmailForForm16A.Add(Convert.ToString(reader["PAN"]), Convert.ToString(reader["EMAILADDRESS"]));
				}
			}

			return dictEmailForForm16A;
		}

		protected virtual Dictionary<string, string> GetPhoneNoForForm16ACollection(DbDataReader reader)
		{
			Dictionary<string, string> dictPhoneNoForForm16A = new Dictionary<string, string>();
			if (reader != null)
			{
				// Looping through the data reader
				while (reader.Read())
				{
					// Same first-row-wins rule by PAN for phone numbers, so the email and phone
					// maps each follow their own query's row order.
					if (!dictPhoneNoForForm16A.ContainsKey(Convert.ToString(reader["PAN"])))
						dictPhoneNoForForm16A.Add(Convert.ToString(reader["PAN"]), Convert.ToString(reader["PHONENO"]));
				}
			}

			return dictPhoneNoForForm16A;
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Both deductee autocomplete helpers call this, so renaming the First or Second keys
		/// changes the strings both of them produce.
		/// </summary>
		private string AutoCompleteItem(String value, String id)
		{
			// Builds a JSON-shaped object string by formatting; value and id are escaped as JSON
			// string content first.
			// Example: ("Ravi", "12") gives {"First":"Ravi","Second":"12"}.
			return string.Format("{{\"First\":\"{0}\",\"Second\":\"{1}\"}}", System.Web.HttpUtility.JavaScriptStringEncode(value), System.Web.HttpUtility.JavaScriptStringEncode(id));
		}

		#endregion
	}
}
