/*
 * Writes an imported batch of return data into SQL Server through stored procedures, and provides
 * the lookups and fix-ups that run around that import. ImportFvu and ImportFvuDeductor open the
 * connection from DB.Connection and start one transaction. They delete the branch's existing
 * regular details for the form and quarter, save the deductor, and pass its returned ID to the
 * responsible-person save. They then commit or roll back, and always close the connection.
 * ImportFvu also writes challans, their deductees and deduction rows, and, for Form24 in quarter
 * 4, salary details with their section lines. The other methods each build one stored-procedure
 * command and run it through the DB helper.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Implements ImportFVUDAO for SQL Server. The class holds no fields, so each method builds its
    /// own command object. The two import methods own the connection they open, from the Open call
    /// until the Dispose in their finally blocks.
    /// </summary>
    public class SqlImporFVU : ImportFVUDAO
    {
        /// <summary>
        /// Returns true only when every step has run and the last open transaction has committed.
        /// Any exception, a non-positive employee ID or a non-positive salary detail ID rolls back
        /// the open transaction and returns false. The steps run in a fixed order because later
        /// ones need earlier results: the delete runs first, the deductor save yields deductorID
        /// for the responsible person, each challan save yields challanID for its deduction rows,
        /// and each deductee save yields detailID for its own deduction row.
        /// </summary>
        public override bool ImportFvu(eReturnBatchHeader batchHeader)
        {
            // The connection is cast to SqlConnection because the named BeginTransaction overload
            // and SqlCommand.Connection need the SQL Server types. It is opened here, and the
            // finally block closes and disposes it on every exit path.
            SqlConnection cn = (SqlConnection)DB.Connection;
            cn.Open();
            // Every command below runs inside this ReadUncommitted transaction. The variable is
            // replaced each time a batch of deductees is committed, so every later Commit or
            // Rollback acts only on the newest transaction.
            SqlTransaction outerTransaction = cn.BeginTransaction(IsolationLevel.ReadUncommitted, "outerTransaction");
            bool result = false;
            try
            {
                // One command object is reused for every procedure call. Each step clears
                // Parameters and sets CommandText before it adds its own values, so no parameter
                // from the previous procedure is sent to the next one.
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = cn;
                cmd.Transaction = outerTransaction;
                // deductorID, challanID and detailID carry the ID returned by one save into the
                // save that follows it. serialNumber counts the deductees written since the last
                // batch commit.
                int deductorID;
                int challanID;
                int detailID;
                int serialNumber;

                cmd.Parameters.Clear();
                // The delete is keyed only on branch, form and quarter and runs inside the same
                // transaction as the saves. If a step fails before the first batch commit, the
                // delete is rolled back together with them.
                cmd.CommandText = "USP_TDS_DeleteRegularDetails";

                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = batchHeader.BranchID;
                // FormNumber and Period are enums cast to int for SmallInt parameters. The form
                // goes only to the delete, while the deductor save below is keyed by branch and
                // quarter alone.
                cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = (int)batchHeader.FormNumber;
                cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = (int)batchHeader.Period;
                cmd.ExecuteNonQuery();


                deductorID = 0;
                cmd.Parameters.Clear();
                // The deductor save returns a scalar that becomes deductorID. It is the only link
                // the responsible-person row gets to the deductor.
                cmd.CommandText = "USP_TDS_SaveFVURegularDeductor";

                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = batchHeader.BranchID;
                cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = (int)batchHeader.Period;

                // Most header strings are passed exactly as read. Only the fax number and the AO
                // designation are guarded against null, and they become empty strings.
                cmd.Parameters.Add("@DEDUCTORNAME", SqlDbType.VarChar).Value = batchHeader.DeductorName;
                cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = batchHeader.Address1;
                cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = batchHeader.Address2;
                cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = batchHeader.Address3;
                cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = batchHeader.Address4;
                cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = batchHeader.Address5;
                cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = batchHeader.StateID;
                cmd.Parameters.Add("@ISADDRCHANGED", SqlDbType.Bit).Value = batchHeader.AddressChange;
                cmd.Parameters.Add("@FINANCIALYEAR", SqlDbType.SmallInt).Value = batchHeader.FinancialYear;
                cmd.Parameters.Add("@TAN", SqlDbType.VarChar).Value = batchHeader.TAN;
                cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = batchHeader.PAN;
                cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = batchHeader.PinCode;
                cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = batchHeader.EmailAddress;
                cmd.Parameters.Add("@STDCODE", SqlDbType.VarChar).Value = batchHeader.STDCode;
                cmd.Parameters.Add("@PHONENO", SqlDbType.VarChar).Value = batchHeader.PhoneNumber;
                cmd.Parameters.Add("@ISRESIDENT", SqlDbType.Bit).Value = batchHeader.IsResident;
                cmd.Parameters.Add("@ISTDSEXISTING", SqlDbType.Bit).Value = batchHeader.IsTDSExisting;
                cmd.Parameters.Add("@FAXNO", SqlDbType.VarChar).Value = batchHeader.FaxNumber != null ? batchHeader.FaxNumber : "";
                // The return type goes into a single-byte TinyInt parameter, so its enum value has
                // to fit in a byte.
                SqlParameter para = cmd.Parameters.Add("@RETURNTYPE", SqlDbType.TinyInt);
                byte bReturnType;
                if (null != batchHeader.ReturnType)
                    bReturnType = (byte)batchHeader.ReturnType;
                else
                    bReturnType = (byte)batchHeader.ReturnType;
                para.Value = bReturnType;
                cmd.Parameters.Add("@ISAOAPPROVED", SqlDbType.Bit).Value = batchHeader.IsAOApproved;

                cmd.Parameters.Add("@AOAPPROVALNUM", SqlDbType.VarChar).Value = batchHeader.AOApprovalNumber;
                cmd.Parameters.Add("@AODESIGNATION", SqlDbType.VarChar).Value = batchHeader.AODesignation != null ? batchHeader.AODesignation : "";

                // Status, deductor type and the government-address fields come straight from the
                // header with no defaulting. Numeric IDs of zero are sent as zero.
                cmd.Parameters.Add("@STATUSID", SqlDbType.SmallInt).Value = batchHeader.StatusID;
                cmd.Parameters.Add("@DEDUCTORTYPEID", SqlDbType.Int).Value = batchHeader.DeductorTypeID;
                cmd.Parameters.Add("@GOVTADDSTATEID", SqlDbType.Int).Value = batchHeader.GovtAddStateID;
                cmd.Parameters.Add("@GOVTADDPAOCODE", SqlDbType.VarChar).Value = batchHeader.GovtAddPAOCode;
                cmd.Parameters.Add("@GOVTADDPAOREGNNO", SqlDbType.VarChar).Value = batchHeader.GovtAddPAORegnNo;
                cmd.Parameters.Add("@GOVTADDDDOCODE", SqlDbType.VarChar).Value = batchHeader.GovtAddDDOCode;
                cmd.Parameters.Add("@GOVTADDDDOREGNNO", SqlDbType.VarChar).Value = batchHeader.GovtAddDDORegnNo;
                cmd.Parameters.Add("@GOVTADDMINISTRY", SqlDbType.Int).Value = batchHeader.GovtAddMinistry;
                cmd.Parameters.Add("@GOVTADDOTHERNAME", SqlDbType.VarChar).Value = batchHeader.GovtAddOtherName;

                // Common.ConvertToInt turns the procedure's scalar into the deductor ID used by
                // the next call.
                deductorID = Common.ConvertToInt(cmd.ExecuteScalar());

                cmd.Parameters.Clear();
                // Exactly one responsible person is saved per import, linked by the deductor ID
                // just returned. Its gender is a fixed string value and does not come from the
                // header.
                cmd.CommandText = "USP_TDS_SaveFVURegularResponsiblePerson";
                cmd.Parameters.Add("@DEDUCTORID", SqlDbType.VarChar).Value = deductorID;
                cmd.Parameters.Add("@PERSONNAME", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PersonName;
                cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address1;
                cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address2;
                cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address3;
                cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address4;
                cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address5;
                cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = batchHeader.ResponsiblePersons.StateID;
                cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PinCode;
                cmd.Parameters.Add("@ISADDRCHANGED", SqlDbType.Bit).Value = batchHeader.ResponsiblePersons.AddressChange;
                cmd.Parameters.Add("@STDCODE", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.STDCode;
                cmd.Parameters.Add("@PHONENUMBER", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PhoneNumber;
                cmd.Parameters.Add("@DESIGNATION", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Designation;
                cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.EmailAddress;
                cmd.Parameters.Add("@MOBILENO", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.MobileNumber;
                cmd.Parameters.Add("@FAXNO", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.FaxNumber;
                cmd.Parameters.Add("@GENDER", SqlDbType.VarChar).Value = "1";
                cmd.Parameters.Add("@FATHERNAME", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.FatherName;
                cmd.ExecuteNonQuery();
                // challanID and detailID are reset again inside the loops. serialNumber starts at
                // zero here and keeps counting across all challans, so one batch of 1000 deductees
                // can span several challans.
                challanID = 0;
                detailID = 0;
                serialNumber = 0;
                
                // A challan row is written only when the challan's total is positive. Its
                // deductees are written in every case; those under a zero or negative total carry
                // challanID -1 instead of a saved challan's ID.
                foreach (eReturnChallan challan in batchHeader.LinkedChallans)
                {
                    if (challan.TotalChallanAmount > 0)
                    {
                        // challanID is cleared before each save so that a challan never reuses the
                        // previous challan's ID.
                        challanID = 0;
                        cmd.Parameters.Clear();
                        cmd.CommandText = "USP_TDS_SaveFVURegularChallanDetail";
                        cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = challan.BranchID;
                        // The quarter and form type are cast to short but sent in Int parameters.
                        // BRANCHID comes from the challan itself, not from the batch header.
                        cmd.Parameters.Add("@QUARTER", SqlDbType.Int).Value = (short)challan.Quarter;
                        cmd.Parameters.Add("@FORMID", SqlDbType.Int).Value = (short)challan.FormType;
                        cmd.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = challan.EReturnID;
                        cmd.Parameters.Add("@LINKDEDCOUNT", SqlDbType.Int).Value = challan.DeducteeCount;
                        cmd.Parameters.Add("@ISNILCHALLAN", SqlDbType.VarChar).Value = challan.IsNillChallan;
                        cmd.Parameters.Add("@ISUPDATECHALLAN", SqlDbType.SmallInt).Value = challan.IsUpdateChallan;
                        // The payment mode enum is sent as its integer value in a TinyInt
                        // parameter.
                        cmd.Parameters.Add("@MODEOFPAYMENT", SqlDbType.TinyInt).Value = (int)challan.ModeOfPayment;
                        cmd.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = challan.BankChallanNumber;
                        cmd.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar).Value = challan.LastBankChallanNumber;
                        cmd.Parameters.Add("@TRNVOUCHERNO", SqlDbType.VarChar).Value = challan.TransferVoucherNumber;
                        cmd.Parameters.Add("@LASTTRNVOUCHERNO", SqlDbType.VarChar).Value = challan.LastTransferVoucherNumber;
                        cmd.Parameters.Add("@BANKID", SqlDbType.Int).Value = challan.BankID;
                        cmd.Parameters.Add("@LASTBANKID", SqlDbType.Int).Value = challan.LastBankID;
                        // An optional date is added only when it differs from Common.DefaultDate;
                        // a date still at that value is not sent at all. The same omit-on-default
                        // rule covers the last paid date, the debit date and the cheque date
                        // below.
                        if (challan.ChallanPaidDate != Common.DefaultDate)
                        {
                            cmd.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.ChallanPaidDate;
                        }
                        if (challan.LastChallanPaidDate != Common.DefaultDate)
                        {
                            cmd.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.LastChallanPaidDate;
                        }
                        if (challan.DateOfDebit != Common.DefaultDate)
                        {
                            cmd.Parameters.Add("@DATEOFDEBIT", SqlDbType.SmallDateTime).Value = challan.DateOfDebit;
                        }
                        // The challan's section ID is saved with the challan and is reused for
                        // every deduction row of its deductees.
                        cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = challan.SectionID;
                        // All six tax components and both totals are sent as given. The code
                        // neither checks nor recomputes that the components add up to
                        // CHALLANTOTAL.
                        cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value =  challan.IncomeTax;
                        cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value =  challan.Surcharge;
                        cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = challan.EducationCess;
                        cmd.Parameters.Add("@INTEREST", SqlDbType.Decimal).Value =  challan.Interest;
                        cmd.Parameters.Add("@PENALTY", SqlDbType.Decimal).Value =  challan.Penalty;
                        cmd.Parameters.Add("@OTHERS", SqlDbType.Decimal).Value =  challan.Others;
                        cmd.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = challan.TotalChallanAmount;
                        cmd.Parameters.Add("@LASTCHALLANTOTAL", SqlDbType.Decimal).Value = challan.LastTotalChallanAmount;
                        // Only an IsCompany value equal to true gives 1; any other value gives 0.
                        cmd.Parameters.Add("@ISCOMPANY", SqlDbType.Bit).Value = (challan.IsCompany == true ? 1 : 0);
                        cmd.Parameters.Add("@CHEQUENO", SqlDbType.VarChar).Value = challan.ChequeNumber;
                        if (challan.ChequeDate != Common.DefaultDate)
                        {
                            cmd.Parameters.Add("@CHEQUEDATE", SqlDbType.SmallDateTime).Value = challan.ChequeDate;
                        }
                        // A null cheque bank or transaction reference number is sent as an empty
                        // string. The other challan strings are passed as read.
                        cmd.Parameters.Add("@CHEQUEDRAWNON", SqlDbType.VarChar).Value = challan.ChequeDrawnOn != null ? challan.ChequeDrawnOn : "";
                        cmd.Parameters.Add("@TVRECEIPTNUMBER", SqlDbType.VarChar).Value = challan.TVReceiptNo;
                        cmd.Parameters.Add("@TRANREFNO", SqlDbType.VarChar).Value = challan.TransactionReferenceNumber != null ? challan.TransactionReferenceNumber : "";
                        // SERIALNO receives the challan's EReturnID, the same value that is
                        // already sent as ERETURNID.
                        cmd.Parameters.Add("@SERIALNO", SqlDbType.Int).Value = challan.EReturnID;
                        // This returned challan ID is the value that every deduction row of this
                        // challan records in CHALLANID.
                        challanID = Common.ConvertToInt(cmd.ExecuteScalar());
                    }
                    else
                        challanID = -1;
                    foreach (eReturnDeductee linkDeductee in challan.LinkedDeductees)
                    {
                        // serialNumber is incremented before the rows are written, so the count
                        // includes the deductee about to be saved. It is checked against 1000 only
                        // after that deductee's deduction row is written.
                        serialNumber = serialNumber + 1;
                        detailID = 0;
                        // These parameters are shared by the employee and non-employee procedures,
                        // and CommandText is chosen only once the form is known. Address, pin,
                        // phone and e-mail are sent empty, and the state is taken from the batch
                        // header, not from the deductee.
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = linkDeductee.BranchId;
                        // Every deductee is saved with the Individual salutation, whatever its own
                        // data says.
                        cmd.Parameters.Add("@SALUTATION", SqlDbType.SmallInt).Value = (int)(Framework.Utils.DeducteeStatus.Individual);
                        cmd.Parameters.Add("@NAME", SqlDbType.VarChar).Value = linkDeductee.DeducteeName;
                        cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = linkDeductee.DeducteePAN;
                        cmd.Parameters.Add("@PANREFERENCE", SqlDbType.VarChar).Value = linkDeductee.DeducteePANReference;
                        cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = batchHeader.StateID;
                        cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@PHONENO", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@FINANCIALYEAR", SqlDbType.Int).Value = batchHeader.FinancialYear;
                        // The employee or non-employee choice depends on the batch header's form:
                        // a Form24 batch saves every deductee as an employee, and any other form
                        // saves it as a non-employee. The Form26 test further down uses the
                        // deductee's own form instead.
                        if (batchHeader.FormNumber == FormType.Form24)
                        {
                            cmd.CommandText = "USP_TDS_SaveFVURegularEmployee";
                            cmd.Parameters.Add("@DESIGNATION", SqlDbType.VarChar).Value = "";
                            // The employment period covers the whole financial year: FinancialYear
                            // Y gives 1 April of Y through 31 March of Y+1. Gender Male and a
                            // false senior-citizen flag are fixed values in this branch.
                            cmd.Parameters.Add("@EMPLOYMENTFROM", SqlDbType.SmallDateTime).Value = new DateTime(batchHeader.FinancialYear, 4, 1);
                            cmd.Parameters.Add("@EMPLOYMENTTO", SqlDbType.SmallDateTime).Value = new DateTime(batchHeader.FinancialYear + 1, 3, 31);
                            cmd.Parameters.Add("@GENDER", SqlDbType.SmallInt).Value = (int)Gender.Male;
                            cmd.Parameters.Add("@ISSENIORCITIZEN", SqlDbType.Bit).Value = false;
                            // The returned deductee ID becomes the DEDUCTEEID of the deduction row
                            // written next.
                            detailID = Common.ConvertToInt(cmd.ExecuteScalar());
                        }
                        else
                        {
                            cmd.CommandText = "USP_TDS_SaveFVURegularNonEmployee";
                            // Exactly one of the two applicability flags is set to true. Form26
                            // sets ISAPPLICABLE26, and every other form type sets ISAPPLICABLE27.
                            cmd.Parameters.Add("@DEDUCTEECODE", SqlDbType.VarChar).Value = linkDeductee.DeducteeCode;
                            if (linkDeductee.FormType == FormType.Form26)
                            {
                                cmd.Parameters.Add("@ISAPPLICABLE26", SqlDbType.Bit).Value = true;
                                cmd.Parameters.Add("@ISAPPLICABLE27", SqlDbType.Bit).Value = false;
                            }
                            else
                            {
                                cmd.Parameters.Add("@ISAPPLICABLE26", SqlDbType.Bit).Value = false;
                                cmd.Parameters.Add("@ISAPPLICABLE27", SqlDbType.Bit).Value = true;
                            }
                            
                            // The transporter flag is true exactly when NonDeductionReason equals
                            // 4, and false for every other value.
                            cmd.Parameters.Add("@ISTRANSPORTER", SqlDbType.Bit).Value = (linkDeductee.NonDeductionReason == 4);
                            detailID = Common.ConvertToInt(cmd.ExecuteScalar());
                        }

                        // Each deductee gets exactly one deduction row. It is tied to the deductee
                        // ID just returned and to this challan's ID, or to -1 when the challan was
                        // not saved.
                        cmd.Parameters.Clear();
                        cmd.CommandText = "USP_TDS_SaveFVURegularDeductionDetail";

                        cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = linkDeductee.BranchId;
                        // The form and quarter here come from the deductee, while the deductee
                        // save above used the header's form to pick its procedure.
                        cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = (int)linkDeductee.FormType;
                        cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = (int)linkDeductee.Quarter;
                        cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = detailID;
                        cmd.Parameters.Add("@ERETURNID", SqlDbType.Int).Value = linkDeductee.EReturnID;
                        cmd.Parameters.Add("@MODE", SqlDbType.Char).Value = linkDeductee.Mode;
                        cmd.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = linkDeductee.IncomeTax;
                        cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = linkDeductee.Surcharge;
                        cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = linkDeductee.EducationCess;
                        cmd.Parameters.Add("@TOTALDEDUCTED", SqlDbType.Decimal).Value = linkDeductee.TaxDeducted;
                        cmd.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = linkDeductee.PaymentMade;
                        // PAYMENTDATE is always sent, even when it still equals
                        // Common.DefaultDate. DEDUCTEDDATE follows the omit-on-default rule.
                        cmd.Parameters.Add("@PAYMENTDATE", SqlDbType.SmallDateTime).Value = linkDeductee.PaymentDate;
                        if (linkDeductee.TaxDeductedDate != Common.DefaultDate)
                        {
                            cmd.Parameters.Add("@DEDUCTEDDATE", SqlDbType.SmallDateTime).Value = linkDeductee.TaxDeductedDate;
                        }
                        // The section comes from the enclosing challan, not from the deductee.
                        cmd.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = challan.SectionID;
                        cmd.Parameters.Add("@INCOMETAXRATE", SqlDbType.Decimal).Value = linkDeductee.IncomeTaxRate;
                        cmd.Parameters.Add("@SURCHARGERATE", SqlDbType.Decimal).Value = linkDeductee.SurchargeRate;
                        cmd.Parameters.Add("@EDUCATIONCESSRATE", SqlDbType.Decimal).Value = linkDeductee.EducationCessRate;
                        cmd.Parameters.Add("@TAXRATE", SqlDbType.Decimal).Value = linkDeductee.TaxDeductedRate;
                        // The flags and the non-deduction reason are copied from the deductee
                        // unchanged, and UTN is always sent empty.
                        cmd.Parameters.Add("@ISTAXINFOEDITABLE", SqlDbType.Bit).Value = linkDeductee.IsTaxInfoEditable;
                        cmd.Parameters.Add("@NONDEDREASON", SqlDbType.SmallInt).Value = linkDeductee.NonDeductionReason;
                        cmd.Parameters.Add("@ISBOOKENTRY", SqlDbType.Bit).Value = linkDeductee.BookEntry;
                        cmd.Parameters.Add("@ISGROSSINGUP", SqlDbType.Bit).Value = linkDeductee.GrossingUp;
                        cmd.Parameters.Add("@UTN", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@ISPANVALIDBYITD", SqlDbType.VarChar).Value = linkDeductee.IsPANValidatedByITD;
                        cmd.Parameters.Add("@ENTRYTYPE", SqlDbType.SmallInt).Value = linkDeductee.EntryType;
                        // CHALLANID carries challanID, which is either the ID returned by this
                        // challan's save or -1.
                        cmd.Parameters.Add("@CHALLANID", SqlDbType.VarChar).Value = challanID;

                        cmd.ExecuteNonQuery();

                        // After every 1000 deductees the transaction is committed, a new one is
                        // begun on the same connection, and the shared command is moved onto it.
                        // Without that reassignment the next execute would throw, because the
                        // command would still point at a completed transaction. Committed rows
                        // stay saved if a later step rolls back. For example, 2500 deductees
                        // commit at 1000 and 2000, and the last 500 commit at the end.
                        if (serialNumber == 1000)
                        {
                            serialNumber = 0;
                            outerTransaction.Commit();
                            outerTransaction = cn.BeginTransaction(IsolationLevel.ReadUncommitted, "outerTransaction");
                            cmd.Transaction = outerTransaction;
                        }
                    }

                }

                // Salary details are written only when the batch is Form24 and its quarter, read
                // through the Deductor view of the header, is Quarter4. Every other batch goes
                // straight to the final commit.
                if (
                    (batchHeader.FormNumber == FormType.Form24) 
                    &&  (((Deductor)(batchHeader)).Quarter == Quarter.Quarter4))
                {

                    detailID = 0;
                    // Each salary detail first saves its employee through the same employee
                    // procedure that deductees use, this time with the real employment dates.
                    // deductorID is reused to hold that employee's ID.
                    foreach (eReturnSalaryDetail salaryDetail in batchHeader.SalaryDetails)
                    {
                        deductorID = 0;
                        cmd.Parameters.Clear();
                        cmd.CommandText = "USP_TDS_SaveFVURegularEmployee";

                        // As with deductees, address, pin, phone, e-mail and designation are sent
                        // empty. State and financial year come from the batch header.
                        cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = salaryDetail.BranchID;
                        cmd.Parameters.Add("@SALUTATION", SqlDbType.SmallInt).Value = (int)Framework.Utils.DeducteeStatus.Individual;
                        cmd.Parameters.Add("@NAME", SqlDbType.VarChar).Value = salaryDetail.EmployeeName;
                        cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = salaryDetail.EmployeePAN;
                        cmd.Parameters.Add("@PANREFERENCE", SqlDbType.VarChar).Value = salaryDetail.EmployeePANReference;
                        cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = batchHeader.StateID;
                        cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@PHONENO", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@FINANCIALYEAR", SqlDbType.Int).Value = batchHeader.FinancialYear;
                        cmd.Parameters.Add("@DESIGNATION", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@EMPLOYMENTFROM", SqlDbType.SmallDateTime).Value = salaryDetail.EmploymentFrom;
                        cmd.Parameters.Add("@EMPLOYMENTTO", SqlDbType.SmallDateTime).Value = salaryDetail.EmploymentTo;
                        // The gender code maps as follows: W gives Female and not senior, S gives
                        // Male and senior, and anything else, including null, gives Male and not
                        // senior.
                        if (salaryDetail.EmployeeGender == "W")
                        {
                            cmd.Parameters.Add("@GENDER", SqlDbType.SmallInt).Value = (int)Gender.Female;
                            cmd.Parameters.Add("@ISSENIORCITIZEN", SqlDbType.Bit).Value = false;
                        }
                        else if (salaryDetail.EmployeeGender == "S")
                        {
                            cmd.Parameters.Add("@GENDER", SqlDbType.SmallInt).Value = (int)Gender.Male;
                            cmd.Parameters.Add("@ISSENIORCITIZEN", SqlDbType.Bit).Value = true;
                        }
                        else
                        {
                            cmd.Parameters.Add("@GENDER", SqlDbType.SmallInt).Value = (int)Gender.Male;
                            cmd.Parameters.Add("@ISSENIORCITIZEN", SqlDbType.Bit).Value = false;
                        }
                        // A zero or negative employee ID aborts the whole import. The open
                        // transaction is rolled back and false is returned, and the finally block
                        // still closes the connection.
                        deductorID = Common.ConvertToInt(cmd.ExecuteScalar());

                        if (deductorID > 0)
                        {
                            cmd.Parameters.Clear();
                            cmd.CommandText = "USP_TDS_SaveFVURegularSalaryDetail";

                            cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = salaryDetail.BranchID;
                            // The salary row is linked through DEDUCTEEID to the employee that was
                            // just saved.
                            cmd.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = deductorID;

                            // Every salary figure, including totals such as GROSSSALARY and
                            // TOTALTDS, is sent as supplied. Nothing here derives one amount from
                            // another.
                            cmd.Parameters.Add("@BASICSALARY", SqlDbType.Decimal).Value = salaryDetail.BasicSalary;
                            cmd.Parameters.Add("@TAXABLEALLOWANCE", SqlDbType.Decimal).Value = salaryDetail.TaxableAllowance;
                            cmd.Parameters.Add("@PERKACCUNFURNISHED", SqlDbType.Decimal).Value = salaryDetail.PerkWhereAccIsUnfurnished;
                            cmd.Parameters.Add("@PERKFURNISHEDVALUE", SqlDbType.Decimal).Value = salaryDetail.PerkFurnishedValue;
                            cmd.Parameters.Add("@COSTOFFURNITURE", SqlDbType.Decimal).Value = salaryDetail.CostOfFurniture;
                            cmd.Parameters.Add("@FURNITURERENTALS", SqlDbType.Decimal).Value = salaryDetail.FurnitureRentals;
                            cmd.Parameters.Add("@PERQVALUEOFFURNITURE", SqlDbType.Decimal).Value = salaryDetail.PerquisiteValueOfFurniture;
                            cmd.Parameters.Add("@PERKFURNISHEDTOTAL", SqlDbType.Decimal).Value = salaryDetail.PerkFurnishedTotal;
                            cmd.Parameters.Add("@RENTPAIDBYEMP", SqlDbType.Decimal).Value = salaryDetail.RentPaidByEmployee;
                            cmd.Parameters.Add("@VALUEOFPERQUISITES", SqlDbType.Decimal).Value = salaryDetail.ValueOfPerquisites;
                            cmd.Parameters.Add("@CONVEYANCE", SqlDbType.Decimal).Value = salaryDetail.Conveyance;
                            cmd.Parameters.Add("@REMUNERATION", SqlDbType.Decimal).Value = salaryDetail.Remuneration;
                            cmd.Parameters.Add("@TAXABLELTC", SqlDbType.Decimal).Value = salaryDetail.TaxableLTC;
                            cmd.Parameters.Add("@OTHERBENEFITS", SqlDbType.Decimal).Value = salaryDetail.OtherBenefits;
                            cmd.Parameters.Add("@PFINEXCESSOF12PERC", SqlDbType.Decimal).Value = salaryDetail.PFInExcessOf12Perc;
                            cmd.Parameters.Add("@EXCESSINTERESTCREDITED", SqlDbType.Decimal).Value = salaryDetail.ExcessInterestCredited;
                            cmd.Parameters.Add("@TOTALPERQUISITE", SqlDbType.Decimal).Value = salaryDetail.TotalValueOfPerquisite;
                            cmd.Parameters.Add("@TAXABLEPERQUISITES", SqlDbType.Decimal).Value = salaryDetail.TaxablePerquisites;
                            cmd.Parameters.Add("@EXEMPTEDALLOWANCES", SqlDbType.Decimal).Value = salaryDetail.ExemptedAllowances;
                            cmd.Parameters.Add("@GROSSSALARY", SqlDbType.Decimal).Value = salaryDetail.GrossSalary;
                            cmd.Parameters.Add("@DEDUCTIONUS16", SqlDbType.Decimal).Value = salaryDetail.DeductionUnderSection16;
                            cmd.Parameters.Add("@INCOMEFROMSALARIES", SqlDbType.Decimal).Value = salaryDetail.IncomeFromSalaries;
                            cmd.Parameters.Add("@ISOTHERINCOMEDETAILSOPTED", SqlDbType.Bit).Value = salaryDetail.IsOtherIncomeDetailsOpted;
                            cmd.Parameters.Add("@SALARYFROMPREVEMP", SqlDbType.Decimal).Value = salaryDetail.SalaryFromPrevEmployment;
                            cmd.Parameters.Add("@INCOMEFROMHOUSEPROPERTY", SqlDbType.Decimal).Value = salaryDetail.IncomeFromHouseProperty;
                            cmd.Parameters.Add("@INCOMEFROMBUSINESS", SqlDbType.Decimal).Value = salaryDetail.IncomeFromBusiness;
                            cmd.Parameters.Add("@CAPITALGAINS", SqlDbType.Decimal).Value = salaryDetail.CapitalGains;
                            cmd.Parameters.Add("@INCOMEFROMOTHERSOURCES", SqlDbType.Decimal).Value = salaryDetail.IncomeFormOtherSources;
                            cmd.Parameters.Add("@OTHERINCOME", SqlDbType.Decimal).Value = salaryDetail.OtherIncome;
                            cmd.Parameters.Add("@GROSSTOTALINCOME", SqlDbType.Decimal).Value = salaryDetail.GrossTotalIncome;
                            cmd.Parameters.Add("@TOTALDEDUNDERCHAPTERVIA", SqlDbType.Decimal).Value = salaryDetail.TotalDedUnderChapter6A;
                            cmd.Parameters.Add("@TOTALTAXABLEINCOME", SqlDbType.Decimal).Value = salaryDetail.TotalTaxableIncome;
                            cmd.Parameters.Add("@TAXONTOTALINCOME", SqlDbType.Decimal).Value = salaryDetail.TaxOnTotalIncome;
                            cmd.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = salaryDetail.Surcharge;
                            cmd.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = salaryDetail.EducationCess;
                            cmd.Parameters.Add("@TOTALINCOMETAXPAYABLE", SqlDbType.Decimal).Value = salaryDetail.TotalITPayable;
                            cmd.Parameters.Add("@RELIEFUS89", SqlDbType.Decimal).Value = salaryDetail.ReliefUnderSection89;
                            cmd.Parameters.Add("@NETTAXPAYABLE", SqlDbType.Decimal).Value = salaryDetail.NetTaxPayable;
                            cmd.Parameters.Add("@TDSITDEDUCTED", SqlDbType.Decimal).Value = salaryDetail.IncomeTaxDeducted;
                            cmd.Parameters.Add("@TDSSURCHARGEDEDUCTED", SqlDbType.Decimal).Value = salaryDetail.SurchargeDeducted;
                            cmd.Parameters.Add("@EDUCESSDEDUCTED", SqlDbType.Decimal).Value = salaryDetail.EducationCessDeducted;
                            cmd.Parameters.Add("@PREVEMPINCOMETAX", SqlDbType.Decimal).Value = salaryDetail.PrevEmpIncomeTax;
                            cmd.Parameters.Add("@PREVEMPSURCHARGE", SqlDbType.Decimal).Value = salaryDetail.PrevEmpSurcharge;
                            cmd.Parameters.Add("@PREVEMPCESS", SqlDbType.Decimal).Value = salaryDetail.PrevEmpCess;
                            cmd.Parameters.Add("@MANUALINCOMETAX", SqlDbType.Decimal).Value = salaryDetail.ManualIncomeTax;
                            cmd.Parameters.Add("@MANUALSURCHARGE", SqlDbType.Decimal).Value = salaryDetail.ManualSurcharge;
                            cmd.Parameters.Add("@MANUALCESS", SqlDbType.Decimal).Value = salaryDetail.ManualCess;
                            cmd.Parameters.Add("@TOTALTDS", SqlDbType.Decimal).Value = salaryDetail.TotalTDS;
                            cmd.Parameters.Add("@TAXPAYABLE", SqlDbType.Decimal).Value = salaryDetail.TaxPayable;


                            // Convert.ToInt32 returns 0 for a null scalar, which falls into the
                            // rollback branch below. A DBNull result throws instead and is handled
                            // by the catch block, which also rolls back.
                            detailID = Convert.ToInt32(cmd.ExecuteScalar());

                            if (detailID > 0)
                            {
                                // Section 16 lines are written only when the list is non-null and
                                // non-empty. CommandText is set once before the loop because only
                                // Parameters is cleared for each line. Each line is sent with -1
                                // as its own detail ID and linked to the salary row through
                                // SALARYDETAILID.
                                if (salaryDetail.SalarySection16 != null)
                                {
                                    if (salaryDetail.SalarySection16.Count > 0)
                                    {
                                        cmd.CommandText = "USP_TDS_SaveSection16Details";
                                        foreach (eReturnSection16 section in salaryDetail.SalarySection16)
                                        {
                                            cmd.Parameters.Clear();
                                            cmd.Parameters.Add("@SALARYDETAILID", SqlDbType.Int).Value = detailID;
                                            cmd.Parameters.Add("@SECTION16DETAILID", SqlDbType.Int).Value = -1;
                                            cmd.Parameters.Add("@SALARYSECTIONID", SqlDbType.Int).Value = section.Section16SectionID;
                                            cmd.Parameters.Add("@AMOUNT", SqlDbType.Decimal).Value = section.DeductionAmount;
                                            cmd.Parameters.Add("@REMARKS", SqlDbType.VarChar).Value = "";
                                            cmd.ExecuteNonQuery();
                                        }
                                    }
                                }
                                // Chapter VIA lines follow the same pattern as the Section 16
                                // lines. The single DeductionAmount is sent as the gross, the
                                // qualifying and the deductible amount alike.
                                if (salaryDetail.SalarySectionVIA != null)
                                {
                                    if (salaryDetail.SalarySectionVIA.Count > 0)
                                    {
                                        cmd.CommandText = "USP_TDS_SaveChapterVIADetails";
                                        foreach (eReturnChapterVIA section in salaryDetail.SalarySectionVIA)
                                        {
                                            cmd.Parameters.Clear();
                                            cmd.Parameters.Add("@SALARYDETAILID", SqlDbType.Int).Value = detailID;
                                            cmd.Parameters.Add("@CHAPTERVIADETAILID", SqlDbType.Int).Value = -1;
                                            cmd.Parameters.Add("@SALARYSECTIONID", SqlDbType.Int).Value = section.ChapterVIaSectionID;
                                            cmd.Parameters.Add("@GROSSAMOUNT", SqlDbType.Decimal).Value = section.DeductionAmount;
                                            cmd.Parameters.Add("@QUALIFYINGAMOUNT", SqlDbType.Decimal).Value = section.DeductionAmount;
                                            cmd.Parameters.Add("@DEDUCTIBLEAMOUNT", SqlDbType.Decimal).Value = section.DeductionAmount;
                                            cmd.Parameters.Add("@REMARKS", SqlDbType.VarChar).Value = "";
                                            cmd.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // This branch runs when the salary detail save returns a
                                // non-positive ID. The rollback undoes only the work done since
                                // the last batch commit.
                                outerTransaction.Rollback();
                                result = false;
                                return result;
                            }
                        }
                        else
                        {
                            // This branch runs when the employee save for a salary detail returns
                            // a non-positive ID, and it ends the import the same way.
                            outerTransaction.Rollback();
                            result = false;
                            return result;
                        }
                    }
                }


                // The final commit covers everything written since the last batch commit, or the
                // whole import when fewer than 1000 deductees were written.
                outerTransaction.Commit();
                result = true;
            }
            catch (Exception)
            {
                // Every exception from any step ends up here and is not rethrown. The caller sees
                // only false, and the open transaction is rolled back.
                outerTransaction.Rollback();
                result = false;
            }
            finally
            {
                // The connection is closed if it is still open and is then disposed on every path,
                // including the early returns above.
                if (cn.State != ConnectionState.Closed)
                    cn.Close();
                cn.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Runs only the first part of ImportFvu: the delete, the deductor save and the
        /// responsible-person save, all in one transaction that commits at the end. The deductor
        /// and responsible-person calls also send alternate contact fields, and the deductor call
        /// adds AIN, TAN registration and GSTIN. Returns true after the commit, or false after any
        /// exception, which rolls the transaction back.
        /// </summary>
        public override bool ImportFvuDeductor(eReturnBatchHeader batchHeader)
        {
            SqlConnection cn = (SqlConnection)DB.Connection;
            cn.Open();
            SqlTransaction outerTransaction = cn.BeginTransaction(IsolationLevel.ReadUncommitted, "outerTransaction");
            bool result = false;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = cn;
                cmd.Transaction = outerTransaction;
                int deductorID;

                cmd.Parameters.Clear();
                // The 300-second timeout is set once on the shared command, so it applies to all
                // three procedure calls. ImportFvu keeps the SqlCommand default of 30 seconds.
                cmd.CommandTimeout = 300;
                cmd.CommandText = "USP_TDS_DeleteRegularDetails";

                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = batchHeader.BranchID;
                cmd.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = (int)batchHeader.FormNumber;
                cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = (int)batchHeader.Period;
                cmd.ExecuteNonQuery();


                // As in ImportFvu, the deductor save returns the ID that links the single
                // responsible person saved next.
                deductorID = 0;
                cmd.Parameters.Clear();
                cmd.CommandText = "USP_TDS_SaveFVURegularDeductor";

                cmd.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = batchHeader.BranchID;
                cmd.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = (int)batchHeader.Period;

                cmd.Parameters.Add("@DEDUCTORNAME", SqlDbType.VarChar).Value = batchHeader.DeductorName;
                cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = batchHeader.Address1;
                cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = batchHeader.Address2;
                cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = batchHeader.Address3;
                cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = batchHeader.Address4;
                cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = batchHeader.Address5;
                cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = batchHeader.StateID;
                cmd.Parameters.Add("@ISADDRCHANGED", SqlDbType.Bit).Value = batchHeader.AddressChange;
                cmd.Parameters.Add("@FINANCIALYEAR", SqlDbType.SmallInt).Value = batchHeader.FinancialYear;
                cmd.Parameters.Add("@TAN", SqlDbType.VarChar).Value = batchHeader.TAN;
                cmd.Parameters.Add("@PAN", SqlDbType.VarChar).Value = batchHeader.PAN;
                cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = batchHeader.PinCode;
                cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = batchHeader.EmailAddress;
                cmd.Parameters.Add("@STDCODE", SqlDbType.VarChar).Value = batchHeader.STDCode;
                cmd.Parameters.Add("@PHONENO", SqlDbType.VarChar).Value = batchHeader.PhoneNumber;
                cmd.Parameters.Add("@ISRESIDENT", SqlDbType.Bit).Value = batchHeader.IsResident;
                cmd.Parameters.Add("@ISTDSEXISTING", SqlDbType.Bit).Value = batchHeader.IsTDSExisting;
                cmd.Parameters.Add("@FAXNO", SqlDbType.VarChar).Value = batchHeader.FaxNumber != null ? batchHeader.FaxNumber : "";
                SqlParameter para = cmd.Parameters.Add("@RETURNTYPE", SqlDbType.TinyInt);
                byte bReturnType;
                if (null != batchHeader.ReturnType)
                    bReturnType = (byte)batchHeader.ReturnType;
                else
                    bReturnType = (byte)batchHeader.ReturnType;
                para.Value = bReturnType;
                cmd.Parameters.Add("@ISAOAPPROVED", SqlDbType.Bit).Value = batchHeader.IsAOApproved;

                cmd.Parameters.Add("@AOAPPROVALNUM", SqlDbType.VarChar).Value = batchHeader.AOApprovalNumber;
                cmd.Parameters.Add("@AODESIGNATION", SqlDbType.VarChar).Value = batchHeader.AODesignation != null ? batchHeader.AODesignation : "";

                cmd.Parameters.Add("@STATUSID", SqlDbType.SmallInt).Value = batchHeader.StatusID;
                cmd.Parameters.Add("@DEDUCTORTYPEID", SqlDbType.Int).Value = batchHeader.DeductorTypeID;
                cmd.Parameters.Add("@GOVTADDSTATEID", SqlDbType.Int).Value = batchHeader.GovtAddStateID;
                cmd.Parameters.Add("@GOVTADDPAOCODE", SqlDbType.VarChar).Value = batchHeader.GovtAddPAOCode;
                cmd.Parameters.Add("@GOVTADDPAOREGNNO", SqlDbType.VarChar).Value = batchHeader.GovtAddPAORegnNo;
                cmd.Parameters.Add("@GOVTADDDDOCODE", SqlDbType.VarChar).Value = batchHeader.GovtAddDDOCode;
                cmd.Parameters.Add("@GOVTADDDDOREGNNO", SqlDbType.VarChar).Value = batchHeader.GovtAddDDORegnNo;
                cmd.Parameters.Add("@GOVTADDMINISTRY", SqlDbType.Int).Value = batchHeader.GovtAddMinistry;
                cmd.Parameters.Add("@GOVTADDOTHERNAME", SqlDbType.VarChar).Value = batchHeader.GovtAddOtherName;
                cmd.Parameters.Add("@ALTERNATEEMAILADDRESS", SqlDbType.VarChar).Value = batchHeader.AlternateEmailAddress;
                cmd.Parameters.Add("@ALTERNATESTDCODE", SqlDbType.VarChar).Value = batchHeader.AlternateSTDCode;
                cmd.Parameters.Add("@ALTERNATEPHONENO", SqlDbType.VarChar).Value = batchHeader.AlternatePhoneNumber;
                cmd.Parameters.Add("@GOVTADDAIN", SqlDbType.VarChar).Value = batchHeader.GovtAddAIN;

                
                // The TAN registration value is read from the header's Filler2 property.
                cmd.Parameters.Add("@TANREGISTRATION", SqlDbType.VarChar).Value = batchHeader.Filler2;
                cmd.Parameters.Add("@GSTIN", SqlDbType.VarChar).Value = batchHeader.GSTIN;

                deductorID = Common.ConvertToInt(cmd.ExecuteScalar());

                cmd.Parameters.Clear();
                cmd.CommandText = "USP_TDS_SaveFVURegularResponsiblePerson";

                // The responsible person is tied to the deductor through the ID just returned.
                // Gender is again a fixed string value.
                cmd.Parameters.Add("@DEDUCTORID", SqlDbType.VarChar).Value = deductorID;
                cmd.Parameters.Add("@PERSONNAME", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PersonName;
                cmd.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address1;
                cmd.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address2;
                cmd.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address3;
                cmd.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address4;
                cmd.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address5;
                cmd.Parameters.Add("@STATEID", SqlDbType.Int).Value = batchHeader.ResponsiblePersons.StateID;
                cmd.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PinCode;
                cmd.Parameters.Add("@ISADDRCHANGED", SqlDbType.Bit).Value = batchHeader.ResponsiblePersons.AddressChange;
                cmd.Parameters.Add("@STDCODE", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.STDCode;
                cmd.Parameters.Add("@PHONENUMBER", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PhoneNumber;
                cmd.Parameters.Add("@DESIGNATION", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Designation;
                cmd.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.EmailAddress;
                // Unlike ImportFvu, a null mobile number, fax number or father name is replaced by
                // an empty string here.
                cmd.Parameters.Add("@MOBILENO", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.MobileNumber != null ? batchHeader.ResponsiblePersons.MobileNumber : "";
                cmd.Parameters.Add("@FAXNO", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.FaxNumber != null ? batchHeader.ResponsiblePersons.FaxNumber : "";
                cmd.Parameters.Add("@GENDER", SqlDbType.VarChar).Value = "1";
                cmd.Parameters.Add("@FATHERNAME", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.FatherName != null ? batchHeader.ResponsiblePersons.FatherName : "";
                cmd.Parameters.Add("@ALTERNATEEMAILADDRESS", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.AlternateEmailAddress;
                cmd.Parameters.Add("@ALTERNATESTDCODE", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.AlternateSTDCode;
                cmd.Parameters.Add("@ALTERNATEPHONENO", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.AlternatePhoneNumber;

                cmd.ExecuteNonQuery();
                // No challan, deductee or salary rows are written, so this single commit ends the
                // only transaction that was begun.
                outerTransaction.Commit();
                result = true;
            }
            catch (Exception)
            {

                outerTransaction.Rollback();
                result = false;

            }
            finally
            {
                if (cn.State != ConnectionState.Closed)
                    cn.Close();
                cn.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Runs the deductee lookup with one branch ID, a string of branch IDs and two flags, and
        /// returns the first table of the result. The command is built without a connection and
        /// handed to DB.GetDataSet.
        /// </summary>
        public override DataTable GetDeducteeDetail(int branchID, bool IsNonEmployee, bool IsTrue, string branchIDs)
        {
            DataTable result = new DataTable();

            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetDeducteeDetail";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@BRANCHIDS", branchIDs));
            cmd.Parameters.Add(new SqlParameter("@ISNONEMPLOYEE", IsNonEmployee));
            cmd.Parameters.Add(new SqlParameter("@ISTRUE", IsTrue));
            // Only Tables[0] is kept, and any further result sets the procedure returns are
            // dropped.
            result = DB.GetDataSet(cmd).Tables[0];
            return result;
        }

        /// <summary>
        /// Same shape as GetDeducteeDetail, except that it passes the allPan string instead of a
        /// branch list and calls the import-specific procedure.
        /// </summary>
        public override DataTable GetDeducteeDetailForTdsImport(int branchID, bool IsNonEmployee, bool IsTrue, string allPan)
        {
            DataTable result = new DataTable();

            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetDeducteeDetailForTdsImport";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@ISNONEMPLOYEE", IsNonEmployee));
            cmd.Parameters.Add(new SqlParameter("@ISTRUE", IsTrue));
            cmd.Parameters.Add(new SqlParameter("@ALLPAN", allPan));
            
            result = DB.GetDataSet(cmd).Tables[0];
          
            return result;
        }

        /// <summary>
        /// Returns the procedure's scalar as an int. Convert.ToInt32 gives 0 for a null result and
        /// throws for DBNull.
        /// </summary>
        public override int GetChallanSNo(int branchID, int formID, int quarter)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetMaxChallanSerialNo";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            int result = Convert.ToInt32(DB.ExecuteScalar(cmd));
            return result;

        }

        /// <summary>
        /// Reads every row the procedure returns and keeps only the object that GetDetail builds
        /// from the last row. It returns null when the reader is null or has no rows.
        /// </summary>
        public override Deduction GetDeductionSNo(int branchID, int formID, int quarter)
        {
            Deduction result = null;

            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetMaxDeductionSerialNo";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            DbDataReader dr = DB.GetDataReader(cmd);
            while (dr != null && dr.Read())
            {
                result = GetDetail(dr);
            }
            // The reader and then the command are closed and disposed once the loop ends.
            if (dr != null)
            {
                dr.Close();
                dr.Dispose();
            }
            cmd.Dispose();
            return result;
        }

        /// <summary>
        /// Runs the linking procedure for the branch, form, quarter and PAN string, and returns
        /// nothing to the caller.
        /// </summary>
        public override void LinkedDeduction(int branchID, int formID, int quarter, string allPan)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_LinkedDeductions";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@ALLPAN", allPan));
            
            DB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Sends defaultDate to the procedure along with the branch, form and quarter. Nothing is
        /// read back.
        /// </summary>
        public override void SetDefaultValues(int branchID, int formID, int quarter, DateTime defaultDate)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_SetDefaultValue";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@FORMID", formID));
            cmd.Parameters.Add(new SqlParameter("@QUARTER", quarter));
            cmd.Parameters.Add(new SqlParameter("@DEFAULTDATE", defaultDate));
            DB.ExecuteNonQuery(cmd);

        }

        /// <summary>
        /// Returns the scalar for the branch and the employee flag. A null result converts to 0.
        /// </summary>
        public override int GetSerialNo(int branchID, bool IsNonEmployee)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetSerialNo";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@ISNONEMPLOYEE", IsNonEmployee));
            int result = Convert.ToInt32(DB.ExecuteScalar(cmd));
            return result;
        }

        /// <summary>
        /// Returns the first result table for the branch.
        /// </summary>
        public override DataTable GetSalaryDetailID(int branchID)
        {
            DataTable result = new DataTable();
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetSalaryDetailID";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            result = DB.GetDataSet(cmd).Tables[0];
            return result;
        }

        /// <summary>
        /// Returns the first result table for the branch, the employee flag and the PAN string.
        /// </summary>
        public override DataTable GetDeducteeID(int branchID, bool IsNonemployee, string allPan)
        {
            DataTable result = new DataTable();
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GETDEDUCTEE";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            cmd.Parameters.Add(new SqlParameter("@ISNONEMPLOYEE", IsNonemployee));
            cmd.Parameters.Add(new SqlParameter("@ALLPAN", allPan));
            result = DB.GetDataSet(cmd).Tables[0];
            return result;
        }

        /// <summary>
        /// Returns true only when the scalar equals 1. Any other number, or a null result converted
        /// to 0, gives false.
        /// </summary>
        public override bool IsSequenceCorrect()
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_IsCorrectSequence";
            cmd.CommandType = CommandType.StoredProcedure;

            int result = Convert.ToInt32(DB.ExecuteScalar(cmd));
            return (result == 1 ? true : false);
        }

        /// <summary>
        /// Loads the branch's employee rows. UpdateEmployeeDetail uses these rows as the base for
        /// its adapter update.
        /// </summary>
        public override DataTable GetEmployeeDetail(int branchID)
        {
            DataTable result = new DataTable();
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetEmployeeDetail";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            result = DB.GetDataSet(cmd).Tables[0];
            return result;
        }

        /// <summary>
        /// Copies employment dates, the senior-citizen flag and gender from empTable onto freshly
        /// loaded rows that share the same DEDUCTEEID. The adapter then writes back only the rows
        /// whose state became modified.
        /// </summary>
        public override void UpdateEmployeeDetail(DataTable empTable, int branchID)
        {
            DataTable table = this.GetEmployeeDetail(branchID);

            SqlConnection sqlConnection = (SqlConnection)DB.Connection;
            SqlDataAdapter sqlAdapter = new SqlDataAdapter();
            // Only UpdateCommand is configured, because rows are modified here and never added or
            // deleted. The adapter opens and closes the connection itself when it finds it closed.
            sqlAdapter.UpdateCommand = new SqlCommand("USP_TDS_UpdateEmployeeDetail", sqlConnection);
            sqlAdapter.UpdateCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter empFromDate = sqlAdapter.UpdateCommand.Parameters.Add("@EMPFROMDATE", SqlDbType.DateTime);
            empFromDate.SourceColumn = "EMPLOYMENTFROM";
            SqlParameter empToDate = sqlAdapter.UpdateCommand.Parameters.Add("@EMPTODATE", SqlDbType.DateTime);
            empToDate.SourceColumn = "EMPLOYMENTTO";
            SqlParameter isSeniorCitizen = sqlAdapter.UpdateCommand.Parameters.Add("@ISSENIORCITIZEN", SqlDbType.Int);
            isSeniorCitizen.SourceColumn = "ISSENIORCITIZEN";
            SqlParameter gender = sqlAdapter.UpdateCommand.Parameters.Add("@GENDER", SqlDbType.Int);
            gender.SourceColumn = "GENDER";
            SqlParameter deducteeID = sqlAdapter.UpdateCommand.Parameters.Add("@DEDUCTEEID", SqlDbType.Int);
            deducteeID.SourceColumn = "DEDUCTEEID";
            // DEDUCTEEID is read from the original row version, so the key sent is the one that
            // was loaded from the database.
            deducteeID.SourceVersion = DataRowVersion.Original;

            // Each incoming row updates at most the first loaded row with the same DEDUCTEEID.
            // Incoming rows with no match are ignored, and loaded rows that are never touched are
            // not sent. For example, incoming IDs 5 and 9 against loaded IDs 3, 5 and 7 change
            // only row 5.
            foreach (DataRow dr in empTable.Rows)
            {
                foreach (DataRow downloadDataTableRow in table.Rows)
                {
                    // Both keys go through Convert.ToInt32, so a DBNull DEDUCTEEID in either table
                    // throws.
                    if (Convert.ToInt32(downloadDataTableRow["DEDUCTEEID"]) == Convert.ToInt32(dr["DEDUCTEEID"]))
                    {
                        downloadDataTableRow["EMPLOYMENTFROM"] = Convert.ToDateTime(dr["EMPLOYMENTFROM"]);
                        downloadDataTableRow["EMPLOYMENTTO"] = Convert.ToDateTime(dr["EMPLOYMENTTO"]);
                        downloadDataTableRow["ISSENIORCITIZEN"] = Convert.ToInt32(dr["ISSENIORCITIZEN"]);
                        downloadDataTableRow["GENDER"] = Convert.ToInt32(dr["GENDER"]);
                        break;
                    }
                }
            }
            // Update runs USP_TDS_UpdateEmployeeDetail once for each modified row. Each column
            // value is bound through the SourceColumn mappings above.
            sqlAdapter.Update(table);
        }

        /// <summary>
        /// Returns the scalar for the branch as an int. A null result converts to 0.
        /// </summary>
        public override int GetNoChallanPay(int branchID)
        {
            DbCommand cmd = new SqlCommand();
            cmd.CommandText = "USP_TDS_GetNoChallanPay";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@BRANCHID", branchID));
            
            int result = Convert.ToInt32(DB.ExecuteScalar(cmd));
            return result;
        }
    }
}
