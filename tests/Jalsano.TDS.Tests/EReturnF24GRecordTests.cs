/*
 * Checks the caret-separated lines that the Form 24G record types build: the file header, the
 * batch header in its regular, modify, cancel and C1 correction forms, and the DDO transaction
 * detail in regular and correction forms. Each test fills one record and renders it. It then
 * either compares the whole line or splits it on '^' and compares chosen columns by index, so
 * column 0 is the empty text before the leading caret.
 */
using System;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using Jalsano.TDS.BusinessObjects.EReturnF24G;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>Form 24G (government accounts office) statement lines: FH, BH and TD records.</summary>
    public class EReturnF24GRecordTests
    {
        [Fact]
        public void FileHeaderLine()
        {
            // Only these properties are set, yet the expected line has "D" in its sixth column, so
            // the header writes that value itself; every other unset field comes out empty.
            var fh = new eReturnFileHeaderF24G { Filetype = "24G", FileCreatedDate = "15072014", TypeOfStatement = "R", AINno = "AIN1234", BatchCount = 1, FUVVersion = "1.2" };

            Assert.Equal("^FH^24G^15072014^R^D^AIN1234^1^^1.2^^^^^", fh.ToString());
        }

        /// <summary>
        /// Each call returns a fresh copy of this baseline, so a test that edits a few properties
        /// cannot affect another test.
        /// </summary>
        static eReturnBatchHeaderF24G Batch() => new eReturnBatchHeaderF24G
        {
            BatchNumber = 1, GovtAddAIN = "AIN1234", DeductorName = "PAO MUMBAI", Address1 = "1 MG ROAD", StateID = 19, PinCode = "400001",
            STDCode = "022", PhoneNumber = "22334455", EmailAddress = "pao@gov.in", FinancialYear = 2014, DeductorTypeID = 6, StatusID = 1,
            NumberOfTransactionsCount = 2, TotalAmountOfTaxDeducted = 1545, MonthOfTransferVoucher = "7", GovtAddStateID = 19,
            GovtAddMainMinistry = 1, GovtAddMinistry = 99, GovtAddOtherName = "OTHER", Form24QDDOTransactionsCount = 1,
            TotTaxDeductdOrCollectdAmtForm24Q = 1000, TotTaxRemittedAmtForm24Q = 1000, Form26QDDOTransactionsCount = 1,
            TotTaxDeductdOrCollectdAmtForm26Q = 545, TotTaxRemittedAmtForm26Q = 545, PAORegistrationNumber = "PR1", CountOfDistinctDDOTAN = "2",
            TotalAmountOfTaxRemitted = 1545, CountOfDDORecordsAdded = 2,
            ResponsiblePersons = new ResponsiblePerson
            {
                PersonName = "R SHAH", Designation = "PAO", Address1 = "2 HILL RD", StateID = 19, PinCode = "400002", STDCode = "022",
                PhoneNumber = "22334466", EmailAddress = "rs@gov.in", MobileNumber = "9820000000"
            }
        };

        [Fact]
        public void BatchHeaderRegularLine()
        {
            // Worked numbers: DeductorTypeID 6 renders as "S", month "7" is padded to "07", and
            // 1545 gets two decimals; columns the batch never sets come out as 0 or 0.00 rather
            // than empty.
            Assert.Equal("^BH^1^^AIN1234^^PAO MUMBAI^1 MG ROAD^^^^^19^400001^022^22334455^pao@gov.in^R SHAH^PAO^2014^^S^^^^^^2^1545.00^^^^^07^" +
                         "2 HILL RD^^^^^19^400002^022^22334466^rs@gov.in^9820000000^^19^1^99^OTHER^1^1000.00^1000.00^1^545.00^545.00^0^0.00^0.00^" +
                         "0^0.00^0.00^PR1^2^1545.00^2^0^0^^", Batch().RegularString());
        }

        [Fact]
        public void BatchHeaderCodesFollowDeductorTypeMinistryAndMonth()
        {
            var bh = Batch();
            bh.DeductorTypeID = 3;
            bh.GovtAddMainMinistry = -1;
            bh.GovtAddMinistry = 12;
            bh.LastFinancialYear = 2013;
            bh.MonthOfTransferVoucher = "11";

            // Expected here: LastFinancialYear 2013 at column 20 and DeductorTypeID 3 as "A" at
            // 21. The two-digit month "11" stays unpadded at 33. With main ministry -1, all of
            // columns 46 to 49 are empty, including the state the baseline shows at 46.
            string[] f = bh.RegularString().Split('^');

            Assert.Equal(70, f.Length);
            Assert.Equal("2013,A,11,,,,", string.Join(",", f[20], f[21], f[33], f[46], f[47], f[48], f[49]));
        }

        [Fact]
        public void BatchHeaderModifyAndCancelCorrections()
        {
            var bh = Batch();
            bh.StatusID = 2;
            bh.StateID = -1;
            bh.GovtAddMinistry = -1;
            bh.ReceiptNo = "RCPT1";

            string[] modify = bh.CorrectionString_Modify().Split('^');
            Assert.Equal(70, modify.Length);
            // Modify takes A/S from StatusID, writes "1" for filler 1, the month unpadded and -1 codes empty.
            Assert.Equal(",S,1,7,19,1,,PR1,RCPT1", string.Join(",", modify[12], modify[21], modify[23], modify[33], modify[46], modify[47], modify[48], modify[62], modify[68]));

            // Unlike the modify line, the cancel line writes -1 as it stands in the state and
            // ministry columns. It keeps name, pincode and year, leaves the address lines empty,
            // and writes the count and amount at 27 and 28 as 0 and 0.00.
            string[] cancel = bh.CorrectionString_Cancel().Split('^');
            Assert.Equal(70, cancel.Length);
            Assert.Equal("PAO MUMBAI,-1,400001,,,,,,2014,S,0,0.00,7",
                         string.Join(",", cancel[6], cancel[12], cancel[13], cancel[14], cancel[15], cancel[16], cancel[17], cancel[18], cancel[19], cancel[21], cancel[27], cancel[28], cancel[33]));
            Assert.Equal(",,,,,,,,,,,,19,1,-1,,0,0.00,0.00,0,0.00,0.00,0,0.00,0.00,0,0.00,0.00,,0,0.00,0,0,0,RCPT1,", string.Join(",", cancel, 34, 36));
        }

        [Fact]
        public void BatchHeaderCorrectionYearLabelsKeepTwoDigits()
        {
            var bh = Batch();
            bh.DeductorType = "S";
            bh.AssesmentYear = 2009;
            bh.FinancialYear = 2008;

            // Worked example: assessment year 2009 and financial year 2008 become 200910 and
            // 200809, each the year followed by the next year's last two digits, with the leading
            // zero of 09 kept.
            string[] f = bh.CorrectionString(CorrectionType.C1).Split('^');

            Assert.Equal("200910,200809", f[15] + "," + f[16]);
        }

        /// <summary>
        /// RevisionMode is the only input that varies: "A" for the regular line, and "2", "4" and
        /// "5" for correction lines, which the tests expect as U, D and N.
        /// </summary>
        static eReturnDDOTDF24G Ddo(string mode) => new eReturnDDOTDF24G
        {
            RevisionMode = mode, TDSerialNo = 1, TAN = "MUMD12345E", DeductorName = "DDO ONE", Address1 = "3 FORT RD", StateID = 19,
            PinCode = "400003", TotalTdsTcsAmtDeducted = 1000, GovtAddDDORegnNo = "DR1", GovtAddDDOCode = "DDO1", EmailAddress = "ddo@gov.in",
            TotalTdsTcsAmtRemitted = 1000, FormType = "24Q", Filler6 = "F6", Filler8 = "250", Filler11 = "12.5", Filler14 = "X"
        };

        [Fact]
        public void DdoTransactionDetailLine()
        {
            var td = Ddo("A");
            td.Filler6 = null;

            Assert.Equal("^TD^1^A^1^^MUMD12345E^DDO ONE^3 FORT RD^^^^^19^400003^1000.00^^DR1^DDO1^ddo@gov.in^1000.00^24Q^^^^^^^^^X^X^", td.RegularDDOTDString());
        }

        [Fact]
        public void DdoCorrectionUpdateDeleteAndNew()
        {
            var update = Ddo("2");
            update.DDOSerialNo = 3;
            // The update form adds Filler6 at 5 and DDOSerialNo 3 after the form type, and writes
            // Filler8 and Filler11 with two decimals (250 gives 250.00, 12.5 gives 12.50).
            Assert.Equal("^TD^1^U^1^F6^MUMD12345E^DDO ONE^3 FORT RD^^^^^19^400003^1000.00^^DR1^DDO1^ddo@gov.in^1000.00^24Q^^3^250.00^^^12.50^^^X^X^",
                         update.CorrectionDDOString());
            // Delete keeps serial, mode, TAN, remitted amount and form type, and forces the
            // deducted amount to 0.00. Both delete and new end with eleven empty columns after the
            // form type.
            Assert.Equal("^TD^1^D^1^^MUMD12345E^^^^^^^^^0.00^^^^^1000.00^24Q" + new string('^', 11), Ddo("4").CorrectionDDOString());
            Assert.Equal("^TD^1^N^1^^MUMD12345E^DDO ONE^3 FORT RD^^^^^19^400003^1000.00^^DR1^DDO1^ddo@gov.in^1000.00^24Q" + new string('^', 11),
                         Ddo("5").CorrectionDDOString());
            // Mode "3" has no correction form, so the builder is expected to throw rather than
            // write a line.
            Assert.Throws<ArgumentOutOfRangeException>(() => Ddo("3").CorrectionDDOString());
        }
    }
}
