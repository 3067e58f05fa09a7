/*
 * Runs a GSTR-1 export on a background task once the form is shown, and the form's marquee bar
 * stays up until the task posts a close back to the UI thread. The export goes either into an
 * Excel template opened through COM interop or into a JSON file built with Newtonsoft.Json. Rows
 * come from the typed table adapters and from direct OLE DB queries in GetDataTable, and
 * DataView.ToTable cuts them down to the column order each sheet or JSON section expects. The
 * _version and _gstr1FileType fields, set by the constructors, choose the column layouts, the
 * periods queried and the sections written. Each path that reaches its end or fails sets
 * excelLoaded before closing, which FormClosing needs before it lets the close through.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace JalsaVan
{
    public partial class GSTR1ExcelExportUI : Form
    {
        /// <summary>
        /// Target file. The Excel path opens this existing workbook read-write and saves it in
        /// place, so it must be a template that already holds the expected sheet names. The JSON
        /// path overwrites it with File.WriteAllText, and only after every validation has passed.
        /// </summary>
        private string savePath;
        /// <summary>
        /// Supplies Period.FromDate and Period.ToDate. The export methods receive it as a
        /// parameter, but GetDataTable reads this field directly, so the HSN queries from the
        /// cut-over onwards always use this period and ignore any narrower range a caller passes
        /// in.
        /// </summary>
        private UserInputParameters userInput;
        /// <summary>
        /// Set in the Shown handler just before the task starts. FormClosing measures elapsed time
        /// from here to decide whether a user close may go through before the export has finished.
        /// </summary>
        private DateTime startDateTime;

        /// <summary>
        /// Controls built by InitializeComponent in the designer part. label1 is retitled for JSON
        /// in the four-argument constructor, and the marquee progressBar1 animates while the
        /// background task runs.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        private ProgressBar progressBar1;
        private Label label1;
        private Label label2;
        /// <summary>
        /// The values compared against are "V1", "V2" and "IFF". B2B and CDNR column layouts treat
        /// anything other than "V2" or "IFF" as the V1 layout. "IFF" also limits output to b2b and
        /// cdnr unless toDate falls in a month divisible by 3.
        /// </summary>
        private string _version = "V1";
        /// <summary>
        /// Gate read by FormClosing. Every finishing path sets it to true before calling Close,
        /// because until it is true a user-reason close is cancelled during the first three
        /// minutes. It is written both on the worker task and inside lambdas posted to the UI
        /// thread.
        /// </summary>
        private bool excelLoaded = false;
        /// <summary>
        /// "JSON" selects ExportGSTR1JSON, and any other value, including the default, selects the
        /// Excel export. GetB2BDataTable and Get_CDNR_9B_DataTable also read it to choose a column
        /// projection, so it must be set before the export starts.
        /// </summary>
        private string _gstr1FileType = "EXCEL";
        /// <summary>
        /// HSN codes loaded from hsn.txt by GetHSNMasterDataTable. It stays null when the file does
        /// not exist, and both export paths then skip HSN code checking entirely instead of
        /// flagging every row.
        /// </summary>
        private DataTable _hsnMasterDataTable = null;

        /// <summary>
        /// Parameterless form: savePath and userInput stay null and the version stays "V1". Showing
        /// it starts an Excel export that fails on userInputParameters.Period inside the method's
        /// try, so the failure is shown and the form closes.
        /// </summary>
        public GSTR1ExcelExportUI()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Excel-only construction: _gstr1FileType keeps its "EXCEL" default, so Shown always runs
        /// ExportGSTR1.
        /// </summary>
        public GSTR1ExcelExportUI(string saveFilePath, UserInputParameters userInputParameters, string version)
        {
            InitializeComponent();

            _version = version;
            savePath = saveFilePath;
            userInput = userInputParameters;
        }

        /// <summary>
        /// Only the exact string "JSON" retitles the label and routes Shown to the JSON export. Any
        /// other type string produces the Excel export under the Excel title.
        /// </summary>
        public GSTR1ExcelExportUI(string gstr1FileType, string saveFilePath, UserInputParameters userInputParameters, string version)
        {
            InitializeComponent();

            _version = version;
            savePath = saveFilePath;
            userInput = userInputParameters;
            _gstr1FileType = gstr1FileType;

            if (gstr1FileType == "JSON")
                label1.Text = "Preparing GSTR-1 JSON";
        }

        /// <summary>
        /// Starts the export on a thread-pool task so the UI thread stays free to animate the
        /// marquee and process the close the task posts back later. The try/catch only covers
        /// starting the task; exceptions inside the task never reach it, which is why each export
        /// method catches its own.
        /// </summary>
        private void GSTR1ExcelExportUI_Shown(object sender, EventArgs e)
        {
            try
            {
                // Recorded before the task starts, so the three-minute allowance in FormClosing
                // counts from the moment the export begins.
                startDateTime = DateTime.Now;

                // The returned Task is discarded. Completion is signalled only by the BeginInvoke
                // calls that set excelLoaded and close the form.
                if (_gstr1FileType == "JSON")
                    System.Threading.Tasks.Task.Factory.StartNew(() => ExportGSTR1JSON(savePath, userInput));
                else
                    System.Threading.Tasks.Task.Factory.StartNew(() => ExportGSTR1(savePath, userInput));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Opens the template hidden and fills each sheet from row 5 through single-cell COM
        /// writes, then counts documents on "docs". It then deletes the sheets the period does not
        /// need, restores automatic calculation, shows Excel and saves. On success Excel is left
        /// running and visible for the user; only the failure path quits it.
        /// </summary>
        public void ExportGSTR1(string saveFilePath, UserInputParameters userInputParameters)
        {
            // Starts as null so the outer catch can tell whether an Excel instance was created and
            // needs quitting.
            Microsoft.Office.Interop.Excel.Application xlApp = null;
            Microsoft.Office.Interop.Excel.Workbook xlWorkBook;
            Microsoft.Office.Interop.Excel._Worksheet xlWorkSheet;
            Microsoft.Office.Interop.Excel.Range range = null;

            try
            {
                var fromDate = userInputParameters.Period.FromDate;
                var toDate = userInputParameters.Period.ToDate;

                // Missing.Value fills every optional COM parameter that should keep Excel's
                // default.
                object misValue = System.Reflection.Missing.Value;
                xlApp = new Microsoft.Office.Interop.Excel.Application();
                xlApp.Visible = false;
                // The positional arguments follow Workbooks.Open's order: ReadOnly is false, so
                // the later ActiveWorkbook.Save writes back to saveFilePath.
                // IgnoreReadOnlyRecommended is true, so no read-only prompt blocks the hidden
                // instance, and AddToMru is false.
                xlWorkBook = xlApp.Workbooks.Open(
                    saveFilePath, misValue, false, misValue, misValue,
                    misValue, true, misValue, misValue, misValue,
                    misValue, misValue, false, misValue, misValue);

                // Manual calculation stops Excel from recalculating the template after each of the
                // thousands of single-cell COM writes below. It is set back to automatic before
                // the workbook is shown to the user.
                xlApp.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;

                // Set when any HSN row has no match in the master list. It does not stop the
                // export; it only triggers the error box after the workbook is saved, while the
                // per-row detail goes into the Remark column.
                bool errorInHSN = false;

                System.Data.DataTable dataTable = null;

                // V1-> Nov 2024 Format | V2 -> From Dec 2024
                if (_version != "IFF")
                    dataTable = GetB2BDataTable(fromDate, toDate);
                else
                {
                    // For IFF, a toDate month divisible by 3 narrows b2b to that single month,
                    // from day 1 of toDate's month to toDate. For example, toDate in month 6 gives
                    // 6 % 3 == 0, so only month 6 is read; month 5 gives 2, so the full
                    // fromDate..toDate range is used.
                    if (toDate.Month % 3 == 0)
                        dataTable = GetB2BDataTable(new DateTime(toDate.Year, toDate.Month, 1), toDate);  // For Monthly Tab : Means last month of the quater with complete detail
                    else
                        dataTable = GetB2BDataTable(fromDate, toDate);
                }

                // Each sheet is looked up by name, so the template must contain "b2b" and every
                // other name used below. A missing sheet throws a COM exception that lands in the
                // outer catch, which quits Excel without saving.
                xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["b2b"];
                // Only the top-left cell A5 matters: Range.Cells[row, col] is relative to that
                // cell and may address cells outside the range. So Cells[1,1] is A5 and Cells[3,4]
                // is D7, and every column of the table lands in the right place even though the
                // range spans only column A.
                range = xlWorkSheet.Range["A5", "A" + (dataTable.Rows.Count + 5)];
                // One COM call per cell, in the DataTable's column order, which the ToTable
                // projections in the Get...DataTable methods fix to match the template's columns.
                // An empty table writes nothing and leaves the template rows untouched.
                for (int j = 0; j < dataTable.Rows.Count; j++)
                {
                    for (int k = 0; k < dataTable.Columns.Count; k++)
                    {
                        range.Cells[j + 1, k + 1] = dataTable.Rows[j][k];
                    }
                }

                // The header counts are optional: any failure here is swallowed and A3 and C3 keep
                // whatever the template held.
                try
                {
                    range = xlWorkSheet.Range["A3", "A3"];
                    // The b2b table has one row per tax rate per invoice, so counting invoices
                    // needs distinct (customer_gstin, invoice_no, invoice_date) first. An invoice
                    // with 5% and 12% lines adds two rows but counts once.
                    var cleanedDatatable = new DataView(dataTable).ToTable(true, "customer_gstin", "invoice_no", "invoice_date");
                    if (cleanedDatatable != null && cleanedDatatable.Rows != null)
                    {
                        // Relative to A3, Cells[1,3] is C3 and receives the invoice count, while
                        // Cells[1,1] is A3 and receives the number of distinct recipient GSTINs.
                        range.Cells[1, 3] = cleanedDatatable.Rows.Count;

                        DataTable distinctCustomers = new DataView(cleanedDatatable).ToTable(true, "customer_gstin");
                        if (distinctCustomers != null && distinctCustomers.Rows != null)
                        {
                            range.Cells[1, 1] = distinctCustomers.Rows.Count;
                        }
                    }
                }
                catch
                { }

                // b2cl and b2cs are filled for every non-IFF version, and for IFF only when
                // toDate's month is divisible by 3. In other IFF months these sheets are deleted
                // further down, so they are never filled there.
                if (_version != "IFF" || (_version == "IFF" && toDate.Month % 3 == 0))
                {
                    // b2cl uses the full fromDate..toDate period even in IFF quarter-end months,
                    // unlike b2b and cdnr, which narrow to the last month.
                    dataTable = GetB2CLDataTable(fromDate, toDate);
                    xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["b2cl"];
                    range = xlWorkSheet.Range["A5", "A" + (dataTable.Rows.Count + 5)];
                    for (int j = 0; j < dataTable.Rows.Count; j++)
                    {
                        for (int k = 0; k < dataTable.Columns.Count; k++)
                        {
                            range.Cells[j + 1, k + 1] = dataTable.Rows[j][k];
                        }
                    }

                    // b2cs rows are already aggregated by the fill; each row is copied as is into
                    // the next sheet row from row 5.
                    dataTable = GetB2CSDataTable(fromDate, toDate);
                    xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["b2cs"];
                    range = xlWorkSheet.Range["A5", "A" + (dataTable.Rows.Count + 5)];
                    for (int j = 0; j < dataTable.Rows.Count; j++)
                    {
                        for (int k = 0; k < dataTable.Columns.Count; k++)
                        {
                            range.Cells[j + 1, k + 1] = dataTable.Rows[j][k];
                        }
                    }
                }

                dataTable = null;

                // Same period rule as b2b: for IFF with a quarter-end toDate only that last month
                // is read, and otherwise the whole period.
                if (_version != "IFF")
                    dataTable = Get_CDNR_9B_DataTable(fromDate, toDate);
                else
                {
                    if (toDate.Month % 3 == 0)
                        dataTable = Get_CDNR_9B_DataTable(new DateTime(toDate.Year, toDate.Month, 1), toDate); // For Monthly Tab : Means last month of the quater with complete detail
                    else
                        dataTable = Get_CDNR_9B_DataTable(fromDate, toDate);
                }

                xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["cdnr"];
                range = xlWorkSheet.Range["A5", "A" + (dataTable.Rows.Count + 5)];
                // Unlike the other sheets, each cdnr cell write has its own try, so one cell Excel
                // refuses does not abandon the remaining notes.
                for (int j = 0; j < dataTable.Rows.Count; j++)
                {
                    for (int k = 0; k < dataTable.Columns.Count; k++)
                    {
                        try
                        {
                            range.Cells[j + 1, k + 1] = dataTable.Rows[j][k];
                        }
                        catch (Exception ex)
                        {
                            // Only a COM failure in the sixth column (k == 5) whose text contains
                            // both markers is reported, naming the row's column-2 value; writing
                            // then continues with the next cell. Every other failure is rethrown
                            // to the outer catch, which quits Excel.
                            if (k == 5 && Convert.ToString(ex).Contains("0x800A03EC") && Convert.ToString(ex).Contains(".COMException"))
                                MessageBox.Show("Invalid reference invoice date for credit/debit note no: [" + Convert.ToString(dataTable.Rows[j][2]) + "]  :\n\n" + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            else
                                throw ex;
                        }
                    }
                }

                // Same gating as b2cl/b2cs; the exemp, hsn and docs sheets are written only for
                // non-IFF versions or IFF quarter-end months.
                if (_version != "IFF" || (_version == "IFF" && toDate.Month % 3 == 0))
                {
                    dataTable = GetNilDataTable(fromDate, toDate);
                    xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["exemp"];
                    // Column B, rows 5 to 8, holds nil-rated totals in a fixed order: row 5
                    // registered with tax_code 'C', row 6 registered otherwise, row 7 unregistered
                    // with 'C', and row 8 unregistered otherwise. Columns C and D below follow the
                    // same row order for exempt and non-GST totals.
                    range = xlWorkSheet.Range["B5", "B8"];

                    // A blank customer_gstin counts as unregistered and a non-blank one as
                    // registered; tax_code 'C' is split from every other code. When no row
                    // matches, Compute returns DBNull, whose Convert.ToString is empty, so the
                    // check below skips the write and the template cell keeps its value.
                    object registeredState = dataTable.Compute("SUM(taxable_amt)", "customer_gstin<>'' AND tax_code<>'C'");
                    object unregisteredState = dataTable.Compute("SUM(taxable_amt)", "customer_gstin='' AND tax_code<>'C'");
                    object registeredCentral = dataTable.Compute("SUM(taxable_amt)", "customer_gstin<>'' AND tax_code='C'");
                    object unregisteredCentral = dataTable.Compute("SUM(taxable_amt)", "customer_gstin='' AND tax_code='C'");

                    if (registeredCentral != null && !string.IsNullOrWhiteSpace(Convert.ToString(registeredCentral)))
                        range.Cells[1, 1] = registeredCentral;
                    if (registeredState != null && !string.IsNullOrWhiteSpace(Convert.ToString(registeredState)))
                        range.Cells[2, 1] = registeredState;
                    if (unregisteredCentral != null && !string.IsNullOrWhiteSpace(Convert.ToString(unregisteredCentral)))
                        range.Cells[3, 1] = unregisteredCentral;
                    if (unregisteredState != null && !string.IsNullOrWhiteSpace(Convert.ToString(unregisteredState)))
                        range.Cells[4, 1] = unregisteredState;

                    // Exempt totals go into column C, rows 5 to 8, using the same four filters and
                    // row order as the nil-rated column.
                    dataTable = GetExemptDataTable(fromDate, toDate);
                    xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["exemp"];
                    range = xlWorkSheet.Range["C5", "C8"];

                    registeredState = dataTable.Compute("SUM(taxable_amt)", "customer_gstin<>'' AND tax_code<>'C'");
                    unregisteredState = dataTable.Compute("SUM(taxable_amt)", "customer_gstin='' AND tax_code<>'C'");
                    registeredCentral = dataTable.Compute("SUM(taxable_amt)", "customer_gstin<>'' AND tax_code='C'");
                    unregisteredCentral = dataTable.Compute("SUM(taxable_amt)", "customer_gstin='' AND tax_code='C'");

                    if (registeredCentral != null && !string.IsNullOrWhiteSpace(Convert.ToString(registeredCentral)))
                        range.Cells[1, 1] = registeredCentral;
                    if (registeredState != null && !string.IsNullOrWhiteSpace(Convert.ToString(registeredState)))
                        range.Cells[2, 1] = registeredState;
                    if (unregisteredCentral != null && !string.IsNullOrWhiteSpace(Convert.ToString(unregisteredCentral)))
                        range.Cells[3, 1] = unregisteredCentral;
                    if (unregisteredState != null && !string.IsNullOrWhiteSpace(Convert.ToString(unregisteredState)))
                        range.Cells[4, 1] = unregisteredState;

                    // Non-GST totals go into column D, rows 5 to 8, with the same filters and row
                    // order.
                    dataTable = GetNonGSTDataTable(fromDate, toDate);
                    xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["exemp"];
                    range = xlWorkSheet.Range["D5", "D8"];

                    registeredState = dataTable.Compute("SUM(taxable_amt)", "customer_gstin<>'' AND tax_code<>'C'");
                    unregisteredState = dataTable.Compute("SUM(taxable_amt)", "customer_gstin='' AND tax_code<>'C'");
                    registeredCentral = dataTable.Compute("SUM(taxable_amt)", "customer_gstin<>'' AND tax_code='C'");
                    unregisteredCentral = dataTable.Compute("SUM(taxable_amt)", "customer_gstin='' AND tax_code='C'");

                    if (registeredCentral != null && !string.IsNullOrWhiteSpace(Convert.ToString(registeredCentral)))
                        range.Cells[1, 1] = registeredCentral;
                    if (registeredState != null && !string.IsNullOrWhiteSpace(Convert.ToString(registeredState)))
                        range.Cells[2, 1] = registeredState;
                    if (unregisteredCentral != null && !string.IsNullOrWhiteSpace(Convert.ToString(unregisteredCentral)))
                        range.Cells[3, 1] = unregisteredCentral;
                    if (unregisteredState != null && !string.IsNullOrWhiteSpace(Convert.ToString(unregisteredState)))
                        range.Cells[4, 1] = unregisteredState;

                    // HSN Master Data
                    GetHSNMasterDataTable();

                    // The HSN layout is chosen by toDate alone. Before the cut-over date in the
                    // code, one combined "hsn" sheet is filled; on or after it, "hsn(b2b)" and
                    // "hsn(b2c)" are filled instead. A period that straddles the cut-over uses the
                    // split layout.
                    if (toDate < new DateTime(2025, 5, 1))
                    {
                        // Combined sales, credit note and debit note HSN totals, already grouped
                        // by hsn, description, uqc and rate.
                        dataTable = GetHSNDataTable(fromDate, toDate);

                        // The Remark column is appended after the eleven projected columns, so it
                        // lands in the twelfth sheet column (L). It is added only when there are
                        // rows and the master list was loaded; without hsn.txt no row is checked.
                        if (dataTable != null && dataTable.Rows.Count > 0 && _hsnMasterDataTable != null)
                        {
                            dataTable.Columns.Add(new DataColumn("Remark", typeof(string)));
                            string hsnError = "";
                            foreach (DataRow dataRow in dataTable.Rows)
                            {
                                hsnError = "";
                                // The row's hsn value is matched exactly against the trimmed lines
                                // of hsn.txt, so any code absent from the file gets the remark,
                                // even one that differs only in spacing or leading zeros.
                                DataRow[] dataRows = _hsnMasterDataTable.Select("HSN='" + dataRow["hsn"] + "'");
                                if (dataRows.Length == 0)
                                    hsnError += "INVALID HSN;   ";
                                dataRow["Remark"] = hsnError;

                                // Once true it stays true, so a single unmatched code anywhere in
                                // any HSN sheet raises the error box at the end.
                                if (!errorInHSN && !string.IsNullOrWhiteSpace(hsnError))
                                    errorInHSN = true;
                            }

                            // Commits the Remark edits; it does not change which values are
                            // written to the sheet.
                            dataTable.AcceptChanges();
                        }

                        // If the HSN table is empty the loop writes nothing and the sheet keeps
                        // its template rows.
                        xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["hsn"];
                        range = xlWorkSheet.Range["A5", "A" + (dataTable.Rows.Count + 5)];
                        for (int j = 0; j < dataTable.Rows.Count; j++)
                        {
                            for (int k = 0; k < dataTable.Columns.Count; k++)
                            {
                                range.Cells[j + 1, k + 1] = dataTable.Rows[j][k];
                            }
                        }
                    }

                    if (toDate >= new DateTime(2025, 5, 1))
                    {
                        // B2B HSN totals for customers with a GSTIN, built by GetHSNB2BDataTable
                        // from the direct queries, with credit notes subtracted and debit notes
                        // added.
                        dataTable = GetHSNB2BDataTable(fromDate, toDate);

                        if (dataTable != null && dataTable.Rows.Count > 0 && _hsnMasterDataTable != null)
                        {
                            // Same remark and flag logic as the combined sheet, so hsn(b2b) also
                            // gets its Remark in column L.
                            dataTable.Columns.Add(new DataColumn("Remark", typeof(string)));
                            string hsnError = "";
                            foreach (DataRow dataRow in dataTable.Rows)
                            {
                                hsnError = "";
                                DataRow[] dataRows = _hsnMasterDataTable.Select("HSN='" + dataRow["hsn"] + "'");
                                if (dataRows.Length == 0)
                                    hsnError += "INVALID HSN;   ";
                                dataRow["Remark"] = hsnError;

                                if (!errorInHSN && !string.IsNullOrWhiteSpace(hsnError))
                                    errorInHSN = true;
                            }

                            dataTable.AcceptChanges();
                        }

                        xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["hsn(b2b)"];
                        range = xlWorkSheet.Range["A5", "A" + (dataTable.Rows.Count + 5)];
                        for (int j = 0; j < dataTable.Rows.Count; j++)
                        {
                            for (int k = 0; k < dataTable.Columns.Count; k++)
                            {
                                range.Cells[j + 1, k + 1] = dataTable.Rows[j][k];
                            }
                        }
                    }

                    if (toDate >= new DateTime(2025, 5, 1))
                    {
                        // B2C HSN totals for sales to customers with a blank GSTIN; no credit or
                        // debit notes are merged into this table.
                        dataTable = GetHSNB2CDataTable(fromDate, toDate);

                        if (dataTable != null && dataTable.Rows.Count > 0 && _hsnMasterDataTable != null)
                        {
                            dataTable.Columns.Add(new DataColumn("Remark", typeof(string)));
                            string hsnError = "";
                            foreach (DataRow dataRow in dataTable.Rows)
                            {
                                hsnError = "";
                                DataRow[] dataRows = _hsnMasterDataTable.Select("HSN='" + dataRow["hsn"] + "'");
                                if (dataRows.Length == 0)
                                    hsnError += "INVALID HSN;   ";
                                dataRow["Remark"] = hsnError;

                                if (!errorInHSN && !string.IsNullOrWhiteSpace(hsnError))
                                    errorInHSN = true;
                            }

                            dataTable.AcceptChanges();
                        }

                        xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["hsn(b2c)"];
                        range = xlWorkSheet.Range["A5", "A" + (dataTable.Rows.Count + 5)];
                        for (int j = 0; j < dataTable.Rows.Count; j++)
                        {
                            for (int k = 0; k < dataTable.Columns.Count; k++)
                            {
                                range.Cells[j + 1, k + 1] = dataTable.Rows[j][k];
                            }
                        }
                    }

                    // Document summary
                    try
                    {
                        // Rows start at A5, one per non-empty invoice series followed by one
                        // credit note row. Cells addresses past A11 when more series exist, since
                        // Cells is not confined to the range.
                        xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["docs"];
                        range = xlWorkSheet.Range["A5", "A" + (5 + 6)];
                        int rowIndex = 0;

                        // Three prefixes times ten digits gives 30 series codes, "T0" through
                        // "R9", each queried separately. The query order here fixes the row order
                        // on the sheet.
                        string[] invoicePrefixes = { "T", "S", "R" };
                        foreach (string prefix in invoicePrefixes)
                        {
                            for (int seriesDigit = 0; seriesDigit <= 9; seriesDigit++)
                            {
                                var saleInvoiceNumbers = GetSaleDocumentSummary(fromDate, toDate, prefix + seriesDigit);
                                if (saleInvoiceNumbers != null && saleInvoiceNumbers.Rows.Count > 0)
                                {
                                    int invoiceCount = saleInvoiceNumbers.Rows.Count;
                                    // The label text differs by version so it matches the wording
                                    // each template's document type list expects.
                                    if (_version == "V2" || _version == "IFF")
                                        range.Cells[1 + rowIndex, 1] = "Invoices for outward supply";
                                    else
                                        range.Cells[1 + rowIndex, 1] = "Invoice for outward supply";
                                    // The first and last rows are taken as the series' from and to
                                    // numbers, which relies on Fill_SaleInvoiceNoList returning
                                    // invoice numbers in ascending order.
                                    range.Cells[1 + rowIndex, 2] = saleInvoiceNumbers.Rows[0]["invoice_no"];
                                    range.Cells[1 + rowIndex, 3] = saleInvoiceNumbers.Rows[invoiceCount - 1]["invoice_no"];

                                    // Substring(2, 5) skips the two-character series code and
                                    // reads the next five characters as the number, so "T300010"
                                    // gives 10. Shorter numbers or non-digits throw, and the catch
                                    // below shows the error with only the earlier rows written.
                                    int firstInvoiceNumber = Convert.ToInt32(Convert.ToString(saleInvoiceNumbers.Rows[0]["invoice_no"]).Substring(2, 5));
                                    int lastInvoiceNumber = Convert.ToInt32(Convert.ToString(saleInvoiceNumbers.Rows[invoiceCount - 1]["invoice_no"]).Substring(2, 5));

                                    // The expression simplifies to lastInvoiceNumber -
                                    // firstInvoiceNumber + 1, the span of the series. For first
                                    // "T300010", last "T300025" and 14 rows found, total = 16 and
                                    // cancelled = 16 - 14 = 2.
                                    range.Cells[1 + rowIndex, 4] = invoiceCount + ((lastInvoiceNumber - firstInvoiceNumber + 1) - invoiceCount);
                                    // Cancelled documents are the gaps in the series: span minus
                                    // found. Gaps at the ends of the range cannot be seen, because
                                    // the span starts and ends at numbers that exist.
                                    range.Cells[1 + rowIndex, 5] = (lastInvoiceNumber - firstInvoiceNumber + 1) - invoiceCount;
                                    // rowIndex advances only for series that returned invoices, so
                                    // the written rows stay contiguous with no blank lines for
                                    // empty series.
                                    ++rowIndex;
                                }
                            }
                        }

                        // The credit note row goes directly under the last invoice row written.
                        DataTable crNoteNumbers = GetCrNoteDocumentSummary(fromDate, toDate);
                        if (crNoteNumbers != null && crNoteNumbers.Rows.Count > 0)
                        {
                            int noteCount = crNoteNumbers.Rows.Count;
                            range.Cells[1 + rowIndex, 1] = "Credit Note";
                            range.Cells[1 + rowIndex, 2] = crNoteNumbers.Rows[0]["note_no"];
                            range.Cells[1 + rowIndex, 3] = crNoteNumbers.Rows[noteCount - 1]["note_no"];

                            // Credit note numbers are read as one prefix character and four
                            // digits. For first "C0003", last "C0012" and 8 notes, the span is 12
                            // - 3 + 1 = 10, giving a total of 10 and 2 cancelled.
                            int firstNoteNumber = Convert.ToInt32(Convert.ToString(crNoteNumbers.Rows[0]["note_no"]).Substring(1, 4));
                            int lastNoteNumber = Convert.ToInt32(Convert.ToString(crNoteNumbers.Rows[noteCount - 1]["note_no"]).Substring(1, 4));

                            range.Cells[1 + rowIndex, 4] = noteCount + ((lastNoteNumber - firstNoteNumber + 1) - noteCount);
                            range.Cells[1 + rowIndex, 5] = (lastNoteNumber - firstNoteNumber + 1) - noteCount;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A docs failure is reported but does not stop the export: the workbook is
                        // still saved and shown with whatever doc rows were written.
                        MessageBox.Show(ex.ToString());
                    }
                }

                // Remove unwanted worksheets
                if (_version == "IFF" && toDate.Month % 3 != 0)
                {
                    // DisplayAlerts is off so that Worksheet.Delete does not raise Excel's
                    // confirmation dialog, which would block the hidden instance with nobody to
                    // answer it.
                    xlApp.DisplayAlerts = false;

                    // In an IFF month not divisible by 3, every sheet except b2b and cdnr is
                    // removed, including the unfilled HSN and docs sheets. Each named sheet must
                    // exist, or the lookup throws into the outer catch.
                    xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["b2cl"];
                    xlWorkSheet.Delete();
                    xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["b2cs"];
                    xlWorkSheet.Delete();
                    xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["exemp"];
                    xlWorkSheet.Delete();
                    xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["hsn"];
                    xlWorkSheet.Delete();
                    xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["hsn(b2b)"];
                    xlWorkSheet.Delete();
                    xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["hsn(b2c)"];
                    xlWorkSheet.Delete();
                    xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["docs"];
                    xlWorkSheet.Delete();

                    xlApp.DisplayAlerts = true;
                }
                else
                {
                    // Keeps only the HSN layout filled under the same toDate rule: from the
                    // cut-over the combined "hsn" sheet goes, and before it the split b2b/b2c
                    // sheets go.
                    if (toDate >= new DateTime(2025, 5, 1))
                    {
                        xlApp.DisplayAlerts = false;
                        xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["hsn"];
                        xlWorkSheet.Delete();
                        xlApp.DisplayAlerts = true;
                    }
                    else
                    {
                        xlApp.DisplayAlerts = false;
                        xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["hsn(b2b)"];
                        xlWorkSheet.Delete();
                        xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["hsn(b2c)"];
                        xlWorkSheet.Delete();
                        xlApp.DisplayAlerts = true;
                    }
                }

                // Restored before Excel is shown, so the template's formulas recalculate over the
                // data just written.
                xlApp.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationAutomatic;
                // Excel becomes visible before the save and stays open for the user; this path
                // never calls Quit.
                xlApp.Visible = true;

                try
                {
                    // Saves to saveFilePath because the workbook was opened read-write. A failure,
                    // such as the file being locked, only shows a message; Excel stays open with
                    // the data unsaved.
                    xlApp.ActiveWorkbook.Save();
                }
                catch (System.Exception ex1)
                {
                    MessageBox.Show("Can not save file" + Environment.NewLine + ex1.Message);
                }

                try
                {
                    // Posted to the UI thread so the HSN warning is owned by this form.
                    // excelLoaded must be set before Close: a Close call made from code reaches
                    // FormClosing as UserClosing, and would be cancelled within the first three
                    // minutes.
                    this.BeginInvoke(new Action(() =>
                    {
                        if (errorInHSN)
                        {
                            MessageBox.Show(this, "ERRORS FOUND IN + [HSN]", "", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                        excelLoaded = true;
                        this.Close();
                    }));
                }
                catch
                { }

                // Only the references are dropped here; the Excel process keeps running with the
                // user's visible workbook.
                xlWorkSheet = null;
                xlWorkBook = null;
                xlApp = null;

                // Also set on the worker thread, in case the posted lambda above could not run.
                excelLoaded = true;
            }
            catch (Exception ex)
            {
                // The message is chosen by matching text fragments in ex.ToString(): the first
                // pair shows the not-installed notice, the second pair together with the word
                // "Column" shows the update prompt, and anything else shows the full exception
                // text.
                if (Convert.ToString(ex).Contains("0x80040154") && Convert.ToString(ex).Contains(".COMException"))
                    MessageBox.Show("Microsoft Excel not installed on this computer.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else if (Convert.ToString(ex).Contains("0x80004005") && Convert.ToString(ex).Contains("Column"))
                    MessageBox.Show("Please run SOFTWARE UPDATE in UTILITY menu before generating report.\n\n" + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(ex.ToString());

                // The export failed before Excel was shown: the hidden instance is quit, its
                // workbook unsaved.
                if (xlApp != null)
                {
                    xlApp.DisplayAlerts = false;
                    xlApp.Quit();
                }
                xlWorkSheet = null;
                xlWorkBook = null;
                xlApp = null;

                // The close is posted even after a failure, so the form never stays open waiting
                // on a task that has already ended.
                this.BeginInvoke(new Action(() =>
                {
                    excelLoaded = true;
                    this.Close();
                }));
            }
        }
        /// <summary>
        /// Both file types call this method. JSON uses the V2 fill but leaves out customer_name, so
        /// its rows have 12 columns. Excel in V2/IFF includes customer_name as the second column
        /// (13 columns), while V1 uses the older fill with neither customer_name nor app_tax_rate
        /// (11 columns). The ExportGSTR1JSON reader only asks for columns by name, so the column
        /// order matters to the sheet writer alone.
        /// </summary>
        private DataTable GetB2BDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR1ExcelDataTable gstr1ExcelDataTable = new DataSetStockist.GSTR1ExcelDataTable();
            DataTable b2BDataTable = null;

            if (_gstr1FileType == "JSON")
            {
                new DataSetStockistTableAdapters.GSTR1ExcelTableAdapter().Fill_GSTR1_B2B_V2(gstr1ExcelDataTable, fromDate, toDate);

                b2BDataTable = new DataView(gstr1ExcelDataTable).ToTable(false, "customer_gstin", "invoice_no", "invoice_date", "invoice_value",
               "pos", "reverse_charge", "app_tax_rate", "invoice_type", "ecom_gstin",
                "gst_rate", "taxable_amt", "cess");
            }
            else
            {
                // V1-> Nov 2024 Format | V2 -> From Dec 2024
                if (_version == "V2" || _version == "IFF")
                {
                    new DataSetStockistTableAdapters.GSTR1ExcelTableAdapter().Fill_GSTR1_B2B_V2(gstr1ExcelDataTable, fromDate, toDate);

                    b2BDataTable = new DataView(gstr1ExcelDataTable).ToTable(false, "customer_gstin", "customer_name", "invoice_no", "invoice_date", "invoice_value",
                   "pos", "reverse_charge", "app_tax_rate", "invoice_type", "ecom_gstin",
                    "gst_rate", "taxable_amt", "cess");
                }
                else
                {
                    new DataSetStockistTableAdapters.GSTR1ExcelTableAdapter().Fill_GSTR1_B2B(gstr1ExcelDataTable, fromDate, toDate);

                    b2BDataTable = new DataView(gstr1ExcelDataTable).ToTable(false, "customer_gstin", "invoice_no", "invoice_date", "invoice_value",
                   "pos", "reverse_charge", "invoice_type", "ecom_gstin",
                    "gst_rate", "taxable_amt", "cess");
                }
            }

            // invoice_date must arrive as yyyyMMdd text, or ParseExact throws and the export stops
            // through its catch. The dd-MMM-yyyy result is formatted with the current culture's
            // month abbreviations, and the JSON path later parses it back with Convert.ToDateTime
            // under that same culture.
            foreach (DataRow row in b2BDataTable.Rows)
            {
                row["invoice_date"] = DateTime.ParseExact(Convert.ToString(row["invoice_date"]), "yyyyMMdd", null).ToString("dd-MMM-yyyy");
                // pos is trimmed so the sheet cell holds clean text and the JSON path's
                // two-character state code comes from the start of the value.
                row["pos"] = Convert.ToString(row["pos"]).Trim();
            }

            return b2BDataTable;
        }
        /// <summary>
        /// B2CL invoices keep invoice_date exactly as the fill returns it; unlike b2b and cdnr, no
        /// yyyyMMdd conversion is applied here.
        /// </summary>
        private DataTable GetB2CLDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR1ExcelDataTable gstr1ExcelDataTable = new DataSetStockist.GSTR1ExcelDataTable();
            new DataSetStockistTableAdapters.GSTR1ExcelTableAdapter().Fill_GSTR1_B2CL(gstr1ExcelDataTable, fromDate, toDate);

            DataTable b2CLDataTable = new DataView(gstr1ExcelDataTable).ToTable(false, "invoice_no", "invoice_date", "invoice_value",
                "pos", "app_tax_rate", "gst_rate", "taxable_amt", "cess", "ecom_gstin");

            return b2CLDataTable;
        }
        /// <summary>
        /// Each returned row becomes one b2cs sheet row or one JSON b2cs entry; no further grouping
        /// is done here.
        /// </summary>
        private DataTable GetB2CSDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR1ExcelDataTable gstr1ExcelDataTable = new DataSetStockist.GSTR1ExcelDataTable();
            new DataSetStockistTableAdapters.GSTR1ExcelTableAdapter().Fill_GSTR1_B2CS(gstr1ExcelDataTable, fromDate, toDate);
            DataTable b2CSDataTable = new DataView(gstr1ExcelDataTable).ToTable(false, "type", "pos", "app_tax_rate", "gst_rate", "taxable_amt", "cess", "ecom_gstin");

            return b2CSDataTable;
        }

        /// <summary>
        /// JSON and V2/IFF merge customer credit notes and debit notes into one table with name and
        /// note_type columns. V1 uses credit notes alone, with the referenced invoice number and
        /// date and a reason column, and has no debit notes.
        /// </summary>
        private DataTable Get_CDNR_9B_DataTable(DateTime fromDate, DateTime toDate)
        {
            // Table 9B
            DataSetStockist.CrDrNoteDataTable creditNoteDataTable = new DataSetStockist.CrDrNoteDataTable();
            DataSetStockist.CrDrNoteDataTable debitNoteDataTable = new DataSetStockist.CrDrNoteDataTable();
            DataSetStockist.CrDrNoteDataTable crDrNoteDataTable = new DataSetStockist.CrDrNoteDataTable();

            DataTable crDrNoteEntry_CDNR_DataTable = null;

            if (_gstr1FileType == "JSON")
            {
                new DataSetStockistTableAdapters.CrDrNoteTableAdapter().Fill_CreditNote_Cust(creditNoteDataTable, fromDate, toDate);
                new DataSetStockistTableAdapters.CrDrNoteTableAdapter().Fill_DebitNote_Cust(debitNoteDataTable, fromDate, toDate);

                // Merging into a fresh table with the same typed schema puts credit note rows
                // before debit note rows, and that order carries through to the sheet rows.
                crDrNoteDataTable.Merge(creditNoteDataTable);
                crDrNoteDataTable.Merge(debitNoteDataTable);

                crDrNoteEntry_CDNR_DataTable = new DataView(crDrNoteDataTable).ToTable(false, "gstin", "name", "note_no", "note_date", "note_type", "pos", "reverse_charge",
              "supply_type", "note_value", "app_tax_rate", "gst_rate", "taxable_amt", "cess");
            }
            else
            {
                // V1-> Nov 2024 Format | V2 -> From Dec 2024
                if (_version == "V2" || _version == "IFF")
                {
                    new DataSetStockistTableAdapters.CrDrNoteTableAdapter().Fill_CreditNote_Cust(creditNoteDataTable, fromDate, toDate);
                    new DataSetStockistTableAdapters.CrDrNoteTableAdapter().Fill_DebitNote_Cust(debitNoteDataTable, fromDate, toDate);

                    crDrNoteDataTable.Merge(creditNoteDataTable);
                    crDrNoteDataTable.Merge(debitNoteDataTable);

                    crDrNoteEntry_CDNR_DataTable = new DataView(crDrNoteDataTable).ToTable(false, "gstin", "name", "note_no", "note_date", "note_type", "pos", "reverse_charge",
                  "supply_type", "note_value", "app_tax_rate", "gst_rate", "taxable_amt", "cess");
                }
                else
                {
                    new DataSetStockistTableAdapters.CrDrNoteTableAdapter().Fill_CreditNote_Cust(creditNoteDataTable, fromDate, toDate);

                    crDrNoteEntry_CDNR_DataTable = new DataView(creditNoteDataTable).ToTable(false, "gstin", "invoice_no", "invoice_date", "note_no", "note_date",
                   "note_type", "reason", "pos", "note_value",
                   "gst_rate", "taxable_amt", "cess", "pre_gst");
                }
            }

            foreach (DataRow row in crDrNoteEntry_CDNR_DataTable.Rows)
            {
                // note_date, and V1's invoice_date where the note has a bill, must also arrive as yyyyMMdd
                // text. pos is trimmed because later code takes its first two characters as the state code.
                row["note_date"] = DateTime.ParseExact(Convert.ToString(row["note_date"]), "yyyyMMdd", null).ToString("dd-MMM-yyyy");
                // Only the V1 layout has invoice_date, and a note without a referenced bill leaves
                // it blank. Blank values are skipped here, because ParseExact would throw on empty
                // text.
                if (crDrNoteEntry_CDNR_DataTable.Columns.Contains("invoice_date") && Convert.ToString(row["invoice_date"]).Trim() != "")
                    row["invoice_date"] = DateTime.ParseExact(Convert.ToString(row["invoice_date"]), "yyyyMMdd", null).ToString("dd-MMM-yyyy");
                row["pos"] = Convert.ToString(row["pos"]).Trim();
            }
            return crDrNoteEntry_CDNR_DataTable;
        }

        /// <summary>
        /// Nil-rated rows. The callers only read customer_gstin, tax_code and taxable_amt from this
        /// table, through their Compute filters.
        /// </summary>
        private DataTable GetNilDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR1ExcelDataTable gstr1ExcelDataTable = new DataSetStockist.GSTR1ExcelDataTable();
            new DataSetStockistTableAdapters.GSTR1ExcelTableAdapter().Fill_GSTR1_Nil(gstr1ExcelDataTable, fromDate, toDate);

            DataTable nilDataTable = new DataView(gstr1ExcelDataTable).ToTable(false, "customer_gstin", "customer_state_code", "gst_rate", "taxable_amt", "tax_code", "ecom_gstin");

            return nilDataTable;
        }

        /// <summary>
        /// Exempt rows, projected to the same six columns as the nil-rated table so the same
        /// Compute filters work on all three tables.
        /// </summary>
        private DataTable GetExemptDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR1ExcelDataTable gstr1ExcelDataTable = new DataSetStockist.GSTR1ExcelDataTable();
            new DataSetStockistTableAdapters.GSTR1ExcelTableAdapter().Fill_GSTR1_Exempt(gstr1ExcelDataTable, fromDate, toDate);

            DataTable exemptDatatable = new DataView(gstr1ExcelDataTable).ToTable(false, "customer_gstin", "customer_state_code", "gst_rate", "taxable_amt", "tax_code", "ecom_gstin");

            return exemptDatatable;
        }

        /// <summary>
        /// Non-GST rows, with the same projection and filters as the nil and exempt tables.
        /// </summary>
        private DataTable GetNonGSTDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR1ExcelDataTable gstr1ExcelDataTable = new DataSetStockist.GSTR1ExcelDataTable();
            new DataSetStockistTableAdapters.GSTR1ExcelTableAdapter().Fill_GSTR1_NonGST(gstr1ExcelDataTable, fromDate, toDate);

            DataTable nonGSTDatatable = new DataView(gstr1ExcelDataTable).ToTable(false, "customer_gstin", "customer_state_code", "gst_rate", "taxable_amt", "tax_code", "ecom_gstin");

            return nonGSTDatatable;
        }

        /// <summary>
        /// Merges sales, customer credit note and debit note HSN rows, forces codes starting with
        /// "99" to uqc "NA" and quantity 0, and then regroups by (hsn, description, uqc, gst_rate),
        /// summing every amount column. The result always has the eleven columns of the sheet
        /// layout, possibly with no rows.
        /// </summary>
        private DataTable GetHSNDataTable(DateTime fromDate, DateTime toDate)
        {
            DataTable mergedHSNDataTable = null;

            DataSetStockist.GSTR1ExcelDataTable hsnDatatable = new DataSetStockist.GSTR1ExcelDataTable();
            DataSetStockist.GSTR1ExcelDataTable hsn_CN_Cust_Datatable = new DataSetStockist.GSTR1ExcelDataTable();
            DataSetStockist.GSTR1ExcelDataTable hsn_DN_Cust_Datatable = new DataSetStockist.GSTR1ExcelDataTable();

            new DataSetStockistTableAdapters.GSTR1ExcelTableAdapter().Fill_GSTR1_HSN(hsnDatatable, fromDate, toDate);
            new DataSetStockistTableAdapters.GSTR1ExcelTableAdapter().Fill_GSTR1_HSN_CN_Cust_GSTWise(hsn_CN_Cust_Datatable, fromDate, toDate);
            new DataSetStockistTableAdapters.GSTR1ExcelTableAdapter().Fill_GSTR1_HSN_DN_Cust_GSTWise(hsn_DN_Cust_Datatable, fromDate, toDate);

            hsnDatatable.Merge(hsn_CN_Cust_Datatable);
            hsnDatatable.Merge(hsn_DN_Cust_Datatable);

            // Clone copies only the schema, giving an empty table of the same typed shape to hold
            // one summed row per group.
            mergedHSNDataTable = hsnDatatable.Clone();

            if (hsnDatatable != null)
            {
                foreach (DataRow dataRow in hsnDatatable.Rows)
                {
                    // Codes starting with "99" lose their unit and quantity before grouping. A
                    // non-blank code shorter than two characters makes Substring throw, which ends
                    // the export through the caller's catch.
                    if (!string.IsNullOrWhiteSpace(Convert.ToString(dataRow["hsn"])) && Convert.ToString(dataRow["hsn"]).Substring(0, 2) == "99")
                    {
                        dataRow["uqc"] = "NA";
                        dataRow["total_qty"] = 0;
                    }
                }
                // The uqc/quantity edits must happen before the distinct step below. Two "99" rows
                // that arrived with different uqc values both become "NA" and so fall into one
                // group.
                hsnDatatable.AcceptChanges();
            }

            if (hsnDatatable != null && hsnDatatable.Rows.Count > 0)
            {

                // The grouping key; rows that differ only in amounts or in other columns fold
                // together.
                DataTable distinctHSNDataTable = hsnDatatable.DefaultView.ToTable(true, "hsn", "description", "uqc", "gst_rate");

                foreach (DataRow drHSN in distinctHSNDataTable.Rows)
                {
                    DataRow dr = mergedHSNDataTable.NewRow();
                    dr["hsn"] = drHSN["hsn"];
                    dr["description"] = drHSN["description"];
                    dr["uqc"] = drHSN["uqc"];
                    dr["gst_rate"] = drHSN["gst_rate"];

                    // The filter rebuilds the group's key, with apostrophes doubled in description
                    // and uqc so the expression parses. Since the key came from these same rows,
                    // at least one row matches and CopyToDataTable, which throws on an empty
                    // selection, gets rows.
                    DataTable dataTable = hsnDatatable.Select("hsn='" + dr["hsn"] + "' AND gst_rate=" + dr["gst_rate"] + " AND description='" + Convert.ToString(dr["description"]).Replace("'", "''") + "' AND uqc='" + Convert.ToString(dr["uqc"]).Replace("'", "''") + "'").CopyToDataTable();

                    // Compute sums over the group's copy. A column that is entirely null sums to
                    // DBNull and is stored as null in the result row.
                    dr["total_qty"] = dataTable.Compute("SUM(total_qty)", "");
                    dr["total_value"] = dataTable.Compute("SUM(total_value)", "");
                    dr["taxable_amt"] = dataTable.Compute("SUM(taxable_amt)", "");
                    dr["igst"] = dataTable.Compute("SUM(igst)", "");
                    dr["sgst"] = dataTable.Compute("SUM(sgst)", "");
                    dr["cgst"] = dataTable.Compute("SUM(cgst)", "");
                    dr["cess"] = dataTable.Compute("SUM(cess)", "");

                    mergedHSNDataTable.Rows.Add(dr);
                }
            }

            // mergedHSNDataTable comes from Clone, so the null branch is not taken with this code.
            // The projection fixes the sheet's column order, with gst_rate sixth.
            if (mergedHSNDataTable == null)
                return null;
            else
                return mergedHSNDataTable.DefaultView.ToTable(false, "hsn", "description", "uqc", "total_qty", "total_value", "gst_rate", "taxable_amt", "igst", "sgst", "cgst", "cess");

        }

        /// <summary>
        /// Same regrouping as GetHSNDataTable, fed by the direct OLE DB queries for customers with
        /// a GSTIN. The credit note query returns negated amounts, so for the same hsn and rate,
        /// sales of 1000, a credit note of 200 and a debit note of 50 sum to 850. The date
        /// parameters are not passed on; GetDataTable reads userInput.Period.
        /// </summary>
        private DataTable GetHSNB2BDataTable(DateTime fromDate, DateTime toDate)
        {
            DataTable mergedHSNDataTable = null;

            DataTable hsnB2BdataTable = GetDataTable("HSN_B2B");
            DataTable hsnB2BCNCustDataTable = GetDataTable("HSN_CN_CUST");
            DataTable hsnB2BDNCustDataTable = GetDataTable("HSN_DN_CUST");

            // These tables have no primary key, so Merge appends rows. The credit and debit note
            // results carry central_taxable and state_taxable, which Merge adds as extra columns;
            // the final projection drops them.
            hsnB2BdataTable.Merge(hsnB2BCNCustDataTable);
            hsnB2BdataTable.Merge(hsnB2BDNCustDataTable);

            mergedHSNDataTable = hsnB2BdataTable.Clone();

            if (hsnB2BdataTable != null)
            {
                foreach (DataRow dataRow in hsnB2BdataTable.Rows)
                {
                    // Same "99" rule as the other HSN builders, applied before grouping so these
                    // codes share one "NA" group per description and rate.
                    if (!string.IsNullOrWhiteSpace(Convert.ToString(dataRow["hsn"])) && Convert.ToString(dataRow["hsn"]).Substring(0, 2) == "99")
                    {
                        dataRow["uqc"] = "NA";
                        dataRow["total_qty"] = 0;
                    }
                }
                hsnB2BdataTable.AcceptChanges();
            }

            if (hsnB2BdataTable != null && hsnB2BdataTable.Rows.Count > 0)
            {

                DataTable distinctHSNDataTable = hsnB2BdataTable.DefaultView.ToTable(true, "hsn", "description", "uqc", "gst_rate");

                foreach (DataRow drHSN in distinctHSNDataTable.Rows)
                {
                    DataRow dr = mergedHSNDataTable.NewRow();
                    dr["hsn"] = drHSN["hsn"];
                    dr["description"] = drHSN["description"];
                    dr["uqc"] = drHSN["uqc"];
                    dr["gst_rate"] = drHSN["gst_rate"];

                    // Same key filter as the combined builder; the GROUP BY already applied in SQL
                    // means most groups here hold one row from each merged source.
                    DataTable dataTable = hsnB2BdataTable.Select("hsn='" + dr["hsn"] + "' AND gst_rate=" + dr["gst_rate"] + " AND description='" + Convert.ToString(dr["description"]).Replace("'", "''") + "' AND uqc='" + Convert.ToString(dr["uqc"]).Replace("'", "''") + "'").CopyToDataTable();

                    dr["total_qty"] = dataTable.Compute("SUM(total_qty)", "");
                    dr["total_value"] = dataTable.Compute("SUM(total_value)", "");
                    dr["taxable_amt"] = dataTable.Compute("SUM(taxable_amt)", "");
                    dr["igst"] = dataTable.Compute("SUM(igst)", "");
                    dr["sgst"] = dataTable.Compute("SUM(sgst)", "");
                    dr["cgst"] = dataTable.Compute("SUM(cgst)", "");
                    dr["cess"] = dataTable.Compute("SUM(cess)", "");

                    mergedHSNDataTable.Rows.Add(dr);
                }
            }

            if (mergedHSNDataTable == null)
                return null;
            else
                return mergedHSNDataTable.DefaultView.ToTable(false, "hsn", "description", "uqc", "total_qty", "total_value", "gst_rate", "taxable_amt", "igst", "sgst", "cgst", "cess");
        }

        /// <summary>
        /// Only sales to customers with a blank GSTIN, with no credit or debit notes merged in. The
        /// SQL has already grouped the rows, so this pass mainly applies the "99" rule and the
        /// column projection.
        /// </summary>
        private DataTable GetHSNB2CDataTable(DateTime fromDate, DateTime toDate)
        {
            DataTable mergedHSNDataTable = null;
            DataTable hsnB2CdataTable = GetDataTable("HSN_B2C");
            mergedHSNDataTable = hsnB2CdataTable.Clone();

            if (hsnB2CdataTable != null)
            {
                foreach (DataRow dataRow in hsnB2CdataTable.Rows)
                {
                    if (!string.IsNullOrWhiteSpace(Convert.ToString(dataRow["hsn"])) && Convert.ToString(dataRow["hsn"]).Substring(0, 2) == "99")
                    {
                        dataRow["uqc"] = "NA";
                        dataRow["total_qty"] = 0;
                    }
                }
                hsnB2CdataTable.AcceptChanges();
            }

            // An empty query result skips the grouping and returns an empty eleven-column table,
            // which writes no sheet rows and no JSON entries.
            if (hsnB2CdataTable != null && hsnB2CdataTable.Rows.Count > 0)
            {

                DataTable distinctHSNDataTable = hsnB2CdataTable.DefaultView.ToTable(true, "hsn", "description", "uqc", "gst_rate");

                foreach (DataRow drHSN in distinctHSNDataTable.Rows)
                {
                    DataRow dr = mergedHSNDataTable.NewRow();
                    dr["hsn"] = drHSN["hsn"];
                    dr["description"] = drHSN["description"];
                    dr["uqc"] = drHSN["uqc"];
                    dr["gst_rate"] = drHSN["gst_rate"];

                    DataTable dataTable = hsnB2CdataTable.Select("hsn='" + dr["hsn"] + "' AND gst_rate=" + dr["gst_rate"] + " AND description='" + Convert.ToString(dr["description"]).Replace("'", "''") + "' AND uqc='" + Convert.ToString(dr["uqc"]).Replace("'", "''") + "'").CopyToDataTable();

                    dr["total_qty"] = dataTable.Compute("SUM(total_qty)", "");
                    dr["total_value"] = dataTable.Compute("SUM(total_value)", "");
                    dr["taxable_amt"] = dataTable.Compute("SUM(taxable_amt)", "");
                    dr["igst"] = dataTable.Compute("SUM(igst)", "");
                    dr["sgst"] = dataTable.Compute("SUM(sgst)", "");
                    dr["cgst"] = dataTable.Compute("SUM(cgst)", "");
                    dr["cess"] = dataTable.Compute("SUM(cess)", "");

                    mergedHSNDataTable.Rows.Add(dr);
                }
            }

            if (mergedHSNDataTable == null)
                return null;
            else
                return mergedHSNDataTable.DefaultView.ToTable(false, "hsn", "description", "uqc", "total_qty", "total_value", "gst_rate", "taxable_amt", "igst", "sgst", "cgst", "cess");
        }

        /// <summary>
        /// invoiceType carries a two-character series code such as "T0", which the fill uses to
        /// select that series. The single invoice_no column is returned in fill order, which
        /// callers treat as ascending when taking the first and last rows.
        /// </summary>
        private DataTable GetSaleDocumentSummary(DateTime fromDate, DateTime toDate, string invoiceType)
        {
            DataSetStockist.GSTR1ExcelDataTable gstr1ExcelDataTable = new DataSetStockist.GSTR1ExcelDataTable();
            new DataSetStockistTableAdapters.GSTR1ExcelTableAdapter().Fill_SaleInvoiceNoList(gstr1ExcelDataTable, fromDate, toDate, invoiceType);
            return new DataView(gstr1ExcelDataTable).ToTable(false, "invoice_no");
        }

        /// <summary>
        /// The list of customer credit note numbers for the period; callers use its first and last
        /// entries as the series range.
        /// </summary>
        private DataTable GetCrNoteDocumentSummary(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.CrDrNoteDataTable crDrNoteDataTable = new DataSetStockist.CrDrNoteDataTable();
            new DataSetStockistTableAdapters.CrDrNoteTableAdapter().Fill_CreditNoteNoList_Cust(crDrNoteDataTable, fromDate, toDate);
            return new DataView(crDrNoteDataTable).ToTable(false, "note_no");
        }
        /// <summary>
        /// A user-reason close, which also covers Close called from code, is cancelled until
        /// excelLoaded is true or three minutes (TimeSpan hours, minutes, seconds of 0, 3, 0) have
        /// passed since the export started. Closes for any other reason, such as Windows shutting
        /// down, are never blocked.
        /// </summary>
        private void GSTR1ExcelExportUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (excelLoaded || DateTime.Now - startDateTime > new TimeSpan(0, 3, 0))
                    return;

                e.Cancel = true;
            }
            else
            { }
        }

        /// <summary>
        /// Builds the GSTR1 object section by section: b2b, b2cl, b2cs, cdnr, nil, doc_issue and
        /// hsn. Each failed check shows a warning, posts a close and returns before anything is
        /// written. Only when every check has passed is the serialized, trimmed JSON written to
        /// saveFilePath.
        /// </summary>
        public void ExportGSTR1JSON(string saveFilePath, UserInputParameters userInputParameters)
        {
            try
            {
                var fromDate = userInputParameters.Period.FromDate;
                var toDate = userInputParameters.Period.ToDate;

                DataTable dataTable = null;
                
                //V1-> Nov 2024 Format | V2 -> From Dec 2024
                if (_version != "IFF")
                    dataTable = GetB2BDataTable(fromDate, toDate);
                else
                {
                    // Same IFF rule as the Excel path: a toDate month divisible by 3 reads only
                    // that month for b2b.
                    if (toDate.Month % 3 == 0)
                        dataTable = GetB2BDataTable(new DateTime(toDate.Year, toDate.Month, 1), toDate);  // For Monthly Tab : Means last month of the quater with complete detail
                    else
                        dataTable = GetB2BDataTable(fromDate, toDate);
                }

                DataObjectsGSTR1.GSTR1 gstr1 = new DataObjectsGSTR1.GSTR1();
                List<DataObjectsGSTR1.b2b> b2b = new List<DataObjectsGSTR1.b2b>();
                DataObjectsGSTR1.b2b b2BItem;
                List<DataObjectsGSTR1.inv> invoices;
                DataObjectsGSTR1.inv invoice;
                List<DataObjectsGSTR1.itms> itms;
                DataObjectsGSTR1.itms itm;
                DataObjectsGSTR1.itm_det itm_det;
                // One b2b entry per distinct customer_gstin, holding that customer's invoices; the
                // order follows first appearance in the fill.
                DataTable distinctCusts = new DataView(dataTable).ToTable(true, "customer_gstin");
                List<string> _hsnOrSacCodeList = new List<string>();

                foreach (DataRow cust in distinctCusts.Rows)
                {
                    invoices = new List<DataObjectsGSTR1.inv>();

                    // Distinct invoice headers for this customer. The header values are taken once
                    // per invoice, while the item rows are collected separately below.
                    DataTable distinct = new DataView(dataTable.Select("customer_gstin='" + Convert.ToString(cust["customer_gstin"]) + "'").CopyToDataTable()).ToTable(true, "invoice_no", "invoice_date", "invoice_value", "pos");

                    foreach (DataRow distinctInvoice in distinct.Rows)
                    {
                        itms = new List<DataObjectsGSTR1.itms>();

                        // All rate rows of this invoice; each becomes one itms entry.
                        DataTable dtab = dataTable.Select("customer_gstin='" + Convert.ToString(cust["customer_gstin"]) + "' AND invoice_no='" + Convert.ToString(distinctInvoice["invoice_no"]) + "'").CopyToDataTable();
                        foreach (DataRow row in dtab.Rows)
                        {
                            itm_det = new DataObjectsGSTR1.itm_det();
                            // Math.Round on a decimal uses banker's rounding, so 2.345 becomes
                            // 2.34 and 2.355 becomes 2.36.
                            itm_det.txval = Math.Round(Convert.ToDecimal(row["taxable_amt"]), 2);

                            // One negative taxable line aborts the entire export; the warning
                            // names the invoice, and no file is written.
                            if(itm_det.txval < 0)
                            {
                                MessageBox.Show("ERROR IN [B2B]\n\nINVALID TAXABLE AMOUNT FOR INVOICE NO. [" + Convert.ToString(distinctInvoice["invoice_no"]).Trim() + "]\n\nTaxable amount can not be less than zero!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                this.BeginInvoke(new Action(() =>
                                {
                                    excelLoaded = true;
                                    this.Close();
                                }));
                                return;
                            }

                            // The rate becomes an integer, so a fractional rate is rounded, for
                            // example 0.25 to 0.
                            itm_det.rt = Convert.ToInt32(row["gst_rate"]);
                            // The first two characters of pos are compared with the firm's state
                            // code. A different state puts the full rate in iamt: 18% of 1000
                            // gives 180. The same state splits the rate in half: camt = 9 × 1000 /
                            // 100 = 90, and samt copies it.
                            if (Convert.ToString(distinctInvoice["pos"]).Substring(0, 2) != Firm.FirmStateCode)
                            {
                                itm_det.iamt = Math.Round(Convert.ToDecimal(itm_det.rt) * itm_det.txval / 100, 2);
                            }
                            else
                            {
                                itm_det.camt = Math.Round((Convert.ToDecimal(itm_det.rt) / 2) * itm_det.txval / 100, 2);
                                itm_det.samt = itm_det.camt;
                            }

                            // Cess is taken from the row as is; it is not computed from the rate.
                            itm_det.csamt = Math.Round(Convert.ToDecimal(row["cess"]), 2);

                            itm = new DataObjectsGSTR1.itms();
                            // Item number is rate × 100 + 1, so 18% gives 1801. It is unique
                            // within an invoice as long as each rate appears in only one row.
                            itm.num = Convert.ToInt32(row["gst_rate"]) * 100 + 1;
                            itm.itm_det = itm_det;

                            itms.Add(itm);
                        }

                        invoice = new DataObjectsGSTR1.inv();
                        invoice.inum = Convert.ToString(distinctInvoice["invoice_no"]).Trim();
                        // Checked only after the invoice's items are built; a failure here still
                        // aborts before any output.
                        if (!IsInvoiceNoValid(invoice.inum))
                        {
                            MessageBox.Show("ERROR IN [B2B]\n\nINVALID INVOICE NO: [" + invoice.inum + "]\n\nAllowed characters: [alphabet], [numeric] and symbols: [/] [-]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.BeginInvoke(new Action(() =>
                            {
                                excelLoaded = true;
                                this.Close();
                            }));
                            return;
                        }
                        // invoice_date is dd-MMM-yyyy text produced by GetB2BDataTable.
                        // Convert.ToDateTime parses it with the current culture and rewrites it as
                        // dd-MM-yyyy.
                        invoice.idt = Convert.ToDateTime(distinctInvoice["invoice_date"]).ToString("dd-MM-yyyy");
                        invoice.val = Math.Round(Convert.ToDecimal(distinctInvoice["invoice_value"]), 2);
                        // The state code is the first two characters of pos; a shorter value
                        // throws and ends the export through the outer catch.
                        invoice.pos = Convert.ToString(distinctInvoice["pos"]).Substring(0, 2);
                        // Reverse charge "N" and type "R" are fixed here; the table's
                        // reverse_charge and invoice_type columns are not read.
                        invoice.rchrg = "N";
                        invoice.inv_typ = "R";
                        invoice.itms = itms;

                        invoices.Add(invoice);
                    }

                    b2BItem = new DataObjectsGSTR1.b2b();
                    b2BItem.ctin = Convert.ToString(cust["customer_gstin"]).Trim();
                    // The customer GSTIN is validated only after all of its invoices are built. A
                    // failure stops the whole export with a warning naming that GSTIN.
                    if (!GSTINValidation.IsGSTINValid(b2BItem.ctin))
                    {
                        MessageBox.Show("ERROR IN [B2B]\n\nINVALID GSTIN: \n[" + b2BItem.ctin + "]\n\nCorrect all customer GSTINs before generating JSON.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.BeginInvoke(new Action(() =>
                        {
                            excelLoaded = true;
                            this.Close();
                        }));
                        return;
                    }

                    // A customer GSTIN equal to the firm's own GSTIN is rejected in the same way.
                    if(b2BItem.ctin == Firm.FirmGSTIN)
                    {
                        MessageBox.Show("ERROR IN [B2B]\n\nINVALID GSTIN: \n[" + b2BItem.ctin + "]\n\nCustomer GSTIN can not be same as your GSTIN.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.BeginInvoke(new Action(() =>
                        {
                            excelLoaded = true;
                            this.Close();
                        }));
                        return;
                    }

                    b2BItem.inv = invoices;
                    b2b.Add(b2BItem);
                }

                List<DataObjectsGSTR1.b2cl> b2cl = new List<DataObjectsGSTR1.b2cl>();
                List<DataObjectsGSTR1.b2cs> b2cs = new List<DataObjectsGSTR1.b2cs>();
                // Same gating as the Excel path. When skipped, both lists stay empty, serialize as
                // [] and are removed by the Replace calls before writing.
                if (_version != "IFF" || (_version == "IFF" && toDate.Month % 3 == 0))
                {
                    var gstr1B2CL_dataTable = GetB2CLDataTable(fromDate, toDate);
                    DataObjectsGSTR1.b2cl b2clItem;
                    List<DataObjectsGSTR1.b2cl_inv> b2clInvoices;
                    DataObjectsGSTR1.b2cl_inv b2clInvoice;
                    List<DataObjectsGSTR1.b2cl_itms> b2clittms;
                    DataObjectsGSTR1.b2cl_itms b2clitm;
                    DataObjectsGSTR1.b2cl_itm_det b2clitm_det;

                    // b2cl is grouped by place of supply, not by customer. The raw pos value,
                    // untrimmed in this table, is used both to group and to filter, so the two
                    // always match.
                    DataTable distinctPosState = new DataView(gstr1B2CL_dataTable).ToTable(true, "pos");
                    foreach (DataRow posState in distinctPosState.Rows)
                    {
                        b2clInvoices = new List<DataObjectsGSTR1.b2cl_inv>();

                        DataTable distinct = new DataView(gstr1B2CL_dataTable.Select("pos='" + Convert.ToString(posState["pos"]) + "'").CopyToDataTable()).ToTable(true, "invoice_no", "invoice_date", "invoice_value", "pos");

                        foreach (DataRow distinctInvoice in distinct.Rows)
                        {
                            b2clittms = new List<DataObjectsGSTR1.b2cl_itms>();

                            DataTable dtab = gstr1B2CL_dataTable.Select("pos='" + Convert.ToString(posState["pos"]) + "' AND invoice_no='" + Convert.ToString(distinctInvoice["invoice_no"]) + "'").CopyToDataTable();
                            foreach (DataRow row in dtab.Rows)
                            {
                                b2clitm_det = new DataObjectsGSTR1.b2cl_itm_det();
                                b2clitm_det.txval = Math.Round(Convert.ToDecimal(row["taxable_amt"]), 2);
                                b2clitm_det.rt = Convert.ToInt32(row["gst_rate"]);
                                // b2cl tax is always computed as IGST at the full rate; there is
                                // no same-state branch here.
                                b2clitm_det.iamt = Math.Round(Convert.ToDecimal(b2clitm_det.rt) * b2clitm_det.txval / 100, 2);
                                b2clitm_det.csamt = Math.Round(Convert.ToDecimal(row["cess"]), 2);

                                b2clitm = new DataObjectsGSTR1.b2cl_itms();
                                b2clitm.num = Convert.ToInt32(row["gst_rate"]) * 100 + 1;
                                b2clitm.itm_det = b2clitm_det;

                                b2clittms.Add(b2clitm);
                            }

                            b2clInvoice = new DataObjectsGSTR1.b2cl_inv();
                            b2clInvoice.inum = Convert.ToString(distinctInvoice["invoice_no"]).Trim();
                            if (!IsInvoiceNoValid(b2clInvoice.inum))
                            {
                                MessageBox.Show("ERROR IN [B2CL]\n\nINVALID INVOICE NO: [" + b2clInvoice.inum + "]\n\nAllowed characters: [alphabet], [numeric] and symbols: [/] [-]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                this.BeginInvoke(new Action(() =>
                                {
                                    excelLoaded = true;
                                    this.Close();
                                }));
                                return;
                            }

                            // invoice_date is parsed from whatever text the B2CL fill returned,
                            // using the current culture, then written as dd-MM-yyyy.
                            b2clInvoice.idt = Convert.ToDateTime(distinctInvoice["invoice_date"]).ToString("dd-MM-yyyy");
                            b2clInvoice.val = Math.Round(Convert.ToDecimal(distinctInvoice["invoice_value"]), 2);

                            b2clInvoice.itms = b2clittms;

                            b2clInvoices.Add(b2clInvoice);
                        }

                        b2clItem = new DataObjectsGSTR1.b2cl();
                        // The group's state code is the first two characters of pos.
                        b2clItem.pos = Convert.ToString(posState["pos"]).Substring(0, 2);
                        b2clItem.inv = b2clInvoices;

                        b2cl.Add(b2clItem);
                    }

                    var gstr1B2CS_dataTable = GetB2CSDataTable(fromDate, toDate);
                    DataObjectsGSTR1.b2cs b2csItem;
                    // One b2cs entry per aggregated row. typ is fixed to "OE"; the table's type
                    // and ecom_gstin columns are not read.
                    foreach (DataRow row in gstr1B2CS_dataTable.Rows)
                    {
                        b2csItem = new DataObjectsGSTR1.b2cs();
                        b2csItem.rt = Convert.ToInt32(row["gst_rate"]);
                        b2csItem.typ = "OE";
                        b2csItem.pos = Convert.ToString(row["pos"]).Substring(0, 2);
                        b2csItem.txval = Math.Round(Convert.ToDecimal(row["taxable_amt"]), 2);
                        b2csItem.csamt = Math.Round(Convert.ToDecimal(row["cess"]), 2);

                        // The two-character pos decides the supply type. Another state gives
                        // "INTER" with full-rate iamt; the firm's own state gives "INTRA" with the
                        // rate split between camt and samt, so 12% on 500 gives 30 each.
                        if (b2csItem.pos != Firm.FirmStateCode)
                        {
                            b2csItem.sply_ty = "INTER";
                            b2csItem.iamt = Math.Round(Convert.ToDecimal(b2csItem.rt) * b2csItem.txval / 100, 2);
                        }
                        else
                        {
                            b2csItem.sply_ty = "INTRA";
                            b2csItem.camt = Math.Round((Convert.ToDecimal(b2csItem.rt) / 2) * b2csItem.txval / 100, 2);
                            b2csItem.samt = b2csItem.camt;
                        }

                        b2cs.Add(b2csItem);
                    }
                }

                // 9B CDNR
                dataTable = null;
                // Same period rule as b2b: an IFF quarter-end month reads only the last month of
                // notes.
                if (_version != "IFF")
                    dataTable = Get_CDNR_9B_DataTable(fromDate, toDate);
                else
                {
                    if (toDate.Month % 3 == 0)
                        dataTable = Get_CDNR_9B_DataTable(new DateTime(toDate.Year, toDate.Month, 1), toDate);  // For Monthly Tab : Means last month of the quater with complete detail
                    else
                        dataTable = Get_CDNR_9B_DataTable(fromDate, toDate);
                }

                List<DataObjectsGSTR1.cdnr> cdnr = new List<DataObjectsGSTR1.cdnr>();

                // One cdnr entry per distinct gstin; the JSON layout of Get_CDNR_9B_DataTable
                // supplies the gstin, name, note_type and reverse_charge columns used below.
                DataTable distinctCustGstins = new DataView(dataTable).ToTable(true, "gstin");

                foreach (DataRow custGstin in distinctCustGstins.Rows)
                {
                    List<DataObjectsGSTR1.nt> cdnr_nt = new List<DataObjectsGSTR1.nt>();

                    // Distinct note headers are taken over seven columns, so a note whose rate
                    // rows disagree on, for example, note_value would produce two headers, each
                    // carrying all of the note's items.
                    DataTable distinctNotes = new DataView(dataTable.Select("gstin='" + Convert.ToString(custGstin["gstin"]) + "'").CopyToDataTable()).ToTable(true, "note_no", "note_date", "note_value", "pos", "reverse_charge", "supply_type", "note_type");
                    foreach (DataRow distinctNote in distinctNotes.Rows)
                    {
                        List<DataObjectsGSTR1.cdnr_itms> cdnr_itms = new List<DataObjectsGSTR1.cdnr_itms>();

                        // All rows of the note, one per rate, each becoming one cdnr_itms entry.
                        DataTable dtab = dataTable.Select("gstin='" + Convert.ToString(custGstin["gstin"]) + "' AND note_no='" + Convert.ToString(distinctNote["note_no"]) + "'").CopyToDataTable();
                        foreach (DataRow row in dtab.Rows)
                        {
                            DataObjectsGSTR1.cdnr_itm_det cdnr_itm_det = new DataObjectsGSTR1.cdnr_itm_det();
                            cdnr_itm_det.txval = Math.Round(Convert.ToDecimal(row["taxable_amt"]), 2);
                            cdnr_itm_det.rt = Convert.ToInt32(row["gst_rate"]);

                            // The same interstate rule as b2b, using the note's pos: IGST at the
                            // full rate, or the rate halved into equal camt and samt.
                            if (Convert.ToString(distinctNote["pos"]).Substring(0, 2) != Firm.FirmStateCode)
                            {
                                cdnr_itm_det.iamt = Math.Round(Convert.ToDecimal(cdnr_itm_det.rt) * cdnr_itm_det.txval / 100, 2);
                            }
                            else
                            {
                                cdnr_itm_det.camt = Math.Round((Convert.ToDecimal(cdnr_itm_det.rt) / 2) * cdnr_itm_det.txval / 100, 2);
                                cdnr_itm_det.samt = cdnr_itm_det.camt;
                            }

                            cdnr_itm_det.csamt = Math.Round(Convert.ToDecimal(row["cess"]), 2);

                            DataObjectsGSTR1.cdnr_itms cdnr_itm = new DataObjectsGSTR1.cdnr_itms();
                            // Same rate × 100 + 1 item numbering as b2b.
                            cdnr_itm.num = Convert.ToInt32(row["gst_rate"]) * 100 + 1;
                            cdnr_itm.itm_det = cdnr_itm_det;

                            cdnr_itms.Add(cdnr_itm);
                        }

                        DataObjectsGSTR1.nt cdnr_nt_item = new DataObjectsGSTR1.nt();
                        cdnr_nt_item.nt_num = Convert.ToString(distinctNote["note_no"]).Trim();
                        if (!IsInvoiceNoValid(cdnr_nt_item.nt_num))
                        {
                            MessageBox.Show("ERROR IN [CDNR]\n\nINVALID NOTE NO: [" + cdnr_nt_item.nt_num + "]\n\nAllowed characters: [alphabet], [numeric] and symbols: [/] [-]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.BeginInvoke(new Action(() =>
                            {
                                excelLoaded = true;
                                this.Close();
                            }));
                            return;
                        }
                        // note_date was converted to dd-MMM-yyyy text earlier and is parsed back
                        // here with the current culture.
                        cdnr_nt_item.nt_dt = Convert.ToDateTime(distinctNote["note_date"]).ToString("dd-MM-yyyy");
                        // The note type is taken trimmed from the data, unlike the fixed reverse
                        // charge and invoice type below.
                        cdnr_nt_item.ntty = Convert.ToString(distinctNote["note_type"]).Trim();
                        cdnr_nt_item.val = Math.Round(Convert.ToDecimal(distinctNote["note_value"]), 2);
                        cdnr_nt_item.pos = Convert.ToString(distinctNote["pos"]).Substring(0, 2);
                        cdnr_nt_item.rchrg = "N";
                        cdnr_nt_item.inv_typ = "R";
                        cdnr_nt_item.itms = cdnr_itms;

                        cdnr_nt.Add(cdnr_nt_item);
                    }

                    DataObjectsGSTR1.cdnr cdnr_item = new DataObjectsGSTR1.cdnr();
                    cdnr_item.ctin = Convert.ToString(custGstin["gstin"]).Trim();

                    if (!GSTINValidation.IsGSTINValid(cdnr_item.ctin))
                    {
                        // The warning also shows the customer name, taken from the first row
                        // carrying that GSTIN.
                        MessageBox.Show("ERROR IN [CDNR]\n\nINVALID GSTIN: \n[" + cdnr_item.ctin + "]\n[" + Convert.ToString(dataTable.Select("gstin='" + Convert.ToString(custGstin["gstin"]) + "'")[0]["name"]).Trim() + "]\n\nCorrect all customer GSTINs before generating JSON.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.BeginInvoke(new Action(() =>
                        {
                            excelLoaded = true;
                            this.Close();
                        }));
                        return;
                    }

                    if(cdnr_item.ctin == Firm.FirmGSTIN)
                    {
                        MessageBox.Show("ERROR IN [CDNR]\n\nINVALID GSTIN: \n[" + cdnr_item.ctin + "]\n[" + Convert.ToString(dataTable.Select("gstin='" + Convert.ToString(custGstin["gstin"]) + "'")[0]["name"]).Trim() + "]\n\nCustomer GSTIN can not be same as your GSTIN.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.BeginInvoke(new Action(() =>
                        {
                            excelLoaded = true;
                            this.Close();
                        }));
                        return;
                    }
                    

                    cdnr_item.nt = cdnr_nt;

                    cdnr.Add(cdnr_item);
                }

                // Exemp, HSN and Docs
                DataObjectsGSTR1.nil nilTable;
                // The nil, doc_issue and hsn objects are always created, even when their sections
                // are skipped. Skipped sections then serialize as empty {} objects, which the
                // Replace calls remove before writing.
                DataObjectsGSTR1.doc_issue docIssueTable;
                DataObjectsGSTR1.hsn hsntable = new DataObjectsGSTR1.hsn();
                {
                    nilTable = new DataObjectsGSTR1.nil();
                    docIssueTable = new DataObjectsGSTR1.doc_issue();
                    hsntable = new DataObjectsGSTR1.hsn();
                }

                // Nil, document and HSN sections are filled only for non-IFF versions or IFF
                // quarter-end months.
                if (_version != "IFF" || (_version == "IFF" && toDate.Month % 3 == 0))
                {

                    //NIL
                    DataObjectsGSTR1.nil_inv nilInvoiceItem1 = new DataObjectsGSTR1.nil_inv();
                    DataObjectsGSTR1.nil_inv nilInvoiceItem2 = new DataObjectsGSTR1.nil_inv();
                    DataObjectsGSTR1.nil_inv nilInvoiceItem3 = new DataObjectsGSTR1.nil_inv();
                    DataObjectsGSTR1.nil_inv nilInvoiceItem4 = new DataObjectsGSTR1.nil_inv();

                    var nilInvoices = new List<DataObjectsGSTR1.nil_inv>();

                    var nilDataTable = GetNilDataTable(fromDate, toDate);
                    var exemptDataTable = GetExemptDataTable(fromDate, toDate);
                    var nonGSTDataTable = GetNonGSTDataTable(fromDate, toDate);

                    // tax_code 'C' rows feed the INTR* supply types and the rest feed INTRA*; a
                    // non-blank GSTIN counts as B2B and a blank one as B2C. Each of the four
                    // entries below takes one such bucket from each of the three tables.
                    object nilRegisteredCentral = nilDataTable.Compute("SUM(taxable_amt)", "customer_gstin<>'' AND tax_code='C'");
                    object nilRegisteredState = nilDataTable.Compute("SUM(taxable_amt)", "customer_gstin<>'' AND tax_code<>'C'");
                    object nilUnregisteredCentral = nilDataTable.Compute("SUM(taxable_amt)", "customer_gstin='' AND tax_code='C'");
                    object nilUnregisteredState = nilDataTable.Compute("SUM(taxable_amt)", "customer_gstin='' AND tax_code<>'C'");

                    object exemptRegisteredCentral = exemptDataTable.Compute("SUM(taxable_amt)", "customer_gstin<>'' AND tax_code='C'");
                    object exemptRegisteredState = exemptDataTable.Compute("SUM(taxable_amt)", "customer_gstin<>'' AND tax_code<>'C'");
                    object exemptUnregisteredCentral = exemptDataTable.Compute("SUM(taxable_amt)", "customer_gstin='' AND tax_code='C'");
                    object exemptUnregisteredState = exemptDataTable.Compute("SUM(taxable_amt)", "customer_gstin='' AND tax_code<>'C'");

                    object nonGSTRegisteredCentral = nonGSTDataTable.Compute("SUM(taxable_amt)", "customer_gstin<>'' AND tax_code='C'");
                    object nonGSTRegisteredState = nonGSTDataTable.Compute("SUM(taxable_amt)", "customer_gstin<>'' AND tax_code<>'C'");
                    object nonGSTUnregisteredCentral = nonGSTDataTable.Compute("SUM(taxable_amt)", "customer_gstin='' AND tax_code='C'");
                    object nonGSTUnregisteredState = nonGSTDataTable.Compute("SUM(taxable_amt)", "customer_gstin='' AND tax_code<>'C'");

                    // Compute returns DBNull when no row matches, and Convert.ToDecimal would
                    // throw on DBNull, so an empty bucket becomes 0.
                    if (!(nilRegisteredCentral != null && nilRegisteredCentral != System.DBNull.Value) || string.IsNullOrWhiteSpace(Convert.ToString(nilRegisteredCentral)))
                        nilRegisteredCentral = 0;
                    if (!(nilRegisteredState != null && nilRegisteredState != System.DBNull.Value) || string.IsNullOrWhiteSpace(Convert.ToString(nilRegisteredState)))
                        nilRegisteredState = 0;
                    if (!(nilUnregisteredCentral != null && nilUnregisteredCentral != System.DBNull.Value) || string.IsNullOrWhiteSpace(Convert.ToString(nilUnregisteredCentral)))
                        nilUnregisteredCentral = 0;
                    if (!(nilUnregisteredState != null && nilUnregisteredState != System.DBNull.Value) || string.IsNullOrWhiteSpace(Convert.ToString(nilUnregisteredState)))
                        nilUnregisteredState = 0;

                    if (!(exemptRegisteredCentral != null && exemptRegisteredCentral != System.DBNull.Value) || string.IsNullOrWhiteSpace(Convert.ToString(exemptRegisteredCentral)))
                        exemptRegisteredCentral = 0;
                    if (!(exemptRegisteredState != null && exemptRegisteredState != System.DBNull.Value) || string.IsNullOrWhiteSpace(Convert.ToString(exemptRegisteredState)))
                        exemptRegisteredState = 0;
                    if (!(exemptUnregisteredCentral != null && exemptUnregisteredCentral != System.DBNull.Value) || string.IsNullOrWhiteSpace(Convert.ToString(exemptUnregisteredCentral)))
                        exemptUnregisteredCentral = 0;
                    if (!(exemptUnregisteredState != null && exemptUnregisteredState != System.DBNull.Value) || string.IsNullOrWhiteSpace(Convert.ToString(exemptUnregisteredState)))
                        exemptUnregisteredState = 0;

                    if (!(nonGSTRegisteredCentral != null && nonGSTRegisteredCentral != System.DBNull.Value) || string.IsNullOrWhiteSpace(Convert.ToString(nonGSTRegisteredCentral)))
                        nonGSTRegisteredCentral = 0;
                    if (!(nonGSTRegisteredState != null && nonGSTRegisteredState != System.DBNull.Value) || string.IsNullOrWhiteSpace(Convert.ToString(nonGSTRegisteredState)))
                        nonGSTRegisteredState = 0;
                    if (!(nonGSTUnregisteredCentral != null && nonGSTUnregisteredCentral != System.DBNull.Value) || string.IsNullOrWhiteSpace(Convert.ToString(nonGSTUnregisteredCentral)))
                        nonGSTUnregisteredCentral = 0;
                    if (!(nonGSTUnregisteredState != null && nonGSTUnregisteredState != System.DBNull.Value) || string.IsNullOrWhiteSpace(Convert.ToString(nonGSTUnregisteredState)))
                        nonGSTUnregisteredState = 0;

                    // INTRB2B takes the registered, tax_code 'C' sums of all three tables: exempt,
                    // nil-rated and non-GST.
                    nilInvoiceItem1.sply_ty = "INTRB2B";
                    nilInvoiceItem1.expt_amt = Math.Round(Convert.ToDecimal(exemptRegisteredCentral), 2);
                    nilInvoiceItem1.nil_amt = Math.Round(Convert.ToDecimal(nilRegisteredCentral), 2);
                    nilInvoiceItem1.ngsup_amt = Math.Round(Convert.ToDecimal(nonGSTRegisteredCentral), 2);

                    // INTRAB2B takes the registered sums with any tax_code other than 'C'.
                    nilInvoiceItem2.sply_ty = "INTRAB2B";
                    nilInvoiceItem2.expt_amt = Math.Round(Convert.ToDecimal(exemptRegisteredState), 2);
                    nilInvoiceItem2.nil_amt = Math.Round(Convert.ToDecimal(nilRegisteredState), 2);
                    nilInvoiceItem2.ngsup_amt = Math.Round(Convert.ToDecimal(nonGSTRegisteredState), 2);

                    // INTRB2C takes the unregistered, tax_code 'C' sums.
                    nilInvoiceItem3.sply_ty = "INTRB2C";
                    nilInvoiceItem3.expt_amt = Math.Round(Convert.ToDecimal(exemptUnregisteredCentral), 2);
                    nilInvoiceItem3.nil_amt = Math.Round(Convert.ToDecimal(nilUnregisteredCentral), 2);
                    nilInvoiceItem3.ngsup_amt = Math.Round(Convert.ToDecimal(nonGSTUnregisteredCentral), 2);

                    // INTRAB2C takes the unregistered sums with any other tax_code.
                    nilInvoiceItem4.sply_ty = "INTRAB2C";
                    nilInvoiceItem4.expt_amt = Math.Round(Convert.ToDecimal(exemptUnregisteredState), 2);
                    nilInvoiceItem4.nil_amt = Math.Round(Convert.ToDecimal(nilUnregisteredState), 2);
                    nilInvoiceItem4.ngsup_amt = Math.Round(Convert.ToDecimal(nonGSTUnregisteredState), 2);

                    // All four entries are always added, zero or not, in this fixed order.
                    nilInvoices.Add(nilInvoiceItem1);
                    nilInvoices.Add(nilInvoiceItem2);
                    nilInvoices.Add(nilInvoiceItem3);
                    nilInvoices.Add(nilInvoiceItem4);

                    nilTable.inv = nilInvoices;

                    //Document
                    try
                    {
                        // If anything in this block throws, docIssueTable keeps a null doc_det. It
                        // then serializes as {} and is removed before writing, while the rest of
                        // the JSON is still produced.
                        List<DataObjectsGSTR1.doc_det> doc_det = new List<DataObjectsGSTR1.doc_det>();
                        DataObjectsGSTR1.doc_det doc_det1Item = new DataObjectsGSTR1.doc_det();
                        // The document type numbers 1 and 5 are fixed values written as given.
                        doc_det1Item.doc_num = 1;

                        if (_version == "V2" || _version == "IFF")
                            doc_det1Item.doc_typ = "Invoices for outward supply";
                        else
                            doc_det1Item.doc_typ = "Invoice for outward supply";

                        DataObjectsGSTR1.docs doc_det1ItemDoc;

                        List<DataObjectsGSTR1.docs> docs = new List<DataObjectsGSTR1.docs>();

                        string[] invoicePrefixes = { "T", "S", "R" };
                        // Series entries are numbered 1, 2, 3… in the order they are found across
                        // the 30 series codes; empty series take no number.
                        int docs_num_Count = 1;
                        foreach (string prefix in invoicePrefixes)
                        {
                            for (int seriesDigit = 0; seriesDigit <= 9; seriesDigit++)
                            {
                                var saleInvoiceNumbers = GetSaleDocumentSummary(fromDate, toDate, prefix + seriesDigit);
                                if (saleInvoiceNumbers != null && saleInvoiceNumbers.Rows.Count > 0)
                                {
                                    int totNumCount = saleInvoiceNumbers.Rows.Count;
                                    // The Substring(2, 5) slice assumes a two-character series
                                    // prefix followed by five digits. Invoice numbers of other
                                    // shapes throw here, and the catch below leaves doc_issue
                                    // without invoice rows.
                                    var firstInvoiceNumber = Convert.ToInt32(Convert.ToString(saleInvoiceNumbers.Rows[0]["invoice_no"]).Substring(2, 5));
                                    var lastInvoiceNumber = Convert.ToInt32(Convert.ToString(saleInvoiceNumbers.Rows[totNumCount - 1]["invoice_no"]).Substring(2, 5));

                                    doc_det1ItemDoc = new DataObjectsGSTR1.docs();
                                    doc_det1ItemDoc.num = docs_num_Count;
                                    doc_det1ItemDoc.from = Convert.ToString(saleInvoiceNumbers.Rows[0]["invoice_no"]).Trim();
                                    doc_det1ItemDoc.to = Convert.ToString(saleInvoiceNumbers.Rows[totNumCount - 1]["invoice_no"]).Trim();
                                    // totnum equals the span lastInvoiceNumber -
                                    // firstInvoiceNumber + 1, cancel is the span minus the
                                    // invoices found, and net_issue is therefore the found count.
                                    // For numbers 10 to 25 with 14 invoices found, that gives 16,
                                    // 2 and 14.
                                    doc_det1ItemDoc.totnum = totNumCount + ((lastInvoiceNumber - firstInvoiceNumber + 1) - totNumCount);
                                    doc_det1ItemDoc.cancel = (lastInvoiceNumber - firstInvoiceNumber + 1) - totNumCount;
                                    doc_det1ItemDoc.net_issue = doc_det1ItemDoc.totnum - doc_det1ItemDoc.cancel;

                                    docs.Add(doc_det1ItemDoc);
                                    ++docs_num_Count;
                                }
                            }
                        }
                        // An empty list is never assigned, so the invoice document type is added
                        // below only when at least one series had invoices.
                        if (docs.Count > 0)
                            doc_det1Item.docs = docs;

                        DataObjectsGSTR1.doc_det doc_det2Item = new DataObjectsGSTR1.doc_det();
                        List<DataObjectsGSTR1.docs> doc_det2ItemDoc = new List<DataObjectsGSTR1.docs>();
                        doc_det2Item.doc_num = 5;
                        doc_det2Item.doc_typ = "Credit Note";
                        var crNoteNumbers = GetCrNoteDocumentSummary(fromDate, toDate);
                        if (crNoteNumbers != null && crNoteNumbers.Rows.Count > 0)
                        {
                            int totNumCount = crNoteNumbers.Rows.Count;
                            // Credit note numbers are read as one prefix character and four
                            // digits, the same slice as the Excel docs sheet.
                            var firstNoteNumber = Convert.ToInt32(Convert.ToString(crNoteNumbers.Rows[0]["note_no"]).Substring(1, 4));
                            var lastNoteNumber = Convert.ToInt32(Convert.ToString(crNoteNumbers.Rows[totNumCount - 1]["note_no"]).Substring(1, 4));

                            doc_det1ItemDoc = new DataObjectsGSTR1.docs();
                            doc_det1ItemDoc.num = 1;
                            doc_det1ItemDoc.from = Convert.ToString(crNoteNumbers.Rows[0]["note_no"]).Trim();
                            doc_det1ItemDoc.to = Convert.ToString(crNoteNumbers.Rows[totNumCount - 1]["note_no"]).Trim();
                            doc_det1ItemDoc.totnum = totNumCount + ((lastNoteNumber - firstNoteNumber + 1) - totNumCount);
                            doc_det1ItemDoc.cancel = (lastNoteNumber - firstNoteNumber + 1) - totNumCount;
                            doc_det1ItemDoc.net_issue = doc_det1ItemDoc.totnum - doc_det1ItemDoc.cancel;

                            doc_det2ItemDoc.Add(doc_det1ItemDoc);
                        }
                        if (doc_det2ItemDoc.Count > 0)
                            doc_det2Item.docs = doc_det2ItemDoc;

                        // Only document types that have entries are added; with neither present,
                        // doc_det is an empty list.
                        if (doc_det1Item.docs != null)
                            doc_det.Add(doc_det1Item);

                        if (doc_det2Item.docs != null)
                            doc_det.Add(doc_det2Item);

                        docIssueTable.doc_det = doc_det;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }

                    // HSN Master Data
                    GetHSNMasterDataTable();

                    // Same cut-over rule as the Excel sheets: earlier periods fill hsntable.data,
                    // and later ones fill hsn_b2b and hsn_b2c.
                    if (toDate < new DateTime(2025, 5, 1))
                    {
                        DataObjectsGSTR1.data gstr1_hsn_data;
                        List<DataObjectsGSTR1.data> gstr1_hsn_datas = new List<DataObjectsGSTR1.data>();

                        dataTable = GetHSNDataTable(fromDate, toDate);

                        int hsnNumCounter = 1;
                        foreach (DataRow dtabRow in dataTable.Rows)
                        {
                            gstr1_hsn_data = new DataObjectsGSTR1.data();

                            gstr1_hsn_data.num = hsnNumCounter;
                            gstr1_hsn_data.hsn_sc = Convert.ToString(dtabRow["hsn"]).Trim();
                            // Descriptions are always sent empty; the table's description column
                            // is not read.
                            gstr1_hsn_data.desc = "";

                            // In JSON mode, the first HSN code missing from the hsn.txt list stops
                            // the export (without hsn.txt no code is checked, as in the Excel
                            // path). The error is shown on the UI thread, owned by this form.
                            DataRow[] dataRows = _hsnMasterDataTable == null ? null : _hsnMasterDataTable.Select("HSN='" + gstr1_hsn_data.hsn_sc + "'");
                            if (dataRows != null && dataRows.Length == 0)
                            {
                                this.BeginInvoke(new Action(() =>
                                {
                                    MessageBox.Show(this, "ERROR IN [HSN]\n\nINVALID HSN CODE: [" + gstr1_hsn_data.hsn_sc + "]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    excelLoaded = true;
                                    this.Close();
                                }));
                                return;
                            }

                            // The unit is sent as "PCS", not the table's "PCS-PIECES"; codes
                            // starting with "99" switch to "NA" with quantity 0 just below.
                            gstr1_hsn_data.uqc = "PCS";
                            gstr1_hsn_data.qty = Math.Round(Convert.ToDecimal(dtabRow["total_qty"]), 2);

                            if (dtabRow != null)
                            {
                                if (!string.IsNullOrWhiteSpace(Convert.ToString(dtabRow["hsn"])) && Convert.ToString(dtabRow["hsn"]).Substring(0, 2) == "99")
                                {
                                    gstr1_hsn_data.uqc = "NA";
                                    gstr1_hsn_data.qty = 0;
                                }
                            }

                            // The rate keeps up to two decimals here, unlike the integer rt in the
                            // b2b, b2cl and cdnr items.
                            gstr1_hsn_data.rt = Math.Round(Convert.ToDecimal(dtabRow["gst_rate"]), 2);
                            gstr1_hsn_data.txval = Math.Round(Convert.ToDecimal(dtabRow["taxable_amt"]), 2);
                            gstr1_hsn_data.iamt = Math.Round(Convert.ToDecimal(dtabRow["igst"]), 2);
                            gstr1_hsn_data.samt = Math.Round(Convert.ToDecimal(dtabRow["sgst"]), 2);
                            // camt takes the sgst sum as well, so both halves carry the same
                            // figure.
                            gstr1_hsn_data.camt = gstr1_hsn_data.samt;
                            gstr1_hsn_data.csamt = Math.Round(Convert.ToDecimal(dtabRow["cess"]), 2);

                            gstr1_hsn_datas.Add(gstr1_hsn_data);
                            // Numbering follows row order in the returned table, which is the
                            // order of the distinct groups.
                            ++hsnNumCounter;
                        }

                        hsntable.data = gstr1_hsn_datas;
                    }

                    if (toDate >= new DateTime(2025, 5, 1))
                    {
                        DataObjectsGSTR1.hsn_b2b gstr1_hsn_b2b;
                        List<DataObjectsGSTR1.hsn_b2b> gstr1_hsn_b2b_All = new List<DataObjectsGSTR1.hsn_b2b>();

                        // A table sourced from GetDataTable, so its totals cover userInput.Period
                        // rather than the fromDate passed here.
                        dataTable = GetHSNB2BDataTable(fromDate, toDate);

                        int hsnNumCounter = 1;
                        foreach (DataRow dtabRow in dataTable.Rows)
                        {
                            gstr1_hsn_b2b = new DataObjectsGSTR1.hsn_b2b();

                            gstr1_hsn_b2b.num = hsnNumCounter;
                            gstr1_hsn_b2b.hsn_sc = Convert.ToString(dtabRow["hsn"]).Trim();
                            gstr1_hsn_b2b.desc = "";

                            DataRow[] dataRows = _hsnMasterDataTable == null ? null : _hsnMasterDataTable.Select("HSN='" + gstr1_hsn_b2b.hsn_sc + "'");
                            if (dataRows != null && dataRows.Length == 0)
                            {
                                this.BeginInvoke(new Action(() =>
                                {
                                    MessageBox.Show(this, "ERROR IN [HSN]\n\nINVALID HSN CODE: [" + gstr1_hsn_b2b.hsn_sc + "]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    excelLoaded = true;
                                    this.Close();
                                }));
                                return;
                            }

                            gstr1_hsn_b2b.uqc = "PCS";
                            gstr1_hsn_b2b.qty = Math.Round(Convert.ToDecimal(dtabRow["total_qty"]), 2);

                            if (dtabRow != null)
                            {
                                if (!string.IsNullOrWhiteSpace(Convert.ToString(dtabRow["hsn"])) && Convert.ToString(dtabRow["hsn"]).Substring(0, 2) == "99")
                                {
                                    gstr1_hsn_b2b.uqc = "NA";
                                    gstr1_hsn_b2b.qty = 0;
                                }
                            }

                            gstr1_hsn_b2b.rt = Math.Round(Convert.ToDecimal(dtabRow["gst_rate"]), 2);
                            gstr1_hsn_b2b.txval = Math.Round(Convert.ToDecimal(dtabRow["taxable_amt"]), 2);
                            gstr1_hsn_b2b.iamt = Math.Round(Convert.ToDecimal(dtabRow["igst"]), 2);
                            gstr1_hsn_b2b.samt = Math.Round(Convert.ToDecimal(dtabRow["sgst"]), 2);
                            gstr1_hsn_b2b.camt = gstr1_hsn_b2b.samt;
                            gstr1_hsn_b2b.csamt = Math.Round(Convert.ToDecimal(dtabRow["cess"]), 2);

                            gstr1_hsn_b2b_All.Add(gstr1_hsn_b2b);
                            ++hsnNumCounter;
                        }

                        // Assigned even when empty; an empty list serializes as [] inside hsn.
                        hsntable.hsn_b2b = gstr1_hsn_b2b_All;
                    }

                    if (toDate >= new DateTime(2025, 5, 1))
                    {
                        DataObjectsGSTR1.hsn_b2c gstr1_hsn_b2c;
                        List<DataObjectsGSTR1.hsn_b2c> gstr1_hsn_b2c_All = new List<DataObjectsGSTR1.hsn_b2c>();

                        // Sales to customers with a blank GSTIN only, so no credit or debit notes
                        // appear in hsn_b2c.
                        dataTable = GetHSNB2CDataTable(fromDate, toDate);

                        int hsnNumCounter = 1;
                        foreach (DataRow dtabRow in dataTable.Rows)
                        {
                            gstr1_hsn_b2c = new DataObjectsGSTR1.hsn_b2c();

                            gstr1_hsn_b2c.num = hsnNumCounter;
                            gstr1_hsn_b2c.hsn_sc = Convert.ToString(dtabRow["hsn"]).Trim();
                            gstr1_hsn_b2c.desc = "";

                            DataRow[] dataRows = _hsnMasterDataTable == null ? null : _hsnMasterDataTable.Select("HSN='" + gstr1_hsn_b2c.hsn_sc + "'");
                            if (dataRows != null && dataRows.Length == 0)
                            {
                                this.BeginInvoke(new Action(() =>
                                {
                                    MessageBox.Show(this, "ERROR IN [HSN]\n\nINVALID HSN CODE: [" + gstr1_hsn_b2c.hsn_sc + "]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    excelLoaded = true;
                                    this.Close();
                                }));
                                return;
                            }

                            gstr1_hsn_b2c.uqc = "PCS";
                            gstr1_hsn_b2c.qty = Math.Round(Convert.ToDecimal(dtabRow["total_qty"]), 2);

                            if (dtabRow != null)
                            {
                                if (!string.IsNullOrWhiteSpace(Convert.ToString(dtabRow["hsn"])) && Convert.ToString(dtabRow["hsn"]).Substring(0, 2) == "99")
                                {
                                    gstr1_hsn_b2c.uqc = "NA";
                                    gstr1_hsn_b2c.qty = 0;
                                }
                            }

                            gstr1_hsn_b2c.rt = Math.Round(Convert.ToDecimal(dtabRow["gst_rate"]), 2);
                            gstr1_hsn_b2c.txval = Math.Round(Convert.ToDecimal(dtabRow["taxable_amt"]), 2);
                            gstr1_hsn_b2c.iamt = Math.Round(Convert.ToDecimal(dtabRow["igst"]), 2);
                            gstr1_hsn_b2c.samt = Math.Round(Convert.ToDecimal(dtabRow["sgst"]), 2);
                            gstr1_hsn_b2c.camt = gstr1_hsn_b2c.samt;
                            gstr1_hsn_b2c.csamt = Math.Round(Convert.ToDecimal(dtabRow["cess"]), 2);

                            gstr1_hsn_b2c_All.Add(gstr1_hsn_b2c);
                            ++hsnNumCounter;
                        }

                        // hsntable now has hsn_b2b and hsn_b2c set and data left null;
                        // NullValueHandling.Ignore omits data from the output.
                        hsntable.hsn_b2c = gstr1_hsn_b2c_All;
                    }
                }

                // The firm's own GSTIN is checked last, after every section is built; a failure
                // still aborts before the file is written.
                gstr1.gstin = Firm.FirmGSTIN;

                if (!GSTINValidation.IsGSTINValid(gstr1.gstin))
                {
                    MessageBox.Show("Your GSTIN is invalid: [" + Firm.FirmGSTIN + "]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.BeginInvoke(new Action(() =>
                    {
                        excelLoaded = true;
                        this.Close();
                    }));
                    return;
                }

                // The filing period is toDate's month then four-digit year, for example month 6
                // gives "06" followed by the year.
                gstr1.fp = toDate.ToString("MMyyyy");
                // Fixed version and hash strings are written as given.
                gstr1.version = "GST3.2.2";
                gstr1.hash = "hash";
                gstr1.b2b = b2b;
                gstr1.b2cl = b2cl;
                gstr1.b2cs = b2cs;
                gstr1.nil = nilTable;
                gstr1.cdnr = cdnr;
                gstr1.doc_issue = docIssueTable;
                gstr1.hsn = hsntable;

                // NullValueHandling.Ignore drops null properties only. Empty lists still appear as
                // [] and empty objects as {}, which the literal Replace calls below strip.
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(gstr1, new Newtonsoft.Json.JsonSerializerSettings
                {
                    NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
                });

                // The Replace patterns are literal matches against the compact, unindented
                // serializer output, in the order the properties are declared. If either changes,
                // a pattern silently stops matching and the text stays in the file.
                if (toDate >= new DateTime(2025, 5, 1))
                {
                    json = json.Replace("\"hsn\":{\"data\":null,", "\"hsn\":{");  // Remove null data objects
                }
                else
                {
                    json = json.Replace(",\"hsn_b2b\":null,", ""); // Remove null data objects
                    json = json.Replace("\"hsn_b2c\":null", ""); // Remove null data objects
                }
                
                // Removes hsn when it is an empty object, as happens in IFF months whose sections
                // were skipped.
                json = json.Replace(",\"hsn\":{}", "");  // Remove empty object row from HSN        
                json = json.Replace(",\"doc_issue\":{}", ""); // Remove empty object row from Doc issue


                // Removes an empty nil object and empty b2cs/b2cl arrays, which remain when those
                // sections are skipped for IFF months or have no rows.
                json = json.Replace(",\"nil\":{}", "");
                json = json.Replace(",\"b2cs\":[]", "");  // Remove empty object row from B2CS
                json = json.Replace(",\"b2cl\":[]", "");  // Remove empty object row from B2CL

                // This is the only write. Any earlier return leaves an existing file at
                // saveFilePath unchanged; File.WriteAllText replaces its contents as UTF-8 without
                // a byte order mark.
                File.WriteAllText(saveFilePath, json);

                // Shown from the worker thread without an owner window, before the form is closed.
                MessageBox.Show("GSTR-1 JSON File Exported successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        excelLoaded = true;
                        this.Close();
                    }));
                }
                catch
                { }
            }
            catch (Exception ex)
            {
                // Only the update prompt is special-cased here; there is no Excel check in this
                // path. Every other failure shows the full exception text.
                if (Convert.ToString(ex).Contains("0x80004005") && Convert.ToString(ex).Contains("Column"))
                    MessageBox.Show("Please run SOFTWARE UPDATE in UTILITY menu before generating report.\n\n" + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(ex.ToString());

                this.BeginInvoke(new Action(() =>
                {
                    excelLoaded = true;
                    this.Close();
                }));
            }
        }

        /// <summary>
        /// Rejects null, blank and over-16-character numbers, then requires only letters, digits,
        /// "/" and "-". "T3/00012" passes, while "T3 00012" fails on the space, as does any
        /// 17-character number.
        /// </summary>
        private bool IsInvoiceNoValid(string invNo)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(invNo))
                    return false;

                if (invNo.Length > 16)
                    return false;

                // The anchored pattern must match the whole string; its * would allow an empty
                // string, but empty input is already rejected above.
                Match match = Regex.Match(invNo, @"^[a-zA-Z0-9/-]*$", RegexOptions.IgnoreCase);
                if (!match.Success)
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Runs one of four fixed Visual FoxPro queries, chosen by mode, over the firm's data
        /// folder and returns the raw result table. Any other mode leaves the command text empty.
        /// The period always comes from userInput, not from a parameter.
        /// </summary>
        private DataTable GetDataTable(string mode)
        {
            try
            {
                string sqlCommandStr = "";

                switch (mode)
                {
                    case "HSN_B2B":
                        // Sales lines from invoices whose numbers start with T, S or R, for
                        // customers whose trimmed cus_gstin is not blank. goods_tp 'R' lines count
                        // with negative quantity. With tax_cd 'C' the tot_hc amount goes to igst;
                        // otherwise tot_hc goes to sgst and tot_hc2 to cgst. Rows are grouped by
                        // hsn and the summed rate.
                        sqlCommandStr = "SELECT TRIM(fams0301.hsn_cd) + '' AS hsn, '' AS description, 'PCS-PIECES' AS uqc, ROUND(SUM(IIF(fatr0102.goods_tp='R', ((fatr0102.qty_p+fatr0102.qty_fre) * -1), (fatr0102.qty_p+fatr0102.qty_fre))), 4) AS total_qty, SUM(fatr0102.sale_amt) AS taxable_amt, SUM(IIF(fatr0101.tax_cd = 'C', fatr0102.tot_hc, 0.00)) AS igst, SUM(IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc, 0.00)) AS sgst, SUM(IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc2, 0.00)) AS cgst, SUM(fatr0102.tot_cess) AS cess, SUM(fatr0102.sale_amt + fatr0102.tot_hc + fatr0102.tot_hc2 + fatr0102.tot_cess) AS total_value, " +
                               " (fatr0102.hc_per + fatr0102.hc_per2) AS gst_rate " +
                               "FROM     fatr0102, fams0301, fatr0101, fams0401 WHERE  fatr0102.item_cd = fams0301.item_cd AND fatr0102.inv_no = fatr0101.inv_no AND fatr0101.cus_cd = fams0401.cus_cd AND   (`TRIM`(fams0401.cus_gstin) <> '') AND (fatr0101.inv_no LIKE 'T%' OR fatr0101.inv_no LIKE 'S%' OR fatr0101.inv_no LIKE 'R%') AND (fatr0101.inv_dt BETWEEN ? AND ?) GROUP BY hsn, description, uqc, gst_rate ORDER BY hsn, gst_rate";
                        break;
                    case "HSN_CN_CUST":
                        // Customer credit notes (acc_no starting with 'C') of goods with bill_tp
                        // 'T'. Every amount is multiplied by -1, so merging them into the sales
                        // rows reduces those totals. The extra central_taxable and state_taxable
                        // columns are not used by the caller's projection.
                        sqlCommandStr = "SELECT TRIM(fams0301.hsn_cd) + '' AS hsn, '' AS description, 'PCS-PIECES' AS uqc, ROUND(SUM(IIF(fatr1502.goods_tp = 'R', ((fatr1502.qty_p + fatr1502.qty_fre) * - 1), (fatr1502.qty_p + fatr1502.qty_fre))), 4) AS total_qty, SUM((fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis) * -1) AS taxable_amt, " +
                                       "SUM(IIF(fatr1501.tax_cd = 'C', fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis, 0.00) * -1) AS central_taxable, SUM(IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis, 0.00) * -1) AS state_taxable, " +
                        "SUM(IIF(fatr1501.tax_cd = 'C', fatr1502.tot_tax, 0.00) * -1) AS igst, SUM(IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax, 0.00) * -1) AS sgst, SUM(IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax2, 0.00) * -1) AS cgst, SUM(fatr1502.tot_cess * -1) AS cess, fatr1502.tax_per + fatr1502.tax_per2 AS gst_rate, SUM((fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis + fatr1502.tot_tax + fatr1502.tot_tax2 + fatr1502.tot_cess) * -1) AS total_value " +
                        "FROM     fams0301, fatr1501, fatr1502, fams0401 WHERE  fatr1502.item_cd = fams0301.item_cd AND fatr1501.acc_no = fatr1502.acc_no AND fatr1501.acc_cd = fams0401.cus_cd AND (fatr1501.bill_tp = 'T') AND (fatr1501.note_tp = 'Goods') AND (LEFT(fatr1501.acc_no, 1) = 'C') AND (fatr1501.acc_tp = 'CUST') AND (`TRIM`(fams0401.cus_gstin) <> '') AND (fatr1501.acc_dt BETWEEN ? AND ?) GROUP BY hsn, description, uqc, gst_rate";
                        break;
                    case "HSN_DN_CUST":
                        // Customer debit notes (acc_no starting with 'D') with the same filters as
                        // the credit note query but without the sign flip, so they add to the
                        // sales totals.
                        sqlCommandStr = "SELECT TRIM(fams0301.hsn_cd) + '' AS hsn, '' AS description, 'PCS-PIECES' AS uqc, ROUND(SUM(IIF(fatr1502.goods_tp = 'R', ((fatr1502.qty_p + fatr1502.qty_fre) * - 1), (fatr1502.qty_p + fatr1502.qty_fre))), 4) AS total_qty, SUM((fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis)) AS taxable_amt, " +
                                        "SUM(IIF(fatr1501.tax_cd = 'C', fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis, 0.00) ) AS central_taxable, SUM(IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis, 0.00) ) AS state_taxable, " +
                        "SUM(IIF(fatr1501.tax_cd = 'C', fatr1502.tot_tax, 0.00) ) AS igst, SUM(IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax, 0.00) ) AS sgst, SUM(IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax2, 0.00) ) AS cgst, SUM(fatr1502.tot_cess ) AS cess, fatr1502.tax_per + fatr1502.tax_per2 AS gst_rate, SUM((fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis + fatr1502.tot_tax + fatr1502.tot_tax2 + fatr1502.tot_cess) ) AS total_value " +
                        "FROM     fams0301, fatr1501, fatr1502, fams0401 WHERE  fatr1502.item_cd = fams0301.item_cd AND fatr1501.acc_no = fatr1502.acc_no AND fatr1501.acc_cd = fams0401.cus_cd AND (fatr1501.bill_tp = 'T') AND (fatr1501.note_tp = 'Goods') AND (LEFT(fatr1501.acc_no, 1) = 'D') AND (fatr1501.acc_tp = 'CUST') AND (`TRIM`(fams0401.cus_gstin) <> '') AND (fatr1501.acc_dt BETWEEN ? AND ?) GROUP BY hsn, description, uqc, gst_rate";
                        break;
                    case "HSN_B2C":
                        // The same query as HSN_B2B except that it keeps customers whose trimmed
                        // cus_gstin is blank.
                        sqlCommandStr = "SELECT TRIM(fams0301.hsn_cd) + '' AS hsn, '' AS description, 'PCS-PIECES' AS uqc, ROUND(SUM(IIF(fatr0102.goods_tp='R', ((fatr0102.qty_p+fatr0102.qty_fre) * -1), (fatr0102.qty_p+fatr0102.qty_fre))), 4) AS total_qty, SUM(fatr0102.sale_amt) AS taxable_amt, SUM(IIF(fatr0101.tax_cd = 'C', fatr0102.tot_hc, 0.00)) AS igst, SUM(IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc, 0.00)) AS sgst, SUM(IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc2, 0.00)) AS cgst, SUM(fatr0102.tot_cess) AS cess, SUM(fatr0102.sale_amt + fatr0102.tot_hc + fatr0102.tot_hc2 + fatr0102.tot_cess) AS total_value, " +
                               " (fatr0102.hc_per + fatr0102.hc_per2) AS gst_rate " +
                               "FROM     fatr0102, fams0301, fatr0101, fams0401 WHERE  fatr0102.item_cd = fams0301.item_cd AND fatr0102.inv_no = fatr0101.inv_no AND fatr0101.cus_cd = fams0401.cus_cd AND   (`TRIM`(fams0401.cus_gstin) = '') AND (fatr0101.inv_no LIKE 'T%' OR fatr0101.inv_no LIKE 'S%' OR fatr0101.inv_no LIKE 'R%') AND (fatr0101.inv_dt BETWEEN ? AND ?) GROUP BY hsn, description, uqc, gst_rate ORDER BY hsn, gst_rate";
                        break;
                }

                // The VFP OLE DB provider is pointed at the firm's data folder; the adapter below
                // opens and closes the connection itself.
                var connectionStr = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath + ";";
                using (OleDbConnection cn = new OleDbConnection(connectionStr))
                {
                    var cmd = new OleDbCommand(sqlCommandStr, cn);
                    // OLE DB binds parameters by position, not by name, so these two must stay in
                    // the order of the "BETWEEN ? AND ?" placeholders.
                    cmd.Parameters.AddWithValue("?", userInput.Period.FromDate);
                    cmd.Parameters.AddWithValue("?", userInput.Period.ToDate);

                    DataTable dtab = new DataTable();
                    using (OleDbDataAdapter sda = new OleDbDataAdapter(cmd))
                    {
                        sda.Fill(dtab);
                    }
                    return dtab;
                }
            }
            catch (Exception)
            {
                // The cursor reset is posted to the UI thread because this method runs on the
                // export task.
                this.BeginInvoke(new Action(() =>
                {
                    this.Cursor = Cursors.Default;
                }));
                // The failure goes on to the export, which shows it and stops.
                throw;
            }
        }

        /// <summary>
        /// Reads hsn.txt from the process's current directory, one code per non-blank line,
        /// trimmed. A missing file returns null and leaves _hsnMasterDataTable as it was. A read
        /// error shows the exception and also returns null.
        /// </summary>
        private DataTable GetHSNMasterDataTable()
        {
            try
            {
                string hsnFileName = "hsn.txt";
                if (!File.Exists(hsnFileName))
                {
                    return null;
                }

                DataTable dtab = new DataTable();
                dtab.Columns.Add("HSN", typeof(string));

                // Duplicate lines become duplicate rows, which does not affect the callers, since
                // they only test whether any row matches.
                foreach (string hsn in File.ReadAllLines(hsnFileName))
                {
                    if (!string.IsNullOrWhiteSpace(hsn))
                        dtab.Rows.Add(new object[] { hsn.Trim() });
                }

                // Callers ignore the return value and read this field, so it must be assigned
                // before the HSN checks run.
                _hsnMasterDataTable = dtab;
                return dtab;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return null;
            }
        }
    }
}
