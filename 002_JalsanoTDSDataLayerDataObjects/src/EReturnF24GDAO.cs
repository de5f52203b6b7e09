using System;
using System.Collections.Generic;
using Jalsano.TDS.DataLayer.DataObjects;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturnF24G;
using Jalsano.Framework;
using System.Data.Common;
using Jalsano.TDS.BusinessObjects.EReturn;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    public abstract class EReturnF24GDAO
    {
        /// <summary>
        /// The shown implementation returns one eReturnDDOTDF24G per row of the month's DDO
        /// transaction details for the branch and financial year. It returns null rather than a
        /// list when no reader is obtained.
        /// </summary>
        public abstract List<eReturnDDOTDF24G> fn_GetForm24GDDODedcutorDetails(int month, int branchID, int FinancialYear);

        public abstract eReturnBatchHeaderF24G GetEReturnBatchHeaderF24G(int branchID, int MonthID, int financialYear);

        /// <summary>
        /// Takes no financial year, unlike the other three queries, so an implementation can only
        /// narrow by branch and month.
        /// </summary>
        public abstract bool IsEReturnGenerated(int branchID, int monthID);

        public abstract EReturnTotDeductedRemittedAmtF24G GeteReturnTotDeductdRemitdAmtCount(int branchId, int MonthId, int financialYear);

        /// <summary>
        /// Maps only the row the reader is currently on, so the caller must already have called
        /// Read and got true, as GetDeductorsFromDataReader does in its loop.
        /// </summary>
        protected eReturnDDOTDF24G GetDeductorFromReader(DbDataReader reader)
        {
            eReturnDDOTDF24G oDeductor = null;
            oDeductor = new eReturnDDOTDF24G();

            oDeductor.BranchId = Common.ConvertToInt(reader["BRANCHID"].ToString());
            oDeductor.MonthId = Common.ConvertToInt(reader["MONTHID"].ToString());
            oDeductor.DeductorId = Common.ConvertToInt(reader["DEDUCTORID"].ToString());
            oDeductor.Form24GId = Common.ConvertToInt(reader["FORM24GID"].ToString());
            oDeductor.TAN = reader["TAN"].ToString();
            oDeductor.DeductorName = reader["DEDUCTORNAME"].ToString();
            oDeductor.FormId = Common.ConvertToShort(reader["FORMID"].ToString());
            // This first conversion of TOTALDEDUCTED and TOTALREMITTED still runs and must succeed
            // on the column text. The two assignments at the end of the method then overwrite both
            // values.
            oDeductor.TotalDeducted = Common.ConvertToInt(reader["TOTALDEDUCTED"].ToString());
            oDeductor.TotalRemitted =Convert.ToDouble( reader["TOTALREMITTED"].ToString());


            // Convert.ToString turns a DBNull column into an empty string, so NULL address parts,
            // pin code, DDO fields and email come back as empty text rather than null.
            oDeductor.Address1 = Convert.ToString(reader["ADDRESS1"]);
            oDeductor.Address2 = Convert.ToString(reader["ADDRESS2"]);
            oDeductor.Address3 = Convert.ToString(reader["ADDRESS3"]);
            oDeductor.Address4 = Convert.ToString(reader["ADDRESS4"]);
            oDeductor.Address5 = Convert.ToString(reader["ADDRESS5"]);
            // STATEID has no null fallback: Convert.ToInt32 on DBNull throws InvalidCastException
            // and the whole row fails to map.
            oDeductor.StateID = Convert.ToInt32(reader["STATEID"]);
            oDeductor.PinCode = Convert.ToString(reader["PINCODE"]);
            oDeductor.GovtAddDDOCode = Convert.ToString(reader["GOVTADDDDOCODE"]);
            oDeductor.GovtAddDDORegnNo = Convert.ToString(reader["GOVTADDDDOREGNNO"]);
            oDeductor.EmailAddress = Convert.ToString(reader["EMAILADDRESS"]);

            // These final assignments decide the totals the object ends up with, as Double values
            // with any fractional part kept; for example, a remitted amount of 1250.75 is stored
            // as 1250.75.
            oDeductor.TotalDeducted = Convert.ToDouble(reader["TOTALDEDUCTED"]);
            oDeductor.TotalRemitted = Convert.ToDouble(reader["TOTALREMITTED"]);
            return oDeductor;
        }

        /// <summary>
        /// Returns null only when reader is null. With a non-null reader it always returns a
        /// header, and if no row comes back its fields stay at their defaults and
        /// ResponsiblePersons is a fresh, unfilled object.
        /// </summary>
        protected eReturnBatchHeaderF24G GeteReturnBathchHeaderFromReaderF24G(DbDataReader reader)
        {
            eReturnBatchHeaderF24G eReturnBatchHeader = null;
            if (reader != null)
            {
                eReturnBatchHeader = new eReturnBatchHeaderF24G();
                // One ResponsiblePerson is created before the loop and filled in place from each
                // row, so the header never holds more than one person.
                ResponsiblePerson objRevPerson = new ResponsiblePerson();
                eReturnBatchHeader.ResponsiblePersons = objRevPerson;
                // Every row overwrites the same header, so with several rows the returned header
                // reflects only the last one. The reader is left fully consumed for the caller to
                // close.
                while (reader.Read())
                {
                    eReturnBatchHeader.DeductorID = Convert.ToInt32(reader["DeductorID"]);
                    eReturnBatchHeader.DeductorName = reader["DeductorName"].ToString();
                    eReturnBatchHeader.Address1 = reader["DAddress1"].ToString();
                    eReturnBatchHeader.Address2 = reader["DAddress2"].ToString();
                    eReturnBatchHeader.Address3 = reader["DAddress3"].ToString();
                    eReturnBatchHeader.Address4 = reader["DAddress4"].ToString();
                    eReturnBatchHeader.Address5 = reader["DAddress5"].ToString();
                    eReturnBatchHeader.StateID = Convert.ToInt32(reader["DStateID"]);
                    eReturnBatchHeader.AddressChange = Convert.ToBoolean(reader["DIsAddressChanged"]);
                    eReturnBatchHeader.FinancialYear = Convert.ToInt32(reader["FinancialYear"]);
                    eReturnBatchHeader.TAN = Convert.ToString(reader["DTAN"]);
                    eReturnBatchHeader.PAN = Convert.ToString(reader["DPAN"]);
                    eReturnBatchHeader.PinCode = Convert.ToString(reader["DPinCode"]);
                    eReturnBatchHeader.EmailAddress = Convert.ToString(reader["DEmailAddress"]);
                    eReturnBatchHeader.STDCode = Convert.ToString(reader["DSTDCode"]);
                    eReturnBatchHeader.PhoneNumber = Convert.ToString(reader["DPhoneNumber"]);
                    eReturnBatchHeader.IsResident = Convert.ToBoolean(reader["DIsResident"]);
                    eReturnBatchHeader.IsTDSExisting = Convert.ToBoolean(reader["DIsTDSExisting"]);
                    eReturnBatchHeader.FaxNumber = Convert.ToString(reader["DFaxNumber"]);
                    eReturnBatchHeader.ReturnType = Convert.ToInt16(reader["ReturnType"]);
                    eReturnBatchHeader.IsAOApproved = Convert.ToBoolean(reader["DIsAOApproved"]);
                    eReturnBatchHeader.AOApprovalNumber = Convert.ToString(reader["DAOApprovalNumber"]);
                    eReturnBatchHeader.AODesignation = Convert.ToString(reader["DAODesignation"]);
                    eReturnBatchHeader.StatusID = Convert.ToInt16(reader["StatusID"]);
                    eReturnBatchHeader.NumberOfTransactionsCount = Convert.ToInt32(reader["TRANSACTIONSCOUNT"]);
                    eReturnBatchHeader.TotalAmountOfTaxDeducted = Convert.ToDouble(reader["TOTDEDUCTED"]);
                    // DedutorTypeID and GovtAddStateID fall back to -1 when the column is NULL.
                    // The other numeric and boolean columns in this loop throw on NULL instead.
                    eReturnBatchHeader.DeductorTypeID = Convert.ToInt32(reader["DedutorTypeID"] != DBNull.Value ? reader["DedutorTypeID"] : -1);
                    eReturnBatchHeader.GovtAddStateID = Convert.ToInt32(reader["GovtAddStateID"] != DBNull.Value ? reader["GovtAddStateID"] : -1);
                    eReturnBatchHeader.GovtAddPAOCode = Convert.ToString(reader["GovtAddPAOCode"]);
                    eReturnBatchHeader.GovtAddAIN = Convert.ToString(reader["GOVTADDAIN"]);
                    eReturnBatchHeader.GovtAddPAORegnNo = Convert.ToString(reader["GovtAddPAORegnNo"]);
                    eReturnBatchHeader.GovtAddDDOCode = Convert.ToString(reader["GovtAddDDOCode"]);
                    eReturnBatchHeader.GovtAddDDORegnNo = Convert.ToString(reader["GovtAddDDORegnNo"]);
                    eReturnBatchHeader.DepartmentName = Convert.ToInt32(reader["DepartmentName"]);
                    eReturnBatchHeader.GovtAddMainMinistry = Convert.ToInt32(reader["GovtAddMainMinistry"]);
                    eReturnBatchHeader.GovtAddMinistry = Convert.ToInt32(reader["GovtAddSubMinistry"]);
                    eReturnBatchHeader.GovtAddOtherName = Convert.ToString(reader["GovtAddOtherName"]);
                    eReturnBatchHeader.BranchID = Convert.ToInt32(reader["BranchID"]);
                    // This is an unboxing cast, so the column's boxed value must be exactly
                    // Quarter's underlying type. Any other integer width throws
                    // InvalidCastException, and so does DBNull.
                    eReturnBatchHeader.Quarter = (Quarter)reader["Quarter"];


                    // The person's DeductorID is read from the same DeductorID column as the
                    // header's, keeping the two linked.
                    eReturnBatchHeader.ResponsiblePersons.PersonID = Convert.ToInt32(reader["RPID"]);
                    eReturnBatchHeader.ResponsiblePersons.DeductorID = Convert.ToInt32(reader["DeductorID"]);
                    eReturnBatchHeader.ResponsiblePersons.PersonName = Convert.ToString(reader["RPName"]);
                    eReturnBatchHeader.ResponsiblePersons.Address1 = Convert.ToString(reader["RpAddress1"]);
                    eReturnBatchHeader.ResponsiblePersons.Address2 = Convert.ToString(reader["RPAddress2"]);
                    eReturnBatchHeader.ResponsiblePersons.Address3 = Convert.ToString(reader["RPAddress3"]);
                    eReturnBatchHeader.ResponsiblePersons.Address4 = Convert.ToString(reader["RPAddress4"]);
                    eReturnBatchHeader.ResponsiblePersons.Address5 = Convert.ToString(reader["RPAddress5"]);
                    eReturnBatchHeader.ResponsiblePersons.PinCode = Convert.ToString(reader["RPPinCode"]);
                    eReturnBatchHeader.ResponsiblePersons.StateID = Convert.ToInt32(reader["RPStateID"]);
                    eReturnBatchHeader.ResponsiblePersons.STDCode = Convert.ToString(reader["RPStdCode"]);
                    eReturnBatchHeader.ResponsiblePersons.PhoneNumber = Convert.ToString(reader["RPPhoneNumber"]);
                    eReturnBatchHeader.ResponsiblePersons.Designation = Convert.ToString(reader["RPDesignation"]);
                    eReturnBatchHeader.ResponsiblePersons.EmailAddress = Convert.ToString(reader["RPEmailAddress"]);
                    eReturnBatchHeader.ResponsiblePersons.MobileNumber = Convert.ToString(reader["RPMobileNumber"]);
                    eReturnBatchHeader.ResponsiblePersons.FaxNumber = Convert.ToString(reader["RPFaxNumber"]);
                    eReturnBatchHeader.ResponsiblePersons.Gender = Convert.ToString(reader["RPGender"]);
                    eReturnBatchHeader.ResponsiblePersons.FatherName = Convert.ToString(reader["RPFatherName"]);

                    // Each of forms 24Q, 26Q, 27Q and 27EQ gets its own transaction count, total
                    // deducted or collected, and total remitted, read from columns prefixed F24Q,
                    // F26Q, F27Q and F27EQ.
                    eReturnBatchHeader.Form24QDDOTransactionsCount = Convert.ToInt32(reader["F24QCOUNT"]);
                    eReturnBatchHeader.TotTaxDeductdOrCollectdAmtForm24Q = Convert.ToDouble(reader["F24QTOTDED"]);
                    eReturnBatchHeader.TotTaxRemittedAmtForm24Q = Convert.ToDouble(reader["F24QTOTREM"]);

                    eReturnBatchHeader.Form26QDDOTransactionsCount = Convert.ToInt32(reader["F26QCOUNT"]);
                    eReturnBatchHeader.TotTaxDeductdOrCollectdAmtForm26Q = Convert.ToDouble(reader["F26QTOTDED"]);
                    eReturnBatchHeader.TotTaxRemittedAmtForm26Q = Convert.ToDouble(reader["F26QTOTREM"]);

                    eReturnBatchHeader.Form27QDDOTransactionsCount = Convert.ToInt32(reader["F27QCOUNT"]);
                    eReturnBatchHeader.TotTaxDeductdOrCollectdAmtForm27Q = Convert.ToDouble(reader["F27QTOTDED"]);
                    eReturnBatchHeader.TotTaxRemittedAmtForm27Q = Convert.ToDouble(reader["F27QTOTREM"]);

                    eReturnBatchHeader.Form27EQDDOTransactionsCount = Convert.ToInt32(reader["F27EQCOUNT"]);
                    eReturnBatchHeader.TotTaxDeductdOrCollectdAmtForm27EQ = Convert.ToDouble(reader["F27EQTOTDED"]);
                    eReturnBatchHeader.TotTaxRemittedAmtForm27EQ = Convert.ToDouble(reader["F27EQTOTREM"]);
                    // DDOCOUNT is kept as text through Convert.ToString, unlike the integer
                    // DDOADD, DDOUPDATE and DDODELETE counts that follow.
                    eReturnBatchHeader.CountOfDistinctDDOTAN = Convert.ToString(reader["DDOCOUNT"]);
                    eReturnBatchHeader.TotalAmountOfTaxRemitted = Convert.ToDouble(reader["TOTREM"]);
                    eReturnBatchHeader.CountOfDDORecordsAdded = Convert.ToInt32(reader["DDOADD"]);
                    eReturnBatchHeader.CountOfDDORecordsUpdated = Convert.ToInt32(reader["DDOUPDATE"]);
                    eReturnBatchHeader.CountOfDDORecoredDeleted = Convert.ToInt32(reader["DDODELETE"]);
                }
            }
            return eReturnBatchHeader;
        }

        /// <summary>
        /// Works like the header mapper: it returns null for a null reader. Otherwise it overwrites
        /// one object from each row, so the last row's four totals and counts win, and none are set
        /// from the reader if no row comes back.
        /// </summary>
        protected EReturnTotDeductedRemittedAmtF24G GetTotalDeductedRemittedAmountCountFrmReader(DbDataReader reader)
        {
            EReturnTotDeductedRemittedAmtF24G eReturnTotDedRemAmt = null;
            if (reader != null)
            {
                eReturnTotDedRemAmt = new EReturnTotDeductedRemittedAmtF24G();
                while (reader.Read())
                {
                    eReturnTotDedRemAmt.TotaldeductedAmt = Convert.ToDouble(reader["TOTDEDUCTED"]);
                    eReturnTotDedRemAmt.TotalRemittedAmt = Convert.ToDouble(reader["TOTREM"]);
                    eReturnTotDedRemAmt.TotaldeductedCount = Convert.ToInt32(reader["TOTDEDUCTEDCOUNT"]);
                    eReturnTotDedRemAmt.TotalRemittedCount = Convert.ToInt32(reader["TOTREMTDAMTCOUNT"]);
                }
            }
            return eReturnTotDedRemAmt;
        }

        /// <summary>
        /// Column-for-column copy of GetDeductorFromReader, including the final
        /// conversion of the two totals.
        /// </summary>
        protected eReturnDDOTDF24G GetCorrDDOTransactionDetails(DbDataReader reader)
        {
            // Like GetDeductorFromReader, this reads only the current row, so the caller must
            // position the reader with Read first.
            eReturnDDOTDF24G oDeductor = null;
            oDeductor = new eReturnDDOTDF24G();

            oDeductor.BranchId = Common.ConvertToInt(reader["BRANCHID"].ToString());
            oDeductor.MonthId = Common.ConvertToInt(reader["MONTHID"].ToString());
            oDeductor.DeductorId = Common.ConvertToInt(reader["DEDUCTORID"].ToString());
            oDeductor.Form24GId = Common.ConvertToInt(reader["FORM24GID"].ToString());
            oDeductor.TAN = reader["TAN"].ToString();
            oDeductor.DeductorName = reader["DEDUCTORNAME"].ToString();
            oDeductor.FormId = Common.ConvertToShort(reader["FORMID"].ToString());
            // This integer conversion must still succeed on the TOTALDEDUCTED text, even though
            // the Double assignment near the end replaces its value.
            oDeductor.TotalDeducted = Common.ConvertToInt(reader["TOTALDEDUCTED"].ToString());
            oDeductor.TotalRemitted = Convert.ToDouble(reader["TOTALREMITTED"].ToString());


            oDeductor.Address1 = Convert.ToString(reader["ADDRESS1"]);
            oDeductor.Address2 = Convert.ToString(reader["ADDRESS2"]);
            oDeductor.Address3 = Convert.ToString(reader["ADDRESS3"]);
            oDeductor.Address4 = Convert.ToString(reader["ADDRESS4"]);
            oDeductor.Address5 = Convert.ToString(reader["ADDRESS5"]);
            oDeductor.StateID = Convert.ToInt32(reader["STATEID"]);
            oDeductor.PinCode = Convert.ToString(reader["PINCODE"]);
            oDeductor.GovtAddDDOCode = Convert.ToString(reader["GOVTADDDDOCODE"]);
            oDeductor.GovtAddDDORegnNo = Convert.ToString(reader["GOVTADDDDOREGNNO"]);
            oDeductor.EmailAddress = Convert.ToString(reader["EMAILADDRESS"]);

            // Both totals are converted to Double, keeping any fractional part and sign.
            oDeductor.TotalDeducted = Convert.ToDouble(reader["TOTALDEDUCTED"]);
            oDeductor.TotalRemitted = Convert.ToDouble(reader["TOTALREMITTED"]);
            return oDeductor;
        }
    }
}
