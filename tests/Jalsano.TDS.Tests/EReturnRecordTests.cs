/*
 * Checks the caret-separated lines built by the quarterly e-return record types: file header,
 * batch header, challan, deductee, salary detail, section 16 and Chapter VI-A records. Both the
 * regular form and the correction forms chosen by CorrectionType are covered. Most tests build a
 * baseline record through a static helper, change a few properties, split the output on '^' and
 * compare columns by index. Fixed split lengths pin each layout: 70 columns for a batch header, 41
 * for a challan, 48 for a deductee and 51 for salary detail. Salary detail grows by 28 columns for
 * 2018.
 */
using System;
using System.Collections.Generic;
using Jalsano.Framework;
using Jalsano.TDS.BusinessObjects;
using Jalsano.TDS.BusinessObjects.EReturn;
using Xunit;

namespace Jalsano.TDS.Tests
{
    /// <summary>
    /// Quarterly e-return (FVU) lines. Each line starts with "^" (the writer puts the line number in
    /// front), then the record type, then the fields in layout order.
    /// </summary>
    public class EReturnRecordTests
    {
        [Fact]
        public void FileHeaderLine()
        {
            var fh = new eReturnFileHeader
            {
                Filetype = "NS1", UploadType = "R", FileCreatedDate = "15072014", FileNumber = 1, UploaderType = "D",
                TAN = "MUMA12345E", BatchCount = 1, NameOfTDSPreparationTool = "JalsanoTDS", FUVVersion = "5.9", HashValue = "H1"
            };

            Assert.Equal("^FH^NS1^R^15072014^1^D^MUMA12345E^1^JalsanoTDS^^5.9^^^^^^H1", fh.ToString());
            // C1 is expected to equal the regular line, so a correction file header is written the
            // same way as a regular one.
            Assert.Equal(fh.ToString(), fh.C1);
        }

        /// <summary>
        /// The defaults give a 24Q quarter-4 batch for deductor type "S"; tests pass another form
        /// or type to reach the other branches.
        /// </summary>
        static eReturnBatchHeader Batch(FormType form = FormType.Form24, string deductorType = "S") => new eReturnBatchHeader
        {
            BatchNumber = 1, ChallanCount = 2, FormNumber = form, TAN = "MUMA12345E", PAN = "AAACA1234A", AssesmentYear = 2015,
            FinancialYear = 2014, Quarter = Quarter.Quarter4, DeductorName = "ACME LTD", DeductorBranch = "HO", Address1 = "1 MG ROAD",
            StateID = 19, PinCode = "400001", EmailAddress = "tds@acme.in", STDCode = "022", PhoneNumber = "22334455",
            DeductorType = deductorType, TotalChallanAmount = 1555, SalaryCount = 3, TotalSalaryAmount = 125000.456, AOApprovalNumber = "",
            GovtAddStateID = 19, GovtAddPAOCode = "PAO1", GovtAddDDOCode = "DDO1", GovtAddMinistry = 99, GovtAddOtherName = "OTHER MIN",
            GovtAddPAORegnNo = "PR1", GovtAddDDORegnNo = "DR1", AlternateSTDCode = "022", AlternatePhoneNumber = "1111",
            AlternateEmailAddress = "alt@acme.in", GovtAddAIN = "AIN1", GSTIN = "27AAACA1234A1Z5",
            ResponsiblePersons = new ResponsiblePerson
            {
                PersonName = "R SHAH", Designation = "CFO", Address1 = "2 HILL RD", StateID = 19, PinCode = "400002",
                EmailAddress = "rs@acme.in", MobileNumber = "9820000000", STDCode = "022", PhoneNumber = "22334466",
                ResponsiblePersonPAN = "ABCPS1234K", AlternateSTDCode = "033", AlternatePhoneNumber = "2222", AlternateEmailAddress = "ralt@acme.in"
            }
        };

