/*
 * Holds e-way bill header values as unparsed strings, alongside a table of selected invoices.
 */
using System.Data;

namespace JalsaVan
{
    public class EWayBillHeaderFields
    {
        public string TransDate { get; set; }
        public string TransMode { get; set; }
        public string Distance { get; set; }
        public string VehicleNo { get; set; }
        public string TransName { get; set; }
        public string TransId { get; set; }
        public string TransDocNo { get; set; }
        public string SupplyType { get; set; }
        /// <summary>
        /// Left null unless set; its column layout is not defined here.
        /// </summary>
        public DataTable SelectedInvoices { get; set; }
    }
}
