/*
 * Checks whether a string is a well-formed GSTIN. The trimmed input must first match a
 * 15-character pattern. Its last character must then equal a mod-36 check character computed over
 * the first 14 characters. Null, blank or failing input, and any exception, give false.
 */
using System;
using System.Text.RegularExpressions;

namespace JalsaVan
{
    public static class GSTINValidation
    {
        /// <summary>
        /// Layout is 2 digits, 4 letters, 1 alphanumeric, 4 digits and 4 alphanumerics; it accepts
        /// uppercase letters only.
        /// </summary>
        static Regex regex = new Regex(@"^([0-9]{2}[A-Z]{4}[0-9A-Z]{1}[0-9]{4}[0-9A-Z]{4})$");
        private static String GSTN_CODEPOINT_CHARS = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        public static bool IsGSTINValid(string gstin)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(gstin))
                    return false;
                if (CheckGSTINPattern(gstin.Trim()))
                    if (VerifyGSTINCheckDigit(gstin.Trim()))
                        return true;
                return false;
            }
            catch (Exception )
            {
                return false;
            }
        }
        private static bool CheckGSTINPattern(string inputval)
        {
            Match m = regex.Match(inputval);

            if (m.Success)
                return true;
            else
                return false;
        }

        private static bool VerifyGSTINCheckDigit(String gstinWCheckDigit)
        {
            bool isCheckSumValid = false;
            // Recomputes the full string from everything but the last character, so equality means
            // the check character matches.
            String newGstnWithCheckDigit = GetGSTINWithCheckDigit(gstinWCheckDigit.Substring(0, gstinWCheckDigit.Length-1));

            if (gstinWCheckDigit.Trim().Equals(newGstnWithCheckDigit))
            {
                isCheckSumValid = true;
            }

            return isCheckSumValid;
        }

        //Calculate the checksum digit
        private static String GetGSTINWithCheckDigit(String gstinWOCheckDigit)
        {
            int factor = 2;
            int sum = 0;
            int checkCodePoint = 0;
            try {
            char[] cpChars = GSTN_CODEPOINT_CHARS.ToCharArray();
            char[] inputChars = gstinWOCheckDigit.Trim().ToUpper().ToCharArray();

            int mod = cpChars.Length;
            for (int i = inputChars.Length - 1; i >= 0; i--)
            {
                // Stays -1 if the character is not in the alphabet; the pattern check keeps that
                // from happening here.
                int codePoint = -1;
                for (int j = 0; j < cpChars.Length; j++)
                {
                    if (cpChars[j] == inputChars[i])
                    {
                        codePoint = j;
                    }
                }
                int digit = factor * codePoint;
                // Weights alternate 2, 1, 2… starting from the rightmost character.
                factor = (factor == 2) ? 1 : 2;
                // Folds the product into base-36 digits; for example, Z (35) times 2 gives 70,
                // which becomes 1 + 34 = 35.
                digit = (digit / mod) + (digit % mod);
                sum += digit;
            }
            // The outer modulo maps a sum divisible by 36 to check value 0 rather than 36.
            checkCodePoint = (mod - (sum % mod)) % mod;
            return (gstinWOCheckDigit + cpChars[checkCodePoint]);
            }
            catch (Exception)
            {
                return "";
            }
        }
    }

}
