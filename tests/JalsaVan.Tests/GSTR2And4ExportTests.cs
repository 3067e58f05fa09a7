/*
 * Checks the GSTR-2 and GSTR-4 exports of the sample purchases from suppliers and, for GSTR-4, the
 * firm's turnover, over April to June 2022, or April to May for the annual return. Excel runs fill
 * a fresh template copy from ExportRun.CopyTemplate and are read back with ClosedXML; JSON runs
 * write to a new path from TempJson and are parsed with Newtonsoft. Some tests insert an extra
 * debit note into fatr1501 and fatr1502 before the export and delete it in finally. The output is
 * read only after that cleanup, because the file already holds what the run wrote.
 */
using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalsaVan.Tests
{
    public class GSTR2And4ExportTests
    {
        /// <summary>
        /// A single instance serves every test that uses it; none of them changes it.
        /// </summary>
        private static readonly UserInputParameters AprilToJune = new UserInputParameters { Period = new Period(new DateTime(2022, 4, 1), new DateTime(2022, 6, 30)) };

        private static string TempJson()
        {
            // A Guid name gives each JSON run its own file, so one run cannot read another's
            // output.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        }

        /// <summary>With the sample's notes, a debit note D0003 that refers to no bill (its bill date empty).</summary>
        [Fact]
        public void GSTR2FillsThePurchasesOfRegisteredSuppliersAndTheirNotes()
        {
            string path = ExportRun.CopyTemplate("GSTR2.xlsx");
            ExportRun.Execute("INSERT INTO fatr1501 VALUES ('D0003', '2022-06-20', 'SUPP', 'S02', '', NULL, 'T', 'Goods', 0, 'C', 105.00); " +
                "INSERT INTO fatr1502 VALUES ('D0003', 'I002', 'B201', '2023-12-31', 'S', 1, 0, '', 100.00, 60.00, 100.00, 0, 0, 0, 0, 5.00, 0, 5.00, 0, 0, 0, 31.50, 'Y', 'SHORT EXPIRY')");
            try
            {
                Assert.Empty(ExportRun.Run(() => new GSTR2ExcelExportUI(path, AprilToJune)));
            }
            finally
            {
                ExportRun.Execute("DELETE FROM fatr1502 WHERE acc_no = 'D0003'; DELETE FROM fatr1501 WHERE acc_no = 'D0003'");
            }
            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet b2b = workbook.Worksheet("b2b");
                // Rows 5 and 6 hold the two bills of registered suppliers, P-101 and MH-55.
                Assert.Equal(new[] { "P-101", "MH-55" }, new[] { 5, 6 }.Select(r => b2b.Cell(r, 3).GetString()));
                Assert.Equal("24-Gujarat", b2b.Cell(6, 6).GetString());
                // Both columns of MH-55 hold 300, which is 5% of its 6000, the same tax the GSTR-4
                // JSON gives as integrated for this bill.
                Assert.Equal(300.0, b2b.Cell(6, 11).GetDouble());
                Assert.Equal(300.0, b2b.Cell(6, 16).GetDouble());
                IXLWorksheet cdnr = workbook.Worksheet("cdnr");
                // The inserted D0003 is written between D0001 and C0002.
                Assert.Equal(new[] { "D0001", "D0003", "C0002" }, new[] { 5, 6, 7 }.Select(r => cdnr.Cell(r, 2).GetString()));
                Assert.Equal(new DateTime(2022, 6, 20), cdnr.Cell(6, 3).GetDateTime());
                // D0003 has no bill, so its bill date cell stays empty rather than holding a
                // default date.
                Assert.True(cdnr.Cell(6, 5).IsEmpty());
                Assert.Equal("Inter State", cdnr.Cell(5, 9).GetString());
                Assert.Equal(15.0, cdnr.Cell(5, 13).GetDouble());
                // Row 5 is D0001; its bill date of 18-04-2022 is MH-55's, the bill that D0004 in
                // the GSTR-4 JSON test also refers to.
                Assert.Equal(new[] { new DateTime(2022, 5, 25), new DateTime(2022, 4, 18) }, new[] { 3, 5 }.Select(c => cdnr.Cell(5, c).GetDateTime()));
                Assert.Equal(750.0, workbook.Worksheet("exemp").Cell("C6").GetDouble());
                // HSN summary rows come out in ascending code order.
                Assert.Equal(new[] { "12119099", "30039011", "30049099" }, new[] { 5, 6, 7 }.Select(r => workbook.Worksheet("hsnsum").Cell(r, 1).GetString()));
            }
        }

        [Fact]
        public void GSTR4ExcelFillsPurchasesNotesAndTurnover()
        {
            string path = ExportRun.CopyTemplate("GSTR4.xlsx");
            Assert.Empty(ExportRun.Run(() => new GSTR4ExcelExportUI("EXCEL", path, AprilToJune)));
            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                // The firm's own GSTIN, the same value the GSTR-9 Home sheet holds.
                Assert.Equal("24AAACZ4321K1ZE", workbook.Worksheet("Home").Cell("B7").GetString());
                IXLWorksheet b2b = workbook.Worksheet("4-A&B(B2B)");
                Assert.Equal(new[] { "P-101", "MH-55" }, new[] { 7, 8 }.Select(r => b2b.Cell(r, 3).GetString()));
                // GSTR-4 lists C0002 before D0001, the reverse of the cdnr order in GSTR-2.
                Assert.Equal(new[] { "C0002", "D0001" }, new[] { 7, 8 }.Select(r => workbook.Worksheet("5B(CDNR)").Cell(r, 3).GetString()));
                Assert.Equal(200.0, workbook.Worksheet("6(TXOS)").Cell("C7").GetDouble());
                // 254000 is the outward taxable value of GSTR-1 (3000 b2b + 1000 b2cs + 250000
                // b2cl), and C7's 200 is the nil-rated value.
                Assert.Equal(254000.0, workbook.Worksheet("6(TXOS)").Cell("C8").GetDouble());
            }
        }

        /// <summary>
        /// With a second debit note to S02, D0004 on the same bill MH-55 with lines at two rates:
        /// each note carries its own lines, numbered from 1.
        /// </summary>
        [Fact]
        public void GSTR4JsonCarriesTheNoteTaxes()
        {
            string path = TempJson();
            ExportRun.Execute("INSERT INTO fatr1501 VALUES ('D0004', '2022-06-22', 'SUPP', 'S02', 'MH-55', '2022-04-18', 'T', 'Goods', 0, 'C', 162.00); " +
                "INSERT INTO fatr1502 VALUES ('D0004', 'I002', 'B201', '2023-12-31', 'S', 1, 0, '', 40.00, 60.00, 40.00, 0, 0, 0, 0, 5.00, 0, 2.00, 0, 0, 0, 31.50, 'Y', 'SHORT EXPIRY'), " +
                "('D0004', 'I001', 'B101', '2024-03-31', 'S', 1, 0, '', 100.00, 120.00, 100.00, 0, 0, 0, 0, 12.00, 0, 12.00, 0, 0, 0, 78.40, 'Y', 'SHORT EXPIRY')");
            try
            {
                Assert.Equal(new[] { "GSTR-4 JSON File Exported successfully!" }, ExportRun.Run(() => new GSTR4ExcelExportUI("JSON", path, AprilToJune)));
            }
            finally
            {
                ExportRun.Execute("DELETE FROM fatr1502 WHERE acc_no = 'D0004'; DELETE FROM fatr1501 WHERE acc_no = 'D0004'");
            }
            JObject gstr4 = JObject.Parse(File.ReadAllText(path));
            // The order of b2b entries isn't fixed by the test, so the GSTINs are sorted before
            // comparing.
            Assert.Equal(new[] { "24AAGFS5555M1ZR", "29AAACB1234C1ZB" }, gstr4["b2b"].Select(b => (string)b["ctin"]).OrderBy(c => c));
            // MH-55 of the supplier in Karnataka: 6000 at 5% is integrated tax
            JToken interState = gstr4["b2b"].Single(b => (string)b["ctin"] == "29AAACB1234C1ZB")["inv"].Single()["itms"].Single()["itm_det"];
            Assert.Equal(300m, (decimal)interState["iamt"]);
            Assert.Equal(0m, (decimal)interState["camt"]);
            var notes = gstr4["cdnr"].SelectMany(c => c["nt"]).ToList();
            // D0001 keeps its single line, even though D0004 on the same bill adds two.
            Assert.Single(notes.Single(n => (string)n["nt_num"] == "D0001")["itms"]);
            Assert.Equal(new[] { 1, 2 }, notes.Single(n => (string)n["nt_num"] == "D0004")["itms"].Select(i => (int)i["num"]));
            JToken creditNote = notes.Single(n => (string)n["nt_num"] == "C0002"), debitNote = notes.Single(n => (string)n["nt_num"] == "D0001");
            Assert.Equal(8.40m, (decimal)creditNote["itms"][0]["itm_det"]["samt"]);
            // Note dates are written day-month-year, separated by dashes.
            Assert.Equal("12-06-2022", (string)creditNote["nt_dt"]);
            Assert.Equal(15m, (decimal)debitNote["itms"][0]["itm_det"]["iamt"]);
            JToken taxable = gstr4["txos"]["itms"].Single(i => (int)i["rt"] == 1);
            Assert.Equal(254000m, (decimal)taxable["trnovr"]);
            // 1270 is half of 1% of 254000, the state share of the tax on turnover.
            Assert.Equal(1270m, (decimal)taxable["samt"]);
        }

        /// <summary>April and May: the taxable turnover 254000 less customer credit note C0001 (100).</summary>
        [Fact]
        public void GSTR4AnnualWritesTheYearsPurchasesAndTurnover()
        {
            UserInputParameters aprilToMay = new UserInputParameters { Period = new Period(new DateTime(2022, 4, 1), new DateTime(2022, 5, 31)) };
            string path = ExportRun.CopyTemplate("GSTR4Annual.xlsx");
            // The period ends in May, so customer credit note C0001 falls inside it.
            Assert.Empty(ExportRun.Run(() => new GSTR4AnnualExcelExportUI("EXCEL", path, aprilToMay)));
            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet b2b = workbook.Worksheet("4A. B2B");
                Assert.Equal(new[] { "P-101", "MH-55" }, new[] { 7, 8 }.Select(r => b2b.Cell(r, 3).GetString()));
                // Column 10 of MH-55 holds its rate, 5.
                Assert.Equal(5.0, b2b.Cell(8, 10).GetDouble());
                Assert.Equal(253900.0, workbook.Worksheet("6. Inward outward supplies").Cell("E8").GetDouble());
            }

            string json = TempJson();
            // The messages of this run are not checked; only the file is read.
            ExportRun.Run(() => new GSTR4AnnualExcelExportUI("JSON", json, aprilToMay));
            JObject annual = JObject.Parse(File.ReadAllText(json));
            // Dates in dd-MM-yyyy form sort by day first, which gives the right order here only
            // because both fall in April.
            Assert.Equal(new[] { "01-04-2022", "18-04-2022" }, annual["b2b"].SelectMany(b => b["inv"]).Select(i => (string)i["idt"]).OrderBy(d => d));
            Assert.Equal(300m, (decimal)annual["b2b"].Single(b => (string)b["ctin"] == "29AAACB1234C1ZB")["inv"].Single()["itms"].Single()["itm_det"]["iamt"]);
            Assert.Equal(253900m, (decimal)annual["txos"]["itms"].Single(i => (int)i["rt"] == 1)["trnovr"]);
        }
    }
}