        [Fact]
        public void BatchHeaderRegularLine()
        {
            // Worked numbers: assessment year 2015 and financial year 2014 become 201516 and
            // 201415, and TotalSalaryAmount 125000.456 rounds to 125000.46. The empty
            // AOApprovalNumber gives N at column 51, and the unset address-change flags give N at
            // 30 and 45.
            Assert.Equal("^BH^1^2^24Q^^^^^^^^MUMA12345E^^AAACA1234A^201516^201415^Q4^ACME LTD^HO^1 MG ROAD^^^^^19^400001^tds@acme.in^022^" +
                         "22334455^N^S^R SHAH^CFO^2 HILL RD^^^^^19^400002^rs@acme.in^9820000000^022^22334466^N^1555.00^^3^125000.46^N^N^^19^" +
                         "PAO1^DDO1^^OTHER MIN^ABCPS1234K^PR1^DR1^022^1111^alt@acme.in^033^2222^ralt@acme.in^AIN1^27AAACA1234A1Z5^",
                         Batch().RegularString());
        }

        /// <summary>
        /// For 24Q in quarter 1 the salary count 3 is kept but the salary total is empty, whereas
        /// the quarter-4 baseline carries both. The other forms leave both empty, and 24G also has
        /// no form code.
        /// </summary>
        [Theory]
        [InlineData(FormType.Form24, Quarter.Quarter1, "24Q", "3", "")]
        [InlineData(FormType.Form26, Quarter.Quarter4, "26Q", "", "")]
        [InlineData(FormType.Form27, Quarter.Quarter4, "27Q", "", "")]
        [InlineData(FormType.Form27E, Quarter.Quarter4, "27EQ", "", "")]
        [InlineData(FormType.Form24G, Quarter.Quarter4, "", "", "")]
        public void BatchHeaderWritesFormCodeAndSalaryTotalsOnlyFor24Q(FormType form, Quarter quarter, string code, string count, string amount)
        {
            var bh = Batch(form);
            bh.Quarter = quarter;

            string[] f = bh.RegularString().Split('^');

            Assert.Equal(70, f.Length);
            Assert.Equal(new[] { code, "Q" + (int)quarter, count, amount }, new[] { f[4], f[17], f[48], f[49] });
        }

        [Fact]
        public void BatchHeaderFor2009AndNonGovernmentDeductor()
        {
            var bh = Batch(FormType.Form26, "K");
            bh.FinancialYear = 2009;
            bh.AssesmentYear = 2010;
            bh.Filler1 = "FIL1";
            bh.remarks = "REMARK";
            bh.TDSCircle = "CIRCLE";
            bh.AOApprovalNumber = "AO7";

            string[] f = bh.RegularString().Split('^');

            Assert.Equal(70, f.Length);
            // Worked example: assessment year 2010 and financial year 2009 give 201011 and 200910.
            // Filler1 fills column 13, which the baseline leaves empty.
            Assert.Equal(new[] { "FIL1", "201011", "200910" }, new[] { f[13], f[15], f[16] });
            // For 2009, column 42, which holds the responsible person's mobile number in the 2014
            // line, carries the remarks. TDSCircle goes to 47, and a non-empty approval number
            // gives Y at 51.
            Assert.Equal(new[] { "REMARK", "CIRCLE", "Y" }, new[] { f[42], f[47], f[51] });
            // Government columns stay empty for type K; the other-ministry name follows ministry 99 alone.
            Assert.Equal(",,,,OTHER MIN,ABCPS1234K,,", string.Join(",", f, 53, 8));
            // Alternate contacts and AIN only from financial year 2013.
            Assert.Equal(",,,,,,,27AAACA1234A1Z5,", string.Join(",", f, 61, 9));

            // Financial year 2008 keeps two digits in both labels; no approval number gives N.
            bh.FinancialYear = 2008;
            bh.AssesmentYear = 2009;
            bh.AOApprovalNumber = null;
            f = bh.RegularString().Split('^');
            Assert.Equal(new[] { "200910", "200809", "N" }, new[] { f[15], f[16], f[51] });
        }

