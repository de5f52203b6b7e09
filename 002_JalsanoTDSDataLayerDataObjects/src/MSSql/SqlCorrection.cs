/*
 * Saves one correction return to SQL Server inside a single transaction. The steps run in order:
 * an optional delete of the existing FVU data, then the batch header, each linked challan with its
 * deductees and their deduction rows, the fourth-quarter Form 24 salary rows, the acknowledgement
 * and finally the correction details. One SqlCommand is reused for every stored procedure call, so
 * its parameter list is cleared and its CommandText switched between calls. The deductee serial
 * number returned by the employee or non-employee procedure is carried into the matching
 * deduction-detail call. An exception inside the try rolls all of it back, and the method then
 * returns false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Linq;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
	public partial class SqlCorrection:CorrectionDAO
	{
        /// <summary>
        /// Returns true only when every stored procedure call has run and the transaction has
        /// committed. An exception thrown inside the try is caught, the transaction is rolled back,
        /// and the method returns false. The three detail objects are read but not changed.
        /// isDelete decides whether the existing FVU rows for the header's branch, form and quarter
        /// are removed first, within the same transaction.
        /// </summary>
        public override bool SaveFVUFile( eReturnBatchHeader batchHeader,Acknowledgement acknowledgement,CorrectionDetails correctionDetails,bool isDelete)
        {          
            // The connection is opened and the transaction begun before the try block. A failure
            // here, including a null result from the `as` cast, reaches the caller as an exception
            // instead of a false return, and the finally block does not run for it.
            SqlConnection sqlConnection = DB.Connection as SqlConnection;
            sqlConnection.Open();
            // ReadUncommitted lets the procedures called here read rows that other sessions have
            // changed but not yet committed. Every call below must carry this transaction, because
            // SqlClient rejects a command on a connection that has a pending local transaction
            // unless the command's Transaction is set.
            SqlTransaction tran = sqlConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
            Boolean retVal = false;
            // Holds the serial number returned for the current deductee, so that the
            // deduction-detail call right after it can refer to the same deductee row.
            Int32 deducteeSerialNo=0;
            // Captured once from the header, so every deductee row is stamped with the header's
            // financial year whatever year its own object holds.
            Int32 financialYear = batchHeader.FinancialYear;
            try
            {
                SqlCommand cmdInsert = new SqlCommand();
                cmdInsert.CommandType = CommandType.StoredProcedure;
                cmdInsert.Connection = sqlConnection;
                // Assigned once here. Only CommandText and Parameters change later, so every call
                // below runs on the same connection and inside the same transaction.
                cmdInsert.Transaction = tran;
                //Delete option: executes only when the user chooses to delete the existing FVU file.
                if (isDelete)
                {
                    //Clear the parameters
                    cmdInsert.Parameters.Clear();
                    // The delete runs inside the transaction before anything is inserted. If a
                    // later step fails, the rollback restores the rows deleted here.
                    cmdInsert.CommandText = "USP_TDS_DeleteFVUFile";                   
                    cmdInsert.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = batchHeader.BranchID;
                    cmdInsert.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = (Int16)batchHeader.FormNumber;
                    cmdInsert.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = (Int16)batchHeader.Period;
                    // @ISDELETE is passed as a constant true, because this branch is reached only
                    // when isDelete is set.
                    cmdInsert.Parameters.Add("@ISDELETE", SqlDbType.Bit).Value = true;
                    int result = cmdInsert.ExecuteNonQuery();
                    cmdInsert.Parameters.Clear();
                }
				
                //Batch Header
                cmdInsert.Parameters.Clear();
                // The header is saved once per call. It comes before the challans, so the child
                // rows written below are inserted after their header within the same transaction.
                cmdInsert.CommandText = "USP_TDS_SaveFVUBatchHeader";
                cmdInsert.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = batchHeader.BranchID;
                cmdInsert.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = (Int16)batchHeader.Period;
                cmdInsert.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = (Int16)batchHeader.FormNumber;
                cmdInsert.Parameters.Add("@DEDUCTORID", SqlDbType.Int).Value = batchHeader.DeductorID;

                cmdInsert.Parameters.Add("@DEDUCTORNAME", SqlDbType.VarChar).Value = batchHeader.DeductorName;
                cmdInsert.Parameters.Add("@ADDRESS1", SqlDbType.VarChar).Value = batchHeader.Address1;
                cmdInsert.Parameters.Add("@ADDRESS2", SqlDbType.VarChar).Value = batchHeader.Address2;
                cmdInsert.Parameters.Add("@ADDRESS3", SqlDbType.VarChar).Value = batchHeader.Address3;
                cmdInsert.Parameters.Add("@ADDRESS4", SqlDbType.VarChar).Value = batchHeader.Address4;
                cmdInsert.Parameters.Add("@ADDRESS5", SqlDbType.VarChar).Value = batchHeader.Address5;
                cmdInsert.Parameters.Add("@STATEID", SqlDbType.Int).Value = batchHeader.StateID;
                cmdInsert.Parameters.Add("@ISADDRCHANGED", SqlDbType.Bit).Value = batchHeader.AddressChange;
                cmdInsert.Parameters.Add("@FINANCIALYEAR", SqlDbType.SmallInt).Value = batchHeader.FinancialYear;
                cmdInsert.Parameters.Add("@TAN", SqlDbType.VarChar).Value = batchHeader.TAN;
                cmdInsert.Parameters.Add("@PAN", SqlDbType.VarChar).Value = batchHeader.PAN;
                cmdInsert.Parameters.Add("@PINCODE", SqlDbType.VarChar).Value = batchHeader.PinCode;
                cmdInsert.Parameters.Add("@EMAILADDRESS", SqlDbType.VarChar).Value = batchHeader.EmailAddress;
                cmdInsert.Parameters.Add("@STDCODE", SqlDbType.VarChar).Value = batchHeader.STDCode;
                cmdInsert.Parameters.Add("@PHONENO", SqlDbType.VarChar).Value = batchHeader.PhoneNumber;
                cmdInsert.Parameters.Add("@STATUSID", SqlDbType.SmallInt).Value = batchHeader.StatusID;
                cmdInsert.Parameters.Add("@DEDUCTORTYPEID", SqlDbType.Int).Value = batchHeader.DeductorTypeID;
                cmdInsert.Parameters.Add("@GOVTADDSTATEID", SqlDbType.Int).Value = batchHeader.GovtAddStateID;
                cmdInsert.Parameters.Add("@GOVTADDPAOCODE", SqlDbType.VarChar).Value = batchHeader.GovtAddPAOCode;
                cmdInsert.Parameters.Add("@GOVTADDPAOREGNNO", SqlDbType.VarChar).Value = batchHeader.GovtAddPAORegnNo;
                cmdInsert.Parameters.Add("@GOVTADDDDOCODE", SqlDbType.VarChar).Value = batchHeader.GovtAddDDOCode;
                cmdInsert.Parameters.Add("@GOVTADDDDOREGNNO", SqlDbType.VarChar).Value = batchHeader.GovtAddDDORegnNo;
                cmdInsert.Parameters.Add("@GOVTADDMINISTRY", SqlDbType.Int).Value = batchHeader.GovtAddMinistry;
                cmdInsert.Parameters.Add("@GOVTADDOTHERNAME", SqlDbType.VarChar).Value = batchHeader.GovtAddOtherName;
                // All responsible-person fields come from batchHeader.ResponsiblePersons. If that
                // object is null, the first access throws, and the catch block rolls back the
                // transaction, including any delete already done.
                cmdInsert.Parameters.Add("@PERSONNAME", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PersonName;
                cmdInsert.Parameters.Add("@RESPADDRESS1", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address1;
                cmdInsert.Parameters.Add("@RESPADDRESS2", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address2;
                cmdInsert.Parameters.Add("@RESPADDRESS3", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address3;
                cmdInsert.Parameters.Add("@RESPADDRESS4", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address4;
                cmdInsert.Parameters.Add("@RESPADDRESS5", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Address5;
                cmdInsert.Parameters.Add("@RESPSTATEID", SqlDbType.Int).Value = batchHeader.ResponsiblePersons.StateID;
                cmdInsert.Parameters.Add("@RESPPINCODE", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PinCode;
                cmdInsert.Parameters.Add("@RESPISADDRCHANGED", SqlDbType.Bit).Value = batchHeader.ResponsiblePersons.AddressChange;
                cmdInsert.Parameters.Add("@RESPDESIGNATION", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.Designation;
                cmdInsert.Parameters.Add("@RESPEMAILADDRESS", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.EmailAddress;
                cmdInsert.Parameters.Add("@RESPSTDCODE", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.STDCode;
                cmdInsert.Parameters.Add("@RESPPHONENO", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.PhoneNumber;
                cmdInsert.Parameters.Add("@RESMOBILENO", SqlDbType.VarChar).Value = batchHeader.ResponsiblePersons.MobileNumber;
                // The header is saved with correction status 1. The salary rows further down pass
                // the same constant.
                cmdInsert.Parameters.Add("@CORRECTIONSTATUS", SqlDbType.SmallInt).Value = 1;

                // Filler1 and SalaryCount are passed through Common.ConvertToInt before they are
                // bound as integer parameters.
                cmdInsert.Parameters.Add("@EXPECTEDCID", SqlDbType.Int).Value = Common.ConvertToInt(batchHeader.Filler1);
                cmdInsert.Parameters.Add("@EXPECTEDSID", SqlDbType.Int).Value = Common.ConvertToInt(batchHeader.SalaryCount);
                cmdInsert.ExecuteNonQuery();
                // The header call reads no result. Its parameters are cleared so that none of
                // these names carry over into the challan procedure.
                cmdInsert.Parameters.Clear();      
				
                //Challans
                foreach (var challan in batchHeader.LinkedChallans)
                {
                    // This clear is needed on every pass. The deductee loop below leaves its own
                    // parameters on the command, and those would otherwise be sent to this challan
                    // procedure.
                    cmdInsert.Parameters.Clear();
                    cmdInsert.CommandText = "USP_TDS_SaveFVUChallanDetail";
                    cmdInsert.Parameters.Add("@CHALLANID", SqlDbType.Int).Value = challan.ChallanID;
                    cmdInsert.Parameters.Add("@CHALLANSERIALNO", SqlDbType.Int).Value = challan.ChallanSerialNo;
                    cmdInsert.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = challan.BranchID;
					// Quarter and form are cast to Int16 but bound as Int. ADO.NET converts the
					// boxed short to the declared SqlDbType when the command runs.
					cmdInsert.Parameters.Add("@QUARTER",SqlDbType.Int).Value = (Int16)challan.Quarter;
                    cmdInsert.Parameters.Add("@FORMID", SqlDbType.Int).Value = (Int16)challan.FormType;
                    cmdInsert.Parameters.Add("@CHALLANERETURNID", SqlDbType.Int).Value = challan.EReturnID;
                    cmdInsert.Parameters.Add("@LINKDEDCOUNT", SqlDbType.Int).Value = challan.DeducteeCount;
                    cmdInsert.Parameters.Add("@ISNILCHALLAN", SqlDbType.VarChar).Value = challan.IsNillChallan;
                    cmdInsert.Parameters.Add("@ISUPDATECHALLAN", SqlDbType.SmallInt).Value = challan.IsUpdateChallan;
                    cmdInsert.Parameters.Add("@MODEOFPAYMENT", SqlDbType.TinyInt).Value = (Int16)challan.ModeOfPayment;
                    cmdInsert.Parameters.Add("@BANKCHALLANNO", SqlDbType.VarChar).Value = challan.BankChallanNumber;
                    cmdInsert.Parameters.Add("@LASTBANKCHALLANNO", SqlDbType.VarChar).Value = challan.LastBankChallanNumber;
                    cmdInsert.Parameters.Add("@TRNVOUCHERNO", SqlDbType.VarChar).Value = challan.TransferVoucherNumber;
                    cmdInsert.Parameters.Add("@LASTTRNVOUCHERNO", SqlDbType.VarChar).Value = challan.LastTransferVoucherNumber;
                    cmdInsert.Parameters.Add("@BANKID", SqlDbType.Int).Value = challan.BankID;
                    cmdInsert.Parameters.Add("@LASTBANKID", SqlDbType.Int).Value = challan.LastBankID;
                    // The three optional dates are added only when they differ from
                    // Common.DefaultDate. When a date equals it, the parameter is not sent at all,
                    // so the procedure gets no value for it from this call.
                    if (challan.ChallanPaidDate != Common.DefaultDate)
                    {
                        cmdInsert.Parameters.Add("@CHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.ChallanPaidDate;
                    }
                    if (challan.LastChallanPaidDate != Common.DefaultDate)
                    {
                        cmdInsert.Parameters.Add("@LASTCHALLANPAIDDATE", SqlDbType.SmallDateTime).Value = challan.LastChallanPaidDate;
                    }
                    if (challan.DateOfDebit != Common.DefaultDate)
                    {
                        cmdInsert.Parameters.Add("@DATEOFDEBIT", SqlDbType.SmallDateTime).Value = challan.DateOfDebit;
                    }
                    cmdInsert.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = challan.SectionID;
                    cmdInsert.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = challan.IncomeTax;
                    cmdInsert.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = challan.Surcharge;
                    cmdInsert.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = challan.EducationCess;
                    cmdInsert.Parameters.Add("@INTEREST", SqlDbType.Decimal).Value = challan.Interest;
                    cmdInsert.Parameters.Add("@PENALTY", SqlDbType.Decimal).Value = challan.Penalty;
                    cmdInsert.Parameters.Add("@OTHERS", SqlDbType.Decimal).Value = challan.Others;
                    // Both the current and the previous ("Last") challan totals, bank details and
                    // dates are sent side by side. This lets the procedure see the old and new
                    // values of each challan in one call.
                    cmdInsert.Parameters.Add("@CHALLANTOTAL", SqlDbType.Decimal).Value = challan.TotalChallanAmount;
                    cmdInsert.Parameters.Add("@LASTCHALLANTOTAL", SqlDbType.Decimal).Value = challan.LastTotalChallanAmount;
                    cmdInsert.Parameters.Add("@CHEQUENO", SqlDbType.VarChar).Value = challan.ChequeNumber;
                    cmdInsert.Parameters.Add("@TVRECEIPTNUMBER", SqlDbType.VarChar).Value = challan.TVReceiptNo;
                    cmdInsert.Parameters.Add("@EXPECTEDDID", SqlDbType.Int).Value = Common.ConvertToInt(challan.Filler3);
                    cmdInsert.Parameters.Add("@CHALLANEDITMODE", SqlDbType.VarChar).Value = challan.Filler4;
                    cmdInsert.Parameters.Add("@PENDINGAMOUNT", SqlDbType.Decimal).Value = challan.PendingAmount;
                    // The challan row is written before its deductees, so the deductee and
                    // deduction rows are inserted after the challan they belong to.
                    cmdInsert.ExecuteNonQuery();

                    // Each linked deductee causes two calls in a fixed order: first the employee
                    // or non-employee procedure, whose scalar result is the deductee serial
                    // number, then the deduction-detail procedure that uses that number.
                    foreach (var deductee in challan.LinkedDeductees)
                    {
                        // This clears the challan parameters, or the previous deduction
                        // parameters, before the deductee call is built.
                        cmdInsert.Parameters.Clear();
                        //For Form 24Q
                        if (batchHeader.FormNumber == FormType.Form24)
                        {
                            //update the Employee Info
                            cmdInsert.CommandText = "USP_TDS_SaveFVUEmployee";

                            //Employment from and Employment To date updates begin
                            if (batchHeader.Period == Quarter.Quarter4)
                            {
                                // The employment dates are looked up only for quarter 4 Form 24
                                // returns. FindIndex returns the first salary entry whose
                                // EReturnID matches the deductee's, or -1 when none does. In that
                                // case both date parameters are left out, as they are for every
                                // other quarter.
                                if (batchHeader.SalaryDetails.Count > 0)
                                {
                                    // For example, if the deductee's EReturnID is 7 and
                                    // SalaryDetails holds entries with EReturnIDs 3, 7 and 7,
                                    // index is 1. The first match supplies both dates.
                                    Int32 index = batchHeader.SalaryDetails.FindIndex(x => x.EReturnID == deductee.EReturnID);
                                    if (index != -1)
                                    {
                                        cmdInsert.Parameters.Add("@EMPLOYMENTFROM", SqlDbType.SmallDateTime).Value = batchHeader.SalaryDetails[index].EmploymentFrom;
                                        cmdInsert.Parameters.Add("@EMPLOYMENTTO", SqlDbType.SmallDateTime).Value = batchHeader.SalaryDetails[index].EmploymentTo;
                                    }
                                }
                            }
                            //Employment from and Employment To date updates end
                        }
                        //For non salary forms
                        else
                        {
                            // For forms other than Form 24, the deductee code and two flags are
                            // sent. The flags follow the deductee's own FormType, not the header's
                            // FormNumber.
                            cmdInsert.CommandText = "USP_TDS_SaveFVUNonEmployee";
                            cmdInsert.Parameters.Add("@CODE", SqlDbType.SmallInt).Value = deductee.DeducteeCode;
                            cmdInsert.Parameters.Add("@ISAPPLICABLE26", SqlDbType.Bit).Value = (deductee.FormType == FormType.Form26);
                            cmdInsert.Parameters.Add("@ISAPPLICABLE27", SqlDbType.Bit).Value = (deductee.FormType == FormType.Form27);
                            // @ISTRANSPORTER is added only for Form 26 deductees when the header's
                            // financial year is not 2009. For example, a Form 26 deductee in year
                            // 2010 whose NonDeductionReason equals NonDeductionReason.Transporter
                            // is sent as true. The same deductee in 2009, or any Form 27 deductee,
                            // gets no such parameter.
                            if (!(batchHeader.FinancialYear == 2009))
                                if (deductee.FormType == FormType.Form26)
                                    cmdInsert.Parameters.Add("@ISTRANSPORTER", SqlDbType.Bit).Value = (deductee.NonDeductionReason == (int)NonDeductionReason.Transporter);
                        }
                        //This snippet of code executes for all forms.
                        cmdInsert.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = deductee.BranchId;
                        // These common parameters are added after the form-specific ones, so they
                        // are sent to whichever of the two procedures was chosen above.
                        cmdInsert.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = (Int16)deductee.FormType;
                        cmdInsert.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = (Int16)deductee.Quarter;
                        cmdInsert.Parameters.Add("@DEDUCTEESERIALNO", SqlDbType.Int).Value = deductee.DeducteeSerialNo;
                        cmdInsert.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = deductee.DeducteeID;
                        cmdInsert.Parameters.Add("@NAME", SqlDbType.VarChar).Value = deductee.DeducteeName;
                        cmdInsert.Parameters.Add("@PAN", SqlDbType.VarChar).Value = deductee.DeducteePAN;
                        cmdInsert.Parameters.Add("@PANREFERENCE", SqlDbType.VarChar).Value = deductee.DeducteePANReference;
                        cmdInsert.Parameters.Add("@FINANCIALYEAR", SqlDbType.Int).Value = financialYear;
                        cmdInsert.Parameters.Add("@PANFLAG", SqlDbType.Char).Value = deductee.PanFlag;
                        cmdInsert.Parameters.Add("@PANCOUNTER", SqlDbType.Int).Value = deductee.PanCounter;
                        // ExecuteScalar returns the first column of the first row. Convert.ToInt32
                        // turns a null result into 0 and throws on DBNull, and that exception
                        // rolls back the whole save. The returned value replaces the
                        // caller-supplied DeducteeSerialNo for the deduction call below.
                        deducteeSerialNo = Convert.ToInt32(cmdInsert.ExecuteScalar());                        
                        cmdInsert.Parameters.Clear();                       
                        //For all forms
                        cmdInsert.CommandText = "USP_TDS_SaveFVUDeductionDetail";
                        // The deduction serial number is passed as -1, not taken from the deductee
                        // object.
                        cmdInsert.Parameters.Add("@DEDUCTIONSERIALNO", SqlDbType.Int).Value = -1;
                        cmdInsert.Parameters.Add("@DEDUCTIONID", SqlDbType.Int).Value = deductee.DeductionID;
                        cmdInsert.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = (Int16)deductee.Quarter;
                        cmdInsert.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = deductee.BranchId;
                        cmdInsert.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = (Int16)deductee.FormType;
                        // This is the serial number just returned by the procedure, not
                        // deductee.DeducteeSerialNo. It ties the deduction row to the deductee row
                        // written by the previous call.
                        cmdInsert.Parameters.Add("@DEDUCTEESERIALNO", SqlDbType.Int).Value = deducteeSerialNo;
                        cmdInsert.Parameters.Add("@DEDUCTIONERETURNID", SqlDbType.Int).Value = deductee.EReturnID;
                        cmdInsert.Parameters.Add("@MODE", SqlDbType.Char).Value = deductee.Mode;
                        cmdInsert.Parameters.Add("@INCOMETAX", SqlDbType.Decimal).Value = deductee.IncomeTax;
                        cmdInsert.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = deductee.Surcharge;
                        cmdInsert.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = deductee.EducationCess;
                        cmdInsert.Parameters.Add("@TOTALDEDUCTED", SqlDbType.Decimal).Value = deductee.TaxDeducted;
                        cmdInsert.Parameters.Add("@PAYMENTMADE", SqlDbType.Decimal).Value = deductee.PaymentMade;
                        // PaymentDate is bound without the DefaultDate check that TaxDeductedDate
                        // gets just below, so it is always sent.
                        cmdInsert.Parameters.Add("@PAYMENTDATE", SqlDbType.SmallDateTime).Value = deductee.PaymentDate;
                        if (deductee.TaxDeductedDate != Common.DefaultDate)
                        {
                            cmdInsert.Parameters.Add("@DEDUCTEDDATE", SqlDbType.SmallDateTime).Value = deductee.TaxDeductedDate;
                        }
                        // The section comes from the parent challan rather than the deductee, so
                        // every deduction row under one challan carries that challan's SectionID.
                        cmdInsert.Parameters.Add("@SECTIONID", SqlDbType.Int).Value = challan.SectionID;
                        cmdInsert.Parameters.Add("@INCOMETAXRATE", SqlDbType.Decimal).Value = deductee.IncomeTaxRate;
                        cmdInsert.Parameters.Add("@SURCHARGERATE", SqlDbType.Decimal).Value = deductee.SurchargeRate;
                        cmdInsert.Parameters.Add("@EDUCATIONCESSRATE", SqlDbType.Decimal).Value = deductee.EducationCessRate;
                        cmdInsert.Parameters.Add("@TAXRATE", SqlDbType.Decimal).Value = deductee.TaxDeductedRate;
                        cmdInsert.Parameters.Add("@ISTAXINFOEDITABLE", SqlDbType.Bit).Value = deductee.IsTaxInfoEditable;
                        cmdInsert.Parameters.Add("@NONDEDREASON", SqlDbType.SmallInt).Value = deductee.NonDeductionReason;
                        cmdInsert.Parameters.Add("@ISBOOKENTRY", SqlDbType.Bit).Value = deductee.BookEntry;
                        cmdInsert.Parameters.Add("@ISGROSSINGUP", SqlDbType.Bit).Value = deductee.GrossingUp;
                        // The challan reference here is the deductee's own EreturnChallanNo, not
                        // the EReturnID of the challan being looped over.
                        cmdInsert.Parameters.Add("@CHALLANERETURNID", SqlDbType.Int).Value = deductee.EreturnChallanNo;
                        cmdInsert.ExecuteNonQuery();
                    }
                }
               
                // Salary rows are written only when all three conditions hold: quarter 4, Form 24,
                // and a non-empty SalaryDetails list. For any other quarter or form, this block is
                // skipped and the save goes straight to the acknowledgement.
                if (batchHeader.Period == Quarter.Quarter4)
                {
                    if (batchHeader.FormNumber == FormType.Form24)
                    {
                        if (batchHeader.SalaryDetails.Count > 0)
                        {
                            //Update Form 24Q
                            cmdInsert.Parameters.Clear();
                            // These values are collected from each employee's section lists and
                            // reset after every insert. Without the reset, an employee who has no
                            // section 16 or VIA entry of a given kind would inherit the previous
                            // employee's amount.
                            Double ET = 0, PT = 0, VIA80CCE = 0, VIA80CCF = 0, VIAOTHERS = 0;
                            //For Correction Employee SerialNo will be -1 and it will look up for
                            //the EReturnID. Based on that it will stamp ERetDedd serial no.
                            foreach (var salary in batchHeader.SalaryDetails)
                            {
                                cmdInsert.Parameters.Clear();
                                cmdInsert.CommandText = "USP_TDS_SaveFVUSalaryDetail";
                                cmdInsert.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = batchHeader.BranchID;
                                // The per-deductee serial numbers returned earlier are not reused
                                // here. Each salary row passes -1 together with
                                // CorrEmployeeSerialNo.
                                cmdInsert.Parameters.Add("@DEDUCTEESERIALNO", SqlDbType.Int).Value = -1;
                                cmdInsert.Parameters.Add("@CORRDEDUCTEESERIALNO", SqlDbType.Int).Value = salary.CorrEmployeeSerialNo;

                                cmdInsert.Parameters.Add("@DEDUCTEEID", SqlDbType.Int).Value = salary.DeducteeID;
                                cmdInsert.Parameters.Add("@EMPLOYEENAME", SqlDbType.VarChar).Value = salary.EmployeeName;
                                // Gender "G" is sent as "0" and every other code as "1", while
                                // only "S" marks a senior citizen. For example, "S" gives gender
                                // "1" and senior true, "G" gives "0" and false, and any other code
                                // gives "1" and false.
                                cmdInsert.Parameters.Add("@GENDER", SqlDbType.VarChar).Value = (salary.EmployeeGender == "G" ? "0" : "1");
                                cmdInsert.Parameters.Add("@ISSENIORCITIZEN", SqlDbType.Bit).Value = (salary.EmployeeGender == "S");
                                cmdInsert.Parameters.Add("@EMPLOYMENTFROM", SqlDbType.SmallDateTime).Value = salary.EmploymentFrom;
                                cmdInsert.Parameters.Add("@EMPLOYMENTTO", SqlDbType.SmallDateTime).Value = salary.EmploymentTo;
                                cmdInsert.Parameters.Add("@PAN", SqlDbType.VarChar).Value = salary.EmployeePAN;
                                cmdInsert.Parameters.Add("@PANREFERENCE", SqlDbType.VarChar).Value = salary.EmployeePANReference;
                                cmdInsert.Parameters.Add("@GROSSSALARY", SqlDbType.Decimal).Value = salary.GrossSalary;
                                cmdInsert.Parameters.Add("@PANFLAG", SqlDbType.Char).Value = salary.PanFlag;
                                cmdInsert.Parameters.Add("@PANCOUNTER", SqlDbType.Int).Value = salary.PanCounter;
                                // Section 16 entries with ID 1 fill ET and entries with ID 2 fill
                                // PT. Other IDs are ignored. If an ID appears more than once, the
                                // last entry's amount wins.
                                foreach (var s16 in salary.SalarySection16)
                                {
                                    if (s16.Section16SectionID == 1)
                                    {
                                        ET = s16.DeductionAmount;
                                    }
                                    else if (s16.Section16SectionID == 2)
                                    {
                                        PT = s16.DeductionAmount;
                                    }
                                }
                                cmdInsert.Parameters.Add("@ET", SqlDbType.Decimal).Value = ET;
                                cmdInsert.Parameters.Add("@PT", SqlDbType.Decimal).Value = PT;
                                // The section 16 total comes from the salary object itself, not
                                // from the ET and PT values picked out above.
                                cmdInsert.Parameters.Add("@DEDUCTIONUS16", SqlDbType.Decimal).Value = salary.TotalDeductionSection16;
                                cmdInsert.Parameters.Add("@INCOMEFROMSALARIES", SqlDbType.Decimal).Value = salary.IncomeFromSalary;
                                cmdInsert.Parameters.Add("@OTHERINCOME", SqlDbType.Decimal).Value = salary.OtherIncome;
                                cmdInsert.Parameters.Add("@GROSSTOTALINCOME", SqlDbType.Decimal).Value = salary.GrossTotalIncome;
                                // Only the three named VIA sections are picked out. The total is
                                // sent separately from TotalDeductionVIA, so amounts under other
                                // section names still reach the database through that total.
                                foreach (var sVIA in salary.SalarySectionVIA)
                                {
                                    if (sVIA.SectionVIASectionName == "80CCE")
                                    {
                                        VIA80CCE = sVIA.DeductionAmount;
                                    }
                                    else if (sVIA.SectionVIASectionName == "80CCF")
                                    {
                                        VIA80CCF = sVIA.DeductionAmount;
                                    }
                                    else if (sVIA.SectionVIASectionName.ToUpper() == "OTHERS")
                                    {
                                        VIAOTHERS = sVIA.DeductionAmount;
                                    }
                                }
                                cmdInsert.Parameters.Add("@VIA80CCE", SqlDbType.Decimal).Value = VIA80CCE;
                                cmdInsert.Parameters.Add("@VIA80CCF", SqlDbType.Decimal).Value = VIA80CCF;
                                cmdInsert.Parameters.Add("@VIAOTHERS", SqlDbType.Decimal).Value = VIAOTHERS;

                                cmdInsert.Parameters.Add("@TOTALDEDUNDERCHAPTERVIA", SqlDbType.Decimal).Value = salary.TotalDeductionVIA;
                                cmdInsert.Parameters.Add("@TOTALTAXABLEINCOME", SqlDbType.Decimal).Value = salary.TotalTaxableIncome;
                                cmdInsert.Parameters.Add("@TAXONTOTALINCOME", SqlDbType.Decimal).Value = salary.IncomeTaxOnTotalAmount;
                                cmdInsert.Parameters.Add("@SURCHARGE", SqlDbType.Decimal).Value = salary.Surcharge;
                                cmdInsert.Parameters.Add("@EDUCATIONCESS", SqlDbType.Decimal).Value = salary.EducationCess;
                                cmdInsert.Parameters.Add("@RELIEFUS89", SqlDbType.Decimal).Value = salary.TotalUS89Relief;
                                cmdInsert.Parameters.Add("@NETTAXPAYABLE", SqlDbType.Decimal).Value = salary.NetIncomeTaxPayable;
                                cmdInsert.Parameters.Add("@TOTALTDS", SqlDbType.Decimal).Value = salary.TotalTDS;
                                cmdInsert.Parameters.Add("@TAXPAYABLE", SqlDbType.Decimal).Value = salary.ShortFall;
                                cmdInsert.Parameters.Add("@CORRECTIONSTATUS", SqlDbType.SmallInt).Value = 1;
                                cmdInsert.Parameters.Add("@FINANCIALYEAR", SqlDbType.Int).Value = batchHeader.FinancialYear;
                                cmdInsert.ExecuteNonQuery();
                                // The reset comes after ExecuteNonQuery, so the next employee
                                // starts from 0 for all five amounts.
                                ET = 0; PT = 0; VIA80CCE = 0; VIA80CCF = 0; VIAOTHERS = 0;
                            }
                        }
                    }
                }
               
                //Acknowledgement
                cmdInsert.Parameters.Clear();
                // The acknowledgement is saved once, from the acknowledgement argument. Its
                // branch, form and quarter are taken from that object, not from the batch header.
                cmdInsert.CommandText = "USP_TDS_SaveAcknowledgementNoForCorr";
                cmdInsert.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = acknowledgement.BranchID;
                cmdInsert.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = acknowledgement.FormID;
                cmdInsert.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = acknowledgement.QuarterID;
                cmdInsert.Parameters.Add("@ORGNUM", SqlDbType.VarChar).Value = acknowledgement.RRNO;
                cmdInsert.Parameters.Add("@ORGFILEDDATE", SqlDbType.SmallDateTime).Value = acknowledgement.RRDate;
                cmdInsert.Parameters.Add("@ISUPLOADED", SqlDbType.Bit).Value = acknowledgement.IsUploaded;
                cmdInsert.ExecuteNonQuery();                
                //Correction details
                cmdInsert.Parameters.Clear();
                // Correction details are the last write. Commit follows directly, so a failure in
                // this call still undoes everything written above.
                cmdInsert.CommandText = "USP_TDS_SaveCorrectionDetails";
                cmdInsert.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = correctionDetails.BranchID;
                cmdInsert.Parameters.Add("@FORMID", SqlDbType.SmallInt).Value = correctionDetails.FormID;
                cmdInsert.Parameters.Add("@QUARTER", SqlDbType.SmallInt).Value = correctionDetails.Quarter;
                cmdInsert.Parameters.Add("@REVISENUMBER", SqlDbType.Int).Value = correctionDetails.ReviseNumber;
                cmdInsert.Parameters.Add("@ISVALIDCORRERETURN", SqlDbType.Bit).Value = correctionDetails.IsValidCorrEReturn;
                cmdInsert.Parameters.Add("@ISFINALUPDATE", SqlDbType.Bit).Value = correctionDetails.IsFinalUpdate;
                cmdInsert.Parameters.Add("@ISCANCELLED", SqlDbType.Bit).Value = correctionDetails.IsCancelled;
                cmdInsert.Parameters.Add("@ACKNO", SqlDbType.VarChar).Value = correctionDetails.AcknowledgementNo;
                cmdInsert.Parameters.Add("@PREACKNO", SqlDbType.VarChar).Value = correctionDetails.ReviseRRNo;
                cmdInsert.Parameters.Add("@ACKFILEDDATE", SqlDbType.SmallDateTime).Value = correctionDetails.AcknowledgeFiledDate;
                cmdInsert.Parameters.Add("@FILEDDATE", SqlDbType.SmallDateTime).Value = correctionDetails.FiledDate;
                // The scalar result of this procedure is not read. Only whether it throws matters
                // here.
                cmdInsert.ExecuteScalar();
                // The commit is the only point at which the writes above become permanent. retVal
                // is set to true only after it succeeds.
                tran.Commit();
                retVal = true;
            }
            catch (Exception)
            {
                // The rollback undoes the delete and every insert made in this call. The exception
                // itself is not passed to the caller, who sees only false.
                tran.Rollback();               
                retVal = false;
            }
            finally
            {
                // The finally block runs on both success and failure, closing the connection if it
                // is still open and then disposing it. The connection obtained from DB.Connection
                // is therefore unusable after this method returns.
                if (sqlConnection.State != ConnectionState.Closed)
                {
                    sqlConnection.Close();
                }
                sqlConnection.Dispose();
            }
            // True means the whole save committed. False means that it was rolled back in full.
            return retVal;
        }
	}
}
