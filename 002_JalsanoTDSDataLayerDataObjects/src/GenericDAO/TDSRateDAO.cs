/*
 * Declares the abstract data-access contract for TDS rates keyed by BGL code, tax sections, branch
 * input entries and deduction reports. It also provides virtual mappers that turn DbDataReader
 * rows into TDSRate, TaxSections and Deduction objects. Several mappers fill only some properties
 * of TDSRate, so the same type may hold a full rate row, a bare section name, a BGL code pair or a
 * wide branch-input row, depending on which helper built it. The list helpers call Read until it
 * returns false and pass each row to the matching single-row mapper; the single-row mappers never
 * advance the reader.
 */
using System;
using System.Collections.Generic;
using Jalsano.TDS.BusinessObjects;
using System.Data;
using System.Data.Common;
using Jalsano.Framework;

namespace Jalsano.TDS.DataLayer.DataObjects.GenericDAO
{
    public abstract class TDSRateDAO
    {
        /// <summary>
        /// Paging comes in pageIndex and pageSize, and a separate count method sits beside each
        /// paged query, as with GetBranchInputDetailsPaged and GetBranchInputDetailsCount, which
        /// take the same filter arguments.
        /// </summary>
        public abstract DataTable GetTDSRate(int pageIndex, int pageSize);
        public abstract int GetTDSRateCount();
        public abstract TDSRate GetTDSRateDetail(int BGLCode);
        /// <summary>
        /// GetBGLCode and GetBGLCodeCBI are overloaded: the parameterless GetBGLCodeCBI and the
        /// formID version are distinct abstract members, and the protected GetBGLCode(DbDataReader)
        /// below shares a name with the GetBGLCode(int) query.
        /// </summary>
        public abstract List<TDSRate> GetBGLCode(int id);
        public abstract List<TDSRate> GetBGLCodeCBI();
        public abstract List<TDSRate> GetBGLCodeCBI(int formID);
        public abstract List<TDSRate> GetTaxSectionUsed();
        public abstract int SaveTDSRateDetail(TDSRate rateDetail);
        public abstract int DeleteBGLCode(int BGLCodeID);
        public abstract List<TDSRate> GetBranchInputDetailsPaged(int pageIndex, int pageSize, int branchID, int formID, string branchName, string branchCode, string name, string pan, double amtFrom, double amtTo, string bglCode, DateTime creationDate);
        public abstract int GetBranchInputDetailsCount(int branchID, int formID, string branchName, string branchCode, string name, string pan, double amtFrom, double amtTo, string bglCode, DateTime creationDate);
        public abstract TDSRate GetBranchInputDetail(int id);
        public abstract DataSet GetSelectPaymentDetail (int reportPaymentID, int finYear, int quarter);
        public abstract TDSRate GetSectionName(int BGLCodeID);
        public abstract TaxSections GetSectionNameCBI(int BGLCodeID);
        public abstract DataTable GetRelatedDeductions(int branchID, int formID, int deducteeID, int sectionID, int reportPaymentID);
        public abstract int GetRelatedDeductionsCount(int branchID, int formID, int deducteeID, int sectionID, int reportPaymentID);

        public abstract List<Deduction> GetDeductionDetailForReport(int branchID, int formID, int quarter, string id, bool IsDeductionID);
        public abstract DataTable GetBGLCodeRegister(int branchID, DateTime fromDate, DateTime toDate);

        public abstract int UpdateTaxRateAsPerTaxPaid(int quarter);


        /// <summary>
        /// Maps a full rate row. THRESHOLDLIMIT, CATEGORY1 and CATEGORY2 are read as double, and
        /// every numeric or boolean column here must hold a value, because the Convert calls throw
        /// on DBNull.
        /// </summary>
        protected virtual TDSRate GetTDSRateFromReader(DbDataReader reader)
        {
            return new TDSRate()
            {
                BGLCodeID = Convert.ToInt32(reader["BGLCODEID"]),
                BGLCode = Convert.ToString(reader["BGLCODE"]),
                Description = Convert.ToString(reader["DESCRIPTION"]),
                SectionID = Convert.ToInt32(reader["SECTIONID"]),
                ThresholdLimit = Convert.ToDouble(reader["THRESHOLDLIMIT"]),
                Category1 = Convert.ToDouble(reader["CATEGORY1"]),
                Category2 = Convert.ToDouble(reader["CATEGORY2"]),
                IsUsed = Convert.ToBoolean(reader["ISUSED"])
            };
        }


        /// <summary>
        /// Only SectionName is set; every other TDSRate property keeps its default, such as 0 for
        /// BGLCodeID.
        /// </summary>
        protected virtual TDSRate GetSectionNameFromReader(DbDataReader reader)
        {
            return new TDSRate()
            {
                SectionName = Convert.ToString(reader["SECTIONNAME"])
            };
        }