        [Fact]
        public void BatchHeaderMarksChangedAddressesWithY()
        {
            var bh = Batch();
            bh.AddressChange = true;
            bh.ResponsiblePersons.AddressChange = true;

            string[] f = bh.RegularString().Split('^');

            Assert.Equal("deductor Y, responsible person Y", $"deductor {f[30]}, responsible person {f[45]}");
        }

        [Fact]
        public void BatchHeaderCorrectionC1CarriesTokensButNoTotals()
        {
            var bh = Batch(FormType.Form27);
            bh.OriginalRRRNo = "O1";
            bh.PreviousRRRNo = "P1";
            bh.Filler2 = "F2";

            string[] f = bh.CorrectionString(CorrectionType.C1).Split('^');

            Assert.Equal(70, f.Length);
            // C1 writes the correction type at 5 and the original and previous RRR numbers at 7
            // and 8. It leaves the challan count at 3 empty but still writes form code, TAN and
            // PAN.
            Assert.Equal(",BH,1,,27Q,C1,,O1,P1,,,,MUMA12345E,,AAACA1234A", string.Join(",", f, 0, 15));
            Assert.Equal(",,,,N,", string.Join(",", f, 46, 6));
            // The challan total at 46 and the salary columns stay empty. Filler2 lands at 58,
            // where the regular line has the responsible person's PAN.
            Assert.Equal("F2", f[58]);
        }

        /// <summary>
        /// Only indicator "1" brings back PAN and branch; "0" and empty both leave them out. The
        /// name, the challan count 2 and the total 1555.00 are written every time, and the
        /// indicator is echoed at column 6.
        /// </summary>
        [Theory]
        [InlineData("1", "AAACA1234A", "HO")]
        [InlineData("0", "", "")]
        [InlineData("", "", "")]
        public void BatchHeaderCorrectionC2WritesDeductorDetailsOnlyWhenIndicatorIs1(string indicator, string pan, string branch)
        {
            var bh = Batch();
            bh.BatchUpdationIndicator = indicator;

            string[] f = bh.CorrectionString(CorrectionType.C2).Split('^');

            Assert.Equal(70, f.Length);
            Assert.Equal(new[] { "2", "24Q", "C2", indicator, pan, "ACME LTD", branch, "1555.00" },
                         new[] { f[3], f[4], f[5], f[6], f[14], f[18], f[19], f[46] });
        }

        /// <summary>
        /// The components sum to the default total, 1500 + 45 + 10 + 5 + 2 = 1562; passing total 0
        /// gives the nil case.
        /// </summary>
        static eReturnChallan Challan(ModeOfPayment mode, double total = 1562) => new eReturnChallan
        {
            BatchNumber = 1, EReturnID = 3, DeducteeCount = 2, ModeOfPayment = mode, BankChallanNumber = "00042",
            LastBankChallanNumber = "00041", TransferVoucherNumber = "TV9", TVReceiptNo = "RCPT9", BankBSRCode = "0510032",
            LastBankBSRCode = "0510031", ChallanPaidDate = new DateTime(2014, 6, 7), LastChallanPaidDate = new DateTime(2014, 6, 6),
            SectionName = "194C", IncomeTax = 1500, EducationCess = 45, Interest = 10, Others = 5, Penalty = 2, TotalChallanAmount = total,
            LastTotalChallanAmount = 1500, ChallanDeducteeTaxDeductedAmount = 1545, ChallanDeducteeIncomeTaxAmount = 1500,
            ChallanDeducteeCessAmount = 45, ChequeNumber = "123456", MinorHead = 200, FinancialYear = 2014
        };

        [Fact]
        public void ChallanRegularLine()
        {
            // Worked numbers: Others 5 and Penalty 2 are written together as 7.00, and paid date 7
            // June 2014 becomes 07062014. For 2014 the section column 20 is empty, while minor
            // head 200 appears at 39.
            Assert.Equal("^CD^1^3^2^N^^^^^^00042^^^^0510032^^07062014^^^^1500.00^0.00^45.00^10.00^7.00^1562.00^^1545.00^1500.00^0.00^" +
                         "45.00^1545.00^10.00^7.00^123456^N^^0.00^200^", Challan(ModeOfPayment.Cheque).RegularString(2014));
        }

