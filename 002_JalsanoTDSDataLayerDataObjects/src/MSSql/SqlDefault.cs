/*
 * Saves and loads correction-default records through SQL Server stored procedures. The save opens
 * its own connection and writes a header row first. The id returned by that call keys each
 * receipt, short-deduction, short-payment and late-payment row, and the whole set is committed or
 * rolled back as one transaction before the connection is closed. The load runs one lookup
 * procedure filtered by branch, form and quarter and returns the resulting DataSet.
 */
using System.Data;
using System.Data.SqlClient;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.DataLayer.DataObjects.GenericDAO;

namespace Jalsano.TDS.DataLayer.DataObjects.MSSql
{
    /// <summary>
    /// Declares no fields, so every call builds its own commands and nothing is shared between
    /// calls.
    /// </summary>
    public class SqlDefault : DefaultDAO
    {


        /// <summary>
        /// Stores the header through one procedure, then each receipt, short-deduction,
        /// short-payment and late-payment row through its own procedure, all linked by the returned
        /// default id. All calls run in one transaction, so a failure part way rolls back the
        /// header and earlier rows and rethrows. The method returns true whenever no exception
        /// is thrown, whatever the child calls reported.
        /// </summary>
        public override bool SaveCorrectionDefalut(Defaults defaults)
        {
            int defaultID;
            bool IsDefStatement=false;
            // The method opens this connection itself and closes it in finally, so it must not
            // already be open on entry; SqlConnection.Open throws InvalidOperationException on an
            // open connection.
            SqlConnection con = DB.Connection as SqlConnection;
            con.Open();
            // Every command below sets Transaction to trans, which SqlClient requires for a
            // command that runs on a connection with a pending local transaction.
            SqlTransaction trans = con.BeginTransaction();
            try
            {
            SqlCommand command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_SaveCorrDeFaultDetails",
                Connection = con,
                Transaction = trans
            };
            command.Parameters.Add("@TAN", SqlDbType.VarChar).Value = defaults.TAN;
            command.Parameters.Add("@NAME", SqlDbType.VarChar).Value = defaults.DeductorName;
            command.Parameters.Add("@CATEGORY", SqlDbType.VarChar).Value = defaults.DeductorCategory;
            command.Parameters.Add("@RECEIPTNO", SqlDbType.VarChar).Value = defaults.ReceiptNo;
            command.Parameters.Add("@QUARTER", SqlDbType.VarChar).Value = defaults.Quarter;
            command.Parameters.Add("@FORMID", SqlDbType.VarChar).Value = defaults.FormNo;
            command.Parameters.Add("@SHORTDEDUCTIONSCOUNT", SqlDbType.Int).Value = defaults.ShortDeductionCount;
            command.Parameters.Add("@SHORTPAYMENTCOUNT", SqlDbType.Int).Value = defaults.ShortPaymentCount;
            command.Parameters.Add("@LATEPAYMENTCOUNT", SqlDbType.Int).Value = defaults.LatePaymentCount;
            command.Parameters.Add("@AMOUNT", SqlDbType.Decimal).Value = defaults.InterestAmount;
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = defaults.BranchID;
            // ExecuteScalar returns the first column of the first row the header procedure
            // selects. That value becomes DEFAULTID for every detail row, so all later inserts
            // depend on this call coming first.
            defaultID = Common.ConvertToInt(command.ExecuteScalar());
            command.Dispose();
            // Each collection is enumerated directly: an empty one simply skips its procedure,
            // while a null one throws NullReferenceException, which the catch turns into a
            // rollback.
            foreach (CorrectionReceiptDetails objCorrReciptDetails in defaults.CorrReciptDetails)
            {
                command.Parameters.Clear();
                command = new SqlCommand
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_SaveCorrDefaultStatement",
                    Connection = con,
                    Transaction = trans
                };
                command.Parameters.Add("@DEFAULTID", SqlDbType.Int).Value = defaultID;
                command.Parameters.Add("@SNO", SqlDbType.Int).Value = objCorrReciptDetails.Sno;
                command.Parameters.Add("@PRNNO", SqlDbType.VarChar).Value = objCorrReciptDetails.ReceiptNo;
                // A date outside the SmallDateTime range makes the call throw, which rolls back
                // the header and every row saved before it.
                command.Parameters.Add("@PRNDATE", SqlDbType.SmallDateTime).Value = objCorrReciptDetails.ReceiptDate;
                // The affected-row count is reduced to a flag, and each later detail call
                // overwrites it.
                IsDefStatement = Common.ConvertToInt(command.ExecuteNonQuery()) > 0;

            }
            // Short-deduction rows are written after all receipt rows and before the short-payment
            // rows; each carries the header id and its own serial number.
            foreach (ShortDeductionDetail objShortDed in defaults.ShortDedutionDetails)
            {
                command.Parameters.Clear();
                command = new SqlCommand
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_SAVESHORTDEDS",
                    Connection = con,
                    Transaction = trans
                };
                command.Parameters.Add("@DEFAULTID", SqlDbType.Int).Value = defaultID;
                command.Parameters.Add("@SNO", SqlDbType.Int).Value = objShortDed.SerialNo;
                command.Parameters.Add("@CHALLANRECNO", SqlDbType.Int).Value = objShortDed.ChallanRecordNo;
                command.Parameters.Add("@DEPOSITDATE", SqlDbType.SmallDateTime).Value = objShortDed.DepositDate;
                command.Parameters.Add("@DEDUCTEESNO", SqlDbType.Int).Value = objShortDed.DeducteeSerialno;
                command.Parameters.Add("@DEEDUCTEEPAN", SqlDbType.VarChar).Value = objShortDed.PAN;
                command.Parameters.Add("@DEDUCTEENAME", SqlDbType.VarChar).Value = objShortDed.Name;
                command.Parameters.Add("@CATEGORY", SqlDbType.VarChar).Value = objShortDed.Category;
                command.Parameters.Add("@SECTION", SqlDbType.VarChar).Value = objShortDed.SectionCode;
                command.Parameters.Add("@REMARKS", SqlDbType.VarChar).Value = objShortDed.Remarks;
                command.Parameters.Add("@TAXRATEFLAG", SqlDbType.VarChar).Value = objShortDed.TaxRateFlag;
                command.Parameters.Add("@TAXRATE", SqlDbType.Decimal).Value = objShortDed.TaxRate;
                command.Parameters.Add("@PAYMENTDATE", SqlDbType.SmallDateTime).Value = objShortDed.PaymentDate;
                command.Parameters.Add("@AMOUTPAID", SqlDbType.Decimal).Value = objShortDed.AmountPaid;
                command.Parameters.Add("@AMOUNTDEDUCTIBLE", SqlDbType.Decimal).Value = objShortDed.AmountDeductible;
                command.Parameters.Add("@AMOUNTDEDUCTED", SqlDbType.Decimal).Value = objShortDed.AmountDeducted;
                command.Parameters.Add("@SHORTDEDUCTIONAMOUNT", SqlDbType.Decimal).Value = objShortDed.ShortDeductionAmount;
                command.Parameters.Add("@SHORTDEDUCTIONINTERST", SqlDbType.Decimal).Value = objShortDed.ShortDeductionInterest;
                command.Parameters.Add("@DEDUCTIONDATE", SqlDbType.SmallDateTime).Value = objShortDed.DeductionDate;
                command.Parameters.Add("@CHALLANNO", SqlDbType.Int).Value = objShortDed.ChallanNo;
                command.Parameters.Add("@CORRTYPE", SqlDbType.Int).Value = objShortDed.CorrectionType;
                command.Parameters.Add("@REASON", SqlDbType.VarChar).Value = objShortDed.Reason;
                IsDefStatement = Common.ConvertToInt(command.ExecuteNonQuery()) > 0;
            }
            foreach (ShortPaymentDetail objShortPayDed in defaults.ShortPaymentDetails)
            {
                command.Parameters.Clear();
                command = new SqlCommand
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_SaveCorrShortPayments",
                    Connection = con,
                    Transaction = trans
                };
                command.Parameters.Add("@DEFAULTID", SqlDbType.Int).Value = defaultID;
                command.Parameters.Add("@SNO", SqlDbType.Int).Value = objShortPayDed.SerialNo;
                command.Parameters.Add("@CHALLANRECNO", SqlDbType.Int).Value = objShortPayDed.ChallanRecordNo;
                command.Parameters.Add("@CHALLANVOUNO", SqlDbType.Int).Value = objShortPayDed.ChallanVoucherNo;
                command.Parameters.Add("@BSRCODE", SqlDbType.Int).Value = objShortPayDed.BsrCode;
                // This date is sent as DateTime, while the other detail dates go as SmallDateTime,
                // so it accepts a wider range of values.
                command.Parameters.Add("@DEPOSITDATE", SqlDbType.DateTime).Value = objShortPayDed.ChallanDate;
                command.Parameters.Add("@SECTIONCODE", SqlDbType.VarChar).Value = objShortPayDed.Section;
                command.Parameters.Add("@CHALLANAMT", SqlDbType.Decimal).Value = objShortPayDed.ChallanAmount;
                command.Parameters.Add("@TDSMAPPED", SqlDbType.Decimal).Value = objShortPayDed.TDSMapped;
                command.Parameters.Add("@TDSDEPOSITED", SqlDbType.Decimal).Value = objShortPayDed.TDSDeposited;
                command.Parameters.Add("@SHORTPAYMNETAMT", SqlDbType.Decimal).Value = objShortPayDed.ShortPaymentAmount;
                command.Parameters.Add("@SHORTPAYINTAMT", SqlDbType.Decimal).Value = objShortPayDed.ShortPaymentInterest;
                command.Parameters.Add("@CHALLANNO", SqlDbType.Int).Value = objShortPayDed.ChallanNo;
                command.Parameters.Add("@CORRTYPE", SqlDbType.VarChar).Value = objShortPayDed.CorrectionType;
                command.Parameters.Add("@REASON", SqlDbType.VarChar).Value = objShortPayDed.Reason;
                IsDefStatement = Common.ConvertToInt(command.ExecuteNonQuery()) > 0;
            }
            // Late-payment rows are written last, so a failure here also undoes all three earlier
            // groups.
            foreach (LatePaymentDetail objLatePayInterest in defaults.LatePaymentDetails)
            {
                command.Parameters.Clear();
                command = new SqlCommand
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandText = "USP_TDS_SAVECORRDEFLATEPAYMENTS",
                    Connection = con,
                    Transaction = trans
                };
                command.Parameters.Add("@DEFAULTID", SqlDbType.Int).Value = defaultID;
                command.Parameters.Add("@SNO", SqlDbType.Int).Value = objLatePayInterest.SerialNo;
                command.Parameters.Add("@CHALLANRECNO", SqlDbType.Int).Value = objLatePayInterest.ChallanRecordNo;
                command.Parameters.Add("@DEDUCTEESNO", SqlDbType.Int).Value = objLatePayInterest.DeducteeSerialNo;
                command.Parameters.Add("@PAN", SqlDbType.VarChar).Value = objLatePayInterest.DeducteePAN;
                command.Parameters.Add("@NAME", SqlDbType.VarChar).Value = objLatePayInterest.DeducteeName;
                command.Parameters.Add("@PAYMENTDATE", SqlDbType.SmallDateTime).Value = objLatePayInterest.PaymentDate;
                command.Parameters.Add("@BOOKCASHFLAG", SqlDbType.VarChar).Value = objLatePayInterest.BookCashFlag;
                command.Parameters.Add("@TAXDEPOSITED", SqlDbType.Decimal).Value = objLatePayInterest.TaxDeopsited;
                command.Parameters.Add("@DEDUCTIONDATE", SqlDbType.SmallDateTime).Value = objLatePayInterest.DeductionDate;
                command.Parameters.Add("@DEPOSITDATE", SqlDbType.SmallDateTime).Value = objLatePayInterest.DepositDate;
                command.Parameters.Add("@DUEDATE", SqlDbType.SmallDateTime).Value = objLatePayInterest.DueDate;
                command.Parameters.Add("@MONTHSOFDEFAULT", SqlDbType.Int).Value = objLatePayInterest.MonthofDefault;
                command.Parameters.Add("@LATEPAYMENTINTERESTA", SqlDbType.Decimal).Value = objLatePayInterest.LatePaymentIntersetA;
                command.Parameters.Add("@LATEPAYMENTINTERESTC", SqlDbType.Decimal).Value = objLatePayInterest.LatePaymentIntersetC;
                command.Parameters.Add("@CHALLANNO", SqlDbType.Int).Value = objLatePayInterest.ChallanNo;
                command.Parameters.Add("@CORRECTIONTYPE", SqlDbType.Int).Value = objLatePayInterest.CorrectionType;
                command.Parameters.Add("@REASON", SqlDbType.VarChar).Value = objLatePayInterest.Reason;
                IsDefStatement = Common.ConvertToInt(command.ExecuteNonQuery()) > 0;
            }
            // The commit runs only after all four groups succeed. For example, if the second
            // short-payment row fails, the header, every receipt and short-deduction row and the
            // first short-payment row are all rolled back.
            trans.Commit();
            return true;
            }
            catch
            {
                trans.Rollback();
                // The bare throw rethrows the original exception with its stack trace once the
                // rollback has run.
                throw;
            }
            finally
            {
                // Runs on both the commit and the rollback paths, so the connection is closed
                // whether the method returns or throws.
                con.Close();
            }
        }

        /// <summary>
        /// The command is given no connection or transaction of its own before it is passed to
        /// DB.GetDataSet.
        /// </summary>
        public override DataSet LoadDefaults(int branchID, int formID, int quarter)
        {
            SqlCommand command = new SqlCommand
            {
                CommandType = CommandType.StoredProcedure,
                CommandText = "USP_TDS_GetCorrDefaultDetails"
            };
            // All three filters are sent as Int, although the save path sends quarter and form as
            // VarChar in the header.
            command.Parameters.Add("@BRANCHID", SqlDbType.Int).Value = branchID;
            command.Parameters.Add("@FORMID", SqlDbType.Int).Value = formID;
            command.Parameters.Add("@QUARTER", SqlDbType.Int).Value = quarter;

            var ds = DB.GetDataSet(command);
            return ds;
        }
    }
}
