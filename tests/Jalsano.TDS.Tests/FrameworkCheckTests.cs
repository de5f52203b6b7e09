/*
 * Tests the shared validation and enum-text helpers. The PAN and TAN checks return an empty string
 * for a valid number, or a caption followed by the first rule that fails. Other tests cover e-mail
 * validation, removal of separators from identification numbers, the deductor category lookup, and
 * the enum conversions driven by attributes. The nested enum Head carries the attributes that the
 * enum tests read.
 */
using System;
using System.Linq;
using Jalsano.Framework;
using Jalsano.Framework.Utils;
using Xunit;

namespace Jalsano.TDS.Tests
{
    public class FrameworkCheckTests
    {
        /// <summary>
        /// Both captions end in a newline, so each expected error is the caption followed directly
        /// by the text of one rule.
        /// </summary>
        const string PanCaption = "PAN entered is not correct.\n";
        const string TanCaption = "TAN entered is not correct.\n";

        /// <summary>
        /// Each bad PAN breaks a single rule, and its expected message holds only that rule after
        /// the caption. An empty expected string means the PAN passed every check.
        /// </summary>
        [Theory]
        [InlineData("ABCPE1234F", "")]
        [InlineData("ABCPE1234", PanCaption + "PAN should be of 10 characters.")]
        [InlineData("ABC E1234F", PanCaption + "PAN should not contain blank space(s).")]
        [InlineData("ABC1E1234F", PanCaption + "First 5 characters should be alphabets only.")]
        [InlineData("ABCPE12X4F", PanCaption + "characters in position 8 should be numbers only.")]
        [InlineData("ABCPE12345", PanCaption + "10th character should be a alphabet.")]
        public void CheckPANNumberReportsTheFirstBrokenRule(string pan, string expected)
        {
            Assert.Equal(expected, Common.CheckPANNumber(pan));
        }

        /// <summary>
        /// X is not an accepted holder letter, so the message lists the accepted letters, one per
        /// tab-indented line. The test pins only the first and the last entry of that list.
        /// </summary>
        [Fact]
        public void CheckPANNumberListsTheHolderTypesForAnUnknownFourthLetter()
        {
            string error = Common.CheckPANNumber("ABCXE1234F");

            Assert.StartsWith(PanCaption + "Fourth character of PAN should be either one of these\n\tP - Personal/Individual", error);
            Assert.EndsWith("\tG - Government", error);
        }

        /// <summary>
        /// The tenth letter must be the letter that lies (five digits mod 7) places after A,
        /// compared without regard to case. A mismatch message quotes the digits and the letter the
        /// rule requires.
        /// </summary>
        [Theory]
        [InlineData("ABCD12345E", "")]          // 12345 % 7 = 4 -> E
        [InlineData("abcd00007a", "")]          // 7 % 7 = 0 -> A, any case
        [InlineData("ABCD12345A", TanCaption + "For '12345' the last character should be 'E'.")]
        [InlineData("ABCD1234E", TanCaption + "TAN number should be of 10 characters.")]
        [InlineData("ABC 12345E", TanCaption + "TAN number should not contain blank space(s).")]
        [InlineData("ABC112345E", TanCaption + "First 4 characters should be alphabets only.")]
        [InlineData("ABCD1234XE", TanCaption + "characters in position 9 should be numbers only.")]
        [InlineData("ABCD123456", TanCaption + "10th character should be a alphabet.")]
        public void CheckTANNumberChecksShapeAndCheckLetter(string tan, string expected)
        {
            Assert.Equal(expected, Common.CheckTANNumber(tan));
        }

        /// <summary>
        /// The test accepts a dotted country domain and a bracketed IPv4 literal. It rejects a
        /// six-letter top-level suffix and an address with no @.
        /// </summary>
        [Theory]
        [InlineData("tds.cell@example.co.in", true)]
        [InlineData("a_b-c@[10.0.0.1]", true)]
        [InlineData("someone@example.museum", false)]
        [InlineData("someone.example.com", false)]
        public void ValidateEmail(string email, bool valid)
        {
            Assert.Equal(valid, Common.ValidateEmail(email));
        }