        [Theory]
        // mode, total, year -> nil, bank challan no, voucher no, BSR/receipt, section, cheque no, book entry, fee, minor head
        [InlineData(ModeOfPayment.TransferVoucher, 1562.0, 2012, "N", "", "TV9", "RCPT9", "194C", "", "Y", "0.00", "")]
        [InlineData(ModeOfPayment.Cash, 1562.0, 2012, "N", "00042", "", "0510032", "194C", "0", "N", "0.00", "")]
        [InlineData(ModeOfPayment.Cash, 0.0, 2011, "Y", "00042", "", "0510032", "194C", "", "", "", "")]
        [InlineData(ModeOfPayment.TransferVoucher, 1562.0, 2014, "N", "", "TV9", "RCPT9", "", "", "Y", "0.00", "")]
        public void ChallanColumnsFollowModeNilAmountAndYear(ModeOfPayment mode, double total, int year, params string[] expected)
        {
            // Transfer vouchers put voucher and receipt numbers where cash puts challan number and
            // BSR code, and they give book entry Y. Cash in 2012 writes 0 as cheque number and N
            // as book entry, while a nil 2011 challan leaves cheque, book entry and fee empty. The
            // section is written for 2011 and 2012 but not for 2014.
            string[] f = Challan(mode, total).RegularString(year).Split('^');

            Assert.Equal(41, f.Length);
            Assert.Equal(expected, new[] { f[5], f[11], f[13], f[15], f[20], f[35], f[36], f[38], f[39] });
        }

        [Fact]
        public void ChallanReplaceAllCorrectionPairsLastAndCurrentValues()
        {
            var c = Challan(ModeOfPayment.Cheque);
            c.MinorHead = 0;
            string[] f = c.CorrectionString(CorrectionType.ReplaceAll).Split('^');

            Assert.Equal(41, f.Length);
            // ReplaceAll puts each last value before its current one: challan number 00041 then
            // 00042, BSR code 0510031 then 0510032, date 06062014 then 07062014. The deductee
            // count at 4 is left empty.
            Assert.Equal(",CD,1,3,,N,,,,,00041,00042,,,0510031,0510032,06062014,07062014", string.Join(",", f, 0, 18));
            // The totals run the other way, current 1562.00 before last 1500.00. The tax breakdown
            // at 28 to 32 stays empty, while interest and the combined 7.00 are kept.
            Assert.Equal("1562.00,1500.00,,,,,,10.00,7.00,,N", string.Join(",", f, 26, 11));
            // Minor head 0 is written as "0" here instead of being left empty.
            Assert.Equal("0", f[39]);

            // The cheque number at 35 appears only once IsUpdateChallan is 1; with the default
            // value the column is empty.
            c.IsUpdateChallan = 1;
            Assert.Equal("123456", c.CorrectionString(CorrectionType.ReplaceAll).Split('^')[35]);
        }

        /// <summary>
        /// Income tax 150 plus cess 4.5 gives the 154.5 deducted; the distinct last PAN and last
        /// tax deducted are there for the correction tests.
        /// </summary>
        static eReturnDeductee Deductee(FormType form = FormType.Form26, int year = 2014) => new eReturnDeductee
        {
            BatchNumber = 1, EreturnChallanNo = 1, EReturnID = 3, FormType = form, DeducteeSerialNo = 7, DeducteeCode = "02",
            DeducteePAN = "AAAPL1234C", DeducteePANReference = "REF1", LastDeducteePAN = "AAAPL9999C", DeducteeName = "L SHAH",
            IncomeTax = 150, EducationCess = 4.5, TaxDeducted = 154.5, LastTaxDeducted = 100, TotalTaxDeposited = 154.5,
            AmountOfPayment = 15000, PaymentMade = 15000, PaymentDate = new DateTime(2014, 5, 5), TaxDeductedDate = new DateTime(2014, 5, 6),
            DateOfDeposit = new DateTime(2014, 6, 7), RateOfTaxDeducted = 1, Remarks1 = "R1", Remarks3 = "R3", SectionName = "194C",
            CertNo = "", FinancialYear = year
        };

