/*
 * Writes imported tax-deduction rows to SQL Server through stored procedures and reads the
 * tax-section, branch and bank-country lookups. Import opens a connection and a single
 * transaction, and can call DeleteExistingRecords inside that transaction. Then, for each
 * deduction, it saves the deductee first and the deduction detail second, passing the key returned
 * for the deductee into the detail call. Both write methods report failure by returning false
 * instead of throwing. The lookup methods build a command, let DB run it, map the rows with the
 * base-class reader helpers, and then close the reader.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.Customization;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
	public class SQLF003_Import : F003_ImportDAO
	{
		#region Methods

		/// <summary>
		/// Calls run in a fixed order: first a procedure with no parameters, then one save per
		/// deduction, then a procedure keyed by the method's formID and quarter. Returns true only
		/// when all three stages complete without an exception.
		/// </summary>
		public override bool DeleteExistingRecords(List<LORVIBEXDeduction> deductions, int formID, int quarter, DbTransaction transaction = null)
		{
			// Given the caller's transaction, this runs on its connection, so the caller's rollback
			// also undoes it; otherwise it opens a connection of its own.
			SqlConnection trmDeductionConnection = transaction != null ? (SqlConnection)transaction.Connection : (SqlConnection)DB.Connection;
			// Opens only a connection this method obtained itself. A caller's connection must
			// already be open, because it has a transaction on it.
			if (transaction == null)
				trmDeductionConnection.Open();
			bool retVal;
			try
			{
				DbCommand trmDeductionCommand = new SqlCommand();
				trmDeductionCommand.Connection = trmDeductionConnection;
				trmDeductionCommand.Transaction = transaction;
				// Six hundred seconds per call. It applies to every stage because this one command
				// object is reused for all of them.
				trmDeductionCommand.CommandTimeout = 600;
				trmDeductionCommand.CommandType = CommandType.StoredProcedure;
				trmDeductionCommand.Parameters.Clear();

				trmDeductionCommand.CommandText = "USP_TDS_DeleteExistingTextRecords";
				trmDeductionCommand.ExecuteNonQuery();
				
				int returnKey;
				foreach (LORVIBEXDeduction deduction in deductions)
				{
					// Form type and quarter come from each deduction here, not from the formID and
					// quarter arguments, so each row carries its own values.
					trmDeductionCommand.CommandText = "USP_TDS_SaveImport_F003Text";
					trmDeductionCommand.Parameters.Clear();

					trmDeductionCommand.Parameters.Add(new SqlParameter("@FORMID" , (int) deduction.FormType));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@QUARTER" , (int) deduction.Quarter));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@SECTIONID" , deduction.SectionID));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@BRANCHID" , deduction.BranchId));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@NAME" , deduction.DeducteeName));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@PAN" , deduction.DeducteePAN));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@CODE" , deduction.DeducteeCode));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@ADDRESS1" , deduction.Address1));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@ADDRESS2" , deduction.Address2));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@ADDRESS3" , deduction.Address3));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@ADDRESS4" , deduction.Address4));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@CITY" , deduction.City));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@STATECODE" , deduction.StateID));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@PINCODE" , deduction.Pincode));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@PAYMENTMADE" , deduction.PaymentMade));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@PAYMENTDATE" , deduction.PaymentDate));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@NONDEDUCTIONENTRY" , deduction.NonDeductionEntry));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@ITRATE" , deduction.IncomeTaxRate));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@ITAMOUNT" , deduction.IncomeTax));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@SURCHARGERATE" , deduction.SurchargeRate));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@SURCHARGEAMOUNT" , deduction.Surcharge));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@CESSRATE" , deduction.EducationCessRate));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@CESSAMOUNT" , deduction.EducationCess));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@TOTALTAXDEDUCTED" , deduction.TaxDeducted));
					trmDeductionCommand.Parameters.Add(new SqlParameter("@NONDEDREASON" , deduction.NonDeductionReason));

					// If the scalar comes back as DBNull, the conversion throws and the catch
					// below turns that into false.
					returnKey = Convert.ToInt32(trmDeductionCommand.ExecuteScalar());
				}

				// Clears the parameters of the last per-row save so the final procedure receives
				// only the two values added next.
				trmDeductionCommand.Parameters.Clear();
				trmDeductionCommand.Parameters.Add(new SqlParameter("@FORMID" , formID));
				trmDeductionCommand.Parameters.Add(new SqlParameter("@QUARTER" , quarter));
				// Runs after all the per-row saves and uses the caller-supplied formID and
				// quarter.
				trmDeductionCommand.CommandText = "USP_TDS_DeleteExistingRecordsForImport_F003";
				trmDeductionCommand.ExecuteNonQuery();

				retVal = true;
			}
			catch
			{
				// An exception from any stage becomes false. Nothing is rolled back here, so when
				// a transaction was passed in, the caller has to roll it back, as Import does.
				retVal = false;
			}
			finally
			{
				// The caller's connection is left open for the caller to finish its transaction.
				if (transaction == null && trmDeductionConnection.State != ConnectionState.Closed)
				{
					trmDeductionConnection.Close();
				}
				if (transaction == null)
					trmDeductionConnection.Dispose();
			}
			return retVal;

		}

		/// <summary>
		/// Makes the whole import one transaction: when deleteExistingDeductions is set, the delete
		/// stage and every save commit together or not at all. The returned deductee and deduction
		/// keys are written back into the caller's deduction objects.
		/// </summary>
		public override bool Import(int branchID, int quarter, int formID, bool deleteExistingDeductions ,List<LORVIBEXDeduction> deductions, List<int> listOfIDs)
		{
			
			SqlConnection trmDeductionConnection = (SqlConnection)DB.Connection;
			trmDeductionConnection.Open();

			// Everything below runs in this transaction, including the delete stage.
			SqlTransaction trmDeductionTransaction = trmDeductionConnection.BeginTransaction();
			bool retVal =true;
			int i = 0;
			try
			{
				// One command serves every procedure call, and CommandText and Parameters are
				// reset before each use. No CommandTimeout is set, so the SqlCommand default of
				// thirty seconds applies to each call.
				SqlCommand trmDeductionCommand = new SqlCommand();
				trmDeductionCommand.Connection = trmDeductionConnection;
				trmDeductionCommand.Transaction = trmDeductionTransaction;
				trmDeductionCommand.CommandType = CommandType.StoredProcedure;
				if (deleteExistingDeductions)
				{
					// The delete runs in the transaction below, so a later failed save rolls it
					// back too and the existing records stay.
					if (!DeleteExistingRecords(deductions, formID, quarter, trmDeductionTransaction))
					{
						// The rollback leaves retVal false, which skips the save loop and the
						// commit. The finally block still closes the connection.
						trmDeductionTransaction.Rollback();
						retVal = false;
					}
				}

				// Reached with retVal true when no delete was requested or when the delete stage
				// succeeded.
				if (retVal) {
					foreach (LORVIBEXDeduction deduction in deductions)
					{
						i++;
						// formID 1 goes to the employee procedure, and any other value, for
						// example 2, goes to the non-employee one. Both pass the row's current
						// DeducteeID and receive back the key that is stored in DeducteeID.
						if (formID != 1) //Save into Non-Employee-Deductee Table
						{
							trmDeductionCommand.CommandText = "USP_TDS_SaveNonEmployeeFormat3";

							trmDeductionCommand.Parameters.Clear();
							trmDeductionCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", deduction.DeducteeID));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@NONEMPLOYEEID", deduction.NonEmployeeID));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@BRANCHID", deduction.BranchId));
							// Salutation and IsExcluded are converted to Int16, so the inferred
							// parameter type is smallint rather than the property's own type.
							trmDeductionCommand.Parameters.Add(new SqlParameter("@SALUTATION", Convert.ToInt16(deduction.Salutation)));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@NAME", deduction.DeducteeName));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@PAN", deduction.DeducteePAN));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@PANREFERENCE", deduction.DeducteePANReference));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ADDRESS1", deduction.Address1));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ADDRESS2", deduction.Address2));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ADDRESS3", deduction.Address3));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ADDRESS4", deduction.Address4));
							// City is sent as @ADDRESS5 in both branches.
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ADDRESS5", deduction.City));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@STATEID", deduction.StateID));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@PINCODE", deduction.Pincode));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@PHONENO", deduction.PhoneNumber));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@EMAILADDRESS", deduction.EmailAddress));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@DEDUCTEECODE", deduction.DeducteeCode));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ISAPPLICABLE26", deduction.IsApplicable26));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ISAPPLICABLE27", deduction.IsApplicable27));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ISTRANSPORTER", deduction.IsTransporter));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ISEXCLUDED", Convert.ToInt16(deduction.IsExcluded)));

							// The returned key replaces DeducteeID, which is how the detail save
							// below links the deduction to the deductee row just saved.
							deduction.DeducteeID = Convert.ToInt32(trmDeductionCommand.ExecuteScalar());
						}
						else if (formID == 1) // Save in Emploee Table
						{
							trmDeductionCommand.CommandText = "USP_TDS_SaveEmployeeFormat3";

							trmDeductionCommand.Parameters.Clear();
							trmDeductionCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", deduction.DeducteeID));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@EMPLOYEEID", deduction.EmployeeID));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@BRANCHID", deduction.BranchId));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@SALUTATION", Convert.ToInt16(deduction.Salutation)));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@NAME", deduction.DeducteeName));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@PAN", deduction.DeducteePAN));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@PANREFERENCE", deduction.DeducteePANReference));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ADDRESS1", deduction.Address1));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ADDRESS2", deduction.Address2));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ADDRESS3", deduction.Address3));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ADDRESS4", deduction.Address4));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ADDRESS5", deduction.City));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@STATEID", deduction.StateID));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@PINCODE", deduction.Pincode));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@PHONENO", deduction.PhoneNumber));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@EMAILADDRESS", deduction.EmailAddress));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ISEXCLUDED", Convert.ToInt16(deduction.IsExcluded)));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@DESIGNATION", deduction.Designation));
							// The employment dates are sent only when they differ from
							// Framework.Common.DefaultDate; otherwise the parameter is left out of
							// the call entirely.
							if (Convert.ToDateTime(deduction.EmployeementFrom) != Framework.Common.DefaultDate)
							{
								// The parameter is typed SmallDateTime explicitly, so the value
								// must fit that type's narrower range and minute precision. A
								// value outside the range makes the call fail, and the import
								// returns false.
								trmDeductionCommand.Parameters.Add("@EMPLOYEMENTFROM", SqlDbType.SmallDateTime).Value = deduction.EmployeementFrom;
							}
							if (Convert.ToDateTime(deduction.EmployeementTo) != Framework.Common.DefaultDate)
							{
								trmDeductionCommand.Parameters.Add("@EMPLOYEMENTTO", SqlDbType.SmallDateTime).Value = deduction.EmployeementTo;
							}
							trmDeductionCommand.Parameters.Add(new SqlParameter("@GENDER", Convert.ToInt16(deduction.Gender)));
							trmDeductionCommand.Parameters.Add(new SqlParameter("@ISSENIORCITIZEN", Convert.ToInt16(deduction.SeniorCitizen)));

							deduction.DeducteeID = Convert.ToInt32(trmDeductionCommand.ExecuteScalar());
						}
						// Runs for every deduction, right after its deductee is saved. The
						// parameters are cleared so no deductee values carry over into this call.
						trmDeductionCommand.CommandText = "USP_TDS_SaveDeductionDetailFormat3";

						trmDeductionCommand.Parameters.Clear();
						trmDeductionCommand.Parameters.Add(new SqlParameter("@DEDUCTIONID", deduction.DeductionID));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@QUARTER", deduction.Quarter));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@BRANCHID", deduction.BranchId));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@FORMID", (int)deduction.FormType));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@DEDUCTEEID", deduction.DeducteeID));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@ERETURNID", deduction.EReturnID));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@MODE", deduction.Mode));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@INCOMETAX", deduction.IncomeTax));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@SURCHARGE", deduction.Surcharge));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@EDUCATIONCESS", deduction.EducationCess));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@TOTALDEDUCTED", deduction.TaxDeducted));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@PAYMENTMADE", deduction.PaymentMade));
						// Payment and deducted dates follow the same rule as the employment dates:
						// they are omitted when equal to the default date.
						if (deduction.PaymentDate != Framework.Common.DefaultDate)
						{
							trmDeductionCommand.Parameters.Add(new SqlParameter("@PAYMENTDATE", deduction.PaymentDate));
						}
						if (deduction.DeductedDate != Framework.Common.DefaultDate)
						{
							trmDeductionCommand.Parameters.Add(new SqlParameter("@DEDUCTEDDATE", deduction.DeductedDate));
						}
						trmDeductionCommand.Parameters.Add(new SqlParameter("@SECTIONID", deduction.SectionID));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@INCOMETAXRATE", deduction.IncomeTaxRate));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@SURCHARGERATE", deduction.SurchargeRate));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@EDUCATIONCESSRATE", deduction.EducationCessRate));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@TAXRATE", deduction.IncomeTaxRate));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@ISTAXINFOEDITABLE", deduction.IsTaxInfoEditable));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@NONDEDREASON", deduction.NonDeductionReason));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@ISBOOKENTRY", deduction.BookEntry));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@ISGROSSINGUP", deduction.GrossingUp));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@UTN", deduction.UTN));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@ISPANVALIDBYITD", deduction.IsPANValidatedByITD));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@ORGINCOMETAX", deduction.OriginalIncomeTax));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@ORGSURCHARGE", deduction.OriginalSurcharge));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@ORGEDUCATIONCESS", deduction.OriginalEducationCess));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@ORGTOTALDEDUCTED", deduction.OriginalTaxDeducted));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@ORGPAYMENTMADE", deduction.OriginalPaymentMade));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@PARTPAYMENTID", deduction.PartPaymentID));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@ISORIGINALENTRY", deduction.IsOriginalEntry));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@COUNTRYID", deduction.CountryID));
						trmDeductionCommand.Parameters.Add(new SqlParameter("@CERTNO", deduction.CertNo));
						// The new key is written into the caller's object. These in-memory keys
						// stay set even if a later row fails and the transaction is rolled back.
						deduction.DeductionID = Convert.ToInt32(trmDeductionCommand.ExecuteScalar());
					}

					// The commit happens only after every deduction has saved. An exception on any
					// row jumps to the catch, which rolls back all rows and the delete stage.
					trmDeductionTransaction.Commit();

					retVal = true;
				}
			}
			catch (Exception)
			{
				trmDeductionTransaction.Rollback();
				retVal = false;
			}
			finally
			{
				// The finally block runs for success, a delete-stage failure and an exception
				// alike, so the connection is always closed and disposed.
				if (trmDeductionConnection.State != ConnectionState.Closed)
				{
					trmDeductionConnection.Close();
				}
				trmDeductionConnection.Dispose();
			}
			return retVal;

		}

		/// <summary>
		/// Returns an empty list when DB.GetDataReader returns null. Otherwise it returns one
		/// TaxSections per row the procedure returns.
		/// </summary>
		public override List<TaxSections> GetTaxSections(int branchID, int quarter, int formID)
		{
			List<TaxSections> list = new List<TaxSections>();

			DbCommand trmSectionCommand = new SqlCommand();
			trmSectionCommand.CommandText = "USP_TDS_GetTaxSections";
			trmSectionCommand.CommandType = CommandType.StoredProcedure;
			// The names must match the procedure's parameters, and all three values are ints.
			SqlParameter[] param = { new SqlParameter("@BRANCHID",branchID), new SqlParameter("@QUARTER",quarter) , new SqlParameter("@FORMID",formID)};
			trmSectionCommand.Parameters.AddRange(param);
			DbDataReader dr = DB.GetDataReader(trmSectionCommand);

			if (dr != null)
			{
				list = GetSections(dr);
			}

			// The reader is closed here because GetSections reads to the end but leaves it open.
			if (dr != null)
			{
				dr.Close();
				dr.Dispose();
			}

			trmSectionCommand.Dispose();
			return list;
		}

		/// <summary>
		/// Converts the single value the procedure returns to int. A null result becomes 0, and a
		/// DBNull value throws.
		/// </summary>
		public override int GetBranchID(string branchCode)
		{
			DbCommand trmSectionCommand = new SqlCommand();
			trmSectionCommand.CommandText = "USP_TDS_GetBranchID";
			trmSectionCommand.CommandType = CommandType.StoredProcedure;
			trmSectionCommand.Parameters.Add(new SqlParameter("@BRANCHCODE", branchCode));
			return Convert.ToInt32(DB.ExecuteScalar(trmSectionCommand));

		}

		/// <summary>
		/// Builds one CountryCode per returned row, then closes the reader and disposes the
		/// command.
		/// </summary>
		public override List<CountryCode> GetAllBankCountryCode()
		{
			SqlCommand trmCountryCommand = new SqlCommand();
			trmCountryCommand.CommandType = CommandType.StoredProcedure;
			trmCountryCommand.CommandText = "USP_TDS_GetAllBankCountryCode";
			DbDataReader dr = DB.GetDataReader(trmCountryCommand);
			List<CountryCode> list = GetBankCountryCodeCollection(dr);
			if (dr != null)
			{
				dr.Close();
				dr.Dispose();
			}
			trmCountryCommand.Dispose();
			return list;

		}

		#endregion
	}
}
