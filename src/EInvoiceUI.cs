/*
 * Builds GST e-invoice JSON from the line rows of sale invoices and writes it into the firm's data
 * folder, reporting each outcome in the form's message label. The public constructor loads the
 * firm, fetches one invoice's rows by series plus number, refuses an empty result or a blank buyer
 * GSTIN, then hands the rows to BuildEInvoice and the result to WriteJson. BuildEInvoice runs only
 * after LoadFirm has succeeded. The protected parameterless constructor, ShowMessage, WriteJson
 * and BuildEInvoice let EInvoiceBulkUI reuse the same form for a whole day's invoices.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace JalsaVan
{
    /// <summary>
    /// E-invoice of one sale invoice: started as "JalsaVan.exe firm EI series number", it writes
    /// the invoice as e-invoice JSON (GST e-invoice schema 1.1) into the firm's data folder and
    /// shows where. An invoice that does not exist, or whose customer has no GSTIN, is refused.
    /// The portal that takes the file with the firm's e-invoice user and password is not called.
    /// </summary>
    public class EInvoiceUI : Form
    {
        /// <summary>
        /// Protected so a subclass can set its own heading text.
        /// </summary>
        protected ALTAVEXHeadingBar altavexHeadingBar1;
        private Label messageLabel;
        private ALTAVEXButton closeButton;

        /// <summary>
        /// Chaining to this() runs InitializeComponent first, so the heading bar and label exist
        /// before they are set below.
        /// </summary>
        public EInvoiceUI(string firmCode, string saleSeries, string invoiceNo) : this()
        {
            // Series and number are joined with no separator, e.g. "A" and "123" give "A123",
            // which is both the lookup key and part of the file name EINV_A123.json.
            string invoice = saleSeries + invoiceNo;
            altavexHeadingBar1.HeadingText = "E-Invoice " + invoice;
            // When the firm can't be loaded, the form stays open showing only this message, and
            // nothing is written.
            if (!ALTAVEXReportingHomeUI.LoadFirm(firmCode))
            {
                messageLabel.Text = "Firm " + firmCode + " is not in the firm master.";
                return;
            }
            DataSetStockist.EInvoiceDataTable lines = new DataSetStockist.EInvoiceDataTable();
            new DataSetStockistTableAdapters.EInvoiceTableAdapter().FillByInvoiceNo(lines, invoice);
            // Only the first row's GSTIN is checked; Convert.ToString turns a DBNull into an empty
            // string, so a missing GSTIN is refused like a blank one.
            if (lines.Rows.Count == 0)
                messageLabel.Text = "Sale invoice " + invoice + " does not exist.";
            else if (Convert.ToString(lines.Rows[0]["cus_gstin"]).Trim() == "")
                messageLabel.Text = "The customer of sale invoice " + invoice + " has no GSTIN: it takes no e-invoice.";
            else
                WriteJson(BuildEInvoice(lines.Select()), "EINV_" + invoice + ".json");
        }

        protected EInvoiceUI()
        {
            InitializeComponent();
        }

        protected void ShowMessage(string text)
        {
            messageLabel.Text = text;
        }

        /// <summary>Writes the e-invoice JSON into the firm's data folder and shows where it is.</summary>
        protected void WriteJson(object eInvoice, string fileName)
        {
            // CreateDirectory does nothing when the folder exists, and WriteAllText replaces any
            // earlier file of the same name.
            Directory.CreateDirectory(ConnectionInfo.FirmDataFolderPath);
            string path = Path.Combine(ConnectionInfo.FirmDataFolderPath, fileName);
            File.WriteAllText(path, JsonConvert.SerializeObject(eInvoice, Formatting.Indented));
            messageLabel.Text = "E-invoice JSON written to " + path;
        }

        /// <summary>One e-invoice from the lines of one sale invoice.</summary>
        protected static object BuildEInvoice(DataRow[] lines)
        {
            // Invoice-level fields (number, date, buyer, net amount) come from the first row only,
            // so the array must hold at least one row; lines[0] throws on an empty one.
            DataRow head = lines[0];
            List<object> items = new List<object>();
            foreach (DataRow line in lines)
            {
                // SlNo is read before Add, so the first line gets "1" and the third gets "3"; the
                // raw row values are passed as they are, for the serializer to write.
                items.Add(new
                {
                    SlNo = (items.Count + 1).ToString(),
                    PrdDesc = Convert.ToString(line["item_nm"]).Trim(),
                    IsServc = "N",
                    HsnCd = Convert.ToString(line["hsn_cd"]).Trim(),
                    Qty = line["qty"],
                    FreeQty = line["qty_free"],
                    Unit = "NOS",
                    UnitPrice = line["rate"],
                    TotAmt = line["gross_amt"],
                    Discount = line["discount_amt"],
                    AssAmt = line["taxable_amt"],
                    GstRt = line["gst_rate"],
                    IgstAmt = line["igst"],
                    CgstAmt = line["cgst"],
                    SgstAmt = line["sgst"],
                    CesRt = line["cess_rate"],
                    CesAmt = line["cess"],
                    TotItemVal = ItemValue(line)
                });
            }
            // RndOffAmt below is net_amt minus this sum; e.g. a net amount of 1000.00 over lines
            // worth 999.62 gives 0.38.
            decimal itemsValue = lines.Sum(l => ItemValue(l));
            // The anonymous types' property names become the JSON keys; the decimal and DateTime
            // casts and Convert.ToInt32 on the pin throw on a DBNull or non-numeric value.
            return new
            {
                Version = "1.1",
                TranDtls = new { TaxSch = "GST", SupTyp = "B2B", RegRev = "N", IgstOnIntra = "N" },
                DocDtls = new { Typ = "INV", No = Convert.ToString(head["inv_no"]).Trim(), Dt = ((DateTime)head["inv_dt"]).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) },
                SellerDtls = new { Gstin = Firm.FirmGSTIN, LglNm = Firm.FirmName, Addr1 = Firm.FirmAddress1, Addr2 = Firm.FirmAddress2, Loc = Firm.FirmCity, Pin = Convert.ToInt32(Firm.FirmPincode), Stcd = Firm.FirmStateCode },
                BuyerDtls = new
                {
                    Gstin = Convert.ToString(head["cus_gstin"]).Trim(),
                    LglNm = Convert.ToString(head["cus_nm"]).Trim(),
                    Pos = Convert.ToString(head["state_cd"]).Trim(),
                    Addr1 = Convert.ToString(head["cus_add1"]).Trim(),
                    Addr2 = Convert.ToString(head["cus_add2"]).Trim(),
                    Loc = Convert.ToString(head["cus_city"]).Trim(),
                    Pin = Convert.ToInt32(Convert.ToString(head["cus_pin"]).Trim()),
                    Stcd = Convert.ToString(head["state_cd"]).Trim()
                },
                ItemList = items,
                ValDtls = new
                {
                    AssVal = lines.Sum(l => (decimal)l["taxable_amt"]),
                    CgstVal = lines.Sum(l => (decimal)l["cgst"]),
                    SgstVal = lines.Sum(l => (decimal)l["sgst"]),
                    IgstVal = lines.Sum(l => (decimal)l["igst"]),
                    CesVal = lines.Sum(l => (decimal)l["cess"]),
                    RndOffAmt = (decimal)head["net_amt"] - itemsValue,
                    TotInvVal = head["net_amt"]
                }
            };
        }

        /// <summary>
        /// Used for each line's TotItemVal and for the invoice-level sum, so the two always agree.
        /// </summary>
        private static decimal ItemValue(DataRow line)
        {
            return (decimal)line["taxable_amt"] + (decimal)line["igst"] + (decimal)line["cgst"] + (decimal)line["sgst"] + (decimal)line["cess"];
        }

        /// <summary>
        /// The Fill label is added first, so the heading bar and button, docked later in z-order,
        /// take their edges before it fills what is left; CancelButton lets Escape close the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.altavexHeadingBar1 = new ALTAVEXHeadingBar();
            this.messageLabel = new Label();
            this.closeButton = new ALTAVEXButton();
            this.SuspendLayout();
            // 
            // altavexHeadingBar1
            // 
            this.altavexHeadingBar1.Dock = DockStyle.Top;
            this.altavexHeadingBar1.HeadingFont = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.altavexHeadingBar1.Name = "altavexHeadingBar1";
            this.altavexHeadingBar1.Size = new Size(640, 42);
            // 
            // messageLabel
            // 
            this.messageLabel.Dock = DockStyle.Fill;
            this.messageLabel.Font = new Font("Segoe UI Semibold", 11F);
            this.messageLabel.ForeColor = Color.Navy;
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Padding = new Padding(12);
            this.messageLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // closeButton
            // 
            this.closeButton.Dock = DockStyle.Bottom;
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(640, 40);
            this.closeButton.Text = "Close";
            this.closeButton.Click += (sender, e) => Close();
            // 
            // EInvoiceUI
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new Size(640, 220);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.altavexHeadingBar1);
            this.Name = "EInvoiceUI";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "JalsaVan - E-Invoice";
            this.ResumeLayout(false);
        }
    }
}