        /// <summary>
        /// Returns a TaxSections rather than a TDSRate, and fills only SectionId and Description,
        /// through the Common converters.
        /// </summary>
        protected virtual TaxSections GetSectionNameFromReaderCBI(DbDataReader reader)
        {
            return new TaxSections()
            {
                SectionId = Common.ConvertToInt(reader["SECTIONID"]),
                Description = Common.ConvertToString(reader["DESCRIPTION"])


            };
        }

        /// <summary>
        /// A null reader gives an empty list. Each row becomes a TDSRate with only BGLCodeID and
        /// BGLCode set, through GetBGLCodeFromReader.
        /// </summary>
        protected virtual List<TDSRate> GetBGLCode(DbDataReader reader)
        {
            List<TDSRate> BGLCodes = new List<TDSRate>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    BGLCodes.Add(GetBGLCodeFromReader(reader));
                }

            }
            return BGLCodes;
        }

        /// <summary>
        /// Despite its name, this returns TDSRate objects and not TaxSections, each with only
        /// SectionID and SectionName set. A null reader gives an empty list.
        /// </summary>
        protected virtual List<TDSRate> GetTaxSection(DbDataReader reader)
        {
            List<TDSRate> BGLCodes = new List<TDSRate>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    BGLCodes.Add(GetTaxSectionFromReader(reader));
                }
            }
            return BGLCodes;
        }

        /// <summary>
        /// Only the ID and the code text are read, which is enough for a code list; all other
        /// properties stay at their defaults.
        /// </summary>
        protected virtual TDSRate GetBGLCodeFromReader(DbDataReader reader)
        {

            return new TDSRate()
            {
                BGLCodeID = Convert.ToInt32(reader["BGLCODEID"]),
                BGLCode = Convert.ToString(reader["BGLCODE"])

            };
        }

        /// <summary>
        /// Fills only SectionID and SectionName. SECTIONID must not be DBNull, or Convert.ToInt32
        /// throws.
        /// </summary>
        protected virtual TDSRate GetTaxSectionFromReader(DbDataReader reader)
        {
            return new TDSRate()
            {
                SectionID = Convert.ToInt32(reader["SECTIONID"]),
                SectionName = Convert.ToString(reader["SECTIONNAME"]),
            };
        }

        #region -----Branch Input details

        /// <summary>
        /// There is no null check here, so a null reader throws NullReferenceException, unlike
        /// GetBGLCode and GetTaxSection.
        /// </summary>
        protected virtual List<TDSRate> GetBranchInputCollectionFromReader(DbDataReader reader)
        {
            List<TDSRate> branchinputs = new List<TDSRate>();
            while (reader.Read())
            {
                branchinputs.Add(GetBranchInputFromReader(reader));
            }
            return branchinputs;
        }

        /// <summary>
        /// Maps one row of the branch input listing. The CREATIONDATE and BILLDATE columns go
        /// through Common.ConvertToDateTime, while SERIALNO, ID, PAYMENTAMOUNT and SECTIONID use
        /// Convert, which throws on DBNull.
        /// </summary>
        protected virtual TDSRate GetBranchInputFromReader(DbDataReader reader)
        {
            return new TDSRate()
            {
                SerialNumber = Convert.ToInt32(reader["SERIALNO"]),
                CreatedOn = Common.ConvertToDateTime(reader["CREATIONDATE"]),
                BranchName = Convert.ToString(reader["BRANCHNAME"]),
                BranchCode = Convert.ToString(reader["BRANCHCODE"]),
                ID = Convert.ToInt32(reader["ID"]),
                DeducteeName = Convert.ToString(reader["NAME"]),
                PAN = Convert.ToString(reader["PAN"]),
                BGLCode = Convert.ToString(reader["BGLCODE"]),
                SectionName = Convert.ToString(reader["SECTIONNAME"]),
                PaymentAmount = Convert.ToDouble(reader["PAYMENTAMOUNT"]),
                BillNumber = Convert.ToString(reader["BILLNUM"]),
                BillDate = Common.ConvertToDateTime(reader["BILLDATE"]),
                SectionID = Convert.ToInt32(reader["SECTIONID"]),
            };
        }

        /// <summary>
        /// Maps the wider single-entry row used for one branch input. Several column names differ
        /// from their properties: INCLUDEDDED fills IncludedAmount, PAYMENTMADE fills
        /// PaymentAmount, CONLIMIT fills TaxRateLimit, CONTAXRATE fills TaxRate, CURRENTPAYMENT
        /// fills CurrentPaymentMade and CANSPLITDED fills CanSplitDeduction. The reader must expose
        /// every one of these columns.
        /// </summary>
        protected virtual TDSRate GetBranchInput(DbDataReader reader)
        {
            return new TDSRate()

            {
                SerialNumber = Convert.ToInt32(reader["SERIALNO"]),
                BranchName = Common.ConvertToString(reader["BRANCHNAME"]),
                DeducteeID = Convert.ToInt32(reader["DEDUCTEEID"]),
                DeducteeName = Convert.ToString(reader["NAME"]),
                PAN = Convert.ToString(reader["PAN"]),
                BenificiaryAccNo = Convert.ToString(reader["ACCOUNTNUMBER"]),
                IFSCCode = Convert.ToString(reader["IFSCCODE"]),
                MakeTDSFromFirstPayment = Common.ConvertToBoolean(reader["MAKETDSFROMFIRSTPAYMENT"]),
                BankName = Common.ConvertToString(reader["BANKNAME"]),
                IncludedAmount = Common.ConvertToDouble(reader["INCLUDEDDED"]),
                PaymentAmount = Convert.ToDouble(reader["PAYMENTMADE"]),
                TDSMADE = Common.ConvertToDouble(reader["TDSMADE"]),
                DedAmount = Common.ConvertToDouble(reader["DEDAMT"]), 
                SectionID = Convert.ToInt32(reader["SECTIONID"]),
                SectionName = Convert.ToString(reader["SECTIONNAME"]),
                BGLCode = Convert.ToString(reader["BGLCODE"]),
                BGLCodeID = Convert.ToInt32(reader["BGLCODEID"]),
                ExcludeServiceTax = Convert.ToDouble(reader["EXCLUDESERVICETAX"]),
                ServiceTax = Convert.ToDouble(reader["SERVICETAX"]),
                TaxRateLimit = Convert.ToDouble(reader["CONLIMIT"]),
                TaxRate = Convert.ToDouble(reader["CONTAXRATE"]),
                CurrentPaymentMade = Convert.ToDouble(reader["CURRENTPAYMENT"]),
                ThresholdLimit = Convert.ToDouble(reader["THRESHOLDLIMIT"]),
                IsConTaxLimitCrossed = Convert.ToBoolean(reader["ISCONTAXLIMITCROSSED"]),
                IsThresholdCrossed = Convert.ToBoolean(reader["ISTHRESHOLDCROSSED"]), 
                ITRate = Convert.ToDouble(reader["ITRATE"]),
                CanSplitDeduction = Convert.ToBoolean(reader["CANSPLITDED"]),
                ModeOfPayment = Common.ConvertToInt(reader["MODEOFPAYMENT"]),
                STRegNo = Convert.ToString(reader["STREGNO"])
            };
        }
        #endregion

        /// <summary>
        /// There is no null check, so a null reader throws NullReferenceException. Every remaining
        /// row is mapped by GetDeductionDetailFromReader.
        /// </summary>
        protected virtual List<Deduction> GetDeductionCollection(DbDataReader reader)
        {
            List<Deduction> deductions = new List<Deduction>();
            while (reader.Read())
            {
                deductions.Add(GetDeductionDetailFromReader(reader));
            }
            return deductions;
        }

        /// <summary>
        /// Report columns are renamed on the way in: ZONE becomes ParentBranchName, BRANCH becomes
        /// BranchName, BGLCODE becomes Description, TOTALDEDUCTED becomes TaxDeducted and
        /// NETPAYABLE becomes TotalAmount. SERIALNO uses Convert.ToInt32, so it must not be DBNull.
        /// </summary>
        protected virtual Deduction GetDeductionDetailFromReader(DbDataReader reader)
        {
            return new Deduction()
            {
                SerialNo = Convert.ToInt32(reader["SERIALNO"]),
                ParentBranchName = Common.ConvertToString(reader["ZONE"]),
                BranchName = Common.ConvertToString(reader["BRANCH"]),
                DeducteeName = Common.ConvertToString(reader["NAME"]),
                DeducteePAN = Common.ConvertToString(reader["PAN"]),
                SectionName = Common.ConvertToString(reader["SECTIONNAME"]),
                Description = Common.ConvertToString(reader["BGLCODE"]),
                PaymentMade = Common.ConvertToDouble(reader["PAYMENTMADE"]),
                PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]),
                TaxDeductedRate = Common.ConvertToDouble(reader["TAXRATE"]),
                TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]),
                DeductedDate = Common.ConvertToDateTime(reader["DEDUCTEDDATE"]),
                AccountNo = Common.ConvertToString(reader["ACCOUNTNUMBER"]),
                IFSCCode = Common.ConvertToString(reader["IFSCCODE"]),
                ExcludeST = Common.ConvertToDouble(reader["EXCLUDESERVICETAX"]),
                ServiceTax = Common.ConvertToDouble(reader["SERVICETAX"]),
                SBCess = Common.ConvertToDouble(reader["SBCESS"]),
                KKCess = Common.ConvertToDouble(reader["KKCESS"]),
                TotalAmount = Common.ConvertToDouble(reader["NETPAYABLE"]),
                BankName = Common.ConvertToString(reader["BankName"]),
                DeducteeBranch = Common.ConvertToString(reader["DEDUCTEEBRANCH"]),
                STRegNo = Convert.ToString(reader["STREGNO"]),
                GSTIN = Convert.ToString(reader["GSTIN"]),
                BillDate = Common.ConvertToDateTime(reader["BILLDATE"]),
            };
        }
    }
}
