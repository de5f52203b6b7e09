/*
 * These xUnit tests fix the exact text lines that the RT01 challan, RT04 summary and TTUM entry
 * objects write for bank upload files. Each test builds a fresh sample from a factory method, sets
 * the bank flags it needs, and compares the whole line, or selected fields where the line contains
 * today's date. A flag such as IsSBP, IsUCO or IsOBC switches the layout that ToString writes,
 * while methods like ToStringKB or ToRT02String pick a bank layout by name.
 */
using System;
using Jalsano.TDS.BusinessObjects;
using Xunit;

namespace Jalsano.TDS.Tests
{
    public class BankUploadLineTests
    {
        /// <summary>
        /// Returns a new instance on every call, so flags set in one test never reach another; the
        /// amounts 1500, 45 and 10 add up to the 1555 in TotalAmountpaid.
        /// </summary>
        static RT01 Slip() => new RT01
        {
            RecordType = "RT01", BankCode = "0510", BranchCode = "0032", YearCode = "14", MonthCode = "06", DayCode = "15",
            CBFlag = "C", ChallanSerialNo = "00042", AssessmentYear = "2015", FinancialYear = "2014", MajorHeadCode = "0020",
            MinorHeadCode = "200", TAN = "MUMA12345E", PAN = "", Name = "ACME LTD", Address1 = "1 MG ROAD", Address2 = "FORT",
            Address3 = "", Address4 = "", Address5 = "", State = "MAHARASHTRA", StateName = "Maharashtra", StateAbbr = "MH",
            PinCode = "400001", NatureofPayment = "94C", IncomeTax = 1500, Surcharge = 0, EduCess = 45, Interest = "INTE",
            InterestAmount = 0, Penalty = "12", OtherAmounts = 10, Others = "OTHR", AmountofPayment = 0, TotalAmountpaid = 1555,
            RT1FileNumber = "F1", Cgt_Flag = "N", ChallanDate = new DateTime(2014, 6, 15), BranchChallanDate = new DateTime(2014, 6, 16),
            ZAOCode = "Z9", NodalFileNo = "N1", ChallanID = 77, AccNo = "ACC1", IB_CbsCode = 5, ActualBranchCode = "B7", UserID = "u1"
        };

        /// <summary>
        /// The part of every default RT01 line from TAN to nature of payment: empty PAN, five
        /// address fields with the last three empty, state and pin, each followed by a caret.
        /// </summary>
        const string Party = "MUMA12345E^^ACME LTD^1 MG ROAD^FORT^^^^MAHARASHTRA^400001^94C^";

        [Fact]
        public void RT01LineListsTheSlipAndBlanksZeroAmounts()
        {
            // InterestAmount and AmountofPayment at zero come out as empty fields while Surcharge
            // 0 still prints 0; FinancialYear is not written, and 15 June 2014 appears as 150614.
            Assert.Equal("RT01^0510^0032^14^06^15^C^00042^2015^0020^200^" + Party +
                         "1500^0^45^INTE^^12^10^OTHR^^^^1555^F1^N^150614^160614^Z9^N1^", Slip().ToString());
        }

        [Fact]
        public void RT01ForSbpZeroPadsAmountsAndDropsTheNodalColumns()
        {
            var slip = Slip();
            // For SBP, each amount is zero-padded to 12 digits and the total to 13, and the line
            // stops after the branch challan date.
            slip.IsSBP = true;

            Assert.Equal("RT01^0510^0032^14^06^15^C^00042^2015^0020^200^" + Party +
                         "000000001500^000000000000^000000000045^INTE^000000000000^12^000000000010^OTHR^000000000000^" +
                         "000000000000^000000000000^0000000001555^F1^N^150614^160614^", slip.ToString());
        }

