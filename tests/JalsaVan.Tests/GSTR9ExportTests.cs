/*
 * Checks the GSTR-9 annual return in its three Excel layouts, and the GSTR-9A and GSTR-9C exports,
 * for April 2022 to March 2023. ExportGSTR9 looks up a layout's template in
 * SelectGSTR9OptionsUI.Layouts, copies it, runs GSTR9ExcelExportUI with that layout, asserts that
 * no messages came back and opens the result. Row reads a run of numeric cells for comparison.
 * Year sets the two GSTR9Parameters choices, which change the HSN summaries: they decide whether
 * taxes come from each code's total taxable value or from its lines, and whether credit and debit
 * notes adjust the summary.
 */
using System;
using System.Linq;
using ClosedXML.Excel;
using Xunit;

namespace JalsaVan.Tests
{
    public class GSTR9ExportTests
    {
        /// <summary>
        /// The defaults are the choices most tests use: taxes from the HSN total, with notes left
        /// out of the HSN summary.
        /// </summary>
        private static UserInputParameters Year(bool calcGSTonHSNWiseTotalTaxable = true, bool adjustCNDNinHSNSummary = false)
        {
            return new UserInputParameters
            {
                Period = new Period(new DateTime(2022, 4, 1), new DateTime(2023, 3, 31)),
                GSTR9Parameters = new GSTR9Parameters(calcGSTonHSNWiseTotalTaxable, adjustCNDNinHSNSummary)
            };
        }

        /// <summary>Runs GSTR-9 in one layout on a copy of its template and opens what it wrote.</summary>
        private static XLWorkbook ExportGSTR9(string layout, UserInputParameters userInput)
        {
            string path = ExportRun.CopyTemplate(SelectGSTR9OptionsUITemplate(layout));
            Assert.Empty(ExportRun.Run(() => new GSTR9ExcelExportUI(path, userInput) { TemplateLayout = layout }));
            // The caller owns the returned workbook and disposes of it with using.
            return new XLWorkbook(path);
        }

        private static string SelectGSTR9OptionsUITemplate(string layout)
        {
            // Column 1 of each Layouts row holds the layout key and column 2 its template file; an
            // unknown key throws instead of copying some other template.
            for (int i = 0; i < SelectGSTR9OptionsUI.Layouts.GetLength(0); i++)
                if (SelectGSTR9OptionsUI.Layouts[i, 1] == layout)
                    return SelectGSTR9OptionsUI.Layouts[i, 2];
            throw new ArgumentException(layout);
        }

        private static double[] Row(IXLWorksheet sheet, int row, int fromColumn, int toColumn)
        {
            // Both ends are inclusive: columns 6 to 10 give five values.
            return Enumerable.Range(fromColumn, toColumn - fromColumn + 1).Select(c => sheet.Cell(row, c).GetDouble()).ToArray();
        }

