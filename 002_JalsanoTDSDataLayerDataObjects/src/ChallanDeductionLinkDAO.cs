/*
 * Declares the storage operations for linking challans to deductions, and supplies the row mappers
 * that database-specific subclasses use to turn query results into Challan and Deduction objects.
 * A subclass implements each abstract operation, runs its query and hands the open DbDataReader to
 * a list mapper. The list mapper advances the reader row by row and calls the matching single-row
 * mapper for each row. The mappers only read rows and never close the reader. There are two
 * Challan mapping paths: a full one, and a lighter one that fills seven summary fields.
 */
using System.Collections.Generic;
using System.Data.Common;
using Jalsano.TDS.DataLayer;
using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using System;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Defines the data-access abstraction (interface) for the DB specific counterpart classes to derive from.
    /// </summary>
    public abstract class ChallanDeductionLinkDAO
    {
        #region Abstract Methods

        /// <summary>
        /// The int-returning Link takes the link, deduction, challan and branch identifiers as
        /// separate values, while the next two overloads take one ChallanDeductionLink or a list of
        /// them and report the outcome as a bool.
        /// </summary>
        public abstract int Link(int linkID, int deductionID, int challanID, int branchID);

        public abstract bool Link(ChallanDeductionLink challanDeductionLink);

        public abstract bool Link(List<ChallanDeductionLink> challanDeductionLinks);

        public abstract bool UnLink(int linkID);

        public abstract bool UnLink(int challanID,int branchID);

        /// <summary>
        /// This UnLink selects by branch, form and quarter rather than by a single link or challan,
        /// and excludePrevQtr is passed through for the implementation to act on.
        /// </summary>
        public abstract bool UnLink(int branchID, int formID, int quarter, bool excludePrevQtr);

        public abstract bool UnLinkOnChallanID(int challanID);

        public abstract bool UnLinkOnDeductionID(List<int> uncheckedIDs, bool IsDeduction);

        public abstract bool UnLinkOnDeductionID(int deductionID, bool IsDeduction);

        public abstract ChallanDeductionLink GetChallanDeductionLink(int challanID, int branchID);

        public abstract List<DeductionLink> GetDeductionLinks(int challanID);

        /// <summary>
        /// AutoLink takes the same branch, form, quarter and excludePrevQtr arguments as the
        /// four-argument UnLink, plus the links to write.
        /// </summary>
        public abstract bool AutoLink(List<ChallanDeductionLink> challanDeductionLinks, int branchID, int formID, int quarter, bool excludePrevQtr);

        /// <summary>
        /// GetDeds is paged by startRow and pageSize, and GetDedsCount takes the same filters
        /// without the paging pair, so the two can be used together to size a pager.
        /// </summary>
        public abstract List<Deduction> GetDeds(int startRow, int pageSize, int branchID, int formID, int challanID, string deducteeName);

        public abstract int GetDedsCount(int branchID, int formID, int challanID, string deducteeName);

        public abstract Deduction GetDeductionDetailBasedOnChallanID(int formID, int challanID, string name);

        public abstract List<Challan> ChallanGetInfoAcrossDB(string SFITDSbranchCode, string SFITDSfromDate, string SFITDStoDate);

        #endregion Abstract Methods


         #region Methods

        /// <summary>
        /// Returns null when no reader is given and an empty list when the reader has no rows, so
        /// callers must handle both cases. Each Read moves to the next row, which
        /// GetChallanFromReader then maps.
        /// </summary>
        protected virtual List<Challan> GetChallansFromReader(DbDataReader reader)
        {
            List<Challan> challans = null;

            if (reader != null)
            {
                challans = new List<Challan>();

                while (reader.Read())
                {
                    Challan challan = new Challan();
                    challan = GetChallanFromReader(reader);
                    challans.Add(challan);
                }
            }
            
            return challans;
        }

        protected virtual Challan GetChallanFromReader(DbDataReader reader)
        {
            Challan challan = null;

            if (reader != null)
            {
                challan = new Challan();
                challan.ChallanID = Convert.ToInt32(reader["ChallanID"]);
                challan.BranchID = Convert.ToInt32(reader["BranchID"]);
                // Quarter, FormType and ModeOfPayment are stored as small integers and cast
                // straight to their enums, so a number with no matching member becomes an unnamed
                // enum value rather than an error.
                challan.Quarter = (Quarter)Convert.ToInt16(reader["Quarter"]);
                challan.FormType = (FormType)Convert.ToInt16(reader["FormID"]);

                if (reader["eReturnID"] != DBNull.Value)
                    challan.EReturnID = Convert.ToInt32(reader["eReturnID"]);

                if (reader["LinkDeductionCount"] != DBNull.Value)
                    challan.LinkDeductionCount = Convert.ToInt32(reader["LinkDeductionCount"]);

                if (reader["IsNillChallan"] != DBNull.Value)
                    challan.IsNillChallan = Convert.ToString(reader["IsNillChallan"]);

                if (reader["IsUpdateChallan"] != DBNull.Value)
                    challan.IsUpdateChallan = Convert.ToInt16(reader["IsUpdateChallan"]);

                challan.ModeOfPayment = (ModeOfPayment)Convert.ToInt16(reader["ModeOfPayment"]);

                challan.BankChallanNumber = Convert.ToString(reader["BankChallanNumber"]);
                challan.LastBankChallanNumber = Convert.ToString(reader["LastBankChallanNumber"]);
                challan.TransferVoucherNumber = Convert.ToString(reader["TransferVoucherNumber"]);
                challan.LastTransferVoucherNumber = Convert.ToString(reader["LastTransferVoucherNumber"]);

                if (reader["BankID"] != DBNull.Value)
                    challan.BankID = Convert.ToInt32(reader["BankID"]);

                if (reader["LastBankID"] != DBNull.Value)
                    challan.LastBankID = Convert.ToInt32(reader["LastBankID"]);

                challan.ChallanPaidDate = Common.ConvertToDateTime(reader["ChallanPaidDate"]);
                // LastChallanPaidDate uses the same helper as the neighbouring dates, so a DBNull
                // here does not throw.
                challan.LastChallanPaidDate = Common.ConvertToDateTime(reader["LastChallanPaidDate"]);

                challan.DateOfDebit = Common.ConvertToDateTime(reader["DateOfDebit"]);

                if (reader["SectionID"] != DBNull.Value)
                    challan.SectionID = Convert.ToInt32(reader["SectionID"]);

                challan.IncomeTax = Convert.ToDouble(reader["IncomeTax"]);
                challan.Surcharge = Convert.ToDouble(reader["Surcharge"]);
                challan.EducationCess = Convert.ToDouble(reader["EducationCess"]);
                challan.Interest = Convert.ToDouble(reader["Interest"]);
                challan.Penalty = Convert.ToDouble(reader["Penalty"]);
                challan.Others = Convert.ToDouble(reader["Others"]);

                // The two total amounts come from the ChallanTotalAmount and
                // LastChallanTotalAmount columns, whose word order differs from the property
                // names.
                challan.TotalChallanAmount = Convert.ToDouble(reader["ChallanTotalAmount"]);
                challan.LastTotalChallanAmount = Convert.ToDouble(reader["LastChallanTotalAmount"]);

                challan.IsCompany = Convert.ToBoolean(reader["IsCompany"]);

                challan.ChequeNumber = Convert.ToString(reader["ChequeNumber"]);
                challan.ChequeDate = Common.ConvertToDateTime(reader["ChequeDate"]);
                challan.ChequeDrawnOn = Convert.ToString(reader["ChequeDrawnOn"]);
                // TransactionReferenceNumber is filled from the column named
                // TransferReferenceNumber.
                challan.TransactionReferenceNumber = Convert.ToString(reader["TransferReferenceNumber"]);
            }

            return challan;
        }

        /// <summary>
        /// Like GetChallansFromReader, this returns null for a null reader and an empty list for a
        /// reader with no rows.
        /// </summary>
        protected virtual List<Deduction> GetDedsCollection(DbDataReader reader)
        {
            List<Deduction> dedCollection = null;

            if (reader != null)
            {
                dedCollection = new List<Deduction>();

                while (reader.Read())
                {
                    dedCollection.Add(GetDedDetailFromReader(reader));
                }
            }

            return dedCollection;
        }

        /// <summary>
        /// Every field goes through the Common helpers, and the upper-case column names must match
        /// the result set exactly as spelled, including HASPARTPAYMNETDETAIL and DEDCHALINKID. Some
        /// properties are read from columns with different names: DeductionSerialNo from SERIALNO,
        /// OriginalPaymentMade from PAYMENTMADE, TaxDeducted from TOTALDEDUCTED and ChallanSrNo
        /// from CHALLANSERIALNO.
        /// </summary>
        protected virtual Deduction GetDedDetailFromReader(DbDataReader reader)
        {          
            return new Deduction
            {
                DeductionSerialNo = Common.ConvertToInt(reader["SERIALNO"]),
                DeductionID = Common.ConvertToInt(reader["DEDUCTIONID"]), 
                Quarter = (Quarter)Common.ConvertToInt(reader["QUARTER"]),
                DeducteeName = Convert.ToString(reader["NAME"]),
                DeducteePAN = Convert.ToString(reader["PAN"]),
                SectionID = Common.ConvertToInt(reader["SECTIONID"]),
                SectionName = Convert.ToString(reader["SECTIONNAME"]),
                OriginalPaymentMade = Common.ConvertToDouble(reader["PAYMENTMADE"]),
                PaymentDate = Common.ConvertToDateTime(reader["PAYMENTDATE"]), 
                IncomeTax = Common.ConvertToDouble(reader["INCOMETAX"]), 
                Surcharge = Common.ConvertToDouble(reader["SURCHARGE"]), 
                EducationCess = Common.ConvertToDouble(reader["EDUCATIONCESS"]), 
                TaxDeducted = Common.ConvertToDouble(reader["TOTALDEDUCTED"]), 
                TaxDeductedRate = Common.ConvertToDouble(reader["TAXRATE"]),
                DeductedDate = Common.ConvertToDateTime(reader["DEDUCTEDDATE"]), 
                HasPartPaymentDetail = Common.ConvertToBoolean(reader["HASPARTPAYMNETDETAIL"]), 
                ChallanSrNo = Common.ConvertToInt(reader["CHALLANSERIALNO"]),
                DedChallanLinkID = Common.ConvertToInt(reader["DEDCHALINKID"])
            };
        }

        /// <summary>
        /// Follows the same null-versus-empty rule as the other list mappers, but each row fills
        /// only the summary fields set by GetChallanGetInfoAcrossFromReader.
        /// </summary>
        protected virtual List<Challan> GetChallanGetInfoAcrossCollection(DbDataReader reader)
        {
            List<Challan> challanCollection = null;

            if (reader != null)
            {
                challanCollection = new List<Challan>();

                while (reader.Read())
                {
                    challanCollection.Add(GetChallanGetInfoAcrossFromReader(reader));
                }
            }

            return challanCollection;
        }

        protected virtual Challan GetChallanGetInfoAcrossFromReader(DbDataReader reader)
        {
            return new Challan
            {
                RowNo = Common.ConvertToInt(reader["RowNo"].ToString()),
                QTR = reader["QTR"].ToString(),
                FY = reader["FY"].ToString(),
                SectionName = reader["SECTIONNAME"].ToString(),
                IncomeTax = Convert.ToDouble(reader["INCOMETAX"].ToString()),
                BankChallanNumber = reader["BankChallanNumber"].ToString(),
                ChallanPaidDate = Convert.ToDateTime(reader["CHALLANPAIDDATE"].ToString())
               
            };
        }
    

        #endregion Methods
    }
}