        [Fact]
        public void RT01ForUcoJkAndCbiAddTheirOwnColumns()
        {
            var uco = Slip();
            uco.IsUCO = true;
            uco.NodalChallanDate = new DateTime(2014, 6, 17);
            string line = uco.ToString();
            // UCO puts a fixed code, ActualBranchCode B7 and the text NULL before the record type.
            Assert.StartsWith("0190^B7^NULL^RT01^0510^", line);
            Assert.Contains("^1500^0^^^^^^^1555^", line);
            // NodalChallanDate 17 June 2014 shows here as 170614.
            Assert.EndsWith("^Z9^N1^170614^^^45^150614^NULL^1931^150614", line);

            var jkCbi = Slip();
            jkCbi.IsJK = true;
            jkCbi.IsCBI = true;
            // With JK and CBI both set, zero amounts print as 0 rather than blank, and the line
            // ends with ActualBranchCode after an empty field.
            Assert.EndsWith("^1500^0^45^INTE^0^N11C^0^OTHR^0^^^1555^F1^N^150614^160614^Z9^N1^^B7", jkCbi.ToString());
        }

        [Fact]
        public void RT01BankLayoutsWriteTheirOwnColumnOrder()
        {
            var slip = Slip();

            // IB starts with ChallanID 77 and puts IB_CbsCode 5 where the state would go; KB below
            // writes the same code as 05, uses pipes and writes the assessment year as 2015-16.
            Assert.Equal("77^00042^0020^200^2015^2016^94C^ACME LTD^1 MG ROAD^FORT^^^^5^400001^MUMA12345E^Z9^1500^0^45^^0^12^10^1555^ACC1",
                         slip.ToStringIB());
            Assert.Equal("00042|0020|200|MUMA12345E|2015-16|94C|ACME LTD|1 MG ROAD|FORT||||05|400001|1500|0|45|0|12|10|77",
                         slip.ToStringKB());
            // TMB separates with tildes and writes the challan date as 15062014.
            Assert.Equal("TMBB7100001~00042~0020~200~MUMA12345E~~2015-16~~94C~15062014~1500~0~45~0~10~12~1555~ACME LTD~1 MG ROAD~FORT~~~~Maharashtra~400001~722008",
                         slip.ToStringTMB());
            Assert.Equal("ACC1^MUMA12345E^ACME LTD^1 MG ROAD^FORT^^^^400001^MAHARASHTRA^2015-16^2014-15^0020^200^94C^281^Z9^15062014^1555^1500^0^45^0^0^10^0",
                         slip.ToStringBOM());
            // JK writes dates as 2014-06-15 and ends with a tag built from ActualBranchCode B7.
            Assert.Equal("RT01^0510^0032^2014-06-15^C^00042^2015-16^281^0020^200^^MUMA12345E^ACME LTD^1 MG ROAD^FORT^^^^MH^400001^94C^1500^0^45^" +
                         "INTE^0^N11C^0^OTHR^0^^0^^0^1555^F1^N^2014-06-15^2014-06-16^^^^TDS_JK_B7^S", slip.ToStringJK());

            // The AB line holds today's date, so it is split on carets and checked field by field;
            // fields 4, 5, 16 to 20, 36 to 41 and 46 are not checked.
            string[] ab = slip.ToStringAB().Split('^');
            Assert.Equal("0510^1^0032^281", string.Join("^", ab, 0, 4));
            // Field 6 joins bank code, branch code, today's date as ddMMyyyy and the challan
            // serial number without separators.
            Assert.Equal("0510" + "0032" + DateTime.Now.ToString("ddMMyyyy") + "00042", ab[6]);
            Assert.Equal("C^2015-16^2014-15^0020^200^MUMA12345E^^ACC1^ACME LTD", string.Join("^", ab, 7, 9));
            Assert.Equal("MAHARASHTRA^400001^94C^1500^0^45^^^^^^^1555^F1^N", string.Join("^", ab, 21, 15));
            Assert.Equal("N^Z9^77^S", string.Join("^", ab, 42, 4));
            Assert.Equal("1^0", string.Join("^", ab, 47, 2));
            Assert.Equal(49, ab.Length);
        }

        /// <summary>
        /// A total of 4500.5 shows how a fractional amount is written without trailing zeros.
        /// </summary>
        static RT04 Summary() => new RT04
        {
            RecordType = "RT04", BankCode = "0510", BranchCode = "0032", MajorHeadCode = "0020", RefundCount = "0",
            ChallanCount = "3", ErrorRefundCount = "0", ErrorChallanCount = "1", TotalRefundAmount = 0, TotalChallanAmount = 4500.5,
            BranchCount = "1", Trans_Date = "15062014", Refund_Date = "16062014", BranchScroll = "S1", PaymentBranchScroll = "P1",
            BranchScrollHeaderDate = "14062014", NodalbranchCollectionScroll = "NS1", NodalbranchCollectionScrollDate = "17062014",
            ZAOCode = "Z9"
        };