        [Fact]
        public void DeducteeRegularLine()
        {
            // The regular line has mode O at 5, deductee code 02 at 7 and amounts with two
            // decimals, but the rate 1 with four decimals (1.0000). Fifteen empty columns follow
            // the section at 32.
            Assert.Equal("^DD^1^1^3^O^^02^^AAAPL1234C^^REF1^L SHAH^150.00^0.00^4.50^154.50^^154.50^^^15000.00^05052014^06052014^^1.0000^" +
                         "^^^^R1^R3^194C" + new string('^', 15), Deductee().RegularString(2014));
        }

        [Fact]
        public void DeducteeColumnsFollowFormAndYear()
        {
            var q24 = Deductee(FormType.Form24, 2009);
            q24.DeducteePAN = "PANNOTAVBL";
            q24.NonDeductionReason = 3;
            string[] f = q24.RegularString(2009).Split('^');
            Assert.Equal(48, f.Length);
            // 24Q: serial and deposit date, no rate or book entry; 2009 keeps the PAN reference for placeholder PANs only.
            Assert.Equal("7,REF1,07062014,,,,C,,,", string.Join(",", f[6], f[11], f[24], f[25], f[26], f[27], f[29], f[30], f[31], f[32]));

            var q26 = Deductee(FormType.Form26, 2009);
            q26.BookEntry = true;
            q26.SectionName = "94N";
            q26.AmtCashDrawn = 1000000;
            // For 26Q in 2009, serial, PAN reference and deposit date are empty, and BookEntry
            // gives Y at 27. Remarks sit at 30 and 31, the section column 32 is empty, and
            // AmtCashDrawn for section 94N appears at 42.
            f = q26.RegularString(2009).Split('^');
            Assert.Equal(",,,1.0000,,Y,R1,R3,,1000000.00",
                         string.Join(",", f[6], f[11], f[24], f[25], f[26], f[27], f[30], f[31], f[32], f[42]));

            var q27 = Deductee(FormType.Form27, 2016);
            q27.GrossingUp = true;
            q27.SectionName = "195";
            q27.CertNo = "CERT1";
            q27.TDSRateasPer = 'A';
            q27.RemittanceID = 12;
            q27.AckNo = "ACK9";
            q27.CountryID = 5;
            q27.emailDed = "e@x.com";
            q27.contactNoDed = "0";
            q27.addressDed = "ADDR";
            q27.identNumDed = "ID1";
            // For 27Q in 2016, grossing-up gives Y at 26 and section 195 goes to 32. Columns 33 to
            // 41 carry the certificate, rate basis, remittance ID, acknowledgement, country and
            // contact details, with contact number "0" written as it stands.
            f = q27.RegularString(2016).Split('^');
            Assert.Equal("Y,,195,CERT1,A,12,ACK9,5,e@x.com,0,ADDR,ID1,", f[26] + "," + f[27] + "," + string.Join(",", f, 32, 11));
        }

        /// <summary>
        /// Add writes the new PAN details and blanks the last PAN and last tax deducted, while
        /// Update writes both. Delete keeps the last values but blanks code, name, payment amount
        /// and section.
        /// </summary>
        [Theory]
        [InlineData(CorrectionStatus.Add, "A", "02", "", "L SHAH", "", "15000.00", "194C")]
        [InlineData(CorrectionStatus.Update, "U", "02", "AAAPL9999C", "L SHAH", "100.00", "15000.00", "194C")]
        [InlineData(CorrectionStatus.Delete, "D", "", "AAAPL9999C", "", "100.00", "", "")]
        public void DeducteePanCorrectionBlanksByStatus(CorrectionStatus status, params string[] expected)
        {
            var d = Deductee();
            d.CorrectionStatus = status;

            string[] f = d.CorrectionString(CorrectionType.DeducteePANDetails).Split('^');

            Assert.Equal(48, f.Length);
            Assert.Equal(expected, new[] { f[5], f[7], f[8], f[12], f[17], f[21], f[32] });
        }

