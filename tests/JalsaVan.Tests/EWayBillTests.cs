/*
 * Drives the e-way bill header dialog to pick documents for a supply type. It then exports them
 * through EWayBillExcelExportUI as a workbook or as JSON, and checks the lines, totals and tax
 * split written. Header fills in the dialog, loads the documents, marks each one with Space as a
 * user would, and presses OK. The dialog passes its EWayBillHeaderFields to the test through the
 * EWayBillHeaderEntered event, and each export is given those fields. When nothing is picked,
 * Header returns null.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalsaVan.Tests
{
    public class EWayBillTests
    {
        /// <summary>The e-way bill dialog for April to June: the supply type, then the given documents marked with Space.</summary>
        private static EWayBillHeaderFields Header(string supplyType, params string[] documents)
        {
            ALTAVEXReportingHomeUI.LoadFirm("ZGM");
            EWayBillHeaderFields fields = null;
            using (EWayBillHeaderUI dialog = new EWayBillHeaderUI())
            {
                // The fields arrive only through this event, so fields stays null if the dialog
                // refuses OK.
                dialog.EWayBillHeaderEntered += (sender, e) => fields = e.EWayBillHeaderFields;
                dialog.Show();
                ((ComboBox)dialog.Controls.Find("supplyType", true)[0]).SelectedItem = supplyType;
                dialog.Controls.Find("fromDate", true)[0].Text = "01/04/2022";
                dialog.Controls.Find("toDate", true)[0].Text = "30/06/2022";
                dialog.Controls.Find("transDate", true)[0].Text = "12/04/2022";
                dialog.Controls.Find("distance", true)[0].Text = "40";
                dialog.Controls.Find("vehicleNo", true)[0].Text = "GJ01AB1234";
                ((Button)dialog.Controls.Find("documentsButton", true)[0]).PerformClick();
                SearchAndSelectDGV pick = (SearchAndSelectDGV)dialog.Controls.Find("searchAndSelectDGV1", true)[0];
                for (int i = 0; i < 50 && pick.DataGridView.DataSource == null; i++)
                    Application.DoEvents();
                // An empty message means the documents loaded without a complaint.
                Assert.Equal("", dialog.Controls.Find("messageLabel", true)[0].Text);
                // Each document marked as the user does: its row made current, then Space.
                foreach (string document in documents)
                {
                    // The row is found by its id cell; First throws if the document is not in the
                    // list for this supply type and period.
                    pick.DataGridView.CurrentCell = pick.DataGridView.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells["id"].Value) == document).Cells["name"];
                    typeof(SearchAndSelectDGV).GetMethod("altavexTextBox1_KeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(pick, new object[] { pick.Controls.Find("altavexTextBox1", true)[0], new KeyEventArgs(Keys.Space) });
                }
                ((Button)dialog.Controls.Find("okButton", true)[0]).PerformClick();
                // A null result must come with the dialog's refusal message, which is the
                // empty-pick case.
                if (fields == null)
                    Assert.Equal("Pick the documents: Show Documents, then Space on each.", dialog.Controls.Find("messageLabel", true)[0].Text);
            }
            return fields;
        }

        [Fact]
        public void ASaleEWayBillWorkbookHasALineForEachItemOfThePickedInvoices()
        {
            EWayBillHeaderFields fields = Header("Sale", "T000001", "T000002");
            // The export writes into a copy of the template, so the template itself stays
            // unchanged.
            string path = ExportRun.CopyTemplate("EWayBill.xlsx");
            // A workbook export must report no messages, whereas a JSON export reports success.
            Assert.Empty(ExportRun.Run(() => new EWayBillExcelExportUI("EXCEL", path, fields)));

            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet sheet = workbook.Worksheet("eWayBill");
                // Rows 4 to 6 hold the three item lines, two for T000001 and one for T000002. An
                // empty document cell in row 7 shows there is no fourth line.
                var lines = Enumerable.Range(4, 3).Select(r => sheet.Row(r)).ToList();
                Assert.Equal("", sheet.Cell(7, 4).GetString());
                Assert.Equal(new[] { "T000001", "T000001", "T000002" }, lines.Select(l => l.Cell(4).GetString()));
                Assert.Equal(new DateTime(2022, 4, 5), lines[0].Cell(5).GetDateTime());
                // Column 28 joins each line's rates with '+'. Sorted, the strings show one line at
                // 12 in the third place, and two lines that split 2.50 plus 2.50 and 6.00 plus
                // 6.00.
                Assert.Equal(new[] { "0+0+12.00+0.00+0", "2.50+2.50+0+0.00+0", "6.00+6.00+0+0.00+0" }, lines.Select(l => l.Cell(28).GetString()).OrderBy(t => t));
                Assert.Equal("24AAACZ4321K1ZE", lines[0].Cell(7).GetString());
                // Column 41 carries the transport date that was typed into the dialog.
                Assert.Equal(new DateTime(2022, 4, 12), lines[2].Cell(41).GetDateTime());
            }
        }

        [Fact]
        public void ASaleEWayBillJsonHasOneBillPerInvoice()
        {
            EWayBillHeaderFields fields = Header("Sale", "T000001", "T000002");
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            Assert.Equal(new[] { "E-Way Bill JSON File Exported successfully!" }, ExportRun.Run(() => new EWayBillExcelExportUI("JSON", path, fields)));

            JArray bills = (JArray)JObject.Parse(File.ReadAllText(path))["billLists"];
            // The JSON holds one bill per invoice, in pick order, rather than one per line.
            Assert.Equal(new[] { "T000001", "T000002" }, bills.Select(b => (string)b["docNo"]));
            JToken local = bills[0], outstation = bills[1];
            Assert.Equal(2, local["itemList"].Count());
            Assert.Equal(2000m, (decimal)local["totalValue"]);
            Assert.Equal(85m, (decimal)local["cgstValue"]);
            // totInvValue 2170 is the taxable 2000 plus CGST 85 plus an equal SGST of 85.
            Assert.Equal(2170m, (decimal)local["totInvValue"]);
            Assert.Equal(60m, (decimal)outstation["igstValue"]);
            Assert.Equal(12m, (decimal)outstation["itemList"][0]["igstRate"]);
            // The outstation bill goes to state 27 and carries IGST, whereas the local bill
            // carries CGST.
            Assert.Equal(27, (int)outstation["toStateCode"]);
            Assert.Equal("12/04/2022", (string)outstation["transDocDate"]);
            Assert.Equal(40, (int)outstation["transDistance"]);
        }

        [Fact]
        public void APurchaseEWayBillComesFromTheSupplier()
        {
            EWayBillHeaderFields fields = Header("Purchase", "T0002");
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            ExportRun.Run(() => new EWayBillExcelExportUI("JSON", path, fields));

            JToken bill = JObject.Parse(File.ReadAllText(path))["billLists"].Single();
            // For a purchase the supply is inward ("I"). The document number is the supplier's own
            // bill number rather than the receipt id T0002, and fromGstin is the supplier's GSTIN.
            Assert.Equal("I", (string)bill["supplyType"]);
            Assert.Equal("MH-55", (string)bill["docNo"]);
            Assert.Equal("29AAACB1234C1ZB", (string)bill["fromGstin"]);
            Assert.Equal(5m, (decimal)bill["itemList"].Single()["igstRate"]);
            Assert.Equal(6300m, (decimal)bill["totInvValue"]);
        }

        /// <summary>A central line whose tax stands in both tax columns, added to T000002 for the run: both amounts are IGST.</summary>
        [Fact]
        public void ACentralLineTakesBothTaxColumnsAsIGST()
        {
            // Adds a line to T000002 that carries 45.00 in both tax columns; the finally block
            // removes it by invoice and batch B302.
            ExportRun.Execute("INSERT INTO fatr0102 VALUES ('T000002', 'I003', 'B302', '2023-09-30', 'S', 1, 0, '', 500.00, 600.00, 500.00, 0.00, 0.00, 0.00, 0.00, 0.00, 0.00, 500.00, 9.00, 9.00, 45.00, 45.00, 0.00, 0.00, 413.00)");
            try
            {
                EWayBillHeaderFields fields = Header("Sale", "T000002");
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
                ExportRun.Run(() => new EWayBillExcelExportUI("JSON", path, fields));
                JToken bill = JObject.Parse(File.ReadAllText(path))["billLists"].Single();
                // The 150 of IGST is T000002's existing 60 plus 45 and 45 from the added line,
                // while CGST stays 0.
                Assert.Equal(150m, (decimal)bill["igstValue"]);
                Assert.Equal(0m, (decimal)bill["cgstValue"]);
            }
            finally
            {
                ExportRun.Execute("DELETE FROM fatr0102 WHERE inv_no = 'T000002' AND batch_no = 'B302'");
            }
        }

        [Theory]
        [InlineData("Sales Return (Credit Note)", "C0001", "I", "CNT")]
        [InlineData("Purchase Return (Debit Note)", "D0001", "O", "OTH")]
        public void ANoteEWayBillIsMarkedWithItsDocumentType(string supplyType, string note, string supply, string docType)
        {
            EWayBillHeaderFields fields = Header(supplyType, note);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            ExportRun.Run(() => new EWayBillExcelExportUI("JSON", path, fields));
            JToken bill = JObject.Parse(File.ReadAllText(path))["billLists"].Single();
            // A sales return goes in as inward with document type CNT, and a purchase return goes
            // out with document type OTH.
            Assert.Equal(supply, (string)bill["supplyType"]);
            Assert.Equal(docType, (string)bill["docType"]);
        }

        [Fact]
        public void AnEmptyPickIsRefusedInTheDialog()
        {
            // With no document marked, OK is refused and Header returns null.
            Assert.Null(Header("Sale"));
        }
    }
}
