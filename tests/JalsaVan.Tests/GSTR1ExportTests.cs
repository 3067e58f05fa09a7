/*
 * Runs the GSTR-1 export over April to June 2022 in each of its forms and checks what it writes.
 * Each test builds a GSTR1ExcelExportUI with an output kind (EXCEL or JSON), a path, a period and
 * a version (V1, V2 or IFF), runs it through ExportRun.Run and gets back the messages it showed.
 * Excel runs write into a fresh template copy from ExportRun.CopyTemplate, read back with
 * ClosedXML; JSON runs write a new temporary file parsed with Newtonsoft. Tests that change shared
 * state, by inserting a note into fatr1501 and fatr1502 or moving hsn.txt aside, undo it in
 * finally so later tests see the sample data unchanged.
 */
using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalsaVan.Tests
{
    public class GSTR1ExportTests
    {
        /// <summary>
        /// Always a 2022 period from day 1 of fromMonth; toDay must exist in toMonth, or the
        /// DateTime constructor throws.
        /// </summary>
        private static UserInputParameters Period(int fromMonth, int toMonth, int toDay)
        {
            return new UserInputParameters { Period = new Period(new DateTime(2022, fromMonth, 1), new DateTime(2022, toMonth, toDay)) };
        }

        [Fact]
        public void TheExcelExportFillsB2BWithARowPerRegisteredInvoiceAndRate()
        {
            string path = ExportRun.CopyTemplate("GSTR1_V2.xlsx");
            var messages = ExportRun.Run(() => new GSTR1ExcelExportUI("EXCEL", path, Period(4, 6, 30), "V2"));

            // A successful Excel run shows no message, unlike the JSON run, which reports its
            // success.
            Assert.Empty(messages);
            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet b2b = workbook.Worksheet("b2b");
                // Rows 5 to 8 hold one row per invoice and rate, so T000001, with lines at 5% and
                // 12%, fills two rows; row 9 must stay empty after the last one.
                Assert.Equal(new[] { "T000001", "T000001", "T000002", "T000005" }, Enumerable.Range(5, 4).Select(r => b2b.Cell(r, 3).GetString()));
                Assert.Equal("", b2b.Cell(9, 3).GetString());
                Assert.Equal("27-Maharashtra", b2b.Cell(7, 6).GetString());
                Assert.Equal(new[] { 5.0, 12.0, 12.0, 5.0 }, Enumerable.Range(5, 4).Select(r => b2b.Cell(r, 11).GetDouble()));
                Assert.Equal(3000.0, Enumerable.Range(5, 4).Sum(r => b2b.Cell(r, 12).GetDouble()));
                // Row 3 counts distinct values, not rows: 2 recipients (the two ctin values of the
                // JSON) and 3 invoices (T000001, T000002, T000005) across the four rows.
                Assert.Equal(2.0, b2b.Cell(3, 1).GetDouble());
                Assert.Equal(3.0, b2b.Cell(3, 3).GetDouble());
                Assert.Equal("T000004", workbook.Worksheet("b2cl").Cell(5, 1).GetString());
                Assert.Equal(200.0, workbook.Worksheet("exemp").Cell(8, 2).GetDouble());
                Assert.Equal("C0001", workbook.Worksheet("cdnr").Cell(5, 3).GetString());
                // On the docs sheet, row 5 gives the first and last invoice of the period, and row
                // 6 a series that both starts and ends at R000001.
                Assert.Equal(new[] { "T000001", "T000005", "R000001", "R000001" }, new[] { "B5", "C5", "B6", "C6" }.Select(c => workbook.Worksheet("docs").Cell(c).GetString()));
                Assert.False(workbook.Worksheets.Contains("hsn(b2b)"));
            }
        }

        [Fact]
        public void TheJsonExportWritesTheSectionsOfThePeriod()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            var messages = ExportRun.Run(() => new GSTR1ExcelExportUI("JSON", path, Period(4, 6, 30), "V2"));

            Assert.Equal(new[] { "GSTR-1 JSON File Exported successfully!" }, messages);
            JObject gstr1 = JObject.Parse(File.ReadAllText(path));
            // fp is the month and year of the period's end: June 2022 becomes 062022.
            Assert.Equal("062022", (string)gstr1["fp"]);
            Assert.Equal(new[] { "24ABCDE1234F1Z6", "27AAPFU0939F1ZV" }, gstr1["b2b"].Select(b => (string)b["ctin"]));
            var items = gstr1["b2b"].SelectMany(b => b["inv"]).SelectMany(i => i["itms"]).Select(i => i["itm_det"]).ToList();
            Assert.Equal(3000m, items.Sum(i => (decimal)i["txval"]));
            // Each line carries either integrated or central tax, so a missing iamt or camt counts
            // as 0: 60 integrated and 97.5 central over 3000 taxable.
            Assert.Equal(60m, items.Sum(i => (decimal?)i["iamt"] ?? 0));
            Assert.Equal(97.5m, items.Sum(i => (decimal?)i["camt"] ?? 0));
            Assert.Equal(1000m, gstr1["b2cs"].Sum(b => (decimal)b["txval"]));
            Assert.Equal(250000m, gstr1["b2cl"].Single()["inv"].Single()["itms"].Single()["itm_det"].Value<decimal>("txval"));
            Assert.Equal(new[] { "C0001", "D0002" }, gstr1["cdnr"].SelectMany(c => c["nt"]).Select(n => (string)n["nt_num"]));
            Assert.Equal(200m, gstr1["nil"]["inv"].Sum(i => (decimal)i["nil_amt"]));
            // 254200 is the period's whole outward value: 3000 b2b + 1000 b2cs + 250000 b2cl + 200
            // nil.
            Assert.Equal(254200m, gstr1["hsn"]["data"].Sum(h => (decimal)h["txval"]));
            // 2515 sold at 12%, one returned on credit note C0001 and one billed on debit note D0002.
            Assert.Equal(2515m, (decimal)gstr1["hsn"]["data"].Single(h => (string)h["hsn_sc"] == "30049099" && (decimal)h["rt"] == 12)["qty"]);
            // The first document series runs from T000001 to T000005, the same range as the Excel
            // docs sheet.
            Assert.Equal(new[] { "T000001", "T000005" }, new[] { "from", "to" }.Select(k => (string)gstr1["doc_issue"]["doc_det"][0]["docs"][0][k]));
        }

        /// <summary>A credit note of the customer whose GSTIN is mistyped, added for the run: the JSON export names the customer.</summary>
        [Fact]
        public void TheJsonExportNamesTheNoteCustomerOfAWrongGSTIN()
        {
            // Note C0009 for customer C05 exists only for this run; finally deletes the lines of
            // fatr1502 before their note in fatr1501.
            ExportRun.Execute("INSERT INTO fatr1501 VALUES ('C0009', '2022-06-20', 'CUST', 'C05', '', NULL, 'T', 'Goods', 1, 'S', 112.00); " +
                "INSERT INTO fatr1502 VALUES ('C0009', 'I001', 'B101', '2024-03-31', 'S', 1, 0, '', 100.00, 120.00, 100.00, 0.00, 0.00, 0.00, 0.00, 6.00, 6.00, 6.00, 6.00, 0.00, 0.00, 78.40, 'Y', 'DAMAGED')");
            try
            {
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
                string message = ExportRun.Run(() => new GSTR1ExcelExportUI("JSON", path, Period(4, 6, 30), "V2")).Single();
                // Instead of the success message, the run returns a single message that names the
                // section and the customer.
                Assert.StartsWith("ERROR IN [CDNR]", message);
                Assert.Contains("[MISTYPED TRADERS]", message);
            }
            finally
            {
                ExportRun.Execute("DELETE FROM fatr1502 WHERE acc_no = 'C0009'; DELETE FROM fatr1501 WHERE acc_no = 'C0009'");
            }
        }

        [Fact]
        public void TheJsonExportAtQuarterEndRunsWithoutHsnTxt()
        {
            string hsn = Path.Combine(ExportRun.Folder, "hsn.txt");
            // Moved rather than deleted, so that finally can put it back for the other tests; the
            // HSN total must still come to 254200.
            File.Move(hsn, hsn + ".away");
            try
            {
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
                Assert.Equal(new[] { "GSTR-1 JSON File Exported successfully!" }, ExportRun.Run(() => new GSTR1ExcelExportUI("JSON", path, Period(4, 6, 30), "V2")));
                Assert.Equal(254200m, JObject.Parse(File.ReadAllText(path))["hsn"]["data"].Sum(h => (decimal)h["txval"]));
            }
            finally
            {
                File.Move(hsn + ".away", hsn);
            }
        }

        [Fact]
        public void TheV1ExcelWritesTheCreditNotesWithTheirDatesAsDates()
        {
            string path = ExportRun.CopyTemplate("GSTR1_V1.xlsx");
            Assert.Empty(ExportRun.Run(() => new GSTR1ExcelExportUI("EXCEL", path, Period(4, 6, 30), "V1")));
            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet cdnr = workbook.Worksheet("cdnr");
                Assert.Equal("C0001", cdnr.Cell(5, 4).GetString());
                // In the V1 layout the note number sits in column 4, and columns 3 and 5 hold real
                // dates, so GetDateTime can read them back.
                Assert.Equal(new[] { new DateTime(2022, 4, 5), new DateTime(2022, 5, 20) }, new[] { 3, 5 }.Select(c => cdnr.Cell(5, c).GetDateTime()));
            }
        }

        [Fact]
        public void IFFOutsideTheQuarterEndWritesOnlyB2BAndNotes()
        {
            string path = ExportRun.CopyTemplate("GSTR1_V2.xlsx");
            var messages = ExportRun.Run(() => new GSTR1ExcelExportUI("EXCEL", path, Period(4, 5, 31), "IFF"));

            Assert.Empty(messages);
            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                // With IFF and a period that ends in May, outside a quarter end, only these two
                // sheets are left, in this order.
                Assert.Equal(new[] { "b2b", "cdnr" }, workbook.Worksheets.Select(w => w.Name));
                Assert.Equal("T000001", workbook.Worksheet("b2b").Cell(5, 3).GetString());
                Assert.Equal("C0001", workbook.Worksheet("cdnr").Cell(5, 3).GetString());
            }
        }
    }
}
