/*
 * Process-wide firm settings held in public static fields, readable and writable from anywhere, so
 * every caller shares one copy.
 */
namespace JalsaVan
{
    public static class Firm
    {
        /// <summary>
        /// Every string starts empty and both flags start false until assigned.
        /// </summary>
        public static string FirmName = string.Empty, FirmCode = string.Empty;
        public static string FirmYear = string.Empty;
        public static string FirmGSTIN = string.Empty, FirmStateCode = string.Empty, FirmStateName = string.Empty, FirmCity = string.Empty, FirmPincode = string.Empty, FirmPOS = string.Empty;
        public static string FirmAddress1 = string.Empty, FirmAddress2 = string.Empty, FirmAddress3 = string.Empty;
        public static bool FirmEstimate = false;
        public static string EInvoiceUsername = "", EInvoicePassword = "";
        public static bool Multifirm = false;
    }
}