        /// <summary>
        /// The slash and the trailing space are dropped, and the letters and digits keep their
        /// order.
        /// </summary>
        [Theory]
        [InlineData("A/1020", "A1020")]
        [InlineData("FD/0042 ", "FD0042")]
        public void RemoveSpecialCharacterInIdentificationNo27QKeepsLettersAndDigits(string text, string cleaned)
        {
            Assert.Equal(cleaned, Common.RemoveSpecialCharacterInIdentificationNo27Q(text));
        }

        /// <summary>
        /// Ids 0 and 17 lie outside the mapping and give an empty string rather than an exception.
        /// </summary>
        [Theory]
        [InlineData(1, "G")]
        [InlineData(16, "Q")]
        [InlineData(0, "")]
        [InlineData(17, "")]
        public void GetDeductorCategoryMapsTypeIdToItsLetter(int id, string category)
        {
            Assert.Equal(category, Common.GetDeductorCategory(id));
        }

        /// <summary>
        /// IncomeTax has both a display text and a tree id, while Surcharge has only a display
        /// text, so the tree-id tests can see the fallback.
        /// </summary>
        enum Head
        {
            [HumanReadable("Income Tax"), TreeID("tree-1")]
            IncomeTax = 1,
            [HumanReadable("Surcharge amt")]
            Surcharge = 2
        }

        /// <summary>
        /// An undefined value 9 falls back to "Head.9". Unknown text maps to null. Convert lists
        /// the display texts in declaration order, and the two-argument overload yields
        /// HumanReadablePair items. A non-enum type or a boxed int throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [Fact]
        public void EnumToHumanReadableUsesTheAttributeTextBothWays()
        {
            Assert.Equal("Income Tax", EnumToHumanReadable.StringFor(Head.IncomeTax));
            Assert.Equal("Head.9", EnumToHumanReadable.StringFor((Head)9));
            Assert.Equal(Head.Surcharge, EnumToHumanReadable.ValueFor("Surcharge amt", typeof(Head)));
            Assert.Null(EnumToHumanReadable.ValueFor("Cess", typeof(Head)));
            Assert.Equal(new[] { "Income Tax", "Surcharge amt" }, EnumToHumanReadable.Convert(typeof(Head)).Cast<string>());
            var pair = (HumanReadablePair)EnumToHumanReadable.Convert(typeof(Head), null)[1];
            Assert.Equal(Head.Surcharge, pair.Value);
            Assert.Equal("Surcharge amt", pair.HumanReadableName);
            Assert.Throws<ArgumentOutOfRangeException>(() => EnumToHumanReadable.Convert(typeof(string)));
            Assert.Throws<ArgumentOutOfRangeException>(() => EnumToHumanReadable.StringFor(5));
        }

        /// <summary>
        /// When TreeID is missing, both helpers return the type name, a dot and the member name,
        /// and EnumToView matches EnumToTreeID for both members.
        /// </summary>
        [Fact]
        public void EnumToTreeIDAndEnumToViewReadTheTreeIdOrFallBackToTypeDotName()
        {
            Assert.Equal("tree-1", EnumToTreeID.StringFor(Head.IncomeTax));
            Assert.Equal("Head.Surcharge", EnumToTreeID.StringFor(Head.Surcharge));
            Assert.Equal("tree-1", EnumToView.StringFor(Head.IncomeTax));
            Assert.Equal("Head.Surcharge", EnumToView.StringFor(Head.Surcharge));
        }

        /// <summary>
        /// Each row holds the underlying value, then the name. With an attribute type, the second
        /// column takes that attribute's text where the member has one and the member name where it
        /// does not.
        /// </summary>
        [Fact]
        public void EnumConvertorListsValueAndNameOrAttributeText()
        {
            Assert.Equal(new object[] { 2, "Surcharge" }, EnumConvertor.ToDataTable(typeof(Head)).Rows[1].ItemArray);
            var named = EnumConvertor.ToDataTable(typeof(Head), typeof(TreeIDAttribute));
            Assert.Equal(new object[] { 1, "tree-1" }, named.Rows[0].ItemArray);
            Assert.Equal(new object[] { 2, "Surcharge" }, named.Rows[1].ItemArray);
        }
    }
}
