/*
 * Plain property classes that mirror the file's structure: one EWB carries a version and a list of
 * bills, and each bill carries its own list of items. The classes and properties are named in the
 * file's own lower-camel case, such as billLists and itemList, so their names can be written out
 * unchanged as keys. They hold no logic; whatever builds them sets every value.
 */
using System.Collections.Generic;

// The bulk e-way bill file as the e-way bill portal's JSON takes it.
namespace DataObjectsEWB
{
    public class EWB
    {
        public string version { get; set; }
        public List<billLists> billLists { get; set; }
    }

    public class billLists
    {
        public string userGstin { get; set; }
        public string supplyType { get; set; }
        /// <summary>
        /// Codes such as this one are ints, so they are written as numbers rather than strings.
        /// </summary>
        public int subSupplyType { get; set; }
        public string docType { get; set; }
        public string docNo { get; set; }
        /// <summary>
        /// Dates are plain strings, so their format is whatever the code filling them gives.
        /// </summary>
        public string docDate { get; set; }
        public int transType { get; set; }
        public string fromGstin { get; set; }
        public string fromTrdName { get; set; }
        public string fromAddr1 { get; set; }
        public string fromAddr2 { get; set; }
        public string fromPlace { get; set; }
        /// <summary>
        /// Pincodes and state codes are ints too, not text.
        /// </summary>
        public int fromPincode { get; set; }
        public int fromStateCode { get; set; }
        public int actualFromStateCode { get; set; }
        public string toGstin { get; set; }
        public string toTrdName { get; set; }
        public string toAddr1 { get; set; }
        public string toAddr2 { get; set; }
        public string toPlace { get; set; }
        public int toPincode { get; set; }
        public int toStateCode { get; set; }
        public int actualToStateCode { get; set; }
        /// <summary>
        /// Amounts are decimal, which keeps rupee values exact rather than subject to binary
        /// floating-point rounding.
        /// </summary>
        public decimal totalValue { get; set; }
        public decimal cgstValue { get; set; }
        public decimal sgstValue { get; set; }
        public decimal igstValue { get; set; }
        public decimal cessValue { get; set; }
        public decimal TotNonAdvolVal { get; set; }
        public decimal OthValue { get; set; }
        public decimal totInvValue { get; set; }
        public int transMode { get; set; }
        public int transDistance { get; set; }
        public string transporterName { get; set; }
        public string transporterId { get; set; }
        public string transDocNo { get; set; }
        public string transDocDate { get; set; }
        public string vehicleNo { get; set; }
        public string vehicleType { get; set; }
        public string mainHsnCode { get; set; }
        /// <summary>
        /// Each bill carries its own item list.
        /// </summary>
        public List<itemList> itemList { get; set; }
    }

    public class itemList
    {
        public int itemNo { get; set; }
        public string productName { get; set; }
        public string productDesc { get; set; }
        public string hsnCode { get; set; }
        /// <summary>
        /// Quantity is decimal, so fractional quantities are kept.
        /// </summary>
        public decimal quantity { get; set; }
        public string qtyUnit { get; set; }
        public decimal taxableAmount { get; set; }
        public decimal sgstRate { get; set; }
        public decimal cgstRate { get; set; }
        public decimal igstRate { get; set; }
        public decimal cessRate { get; set; }
    }
}
