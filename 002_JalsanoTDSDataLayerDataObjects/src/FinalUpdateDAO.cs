/*
 * Defines the data-access contract for the final-update step, which pairs e-return challan,
 * deduction and deductee PAN rows with online records for one branch, form and quarter. Concrete
 * subclasses implement the abstract paged list, count, update and pending-check queries. They turn
 * the results into business objects through the protected helpers. Each collection helper loops
 * over an open DbDataReader and hands each row to a per-row mapper that reads columns by name. The
 * update mappers build a pair per row, filling the online half only when its ID column is not
 * DBNull.
 */
using System;
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects.EReturn;
using Jalsano.Framework;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects;
namespace Jalsano.TDS.DataLayer.DataObjects
{   public abstract class FinalUpdateDAO
    {
        #region Challan methods

        /// <summary>
        /// Paged list of challan rows for the final update; GetChallansToUpdateCount takes the same
        /// filters without the paging pair, so a pager total matches the page contents only if both
        /// implementations apply showOnlyUnmatchedDetails the same way.
        /// </summary>
        public abstract List<ChallanUpdate> GetChallansToUpdate(int pageIndex, int pageSize, int branchID, int formID, int quarter, bool showOnlyUnmatchedDetails);

        public abstract int GetChallansToUpdateCount(int branchID, int formID, int quarter, bool showOnlyUnmatchedDetails);

        /// <summary>
        /// Candidate challans for manual matching, narrowed by section and challan serial number;
        /// GetChallansToMatchCount mirrors these filters and must change whenever this signature
        /// does.
        /// </summary>
        public abstract List<Challan> GetChallansToMatch(int pageIndex, int pageSize, int branchID, int formID, int quarter, int sectionID, int challanSlNo);

        public abstract int GetChallansToMatchCount(int branchID, int formID, int quarter, int sectionID, int challanSlNo);

        /// <summary>
        /// Returns an int result from the implementation; callers must check it against what the
        /// concrete class returns, because the meaning of the value is not fixed here.
        /// </summary>
        public abstract int UpdateChallan(int branchID, int formID, int quarter, int challanSlNo, int challanID);

        public abstract int GetManuallyMatchedChallanDetailCount(int branchID, int formID, int quarter);

        /// <summary>
        /// The three IsXManualMatchingPending methods (challan, deduction, PAN) share the
        /// branch/form/quarter key and can be checked together before FinalUpdate.
        /// </summary>
        public abstract bool IsChallanManualMatchingPending(int branchID, int formID, int quarter);

        #endregion

        #region Deduction Methods

        public abstract List<DeductionUpdate> GetDeductionsToUpdate(int pageIndex, int pageSize, int branchID, int formID, int quarter, bool showOnlyUnmatchedDetails);

        public abstract int GetDeductionsToUpdateCount(int branchID, int formID, int quarter, bool showOnlyUnmatchedDetails);

        /// <summary>
        /// Candidate deductions filtered by paired ranges (amtFrom/amtTo, paidDateFrom/paidDateTo,
        /// taxFrom/taxTo, dateFrom/dateTo) plus name, PAN and non-deduction reason.
        /// GetDeductionsToMatchCount takes the identical filter list, so adding a filter means
        /// changing both signatures and both implementations.
        /// </summary>
        public abstract List<Deduction> GetDeductionsToMatch(int pageIndex, int pageSize, int branchID, int formID, int quarter, int sectionID, int deductionSlNo,
            int orgDeductionSNo, string name, string pan, double amtFrom, double amtTo, DateTime paidDateFrom, DateTime paidDateTo, double taxFrom, double taxTo, DateTime dateFrom, DateTime dateTo, int nonDedReason);

        public abstract int GetDeductionsToMatchCount(int branchID, int formID, int quarter, int sectionID, int deductionSlNo,
            int orgDeductionSNo, string name, string pan, double amtFrom, double amtTo, DateTime paidDateFrom, DateTime paidDateTo, double taxFrom, double taxTo, DateTime dateFrom, DateTime dateTo, int nonDedReason);

        public abstract int UpdateDeduction(int branchID, int formID, int quarter, int deductionSlNo, int deductionID);

        public abstract int GetManuallyMatchedDeductionDetailCount(int branchID, int formID, int quarter);

        public abstract bool IsDedManualMatchingPending(int branchID, int formID, int quarter);

        #endregion

        #region PAN Methods

        /// <summary>
        /// Unlike most methods here, formID and quarter are short in this signature but int in
        /// GetPANUpdateCount, so callers pass the same values in two widths.
        /// </summary>
        public abstract List<PANUpdate> GetAllPanToUpdate(int pageIndex, int pageSize, int branchID, short formID, short quarter);

        public abstract int GetPANUpdateCount(int branchID, int formID, int quarter);

        /// <summary>
        /// The employee and non-employee lookups below share a single count method,
        /// GetPANRecordsToMatchCount. That count therefore cannot tell the caller which of the two
        /// lists it describes.
        /// </summary>
        public abstract List<NonEmployee> GetNonEmployeePANRecordsToMatch(int pageIndex, int pageSize, int branchID, int formID, int quarter, int deducteeSlNo, string name, string pan);

        public abstract List<Employee> GetEmployeePANRecordsToMatch(int pageIndex, int pageSize, int branchID, int formID, int quarter, int deducteeSlNo, string name, string pan);

        public abstract int GetPANRecordsToMatchCount(int branchID, int formID, int quarter, int deducteeSlNo, string name, string pan);

        public abstract int UpdatePANRecord(int branchID, int formID, int quarter, int deducteeSlNo, int deducteeID);

        public abstract bool IsPANManualMatchingPending(int branchID, int formID, int quarter);

        /// <summary>
        /// Takes formID and quarter as short, like GetAllPanToUpdate and
        /// UpdateOnlineChallanDetails.
        /// </summary>
        public abstract int FinalUpdate(int branchID, short formID, short quarter);

        public abstract int UpdateOnlineChallanDetails(int branchID, short formID, short quarter,int challanSerialNo, bool IsOnlineChallan);


        #endregion

        #region Protected methods

        /// <summary>
        /// Returns null when reader is null, and an empty list when the reader has no rows. Callers
        /// therefore see two different empty results. The reader is read to its end but not closed
        /// here, so the caller keeps ownership and must dispose it. Virtual so a subclass can
        /// change how rows become Challan objects.
        /// </summary>
        protected virtual List<Challan> GetChallansCollection(DbDataReader reader)
        {
            List<Challan> collection = null;

            if (reader != null)
            {
                collection = new List<Challan>();

                while (reader.Read())
                {
                    collection.Add(GetChallanDetailFromReader(reader));
                }
            }

            return collection;
        }

        protected virtual Challan GetChallanDetailFromReader(DbDataReader reader)
        {
            return new Challan
            {
                BranchID = Convert.ToInt32(reader["BRANCHID"]),
                FormType = (FormType)Convert.ToInt16(reader["FORMID"]),
                Quarter = (Quarter)Convert.ToInt16(reader["QUARTER"]),

                ChallanID = Convert.ToInt32(reader["CHALLANID"]),
                EReturnID = Convert.ToInt32(reader["ERETURNID"]),
                LinkDeductionCount = Convert.ToInt32(reader["LINKDEDCOUNT"]),
                IsNillChallan = Convert.ToString(reader["ISNILCHALLAN"]),
                IsUpdateChallan = Convert.ToInt16(reader["ISUPDATECHALLAN"]),

                ModeOfPayment = (ModeOfPayment)Convert.ToInt16(reader["MODEOFPAYMENT"]),

                BankChallanNumber = Convert.ToString(reader["BANKCHALLANNO"]),
                LastBankChallanNumber = Convert.ToString(reader["LASTBANKCHALLANNO"]),
                TransferVoucherNumber = Convert.ToString(reader["TRNVOUCHERNO"]),
                LastTransferVoucherNumber = Convert.ToString(reader["LASTTRNVOUCHERNO"]),
                BankID = Convert.ToInt32(reader["BANKID"]),
                LastBankID = Convert.ToInt32(reader["LASTBANKID"]),
                ChallanPaidDate = Common.ConvertToDateTime(reader["CHALLANPAIDDATE"]),
                LastChallanPaidDate = Common.ConvertToDateTime(reader["LASTCHALLANPAIDDATE"]),
                DateOfDebit = Common.ConvertToDateTime(reader["DATEOFDEBIT"]),

                SectionID = Convert.ToInt32(reader["SECTIONID"]),
                SectionName = Convert.ToString(reader["SECTIONNAME"]),

                IncomeTax = Convert.ToDouble(reader["INCOMETAX"]),
                Surcharge = Convert.ToDouble(reader["SURCHARGE"]),
                EducationCess = Convert.ToDouble(reader["EDUCATIONCESS"]),
                Interest = Convert.ToDouble(reader["INTEREST"]),
                Penalty = Convert.ToDouble(reader["PENALTY"]),
                Others = Convert.ToDouble(reader["OTHERS"]),
                TotalChallanAmount = Convert.ToDouble(reader["CHALLANTOTAL"]),
                LastTotalChallanAmount = Convert.ToDouble(reader["LASTCHALLANTOTAL"]),
                IsCompany = Convert.ToBoolean(reader["ISCOMPANY"]),

                ChequeNumber = Convert.ToString(reader["CHEQUENO"]),
                ChequeDate = Common.ConvertToDateTime(reader["CHEQUEDATE"]),
                ChequeDrawnOn = Convert.ToString(reader["CHEQUEDRAWNON"]),
                TransactionReferenceNumber = Convert.ToString(reader["TRANREFNO"]),

                ChallanSerialNo = Convert.ToInt32(reader["SERIALNO"]),

                BankBSRCode = Convert.ToString(reader["BSRCODE"]),
                IsLinked = Convert.ToString(reader["ISLINKED"])
            };
        }

        /// <summary>
        /// Same null-versus-empty contract as GetChallansCollection, but not virtual, so subclasses
        /// cannot swap the row mapping.
        /// </summary>
        protected List<ChallanUpdate> GetChallanUpdateListFromReader(DbDataReader reader)
        {
            List<ChallanUpdate> nameList = null;

            if (reader != null)
            {
                nameList = new List<ChallanUpdate>();

                while (reader.Read())
                {
                    ChallanUpdate nse = GetChallanUpdate(reader);

                    nameList.Add(nse);
                }
            }
            return nameList;
        }

        /// <summary>
        /// Builds one ChallanUpdate from a row holding both an e-return challan (plain column
        /// names) and an optional online challan (columns prefixed with O). The e-return half is
        /// always filled. The online half is always a new Challan, so an unmatched row yields an
        /// object with default property values, never a null reference.
        /// </summary>
        protected ChallanUpdate GetChallanUpdate(DbDataReader reader)
        {   
            ChallanUpdate challanUpdate = new ChallanUpdate();

            eReturnChallan et = new eReturnChallan();
            // The e-return fields go through the Common converters, while the online fields inside
            // the null check below use Convert directly.
            et.ChallanSerialNo = Common.ConvertToInt(reader["CHALLANSERIALNO"]);
            et.ChallanID = Common.ConvertToInt(reader["CHALLANID"]);
            et.BankChallanNumber = Common.ConvertToString(reader["BANKCHALLANNO"]);
            et.ChallanPaidDate = Common.ConvertToDateTime(reader["CHALLANPAIDDATE"]);
            et.SectionName = Common.ConvertToString(reader["SectionName"]);
            et.SectionID = Common.ConvertToInt(reader["SECTIONID"]);
            et.IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]);
            et.Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]);
            et.EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]);
            et.Interest = Common.ConvertToDouble(reader["INTEREST"]);
            et.Penalty = Common.ConvertToDouble(reader["PENALTY"]);
            et.Others = Common.ConvertToDouble(reader["OTHERS"]);
            et.TotalChallanAmount = Common.ConvertToDouble(reader["CHALLANTOTAL"]);
            et.CorrectionStatus = (CorrectionStatus)Common.ConvertToShort(reader["CORRECTIONSTATUS"]);
            et.MatchedID = Common.ConvertToInt(reader["MATCHEDID"]);
            // Unlike the surrounding e-return fields, this one uses Convert.ToBoolean, which
            // throws on DBNull, so ISONLINECHALLAN must always be non-null.
            et.IsOnlineChallan = Convert.ToBoolean(reader["ISONLINECHALLAN"]);
            Challan onlineChallan = new Challan();
            if (!Convert.IsDBNull(reader["OChallanID"]))
            {
                onlineChallan.ChallanID = Convert.ToInt32(reader["OChallanID"]);
                onlineChallan.BankChallanNumber = Convert.ToString(reader["OBankChallanNo"]);
                onlineChallan.ChallanPaidDate = Common.ConvertToDateTime(reader["OChallanPaidDate"]);
                onlineChallan.SectionName = Convert.ToString(reader["OSectionName"]);
                onlineChallan.IncomeTax = Convert.ToDouble(reader["OIncomeTax"]);
                onlineChallan.Surcharge = Convert.ToDouble(reader["OSurcharge"]);
                onlineChallan.EducationCess = Convert.ToDouble(reader["OEducationCess"]);
                onlineChallan.Interest = Convert.ToDouble(reader["OInterest"]);
                onlineChallan.Penalty = Convert.ToDouble(reader["OPenalty"]);
                onlineChallan.Others = Convert.ToDouble(reader["OOthers"]);
                onlineChallan.TotalChallanAmount = Convert.ToDouble(reader["OCHALLANTOTAL"]);
            }

            challanUpdate.eReturnChallan = et;
            challanUpdate.Challan = onlineChallan;

            return challanUpdate;
        }

        /// <summary>
        /// Same null-versus-empty list contract as the challan helpers, delegating each row to
        /// GetDeductionUpdate.
        /// </summary>
        protected List<DeductionUpdate> GetDeductionUpdateListFromReader(DbDataReader reader)
        {
            List<DeductionUpdate> nameList = null;

            if (reader != null)
            {
                nameList = new List<DeductionUpdate>();

                while (reader.Read())
                {
                    DeductionUpdate nse = GetDeductionUpdate(reader);

                    nameList.Add(nse);
                }
            }
            return nameList;
        }

        /// <summary>
        /// Pairs an e-return deductee built from C-prefixed columns with an online Deduction built
        /// from O-prefixed columns. MATCHEDID, unprefixed, goes to the e-return side. As with
        /// challans, the online object always exists and stays at defaults when there is no online
        /// row.
        /// </summary>
        protected DeductionUpdate GetDeductionUpdate(DbDataReader reader)
        {
            DeductionUpdate deductionUpdate = new DeductionUpdate();
            eReturnDeductee et = new eReturnDeductee();

            et.CorrectionStatus = (CorrectionStatus)Common.ConvertToShort(reader["CORRECTIONSTATUS"]);
            et.DeducteeName = Common.ConvertToString(reader["CNAME"]);
            et.DeducteePAN = Common.ConvertToString(reader["CPAN"]);
            et.SectionID = Common.ConvertToInt(reader["CSECTIONID"]);
            et.SectionName = Common.ConvertToString(reader["CSECTIONNAME"]);
            et.PaymentDate = Common.ConvertToDateTime(reader["CPAYMENTDATE"]);
            et.DeductionSerialNo = Common.ConvertToInt(reader["CDEDUCTIONSERIALNO"]);
            // The e-return side stores the paid amount in AmountOfPayment, while the online side
            // below stores it in PaymentMade, so comparisons must use the two different property
            // names.
            et.AmountOfPayment = Common.ConvertToDouble(reader["CPAYMENTMADE"]);
            et.IncomeTax = Common.ConvertToDouble(reader["CINCOMETAX"]);
            et.Surcharge = Common.ConvertToDouble(reader["CSURCHARGE"]);
            et.EducationCess = Common.ConvertToDouble(reader["CEDUCATIONCESS"]);
            et.TaxDeducted = Common.ConvertToDouble(reader["CTOTALDEDUCTED"]);
            et.TaxDeductedDate = Common.ConvertToDateTime(reader["CDEDUCTEDDATE"]);
            et.MatchedID = Common.ConvertToInt(reader["MATCHEDID"]);

            Deduction onlineDeduction = new Deduction();
            // Presence of an online deduction is decided solely by this ID column; the remaining O
            // columns are read only when it holds a value.
            if (!Convert.IsDBNull(reader["ODeductionID"]))
            {

                onlineDeduction.DeductionID = Common.ConvertToInt(reader["ODEDUCTIONID"]);
                onlineDeduction.DeducteeName = Common.ConvertToString(reader["ONAME"]);
                onlineDeduction.DeducteePAN = Common.ConvertToString(reader["OPAN"]);
                onlineDeduction.SectionName = Common.ConvertToString(reader["OSECTIONNAME"]);
                onlineDeduction.DeductionSerialNo = Common.ConvertToInt(reader["OSERIALNO"]);
                onlineDeduction.PaymentMade = Common.ConvertToDouble(reader["OPAYMENTMADE"]);
                onlineDeduction.PaymentDate = Common.ConvertToDateTime(reader["OPAYMENTDATE"]);
                onlineDeduction.IncomeTax = Common.ConvertToDouble(reader["OINCOMETAX"]);
                onlineDeduction.Surcharge = Common.ConvertToDouble(reader["OSURCHARGE"]);
                onlineDeduction.EducationCess = Common.ConvertToDouble(reader["OEDUCATIONCESS"]);
                onlineDeduction.TaxDeducted = Common.ConvertToDouble(reader["OTOTALDEDUCTED"]);
                onlineDeduction.DeductedDate = Common.ConvertToDateTime(reader["ODEDUCTEDDATE"]);
            }

            deductionUpdate.eReturnDeductee = et;
            deductionUpdate.Deduction = onlineDeduction;

            return deductionUpdate;
        }

        /// <summary>
        /// Unlike the other collection helpers, this one always returns a list. A null reader gives
        /// an empty list rather than null, so callers never need a null check here.
        /// </summary>
        protected virtual List<Deduction> GetAllDeductionsCollection(DbDataReader reader)
        {
            List<Deduction> collection = new List<Deduction>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    collection.Add(GetDeductionDetailFromReader(reader));
                }
            }

            return collection;
        }

        /// <summary>
        /// Maps a deduction row that also carries its linked challan's columns, which is why
        /// challan ID, link ID, bank challan number, totals, quarter and serial numbers appear on
        /// the Deduction. Quarter is converted through ConvertToInt before the enum cast, while
        /// FormType goes through ConvertToShort.
        /// </summary>
        protected virtual Deduction GetDeductionDetailFromReader(DbDataReader reader)
        {
            return new Deduction
            {
                DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]),
                DeducteeName = Convert.ToString(reader["NAME"]),
                DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]),
                Quarter = (Quarter)Common.ConvertToInt(reader["QUARTER"]),
                BranchId = Common.ConvertToInt(reader["BRANCHID"]),
                FormType = (FormType)Common.ConvertToShort(reader["FORMID"]),
                EReturnID = Common.ConvertToInt(reader["ERETURNID"]),
                Mode = Common.ConvertToString(reader["MODE"]),
                NonEmployeeCode = Common.ConvertToInt(reader["DEDUCTEECODE"]),
                DeducteePAN = Common.ConvertToString(reader["PAN"]),
                DeducteePANReference = Common.ConvertToString(reader["PANREFERENCE"]),
                IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]),
                Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]),
                EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]),
                TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]),
                PaymentMade = Common.ConvertToDouble(reader["PAYMENTMADE"]),
                PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]),
                DeductedDate = Common.ConvertToDateTime(reader["DEDUCTEDDATE"]),
                SectionID = Common.ConvertToInt(reader["SECTIONID"]),
                SectionName = Convert.ToString(reader["SECTIONNAME"]),
                IncomeTaxRate = Common.ConvertToDouble(reader["INCOMETAXRATE"]),
                SurchargeRate = Common.ConvertToDouble(reader["SURCHARGERATE"]),
                EducationCessRate = Common.ConvertToDouble(reader["EDUCATIONCESSRATE"]),
                TaxDeductedRate = Common.ConvertToDouble(reader["TAXRATE"]),
                IsTaxInfoEditable = Common.ConvertToBoolean(reader["ISTAXINFOEDITABLE"]),
                NonDeductionReason = Common.ConvertToInt(reader["NONDEDREASON"]),
                BookEntry = Common.ConvertToBoolean(reader["ISBOOKENTRY"]),
                GrossingUp = Common.ConvertToBoolean(reader["ISGROSSINGUP"]),
                UTN = Common.ConvertToString(reader["UTN"]),
                IsPANValidatedByITD = Common.ConvertToBoolean(reader["ISPANVALIDBYITD"]),
                ChallanID = Common.ConvertToInt(reader["CHALLANID"]),
                DedChallanLinkID = Common.ConvertToInt(reader["DEDCHALINKID"]),
                BankChallanNo = Convert.ToString(reader["BANKCHALLANNO"]),
                ChallanPaidDate = Common.ConvertToDateTime(reader["CHALLANPAIDDATE"]).ToString("dd/MM/yyyy"),
                ChallanTotal = Common.ConvertToDouble(reader["CHALLANTOTAL"]),
                ChallanQuarter = Common.ConvertToInt(reader["CHALLANQUARTER"]),
                ChallanCode = Common.ConvertToInt(reader["CHALLANCODE"]),
                DeductionSerialNo = Common.ConvertToInt(reader["DEDSERIALNO"]),
                ChallanSerialNo = Common.ConvertToInt(reader["CHALSERIALNO"]),
            };
        }

        /// <summary>
        /// Null reader gives null, and no rows give an empty list, matching the challan and
        /// deduction update helpers.
        /// </summary>
        protected List<PANUpdate> GetAllPanUpdateListFromReader(DbDataReader reader)
        {
            List<PANUpdate> panList = null;

            if (reader != null)
            {
                panList = new List<PANUpdate>();

                while (reader.Read())
                {
                    PANUpdate panUpdate = GetPanUpdate(reader);

                    panList.Add(panUpdate);
                }
            }
            return panList;
        }

        /// <summary>
        /// Builds a PANUpdate pairing the e-return deductee's name, serial number, PAN, correction
        /// status and matched ID with an online record. The online record is a Deduction object.
        /// Only its DeducteeID, name and PAN are set, and only when ODEDUCTEEID is not DBNull.
        /// Otherwise it keeps default values and is never null.
        /// </summary>
        protected PANUpdate GetPanUpdate(DbDataReader reader)
        {
            PANUpdate panUpdate = new PANUpdate();
            eReturnDeductee eDeductee = new eReturnDeductee();
            eDeductee.CorrectionStatus = (CorrectionStatus)Common.ConvertToShort(reader["CORRECTIONSTATUS"]);
            eDeductee.DeducteeName = Common.ConvertToString(reader["CNAME"]);
            eDeductee.DeducteeSerialNo = Common.ConvertToInt(reader["CDEDUCTEESERIALNO"]);
            eDeductee.DeducteePAN = Common.ConvertToString(reader["CPAN"]);
            eDeductee.MatchedID = Common.ConvertToInt(reader["MATCHEDID"]);

            Deduction onlineDeductee = new Deduction();
            if (!Convert.IsDBNull(reader["ODEDUCTEEID"]))
            {
                onlineDeductee.DeducteeID = Common.ConvertToInt(reader["ODEDUCTEEID"]);
                onlineDeductee.DeducteeName = Common.ConvertToString(reader["ONAME"]);
                onlineDeductee.DeducteePAN = Common.ConvertToString(reader["OPAN"]);
            }

            panUpdate.eReturnDeductee = eDeductee;
            panUpdate.Deduction = onlineDeductee;

            return panUpdate;
        }

        /// <summary>
        /// Same null-versus-empty contract as the other collection helpers. It differs from
        /// GetEmployeePANRecordsToMatchCollection only in element type and the per-row mapper it
        /// calls.
        /// </summary>
        protected virtual List<NonEmployee> GetNonEmployeePANRecordsToMatchCollection(DbDataReader reader)
        {
            List<NonEmployee> collection = null;
            if (reader != null)
            {
                collection = new List<NonEmployee>();

                while (reader.Read())
                {
                    collection.Add(GetNonEmployeePANRecordsToMatchFromReader(reader));
                }
            }
            return collection;
        }

        protected virtual List<Employee> GetEmployeePANRecordsToMatchCollection(DbDataReader reader)
        {
            List<Employee> collection = null;
            if (reader != null)
            {
                collection = new List<Employee>();

                while (reader.Read())
                {
                    collection.Add(GetEmployeePANRecordsToMatchFromReader(reader));
                }
            }
            return collection;
        }

        /// <summary>
        /// Reads only DEDUCTEEID, NAME and PAN. GetEmployeePANRecordsToMatchFromReader reads the
        /// same three columns, so either mapper can consume the same result-set shape. NAME and PAN
        /// become empty strings on DBNull through Convert.ToString.
        /// </summary>
        protected virtual NonEmployee GetNonEmployeePANRecordsToMatchFromReader(DbDataReader reader)
        {
            return new NonEmployee
            {
                DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]),
                DeducteeName = Convert.ToString(reader["NAME"]),
                PAN = Convert.ToString(reader["PAN"]),
            };
        }
        /// <summary>
        /// The Employee counterpart of the mapper above, virtual so a subclass can read additional
        /// employee columns.
        /// </summary>
        protected virtual Employee GetEmployeePANRecordsToMatchFromReader(DbDataReader reader)
        {
            return new Employee
            {
                DeducteeID = Common.ConvertToInt(reader["DEDUCTEEID"]),
                DeducteeName = Convert.ToString(reader["NAME"]),
                PAN = Convert.ToString(reader["PAN"]),
            };
        }

        #endregion
    }
}
