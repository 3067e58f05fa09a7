/*
 * Saves custom report designs through the save dialog, reopens each one the way the saved-report
 * list does, and checks the rows the view binds to its grid. For mail it also checks the .xls file
 * and the mail that is written. Save sets the static CustomReportConfig fields the dialog reads,
 * records each generated name, and reads the stored row back. Open builds the filter dialog from
 * that row, answers it through FilterDialogRun, and waits until the view's grid holds its
 * DataTable. Dispose deletes every recorded design from custrep, and also deletes the file a mail
 * test wrote.
 */
extern alias app;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace JalsaVan.Tests
{
    public class CustomReportTests : IDisposable
    {
        /// <summary>
        /// Names of the designs saved during this test; Dispose deletes each one from custrep by
        /// this name.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _saved = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Path of the .xls file a mail test wrote; it stays null when no file was written, and
        /// Dispose checks for that before deleting.
        /// </summary>
        private string _written;

        /// <summary>The designs a test saved are taken out of the store again, and the file it wrote off the desktop.</summary>
        public void Dispose()
        {
            if (_written != null)
                File.Delete(_written);
            foreach (string name in _saved)
                new app::System.Data.OleDb.OleDbCommand("DELETE FROM custrep WHERE rep_name = '" + name + "'",
                    new app::System.Data.OleDb.OleDbConnection(Properties.Settings.Default.ConnectionStringPharma5)).ExecuteNonQuery();
        }

        /// <summary>Saves a design through the save dialog, as the filter step hands it on, and reads it back from the store.</summary>
        private DataRow Save(string type, string[] columns, string[] filters, bool grouped)
        {
            ALTAVEXReportingHomeUI.LoadFirm("ZGM");
            // The TEST prefix plus eight hex characters of a new Guid gives each run its own name,
            // so the Single lookup at the end finds only this design.
            string name = "TEST " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _saved.Add(name);
            // The save dialog takes the type, columns and filters from these static fields, as if
            // the filter step had set them; they are set before the dialog is built.
            CustomReportConfig.Type = type;
            CustomReportConfig.Columns = columns;
            CustomReportConfig.Filters = filters;
            bool saved = false;
            using (CustomReportSaveUI save = new CustomReportSaveUI())
            {
                save.CustomReportSaved += (sender, e) => saved = true;
                save.Show();
                save.Controls.Find("nameTextBox", true)[0].Text = name;
                ((CheckBox)save.Controls.Find("groupedCheckBox", true)[0]).Checked = grouped;
                ((Button)save.Controls.Find("saveButton", true)[0]).PerformClick();
            }
            // The save counts as done only if the dialog raised CustomReportSaved during the
            // button click.
            Assert.True(saved);
            DataSetStockist.CustomReportsDataTable reports = new DataSetStockist.CustomReportsDataTable();
            new DataSetStockistTableAdapters.CustomReportsTableAdapter().Fill(reports);
            // Single throws unless exactly one stored row has this name.
            return reports.Select("rep_name = '" + name + "'").Single();
        }

        /// <summary>
        /// The design opened as the saved list opens it, for April to June with the given choices
        /// (when they are named, the dialog must offer those and no other) and the given picks;
        /// the view is left open.
        /// </summary>
        private static CustomReportViewUI Open(DataRow report, out DataTable rows, string choices = null, int parameter = -1, params string[] ids)
        {
            SelectFilterUI dialog = CustomReportListUI.CreateFilterDialog(report);
            // For choices such as "regUnreg=REGISTERED|stateCentral=STATE", the names before each
            // '=' are regUnreg and stateCentral. These must equal the choice controls the dialog
            // actually contains, taken in the fixed order regUnreg, stateCentral, cashCredit.
            if (choices != null)
                Assert.Equal(choices.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Split('=')[0]),
                    new[] { "regUnreg", "stateCentral", "cashCredit" }.Where(c => dialog.Controls.Find(c, true).Length > 0));
            UserInputParameters userInput = FilterDialogRun.Answer(dialog, choices ?? "", parameter, ids);
            CustomReportViewUI view = new CustomReportViewUI(report, userInput);
            DataGridView grid = (DataGridView)view.Controls.Find("dataGridView1", true)[0];
            // ExportRun.Pump keeps the view running until the grid's DataSource is a DataTable,
            // and the assert expects it to return nothing.
            Assert.Empty(ExportRun.Pump(view, () => !(grid.DataSource is DataTable)));
            rows = (DataTable)grid.DataSource;
            // The view is returned still open; callers dispose of it through using.
            return view;
        }

        [Fact]
        public void ASavedSaleReportShowsThePeriodsLinesWithItsColumnsAndTotal()
        {
            DataRow report = Save("SALE", new[] { "BILL_NO", "CUSTOMER_NAME", "TAXABLE_AMT" }, new[] { "CUSTOMER", "GST_RATE", "ITEMS" }, false);
            DataTable rows;
            using (Open(report, out rows))
            {
                // Column names are compared in lower case and must come back in the design's
                // order.
                Assert.Equal(new[] { "bill_no", "customer_name", "taxable_amt" }, rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName.ToLower()));
                // The last row is the total row, so Take leaves it out. Bill numbers are trimmed
                // and sorted, and T000001 appears twice because that bill has two lines.
                Assert.Equal(new[] { "R000001", "T000001", "T000001", "T000002", "T000003", "T000004", "T000005" }, rows.Rows.Cast<DataRow>().Take(rows.Rows.Count - 1).Select(r => Convert.ToString(r[0]).Trim()).OrderBy(b => b));
                // The total row sums TAXABLE_AMT, which is the third column: 254200 for the
                // period.
                Assert.Equal(254200m, Convert.ToDecimal(rows.Rows[rows.Rows.Count - 1][2]));
            }
        }

        /// <summary>
        /// Each type's design opens with a value picked in every choice its dialog offers, which
        /// are only those its query has the columns for; the party statement with one party picked
        /// under PARTY (by its short name) shows that party's lines alone.
        /// </summary>
        [Theory]
        [InlineData("PURCHASE", "TAX_CODE|BILL_TYPE|RECEIVE_DATE|RECEIVE_NO", "COMPANY|GST_RATE|HSN", "regUnreg=REGISTERED|stateCentral=STATE|cashCredit=CREDIT", null)]
        [InlineData("CREDITNOTECUST", "TAX_CODE|CREDIT_NOTE_NO|CREDIT_NOTE_DATE|REF_BILL_DATE", "CUSTOMER|COMPANY|GST_RATE", "regUnreg=REGISTERED|stateCentral=STATE", null)]
        [InlineData("DEBITNOTESUPP", "TAX_CODE|DEBIT_NOTE_NO|DEBIT_NOTE_DATE|REF_BILL_NO", "COMPANY|GST_RATE|HSN", "regUnreg=REGISTERED|stateCentral=CENTRAL", null)]
        [InlineData("PRODUCT", "BARCODE|CESS_RATE|COMPANY_CODE|COMPANY_MAIL1", "COMPANY|GST_RATE|HSN", "", null)]
        [InlineData("RECEIPT", "AMOUNT_CREDIT|AMOUNT_CREDIT_ADJUST|AMOUNT_CREDIT_CRN|AMOUNT_CREDIT_OPENING", "CUSTOMER|REPRESENTATIVE|SALE_SERIES", "regUnreg=REGISTERED|cashCredit=CREDIT", null)]
        [InlineData("PAYMENT", "AMOUNT_CREDIT|AMOUNT_CREDIT_ADJUST|AMOUNT_CREDIT_DRN|AMOUNT_CREDIT_OPENING", "SUPPLIER|PURCHASE_SERIES|SUPPLIER_AREA", "regUnreg=REGISTERED|cashCredit=CREDIT", null)]
        [InlineData("PARTYSALEPURCH", "TXN_TYPE|TAX_CODE|BILL_TYPE|RECEIVE_NO", "COMPANY|GST_RATE|HSN", "regUnreg=REGISTERED|stateCentral=STATE|cashCredit=CREDIT", null)]
        [InlineData("PARTYSTATEMENT", "PARTY_NAME|DOC_TYPE|DOC_NO|DOC_DATE|DR_AMT|CR_AMT|CLOSING_BALANCE", "CUSTOMER|SUPPLIER|PARTY", "regUnreg=REGISTERED|cashCredit=CREDIT", "SHREE")]
        public void EachReportTypeOpensWithTheSampleRows(string type, string columns, string filters, string choices, string party)
        {
            DataTable rows;
            // For the party statement, parameter 2 is PARTY, the third filter, and "SHREE" is the
            // short name picked in it. The other types pass -1 and no ids.
            using (Open(Save(type, columns.Split('|'), filters.Split('|'), false), out rows, choices, party == null ? -1 : 2, party))
            {
                // Every column the design names must appear among the grid's columns, compared in
                // lower case; the grid may carry extra columns.
                Assert.Subset(rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName.ToLower()).ToHashSet(), columns.ToLower().Split('|').ToHashSet());
                Assert.NotEmpty(rows.Rows);
                if (party != null)
                    Assert.All(rows.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["party_name"]).Trim()).Where(n => n != ""), n => Assert.Equal("SHREE MEDICAL STORES", n));
            }
        }

        /// <summary>
        /// A party statement without the closing balance column: grouped on the amounts alone
        /// (no other column to group by), and ungrouped.
        /// </summary>
        [Theory]
        [InlineData("DR_AMT|CR_AMT", true)]
        [InlineData("PARTY_NAME|DOC_NO|DOC_DATE|DR_AMT", false)]
        public void APartyStatementWithoutTheClosingBalanceShowsItsRows(string columns, bool grouped)
        {
            DataTable rows;
            // Both designs leave out CLOSING_BALANCE. The grouped one keeps only DR_AMT and
            // CR_AMT, so it has no column to group by, yet each design must still give rows.
            using (Open(Save("PARTYSTATEMENT", columns.Split('|'), new[] { "CUSTOMER", "SUPPLIER", "PARTY" }, grouped), out rows))
                Assert.NotEmpty(rows.Rows);
        }

        /// <summary>A purchase return line: its total quantity takes the return's sign as qty does, its total discount is discount plus scheme.</summary>
        [Fact]
        public void APartyPurchaseReturnLineKeepsItsSignsAndDiscountTotal()
        {
            // Inserts one return line (type 'R') into fatr0402 for receive R0003 and item I002.
            // The finally block deletes it by the same receive and item, so later tests do not see
            // it.
            ExportRun.Execute("INSERT INTO fatr0402 VALUES ('07', 'R0003', 'I002', 'B202', '2023-12-31', 'R', 10, 2, '', 30.00, 60.00, 300.00, 10.00, 30.00, 0.00, 5.00, 265.00, 0.00, 0.00, 0.00, 0.00, 0.00, 0.00, 26.50, 26.50)");
            try
            {
                DataTable rows;
                using (Open(Save("PARTYSALEPURCH", new[] { "RECEIVE_NO", "ITEM_CODE", "QTY", "QTY_TOTAL", "DISCOUNT_TOTAL" }, new[] { "COMPANY", "GST_RATE", "HSN" }, false), out rows))
                {
                    // Single picks out the inserted line by item and receive number, and fails if
                    // that line is missing or appears twice.
                    DataRow line = rows.Rows.Cast<DataRow>().Single(r => Convert.ToString(r["item_code"]).Trim() == "I002" && Convert.ToString(r["receive_no"]).Trim() == "R0003");
                    Assert.Equal(10m, Convert.ToDecimal(line["qty"]));
                    // The inserted row gives 10 and then 2 after its 'R'. The asserts expect qty
                    // 10, qty_total 12 (their sum), and a negative discount_total of -35 for the
                    // return.
                    Assert.Equal(12m, Convert.ToDecimal(line["qty_total"]));
                    Assert.Equal(-35m, Convert.ToDecimal(line["discount_total"]));
                }
            }
            finally
            {
                ExportRun.Execute("DELETE FROM fatr0402 WHERE rec_no = 'R0003' AND item_cd = 'I002'");
            }
        }

        [Fact]
        public void AGroupedReportSumsByItsOtherColumns()
        {
            // Grouped on CUSTOMER_CODE, TAXABLE_AMT is summed per customer, so C01 shows 2500. The
            // final total row still holds 254200, the same as the ungrouped sale report.
            DataRow report = Save("SALE", new[] { "CUSTOMER_CODE", "TAXABLE_AMT" }, new[] { "CUSTOMER", "GST_RATE", "ITEMS" }, true);
            DataTable rows;
            using (Open(report, out rows))
            {
                DataRow c01 = rows.Rows.Cast<DataRow>().Single(r => Convert.ToString(r[0]).Trim() == "C01");
                Assert.Equal(2500m, Convert.ToDecimal(c01[1]));
                Assert.Equal(254200m, Convert.ToDecimal(rows.Rows[rows.Rows.Count - 1][1]));
            }
        }

        [Fact]
        public void MailWritesTheXlsAndStartsTheMailProgramWithIt()
        {
            DataRow report = Save("PURCHASE", new[] { "RECEIVE_NO", "SUPPLIER_NAME", "TAXABLE_AMT" }, new[] { "SUPPLIER", "GST_RATE", "ITEMS" }, false);
            DataTable rows;
            // Parameter 0 is SUPPLIER, the first filter, and three suppliers are picked in it by
            // id.
            using (CustomReportViewUI view = Open(report, out rows, null, 0, "S01", "S02", "S03"))
            {
                // The test then watches the Outbox folder under this main folder path for the
                // mail.
                ConnectionInfo.MainFolderPath = ExportRun.Folder;
                string outbox = Path.Combine(ExportRun.Folder, "Outbox");
                // Files already in Outbox are counted first, so a new mail can be told apart from
                // earlier ones.
                int mailsBefore = Directory.Exists(outbox) ? Directory.GetFiles(outbox).Length : 0;
                ((Button)view.Controls.Find("altavexButton2", true)[0]).PerformClick();

                // The file is expected on the desktop, named from the firm name with underscores,
                // the design name, and the start and end of the period.
                string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    "ZENITH_GENERIC_MEDICALS_" + report["rep_name"].ToString().Trim() + "_20220401-20220630.xls");
                _written = file;
                using (FileStream stream = File.OpenRead(file))
                {
                    // Expected layout of the first sheet, with zero-based row indexes: the firm
                    // name in row 0, the period in row 8, the picked suppliers in row 9, the
                    // headers in row 10, three receipts in rows 11 to 13, and the TAXABLE_AMT
                    // total 13750 in row 14.
                    ISheet sheet = new HSSFWorkbook(stream).GetSheetAt(0);
                    Assert.Equal("ZENITH GENERIC MEDICALS", sheet.GetRow(0).GetCell(0).StringCellValue);
                    Assert.Equal("Report Period: 01-Apr-2022 - 30-Jun-2022", sheet.GetRow(8).GetCell(0).StringCellValue);
                    Assert.Equal("SUPPLIER: BANGALORE PHARMA SUPPLIERS, GUJARAT DRUG HOUSE, LOCAL HERBS", sheet.GetRow(9).GetCell(0).StringCellValue);
                    Assert.Equal("RECEIVE_NO", sheet.GetRow(10).GetCell(0).StringCellValue.ToUpper());
                    Assert.Equal(new[] { "R0003", "T0001", "T0002" }, Enumerable.Range(11, 3).Select(r => sheet.GetRow(r).GetCell(0).StringCellValue.Trim()).OrderBy(n => n));
                    Assert.Equal(13750.0, sheet.GetRow(14).GetCell(2).NumericCellValue);
                }

                DateTime end = DateTime.Now.AddSeconds(30);
                // The mail shows up after the click returns. Outbox is polled every 100 ms for up
                // to 30 seconds until it holds more files than before.
                while ((!Directory.Exists(outbox) || Directory.GetFiles(outbox).Length == mailsBefore) && DateTime.Now < end)
                    System.Threading.Thread.Sleep(100);
                // The last file in name order is read as this test's mail.
                string mail = File.ReadAllText(Directory.GetFiles(outbox).OrderBy(f => f).Last());
                Assert.Contains("From: ZENITH GENERIC MEDICALS", mail);
                Assert.Contains("Attachment: " + file, mail);
            }
        }
    }
}