        [Fact]
        public void GSTR9FillsTheYearsOutwardSuppliesITCTaxAndHSN()
        {
            using (XLWorkbook workbook = ExportGSTR9("", Year()))
            {
                Assert.Equal("24AAACZ4321K1ZE", workbook.Worksheet("Home").Cell("B7").GetString());
                IXLWorksheet outward = workbook.Worksheet("4 Outward");
                // taxable, central, state, integrated, cess: B2C, B2B, credit and debit notes
                Assert.Equal(new[] { 251020.60, 91.86, 91.86, 30000, 0 }, Row(outward, 7, 6, 10));
                // B2B row: 3000 taxable, 97.50 central, 97.50 state and 60 integrated, the same
                // totals as the GSTR-1 JSON.
                Assert.Equal(new[] { 3000, 97.50, 97.50, 60, 0 }, Row(outward, 8, 6, 10));
                Assert.Equal(new[] { 100.0, 6, 6, 0, 0 }, Row(outward, 16, 6, 10));
                Assert.Equal(new[] { 100.0, 0, 0, 12, 0 }, Row(outward, 17, 6, 10));
                // Rows 11 to 13 of column D: only the middle row holds the 200 nil-rated value.
                Assert.Equal(new[] { 0.0, 200, 0 }, Enumerable.Range(11, 3).Select(r => workbook.Worksheet("5 Outward").Cell(r, 4).GetDouble()));
                // purchase tax less the debit note to S02 (IGST 15) plus S01's credit note (8.40 each)
                Assert.Equal(new[] { 428.40, 428.40, 285, 0 }, Row(workbook.Worksheet("6 ITC availed"), 8, 5, 8));
                // Integrated 30072 = 30000 + 60 + 12 (debit note D0002); central and state 183.36
                // = 91.86 + 97.50 − 6 (credit note C0001).
                Assert.Equal(new[] { 30072, 183.36, 183.36, 0 }, Enumerable.Range(7, 4).Select(r => workbook.Worksheet("9 Tax Paid").Cell(r, 4).GetDouble()));

                IXLWorksheet hsn = workbook.Worksheet("17 HSN Outward");
                Assert.Equal(new[] { "12119099", "21069099", "30039011", "30049099" }, Enumerable.Range(6, 4).Select(r => hsn.Cell(r, 2).GetString()));
                // the taxes of 21069099 come from its total taxable value 1020.60, not from its lines
                Assert.Equal(new[] { 1020.60, 18, 0, 91.85, 91.85 }, Row(hsn, 7, 6, 6).Concat(Row(hsn, 7, 8, 11)));
                // The taxes sum to 30060 + 60 + 60 = 30180, which is 12% of 251500.
                Assert.Equal(new[] { 251500.0, 12, 30060, 60, 60 }, Row(hsn, 9, 6, 6).Concat(Row(hsn, 9, 8, 11)));
                IXLWorksheet inward = workbook.Worksheet("18 HSN Inward");
                Assert.Equal(new[] { "12119099", "30039011", "30049099" }, Enumerable.Range(6, 3).Select(r => inward.Cell(r, 2).GetString()));
                // 7000 at 12% is 840, split as 420 central and 420 state.
                Assert.Equal(new[] { 7000.0, 12, 0, 420, 420 }, Row(inward, 8, 6, 6).Concat(Row(inward, 8, 8, 11)));
            }
        }

        [Fact]
        public void TheGSTR9ChoicesChangeTheHSNSummary()
        {
            // Taxes from the lines, with notes adjusted into the HSN summary.
            using (XLWorkbook workbook = ExportGSTR9("", Year(false, true)))
            {
                IXLWorksheet hsn = workbook.Worksheet("17 HSN Outward");
                // Rows are keyed by HSN code, so the checks don't depend on where each code lands.
                var rows = Enumerable.Range(6, 4).ToDictionary(r => hsn.Cell(r, 2).GetString());
                // the taxes as the bills hold them: 0.93 a line
                Assert.Equal(new[] { 91.86, 91.86 }, Row(hsn, rows["21069099"], 10, 11));
                // C0001 (100, CGST 6) is taken off and D0002 (100, IGST 12) added
                Assert.Equal(new[] { 251500.0, 12, 30072, 54, 54 }, Row(hsn, rows["30049099"], 6, 6).Concat(Row(hsn, rows["30049099"], 8, 11)));
                IXLWorksheet inward = workbook.Worksheet("18 HSN Inward");
                var inwardRows = Enumerable.Range(6, 3).ToDictionary(r => inward.Cell(r, 2).GetString());
                // S01's credit note adds 140, the debit note to S02 takes off 300
                Assert.Equal(7140.0, inward.Cell(inwardRows["30049099"], 6).GetDouble());
                Assert.Equal(5700.0, inward.Cell(inwardRows["30039011"], 6).GetDouble());
            }
        }

        [Fact]
        public void TheLayoutWithout9TaxPaidSplitsTheBillsItself()
        {
            // In the New layout the note rows sit one row higher, 15 instead of 16.
            using (XLWorkbook workbook = ExportGSTR9("New", Year()))
            {
                IXLWorksheet outward = workbook.Worksheet("4 Outward");
                Assert.Equal(new[] { 251020.60, 91.86, 91.86, 30000, 0 }, Row(outward, 7, 6, 10));
                Assert.Equal(new[] { 100.0, 6, 6, 0, 0 }, Row(outward, 15, 6, 10));
                Assert.Equal(200.0, workbook.Worksheet("5 Outward").Cell("D11").GetDouble());
                Assert.Equal(new[] { 428.40, 428.40, 285, 0 }, Row(workbook.Worksheet("6 ITC availed"), 8, 5, 8));
                Assert.Equal("30049099", workbook.Worksheet("17 HSN Outward").Cell("B9").GetString());
            }
        }