        [Fact]
        public void RT04SummaryLineListsCountsAndTotals()
        {
            // The plain summary line stops after the refund date; no scroll numbers or ZAO code
            // are written.
            Assert.Equal("RT04^0510^0032^0020^0^3^0^1^0^4500.5^1^15062014^16062014", Summary().ToString());
        }

        [Fact]
        public void RT02LineFollowsTheBankLayout()
        {
            var other = Summary();
            var obc = Summary();
            obc.IsOBC = true;
            var sbp = Summary();
            sbp.IsSBP = true;
            var synd = Summary();
            synd.IsSynd = true;

            // OBC and SBP pad the total to 13 characters, 00000004500.5, and SBP writes the zero
            // refund total as 13 zeros.
            Assert.Equal("RT04^0510^0032^0510^0032^0020^3^1^4500.5^1^S1^15062014^Z9^S1^15062014", other.ToRT02String());
            Assert.Equal("RT04^0510^0032^0510^0032^0020^3^1^00000004500.5^1^S1^15062014^Z9^S1^15062014", obc.ToRT02String());
            Assert.Equal("RT04^0510^0032^0020^3^1^0^0^00000004500.5^0000000000000^15062014^S1^S1^15062014^", sbp.ToRT02String());
            // Syndicate alone writes the payment branch scroll, the scroll header date and the
            // nodal scroll fields.
            Assert.Equal("RT04^0510^0032^0020^3^1^0^0^4500.5^0^15062014^S1^P1^14062014^Z9^NS1^17062014", synd.ToRT02String());
            // IB leaves several count fields and the last three fields empty.
            Assert.Equal("RT04^0510^0032^0020^3^^^^4500.5^^15062014^S1^S1^15062014^^^", other.ToRT02StringIB());
        }

        static TTUM Entry() => new TTUM
        {
            AccountNo = "123456789012", TranType = "D", Date = "15062014", Particular1 = "TDS", Particular2 = "Q1 194C",
            Amount = "1555.00", MonthYear = "062014"
        };

        [Fact]
        public void TtumLinePadsTheAccountAndJoinsFieldsWithoutSeparator()
        {
            // The 12-digit account is padded to 15 characters and the remaining fields are joined
            // with nothing between them.
            Assert.Equal("123456789012   D15062014TDSQ1 194C1555.00", Entry().ToString());
        }

        [Fact]
        public void TtumBankLayouts()
        {
            var e = Entry();

            Assert.Equal("123456789012,D,15062014,Q1 194C062014,1555.00", e.ToStringZALTATO());
            // FENNORIX zero-pads the account to 17 characters and pads Particular2 to 66.
            Assert.Equal("D00000123456789012" + "1555.00" + "Q1 194C".PadRight(66), e.ToStringFENNORIX());
            Assert.Equal("   123456789012,D,1555.00,Q1 194C", e.ToStringRALNELIA());
            string comma = "1234,D,123456789012,1555.00,eTDS Transaction,N,,,,,,Y";
            // Layout 14 and the corporate layout 0 give the same comma line, with fixed values
            // around the account and amount.
            Assert.Equal(comma, e.ToStringKB(14));
            Assert.Equal(comma, e.ToStringKBCorp(0));
            // The fixed-width head pads the account to 16 characters and right-aligns the amount
            // in 17.
            string fixedWidth = "123456789012    INRTDS     D" + "1555.00".PadLeft(17);
            Assert.Equal(fixedWidth + "Q1 194C".PadRight(30), e.ToStringKB(1));
            Assert.Equal(fixedWidth + " Q1 194C", e.ToStringKB(8));
            Assert.Equal(fixedWidth + "Q1 194C".PadRight(30) + new string(' ', 528), e.ToStringKB(6));
            // Layout 3 adds 95 spaces and today's date as dd-MM-yyyy, so the expected value is
            // built from DateTime.Now.
            Assert.Equal(fixedWidth + "Q1 194C".PadRight(30) + new string(' ', 95) + DateTime.Now.ToString("dd-MM-yyyy"), e.ToStringKB(3));
        }
    }
}
