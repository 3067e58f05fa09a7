/*
 * Checks GSTINValidation.IsGSTINValid: a well-formed GSTIN passes even with surrounding spaces,
 * while a wrong last character, empty or null input, lower case and a 14-character string are
 * refused.
 */
using Xunit;

namespace JalsaVan.Tests
{
    public class GSTINValidationTests
    {
        [Fact]
        public void AcceptsAValidGSTINAndRefusesAWrongCheckDigit()
        {
            Assert.True(GSTINValidation.IsGSTINValid("27AAPFU0939F1ZV"));
            Assert.True(GSTINValidation.IsGSTINValid(" 24ABCDE1234F1Z6 "));
            Assert.False(GSTINValidation.IsGSTINValid("27AAPFU0939F1ZA"));
        }

        [Fact]
        public void RefusesEmptyAndMalformedGSTINs()
        {
            Assert.False(GSTINValidation.IsGSTINValid(""));
            Assert.False(GSTINValidation.IsGSTINValid(null));
            Assert.False(GSTINValidation.IsGSTINValid("27aapfu0939f1zv"));
            Assert.False(GSTINValidation.IsGSTINValid("27AAPFU0939F1Z"));
        }
    }
}