        [Fact]
        public void TheLayoutOfPartsIToIVFillsEachPart()
        {
            // In the Old layout each part is its own sheet, and the numbers start in column 3.
            using (XLWorkbook workbook = ExportGSTR9("Old", Year()))
            {
                Assert.Equal("24AAACZ4321K1ZE", workbook.Worksheet("PartI").Cell("C4").GetString());
                IXLWorksheet partII = workbook.Worksheet("PartII");
                Assert.Equal(new[] { 251020.60, 91.86, 91.86, 30000, 0 }, Row(partII, 6, 3, 7));
                Assert.Equal(new[] { 100.0, 6, 6, 0, 0 }, Row(partII, 14, 3, 7));
                Assert.Equal(200.0, partII.Cell("C26").GetDouble());
                Assert.Equal(new[] { 428.40, 428.40, 285, 0 }, Row(workbook.Worksheet("PartIII"), 7, 4, 7));
                Assert.Equal(30072.0, workbook.Worksheet("PartIV").Cell("C5").GetDouble());
                Assert.Equal("30049099", workbook.Worksheet("HSN_SALE").Cell("A8").GetString());
                Assert.Equal("30049099", workbook.Worksheet("HSN_PURCHASE").Cell("A7").GetString());
            }
        }

        [Fact]
        public void GSTR9AWritesTurnoverPurchasesAndTaxOnTurnover()
        {
            string path = ExportRun.CopyTemplate("GSTR9A.xlsx");
            Assert.Empty(ExportRun.Run(() => new GSTR9AExcelExportUI(path, Year())));
            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet partII = workbook.Worksheet("Pt II");
                // rated sales, less C0001 and plus D0002 (100 each)
                Assert.Equal(254020.60, partII.Cell("E8").GetDouble());
                Assert.Equal(200.0, partII.Cell("E11").GetDouble());
                // 13000 = 7000 + 6000 of purchases: 420 central and 420 state on the 12% bill, 300
                // integrated on the 5% one.
                Assert.Equal(new[] { 13000.0, 420, 420, 300, 0 }, Row(partII, 22, 4, 8));
                // 1270.103 is 0.5% of 254020.60, compared to 3 decimals.
                Assert.Equal(1270.103, workbook.Worksheet("Pt III").Cell("D8").GetDouble(), 3);
            }
        }

        /// <summary>A close asked as soon as the window shows waits for the export to finish.</summary>
        [Fact]
        public void GSTR9CReconcilesTurnoverTaxAndITC()
        {
            string path = ExportRun.CopyTemplate("GSTR9C.xlsx");
            Assert.Empty(ExportRun.Run(() =>
            {
                GSTR9CExcelExportUI export = new GSTR9CExcelExportUI(path, Year());
                export.Shown += (sender, e) => export.Close();
                return export;
            }));
            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                Assert.Equal("24AAACZ4321K1ZE", workbook.Worksheet("Home").Cell("D9").GetString());
                // PT III (9): the 12% sales less C0001 plus D0002
                // turnover 254220.60 (with the 200 nil rated) and its taxes 183.36 + 183.36 + 30072
                Assert.Equal(284659.32, workbook.Worksheet("PT II (5)").Cell("H6").GetDouble(), 2);
                Assert.Equal(200.0, workbook.Worksheet("PT II (7)").Cell("G7").GetDouble());
                // Columns 3, 5 to 7 and 9 hold taxable, central, state, integrated and cess;
                // columns 4 and 8 are skipped.
                Assert.Equal(new[] { 251500.0, 54, 54, 30072, 0 }, Row(workbook.Worksheet("PT III (9)"), 9, 3, 3).Concat(Row(workbook.Worksheet("PT III (9)"), 9, 5, 7)).Concat(Row(workbook.Worksheet("PT III (9)"), 9, 9, 9)));
                // the tax totals of row 23, cess in the cess column
                Assert.Equal(new[] { 183.36, 183.36, 30072, 0 }, Row(workbook.Worksheet("PT III (9)"), 23, 5, 7).Concat(Row(workbook.Worksheet("PT III (9)"), 23, 9, 9)));
                // Column 8, between integrated tax and cess, stays empty.
                Assert.True(workbook.Worksheet("PT III (9)").Cell(23, 8).IsEmpty());
                // 1141.80 is the ITC of 6 ITC availed: 428.40 + 428.40 + 285.
                Assert.Equal(1141.80, workbook.Worksheet("PT IV (12)").Cell("H6").GetDouble(), 2);
                Assert.Equal(13000 - 300 + 140.0, workbook.Worksheet("PT IV (14)").Cell("D6").GetDouble(), 2);
            }
        }
    }
}