        [Fact]
        public void DeducteeReportLineKeepsTheRegularColumns()
        {
            var d = Deductee(FormType.Form27, 2016);
            d.SectionName = "195";
            d.AckNo = "ACK9";
            d.DeducteePANReference = null;
            d.emailDed = "e@x.com";
            d.contactNoDed = "9820000000";
            d.addressDed = "ADDR";
            d.identNumDed = "ID1";
            d.RecordHash = "H";

            // ReportGeneration must reproduce the regular 2016 line exactly, even with a null PAN
            // reference and RecordHash set.
            Assert.Equal(d.RegularString(2016), d.CorrectionString(CorrectionType.ReportGeneration));
        }

        /// <summary>
        /// The figures chain: 397500 salary income plus 150000 other income gives the 547500 gross
        /// total, and subtracting 100000 under Chapter VI-A gives 447500 taxable.
        /// </summary>
        static eReturnSalaryDetail Salary(int year = 2014) => new eReturnSalaryDetail
        {
            BatchNumber = 1, EmployeeSerialNo = 1, CorrEmployeeSerialNo = 4, EmployeePAN = "ABCPS1234K", EmployeePANReference = "R1",
            EmployeeName = "R SHAH", EmployeeGender = "1", EmploymentFrom = new DateTime(2014, 4, 1), EmploymentTo = new DateTime(2015, 3, 31),
            GrossSalary = 400000, SalaryFromPrevEmployment = 100000, SalaryCountSection16 = 1, TotalDeductionSection16 = 2500,
            IncomeFromSalary = 397500, OtherIncome = 150000, GrossTotalIncome = 547500, LastGrossTotalIncome = 500000, SalaryCountVIA = 1,
            TotalDeductionVIA = 100000, TotalTaxableIncome = 447500, IncomeTaxOnTotalAmount = 24750, EducationCess = 742.5,
            NetIncomeTaxPayable = 25492.5, TotalTDS = 20000, PrevEmpTotal = 5000, VIA80CCE = 100000, IsValidPAN = true,
            MoreDetails = new List<MoreDetails>(), financialYear = year
        };

        [Fact]
        public void SalaryDetailRegularLine()
        {
            // Worked numbers for 2014: 500000.00 = 400000 + 100000 previous employment, and
            // 497500.00 = 397500 + 100000. Likewise 25000.00 = 20000 TDS + 5000 previous, and
            // 492.50 = 25492.50 − 25000.
            Assert.Equal("^SD^1^1^A^^ABCPS1234K^^R SHAH^W^01042014^31032015^500000.00^^1^2500.00^497500.00^50000.00^547500.00^^1^100000.00^" +
                         "447500.00^24750.00^0.00^742.50^0.00^25492.50^25000.00^492.50^^^^400000.00^100000.00^20000.00^5000.00^N" +
                         new string('^', 13), Salary().RegularString(2014));
        }

