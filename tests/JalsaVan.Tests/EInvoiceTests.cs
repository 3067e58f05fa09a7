/*
 * Builds e-invoice JSON through EInvoiceUI for a single invoice and through EInvoiceBulkUI for all
 * invoices of one date, then reads the files back from the firm data folder. Each form does its
 * work while it is being constructed. Each test therefore only creates the form inside using, then
 * inspects the written file or the form's messageLabel.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalsaVan.Tests
{
    public class EInvoiceTests
    {
        [Fact]
        public void OneInvoiceIsWrittenAsEInvoiceJson()
        {
            // The arguments are the firm code, the series and the number; "T0" with "00001" gives
            // invoice T000001 and the file EINV_T000001.json.
            using (new EInvoiceUI("ZGM", "T0", "00001"))
            {
                JObject eInvoice = JObject.Parse(File.ReadAllText(Path.Combine(ConnectionInfo.FirmDataFolderPath, "EINV_T000001.json")));
                Assert.Equal("24AAACZ4321K1ZE", (string)eInvoice["SellerDtls"]["Gstin"]);
                Assert.Equal("24ABCDE1234F1Z6", (string)eInvoice["BuyerDtls"]["Gstin"]);
                // Both pin codes must be written as JSON numbers, not as strings.
                Assert.Equal(new[] { JTokenType.Integer, JTokenType.Integer }, new[] { eInvoice["SellerDtls"]["Pin"].Type, eInvoice["BuyerDtls"]["Pin"].Type });
                Assert.Equal(380001, (int)eInvoice["BuyerDtls"]["Pin"]);
                Assert.Equal("05/04/2022", (string)eInvoice["DocDtls"]["Dt"]);
                JToken paracetamol = eInvoice["ItemList"].First(i => (string)i["HsnCd"] == "30049099");
                Assert.Equal(1000m, (decimal)paracetamol["AssAmt"]);
                Assert.Equal(60m, (decimal)paracetamol["SgstAmt"]);
                // TotItemVal 1120 is the assessable 1000 plus SGST 60 plus an equal CGST of 60.
                Assert.Equal(1120m, (decimal)paracetamol["TotItemVal"]);
                JToken totals = eInvoice["ValDtls"];
                Assert.Equal(2000m, (decimal)totals["AssVal"]);
                Assert.Equal(85m, (decimal)totals["CgstVal"]);
                Assert.Equal(0m, (decimal)totals["IgstVal"]);
                // The invoice total must equal the sum of the item totals plus the rounding
                // amount.
                Assert.Equal((decimal)totals["TotInvVal"], eInvoice["ItemList"].Sum(i => (decimal)i["TotItemVal"]) + (decimal)totals["RndOffAmt"]);
            }
        }

        [Fact]
        public void TheBulkFileHoldsEachRegisteredInvoiceOfTheDate()
        {
            using (new EInvoiceBulkUI("ZGM", "10/04/2022"))
            {
                JArray eInvoices = JArray.Parse(File.ReadAllText(Path.Combine(ConnectionInfo.FirmDataFolderPath, "EINV_20220410.json")));
                // Only T000002 and T000005 of that date are written, in that order, to a file
                // named from the date.
                Assert.Equal(new[] { "T000002", "T000005" }, eInvoices.Select(e => (string)e["DocDtls"]["No"]));
                Assert.Equal(60m, (decimal)eInvoices[0]["ValDtls"]["IgstVal"]);
                Assert.Equal("27", (string)eInvoices[0]["BuyerDtls"]["Pos"]);
            }
        }

        /// <summary>An estimate (E) is no tax invoice: it is refused as one that does not exist.</summary>
        [Fact]
        public void AMissingInvoiceOrOneWithoutCustomerGSTINIsRefused()
        {
            using (EInvoiceUI form = new EInvoiceUI("ZGM", "E0", "00001"))
            {
                // A missing invoice and a non-tax series get the same message, and no file is
                // written for either.
                Assert.Equal("Sale invoice E000001 does not exist.", form.Controls["messageLabel"].Text);
                Assert.False(File.Exists(Path.Combine(ConnectionInfo.FirmDataFolderPath, "EINV_E000001.json")));
            }
            using (EInvoiceUI form = new EInvoiceUI("ZGM", "T0", "09999"))
            {
                Assert.Equal("Sale invoice T009999 does not exist.", form.Controls["messageLabel"].Text);
                Assert.False(File.Exists(Path.Combine(ConnectionInfo.FirmDataFolderPath, "EINV_T009999.json")));
            }
            using (EInvoiceUI form = new EInvoiceUI("ZGM", "T0", "00003"))
            {
                Assert.StartsWith("The customer of sale invoice T000003 has no GSTIN", form.Controls["messageLabel"].Text);
                Assert.False(File.Exists(Path.Combine(ConnectionInfo.FirmDataFolderPath, "EINV_T000003.json")));
            }
        }
    }
}
