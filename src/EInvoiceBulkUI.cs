using System;
using System.Globalization;
using System.Linq;

namespace JalsaVan
{
    /// <summary>
    /// E-invoices of one day: started as "JalsaVan.exe firm EI dd/MM/yyyy", it writes every tax
    /// invoice of that date to a customer with a GSTIN as one JSON array of e-invoices into the
    /// firm's data folder.
    /// </summary>
    public class EInvoiceBulkUI : EInvoiceUI
    {
        public EInvoiceBulkUI(string firmCode, string invoiceDate)
        {
            altavexHeadingBar1.HeadingText = "E-Invoices of " + invoiceDate;
            DateTime date;
            if (!DateTime.TryParseExact(invoiceDate, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                ShowMessage("The date " + invoiceDate + " is not a date of the form dd/MM/yyyy.");
                return;
            }
            if (!ALTAVEXReportingHomeUI.LoadFirm(firmCode))
            {
                ShowMessage("Firm " + firmCode + " is not in the firm master.");
                return;
            }
            DataSetStockist.EInvoiceDataTable lines = new DataSetStockist.EInvoiceDataTable();
            new DataSetStockistTableAdapters.EInvoiceTableAdapter().FillByInvoiceDate(lines, date);
            if (lines.Rows.Count == 0)
                ShowMessage("No sale invoice of " + invoiceDate + " to a customer with a GSTIN.");
            else
                WriteJson(lines.Select().GroupBy(l => l["inv_no"]).Select(invoice => BuildEInvoice(invoice.ToArray())).ToList(), "EINV_" + date.ToString("yyyyMMdd") + ".json");
        }
    }
}