        [Fact]
        public void SalaryDetailColumnsFollowTheYear()
        {
            var old = Salary(2012);
            old.EmployeePAN = "PANNOTAVBL";
            old.IsSeniorCitizen = 1;
            // For 2012, the PAN reference is kept for the placeholder PAN and senior-citizen value
            // 1 gives S. Gross and salary income exclude the previous-employment salary, other
            // income stays 150000.00, and columns 30 and 33 to 37 are empty.
            string[] f = old.RegularString(2012).Split('^');
            Assert.Equal(51, f.Length);
            Assert.Equal("R1,S,400000.00,397500.00,150000.00,,,,,,", string.Join(",", f[7], f[9], f[12], f[16], f[17], f[30], f[33], f[34], f[35], f[36], f[37]));

            var y2018 = Salary(2018);
            y2018.IsSeniorCitizen = 2;
            y2018.s10HRA = 20000;
            y2018.s10Total = 20000;
            y2018.IncomeFromHouseProperty = -30000;
            y2018.TaxablePerquisites = 10000;
            y2018.MoreDetails.Add(new MoreDetails { HRAClaim = "Y", LandLordCount = 1, PANLL1 = "AAAPL1111L", NameLL1 = "LL",
                superannuationName = "", ContributionFrom = Common.DefaultDateF15GH, ContributionTo = Common.DefaultDateF15GH });
            // From 2018 the line grows by 28 columns, and senior-citizen value 2 gives O.
            // House-property income keeps its sign (-30000.00 at 17), and the first MoreDetails
            // entry supplies HRA claim, landlord count, PAN and name at 38 to 41.
            f = y2018.RegularString(2018).Split('^');
            Assert.Equal(51 + 28, f.Length);
            Assert.Equal("O,520000.00,-30000.00,100000.00,420000.00", string.Join(",", f[9], f[12], f[17], f[30], f[33]));
            Assert.Equal("Y,1,AAAPL1111L,LL", string.Join(",", f, 38, 4));
            Assert.Equal(",,,,,", string.Join(",", f, 60, 6));
            // 397500 + 2500 + 20000 - 10000 - 0, then perquisites, profit, LTA, gratuity, pension, LSE, HRA, other, total, other income, 87A
            Assert.Equal("410000.00,10000.00,0.00,0.00,0.00,0.00,0.00,20000.00,0.00,20000.00,80000.00,0.00,", string.Join(",", f, 66, 13));
        }

        /// <summary>
        /// Delete blanks PAN and name and writes the last gross total income 500000.00 at 19;
        /// status M gives mode A with no last value. In both cases the corrected serial 4, not
        /// EmployeeSerialNo, goes to column 3.
        /// </summary>
        [Theory]
        [InlineData(CorrectionStatus.M, "A", "ABCPS1234K", "R SHAH", "")]
        [InlineData(CorrectionStatus.Delete, "D", "", "", "500000.00")]
        public void SalaryDetailCorrectionBlanksADeletedEntry(CorrectionStatus status, string mode, string pan, string name, string lastGti)
        {
            var s = Salary();
            s.CorrectionStatus = status;

            string[] f = s.CorrectionString(CorrectionType.S).Split('^');

            Assert.Equal(new[] { "SD", "4", mode, pan, name, "547500.00", lastGti }, new[] { f[1], f[3], f[4], f[6], f[8], f[18], f[19] });
        }

        [Fact]
        public void Section16Line()
        {
            var s16 = new eReturnSection16 { BatchNumber = 1, SalaryDetailNo = 2, Salary16Number = 3, Section16SectionName = "16(iii)", DeductionAmount = 2500, RecordHash = "H" };

            Assert.Equal("^S16^1^2^3^16(iii)^2500.00^H", s16.RegularString());
        }

        [Fact]
        public void ChapterVIALine()
        {
            var via = new eReturnChapterVIA { BatchNumber = 1, SalaryDetailNo = 2, SalaryVIANumber = 3, SectionVIASectionName = "80C", DeductionAmount = 100000, GrossAmount = 120000, QualifyingAmount = 100000 };

            // Before 2018 the line ends with three empty columns, so gross and qualifying amounts
            // are not written.
            Assert.Equal("^C6A^1^2^3^80C^100000.00^^^", via.RegularString(2014));
        }

        /// <summary>
        /// From 2018, 80C writes only the gross amount. A padded lower-case 80tta and OTHERS write
        /// both gross and qualifying, 80CCG writes neither, and RecordHash follows at 9.
        /// </summary>
        [Theory]
        [InlineData("80C", "120000.00", "")]
        [InlineData(" 80tta ", "120000.00", "100000.00")]
        [InlineData("OTHERS", "120000.00", "100000.00")]
        [InlineData("80CCG", "", "")]
        public void ChapterVIAFrom2018WritesGrossAndQualifyingBySection(string section, string gross, string qualifying)
        {
            var via = new eReturnChapterVIA { SectionVIASectionName = section, DeductionAmount = 100000, GrossAmount = 120000, QualifyingAmount = 100000, RecordHash = "H" };

            string[] f = via.RegularString(2018).Split('^');

            Assert.Equal(new[] { gross, qualifying, "H" }, new[] { f[7], f[8], f[9] });
        }
    }
}
